/*
 * Reads and writes a data logger module's settings: the log overwrite flag, the sampling period,
 * the log start and end times and the real-time clock. It also sends LED display data. Each
 * Get/Set pair picks its transport from io.useProtocol: DCON-style ASCII text commands sent
 * through io.doDCONCmd, or Modbus holding registers accessed through ModFun. On the ASCII path
 * with an offline command list, a Get first builds a simulated reply from the cached list entry,
 * which is used as-is when io.isOffline is true. After a valid reply, the Get writes that reply
 * back into the list and refreshes its description. On the Modbus path, a Get made before
 * io.hasFinishFirstUpdate is set also runs the matching Set with the values just read. Every
 * method returns a short code: 0 or ReturnCode.None on success, ReturnCode.Invalid for a reply not
 * starting with '!', and ReturnCode.NotSupport for an unknown protocol.
 */
using System;
using System.Text;
using System.Net.Sockets;

namespace LANNOTRA
{
    public static partial class AIProtocol
    {
        /// <summary>
        /// Reads the overwrite setting into overwrite and fills p with the command text, reply and
        /// response time. Over ASCII the value is a single reply character; over Modbus it is the
        /// one register at 0x036C. If the ASCII path is taken for a module type other than
        /// LANNOTRA_DL, nothing is sent and 0 is returned with overwrite untouched.
        /// </summary>
        public static short GetDLOverwrite(CIO io, ref CmdDebug p, ref short overwrite)
        {
            short len_snd = 0;
            short len_rec = 0;
            short eReturn = 0;
            int iCmd = -1;
            string cmdS = string.Empty;
            string cmdR = string.Empty;
            string overWrite = string.Empty;

            // cmdType and cmdName are set before the protocol switch, so p names this request even
            // when the default branch returns NotSupport.
            p.cmdType = CmdDebug.CMD_Get;
            p.cmdName = "LOG_OVERWRITE";

            switch (io.useProtocol)
            {
                // A protocol value of -1 is handled exactly like Protocol.Ascii.
                case -1:
                case (int)Protocol.Ascii:
                    {
                        if (io.module.moduleType == (int)ModuleType.LANNOTRA_DL)
                        {
                            string cmd = string.Empty;
                            string rec = string.Empty;
                            if (io.module.moduleType == (int)ModuleType.LANNOTRA_DL)
                            {
                                // X2 writes the address as two uppercase hex digits, so netAddress
                                // 1 gives "@01DLO" and netAddress 31 gives "@1FDLO".
                                cmd = string.Format("@{0:X2}DLO", io.netAddress);
                            }
                            p.cmd = cmd;

                            iCmd = -1;
                            // The cached-reply step runs only when an offline command list exists
                            // and the module is not flagged remote8K; otherwise rec stays empty
                            // until doDCONCmd fills it.
                            if (io.hasOfflineCmdList == true && io.module.remote8K == false)
                            {
                                cmdS = "LOG_OVERWRITE";
                                cmdR = io.GetCmd(cmdS, ref iCmd);
                                // A missing entry sets CmdNotSupported. That code survives only
                                // when offline, because an online call below overwrites eReturn
                                // with doDCONCmd's result.
                                if (cmdR == string.Empty || iCmd < 0)
                                {
                                    eReturn = (short)ReturnCode.CmdNotSupported;
                                }
                                else
                                {
                                    string strData;
                                    string Data;
                                    string newCmdHead;

                                    // When the entry was stored by this method it has the form
                                    // "40DLO" + value + "21F". Substring(Length - 3, 2) then picks
                                    // "21", which parses as hex 0x21 and becomes '!', so the
                                    // rebuilt reply carries the success marker that the check
                                    // below expects.
                                    strData = Convert.ToChar(Convert.ToByte(cmdR.Substring(cmdR.Length - 3, 2), 16)).ToString();
                                    // Offset 5 skips the five characters of "40DLO", leaving the
                                    // one stored value character.
                                    Data = cmdR.Substring(5, 1);

                                    // Rebuilds a reply shaped like the device's answer: with
                                    // netAddress 1 and a cached value "1" this gives "!011".
                                    newCmdHead = string.Format("{0}{1:X2}{2}", strData, io.netAddress, Data);
                                    rec = newCmdHead;
                                    eReturn = 0;
                                }
                            }


                            // Online, doDCONCmd sends p.cmd and replaces rec and eReturn. Offline,
                            // the simulated reply and the code set above are kept.
                            if (io.isOffline == false)
                            {
                                eReturn = io.doDCONCmd(p, ref len_snd, p.cmd, ref rec, ref len_rec);
                            }

                            if (eReturn == 0)
                            {
                                p.responseTime = len_rec;
                                cmdR = rec;
                                p.rec = cmdR;
                                // rec must be non-empty here because its first character is read.
                                // Anything other than '!' is reported as Invalid and no output is
                                // changed.
                                if (cmdR[0] != '!')
                                {
                                    eReturn = (short)ReturnCode.Invalid;
                                }
                                else
                                {
                                    // The fourth character is parsed as a decimal digit: "!011"
                                    // gives 1. A non-digit there makes Convert.ToInt16 throw
                                    // FormatException.
                                    overwrite = Convert.ToInt16(cmdR.Substring(3, 1));

                                    if (io.hasOfflineCmdList == true && io.module.remote8K == false)
                                    {
                                        iCmd = -1;
                                        cmdS = "LOG_OVERWRITE";
                                        // The GetCmd lookup is repeated only to obtain iCmd, the
                                        // position that UpdateCmd overwrites; the string it
                                        // returns is replaced on the next line.
                                        cmdR = io.GetCmd(cmdS, ref iCmd);

                                        string Data = rec.Substring(3);
                                        // Stores everything after "!" and the two address
                                        // characters between "40DLO" and "21F". For "!011" this
                                        // gives "40DLO121F", the same shape the offline branch
                                        // above parses.
                                        cmdR = (@"40DLO" + Data + @"21F");
                                        io.UpdateCmd(ref iCmd, cmdS, cmdR);

                                        overWrite = overwrite.ToString();
                                        // The description entry keyed by "LOG_OVERWRITE" receives
                                        // the value as decimal text, e.g. "1".
                                        io.UpdateDescr(ref io, cmdS, overWrite);
                                    }
                                    eReturn = 0;
                                }
                            }
                        }
                    }
                    break;
                case (int)Protocol.Modbus:
                case (int)Protocol.ModbusTCP:
                case (int)Protocol.ModbusUDP:
                    {
                        // The overwrite flag occupies a single holding register at 0x036C. The Set
                        // method uses the same address.
                        const ushort address = 0x036C;
                        const ushort fun = 0x03;
                        ushort[] cmdData = new ushort[6];
                        string rec = string.Empty;

                        // Function code 3 is Modbus Read Holding Registers; one register is read
                        // into cmdData[0]. The buffer holds six entries, more than this call
                        // needs.
                        eReturn = ModFun.modReadRegisters(io, ref p, fun, address, 1, cmdData);
                        if (eReturn == 0)
                        {
                            // The unsigned register value is cast to short, so values above 32767
                            // come back negative (e.g. 40000 becomes -25536).
                            overwrite = (short)cmdData[0];
                            overWrite = overwrite.ToString();
                            io.UpdateDescr(ref io, p.cmdName, overWrite);
                            eReturn = (short)ReturnCode.None;

                            // Update CmdSet
                            if (io.hasFinishFirstUpdate == false)
                            {
                                // Before the first full update, the value just read is also passed
                                // to SetDLOverwrite. That call gets its own CmdDebug, so p keeps
                                // this read's command and reply; p.needUpdateSetCmd is raised only
                                // around the call, and the Set's return code is discarded.
                                p.needUpdateSetCmd = true;
                                CmdDebug setCmd = new CmdDebug("SET");
                                SetDLOverwrite(io, ref setCmd, overwrite);
                                p.needUpdateSetCmd = false;
                            }
                        }
                    }
                    break;
                default:
                    // Any protocol value other than -1, Ascii or the three Modbus variants is
                    // rejected without touching the device.
                    eReturn = (short)ReturnCode.NotSupport;
                    break;
            }
            return eReturn;
        }

        /// <summary>
        /// Writes the overwrite setting and records the command, reply and response time in p. Its
        /// structure mirrors GetDLOverwrite, but the value travels in the command instead of the
        /// reply.
        /// </summary>
        public static short SetDLOverwrite(CIO io, ref CmdDebug p, short overwrite)
        {
            short len_snd = 0;
            short len_rec = 0;
            short eReturn = 0;

            p.cmdType = CmdDebug.CMD_Set;
            p.cmdName = "LOG_OVERWRITE";

            switch (io.useProtocol)
            {
                case -1:
                case (int)Protocol.Ascii:
                    {
                        if (io.module.moduleType == (int)ModuleType.LANNOTRA_DL)
                        {
                            string cmd = string.Empty;
                            string rec = string.Empty;
                            if (io.module.moduleType == (int)ModuleType.LANNOTRA_DL)
                            {
                                // The value is appended in hex without padding: overwrite 1 with
                                // netAddress 1 gives "@01DLO1", and 10 would be sent as "A". A
                                // negative short is formatted as its four-digit two's complement
                                // hex.
                                cmd = string.Format("@{0:X2}DLO{1:X}", io.netAddress, overwrite);
                            }
                            p.cmd = cmd;

                            if (io.hasOfflineCmdList == true && io.module.remote8K == false)
                            {
                                int iCmd = -1;
                                string Data = string.Empty;

                                // Substring(3) drops "@" and the two address digits, so "@01DLO1"
                                // yields "DLO1".
                                Data = cmd.Substring(3);
                                string cmdS = "LOG_OVERWRITE";
                                // Convert.ToByte('@') is 64, so the first argument is always "40".
                                // A negative iCmd afterwards means the list has no "LOG_OVERWRITE"
                                // entry.
                                io.SetCmd(ref iCmd, string.Format("{0:X2}", Convert.ToByte(cmd[0])), cmdS, Data, ref rec);
                                if (iCmd < 0)
                                {
                                    eReturn = (short)ReturnCode.CmdNotSupported;
                                }
                                else
                                {
                                    eReturn = 0;
                                }
                            }

                            if (io.isOffline == false)
                            {
                                // When online, this replaces any CmdNotSupported set above with
                                // the transfer's result. When offline, rec holds whatever SetCmd
                                // left in it.
                                eReturn = io.doDCONCmd(p, ref len_snd, p.cmd, ref rec, ref len_rec);
                            }

                            if (eReturn == 0)
                            {
                                p.responseTime = len_rec;
                                p.rec = rec;
                                // rec must be non-empty because its first character is read. When
                                // the module answers with anything but '!', the write is reported
                                // as Invalid.
                                if (rec[0] != '!')
                                {
                                    eReturn = (short)ReturnCode.Invalid;
                                }
                                else
                                {
                                    eReturn = 0;
                                }
                            }
                        }
                    }
                    break;
                case (int)Protocol.Modbus:
                case (int)Protocol.ModbusTCP:
                case (int)Protocol.ModbusUDP:
                    {
                        const ushort address = 0x036C;
                        ushort[] cmdData = new ushort[6];
                        string rec = string.Empty;

                        // The short is stored bit-for-bit in the register, so -1 is written as
                        // 0xFFFF.
                        cmdData[0] = (ushort)overwrite;
                        // One register is written at 0x036C, the address GetDLOverwrite reads.
                        eReturn = ModFun.modWriteRegisters(io, ref p, address, 1, cmdData);

                        if (eReturn == 0)
                        {
                            eReturn = (short)ReturnCode.None;
                        }
                    }
                    break;
                default:
                    eReturn = (short)ReturnCode.NotSupport;
                    break;
            }
            return eReturn;
        }

        /// <summary>
        /// Reads the sampling period as separate hour, minute and second values. Over ASCII they
        /// come as three two-digit decimal fields after the reply header; over Modbus they come
        /// from three consecutive registers starting at 0x036D.
        /// </summary>
        public static short GetDLSamplePeriod(CIO io, ref CmdDebug p, ref short hour, ref short minute, ref short second)
        {
            short len_snd = 0;
            short len_rec = 0;
            short eReturn = 0;

            int iCmd = -1;
            string cmdS = string.Empty;
            string cmdR = string.Empty;
            string samplePeriod = string.Empty;

            p.cmdType = CmdDebug.CMD_Get;
            p.cmdName = "LOG_SAMPLE_PERIOD";

            switch (io.useProtocol)
            {
                case -1:
                case (int)Protocol.Ascii:
                    {
                        if (io.module.moduleType == (int)ModuleType.LANNOTRA_DL)
                        {
                            string cmd = string.Empty;
                            string rec = string.Empty;
                            if (io.module.moduleType == (int)ModuleType.LANNOTRA_DL)
                            {
                                // netAddress 1 gives the query "@01DLP".
                                cmd = string.Format("@{0:X2}DLP", io.netAddress);
                            }
                            p.cmd = cmd;

                            iCmd = -1;
                            if (io.hasOfflineCmdList == true && io.module.remote8K == false)
                            {
                                cmdS = "LOG_SAMPLE_PERIOD";
                                cmdR = io.GetCmd(cmdS, ref iCmd);
                                if (cmdR == string.Empty || iCmd < 0)
                                {
                                    eReturn = (short)ReturnCode.CmdNotSupported;
                                }
                                else
                                {
                                    string strData;
                                    string Data;
                                    string newCmdHead;

                                    strData = Convert.ToChar(Convert.ToByte(cmdR.Substring(cmdR.Length - 3, 2), 16)).ToString();
                                    // Offset 5 skips "40DLP", and six characters hold the three
                                    // two-digit fields stored by this method further down.
                                    Data = cmdR.Substring(5, 6);

                                    newCmdHead = string.Format("{0}{1:X2}{2}", strData, io.netAddress, Data);
                                    rec = newCmdHead;
                                    eReturn = 0;
                                }
                            }


                            if (io.isOffline == false)
                            {
                                eReturn = io.doDCONCmd(p, ref len_snd, p.cmd, ref rec, ref len_rec);
                            }

                            if (eReturn == 0)
                            {
                                p.responseTime = len_rec;
                                cmdR = rec;
                                p.rec = cmdR;
                                // Only a leading '!' is checked here. A reply shorter than nine
                                // characters makes Substring throw ArgumentOutOfRangeException
                                // instead of returning Invalid.
                                if (cmdR[0] != '!')
                                {
                                    eReturn = (short)ReturnCode.Invalid;
                                }
                                else
                                {
                                    // For "!01013000", offsets 3, 5 and 7 give hour 1, minute 30
                                    // and second 0. Each field is parsed as decimal.
                                    hour = Convert.ToInt16(cmdR.Substring(3, 2));
                                    minute = Convert.ToInt16(cmdR.Substring(5, 2));
                                    second = Convert.ToInt16(cmdR.Substring(7, 2));

                                    if (io.hasOfflineCmdList == true && io.module.remote8K == false)
                                    {
                                        iCmd = -1;
                                        cmdS = "LOG_SAMPLE_PERIOD";
                                        cmdR = io.GetCmd(cmdS, ref iCmd);

                                        string Data = rec.Substring(3);
                                        // Using the reply above, the list entry becomes
                                        // "40DLP013000" + "21F". This is exactly what the offline
                                        // branch reads back with Substring(5, 6).
                                        cmdR = (@"40DLP" + Data + @"21F");
                                        io.UpdateCmd(ref iCmd, cmdS, cmdR);

                                        // The description text spells out units, e.g. "1 hour 30
                                        // minute 0 second".
                                        samplePeriod = string.Format("{0} hour {1} minute {2} second", hour, minute, second);
                                        io.UpdateDescr(ref io, cmdS, samplePeriod);
                                    }
                                    eReturn = 0;
                                }
                            }
                        }
                    }
                    break;
                case (int)Protocol.Modbus:
                case (int)Protocol.ModbusTCP:
                case (int)Protocol.ModbusUDP:
                    {
                        ushort address = 0x036D;
                        const ushort fun = 0x03;
                        ushort[] cmdData = new ushort[6];
                        string rec = string.Empty;

                        address = 0x036D;
                        // Three registers from 0x036D are read: 0x036D hour, 0x036E minute, 0x036F
                        // second.
                        eReturn = ModFun.modReadRegisters(io, ref p, fun, address, 3, cmdData);
                        if (eReturn == 0)
                        {
                            hour = (short)cmdData[0];
                            minute = (short)cmdData[1];
                            second = (short)cmdData[2];

                            // The Modbus path updates the same description entry as the ASCII
                            // path, keyed by p.cmdName, which is "LOG_SAMPLE_PERIOD".
                            samplePeriod = string.Format("{0} hour {1} minute {2} second", hour, minute, second);
                            io.UpdateDescr(ref io, p.cmdName, samplePeriod);
                            eReturn = (short)ReturnCode.None;

                            // Update CmdSet
                            if (io.hasFinishFirstUpdate == false)
                            {
                                p.needUpdateSetCmd = true;
                                CmdDebug setCmd = new CmdDebug("SET");
                                // Before the first full update, the period just read is written
                                // back through SetDLSamplePeriod on a separate CmdDebug. Its
                                // result is ignored.
                                SetDLSamplePeriod(io, ref setCmd, hour, minute, second);
                                p.needUpdateSetCmd = false;
                            }
                        }
                    }
                    break;
                default:
                    eReturn = (short)ReturnCode.NotSupport;
                    break;
            }
            return eReturn;
        }

        /// <summary>
        /// Writes the sampling period from hour, minute and second, using the same fields and
        /// register block that GetDLSamplePeriod reads.
        /// </summary>
        public static short SetDLSamplePeriod(CIO io, ref CmdDebug p, short hour, short minute, short second)
        {
            short len_snd = 0;
            short len_rec = 0;
            short eReturn = 0;

            p.cmdType = CmdDebug.CMD_Set;
            p.cmdName = "LOG_SAMPLE_PERIOD";

            switch (io.useProtocol)
            {
                case -1:
                case (int)Protocol.Ascii:
                    {
                        if (io.module.moduleType == (int)ModuleType.LANNOTRA_DL)
                        {
                            string cmd = string.Empty;
                            string rec = string.Empty;
                            if (io.module.moduleType == (int)ModuleType.LANNOTRA_DL)
                            {
                                // Each field is padded to at least two decimal digits: hour 1,
                                // minute 30, second 0 at netAddress 1 gives "@01DLP013000". A
                                // field of 100 or more, or a negative one, changes the field width
                                // and shifts the fields after it.
                                cmd = string.Format("@{0:X2}DLP{1:00}{2:00}{3:00}", io.netAddress, hour, minute, second);
                            }
                            p.cmd = cmd;

                            if (io.hasOfflineCmdList == true && io.module.remote8K == false)
                            {
                                int iCmd = -1;
                                string Data = string.Empty;

                                // "@01DLP013000" becomes "DLP013000" for the command list.
                                Data = cmd.Substring(3);
                                string cmdS = "LOG_SAMPLE_PERIOD";
                                // As in the other Set methods, the header argument is the hex of
                                // '@', "40".
                                io.SetCmd(ref iCmd, string.Format("{0:X2}", Convert.ToByte(cmd[0])), cmdS, Data, ref rec);
                                if (iCmd < 0)
                                {
                                    eReturn = (short)ReturnCode.CmdNotSupported;
                                }
                                else
                                {
                                    eReturn = 0;
                                }
                            }

                            if (io.isOffline == false)
                            {
                                // Online, doDCONCmd sends the command and its result replaces the
                                // list-lookup code.
                                eReturn = io.doDCONCmd(p, ref len_snd, p.cmd, ref rec, ref len_rec);
                            }

                            if (eReturn == 0)
                            {
                                p.responseTime = len_rec;
                                p.rec = rec;
                                // A non-'!' first character marks the write Invalid; rec must hold
                                // at least one character here.
                                if (rec[0] != '!')
                                {
                                    eReturn = (short)ReturnCode.Invalid;
                                }
                                else
                                {
                                    eReturn = 0;
                                }
                            }
                        }
                    }
                    break;
                case (int)Protocol.Modbus:
                case (int)Protocol.ModbusTCP:
                case (int)Protocol.ModbusUDP:
                    {
                        ushort address = 0x036D;
                        ushort[] cmdData = new ushort[6];
                        string rec = string.Empty;

                        address = 0x036D;
                        // The three values go to 0x036D, 0x036E and 0x036F in order. Negative
                        // shorts are written as their 16-bit two's complement.
                        cmdData[0] = (ushort)hour;
                        cmdData[1] = (ushort)minute;
                        cmdData[2] = (ushort)second;
                        eReturn = ModFun.modWriteRegisters(io, ref p, address, 3, cmdData);

                        if (eReturn == 0)
                        {
                            eReturn = (short)ReturnCode.None;
                        }
                    }
                    break;
                default:
                    eReturn = (short)ReturnCode.NotSupport;
                    break;
            }
            return eReturn;
        }

        /// <summary>
        /// Reads the log start time as six values. Over ASCII they are a four-digit year and five
        /// two-digit fields; over Modbus they are six registers from 0x0370.
        /// </summary>
        public static short GetDLStartLog(CIO io, ref CmdDebug p, ref short year, ref short month, ref short day, ref short hour, ref short minute, ref short second)
        {
            short len_snd = 0;
            short len_rec = 0;
            short eReturn = 0;
            
            int iCmd = -1;
            string cmdS = string.Empty;
            string cmdR = string.Empty;
            string startTime = string.Empty;

            p.cmdType = CmdDebug.CMD_Get;
            p.cmdName = "LOG_START_TIME";

            switch (io.useProtocol)
            {
                case -1:
                case (int)Protocol.Ascii:
                    {
                        if (io.module.moduleType == (int)ModuleType.LANNOTRA_DL)
                        {
                            string cmd = string.Empty;
                            string rec = string.Empty;
                            if (io.module.moduleType == (int)ModuleType.LANNOTRA_DL)
                            {
                                // netAddress 1 gives the query "@01DLB".
                                cmd = string.Format("@{0:X2}DLB", io.netAddress);
                            }
                            p.cmd = cmd;

                            iCmd = -1;
                            if (io.hasOfflineCmdList == true && io.module.remote8K == false)
                            {
                                cmdS = "LOG_START_TIME";
                                cmdR = io.GetCmd(cmdS, ref iCmd);
                                if (cmdR == string.Empty || iCmd < 0)
                                {
                                    eReturn = (short)ReturnCode.CmdNotSupported;
                                }
                                else
                                {
                                    string strData;
                                    string Data;
                                    string newCmdHead;

                                    strData = Convert.ToChar(Convert.ToByte(cmdR.Substring(cmdR.Length - 3, 2), 16)).ToString();
                                    // A four-digit year plus five two-digit fields makes 14
                                    // digits, which start after the five characters "40DLB".
                                    Data = cmdR.Substring(5, 14);

                                    newCmdHead = string.Format("{0}{1:X2}{2}", strData, io.netAddress, Data);
                                    rec = newCmdHead;
                                    eReturn = 0;
                                }
                            }


                            if (io.isOffline == false)
                            {
                                eReturn = io.doDCONCmd(p, ref len_snd, p.cmd, ref rec, ref len_rec);
                            }

                            if (eReturn == 0)
                            {
                                p.responseTime = len_rec;
                                cmdR = rec;
                                p.rec = cmdR;
                                // A valid reply is '!' plus two address characters plus the 14
                                // digits, 17 characters in all. Any other length is reported as
                                // Invalid, so the Substring calls below cannot run past the end.
                                if (cmdR[0] != '!' || cmdR.Length != 17)
                                {
                                    eReturn = (short)ReturnCode.Invalid;
                                }
                                else
                                {
                                    // The year takes four digits from offset 3; month, day, hour,
                                    // minute and second follow as two-digit decimal fields at
                                    // offsets 7, 9, 11, 13 and 15.
                                    year = Convert.ToInt16(cmdR.Substring(3, 4));
                                    month = Convert.ToInt16(cmdR.Substring(7, 2));
                                    day = Convert.ToInt16(cmdR.Substring(9, 2));
                                    hour = Convert.ToInt16(cmdR.Substring(11, 2));
                                    minute = Convert.ToInt16(cmdR.Substring(13, 2));
                                    second = Convert.ToInt16(cmdR.Substring(15, 2));

                                    if (io.hasOfflineCmdList == true && io.module.remote8K == false)
                                    {
                                        iCmd = -1;
                                        cmdS = "LOG_START_TIME";
                                        cmdR = io.GetCmd(cmdS, ref iCmd);

                                        string Data = rec.Substring(3);
                                        // The 14 digits after "!AA" are cached between "40DLB" and
                                        // "21F", matching the Substring(5, 14) used in the offline
                                        // branch.
                                        cmdR = (@"40DLB" + Data + @"21F");
                                        io.UpdateCmd(ref iCmd, cmdS, cmdR);

                                        // D4 and D2 zero-pad the description to a fixed
                                        // "yyyy/MM/dd HH:mm:ss" shape.
                                        startTime = string.Format("{0:D4}/{1:D2}/{2:D2} {3:D2}:{4:D2}:{5:D2}",
                                            year, month, day, hour, minute, second);
                                        io.UpdateDescr(ref io, cmdS, startTime);
                                    }
                                    eReturn = 0;
                                }
                            }
                        }
                    }
                    break;
                case (int)Protocol.Modbus:
                case (int)Protocol.ModbusTCP:
                case (int)Protocol.ModbusUDP:
                    {
                        // The start time uses registers 0x0370 to 0x0375, in order year, month,
                        // day, hour, minute, second.
                        const ushort address = 0x0370;
                        const ushort fun = 0x03;
                        ushort[] cmdData = new ushort[6];
                        string rec = string.Empty;

                        // All six registers are read in one request, filling cmdData exactly.
                        eReturn = ModFun.modReadRegisters(io, ref p, fun, address, 6, cmdData);
                        if (eReturn == 0)
                        {
                            year = (short)cmdData[0];
                            month = (short)cmdData[1];
                            day = (short)cmdData[2];
                            hour = (short)cmdData[3];
                            minute = (short)cmdData[4];
                            second = (short)cmdData[5];

                            startTime = string.Format("{0:D4}/{1:D2}/{2:D2} {3:D2}:{4:D2}:{5:D2}",
                                                      year, month, day, hour, minute, second);
                            io.UpdateDescr(ref io, p.cmdName, startTime);
                            eReturn = (short)ReturnCode.None;

                            // Update CmdSet
                            if (io.hasFinishFirstUpdate == false)
                            {
                                p.needUpdateSetCmd = true;
                                CmdDebug setCmd = new CmdDebug("SET");
                                // Before the first full update, the start time just read is passed
                                // to SetDLStartLog on a separate CmdDebug. Its return code is not
                                // checked.
                                SetDLStartLog(io, ref setCmd, year, month, day, hour, minute, second);
                                p.needUpdateSetCmd = false;
                            }
                        }

                    }
                    break;
                default:
                    eReturn = (short)ReturnCode.NotSupport;
                    break;
            }
            return eReturn;
        }

        /// <summary>
        /// Writes the log start time, using the same ASCII layout and register block that
        /// GetDLStartLog reads.
        /// </summary>
        public static short SetDLStartLog(CIO io, ref CmdDebug p, short year, short month, short day, short hour, short minute, short second)
        {
            short len_snd = 0;
            short len_rec = 0;
            short eReturn = 0;

            p.cmdType = CmdDebug.CMD_Set;
            p.cmdName = "LOG_START_TIME";

            switch (io.useProtocol)
            {
                case -1:
                case (int)Protocol.Ascii:
                    {
                        if (io.module.moduleType == (int)ModuleType.LANNOTRA_DL)
                        {
                            string cmd = string.Empty;
                            string rec = string.Empty;
                            if (io.module.moduleType == (int)ModuleType.LANNOTRA_DL)
                            {
                                // The year is padded to four digits and the rest to two, giving 14
                                // digits after "@AADLB" for in-range values. The Get side checks
                                // for exactly that length.
                                cmd = string.Format("@{0:X2}DLB{1:0000}{2:00}{3:00}{4:00}{5:00}{6:00}",
                                    io.netAddress, year, month, day, hour, minute, second);
                            }
                            p.cmd = cmd;

                            if (io.hasOfflineCmdList == true && io.module.remote8K == false)
                            {
                                int iCmd = -1;
                                string Data = string.Empty;

                                // The list receives everything after "@AA", starting with "DLB".
                                Data = cmd.Substring(3);
                                string cmdS = "LOG_START_TIME";
                                io.SetCmd(ref iCmd, string.Format("{0:X2}", Convert.ToByte(cmd[0])), cmdS, Data, ref rec);
                                if (iCmd < 0)
                                {
                                    eReturn = (short)ReturnCode.CmdNotSupported;
                                }
                                else
                                {
                                    eReturn = 0;
                                }
                            }

                            if (io.isOffline == false)
                            {
                                // Online, the transfer result replaces the list-lookup code.
                                // Offline, the '!' check below sees whatever SetCmd left in rec.
                                eReturn = io.doDCONCmd(p, ref len_snd, p.cmd, ref rec, ref len_rec);
                            }

                            if (eReturn == 0)
                            {
                                p.responseTime = len_rec;
                                p.rec = rec;
                                // Only the first character is checked, so any reply starting with
                                // '!' counts as success. rec must not be empty here.
                                if (rec[0] != '!')
                                {
                                    eReturn = (short)ReturnCode.Invalid;
                                }
                                else
                                {
                                    eReturn = 0;
                                }
                            }
                        }
                    }
                    break;
                case (int)Protocol.Modbus:
                case (int)Protocol.ModbusTCP:
                case (int)Protocol.ModbusUDP:
                    {
                        const ushort address = 0x0370;
                        ushort[] cmdData = new ushort[6];
                        string rec = string.Empty;

                        // Six registers from 0x0370 receive year, month, day, hour, minute and
                        // second in that order.
                        cmdData[0] = (ushort)year;
                        cmdData[1] = (ushort)month;
                        cmdData[2] = (ushort)day;
                        cmdData[3] = (ushort)hour;
                        cmdData[4] = (ushort)minute;
                        cmdData[5] = (ushort)second;
                        eReturn = ModFun.modWriteRegisters(io, ref p, address, 6, cmdData);
                        if (eReturn == 0)
                        {
                            eReturn = (short)ReturnCode.None;
                        }

                    }
                    break;
                default:
                    eReturn = (short)ReturnCode.NotSupport;
                    break;
            }
            return eReturn;
        }

        /// <summary>
        /// Reads the log end time. It follows GetDLStartLog step for step, but uses the "DLE"
        /// command, the "LOG_END_TIME" list entry and registers from 0x0376.
        /// </summary>
        public static short GetDLEndLog(CIO io, ref CmdDebug p, ref short year, ref short month, ref short day, ref short hour, ref short minute, ref short second)
        {
            short len_snd = 0;
            short len_rec = 0;
            short eReturn = 0;

            int iCmd = -1;
            string cmdS = string.Empty;
            string cmdR = string.Empty;
            string endTime = string.Empty;

            p.cmdType = CmdDebug.CMD_Get;
            p.cmdName = "LOG_END_TIME";

            switch (io.useProtocol)
            {
                case -1:
                case (int)Protocol.Ascii:
                    {
                        if (io.module.moduleType == (int)ModuleType.LANNOTRA_DL)
                        {
                            string cmd = string.Empty;
                            string rec = string.Empty;
                            if (io.module.moduleType == (int)ModuleType.LANNOTRA_DL)
                            {
                                // netAddress 1 gives the query "@01DLE".
                                cmd = string.Format("@{0:X2}DLE", io.netAddress);
                            }
                            p.cmd = cmd;

                            iCmd = -1;
                            if (io.hasOfflineCmdList == true && io.module.remote8K == false)
                            {
                                cmdS = "LOG_END_TIME";
                                cmdR = io.GetCmd(cmdS, ref iCmd);
                                if (cmdR == string.Empty || iCmd < 0)
                                {
                                    eReturn = (short)ReturnCode.CmdNotSupported;
                                }
                                else
                                {
                                    string strData;
                                    string Data;
                                    string newCmdHead;

                                    strData = Convert.ToChar(Convert.ToByte(cmdR.Substring(cmdR.Length - 3, 2), 16)).ToString();
                                    // Skips "40DLE" and takes the 14 date and time digits cached
                                    // by this method.
                                    Data = cmdR.Substring(5, 14);

                                    newCmdHead = string.Format("{0}{1:X2}{2}", strData, io.netAddress, Data);
                                    rec = newCmdHead;
                                    eReturn = 0;
                                }
                            }

                            if (io.isOffline == false)
                            {
                                eReturn = io.doDCONCmd(p, ref len_snd, p.cmd, ref rec, ref len_rec);
                            }

                            if (eReturn == 0)
                            {
                                p.responseTime = len_rec;
                                cmdR = rec;
                                p.rec = cmdR;
                                // As for the start time, only a 17-character reply starting with
                                // '!' is parsed; anything else is Invalid.
                                if (cmdR[0] != '!' || cmdR.Length != 17)
                                {
                                    eReturn = (short)ReturnCode.Invalid;
                                }
                                else
                                {
                                    // The offsets match GetDLStartLog: four-digit year at 3, then
                                    // five two-digit fields at 7, 9, 11, 13 and 15.
                                    year = Convert.ToInt16(cmdR.Substring(3, 4));
                                    month = Convert.ToInt16(cmdR.Substring(7, 2));
                                    day = Convert.ToInt16(cmdR.Substring(9, 2));
                                    hour = Convert.ToInt16(cmdR.Substring(11, 2));
                                    minute = Convert.ToInt16(cmdR.Substring(13, 2));
                                    second = Convert.ToInt16(cmdR.Substring(15, 2));

                                    if (io.hasOfflineCmdList == true && io.module.remote8K == false)
                                    {
                                        iCmd = -1;
                                        cmdS = "LOG_END_TIME";
                                        cmdR = io.GetCmd(cmdS, ref iCmd);

                                        string Data = rec.Substring(3);
                                        // Caches the 14 digits between "40DLE" and "21F".
                                        cmdR = (@"40DLE" + Data + @"21F");
                                        io.UpdateCmd(ref iCmd, cmdS, cmdR);

                                        endTime = string.Format("{0:D4}/{1:D2}/{2:D2} {3:D2}:{4:D2}:{5:D2}",
                                            year, month, day, hour, minute, second);
                                        io.UpdateDescr(ref io, cmdS, endTime);
                                    }
                                    eReturn = 0;
                                }
                            }
                        }
                    }
                    break;
                case (int)Protocol.Modbus:
                case (int)Protocol.ModbusTCP:
                case (int)Protocol.ModbusUDP:
                    {
                        // The end time uses registers 0x0376 to 0x037B, directly after the six
                        // start-time registers.
                        const ushort address = 0x0376;
                        const ushort fun = 0x03;
                        ushort[] cmdData = new ushort[6];
                        string rec = string.Empty;

                        eReturn = ModFun.modReadRegisters(io, ref p, fun, address, 6, cmdData);
                        if (eReturn == 0)
                        {
                            year = (short)cmdData[0];
                            month = (short)cmdData[1];
                            day = (short)cmdData[2];
                            hour = (short)cmdData[3];
                            minute = (short)cmdData[4];
                            second = (short)cmdData[5];

                            endTime = string.Format("{0:D4}/{1:D2}/{2:D2} {3:D2}:{4:D2}:{5:D2}",
                                                    year, month, day, hour, minute, second);

                            io.UpdateDescr(ref io, p.cmdName, endTime);
                            eReturn = (short)ReturnCode.None;

                            // Update CmdSet
                            if (io.hasFinishFirstUpdate == false)
                            {
                                p.needUpdateSetCmd = true;
                                CmdDebug setCmd = new CmdDebug("SET");
                                // Before the first full update, the end time just read is passed
                                // to SetDLEndLog on a separate CmdDebug. Its result is not used.
                                SetDLEndLog(io, ref setCmd, year, month, day, hour, minute, second);
                                p.needUpdateSetCmd = false;
                            }

                        }
                    }
                    break;
                default:
                    eReturn = (short)ReturnCode.NotSupport;
                    break;
            }
            return eReturn;
        }

        /// <summary>
        /// Writes the log end time, mirroring SetDLStartLog with the "DLE" command and registers
        /// from 0x0376.
        /// </summary>
        public static short SetDLEndLog(CIO io, ref CmdDebug p, short year, short month, short day, short hour, short minute, short second)
        {
            short len_snd = 0;
            short len_rec = 0;
            short eReturn = 0;

            p.cmdType = CmdDebug.CMD_Set;
            p.cmdName = "LOG_END_TIME";

            switch (io.useProtocol)
            {
                case -1:
                case (int)Protocol.Ascii:
                    {
                        if (io.module.moduleType == (int)ModuleType.LANNOTRA_DL)
                        {
                            string cmd = string.Empty;
                            string rec = string.Empty;
                            if (io.module.moduleType == (int)ModuleType.LANNOTRA_DL)
                            {
                                // netAddress 1 with a four-digit year produces "@01DLE" followed
                                // by 14 digits, which GetDLEndLog's length check of 17 accepts.
                                cmd = string.Format("@{0:X2}DLE{1:0000}{2:00}{3:00}{4:00}{5:00}{6:00}", 
                                    io.netAddress, year, month, day, hour, minute, second);
                            }
                            p.cmd = cmd;

                            if (io.hasOfflineCmdList == true && io.module.remote8K == false)
                            {
                                int iCmd = -1;
                                string Data = string.Empty;

                                Data = cmd.Substring(3);
                                string cmdS = "LOG_END_TIME";
                                io.SetCmd(ref iCmd, string.Format("{0:X2}", Convert.ToByte(cmd[0])), cmdS, Data, ref rec);
                                if (iCmd < 0)
                                {
                                    eReturn = (short)ReturnCode.CmdNotSupported;
                                }
                                else
                                {
                                    eReturn = 0;
                                }
                            }

                            if (io.isOffline == false)
                            {
                                eReturn = io.doDCONCmd(p, ref len_snd, p.cmd, ref rec, ref len_rec);
                            }

                            if (eReturn == 0)
                            {
                                p.responseTime = len_rec;
                                p.rec = rec;
                                if (rec[0] != '!')
                                {
                                    eReturn = (short)ReturnCode.Invalid;
                                }
                                else
                                {
                                    eReturn = 0;
                                }
                            }
                        }
                    }
                    break;
                case (int)Protocol.Modbus:
                case (int)Protocol.ModbusTCP:
                case (int)Protocol.ModbusUDP:
                    {
                        const ushort address = 0x0376;
                        ushort[] cmdData = new ushort[6];
                        string rec = string.Empty;

                        // The six values go to 0x0376 to 0x037B.
                        cmdData[0] = (ushort)year;
                        cmdData[1] = (ushort)month;
                        cmdData[2] = (ushort)day;
                        cmdData[3] = (ushort)hour;
                        cmdData[4] = (ushort)minute;
                        cmdData[5] = (ushort)second;
                        eReturn = ModFun.modWriteRegisters(io, ref p, address, 6, cmdData);

                        if (eReturn == 0)
                        {
                            eReturn = (short)ReturnCode.None;
                        }

                    }
                    break;
                default:
                    eReturn = (short)ReturnCode.NotSupport;
                    break;
            }
            return eReturn;
        }
        #region RTC
        /// <summary>
        /// Reads the module's real-time clock. The ASCII reply layout depends on io.module.ID: IDs
        /// containing "DL30", "DL102", "DL103", "DL1050" or "DLW1" use a two-digit year (12
        /// digits), and all others use a four-digit year (14 digits). Unlike the log settings, it
        /// writes no description entry.
        /// </summary>
        public static short GetDL30xRTC(CIO io, ref CmdDebug p, ref short year, ref short month, ref short day, ref short hour, ref short minute, ref short second)
        {
            short len_snd = 0;
            short len_rec = 0;
            short eReturn = 0;

            int iCmd = -1;
            string cmdR = string.Empty;
            string cmdS = string.Empty;

            p.cmdType = CmdDebug.CMD_None;
            p.cmdName = "LOG_RTC";

            switch (io.useProtocol)
            {
                case -1:
                case (int)Protocol.Ascii:
                    {
                        if (io.module.moduleType == (int)ModuleType.LANNOTRA_DL)
                        {
                            string cmd = string.Empty;
                            string rec = string.Empty;
                            if (io.module.moduleType == (int)ModuleType.LANNOTRA_DL)
                            {
                                // netAddress 1 gives "@01RT". This header is one character shorter
                                // than the "DLx" commands, which is why the cached offsets below
                                // start at 4.
                                cmd = string.Format("@{0:X2}RT", io.netAddress);
                            }
                            p.cmd = cmd;

                            iCmd = -1;
                            if (io.hasOfflineCmdList == true && io.module.remote8K == false)
                            {
                                cmdS = "LOG_RTC";
                                cmdR = io.GetCmd(cmdS, ref iCmd);
                                if (cmdR == string.Empty || iCmd < 0)
                                {
                                    eReturn = (short)ReturnCode.CmdNotSupported;
                                }
                                else
                                {
                                    string strData;
                                    string Data;
                                    string newCmdHead;

                                    strData = Convert.ToChar(Convert.ToByte(cmdR.Substring(cmdR.Length - 3, 2), 16)).ToString();
                                    // The ID tests are plain substring searches, so "DL30" also
                                    // matches any longer ID that contains it.
                                    Data = string.Empty;
                                    // (DL30 , DL30B , DL102, DL103, DL1050,DLW102-D) OR (DL1050H), 
                                    if (io.module.ID.IndexOf("DL30") >= 0 || io.module.ID.IndexOf("DL102") >= 0 || io.module.ID.IndexOf("DL103") >= 0 || io.module.ID.IndexOf("DL1050") >= 0 || io.module.ID.IndexOf("DLW1") >= 0)
                                    {
                                        // Skips "40RT" and takes 12 digits: two each for year,
                                        // month, day, hour, minute and second.
                                        Data = cmdR.Substring(4, 12);
                                    }
                                    else
                                    {
                                        // Skips "40RT" and takes 14 digits, since the year has
                                        // four.
                                        Data = cmdR.Substring(4, 14);
                                    }
                                    
                                    newCmdHead = string.Format("{0}{1:X2}{2}", strData, io.netAddress, Data);
                                    rec = newCmdHead;
                                    eReturn = 0;
                                }
                            }

                            if (io.isOffline == false)
                            {
                                eReturn = io.doDCONCmd(p, ref len_snd, p.cmd, ref rec, ref len_rec);
                            }

                            if (eReturn == 0)
                            {
                                p.responseTime = len_rec;
                                cmdR = rec;
                                p.rec = cmdR;

                                // shortYear repeats the same ID test as the offline branch and the
                                // parse below, so all three agree on the layout.
                                bool shortYear = io.module.ID.IndexOf("DL30") >= 0 || io.module.ID.IndexOf("DL102") >= 0 || io.module.ID.IndexOf("DL103") >= 0 || io.module.ID.IndexOf("DL1050") >= 0 || io.module.ID.IndexOf("DLW1") >= 0;
                                // A valid reply is "!AA" plus 12 digits (15 characters) for
                                // short-year modules, or 14 digits (17 characters) otherwise; any
                                // other length is Invalid.
                                if (cmdR[0] != '!' || cmdR.Length != (shortYear ? 15 : 17))
                                {
                                    eReturn = (short)ReturnCode.Invalid;
                                }
                                else
                                {

                                    if (io.module.ID.IndexOf("DL30") >= 0 || io.module.ID.IndexOf("DL102") >= 0 || io.module.ID.IndexOf("DL103") >= 0 || io.module.ID.IndexOf("DL1050") >= 0 || io.module.ID.IndexOf("DLW1") >= 0)
                                    {
                                        // The two-digit year is returned as sent, e.g. 5 for "05",
                                        // with no century added.
                                        year = Convert.ToInt16(cmdR.Substring(3, 2));
                                        month = Convert.ToInt16(cmdR.Substring(5, 2));
                                        day = Convert.ToInt16(cmdR.Substring(7, 2));
                                        hour = Convert.ToInt16(cmdR.Substring(9, 2));
                                        minute = Convert.ToInt16(cmdR.Substring(11, 2));
                                        second = Convert.ToInt16(cmdR.Substring(13, 2));
                                    }
                                    else
                                    {
                                        // Four-digit-year layout: same offsets as the log start
                                        // and end time replies.
                                        year = Convert.ToInt16(cmdR.Substring(3, 4));
                                        month = Convert.ToInt16(cmdR.Substring(7, 2));
                                        day = Convert.ToInt16(cmdR.Substring(9, 2));
                                        hour = Convert.ToInt16(cmdR.Substring(11, 2));
                                        minute = Convert.ToInt16(cmdR.Substring(13, 2));
                                        second = Convert.ToInt16(cmdR.Substring(15, 2));
                                    }

                                    if (io.hasOfflineCmdList == true && io.module.remote8K == false)
                                    {
                                        iCmd = -1;
                                        cmdS = "LOG_RTC";
                                        cmdR = io.GetCmd(cmdS, ref iCmd);

                                        string Data = rec.Substring(3);
                                        // Caches "40RT" + the 12 or 14 digits + "21F", which is
                                        // the shape the offline branch cuts with Substring(4,
                                        // ...).
                                        cmdR = (@"40RT" + Data + @"21F");
                                        io.UpdateCmd(ref iCmd, cmdS, cmdR);
                                    }
                                    eReturn = 0;
                                }
                            }
                        }
                    }
                    break;
                case (int)Protocol.Modbus:
                case (int)Protocol.ModbusTCP:
                case (int)Protocol.ModbusUDP:
                    {
                        ushort address = 0x0360;
                        const ushort fun = 0x03;
                        ushort[] cmdData = new ushort[6];
                        string rec = string.Empty;

                        // RTC time
                        address = 0x0360;
                        // Six registers from 0x0360 hold year, month, day, hour, minute and
                        // second. The Modbus path applies no ID-based year handling.
                        eReturn = ModFun.modReadRegisters(io, ref p, fun, address, 6, cmdData);
                        if (eReturn == 0)
                        {
                            year = (short)cmdData[0];
                            month = (short)cmdData[1];
                            day = (short)cmdData[2];
                            hour = (short)cmdData[3];
                            minute = (short)cmdData[4];
                            second = (short)cmdData[5];

                            eReturn = (short)ReturnCode.None;

                            // Update CmdSet
                            if (io.hasFinishFirstUpdate == false)
                            {
                                p.needUpdateSetCmd = true;
                                CmdDebug setCmd = new CmdDebug("SET");
                                // Before the first full update, the clock just read is passed to
                                // SetDL30xRTC on a separate CmdDebug. The result is discarded.
                                SetDL30xRTC(io, ref setCmd, year, month, day, hour, minute, second);
                                p.needUpdateSetCmd = false;
                            }

                        }
                    }
                    break;
                default:
                    eReturn = (short)ReturnCode.NotSupport;
                    break;
            }
            return eReturn;
        }

        /// <summary>
        /// Sets the real-time clock. The ASCII form follows the same ID split as GetDL30xRTC; the
        /// Modbus form writes six registers from 0x0360.
        /// </summary>
        public static short SetDL30xRTC(CIO io, ref CmdDebug p, short year, short month, short day, short hour, short minute, short second)
        {
            short len_snd = 0;
            short len_rec = 0;
            short eReturn = 0;

            p.cmdType = CmdDebug.CMD_Set;
            p.cmdName = "LOG_RTC";

            switch (io.useProtocol)
            {
                case -1:
                case (int)Protocol.Ascii:
                    {
                        if (io.module.moduleType == (int)ModuleType.LANNOTRA_DL)
                        {
                            string cmd = string.Empty;
                            string rec = string.Empty;
                            if (io.module.moduleType == (int)ModuleType.LANNOTRA_DL)
                            {
                                if (io.module.ID.IndexOf("DL30") >= 0 || io.module.ID.IndexOf("DL102") >= 0 || io.module.ID.IndexOf("DL103") >= 0 || io.module.ID.IndexOf("DL1050") >= 0 || io.module.ID.IndexOf("DLW1") >= 0)
                                {
                                    // Short-year modules get year % 100, so a year ending in 05 is
                                    // sent as "05". The whole command is "@AART" followed by 12
                                    // digits.
                                    cmd = string.Format("@{0:X2}RT{1:D2}{2:00}{3:00}{4:00}{5:00}{6:00}", io.netAddress, year%100, month, day, hour, minute, second);
                                }
                                else
                                {
                                    // All other modules get a four-digit year, giving 14 digits
                                    // after "@AART".
                                    cmd = string.Format("@{0:X2}RT{1:D4}{2:00}{3:00}{4:00}{5:00}{6:00}", io.netAddress, year, month, day, hour, minute, second);
                                }
                            }
                            p.cmd = cmd;

                            if (io.hasOfflineCmdList == true && io.module.remote8K == false)
                            {
                                int iCmd = -1;
                                string Data = string.Empty;

                                // Substring(3) keeps "RT" and the digits for the command list.
                                Data = cmd.Substring(3);
                                string cmdS = "LOG_RTC";
                                io.SetCmd(ref iCmd, string.Format("{0:X2}", Convert.ToByte(cmd[0])), cmdS, Data, ref rec);
                                if (iCmd < 0)
                                {
                                    eReturn = (short)ReturnCode.CmdNotSupported;
                                }
                                else
                                {
                                    eReturn = 0;
                                }
                            }

                            if (io.isOffline == false)
                            {
                                // Online, doDCONCmd's result replaces the list-lookup code. The
                                // reply is then checked only for its leading '!'.
                                eReturn = io.doDCONCmd(p, ref len_snd, p.cmd, ref rec, ref len_rec);
                            }

                            if (eReturn == 0)
                            {
                                p.responseTime = len_rec;
                                p.rec = rec;
                                if (rec[0] != '!')
                                {
                                    eReturn = (short)ReturnCode.Invalid;
                                }
                                else
                                {
                                    eReturn = 0;
                                }
                            }
                        }
                    }
                    break;
                case (int)Protocol.Modbus:
                case (int)Protocol.ModbusTCP:
                case (int)Protocol.ModbusUDP:
                    {
                        const ushort address = 0x0360;
                        ushort[] cmdData = new ushort[6];
                        string rec = string.Empty;

                        // The full year value is written to the first register, whatever the
                        // module ID.
                        cmdData[0] = (ushort)year;
                        cmdData[1] = (ushort)month;
                        cmdData[2] = (ushort)day;
                        cmdData[3] = (ushort)hour;
                        cmdData[4] = (ushort)minute;
                        cmdData[5] = (ushort)second;

                        eReturn = ModFun.modWriteRegisters(io, ref p, address, 6, cmdData);

                        if (eReturn == 0)
                        {
                            eReturn = (short)ReturnCode.None;
                        }

                    }
                    break;
                default:
                    eReturn = (short)ReturnCode.NotSupport;
                    break;
            }
            return eReturn;
        }
        #endregion
        /// <summary>
        /// Sends ledStr to the module's LED display. Over ASCII the text is embedded in the
        /// command. Over Modbus it is converted to one 16-bit number and written either through the
        /// register found by ModbusTable.GetModbus or through a raw frame.
        /// </summary>
        public static short SetLEDData(CIO io, ref CmdDebug p, string ledStr)
        {
            short len_snd = 0;
            short len_rec = 0;
            short eReturn = 0;

            p.cmdType = CmdDebug.CMD_Set;
            p.cmdName = "LED_DATA";


            switch (io.useProtocol)
            {
                case -1:
                case (int)Protocol.Ascii:
                    {
                        if (io.module.moduleType == (int)ModuleType.LANNOTRA_DL)
                        {
                            string cmd = string.Empty;
                            string rec = string.Empty;
                            if (io.module.moduleType == (int)ModuleType.LANNOTRA_DL)
                            {
                                // Only an ID equal to "7011" uses the "Z" command letter; every
                                // other ID uses "9". Both commands start with '$', e.g. "$01Z" +
                                // ledStr.
                                if (io.module.ID == "7011")
                                {
                                    cmd = string.Format("${0:X2}Z{1}", io.netAddress, ledStr);
                                }
                                else
                                {
                                    cmd = string.Format("${0:X2}9{1}", io.netAddress, ledStr);
                                }
                            }
                            p.cmd = cmd;

                            if (io.isOffline == false)
                            {
                                eReturn = io.doDCONCmd(p, ref len_snd, cmd, ref rec, ref len_rec);
                            }
                            else
                            {
                                // Offline, the reply is simulated as "!01", so the '!' check below
                                // passes without contacting the device.
                                rec = "!01";
                                eReturn = 0;
                            }
                            if (eReturn == 0)
                            {
                                p.responseTime = len_rec;
                                p.rec = rec;
                                // On a non-'!' reply eReturn becomes Invalid. On success eReturn
                                // stays 0 from doDCONCmd.
                                if (rec[0] != '!')
                                {
                                    eReturn = (short)ReturnCode.Invalid;
                                }
                            }
                        }
                    }
                    break;
                case (int)Protocol.Modbus:
                case (int)Protocol.ModbusTCP:
                case (int)Protocol.ModbusUDP:
                    {
                        ushort fun = 0x06;
                        ushort address = 0x01EF;
                        string rec = string.Empty;

                        // The decimal point is removed by joining the first two parts, so "12.5"
                        // becomes "125". With more than one point only the first two parts remain:
                        // "1.2.3" gives "12".
                        string[] strTemp = ledStr.Split('.');
                        if (strTemp.Length > 1)
                        {
                            ledStr = strTemp[0] + strTemp[1];
                        }

                        // The text is parsed as a float using Var.provider and then truncated to
                        // ushort, so "125" becomes 125.
                        ushort ledValue = (ushort)Convert.ToSingle(ledStr, Var.provider);

                        // GetModbus may change fun and address through ref. When it reports false,
                        // the value is still sent as a hand-built frame after logging that the
                        // command is not supported.
                        if (ModbusTable.GetModbus(io, ref p, ref fun, ref address) == false)
                        {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");

                            // The frame is built as hex text with register 0x01EF written
                            // literally and the value split into high and low bytes. With
                            // netAddress 1, fun 6 and value 125 this gives "01 06 01 EF 00 7D".
                            p.cmd = string.Format("{0:X2} {1:X2} 01 EF {2:X2} {3:X2}", io.netAddress, fun, ledValue / 256, ledValue % 256);

                            byte[] aSnd = Protocol.ModbusStrToByte(p.cmd);
                            byte[] aRec = new byte[1024];

                            // The frame text is converted to bytes and sent. aRec provides 1024
                            // bytes for the answer.
                            eReturn = io.doModbusCmd(p, (short)aSnd.Length, aSnd, ref len_snd, aRec, ref len_rec);


                            if (eReturn == 0)
                            {
                                p.responseTime = len_rec;
                                // Both the success and failure branches record the response time
                                // and the reply bytes as text in p; only success resets eReturn to
                                // ReturnCode.None.
                                p.rec = Protocol.ModbusByteToStr(aRec, len_snd);
                                eReturn = (short)ReturnCode.None;
                            }
                            else
                            {
                                p.responseTime = len_rec;
                                p.rec = Protocol.ModbusByteToStr(aRec, len_snd);
                            }
              

                        }
                        else
                        {
                            // With a table entry found, ModFun.modWriteInt writes the value to the
                            // address GetModbus returned. The cast to short turns values above
                            // 32767 negative, e.g. 40000 becomes -25536.
                            eReturn = ModFun.modWriteInt(io, ref p, address, (short)ledValue);
                        }
                        
                    }
                    break;
                default:
                    eReturn = (short)ReturnCode.NotSupport;
                    break;
            }

            return eReturn;
        } 
    }
}
