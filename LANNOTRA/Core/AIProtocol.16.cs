/*
 * Exchanges data-logger settings (log overwrite, sample period, log start and end times, clock)
 * and a display value with a module, as ASCII DCON text or as Modbus registers. Each Get and Set
 * pair shares one command-list name in CIO. Set stores its outgoing command through SetCmd. A
 * successful Get rewrites the stored entry as "40", the command, the reply data and "21F", so a
 * later offline Get can rebuild the reply without the module. On the Modbus path, a successful
 * read made while io.hasFinishFirstUpdate is false calls the matching Set, so a read can also
 * cause a register write.
 */
using System;

namespace LANNOTRA
{
    /// <summary>
    /// Reads and writes data-logger settings and a display LED value. Each call fills the CmdDebug
    /// record with a command name, type, sent command, reply and response time, then returns 0 on
    /// success or an error code. io.useProtocol picks the path: 0 and -1 send ASCII DCON commands,
    /// 1 to 3 use Modbus registers, and any other value returns 13.
    /// </summary>
    public static class AIProtocol
    {
        #region DL Card Format
        public static short SetDLOverwrite(CIO io, ref CmdDebug p, short overwrite)
        {
            short retVal = 0;
            // Only doDCONCmd sets responseTime. Offline it stays 0, and that 0 is what ends up in
            // p.responseTime.
            short responseTime = 0;
            short ret = 0;

            // cmdType and cmdName are set before the protocol switch, so even the result 13 leaves
            // p labelled with this command.
            p.cmdType = Variable.enumCommand.SET;
            p.cmdName = "LOG_OVERWRITE";


            // Protocol values 0 and -1 share the DCON branch, and 1, 2 and 3 share the Modbus
            // branch.
            switch (io.useProtocol)
            {
                case 0:
                case -1:
                    // When the module type is not DCON, this block is skipped, ret keeps its
                    // starting value of 0, and nothing is sent or recorded in p.cmd.
                    if (io.module.moduleType == Variable.enumType.DCON)
                    {
                        string strTx, strRx;
                        strTx = strRx = string.Empty;
                        if (io.module.moduleType == Variable.enumType.DCON)
                            strTx = string.Format("@{0:X2}DLO{1:X}", io.netAddress, overwrite);                        
                                                
                        // p.cmd holds the full text, including '@' and the address, and doDCONCmd
                        // sends it below. The stored list form is cut from strTx separately.
                        p.cmd = strTx;

                        // Every DCON branch in this class uses the same guard: the command list is
                        // used only when io.hasOfflineCmdList is set and the module is not
                        // remote8K.
                        if (io.hasOfflineCmdList && io.module.remote8K == false)//指令集檔
                        {
                            int cmdIndex = -1;
                            string strParameter = string.Empty;                            
                            // Removes '@' and the two-digit address, keeping "DLO" and the value.
                            strParameter = strTx.Substring(3);
                            string strCmdName = "LOG_OVERWRITE";
                            // strRx is passed by ref. Offline, this call is the only thing before
                            // the '!' check that can give strRx a value.
                            io.SetCmd(ref cmdIndex, string.Format("{0:X2}", Convert.ToByte(strTx[0])), strCmdName, strParameter, ref strRx);
                            // cmdIndex went in as -1, so a negative value after SetCmd is read as
                            // "no entry was set".
                            if (cmdIndex < 0) ret = Variable.DEF_ERR_NO_SET_CMD; else ret = 0;
                        }

                        // The live exchange runs even when the command-list step failed, and its
                        // status then decides the result.
                        if (io.isOffline == false)
                        {
                            ret = io.doDCONCmd(p, ref retVal, p.cmd, ref strRx, ref responseTime);                            
                        }
                        // A non-zero ret here, from the list step or from doDCONCmd, skips the
                        // reply check and leaves p.responseTime and p.rec unchanged.
                        if (ret == 0)
                        {
                            p.responseTime = responseTime;

                            // p.rec keeps the raw reply even when the check below rejects it, so
                            // the debug record always shows what came back.
                            p.rec = strRx;

                            // An empty reply is rejected here. In offline mode it is built only
                            // from the stored command list, so if the list is not in use, nothing
                            // fills strRx.
                            if (string.IsNullOrEmpty(strRx) || strRx[0] != '!')
                            {
                                // The failing reply text stays in p.rec. Only the return code
                                // marks it invalid.
                                ret = Variable.DEF_ERR_RETURN_DATA_INVALID;
                            }
                            else
                            {                                                                   
                                ret = 0;
                            }
                        }
                        else
                        {
                        }                    
                    }

                    break;
                case 1:
                case 2://DL-103,1051
                case 3://DL-102,R-7000
                    // The overwrite flag has its own offset, DEF_DL103_SOFTWARE_WP. The period,
                    // start, end and clock use other DEF_DL103_SOFTWARE_WP_ offsets.
                    ushort wAddrOffset = Variable.DEF_DL103_SOFTWARE_WP;
                    ushort modbusFourCommand = (ushort)Variable.enumModbus.ftWriteRegisters;
                    ushort[] intValueData = new ushort[6];
                    string strMsg;
                    strMsg = string.Empty;
                    // The short is cast to ushort without a range check, so -1 becomes the
                    // register value 65535.
                    intValueData[0] = (ushort)overwrite;
                    // Writes one register at the software write-protect offset. Only
                    // intValueData[0] is sent.
                    ret = ModFun.modWriteRegisters(io, ref p, wAddrOffset, 1, intValueData);
                    if (ret == 0)
                    {
                        ret = (short)0;
                    }
                    break;
                default:
                    // 13 is the result for an io.useProtocol value that no case handles.
                    ret = 13;

                    break;
            }


            // The result is 0, DEF_ERR_NO_SET_CMD, a status from doDCONCmd or modWriteRegisters,
            // DEF_ERR_RETURN_DATA_INVALID, or 13.
            return ret;
        }


        /// <summary>
        /// Reads the logging period as hours, minutes and seconds. When the offline command list is
        /// in use, a successful read also updates the stored command and its description.
        /// </summary>
        public static short GetDLSamplePeriod(CIO io, ref CmdDebug p, ref short hour, ref short minute, ref short second)
        {
            short retVal = 0;
            short responseTime = 0;
            short ret = 0;
            // cmdIndex is set to -1 before each GetCmd lookup. A negative value after the call is
            // treated as "not found".
            int cmdIndex = -1;
            string strSetCmd = string.Empty;
            string nowStatus = string.Empty;
            string fStr_CmdName = string.Empty;
            // The matching Set method stores under the same name, "LOG_SAMPLE_PERIOD", so a Set
            // and a Get work on one list entry.
            p.cmdType = Variable.enumCommand.GET;
            p.cmdName = "LOG_SAMPLE_PERIOD";

            switch (io.useProtocol)
            {
                case 0:
                case -1:
                    if (io.module.moduleType == Variable.enumType.DCON)
                    {
                        string strTx, strRx, fStr_ResonseAsk, fStr_ReponseName, fStr_ReponseParameter;
                        strTx = strRx = fStr_ResonseAsk = fStr_ReponseName = fStr_ReponseParameter = string.Empty;
                       
                        if (io.module.moduleType == Variable.enumType.DCON)                        
                            strTx = string.Format("@{0:X2}DLP", io.netAddress);

                        // p.cmd is filled in offline mode too, so the debug record shows the
                        // command that would have gone out.
                        p.cmd = strTx;
                        cmdIndex = -1;


                        if (io.hasOfflineCmdList && io.module.remote8K == false)
                        {
                            fStr_CmdName = "LOG_SAMPLE_PERIOD";
                            // GetCmd returns the stored entry text. An empty string or a negative
                            // index leaves DEF_ERR_NO_SET_CMD as the result, unless an online
                            // exchange follows.
                            nowStatus = io.GetCmd(fStr_CmdName, ref cmdIndex);
                            if (nowStatus == string.Empty || cmdIndex < 0) ret = Variable.DEF_ERR_NO_SET_CMD;
                            else
                            {

                                // The stored entry ends with two hex digits and one more
                                // character. This takes the two digits at Length-3 and turns them
                                // into the reply's first character, so "...21F" gives 0x21, which
                                // is '!'. This matches the "21F" suffix written back further down.
                                fStr_ResonseAsk = Convert.ToChar(Convert.ToByte(nowStatus.Substring(nowStatus.Length - 3, 2), 16)).ToString();
                                // Skips the five-character prefix "40DLP" that the update below
                                // writes. The next six characters are hhmmss.
                                fStr_ReponseParameter = nowStatus.Substring(5, 6);
                                // Rebuilds the reply the module would send: the first character,
                                // the address as two hex digits, then the data. The data therefore
                                // always starts at index 3, the same as in a live reply.
                                strRx = string.Format("{0}{1:X2}{2}", fStr_ResonseAsk, io.netAddress, fStr_ReponseParameter);
                                ret = 0;
                            }
                        }

                        // When online, the live reply replaces both strRx and ret. Any error from
                        // the command-list lookup above is overwritten. Offline, that lookup
                        // result stands.
                        if (io.isOffline == false)
                        {
                            ret = io.doDCONCmd(p, ref retVal, p.cmd, ref strRx, ref responseTime);                            
                        }
                        // On any failure the ref arguments hour, minute and second are never
                        // assigned, so the caller keeps the values it passed in.
                        if (ret == 0)
                        {
                            // This is 0 offline, since the stored reply took no time.
                            p.responseTime = responseTime;

                            p.rec = strRx;

                            // Only the leading '!' is checked. The parsing below needs at least
                            // nine characters and throws on a shorter reply.
                            if (string.IsNullOrEmpty(strRx) || strRx[0] != '!')
                            {
                                ret = Variable.DEF_ERR_RETURN_DATA_INVALID;
                            }
                            else
                            {
                                // The reply is laid out as '!', two address digits, then hhmmss.
                                // For example, "!01001500" gives 0 h, 15 min, 0 s. Convert.ToInt16
                                // throws if these positions are not digits.
                                hour = Convert.ToInt16(strRx.Substring(3, 2));
                                minute = Convert.ToInt16(strRx.Substring(5, 2));
                                second = Convert.ToInt16(strRx.Substring(7, 2));
                                
                                // The entry is rewritten only after all three fields have parsed,
                                // so a reply that fails Convert.ToInt16 never reaches the stored
                                // list.
                                if (io.hasOfflineCmdList && io.module.remote8K == false)
                                {
                                    cmdIndex = -1;
                                    fStr_CmdName = "LOG_SAMPLE_PERIOD";
                                    // The lookup is repeated to get a current cmdIndex for
                                    // UpdateCmd. The text it returns is replaced on the next
                                    // lines.
                                    nowStatus = io.GetCmd(fStr_CmdName, ref cmdIndex);
                                    // Everything after '!' and the two address digits is kept. An
                                    // offline rebuild then adds the current io.netAddress, not the
                                    // address that answered.
                                    fStr_ReponseParameter = strRx.Substring(3);
                                    // Saves the reply in the same stored form that the read path
                                    // above parses. "40" is '@' as hex, "DLP" is the command, the
                                    // data follows, then "21F". Changing this layout means
                                    // changing the Substring offsets above to match.
                                    nowStatus = "40DLP" + fStr_ReponseParameter + "21F";                                    
                                    strSetCmd = io.UpdateCmd(ref cmdIndex, fStr_CmdName, nowStatus);
                                    // The description is the readable form shown beside the entry.
                                    // The reply "!01001500" gives "0 hour 15 minute 0 second".
                                    fStr_ReponseName = string.Format("{0} hour {1} minute {2} second", hour, minute, second);
                                    // The description is stored under the same command name as the
                                    // entry that UpdateCmd just changed.
                                    io.UpdateDescr(ref io, fStr_CmdName, fStr_ReponseName);
                                }

                                ret = 0;
                            }
                        }
                        else
                        {
                        }
                    }
                    break;
                case 1:
                case 2://DL-103,1051
                case 3://DL-102,R-7000
                    // The sample period is three registers from
                    // DEF_DL103_SOFTWARE_WP_LOG_SAMPLE_PERIOD. The Set method writes to this same
                    // offset.
                    ushort wAddrOffset = Variable.DEF_DL103_SOFTWARE_WP_LOG_SAMPLE_PERIOD;
                    ushort wLen = Variable.DEF_DL103_SOFTWARE_DCON_LEN;
                    // rBuf has room for six values, but only the first three are filled by this
                    // read.
                    ushort[] rBuf = new ushort[6];
                    string strMsg = string.Empty;

                    wAddrOffset = Variable.DEF_DL103_SOFTWARE_WP_LOG_SAMPLE_PERIOD;                    

                    // The argument order differs from modWriteRegisters: wLen comes before the
                    // offset, and then comes the count 3.
                    ret = ModFun.modReadRegisters(io, ref p, wLen, wAddrOffset, 3, rBuf);
                    if (ret == 0)
                    {
                        // Each register is cast from ushort to short, so a value above 32767 comes
                        // out negative.
                        hour = (short)rBuf[0];
                        minute = (short)rBuf[1];
                        second = (short)rBuf[2];
                        string fStr_ReponseName = string.Format("{0} hour {1} minute {2} second", hour, minute, second);
                        // This branch calls no UpdateCmd. It sets only the description, keyed by
                        // p.cmdName.
                        io.UpdateDescr(ref io, p.cmdName, fStr_ReponseName);
                        ret = 0;

                        // The first time a Modbus read succeeds, the values read are passed
                        // straight to the matching Set call, so the stored command matches the
                        // module. needUpdateSetCmd is raised only for the length of that call.
                        if (io.hasFinishFirstUpdate == false)
                        {
                            // p1 is a new record, so the write's command and reply land there. p
                            // still describes this read when it goes back to the caller.
                            CmdDebug p1 = new CmdDebug(CmdDebug.SET);
                            p1.needUpdateSetCmd = true;//write at very first time
                            // The return value of SetDLSamplePeriod is not kept, so a failed write
                            // leaves this method's result at 0.
                            SetDLSamplePeriod(io, ref p1, hour, minute, second);
                            p1.needUpdateSetCmd = false;//write at very first time
                        }
                    }
                    break;
                default:
                    // This is the same code 13 that every method here returns for an unhandled
                    // protocol value.
                    ret = 13;
                    break;
            }
            return ret;
        }

        /// <summary>
        /// Writes the logging period. When the command list is in use, the command is also stored
        /// there.
        /// </summary>
        public static short SetDLSamplePeriod(CIO io, ref CmdDebug p, short hour, short minute, short second)
        {
            short retVal = 0;
            short responseTime = 0;
            short ret = 0;

            p.cmdType = Variable.enumCommand.SET;
            p.cmdName = "LOG_SAMPLE_PERIOD";

            switch (io.useProtocol)
            {
                case 0:
                case -1:
                    if (io.module.moduleType == Variable.enumType.DCON)
                    {
                        string strTx, strRx;
                        strTx = strRx = string.Empty;
                        // Each field is formatted with at least two digits, so 0 h 15 min 0 s at
                        // address 1 gives "@01DLP001500". A value of 100 or more widens its field
                        // and shifts the fields after it.
                        if (io.module.moduleType == Variable.enumType.DCON)
                            strTx = string.Format("@{0:X2}DLP{1:00}{2:00}{3:00}", io.netAddress, hour, minute, second);

                        // The same text is sent by doDCONCmd and cut for the stored parameter
                        // below.
                        p.cmd = strTx;

                        if (io.hasOfflineCmdList && io.module.remote8K == false)//指令集檔
                        {
                            // SetCmd fills cmdIndex by ref. The -1 start value is what makes a
                            // missed entry show up as negative.
                            int cmdIndex = -1;
                            string strParameter = string.Empty;
                            
                            // Removes '@' and the two-digit address, keeping "DLP" and the data as
                            // the stored parameter.
                            strParameter = strTx.Substring(3);
                            string strCmdName = "LOG_SAMPLE_PERIOD";
                            // The first character is stored as two hex digits: '@' becomes "40".
                            // The read path parses this back with the same prefix length.
                            io.SetCmd(ref cmdIndex, string.Format("{0:X2}", Convert.ToByte(strTx[0])), strCmdName, strParameter, ref strRx);
                            // Fails with DEF_ERR_NO_SET_CMD only when no list entry was found.
                            // When online, doDCONCmd below overwrites this code.
                            if (cmdIndex < 0) ret = Variable.DEF_ERR_NO_SET_CMD; else ret = 0;

                        }
                        // Online, the module exchange runs whatever the list step returned, and
                        // its status replaces that result.
                        if (io.isOffline == false)
                        {
                            ret = io.doDCONCmd(p, ref retVal, p.cmd, ref strRx, ref responseTime);                            
                        }
                        // On failure p.rec and p.responseTime are left as they were, so they may
                        // still hold an earlier exchange's values.
                        if (ret == 0)
                        {
                            p.responseTime = responseTime;

                            p.rec = strRx;

                            // A Set reply is not parsed. A leading '!' is all it needs to count as
                            // success.
                            if (string.IsNullOrEmpty(strRx) || strRx[0] != '!')
                            {
                                ret = Variable.DEF_ERR_RETURN_DATA_INVALID;
                            }
                            else
                            {                                                                
                                ret = 0;
                            }
                        }
                        else
                        {
                        }
                    }
                    break;
                case 1:
                case 2://DL-103,1051
                case 3://DL-102,R-7000
                    // This is the offset GetDLSamplePeriod reads from, so a read after this write
                    // returns these three registers.
                    ushort wAddrOffset = Variable.DEF_DL103_SOFTWARE_WP_LOG_SAMPLE_PERIOD;
                    ushort modbusFourCommand = (ushort)Variable.enumModbus.ftWriteRegisters;
                    ushort[] intValueData = new ushort[6];
                    string strMsg = string.Empty;
                    wAddrOffset = Variable.DEF_DL103_SOFTWARE_WP_LOG_SAMPLE_PERIOD;                    
                    // A negative short becomes its two's-complement register value, for example -1
                    // becomes 65535.
                    intValueData[0] = (ushort)hour;
                    intValueData[1] = (ushort)minute;
                    intValueData[2] = (ushort)second;
                    // Writes three consecutive registers, in the order hour, minute, second. The
                    // array has room for six but only the first three are sent.
                    ret = ModFun.modWriteRegisters(io, ref p, wAddrOffset, 3, intValueData);
                    if (ret == 0)
                    {
                        ret = (short)0;
                    }
                    break;
                default:
                    ret = 13;
                    break;
            }
            // The result is 0 on success. Otherwise it is the first failing status from the list
            // step, doDCONCmd or modWriteRegisters, or 13.
            return ret;
        }

        /// <summary>
        /// Reads the log start time as year, month, day, hour, minute and second.
        /// </summary>
        public static short GetDLStartLog(CIO io, ref CmdDebug p, ref short year, ref short month, ref short day, ref short hour, ref short minute, ref short second)
        {
            short retVal = 0;
            short responseTime = 0;
            short ret = 0;
            int cmdIndex = -1;
            string strSetCmd = string.Empty;
            string nowStatus = string.Empty;
            string fStr_CmdName = string.Empty;
            p.cmdType = Variable.enumCommand.GET;
            // This entry name is shared with SetDLStartLog, which stores the "DLB" command with
            // its 14 digits under it.
            p.cmdName = "LOG_START_TIME";

            switch (io.useProtocol)
            {
                case 0:
                case -1:
                    if (io.module.moduleType == Variable.enumType.DCON)
                    {
                        string strTx, strRx, fStr_ResonseAsk, fStr_ReponseName, fStr_ReponseParameter;
                        strTx = strRx = fStr_ResonseAsk = fStr_ReponseName = fStr_ReponseParameter = string.Empty;

                        // "DLB" with no data asks for the start time. SetDLStartLog sends "DLB"
                        // followed by the time digits.
                        if (io.module.moduleType == Variable.enumType.DCON)
                            strTx = string.Format("@{0:X2}DLB", io.netAddress);

                        p.cmd = strTx;
                        cmdIndex = -1;

                        if (io.hasOfflineCmdList && io.module.remote8K == false)//指令集檔
                        {
                            fStr_CmdName = "LOG_START_TIME";
                            // A missing entry, shown by empty text or a negative index, leaves
                            // DEF_ERR_NO_SET_CMD unless the module is online.
                            nowStatus = io.GetCmd(fStr_CmdName, ref cmdIndex);
                            if (nowStatus == string.Empty || cmdIndex < 0) ret = Variable.DEF_ERR_NO_SET_CMD;
                            else
                            {

                                // The reply's first character is rebuilt from the two hex digits
                                // just before the entry's last character, the same way as for the
                                // sample period.
                                fStr_ResonseAsk = Convert.ToChar(Convert.ToByte(nowStatus.Substring(nowStatus.Length - 3, 2), 16)).ToString();
                                // Skips "40DLB" (five characters). The next 14 characters are
                                // yyyyMMddhhmmss.
                                fStr_ReponseParameter = nowStatus.Substring(5, 14);
                                // The rebuilt reply is 1 + 2 + 14 = 17 characters, so a
                                // well-formed entry passes the exact-length check below.
                                strRx = string.Format("{0}{1:X2}{2}", fStr_ResonseAsk, io.netAddress, fStr_ReponseParameter);
                                ret = 0;
                            }
                        }

                        if (io.isOffline == false)
                        {
                            ret = io.doDCONCmd(p, ref retVal, p.cmd, ref strRx, ref responseTime);                            
                        }
                        // When ret is non-zero, none of the six ref outputs is assigned, and the
                        // caller keeps its own values.
                        if (ret == 0)
                        {
                            p.responseTime = responseTime;

                            // The raw reply is recorded before the length test, so a rejected
                            // reply of the wrong size is still visible in p.rec.
                            p.rec = strRx;

                            // A start-time reply must be exactly 17 characters: '!', two address
                            // digits, then yyyyMMddhhmmss (3 + 14). Any other length is rejected
                            // before the fixed-offset parsing.
                            if (string.IsNullOrEmpty(strRx) || strRx[0] != '!' || strRx.Length != 17)
                            {
                                ret = Variable.DEF_ERR_RETURN_DATA_INVALID;
                            }
                            else
                            {
                                // The year takes four digits at index 3. The other fields take two
                                // digits each, from index 7 up to index 15.
                                year = Convert.ToInt16(strRx.Substring(3, 4));
                                month = Convert.ToInt16(strRx.Substring(7, 2));
                                day = Convert.ToInt16(strRx.Substring(9, 2));
                                hour = Convert.ToInt16(strRx.Substring(11, 2));
                                minute = Convert.ToInt16(strRx.Substring(13, 2));
                                second = Convert.ToInt16(strRx.Substring(15, 2));

                                // The stored entry is rewritten only after all six fields have
                                // parsed.
                                if (io.hasOfflineCmdList && io.module.remote8K == false)
                                {
                                    cmdIndex = -1;
                                    fStr_CmdName = "LOG_START_TIME";
                                    nowStatus = io.GetCmd(fStr_CmdName, ref cmdIndex);
                                    // The length was checked to be 17, so this keeps exactly the
                                    // 14 time digits.
                                    fStr_ReponseParameter = strRx.Substring(3);
                                    // Uses the same stored layout as the other commands, '@' as
                                    // "40", then the command, the data and "21F", so the read path
                                    // can rebuild the reply.
                                    nowStatus = "40DLB" + fStr_ReponseParameter + "21F";
                                    // UpdateCmd gets the index from the lookup just above and the
                                    // rebuilt entry text.
                                    strSetCmd = io.UpdateCmd(ref cmdIndex, fStr_CmdName, nowStatus);
                                    // Each field is zero-padded for display, so year 5 shows as
                                    // 0005 and month 3 as 03.
                                    fStr_ReponseName = string.Format("{0:D4}/{1:D2}/{2:D2} {3:D2}:{4:D2}:{5:D2}", year, month, day, hour, minute, second);
                                    io.UpdateDescr(ref io, fStr_CmdName, fStr_ReponseName);
                                }

                                ret = 0;
                            }
                        }
                        else
                        {
                        }
                    }
                    break;
                case 1:
                case 2://DL-103,1051
                case 3://DL-102,R-7000
                    // The start time is six registers from DEF_DL103_SOFTWARE_WP_LOG_START.
                    // SetDLStartLog writes to this same offset.
                    ushort wAddrOffset = Variable.DEF_DL103_SOFTWARE_WP_LOG_START;
                    ushort wLen = Variable.DEF_DL103_SOFTWARE_DCON_LEN;
                    ushort[] rBuf = new ushort[6];
                    string strMsg = string.Empty;

                    // Reads six registers, in the order year, month, day, hour, minute, second.
                    ret = ModFun.modReadRegisters(io, ref p, wLen, wAddrOffset, 6, rBuf);
                    if (ret == 0)
                    {
                        // Each ushort register is cast to short, so values above 32767 turn
                        // negative.
                        year = (short)rBuf[0];
                        month = (short)rBuf[1];
                        day = (short)rBuf[2];
                        hour = (short)rBuf[3];
                        minute = (short)rBuf[4];
                        second = (short)rBuf[5];
                        string fStr_ReponseName = string.Format("{0:D4}/{1:D2}/{2:D2} {3:D2}:{4:D2}:{5:D2}", year, month, day, hour, minute, second);
                        // As with the sample period, the Modbus read updates only the description
                        // and calls no UpdateCmd.
                        io.UpdateDescr(ref io, p.cmdName, fStr_ReponseName);
                        ret = 0;

                        // On the first read, the six values read are handed to SetDLStartLog, and
                        // the write goes through the new record p1.
                        if (io.hasFinishFirstUpdate == false)
                        {
                            p.needUpdateSetCmd = true;//write at very first time
                            CmdDebug p1 = new CmdDebug(CmdDebug.SET);
                            // The write's result is dropped, so this method still returns 0 after
                            // a successful read.
                            SetDLStartLog(io, ref p1, year, month, day, hour, minute, second);
                            p.needUpdateSetCmd = false;//write at very first time
                        }
                    }
                    break;
                default:
                    ret = 13;
                    break;
            }
            return ret;
        }

        /// <summary>
        /// Writes the log start time. The DCON command is "DLB" followed by a four-digit year and
        /// two digits for each other field, 14 digits in all, the layout GetDLStartLog parses. The
        /// Modbus path writes six registers in the order GetDLStartLog reads them.
        /// </summary>
        public static short SetDLStartLog(CIO io, ref CmdDebug p, short year, short month, short day, short hour, short minute, short second)
        {
            short retVal = 0;
            short responseTime = 0;
            short ret = 0;

            // The stored entry name matches GetDLStartLog, so the two methods share one list
            // entry.
            p.cmdType = Variable.enumCommand.SET;
            p.cmdName = "LOG_START_TIME";
            switch (io.useProtocol)
            {
                case 0:
                case -1:
                    if (io.module.moduleType == Variable.enumType.DCON)
                    {
                        string strTx, strRx;
                        strTx = strRx = string.Empty;
                        // A year of 10000 or more, or any field of 100 or more, widens the command
                        // past the 14 digits that GetDLStartLog accepts.
                        if (io.module.moduleType == Variable.enumType.DCON)
                            strTx = string.Format("@{0:X2}DLB{1:0000}{2:00}{3:00}{4:00}{5:00}{6:00}", io.netAddress, year, month, day, hour, minute, second);

                        p.cmd = strTx;

                        if (io.hasOfflineCmdList && io.module.remote8K == false)//指令集檔
                        {
                            int cmdIndex = -1;
                            string strParameter = string.Empty;
                            
                            // The stored parameter is "DLB" and the 14 digits, with '@' and the
                            // address removed.
                            strParameter = strTx.Substring(3);
                            string strCmdName = "LOG_START_TIME";
                            // '@' goes in as its byte value in two hex digits, "40", the same
                            // prefix the Get method later writes back.
                            io.SetCmd(ref cmdIndex, string.Format("{0:X2}", Convert.ToByte(strTx[0])), strCmdName, strParameter, ref strRx);
                            // When online, doDCONCmd below replaces this code, so a missing entry
                            // then makes no difference to the result.
                            if (cmdIndex < 0) ret = Variable.DEF_ERR_NO_SET_CMD; else ret = 0;

                        }

                        if (io.isOffline == false)
                        {
                            ret = io.doDCONCmd(p, ref retVal, p.cmd, ref strRx, ref responseTime);                            
                        }
                        // When ret is non-zero, the debug fields are left untouched and that code
                        // is returned.
                        if (ret == 0)
                        {
                            p.responseTime = responseTime;

                            p.rec = strRx;

                            // The reply only has to start with '!'. Its content is not compared
                            // with the time that was sent.
                            if (string.IsNullOrEmpty(strRx) || strRx[0] != '!')
                            {
                                ret = Variable.DEF_ERR_RETURN_DATA_INVALID;
                            }
                            else
                            {                                                                
                                ret = 0;
                            }
                        }
                        else
                        {
                        }
                    }
                    break;
                case 1:
                case 2://DL-103,1051
                case 3://DL-102,R-7000
                    // This is the offset GetDLStartLog reads from, so a later read returns these
                    // six registers.
                    ushort wAddrOffset = Variable.DEF_DL103_SOFTWARE_WP_LOG_START;
                    ushort modbusFourCommand = (ushort)Variable.enumModbus.ftWriteRegisters;
                    ushort[] intValueData = new ushort[6];
                    string strMsg = string.Empty;
                    intValueData[0] = (ushort)year;
                    intValueData[1] = (ushort)month;
                    intValueData[2] = (ushort)day;
                    intValueData[3] = (ushort)hour;
                    intValueData[4] = (ushort)minute;
                    intValueData[5] = (ushort)second;
                    // Six registers are written in one call, in the order year, month, day, hour,
                    // minute, second.
                    ret = ModFun.modWriteRegisters(io, ref p, wAddrOffset, 6, intValueData);
                    if (ret == 0)
                    {
                        ret = (short)0;
                    }
                    break;
                default:
                    ret = 13;
                    break;
            }
            // The result is 0, a status from the list step, doDCONCmd or modWriteRegisters,
            // DEF_ERR_RETURN_DATA_INVALID, or 13.
            return ret;
        }

        /// <summary>
        /// Reads the log end time. It uses the same layout and command-list handling as
        /// GetDLStartLog, with the command "DLE".
        /// </summary>
        public static short GetDLEndLog(CIO io, ref CmdDebug p, ref short year, ref short month, ref short day, ref short hour, ref short minute, ref short second)
        {
            short retVal = 0;
            short responseTime = 0;
            short ret = 0;
            int cmdIndex = -1;
            string strSetCmd = string.Empty;
            string nowStatus = string.Empty;
            string fStr_CmdName = string.Empty;
            p.cmdType = Variable.enumCommand.GET;
            // This entry name is shared with SetDLEndLog.
            p.cmdName = "LOG_END_TIME";

            switch (io.useProtocol)
            {
                case 0:
                case -1:
                    if (io.module.moduleType == Variable.enumType.DCON)
                    {
                        string strTx, strRx, fStr_ResonseAsk, fStr_ReponseName, fStr_ReponseParameter;
                        strTx = strRx = fStr_ResonseAsk = fStr_ReponseName = fStr_ReponseParameter = string.Empty;

                        // "DLE" with no data asks for the end time.
                        if (io.module.moduleType == Variable.enumType.DCON)
                            strTx = string.Format("@{0:X2}DLE", io.netAddress);

                        p.cmd = strTx;
                        cmdIndex = -1;


                        if (io.hasOfflineCmdList && io.module.remote8K == false)//指令集檔
                        {
                            fStr_CmdName = "LOG_END_TIME";
                            // GetCmd returns the entry that the Set method or an earlier
                            // successful read stored.
                            nowStatus = io.GetCmd(fStr_CmdName, ref cmdIndex);
                            if (nowStatus == string.Empty || cmdIndex < 0) ret = Variable.DEF_ERR_NO_SET_CMD;
                            else
                            {

                                fStr_ResonseAsk = Convert.ToChar(Convert.ToByte(nowStatus.Substring(nowStatus.Length - 3, 2), 16)).ToString();
                                // Skips "40DLE" (five characters). The next 14 characters are the
                                // end time.
                                fStr_ReponseParameter = nowStatus.Substring(5, 14);
                                // The rebuilt reply is 17 characters, matching the exact-length
                                // check below.
                                strRx = string.Format("{0}{1:X2}{2}", fStr_ResonseAsk, io.netAddress, fStr_ReponseParameter);
                                ret = 0;
                            }
                        }

                        if (io.isOffline == false)
                        {
                            ret = io.doDCONCmd(p, ref retVal, p.cmd, ref strRx, ref responseTime);                            
                        }
                        // On failure none of the ref outputs is assigned.
                        if (ret == 0)
                        {
                            p.responseTime = responseTime;

                            p.rec = strRx;

                            // End-time replies use the same 17-character layout as start-time
                            // replies.
                            if (string.IsNullOrEmpty(strRx) || strRx[0] != '!' || strRx.Length != 17)
                            {
                                ret = Variable.DEF_ERR_RETURN_DATA_INVALID;
                            }
                            else
                            {
                                // The field positions are the same as for the start time: the year
                                // at index 3, then two digits each up to index 15.
                                year = Convert.ToInt16(strRx.Substring(3, 4));
                                month = Convert.ToInt16(strRx.Substring(7, 2));
                                day = Convert.ToInt16(strRx.Substring(9, 2));
                                hour = Convert.ToInt16(strRx.Substring(11, 2));
                                minute = Convert.ToInt16(strRx.Substring(13, 2));
                                second = Convert.ToInt16(strRx.Substring(15, 2));
                                
                                // The entry is refreshed only after the reply has passed the
                                // length check and parsed.
                                if (io.hasOfflineCmdList && io.module.remote8K == false)
                                {
                                    cmdIndex = -1;
                                    fStr_CmdName = "LOG_END_TIME";
                                    nowStatus = io.GetCmd(fStr_CmdName, ref cmdIndex);
                                    fStr_ReponseParameter = strRx.Substring(3);
                                    // Stores the reply so that the offline read above can rebuild
                                    // it.
                                    nowStatus = "40DLE" + fStr_ReponseParameter + "21F";
                                    // UpdateCmd stores the rebuilt entry at the index from the
                                    // lookup above.
                                    strSetCmd = io.UpdateCmd(ref cmdIndex, fStr_CmdName, nowStatus);
                                    // The description has the same zero-padded year/month/day time
                                    // form as the start time.
                                    fStr_ReponseName = string.Format("{0:D4}/{1:D2}/{2:D2} {3:D2}:{4:D2}:{5:D2}", year, month, day, hour, minute, second);
                                    io.UpdateDescr(ref io, fStr_CmdName, fStr_ReponseName);
                                }

                                ret = 0;
                            }
                        }
                        else
                        {
                        }
                    }
                    break;
                case 1:
                case 2://DL-103,1051
                case 3://DL-102,R-7000
                    // The end time is six registers from DEF_DL103_SOFTWARE_WP_LOG_END, the offset
                    // SetDLEndLog writes to.
                    ushort wAddrOffset = Variable.DEF_DL103_SOFTWARE_WP_LOG_END;
                    ushort wLen = Variable.DEF_DL103_SOFTWARE_DCON_LEN;
                    ushort[] rBuf = new ushort[6];
                    string strMsg = string.Empty;

                    // Reads six registers from the end-time block, in the same order as the start
                    // time.
                    ret = ModFun.modReadRegisters(io, ref p, wLen, wAddrOffset, 6, rBuf);
                    if (ret == 0)
                    {
                        year = (short)rBuf[0];
                        month = (short)rBuf[1];
                        day = (short)rBuf[2];
                        hour = (short)rBuf[3];
                        minute = (short)rBuf[4];
                        second = (short)rBuf[5];
                        string fStr_ReponseName = string.Format("{0:D4}/{1:D2}/{2:D2} {3:D2}:{4:D2}:{5:D2}", year, month, day, hour, minute, second);
                        // Only the description changes here. The stored command changes only
                        // through the first-update write below.
                        io.UpdateDescr(ref io, p.cmdName, fStr_ReponseName);
                        ret = 0;

                        if (io.hasFinishFirstUpdate == false)
                        {
                            p.needUpdateSetCmd = true;//write at very first time
                            CmdDebug p1 = new CmdDebug(CmdDebug.SET);
                            // The write's result is not kept, so this method's result stays 0
                            // after the read.
                            SetDLEndLog(io, ref p1, year, month, day, hour, minute, second);
                            p.needUpdateSetCmd = false;//write at very first time
                        }
                    }
                    break;
                default:
                    ret = 13;
                    break;
            }
            return ret;
        }

        /// <summary>
        /// Writes the log end time. It works like SetDLStartLog, with the same 14-digit DCON layout
        /// and six-register Modbus order, but with the command "DLE" and the end-time offset.
        /// </summary>
        public static short SetDLEndLog(CIO io, ref CmdDebug p, short year, short month, short day, short hour, short minute, short second)
        {
            short retVal = 0;
            short responseTime = 0;
            short ret = 0;

            p.cmdType = Variable.enumCommand.SET;
            p.cmdName = "LOG_END_TIME";
            switch (io.useProtocol)
            {
                case 0:
                case -1:
                    if (io.module.moduleType == Variable.enumType.DCON)
                    {
                        string strTx, strRx;
                        strTx = strRx = string.Empty;
                        // Fields are zero-padded, four digits for the year and two for the rest,
                        // giving the 14 digits GetDLEndLog expects back.
                        if (io.module.moduleType == Variable.enumType.DCON)
                            strTx = string.Format("@{0:X2}DLE{1:0000}{2:00}{3:00}{4:00}{5:00}{6:00}", io.netAddress, year, month, day, hour, minute, second);

                        p.cmd = strTx;

                        if (io.hasOfflineCmdList && io.module.remote8K == false)//指令集檔
                        {
                            int cmdIndex = -1;
                            string strParameter = string.Empty;
                            
                            // The stored parameter is "DLE" and the digits, with '@' and the
                            // address removed.
                            strParameter = strTx.Substring(3);
                            string strCmdName = "LOG_END_TIME";
                            // '@' is stored as "40", the prefix the Get method's rewrite also
                            // uses.
                            io.SetCmd(ref cmdIndex, string.Format("{0:X2}", Convert.ToByte(strTx[0])), strCmdName, strParameter, ref strRx);
                            // A negative cmdIndex means no entry was set. Online, doDCONCmd below
                            // replaces this result.
                            if (cmdIndex < 0) ret = Variable.DEF_ERR_NO_SET_CMD; else ret = 0;

                        }

                        if (io.isOffline == false)
                        {
                            ret = io.doDCONCmd(p, ref retVal, p.cmd, ref strRx, ref responseTime);                            
                        }
                        if (ret == 0)
                        {
                            p.responseTime = responseTime;

                            p.rec = strRx;

                            // A Set reply is accepted on its leading '!' alone.
                            if (string.IsNullOrEmpty(strRx) || strRx[0] != '!')
                            {
                                ret = Variable.DEF_ERR_RETURN_DATA_INVALID;
                            }
                            else
                            {                                                                
                                ret = 0;
                            }
                        }
                        else
                        {
                        }
                    }
                    break;
                case 1:
                case 2://DL-103,1051
                case 3://DL-102,R-7000
                    ushort wAddrOffset = Variable.DEF_DL103_SOFTWARE_WP_LOG_END;
                    ushort modbusFourCommand = (ushort)Variable.enumModbus.ftWriteRegisters;
                    ushort[] intValueData = new ushort[6];
                    string strMsg = string.Empty;
                    intValueData[0] = (ushort)year;
                    intValueData[1] = (ushort)month;
                    intValueData[2] = (ushort)day;
                    intValueData[3] = (ushort)hour;
                    intValueData[4] = (ushort)minute;
                    intValueData[5] = (ushort)second;
                    // Six registers are written in the order GetDLEndLog reads them.
                    ret = ModFun.modWriteRegisters(io, ref p, wAddrOffset, 6, intValueData);
                    if (ret == 0)
                    {
                        ret = (short)0;
                    }
                    break;
                default:
                    ret = 13;
                    break;
            }
            return ret;
        }

        /// <summary>
        /// Reads the module clock. The year format depends on the module ID.
        /// </summary>
        public static short GetDL30xRTC(CIO io, ref CmdDebug p, ref short year, ref short month, ref short day, ref short hour, ref short minute, ref short second)
        {
            short retVal = 0;
            short responseTime = 0;
            short ret = 0;
            int cmdIndex = -1;
            string strSetCmd = string.Empty;
            string nowStatus = string.Empty;
            string fStr_CmdName = string.Empty;
            // The command type is NULL rather than GET, unlike the other reads in this class.
            p.cmdType = Variable.enumCommand.NULL;
            // This entry name is shared with SetDL30xRTC.
            p.cmdName = "LOG_RTC";

            switch (io.useProtocol)
            {
                case 0:
                case -1:

                    if (io.module.moduleType == Variable.enumType.DCON)
                    {

                        string strTx, strRx, fStr_ResonseAsk, fStr_ReponseName, fStr_ReponseParameter;
                        strTx = strRx = fStr_ResonseAsk = fStr_ReponseName = fStr_ReponseParameter = string.Empty;
                        
                        // "RT" with no data asks for the clock. SetDL30xRTC sends "RT" followed by
                        // the time digits.
                        if (io.module.moduleType == Variable.enumType.DCON)
                            strTx = string.Format("@{0:X2}RT", io.netAddress);

                        p.cmd = strTx;
                        cmdIndex = -1;


                        if (io.hasOfflineCmdList && io.module.remote8K == false)//指令集檔
                        {
                            fStr_CmdName = "LOG_RTC";
                            nowStatus = io.GetCmd(fStr_CmdName, ref cmdIndex);
                            // A missing entry leaves DEF_ERR_NO_SET_CMD unless an online exchange
                            // follows.
                            if (nowStatus == string.Empty || cmdIndex < 0) ret = Variable.DEF_ERR_NO_SET_CMD;
                            else
                            {

                                // The reply's first character is rebuilt from the entry's two hex
                                // digits before its last character, as in the other reads.
                                fStr_ResonseAsk = Convert.ToChar(Convert.ToByte(nowStatus.Substring(nowStatus.Length - 3, 2), 16)).ToString();
                                fStr_ReponseParameter = string.Empty;

                                // Modules whose ID contains DL30, DL102, DL103, DL1050 or DLW1 use
                                // a two-digit year, so the data is 12 characters. Other modules
                                // use a four-digit year, giving 14 characters. The command is
                                // "RT", so the stored prefix "40RT" is four characters long and
                                // the data starts at index 4.
                                if (io.module.ID.IndexOf("DL30") >= 0 || io.module.ID.IndexOf("DL102") >= 0 || io.module.ID.IndexOf("DL103") >= 0 || io.module.ID.IndexOf("DL1050") >= 0 || io.module.ID.IndexOf("DLW1") >= 0)
                                    fStr_ReponseParameter = nowStatus.Substring(4, 12);
                                else
                                    fStr_ReponseParameter = nowStatus.Substring(4, 14);

                                // The rebuilt reply is 15 or 17 characters, depending on the
                                // module ID test just above.
                                strRx = string.Format("{0}{1:X2}{2}", fStr_ResonseAsk, io.netAddress, fStr_ReponseParameter);
                                ret = 0;
                            }
                        }

                        if (io.isOffline == false)
                        {
                            ret = io.doDCONCmd(p, ref retVal, p.cmd, ref strRx, ref responseTime);                            
                        }
                        if (ret == 0)
                        {
                            p.responseTime = responseTime;

                            p.rec = strRx;

                            // The required minimum is 15 characters for two-digit-year IDs and 17
                            // for all others. A longer reply passes, and only its leading digits
                            // are parsed.
                            if (string.IsNullOrEmpty(strRx) || strRx[0] != '!' || strRx.Length < ((io.module.ID.IndexOf("DL30") >= 0 || io.module.ID.IndexOf("DL102") >= 0 || io.module.ID.IndexOf("DL103") >= 0 || io.module.ID.IndexOf("DL1050") >= 0 || io.module.ID.IndexOf("DLW1") >= 0) ? 15 : 17))
                            {
                                // Every reply that reaches here is rejected, whatever its
                                // length.
                                if (((io.module.ID.IndexOf("DL30") >= 0 || io.module.ID.IndexOf("DL102") >= 0 || io.module.ID.IndexOf("DL103") >= 0 || io.module.ID.IndexOf("DL1050") >= 0 || io.module.ID.IndexOf("DLW1") >= 0) && strRx.Length != 15))
                                    ret = Variable.DEF_ERR_RETURN_DATA_INVALID;
                                else if (strRx.Length != 17)
                                    ret = Variable.DEF_ERR_RETURN_DATA_INVALID;
                                else
                                    ret = Variable.DEF_ERR_RETURN_DATA_INVALID;
                            }
                            else
                            {

                                // This repeats the ID test used for the length check, so parsing
                                // always uses the layout that check assumed.
                                if (io.module.ID.IndexOf("DL30") >= 0 || io.module.ID.IndexOf("DL102") >= 0 || io.module.ID.IndexOf("DL103") >= 0 || io.module.ID.IndexOf("DL1050") >= 0 || io.module.ID.IndexOf("DLW1") >= 0)
                                {
                                    // Two-digit-year modules: yyMMddhhmmss starts at index 3. A
                                    // full reply is 3 + 12 = 15 characters.
                                    year = Convert.ToInt16(strRx.Substring(3, 2));
                                    month = Convert.ToInt16(strRx.Substring(5, 2));
                                    day = Convert.ToInt16(strRx.Substring(7, 2));
                                    hour = Convert.ToInt16(strRx.Substring(9, 2));
                                    minute = Convert.ToInt16(strRx.Substring(11, 2));
                                    second = Convert.ToInt16(strRx.Substring(13, 2));
                                    fStr_ReponseName = string.Format("{0:D2}/{1:D2}/{2:D2} {3:D2}:{4:D2}:{5:D2}", year, month, day, hour, minute, second);
                                }
                                else
                                {
                                    // Four-digit-year modules: yyyyMMddhhmmss starts at index 3. A
                                    // full reply is 3 + 14 = 17 characters.
                                    year = Convert.ToInt16(strRx.Substring(3, 4));
                                    month = Convert.ToInt16(strRx.Substring(7, 2));
                                    day = Convert.ToInt16(strRx.Substring(9, 2));
                                    hour = Convert.ToInt16(strRx.Substring(11, 2));
                                    minute = Convert.ToInt16(strRx.Substring(13, 2));
                                    second = Convert.ToInt16(strRx.Substring(15, 2));
                                }

                                // As with the other reads, the entry is rewritten only after every
                                // field has parsed.
                                if (io.hasOfflineCmdList && io.module.remote8K==false)
                                {
                                    cmdIndex = -1;
                                    fStr_CmdName = "LOG_RTC";
                                    nowStatus = io.GetCmd(fStr_CmdName, ref cmdIndex);
                                    // This keeps all characters after the address, including any
                                    // beyond the 12 or 14 digits, since a longer reply passed the
                                    // check.
                                    fStr_ReponseParameter = strRx.Substring(3);
                                    // The prefix is "40RT", one character shorter than the DL
                                    // commands. That is why the offline read takes Substring(4,
                                    // ...).
                                    nowStatus = "40RT" + fStr_ReponseParameter + "21F";
                                    // Unlike the other reads, this DCON path calls UpdateCmd but
                                    // not UpdateDescr.
                                    strSetCmd = io.UpdateCmd(ref cmdIndex, fStr_CmdName, nowStatus);
                                }

                                ret = 0;
                            }
                        }
                        else
                        {
                        }
                    }
                    break;
                case 1:
                case 2://DL-103,1051
                case 3://DL-102,R-7000
                    // All module types use the clock offset DEF_DL103_SOFTWARE_WP_DL30_RTC. The
                    // module ID affects only how the year is displayed.
                    ushort wAddrOffset = Variable.DEF_DL103_SOFTWARE_WP_DL30_RTC;
                    ushort wLen = Variable.DEF_DL103_SOFTWARE_DCON_LEN;
                    ushort[] rBuf = new ushort[6];
                    string strMsg = string.Empty;

                    wAddrOffset = Variable.DEF_DL103_SOFTWARE_WP_DL30_RTC;

                    // Reads six registers, in the order year, month, day, hour, minute, second,
                    // for every module type.
                    ret = ModFun.modReadRegisters(io, ref p, wLen, wAddrOffset, 6, rBuf);
                    if (ret == 0)
                    {
                        // The year register is taken as read, so a module that stores 23 gives
                        // year 23 here.
                        year = (short)rBuf[0];
                        month = (short)rBuf[1];
                        day = (short)rBuf[2];
                        hour = (short)rBuf[3];
                        minute = (short)rBuf[4];
                        second = (short)rBuf[5];
                        string fStr_ReponseName;
                        // Two-digit-year modules show the year with two digits. Other modules show
                        // it with four.
                        if (io.module.ID.IndexOf("DL30") >= 0 || io.module.ID.IndexOf("DL102") >= 0 || io.module.ID.IndexOf("DL103") >= 0 || io.module.ID.IndexOf("DL1050") >= 0 || io.module.ID.IndexOf("DLW1") >= 0)
                            fStr_ReponseName = string.Format("{0:D2}/{1:D2}/{2:D2} {3:D2}:{4:D2}:{5:D2}", year, month, day, hour, minute, second);
                        else
                            fStr_ReponseName = string.Format("{0:D4}/{1:D2}/{2:D2} {3:D2}:{4:D2}:{5:D2}", year, month, day, hour, minute, second);
                        ret = 0;

                        // On the first update, the six values read are written straight back
                        // through the new record p1.
                        if (io.hasFinishFirstUpdate == false)
                        {
                            p.needUpdateSetCmd = true;//write at very first time
                            CmdDebug p1 = new CmdDebug(CmdDebug.SET);
                            // The first successful read is written straight back through
                            // SetDL30xRTC, so the stored command holds the clock value that was
                            // read.
                            SetDL30xRTC(io, ref p1, year, month, day, hour, minute, second);
                            p.needUpdateSetCmd = false;//write at very first time
                        }
                    }
                    break;
                default:
                    ret = 13;
                    break;
            }
            return ret;
        }

        /// <summary>
        /// Writes the module clock. For two-digit-year module IDs, the DCON command sends only the
        /// last two digits of the year.
        /// </summary>
        public static short SetDL30xRTC(CIO io, ref CmdDebug p, short year, short month, short day, short hour, short minute, short second)
        {
            short retVal = 0;
            short responseTime = 0;
            short ret = 0;

            // The entry name "LOG_RTC" matches GetDL30xRTC, so Set and Get share one list entry.
            p.cmdType = Variable.enumCommand.SET;
            p.cmdName = "LOG_RTC";

            switch (io.useProtocol)
            {
                case 0:
                case -1:
                    if (io.module.moduleType == Variable.enumType.DCON)
                    {
                        string strTx, strRx;
                        strTx = strRx = string.Empty;
                        // For two-digit-year IDs, year % 100 keeps the last two digits, so 123
                        // gives "23". Other IDs get a four-digit year, giving 12 or 14 digits
                        // after "RT".
                        if (io.module.moduleType == Variable.enumType.DCON)
                            if (io.module.ID.IndexOf("DL30") >= 0 || io.module.ID.IndexOf("DL102") >= 0 || io.module.ID.IndexOf("DL103") >= 0 || io.module.ID.IndexOf("DL1050") >= 0 || io.module.ID.IndexOf("DLW1") >= 0)
                                strTx = string.Format("@{0:X2}RT{1:D2}{2:00}{3:00}{4:00}{5:00}{6:00}", io.netAddress, year % 100, month, day, hour, minute, second);
                            else
                                strTx = string.Format("@{0:X2}RT{1:D4}{2:00}{3:00}{4:00}{5:00}{6:00}", io.netAddress, year, month, day, hour, minute, second);

                        // The two-digit and four-digit commands differ in length, and each matches
                        // the reply layout GetDL30xRTC parses for the same ID.
                        p.cmd = strTx;

                        if (io.hasOfflineCmdList && io.module.remote8K == false)//指令集檔
                        {
                            int cmdIndex = -1;
                            string strParameter = string.Empty;
                            // The stored parameter starts with "RT", the same command text as the
                            // prefix the Get rewrite uses.
                            strParameter = strTx.Substring(3);
                            string strCmdName = "LOG_RTC";
                            // '@' is stored as its two hex digits, "40".
                            io.SetCmd(ref cmdIndex, string.Format("{0:X2}", Convert.ToByte(strTx[0])), strCmdName, strParameter, ref strRx);
                            // Online, doDCONCmd below replaces this result, so a missing list
                            // entry matters only offline.
                            if (cmdIndex < 0) ret = Variable.DEF_ERR_NO_SET_CMD; else ret = 0;

                        }

                        if (io.isOffline == false)
                        {
                            ret = io.doDCONCmd(p, ref retVal, p.cmd, ref strRx, ref responseTime);                            
                        }
                        if (ret == 0)
                        {
                            p.responseTime = responseTime;

                            p.rec = strRx;

                            // A Set reply counts as success on its leading '!' alone.
                            if (string.IsNullOrEmpty(strRx) || strRx[0] != '!')
                            {
                                ret = Variable.DEF_ERR_RETURN_DATA_INVALID;
                            }
                            else
                            {                                                                
                                ret = 0;
                            }
                        }
                        else
                        {
                        }
                    }
                    break;
                case 1:
                case 2://DL-103,1051
                case 3://DL-102,R-7000
                    // This is the offset GetDL30xRTC reads from.
                    ushort wAddrOffset = Variable.DEF_DL103_SOFTWARE_WP_DL30_RTC;
                    ushort modbusFourCommand = (ushort)Variable.enumModbus.ftWriteRegisters;
                    ushort[] intValueData = new ushort[6];
                    string strMsg = string.Empty;
                    // The full year is placed in the first register, unlike the DCON command,
                    // which may drop the century.
                    intValueData[0] = (ushort)year;
                    intValueData[1] = (ushort)month;
                    intValueData[2] = (ushort)day;
                    intValueData[3] = (ushort)hour;
                    intValueData[4] = (ushort)minute;
                    intValueData[5] = (ushort)second;
                    // The Modbus path always writes the full year value, whatever the module type.
                    ret = ModFun.modWriteRegisters(io, ref p, wAddrOffset, 6, intValueData);
                    if (ret == 0)
                    {
                        ret = (short)0;
                    }
                    break;
                default:
                    ret = 13;
                    break;
            }
            return ret;
        }
        #endregion

        #region Portal

        /// <summary>
        /// Sends ledStr to a display module. DCON modules take the text as typed. Modbus modules
        /// take it as a 16-bit number with the decimal point removed.
        /// </summary>
        public static short SetLEDData(CIO io, ref CmdDebug p, string ledStr)
        {
            short retVal = 0;
            short responseTime = 0;
            short ret = 0;
            p.cmdType = Variable.enumCommand.SET;
            // LED data never goes into the offline command list. No SetCmd or GetCmd call is made
            // in this method.
            p.cmdName = "LED_DATA";

            switch (io.useProtocol)
            {
                case 0:
                case -1:

                    // DCON modules take the text unchanged, so any '.' stays in the command.
                    if (io.module.moduleType == Variable.enumType.DCON)
                    {
                        string strTx, strRx;
                        strTx = strRx = string.Empty;
                        
                        if (io.module.moduleType == Variable.enumType.DCON)
                        {
                            // A module with the exact ID "7011" takes the 'Z' command. All other
                            // modules take the '9' command. Both are sent with a '$' prefix.
                            if (io.module.ID == "7011")
                                strTx = string.Format("${0:X2}Z{1}", io.netAddress, ledStr);
                            else
                                strTx = string.Format("${0:X2}9{1}", io.netAddress, ledStr);
                        }

                        // For address 1 and ledStr "12.5", this is "$01Z12.5" for ID "7011" and
                        // "$01912.5" for any other ID.
                        p.cmd = strTx;

                        // In offline mode nothing is sent, and "!01" stands in for the reply so
                        // the check below passes.
                        if (io.isOffline == true)
                        {
                            strRx = "!01";
                            ret = 0;
                        }
                        else
                        {
                            // strTx is sent directly. It is the same text as p.cmd.
                            ret = io.doDCONCmd(p, ref retVal, strTx, ref strRx, ref responseTime);                            
                        }
                        // A non-zero status skips the debug fields and is returned as is.
                        if (ret == 0)
                        {
                            p.responseTime = responseTime;

                            p.rec = strRx;

                            // Offline, "!01" always passes this test. Online, the module reply
                            // must start with '!'.
                            if (strRx[0] != '!')
                            {
                                ret = Variable.DEF_ERR_RETURN_DATA_INVALID;
                            }
                        }
                        else
                        {

                        }
                    }
                    break;
                case 1://for modbus slave
                case 2://for modbus slave
                case 3://for modbus slave

                    // 0x06 is the Modbus write-single-register function code, which fits the one
                    // 16-bit value sent.
                    ushort fCmd_SetLEDData = 0x06;
                    ushort wAddrOffset = 0x1ef;
                    string strMsg = string.Empty;

                    // Only the parts before and after the first '.' are joined. For example,
                    // "12.5" becomes "125". Any text after a second '.' is dropped.
                    string[] strRes = ledStr.Split(new char[] { '.' });
                    // A string with no '.' splits into one part and is left unchanged.
                    if (strRes.Length > 1)
                        ledStr = strRes[0] + strRes[1];
                    // The value is parsed with Var.provider, then cast to ushort, which drops any
                    // fraction. A value outside 0 to 65535 does not fit the single register.
                    ushort fData_LEDData = (ushort)Convert.ToSingle(ledStr,Var.provider);

                    // GetModbus may replace the function code and address for this module. When it
                    // returns false, the raw frame below is sent instead.
                    if (!ModbusTable.GetModbus(io, p, ref fCmd_SetLEDData, ref wAddrOffset))
                    {
                        // This log line is written every time the fallback runs, and the raw frame
                        // below is still sent.
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        // Builds the frame: address, function 06, register 0x01EF as 01 EF, then
                        // the value as high and low bytes. For example, 125 gives "00 7D".
                        p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} {4:X2} {5:X2}", io.netAddress, fCmd_SetLEDData, 0x01, 0xEF, fData_LEDData/256, fData_LEDData%256);
                        // The spaced hex text in p.cmd is converted to bytes, and the byte count
                        // is passed with them.
                        byte[] bChkMsg = Protocol.ModbusStrToByte(p.cmd);                        
                        // The reply goes into a 1024-byte buffer, and retVal then serves as the
                        // byte count given to ModbusByteToStr.
                        byte[] fStr_RxBuf = new byte[1024];
                        ret = io.doModbusCmd(p, (short)bChkMsg.Length, bChkMsg, ref retVal, fStr_RxBuf, ref responseTime);
                        if (ret == 0)
                        {
                            p.responseTime = responseTime;
                            // The reply bytes are turned back into hex text for the debug record.
                            p.rec = Protocol.ModbusByteToStr(fStr_RxBuf, retVal);
                            ret = 0;
                        }
                        else
                        {
                            // The reply bytes are recorded even when the command fails, so the raw
                            // exchange can still be inspected.
                            p.responseTime = responseTime;
                            p.rec = Protocol.ModbusByteToStr(fStr_RxBuf, retVal);
                        }
                    }
                    else
                        ret = ModFun.modWriteInt(io, ref p, wAddrOffset, (short)fData_LEDData);

                    break;

                default:
                    // Protocol values outside -1 to 3 send nothing and return 13.
                    ret = 13;
                    break;
            }
            // The result is 0, DEF_ERR_RETURN_DATA_INVALID, a status from doDCONCmd, doModbusCmd
            // or modWriteInt, or 13.
            return ret;
        }

		#endregion
    }
}
