/*
 * Reads and writes device settings over two protocol families, chosen by io.useProtocol. The
 * settings are the buzzer enable mask, the auto-baseline mode, the backlight value, the
 * moving-average count and per-sensor calibration offsets. On the two ASCII levels, getters first
 * rebuild a reply from the offline command list. When the module is online, they send an "@AA..."
 * query through doDCONCmd instead. They then parse the '!' reply and write the value back to the
 * list and its description. On the Modbus levels, an address comes from ModbusTable or a fixed
 * default, and the value goes through ModFun. Each getter also seeds its setter on the first
 * refresh.
 */
using System;

namespace LANNOTRA
{
    public static partial class AIProtocol
    {
        /// <summary>
        /// Reads the buzzer enable mask into Status and spreads it over enBits by channel count,
        /// returning an error code. The ASCII path overwrites Status with the parsed mask, while
        /// the Modbus path adds the coil bytes to whatever Status held on entry. Status and enBits
        /// are only changed after a reply has been accepted, so on any error they keep what the
        /// caller passed in.
        /// </summary>
        public static short GetDLBuzzerEnStatus(CIO io, ref CmdDebug p, ref uint Status, byte[] enBits)
        {
            #region -=== 變數宣告 ===-
            // respondChkSum and responseTime are passed by ref to doDCONCmd. responseTime is
            // copied into p only after a good reply, and it stays 0 when the module is offline
            // because nothing fills it.
            short respondChkSum = 0;
            short responseTime = 0;
            // e starts at 0 and is the value returned. If the ASCII branch meets a module that is
            // not ANALOG_IO, nothing assigns e, so the call reports success with Status and enBits
            // untouched.
            short e = 0;

            // idx is the list position that GetCmd reports through ref. It starts at -1, and a
            // negative value after a lookup is treated the same as a missing entry.
            int idx = -1;
            string cmdKey = string.Empty;
            string str = string.Empty;
            string cmd = string.Empty;
            string rec = string.Empty;
            string newCmd = string.Empty;

            // p carries cmdName into ModbusTable.GetModbus and the offline command list, so it
            // must be set before either is used.
            p.cmdType = Var.GET;
            p.cmdName = "BUZZER_STATUS";
            #endregion

            // The first two protocol levels use ASCII commands and the three Modbus levels read
            // coils. Any other level returns NOT_SUPPORT without touching Status, enBits or the
            // offline list.
            switch (io.useProtocol)
            {
                case Var.LEVEL_QUERY_ONLY:
                case Var.LEVEL_TCP_UDP:
                    if (io.module.moduleType == Var.ANALOG_IO)
                    {
                        if (io.module.moduleType == Var.ANALOG_IO)
                        {
                            // X2 pads the network address to two uppercase hex digits, so address
                            // 1 gives "@01BE" and address 0x1F gives "@1FBE". The reply is assumed
                            // to carry the same two-digit address, which is why parsing starts at
                            // offset 3.
                            newCmd = string.Format("@{0:X2}BE", io.netAddress);
                        }
                        // p.cmd carries the request into doDCONCmd, which receives both p and
                        // p.cmd.
                        p.cmd = newCmd;
                        idx = -1;
                        // The list is read only when it exists and remote8K is false. The same
                        // pair of checks guards the write-back after a good reply, so a module
                        // that skips the read also skips the update.
                        if (io.hasOfflineCmdList && io.module.remote8K == false)
                        {
                            cmdKey = "BUZZER_STATUS";
                            // GetCmd returns the stored text for the key and reports where it sits
                            // through idx. That position is reused later by UpdateCmd.
                            str = io.GetCmd(cmdKey, ref idx);
                            // A missing offline entry sets UPDATE_CMD_FAIL. When the module is
                            // online, doDCONCmd below overwrites e, so this code only survives in
                            // offline mode.
                            if (str == string.Empty || idx < 0)
                            {
                                e = ErrorCode.UPDATE_CMD_FAIL;
                            }
                            else
                            {
                                // The stored command ends in two hex digits plus one trailing
                                // character. For the "...21F" layout written below, "21" parses to
                                // 0x21, which is '!', so the rebuilt reply starts with '!' like a
                                // live one.
                                byte chk = Convert.ToByte(str.Substring(str.Length - 3, 2), 16);
                                // Convert.ToChar turns the parsed byte into the character with
                                // that code. This gives the one-character lead of the rebuilt
                                // reply, which the '!' test below then checks.
                                string chkStr = Convert.ToChar(chk).ToString();
                                string rng = string.Empty;
                                // The mask width follows the channel count: up to 8 channels is 2
                                // hex digits, 9–16 is 4, 17–24 is 6 and 25–32 is 8. Index 4 skips
                                // the "40BE" prefix of the stored entry.
                                if (io.module.aiCh > 8 && io.module.aiCh <= 16)
                                    rng = str.Substring(4, 4);
                                else if (io.module.aiCh > 16 && io.module.aiCh <= 24)
                                    rng = str.Substring(4, 6);
                                else if (io.module.aiCh > 24 && io.module.aiCh <= 32)
                                    rng = str.Substring(4, 8);
                                else
                                    rng = str.Substring(4, 2);
                                // This rebuilds a reply shaped like a live one ('!' + 2-digit
                                // address + mask), so the same parser below handles both offline
                                // and online.
                                cmd = string.Format("{0}{1:X2}{2}", chkStr, io.netAddress, rng);
                                // With e at 0 and the module offline, this rebuilt string is the
                                // one that the parser below checks and decodes.
                                e = 0;
                            }
                        }
                        // When online, doDCONCmd replaces cmd with the real reply and discards the
                        // one rebuilt from the list.
                        if (io.isOffline == false)
                        {
                            // doDCONCmd sends p.cmd and reports the outcome as e. A nonzero code
                            // skips all parsing below, so Status, enBits, the list entry and its
                            // description all keep their previous values.
                            e = io.doDCONCmd(p, ref respondChkSum, p.cmd, ref cmd, ref responseTime);
                        }
                        if (e == 0)
                        {
                            // When the module is offline, responseTime was never filled, so
                            // p.responseTime is set to 0 here.
                            p.responseTime = responseTime;
                            // p.rec keeps the raw reply text, whether it came from the device or
                            // was rebuilt from the list. This lets callers see what the parser
                            // worked on.
                            p.rec = cmd;
                            // cmd must be non-empty here, because indexing an empty string throws.
                            if (cmd[0] != '!')
                            {
                                e = ErrorCode.ILLEGAL_RESPONSE;
                            }
                            else
                            {
                                // Offset 3 skips '!' and the two address digits. The widths must
                                // match the ones used for the stored entry above. For example, 12
                                // channels and reply "!01A5F0" give Status = 0xA5F0.
                                if (io.module.aiCh > 8 && io.module.aiCh <= 16)
                                    Status = Convert.ToUInt32(cmd.Substring(3, 4), 16);
                                else if (io.module.aiCh > 16 && io.module.aiCh <= 24)
                                    Status = Convert.ToUInt32(cmd.Substring(3, 6), 16);
                                else if (io.module.aiCh > 24 && io.module.aiCh <= 32)
                                    Status = Convert.ToUInt32(cmd.Substring(3, 8), 16);
                                else
                                    Status = Convert.ToUInt32(cmd.Substring(3, 2), 16);

                                // The mask is expanded into enBits only after a good reply. On
                                // error, enBits and Status keep their previous contents.
                                Utility.toBinary(Status, io.module.aiCh, enBits);

                                // The parsed reply is written back to the list, so a later read
                                // from the list returns this same mask.
                                if (io.hasOfflineCmdList && io.module.remote8K == false)
                                {
                                    idx = -1;
                                    cmdKey = "BUZZER_STATUS";
                                    // This lookup supplies idx for UpdateCmd. The text it returns
                                    // is replaced on the next lines, so only the position matters
                                    // here.
                                    str = io.GetCmd(cmdKey, ref idx);
                                    // Substring(3) drops '!' and the two address digits and keeps
                                    // the mask. For "!01A5F0", rng is "A5F0" and the stored entry
                                    // becomes "40BEA5F021F".
                                    string rng = cmd.Substring(3);
                                    // Stored layout is "40BE" + mask + "21F". The offline read
                                    // path above depends on the prefix length (4) and the two hex
                                    // digits before the final character.
                                    str = "40BE" + rng + "21F";
                                    // UpdateCmd receives the position found by GetCmd together
                                    // with the key and the rebuilt entry. A position of -1 from a
                                    // failed lookup is passed on as it is.
                                    io.UpdateCmd(ref idx, cmdKey, str);
                                    // X4 and X2 are minimum widths, so masks wider than 16 bits
                                    // still print in full.
                                    if (io.module.aiCh > 8)
                                        str = Status.ToString("X4");
                                    else
                                        str = Status.ToString("X2");
                                    // The description holds the mask in hex. Status 0xA5F0 on 12
                                    // channels gives "A5F0", and 0x05 on 8 channels gives "05".
                                    io.UpdateDescr(ref io, cmdKey, str);
                                }
                            }
                        }
                    }
                    break;
                case Var.LEVEL_MODBUS_TCP_RTU:
                case Var.LEVEL_MODBUS_REQUEST_RESPONSE:
                case Var.LEVEL_MODBUS_BRIDGE_GW:
                    {
                        #region ===== Protocol Modbus
                        // dataAddr and funCode are filled from the Modbus table entry named by
                        // p.cmdName when GetModbus returns true. Otherwise dataAddr is set to the
                        // default below.
                        ushort dataAddr = 0;
                        // Receives the coil bytes. The loop reads regCh bytes from it.
                        byte[] data = new byte[7];
                        // Read coils is the default function code handed to the lookup, which may
                        // replace it before it is passed to modReadCoils.
                        ushort funCode = Var.MODBUS_READ_COILS;
                        string strName = string.Empty;
                        if (!ModbusTable.GetModbus(io, p, ref funCode, ref dataAddr))
                        {
                            // Default coil address, used when the Modbus table has no entry for
                            // this command.
                            dataAddr = 0x01C0;
                        }
                        ushort dataTemp = (ushort)0;
                        // regCh is the number of coil bytes the loop below packs into Status.
                        short regCh = Var.toByte(io.module.aiCh);
                        // modReadCoils receives the channel count, the byte count regCh and the
                        // buffer. A nonzero result leaves Status, enBits and the description
                        // unchanged.
                        e = ModFun.modReadCoils(io, ref p, funCode, dataAddr, io.module.aiCh, regCh, data);
                        if (e == 0)
                        {
                            // For coil bytes data = {0xF0, 0xA5} and Status 0 on entry, the loop
                            // gives 0xF0 + (0xA5 << 8) = 0xA5F0. This matches the ASCII reply
                            // "!01A5F0" for the same mask.
                            for (int i = 0; i < regCh; i++)
                            {
                                // The bytes are packed little-endian: data[0] fills bits 0–7 and
                                // data[1] fills bits 8–15. The result is added to the incoming
                                // Status, so the caller must pass 0 to get the plain mask.
                                Status = Status + ((uint)data[i] << (i * 8));

                            }
                            // The description width switches at 8 channels, the same rule the
                            // ASCII write-back uses, so both protocols show the same text for the
                            // same mask.
                            if (io.module.aiCh > 8)
                                str = Status.ToString("X4");
                            else
                                str = Status.ToString("X2");
                            // The description is keyed by p.cmdName, which is "BUZZER_STATUS"
                            // here. The Modbus and ASCII paths therefore update the same entry.
                            io.UpdateDescr(ref io, p.cmdName, str);
                            // enBits is filled after the description, from the summed Status and
                            // the channel count.
                            Utility.toBinary(Status, io.module.aiCh, enBits);
                            // On the first refresh, the value just read is pushed through the
                            // matching setter with needUpdateSetCmd set. This seeds the SET side
                            // with the device's current value.
                            if (io.hasFinishFirstUpdate == false)
                            {
                                // A separate CmdDebug is handed to the setter, so whatever the
                                // setter records in it does not overwrite the caller's p, which
                                // holds this read's reply and timing.
                                CmdDebug p1 = new CmdDebug("SET");
                                p1.needUpdateSetCmd = true;
                                SetDLBuzzerEnStatus(io, ref p1, Status);
                                p1.needUpdateSetCmd = false;
                            }
                        }
                        #endregion
                    }
                    break;
                default:
                    // Protocol levels outside both groups are rejected before any list access or
                    // I/O.
                    e = ErrorCode.NOT_SUPPORT;
                    break;
            }

            return e;
        }
        public static short SetDL30xAutoBaseline(CIO io, ref CmdDebug p, short enStatus)
        {
            #region -== 變數宣告 ==-
            short chkSum = 0;
            short responseTime = 0;
            short e = 0;

            p.cmdType = CmdDebug.SET;
            p.cmdName = "AUTO_BASELINE";
            #endregion

            switch (io.useProtocol)
            {
                case Var.LEVEL_QUERY_ONLY:
                case Var.LEVEL_TCP_UDP:
                    // A module that is not ANALOG_IO skips this block and leaves e at 0, so
                    // nothing is stored or sent and success is returned.
                    if (io.module.moduleType == Var.ANALOG_IO)//analog
                    {
                        string newCmd = string.Empty;
                        string recod = string.Empty;

                        if (io.module.moduleType == Var.ANALOG_IO)
                        {
                            // {1:X} has no padding. Values 0–15 give one hex digit, which matches
                            // the single character read back by GetDL30xAutoBaseline.
                            newCmd = string.Format("@{0:X2}ABC{1:X}", io.netAddress, enStatus);//ABC   
                        }
                        // p.cmd carries the request into doDCONCmd below.
                        p.cmd = newCmd;

                        // Before sending, the offline list is updated with the payload after
                        // "@AA".
                        if (io.hasOfflineCmdList && io.module.remote8K == false)
                        {
                            int idx = -1;
                            string rng = string.Empty;
                            // Substring(3) skips '@' and the two address digits. For address 1 and
                            // mode 1, newCmd is "@01ABC1" and rng is "ABC1".
                            rng = newCmd.Substring(3);
                            string cmdKey = "AUTO_BASELINE";
                            // The first character's code is stored as hex ('@' becomes "40"),
                            // which gives the "40..." prefix that the getters strip.
                            io.SetCmd(ref idx, String.Format("{0:X2}", Convert.ToByte(newCmd[0])), cmdKey, rng, ref recod);
                            // A negative idx means SetCmd did not place the entry. When the module
                            // is online, the send below still runs and its result replaces this
                            // code.
                            if (idx < 0)
                                e = ErrorCode.UPDATE_CMD_FAIL;
                            else
                                e = Var.NONE_ERROR;
                        }
                        // Online, the live reply replaces whatever SetCmd left in recod. Offline,
                        // the '!' check runs on the SetCmd result.
                        if (io.isOffline == false)
                        {
                            // doDCONCmd sends the request and its return value replaces any code
                            // left by the list update. A nonzero code skips the reply check.
                            e = io.doDCONCmd(p, ref chkSum, p.cmd, ref recod, ref responseTime);
                        }
                        if (e == 0)
                        {
                            p.responseTime = responseTime;
                            p.rec = recod;
                            // Only the lead character of the reply is tested. Nothing else in it
                            // is read, so a reply starting with '!' counts as success.
                            if (recod[0] != '!')
                            {
                                e = ErrorCode.ILLEGAL_RESPONSE;
                            }
                        }
                    }
                    break;
                case Var.LEVEL_MODBUS_TCP_RTU:
                case Var.LEVEL_MODBUS_REQUEST_RESPONSE:
                case Var.LEVEL_MODBUS_BRIDGE_GW:
                    {
                        #region ===== Protocol Modbus =====
                        ushort dataAddr = 0;
                        // 6 is the standard Modbus function code for writing a single register. It
                        // is given as the default to the table lookup.
                        ushort funCode = 6;
                        string strValue = string.Empty;
                        if (!ModbusTable.GetModbus(io, p, ref funCode, ref dataAddr))
                        {
                            // A missing table entry is logged, and the write still goes out to the
                            // default register.
                            Document.TLog(io.module.ID, p.cmdName + " not supported");
                            // Default register, shared with GetDL30xAutoBaseline's fallback.
                            dataAddr = 0x01EF;
                        }

                        // modWriteInt is given the register address and enStatus, and it returns
                        // the error code for the write.
                        e = ModFun.modWriteInt(io, ref p, dataAddr, enStatus);
                        #endregion

                        // A zero result is mapped to NONE_ERROR. Any other code from the write is
                        // returned unchanged.
                        if (e == 0)
                        {
                            e = Var.NONE_ERROR;
                        }
                    }
                    break;
                default:
                    e = ErrorCode.NOT_SUPPORT;
                    break;
            }

            return e;
        }

        /// <summary>
        /// Reads the auto-baseline mode into en. In offline mode it answers from the stored command
        /// list.
        /// </summary>
        public static short GetDL30xAutoBaseline(CIO io, ref CmdDebug p, ref short en)
        {
            #region -== 變數宣告 ==-
            short respondChkSum = 0;
            short responseTime = 0;
            short e = 0;
            int idx = -1;
            string cmdKey = string.Empty;
            string str = string.Empty;

            string cmd = string.Empty;
            string rec = string.Empty;

            // The GET type and the name are set before the table lookup and the list access, both
            // of which are keyed on the name.
            p.cmdType = Var.GET;
            p.cmdName = "AUTO_BASELINE";
            #endregion
            // Uses the same protocol split as the setter. ASCII reads through "@AAABC", Modbus
            // reads one register, and any other level returns NOT_SUPPORT with en unchanged.
            switch (io.useProtocol)
            {
                case Var.LEVEL_QUERY_ONLY:
                case Var.LEVEL_TCP_UDP:
                    // A module that is not ANALOG_IO skips the block, so e stays 0 and en is not
                    // assigned.
                    if (io.module.moduleType == Var.ANALOG_IO)//analog
                    {
                        string recod = string.Empty;
                        string newCmd = string.Empty;

                        if (io.module.moduleType == Var.ANALOG_IO)
                        {
                            // The query carries no value. For address 1 it is "@01ABC".
                            newCmd = string.Format("@{0:X2}ABC", io.netAddress);
                        }
                        p.cmd = newCmd;

                        idx = -1;
                        // The list is read only when it exists and remote8K is false, which
                        // matches the write-back condition further down.
                        if (io.hasOfflineCmdList && io.module.remote8K == false)
                        {
                            cmdKey = "AUTO_BASELINE";
                            str = io.GetCmd(cmdKey, ref idx);
                            // An empty text or a negative idx counts as a missing entry. When the
                            // module is online, the send below overwrites this error.
                            if (str == string.Empty || idx < 0)
                            {
                                e = ErrorCode.UPDATE_CMD_FAIL;
                            }
                            else
                            {
                                // As in GetDLBuzzerEnStatus, the two hex digits before the last
                                // character become the lead character of the rebuilt reply.
                                byte chk = Convert.ToByte(str.Substring(str.Length - 3, 2), 16);
                                string chkStr = Convert.ToChar(chk).ToString();
                                // Index 5 skips the "40ABC" prefix, and one character holds the
                                // mode.
                                string rng = str.Substring(5, 1);
                                // With the stored entry "40ABC121F" and address 1, rng is "1" and
                                // the rebuilt reply is "!011".
                                cmd = string.Format("{0}{1:X2}{2}", chkStr, io.netAddress, rng);
                                e = 0;
                            }
                        }
                        if (io.isOffline == false)
                        {
                            // When the module is online, the device reply replaces the rebuilt one
                            // in cmd, and the return code replaces e.
                            e = io.doDCONCmd(p, ref respondChkSum, p.cmd, ref cmd, ref responseTime);
                        }
                        if (e == 0)
                        {
                            p.responseTime = responseTime;
                            p.rec = cmd;
                            // Any reply that does not start with '!' is rejected before en is
                            // assigned, so en keeps its previous value.
                            if (cmd[0] != '!')
                            {
                                e = ErrorCode.ILLEGAL_RESPONSE;
                            }
                            else
                            {

                                // The mode is a single hex digit after '!' and the two address
                                // digits.
                                en = Convert.ToInt16(cmd.Substring(3, 1), 16);
                                // Writing back only after a successful parse means a rejected
                                // reply never reaches the list.
                                if (io.hasOfflineCmdList && io.module.remote8K == false)
                                {
                                    idx = -1;
                                    cmdKey = "AUTO_BASELINE";
                                    str = io.GetCmd(cmdKey, ref idx);
                                    // For the reply "!011", rng is "1" and the stored entry
                                    // becomes "40ABC121F", the same text the offline path above
                                    // reads.
                                    string rng = cmd.Substring(3);
                                    // Stored layout is "40ABC" + value + "21F". The offline path
                                    // above reads it back at index 5.
                                    str = "40ABC" + rng + "21F";
                                    // UpdateCmd writes the rebuilt entry at the position GetCmd
                                    // found just before.
                                    io.UpdateCmd(ref idx, cmdKey, str);

                                    // Only modes 0 and 1 index Var.checksumStr directly. Mode 2
                                    // adds an error note, and any other mode writes an empty
                                    // description.
                                    switch (en)
                                    {
                                        case 0:
                                        case 1:
                                            // en is a short and widens to int for the index. Only
                                            // modes 0 and 1 reach this lookup, so no other mode
                                            // indexes the array.
                                            str = Var.checksumStr[en];
                                            break;
                                        case 2:
                                            str = Var.checksumStr[0] + ", Status[Error]";
                                            break;
                                        default:
                                            str = string.Empty;
                                            break;
                                    }

                                    // The description is written even when it is empty, replacing
                                    // any earlier text for the key.
                                    io.UpdateDescr(ref io, cmdKey, str);
                                }
                            }
                        }
                    }
                    break;
                case Var.LEVEL_MODBUS_TCP_RTU:
                case Var.LEVEL_MODBUS_REQUEST_RESPONSE:
                case Var.LEVEL_MODBUS_BRIDGE_GW:
                    {
                        #region ===== Protocol Modbus =====
                        ushort dataAddr = 0;
                        // Reads holding registers unless the table gives another function code.
                        ushort funCode = Var.MODBUS_READ_HOLDING_REGS;
                        string strName = string.Empty;
                        if (!ModbusTable.GetModbus(io, p, ref funCode, ref dataAddr))
                        {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");
                            // This is the same default register as in SetDL30xAutoBaseline, so a
                            // read and a write without a table entry reach the same place.
                            dataAddr = 0x01EF;
                        }
                        ushort dataTemp = (ushort)0;
                        // modReadInt reports the register value through dataTemp and returns an
                        // error code that gates everything below.
                        e = ModFun.modReadInt(io, ref p, funCode, dataAddr, ref dataTemp);
                        if (e == 0)
                        {
                            // The cast keeps the 16-bit pattern, so 0xFFFF becomes -1. That value
                            // falls to the default case and leaves the description empty.
                            en = (short)dataTemp;
                            // Unlike the ASCII path, other values leave str at its initial empty
                            // string.
                            switch (en)
                            {
                                case 0:
                                case 1:
                                    str = Var.checksumStr[en];
                                    break;
                                case 2:
                                    str = Var.checksumStr[0] + ", Status[Error]";
                                    break;
                                default:
                                    break;
                            }

                            // Here p.cmdName is "AUTO_BASELINE", so the Modbus and ASCII paths
                            // update the same description key.
                            io.UpdateDescr(ref io, p.cmdName, str);
                            // Seeds the SET entry from the device value on the first refresh, as
                            // in GetDLBuzzerEnStatus.
                            if (io.hasFinishFirstUpdate == false)
                            {
                                CmdDebug p1 = new CmdDebug("SET");
                                p1.needUpdateSetCmd = true;
                                // The mode just read is passed unchanged to the setter, together
                                // with the fresh CmdDebug that carries needUpdateSetCmd.
                                SetDL30xAutoBaseline(io, ref p1, en);
                                p1.needUpdateSetCmd = false;
                            }
                        }
                        #endregion
                    }
                    break;
                default:
                    e = ErrorCode.NOT_SUPPORT;
                    break;
            }

            return e;
        }

        public static short SetDL30xBackLight(CIO io, ref CmdDebug p, short light)
        {
            #region -== 變數宣告 ==-
            short chkSum = 0;
            short responseTime = 0;
            short e = 0;

            p.cmdType = CmdDebug.SET;
            p.cmdName = "BACK_LIGHT";
            #endregion

            switch (io.useProtocol)
            {
                case Var.LEVEL_QUERY_ONLY:
                case Var.LEVEL_TCP_UDP:
                    // A module that is not ANALOG_IO skips this block, leaving e at 0 with nothing
                    // stored or sent.
                    if (io.module.moduleType == Var.ANALOG_IO)//analog
                    {
                        string newCmd = string.Empty;
                        string recod = string.Empty;

                        if (io.module.moduleType == Var.ANALOG_IO)
                        {
                            // X2 pads to two digits, so 0–255 fits the two characters that
                            // GetDL30xBackLight reads back.
                            newCmd = string.Format("@{0:X2}BL{1:X2}", io.netAddress, light);//BL   
                        }
                        // p.cmd carries the request into doDCONCmd below.
                        p.cmd = newCmd;

                        if (io.hasOfflineCmdList && io.module.remote8K == false)
                        {
                            int idx = -1;
                            string rng = string.Empty;
                            // For address 1 and light 10, newCmd is "@01BL0A" and rng is "BL0A".
                            rng = newCmd.Substring(3);
                            string cmdKey = "BACK_LIGHT";
                            // As in SetDL30xAutoBaseline, the hex code of the first character is
                            // passed separately from the payload. The recod that SetCmd fills is
                            // what the '!' check sees when the module is offline.
                            io.SetCmd(ref idx, String.Format("{0:X2}", Convert.ToByte(newCmd[0])), cmdKey, rng, ref recod);
                            // A negative idx from SetCmd is reported as UPDATE_CMD_FAIL unless the
                            // live send below replaces it.
                            if (idx < 0)
                                e = ErrorCode.UPDATE_CMD_FAIL;
                            else
                                e = Var.NONE_ERROR;
                        }
                        if (io.isOffline == false)
                        {
                            // The return code of the send replaces any code from the list update.
                            e = io.doDCONCmd(p, ref chkSum, p.cmd, ref recod, ref responseTime);
                        }
                        if (e == 0)
                        {
                            p.responseTime = responseTime;
                            p.rec = recod;
                            // Only the lead character is tested, and the rest of the reply is not
                            // read.
                            if (recod[0] != '!')
                            {
                                e = ErrorCode.ILLEGAL_RESPONSE;
                            }
                        }
                    }
                    break;
                case Var.LEVEL_MODBUS_TCP_RTU:
                case Var.LEVEL_MODBUS_REQUEST_RESPONSE:
                case Var.LEVEL_MODBUS_BRIDGE_GW:
                    {
                        #region ===== Protocol Modbus =====
                        ushort dataAddr = 0;
                        // 6 is the single-register write code, given to the lookup as its default.
                        ushort funCode = 6;
                        string strValue = string.Empty;
                        if (!ModbusTable.GetModbus(io, p, ref funCode, ref dataAddr))
                        {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");
                            // Default register, shared with GetDL30xBackLight's fallback.
                            dataAddr = 0x01EE;
                        }

                        // light is passed as it is. On this path no two-digit hex formatting
                        // applies to it.
                        e = ModFun.modWriteInt(io, ref p, dataAddr, light);
                        #endregion

                        // A zero result becomes NONE_ERROR, and any other code is returned
                        // unchanged.
                        if (e == 0)
                        {
                            e = Var.NONE_ERROR;
                        }
                    }
                    break;
                default:
                    e = ErrorCode.NOT_SUPPORT;
                    break;
            }

            return e;
        }

        /// <summary>
        /// Reads the backlight value into light, from the device or from the offline list.
        /// </summary>
        public static short GetDL30xBackLight(CIO io, ref CmdDebug p, ref short light)
        {
            #region -== 變數宣告 ==-
            short respondChkSum = 0;
            short responseTime = 0;
            short e = 0;
            int idx = -1;

            string cmdKey = string.Empty;
            string str = string.Empty;

            string cmd = string.Empty;
            string rec = string.Empty;

            // The name "BACK_LIGHT" keys both the table lookup and the list entry, so it must be
            // set before either is used.
            p.cmdType = Var.GET;
            p.cmdName = "BACK_LIGHT";
            #endregion

            switch (io.useProtocol)
            {
                case Var.LEVEL_QUERY_ONLY:
                case Var.LEVEL_TCP_UDP:
                    if (io.module.moduleType == Var.ANALOG_IO)//analog
                    {
                        string recod = string.Empty;
                        string newCmd = string.Empty;
                        if (io.module.moduleType == Var.ANALOG_IO)
                        {
                            // The query carries no value. For address 1 it is "@01BL".
                            newCmd = string.Format("@{0:X2}BL", io.netAddress);
                        }
                        p.cmd = newCmd;

                        idx = -1;
                        // The list is read only when it exists and remote8K is false, the same
                        // condition used for the write-back below.
                        if (io.hasOfflineCmdList && io.module.remote8K == false)
                        {
                            cmdKey = "BACK_LIGHT";
                            str = io.GetCmd(cmdKey, ref idx);
                            // An empty text or a negative idx counts as missing. When the module
                            // is online, the send below replaces this error.
                            if (str == string.Empty || idx < 0)
                            {
                                e = ErrorCode.UPDATE_CMD_FAIL;
                            }
                            else
                            {
                                // The two hex digits before the last character give the lead
                                // character of the rebuilt reply, as in the other getters.
                                byte chk = Convert.ToByte(str.Substring(str.Length - 3, 2), 16);
                                string chkStr = Convert.ToChar(chk).ToString();
                                // Index 4 skips the "40BL" prefix, and two hex digits hold the
                                // value.
                                string rng = str.Substring(4, 2);
                                // With the stored entry "40BL0A21F" and address 1, rng is "0A" and
                                // the rebuilt reply is "!010A".
                                cmd = string.Format("{0}{1:X2}{2}", chkStr, io.netAddress, rng);
                                e = 0;
                            }
                        }
                        if (io.isOffline == false)
                        {
                            // When the module is online, the live reply replaces the rebuilt one
                            // in cmd.
                            e = io.doDCONCmd(p, ref respondChkSum, p.cmd, ref cmd, ref responseTime);
                        }
                        if (e == 0)
                        {
                            p.responseTime = responseTime;
                            p.rec = cmd;
                            // A reply that does not start with '!' is rejected, and light keeps
                            // its previous value.
                            if (cmd[0] != '!')
                            {
                                e = ErrorCode.ILLEGAL_RESPONSE;
                            }
                            else
                            {

                                // For example, reply "!010A" gives light = 10.
                                light = Convert.ToInt16(cmd.Substring(3, 2), 16);
                                // The list is updated only after the value has parsed, so a
                                // rejected reply never reaches it.
                                if (io.hasOfflineCmdList && io.module.remote8K == false)
                                {
                                    idx = -1;
                                    cmdKey = "BACK_LIGHT";
                                    str = io.GetCmd(cmdKey, ref idx);
                                    // For "!010A", rng is "0A", so the stored entry becomes
                                    // "40BL0A21F".
                                    string rng = cmd.Substring(3);
                                    // Stored layout is "40BL" + value + "21F". It must stay in
                                    // step with the Substring(4, 2) read above.
                                    str = "40BL" + rng + "21F";
                                    io.UpdateCmd(ref idx, cmdKey, str);
                                    // The description is decimal, so 0x0A is shown as "10".
                                    str = light.ToString();
                                    io.UpdateDescr(ref io, cmdKey, str);
                                }
                            }
                        }
                    }
                    break;
                case Var.LEVEL_MODBUS_TCP_RTU:
                case Var.LEVEL_MODBUS_REQUEST_RESPONSE:
                case Var.LEVEL_MODBUS_BRIDGE_GW:
                    {
                        #region ===== Protocol Modbus =====
                        ushort dataAddr = 0;
                        // Reads holding registers unless the table gives another function code.
                        ushort funCode = Var.MODBUS_READ_HOLDING_REGS;
                        string strName = string.Empty;
                        if (!ModbusTable.GetModbus(io, p, ref funCode, ref dataAddr))
                        {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");
                            // This is the same default register as in SetDL30xBackLight, so reads
                            // and writes without a table entry match.
                            dataAddr = 0x01EE;
                        }

                        ushort dataTemp = (ushort)0;
                        // modReadInt reports the register through dataTemp, and its return code
                        // gates the rest.
                        e = ModFun.modReadInt(io, ref p, funCode, dataAddr, ref dataTemp);
                        if (e == 0)
                        {
                            // The cast keeps the 16-bit pattern, so 0xFFFF gives -1.
                            light = (Int16)dataTemp;
                            str = light.ToString();

                            // The key is "BACK_LIGHT", which is shared with the ASCII path.
                            io.UpdateDescr(ref io, p.cmdName, str);
                            // Mirrors the value read into the SET side on the first refresh.
                            if (io.hasFinishFirstUpdate == false)
                            {
                                CmdDebug p1 = new CmdDebug("SET");
                                p1.needUpdateSetCmd = true;
                                // The value just read is passed to the setter with
                                // needUpdateSetCmd set on the fresh CmdDebug.
                                SetDL30xBackLight(io, ref p1, light);
                                p1.needUpdateSetCmd = false;
                            }
                        }
                        #endregion
                    }
                    break;
                default:
                    e = ErrorCode.NOT_SUPPORT;
                    break;
            }

            return e;
        }

        #region -== Moving Average ==-
        /// <summary>
        /// Writes the moving-average count, over Modbus only. The ASCII protocols return
        /// NOT_SUPPORT. needSave selects the "_EEP" command and register 0x01F4 instead of 0x01F1.
        /// </summary>
        public static short SetMovingAverage(CIO io, ref CmdDebug p, short averageCnt, bool needSave)
        {
            #region -== 變數宣告 ==-
            short chkSum = 0;
            short responseTime = 0;
            short e = 0;

            string recod = string.Empty;

            p.cmdType = CmdDebug.GET;

            int idx = -1;
            string cmdKey = string.Empty;

            p.cmdType = CmdDebug.SET;
            // The command name chooses the Modbus table entry, so the _EEP and plain variants can
            // map to different registers.
            if (needSave)
                p.cmdName = "MOVING_AVERAGE_EEP";
            else
                p.cmdName = "MOVING_AVERAGE";
            #endregion

            // Moving average has no ASCII command. These levels return NOT_SUPPORT without sending
            // anything.
            switch (io.useProtocol)
            {
                case Var.LEVEL_QUERY_ONLY:
                case Var.LEVEL_TCP_UDP:
                    e = ErrorCode.NOT_SUPPORT;
                    break;
                case Var.LEVEL_MODBUS_TCP_RTU:
                case Var.LEVEL_MODBUS_REQUEST_RESPONSE:
                case Var.LEVEL_MODBUS_BRIDGE_GW:
                    {
                        #region ===== Protocol Modbus =====
                        ushort dataAddr = 0;
                        // 6 is the single-register write code, given to the lookup as its default.
                        ushort funCode = 6;
                        string strValue = string.Empty;
                        // No log line is written for a missing entry here, unlike the getter. The
                        // default register is chosen by needSave.
                        if (!ModbusTable.GetModbus(io, p, ref funCode, ref dataAddr))
                        {
                            if (needSave)
                                dataAddr = 0x01F4;
                            else
                                dataAddr = 0x01F1;
                        }

                        // averageCnt is written as it is, with no range check on this side.
                        e = ModFun.modWriteInt(io, ref p, dataAddr, averageCnt);
                        #endregion

                        // A zero result becomes NONE_ERROR, and any other code passes through.
                        if (e == 0)
                        {
                            e = Var.NONE_ERROR;
                        }
                    }
                    break;
                default:
                    e = ErrorCode.NOT_SUPPORT;
                    break;
            }

            return e;
        }

        /// <summary>
        /// Reads the moving-average count, over Modbus only. needLoad picks the same register pair
        /// as SetMovingAverage's needSave.
        /// </summary>
        public static short GetMovingAverage(CIO io, ref CmdDebug p, ref short averageCnt, bool needLoad)
        {
            #region -== 變數宣告 ==-
            short chkSum = 0;
            short responseTime = 0;
            short e = 0;
            string recod = string.Empty;

            int idx = -1;
            string cmdKey = string.Empty;
            string str = string.Empty;

            // The name chosen here selects both the table entry and the description key, so the
            // _EEP and plain variants stay separate.
            p.cmdType = CmdDebug.GET;
            if (needLoad)
                p.cmdName = "MOVING_AVERAGE_EEP";
            else
                p.cmdName = "MOVING_AVERAGE";
            #endregion

            // The ASCII levels are rejected, and averageCnt is left unchanged.
            switch (io.useProtocol)
            {
                case Var.LEVEL_QUERY_ONLY:
                case Var.LEVEL_TCP_UDP:
                    e = ErrorCode.NOT_SUPPORT;
                    break;
                case Var.LEVEL_MODBUS_TCP_RTU:
                case Var.LEVEL_MODBUS_REQUEST_RESPONSE:
                case Var.LEVEL_MODBUS_BRIDGE_GW:
                    {
                        #region ===== Protocol Modbus =====
                        ushort dataAddr = 0;
                        ushort funCode = Var.MODBUS_READ_HOLDING_REGS;
                        string strName = string.Empty;
                        // If the table has no entry, needLoad picks 0x01F4 for the _EEP name and
                        // 0x01F1 otherwise, the same pair SetMovingAverage uses.
                        if (!ModbusTable.GetModbus(io, p, ref funCode, ref dataAddr))
                        {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");
                            if (needLoad)
                                dataAddr = 0x01F4;
                            else
                                dataAddr = 0x01F1;
                        }

                        ushort dataTemp = (ushort)0;
                        // modReadInt reports the register through dataTemp, and its return code
                        // gates the rest.
                        e = ModFun.modReadInt(io, ref p, funCode, dataAddr, ref dataTemp);
                        if (e == 0)
                        {
                            // The cast keeps the 16-bit pattern, so register values above 0x7FFF
                            // come out negative.
                            averageCnt = (short)dataTemp;
                            // The description is the decimal count, for example "8" for a register
                            // value of 8.
                            str = averageCnt.ToString();

                            // The key is either "MOVING_AVERAGE_EEP" or "MOVING_AVERAGE", so each
                            // variant keeps its own description.
                            io.UpdateDescr(ref io, p.cmdName, str);
                            if (io.hasFinishFirstUpdate == false)
                            {
                                CmdDebug p1 = new CmdDebug("SET");
                                p1.needUpdateSetCmd = true;
                                // needLoad is passed as needSave, so the mirrored SET entry
                                // targets the same register that was just read.
                                SetMovingAverage(io, ref p1, averageCnt, needLoad);
                                p1.needUpdateSetCmd = false;
                            }
                        }
                        #endregion
                    }
                    break;
                default:
                    e = ErrorCode.NOT_SUPPORT;
                    break;
            }
            return e;
        }
        #endregion

        /// <summary>
        /// Writes a calibration offset for one sensor. The offset is first clamped to that sensor's
        /// range, then scaled to an integer for Modbus and formatted as signed text for ASCII.
        /// </summary>
        public static short SetSensorOffset(CIO io, ref CmdDebug p, double offset, SensorType sensor)
        {
            #region -== 變數宣告 ==-
            short chkSum = 0;
            short responseTime = 0;
            short e = 0;
            // idx starts at -1 and is passed by ref to SetCmd, which reports where the entry was
            // stored.
            int idx = -1;
            string str = string.Empty;

            // data is the integer form of the offset sent over Modbus. It stays 0 for sensor types
            // that have no case in the scaling switch.
            int data = 0;
            // isSixBytes marks the sensors whose range is set in the first switch. Only when it
            // stays false does the ±100 clamp below apply.
            bool isSixBytes = false;
            string rec = string.Empty;
            string cmd = string.Empty;
            p.cmdType = CmdDebug.SET;
            #endregion

            // This sets the command name and, for the wide-range sensors, clamps the offset and
            // flags isSixBytes. ParticleCnt and unknown sensors leave p.cmdName as the caller had
            // it.
            switch (sensor)
            {
                case SensorType.Humidity:
                    p.cmdName = "SENSOR_HUMIDITY_OFFSET";
                    break;
                case SensorType.Temperature:
                    p.cmdName = "SENSOR_TEMPERATURE_OFFSET";
                    break;
                case SensorType.CO:
                    p.cmdName = "SENSOR_CO_OFFSET";
                    break;
                case SensorType.CO2:
                    p.cmdName = "SENSOR_CO2_OFFSET";
                    break;
                case SensorType.O2:
                    p.cmdName = "SENSOR_O2_OFFSET";
                    break;
                case SensorType.NH3:
                    p.cmdName = "SENSOR_NH3_OFFSET";
                    break;
                case SensorType.H2S:
                    p.cmdName = "SENSOR_H2S_OFFSET";
                    break;
                case SensorType.HCHO:
                    p.cmdName = "SENSOR_HCHO_OFFSET";
                    break;
                case SensorType.TVOC:
                    p.cmdName = "SENSOR_TVOC_OFFSET";
                    break;
                case SensorType.PM25:
                    p.cmdName = "SENSOR_PM25_OFFSET";
                    break;
                case SensorType.PM1:
                    p.cmdName = "SENSOR_PM1_OFFSET";
                    break;
                case SensorType.PM10:
                    p.cmdName = "SENSOR_PM10_OFFSET";
                    break;
                case SensorType.ParticleCnt:
                    break;
                // Wind direction has its own range because it is sent in whole units, and ±360
                // stays well inside 16 bits.
                case SensorType.WinDirect:
                    p.cmdName = "WIND_DIRECT_OFFSET";
                    // Wind direction is clamped to [-360, 360]. For example, 400 becomes 360 and
                    // -500 becomes -360.
                    if (offset >= 360)
                        offset = 360;
                    if (offset < -360)
                        offset = -360;
                    isSixBytes = true;
                    break;
                // Wind speed and rain intensity set no flag, so they fall under the ±100 clamp and
                // the ×100 scale below.
                case SensorType.WinSpeed:
                    p.cmdName = "WIND_SPEED_OFFSET";
                    break;
                case SensorType.RainInsensity:
                    p.cmdName = "RAIN_INTENSITY_OFFSET";
                    break;
                case SensorType.RainAmount:
                    // Accumulated rainfall shares the ±1000 range and the ×10 scale with pressure
                    // and altitude.
                    p.cmdName = "ACCU_RAINFALL_OFFSET";
                    // Rainfall, pressure and altitude are clamped to [-1000, 1000], Lux below to
                    // [-10000, 10000].
                    if (offset >= 1000)
                        offset = 1000;
                    if (offset < -1000)
                        offset = -1000;
                    isSixBytes = true;
                    break;
                case SensorType.ATM:
                    p.cmdName = "ATM_OFFSET";
                    if (offset >= 1000)
                        offset = 1000;
                    if (offset < -1000)
                        offset = -1000;
                    isSixBytes = true;
                    break;
                case SensorType.Altitude:
                    p.cmdName = "ALTITUDE_OFFSET";
                    if (offset >= 1000)
                        offset = 1000;
                    if (offset < -1000)
                        offset = -1000;
                    isSixBytes = true;
                    break;
                // Lux has the widest range and no scale, so ±10000 is also the largest value
                // written over Modbus.
                case SensorType.Lux:
                    p.cmdName = "SENSOR_LUX_OFFSET";
                    if (offset >= 10000)
                        offset = 10000;
                    if (offset < -10000)
                        offset = -10000;
                    isSixBytes = true;
                    break;
                // Unknown sensor types keep the caller's p.cmdName and fall under the ±100 clamp.
                default:
                    break;
            }


            // All other sensors are clamped to [-100, 100].
            if (isSixBytes == false)
            {
                // Since isSixBytes is false here, 150 becomes 100 and -150 becomes -100, while
                // values already in range pass through unchanged.
                if (offset >= 100)
                    offset = 100;
                if (offset < -100)
                    offset = -100;
            }

            // This switch picks the text form and the integer scale for each group. The text is
            // used only on the ASCII path and data only on the Modbus path.
            switch (sensor)
            {
                case SensorType.Humidity:
                case SensorType.Temperature:
                case SensorType.O2:
                case SensorType.WinSpeed:
                case SensorType.RainInsensity:
                    // For zero and positive offsets, str is '+' followed by the Double2Str text.
                    // Negative offsets use the Double2Str text alone, so 0 is sent with a plus
                    // sign.
                    if (offset >= 0)
                        str = string.Format("+{0}", Utility.Double2Str(offset, 3, 2));
                    else
                        str = string.Format("{0}", Utility.Double2Str(offset, 3, 2));
                    // The scale is ×100, and the cast truncates toward zero. For example, 12.345
                    // gives 1234 and -0.567 gives -56. At ±100 this gives ±10000, which fits in a
                    // short.
                    data = (int)(offset * 100);
                    break;
                case SensorType.ATM:
                case SensorType.Altitude:
                case SensorType.RainAmount:
                    // Pressure, altitude and rainfall use the same sign rule with different
                    // Double2Str arguments and a ×10 scale.
                    if (offset >= 0)
                        str = string.Format("+{0}", Utility.Double2Str(offset, 4, 1));
                    else
                        str = string.Format("{0}", Utility.Double2Str(offset, 4, 1));

                    // The scale is ×10. For example, 999.96 gives 9999 and -1000 gives -10000.
                    data = (int)(offset * 10);
                    break;
                case SensorType.CO:
                case SensorType.CO2:
                case SensorType.NH3:
                case SensorType.H2S:
                case SensorType.HCHO:
                case SensorType.TVOC:
                case SensorType.PM25:
                case SensorType.PM1:
                case SensorType.PM10:
                case SensorType.WinDirect:
                case SensorType.ParticleCnt:
                    // The gas, particle and wind-direction sensors share whole-unit scaling.
                    // ParticleCnt also gets str and data here, although its command name was never
                    // set.
                    if (offset >= 0)
                        str = string.Format("+{0}", Utility.Double2Str(offset, 5, 0));
                    else
                        str = string.Format("{0}", Utility.Double2Str(offset, 5, 0));

                    // Offsets are sent as whole units, with fractions truncated. For example, 7.9
                    // gives 7.
                    data = (int)offset;
                    break;
                case SensorType.Lux:
                    // Lux uses the same sign rule with its own Double2Str arguments.
                    if (offset >= 0)
                        str = string.Format("+{0}", Utility.Double2Str(offset, 6, -1));
                    else
                        str = string.Format("{0}", Utility.Double2Str(offset, 6, -1));

                    // Lux is not scaled. The ±10000 clamp keeps it inside the 16-bit write.
                    data = (int)offset;
                    break;
                // Unknown sensor types leave str empty and data at 0.
                default:
                    break;
            }

            // The clamped and scaled values from above are sent either as ASCII text or as a
            // 16-bit register write.
            switch (io.useProtocol)
            {
                case Var.LEVEL_QUERY_ONLY:
                case Var.LEVEL_TCP_UDP:
                    // A module that is not ANALOG_IO skips this block, so e stays 0 and nothing is
                    // stored or sent.
                    if (io.module.moduleType == Var.ANALOG_IO)//analog
                    {

                        string str1 = String.Empty;
                        string str2 = string.Empty;
                        // Each sensor has its own ASCII mnemonic followed by the formatted offset
                        // from above.
                        switch (sensor)
                        {
                            case SensorType.Humidity:
                                // For example, Humidity at address 1 gives "@01HO" followed by the
                                // signed text in str.
                                str1 = String.Format("@{0:X2}HO{1}", io.netAddress, str);
                                break;
                            case SensorType.Temperature:
                                str1 = String.Format("@{0:X2}TO{1}", io.netAddress, str);
                                break;
                            case SensorType.O2:
                                str1 = String.Format("@{0:X2}OO{1}", io.netAddress, str);
                                break;
                            case SensorType.CO:
                                str1 = String.Format("@{0:X2}CO{1}", io.netAddress, str);
                                break;
                            case SensorType.CO2:
                                str1 = String.Format("@{0:X2}C2{1}", io.netAddress, str);
                                break;
                            case SensorType.NH3:
                                str1 = String.Format("@{0:X2}NO{1}", io.netAddress, str);
                                break;
                            case SensorType.H2S:
                                str1 = String.Format("@{0:X2}SO{1}", io.netAddress, str);
                                break;
                            case SensorType.HCHO:
                                str1 = String.Format("@{0:X2}H2{1}", io.netAddress, str);
                                break;
                            case SensorType.TVOC:
                                str1 = String.Format("@{0:X2}VO{1}", io.netAddress, str);
                                break;
                            case SensorType.PM25:
                                str1 = String.Format("@{0:X2}PO{1}", io.netAddress, str);
                                break;
                            case SensorType.PM1:
                                // Some mnemonics are longer than two letters, such as "P1O" and
                                // "P10O". The stored payload therefore varies in length per
                                // sensor.
                                str1 = String.Format("@{0:X2}P1O{1}", io.netAddress, str);
                                break;
                            case SensorType.PM10:
                                str1 = String.Format("@{0:X2}P10O{1}", io.netAddress, str);
                                break;
                            case SensorType.ParticleCnt:
                                break;
                            case SensorType.WinDirect:
                                str1 = String.Format("@{0:X2}WDO{1}", io.netAddress, str);
                                break;
                            case SensorType.WinSpeed:
                                str1 = String.Format("@{0:X2}WSO{1}", io.netAddress, str);
                                break;
                            case SensorType.RainInsensity:
                                str1 = String.Format("@{0:X2}PIO{1}", io.netAddress, str);
                                break;
                            case SensorType.ATM:
                                str1 = String.Format("@{0:X2}PSO{1}", io.netAddress, str);
                                break;
                            case SensorType.RainAmount:
                                str1 = String.Format("@{0:X2}PAO{1}", io.netAddress, str);
                                break;
                            case SensorType.Altitude:
                                str1 = String.Format("@{0:X2}AO{1}", io.netAddress, str);
                                break;
                            case SensorType.Lux:
                                str1 = String.Format("@{0:X2}LO{1}", io.netAddress, str);
                                break;
                            default:
                                break;
                        }
                        // p.cmd carries the request into doDCONCmd below.
                        cmd = str1;
                        p.cmd = cmd;
                        // Sensors with no mnemonic, which are ParticleCnt and unknown types, leave
                        // str1 empty and return NOT_SUPPORT here, before the list or the device is
                        // touched.
                        if (cmd == string.Empty) return ErrorCode.NOT_SUPPORT;
                        // The offline list stores the payload after "@AA" under the
                        // sensor-specific command name.
                        if (io.hasOfflineCmdList && io.module.remote8K == false)
                        {
                            string rng = string.Empty;
                            // Substring(3) skips '@' and the two address digits. For Humidity, the
                            // payload starts with "HO" followed by the signed offset.
                            rng = str1.Substring(3);
                            // The list key is the per-sensor command name set in the first switch,
                            // for example "SENSOR_HUMIDITY_OFFSET".
                            string cmdKey1 = p.cmdName;
                            // The hex code of the first character is passed separately from the
                            // payload, as in the other setters.
                            io.SetCmd(ref idx, String.Format("{0:X2}", Convert.ToByte(str1[0])), cmdKey1, rng, ref rec);
                            if (idx < 0)
                                e = ErrorCode.UPDATE_CMD_FAIL;
                            else
                                e = Var.NONE_ERROR;
                        }

                        // When the module is online, the return code of the send replaces any code
                        // from the list update.
                        if (io.isOffline == false)
                        {
                            e = io.doDCONCmd(p, ref chkSum, p.cmd, ref rec, ref responseTime);
                        }
                        if (e == 0)
                        {
                            p.responseTime = responseTime;
                            p.rec = rec;
                            // Only the lead character of the reply decides the result, and no
                            // value is read back.
                            if (rec[0] != '!')
                            {
                                e = ErrorCode.ILLEGAL_RESPONSE;
                            }
                            else
                            {
                                e = ErrorCode.NO_ERROR;
                            }
                        }
                    }
                    break;
                // Unlike the ASCII path, this path does not check moduleType and has no early
                // return. ParticleCnt therefore reaches the write, looked up under whatever
                // p.cmdName the caller left.
                case Var.LEVEL_MODBUS_TCP_RTU:
                case Var.LEVEL_MODBUS_REQUEST_RESPONSE:
                case Var.LEVEL_MODBUS_BRIDGE_GW:
                    {
                        #region ===== Protocol Modbus =====
                        ushort dataAddr = 0;
                        // 6 is the single-register write code, given to the lookup as its default.
                        ushort funCode = 6;
                        string strValue = string.Empty;
                        // There is no fallback address here. When the table has no entry, dataAddr
                        // stays 0 and the write still goes out.
                        if (!ModbusTable.GetModbus(io, p, ref funCode, ref dataAddr))
                        {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");
                        }

                        // Only the low 16 bits are written. Negative offsets travel as two's
                        // complement, so -56 is sent as 0xFFC8.
                        e = ModFun.modWriteInt(io, ref p, dataAddr, (short)(data & 0xffff));
                        #endregion
                    }
                    break;
                default:
                    e = ErrorCode.NOT_SUPPORT;
                    break;
            }


            // On the Modbus path, e is the raw result of modWriteInt. No mapping to NONE_ERROR is
            // applied here.
            return e;
        }
    }
}
