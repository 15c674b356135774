/*
 * Reads and writes one PWM channel's settings (duty, period, frequency, pulse or continuous mode,
 * and pulse count) through a CIO object, returning a short status where 0 means success. Each
 * method first fills the shared CmdDebug with a command type (10 for reads, 11 for writes) and a
 * channel-prefixed name, then picks a path from io.useProtocol: low values send an ASCII command
 * starting with '$' through io.doDCONCmd, and higher values use Modbus. On the ASCII path, when
 * the module keeps an offline command list, reads rebuild a reply from the cached entry and writes
 * hand the command to io.SetCmd, so with io.isOffline set no exchange happens. A live exchange
 * overrides both, and a successful ASCII read writes its reply back into the list. On the Modbus
 * path the register comes from ModbusTable.GetModbus, and when that lookup fails most methods log
 * it and build a fixed frame by hand. While io.hasFinishFirstUpdate is false, several Modbus reads
 * pass the value they got to the matching setter.
 */
using System;
using System.ComponentModel;

using LANNOTRA;

namespace LANNOTRA {
    public static partial class DIOProtocol {
        /*
            10.1. Get PWM Duty Level
            Description：
            Query PWM Duty Level of the specify channel.
            Syntax：
            CmdDebug p = new CmdDebug("GET");
            short result = LANNOTRA.DIOProtocol.GetPWMDuty(z, ref p, k, ref duty);
            Parameters：
            z： CIO object.
            p: CmdDebug class object.
            k： channel index of PWM.
            duty： PWM Duty Level.
            return： Return error code． If result value is 0 the executive successful．
        */
        public static short GetPWMDuty(CIO io, ref CmdDebug p, short chIndex, ref float duty)
        {
            // Reads a channel's duty level into duty, which is assigned only when a reply parses
            // or a Modbus read succeeds, so on failure the caller's value is kept. result starts
            // at 0 and can be overwritten by the offline lookup, then the live exchange, then the
            // reply check, in that order.
            short rCnt = 0;
            short respTime = 0;
            short result = 0;

            // offlineIndex receives the list position from io.GetCmd; a negative value marks an
            // item that is not in the list.
            int offlineIndex = -1;
            string value = String.Empty;
            string cmdItem = String.Empty;
            string offlineCmd = String.Empty;

            // cmdType and cmdName are set before any branch because p is passed to
            // ModbusTable.GetModbus, doDCONCmd and the ModFun helpers, and the name is the key for
            // io.UpdateDescr on the Modbus path.
            p.cmdType = 10;
            p.cmdName = Var.CHStr(chIndex) + "PWM_DUTY";

            // Any useProtocol below 1 takes the ASCII path; every other value goes to Modbus,
            // including values that the setters reject with 13.
            if (io.useProtocol < 1) {
                String dcmd = String.Empty;
                String dresp = String.Empty;

                // A moduleType of -1 addresses the module directly; any other type inserts the
                // slot number, so address 0x01, slot 3 and channel 2 give "$01S3C2D".
                if (io.module.moduleType == -1) {
                    // Modules with more than 16 PWM channels get a two-digit channel field:
                    // address 0x01 and channel 2 give "$01C02D" there and "$01C2D" otherwise.
                    if (io.module.pwmCh > 16) // module max support 32 ch PWM
                        dcmd = String.Format("${0:X2}C{1:X2}D", io.netAddress, chIndex);
                    else
                        dcmd = String.Format("${0:X2}C{1:X1}D", io.netAddress, chIndex);
                }
                else {
                    dcmd = String.Format("${0:X2}S{1:X1}C{2:X1}D", io.netAddress, io.slotLocate, chIndex);
                }

                p.cmd = dcmd;

                // With an offline list, and on a module that is not remote8K, a reply is rebuilt
                // from the cached entry so that the parse below works without any exchange.
                if (io.hasOfflineCmdList && !io.module.remote8K) {
                    offlineIndex = -1;
                    value = String.Empty;
                    cmdItem = String.Empty;
                    cmdItem = String.Format("CH{0}_PWM_DUTY", chIndex);
                    value = io.GetCmd(cmdItem, ref offlineIndex);
                    // An empty value or a negative index means the item is not stored; result 15
                    // stays unless a live exchange below replaces it.
                    if (value == String.Empty || offlineIndex < 0) {
                        result = 15;
                    }
                    else {
                        // The two hex digits just before the entry's last character are turned
                        // into a byte and then a character, which becomes the lead of the rebuilt
                        // reply; the parse below accepts only '!' there.
                        string check = Convert.ToChar(Convert.ToByte(value.Substring(value.Length - 3, 2), 16)).ToString();
                        string cmdStr = String.Empty;

                        // The write-back below stores "24C" + channel + "D" + reply body + "21F",
                        // so the four-character body starts at offset 5 after a one-digit channel
                        // and at offset 6 after a two-digit one.
                        if (io.module.pwmCh > 16) // module max support 32 ch PWM
                            cmdStr = value.Substring(6, 4); // after prefix
                        else
                            cmdStr = value.Substring(5, 4); // after prefix

                        // The rebuilt reply is lead + two-hex-digit address + body, which is the
                        // shape of a live reply, so Substring(3, 4) below reads the body in both
                        // cases.
                        dresp = String.Format("{0}{1:X2}{2}", check, io.netAddress, cmdStr);

                        result = 0;
                    }
                }

                // When online, the exchange replaces both result and dresp, so a missing offline
                // entry does not fail an online read.
                if (!io.isOffline) {
                    result = io.doDCONCmd(p, ref rCnt, p.cmd, ref dresp, ref respTime);
                }

                // p.responseTime and p.rec are only updated when result is 0, so a failed exchange
                // leaves the earlier values in p.
                if (result == 0) {
                    p.responseTime = respTime;
                    p.rec = dresp;

                    // Only a reply led by '!' is parsed. The four characters after the lead and
                    // the two address characters are the duty, read with Var.provider, so
                    // "!0150.5" yields the text "50.5".
                    if (dresp.Length > 0 && dresp[0] == '!') {
                        duty = Convert.ToSingle(dresp.Substring(3, 4), Var.provider);

                        // After a good reply the list entry is refreshed in the layout that the
                        // offline read above expects, using the same channel-width rule as the
                        // command.
                        if (io.hasOfflineCmdList && !io.module.remote8K) {
                            offlineIndex = -1;
                            cmdItem = String.Empty;

                            cmdItem = String.Format("CH{0}_PWM_DUTY", chIndex);
                            // GetCmd is called here only to get offlineIndex for UpdateCmd; the
                            // value it returns is replaced a few lines down.
                            value = io.GetCmd(cmdItem, ref offlineIndex);
                            // response drops the lead and the two address characters, so the
                            // stored entry does not hold the address; the offline read puts it
                            // back from io.netAddress.
                            string response = (dresp).Substring(3);

                            if (io.module.pwmCh > 16) // module max support 32 ch PWM
                                value = "24C" + chIndex.ToString("X2") + "D" + response + "21F";
                            else
                                value = "24C" + chIndex.ToString("X") + "D" + response + "21F";

                            string ret = io.UpdateCmd(ref offlineIndex, cmdItem, value);

                            String tmp = duty.ToString();
                            // The formatted duty is stored under the offline item name here, while
                            // the Modbus path below uses p.cmdName.
                            io.UpdateDescr(ref io, cmdItem, tmp);
                        }

                        result = 0;
                    }
                    else
                        result = 12;
                }
            }
            else {
                ushort address = 0;
                ushort size = 0;
                String unit = String.Empty;
                // GetModbus fills address and size from the table for p; when it returns false, a
                // fixed read frame is built by hand and the miss is logged.
                if (!ModbusTable.GetModbus(io, p, ref address, ref size)) {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                    // address fills the function-code byte (3, read holding registers), the
                    // register is 0x02C0 plus the channel and the quantity is 1, so unit 0x01 and
                    // channel 4 give "01 03 02 C4 00 01".
                    address = 3;
                    p.cmd = String.Format("{0:X2} {1:X2} 02 {2:X2} 00 01",
                        io.netAddress, address, 0xC0 + chIndex);

                    Byte[] cByte = Protocol.ModbusStrToByte(p.cmd);
                    // request is a fixed 1024-byte receive buffer; rCnt comes back with the count
                    // of bytes that ModbusByteToStr copies into p.rec.
                    Byte[] request = new byte[1024];
                    result = io.doModbusCmd(p, (Int16)cByte.Length, cByte, ref rCnt, request, ref respTime);

                    if (result == 0) {
                        // In the reply, byte 2 is the byte count and bytes 3 and 4 are the
                        // register's high and low bytes, read unsigned and taken as tenths: 0x01
                        // 0xF4 is 500, which gives 50.0.
                        duty = (request[3] * 256 + request[4]) / 10.0f;
                        p.responseTime = respTime;
                        p.rec = Protocol.ModbusByteToStr(request, rCnt);

                        result = 0;
                    }
                    else {
                        // On failure the received bytes and the response time are still recorded
                        // in p.
                        p.responseTime = respTime;
                        p.rec = Protocol.ModbusByteToStr(request, rCnt);
                    }
                }
                else {
                    ushort usDuty = 0;
                    // The table read is cast to Int16 before scaling, so the register is signed
                    // here: 0xFFFF becomes -1 and a duty of -0.1.
                    result = ModFun.modReadInt(io, ref p, address, size, ref usDuty);
                    if (result == 0) {
                        duty = ((Int16)usDuty) / 10.0f;
                    }

                    // The description is updated whether or not the read succeeded; on failure it
                    // shows the duty value the caller passed in.
                    string tmp = duty.ToString();
                    io.UpdateDescr(ref io, p.cmdName, tmp);

                    // Before the first update is finished, the value just read is passed to
                    // SetPWMDuty with a new SET record flagged needUpdateSetCmd, so the caller's p
                    // keeps the read's details; the flag is cleared after the call.
                    if (!io.hasFinishFirstUpdate) {
                        CmdDebug cmdInfo = new CmdDebug("SET");
                        cmdInfo.needUpdateSetCmd = true;
                        SetPWMDuty(io, ref cmdInfo, chIndex, duty);
                        cmdInfo.needUpdateSetCmd = false;
                    }
                }
            }

            return result;
        }

        /*
            10.2. Set PWM Period
            Description：
            Set PWM period of the specify channel.
            Syntax：
            CmdDebug p = new CmdDebug("SET");
            short result = LANNOTRA.DIOProtocol.SetPWMPeriod(z, ref p, k, period);
            Parameters：
            z：CIO object.
            p: CmdDebug class object.
            k： channel index of PWM.
            period： PWM period value. (0.01 ~ 327.67ms)
            return： Return error code． If result value is 0 the executive successful．
        */
        public static short SetPWMPeriod(CIO io, ref CmdDebug p, short chIndex, float period)
        {
            // Writes a channel period. The value is sent as text on the ASCII path and as whole
            // hundredths on Modbus.
            short rCnt = 0;
            short respTime = 0;
            short result = 0;

            p.cmdType = 11;
            p.cmdName = Var.CHStr(chIndex) + "PWM_PERIOD";

            // Setters accept only protocols -1 to 3: -1 and 0 use ASCII, 1 to 3 use Modbus, and
            // any other value returns 13 without setting p.cmd.
            switch (io.useProtocol) {
                case -1:
                case 0:
                    String dcmd = String.Empty;

                    string dresp = String.Empty;
                    if (io.module.moduleType == -1) {
                        // Only the plain module type builds a command here; for other types dcmd
                        // stays empty, nothing is stored in the list and the empty reply gives 12.
                        dcmd = String.Format("${0:X2}C{1:X2}W{2}", io.netAddress, chIndex, Utility.Float2Str(period, 3, 2));
                    }

                    // For address 0x01 and channel 3 the command is "$01C03W" followed by the text
                    // from Utility.Float2Str(period, 3, 2).
                    p.cmd = dcmd;

                    // The Length > 3 test keeps Substring(3) from failing when no command was
                    // built. The stored value drops '$' and the address, and the first character's
                    // code goes separately as two hex digits, so "$01C03W..." is stored as
                    // "C03W..." with "24".
                    if (io.hasOfflineCmdList && dcmd.Length > 3 && !io.module.remote8K) {
                        int offlineIndex = -1;
                        string value = String.Empty;

                        value = dcmd.Substring(3);
                        string itemName = String.Format("CH{0}_PWM_PERIOD", chIndex);

                        // SetCmd gets dresp by reference. When offline no exchange follows, so the
                        // '!' check below judges whatever SetCmd leaves there.
                        io.SetCmd(ref offlineIndex, String.Format("{0:X2}", Convert.ToByte(dcmd[0])),
                                        itemName, value, ref dresp);

                        // A negative index after SetCmd gives 15, which only a live exchange can
                        // replace.
                        if (offlineIndex < 0)
                            result = 15;
                        else
                            result = 0;
                    }

                    if (!io.isOffline) {
                        result = io.doDCONCmd(p, ref rCnt, p.cmd, ref dresp, ref respTime);
                    }

                    if (result == 0) {
                        p.responseTime = respTime;
                        p.rec = dresp;

                        // An empty reply, or one not led by '!', turns a transport success into
                        // 12.
                        if (dresp.Length == 0 || dresp[0] != '!') {
                            result = 12;
                        }
                    }

                    break;
                case 1:
                case 2:
                case 3:
                    ushort address = 0;
                    ushort size = 0;
                    String unit = String.Empty;
                    if (!ModbusTable.GetModbus(io, p, ref address, ref size)) {
                    }

                    // The period goes out as hundredths, truncated by the cast: 12.5 gives 1250.
                    // Values whose hundredths pass 32767 end up negative after the short cast.
                    ushort periodInt = (ushort)(period * 100);
                    result = ModFun.modWriteInt(io, ref p, size, (short)periodInt);

                    break;
                default:
                    result = 13;
                    break;
            }
            return result;

        }


        /*
           10.3. Get PWM Period
            Description：
            Query PWM Period of the specify channel.
            Syntax：
            CmdDebug p = new CmdDebug("GET");
            short result = LANNOTRA.DIOProtocol.GetPWMPeriod(z, ref p, k, ref period);
            Parameters：
            z： CIO object.
            p: CmdDebug class object.
            k： channel index of PWM.
            period： PWM Period.
            return： Return error code． If result value is 0 the executive successful．
        */
        public static short GetPWMPeriod(CIO io, ref CmdDebug p, short chIndex, ref float period)
        {
            // Reads a channel period into period. On the ASCII path only moduleType -1 builds a
            // command; other types leave p.cmd empty.
            short rCnt = 0;
            short respTime = 0;
            short result = 0;

            String disp = String.Empty;
            int offlineIndex = -1;

            String value = String.Empty;
            String cmdItem = String.Empty;
            String offlineCmd = String.Empty;

            p.cmdType = 10;
            p.cmdName = Var.CHStr(chIndex) + "PWM_PERIOD";

            if (io.useProtocol < 1) {
                String dcmd = String.Empty;
                String dresp = String.Empty;
                if (io.module.moduleType == -1) {
                    // The channel is always two hex digits here, so address 0x01 and channel 3
                    // give "$01C03W", and the cached body sits after a two-digit channel.
                    dcmd = String.Format("${0:X2}C{1:X2}W", io.netAddress, chIndex);
                }

                p.cmd = dcmd;

                offlineIndex = -1;
                // The entry read here has the layout written back below: "24C" + two-digit channel
                // + "W" + body + "21F".
                if (io.hasOfflineCmdList && !io.module.remote8K) {
                    cmdItem = String.Format("CH{0}_PWM_PERIOD", chIndex);
                    value = io.GetCmd(cmdItem, ref offlineIndex);
                    if (value == String.Empty || offlineIndex < 0) {
                        result = 15;
                    }
                    else {
                        string check = Convert.ToChar(Convert.ToByte(value.Substring(value.Length - 3, 2), 16)).ToString();
                        // This read uses the same per-channel item name as the store below, and
                        // the six-character period field is taken from offset 6.
                        string cmdStr = value.Substring(6, 6); // after prefix
                        // Lead, address and the six-character body give the same shape as a live
                        // reply, so the same parse below serves both.
                        dresp = String.Format("{0}{1:X2}{2}", check, io.netAddress, cmdStr);

                        result = 0;
                    }



                }

                // When online, the exchange overrides the offline result and reply.
                if (!io.isOffline) {
                    result = io.doDCONCmd(p, ref rCnt, p.cmd, ref dresp, ref respTime);
                }

                if (result == 0) {
                    p.responseTime = respTime;
                    p.rec = dresp;
                    if (dresp.Length > 0 && dresp[0] == '!') {
                        // Period is six characters after the lead and address, parsed with
                        // Var.provider, like the duty parse.
                        period = Convert.ToSingle(dresp.Substring(3, 6), Var.provider);

                        // The refreshed entry always uses a two-digit channel, which matches the
                        // offset-6 read of the cache above.
                        if (io.hasOfflineCmdList && !io.module.remote8K) {
                            offlineIndex = -1;
                            cmdItem = String.Format("CH{0}_PWM_PERIOD", chIndex);
                            value = io.GetCmd(cmdItem, ref offlineIndex);
                            string response = (dresp).Substring(3);
                            value = "24C" + chIndex.ToString("X2") + "W" + response + "21F";
                            string ret = io.UpdateCmd(ref offlineIndex, cmdItem, value);
                        }

                        // The display text adds the unit, so 12.5 becomes "12.5ms".
                        disp = period.ToString() + "ms";

                        io.UpdateDescr(ref io, cmdItem, disp);
                        result = 0;
                    }
                    else
                        result = 12;
                }
            }
            else {
                ushort address = 0;
                ushort size = 0;
                String unit = String.Empty;
                if (!ModbusTable.GetModbus(io, p, ref address, ref size)) {
                }

                ushort usPeriod = 0;
                result = ModFun.modReadInt(io, ref p, address, size, ref usPeriod);

                // Hundredths are turned back into the float, so 1250 becomes 12.5 and is shown as
                // "12.5ms".
                period = usPeriod / 100.0f;
                disp = period.ToString() + "ms";

                io.UpdateDescr(ref io, p.cmdName, disp);

                // Here the pass to SetPWMPeriod happens before the first update is finished,
                // whatever the lookup or read returned, using a new SET record so the caller's p
                // is left as the read set it.
                if (!io.hasFinishFirstUpdate) {
                    CmdDebug cmdInfo = new CmdDebug("SET");
                    cmdInfo.needUpdateSetCmd = true;
                    SetPWMPeriod(io, ref cmdInfo, chIndex, period);
                    cmdInfo.needUpdateSetCmd = false;
                }
            }

            return result;
        }

        /*
            10.4. Set PWM Frequency
            Description：
            Set PWM Frequency of the specify channel.
            Syntax：
            CmdDebug p = new CmdDebug("SET");
            short result = LANNOTRA.DIOProtocol.SetPWMFrequency(z, ref p, k, freq);
            Parameters：
            z： CIO object.
            p: CmdDebug class object.
            k： channel index of PWM.
            freq： PWM Frequency. 0 ~ 1,000,000
            return： Return error code． If result value is 0 the executive successful．
        */
        public static short SetPWMFrequency(CIO io, ref CmdDebug p, short chIndex, uint freq)
        {
            // Writes a channel frequency as an unsigned whole number: six zero-padded decimal
            // digits on the ASCII path, and two 16-bit registers on Modbus.
            short rCnt = 0;
            short respTime = 0;
            short result = 0;

            p.cmdType = 11;
            p.cmdName = Var.CHStr(chIndex) + "PWM_FREQ";

            switch (io.useProtocol) {
                case -1:
                case 0:
                    String dcmd = String.Empty;

                    string dresp = String.Empty;
                    if (io.module.moduleType == -1) {
                        // Address 0x01, channel 2 and 1500 give "$01C2F001500". The custom format
                        // pads but does not cut, so values above 999999 produce more than six
                        // digits.
                        dcmd = String.Format("${0:X2}C{1:X1}F{2:000000}", io.netAddress, chIndex, freq);
                    }
                    else {
                        dcmd = String.Format("${0:X2}S{1:X1}C{2:X1}F{3:000000}", io.netAddress, io.slotLocate, chIndex, freq);
                    }

                    p.cmd = dcmd;

                    // Both branches above always build a command, so Substring(3) has text to cut
                    // without a length check.
                    if (io.hasOfflineCmdList && !io.module.remote8K) {
                        int offlineIndex = -1;
                        string value = String.Empty;

                        value = dcmd.Substring(3);
                        // The item name ends in FREQUENCY, while p.cmdName ends in FREQ;
                        // GetPWMFrequency reads and refreshes the same FREQUENCY item.
                        string itemName = String.Format("CH{0}_PWM_FREQUENCY", chIndex);

                        io.SetCmd(ref offlineIndex, String.Format("{0:X2}", Convert.ToByte(dcmd[0])),
                                        itemName, value, ref dresp);

                        if (offlineIndex < 0)
                            result = 15;
                        else
                            result = 0;
                    }

                    if (!io.isOffline) {
                        result = io.doDCONCmd(p, ref rCnt, p.cmd, ref dresp, ref respTime);
                    }

                    if (result == 0) {
                        p.responseTime = respTime;
                        p.rec = dresp;

                        // An empty reply, or one not led by '!', turns a transport success into
                        // 12.
                        if (dresp.Length == 0 || dresp[0] != '!') {
                            result = 12;
                        }
                    }

                    break;
                case 1:
                case 2:
                case 3:
                    ushort address = 0;
                    ushort size = 0;
                    String unit = String.Empty;
                    // When the table has no entry, a fixed write frame is built and the miss is
                    // logged.
                    if (!ModbusTable.GetModbus(io, p, ref address, ref size)) {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        // Function code 16 (write multiple registers) writes two registers
                        // starting at 0x02E0 plus twice the channel, byte count 4, low word first.
                        address = 16;

                        // For example, freq 100000 splits into hi 1 and lo 34464 (0x86A0), so the
                        // data bytes are 86 A0 00 01; channel 1 starts at register 0x02E2.
                        ushort cfgHi = (ushort)(freq / 65536);
                        ushort cfgLo = (ushort)(freq % 65536);

                        p.cmd = String.Format("{0:X2} {1:X2} 02 {2:X2} 00 02 04 {3:X2} {4:X2} {5:X2} {6:X2}",
                            io.netAddress, address, 0xe0 + chIndex * 2, cfgLo/256, cfgLo%256, cfgHi/256, cfgHi%256);

                        Byte[] cByte = Protocol.ModbusStrToByte(p.cmd);
                        Byte[] request = new byte[1024];
                        result = io.doModbusCmd(p, (Int16)cByte.Length, cByte, ref rCnt, request, ref respTime);

                        if (result == 0) {
                            p.responseTime = respTime;
                            p.rec = Protocol.ModbusByteToStr(request, rCnt);

                            result = 0;
                        }
                        else {
                            p.responseTime = respTime;
                            p.rec = Protocol.ModbusByteToStr(request, rCnt);
                        }
                    }
                    else {
                        // modWriteLong gets the table size and the full 32-bit value; the last
                        // argument is false, as in the matching read.
                        result = ModFun.modWriteLong(io, ref p, size, (uint)freq, false);
                    }
                    break;
                default:
                    result = 13;
                    break;
            }

            return result;
        }


        /*
            10.5. Get PWM Frequency
            Description：
            Query the PWM Frequency of the specify channel.
            Syntax：
            CmdDebug p = new CmdDebug("GET");
            short result = LANNOTRA.DIOProtocol.GetPWMFrequency(z, ref p, k, ref freq);
            Parameters：
            z： CIO object.
            p: CmdDebug class object.
            k： channel index of PWM.
            freq： PWM Frequency.
            return： Return error code． If result value is 0 the executive successful．
        */
        public static short GetPWMFrequency(CIO io, ref CmdDebug p, short chIndex, ref uint freq)
        {
            // Reads a channel frequency into freq, which is assigned only on a parsed reply or a
            // successful Modbus read.
            short rCnt = 0;
            short respTime = 0;
            short result = 0;

            String disp = String.Empty;
            int offlineIndex = -1;

            String value = String.Empty;
            String cmdItem = String.Empty;
            String offlineCmd = String.Empty;

            p.cmdType = 10;
            p.cmdName = Var.CHStr(chIndex) + "PWM_FREQ";

            if (io.useProtocol < 1) {
                String dcmd = String.Empty;
                String dresp = String.Empty;
                if (io.module.moduleType == -1) {
                    // The channel uses format X1 for every module here, so address 0x01 and
                    // channel 2 give "$01C2F"; the cache read below takes the body from offset 5,
                    // after a one-digit channel.
                    dcmd = String.Format("${0:X2}C{1:X1}F", io.netAddress, chIndex);
                }
                else {
                    dcmd = String.Format("${0:X2}S{1:X1}C{2:X1}F", io.netAddress, io.slotLocate, chIndex);
                }

                p.cmd = dcmd;

                offlineIndex = -1;
                if (io.hasOfflineCmdList && !io.module.remote8K) {
                    offlineIndex = -1;
                    disp = String.Empty;
                    cmdItem = String.Empty;
                    cmdItem = String.Format("CH{0}_PWM_FREQUENCY", chIndex);
                    value = io.GetCmd(cmdItem, ref offlineIndex);
                    if (value == String.Empty || offlineIndex < 0) {
                        result = 15;
                    }
                    else {
                        string check = Convert.ToChar(Convert.ToByte(value.Substring(value.Length - 3, 2), 16)).ToString();
                        // The entry "24C" + channel + "F" + six-digit body + "21F" puts the body
                        // at offsets 5 to 10.
                        string cmdStr = value.Substring(5, 6); // after prefix
                        dresp = String.Format("{0}{1:X2}{2}", check, io.netAddress, cmdStr);

                        result = 0;
                    }
                }

                if (!io.isOffline) {
                    // When online, the exchange overrides the offline result and reply.
                    result = io.doDCONCmd(p, ref rCnt, p.cmd, ref dresp, ref respTime);
                }

                if (result == 0) {
                    p.responseTime = respTime;
                    p.rec = dresp;
                    if (dresp.Length > 0 && dresp[0] == '!') {
                        // The six characters after the lead and address are parsed as decimal, so
                        // "!01001500" gives 1500.
                        freq = Convert.ToUInt32(dresp.Substring(3, 6));

                        if (io.hasOfflineCmdList && !io.module.remote8K) {
                            offlineIndex = -1;
                            disp = String.Empty;
                            cmdItem = String.Empty;

                            cmdItem = String.Format("CH{0}_PWM_FREQUENCY", chIndex);
                            // GetCmd is called only to get offlineIndex for UpdateCmd.
                            value = io.GetCmd(cmdItem, ref offlineIndex);
                            string response = (dresp).Substring(3);

                            // The written entry uses the same one-digit channel layout that the
                            // offline read above expects.
                            value = "24C" + chIndex.ToString("X") + "F" + response + "21F";

                            string ret = io.UpdateCmd(ref offlineIndex, cmdItem, value);

                            disp = freq.ToString();
                            io.UpdateDescr(ref io, cmdItem, disp);
                        }

                        result = 0;
                    }
                    else
                        result = 12;
                }
            }
            else {
                ushort address = 0;
                ushort size = 0;
                String unit = String.Empty;
                if (!ModbusTable.GetModbus(io, p, ref address, ref size)) {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                    // Function code 3 reads two registers at 0x02E0 plus twice the channel, the
                    // same block that the fallback write uses.
                    address = 3;
                    p.cmd = String.Format("{0:X2} {1:X2} 02 {2:X2} 00 02",
                        io.netAddress, address, 0xe0 + chIndex * 2);

                    Byte[] cByte = Protocol.ModbusStrToByte(p.cmd);
                    Byte[] request = new byte[1024];
                    result = io.doModbusCmd(p, (Int16)cByte.Length, cByte, ref rCnt, request, ref respTime);

                    if (result == 0) {
                        // The first register is the low word and the second the high word, the
                        // order the fallback write sends: bytes 86 A0 00 01 give 0x86A0 + 1 ×
                        // 65536 = 100000.
                        freq = (uint)(request[3] * 256) + (uint)request[4] + (uint)(request[5] * 65536 * 256) + (uint)request[6] * 65536;
                        p.responseTime = respTime;
                        p.rec = Protocol.ModbusByteToStr(request, rCnt);

                        result = 0;
                    }
                    else {
                        p.responseTime = respTime;
                        p.rec = Protocol.ModbusByteToStr(request, rCnt);
                    }
                }
                else {
                    uint udFreq = 0;
                    result = ModFun.modReadLong(io, ref p, address, size, ref udFreq, false);
                    if (result == 0) {
                        freq = udFreq;
                    }

                    disp = freq.ToString();
                    // The description and the pass to SetPWMFrequency run only in the table
                    // branch; the fallback above does neither.
                    io.UpdateDescr(ref io, p.cmdName, disp);

                    if (!io.hasFinishFirstUpdate) {
                        CmdDebug cmdInfo = new CmdDebug("SET");
                        cmdInfo.needUpdateSetCmd = true;
                        SetPWMFrequency(io, ref cmdInfo, chIndex, freq);
                        cmdInfo.needUpdateSetCmd = false;
                    }
                }


            }
            return result;
        }

        /*
            10.6. Set PWM Continuous Mode
            Description：
            Set PWM Continuous Mode of the specify channel. 
            Syntax：
            CmdDebug p = new CmdDebug("SET");
            short result = LANNOTRA.DIOProtocol.SetPWMContinueMode(z, ref p, k, mode);
            Parameters：
            z： CIO object.
            p: CmdDebug class object.
            k： channel index of PWM.
            mode： Specify pwm mode (0: Pulse, 1: Continuous) 
            Return：Return error code． If result value is 0 the executive successful．
        */
        public static short SetPWMContinueMode(CIO io, ref CmdDebug p, short chIndex, short mode)
        {
            // Writes the pulse or continuous mode. The ASCII path sends the mode digit as given,
            // while Modbus turns a mode of 1 into on and any other value into off.
            short rCnt = 0;
            short respTime = 0;
            short result = 0;

            p.cmdType = 11;
            p.cmdName = Var.CHStr(chIndex) + "PWM_PULSE_MODE";

            switch (io.useProtocol) {
                case -1:
                case 0:
                    String dcmd = String.Empty;
                    string dresp = String.Empty;
                    if (io.module.moduleType == -1) {
                        // Address 0x01, channel 2 and mode 1 give "$01C2M1".
                        dcmd = String.Format("${0:X2}C{1:X1}M{2}", io.netAddress, chIndex, mode);
                    }
                    else {
                        dcmd = String.Format("${0:X2}S{1:X1}C{2:X1}M{3}", io.netAddress, io.slotLocate, chIndex, mode);
                    }

                    p.cmd = dcmd;

                    if (io.hasOfflineCmdList && !io.module.remote8K) {
                        int offlineIndex = -1;
                        string value = String.Empty;
                        value = dcmd.Substring(3);
                        string itemName = String.Empty;
                        // The PULSEMODE item name is shared with the cache read and write-back in
                        // GetPWMContinueMode.
                        itemName = String.Format("CH{0}_PWM_PULSEMODE", chIndex);

                        io.SetCmd(ref offlineIndex, String.Format("{0:X2}", Convert.ToByte(dcmd[0])),
                                        itemName, value, ref dresp);

                        if (offlineIndex < 0)
                            result = 15;
                        else
                            result = 0;
                    }

                    if (!io.isOffline) {
                        result = io.doDCONCmd(p, ref rCnt, p.cmd, ref dresp, ref respTime);
                    }

                    if (result == 0) {
                        p.responseTime = respTime;
                        p.rec = dresp;

                        // An empty reply, or one not led by '!', turns a transport success into
                        // 12.
                        if (dresp.Length == 0 || dresp[0] != '!') {
                            result = 12;
                        }
                    }

                    break;
                case 1:
                case 2:
                case 3:
                    ushort address = 0;
                    ushort size = 0;
                    String unit = String.Empty;
                    if (!ModbusTable.GetModbus(io, p, ref address, ref size)) {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");

                        // Function code 5 (write single coil) targets coil 0x0360 plus the
                        // channel. FF 00 sets the coil and 00 00 clears it, the standard Modbus
                        // single-coil values.
                        address = 5;
                        if (mode == 1)
                            p.cmd = String.Format("{0:X2} {1:X2} 03 {2:X2} ff 00",
                            io.netAddress, address, 0x60 + chIndex);
                        else
                            p.cmd = String.Format("{0:X2} {1:X2} 03 {2:X2} 00 00",
                            io.netAddress, address, 0x60 + chIndex);

                        Byte[] cByte = Protocol.ModbusStrToByte(p.cmd);
                        Byte[] request = new byte[1024];
                        result = io.doModbusCmd(p, (Int16)cByte.Length, cByte, ref rCnt, request, ref respTime);

                        if (result == 0) {
                            p.responseTime = respTime;
                            p.rec = Protocol.ModbusByteToStr(request, rCnt);

                            result = 0;
                        }
                        else {
                            p.responseTime = respTime;
                            p.rec = Protocol.ModbusByteToStr(request, rCnt);
                        }
                    }
                    else {
                        Boolean b;
                        if (mode == 1)
                            b = true;
                        else
                            b = false;
                        // The coil is written at the table's size field with the on or off value
                        // derived above.
                        result = ModFun.modWriteSingleCoil(io, ref p, size, b);
                    }
                    break;
                default:
                    result = 13;
                    break;
            }
            return result;
        }

        /*
            10.7. Get PWM Continuous Mode
            Description：
            Query PWM Continuous Mode of the specify channel.
            Syntax：
            CmdDebug p = new CmdDebug("GET");
            short result = LANNOTRA.DIOProtocol.GetPWMContinueMode(z, ref p, k, ref mode);
            Parameters：
            z： CIO object.
            p: CmdDebug class object.
            k： channel index of PWM.
            mode： PWM Continuous Mode (0: Pulse, 1: Continuous)
            Return： Return error code． If result value is 0 the executive successful．
        */
        public static short GetPWMContinueMode(CIO io, ref CmdDebug p, short chIndex, ref Int16 mode)
        {
            // MODE maps 0 and 1 to display text, so mode must be 0 or 1 wherever it is indexed
            // below.
            short rCnt = 0;
            short respTime = 0;
            short result = 0;

            int offlineIndex = -1;
            String value = String.Empty;
            String[] MODE = { "Pulse", "Continuous" };
            String disp = String.Empty;
            String cmdItem = String.Empty;
            String offlineCmd = String.Empty;

            p.cmdType = 10;
            p.cmdName = Var.CHStr(chIndex) + "PWM_PULSE_MODE";

            if (io.useProtocol < 1) {
                String dcmd = String.Empty;
                String dresp = String.Empty;
                if (io.module.moduleType == -1) {
                    // Address 0x01 and channel 2 give "$01C2M"; a slotted module adds "S" and the
                    // slot digit after the address.
                    dcmd = String.Format("${0:X2}C{1:X1}M", io.netAddress, chIndex);
                }
                else {
                    dcmd = String.Format("${0:X2}S{1:X1}C{2:X1}M", io.netAddress, io.slotLocate, chIndex);
                }

                p.cmd = dcmd;

                offlineIndex = -1;
                if (io.hasOfflineCmdList && !io.module.remote8K) {
                    offlineIndex = -1;
                    disp = String.Empty;
                    cmdItem = String.Empty;
                    cmdItem = String.Format("CH{0}_PWM_PULSEMODE", chIndex);
                    value = io.GetCmd(cmdItem, ref offlineIndex);
                    if (value == String.Empty || offlineIndex < 0) {
                        result = 15;
                    }
                    else {
                        string check = Convert.ToChar(Convert.ToByte(value.Substring(value.Length - 3, 2), 16)).ToString();
                        // The single mode digit sits right after "24C" + one-digit channel + "M"
                        // in the cached entry.
                        string cmdStr = value.Substring(5, 1); // after prefix
                        dresp = String.Format("{0}{1:X2}{2}", check, io.netAddress, cmdStr);

                        result = 0;
                    }



                }

                if (!io.isOffline) {
                    // When online, the exchange overrides the offline result and reply.
                    result = io.doDCONCmd(p, ref rCnt, p.cmd, ref dresp, ref respTime);
                }

                if (result == 0) {
                    p.responseTime = respTime;
                    p.rec = dresp;

                    if (dresp.Length > 0 && dresp[0] == '!') {
                        // One decimal digit follows the lead and address, so "!011" gives 1.
                        mode = Convert.ToInt16(dresp.Substring(3, 1));

                        if (io.hasOfflineCmdList && !io.module.remote8K) {
                            offlineIndex = -1;
                            cmdItem = String.Empty;
                            cmdItem = String.Format("CH{0}_PWM_PULSEMODE", chIndex);
                            value = io.GetCmd(cmdItem, ref offlineIndex);
                            string response = (dresp).Substring(3);

                            value = "24C" + chIndex.ToString("X") + "M" + response + "21F";

                            string ret = io.UpdateCmd(ref offlineIndex, cmdItem, value);

                            disp = MODE[mode];
                            io.UpdateDescr(ref io, cmdItem, disp);
                        }

                        result = 0;
                    }
                    else
                        result = 12;
                }
            }
            else {
                ushort address = 0;
                ushort size = 0;
                String unit = String.Empty;
                if (!ModbusTable.GetModbus(io, p, ref address, ref size)) {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                    // Function code 1 (read coils) reads one coil at 0x0360 plus the channel, the
                    // coil that the fallback write targets.
                    address = 1;
                    p.cmd = String.Format("{0:X2} {1:X2} 03 {2:X2} 00 01",
                        io.netAddress, address, 0x60 + chIndex);

                    Byte[] cByte = Protocol.ModbusStrToByte(p.cmd);
                    Byte[] request = new byte[1024];
                    result = io.doModbusCmd(p, (Int16)cByte.Length, cByte, ref rCnt, request, ref respTime);

                    if (result == 0) {
                        // Byte 3 is the first data byte of a read-coils reply. With one coil
                        // requested, only bit 0 carries the state, and the whole byte is taken as
                        // mode.
                        mode = request[3];

                        p.responseTime = respTime;
                        p.rec = Protocol.ModbusByteToStr(request, rCnt);

                        result = 0;
                    }
                    else {
                        p.responseTime = respTime;
                        p.rec = Protocol.ModbusByteToStr(request, rCnt);
                    }
                }
                else {
                    // A one-byte buffer for one coil; on success its first byte becomes mode.
                    Byte[] data = new Byte[1];
                    short usCnt = 1;
                    result = ModFun.modReadCoils(io, ref p, address, size, usCnt, 1, data);
                    if (result == 0) {
                        mode = data[0];
                    }
                }

                // The description and the pass to SetPWMContinueMode run after both Modbus
                // branches, even when the read failed and mode still holds its incoming value.
                disp = MODE[mode];
                io.UpdateDescr(ref io, p.cmdName, disp);

                if (!io.hasFinishFirstUpdate) {
                    CmdDebug cmdInfo = new CmdDebug("SET");
                    cmdInfo.needUpdateSetCmd = true;
                    SetPWMContinueMode(io, ref cmdInfo, chIndex, mode);
                    cmdInfo.needUpdateSetCmd = false;
                }
            }

            return result;
        }


        /*
            10.8. Set PWM Pulse Count
            Description：
            Set the assigned number of times the specified channel sends a pulstrain.
            Syntax
            CmdDebug p = new CmdDebug("SET");
            short result = LANNOTRA.DIOProtocol.SetPWMPulseCount(z, ref p, k, cnt);
            Parameters：
            z： CIO object.
            p: CmdDebug class object.
            k： channel index of PWM.
            cnt： PWM Pulse Count. (0 : Disable PWM pulse output.)
            Return： Return error code． If result value is 0 the executive successful．
        */
        public static short SetPWMPulseCount(CIO io, ref CmdDebug p, short chIndex, int cnt)
        {
            // Writes the pulse count. It is sent as four hex digits on the ASCII path and as one
            // 16-bit register on Modbus, so counts up to 0xFFFF fit both.
            short rCnt = 0;
            short respTime = 0;
            short result = 0;

            p.cmdType = 11;
            p.cmdName = Var.CHStr(chIndex) + "PULSE_COUNT";

            switch (io.useProtocol) {
                case -1:
                case 0:
                    String dcmd = String.Empty;
                    string dresp = String.Empty;
                    if (io.module.moduleType == -1) {
                        // Address 0x01, channel 2 and cnt 300 give "$01C2P012C"; modules with more
                        // than 16 PWM channels use "$01C02P012C".
                        if (io.module.pwmCh > 16) // module max support 32 ch PWM
                            dcmd = String.Format("${0:X2}C{1:X2}P{2:X4}", io.netAddress, chIndex, cnt);
                        else
                            dcmd = String.Format("${0:X2}C{1:X1}P{2:X4}", io.netAddress, chIndex, cnt);
                    }
                    else {
                        dcmd = String.Format("${0:X2}S{1:X1}C{2:X1}P{3:X4}", io.netAddress, io.slotLocate, chIndex, cnt);
                    }

                    p.cmd = dcmd;

                    if (io.hasOfflineCmdList && !io.module.remote8K) {
                        int offlineIndex = -1;
                        string value = String.Empty;

                        value = dcmd.Substring(3);
                        string itemName = String.Empty;
                        // The item name ends in PULSECNT while p.cmdName ends in PULSE_COUNT;
                        // GetPWMPulseCount uses the same PULSECNT item.
                        itemName = String.Format("CH{0}_PWM_PULSECNT", chIndex);

                        io.SetCmd(ref offlineIndex, String.Format("{0:X2}", Convert.ToByte(dcmd[0])),
                                        itemName, value, ref dresp);

                        if (offlineIndex < 0)
                            result = 15;
                        else
                            result = 0;
                    }

                    if (!io.isOffline) {
                        result = io.doDCONCmd(p, ref rCnt, p.cmd, ref dresp, ref respTime);
                    }

                    if (result == 0) {
                        p.responseTime = respTime;
                        p.rec = dresp;

                        // An empty reply, or one not led by '!', turns a transport success into
                        // 12.
                        if (dresp.Length == 0 || dresp[0] != '!') {
                            result = 12;
                        }
                    }

                    break;
                case 1:
                case 2:
                case 3:
                    ushort address = 0;
                    ushort size = 0;
                    String unit = String.Empty;
                    if (!ModbusTable.GetModbus(io, p, ref address, ref size)) {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");

                        // Function code 6 (write single register) writes register 0x0320 plus the
                        // channel, with the count as high and low bytes, so cnt 300 gives "01 2C".
                        address = 6;

                        ushort pCntHi = (ushort)(cnt / 256);
                        ushort pCntLo = (ushort)(cnt % 256);

                        p.cmd = String.Format("{0:X2} {1:X2} 03 {2:X2} {3:X2} {4:X2}",
                            io.netAddress, address, 0x20 + chIndex, (ushort)(cnt / 256), (ushort)cnt % 256);

                        Byte[] cByte = Protocol.ModbusStrToByte(p.cmd);
                        Byte[] request = new byte[1024];
                        result = io.doModbusCmd(p, (Int16)cByte.Length, cByte, ref rCnt, request, ref respTime);

                        if (result == 0) {
                            p.responseTime = respTime;
                            p.rec = Protocol.ModbusByteToStr(request, rCnt);

                            result = 0;
                        }
                        else {
                            p.responseTime = respTime;
                            p.rec = Protocol.ModbusByteToStr(request, rCnt);
                        }
                    }
                    else {
                        // The table write casts to short, which keeps the low 16 bits of the
                        // count.
                        result = ModFun.modWriteInt(io, ref p, size, (short)cnt);
                    }
                    break;
                default:
                    result = 13;
                    break;
            }
            return result;
        }

        /*
            10.9. Get PWM Pulse Count
            Description：
            Query the number of times the specified channel sends a pulstrain.
            Syntax：
            CmdDebug p = new CmdDebug("GET");
            short result = LANNOTRA.DIOProtocol.GetPWMPulseCount(z, ref p, k, ref cnt);
            Parameters：
            z： CIO object.
            p: CmdDebug class object.
            k： channel index of PWM.
            cnt： Number of times the specified channel sends a pulstrain.
            Return： Return error code． If result value is 0 the executive successful．
        */
        public static short GetPWMPulseCount(CIO io, ref CmdDebug p, short chIndex, ref int cnt)
        {
            // Reads the pulse count into cnt, as the same hex field that the setter writes.
            short rCnt = 0;
            short respTime = 0;
            short result = 0;

            String disp = String.Empty;
            int offlineIndex = -1;
            String value = String.Empty;
            String cmdItem = String.Empty;
            String offlineCmd = String.Empty;

            p.cmdType = 10;
            p.cmdName = Var.CHStr(chIndex) + "PULSE_COUNT";

            if (io.useProtocol < 1) {
                String dcmd = String.Empty;
                String dresp = String.Empty;
                if (io.module.moduleType == -1) {
                    if (io.module.pwmCh > 16) // module max support 32 ch PWM
                        dcmd = String.Format("${0:X2}C{1:X2}P", io.netAddress, chIndex);
                    else
                        dcmd = String.Format("${0:X2}C{1:X1}P", io.netAddress, chIndex);
                }
                else {
                    dcmd = String.Format("${0:X2}S{1:X1}C{2:X1}P", io.netAddress, io.slotLocate, chIndex);
                }

                p.cmd = dcmd;

                offlineIndex = -1;
                if (io.hasOfflineCmdList && !io.module.remote8K) {
                    offlineIndex = -1;
                    disp = String.Empty;
                    cmdItem = String.Empty;
                    cmdItem = String.Format("CH{0}_PWM_PULSECNT", chIndex);
                    value = io.GetCmd(cmdItem, ref offlineIndex);
                    if (value == String.Empty || offlineIndex < 0) {
                        result = 15;
                    }
                    else {
                        string check = Convert.ToChar(Convert.ToByte(value.Substring(value.Length - 3, 2), 16)).ToString();
                        string cmdStr = String.Empty;

                        // The entry "24C" + channel + "P" + body + "21F" puts the four hex digits
                        // at offset 5 after a one-digit channel and at offset 6 after a two-digit
                        // one.
                        if (io.module.pwmCh > 16) // module max support 32 ch PWM
                            cmdStr = value.Substring(6, 4); // after prefix
                        else
                            cmdStr = value.Substring(5, 4); // after prefix
                        dresp = String.Format("{0}{1:X2}{2}", check, io.netAddress, cmdStr);

                        result = 0;
                    }
                }

                if (!io.isOffline) {
                    // When online, the exchange overrides the offline result and reply.
                    result = io.doDCONCmd(p, ref rCnt, p.cmd, ref dresp, ref respTime);
                }

                if (result == 0) {
                    p.responseTime = respTime;
                    p.rec = dresp;

                    if (dresp.Length > 0 && dresp[0] == '!') {
                        // Four hex digits follow the lead and address, so "!01012C" gives 300.
                        cnt = Convert.ToInt32(dresp.Substring(3, 4), 16);

                        if (io.hasOfflineCmdList && !io.module.remote8K) {
                            offlineIndex = -1;
                            cmdItem = String.Empty;

                            cmdItem = String.Format("CH{0}_PWM_PULSECNT", chIndex);
                            value = io.GetCmd(cmdItem, ref offlineIndex);
                            string response = (dresp).Substring(3);
                            // The refreshed entry follows the same channel-width rule as the
                            // command, keeping the offsets of the offline read above valid.
                            if (io.module.pwmCh > 16) // module max support 32 ch PWM
                                value = "24C" + chIndex.ToString("X2") + "P" + response + "21F";
                            else
                                value = "24C" + chIndex.ToString("X") + "P" + response + "21F";

                            string ret = io.UpdateCmd(ref offlineIndex, cmdItem, value);

                            disp = cnt.ToString();
                            io.UpdateDescr(ref io, cmdItem, disp);
                        }

                        result = 0;
                    }
                    else
                        result = 12;
                }
            }
            else {
                ushort address = 0;
                ushort size = 0;
                String unit = String.Empty;
                if (!ModbusTable.GetModbus(io, p, ref address, ref size)) {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                    // Function code 3 reads one register at 0x0320 plus the channel, the register
                    // that the fallback write uses; bytes 01 2C give 300, read unsigned.
                    address = 3;
                    p.cmd = String.Format("{0:X2} {1:X2} 03 {2:X2} 00 01",
                        io.netAddress, address, 0x20 + chIndex);

                    Byte[] cByte = Protocol.ModbusStrToByte(p.cmd);
                    Byte[] request = new byte[1024];
                    result = io.doModbusCmd(p, (Int16)cByte.Length, cByte, ref rCnt, request, ref respTime);

                    if (result == 0) {
                        cnt = request[3] * 256 + request[4];
                        p.responseTime = respTime;
                        p.rec = Protocol.ModbusByteToStr(request, rCnt);

                        result = 0;
                    }
                    else {
                        p.responseTime = respTime;
                        p.rec = Protocol.ModbusByteToStr(request, rCnt);
                    }
                }
                else {
                    ushort usCnt = 0;
                    result = ModFun.modReadInt(io, ref p, address, size, ref usCnt);
                    if (result == 0) {
                        // The table read is cast to Int16, so 0xFFFF comes back as -1, while the
                        // fallback above would report 65535.
                        cnt = (Int16)usCnt;
                    }
                }

                // The description and the pass to SetPWMPulseCount run after both Modbus branches,
                // even when the read failed and cnt still holds its incoming value.
                disp = cnt.ToString();
                io.UpdateDescr(ref io, p.cmdName, disp);

                if (!io.hasFinishFirstUpdate) {
                    CmdDebug cmdInfo = new CmdDebug("SET");
                    cmdInfo.needUpdateSetCmd = true;
                    SetPWMPulseCount(io, ref cmdInfo, chIndex, cnt);
                    cmdInfo.needUpdateSetCmd = false;
                }
            }
            return result;
        }
    }
}
