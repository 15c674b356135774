// AOProtocol: AO output, type/slew rate, zero/span calibration and trim (AOCaliCtrl); brought in from AOProtocol.cs.
using System;
using System.Threading;
using System.IO.Ports;

namespace LANNOTRA
{
    public static partial class AOProtocol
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
            // The result is a small error code where 0 means success. Code 12 means the DCON reply
            // did not start with an accepted character. Code 13 means a host watchdog rejection or
            // any failed Modbus write. Code 15 means the offline command list refused the command.
            // Any other nonzero value comes straight from io.doDCONCmd.
            Int16 resp = 0;
            Int16 resTime = 0;
            Int16 recLen = 0;
            String fns = String.Empty;
            // Every branch fills in p as the debug record for this exchange: type and name first,
            // then the command text in p.cmd, and the reply and timing in p.rec and
            // p.responseTime.
            p.cmdType = 2;
            // A chIndex of -1 names the excitation output. Any other index is prefixed with
            // Var.CHStr(chIndex), so channel 1 gets a name like Var.CHStr(1) + "AO". The Modbus
            // branch below looks this name up in ModbusTable.
            if (chIndex == -1)
            {
                p.cmdName = "EXCITATION_AO";
            }
            else
            {
                p.cmdName = Var.CHStr(chIndex) + "AO";
            }
            // A useProtocol below 1 selects the DCON ASCII path, which builds a text command,
            // sends it and checks the first reply character. Any value of 1 or more goes to the
            // Modbus branch at the end of the method.
            if (io.useProtocol < 1)
            {
                string cmds = string.Empty;
                string outp = string.Empty;
                // Only the XN module type gets module-specific command formats chosen by ID and AO
                // channel count. Every other type uses the slot-addressed form built in the final
                // else.
                if (io.module.moduleType == (short)Var.ModuleType.XN)
                {
                    // Here the negative value is passed to Float2Str unchanged, with no "-"
                    // prefix. Any minus sign therefore comes from Float2Str itself, whereas most
                    // other branches prepend "-" and pass Math.Abs(fValue).
                    if (io.module.ID.Substring(0, 1) == "X") //WISE Series
                    {
                        if (fValue >= 0)
                        {
                            fns = String.Format("+{0}", Utility.Float2Str(fValue, 2, 3));
                        }
                        else
                        {
                            fns = String.Format("{0}", Utility.Float2Str(fValue, 2, 3));
                        }
                        // The address is written as two hex digits and the channel as one. For
                        // example, netAddress 1, channel 2 and fValue 5 give "#012+" followed by
                        // the text of Utility.Float2Str(5, 2, 3).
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
                        cmds = String.Format("${0:X2}7{1}", io.netAddress, fns);
                    }
                    else
                    {
                        // The remaining XN modules are chosen by their AO channel count and then
                        // by ID, and each combination fixes the sign handling, the Float2Str
                        // arguments and the hex width.
                        switch (io.module.aoCh)
                        {
                            case 3:
                                break;
                            case 4:
                                // For Z2024, all three formats only set fns, and a single shared
                                // command is built after the switch. fmt 0 formats with arguments
                                // 2 and 3, and fmt 1 with 3 and 2.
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
                                            // fmt 2 sends the raw code as hex with no sign, for
                                            // example lValue 0x01F4 gives "01F4" and -1 "FFFF".
                                            fns = String.Format("{0:X4}", lValue & 0xFFFF);
                                            break;
                                    }
                                    cmds = String.Format("#{0:X2}{1:X1}{2}", io.netAddress, chIndex, fns);
                                }
                                else if (io.module.ID.IndexOf("7024C") >= 0 || io.module.ID.IndexOf("7024U") >= 0)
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
                                            // The hex code is masked to 16 bits and padded to four
                                            // digits. For example, lValue 500 gives "01F4" and
                                            // lValue -1 gives "FFFF".
                                            cmds = String.Format("#{0:X2}{1:X1}{2:X4}", io.netAddress, chIndex, lValue & 0xFFFF);
                                            break;
                                    }
                                }
                                else if (io.module.ID == "7024UD" || io.module.ID == "97024")
                                {
                                    // This uses the same three formats as the branch above: a
                                    // signed engineering value with arguments 2,3 or 3,2, or a
                                    // four-digit hex code.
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
                                    // Any other four-channel XN module ignores fmt and lValue. It
                                    // always sends a signed engineering value with Float2Str
                                    // arguments 2 and 3.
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
                            // Modules with eight or two AO channels share one format table that is
                            // selected by fmt first and then by ID.
                            case 8:
                            case 2:
                                switch (fmt)
                                {
                                    case 0:
                                        // A "7028C" ID gets an explicit sign. Because this test
                                        // comes first, an ID such as "87028C" is also formatted
                                        // here for fmt 0.
                                        if (io.module.ID.IndexOf("7028C") >= 0)
                                        {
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
                                        else if (io.module.ID.IndexOf("022") >= 0)
                                        {
                                            // For IDs containing "022", and for exactly "87026",
                                            // no "+" or "-" prefix is added. Any sign comes from
                                            // Float2Str applied to the signed value.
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
                                        // fmt 1 uses Float2Str arguments 3 and 2 with an explicit
                                        // sign for every ID in this group, with no per-ID cases.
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
                                        // These IDs take a 12-bit code as three hex digits, so
                                        // lValue 0xABC gives "ABC" and 0x1ABC also gives "ABC".
                                        // The others take 16 bits as four digits.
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
                            case 1:
                                // 7021 commands contain no channel digit, only "#" plus the
                                // address and data. fmt 0 sends the value with no added sign
                                // prefix, and fmt 2 sends a 12-bit code as three hex digits.
                                if (io.module.ID.IndexOf("7021") >= 0)
                                {
                                    switch (fmt)
                                    {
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
                    // Non-XN modules are addressed by slot and channel as "#AASsCc" followed by
                    // the signed value. For example, netAddress 2, slotLocate 3, chIndex 1 and
                    // fValue 4.5 give "#02S3C1+" followed by Float2Str(4.5, 2, 3). fmt and lValue
                    // are not used here.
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
                // p.cmd is set before any sending, so the debug record holds the built command
                // even when the module is offline.
                p.cmd = cmds;
                // With an offline command list, and not for a remote8K module, only IDs containing
                // "7016" register the command through io.SetCmd. The key is the first character's
                // code as two hex digits ('$' gives "24"), and the payload is cmds minus its first
                // three characters, which are the lead character and the two-digit address. A
                // negative SetCmdIndex yields 15.
                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                    Int32 SetCmdIndex = -1;
                    string SetCmd = string.Empty;
                    string SetCmdName = string.Empty;
                    if (io.module.ID.IndexOf("7016") >= 0)
                    {
                        SetCmd = cmds.Substring(3);
                        SetCmdName = "EXCITATION_AO";
                        io.SetCmd(ref SetCmdIndex, string.Format("{0:X2}", Convert.ToByte(cmds[0])), SetCmdName, SetCmd, ref outp);
                        if (SetCmdIndex < 0)
                        {
                            resp = 15;
                        }
                        else
                        {
                            resp = 0;
                        }
                    }
                    else
                    {
                        // Other modules skip registration, and ">" is placed in outp so the reply
                        // check below treats the command as acknowledged when nothing is sent.
                        outp = ">";
                        resp = 0;
                    }
                }
                // Only an online module is actually sent the command. Its result replaces whatever
                // resp and outp the offline-list step produced.
                if (io.isOffline == false)
                {
                    resp = io.doDCONCmd(p, ref recLen, p.cmd, ref outp, ref resTime);
                }
                if (resp == 0)
                {
                    p.responseTime = resTime;
                    p.rec = outp;
                    // Both ">" and "!" count as answers here. A "!" while io.wdtTimeout is set is
                    // reported as a host watchdog event, unless io.quit is set, and returns 13.
                    // Any other first character returns 12.
                    if (outp.Substring(0, 1) == ">" || outp.Substring(0, 1) == "!")
                    {
                        if (outp.Substring(0, 1) == "!" && io.wdtTimeout == true)
                        {
                            if (io.quit == false)
                                EventCenter.OnIOConfigEvent(io, 1, "Host WDT Timeout", "Module Enter Safe Value,Clear WDT Status Before Output");
                            return 13;
                        }
                        else
                            return 0;
                    }
                    else
                        return 12;
                }
                else
                    return resp;
            }
            else//Modbus RTU/TCP
            {
                // GetModbus may replace the default function and address by looking up p.cmdName.
                // ModbusFunc is not used afterwards in this method, because every write goes
                // through ModFun.modWriteInt with the address only.
                UInt16 ModbusFunc = 0x06;
                UInt16 ModbusAddr = 0x00;
                if (!ModbusTable.GetModbus(io, ref p, ref ModbusFunc, ref ModbusAddr))
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                    if (io.module.ID.IndexOf("7016") >= 0)
                    {
                        // The 7016 excitation value goes to register 0x20 in thousandths. For
                        // example, fValue 2.5 is written as 2500.
                        ModbusAddr = 0x20;
                        resp = ModFun.modWriteInt(io, ref p, ModbusAddr, (Int16)(fValue * 1000));
                    }
                    else
                    {
                        // When the module also has AI channels, AO registers start at 32, so
                        // chIndex 1 writes register 33. Otherwise the register is chIndex itself.
                        if (io.module.aiCh > 0)
                        {
                            ModbusAddr = (UInt16)(32 + chIndex);
                        }
                        else
                        {
                            ModbusAddr = (UInt16)chIndex;
                        }
                        // In engineering format the float is cast to Int16, which truncates toward
                        // zero, so 4.7 is written as 4. Every fmt other than 0, including 1,
                        // writes lValue.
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
                    if (fmt == 0)//Engineer Format
                    {
                        resp = ModFun.modWriteInt(io, ref p, ModbusAddr, (Int16)fValue);
                    }
                    else //HEX
                    {
                        resp = ModFun.modWriteInt(io, ref p, ModbusAddr, (Int16)lValue);
                    }
                }
                // Any nonzero Modbus result is turned into 13 and the original code is discarded.
                // The watchdog event is raised only when io.wdtTimeout is set and io.quit is not.
                if (resp != 0)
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

        public static Int16 SetAOTypeSlew(CIO io, ref CmdDebug p, Int16 chIndex, Byte tt, Byte slw)
        {
            Int16 resp = 0;
            Int16 resTime = 0;
            Int16 recLen = 0;
            p.cmdType = CmdDebug.CT_SET;
            p.cmdName = Var.CHStr(chIndex) + "RANGE_SLEW";
            // Only in offline mode is the requested type code stored in io.useAOTypeCode for the
            // channel, so that later offline handling of the channel can use the new type. Online,
            // the array is not touched here.
            if (io.module.aoCh > 0 && io.isOffline == true)
            {
                io.useAOTypeCode[chIndex] = tt;
            }
            if (io.useProtocol < 1)
            {
                string cmds = string.Empty;
                string outp = string.Empty;
                if (io.module.moduleType == (short)Var.ModuleType.XN)
                {
                    // Type codes of 48 (0x30) and above are sent as two hex digits, and lower
                    // codes as one. chIndex is written in decimal. For example, address 1, chIndex
                    // 1, tt 0x32 and slw 0 give "$0191320", while tt 2 gives "$019120".
                    if (tt >= 48)
                        cmds = String.Format("${0:X2}9{1}{2:X2}{3:X1}", io.netAddress, chIndex, tt & 0xff, slw & 0xFF);
                    else
                        cmds = String.Format("${0:X2}9{1}{2:X1}{3:X1}", io.netAddress, chIndex, tt & 0xff, slw & 0xFF);
                }
                p.cmd = cmds;
                // The offline list stores this command under "CH{n}_SET_RANGE_SLEW". The payload
                // is the command minus its first three characters, and the key is the first
                // character's code in hex.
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
                        resp = 0;
                    }
                }
                if (io.isOffline == false)
                {
                    resp = io.doDCONCmd(p, ref recLen, p.cmd, ref outp, ref resTime);
                }
                if (resp == 0)
                {
                    p.responseTime = resTime;
                    p.rec = outp;
                    // Only "!" is accepted as success here; a ">" reply returns 12, unlike in
                    // Write_AO.
                    if (outp.Substring(0, 1) == "!")
                    {
                        return 0;
                    }
                    else
                        return 12;
                }
                else
                    return resp;
            }
            else
            {
                // The Modbus path performs two writes, the type code first and then the slew rate.
                // resp is overwritten by the second write, so the value returned is the slew-rate
                // result.
                UInt16 ModbusFunc = 0x03;
                UInt16 ModbusAddr = 0x00;
                p.cmdType = CmdDebug.CT_SET; // for Configure
                // A negative chIndex selects the module-wide command name and then addresses
                // channel 0.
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
                    // In C#, && binds tighter than ||, so the != "Z2026" test limits only the
                    // "026" substring test. The other IDs are exact matches.
                    if (io.module.ID == "LC221" || io.module.ID == "tDA1P1R1" || io.module.ID.IndexOf("026") >= 0 && io.module.ID != "Z2026" || io.module.ID == "ZT-2024" || io.module.ID == "7024U" || io.module.ID == "7024UD" || io.module.ID == "XV310")
                    {
                        ModbusFunc = 0x03;
                        if (io.module.ID == "7024U" || io.module.ID == "7024UD")
                        {
                            // 7024U and 7024UD keep type codes at register 256 plus the channel.
                            // The other listed IDs use 0x1A0 (416) plus the channel, so channel 2
                            // gives 258 or 418.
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
                        // Other modules get a function 0x46 frame written as hex text: address,
                        // function, "08 00", channel and type code. For example, address 1,
                        // channel 0 and tt 0x32 give "01 46 08 00 00 32". ModbusStrToByte turns
                        // this into bytes, and the reply is read into a 1024-byte buffer.
                        ModbusFunc = 0x46;
                        p.cmd = String.Format("{0:X2} {1:X2} 08 00 {2:X2} {3:X2}",
                            io.netAddress, ModbusFunc, chIndex, tt & 0xFF);
                        Byte[] modCmd = Protocol.ModbusStrToByte(p.cmd);
                        Byte[] modRec = new Byte[1024]; Int16 modResTime = 0; Int16 modRecLen = 0;
                        resp = io.doModbusCmd(p, (Int16)modCmd.Length, modCmd, ref modRecLen, modRec, ref modResTime);
                        if (resp == 0)
                        {
                            // The response time and the reply text are stored whether the exchange
                            // succeeded or failed, so p.rec also shows a failed reply.
                            p.responseTime = modResTime;
                            p.rec = Protocol.ModbusByteToStr(modRec, modRecLen);
                            resp = 0;
                        }
                        else
                        {
                            p.responseTime = modResTime;
                            p.rec = Protocol.ModbusByteToStr(modRec, modRecLen);
                        }
                    }
                }
                else if (ModbusFunc == 0x46)
                {
                    // This is the same 0x46 type-code frame, used when the lookup table itself
                    // names function 0x46.
                    p.cmd = String.Format("{0:X2} {1:X2} 08 00 {2:X2} {3:X2}",
                        io.netAddress, ModbusFunc, chIndex, tt & 0xFF);
                    Byte[] modCmd = Protocol.ModbusStrToByte(p.cmd);
                    Byte[] modRec = new Byte[1024]; Int16 modResTime = 0; Int16 modRecLen = 0;
                    resp = io.doModbusCmd(p, (Int16)modCmd.Length, modCmd, ref modRecLen, modRec, ref modResTime);
                    if (resp == 0)
                    {
                        p.responseTime = modResTime;
                        p.rec = Protocol.ModbusByteToStr(modRec, modRecLen);
                        resp = 0;
                    }
                    else
                    {
                        p.responseTime = modResTime;
                        p.rec = Protocol.ModbusByteToStr(modRec, modRecLen);
                    }
                }
                else
                {
                    // Any other function from the table writes the type code as a single register
                    // at the looked-up address.
                    resp = ModFun.modWriteInt(io, ref p, ModbusAddr, tt);
                }
                // The slew-rate lookup starts from the function and address left by the type-code
                // step, and GetModbus may replace them through its ref parameters.
                p.cmdType = CmdDebug.CT_SET; // for Configure
                if (chIndex < 0)
                {
                    p.cmdName = "AO_SLEW_RATE";
                    chIndex = 0;
                }
                else
                {
                    p.cmdName = Var.CHStr(chIndex) + "AO_SLEW_RATE";
                }
                if (!ModbusTable.GetModbus(io, ref p, ref ModbusFunc, ref ModbusAddr))
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                    if (io.module.ID == "LC221" || io.module.ID == "tDA1P1R1" || io.module.ID.IndexOf("026") >= 0 && io.module.ID != "Z2026" || io.module.ID == "ZT-2024" || io.module.ID == "7024U" || io.module.ID == "7024UD" || io.module.ID == "XV310")
                    {
                        ModbusFunc = 3;
                        // For the fallback IDs, slew rates are at 0x120 (288) plus the channel,
                        // including for 7024U and 7024UD.
                        ModbusAddr = (UInt16)(0x120 + chIndex);
                        resp = ModFun.modWriteInt(io, ref p, ModbusAddr, slw);
                    }
                    else
                    {
                        // Sub-function 34 carries the channel byte only for two-channel modules.
                        // For example, address 1, chIndex 1 and slw 3 give "01 46 34 01 03", while
                        // other modules get "01 46 34 03".
                        ModbusFunc = 0x46;
                        if (io.module.aoCh == 2)
                            p.cmd = String.Format("{0:X2} {1:X2} 34 {2:X2} {3:X2}",
                                io.netAddress, ModbusFunc, chIndex, slw & 0xFF);
                        else
                            p.cmd = String.Format("{0:X2} {1:X2} 34 {2:X2}",
                                io.netAddress, ModbusFunc, slw & 0xFF);
                        Byte[] modCmd = Protocol.ModbusStrToByte(p.cmd);
                        Byte[] modRec = new Byte[1024]; Int16 modResTime = 0; Int16 modRecLen = 0;
                        resp = io.doModbusCmd(p, (Int16)modCmd.Length, modCmd, ref modRecLen, modRec, ref modResTime);
                        if (resp == 0)
                        {
                            p.responseTime = modResTime;
                            p.rec = Protocol.ModbusByteToStr(modRec, modRecLen);
                            resp = 0;
                        }
                        else
                        {
                            p.responseTime = modResTime;
                            p.rec = Protocol.ModbusByteToStr(modRec, modRecLen);
                        }
                    }
                }
                else if (ModbusFunc == 0x46)
                {
                    // This is the same slew frame for the case where the table returns function
                    // 0x46.
                    if (io.module.aoCh == 2)
                        p.cmd = String.Format("{0:X2} {1:X2} 34 {2:X2} {3:X2}",
                            io.netAddress, ModbusFunc, chIndex, slw & 0xFF);
                    else
                        p.cmd = String.Format("{0:X2} {1:X2} 34 {2:X2}",
                            io.netAddress, ModbusFunc, slw & 0xFF);
                    Byte[] modCmd = Protocol.ModbusStrToByte(p.cmd);
                    Byte[] modRec = new Byte[1024]; Int16 modResTime = 0; Int16 modRecLen = 0;
                    resp = io.doModbusCmd(p, (Int16)modCmd.Length, modCmd, ref modRecLen, modRec, ref modResTime);
                    if (resp == 0)
                    {
                        p.responseTime = modResTime;
                        p.rec = Protocol.ModbusByteToStr(modRec, modRecLen);
                        resp = 0;
                    }
                    else
                    {
                        p.responseTime = modResTime;
                        p.rec = Protocol.ModbusByteToStr(modRec, modRecLen);
                    }
                }
                else
                {
                    // A plain register write of the slew rate at the address found by the table
                    // lookup.
                    resp = ModFun.modWriteInt(io, ref p, ModbusAddr, slw);
                }
                return resp;
            }
        }

        /// <summary>
        /// Zero Offset Calibration of the output channel.
        /// </summary>
        public static Int16 SetAOZeroCalibration(CIO io, ref CmdDebug p, Int16 chIndex)
        {
            Int16 resp = 0;
            Int16 resTime = 0;
            Int16 recLen = 0;
            p.cmdType = CmdDebug.CT_SET; // for Configure
            p.cmdName = "AO_ENABLE_CALIBRATION";
            // Protocols -1 and 0 send a DCON command. Protocols 1 and 3 return 13 without sending
            // anything. Any other protocol value leaves resp at 0 and sends nothing.
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    string cmds = string.Empty;
                    string outp = string.Empty;
                    if (io.module.moduleType == (short)Var.ModuleType.XN)
                    {
                        // chIndex -1 sends the module-wide "$AA0". Otherwise the channel is
                        // appended as one hex digit, so address 1 and channel 1 give "$0101".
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
                    resp = io.doDCONCmd(p, ref recLen, cmds, ref outp, ref resTime);
                    // Success needs both a zero transport result and a reply starting with '!'.
                    // Only the response time is recorded here; p.rec is left as it was.
                    if (resp == 0)
                    {
                        p.responseTime = resTime;
                        if (outp[0] == '!')
                        {
                            resp = 0;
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
            Int16 resTime = 0;
            Int16 recLen = 0;
            p.cmdType = CmdDebug.CT_SET; // for Configure
            p.cmdName = "AI_SPAN_CALIBRATION";
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    string cmds = string.Empty;
                    string outp = string.Empty;
                    if (io.module.moduleType == (short)Var.ModuleType.XN)
                    {
                        // Type 0 selects command "1" and any other type selects command "7". For a
                        // single channel with type nonzero, the lead character becomes "~" instead
                        // of "$". For example, address 0x0A, channel 2 and type 1 give "~0A72",
                        // while chIndex -1 gives "$0A7".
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
                    resp = io.doDCONCmd(p, ref recLen, cmds, ref outp, ref resTime);
                    // This uses the same rule as the zero calibration: a zero result with a
                    // leading '!' returns 0, and any other reply returns 12.
                    if (resp == 0)
                    {
                        p.responseTime = resTime;
                        if (outp[0] == '!')
                        {
                            resp = 0;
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
            Int16 resTime = 0;
            Int16 recLen = 0;
            p.cmdType = CmdDebug.CT_SET; // for Configure
            p.cmdName = "AO_TRIM_CALIBRATION";
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    string cmds = string.Empty;
                    string outp = string.Empty;
                    if (io.module.moduleType == (short)Var.ModuleType.XN)
                    {
                        if (chIndex == -1)
                        {
                            // Only the low byte of offset is sent, as two hex digits, so -2
                            // becomes "FE" and 5 becomes "05". For example, address 1 and offset
                            // -2 give "$013FE" for the whole module.
                            cmds = String.Format("${0:X2}3{1:X2}", io.netAddress, offset & 0xff);
                        }
                        else
                        {
                            // The per-channel trim puts one hex channel digit before the byte, so
                            // address 1, channel 0 and offset -2 give "$0130FE".
                            cmds = String.Format("${0:X2}3{1:X1}{2:X2}", io.netAddress, chIndex, offset & 0xFF);
                        }
                    }
                    p.cmd = cmds;
                    // no offline presentation
                    resp = io.doDCONCmd(p, ref recLen, cmds, ref outp, ref resTime);
                    // As in the other calibration commands, only a reply beginning with '!' counts
                    // as accepted; any other reply returns 12.
                    if (resp == 0)
                    {
                        p.responseTime = resTime;
                        if (outp[0] == '!')
                        {
                            resp = 0;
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
    }
}
