/*
 * Reads and writes per-channel PWM settings (duty, period, frequency, pulse or continuous mode,
 * pulse count, remaining count) over either ASCII "$" commands sent with doDCONCmd or Modbus
 * requests. Each method fills the CmdDebug record p with a command name and type, the command
 * text, the reply and the response time, and returns 0 on success or a numeric error code. When a
 * module keeps an offline command list and is not remote8K, setters store their command text
 * through io.SetCmd. Most getters replay stored text as a fake reply when io.isOffline is set, and
 * rewrite the stored entry after each successful online read. On the Modbus path, most getters
 * push the value just read back through the matching setter until io.hasFinishFirstUpdate becomes
 * true.
 */
using System;

namespace LANNOTRA
{
    public static partial class DIOProtocol
    {
        #region PWM
        /// <summary>
        /// Reads a channel's duty into duty. Returns 0 on success, 12 when an ASCII reply does not
        /// start with '!', 15 when offline and no stored entry exists, or the transport's code. On
        /// failure duty keeps the caller's value.
        /// </summary>
        public static short GetPWMDuty(CIO io, ref CmdDebug p, short chIndex, ref float duty)
        {
            short length = 0; short responseTime = 0; short ret = 0;
            int offlineCmdIndex = -1;
            string offlineCmdDescription = string.Empty;
            string offlineCmd = string.Empty;
            string offlineRec = string.Empty;
            // In this file cmdType is 10 for reads and 11 for writes. On the Modbus path cmdName
            // doubles as the description key.
            p.cmdType = 10;
            p.cmdName = Var.CHStr(chIndex) + "PWM_DUTY";
            // A useProtocol below 1 selects the ASCII path. Every other value goes to Modbus,
            // whereas the setters return 13 for anything outside -1 to 3.
            if (io.useProtocol < 1)
            {
                string cmd = string.Empty;
                string rec = string.Empty;
                if (io.module.moduleType == -1)
                {
                    // Modules with more than 16 PWM channels take a two-hex-digit channel, others
                    // one digit, so channel 2 is "$01C02D" or "$01C2D" for netAddress 1.
                    if (io.module.pwmCh > 16)
                        cmd = string.Format("${0:X2}C{1:X2}D", io.netAddress, chIndex);
                    else
                        cmd = string.Format("${0:X2}C{1:X1}D", io.netAddress, chIndex);
                }
                else
                {
                    // Slot modules insert S and the slot number ahead of the channel.
                    cmd = string.Format("${0:X2}S{1:X1}C{2:X1}D", io.netAddress, io.slotLocate, chIndex);
                }
                p.cmd = cmd;
                // Offline replay is used only with an offline command list on a module that is not
                // remote8K. The key "CH{n}_PWM_DUTY" is the same one the update after a good read
                // writes.
                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                    offlineCmdIndex = -1;
                    offlineCmdDescription = string.Empty;
                    offlineCmdDescription = string.Format("CH{0}_PWM_DUTY", chIndex);
                    offlineCmd = io.GetCmd(offlineCmdDescription, ref offlineCmdIndex);
                    // A missing entry leaves rec empty and sets 15. When online, the real exchange
                    // below replaces that code.
                    if (offlineCmd == string.Empty || offlineCmdIndex < 0)
                    {
                        ret = 15;
                    }
                    else
                    {
                        // Entries written by this method end in "21F", so the two characters
                        // before the last one parse as hex 0x21 and give the reply's leading '!'.
                        string address = Convert.ToChar(Convert.ToByte(offlineCmd.Substring(offlineCmd.Length - 3, 2), 16)).ToString();
                        string body = string.Empty;
                        // Stored text is "24C", the channel, "D", then the body. The four body
                        // characters start at 6 after a two-digit channel and at 5 after a
                        // one-digit channel: "24C2D50.021F" yields "50.0".
                        if (io.module.pwmCh > 16)
                            body = offlineCmd.Substring(6, 4);
                        else
                            body = offlineCmd.Substring(5, 4);
                        // The rebuilt text has the layout of a device reply. With netAddress 1 the
                        // entry above gives "!0150.0", which the parser below handles like an
                        // online answer.
                        rec = string.Format("{0}{1:X2}{2}", address, io.netAddress, body);
                        ret = 0;
                    }
                }
                // Online, the real exchange replaces both ret and rec. Offline, the lookup's ret
                // and the rebuilt rec are used as they are.
                if (!io.isOffline)
                {
                    ret = io.doDCONCmd(p, ref length, p.cmd, ref rec, ref responseTime);
                }
                if (ret == 0)
                {
                    p.responseTime = responseTime;
                    p.rec = rec;
                    if (rec.Length > 0 && rec[0] == '!')
                    {
                        // The four characters after '!' and the two-digit address are parsed with
                        // Var.provider, so "!0150.0" gives 50.0.
                        duty = Convert.ToSingle(rec.Substring(3, 4), Var.provider);
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            offlineCmdIndex = -1;
                            offlineCmdDescription = string.Empty;
                            offlineCmdDescription = string.Format("CH{0}_PWM_DUTY", chIndex);
                            offlineCmd = io.GetCmd(offlineCmdDescription, ref offlineCmdIndex);
                            // Everything after the address is kept and wrapped as "24C" + channel
                            // + "D" + body + "21F". This is the layout the offline branch slices,
                            // so the next offline read replays this value.
                            string body = rec.Substring(3);
                            if (io.module.pwmCh > 16)
                                offlineCmd = "24C" + chIndex.ToString("X2") + "D" + body + "21F";
                            else
                                offlineCmd = "24C" + chIndex.ToString("X") + "D" + body + "21F";
                            io.UpdateCmd(ref offlineCmdIndex, offlineCmdDescription, offlineCmd);
                            // The description for the same key is the parsed duty's default text,
                            // such as "50".
                            offlineRec = duty.ToString();
                            io.UpdateDescr(ref io, offlineCmdDescription, offlineRec);
                        }
                        ret = 0;
                    }
                    else
                    {
                        ret = 12;
                    }
                }
            }
            else
            {
                ushort fun = 0x00;
                ushort addr = 0x00;
                string description = string.Empty;
                // If ModbusTable has no mapping, the name is logged as not supported and a fixed
                // request is built. Otherwise the table's function and address go through ModFun.
                if (ModbusTable.GetModbus(io, ref p, ref fun, ref addr) == false)
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                    fun = 0x03;
                    // Function 3 reads one holding register whose address has high byte 0x02 and
                    // low byte 0xC0 plus the channel. Channel 1 at netAddress 1 gives "01 03 02 C1
                    // 00 01".
                    p.cmd = string.Format("{0:X2} {1:X2} 02 {2:X2} 00 01",
                        io.netAddress, fun, 0xC0 + chIndex);
                    byte[] modCmd = Protocol.ModbusStrToByte(p.cmd);
                    byte[] rec = new byte[1024];
                    ret = io.doModbusCmd(p, (short)modCmd.Length, modCmd, ref length, rec, ref responseTime);
                    if (ret == 0)
                    {
                        // rec[3] and rec[4] are the register's high and low bytes, after address,
                        // function and byte count. The value is in tenths, so 0x01F4 = 500 gives
                        // 50.0.
                        duty = (rec[3] * 256 + rec[4]) / 10.0f;
                        p.responseTime = responseTime;
                        p.rec = Protocol.ModbusByteToStr(rec, length);
                        ret = 0;
                    }
                    else
                    {
                        p.responseTime = responseTime;
                        p.rec = Protocol.ModbusByteToStr(rec, length);
                    }
                }
                else
                {
                    ushort readData = 0x00;
                    // The table path casts the word to short before scaling, so values above
                    // 0x7FFF turn negative: 0xFFF6 gives -1.0.
                    ret = ModFun.modReadInt(io, ref p, fun, addr, ref readData);
                    if (ret == 0)
                        duty = (short)readData / 10.0f;

                    // The description is written even after a failed read. In that case duty still
                    // holds the value the caller passed in.
                    offlineRec = duty.ToString();
                    io.UpdateDescr(ref io, p.cmdName, offlineRec);
                    // Until the first full update finishes, the value is written back through
                    // SetPWMDuty with a separate "SET" record flagged needUpdateSetCmd, so the
                    // caller's p does not record that write.
                    if (!io.hasFinishFirstUpdate)
                    {
                        CmdDebug setPara = new CmdDebug("SET");
                        setPara.needUpdateSetCmd = true;
                        SetPWMDuty(io, ref setPara, chIndex, duty);
                        setPara.needUpdateSetCmd = false;
                    }
                }
            }
            return (ret);
        }
        /// <summary>
        /// Writes a channel's PWM period. Protocols -1 and 0 send an ASCII command, 1 to 3 write a
        /// register, and any other value returns 13 without I/O.
        /// </summary>
        public static short SetPWMPeriod(CIO io, ref CmdDebug p, short chIndex, float period)
        {
            short length = 0; short responseTime = 0; short ret = 0;

            p.cmdType = 11;
            p.cmdName = Var.CHStr(chIndex) + "PWM_PERIOD";
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    string cmd = string.Empty;
                    string rec = string.Empty;
                    // Only non-slot modules (moduleType -1) get a command, with a two-hex-digit
                    // channel and W. For slot modules cmd stays empty.
                    if (io.module.moduleType == -1)
                    {
                        cmd = string.Format("${0:X2}C{1:X2}W{2}", io.netAddress, chIndex, Utility.Float2Str(period, 3, 2));
                    }
                    p.cmd = cmd;
                    // The Length > 3 test keeps Substring(3) from throwing on an empty command.
                    // Substring(3) drops '$' and the two-digit address, so the stored text does
                    // not contain netAddress.
                    if (io.hasOfflineCmdList && cmd.Length > 3 && !io.module.remote8K)
                    {
                        int offlineCmdIndex = -1;
                        string offlineCmd = string.Empty;
                        string offlineCmdDescription = string.Empty;
                        offlineCmd = cmd.Substring(3);
                        offlineCmdDescription = string.Format("CH{0}_PWM_PERIOD", chIndex);
                        // The header argument is the hex code of the first character, so '$'
                        // (0x24) becomes "24", the same prefix the getters write back. A negative
                        // index afterwards means nothing was stored, giving 15.
                        io.SetCmd(ref offlineCmdIndex, string.Format("{0:X2}", Convert.ToByte(cmd[0])),
                            offlineCmdDescription, offlineCmd, ref rec);
                        if (offlineCmdIndex < 0)
                            ret = 15;
                        else
                            ret = 0;
                    }
                    // Offline, nothing is sent. Success then depends on rec, as SetCmd left it,
                    // starting with '!'; an empty rec gives 12.
                    if (!io.isOffline)
                    {
                        ret = io.doDCONCmd(p, ref length, p.cmd, ref rec, ref responseTime);
                    }
                    if (ret == 0)
                    {
                        p.responseTime = responseTime;
                        p.rec = rec;

                        // A reply counts as success only if it starts with '!'. Anything else,
                        // an empty reply too, returns 12.
                        if (rec.Length == 0 || rec[0] != '!')
                        {
                            ret = 12;
                        }
                    }
                    break;
                // Only the address the table returns is used, and the write goes through
                // modWriteInt.
                case 1:
                case 2:
                case 3:
                ushort mFun = 0x00;
                ushort mAddr = 0x00;
                string tmp = string.Empty;
                ModbusTable.GetModbus(io, ref p, ref mFun, ref mAddr);
                // The period is sent in hundredths, truncated to a whole count: 2.5 becomes 250.
                // GetPWMPeriod divides by 100 on the way back.
                ushort cnt = (ushort)(period * 100.0f);
                ret = ModFun.modWriteInt(io, ref p, mAddr, (short)(cnt));
                break;
                // Any useProtocol outside -1 to 3 returns 13 and nothing is sent.
                default:
                    ret = 13;
                    break;
            }
            return (ret);
        }
        /// <summary>
        /// Reads a channel's period in the same way as GetPWMDuty. ASCII commands are built only
        /// for moduleType -1, and the Modbus path has no fallback request and returns early when
        /// the read fails.
        /// </summary>
        public static short GetPWMPeriod(CIO io, ref CmdDebug p, short chIndex, ref float period)
        {
            short length = 0; short responseTime = 0; short ret = 0;
            string offlineCmd = string.Empty;
            int offlineCmdIndex = -1;
            string offlineCmdDescription = string.Empty;
            string offlineRec = string.Empty;
            p.cmdType = 10;
            p.cmdName = Var.CHStr(chIndex) + "PWM_PERIOD";
            if (io.useProtocol < 1)
            {
                string cmd = string.Empty;
                string rec = string.Empty;
                if (io.module.moduleType == -1)
                {
                    cmd = string.Format("${0:X2}C{1:X2}W", io.netAddress, chIndex);
                }
                p.cmd = cmd;
                offlineCmdIndex = -1;
                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                    offlineCmdDescription = string.Format("CH{0}_PWM_PERIOD", chIndex);
                    offlineCmd = io.GetCmd(offlineCmdDescription, ref offlineCmdIndex);
                    if (offlineCmd == string.Empty || offlineCmdIndex < 0)
                    {
                        ret = 15;
                    }
                    else
                    {
                        string address = Convert.ToChar(Convert.ToByte(offlineCmd.Substring(offlineCmd.Length - 3, 2), 16)).ToString();
                        // Stored text is "24C" + two-digit channel + "W" + body + "21F", so six
                        // body characters start at 6: "24C01W012.5021F" yields "012.50".
                        string body = offlineCmd.Substring(6, 6);
                        rec = string.Format("{0}{1:X2}{2}", address, io.netAddress, body);
                        ret = 0;
                    }
                }
                if (!io.isOffline)
                {
                    ret = io.doDCONCmd(p, ref length, p.cmd, ref rec, ref responseTime);
                }
                if (ret == 0)
                {
                    p.responseTime = responseTime;
                    p.rec = rec;
                    if (rec.Length > 0 && rec[0] == '!')
                    {
                        // Six characters are parsed here, and no format provider is passed as in
                        // the duty read, so Convert.ToSingle uses the current culture's decimal
                        // separator.
                        period = Convert.ToSingle(rec.Substring(3, 6));
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            offlineCmdIndex = -1;
                            offlineCmdDescription = string.Empty;
                            offlineCmdDescription = string.Format("CH{0}_PWM_PERIOD", chIndex);
                            offlineCmd = io.GetCmd(offlineCmdDescription, ref offlineCmdIndex);
                            string body = rec.Substring(3);
                            offlineCmd = "24C" + chIndex.ToString("X2") + "W" + body + "21F";
                            io.UpdateCmd(ref offlineCmdIndex, offlineCmdDescription, offlineCmd);
                        }
                        // The description carries an "ms" suffix, for example "12.5ms".
                        offlineRec = period.ToString() + "ms";
                        io.UpdateDescr(ref io, offlineCmdDescription, offlineRec);
                        ret = 0;
                    }
                    else
                    {
                        ret = 12;
                    }
                }
            }
            else
            {
                ushort fun = 0x00;
                ushort addr = 0x00;
                string description = string.Empty;
                ModbusTable.GetModbus(io, ref p, ref fun, ref addr);
                ushort readData = (ushort)0x00;
                ret = ModFun.modReadInt(io, ref p, fun, addr, ref readData);
                // A failed read returns at once, so neither the description update nor the
                // first-update write runs, and period keeps the caller's value.
                if (ret != 0)
                    return (ret);
                // The register holds hundredths read as unsigned: 250 gives 2.5, which reverses
                // SetPWMPeriod's scaling.
                period = readData / 100.0f;
                offlineRec = period.ToString() + "ms";
                io.UpdateDescr(ref io, p.cmdName, offlineRec);
                // As in the other getters, the value read is written back through SetPWMPeriod
                // until the first update finishes.
                if (!io.hasFinishFirstUpdate)
                {
                    CmdDebug setPara = new CmdDebug("SET");
                    setPara.needUpdateSetCmd = true;
                    SetPWMPeriod(io, ref setPara, chIndex, period);
                    setPara.needUpdateSetCmd = false;
                }
            }
            return (ret);
        }
        /// <summary>
        /// Writes a channel's frequency as a whole number. The ASCII path sends decimal digits,
        /// Modbus writes a 32-bit value across two registers, and other protocols return 13.
        /// </summary>
        public static short SetPWMFrequency(CIO io, ref CmdDebug p, short chIndex, uint freq)
        {
            short length = 0; short responseTime = 0; short ret = 0;

            p.cmdType = 11;
            p.cmdName = Var.CHStr(chIndex) + "PWM_FREQ";
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                {
                    string cmd = string.Empty;
                    string rec = string.Empty;
                    // freq is zero-padded to six decimal digits, so 1000 becomes "F001000".
                    // Non-slot modules use a one-hex-digit channel, while slot modules add S and
                    // the slot.
                    if (io.module.moduleType == -1)
                        cmd = string.Format("${0:X2}C{1:X1}F{2:000000}", io.netAddress, chIndex, freq);
                    else
                        cmd = string.Format("${0:X2}S{1:X1}C{2:X1}F{3:000000}", io.netAddress, io.slotLocate, chIndex, freq);
                    p.cmd = cmd;
                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        int offlineCmdIndex = -1;
                        string offlineCmd = string.Empty;
                        string offlineCmdDescription = string.Empty;
                        // The stored text drops '$' and the address: "$01C2F001000" is stored as
                        // "C2F001000" under header "24".
                        offlineCmd = cmd.Substring(3);
                        offlineCmdDescription = string.Empty;
                        offlineCmdDescription = string.Format("CH{0}_PWM_FREQUENCY", chIndex);
                        io.SetCmd(ref offlineCmdIndex, string.Format("{0:X2}", Convert.ToByte(cmd[0])),
                            offlineCmdDescription, offlineCmd, ref rec);
                        if (offlineCmdIndex < 0)
                            ret = 15;
                        else
                            ret = 0;
                    }
                    if (!io.isOffline)
                    {
                        ret = io.doDCONCmd(p, ref length, p.cmd, ref rec, ref responseTime);
                    }
                    if (ret == 0)
                    {
                        p.responseTime = responseTime;
                        p.rec = rec;

                        if (rec.Length == 0 || rec[0] != '!')
                        {
                            ret = 12;
                        }
                    }
                    break;
                }
                case 1:
                case 2:
                case 3:
                {
                ushort mFun = 0x00;
                ushort mAddr = 0x00;
                string tmp = string.Empty;
                // Without a table entry, a fixed function-16 request is built and the name is
                // logged as not supported.
                if (ModbusTable.GetModbus(io, ref p, ref mFun, ref mAddr) == false)
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                    mFun = 16;
                    // The frequency is split into 16-bit words: 70000 gives cntH 1 and cntL
                    // 0x1170.
                    ushort cntH = (ushort)(freq / 65536);
                    ushort cntL = (ushort)(freq % 65536);
                    // Two registers are written, starting at high byte 0x02 and low byte 0xE0 plus
                    // twice the channel. The data is low word first, each word big-endian, so
                    // 70000 on channel 0 ends in "02 E0 00 02 04 11 70 00 01". Each channel owns
                    // two consecutive registers.
                    p.cmd = string.Format("{0:X2} {1:X2} 02 {2:X2} 00 02 04 {3:X2} {4:X2} {5:X2} {6:X2}",
                        io.netAddress, mFun, 0xE0 + chIndex * 2, cntL / 256, cntL % 256, cntH / 256, cntH % 256);
                    byte[] bytes = Protocol.ModbusStrToByte(p.cmd);
                    byte[] rec = new byte[1024];
                    ret = io.doModbusCmd(p, (short)bytes.Length, bytes, ref length, rec, ref responseTime);

                    if (ret == 0)
                    {
                        p.responseTime = responseTime;
                        p.rec = Protocol.ModbusByteToStr(rec, length);
                        ret = 0;
                    }
                    else
                    {
                        p.responseTime = responseTime;
                        p.rec = Protocol.ModbusByteToStr(rec, length);
                    }
                }
                else
                {
                    // With a table entry, the 32-bit value goes through modWriteLong with
                    // writeAsFloat false.
                    ret = ModFun.modWriteLong(io, ref p, mAddr, freq, writeAsFloat: false);
                }
                break;
                }
                default:
                    ret = 13;
                    break;
            }
            return (ret);
        }
        /// <summary>
        /// Reads a channel's frequency. Offline replay, the reply check and return codes follow
        /// GetPWMDuty; the body is six decimal digits and Modbus reads two registers.
        /// </summary>
        public static short GetPWMFrequency(CIO io, ref CmdDebug p, short chIndex, ref uint freq)
        {
            short length = 0; short responseTime = 0; short ret = 0;
            int offlineCmdIndex = -1;
            string offlineCmd = string.Empty;
            string offlineCmdDescription = string.Empty;
            string offlineRec = string.Empty;
            p.cmdType = 10;
            p.cmdName = Var.CHStr(chIndex) + "PWM_FREQ";
            if (io.useProtocol < 1)
            {
                string cmd = string.Empty;
                string rec = string.Empty;
                if (io.module.moduleType == -1)
                {
                    cmd = string.Format("${0:X2}C{1:X1}F", io.netAddress, chIndex);
                }
                else //SLOT
                {
                    cmd = string.Format("${0:X2}S{1:X1}C{2:X1}F", io.netAddress, io.slotLocate, chIndex);
                }
                p.cmd = cmd;
                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                    offlineCmdIndex = -1;
                    offlineCmdDescription = string.Empty;
                    offlineCmdDescription = string.Format("CH{0}_PWM_FREQUENCY", chIndex);
                    offlineCmd = io.GetCmd(offlineCmdDescription, ref offlineCmdIndex);
                    if (offlineCmd == string.Empty || offlineCmdIndex < 0)
                    {
                        ret = 15;
                    }
                    else
                    {
                        string address = Convert.ToChar(Convert.ToByte(offlineCmd.Substring(offlineCmd.Length - 3, 2), 16)).ToString();
                        // The stored channel is one hex digit, so the body starts at 5:
                        // "24C2F00100021F" yields "001000".
                        string body = offlineCmd.Substring(5, 6);
                        rec = string.Format("{0}{1:X2}{2}", address, io.netAddress, body);
                        ret = 0;
                    }
                }
                if (!io.isOffline)
                {
                    ret = io.doDCONCmd(p, ref length, p.cmd, ref rec, ref responseTime);
                }
                if (ret == 0)
                {
                    p.responseTime = responseTime;
                    p.rec = rec;
                    if (rec.Length > 0 && rec[0] == '!')
                    {
                        // Six decimal digits are parsed, so "!01001000" gives 1000.
                        freq = Convert.ToUInt32(rec.Substring(3, 6));
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            offlineCmdIndex = -1;
                            offlineCmdDescription = string.Empty;
                            offlineCmdDescription = string.Format("CH{0}_PWM_FREQUENCY", chIndex);
                            offlineCmd = io.GetCmd(offlineCmdDescription, ref offlineCmdIndex);
                            string body = rec.Substring(3);
                            // The entry is rewritten in the layout the offline branch above
                            // slices, with a one-hex-digit channel.
                            offlineCmd = "24C" + chIndex.ToString("X") + "F" + body + "21F";
                            io.UpdateCmd(ref offlineCmdIndex, offlineCmdDescription, offlineCmd);
                            offlineRec = freq.ToString();
                            io.UpdateDescr(ref io, offlineCmdDescription, offlineRec);
                        }
                        ret = 0;
                    }
                    else
                    {
                        ret = 12;
                    }
                }
            }
            else
            {
                ushort fun = 0x00;
                ushort addr = 0x00;
                string description = string.Empty;
                if (ModbusTable.GetModbus(io, ref p, ref fun, ref addr) == false)
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                    fun = 0x03;
                    // The fallback reads two holding registers at 0x02 and 0xE0 plus twice the
                    // channel, the same pair that SetPWMFrequency's fallback writes.
                    p.cmd = string.Format("{0:X2} {1:X2} 02 {2:X2} 00 02",
                        io.netAddress, fun, 0xE0 + chIndex * 2);
                    byte[] modCmd = Protocol.ModbusStrToByte(p.cmd);
                    byte[] rec = new byte[1024];
                    ret = io.doModbusCmd(p, (short)modCmd.Length, modCmd, ref length, rec, ref responseTime);
                    if (ret == 0)
                    {
                        // The data comes low word first, each word big-endian: bytes 11 70 00 01
                        // give 0x1170 + 1 * 65536 = 70000. rec[5] is the high word's top byte,
                        // hence 0x01000000.
                        freq = rec[3] * 256u + rec[4] + rec[5] * 0x01000000u + rec[6] * 65536u;
                        p.responseTime = responseTime;
                        p.rec = Protocol.ModbusByteToStr(rec, length);
                        ret = 0;
                    }
                    else
                    {
                        p.responseTime = responseTime;
                        p.rec = Protocol.ModbusByteToStr(rec, length);
                    }
                }
                else
                {
                    uint readData = (uint)0x00;
                    // Reads the value as a 32-bit integer. The description and first-update write
                    // below run only on this table path, and they run even after a failed read.
                    ret = ModFun.modReadLong(io, ref p, fun, addr, ref readData, false);
                    if (ret == 0)
                        freq = readData;
                    offlineRec = freq.ToString();
                    io.UpdateDescr(ref io, p.cmdName, offlineRec);
                    if (!io.hasFinishFirstUpdate)
                    {
                        CmdDebug setPara = new CmdDebug("SET");
                        setPara.needUpdateSetCmd = true;
                        SetPWMFrequency(io, ref setPara, chIndex, freq);
                        setPara.needUpdateSetCmd = false;
                    }
                }
            }
            return (ret);
        }
        /// <summary>
        /// Sets a channel to pulse or continuous output. The ASCII path sends mode as a decimal
        /// digit after M. Modbus treats mode 1 as coil on and any other value as off.
        /// </summary>
        public static short SetPWMContinueMode(CIO io, ref CmdDebug p, short chIndex, short mode)
        {
            short length = 0; short responseTime = 0; short ret = 0;

            p.cmdType = 11;
            p.cmdName = Var.CHStr(chIndex) + "PWM_PULSE_MODE";
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                {
                    string cmd = string.Empty;
                    string rec = string.Empty;
                    // Non-slot modules use a one-hex-digit channel, while slot modules add S and
                    // the slot. The stored key is "CH{n}_PWM_PULSEMODE".
                    if (io.module.moduleType == -1)
                        cmd = string.Format("${0:X2}C{1:X1}M{2}", io.netAddress, chIndex, mode);
                    else
                        cmd = string.Format("${0:X2}S{1:X1}C{2:X1}M{3}", io.netAddress, io.slotLocate, chIndex, mode);
                    p.cmd = cmd;
                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        int offlineCmdIndex = -1;
                        string offlineCmd = string.Empty;
                        string offlineCmdDescription = string.Empty;
                        offlineCmd = cmd.Substring(3);
                        offlineCmdDescription = string.Empty;
                        offlineCmdDescription = string.Format("CH{0}_PWM_PULSEMODE", chIndex);

                        io.SetCmd(ref offlineCmdIndex, string.Format("{0:X2}", Convert.ToByte(cmd[0])),
                            offlineCmdDescription, offlineCmd, ref rec);
                        if (offlineCmdIndex < 0)
                            ret = 15;
                        else
                            ret = 0;
                    }
                    if (!io.isOffline)
                    {
                        ret = io.doDCONCmd(p, ref length, p.cmd, ref rec, ref responseTime);
                    }
                    if (ret == 0)
                    {
                        p.responseTime = responseTime;
                        p.rec = rec;

                        if (rec.Length == 0 || rec[0] != '!')
                        {
                            ret = 12;
                        }
                    }
                    break;
                }
                case 1:
                case 2:
                case 3:
                {
                ushort mFun = 0x00;
                ushort mAddr = 0x00;
                string tmp = string.Empty;
                if (ModbusTable.GetModbus(io, ref p, ref mFun, ref mAddr) == false)
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                    mFun = 0x05;
                    // Function 5 writes one coil at high byte 0x03 and low byte 0x60 plus the
                    // channel. FF00 turns it on and 0000 off, per the Modbus coil encoding.
                    if (mode == 0x01)
                        p.cmd = string.Format("{0:X2} {1:X2} 03 {2:X2} ff 00",
                            io.netAddress, mFun, 0x60 + chIndex);
                    else
                        p.cmd = string.Format("{0:X2} {1:X2} 03 {2:X2} 00 00",
                            io.netAddress, mFun, 0x60 + chIndex);
                    byte[] modCmd = Protocol.ModbusStrToByte(p.cmd);
                    byte[] rec = new byte[1024];
                    ret = io.doModbusCmd(p, (short)modCmd.Length, modCmd, ref length, rec, ref responseTime);
                    if (ret == 0)
                    {
                        p.responseTime = responseTime;
                        p.rec = Protocol.ModbusByteToStr(rec, length);
                        ret = 0;
                    }
                    else
                    {
                        p.responseTime = responseTime;
                        p.rec = Protocol.ModbusByteToStr(rec, length);
                    }
                }
                else
                {
                    // The table path uses the same rule: only mode 1 writes true.
                    if (mode == 0x01)
                        ret = ModFun.modWriteSingleCoil(io, ref p, mAddr, true);
                    else
                        ret = ModFun.modWriteSingleCoil(io, ref p, mAddr, false);
                }
                break;
                }
                default:
                    ret = 13;
                    break;
            }
            return (ret);
        }
        /// <summary>
        /// Reads the pulse/continuous mode into mode, with 0 for pulse and 1 for continuous. On
        /// Modbus, the description and first-update write run after both the fallback and the table
        /// read.
        /// </summary>
        public static short GetPWMContinueMode(CIO io, ref CmdDebug p, short chIndex, ref short mode)
        {
            short length = 0; short responseTime = 0; short ret = 0;
            int offlineCmdIndex = -1;
            string offlineCmd = string.Empty;
            // This array is indexed by mode for the description text, so mode must be 0 or 1
            // whenever a description is written.
            string[] arMode = { "Pulse", "Continuous" };
            string offlineCmdDescription = string.Empty;
            string offlineRec = string.Empty;
            p.cmdType = 10;
            p.cmdName = Var.CHStr(chIndex) + "PWM_PULSE_MODE";
            if (io.useProtocol < 1)
            {
                string cmd = string.Empty;
                string rec = string.Empty;
                if (io.module.moduleType == -1)
                {
                    cmd = string.Format("${0:X2}C{1:X1}M", io.netAddress, chIndex);
                }
                else
                {
                    cmd = string.Format("${0:X2}S{1:X1}C{2:X1}M", io.netAddress, io.slotLocate, chIndex);
                }
                p.cmd = cmd;
                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                    offlineCmdIndex = -1;
                    offlineCmdDescription = string.Empty;
                    offlineCmdDescription = string.Format("CH{0}_PWM_PULSEMODE", chIndex);
                    offlineCmd = io.GetCmd(offlineCmdDescription, ref offlineCmdIndex);
                    if (offlineCmd == string.Empty || offlineCmdIndex < 0)
                    {
                        ret = 15;
                    }
                    else
                    {
                        string address = Convert.ToChar(Convert.ToByte(offlineCmd.Substring(offlineCmd.Length - 3, 2), 16)).ToString();
                        // One character follows the one-hex-digit channel and "M": "24C2M121F"
                        // replays as mode "1".
                        string body = offlineCmd.Substring(5, 1);
                        rec = string.Format("{0}{1:X2}{2}", address, io.netAddress, body);
                        ret = 0;
                    }
                }
                if (!io.isOffline)
                {
                    ret = io.doDCONCmd(p, ref length, p.cmd, ref rec, ref responseTime);
                }
                if (ret == 0)
                {
                    p.responseTime = responseTime;
                    p.rec = rec;
                    if (rec.Length > 0 && rec[0] == '!')
                    {
                        // The single decimal digit after the address becomes the mode.
                        mode = Convert.ToInt16(rec.Substring(3, 1));
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            offlineCmdIndex = -1;
                            offlineCmdDescription = string.Empty;
                            offlineCmdDescription = string.Format("CH{0}_PWM_PULSEMODE", chIndex);
                            offlineCmd = io.GetCmd(offlineCmdDescription, ref offlineCmdIndex);
                            string body = rec.Substring(3);
                            offlineCmd = "24C" + chIndex.ToString("X") + "M" + body + "21F";
                            io.UpdateCmd(ref offlineCmdIndex, offlineCmdDescription, offlineCmd);
                            offlineRec = arMode[mode];
                            io.UpdateDescr(ref io, offlineCmdDescription, offlineRec);
                        }
                        ret = 0;
                    }
                    else
                    {
                        ret = 12;
                    }
                }
            }
            else
            {
                ushort fun = 0x00;
                ushort addr = 0x00;
                string description = string.Empty;
                if (ModbusTable.GetModbus(io, ref p, ref fun, ref addr) == false)
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                    // The fallback uses function 1 to read one coil at 0x03 and 0x60 plus the
                    // channel, the coil that SetPWMContinueMode's fallback writes.
                    fun = 0x01;
                    p.cmd = string.Format("{0:X2} {1:X2} 03 {2:X2} 00 01",
                        io.netAddress, fun, 0x60 + chIndex);
                    byte[] modCmd = Protocol.ModbusStrToByte(p.cmd);
                    byte[] rec = new byte[1024];
                    ret = io.doModbusCmd(p, (short)modCmd.Length, modCmd, ref length, rec, ref responseTime);
                    if (ret == 0)
                    {
                        // rec[3] is the first data byte. With a single coil requested, only its
                        // lowest bit carries the state, giving 0 or 1.
                        mode = rec[3];
                        p.responseTime = responseTime;
                        p.rec = Protocol.ModbusByteToStr(rec, length);
                        ret = 0;
                    }
                    else
                    {
                        p.responseTime = responseTime;
                        p.rec = Protocol.ModbusByteToStr(rec, length);
                    }
                }
                else
                {
                    byte[] coils = new byte[1];
                    short length_ = 0x01;
                    // Reads one coil into coils. mode takes the first byte only on success and
                    // otherwise keeps the caller's value.
                    ret = ModFun.modReadCoils(io, ref p, fun, addr, length_, 1, coils);
                    if (ret == 0)
                        mode = coils[0];
                }
                // This runs for both Modbus paths, even after a failed read, and then writes the
                // mode back through SetPWMContinueMode until the first update finishes.
                offlineRec = arMode[mode];
                io.UpdateDescr(ref io, p.cmdName, offlineRec);
                if (!io.hasFinishFirstUpdate)
                {
                    CmdDebug setPara = new CmdDebug("SET");
                    setPara.needUpdateSetCmd = true;
                    SetPWMContinueMode(io, ref setPara, chIndex, mode);
                    setPara.needUpdateSetCmd = false;
                }
            }
            return (ret);
        }
        /// <summary>
        /// Writes the number of pulses for a channel. The ASCII path sends it as hex, Modbus as one
        /// 16-bit register, and other protocols return 13.
        /// </summary>
        public static short SetPWMPulseCount(CIO io, ref CmdDebug p, short chIndex, int cnt)
        {
            short length = 0; short responseTime = 0; short ret = 0;

            p.cmdType = 11;
            p.cmdName = Var.CHStr(chIndex) + "PULSE_COUNT";
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                {
                    string cmd = string.Empty;
                    string rec = string.Empty;
                    if (io.module.moduleType == -1)
                    {
                        // The count is at least four uppercase hex digits, so 300 becomes "P012C".
                        // Modules with more than 16 PWM channels use a two-digit channel.
                        if (io.module.pwmCh > 16)
                            cmd = string.Format("${0:X2}C{1:X2}P{2:X4}", io.netAddress, chIndex, cnt);
                        else
                            cmd = string.Format("${0:X2}C{1:X1}P{2:X4}", io.netAddress, chIndex, cnt);
                    }
                    else
                    {
                        cmd = string.Format("${0:X2}S{1:X1}C{2:X1}P{3:X4}",
                            io.netAddress, io.slotLocate, chIndex, cnt);
                    }
                    p.cmd = cmd;
                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        int offlineCmdIndex = -1;
                        string offlineCmd = string.Empty;
                        string offlineCmdDescription = string.Empty;
                        offlineCmd = cmd.Substring(3);
                        offlineCmdDescription = string.Empty;
                        // The key is "CH{n}_PWM_PULSECNT", the one GetPWMPulseCount reads and
                        // rewrites.
                        offlineCmdDescription = string.Format("CH{0}_PWM_PULSECNT", chIndex);
                        io.SetCmd(ref offlineCmdIndex, string.Format("{0:X2}", Convert.ToByte(cmd[0])),
                            offlineCmdDescription, offlineCmd, ref rec);
                        if (offlineCmdIndex < 0)
                            ret = 15;
                        else
                            ret = 0;
                    }
                    if (!io.isOffline)
                        ret = io.doDCONCmd(p, ref length, p.cmd, ref rec, ref responseTime);

                    if (ret == 0)
                    {
                        p.responseTime = responseTime;
                        p.rec = rec;

                        if (rec.Length == 0 || rec[0] != '!')
                        {
                            ret = 12;
                        }
                    }
                    break;
                }
                case 1:
                case 2:
                case 3:
                {
                ushort mFun = 0x00;
                ushort mAddr = 0x00;
                string tmp = string.Empty;
                if (ModbusTable.GetModbus(io, ref p, ref mFun, ref mAddr) == false)
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                    mFun = 0x06;
                    ushort cntH = (ushort)(cnt / 256);
                    ushort cntL = (ushort)(cnt % 256);
                    // Function 6 writes one register at 0x03 and 0x20 plus the channel, high byte
                    // first: a count of 300 on channel 0 at netAddress 1 gives "01 06 03 20 01
                    // 2C".
                    p.cmd = string.Format("{0:X2} {1:X2} 03 {2:X2} {3:X2} {4:X2}",
                        io.netAddress, mFun, 0x20 + chIndex, (ushort)(cnt / 256), (ushort)cnt % 256);
                    byte[] modCmd = Protocol.ModbusStrToByte(p.cmd);
                    byte[] rec = new byte[1024];
                    ret = io.doModbusCmd(p, (short)modCmd.Length, modCmd, ref length, rec, ref responseTime);
                    if (ret == 0)
                    {
                        p.responseTime = responseTime;
                        p.rec = Protocol.ModbusByteToStr(rec, length);
                        ret = 0;
                    }
                    else
                    {
                        p.responseTime = responseTime;
                        p.rec = Protocol.ModbusByteToStr(rec, length);
                    }
                }
                else
                {
                    // The table path writes the count truncated to a signed 16-bit word.
                    ret = ModFun.modWriteInt(io, ref p, mAddr, (short)cnt);
                }
                break;
                }
                default:
                    ret = 13;
                    break;
            }
            return (ret);
        }
        /// <summary>
        /// Reads the pulse count into cnt. On Modbus, the description and first-update write run
        /// after both the fallback and the table read.
        /// </summary>
        public static short GetPWMPulseCount(CIO io, ref CmdDebug p, short chIndex, ref int cnt)
        {
            short length = 0; short responseTime = 0; short ret = 0;
            int offlineCmdIndex = -1;
            string offlineCmd = string.Empty;
            string offlineCmdDescription = string.Empty;
            string offlineRec = string.Empty;
            p.cmdType = 10;
            p.cmdName = Var.CHStr(chIndex) + "PULSE_COUNT";
            if (io.useProtocol < 1)
            {
                string cmd = string.Empty;
                string rec = string.Empty;
                if (io.module.moduleType == -1)
                {
                    if (io.module.pwmCh > 16)
                        cmd = string.Format("${0:X2}C{1:X2}P", io.netAddress, chIndex);
                    else
                        cmd = string.Format("${0:X2}C{1:X1}P", io.netAddress, chIndex);
                }
                else
                {
                    cmd = string.Format("${0:X2}S{1:X1}C{2:X1}P", io.netAddress, io.slotLocate, chIndex);
                }
                p.cmd = cmd;
                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                    offlineCmdIndex = -1;
                    offlineCmdDescription = string.Empty;
                    offlineCmdDescription = string.Format("CH{0}_PWM_PULSECNT", chIndex);
                    offlineCmd = io.GetCmd(offlineCmdDescription, ref offlineCmdIndex);
                    if (offlineCmd == string.Empty || offlineCmdIndex < 0)
                    {
                        ret = 15;
                    }
                    else
                    {
                        string address = Convert.ToChar(Convert.ToByte(offlineCmd.Substring(offlineCmd.Length - 3, 2), 16)).ToString();
                        string body = string.Empty;
                        // The body offsets match GetPWMDuty: four characters after a one- or
                        // two-digit channel.
                        if (io.module.pwmCh > 16)
                            body = offlineCmd.Substring(6, 4);
                        else
                            body = offlineCmd.Substring(5, 4);
                        rec = string.Format("{0}{1:X2}{2}", address, io.netAddress, body);
                        ret = 0;
                    }
                }
                if (!io.isOffline)
                {
                    ret = io.doDCONCmd(p, ref length, p.cmd, ref rec, ref responseTime);
                }
                if (ret == 0)
                {
                    p.responseTime = responseTime;
                    p.rec = rec;
                    if (rec.Length > 0 && rec[0] == '!')
                    {
                        // The four characters are hex, so "!01012C" gives 300.
                        cnt = Convert.ToInt32(rec.Substring(3, 4), 16);
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            offlineCmdIndex = -1;
                            offlineCmdDescription = string.Empty;
                            offlineCmdDescription = string.Format("CH{0}_PWM_PULSECNT", chIndex);
                            offlineCmd = io.GetCmd(offlineCmdDescription, ref offlineCmdIndex);
                            string body = rec.Substring(3);
                            if (io.module.pwmCh > 16)
                                offlineCmd = "24C" + chIndex.ToString("X2") + "P" + body + "21F";
                            else
                                offlineCmd = "24C" + chIndex.ToString("X") + "P" + body + "21F";
                            io.UpdateCmd(ref offlineCmdIndex, offlineCmdDescription, offlineCmd);
                            offlineRec = cnt.ToString();
                            io.UpdateDescr(ref io, offlineCmdDescription, offlineRec);
                        }
                        ret = 0;
                    }
                    else
                    {
                        ret = 12;
                    }
                }
            }
            else
            {
                ushort fun = 0x00;
                ushort addr = 0x00;
                string description = string.Empty;
                if (ModbusTable.GetModbus(io, ref p, ref fun, ref addr) == false)
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                    fun = 0x03;
                    p.cmd = string.Format("{0:X2} {1:X2} 03 {2:X2} 00 01",
                        io.netAddress, fun, 0x20 + chIndex);
                    byte[] modCmd = Protocol.ModbusStrToByte(p.cmd);
                    byte[] rec = new byte[1024];
                    ret = io.doModbusCmd(p, (short)modCmd.Length, modCmd, ref length, rec, ref responseTime);
                    if (ret == 0)
                    {
                        // The fallback combines the bytes unsigned, giving 0 to 65535. The table
                        // path below casts to short, so 0x8000 and above come out negative there.
                        cnt = rec[3] * 256 + rec[4];
                        p.responseTime = responseTime;
                        p.rec = Protocol.ModbusByteToStr(rec, length);
                        ret = 0;
                    }
                    else
                    {
                        p.responseTime = responseTime;
                        p.rec = Protocol.ModbusByteToStr(rec, length);
                    }
                }
                else
                {
                    ushort readData = (ushort)0x00;
                    ret = ModFun.modReadInt(io, ref p, fun, addr, ref readData);
                    if (ret == 0)
                        cnt = (short)readData;
                }
                // This runs after both Modbus paths, failed reads included, and writes cnt back
                // through SetPWMPulseCount until the first update finishes.
                offlineRec = cnt.ToString();
                io.UpdateDescr(ref io, p.cmdName, offlineRec);
                if (!io.hasFinishFirstUpdate)
                {
                    CmdDebug setPara = new CmdDebug("SET");
                    setPara.needUpdateSetCmd = true;
                    SetPWMPulseCount(io, ref setPara, chIndex, cnt);
                    setPara.needUpdateSetCmd = false;
                }
            }
            return (ret);
        }
        /// <summary>
        /// Reads a channel's remaining count. It has no offline list, description update or
        /// first-update write, and it sets cmdType to -1.
        /// </summary>
        public static short ReadPWMRemainedCount(CIO io, ref CmdDebug p, short chIndex, ref uint cnt)
        {
            short length = 0; short responseTime = 0; short ret = 0;
            string tmp = string.Empty;
            string offlineCmd = string.Empty;
            string offlineCmdDescription = string.Empty;
            p.cmdType = -1;
            p.cmdName = Var.CHStr(chIndex) + "REMAINED_COUNT";
            if (io.useProtocol < 1)
            {
                string cmd = string.Empty;
                string rec = string.Empty;
                // Only non-slot modules get the command, which uses a two-hex-digit channel and B.
                if (io.module.moduleType == -1)
                {
                    cmd = string.Format("${0:X2}C{1:X2}B", io.netAddress, chIndex);
                }
                p.cmd = cmd;
                if (!io.isOffline)
                {
                    ret = io.doDCONCmd(p, ref length, p.cmd, ref rec, ref responseTime);
                }
                else
                {
                    // Offline, nothing is sent, and the fixed reply "!000000" parses to a count of
                    // 0.
                    ret = 0;
                    rec = "!000000";
                }
                if (ret == 0)
                {
                    p.responseTime = responseTime;
                    p.rec = rec;
                    if (rec[0] == '!')
                    {
                        // Four hex characters after the address give the count: "!01012C" gives
                        // 300.
                        cnt = Convert.ToUInt32(rec.Substring(3, 4), 16);
                        ret = 0;
                    }
                    else
                    {
                        ret = 12;
                    }
                }
            }
            else
            {
                ushort fun = 0x00;
                ushort addr = 0x00;
                string description = string.Empty;
                // The Modbus path reads one word using the table's function and address. cnt
                // changes only when the read succeeds.
                ModbusTable.GetModbus(io, ref p, ref fun, ref addr);
                ushort readData = (ushort)0x00;
                ret = ModFun.modReadInt(io, ref p, fun, addr, ref readData);
                if (ret == 0)
                    cnt = readData;
            }
            return (ret);
        }
        #endregion
    }
}
