/*
 * Reads and writes digital-output power-on and safe patterns, the PIR alarm-on state, and
 * analog-input alarm latches, limits and alarm modes on I/O modules. Each method picks its path
 * from io.useProtocol: values below 1 send ASCII command strings, 1 to 3 use Modbus, and in the
 * switch-based methods any other value returns 0x0d. Each method records the command name, type,
 * sent text, reply and response time in the caller's CmdDebug. With an offline command list, the
 * ASCII paths build a reply from a stored command tail via io.GetCmd, or store the outgoing
 * command via io.SetCmd, and a live io.doDCONCmd call replaces that result whenever the module is
 * not offline. Modbus paths first ask ModbusTool.GetModbusCmd for a configured address and
 * otherwise fall back to built-in addresses keyed on the module ID string.
 */
using System;

namespace LANNOTRA {
    public static class AIProtocol {
        /// <summary>
        /// Fills PO with the power-on output pattern and SA with the safe output pattern, returning
        /// 0 on success. Both are ref, so after a failed step the caller's incoming value is what
        /// remains, and on the Modbus path that value is still stored in io.module.doPattern.
        /// </summary>
        public static short GetPower_Safe_AI(CIO io, ref CmdDebug p, ref ushort PO, ref ushort SA) {
            // i carries the status code and is overwritten by each stage that runs, so the value
            // returned comes from the last stage.
            short resultCode = 0, responseTime = 0, i = 0;
            String rec, cmd, respData, addr;
            short dataLength;
            byte[] dataSegment;
            int index = -1;
            string val = String.Empty, cmdWithTailNum = String.Empty;

            // These settings survive only on the ASCII path; the Modbus branch replaces p with a
            // new CmdDebug.
            p.cmdType = 0x0a;
            p.cmdName = "DO_POWER_ON_SAFE_VALUE";
            // Protocol values below 1, including -1, use the ASCII command; every other value
            // takes the Modbus branch.
            if (io.useProtocol < 1) {
                cmd = String.Empty;
                rec = String.Empty;
                if (io.module.moduleType == -1)
                    cmd = string.Format("~{0:X2}4", io.netAddress);
                p.cmd = cmd;
                // With a stored command list, a reply is synthesized from the stored tail so the
                // parsing below can work without the module.
                if (io.hasOfflineCmdList && !io.module.remote8K) {
                    index = -1;
                    cmdWithTailNum = io.GetCmd("DO_POWER_ON_SAFE_VALUE", ref index);
                    // An empty tail or a negative index means the list has no such entry. i
                    // becomes 0x0f, and when offline that code is returned as it is.
                    if (cmdWithTailNum == String.Empty || index < 0) {
                        i = 0x0f; // no such command                 
                    } else {
                        // The last three characters of the tail are a hex pair followed by one
                        // more character. The pair is parsed as a byte and becomes the reply's
                        // first character: a tail ending in 21F, as written below, gives 0x21,
                        // which is the '!' that the success check expects.
                        addr = Convert.ToChar(Convert.ToByte(cmdWithTailNum.Substring(cmdWithTailNum.Length - 3, 2), 16)).ToString();
                        // Characters 3 to 6 of the tail are the four hex digits of the two
                        // patterns, at the same offset where the rebuilt tail below places them.
                        respData = cmdWithTailNum.Substring(3, 4);
                        // The synthesized reply has the shape of a live one: marker, two-digit
                        // address, then the data. Address 1 with data A0FF gives "!01A0FF".
                        rec = string.Format("{0}{1:X2}{2}", addr, io.netAddress, respData);
                        i = 0x0;
                    }
                }
                // When online, the live call overwrites both i and rec, so the synthesized reply
                // only matters offline.
                if (!io.isOffline) {
                    i = io.doDCONCmd(p, ref resultCode, p.cmd, ref rec, ref responseTime);
                }
                if (i == 0) {
                    p.responseTime = responseTime;
                    p.rec = rec;
                    // Reply layout: index 0 holds the marker, 1-2 the address, 3-4 the power-on
                    // byte and 5-6 the safe byte. Tracing "!01A0FF" gives PO = 0xA0 and SA = 0xFF.
                    if (rec[0] == '!') {
                        PO = Convert.ToUInt16(rec.Substring(3, 2), 16);
                        SA = Convert.ToUInt16(rec.Substring(5, 2), 16);
                        // Refreshes the stored entry from this reply, so a later offline read
                        // returns the same values.
                        if (io.hasOfflineCmdList && !io.module.remote8K) {
                            index = -1;
                            cmdWithTailNum = io.GetCmd("DO_POWER_ON_SAFE_VALUE", ref index);
                            respData = rec.Substring(3);
                            // The three-character prefix keeps the data at index 3, where
                            // Substring(3, 4) above reads it. "!01A0FF" is stored as "7E5A0FF21F",
                            // and its last three characters feed the marker conversion above.
                            cmdWithTailNum = "7E5" + respData + "21F";
                            string updateDone = io.UpdateCmd(ref index, "DO_POWER_ON_SAFE_VALUE", cmdWithTailNum);
                            val = String.Format("Power on value {0}h, Safe value {1}h", PO.ToString("X2"), SA.ToString("X2"));
                            io.UpdateDescr(ref io, "DO_POWER_ON_SAFE_VALUE", val);
                            // doPattern is updated here only when the command list is in use; a
                            // plain online read leaves it unchanged.
                            io.module.doPattern.SafeValue = SA;
                            io.module.doPattern.PowerOnValue = PO;

                        }
                        i = 0;
                    }
                    else
                        i = 0x0c;
                } // success
            }
            else {
                // Modbus path. The caller's p is replaced here and again before the power-on read,
                // so on return p describes the power-on request.
                p = new CmdDebug("");
                // modAddr and regAddr are in-out arguments of GetModbusCmd and are shared by both
                // reads, so the power-on lookup starts from whatever the safe-value step left in
                // them.
                ushort modAddr = 1;
                ushort regAddr = 0;
                string addrStr = String.Empty;
                // Modules whose ID contains "XV" skip the safe-value read entirely; SA and
                // doPattern.SafeValue are then left untouched.
                if (io.module.ID.IndexOf("XV") < 0) {
                    p.cmdType = 0x0a;
                    p.cmdName = "MF_DO_SAFE_VALUE";
                    if (io.module.ID.IndexOf("XV") < 0) {
                        // A false result means there is no configured command. The code logs that
                        // and sends a hand-built request instead.
                        if (!ModbusTool.GetModbusCmd(io, ref p, -1, 1, ref modAddr, ref regAddr)) {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");
                            // Setup cmd
                            modAddr = 1;
                            // These IDs read from coil address 0x80; every other ID uses 0x60.
                            if (io.module.ID == "Z2026" || io.module.ID == "2002" || io.module.ID == "7002" || io.module.ID.IndexOf("DL30") >= 0 || io.module.ID == "XV308" || io.module.ID == "XV310" || io.module.ID.IndexOf("CL203") >= 0)
                                regAddr = 0x80;
                            else
                                regAddr = 0x60;
                            // Builds a Modbus read-coils request as hex text: slave address,
                            // function 01, start address high and low bytes, then the quantity
                            // doCh. For netAddress 1, regAddr 0x80 and 8 channels this gives "01
                            // 01 00 80 00 08".
                            p.cmd = String.Format("{0:X2} {1:X2} {2:X2} {3:X2} 00 {4:X2}", io.netAddress, modAddr, regAddr / 256, regAddr % 256, io.module.doCh);

                            // ModbusStrToByte turns the text into bytes, and req is the 1024-byte
                            // buffer that doModbusCmd fills with the reply.
                            byte[] buf = Protocol.ModbusStrToByte(p.cmd);
                            byte[] req = new Byte[1024];

                            i = io.doModbusCmd(p, (short)buf.Length, buf, ref resultCode, req, ref responseTime);
                            if (i == 0) {
                                // Only byte 3 of the reply buffer is taken, so SA holds at most
                                // eight coil states even when doCh is larger.
                                SA = req[3];
                                p.responseTime = responseTime;
                                p.rec = Protocol.ModbusByteToStr(req, resultCode);
                                i = 0;
                            }
                            else {
                                // On failure, the reply bytes and timing are still recorded for
                                // debugging, and SA keeps its incoming value.
                                p.responseTime = responseTime;
                                p.rec = Protocol.ModbusByteToStr(req, resultCode);

                            }
                        }
                        else {
                            // Modbus cmd support
                            dataSegment = new Byte[1];
                            // With a configured command, doCh coils are read, starting at the
                            // address GetModbusCmd returned, into a one-byte buffer whose byte
                            // becomes SA.
                            dataLength = io.module.doCh;

                            i = ModFun.modReadCoils(io, ref p, modAddr, regAddr, dataLength, 1, dataSegment);
                            if (i == 0) {
                                SA = dataSegment[0];
                                i = 0;
                            }
                        }

                        // This runs after either read, whether it succeeded or failed. The
                        // description shows SA as two hex digits plus "h", e.g. "FFh".
                        io.module.doPattern.SafeValue = SA;
                        addrStr = SA.ToString("X2") + "h";
                        io.UpdateDescr(ref io, p.cmdName, addrStr);
                    }
                }
                p = new CmdDebug("");
                p.cmdType = 0x0a;
                p.cmdName = "MF_DO_POWER_ON";
                // Same sequence as the safe value, under the name MF_DO_POWER_ON, and it runs for
                // every module ID including XV ones.
                if (!ModbusTool.GetModbusCmd(io, ref p, -1, 1, ref modAddr, ref regAddr)) {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                    // Setup cmd
                    modAddr = 1;
                    // These IDs use coil address 0xA0 and all others 0xC0. The request text is
                    // built as for the safe value, e.g. "01 01 00 C0 00 08".
                    if (io.module.ID == "Z2026" || io.module.ID.IndexOf("DL30") >= 0 || io.module.ID.IndexOf("CL203") >= 0)
                        regAddr = 0xa0;
                    else
                        regAddr = 0xc0;
                    p.cmd = String.Format("{0:X2} {1:X2} {2:X2} {3:X2} 00 {4:X2}", io.netAddress, modAddr, regAddr / 256, regAddr % 256, io.module.doCh);

                    byte[] buf = Protocol.ModbusStrToByte(p.cmd);
                    byte[] req = new Byte[1024];

                    i = io.doModbusCmd(p, (short)buf.Length, buf, ref resultCode, req, ref responseTime);
                    if (i == 0) {
                        // PO likewise comes only from byte 3 of the reply buffer.
                        PO = req[3];
                        p.responseTime = responseTime;
                        p.rec = Protocol.ModbusByteToStr(req, resultCode);
                        i = 0;
                    }
                    else {
                        p.responseTime = responseTime;
                        p.rec = Protocol.ModbusByteToStr(req, resultCode);

                    }
                }
                else {
                    // Modbus cmd support
                    dataSegment = new Byte[1];
                    dataLength = io.module.doCh;

                    i = ModFun.modReadCoils(io, ref p, modAddr, regAddr, dataLength, 1, dataSegment);
                    if (i == 0) {
                        PO = dataSegment[0];
                        i = 0;
                    }

                }
                // The value is stored and described whatever the read result, and the i left by
                // this step is what the method returns.
                io.module.doPattern.PowerOnValue = PO;
                addrStr = PO.ToString("X2") + "h";
                io.UpdateDescr(ref io, p.cmdName, addrStr);
            }


            return i;
        }

        /// <summary>
        /// Reads the PIR alarm-on state into alarmON. Returns 0 on success, 0x0c for a reply
        /// without '!', and 0x0d for an unknown protocol.
        /// </summary>
        public static short GetPIR_High_AlarmON(CIO io, ref CmdDebug p, ref short alarmON) {
            short resultCode = 0, responseTime = 0;
            short retCode = 0;

            p = new CmdDebug("");
            p.cmdType = -1;
            p.cmdName = "PIR_ALARM_ON";

            switch (io.useProtocol) {
                case -1:
                case 0:
                    String cmd = String.Empty, rec = String.Empty;
                    if (io.module.moduleType == -1)
                        cmd = string.Format("@{0:X2}RAO", io.netAddress);
                    p.cmd = cmd;
                    if (io.hasOfflineCmdList && !io.module.remote8K) {
                        // With a command list, the fixed reply "!010000" is used, which parses to
                        // alarmON 0; when online, the live call replaces it.
                        rec = "!010000";
                        retCode = 0;
                    }
                    if (!io.isOffline) {
                        retCode = io.doDCONCmd(p, ref resultCode, cmd, ref rec, ref responseTime);
                    }
                    if (retCode == 0) {
                        p.responseTime = responseTime;
                        p.rec = rec;
                        if (rec[0] == '!') {
                            // Characters 3 and 4 are parsed as a hex byte, so a reply "!0101"
                            // would give 1.
                            alarmON = Convert.ToInt16(rec.Substring(3, 2), 16);
                            retCode = 0;
                        }
                        else
                            retCode = 0x0c;
                    }
                    break;
                case 1:
                case 2:
                case 3:
                    // I-8K/I-7K Modbus
                    short moduleStatus = 0;
                    p = new CmdDebug("");
                    p.cmdType = -1;
                    p.cmdName = "PIR_ALARM_ON";

                    // Start values for GetModbusCmd; unless it replaces them, the read uses 0x01
                    // and 0x130 in that order.
                    ushort regAddrL = 0x130;

                    ushort regAddr = 0x01;
                    byte[] byteArray = new byte[2];
                    String moduleFunId = String.Empty;
                    // This path has no hand-built request: after logging, the read goes ahead with
                    // the current values.
                    if (!ModbusTool.GetModbusCmd(io, ref p, -1, 1, ref regAddr, ref regAddrL)) {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                    }

                    // One coil is read into the two-byte buffer, and alarmON receives the whole
                    // first byte.
                    retCode = ModFun.modReadCoils(io, ref p, regAddr, regAddrL, 1, 1, byteArray);
                    if (retCode == 0) {
                        alarmON = byteArray[0];
                    }
                    break;
                default:
                    retCode = 0x0d;
                    break;
            }
            return retCode;
        }



        // chIndex == -1, CA, clears all latch alarm values?
        public static short ClearAI_AlarmLatch(CIO io, ref CmdDebug p, short hilo, short chIndex) {
            // chIndex -1 selects the CA form and, on the Modbus fallback, every channel's coil.
            // Otherwise hilo 0 picks the low-alarm latch of one channel and any other value picks
            // the high one. Returns 0 on success, 0x0c for a reply without '!', and 0x0d for an
            // unknown protocol.
            short resultCode = 0, responseTime = 0;
            short retCode = 0;

            // The command name is built before the PIR adjustment below, so it still shows the
            // channel the caller passed.
            p.cmdType = 0x14;
            if (chIndex == -1)
                p.cmdName = "ALARM_LATCH";
            else
                p.cmdName = Var.CHStr(chIndex) + Var.HiLoStr[hilo] + "ALARM_LATCH";

            switch (io.useProtocol) {
                case -1:
                case 0:
                    // Modules whose moduleType is not -1 send nothing and return 0.
                    if (io.module.moduleType == -1) {
                        String cmd = String.Empty, rec = String.Empty;
                        // This also turns a chIndex of -1 into 0, so these PIR modules never
                        // receive the CA form.
                        if (io.module.ID.IndexOf("PIR130") >= 0 || io.module.ID.IndexOf("PIR230") >= 0 || io.module.ID.IndexOf("PIR131") >= 0 || io.module.ID.IndexOf("PIR231") >= 0)
                            // Merge ID0~AAA to ID0
                            chIndex = 0;
                        if (io.module.moduleType == -1) {
                            if (chIndex == -1)
                                cmd = String.Format("@{0:X2}CA", io.netAddress);
                            else {
                                if (hilo == 0) // CLC[checksum if any]
                                {
                                    // The channel digit count follows aiCh: two hex digits above
                                    // 16 channels, one otherwise. Address 2 with channel 3 gives
                                    // "@02CLC03" or "@02CLC3", and the high form uses CHC.
                                    if (io.module.aiCh > 16)
                                        cmd = String.Format("@{0:X2}CLC{1:X2}", io.netAddress, chIndex);
                                    else
                                        cmd = String.Format("@{0:X2}CLC{1:X1}", io.netAddress, chIndex);
                                }
                                else {
                                    if (io.module.aiCh > 16)
                                        cmd = String.Format("@{0:X2}CHC{1:X2}", io.netAddress, chIndex);
                                    else
                                        cmd = String.Format("@{0:X2}CHC{1:X1}", io.netAddress, chIndex);
                                }
                            }
                        }
                        p.cmd = cmd;
                        // Offline, the reply is fixed as "!01" with retCode 0, and p.rec and
                        // p.responseTime stay untouched; this method has no command-list branch.
                        if (io.isOffline) {
                            rec = "!01"; retCode = 0;
                        }
                        else {
                            retCode = io.doDCONCmd(p, ref resultCode, cmd, ref rec, ref responseTime);
                            if (retCode == 0) {
                                p.responseTime = responseTime;
                                p.rec = rec;
                                if (rec[0] != '!') {
                                    retCode = 0x0c;
                                }
                            }
                        }
                    }
                    break;
                case 1:
                case 2:
                case 3:
                    // I-8K/I-7K Modbus
                    
                    // CA, chIndex == -1      
                    // CLC0/CLC1, hilo= lo, chIndex= 0 or 1          
                    // CHC0/CHC1, hilo= hi, chIndex= 0 or 1          

                    ushort modAddrR = 5;
                    ushort regAddr = 0;
                    string Coil_8K = String.Empty;
                    bool allChannels = false;

                    // When GetModbusCmd succeeds, its address is kept and one coil is written,
                    // because allChannels stays false. A false return lets the fallback choose
                    // regAddr from the module ID.
                    if (!ModbusTool.GetModbusCmd(io, ref p, chIndex, 1, ref modAddrR, ref regAddr)) {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        // Every channel (-1) starts at channel 0's coil; the other channels'
                        // coils are written after it below.
                        allChannels = chIndex == -1;
                        if (allChannels)
                            chIndex = 0;
                        // User cmd not define, 8K hard cording cmd address
                        if (io.module.ID == "7026") {
                            // For ID 7026, low alarms use 0x1A0 plus the channel and high alarms
                            // 0x180 plus the channel; hilo 1 with channel 2 gives 0x182.
                            if (hilo == 0)
                                regAddr = (ushort)(0x1a0 + chIndex);
                            else
                                regAddr = (ushort)(0x180 + chIndex);
                        }

                        else if (io.module.ID == "Z2026" || io.module.ID == "ZT-2026") {
                            // For the Z2026 IDs, low alarms start at 0x2E0 and high alarms at
                            // 0x2C0, each offset by the channel.
                            if (hilo == 0)
                                regAddr = (ushort)(0x2e0 + chIndex);
                            else
                                regAddr = (ushort)(0x2c0 + chIndex);
                        }

                        else if (io.module.ID == "tAD4P2C2" || io.module.ID == "7002" || io.module.ID == "7005" || io.module.ID.IndexOf("DL303") >= 0 || io.module.ID.IndexOf("DL302") >= 0 || io.module.ID.IndexOf("DL301") >= 0 || io.module.ID == "XV308" || io.module.ID == "XV310" || io.module.ID.IndexOf("CL203") >= 0) {
                            // In this group, low alarms use 0x120 and high alarms 0x130 plus the
                            // channel. Clearing every low alarm on a 4-channel 7002 writes 0x120,
                            // 0x121, 0x122 and 0x123 in turn.
                            if (hilo == 0)
                                regAddr = (ushort)(0x120 + chIndex);
                            else
                                regAddr = (ushort)(0x130 + chIndex);
                        }

                        else if (io.module.ID.IndexOf("CL212") >= 0) {
                            // IDs containing CL212 start low alarms at 0x122 and share the 0x130
                            // base for high alarms.
                            if (hilo == 0)
                                regAddr = (ushort)(0x122 + chIndex);
                            else
                                regAddr = (ushort)(0x130 + chIndex);
                        }

                        else
                            regAddr = 0x107;
                    }

                    // Writing the coil as true triggers the clear. The write happens whether the
                    // address came from GetModbusCmd or from the fallback. For every channel on a
                    // module with a coil per channel, the coils of the other AI channels follow.
                    retCode = ModFun.modWriteSingleCoil(io, ref p, regAddr, true);
                    // 0x107 is one coil for the whole module, so no per-channel loop runs for it.
                    // The loop stops at the first failed write and returns that code.
                    for (short ch = 1; allChannels && regAddr != 0x107 && ch < io.module.aiCh && retCode == 0; ch++)
                        retCode = ModFun.modWriteSingleCoil(io, ref p, (ushort)(regAddr + ch), true);
                    break;

                default:
                    retCode = 0x0d;
                    break;
            }
            return retCode;
        }

        // float limit: if rangeCode == 255, limit is the process variable type;
        public static short SetSimpleAI_AlarmLimit(CIO io, ref CmdDebug p, short chIndex, short rangeCode, short HiLo, float limit) {
            // Writes a low (HiLo 0) or high alarm limit for all channels (chIndex -1) or for one
            // channel. The limit is first clamped against the range tables, then sent as text with
            // a chosen decimal count over ASCII, or cast to a 16-bit integer over Modbus.
            short resultCode = 0, responseTime = 0;
            short retCode = 0;
            short decPointDesired = 0;
            string valStr = String.Empty, setStr = String.Empty;
            // p is replaced with a fresh CmdDebug, so anything the caller put in it is discarded.
            p = new CmdDebug("");
            p.cmdType = 0x0b;
            if (chIndex == -1)
                p.cmdName = Var.HiLoStr[HiLo] + "ALARM_LIMIT";
            else
                p.cmdName = Var.CHStr(chIndex) + Var.HiLoStr[HiLo] + "ALARM_LIMIT";

            if (io.useProtocol < 1) {
                // Check protocol, newer protocol will allow you to set limit in any dot position as long as it
                // falls in the right range.
                if (rangeCode != 255) {
                    if (HiLo == 0) {
                        if (limit < Var.gTypeMin[rangeCode]) limit = Var.gTypeMin[rangeCode];
                    }
                    else {
                        if (limit > Var.gTypeMax[rangeCode]) limit = Var.gTypeMax[rangeCode];
                    }

                }
                if (rangeCode == 255) {
                    float absVal;
                    if (limit >= 0) absVal = limit;
                    else absVal = -1 * limit;
                    if (absVal >= 0 && absVal < 10)
                        decPointDesired = 4;
                    else if (absVal >= 10 && absVal < 100)
                        decPointDesired = 3;
                    else if (absVal >= 100 && absVal < 1000)
                        decPointDesired = 2;
                    else if (absVal >= 1000 && absVal < 10000) 
                        decPointDesired = 1;
                    else if (absVal >= 10000 && absVal < 20000)
                        decPointDesired = 0;

                    // Take w point instead
                    decPointDesired = io.module.alarmDotPoint[chIndex].wPoint;
                }
                else if (rangeCode == 254) {
                    // Range code 254 sends no decimals.
                    decPointDesired = 0;
                }
                else {
                    // Decimal count per range code. A code not listed keeps 0 and is sent with no
                    // decimals; range 5, for example, gives 4.
                    switch (rangeCode) {
                        case 0:
                            decPointDesired = 3;
                            break;
                        case 1:
                            decPointDesired = 3;
                            break;
                        case 2:
                            decPointDesired = 2;
                            break;
                        case 3:
                            decPointDesired = 2;
                            break;
                        case 4:
                            decPointDesired = 4;
                            break;
                        case 5:
                            decPointDesired = 4;
                            break;
                        case 6:
                            decPointDesired = 3;
                            break;
                        case 7:
                            decPointDesired = 3;
                            break;
                        case 8:
                            decPointDesired = 3;
                            break;
                        case 9:
                            decPointDesired = 4;
                            break;
                        case 10:
                            decPointDesired = 4;
                            break;
                        case 11:
                            decPointDesired = 2;
                            break;
                        case 12:
                            decPointDesired = 2;
                            break;
                        case 13:
                            decPointDesired = 3;
                            break;
                        case 14:
                            decPointDesired = 2;
                            break;
                        case 15:
                            decPointDesired = 1;
                            break;
                        case 16:
                            decPointDesired = 2;
                            break;
                        case 17:
                            decPointDesired = 1;
                            break;
                        case 18:
                            decPointDesired = 1;
                            break;
                        case 19:
                            decPointDesired = 1;
                            break;
                        case 20:
                            decPointDesired = 1;
                            break;
                        case 21:
                            decPointDesired = 1;
                            break;
                        case 22:
                            decPointDesired = 1;
                            break;
                        case 23:
                            decPointDesired = 1;
                            break;
                        case 24:
                            decPointDesired = 1;
                            break;
                        case 26:
                            decPointDesired = 3;
                            break;
                        case 32:
                        case 33:
                        case 34:
                        case 35:
                        case 36:
                        case 37:
                        case 38:
                        case 39:
                        case 40:
                        case 41:
                        case 42:
                        case 43:
                        case 44:
                        case 45:
                        case 96:
                        case 97:
                        case 98:
                        case 99:
                        case 100:
                        case 101:
                        case 102:
                        case 103:
                        case 104:
                        case 105:
                        case 106:
                        case 107:
                        case 108:
                        case 112:
                        case 113:
                        case 114:
                        case 115:
                        case 116:
                        case 117:
                        case 118:
                        case 119:
                            decPointDesired = 2;
                            break;
                    }
                }
            }
            else {
                // Modbus-bound limits. For range 7, a low limit below 4000 is raised to 4000 and a
                // high limit above 20000 is capped at 20000.
                if (rangeCode == 7) {
                    if (HiLo == 0) { // Low limit
                        if (limit < (float)4000.0)
                            limit = (float)4000.0;
                    }
                    else { // High limit 
                        if (limit < (float)4000.0)
                            limit = (float)20000.0;
                        else if (limit > (float)20000.0)
                            limit = (float)20000.0;
                    }
                }
                else {
                    // Other ranges clamp against the table limits scaled by gMEnginSize for that
                    // range; a table max of 10 with a size of 1000 caps the high limit at 10000.
                    if (HiLo == 0) { // Low limit
                        if (limit < Var.gTypeMin[rangeCode] * Var.gMEnginSize[rangeCode])
                            limit = Var.gTypeMin[rangeCode] * Var.gMEnginSize[rangeCode];
                    }
                    else { // High limit 
                        if (limit > Var.gTypeMax[rangeCode] * Var.gMEnginSize[rangeCode])
                            limit = Var.gTypeMax[rangeCode] * Var.gMEnginSize[rangeCode];
                    }
                }
            }
            // On the ASCII path, modules whose moduleType is not -1 send nothing and return 0.
            switch (io.useProtocol) {
                case -1:
                case 0:
                    if (io.module.moduleType == -1) {
                        String cmd = String.Empty, rec = String.Empty;
                        if (io.module.moduleType == -1) {
                            // For each count from 0 to 4, the two widths passed to
                            // Utility.Float2Str add up to 5. For counts 1 to 4 the sign is written
                            // explicitly and the magnitude is formatted. Count -1 uses a six-digit
                            // zero-padded format, and any other count returns 0x04 before anything
                            // is sent.
                            switch (decPointDesired) {
                                case -1:
                                    valStr = String.Format("+{0:000000}", limit);
                                    break;
                                case 0:
                                    valStr = String.Format("+{0}", Utility.Float2Str(limit, 5, 0));
                                    break;
                                case 1:
                                    if (limit >= 0)
                                        valStr = String.Format("+{0}", Utility.Float2Str(limit, 4, 1));
                                    else
                                        valStr = String.Format("-{0}", Utility.Float2Str(Math.Abs(limit), 4, 1));
                                    break;
                                case 2:
                                    if (limit >= 0)
                                        valStr = String.Format("+{0}", Utility.Float2Str(limit, 3, 2));
                                    else
                                        valStr = String.Format("-{0}", Utility.Float2Str(Math.Abs(limit), 3, 2));
                                    break;
                                case 3:
                                    if (limit >= 0)
                                        valStr = String.Format("+{0}", Utility.Float2Str(limit, 2, 3));
                                    else
                                        valStr = String.Format("-{0}", Utility.Float2Str(Math.Abs(limit), 2, 3));
                                    break;
                                case 4:
                                    if (limit >= 0)
                                        valStr = String.Format("+{0}", Utility.Float2Str(limit, 1, 4));
                                    else
                                        valStr = String.Format("-{0}", Utility.Float2Str(Math.Abs(limit), 1, 4));
                                    break;
                                default:
                                    return 0x04;
                            }
                            // For example, address 1 with valStr "+050.00" gives "@01HI+050.00";
                            // the per-channel form appends C and the channel.
                            if (chIndex == -1) {
                                if (HiLo == 0) {
                                    cmd = String.Format("@{0:X2}LO{1}", io.netAddress, valStr);
                                }
                                else {
                                    cmd = String.Format("@{0:X2}HI{1}", io.netAddress, valStr);
                                }
                            }
                            else {
                                string chStr = (io.module.aiCh > 16) ? chIndex.ToString("X2") : chIndex.ToString("X");
                                if (HiLo == 0) {
                                    // The channel digit width follows the read commands: two hex
                                    // digits above 16 channels, one otherwise.
                                    cmd = String.Format("@{0:X2}LO{1}C{2}", io.netAddress, valStr, chStr);
                                }
                                else {
                                    cmd = String.Format("@{0:X2}HI{1}C{2}", io.netAddress, valStr, chStr);
                                }
                            }
                        }
                        p.cmd = cmd;
                        // With a command list, the command minus "@" and the address ("HI+050.00"
                        // in the example above) is stored under a name such as
                        // SET_HIGH_ALARM_LIMIT or CH2_LOW_ALARM_LIMIT. It is keyed by "40", the
                        // hex of the first character, and a negative index afterwards gives 0x0f.
                        if (io.hasOfflineCmdList && !io.module.remote8K) {
                            int index = -1;
                            String valueStr = cmd.Substring(3);
                            String getCmd = String.Empty;
                            if (chIndex == -1) {
                                if (HiLo == 0) getCmd = "SET_LOW_ALARM_LIMIT";
                                else getCmd = "SET_HIGH_ALARM_LIMIT";
                            }
                            else {
                                if (HiLo == 0) getCmd = String.Format("CH{0}_LOW_ALARM_LIMIT", chIndex);
                                else getCmd = String.Format("CH{0}_HIGH_ALARM_LIMIT", chIndex);
                            }
                            io.SetCmd(ref index, String.Format("{0:X2}", Convert.ToByte(cmd[0])), getCmd, valueStr, ref rec);
                            if (index < 0)
                                retCode = 0x0f;
                            else
                                retCode = 0;
                        }
                        // Online, the live reply replaces the command-list result; otherwise the
                        // rec returned by SetCmd is the one checked for '!'.
                        if (!io.isOffline) {
                            retCode = io.doDCONCmd(p, ref resultCode, p.cmd, ref rec, ref responseTime);
                        }
                        if (retCode == 0) {
                            p.responseTime = responseTime;
                            p.rec = rec;
                            if (rec[0] != '!') {
                                retCode = 0x0c;
                            }
                        }
                    }
                    break;
                case 1:
                case 2:
                case 3:
                    // I-8K/I-7K Modbus
                    ushort modAddrR = 0;
                    ushort regAddrL = 0;
                    String strToSend = String.Empty;
                    // regAddrL is the fifth and modAddrR the sixth argument, and only modAddrR
                    // reaches the write below.
                    if (!ModbusTool.GetModbusCmd(io, ref p, chIndex, 1, ref regAddrL, ref modAddrR)) {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        // User cmd not define, 8K hard cording cmd address
                        if (chIndex == -1) {
                            if (HiLo == 0)
                                modAddrR = 0xe0;
                            else
                                modAddrR = 0xe1;
                        }
                        else {
                            if (HiLo == 0) modAddrR = (ushort)(0xe8 + chIndex);
                            else modAddrR = (ushort)(0xe0 + chIndex);
                        }
                    }
                    // The float is cast to short, so any fraction is dropped toward zero: 123.9 is
                    // written as 123.
                    retCode = ModFun.modWriteInt(io, ref p, modAddrR, (short)limit);
                    break;
                default:
                    retCode = 0x0d;
                    break;
            }
            return retCode;
        }

        public static short GetSimpleAI_AlarmLimit(CIO io, ref CmdDebug p, short chIndex, short HiLo, ref float limit) {
            // Reads a low (HiLo 0) or high alarm limit into limit. On the ASCII path it also
            // records how many digits followed the decimal separator, which SetSimpleAI_AlarmLimit
            // reuses to format range-255 limits.
            short resultCode = 0, responseTime = 0;
            short retCode = 0;
            short decimalPointInDigital = 0;
            string addrStr = String.Empty, val = String.Empty, val2 = String.Empty;
            p.cmdType = 0x0a;
            if (chIndex == -1)
                p.cmdName = Var.HiLoStr[HiLo] + "ALARM_LIMIT";
            else
                p.cmdName = Var.CHStr(chIndex) + Var.HiLoStr[HiLo] + "ALARM_LIMIT";

            if (io.useProtocol < 1) {
                String cmd = String.Empty, rec = String.Empty;
                int index = -1;
                String getCmd = String.Empty, cmdTailNum = String.Empty, val3 = String.Empty;
                // Commands are "@AARL" or "@AARH" for all channels, or "@AARLC" or "@AARHC" plus
                // the channel in one hex digit (two above 16 channels), e.g. "@01RHC3".
                if (io.module.moduleType == -1) {
                    if (chIndex == -1) {
                        if (HiLo == 0) {
                            cmd = String.Format("@{0:X2}RL", io.netAddress);
                        }
                        else {
                            cmd = String.Format("@{0:X2}RH", io.netAddress);
                        }
                    }
                    else {
                        string chStr = chIndex.ToString();
                        if (io.module.aiCh > 16)
                            chStr = chIndex.ToString("X2");
                        else
                            chStr = chIndex.ToString("X");
                        if (HiLo == 0) {
                            cmd = String.Format("@{0:X2}RLC{1}", io.netAddress, chStr);
                        }
                        else {
                            cmd = String.Format("@{0:X2}RHC{1}", io.netAddress, chStr);
                        }
                    }
                }
                p.cmd = cmd;
                // With a command list, a reply is rebuilt from the stored entry: the seven
                // characters after a four-character prefix are the value, and the hex pair before
                // the last character becomes the marker. "40LO+050.0021F" at address 1 gives
                // "!01+050.00".
                if (io.hasOfflineCmdList && !io.module.remote8K) {
                    index = -1;
                    getCmd = String.Empty;
                    if (chIndex == -1) {
                        if (HiLo == 0) getCmd = "SET_LOW_ALARM_LIMIT";
                        else getCmd = "SET_HIGH_ALARM_LIMIT";
                    }
                    else {
                        if (HiLo == 0) getCmd = "CH" + chIndex + "_LOW_ALARM_LIMIT";
                        else getCmd = "CH" + chIndex + "_HIGH_ALARM_LIMIT";
                    }
                    cmdTailNum = io.GetCmd(getCmd, ref index);
                    if (cmdTailNum == String.Empty || index < 0)
                        retCode = 0x0f; // no such command
                    else {
                        addrStr = Convert.ToChar(Convert.ToByte(cmdTailNum.Substring(cmdTailNum.Length - 3, 2), 16)).ToString();
                        val2 = cmdTailNum.Substring(4, 7);
                        rec = String.Format("{0}{1:X2}{2}", addrStr, io.netAddress, val2); // rec = "<Addr># + <value> converted from tail cmd>
                        retCode = 0;
                    }
                }
                // Online, the live call replaces both retCode and rec, including a 0x0f from the
                // lookup above.
                if (!io.isOffline) {
                    retCode = io.doDCONCmd(p, ref resultCode, p.cmd, ref rec, ref responseTime);
                }
                if (retCode == 0) {
                    p.responseTime = responseTime;
                    p.rec = rec;
                    if (rec[0] == '!') {
                        // The text after the marker and address is parsed with Var.provider, so
                        // "!01+050.00" gives 50.
                        limit = Convert.ToSingle(rec.Substring(3), Var.provider);

                        decimalPointInDigital = 2; // default is 2
                        if (rec.IndexOf(".") >= 0) {
                            // The digit count after the separator is the reply length minus the
                            // separator's position plus one. For "!01+050.00", '.' sits at 7, so
                            // 10 - 8 = 2. A comma is also accepted as the separator.
                            decimalPointInDigital = (short)(rec.IndexOf(".") + 1);
                        }
                        else if (rec.IndexOf(",") >= 0) {
                            decimalPointInDigital = (short)(rec.IndexOf(",") + 1);
                        }
                        else if (rec.IndexOf(".") < 0) {
                            decimalPointInDigital = -1;
                        }
                        else if (rec.IndexOf(",") < 0) {
                            decimalPointInDigital = -1;
                        }
                        // Channel -1 shares slot 0 with channel 0, and the slot is created on
                        // first use.
                        int arrayIndex = 0;
                        if (chIndex == -1)
                            arrayIndex = 0;
                        else
                            arrayIndex = chIndex;
                        if (io.module.alarmDotPoint[arrayIndex] == null) {
                            io.module.alarmDotPoint[arrayIndex] = new alarmWPoint();
                        }
                        if (decimalPointInDigital == -1)
                            io.module.alarmDotPoint[arrayIndex].wPoint = -1; // not possible
                        else
                            io.module.alarmDotPoint[arrayIndex].wPoint = (short)(rec.Length - decimalPointInDigital); // dot position

                        // Rewrites the stored entry from this reply as a prefix, the value, an
                        // optional "C" with the decimal channel, and the tail, e.g.
                        // "40LO+050.00C321F", so later offline reads return this value. The
                        // description then gets the parsed limit.
                        if (io.hasOfflineCmdList && !io.module.remote8K) {
                            index = -1;
                            getCmd = String.Empty;
                            cmdTailNum = String.Empty;
                            val = String.Empty;
                            val3 = String.Empty;
                            if (chIndex == -1) {
                                if (HiLo == 0) {
                                    getCmd = "SET_LOW_ALARM_LIMIT";
                                    cmdTailNum = io.GetCmd(getCmd, ref index);
                                    val3 = rec.Substring(3);
                                    cmdTailNum = "40LO" + val3 + "21F";
                                    val = io.UpdateCmd(ref index, getCmd, cmdTailNum);
                                }
                                else {
                                    getCmd = "SET_HIGH_ALARM_LIMIT";
                                    cmdTailNum = io.GetCmd(getCmd, ref index);
                                    val3 = rec.Substring(3);
                                    cmdTailNum = "40HI" + val3 + "21F";
                                    val = io.UpdateCmd(ref index, getCmd, cmdTailNum);
                                }
                            }
                            else {
                                if (HiLo == 0) {
                                    getCmd = "CH" + chIndex + "_LOW_ALARM_LIMIT";
                                    cmdTailNum = io.GetCmd(getCmd, ref index);
                                    val3 = rec.Substring(3);
                                    cmdTailNum = "40LO" + val3 + "C" + chIndex + "21F";
                                    val = io.UpdateCmd(ref index, getCmd, cmdTailNum);
                                }
                                else {
                                    getCmd = "CH" + chIndex + "_HIGH_ALARM_LIMIT";
                                    cmdTailNum = io.GetCmd(getCmd, ref index);
                                    val3 = rec.Substring(3);
                                    cmdTailNum = "40HI" + val3 + "C" + chIndex + "21F";
                                    val = io.UpdateCmd(ref index, getCmd, cmdTailNum);
                                }
                            }
                            val2 = limit.ToString();
                            io.UpdateDescr(ref io, getCmd, val2);
                        }
                        retCode = 0x00;
                    }
                    else
                        retCode = 0x0c;
                }
            }
            else {
                // I-8K/I-7K Modbus
                p.cmdType = 0x0a;
                if (chIndex == -1)
                    p.cmdName = Var.HiLoStr[HiLo] + "ALARM_LIMIT";
                else
                    p.cmdName = Var.CHStr(chIndex) + Var.HiLoStr[HiLo] + "ALARM_LIMIT";

                // Modbus path. regAddrL starts at 3 and modAddr at 0; after GetModbusCmd or the
                // fallback, both go to modReadInt with regAddrL first.
                ushort modAddr = 0;
                ushort regAddrL = 3;
                string strToSend = String.Empty;
                if (!ModbusTool.GetModbusCmd(io, ref p, chIndex, 1, ref regAddrL, ref modAddr)) {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                    // User cmd not define, 8K hard cording cmd address
                    if (chIndex == -1) {
                        if (HiLo == 0)
                            modAddr = 0xe0;
                        else
                            modAddr = 0xe1;
                    }
                    else {
                        if (HiLo == 0) modAddr = (ushort)(0xe8 + chIndex);
                        else modAddr = (ushort)(0xe0 + chIndex);
                    }
                }

                ushort word = 0;
                retCode = ModFun.modReadInt(io, ref p, regAddrL, modAddr, ref word);
                if (retCode == 0) {
                    // The 16-bit word is read as signed: 0xFFFF gives -1 and 0x0032 gives 50.
                    limit = (short)word;
                    retCode = 0;
                }
                // The description is refreshed even after a failed read, in which case it shows
                // the limit the caller passed in.
                val2 = limit.ToString();
                io.UpdateDescr(ref io, p.cmdName, val2);
            }
            return retCode;
        }

        /// <summary>
        /// Sets the alarm mode from the caller's alarmType text. On the Modbus path, "L" selects
        /// one coil pattern and any other value the other.
        /// </summary>
        public static short EnableSimpleAI_Alarm(CIO io, ref CmdDebug p, string alarmType) {
            short resultCode = 0, responseTime = 0;
            short retCode = 0;

            p.cmdType = 0x0b;
            p.cmdName = "ENABLE_AI_ALARM_MODE";

            switch (io.useProtocol) {
                case -1:
                case 0:
                    // Modules whose moduleType is not -1 send nothing and return 0.
                    if (io.module.moduleType == -1) {
                        String cmd = String.Empty, rec = String.Empty;
                        if (io.module.moduleType == -1) {
                            // e.g. alarmType "L" at address 1 gives "@01EAL".
                            cmd = String.Format("@{0:X2}EA{1}", io.netAddress, alarmType);

                        }

                        p.cmd = cmd;
                        // With a command list, the text after the address ("EAL" in that example)
                        // is stored as SET_ALARM_STATUS, and the debug name switches to
                        // ALARM_STATUS.
                        if (io.hasOfflineCmdList && !io.module.remote8K) {
                            int index = -1;
                            String str = cmd.Substring(3);
                            io.SetCmd(ref index, String.Format("{0:X2}", Convert.ToByte(cmd[0])), "SET_ALARM_STATUS", str, ref rec);
                            if (index < 0)
                                retCode = 0x0f;
                            else
                                retCode = 0;
                            p.cmdName = "ALARM_STATUS";
                        }

                        if (!io.isOffline) {
                            retCode = io.doDCONCmd(p, ref resultCode, p.cmd, ref rec, ref responseTime);
                        }
                        if (retCode == 0) {
                            p.responseTime = responseTime;
                            p.rec = rec;
                            if (rec[0] != '!') {
                                retCode = 0x0c;
                            }
                        }
                    }
                    break;
                case 1:
                case 2:
                case 3:
                    // I-8K/I-7K Modbus
                    ushort regAddrL = 0x0f;
                    ushort modAddr = 0x0105;
                    string Coil_8K = String.Empty;

                    if (!ModbusTool.GetModbusCmd(io, ref p, -1, 1, ref regAddrL, ref modAddr)) {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        // User cmd not define, 8K hard cording cmd address
                        if (alarmType == "L") p.cmd = String.Format("{0:X2} {1:X2} 01 05 00 02 01 03", io.netAddress, regAddrL);
                        else p.cmd = String.Format("{0:X2} {1:X2} 01 05 00 02 01 01", io.netAddress, regAddrL);

                        // The text above is a Modbus request: slave address, function regAddrL
                        // (0x0F, write multiple coils, unless replaced), start 0x0105, two coils,
                        // one data byte. Data 03 sets both coils for "L"; 01 sets only the first.
                        byte[] buf = Protocol.ModbusStrToByte(p.cmd);
                        byte[] req = new Byte[1024];

                        // On failure, the reply bytes and timing are still recorded and the error
                        // code is returned.
                        retCode = io.doModbusCmd(p, (short)buf.Length, buf, ref resultCode, req, ref responseTime);
                        if (retCode == 0) {
                            p.responseTime = responseTime;
                            p.rec = Protocol.ModbusByteToStr(req, resultCode);
                            retCode = 0;
                        }
                        else {
                            p.responseTime = responseTime;
                            p.rec = Protocol.ModbusByteToStr(req, resultCode);

                        }

                    }
                    else {
                        // With a configured address, the same two coils are written from one byte:
                        // 3 sets bits 0 and 1, and 1 sets bit 0 only.
                        byte[] buf = new Byte[1];
                        if (alarmType == "L")
                            buf[0] = 3;
                        else
                            buf[0] = 1;
                        retCode = ModFun.modWriteCoils(io, ref p, modAddr, 2, 1, buf);
                        if (retCode == 0) {
                            retCode = 0;
                        }

                    }
                    break;
                default:
                    retCode = 0x0d;
                    break;
            }
            return retCode;
        }
    }
}
