/*
 * Reads and writes power-on and PIR sensor settings on I/O modules, and sends slot-level power-on
 * and DI/O configuration commands; every method returns a short status code. Most settings come as
 * a Set/Get pair that switches on io.useProtocol. On DCON, the pair formats an ASCII command for
 * A000-type modules and accepts a reply that starts with '!'. On Modbus, it asks ModbusTable for
 * the register and falls back to fixed addresses. When a module keeps an offline command list,
 * DCON Sets record the command through io.SetCmd, and DCON Gets build a simulated reply from that
 * stored entry; a live call replaces the simulated reply unless io.isOffline is set. After a
 * successful DCON read, the stored entry is rewritten, and a successful Modbus read taken before
 * io.hasFinishFirstUpdate is written back through the matching Set.
 */
using System;

namespace LANNOTRA
{
    public static partial class DIOProtocol
    {
        #region "System-related function protocols"
        //
        //Power on delay time
        //
        public static short GetONDelayTime(CIO io, ref CmdDebug p, ref short delayTime)
        {
            #region "Ready for general"
            // Reads the power-on delay into delayTime and adds it to the description with an "ms"
            // suffix. delayTime changes only when a reply is accepted; on any failure it keeps the
            // caller's value. The command name POWERON_DELAY_TIME also serves as the key of the
            // offline command-list entry.
            short ResponseTime = 0;
            short timeOut = 0;
            short iRetVal = 0;
            int rw = -1;
            string tmpOutput = string.Empty;
            string SQL = string.Empty;
            string sCmd = string.Empty;
            // The two flags are OR-ed, so the debug record carries both the I/O-get bit and the
            // cyclic bit.
            p.cmdType = CommandDebug.CT_IO_GET | CommandDebug.CO_CYCLE;
            p.cmdName = "POWERON_DELAY_TIME";
            #endregion

            switch (io.useProtocol)
            {
                case CIO.USE_UNDEFINE:
                case CIO.USE_DCON:

                    #region "A-series and Multi-sensor device settings"
                    string cmd = string.Empty;
                    string res = string.Empty;
                    // Only A000-type modules get a command string; for any other module type cmd
                    // stays empty and p.cmd records the empty string. With netAddress 1 the query
                    // is "$01LC3".
                    if (io.module.moduleType == CExtModuleTable.MODTYPE_A000)
                        cmd = string.Format("${0:X2}LC3", io.netAddress);
                    p.cmd = cmd;

                    // Offline simulation runs when the module keeps a command list and is not
                    // remote8K. It builds a fake reply from the stored entry so that a module with
                    // no live link still yields a value. The stored entry has the shape "24LC2" +
                    // value + "21F", as written further down after a live read.
                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        #region "debug"
                        rw = -1;
                        SQL = "POWERON_DELAY_TIME";
                        sCmd = io.GetCmd(SQL, ref rw);
                        // A missing entry, either empty text or a negative row, sets
                        // PROTOCL_E_OBJECT_IS_NULL and leaves res empty. That code is what gets
                        // returned unless a live call follows and replaces it.
                        if (sCmd == string.Empty || rw < 0)
                        {
                            iRetVal = Var.PROTOCL_E_OBJECT_IS_NULL;
                        }
                        else
                        {
                            // Parses the two hex digits just before the last character into one
                            // character, which becomes the first character of the simulated reply.
                            // For an entry ending in "21F", "21" is 0x21, the character '!', which
                            // is what the reply check below requires.
                            string addredc = Convert.ToChar(Convert.ToByte(sCmd.Substring(sCmd.Length - 3, 2), 16)).ToString();
                            string var0 = string.Empty;
                            // PIR130 entries carry the same "24LC2" prefix as other modules (its
                            // list and the entry written below), so the value starts at index 5.
                            if (io.module.ID == "PIR130")
                            {
                                var0 = sCmd.Substring(5, 4);
                            }
                            else
                            {
                                var0 = sCmd.Substring(5, 4);
                            }
                            // The simulated reply has the same layout as a live one: that
                            // character, the two-digit hex address, then the four value digits.
                            // With netAddress 1 and a stored value of "01F4", it is "!0101F4".
                            res = string.Format("{0}{1:X2}{2}", addredc, io.netAddress, var0);
                            iRetVal = 0;
                        }
                        #endregion
                    }
                    // A live call is made unless the module is offline. Its return code overwrites
                    // whatever the simulation set, and res is passed by reference for the reply.
                    // When a live link exists, the simulation above still runs first, but its code
                    // is replaced here.
                    if (!io.isOffline)
                    {
                        iRetVal = io.doDCONCmd(p, ref ResponseTime, cmd, ref res, ref timeOut);
                    }
                    // A reply is accepted only when the status is 0, the text is non-empty and it
                    // starts with '!'. Checking Length before res[0] keeps an empty reply from
                    // being indexed.
                    if ((iRetVal == 0) && (res.Length > 0) && (res[0] == '!'))
                    {
                        p.responseTime = timeOut;
                        p.rec = res;
                        // The four hex digits after '!' and the two-digit address hold the delay:
                        // "!0101F4" gives "01F4", which is 500. With base 16, Convert.ToInt16
                        // reads "FFFF" as -1 rather than throwing.
                        delayTime = Convert.ToInt16(res.Substring(3, 4), 16);
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            #region "debug"
                            rw = -1;
                            SQL = "POWERON_DELAY_TIME";
                            // This GetCmd call is made only to find the row rw of the entry; the
                            // text it returns is replaced straight away by the rebuilt entry.
                            sCmd = io.GetCmd(SQL, ref rw);
                            string var0 = res.Substring(3); //remove "!01"
                            // Everything after "!01" is wrapped in the same "24LC2" … "21F" frame
                            // that the simulation parses. The next offline read therefore returns
                            // the value just read from the live module.
                            sCmd = "24LC2" + var0 + "21F";
                            io.UpdateCmd(ref rw, SQL, sCmd);

                            // For example, the value 500 is stored in the description as "500ms".
                            tmpOutput = delayTime.ToString() + "ms";
                            io.UpdateDescr(ref io, SQL, tmpOutput);
                            #endregion
                        }

                        if (res[0] != '!')
                        {
                            iRetVal = Var.PROTOCL_E_USE_PROTOCOL_ERROR;
                        }
                    }
                    else if (iRetVal == 0)
                    {
                        // A status of 0 with an empty reply, or with a reply not starting with
                        // '!', becomes PROTOCL_E_USE_PROTOCOL_ERROR. A nonzero status from the
                        // call or from the simulation is returned unchanged.
                        iRetVal = Var.PROTOCL_E_USE_PROTOCOL_ERROR;
                    }
                    #endregion
                    break;

                case CIO.USE_MODBUS_RTU:
                case CIO.USE_MODBUS_ASCII:
                case CIO.USE_MODBUS_TCP:
                
                    #region "Get capability of device module"                               
                    
                    // These are the default registers used when ModbusTable has no entry for this
                    // command. GetModbus receives both by reference and may replace them. The
                    // fallback branch below assigns the same numbers again, so a failed lookup
                    // always reads start 0x0003, address 0x0203.
                    ushort start_mem_id = 0x003, address = 0x203;
                    string tmpMsg = string.Empty;

                     // A false result from the table only logs "not supported" through
                     // Document.TLog; the read still goes ahead on the fallback registers.
                     if (!ModbusTable.GetModbus(io, ref p, ref start_mem_id, ref address))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        address = 0x0203; //from user manual
                         start_mem_id = 0x0003;
                    }                    
                    #endregion

                    #region "Read value from module via Modbus I/F"
                    ushort value = 0;
                    // modReadInt fills value through its ref parameter, and value is copied out
                    // only when the status equals PROTOCL_SUCCESS. Any other status is returned as
                    // is, and delayTime is left alone.
                    iRetVal = ModFun.modReadInt(io, ref p, start_mem_id, address, ref value);
                    
                    if (iRetVal == Var.PROTOCL_SUCCESS)
                    {
                        // The unsigned register value is cast to short, so contents above 32767
                        // come out negative; for example, 65535 becomes -1.
                        delayTime = (short)value;
                        tmpOutput = delayTime.ToString();
                        tmpOutput = tmpOutput + "ms";
                        io.UpdateDescr(ref io, p.cmdName, tmpOutput);

                        #region "Sometimes the widget could not able to sync to device value, so needs force to update device"
                        // Until the module's first update has finished, the value just read is
                        // written straight back through SetONDelayTime. The write uses a fresh
                        // CmdDebug marked CAPTION_SET with needUpdateSetCmd set, so the caller's p
                        // is not changed. The write's return code is ignored, and the read's
                        // status is what gets returned.
                        if (!io.hasFinishFirstUpdate)
                        {
                            CmdDebug debugTmp = new CmdDebug(CommandDebug.CAPTION_SET);
                            debugTmp.needUpdateSetCmd = true;
                            SetONDelayTime(io, ref debugTmp, delayTime);
                            debugTmp.needUpdateSetCmd = false;
                        }
                        #endregion 
                    }
                    #endregion
                    break;

                default:
                    // Any protocol other than undefined, DCON or the three Modbus kinds gets
                    // PROTOCL_E_PARM_ERROR, and no I/O is done.
                    iRetVal = Var.PROTOCL_E_PARM_ERROR;
                    break;
            }

            return iRetVal;
        }

        //
        //PIR Inactive Output Timer
        //
        public static short SetPIR_InactiveOutputTime(CIO io, ref CmdDebug p, short inactiveTime)
        {
            // Writes the PIR inactive output time. A DCON set returns no value, so only
            // p.responseTime and p.rec change on success. On Modbus the value is written as one
            // integer register.
            short ResponseTime = 0;
            short timeOut = 0;
            short iRetVal = 0;

            p.cmdType = CommandDebug.CT_IO_SET;
            p.cmdName = "PIR_POWERON_INACTIVE_TIME";
            // Values at or above CEvents.PIR_INACTIVE_MAX_TIME are clamped to that maximum before
            // either protocol branch sees them; negative values pass through unchanged.
            if (inactiveTime >= CEvents.PIR_INACTIVE_MAX_TIME) inactiveTime = CEvents.PIR_INACTIVE_MAX_TIME;

            switch (io.useProtocol)
            {
                case CIO.USE_UNDEFINE:
                case CIO.USE_DCON:

                    #region "A-series and Multi-sensor device settings"
                    string cmd = string.Empty;
                    string res = string.Empty;
                    if (io.module.moduleType == CExtModuleTable.MODTYPE_A000)
                        cmd = string.Format("${0:X2}LCD{1:X2}", io.netAddress, inactiveTime);
                    p.cmd = cmd;

                    // Offline record for a set: the command minus its first three characters
                    // becomes the stored value ("LCD0A" in the example). The hex code of the first
                    // character ("24" for '$') is passed alongside it. SetCmd reports the row in
                    // rw, and whatever res holds afterwards goes through the same reply check as a
                    // live answer.
                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        #region "debug"
                        int rw = -1;
                        string val = cmd.Substring(3);
                        string addredc = string.Format("{0:X2}", Convert.ToByte(cmd[0]));
                        string descr = "PIR_POWERON_INACTIVE_TIME";
                        io.SetCmd(ref rw, addredc, descr, val, ref res);

                        // A negative row means nothing was recorded and yields
                        // PROTOCL_E_OBJECT_IS_NULL; a live call below overwrites that code.
                        if (rw < 0)
                        {
                            iRetVal = Var.PROTOCL_E_OBJECT_IS_NULL;
                        }
                        else
                        {
                            iRetVal = 0;
                        }
                        #endregion
                    }
                    if (!io.isOffline)
                    {
                        iRetVal = io.doDCONCmd(p, ref ResponseTime, cmd, ref res, ref timeOut);
                    }
                    // The acceptance rule matches the reads: status 0 and a non-empty reply
                    // starting with '!'. Since a set returns no value, only the timing and the raw
                    // reply are copied into p.
                    if ((iRetVal == 0) && (res.Length > 0) && (res[0] == '!'))
                    {
                        p.responseTime = timeOut;
                        p.rec = res;
                        if (res[0] != '!')
                        {
                            iRetVal = Var.PROTOCL_E_USE_PROTOCOL_ERROR;
                        }
                    }
                    else if (iRetVal == 0)
                    {
                        iRetVal = Var.PROTOCL_E_USE_PROTOCOL_ERROR;
                    }
                    #endregion
                    break;

                case CIO.USE_MODBUS_RTU:
                case CIO.USE_MODBUS_ASCII:
                case CIO.USE_MODBUS_TCP:
                    #region "Get capability of device module"
                    
                    // Only address is used by the write; start_mem_id is passed to GetModbus for
                    // the lookup but is never handed to modWriteInt.
                    ushort address = 0x203;
                    ushort start_mem_id = 0;
                    string tmpMsg = string.Empty;

                    //
                    //check ModbusTable first
                    //
                    if (!ModbusTable.GetModbus(io, ref p, ref start_mem_id, ref address))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        
                        // Without a table entry the write goes to register 0x0205, the same
                        // fallback register that GetPIR_InactiveOutputTime reads.
                        address = 0x0205;
                    }

                    #endregion

                    #region "Write value to module via Modbus I/F"
                    // The clamped value is written as one integer register, and modWriteInt's
                    // status is returned unchanged.
                    iRetVal = ModFun.modWriteInt(io, ref p, address, inactiveTime);                    
                   #endregion

                    break;

                default:
                    iRetVal = Var.PROTOCL_E_PARM_ERROR;
                    break;
            }

            return iRetVal;
        }

        /// <summary>
        /// Reads the PIR inactive output time into inactiveTime and shows it with a "sec" suffix.
        /// The flow matches GetONDelayTime, except that the DCON value is two hex digits instead of
        /// four. inactiveTime changes only when a read succeeds.
        /// </summary>
        public static short GetPIR_InactiveOutputTime(CIO io, ref CmdDebug p, ref short inactiveTime)
        {
            #region "Ready for general"
            short ResponseTime = 0;
            short timeOut = 0;
            short iRetVal = 0;
            int rw = -1;
            string tmpOutput = string.Empty;
            string SQL = string.Empty;
            string sCmd = string.Empty;
            p.cmdType = CommandDebug.CT_IO_GET | CommandDebug.CO_CYCLE;
            p.cmdName = "PIR_POWERON_INACTIVE_TIME";
            #endregion

            switch (io.useProtocol)
            {
                case CIO.USE_UNDEFINE:
                case CIO.USE_DCON:

                    #region "A-series and Multi-sensor device settings"
                    string cmd = string.Empty;
                    string res = string.Empty;
                    if (io.module.moduleType == CExtModuleTable.MODTYPE_A000)
                        cmd = string.Format("${0:X2}LCE", io.netAddress);
                    p.cmd = cmd;

                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        #region "debug"
                        rw = -1;
                        SQL = "PIR_POWERON_INACTIVE_TIME";
                        sCmd = io.GetCmd(SQL, ref rw);
                        if (sCmd == string.Empty || rw < 0)
                        {
                            iRetVal = Var.PROTOCL_E_OBJECT_IS_NULL;
                        }
                        else
                        {
                            string addredc = Convert.ToChar(Convert.ToByte(sCmd.Substring(sCmd.Length - 3, 2), 16)).ToString();
                            string var0 = string.Empty;
                            // The stored entry is "24LCD" + value + "21F", so the two value digits
                            // start at index 5. For example, "24LCD0A21F" gives "0A", and with
                            // netAddress 1 the simulated reply is "!010A".
                            var0 = sCmd.Substring(5, 2);
                            res = string.Format("{0}{1:X2}{2}", addredc, io.netAddress, var0);
                            iRetVal = 0;
                        }
                        #endregion
                    }
                    if (!io.isOffline)
                    {
                        iRetVal = io.doDCONCmd(p, ref ResponseTime, cmd, ref res, ref timeOut);
                    }
                    if ((iRetVal == 0) && (res.Length > 0) && (res[0] == '!'))
                    {
                        p.responseTime = timeOut;
                        p.rec = res;
                        // The two hex digits after "!01" hold the time: "!010A" yields 10. Only
                        // these two digits are parsed, even though the whole tail of the reply is
                        // stored below.
                        inactiveTime = Convert.ToInt16(res.Substring(3, 2), 16);
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            #region "debug"
                            rw = -1;
                            SQL = "PIR_POWERON_INACTIVE_TIME";
                            sCmd = io.GetCmd(SQL, ref rw);
                            string var0 = res.Substring(3); //remove "!01"
                            // Rebuilds the set-form entry from the live reply, so that later
                            // offline reads of this setting return the value just read.
                            sCmd = "24LCD" + var0 + "21F";
                            io.UpdateCmd(ref rw, SQL, sCmd);

                            tmpOutput = inactiveTime.ToString() + "sec";
                            io.UpdateDescr(ref io, SQL, tmpOutput);
                            #endregion
                        }

                        if (res[0] != '!')
                        {
                            iRetVal = Var.PROTOCL_E_USE_PROTOCOL_ERROR;
                        }
                    }
                    else if (iRetVal == 0)
                    {
                        iRetVal = Var.PROTOCL_E_USE_PROTOCOL_ERROR;
                    }
                    #endregion
                    break;

                case CIO.USE_MODBUS_RTU:
                case CIO.USE_MODBUS_ASCII:
                case CIO.USE_MODBUS_TCP:

                    #region "Get capability of device module"
                    
                    // Default registers for the read are start 0x003 and address 0x205. The
                    // fallback branch assigns them again when the table lookup fails.
                    ushort start_mem_id = 0x003, address = 0x205;
                    string tmpMsg = string.Empty;

                    if (!ModbusTable.GetModbus(io, ref p, ref start_mem_id, ref address))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        start_mem_id = 0x003;
                        address = 0x205;
                    }
                    #endregion

                    #region "Read value from module via Modbus I/F"
                    ushort value = 0;
                    
                    iRetVal = ModFun.modReadInt(io, ref p, start_mem_id, address, ref value);

                    if (iRetVal == Var.PROTOCL_SUCCESS)
                    {
                        // The unsigned register is cast to short, then shown in the description
                        // with "sec", for example "10sec".
                        inactiveTime = (short)value;
                        tmpOutput = inactiveTime.ToString();
                        tmpOutput = tmpOutput + "sec";
                        io.UpdateDescr(ref io, p.cmdName, tmpOutput);

                        #region "Sometimes the widget could not able to sync to device value, so needs force to update device"
                        // The write-back goes through SetPIR_InactiveOutputTime, which clamps to
                        // PIR_INACTIVE_MAX_TIME. The value written can therefore differ from the
                        // one this method returns.
                        if (!io.hasFinishFirstUpdate)
                        {
                            CmdDebug debugTmp = new CmdDebug(CommandDebug.CAPTION_SET);
                            debugTmp.needUpdateSetCmd = true;
                            SetPIR_InactiveOutputTime(io, ref debugTmp, inactiveTime);
                            debugTmp.needUpdateSetCmd = false;
                        }
                        #endregion 
                    }
                    #endregion
                    break;

                default:
                    iRetVal = Var.PROTOCL_E_PARM_ERROR;
                    break;
            }
            return iRetVal;
        }

        //
        //PIR_Luminance
        //
        public static short SetPIR_Luminance(CIO io, ref CmdDebug p, short value)
        {
            // Writes the PIR luminance setting. No range check is made here: DCON sends the value
            // as hex digits, and Modbus writes it as one integer register.
            short ResponseTime = 0;
            short timeOut = 0;
            short iRetVal = 0;

            p.cmdType = CommandDebug.CT_IO_SET;
            p.cmdName = "PIR_LUMINANCE";

            switch (io.useProtocol)
            {
                case CIO.USE_UNDEFINE:
                case CIO.USE_DCON:

                    #region "A-series and Multi-sensor device settings"
                    string cmd = string.Empty;
                    string res = string.Empty;
                    if (io.module.moduleType == CExtModuleTable.MODTYPE_A000)
                        cmd = string.Format("${0:X2}LC5C0{1:X2}", io.netAddress, value);
                    p.cmd = cmd;

                    // The offline record stores "LC5C0C8" (for the example) under PIR_LUMINANCE,
                    // which is the key GetPIR_Luminance looks up.
                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        #region "debug"
                        int rw = -1;
                        string val = cmd.Substring(3);
                        string addredc = string.Format("{0:X2}", Convert.ToByte(cmd[0]));
                        string descr = "PIR_LUMINANCE";
                        io.SetCmd(ref rw, addredc, descr, val, ref res);

                        if (rw < 0)
                        {
                            iRetVal = Var.PROTOCL_E_OBJECT_IS_NULL;
                        }
                        else
                        {
                            iRetVal = 0;
                        }
                        #endregion
                    }
                    if (!io.isOffline)
                    {
                        iRetVal = io.doDCONCmd(p, ref ResponseTime, cmd, ref res, ref timeOut);
                    }
                    if ((iRetVal == 0) && (res.Length > 0) && (res[0] == '!'))
                    {
                        p.responseTime = timeOut;
                        p.rec = res;
                        if (res[0] != '!')
                        {
                            iRetVal = Var.PROTOCL_E_USE_PROTOCOL_ERROR;
                        }
                    }
                    else if (iRetVal == 0)
                    {
                        iRetVal = Var.PROTOCL_E_USE_PROTOCOL_ERROR;
                    }
                    #endregion
                    break;

                case CIO.USE_MODBUS_RTU:
                case CIO.USE_MODBUS_ASCII:
                case CIO.USE_MODBUS_TCP:

                    #region "Get capability of device module"
                    
                    // Without a table entry the write goes to register 0x1f1; start_mem_id is used
                    // only for the lookup.
                    ushort start_mem_id = 0, address = 0x1f1;
                    string tmpMsg = string.Empty;

                    if (!ModbusTable.GetModbus(io, ref p, ref start_mem_id, ref address))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        
                        //from user manual
                        address = 0x1f1;
                    }
                    
                    #endregion

                    #region "Write value to module via Modbus I/F"
                    iRetVal = ModFun.modWriteInt(io, ref p, address, value);
                    #endregion

                    break;

                default:
                    iRetVal = Var.PROTOCL_E_PARM_ERROR;
                    break;
            }

            return iRetVal;
        }

        /// <summary>
        /// Reads the PIR luminance into value. The description holds the bare number with no unit.
        /// The flow matches the other reads, with a two-hex-digit DCON value, and value changes
        /// only on success.
        /// </summary>
        public static short GetPIR_Luminance(CIO io, ref CmdDebug p, ref short value)
        {
            #region "Ready for general"
            short ResponseTime = 0;
            short timeOut = 0;
            short iRetVal = 0;
            int rw = -1;
            string tmpOutput = string.Empty;
            string SQL = string.Empty;
            string sCmd = string.Empty;
            p.cmdType = CommandDebug.CT_IO_GET | CommandDebug.CO_CYCLE;
            p.cmdName = "PIR_LUMINANCE";
            #endregion

            switch (io.useProtocol)
            {
                case CIO.USE_UNDEFINE:
                case CIO.USE_DCON:

                    #region "A-series and Multi-sensor device settings"
                    string cmd = string.Empty;
                    string res = string.Empty;
                    if (io.module.moduleType == CExtModuleTable.MODTYPE_A000)
                        cmd = string.Format("${0:X2}LC6C0", io.netAddress);
                    p.cmd = cmd;

                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        #region "debug"
                        rw = -1;
                        SQL = "PIR_LUMINANCE";
                        sCmd = io.GetCmd(SQL, ref rw);
                        if (sCmd == string.Empty || rw < 0)
                        {
                            iRetVal = Var.PROTOCL_E_OBJECT_IS_NULL;
                        }
                        else
                        {
                            string addredc = Convert.ToChar(Convert.ToByte(sCmd.Substring(sCmd.Length - 3, 2), 16)).ToString();
                            string var0 = string.Empty ;
                            // For example, "24LC5C0C821F" yields "C8", and the simulated reply
                            // becomes "!01C8".
                            var0 = sCmd.Substring(7, 2);
                            res = string.Format("{0}{1:X2}{2}", addredc, io.netAddress, var0);
                            iRetVal = 0;
                        }
                        #endregion
                    }
                    if (!io.isOffline)
                    {
                        iRetVal = io.doDCONCmd(p, ref ResponseTime, cmd, ref res, ref timeOut);
                    }
                    if ((iRetVal == 0) && (res.Length > 0) && (res[0] == '!'))
                    {
                        p.responseTime = timeOut;
                        p.rec = res;
                        // "!01C8" gives 200; only the two digits after "!01" are parsed.
                        value = Convert.ToInt16(res.Substring(3, 2), 16);
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            #region "debug"
                            rw = -1;
                            SQL = "PIR_LUMINANCE";
                            sCmd = io.GetCmd(SQL, ref rw);
                            string var0 = res.Substring(3); //remove "!01"
                            // Writes the live value back into the set-form entry that the
                            // simulation above parses.
                            sCmd = "24LC5C0" + var0 + "21F";
                            io.UpdateCmd(ref rw, SQL, sCmd);

                            tmpOutput = value.ToString();
                            io.UpdateDescr(ref io, SQL, tmpOutput);
                            #endregion
                        }

                        if (res[0] != '!')
                        {
                            iRetVal = Var.PROTOCL_E_USE_PROTOCOL_ERROR;
                        }
                    }
                    else if (iRetVal == 0)
                    {
                        iRetVal = Var.PROTOCL_E_USE_PROTOCOL_ERROR;
                    }
                    #endregion
                    break;

                case CIO.USE_MODBUS_RTU:
                case CIO.USE_MODBUS_ASCII:
                case CIO.USE_MODBUS_TCP:

                    #region "Get capability of device module"
                   
                    // Default registers for the read are start 0x003 and address 0x1f1. The
                    // fallback branch restores them when the table has no entry.
                    ushort start_mem_id = 0x003, address = 0x1f1;
                    string tmpMsg = string.Empty;

                    if (!ModbusTable.GetModbus(io, ref p, ref start_mem_id, ref address))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        
                        //from user manual
                        start_mem_id = 0x003;
                        address = 0x1f1;
                    }
                    #endregion

                    #region "Read value from module via Modbus I/F"
                    ushort tmpValue = 0;
                    
                    iRetVal = ModFun.modReadInt(io, ref p, start_mem_id, address, ref tmpValue);

                    if (iRetVal == Var.PROTOCL_SUCCESS)
                    {
                        // The cast to short turns register contents above 32767 into negative
                        // numbers.
                        value = (short)tmpValue;
                        tmpOutput = value.ToString();
                        io.UpdateDescr(ref io, p.cmdName, tmpOutput);

                        #region "Sometimes the widget could not able to sync to device value, so needs force to update device"
                        // Before the first update has finished, the value read is written back
                        // through SetPIR_Luminance on a separate CmdDebug; that write's status is
                        // not used.
                        if (!io.hasFinishFirstUpdate)
                        {
                            CmdDebug debugTmp = new CmdDebug(CommandDebug.CAPTION_SET);
                            debugTmp.needUpdateSetCmd = true;
                            SetPIR_Luminance(io, ref debugTmp, value);
                            debugTmp.needUpdateSetCmd = false;
                        }
                        #endregion 
                    }
                    #endregion
                    break;

                default:
                    iRetVal = Var.PROTOCL_E_PARM_ERROR;
                    break;
            }
            return iRetVal;
        }

        //
        //PIR ON delay time
        //
        public static short SetPIR_ONDelayTime(CIO io, ref CmdDebug p, short delayTime)
        {
            // Writes the PIR ON delay. The offline entry is stored under descr "PIR_ON_DELAY"
            // rather than under the command name PIR_ON_DELAY_TIME, and GetPIR_ONDelayTime looks
            // up that same shorter key.
            short ResponseTime = 0;
            short timeOut = 0;
            short iRetVal = 0;

            p.cmdType = CommandDebug.CT_IO_SET;
            p.cmdName = "PIR_ON_DELAY_TIME";

            switch (io.useProtocol)
            {
                case CIO.USE_UNDEFINE:
                case CIO.USE_DCON:

                    #region "A-series and Multi-sensor device settings"
                    string cmd = string.Empty;
                    string res = string.Empty;
                    if (io.module.moduleType == CExtModuleTable.MODTYPE_A000)
                        cmd = string.Format("${0:X2}LC7C0{1:X2}", io.netAddress, delayTime);
                    p.cmd = cmd;

                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        #region "debug"
                        int rw = -1;
                        string val = cmd.Substring(3);
                        string addredc = string.Format("{0:X2}", Convert.ToByte(cmd[0]));
                        string descr = "PIR_ON_DELAY";
                        io.SetCmd(ref rw, addredc, descr, val, ref res);

                        if (rw < 0)
                        {
                            iRetVal = Var.PROTOCL_E_OBJECT_IS_NULL;
                        }
                        else
                        {
                            iRetVal = 0;
                        }
                        #endregion
                    }
                    if (!io.isOffline)
                    {
                        iRetVal = io.doDCONCmd(p, ref ResponseTime, cmd, ref res, ref timeOut);
                    }
                    if ((iRetVal == 0) && (res.Length > 0) && (res[0] == '!'))
                    {
                        p.responseTime = timeOut;
                        p.rec = res;
                        if (res[0] != '!')
                        {
                            iRetVal = Var.PROTOCL_E_USE_PROTOCOL_ERROR;
                        }
                    }
                    else if (iRetVal == 0)
                    {
                        iRetVal = Var.PROTOCL_E_USE_PROTOCOL_ERROR;
                    }
                    #endregion
                    break;

                case CIO.USE_MODBUS_RTU:
                case CIO.USE_MODBUS_ASCII:
                case CIO.USE_MODBUS_TCP:

                    #region "Get capability of device module"
                   
                    // start_mem_id starts at 0x006 for the table lookup, but the write uses only
                    // address, which falls back to 0x200 when the table has no entry.
                    ushort address = 0x200;
                    ushort start_mem_id = 0x006;
                    string tmpMsg = string.Empty;

                    if (!ModbusTable.GetModbus(io, ref p, ref start_mem_id, ref address))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        
                        //from user manual
                        address = 0x200;
                    }
                    #endregion

                    #region "Write value to module via Modbus I/F"
                    iRetVal = ModFun.modWriteInt(io, ref p, address, delayTime);
                   #endregion

                    break;
                
                default:
                    iRetVal = Var.PROTOCL_E_PARM_ERROR;
                    break;
            }

            return iRetVal;
        }

        /// <summary>
        /// Reads the PIR ON delay into delayTime and shows it with an "ms" suffix. The flow matches
        /// the other two-digit reads, and delayTime changes only on success.
        /// </summary>
        public static short GetPIR_ONDelayTime(CIO io, ref CmdDebug p, ref short delayTime)
        {
            #region "Ready for general"
            short ResponseTime = 0;
            short timeOut = 0;
            short iRetVal = 0;
            int rw = -1;
            string tmpOutput = string.Empty;
            string SQL = string.Empty;
            string sCmd = string.Empty;
            p.cmdType = CommandDebug.CT_IO_GET | CommandDebug.CO_CYCLE;
            p.cmdName = "PIR_ON_DELAY_TIME";
            #endregion

            switch (io.useProtocol)
            {
                case CIO.USE_UNDEFINE:
                case CIO.USE_DCON:

                    #region "A-series and Multi-sensor device settings"
                    string cmd = string.Empty;
                    string res = string.Empty;
                    if (io.module.moduleType == CExtModuleTable.MODTYPE_A000)
                        cmd = string.Format("${0:X2}LC8C0", io.netAddress);
                    p.cmd = cmd;

                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        #region "debug"
                        rw = -1;
                        // The offline lookup key is "PIR_ON_DELAY", matching what
                        // SetPIR_ONDelayTime records, not p.cmdName.
                        SQL = "PIR_ON_DELAY";
                        sCmd = io.GetCmd(SQL, ref rw);
                        if (sCmd == string.Empty || rw < 0)
                        {
                            iRetVal = Var.PROTOCL_E_OBJECT_IS_NULL;
                        }
                        else
                        {
                            string addredc = Convert.ToChar(Convert.ToByte(sCmd.Substring(sCmd.Length - 3, 2), 16)).ToString();
                            string var0 = string.Empty; 
                            var0 = sCmd.Substring(7, 2);
                            res = string.Format("{0}{1:X2}{2}", addredc, io.netAddress, var0);
                            iRetVal = 0;
                        }
                        #endregion
                    }
                    if (!io.isOffline)
                    {
                        iRetVal = io.doDCONCmd(p, ref ResponseTime, cmd, ref res, ref timeOut);
                    }
                    if ((iRetVal == 0) && (res.Length > 0) && (res[0] == '!'))
                    {
                        p.responseTime = timeOut;
                        p.rec = res;
                        // The two hex digits after "!01" hold the delay: "!0132" gives 50.
                        delayTime = Convert.ToInt16(res.Substring(3, 2), 16);
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            #region "debug"
                            rw = -1;
                            SQL = "PIR_ON_DELAY";
                            sCmd = io.GetCmd(SQL, ref rw);
                            string var0 = res.Substring(3); //remove "!01"
                            sCmd = "24LC7C0" + var0 + "21F";
                            io.UpdateCmd(ref rw, SQL, sCmd);

                            // For example, the value 50 is stored in the description as "50ms".
                            tmpOutput = delayTime.ToString() + "ms";
                            io.UpdateDescr(ref io, SQL, tmpOutput);
                            #endregion
                        }

                        if (res[0] != '!')
                        {
                            iRetVal = Var.PROTOCL_E_USE_PROTOCOL_ERROR;
                        }
                    }
                    else if (iRetVal == 0)
                    {
                        iRetVal = Var.PROTOCL_E_USE_PROTOCOL_ERROR;
                    }
                    #endregion
                    break;

                case CIO.USE_MODBUS_RTU:
                case CIO.USE_MODBUS_ASCII:
                case CIO.USE_MODBUS_TCP:

                    #region "Get capability of device module"

                    // The read falls back to start 0x003 and address 0x200, the same register that
                    // SetPIR_ONDelayTime writes.
                    ushort start_mem_id = 0x003, address = 0x200;
                    string tmpMsg = string.Empty;

                    if (!ModbusTable.GetModbus(io, ref p, ref start_mem_id, ref address))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");

                        //from user manual
                        start_mem_id = 0x003; 
                        address = 0x200;
                    }
                    #endregion

                    #region "Read value from module via Modbus I/F"
                    ushort value = 0;

                    iRetVal = ModFun.modReadInt(io, ref p, start_mem_id, address, ref value);

                    if (iRetVal == Var.PROTOCL_SUCCESS)
                    {
                        delayTime = (short)value;
                        tmpOutput = delayTime.ToString();
                        tmpOutput = tmpOutput + "ms";
                        // The Modbus path keys the description by p.cmdName, "PIR_ON_DELAY_TIME",
                        // whereas the DCON path above uses the shorter "PIR_ON_DELAY".
                        io.UpdateDescr(ref io, p.cmdName, tmpOutput);

                        #region "Sometimes the widget could not able to sync to device value, so needs force to update device"
                        // Before the first update has finished, the value is written back through
                        // SetPIR_ONDelayTime; the write's status is ignored.
                        if (!io.hasFinishFirstUpdate)
                        {
                            CmdDebug debugTmp = new CmdDebug(CommandDebug.CAPTION_SET);
                            debugTmp.needUpdateSetCmd = true;
                            SetPIR_ONDelayTime(io, ref debugTmp, delayTime);
                            debugTmp.needUpdateSetCmd = false;
                        }
                        #endregion 
                    }
                    #endregion
                    break;

                default:
                    iRetVal = Var.PROTOCL_E_PARM_ERROR;
                    break;
            }
            return iRetVal;
        }

        //
        //PIR buzzer mode
        //
        public static short SetPIR_BuzzerMode(CIO io, ref CmdDebug p, short mode)
        {
            // Writes the PIR buzzer mode. DCON sends the mode as hex digits. Modbus writes coils
            // instead of a register, with a separate case for modules whose ID contains "PIR130".
            short ResponseTime = 0;
            short timeOut = 0;
            short iRetVal = 0;

            p.cmdType = CommandDebug.CT_IO_SET;
            p.cmdName = "PIR_BUZZER_MODE";

            switch (io.useProtocol)
            {
                case CIO.USE_UNDEFINE:
                case CIO.USE_DCON:

                    #region "A-series and Multi-sensor device settings"
                    string cmd = string.Empty;
                    string res = string.Empty;
                    if (io.module.moduleType == CExtModuleTable.MODTYPE_A000)
                        cmd = string.Format("${0:X2}LC9C0{1:X2}", io.netAddress, mode);
                    p.cmd = cmd;

                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        #region "debug"
                        int rw = -1;
                        string val = cmd.Substring(3);
                        string addredc = string.Format("{0:X2}", Convert.ToByte(cmd[0]));
                        // The offline entry is stored under PIR_BUZZER_MODE, the key
                        // GetPIR_BuzzerMode reads back.
                        string descr = "PIR_BUZZER_MODE";
                        io.SetCmd(ref rw, addredc, descr, val, ref res);

                        if (rw < 0)
                        {
                            iRetVal = Var.PROTOCL_E_OBJECT_IS_NULL;
                        }
                        else
                        {
                            iRetVal = 0;
                        }
                        #endregion
                    }
                    if (!io.isOffline)
                    {
                        iRetVal = io.doDCONCmd(p, ref ResponseTime, cmd, ref res, ref timeOut);
                    }
                    if ((iRetVal == 0) && (res.Length > 0) && (res[0] == '!'))
                    {
                        p.responseTime = timeOut;
                        p.rec = res;
                        if (res[0] != '!')
                        {
                            iRetVal = Var.PROTOCL_E_USE_PROTOCOL_ERROR;
                        }
                    }
                    else if (iRetVal == 0)
                    {
                        iRetVal = Var.PROTOCL_E_USE_PROTOCOL_ERROR;
                    }
                    #endregion
                    break;

                case CIO.USE_MODBUS_RTU:
                case CIO.USE_MODBUS_ASCII:
                case CIO.USE_MODBUS_TCP:

                    #region "Get capability of device module"
                    
                    ushort address = 0x114;
                    string tmpMsg = string.Empty;
                    byte[] data = new byte[1];
                    // Only the low byte of mode is kept: mode 3 becomes 0x03, and a mode of 256
                    // would become 0x00.
                    data[0] = (byte)(mode & 0xFF);
                    short quality = 0;
                    // IndexOf matches any module ID that contains "PIR130", not only an exact
                    // match. Such modules get a single coil at 0x111: mode 0 turns it off, and any
                    // other mode, including 2 or 3, turns it on.
                    if (io.module.ID.IndexOf("PIR130") >= 0)
                    {
                        address = 0x111;
                        if (mode == 0)
                        {
                            iRetVal = ModFun.modWriteSingleCoil(io, ref p, address, false);
                        }
                        else
                        {
                            iRetVal = ModFun.modWriteSingleCoil(io, ref p, address, true);
                        }
                    }
                    else
                    {
                        // Other modules write at 0x114 with quality 2 and a count argument of 1,
                        // passing the mode byte. GetPIR_BuzzerMode reads from the same address
                        // with the same quality.
                        address = 0x114;
                        quality = 2;
                        iRetVal = ModFun.modWriteCoils(io, ref p, address, quality, 1, data);
                    }
                    #endregion

                    break;

                default:
                    iRetVal = Var.PROTOCL_E_PARM_ERROR;
                    break;
            }

            return iRetVal;
        }

        /// <summary>
        /// Reads the PIR buzzer mode into mode and turns it into description text. For modules
        /// whose ID contains "PIR130", the text is Var.checksumStr at index mode. For other
        /// modules, a switch maps 0 to 3 to buzzer and sensor-output wording, and any other value
        /// leaves the text empty.
        /// </summary>
        public static short GetPIR_BuzzerMode(CIO io, ref CmdDebug p, ref short mode)
        {
            #region "Ready for general"
            short ResponseTime = 0;
            short timeOut = 0;
            short iRetVal = 0;
            int rw = -1;
            string tmpOutput = string.Empty;
            string SQL = string.Empty;
            string sCmd = string.Empty;
            p.cmdType = CommandDebug.CT_IO_GET | CommandDebug.CO_CYCLE;
            p.cmdName = "PIR_BUZZER_MODE";
            #endregion

            switch (io.useProtocol)
            {
                case CIO.USE_UNDEFINE:
                case CIO.USE_DCON:

                    #region "A-series and Multi-sensor device settings"
                    string cmd = string.Empty;
                    string res = string.Empty;
                    if (io.module.moduleType == CExtModuleTable.MODTYPE_A000)
                        cmd = string.Format("${0:X2}LCAC0", io.netAddress);
                    p.cmd = cmd;

                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        #region "debug"
                        rw = -1;
                        SQL = "PIR_BUZZER_MODE";
                        sCmd = io.GetCmd(SQL, ref rw);
                        if (sCmd == string.Empty || rw < 0)
                        {
                            iRetVal = Var.PROTOCL_E_OBJECT_IS_NULL;
                        }
                        else
                        {
                            string addredc = Convert.ToChar(Convert.ToByte(sCmd.Substring(sCmd.Length - 3, 2), 16)).ToString();
                            string var0 = string.Empty;
                            var0 = sCmd.Substring(7, 2);
                            res = string.Format("{0}{1:X2}{2}", addredc, io.netAddress, var0);
                            iRetVal = 0;
                        }
                        #endregion
                    }
                    if (!io.isOffline)
                    {
                        iRetVal = io.doDCONCmd(p, ref ResponseTime, cmd, ref res, ref timeOut);
                    }
                    if ((iRetVal == 0) && (res.Length > 0) && (res[0] == '!'))
                    {
                        p.responseTime = timeOut;
                        p.rec = res;
                        // The two hex digits after "!01" hold the mode: "!0103" gives 3.
                        mode = Convert.ToInt16(res.Substring(3, 2), 16);
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            #region "debug"
                            rw = -1;
                            SQL = "PIR_BUZZER_MODE";
                            sCmd = io.GetCmd(SQL, ref rw);
                            string var0 = res.Substring(3); //remove "!01"
                            // Rewrites the stored set-form entry with the live value before the
                            // description is chosen.
                            sCmd = "24LC9C0" + var0 + "21F";
                            io.UpdateCmd(ref rw, SQL, sCmd);
                            if (io.module.ID.IndexOf("PIR130") >= 0)
                            {
                                tmpOutput = Var.checksumStr[mode];
                            }
                            else
                            {
                                // For modes 1 and 2 the wording depends on whether io.useProtocol
                                // compares greater than CIO.USE_DCON. When it does, mode 1 reads
                                // as buzzer off with sensor output on, and mode 2 the reverse.
                                // Otherwise the two swap. Modes 0 and 3 read the same either way.
                                switch (mode)
                                {
                                    case 0:
                                        tmpOutput = "Buzzer Disable, Sensor Output Disable";
                                        break;
                                    case 1:
                                        if (io.useProtocol > CIO.USE_DCON)
                                        {
                                            tmpOutput = "Buzzer Disable, Sensor Output Enable";
                                        }
                                        else
                                        {
                                            tmpOutput = "Buzzer Enable, Sensor Output Disable";
                                        }
                                        break;
                                    case 2:
                                        if (io.useProtocol > CIO.USE_DCON)
                                        {
                                            tmpOutput = "Buzzer Enable, Sensor Output Disable";
                                        }
                                        else
                                        {
                                            tmpOutput = "Buzzer Disable, Sensor Output Enable";
                                        }
                                        break;
                                    case 3:
                                        tmpOutput = "Buzzer Enable, Sensor Output Enable";
                                        break;
                                    // Values outside 0 to 3 leave tmpOutput as the empty string,
                                    // so UpdateDescr receives "".
                                    default:
                                        break;
                                }    
                            }

                            
                            io.UpdateDescr(ref io, SQL, tmpOutput);
                            #endregion
                        }

                        if (res[0] != '!')
                        {
                            iRetVal = Var.PROTOCL_E_USE_PROTOCOL_ERROR;
                        }
                    }
                    else if (iRetVal == 0)
                    {
                        iRetVal = Var.PROTOCL_E_USE_PROTOCOL_ERROR;
                    }
                    #endregion
                    break;

                case CIO.USE_MODBUS_RTU:
                case CIO.USE_MODBUS_ASCII:
                case CIO.USE_MODBUS_TCP:

                    #region "Get capability of device module"
                    
                    // start_mem_id 0x01 is passed to modReadCoils. value is a four-byte buffer,
                    // but only its first byte is used.
                    ushort address = 0x111, start_mem_id = 0x01;
                    string tmpMsg = string.Empty;
                    short quality = 1;
                    byte[] value = new byte[4];
                    // Modules whose ID contains "PIR130" read at 0x111 with quality 1; all others
                    // read at 0x114 with quality 2, the same pairs used by SetPIR_BuzzerMode.
                    if (io.module.ID.IndexOf("PIR130") >= 0)
                    {
                        address = 0x111;
                        quality = 1;
                    }
                    else
                    {
                        address = 0x114;
                        quality = 2;
                    }

                    #endregion

                    #region "Read value from module via Modbus I/F"


                    iRetVal = ModFun.modReadCoils(io, ref p, start_mem_id, address, quality, 1, value);

                    if (iRetVal == Var.PROTOCL_SUCCESS)
                    {
                        // mode is the first buffer byte, taken as a whole; a byte of 0x03 gives
                        // mode 3.
                        mode = value[0];
                        if (io.module.ID.IndexOf("PIR130") >= 0)
                        {
                            // The same text selection as the DCON branch applies here, including
                            // the protocol-dependent wording for modes 1 and 2.
                            tmpOutput = Var.checksumStr[mode];
                        }
                        else
                        {
                            switch (mode)
                            {
                                case 0:
                                    tmpOutput = "Buzzer Disable, Sensor Output Disable";
                                    break;
                                case 1:
                                    if (io.useProtocol > CIO.USE_DCON)
                                    {
                                        tmpOutput = "Buzzer Disable, Sensor Output Enable";
                                    }
                                    else
                                    {
                                        tmpOutput = "Buzzer Enable, Sensor Output Disable";
                                    }
                                    break;
                                case 2:
                                    if (io.useProtocol > CIO.USE_DCON)
                                    {
                                        tmpOutput = "Buzzer Enable, Sensor Output Disable";
                                    }
                                    else
                                    {
                                        tmpOutput = "Buzzer Disable, Sensor Output Enable";
                                    }
                                    break;
                                case 3:
                                    tmpOutput = "Buzzer Enable, Sensor Output Enable";
                                    break;
                                default:
                                    break;
                            }    
                        }
                        // The description is keyed by p.cmdName, which here is the same string
                        // PIR_BUZZER_MODE that the DCON path uses.
                        io.UpdateDescr(ref io, p.cmdName, tmpOutput);

                        #region "Sometimes the widget could not able to sync to device value, so needs force to update device"
                        // Before the first update has finished, the mode is written back through
                        // SetPIR_BuzzerMode. For PIR130 modules, any nonzero mode writes the coil
                        // on.
                        if (!io.hasFinishFirstUpdate)
                        {
                            CmdDebug debugTmp = new CmdDebug(CommandDebug.CAPTION_SET);
                            debugTmp.needUpdateSetCmd = true;
                            SetPIR_BuzzerMode(io, ref debugTmp, mode);
                            debugTmp.needUpdateSetCmd = false;
                        }
                        #endregion 
                    }
                    #endregion
                    break;

                default:
                    iRetVal = Var.PROTOCL_E_PARM_ERROR;
                    break;
            }
            return iRetVal;
        }

        //
        //PIR sensitivity
        //
        public static short Set_PIR_Sensitivity(CIO io, ref CmdDebug p, short value)
        {
            // Writes the PIR sensitivity. No range check is made here: DCON sends the value as hex
            // digits, and Modbus writes one integer register.
            short ResponseTime = 0;
            short timeOut = 0;
            short iRetVal = 0;

            p.cmdType = CommandDebug.CT_IO_SET;
            p.cmdName = "PIR_SENSITIVITY";

            switch (io.useProtocol)
            {
                case CIO.USE_UNDEFINE:
                case CIO.USE_DCON:

                    #region "A-series and Multi-sensor device settings"
                    string cmd = string.Empty;
                    string res = string.Empty;
                    if (io.module.moduleType == CExtModuleTable.MODTYPE_A000)
                        cmd = string.Format("${0:X2}LCBC0{1:X2}", io.netAddress, value);
                    p.cmd = cmd;

                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        #region "debug"
                        int rw = -1;
                        string val = cmd.Substring(3);
                        string addredc = string.Format("{0:X2}", Convert.ToByte(cmd[0]));
                        string descr = "PIR_SENSITIVITY";
                        // The offline entry is stored under PIR_SENSITIVITY, the key
                        // Get_PIR_Sensitivity reads back.
                        io.SetCmd(ref rw, addredc, descr, val, ref res);

                        if (rw < 0)
                        {
                            iRetVal = Var.PROTOCL_E_OBJECT_IS_NULL;
                        }
                        else
                        {
                            iRetVal = 0;
                        }
                        #endregion
                    }
                    if (!io.isOffline)
                    {
                        iRetVal = io.doDCONCmd(p, ref ResponseTime, cmd, ref res, ref timeOut);
                    }
                    if ((iRetVal == 0) && (res.Length > 0) && (res[0] == '!'))
                    {
                        p.responseTime = timeOut;
                        p.rec = res;
                        if (res[0] != '!')
                        {
                            iRetVal = Var.PROTOCL_E_USE_PROTOCOL_ERROR;
                        }
                    }
                    else if (iRetVal == 0)
                    {
                        iRetVal = Var.PROTOCL_E_USE_PROTOCOL_ERROR;
                    }
                    #endregion
                    break;

                case CIO.USE_MODBUS_RTU:
                case CIO.USE_MODBUS_ASCII:
                case CIO.USE_MODBUS_TCP:

                    #region "Get capability of device module"
                    // Without a table entry the write goes to register 0x1f1; start_mem_id is used
                    // only for the lookup.
                    ushort start_mem_id = 0, address = 0x1f1;
                    string tmpMsg = string.Empty;

                    if (!ModbusTable.GetModbus(io, ref p, ref start_mem_id, ref address))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");

                        //from user manual
                        address = 0x1f1;
                    }
                    #endregion

                    #region "Write value to module via Modbus I/F"
                    iRetVal = ModFun.modWriteInt(io, ref p, address, value);
                    #endregion

                    break;

                default:
                    iRetVal = Var.PROTOCL_E_PARM_ERROR;
                    break;
            }

            return iRetVal;
        }

        /// <summary>
        /// Reads the PIR sensitivity into value as a bare number. The flow matches the other
        /// two-digit reads, and value changes only on success.
        /// </summary>
        public static short Get_PIR_Sensitivity(CIO io, ref CmdDebug p, ref short value)
        {
            #region "Ready for general"
            short ResponseTime = 0;
            short timeOut = 0;
            short iRetVal = 0;
            int rw = -1;
            string tmpOutput = string.Empty;
            string SQL = string.Empty;
            string sCmd = string.Empty;
            p.cmdType = CommandDebug.CT_IO_GET | CommandDebug.CO_CYCLE;
            p.cmdName = "PIR_SENSITIVITY";
            #endregion

            switch (io.useProtocol)
            {
                case CIO.USE_UNDEFINE:
                case CIO.USE_DCON:

                    #region "A-series and Multi-sensor device settings"
                    string cmd = string.Empty;
                    string res = string.Empty;
                    if (io.module.moduleType == CExtModuleTable.MODTYPE_A000)
                        cmd = string.Format("${0:X2}LCCC0", io.netAddress);
                    p.cmd = cmd;

                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        #region "debug"
                        rw = -1;
                        SQL = "PIR_SENSITIVITY";
                        sCmd = io.GetCmd(SQL, ref rw);
                        if (sCmd == string.Empty || rw < 0)
                        {
                            iRetVal = Var.PROTOCL_E_OBJECT_IS_NULL;
                        }
                        else
                        {
                            string addredc = Convert.ToChar(Convert.ToByte(sCmd.Substring(sCmd.Length - 3, 2), 16)).ToString();
                            string var0 = string.Empty ;
                            var0 = sCmd.Substring(7, 2);
                            res = string.Format("{0}{1:X2}{2}", addredc, io.netAddress, var0);
                            iRetVal = 0;
                        }
                        #endregion
                    }
                    if (!io.isOffline)
                    {
                        iRetVal = io.doDCONCmd(p, ref ResponseTime, cmd, ref res, ref timeOut);
                    }
                    if ((iRetVal == 0) && (res.Length > 0) && (res[0] == '!'))
                    {
                        p.responseTime = timeOut;
                        p.rec = res;
                        // The two hex digits after "!01" hold the sensitivity: "!0105" gives 5.
                        value = Convert.ToInt16(res.Substring(3, 2), 16);
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            #region "debug"
                            rw = -1;
                            SQL = "PIR_SENSITIVITY";
                            sCmd = io.GetCmd(SQL, ref rw);
                            string var0 = res.Substring(3); //remove "!01"
                            // Rewrites the stored set-form entry with the live value, so the next
                            // offline read returns it.
                            sCmd = "24LCBC0" + var0 + "21F";
                            io.UpdateCmd(ref rw, SQL, sCmd);

                            tmpOutput = value.ToString();
                            io.UpdateDescr(ref io, SQL, tmpOutput);
                            #endregion
                        }

                        if (res[0] != '!')
                        {
                            iRetVal = Var.PROTOCL_E_USE_PROTOCOL_ERROR;
                        }
                    }
                    else if (iRetVal == 0)
                    {
                        iRetVal = Var.PROTOCL_E_USE_PROTOCOL_ERROR;
                    }
                    #endregion
                    break;

                case CIO.USE_MODBUS_RTU:
                case CIO.USE_MODBUS_ASCII:
                case CIO.USE_MODBUS_TCP:

                    #region "Get capability of device module"
                    
                    // Default registers for the read are start 0x003 and address 0x1f1. The
                    // fallback branch restores them when the table has no entry.
                    ushort address = 0x1f1, start_mem_id = 0x003;
                    string tmpMsg = string.Empty;

                    if (!ModbusTable.GetModbus(io, ref p, ref start_mem_id, ref address))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        
                        //from user manual
                        start_mem_id = 0x003;
                        address = 0x1f1;
                    }
                    #endregion

                    #region "Read value from module via Modbus I/F"
                    ushort tmpValue = 0;
                    
                    iRetVal = ModFun.modReadInt(io, ref p, start_mem_id, address, ref tmpValue);

                    if (iRetVal == Var.PROTOCL_SUCCESS)
                    {
                        // The cast to short turns register contents above 32767 into negative
                        // numbers.
                        value = (short)tmpValue;
                        tmpOutput = value.ToString();
                        io.UpdateDescr(ref io, p.cmdName, tmpOutput);

                        #region "Sometimes the widget could not able to sync to device value, so needs force to update device"
                        // Before the first update has finished, the value is written back through
                        // Set_PIR_Sensitivity on a separate CmdDebug; the write's status is
                        // ignored.
                        if (!io.hasFinishFirstUpdate)
                        {
                            CmdDebug debugTmp = new CmdDebug(CommandDebug.CAPTION_SET);
                            debugTmp.needUpdateSetCmd = true;
                            Set_PIR_Sensitivity(io, ref debugTmp, value);
                            debugTmp.needUpdateSetCmd = false;
                        }
                        #endregion 
                    }
                    #endregion
                    break;

                default:
                    iRetVal = Var.PROTOCL_E_PARM_ERROR;
                    break;
            }
            return iRetVal;
        }
        #endregion "System-related function protocols"

        #region "Universal Type"

        //
        //Disable DI/O config
        //
        public static short DisablePowerOnValue(CIO io, ref CmdDebug p)
        {
            // Sends the DCON command ending in "5PC" to the module's slot. p.cmdType is not set
            // here, so it keeps whatever the caller left. There is no offline path, and
            // io.isOffline is not checked.
            short ResponseTime = 0;
            short timeOut = 0;
            // The status starts at PROTOCL_E_UNDEFINE, so any protocol other than undefined or
            // DCON returns that code without sending anything.
            short iRetVal = Var.PROTOCL_E_UNDEFINE;

            string cmd = string.Empty;
            string res = string.Empty;

            switch (io.useProtocol)
            {
                case CIO.USE_UNDEFINE:
                case CIO.USE_DCON:
                    // A000-type modules are rejected with PROTOCL_E_PARM_ERROR before any command
                    // is built.
                    if (io.module.moduleType == CExtModuleTable.MODTYPE_A000) return Var.PROTOCL_E_PARM_ERROR;

                    // With netAddress 1 and slotLocate 2 the command is "~01S25PC". X1 sets only a
                    // minimum width, so slots 0 to 15 give one hex digit.
                    cmd = string.Format("~{0:X2}S{1:X1}5PC", io.netAddress, io.slotLocate);
                    p.cmd = cmd;

                    iRetVal = io.doDCONCmd(p, ref ResponseTime, cmd, ref res, ref timeOut);

                    // After a successful call, only a reply starting with '!' counts as success;
                    // anything else becomes PROTOCL_E_USE_PROTOCOL_ERROR.
                    if (iRetVal == Var.PROTOCL_SUCCESS)
                    {
                        if (res[0] == '!')
                        {
                            iRetVal = Var.PROTOCL_SUCCESS;
                        }
                        else
                        {
                            iRetVal = Var.PROTOCL_E_USE_PROTOCOL_ERROR;
                        }
                    }
                    break;
            }
            return iRetVal;
        }

        //
        //Power ON state
        //
        public static short GetPowerONStatus(CIO io, ref CmdDebug p, ref short S)
        {
            // Reads the slot's power-on state into S. The protocol limits are the same as in
            // DisablePowerOnValue: undefined or DCON only, and no A000 modules. S changes only
            // when the reply starts with '!'.
            short ResponseTime = 0;
            short timeOut = 0;
            short iRetVal = Var.PROTOCL_E_UNDEFINE;

            string cmd = string.Empty;
            string res = string.Empty;
            p.cmdType = CommandDebug.CT_IO_GET | CommandDebug.CO_CYCLE;
            switch (io.useProtocol)
            {
                case CIO.USE_UNDEFINE:
                case CIO.USE_DCON:
                    if (io.module.moduleType == CExtModuleTable.MODTYPE_A000) return Var.PROTOCL_E_PARM_ERROR;

                    // With netAddress 1 and slotLocate 2 the query is "~01S24PS".
                    cmd = string.Format("~{0:X2}S{1:X1}4PS", io.netAddress, io.slotLocate);
                    p.cmd = cmd;

                    iRetVal = io.doDCONCmd(p, ref ResponseTime, cmd, ref res, ref timeOut);

                    if (iRetVal == Var.PROTOCL_SUCCESS)
                    {
                        if (res[0] == '!')
                        {
                            // One character after "!01" is parsed as a decimal digit: "!013" gives
                            // 3. Convert.ToInt16 without a base throws FormatException on a
                            // non-digit.
                            S = Convert.ToInt16(res.Substring(3, 1));
                            iRetVal = Var.PROTOCL_SUCCESS;
                        }
                        else
                        {
                            iRetVal = Var.PROTOCL_E_USE_PROTOCOL_ERROR;
                        }
                    }
                    break;
            }
            return iRetVal;
        }

        //
        //Set module slot DI/O configuration
        //return 0 : success
        //else error
        //
        public static short SetUIOConfig(CIO io, ref CmdDebug p, ushort UConfig)
        {
            // Writes the slot DI/O configuration word. There is no protocol switch: the DCON
            // command is built for any io.useProtocol, and only A000-type modules are rejected.
            // Success is a reply starting with '>' rather than '!'.
            short ResponseTime = 0;
            short timeOut = 0;
            short iRetVal = Var.PROTOCL_E_UNDEFINE;

            string cmd = string.Empty;
            string res = string.Empty;
            p.cmdType = CommandDebug.CT_IO_SET;
            if (io.module.moduleType == CExtModuleTable.MODTYPE_A000) return Var.PROTOCL_E_PARM_ERROR;

            // With netAddress 1, slotLocate 2 and UConfig 0x00FF the command is "#01S2U00FF". X4
            // pads the word to four hex digits.
            cmd = string.Format("#{0:X2}S{1:X1}U{2:X4}", io.netAddress, io.slotLocate, UConfig);
            p.cmd = cmd;

            iRetVal = io.doDCONCmd(p, ref ResponseTime, cmd, ref res, ref timeOut);

            if (iRetVal == Var.PROTOCL_SUCCESS)
            {
                if (res[0] == '>')
                {
                    iRetVal = Var.PROTOCL_SUCCESS;
                }
                else
                {
                    iRetVal = Var.PROTOCL_E_USE_PROTOCOL_ERROR;
                }
            }
            return iRetVal;
        }

        //
        //read module slot DI/O configuration
        //
        public static short GetUIOConfig(CIO io, ref CmdDebug p, ref ushort UConfig, Byte[] UBitArr)
        {
            // Reads the slot DI/O configuration word into UConfig and spreads it into UBitArr,
            // which the caller supplies. Both outputs change only when the reply starts with '!'.
            short ResponseTime = 0;
            short timeOut = 0;
            short iRetVal = Var.PROTOCL_E_UNDEFINE;

            string cmd = string.Empty;
            string res = string.Empty;
            p.cmdType = CommandDebug.CT_IO_GET | CommandDebug.CO_CYCLE;
            // toByte runs before the module-type check, so it is called even when an A000 module
            // is then rejected.
            toByte(io.module.doCh);
            if (io.module.moduleType == CExtModuleTable.MODTYPE_A000) return Var.PROTOCL_E_PARM_ERROR;

            // With netAddress 1 and slotLocate 2 the query is "$01S2U2".
            cmd = string.Format("${0:X2}S{1:X1}U2", io.netAddress, io.slotLocate);
            p.cmd = cmd;

            iRetVal = io.doDCONCmd(p, ref ResponseTime, cmd, ref res, ref timeOut);

            if (iRetVal == Var.PROTOCL_SUCCESS)
            {
                // A reply that does not start with '!' returns PROTOCL_E_USE_PROTOCOL_ERROR at
                // once, leaving UConfig and UBitArr as they were.
                if (res[0] != '!') return Var.PROTOCL_E_USE_PROTOCOL_ERROR;
                // Everything after "!01" is parsed as hex: "!0100FF" gives 255.
                UConfig = Convert.ToUInt16(res.Substring(3), 16);
                // Protocol.toBinary expands the word over a width of 16 into UBitArr.
                Protocol.toBinary((uint)UConfig, 16, UBitArr);
                iRetVal = Var.PROTOCL_SUCCESS;
            }
            return iRetVal;
        }
        #endregion "Universal Type"
    }
}
