/*
 * Implements the data logger configuration commands: sampling period, logging start and end time,
 * the real-time clock and LED data. Every method first records its command type and name in the
 * CmdDebug record, then branches on io.useProtocol. Values -1 and 0 take a DCON ASCII path, which
 * only module type 5 accepts. Values 1 to 3 use Modbus register reads and writes through ModFun,
 * and any other value returns IO_PROTOCOL_NOT_SUPPORT. On the DCON path, modules with an offline
 * command list read from or store into that list before any device I/O, and the readers write
 * successful replies back into it so offline use can replay them.
 */
using System;

namespace LANNOTRA
{
    public static partial class AIProtocol
    {
        #region DA command
        /// <summary>
        /// Reads the logger's sampling interval into hour, minute and second and returns an Error
        /// code. The ref outputs are only written once a reply passes the '!' check, so on any
        /// earlier failure they keep the caller's values.
        /// </summary>
        public static Int16 GetDLSamplePeriod(CIO io, ref CmdDebug p, ref Int16 hour, ref Int16 minute, ref Int16 second)
        {//  （Configuration Commands）
            //19.$AADLP(cr)(lf)    Read the sampling interval.
            Int16 wErrCode = 0, flen = 0;
            Int16 responseTime = 0;
            int findex = -1;
            string str, strName, strA, strB;

            // p.cmdType and p.cmdName are set before the protocol switch, so the CmdDebug record
            // names the command even when the protocol or module is rejected.
            p.cmdType = 10;//read
            p.cmdName = "LOG_SAMPLE_PERIOD";
            switch (io.useProtocol)
            {
                // Any protocol value other than -1 to 3 ends here and leaves the outputs
                // untouched.
                default: wErrCode = (Int16)Error.IO_PROTOCOL_NOT_SUPPORT; break;
                case -1:
                case 0:
                    // Cases -1 and 0 share the DCON ASCII path. Only module type 5 accepts it; any
                    // other type returns DAQ_NOT_SUPPORT_COMMAND before a command is built.
                    if (io.module.moduleType != 5) //data logger modules
                    {
                        wErrCode = (Int16)Error.DAQ_NOT_SUPPORT_COMMAND; break;
                    }
                    string recBuf, cmdBuf;
                    cmdBuf = recBuf = String.Empty;

                    // Example: netAddress 1 gives "@01DLP"; X2 pads the address to two upper-case
                    // hex digits.
                    if (io.module.moduleType == 5)
                        cmdBuf = String.Format("@{0:X2}DLP", io.netAddress);
                    p.cmd = cmdBuf;

                    findex = -1;
                    // When the module keeps an offline command list and is not a remote8K module,
                    // a reply is first synthesized from the stored LOG_SAMPLE_PERIOD entry. If the
                    // module is online, doDCONCmd below replaces it with the live reply.
                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        strName = "LOG_SAMPLE_PERIOD";
                        strB = io.GetCmd(strName, ref findex);
                        // A missing entry ends the command with NOT_REG, so an unregistered
                        // command is not sent to the device either.
                        if (strB == String.Empty || findex < 0)
                        {
                            wErrCode = (Int16)Error.NOT_REG; break; //function not support
                        }
                        // The stored entry has the layout "40DLP" + hhmmss + "21F", as written
                        // further down. The two characters before the last one, "21", parsed as
                        // hex give '!', which becomes the leading reply character.
                        str = Convert.ToChar(Convert.ToByte(strB.Substring((strB.Length - 3), 2), 16)).ToString();
                        // Skips the five-character "40DLP" prefix and keeps the six digits hhmmss,
                        // e.g. "40DLP01020321F" yields "010203".
                        strB = strB.Substring(5, 6);
                        // Rebuilds a reply in live format: '!', two hex address digits, then
                        // hhmmss, e.g. "!01010203". This lets the parsing below work the same
                        // offline and online.
                        recBuf = String.Format("{0}{1:X2}{2}", str, io.netAddress, strB);
                        wErrCode = (Int16)Error.NO_ERROR;
                    }

                    // Offline modules skip the device call and keep the synthesized reply and the
                    // error code set above.
                    if (!io.isOffline)
                    {
                        wErrCode = io.doDCONCmd(p, ref responseTime, p.cmd, ref recBuf, ref flen);
                    }
                    if (wErrCode == (Int16)Error.NO_ERROR)
                    {
                        // p.responseTime takes the value returned through the last ref argument of
                        // doDCONCmd, which in the readers is flen.
                        p.responseTime = flen;
                        p.rec = recBuf;
                        // Only the first character is checked here. A reply starting with anything
                        // other than '!' is DCON_FORMAT_ERROR, and the outputs stay unchanged.
                        if (recBuf[0] != '!')
                        {
                            wErrCode = (Int16)Error.DCON_FORMAT_ERROR;
                            break;
                        }
                        // Offsets 3, 5 and 7 skip '!' and the two address digits, so "!01010203"
                        // gives hour 1, minute 2, second 3. TryParse sets a field to 0 when its
                        // two characters are not a number, and its return value is ignored.
                        Int16.TryParse(recBuf.Substring(3, 2), out hour);
                        Int16.TryParse(recBuf.Substring(5, 2), out minute);
                        Int16.TryParse(recBuf.Substring(7, 2), out second);

                        // After a successful read, the cached entry is rewritten as "40DLP" +
                        // everything after the address + "21F", the layout the offline branch
                        // above slices. The description is refreshed in a readable form such as "1
                        // hour 2 minute 3 second".
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            findex = -1;
                            strName = "LOG_SAMPLE_PERIOD";
                            // GetCmd is called for its ref findex, which UpdateCmd then uses to
                            // locate the existing entry.
                            strB = io.GetCmd(strName, ref findex);
                            strB = recBuf.Substring(3);
                            strB = "40DLP" + strB + "21F";
                            strA = io.UpdateCmd(ref findex, strName, strB);
                            str = String.Format("{0} hour {1} minute {2} second", hour, minute, second);
                            io.UpdateDescr(ref io, strName, str);
                        }
                        wErrCode = (Int16)Error.NO_ERROR;

                    }
                    break;
                // Protocols 1 to 3 read the interval from registers starting at 877 through
                // ModFun.modReadRegisters. The values arrive in data[0], data[1] and data[2] as
                // hour, minute and second.
                case 1:
                case 2:
                case 3:
                    #region ksmodbus
                    ushort address = 877;  //Start Address = 877
                    ushort length = 3; //address's length
                    ushort[] data = new ushort[6]; //數值資料, 長度必須大於2
                    str = String.Empty;
                    address = 877;
                    wErrCode = ModFun.modReadRegisters(io, ref p, length, address, 3, data);
                    if (wErrCode == (Int16)Error.NO_ERROR)
                    {
                        // Each ushort register is cast to Int16, so a register value above 32767
                        // becomes negative.
                        hour = (Int16)data[0];
                        minute = (Int16)data[1];
                        second = (Int16)data[2];
                        str = String.Format("{0} hour {1} minute {2} second", hour, minute, second);
                        // The Modbus path also updates the description under p.cmdName, in the
                        // same text form the DCON path writes to the offline list.
                        io.UpdateDescr(ref io, p.cmdName, str);
                        wErrCode = (Int16)Error.NO_ERROR;
                    }
                    #endregion
                    break;
            }
            return wErrCode;
        }

        /// <summary>
        /// Writes the sampling interval. Nothing is read back; success depends on the write being
        /// acknowledged with a reply starting with '!' or, for Modbus, on modWriteRegisters.
        /// </summary>
        public static Int16 SetDLSamplePeriod(CIO io, ref CmdDebug p, Int16 hour, Int16 minute, Int16 second)
        {//  （Configuration Commands）
            //18.$AADLPhhmmss(cr) Set the sampling interval.  (5005/5017)
            Int16 wErrCode = 0, flen = 0;
            Int16 responseTime = 0;

            p.cmdType = 11;//write
            p.cmdName = "LOG_SAMPLE_PERIOD";
            switch (io.useProtocol)
            {
                default: wErrCode = (Int16)Error.IO_PROTOCOL_NOT_SUPPORT; break;
                case -1:
                case 0:
                    if (io.module.moduleType == 5) //data logger modules
                    {
                        string inputStr, recBuf;
                        inputStr = recBuf = String.Empty;

                        // Each field is formatted with "00", e.g. address 1 with 1h 2m 3s gives
                        // "@01DLP010203". Values above 99 widen their field and shift the digits
                        // after them.
                        if (io.module.moduleType == 5)
                            inputStr = String.Format("@{0:X2}DLP{1:00}{2:00}{3:00}", io.netAddress, hour, minute, second);
                        p.cmd = inputStr;
                        // With an offline command list, the command text is stored before any
                        // device I/O. cmdText drops "@" and the two address digits (giving
                        // "DLP010203"), and the hex of the first character, "40" for '@', is
                        // passed as the prefix.
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            int findex = -1;
                            string cmdText = String.Empty;
                            cmdText = inputStr.Substring(3);
                            string strName = "LOG_SAMPLE_PERIOD";
                            // recBuf is passed by ref, so whatever SetCmd leaves in it is what the
                            // '!' check below sees when the module is offline.
                            io.SetCmd(ref findex, String.Format("{0:X2}", Convert.ToByte(inputStr[0])), strName, cmdText, ref recBuf);
                            // A negative findex after SetCmd means the name is not registered, and
                            // the method returns NOT_REG without contacting the device.
                            if (findex < 0)
                            {
                                wErrCode = (Int16)Error.NOT_REG; break;
                            }
                            else wErrCode = (Int16)Error.NO_ERROR;
                        }

                        if (!io.isOffline)
                        {
                            // The writers pass responseTime as the last ref argument, and that
                            // value is copied to p.responseTime below.
                            wErrCode = io.doDCONCmd(p, ref flen, p.cmd, ref recBuf, ref responseTime);
                        }
                        if (wErrCode == (Int16)Error.NO_ERROR)
                        {
                            p.responseTime = responseTime;
                            p.rec = recBuf;
                            // A reply whose first character is not '!' is reported as
                            // DCON_FORMAT_ERROR; the rest of the reply is not examined.
                            if (recBuf[0] != '!') //錯誤
                            {
                                wErrCode = (Int16)Error.DCON_FORMAT_ERROR;
                                break;
                            }
                            wErrCode = (Int16)Error.NO_ERROR;
                        }
                    }
                    else wErrCode = (Int16)Error.DAQ_NOT_SUPPORT_COMMAND;
                    break;
                case 1:
                case 2:
                case 3:
                    #region ksmodbus
                    // The Modbus path writes hour, minute and second to three registers from 877,
                    // the same block the reader uses, through ModFun.modWriteRegisters with length
                    // 3.
                    ushort address = 877;  //Start Address = 877
                    ushort function = 16;   //function = 16
                    ushort length = 3; //address's length
                    ushort[] data = new ushort[6]; //數值資料
                    string str = String.Empty;
                    address = 877;
                    // Casting Int16 to ushort keeps the bit pattern, so -1 would be written as
                    // 65535.
                    data[0] = (ushort)hour;
                    data[1] = (ushort)minute;
                    data[2] = (ushort)second;
                    wErrCode = ModFun.modWriteRegisters(io, ref p, address, length, data);
                    if (wErrCode == (Int16)Error.NO_ERROR)
                    {
                        wErrCode = (Int16)Error.NO_ERROR;
                    }
                    #endregion
                    break;
            }
            return wErrCode;
        }

        /// <summary>
        /// Reads the date and time at which logging starts. The DCON reply must be exactly 17
        /// characters: '!', two address digits and YYYYMMDDhhmmss.
        /// </summary>
        public static Int16 GetDLStartLog(CIO io, ref CmdDebug p, ref Int16 year, ref Int16 month, ref Int16 day, ref Int16 hour, ref Int16 minute, ref Int16 second)
        {// （Show and Clear Logtic Command)
            //19.$AADLB(cr)(lf)    Read the start time of data logger
            Int16 wErrCode = 0, flen = 0;
            Int16 responseTime = 0;
            int findex = -1;
            string str, strName, strB;

            p.cmdType = 10;//read
            p.cmdName = "LOG_START_TIME";
            switch (io.useProtocol)
            {
                default: wErrCode = (Int16)Error.IO_PROTOCOL_NOT_SUPPORT; break;
                case -1:
                case 0:
                    if (io.module.moduleType != 5) //data logger modules
                    {
                        wErrCode = (Int16)Error.DAQ_NOT_SUPPORT_COMMAND; break;
                    }
                    string recBuf, cmdBuf, strA;
                    cmdBuf = recBuf = String.Empty;

                    // For address 1 this sends "@01DLB".
                    if (io.module.moduleType == 5)
                        cmdBuf = String.Format("@{0:X2}DLB", io.netAddress);
                    p.cmd = cmdBuf;

                    findex = -1;
                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        strName = "LOG_START_TIME";
                        strB = io.GetCmd(strName, ref findex);
                        if (strB == String.Empty || findex < 0)
                        {
                            wErrCode = (Int16)Error.NOT_REG; break; //function not support
                        }
                        // Uses the same cache layout as the sampling period, "40DLB" +
                        // YYYYMMDDhhmmss + "21F". Here too, "21" parsed as hex gives the '!' that
                        // starts the synthesized reply.
                        str = Convert.ToChar(Convert.ToByte(strB.Substring((strB.Length - 3), 2), 16)).ToString();
                        // Takes 14 digits after the five-character prefix, so the rebuilt reply is
                        // 3 + 14 = 17 characters and passes the length check below.
                        strB = strB.Substring(5, 14);
                        recBuf = String.Format("{0}{1:X2}{2}", str, io.netAddress, strB);
                        wErrCode = (Int16)Error.NO_ERROR;
                    }

                    if (!io.isOffline)
                    {
                        wErrCode = io.doDCONCmd(p, ref responseTime, p.cmd, ref recBuf, ref flen);
                    }
                    if (wErrCode == (Int16)Error.NO_ERROR)
                    {
                        p.responseTime = flen;
                        p.rec = recBuf;
                        // Checking the length as well as the '!' keeps every Substring below
                        // inside the reply.
                        if (recBuf[0] != '!' || recBuf.Length != 17)
                        {
                            wErrCode = (Int16)Error.DCON_FORMAT_ERROR;
                            break;
                        }
                        // Example: "!0120240115083000" gives year 2024, month 1, day 15, hour 8,
                        // minute 30, second 0. A non-numeric field becomes 0.
                        Int16.TryParse(recBuf.Substring(3, 4), out year);
                        Int16.TryParse(recBuf.Substring(7, 2), out month);
                        Int16.TryParse(recBuf.Substring(9, 2), out day);
                        Int16.TryParse(recBuf.Substring(11, 2), out hour);
                        Int16.TryParse(recBuf.Substring(13, 2), out minute);
                        Int16.TryParse(recBuf.Substring(15, 2), out second);

                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            findex = -1;
                            strName = "LOG_START_TIME";
                            strB = io.GetCmd(strName, ref findex);
                            strB = recBuf.Substring(3);
                            strB = "40DLB" + strB + "21F";
                            strA = io.UpdateCmd(ref findex, strName, strB);
                            // The description uses D4 and D2 padding, e.g. "2024/01/15 08:30:00".
                            str = String.Format("{0:D4}/{1:D2}/{2:D2} {3:D2}:{4:D2}:{5:D2}", year, month, day, hour, minute, second);
                            io.UpdateDescr(ref io, strName, str);
                        }
                        wErrCode = (Int16)Error.NO_ERROR;

                    }
                    break;
                case 1:
                case 2:
                case 3:
                    #region ksmodbus
                    // The Modbus block starts at register 880. Six values are read into data in
                    // year, month, day, hour, minute, second order, filling the whole six-element
                    // array.
                    ushort address = 880;  //Start Address = 880
                    ushort length = 3; //address's length
                    ushort[] data = new ushort[6]; //數值資料, 長度必須大於2
                    str = String.Empty;
                    address = 880;
                    wErrCode = ModFun.modReadRegisters(io, ref p, length, address, 6, data);
                    if (wErrCode == (Int16)Error.NO_ERROR)
                    {
                        year = (Int16)data[0];
                        month = (Int16)data[1];
                        day = (Int16)data[2];
                        hour = (Int16)data[3];
                        minute = (Int16)data[4];
                        second = (Int16)data[5];
                        str = String.Format("{0:D4}/{1:D2}/{2:D2} {3:D2}:{4:D2}:{5:D2}", year, month, day, hour, minute, second);
                        io.UpdateDescr(ref io, p.cmdName, str);
                        wErrCode = (Int16)Error.NO_ERROR;
                    }
                    #endregion
                    break;
            }
            return wErrCode;
        }

        public static Int16 SetDLStartLog(CIO io, ref CmdDebug p, Int16 year, Int16 month, Int16 day, Int16 hour, Int16 minute, Int16 second)
        {// （Show and Clear Logtic Command)
            //26.$AADLBYYYYMMDDhhmmss Set the start time of data logging (new version modules)
            Int16 wErrCode = 0, flen = 0;
            Int16 responseTime = 0;

            p.cmdType = 11;//write
            p.cmdName = "LOG_START_TIME";
            switch (io.useProtocol)
            {
                default: wErrCode = (Int16)Error.IO_PROTOCOL_NOT_SUPPORT; break;
                case -1:
                case 0:
                    if (io.module.moduleType == 5) //data logger modules
                    {
                        string inputStr, recBuf;
                        inputStr = recBuf = String.Empty;

                        // A year above 9999 or a field above 99 would widen its part of the
                        // command and shift everything after it.
                        if (io.module.moduleType == 5)
                            inputStr = String.Format("@{0:X2}DLB{1:0000}{2:00}{3:00}{4:00}{5:00}{6:00}", io.netAddress, year, month, day, hour, minute, second);
                        p.cmd = inputStr;
                        // The stored command text drops "@" and the address, e.g.
                        // "DLB20240115083000", with "40" from '@' as the prefix.
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            int findex = -1;
                            string cmdText = String.Empty;
                            cmdText = inputStr.Substring(3);
                            string strName = "LOG_START_TIME";
                            io.SetCmd(ref findex, String.Format("{0:X2}", Convert.ToByte(inputStr[0])), strName, cmdText, ref recBuf);
                            if (findex < 0)
                            {
                                wErrCode = (Int16)Error.NOT_REG; break;
                            }
                            else wErrCode = (Int16)Error.NO_ERROR;
                        }

                        if (!io.isOffline)
                        {
                            wErrCode = io.doDCONCmd(p, ref flen, p.cmd, ref recBuf, ref responseTime);
                        }
                        if (wErrCode == (Int16)Error.NO_ERROR)
                        {
                            p.responseTime = responseTime;
                            p.rec = recBuf;
                            if (recBuf[0] != '!') //錯誤
                            {
                                wErrCode = (Int16)Error.DCON_FORMAT_ERROR;
                                break;
                            }
                            wErrCode = (Int16)Error.NO_ERROR;
                        }
                    }
                    else wErrCode = (Int16)Error.DAQ_NOT_SUPPORT_COMMAND;
                    break;
                case 1:
                case 2:
                case 3:
                    #region ksmodbus
                    // Modbus writes the six fields with length 6 to registers 880 onward, the
                    // block GetDLStartLog reads.
                    ushort address = 880;  //Start Address = 880
                    ushort function = 16;   //function = 16
                    ushort length = 6; //address's length
                    ushort[] data = new ushort[6]; //數值資料
                    string str = String.Empty;
                    address = 880;
                    data[0] = (ushort)year;
                    data[1] = (ushort)month;
                    data[2] = (ushort)day;
                    data[3] = (ushort)hour;
                    data[4] = (ushort)minute;
                    data[5] = (ushort)second;
                    wErrCode = ModFun.modWriteRegisters(io, ref p, address, length, data);
                    if (wErrCode == (Int16)Error.NO_ERROR)
                    {
                        wErrCode = (Int16)Error.NO_ERROR;
                    }
                    #endregion
                    break;
            }
            return wErrCode;
        }

        /// <summary>
        /// Reads the logging end time. It mirrors GetDLStartLog but uses the DLE command, the
        /// LOG_END_TIME entry and registers from 886.
        /// </summary>
        public static Int16 GetDLEndLog(CIO io, ref CmdDebug p, ref Int16 year, ref Int16 month, ref Int16 day, ref Int16 hour, ref Int16 minute, ref Int16 second)
        {// （Show and Clear Logtic Command)
            //19.$AADLE(cr)(lf)    Read the end time of data logger
            Int16 wErrCode = 0, flen = 0;
            Int16 responseTime = 0;
            int findex = -1;
            string str, strName, strB;

            p.cmdType = 10;//read
            p.cmdName = "LOG_END_TIME";
            switch (io.useProtocol)
            {
                default: wErrCode = (Int16)Error.IO_PROTOCOL_NOT_SUPPORT; break;
                case -1:
                case 0:
                    if (io.module.moduleType != 5) //data logger modules
                    {
                        wErrCode = (Int16)Error.DAQ_NOT_SUPPORT_COMMAND; break;
                    }
                    string recBuf, cmdBuf, strA;
                    cmdBuf = recBuf = String.Empty;

                    if (io.module.moduleType == 5)
                        cmdBuf = String.Format("@{0:X2}DLE", io.netAddress);
                    p.cmd = cmdBuf;

                    findex = -1;
                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        strName = "LOG_END_TIME";
                        strB = io.GetCmd(strName, ref findex);
                        if (strB == String.Empty || findex < 0)
                        {
                            wErrCode = (Int16)Error.NOT_REG; break; //function not support
                        }
                        str = Convert.ToChar(Convert.ToByte(strB.Substring((strB.Length - 3), 2), 16)).ToString();
                        // Fourteen digits after "40DLE" rebuild a 17-character reply such as
                        // "!0120241231235959".
                        strB = strB.Substring(5, 14);
                        recBuf = String.Format("{0}{1:X2}{2}", str, io.netAddress, strB);
                        wErrCode = (Int16)Error.NO_ERROR;
                    }

                    if (!io.isOffline)
                    {
                        wErrCode = io.doDCONCmd(p, ref responseTime, p.cmd, ref recBuf, ref flen);
                    }
                    if (wErrCode == (Int16)Error.NO_ERROR)
                    {
                        p.responseTime = flen;
                        p.rec = recBuf;
                        // A 17-character reply is required before the six fields are cut out at
                        // offsets 3, 7, 9, 11, 13 and 15.
                        if (recBuf[0] != '!' || recBuf.Length != 17)
                        {
                            wErrCode = (Int16)Error.DCON_FORMAT_ERROR;
                            break;
                        }
                        Int16.TryParse(recBuf.Substring(3, 4), out year);
                        Int16.TryParse(recBuf.Substring(7, 2), out month);
                        Int16.TryParse(recBuf.Substring(9, 2), out day);
                        Int16.TryParse(recBuf.Substring(11, 2), out hour);
                        Int16.TryParse(recBuf.Substring(13, 2), out minute);
                        Int16.TryParse(recBuf.Substring(15, 2), out second);

                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            findex = -1;
                            strName = "LOG_END_TIME";
                            strB = io.GetCmd(strName, ref findex);
                            strB = recBuf.Substring(3);
                            // The cache entry is rewritten in the "40DLE" + digits + "21F" layout
                            // that the offline branch above reads back.
                            strB = "40DLE" + strB + "21F";
                            strA = io.UpdateCmd(ref findex, strName, strB);
                            str = String.Format("{0:D4}/{1:D2}/{2:D2} {3:D2}:{4:D2}:{5:D2}", year, month, day, hour, minute, second);
                            io.UpdateDescr(ref io, strName, str);
                        }
                        wErrCode = (Int16)Error.NO_ERROR;

                    }
                    break;
                case 1:
                case 2:
                case 3:
                    #region ksmodbus
                    // Start register 886 follows directly after the six registers from 880 used
                    // for the start time.
                    ushort address = 886;  //Start Address = 886
                    ushort length = 3; //address's length
                    ushort[] data = new ushort[6]; //數值資料, 長度必須大於2
                    str = String.Empty;
                    address = 886;
                    wErrCode = ModFun.modReadRegisters(io, ref p, length, address, 6, data);
                    if (wErrCode == (Int16)Error.NO_ERROR)
                    {
                        year = (Int16)data[0];
                        month = (Int16)data[1];
                        day = (Int16)data[2];
                        hour = (Int16)data[3];
                        minute = (Int16)data[4];
                        second = (Int16)data[5];
                        str = String.Format("{0:D4}/{1:D2}/{2:D2} {3:D2}:{4:D2}:{5:D2}", year, month, day, hour, minute, second);
                        io.UpdateDescr(ref io, p.cmdName, str);
                        wErrCode = (Int16)Error.NO_ERROR;
                    }
                    #endregion
                    break;
            }
            return wErrCode;
        }

        public static Int16 SetDLEndLog(CIO io, ref CmdDebug p, Int16 year, Int16 month, Int16 day, Int16 hour, Int16 minute, Int16 second)
        {// （Show and Clear Logtic Command)
            //26.$AADLEYYYYMMDDhhmmss Set the end time of data logging (new version modules)
            Int16 wErrCode = 0, flen = 0;
            Int16 responseTime = 0;

            p.cmdType = 11;//write
            p.cmdName = "LOG_END_TIME";
            switch (io.useProtocol)
            {
                default: wErrCode = (Int16)Error.IO_PROTOCOL_NOT_SUPPORT; break;
                case -1:
                case 0:
                    if (io.module.moduleType == 5) //data logger modules
                    {
                        string inputStr, recBuf;
                        inputStr = recBuf = String.Empty;

                        if (io.module.moduleType == 5)
                            inputStr = String.Format("@{0:X2}DLE{1:0000}{2:00}{3:00}{4:00}{5:00}{6:00}", io.netAddress, year, month, day, hour, minute, second);
                        p.cmd = inputStr;
                        // The offline list stores "DLE" + digits under LOG_END_TIME, with "40"
                        // from '@' as the prefix.
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            int findex = -1;
                            string cmdText = String.Empty;
                            cmdText = inputStr.Substring(3);
                            string strName = "LOG_END_TIME";
                            io.SetCmd(ref findex, String.Format("{0:X2}", Convert.ToByte(inputStr[0])), strName, cmdText, ref recBuf);
                            if (findex < 0)
                            {
                                wErrCode = (Int16)Error.NOT_REG; break;
                            }
                            else wErrCode = (Int16)Error.NO_ERROR;
                        }

                        if (!io.isOffline)
                        {
                            wErrCode = io.doDCONCmd(p, ref flen, p.cmd, ref recBuf, ref responseTime);
                        }
                        if (wErrCode == (Int16)Error.NO_ERROR)
                        {
                            p.responseTime = responseTime;
                            p.rec = recBuf;
                            if (recBuf[0] != '!') //錯誤
                            {
                                wErrCode = (Int16)Error.DCON_FORMAT_ERROR;
                                break;
                            }
                            wErrCode = (Int16)Error.NO_ERROR;
                        }
                    }
                    else wErrCode = (Int16)Error.DAQ_NOT_SUPPORT_COMMAND;
                    break;
                case 1:
                case 2:
                case 3:
                    #region ksmodbus
                    // Registers 886 onward receive year through second, in that order.
                    ushort address = 886;  //Start Address = 886
                    ushort function = 16;   //function = 16
                    ushort length = 6; //address's length
                    ushort[] data = new ushort[6]; //數值資料
                    string str = String.Empty;
                    address = 886;
                    data[0] = (ushort)year;
                    data[1] = (ushort)month;
                    data[2] = (ushort)day;
                    data[3] = (ushort)hour;
                    data[4] = (ushort)minute;
                    data[5] = (ushort)second;
                    wErrCode = ModFun.modWriteRegisters(io, ref p, address, length, data);
                    if (wErrCode == (Int16)Error.NO_ERROR)
                    {
                        wErrCode = (Int16)Error.NO_ERROR;
                    }
                    #endregion
                    break;
            }
            return wErrCode;
        }

        /// <summary>
        /// Reads the logger's real-time clock, whose reply layout depends on the module ID. IDs
        /// containing DL30, DL102, DL103 or DL1050 report a two-digit year; all others report a
        /// four-digit year.
        /// </summary>
        public static Int16 GetDL30xRTC(CIO io, ref CmdDebug p, ref Int16 year, ref Int16 month, ref Int16 day, ref Int16 hour, ref Int16 minute, ref Int16 second)
        {// （Show and Clear Logtic Command)
            //$AART(cr)(lf)    Read the real time clock of data logger
            Int16 wErrCode = 0, flen = 0;
            Int16 responseTime = 0;
            int findex = -1;
            string str, strName, strB;

            p.cmdType = -1;//read
            p.cmdName = "LOG_RTC";
            switch (io.useProtocol)
            {
                default: wErrCode = (Int16)Error.IO_PROTOCOL_NOT_SUPPORT; break;
                case -1:
                case 0:
                    if (io.module.moduleType != 5) //data logger modules
                    {
                        wErrCode = (Int16)Error.DAQ_NOT_SUPPORT_COMMAND; break;
                    }
                    string recBuf, cmdBuf, strA;
                    cmdBuf = recBuf = String.Empty;

                    // The RT command has two letters instead of three, so the offline cache entry
                    // begins with the four-character prefix "40RT" rather than five.
                    if (io.module.moduleType == 5)
                        cmdBuf = String.Format("@{0:X2}RT", io.netAddress);
                    p.cmd = cmdBuf;

                    findex = -1;
                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        strName = "LOG_RTC";
                        strB = io.GetCmd(strName, ref findex);
                        if (strB == String.Empty || findex < 0)
                        {
                            wErrCode = (Int16)Error.NOT_REG; break; //function not support
                        }
                        str = Convert.ToChar(Convert.ToByte(strB.Substring((strB.Length - 3), 2), 16)).ToString();
                        // IndexOf is a substring match, so any ID containing one of these texts,
                        // such as one beginning with "DL30", takes the two-digit-year path.
                        if (io.module.ID.IndexOf("DL30") >= 0 || io.module.ID.IndexOf("DL102") >= 0 || io.module.ID.IndexOf("DL103") >= 0 || io.module.ID.IndexOf("DL1050") >= 0)
                        {
                            // Twelve digits (YYMMDDhhmmss) after "40RT" give a 15-character
                            // rebuilt reply; the else branch takes 14 digits for a 17-character
                            // reply.
                            strB = strB.Substring(4, 12);
                        }
                        else
                        {
                            strB = strB.Substring(4, 14);
                        }
                        recBuf = String.Format("{0}{1:X2}{2}", str, io.netAddress, strB);
                        wErrCode = (Int16)Error.NO_ERROR;
                    }

                    if (!io.isOffline)
                    {
                        wErrCode = io.doDCONCmd(p, ref responseTime, p.cmd, ref recBuf, ref flen);
                    }
                    if (wErrCode == (Int16)Error.NO_ERROR)
                    {
                        p.responseTime = flen;
                        p.rec = recBuf;
                        if (recBuf[0] != '!')
                        {
                            wErrCode = (Int16)Error.DCON_FORMAT_ERROR;
                            break;
                        }
                        // The length rule follows the module's year width.
                        if (io.module.ID.IndexOf("DL30") >= 0 || io.module.ID.IndexOf("DL102") >= 0 || io.module.ID.IndexOf("DL103") >= 0 || io.module.ID.IndexOf("DL1050") >= 0)
                        {
                            // Example of the two-digit form: "!01240115083000" is 3 + 12 = 15
                            // characters. Any other length is DCON_FORMAT_ERROR.
                            if (recBuf.Length != 15)
                            {
                                wErrCode = (Int16)Error.DCON_FORMAT_ERROR;
                                break;
                            }
                        }
                        else if (recBuf.Length != 17)
                        {
                            wErrCode = (Int16)Error.DCON_FORMAT_ERROR;
                            break;
                        }
                        if (io.module.ID.IndexOf("DL30") >= 0 || io.module.ID.IndexOf("DL102") >= 0 || io.module.ID.IndexOf("DL103") >= 0 || io.module.ID.IndexOf("DL1050") >= 0)
                        {
                            // The year stays as its two digits, so "24" yields year 24, not 2024.
                            Int16.TryParse(recBuf.Substring(3, 2), out year);
                            Int16.TryParse(recBuf.Substring(5, 2), out month);
                            Int16.TryParse(recBuf.Substring(7, 2), out day);
                            Int16.TryParse(recBuf.Substring(9, 2), out hour);
                            Int16.TryParse(recBuf.Substring(11, 2), out minute);
                            Int16.TryParse(recBuf.Substring(13, 2), out second);
                            str = String.Format("{0:D2}/{1:D2}/{2:D2} {3:D2}:{4:D2}:{5:D2}", year, month, day, hour, minute, second);
                        }
                        else
                        {
                            // The four-digit layout matches the start and end time readers: the
                            // year at offset 3, then two-digit fields from offset 7.
                            Int16.TryParse(recBuf.Substring(3, 4), out year);
                            Int16.TryParse(recBuf.Substring(7, 2), out month);
                            Int16.TryParse(recBuf.Substring(9, 2), out day);
                            Int16.TryParse(recBuf.Substring(11, 2), out hour);
                            Int16.TryParse(recBuf.Substring(13, 2), out minute);
                            Int16.TryParse(recBuf.Substring(15, 2), out second);
                        }

                        // The cached entry is rewritten as "40RT" + reply digits + "21F", so the
                        // slice lengths in the offline branch match the module's year width.
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            findex = -1;
                            strName = "LOG_RTC";
                            strB = io.GetCmd(strName, ref findex);
                            strB = recBuf.Substring(3);
                            strB = "40RT" + strB + "21F";
                            strA = io.UpdateCmd(ref findex, strName, strB);
                        }
                        wErrCode = (Int16)Error.NO_ERROR;

                    }
                    break;
                case 1:
                case 2:
                case 3:
                    #region ksmodbus
                    // Modbus clock registers start at 864. Six values are read in year-to-second
                    // order and cast to Int16.
                    ushort address = 864;  //Start Address = 864
                    ushort length = 3; //address's length
                    ushort[] data = new ushort[6]; //數值資料, 長度必須大於2
                    str = String.Empty;
                    address = 864;
                    wErrCode = ModFun.modReadRegisters(io, ref p, length, address, 6, data);
                    if (wErrCode == (Int16)Error.NO_ERROR)
                    {
                        year = (Int16)data[0];
                        month = (Int16)data[1];
                        day = (Int16)data[2];
                        hour = (Int16)data[3];
                        minute = (Int16)data[4];
                        second = (Int16)data[5];
                        // In the Modbus branch the module ID only changes the year padding in str:
                        // D2 versus D4.
                        if (io.module.ID.IndexOf("DL30") >= 0 || io.module.ID.IndexOf("DL102") >= 0 || io.module.ID.IndexOf("DL103") >= 0 || io.module.ID.IndexOf("DL1050") >= 0)
                        {
                            str = String.Format("{0:D2}/{1:D2}/{2:D2} {3:D2}:{4:D2}:{5:D2}", year, month, day, hour, minute, second);
                        }
                        else
                        {
                            str = String.Format("{0:D4}/{1:D2}/{2:D2} {3:D2}:{4:D2}:{5:D2}", year, month, day, hour, minute, second);
                        }
                        wErrCode = (Int16)Error.NO_ERROR;
                    }
                    #endregion
                    break;
            }
            return wErrCode;
        }

        /// <summary>
        /// Sets the real-time clock. For the two-digit-year module IDs the year is sent modulo 100.
        /// </summary>
        public static Int16 SetDL30xRTC(CIO io, ref CmdDebug p, Int16 year, Int16 month, Int16 day, Int16 hour, Int16 minute, Int16 second)
        {// （Show and Clear Logtic Command)
            //$AARTYYMMDDhhmmss Set the real time clock of data logger
            Int16 wErrCode = 0, flen = 0;
            Int16 responseTime = 0;

            p.cmdType = 11;//write
            p.cmdName = "LOG_RTC";
            switch (io.useProtocol)
            {
                default: wErrCode = (Int16)Error.IO_PROTOCOL_NOT_SUPPORT; break;
                case -1:
                case 0:
                    if (io.module.moduleType == 5) //data logger modules
                    {
                        string inputStr, recBuf;
                        inputStr = recBuf = String.Empty;

                        if (io.module.moduleType == 5)
                        {
                            if (io.module.ID.IndexOf("DL30") >= 0 || io.module.ID.IndexOf("DL102") >= 0 || io.module.ID.IndexOf("DL103") >= 0 || io.module.ID.IndexOf("DL1050") >= 0)
                            {
                                // Example: 2024 % 100 = 24, so address 1 and 2024-01-15 08:30:00
                                // give "@01RT240115083000". Year 2005 gives "05".
                                inputStr = String.Format("@{0:X2}RT{1:D2}{2:00}{3:00}{4:00}{5:00}{6:00}", io.netAddress, year % 100, month, day, hour, minute, second);
                            }
                            else
                            {
                                // Other modules get the full year with D4, e.g.
                                // "@01RT20240115083000".
                                inputStr = String.Format("@{0:X2}RT{1:D4}{2:00}{3:00}{4:00}{5:00}{6:00}", io.netAddress, year, month, day, hour, minute, second);
                            }
                        }
                        p.cmd = inputStr;
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            int findex = -1;
                            string cmdText = String.Empty;
                            // The stored text drops "@" and the address, e.g. "RT240115083000",
                            // prefixed by "40" from '@'.
                            cmdText = inputStr.Substring(3);
                            string strName = "LOG_RTC";
                            io.SetCmd(ref findex, String.Format("{0:X2}", Convert.ToByte(inputStr[0])), strName, cmdText, ref recBuf);
                            if (findex < 0)
                            {
                                wErrCode = (Int16)Error.NOT_REG; break;
                            }
                            else wErrCode = (Int16)Error.NO_ERROR;
                        }

                        if (!io.isOffline)
                        {
                            wErrCode = io.doDCONCmd(p, ref flen, p.cmd, ref recBuf, ref responseTime);
                        }
                        if (wErrCode == (Int16)Error.NO_ERROR)
                        {
                            p.responseTime = responseTime;
                            p.rec = recBuf;
                            if (recBuf[0] != '!') //錯誤
                            {
                                wErrCode = (Int16)Error.DCON_FORMAT_ERROR;
                                break;
                            }
                            wErrCode = (Int16)Error.NO_ERROR;
                        }
                    }
                    else wErrCode = (Int16)Error.DAQ_NOT_SUPPORT_COMMAND;
                    break;
                case 1:
                case 2:
                case 3:
                    #region ksmodbus
                    ushort address = 864;  //Start Address = 864
                    ushort function = 16;   //function = 16
                    ushort length = 6; //address's length
                    ushort[] data = new ushort[6]; //數值資料
                    string str = String.Empty;
                    address = 864;
                    // The Modbus path writes the full year value to register 864 regardless of
                    // module ID; only the DCON command shortens it.
                    data[0] = (ushort)year;
                    data[1] = (ushort)month;
                    data[2] = (ushort)day;
                    data[3] = (ushort)hour;
                    data[4] = (ushort)minute;
                    data[5] = (ushort)second;
                    wErrCode = ModFun.modWriteRegisters(io, ref p, address, length, data);
                    if (wErrCode == (Int16)Error.NO_ERROR)
                    {
                        wErrCode = (Int16)Error.NO_ERROR;
                    }
                    #endregion
                    break;
            }
            return wErrCode;
        }

        /// <summary>
        /// Sends a string for display on the module's LED. DCON passes it as text, while Modbus
        /// turns it into one 16-bit register value.
        /// </summary>
        public static Int16 SetLEDData(CIO io, ref CmdDebug p, string ledStr)
        {//put LED data
            Int16 wErrCode;
            Int16 responseTime = 0, flen = 0;
            p.cmdType = 11;//write
            p.cmdName = "LED_DATA";
            switch (io.useProtocol)
            {
                default: wErrCode = (Int16)Error.IO_PROTOCOL_NOT_SUPPORT; break;
                case -1:
                case 0:
                    if (io.module.moduleType == 5) //data logger modules
                    {
                        string inputStr, recBuf;
                        inputStr = recBuf = String.Empty;

                        if (io.module.moduleType == 5)
                        {
                            // An ID of exactly "7011" uses the "Z" command letter; every other
                            // type-5 module uses "9", e.g. "$019" + ledStr for address 1. These
                            // commands start with '$' rather than '@'.
                            if(io.module.ID == "7011")
                                inputStr = String.Format("${0:X2}Z{1}", io.netAddress, ledStr);
                            else
                                inputStr = String.Format("${0:X2}9{1}", io.netAddress, ledStr);
                        }
                        p.cmd = inputStr;
                        // Offline, no command list is consulted: the reply is a fixed "!01" with
                        // NO_ERROR, so the DCON path succeeds whenever the module is offline.
                        if (io.isOffline)
                        {
                            recBuf = "!01"; wErrCode = (Int16)Error.NO_ERROR;
                        }
                        else
                            wErrCode = io.doDCONCmd(p, ref flen, inputStr, ref recBuf, ref responseTime);
                        if (wErrCode == (Int16)Error.NO_ERROR)
                        {
                            p.responseTime = responseTime;
                            p.rec = recBuf;
                            if (recBuf[0] != '!') //錯誤
                            {
                                wErrCode = (Int16)Error.DCON_FORMAT_ERROR;
                                break;
                            }
                        }
                    }
                    else wErrCode = (Int16)Error.DAQ_NOT_SUPPORT_COMMAND;
                    break;
                case 1:
                case 2:
                case 3:
                    //The start address of the LED data register is 495.
                    ushort length = 6;
                    // Address 495 and length 6 are starting values. GetModbusCmd receives both by
                    // ref, and a true result sends the value through modWriteInt at the address it
                    // leaves.
                    ushort address = 495;
                    string str = String.Empty;
                    string str1 = ledStr;
                    // A decimal point is removed by joining the first two pieces, so "12.34"
                    // becomes "1234". With more than one point, as in "1.2.3", only "12" remains.
                    string[] cc = str1.Split('.');
                    if (cc.Length > 1)
                        ledStr = cc[0] + cc[1];
                    // The text is parsed as a float with Var.provider and cast to ushort, which
                    // drops any fraction, e.g. "1234" gives 1234.
                    ushort data = (ushort)Convert.ToSingle(ledStr, Var.provider);
                    if (!ModbusTool.GetModbusCmd(io, ref p, -1, 1, ref length, ref address))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        // Builds a fallback frame: slave address, the value of length (06 while
                        // unchanged), register 01 EF (495 in hex), then the value's high and low
                        // bytes. For address 1 and value 1234 this is "01 06 01 EF 04 D2", the
                        // layout of a Modbus write-single-register request.
                        p.cmd = String.Format("{0:X2} {1:X2} 01 EF {2:X2} {3:X2}", io.netAddress, length, data / 256, data % 256);
                        // The hex text is converted to bytes and sent with a 1024-byte receive
                        // buffer; flen returns the number of reply bytes used to render p.rec.
                        byte[] mBuf = Protocol.ModbusStrToByte(p.cmd);
                        byte[] rBuf = new byte[1024];
                        wErrCode = io.doModbusCmd(p, (Int16)mBuf.Length, mBuf, ref flen, rBuf, ref responseTime);
                        // A zero result marks a well-formed reply and is reported as NO_ERROR. The
                        // content of the reply is not checked.
                        if (wErrCode == 0) //正確格式 (但可能指令內容不對)
                        {
                            p.responseTime = responseTime;
                            p.rec = Protocol.ModbusByteToStr(rBuf, flen);
                            wErrCode = (Int16)Error.NO_ERROR;
                        }
                        else
                        {
                            // On failure the error code from doModbusCmd is returned unchanged,
                            // but the timing and any bytes received are still recorded in p.
                            p.responseTime = responseTime;
                            p.rec = Protocol.ModbusByteToStr(rBuf, flen);
                        }
                    }
                    else
                    {
                        // When the command is registered, the value goes through
                        // ModFun.modWriteInt cast to Int16, so values above 32767 are passed as
                        // negative numbers.
                        wErrCode = ModFun.modWriteInt(io, ref p, address, (Int16)data);
                    }
                    break;
            }
            return wErrCode;
        }

        #endregion
    }
}
