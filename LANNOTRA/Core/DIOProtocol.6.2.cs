/*
 * Implements the PWM commands of a DIO module: remaining count, DI trigger configuration, output
 * start mask, per-channel sync flags, sync start and configuration save. Each goes out either as a
 * DCON ASCII command or through Modbus, chosen by io.useProtocol; the readers treat values below 1
 * as DCON, and the setters switch on USEPROTOCOLTYPE and return E_CheckUseProtocol for anything
 * else. Each method first stores the operation in p.cmdName and p.cmdType, because p is what
 * ModbusTable.GetModbus receives when it looks up addr and len. When no table entry exists,
 * several methods fall back to a hand-built Modbus frame. The DCON configuration setters record
 * their command in io's offline command list, the trigger and sync getters can rebuild a reply
 * from that list, and those getters push what they read into io's descriptions and, on Modbus
 * before io.hasFinishFirstUpdate, call the matching setter with a fresh CmdDebug.
 */
using System;
using System.Threading;

namespace LANNOTRA
{
    public static partial class DIOProtocol
    {
        /// <summary>
        /// Reads the REMAINED_COUNT value of channel chIndex into cnt: by DCON when useProtocol is
        /// below 1, by a Modbus register read otherwise. cnt is written only on success, so on any
        /// error it keeps the caller's value. p.cmdType is set to -1 rather than an IOCmdType
        /// member, and that, with the cmdName built here, is what GetModbus receives through p.
        /// </summary>
        public static short ReadPWMRemainedCount(CIO io, ref CmdDebug p, short chIndex, ref uint cnt)
        {
            short needIdLen = 0;
            short responseTime = 0, err = 0;
            int cmdIndex = -1;
            p.cmdType = -1;
            p.cmdName = Var.CHStr(chIndex) + "REMAINED_COUNT";
            if (io.useProtocol < 1)
            {
                string cmd = string.Empty;
                string rec = string.Empty;
                if (io.module.moduleType == -1)
                {
                    // Dollar sign, the net address as two hex digits, 'C', the channel as two hex
                    // digits, then 'B'; e.g. address 1, channel 10 gives "$01C0AB". When
                    // moduleType is not -1 no format applies and cmd stays empty.
                    cmd = string.Format("${0:X2}C{1:X2}B", io.netAddress, chIndex);
                }

                p.cmd = cmd;
                if (!io.isOffline)
                {
                    err = io.doDCONCmd(p, ref needIdLen, p.cmd, ref rec, ref responseTime);
                }

                if (err == (short)ErrorCode.S_OK)
                {
                    p.responseTime = responseTime;
                    p.rec = rec;
                    // A reply starting with anything other than '!' counts as a module rejection,
                    // even when the transport call reported S_OK, and so does an empty one (offline).
                    if (rec.Length > 0 && rec[0] == '!')
                    {
                        // The count is the four hex digits after '!' and the two address digits;
                        // e.g. "!01003F" gives Substring(3, 4) = "003F" = 63. A reply shorter than
                        // seven characters, or with non-hex digits there, makes Substring or
                        // Convert throw rather than return an error code.
                        cnt = System.Convert.ToUInt32(rec.Substring(3, 4), 16);
                        err = (short)ErrorCode.S_OK;
                    }
                    else
                        err = (short)ErrorCode.E_InvalidModuleResponse;
                }
            }
            else
            {
                ushort addr = 0, len = 0;
                string rec = string.Empty;

                // The lookup's return value is not acted on: whatever addr and len hold after the
                // call go straight to modReadInt.
                if (!ModbusTable.GetModbus(io, p, ref addr, ref len))
                {
                }

                /**************  Communicate   **************/
                ushort data = 0;

                // Both paths top out at 0xFFFF: four hex digits on DCON, a ushort here.
                err = ModFun.modReadInt(io, ref p, addr, len, ref data);

                if (err == (short)ErrorCode.S_OK)
                {
                    cnt = data;
                }
            }

            return err;
        }

        /// <summary>
        /// Writes channel chIndex's DI trigger configuration: DCON sends one 'T' command carrying
        /// config, Modbus writes up to two coils. The coil encoding, which GetPWMDITriggerConfig
        /// reads back, is 0 for enable off; 1 for enable on and state on; 2 for enable on and state
        /// off. Any other positive config is written like 1.
        /// </summary>
        public static short SetPWMDITriggerConfig(CIO io, ref CmdDebug p, short chIndex, short config)
        {
            short needIdLen = 0;
            short responseTime = 0, err = 0;
            p.cmdType = (short)IOCmdType.PWM_CONFIG;
            p.cmdName = Var.CHStr(chIndex) + "DI_TRIGGER_CONFIG";
            switch (io.useProtocol)
            {
                case (int)USEPROTOCOLTYPE.AUTO:
                case (int)USEPROTOCOLTYPE.DCON:
                    string cmd = string.Empty;
                    string rec = string.Empty;
                    if (io.module.moduleType == -1)
                    {
                        // X1 gives at least one hex digit per field; e.g. address 2, channel 3,
                        // config 1 gives "$02C3T1", and the slotted form inserts 'S' and
                        // io.slotLocate after the address. Values above 15 widen to two digits
                        // because X1 is only a minimum width.
                        cmd = string.Format("${0:X2}C{1:X1}T{2:X1}", io.netAddress, chIndex, config);
                    }
                    else
                    {
                        cmd = string.Format("${0:X2}S{1:X1}C{2:X1}T{3:X1}", io.netAddress, io.slotLocate, chIndex, config);
                    }

                    p.cmd = cmd;
                    // With an offline command list (and not remote8K), the command is recorded
                    // under CHn_PWM_TRIGSTATE. The entry holds the first character's code as two
                    // hex digits ('$' gives "24") and the text after "$AA". Offline, err reflects
                    // only this registration; online, the live call below overwrites it.
                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        int cmdIndex = -1;
                        string cc_value = cmd.Substring(3);
                        string chCmdName = string.Empty;
                        chCmdName = string.Format("CH{0}_PWM_TRIGSTATE", chIndex);
                        io.SetCmd(ref cmdIndex, (string.Format("{0:X2}", System.Convert.ToByte(cmd[0]))), chCmdName, cc_value, ref rec);

                        if (cmdIndex < 0)
                            err = (short)ErrorCode.E_BadCommandSet;
                        else
                            err = (short)ErrorCode.S_OK;
                    }
                    if (!io.isOffline)
                    {
                        err = io.doDCONCmd(p, ref needIdLen, p.cmd, ref rec, ref responseTime);
                    }

                    if (err == (short)ErrorCode.S_OK)
                    {
                        p.responseTime = responseTime;
                        p.rec = rec;
                        // Only a leading '!' is accepted. rec is the live reply, or offline
                        // whatever SetCmd returned through rec.
                        if (rec[0] != '!')
                        {
                            err = (short)ErrorCode.E_InvalidModuleResponse;
                        }
                    }
                    break;
                case (int)USEPROTOCOLTYPE.MODBUS_RTU:
                case (int)USEPROTOCOLTYPE.MODBUS_ASCII:
                case (int)USEPROTOCOLTYPE.AUTO_MODBUS:
                    ushort addr = 0, len = 0;
                    string retStr = string.Empty;
                    p.cmdType = (short)IOCmdType.PWM_CONFIG;
                    // The Modbus path renames the command so the table lookup finds the enable
                    // coil, which is set whenever config is non-zero.
                    p.cmdName = Var.CHStr(chIndex) + "ENABLE_DI_TRIGGER";
                    /**************  Set commands   **************/
                    if (!ModbusTable.GetModbus(io, p, ref addr, ref len))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        // Without a table entry, a raw frame is built as hex text: the net
                        // address, the byte held in addr, the coil address 0x03 then 0x80 +
                        // chIndex, then ff 00 for on or 00 00 for off. E.g. address 1, channel 2,
                        // config 1 gives "01 05 03 82 ff 00".
                        addr = 5;
                        if (config == 0)
                            p.cmd = string.Format("{0:X2} {1:X2} 03 {2:X2} 00 00", io.netAddress, addr, 0x80 + chIndex);
                        else
                            p.cmd = string.Format("{0:X2} {1:X2} 03 {2:X2} ff 00", io.netAddress, addr, 0x80 + chIndex);
                        byte[] b = Protocol.ModbusStrToByte(p.cmd);
                        byte[] rcvb = new byte[1024];
                        // p.rec is rendered from rcvb and needIdLen as doModbusCmd left them, on
                        // success and on failure alike.
                        err = io.doModbusCmd(p, (short)b.Length, b, ref needIdLen, rcvb, ref responseTime);
                        if (err == (short)ErrorCode.S_OK)
                        {
                            p.responseTime = responseTime;
                            p.rec = Protocol.ModbusByteToStr(rcvb, needIdLen);
                            err = (short)ErrorCode.S_OK;
                        }
                        else
                        {
                            p.responseTime = responseTime;
                            p.rec = Protocol.ModbusByteToStr(rcvb, needIdLen);
                        }
                    }
                    else
                    {
                        // Table path: config 0 clears the enable coil, and any other value sets
                        // it.
                        if (config == 0)
                            err = ModFun.modWriteSingleCoil(io, ref p, len, false);
                        else
                            err = ModFun.modWriteSingleCoil(io, ref p, len, true);
                    }

                    p.cmdType = (short)IOCmdType.PWM_CONFIG;
                    p.cmdName = Var.CHStr(chIndex) + "DI_TRIGGER_STATE";
                    // The state coil is written only when config is positive, so for config 0 the
                    // previous state coil is left untouched. err from this second write replaces
                    // the enable write's result.
                    if (config > 0)
                    {
                        if (!ModbusTable.GetModbus(io, p, ref addr, ref len))
                        {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");
                            // The fallback frame for the state coil uses 0xA0 + chIndex where the
                            // enable frame used 0x80 + chIndex. Config 2 writes 00 00; any other
                            // positive config writes ff 00.
                            if (config == 2)
                                p.cmd = string.Format("{0:X2} {1:X2} 03 {2:X2} 00 00", io.netAddress, addr, 0xA0 + chIndex);
                            else
                                p.cmd = string.Format("{0:X2} {1:X2} 03 {2:X2} ff 00", io.netAddress, addr, 0xA0 + chIndex);

                            byte[] b = Protocol.ModbusStrToByte(p.cmd);
                            byte[] rcvb = new byte[1024];
                            err = io.doModbusCmd(p, (short)b.Length, b, ref needIdLen, rcvb, ref responseTime);
                            if (err == (short)ErrorCode.S_OK)
                            {
                                p.responseTime = responseTime;
                                p.rec = Protocol.ModbusByteToStr(rcvb, needIdLen);
                                err = (short)ErrorCode.S_OK;
                            }
                            else
                            {
                                p.responseTime = responseTime;
                                p.rec = Protocol.ModbusByteToStr(rcvb, needIdLen);
                            }

                        }
                        else
                        {
                            if (config == 2)
                                err = ModFun.modWriteSingleCoil(io, ref p, len, false);
                            else
                                err = ModFun.modWriteSingleCoil(io, ref p, len, true);
                        }
                    }
                    break;
                default:
                    // A protocol value outside the listed cases sends nothing.
                    err = (short)ErrorCode.E_CheckUseProtocol;
                    break;
            }
            return err;
        }

        /// <summary>
        /// Reads channel chIndex's DI trigger configuration into config as 0, 1 or 2, labelled by t
        /// as Disable, Software and Hardware. DCON reads the digit after the address in the reply.
        /// Modbus reads the enable coil and, when it is set, the state coil. config is left
        /// unchanged when no read succeeds.
        /// </summary>
        public static short GetPWMDITriggerConfig(CIO io, ref CmdDebug p, short chIndex, ref short config)
        {
            short needIdLen = 0;
            short responseTime = 0, err = 0;
            int cmdIndex = -1;
            string[] t = new string[3] { "Disable", "Software", "Hardware" };
            /////////////////////////////////////
            string valStr = string.Empty;
            string cmdStr = string.Empty;
            string tmpStr = string.Empty;
            /////////////////////////////////////
            p.cmdType = (short)IOCmdType.PWM_CONFIG_GET;
            p.cmdName = Var.CHStr(chIndex) + "DI_TRIGGER_CONFIG";
            if (io.useProtocol < 1)
            {
                string cmd = string.Empty;
                string rec = string.Empty;
                if (io.module.moduleType == -1)
                {
                    // e.g. address 1, channel 3 gives "$01C3T"; the reply is expected as '!', two
                    // address digits, then the config digit.
                    cmd = string.Format("${0:X2}C{1:X1}T", io.netAddress, chIndex);
                }
                else
                {
                    cmd = string.Format("${0:X2}S{1:X1}C{2:X1}T", io.netAddress, io.slotLocate, chIndex);
                }

                p.cmd = cmd;
                
                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                    cmdIndex = -1;
                    tmpStr = string.Empty;
                    tmpStr = string.Format("CH{0}_PWM_TRIGSTATE", chIndex);
                    // Offline, the reply is rebuilt from the stored command. With the form this
                    // method stores below, e.g. "24C3T121F" for channel 3 and config 1, the two
                    // digits before the last character, "21", become ad = '!' and index 5 gives
                    // "1". With address 1, rec becomes "!011".
                    cmdStr = io.GetCmd(tmpStr, ref cmdIndex);
                    if (cmdStr == string.Empty || cmdIndex < 0)
                        err = (short)ErrorCode.E_BadCommandSet;
                    else
                    {
                        string ad = System.Convert.ToChar(System.Convert.ToByte(cmdStr.Substring(cmdStr.Length - 3, 2), 16)).ToString();

                        string cc_value = cmdStr.Substring(5, 1);
                        rec = string.Format("{0}{1:X2}{2}", ad, io.netAddress, cc_value);
                        err = (short)ErrorCode.S_OK;
                    }
                }
                // When online, the live reply and its error code replace anything rebuilt from the
                // list.
                if (!io.isOffline)
                {
                    err = io.doDCONCmd(p, ref needIdLen, p.cmd, ref rec, ref responseTime);
                }

                if (err == (short)ErrorCode.S_OK)
                {
                    p.responseTime = responseTime;
                    p.rec = rec;
                    if (rec[0] == '!')
                    {
                        // The digit is parsed as decimal, and t[config] below takes only 0, 1 or
                        // 2.
                        config = System.Convert.ToInt16(rec.Substring(3, 1));
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            cmdIndex = -1;
                            tmpStr = string.Empty;
                            tmpStr = string.Format("CH{0}_PWM_TRIGSTATE", chIndex);
                            cmdStr = io.GetCmd(tmpStr, ref cmdIndex);
                            string ecc_value = rec.Substring(3);
                            // The stored command is rebuilt in hex-coded form: "24" for the dollar
                            // sign, then C, the channel in hex, T, the reply tail after the
                            // address, and "21F". Only cmdIndex from the GetCmd lookup is used;
                            // the string it returned is replaced.
                            cmdStr = "24C" + chIndex.ToString("X") + "T" + ecc_value + "21F";
                            string ss_output = io.UpdateCmd(ref cmdIndex, tmpStr, cmdStr);
                            valStr = t[config];
                            // The description entry is keyed by CHn_PWM_TRIGSTATE, the same name
                            // as the command list entry.
                            io.UpdateDescr(ref io, tmpStr, valStr);
                        }
                        err = (short)ErrorCode.S_OK;
                    }
                    else
                        err = (short)ErrorCode.E_InvalidModuleResponse;
                }
            }
            else
            {
                ushort addr = 0, len = 0;
                string retStr = string.Empty;
                p.cmdType = (short)IOCmdType.PWM_CONFIG_GET;
                // The Modbus path first looks up the enable coil under ENABLE_DI_TRIGGER.
                p.cmdName = Var.CHStr(chIndex) + "ENABLE_DI_TRIGGER";
                /**************  Get commands   **************/
                if (!ModbusTable.GetModbus(io, p, ref addr, ref len))
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                    // Without a table entry, one frame asks for 8 coils starting at 0x0380; e.g.
                    // address 1 gives "01 01 03 80 00 08". The data byte rcvb[3] is split into 8
                    // values by Protocol.toBinary, and the one at chIndex becomes config, so this
                    // path yields only 0 or 1.
                    addr = 1;
                    p.cmd = string.Format("{0:X2} {1:X2} 03 80 00 08", io.netAddress, addr);
                    byte[] b = Protocol.ModbusStrToByte(p.cmd);
                    byte[] rcvb = new byte[1024];
                    err = io.doModbusCmd(p, (short)b.Length, b, ref needIdLen, rcvb, ref responseTime);
                    if (err == (short)ErrorCode.S_OK)
                    {
                        byte[] bbs = new byte[8];
                        Protocol.toBinary(rcvb[3], 8, bbs);

                        config = bbs[chIndex];

                        p.responseTime = responseTime;
                        p.rec = Protocol.ModbusByteToStr(rcvb, needIdLen);
                        err = (short)ErrorCode.S_OK;
                    }
                    else
                    {
                        p.responseTime = responseTime;
                        p.rec = Protocol.ModbusByteToStr(rcvb, needIdLen);
                    }
                }
                else
                {
                    // Table path: one coil is read into sData[0], with id passed as 1.
                    byte[] sData = new byte[1];
                    short id = 1;
                    short s = 0, e = 0;
                    err = ModFun.modReadCoils(io, ref p, addr, len, id, 1, sData);
                    if (err == (short)ErrorCode.S_OK)
                    {
                        s = (short)sData[0];
                        //////////
                        if (s == 1)
                        {
                            p.cmdType = (short)IOCmdType.PWM_CONFIG_GET;
                            p.cmdName = Var.CHStr(chIndex) + "DI_TRIGGER_STATE";
                            // A failed lookup or read of the trigger-state coil is returned and
                            // config keeps the caller's value, as when the enable read fails.
                            if (!ModbusTable.GetModbus(io, p, ref addr, ref len))
                            {
                                err = (short)ErrorCode.E_BadCommandSet;
                            }
                            else
                                err = ModFun.modReadCoils(io, ref p, addr, len, id, 1, sData);
                            if (err == (short)ErrorCode.S_OK)
                            {
                                e = (short)sData[0];
                                if (e == 1)
                                    config = 1;
                                else
                                    config = 2;
                            }
                        }
                        else
                        {
                            config = 0;
                        }
                    }
                }
                {
                    // This block runs after either branch, even when the reads failed, in which
                    // case it describes the caller's config. The key is p.cmdName as last set:
                    // ENABLE_DI_TRIGGER, or DI_TRIGGER_STATE when the table path found the enable
                    // coil on.
                    valStr = t[config];
                    io.UpdateDescr(ref io, p.cmdName, valStr);
                    /*
                    * Only do config will send set command
                    */ 
                    if (!io.hasFinishFirstUpdate)
                    {
                        // A fresh CmdDebug carries the write, so p keeps this read's command and
                        // reply. The setter's result is discarded and err stays the read's result.
                        // needUpdateSetCmd is raised only around this call.
                        CmdDebug xt = new CmdDebug("SET");
                        xt.needUpdateSetCmd = true;
                        SetPWMDITriggerConfig(io, ref xt, chIndex, config);
                        xt.needUpdateSetCmd = false;
                    }
                }
            }
            return err;
        }

        /// <summary>
        /// Starts or stops PWM output from enStatus, a value packed into bytes for all channels at
        /// once. DCON sends a DO command; Modbus writes a block of coils. With io.wdtTimeout set
        /// and io.quit false, a Host WDT Timeout event is raised: on DCON only when a failed call's
        /// reply starts with '?', on Modbus after every write whatever its outcome.
        /// </summary>
        public static short SetPWMStart(CIO io, ref CmdDebug p, uint enStatus)
        {
            short needIdLen = 0;
            short responseTime = 0, err = 0;
            p.cmdType = (short)IOCmdType.START;
            p.cmdName = "PWM";
            switch (io.useProtocol)
            {
                case (int)USEPROTOCOLTYPE.AUTO:
                case (int)USEPROTOCOLTYPE.DCON:
                    string cmd = string.Empty;
                    string rec = string.Empty;
                    if (io.module.moduleType == -1)
                    {
                        // The hex width of enStatus depends on the module ID: 4 digits for the
                        // first listed ID, 8 for the second, 2 otherwise. X only sets a minimum,
                        // so wider values print in full. E.g. address 1, enStatus 0x0F at the
                        // default width gives "@01DO0F".
                        if (io.module.ID == "708816")
                            cmd = string.Format("@{0:X2}DO{1:X4}", io.netAddress, enStatus);
                        else if (io.module.ID == "608832")
                            cmd = string.Format("@{0:X2}DO{1:X8}", io.netAddress, enStatus);
                        else
                            cmd = string.Format("@{0:X2}DO{1:X2}", io.netAddress, enStatus);
                    }
                    else
                    {
                        cmd = string.Format("@{0:X2}S{1}DO{2:X2}", io.netAddress, io.slotLocate, enStatus);
                    }
                    p.cmd = cmd;
                    // Offline nothing is sent: err is set to success and rec gets the fixed text
                    // "!01", while p.rec and p.responseTime are left as they were.
                    if (io.isOffline)
                    {
                        err = (short)ErrorCode.S_OK;
                        rec = "!01";
                    }
                    else
                    {
                        err = io.doDCONCmd(p, ref needIdLen, cmd, ref rec, ref responseTime);
                        // Unlike the configuration setters, a successful call needs no '!' check
                        // here; doDCONCmd's code is taken as it is.
                        if (err == (short)ErrorCode.S_OK)
                        {
                            p.responseTime = responseTime;
                            p.rec = rec;
                        }
                        else
                        {
                            // A failed call whose reply starts with '?' becomes
                            // E_InvalidModuleResponse; other failures keep doDCONCmd's code.
                            if (rec[0] == '?')
                            {
                                if (io.wdtTimeout)
                                {
                                    if (io.quit == false)
                                        EventCenter.OnIOConfigEvent(io, 1, "Host WDT Timeout", "Module Enter Safe Value,Clear WDT Status Before Output");
                                }
                                err = (short)ErrorCode.E_InvalidModuleResponse;
                            }
                        }
                    }
                    break;
                case (int)USEPROTOCOLTYPE.MODBUS_RTU:
                case (int)USEPROTOCOLTYPE.MODBUS_ASCII:
                case (int)USEPROTOCOLTYPE.AUTO_MODBUS:
                    ushort addr = 0, len = 0;
                    string retStr = string.Empty;
                    if (!ModbusTable.GetModbus(io, p, ref addr, ref len))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        // The fallback frame is: net address, the byte in addr, start coil 00 00,
                        // coil count 00 followed by pwmCh, a byte count of 1, then the low 8 bits
                        // of enStatus. E.g. address 1, 8 channels, enStatus 0x05 gives "01 0F 00
                        // 00 00 08 01 05". Bits above the lowest 8 are not sent.
                        addr = 0xF;
                        short quantity = 1;
                        p.cmd = string.Format("{0:X2} {1:X2} 00 00 00 {2:X2} {3:X2} {4:X2}", io.netAddress, addr, io.module.pwmCh, quantity, (enStatus & 0xFF));
                        byte[] b = Protocol.ModbusStrToByte(p.cmd);
                        byte[] rcvb = new byte[1024];
                        err = io.doModbusCmd(p, (short)b.Length, b, ref needIdLen, rcvb, ref responseTime);
                        if (err == (short)ErrorCode.S_OK)
                        {
                            if (io.wdtTimeout)
                            {
                                if (io.quit == false)
                                    EventCenter.OnIOConfigEvent(io, 1, "Host WDT Timeout", "Module Enter Safe Value,Clear WDT Status Before Output");
                            }

                            p.responseTime = responseTime;
                            p.rec = Protocol.ModbusByteToStr(rcvb, needIdLen);
                            err = (short)ErrorCode.S_OK;
                        }
                        else
                        {
                            if (io.wdtTimeout)
                            {
                                if (io.quit == false)
                                    EventCenter.OnIOConfigEvent(io, 1, "Host WDT Timeout", "Module Enter Safe Value,Clear WDT Status Before Output");
                            }

                            p.responseTime = responseTime;
                            p.rec = Protocol.ModbusByteToStr(rcvb, needIdLen);
                        }
                    }
                    else
                    {
                        byte quantity = 0;
                        // The table path packs enStatus little-endian into quantity bytes, byte i
                        // holding bits 8i to 8i+7; e.g. 0x0102 with quantity 2 gives {0x02, 0x01}.
                        // pwmCh is passed to modWriteCoils next to the byte count.
                        quantity = (byte)toByte(io.module.pwmCh);
                        byte[] bArray = new byte[quantity];

                        for (int i = 0; i < quantity; i++)
                            bArray[i] = (byte)((enStatus >> (8 * i)) & 0xFF);
                        short tmpBit = io.module.pwmCh;
                        err = ModFun.modWriteCoils(io, ref p, len, tmpBit, (byte)quantity, bArray);
                        {
                            // On this path p.responseTime and p.rec are not set by this method.
                            if (err == (short)ErrorCode.S_OK)
                            {
                                if (io.wdtTimeout)
                                {
                                    if (io.quit == false)
                                        EventCenter.OnIOConfigEvent(io, 1, "Host WDT Timeout", "Module Enter Safe Value,Clear WDT Status Before Output");
                                }
                            }
                            else
                            {
                                if (io.wdtTimeout)
                                {
                                    if (io.quit == false)
                                        EventCenter.OnIOConfigEvent(io, 1, "Host WDT Timeout", "Module Enter Safe Value,Clear WDT Status Before Output");
                                }
                            }
                        }
                    }
                    break;
                default:
                    err = (short)ErrorCode.E_CheckUseProtocol;
                    break;
            }
            return err;
        }

        /// <summary>
        /// Writes channel chIndex's startEnStatus and stopEnStatus flags. DCON sends one N command,
        /// and stopEnStatus is included only for the two listed module IDs without a slot. Modbus
        /// writes SYNC_START_PWM and, for those same IDs, SYNC_STOP_PWM.
        /// </summary>
        public static short SetPWMSynChannel(CIO io, ref CmdDebug p, short chIndex, short startEnStatus, short stopEnStatus)
        {
            short needIdLen = 0;
            short responseTime = 0, err = 0;
            p.cmdType = (short)IOCmdType.PWM_CONFIG;
            p.cmdName = Var.CHStr(chIndex) + "_PWM_SYNCSTATE";
            switch (io.useProtocol)
            {
                case (int)USEPROTOCOLTYPE.AUTO:
                case (int)USEPROTOCOLTYPE.DCON:
                    string cmd = string.Empty;
                    string rec = string.Empty;
                    if (io.module.moduleType == -1)
                    {
                        // startEnStatus is masked to its low bit, while stopEnStatus is printed
                        // unmasked in hex. E.g. address 1, channel 3, start 1, stop 0 gives
                        // "$01C3N10" for the first ID and "$01C03N10" for the second, which uses a
                        // two-digit channel. Other modules get "$01C3N1".
                        if (io.module.ID == "708816")
                            cmd = string.Format("${0:X2}C{1:X1}N{2:X}{3:X}", io.netAddress, chIndex, startEnStatus & 0x1, stopEnStatus);
                        else if (io.module.ID == "608832")
                            cmd = string.Format("${0:X2}C{1:X2}N{2:X}{3:X}", io.netAddress, chIndex, startEnStatus & 0x1, stopEnStatus);
                        else
                            cmd = string.Format("${0:X2}C{1:X1}N{2}", io.netAddress, chIndex, startEnStatus & 0x1);
                    }
                    else
                    {
                        cmd = string.Format("${0:X2}S{1:X1}C{2:X1}N{3}", io.netAddress, io.slotLocate, chIndex, startEnStatus & 0x1);
                    }
                    p.cmd = cmd;
                    // Same offline registration as the trigger setter, under CHn_PWM_SYNCSTATE;
                    // offline, err reflects only this step.
                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        int cmdIndex = -1;
                        string cc_value = cmd.Substring(3);
                        string chCmdName = string.Empty;
                        chCmdName = string.Format("CH{0}_PWM_SYNCSTATE", chIndex);
                        io.SetCmd(ref cmdIndex, (string.Format("{0:X2}", System.Convert.ToByte(cmd[0]))), chCmdName, cc_value, ref rec);

                        if (cmdIndex < 0)
                            err = (short)ErrorCode.E_BadCommandSet;
                        else
                            err = (short)ErrorCode.S_OK;
                    }
                    if (!io.isOffline)
                    {
                        err = io.doDCONCmd(p, ref needIdLen, p.cmd, ref rec, ref responseTime);
                    }

                    if (err == (short)ErrorCode.S_OK)
                    {
                        p.responseTime = responseTime;
                        p.rec = rec;
                        if (rec[0] != '!')
                        {
                            err = (short)ErrorCode.E_InvalidModuleResponse;
                        }
                    }
                    break;
                case (int)USEPROTOCOLTYPE.MODBUS_RTU:
                case (int)USEPROTOCOLTYPE.MODBUS_ASCII:
                case (int)USEPROTOCOLTYPE.AUTO_MODBUS:
                    ushort addr = 0, len = 0;
                    string retStr = string.Empty;
                    p.cmdType = (short)IOCmdType.PWM_CONFIG;
                    p.cmdName = Var.CHStr(chIndex) + "SYNC_START_PWM";
                    /**************  Set commands   **************/
                    if (!ModbusTable.GetModbus(io, p, ref addr, ref len))
                    {
                        // A missing start entry is only logged: err keeps its initial 0, and the
                        // stop write below still runs.
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                    }
                    else
                    {
                        // Only exactly 1 sets the coil, whereas DCON sends startEnStatus & 1; e.g.
                        // 3 goes out as on over DCON but as off here.
                        if (startEnStatus == 1)
                            err = ModFun.modWriteSingleCoil(io, ref p, len, true);
                        else
                            err = ModFun.modWriteSingleCoil(io, ref p, len, false);
                    }
                    p.cmdName = Var.CHStr(chIndex) + "SYNC_STOP_PWM";
                    /**************  Set commands   **************/
                    if (io.module.ID.IndexOf("708816") >= 0)
                    {
                        if (ModbusTable.GetModbus(io, p, ref addr, ref len))
                        {
                            if (stopEnStatus == 1)
                                err = ModFun.modWriteSingleCoil(io, ref p, len, true);
                            else
                                err = ModFun.modWriteSingleCoil(io, ref p, len, false);
                        }
                    }
                    else if(io.module.ID == "608832")
                    {
                        if (ModbusTable.GetModbus(io, p, ref addr, ref len))
                        {
                            if (stopEnStatus == 1)
                                err = ModFun.modWriteSingleCoil(io, ref p, len, true);
                            else
                                err = ModFun.modWriteSingleCoil(io, ref p, len, false);
                        }
                    }
                    else
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                    }
                    break;
                default:
                    err = (short)ErrorCode.E_CheckUseProtocol;
                    break;
            }
            return err;
        }

        /// <summary>
        /// Reads channel chIndex's sync flags into startEnStatus and, for modules with 16 or more
        /// PWM channels, into stopEnStatus. Each is written only on a good reply and otherwise
        /// keeps the caller's value. The flags are described via UpdateDescr, and on Modbus before
        /// the first full update they are also written back through SetPWMSynChannel.
        /// </summary>
        public static short GetPWMSynChannel(CIO io, ref CmdDebug p, short chIndex, ref short startEnStatus, ref short stopEnStatus)
        {
            short needIdLen = 0;
            short responseTime = 0, err = 0;
            int cmdIndex = -1;
            string valStr = string.Empty;
            string cmdStr = string.Empty;
            string tmpStr = string.Empty;
            p.cmdType = (short)IOCmdType.PWM_CONFIG_GET;
            p.cmdName = Var.CHStr(chIndex) + "PWM_SYNCSTATE";
            if (io.useProtocol < 1)
            {
                string cmd = string.Empty;
                string rec = string.Empty;
                if (io.module.moduleType == -1)
                {
                    // Above 16 channels the channel takes two hex digits, e.g. channel 3 gives
                    // "$01C03N"; otherwise it takes one, "$01C3N".
                    if (io.module.pwmCh > 16)
                        cmd = string.Format("${0:X2}C{1:X2}N", io.netAddress, chIndex);
                    else
                        cmd = string.Format("${0:X2}C{1:X1}N", io.netAddress, chIndex);
                }
                else
                {
                    cmd = string.Format("${0:X2}S{1:X1}C{2:X1}N", io.netAddress, io.slotLocate, chIndex);
                }

                p.cmd = cmd;
                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                    cmdIndex = -1;
                    tmpStr = string.Empty;
                    tmpStr = string.Format("CH{0}_PWM_SYNCSTATE", chIndex);
                    // Offline, the reply is rebuilt from the stored command. For the form stored
                    // below, e.g. "24C03N1021F" (channel 3, start 1, stop 0), the digits "21"
                    // before the last character give '!', and Substring(6, 2) gives "10"; with
                    // address 1, rec becomes "!0110". The module ID picks the slice here, while
                    // pwmCh picks the parse below.
                    cmdStr = io.GetCmd(tmpStr, ref cmdIndex);
                    if (cmdStr == string.Empty || cmdIndex < 0)
                        err = (short)ErrorCode.E_BadCommandSet;
                    else
                    {
						string ad = System.Convert.ToChar(System.Convert.ToByte(cmdStr.Substring(cmdStr.Length - 3, 2), 16)).ToString();
                        string cc_value = string.Empty;
                        if (io.module.ID.IndexOf("708816") >= 0)
                        {
                            cc_value = cmdStr.Substring(5, 2);
                        }
                        else if (io.module.ID.IndexOf("608832") >= 0)
                        {
                            cc_value = cmdStr.Substring(6, 2);
                        }
                        else
                        {
                            cc_value = cmdStr.Substring(5, 1);
                        }

                        rec = string.Format("{0}{1:X2}{2}", ad, io.netAddress, cc_value);
                        err = (short)ErrorCode.S_OK;
                    }
                }
                if (!io.isOffline)
                {
                    err = io.doDCONCmd(p, ref needIdLen, p.cmd, ref rec, ref responseTime);
                }

                if (err == (short)ErrorCode.S_OK)
                {
                    p.responseTime = responseTime;
                    p.rec = rec;
                    if (rec[0] == '!')
                    {
                        // With 16 or more channels the reply carries start then stop after the
                        // address, e.g. "!0110" gives start 1, stop 0; otherwise only the start
                        // digit is read. Both are parsed as decimal. The command's channel width
                        // switches only above 16, so at exactly 16 a one-digit channel is sent and
                        // two flags are read.
                        if (io.module.pwmCh >= 16)
                        {
                            startEnStatus = System.Convert.ToInt16(rec.Substring(3, 1));
                            stopEnStatus = System.Convert.ToInt16(rec.Substring(4, 1));
                            if (io.hasOfflineCmdList && !io.module.remote8K)
                            {
                                cmdIndex = -1;
                                tmpStr = string.Empty;
                                tmpStr = string.Format("CH{0}_PWM_SYNCSTATE", chIndex);
                                cmdStr = io.GetCmd(tmpStr, ref cmdIndex);
                                string ecc_value = rec.Substring(3);
                                // The stored form follows the command's channel width: two hex
                                // digits above 16 channels, one otherwise.
                                if (io.module.pwmCh > 16)
                                    cmdStr = "24C" + chIndex.ToString("X2") + "N" + ecc_value + "21F";
                                else
                                    cmdStr = "24C" + chIndex.ToString("X") + "N" + ecc_value + "21F";
                                string ss_output = io.UpdateCmd(ref cmdIndex, tmpStr, cmdStr);
                            }
                            valStr = "Start Enable " + startEnStatus.ToString("X") + ", Stop Enable " + stopEnStatus.ToString("X");
                            io.UpdateDescr(ref io, tmpStr, valStr);
                        }
                        else
                        {
                            startEnStatus = System.Convert.ToInt16(rec.Substring(3, 1));
                            if (io.hasOfflineCmdList && !io.module.remote8K)
                            {
                                cmdIndex = -1;
                                tmpStr = string.Empty;
                                tmpStr = string.Format("CH{0}_PWM_SYNCSTATE", chIndex);
                                cmdStr = io.GetCmd(tmpStr, ref cmdIndex);
                                string ecc_value = rec.Substring(3);
                                cmdStr = "24C" + chIndex.ToString("X") + "N" + ecc_value + "21F";
                                string ss_output = io.UpdateCmd(ref cmdIndex, tmpStr, cmdStr);
                            }
                            // Without the stop flag, the description is just startEnStatus as two
                            // hex digits, e.g. "01".
                            valStr = startEnStatus.ToString("X2");
                            io.UpdateDescr(ref io, tmpStr, valStr);
                        }
                        err = (short)ErrorCode.S_OK;
                    }
                    else
                        err = (short)ErrorCode.E_InvalidModuleResponse;
                }
            }
            else
            {
                ushort addr = 0, len = 0;
                string retStr = string.Empty;
                // Each flag is read from one coil found by the cmdName set just before. A missing
                // entry is only logged, and err keeps its prior value.
                p.cmdName = Var.CHStr(chIndex) + "SYNC_START_PWM";
                /**************  Get commands   **************/
                if (!ModbusTable.GetModbus(io, p, ref addr, ref len))
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                }
                else
                {
                    byte[] sData = new byte[1];
                    short id = 1;
                    short s;
                    err = ModFun.modReadCoils(io, ref p, addr, len, id, 1, sData);
                    if (err == (short)ErrorCode.S_OK)
                    {
                        s = (short)sData[0];
                        startEnStatus = s;
                    }
                }
                {
                    // This runs whether or not the read succeeded, so the description may show the
                    // caller's startEnStatus.
                    valStr = startEnStatus.ToString("X2");
                    io.UpdateDescr(ref io, p.cmdName, valStr);
                }
                p.cmdName = Var.CHStr(chIndex) + "SYNC_STOP_PWM";
                // The stop flag and the first-update write-back exist only for modules with 16 or
                // more PWM channels; smaller modules never reach SetPWMSynChannel from here.
                if (io.module.pwmCh >= 16)
                {
                    if (!ModbusTable.GetModbus(io, p, ref addr, ref len))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                    }
                    else
                    {
                        byte[] sData = new byte[1];
                        short id = 1;
                        short s;
                        err = ModFun.modReadCoils(io, ref p, addr, len, id, 1, sData);
                        if (err == (short)ErrorCode.S_OK)
                        {
                            s = (short)sData[0];
                            stopEnStatus = s;
                        }
                    }
                    {
                        valStr = stopEnStatus.ToString("X2");
                        io.UpdateDescr(ref io, p.cmdName, valStr);
                        /*
                         * Only do config will send set command
                         */
                        if (!io.hasFinishFirstUpdate)
                        {
                            // Written through a separate CmdDebug so p keeps this read's details;
                            // the setter's result is discarded.
                            CmdDebug xt = new CmdDebug("SET");
                            xt.needUpdateSetCmd = true;
                            SetPWMSynChannel(io, ref xt, chIndex, startEnStatus, stopEnStatus);
                            xt.needUpdateSetCmd = false;
                        }
                    }
                }
            }
            return err;
        }

        /// <summary>
        /// Sends the SYNC_PWM command carrying enStatus. DCON formats enStatus into a Y command;
        /// Modbus writes one coil, which is on only when enStatus is exactly 1. The offline and '?'
        /// handling match SetPWMStart, but the table path here raises no watchdog event.
        /// </summary>
        public static short SyncPWMStart(CIO io, ref CmdDebug p, short enStatus)
        {
            short needIdLen = 0;
            short responseTime = 0, err = 0;
            p.cmdType = (short)IOCmdType.START;
            p.cmdName = "SYNC_PWM";
            switch (io.useProtocol)
            {
                case (int)USEPROTOCOLTYPE.AUTO:
                case (int)USEPROTOCOLTYPE.DCON:
                    string cmd = string.Empty;
                    string rec = string.Empty;
                    if (io.module.moduleType == -1)
                    {
                        // e.g. address 1, enStatus 1 gives "$01Y1"; the slotted form inserts 'S'
                        // and the slot before Y.
                        cmd = string.Format("${0:X2}Y{1:X1}", io.netAddress, enStatus);
                    }
                    else
                    {
                        cmd = string.Format("${0:X2}S{1:X1}Y{2}", io.netAddress, io.slotLocate, enStatus);
                    }
                    p.cmd = cmd;
                    if (io.isOffline)
                    {
                        err = (short)ErrorCode.S_OK;
                        rec = "!01";
                    }
                    else
                    {
                        err = io.doDCONCmd(p, ref needIdLen, cmd, ref rec, ref responseTime);
                        if (err == (short)ErrorCode.S_OK)
                        {
                            p.responseTime = responseTime;
                            p.rec = rec;
                        }
                        else
                        {
                            if (rec[0] == '?')
                            {
                                if (io.wdtTimeout)
                                {
                                    if (io.quit == false)
                                        EventCenter.OnIOConfigEvent(io, 1, "Host WDT Timeout", "Module Enter Safe Value,Clear WDT Status Before Output");
                                }
                                err = (short)ErrorCode.E_InvalidModuleResponse;
                            }
                        }
                    }
                    break;
                case (int)USEPROTOCOLTYPE.MODBUS_RTU:
                case (int)USEPROTOCOLTYPE.MODBUS_ASCII:
                case (int)USEPROTOCOLTYPE.AUTO_MODBUS:
                    ushort addr = 0, len = 0;
                    string retStr = string.Empty;
                    if (!ModbusTable.GetModbus(io, p, ref addr, ref len))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        // The fallback frame targets coil 0x0121; e.g. address 1, enStatus 1 gives
                        // "01 05 01 21 ff 00", and any other enStatus sends 00 00.
                        addr = 0x5;
                        if (enStatus == 1)
                            p.cmd = string.Format("{0:X2} {1:X2} 01 21 ff 00", io.netAddress, addr);
                        else
                            p.cmd = string.Format("{0:X2} {1:X2} 01 21 00 00", io.netAddress, addr);
                        byte[] b = Protocol.ModbusStrToByte(p.cmd);
                        byte[] rcvb = new byte[1024];
                        err = io.doModbusCmd(p, (short)b.Length, b, ref needIdLen, rcvb, ref responseTime);
                        if (err == (short)ErrorCode.S_OK)
                        {
                            if (io.wdtTimeout)
                            {
                                if (io.quit == false)
                                    EventCenter.OnIOConfigEvent(io, 1, "Host WDT Timeout", "Module Enter Safe Value,Clear WDT Status Before Output");
                            }

                            p.responseTime = responseTime;
                            p.rec = Protocol.ModbusByteToStr(rcvb, needIdLen);
                            err = (short)ErrorCode.S_OK;
                        }
                        else
                        {
                            if (io.wdtTimeout)
                            {
                                if (io.quit == false)
                                    EventCenter.OnIOConfigEvent(io, 1, "Host WDT Timeout", "Module Enter Safe Value,Clear WDT Status Before Output");
                            }
                            p.responseTime = responseTime;
                            p.rec = Protocol.ModbusByteToStr(rcvb, needIdLen);
                        }
                    }
                    else
                    {
                        if (enStatus == 1)
                            err = ModFun.modWriteSingleCoil(io, ref p, len, true);
                        else
                            err = ModFun.modWriteSingleCoil(io, ref p, len, false);
                    }
                    break;
                default:
                    err = (short)ErrorCode.E_CheckUseProtocol;
                    break;
            }
            return err;
        }

        /// <summary>
        /// Asks the module to store its PWM configuration, with io.useTimeout raised to 2500 while
        /// the command runs. The previous value t is restored on every path before returning,
        /// including the default case; the restores right after each send only bring that forward.
        /// </summary>
        public static short SavePWMConfig(CIO io, ref CmdDebug p)
        {
            short needIdLen = 0;
            short responseTime = 0, err = 0;
            p.cmdType = (short)IOCmdType.PWM_CONFIG;
            p.cmdName = "SAVE_PWM_CONFIG";
            //
            //  timeout is to match that PWM Save config not response in 500ms
            //
            short t = io.useTimeout;
            io.useTimeout = 2500;
            switch (io.useProtocol)
            {
                case (int)USEPROTOCOLTYPE.AUTO:
                case (int)USEPROTOCOLTYPE.DCON:
                    string cmd = string.Empty;
                    string rec = string.Empty;
                    if (io.module.moduleType == -1)
                    {
                        // Only non-slot modules get a command, "$AAW", e.g. "$01W"; otherwise cmd
                        // stays empty.
                        cmd = string.Format("${0:X2}W", io.netAddress);
                    }
                    p.cmd = cmd;
                    // The length check keeps an empty cmd away from Substring(3) and the
                    // registration. "$AAW" has 4 characters, leaving "W" as the value stored under
                    // SAVE_PWM.
                    if (io.hasOfflineCmdList && cmd.Length > 3 && !io.module.remote8K)
                    {
                        int cmdIndex = -1;
                        string cc_value = cmd.Substring(3);
                        string chCmdName = string.Empty;
                        chCmdName = "SAVE_PWM";
                        io.SetCmd(ref cmdIndex, (string.Format("{0:X2}", System.Convert.ToByte(cmd[0]))), chCmdName, cc_value, ref rec);

                        if (cmdIndex < 0)
                            err = (short)ErrorCode.E_BadCommandSet;
                        else
                            err = (short)ErrorCode.S_OK;
                    }
                    if (!io.isOffline)
                    {
                        err = io.doDCONCmd(p, ref needIdLen, p.cmd, ref rec, ref responseTime);
                        io.useTimeout = t;
                    }

                    if (err == (short)ErrorCode.S_OK)
                    {
                        p.responseTime = responseTime;
                        p.rec = rec;
                        // Unlike the other setters, an empty reply is checked before indexing, and
                        // it counts as invalid.
                        if (rec.Length == 0 || rec[0] != '!')
                        {
                            err = (short)ErrorCode.E_InvalidModuleResponse;
                        }
                    }
                    break;
                case (int)USEPROTOCOLTYPE.MODBUS_RTU:
                case (int)USEPROTOCOLTYPE.MODBUS_ASCII:
                case (int)USEPROTOCOLTYPE.AUTO_MODBUS:
                    ushort addr = 0, len = 0;
                    string retStr = string.Empty;
                    if (!ModbusTable.GetModbus(io, p, ref addr, ref len))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        addr = 0x5;
                        // The fallback frame writes ff 00 to coil 0x0120; e.g. address 1 gives "01
                        // 05 01 20 ff 00".
                        p.cmd = string.Format("{0:X2} {1:X2} 01 20 ff 00", io.netAddress, addr);
                        byte[] b = Protocol.ModbusStrToByte(p.cmd);
                        byte[] rcvb = new byte[1024];
                        err = io.doModbusCmd(p, (short)b.Length, b, ref needIdLen, rcvb, ref responseTime);
                        io.useTimeout = t;
                        if (err == (short)ErrorCode.S_OK)
                        {
                            p.responseTime = responseTime;
                            p.rec = Protocol.ModbusByteToStr(rcvb, needIdLen);
                            err = (short)ErrorCode.S_OK;
                        }
                        else
                        {
                            p.responseTime = responseTime;
                            p.rec = Protocol.ModbusByteToStr(rcvb, needIdLen);
                        }

                    }
                    else
                    {
                        // The table path always writes true; there is no off value for saving.
                        err = ModFun.modWriteSingleCoil(io, ref p, len, true);
                    }
                    break;
                default:
                    err = (short)ErrorCode.E_CheckUseProtocol;
                    break;
            }
            io.useTimeout = t;
            return err;
        }
    }
}
