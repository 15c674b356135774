/*
 * Sends configuration commands to analog-input modules over either DCON text commands or Modbus
 * RTU/TCP/UDP, chosen by io.useProtocol. The settings covered are linear mode, the linear alarm
 * limits, the power-on and safe output values, and the PIR sensor options. Each method writes the
 * command name, the frame sent, the reply and the response time into the CmdDebug passed by
 * reference. When a module has an offline command list, DCON Set methods register the command
 * through io.SetCmd, and Get methods build the expected reply from io.GetCmd. A live doDCONCmd
 * exchange replaces that reply only when io.isOffline is false.
 */
using System;

namespace LANNOTRA
{
    /// <summary>
    /// All members are static and keep no state of their own; everything they read or change lives
    /// on the CIO and CmdDebug arguments, so calls for different modules share nothing here.
    /// </summary>
    public static class AIProtocol
    {
        /// <summary>
        /// Turns a module's linear mode on or off and returns a Var status code. The DCON path
        /// sends a one-digit mode and accepts only replies starting with '!'. The Modbus path
        /// writes a single coil that is true for any LinearMode above zero.
        /// </summary>
        public static short SetLinearModeStatus
            (CIO io, ref CmdDebug p, byte LinearMode)
        {
            // timeout is filled by the transport call and copied into p.responseTime; recLen is
            // only meaningful after a Modbus exchange.
            short res = Var._NO_ERROR, recLen = 0, timeout = 0;

            p.cmdType = Var.SET;
            p.cmdName = "LINEAR_MODE_ENABLE_STATUS";
            switch (io.useProtocol)
            {
                case Var.AUTO_TEST:
                case Var.DCON:
                    // Modules whose moduleType is not Var.AI skip the whole block, so the method
                    // returns _NO_ERROR without sending anything.
                    if (io.module.moduleType == Var.AI)
                    {
                        string baseCmd = String.Empty;
                        string rec = String.Empty;

                        if (io.module.moduleType == Var.AI)
                        {
                            // Modules whose ID starts with "7014" take a '$' prefix and all others
                            // take '@'. Substring(0, 4) needs an ID of at least four characters.
                            // Example: address 1 and mode 1 give "@01A1", or "$01A1" on a 7014.
                            if (io.module.ID.Substring(0, 4) == "7014")
                            {
                                baseCmd = String.Format("${0:X2}A{1:X1}",
                                    io.netAddress, LinearMode);
                            }
                            else
                            {
                                baseCmd = String.Format("@{0:X2}A{1:X1}",
                                    io.netAddress, LinearMode);
                            }
                        }

                        p.cmd = baseCmd;

                        if (io.hasOfflineCmdList &&
                            io.module.remote8K == false)
                        {
                            int index = -1;
                            // Substring(3) drops the prefix character and the two address digits,
                            // so for "@01A1" the list command is "A1". SetCmd is keyed by the hex
                            // code of the prefix character plus the entry name, and it fills rec
                            // with the stored reply.
                            string List_cmd = baseCmd.Substring(3);

                            if (io.module.ID.Substring(0, 4) == "7014")
                            {
                                io.SetCmd(ref index,
                                    String.Format("{0:X2}", Convert.ToByte(baseCmd[0])),
                                    "7014_LINEAR_MAPPING_STATUS",
                                    List_cmd, ref rec);
                            }
                            else
                            {
                                io.SetCmd(ref index,
                                    String.Format("{0:X2}", Convert.ToByte(baseCmd[0])),
                                    "LINEAR_MAPPING_STATUS",
                                    List_cmd, ref rec);
                            }
                            // A negative index means the offline list has no matching entry. This
                            // result stands only when the module is offline, because the live
                            // exchange below overwrites res.
                            if (index < 0)
                                res = Var.ERR_GET_OFFLINE;
                            else
                                res = Var._NO_ERROR;
                        }

                        // Online modules always send the real command. doDCONCmd overwrites both
                        // res and rec, so any reply taken from the offline list is discarded.
                        if (io.isOffline == false)
                        {
                            res = io.doDCONCmd(p, ref recLen, p.cmd, ref rec, ref timeout);
                        }

                        if(res == Var._NO_ERROR)
                        {
                            p.responseTime = timeout;
                            p.rec = rec;
                            // A DCON reply is accepted only when its first character is '!'; any
                            // other first character is reported as ERR_INCORRECT_RESULT even
                            // though the transport succeeded.
                            if (rec[0] != '!')
                                res = Var.ERR_INCORRECT_RESULT;
                        }
                    }
                    break;
                case Var.MODBUS_RTU:
                case Var.MODBUS_TCP:
                case Var.MODBUS_UDP:
                    {
                        // 0x05 is the Modbus write-single-coil function, and 0x0020 is the default
                        // coil address; GetModbus may replace both through ref when the module's
                        // table has an entry.
                        UInt16 MODBUS_type = 0x05, StartAddr = 0x0020;
                        String sValue = String.Empty;

                        if (!ModbusTable.GetModbus(io, ref p, ref MODBUS_type, ref StartAddr))
                        {
                            Document.TLog(io.module.ID, p.cmdName +
                                " not supported");

                            // Without a table entry, the frame is built by hand with coil bytes
                            // "01 08" written into the string, so StartAddr is not used here. FF
                            // 00 and 00 00 are the standard Modbus values for switching a single
                            // coil on and off.
                            if (LinearMode > 0)
                                p.cmd = String.Format("{0:X2} {1:X2} 01 08 FF 00",
                                    io.netAddress, MODBUS_type);
                            else
                                p.cmd = String.Format("{0:X2} {1:X2} 01 08 00 00",
                                    io.netAddress, MODBUS_type);
                            byte[] cmdBuf = Protocol.ModbusStrToByte(p.cmd);
                            byte[] rec = new byte[Var.MAX_RECV_LENGTH];
                            // p.rec is filled whether the exchange succeeds or fails, so the debug
                            // record shows whatever bytes came back, as counted by recLen.
                            res = io.doModbusCmd(p,
                                (Int16)cmdBuf.Length, cmdBuf,
                                ref recLen, rec, ref timeout);

                            if (res == Var._NO_ERROR)
                            {
                                p.responseTime = timeout;
                                p.rec = Protocol.ModbusByteToStr(rec, recLen);
                                res = Var._NO_ERROR;
                            }
                            else
                            {
                                p.responseTime = timeout;
                                p.rec = Protocol.ModbusByteToStr(rec, recLen);
                            }
                        }
                        else
                        {
                            // When the table supplies an address, the value is reduced to a
                            // boolean coil, so every LinearMode above zero is written the same way
                            // as 1.
                            if (LinearMode > 0)
                                res = ModFun.modWriteSingleCoil(io, ref p,
                                    StartAddr, true);
                            else
                                res = ModFun.modWriteSingleCoil(io, ref p,
                                    StartAddr, false);
                        }
                    }
                    break;
                default:
                    res = Var.ERR_PROTOCOL_NOT_SUPPORT;
                    break;
            }
            return res;
        }
        /// <summary>
        /// Reads the linear mode into LinearMode and returns a Var status code. Every protocol
        /// value up to and including Var.DCON takes the DCON path, and every other value takes the
        /// Modbus path. LinearMode keeps the caller's value whenever the read fails.
        /// </summary>
        public static short GetLinearModeStatus
            (CIO io, ref CmdDebug p, ref short LinearMode)
        {
            short res = Var._NO_ERROR, recLen = 0;
            short timeout = 0;
            int index = -1;
            String strDescr = String.Empty, rec = String.Empty;

            p.cmdType = Var.GET;
            p.cmdName = "LINEAR_MODE_ENABLE_STATUS";
            if (io.useProtocol <= Var.DCON)
            {
                {
                    string baseCmd = String.Empty,
                        ExpectAnsCmd = String.Empty;

                    // Query prefix rules match SetLinearModeStatus. Here the 7014 test uses
                    // Substring, but the offline-list tests below use IndexOf("7014"), which also
                    // matches IDs that only contain "7014".
                    if (io.module.moduleType == Var.AI)
                    {
                        if (io.module.ID.Substring(0, 4) == "7014")
                        {
                            baseCmd = String.Format("${0:X2}A",
                                io.netAddress);
                        }
                        else
                        {
                            baseCmd = String.Format("@{0:X2}A",
                            io.netAddress);
                        }
                    }

                    p.cmd = baseCmd;

                    if (io.hasOfflineCmdList &&
                        io.module.remote8K == false)
                    {
                        index = -1;
                        strDescr = String.Empty;
                        if (io.module.ID.IndexOf("7014") >= 0)
                            strDescr = io.GetCmd("7014_LINEAR_MAPPING_STATUS",
                                ref index);
                        else
                            strDescr = io.GetCmd("LINEAR_MAPPING_STATUS",
                                ref index);
                        // An empty entry or a negative index means there is nothing to build an
                        // offline reply from, so res becomes ERR_GET_OFFLINE. ExpectAnsCmd then
                        // stays empty unless the live exchange fills it.
                        if (strDescr == String.Empty ||
                            index < 0)
                            res = Var.ERR_GET_OFFLINE;
                        else
                        {
                            // The offline reply is rebuilt from the stored entry. The two hex
                            // digits three characters from its end give the reply's first
                            // character, then come the module address as two hex digits and the
                            // single mode character at index 3 of the entry.
                            String res_tmp = Convert.ToChar(Convert.ToByte(
                                strDescr.Substring(strDescr.Length - 3, 2), 16)).ToString();
                            String res4Cmd = strDescr.Substring(3, 1);
                            ExpectAnsCmd = String.Format("{0}{1:X2}{2}",
                            res_tmp, io.netAddress, res4Cmd);
                            res = Var._NO_ERROR;
                        }
                    }

                    // When the module is online, doDCONCmd writes the real reply into ExpectAnsCmd
                    // through ref, replacing the one built from the offline list.
                    if (io.isOffline == false)
                        res = io.doDCONCmd(p, ref recLen, p.cmd,
                            ref ExpectAnsCmd, ref timeout);

                    if (res == Var._NO_ERROR)
                    {
                        p.responseTime = timeout;
                        p.rec = ExpectAnsCmd;

                        // The reply layout is '!', two address characters and one hex mode digit.
                        // For example, "!011" yields LinearMode 1. Convert.ToInt16 with base 16
                        // throws on a non-hex character.
                        if (ExpectAnsCmd[0] == '!')
                        {
                            LinearMode = Convert.ToInt16(
                                ExpectAnsCmd.Substring(3, 1), 16);

                            if (io.hasOfflineCmdList &&
                                io.module.remote8K == false)
                            {
                                index = -1;
                                strDescr = String.Empty;
                                String rec_m = String.Empty;

                                if (io.module.ID.IndexOf("7014") >= 0)
                                    rec_m = "7014_LINEAR_MAPPING_STATUS";
                                else
                                    rec_m = "LINEAR_MAPPING_STATUS";

                                strDescr = io.GetCmd(rec_m, ref index);

                                // After a successful read the offline entry is rewritten: a fixed
                                // prefix chosen by module family, the reply text after the
                                // address, and a fixed suffix. Later offline Gets then return the
                                // value just read.
                                String res4Cmd = ExpectAnsCmd.Substring(3);

                                if (io.module.ID.IndexOf("7014") >= 0)
                                    strDescr = "24A" + res4Cmd + "21F";
                                else
                                    strDescr = "40A" + res4Cmd + "21F";

                                io.UpdateCmd(ref index, rec_m, strDescr);

                                // The descriptive text comes from Var.checksumStr indexed by the
                                // mode. That makes LinearMode an array index here, so it must lie
                                // within that array's bounds.
                                string strDescr_4024 = Var.checksumStr[LinearMode];
                                io.UpdateDescr(ref io, rec_m, strDescr_4024);
                            }

                            res = Var._NO_ERROR;
                        }
                        else
                            res = Var.ERR_INCORRECT_RESULT;
                    }
                }
            }
            else
            {
                #region Modbus
                {
                    // 0x01 is the Modbus read-coils function and 0x0108 the default coil.
                    // GetModbus may replace both from the module's table.
                    UInt16 MODBUS_type = 0x01, StartAddr = 0x0108;

                    if (!ModbusTable.GetModbus(io, ref p, ref MODBUS_type,
                        ref StartAddr))
                    {
                        Document.TLog(io.module.ID,
                        p.cmdName + " not supported");
                        // The fallback frame reads one coil starting at 0x0108, with the address
                        // given as the literal bytes "01 08".
                        p.cmd = String.Format("{0:X2} {1:X2} 01 08 00 01",
                            io.netAddress, MODBUS_type);
                        byte[] cmdBuf =
                            Protocol.ModbusStrToByte(p.cmd);
                        byte[] recBuf = new byte[Var.MAX_RECV_LENGTH];
                        res = io.doModbusCmd(p,
                            (Int16)cmdBuf.Length, cmdBuf,
                            ref recLen, recBuf, ref timeout);

                        if (res == Var._NO_ERROR)
                        {
                            // In a standard read-coils response, byte 3 is the first data byte,
                            // after the address, the function code and the byte count. That byte
                            // becomes LinearMode, and bit 0 carries the coil.
                            LinearMode = recBuf[3];
                            p.responseTime = timeout;
                            p.rec = Protocol.ModbusByteToStr(recBuf, recLen);
                            res = Var._NO_ERROR;
                        }
                        else
                        {
                            p.responseTime = timeout;
                            p.rec = Protocol.ModbusByteToStr(recBuf, recLen);
                        }
                    }
                    else
                    {
                        byte[] value = new byte[1];
                        res = ModFun.modReadCoils(io, ref p, MODBUS_type,
                            StartAddr, 1, 1, value);

                        if (res == Var._NO_ERROR)
                        {
                            LinearMode = value[0];
                        }
                    }
                    // This runs whether or not the read succeeded, so after a failure the
                    // description reflects the caller's original LinearMode.
                    strDescr = Var.checksumStr[LinearMode];
                    io.UpdateDescr(ref io, p.cmdName, strDescr);

                    // Until the first full update has finished, the value just read is replayed
                    // through SetLinearModeStatus with a fresh CmdDebug, so that the Set-side
                    // entry matches the module. p.needUpdateSetCmd is raised only for the duration
                    // of that call.
                    if (io.hasFinishFirstUpdate == false)
                    {
                        p.needUpdateSetCmd = true;
                        CmdDebug p_cmd = new CmdDebug("SET");
                        SetLinearModeStatus(io, ref p_cmd, (byte)LinearMode);
                        p.needUpdateSetCmd = false;
                    }
                }
                #endregion
            }
            return res;
        }

        /// <summary>
        /// Writes the high or low linear alarm limit; HiLo selects the limit and also indexes
        /// Var.HiLoStr for the command name. The DCON path formats the limit as a signed
        /// fixed-width decimal, and the Modbus path writes it as an integer register.
        /// </summary>
        public static short SetLinearAI_AlarmLimit
            (CIO io, ref CmdDebug p, short HiLo, float limit)
        {
            short res = Var._NO_ERROR, recLen = 0, timeout = 0;
            short acceptedLen = 0;
            String strDescr = String.Empty, strRec = String.Empty;
            float absLimit = 0.0f;

            // The width table below depends only on the magnitude, so the sign is removed first;
            // the sign itself is added back when the text is formatted.
            if (limit >= 0)
                absLimit = limit;
            else
                absLimit = -1 * limit;

            // acceptedLen is the number of decimal places, and the matching integer-digit count
            // plus acceptedLen always comes to five. Example: a limit of -12.5 has magnitude 12.5,
            // giving acceptedLen 3 and Float2Str(limit, 2, 3). A magnitude of 10000 or more leaves
            // acceptedLen at 0.
            if (absLimit >= 0 && absLimit < 10)
                acceptedLen = 4;
            else if (absLimit >= 10 && absLimit < 100)
                acceptedLen = 3;
            else if (absLimit >= 100 && absLimit < 1000)
                acceptedLen = 2;
            else if (absLimit >= 1000 && absLimit < 10000)
                acceptedLen = 1;
            else if (absLimit >= 10000 && absLimit < 20000)
                acceptedLen = 0;

            string baseCmd = String.Empty;
            p.cmdType = Var.SET;
            p.cmdName = "AI_LINEAR_" + Var.HiLoStr[HiLo] + "ALARM_LIMIT";
            switch (io.useProtocol)
            {
                case Var.AUTO_TEST:
                case Var.DCON:
                    if (io.module.moduleType == Var.AI)
                    {
                        // Non-negative limits get an explicit '+' and negative ones keep the '-'
                        // from Float2Str, so both signs produce text of the same form.
                        switch (acceptedLen)
                        {
                            case 1:
                                if (limit >= 0)
                                    strDescr = String.Format("+{0}",
                                        Utility.Float2Str(limit, 4, 1));
                                else
                                    strDescr = String.Format("{0}",
                                        Utility.Float2Str(limit, 4, 1));
                                break;
                            case 2:
                                if (limit >= 0)
                                    strDescr = String.Format("+{0}",
                                        Utility.Float2Str(limit, 3, 2));
                                else
                                    strDescr = String.Format("{0}",
                                        Utility.Float2Str(limit, 3, 2));
                                break;
                            case 3:
                                if (limit >= 0)
                                    strDescr = String.Format("+{0}",
                                        Utility.Float2Str(limit, 2, 3));
                                else
                                    strDescr = String.Format("{0}",
                                        Utility.Float2Str(limit, 2, 3));
                                break;
                            case 4:
                                if (limit >= 0)
                                    strDescr = String.Format("+{0}",
                                        Utility.Float2Str(limit, 1, 4));
                                else
                                    strDescr = String.Format("{0}",
                                        Utility.Float2Str(limit, 1, 4));
                                break;
                            // acceptedLen 0 covers every magnitude of 10000 or more. The method
                            // then returns ERR_FAIL_PARAMETER_LESS before p.cmd is set or anything
                            // is sent.
                            default:
                                return Var.ERR_FAIL_PARAMETER_LESS; ;
                        }

                        // The command is "@", two hex address digits, "LO" or "HI", and then the
                        // signed limit text; this path always uses the '@' prefix, with no 7014
                        // variant.
                        if (HiLo == Var.LOW)
                            baseCmd = String.Format("@{0:X2}LO{1}",
                                io.netAddress, strDescr);
                        else
                            baseCmd = String.Format("@{0:X2}HI{1}",
                                io.netAddress, strDescr);
                    }

                    p.cmd = baseCmd;

                    if (io.hasOfflineCmdList &&
                        io.module.remote8K == false)
                    {
                        int index = -1;
                        // Substring(3) keeps the "LO" or "HI" and the value text for the offline
                        // list. The list entry name depends only on HiLo.
                        string List_cmd = baseCmd.Substring(3);
                        string strListCmd = String.Empty;

                        if (HiLo == Var.LOW)
                            strListCmd = "SET_LOW_ALARM_LIMIT";
                        else
                            strListCmd = "SET_HIGH_ALARM_LIMIT";

                        io.SetCmd(ref index,
                            String.Format("{0:X2}", Convert.ToByte(baseCmd[0])),
                            strListCmd,
                            List_cmd, ref strRec);
                        if (index < 0)
                            res = Var.ERR_GET_OFFLINE;
                        else
                            res = Var._NO_ERROR;
                    }

                    // This is the same online and offline rule as the linear-mode Set: a live
                    // exchange overrides the offline-list result, and the reply must start with
                    // '!'.
                    if (io.isOffline == false)
                    {
                        res = io.doDCONCmd(p, ref recLen, p.cmd,
                            ref strRec, ref timeout);
                    }

                    if (res == Var._NO_ERROR)
                    {
                        p.responseTime = timeout;
                        p.rec = strRec;
                        if (strRec[0] != '!')
                            res = Var.ERR_INCORRECT_RESULT;
                    }
                    break;
                case Var.MODBUS_RTU:
                case Var.MODBUS_TCP:
                case Var.MODBUS_UDP:
                    {
                        // 0x06 is the Modbus write-single-register function. The default address
                        // 0x0000 is used only if GetModbus succeeds without changing it.
                        UInt16 MODBUS_type = 0x06, StartAddr = 0x0000;
                        String sValue = String.Empty;

                        if (!ModbusTable.GetModbus(io, ref p, ref MODBUS_type,
                            ref StartAddr))
                        {
                            Document.TLog(io.module.ID, p.cmdName +
                                " not supported");

                            // The fallback writes register 0x00E0 for the low limit and 0x00E1 for
                            // the high one. The cast to UInt16 applies to limit before dividing,
                            // so 300.7 becomes 300, giving bytes 01 and 2C; any fraction is
                            // dropped.
                            if (HiLo == Var.LOW)
                                p.cmd = String.Format(
                                    "{0:X2} {1:X2} 00 E0 {2:X2} {3:X2}",
                                    io.netAddress, MODBUS_type,
                                    (UInt16)limit / 256,
                                    (UInt16)limit % 256);
                            else
                                p.cmd = String.Format(
                                    "{0:X2} {1:X2} 00 E1 {2:X2} {3:X2}",
                                    io.netAddress, MODBUS_type,
                                    (UInt16)limit / 256,
                                    (UInt16)limit % 256);
                            byte[] cmdBuf = Protocol.ModbusStrToByte(p.cmd);
                            byte[] rec = new byte[Var.MAX_RECV_LENGTH];
                            res = io.doModbusCmd(p,
                                (Int16)cmdBuf.Length, cmdBuf,
                                ref recLen, rec, ref timeout);

                            if (res == Var._NO_ERROR)
                            {
                                p.responseTime = timeout;
                                p.rec = Protocol.ModbusByteToStr(rec, recLen);
                                res = Var._NO_ERROR;
                            }
                            else
                            {
                                p.responseTime = timeout;
                                p.rec = Protocol.ModbusByteToStr(rec, recLen);
                            }
                        }
                        else
                        {
                            // With a table entry, the limit is truncated to short and written as
                            // one integer register, so fractional limits lose their decimals on
                            // Modbus.
                            res = ModFun.modWriteInt(io, ref p, StartAddr,
                                (short)limit);
                        }
                    }
                    break;
                default:
                    res = Var.ERR_PROTOCOL_NOT_SUPPORT;
                    break;
            }
            return res;
        }

        /// <summary>
        /// Sets the power-on and safe output values. DCON sends both in one "~" command. Modbus
        /// writes them as two separate coil blocks, and the safe-value write is skipped for modules
        /// whose ID contains "XV".
        /// </summary>
        public static short SetPower_Safe_AI
            (CIO io, ref CmdDebug p, UInt16 PO, UInt16 SA)
        {
            short res = Var._NO_ERROR, recLen = 0, timeout = 0;

            p.cmdType = Var.SET;
            p.cmdName = "DO_POWER_ON_SAFE_VALUE";
            switch (io.useProtocol)
            {
                case Var.AUTO_TEST:
                case Var.DCON:
                    //Power on "~AA5PPSS"
                    if (io.module.moduleType == Var.AI)
                    {
                        string baseCmd = String.Empty;
                        String cmdStr = String.Empty;

                        if (io.module.moduleType == Var.AI)
                        {
                            // PO and SA are each formatted as two hex digits. Example: address 1,
                            // PO 0x0F and SA 0x00 give "~01 50F00" without the space, that is
                            // "~0150F00".
                            baseCmd = String.Format("~{0:X2}5{1:X2}{2:X2}",
                                io.netAddress, PO, SA);
                        }

                        p.cmd = baseCmd;

                        if (io.hasOfflineCmdList &&
                            io.module.remote8K == false)
                        {
                            int index = -1;
                            string List_cmd = baseCmd.Substring(3);

                            io.SetCmd(ref index,
                                String.Format("{0:X2}", Convert.ToByte(baseCmd[0])),
                                "DO_POWER_ON_SAFE_VALUE",
                                List_cmd, ref cmdStr);
                            if (index < 0)
                                res = Var.ERR_GET_OFFLINE;
                            else
                                res = Var._NO_ERROR;
                        }

                        if (io.isOffline == false)
                        {
                            res = io.doDCONCmd(p, ref recLen, p.cmd,
                                ref cmdStr, ref timeout);
                        }

                        if (res == Var._NO_ERROR)
                        {
                            p.responseTime = timeout;
                            p.rec = cmdStr;
                            if (cmdStr[0] != '!')
                                res = Var.ERR_INCORRECT_RESULT;
                        }

                        // The DCON branch returns from inside the AI block. Non-AI modules fall
                        // through to the break and return _NO_ERROR with nothing sent.
                        return res;
                    }
                    break;
                case Var.MODBUS_RTU:
                case Var.MODBUS_TCP:
                case Var.MODBUS_UDP:
                    {
                        UInt16 MODBUS_type = 0x0F, StartAddr = 0x0000;

                        p.cmdType = Var.SET;

                        if (io.module.ID.IndexOf("XV") < 0)
                        {
                            p.cmdName = "MF_DO_SAFE_VALUE";
                            string sValue = String.Empty;

                            if (!ModbusTable.GetModbus(io, ref p, ref MODBUS_type,
                                ref StartAddr))
                            {
                                Document.TLog(io.module.ID, p.cmdName +
                                    " not supported");

                                // The fallback address is picked by module ID: 0x0080 for the
                                // listed IDs and 0x0060 otherwise. The address goes into the frame
                                // as a high byte and a low byte.
                                MODBUS_type = 0x0F;
                                if (io.module.ID == "Z2026" ||
                                    io.module.ID == "2002" ||
                                    io.module.ID == "7002" ||
                                    io.module.ID.IndexOf("DL30") >= 0 ||
                                    io.module.ID == "XV308" ||
                                    io.module.ID == "XV310" ||
                                    io.module.ID.IndexOf("CL203") >= 0)
                                    StartAddr = 0x0080;
                                else
                                    StartAddr = 0x0060;

                                // This is the standard write-multiple-coils layout: start address,
                                // quantity 00 doCh, byte count 01, and one data byte. Example:
                                // address 1, start 0x0060, doCh 4 and SA 5 give "01 0F 00 60 00 04
                                // 01 05", where each bit of SA sets one coil.
                                p.cmd = String.Format(
                                    "{0:X2} {1:X2} {2:X2} {3:X2} 00 {4:X2} 01 {5:X2}",
                                    io.netAddress, MODBUS_type,
                                    StartAddr / 256, StartAddr % 256, io.module.doCh,
                                    SA);
                                byte[] cmdBuf = Protocol.ModbusStrToByte(p.cmd);
                                byte[] rec = new byte[Var.MAX_RECV_LENGTH];
                                res = io.doModbusCmd(p,
                                    (Int16)cmdBuf.Length, cmdBuf,
                                    ref recLen, rec, ref timeout);

                                if (res == Var._NO_ERROR)
                                {
                                    p.responseTime = timeout;
                                    p.rec = Protocol.ModbusByteToStr(rec, recLen);
                                    res = Var._NO_ERROR;
                                }
                                else
                                {
                                    p.responseTime = timeout;
                                    p.rec = Protocol.ModbusByteToStr(rec, recLen);
                                }
                            }
                            else
                            {
                                byte[] valueSet = new byte[1];
                                valueSet[0] = (byte)SA;
                                res = ModFun.modWriteCoils(io, ref p, StartAddr, io.module.doCh, 1, valueSet);
                            }
                        }
                        // The power-on write always runs, and its result replaces res from the
                        // safe-value write. MODBUS_type and StartAddr still hold the values from
                        // the safe-value lookup unless GetModbus replaces them.
                        p.cmdType = Var.SET;
                        p.cmdName = "MF_DO_POWER_ON";
                        if (!ModbusTable.GetModbus(io, ref p, ref MODBUS_type,
                            ref StartAddr))
                        {
                            Document.TLog(io.module.ID, p.cmdName +
                                " not supported");

                            MODBUS_type = 0x0F;
                            // The power-on block uses 0x00A0 for Z2026, DL30 and CL203 modules and
                            // 0x00C0 otherwise; this ID list is shorter than the safe-value one.
                            if (io.module.ID == "Z2026" ||
                                io.module.ID.IndexOf("DL30") >= 0 ||
                                io.module.ID.IndexOf("CL203") >= 0)
                                StartAddr = 0x00A0;
                            else
                                StartAddr = 0x00C0;

                            p.cmd = String.Format(
                                "{0:X2} {1:X2} {2:X2} {3:X2} 00 {4:X2} 01 {5:X2}",
                                io.netAddress, MODBUS_type,
                                StartAddr / 256, StartAddr % 256, io.module.doCh,
                                PO);
                            byte[] cmdBuf = Protocol.ModbusStrToByte(p.cmd);
                            byte[] rec = new byte[Var.MAX_RECV_LENGTH];
                            res = io.doModbusCmd(p,
                                (Int16)cmdBuf.Length, cmdBuf,
                                ref recLen, rec, ref timeout);

                            if (res == Var._NO_ERROR)
                            {
                                p.responseTime = timeout;
                                p.rec = Protocol.ModbusByteToStr(rec, recLen);
                                res = Var._NO_ERROR;
                            }
                            else
                            {
                                p.responseTime = timeout;
                                p.rec = Protocol.ModbusByteToStr(rec, recLen);
                            }
                        }
                        else
                        {
                            byte[] valueSet = new byte[1];
                            valueSet[0] = (byte)PO;
                            res = ModFun.modWriteCoils(io, ref p, StartAddr, io.module.doCh, 1, valueSet);
                        }
                    }
                    break;
                default:
                    res = Var.ERR_PROTOCOL_NOT_SUPPORT;
                    break;
            }
            return res;
        }
        /// <summary>
        /// Reads the power-on and safe output values into PO and SA and returns a Var status code.
        /// On success it also copies them into io.module.doPattern. The Modbus path reads them with
        /// two separate coil reads.
        /// </summary>
        public static short GetPower_Safe_AI
            (CIO io, ref CmdDebug p, ref UInt16 PO, ref UInt16 SA)
        {
            short res = Var._NO_ERROR, recLen = 0, timeout = 0;
            int index = -1;
            String strDescr = String.Empty, rec = String.Empty;

            p.cmdType = Var.GET;
            p.cmdName = "DO_POWER_ON_SAFE_VALUE";
            if (io.useProtocol <= Var.DCON)
            {
                {
                    string baseCmd = String.Empty,
                        ExpectAnsCmd = String.Empty;

                    if (io.module.moduleType == Var.AI)
                    {
                        // The query is "~", the two hex address digits and "4". Modules that are
                        // not AI send an empty command.
                        baseCmd = String.Format("~{0:X2}4",
                            io.netAddress);
                    }

                    p.cmd = baseCmd;

                    if (io.hasOfflineCmdList &&
                        io.module.remote8K == false)
                    {
                        index = -1;
                        strDescr = io.GetCmd("DO_POWER_ON_SAFE_VALUE", ref index);
                        if (strDescr == String.Empty ||
                            index < 0)
                            res = Var.ERR_GET_OFFLINE;
                        else
                        {
                            String res_tmp = Convert.ToChar(Convert.ToByte(
                                strDescr.Substring(
                                strDescr.Length - 3, 2), 16)).ToString();
                            // The offline reply takes four characters from the stored entry
                            // starting at index 3. Those four characters are the PO and SA hex
                            // pairs, following the entry's first three characters.
                            String res4Cmd = strDescr.Substring(3, 4);
                            ExpectAnsCmd = String.Format("{0}{1:X2}{2}",
                            res_tmp, io.netAddress, res4Cmd);
                            res = Var._NO_ERROR;
                        }
                    }

                    if (io.isOffline == false)
                        res = io.doDCONCmd(p, ref recLen,
                            p.cmd, ref ExpectAnsCmd, ref timeout);

                    if (res == Var._NO_ERROR)
                    {
                        p.responseTime = timeout;
                        p.rec = ExpectAnsCmd;

                        // The reply layout is '!', two address characters, then PO and SA as two
                        // hex digits each. For example, "!01FF00" gives PO 0xFF and SA 0x00.
                        if (ExpectAnsCmd[0] == '!')
                        {
                            PO = Convert.ToUInt16(
                                ExpectAnsCmd.Substring(3, 2), 16);
                            SA = Convert.ToUInt16(
                                ExpectAnsCmd.Substring(5, 2), 16);


                            // The offline entry, the description text and doPattern are all
                            // updated only when the module has an offline list. Modules without
                            // one return the values but leave doPattern unchanged on this path.
                            if (io.hasOfflineCmdList &&
                                io.module.remote8K == false)
                            {
                                index = -1;
                                strDescr = io.GetCmd("DO_POWER_ON_SAFE_VALUE", ref index);
                                String res4Cmd = ExpectAnsCmd.Substring(3);
                                strDescr = "7E5" + res4Cmd + "21F";
                                io.UpdateCmd(ref index, "DO_POWER_ON_SAFE_VALUE", strDescr);
                                strDescr = "Power on value " + PO.ToString("X2") + "h, Safe value " + SA.ToString("X2") + "h";
                                io.UpdateDescr(ref io, "DO_POWER_ON_SAFE_VALUE", strDescr);
                                io.module.doPattern.SafeValue = SA;
                                io.module.doPattern.PowerOnValue = PO;
                            }
                            res = Var._NO_ERROR;
                        }
                        else
                            res = Var.ERR_INCORRECT_RESULT;
                    }
                }
            }
            else
            {
                #region Modbus
                {
                    // 0x01 is the Modbus read-coils function. The same MODBUS_type and StartAddr
                    // variables are reused, first for the safe-value read and then for the
                    // power-on read.
                    UInt16 MODBUS_type = 0x01, StartAddr = 0x0000;

                    if (io.module.ID.IndexOf("XV") < 0)
                    {
                        p.cmdType = Var.GET;
                        p.cmdName = "MF_DO_SAFE_VALUE";
                        if (io.module.ID.IndexOf("XV") < 0)
                        {
                            if (!ModbusTable.GetModbus(io, ref p, ref MODBUS_type,
                                ref StartAddr))
                            {
                                Document.TLog(io.module.ID, p.cmdName +
                                    " not supported");

                                MODBUS_type = 0x01;
                                if (io.module.ID == "Z2026" ||
                                    io.module.ID == "2002" ||
                                    io.module.ID == "7002" ||
                                    io.module.ID.IndexOf("DL30") >= 0 ||
                                    io.module.ID == "XV308" ||
                                    io.module.ID == "XV310" ||
                                    io.module.ID.IndexOf("CL203") >= 0)
                                    StartAddr = 0x0080;
                                else
                                    StartAddr = 0x0060;

                                // The fallback read asks for doCh coils starting at the chosen
                                // address. Byte 3 of the reply, the first data byte, then holds
                                // one bit per coil for up to eight channels.
                                p.cmd = String.Format(
                                    "{0:X2} {1:X2} {2:X2} {3:X2} 00 {4:X2}",
                                    io.netAddress, MODBUS_type,
                                    StartAddr / 256, StartAddr % 256, io.module.doCh);
                                byte[] cmdBuf = Protocol.ModbusStrToByte(p.cmd);
                                byte[] recBuf = new byte[Var.MAX_RECV_LENGTH];
                                res = io.doModbusCmd(p,
                                    (Int16)cmdBuf.Length, cmdBuf,
                                    ref recLen, recBuf, ref timeout);

                                if (res == Var._NO_ERROR)
                                {
                                    SA = recBuf[3];
                                    p.responseTime = timeout;
                                    p.rec = Protocol.ModbusByteToStr(recBuf, recLen);
                                    res = Var._NO_ERROR;
                                }
                                else
                                {
                                    p.responseTime = timeout;
                                    p.rec = Protocol.ModbusByteToStr(recBuf, recLen);
                                }
                            }
                            else
                            {
                                byte[] value = new byte[1];
                                short startCh = io.module.doCh;
                                res = ModFun.modReadCoils(io, ref p, MODBUS_type,
                                    StartAddr, startCh, 1, value);

                                if (res == Var._NO_ERROR)
                                {
                                    SA = value[0];
                                    res = Var._NO_ERROR;
                                }
                            }

                            // SafeValue and the description are updated even if the read failed,
                            // in which case they take the caller's SA. For modules whose ID
                            // contains "XV" this block is skipped and SA is never read.
                            io.module.doPattern.SafeValue = SA;
                            strDescr = SA.ToString("X2") + "h";
                            io.UpdateDescr(ref io, p.cmdName, strDescr);
                        }
                    }

                    p.cmdType = Var.GET;
                    p.cmdName = "MF_DO_POWER_ON";
                    if (!ModbusTable.GetModbus(io, ref p, ref MODBUS_type,
                        ref StartAddr))
                    {
                        Document.TLog(io.module.ID, p.cmdName +
                            " not supported");

                        MODBUS_type = 0x01;
                        if (io.module.ID == "Z2026" || io.module.ID.IndexOf("DL30") >= 0 ||
                            io.module.ID.IndexOf("CL203") >= 0)
                            StartAddr = 0x00A0;
                        else
                            StartAddr = 0x00C0;

                        p.cmd = String.Format(
                            "{0:X2} {1:X2} {2:X2} {3:X2} 00 {4:X2}",
                            io.netAddress, MODBUS_type,
                            StartAddr / 256, StartAddr % 256, io.module.doCh);
                        byte[] cmdBuf = Protocol.ModbusStrToByte(p.cmd);
                        byte[] recBuf = new byte[Var.MAX_RECV_LENGTH];
                        res = io.doModbusCmd(p,
                            (Int16)cmdBuf.Length, cmdBuf,
                            ref recLen, recBuf, ref timeout);

                        if (res == Var._NO_ERROR)
                        {
                            PO = recBuf[3];
                            p.responseTime = timeout;
                            p.rec = Protocol.ModbusByteToStr(recBuf, recLen);
                            res = Var._NO_ERROR;
                        }
                        else
                        {
                            p.responseTime = timeout;
                            p.rec = Protocol.ModbusByteToStr(recBuf, recLen);
                        }
                    }
                    else
                    {
                        byte[] value = new byte[1];
                        short startCh = io.module.doCh;
                        res = ModFun.modReadCoils(io, ref p, MODBUS_type,
                            StartAddr, startCh, 1, value);

                        if (res == Var._NO_ERROR)
                        {
                            PO = value[0];
                            res = Var._NO_ERROR;
                        }
                    }

                    // As with the safe value, PowerOnValue and its description are written
                    // regardless of the read result.
                    io.module.doPattern.PowerOnValue = PO;
                    strDescr = PO.ToString("X2") + "h";
                    io.UpdateDescr(ref io, p.cmdName, strDescr);
                    // Until the first update has finished, both values are replayed through
                    // SetPower_Safe_AI. For "XV" modules, SA there is whatever the caller passed
                    // in.
                    if (io.hasFinishFirstUpdate == false)
                    {
                        p.needUpdateSetCmd = true;
                        CmdDebug p_cmd = new CmdDebug("SET");
                        SetPower_Safe_AI(io, ref p_cmd, PO, SA);
                        p.needUpdateSetCmd = false;
                    }
                }
                #endregion
            }
            return res;
        }


        #region Y8
        /// <summary>
        /// Enables or configures the PIR sensor with a single option value, sent as two hex digits
        /// over DCON or as one integer register over Modbus.
        /// </summary>
        public static short SetPIR_SensorEnabled
            (CIO io, ref CmdDebug p, short option)
        {
            short res = Var._NO_ERROR, recLen = 0, timeout = 0;
            p.cmdType = Var.SET;

            int index = -1;
            String strDescr = String.Empty, strRec = String.Empty;
            p.cmdType = Var.SET;
            p.cmdName = "PIR_SENSOR_ENABLED";
            switch (io.useProtocol)
            {
                case Var.AUTO_TEST:
                case Var.DCON:
                    if (io.module.moduleType == Var.AI)
                    {
                        string baseCmd = String.Empty;

                        if (io.module.moduleType == Var.AI)
                        {
                            // The command is "$", two hex address digits, "5", and then option as
                            // two hex digits, so only option values 0 to 0xFF fit the intended
                            // width.
                            baseCmd = String.Format("${0:X2}5{1:X2}",
                                io.netAddress, option);
                        }

                        p.cmd = baseCmd;

                        if (io.hasOfflineCmdList &&
                            io.module.remote8K == false)
                        {
                            index = -1;

                            string List_cmd = baseCmd.Substring(3);
                            strDescr = String.Format(
                                "PIR_SENSOR_ENABLED", new object[0]);

                            io.SetCmd(ref index,
                                String.Format("{0:X2}", Convert.ToByte(baseCmd[0])),
                                strDescr,
                                List_cmd, ref strRec);
                            if (index < 0)
                                res = Var.ERR_GET_OFFLINE;
                            else
                                res = Var._NO_ERROR;
                        }

                        // Unlike the earlier Set methods, this one passes baseCmd directly; it
                        // holds the same text as p.cmd.
                        if (io.isOffline == false)
                            res = io.doDCONCmd(p, ref recLen, baseCmd, ref strRec, ref timeout);

                        if (res == Var._NO_ERROR)
                        {
                            p.responseTime = timeout;
                            p.rec = strRec;

                            // After a failed exchange the method pauses 300 ms before returning,
                            // which gives a caller that retries at once some spacing between
                            // attempts.
                            if (strRec[0] != '!')
                                res = Var.ERR_INCORRECT_RESULT;
                        }
                        else
                            System.Threading.Thread.Sleep(300);
                    }
                    break;
                case Var.MODBUS_RTU:
                case Var.MODBUS_TCP:
                case Var.MODBUS_UDP:
                    {
                        UInt16 MODBUS_type = 0x05, StartAddr = 0x0114;
                        String sValue = String.Empty;

                        // A missing table entry is only logged. The integer write below still
                        // runs, with the default StartAddr 0x0114.
                        if (!ModbusTable.GetModbus(io, ref p, ref MODBUS_type,
                            ref StartAddr))
                        {
                            Document.TLog(io.module.ID, p.cmdName +
                                " not supported");
                        }
                        res = ModFun.modWriteInt(io, ref p, StartAddr, option);

                        if (res == Var._NO_ERROR)
                        {
                            res = Var._NO_ERROR;
                        }
                    }
                    break;
                default:
                    res = Var.ERR_PROTOCOL_NOT_SUPPORT;
                    break;
            }
            return res;
        }
        /// <summary>
        /// Reads the PIR option. The DCON path parses two hex digits from the reply. The Modbus
        /// path reads one holding register, and only when the module's table has an entry for it.
        /// </summary>
        public static short GetPIR_SensorEnabled
            (CIO io, ref CmdDebug p, ref short option)
        {
            short res = Var._NO_ERROR, recLen = 0, timeout = 0;
            int index = -1;
            String rec = String.Empty;
            String strDescr = String.Empty;

            p.cmdType = Var.GET;
            p.cmdName = "PIR_SENSOR_ENABLED";
            if (io.useProtocol <= Var.DCON)
            {
                {
                    string baseCmd = String.Empty;

                    if (io.module.moduleType == Var.AI)
                    {
                        baseCmd = String.Format("${0:X2}6", io.netAddress);
                    }

                    p.cmd = baseCmd;

                    if (io.hasOfflineCmdList &&
                        io.module.remote8K == false)
                    {
                        index = -1;
                        strDescr = io.GetCmd("PIR_SENSOR_ENABLED", ref index);

                        if (strDescr == String.Empty ||
                            index < 0)
                            res = Var.ERR_GET_OFFLINE;
                        else
                        {
                            String res_tmp = Convert.ToChar(Convert.ToByte(
                                strDescr.Substring(strDescr.Length - 3, 2), 16)).ToString();
                            // The offline reply takes the two option characters at index 3 of the
                            // stored entry, and they are placed after the reply's first character
                            // and the module address.
                            String res4Cmd = strDescr.Substring(3, 2);
                            rec = String.Format("{0}{1:X2}{2}",
                            res_tmp, io.netAddress, res4Cmd);
                            res = Var._NO_ERROR;
                        }
                    }

                    if (io.isOffline == false)
                        res = io.doDCONCmd(p, ref recLen, p.cmd,
                            ref rec, ref timeout);

                    if (res == Var._NO_ERROR)
                    {
                        p.responseTime = timeout;
                        p.rec = rec;

                        if (rec[0] == '!')
                        {
                            // The option comes from the two hex characters after '!' and the
                            // address. Example: reply "!0103" gives 3.
                            option = Convert.ToByte(rec.Substring(3, 2), 16);

                            // Unlike the other Get methods, the offline entry and the description
                            // are rewritten here even when the module has no offline list. The
                            // description is the reply text after the address with "[h]" appended.
                            index = -1;
                            String res4Cmd = rec.Substring(3);
                            strDescr = "245" + res4Cmd + "21F";
                            io.UpdateCmd(ref index, "PIR_SENSOR_ENABLED", strDescr);
                            String strDescr_4024 = res4Cmd + "[h]";

                            io.UpdateDescr(ref io,
                                "PIR_SENSOR_ENABLED", strDescr_4024);

                            res = Var._NO_ERROR;
                        }
                        else
                            res = Var.ERR_INCORRECT_RESULT;
                    }
                }
            }
            else
            {
                {
                    // 0x03 is the Modbus read-holding-registers function, with default address
                    // 0x01E9. When GetModbus finds no entry, nothing is read and option keeps the
                    // caller's value.
                    UInt16 MODBUS_type = 0x03, StartAddr = 0x01E9;

                    if (ModbusTable.GetModbus(io, ref p, ref MODBUS_type,
                        ref StartAddr))
                    {
                        UInt16 res_temp = 0;
                        res = ModFun.modReadInt(io, ref p, MODBUS_type,
                            StartAddr, ref res_temp);
                        if (res == Var._NO_ERROR)
                        {
                            option = (Int16)res_temp;
                            res = Var._NO_ERROR;
                        }
                    }

                    // The description is refreshed from option on every call, including when no
                    // read happened.
                    strDescr = option.ToString("X2") + "[h]";
                    io.UpdateDescr(ref io,
                        p.cmdName, strDescr);
                    // Here needUpdateSetCmd is raised on the new p_cmd, not on p, around the
                    // replay through SetPIR_SensorEnabled.
                    if (io.hasFinishFirstUpdate == false)
                    {
                        CmdDebug p_cmd = new CmdDebug("SET");
                        p_cmd.needUpdateSetCmd = true;
                        SetPIR_SensorEnabled(io, ref p_cmd, option);
                        p_cmd.needUpdateSetCmd = false;
                    }
                }
            }
            return res;
        }

        /// <summary>
        /// Configures the PIR output: buzzerEn switches the buzzer, and relay0 and relay1 each
        /// select one of four modes from 0 to 3. DCON packs all three into one option byte, while
        /// Modbus writes a coil and two registers.
        /// </summary>
        public static short SetPIR_OutputTrigOption(
            CIO io, ref CmdDebug p, short buzzerEn, short relay0, short relay1)
        {
            short res = Var._NO_ERROR, recLen = 0, timeout = 0;

            p.cmdType = Var.SET;

            int index = -1;
            String strDescr = String.Empty, strRec = String.Empty;
            p.cmdType = Var.SET;
            p.cmdName = "PIR_OUTPUT_OPTION";
            short option = 0;


            switch (io.useProtocol)
            {
                case Var.AUTO_TEST:
                case Var.DCON:
                    if (io.module.moduleType == Var.AI)
                    {
                        string baseCmd = String.Empty;

                        if (io.module.moduleType == Var.AI)
                        {
                            // bit[0] holds buzzerEn, bits 1 and 2 hold relay0, and bits 3 and 4
                            // hold relay1, each mode with its low bit first. Example: relay0 = 2
                            // sets bit[1] to 0 and bit[2] to 1. A relay value outside 0 to 3
                            // leaves its two bits at 0, the same as mode 0.
                            byte[] bit = new byte[8];
                            bit[0] = (byte)buzzerEn;

                            if ((relay0 == 0))
                            {
                                bit[1] = 0;
                                bit[2] = 0;
                            }
                            else if ((relay0 == 1))
                            {
                                bit[1] = 1;
                                bit[2] = 0;
                            }
                            else if ((relay0 == 2))
                            {
                                bit[1] = 0;
                                bit[2] = 1;
                            }
                            else if ((relay0 == 3))
                            {
                                bit[1] = 1;
                                bit[2] = 1;
                            }

                            if ((relay1 == 0))
                            {
                                bit[3] = 0;
                                bit[4] = 0;
                            }
                            else if ((relay1 == 1))
                            {
                                bit[3] = 1;
                                bit[4] = 0;
                            }
                            else if ((relay1 == 2))
                            {
                                bit[3] = 0;
                                bit[4] = 1;
                            }
                            else if ((relay1 == 3))
                            {
                                bit[3] = 1;
                                bit[4] = 1;
                            }
                            // Var.BitToLong combines the eight bit entries into the option value
                            // that is sent as two hex digits.
                            option = (short)Var.BitToLong(bit, 8);

                                // The command is "$", the two hex address digits, a fixed "LC9C0"
                                // text and the option byte. Substring(3) keeps everything after
                                // the address for the offline list.
                                baseCmd = String.Format("${0:X2}LC9C0{1:X2}",
                                    io.netAddress, option);
                        }

                        p.cmd = baseCmd;

                        if (io.hasOfflineCmdList &&
                            io.module.remote8K == false)
                        {
                            index = -1;

                            string List_cmd = baseCmd.Substring(3);
                            strDescr = String.Format(
                                "PIR_OUTPUT_OPTION", new object[0]);

                            io.SetCmd(ref index,
                                String.Format("{0:X2}", Convert.ToByte(baseCmd[0])),
                                strDescr,
                                List_cmd, ref strRec);
                            if (index < 0)
                                res = Var.ERR_GET_OFFLINE;
                            else
                                res = Var._NO_ERROR;
                        }

                        if (io.isOffline == false)
                            res = io.doDCONCmd(p, ref recLen, baseCmd, ref strRec, ref timeout);

                        if (res == Var._NO_ERROR)
                        {
                            p.responseTime = timeout;
                            p.rec = strRec;

                            if (strRec[0] != '!')
                                res = Var.ERR_INCORRECT_RESULT;
                        }
                        else
                            System.Threading.Thread.Sleep(300);
                    }
                    break;
                case Var.MODBUS_RTU:
                case Var.MODBUS_TCP:
                case Var.MODBUS_UDP:
                    {
                        // The DCON option byte is not used here. The three settings are written
                        // one at a time, with p.cmdName switched to each name before its table
                        // lookup, so the debug record ends with the last name used.
                        UInt16 MODBUS_type = 0x05, StartAddr = 0x116;

                        String sValue = String.Empty;
                        // The DCON command name "PIR_OUTPUT_OPTION" is replaced here, so the
                        // Modbus table is searched under the separate buzzer and relay names.
                        p.cmdName = "PIR_BUZZER_MODE";
                        if (!ModbusTable.GetModbus(io, ref p, ref MODBUS_type,
                            ref StartAddr))
                        {
                            Document.TLog(io.module.ID, p.cmdName +
                                " not supported");
                        }
                        // A missing buzzer entry is only logged, and the write then uses the
                        // default StartAddr 0x0116. A missing relay entry skips that relay's write.
                        if (buzzerEn == 0)
                            res = ModFun.modWriteSingleCoil(io, ref p, StartAddr, false);
                        else
                            res = ModFun.modWriteSingleCoil(io, ref p, StartAddr, true);

                        p.cmdName = "PIR_DO_0_OPTION";
                        // MODBUS_type and StartAddr still hold what the buzzer lookup left. They
                        // are used for a relay write only when GetModbus succeeds for that relay's
                        // name.
                        if (!ModbusTable.GetModbus(io, ref p, ref MODBUS_type,
                            ref StartAddr))
                        {
                            Document.TLog(io.module.ID, p.cmdName +
                                " not supported");
                        }
                        else
                            res = ModFun.modWriteInt(io, ref p, StartAddr, relay0);

                        p.cmdName = "PIR_DO_1_OPTION";
                        if (!ModbusTable.GetModbus(io, ref p, ref MODBUS_type,
                            ref StartAddr))
                        {
                            Document.TLog(io.module.ID, p.cmdName +
                                " not supported");
                        }
                        else
                            // res from the buzzer and relay0 writes is overwritten when relay1 is
                            // written, so then only the relay1 write's result is returned.
                            res = ModFun.modWriteInt(io, ref p, StartAddr, relay1);

                        if (res == Var._NO_ERROR)
                        {
                            res = Var._NO_ERROR;
                        }
                    }
                    break;
                default:
                    res = Var.ERR_PROTOCOL_NOT_SUPPORT;
                    break;
            }
            return res;
        }
        #endregion Y8
    }
}
