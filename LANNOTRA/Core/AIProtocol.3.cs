/*
 * Sends get and set commands to analog input modules and picks, for each call, between a DCON
 * ASCII exchange and a Modbus exchange according to io.useProtocol: values below 1 take the DCON
 * route, and values from 1 upward take the Modbus route. Every method fills the caller's CmdDebug
 * p with the command type, name, sent text, reply and response time, and returns a short status.
 * That status is 0 on success, 12 for a DCON reply that does not start with '!', 13 for an
 * unhandled protocol value, 15 when an offline record lookup fails, or whatever the transport call
 * returned. When a module has an offline command list and is not remote8K, the DCON paths read,
 * store or rewrite records through GetCmd, SetCmd and UpdateCmd; while io.isOffline, the stored
 * reply stands in for the device. The Modbus reads of the thermocouple and channel-select getters
 * feed the value they read into their matching setter until io.hasFinishFirstUpdate is set, so
 * both sides start from the same value.
 */
using System;

namespace LANNOTRA
{
    /// <summary>
    /// Static class AI__Protocol provides the AI(Analog Input) modules protocol,
    /// includes functions for DCON, Modbus module protocol operations
    /// </summary>
    public static partial class AIProtocol
    {

        #region---------------------------[Thermocouple Channel Functions]----------------------------
        /// <summary>
        /// Subroutine name: Get_Thermocouple_EnDetection
        ///
        /// Purpose: query the thermocouple open wiring detection status
        ///
        /// Calls: io.doDCONCmd, io.GetCmd, ModFun.modReadCoils
        /// </summary>
        public static short Get_Thermocouple_EnDetection(CIO io, ref CmdDebug p,
            ref short enStatus)
        {

            // The transport calls fill recLen with the response time, which is copied into
            // p.responseTime, and fill rspLen with the reply length. error stays 0 unless a
            // lookup, the exchange or the reply check changes it.
            short error = 0;
            short recLen = 0;
            short rspLen = 0;
            int idx = -1;
            string cmdLine = String.Empty;
            string recData = String.Empty;
            string description = String.Empty;
            p.cmdName = "ENABLE_THERMOCOUPLE_OPEN_DETECTION";
            // Getters mark p with type 10 and setters with type 11, so a consumer of CmdDebug can
            // tell a query from a change.
            p.cmdType = 10; // "GET";

            // Assemble DCON command
            switch (io.useProtocol)
            {
                // Values -1 and 0 both take the DCON route and 1 to 3 take the Modbus route. This
                // switch has no default, so any other value skips both routes and the method
                // returns 0 with enStatus left as the caller passed it.
                case (-1): // = not yet query/pass query
                case 0: // = not supported module
                    string CheckSum = String.Empty;
                    {
                        string sCmd = String.Empty;
                        string cCmd = String.Empty;
                        // For moduleType -1 the query is "~AAEO" with the net address as two hex
                        // digits; address 3, for example, gives "~03EO".
                        if (io.module.moduleType == -1)
                            sCmd = String.Format(("~{0:X2}EO"), io.netAddress);
                        p.cmd = sCmd;
                        idx = -1;
                        // The stored record is used to build a ready reply in cCmd, so an offline
                        // module still produces a status value through the same parsing below.
                        if (io.hasOfflineCmdList == true && !io.module.remote8K)
                        {
                            cmdLine = "ENABLE_THERMOCOUPLE_OPEN_DETECTION";
                            recData = io.GetCmd(cmdLine, ref idx);
                            if (recData == String.Empty || idx < 0)
                                error = 15; // (IO_CMD_REC_NOT_VALID);
                            else
                            {
                                // The two hex digits just before the last character of the record
                                // become the first character of the reply. In the record shown
                                // beside the next statement, those digits are "21", which is 0x21
                                // or '!', and the character at index 4 is "0". With address 3 this
                                // gives cCmd "!030", so the success test further down passes.
                                p.checkSum = Convert.ToChar(Convert.ToByte(
                                    recData.Substring(recData.Length - 3, 2), 16)).ToString();
                                CheckSum = recData.Substring(4, 1);//7EEO03021F
                                cCmd = String.Format(("{0}{1:X2}{2}"), p.checkSum, io.netAddress, CheckSum);
                                error = 0; // (Configurator.OFFLINE_INDICATOR);
                            }
                        }
                        // When the module is online, doDCONCmd overwrites both cCmd and error with
                        // the real exchange. When it is offline, the reply built from the record
                        // and the result of the lookup remain in place.
                        if (!io.isOffline)
                            error =
                              io.doDCONCmd(p, ref rspLen, p.cmd, ref cCmd, ref recLen);
                        if (error == 0)
                        {
                            p.responseTime = recLen;
                            p.rec = cCmd;
                            // The length test keeps cCmd[0] from being read on an empty reply. An
                            // empty or non-'!' reply ends up as error 12.
                            if (cCmd.Length > 0 && cCmd[0] == '!')
                            { // successful
                                // The status is the single hex digit after '!' and the two address
                                // digits, so the reply "!031" sets enStatus to 1.
                                enStatus = Convert.ToInt16(cCmd.Substring(3, 1), 16);
                                // The fresh reading is written back into the offline list. The
                                // preceding GetCmd call is needed only for idx, which tells
                                // UpdateCmd which entry to overwrite. The record is rebuilt as
                                // "7EEO" + reply tail + "21F", the same layout the offline branch
                                // above parses.
                                if (io.hasOfflineCmdList && !io.module.remote8K)
                                {
                                    idx = -1;
                                    cmdLine = "ENABLE_THERMOCOUPLE_OPEN_DETECTION";
                                    recData = io.GetCmd(cmdLine, ref idx);
                                    cmdLine = cCmd.Substring(3);
                                    recData = ("7EEO" + cmdLine + "21F");
                                    io.UpdateCmd(ref idx, cmdLine, recData);
                                    // Var.checksumStr is indexed directly by the status, so the
                                    // status must fall inside that table for the description
                                    // update to work.
                                    description = Var.checksumStr[enStatus];
                                    io.UpdateDescr(ref io, cmdLine, description);
                                }
                                error = 0; // (Configurator.SUCCESS);
                            }
                            else
                                error = 12; //(IO_CMD_REC_ERROR);
                        }
                        break;
                    }
                //modified for 8K/87k I-8448D/87k-87172 begin at 2006-07-31
                case 1:
                case 2:
                case 3:
                    p.cmdType = 10;
                    p.cmdName = "ENABLE_THERMOCOUPLE_OPEN_DETECTION";
                    // Modbus defaults are coil 0x113 with count 1, and GetModbus may replace both
                    // from the module's table. A failed lookup is only logged, and the read still
                    // goes out with the defaults.
                    ushort addr = 0x113;
                    ushort count = 1;
                    string msgValue = String.Empty;
                    if (!ModbusTable.GetModbus(io, ref p, ref count, ref addr))
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                    byte tempData = 0;
                    byte[] AryTemp = new byte[1];
                    // One coil is read into a one-byte buffer, and that byte is taken as the
                    // status and as the index into Var.checksumStr.
                    error = ModFun.modReadCoils(io, ref p, count, addr, 1, 1, AryTemp);
                    if (error == 0)
                    {

                        tempData = AryTemp[0];
                        enStatus = tempData;
                        description = Var.checksumStr[enStatus];
                        io.UpdateDescr(ref io, p.cmdName, description);
                        error = 0;
                    }
                    // Until the first full update is done, the value just read is written straight
                    // back through the SET routine so the SET side holds the same value. This runs
                    // only when the read succeeded.
                    if (error == 0 && !io.hasFinishFirstUpdate)
                    {
                        // The flag is raised on p only for the duration of the nested SET and is
                        // cleared right after, so later uses of p are not marked. The SET result
                        // is discarded, and the returned status comes from the read alone.
                        p.needUpdateSetCmd = true;
                        CmdDebug SetCmd = new CmdDebug("SET");
                        Set_Thermocouple_EnDetection(io, ref SetCmd, enStatus);
                        p.needUpdateSetCmd = false;
                    }
                    break;
                    //modified for 8K/87k I-8448D/87k-87172 end at 2006-07-31
            }
            // On the Modbus route this is the read's result even when the setter called during the
            // first update fails.
            return error;
        }

        /// <summary>
        /// Subroutine name: Set_Thermocouple_EnDetection
        ///
        /// Purpose: set the thermocouple open wiring detection status
        ///
        /// Calls: io.doDCONCmd, io.SetCmd, ModFun.modWriteSingleCoil
        /// </summary>
        public static short Set_Thermocouple_EnDetection(CIO io, ref CmdDebug p, short enStatus)
        {
            short error = 0;
            short recLen = 0;
            short rspLen = 0;
            // p gets the same command name as the getter, so both directions of this setting are
            // logged under one name.
            p.cmdType = 11; // "SET";
            p.cmdName = "ENABLE_THERMOCOUPLE_OPEN_DETECTION";

            // DCON for -1 and 0, Modbus for 1 to 3. There is no default, so any other value
            // returns 0 without sending anything.
            switch (io.useProtocol)
            { // Assemble DCON command
                case (-1): // = not yet query/pass query
                case 0: // = not supported module
                    string sCmd = String.Empty;
                    string recData = String.Empty;
                    // Only moduleType -1 modules build and send a command here. Any other module
                    // type breaks out and returns 0.
                    if (io.module.moduleType == -1)
                    {
                        // The command is "~AAEO" followed by the status as one hex digit; address
                        // 1 with status 1 gives "~01EO1".
                        if (io.module.moduleType == -1)
                            sCmd = String.Format(("~{0:X2}EO{1:X1}"),
                              io.netAddress, enStatus);
                        p.cmd = sCmd;
                        // When the module is offline and no usable command list exists, the reply
                        // is set to "!" so the check below accepts the change.
                        if (io.isOffline && (!io.hasOfflineCmdList || io.module.remote8K))
                            recData = "!";
                        // SetCmd stores the text after the three-character "~AA" prefix ("EO1" in
                        // the example above) under the given name, with the prefix character's hex
                        // code ("7E" for '~'). A negative idx means no matching entry was found.
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            int idx = -1;
                            string cmdLine = String.Empty;
                            cmdLine = sCmd.Substring(3);
                            string matchName = "ENABLE_THERMOCOUPLE_OPEN_DETECTION";
                            io.SetCmd(ref idx,
                              Convert.ToByte(sCmd[0]).ToString("X2"), matchName, cmdLine, ref recData);
                            if (idx < 0)
                                error = 15; // (IO_CMD_REC_NOT_VALID);
                            else
                                error = 0; // (Configurator.SUCCESS);
                        }
                        // When online, the real exchange replaces both error and recData, so the
                        // offline bookkeeping result above does not decide the outcome.
                        if (!io.isOffline)
                            error =
                              io.doDCONCmd(p, ref rspLen, p.cmd, ref recData, ref recLen);
                        if (error == 0)
                        {
                            p.responseTime = recLen;
                            p.rec = recData;
                            if (recData[0] != '!')
                                error = 12; //(IO_CMD_REC_ERROR);
                        }
                        // The DCON path returns from inside the if block, so the shared return at
                        // the end of the method is reached only by the Modbus path and by module
                        // types that send nothing.
                        return error;
                    }
                    break;
                //modified for 8K/87k I-8448D/87k-87172 begin at 2006-07-31
                case 1:
                case 2:
                case 3:
                    // Defaults are the function value 5 in count and the same coil 0x113 that the
                    // getter reads. GetModbus may replace either, and a failed lookup is only
                    // logged.
                    ushort count = 0x0005;//01 05
                    ushort addr = 0x0113;
                    string msgValue = String.Empty;
                    if (!ModbusTable.GetModbus(io, ref p, ref count, ref addr))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                    }
                    // Only 1 turns the coil on; 0 and every other value, such as 2 or -1, write it
                    // off.
                    if (enStatus == 1)
                    {
                        error = ModFun.modWriteSingleCoil(io, ref p, addr,
                            true);
                    }
                    else
                        error = ModFun.modWriteSingleCoil(io, ref p, addr,
                            false);
                    if (error == 0)
                    {

                        error = 0;
                    }
                    break;
                    //modified for 8K/87k I-8448D/87k-87172 end at 2006-07-31
            }
            return error;
        }
        #endregion

        #region---------------------------[AI-DO]----------------------------
        /// <summary>
        /// Subroutine name:  SetAI_DOOutput.
        /// <para>
        /// Purpose:  Command to control the AI modules DO status.
        /// </para>
        /// <para>
        /// Calls:   io.doDCONCmd, io.doModbusCmd, Protocol.ModbusStrToByte, ModFun.modWriteSingleCoil
        /// </para>
        /// </summary>
        public static short SetAI_DOOutput(CIO io, ref CmdDebug p, short chIndex,
            short DOut)
        {
            short error = 0;
            short recLen = 0;
            short rspLen = 0;
            // Type 2 marks this as a different command class from the plain GET (10) and SET (11)
            // used by the other methods.
            p.cmdType = 2; //"SETF";
            // A channel index of zero or more is prefixed to "MFDO" through Var.CHStr. A negative
            // index names the module-wide command "MFDO".
            if (chIndex >= 0)
                p.cmdName = Var.CHStr(chIndex) + "MFDO";
            else
                p.cmdName = "MFDO";

            switch (io.useProtocol)
            {
                case (-1): // = not yet query/pass query
                case 0: // = not supported module
                    // The DCON route sends only for moduleType -1. Other module types fall through
                    // to the break and return 0.
                    if (io.module.moduleType == -1)
                    {
                        string cmd = String.Empty;
                        string recData = String.Empty;
                        // The command is "@AADO" followed by the output value as two hex digits;
                        // address 2 with DOut 3 gives "@02DO03".
                        if (io.module.moduleType == -1)
                            cmd = String.Format(("@{0:X2}DO{1:X2}"),
                              io.netAddress, DOut);
                        else
                            cmd = String.Format(("@{0:X2}S{1}DO{2:X2}"),
                              io.netAddress, io.slotLocate, DOut);
                        p.cmd = cmd;
                        // Offline there is no exchange, and the reply is set to "!01" so the
                        // success check passes.
                        if (!io.isOffline)
                            error = io.doDCONCmd(p, ref rspLen, cmd, ref recData, ref recLen);
                        else
                        {
                            error = 0; // (Configurator.OFFLINE_INDICATOR);
                            recData = "!01";
                        }
                        if (error == 0)
                        {
                            p.responseTime = recLen;
                            p.rec = recData;
                            if (recData[0] != '!')
                                error = 12;// (IO_CMD_REC_ERROR);
                        }
                        else
                        {
                            // On failure, an empty reply returns 15 at once. A reply starting with
                            // '?' raises the host watchdog event, but only when io.wdtTimeout is
                            // set and io.quit is not. The failure code then returns immediately
                            // without touching p.rec.
                            if (recData.Length == 0)
                                return 15;
                            if (recData[0] == '?' && !io.quit && io.wdtTimeout)
                                EventCenter.OnIOConfigEvent(io, (ushort)1,
                                    "Host WDT Timeout", "Module Enter Safe Value,Clear WDT Status Before Output");
                            return error;
                        }
                    }
                    break;
                //modified for 8K/87k I-8448D/87k-87172 begin at 2006-07-31
                case 1:
                case 2:
                case 3:
                    // Modbus defaults are function value 5 and address 0. When GetModbus succeeds,
                    // its table supplies both, and the coil write uses them directly.
                    ushort count = 0x0005;//01 05
                    ushort addr = 0x0000;
                    string msgValue = String.Empty;
                    // When the table has no entry, the method logs the fact and builds a raw
                    // write-single-coil frame itself.
                    if (!ModbusTable.GetModbus(io, ref p, ref count, ref addr))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        #region (8k module)
                        // For the listed IDs the output coils start at address 0, so the channel
                        // index is the address. All other modules offset the index by 0x20, so
                        // chIndex 1 becomes address 0x21.
                        if (io.module.ID == "7005" || (io.module.ID.IndexOf("026") >= 0) || io.module.ID == "7002" || io.module.ID == "2002" || io.module.ID.IndexOf("DL30") >= 0 
                            || io.module.ID == "tAD4P2C2" || io.module.ID == "XV308" || io.module.ID == "XV310" || io.module.ID.IndexOf("CL21") >= 0 || io.module.ID.IndexOf("CL203") >= 0)
                        // For I-7005, address is continue with DO
                            addr = (ushort)chIndex;
                        else
                            addr = (ushort)(0x0020 + chIndex);
                        if (DOut > 0)
                        {
                            // The frame text is address, function value, address high byte,
                            // address low byte, then FF 00 for on or 00 00 for off. For example,
                            // module 1, chIndex 1 and a module outside the list give "01 05 00 21
                            // FF 00". DOut above zero means on; zero or negative means off.
                            p.cmd = String.Format("{0:X2} {1:X2} {2:X2} {3:X2} FF 00",
                                io.netAddress, count, addr / 256, addr % 256);
                        }
                        else
                        {
                            p.cmd = String.Format("{0:X2} {1:X2} {2:X2} {3:X2} 00 00",
                                io.netAddress, count, addr / 256, addr % 256);
                        }
                        #endregion
                        // The hex text is packed into bytes, and a 1024-byte buffer receives the
                        // reply. rspLen limits how much of that buffer ModbusByteToStr turns into
                        // p.rec.
                        byte[] cmdByte = Protocol.ModbusStrToByte(p.cmd);
                        byte[] inData = new byte[1024];
                        error = io.doModbusCmd(p, (short)cmdByte.Length, cmdByte, ref rspLen, inData, ref recLen);
                        if (error == 0)
                        {
                            p.responseTime = recLen;
                            p.rec = Protocol.ModbusByteToStr(inData, rspLen);
                            // In this fallback path the watchdog event depends only on
                            // io.wdtTimeout and io.quit, so it is raised after both a successful
                            // and a failed write.
                            if (!io.quit && io.wdtTimeout)
                                EventCenter.OnIOConfigEvent(io, (ushort)1,
                                    "Host WDT Timeout", "Module Enter Safe Value,Clear WDT Status Before Output");
                            error = 0;
                        }
                        else
                        {
                            p.responseTime = recLen;
                            p.rec = Protocol.ModbusByteToStr(inData, rspLen);
                            if (!io.quit && io.wdtTimeout)
                                EventCenter.OnIOConfigEvent(io, (ushort)1,
                                    "Host WDT Timeout", "Module Enter Safe Value,Clear WDT Status Before Output");
                        }
                    }
                    else//Transfer to Modbus                            
                    {
                        // With a table entry, the coil address comes entirely from GetModbus, and
                        // chIndex is not used to build it.
                        if (DOut > 0)
                        {
                            error = ModFun.modWriteSingleCoil(io, ref p, addr,
                                true);
                        }
                        else
                            error = ModFun.modWriteSingleCoil(io, ref p, addr,
                                false);

                        if (error == 0)
                        {
                            error = 0;
                        }
                        else//modified for 87k modbus rtu at 2006-07-31
                        {
                            // In this branch the watchdog event is raised only when the coil write
                            // failed.
                            if (!io.quit && io.wdtTimeout)
                                EventCenter.OnIOConfigEvent(io, (ushort)1,
                                    "Host WDT Timeout", "Module Enter Safe Value,Clear WDT Status Before Output");
                        }
                    }
                    break;
                //modified for 8K/87k I-8448D/87k-87172 end at 2006-07-31
                default:
                    // Only protocol values -1 to 3 are handled here; anything else returns 13
                    // without sending.
                    error = 13;// (INVALID_PROTOCOL_SETTING);
                    break;
            }
            return error;
        }
        #endregion
        #region---------------------------[16Z-Function]----------------------------
        /// <summary>
        /// Subroutine name: Set7016ChannelSelect.
        ///
        /// Purpose: Command to control the current measurement channel.
        ///
        /// Calls:   io.doDCONCmd, io.SetCmd, io.doModbusCmd, Protocol.ModbusStrToByte
        /// </summary>
        public static short Set7016ChannelSelect(CIO io, ref CmdDebug p, short SelCh)
        {
            short error = 0;
            short recLen = 0;
            short rspLen = 0;
            p.cmdType = 11; //"SET";
            p.cmdName = "7016_CHANNEL_SELECT";

            switch (io.useProtocol)
            {
                case (-1): // = not yet query/pass query
                case 0: // = not supported module
                    #region (7016)
                    // Only moduleType -1 modules send on the DCON route. Others break out and
                    // return 0.
                    if (io.module.moduleType == -1)
                    {
                        string sCmd = String.Empty;
                        string recData = String.Empty;
                        // The command is "$AA3" followed by the channel as one hex digit; address
                        // 1 with channel 2 gives "$0132".
                        if (io.module.moduleType == -1)
                            sCmd = String.Format(("${0:X2}3{1:X1}"),
                              io.netAddress, SelCh);
                        p.cmd = sCmd;
                        // The tail after "$AA" is stored under "CHANNEL_SELECTED" with prefix code
                        // "24", the hex of '$'. The getter below reads and rewrites that same
                        // entry.
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            int idx = -1;
                            string cmdLine = String.Empty;
                            cmdLine = sCmd.Substring(3);
                            string matchName = "CHANNEL_SELECTED";
                            io.SetCmd(ref idx,
                              Convert.ToByte(sCmd[0]).ToString("X2"), matchName, cmdLine, ref recData);
                            if (idx < 0)
                                error = 15; // (IO_CMD_REC_NOT_VALID);
                            else
                                error = 0; // (Configurator.SUCCESS);
                        }
                        // Online, the live exchange decides error and recData, and the result of
                        // the SetCmd bookkeeping is replaced.
                        if (!io.isOffline)
                            error =
                              io.doDCONCmd(p, ref rspLen, p.cmd, ref recData, ref recLen);
                        if (error == 0)
                        {
                            p.responseTime = recLen;
                            p.rec = recData;
                            if (recData[0] != '!')
                                error = 12; //(IO_CMD_REC_ERROR);
                        }
                        else
                        { //failed, wait for 300ms
                            // After a failed exchange the calling thread blocks for 300 ms before
                            // the method returns the error.
                            System.Threading.Thread.Sleep(300);
                        }
                    }
                    break;
                    #endregion
                //modified for 8K/87k I-8448D/87k-87172 begin at 2006-07-31
                case 1:
                case 2:
                case 3:
                    // Defaults are function value 6 and register 0x1E9. GetModbus may replace both
                    // when the module's table has an entry.
                    ushort count = 0x0006;//01 06
                    ushort addr = 0x01e9;
                    string msgValue = String.Empty;
                    if (!ModbusTable.GetModbus(io, ref p, ref count, ref addr))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        // The fallback frame writes the channel into the low byte of register
                        // 0x1E9, so address 1 with channel 2 gives "01 06 01 E9 00 02".
                        p.cmd = String.Format("{0:X2} {1:X2} 01 E9 00 {2:X2}",
                              io.netAddress, count, SelCh);
                        byte[] cmdByte = Protocol.ModbusStrToByte(p.cmd);
                        byte[] inData = new byte[1024];
                        error = io.doModbusCmd(p, (short)cmdByte.Length, cmdByte,
                          ref rspLen, inData, ref recLen);
                        if (error == 0)
                        {
                            p.responseTime = recLen;
                            p.rec = Protocol.ModbusByteToStr(inData, rspLen);
                            error = 0;//SUCCESS;
                        }
                        else
                        {
                            p.responseTime = recLen;
                            p.rec = Protocol.ModbusByteToStr(inData, rspLen);
                        }
                    }
                    else//Transfer to Modbus
                    {
                        // With a table entry, the channel value is written as an integer to the
                        // looked-up register through modWriteInt.
                        error = ModFun.modWriteInt(io, ref p, addr, SelCh);
                        if (error == 0)
                        {
                            error = 0;// (Configurator.SUCCESS);
                        }
                    }
                    break;
                    //modified for 8K/87k I-8448D/87k-87172 end at 2006-07-31
                default:
                    // Protocol values outside -1 to 3 return 13.
                    error = 13; //INVALID_PROTOCOL_SETTING;
                    break;
            }
            return error;
        }

        /// <summary>
        /// Subroutine name: Get7016ChannelSelect.
        /// <para>
        /// Purpose: Command to get the currently selected channel.
        /// </para>
        /// <para>
        /// Calls:   io.doDCONCmd, io.GetCmd, io.doModbusCmd, Protocol.ModbusStrToByte
        /// </para>
        /// </summary>
        public static short Get7016ChannelSelect(CIO io, ref CmdDebug p, ref short SelCh)
        {
            short error = 0;
            short recLen = 0;
            short rspLen = 0;
            int idx = -1;
            // "CHANNEL_SELECTED" is the offline record shared with Set7016ChannelSelect and
            // Set7016DualChannel.
            string cmdLine = "CHANNEL_SELECTED";
            string recData = String.Empty;
            p.cmdType = 10; // "GET";
            p.cmdName = "7016_CHANNEL_SELECT";

            // Assemble DCON command
            if (io.useProtocol < 1)
            {
                // Unlike the switch-based methods, this getter sends every useProtocol below 1
                // down the DCON route and every value of 1 or more down the Modbus route, so it
                // never returns 13.
                string sCmd = String.Empty;
                string cCmd = String.Empty;
                string CheckSum = String.Empty;
                if (io.module.moduleType == -1)
                    sCmd = String.Format(("${0:X2}3"), io.netAddress);
                p.cmd = sCmd;
                idx = -1;
                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                    cmdLine = "CHANNEL_SELECTED";
                    recData = io.GetCmd(cmdLine, ref idx);
                    // A missing record gives 15. A 7-character record holds the channel at index
                    // 3, and any other length holds it at index 4. The record this method writes,
                    // for a reply tail "2", is "243221F": index 3 is '2', and the two digits
                    // before the last character are "21" ('!'). With address 1 this rebuilds cCmd
                    // as "!012".
                    if (recData == String.Empty || idx < 0)
                        error = 15; // (IO_CMD_REC_NOT_VALID);
                    else if (recData.Length == 7)
                    {
                        p.checkSum = Convert.ToChar(Convert.ToByte(
                            recData.Substring(recData.Length - 3, 2), 16)).ToString();
                        CheckSum = recData.Substring(3, 1);
                        cCmd = String.Format(("{0}{1:X2}{2}"), p.checkSum, io.netAddress, CheckSum);//$013
                        error = 0; // (Configurator.OFFLINE_INDICATOR);
                    }
                    else
                    {
                        p.checkSum = Convert.ToChar(Convert.ToByte(
                            recData.Substring(recData.Length - 3, 2), 16)).ToString();
                        CheckSum = recData.Substring(4, 1);
                        cCmd = String.Format(("{0}{1:X2}{2}"), p.checkSum, io.netAddress, CheckSum);
                        error = 0; // (Configurator.OFFLINE_INDICATOR);
                    }
                }
                // Online, doDCONCmd replaces cCmd and error; offline, the reply built from the
                // record above is parsed instead.
                if (!io.isOffline)
                    error =
                      io.doDCONCmd(p, ref rspLen, p.cmd, ref cCmd, ref recLen);
                if (error == 0)
                {
                    p.responseTime = recLen;
                    p.rec = cCmd;
                    if (cCmd[0] == '!')
                    { // successful
                        // The channel is the hex digit after '!' and the address, so "!012" yields
                        // 2.
                        SelCh = Convert.ToInt16(cCmd.Substring(3, 1), 16);
                        error = 0; // (Configurator.SUCCESS);
                    }
                    else
                        error = 12; //(IO_CMD_REC_ERROR);
                    // This block runs whenever error from the exchange or lookup was 0, which
                    // includes a reply just rejected with 12. In that case the description is
                    // written from SelCh as the caller passed it.
                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        idx = -1;
                        cmdLine = "CHANNEL_SELECTED";
                        recData = io.GetCmd(cmdLine, ref idx);
                        string src = cCmd.Substring(3);
                        // The rebuilt record is "243", then the reply tail, then "21F". A
                        // one-character tail makes it 7 characters long, which is the layout the
                        // offline branch above expects.
                        recData = ("243" + src + "21F");
                        io.UpdateCmd(ref idx, cmdLine, recData);
                        string desStr = SelCh.ToString();
                        io.UpdateDescr(ref io, cmdLine, desStr);
                    }
                }
            }//8K/87k I-8448D/87k-87172 begin at 2006-07-31
            else
            {
                // Modbus defaults are function value 3 and register 0x1E9, the same register the
                // setter writes.
                ushort count = 0x0003;//01 03
                ushort addr = 0x01e9;
                string msgValue = String.Empty;
                if (!ModbusTable.GetModbus(io, ref p, ref count, ref addr))
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                    // The fallback frame reads one register starting at 0x1E9, for example "01 03
                    // 01 E9 00 01" for address 1.
                    p.cmd = String.Format("{0:X2} {1:X2} 01 E9 00 01",
                            io.netAddress, count);
                    byte[] cmdByte = Protocol.ModbusStrToByte(p.cmd);
                    byte[] inData = new byte[1024];
                    error = io.doModbusCmd(p, (short)cmdByte.Length, cmdByte,
                      ref rspLen, inData, ref recLen);
                    if (error == 0)
                    {
                        // The channel is taken from the fifth byte of the raw reply buffer, a
                        // single byte, so only values up to 255 come through this path.
                        SelCh = inData[4];
                        p.responseTime = recLen;
                        p.rec = Protocol.ModbusByteToStr(inData, rspLen);
                        error = 0;//SUCCESS;
                    }
                    else
                    {
                        p.responseTime = recLen;
                        p.rec = Protocol.ModbusByteToStr(inData, rspLen);
                    }
                }
                else//Transfer to Modbus
                {
                    ushort inMsg = 0;//01 03 
                    // With a table entry, modReadInt reads the register into inMsg, which is then
                    // narrowed to short for SelCh and the description.
                    error = ModFun.modReadInt(io, ref p, count, addr, ref inMsg);
                    if (error == 0)
                    {
                        SelCh = (short)inMsg;
                        string desStr = SelCh.ToString();
                        io.UpdateDescr(ref io, p.cmdName, desStr);
                    }
                }
                // As in the thermocouple getter, the value read is pushed through the setter until
                // the first full update finishes. The flag on p is raised only around that nested
                // call.
                if (!io.hasFinishFirstUpdate)
                {
                    p.needUpdateSetCmd = true;
                    CmdDebug SetCmd = new CmdDebug("SET");
                    Set7016ChannelSelect(io, ref SetCmd, SelCh);
                    p.needUpdateSetCmd = false;
                }
            }
            return error;
        }
        //modified for 8K/87k I-8448D/87k-87172 end at 2006-07-31
        /// <summary>
        /// Subroutine name: Set7016DualChannel.
        ///
        /// Purpose: Command to control the measurement on single or dual channel.
        ///
        /// Calls:   io.doDCONCmd, io.SetCmd, io.doModbusCmd, Protocol.ModbusStrToByte
        /// </summary>
        public static short Set7016DualChannel(CIO io, ref CmdDebug p)
        {
            short error = 0;
            short recLen = 0;
            short rspLen = 0;
            // No channel argument is taken; the command always carries the same fixed payload.
            p.cmdType = 11; // "SET";
            p.cmdName = "7016_DUAL_CHANNEL";

            switch (io.useProtocol)
            {
                case (-1): // = not yet query/pass query
                case 0: // = not supported module
                    if (io.module.moduleType == -1)
                    {
                        string sCmd = String.Empty;
                        string recData = String.Empty;
                        // The command is "$AA332"; address 1 gives "$01332". Its tail after "$AA"
                        // is stored under "CHANNEL_SELECTED", the same entry the channel-select
                        // methods use, so it replaces whatever channel they last stored.
                        if (io.module.moduleType == -1)
                            sCmd = String.Format(("${0:X2}332"),
                              io.netAddress);
                        p.cmd = sCmd;
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            int idx = -1;
                            string cmdLine = sCmd.Substring(3);
                            io.SetCmd(ref idx,
                              Convert.ToByte(sCmd[0]).ToString("X2"),
                              "CHANNEL_SELECTED", cmdLine, ref recData);
                            if (idx < 0)
                                error = 15; // (IO_CMD_REC_NOT_VALID);
                            else
                                error = 0; // (Configurator.SUCCESS);
                        }
                        if (!io.isOffline)
                            error =
                              io.doDCONCmd(p, ref rspLen, p.cmd, ref recData, ref recLen);
                        if (error == 0)
                        {
                            p.responseTime = recLen;
                            p.rec = recData;
                            if (recData[0] != '!')
                                error = 12; //(IO_CMD_REC_ERROR);
                        }
                    }
                    // Module types other than -1 skip the DCON exchange and return 0.
                    break;
                //modified for 8K/87k I-8448D/87k-87172 begin at 2006-07-31
                case 1:
                case 2:
                case 3:
                    // Defaults are function value 6 and register 0x1E9, the register
                    // Set7016ChannelSelect writes.
                    ushort count = 0x0006;//06 1 actually is 01 06
                    ushort addr = 0x01e9;
                    string msgValue = String.Empty;
                    if (!ModbusTable.GetModbus(io, ref p, ref count, ref addr))
                    {
                        // With no table entry, the method falls back to a hand-built
                        // single-register write of the value 2 into register 0x1E9.
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        p.cmd = String.Format("{0:X2} {1:X2} 1 E9 00 02",//06 1 indicate 0x01 0x06
                              io.netAddress, count);
                        byte[] cmdByte = Protocol.ModbusStrToByte(p.cmd);
                        byte[] inData = new byte[1024];
                        error = io.doModbusCmd(p, (short)cmdByte.Length, cmdByte,
                          ref rspLen, inData, ref recLen);
                        if (error == 0)
                        {
                            p.responseTime = recLen;
                            p.rec = Protocol.ModbusByteToStr(inData, rspLen);
                            error = 0; //SUCCESS;
                        }
                        else
                        {
                            p.responseTime = recLen;
                            p.rec = Protocol.ModbusByteToStr(inData, rspLen);
                        }
                    }
                    else//Transfer to Modbus
                    {
                        // With a table entry, the fixed value 2 is written to the looked-up
                        // register through modWriteInt.
                        error = ModFun.modWriteInt(io, ref p, addr, System.Convert.ToInt16(2));
                        if (error == 0)
                        {
                            error = 0; //(Configurator.SUCCESS);
                        }
                    }

                    break;
                    //modified for 8K/87k I-8448D/87k-87172 end at 2006-07-31
                default:
                    // Protocol values outside -1 to 3 return 13 without sending.
                    error = 13; //(INVALID_PROTOCOL_SETTING);
                    break;
            }
            return error;
        }
        #region---------------------------[I-7016N Used Functions]----------------------------
        /// <summary>
        /// Subroutine name: GetAI_Bridge
        ///
        /// Purpose: query the half bridge setting
        ///
        /// Calls:   io.doDCONCmd, io.GetCmd
        /// </summary>
        public static short GetAI_Bridge(CIO io, ref CmdDebug p, ref short BridgeVal)
        {

            short error = 0;
            short recLen = 0;
            short rspLen = 0;
            int idx = -1;
            string cmdLine = String.Empty;
            string recData = String.Empty;
            // No command name is set here or in SetAI_Bridge, so p keeps whatever name the caller
            // gave it.
            p.cmdType = 10; //"GET";

            // Only -1 and 0 are handled. Every Modbus value falls to the default and returns 13,
            // because this setting is reached only through DCON.
            switch (io.useProtocol)
            {
                case (-1): // = not yet query/pass query
                case 0: // = not supported module
                    #region (7016N)
                    string sCmd = String.Empty;
                    string cCmd = String.Empty;
                    string CheckSum = String.Empty;
                    // For moduleType -1 the query is "~AAHB"; for other types the slot is
                    // inserted, giving "~AASsHB". Address 1 in slot 2, for example, gives
                    // "~01S2HB".
                    if (io.module.moduleType == -1)
                        sCmd = String.Format(
                          ("~{0:X2}HB"), io.netAddress);
                    else
                        sCmd = String.Format(("~{0:X2}S{1}HB"), io.netAddress, io.slotLocate);
                    p.cmd = sCmd;
                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        idx = -1;
                        // The record name "HALF_BRIGDE" is used exactly as spelled by GetCmd,
                        // UpdateCmd, UpdateDescr and SetAI_Bridge, so all of them must keep the
                        // same spelling to share the entry.
                        recData = io.GetCmd("HALF_BRIGDE", ref idx);
                        if (recData == String.Empty || idx < 0)
                            error = 15; // (IO_CMD_REC_NOT_VALID);
                        else
                        {
                            // The reply is rebuilt from the record as '!' + address + two value
                            // digits. For the record "7EHB0521F" that this method writes, index 4
                            // gives "05" and the digits before the last character give "21" ('!'),
                            // so address 1 yields "!0105".
                            p.checkSum = Convert.ToChar(Convert.ToByte(
                                recData.Substring(recData.Length - 3, 2), 16)).ToString();
                            CheckSum = recData.Substring(4, 2); //7EHB$00321F
                            cCmd = String.Format(("{0}{1:X2}{2}"), p.checkSum, io.netAddress, CheckSum);
                            error = 0; // (Configurator.OFFLINE_INDICATOR);
                        }
                    }
                    // Online, the live reply and its error replace the values built from the
                    // record.
                    if (!io.isOffline)
                        error = io.doDCONCmd(p, ref rspLen, p.cmd, ref cCmd, ref recLen);
                    if (error == 0)
                    {
                        p.responseTime = recLen;
                        p.rec = cCmd;
                        if (cCmd[0] == '!')
                        {
                            // Two hex digits after '!' and the address hold the value, so "!0105"
                            // gives 5 and the description "05h".
                            BridgeVal = Convert.ToInt16(cCmd.Substring(3, 2), 16);
                            if (io.hasOfflineCmdList && !io.module.remote8K)
                            {
                                idx = -1;
                                recData = io.GetCmd("HALF_BRIGDE", ref idx);
                                cmdLine = cCmd.Substring(3);
                                // The stored record is "7EHB" + reply tail + "21F", matching the
                                // layout the offline branch above parses.
                                recData = ("7EHB" + cmdLine + "21F");
                                io.UpdateCmd(ref idx, "HALF_BRIGDE", recData);
                                string desStr = BridgeVal.ToString("X2") + "h";
                                io.UpdateDescr(ref io, "HALF_BRIGDE", desStr);
                            }
                            error = 0; // (Configurator.SUCCESS);
                        }
                        else
                            error = 12; //(IO_CMD_REC_ERROR);
                    }

                    break;
                #endregion (7016N)
                default:
                    // Modbus and all other protocol values return 13.
                    error = 13; //INVALID_PROTOCOL_SETTING;
                    break;
            }
            return error;
        }

        /// <summary>
        /// Subroutine name: SetAI_Bridge
        ///
        /// Purpose: set the half bridge setting
        ///
        /// Calls:   io.doDCONCmd, io.SetCmd
        /// </summary>
        public static short SetAI_Bridge(CIO io, ref CmdDebug p, short BridgeVal)
        {
            short error = 0;
            short recLen = 0;
            short rspLen = 0;
            p.cmdType = 11; // "SET";

            // Only -1 and 0 lead to a send, and only for moduleType -1 modules. Others break out
            // with 0, and unhandled protocols get 13.
            switch (io.useProtocol)
            { // Assemble DCON command
                case (-1): // = not yet query/pass query
                case 0: // = not supported module
                    string sCmd = String.Empty;
                    string recData = String.Empty;
                    if (io.module.moduleType == -1)
                    {
                        // The command is "~AAHB" followed by the value as two hex digits; address
                        // 1 with value 5 gives "~01HB05", and "HB05" is stored under the "7E"
                        // prefix code.
                        if (io.module.moduleType == -1)
                            sCmd = String.Format(("~{0:X2}HB{1:X2}"),
                              io.netAddress, BridgeVal);
                        else
                            sCmd = String.Format("@{0:X2}S{1}HB{2:X2}",
                              io.netAddress, io.slotLocate, BridgeVal);
                        p.cmd = sCmd;
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            int idx = -1;
                            string cmdLine = String.Empty;
                            cmdLine = sCmd.Substring(3);
                            io.SetCmd(ref idx, Convert.ToByte(sCmd[0]).ToString("X2"),
                              "HALF_BRIGDE", cmdLine, ref recData);
                            if (idx < 0)
                                error = 15; // (IO_CMD_REC_NOT_VALID);
                            else
                                error = 0; // (Configurator.SUCCESS);
                        }
                        // Online, the exchange result replaces the SetCmd bookkeeping result.
                        if (!io.isOffline)
                            error =
                              io.doDCONCmd(p, ref rspLen, p.cmd, ref recData, ref recLen);
                        if (error == 0)
                        {
                            p.responseTime = recLen;
                            p.rec = recData;
                            if (recData[0] != '!')
                                error = 12; //(IO_CMD_REC_ERROR);
                        }
                        // The DCON path returns here directly, so the shared return at the end is
                        // reached only by module types that send nothing and by the default.
                        return error;
                    }
                    break;
                default:
                    error = 13; //INVALID_PROTOCOL_SETTING;
                    break;
            }
            return error;

        }

        /// <summary>
        /// Subroutine name: Set16_ExcitationAO.
        ///
        /// Purpose: Command to set the new excitatuion AO for 7016.
        ///
        /// Calls:   io.doDCONCmd, io.SetCmd
        /// </summary>
        public static short Set16_ExcitationAO(CIO io, ref CmdDebug p, float excitation)
        {
            short error = 0;
            short recLen = 0;
            short rspLen = 0;
            // The command name matches neither offline record name; the record itself is stored
            // under "EXCITATION_AO".
            p.cmdType = 11; //"SET";
            p.cmdName = "7016_EXCITATION_AO";

            switch (io.useProtocol)
            {
                case (-1): // = not yet query/pass query
                case 0: // = not supported module
                    string sCmd = String.Empty;
                    string recData = String.Empty;
                    // For zero and positive values a '+' is inserted before the number formatted
                    // by Utility.Float2Str. Negative values carry the minus sign of the formatted
                    // number instead.
                    if (io.module.moduleType == -1)
                    {
                        if (excitation >= 0)
                            sCmd = String.Format(("${0:X2}S+{1}"), io.netAddress,
                              Utility.Float2Str(excitation, 2, 3));//$013S+10.0000
                        else
                            sCmd = String.Format(("${0:X2}S{1}"), io.netAddress,
                              Utility.Float2Str(excitation, 2, 3));
                    }
                    else
                    {
                        // Modules other than moduleType -1 get the slot inserted after the
                        // address, giving "$AASs" followed by 'S' and the signed value.
                        if (excitation >= 0)
                            sCmd = String.Format(("${0:X2}S{1}S+{2}"), io.netAddress,
                              io.slotLocate, Utility.Float2Str(excitation, 2, 3));
                        else
                            sCmd = String.Format(("${0:X2}S{1}S{2}"), io.netAddress,
                              io.slotLocate, Utility.Float2Str(excitation, 2, 3));
                    }
                    p.cmd = sCmd;
                    // The text after "$AA" is stored under "EXCITATION_AO" with prefix code "24",
                    // the hex of '$'. A negative idx gives 15 unless an online exchange replaces
                    // it.
                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        int idx = -1;
                        string cmdLine = sCmd.Substring(3);
                        io.SetCmd(ref idx, Convert.ToByte(sCmd[0]).ToString("X2"),
                          "EXCITATION_AO", cmdLine, ref recData);
                        if (idx < 0)
                            error = 15; // (IO_CMD_REC_NOT_VALID);
                        else
                            error = 0; // (Configurator.SUCCESS);
                    }
                    // Unlike the other DCON setters here, this one sends for every module type,
                    // using the slot form built above.
                    if (!io.isOffline)
                        error = io.doDCONCmd(p, ref rspLen, p.cmd, ref recData, ref recLen);

                    if (error == 0)
                    {
                        p.responseTime = recLen;
                        p.rec = recData;
                        if (recData[0] != '!')
                            error = 12; //(IO_CMD_REC_ERROR);
                    }
                    break;
                default:
                    // Protocol values other than -1 and 0 return 13 without sending.
                    error = 13; //(INVALID_PROTOCOL_SETTING);
                    break;
            }
            return error;
        }
        #endregion

        #endregion

    }
}
