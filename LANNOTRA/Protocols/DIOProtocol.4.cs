/*
 * Reads and writes the PWM settings of one channel on an I/O module: duty, period, frequency,
 * pulse or continuous mode, and pulse count. Each method fills the CmdDebug record with cmdType 10
 * for a read or 11 for a write, plus a channel-prefixed name, then chooses a path from
 * io.useProtocol. Lower values send an ASCII "$"-prefixed command through doDCONCmd; higher values
 * use Modbus, through either the register mapping from ModbusTool.GetModbusCmd handed to ModFun
 * helpers or a hand-built frame sent through doModbusCmd. When a module has an offline command
 * list and is not remote8K, setters store the command tail with SetCmd and getters build a '!'
 * reply from the stored entry, so reads still parse offline; online, the live reply replaces it
 * and successful reads write it back. Each method returns a short status: 0 on success, 12 for a
 * reply not starting with '!', 15 for a missing stored entry, 13 for an unknown protocol in a
 * setter, and otherwise what the transport returns.
 */
using System;

namespace LANNOTRA {

    public static partial class DIOProtocol {
        /// <summary>
        /// Reads a channel's PWM duty into duty and returns a status. The ASCII path parses the
        /// four characters after the '!' and the two address characters as a float. Both Modbus
        /// paths divide a 16-bit register by 10, so a raw 500 yields 50.0. On any non-zero status,
        /// and on a reply without '!', duty is left as the caller passed it.
        /// </summary>
        public static short GetPWMDuty(
                     CIO io,
                     ref CmdDebug p,
                     short chIndex,
                     ref float duty) {
            // ret and responseTime receive values from doDCONCmd or doModbusCmd. responseTime is
            // copied into p, and ret gives the reply length passed to ModbusByteToStr.
            short ret = 0;
            short responseTime = 0;
            short status = 0;
            int idx = -1;
            string name = string.Empty;
            string value = string.Empty;
            string cmd2 = string.Empty;

            // cmdType 10 marks a read and the setters use 11. In the mapped Modbus branch,
            // p.cmdName is also the key handed to UpdateDescr.
            p.cmdType = 10;
            p.cmdName = Var.CHStr(chIndex) + "PWM_DUTY";

            // Any useProtocol value below 1, including -1, takes the ASCII path. Every other
            // value, even an unlisted one, goes to Modbus, unlike the setters, which return 13 for
            // unknown values.
            if (io.useProtocol < 1) {

                string cmdStr = string.Empty;
                string res = string.Empty;

                // A module with no type gets the channel directly after the address. netAddress 1
                // and chIndex 3 give "$01C3D". A module with more than 16 PWM channels uses a
                // two-digit channel field, "$01C03D", so every channel number has the same width.
                if (io.module.moduleType == (short)TypeIO.None) {

                    if (io.module.pwmCh > 16)
                        cmdStr = string.Format("${0:X2}C{1:X2}D",
                            io.netAddress, chIndex);
                    else
                        cmdStr = string.Format("${0:X2}C{1:X1}D",
                            io.netAddress, chIndex);
                } else {
                    // Other module types insert the slot as one hex digit. slotLocate 2 and
                    // chIndex 3 give "$01S2C3D".
                    cmdStr = string.Format("${0:X2}S{1:X1}C{2:X1}D",
                        io.netAddress, io.slotLocate, chIndex);
                }
                p.cmd = cmdStr;

                // With an offline command list, a stored entry stands in for the device reply. It
                // has the shape written further down: "24C", the channel, "D", the reply data,
                // then "21F".
                if (io.hasOfflineCmdList && !io.module.remote8K) {

                    idx = -1;
                    cmd2 = string.Empty;

                    cmd2 = string.Format("CH{0}_PWM_DUTY", chIndex);
                    value = io.GetCmd(cmd2, ref idx);

                    // A missing entry or a negative index sets status 15. Offline, that status
                    // stands and nothing is parsed; online, the live command's status replaces it.
                    if (value == string.Empty || idx < 0) {
                        status = 15;
                    } else {
                        // The two hex characters just before the last character become the reply's
                        // first character. For an entry written by this method they are "21",
                        // which Convert.ToByte with base 16 and ToChar turn into '!', so the check
                        // below passes.
                        string cmd0 = System.Convert.ToChar(System.Convert.ToByte(
                            value.Substring(value.Length - 3, 2), 16)).ToString();

                        string cmd1 = string.Empty;

                        // The data starts after "24C", the channel digits and "D". That is offset
                        // 5 with a one-digit channel and offset 6 with two digits, matching how
                        // the entry is rebuilt below. "24C3D0500…" yields "0500".
                        if (io.module.pwmCh > 16)
                            cmd1 = value.Substring(6, 4);
                        else
                            cmd1 = value.Substring(5, 4);

                        // res imitates a live reply: the leading character, the two-digit hex
                        // address, then four data characters. For address 1 this gives "!010500",
                        // which the parse below reads from offset 3.
                        res = string.Format("{0}{1:X2}{2}", cmd0, io.netAddress, cmd1);

                        status = 0;
                    }
                }

                // Online, the command runs for real. doDCONCmd overwrites both the status and res
                // through ref, so the offline lookup above matters only while io.isOffline is
                // true.
                if (!io.isOffline) {

                    status = io.doDCONCmd(
                            p,
                            ref ret,
                            p.cmd,
                            ref res,
                            ref responseTime);
                }

                if (status == 0) {

                    p.responseTime = responseTime;
                    p.rec = res;

                    // Status 0 with an empty reply (offline with no stored list) gives status
                    // 12, as any reply that does not start with '!'.
                    if (res.Length > 0 && res[0] == '!') {

                        // Four characters after the '!' and the address are parsed with
                        // Var.provider. A reply "!0150.0" yields "50.0" and so 50. Text that is
                        // not a number makes ToSingle throw.
                        duty = System.Convert.ToSingle(res.Substring(3, 4),
                                           Var.provider);

                        // After a good reply, the stored entry is rewritten so later offline reads
                        // return this value. GetCmd is called again only to get the entry's index
                        // for UpdateCmd; the value it returns is overwritten at once.
                        if (io.hasOfflineCmdList && !io.module.remote8K) {

                            idx = -1;
                            cmd2 = string.Empty;

                            cmd2 = string.Format("CH{0}_PWM_DUTY", chIndex);
                            value = io.GetCmd(cmd2, ref idx);

                            string TabStr = res.Substring(3);

                            // The rebuilt entry uses the same channel width as the command. This
                            // keeps the data at offset 5 or 6, where the lookup above expects it,
                            // and ends in "21F" so the reply character comes back as '!'.
                            if (io.module.pwmCh > 16)
                                value = "24C" + chIndex.ToString("X2") + "D" + TabStr + "21F";
                            else
                                value = "24C" + chIndex.ToString("X") + "D" + TabStr + "21F";


                            string tmpCmd = io.UpdateCmd(ref idx, cmd2, value);

                            // The entry's description is the duty as float.ToString() text, which
                            // follows the current culture, e.g. "50".
                            name = duty.ToString();
                            io.UpdateDescr(
                                    ref io,
                                    cmd2,
                                    name);
                        }
                        status = 0;

                    } else
                        status = 12;

                }

            } else {

                ushort regAddress = 0;
                ushort quantity = 0;
                string err = string.Empty;

                // GetModbusCmd is asked for this channel's register. If it returns false, the name
                // is logged as not supported and a fixed read frame is built. Otherwise the
                // regAddress and quantity it filled go to modReadInt.
                if (!ModbusTool.GetModbusCmd(io, ref p, chIndex,
                                            1,
                                            ref regAddress,
                                            ref quantity)) {

                    Document.TLog(io.module.ID, p.cmdName + " not supported");

                    byte func = 3;
                    // The frame is the address, function 3 (read holding registers), start
                    // register 0x02C0 + chIndex as two bytes, and count 1. Address 1 and chIndex 3
                    // give "01 03 02 C3 00 01". The low address byte stays two digits only for
                    // chIndex 0 to 63.
                    p.cmd = string.Format(
                        "{0:X2} {1:X2} 02 {2:X2} 00 01",
                        io.netAddress,
                        func,
                        192 + chIndex);


                    // ModbusStrToByte turns the spaced hex text into bytes for doModbusCmd. retbuf
                    // receives the reply, and ret is what ModbusByteToStr later gets with it.
                    byte[] cmd = Protocol.ModbusStrToByte(p.cmd);
                    byte[] retbuf = new byte[1024];

                    // Send command
                    status = io.doModbusCmd(
                            p,
                            (short)cmd.Length,
                            cmd,
                            ref ret,
                            retbuf,
                            ref responseTime);


                    if (status == 0) {

                        // After the address, function and byte-count bytes, bytes 3 and 4 are the
                        // register, high byte first. 0x01 0xF4 is 500, giving a duty of 50.0.
                        duty =  (retbuf[3] * 256 + retbuf[4])/10f;
                        p.responseTime = responseTime;
                        p.rec = Protocol.ModbusByteToStr(retbuf, ret);
                        status = 0;

                    } else {

                        // On failure the reply is still recorded in p, but duty keeps the caller's
                        // value.
                        p.responseTime = responseTime;
                        p.rec = Protocol.ModbusByteToStr(retbuf, ret);
                    }

                } else {

                    ushort t1 = 0;
                    // modReadInt yields an unsigned word, and the short cast makes it signed
                    // before dividing by 10. 500 reads as 50.0, and 0xFFFF as -0.1.
                    status = ModFun.modReadInt(io, ref p, regAddress, quantity, ref t1);
                    if (status == 0) {
                        duty = (short)t1 / 10f;
                    }

                    // This description update runs whether or not the read succeeded, so after a
                    // failure it shows duty's incoming value.
                    value = duty.ToString();
                    io.UpdateDescr(
                            ref io,
                            p.cmdName,
                            value);
                }
            }

            return status;
        }

        /// <summary>
        /// Writes a channel's PWM period. The ASCII path builds a command only for modules with no
        /// type. Modbus writes period × 100 as one 16-bit value, and unknown useProtocol values
        /// return 13.
        /// </summary>
        public static short SetPWMPeriod(CIO io, ref CmdDebug p, short chIndex, float period) {
            short ret = 0;
            short responseTime = 0;
            short status = 0;

            p.cmdType = 11;
            p.cmdName = Var.CHStr(chIndex) + "PWM_PERIOD";

            // Only -1 and 0 select the ASCII path here. Values 1 to 3 select Modbus, and anything
            // else, including values below -1, returns 13.
            switch (io.useProtocol) {

                case -1:
                case 0: {

                        String cmdStr = string.Empty;
                        String res = string.Empty;

                        // Only modules with no type get a command string. For other types cmdStr
                        // stays empty and is not stored in the offline list.
                        if (io.module.moduleType == (short)TypeIO.None) {
                            // The channel always takes two hex digits, and
                            // Utility.Float2Str(period, 3, 2) supplies the text after "W". Address
                            // 1, channel 3 gives "$01C03W" followed by that text.
                            cmdStr = string.Format("${0:X2}C{1:X2}W{2}",
                                io.netAddress, chIndex, Utility.Float2Str(period, 3, 2));
                        }

                        p.cmd = cmdStr;

                        if (io.hasOfflineCmdList && cmdStr.Length > 3 && !io.module.remote8K) {

                            int idx = -1;
                            String value = string.Empty;

                            // The stored tail drops the "$" and the two address characters, so the
                            // entry does not depend on netAddress. SetCmd also receives the
                            // leading character as two hex digits, "24" for '$'.
                            value = cmdStr.Substring(3);

                            string cmd = string.Format("CH{0}_PWM_PERIOD", chIndex);

                            io.SetCmd(ref idx, string.Format("{0:X2}", Convert.ToByte(cmdStr[0])), cmd, value, ref res);

                            // A negative index from SetCmd means nothing was stored, giving status
                            // 15. That stands offline; online, the live command's status replaces
                            // it.
                            if (idx < 0) {
                                status = 15;
                            } else
                                status = 0;

                        }

                        if (!io.isOffline) {

                            status = io.doDCONCmd(
                                    p,
                                    ref ret,
                                    p.cmd,
                                    ref res,
                                    ref responseTime);
                        }

                        if (status == 0) {

                            p.responseTime = responseTime;
                            p.rec = res;

                            // A write counts as done only if the reply starts with '!'; any other
                            // reply gives 12.
                            if (res.Length > 0 && res[0] == '!') {
                                status = 0;

                            } else
                                status = 12;

                        }
                    }
                    break;

                case 1:
                case 2:
                case 3: {

                        ushort regAddress = 0;
                        ushort quantity = 0;
                        string err = string.Empty;

                        // The return value of GetModbusCmd is not checked, so period has no
                        // fallback frame. Whatever regAddress and quantity hold after the call are
                        // used.
                        ModbusTool.GetModbusCmd(io, ref p, chIndex,
                                            2,
                                            ref regAddress,
                                            ref quantity);

                        // The period is scaled by 100 and truncated, so 12.5 becomes 1250. The
                        // ushort is then reinterpreted as a short for modWriteInt, so 40000 goes
                        // out as the same 16 bits. A scaled value above 65535 does not fit the
                        // register.
                        ushort t0 = (ushort)(period * 100);
                        status = ModFun.modWriteInt(io, ref p, quantity, (short)t0);
                    }
                    break;

                default:
                    status = 13;
                    break;
            }

            return status;
        }


        /// <summary>
        /// Reads a channel's PWM period. The ASCII path parses six characters after the prefix, and
        /// Modbus divides one register by 100, so 1250 gives 12.5. The description text gets an
        /// "ms" suffix.
        /// </summary>
        public static short GetPWMPeriod(
                     CIO io,
                     ref CmdDebug p,
                     short chIndex,
                     ref float period) {
            short ret = 0;
            short responseTime = 0;
            short status = 0;
            string name = string.Empty;
            int idx = -1;
            string cmd2 = string.Empty;
            string value = string.Empty;

            p.cmdType = 10;
            p.cmdName = Var.CHStr(chIndex) + "PWM_PERIOD";

            if (io.useProtocol < 1) {

                string cmdStr = string.Empty;
                string res = string.Empty;

                // As in SetPWMPeriod, only modules with no type get a command, always with a
                // two-digit channel, e.g. "$01C03W".
                if (io.module.moduleType == (short)TypeIO.None) {
                    cmdStr = string.Format("${0:X2}C{1:X2}W",
                        io.netAddress, chIndex);
                }

                p.cmd = cmdStr;

                idx = -1;
                if (io.hasOfflineCmdList && !io.module.remote8K) {

                    cmd2 = "PWM_PERIOD";
                    value = io.GetCmd(cmd2, ref idx);

                    if (value == string.Empty || idx < 0) {
                        status = 15;
                    } else {
                        string cmd0 = System.Convert.ToChar(System.Convert.ToByte(
                            value.Substring(value.Length - 3, 2), 16)).ToString();

                        // The prefix "24C", two channel digits and "W" is six characters long, so
                        // the six data characters start at offset 6. res then becomes "!", the
                        // address, and those six characters.
                        string cmd1 = value.Substring(6, 6);

                        res = string.Format("{0}{1:X2}{2}", cmd0, io.netAddress, cmd1);

                        status = 0;
                    }
                }

                if (!io.isOffline) {

                    status = io.doDCONCmd(
                            p,
                            ref ret,
                            p.cmd,
                            ref res,
                            ref responseTime);
                }

                if (status == 0) {

                    p.responseTime = responseTime;
                    p.rec = res;

                    // A successful reply has the form "!", two address characters, then the period
                    // in its first six data characters, e.g. "!01012.50" gives "012.50" and 12.5.
                    if (res.Length > 0 && res[0] == '!') {

                        // This parses with Var.provider, the same as duty.
                        period = System.Convert.ToSingle(res.Substring(3, 6),
                                           Var.provider);

                        // This is the same write-back as for duty. The rebuilt entry keeps the
                        // six-character prefix that the lookup above skips.
                        if (io.hasOfflineCmdList && !io.module.remote8K) {

                            idx = -1;

                            cmd2 = string.Format("CH{0}_PWM_PERIOD", chIndex);
                            value = io.GetCmd(cmd2, ref idx);

                            string valueStr = res.Substring(3);

                            value = "24C" + chIndex.ToString("X2") + "W" + valueStr + "21F";

                            string tmpCmd = io.UpdateCmd(ref idx, cmd2, value);
                        }

                        // The description is the period text plus "ms", so 12.5 gives "12.5ms".
                        name = period.ToString() + "ms";
                        io.UpdateDescr(
                                ref io,
                                cmd2,
                                name);

                        status = 0;

                    } else
                        status = 12;
                }

            } else {

                ushort regAddress = 0;
                ushort quantity = 0;
                string err = string.Empty;

                // As in the setter, GetModbusCmd's result is not checked and no hand-built frame
                // exists for the period.
                ModbusTool.GetModbusCmd(io, ref p, chIndex,
                                            2,
                                            ref regAddress,
                                            ref quantity);

                ushort t0 = 0;
                status = ModFun.modReadInt(io, ref p, regAddress, quantity, ref t0);
                // period is assigned from t0 whether or not the read succeeded, and t0 starts at
                // 0. A raw 1250 gives 12.5.
                period = t0 / 100f;

                name = period.ToString() + "ms";
                io.UpdateDescr(
                        ref io,
                        p.cmdName,
                        name);
            }

            return status;
        }


        /// <summary>
        /// Writes a channel's PWM frequency as an unsigned integer. The ASCII path sends it as at
        /// least six decimal digits; Modbus sends it as a 32-bit value across two registers.
        /// </summary>
        public static short SetPWMFrequency(
                    CIO io,
                    ref CmdDebug p,
                    short chIndex,
                    uint freq) {
            short ret = 0;
            short responseTime = 0;
            short status = 0;

            p.cmdType = 11;
            p.cmdName = Var.CHStr(chIndex) + "PWM_FREQ";

            switch (io.useProtocol) {

                case -1:
                case 0: {

                        String cmdStr = string.Empty;
                        String res = string.Empty;

                        if (io.module.moduleType == (short)TypeIO.None) {
                            // The "000000" format pads freq to at least six digits, so address 1,
                            // channel 3, 1000 Hz gives "$01C3F001000". Values above 999999 print
                            // all their digits and lengthen the command.
                            cmdStr = string.Format("${0:X2}C{1:X1}F{2:000000}",
                                io.netAddress, chIndex, freq);
                        } else {
                            // Typed modules include the slot, e.g. "$01S2C3F001000".
                            cmdStr = string.Format("${0:X2}S{1:X1}C{2:X1}F{3:000000}",
                                io.netAddress, io.slotLocate, chIndex, freq);
                        }
                        p.cmd = cmdStr;

                        if (io.hasOfflineCmdList && !io.module.remote8K) {

                            int idx = -1;
                            String value = string.Empty;

                            // The stored tail is the command without "$" and the address. For
                            // typed modules it therefore starts at "S" and includes the slot.
                            value = cmdStr.Substring(3);

                            string cmd = string.Empty;

                            cmd = string.Format("CH{0}_PWM_FREQUENCY", chIndex);

                            io.SetCmd(ref idx, string.Format("{0:X2}", Convert.ToByte(cmdStr[0])), cmd, value, ref res);

                            if (idx < 0) {
                                status = 15;
                            } else
                                status = 0;

                        }

                        if (!io.isOffline) {

                            status = io.doDCONCmd(
                                    p,
                                    ref ret,
                                    p.cmd,
                                    ref res,
                                    ref responseTime);
                        }

                        if (status == 0) {

                            p.responseTime = responseTime;
                            p.rec = res;

                            if (res.Length > 0 && res[0] == '!') {
                                status = 0;

                            } else
                                status = 12;

                        }

                    }
                    break;

                case 1:
                case 2:
                case 3: {

                        ushort regAddress = 0;
                        ushort quantity = 0;
                        string err = string.Empty;

                        // A false return from GetModbusCmd leads to the hand-built frame below;
                        // otherwise modWriteLong writes through the mapped register.
                        if (!ModbusTool.GetModbusCmd(io, ref p, chIndex,
                                            2,
                                            ref regAddress,
                                            ref quantity)) {

                            Document.TLog(io.module.ID, p.cmdName + " not supported");

                            byte func = 16;

                            // freq is split into a high word t0 and a low word t1. 100000 is
                            // 0x000186A0, giving t0 = 1 and t1 = 0x86A0.
                            ushort t0 = (ushort)(freq / 65536);
                            ushort t1 = (ushort)(freq % 65536);

                            // The frame is function 16 (write multiple registers) starting at
                            // 0x02E0 + 2 × chIndex, with two registers and four data bytes, low
                            // word first. Address 1, chIndex 3 and 100000 give "01 10 02 E6 00 02
                            // 04 86 A0 00 01". The start byte stays two digits for chIndex 0 to
                            // 15.
                            p.cmd = string.Format(
                                "{0:X2} {1:X2} 02 {2:X2} 00 02 04 {3:X2} {4:X2} {5:X2} {6:X2}",
                                io.netAddress,
                                func,
                                224 + chIndex * 2,
                                t1 / 256,
                                t1 % 256,
                                t0 / 256,
                                t0 % 256
                                );

                            byte[] cmd = Protocol.ModbusStrToByte(p.cmd);
                            byte[] retbuf = new byte[1024];

                            // Send command
                            status = io.doModbusCmd(
                                    p,
                                    (short)cmd.Length,
                                    cmd,
                                    ref ret,
                                    retbuf,
                                    ref responseTime);


                            if (status == 0) {

                                p.responseTime = responseTime;
                                p.rec = Protocol.ModbusByteToStr(retbuf, ret);
                                status = 0;

                            } else {

                                p.responseTime = responseTime;
                                p.rec = Protocol.ModbusByteToStr(retbuf, ret);
                            }
                            // This break leaves the switch straight after the hand-built write.
                            break;

                        } else {

                            // The mapped write hands freq over whole; ModFun decides how its 32
                            // bits reach the registers.
                            status = ModFun.modWriteLong(io, ref p, quantity, freq, false);
                        }
                    }
                    break;

                default:
                    status = 13;
                    break;
            }

            return status;
        }

        /// <summary>
        /// Reads a channel's PWM frequency. The ASCII path parses six decimal characters; Modbus
        /// reads two registers, and the hand-built frame combines them low word first.
        /// </summary>
        public static short GetPWMFrequency(
                    CIO io,
                    ref CmdDebug p,
                    short chIndex,
                    ref uint freq) {
            short ret = 0;
            short responseTime = 0;
            short status = 0;
            string value = string.Empty;
            int idx = -1;
            string cmd2 = string.Empty;
            string name = string.Empty;

            p.cmdType = 10;
            p.cmdName = Var.CHStr(chIndex) + "PWM_FREQ";

            if (io.useProtocol < 1) {

                string cmdStr = string.Empty;
                string res = string.Empty;

                if (io.module.moduleType == (short)TypeIO.None) {
                    cmdStr = string.Format("${0:X2}C{1:X1}F",
                        io.netAddress, chIndex);
                } else {
                    cmdStr = string.Format("${0:X2}S{1:X1}C{2:X1}F",
                        io.netAddress, io.slotLocate, chIndex);
                }

                p.cmd = cmdStr;

                if (io.hasOfflineCmdList && !io.module.remote8K) {

                    idx = -1;
                    cmd2 = string.Empty;

                    cmd2 = string.Format("CH{0}_PWM_FREQUENCY", chIndex);
                    value = io.GetCmd(cmd2, ref idx);

                    if (value == string.Empty || idx < 0) {
                        status = 15;
                    } else {
                        string cmd0 = System.Convert.ToChar(System.Convert.ToByte(
                            value.Substring(value.Length - 3, 2), 16)).ToString();

                        // Stored entries are "24C", one channel digit, "F", then the data, so the
                        // six data characters start at offset 5.
                        string cmd1 = value.Substring(5, 6);

                        res = string.Format("{0}{1:X2}{2}", cmd0, io.netAddress, cmd1);

                        status = 0;
                    }
                }

                if (!io.isOffline) {

                    status = io.doDCONCmd(
                            p,
                            ref ret,
                            p.cmd,
                            ref res,
                            ref responseTime);
                }

                if (status == 0) {

                    p.responseTime = responseTime;
                    p.rec = res;

                    if (res.Length > 0 && res[0] == '!') {

                        // ToUInt32 parses the six characters as decimal, so "!01001000" gives
                        // 1000. Non-digits throw FormatException.
                        freq = System.Convert.ToUInt32(res.Substring(3, 6));

                        if (io.hasOfflineCmdList && !io.module.remote8K) {

                            idx = -1;
                            cmd2 = string.Empty;

                            cmd2 = string.Format("CH{0}_PWM_FREQUENCY", chIndex);
                            value = io.GetCmd(cmd2, ref idx);

                            string valueStr = res.Substring(3);

                            // The rebuilt entry keeps the "24C" + channel + "F" shape that the
                            // lookup above slices, and ends in "21F" for the '!' reply character.
                            value = "24C" + chIndex.ToString("X") + "F" + valueStr + "21F";

                            string tmpCmd = io.UpdateCmd(ref idx, cmd2, value);

                            name = freq.ToString();
                            io.UpdateDescr(
                                    ref io,
                                    cmd2,
                                    name);
                        }

                        status = 0;

                    } else
                        status = 12;

                }

            } else {

                ushort regAddress = 0;
                ushort quantity = 0;
                string err = string.Empty;

                if (!ModbusTool.GetModbusCmd(io, ref p, chIndex,
                                            2,
                                            ref regAddress,
                                            ref quantity)) {

                    Document.TLog(io.module.ID, p.cmdName + " not supported");

                    byte func = 3;
                    // Function 3 reads two registers from 0x02E0 + 2 × chIndex, where the setter's
                    // hand-built frame writes. chIndex 3 gives "01 03 02 E6 00 02".
                    p.cmd = string.Format(
                        "{0:X2} {1:X2} 02 {2:X2} 00 02",
                        io.netAddress,
                        func,
                        224 + chIndex * 2
                        );

                    byte[] cmd = Protocol.ModbusStrToByte(p.cmd);
                    byte[] retbuf = new byte[1024];

                    // Send command
                    status = io.doModbusCmd(
                            p,
                            (short)cmd.Length,
                            cmd,
                            ref ret,
                            retbuf,
                            ref responseTime);


                    if (status == 0) {

                        // Bytes 3–4 are the first register (low word) and bytes 5–6 the second
                        // (high word), matching the write order. 86 A0 00 01 gives 0x86A0 + 1 ×
                        // 65536 = 100000.
                        freq = (uint)(retbuf[3] * 256 + retbuf[4] + retbuf[5] * 256 * 256 * 256 + retbuf[6] * 256 * 256);
                        p.responseTime = responseTime;
                        p.rec = Protocol.ModbusByteToStr(retbuf, ret);
                        status = 0;

                    } else {

                        p.responseTime = responseTime;
                        p.rec = Protocol.ModbusByteToStr(retbuf, ret);
                    }

                } else {

                    uint t1 = 0;
                    // modReadLong fills t1, which is copied into freq only on success. The
                    // description below is written either way.
                    status = ModFun.modReadLong(io, ref p, regAddress, quantity, ref t1, false);
                    if (status == 0) {
                        freq = t1;
                    }

                    name = freq.ToString();
                    io.UpdateDescr(
                            ref io,
                            p.cmdName,
                            name);

                }
            }

            return status;
        }

        /// <summary>
        /// Sets a channel's pulse mode. In ASCII the mode is sent as decimal text; over Modbus it
        /// becomes one coil, which is on only when mode is 1. The getter names 0 "Pulse" and 1
        /// "Continuous".
        /// </summary>
        public static short SetPWMContinueMode(
                    CIO io,
                    ref CmdDebug p,
                    short chIndex,
                    short mode) {
            short ret = 0;
            short responseTime = 0;
            short status = 0;

            p.cmdType = 11;
            p.cmdName = Var.CHStr(chIndex) + "PWM_PULSE_MODE";

            switch (io.useProtocol) {

                case -1:
                case 0: {

                        string cmdStr = string.Empty;
                        String res = string.Empty;

                        if (io.module.moduleType == (short)TypeIO.None) {
                            // mode is printed in decimal, so mode 1 on address 1, channel 3 gives
                            // "$01C3M1".
                            cmdStr = string.Format("${0:X2}C{1:X1}M{2}",
                                io.netAddress, chIndex, mode);
                        } else {
                            cmdStr = string.Format("${0:X2}S{1:X1}C{2:X1}M{3}",
                                io.netAddress, io.slotLocate, chIndex, mode);
                        }

                        p.cmd = cmdStr;

                        if (io.hasOfflineCmdList && !io.module.remote8K) {

                            int idx = -1;
                            String value = string.Empty;

                            value = cmdStr.Substring(3);

                            string cmd = string.Empty;

                            // This offline key, "CH{n}_PWM_PULSEMODE", is the one
                            // GetPWMContinueMode looks up. It differs from p.cmdName, which ends
                            // in "PWM_PULSE_MODE".
                            cmd = string.Format("CH{0}_PWM_PULSEMODE", chIndex);

                            io.SetCmd(ref idx, string.Format("{0:X2}", Convert.ToByte(cmdStr[0])), cmd, value, ref res);

                            if (idx < 0) {
                                status = 15;
                            } else
                                status = 0;

                        }

                        if (!io.isOffline) {

                            status = io.doDCONCmd(
                                    p,
                                    ref ret,
                                    p.cmd,
                                    ref res,
                                    ref responseTime);
                        }

                        if (status == 0) {

                            p.responseTime = responseTime;
                            p.rec = res;

                            if (res.Length > 0 && res[0] == '!') {
                                status = 0;

                            } else
                                status = 12;

                        }
                    }
                    break;

                case 1:
                case 2:
                case 3: {

                        ushort regAddress = 0;
                        ushort quantity = 0;
                        string err = string.Empty;

                        if (!ModbusTool.GetModbusCmd(io, ref p, chIndex,
                                            1,
                                            ref regAddress,
                                            ref quantity)) {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");

                            byte func = 5;

                            // Function 5 (write single coil) targets coil 0x0360 + chIndex. FF00
                            // switches it on for mode 1, and 0000 switches it off for every other
                            // mode, e.g. "01 05 03 63 ff 00".
                            if (mode == 1)
                                p.cmd = string.Format(
                                            "{0:X2} {1:X2} 03 {2:X2} ff 00",
                                            io.netAddress,
                                            func,
                                            96 + chIndex);
                            else
                                p.cmd = string.Format(
                                            "{0:X2} {1:X2} 03 {2:X2} 00 00",
                                            io.netAddress,
                                            func,
                                            96 + chIndex);


                            byte[] cmd = Protocol.ModbusStrToByte(p.cmd);
                            byte[] retbuf = new byte[1024];

                            // Send command
                            status = io.doModbusCmd(
                                    p,
                                    (short)cmd.Length,
                                    cmd,
                                    ref ret,
                                    retbuf,
                                    ref responseTime);


                            if (status == 0) {

                                p.responseTime = responseTime;
                                p.rec = Protocol.ModbusByteToStr(retbuf, ret);
                                status = 0;

                            } else {

                                p.responseTime = responseTime;
                                p.rec = Protocol.ModbusByteToStr(retbuf, ret);
                            }
                        } else {

                            // The mapped path applies the same rule: only mode 1 sets the coil to
                            // true.
                            if (mode == 1)
                                status = ModFun.modWriteSingleCoil(io, ref p, quantity, true);
                            else
                                status = ModFun.modWriteSingleCoil(io, ref p, quantity, false);
                        }
                    }
                    break;

                default:
                    status = 13;
                    break;
            }

            return status;
        }

        public static short GetPWMContinueMode(
                    CIO io,
                    ref CmdDebug p,
                    short chIndex,
                    ref short mode) {
            short ret = 0;
            short responseTime = 0;
            short status = 0;
            int idx = -1;
            string value = string.Empty;
            // This two-entry table gives the description name for mode: 0 is "Pulse" and 1 is
            // "Continuous". Indexing it needs mode to be 0 or 1.
            string[] modeStr = { "Pulse", "Continuous" };
            string name = string.Empty;
            string cmd2 = string.Empty;

            p.cmdType = 10;
            p.cmdName = Var.CHStr(chIndex) + "PWM_PULSE_MODE";

            if (io.useProtocol < 1) {

                string cmdStr = string.Empty;
                string res = string.Empty;

                if (io.module.moduleType == (short)TypeIO.None) {
                    cmdStr = string.Format("${0:X2}C{1:X1}M",
                        io.netAddress, chIndex);
                } else {
                    cmdStr = string.Format("${0:X2}S{1:X1}C{2:X1}M",
                        io.netAddress, io.slotLocate, chIndex);
                }

                p.cmd = cmdStr;

                if (io.hasOfflineCmdList && !io.module.remote8K) {

                    idx = -1;
                    cmd2 = string.Empty;

                    cmd2 = string.Format("CH{0}_PWM_PULSEMODE", chIndex);
                    value = io.GetCmd(cmd2, ref idx);

                    if (value == string.Empty || idx < 0) {
                        status = 15;
                    } else {
                        string cmd0 = System.Convert.ToChar(System.Convert.ToByte(
                            value.Substring(value.Length - 3, 2), 16)).ToString();

                        // Entries have the form "24C", one channel digit, "M", data. The mode is
                        // the single character at offset 5.
                        string cmd1 = value.Substring(5, 1);

                        res = string.Format("{0}{1:X2}{2}", cmd0, io.netAddress, cmd1);

                        status = 0;
                    }
                }

                if (!io.isOffline) {

                    status = io.doDCONCmd(
                            p,
                            ref ret,
                            p.cmd,
                            ref res,
                            ref responseTime);
                }

                if (status == 0) {

                    p.responseTime = responseTime;
                    p.rec = res;

                    if (res.Length > 0 && res[0] == '!') {

                        // One decimal digit after the prefix becomes mode, so "!011" gives 1.
                        mode = System.Convert.ToInt16(res.Substring(3, 1));

                        if (io.hasOfflineCmdList && !io.module.remote8K) {

                            idx = -1;
                            cmd2 = string.Empty;

                            cmd2 = string.Format("CH{0}_PWM_PULSEMODE", chIndex);
                            value = io.GetCmd(cmd2, ref idx);

                            string valueStr = res.Substring(3);

                            value = "24C" + chIndex.ToString("X") + "M" + valueStr + "21F";

                            string tmpCmd = io.UpdateCmd(ref idx, cmd2, value);

                            name = modeStr[mode];
                            io.UpdateDescr(
                                    ref io,
                                    cmd2,
                                    name);
                        }

                        status = 0;

                    } else
                        status = 12;

                }

            } else {

                ushort regAddress = 0;
                ushort quantity = 0;
                string err = string.Empty;

                if (!ModbusTool.GetModbusCmd(io, ref p, chIndex,
                                            1,
                                            ref regAddress,
                                            ref quantity)) {

                    Document.TLog(io.module.ID, p.cmdName + " not supported");

                    byte func = 1;
                    // Function 1 (read coils) reads one coil at 0x0360 + chIndex, the coil the
                    // setter's hand-built frame writes. chIndex 3 gives "01 01 03 63 00 01".
                    p.cmd = string.Format(
                        "{0:X2} {1:X2} 03 {2:X2} 00 01",
                        io.netAddress,
                        func,
                        96 + chIndex
                        );

                    byte[] cmd = Protocol.ModbusStrToByte(p.cmd);
                    byte[] retbuf = new byte[1024];

                    // Send command
                    status = io.doModbusCmd(
                            p,
                            (short)cmd.Length,
                            cmd,
                            ref ret,
                            retbuf,
                            ref responseTime);

                    if (status == 0) {
                        // With one coil requested, byte 3 carries it in bit 0, and Modbus sends
                        // unused bits as zero, so mode becomes 0 or 1.
                        mode = retbuf[3];
                        p.responseTime = responseTime;
                        p.rec = Protocol.ModbusByteToStr(retbuf, ret);
                        status = 0;

                    } else {

                        p.responseTime = responseTime;
                        p.rec = Protocol.ModbusByteToStr(retbuf, ret);
                    }
                } else {

                    byte[] retBuf = new byte[1];
                    short Count = 1;
                    // modReadCoils fills a one-byte buffer for a count of 1. mode takes its value
                    // only if the read succeeds.
                    status = ModFun.modReadCoils(io, ref p, regAddress, quantity, Count, 1, retBuf);
                    if (status == 0) {
                        mode = retBuf[0];
                    }
                }

                // This runs for both Modbus branches, success or not. After a failed read the name
                // comes from the caller's mode.
                name = modeStr[mode];
                io.UpdateDescr(
                        ref io,
                        p.cmdName,
                        name);
            }

            return status;
        }

        /// <summary>
        /// Writes a channel's pulse count. The ASCII path sends four hex digits; Modbus sends one
        /// 16-bit register.
        /// </summary>
        public static short SetPWMPulseCount(
                            CIO io,
                            ref CmdDebug p,
                            short chIndex,
                            Int32 cnt) {
            short ret = 0;
            short responseTime = 0;
            short status = 0;

            p.cmdType = 11;
            p.cmdName = Var.CHStr(chIndex) + "PULSE_COUNT";

            switch (io.useProtocol) {

                case -1:
                case 0: {

                        String cmdStr = string.Empty;
                        String res = string.Empty;

                        if (io.module.moduleType == (short)TypeIO.None) {
                            // X4 prints cnt as at least four uppercase hex digits, so 300 gives
                            // "012C" and "$01C3P012C". A negative Int32 prints eight digits, and
                            // the channel width follows pwmCh as in GetPWMDuty.
                            if (io.module.pwmCh > 16)
                                cmdStr = string.Format("${0:X2}C{1:X2}P{2:X4}",
                                     io.netAddress, chIndex, cnt);
                            else
                                cmdStr = string.Format("${0:X2}C{1:X1}P{2:X4}",
                                     io.netAddress, chIndex, cnt);
                        } else {
                            cmdStr = string.Format("${0:X2}S{1:X1}C{2:X1}P{3:X4}",
                               io.netAddress, io.slotLocate, chIndex, cnt);
                        }

                        p.cmd = cmdStr;

                        if (io.hasOfflineCmdList && !io.module.remote8K) {

                            int idx = -1;
                            String value = string.Empty;

                            value = cmdStr.Substring(3);

                            string cmd = string.Empty;

                            // The offline key "CH{n}_PWM_PULSECNT" matches the one
                            // GetPWMPulseCount reads, not p.cmdName.
                            cmd = string.Format("CH{0}_PWM_PULSECNT", chIndex);

                            io.SetCmd(ref idx, string.Format("{0:X2}", Convert.ToByte(cmdStr[0])), cmd, value, ref res);

                            if (idx < 0) {
                                status = 15;
                            } else
                                status = 0;

                        }

                        if (!io.isOffline) {

                            status = io.doDCONCmd(
                                    p,
                                    ref ret,
                                    p.cmd,
                                    ref res,
                                    ref responseTime);
                        }

                        if (status == 0) {

                            p.responseTime = responseTime;
                            p.rec = res;

                            if (res.Length > 0 && res[0] == '!') {
                                status = 0;

                            } else
                                status = 12;

                        }
                    }
                    break;

                case 1:
                case 2:
                case 3: {

                        ushort regAddress = 0;
                        ushort quantity = 0;
                        string err = string.Empty;

                        if (!ModbusTool.GetModbusCmd(io, ref p, chIndex,
                                            1,
                                            ref regAddress,
                                            ref quantity)) {

                            Document.TLog(io.module.ID, p.cmdName + " not supported");

                            // Function 6 (write single register) targets 0x0320 + chIndex, with
                            // the high byte cnt / 256 and the low byte of cnt. 300 on chIndex 3
                            // gives "01 06 03 23 01 2C". Only counts from 0 to 65535 fit the two
                            // bytes.
                            byte func = 6;

                            ushort t0 = (ushort)(cnt / 256);
                            ushort t1 = (ushort)(cnt % 256);

                            p.cmd = string.Format(
                                "{0:X2} {1:X2} 03 {2:X2} {3:X2} {4:X2}",
                                io.netAddress,
                                func,
                                32 + chIndex,
                                (ushort)(cnt / 256),
                                (ushort)cnt % 256
                                );

                            byte[] cmd = Protocol.ModbusStrToByte(p.cmd);
                            byte[] retbuf = new byte[1024];

                            // Send command
                            status = io.doModbusCmd(
                                    p,
                                    (short)cmd.Length,
                                    cmd,
                                    ref ret,
                                    retbuf,
                                    ref responseTime);


                            if (status == 0) {

                                p.responseTime = responseTime;
                                p.rec = Protocol.ModbusByteToStr(retbuf, ret);
                                status = 0;

                            } else {

                                p.responseTime = responseTime;
                                p.rec = Protocol.ModbusByteToStr(retbuf, ret);
                            }
                            // This break leaves the switch straight after the hand-built write.
                            break;

                        } else {
                            // The short cast keeps only cnt's low 16 bits, so 70000 is sent as
                            // 4464.
                            status = ModFun.modWriteInt(io, ref p, quantity, (short)cnt);
                        }
                    }
                    break;

                default:
                    status = 13;
                    break;
            }

            return status;
        }


        /// <summary>
        /// Reads a channel's pulse count. The ASCII path parses four hex digits; Modbus reads one
        /// register.
        /// </summary>
        public static short GetPWMPulseCount(
                     CIO io,
                     ref CmdDebug p,
                     short chIndex,
                     ref int cnt) {
            short ret = 0;
            short responseTime = 0;
            short status = 0;
            int idx = -1;
            string value = string.Empty;
            string cmd2 = string.Empty;
            string name = string.Empty;

            p.cmdType = 10;
            p.cmdName = Var.CHStr(chIndex) + "PULSE_COUNT";

            if (io.useProtocol < 1) {

                string cmdStr = string.Empty;
                string res = string.Empty;

                if (io.module.moduleType == (short)TypeIO.None) {
                    if (io.module.pwmCh > 16)
                        cmdStr = string.Format("${0:X2}C{1:X2}P",
                            io.netAddress, chIndex);
                    else
                        cmdStr = string.Format("${0:X2}C{1:X1}P",
                           io.netAddress, chIndex);
                } else {
                    cmdStr = string.Format("${0:X2}S{1:X1}C{2:X1}P",
                        io.netAddress, io.slotLocate, chIndex);
                }
                p.cmd = cmdStr;

                if (io.hasOfflineCmdList && !io.module.remote8K) {

                    idx = -1;
                    cmd2 = string.Empty;

                    cmd2 = string.Format("CH{0}_PWM_PULSECNT", chIndex);
                    value = io.GetCmd(cmd2, ref idx);

                    if (value == string.Empty || idx < 0) {
                        status = 15;
                    } else {
                        string cmd0 = System.Convert.ToChar(System.Convert.ToByte(
                            value.Substring(value.Length - 3, 2), 16)).ToString();
                        string cmd1 = string.Empty;
                        // As with duty, the data starts at offset 5 or 6, depending on whether
                        // pwmCh makes the channel field one or two digits wide.
                        if (io.module.pwmCh > 16)
                            cmd1 = value.Substring(6, 4);
                        else
                            cmd1 = value.Substring(5, 4);

                        res = string.Format("{0}{1:X2}{2}", cmd0, io.netAddress, cmd1);

                        status = 0;
                    }
                }

                if (!io.isOffline) {

                    status = io.doDCONCmd(
                            p,
                            ref ret,
                            p.cmd,
                            ref res,
                            ref responseTime);
                }

                if (status == 0) {

                    p.responseTime = responseTime;
                    p.rec = res;

                    if (res.Length > 0 && res[0] == '!') {

                        // The four characters are parsed as base 16, so "!01012C" gives 300.
                        cnt = System.Convert.ToInt32(res.Substring(3, 4), 16);

                        if (io.hasOfflineCmdList && !io.module.remote8K) {
                            idx = -1;
                            cmd2 = string.Empty;

                            cmd2 = string.Format("CH{0}_PWM_PULSECNT", chIndex);
                            value = io.GetCmd(cmd2, ref idx);

                            string valueStr = res.Substring(3);

                            // The rebuilt entry uses the same channel width as the command,
                            // keeping the offset the lookup above expects.
                            if (io.module.pwmCh > 16)
                                value = "24C" + chIndex.ToString("X2") + "P" + valueStr + "21F";
                            else
                                value = "24C" + chIndex.ToString("X") + "P" + valueStr + "21F";

                            string tmpCmd = io.UpdateCmd(ref idx, cmd2, value);

                            name = cnt.ToString();
                            io.UpdateDescr(
                                    ref io,
                                    cmd2,
                                    name);
                        }

                        status = 0;

                    } else
                        status = 12;

                }

            } else {

                ushort regAddress = 0;
                ushort quantity = 0;
                string err = string.Empty;

                if (!ModbusTool.GetModbusCmd(io, ref p, chIndex,
                                            1,
                                            ref regAddress,
                                            ref quantity)) {

                    Document.TLog(io.module.ID, p.cmdName + " not supported");

                    byte func = 3;
                    // Function 3 reads one register at 0x0320 + chIndex, the register the setter's
                    // hand-built frame writes. chIndex 3 gives "01 03 03 23 00 01".
                    p.cmd = string.Format(
                        "{0:X2} {1:X2} 03 {2:X2} 00 01",
                        io.netAddress,
                        func,
                        32 + chIndex
                        );

                    byte[] cmd = Protocol.ModbusStrToByte(p.cmd);
                    byte[] retbuf = new byte[1024];

                    // Send command
                    status = io.doModbusCmd(
                            p,
                            (short)cmd.Length,
                            cmd,
                            ref ret,
                            retbuf,
                            ref responseTime);


                    if (status == 0) {

                        // Here the word is read unsigned, 0 to 65535. The mapped path below casts
                        // to short, so 0xFFFF gives 65535 here and -1 there.
                        cnt = (retbuf[3] * 256 + retbuf[4]);
                        p.responseTime = responseTime;
                        p.rec = Protocol.ModbusByteToStr(retbuf, ret);
                        status = 0;

                    } else {

                        p.responseTime = responseTime;
                        p.rec = Protocol.ModbusByteToStr(retbuf, ret);
                    }
                } else {
                    ushort t1 = 0;
                    status = ModFun.modReadInt(io, ref p, regAddress, quantity, ref t1);
                    if (status == 0) {
                        cnt = (short)t1;
                    }
                }

                // The description is written in both Modbus branches whatever the status. After a
                // failure it shows the caller's cnt.
                name = cnt.ToString();
                io.UpdateDescr(
                        ref io,
                        p.cmdName,
                        name);
            }

            return status;
        }
    }
}
