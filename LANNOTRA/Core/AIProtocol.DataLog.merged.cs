// AIProtocol: the data logger's logging members (status, sample mode, overwrite, sample period,
// start and end time) that only the files left out of the build held; from 070's AIProtocol.13.cs
// and AIProtocol.14.cs.
using System;

namespace LANNOTRA
{
    public static partial class AIProtocol
    {
        /// <summary>
        /// Get Data Logger log status
        /// </summary>
        /// <param name="io">module parameters</param>
        /// <param name="p">command debug parameter</param>
        /// <param name="status">log status</param> 
        /// <returns>replay value</returns>
        public static short GetDLLogStatus(CIO io, ref CmdDebug p, ref short status)
        {
            // Reads the data logger's status into status, over DCON for XN modules or from a
            // Modbus register. It returns 0 on success and otherwise the transport's code or an
            // ErrorCode value. For any module type other than XN, the DCON case does nothing: ret
            // stays 0 and status keeps the value the caller passed in.
            short cb = 0;
            short responseTime = 0;
            short ret = 0;
            int index = -1;
            string str = string.Empty;
            string cmd = string.Empty;
            string descr = string.Empty;

            // p goes back to the caller carrying the command name, the sent text, the reply and
            // the response time. Here cmdType is -1, whereas the other getters in this file set
            // CmdDebug.CT_GET.
            p.cmdType = -1;
            p.cmdName = "LOG_STATUS";
            // UNKNOWN and DCON share the ASCII command path, and the three Modbus variants share
            // the register path. Any other protocol value falls to default and returns CmdError
            // without touching the module.
            switch (io.useProtocol)
            {
                case CIO.UNKNOWN:
                case CIO.DCON:
                    // The same XN test is repeated in the inner if below, so within this block the
                    // else branch cannot be reached and sendText is always the DLS query.
                    if (io.module.moduleType == (short)Var.ModuleType.XN)
                    {
                        string sendText = string.Empty;
                        string receiveText = string.Empty;

                        if (io.module.moduleType == (short)Var.ModuleType.XN)
                        {
                            // X2 gives two uppercase hex digits for the address. For example,
                            // netAddress 1 gives "@01DLS" and netAddress 26 gives "@1ADLS".
                            sendText = string.Format("@{0:X2}DLS", io.netAddress);

                        }
                        else
                        {
                            //do nothing
                        }
                        p.cmd = sendText;

                        //find CIO cmd
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            // When a command list is held and the module is not remote8K,
                            // receiveText is preloaded with "!000" and ret with 0. Offline, this
                            // text is parsed as status 0. Online, the live exchange below replaces
                            // both values.
                            receiveText = "!000";
                            ret = 0;
                        }


                        // Ordering matters: the cache step runs first and the DCON exchange
                        // second. Online, doDCONCmd overwrites ret and receiveText whatever the
                        // cache produced. Offline, only the cache values reach the parsing below.
                        if (!io.isOffline)
                        {
                            // The second ref argument (cb) and the last ref argument
                            // (responseTime) are outputs of doDCONCmd. Only the last one is copied
                            // into p.responseTime below.
                            ret = io.doDCONCmd(p, ref cb, p.cmd, ref receiveText, ref responseTime);
                        }
                        if (ret == 0)
                        {
                            p.responseTime = responseTime;
                            p.rec = receiveText;

                            //判斷command是否有正確回應
                            if (receiveText[0] == '!')
                            {
                                // The reply layout is '!', then the two-digit address, then one
                                // status digit at index 3. For example, "!011" gives status 1. A
                                // non-digit at that index makes Convert.ToInt16 throw
                                // FormatException instead of returning an error code.
                                status = Convert.ToInt16(receiveText.Substring(3, 1));
                            }
                            else
                            {
                                // Any reply that does not start with '!' is turned into
                                // ResultStrCheckError, and status keeps its incoming value.
                                ret = (short)ErrorCode.ResultStrCheckError;
                            }
                        }
                    }
                    break;
                case CIO.MODBUSRTUCRC:
                case CIO.MODBUSRTU:
                case CIO.MODBUSASCII:
                    // cmdAddress starts at 4 and is passed as the first numeric argument of
                    // modReadRegisters. The other getters here pass 3 in that slot, with the
                    // register number second.
                    ushort offset = 0;
                    ushort cmdAddress = 4;
                    ushort[] buffer = new ushort[6];
                    string ss = string.Empty;
                    // The GetModbusCmd lookup only affects logging: a miss writes "<name> not
                    // supported" through Document.TLog. offset is set to 874 on both branches, so
                    // register 874 is read either way.
                    if (!ModbusTool.GetModbusCmd(io, ref p, -1, 1, ref cmdAddress, ref offset))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        offset = 874;
                    }
                    offset = 874;
                    // One register is read into buffer[0]. The array holds six entries, but only
                    // the first is used.
                    ret = ModFun.modReadRegisters(io, ref p, cmdAddress, offset, 1, buffer);
                    if (ret == 0)
                    {
                        // The ushort register value is cast to Int16, so raw values above 32767
                        // arrive as negative numbers.
                        status = (Int16)buffer[0];
                        ret = 0;
                    }
                    break;
                default:
                   ret = (short)ErrorCode.CmdError;
                    break;
            }

            return ret;
        }

        /// <summary>
        /// Get Data Logger sample mode（ stop/run/run in period）
        /// </summary>
        /// <param name="io">module parameters</param>
        /// <param name="p">command debug parameter</param>
        /// <param name="mode">setting value</param> 
        /// <returns>replay value</returns>
        public static short GetDLSampleMode(CIO io, ref CmdDebug p, ref short mode)
        {
            // Reads the logger's sample mode (0, 1 or 2 per demoStr) into mode. It also stores the
            // result back into io's command list and description so that later offline reads
            // reproduce it.
            short cb = 0;
            short responseTime = 0;
            short ret = 0;
            int index = -1;
            string str = string.Empty;
            // demoStr is indexed directly by the parsed mode. For example, mode 2 yields the
            // description "2: run in period".
            string[] demoStr = { "0: stop", "1: run", "2: run in period" };
            string cmd = string.Empty;
            string descr = string.Empty;

            // Both the getter and SetDLSampleMode use the name "LOG_SAMPLE_MODE", so they address
            // the same entry in io's command list.
            p.cmdType = CmdDebug.CT_GET;
            p.cmdName = "LOG_SAMPLE_MODE" ;
            switch (io.useProtocol)
            {
                case CIO.UNKNOWN:
                case CIO.DCON:
                    if (io.module.moduleType == (short)Var.ModuleType.XN)
                    {
                        string sendText = string.Empty;
                        string receiveText = string.Empty;
                        string payLoad = string.Empty;

                        if (io.module.moduleType == (short)Var.ModuleType.XN)
                        {
                            // For netAddress 1 this gives "@01DLC", the query form with no value
                            // after the command letters.
                            sendText = string.Format("@{0:X2}DLC", io.netAddress);

                        }
                        else
                        {
                            //do nothing
                        }
                        p.cmd = sendText;

                        //find CIO cmd
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            str = "LOG_SAMPLE_MODE";
                            // GetCmd returns the stored command text for the name and sets index
                            // to its position. An empty text or a negative index means no entry
                            // exists, and ret becomes 15.
                            cmd = io.GetCmd(str, ref index);
                            if (cmd == string.Empty || index < 0)
                            {
                                // Setting ret to 15 does not stop the online exchange below. When
                                // the module is online, doDCONCmd overwrites ret, so the code 15
                                // only survives offline.
                                ret = 15;
                            }
                            else
                            {
                                // The reply's first character is rebuilt from two hex digits just
                                // before the last character of the stored command. Take the stored
                                // text "40DLC121F", which has length 9: Substring(6, 2) is "21",
                                // which parses to 0x21, which becomes '!'.
                                byte ch = Convert.ToByte(cmd.Substring(cmd.Length - 3,2), 16);
                                string s = Convert.ToChar(ch).ToString();
                                // Index 5 of the stored command is the single mode digit that
                                // follows "40DLC". With "40DLC121F" this is "1".
                                payLoad = cmd.Substring(5, 1);
                                // The rebuilt reply is the lead character, the two-hex-digit
                                // address and the payload. With netAddress 1 and the example above
                                // it is "!011", which later parses to mode 1.
                                receiveText = string.Format("{0}{1:X2}{2}", s, io.netAddress, payLoad);
                                ret = 0;
                            }
                        }


                        if (!io.isOffline)
                        {
                            // Online, the module's live reply replaces the rebuilt one. Offline,
                            // receiveText keeps the rebuilt text and ret keeps the cache result.
                            ret = io.doDCONCmd(p,ref cb, p.cmd, ref receiveText, ref responseTime);
                        }
                        if (ret == 0)
                        {
                            p.responseTime = responseTime;
                            p.rec = receiveText;

                            //判斷command是否有正確回應，有則做cache儲存command
                            if (receiveText[0] != '!' || receiveText.Length != 4)
                            {
                                // A valid reply must start with '!' and be exactly four
                                // characters: '!', two address digits and one mode digit. Anything
                                // else becomes ResultStrCheckError and leaves mode unchanged.
                                ret = (short)ErrorCode.ResultStrCheckError;
                            }
                            else
                            {
                                // The single digit at index 3 becomes mode. For example, "!012"
                                // gives 2.
                                mode = Convert.ToInt16(receiveText.Substring(3, 1));
                                if (io.hasOfflineCmdList && !io.module.remote8K)
                                {
                                    index = -1;
                                    str = "LOG_SAMPLE_MODE";
                                    cmd = io.GetCmd(str, ref index);
                                    // The payload is everything after the address. For a
                                    // four-character reply this is just the mode digit.
                                    payLoad = receiveText.Substring(3);
                                    // The live value is written back in the same "40DLC" + digit +
                                    // "21F" shape that the rebuild above parses. This makes a
                                    // later offline read return the same mode: "!012" is stored as
                                    // "40DLC221F".
                                    cmd = "40DLC" + payLoad + "21F";
                                    // The index found by GetCmd on the line above tells UpdateCmd
                                    // which entry to replace. The returned string is not used
                                    // afterwards.
                                    string CRCvalue = io.UpdateCmd(ref index, str, cmd);
                                    descr = demoStr[mode];
                                    // UpdateDescr records the human-readable text from demoStr
                                    // against the same command name.
                                    io.UpdateDescr(ref io, str, descr);
                                }
                                ret = 0;
                            }
                        }
                    }
                    break;
                case CIO.MODBUSRTUCRC:
                case CIO.MODBUSRTU:
                case CIO.MODBUSASCII:
                    // For Modbus, register 875 is read with 3 passed as the first numeric
                    // argument. The initial values of offset and cmdAddress are not changed before
                    // the call.
                    ushort offset = 3;
                    ushort cmdAddress = 875;
                    ushort[] buffer = new ushort[6];
                    string ss = string.Empty;
                    cmdAddress = 875;
                    ret = ModFun.modReadRegisters(io, ref p, offset, cmdAddress, 1, buffer);
                    if (ret == 0)
                    {
                        // The register value is cast to Int16 and then used as the index into
                        // demoStr for the description. Unlike the DCON path, this runs whether or
                        // not an offline command list exists.
                        mode = (Int16)buffer[0];
                        descr = demoStr[mode];
                        io.UpdateDescr(ref io, p.cmdName, descr);
                        ret = 0;
                    }
                    break;
                default:
                   ret = (short)ErrorCode.CmdError;
                    break;
            }

            return ret;
        }

        /// <summary>
        /// Set Data Logger sample mode（ stop/run/run in period）
        /// </summary>
        /// <param name="io">module parameters</param>
        /// <param name="p">command debug parameter</param>
        /// <param name="mode">setting value</param> 
        /// <returns>replay value</returns>
        public static short SetDLSampleMode(CIO io, ref CmdDebug p, short mode)
        {
            // Writes mode to the logger's sample-mode setting, over DCON for XN modules or to
            // Modbus register 875. It returns 0 on success.
            short cb = 0;
            short responseTime = 0;
            short ret = 0;

            p.cmdType = CmdDebug.CT_SET;
            p.cmdName = "LOG_SAMPLE_MODE" ;
            switch (io.useProtocol)
            {
                case CIO.UNKNOWN:
                case CIO.DCON:
                    if (io.module.moduleType == (short)Var.ModuleType.XN)
                    {
                        string cmd = string.Empty;
                        string resposeTxt = string.Empty;

                        if (io.module.moduleType == (short)Var.ModuleType.XN)
                        {
                            // mode is formatted as a plain decimal number. For netAddress 1 and
                            // mode 2 the command is "@01DLC2".
                            cmd = string.Format("@{0:X2}DLC{1}", io.netAddress, mode);
                        }
                        else
                        {
                            //do nothing
                        }
                        p.cmd = cmd;

                        //find CIO cmd
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            int index = -1;
                            string keyword = string.Empty;
                            // Substring(3) drops '@' and the two address digits, so "@01DLC2"
                            // leaves "DLC2" as the keyword stored for LOG_SAMPLE_MODE.
                            keyword = cmd.Substring(3);
                            string key = "LOG_SAMPLE_MODE";
                            // The first argument is the hex code of the command's first character:
                            // '@' is 0x40, which gives "40", the same prefix the getters write
                            // back. SetCmd sets index and may fill resposeTxt, which is then
                            // passed on to doDCONCmd.
                            io.SetCmd(ref index, string.Format("{0:X2}", Convert.ToByte(cmd[0])), key, keyword, ref resposeTxt);
                            if (index < 0)
                            {
                                // A negative index gives ret 15. There is no break here, so an
                                // online module still receives the command and doDCONCmd replaces
                                // ret.
                                ret = 15;
                            }
                            else
                            {
                                ret = (short)ErrorCode.NoError;
                            }
                        }

                        if (!io.isOffline)
                        {
                            // Online, the exchange result decides the outcome. Offline, ret is
                            // whatever the SetCmd step produced.
                            ret = io.doDCONCmd(p,ref cb, p.cmd, ref resposeTxt, ref responseTime);
                        }
                        if (ret == 0)
                        {
                            p.responseTime = responseTime;
                            p.rec = resposeTxt;

                            //判斷command是否有正確回應
                            if (!(resposeTxt[0] == '!'))
                            {
                                // Only the leading '!' is checked. A reply of any length that
                                // starts with '!' counts as success.
                                ret = (short)ErrorCode.ResultStrCheckError;
                            }
                            else
                            {
                                ret = 0;
                            }
                        }
                    }
                    break;
                case CIO.MODBUSRTUCRC:
                case CIO.MODBUSRTU:
                case CIO.MODBUSASCII:
                    ushort offset = 16;
                    ushort cmdAddress = 0;
                    ushort[] buffer = new ushort[6];
                    string ss = string.Empty;
                    // GetModbusCmd is passed offset and cmdAddress by reference, but cmdAddress is
                    // set to 875 on both branches afterwards. As a result, the lookup only decides
                    // whether "not supported" is logged.
                    if (!ModbusTool.GetModbusCmd(io, ref p, -1, 1, ref offset, ref cmdAddress))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        cmdAddress = 875;
                    }
                    cmdAddress = 875;
                    // The short mode is cast to ushort and written as a single register, at 875.
                    buffer[0] = (ushort)mode;
                    ret = ModFun.modWriteRegisters(io, ref p, cmdAddress, 1, buffer);
                    if (ret == 0)
                    {
                        ret = 0;
                    }
                    break;
                default:
                   ret = (short)ErrorCode.CmdError;
                    break;
            }
            return ret;
        }

        /// <summary>
        /// Get the status of overwrite in data logger when the storage is full.
        /// </summary>
        /// <param name="io">module parameters</param>
        /// <param name="p">command debug parameter</param>
        /// <param name="overwrite">setting value</param> 
        /// <returns>replay value</returns>
        public static short GetDLOverwrite(CIO io, ref CmdDebug p, ref short overwrite)
        {
            // Reads the logger's overwrite-when-full setting into overwrite. Like the sample-mode
            // getter, it updates io's cached command and description after a good DCON reply.
            short cb = 0;
            short responseTime = 0;
            short ret = 0;
            int index = -1;
            string str = string.Empty;
            string cmd = string.Empty;
            string descr = string.Empty;

            p.cmdType = CmdDebug.CT_GET;
            p.cmdName = "LOG_OVERWRITE";
            switch (io.useProtocol)
            {
                case CIO.UNKNOWN:
                case CIO.DCON:
                    if (io.module.moduleType == (short)Var.ModuleType.XN)
                    {
                        string sendText = string.Empty;
                        string receiveText = string.Empty;
                        string payLoad = string.Empty;

                        if (io.module.moduleType == (short)Var.ModuleType.XN)
                        {
                            // For netAddress 1 this gives "@01DLO".
                            sendText = string.Format("@{0:X2}DLO", io.netAddress);

                        }
                        else
                        {
                            //do nothing
                        }
                        p.cmd = sendText;

                        //find CIO cmd
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            str = "LOG_OVERWRITE";
                            cmd = io.GetCmd(str, ref index);
                            if (cmd == string.Empty || index < 0)
                            {
                                // As in the sample-mode getter, ret 15 from a missing entry is
                                // overwritten by the online exchange. It survives only when the
                                // module is offline.
                                ret = 15;
                            }
                            else
                            {
                                // The lead character is rebuilt from the two hex digits before the
                                // last character of the stored text, and the payload is the one
                                // character at index 5. With "40DLO121F" and address 1,
                                // receiveText becomes "!011".
                                byte ch = Convert.ToByte(cmd.Substring(cmd.Length - 3, 2), 16);
                                string s = Convert.ToChar(ch).ToString();
                                payLoad = cmd.Substring(5, 1);
                                receiveText = string.Format("{0}{1:X2}{2}", s, io.netAddress, payLoad);
                                ret = 0;
                            }
                        }


                        if (!io.isOffline)
                        {
                            ret = io.doDCONCmd(p, ref cb, p.cmd, ref receiveText, ref responseTime);
                        }
                        if (ret == 0)
                        {
                            p.responseTime = responseTime;
                            p.rec = receiveText;

                            //判斷command是否有正確回應，有則做cache儲存command
                            if (!(receiveText[0] == '!'))
                            {
                                // This getter checks only the leading '!', not the length. A
                                // longer reply still parses, using just the character at index 3.
                                ret = (short)ErrorCode.ResultStrCheckError;
                            }
                            else
                            {
                                // The digit at index 3 becomes overwrite. For example, "!010"
                                // gives 0.
                                overwrite = Convert.ToInt16(receiveText.Substring(3, 1));
                                if (io.hasOfflineCmdList && !io.module.remote8K)
                                {
                                    index = -1;
                                    str = "LOG_OVERWRITE";
                                    cmd = io.GetCmd(str, ref index);
                                    payLoad = receiveText.Substring(3);
                                    // The whole tail after the address is stored between "40DLO"
                                    // and "21F". For a four-character reply this matches what the
                                    // rebuild above expects at index 5.
                                    cmd = "40DLO" + payLoad + "21F";
                                    string CRCvalue = io.UpdateCmd(ref index, str, cmd);
                                    // The description is just the number as text, for example "1".
                                    // There is no lookup table as there is for the sample mode.
                                    descr = overwrite.ToString();
                                    io.UpdateDescr(ref io, str, descr);
                                }
                                ret = 0;
                            }
                        }
                    }
                    break;
                case CIO.MODBUSRTUCRC:
                case CIO.MODBUSRTU:
                case CIO.MODBUSASCII:
                    // For Modbus, the overwrite setting is read from register 876, which directly
                    // follows the sample-mode register 875.
                    ushort offset = 3;
                    ushort cmdAddress = 876;
                    ushort[] buffer = new ushort[6];
                    string ss = string.Empty;
                    cmdAddress = 876;
                    ret = ModFun.modReadRegisters(io, ref p, offset, cmdAddress, 1, buffer);
                    if (ret == 0)
                    {
                        overwrite = (Int16)buffer[0];
                        descr = overwrite.ToString();
                        io.UpdateDescr(ref io, p.cmdName, descr);
                        ret = 0;
                    }
                    break;
                default:
                   ret = (short)ErrorCode.CmdError;
                    break;
            }

            return ret;
        }

        /// <summary>
        /// Set the status of overwrite in data logger when the storage is full.
        /// </summary>
        /// <param name="io">module parameters</param>
        /// <param name="p">command debug parameter</param>
        /// <param name="overwrite">setting value</param> 
        /// <returns>replay value</returns>
        public static short SetDLOverwrite(CIO io, ref CmdDebug p, short overwrite)
        {
            // Writes the overwrite setting, over DCON for XN modules or to Modbus register 876. It
            // returns 0 on success.
            short cb = 0;
            short responseTime = 0;
            short ret = 0;

            p.cmdType = CmdDebug.CT_SET;
            p.cmdName = "LOG_OVERWRITE";
            switch (io.useProtocol)
            {
                case CIO.UNKNOWN:
                case CIO.DCON:
                    if (io.module.moduleType == (short)Var.ModuleType.XN)
                    {
                        string cmd = string.Empty;
                        string resposeTxt = string.Empty;

                        if (io.module.moduleType == (short)Var.ModuleType.XN)
                        {
                            // Here the value is formatted with {1:X}, so it goes out as hex: 1
                            // becomes "@01DLO1" and 10 becomes "@01DLOA". The sample-mode setter
                            // uses decimal instead.
                            cmd = string.Format("@{0:X2}DLO{1:X}", io.netAddress, overwrite);
                        }
                        else
                        {
                            //do nothing
                        }
                        p.cmd = cmd;

                        //find CIO cmd
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            int index = -1;
                            string keyword = string.Empty;
                            keyword = cmd.Substring(3);
                            string key = "LOG_OVERWRITE";
                            // '@' gives the prefix "40", and the keyword after the address (for
                            // example "DLO1") is stored under LOG_OVERWRITE.
                            io.SetCmd(ref index, string.Format("{0:X2}", Convert.ToByte(cmd[0])), key, keyword, ref resposeTxt);
                            if (index < 0)
                            {
                                // There is no break, so online sending still happens and replaces
                                // the code 15.
                                ret = 15;
                            }
                            else
                            {
                                ret = (short)ErrorCode.NoError;
                            }
                        }

                        if (!io.isOffline)
                        {
                            ret = io.doDCONCmd(p, ref cb, p.cmd, ref resposeTxt, ref responseTime);
                        }
                        if (ret == 0)
                        {
                            p.responseTime = responseTime;
                            p.rec = resposeTxt;

                            //判斷command是否有正確回應
                            if (string.IsNullOrEmpty(resposeTxt) || !(resposeTxt[0] == '!'))
                            {
                                // The IsNullOrEmpty test comes first, so an empty reply becomes
                                // ResultStrCheckError before any character index is read.
                                ret = (short)ErrorCode.ResultStrCheckError;
                            }
                            else
                            {
                                ret = 0;
                            }
                        }
                    }
                    break;
                case CIO.MODBUSRTUCRC:
                case CIO.MODBUSRTU:
                case CIO.MODBUSASCII:
                    // offset is not passed to the write below. Only cmdAddress 876, the count 1
                    // and buffer are used.
                    ushort offset = 16;
                    ushort cmdAddress = 876;
                    ushort[] buffer = new ushort[6];
                    string ss = string.Empty;
                    cmdAddress = 876;
                    buffer[0] = (ushort)overwrite;
                    ret = ModFun.modWriteRegisters(io, ref p, cmdAddress, 1, buffer);
                    if (ret == 0)
                    {
                        ret = 0;
                    }
                    break;
                default:
                   ret = (short)ErrorCode.CmdError;
                    break;
            }
            return ret;
        }

        /// <summary>
        /// Reads the sampling interval as hour, minute and second. Protocol values -1 and 0 take
        /// the DCON path; 1, 2 and 3 read Modbus registers 877 to 879. Other values return
        /// CmdError.
        /// </summary>
        public static Int16 GetDLSamplePeriod(CIO io, ref CmdDebug p, ref Int16 hour, ref Int16 minute, ref Int16 second)
        {//  （Configuration Commands）
            //19.$AADLP(cr)(lf)    Read the sampling interval.
            Int16 wErrCode = 0, flen = 0;
            Int16 responseTime = 0;
            int findex = -1;
            string str, strName, strA, strB;

            p.cmdType = CmdDebug.CT_GET;//read
            p.cmdName = "LOG_SAMPLE_PERIOD";
            switch (io.useProtocol)
            {
                // default is listed first, but C# matches case labels by value, not by position,
                // so the DCON and Modbus cases below are still selected normally.
                default: wErrCode = (Int16)ErrorCode.CmdError; break;
                case -1:
                case 0:
                    if (io.module.moduleType != (short)Var.ModuleType.XN) //data logger modules
                    {
                        // Here break leaves the whole switch, so a non-XN module returns CmdError
                        // without sending anything.
                        wErrCode = (Int16)ErrorCode.CmdError; break;
                    }
                    string recBuf, cmdBuf;
                    cmdBuf = recBuf = String.Empty;

                    if (io.module.moduleType == (short)Var.ModuleType.XN)
                        cmdBuf = String.Format("@{0:X2}DLP", io.netAddress);
                    p.cmd = cmdBuf;

                    findex = -1;
                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        strName = "LOG_SAMPLE_PERIOD";
                        strB = io.GetCmd(strName, ref findex);
                        if (strB == String.Empty || findex < 0)
                        {
                            // Unlike the setters for sample mode and overwrite, this break exits
                            // the switch. A missing cache entry therefore returns 15 even when the
                            // module is online, and no command is sent.
                            wErrCode = 15; break; //function not support
                        }
                        // Take the stored text "40DLP00103021F", which has length 14:
                        // Substring(11, 2) is "21", which gives '!'. Substring(5, 6) is "001030".
                        // With address 1, recBuf becomes "!01001030".
                        str = Convert.ToChar(Convert.ToByte(strB.Substring((strB.Length - 3), 2), 16)).ToString();
                        strB = strB.Substring(5, 6);
                        recBuf = String.Format("{0}{1:X2}{2}", str, io.netAddress, strB);
                        wErrCode = (Int16)ErrorCode.NoError;
                    }

                    if (!io.isOffline)
                    {
                        // The argument order here puts the local named responseTime in the second
                        // slot and flen in the last. It is flen that is copied into p.responseTime
                        // below.
                        wErrCode = io.doDCONCmd(p, ref responseTime, p.cmd, ref recBuf, ref flen);
                    }
                    if (wErrCode == (Int16)ErrorCode.NoError)
                    {
                        p.responseTime = flen;
                        p.rec = recBuf;
                        if (string.IsNullOrEmpty(recBuf) || recBuf[0] != '!')
                        {
                            wErrCode = (Int16)ErrorCode.ResultStrCheckError;
                            break;
                        }
                        // The fields are read from fixed offsets: hour at 3, minute at 5, second
                        // at 7. "!01001030" gives 0, 10 and 30. Int16.TryParse sets the value to 0
                        // when a field is not a number, and Substring throws if the reply is
                        // shorter than nine characters.
                        Int16.TryParse(recBuf.Substring(3, 2), out hour);
                        Int16.TryParse(recBuf.Substring(5, 2), out minute);
                        Int16.TryParse(recBuf.Substring(7, 2), out second);

                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            findex = -1;
                            strName = "LOG_SAMPLE_PERIOD";
                            strB = io.GetCmd(strName, ref findex);
                            strB = recBuf.Substring(3);
                            // The six digits after the address are stored as "40DLP" + digits +
                            // "21F". The rebuild above takes exactly six characters from index 5,
                            // so the round trip holds.
                            strB = "40DLP" + strB + "21F";
                            strA = io.UpdateCmd(ref findex, strName, strB);
                            // The description reads, for example, "0 hour 10 minute 30 second".
                            str = String.Format("{0} hour {1} minute {2} second", hour, minute, second);
                            io.UpdateDescr(ref io, strName, str);
                        }
                        wErrCode = (Int16)ErrorCode.NoError;

                    }
                    break;
                case 1:
                case 2:
                case 3:
                    #region ksmodbus
                    ushort address = 877;  //Start Address = 877
                    // length is passed in the slot where the other getters pass 3, and it also
                    // equals 3. The count argument is a separate literal 3.
                    ushort length = 3; //address's length
                    ushort[] data = new ushort[6]; //數值資料, 長度必須大於2
                    str = String.Empty;
                    address = 877;
                    // Three consecutive registers starting at 877 land in data[0] to data[2], in
                    // the order hour, minute, second.
                    wErrCode = ModFun.modReadRegisters(io, ref p, length, address, 3, data);
                    if (wErrCode == (Int16)ErrorCode.NoError)
                    {
                        hour = (Int16)data[0];
                        minute = (Int16)data[1];
                        second = (Int16)data[2];
                        str = String.Format("{0} hour {1} minute {2} second", hour, minute, second);
                        io.UpdateDescr(ref io, p.cmdName, str);
                        wErrCode = (Int16)ErrorCode.NoError;
                    }
                    #endregion
                    break;
            }
            return wErrCode;
        }

        /// <summary>
        /// Sets the sampling interval, over DCON as "DLP" followed by six digits, or by writing
        /// Modbus registers 877 to 879. It returns 0 on success.
        /// </summary>
        public static Int16 SetDLSamplePeriod(CIO io, ref CmdDebug p, Int16 hour, Int16 minute, Int16 second)
        {//  （Configuration Commands）
            //18.$AADLPhhmmss(cr) Set the sampling interval.  (5005/5017)
            Int16 wErrCode = 0, flen = 0;
            Int16 responseTime = 0;

            p.cmdType = CmdDebug.CT_SET;//write
            p.cmdName = "LOG_SAMPLE_PERIOD";
            switch (io.useProtocol)
            {
                default: wErrCode = (Int16)ErrorCode.CmdError; break;
                case -1:
                case 0:
                    if (io.module.moduleType == (short)Var.ModuleType.XN) //data logger modules
                    {
                        string inputStr, recBuf;
                        inputStr = recBuf = String.Empty;

                        if (io.module.moduleType == (short)Var.ModuleType.XN)
                            inputStr = String.Format("@{0:X2}DLP{1:00}{2:00}{3:00}", io.netAddress, hour, minute, second);
                        p.cmd = inputStr;
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            int findex = -1;
                            string cmdText = String.Empty;
                            cmdText = inputStr.Substring(3);
                            string strName = "LOG_SAMPLE_PERIOD";
                            // The text after the address (for example "DLP011030") is stored under
                            // LOG_SAMPLE_PERIOD with the prefix "40", derived from '@'.
                            io.SetCmd(ref findex, String.Format("{0:X2}", Convert.ToByte(inputStr[0])), strName, cmdText, ref recBuf);
                            if (findex < 0)
                            {
                                // This break leaves the switch, so when SetCmd finds no entry the
                                // command is not sent, even online, and 15 is returned.
                                wErrCode = 15; break;
                            }
                            else wErrCode = (Int16)ErrorCode.NoError;
                        }

                        if (!io.isOffline)
                        {
                            wErrCode = io.doDCONCmd(p, ref flen, p.cmd, ref recBuf, ref responseTime);
                        }
                        if (wErrCode == (Int16)ErrorCode.NoError)
                        {
                            p.responseTime = responseTime;
                            p.rec = recBuf;
                            // Only the first character is checked. Any reply starting with '!'
                            // counts as success.
                            if (string.IsNullOrEmpty(recBuf) || recBuf[0] != '!') //錯誤
                            {
                                wErrCode = (Int16)ErrorCode.ResultStrCheckError;
                                break;
                            }
                            wErrCode = (Int16)ErrorCode.NoError;
                        }
                    }
                    else wErrCode = (Int16)ErrorCode.CmdError;
                    break;
                case 1:
                case 2:
                case 3:
                    #region ksmodbus
                    ushort address = 877;  //Start Address = 877
                    ushort function = 16;   //function = 16
                    ushort length = 3; //address's length
                    ushort[] data = new ushort[6]; //數值資料
                    string str = String.Empty;
                    address = 877;
                    // The three Int16 fields are cast to ushort and written as three consecutive
                    // registers from 877, in the order hour, minute, second.
                    data[0] = (ushort)hour;
                    data[1] = (ushort)minute;
                    data[2] = (ushort)second;
                    wErrCode = ModFun.modWriteRegisters(io, ref p, address, length, data);
                    if (wErrCode == (Int16)ErrorCode.NoError)
                    {
                        wErrCode = (Int16)ErrorCode.NoError;
                    }
                    #endregion
                    break;
            }
            return wErrCode;
        }

        /// <summary>
        /// Reads the logger's start time as six numeric fields. Over DCON the reply must be exactly
        /// 17 characters; over Modbus the six fields come from registers 880 to 885.
        /// </summary>
        public static Int16 GetDLStartLog(CIO io, ref CmdDebug p, ref Int16 year, ref Int16 month, ref Int16 day, ref Int16 hour, ref Int16 minute, ref Int16 second)
        {// （Show and Clear Logtic Command)
            //19.$AADLB(cr)(lf)    Read the start time of data logger
            Int16 wErrCode = 0, flen = 0;
            Int16 responseTime = 0;
            int findex = -1;
            string str, strName, strB;

            p.cmdType = CmdDebug.CT_GET;//read
            p.cmdName = "LOG_START_TIME";
            switch (io.useProtocol)
            {
                default: wErrCode = (Int16)ErrorCode.CmdError; break;
                case -1:
                case 0:
                    if (io.module.moduleType != (short)Var.ModuleType.XN) //data logger modules
                    {
                        wErrCode = (Int16)ErrorCode.CmdError; break;
                    }
                    string recBuf, cmdBuf, strA;
                    cmdBuf = recBuf = String.Empty;

                    if (io.module.moduleType == (short)Var.ModuleType.XN)
                        cmdBuf = String.Format("@{0:X2}DLB", io.netAddress);
                    p.cmd = cmdBuf;

                    findex = -1;
                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        strName = "LOG_START_TIME";
                        strB = io.GetCmd(strName, ref findex);
                        if (strB == String.Empty || findex < 0)
                        {
                            wErrCode = 15; break; //function not support
                        }
                        // The cached form is "40DLB", then 14 digits, then "21F", 22 characters in
                        // all. Substring(5, 14) takes the digits and the two characters before the
                        // last one give '!', so recBuf becomes 1 + 2 + 14 = 17 characters.
                        str = Convert.ToChar(Convert.ToByte(strB.Substring((strB.Length - 3), 2), 16)).ToString();
                        strB = strB.Substring(5, 14);
                        recBuf = String.Format("{0}{1:X2}{2}", str, io.netAddress, strB);
                        wErrCode = (Int16)ErrorCode.NoError;
                    }

                    if (!io.isOffline)
                    {
                        // Here too, flen in the last slot is what ends up in p.responseTime. The
                        // local named responseTime sits in the second slot.
                        wErrCode = io.doDCONCmd(p, ref responseTime, p.cmd, ref recBuf, ref flen);
                    }
                    if (wErrCode == (Int16)ErrorCode.NoError)
                    {
                        p.responseTime = flen;
                        p.rec = recBuf;
                        // Seventeen characters means '!', two address digits, a four-digit year
                        // and five two-digit fields. Anything else is rejected before any
                        // Substring call.
                        if (string.IsNullOrEmpty(recBuf) || recBuf[0] != '!' || recBuf.Length != 17)
                        {
                            wErrCode = (Int16)ErrorCode.ResultStrCheckError;
                            break;
                        }
                        // The fields are read from fixed offsets: year from 3 (four digits), then
                        // month, day, hour, minute and second from 7, 9, 11, 13 and 15. A field
                        // that fails TryParse becomes 0 without changing the return code.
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
                            // The 14 digits are written back between "40DLB" and "21F". This is
                            // the exact layout the rebuild above slices with Substring(5, 14).
                            strB = "40DLB" + strB + "21F";
                            strA = io.UpdateCmd(ref findex, strName, strB);
                            // The description pads the year to four digits and every other field
                            // to two, separated by '/', ' ' and ':'.
                            str = String.Format("{0:D4}/{1:D2}/{2:D2} {3:D2}:{4:D2}:{5:D2}", year, month, day, hour, minute, second);
                            io.UpdateDescr(ref io, strName, str);
                        }
                        wErrCode = (Int16)ErrorCode.NoError;

                    }
                    break;
                case 1:
                case 2:
                case 3:
                    #region ksmodbus
                    ushort address = 880;  //Start Address = 880
                    ushort length = 3; //address's length
                    ushort[] data = new ushort[6]; //數值資料, 長度必須大於2
                    str = String.Empty;
                    address = 880;
                    // Six registers are read starting at 880, the address right after the
                    // three-register sample period at 877 to 879. The values go into data[0] to
                    // data[5] in the order year, month, day, hour, minute, second.
                    wErrCode = ModFun.modReadRegisters(io, ref p, length, address, 6, data);
                    if (wErrCode == (Int16)ErrorCode.NoError)
                    {
                        year = (Int16)data[0];
                        month = (Int16)data[1];
                        day = (Int16)data[2];
                        hour = (Int16)data[3];
                        minute = (Int16)data[4];
                        second = (Int16)data[5];
                        str = String.Format("{0:D4}/{1:D2}/{2:D2} {3:D2}:{4:D2}:{5:D2}", year, month, day, hour, minute, second);
                        io.UpdateDescr(ref io, p.cmdName, str);
                        wErrCode = (Int16)ErrorCode.NoError;
                    }
                    #endregion
                    break;
            }
            return wErrCode;
        }

        /// <summary>
        /// Sets the logger's start time from six fields. Over DCON it sends "DLB" followed by 14
        /// digits; over Modbus it writes registers 880 to 885. It returns 0 on success.
        /// </summary>
        public static Int16 SetDLStartLog(CIO io, ref CmdDebug p, Int16 year, Int16 month, Int16 day, Int16 hour, Int16 minute, Int16 second)
        {// （Show and Clear Logtic Command)
            //26.$AADLBYYYYMMDDhhmmss Set the start time of data logging (new version modules)
            Int16 wErrCode = 0, flen = 0;
            Int16 responseTime = 0;

            p.cmdType = CmdDebug.CT_SET;//write
            p.cmdName = "LOG_START_TIME";
            switch (io.useProtocol)
            {
                default: wErrCode = (Int16)ErrorCode.CmdError; break;
                case -1:
                case 0:
                    if (io.module.moduleType == (short)Var.ModuleType.XN) //data logger modules
                    {
                        string inputStr, recBuf;
                        inputStr = recBuf = String.Empty;

                        if (io.module.moduleType == (short)Var.ModuleType.XN)
                            inputStr = String.Format("@{0:X2}DLB{1:0000}{2:00}{3:00}{4:00}{5:00}{6:00}", io.netAddress, year, month, day, hour, minute, second);
                        p.cmd = inputStr;
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            int findex = -1;
                            string cmdText = String.Empty;
                            cmdText = inputStr.Substring(3);
                            string strName = "LOG_START_TIME";
                            // The text after '@' and the address ("DLB" plus the digits) is stored
                            // under LOG_START_TIME with the prefix "40". A negative findex stops
                            // the method with 15, without sending.
                            io.SetCmd(ref findex, String.Format("{0:X2}", Convert.ToByte(inputStr[0])), strName, cmdText, ref recBuf);
                            if (findex < 0)
                            {
                                wErrCode = 15; break;
                            }
                            else wErrCode = (Int16)ErrorCode.NoError;
                        }

                        if (!io.isOffline)
                        {
                            wErrCode = io.doDCONCmd(p, ref flen, p.cmd, ref recBuf, ref responseTime);
                        }
                        if (wErrCode == (Int16)ErrorCode.NoError)
                        {
                            p.responseTime = responseTime;
                            p.rec = recBuf;
                            // Only the leading '!' is tested here. The getter's 17-character
                            // length check does not apply to the setter's reply.
                            if (string.IsNullOrEmpty(recBuf) || recBuf[0] != '!') //錯誤
                            {
                                wErrCode = (Int16)ErrorCode.ResultStrCheckError;
                                break;
                            }
                            wErrCode = (Int16)ErrorCode.NoError;
                        }
                    }
                    else wErrCode = (Int16)ErrorCode.CmdError;
                    break;
                case 1:
                case 2:
                case 3:
                    #region ksmodbus
                    ushort address = 880;  //Start Address = 880
                    ushort function = 16;   //function = 16
                    // Unlike the getters' local named length, this value is passed as the register
                    // count, so all six entries of data are written.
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
                    // The writes go to registers 880 to 885 in the order year, month, day, hour,
                    // minute, second. Each Int16 is cast to ushort.
                    wErrCode = ModFun.modWriteRegisters(io, ref p, address, length, data);
                    if (wErrCode == (Int16)ErrorCode.NoError)
                    {
                        wErrCode = (Int16)ErrorCode.NoError;
                    }
                    #endregion
                    break;
            }
            return wErrCode;
        }

        /// <summary>
        /// Reads the logger's end time the same way GetDLStartLog reads the start time, but with
        /// the DLE command, the LOG_END_TIME cache entry and Modbus registers 886 to 891.
        /// </summary>
        public static Int16 GetDLEndLog(CIO io, ref CmdDebug p, ref Int16 year, ref Int16 month, ref Int16 day, ref Int16 hour, ref Int16 minute, ref Int16 second)
        {// （Show and Clear Logtic Command)
            //19.$AADLE(cr)(lf)    Read the end time of data logger
            Int16 wErrCode = 0, flen = 0;
            Int16 responseTime = 0;
            int findex = -1;
            string str, strName, strB;

            p.cmdType = CmdDebug.CT_GET;//read
            p.cmdName = "LOG_END_TIME";
            switch (io.useProtocol)
            {
                default: wErrCode = (Int16)ErrorCode.CmdError; break;
                case -1:
                case 0:
                    if (io.module.moduleType != (short)Var.ModuleType.XN) //data logger modules
                    {
                        wErrCode = (Int16)ErrorCode.CmdError; break;
                    }
                    string recBuf, cmdBuf, strA;
                    cmdBuf = recBuf = String.Empty;

                    if (io.module.moduleType == (short)Var.ModuleType.XN)
                        cmdBuf = String.Format("@{0:X2}DLE", io.netAddress);
                    p.cmd = cmdBuf;

                    findex = -1;
                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        strName = "LOG_END_TIME";
                        strB = io.GetCmd(strName, ref findex);
                        if (strB == String.Empty || findex < 0)
                        {
                            wErrCode = 15; break; //function not support
                        }
                        // The stored text "40DLE" + 14 digits + "21F" rebuilds into a 17-character
                        // recBuf: the lead character, the address, then the digits.
                        str = Convert.ToChar(Convert.ToByte(strB.Substring((strB.Length - 3), 2), 16)).ToString();
                        strB = strB.Substring(5, 14);
                        recBuf = String.Format("{0}{1:X2}{2}", str, io.netAddress, strB);
                        wErrCode = (Int16)ErrorCode.NoError;
                    }

                    if (!io.isOffline)
                    {
                        wErrCode = io.doDCONCmd(p, ref responseTime, p.cmd, ref recBuf, ref flen);
                    }
                    if (wErrCode == (Int16)ErrorCode.NoError)
                    {
                        p.responseTime = flen;
                        p.rec = recBuf;
                        // The same 17-character rule as the start time applies, so a reply with a
                        // missing or extra digit becomes ResultStrCheckError.
                        if (string.IsNullOrEmpty(recBuf) || recBuf[0] != '!' || recBuf.Length != 17)
                        {
                            wErrCode = (Int16)ErrorCode.ResultStrCheckError;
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
                            // The end-time digits are stored in the same layout as the start time,
                            // so a later offline read rebuilds the same reply.
                            strB = "40DLE" + strB + "21F";
                            strA = io.UpdateCmd(ref findex, strName, strB);
                            str = String.Format("{0:D4}/{1:D2}/{2:D2} {3:D2}:{4:D2}:{5:D2}", year, month, day, hour, minute, second);
                            io.UpdateDescr(ref io, strName, str);
                        }
                        wErrCode = (Int16)ErrorCode.NoError;

                    }
                    break;
                case 1:
                case 2:
                case 3:
                    #region ksmodbus
                    ushort address = 886;  //Start Address = 886
                    ushort length = 3; //address's length
                    ushort[] data = new ushort[6]; //數值資料, 長度必須大於2
                    str = String.Empty;
                    address = 886;
                    // Six registers are read from 886, directly after the start-time block at 880
                    // to 885. That makes the Modbus map contiguous: 874 status, 875 mode, 876
                    // overwrite, 877 to 879 period, 880 to 885 start, 886 to 891 end.
                    wErrCode = ModFun.modReadRegisters(io, ref p, length, address, 6, data);
                    if (wErrCode == (Int16)ErrorCode.NoError)
                    {
                        year = (Int16)data[0];
                        month = (Int16)data[1];
                        day = (Int16)data[2];
                        hour = (Int16)data[3];
                        minute = (Int16)data[4];
                        second = (Int16)data[5];
                        str = String.Format("{0:D4}/{1:D2}/{2:D2} {3:D2}:{4:D2}:{5:D2}", year, month, day, hour, minute, second);
                        io.UpdateDescr(ref io, p.cmdName, str);
                        wErrCode = (Int16)ErrorCode.NoError;
                    }
                    #endregion
                    break;
            }
            return wErrCode;
        }

        /// <summary>
        /// Sets the logger's end time with the same formatting, caching and error flow as
        /// SetDLStartLog, using "DLE" and Modbus registers 886 to 891.
        /// </summary>
        public static Int16 SetDLEndLog(CIO io, ref CmdDebug p, Int16 year, Int16 month, Int16 day, Int16 hour, Int16 minute, Int16 second)
        {// （Show and Clear Logtic Command)
            //26.$AADLEYYYYMMDDhhmmss Set the end time of data logging (new version modules)
            Int16 wErrCode = 0, flen = 0;
            Int16 responseTime = 0;

            p.cmdType = CmdDebug.CT_SET;//write
            p.cmdName = "LOG_END_TIME";
            switch (io.useProtocol)
            {
                default: wErrCode = (Int16)ErrorCode.CmdError; break;
                case -1:
                case 0:
                    if (io.module.moduleType == (short)Var.ModuleType.XN) //data logger modules
                    {
                        string inputStr, recBuf;
                        inputStr = recBuf = String.Empty;

                        if (io.module.moduleType == (short)Var.ModuleType.XN)
                            inputStr = String.Format("@{0:X2}DLE{1:0000}{2:00}{3:00}{4:00}{5:00}{6:00}", io.netAddress, year, month, day, hour, minute, second);
                        p.cmd = inputStr;
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            int findex = -1;
                            string cmdText = String.Empty;
                            cmdText = inputStr.Substring(3);
                            string strName = "LOG_END_TIME";
                            io.SetCmd(ref findex, String.Format("{0:X2}", Convert.ToByte(inputStr[0])), strName, cmdText, ref recBuf);
                            if (findex < 0)
                            {
                                // Without a cache entry, the break ends the switch before
                                // doDCONCmd, so the result is 15 both online and offline.
                                wErrCode = 15; break;
                            }
                            else wErrCode = (Int16)ErrorCode.NoError;
                        }

                        if (!io.isOffline)
                        {
                            wErrCode = io.doDCONCmd(p, ref flen, p.cmd, ref recBuf, ref responseTime);
                        }
                        if (wErrCode == (Int16)ErrorCode.NoError)
                        {
                            p.responseTime = responseTime;
                            p.rec = recBuf;
                            if (string.IsNullOrEmpty(recBuf) || recBuf[0] != '!') //錯誤
                            {
                                wErrCode = (Int16)ErrorCode.ResultStrCheckError;
                                break;
                            }
                            wErrCode = (Int16)ErrorCode.NoError;
                        }
                    }
                    else wErrCode = (Int16)ErrorCode.CmdError;
                    break;
                case 1:
                case 2:
                case 3:
                    #region ksmodbus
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
                    // Six registers are written starting at 886, with data[0] to data[5] holding
                    // year through second.
                    wErrCode = ModFun.modWriteRegisters(io, ref p, address, length, data);
                    if (wErrCode == (Int16)ErrorCode.NoError)
                    {
                        wErrCode = (Int16)ErrorCode.NoError;
                    }
                    #endregion
                    break;
            }
            return wErrCode;
        }
    }
}
