/*
 * Reads and writes the high or low alarm settings of one analog-input channel over DCON ASCII
 * commands or Modbus, and sets a temperature display format. The getter returns limit, mode and DO
 * channel through ref parameters. It records each exchange in the CmdDebug p (cmd, rec,
 * responseTime) and refreshes the module's descriptive text through UpdateDescr. In DCON mode an
 * optional offline command list supplies synthetic replies, and the getter rewrites it from each
 * real reply in the same layout the setter stores. In Modbus mode each setting is first looked up
 * in ModbusTable; if no entry is found, a raw frame with built-in addresses is sent instead. While
 * io.hasFinishFirstUpdate is false, the Modbus getter passes the values it read back through the
 * setter.
 */
using System;

namespace LANNOTRA {
    /// <summary>
    /// Stateless helpers. All module state lives in the CIO passed in, and per-call logging goes in
    /// the CmdDebug passed by ref.
    /// </summary>
    public static class AIProtocol {
        /// <summary>
        /// Returns 0 on success or a Var.ActionStatus code, and HiLo selects the low or high alarm.
        /// In the DCON path the limit is parsed from the reply text in engineering units. In the
        /// Modbus path it is the raw signed register value. In the DCON path alarmMode is the
        /// reply's mode digit, used as an index into modeStr.
        /// </summary>
        public static short GetMultiAI_ChAlarmSetting_HiLo(CIO io, ref CmdDebug p, short HiLo, short chIndex, ref float limit, ref short alarmMode, ref short alarmDOCh) {
            short err = 0;
            short resLen = 0;
            short rtn = 0;
            int cmdIndex = -1;
            string descr = "";
            string str1 = "", str2 = "", bckCmd = "";
            // Indexed by alarm mode. The DCON reply digit uses 0, 1 and 2 directly, and the Modbus
            // getter adds one to the mode coil, so momentary is 1 and latch is 2.
            string[] modeStr = { "Disable", "Momentary", "Latch" };

            // This label covers the DCON exchange only; the Modbus branch replaces it before each
            // of its four reads.
            p.cmdType = Var.ModuleMethod.DCONGet;
            p.cmdName = "CH" + chIndex.ToString() + "_" + Var.HiLoStr[HiLo] + "ALARM_CONFIG";
            // Auto is handled exactly like the old DCON protocol.
            switch (io.useProtocol) {
                case Var.ProtocolVersion.Auto:
                case Var.ProtocolVersion.DCONOldVersion:
                    str1 = str2 = "";
                    // Only the AI_25 module class gets a read command ("@AARLC"/"@AARHC" plus the
                    // channel in hex). For other classes str1 stays empty and p.cmd is empty.
                    if (io.module.moduleType == Var.ModuleClassType.AI_25) {
                        if (HiLo == Var.HiLoType.Low)
                            str1 = string.Format("@{0:X2}RLC{1:X1}", io.netAddress, chIndex);
                        else
                            str1 = string.Format("@{0:X2}RHC{1:X1}", io.netAddress, chIndex);
                    }
                    p.cmd = str1;
                    // The offline command list can stand in for the device reply. Modules flagged
                    // remote8K never use it.
                    if (io.hasOfflineCmdList && !io.module.remote8K) {
                        cmdIndex = -1;
                        descr = "";
                        if (HiLo == Var.HiLoType.Low)
                            descr = string.Format("CH{0}_LOW_ALARM", chIndex);
                        else
                            descr = string.Format("CH{0}_HIGH_ALARM", chIndex);

                        // Entries are keyed by the CHn_LOW_ALARM or CHn_HIGH_ALARM description,
                        // the same key the setter and the rewrite further down use.
                        bckCmd = io.GetCmd(descr, ref cmdIndex);
                        // A missing entry makes err OffLineCmdError; when the module is online,
                        // the real reply below replaces that status.
                        if (bckCmd == "" || cmdIndex < 0)
                            err = Var.ActionStatus.OffLineCmdError; //CmdNotSupport
                        else {
                            // The two hex digits just before the stored entry's last character are
                            // converted into one character. It becomes the first character of the
                            // synthetic reply, the one the reply check below tests.
                            string str = System.Convert.ToChar(System.Convert.ToByte(bckCmd.Substring(bckCmd.Length - 3, 2), 16)).ToString();
                            string cmd = "";
                            // Disable entries (DL/DH) store no limit, so a fixed body is used. For
                            // DL, "-010.000O0" after the prefix parses as limit -10, mode 0 and DO
                            // channel 0.
                            if (bckCmd.Substring(2, 2) == "DL" || bckCmd.Substring(2, 2) == "DH") {
                                if (bckCmd.Substring(2, 2) == "DL")
                                    cmd = "-010.000O0";
                                else
                                    cmd = "+010.000O0";
                            }
                            else if (bckCmd.Substring(2, 2) == "LO" || bckCmd.Substring(2, 2) == "HI") {
                                // Stored LO/HI entries follow the layout written by the setter
                                // after its prefix: "LO"/"HI" at 2, a 7-character limit at 4..10,
                                // 'C' at 11, a one-character channel at 12, the mode letter at 13,
                                // 'O' at 14 and the DO channel at 15. M becomes mode 1 and L
                                // becomes mode 2. Any other letter becomes mode 0.
                                if (bckCmd.Substring(13, 1) == "M")
                                    cmd = bckCmd.Substring(4, 7) + "1O" + bckCmd.Substring(15, 1);
                                else if (bckCmd.Substring(13, 1) == "L")
                                    cmd = bckCmd.Substring(4, 7) + "2O" + bckCmd.Substring(15, 1);
                                else
                                    cmd = bckCmd.Substring(4, 7) + "0O" + bckCmd.Substring(15, 1);
                            }
                            // The synthetic reply has the device reply layout: reply character at
                            // 0, address in hex at 1..2, limit at 3..9, mode digit at 10, 'O' at
                            // 11 and DO channel at 12. For example, an LO entry with letter M and
                            // DO 2 yields a body ending in "1O2".
                            str2 = string.Format("{0}{1:X2}{2}", str, io.netAddress, cmd);
                            err = 0;
                        }
                    }
                    // When online, the device reply overwrites both str2 and err. The offline
                    // lookup therefore only decides the result when io.isOffline is set.
                    if (!io.isOffline)
                        err = io.doDCONCmd(p, ref resLen, p.cmd, ref str2, ref rtn);
                    if (err == 0) {
                        p.responseTime = rtn;
                        p.rec = str2;
                        // Parsing depends on the fixed-width layout. Var.provider fixes the number
                        // format used to read the seven-character limit.
                        if (str2[0] == '!') {
                            limit = System.Convert.ToSingle(str2.Substring(3, 7), Var.provider);
                            alarmMode = System.Convert.ToInt16(str2.Substring(10, 1));
                            alarmDOCh = System.Convert.ToInt16(str2.Substring(12, 1));

                            // Each good reply rewrites the offline entry. Mode 0 becomes a DL/DH
                            // entry, mode 1 an LO/HI entry with M, and any other digit one with L.
                            // Every entry gets the "40" prefix and "21F" suffix, so positions
                            // 2..15 line up with the offline parsing above.
                            if (io.hasOfflineCmdList && !io.module.remote8K) {
                                cmdIndex = -1;
                                descr = "";
                                bckCmd = "";
                                string strCmd = "";
                                if (HiLo == Var.HiLoType.Low) {
                                    descr = string.Format("CH{0}_LOW_ALARM", chIndex);
                                    if (alarmMode == 0) {
                                        bckCmd = "40DLC" + chIndex.ToString() + "21F";
                                    }
                                    else if (alarmMode == 1) {
                                        // The seven limit characters and the DO digit are copied
                                        // unchanged from the reply, so a later offline read
                                        // returns the same text.
                                        bckCmd = "40LO" + str2.Substring(3, 7) + "C" + chIndex.ToString() + "MO" + str2.Substring(12, 1) + "21F";
                                    }
                                    else {
                                        bckCmd = "40LO" + str2.Substring(3, 7) + "C" + chIndex.ToString() + "LO" + str2.Substring(12, 1) + "21F";
                                    }
                                    io.UpdateCmd(ref cmdIndex, descr, bckCmd);
                                }
                                else {
                                    descr = string.Format("CH{0}_HIGH_ALARM", chIndex);
                                    if (alarmMode == 0) {
                                        bckCmd = "40DHC" + chIndex.ToString() + "21F";
                                    }
                                    else if (alarmMode == 1) {
                                        bckCmd = "40HI" + str2.Substring(3, 7) + "C" + chIndex.ToString() + "MO" + str2.Substring(12, 1) + "21F";
                                    }
                                    else {
                                        bckCmd = "40HI" + str2.Substring(3, 7) + "C" + chIndex.ToString() + "LO" + str2.Substring(12, 1) + "21F";
                                    }
                                    io.UpdateCmd(ref cmdIndex, descr, bckCmd);
                                }

                                // modeStr[alarmMode] requires the reply's mode digit to be 0, 1 or
                                // 2.
                                strCmd = string.Format("Alarm limit {0}, Alarm Mode {1}, DO Ch {2}", limit, modeStr[alarmMode], alarmDOCh);
                                io.UpdateDescr(ref io, descr, strCmd);
                            }
                            err = 0;
                        }
                        else
                            err = Var.ActionStatus.AckError;
                    }
                    break;

                // Four reads run in a fixed order: enable status, mode, limit and DO channel. Each
                // one sets p.cmdName (also the UpdateDescr key) and asks ModbusTable.GetModbus for
                // a function code (offset) and address. When no entry is found, it logs this and
                // sends a hand-built frame. err is reassigned at every step, so the status
                // returned is the one left by the last read.
                case Var.ProtocolVersion.ModbusRTU:
                case Var.ProtocolVersion.ModbusRTUOverTCP:
                case Var.ProtocolVersion.ModbusTCP:
                    short enableStatus = 0;
                    UInt16 startAddr = 0;
                    UInt16 offset = 1;
                    UInt16 reg = 0;

                    p.cmdType = Var.ModuleMethod.DCONGet;
                    p.cmdName = Var.CHStr(chIndex) + Var.HiLoStr[HiLo] + "AI_ALARM_ENABLE_STATUS";
                    str1 = "";
                    // If no entry is found, read-coils function 1 is used on built-in coil
                    // addresses.
                    if (!ModbusTable.GetModbus(io, ref p, ref offset, ref startAddr)) {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        offset = 1;
                        // Z2026 and ZT-2026 keep their alarm coils at 0x260 (low) and 0x240
                        // (high); other modules use 0x148 and 0x140.
                        if (io.module.ID == "Z2026" || io.module.ID == "ZT-2026") {
                            if (HiLo == Var.HiLoType.Low) { startAddr = 0x260; }
                            else { startAddr = 0x240; }
                        }
                        else {
                            if (HiLo == Var.HiLoType.Low) { startAddr = 0x148; }
                            else { startAddr = 0x140; }
                        }
                        // The frame is unit address, function code, address high byte, then
                        // address low byte plus the channel, and finally quantity 00 01. For
                        // example, a non-Z2026 module, high alarm, channel 3 uses 0x140, giving
                        // address bytes 01 and 43.
                        p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} 00 01", io.netAddress, offset, startAddr / 0x100, startAddr % 0x100 + (byte)chIndex);

                        byte[] frameA = Protocol.ModbusStrToByte(p.cmd);
                        byte[] inputRegA = new byte[1024];
                        err = io.doModbusCmd(p, (short)frameA.Length, frameA, ref resLen, inputRegA, ref rtn);
                        if (err == 0) {
                            // In a read-coils reply, byte 3 follows the address, function and byte
                            // count, so it holds this channel's enable bit.
                            enableStatus = inputRegA[3];
                            p.responseTime = rtn;
                            p.rec = Protocol.ModbusByteToStr(inputRegA, resLen);
                            err = 0;
                        }
                        else {
                            p.responseTime = rtn;
                            p.rec = Protocol.ModbusByteToStr(inputRegA, resLen);
                        }
                    }
                    else {
                        byte[] value = new byte[1];
                        // Through the table, one coil is read by ModFun.modReadCoils into a
                        // one-byte buffer.
                        err = ModFun.modReadCoils(io, ref p, offset, startAddr, 1, 1, value);
                        if (err == 0) {
                            enableStatus = (short)(value[0]);
                            err = 0;
                        }
                    }
                    // enableStatus is used directly as an index into Var.checksumStr for the text
                    // shown.
                    str1 = string.Format("{0}", Var.checksumStr[enableStatus]);
                    io.UpdateDescr(ref io, p.cmdName, str1);


                    p.cmdType = Var.ModuleMethod.DCONGet;
                    p.cmdName = Var.CHStr(chIndex) + Var.HiLoStr[HiLo] + "AI_ALARM_MODE";
                    if (!ModbusTable.GetModbus(io, ref p, ref offset, ref startAddr)) {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        offset = 1;
                        // When the alarm is disabled, the mode coil is not read at all and
                        // alarmMode is set to Var.CheckSum.Disable.
                        if (enableStatus == Var.CheckSum.Disable) { alarmMode = Var.CheckSum.Disable; }
                        else {
                            if (io.module.ID == "Z2026" || io.module.ID == "ZT-2026") {
                                if (HiLo == Var.HiLoType.Low) { startAddr = (UInt16)(0x2A0 + chIndex); }
                                else { startAddr = (UInt16)(0x280 + chIndex); }
                            }
                            else {
                                if (HiLo == Var.HiLoType.Low) { startAddr = (UInt16)(0x158 + chIndex); }
                                else { startAddr = (UInt16)(0x150 + chIndex); }
                            }
                            // Here the channel is added to startAddr before it is split into
                            // bytes. For example, 0x150 + 2 = 0x152 is sent as 01 52.
                            p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} 00 01", io.netAddress, offset, startAddr / 0x100, startAddr % 0x100);

                            byte[] frameA = Protocol.ModbusStrToByte(p.cmd);
                            byte[] inputRegA = new byte[1024];
                            err = io.doModbusCmd(p, (short)frameA.Length, frameA, ref resLen, inputRegA, ref rtn);
                            if (err == 0) {
                                // Coil value 0 maps to mode 1 (momentary) and 1 maps to mode 2
                                // (latch). This mirrors the setter, which turns the mode coil off
                                // for M.
                                alarmMode = (short)(inputRegA[3] + 1);

                                p.responseTime = rtn;
                                p.rec = Protocol.ModbusByteToStr(inputRegA, resLen);
                                err = 0;
                            }
                            else {
                                p.responseTime = rtn;
                                p.rec = Protocol.ModbusByteToStr(inputRegA, resLen);
                            }
                        }
                    }
                    else {
                        // The same rule as the fallback applies: an enabled alarm reads the mode
                        // coil through the table, and a disabled one skips the read.
                        if (enableStatus == Var.CheckSum.Disable) { alarmMode = Var.CheckSum.Disable; }
                        else {
                            byte[] value = new byte[1];
                            err = ModFun.modReadCoils(io, ref p, offset, startAddr, (ushort)(1), 1, value);
                            if (err == 0) {
                                alarmMode = (short)(value[0] + 1);
                                err = 0;
                            }
                        }
                    }
                    // A disabled alarm is shown as NONE under a name prefixed with GET_, not
                    // through modeStr.
                    if (enableStatus == Var.CheckSum.Disable) {
                        p.cmdName = "GET_" + Var.CHStr(chIndex) + Var.HiLoStr[HiLo] + "AI_ALARM_MODE";
                        str1 = string.Format("{0}", "NONE");
                    }
                    else {
                        str1 = string.Format("{0}", modeStr[alarmMode]);
                    }
                    io.UpdateDescr(ref io, p.cmdName, str1);


                    p.cmdType = Var.ModuleMethod.DCONGet;
                    p.cmdName = Var.CHStr(chIndex) + Var.HiLoStr[HiLo] + "ALARM_LIMIT";
                    if (!ModbusTable.GetModbus(io, ref p, ref offset, ref startAddr)) {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        // Function 3 reads a holding register. The limit is kept as the raw
                        // register value, not scaled to engineering units.
                        offset = 3;
                        if (io.module.ID == "Z2026" || io.module.ID == "ZT-2026") {
                            if (HiLo == Var.HiLoType.Low) { startAddr = (UInt16)(0x260 + chIndex); }
                            else { startAddr = (UInt16)(0x240 + chIndex); }
                        }
                        else {
                            // Non-Z2026 limit registers are 0xE8 (low) and 0xE0 (high) plus the
                            // channel.
                            if (HiLo == Var.HiLoType.Low) { startAddr = (UInt16)(0xE8 + chIndex); }
                            else { startAddr = (UInt16)(0xE0 + chIndex); }
                        }
                        p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} 00 01", io.netAddress, offset, startAddr / 0x100, startAddr % 0x100);

                        byte[] frameA = Protocol.ModbusStrToByte(p.cmd);
                        byte[] inputRegA = new byte[1024];
                        err = io.doModbusCmd(p, (short)frameA.Length, frameA, ref resLen, inputRegA, ref rtn);
                        if (err == 0) {
                            // The two data bytes form a big-endian word that is cast to short, so
                            // negative limits survive. For example, bytes FF 38 give 0xFF38, which
                            // is -200 as a short.
                            limit = (short)(inputRegA[3] * 0x100 + inputRegA[4]);
                            p.responseTime = rtn;
                            p.rec = Protocol.ModbusByteToStr(inputRegA, resLen);
                            err = 0;
                        }
                        else {
                            p.responseTime = rtn;
                            p.rec = Protocol.ModbusByteToStr(inputRegA, resLen);
                        }
                    }
                    else {
                        reg = 0;
                        // Through the table, the register comes back unsigned from
                        // ModFun.modReadInt and is cast to short for the same sign handling.
                        err = ModFun.modReadInt(io, ref p, offset, startAddr, ref reg);
                        if (err == 0) {
                            limit = (short)reg;
                        }
                    }
                    // Only the displayed text is scaled. The raw value is divided by the
                    // engineering factor for the channel's type code, so a factor of 100 would
                    // show -200 as -2. The ref limit stays raw.
                    str1 = string.Format("{0}", (limit / Var.gMEnginSize[io.useAITypeCode[chIndex]]));
                    io.UpdateDescr(ref io, p.cmdName, str1);


                    p.cmdType = Var.ModuleMethod.DCONGet;
                    p.cmdName = Var.CHStr(chIndex) + Var.HiLoStr[HiLo] + "AI_ALARM_DOCH";
                    if (!ModbusTable.GetModbus(io, ref p, ref offset, ref startAddr)) {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        // The DO channel fallback reads holding registers 0x148/0x140 plus the
                        // channel for every module, with no separate Z2026 addresses.
                        offset = 3;
                        if (HiLo == Var.HiLoType.Low) { startAddr = (UInt16)(0x148 + chIndex); }
                        else { startAddr = (UInt16)(0x140 + chIndex); }
                        p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} 00 01", io.netAddress, offset, startAddr / 0x100, startAddr % 0x100);

                        byte[] frameA = Protocol.ModbusStrToByte(p.cmd);
                        byte[] inputRegA = new byte[1024];
                        err = io.doModbusCmd(p, (short)frameA.Length, frameA, ref resLen, inputRegA, ref rtn);
                        if (err == 0) {
                            // Byte 4 is the low byte of the register, so only this byte becomes
                            // the DO channel.
                            alarmDOCh = inputRegA[4];
                            p.responseTime = rtn;
                            p.rec = Protocol.ModbusByteToStr(inputRegA, resLen);
                            err = 0;
                        }
                        else {
                            p.responseTime = rtn;
                            p.rec = Protocol.ModbusByteToStr(inputRegA, resLen);
                        }
                    }
                    else {
                        reg = 0;
                        err = ModFun.modReadInt(io, ref p, offset, startAddr, ref reg);
                        if (err == 0) {
                            alarmDOCh = (short)reg;
                        }
                    }
                    str1 = string.Format("{0}", alarmDOCh);
                    io.UpdateDescr(ref io, p.cmdName, str1);


                    // Until the first update finishes, the values just read are passed to the
                    // setter. A separate CmdDebug is used so that p keeps describing this read.
                    // needUpdateSetCmd is set for the call and cleared after it, and the setter's
                    // status is not used.
                    if (!io.hasFinishFirstUpdate) {
                        str1 = "";

                        //for alarm SET
                        CmdDebug m_p = new CmdDebug("SET");
                        m_p.needUpdateSetCmd = true;
                        //checksum 沒有加入 setting, 以 checksum == Disable 表達
                        if (enableStatus == Var.CheckSum.Disable) { str1 = "D"; }
                        else if (alarmMode == 1) { str1 = "M"; }
                        else { str1 = "L"; }

                        // limit is still raw here, which matches the setter's Modbus clamp: it
                        // compares against bounds multiplied by the engineering factor.
                        SetMultiAI_ChAlarmSetting_HiLo(io, ref m_p, HiLo, limit, chIndex, str1, alarmDOCh, io.useAITypeCode[chIndex]);
                        m_p.needUpdateSetCmd = false;
                    }
                    break;
            }
            return err;
        }
        /// <summary>
        /// Writes one channel's high or low alarm and returns 0 or the status of the first failing
        /// step. ModeStr "D" disables the alarm. In Modbus, "M" selects momentary and any other
        /// letter latch; in DCON, the letter is placed into the command unchanged. For DCON the
        /// limit is in engineering units, and for Modbus it is the raw register value.
        /// </summary>
        public static short SetMultiAI_ChAlarmSetting_HiLo(CIO io, ref CmdDebug p, short HiLo, float limit, short AIChIndex, string ModeStr, short DOChIndex, short typeCode) {
            short err = 0;
            short resLen = 0;
            short rtn = 0;

            p.cmdType = Var.ModuleMethod.DCONSet;
            p.cmdName = "CH" + AIChIndex.ToString() + "_MULTI_AI_" + Var.HiLoStr[HiLo] + "ALARM_CONFIG";
            if (HiLo == Var.HiLoType.Low) {
                // The test relies on the DCON protocol values being ordered below ModbusRTU. A low
                // limit is raised to the type minimum. For Modbus that bound is multiplied by the
                // engineering factor, so a minimum of -10 with factor 1000 becomes -10000.
                if (io.useProtocol < Var.ProtocolVersion.ModbusRTU) {
                    if (limit < Var.gTypeMin[typeCode]) { limit = Var.gTypeMin[typeCode]; }
                }
                else {
                    if (limit < (Var.gTypeMin[typeCode] * Var.gMEnginSize[typeCode])) { limit = Var.gTypeMin[typeCode] * Var.gMEnginSize[typeCode]; }
                }
            }
            else {
                // A high limit is lowered to the type maximum, scaled the same way for Modbus.
                if ((io.useProtocol) < Var.ProtocolVersion.ModbusRTU) {
                    if (limit > Var.gTypeMax[typeCode]) { limit = Var.gTypeMax[typeCode]; }
                }
                else {
                    if (limit > (Var.gTypeMax[typeCode] * Var.gMEnginSize[typeCode])) { limit = Var.gTypeMax[typeCode] * Var.gMEnginSize[typeCode]; }
                }
            }
            switch (io.useProtocol) {
                case Var.ProtocolVersion.Auto:
                case Var.ProtocolVersion.DCONOldVersion:
                    // Only AI_25 modules are handled. For any other class nothing is sent and err
                    // stays 0.
                    if (io.module.moduleType == Var.ModuleClassType.AI_25) {
                        string str1 = "", str2 = "", str3 = "";
                        int cmdIndex;
                        string strDesc = "", strCmd = "";

                        if (io.module.moduleType == Var.ModuleClassType.AI_25) {
                            // For these three module IDs, the digit layout of the limit depends on
                            // the type code. A type code not listed leaves str1 empty, which ends
                            // in BadCommand below unless ModeStr is D.
                            if (io.module.ID == "87026P" || io.module.ID == "Z2026" || io.module.ID == "ZT-2026") {
                                if (HiLo == Var.HiLoType.Low) {
                                    switch (typeCode) {
                                        case Var.TypeCode.U:
                                        case Var.TypeCode.V:
                                            // Non-negative values get an explicit '+', and
                                            // negative values keep the text Float2Str produces.
                                            // The getter reads back a seven-character limit field.
                                            if (limit >= 0.0f) { str3 = string.Format("+{0}", Utility.Float2Str(limit, 1, 4)); }
                                            else { str3 = string.Format("{0}", Utility.Float2Str(limit, 1, 4)); }
                                            // For example, address 1, channel 3, mode M and DO 1
                                            // give "@01LO" followed by the limit and "C3MO1".
                                            str1 = string.Format("@{0:X2}LO{1}C{2:X1}{3}O{4:X1}", io.netAddress, str3, AIChIndex, ModeStr, DOChIndex);
                                            break;

                                        // R and S types use a different Float2Str layout from U/V
                                        // and the current or millivolt types.
                                        case Var.TypeCode.R:
                                        case Var.TypeCode.S:
                                            if (limit >= 0.0f) { str3 = string.Format("+{0}", Utility.Float2Str(limit, 3, 2)); }
                                            else { str3 = string.Format("{0}", Utility.Float2Str(limit, 3, 2)); }
                                            str1 = string.Format("@{0:X2}LO{1}C{2:X1}{3}O{4:X1}", io.netAddress, str3, AIChIndex, ModeStr, DOChIndex);
                                            break;

                                        case Var.TypeCode.mA:
                                        case Var.TypeCode.mV:
                                        case Var.TypeCode.mA20:
                                        case Var.TypeCode.mA0_20:
                                            if (limit >= 0.0f) { str3 = string.Format("+{0}", Utility.Float2Str(limit, 2, 3)); }
                                            else { str3 = string.Format("{0}", Utility.Float2Str(limit, 2, 3)); }
                                            str1 = string.Format("@{0:X2}LO{1}C{2:X1}{3}O{4:X1}", io.netAddress, str3, AIChIndex, ModeStr, DOChIndex);
                                            break;
                                    }
                                }
                                else {
                                    switch (typeCode) {
                                        case Var.TypeCode.U:
                                        case Var.TypeCode.V:
                                            if (limit >= 0.0f) { str3 = string.Format("+{0}", Utility.Float2Str(limit, 1, 4)); }
                                            else { str3 = string.Format("{0}", Utility.Float2Str(limit, 1, 4)); }
                                            str1 = string.Format("@{0:X2}HI{1}C{2:X1}{3}O{4:X1}", io.netAddress, str3, AIChIndex, ModeStr, DOChIndex);
                                            break;

                                        case Var.TypeCode.R:
                                        case Var.TypeCode.S:
                                            if (limit >= 0.0f) { str3 = string.Format("+{0}", Utility.Float2Str(limit, 3, 2)); }
                                            else { str3 = string.Format("{0}", Utility.Float2Str(limit, 3, 2)); }
                                            str1 = string.Format("@{0:X2}HI{1}C{2:X1}{3}O{4:X1}", io.netAddress, str3, AIChIndex, ModeStr, DOChIndex);
                                            break;

                                        case Var.TypeCode.mA:
                                        case Var.TypeCode.mV:
                                        case Var.TypeCode.mA20:
                                        case Var.TypeCode.mA0_20:
                                            if (limit >= 0.0f) { str3 = string.Format("+{0}", Utility.Float2Str(limit, 2, 3)); }
                                            else { str3 = string.Format("{0}", Utility.Float2Str(limit, 2, 3)); }
                                            str1 = string.Format("@{0:X2}HI{1}C{2:X1}{3}O{4:X1}", io.netAddress, str3, AIChIndex, ModeStr, DOChIndex);
                                            break;
                                    }
                                }
                            }
                            else {
                                // Other AI_25 modules use one limit layout whatever the type code.
                                if (limit >= 0.0f) { str3 = string.Format("+{0}", Utility.Float2Str(limit, 3, 2)); }
                                else { str3 = string.Format("{0}", Utility.Float2Str(limit, 3, 2)); }
                                if (HiLo == Var.HiLoType.Low)
                                    str1 = string.Format("@{0:X2}LO{1}C{2:X1}{3}O{4:X1}", io.netAddress, str3, AIChIndex, ModeStr, DOChIndex);
                                else
                                    str1 = string.Format("@{0:X2}HI{1}C{2:X1}{3}O{4:X1}", io.netAddress, str3, AIChIndex, ModeStr, DOChIndex);
                            }
                        }
                        // Mode D replaces any command built above with the short disable form,
                        // which carries no limit or DO channel.
                        if (ModeStr == "D") {
                            if (HiLo == Var.HiLoType.Low)
                                str1 = string.Format("@{0:X2}DLC{1:X1}", io.netAddress, AIChIndex);
                            else
                                str1 = string.Format("@{0:X2}DHC{1:X1}", io.netAddress, AIChIndex);
                        }
                        p.cmd = str1;
                        // p.cmd has already been set to the empty string when this returns.
                        if (str1 == "") { return Var.ActionStatus.BadCommand; }
                        if (io.hasOfflineCmdList && !io.module.remote8K) {
                            cmdIndex = -1;
                            strDesc = "";
                            // The offline entry stores the command without its first three
                            // characters (lead character and two address digits). SetCmd is given
                            // the lead character as two hex digits, which yields the layout the
                            // getter parses from position 2 onward.
                            strCmd = str1.Substring(3);
                            if (HiLo == Var.HiLoType.Low) {
                                strDesc = string.Format("CH{0}_LOW_ALARM", AIChIndex);
                            }
                            else {
                                strDesc = string.Format("CH{0}_HIGH_ALARM", AIChIndex);
                            }
                            io.SetCmd(ref cmdIndex, string.Format("{0:X2}", System.Convert.ToByte(str1[0])), strDesc, strCmd, ref str2);
                            // p.cmdName takes the offline description key used by both methods.
                            p.cmdName = strDesc;
                            if (cmdIndex < 0)
                                err = Var.ActionStatus.OffLineCmdError; //CmdNotSupport
                            else
                                err = 0;
                        }
                        // When online, the device reply decides err and overrides the offline
                        // result. When offline, str2 is whatever SetCmd returned in it.
                        if (!io.isOffline)
                            err = io.doDCONCmd(p, ref resLen, p.cmd, ref str2, ref rtn);
                        if (err == 0) {
                            p.responseTime = rtn;
                            p.rec = str2;
                            // Any reply not starting with '!' counts as an acknowledge error.
                            if (str2[0] != '!') {
                                err = Var.ActionStatus.AckError;//CmdNotReady
                            }
                        }
                    }
                    break;

                case Var.ProtocolVersion.ModbusRTU:
                case Var.ProtocolVersion.ModbusRTUOverTCP:
                case Var.ProtocolVersion.ModbusTCP:
                    // Four writes follow: enable, mode, limit and DO channel. All four are
                    // attempted even after a failure, and firstErr keeps the first non-zero
                    // status. The fallback functions are 5 (write single coil) for the two coils
                    // and 6 (write single register) for the two registers.
                    UInt16 offset = 5;
                    UInt16 startAddr = 0;
                    short firstErr = 0;

                    p.cmdType = Var.ModuleMethod.DCONSet;
                    p.cmdName = Var.CHStr(AIChIndex) + Var.HiLoStr[HiLo] + "AI_ALARM_ENABLE_STATUS";
                    byte[] frameA;
                    byte[] inputRegA;
                    if (!ModbusTable.GetModbus(io, ref p, ref offset, ref startAddr)) {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        // Enable-coil fallbacks differ by module. 7005 uses 0x148/0x140 plus the
                        // channel and Z2026/ZT-2026 use 0x260/0x240 plus the channel. Every other
                        // module uses coil 0x105 whatever the channel. FF 00 is the Modbus value
                        // that turns a coil on.
                        if (io.module.ID == "7005") {
                            if (HiLo == Var.HiLoType.Low) {
                                p.cmd = string.Format("{0:X2} {1:X2} 01 {2:X2} FF 00", io.netAddress, offset, 0x48 + (byte)AIChIndex);
                            }
                            else {
                                p.cmd = string.Format("{0:X2} {1:X2} 01 {2:X2} FF 00", io.netAddress, offset, 0x40 + (byte)AIChIndex);
                            }
                        }
                        else if (io.module.ID == "Z2026" || io.module.ID == "ZT-2026") {
                            if (HiLo == Var.HiLoType.Low) {
                                p.cmd = string.Format("{0:X2} {1:X2} 02 {2:X2} FF 00", io.netAddress, offset, 0x60 + (byte)AIChIndex);
                            }
                            else {
                                p.cmd = string.Format("{0:X2} {1:X2} 02 {2:X2} FF 00", io.netAddress, offset, 0x40 + (byte)AIChIndex);
                            }
                        }
                        else {
                            p.cmd = string.Format("{0:X2} {1:X2} 01 05 FF 00", io.netAddress, offset);
                        }
                        // For D, the last five characters (the FF 00 value) are replaced with 00
                        // 00, so the coil is turned off.
                        if (ModeStr == "D") { p.cmd = p.cmd.Substring(0, p.cmd.Length - 5) + "00 00"; }
                        frameA = Protocol.ModbusStrToByte(p.cmd);
                        inputRegA = new byte[1024];
                        err = io.doModbusCmd(p, (short)frameA.Length, frameA, ref resLen, inputRegA, ref rtn);
                        if (err == 0) {
                            p.responseTime = rtn;
                            p.rec = Protocol.ModbusByteToStr(inputRegA, resLen);
                            err = 0;
                        }
                        else {
                            p.responseTime = rtn;
                            p.rec = Protocol.ModbusByteToStr(inputRegA, resLen);
                        }
                    }
                    else {
                        // With "D", the enable coil is written off here; otherwise it is written
                        // on. The fallback path above does the same.
                        if (ModeStr != "D") {
                            err = ModFun.modWriteSingleCoil(io, ref p, startAddr, true);
                            if (err == 0) { err = 0; }
                        }
                        else {
                            err = ModFun.modWriteSingleCoil(io, ref p, startAddr, false);
                        }
                    }
                    // Records this step's status only if no earlier step has failed.
                    if (firstErr == 0) { firstErr = err; }
                    p.cmdType = Var.ModuleMethod.DCONSet;
                    p.cmdName = Var.CHStr(AIChIndex) + Var.HiLoStr[HiLo] + "AI_ALARM_MODE";
                    if (!ModbusTable.GetModbus(io, ref p, ref offset, ref startAddr)) {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        // In the fallback, M writes the mode coil off (00 00) and any other letter
                        // writes it on (FF 00). The getter reads the coil back as its value plus
                        // one. Only this Z2026/ZT-2026 branch resets offset to 5; the others send
                        // offset as it stands.
                        if (io.module.ID == "Z2026" || io.module.ID == "ZT-2026") {
                            offset = 5;
                            if (HiLo == Var.HiLoType.Low) {
                                startAddr = 0x2A0;
                                if (ModeStr == "M")
                                    p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} 00 00", io.netAddress, offset, startAddr / 0x100, startAddr % 0x100 + (byte)AIChIndex);
                                else
                                    p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} FF 00", io.netAddress, offset, startAddr / 0x100, startAddr % 0x100 + (byte)AIChIndex);
                            }
                            else {
                                startAddr = 0x280;
                                if (ModeStr == "M")
                                    p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} 00 00", io.netAddress, offset, startAddr / 0x100, startAddr % 0x100 + (byte)AIChIndex);
                                else
                                    p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} FF 00", io.netAddress, offset, startAddr / 0x100, startAddr % 0x100 + (byte)AIChIndex);
                            }
                        }
                        else if (HiLo == Var.HiLoType.Low) {
                            // Non-Z2026 mode coils are 0x158 (low) and 0x150 (high), with the
                            // channel added to the low address byte.
                            startAddr = 0x158;
                            if (ModeStr == "M")
                                p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} 00 00", io.netAddress, offset, startAddr / 0x100, startAddr % 0x100 + (byte)AIChIndex);
                            else
                                p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} FF 00", io.netAddress, offset, startAddr / 0x100, startAddr % 0x100 + (byte)AIChIndex);
                        }
                        else {
                            startAddr = 0x150;
                            if (ModeStr == "M")
                                p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} 00 00", io.netAddress, offset, startAddr / 0x100, startAddr % 0x100 + (byte)AIChIndex);
                            else
                                p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} FF 00", io.netAddress, offset, startAddr / 0x100, startAddr % 0x100 + (byte)AIChIndex);
                        }
                        frameA = Protocol.ModbusStrToByte(p.cmd);
                        inputRegA = new byte[1024];
                        err = io.doModbusCmd(p, (short)frameA.Length, frameA, ref resLen, inputRegA, ref rtn);
                        if (err == 0) {
                            p.responseTime = rtn;
                            p.rec = Protocol.ModbusByteToStr(inputRegA, resLen);
                            err = 0;
                        }
                        else {
                            p.responseTime = rtn;
                            p.rec = Protocol.ModbusByteToStr(inputRegA, resLen);
                        }
                    }
                    else {
                        // Through the table, both M and D write the mode coil off, and any other
                        // letter writes it on.
                        if ((ModeStr == "M") || (ModeStr == "D")) {
                            err = ModFun.modWriteSingleCoil(io, ref p, startAddr, false);
                        }
                        else {
                            err = ModFun.modWriteSingleCoil(io, ref p, startAddr, true);
                        }
                        if (err == 0) { err = 0; }
                    }
                    if (firstErr == 0) { firstErr = err; }
                    p.cmdType = Var.ModuleMethod.DCONSet;
                    p.cmdName = Var.CHStr(AIChIndex) + Var.HiLoStr[HiLo] + "ALARM_LIMIT";
                    if (!ModbusTable.GetModbus(io, ref p, ref offset, ref startAddr)) {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        // Limit-register fallback: Z2026/ZT-2026 use 0x260/0x240 and others
                        // 0xE8/0xE0, plus the channel. The value goes out as the two bytes of its
                        // 16-bit two's-complement form. For example, -200 becomes (UInt16)(short)
                        // 65336 = 0xFF38, sent as FF 38, and any fractional part is dropped by the
                        // short cast.
                        offset = 6;
                        if (io.module.ID == "Z2026" || io.module.ID == "ZT-2026") {
                            if (HiLo == Var.HiLoType.Low) {
                                startAddr = 0x260;
                                p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} {4:X2} {5:X2}", io.netAddress, offset, startAddr / 0x100, startAddr % 0x100 + (byte)AIChIndex, (UInt16)(short)limit / 0x100, (UInt16)(short)limit % 0x100);
                            }
                            else {
                                startAddr = 0x240;
                                p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} {4:X2} {5:X2}", io.netAddress, offset, startAddr / 0x100, startAddr % 0x100 + (byte)AIChIndex, (UInt16)(short)limit / 0x100, (UInt16)(short)limit % 0x100);
                            }
                        }
                        else if (HiLo == Var.HiLoType.Low) {
                            startAddr = 0xE8;
                            p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} {4:X2} {5:X2}", io.netAddress, offset, startAddr / 0x100, startAddr % 0x100 + (byte)AIChIndex, (UInt16)(short)limit / 0x100, (UInt16)(short)limit % 0x100);
                        }
                        else {
                            startAddr = 0xE0;
                            p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} {4:X2} {5:X2}", io.netAddress, offset, startAddr / 0x100, startAddr % 0x100 + (byte)AIChIndex, (UInt16)(short)limit / 0x100, (UInt16)(short)limit % 0x100);
                        }
                        frameA = Protocol.ModbusStrToByte(p.cmd);
                        inputRegA = new byte[1024];
                        err = io.doModbusCmd(p, (short)frameA.Length, frameA, ref resLen, inputRegA, ref rtn);
                        if (err == 0) {
                            p.responseTime = rtn;
                            p.rec = Protocol.ModbusByteToStr(inputRegA, resLen);
                            err = 0;
                        }
                        else {
                            p.responseTime = rtn;
                            p.rec = Protocol.ModbusByteToStr(inputRegA, resLen);
                        }
                    }
                    else {
                        // Through the table, the limit is written as a short, so fractions are
                        // dropped here as well.
                        err = ModFun.modWriteInt(io, ref p, startAddr, (short)limit);
                        if (err == 0) { err = 0; }
                    }
                    if (firstErr == 0) { firstErr = err; }
                    p.cmdType = Var.ModuleMethod.DCONSet;
                    p.cmdName = Var.CHStr(AIChIndex) + Var.HiLoStr[HiLo] + "AI_ALARM_DOCH";
                    if (!ModbusTable.GetModbus(io, ref p, ref offset, ref startAddr)) {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        // DO-channel register fallback is 0x148/0x140 plus the channel for every
                        // module, with the channel number in the low data byte. The 7005 enable
                        // coils use the same numbers, but Modbus keeps coils and holding registers
                        // in separate tables.
                        offset = 6;
                        if (HiLo == Var.HiLoType.Low) {
                            startAddr = 0x148;
                            p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} 00 {4:X2}", io.netAddress, offset, startAddr / 0x100, startAddr % 0x100 + (byte)AIChIndex, (byte)DOChIndex);
                        }
                        else {
                            startAddr = 0x140;
                            p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} 00 {4:X2}", io.netAddress, offset, startAddr / 0x100, startAddr % 0x100 + (byte)AIChIndex, (byte)DOChIndex);
                        }
                        frameA = Protocol.ModbusStrToByte(p.cmd);
                        inputRegA = new byte[1024];
                        err = io.doModbusCmd(p, (short)frameA.Length, frameA, ref resLen, inputRegA, ref rtn);
                        if (err == 0) {
                            p.responseTime = rtn;
                            p.rec = Protocol.ModbusByteToStr(inputRegA, resLen);
                            err = 0;
                        }
                        else {
                            p.responseTime = rtn;
                            p.rec = Protocol.ModbusByteToStr(inputRegA, resLen);
                        }
                    }
                    else {
                        err = ModFun.modWriteInt(io, ref p, startAddr, DOChIndex);
                        if (err == 0) { err = 0; }
                    }
                    // An earlier failure takes precedence. If every earlier step succeeded, err is
                    // the DO write's own status.
                    if (firstErr != 0) { err = firstErr; }
                    break;

                // Any other protocol value is rejected with BadCommand.
                default:
                    err = Var.ActionStatus.BadCommand;//CmdNotReady
                    break;
            }
            return err;
        }

        /// <summary>
        /// Sets a temperature display format from CF. Only "F" is checked literally, and any other
        /// value selects the other setting. Returns 0 or a Var.ActionStatus code.
        /// </summary>
        public static short SetDisplayFormat(CIO io, ref CmdDebug p, string CF) {
            short err = 0;
            short resLen = 0;
            short rtn = 0;

            p.cmdType = Var.ModuleMethod.DCONSet;
            p.cmdName = "TEMPERATURE_DISPLAY_FORMAT";
            switch (io.useProtocol) {
                case Var.ProtocolVersion.Auto:
                case Var.ProtocolVersion.DCONOldVersion:
                    // Only AI_25 modules are handled; others return 0 with nothing sent.
                    if (io.module.moduleType == Var.ModuleClassType.AI_25) {
                        string str1 = "", str2 = "";

                        if (io.module.moduleType == Var.ModuleClassType.AI_25) {
                            // The DCON command is "~", the address in hex, "D" and CF. For
                            // example, address 0x05 with CF "F" gives "~05DF".
                            str1 = string.Format("~{0:X2}D{1}", io.netAddress, CF);
                        }
                        p.cmd = str1;
                        if (io.hasOfflineCmdList && !io.module.remote8K) {
                            int cmdIndex = -1;
                            string strCmd = str1.Substring(3);
                            // The offline key is TEMPERATURE_FORMAT, which differs from p.cmdName.
                            // The entry uses the same lead-hex-plus-body layout as the alarm
                            // entries.
                            io.SetCmd(ref cmdIndex, string.Format("{0:X2}", System.Convert.ToByte(str1[0])), "TEMPERATURE_FORMAT", strCmd, ref str2);
                            if (cmdIndex < 0)
                                err = Var.ActionStatus.OffLineCmdError; //CmdNotSupport
                            else
                                err = 0;
                        }
                        if (!io.isOffline)
                            err = io.doDCONCmd(p, ref resLen, p.cmd, ref str2, ref rtn);
                        if (err == 0) {
                            p.responseTime = rtn;
                            p.rec = str2;
                            // A reply not starting with '!' is an acknowledge error.
                            if (str2[0] != '!') {
                                err = Var.ActionStatus.AckError;//CmdNotReady
                            }
                        }
                    }
                    break;

                case Var.ProtocolVersion.ModbusRTU:
                case Var.ProtocolVersion.ModbusRTUOverTCP:
                case Var.ProtocolVersion.ModbusTCP:
                    UInt16 offset = 5;
                    // 0x010A is the default coil. If ModbusTable has no entry, this method only
                    // logs it and still writes through ModFun with offset and startAddr as they
                    // stand.
                    UInt16 startAddr = 0x010a;//266

                    if (!ModbusTable.GetModbus(io, ref p, ref offset, ref startAddr)) {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                    }

                    // Coil polarity is reversed for tTH8. There, F writes the coil off, while
                    // every other module writes it on for F.
                    if (io.module.ID == "tTH8") {
                        if (CF == "F") {
                            err = ModFun.modWriteSingleCoil(io, ref p, startAddr, false);
                        }
                        else {
                            err = ModFun.modWriteSingleCoil(io, ref p, startAddr, true);
                        }
                    }
                    else {
                        if (CF == "F") {
                            err = ModFun.modWriteSingleCoil(io, ref p, startAddr, true);
                        }
                        else {
                            err = ModFun.modWriteSingleCoil(io, ref p, startAddr, false);
                        }
                    }
                    if (err == 0) { err = 0; }
                    break;

                // Non-DCON, non-Modbus protocols get BadCommand.
                default:
                    err = Var.ActionStatus.BadCommand;//CmdNotReady
                    break;
            }
            return err;
        }
    }
}
