/*
 * Builds and sends analog-output commands for output values, wiring and line status, power-on and
 * safe values, type and slew, and calibration. Each method labels p, then uses DCON text commands
 * when useProtocol is below MODBUS_RTU and Modbus otherwise, taking function code and register
 * from ModbusTable.GetModbus or from fixed fallbacks. With an offline command list, set methods
 * record entries through SetCmd and reads rebuild a reply from GetCmd for the same parser, unless
 * a live doDCONCmd replaces it. Get methods update io.module.aoPattern and descriptions and,
 * before the first full update, call the matching set method to seed it.
 */
using System;

namespace LANNOTRA
{
    public static class AOProtocol
    {
        /// <summary>
        /// Writes one output value for chIndex. ENGINEERING_UNIT and PERCENT_OF_FSR render fValue
        /// and HEX renders lValue, but several module branches ignore fmt and write fValue in the
        /// engineering layout. The result is SP_OK, ERROR_ACK, ERR_MODULE_HOST_WDT, SP_IP from the
        /// offline list, a transfer code from doDCONCmd, or 0 from the Modbus path.
        /// </summary>
        public static short Write_AO(CIO io, ref CmdDebug p, short chIndex, short fmt, float fValue, int lValue)
        {
            short sRtn = 0;
            // nRevLen receives the response time from doDCONCmd and is stored in p.responseTime
            // when the transfer succeeds.
            short nRevLen = 0;
            short exitCode = 0;
            // tmp holds the value text that most branches build before the command line. For HEX
            // it holds the hex digits instead.
            string tmp = string.Empty;

            p.cmdType = 2;

            // For chIndex -1 the command is named EXCITATION_AO. Any other index is named through
            // Var.CHStr.
            if (chIndex == -1)
                p.cmdName = "EXCITATION_AO";
            else
                p.cmdName = Var.CHStr(chIndex) + "AO";

            // Protocol values below MODBUS_RTU build DCON text commands. All other values go to
            // the Modbus branch at the end of the method.
            if (io.useProtocol < (short)Var.PROTOCOL.MODBUS_RTU)
            {
                string cmd = string.Empty;
                string rec = string.Empty;

                // DCON modules are addressed by network address alone, and the command form
                // depends on the model. Any other module type uses the slot-and-channel form in
                // the else branch.
                if (io.module.moduleType == (int)Var.MODULE_TYPE.DCON)
                {
                    // X-series IDs are tested first, so an X-series ID that also contains 7016
                    // still takes this branch. Substring(0, 1) needs an ID with at least one
                    // character.
                    if (io.module.ID.Substring(0, 1) == "X")
                    {
                        if (fValue >= 0)
                        {
                            // Zero counts as non-negative, so a value of 0 is sent with a '+'
                            // sign.
                            tmp = string.Format("+{0}", Utility.Float2Str(fValue, 2, 3));
                        }
                        else
                        {
                            tmp = string.Format("{0}", Utility.Float2Str(fValue, 2, 3));
                        }
                        // X-series commands take a sign on every value: '+' is added for zero and
                        // above, and a negative value keeps its own '-'. The channel is one hex
                        // digit, so only channels 0 to 15 fit.
                        cmd = string.Format("#{0:X2}{1:X1}{2}", io.netAddress, chIndex, tmp);
                    }
                    else if (io.module.ID.IndexOf("7016") >= 0)
                    {
                        if (fValue >= 0)
                        {
                            tmp = string.Format("+{0}", Utility.Float2Str(fValue, 2, 3));
                        }
                        else
                        {
                            tmp = string.Format("{0}", Utility.Float2Str(fValue, 2, 3));
                        }
                        // The 7016 excitation command has no channel field. The value follows the
                        // "7" subcommand directly.
                        cmd = string.Format("${0:X2}7{1}", io.netAddress, tmp);
                    }
                    else
                    {
                        // The remaining DCON modules are split by output channel count. A count
                        // other than 1, 2, 3, 4 or 8 matches no case and leaves cmd empty, so an
                        // empty command is sent or recorded.
                        switch (io.module.aoCh)
                        {
                            case 4:  //AO-4
                                // Z2024 builds only the value text in each format case and shares
                                // one command line after the switch. An fmt that matches no case
                                // leaves tmp empty, so the command carries just the address and
                                // channel.
                                if (io.module.ID == "Z2024")
                                {
                                    switch (fmt)
                                    {
                                        case (short)Var.DATA_FMT.ENGINEERING_UNIT:
                                            if (fValue >= 0)
                                            {
                                                tmp = string.Format("+{0}", Utility.Float2Str(fValue, 2, 3));
                                            }
                                            else
                                            {
                                                // The sign is written on its own, and the magnitude
                                                // is formatted from Math.Abs, so the number part has
                                                // the same width for either sign.
                                                tmp = string.Format("-{0}", Utility.Float2Str(Math.Abs(fValue), 2, 3));
                                            }
                                            break;
                                        case (short)Var.DATA_FMT.PERCENT_OF_FSR:
                                            // Percent-of-FSR uses the 3,2 layout instead of the
                                            // 2,3 layout used for engineering units.
                                            if (fValue >= 0)
                                                tmp = string.Format("+{0}", Utility.Float2Str(fValue, 3, 2));
                                            else
                                                tmp = string.Format("-{0}", Utility.Float2Str(Math.Abs(fValue), 3, 2));
                                            break;
                                        case (short)Var.DATA_FMT.HEX:
                                            // The 0xFFFF mask keeps the hex field at four digits.
                                            // For example, -1 becomes "FFFF".
                                            tmp = string.Format("{0:X4}", (lValue & 0xFFFF));
                                            break;
                                    }
                                    cmd = string.Format("#{0:X2}{1:X1}{2}", io.netAddress, chIndex, tmp);
                                }
                                else if (io.module.ID.IndexOf("7024C") >= 0 || io.module.ID.IndexOf("7024U") >= 0
                                        || io.module.ID == "7024UD" || io.module.ID == "97024")
                                {
                                    // In this group each format case builds cmd itself, so an fmt
                                    // that matches no case leaves cmd empty.
                                    switch (fmt)
                                    {
                                        case (short)Var.DATA_FMT.ENGINEERING_UNIT:
                                            //7024(C)
                                            if (fValue >= 0)
                                                tmp = string.Format("+{0}", Utility.Float2Str(fValue, 2, 3));
                                            else
                                                tmp = string.Format("-{0}", Utility.Float2Str(Math.Abs(fValue), 2, 3));

                                            // For example, address 1 and channel 2 give "#012"
                                            // followed by the signed value.
                                            cmd = string.Format("#{0:X2}{1:X1}{2}", io.netAddress, chIndex, tmp);
                                            break;
                                        case (short)Var.DATA_FMT.PERCENT_OF_FSR:
                                            //7024
                                            if (fValue >= 0)
                                                tmp = string.Format("+{0}", Utility.Float2Str(fValue, 3, 2));
                                            else
                                                tmp = string.Format("-{0}", Utility.Float2Str(Math.Abs(fValue), 3, 2));

                                            cmd = string.Format("#{0:X2}{1:X1}{2}", io.netAddress, chIndex, tmp);
                                            break;
                                        case (short)Var.DATA_FMT.HEX:
                                            // The 0xFFFF mask keeps the hex field at four digits.
                                            // For example, -1 becomes "FFFF".
                                            cmd = string.Format("#{0:X2}{1:X1}{2:X4}", io.netAddress, chIndex, (lValue & 0xFFFF));
                                            break;
                                    }
                                }
                                else
                                {
                                    // Other four-channel modules ignore fmt. fValue is written in
                                    // the engineering-unit layout in every format, and lValue is
                                    // not used.
                                    if (fValue >= 0)
                                    {
                                        tmp = string.Format("+{0}", Utility.Float2Str(fValue, 2, 3));
                                    }
                                    else
                                    {
                                        tmp = string.Format("-{0}", Utility.Float2Str(Math.Abs(fValue), 2, 3));
                                    }
                                    // For example, address 2 and channel 0 give "#020" followed by
                                    // the signed value.
                                    cmd = string.Format("#{0:X2}{1:X1}{2}", io.netAddress, chIndex, tmp);
                                }
                                break;

                            case 2:  //AO-2
                            case 8:  //AO-8
                                // Two- and eight-channel modules share one switch on fmt. An fmt
                                // that matches no case leaves cmd empty.
                                switch (fmt)
                                {
                                    case (short)Var.DATA_FMT.ENGINEERING_UNIT:
                                        // IndexOf matches substrings, so this test also covers IDs
                                        // such as 87028C that contain 7028C.
                                        if (io.module.ID.IndexOf("7028C") >= 0)
                                        {
                                            //7028C(8028C)
                                            if (fValue >= 0)
                                                tmp = string.Format("+{0}", Utility.Float2Str(fValue, 2, 3));
                                            else
                                                tmp = string.Format("-{0}", Utility.Float2Str(Math.Abs(fValue), 2, 3));
                                            cmd = string.Format("#{0:X2}{1:X1}{2}", io.netAddress, chIndex, tmp);
                                        }
                                        else if (io.module.ID.IndexOf("022") >= 0 || io.module.ID == "87026")
                                        {
                                            //7022, 7026
                                            tmp = string.Format("{0}", Utility.Float2Str(fValue, 2, 3));
                                            // The "022" test is a substring match, so it covers
                                            // IDs such as 7022 and 87022. These and 87026 get no
                                            // added '+', so a positive value is sent with no sign.
                                            cmd = string.Format("#{0:X2}{1:X1}{2}", io.netAddress, chIndex, tmp);
                                        }
                                        else
                                        {
                                            if (fValue >= 0)
                                                tmp = string.Format("+{0}", Utility.Float2Str(fValue, 2, 3));
                                            else
                                                tmp = string.Format("-{0}", Utility.Float2Str(Math.Abs(fValue), 2, 3));
                                            cmd = string.Format("#{0:X2}{1:X1}{2}", io.netAddress, chIndex, tmp);
                                        }
                                        break;
                                    case (short)Var.DATA_FMT.PERCENT_OF_FSR:
                                        // Percent of FSR uses one rule for every two- and
                                        // eight-channel model, with the 3,2 layout and a written
                                        // sign.
                                        if (fValue >= 0)
                                            tmp = string.Format("+{0}", Utility.Float2Str(fValue, 3, 2));
                                        else
                                            tmp = string.Format("-{0}", Utility.Float2Str(Math.Abs(fValue), 3, 2));
                                        // For example, address 1 and channel 1 give "#011"
                                        // followed by the signed percent value.
                                        cmd = string.Format("#{0:X2}{1:X1}{2}", io.netAddress, chIndex, tmp);
                                        break;
                                    case (short)Var.DATA_FMT.HEX:
                                        // 022-family modules and 87028C take a 12-bit, three-digit
                                        // hex value. For example, 0x1234 is masked to "234". The
                                        // others take four digits.
                                        if (io.module.ID.IndexOf("022") >= 0 || io.module.ID == "87028C")
                                            cmd = string.Format("#{0:X2}{1:X1}{2:X3}", io.netAddress, chIndex, (lValue & 0xFFF));
                                        else
                                            cmd = string.Format("#{0:X2}{1:X1}{2:X4}", io.netAddress, chIndex, (lValue & 0xFFFF));
                                        break;
                                }
                                break;

                            case 1:  //AO-1
                                // IndexOf("7021") also matches 7021A, so both take this branch. A
                                // single-channel ID outside this group and the LC group matches
                                // neither test and leaves cmd empty.
                                if (io.module.ID.IndexOf("7021") >= 0)
                                {
                                    //7021 Engineering Unit
                                    switch (fmt)
                                    {
                                        case (short)Var.DATA_FMT.ENGINEERING_UNIT:
                                            tmp = string.Format("{0}", Utility.Float2Str(fValue, 2, 3));
                                            // The single-channel 7021 command has no channel
                                            // digit. The value follows the address directly.
                                            cmd = string.Format("#{0:X2}{1}", io.netAddress, tmp);
                                            break;
                                        case (short)Var.DATA_FMT.PERCENT_OF_FSR:
                                            if (fValue >= 0)
                                                tmp = string.Format("+{0}", Utility.Float2Str(fValue, 3, 2));
                                            else
                                                tmp = string.Format("-{0}", Utility.Float2Str(Math.Abs(fValue), 3, 2));
                                            // As in the engineering-unit case, the 7021 percent
                                            // command has no channel digit, so the signed value
                                            // follows the address directly.
                                            cmd = string.Format("#{0:X2}{1}", io.netAddress, tmp);
                                            break;
                                        case (short)Var.DATA_FMT.HEX:
                                            // The 7021 hex value is 12 bits. For example, 4095
                                            // gives "FFF" and 4096 wraps to "000".
                                            cmd = string.Format("#{0:X2}{1:X3}", io.netAddress, (lValue & 0xFFF));
                                            break;
                                    }
                                }
                                else if (io.module.ID == "LC221" || io.module.ID == "tDA1P1R1" || io.module.ID == "LC223")
                                {
                                    // These three IDs are compared exactly, so other
                                    // single-channel IDs do not reach this switch.
                                    switch (fmt)
                                    {
                                        case (short)Var.DATA_FMT.ENGINEERING_UNIT:
                                            if (fValue >= 0)
                                                tmp = string.Format("+{0}", Utility.Float2Str(fValue, 2, 3));
                                            else
                                                tmp = string.Format("-{0}", Utility.Float2Str(Math.Abs(fValue), 2, 3));
                                            // LC221, LC223 and tDA1P1R1 expect a fixed channel
                                            // digit "0" even though they have one channel.
                                            cmd = string.Format("#{0:X2}0{1}", io.netAddress, tmp);
                                            break;
                                        case (short)Var.DATA_FMT.PERCENT_OF_FSR:
                                            if (fValue >= 0)
                                                tmp = string.Format("+{0}", Utility.Float2Str(fValue, 3, 2));
                                            else
                                                tmp = string.Format("-{0}", Utility.Float2Str(Math.Abs(fValue), 3, 2));
                                            cmd = string.Format("#{0:X2}0{1}", io.netAddress, tmp);
                                            break;
                                        case (short)Var.DATA_FMT.HEX:
                                            // For example, lValue 0x1234 at address 1 gives
                                            // "#0101234": the fixed channel digit 0 followed by
                                            // four hex digits.
                                            cmd = string.Format("#{0:X2}0{1:X4}", io.netAddress, (lValue & 0xFFFF));
                                            break;
                                    }
                                }
                                break;


                            // No command is built for three-channel modules, so cmd stays empty.
                            case 3:  //AO-3
                                break;
                        }
                    }
                }
                else
                {
                    // This slot-and-channel form also ignores fmt and writes fValue in the
                    // engineering-unit layout.
                    if (fValue >= 0)
                    {
                        tmp = string.Format("+{0}", Utility.Float2Str(fValue, 2, 3));
                    }
                    else
                    {
                        tmp = string.Format("-{0}", Utility.Float2Str(Math.Abs(fValue), 2, 3));
                    }
                    // Modules that are not DCON are addressed by slot and channel in the form
                    // "#AASsCc" followed by the value.
                    cmd = string.Format("#{0:X2}S{1:X1}C{2:X1}{3}", io.netAddress, io.slotLocate, chIndex, tmp);
                }

                // The transfer below sends p.cmd, so p.cmd must hold the final command before the
                // offline step and the live write.
                p.cmd = cmd;

                // The offline list is used only when the CIO has one and the module is not
                // remote8K. Otherwise exitCode stays 0 here, and the reply comes only from a live
                // transfer.
                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                    // iIndex starts at -1 and is set by SetCmd. A negative value after the call is
                    // reported as SP_IP.
                    int iIndex = -1;
                    string strCmd = string.Empty, strName = string.Empty;
                    if (io.module.ID.IndexOf("7016") >= 0)
                    {
                        // Dropping "$" and the two address digits leaves "7" plus the value. The
                        // leading character is stored separately as hex through
                        // Convert.ToByte(cmd[0]).
                        strCmd = cmd.Substring(3);
                        strName = "EXCITATION_AO";
                        // For the usual 7016 command, which starts with '$', Convert.ToByte gives
                        // 0x24, so the entry is stored under "24" with the text after the address
                        // as its value.
                        io.SetCmd(ref iIndex, string.Format("{0:X2}", Convert.ToByte(cmd[0])), strName, strCmd, ref rec);

                        // A negative iIndex means the entry was not stored and gives SP_IP. When
                        // online, the live write below then replaces that code.
                        if (iIndex < 0)
                            exitCode = Var.SP_IP;
                        else
                            exitCode = Var.SP_OK;
                    }
                    else
                    {
                        // Modules other than 7016 get a synthetic '>' reply. This lets an offline
                        // write count as acknowledged without a stored command.
                        rec = ">";
                        exitCode = Var.SP_OK;
                    }
                }

                // When online, the real transfer overwrites any exit code and reply prepared from
                // the offline list above.
                if (!io.isOffline)
                {
                    //Write to module
                    exitCode = io.doDCONCmd(p, ref sRtn, p.cmd, ref rec, ref nRevLen);
                }
                // Only exitCode 0 leads to reply parsing. Any other code, offline or from the
                // transfer, is returned unchanged.
                if (exitCode == 0)
                {
                    p.responseTime = nRevLen;
                    // The reply is stored in p.rec before its first character is checked, so a
                    // rejected reply is still recorded in p.
                    p.rec = rec;
                    // '>' and the ACK character are both accepted as success. Any other first
                    // character gives ERROR_ACK.
                    if (rec.Substring(0, 1) == ">" || rec.Substring(0, 1) == Var.ACK)
                    {
                        //command with ! in WinPAC push command segment will throw WDT timeout event
                        if (rec.Substring(0, 1) == Var.ACK && io.wdtTimeout)
                        {
                            // The event is not raised while io.quit is set, but the watchdog error
                            // code is still returned.
                            if (!io.quit)
                                EventCenter.OnIOConfigEvent(io, (int)Var.EVENT_IO_CONFIG.HOST_WDT_OCCUR, "Host WDT Timeout", "Module Enter Safe Value,Clear WDT Status Before Output");
                            return Var.ERR_MODULE_HOST_WDT;
                        }
                        else
                            return Var.SP_OK;
                    }
                    else
                    {
                        // A reply whose first character is neither '>' nor the ACK character gives
                        // ERROR_ACK, even though the transfer itself succeeded.
                        return Var.ERROR_ACK;
                    }
                }
                else
                {
                    return exitCode;
                }
            }
            else
            {
                // nLen starts at 6 and addr at 0, and GetModbus may replace both. Only addr is
                // passed on, because modWriteInt takes no function code.
                ushort addr = 0x0000;
                ushort nLen = 6;
                ushort[] buf = new ushort[14];
                string strWrite = string.Empty;
                // GetModbus fills in the function code and address from the module's table. The
                // hard-coded fallbacks are used only when it returns false.
                if (!ModbusTable.GetModbus(io, p, ref nLen, ref addr))
                {
                    // The log line is written before the fallback, so every write without a table
                    // entry leaves a trace in the log.
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                    if (io.module.ID.IndexOf("7016") >= 0)
                    {
                        addr = 32;
                        // The 7016 fallback writes the value in thousandths to register 32. For
                        // example, 2.5 gives 2500. The short cast truncates, so only values within
                        // ±32.767 fit.
                        exitCode = ModFun.modWriteInt(io, ref p, addr, (short)(fValue * 1000));
                    }
                    else
                    {
                        // This is the fallback register when the Modbus table has no entry.
                        // Modules that also have analog inputs take output registers from 32 on,
                        // so channel 1 becomes register 33. Modules without analog inputs use the
                        // channel number itself.
                        if (io.module.aiCh > 0)
                            addr = (ushort)(32 + chIndex);
                        else
                            addr = (ushort)chIndex;

                        if (fmt == (int)Var.DATA_FMT.ENGINEERING_UNIT)
                        {
                            // In engineering units the float is truncated to a whole number before
                            // it is written. For example, 4.9 is written as 4.
                            exitCode = ModFun.modWriteInt(io, ref p, addr, (short)fValue);
                        }
                        else
                        {
                            exitCode = ModFun.modWriteInt(io, ref p, addr, (short)lValue);
                        }
                    }
                }
                else
                {
                    // With a table entry the same conversions apply. (short)fValue truncates
                    // toward zero, so -4.9 becomes -4, and (short)lValue keeps only the low 16
                    // bits of lValue.
                    if (fmt == (int)Var.DATA_FMT.ENGINEERING_UNIT)
                    {
                        exitCode = ModFun.modWriteInt(io, ref p, addr, (short)fValue);
                    }
                    else
                    {
                        exitCode = ModFun.modWriteInt(io, ref p, addr, (short)lValue);
                    }
                }

                // This path returns 0 only on success. Every nonzero Modbus exit code is returned
                // as ERR_MODULE_HOST_WDT, and the event is raised only when wdtTimeout is set and
                // quit is not.
                if (exitCode == 0)
                {
                    return 0;
                }
                else
                {
                    if (!io.quit)
                    {
                        if (io.wdtTimeout)
                            EventCenter.OnIOConfigEvent(io, (int)Var.EVENT_IO_CONFIG.HOST_WDT_OCCUR, "Host WDT Timeout", "Module Enter Safe Value,Clear WDT Status Before Output");
                    }
                    return Var.ERR_MODULE_HOST_WDT;
                }
            }

        }

        /// <summary>
        /// Reads the current output of chIndex, into lValue for HEX or fValue otherwise. When the
        /// offline list is used, the reply comes from the 7016 excitation entry or from a power-on
        /// EEPROM entry, so an offline read reports a stored value rather than the module's live
        /// output. Returns 0 once a reply is parsed, or otherwise the code of the failing step.
        /// </summary>
        public static short Read_AO(CIO io, ref CmdDebug p, short chIndex, short fmt, ref float fValue, ref int lValue)
        {
            short sRtn = 0;
            short nRevLen = 0;
            short exitCode = 0;

            p.cmdType = -1;

            // Any negative chIndex selects the EXCITATION_AO name here, while Write_AO does so
            // only for -1.
            if (chIndex < 0)
                p.cmdName = "EXCITATION_AO";
            else
                p.cmdName = Var.CHStr(chIndex) + "AO";

            if (io.useProtocol < (short)Var.PROTOCOL.MODBUS_RTU)
            {
                string cmd = string.Empty;
                string rec = string.Empty;

                // A negative moduleType takes the address-only forms, and zero or above uses the
                // slot-and-channel form in the else branch. Write_AO tests moduleType against DCON
                // instead.
                if (io.module.moduleType < 0)
                {
                    // 7016-family IDs use the excitation read "$AA6". The listed IDs that contain
                    // "7016", and X-series IDs, fall through to the per-channel read.
                    if (io.module.ID.IndexOf("7016") >= 0 && io.module.ID != "87026P" && io.module.ID != "Z2026" && io.module.ID != "ZT-2026" && io.module.ID.Substring(0, 1) != "X")
                    {
                        // For example, address 1 gives "$016", with no channel.
                        cmd = string.Format("${0:X2}6", io.netAddress);
                    }
                    else
                    {
                        // Single-channel modules send "$AA8" with no channel, or "$AA80" for the
                        // three IDs below. For example, address 1 gives "$018", and a
                        // multi-channel module on channel 2 gives "$0182".
                        if (io.module.aoCh == 1)
                        {
                            // These single-channel modules again need an explicit channel digit
                            // "0".
                            if (io.module.ID == "LC221" || io.module.ID == "tDA1P1R1" || io.module.ID == "LC223")
                                cmd = string.Format("${0:X2}80", io.netAddress);
                            else
                                cmd = string.Format("${0:X2}8", io.netAddress);
                        }
                        else
                        {
                            // Modules other than DCON are read by slot and channel with subcommand
                            // 6.
                            cmd = string.Format("${0:X2}8{1:X1}", io.netAddress, chIndex);
                        }
                    }
                }
                else
                {
                    // For example, address 1, slot 2 and channel 3 give "$01S2C36".
                    cmd = string.Format("${0:X2}S{1:X1}C{2:X1}6", io.netAddress, io.slotLocate, chIndex);
                }

                p.cmd = cmd;

                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                    int iIndex = -1;
                    string sCmd = string.Empty, sPrefix = string.Empty, sValueFormat = string.Empty;
                    // 7016 reads back the EXCITATION_AO entry that Write_AO records. Other modules
                    // use the power-on EEPROM entry that SetPowerOn_AO records.
                    if (io.module.ID.IndexOf("7016") >= 0)
                        sCmd = io.GetCmd("EXCITATION_AO", ref iIndex);
                    else
                        sCmd = io.GetCmd("CH" + chIndex.ToString() + "_AO_POWER_ON_VALUE_EEP", ref iIndex);

                    // A missing entry gives SP_IP, but an online read below still replaces that
                    // code.
                    if (sCmd == string.Empty || iIndex < 0)
                        exitCode = Var.SP_IP;
                    else
                    {
                        // The stored offline command ends with two hex digits and one trailing
                        // character, and those two digits encode the reply's first character. For
                        // example, "7E6P0+05.00021P" ends in "21P", and 0x21 gives '!', so the
                        // rebuilt reply starts with '!' just as a real module reply would.
                        sPrefix = Convert.ToChar(Convert.ToByte(sCmd.Substring(sCmd.Length - 3, 2), 16)).ToString();
                        sValueFormat = string.Empty;
                        // The non-7016 slice drops five characters at the front and three at the
                        // end. For example, "7E6P0+05.00021P" has 15 characters, so Substring(5,
                        // 7) gives "+05.000". The 7016 slice skips three characters and keeps
                        // seven.
                        if (io.module.ID.IndexOf("7016") >= 0)
                            sValueFormat = sCmd.Substring(3, 7);//+10.0000
                        else
                            sValueFormat = sCmd.Substring(5, sCmd.Length - 8);

                        // The reply is rebuilt as prefix, two-digit address and value, so the
                        // parser below reads the offline value exactly as it reads a live reply.
                        rec = string.Format("{0}{1:X2}{2}", sPrefix, io.netAddress, sValueFormat);

                        exitCode = Var.SP_OK;
                    }
                }

                // A live transfer runs after the offline step and replaces both rec and exitCode,
                // so the rebuilt reply is used only when io.isOffline is set.
                if (!io.isOffline)
                {
                    exitCode = io.doDCONCmd(p, ref sRtn, p.cmd, ref rec, ref nRevLen);
                }
                // Only exitCode 0 reaches the parser. An offline SP_IP or a failed transfer is
                // returned as it is.
                if (exitCode == 0)
                {
                    p.responseTime = nRevLen;
                    p.rec = rec;
                    // The first reply character must equal the ACK character. The value starts at
                    // index 3, after that character and the two address digits.
                    if (rec[0] == Convert.ToChar(Var.ACK))
                    {
                        if (fmt == (short)Var.DATA_FMT.HEX)
                        {
                            // The reply is "!AA" followed by hex, so fewer than 5 characters means
                            // there are not even two hex digits. Convert.ToInt16 reads the hex as
                            // signed 16-bit, so "FFFF" becomes -1.
                            if (rec.Length < 5)
                                return Var.ERR_PARSER_ERROR;
                            lValue = Convert.ToInt16(rec.Substring(3), 16);
                        }
                        else
                        {
                            // "!AA" plus at least four value characters is needed. Var.provider
                            // fixes the decimal separator whatever the machine's culture.
                            if (rec.Length < 7)
                                return Var.ERR_PARSER_ERROR;
                            fValue = Convert.ToSingle(rec.Substring(3), Var.provider);
                        }
                        exitCode = 0;
                    }
                    else
                        exitCode = Var.ERROR_ACK;
                }
            }
            else
            {
                // The function-code variable is named nLen, and GetModbus may replace it as well
                // as the address.
                ushort nLen = (ushort)Var.MODBUS_FUN_CODE.READ_OUTPUT_REGISTER;
                // addr starts at 64. GetModbus may replace it, and without a table entry the
                // fallback below sets it again.
                ushort addr = 64;
                string strEeprom = string.Empty;

                if (!ModbusTable.GetModbus(io, p, ref nLen, ref addr))
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                    // The fallback reads take current outputs from register 64 plus the channel,
                    // or from register 32 for 7016. Write_AO's fallback writes use 32 plus the
                    // channel.
                    if (io.module.ID.IndexOf("7016") >= 0)
                        addr = 32;
                    else
                        addr = (ushort)(64 + chIndex);
                }
                ushort value = 0;
                // nLen is passed as the function code, so a table entry can change which register
                // type is read.
                exitCode = ModFun.modReadInt(io, ref p, nLen, addr, ref value);

                if (exitCode == 0)
                {
                    // In hex format the register is read as a signed 16-bit value. Otherwise the
                    // raw unsigned register becomes the float, so 0xFFFF reads as 65535.
                    if (fmt == (int)Var.DATA_FMT.HEX)
                        lValue = (short)value;
                    else
                        fValue = value;
                }
            }
            return exitCode;
        }
        /// <summary>
        /// Reads the last output value of chIndex, into lValue for HEX or fValue otherwise, with
        /// the same reply checks as Read_AO. When the offline list is used, the reply is rebuilt
        /// from the power-on EEPROM entry. Returns 0 once a reply is parsed, or otherwise the code
        /// of the failing step.
        /// </summary>
        public static short Read_LastAO(CIO io, ref CmdDebug p, short chIndex, short fmt, ref float fValue, ref int lValue)
        {
            short sRtn = 0;
            short nRevLen = 0;
            short exitCode = 0;

            int iIndex = -1;
            string cmd = string.Empty, rec = string.Empty;
            string sCmd = string.Empty, sPrefix = string.Empty, sValueFormat = string.Empty;

            p.cmdType = -1;
            p.cmdName = Var.CHStr(chIndex) + "LAST_AO";

            if (io.useProtocol < (short)Var.PROTOCOL.MODBUS_RTU)
            {
                // Only a negative moduleType builds a command. Otherwise cmd stays empty and the
                // empty string is sent. For example, channel 1 at address 1 gives "$0161".
                if (io.module.moduleType < 0)
                {
                    // The LC-series single-channel modules use "$AA80", other single-channel
                    // modules use "$AA6", and multi-channel modules use "$AA6" plus the channel
                    // digit.
                    if (io.module.aoCh == 1)
                    {
                        if (io.module.ID == "LC221" || io.module.ID == "tDA1P1R1" || io.module.ID == "LC223" || io.module.ID == "LC223")
                            cmd = string.Format("${0:X2}80", io.netAddress);
                        else
                            cmd = string.Format("${0:X2}6", io.netAddress);
                    }
                    else
                    {
                        cmd = string.Format("${0:X2}6{1:X1}", io.netAddress, chIndex);
                    }
                }

                p.cmd = cmd;

                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                    iIndex = -1;
                    // The last output is emulated offline from the stored power-on EEPROM entry,
                    // in the same way as Read_AO.
                    sCmd = io.GetCmd("CH" + chIndex.ToString() + "_AO_POWER_ON_VALUE_EEP", ref iIndex);

                    if (sCmd == string.Empty || iIndex < 0)
                        exitCode = Var.SP_IP;
                    else
                    {
                        sPrefix = Convert.ToChar(Convert.ToByte(sCmd.Substring(sCmd.Length - 3, 2), 16)).ToString();
                        // The slice matches Read_AO's non-7016 case: five characters are dropped
                        // from the front and three from the end.
                        sValueFormat = sCmd.Substring(5, sCmd.Length - 8);

                        rec = string.Format("{0}{1:X2}{2}", sPrefix, io.netAddress, sValueFormat);

                        // A found entry gives exitCode 0 here, while Read_AO uses SP_OK for the
                        // same case.
                        exitCode = 0;
                    }
                }

                if(!io.isOffline)
                {
                    exitCode = io.doDCONCmd(p, ref sRtn, p.cmd, ref rec, ref nRevLen);
                }
                if (exitCode == 0)
                {
                    p.responseTime = nRevLen;
                    p.rec = rec;
                    if (rec[0] == Convert.ToChar(Var.ACK))
                    {
                        if (fmt == (short)Var.DATA_FMT.HEX)
                        {
                            // The length checks and conversions match Read_AO, so a HEX reply
                            // "!01FFFF" gives -1.
                            if (rec.Length < 5)
                                return Var.ERR_PARSER_ERROR;
                            lValue = Convert.ToInt16(rec.Substring(3), 16);
                        }
                        else
                        {
                            if (rec.Length < 7)
                                return Var.ERR_PARSER_ERROR;
                            fValue = Convert.ToSingle(rec.Substring(3), Var.provider);
                        }
                        exitCode = 0;
                    }
                    else
                        exitCode = Var.ERROR_ACK;
                }
            }
            else
            {
                // addr starts at 0 and nLen at the read-output-register code. GetModbus may
                // replace either.
                ushort nLen = (ushort)Var.MODBUS_FUN_CODE.READ_OUTPUT_REGISTER;
                ushort addr = 0x0000;
                string strEeprom = string.Empty;

                if (!ModbusTable.GetModbus(io, p, ref nLen, ref addr))
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                    // The fallback register matches Write_AO's fallback, so the value read back is
                    // the one last written there.
                    if (io.module.aiCh > 0)
                        addr = (ushort)(32 + chIndex);
                    else
                        addr = (ushort)chIndex;
                }
                ushort value = 0;
                exitCode = ModFun.modReadInt(io, ref p, nLen, addr, ref value);

                if (exitCode == 0)
                {
                    if (fmt == (int)Var.DATA_FMT.HEX)
                        lValue = (short)value;
                    else
                        fValue = value;
                }
            }
            return exitCode;
        }

        /// <summary>
        /// Reads a channel wiring-status mask into ChStatus and spreads its bits into ChBitArr
        /// through Protocol.toBinary.
        /// </summary>
        public static short GetChWiringStatus(CIO io, ref CmdDebug p, ref uint ChStatus, byte[] ChBitArr)
        {
            short sRtn = 0;
            short nRevLen = 0;
            short exitCode = 0;

            p.cmdType = -1;
            p.cmdName = "WIRING_STATUS";

            // aiCount sets how many bits toBinary writes and, on Modbus, how many coils are read.
            short aiCount = 0;
            //Read counter of channel
            if (io.module.ID == "iSN104")
                aiCount = io.module.aiCh;
            else
                aiCount = io.module.aoCh;

            // Protocol values outside the listed cases send nothing and return 0 with ChStatus
            // unchanged.
            switch (io.useProtocol)
            {
                case (short)Var.PROTOCOL.NONE:
                case (short)Var.PROTOCOL.ASCII:
                    string cmd = string.Empty;
                    string rec = string.Empty;

                    if (io.module.moduleType == (int)Var.MODULE_TYPE.DCON)
                    {
                        // The wiring-status reply carries two hex digits from index 3, so at most
                        // 8 channel bits are decoded.
                        cmd = string.Format("${0:X2}B", io.netAddress);
                    }
                    else
                    {
                        // Slot-based modules add "S" and the slot digit. For example, address 1
                        // and slot 2 give "$01S2B".
                        cmd = string.Format("${0:X2}S{1:X1}B", io.netAddress, io.slotLocate);
                    }
                    p.cmd = cmd;

                    // This method has no offline branch, so the transfer runs whatever the offline
                    // state.
                    exitCode = io.doDCONCmd(p, ref sRtn, cmd, ref rec, ref nRevLen);
                    if (exitCode == 0)
                    {
                        p.responseTime = nRevLen;
                        p.rec = rec;
                        if (rec[0] == Convert.ToChar(Var.ACK))
                        {
                            // For example, a reply "!0105" gives ChStatus 5. Substring(3, 2) needs
                            // a reply of at least five characters.
                            ChStatus = Convert.ToUInt32(rec.Substring(3, 2), 16);
                            // Bits are spread into ChBitArr for aiCount channels, so the array
                            // must hold at least that many entries.
                            Protocol.toBinary(ChStatus, aiCount, ChBitArr);

                            exitCode = 0;
                        }
                        else
                            exitCode = Var.ERROR_ACK;
                    }
                    break;

                case (short)Var.PROTOCOL.MODBUS_RTU:
                // Protocol value 2 is handled as Modbus as well.
                case 2:
                case (short)Var.PROTOCOL.MODBUS_TCP:
                    ushort nLen = 0;
                    ushort addr = 0;
                    // Without a table entry only a log line is written. exitCode stays 0, and
                    // ChStatus keeps the value the caller passed.
                    if (!ModbusTable.GetModbus(io, p, ref nLen, ref addr))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                    }
                    else
                    {
                        byte[] rc = new byte[4];
                        // Coils are read as one per channel. Only the first reply byte is used,
                        // which holds 8 channels at most.
                        exitCode = ModFun.modReadCoils(io, ref p, nLen, addr, aiCount, 1, rc);
                        if (exitCode == 0)
                        {
                            ChStatus = rc[0];
                            Protocol.toBinary(ChStatus, aiCount, ChBitArr);
                            exitCode = 0;
                        }
                    }
                    break;
            }
            return exitCode;
        }

        /// <summary>
        /// Analog Output Line Status
        /// </summary>
        public static short Read_AOLineStatus(CIO io, ref CmdDebug p, ref short status, byte[] bitArr)
        {
            short sRtn = 0;
            short nRevLen = 0;
            short exitCode = 0;

            p.cmdType = -1;
            p.cmdName = "AO_LINESTATUS";

            if (io.useProtocol < (short)Var.PROTOCOL.MODBUS_RTU)
            {
                string cmd = string.Empty;
                string rec = string.Empty;

                // Only DCON modules get a command. For any other module type, an empty command is
                // sent.
                if (io.module.moduleType == (int)Var.MODULE_TYPE.DCON)
                {
                    cmd = string.Format("${0:X2}B", io.netAddress);
                }
                p.cmd = cmd;

                // doDCONCmd is called even when cmd is empty, and its return code decides whether
                // the reply is parsed.
                exitCode = io.doDCONCmd(p, ref sRtn, cmd, ref rec, ref nRevLen);
                if (exitCode == 0)
                {
                    p.responseTime = nRevLen;
                    p.rec = rec;
                    if (rec[0] == Convert.ToChar(Var.ACK))
                    {
                        // The whole rest of the reply is read as a signed 16-bit hex value, so it
                        // must have no more than four hex digits.
                        status = Convert.ToInt16(rec.Substring(3), 16);
                        // status is cast to uint before toBinary, so a negative value is
                        // sign-extended. For example, "FFFF" gives -1, which becomes 0xFFFFFFFF,
                        // and aoCh bits of it are written to bitArr.
                        Protocol.toBinary((uint)status, io.module.aoCh, bitArr);
                        exitCode = 0;
                    }
                    else
                        exitCode = Var.ERROR_ACK;
                }
            }
            else
            {
                // Line status is available only through DCON ASCII.
                exitCode = Var.ERR_NOT_SUPPORTED;
            }
            return exitCode;
        }

        /// <summary>
        /// Sets the power-on output of chIndex, using hValue for HEX and fValue otherwise. The DCON
        /// path builds an EEPROM command and, when the offline list is used, records compare,
        /// EEPROM and FOR_POWER entries that the read methods later slice. When the table has no
        /// entry, the Modbus path writes a raw frame to register 0xC0 plus the channel.
        /// </summary>
        public static short SetPowerOn_AO(CIO io, ref CmdDebug p, short fmt, short chIndex, short hValue, float fValue)
        {
            short sRtn = 0;
            short nRevLen = 0;
            short exitCode = 0;

            p.cmdType = (short)Var.CMD_TYPE.CMD_SET;

            if (chIndex == -1)
                p.cmdName = "CH0_AO_POWER";
            else
                p.cmdName = Var.CHStr(chIndex) + "AO_POWER";

            if (io.useProtocol < (short)Var.PROTOCOL.MODBUS_RTU)
            {
                string cmd = string.Empty;
                string rec = string.Empty;

                if (io.module.moduleType == (int)Var.MODULE_TYPE.DCON)
                {
                    // 7016 keeps a single power-on value, so it is written with "$AAS" and no
                    // channel.
                    if (io.module.ID.IndexOf("7016") >= 0)
                        cmd = string.Format("${0:X2}S", io.netAddress); //EEPROM
                    else
                    {
                        // Single-channel modules send no channel digit, except the three IDs
                        // below, which add "0". For example, channel 2 at address 1 on a
                        // four-channel module gives "$0142".
                        switch (io.module.aoCh)
                        {
                            case 1:
                                if (io.module.ID == "LC221" || io.module.ID == "LC223" || io.module.ID == "tDA1P1R1")
                                    cmd = string.Format("${0:X2}40", io.netAddress); //EEPROM
                                else
                                    cmd = string.Format("${0:X2}4", io.netAddress); //EEPROM
                                break;

                            case 2:
                            case 4:
                            case 8:
                                cmd = string.Format("${0:X2}4{1:X1}", io.netAddress, chIndex); //EEPROM
                                break;

                            // Three-channel modules get no command. An empty command is then sent,
                            // or recorded offline.
                            case 3:break;
                        }
                    }
                }
                else
                {
                    // Slot-based modules use the slot-and-channel form ending in "4". For example,
                    // address 1, slot 2 and channel 3 give "$01S2C34".
                    cmd = string.Format("${0:X2}S{1:X1}C{2:X1}4", io.netAddress, io.slotLocate, chIndex); //EEPROM
                }
                p.cmd = cmd;

                // The offline step builds sValue as the channel digit followed by the value text.
                // For example, channel 2 gives "2" followed by the signed value.
                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                    int iIndex = -1;
                    string sValue = string.Empty, sValueFormat = string.Empty;

                    // 7016 formats the value like the engineering-unit branch below, with a '+'
                    // added for zero and above.
                    if (io.module.ID.IndexOf("7016") >= 0)
                    {
                        if (fValue >= 0)
                            sValue = string.Format("{0:X1}+{1}", chIndex, Utility.Float2Str(fValue, 2, 3));
                        else
                            sValue = string.Format("{0:X1}{1}", chIndex, Utility.Float2Str(fValue, 2, 3));

                        sValueFormat = sValue.Substring(1); //+10.0000
                    }
                    else
                    {
                        switch (io.module.aoCh)
                        {
                            case 2:
                            case 4:
                            case 8:
                                switch (fmt)
                                {
                                    case (short)Var.DATA_FMT.ENGINEERING_UNIT:
                                        // IDs containing "22", and 87026, take no '+' sign on
                                        // power-on values, as in the Write_AO rules.
                                        if(io.module.ID.IndexOf("22") >= 0 || io.module.ID == "87026")
                                            sValue = string.Format("{0:X1}{1}", chIndex, Utility.Float2Str(fValue, 2, 3));
                                        else
                                        {
                                            if (fValue >= 0)
                                                sValue = string.Format("{0:X1}+{1}", chIndex, Utility.Float2Str(fValue, 2, 3));
                                            else
                                                sValue = string.Format("{0:X1}{1}", chIndex, Utility.Float2Str(fValue, 2, 3));
                                        }
                                        break;
                                    case (short)Var.DATA_FMT.PERCENT_OF_FSR:
                                        // Percent values use the 3,2 layout with a '+' in front,
                                        // for every multi-channel model.
                                        sValue = string.Format("{0:X1}+{1}", chIndex, Utility.Float2Str(fValue, 3, 2));
                                        break;
                                    case (short)Var.DATA_FMT.HEX:
                                        // 87028C takes a 12-bit hex value and 87024C takes a
                                        // 16-bit one, whatever the "22" rule below.
                                        if (io.module.ID == "87028C" || io.module.ID == "87024C")
                                        {
                                            // For example, hValue 0x1234 on channel 1 gives "1234"
                                            // for 87028C (channel 1, then "234") and "11234" for
                                            // 87024C.
                                            if (io.module.ID == "87028C")
                                                sValue = string.Format("{0:X1}{1:X3}", chIndex, (hValue & 0xFFF));
                                            else
                                                sValue = string.Format("{0:X1}{1:X4}", chIndex, (hValue & 0xFFFF));
                                        }
                                        else
                                        {
                                            // The "22" substring also matches IDs such as 7022 and
                                            // 87022, which take the 12-bit, three-digit form.
                                            if(io.module.ID.IndexOf("22") >= 0)
                                                sValue = string.Format("{0:X1}{1:X3}", chIndex, (hValue & 0xFFF));
                                            else
                                                sValue = string.Format("{0:X1}{1:X4}", chIndex, (hValue & 0xFFFF));
                                        }
                                        break;
                                }
                                sValueFormat = sValue.Substring(1);
                                break;

                            case 1:
                                // Single-channel modules have their own rules per format. In the
                                // engineering-unit case, an ID outside the listed ones leaves
                                // sValue empty.
                                switch (fmt)
                                {
                                    case (short)Var.DATA_FMT.ENGINEERING_UNIT:
                                        // 7021 sends no sign, 7021A adds '+' to zero and above,
                                        // and the LC-series modules keep a channel digit in front
                                        // that is then stripped.
                                        if (io.module.ID == "7021")
                                        {
                                            //7021 Engineering Unit
                                            sValue = string.Format("{0}", Utility.Float2Str(fValue, 2, 3));
                                            sValueFormat = sValue;
                                        }
                                        else if (io.module.ID == "7021A")
                                        {
                                            if (fValue >= 0)
                                                sValue = string.Format("+{0}", Utility.Float2Str(fValue, 2, 3));
                                            else
                                                sValue = string.Format("{0}", Utility.Float2Str(fValue, 2, 3));
                                            sValueFormat = sValue;
                                        }
                                        else if (io.module.ID == "LC221" || io.module.ID == "LC223" || io.module.ID == "tDA1P1R1")
                                        {
                                            // LC modules put the channel digit before a '+' value,
                                            // and sValueFormat drops that digit again.
                                            sValue = string.Format("{0:X1}+{1}", chIndex, Utility.Float2Str(fValue, 2, 3));
                                            sValueFormat = sValue.Substring(1);
                                        }
                                        break;
                                    case (short)Var.DATA_FMT.PERCENT_OF_FSR:
                                        if (io.module.ID == "LC221" || io.module.ID == "LC223" || io.module.ID == "tDA1P1R1")
                                        {
                                            sValue = string.Format("{0:X1}+{1}", chIndex, Utility.Float2Str(fValue, 3, 2));
                                            sValueFormat = sValue.Substring(1);
                                        }
                                        else
                                        {
                                            // Other single-channel modules get the percent value
                                            // with '+' and no channel digit.
                                            sValue = string.Format("+{0}", Utility.Float2Str(fValue, 3, 2));
                                            sValueFormat = sValue;
                                        }
                                        break;
                                    case (short)Var.DATA_FMT.HEX:
                                        if (io.module.ID == "LC221" || io.module.ID == "LC223" || io.module.ID == "tDA1P1R1")
                                        {
                                            sValue = string.Format("{0:X1}{1:X4}", chIndex, (hValue & 0xFFFF));
                                            sValueFormat = sValue.Substring(1);
                                        }
                                        else
                                        {
                                            // Other single-channel modules take a three-digit,
                                            // 12-bit hex value with no channel.
                                            sValue = string.Format("{0:X3}", (hValue & 0xFFF));
                                            sValueFormat = sValue;
                                        }
                                        break;
                                }
                                break;

                            case 3:break;
                        }
                    }

                    string str = string.Empty;
                    // 87016 keeps no power-on entries in the list, and a fixed "!01"
                    // acknowledgement stands in for the write.
                    if (io.module.ID == "87016")
                    {
                        //Simulate EEPROM
                        str = "AO_POWER_ON_VALUE";
                        // 87016 records nothing, so iIndex stays -1 and the result below is SP_IP
                        // even though the reply is "!01".
                        rec = "!01";
                    }
                    else if (io.module.ID.IndexOf("7021") >= 0)
                    {
                        //Variable in 7021, write directly
                        str = string.Format("CH{0}_AO_FOR_POWER", chIndex);
                        // 7021 keeps only the FOR_POWER entry. The prefix "23" is the hex of '#'.
                        io.SetCmd(ref iIndex, string.Format("{0:X2}", Convert.ToByte('#')), str, sValue, ref rec);
                    }
                    else
                    {
                        // 7022, 87022 and 87026 keep no compare entry for the power-on value.
                        if (io.module.ID != "7022" && io.module.ID != "87022" && io.module.ID != "87026")
                        {
                            str = string.Format("CH{0}_COMPARE_AO_POWER_VALUE", chIndex);
                            io.SetCmd(ref iIndex, string.Format("{0:X2}", Convert.ToByte('#')), str, sValue, ref rec);
                        }
                        // The listed modules have no power-on or safe register, so no "~AA6P"
                        // EEPROM entry is recorded for them.
                        if (io.module.ID != "7022" && io.module.ID != "87022" && io.module.ID != "87026" &&
                            io.module.ID != "7024" && io.module.ID != "7024R" && io.module.ID != "87024" && io.module.ID != "87024R" && io.module.ID != "FR2024")//no power on / safe register,write to EEPROM
                        {
                            str = string.Format("CH{0}_AO_POWER_ON_VALUE_EEP", chIndex);
                            // "7E" is the hex of '~', and "6P" plus the channel and value forms
                            // the EEPROM power-on command that the offline readers slice later.
                            io.SetCmd(ref iIndex, string.Format("{0:X2}", Convert.ToByte('~')), str, 
                                        "6P" + sValue, ref rec);
                        }
                        // This call comes last, so iIndex ends up pointing at the FOR_POWER entry,
                        // and the description below is attached to that entry.
                        str = string.Format("CH{0}_AO_FOR_POWER", chIndex);
                        io.SetCmd(ref iIndex, string.Format("{0:X2}", Convert.ToByte('#')), str, sValue, ref rec);
                    }

                    string sDescr = string.Empty;
                    // The description is the format name from Var.formatString, a comma and the
                    // value. Floats use Var.provider, and HEX uses plain hex digits, so hValue 500
                    // adds ",1F4".
                    switch (fmt)
                    {
                        case (short)Var.DATA_FMT.ENGINEERING_UNIT:
                            sDescr = Var.formatString[fmt] + "," + fValue.ToString(Var.provider);
                            break;
                        case (short)Var.DATA_FMT.PERCENT_OF_FSR:
                            sDescr = Var.formatString[fmt] + "," + fValue.ToString(Var.provider);
                            break;
                        case (short)Var.DATA_FMT.HEX:
                            sDescr = Var.formatString[fmt] + "," + hValue.ToString("X");
                            break;
                    }
                    // A negative iIndex means the entry could not be set, and no description is
                    // stored.
                    if (iIndex >= 0)
                        io.cmdDescList[iIndex] = sDescr;
                    // The reply is always replaced by "!01", so the offline result counts as
                    // acknowledged no matter what SetCmd returned in rec.
                    rec = "!01";

                    if (iIndex < 0)
                        exitCode = Var.SP_IP;
                    else
                    {
                        exitCode = 0;
                    }
                }
                // When online, the live write replaces both exitCode and the "!01" reply set
                // above.
                if (!io.isOffline)
                {
                    //Write to module
                    exitCode = io.doDCONCmd(p, ref sRtn, p.cmd, ref rec, ref nRevLen);
                }
                if (exitCode == 0)
                {
                    p.responseTime = nRevLen;
                    p.rec = rec;
                    // Success needs a reply starting with the ACK character. Unlike Write_AO, '>'
                    // is not accepted here.
                    if (rec.Substring(0, 1) == Var.ACK)
                    {
                        return 0;
                    }
                    else
                    {
                        return Var.ERROR_ACK;
                    }
                }
                else
                {
                    return exitCode;
                }
            }
            else
            {
                // The Modbus branch switches to the FOR_POWER command names, and GetModbus and the
                // log line both receive p with this new name.
                p.cmdType = (int)Var.CMD_TYPE.CMD_SET;

                if (chIndex == -1)
                    p.cmdName = "CH0_AO_FOR_POWER";
                else
                    p.cmdName = Var.CHStr(chIndex) + "AO_FOR_POWER";

                // The default function code is write single register. GetModbus may replace it
                // together with the address.
                ushort nLen = (short)Var.MODBUS_FUN_CODE.WRITE_SINGLE_REGISTER;
                ushort addr = 0x0000;
                string strEeprom = string.Empty;
                // Without a table entry a raw frame is built as text. With one, modWriteInt does
                // the write at the table's address.
                if (!ModbusTable.GetModbus(io, p, ref nLen, ref addr))
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                    // For 7016 the value is written in thousandths to register 0x00C0. For
                    // example, 2.5 gives 2500 = 0x09C4, sent as high byte "09" and low byte "C4".
                    if (io.module.ID.IndexOf("7016") >= 0)
                        p.cmd = string.Format("{0:X2} {1:X2} 00 C0 {2:X2} {3:X2}", io.netAddress, nLen, (short)(fValue * 1000) / 0x100, (short)(fValue * 1000) % 0x100);
                    else
                    {
                        // Other modules use register 0xC0 plus the channel, so channel 1 is 0xC1.
                        // In engineering units the float is truncated to ushort, so 10.7 gives 10
                        // and is sent as "00 0A". Other formats split hValue into bytes the same
                        // way.
                        if (fmt == (int)Var.DATA_FMT.ENGINEERING_UNIT)
                            p.cmd = string.Format("{0:X2} {1:X2} 00 {2:X2} {3:X2} {4:X2}", io.netAddress, nLen, 0xC0 + chIndex, (ushort)fValue / 0x100, (ushort)fValue % 0x100);
                        else
                            p.cmd = string.Format("{0:X2} {1:X2} 00 {2:X2} {3:X2} {4:X2}", io.netAddress, nLen, 0xC0 + chIndex, hValue / 0x100, hValue % 0x100);
                    }
                    // The frame is built as spaced hex text for p.cmd and then turned into bytes
                    // for sending.
                    byte[] cmd = Protocol.ModbusStrToByte(p.cmd);
                    byte[] rc = new byte[1024];
                    // doModbusCmd fills rc and sRtn, and both are then passed to ModbusByteToStr
                    // to record the reply text.
                    exitCode = io.doModbusCmd(p, (short)cmd.Length, cmd, ref sRtn, rc, ref nRevLen);
                    if (exitCode == 0)
                    {
                        p.responseTime = nRevLen;
                        p.rec = Protocol.ModbusByteToStr(rc, sRtn);
                        exitCode = 0;
                    }
                    else
                    {
                        // On failure the reply text and response time are still recorded, and the
                        // transfer code is returned.
                        p.responseTime = nRevLen;
                        p.rec = Protocol.ModbusByteToStr(rc, sRtn);
                    }
                }
                else
                {
                    // With a table entry, the truncated fValue or hValue goes through modWriteInt
                    // and no custom frame is built.
                    if(fmt == (int)Var.DATA_FMT.ENGINEERING_UNIT)
                        exitCode = ModFun.modWriteInt(io, ref p, addr, (short)fValue);
                    else
                        exitCode = ModFun.modWriteInt(io, ref p, addr, (short)hValue);
                }
                return exitCode;
            }
        }

        /// <summary>
        /// Reads the power-on value of chIndex, into lValue for HEX or fValue otherwise. When the
        /// offline list is used, the reply is rebuilt from the FOR_POWER entry. After a parsed DCON
        /// reply, the compare, EEPROM and FOR_POWER entries, aoPattern and the description are
        /// rewritten from it. The Modbus path updates aoPattern and the description, and may seed
        /// SetPowerOn_AO.
        /// </summary>
        public static short GetPowerOn_AO(CIO io, ref CmdDebug p, short fmt, short chIndex, ref float fValue, ref int lValue)
        {
            short sRtn = 0;
            short nRevLen = 0;
            short exitCode = 0;

            string sCmdKwd, sCmdValue;
            string cmd = string.Empty;
            string rec = string.Empty, sPrefix = string.Empty;

            p.cmdType = (short)Var.CMD_TYPE.CMD_READ;

            if (chIndex == -1)
                p.cmdName = "CH0_AO_POWER";
            else
                p.cmdName = Var.CHStr(chIndex) + "AO_POWER";

            if (io.useProtocol < (short)Var.PROTOCOL.MODBUS_RTU)
            {
                if (io.module.moduleType == (int)Var.MODULE_TYPE.DCON)
                {
                    // These modules read the power-on value with '~' and a channel. All others use
                    // '$' plus the channel in hex.
                    if(io.module.ID.IndexOf("87028C") >= 0 || io.module.ID == "87024C" || io.module.ID == "87028V" || io.module.ID == "87028V2"
                        || io.module.ID == "87026" || io.module.ID.IndexOf("7022") >= 0)
                        cmd = string.Format("~{0:X2}7{1:X1}", io.netAddress, chIndex);
                    else
                        cmd = string.Format("${0:X2}7{1:X}", io.netAddress, chIndex);
                }

                // For example, address 1 and channel 2 give "~0172" on the listed modules and
                // "$0172" elsewhere. Non-DCON modules leave cmd empty.
                p.cmd = cmd;

                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                    int iIndex = -1;


                    sCmdKwd = string.Empty;
                    sCmdValue = string.Empty;

                    sPrefix = string.Empty;
                    sCmdKwd = string.Format("CH{0}_AO_FOR_POWER", chIndex);
                    // The FOR_POWER entry holds the text SetPowerOn_AO recorded, so a reply can be
                    // produced without a device.
                    cmd = io.GetCmd(sCmdKwd, ref iIndex);

                    // A missing or empty entry gives SP_IP, which a live read below replaces.
                    if (cmd == string.Empty || iIndex < 0)
                        exitCode = Var.SP_IP;
                    else
                    {
                        sPrefix = Var.ACK;
                        // Most FOR_POWER entries have the form "23" (the hex of '#'), a channel digit,
                        // the value, then "3EF". Dropping 3 characters at the front and 3 at the
                        // end leaves the value. For example, "230+05.0003EF" gives "+05.000".
                        // Entries for 7021 have no channel digit, so only "23" is skipped.
                        if (io.module.ID.IndexOf("7021") >= 0)
                            sCmdValue = cmd.Substring(2, cmd.Length - 5);
                        else
                            sCmdValue = cmd.Substring(3, cmd.Length - 6);
                        // With address 1 this gives "!01+05.000", the same shape as a live reply.
                        rec = string.Format("{0}{1:X2}{2}", sPrefix, io.netAddress, sCmdValue);

                        exitCode = 0;
                    }
                }

                if(!io.isOffline)
                {
                    exitCode = io.doDCONCmd(p, ref sRtn, p.cmd, ref rec, ref nRevLen);
                }
                if (exitCode == 0)
                {
                    p.responseTime = nRevLen;
                    p.rec = rec;
                    if (rec[0] == Convert.ToChar(Var.ACK))
                    {
                        switch (fmt)
                        {
                            case (short)Var.DATA_FMT.ENGINEERING_UNIT:
                            case (short)Var.DATA_FMT.PERCENT_OF_FSR:
                                // A float reply must be exactly "!AA" plus seven characters, for
                                // example "!01+05.000". Any other length is a parse error.
                                if (rec.Length != 10)
                                    return Var.ERR_PARSER_ERROR;
                                // For example, "!01+05.000" gives fValue 5.
                                fValue = Convert.ToSingle(rec.Substring(3), Var.provider);
                                break;

                            case (short)Var.DATA_FMT.HEX:
                                // A hex reply has at most four digits after "!AA". 7022 is read as
                                // three digits and the others as four.
                                if (rec.Length > 8)
                                    return Var.ERR_PARSER_ERROR;//wrong length
                                // For example, "!01FFF" on 7022 gives 0x0FFF = 4095, and "!01FFFF"
                                // on other modules gives -1 through the signed conversion.
                                if(io.module.ID.IndexOf("7022") >= 0)
                                    lValue = Convert.ToInt16(rec.Substring(3, 3), 16);
                                else
                                    lValue = Convert.ToInt16(rec.Substring(3, 4), 16);
                                break;
                        }

                        // After a successful read, the offline entries are rewritten from the
                        // module's reply, so the list follows the device.
                        if(io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            int iIndex = -1;
                            string strFor;
                            sCmdKwd = string.Empty;
                            // sCmdValue is everything after "!AA", for example "+05.000", and it
                            // feeds all three rebuilt entries.
                            sCmdValue = rec.Substring(3);
                            sPrefix = string.Empty;

                            cmd = string.Empty;

                            iIndex = -1;
                            sCmdKwd = string.Format("CH{0}_COMPARE_AO_POWER_VALUE", chIndex);
                            cmd = io.GetCmd(sCmdKwd, ref iIndex);
                            if (iIndex >= 0)
                            {
                                // The compare entry is rebuilt with no channel digit. It keeps
                                // "23" as the hex of '#' and the "3EF" tail, so it matches what
                                // SetPowerOn_AO stored.
                                cmd = "23" + sCmdValue + "3EF";
                                // UpdateCmd rewrites only an entry that GetCmd found. Entries that
                                // are not found are not created here.
                                strFor = io.UpdateCmd(ref iIndex, sCmdKwd, cmd);
                            }

                            iIndex = -1;
                            sCmdKwd = string.Format("CH{0}_AO_POWER_ON_VALUE_EEP", chIndex);
                            cmd = io.GetCmd(sCmdKwd, ref iIndex);
                            if (iIndex >= 0)
                            {
                                // "7E" is the hex of '~' and "21" the hex of '!', so the 7021 form
                                // is "7E6P+05.00021P", with no channel digit.
                                if (io.module.ID.IndexOf("7021") >= 0)
                                {
                                    //7021
                                    cmd = "7E6P" + sCmdValue + "21P";
                                }
                                else
                                {
                                    // chIndex is added as decimal text, so the entry holds a
                                    // single channel digit only for channels 0 to 9.
                                    cmd = "7E6P" + chIndex + sCmdValue + "21P";
                                }
                                strFor = io.UpdateCmd(ref iIndex, sCmdKwd, cmd);
                            }

                            iIndex = -1;
                            sCmdKwd = string.Format("CH{0}_AO_FOR_POWER", chIndex);
                            cmd = io.GetCmd(sCmdKwd, ref iIndex);
                            if (iIndex >= 0)
                            {
                                if (io.module.ID.IndexOf("7021") >= 0)
                                {
                                    //7021
                                    cmd = "23" + sCmdValue + "3EF";
                                }
                                else
                                {
                                    // For channel 0 this gives "230+05.0003EF", which the offline
                                    // read above slices back to "+05.000".
                                    cmd = "23" + chIndex + sCmdValue + "3EF";
                                }
                                strFor = io.UpdateCmd(ref iIndex, sCmdKwd, cmd);


                                string sDescr = string.Empty;
                                switch (fmt)
                                {
                                    case (short)Var.DATA_FMT.ENGINEERING_UNIT:
                                        // aoPattern is indexed by chIndex, so chIndex must be zero
                                        // or more here.
                                        io.module.aoPattern[chIndex].fPowerOnValue = fValue;
                                        io.module.aoPattern[chIndex].hPowerOnValue = 0;
                                        sDescr = Var.formatString[fmt] + "," + fValue.ToString(Var.provider);
                                        break;
                                    case (short)Var.DATA_FMT.PERCENT_OF_FSR:
                                        io.module.aoPattern[chIndex].fPowerOnValue = fValue;
                                        io.module.aoPattern[chIndex].hPowerOnValue = 0;
                                        sDescr = Var.formatString[fmt] + "," + fValue.ToString(Var.provider);
                                        break;
                                    case (short)Var.DATA_FMT.HEX:
                                        io.module.aoPattern[chIndex].fPowerOnValue = 0;
                                        io.module.aoPattern[chIndex].hPowerOnValue = lValue;
                                        sDescr = Var.formatString[fmt] + "," + lValue.ToString("X") + "h";
                                        break;
                                }
                                // The description is stored under the FOR_POWER keyword, which
                                // matches the entry rewritten just above.
                                io.UpdateDescr(ref io, sCmdKwd, sDescr);
                            }
                        }

                        exitCode = 0;
                    }
                    else
                        exitCode = Var.ERROR_ACK;
                }
            }
            else
            {
                p.cmdType = (int)Var.CMD_TYPE.CMD_READ;

                if (chIndex == -1)
                    p.cmdName = "CH0_AO_FOR_POWER";
                else
                    p.cmdName = Var.CHStr(chIndex) + "AO_FOR_POWER";

                ushort nLen = (short)Var.MODBUS_FUN_CODE.READ_OUTPUT_REGISTER;
                ushort addr = 0x0000;
                string strEeprom = string.Empty;
                if (!ModbusTable.GetModbus(io, p, ref nLen, ref addr))
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                    // These single-channel modules are read at channel 0 whatever chIndex was
                    // passed. The pattern and description below then use that channel 0.
                    if (io.module.ID == "7021A" || io.module.ID == "LC221" || io.module.ID == "tDA1P1R1")
                        chIndex = 0;
                    // For address 1 and channel 2 this reads one register at 0x00C2: the address
                    // byte "01", the function code, then "00 C2 00 01".
                    p.cmd = string.Format("{0:X2} {1:X2} 00 {2:X2} 00 01", io.netAddress, nLen, 0xC0 + chIndex);

                    byte[] cmd = Protocol.ModbusStrToByte(p.cmd);
                    byte[] rc = new byte[1024];
                    exitCode = io.doModbusCmd(p, (short)cmd.Length, cmd, ref sRtn, rc, ref nRevLen);
                    if (exitCode == 0)
                    {
                        // The value is rc[3] as the high byte and rc[4] as the low byte, taken as
                        // unsigned. For example, 0x01 and 0xF4 give 500.
                        if (fmt == (short)Var.DATA_FMT.HEX)
                            lValue = rc[3] * 0x100 + rc[4];
                        else
                            fValue = rc[3] * 0x100 + rc[4];

                        p.responseTime = nRevLen;
                        p.rec = Protocol.ModbusByteToStr(rc, sRtn);
                        exitCode = 0;
                    }
                    else
                    {
                        p.responseTime = nRevLen;
                        p.rec = Protocol.ModbusByteToStr(rc, sRtn);
                    }
                }
                else
                {
                    ushort value = 0;
                    exitCode = ModFun.modReadInt(io, ref p, nLen, addr, ref value);

                    if (exitCode == 0)
                    {
                        // The table path reads the register as signed for both formats, so 0xFFFF
                        // becomes -1.
                        if(fmt == (short)Var.DATA_FMT.HEX)
                            lValue = (short)value;
                        else
                            fValue = (short)value;

                        exitCode = 0;
                    }
                }

                //update data descr
                //for light refresh, no offline command send
                string sDescr = string.Empty;
                // This block runs whether or not the read succeeded. After a failure, aoPattern
                // and the description take the values fValue and lValue had on entry.
                switch (fmt)
                {
                    case (short)Var.DATA_FMT.ENGINEERING_UNIT:
                        io.module.aoPattern[chIndex].fPowerOnValue = fValue;
                        io.module.aoPattern[chIndex].hPowerOnValue = 0;
                        sDescr = Var.formatString[fmt] + "," + fValue.ToString(Var.provider);
                        break;
                    case (short)Var.DATA_FMT.PERCENT_OF_FSR:
                        io.module.aoPattern[chIndex].fPowerOnValue = fValue;
                        io.module.aoPattern[chIndex].hPowerOnValue = 0;
                        sDescr = Var.formatString[fmt] + "," + fValue.ToString(Var.provider);
                        break;
                    case (short)Var.DATA_FMT.HEX:
                        io.module.aoPattern[chIndex].fPowerOnValue = 0;
                        io.module.aoPattern[chIndex].hPowerOnValue = lValue;
                        sDescr = Var.formatString[fmt] + "," + lValue.ToString("X") + "h";
                        break;
                }
                // Here the description is keyed by p.cmdName, the FOR_POWER name chosen at the
                // start of this branch.
                io.UpdateDescr(ref io, p.cmdName, sDescr);

                // Until the first full refresh is done, the value just read is passed back through
                // SetPowerOn_AO with needUpdateSetCmd set, so the matching set command is seeded
                // from the device.
                if (!io.hasFinishFirstUpdate)
                {
                    CmdDebug tmpCmdDebug = new CmdDebug("SET");
                    tmpCmdDebug.needUpdateSetCmd = true;
                    // lValue is cast to short here, so hex values above 0x7FFF come through as
                    // negative.
                    SetPowerOn_AO(io, ref tmpCmdDebug, fmt, chIndex, (short)lValue, (float)fValue);
                    tmpCmdDebug.needUpdateSetCmd = false;
                }
            }
            return exitCode;
        }

        /// <summary>
        /// Sets the safe output value of chIndex, using hValue for HEX and fValue otherwise. The
        /// DCON command is "~AA5", and when the offline list is used it records compare, EEPROM and
        /// FOR_SAFE entries that GetSafeValue_AO slices back. Without a table entry, the Modbus
        /// path writes register 0x60 plus the channel, or 0x00C0 for 7016.
        /// </summary>
        public static short SetSafeValue_AO(CIO io, ref CmdDebug p, short fmt, short chIndex, short hValue, float fValue)
        {
            short sRtn = 0;
            short nRevLen = 0;
            short exitCode = 0;

            p.cmdType = (int)Var.CMD_TYPE.CMD_SET;

            if (chIndex == -1)
                p.cmdName = "CH0_AO_SAFE";
            else
                p.cmdName = Var.CHStr(chIndex) + "AO_SAFE";

            if (io.useProtocol < (short)Var.PROTOCOL.MODBUS_RTU)
            {
                string cmd = string.Empty;
                string rec = string.Empty;

                if (io.module.moduleType == (int)Var.MODULE_TYPE.DCON)
                {
                    switch (io.module.aoCh)
                    {
                        case 1:
                            // Safe values are written with "~AA5", and these single-channel
                            // modules take a fixed channel digit "0".
                            if (io.module.ID == "LC221" || io.module.ID == "tDA1P1R1" || io.module.ID == "LC223")
                                cmd = string.Format("~{0:X2}50", io.netAddress);
                            else
                                cmd = string.Format("~{0:X2}5", io.netAddress);
                            break;

                        case 2:
                        case 4:
                        case 8:
                            // For example, address 1 and channel 2 give "~0152".
                            cmd = string.Format("~{0:X2}5{1:X1}", io.netAddress, chIndex);
                            break;

                        case 3:break;
                    }
                }

                // Non-DCON modules get no slot form here, so cmd stays empty.
                p.cmd = cmd;

                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                    int iIndex = -1;
                    string sCmdValue = string.Empty, sValueFormat = string.Empty;
                    // The value formats follow SetPowerOn_AO, except that 87024C has no special
                    // HEX case and falls through to the "22" test.
                    switch (io.module.aoCh)
                    {
                        case 2:
                        case 4 :
                        case 8 :
                            switch (fmt)
                            {
                                case (short)Var.DATA_FMT.ENGINEERING_UNIT:
                                    if (io.module.ID.IndexOf("22") >= 0 || io.module.ID == "87026")
                                        sCmdValue = string.Format("{0:X1}{1}", chIndex, Utility.Float2Str(fValue, 2, 3));
                                    else
                                    {
                                        if (fValue >= 0)
                                            sCmdValue = string.Format("{0:X1}+{1}", chIndex, Utility.Float2Str(fValue, 2, 3));
                                        else
                                            sCmdValue = string.Format("{0:X1}{1}", chIndex, Utility.Float2Str(fValue, 2, 3));
                                    }
                                    break;
                                case (short)Var.DATA_FMT.PERCENT_OF_FSR:
                                    sCmdValue = string.Format("{0:X1}+{1}", chIndex, Utility.Float2Str(fValue, 3, 2));
                                    break;
                                case (short)Var.DATA_FMT.HEX:
                                    if(io.module.ID == "87028C")
                                        sCmdValue = string.Format("{0:X1}{1:X3}", chIndex, (hValue & 0xFFF));
                                    else
                                    {
                                        if (io.module.ID.IndexOf("22") >= 0)
                                            sCmdValue = string.Format("{0:X1}{1:X3}", chIndex, (hValue & 0xFFF));
                                        else
                                            sCmdValue = string.Format("{0:X1}{1:X4}", chIndex, (hValue & 0xFFFF));
                                    }
                                    break;
                            }
                            // The channel digit is stripped for the compare entry, while the full
                            // string with the channel goes into the EEPROM and FOR_SAFE entries.
                            sValueFormat = sCmdValue.Substring(1);
                            break;

                        case 1:
                            switch (fmt)
                            {
                                case (short)Var.DATA_FMT.ENGINEERING_UNIT:
                                    if (io.module.ID == "7021")
                                    {
                                        sCmdValue = string.Format("{0}", Utility.Float2Str(fValue, 2, 3));
                                        sValueFormat = sCmdValue;//for comparison
                                    }
                                    else if (io.module.ID == "7021A")
                                    {
                                        if (fValue >= 0)
                                            sCmdValue = string.Format("+{0}", Utility.Float2Str(fValue, 2, 3));
                                        else
                                            sCmdValue = string.Format("{0}", Utility.Float2Str(fValue, 2, 3));
                                        sValueFormat = sCmdValue;//for comparison
                                    }
                                    else if (io.module.ID == "LC221" || io.module.ID == "LC223" || io.module.ID == "tDA1P1R1")
                                    {
                                        sCmdValue = string.Format("{0:X1}+{1}", chIndex, Utility.Float2Str(fValue, 2, 3));
                                        sValueFormat = sCmdValue.Substring(1);
                                    }
                                    break;
                                case (short)Var.DATA_FMT.PERCENT_OF_FSR:
                                    if (io.module.ID == "LC221" || io.module.ID == "LC223" || io.module.ID == "tDA1P1R1")
                                    {
                                        sCmdValue = string.Format("{0:X1}+{1}", chIndex, Utility.Float2Str(fValue, 3, 2));
                                        sValueFormat = sCmdValue.Substring(1);
                                    }
                                    else
                                    {
                                        sCmdValue = string.Format("+{0}", Utility.Float2Str(fValue, 3, 2));
                                        sValueFormat = sCmdValue;//for comparison
                                    }
                                    break;
                                case (short)Var.DATA_FMT.HEX:
                                    if (io.module.ID == "LC221" || io.module.ID == "LC223" || io.module.ID == "tDA1P1R1")
                                    {
                                        sCmdValue = string.Format("{0:X1}{1:X4}", chIndex, (hValue & 0xFFFF));
                                        sValueFormat = sCmdValue.Substring(1);
                                    }
                                    else
                                    {
                                        sCmdValue = string.Format("{0:X3}", (hValue & 0xFFF));
                                        sValueFormat = sCmdValue;//for comparison
                                    }
                                    break;
                            }
                            break;

                        case 3:break;
                    }

                    //Write to EEPROM
                    string str = string.Empty;
                    // Unlike SetPowerOn_AO, the compare entry stores sValueFormat, which is the
                    // value without its channel digit.
                    str = string.Format("CH{0}_COMPARE_AO_SAFE_VALUE", chIndex);
                    // Compare, EEPROM and FOR_SAFE are recorded in that order, so iIndex ends on
                    // FOR_SAFE and the description is attached there.
                    io.SetCmd(ref iIndex, string.Format("{0:X2}", Convert.ToByte('#')), str, sValueFormat, ref rec);

                    str = string.Format("CH{0}_AO_SAFE_VALUE_EEP", chIndex);
                    // "6S" marks the safe-value EEPROM command, matching "7E6S" in
                    // GetSafeValue_AO.
                    io.SetCmd(ref iIndex, string.Format("{0:X2}", Convert.ToByte('~')), str,
                                 "6S" + sCmdValue, ref rec);

                    str = string.Format("CH{0}_AO_FOR_SAFE", chIndex);
                    io.SetCmd(ref iIndex, string.Format("{0:X2}", Convert.ToByte('#')), str, sCmdValue, ref rec);

                    string sDescr = string.Empty;
                    switch (fmt)
                    {
                        case (short)Var.DATA_FMT.ENGINEERING_UNIT:
                            sDescr = Var.formatString[fmt] + "," + fValue.ToString(Var.provider);
                            break;
                        case (short)Var.DATA_FMT.PERCENT_OF_FSR:
                            sDescr = Var.formatString[fmt] + "," + fValue.ToString(Var.provider);
                            break;
                        case (short)Var.DATA_FMT.HEX:
                            sDescr = Var.formatString[fmt] + "," + hValue.ToString("X");
                            break;
                    }
                    if (iIndex >= 0)
                        io.cmdDescList[iIndex] = sDescr;
                    // As in SetPowerOn_AO, the offline reply is set to "!01" whatever SetCmd
                    // returned.
                    rec = "!01";

                    if (iIndex < 0)
                        exitCode = Var.SP_IP;
                    else exitCode = Var.SP_OK;
                }

                if (!io.isOffline)
                {
                    //Write to module
                    exitCode = io.doDCONCmd(p, ref sRtn, p.cmd, ref rec, ref nRevLen);
                }
                if (exitCode == 0)
                {
                    p.responseTime = nRevLen;
                    p.rec = rec;
                    if (rec.Substring(0, 1) == Var.ACK)
                    {
                        return 0;
                    }
                    else
                    {
                        return Var.ERROR_ACK;
                    }
                }
                else
                {
                    return exitCode;
                }
            }
            else
            {
                if (chIndex == -1)
                    p.cmdName = "CH0_AO_FOR_SAFE";
                else
                    p.cmdName = Var.CHStr(chIndex) + "AO_FOR_SAFE";

                ushort nLen = (short)Var.MODBUS_FUN_CODE.WRITE_SINGLE_REGISTER;
                ushort addr = 0x0000;
                string strEeprom = string.Empty;
                if (!ModbusTable.GetModbus(io, p, ref nLen, ref addr))
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                    // The 7016 fallback reuses register 0x00C0 and the thousandths scaling of
                    // SetPowerOn_AO.
                    if (io.module.ID.IndexOf("7016") >= 0)
                        p.cmd = string.Format("{0:X2} {1:X2} 00 C0 {2:X2} {3:X2}", io.netAddress, nLen, (short)(fValue * 1000) / 0x100, (short)(fValue * 1000) % 0x100);
                    else
                    {
                        // Other modules use register 0x60 plus the channel, so channel 2 is 0x62.
                        // The value bytes are split as in SetPowerOn_AO.
                        if (fmt == (int)Var.DATA_FMT.ENGINEERING_UNIT)
                            p.cmd = string.Format("{0:X2} {1:X2} 00 {2:X2} {3:X2} {4:X2}", io.netAddress, nLen, 0x60 + chIndex, (ushort)fValue / 0x100, (ushort)fValue % 0x100);
                        else
                            p.cmd = string.Format("{0:X2} {1:X2} 00 {2:X2} {3:X2} {4:X2}", io.netAddress, nLen, 0x60 + chIndex, hValue / 0x100, hValue % 0x100);
                    }
                    byte[] cmd = Protocol.ModbusStrToByte(p.cmd);
                    byte[] rc = new byte[1024];
                    exitCode = io.doModbusCmd(p, (short)cmd.Length, cmd, ref sRtn, rc, ref nRevLen);
                    if (exitCode == 0)
                    {
                        p.responseTime = nRevLen;
                        p.rec = Protocol.ModbusByteToStr(rc, sRtn);
                        exitCode = 0;
                    }
                    else
                    {
                        p.responseTime = nRevLen;
                        p.rec = Protocol.ModbusByteToStr(rc, sRtn);
                    }
                }
                else
                {
                    if (fmt == (int)Var.DATA_FMT.ENGINEERING_UNIT)
                        exitCode = ModFun.modWriteInt(io, ref p, addr, (short)fValue);
                    else
                        exitCode = ModFun.modWriteInt(io, ref p, addr, (short)hValue);
                }
                return exitCode;
            }
        }

        /// <summary>
        /// Reads the safe value of chIndex, into lValue for HEX or fValue otherwise. When the
        /// offline list is used, the reply is rebuilt from the FOR_SAFE entry. A parsed DCON reply
        /// rewrites the compare, EEPROM and FOR_SAFE entries, aoPattern and the description. The
        /// Modbus path updates aoPattern and the description, and may seed SetSafeValue_AO.
        /// </summary>
        public static short GetSafeValue_AO(CIO io, ref CmdDebug p, short fmt, short chIndex, ref float fValue, ref int lValue)
        {
            short sRtn = 0;
            short nRevLen = 0;
            short exitCode = 0;
            string cmd = string.Empty;
            string rec = string.Empty;
            string sCmdKwd = string.Empty;
            string sCmdValue = string.Empty, sPrefix = string.Empty;

            p.cmdType = (int)Var.CMD_TYPE.CMD_READ;

            if (chIndex == -1)
                p.cmdName = "CH0_AO_SAFE";
            else
                p.cmdName = Var.CHStr(chIndex) + "AO_SAFE";

            if (io.useProtocol < (short)Var.PROTOCOL.MODBUS_RTU)
            {
                if (io.module.moduleType == (int)Var.MODULE_TYPE.DCON)
                {
                    switch (io.module.aoCh)
                    {
                        case 1:
                            if (io.module.ID == "LC221" || io.module.ID == "tDA1P1R1" || io.module.ID == "LC223")
                                cmd = string.Format("~{0:X2}40", io.netAddress);
                            else
                                cmd = string.Format("~{0:X2}4", io.netAddress);
                            break;

                        case 2:
                        case 4:
                        case 8:
                            // Reading uses "~AA4", while SetSafeValue_AO writes with "~AA5". For
                            // example, address 1 and channel 2 give "~0142".
                            cmd = string.Format("~{0:X2}4{1:X1}", io.netAddress, chIndex);
                            break;

                        case 3:break;
                    }
                }

                p.cmd = cmd;

                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                    int iIndex = -1;
                    sCmdKwd = string.Format("CH{0}_AO_FOR_SAFE", chIndex);
                    // FOR_SAFE holds the channel digit and value that SetSafeValue_AO recorded.
                    cmd = io.GetCmd(sCmdKwd, ref iIndex);

                    if (cmd == string.Empty || iIndex < 0)
                        exitCode = Var.SP_IP;
                    else
                    {
                        sPrefix = Var.ACK;
                        if (io.module.ID.IndexOf("7021") >= 0)
                        {
                            // Entries for 7021 have no channel digit, so only "23" is skipped at
                            // the front. For example, "23+05.0003EF" gives "+05.000".
                            sCmdValue = cmd.Substring(2, cmd.Length - 5);
                        }
                        else
                        {
                            // Entries for other modules carry a channel digit after "23", so 3
                            // characters are skipped at the front and the 3-character tail is
                            // dropped.
                            sCmdValue = cmd.Substring(3, cmd.Length - 6);
                        }
                        rec = string.Format("{0}{1:X2}{2}", sPrefix, io.netAddress, sCmdValue);
                        exitCode = Var.SP_OK;
                    }
                }

                if(!io.isOffline)
                {
                    exitCode = io.doDCONCmd(p, ref sRtn, p.cmd, ref rec, ref nRevLen);
                }
                if (exitCode == 0)
                {
                    p.responseTime = nRevLen;
                    p.rec = rec;
                    if (rec[0] == Convert.ToChar(Var.ACK))
                    {
                        if (fmt == (short)Var.DATA_FMT.HEX)
                        {
                            // The check needs only 3 characters, so a reply of exactly "!AA"
                            // passes it and gives an empty hex string to Convert.
                            if (rec.Length < 3)
                                return Var.ERR_PARSER_ERROR;
                            // HEX replies are converted as signed 16-bit, so "!01FFFF" gives -1.
                            lValue = Convert.ToInt16(rec.Substring(3), 16);
                        }
                        else
                        {
                            // A float reply needs at least seven characters: "!AA" plus four value
                            // characters.
                            if (rec.Length < 7)
                                return Var.ERR_PARSER_ERROR;
                            fValue = Convert.ToSingle(rec.Substring(3), Var.provider);
                        }

                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            int iIndex = -1;
                            string strFor;

                            sCmdKwd = string.Empty;
                            // sCmdValue is the reply after "!AA" and is reused for all three
                            // rebuilt entries.
                            sCmdValue = rec.Substring(3);

                            iIndex = -1;
                            sCmdKwd = string.Format("CH{0}_COMPARE_AO_SAFE_VALUE", chIndex);
                            cmd = io.GetCmd(sCmdKwd, ref iIndex);
                            if (iIndex >= 0)
                            {
                                // The compare entry is rebuilt without a channel digit, the same
                                // way as in GetPowerOn_AO.
                                cmd = "23" + sCmdValue + "3EF";
                                strFor = io.UpdateCmd(ref iIndex, sCmdKwd, cmd);
                            }

                            iIndex = -1;
                            sCmdKwd = string.Format("CH{0}_AO_SAFE_VALUE_EEP", chIndex);
                            cmd = io.GetCmd(sCmdKwd, ref iIndex);
                            if (iIndex >= 0)
                            {
                                if (io.module.ID.IndexOf("7021") >= 0)
                                {
                                    //7021
                                    cmd = "7E6S" + sCmdValue + "21P";
                                }
                                else
                                {
                                    // For channel 1 and "+05.000" this gives "7E6S1+05.00021P".
                                    // The "6S" keeps it apart from the "6P" power-on entries.
                                    cmd = "7E6S" + chIndex + sCmdValue + "21P";
                                }
                                strFor = io.UpdateCmd(ref iIndex, sCmdKwd, cmd);
                            }

                            iIndex = -1;
                            sCmdKwd = string.Format("CH{0}_AO_FOR_SAFE", chIndex);
                            cmd = io.GetCmd(sCmdKwd, ref iIndex);
                            if (iIndex >= 0)
                            {
                                if (io.module.ID.IndexOf("7021") >= 0)
                                {
                                    //7021
                                    cmd = "23" + sCmdValue + "3EF";
                                }
                                else
                                {
                                    // For channel 1 this gives "231+05.0003EF", the form the
                                    // offline read above slices.
                                    cmd = "23" + chIndex + sCmdValue + "3EF";
                                }
                                strFor = io.UpdateCmd(ref iIndex, sCmdKwd, cmd);
                            }

                            string sDescr = string.Empty;
                            switch (fmt)
                            {
                                case (short)Var.DATA_FMT.ENGINEERING_UNIT:
                                    io.module.aoPattern[chIndex].fSafeValue = fValue;
                                    io.module.aoPattern[chIndex].hSafeValue = 0;
                                    sDescr = Var.formatString[fmt] + "," + fValue.ToString(Var.provider);
                                    break;
                                case (short)Var.DATA_FMT.PERCENT_OF_FSR:
                                    io.module.aoPattern[chIndex].fSafeValue = fValue;
                                    io.module.aoPattern[chIndex].hSafeValue = 0;
                                    sDescr = Var.formatString[fmt] + "," + fValue.ToString(Var.provider);
                                    break;
                                case (short)Var.DATA_FMT.HEX:
                                    io.module.aoPattern[chIndex].fSafeValue = 0;
                                    io.module.aoPattern[chIndex].hSafeValue = lValue;
                                    sDescr = Var.formatString[fmt] + "," + lValue.ToString("X") + "h";
                                    break;
                            }
                            // The description is stored under the FOR_SAFE keyword that sCmdKwd
                            // still holds.
                            io.UpdateDescr(ref io, sCmdKwd, sDescr);
                        }
                        exitCode = 0;
                    }
                    else
                        exitCode = Var.ERROR_ACK;
                }
            }
            else
            {
                p.cmdType = (int)Var.CMD_TYPE.CMD_READ;

                if (chIndex == -1)
                    p.cmdName = "CH0_AO_FOR_SAFE";
                else
                    p.cmdName = Var.CHStr(chIndex) + "AO_FOR_SAFE";

                ushort nLen = (ushort)Var.MODBUS_FUN_CODE.READ_OUTPUT_REGISTER;
                ushort addr = 0x0000;
                string strEeprom = string.Empty;
                if (!ModbusTable.GetModbus(io, p, ref nLen, ref addr))
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                    // LC223 is forced to channel 0 here along with the other single-channel
                    // modules.
                    if (io.module.ID == "7021A" || io.module.ID == "LC221" || io.module.ID == "tDA1P1R1" || io.module.ID == "LC223")
                        chIndex = 0;
                    // For address 1 and channel 2 this reads one register at 0x0062.
                    p.cmd = string.Format("{0:X2} {1:X2} 00 {2:X2} 00 01", io.netAddress, nLen, 0x60 + chIndex);

                    byte[] cmdBytes = Protocol.ModbusStrToByte(p.cmd);
                    byte[] rc = new byte[1024];
                    exitCode = io.doModbusCmd(p, (short)cmdBytes.Length, cmdBytes, ref sRtn, rc, ref nRevLen);
                    if (exitCode == 0)
                    {
                        // As in GetPowerOn_AO, the fallback takes rc[3] and rc[4] as an unsigned
                        // high-and-low pair, while the table path below reads the register as
                        // signed.
                        if (fmt == (short)Var.DATA_FMT.HEX)
                            lValue = rc[3] * 0x100 + rc[4];
                        else
                            fValue = rc[3] * 0x100 + rc[4];

                        p.responseTime = nRevLen;
                        p.rec = Protocol.ModbusByteToStr(rc, sRtn);
                        exitCode = 0;
                    }
                    else
                    {
                        p.responseTime = nRevLen;
                        p.rec = Protocol.ModbusByteToStr(rc, sRtn);
                    }
                }
                else
                {
                    ushort value = 0;
                    exitCode = ModFun.modReadInt(io, ref p, nLen, addr, ref value);
                    if (exitCode == 0)
                    {
                        if (fmt == (short)Var.DATA_FMT.HEX)
                            lValue = (short)value;
                        else
                            fValue = (short)value;
                    }
                }

                //update data descr
                //for light refresh, no offline command send
                string sDescr = string.Empty;
                // This runs whether or not the read succeeded, as in GetPowerOn_AO, so a failed
                // read stores the values held on entry.
                switch (fmt)
                {
                    case (int)Var.DATA_FMT.ENGINEERING_UNIT:
                        io.module.aoPattern[chIndex].fSafeValue = fValue;
                        io.module.aoPattern[chIndex].hSafeValue = 0;
                        // These descriptions format the float with the current culture, unlike the
                        // Var.provider used elsewhere.
                        sDescr = Var.formatString[fmt] + "," + fValue.ToString();
                        break;
                    case (int)Var.DATA_FMT.PERCENT_OF_FSR:
                        io.module.aoPattern[chIndex].fSafeValue = fValue;
                        io.module.aoPattern[chIndex].hSafeValue = 0;
                        sDescr = Var.formatString[fmt] + "," + fValue.ToString();
                        break;
                    case (int)Var.DATA_FMT.HEX:
                        io.module.aoPattern[chIndex].fSafeValue = 0;
                        io.module.aoPattern[chIndex].hSafeValue = lValue;
                        sDescr = Var.formatString[fmt] + "," + lValue.ToString("X") + "h";
                        break;
                }
                io.UpdateDescr(ref io, p.cmdName, sDescr);
                if (!io.hasFinishFirstUpdate)
                {
                    CmdDebug tmpCmdDebug = new CmdDebug("SET");
                    tmpCmdDebug.needUpdateSetCmd = true;
                    // The safe value just read seeds the matching set command until the first full
                    // refresh is done.
                    SetSafeValue_AO(io, ref tmpCmdDebug, fmt, chIndex, (short)lValue, (float)fValue);
                    tmpCmdDebug.needUpdateSetCmd = false;
                }
            }
            return exitCode;
        }

        /// <summary>
        /// Sets the range type code tt and the slew rate slw of chIndex. The DCON path sends one
        /// "$AA9" command carrying both and, when the offline list is used, records it for
        /// GetAOTypeSlew. The Modbus path writes the type and then the slew as two separate
        /// operations.
        /// </summary>
        public static short SetAOTypeSlew(CIO io, ref CmdDebug p, short chIndex, byte tt, byte slw)
        {
            short sRtn = 0;
            short nRevLen = 0;
            short exitCode = 0;

            p.cmdType = (short)Var.CMD_TYPE.CMD_SET;
            // The DCON name RANGE_SLEW covers both values. The Modbus branch renames p twice, once
            // for each value.
            p.cmdName = Var.CHStr(chIndex) + "RANGE_SLEW";
            if (io.useProtocol < (short)Var.PROTOCOL.MODBUS_RTU)
            {
                string cmd = string.Empty;
                string rec = string.Empty;

                if (io.module.moduleType == (int)Var.MODULE_TYPE.DCON)
                {
                    // Type codes of 0x30 and above are sent as two hex digits and lower codes as
                    // one, so the command length follows the code family. For example, 0x31 with
                    // slew 2 gives "$01903 12" without the space. chIndex is written as decimal
                    // text here.
                    if (tt >= 0x30)//0x30-current, 0x31-voltage 
                    {
                        // The masks keep each value within a byte. The field width comes from the
                        // format, X2 or X1.
                        cmd = string.Format("${0:X2}9{1}{2:X2}{3:X1}", io.netAddress, chIndex, (tt & 0xff), (slw & 0xff));
                    }
                    else
                    {
                        // For example, address 1, channel 1, type 0x05 and slew 3 give "$019153".
                        cmd = string.Format("${0:X2}9{1}{2:X1}{3:X1}", io.netAddress, chIndex, (tt & 0xff), (slw & 0xff));
                    }
                }

                p.cmd = cmd;

                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                    int iIndex = -1;
                    string sValue = string.Empty, sCmd = string.Empty;
                    // The offline entry stores everything after "$" and the two-digit address, so
                    // GetAOTypeSlew can rebuild the command from it.
                    sValue = cmd.Substring(3);

                    sCmd = string.Empty;
                    sCmd = string.Format("CH{0}_SET_RANGE_SLEW", chIndex);
                    // The first field is the hex of the command's leading character. For '$' this
                    // gives "24", which matches the "249…" form that GetAOTypeSlew writes back.
                    io.SetCmd(ref iIndex, string.Format("{0:X2}", Convert.ToByte(cmd[0])), sCmd, sValue, ref rec);

                    if (iIndex < 0)
                        exitCode = Var.SP_IP;
                    else
                        exitCode = Var.SP_OK;
                }

                if(!io.isOffline)
                {
                    exitCode = io.doDCONCmd(p, ref sRtn, p.cmd, ref rec, ref nRevLen);
                }
                if (exitCode == 0)
                {
                    p.responseTime = nRevLen;
                    p.rec = rec;
                    // Only a reply starting with the ACK character counts as success.
                    if (rec.Substring(0, 1) == Var.ACK)
                    {
                        return 0;
                    }
                    else
                    {
                        return Var.ERROR_ACK;
                    }
                }
                else
                {
                    return exitCode;
                }
            }
            else
            {
                // The type code and slew rate are two separate Modbus operations. GetModbus is
                // called again for the slew rate, with nLen and addr as the first operation left
                // them.
                ushort nLen = 0x0003, addr = 0x0000;
                string cmdStr = string.Empty;

                p.cmdType = (short)Var.CMD_TYPE.CMD_SET;
                // The type-code name is chosen before GetModbus, so the table lookup uses
                // AO_TYPE_CODE or the per-channel name.
                if (chIndex < 0)
                {
                    p.cmdName = "AO_TYPE_CODE";
                    // The negative channel index used for a module-wide setting is clamped to 0
                    // after the name is chosen.
                    chIndex = 0;
                }
                else
                {
                    p.cmdName = Var.CHStr(chIndex) + "AO_TYPE_CODE";
                }
                if (!ModbusTable.GetModbus(io, p, ref nLen, ref addr))
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                    // By operator precedence, the "026" test is joined with "not Z2026" before the
                    // ORs. Only the listed modules use plain registers: 0x100 plus the channel for
                    // 7024U and 7024UD, and 0x1A0 plus the channel for the rest.
                    if (io.module.ID == "LC221" || io.module.ID == "tDA1P1R1" || io.module.ID.IndexOf("026") >= 0
                        && io.module.ID != "Z2026" ||
                        io.module.ID == "ZT-2024" || io.module.ID == "7024U" || io.module.ID == "7024UD" || io.module.ID == "XV310")
                    {
                        nLen = 3;
                        if (io.module.ID == "7024U" || io.module.ID == "7024UD")
                        {
                            // For example, channel 1 uses register 0x101 on 7024U and 7024UD and
                            // 0x1A1 on the other listed modules. tt is written there with
                            // modWriteInt.
                            addr = (ushort)(0x100 + chIndex);
                        }
                        else
                        {
                            addr = (ushort)(0x1A0 + chIndex);
                        }
                        exitCode = ModFun.modWriteInt(io, ref p, addr, tt);
                    }
                    else
                    {
                        nLen = (ushort)Var.MODBUS_FUN_CODE.SELF_DEFINE_MODBUS_CMD;//0x46H
                        // Other modules use the device-specific function 0x46. Subcommand 08 sets
                        // the type code for the channel.
                        p.cmd = string.Format("{0:X2} {1:X2} 08 00 {2:X2} {3:X2}", io.netAddress, nLen, chIndex, (tt & 0xff));

                        // For address 1, channel 0 and type 0x32, the frame text is "01 46 08 00
                        // 00 32".
                        byte[] cmd = Protocol.ModbusStrToByte(p.cmd);
                        byte[] rc = new byte[1024];
                        exitCode = io.doModbusCmd(p, (short)cmd.Length, cmd, ref sRtn, rc, ref nRevLen);
                        if (exitCode == 0)
                        {
                            p.responseTime = nRevLen;
                            p.rec = Protocol.ModbusByteToStr(rc, sRtn);
                            exitCode = 0;
                        }
                        else
                        {
                            p.responseTime = nRevLen;
                            p.rec = Protocol.ModbusByteToStr(rc, sRtn);
                        }
                    }
                }
                else
                {
                    // A table entry that names function 0x46 gets the custom frame. Any other
                    // entry is a plain register write of tt.
                    if (nLen == (ushort)Var.MODBUS_FUN_CODE.SELF_DEFINE_MODBUS_CMD)//0x46H
                    {
                        p.cmd = string.Format("{0:X2} {1:X2} 08 00 {2:X2} {3:X2}", io.netAddress, nLen, chIndex, (tt & 0xff));

                        byte[] cmd = Protocol.ModbusStrToByte(p.cmd);
                        byte[] rc = new byte[1024];
                        exitCode = io.doModbusCmd(p, (short)cmd.Length, cmd, ref sRtn, rc, ref nRevLen);
                        if (exitCode == 0)
                        {
                            p.responseTime = nRevLen;
                            p.rec = Protocol.ModbusByteToStr(rc, sRtn);
                            exitCode = 0;
                        }
                        else
                        {
                            p.responseTime = nRevLen;
                            p.rec = Protocol.ModbusByteToStr(rc, sRtn);
                        }
                    }
                    else
                    {
                        exitCode = ModFun.modWriteInt(io, ref p, addr, tt);
                    }
                }

                p.cmdType = (short)Var.CMD_TYPE.CMD_SET;
                if (chIndex < 0)
                {
                    p.cmdName = "AO_SLEW_RATE";
                    chIndex = 0;
                }
                else
                {
                    p.cmdName = Var.CHStr(chIndex) + "AO_SLEW_RATE";
                }
                // A missing slew entry triggers its own fallback, whether or not the type step
                // used the table.
                if (!ModbusTable.GetModbus(io, p, ref nLen, ref addr))
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                    if (io.module.ID == "LC221" || io.module.ID == "tDA1P1R1" || io.module.ID.IndexOf("026") >= 0
                        && io.module.ID != "Z2026" ||
                        io.module.ID == "ZT-2024" || io.module.ID == "7024U" || io.module.ID == "7024UD" || io.module.ID == "XV310")
                    {
                        nLen = 3;
                        // The slew rate register is 0x120 plus the channel for the same set of
                        // modules.
                        addr = (ushort)(0x120 + chIndex);
                        ushort[] buf = new ushort[1];
                        // slw is written as it is, so the register holds the raw slew code.
                        exitCode = ModFun.modWriteInt(io, ref p, addr, slw);
                    }
                    else
                    {
                        nLen = (ushort)Var.MODBUS_FUN_CODE.SELF_DEFINE_MODBUS_CMD;//0x46H

                        // Two-channel modules add a channel byte. For address 1, channel 1 and
                        // slew 3 the frame is "01 46 34 01 03", and other modules send "01 46 34
                        // 03".
                        if (io.module.aoCh == 2)
                            p.cmd = string.Format("{0:X2} {1:X2} 34 {2:X2} {3:X2}", io.netAddress, nLen, chIndex, (slw & 0xff));
                        else
                            p.cmd = string.Format("{0:X2} {1:X2} 34 {2:X2}", io.netAddress, nLen, (slw & 0xff));

                        byte[] cmd = Protocol.ModbusStrToByte(p.cmd);
                        byte[] rc = new byte[1024];
                        exitCode = io.doModbusCmd(p, (short)cmd.Length, cmd, ref sRtn, rc, ref nRevLen);
                        if (exitCode == 0)
                        {
                            p.responseTime = nRevLen;
                            p.rec = Protocol.ModbusByteToStr(rc, sRtn);
                            exitCode = 0;
                        }
                        else
                        {
                            p.responseTime = nRevLen;
                            p.rec = Protocol.ModbusByteToStr(rc, sRtn);
                        }
                    }
                }
                else
                {
                    if (nLen == (ushort)Var.MODBUS_FUN_CODE.SELF_DEFINE_MODBUS_CMD)//0x46H
                    {
                        if (io.module.aoCh == 2)
                            p.cmd = string.Format("{0:X2} {1:X2} 34 {2:X2} {3:X2}", io.netAddress, nLen, chIndex, (slw & 0xff));
                        else
                            p.cmd = string.Format("{0:X2} {1:X2} 34 {2:X2}", io.netAddress, nLen, (slw & 0xff));

                        byte[] cmd = Protocol.ModbusStrToByte(p.cmd);
                        byte[] rc = new byte[1024];
                        exitCode = io.doModbusCmd(p, (short)cmd.Length, cmd, ref sRtn, rc, ref nRevLen);
                        if (exitCode == 0)
                        {
                            p.responseTime = nRevLen;
                            p.rec = Protocol.ModbusByteToStr(rc, sRtn);
                            exitCode = 0;
                        }
                        else
                        {
                            p.responseTime = nRevLen;
                            p.rec = Protocol.ModbusByteToStr(rc, sRtn);
                        }
                    }
                    else
                    {
                        exitCode = ModFun.modWriteInt(io, ref p, addr, slw);
                    }
                }
                // Only the slew step's exitCode is returned. The type step's result is overwritten
                // by it.
                return exitCode;
            }
        }
        /// <summary>
        /// Reads the range type code tt and the slew rate slw of chIndex. The DCON path reads both
        /// from one reply and, when the offline list is used, rewrites the stored entry, aoPattern
        /// and the description. The Modbus path reads type and slew separately, updates aoPattern
        /// and descriptions, and may seed SetAOTypeSlew.
        /// </summary>
        public static short GetAOTypeSlew(CIO io, ref CmdDebug p, short chIndex, ref byte tt, ref byte slw)
        {
            short sRtn = 0;
            short nRevLen = 0;
            short exitCode = 0;
            string cmd = string.Empty, rec = string.Empty;
            string sCmdKwd = string.Empty, sPrefix = string.Empty;
            p.cmdType = (short)Var.CMD_TYPE.CMD_READ;
            p.cmdName = Var.CHStr(chIndex) + "RANGE_SLEW";
            string str = string.Empty;
            if (io.useProtocol < (short)Var.PROTOCOL.MODBUS_RTU)
            {
                if (io.module.moduleType == (short)Var.MODULE_TYPE.DCON)
                {
                    // For example, address 1 and channel 1 give "$0191".
                    cmd = string.Format("${0:X2}9{1:X1}", io.netAddress, chIndex);

                }
                else
                {
                    // Slot-based modules use the slot-and-channel form ending in "B". For example,
                    // address 1, slot 2 and channel 1 give "$01S2C1B".
                    cmd = string.Format("${0:X2}S{1:X1}C{2:X1}B", io.netAddress, io.slotLocate, chIndex);
                }

                p.cmd = cmd;

                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                    int iIndex = -1;
                    sCmdKwd = string.Empty;
                    sCmdKwd = string.Format("CH{0}_SET_RANGE_SLEW", chIndex);
                    cmd = io.GetCmd(sCmdKwd, ref iIndex);

                    if (cmd == string.Empty || iIndex < 0)
                        exitCode = Var.SP_IP;
                    else
                    {
                        // The reply prefix is recovered from the two hex digits before the last
                        // character of the stored entry, in the same layout the other offline
                        // readers use.
                        sPrefix = Convert.ToChar(Convert.ToByte(cmd.Substring(cmd.Length - 3, 2), 16)).ToString();
                        str = string.Empty;
                        // The slice skips "249" and the channel digit. For an entry "249153"
                        // followed by "21F", it gives "53", rebuilt as "!0153". 87026P keeps three
                        // characters for its two-digit type.
                        if (io.module.ID == "87026P")
                            str = cmd.Substring(4, 3);
                        else
                            str = cmd.Substring(4, 2);
                        rec = string.Format("{0}{1:X2}{2}", sPrefix, io.netAddress, str);

                        exitCode = Var.SP_OK;
                    }
                }
                if(!io.isOffline)
                {
                    exitCode = io.doDCONCmd(p, ref sRtn, p.cmd, ref rec, ref nRevLen);
                }
                if (exitCode == 0)
                {
                    p.responseTime = nRevLen;
                    p.rec = rec;
                    if (rec[0] == Convert.ToChar(Var.ACK))
                    {
                        if (io.module.ID == "87026P")
                        {
                            // 87026P replies carry the type as two hex digits, for example "!0132"
                            // giving 0x32 with slew 0. This must stay in step with the
                            // three-character slice taken above.
                            tt = Convert.ToByte(rec.Substring(3, 2), 16);
                            slw = Convert.ToByte(rec.Substring(5, 1), 16);
                        }
                        else
                        {
                            // Other modules reply with one hex digit for each value, so "!0153"
                            // gives type 5 and slew 3.
                            tt = Convert.ToByte(rec.Substring(3, 1), 16);
                            slw = Convert.ToByte(rec.Substring(4, 1), 16);
                        }


                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            int iIndex = -1;
                            string strValue, strFor;

                            sCmdKwd = string.Empty;
                            sCmdKwd = string.Format("CH{0}_SET_RANGE_SLEW", chIndex);
                            cmd = io.GetCmd(sCmdKwd, ref iIndex);
                            // str is the reply after "!AA", so the rebuilt entry keeps the exact
                            // digits the module returned.
                            str = rec.Substring(3);
                            // "24" is the hex of '$' and "9" is the range/slew command letter. The
                            // tail "21F" stores '!' as the expected reply prefix, which
                            // GetAOTypeSlew reads back through Substring(Length-3, 2).
                            cmd = "249" + chIndex + str + "21F";
                            strFor = io.UpdateCmd(ref iIndex, sCmdKwd, cmd);

                            strValue = string.Empty;
                            io.module.aoPattern[chIndex].TypeCode = tt;
                            io.module.aoPattern[chIndex].SlewRate = slw;
                            // Taking tt modulo 0x30 and adding 0x30 sends both code families to
                            // the same table slot. For example, 0x02 and 0x32 both index
                            // gsRangeCode[0x32].
                            io.module.aoPattern[chIndex].TypeDesc = Var.gsRangeCode[tt % 0x30 + 0x30];
                            // Type codes below VOLTAGE_BIPOLAR are taken as current ranges, so
                            // their slew rate is looked up in the current table. All other codes
                            // use the voltage table.
                            if (tt % 0x30 < (short)Var.RANGE_TYPE.VOLTAGE_BIPOLAR)
                            {
                                // strValue shows each code in brackets with its text: "[05h]" and
                                // the range text, then "[03h]" and the slew text.
                                strValue = string.Format("[{0:X2}h]{1}, [{2:X2}h]{3}", tt, Var.gsRangeCode[tt % 0x30 + 0x30], slw, Var.gsSlewRate_Current[slw]);
                                io.module.aoPattern[chIndex].SlewDesc = Var.gsSlewRate_Current[slw];
                            }
                            else
                            {
                                strValue = string.Format("[{0:X2}h]{1}, [{2:X2}h]{3}", tt, Var.gsRangeCode[tt % 0x30 + 0x30], slw, Var.gsSlewRate_Voltage[slw]);
                                io.module.aoPattern[chIndex].SlewDesc = Var.gsSlewRate_Voltage[slw];
                            }

                            io.UpdateDescr(ref io, sCmdKwd, strValue);
                        }

                        exitCode = 0;
                    }
                    else
                        exitCode = Var.ERROR_ACK;
                }
            }
            else
            {
                // nLen starts at function code 3 and addr at 0. GetModbus may replace both for the
                // type read.
                ushort nLen = 0x0003, addr = 0x0000;
                string strEeprom = string.Empty;
                p.cmdType = (short)Var.CMD_TYPE.CMD_READ;
                if (chIndex < 0)
                {
                    p.cmdName = "AO_TYPE_CODE";
                    chIndex = 0;
                }
                else
                {
                    p.cmdName = Var.CHStr(chIndex) + "AO_TYPE_CODE";
                }
                if (!ModbusTable.GetModbus(io, p, ref nLen, ref addr))//0x03H command, read holding register
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                    if (io.module.ID == "LC221" || io.module.ID == "tDA1P1R1" || io.module.ID.IndexOf("026") >= 0
                        && io.module.ID != "Z2026" ||
                        io.module.ID == "ZT-2024" || io.module.ID == "7024U" || io.module.ID == "7024UD" || io.module.ID == "XV310")
                    {
                        nLen = 3;
                        if (io.module.ID == "7024U" || io.module.ID == "7024UD")
                        {
                            addr = (ushort)(0x100 + chIndex);
                        }
                        else
                        {
                            addr = (ushort)(0x1A0 + chIndex);
                        }
                        ushort uValue = 0;
                        exitCode = ModFun.modReadInt(io, ref p, nLen, addr, ref uValue);
                        if (exitCode == 0)
                        {
                            // The register is cut to its low byte, so 0x0132 becomes 0x32.
                            tt = (byte)uValue;
                        }
                    }
                    else
                    {
                        if (chIndex < 0)
                            chIndex = 0;
                        nLen = (ushort)Var.MODBUS_FUN_CODE.SELF_DEFINE_MODBUS_CMD;//0x46H
                        // Subcommand 07 reads the type code, which comes back in reply byte 3.
                        p.cmd = string.Format("{0:X2} {1:X2} 07 00 {2:X2}", io.netAddress, nLen, chIndex);

                        byte[] cmdBytes = Protocol.ModbusStrToByte(p.cmd);
                        byte[] rc = new byte[1024];
                        exitCode = io.doModbusCmd(p, (short)cmdBytes.Length, cmdBytes, ref sRtn, rc, ref nRevLen);
                        if (exitCode == 0)
                        {
                            tt = rc[3];
                            p.responseTime = nRevLen;
                            p.rec = Protocol.ModbusByteToStr(rc, sRtn);
                            exitCode = 0;
                        }
                        else
                        {
                            p.responseTime = nRevLen;
                            p.rec = Protocol.ModbusByteToStr(rc, sRtn);
                        }
                    }
                }
                else
                {
                    if (nLen == (ushort)Var.MODBUS_FUN_CODE.SELF_DEFINE_MODBUS_CMD)//0x46H
                    {
                        if (chIndex < 0)
                            chIndex = 0;
                        nLen = (ushort)Var.MODBUS_FUN_CODE.SELF_DEFINE_MODBUS_CMD;//0x46H
                        p.cmd = string.Format("{0:X2} {1:X2} 07 00 {2:X2}", io.netAddress, nLen, chIndex);

                        byte[] cmdBytes = Protocol.ModbusStrToByte(p.cmd);
                        byte[] rc = new byte[1024];
                        exitCode = io.doModbusCmd(p, (short)cmdBytes.Length, cmdBytes, ref sRtn, rc, ref nRevLen);
                        if (exitCode == 0)
                        {
                            tt = rc[3];
                            p.responseTime = nRevLen;
                            p.rec = Protocol.ModbusByteToStr(rc, sRtn);
                            exitCode = 0;
                        }
                        else
                        {
                            p.responseTime = nRevLen;
                            p.rec = Protocol.ModbusByteToStr(rc, sRtn);
                        }
                    }
                    else
                    {
                        ushort uValue = 0;
                        exitCode = ModFun.modReadInt(io, ref p, nLen, addr, ref uValue);
                        if (exitCode == 0)
                        {
                            tt = (byte)uValue;
                        }
                    }
                }
                string strValue;
                // Type code 0x0F is shown as "DI Input" instead of being looked up as a range.
                if (tt == 0x0F)
                {
                    strValue = string.Format("[{0:X2}h]{1}", tt, "DI Input");
                }
                else
                {
                    if (tt % 0x30 < (short)Var.RANGE_TYPE.VOLTAGE_BIPOLAR)
                        strValue = string.Format("[{0:X2}h]{1}", tt, Var.gsRangeCode[tt % 0x30 + 0x30]);
                    else
                        strValue = string.Format("[{0:X2}h]{1}", tt, Var.gsRangeCode[tt % 0x30 + 0x30]);
                }

                // slw has not been read yet at this point, so SlewRate holds the value the caller
                // passed in. The slew read below sets only SlewDesc.
                io.module.aoPattern[chIndex].TypeCode = tt;
                io.module.aoPattern[chIndex].SlewRate = slw;
                // TypeDesc uses the same modulo-0x30 lookup as the DCON path, including for type
                // 0x0F.
                io.module.aoPattern[chIndex].TypeDesc = Var.gsRangeCode[tt % 0x30 + 0x30];

                io.UpdateDescr(ref io, p.cmdName, strValue);

                p.cmdType = (short)Var.CMD_TYPE.CMD_READ;
                if (chIndex < 0)
                {
                    p.cmdName = "AO_SLEW_RATE";
                    chIndex = 0;
                }
                else
                {
                    p.cmdName = Var.CHStr(chIndex) + "AO_SLEW_RATE";
                }
                // The slew lookup starts from the nLen and addr the type step left. It falls back
                // on its own when the table has no slew entry.
                if (!ModbusTable.GetModbus(io, p, ref nLen, ref addr))
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                    if (io.module.ID == "LC221" || io.module.ID == "tDA1P1R1" || io.module.ID.IndexOf("026") >= 0
                        && io.module.ID != "Z2026" ||
                        io.module.ID == "ZT-2024" || io.module.ID == "7024U" || io.module.ID == "7024UD" || io.module.ID == "XV310")
                    {
                        nLen = 3;
                        addr = (ushort)(0x120 + chIndex);
                        ushort uValue = 0;
                        exitCode = ModFun.modReadInt(io, ref p, nLen, addr, ref uValue);
                        if (exitCode == 0)
                        {
                            slw = (byte)uValue;
                        }
                    }
                    else
                    {
                        if (chIndex < 0)
                            chIndex = 0;
                        nLen = (ushort)Var.MODBUS_FUN_CODE.SELF_DEFINE_MODBUS_CMD;//0x46H

                        // Two-channel modules add the channel. For example, address 1 and channel
                        // 1 give "01 46 33 01", and other modules send "01 46 33".
                        if (io.module.aoCh == 2)
                            p.cmd = string.Format("{0:X2} {1:X2} 33 {2:X2}", io.netAddress, nLen, chIndex);
                        else
                            p.cmd = string.Format("{0:X2} {1:X2} 33", io.netAddress, nLen);

                        byte[] cmdBytes = Protocol.ModbusStrToByte(p.cmd);
                        byte[] rc = new byte[1024];
                        exitCode = io.doModbusCmd(p, (short)cmdBytes.Length, cmdBytes, ref sRtn, rc, ref nRevLen);
                        if (exitCode == 0)
                        {
                            slw = rc[3];
                            p.responseTime = nRevLen;
                            p.rec = Protocol.ModbusByteToStr(rc, sRtn);
                            exitCode = 0;
                        }
                        else
                        {
                            p.responseTime = nRevLen;
                            p.rec = Protocol.ModbusByteToStr(rc, sRtn);
                            // A failed custom slew read is reported as exit code 13, not the
                            // transport's own code.
                            exitCode = 13;
                        }
                    }
                }
                else
                {
                    if (nLen == (ushort)Var.MODBUS_FUN_CODE.SELF_DEFINE_MODBUS_CMD)//0x46H
                    {
                        if (chIndex < 0)
                            chIndex = 0;
                        nLen = (ushort)Var.MODBUS_FUN_CODE.SELF_DEFINE_MODBUS_CMD;//0x46H

                        if (io.module.aoCh == 2)
                            p.cmd = string.Format("{0:X2} {1:X2} 33 {2:X2}", io.netAddress, nLen, chIndex);
                        else
                            p.cmd = string.Format("{0:X2} {1:X2} 33", io.netAddress, nLen);

                        byte[] cmdBytes = Protocol.ModbusStrToByte(p.cmd);
                        byte[] rc = new byte[1024];
                        exitCode = io.doModbusCmd(p, (short)cmdBytes.Length, cmdBytes, ref sRtn, rc, ref nRevLen);
                        if (exitCode == 0)
                        {
                            slw = rc[3];
                            p.responseTime = nRevLen;
                            p.rec = Protocol.ModbusByteToStr(rc, sRtn);
                            exitCode = 0;
                        }
                        else
                        {
                            p.responseTime = nRevLen;
                            p.rec = Protocol.ModbusByteToStr(rc, sRtn);
                            exitCode = 13;
                        }
                    }
                    else
                    {
                        ushort uValue = 0;
                        exitCode = ModFun.modReadInt(io, ref p, nLen, addr, ref uValue);
                        if (exitCode == 0)
                        {
                            slw = (byte)uValue;
                        }
                    }
                }
                // For the DI case, the slew value is shown in place of the type code.
                if (tt == 0x0F)
                {
                    strValue = string.Format("[{0:X2}h]{1}", slw, "DI Input");
                }
                else
                {
                    if (tt % 0x30 < (short)Var.RANGE_TYPE.VOLTAGE_BIPOLAR)
                    {
                        // The slew rate indexes the tables directly, so the values read must stay
                        // within their length.
                        strValue = string.Format("[{0:X2}h]{1}", slw, Var.gsSlewRate_Current[slw]);
                        io.module.aoPattern[chIndex].SlewDesc = Var.gsSlewRate_Current[slw];
                    }
                    else
                    {
                        strValue = string.Format("[{0:X2}h]{1}", slw, Var.gsSlewRate_Voltage[slw]);
                        io.module.aoPattern[chIndex].SlewDesc = Var.gsSlewRate_Voltage[slw];
                    }
                }

                io.UpdateDescr(ref io, p.cmdName, strValue);

                // Seeding runs even when a read step failed, and it passes whatever tt and slw
                // then hold.
                if(!io.hasFinishFirstUpdate)
                {
                    CmdDebug tmpCmdDebug = new CmdDebug("SET");
                    tmpCmdDebug.needUpdateSetCmd = true;
                    // The type and slew read back are passed to SetAOTypeSlew once, before the
                    // first refresh ends, to seed its set command.
                    SetAOTypeSlew(io, ref tmpCmdDebug, chIndex, tt, slw);
                    tmpCmdDebug.needUpdateSetCmd = false;
                }
            }
            return exitCode;
        }

        /// <summary>
        /// Reads one register and splits it into fan ID, direction, speed and light, then updates
        /// the description. Before the first full update it also seeds SetPowerTrainOutput. Returns
        /// the code from modReadInt.
        /// </summary>
        public static short GetPowerTrainOutput(CIO io, ref CmdDebug p, int chIndex, ref short fanID,
                                                ref short direct, ref short speed, ref short light)
        {
            short sRtn = 0;
            short nRevLen = 0;
            short exitCode = 0;

            p.cmdType = (short)Var.CMD_TYPE.CMD_READ;
            p.cmdName = Var.CHStr(chIndex) + "PTO";

            ushort nLen = (ushort)Var.MODBUS_FUN_CODE.READ_OUTPUT_REGISTER;
            ushort addr = 0x0000;
            // sDir and sLight turn the one-bit direction and light fields into text for the
            // description.
            string[] sDir = { "Forward", "Backward" };
            string[] sLight = { "Off", "On" };
            string cmdC = string.Empty;
            // GetModbus fills in nLen and addr from the table. Without an entry they keep
            // their defaults: read registers at address 0.
            ModbusTable.GetModbus(io, p, ref nLen, ref addr);
            {
                ushort uValue = 0;
                short sD = 0x01;
                byte[] bArr = new byte[16];
                exitCode = ModFun.modReadInt(io, ref p, nLen, addr, ref uValue);
                if (exitCode == 0)
                {
                    //bit 0-3: Fan ID; bit 4: Direction; bit 5-7: Speed; bit 8: Light on/off
                    Utility.toBinary(uValue, 16, bArr);
                    // The fan ID is rebuilt from bArr[3] as its lowest bit up to bArr[0] as its
                    // highest. For example, bArr[0..3] = 0,0,1,1 gives 3. SetPowerTrainOutput
                    // packs its bits in the reverse order to match.
                    fanID = (short)(bArr[3] + bArr[2] * 0x02 + bArr[1] * 0x04 + bArr[0] * 0x08);
                    direct = bArr[4];
                    // Speed takes bArr[5] as its lowest bit, so bArr[5..7] = 1,1,0 gives 3.
                    speed = (short)(bArr[5] + bArr[6] * 0x02 + bArr[7] * 0x04);
                    light = bArr[8];
                    // direct and light index two-entry arrays, so they must be 0 or 1.
                    string strValue = string.Format("Fan ID {0}, Direction {1}, Speed {2}, Light {3}", fanID, sDir[direct], speed, sLight[light]);
                    io.UpdateDescr(ref io, p.cmdName, strValue);
                    if (!io.hasFinishFirstUpdate)
                    {
                        CmdDebug tmpCmdDebug = new CmdDebug("SET");
                        tmpCmdDebug.needUpdateSetCmd = true;
                        // The decoded fields seed the matching set command before the first
                        // refresh ends.
                        SetPowerTrainOutput(io, ref tmpCmdDebug, chIndex, fanID, direct, speed, light);
                        tmpCmdDebug.needUpdateSetCmd = false;
                    }
                }
            }

            return exitCode;
        }

        /// <summary>
        /// Packs fan ID, direction, speed and light into one register word, in the bit layout
        /// GetPowerTrainOutput reads, and writes it with modWriteInt.
        /// </summary>
        public static short SetPowerTrainOutput(CIO io, ref CmdDebug p, int chIndex,short fanID, short direct, short speed, short light)
        {
            short sRtn = 0;
            short nRevLen = 0;
            short exitCode = 0;

            p.cmdType = (int)Var.CMD_TYPE.CMD_SET;
            p.cmdName = Var.CHStr(chIndex) + "PTO";
            ushort nLen = 0x0000, addr = 0x0000;
            string cmd = string.Empty;
            // The return value of GetModbus is not checked, so addr stays 0 when the table has no
            // entry.
            ModbusTable.GetModbus(io, p, ref nLen, ref addr);

            byte[] bArr = new byte[16];
            byte[] bFan = new byte[16];
            // The fan ID bits are placed in reverse order into bArr[0..3] to mirror the decode in
            // GetPowerTrainOutput.
            Utility.toBinary((ushort)fanID, 4, bFan);
            //bit 0-3: Fan ID; bit 4: Direction; bit 5-7: Speed; bit 8: Light on/off
            bArr[0] = bFan[3];
            bArr[1] = bFan[2];
            bArr[2] = bFan[1];
            bArr[3] = bFan[0];
            // Only bit 0 of direct and of light is kept, so 2 becomes 0 and 3 becomes 1.
            bArr[4] = (byte)(direct & 0x01);

            // Speed bits are copied into bArr[5..7] in order. Unlike the fan ID, they are not
            // reversed.
            Utility.toBinary((ushort)speed, 3, bFan);
            bArr[5] = bFan[0];
            bArr[6] = bFan[1];
            bArr[7] = bFan[2];
            bArr[8] = (byte)(light & 0x01);

            ushort uValue = 0;
            // Only 9 bits are packed, so the word never goes above 0x1FF. For example, direction 1
            // and light 1 alone give 0x110.
            for (int i = 0; i < 9; i++)
                uValue += (ushort)(bArr[i] << i);

            exitCode = ModFun.modWriteInt(io, ref p, addr, (short)uValue);
            return exitCode;
        }

        /// <summary>
        /// Sends the DCON output zero-calibration command for one channel, or for the whole module
        /// when chIndex is -1. Only the reply's first character is checked.
        /// </summary>
        public static short SetAOZeroCalibration(CIO io, ref CmdDebug p, short chIndex)
        {
            short sRtn = 0;
            short nRevLen = 0;
            short exitCode = 0;

            p.cmdType = (short)Var.CMD_TYPE.CMD_SET;
            p.cmdName = "AO_ENABLE_CALIBRATION";

            switch (io.useProtocol)
            {
                case (short)Var.PROTOCOL.NONE:
                case (short)Var.PROTOCOL.ASCII:
                    string cmd = string.Empty;
                    string rec = string.Empty;
                    if (io.module.moduleType == (int)Var.MODULE_TYPE.DCON)
                    {
                        if (chIndex == -1)
                        {
                            // This is zero calibration. The channel form appends one hex digit,
                            // and -1 selects the module-wide command.
                            cmd = string.Format("${0:X2}0", io.netAddress);
                        }
                        else
                        {
                            // For example, address 1 and channel 2 give "$0102".
                            cmd = string.Format("${0:X2}0{1:X1}", io.netAddress, chIndex);
                        }
                    }
                    p.cmd = cmd;
                    // The command is sent even when cmd is empty, which happens for a module that
                    // is not DCON.
                    exitCode = io.doDCONCmd(p, ref sRtn, cmd, ref rec, ref nRevLen);
                    if(exitCode == 0)
                    {
                        p.responseTime = nRevLen;
                        // Only a reply starting with the ACK character keeps exitCode 0.
                        if (rec[0] != Convert.ToChar(Var.ACK))
                        {
                            exitCode = Var.ERROR_ACK;
                        }
                    }
                    break;

                // Protocol values outside the listed cases send nothing and return 0.
                case (short)Var.PROTOCOL.MODBUS_RTU:
                case (short)Var.PROTOCOL.MODBUS_TCP:
                    exitCode = Var.ERR_NOT_SUPPORTED; break;
            }

            return exitCode;
        }

        /// <summary>
        /// Sends the DCON output span-calibration command chosen by type, for one channel or for
        /// the whole module when chIndex is -1. Only the reply's first character is checked.
        /// </summary>
        public static short SetAOSpanCalibration(CIO io, ref CmdDebug p, short chIndex, short type)
        {
            short sRtn = 0;
            short nRevLen = 0;
            short exitCode = 0;

            p.cmdType = (short)Var.CMD_TYPE.CMD_SET;
            p.cmdName = "AI_SPAN_CALIBRATION";

            switch (io.useProtocol)
            {
                case (short)Var.PROTOCOL.NONE:
                case (short)Var.PROTOCOL.ASCII:
                    string cmd = string.Empty;
                    string rec = string.Empty;
                    if (io.module.moduleType == (int)Var.MODULE_TYPE.DCON)
                    {
                        if (chIndex == -1)
                        {
                            // type 0 sends span calibration with "1". Any other type sends "7",
                            // and per channel that uses the '~' prefix.
                            if (type == 0)
                                cmd = string.Format("${0:X2}1", io.netAddress);
                            else
                                cmd = string.Format("${0:X2}7", io.netAddress);
                        }
                        else
                        {
                            // For address 1 and channel 2, type 0 gives "$0112" and any other type
                            // gives "~0172".
                            if (type == 0)
                                cmd = string.Format("${0:X2}1{1:X1}", io.netAddress, chIndex);
                            else
                                cmd = string.Format("~{0:X2}7{1:X1}", io.netAddress, chIndex);
                        }
                    }
                    p.cmd = cmd;
                    exitCode = io.doDCONCmd(p, ref sRtn, cmd, ref rec, ref nRevLen);
                    if (exitCode == 0)
                    {
                        p.responseTime = nRevLen;
                        if (rec[0] != Convert.ToChar(Var.ACK))
                        {
                            exitCode = Var.ERROR_ACK;
                        }
                    }
                    break;

                case (short)Var.PROTOCOL.MODBUS_RTU:
                case (short)Var.PROTOCOL.MODBUS_TCP:
                    exitCode = Var.ERR_NOT_SUPPORTED; break;
            }

            return exitCode;
        }

        /// <summary>
        /// Sends a DCON trim command with a signed offset, for one channel or for the whole module
        /// when chIndex is -1.
        /// </summary>
        public static short TrimAO(CIO io, ref CmdDebug p, short chIndex, short offset)
        {
            short sRtn = 0;
            short nRevLen = 0;
            short exitCode = 0;

            p.cmdType = (short)Var.CMD_TYPE.CMD_SET;
            p.cmdName = "AO_TRIM_CALIBRATION";

            switch (io.useProtocol)
            {
                case (short)Var.PROTOCOL.NONE:
                case (short)Var.PROTOCOL.ASCII:
                    string cmd = string.Empty;
                    string rec = string.Empty;
                    if (io.module.moduleType == (int)Var.MODULE_TYPE.DCON)
                    {
                        if(chIndex == -1)
                        {
                            // The offset is sent as its low byte in two hex digits. For example, 5
                            // gives "05" and -3 gives "FD".
                            cmd = string.Format("${0:X2}3{1:X2}", io.netAddress, offset & 0xFF);
                        }
                        else
                        {
                            // The channel is one hex digit placed before the two-digit offset.
                            cmd = string.Format("${0:X2}3{1:X1}{2:X2}", io.netAddress, chIndex, offset & 0xFF);
                        }
                    }
                    // For example, address 1, channel 2 and offset -3 give "$0132FD". An offset of
                    // 300 keeps only its low byte, 0x2C.
                    p.cmd = cmd;
                    exitCode = io.doDCONCmd(p, ref sRtn, cmd, ref rec, ref nRevLen);
                    if (exitCode == 0)
                    {
                        p.responseTime = nRevLen;
                        if (rec[0] != Convert.ToChar(Var.ACK))
                        {
                            exitCode = Var.ERROR_ACK;
                        }
                    }
                    break;

                case (short)Var.PROTOCOL.MODBUS_RTU:
                case (short)Var.PROTOCOL.MODBUS_TCP:
                    // Calibration and trimming are available only through DCON ASCII. Modbus
                    // callers get ERR_NOT_SUPPORTED.
                    exitCode = Var.ERR_NOT_SUPPORTED; break;
            }

            return exitCode;
        }
    }
}
