// AOProtocol: AO read-back (current and last output), type/slew read, power-on and safe values,
// wiring and connection alarms and over-protection value that AOCtrl uses. Built from their copies
// in AOProtocol.cs (070) and AOProtocol.cs (016), left out of the build, with their error codes and
// Modbus table look-ups written as the library names them.
using System;
using System.Threading;
using System.Collections.Generic;
using System.Text;

namespace LANNOTRA
{
    public static partial class AOProtocol
    {
        /// <summary>
        /// Reads the type code and slew rate, stores them in the module pattern, and updates the
        /// descriptions.
        /// </summary>
        public static short GetAOTypeSlew(CIO io, ref CmdDebug p,short chIndex, 
                                ref byte tt, ref byte slw) {
            // offset and responseTime are filled by the transport calls. result is what the caller
            // receives: 15 when an offline entry is missing, 12 when a DCON reply does not start
            // with '!', 13 when a function-70 slew read fails, or otherwise the transport's own
            // status.
            short offset = 0;
            short responseTime = 0;
            short result = 0;
            string sChValue = string.Empty;
            string sDescr = string.Empty;
            // Function 3 at address 0 are only starting values. GetModbus may overwrite both, and
            // every fallback branch below sets its own function and address before sending.
            ushort modFunc = 3;
            ushort modAddr = 0;
            string msg = string.Empty;

            // On the DCON path the caller's CmdDebug is filled in place. The Modbus path below
            // replaces p twice, so the caller ends up holding the debug record of the slew read
            // only.
            p.cmdType = CmdDebug.CT_GET;
            p.cmdName = Var.CHStr(chIndex)+"RANGE_SLEW";
            // A useProtocol below 1 selects the DCON text protocol. A value of 1 or more selects
            // Modbus.
            if (io.useProtocol < 1) {
                string cmd = string.Empty;
                string rec = string.Empty;
                if (io.module.moduleType == (short)Var.ModuleType.XN) {
                    // XN modules take "$AA9" plus one hex channel digit, so netAddress 0x01 and
                    // channel 2 give "$0192".
                    cmd = string.Format("${0:X2}9{1:X1}", io.netAddress, chIndex);
                } else {
                    // Modules in a slot use the slot form. netAddress 0x01, slot 3 and channel 2
                    // give "$01S3C2B".
                    cmd = string.Format("${0:X2}S{1:X1}C{2:X1}B",
                        io.netAddress, io.slotLocate, chIndex);
                }
                p.cmd = cmd;
                // In offline-list mode a reply is built from the stored range/slew entry, so the
                // parsing below can run without a device. When the device is online, doDCONCmd
                // later overwrites both rec and result.
                if (io.hasOfflineCmdList && !io.module.remote8K) {
                    int cmdOfflineStart = -1;
                    sChValue = string.Empty;
                    string sHead = string.Format("CH{0}_SET_RANGE_SLEW",chIndex);
                    sChValue = io.GetCmd(sHead, ref cmdOfflineStart);
                    // If the entry is empty or has no index, result becomes 15 and rec stays
                    // empty. The parse below is then skipped because result is not 0.
                    if (sChValue == string.Empty || cmdOfflineStart < 0) {
                        result = 15;
                    } else {
                        // The reply's lead character comes from the two hex digits that begin
                        // three characters before the end of the stored entry. Read_AO and
                        // Read_LastAO use the same rule.
                        string sChName = Convert.ToChar(Convert.ToByte(
                                            sChValue.Substring(
                                            sChValue.Length - 3, 2), 16)
                                            ).ToString();
                        string sValue = string.Empty;
                        // 87026P has a two-digit type code, so its slew digit follows at index 5
                        // instead of index 4.
                        if (io.module.ID == "87026P")
                            sValue = sChValue.Substring(4, 3);
                        else
                            sValue = sChValue.Substring(4, 2);
                        // The rebuilt reply is "<lead><AA><digits>", so the type and slew digits
                        // sit from index 3 on, just as in a live reply.
                        rec = string.Format("{0}{1:X2}{2}",
                                  sChName, io.netAddress, sValue);
                        result = 0;
                    }
                }
                // Online, the live reply replaces any rebuilt one and result becomes the transport
                // status. Offline, the rebuilt reply and its result are kept.
                if (!io.isOffline) {
                    result = io.doDCONCmd(p, ref offset, p.cmd, ref rec, ref
                                     responseTime);
                }
                // Only a zero result is parsed. Any other status is returned unchanged, without
                // touching tt or slw.
                if (result == 0) {
                    p.responseTime = responseTime;
                    p.rec = rec;
                    // Only a reply starting with '!' is parsed. Any other lead character makes the
                    // method return 12.
                    if (rec[0] == '!') {
                        if (io.module.ID == "87026P") {
                            // For 87026P the type takes two hex digits and the slew one, so
                            // "!01305" gives tt 0x30 and slw 5.
                            tt = Convert.ToByte(rec.Substring(3, 2), 16);
                            slw = Convert.ToByte(rec.Substring(5, 1), 16);
                        } else {
                            // Other modules use one hex digit each, so "!0132" gives tt 3 and slw
                            // 2.
                            tt = Convert.ToByte(rec.Substring(3, 1), 16);
                            slw = Convert.ToByte(rec.Substring(4, 1), 16);
                        }

                        // After a good reply in offline-list mode, the stored range/slew entry,
                        // the module pattern and the description are all refreshed from that
                        // reply.
                        if (io.hasOfflineCmdList && !io.module.remote8K) {
                            int cmdOfflineStart = -1;
                            sChValue = string.Empty;
                            string sHead = string.Format("CH{0}_SET_RANGE_SLEW",chIndex);
                            // GetCmd is called only to locate cmdOfflineStart. The text it returns
                            // is replaced on the next line by the reply's digits after "!AA".
                            sChValue = io.GetCmd(sHead, ref cmdOfflineStart);
                            sChValue = rec.Substring(3);
                            // The entry is rebuilt even if GetCmd found nothing. In that case
                            // cmdOfflineStart stays -1 when it is passed to UpdateCmd.
                            sChValue = "249"+chIndex+sChValue+"21F";
                            // UpdateCmd writes the rebuilt entry under sHead at the index held in
                            // cmdOfflineStart.
                            string sChDescr = io.UpdateCmd(ref cmdOfflineStart,sHead,sChValue);
                            sDescr = string.Empty;
                            // aoPattern is indexed by chIndex, so this branch needs a non-negative
                            // channel that lies within the pattern array.
                            io.module.aoPattern[chIndex].TypeCode = tt;
                            io.module.aoPattern[chIndex].SlewRate = slw;
                            // The range table is indexed at (tt % 0x30) + 0x30, so tt 2 and tt
                            // 0x32 both map to entry 0x32.
                            io.module.aoPattern[chIndex].TypeDesc =
                                Var.gsRangeCode[(tt % 0x30) + 0x30];
                            // Residues 0 and 1 select the current slew-rate table and every other
                            // residue selects the voltage table. slw must be a valid index into
                            // the chosen table.
                            if ((tt % 0x30) < 2) {
                                // The description has the form "[TTh]range, [SSh]slew". For
                                // example, tt 0x30 and slw 2 give "[30h]" with the current-range
                                // text, then "[02h]" with the current slew text.
                                sDescr = string.Format("[{0:X2}h]{1}, [{2:X2}h]{3}", tt,
                                            Var.gsRangeCode[tt % 0x30 + 0x30], slw, Var.gsSlewRate_Current[slw]);
                                io.module.aoPattern[chIndex].SlewDesc =
                                    Var.gsSlewRate_Current[slw];
                            } else {
                                sDescr = string.Format("[{0:X2}h]{1}, [{2:X2}h]{3}", tt,
                                            Var.gsRangeCode[tt % 0x30 + 0x30], slw, Var.gsSlewRate_Voltage[slw]);
                                io.module.aoPattern[chIndex].SlewDesc =
                                    Var.gsSlewRate_Voltage[slw];
                            }
                            // UpdateDescr attaches the description to the entry named sHead.
                            io.UpdateDescr(ref io, sHead, sDescr);
                        }
                        // A '!' reply always ends with 0, whether or not the offline entries were
                        // refreshed.
                        result = 0;
                    } else
                        result = 12;
                }
            } else {
                // chcodespm receives the 16-bit register from modReadInt. The byte casts below
                // keep only its low eight bits.
                ushort chcodespm = 0;
                // A fresh CmdDebug gives the type-code read its own debug record. Because p is
                // passed by ref, the caller's variable now refers to this new object.
                p = new CmdDebug("");
                p.cmdType = CmdDebug.CT_GET;
                // A negative chIndex reads the module-wide "AO_TYPE_CODE" name and then uses
                // channel 0 for registers and the pattern.
                if (chIndex < 0) {
                    p.cmdName = "AO_TYPE_CODE";
                    chIndex = 0;
                } else {
                    p.cmdName = Var.CHStr(chIndex) + "AO_TYPE_CODE";
                }

                // GetModbus looks up p.cmdName and fills modFunc and modAddr. A false return means
                // the module has no mapping, so the ID-based fallback below is used.
                if (!ModbusTable.GetModbus(io, ref p, ref modFunc, ref modAddr)) {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");

                    // Because && binds tighter than ||, the "026" test applies only when the ID is
                    // not "Z2026". The listed IDs read the type code from a holding register with
                    // function 3.
                    if (io.module.ID == "LC221" || io.module.ID == "tDA1P1R1" ||
                        io.module.ID.IndexOf("026") >= 0 && io.module.ID != "Z2026" ||
                        io.module.ID == "ZT-2024" || io.module.ID == "7024U"
                        || io.module.ID == "7024UD" || io.module.ID == "XV310") {
                        modFunc = 3;
                        if (io.module.ID == "7024U" || io.module.ID == "7024UD") {
                            // For 7024U and 7024UD the type register is 256 plus the channel, so
                            // channel 1 is 257. The other listed IDs use 416 plus the channel, so
                            // channel 1 is 417.
                            modAddr = (ushort)(256 + chIndex);
                        } else {
                            modAddr = (ushort)(416 + chIndex);
                        }
                        // modReadInt sends the read and puts the register value in chcodespm. tt
                        // changes only when the read succeeds.
                        result = ModFun.modReadInt(io, ref p, modFunc, modAddr, ref chcodespm);
                        if (result == 0) {
                            tt = (byte)chcodespm;
                        }
                    } else {
                        if (chIndex < 0)
                            chIndex = 0;
                        // Unlisted modules send a function-70 frame "AA 46 07 00 CC", because 70
                        // is 0x46. netAddress 0x01 and channel 2 give "01 46 07 00 02".
                        modFunc = 70;
                        p.cmd = string.Format("{0:X2} {1:X2} 07 00 {2:X2}",
                                io.netAddress, modFunc, chIndex);
                        // ModbusStrToByte turns the space-separated hex text into frame bytes.
                        // doModbusCmd fills the 1024-byte rec buffer and offset, and
                        // ModbusByteToStr uses both to render the reply for p.rec.
                        byte[] cmd = Protocol.ModbusStrToByte(p.cmd);
                        byte[] rec = new byte[1024];
                        result = io.doModbusCmd(p, (short)cmd.Length, cmd, ref offset,
                                            rec, ref responseTime);
                        // On success the reply and response time are recorded. On failure they are
                        // still recorded, but tt is left as the caller passed it.
                        if (result == 0) {
                            // The function-70 reply carries the type code in byte 3.
                            tt = rec[3];
                            p.responseTime = responseTime;
                            p.rec = Protocol.ModbusByteToStr(rec, offset);
                            result = 0;
                        } else {
                            p.responseTime = responseTime;
                            p.rec = Protocol.ModbusByteToStr(rec, offset);
                        }
                    }
                } else {
                    // When the table itself maps the command to function 70, the same function-70
                    // frame as the fallback is sent. Any other mapped function is read as one
                    // register at modAddr.
                    if (modFunc==70) {
                        if (chIndex < 0)
                            chIndex = 0;
                        modFunc = 70;
                        p.cmd = string.Format("{0:X2} {1:X2} 07 00 {2:X2}",
                                              io.netAddress, modFunc, chIndex);
                        byte[] cmd = Protocol.ModbusStrToByte(p.cmd);
                        byte[] rec = new byte[1024];
                        result = io.doModbusCmd(p, (short)cmd.Length, cmd, ref offset,
                                            rec, ref responseTime);
                        if (result == 0) {
                            tt = rec[3];
                            p.responseTime = responseTime;
                            p.rec = Protocol.ModbusByteToStr(rec, offset);
                            result = 0;
                        } else {
                            p.responseTime = responseTime;
                            p.rec = Protocol.ModbusByteToStr(rec, offset);
                        }
                    } else {
                        // The mapped register read fills chcodespm, and only a successful read
                        // updates tt.
                        result = ModFun.modReadInt(io, ref p,modFunc,
                                                 modAddr, ref chcodespm);
                        if (result == 0) {
                            tt = (byte)chcodespm;
                        }
                    }                    
                }
                // Type code 15 is labelled as a digital input instead of being looked up as a
                // range.
                if (tt == 15) {                    
                    sDescr = string.Format("[{0:X2}h]{1}", tt, "DI Input");
                } else {
                    // The type description uses the same (tt % 0x30) + 0x30 index into gsRangeCode
                    // as the DCON path.
                    if ((tt % 0x30) < 2)
                        sDescr = string.Format("[{0:X2}h]{1}", tt,
                                Var.gsRangeCode[tt % 0x30 + 0x30]);
                    else
                        sDescr = string.Format("[{0:X2}h]{1}", tt,
                                Var.gsRangeCode[tt % 0x30 + 0x30]);
                }
                // slw has not been read yet at this point, so this stores the caller's slw value.
                // The real one is read below.
                io.module.aoPattern[chIndex].TypeCode = tt;
                io.module.aoPattern[chIndex].SlewRate = slw;
                // TypeDesc is set even when tt is 15, from the same range-table index as any other
                // code.
                io.module.aoPattern[chIndex].TypeDesc = 
                    Var.gsRangeCode[(tt % 0x30) + 0x30];
                // This description is keyed by p.cmdName, which is "AO_TYPE_CODE" or its
                // channel-prefixed form, not by a "_SET_RANGE_SLEW" header.
                io.UpdateDescr(ref io, p.cmdName, sDescr);
                
                // A second fresh CmdDebug is used for the slew read. After return the caller's p
                // holds this one.
                p = new CmdDebug("");
                p.cmdType = CmdDebug.CT_GET;
                // A negative chIndex was already set to 0 above, so here the name always takes the
                // Var.CHStr form.
                if (chIndex <0) {
                    p.cmdName = "AO_SLEW_RATE";
                    chIndex = 0;
                } else {
                    p.cmdName = Var.CHStr(chIndex)+"AO_SLEW_RATE";
                }
                if (!ModbusTable.GetModbus(io, ref p, ref modFunc, ref modAddr)) {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                    if (io.module.ID == "LC221" || io.module.ID == "tDA1P1R1" ||
                    io.module.ID.IndexOf("026")>=0 && io.module.ID!="Z2026" ||
                    io.module.ID=="ZT-2024" || io.module.ID == "7024U"
                    || io.module.ID == "7024UD" || io.module.ID == "XV310") {
                        modFunc = 3;
                        // Every fallback ID, including 7024U and 7024UD, reads slew from register
                        // 288 plus the channel, so channel 3 is 291.
                        modAddr = (ushort)(288 + chIndex);
                        result = ModFun.modReadInt(io, ref p, modFunc, 
                                                        modAddr, ref chcodespm);
                        if (result == 0) {
                            slw = (byte)chcodespm;
                        }
                    } else {
                        if (chIndex <0)
                            chIndex = 0;
                        modFunc = 70;
                        // Two-channel modules add the channel byte to "AA 46 33". All others send
                        // the module-wide frame, so netAddress 0x01 gives "01 46 33".
                        if (io.module.aoCh == 2)
                            p.cmd = string.Format("{0:X2} {1:X2} 33 {2:X2}",
                                    io.netAddress, modFunc, chIndex);
                        else
                            p.cmd = string.Format("{0:X2} {1:X2} 33", 
                                   io.netAddress, modFunc);
                        byte[] cmd = Protocol.ModbusStrToByte(p.cmd);
                        byte[] rec = new byte[1024];
                        result = io.doModbusCmd(p, (short)cmd.Length, cmd, 
                                            ref offset,rec, ref responseTime);
                        if (result == 0) {
                            // The function-70 slew reply carries the slew code in byte 3, the same
                            // position as the type code.
                            slw = rec[3];
                            p.responseTime = responseTime;
                            p.rec = Protocol.ModbusByteToStr(rec, offset);
                            result = 0;
                        } else {
                            p.responseTime = responseTime;
                            p.rec = Protocol.ModbusByteToStr(rec, offset);
                            // A failed function-70 slew read is reported as status 13, not as the
                            // transport result.
                            result = 13;
                        }
                    }
                } else {
                    if (modFunc == 70) {
                        if (chIndex <0)
                            chIndex = 0;
                        modFunc = 70;
                        if (io.module.aoCh == 2)
                            p.cmd = string.Format("{0:X2} {1:X2} 33 {2:X2}",
                                    io.netAddress, modFunc, chIndex);
                        else
                            p.cmd = string.Format("{0:X2} {1:X2} 33", 
                                   io.netAddress, modFunc);
                        byte[] cmd = Protocol.ModbusStrToByte(p.cmd);
                        byte[] rec = new byte[1024];
                        result = io.doModbusCmd(p, (short)cmd.Length, cmd, 
                                            ref offset,rec, ref responseTime);
                        if (result == 0) {
                            slw = rec[3];
                            p.responseTime = responseTime;
                            p.rec = Protocol.ModbusByteToStr(rec, offset);
                            result = 0;
                        } else {
                            p.responseTime = responseTime;
                            p.rec = Protocol.ModbusByteToStr(rec, offset);
                            result = 13;
                        }
                    } else {
                        // The mapped slew register fills chcodespm, and only a successful read
                        // updates slw.
                        result = ModFun.modReadInt(io, ref p,modFunc,
                                                 modAddr, ref chcodespm);
                        if (result == 0) {
                            slw = (byte)chcodespm;
                        }
                    }                    
                }
                // For type code 15 the slew description reuses the digital-input label and leaves
                // SlewDesc unchanged.
                if (tt == 15) {
                    sDescr = string.Format("[{0:X2}h]{1}", slw, "DI Input");
                } else {
                    // The slew table follows the same rule as the DCON path: residues 0 and 1 of
                    // tt % 0x30 select the current table, and all others select the voltage table.
                    // slw must index it.
                    if ((tt % 0x30) < 2) {
                        sDescr = string.Format("[{0:X2}h]{1}",
                                    slw, Var.gsSlewRate_Current[slw]);
                        io.module.aoPattern[chIndex].SlewDesc =
                            Var.gsSlewRate_Current[slw];
                    } else {
                        sDescr = string.Format("[{0:X2}h]{1}",
                                    slw, Var.gsSlewRate_Voltage[slw]);
                        io.module.aoPattern[chIndex].SlewDesc =
                            Var.gsSlewRate_Voltage[slw];
                    }
                }
                // The slew description is attached under the slew command's name.
                io.UpdateDescr(ref io, p.cmdName, sDescr);
            }
            // On the Modbus path the returned status comes from the slew read only, because the
            // type-code status is overwritten by it.
            return result;
        }

        // [SET_AO_SAFE]
        public static short SetSafeValue_AO(CIO io, ref CmdDebug p, short fmt, 
                                         short chIndex, short hValue, float fValue) {
            // responseTime and offset are filled by the transport call. result starts at 0 and is
            // the value returned on every path.
            short offset = 0;
            short responseTime = 0;
            short result = 0;
            // A fresh CmdDebug replaces the caller's one, so earlier debug data in p is dropped.
            p = new CmdDebug("");
            p.cmdType = CmdDebug.CT_SET;
            // chIndex -1 is named as channel 0, "CH0_AO_SAFE". Any other value goes through
            // Var.CHStr.
            if (chIndex == -1) 
                p.cmdName = "CH0_AO_SAFE";
            else
                p.cmdName = Var.CHStr(chIndex) + "AO_SAFE";
            // DCON
            if (io.useProtocol < 1) {
                string cmd = string.Empty;
                string rec = string.Empty;
                // Only XN modules get a DCON command here. For every other module type cmd stays
                // empty.
                if (io.module.moduleType == (short)Var.ModuleType.XN) {
                    // One-channel modules send "~AA5", or "~AA50" for the listed IDs. Two-, four-
                    // and eight-channel modules add the channel digit. A three-channel module, or
                    // any other count, leaves cmd empty.
                    switch (io.module.aoCh) {
                        case 1:
                            if (io.module.ID == "LC221" ||
                                io.module.ID == "tDA1P1R1" ||
                                io.module.ID == "LC223")
                                cmd = string.Format("~{0:X2}50",io.netAddress);
                            else
                                cmd = string.Format("~{0:X2}5",io.netAddress);        
                            break;
                        case 2:
                        case 4:
                        case 8:  
                            // netAddress 0x02 and channel 3 give "~0253".
                            cmd = string.Format("~{0:X2}5{1:X1}", 
                                 io.netAddress,chIndex);
                            break;
                        case 3:
                            break;
                    }

                }
                p.cmd = cmd;

                // In offline-list mode the value is formatted twice. sChValue1 keeps the channel
                // digit where the branch adds one, and sChValue is the form used by the compare
                // entry.
                if (io.hasOfflineCmdList && !io.module.remote8K) {
                    int cmdOfflineStart = -1;
                    string sChHeader = string.Empty;
                    string sChValue = string.Empty;
                    string sChValue1 = string.Empty;
                    switch (io.module.aoCh) {
                        case 2:
                        case 4:
                        case 8:
                            switch (fmt) {
                                case 0:
                                    // IDs containing "22", and 87026, take Float2Str's text as it
                                    // is, with no '+'. Float2Str is called with (2, 3) for fmt 0.
                                    if (io.module.ID.IndexOf("22") >= 0 ||
                                        io.module.ID == "87026") {
                                        sChValue1 = string.Format
                                                ("{0:X1}{1}",chIndex,
                                                Utility.Float2Str(fValue, 2, 3));
                                    } else {
                                        // Other multi-channel modules put '+' before non-negative
                                        // values. A negative value keeps Float2Str's text
                                        // unchanged.
                                        if (fValue >= 0) {
                                            sChValue1 = string.Format
                                                ("{0:X1}+{1}", chIndex, 
                                                Utility.Float2Str(fValue, 2, 3));
                                        } else {
                                            sChValue1 = string.Format
                                                ("{0:X1}{1}", chIndex, 
                                                Utility.Float2Str(fValue, 2, 3));
                                        }
                                    }   
                                    break;
                                case 1:
                                    // fmt 1 calls Float2Str with (3, 2) and always inserts '+'.
                                    sChValue1 = string.Format
                                                ("{0:X1}+{1}", chIndex, 
                                                Utility.Float2Str(fValue, 3, 2));
                                    break;
                                case 2:
                                    // In the hex format, 87028C and IDs containing "22" store
                                    // three digits masked with 0xFFF, so hValue 0x1ABC becomes
                                    // "ABC". All others store four digits masked with 0xFFFF.
                                    if (io.module.ID == "87028C")
                                        sChValue1 = string.Format("{0:X1}{1:X3}",
                                                    chIndex,(hValue & 0xFFF));
                                    else {
                                        if(io.module.ID.IndexOf("22")>=0)
                                            sChValue1 = string.Format("{0:X1}{1:X3}",
                                                chIndex,(hValue & 0xFFF));
                                        else
                                            sChValue1 = string.Format("{0:X1}{1:X4}",
                                                chIndex,(hValue & 0xFFFF));
                                    }
                                    break;
                            }
                            // Dropping the first character removes the channel digit. For example,
                            // "3" followed by the value text becomes the value text alone.
                            sChValue = sChValue1.Substring(1);
                            break;
                        // One-channel modules choose their value text by ID. In fmt 0, a
                        // one-channel ID outside the listed ones leaves both strings empty.
                        case 1:
                            switch (fmt) {
                                case 0:
                                    // 7021 stores Float2Str's text with no channel digit and no
                                    // '+', so sChValue and sChValue1 are the same.
                                    if(io.module.ID == "7021") {
                                        sChValue1 = string.Format
                                                ("{0}", 
                                                Utility.Float2Str(fValue, 2, 3));
                                        sChValue = sChValue1;
                                        } else if(io.module.ID == "7021A") {
                                            if (fValue >= 0) {
                                                sChValue1 = string.Format
                                                    ("+{0}", 
                                                    Utility.Float2Str(fValue, 2, 3));
                                            } else {
                                                sChValue1 = string.Format
                                                    ("{0}", 
                                                    Utility.Float2Str(fValue, 2, 3));
                                            }
                                            sChValue = sChValue1;
                                        }else if (io.module.ID == "LC221" || 
                                          io.module.ID == "LC223" || 
                                          io.module.ID == "tDA1P1R1") {
                                        // LC221, LC223 and tDA1P1R1 add a channel digit and '+'.
                                        // sChValue then drops the digit but keeps the '+'.
                                        sChValue1 = string.Format
                                                ("{0:X1}+{1}", chIndex, 
                                                Utility.Float2Str(fValue, 2, 3));
                                        sChValue = sChValue1.Substring(1);
                                    }
                                    break;
                                case 1:
                                    if (io.module.ID == "LC221" || 
                                        io.module.ID == "LC223" || 
                                        io.module.ID == "tDA1P1R1") {
                                        sChValue1 = string.Format
                                                ("{0:X1}+{1}", chIndex, 
                                                Utility.Float2Str(fValue, 3, 2));
                                        sChValue = sChValue1.Substring(1);
                                    } else {
                                        // Other one-channel modules in fmt 1 store '+' and the
                                        // value with no channel digit, so both strings match.
                                        sChValue1 = string.Format
                                        ("+{0}", Utility.Float2Str(fValue, 3, 2));
                                        sChValue = sChValue1;
                                    }
                                    break;
                                case 2:
                                    if (io.module.ID == "LC221" || 
                                        io.module.ID == "LC223" || 
                                        io.module.ID == "tDA1P1R1") {
                                        sChValue1 = string.Format
                                                ("{0:X1}{1:X4}", chIndex, 
                                                (hValue & 0xFFFF));
                                        sChValue = sChValue1.Substring(1);
                                    } else {
                                        // Other one-channel modules store the raw value as three
                                        // hex digits, so 0x1ABC becomes "ABC".
                                        sChValue1 = string.Format
                                                ("{0:X3}", (hValue & 0xFFF));
                                        sChValue = sChValue1;
                                    }
                                    break;
                            }
                            break;
                        // A three-channel module leaves both strings empty, so the three entries
                        // below are recorded with empty value text.
                        case 3:
                            break;
                    }
                                        
                    // All three entries are recorded for every module. The compare entry uses the
                    // value without the channel digit, the EEPROM entry prefixes "6S", and the
                    // for-safe entry is written last so the description lands on it.
                    sChHeader = string.Format("CH{0}_COMPARE_AO_SAFE_VALUE",chIndex);                    
                    // SetCmd receives the lead character as two hex digits, because
                    // Convert.ToByte('#') formatted with X2 gives "23". cmdOfflineStart passes
                    // through all three calls by ref and ends as the index of the last one.
                    io.SetCmd(ref cmdOfflineStart, 
                          string.Format("{0:X2}", Convert.ToByte('#')),
                        sChHeader, sChValue, ref rec);
                    sChHeader = string.Format("CH{0}_AO_SAFE_VALUE_EEP",
                                                                    chIndex);
                    io.SetCmd(ref cmdOfflineStart,
                        string.Format("{0:X2}", Convert.ToByte('~')),
                            sChHeader, "6S" + sChValue1, ref rec);
                    sChHeader = string.Format("CH{0}_AO_FOR_SAFE",chIndex);
                    io.SetCmd(ref cmdOfflineStart,
                     string.Format("{0:X2}", Convert.ToByte('#')),
                        sChHeader, sChValue1, ref rec);
                    // The description is the format label, a comma and the value. fmt 0 and 1
                    // write fValue with Var.provider, and fmt 2 writes hValue in hex with no
                    // suffix, so 0x7FF gives "7FF".
                    string sDescr = string.Empty;
                    switch (fmt) {
                        case 0:
                            sDescr = Var.formatString[fmt] + "," +
                                fValue.ToString(Var.provider);
                            break;
                        case 1:
                            sDescr = Var.formatString[fmt] + ","
                                    + fValue.ToString(Var.provider);
                            break;
                        case 2:
                            sDescr = Var.formatString[fmt] + "," +
                                hValue.ToString("X");
                            break;
                    }
                    // The description goes into cmdDescList only when the last SetCmd produced a
                    // valid index.
                    if(cmdOfflineStart>=0)
                        io.cmdDescList[cmdOfflineStart] = sDescr;
                    // A '!' reply is preset so an offline set passes the reply check below.
                    // Online, doDCONCmd replaces it.
                    rec = "!01";
                    // A negative index from the last SetCmd gives 15, which the offline path then
                    // returns.
                    if (cmdOfflineStart < 0)
                        result = 15;
                    else
                        result = 0;
                }
                // Online, p.cmd is sent and both result and rec are taken from the transport,
                // replacing the offline values.
                if (!io.isOffline) {
                    result = io.doDCONCmd(p, ref offset, p.cmd, ref rec, ref
                                     responseTime);
                }
                // A zero status with a '!' reply returns 0, a zero status with any other reply
                // returns 12, and a non-zero status is returned as it is.
                if (result == 0) {
                    p.responseTime = responseTime;
                    p.rec = rec;
                    if (rec.Substring(0, 1) == "!") {
                        return 0;
                    } else
                        return 12;
                } else
                    return result;
            } else {
                // The Modbus path renames the command "AO_FOR_SAFE" so that GetModbus looks up the
                // for-safe mapping.
                if (chIndex==-1) 
                    p.cmdName = "CH0_AO_FOR_SAFE";
                else
                    p.cmdName = Var.CHStr(chIndex) + "AO_FOR_SAFE";
                // Function 6 is the default single-register write. GetModbus may replace it
                // together with modAddr.
                ushort modFunc = 06;
                ushort modAddr = 0;
                string msg = string.Empty;
                if (!ModbusTable.GetModbus(io, ref p, ref modFunc, ref modAddr)) {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                    if (io.module.ID.IndexOf("7016") >= 0) {
                        // The Modbus fallback writes register 0xC0 for 7016 and register 96 plus
                        // the channel (0x60 and up) for other modules.
                        p.cmd = string.Format("{0:X2} {1:X2} 00 C0 {2:X2} {3:X2}",
                                            io.netAddress,
                                            modFunc,
                                            ((short)(fValue * 1000)) / 256,
                                            ((short)(fValue * 1000)) % 256);
                    } else {
                        // In fmt 0 the fallback sends fValue truncated to ushort, so 12.7 becomes
                        // 12, or "00 0C". Other formats send hValue. For channel 2 the register is
                        // 96 + 2 = 0x62.
                        if (fmt == 0)
                            p.cmd = string.Format
                                ("{0:X2} {1:X2} 00 {2:X2} {3:X2} {4:X2}",
                                io.netAddress, modFunc, 
                                (96 + chIndex), ((ushort)fValue / 256),
                                ((ushort)fValue % 256));
                        else
                            p.cmd = string.Format
                                ("{0:X2} {1:X2} 00 {2:X2} {3:X2} {4:X2}",
                                io.netAddress, modFunc, 
                                (96 + chIndex), hValue / 256, hValue % 256);
                    }
                    // The frame text is converted to bytes and sent. doModbusCmd's status becomes
                    // the result, and the reply is recorded whether or not the write succeeded.
                    byte[] cmd = Protocol.ModbusStrToByte(p.cmd);
                    byte[] rec = new byte[1024];
                    result = io.doModbusCmd(p, (short)cmd.Length, cmd, ref offset,
                                        rec, ref responseTime);
                    if (result == 0) {
                        p.responseTime = responseTime;
                        p.rec = Protocol.ModbusByteToStr(rec, offset);
                        result = 0;
                    } else {
                        p.responseTime = responseTime;
                        p.rec = Protocol.ModbusByteToStr(rec, offset);
                    }
                } else {
                    // With a table mapping, modWriteInt receives modAddr and a short value: fValue
                    // truncated in fmt 0, or hValue in the other formats.
                    if (fmt == 0)
                        result = ModFun.modWriteInt(io, ref p, modAddr,(short) fValue);
                    else
                        result = ModFun.modWriteInt(io, ref p, modAddr, hValue);
                }
                return result;
            }
        }

        // [POWER ON]
        public static short SetPowerOn_AO(CIO io,
                                        ref CmdDebug p,
                                        short fmt,
                                        short chIndex,
                                        short hValue,
                                        float fValue) {
            // Unlike SetSafeValue_AO, this method does not replace p, so the caller's CmdDebug is
            // filled in place.
            short offset = 0;
            short responseTime = 0;
            short result = 0;
            p.cmdType = CmdDebug.CT_SET;
            // chIndex -1 is named as channel 0, "CH0_AO_POWER".
            if (chIndex == -1) 
                p.cmdName = "CH0_AO_POWER";
            else
                p.cmdName = Var.CHStr(chIndex) + "AO_POWER";
            // DCON
            if (io.useProtocol < 1) {
                string cmd = string.Empty;
                string rec = string.Empty;
                // XN modules build "$AA4"-style commands, and modules in a slot use the slot form
                // below.
                if (io.module.moduleType == (short)Var.ModuleType.XN) {
                    // 7016-family modules use "$AAS" with no channel or value field.
                    if (io.module.ID.IndexOf("7016") >= 0) {
                        cmd = string.Format("${0:X2}S", io.netAddress);
                    } else {
                        switch (io.module.aoCh) {
                            case 1:
                                // These one-channel IDs add the literal channel "0". Other
                                // one-channel modules send "$AA4" alone.
                                if(io.module.ID == "LC221" || io.module.ID == "LC223" ||
                                     io.module.ID == "tDA1P1R1")
                                    cmd = string.Format("${0:X2}40",io.netAddress);
                                else
                                    cmd = string.Format("${0:X2}4",io.netAddress);                                
                                break;
                            case 2:
                            case 4:
                            case 8:
                                // Multi-channel modules add the channel digit, so netAddress 0x05
                                // and channel 1 give "$0541".
                                cmd = string.Format("${0:X2}4{1:X1}",
                                                     io.netAddress, chIndex);
                                break;
                            case 3:
                                break;
                        }
                    }

                } else {
                    // Modules in a slot send "$AASsCc4". netAddress 0x01, slot 2 and channel 0
                    // give "$01S2C04".
                    cmd = string.Format("${0:X2}S{1:X1}C{2:X1}4",
                              io.netAddress, io.slotLocate, chIndex);
                }
                p.cmd = cmd;
                // In offline-list mode the power-on value is stored as list entries instead of
                // being read back from the module.
                if (io.hasOfflineCmdList && !io.module.remote8K) {
                    int cmdOfflineStart = -1;
                    string sChValue = string.Empty;
                    string sChValue1 = string.Empty;
                    string sHead = string.Empty;
                    // For 7016-family IDs the value is always formatted with Float2Str(fValue, 2,
                    // 3) and a sign rule, whatever fmt is.
                    if (io.module.ID.IndexOf("7016") >= 0) {
                        // sChValue1 always starts with the channel digit, and sChValue is the same
                        // text without it. Each list entry picks one of the two.
                        if (fValue >= 0) {
                            sChValue1 = string.Format
                                ("{0:X1}+{1}", chIndex, 
                                Utility.Float2Str(fValue, 2, 3));
                        } else {
                            sChValue1 = string.Format
                                ("{0:X1}{1}", chIndex, 
                                Utility.Float2Str(fValue, 2, 3));
                        }
                        sChValue = sChValue1.Substring(1);
                    }
                    else {
                        // Other modules follow the same per-format rules as SetSafeValue_AO. The
                        // channel digit is kept in sChValue1 and dropped in sChValue.
                        switch (io.module.aoCh) {
                            case 2:
                            case 4:
                            case 8:  
                                switch (fmt) {
                                    case 0:
                                        // IDs containing "22", and 87026, store Float2Str's text
                                        // with no '+'. Other multi-channel modules add '+' to
                                        // non-negative values.
                                        if (io.module.ID.IndexOf("22") >= 0 ||
                                            io.module.ID == "87026") {
                                            sChValue1 = string.Format
                                             ("{0:X1}{1}",chIndex,
                                             Utility.Float2Str(fValue, 2, 3));
                                        } else {
                                            if (fValue >= 0) {
                                                sChValue1 = string.Format
                                                    ("{0:X1}+{1}", chIndex, 
                                                    Utility.Float2Str(fValue, 2, 3));
                                            } else {
                                                sChValue1 = string.Format
                                                    ("{0:X1}{1}", chIndex, 
                                                    Utility.Float2Str(fValue, 2, 3));
                                            }
                                        }                                            
                                        break;
                                    case 1:
                                        // fmt 1 always adds '+'. A negative fValue then reaches
                                        // the module with both '+' and Float2Str's own sign, if
                                        // Float2Str writes one.
                                        sChValue1 = string.Format
                                            ("{0:X1}+{1}", chIndex, 
                                            Utility.Float2Str(fValue, 3, 2));
                                        break;
                                    case 2:
                                        if (io.module.ID == "87028C" ||
                                            io.module.ID == "87024C") {
                                            if (io.module.ID == "87028C") {
                                                sChValue1 = string.Format
                                                    ("{0:X1}{1:X3}", chIndex, 
                                                    (hValue & 0xFFF));
                                            } else {
                                                // 87024C uses a four-digit field but the 0xFFF mask,
                                                // so its top digit is always 0. For example, 0x1ABC
                                                // is stored as "0ABC".
                                                sChValue1 = string.Format
                                                    ("{0:X1}{1:X4}", chIndex, 
                                                    (hValue & 0xFFF));
                                            }                                            
                                        }
                                        else {
                                            if(io.module.ID.IndexOf("22")>=0) {
                                                sChValue1 = string.Format
                                                    ("{0:X1}{1:X3}", chIndex, 
                                                    (hValue & 0xFFF));
                                            }else {
                                                // Multi-channel modules outside these IDs store four
                                                // hex digits masked with 0xFFFF, so 0x1ABC stays
                                                // "1ABC".
                                                sChValue1 = string.Format
                                                    ("{0:X1}{1:X4}", chIndex, 
                                                    (hValue & 0xFFFF));
                                            }
                                        }
                                        break;
                                }
                                // sChValue is sChValue1 without its first character, which is the
                                // channel digit.
                                sChValue = sChValue1.Substring(1);
                                break;
                            // One-channel branches choose by ID. An unlisted one-channel ID in fmt
                            // 0 leaves both strings empty.
                            case 1:
                                switch (fmt) {
                                    case 0:
                                        // Power-on entries for 7021 have no channel digit, which
                                        // matches the read side, where 7021 strings are sliced two
                                        // characters shorter.
                                        if(io.module.ID == "7021") {
                                            sChValue1 = string.Format
                                                ("{0}",
                                                Utility.Float2Str(fValue, 2, 3));
                                            sChValue = sChValue1;
                                        } else if(io.module.ID == "7021A"){
                                            // 7021A adds '+' to non-negative values and keeps
                                            // Float2Str's text for negative ones, with no channel
                                            // digit.
                                            if (fValue >= 0) {
                                                sChValue1 = string.Format
                                                    ("+{0}", Utility.Float2Str(fValue, 2, 3));
                                            } else {
                                                sChValue1 = string.Format
                                                    ("{0}", 
                                                    Utility.Float2Str(fValue, 2, 3));
                                            }
                                            sChValue = sChValue1;
                                        }else if (io.module.ID == "LC221" ||
                                            io.module.ID == "LC223" ||
                                            io.module.ID == "tDA1P1R1") {
                                            // LC221, LC223 and tDA1P1R1 store the channel digit
                                            // and '+'. sChValue keeps the '+' but drops the digit.
                                            sChValue1 = string.Format
                                                ("{0:X1}+{1}", chIndex, 
                                                Utility.Float2Str(fValue, 2, 3));
                                            sChValue = sChValue1.Substring(1);
                                        }
                                        break;
                                    case 1:
                                        if (io.module.ID == "LC221" ||
                                            io.module.ID == "LC223" ||
                                            io.module.ID == "tDA1P1R1") {
                                            sChValue1 = string.Format
                                                ("{0:X1}+{1}", chIndex, 
                                                Utility.Float2Str(fValue, 3, 2));
                                            sChValue = sChValue1.Substring(1);
                                        } else {
                                            sChValue1 = string.Format
                                            ("+{0}", Utility.Float2Str(fValue, 3, 2));
                                            sChValue = sChValue1;
                                        }
                                        break;
                                    case 2:
                                        if (io.module.ID == "LC221" ||
                                            io.module.ID == "LC223" ||
                                            io.module.ID == "tDA1P1R1") {
                                            sChValue1 = string.Format
                                                ("{0:X1}{1:X4}", chIndex, 
                                                (hValue & 0xFFFF));
                                            sChValue = sChValue1.Substring(1);
                                        } else {
                                            // Other one-channel modules store the raw value as
                                            // three hex digits with no channel digit.
                                            sChValue1 = string.Format
                                                ("{0:X3}", (hValue & 0xFFF));
                                            sChValue = sChValue1;
                                        }
                                        break;
                                }
                                break;
                                
                            // A three-channel module leaves both strings empty.
                            case 3:
                                break;
                        }
                    }
                    // 87016 records nothing in the list. Its reply is preset to "!01", and
                    // cmdOfflineStart stays -1, so result becomes 15 below.
                    if (io.module.ID == "87016") {
                        sHead = "AO_POWER_ON_VALUE";
                        rec = "!01"; 
                    } else if (io.module.ID.IndexOf("7021") >= 0) {                        
                        // 7021-family IDs record only the for-power entry, from sChValue1. For
                        // 7021 and 7021A that text has no channel digit.
                        sHead = string.Format("CH{0}_AO_FOR_POWER",chIndex);
                        io.SetCmd(ref cmdOfflineStart, 
                             string.Format("{0:X2}", Convert.ToByte('#')),
                            sHead, sChValue1, ref rec);
                    }else {
                        // 7022, 87022 and 87026 get no compare entry. The IDs in the next test
                        // also get no EEPROM entry, so for them only the for-power entry exists.
                        if(io.module.ID!="7022" && io.module.ID!="87022" &&
                            io.module.ID!="87026") {
                            // The compare entry here stores sChValue1, including the channel
                            // digit, whereas SetSafeValue_AO stores sChValue in its compare entry.
                            sHead = string.Format("CH{0}_COMPARE_AO_POWER_VALUE",chIndex);
                            io.SetCmd(ref cmdOfflineStart,
                                string.Format("{0:X2}", Convert.ToByte('#')),
                                    sHead, sChValue1, ref rec);
                        }
                        if (io.module.ID != "7022" && io.module.ID != "87022" && 
                            io.module.ID != "87026" && io.module.ID != "7024" &&
                            io.module.ID != "7024R" && io.module.ID != "87024" &&
                            io.module.ID != "87024R" && io.module.ID != "FR2024") {
                            sHead = string.Format("CH{0}_AO_POWER_ON_VALUE_EEP",
                                                                        chIndex);
                            // The EEPROM entry is keyed on '~' and its body is "6P" plus the
                            // channel and value. Read_AO and Read_LastAO slice this body when
                            // offline.
                            io.SetCmd(ref cmdOfflineStart,
                                string.Format("{0:X2}", Convert.ToByte('~')),
                                    sHead, "6P" + sChValue1, ref rec);
                        }
                        // The for-power entry is recorded last, so cmdOfflineStart refers to it
                        // when the description is attached below.
                        sHead = string.Format("CH{0}_AO_FOR_POWER",chIndex);
                        io.SetCmd(ref cmdOfflineStart, 
                             string.Format("{0:X2}", Convert.ToByte('#')),
                            sHead, sChValue1, ref rec);                        
                    }
                    
                    // The description is built for every module, but it is stored only when an
                    // entry index exists.
                    string sDescr = string.Empty;
                    // The stored description is the format label and the value. The hex format has
                    // no "h" suffix here, unlike the one GetPowerOn_AO writes.
                    switch (fmt) {
                        case 0:
                            sDescr = Var.formatString[fmt] + "," +
                                    fValue.ToString(Var.provider);
                            break;
                        case 1:
                            sDescr = Var.formatString[fmt] + ","
                                    + fValue.ToString(Var.provider);
                            break;
                        case 2:
                            sDescr = Var.formatString[fmt] + "," +
                                    hValue.ToString("X");
                            break;
                    }
                    // The description goes to the index left by the last SetCmd.
                    if(cmdOfflineStart>=0)
                        io.cmdDescList[cmdOfflineStart] = sDescr;
                    // A '!' reply is preset so an offline set passes the reply check. When online,
                    // doDCONCmd replaces it.
                    rec = "!01";
                    // When no entry was recorded the result is 15. This includes 87016, which
                    // records nothing.
                    if (cmdOfflineStart < 0)
                        result = 15;
                    else
                        result = 0;
                }
                // Online, doDCONCmd sends the command and replaces both result and the preset
                // reply.
                if (!io.isOffline) {
                    result = io.doDCONCmd(p, ref offset, p.cmd, ref rec, ref
                                     responseTime);
                }
                // Success needs a zero status and a reply starting with '!'. Any other reply gives
                // 12, and a non-zero status is returned unchanged.
                if (result == 0) {
                    p.responseTime = responseTime;
                    p.rec = rec;
                    if (rec.Substring(0, 1) == "!") {
                        return 0;
                    } else
                        return 12;
                } else
                    return result;
            } else {
                // The Modbus path renames the command "AO_FOR_POWER" so GetModbus looks up the
                // for-power mapping.
                p.cmdType = CmdDebug.CT_SET;
                if (chIndex == -1)
                    p.cmdName = "CH0_AO_FOR_POWER";
                else
                    p.cmdName = Var.CHStr(chIndex) + "AO_FOR_POWER";
                // Function 6 is the default single-register write, and GetModbus may change both
                // function and address.
                ushort modFunc = 06;
                ushort modAddr = 0;
                string msg = string.Empty;
                if (!ModbusTable.GetModbus(io, ref p, ref modFunc, ref modAddr)) {
                    Document .TLog(io.module.ID, p.cmdName + " not supported");
                    if (io.module.ID.IndexOf("7016") >= 0) {
                        // The fallback is a raw function-6 frame to register 0xC0 carrying
                        // thousandths. For 2.5, the value 2500 is sent as high byte 09 and low
                        // byte C4.
                        p.cmd = string.Format("{0:X2} {1:X2} 00 C0 {2:X2} {3:X2}",
                                                io.netAddress, 
                                                modFunc,
                                                ((short)(fValue*1000))/256,
                                                ((short)(fValue*1000)) % 256);
                    } else {
                        if (fmt == 0) {
                            // Other modules write register 192 plus the channel, so channel 2 is
                            // 0xC2. A negative or fractional fValue is truncated by the ushort
                            // cast.
                            p.cmd = string.Format("{0:X2} {1:X2} 00 {2:X2} {3:X2} {4:X2}", 
                                            io.netAddress, 
                                            modFunc,
                                            (192 + chIndex), 
                                            ((ushort)fValue / 256),
                                            ((ushort)fValue % 256));
                        } else {
                            // Other formats send hValue split into a high and a low byte, so
                            // 0x07FF on channel 0 gives "00 C0 07 FF".
                            p.cmd = string.Format("{0:X2} {1:X2} 00 {2:X2} {3:X2} {4:X2}", 
                                            io.netAddress, 
                                            modFunc, 
                                            (192 + chIndex), 
                                            hValue / 256, hValue % 256);
                        }
                    }
                    // The status of the raw Modbus frame is returned, and the reply is rendered
                    // into p.rec whether or not it succeeded.
                    byte[] cmd = Protocol.ModbusStrToByte(p.cmd);
                    byte[] rec = new byte[1024];
                    result = io.doModbusCmd(p, (short)cmd.Length, cmd, 
                                        ref offset, rec, ref responseTime);
                    if (result == 0) {
                        p.responseTime = responseTime;
                        p.rec = Protocol.ModbusByteToStr(rec, offset);
                        result = 0;
                    } else {
                        p.responseTime = responseTime;
                        p.rec = Protocol.ModbusByteToStr(rec, offset);
                    }
                } else {
                    // With a table mapping, modWriteInt writes fValue truncated to short in fmt 0,
                    // or hValue in the other formats, to modAddr.
                    if (fmt == 0)
                        result = ModFun.modWriteInt(io, ref p, 
                                            modAddr, (short)fValue);
                    else
                        result = ModFun.modWriteInt(io, ref p, 
                                            modAddr, hValue);
                }
                return result;
            }
        }

        // [READ_AO]
        public static short Read_AO(CIO io, ref CmdDebug p, short chIndex, short fmt,
                            ref float fValue, ref int lValue) {
            //chIndex, fmt = 0 --> fValue fmt = 1 --> fValue, fmt = 2 --> lValue
            short offset = 0;
            short responseTime = 0;
            short result = 0;
            // The caller's CmdDebug is replaced with a fresh one, and cmdType is set to -1 rather
            // than CT_GET.
            p = new CmdDebug("");
            p.cmdType = -1;
            // A negative chIndex reads the module-wide "EXCITATION_AO" value.
            if (chIndex < 0)
                p.cmdName = "EXCITATION_AO";
            else
                p.cmdName = Var.CHStr(chIndex)+"AO";
            // DCON
            if (io.useProtocol < 1) {
                string cmd = string.Empty;
                string rec = string.Empty;
                // 7016-family modules read the excitation with "$AA6". The listed IDs and "X"
                // modules are excluded from this even though their IDs contain "7016".
                if (io.module.moduleType < 0) {
                    if (io.module.ID.IndexOf("7016") >= 0 &&
                        io.module.ID != "87026P" &&
                        io.module.ID != "Z2026" &&
                        io.module.ID != "ZT-2026" &&
                        io.module.ID.Substring(0, 1) != "X") {
                        // netAddress 0x01 gives "$016".
                        cmd = string.Format("${0:X2}6", io.netAddress);
                    } else if (io.module.aoCh == 1) {
                        if (io.module.ID == "LC221" ||
                            io.module.ID == "tDA1P1R1" ||
                            io.module.ID == "LC223") {
                            // These one-channel IDs need the literal channel "0" appended, as in
                            // Write_AO.
                            cmd = string.Format("${0:X2}80", io.netAddress);
                        } else {
                            cmd = string.Format("${0:X2}8", io.netAddress);
                        }
                    } else {
                        // Multi-channel modules add the channel digit, so netAddress 0x01 and
                        // channel 3 give "$0183".
                        cmd = string.Format("${0:X2}8{1:X1}", 
                            io.netAddress, chIndex);
                    }
                } else {
                    // Modules in a slot use "$AASsCc6", not the "$AA8" form.
                    cmd = string.Format("${0:X2}S{1:X1}C{2:X1}6", 
                        io.netAddress, io.slotLocate, chIndex);
                }
                p.cmd = cmd;
                // In offline-list mode a reply is rebuilt from stored entries. When online,
                // doDCONCmd replaces it.
                if (io.hasOfflineCmdList && !io.module.remote8K) {
                    int cmdOfflineStart = -1;
                    string sChValue = string.Empty;
                    if(io.module.ID.IndexOf("7016")>=0) {
                        // 7016-family IDs read back their stored excitation entry.
                        sChValue = io.GetCmd("EXCITATION_AO",
                                                      ref cmdOfflineStart);
                    } else {
                        // When offline, the reply is rebuilt from the channel's stored power-on
                        // EEPROM entry, because no live value exists. 7016 uses its excitation
                        // entry instead.
                        sChValue = io.GetCmd("CH" + chIndex + "_AO_POWER_ON_VALUE_EEP",
                                                        ref cmdOfflineStart);
                    }
                    
                    // A missing entry sets result to 15 and leaves rec empty, so parsing is
                    // skipped while the module is offline.
                    if (sChValue == string.Empty || cmdOfflineStart < 0) {
                        result = 15;
                    } else {
                        string sChName = string.Empty;
                        // The two hex digits just before the last character of a stored entry give
                        // the reply's lead character. An entry ending in "21" plus one more
                        // character yields '!'.
                        sChName =  Convert.ToChar(Convert.ToByte(
                                            sChValue.Substring(
                                            sChValue.Length - 3, 2), 16)
                                            ).ToString();
                        string sValue = string.Empty;
                        // The value slice starts at index 5 and also drops the trailing three
                        // characters of the stored entry. For 7016 it is a fixed seven characters
                        // from index 3.
                        if (io.module.ID.IndexOf("7016") >= 0)
                            sValue = sChValue.Substring(3, 7);
                        else
                            sValue = sChValue.Substring(5, sChValue.Length - 8);
                        // The rebuilt reply takes the live shape "!AAvalue", so the parsing below
                        // is the same online and offline.
                        rec = string.Format("{0}{1:X2}{2}",
                                                sChName, io.netAddress, sValue);
                        result = 0;
                    }
                }
                // Online, the live reply and its status replace anything rebuilt from the list.
                if (!io.isOffline) {
                    result = io.doDCONCmd(p, ref offset, p.cmd, ref rec, ref
                                     responseTime);
                }
                // Only a zero status is parsed. A non-'!' reply gives 12, and any other status is
                // returned unchanged.
                if (result == 0) {
                    p.responseTime = responseTime;
                    p.rec = rec;
                    if (rec[0] == '!') {
                        if (fmt == 2) {
                            // A hex reply needs at least one digit after "!AA". Shorter replies
                            // return status 4 so that Substring does not throw.
                            if (rec.Length < 5)
                                return 4;
                            // Convert.ToInt16 with base 16 gives the two's-complement value, so
                            // "FFFF" reads as -1. More than four hex digits throws.
                            lValue = Convert.ToInt16(rec.Substring(3), 16);
                        } else {
                            // A text reply needs at least four characters after "!AA" before it is
                            // parsed with Var.provider.
                            if (rec.Length < 7)
                                return 4;
                            fValue = Convert.ToSingle(rec.Substring(3), 
                                    Var.provider);
                        }
                        // On success fmt 2 fills only lValue and the other formats fill only
                        // fValue. The other output is left as the caller passed it.
                        result = 0;
                    } else
                        result = 12;
                }
            }
            else {
                // The defaults are function 3 at register 0x40, and GetModbus may replace both.
                ushort modFunc = 0x03;
                ushort modAddr = 0x40;
                string msg = string.Empty;
                if (!ModbusTable.GetModbus(io, ref p, ref modFunc, ref modAddr)) {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                    // Fallback read registers are 32 for 7016 and 64 plus the channel for the
                    // others. Register 0x40 is also the default when GetModbus fills nothing.
                    if (io.module.ID.IndexOf("7016") >= 0)
                        modAddr = 32;
                    else
                        modAddr = (ushort)(64 + chIndex);
                }
                ushort ch = 0;
                // One register is read into ch, and the outputs change only when the read
                // succeeds.
                result = ModFun.modReadInt(io, ref p, modFunc, modAddr, ref ch);
                if (result == 0) {
                    if (fmt == 2) {
                        // In the hex format the register is reinterpreted as signed, so 0xFFFF
                        // gives -1.
                        lValue = (short)ch;
                    } else {
                        // The register is copied unscaled and unsigned into fValue, so 7016's
                        // thousandths come back as, for example, 2500.0 rather than 2.5.
                        fValue = ch;
                    }
                }
            }
            // On the DCON path the status is 0, 4, 12, 15 or the transport status. On the Modbus
            // path it is modReadInt's status.
            return result;
        }

        // [READ_LAST_AO]
        public static short Read_LastAO(CIO io, ref CmdDebug p, short chIndex, short fmt,
                            ref float fValue, ref int lValue) {
            // cmdOfflineStart and sChValue are declared here for the offline-list lookup below.
            short offset = 0;
            short responseTime = 0;
            short result = 0;
            int cmdOfflineStart = -1;
            string sChValue = string.Empty;
            string sDescr = string.Empty;

            // Unlike Read_AO, p is not replaced here, so the caller's CmdDebug is filled in place.
            p.cmdType = -1;
            // The name is built with Var.CHStr for every chIndex, since this method has no
            // module-wide form.
            p.cmdName = Var.CHStr(chIndex)+"LAST_AO";
            // DCON
            if (io.useProtocol < 1) {
                string cmd = string.Empty;
                string rec = string.Empty;
                // Modules in a slot get no DCON command here, so cmd stays empty for them.
                if (io.module.moduleType < 0) {
                        
                    // One-channel modules send "$AA6", and the listed IDs send "$AA80", the same
                    // text that Read_AO sends for them.
                    if (io.module.aoCh == 1) {
                        // The repeated LC223 test changes nothing.
                        if (io.module.ID == "LC221" ||
                        io.module.ID == "tDA1P1R1" ||
                        io.module.ID == "LC223" ||
                        io.module.ID == "LC223")
                            cmd = string.Format("${0:X2}80",io.netAddress);
                        else
                            cmd = string.Format("${0:X2}6",io.netAddress);                      
                    } else {
                        // Multi-channel modules add the channel digit, so netAddress 0x01 and
                        // channel 2 give "$0162".
                        cmd = string.Format("${0:X2}6{1:X1}", 
                                    io.netAddress, chIndex);
                    }
                } 
                p.cmd = cmd;
                if (io.hasOfflineCmdList && !io.module.remote8K) {                    
                    cmdOfflineStart = -1;
                    // When offline, the reply is rebuilt from the power-on EEPROM entry the same
                    // way Read_AO does it.
                    sChValue = io.GetCmd("CH" + chIndex + "_AO_POWER_ON_VALUE_EEP",
                                                        ref cmdOfflineStart);
                    // A missing entry sets result to 15 and leaves rec empty.
                    if (sChValue == string.Empty || cmdOfflineStart < 0) {
                        result = 15;
                    } else {
                        string sChName = string.Empty ;
                        sChName = Convert.ToChar(Convert.ToByte(
                                            sChValue.Substring(
                                            sChValue.Length - 3,2), 16)
                                            ).ToString();
                        string sValue = string.Empty;
                        // The value starts at index 5 and drops the last three characters, so a
                        // stored entry of 15 characters yields 7 value characters.
                        sValue = sChValue.Substring(5,
                                            sChValue.Length - 8);
                        rec = string.Format("{0}{1:X2}{2}", 
                                       sChName,io.netAddress, sValue);
                        result = 0;
                    }
                }
                // Online, the live reply and status replace the rebuilt ones.
                if (!io.isOffline) {
                    result = io.doDCONCmd(p, ref offset, p.cmd, ref rec, ref
                                     responseTime);
                }
                if (result == 0) {
                    p.responseTime = responseTime;
                    p.rec = rec;
                    if (rec[0] == '!') {
                        if (fmt == 2) {
                            // A hex reply needs at least one digit after "!AA", otherwise the
                            // method returns 4. Convert.ToInt16 with base 16 then reads up to four
                            // hex digits as a signed value.
                            if (rec.Length < 5)
                                return 4;
                            lValue = Convert.ToInt16(rec.Substring(3), 16);
                        } else {
                            // A text reply needs at least four characters after "!AA", otherwise
                            // the method returns 4, before it is parsed with Var.provider.
                            if (rec.Length < 7)
                                return 4;
                            fValue = Convert.ToSingle(rec.Substring(3), 
                                Var.provider);
                        }
                        result = 0;
                    } else
                        result = 12;
                }
            } else {
                // The defaults are function 3 at register 0, and GetModbus may replace both.
                ushort modFunc = 0x03;
                ushort modAddr = 0x00;
                string msg = string.Empty;

                if (!ModbusTable.GetModbus(io, ref p, ref modFunc, ref modAddr)) {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                    // The Modbus fallback registers match Write_AO: 32 plus the channel when the
                    // module has inputs, or the channel itself otherwise.
                    if (io.module.aiCh > 0)
                        modAddr = (ushort)(32 + chIndex);
                    else
                        modAddr = (ushort)chIndex;
                }
                
                ushort ch = 0;
                // One register is read, and the outputs change only on success.
                result = ModFun.modReadInt(io, ref p, modFunc, modAddr, ref ch);
                
                if (result == 0) {
                    if (fmt == 2) {
                        // In the hex format the 16-bit register is reinterpreted as signed, so
                        // 0xFFFF returns -1.
                        lValue = (short)ch;
                    } else {
                        // Other formats copy the register unsigned and unscaled, so 0xFFFF gives
                        // 65535.0.
                        fValue = ch;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Reads a channel's power-on value. In offline-list mode a successful reply also rewrites
        /// the three stored entries and the module pattern.
        /// </summary>
        public static short GetPowerOn_AO(CIO io, ref CmdDebug p,short fmt, 
                          short chIndex,ref float fValue, ref int lValue) {
            // offset and responseTime come from the transport calls, and result is the value
            // returned.
            short offset = 0;
            short responseTime = 0;
            short result = 0;
            // p is filled in place, not replaced.
            p.cmdType = CmdDebug.CT_GET;
            if (chIndex == -1) 
                p.cmdName = "CH0_AO_POWER";
            else
                p.cmdName = Var.CHStr(chIndex) + "AO_POWER";
            // DCON
            if (io.useProtocol < 1) {
                string cmd = string.Empty;
                string rec = string.Empty;
                // Only XN modules get a DCON command. For other module types cmd stays empty.
                if (io.module.moduleType == (short)Var.ModuleType.XN) {
                    // These modules read the power-on value with '~' instead of '$'.
                    if (io.module.ID.IndexOf("87028C") >= 0 ||
                        io.module.ID == "87024C" ||
                        io.module.ID == "87028V" ||
                        io.module.ID == "87028V2" ||
                        io.module.ID == "87026" ||
                        io.module.ID.IndexOf("7022") >= 0 ) {
                        // These IDs send "~AA7c", so netAddress 0x01 and channel 2 give "~0172".
                        cmd = string.Format("~{0:X2}7{1:X1}", io.netAddress, 
                            chIndex);
                    } else {
                        // chIndex is written with {1:X}, with no width, so channels 16 and up
                        // would add a second hex digit.
                        cmd = string.Format("${0:X2}7{1:X}", io.netAddress, 
                            chIndex);
                    }
                }
                p.cmd = cmd;
                // In offline-list mode the reply is rebuilt from the stored for-power entry.
                if (io.hasOfflineCmdList && !io.module.remote8K) {
                    int cmdOfflineStart = -1;
                    string sChValue = string.Empty;
                    string sChHeader = string.Empty;
                    string sChFmt = string.Empty;
                    string sHead = string.Format("CH{0}_AO_FOR_POWER",chIndex);
                    sChValue = io.GetCmd(sHead, ref cmdOfflineStart);  
                    
                    // A missing for-power entry gives 15 and leaves rec empty.
                    if (sChValue == string.Empty || cmdOfflineStart < 0) {
                        result = 15;
                    } else {
                        // The rebuilt reply always starts with '!', unlike Read_AO, which takes
                        // its lead character from the entry.
                        sChHeader = "!";
                        // The stored for-power body looks like "23", then the channel (none for
                        // 7021), then the value, then a three-character tail. Slicing those off
                        // leaves only the value, which is reframed as "!AAvalue".
                        if (io.module.ID.IndexOf("7021") >= 0)
                            sChFmt = sChValue.Substring(2,
                                            sChValue.Length - 5);
                        else
                            sChFmt = sChValue.Substring(3,
                                            sChValue.Length - 6);
                        // A stored entry of 13 characters gives a seven-character value, since 13
                        // - 6 = 7, and so a ten-character reply that passes the fmt 0/1 check.
                        rec = string.Format("{0}{1:X2}{2}",
                                sChHeader, io.netAddress, sChFmt);
                        result = 0;
                    }
                }
                // Online, the live reply and status replace the rebuilt ones.
                if (!io.isOffline) {
                    result = io.doDCONCmd(p, ref offset, p.cmd, ref rec, ref
                                     responseTime);
                }
                if (result == 0) {
                    p.responseTime = responseTime;
                    p.rec = rec;
                    if (rec[0] == '!') {                        
                        // fmt values outside 0 to 2 parse nothing but still go through the offline
                        // refresh and return 0.
                        switch (fmt) {
                            case 0:
                            case 1:
                                // Text replies must be exactly ten characters, which is "!AA" plus
                                // seven value characters such as "+05.000". Other lengths give
                                // status 4.
                                if (rec.Length != 10)
                                    return 4;
                                fValue = Convert.ToSingle(rec.Substring(3), Var.provider);
                                break;
                            case 2:
                                // "!01ABC" gives lValue 0xABC. "!01FFFF" gives -1, because
                                // Convert.ToInt16 with base 16 reads four digits as a signed
                                // value.
                                if (rec.Length > 8)
                                    return 4;
                                // 7022 and 87028C modules return three hex digits and the others
                                // return four. Replies longer than eight characters are rejected first.
                                if(io.module.ID.IndexOf("7022")>=0 || io.module.ID == "87028C")
                                    lValue = Convert.ToInt16(rec.Substring(3, 3), 16);
                                else
                                    lValue = Convert.ToInt16(rec.Substring(3, 4), 16);
                                break;
                        }
                        // After a good reply in offline-list mode, each existing power-on entry is
                        // rewritten with the reply's value.
                        if (io.hasOfflineCmdList && !io.module.remote8K) {
                            int cmdOfflineStart = -1;
                            string sChValue = string.Empty;
                            // The value part of the reply is written back into each entry that
                            // already exists. Missing entries are not created here.
                            string sChFmt = rec.Substring(3);
                            string sHead = string.Empty;
                            string sDescr = string.Empty;
                            cmdOfflineStart = -1;
                            sHead = string.Format("CH{0}_COMPARE_AO_POWER_VALUE",chIndex);
                            sChValue = io.GetCmd(sHead, ref cmdOfflineStart);  
                            if(cmdOfflineStart >= 0) {
                                // The compare entry is rebuilt with no channel digit for every
                                // module. It uses the same "23" lead as the '#' entries that
                                // SetPowerOn_AO writes.
                                sChValue = "23" + sChFmt + "3EF";
                                sDescr = io.UpdateCmd
                                                (ref cmdOfflineStart,sHead,sChValue);
                            }
                            cmdOfflineStart = -1; 
                            sHead = string.Format("CH{0}_AO_POWER_ON_VALUE_EEP",chIndex);
                            sChValue = io.GetCmd(sHead, ref cmdOfflineStart);  
                            if(cmdOfflineStart >= 0) {
                                // 7021-family IDs rebuild the EEPROM entry with no channel digit,
                                // matching the way SetPowerOn_AO formats their values.
                                if(io.module.ID.IndexOf("7021") >= 0) {
                                    sChValue = "7E6P" + sChFmt + "21P";
                                } else {
                                    // The EEPROM entry is rebuilt with the same framing Set
                                    // writes: "7E6P", then the channel, then the value, then
                                    // "21P". The 7021 form has no channel digit.
                                    sChValue = "7E6P" + chIndex + sChFmt + "21P";
                                }                                
                                sDescr = io.UpdateCmd
                                        (ref cmdOfflineStart, sHead, sChValue);
                            }
                            cmdOfflineStart = -1; 
                            sHead = string.Format("CH{0}_AO_FOR_POWER",chIndex);
                            sChValue = io.GetCmd(sHead, ref cmdOfflineStart); 
                            if (cmdOfflineStart >= 0) {
                                // The for-power entry is rebuilt with the channel digit except for
                                // 7021-family IDs. This is the entry whose slice GetPowerOn_AO
                                // reads back when offline.
                                if (io.module.ID.IndexOf("7021") >= 0) {
                                    sChValue = "23" + sChFmt + "3EF";
                                } else {
                                    sChValue = "23" + chIndex + sChFmt + "3EF";
                                }
                                sDescr = io.UpdateCmd
                                            (ref cmdOfflineStart,sHead, sChValue);
                                sDescr = string.Empty;
                                // The pattern stores either a float or a hex power-on value. The
                                // one not in use is set to 0.
                                switch (fmt) {
                                    case 0:
                                        // aoPattern is indexed by chIndex, so this path needs a
                                        // non-negative channel within the pattern array.
                                        io.module.aoPattern[chIndex].fPowerOnValue = 
                                            fValue;
                                        io.module.aoPattern[chIndex].hPowerOnValue = 
                                            0;
                                        sDescr = 
                                          Var.formatString[fmt] + "," + 
                                          fValue.ToString(Var.provider); 
                                        break;
                                    case 1: 
                                        io.module.aoPattern[chIndex].fPowerOnValue = 
                                            fValue;
                                        io.module.aoPattern[chIndex].hPowerOnValue = 
                                            0;
                                        sDescr = 
                                        Var.formatString[fmt] + "," + 
                                        fValue.ToString(Var.provider); 
                                        break;
                                    case 2: 
                                        io.module.aoPattern[chIndex].fPowerOnValue = 
                                            0.0f;
                                        io.module.aoPattern[chIndex].hPowerOnValue = 
                                            lValue;
                                        sDescr =  
                                        Var.formatString[fmt] + "," +
                                        lValue.ToString("X")+"h"; 
                                        break;
                                }
                                // The description is attached to the for-power entry by its header
                                // name.
                                io.UpdateDescr(ref io, sHead,sDescr);
                            }
                        }
                        // A '!' reply ends with 0, whether or not the offline entries existed.
                        result = 0;
                    } else
                        result = 12;
                }
            } else {
                // The Modbus path renames the command "AO_FOR_POWER" so that GetModbus finds the
                // for-power mapping.
                p.cmdType = CmdDebug.CT_GET;
                if (chIndex == -1)
                    p.cmdName = "CH0_AO_FOR_POWER";
                else
                    p.cmdName = Var.CHStr(chIndex) + "AO_FOR_POWER";
                // Function 3 at address 0 are the defaults that GetModbus may replace. The
                // fallback frame uses this modFunc.
                ushort modFunc = 3;
                ushort modAddr = 0;
                string msg = string.Empty;
                if (!ModbusTable.GetModbus(io, ref p, ref modFunc, ref modAddr)) {
                    Document.TLog(io.module.ID, 
                        p.cmdName + " not supported");
                    // These one-channel IDs always read register 192, whatever chIndex was passed.
                    if (io.module.ID == "7021A" || io.module.ID == "LC221" ||
                        io.module.ID == "tDA1P1R1")
                        chIndex = 0;
                    // The fallback frame reads one register at 192 plus the channel, so netAddress
                    // 0x01 and channel 1 give "01 03 00 C1 00 01".
                    p.cmd = string.Format("{0:X2} {1:X2} 00 {2:X2} 00 01",
                                        io.netAddress, modFunc, (192 + chIndex));
                    byte[] cmd = Protocol.ModbusStrToByte(p.cmd);
                    byte[] rec = new byte[1024];
                    result = io.doModbusCmd(p, (short)cmd.Length, cmd, 
                                        ref offset, rec, ref responseTime);
                    // On failure the outputs are not changed, but the reply is still recorded.
                    if (result == 0) {
                        // The reply holds the register big-endian in bytes 3–4, so bytes 09 C4
                        // give 2500.
                        if (fmt == 2)
                            lValue = rec[3] * 256 + rec[4];
                        else
                            fValue = rec[3] * 256 + rec[4];
                        p.responseTime = responseTime;
                        p.rec = Protocol.ModbusByteToStr(rec, offset);
                        result = 0;
                    } else {
                        p.responseTime = responseTime;
                        p.rec = Protocol.ModbusByteToStr(rec, offset);
                    }
                } else {
                    // chValue holds the mapped register. Only a successful read changes the
                    // outputs.
                    ushort chValue = 0;
                    result = ModFun.modReadInt(io, ref p, modFunc, 
                                                modAddr, ref chValue);
                    if (result == 0) {
                        // The mapped read is reinterpreted as signed for both outputs, unlike the
                        // fallback, which combines bytes 3 and 4 unsigned.
                        if (fmt == 2)
                            lValue = (short)chValue;
                        else
                            fValue = (short)chValue;
                        result = 0;
                    }
                }
                // The pattern and description are updated even after a failed Modbus read, which
                // stores whatever value the outputs already held.
                if (chIndex < 0)
                    chIndex = 0;
                // The pattern keeps either the float or the hex power-on value and clears the
                // other, following fmt.
                string sDescr = string.Empty;
                switch (fmt) {
                    case 0:
                        io.module.aoPattern[chIndex].fPowerOnValue = fValue;
                        io.module.aoPattern[chIndex].hPowerOnValue = 0;
                        sDescr = Var.formatString[fmt] + "," +
                            fValue.ToString(Var.provider);
                        break;
                    case 1:
                        io.module.aoPattern[chIndex].fPowerOnValue = fValue;
                        io.module.aoPattern[chIndex].hPowerOnValue = 0;
                        sDescr = Var.formatString[fmt] + "," +
                            fValue.ToString(Var.provider);
                        break;
                    case 2:
                        io.module.aoPattern[chIndex].fPowerOnValue = 0.0f;
                        io.module.aoPattern[chIndex].hPowerOnValue = lValue;
                        sDescr = Var.formatString[fmt] + "," +
                            lValue.ToString("X") + "h";
                        break;
                }
                // The description is keyed by p.cmdName, the "AO_FOR_POWER" name.
                io.UpdateDescr(ref io, p.cmdName, sDescr);
            }
            return result;
        }

        /// <summary>
        /// Reads a channel's safe value with "~AA4". On success in offline-list mode it also
        /// refreshes the stored safe entries and the pattern.
        /// </summary>
        public static short GetSafeValue_AO(CIO io, ref CmdDebug p,short fmt, 
                    short chIndex,ref float fValue, ref int lValue) {
            short offset = 0;
            short responseTime = 0;
            short result = 0;
            string sChName = string.Empty;
            string sChValue = string.Empty;
            string sChValue1 = string.Empty;
            string sChFmt = string.Empty;
            string sDescr = string.Empty;
            string sHead = string.Empty;
            // A fresh CmdDebug replaces the caller's one before any field is set.
            p = new CmdDebug("");
            p.cmdType = CmdDebug.CT_GET;
            if (chIndex == -1) 
                p.cmdName = "CH0_AO_SAFE";
            else
                p.cmdName = Var.CHStr(chIndex)+"AO_SAFE";
            // DCON
            if (io.useProtocol < 1) {
                string cmd = string.Empty;
                string rec = string.Empty;
                // Only XN modules build a command. Other module types leave cmd empty.
                if (io.module.moduleType == (short)Var.ModuleType.XN) {
                    switch (io.module.aoCh) {
                        case 1:
                            if (io.module.ID == "LC221" || 
                                io.module.ID == "tDA1P1R1" || 
                                io.module.ID == "LC223")
                                cmd = string.Format("~{0:X2}40",io.netAddress);
                            else
                                cmd = string.Format("~{0:X2}4",io.netAddress);        
                            break;
                        case 2:
                        case 4:
                        case 8:  
                            // Multi-channel modules add the channel digit, so netAddress 0x01 and
                            // channel 2 give "~0142". A three-channel module leaves cmd empty.
                            cmd = string.Format("~{0:X2}4{1:X1}",
                                 io.netAddress,chIndex);
                            break;
                        case 3:
                            break;
                    }

                }
                p.cmd = cmd;
                // In offline-list mode the reply is rebuilt from the stored for-safe entry.
                if (io.hasOfflineCmdList && !io.module.remote8K) {
                    int cmdOfflineStart = -1;
                    sHead = string.Format("CH{0}_AO_FOR_SAFE",chIndex);
                    sChValue = io.GetCmd(sHead, ref cmdOfflineStart); 
                    
                    // A missing for-safe entry gives 15 and leaves rec empty.
                    if (sChValue == string.Empty || cmdOfflineStart < 0) {
                        result = 15;
                    } else {
                        sChName = "!";                        
                        // 7021 safe entries have no channel digit, so the value starts one
                        // character earlier and is one character shorter.
                        if(io.module.ID.IndexOf("7021")>=0) {
                            sChFmt = sChValue.Substring(
                                                2,sChValue.Length-5); 
                        } else {
                             sChFmt = sChValue.Substring(
                                                3,sChValue.Length-6);
                        }
                        // The rebuilt reply is "!AA" followed by the sliced value, the same shape
                        // as a live "~AA4" reply.
                        rec = string.Format("{0}{1:X2}{2}",
                                  sChName, io.netAddress, sChFmt);
                        result = 0;
                    }
                }
                // Online, the live reply and status replace the rebuilt ones.
                if (!io.isOffline) {
                    result = io.doDCONCmd(p, ref offset, p.cmd, ref rec, ref
                                     responseTime);
                }
                if (result == 0) {
                    p.responseTime = responseTime;
                    p.rec = rec;
                    // A non-'!' reply gives 12, and a non-zero transport status is returned
                    // unchanged.
                    if (rec[0] == '!') {
                        if (fmt == 2) {
                            // Only "!AA" itself is required. With no digits after it, the empty
                            // hex string makes Convert throw.
                            if (rec.Length < 3)
                                return 4;
                            lValue = Convert.ToInt16(rec.Substring(3), 16);
                        } else {
                            // A text reply needs at least four characters after "!AA", otherwise
                            // the method returns 4.
                            if (rec.Length < 7)
                                return 4;
                            fValue = Convert.ToSingle(rec.Substring(3),Var.provider);
                        }
                        // After a good reply in offline-list mode, the three safe-value entries
                        // are rewritten if they exist, and the pattern and description are
                        // refreshed.
                        if (io.hasOfflineCmdList && !io.module.remote8K) {
                            int cmdOfflineStart = -1;
                            sChValue = string.Empty;
                            // sChValue1 here is the reply after "!AA", which is the value alone.
                            sChValue1 = rec.Substring(3);
                            string sChDescr = string.Empty;

                            cmdOfflineStart = -1;
                            sHead = string.Format("CH{0}_COMPARE_AO_SAFE_VALUE",chIndex);
                            sChValue = io.GetCmd(sHead, ref cmdOfflineStart); 
                            if(cmdOfflineStart >=0 ) {
                                // The compare entry is rebuilt with no channel digit for every
                                // module.
                                sChValue = "23" + sChValue1 + "3EF";
                                sChDescr = io.UpdateCmd(ref cmdOfflineStart,
                                                    sHead, sChValue);
                            }
                            cmdOfflineStart = -1; 
                            sHead = string.Format("CH{0}_AO_SAFE_VALUE_EEP",chIndex);
                            sChValue = io.GetCmd(sHead, ref cmdOfflineStart); 
                            if(cmdOfflineStart >=0 ) {
                                if(io.module.ID.IndexOf("7021")>=0) {
                                        sChValue = "7E6S" + sChValue1 + "21P";
                                } else {
                                    // The EEPROM entry is rebuilt as "7E6S", then the channel,
                                    // then the value, then "21P", matching the "6S" body that
                                    // SetSafeValue_AO stores.
                                    sChValue = "7E6S" + chIndex + sChValue1 + "21P";
                                }                                
                                sChDescr = io.UpdateCmd
                                                (ref cmdOfflineStart, sHead, sChValue);
                            }
                            cmdOfflineStart = -1; 
                            sHead = string.Format("CH{0}_AO_FOR_SAFE",chIndex);
                            sChValue = io.GetCmd(sHead, ref cmdOfflineStart); 
                            if(cmdOfflineStart >=0 ) {
                                if(io.module.ID.IndexOf("7021")>=0) {
                                    // The for-safe entry keeps the channel digit except for
                                    // 7021-family IDs, so that the slicing above reads it back
                                    // correctly.
                                    sChValue = "23" + sChValue1 + "3EF";
                                } else {
                                    sChValue = "23" + chIndex + sChValue1 + "3EF";
                                }                                
                                sChDescr = io.UpdateCmd
                                            (ref cmdOfflineStart, sHead, sChValue);
                            }
                            // The pattern stores a float or a hex safe value by fmt and clears the
                            // other.
                            sDescr = string.Empty;
                            switch (fmt) {
                                case 0:
                                    io.module.aoPattern[chIndex].fSafeValue= fValue;
                                    io.module.aoPattern[chIndex].hSafeValue = 0;
                                    sDescr = Var.formatString[fmt] + "," +
                                        fValue.ToString(Var.provider);
                                    break;
                                case 1:
                                    io.module.aoPattern[chIndex].fSafeValue= fValue;
                                    io.module.aoPattern[chIndex].hSafeValue = 0;
                                    sDescr = Var.formatString[fmt] + ","
                                            + fValue.ToString(Var.provider);
                                    break;
                                case 2:
                                    io.module.aoPattern[chIndex].fSafeValue = 0.0f;
                                    io.module.aoPattern[chIndex].hSafeValue = lValue;
                                    sDescr = Var.formatString[fmt] + "," +
                                            lValue.ToString("X") + "h";
                                    break;
                            }
                            // The description is attached under the for-safe header.
                            io.UpdateDescr(ref io, sHead, sDescr);
                        }
                        result = 0;
                    } else
                        result = 12;
                }
            }
            else {
                // The Modbus path renames the command "AO_FOR_SAFE" so that GetModbus finds the
                // for-safe mapping.
                p.cmdType = CmdDebug.CT_GET;
                if (chIndex == -1) 
                    p.cmdName = "CH0_AO_FOR_SAFE";
                else
                    p.cmdName = Var.CHStr(chIndex) + "AO_FOR_SAFE";

                ushort modFunc = 3;
                ushort modAddr = 0;
                string msg = string.Empty;
                if (!ModbusTable.GetModbus(io, ref p, ref modFunc, ref modAddr)) {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                    // These one-channel IDs always read register 96.
                    if (io.module.ID == "7021A" || io.module.ID == "LC221" ||
                        io.module.ID == "tDA1P1R1" || io.module.ID == "LC223")
                        chIndex = 0;
                    // The fallback frame reads one register at 96 plus the channel, so channel 2
                    // is 0x62 and netAddress 0x01 gives "01 03 00 62 00 01".
                    p.cmd = string.Format("{0:X2} {1:X2} 00 {2:X2} 00 01",
                                        io.netAddress, modFunc, (96 + chIndex));
                    byte[] cmd = Protocol.ModbusStrToByte(p.cmd);
                    byte[] rec = new byte[1024];
                    result = io.doModbusCmd(p, (short)cmd.Length, cmd, 
                                        ref offset, rec, ref responseTime);
                    if (result == 0) {
                        // Bytes 3 and 4 hold the register big-endian and are combined unsigned.
                        if (fmt == 2)
                            lValue = rec[3] * 256 + rec[4];
                        else
                            fValue = rec[3] * 256 + rec[4];
                        p.responseTime = responseTime;
                        p.rec = Protocol.ModbusByteToStr(rec, offset);
                        result = 0;
                    } else {
                        p.responseTime = responseTime;
                        p.rec = Protocol.ModbusByteToStr(rec, offset);
                    }
                } else {
                    ushort chValue = 0;
                    // With a mapping, modReadInt reads one register, and the result is
                    // reinterpreted as signed.
                    result = ModFun.modReadInt(io, ref p, modFunc, modAddr, ref chValue);
                    if (result == 0) {
                        if (fmt == 2)
                            lValue = (short)chValue;
                        else
                            fValue = (short)chValue;
                    }
                }
                // The pattern and description are updated even after a failed read, from whatever
                // the outputs already held.
                sDescr = string.Empty;
                switch (fmt) {
                    case 0:
                        io.module.aoPattern[chIndex].fSafeValue = fValue;
                        io.module.aoPattern[chIndex].hSafeValue = 0;
                        // Unlike the DCON path, fValue is formatted here with the current culture
                        // rather than Var.provider.
                        sDescr = Var.formatString[fmt] + "," + fValue.ToString();
                        break;
                    case 1:
                        io.module.aoPattern[chIndex].fSafeValue = fValue;
                        io.module.aoPattern[chIndex].hSafeValue = 0;
                        sDescr = Var.formatString[fmt] + "," + fValue.ToString();
                        break;
                    case 2:
                        io.module.aoPattern[chIndex].fSafeValue = 0.0f;
                        io.module.aoPattern[chIndex].hSafeValue = lValue;
                        sDescr = Var.formatString[fmt] + "," +
                                lValue.ToString("X") + "h";
                        break;
                }
                // The description is keyed by the "AO_FOR_SAFE" command name.
                io.UpdateDescr(ref io, p.cmdName, sDescr);
            }
            return result;
        }

        // [GET_CH_WIRING_STATUS]
        public static short GetChWiringStatus(CIO io, ref CmdDebug p,ref uint ChStatus,
                                                byte[] ChBitArr) {            
            short offset = 0;
            short responseTime = 0;
            short result = 0;
            // p is filled in place, and cmdType is -1.
            p.cmdType = -1;
            p.cmdName = "WIRING_STATUS";
            short chCount = 0;
            // iSN104 reports wiring per input channel, so the bit count uses aiCh for it and aoCh
            // for every other module.
            if (io.module.ID == "iSN104")
                chCount = io.module.aiCh;
            else
                chCount = io.module.aoCh;
            // useProtocol -1 and 0 use DCON, and 1 to 3 use Modbus coils.
            switch (io.useProtocol) {
                case -1:
                case 0: {
                        string cmd = string.Empty;
                        string rec = string.Empty;
                        if (io.module.moduleType == (short)Var.ModuleType.XN) {
                            // netAddress 0x01 gives "$01B". The slot form for slot 2 gives
                            // "$01S2B".
                            cmd = string.Format("${0:X2}B", io.netAddress);
                        } else {
                            cmd = string.Format("${0:X2}S{1:X1}B",
                                                        io.netAddress, io.slotLocate);                            
                        }
                        p.cmd = cmd;
                        // This command is always sent. There is no offline-list branch, so nothing
                        // is rebuilt when the module is offline.
                        result = io.doDCONCmd(p, ref offset, cmd, ref rec, ref
                                            responseTime);
                        if (result == 0) {
                            p.responseTime = responseTime;
                            p.rec = rec;
                            if (rec[0] == '!') {
                                // Two hex digits after "!AA" are read, so "!0105" gives ChStatus
                                // 5.
                                ChStatus =
                                Convert.ToUInt32(rec.Substring(3, 2), 16);
                                // Protocol.toBinary receives ChStatus, chCount and the caller's
                                // ChBitArr. ChBitArr comes from the caller.
                                Protocol.toBinary(ChStatus, chCount, 
                                                                    ChBitArr);
                                result = 0;
                            } else
                                result = 12;
                        }
                    }
                    break;
                case 1:
                case 2:
                // Protocols 1–3 read coils. Any other useProtocol value skips both branches and
                // returns 0 without reading.
                case 3: {
                        ushort func = 0x00;
                        ushort addr = 0x00;
                        string msg = string.Empty;
                        // GetModbus supplies both the coil function and the start address. Its
                        // zero defaults are not used for a read.
                        if (!ModbusTable.GetModbus(io, ref p, ref func, ref addr)) {
                            // If the module has no Modbus mapping, the failure is only logged and
                            // result stays 0. The caller cannot tell this from a read with no
                            // faults.
                            Document.TLog(io.module.ID, p.cmdName + " not supported");
                        } else {
                            // A four-byte buffer receives the coil data.
                            byte[] ChValue = new byte[4];                            
                            // chCount coils are read from addr, and the 0x01 argument is passed to
                            // modReadCoils as given.
                            result = ModFun.modReadCoils(io, ref p,
                                                func, addr, chCount, 0x01, ChValue);
                            if (result == 0) {
                                // Only the first coil byte is used, which covers eight channels.
                                ChStatus = ChValue[0];
                                Protocol.toBinary(ChStatus, chCount, ChBitArr);
                                result = 0;
                            }
                        }
                        
                    }
                    break;
            }
            // The status is 0, 12 or the transport status, or 0 when the protocol is unknown or no
            // mapping exists.
            return result;
        }

        public static Int16 ReadAOConnectionAlarm(CIO io, ref CmdDebug p, ref UInt16 status, Byte[] alarmBits)
        {
            // recLen and resTime are filled by doDCONCmd. resp is the value returned.
            Int16 resp = 0;
            Int16 resTime = 0;
            Int16 recLen = 0;
            p.cmdType = -1;
            p.cmdName = "AO_CONNECTION_ALARM";
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    string cmds = string.Empty;
                    string outp = string.Empty;
                    if (io.module.moduleType == (short)Var.ModuleType.XN)
                    {
                        // XN modules send "@AARAO", so netAddress 0x01 gives "@01RAO". For other
                        // module types cmds stays empty.
                        cmds = String.Format("@{0:X2}RAO", io.netAddress);
                    }
                    p.cmd = cmds;
                    // Online, the command is sent. Offline, a fixed reply that reports no alarms
                    // is used instead.
                    if (io.isOffline == false)
                    {
                        resp = io.doDCONCmd(p, ref recLen, p.cmd, ref outp, ref resTime);
                    }
                    else
                    {
                        // In the offline reply "!AA00", only the two digits from position 3 are
                        // parsed, so status is 0.
                        outp = "!AA00";
                        resp = 0;
                    }
                    if (resp == 0)
                    {
                        p.responseTime = resTime;
                        p.rec = outp;
                        // A reply not starting with '!' returns 12 at once.
                        if (outp[0] != '!')
                        {
                            return 12;
                        }
                        else
                        {
                            // Two hex digits cover up to eight channels, so "!0103" gives 0x03.
                            status = Convert.ToUInt16(outp.Substring(3, 2), 16);
                            // Var.toBinary receives the status, the channel count aoCh and the
                            // caller's alarmBits.
                            Var.toBinary(status, io.module.aoCh, alarmBits);
                            resp = 0;
                        }
                    }
                    break;
                case 1:
                case 2:
                case 3:
                    // The defaults are function 2 at 0x120. If GetModbus finds no mapping, the
                    // fallback is function 1 at the same address.
                    UInt16 ModbusFunc = 2;
                    UInt16 ModbusAddr = 0x120;
                    // Offline, no read is made and status is reported as 0 with no alarms.
                    if (io.isOffline == true)
                    {
                        status = 0x00;
                        Var.toBinary(status, io.module.aoCh, alarmBits);
                        resp = 0;
                    }
                    else
                    {
                        if (!ModbusTable.GetModbus(io, ref p, ref ModbusFunc, ref ModbusAddr))
                        {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");
                            ModbusFunc = 0x01;
                            ModbusAddr = 0x120;
                        }
                        // One byte of coil data holds up to eight channels.
                        Byte[] coilData = new Byte[1];
                        // aoCh coils are read into one byte, so more than eight channels would not
                        // fit.
                        resp = ModFun.modReadCoils(io, ref p, ModbusFunc, ModbusAddr, io.module.aoCh, 1, coilData);
                        if (resp == 0)
                        {
                            status = coilData[0];
                            Var.toBinary(status, io.module.aoCh, alarmBits);
                            resp = 0;
                        }
                    }
                    break;
                // Any protocol value outside -1 to 3 returns 13.
                default:
                    resp = 13;
                    break;
            }
            return resp;
        }

        public static Int16 RestoreAOConnectionAlarm(CIO io, ref CmdDebug p, Int16 chIndex)
        {
            Int16 resp = 0;
            Int16 resTime = 0;
            Int16 recLen = 0;
            // cmdType 20 marks this as a restore command, different from CT_SET and CT_GET.
            p.cmdType = 20;
            // The name is built as "CH<n>_" with chIndex.ToString, not with Var.CHStr.
            p.cmdName = "CH" + chIndex.ToString() + "_AO_CONNECTION_ALARM";
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    string cmds = string.Empty;
                    string outp = string.Empty;
                    if (io.module.moduleType == (short)Var.ModuleType.XN)
                    {
                        // XN modules send "@AAROC" plus the channel digit, so netAddress 0x01 and
                        // channel 2 give "@01ROC2".
                        cmds = String.Format("@{0:X2}ROC{1:X1}", io.netAddress, chIndex);
                    }
                    p.cmd = cmds;
                    // Nothing is kept in the offline list for this command; it only reports
                    // success.
                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        // Nothing to do here
                        resp = 0;
                    }
                    // Only when online is the command sent and the reply checked for '!'.
                    if (io.isOffline == false)
                    {
                        resp = io.doDCONCmd(p, ref recLen, p.cmd, ref outp, ref resTime);
                    }
                    if (resp == 0)
                    {
                        p.responseTime = resTime;
                        p.rec = outp;
                        if (outp[0] == '!')
                        {
                            resp = 0;
                        }
                        else
                            return 12;
                    }
                    break;
                case 1:
                case 2:
                case 3:
                    // The defaults are function 5 at 0x120. If no mapping is found, the fallback
                    // is function 0x0F at 0x120.
                    UInt16 ModbusFunc = 5;
                    UInt16 ModbusAddr = 0x120;
                    if (!ModbusTable.GetModbus(io, ref p, ref ModbusFunc, ref ModbusAddr))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        ModbusFunc = 0x0F;
                        ModbusAddr = 0x120;
                    }
                    // modWriteSingleCoil receives only the address and the value true. The mapped
                    // or fallback function is not passed to it.
                    resp = ModFun.modWriteSingleCoil(io, ref p, ModbusAddr, true);
                    if (resp == 0)
                    {
                        resp = 0;
                    }
                    break;
                // Any protocol value outside -1 to 3 returns 13.
                default:
                    resp = 13;
                    break;
            }
            return resp;
        }

        public static Int16 Set_AO_OverProtectValue(CIO io, ref CmdDebug p, Int16 chIndex, Single value)
        {
            Int16 resp = 0;
            Int16 resTime = 0;
            Int16 recLen = 0;
            // SetCmdIndex receives the offline list index from SetCmd, and it stays -1 when
            // nothing was recorded.
            Int32 SetCmdIndex = -1;
            string SetCmd = string.Empty;
            string fns = string.Empty;
            string outp = string.Empty;
            p.cmdType = CmdDebug.CT_SET;
            p.cmdName = Var.CHStr(chIndex) + "OVER_PROTECT_VALUE";
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    if (io.module.moduleType == (short)Var.ModuleType.XN)
                    {
                        // Non-negative values get '+' and Float2Str is called with (3, 2).
                        // Negative values keep Float2Str's text unchanged.
                        if (value >= 0)
                        {
                            fns = String.Format("+{0}", Utility.Float2Str(value, 3, 2));
                        }
                        else
                        {
                            fns = String.Format("{0}", Utility.Float2Str(value, 3, 2));
                        }
                        // For example, netAddress 0x01 and chIndex 0 give "@01HI", the value text,
                        // then "C0".
                        SetCmd = String.Format("@{0:X2}HI{1}C{2}", io.netAddress, fns, chIndex);
                    }
                    p.cmd = SetCmd;
                    // In offline-list mode the command is recorded in the list, and the result
                    // depends on whether an index came back.
                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        SetCmdIndex = -1;
                        string cmds2 = string.Empty;
                        // The offline entry drops "@AA" and stores "HI<value>C<ch>" under the '@'
                        // prefix.
                        cmds2 = SetCmd.Substring(3);
                        string SetCmdName = Var.CHStr(chIndex) + "OVER_PROTECT_VALUE";
                        // The lead character is SetCmd[0], which is '@' for XN modules, written as
                        // two hex digits.
                        io.SetCmd(ref SetCmdIndex, string.Format("{0:X2}", Convert.ToByte(SetCmd[0])), SetCmdName, cmds2, ref outp);
                        // A negative index gives 15. A valid one gives 0 until an online send
                        // replaces it.
                        if (SetCmdIndex < 0)
                        {
                            resp = 15;
                        }
                        else
                        {
                            resp = 0;
                        }
                    }
                    // Online, the set command is sent, and its status and reply replace the
                    // offline ones.
                    if (io.isOffline == false)
                    {
                        resp = io.doDCONCmd(p, ref recLen, p.cmd, ref outp, ref resTime);
                    }
                    // A zero status with a '!' reply returns 0, and any other reply returns 12. A
                    // non-zero status falls through and is returned.
                    if (resp == 0)
                    {
                        p.responseTime = resTime;
                        p.rec = outp;
                        if (outp[0] == '!')
                        {
                            return 0;
                        }
                        else
                            return 12;
                    }
                    break;
                case 1:
                case 2:
                case 3:
                    // Function 6 at address 0 are the defaults. The write happens only when
                    // GetModbus finds a mapping, otherwise resp stays 0 after logging.
                    UInt16 ModbusFunc = 6;
                    UInt16 ModbusAddr = 0x00;
                    if (!ModbusTable.GetModbus(io, ref p, ref ModbusFunc, ref ModbusAddr))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                    }
                    else
                    {
                        // The value is sent in thousandths truncated to Int16, so 2.5 becomes
                        // 2500.
                        resp = ModFun.modWriteInt(io, ref p, ModbusAddr, (Int16)(value * 1000));
                    }
                    break;
                // Any protocol value outside -1 to 3 returns 13.
                default:
                    resp = 13;
                    break;
            }
            return resp;
        }

        public static Int16 Get_AO_OverProtectValue(CIO io, ref CmdDebug p, Int16 chIndex, ref Single value)
        {
            Int16 resp = 0;
            Int16 resTime = 0;
            Int16 recLen = 0;
            Int32 SetCmdIndex = -1;
            string cmds = string.Empty;
            string cmds1 = string.Empty;
            string outp = string.Empty;
            string valueText = String.Empty;
            string SetGroupName = string.Empty;
            // The DCON path and the Modbus path both use the Var.CHStr name for p.cmdName.
            p.cmdType = CmdDebug.CT_GET; // for Configure
            p.cmdName = Var.CHStr(chIndex) + "OVER_PROTECT_VALUE";
            if (io.useProtocol < 1)
            {
                if (io.module.moduleType == (short)Var.ModuleType.XN)
                {
                    // XN modules send "@AARHC" plus the channel, so netAddress 0x01 and channel 0
                    // give "@01RHC0". Other module types leave cmds empty.
                    cmds = String.Format("@{0:X2}RHC{1}", io.netAddress, chIndex);
                }
                p.cmd = cmds;
                // In offline-list mode the reply is rebuilt from the "CH<n>_OVER_PROTECT_VALUE"
                // entry.
                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                    SetCmdIndex = -1;
                    SetGroupName = "CH" + chIndex.ToString() + "_OVER_PROTECT_VALUE";
                    cmds1 = io.GetCmd(SetGroupName, ref SetCmdIndex);
                    // A missing entry gives 15 and leaves outp empty.
                    if (cmds1 == String.Empty || SetCmdIndex < 0)
                    {
                        resp = 15;
                    }
                    else
                    {
                        // The lead character comes from the two hex digits that begin three
                        // characters from the entry's end, the same rule as Read_AO.
                        string addrs = Convert.ToChar(Convert.ToByte(cmds1.Substring(cmds1.Length - 3, 2), 16)).ToString();
                        // Entries rewritten below begin with "40HI", so Substring(4, 7) takes the
                        // seven value characters that follow.
                        string cmds2 = cmds1.Substring(4, 7);
                        // The rebuilt reply is "<lead><AA><seven value characters>".
                        outp = String.Format("{0}{1:X2}{2}", addrs, io.netAddress, cmds2);
                        resp = 0;
                    }
                }
                // Online, the live reply and status replace the rebuilt ones.
                if (io.isOffline == false)
                {
                    resp = io.doDCONCmd(p, ref recLen, cmds, ref outp, ref resTime);
                }
                if (resp == 0)
                {
                    p.responseTime = resTime;
                    p.rec = outp;
                    if (outp[0] != '!')
                    {
                        return 12;
                    }
                    else
                    {
                        // Everything after "!AA" is parsed as a float with Var.provider.
                        value = Convert.ToSingle(outp.Substring(3), Var.provider);
                        // Both entry names are rewritten from the reply. The Var.CHStr name also
                        // gets the description; the "CH<n>_" name gets the "C<n>" channel suffix.
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            SetCmdIndex = -1;
                            SetGroupName = Var.CHStr(chIndex) + "OVER_PROTECT_VALUE";
                            cmds1 = io.GetCmd(SetGroupName, ref SetCmdIndex);
                            string cmd2;
                            cmd2 = outp.Substring(3);
                            // The Var.CHStr-named entry is rebuilt as "40HI", the value and a
                            // tail, with no channel suffix.
                            cmds1 = "40HI" + cmd2 + "21F";
                            io.UpdateCmd(ref SetCmdIndex, SetGroupName, cmds1);
                            // value.ToString uses the current culture, not Var.provider.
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
                            // The "CH<n>_" entry also gets "C" and the channel, so channel 1 gives
                            // "40HI", the value, then "C1" and the tail. This is the entry that
                            // the offline rebuild above slices.
                            cmds1 = "40HI" + cmd2 + "C" + chIndex.ToString() + "21F";
                            io.UpdateCmd(ref SetCmdIndex, SetGroupName, cmds1);
                        }
                        // A '!' reply returns 0 after both entries are refreshed.
                        return 0;
                    }
                }
            }
            else
            {
                UInt16 ModbusFunc = 0x03;
                UInt16 ModbusAddr = 0x00;
                p.cmdType = CmdDebug.CT_GET; // for Configure
                p.cmdName = Var.CHStr(chIndex) + "OVER_PROTECT_VALUE";
                // When no mapping is found the failure is only logged, and the read still goes
                // ahead with function 3 at address 0.
                if (!ModbusTable.GetModbus(io, ref p, ref ModbusFunc, ref ModbusAddr))
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                }
                UInt16 val16 = 0;
                resp = ModFun.modReadInt(io, ref p, ModbusFunc, ModbusAddr, ref val16);
                if (resp == 0)
                {
                    // The register is read as signed and scaled down by 1000: 0xFB2E (64302)
                    // becomes -1234, giving -1.234.
                    value = (Int16)val16 / 1000f;
                    // The description uses value.ToString with the current culture.
                    outp = value.ToString();
                    io.UpdateDescr(ref io, p.cmdName, outp);
                    resp = 0;
                    // force write output value back and compare once
                    if (io.hasFinishFirstUpdate == false)
                    {
                        // Until the first update has finished, the value just read is written back
                        // through Set_AO_OverProtectValue with needUpdateSetCmd set, using a
                        // separate CmdDebug so the caller's p keeps the read's data. The write's
                        // status is not used.
                        CmdDebug p1 = new CmdDebug("SET");
                        p1.needUpdateSetCmd = true;
                        Set_AO_OverProtectValue(io, ref p1, chIndex, value);
                        p1.needUpdateSetCmd = false;
                    }
                }
            }
            // The status is the modReadInt status on Modbus, or 0, 12, 15 or the transport status
            // on DCON.
            return resp;
        }
    }
}
