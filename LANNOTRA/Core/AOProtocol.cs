using System;

namespace LANNOTRA
{
    /// <summary>
    /// The class has no fields of its own. Every method works only on the CIO passed in (its module
    /// description, offline command list and flags) and on the CmdDebug p it fills, so each result
    /// depends entirely on that state at call time.
    /// </summary>
    public static class AOProtocol
    {
        /// <summary>
        /// Set Output Value to Channel ch
        /// </summary>
        /// <param name="chIndex">0 For Channel 0(All Other Module),1 for Channel 1(7021 Analog Out)</param>
        /// <param name="fmt">0: Engineer, 2: Hex Code</param>
        /// <param name="fValue">Engineer Value</param>
        /// <param name="lValue">Hex Code Value,depend on Module</param>
        /// <returns>error code</returns>
        public static Int16 Write_AO(CIO io, ref CmdDebug p, Int16 chIndex, Int16 fmt, Single fValue, Int32 lValue)
        {
            // resp, retLen and err receive the status, timing and error output of the transport
            // call. retLen is what ends up in p.responseTime. fns collects the formatted value
            // part of the command before it is joined to the address and channel.
            Int16 resp = 0;
            Int16 retLen = 0;
            Int16 err = 0;
            String fns = String.Empty;
            // p is labelled before any branch, so both the text path and ModbusTable.GetModbus on
            // the Modbus path see the same cmdName. Here chIndex -1 is the only value that selects
            // EXCITATION_AO; every other index, negative or not, is passed to Var.CHStr.
            p.cmdType = 2;
            if (chIndex == -1)
            {
                p.cmdName = "EXCITATION_AO";
            }
            else
            {
                p.cmdName = Var.CHStr(chIndex) + "AO";
            }
            // useProtocol values below 1 take the text-command path through doDCONCmd. Values of 1
            // and above fall to the Modbus branch at the end, which never uses fns or cmds.
            if (io.useProtocol < 1)
            {
                string cmds = string.Empty;
                string outp = string.Empty;
                // moduleType -1 builds commands addressed by netAddress alone. Every other
                // moduleType goes to the slot form further down, which also adds io.slotLocate.
                if (io.module.moduleType == -1)
                {
                    // IDs that begin with X always send the engineer value with a channel digit,
                    // whatever fmt is, so a hex request still writes fValue and lValue is ignored
                    // here. For example, netAddress 3 and chIndex 1 give '#031' followed by the
                    // value text.
                    if (io.module.ID.Substring(0, 1) == "X") //WISE Series
                    {
                        // A '+' is added only for non-negative values. Negative values go to
                        // Float2Str unchanged, so in that case the text carries whatever sign
                        // Float2Str produces.
                        if (fValue >= 0)
                        {
                            fns = String.Format("+{0}", Utility.Float2Str(fValue, 2, 3));
                        }
                        else
                        {
                            fns = String.Format("{0}", Utility.Float2Str(fValue, 2, 3));
                        }
                        cmds = String.Format("#{0:X2}{1:X1}{2}", io.netAddress, chIndex, fns);
                    }
                    else if (io.module.ID.IndexOf("7016") >= 0)
                    {
                        if (fValue >= 0)
                        {
                            fns = String.Format("+{0}", Utility.Float2Str(fValue, 2, 3));
                        }
                        else
                        {
                            fns = String.Format("{0}", Utility.Float2Str(fValue, 2, 3));
                        }
                        // With netAddress 0x1F the command begins '$1F7', and the signed value
                        // text follows directly.
                        cmds = String.Format("${0:X2}7{1}", io.netAddress, fns);
                    }
                    else
                    {
                        // Other IDs are split by io.module.aoCh. A count of 3 breaks out at once,
                        // and an unlisted count such as 0 or 5 matches no case. In both situations
                        // cmds stays empty, and that empty command is what is stored in p.cmd.
                        switch (io.module.aoCh)
                        {
                            case 3:
                                break;
                            case 4:
                                // For the exact ID Z2024 the value text depends on fmt. Formats 0
                                // and 1 both write a sign and the absolute value, differing only
                                // in the Float2Str arguments (2, 3 versus 3, 2). Format 2 writes
                                // lValue with at least four hex digits. Any other fmt leaves fns
                                // empty, so the command holds only the address and channel.
                                if (io.module.ID == "Z2024")
                                {
                                    switch (fmt)
                                    {
                                        case 0:
                                            if (fValue >= 0)
                                            {
                                                fns = String.Format("+{0}", Utility.Float2Str(fValue, 2, 3));
                                            }
                                            else
                                            {
                                                // For negative values the '-' is written here and
                                                // Float2Str gets the absolute value, so the text
                                                // carries exactly one sign character either way.
                                                fns = String.Format("-{0}", Utility.Float2Str(Math.Abs(fValue), 2, 3));
                                            }
                                            break;
                                        case 1:
                                            if (fValue >= 0)
                                            {
                                                fns = String.Format("+{0}", Utility.Float2Str(fValue, 3, 2));
                                            }
                                            else
                                            {
                                                fns = String.Format("-{0}", Utility.Float2Str(Math.Abs(fValue), 3, 2));
                                            }
                                            break;
                                        case 2:
                                            fns = String.Format("{0:X4}", lValue);
                                            break;
                                    }
                                    cmds = String.Format("#{0:X2}{1:X1}{2}", io.netAddress, chIndex, fns);
                                }
                                else if (io.module.ID.IndexOf("7024C") >= 0 || io.module.ID.IndexOf("7024U") >= 0)
                                {
                                    // The 7024C and 7024U substring tests use the same three
                                    // formats, but fmt 2 masks lValue to its low 16 bits first. So
                                    // lValue 0x12345 becomes 2345, and with netAddress 1 and
                                    // chIndex 2 the command is '#0122345'. Here an fmt outside 0
                                    // to 2 leaves cmds empty instead of sending a bare address.
                                    switch (fmt)
                                    {
                                        case 0:
                                            if (fValue >= 0)
                                            {
                                                fns = String.Format("+{0}", Utility.Float2Str(fValue, 2, 3));
                                            }
                                            else
                                            {
                                                fns = String.Format("-{0}", Utility.Float2Str(Math.Abs(fValue), 2, 3));
                                            }
                                            cmds = String.Format("#{0:X2}{1:X1}{2}", io.netAddress, chIndex, fns);
                                            break;
                                        case 1:
                                            if (fValue >= 0)
                                            {
                                                fns = String.Format("+{0}", Utility.Float2Str(fValue, 3, 2));
                                            }
                                            else
                                            {
                                                fns = String.Format("-{0}", Utility.Float2Str(Math.Abs(fValue), 3, 2));
                                            }
                                            cmds = String.Format("#{0:X2}{1:X1}{2}", io.netAddress, chIndex, fns);
                                            break;
                                        case 2:
                                            cmds = String.Format("#{0:X2}{1:X1}{2:X4}", io.netAddress, chIndex, lValue & 0xFFFF);
                                            break;
                                    }
                                }
                                else if (io.module.ID == "7024UD" || io.module.ID == "97024")
                                {
                                    switch (fmt)
                                    {
                                        case 0:
                                            if (fValue >= 0)
                                            {
                                                fns = String.Format("+{0}", Utility.Float2Str(fValue, 2, 3));
                                            }
                                            else
                                            {
                                                fns = String.Format("-{0}", Utility.Float2Str(Math.Abs(fValue), 2, 3));
                                            }
                                            cmds = String.Format("#{0:X2}{1:X1}{2}", io.netAddress, chIndex, fns);
                                            break;
                                        case 1:
                                            if (fValue >= 0)
                                            {
                                                fns = String.Format("+{0}", Utility.Float2Str(fValue, 3, 2));
                                            }
                                            else
                                            {
                                                fns = String.Format("-{0}", Utility.Float2Str(Math.Abs(fValue), 3, 2));
                                            }
                                            cmds = String.Format("#{0:X2}{1:X1}{2}", io.netAddress, chIndex, fns);
                                            break;
                                        case 2:
                                            cmds = String.Format("#{0:X2}{1:X1}{2:X4}", io.netAddress, chIndex, lValue & 0xFFFF);
                                            break;
                                    }
                                }
                                else
                                {
                                    // Any other four-channel ID ignores fmt and always sends the
                                    // signed engineer value after the channel digit.
                                    if (fValue >= 0)
                                    {
                                        fns = String.Format("+{0}", Utility.Float2Str(fValue, 2, 3));
                                    }
                                    else
                                    {
                                        fns = String.Format("-{0}", Utility.Float2Str(Math.Abs(fValue), 2, 3));
                                    }
                                    cmds = String.Format("#{0:X2}{1:X1}{2}", io.netAddress, chIndex, fns);
                                }
                                break;
                            // Two- and eight-channel modules share one format table. Within fmt 0
                            // the sign handling varies by ID, within fmt 2 the number of hex
                            // digits does, and fmt 1 is the same for every ID in this group.
                            case 8:
                            case 2:
                                switch (fmt)
                                {
                                    case 0:
                                        if (io.module.ID.IndexOf("7028C") >= 0)
                                        {
                                            fns = String.Format("+{0}", Utility.Float2Str(fValue, 2, 3));
                                            cmds = String.Format("#{0:X2}{1:X1}{2}", io.netAddress, chIndex, fns);
                                        }
                                        else if (io.module.ID.IndexOf("022") >= 0)
                                        {
                                            // IDs containing 022 add no sign of their own and hand
                                            // fValue to Float2Str as it is. The exact ID 87026
                                            // below is treated the same way.
                                            fns = String.Format("{0}", Utility.Float2Str(fValue, 2, 3));
                                            cmds = String.Format("#{0:X2}{1:X1}{2}", io.netAddress, chIndex, fns);
                                        }
                                        else if (io.module.ID == "87026")
                                        {
                                            fns = String.Format("{0}", Utility.Float2Str(fValue, 2, 3));
                                            cmds = String.Format("#{0:X2}{1:X1}{2}", io.netAddress, chIndex, fns);
                                        }
                                        else
                                        {
                                            // The remaining two- and eight-channel IDs write '+'
                                            // or '-' themselves and pass Float2Str the absolute
                                            // value.
                                            if (fValue >= 0)
                                            {
                                                fns = String.Format("+{0}", Utility.Float2Str(fValue, 2, 3));
                                            }
                                            else
                                            {
                                                fns = String.Format("-{0}", Utility.Float2Str(Math.Abs(fValue), 2, 3));
                                            }
                                            cmds = String.Format("#{0:X2}{1:X1}{2}", io.netAddress, chIndex, fns);
                                        }
                                        break;
                                    case 1:
                                        if (fValue >= 0)
                                        {
                                            fns = String.Format("+{0}", Utility.Float2Str(fValue, 3, 2));
                                        }
                                        else
                                        {
                                            fns = String.Format("-{0}", Utility.Float2Str(Math.Abs(fValue), 3, 2));
                                        }
                                        cmds = String.Format("#{0:X2}{1:X1}{2}", io.netAddress, chIndex, fns);
                                        break;
                                    // For IDs containing 022 and for 87028C, hex output is three
                                    // digits of the value masked to 12 bits. Other IDs get four
                                    // digits of the value masked to 16 bits. For example, lValue
                                    // 0x1ABC is sent as ABC in the first case and 1ABC in the
                                    // second.
                                    case 2:
                                        if (io.module.ID.IndexOf("022") >= 0 || io.module.ID == "87028C")
                                        {
                                            cmds = String.Format("#{0:X2}{1:X1}{2:X3}", io.netAddress, chIndex, lValue & 0xFFF);
                                        }
                                        else
                                        {
                                            cmds = String.Format("#{0:X2}{1:X1}{2:X4}", io.netAddress, chIndex, lValue & 0xFFFF);
                                        }
                                        break;
                                }
                                break;
                            // For single-channel modules, IDs containing 7021 put no channel digit
                            // after the address, and LC221, tDA1P1R1 and LC223 put a fixed 0
                            // there. Any other single-channel ID matches neither test and leaves
                            // cmds empty.
                            case 1:
                                if (io.module.ID.IndexOf("7021") >= 0)
                                {
                                    switch (fmt)
                                    {
                                        // With fmt 0, IDs containing 7021 add no sign of their
                                        // own. With fmt 1, the sign and the absolute value are
                                        // written as in the other tables.
                                        case 0:
                                            fns = String.Format("{0}", Utility.Float2Str(fValue, 2, 3));
                                            cmds = String.Format("#{0:X2}{1}", io.netAddress, fns);
                                            break;
                                        case 1:
                                            if (fValue >= 0)
                                            {
                                                fns = String.Format("+{0}", Utility.Float2Str(fValue, 3, 2));
                                            }
                                            else
                                            {
                                                fns = String.Format("-{0}", Utility.Float2Str(Math.Abs(fValue), 3, 2));
                                            }
                                            cmds = String.Format("#{0:X2}{1}", io.netAddress, fns);
                                            break;
                                        // Hex output here is masked to 12 bits and written as
                                        // three digits with no channel. For example, netAddress
                                        // 0x0A and lValue 0x1FFF give '#0AFFF'.
                                        case 2:
                                            cmds = String.Format("#{0:X2}{1:X3}", io.netAddress, lValue & 0xFFF);
                                            break;
                                    }
                                }
                                else if (io.module.ID == "LC221" || io.module.ID == "tDA1P1R1" || io.module.ID == "LC223")
                                {
                                    switch (fmt)
                                    {
                                        case 0:
                                            if (fValue >= 0)
                                            {
                                                fns = String.Format("+{0}", Utility.Float2Str(fValue, 2, 3));
                                            }
                                            else
                                            {
                                                fns = String.Format("-{0}", Utility.Float2Str(Math.Abs(fValue), 2, 3));
                                            }
                                            // The fixed '0' sits where other modules put the
                                            // channel digit, so chIndex has no effect on the
                                            // command text for these IDs.
                                            cmds = String.Format("#{0:X2}0{1}", io.netAddress, fns);
                                            break;
                                        case 1:
                                            if (fValue >= 0)
                                            {
                                                fns = String.Format("+{0}", Utility.Float2Str(fValue, 3, 2));
                                            }
                                            else
                                            {
                                                fns = String.Format("-{0}", Utility.Float2Str(Math.Abs(fValue), 3, 2));
                                            }
                                            cmds = String.Format("#{0:X2}0{1}", io.netAddress, fns);
                                            break;
                                        case 2:
                                            cmds = String.Format("#{0:X2}0{1:X4}", io.netAddress, lValue & 0xFFFF);
                                            break;
                                    }
                                }
                                break;
                        }
                    }
                }
                else
                {
                    // Slot-addressed modules ignore fmt and lValue and always send the signed
                    // engineer value, with slot and channel each as one hex digit. For example,
                    // netAddress 2, slot 3 and chIndex 1 give '#02S3C1' followed by the value.
                    if (fValue >= 0)
                    {
                        fns = String.Format("+{0}", Utility.Float2Str(fValue, 2, 3));
                    }
                    else
                    {
                        fns = String.Format("-{0}", Utility.Float2Str(Math.Abs(fValue), 2, 3));
                    }
                    cmds = String.Format("#{0:X2}S{1:X1}C{2:X1}{3}", io.netAddress, io.slotLocate, chIndex, fns);
                }
                // p.cmd is assigned even when no branch produced a command, so an unsupported
                // combination still reaches doDCONCmd below with an empty string.
                p.cmd = cmds;
                // With an offline command list, and the module not flagged remote8K, the write is
                // recorded or acknowledged locally. The reply prepared here is the one the
                // acceptance check below examines when no live exchange follows.
                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                    Int32 SetCmdIndex = -1;
                    string SetCmd = string.Empty;
                    string SetCmdName = string.Empty;
                    if (io.module.ID.IndexOf("7016") >= 0)
                    {
                        // For 7016 IDs the command is stored under the name EXCITATION_AO, which
                        // Read_AO later reads back offline. The leading character is passed
                        // separately as its two-digit hex code. Substring(3) drops that character
                        // and the two address digits, so only the '7' and the value text are
                        // stored.
                        SetCmd = cmds.Substring(3);
                        SetCmdName = "EXCITATION_AO";
                        io.SetCmd(ref SetCmdIndex, string.Format("{0:X2}", Convert.ToByte(cmds[0])), SetCmdName, SetCmd, ref outp);
                        // A negative SetCmdIndex means io.SetCmd produced no entry, and the result
                        // is 15. That code survives only while io.isOffline is true, because a
                        // live exchange replaces resp below.
                        if (SetCmdIndex < 0)
                        {
                            resp = 15;
                        }
                        else
                        {
                            resp = EC.NO_ERROR;
                        }
                    }
                    else
                    {
                        // Other IDs store nothing in the list and fake a '>' reply, which the
                        // acceptance check below treats like a real acknowledgement.
                        outp = ">";
                        resp = EC.NO_ERROR;
                    }
                }
                // When the module is online, the transport result replaces resp and outp is passed
                // by reference for the reply. So the offline preparation above matters only for
                // offline modules.
                if (io.isOffline == false)
                {
                    resp = io.doDCONCmd(p, ref err, p.cmd, ref outp, ref retLen);
                }
                // A reply counts as accepted when its first character is '>' or '!'. Any other
                // first character returns 12, and a transport failure code is returned unchanged.
                if (resp == EC.NO_ERROR)
                {
                    p.responseTime = retLen;
                    p.rec = outp;
                    if (outp.Substring(0, 1) == ">" || outp.Substring(0, 1) == "!")
                    {
                        // A '!' reply while io.wdtTimeout is set is treated as the watchdog
                        // condition, and 13 is returned even though the exchange itself completed.
                        // The IO config event is raised only if io.quit is false.
                        if (outp.Substring(0, 1) == "!" && io.wdtTimeout == true)
                        {
                            if (io.quit == false)
                                EventCenter.OnIOConfigEvent(io, 1, "Host WDT Timeout", "Module Enter Safe Value,Clear WDT Status Before Output");
                            return 13;
                        }
                        else
                            return EC.NO_ERROR;
                    }
                    else
                        return 12;
                }
                else
                    return resp;
            }
            else//Modbus RTU/TCP
            {
                // ModbusFunc starts at 0x06 and ModbusAddr at 0, and the table lookup may replace
                // both from p.cmdName. Only ModbusAddr is used afterwards, because
                // ModFun.modWriteInt takes no function code.
                UInt16 ModbusFunc = 0x06;
                UInt16 ModbusAddr = 0x00;
                if (!ModbusTable.GetModbus(io, ref p, ref ModbusFunc, ref ModbusAddr))
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                    // Without a table entry, IDs containing 7016 write fValue times 1000 at
                    // register 0x20, so 2.5 is sent as 2500. This path ignores fmt and lValue.
                    if (io.module.ID.IndexOf("7016") >= 0)
                    {
                        ModbusAddr = 0x20;
                        resp = ModFun.modWriteInt(io, ref p, ModbusAddr, (Int16)(fValue * 1000));
                    }
                    else
                    {
                        // Other modules fall back to register 32 plus the channel when they also
                        // have AI channels, and to the channel number itself otherwise. So channel
                        // 1 maps to register 33 or to register 1.
                        if (io.module.aiCh > 0)
                        {
                            ModbusAddr = (UInt16)(32 + chIndex);
                        }
                        else
                        {
                            ModbusAddr = (UInt16)chIndex;
                        }
                        // fmt 0 casts fValue straight to Int16, which drops the fraction (3.7
                        // becomes 3). Every other fmt, including 1, writes lValue cast to Int16.
                        if (fmt == 0)//Engineer Format
                        {
                            resp = ModFun.modWriteInt(io, ref p, ModbusAddr, (Int16)fValue);
                        }
                        else //HEX
                        {
                            resp = ModFun.modWriteInt(io, ref p, ModbusAddr, (Int16)lValue);
                        }
                    }
                }
                else
                {
                    // With a table entry the same fmt rule applies at the looked-up address,
                    // without the 7016 scaling by 1000 used in the fallback.
                    if (fmt == 0)//Engineer Format
                    {
                        resp = ModFun.modWriteInt(io, ref p, ModbusAddr, (Int16)fValue);
                    }
                    else //HEX
                    {
                        resp = ModFun.modWriteInt(io, ref p, ModbusAddr, (Int16)lValue);
                    }
                }
                // Any Modbus failure is reported as 13, and the original code from modWriteInt is
                // discarded. The watchdog event is raised only when io.wdtTimeout is set and
                // io.quit is not.
                if (resp != EC.NO_ERROR)
                {
                    if (io.quit == false && io.wdtTimeout == true)
                    {
                        EventCenter.OnIOConfigEvent(io, 1, "Host WDT Timeout", "Module Enter Safe Value,Clear WDT Status Before Output");
                    }
                    resp = 13;
                }
                return resp;
            }
        }
        /// <summary>
        /// Read Output Data of Channel 
        /// </summary>
        /// <param name="chIndex">0 for Channel 0,1 for Channel 1,-1 for Excitation Output</param>
        /// <param name="fmt">2 Hex Code Format,otherwise engineer</param>
        /// <param name="fValue">Engineer Format Value</param>
        /// <param name="lValue">Hex Code Format Value</param>
        /// <returns>error code</returns>
        public static Int16 Read_AO(CIO io, ref CmdDebug p, Int16 chIndex, Int16 fmt, ref Single fValue, ref Int32 lValue)
        {
            Int16 resp = 0;
            Int16 retLen = 0;
            Int16 err = 0;
            // cmdType -1 is shared by the plain reads in this class (Read_AO, Read_LastAO and the
            // status and alarm reads). The configuration getters use 10 instead.
            p.cmdType = -1;
            // Any negative chIndex selects EXCITATION_AO here, whereas Write_AO tests for -1 only.
            if (chIndex < 0)
            {
                p.cmdName = "EXCITATION_AO";
            }
            else
            {
                p.cmdName = Var.CHStr(chIndex) + "AO";
            }
            if (io.useProtocol < 1)
            {
                string cmds = string.Empty;
                string outp = string.Empty;
                // Any moduleType below 0 uses commands addressed by netAddress alone. Other
                // moduleTypes use the slot form, which ends in 6.
                if (io.module.moduleType < 0)
                {
                    // IDs containing 7016 read with a fixed 6 and no channel digit. The exceptions
                    // are 87026P, Z2026, ZT-2026 and IDs starting with X, which fall through to
                    // the channel-count choice below.
                    if (io.module.ID.IndexOf("7016") >= 0 && io.module.ID != "87026P" && io.module.ID != "Z2026" && io.module.ID != "ZT-2026" && io.module.ID.Substring(0, 1) != "X")
                    {
                        cmds = String.Format("${0:X2}6", io.netAddress);
                    }
                    else if (io.module.aoCh == 1)
                    {
                        // Single-channel modules read with an 8 and no channel digit; LC221,
                        // tDA1P1R1 and LC223 add a fixed 0 after it. Modules with any other
                        // channel count append chIndex as one hex digit, so netAddress 2 and
                        // channel 3 give '$0283'.
                        if (io.module.ID == "LC221" || io.module.ID == "tDA1P1R1" || io.module.ID == "LC223")
                            cmds = String.Format("${0:X2}80", io.netAddress);
                        else
                            cmds = String.Format("${0:X2}8", io.netAddress);
                    }
                    else
                        cmds = String.Format("${0:X2}8{1:X1}", io.netAddress, chIndex);
                }
                else
                {
                    cmds = String.Format("${0:X2}S{1:X1}C{2:X1}6", io.netAddress, io.slotLocate, chIndex);
                }
                p.cmd = cmds;
                // Offline, the value comes from the command list. IDs containing 7016 read the
                // EXCITATION_AO entry written by Write_AO. Other IDs read the channel's
                // AO_POWER_ON_VALUE_EEP entry, so for them an offline read returns the stored
                // power-on value.
                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                    Int32 SetCmdIndex = -1;
                    string SetCmd = string.Empty;
                    if (io.module.ID.IndexOf("7016") >= 0)
                    {
                        SetCmd = io.GetCmd("EXCITATION_AO", ref SetCmdIndex);
                    }
                    else
                        SetCmd = io.GetCmd("CH" + chIndex.ToString() + "_AO_POWER_ON_VALUE_EEP", ref SetCmdIndex);
                    // A missing or empty entry gives 15 and leaves outp empty. That code stands
                    // only while the module is offline, since a live exchange replaces resp.
                    if (SetCmd == String.Empty || SetCmdIndex < 0)
                    {
                        resp = 15;
                    }
                    else
                    {
                        // The two characters just before the last one of the entry are hex digits.
                        // They are turned back into a single character, which becomes the first
                        // character of the faked reply and is checked below by the '!' test.
                        string addrs = Convert.ToChar(Convert.ToByte(SetCmd.Substring(SetCmd.Length - 3, 2), 16)).ToString();
                        string cmds2 = string.Empty;
                        // 7016 entries keep the seven characters after the first three. Other
                        // entries drop their first five and last three characters, so a
                        // 20-character entry leaves 12.
                        if (io.module.ID.IndexOf("7016") >= 0)
                        {
                            cmds2 = SetCmd.Substring(3, 7);
                        }
                        else cmds2 = SetCmd.Substring(5, SetCmd.Length - 8);
                        // The faked reply has the same shape as a live one (lead character, two
                        // address digits, then the body), so the parsing below serves both.
                        outp = String.Format("{0}{1:X2}{2}", addrs, io.netAddress, cmds2);
                        resp = EC.NO_ERROR;
                    }
                }
                if (io.isOffline == false)
                {
                    resp = io.doDCONCmd(p, ref err, p.cmd, ref outp, ref retLen);
                }
                if (resp == EC.NO_ERROR)
                {
                    p.responseTime = retLen;
                    p.rec = outp;
                    // Both formats skip the '!' and the two address characters. Hex needs at least
                    // 5 characters and engineer at least 7, otherwise the result is 4. Hex text
                    // FFFF parses to -1, because Convert.ToInt16 with base 16 reads four digits as
                    // a signed 16-bit pattern.
                    if (outp[0] == '!')
                    {
                        if (fmt == 2)//Hex Format
                        {
                            if (outp.Length < 5)
                            {
                                return 4;
                            }
                            lValue = Convert.ToInt16(outp.Substring(3), 16);
                        }
                        else//Eng format
                        {
                            if (outp.Length < 7)
                            {
                                return 4;
                            }
                            // The engineer text is parsed with Var.provider, not with the thread's
                            // current culture.
                            fValue = Convert.ToSingle(outp.Substring(3), Var.provider);
                        }
                        resp = EC.NO_ERROR;
                    }
                    else
                    {
                        resp = 12;
                    }
                }
            }
            else
            {
                // ModbusFunc starts at 0x03 and ModbusAddr at 0x40, which is the same register the
                // fallback below gives channel 0.
                UInt16 ModbusFunc = 0x03;
                UInt16 ModbusAddr = 0x40;
                // Offline Modbus reads never touch the command list. The requested output is set
                // to 0, and no error is reported.
                if (io.isOffline)
                {
                    if (fmt == 2)//Hex Format
                    {
                        lValue = 0;
                    }
                    else//Eng format
                    {
                        fValue = 0;
                    }
                    resp = EC.NO_ERROR;
                }
                else
                {
                    if (!ModbusTable.GetModbus(io, ref p, ref ModbusFunc, ref ModbusAddr))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        // Without a table entry, 7016 IDs read register 0x20 and other IDs read
                        // register 64 plus the channel, so channel 2 reads 66. The function code
                        // stays as the lookup left it.
                        if (io.module.ID.IndexOf("7016") >= 0)
                        {
                            ModbusAddr = 0x20;
                        }
                        else
                        {
                            ModbusAddr = (UInt16)(64 + chIndex);
                        }
                    }
                    UInt16 Val16 = 0;
                    resp = ModFun.modReadInt(io, ref p, ModbusFunc, ModbusAddr, ref Val16);
                    if (resp == EC.NO_ERROR)
                    {
                        // Hex reads treat the 16-bit register as signed, so 0xFFFF gives -1.
                        // Engineer reads store it unsigned and unscaled, so 0xFFFF gives 65535.0;
                        // no engineering conversion happens here.
                        if (fmt == 2)//Hex Format
                        {
                            lValue = (Int16)Val16;
                        }
                        else//Eng format
                        {
                            fValue = Val16;
                        }
                    }
                }
            }
            return resp;
        }
        /// <summary>
        /// Read Last Output Data of Channel 
        /// </summary>
        /// <param name="chIndex">Channel Index</param>
        /// <param name="fmt">2 Hex Code Format,otherwise engineer</param>
        /// <param name="fValue">Engineer Format Value</param>
        /// <param name="lValue">Hex Code Format Value</param>
        /// <returns>error code</returns>
        public static Int16 Read_LastAO(CIO io, ref CmdDebug p, Int16 chIndex, Int16 fmt, ref Single fValue, ref Int32 lValue)
        {
            Int16 resp = 0;
            Int16 retLen = 0;
            Int16 err = 0;
            Int32 SetCmdIndex = -1;
            string SetCmd = string.Empty;
            p.cmdType = -1;
            // The name always goes through Var.CHStr; unlike Read_AO, there is no excitation case.
            p.cmdName = Var.CHStr(chIndex) + "LAST_AO";
            if (io.useProtocol < 1)
            {
                string cmds = string.Empty;
                string outp = string.Empty;
                // Only netAddress-addressed modules get a command. Slot-based modules leave cmds
                // empty, and that empty command is still stored in p.cmd and sent when the module
                // is online.
                if (io.module.moduleType < 0)
                {
                    // Single-channel modules read with a 6 and no channel digit. LC221, tDA1P1R1
                    // and LC223 use the same '80' form as in Read_AO, and other channel counts
                    // append chIndex after the 6.
                    if (io.module.aoCh == 1)
                    {
                        if (io.module.ID == "LC221" || io.module.ID == "tDA1P1R1" || io.module.ID == "LC223")
                            cmds = String.Format("${0:X2}80", io.netAddress);
                        else
                            cmds = String.Format("${0:X2}6", io.netAddress);
                    }
                    else
                        cmds = String.Format("${0:X2}6{1:X1}", io.netAddress, chIndex);
                }
                p.cmd = cmds;
                // Offline handling matches the non-7016 path of Read_AO. The channel's
                // AO_POWER_ON_VALUE_EEP entry is cut down to a faked reply, so offline this read
                // and Read_AO return the same value.
                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                    SetCmdIndex = -1;
                    SetCmd = io.GetCmd("CH" + chIndex.ToString() + "_AO_POWER_ON_VALUE_EEP", ref SetCmdIndex);
                    if (SetCmd == String.Empty || SetCmdIndex < 0)
                    {
                        resp = 15;
                    }
                    else
                    {
                        string addrs = Convert.ToChar(Convert.ToByte(SetCmd.Substring(SetCmd.Length - 3, 2), 16)).ToString();
                        string cmds2 = SetCmd.Substring(5, SetCmd.Length - 8);
                        outp = String.Format("{0}{1:X2}{2}", addrs, io.netAddress, cmds2);
                        resp = EC.NO_ERROR;
                    }
                }
                if (io.isOffline == false)
                {
                    resp = io.doDCONCmd(p, ref err, p.cmd, ref outp, ref retLen);
                }
                // Reply checks and parsing match Read_AO. A '!' is required, and hex needs at
                // least 5 characters and engineer at least 7; otherwise the result is 4.
                if (resp == EC.NO_ERROR)
                {
                    p.responseTime = retLen;
                    p.rec = outp;
                    if (outp[0] == '!')
                    {
                        if (fmt == 2)//Hex Format
                        {
                            if (outp.Length < 5)
                            {
                                return 4;
                            }
                            lValue = Convert.ToInt16(outp.Substring(3), 16);
                        }
                        else//Eng format
                        {
                            if (outp.Length < 7)
                            {
                                return 4;
                            }
                            fValue = Convert.ToSingle(outp.Substring(3), Var.provider);
                        }
                        resp = EC.NO_ERROR;
                    }
                    else
                    {
                        resp = 12;
                    }
                }
            }
            else
            {
                // Function 3 and address 0 are the defaults. Without a table entry, the address
                // becomes 32 plus the channel for modules with AI channels and the channel itself
                // otherwise, which are the registers Write_AO falls back to.
                UInt16 ModbusFunc = 3;
                UInt16 ModbusAddr = 0x00;
                if (io.isOffline)
                {
                    if (fmt == 2)//Hex Format
                    {
                        lValue = 0;
                    }
                    else//Eng format
                    {
                        fValue = 0;
                    }
                    resp = EC.NO_ERROR;
                }
                else
                {
                    if (!ModbusTable.GetModbus(io, ref p, ref ModbusFunc, ref ModbusAddr))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        if (io.module.aiCh > 0)
                        {
                            ModbusAddr = (UInt16)(32 + chIndex);
                        }
                        else
                        {
                            ModbusAddr = (UInt16)chIndex;
                        }
                    }
                    UInt16 Val16 = 0;
                    resp = ModFun.modReadInt(io, ref p, ModbusFunc, ModbusAddr, ref Val16);
                    if (resp == EC.NO_ERROR)
                    {
                        // As in Read_AO, hex returns the register read as signed, and engineer
                        // returns the raw unsigned value.
                        if (fmt == 2)//Hex Format
                        {
                            lValue = (Int16)Val16;
                        }
                        else//Eng format
                        {
                            fValue = Val16;
                        }
                    }
                }
            }
            return resp;
        }
        /// <summary>
        /// Internal Function
        /// </summary>
        public static Int16 GetChWiringStatus(CIO io, ref CmdDebug p, ref UInt32 ChStatus, Byte[] ChBitArr)
        {
            // ChStatus receives the raw status value, and ChBitArr receives its per-channel split
            // from Protocol.toBinary.
            Int16 resp = 0;
            Int16 err = 0;
            Int16 retLen = 0;
            p.cmdType = -1;
            p.cmdName = "WIRING_STATUS";
            Int16 count = 0;
            // The number of channels decoded comes from the AI channel count for iSN104 and from
            // the AO channel count for every other ID.
            if (io.module.ID == "iSN104")
            {
                count = io.module.aiCh;
            }
            else
            {
                count = io.module.aoCh;
            }
            // useProtocol -1 and 0 use the text command, and 1 to 3 use the Modbus read. Any other
            // value matches no case and returns the initial 0 without touching ChStatus.
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    string cmds = string.Empty;
                    string outp = string.Empty;
                    // moduleType -1 sends B after the address only. Other module types add S and
                    // the slot as one hex digit before the B.
                    if (io.module.moduleType == -1)
                    {
                        cmds = String.Format("${0:X2}B", io.netAddress);
                    }
                    else
                    {
                        cmds = String.Format("${0:X2}S{1:X1}B", io.netAddress, io.slotLocate);
                    }
                    p.cmd = cmds;
                    // Offline, '!0000' stands in for a reply and decodes to a status of 0.
                    if (io.isOffline == true)
                    {
                        outp = "!0000";
                        resp = EC.NO_ERROR;
                    }
                    else
                    {
                        resp = io.doDCONCmd(p, ref err, cmds, ref outp, ref retLen);
                    }
                    if (resp == EC.NO_ERROR)
                    {
                        p.responseTime = retLen;
                        p.rec = outp;
                        if (outp[0] == '!')
                        {
                            // The status is the two hex digits after the '!' and the address, so
                            // at most 8 channels are represented. A reply beginning '!0105' gives
                            // ChStatus 5.
                            ChStatus = Convert.ToUInt32(outp.Substring(3, 2), 16);
                            Protocol.toBinary(ChStatus, count, ChBitArr);
                            resp = EC.NO_ERROR;
                        }
                        else
                        {
                            resp = 12;
                        }
                    }
                    break;
                case 1:
                case 2:
                case 3:
                    UInt16 ModbusFunc = 0;
                    UInt16 ModbusAddr = 0;
                    // Offline Modbus reads report status 0 and split it over io.module.aoCh bits,
                    // not over count.
                    if (io.isOffline)
                    {
                        ChStatus = 0;
                        Protocol.toBinary(ChStatus, io.module.aoCh, ChBitArr);
                        resp = EC.NO_ERROR;
                    }
                    else if (!ModbusTable.GetModbus(io, ref p, ref ModbusFunc, ref ModbusAddr))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                    }
                    else
                    {
                        // modReadCoils is asked for count coils into a 4-byte buffer, but only
                        // b1[0] is copied into ChStatus. So only the first 8 coils can appear in
                        // it.
                        Byte[] b1 = new Byte[4];
                        resp = ModFun.modReadCoils(io, ref p, ModbusFunc, ModbusAddr, count, 1, b1);
                        if (resp == EC.NO_ERROR)
                        {
                            ChStatus = b1[0];
                            Protocol.toBinary(ChStatus, count, ChBitArr);
                            resp = EC.NO_ERROR;
                        }
                    }
                    break;
            }
            return resp;
        }
        public static Int16 Read_AOLineStatus(CIO io, ref CmdDebug p, ref Int16 status, Byte[] bitArr)
        {
            Int16 resp = 0;
            Int16 err = 0;
            Int16 retLen = 0;
            p.cmdType = -1;
            // This sends the same B command as GetChWiringStatus, but it parses every reply
            // character after the address instead of two. Only moduleType -1 on the text path is
            // supported.
            p.cmdName = "AO_LINESTATUS";
            if (io.useProtocol < 1)
            {
                string cmds = string.Empty;
                string outp = string.Empty;
                if (io.module.moduleType == -1)
                {
                    cmds = String.Format("${0:X2}B", io.netAddress);
                }
                else
                {
                    // Slot-based modules return 15 before anything is sent, and in that case p.cmd
                    // is not touched.
                    return 15;
                }
                if (io.isOffline == true)
                {
                    outp = "!0000";
                    resp = EC.NO_ERROR;
                }
                else
                {
                    resp = io.doDCONCmd(p, ref err, cmds, ref outp, ref retLen);
                }
                if (resp == EC.NO_ERROR)
                {
                    p.responseTime = retLen;
                    p.rec = outp;
                    if (outp[0] == '!')
                    {
                        // Convert.ToInt16 with base 16 reads up to four digits as a signed value.
                        // So the offline '!0000' gives 0, and a body of 8001 gives -32767.
                        status = Convert.ToInt16(outp.Substring(3), 16);
                        Protocol.toBinary((UInt32)status, io.module.aoCh, bitArr);
                        resp = EC.NO_ERROR;
                    }
                    else
                    {
                        resp = 12;
                    }
                }
            }
            else
            {
                // Modbus modules are not supported and always get 13.
                resp = 13;
            }
            return resp;
        }
        /// <summary>
        /// Set Power ON Value
        /// </summary>
        /// <param name="fmt">Engineer, Hex</param>
        /// <param name="chIndex">Channel Index</param>
        /// <param name="hValue">Hex Value,depend on Module</param>
        /// <param name="fValue">Engineer Value</param>
        /// <returns>error code</returns>
        public static Int16 SetPowerOn_AO(CIO io, ref CmdDebug p, Int16 fmt, Int16 chIndex, Int16 hValue, Single fValue)
        {
            Int16 resp = 0;
            Int16 retLen = 0;
            Int16 err = 0;
            // Configuration setters such as this one use cmdType 11, while the matching getters
            // use 10. chIndex -1 is named after channel 0.
            p.cmdType = 11;
            if (chIndex == -1)
            {
                p.cmdName = "CH0_AO_POWER";
            }
            else
            {
                p.cmdName = Var.CHStr(chIndex) + "AO_POWER";
            }
            if (io.useProtocol < 1)
            {
                string cmds = string.Empty;
                string outp = string.Empty;
                // The live command carries no value: 7016 IDs send the address with S, and
                // channel-based modules send the 4 command with or without a channel digit. fValue
                // and hValue only reach the offline list entries built below.
                if (io.module.moduleType == -1)
                {
                    if (io.module.ID.IndexOf("7016") >= 0)
                    {
                        cmds = String.Format("${0:X2}S", io.netAddress);
                    }
                    else
                    {
                        switch (io.module.aoCh)
                        {
                            // Three-channel modules, like any unlisted count, leave cmds empty.
                            case 3:
                                break;
                            case 2:
                            case 4:
                            case 8:
                                cmds = String.Format("${0:X2}4{1:X1}", io.netAddress, chIndex);
                                break;
                            case 1:
                                if (io.module.ID == "LC221" || io.module.ID == "LC223" || io.module.ID == "tDA1P1R1")
                                    cmds = String.Format("${0:X2}40", io.netAddress);
                                else
                                    cmds = String.Format("${0:X2}4", io.netAddress);
                                break;
                        }
                    }
                }
                else
                {
                    // Slot modules use the slot and channel form ending in 4.
                    cmds = String.Format("${0:X2}S{1:X1}C{2:X1}4", io.netAddress, io.slotLocate, chIndex);
                }
                p.cmd = cmds;
                // With an offline command list, the new value becomes cmdsShortString: a channel
                // digit followed by the value text in the module's format. It is then written into
                // up to three list entries, depending on the ID.
                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                    Int32 SetCmdIndex = -1;
                    string SetCmd = string.Empty;
                    string cmdsShortString = string.Empty;
                    if (io.module.ID.IndexOf("7016") >= 0)
                    {
                        // 7016 IDs always use engineer formatting, whatever fmt is, with the
                        // channel digit and a '+' for non-negative values.
                        if (fValue >= 0)
                        {
                            cmdsShortString = String.Format("{0:X1}+{1}", chIndex, Utility.Float2Str(fValue, 2, 3));
                        }
                        else
                        {
                            cmdsShortString = String.Format("{0:X1}{1}", chIndex, Utility.Float2Str(fValue, 2, 3));
                        }
                    }
                    else switch (io.module.aoCh)
                    {
                        case 4:
                        case 2:
                        case 8:
                            switch (fmt)
                            {
                                case 0:
                                    // IDs containing 22, and the exact ID 87026, get no added
                                    // sign. Other IDs add '+' when the value is non-negative and
                                    // pass negative values to Float2Str as they are.
                                    if (io.module.ID.IndexOf("22") >= 0 || io.module.ID == "87026")
                                    {
                                        cmdsShortString = String.Format("{0:X1}{1}", chIndex, Utility.Float2Str(fValue, 2, 3));
                                    }
                                    else if (fValue >= 0)
                                    {
                                        cmdsShortString = String.Format("{0:X1}+{1}", chIndex, Utility.Float2Str(fValue, 2, 3));
                                    }
                                    else
                                    {
                                        cmdsShortString = String.Format("{0:X1}{1}", chIndex, Utility.Float2Str(fValue, 2, 3));
                                    }
                                    break;
                                case 1:
                                    cmdsShortString = String.Format("{0:X1}+{1}", chIndex, Utility.Float2Str(fValue, 3, 2));
                                    break;
                                case 2:
                                    // The number of hex digits depends on the ID. 87028C and IDs
                                    // containing 22 use three digits of the 12-bit value. 87024C
                                    // uses four digits of the 12-bit value, so hValue 0x1234
                                    // becomes 0234. Other IDs use four digits of the 16-bit value.
                                    if (io.module.ID == "87028C" || io.module.ID == "87024C")
                                    {
                                        if (io.module.ID == "87028C")
                                            cmdsShortString = String.Format("{0:X1}{1:X3}", chIndex, hValue & 0xFFF);
                                        else
                                            cmdsShortString = String.Format("{0:X1}{1:X4}", chIndex, hValue & 0xFFF);
                                    }
                                    else if (io.module.ID.IndexOf("22") >= 0)
                                    {
                                        cmdsShortString = String.Format("{0:X1}{1:X3}", chIndex, hValue & 0xFFF);
                                    }
                                    else
                                    {
                                        cmdsShortString = String.Format("{0:X1}{1:X4}", chIndex, hValue & 0xFFFF);
                                    }
                                    break;
                            }
                            break;
                        // For single-channel modules, 7021 writes the value with no sign or
                        // channel, and 7021A adds '+' for non-negative values. The LC221, LC223
                        // and tDA1P1R1 group adds the channel digit and '+'. Any other
                        // single-channel ID leaves cmdsShortString empty under fmt 0.
                        case 1:
                            switch (fmt)
                            {
                                case 0:
                                    if (io.module.ID == "7021")
                                    {
                                        cmdsShortString = String.Format("{0}", Utility.Float2Str(fValue, 2, 3));
                                    }
                                    else if (io.module.ID == "7021A")
                                    {
                                        if (fValue >= 0)
                                        {
                                            cmdsShortString = String.Format("+{0}", Utility.Float2Str(fValue, 2, 3));
                                        }
                                        else
                                        {
                                            cmdsShortString = String.Format("{0}", Utility.Float2Str(fValue, 2, 3));
                                        }
                                    }
                                    else if (io.module.ID == "LC221" || io.module.ID == "LC223" || io.module.ID == "tDA1P1R1")
                                    {
                                        cmdsShortString = String.Format("{0:X1}+{1}", chIndex, Utility.Float2Str(fValue, 2, 3));
                                    }
                                    break;
                                case 1:
                                    if (io.module.ID == "LC221" || io.module.ID == "LC223" || io.module.ID == "tDA1P1R1")
                                    {
                                        cmdsShortString = String.Format("{0:X1}+{1}", chIndex, Utility.Float2Str(fValue, 3, 2));
                                    }
                                    else
                                    {
                                        cmdsShortString = String.Format("+{0}", Utility.Float2Str(fValue, 3, 2));
                                    }
                                    break;
                                // Single-channel hex values are four digits after a channel digit
                                // for the LC group. Other IDs use three digits of the 12-bit value
                                // and no channel.
                                case 2:
                                    if (io.module.ID == "LC221" || io.module.ID == "LC223" || io.module.ID == "tDA1P1R1")
                                    {
                                        cmdsShortString = String.Format("{0:X1}{1:X4}", chIndex, hValue & 0xFFFF);
                                    }
                                    else
                                    {
                                        cmdsShortString = String.Format("{0:X3}", hValue & 0xFFF);
                                    }
                                    break;
                            }
                            break;
                        // Counts other than 1, 2, 4 and 8 leave cmdsShortString empty, so any
                        // entries written below carry no value text.
                        default:
                            break;
                    }
                    SetCmd = string.Empty;
                    // 87016 writes no entry and only fakes '!01'. SetCmdIndex then stays -1, so
                    // the result below becomes 15 while the module is offline.
                    if (io.module.ID == "87016")
                    {
                        SetCmd = "AO_POWER_ON_VALUE";
                        outp = "!01";
                    }
                    else if (io.module.ID.IndexOf("7021") >= 0)
                    {
                        // IDs containing 7021 keep only the AO_FOR_POWER entry. It is stored with
                        // the hex code of '#' as prefix and cmdsShortString as body.
                        SetCmd = String.Format("CH{0}_AO_FOR_POWER", chIndex);
                        io.SetCmd(ref SetCmdIndex, string.Format("{0:X2}", Convert.ToByte('#')), SetCmd, cmdsShortString, ref outp);
                    }
                    else
                    {
                        // Other IDs write up to three entries, in this order.
                        // COMPARE_AO_POWER_VALUE is skipped for 7022, 87022 and 87026.
                        // AO_POWER_ON_VALUE_EEP uses the '~' code and '6P' before the body, and is
                        // skipped for those IDs and the listed 7024, 87024 and FR2024 variants.
                        // AO_FOR_POWER is always written. Each call overwrites SetCmdIndex, so the
                        // checks below see only the last entry.
                        if (io.module.ID != "7022" && io.module.ID != "87022" && io.module.ID != "87026")
                        {
                            SetCmd = String.Format("CH{0}_COMPARE_AO_POWER_VALUE", chIndex);
                            io.SetCmd(ref SetCmdIndex, string.Format("{0:X2}", Convert.ToByte('#')), SetCmd, cmdsShortString, ref outp);
                        }
                        if (io.module.ID != "7022" && io.module.ID != "87022" && io.module.ID != "87026"
                            && io.module.ID != "7024" && io.module.ID != "7024R" && io.module.ID != "87024" && io.module.ID != "87024R" && io.module.ID != "FR2024")
                        {
                            SetCmd = String.Format("CH{0}_AO_POWER_ON_VALUE_EEP", chIndex);
                            io.SetCmd(ref SetCmdIndex, string.Format("{0:X2}", Convert.ToByte('~')), SetCmd, "6P" + cmdsShortString, ref outp);
                        }
                        SetCmd = String.Format("CH{0}_AO_FOR_POWER", chIndex);
                        io.SetCmd(ref SetCmdIndex, string.Format("{0:X2}", Convert.ToByte('#')), SetCmd, cmdsShortString, ref outp);
                    }
                    // The description is the format label from Var.formatString, a comma and the
                    // value. Engineer text uses Var.provider, and hex uses Int16 hex formatting,
                    // so hValue -1 is shown as FFFF. An fmt outside 0 to 2 leaves the description
                    // empty.
                    string strValue = string.Empty;
                    switch (fmt)
                    {
                        case 0:
                            strValue = Var.formatString[fmt] + "," + fValue.ToString(Var.provider);
                            break;
                        case 1:
                            strValue = Var.formatString[fmt] + "," + fValue.ToString(Var.provider);
                            break;
                        case 2:
                            strValue = Var.formatString[fmt] + "," + hValue.ToString("X");
                            break;
                    }
                    // The description is attached to the last entry written, which is AO_FOR_POWER
                    // for every ID that writes any entry.
                    if (SetCmdIndex >= 0)
                        io.cmdDescList[SetCmdIndex] = strValue;
                    // The reply is faked as '!01' after the entries are written, replacing
                    // whatever io.SetCmd left in outp. The check below therefore accepts it unless
                    // a live exchange follows.
                    outp = "!01";
                    if (SetCmdIndex < 0)
                    {
                        resp = 15;
                    }
                    else
                    {
                        resp = EC.NO_ERROR;
                    }
                }
                if (io.isOffline == false)
                {
                    resp = io.doDCONCmd(p, ref err, p.cmd, ref outp, ref retLen);
                }
                if (resp == EC.NO_ERROR)
                {
                    p.responseTime = retLen;
                    p.rec = outp;
                    if (outp.Substring(0, 1) == "!")
                    {
                        return EC.NO_ERROR;
                    }
                    else
                        return 12;
                }
                else
                    return resp;
            }
            else
            {
                // On the Modbus path the name changes to AO_FOR_POWER before the table lookup, so
                // the table is searched under a different key from the text path's AO_POWER.
                p.cmdType = 11; // for Configure
                if (chIndex == -1)
                {
                    p.cmdName = "CH0_AO_FOR_POWER";
                }
                else
                {
                    p.cmdName = Var.CHStr(chIndex) + "AO_FOR_POWER";
                }
                UInt16 ModbusFunc = 6;
                UInt16 ModbusAddr = 0x00;
                if (!ModbusTable.GetModbus(io, ref p, ref ModbusFunc, ref ModbusAddr))
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                    // Without a table entry, a raw frame is written as hex text: address,
                    // function, register high and low bytes, then value high and low bytes. 7016
                    // IDs use register 0x00C0 and fValue times 1000, so 2.5 becomes 2500 = 0x09C4
                    // and the value bytes are 09 C4.
                    if (io.module.ID.IndexOf("7016") >= 0)
                    {
                        p.cmd = String.Format("{0:X2} {1:X2} 00 C0 {2:X2} {3:X2}",
                            io.netAddress, ModbusFunc, (Int16)(fValue * 1000) / 256, (Int16)(fValue * 1000) % 256);
                    }
                    else if (fmt == 0)
                    {
                        // Other IDs use register 0xC0 plus the channel, and with fmt 0 the value
                        // is truncated to UInt16 and split. For example, netAddress 1, function 6,
                        // channel 2 and fValue 300 give '01 06 00 C2 01 2C'.
                        p.cmd = String.Format("{0:X2} {1:X2} 00 {2:X2} {3:X2} {4:X2}",
                            io.netAddress, ModbusFunc, 0xC0 + chIndex, (UInt16)fValue / 256, (UInt16)fValue % 256);
                    }
                    else
                    {
                        // Any other fmt splits hValue the same way, high byte first.
                        p.cmd = String.Format("{0:X2} {1:X2} 00 {2:X2} {3:X2} {4:X2}",
                               io.netAddress, ModbusFunc, 0xC0 + chIndex, hValue / 256, hValue % 256);
                    }
                    // The text frame is converted to bytes for io.doModbusCmd. The reply bytes are
                    // copied into p.rec whether or not the exchange succeeded, and retLen4
                    // supplies p.responseTime.
                    Byte[] modCmd = Protocol.ModbusStrToByte(p.cmd);
                    Byte[] buffer1 = new Byte[1024]; Int16 retLen4 = 0; Int16 err4 = 0;
                    resp = io.doModbusCmd(p, (Int16)modCmd.Length, modCmd, ref err4, buffer1, ref retLen4);
                    if (resp == EC.NO_ERROR)
                    {
                        p.responseTime = retLen4;
                        p.rec = Protocol.ModbusByteToStr(buffer1, err4);
                        resp = EC.NO_ERROR;
                    }
                    else
                    {
                        p.responseTime = retLen4;
                        p.rec = Protocol.ModbusByteToStr(buffer1, err4);
                    }
                }
                else if (fmt == 0)
                {
                    // With a table entry, fmt 0 writes fValue truncated to Int16, and any other
                    // fmt writes hValue directly.
                    resp = ModFun.modWriteInt(io, ref p, ModbusAddr, (Int16)fValue);
                }
                else
                {
                    resp = ModFun.modWriteInt(io, ref p, ModbusAddr, hValue);
                }
                return resp;
            }
        }
        /// <summary>
        /// Get Power ON Value
        /// </summary>
        public static Int16 GetPowerOn_AO(CIO io, ref CmdDebug p, Int16 fmt, Int16 chIndex, ref Single fValue, ref Int32 lValue)
        {
            Int16 resp = 0;
            Int16 retLen = 0;
            Int16 err = 0;
            // On its text path this getter uses the same AO_POWER names as SetPowerOn_AO, with
            // cmdType 10 for configuration reads.
            p.cmdType = 10;
            if (chIndex == -1)
            {
                p.cmdName = "CH0_AO_POWER";
            }
            else
            {
                p.cmdName = Var.CHStr(chIndex) + "AO_POWER";
            }
            if (io.useProtocol < 1)
            {
                string cmds = string.Empty;
                string outp = string.Empty;
                if (io.module.moduleType == -1)
                {
                    // Only moduleType -1 builds a command; slot modules keep an empty one. 87028C,
                    // 87024C, 87028V, 87028V2, 87026 and IDs containing 7022 read with '~' and a
                    // 7, other IDs with '$' and a 7, each followed by the channel digit.
                    if (io.module.ID.IndexOf("87028C") >= 0 || io.module.ID == "87024C"
                        || io.module.ID == "87028V" || io.module.ID == "87028V2" || io.module.ID == "87026" || io.module.ID.IndexOf("7022") >= 0)
                    {
                        cmds = String.Format("~{0:X2}7{1:X1}", io.netAddress, chIndex);
                    }
                    else
                    {
                        cmds = String.Format("${0:X2}7{1:X}", io.netAddress, chIndex);
                    }
                }
                p.cmd = cmds;
                // Offline, the reply is rebuilt from the channel's AO_FOR_POWER entry, which is
                // the entry SetPowerOn_AO writes last.
                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                    Int32 SetCmdIndex = -1;
                    string SetCmd;
                    string SetChCmd;
                    string OutpString;
                    string OutpString1;
                    SetCmdIndex = -1;
                    SetChCmd = String.Format("CH{0}_AO_FOR_POWER", chIndex);
                    OutpString = io.GetCmd(SetChCmd, ref SetCmdIndex);
                    // A missing entry gives 15 and an empty outp; when online, the live reply
                    // replaces both.
                    if (OutpString == string.Empty || SetCmdIndex < 0)
                    {
                        resp = 15;
                    }
                    else
                    {
                        SetCmd = "!";
                        // AO_FOR_POWER entries are laid out as two hex digits, a channel digit
                        // (none for 7021), the value and a three-character tail (see the rewrite
                        // further down). Substring(3, Length - 6), or (2, Length - 5) for 7021,
                        // therefore keeps only the value, and the reply
                        // is rebuilt as '!' plus the address plus that value.
                        if (io.module.ID.IndexOf("7021") >= 0)
                            OutpString1 = OutpString.Substring(2, OutpString.Length - 5);
                        else
                            OutpString1 = OutpString.Substring(3, OutpString.Length - 6);
                        outp = String.Format("{0}{1:X2}{2}", SetCmd, io.netAddress, OutpString1);
                        resp = EC.NO_ERROR;
                    }
                }
                if (io.isOffline == false)
                {
                    resp = io.doDCONCmd(p, ref err, p.cmd, ref outp, ref retLen);
                }
                if (resp == EC.NO_ERROR)
                {
                    p.responseTime = retLen;
                    p.rec = outp;
                    // Engineer formats need exactly 10 characters ('!', two address digits and
                    // seven value characters), otherwise the result is 4. Hex allows at most 8
                    // characters and reads 3 digits for IDs containing 7022 and 4 digits
                    // otherwise, so a body of 0ABC gives lValue 2748.
                    if (outp[0] == '!')
                    {
                        switch (fmt)
                        {
                            case 0:
                            case 1:
                                if (outp.Length != 10)
                                {
                                    return 4;
                                }
                                else
                                    fValue = Convert.ToSingle(outp.Substring(3), Var.provider);
                                break;
                            case 2:
                                if (outp.Length > 8)
                                {
                                    return 4;
                                }
                                else
                                {
                                    if (io.module.ID.IndexOf("7022") >= 0)
                                    {
                                        lValue = Convert.ToInt16(outp.Substring(3, 3), 16);
                                    }
                                    else
                                    {
                                        lValue = Convert.ToInt16(outp.Substring(3, 4), 16);
                                    }
                                }
                                break;
                        }
                        // After a good reply, the offline list is brought in line with the value
                        // just read. Param2 is the reply after the address. The entries are
                        // rebuilt in their stored form: '23' is the X2 text of '#' that
                        // SetPowerOn_AO uses, and '7E' that of '~'. chIndex is written in decimal,
                        // which equals the X1 digit for channels 0 to 9.
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            Int32 SetCmdIndex = -1;
                            string SetCmd2;
                            string SetGroupName = string.Empty;
                            string Param2 = outp.Substring(3);
                            string OutpString = string.Empty;
                            SetCmdIndex = -1;
                            SetGroupName = String.Format("CH{0}_COMPARE_AO_POWER_VALUE", chIndex);
                            OutpString = io.GetCmd(SetGroupName, ref SetCmdIndex);
                            // Each entry is rewritten only if it already exists, so a list without
                            // these names is left as it is.
                            if (SetCmdIndex >= 0)
                            {
                                OutpString = "23" + Param2 + "3EF";
                                io.UpdateCmd(ref SetCmdIndex, SetGroupName, OutpString);
                            }
                            // Update EEP Value 
                            SetCmdIndex = -1;
                            SetGroupName = String.Format("CH{0}_AO_POWER_ON_VALUE_EEP", chIndex);
                            OutpString = io.GetCmd(SetGroupName, ref SetCmdIndex);
                            if (SetCmdIndex >= 0)
                            {
                                if (io.module.ID.IndexOf("7021") >= 0)
                                {
                                    OutpString = "7E6P" + Param2 + "21P";
                                }
                                else
                                {
                                    OutpString = "7E6P" + chIndex.ToString() + Param2 + "21P";
                                }
                                io.UpdateCmd(ref SetCmdIndex, SetGroupName, OutpString);
                            }
                            // Update Current Value 
                            SetCmdIndex = -1;
                            SetGroupName = String.Format("CH{0}_AO_FOR_POWER", chIndex);
                            OutpString = io.GetCmd(SetGroupName, ref SetCmdIndex);
                            // aoPattern and the description are updated only when the AO_FOR_POWER
                            // entry exists. fmt decides which of fPowerOnValue and hPowerOnValue
                            // receives the value, and the other field is set to 0.
                            if (SetCmdIndex >= 0)
                            {
                                if (io.module.ID.IndexOf("7021") >= 0)
                                {
                                    OutpString = "23" + Param2 + "3EF";
                                }
                                else
                                {
                                    OutpString = "23" + chIndex.ToString() + Param2 + "3EF";
                                }
                                io.UpdateCmd(ref SetCmdIndex, SetGroupName, OutpString);
                                SetCmd2 = string.Empty;
                                switch (fmt)
                                {
                                    case 0:
                                        io.module.aoPattern[chIndex].fPowerOnValue = fValue;
                                        io.module.aoPattern[chIndex].hPowerOnValue = 0;
                                        SetCmd2 = Var.formatString[fmt] + "," + fValue.ToString(Var.provider);
                                        break;
                                    case 1:
                                        io.module.aoPattern[chIndex].fPowerOnValue = fValue;
                                        io.module.aoPattern[chIndex].hPowerOnValue = 0;
                                        SetCmd2 = Var.formatString[fmt] + "," + fValue.ToString(Var.provider);
                                        break;
                                    case 2:
                                        io.module.aoPattern[chIndex].fPowerOnValue = 0;
                                        io.module.aoPattern[chIndex].hPowerOnValue = lValue;
                                        // The hex description uses the low 16 bits of lValue plus
                                        // an 'h' suffix, so -1 is shown as FFFFh.
                                        SetCmd2 = Var.formatString[fmt] + "," + (lValue & 0xffff).ToString("X") + "h";
                                        break;
                                }
                                io.UpdateDescr(ref io, SetGroupName, SetCmd2);
                            }
                        }
                        resp = EC.NO_ERROR;
                    }
                    else
                    {
                        resp = 12;
                    }
                }
            }
            else
            {
                // The Modbus path uses the AO_FOR_POWER name, which is the same key SetPowerOn_AO
                // looks up on its Modbus path.
                p.cmdType = 10; // for Configure
                if (chIndex == -1)
                {
                    p.cmdName = "CH0_AO_FOR_POWER";
                }
                else
                {
                    p.cmdName = Var.CHStr(chIndex) + "AO_FOR_POWER";
                }
                UInt16 ModbusFunc = 3;
                UInt16 ModbusAddr = 0x00;
                if (!ModbusTable.GetModbus(io, ref p, ref ModbusFunc, ref ModbusAddr))
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                    // Without a table entry, 7021A, LC221 and tDA1P1R1 always read channel 0. The
                    // raw frame asks for one register at 0xC0 plus the channel, the address
                    // SetPowerOn_AO's fallback writes.
                    if (io.module.ID == "7021A" || io.module.ID == "LC221" || io.module.ID == "tDA1P1R1")
                        chIndex = 0;
                    p.cmd = String.Format("{0:X2} {1:X2} 00 {2:X2} 00 01",
                            io.netAddress, ModbusFunc, 0xC0 + chIndex);
                    Byte[] modCmd = Protocol.ModbusStrToByte(p.cmd);
                    Byte[] buffer1 = new Byte[1024]; Int16 retLen4 = 0; Int16 err4 = 0;
                    resp = io.doModbusCmd(p, (Int16)modCmd.Length, modCmd, ref err4, buffer1, ref retLen4);
                    if (resp == EC.NO_ERROR)
                    {
                        // The register is taken from reply bytes 3 and 4, high byte first, and is
                        // not sign-extended. Bytes 01 2C give 300, and FF FF give 65535.
                        if (fmt == 2)
                        {
                            lValue = buffer1[3] * 256 + buffer1[4];
                        }
                        else
                        {
                            fValue = buffer1[3] * 256 + buffer1[4];
                        }
                        p.responseTime = retLen4;
                        p.rec = Protocol.ModbusByteToStr(buffer1, err4);
                        resp = EC.NO_ERROR;
                    }
                    else
                    {
                        p.responseTime = retLen4;
                        p.rec = Protocol.ModbusByteToStr(buffer1, err4);
                    }
                }
                else
                {
                    UInt16 val16 = 0;
                    resp = ModFun.modReadInt(io, ref p, ModbusFunc, ModbusAddr, ref val16);
                    // The table path reads through ModFun and, unlike the raw fallback,
                    // sign-extends for both formats. 0xFFFF gives -1 as lValue, or -1.0 as fValue.
                    if (resp == EC.NO_ERROR)
                    {
                        if (fmt == 2)
                        {
                            lValue = (Int16)val16;
                        }
                        else
                        {
                            fValue = (Int16)val16;
                        }
                        resp = EC.NO_ERROR;
                    }
                }
                // The value read is stored in aoPattern and in the description under p.cmdName,
                // the AO_FOR_POWER key. fmt decides which of the two pattern fields holds it, and
                // the other is set to 0.
                string strValue = string.Empty;
                switch (fmt)
                {
                    case 0:
                        io.module.aoPattern[chIndex].fPowerOnValue = fValue;
                        io.module.aoPattern[chIndex].hPowerOnValue = 0;
                        strValue = Var.formatString[fmt] + "," + fValue.ToString(Var.provider);
                        break;
                    case 1:
                        io.module.aoPattern[chIndex].fPowerOnValue = fValue;
                        io.module.aoPattern[chIndex].hPowerOnValue = 0;
                        strValue = Var.formatString[fmt] + "," + fValue.ToString(Var.provider);
                        break;
                    case 2:
                        io.module.aoPattern[chIndex].fPowerOnValue = 0;
                        io.module.aoPattern[chIndex].hPowerOnValue = lValue;
                        strValue = Var.formatString[fmt] + "," + (lValue & 0xffff).ToString("X") + "h";
                        break;
                }
                io.UpdateDescr(ref io, p.cmdName, strValue);
                // force write output value back and compare once
                if (io.hasFinishFirstUpdate == false)
                {
                    // A fresh CmdDebug keeps the caller's p unchanged. SetPowerOn_AO also takes
                    // its Modbus path here, writing fValue when fmt is 0 and lValue cast to Int16
                    // otherwise.
                    CmdDebug p1 = new CmdDebug("SET");
                    p1.needUpdateSetCmd = true;
                    SetPowerOn_AO(io, ref p1, fmt, chIndex, (Int16)lValue, fValue);
                    p1.needUpdateSetCmd = false;
                }
            }
            return resp;
        }

        /// <summary>
        /// Set Safe Value (WDT Timeout).
        /// </summary>
        /// <param name="fmt">Hex or Eng</param>
        /// <param name="hValue">Hex Value</param>
        /// <param name="fValue">Engineer Value</param>
        public static Int16 SetSafeValue_AO(CIO io, ref CmdDebug p, Int16 fmt, Int16 chIndex, Int16 hValue, Single fValue)
        {
            Int16 resp = 0;
            Int16 retLen = 0;
            Int16 err = 0;
            // This follows the shape of SetPowerOn_AO for the safe value, with names ending in
            // AO_SAFE. Commands start with '~' and use a 5, and the list entries use SAFE names
            // and '6S'.
            p.cmdType = 11;
            if (chIndex == -1)
            {
                p.cmdName = "CH0_AO_SAFE";
            }
            else
            {
                p.cmdName = Var.CHStr(chIndex) + "AO_SAFE";
            }
            if (io.useProtocol < 1)
            {
                string cmds = string.Empty;
                string outp = string.Empty;
                // Only moduleType -1 gets a command. Single-channel modules use a 5 with no
                // channel (LC221, tDA1P1R1 and LC223 add a fixed 0), and channel-based counts
                // append chIndex. A count of 3 or any unlisted count leaves cmds empty.
                if (io.module.moduleType == -1)
                {
                    switch (io.module.aoCh)
                    {
                        case 3:
                            break;
                        case 1:
                            if (io.module.ID == "LC221" || io.module.ID == "tDA1P1R1" || io.module.ID == "LC223")
                                cmds = String.Format("~{0:X2}50", io.netAddress);
                            else
                                cmds = String.Format("~{0:X2}5", io.netAddress);
                            break;
                        case 2:
                        case 4:
                        case 8:
                            cmds = String.Format("~{0:X2}5{1:X1}", io.netAddress, chIndex);
                            break;
                    }
                }
                p.cmd = cmds;
                // Offline, the value becomes cmdsShortString as in SetPowerOn_AO. cmds1 is the
                // same text without its leading channel digit, where one was written, and it is
                // used for the compare entry.
                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                    Int32 SetCmdIndex = -1;
                    string SetCmd;
                    string cmdsShortString = string.Empty;
                    string cmds1 = string.Empty;
                    switch (io.module.aoCh)
                    {
                        case 4:
                        case 2:
                        case 8:
                            switch (fmt)
                            {
                                case 0:
                                    if (io.module.ID.IndexOf("22") >= 0 || io.module.ID == "87026")
                                    {
                                        cmdsShortString = String.Format("{0:X1}{1}", chIndex, Utility.Float2Str(fValue, 2, 3));
                                    }
                                    else if (fValue >= 0)
                                    {
                                        cmdsShortString = String.Format("{0:X1}+{1}", chIndex, Utility.Float2Str(fValue, 2, 3));
                                    }
                                    else
                                    {
                                        cmdsShortString = String.Format("{0:X1}{1}", chIndex, Utility.Float2Str(fValue, 2, 3));
                                    }
                                    break;
                                case 1:
                                    cmdsShortString = String.Format("{0:X1}+{1}", chIndex, Utility.Float2Str(fValue, 3, 2));
                                    break;
                                case 2:
                                    // 87028C and IDs containing 22 use three digits of the 12-bit
                                    // value. Everything else here, including 87024C, uses four
                                    // digits of the 16-bit value.
                                    if (io.module.ID == "87028C")
                                        cmdsShortString = String.Format("{0:X1}{1:X3}", chIndex, hValue & 0xFFF);
                                    else if (io.module.ID.IndexOf("22") >= 0)
                                    {
                                        cmdsShortString = String.Format("{0:X1}{1:X3}", chIndex, hValue & 0xFFF);
                                    }
                                    else
                                    {
                                        cmdsShortString = String.Format("{0:X1}{1:X4}", chIndex, hValue & 0xFFFF);
                                    }
                                    break;
                            }
                            // For channel-based counts the first character is the channel digit,
                            // so dropping it leaves the bare value: '2ABC' becomes 'ABC'.
                            cmds1 = cmdsShortString.Substring(1);
                            break;
                        case 1:
                            switch (fmt)
                            {
                                case 0:
                                    // 7021 and 7021A values carry no channel digit, so cmds1
                                    // equals cmdsShortString. The LC group strips its channel
                                    // digit the same way as the channel-based counts.
                                    if (io.module.ID == "7021")
                                    {
                                        cmdsShortString = String.Format("{0}", Utility.Float2Str(fValue, 2, 3));
                                        cmds1 = cmdsShortString;
                                    }
                                    else if (io.module.ID == "7021A")
                                    {
                                        if (fValue >= 0)
                                        {
                                            cmdsShortString = String.Format("+{0}", Utility.Float2Str(fValue, 2, 3));
                                        }
                                        else
                                        {
                                            cmdsShortString = String.Format("{0}", Utility.Float2Str(fValue, 2, 3));
                                        }
                                        cmds1 = cmdsShortString;
                                    }
                                    else if (io.module.ID == "LC221" || io.module.ID == "LC223" || io.module.ID == "tDA1P1R1")
                                    {
                                        cmdsShortString = String.Format("{0:X1}+{1}", chIndex, Utility.Float2Str(fValue, 2, 3));
                                        cmds1 = cmdsShortString.Substring(1);
                                    }
                                    break;
                                case 1:
                                    if (io.module.ID == "LC221" || io.module.ID == "LC223" || io.module.ID == "tDA1P1R1")
                                    {
                                        cmdsShortString = String.Format("{0:X1}+{1}", chIndex, Utility.Float2Str(fValue, 3, 2));
                                        cmds1 = cmdsShortString.Substring(1);
                                    }
                                    else
                                    {
                                        cmdsShortString = String.Format("+{0}", Utility.Float2Str(fValue, 3, 2));
                                        cmds1 = cmdsShortString;
                                    }
                                    break;
                                case 2:
                                    if (io.module.ID == "LC221" || io.module.ID == "LC223" || io.module.ID == "tDA1P1R1")
                                    {
                                        cmdsShortString = String.Format("{0:X1}{1:X4}", chIndex, hValue & 0xFFFF);
                                        cmds1 = cmdsShortString.Substring(1);
                                    }
                                    else
                                    {
                                        cmdsShortString = String.Format("{0:X3}", hValue & 0xFFF);
                                        cmds1 = cmdsShortString;
                                    }
                                    break;
                            }
                            break;
                        default:
                            break;
                    }
                    // Unlike SetPowerOn_AO, all three entries are written for every ID.
                    // COMPARE_AO_SAFE_VALUE gets cmds1, AO_SAFE_VALUE_EEP gets the '~' code and
                    // '6S', and AO_FOR_SAFE gets the full cmdsShortString. SetCmdIndex is
                    // overwritten each time, so only the last result is checked below.
                    SetCmd = String.Format("CH{0}_COMPARE_AO_SAFE_VALUE", chIndex);
                    io.SetCmd(ref SetCmdIndex, string.Format("{0:X2}", Convert.ToByte('#')), SetCmd, cmds1, ref outp);
                    SetCmd = String.Format("CH{0}_AO_SAFE_VALUE_EEP", chIndex);
                    io.SetCmd(ref SetCmdIndex, string.Format("{0:X2}", Convert.ToByte('~')), SetCmd, "6S" + cmdsShortString, ref outp);
                    SetCmd = String.Format("CH{0}_AO_FOR_SAFE", chIndex);
                    io.SetCmd(ref SetCmdIndex, string.Format("{0:X2}", Convert.ToByte('#')), SetCmd, cmdsShortString, ref outp);
                    string strValue = string.Empty;
                    switch (fmt)
                    {
                        case 0:
                            strValue = Var.formatString[fmt] + "," + fValue.ToString(Var.provider);
                            break;
                        case 1:
                            strValue = Var.formatString[fmt] + "," + fValue.ToString(Var.provider);
                            break;
                        case 2:
                            strValue = Var.formatString[fmt] + "," + hValue.ToString("X");
                            break;
                    }
                    // The description goes to the AO_FOR_SAFE entry, the last one written. Then
                    // '!01' replaces whatever outp io.SetCmd returned.
                    if (SetCmdIndex >= 0)
                        io.cmdDescList[SetCmdIndex] = strValue;
                    outp = "!01";
                    if (SetCmdIndex < 0)
                    {
                        resp = 15;
                    }
                    else
                    {
                        resp = EC.NO_ERROR;
                    }
                }
                if (io.isOffline == false)
                {
                    resp = io.doDCONCmd(p, ref err, p.cmd, ref outp, ref retLen);
                }
                if (resp == EC.NO_ERROR)
                {
                    p.responseTime = retLen;
                    p.rec = outp;
                    if (outp.Substring(0, 1) == "!")
                    {
                        return EC.NO_ERROR;
                    }
                    else
                        return 12;
                }
                else
                    return resp;
            }
            else
            {
                // The Modbus path uses AO_FOR_SAFE names and keeps the cmdType 11 set at the start
                // of the method.
                if (chIndex == -1)
                {
                    p.cmdName = "CH0_AO_FOR_SAFE";
                }
                else
                {
                    p.cmdName = Var.CHStr(chIndex) + "AO_FOR_SAFE";
                }
                UInt16 ModbusFunc = 6;
                UInt16 ModbusAddr = 0x00;
                if (!ModbusTable.GetModbus(io, ref p, ref ModbusFunc, ref ModbusAddr))
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                    // Without a table entry, the raw frame is built as in SetPowerOn_AO but at
                    // register 0x60 plus the channel (0x61 for channel 1). 7016 IDs still use
                    // register 0x00C0 and fValue times 1000.
                    if (io.module.ID.IndexOf("7016") >= 0)
                    {
                        p.cmd = String.Format("{0:X2} {1:X2} 00 C0 {2:X2} {3:X2}",
                            io.netAddress, ModbusFunc, (Int16)(fValue * 1000) / 256, (Int16)(fValue * 1000) % 256);
                    }
                    else if (fmt == 0)
                    {
                        p.cmd = String.Format("{0:X2} {1:X2} 00 {2:X2} {3:X2} {4:X2}",
                            io.netAddress, ModbusFunc, 0x60 + chIndex, (UInt16)fValue / 256, (UInt16)fValue % 256);
                    }
                    else
                    {
                        p.cmd = String.Format("{0:X2} {1:X2} 00 {2:X2} {3:X2} {4:X2}",
                            io.netAddress, ModbusFunc, 0x60 + chIndex, hValue / 256, hValue % 256);
                    }
                    Byte[] modCmd = Protocol.ModbusStrToByte(p.cmd);
                    Byte[] buffer1 = new Byte[1024]; Int16 retLen4 = 0; Int16 err4 = 0;
                    resp = io.doModbusCmd(p, (Int16)modCmd.Length, modCmd, ref err4, buffer1, ref retLen4);
                    if (resp == EC.NO_ERROR)
                    {
                        p.responseTime = retLen4;
                        p.rec = Protocol.ModbusByteToStr(buffer1, err4);
                        resp = EC.NO_ERROR;
                    }
                    else
                    {
                        p.responseTime = retLen4;
                        p.rec = Protocol.ModbusByteToStr(buffer1, err4);
                    }
                }
                else if (fmt == 0)
                {
                    // With a table entry, fmt 0 writes fValue truncated to Int16, and any other
                    // fmt writes hValue.
                    resp = ModFun.modWriteInt(io, ref p, ModbusAddr, (Int16)fValue);
                }
                else
                {
                    resp = ModFun.modWriteInt(io, ref p, ModbusAddr, hValue);
                }
                return resp;
            }
        }
        public static Int16 GetSafeValue_AO(CIO io, ref CmdDebug p, Int16 fmt, Int16 chIndex, ref Single fValue, ref Int32 lValue)
        {
            Int16 resp = 0;
            Int16 retLen = 0;
            Int16 err = 0;
            // cmd holds the list entry name and cmd1 its stored text. cmd2 is the lead character
            // of the faked reply, and cmd3 is the value cut from the entry.
            string cmd = string.Empty;
            string cmd1 = string.Empty;
            string cmd2 = string.Empty;
            string cmd3 = string.Empty;
            p.cmdType = 10;
            if (chIndex == -1)
            {
                p.cmdName = "CH0_AO_SAFE";
            }
            else
            {
                p.cmdName = Var.CHStr(chIndex) + "AO_SAFE";
            }
            if (io.useProtocol < 1)
            {
                string cmds = string.Empty;
                string outp = string.Empty;
                if (io.module.moduleType == -1)
                {
                    // Reads use '~' and a 4. Single-channel modules send no channel (the LC group
                    // adds a fixed 0), and channel-based counts send the channel digit. A count of
                    // 3, an unlisted count or a slot module gets an empty command.
                    switch (io.module.aoCh)
                    {
                        case 3:
                            break;
                        case 1:
                            if (io.module.ID == "LC221" || io.module.ID == "tDA1P1R1" || io.module.ID == "LC223")
                                cmds = String.Format("~{0:X2}40", io.netAddress);
                            else
                                cmds = String.Format("~{0:X2}4", io.netAddress);
                            break;
                        case 2:
                        case 4:
                        case 8:
                            cmds = String.Format("~{0:X2}4{1:X1}", io.netAddress, chIndex);
                            break;
                    }
                }
                p.cmd = cmds;
                // Offline, the reply is rebuilt from the AO_FOR_SAFE entry with the same slicing
                // as GetPowerOn_AO. For 7021 IDs two characters are dropped from the front and
                // three from the end; for other IDs, three from each end.
                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                    Int32 SetCmdIndex = -1;
                    cmd = String.Format("CH{0}_AO_FOR_SAFE", chIndex);
                    cmd1 = io.GetCmd(cmd, ref SetCmdIndex);
                    if (cmd1 == string.Empty || SetCmdIndex < 0)
                    {
                        resp = 15;
                    }
                    else
                    {
                        cmd2 = "!";
                        if (io.module.ID.IndexOf("7021") >= 0)
                        {
                            cmd3 = cmd1.Substring(2, cmd1.Length - 5);
                        }
                        else
                            cmd3 = cmd1.Substring(3, cmd1.Length - 6);
                        outp = String.Format("{0}{1:X2}{2}", cmd2, io.netAddress, cmd3);
                        resp = EC.NO_ERROR;
                    }
                }
                if (io.isOffline == false)
                {
                    resp = io.doDCONCmd(p, ref err, p.cmd, ref outp, ref retLen);
                }
                if (resp == EC.NO_ERROR)
                {
                    p.responseTime = retLen;
                    p.rec = outp;
                    if (outp[0] == '!')
                    {
                        // Hex needs at least 3 characters and parses everything after the address.
                        // Engineer needs at least 7 characters. Otherwise the result is 4.
                        if (fmt == 2)
                        {
                            if (outp.Length < 3)
                            {
                                return 4;
                            }
                            else
                                lValue = Convert.ToInt16(outp.Substring(3), 16);
                        }
                        else
                        {
                            if (outp.Length < 7)
                            {
                                return 4;
                            }
                            else
                                fValue = Convert.ToSingle(outp.Substring(3), Var.provider);
                        }
                        // The list entries are refreshed from the reply as in GetPowerOn_AO, with
                        // SAFE names and '6S' in the EEP entry.
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            Int32 SetCmdIndex = -1;
                            string SetCmd = string.Empty;
                            string SetCmd2 = outp.Substring(3);
                            string OutpString = string.Empty;
                            SetCmdIndex = -1;
                            SetCmd = String.Format("CH{0}_COMPARE_AO_SAFE_VALUE", chIndex);
                            OutpString = io.GetCmd(SetCmd, ref SetCmdIndex);
                            if (SetCmdIndex >= 0)
                            {
                                OutpString = "23" + SetCmd2 + "3EF";
                                io.UpdateCmd(ref SetCmdIndex, SetCmd, OutpString);
                            }
                            // Update EEP Value 
                            SetCmdIndex = -1;
                            SetCmd = String.Format("CH{0}_AO_SAFE_VALUE_EEP", chIndex);
                            OutpString = io.GetCmd(SetCmd, ref SetCmdIndex);
                            if (SetCmdIndex >= 0)
                            {
                                if (io.module.ID.IndexOf("7021") >= 0)
                                {
                                    OutpString = "7E6S" + SetCmd2 + "21P";
                                }
                                else
                                {
                                    OutpString = "7E6S" + chIndex.ToString() + SetCmd2 + "21P";
                                }
                                io.UpdateCmd(ref SetCmdIndex, SetCmd, OutpString);
                            }
                            // Update Current Value 
                            SetCmdIndex = -1;
                            SetCmd = String.Format("CH{0}_AO_FOR_SAFE", chIndex);
                            OutpString = io.GetCmd(SetCmd, ref SetCmdIndex);
                            if (SetCmdIndex >= 0)
                            {
                                if (io.module.ID.IndexOf("7021") >= 0)
                                {
                                    OutpString = "23" + SetCmd2 + "3EF";
                                }
                                else
                                {
                                    OutpString = "23" + chIndex.ToString() + SetCmd2 + "3EF";
                                }
                                io.UpdateCmd(ref SetCmdIndex, SetCmd, OutpString);
                            }
                            SetCmd2 = string.Empty;
                            // Unlike GetPowerOn_AO, aoPattern and the description are updated
                            // whenever the offline list is in use, even if the AO_FOR_SAFE entry
                            // was not found. The description name is the AO_FOR_SAFE name left in
                            // SetCmd.
                            switch (fmt)
                            {
                                case 0:
                                    io.module.aoPattern[chIndex].fSafeValue = fValue;
                                    io.module.aoPattern[chIndex].hSafeValue = 0;
                                    SetCmd2 = Var.formatString[fmt] + "," + fValue.ToString(Var.provider);
                                    break;
                                case 1:
                                    io.module.aoPattern[chIndex].fSafeValue = fValue;
                                    io.module.aoPattern[chIndex].hSafeValue = 0;
                                    SetCmd2 = Var.formatString[fmt] + "," + fValue.ToString(Var.provider);
                                    break;
                                case 2:
                                    io.module.aoPattern[chIndex].fSafeValue = 0;
                                    io.module.aoPattern[chIndex].hSafeValue = lValue;
                                    SetCmd2 = Var.formatString[fmt] + "," + (lValue & 0xffff).ToString("X") + "h";
                                    break;
                            }
                            io.UpdateDescr(ref io, SetCmd, SetCmd2);
                        }
                        resp = EC.NO_ERROR;
                    }
                    else
                    {
                        resp = 12;
                    }
                }
            }
            else
            {
                // The Modbus path reads under the AO_FOR_SAFE name, matching what SetSafeValue_AO
                // writes.
                p.cmdType = 10; // for Configure
                if (chIndex == -1)
                {
                    p.cmdName = "CH0_AO_FOR_SAFE";
                }
                else
                {
                    p.cmdName = Var.CHStr(chIndex) + "AO_FOR_SAFE";
                }
                UInt16 ModbusFunc = 3;
                UInt16 ModbusAddr = 0x00;
                if (!ModbusTable.GetModbus(io, ref p, ref ModbusFunc, ref ModbusAddr))
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                    // Without a table entry, 7021A, LC221, tDA1P1R1 and LC223 read channel 0. The
                    // raw frame reads one register at 0x60 plus the channel, the address
                    // SetSafeValue_AO falls back to. Bytes 3 and 4 are combined unsigned, as in
                    // GetPowerOn_AO.
                    if (io.module.ID == "7021A" || io.module.ID == "LC221" || io.module.ID == "tDA1P1R1" || io.module.ID == "LC223")
                        chIndex = 0;
                    p.cmd = String.Format("{0:X2} {1:X2} 00 {2:X2} 00 01",
                            io.netAddress, ModbusFunc, 0x60 + chIndex);
                    Byte[] modCmd = Protocol.ModbusStrToByte(p.cmd);
                    Byte[] buffer1 = new Byte[1024]; Int16 retLen4 = 0; Int16 err4 = 0;
                    resp = io.doModbusCmd(p, (Int16)modCmd.Length, modCmd, ref err4, buffer1, ref retLen4);
                    if (resp == EC.NO_ERROR)
                    {
                        if (fmt == 2)
                        {
                            lValue = buffer1[3] * 256 + buffer1[4];
                        }
                        else
                        {
                            fValue = buffer1[3] * 256 + buffer1[4];
                        }
                        p.responseTime = retLen4;
                        p.rec = Protocol.ModbusByteToStr(buffer1, err4);
                        resp = EC.NO_ERROR;
                    }
                    else
                    {
                        p.responseTime = retLen4;
                        p.rec = Protocol.ModbusByteToStr(buffer1, err4);
                    }
                }
                else
                {
                    // The table path sign-extends the register for both formats, so 0xFFFF gives
                    // -1.
                    UInt16 val16 = 0;
                    resp = ModFun.modReadInt(io, ref p, ModbusFunc, ModbusAddr, ref val16);
                    if (resp == EC.NO_ERROR)
                    {
                        if (fmt == 2)
                        {
                            lValue = (Int16)val16;
                        }
                        else
                        {
                            fValue = (Int16)val16;
                        }
                    }
                }
                // Engineer descriptions here use fValue.ToString() with the current culture,
                // whereas the text path above formats with Var.provider.
                string strValue = string.Empty;
                switch (fmt)
                {
                    case 0:
                        io.module.aoPattern[chIndex].fSafeValue = fValue;
                        io.module.aoPattern[chIndex].hSafeValue = 0;
                        strValue = Var.formatString[fmt] + "," + fValue.ToString();
                        break;
                    case 1:
                        io.module.aoPattern[chIndex].fSafeValue = fValue;
                        io.module.aoPattern[chIndex].hSafeValue = 0;
                        strValue = Var.formatString[fmt] + "," + fValue.ToString();
                        break;
                    case 2:
                        io.module.aoPattern[chIndex].fSafeValue = 0;
                        io.module.aoPattern[chIndex].hSafeValue = lValue;
                        strValue = Var.formatString[fmt] + "," + (lValue & 0xFFFF).ToString("X") + "h";
                        break;
                }
                io.UpdateDescr(ref io, p.cmdName, strValue);
                // force write output value back and compare once
                if (io.hasFinishFirstUpdate == false)
                {
                    // SetSafeValue_AO also takes its Modbus path here, writing fValue when fmt is
                    // 0 and lValue cast to Int16 otherwise.
                    CmdDebug p1 = new CmdDebug("SET");
                    p1.needUpdateSetCmd = true;
                    SetSafeValue_AO(io, ref p1, fmt, chIndex, (Int16)lValue, fValue);
                    p1.needUpdateSetCmd = false;
                }
            }
            return resp;
        }
        public static Int16 SetAOTypeSlew(CIO io, ref CmdDebug p, Int16 chIndex, Byte tt, Byte slw)
        {
            Int16 resp = 0;
            Int16 retLen = 0;
            Int16 err = 0;
            p.cmdType = 11;
            // On the text path, type and slew are sent together under RANGE_SLEW. On Modbus they
            // are written as two separate operations.
            p.cmdName = Var.CHStr(chIndex) + "RANGE_SLEW";
            // Offline modules with AO channels record tt in io.useAOTypeCode for the channel
            // before anything is sent, whatever the later result.
            if (io.module.aoCh > 0 && io.isOffline == true)
            {
                io.useAOTypeCode[chIndex] = tt;
            }
            if (io.useProtocol < 1)
            {
                string cmds = string.Empty;
                string outp = string.Empty;
                if (io.module.moduleType == -1)
                {
                    // tt of 48 or more is written as two hex digits and smaller values as one;
                    // chIndex is written in decimal and slw as one hex digit. For example,
                    // netAddress 1, channel 0, tt 0x30 and slw 2 give '$0190302', while tt 5 gives
                    // '$019052'.
                    if (tt >= 48)
                        cmds = String.Format("${0:X2}9{1}{2:X2}{3:X1}", io.netAddress, chIndex, tt & 0xff, slw & 0xFF);
                    else
                        cmds = String.Format("${0:X2}9{1}{2:X1}{3:X1}", io.netAddress, chIndex, tt & 0xff, slw & 0xFF);
                }
                p.cmd = cmds;
                // Offline, the command is stored as CHn_SET_RANGE_SLEW, with its lead character as
                // a hex code and the text after the address as the body. GetAOTypeSlew reads this
                // entry back offline.
                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                    Int32 SetCmdIndex = -1;
                    string cmds2 = string.Empty;
                    string SetCmdName = string.Empty;
                    cmds2 = cmds.Substring(3);
                    SetCmdName = String.Format("CH{0}_SET_RANGE_SLEW", chIndex);
                    io.SetCmd(ref SetCmdIndex, string.Format("{0:X2}", Convert.ToByte(cmds[0])), SetCmdName, cmds2, ref outp);
                    if (SetCmdIndex < 0)
                    {
                        resp = 15;
                    }
                    else
                    {
                        resp = EC.NO_ERROR;
                    }
                }
                if (io.isOffline == false)
                {
                    resp = io.doDCONCmd(p, ref err, p.cmd, ref outp, ref retLen);
                }
                if (resp == EC.NO_ERROR)
                {
                    p.responseTime = retLen;
                    p.rec = outp;
                    if (outp.Substring(0, 1) == "!")
                    {
                        return EC.NO_ERROR;
                    }
                    else
                        return 12;
                }
                else
                    return resp;
            }
            else
            {
                // The Modbus path writes tt first and slw second, each with its own name, table
                // lookup and fallback. A chIndex below 0 is renamed to the plain AO_TYPE_CODE and
                // treated as channel 0.
                UInt16 ModbusFunc = 0x03;
                UInt16 ModbusAddr = 0x00;
                p.cmdType = 11; // for Configure
                if (chIndex < 0)
                {
                    p.cmdName = "AO_TYPE_CODE";
                    chIndex = 0;
                }
                else
                {
                    p.cmdName = Var.CHStr(chIndex) + "AO_TYPE_CODE";
                }
                if (!ModbusTable.GetModbus(io, ref p, ref ModbusFunc, ref ModbusAddr))
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                    // Because && binds tighter than ||, the 026 test excludes only Z2026, and the
                    // other IDs match on their own. These IDs write tt at register 256 plus the
                    // channel for 7024U and 7024UD, and at 0x1A0 plus the channel otherwise, so
                    // channel 3 gives 0x1A3.
                    if (io.module.ID == "LC221" || io.module.ID == "tDA1P1R1" || io.module.ID.IndexOf("026") >= 0 && io.module.ID != "Z2026" || io.module.ID == "ZT-2024" || io.module.ID == "7024U" || io.module.ID == "7024UD" || io.module.ID == "XV310")
                    {
                        ModbusFunc = 0x03;
                        if (io.module.ID == "7024U" || io.module.ID == "7024UD")
                        {
                            ModbusAddr = (UInt16)(256 + chIndex);
                        }
                        else
                        {
                            ModbusAddr = (UInt16)(0x1A0 + chIndex);
                        }
                        resp = ModFun.modWriteInt(io, ref p, ModbusAddr, tt);
                    }
                    else
                    {
                        // Other IDs get a raw frame with function 0x46: address, 46, 08, 00,
                        // channel and tt. For example, netAddress 1, channel 0 and tt 0x30 give
                        // '01 46 08 00 00 30'.
                        ModbusFunc = 0x46;
                        p.cmd = String.Format("{0:X2} {1:X2} 08 00 {2:X2} {3:X2}",
                            io.netAddress, ModbusFunc, chIndex, tt & 0xFF);
                        Byte[] modCmd = Protocol.ModbusStrToByte(p.cmd);
                        Byte[] buffer1 = new Byte[1024]; Int16 retLen4 = 0; Int16 err4 = 0;
                        resp = io.doModbusCmd(p, (Int16)modCmd.Length, modCmd, ref err4, buffer1, ref retLen4);
                        if (resp == EC.NO_ERROR)
                        {
                            p.responseTime = retLen4;
                            p.rec = Protocol.ModbusByteToStr(buffer1, err4);
                            resp = EC.NO_ERROR;
                        }
                        else
                        {
                            p.responseTime = retLen4;
                            p.rec = Protocol.ModbusByteToStr(buffer1, err4);
                        }
                    }
                }
                else if (ModbusFunc == 0x46)
                {
                    // When the table itself returns 0x46, the same raw frame is built with the
                    // looked-up function code.
                    p.cmd = String.Format("{0:X2} {1:X2} 08 00 {2:X2} {3:X2}",
                        io.netAddress, ModbusFunc, chIndex, tt & 0xFF);
                    Byte[] modCmd = Protocol.ModbusStrToByte(p.cmd);
                    Byte[] buffer1 = new Byte[1024]; Int16 retLen4 = 0; Int16 err4 = 0;
                    resp = io.doModbusCmd(p, (Int16)modCmd.Length, modCmd, ref err4, buffer1, ref retLen4);
                    if (resp == EC.NO_ERROR)
                    {
                        p.responseTime = retLen4;
                        p.rec = Protocol.ModbusByteToStr(buffer1, err4);
                        resp = EC.NO_ERROR;
                    }
                    else
                    {
                        p.responseTime = retLen4;
                        p.rec = Protocol.ModbusByteToStr(buffer1, err4);
                    }
                }
                else
                {
                    // Any other looked-up function writes tt to the looked-up register.
                    resp = ModFun.modWriteInt(io, ref p, ModbusAddr, tt);
                }
                // resp from the first write is replaced by the slw write below, so the return
                // value reflects only the second step.
                p.cmdType = 11; // for Configure
                if (chIndex < 0)
                {
                    p.cmdName = "AO_SLEW_RATE";
                    chIndex = 0;
                }
                else
                {
                    p.cmdName = Var.CHStr(chIndex) + "AO_SLEW_RATE";
                }
                // This lookup starts from whatever function and address the first step left in
                // ModbusFunc and ModbusAddr.
                if (!ModbusTable.GetModbus(io, ref p, ref ModbusFunc, ref ModbusAddr))
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                    if (io.module.ID == "LC221" || io.module.ID == "tDA1P1R1" || io.module.ID.IndexOf("026") >= 0 && io.module.ID != "Z2026" || io.module.ID == "ZT-2024" || io.module.ID == "7024U" || io.module.ID == "7024UD" || io.module.ID == "XV310")
                    {
                        ModbusFunc = 3;
                        // Fallback IDs write slw at 0x120 plus the channel, so channel 1 goes to
                        // 0x121.
                        ModbusAddr = (UInt16)(0x120 + chIndex);
                        resp = ModFun.modWriteInt(io, ref p, ModbusAddr, slw);
                    }
                    else
                    {
                        ModbusFunc = 0x46;
                        // Two-channel modules include the channel in the 0x46 frame: netAddress 1,
                        // channel 1 and slw 2 give '01 46 34 01 02'. Other modules send only the
                        // address, the function, 34 and slw.
                        if (io.module.aoCh == 2)
                            p.cmd = String.Format("{0:X2} {1:X2} 34 {2:X2} {3:X2}",
                                io.netAddress, ModbusFunc, chIndex, slw & 0xFF);
                        else
                            p.cmd = String.Format("{0:X2} {1:X2} 34 {2:X2}",
                                io.netAddress, ModbusFunc, slw & 0xFF);
                        Byte[] modCmd = Protocol.ModbusStrToByte(p.cmd);
                        Byte[] buffer1 = new Byte[1024]; Int16 retLen4 = 0; Int16 err4 = 0;
                        resp = io.doModbusCmd(p, (Int16)modCmd.Length, modCmd, ref err4, buffer1, ref retLen4);
                        if (resp == EC.NO_ERROR)
                        {
                            p.responseTime = retLen4;
                            p.rec = Protocol.ModbusByteToStr(buffer1, err4);
                            resp = EC.NO_ERROR;
                        }
                        else
                        {
                            p.responseTime = retLen4;
                            p.rec = Protocol.ModbusByteToStr(buffer1, err4);
                        }
                    }
                }
                else if (ModbusFunc == 0x46)
                {
                    if (io.module.aoCh == 2)
                        p.cmd = String.Format("{0:X2} {1:X2} 34 {2:X2} {3:X2}",
                            io.netAddress, ModbusFunc, chIndex, slw & 0xFF);
                    else
                        p.cmd = String.Format("{0:X2} {1:X2} 34 {2:X2}",
                            io.netAddress, ModbusFunc, slw & 0xFF);
                    Byte[] modCmd = Protocol.ModbusStrToByte(p.cmd);
                    Byte[] buffer1 = new Byte[1024]; Int16 retLen4 = 0; Int16 err4 = 0;
                    resp = io.doModbusCmd(p, (Int16)modCmd.Length, modCmd, ref err4, buffer1, ref retLen4);
                    if (resp == EC.NO_ERROR)
                    {
                        p.responseTime = retLen4;
                        p.rec = Protocol.ModbusByteToStr(buffer1, err4);
                        resp = EC.NO_ERROR;
                    }
                    else
                    {
                        p.responseTime = retLen4;
                        p.rec = Protocol.ModbusByteToStr(buffer1, err4);
                    }
                }
                else
                {
                    resp = ModFun.modWriteInt(io, ref p, ModbusAddr, slw);
                }
                return resp;
            }
        }
        public static Int16 GetAOTypeSlew(CIO io, ref CmdDebug p, Int16 chIndex, ref Byte tt, ref Byte slw)
        {
            Int16 resp = 0;
            Int16 retLen = 0;
            Int16 err = 0;
            string OutpString = string.Empty;
            string SetCmd = string.Empty;
            p.cmdType = 10; // for Configure
            // The text path reads type and slew with one command under RANGE_SLEW; the Modbus path
            // reads them with two.
            p.cmdName = Var.CHStr(chIndex) + "RANGE_SLEW";
            if (io.useProtocol < 1)
            {
                string cmds = string.Empty;
                string outp = string.Empty;
                if (io.module.moduleType == -1)
                {
                    // moduleType -1 reads with a 9 and the channel digit. Slot modules use the
                    // slot and channel form ending in B.
                    cmds = String.Format("${0:X2}9{1:X1}", io.netAddress, chIndex);
                }
                else
                {
                    cmds = String.Format("${0:X2}S{1:X1}C{2:X1}B", io.netAddress, io.slotLocate, chIndex);
                }
                p.cmd = cmds;
                // Offline, the CHn_SET_RANGE_SLEW entry written by SetAOTypeSlew is turned into a
                // reply. The lead character comes from the two hex digits before the last
                // character. The body is taken from index 4: three characters for 87026P and two
                // otherwise.
                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                    Int32 SetCmdIndex = -1;
                    SetCmd = String.Format("CH{0}_SET_RANGE_SLEW", chIndex);
                    OutpString = io.GetCmd(SetCmd, ref SetCmdIndex);
                    if (OutpString == string.Empty || SetCmdIndex < 0)
                    {
                        resp = 15;
                    }
                    else
                    {
                        string addrs = Convert.ToChar(Convert.ToByte(OutpString.Substring(OutpString.Length - 3, 2), 16)).ToString();
                        string cmds1 = string.Empty;
                        if (io.module.ID == "87026P")
                        {
                            cmds1 = OutpString.Substring(4, 3);
                        }
                        else
                        {
                            cmds1 = OutpString.Substring(4, 2);
                        }
                        outp = String.Format("{0}{1:X2}{2}", addrs, io.netAddress, cmds1);
                        resp = EC.NO_ERROR;
                    }
                }
                if (io.isOffline == false)
                {
                    resp = io.doDCONCmd(p, ref err, p.cmd, ref outp, ref retLen);
                }
                if (resp == EC.NO_ERROR)
                {
                    p.responseTime = retLen;
                    p.rec = outp;
                    if (outp[0] == '!')
                    {
                        // 87026P replies carry a two-digit type and one slew digit, and other IDs
                        // one digit each. For 87026P a reply '!01302' gives tt 0x30 and slw 2.
                        if (io.module.ID == "87026P")
                        {
                            tt = Convert.ToByte(outp.Substring(3, 2), 16);
                            slw = Convert.ToByte(outp.Substring(5, 1), 16);
                        }
                        else
                        {
                            tt = Convert.ToByte(outp.Substring(3, 1), 16);
                            slw = Convert.ToByte(outp.Substring(4, 1), 16);
                        }
                        // With an offline list, the entry is rebuilt from the reply after the
                        // address: '249' is the X2 text of '$' followed by the 9 command.
                        // aoPattern and the descriptions are refreshed as well.
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            Int32 SetCmdIndex = -1;
                            string SetCmd2;
                            SetCmd = string.Empty;
                            SetCmd = String.Format("CH{0}_SET_RANGE_SLEW", chIndex);
                            OutpString = io.GetCmd(SetCmd, ref SetCmdIndex);
                            string SetCmd3 = outp.Substring(3);
                            OutpString = "249" + chIndex.ToString() + SetCmd3 + "21F";
                            io.UpdateCmd(ref SetCmdIndex, SetCmd, OutpString);
                            SetCmd2 = string.Empty;
                            io.module.aoPattern[chIndex].TypeCode = tt;
                            io.module.aoPattern[chIndex].SlewRate = slw;
                            // tt % 48 + 48 maps a value and that value plus 48 to the same
                            // description, so tt 2 and tt 0x32 (50) both use gsRangeCode[50].
                            io.module.aoPattern[chIndex].TypeDesc = Var.gsRangeCode[tt % 48 + 48];
                            // tt % 48 below 2 selects the gsSlewRate_Current table, and anything
                            // else selects gsSlewRate_Voltage. Either table is indexed directly by
                            // slw.
                            if (tt % 48 < 2)
                            {
                                SetCmd2 = String.Format("[{0:X2}h]{1}, [{2:X2}h]{3}", tt, Var.gsRangeCode[tt % 48 + 48], slw, Var.gsSlewRate_Current[slw]);
                                io.module.aoPattern[chIndex].SlewDesc = Var.gsSlewRate_Current[slw];
                            }
                            else
                            {
                                SetCmd2 = String.Format("[{0:X2}h]{1}, [{2:X2}h]{3}", tt, Var.gsRangeCode[tt % 48 + 48], slw, Var.gsSlewRate_Voltage[slw]);
                                io.module.aoPattern[chIndex].SlewDesc = Var.gsSlewRate_Voltage[slw];
                            }
                            io.UpdateDescr(ref io, SetCmd, SetCmd2);
                        }
                        resp = EC.NO_ERROR;
                    }
                    else
                    {
                        resp = 12;
                    }
                }
            }
            else
            {
                // The Modbus path reads tt and then slw, each with its own name, lookup and
                // fallback, using the same registers and frames as SetAOTypeSlew.
                UInt16 ModbusFunc = 0x03;
                UInt16 ModbusAddr = 0x00;
                string outp = string.Empty;
                p.cmdType = 10; // for Configure
                if (chIndex < 0)
                {
                    p.cmdName = "AO_TYPE_CODE";
                    chIndex = 0;
                }
                else
                {
                    p.cmdName = Var.CHStr(chIndex) + "AO_TYPE_CODE";
                }
                if (!ModbusTable.GetModbus(io, ref p, ref ModbusFunc, ref ModbusAddr))
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                    // The fallback IDs and registers are the ones SetAOTypeSlew writes: 256 plus
                    // the channel for 7024U and 7024UD, and 0x1A0 plus the channel otherwise. The
                    // register value is truncated to a byte for tt.
                    if (io.module.ID == "LC221" || io.module.ID == "tDA1P1R1" || io.module.ID.IndexOf("026") >= 0 && io.module.ID != "Z2026" || io.module.ID == "ZT-2024" || io.module.ID == "7024U" || io.module.ID == "7024UD" || io.module.ID == "XV310")
                    {
                        ModbusFunc = 0x03;
                        if (io.module.ID == "7024U" || io.module.ID == "7024UD")
                        {
                            ModbusAddr = (UInt16)(256 + chIndex);
                        }
                        else
                        {
                            ModbusAddr = (UInt16)(0x1A0 + chIndex);
                        }
                        UInt16 val16 = 0;
                        resp = ModFun.modReadInt(io, ref p, ModbusFunc, ModbusAddr, ref val16);
                        if (resp == EC.NO_ERROR)
                        {
                            tt = (Byte)val16;
                        }
                    }
                    else
                    {
                        if (chIndex < 0)
                        {
                            chIndex = 0;
                        }
                        ModbusFunc = 0x46;
                        // Other IDs send a 0x46 frame with 07 00 and the channel, and tt is taken
                        // from reply byte 3.
                        p.cmd = String.Format("{0:X2} {1:X2} 07 00 {2:X2}",
                        io.netAddress, ModbusFunc, chIndex);
                        Byte[] modCmd = Protocol.ModbusStrToByte(p.cmd);
                        Byte[] buffer1 = new Byte[1024]; Int16 retLen4 = 0; Int16 err4 = 0;
                        resp = io.doModbusCmd(p, (Int16)modCmd.Length, modCmd, ref err4, buffer1, ref retLen4);
                        if (resp == EC.NO_ERROR)
                        {
                            tt = buffer1[3];
                            p.responseTime = retLen4;
                            p.rec = Protocol.ModbusByteToStr(buffer1, err4);
                            resp = EC.NO_ERROR;
                        }
                        else
                        {
                            p.responseTime = retLen4;
                            p.rec = Protocol.ModbusByteToStr(buffer1, err4);
                        }
                    }
                }
                else if (ModbusFunc == 0x46)
                {
                    if (chIndex < 0)
                    {
                        chIndex = 0;
                    }
                    ModbusFunc = 0x46;
                    p.cmd = String.Format("{0:X2} {1:X2} 07 00 {2:X2}",
                    io.netAddress, ModbusFunc, chIndex);
                    Byte[] modCmd = Protocol.ModbusStrToByte(p.cmd);
                    Byte[] buffer1 = new Byte[1024]; Int16 retLen4 = 0; Int16 err4 = 0;
                    resp = io.doModbusCmd(p, (Int16)modCmd.Length, modCmd, ref err4, buffer1, ref retLen4);
                    if (resp == EC.NO_ERROR)
                    {
                        tt = buffer1[3];
                        p.responseTime = retLen4;
                        p.rec = Protocol.ModbusByteToStr(buffer1, err4);
                        resp = EC.NO_ERROR;
                    }
                    else
                    {
                        p.responseTime = retLen4;
                        p.rec = Protocol.ModbusByteToStr(buffer1, err4);
                    }
                }
                else
                {
                    UInt16 val16 = 0;
                    resp = ModFun.modReadInt(io, ref p, ModbusFunc, ModbusAddr, ref val16);
                    if (resp == EC.NO_ERROR)
                    {
                        tt = (Byte)val16;
                    }
                }
                // A tt of 15 is described as DI Input. Every other value uses the same gsRangeCode
                // index rule as the text path.
                if (tt == 15)
                {
                    outp = String.Format("[{0:X2}h]{1}", tt, "DI Input");
                }
                else
                {
                    outp = String.Format("[{0:X2}h]{1}", tt, Var.gsRangeCode[tt % 48 + 48]);
                }
                io.module.aoPattern[chIndex].TypeCode = tt;
                io.module.aoPattern[chIndex].SlewRate = slw;
                io.module.aoPattern[chIndex].TypeDesc = Var.gsRangeCode[tt % 48 + 48];
                io.UpdateDescr(ref io, p.cmdName, outp);
                p.cmdType = 10; // for Configure
                if (chIndex < 0)
                {
                    p.cmdName = "AO_SLEW_RATE";
                    chIndex = 0;
                }
                else
                {
                    p.cmdName = Var.CHStr(chIndex) + "AO_SLEW_RATE";
                }
                // The slw lookup starts from the function and address left behind by the tt step.
                if (!ModbusTable.GetModbus(io, ref p, ref ModbusFunc, ref ModbusAddr))
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                    if (io.module.ID == "LC221" || io.module.ID == "tDA1P1R1" || io.module.ID.IndexOf("026") >= 0 && io.module.ID != "Z2026" || io.module.ID == "ZT-2024" || io.module.ID == "7024U" || io.module.ID == "7024UD" || io.module.ID == "XV310")
                    {
                        ModbusFunc = 0x03;
                        // Fallback IDs read slw from 0x120 plus the channel.
                        ModbusAddr = (UInt16)(0x120 + chIndex);
                        UInt16 val16 = 0;
                        resp = ModFun.modReadInt(io, ref p, ModbusFunc, ModbusAddr, ref val16);
                        if (resp == EC.NO_ERROR)
                        {
                            slw = (Byte)val16;
                        }
                    }
                    else
                    {
                        if (chIndex < 0)
                        {
                            chIndex = 0;
                        }
                        ModbusFunc = 0x46;
                        // The 0x46 read frame carries 33, plus the channel for two-channel modules
                        // only, and slw is reply byte 3. A failed exchange here returns 13 instead
                        // of the transport code.
                        if (io.module.aoCh == 2)
                            p.cmd = String.Format("{0:X2} {1:X2} 33 {2:X2}",
                                io.netAddress, ModbusFunc, chIndex);
                        else
                            p.cmd = String.Format("{0:X2} {1:X2} 33",
                                io.netAddress, ModbusFunc);
                        Byte[] modCmd = Protocol.ModbusStrToByte(p.cmd);
                        Byte[] buffer1 = new Byte[1024]; Int16 retLen4 = 0; Int16 err4 = 0;
                        resp = io.doModbusCmd(p, (Int16)modCmd.Length, modCmd, ref err4, buffer1, ref retLen4);
                        if (resp == EC.NO_ERROR)
                        {
                            slw = buffer1[3];
                            p.responseTime = retLen4;
                            p.rec = Protocol.ModbusByteToStr(buffer1, err4);
                            resp = EC.NO_ERROR;
                        }
                        else
                        {
                            p.responseTime = retLen4;
                            p.rec = Protocol.ModbusByteToStr(buffer1, err4);
                            resp = 13;
                        }
                    }
                }
                else if (ModbusFunc == 0x46)
                {
                    if (chIndex < 0)
                    {
                        chIndex = 0;
                    }
                    ModbusFunc = 0x46;
                    if (io.module.aoCh == 2)
                        p.cmd = String.Format("{0:X2} {1:X2} 33 {2:X2}",
                            io.netAddress, ModbusFunc, chIndex);
                    else
                        p.cmd = String.Format("{0:X2} {1:X2} 33",
                            io.netAddress, ModbusFunc);
                    Byte[] modCmd = Protocol.ModbusStrToByte(p.cmd);
                    Byte[] buffer1 = new Byte[1024]; Int16 retLen4 = 0; Int16 err4 = 0;
                    resp = io.doModbusCmd(p, (Int16)modCmd.Length, modCmd, ref err4, buffer1, ref retLen4);
                    if (resp == EC.NO_ERROR)
                    {
                        slw = buffer1[3];
                        p.responseTime = retLen4;
                        p.rec = Protocol.ModbusByteToStr(buffer1, err4);
                        resp = EC.NO_ERROR;
                    }
                    else
                    {
                        p.responseTime = retLen4;
                        p.rec = Protocol.ModbusByteToStr(buffer1, err4);
                        resp = 13;
                    }
                }
                else
                {
                    UInt16 val16 = 0;
                    resp = ModFun.modReadInt(io, ref p, ModbusFunc, ModbusAddr, ref val16);
                    if (resp == EC.NO_ERROR)
                    {
                        slw = (Byte)val16;
                    }
                }
                // The description shows slw with the table chosen by tt, as on the text path.
                // SlewDesc is set only when tt is not 15.
                if (tt == 15)
                {
                    outp = String.Format("[{0:X2}h]{1}", slw, "DI Input");
                }
                else if (tt % 48 < 2)
                {
                    outp = String.Format("[{0:X2}h]{1}", slw, Var.gsSlewRate_Current[slw]);
                    io.module.aoPattern[chIndex].SlewDesc = Var.gsSlewRate_Current[slw];
                }
                else
                {
                    outp = String.Format("[{0:X2}h]{1}", slw, Var.gsSlewRate_Voltage[slw]);
                    io.module.aoPattern[chIndex].SlewDesc = Var.gsSlewRate_Voltage[slw];
                }
                io.UpdateDescr(ref io, p.cmdName, outp);
                // force write output value back and compare once
                if (io.hasFinishFirstUpdate == false)
                {
                    CmdDebug p1 = new CmdDebug("SET");
                    p1.needUpdateSetCmd = true;
                    // The write-back sends both tt and slw through SetAOTypeSlew's Modbus path in
                    // one call.
                    SetAOTypeSlew(io, ref p1, chIndex, tt, slw);
                    p1.needUpdateSetCmd = false;
                }
            }
            return resp;
        }
        public static Int16 GetPowerTrainOutput(CIO io, ref CmdDebug p, Int32 chIndex, ref Int16 fanID, ref Int16 direct, ref Int16 speed, ref Int16 light)
        {
            Int16 resp = 0;
            // This method uses only Modbus helpers, whatever io.useProtocol is. Its name,
            // Var.CHStr plus PTO, is the one SetPowerTrainOutput uses too.
            p.cmdType = 10; // for Configure
            p.cmdName = Var.CHStr(chIndex) + "PTO";
            UInt16 ModbusFunc = 0x03;
            UInt16 ModbusAddr = 0x00;
            // dirString and lightString turn the decoded direction and light values into text for
            // the description.
            string[] dirString = { "Forward", "Backward" };
            string[] lightString = { "Off", "On" };
            string outp = string.Empty;
            if (!ModbusTable.GetModbus(io, ref p, ref ModbusFunc, ref ModbusAddr))
            {
                UInt16 Val16 = 0;
                Byte[] inpBits = new Byte[16];
                resp = ModFun.modReadInt(io, ref p, ModbusFunc, ModbusAddr, ref Val16);
                if (resp == EC.NO_ERROR)
                {
                    // The register is spread over the 16 entries of inpBits. fanID weighs
                    // inpBits[0] to [3] as 8, 4, 2 and 1, direct is inpBits[4], speed weighs
                    // inpBits[5] to [7] as 1, 2 and 4, and light is inpBits[8]. For example,
                    // inpBits[0..3] of 1, 0, 1, 0 give fanID 10.
                    Utility.toBinary(Val16, 16, inpBits);
                    fanID = (Int16)(inpBits[3] + inpBits[2] * 2 + inpBits[1] * 4 + inpBits[0] * 8);
                    direct = (Int16)inpBits[4];
                    speed = (Int16)(inpBits[5] + inpBits[6] * 2 + inpBits[7] * 4);
                    light = (Int16)inpBits[8];
                    outp = String.Format("Fan ID {0}, Direction {1}, Speed {2}, Light {3}",
                            fanID, dirString[direct], speed, lightString[light]);
                    io.UpdateDescr(ref io, p.cmdName, outp);
                    // force write output value back and compare once
                    if (io.hasFinishFirstUpdate == false)
                    {
                        CmdDebug p1 = new CmdDebug("SET");
                        p1.needUpdateSetCmd = true;
                        // The decoded values are written back once through SetPowerTrainOutput,
                        // which packs them into a single register again.
                        SetPowerTrainOutput(io, ref p1, chIndex, fanID, direct, speed, light);
                        p1.needUpdateSetCmd = false;
                    }
                }
            }
            return resp;
        }
        public static Int16 SetPowerTrainOutput(CIO io, ref CmdDebug p, Int32 chIndex, Int16 fanID, Int16 direct, Int16 speed, Int16 light)
        {
            Int16 resp = 0;
            p.cmdType = 11; // for Configure
            p.cmdName = Var.CHStr(chIndex) + "PTO";
            UInt16 ModbusFunc = 0x00;
            UInt16 ModbusAddr = 0x00;
            // The lookup's result is not checked, so the write goes to whatever address GetModbus
            // leaves, starting from 0.
            ModbusTable.GetModbus(io, ref p, ref ModbusFunc, ref ModbusAddr);
            Byte[] outBits = new Byte[16];
            Byte[] destBits = new Byte[16];
            // toBinary fills destBits from the low 4 bits of fanID, and these are copied into
            // outBits[0] to [3] in reverse order. direct and light contribute only their lowest
            // bit.
            Utility.toBinary((UInt16)fanID, 4, destBits);
            outBits[0] = destBits[3];
            outBits[1] = destBits[2];
            outBits[2] = destBits[1];
            outBits[3] = destBits[0];
            outBits[4] = (Byte)(direct & 0x01);
            // speed reuses destBits for its low 3 bits, which are copied in order into outBits[5]
            // to [7].
            Utility.toBinary((UInt16)speed, 3, destBits);
            outBits[5] = destBits[0];
            outBits[6] = destBits[1];
            outBits[7] = destBits[2];
            outBits[8] = (Byte)(light & 0x01);
            UInt16 Val16 = 0;
            // Bit jj of Val16 is outBits[jj], so only bits 0 to 8 are used. For example, with only
            // outBits[4] and outBits[8] set, Val16 is 16 + 256 = 272.
            for (int jj = 0; jj < 9; jj++)
            {
                Val16 += (UInt16)(outBits[jj] << jj);
            }
            resp = ModFun.modWriteInt(io, ref p, ModbusAddr, (Int16)Val16);
            return resp;
        }
        /// <summary>
        /// Zero Offset Calibration of the output channel.
        /// </summary>
        public static Int16 SetAOZeroCalibration(CIO io, ref CmdDebug p, Int16 chIndex)
        {
            Int16 resp = 0;
            Int16 retLen = 0;
            Int16 err = 0;
            p.cmdType = 11; // for Configure
            // Only the text path sends anything. useProtocol 1 and 3 return 13, while 2 or an
            // unlisted value matches no case and returns the initial 0.
            p.cmdName = "AO_ENABLE_CALIBRATION";
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    string cmds = string.Empty;
                    string outp = string.Empty;
                    // chIndex -1 sends the 0 command with the address only, and any other index
                    // appends one hex digit. Slot modules keep an empty command.
                    if (io.module.moduleType == -1)
                    {
                        if (chIndex == -1)
                        {
                            cmds = String.Format("${0:X2}0", io.netAddress);
                        }
                        else
                        {
                            cmds = String.Format("${0:X2}0{1:X1}", io.netAddress, chIndex);
                        }
                    }
                    p.cmd = cmds;
                    // no offline presentation
                    resp = io.doDCONCmd(p, ref err, cmds, ref outp, ref retLen);
                    // Only p.responseTime is filled; the reply is not copied into p.rec. A reply
                    // not starting with '!' gives 12. The span and trim methods below follow the
                    // same pattern.
                    if (resp == EC.NO_ERROR)
                    {
                        p.responseTime = retLen;
                        if (outp[0] == '!')
                        {
                            resp = EC.NO_ERROR;
                        }
                        else
                            resp = 12;
                    }
                    break;
                case 1:
                case 3:
                    resp = 13;
                    break;
            }
            return resp;
        }
        public static Int16 SetAOSpanCalibration(CIO io, ref CmdDebug p, Int16 chIndex, Int16 type)
        {
            Int16 resp = 0;
            Int16 retLen = 0;
            Int16 err = 0;
            p.cmdType = 11; // for Configure
            // type 0 selects the 1 command and any other type the 7 command. With a channel, the 7
            // command starts with '~' instead of '$'.
            p.cmdName = "AI_SPAN_CALIBRATION";
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    string cmds = string.Empty;
                    string outp = string.Empty;
                    if (io.module.moduleType == -1)
                    {
                        if (chIndex == -1)
                        {
                            if (type == 0)
                                cmds = String.Format("${0:X2}1", io.netAddress);
                            else
                                cmds = String.Format("${0:X2}7", io.netAddress);
                        }
                        else if (type == 0)
                        {
                            cmds = String.Format("${0:X2}1{1:X1}", io.netAddress, chIndex);
                        }
                        else
                            cmds = String.Format("~{0:X2}7{1:X1}", io.netAddress, chIndex);
                    }
                    p.cmd = cmds;
                    // no offline presentation
                    resp = io.doDCONCmd(p, ref err, cmds, ref outp, ref retLen);
                    if (resp == EC.NO_ERROR)
                    {
                        p.responseTime = retLen;
                        if (outp[0] == '!')
                        {
                            resp = EC.NO_ERROR;
                        }
                        else
                            resp = 12;
                    }
                    break;
                case 1:
                case 3:
                    resp = 13;
                    break;
            }
            return resp;
        }
        public static Int16 TrimAO(CIO io, ref CmdDebug p, Int16 chIndex, Int16 offset)
        {
            Int16 resp = 0;
            Int16 retLen = 0;
            Int16 err = 0;
            p.cmdType = 11; // for Configure
            p.cmdName = "AO_TRIM_CALIBRATION";
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    string cmds = string.Empty;
                    string outp = string.Empty;
                    if (io.module.moduleType == -1)
                    {
                        // The offset is sent as two hex digits of its low byte, so -1 becomes FF.
                        // netAddress 1, channel 0 and offset 5 give '$013005', and chIndex -1
                        // drops the channel digit.
                        if (chIndex == -1)
                        {
                            cmds = String.Format("${0:X2}3{1:X2}", io.netAddress, offset & 0xff);
                        }
                        else
                        {
                            cmds = String.Format("${0:X2}3{1:X1}{2:X2}", io.netAddress, chIndex, offset & 0xFF);
                        }
                    }
                    p.cmd = cmds;
                    // no offline presentation
                    resp = io.doDCONCmd(p, ref err, cmds, ref outp, ref retLen);
                    if (resp == EC.NO_ERROR)
                    {
                        p.responseTime = retLen;
                        if (outp[0] == '!')
                        {
                            resp = EC.NO_ERROR;
                        }
                        else
                            resp = 12;
                    }
                    break;
                case 1:
                case 3:
                    resp = 13;
                    break;
            }
            return resp;
        }
        public static Int16 RestoreAOConnectionAlarm(CIO io, ref CmdDebug p, Int16 chIndex)
        {
            Int16 resp = 0;
            Int16 retLen = 0;
            Int16 err = 0;
            // cmdType 20 is used, and the name is built from 'CH' plus the decimal index instead
            // of Var.CHStr.
            p.cmdType = 20;
            p.cmdName = "CH" + chIndex.ToString() + "_AO_CONNECTION_ALARM";
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    string cmds = string.Empty;
                    string outp = string.Empty;
                    if (io.module.moduleType == -1)
                    {
                        // The command is '@', the address, ROC and the channel as one hex digit.
                        // Slot modules keep an empty command.
                        cmds = String.Format("@{0:X2}ROC{1:X1}", io.netAddress, chIndex);
                    }
                    p.cmd = cmds;
                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        // Nothing to do here
                        resp = EC.NO_ERROR;
                    }
                    if (io.isOffline == false)
                    {
                        resp = io.doDCONCmd(p, ref err, p.cmd, ref outp, ref retLen);
                    }
                    if (resp == EC.NO_ERROR)
                    {
                        p.responseTime = retLen;
                        p.rec = outp;
                        if (outp[0] == '!')
                        {
                            resp = EC.NO_ERROR;
                        }
                        else
                            return 12;
                    }
                    break;
                case 1:
                case 2:
                case 3:
                    // Modbus defaults to function 5 at 0x120, and without a table entry the
                    // function is set to 0x0F. Only ModbusAddr reaches modWriteSingleCoil, which
                    // writes true to that coil.
                    UInt16 ModbusFunc = 5;
                    UInt16 ModbusAddr = 0x120;
                    if (!ModbusTable.GetModbus(io, ref p, ref ModbusFunc, ref ModbusAddr))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        ModbusFunc = 0x0F;
                        ModbusAddr = 0x120;
                    }
                    resp = ModFun.modWriteSingleCoil(io, ref p, ModbusAddr, true);
                    if (resp == EC.NO_ERROR)
                    {
                        resp = EC.NO_ERROR;
                    }
                    break;
                // Any other useProtocol returns 13 without sending.
                default:
                    resp = 13;
                    break;
            }
            return resp;
        }
        public static Int16 ReadAOConnectionAlarm(CIO io, ref CmdDebug p, ref UInt16 status, Byte[] alarmBits)
        {
            Int16 resp = 0;
            Int16 retLen = 0;
            Int16 err = 0;
            p.cmdType = -1;
            p.cmdName = "AO_CONNECTION_ALARM";
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    string cmds = string.Empty;
                    string outp = string.Empty;
                    if (io.module.moduleType == -1)
                    {
                        // '@', the address and RAO read the alarm state of all channels at once.
                        cmds = String.Format("@{0:X2}RAO", io.netAddress);
                    }
                    p.cmd = cmds;
                    if (io.isOffline == false)
                    {
                        resp = io.doDCONCmd(p, ref err, p.cmd, ref outp, ref retLen);
                    }
                    else
                    {
                        // Offline, '!AA00' stands in for a reply; its characters at indexes 3 and
                        // 4 are '00', so status becomes 0.
                        outp = "!AA00";
                        resp = EC.NO_ERROR;
                    }
                    if (resp == EC.NO_ERROR)
                    {
                        p.responseTime = retLen;
                        p.rec = outp;
                        if (outp[0] != '!')
                        {
                            return 12;
                        }
                        else
                        {
                            // The two hex digits after the address give the alarm byte, which
                            // Var.toBinary splits over io.module.aoCh bits.
                            status = Convert.ToUInt16(outp.Substring(3, 2), 16);
                            Var.toBinary(status, io.module.aoCh, alarmBits);
                            resp = EC.NO_ERROR;
                        }
                    }
                    break;
                case 1:
                case 2:
                case 3:
                    // Modbus defaults to function 2 at 0x120 and falls back to function 1 at the
                    // same address. Reading into a one-byte buffer means at most 8 channel bits
                    // reach status.
                    UInt16 ModbusFunc = 2;
                    UInt16 ModbusAddr = 0x120;
                    if (io.isOffline == true)
                    {
                        status = 0x00;
                        Var.toBinary(status, io.module.aoCh, alarmBits);
                        resp = EC.NO_ERROR;
                    }
                    else
                    {
                        if (!ModbusTable.GetModbus(io, ref p, ref ModbusFunc, ref ModbusAddr))
                        {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");
                            ModbusFunc = 0x01;
                            ModbusAddr = 0x120;
                        }
                        Byte[] b1 = new Byte[1];
                        resp = ModFun.modReadCoils(io, ref p, ModbusFunc, ModbusAddr, io.module.aoCh, 1, b1);
                        if (resp == EC.NO_ERROR)
                        {
                            status = (Byte)b1[0];
                            Var.toBinary(status, io.module.aoCh, alarmBits);
                            resp = EC.NO_ERROR;
                        }
                    }
                    break;
                default:
                    resp = 13;
                    break;
            }
            return resp;
        }
        public static Int16 Set_AO_OverProtectValue(CIO io, ref CmdDebug p, Int16 chIndex, Single value)
        {
            Int16 resp = 0;
            Int16 retLen = 0;
            Int16 err = 0;
            Int32 SetCmdIndex = -1;
            string SetCmd = string.Empty;
            string fns = string.Empty;
            string outp = string.Empty;
            p.cmdType = 11;
            // The name uses Var.CHStr, and the offline entry is stored under the same name.
            p.cmdName = Var.CHStr(chIndex) + "OVER_PROTECT_VALUE";
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    if (io.module.moduleType == -1)
                    {
                        // The value text comes from Float2Str with (3, 2), with '+' for
                        // non-negative values. The command is '@', address, HI, value, C, then the
                        // channel in decimal.
                        if (value >= 0)
                        {
                            fns = String.Format("+{0}", Utility.Float2Str(value, 3, 2));
                        }
                        else
                        {
                            fns = String.Format("{0}", Utility.Float2Str(value, 3, 2));
                        }
                        SetCmd = String.Format("@{0:X2}HI{1}C{2}", io.netAddress, fns, chIndex);
                    }
                    p.cmd = SetCmd;
                    // Offline, the command is stored with its '@' as a hex code and the text after
                    // the address as the body.
                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        SetCmdIndex = -1;
                        string cmds2 = string.Empty;
                        cmds2 = SetCmd.Substring(3);
                        string SetCmdName = Var.CHStr(chIndex) + "OVER_PROTECT_VALUE";
                        io.SetCmd(ref SetCmdIndex, string.Format("{0:X2}", Convert.ToByte(SetCmd[0])), SetCmdName, cmds2, ref outp);
                        if (SetCmdIndex < 0)
                        {
                            resp = 15;
                        }
                        else
                        {
                            resp = EC.NO_ERROR;
                        }
                    }
                    if (io.isOffline == false)
                    {
                        resp = io.doDCONCmd(p, ref err, p.cmd, ref outp, ref retLen);
                    }
                    if (resp == EC.NO_ERROR)
                    {
                        p.responseTime = retLen;
                        p.rec = outp;
                        if (outp[0] == '!')
                        {
                            return EC.NO_ERROR;
                        }
                        else
                            return 12;
                    }
                    // A transport error, or a 15 from the list, leaves the switch and is returned
                    // below.
                    break;
                case 1:
                case 2:
                case 3:
                    // On Modbus, the value times 1000 is written as an Int16 when the table has an
                    // entry, so 1.5 is sent as 1500.
                    UInt16 ModbusFunc = 6;
                    UInt16 ModbusAddr = 0x00;
                    if (!ModbusTable.GetModbus(io, ref p, ref ModbusFunc, ref ModbusAddr))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                    }
                    else
                    {
                        resp = ModFun.modWriteInt(io, ref p, ModbusAddr, (Int16)(value * 1000));
                    }
                    break;
                // Any other useProtocol returns 13.
                default:
                    resp = 13;
                    break;
            }
            return resp;
        }
        public static Int16 Get_AO_OverProtectValue(CIO io, ref CmdDebug p, Int16 chIndex, ref Single value)
        {
            Int16 resp = 0;
            Int16 retLen = 0;
            Int16 err = 0;
            Int32 SetCmdIndex = -1;
            string cmds = string.Empty;
            string cmds1 = string.Empty;
            string outp = string.Empty;
            string valueText = String.Empty;
            string SetGroupName = string.Empty;
            p.cmdType = 10; // for Configure
            p.cmdName = Var.CHStr(chIndex) + "OVER_PROTECT_VALUE";
            if (io.useProtocol < 1)
            {
                if (io.module.moduleType == -1)
                {
                    // The command is '@', the address, RHC and the channel in decimal. Slot
                    // modules keep an empty command.
                    cmds = String.Format("@{0:X2}RHC{1}", io.netAddress, chIndex);
                }
                p.cmd = cmds;
                // Offline, the reply is rebuilt from the CHn_OVER_PROTECT_VALUE entry. The lead
                // character comes from the two hex digits before the last character, followed by
                // the address and the seven characters starting at index 4.
                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                    SetCmdIndex = -1;
                    SetGroupName = "CH" + chIndex.ToString() + "_OVER_PROTECT_VALUE";
                    cmds1 = io.GetCmd(SetGroupName, ref SetCmdIndex);
                    if (cmds1 == String.Empty || SetCmdIndex < 0)
                    {
                        resp = 15;
                    }
                    else
                    {
                        string addrs = Convert.ToChar(Convert.ToByte(cmds1.Substring(cmds1.Length - 3, 2), 16)).ToString();
                        string cmds2 = cmds1.Substring(4, 7);
                        outp = String.Format("{0}{1:X2}{2}", addrs, io.netAddress, cmds2);
                        resp = EC.NO_ERROR;
                    }
                }
                if (io.isOffline == false)
                {
                    resp = io.doDCONCmd(p, ref err, cmds, ref outp, ref retLen);
                }
                if (resp == EC.NO_ERROR)
                {
                    p.responseTime = retLen;
                    p.rec = outp;
                    if (outp[0] != '!')
                    {
                        return 12;
                    }
                    else
                    {
                        // Everything after the '!' and the address is parsed as the value, using
                        // Var.provider.
                        value = Convert.ToSingle(outp.Substring(3), Var.provider);
                        // Two list updates follow. The first uses Var.CHStr's name and also
                        // refreshes the description with value.ToString(). The second uses 'CH'
                        // plus the decimal index and adds a C and channel suffix. If both names
                        // resolve to the same entry, the suffixed form is the one left.
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            SetCmdIndex = -1;
                            SetGroupName = Var.CHStr(chIndex) + "OVER_PROTECT_VALUE";
                            cmds1 = io.GetCmd(SetGroupName, ref SetCmdIndex);
                            string cmd2;
                            cmd2 = outp.Substring(3);
                            cmds1 = "40HI" + cmd2 + "21F";
                            io.UpdateCmd(ref SetCmdIndex, SetGroupName, cmds1);
                            valueText = value.ToString();
                            io.UpdateDescr(ref io, SetGroupName, valueText);
                        }
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            SetCmdIndex = -1;
                            SetGroupName = "CH" + chIndex.ToString() + "_OVER_PROTECT_VALUE";
                            cmds1 = io.GetCmd(SetGroupName, ref SetCmdIndex);
                            string cmd2;
                            cmd2 = outp.Substring(3);
                            cmds1 = "40HI" + cmd2 + "C" + chIndex.ToString() + "21F";
                            io.UpdateCmd(ref SetCmdIndex, SetGroupName, cmds1);
                        }
                        return EC.NO_ERROR;
                    }
                }
            }
            else
            {
                // The Modbus path reads even when the lookup fails, using function 0x03 and
                // address 0 unless GetModbus changed them.
                UInt16 ModbusFunc = 0x03;
                UInt16 ModbusAddr = 0x00;
                p.cmdType = 10; // for Configure
                p.cmdName = Var.CHStr(chIndex) + "OVER_PROTECT_VALUE";
                if (!ModbusTable.GetModbus(io, ref p, ref ModbusFunc, ref ModbusAddr))
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                }
                UInt16 val16 = 0;
                resp = ModFun.modReadInt(io, ref p, ModbusFunc, ModbusAddr, ref val16);
                if (resp == EC.NO_ERROR)
                {
                    // The register is sign-extended and divided by 1000, reversing
                    // Set_AO_OverProtectValue's scaling: 0xFE0C gives -500 and so -0.5. The
                    // description text uses the current culture.
                    value = (Int16)val16 / 1000f;
                    outp = value.ToString();
                    io.UpdateDescr(ref io, p.cmdName, outp);
                    resp = EC.NO_ERROR;
                    // force write output value back and compare once
                    if (io.hasFinishFirstUpdate == false)
                    {
                        CmdDebug p1 = new CmdDebug("SET");
                        p1.needUpdateSetCmd = true;
                        Set_AO_OverProtectValue(io, ref p1, chIndex, value);
                        p1.needUpdateSetCmd = false;
                    }
                }
            }
            return resp;
        }
    }
}
