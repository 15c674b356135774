/*
 * Sends PWM commands to a module and reads PWM settings back, using either DCON text commands or
 * Modbus depending on io.useProtocol. It covers the remained count, the DI trigger configuration,
 * the sync start and stop enables, starting the PWM outputs, a sync start and saving the PWM
 * configuration. Each method fills the caller's CmdDebug with a command name, command text, reply
 * and response time, and returns a short status where 0 means success. On DCON, the setters also
 * record the command in the module's offline command list through SetCmd. The getters can rebuild
 * a reply from that list, and a live reply always replaces the rebuilt one. On Modbus, coil and
 * register addresses come from ModbusTool.GetModbusCmd, and when that lookup fails several methods
 * build raw frames by hand instead.
 */
using System;

namespace LANNOTRA
{
    public static partial class DIOProtocol
    {
        /// <returns>
        /// 0 : Success
        /// 12 : Return Value Error
        /// </returns>
        public static short ReadPWMRemainedCount(CIO io, ref CmdDebug p,
            short chIndex, ref UInt32 cnt)
        {
            // The count reaches cnt only when a DCON reply starting with '!' is parsed or the
            // Modbus read returns 0. On every other outcome cnt keeps the value the caller passed
            // in. A useProtocol below 1 selects DCON, and every other value is treated as Modbus,
            // with no not-defined branch.
            short recLen = 0;
            short t = 0;
            short status = 0;

            int ix = -1;
            string cmdValue = string.Empty;
            string cmd2 = string.Empty;
            string cmdKey = string.Empty;

            // -1 keeps this read out of the saved command list. The setters use type 11 instead.
            p.cmdType = -1;     // Do Not Save Command
            // The name is set before the protocol branch, so both paths report the read under the
            // same channel-prefixed name in p.
            p.cmdName = Var.CHStr(chIndex) + "REMAINED_COUNT";

            if (io.useProtocol < 1)
            {
                string cmd = string.Empty;
                string rec = string.Empty;

                if (io.module.moduleType == -1)
                {
                    // Only the non-slot module form is built here. For slot modules the command
                    // stays empty and is still sent when the module is online.
                    cmd = string.Format("${0:X2}C{1:X2}B", io.netAddress, chIndex);
                }

                // For module address 1 and channel 3, the command is "$01C03B". The channel is
                // written here as two hex digits, while the trigger commands below use one.
                p.cmd = cmd;

                // When offline nothing is sent, status stays 0 and rec stays empty, so the reply
                // check below reports a data format error.
                if (io.isOffline == false)
                {
                    // doDCONCmd fills rec and the response time t. A nonzero status from it is
                    // returned as is, and p.rec and p.responseTime are then left untouched.
                    status = io.doDCONCmd(p, ref recLen, p.cmd, ref rec, ref t);
                }

                // Only a zero status reaches the parse, so a failed send never changes cnt.
                if (status == 0)
                {
                    p.responseTime = t;
                    p.rec = rec;

                    if (rec.Length > 0 && rec[0] == '!')
                    {
                        // Reply layout is '!' then two address hex digits, so the count is the
                        // four hex digits from index 3. For example "!0100FF" gives 0x00FF = 255.
                        cnt = Convert.ToUInt32(rec.Substring(3, 4), 16);

                        status = MR.RES_OK;
                    }
                    else
                        status = MR.RES_ERR_DATA_FORMAT;
                }
            }
            else
            {
                // Use Modbus
                ushort add = 0;
                ushort len = 0;
                string cmdName = string.Empty;

                // The channel and a count of 1 are passed to GetModbusCmd, which fills add and len
                // by reference. Its bool result is not checked here, unlike the setters, which
                // fall back to hand-built frames when the lookup fails.
                ModbusTool.GetModbusCmd(io, ref p, chIndex, 1, ref add, ref len);

                ushort cnt2 = 0;
                // The Modbus path reads a single 16-bit register, so the count returned here never
                // exceeds 65535.
                status = ModFun.modReadInt(io, ref p, add, len, ref cnt2);

                if (status == 0)
                {
                    // The 16-bit value is widened into the UInt32 out value only after a
                    // successful read.
                    cnt = cnt2;
                }
            }

            return status;
        }

        public static short SetPWMDITriggerConfig(CIO io, ref CmdDebug p,
            short chIndex, short config)
        {
            // config is sent as one hex digit on DCON and drives two coils on Modbus.
            // GetPWMDITriggerConfig shows 0 as Disable, 1 as Software and 2 as Hardware, and maps
            // the coils back to those values.
            short recLen = 0;
            short t = 0;
            short status = 0;

            p.cmdType = 11;
            // The offline list key CH<n>_PWM_TRIGSTATE used below is the same key that
            // GetPWMDITriggerConfig reads and rewrites, so the two must stay in step.
            p.cmdName = Var.CHStr(chIndex) + "DI_TRIGGER_CONFIG";

            switch (io.useProtocol)
            {
                case CIO.PT_DCON:
                case CIO.PT_DCONPlus:
                    string cmd = string.Empty;
                    string rec = string.Empty;

                    if (io.module.moduleType == -1)
                    {
                        // For address 1, channel 2 and config 1, this builds "$01C2T1".
                        cmd = string.Format("${0:X2}C{1:X1}T{2:X1}", io.netAddress, chIndex, config);
                    }
                    else
                    {
                        // Slot modules put the slot number after S as one hex digit. Slot 3 with
                        // the same values gives "$01S3C2T1".
                        cmd = string.Format("${0:X2}S{1:X1}C{2:X1}T{3:X1}",
                            io.netAddress, io.slotLocate, chIndex, config);
                    }

                    p.cmd = cmd;

                    // The offline list is written only when the module has one and remote8K is
                    // false. Otherwise status stays 0 until the device answers, or stays 0
                    // outright when offline.
                    if (io.hasOfflineCmdList &&
                        io.module.remote8K == false)
                    {
                        int ix = -1;
                        string cmdValue = string.Empty;
                        // This drops the '$' and the two address digits, so the stored value does
                        // not depend on the module address. For example "$01C2T1" becomes "C2T1".
                        cmdValue = cmd.Substring(3);

                        string cmdKey = string.Empty;
                        cmdKey = string.Format("CH{0}_PWM_TRIGSTATE", chIndex);
                        // The leading character is stored as its two-digit hex code ('$' gives
                        // "24"). The getters rebuild stored commands in that same "24..." form.
                        io.SetCmd(ref ix, string.Format("{0:X2}", Convert.ToByte(cmd[0])), cmdKey, cmdValue, ref rec);

                        // This status is only the final result when offline. When online it is
                        // overwritten by the device reply.
                        if (ix < 0)
                            status = MR.RES_NOT_SUPPORTED;
                        else
                            status = MR.RES_OK;
                    }

                    // Online, the device reply decides the result. Offline, nothing is sent and
                    // status is whatever the offline-list step left.
                    if (io.isOffline == false)
                    {
                        status = io.doDCONCmd(p, ref recLen, p.cmd, ref rec, ref t);
                    }

                    // A transport success whose reply does not start with '!' is turned into a
                    // data format error.
                    if (status == 0)
                    {
                        p.responseTime = t;
                        p.rec = rec;

                        if (rec[0] != '!')
                        {
                            status = MR.RES_ERR_DATA_FORMAT;
                        }
                    }

                    break;

                case CIO.PT_Modbus_ASCII:
                case CIO.PT_Modbus_RTU:
                case CIO.PT_Modbus_TCP:

                    // Enable Trigger
                    ushort add = 0;
                    // add and len receive the lookup results for the enable step and are passed
                    // again to the state step's lookup.
                    ushort len = 0;
                    string cmdName = string.Empty;

                    // Each Modbus write gets a fresh CmdDebug, so the caller's p ends up
                    // describing only the last step, not the enable step.
                    p = new CmdDebug("");
                    p.cmdType = 11;
                    p.cmdName = Var.CHStr(chIndex) + "ENABLE_DI_TRIGGER";

                    if (ModbusTool.GetModbusCmd(io, ref p, chIndex, 1, ref add, ref len) == false)
                    {
                        // When the lookup fails, the failure is logged and a raw Modbus frame with
                        // function code 5 (Write Single Coil) is built. In that function, ff 00
                        // sets the coil on and 00 00 sets it off.
                        Document.TLog(io.module.ID, p.cmdName + " not supported");

                        // Old Modules Command Read Only
                        add = 5;
                        // The coil address is 0x0380 plus the channel. So address 1, channel 2 and
                        // config 1 give "01 05 03 82 ff 00", and config 0 gives "01 05 03 82 00
                        // 00".
                        if (config == 0)
                            p.cmd = string.Format("{0:X2} {1:X2} 03 {2:X2} 00 00",
                                io.netAddress, add, 0x80 + chIndex);
                        else
                            p.cmd = string.Format("{0:X2} {1:X2} 03 {2:X2} ff 00",
                                io.netAddress, add, 0x80 + chIndex);

                        // The spaced hex text is turned into bytes. doModbusCmd reports the reply
                        // length in recLen, and ModbusByteToStr uses that length to render rb for
                        // p.rec.
                        byte[] bCmd = Protocol.ModbusStrToByte(p.cmd);
                        byte[] rb = new byte[1024];
                        status = io.doModbusCmd(p, (Int16)bCmd.Length, bCmd, ref recLen, rb, ref t);

                        if (status == 0)      // Success
                        {
                            p.responseTime = t;
                            p.rec = Protocol.ModbusByteToStr(rb, recLen);

                            status = MR.RES_OK;
                        }
                        else
                        {
                            // The reply text and time are kept on failure too, so the caller can
                            // inspect what came back.
                            p.responseTime = t;
                            p.rec = Protocol.ModbusByteToStr(rb, recLen);
                        }
                    }
                    else
                    {
                        //Enable
                        if (config == 0)
                            status = ModFun.modWriteSingleCoil(io, ref p, len, false);
                        else
                            status = ModFun.modWriteSingleCoil(io, ref p, len, true);
                    }

                    // Setting Trigger
                    p = new CmdDebug("");
                    // This new CmdDebug is created even when config is 0. In that case nothing is
                    // sent, and the caller's p ends up named DI_TRIGGER_STATE with no command
                    // text.
                    p.cmdType = 11;
                    p.cmdName = Var.CHStr(chIndex) + "DI_TRIGGER_STATE";

                    // The status of the enable step is overwritten here, so a failed enable
                    // followed by a successful state write still returns success.
                    if (config > 0)
                    {
                        // This uses the same fallback as the enable step, but the coil address is
                        // 0x03A0 plus the channel. Config 2 writes 00 00 and any other positive
                        // config writes ff 00. For channel 2 and config 2, the address bytes are
                        // "03 A2".
                        if (ModbusTool.GetModbusCmd(io, ref p, chIndex, 1, ref add, ref len) == false)
                        {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");

                            // Old Modules Command Read Only
                            if (config == 2)
                                p.cmd = string.Format("{0:X2} {1:X2} 03 {2:X2} 00 00",
                                    io.netAddress, add, 0xA0 + chIndex);
                            else
                                p.cmd = string.Format("{0:X2} {1:X2} 03 {2:X2} ff 00",
                                    io.netAddress, add, 0xA0 + chIndex);

                            byte[] bCmd = Protocol.ModbusStrToByte(p.cmd);
                            byte[] rb = new byte[1024];
                            status = io.doModbusCmd(p, (Int16)bCmd.Length, bCmd, ref recLen, rb, ref t);

                            if (status == 0)      // Success
                            {
                                p.responseTime = t;
                                p.rec = Protocol.ModbusByteToStr(rb, recLen);

                                status = MR.RES_OK;
                            }
                            else
                            {
                                p.responseTime = t;
                                p.rec = Protocol.ModbusByteToStr(rb, recLen);
                            }
                        }
                        else
                        {
                            //Enable
                            if (config == 2)
                                status = ModFun.modWriteSingleCoil(io, ref p, len, false);
                            else
                                status = ModFun.modWriteSingleCoil(io, ref p, len, true);
                        }
                    }

                    break;

                default:
                    // Any protocol other than the two DCON and three Modbus values returns
                    // PI_ERR_NODEFINE, and nothing is sent.
                    status = MR.PI_ERR_NODEFINE;
                    break;
            }

            return status;
        }

        public static short GetPWMDITriggerConfig(CIO io, ref CmdDebug p,
            short chIndex, ref short config)
        {
            // The value is read into config and its text from cfgItems is written as a
            // description. On DCON the answer can come from the offline list, and a parsed reply
            // also refreshes that list. On Modbus, the enable coil is read first and the state
            // coil only when the enable coil is set.
            short recLen = 0;
            short t = 0;
            short status = 0;

            int ix = -1;
            // The index into this array is the config value, so only 0..2 are valid. Any other
            // value read from a device throws when cfgItems[config] is used.
            string[] cfgItems = new string[] { "Disable", "Software", "Hardware" };
            string cfgValue = string.Empty;
            string cmdValue = string.Empty;
            string cmdKey = string.Empty;

            p.cmdType = MT.CMD_TYPE_SHOW_TEXT;
            p.cmdName = Var.CHStr(chIndex) + "DI_TRIGGER_CONFIG";

            // A useProtocol below 1 selects DCON, and every other value is handled as Modbus.
            if (io.useProtocol < 1)
            {
                string cmd = string.Empty;
                string rec = string.Empty;
                string cmd2 = string.Empty;

                if (io.module.moduleType == -1)
                {
                    // The query is the setter's command without the value. Channel 2 at address 1
                    // gives "$01C2T".
                    cmd = string.Format("${0:X2}C{1:X1}T", io.netAddress, chIndex);
                }
                else
                {
                    cmd = string.Format("${0:X2}S{1:X1}C{2:X1}T",
                        io.netAddress, io.slotLocate, chIndex);
                }
                p.cmd = cmd;

                if (io.hasOfflineCmdList &&
                    io.module.remote8K == false)
                {
                    ix = -1;
                    cmdKey = string.Empty;

                    cmdKey = string.Format("CH{0}_PWM_TRIGSTATE", chIndex);

                    cmd2 = io.GetCmd(cmdKey, ref ix);
                    // A missing key or a negative index marks the setting as unsupported. That
                    // status survives only when offline, because an online send overwrites it.
                    if (cmd2 == string.Empty || ix < 0)
                    {
                        status = MR.RES_NOT_SUPPORTED;
                    }
                    else
                    {
                        //2024C21F -> !2B003
                        //2B123 -> ?1
                        string trig = (Convert.ToChar(Convert.ToByte(cmd2.Substring(cmd2.Length - 3, 2), 16))).ToString();
                        // Index 5 assumes a single hex digit for the channel. Channel 16 and above
                        // would shift this position.
                        string dci = cmd2.Substring(5, 1);

                        // trig turns the two hex digits before the last character back into a
                        // character. Entries rebuilt below end in "21F", and hex 21 is '!'. So a
                        // stored "24C2T121F" at address 1 yields "!011", which the parse below
                        // reads as config 1.
                        rec = string.Format("{0}{1:X2}{2}", trig, io.netAddress, dci);
                        status = MR.RES_OK;
                    }
                }

                if (io.isOffline == false)
                {
                    // When online, the offline-list reply built above is thrown away and replaced
                    // by the live reply.
                    status = io.doDCONCmd(p, ref recLen, p.cmd, ref rec, ref t);
                }

                // From here, one parse serves both the offline-built reply and a live reply.
                if (status == 0)
                {
                    p.responseTime = t;
                    p.rec = rec;

                    if (rec.Length > 0 && rec[0] == '!')
                    {
                        // The config digit sits just after the '!' and two address digits. For
                        // example "!013" gives config 3, which then overflows cfgItems.
                        config = Convert.ToInt16(rec.Substring(3, 1));

                        // The parsed value is written back so that a later offline read returns
                        // what was last seen. This also runs when rec was itself rebuilt from the
                        // list.
                        if (io.hasOfflineCmdList &&
                            io.module.remote8K == false)
                        {
                            ix = -1;
                            cmdKey = string.Empty;

                            cmdKey = string.Format("CH{0}_PWM_TRIGSTATE", chIndex);

                            cmd2 = io.GetCmd(cmdKey, ref ix);

                            // dci is everything after the address, so any extra reply characters
                            // are carried into the stored entry.
                            string dci = rec.Substring(3);
                            // The stored entry is rebuilt in the form "24C<ch>T<value>21F", so the
                            // offline list mirrors what the device reported.
                            cmd2 = "24C" + chIndex.ToString("X") + "T" + dci + "21F";

                            // ix comes from the GetCmd call just before, and UpdateCmd replaces
                            // the entry at that position with the rebuilt string.
                            string s = io.UpdateCmd(ref ix, cmdKey, cmd2);

                            // The description is stored under the same key. For example, config 1
                            // stores "Software".
                            cfgValue = cfgItems[config];
                            io.UpdateDescr(ref io, cmdKey, cfgValue);
                        }

                        status = MR.RES_OK;
                    }
                    else
                        status = MR.RES_ERR_DATA_FORMAT;
                }
            }
            else
            {
                // Use Modbus
                ushort add = 0;
                ushort len = 0;
                string cmdName = string.Empty;

                // The Modbus path starts from a fresh CmdDebug, so on return p describes the last
                // coil read made here, not the object the caller passed.
                p = new CmdDebug("");
                p.cmdType = MT.CMD_TYPE_SHOW_TEXT;
                p.cmdName = Var.CHStr(chIndex) + "ENABLE_DI_TRIGGER";

                // Read Enable Trigger
                if (ModbusTool.GetModbusCmd(io, ref p, chIndex, 1, ref add, ref len) == false)
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");

                    // Old Modules Command Read Only
                    add = 1;
                    // The fallback uses function code 1 (Read Coils) to read eight coils starting
                    // at 0x0380, so only channels 0 to 7 have an entry.
                    p.cmd = string.Format("{0:X2} {1:X2} 03 80 00 08",
                        io.netAddress, add);

                    byte[] bCmd = Protocol.ModbusStrToByte(p.cmd);
                    byte[] rb = new byte[1024];
                    status = io.doModbusCmd(p, (Int16)bCmd.Length, bCmd, ref recLen, rb, ref t);

                    if (status == 0)      // Success
                    {
                        // rb[3] is taken as the coil data byte. toBinary spreads it over eight
                        // entries, and the entry at chIndex becomes config directly, without
                        // reading a state coil.
                        byte[] rBinArray = new byte[8];
                        Protocol.toBinary(rb[3], 8, rBinArray);
                        config = rBinArray[chIndex];

                        p.responseTime = t;
                        p.rec = Protocol.ModbusByteToStr(rb, recLen);

                        status = MR.RES_OK;
                    }
                    else
                    {
                        p.responseTime = t;
                        p.rec = Protocol.ModbusByteToStr(rb, recLen);
                    }
                }
                else
                {
                    // Read Enable Trigger
                    byte[] rb = new byte[1];
                    Int16 size = 1;
                    int state = 0;
                    Int16 len2 = 0;
                    status = ModFun.modReadCoils(io, ref p, add, len, size, 1, rb);

                    if (status == 0)      // Success
                    {
                        state = rb[0];
                        if (state == 1)
                        {
                            // Read Trigger State
                            p = new CmdDebug("");
                            p.cmdType = MT.CMD_TYPE_SHOW_TEXT;
                            p.cmdName = Var.CHStr(chIndex) + "DI_TRIGGER_STATE";

                            // A failed lookup or read of the state coil is returned and config
                            // keeps the caller's value, as when the enable read fails.
                            if (ModbusTool.GetModbusCmd(io, ref p, chIndex, 1, ref add, ref len) == false)
                                status = MR.RES_NOT_SUPPORTED;
                            else
                                status = ModFun.modReadCoils(io, ref p, add, len, size, 1, rb);

                            // If the state lookup or read fails, status carries that failure and
                            // config keeps whatever it held before.
                            if (status == 0)      // Success
                            {
                                len2 = rb[0];

                                // A state coil of 1 means config 1; any other value means config
                                // 2. This matches the on/off mapping the setter writes.
                                if (len2 == 1)
                                    config = 1;
                                else
                                    config = 2;
                            }
                        }
                        else
                        {
                            // Any enable value other than 1 gives config 0, and no state coil is
                            // read.
                            config = 0;
                        }
                    }
                }

                // cfgItems is indexed on every Modbus outcome, including failed reads, in which
                // case config still holds the caller's value.
                cfgValue = cfgItems[config];
                // The description is stored under the name of the last CmdDebug, which is
                // DI_TRIGGER_STATE when trigger is enabled and ENABLE_DI_TRIGGER otherwise.
                io.UpdateDescr(ref io, p.cmdName, cfgValue);
            }

            return status;
        }

        public static short SetPWMStart(CIO io, ref CmdDebug p, UInt32 enStatus)
        {
            // enStatus is sent as a bit mask, either in a DO command or as a multiple-coil write.
            // Unlike the channel setters, this method never writes the offline command list, and p
            // gets type 2.
            short recLen = 0;
            short t = 0;
            short status = 0;
            string rec = "";

            p.cmdType = 2;
            p.cmdName = "PWM";

            switch (io.useProtocol)
            {
                case CIO.PT_DCON:
                case CIO.PT_DCONPlus:

                    string cmd = String.Empty;
                    if (io.module.moduleType == -1)
                    {
                        // Output mask width follows the channel count: 16-bit (4 hex digits) for
                        // 708816, 32-bit (8 digits) for 608832, and 8-bit otherwise. Higher bits
                        // are not cut off, so an oversized mask just widens the string.
                        if (io.module.ID == "708816")
                            cmd = String.Format("@{0:X2}DO{1:X4}", io.netAddress, enStatus);
                        else if (io.module.ID == "608832")
                            cmd = String.Format("@{0:X2}DO{1:X8}", io.netAddress, enStatus);
                        else
                            cmd = String.Format("@{0:X2}DO{1:X2}", io.netAddress, enStatus);
                    }
                    else
                    {
                        // Slot modules always send the mask as two hex digits and the slot number
                        // in decimal. For example, slot 3 with mask 5 at address 1 gives
                        // "@01S3DO05".
                        cmd = String.Format("@{0:X2}S{1}DO{2:X2}", io.netAddress, io.slotLocate, enStatus);
                    }

                    p.cmd = cmd;

                    // Support Set Without Device Online
                    if (io.isOffline)
                    {
                        // When offline the command is recorded but not sent, and success is
                        // returned.
                        status = MR.RES_OK;
                        rec = "!01";
                    }
                    else
                    {
                        // The live path sends cmd itself. p.rec and the response time are filled
                        // only on success.
                        status = io.doDCONCmd(p, ref recLen, cmd, ref rec, ref t);

                        if (status == 0)
                        {
                            p.responseTime = t;
                            p.rec = rec;
                        }
                        else
                        {
                            // A reply starting with '?' while host watchdog timeout is flagged
                            // means the module is holding its safe values. The user is told to
                            // clear it before output changes take effect.
                            if (rec[0] == '?')
                            {
                                if (io.wdtTimeout)
                                {
                                    // The event is not raised while io.quit is set, which avoids
                                    // notifying during shutdown.
                                    if (io.quit == false)
                                        EventCenter.OnIOConfigEvent(io, 1, "Host WDT Timeout",
                                            "Module Enter Safe Value,Clear WDT Status Before Output");
                                }

                                // Any reply starting with '?' is a data format error, whether or
                                // not the watchdog flag is set. Other failures keep the status
                                // from doDCONCmd.
                                status = MR.RES_ERR_DATA_FORMAT;
                            }
                        }
                    }

                    break;

                case CIO.PT_Modbus_ASCII:
                case CIO.PT_Modbus_RTU:
                case CIO.PT_Modbus_TCP:

                    ushort add = 0;
                    ushort len = 0;
                    string cmdName = string.Empty;

                    // The lookup gets -1 instead of a channel because one write covers all the
                    // outputs.
                    if (ModbusTool.GetModbusCmd(io, ref p, -1, 1, ref add, ref len) == false)
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");

                        // Function 15 writes pwmCh coils from address 0 with a single data byte.
                        // Only the low 8 bits of enStatus are sent, no matter how many channels
                        // there are.
                        add = 15;
                        byte startNumber = 1;
                        // For address 1, 8 channels and mask 0x05, the frame is "01 0F 00 00 00 08
                        // 01 05": start coil 0, coil quantity 8, one data byte, then the mask
                        // byte.
                        p.cmd = string.Format("{0:X2} {1:X2} 00 00 00 {2:X2} {3:X2} {4:X2}",
                            io.netAddress, add, io.module.pwmCh, startNumber, enStatus & 0xff);

                        byte[] bCmd = Protocol.ModbusStrToByte(p.cmd);
                        byte[] rb = new byte[1024];
                        status = io.doModbusCmd(p, (Int16)bCmd.Length, bCmd, ref recLen, rb, ref t);

                        // The watchdog event is raised after the write whether it succeeded or
                        // failed, as long as wdtTimeout is set and quit is not.
                        if (status == 0)      // Success
                        {
                            if (io.wdtTimeout)
                            {
                                if (io.quit == false)
                                    EventCenter.OnIOConfigEvent(io, 1, "Host WDT Timeout",
                                        "Module Enter Safe Value,Clear WDT Status Before Output");
                            }

                            p.responseTime = t;
                            p.rec = Protocol.ModbusByteToStr(rb, recLen);

                            status = MR.RES_OK;
                        }
                        else
                        {
                            if (io.wdtTimeout)
                            {
                                if (io.quit == false)
                                    EventCenter.OnIOConfigEvent(io, 1, "Host WDT Timeout",
                                        "Module Enter Safe Value,Clear WDT Status Before Output");
                            }

                            p.responseTime = t;
                            p.rec = Protocol.ModbusByteToStr(rb, recLen);
                        }
                    }
                    else
                    {
                        byte len2 = 0;
                        // toByte gives the byte count for pwmCh bits. The mask is split into
                        // bytes, low byte first, as Modbus coil writes expect; for example 0x0305
                        // gives {05, 03}.
                        len2 = (byte)toByte(io.module.pwmCh);

                        byte[] bCmd = new byte[len2];
                        for (int i = 0; i < len2; i++)
                            bCmd[i] = (byte)((enStatus >> (i * 8)) & 0xff);

                        // size is the coil count, which is every PWM channel of the module, and
                        // len2 is the number of data bytes that carry those bits. Mask bits above
                        // len2 times 8 are not sent.
                        Int16 size = (Int16)io.module.pwmCh;
                        status = ModFun.modWriteCoils(io, ref p, len, size, len2, bCmd);

                        if (status == 0)      // Success
                        {
                            if (io.wdtTimeout)
                            {
                                if (io.quit == false)
                                    EventCenter.OnIOConfigEvent(io, 1, "Host WDT Timeout",
                                        "Module Enter Safe Value,Clear WDT Status Before Output");
                            }
                        }
                        else
                        {
                            if (io.wdtTimeout)
                            {
                                if (io.quit == false)
                                    EventCenter.OnIOConfigEvent(io, 1, "Host WDT Timeout",
                                        "Module Enter Safe Value,Clear WDT Status Before Output");
                            }
                        }
                    }
                    break;

                default:
                    status = MR.PI_ERR_NODEFINE;
                    break;
            }

            return status;
        }

        public static short SetPWMSynChannel(CIO io, ref CmdDebug p,
            short chIndex, short startEnStatus, short stopEnStatus)
        {
            // The request sets whether a channel takes part in a sync start and, on modules with a
            // stop field, a sync stop. On DCON only bit 0 of startEnStatus is sent, while
            // stopEnStatus is formatted whole as hex.
            short recLen = 0;
            short t = 0;
            short status = 0;

            p.cmdType = 11;
            p.cmdName = Var.CHStr(chIndex) + "_PWM_SYNCSTATE";

            switch (io.useProtocol)
            {
                case CIO.PT_DCON:
                case CIO.PT_DCONPlus:
                    string cmd = string.Empty;
                    string rec = string.Empty;
                    if (io.module.moduleType == -1)
                    {
                        // 708816 and 608832 also carry a stop-enable digit. 608832 uses a
                        // two-digit channel. Other modules send only the start bit.
                        if (io.module.ID == "708816")
                            cmd = string.Format("${0:X2}C{1:X1}N{2:X}{3:X}", io.netAddress,
                                chIndex, (startEnStatus & 1), stopEnStatus);
                        else if (io.module.ID == "608832")
                            cmd = string.Format("${0:X2}C{1:X2}N{2:X}{3:X}", io.netAddress,
                                chIndex, (startEnStatus & 1), stopEnStatus);
                        else
                            cmd = string.Format("${0:X2}C{1:X1}N{2}", io.netAddress, chIndex,
                                (startEnStatus & 1));
                    }
                    else
                    {
                        // Slot modules send only the start bit, as the default non-slot form does.
                        // Slot 2, channel 1 and start 1 at address 1 give "$01S2C1N1".
                        cmd = string.Format("${0:X2}S{1:X1}C{2:X1}N{3}",
                            io.netAddress, io.slotLocate, chIndex, (startEnStatus & 1));
                    }

                    p.cmd = cmd;

                    if (io.hasOfflineCmdList &&
                        io.module.remote8K == false)
                    {
                        int ix = -1;
                        string cmdValue = string.Empty;
                        // The address is dropped before storing. For "$01C3N10", the stored value
                        // is "C3N10" under CH3_PWM_SYNCSTATE, which GetPWMSynChannel reads back
                        // offline.
                        cmdValue = cmd.Substring(3);

                        string cmdKey = string.Empty;
                        cmdKey = string.Format("CH{0}_PWM_SYNCSTATE", chIndex);
                        io.SetCmd(ref ix, string.Format("{0:X2}", Convert.ToByte(cmd[0])), cmdKey, cmdValue, ref rec);

                        if (ix < 0)
                            status = MR.RES_NOT_SUPPORTED;
                        else
                            status = MR.RES_OK;
                    }

                    // As in the trigger setter, an online reply replaces the status from the
                    // offline-list step.
                    if (io.isOffline == false)
                    {
                        status = io.doDCONCmd(p, ref recLen, p.cmd, ref rec, ref t);
                    }

                    if (status == 0)
                    {
                        p.responseTime = t;
                        p.rec = rec;

                        if (rec[0] != '!')
                        {
                            status = MR.RES_ERR_DATA_FORMAT;
                        }
                    }

                    break;

                case CIO.PT_Modbus_ASCII:
                case CIO.PT_Modbus_RTU:
                case CIO.PT_Modbus_TCP:

                    ushort add = 0;
                    ushort len = 0;
                    string cmdName = string.Empty;

                    // p is renamed for each coil, so on return it describes the stop step whenever
                    // that step ran. A coil is set on only when its value is exactly 1.
                    p.cmdName = Var.CHStr(chIndex) + "SYNC_START_PWM";
                    if (ModbusTool.GetModbusCmd(io, ref p, chIndex, 1, ref add, ref len))
                    {
                        if (startEnStatus == 1)
                            status = ModFun.modWriteSingleCoil(io, ref p, len, true);
                        else
                            status = ModFun.modWriteSingleCoil(io, ref p, len, false);
                    }
                    else
                    {
                        // An unsupported start coil is only logged. status then stays 0 unless the
                        // stop write changes it.
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                    }

                    // The start and stop writes reuse p and add/len in order. If stop is not
                    // supported, status still holds the start result.
                    p.cmdName = Var.CHStr(chIndex) + "SYNC_STOP_PWM";
                    // 708816 is matched anywhere in the ID but 608832 only exactly. This is the
                    // reverse of the checks in GetPWMSynChannel.
                    if (io.module.ID.IndexOf("708816") >= 0)
                    {
                        if (ModbusTool.GetModbusCmd(io, ref p, chIndex, 1, ref add, ref len))
                        {
                            if (stopEnStatus == 1)
                                status = ModFun.modWriteSingleCoil(io, ref p, len, true);
                            else
                                status = ModFun.modWriteSingleCoil(io, ref p, len, false);
                        }
                    }
                    else if (io.module.ID == "608832")
                    {
                        if (ModbusTool.GetModbusCmd(io, ref p, chIndex, 1, ref add, ref len))
                        {
                            if (stopEnStatus == 1)
                                status = ModFun.modWriteSingleCoil(io, ref p, len, true);
                            else
                                status = ModFun.modWriteSingleCoil(io, ref p, len, false);
                        }
                    }
                    else
                    {
                        // On other modules the stop step is only logged, and the start result is
                        // returned.
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                    }
                    break;

                default:
                    status = MR.PI_ERR_NODEFINE;
                    break;
            }

            return status;
        }

        public static short GetPWMSynChannel(CIO io, ref CmdDebug p, 
            short chIndex, ref short startEnStatus, ref short stopEnStatus)
        {
            // The start enable and, on larger modules, the stop enable of a channel are read. The
            // ref values change only on a parsed reply or a successful coil read, and a text
            // description is written.
            short recLen = 0;
            short t = 0;
            short status = 0;
            string cfgValue = string.Empty;

            int ix = -1;
            string cmdValue = string.Empty;
            string cmd2 = string.Empty;
            string cmdKey = string.Empty;

            p.cmdType = MT.CMD_TYPE_SHOW_TEXT;
            p.cmdName = Var.CHStr(chIndex) + "PWM_SYNCSTATE";

            if (io.useProtocol < 1)
            {
                string cmd = string.Empty;
                string rec = string.Empty;

                if (io.module.moduleType == -1)
                {
                    // More than 16 channels uses a two-digit channel field, matching the 608832
                    // form of the setter.
                    if (io.module.pwmCh > 16)
                        cmd = string.Format("${0:X2}C{1:X2}N", io.netAddress, chIndex);
                    else
                        cmd = string.Format("${0:X2}C{1:X1}N", io.netAddress, chIndex);
                }
                else
                {
                    // Slot modules always use a one-digit channel field here.
                    cmd = string.Format("${0:X2}S{1:X1}C{2:X1}N", io.netAddress, io.slotLocate,
                         chIndex);
                }
                p.cmd = cmd;

                if (io.hasOfflineCmdList &&
                    io.module.remote8K == false)
                {
                    ix = -1;
                    cmdKey = string.Empty;

                    cmdKey = string.Format("CH{0}_PWM_SYNCSTATE", chIndex);

                    cmd2 = io.GetCmd(cmdKey, ref ix);
                    // A missing offline entry gives RES_NOT_SUPPORTED when offline. Online, the
                    // device answer replaces it.
                    if (cmd2 == string.Empty || ix < 0)
                    {
                        status = MR.RES_NOT_SUPPORTED;
                    }
                    else
                    {
                        // This recovers '!' from the stored suffix in the same way as
                        // GetPWMDITriggerConfig.
                        string trig = (Convert.ToChar(Convert.ToByte(cmd2.Substring(cmd2.Length - 3, 2), 16))).ToString();

                        string dci = string.Empty;
                        if (io.module.ID.IndexOf("708816") >= 0)
                        {
                            // The value position in the stored entry depends on the module: two
                            // digits at 5 for 708816, two at 6 for 608832 (two-digit channel), and
                            // one digit otherwise.
                            dci = cmd2.Substring(5, 2);
                        }
                        else if (io.module.ID.IndexOf("608832") >= 0)
                        {
                            dci = cmd2.Substring(6, 2);
                        }
                        else
                        {
                            dci = cmd2.Substring(5, 1);
                        }

                        // For a 708816 entry "24C3N1021F" at address 1, dci is "10" and rec
                        // becomes "!0110". That parses below as start 1 and stop 0.
                        rec = string.Format("{0}{1:X2}{2}", trig, io.netAddress, dci);
                        status = MR.RES_OK;
                    }
                }

                // Online, the live reply replaces the rebuilt one, and its status replaces the
                // offline-list status.
                if (io.isOffline == false)
                {
                    status = io.doDCONCmd(p, ref recLen, p.cmd, ref rec, ref t);
                }

                if (status == 0)
                {
                    p.responseTime = t;
                    p.rec = rec;

                    if (rec.Length > 0 && rec[0] == '!')
                    {
                        // At 16 channels or more the reply carries start and stop digits at 3 and
                        // 4. Otherwise only the start digit is there.
                        if (io.module.pwmCh >= 16)
                        {
                            startEnStatus = Convert.ToInt16(rec.Substring(3, 1));
                            stopEnStatus = Convert.ToInt16(rec.Substring(4, 1));

                            if (io.hasOfflineCmdList &&
                                io.module.remote8K == false)
                            {
                                ix = -1;
                                cmdKey = string.Empty;

                                cmdKey = string.Format("CH{0}_PWM_SYNCSTATE", chIndex);

                                cmd2 = io.GetCmd(cmdKey, ref ix);

                                string dci = rec.Substring(3);
                                // The stored entry keeps the channel width used by the query: two
                                // digits above 16 channels and one otherwise. So a 16-channel
                                // module stores a one-digit channel with two value digits.
                                if (io.module.pwmCh > 16)
                                    cmd2 = "24C" + chIndex.ToString("X2") + "N" + dci + "21F";
                                else
                                    cmd2 = "24C" + chIndex.ToString("X") + "N" + dci + "21F";

                                string s = io.UpdateCmd(ref ix, cmdKey, cmd2);
                            }

                            // For start 1 and stop 0, the description reads "Start Enable 1, Stop
                            // Enable 0".
                            cfgValue = "Start Enable " + startEnStatus.ToString("X") +
                                ", Stop Enable " + stopEnStatus.ToString("X");

                            // cmdKey stays empty unless the offline list is in use, so the
                            // description key then depends on how UpdateDescr handles an empty
                            // key.
                            io.UpdateDescr(ref io, cmdKey, cfgValue);
                        }
                        else
                        {
                            startEnStatus = Convert.ToInt16(rec.Substring(3, 1));

                            if (io.hasOfflineCmdList &&
                                io.module.remote8K == false)
                            {
                                ix = -1;
                                cmdKey = string.Empty;

                                cmdKey = string.Format("CH{0}_PWM_SYNCSTATE", chIndex);

                                cmd2 = io.GetCmd(cmdKey, ref ix);

                                string dci = rec.Substring(3);
                                cmd2 = "24C" + chIndex.ToString("X") + "N" + dci + "21F";

                                string s = io.UpdateCmd(ref ix, cmdKey, cmd2);
                            }

                            // Smaller modules show only the start value, as two hex digits such as
                            // "01".
                            cfgValue = startEnStatus.ToString("X2");

                            io.UpdateDescr(ref io, cmdKey, cfgValue);
                        }
                        
                        status = MR.RES_OK;
                    }
                    else
                        status = MR.RES_ERR_DATA_FORMAT;
                }
            }
            else
            {
                // Use Modbus
                ushort add = 0;
                ushort len = 0;
                string cmdName = string.Empty;

                // The Modbus path keeps the caller's p and renames it for each coil, so on return
                // p names the last coil handled.
                p.cmdName = Var.CHStr(chIndex) + "SYNC_START_PWM";
                if (ModbusTool.GetModbusCmd(io, ref p, chIndex, 1, ref add, ref len))
                {
                    // Read Enable Trigger
                    byte[] rb = new byte[1];
                    Int16 size = 1;
                    status = ModFun.modReadCoils(io, ref p, add, len, size, 1, rb);

                    if (status == 0)      // Success
                    {
                        // The coil byte is copied as is. The description below then reflects
                        // either this value or the value passed in.
                        startEnStatus = rb[0];
                    }
                }
                else
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                }

                // The description is written even if the read failed, so it shows whatever
                // startEnStatus held on entry.
                cfgValue = startEnStatus.ToString("X2");
                io.UpdateDescr(ref io, p.cmdName, cfgValue);

                p.cmdName = Var.CHStr(chIndex) + "SYNC_STOP_PWM";
                // Only modules with 16 or more channels have a stop-enable coil.
                if (io.module.pwmCh >= 16)
                {
                    if (ModbusTool.GetModbusCmd(io, ref p, chIndex, 1, ref add, ref len))
                    {
                        // Read Enable Trigger
                        byte[] rb = new byte[1];
                        Int16 size = 1;
                        status = ModFun.modReadCoils(io, ref p, add, len, size, 1, rb);

                        if (status == 0)      // Success
                        {
                            // status now reflects the stop read, so a failed start read followed
                            // by a good stop read returns success.
                            stopEnStatus = rb[0];
                        }
                    }
                    else
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                    }

                    cfgValue = stopEnStatus.ToString("X2");
                    io.UpdateDescr(ref io, p.cmdName, cfgValue);
                }
            }

            return status;
        }

        public static short SyncPWMStart(CIO io, ref CmdDebug p, Int16 enStatus)
        {
            // enStatus is sent in a Y command or a single-coil write. As in SetPWMStart, nothing
            // goes to the offline list, and success is reported offline without sending anything.
            short recLen = 0;
            short t = 0;
            short status = 0;

            p.cmdType = 2;
            p.cmdName = "SYNC_PWM";

            switch (io.useProtocol)
            {
                case CIO.PT_DCON:
                case CIO.PT_DCONPlus:

                    string cmd = String.Empty;
                    if (io.module.moduleType == -1)
                    {
                        // The Y command takes the whole enStatus as one hex digit. For example 1
                        // gives "$01Y1".
                        cmd = String.Format("${0:X2}Y{1:X1}", io.netAddress, enStatus);
                    }
                    else
                    {
                        // Slot modules format enStatus in decimal, not hex, so values above 9
                        // produce a different command than the non-slot form.
                        cmd = String.Format("${0:X2}S{1:X1}Y{2}", io.netAddress, io.slotLocate, enStatus);
                    }

                    p.cmd = cmd;

                    // Support Set Without Device Online
                    if (io.isOffline)
                    {
                        // Offline, p.cmd is set but p.rec and p.responseTime keep their old
                        // values.
                        status = MR.RES_OK;
                    }
                    else
                    {
                        string rec = string.Empty;
                        status = io.doDCONCmd(p, ref recLen, cmd, ref rec, ref t);

                        if (status == 0)
                        {
                            p.responseTime = t;
                            p.rec = rec;
                        }
                        else
                        {
                            // As in SetPWMStart, a '?' reply becomes a data format error and
                            // raises the watchdog event when that flag is set.
                            if (rec[0] == '?')
                            {
                                if (io.wdtTimeout)
                                {
                                    if (io.quit == false)
                                        EventCenter.OnIOConfigEvent(io, 1, "Host WDT Timeout",
                                            "Module Enter Safe Value,Clear WDT Status Before Output");
                                }

                                status = MR.RES_ERR_DATA_FORMAT;
                            }
                        }
                    }

                    break;

                case CIO.PT_Modbus_ASCII:
                case CIO.PT_Modbus_RTU:
                case CIO.PT_Modbus_TCP:

                    // Get the Modbus Command
                    ushort add = 0;
                    ushort len = 0;
                    string cmdName = string.Empty;

                    if (ModbusTool.GetModbusCmd(io, ref p, -1, 1, ref add, ref len) == false)
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");

                        // Old Modules Command Read Only
                        add = 5;
                        // The fallback coil address is fixed at 0x0121 for every channel. ff 00 is
                        // written only when enStatus is exactly 1. At address 1 this gives "01 05
                        // 01 21 ff 00".
                        if (enStatus == 1)
                            p.cmd = string.Format("{0:X2} {1:X2} 01 21 ff 00",
                                io.netAddress, add);
                        else
                            p.cmd = string.Format("{0:X2} {1:X2} 01 21 00 00",
                                io.netAddress, add);

                        byte[] bCmd = Protocol.ModbusStrToByte(p.cmd);
                        byte[] rb = new byte[1024];
                        status = io.doModbusCmd(p, (Int16)bCmd.Length, bCmd, ref recLen, rb, ref t);

                        if (status == 0)      // Success
                        {
                            if (io.wdtTimeout)
                            {
                                if (io.quit == false)
                                    EventCenter.OnIOConfigEvent(io, 1, "Host WDT Timeout",
                                        "Module Enter Safe Value,Clear WDT Status Before Output");
                            }

                            p.responseTime = t;
                            p.rec = Protocol.ModbusByteToStr(rb, recLen);

                            status = MR.RES_OK;
                        }
                        else
                        {
                            if (io.wdtTimeout)
                            {
                                if (io.quit == false)
                                    EventCenter.OnIOConfigEvent(io, 1, "Host WDT Timeout",
                                        "Module Enter Safe Value,Clear WDT Status Before Output");
                            }

                            p.responseTime = t;
                            p.rec = Protocol.ModbusByteToStr(rb, recLen);
                        }
                    }
                    else
                    {
                        // The coil is set on only for enStatus 1. Any other value, including 2,
                        // writes it off.
                        if (enStatus == 1)
                            status = ModFun.modWriteSingleCoil(io, ref p, len, true);
                        else
                            status = ModFun.modWriteSingleCoil(io, ref p, len, false);
                    }
                    break;

                default:
                    status = MR.PI_ERR_NODEFINE;
                    break;
            }

            return status;
        }

        public static short SavePWMConfig(CIO io, ref CmdDebug p)
        {
            // The PWM save command is sent. DCON sends "$<addr>W" and records it in the offline
            // list under SAVE_PWM, while Modbus always writes a single coil on.
            short recLen = 0;
            short t = 0;
            short status = 0;

            p.cmdType = 11;
            p.cmdName = "SAVE_PWM_CONFIG";

            // Saving to module memory takes longer, so the timeout is raised to 2500 for this call
            // only. It is restored on every path before returning.
            short timeout = io.useTimeout;
            io.useTimeout = 2500;

            switch (io.useProtocol)
            {
                case CIO.PT_DCON:
                case CIO.PT_DCONPlus:
                    string cmd = string.Empty;
                    string rec = string.Empty;

                    if (io.module.moduleType == -1)
                    {
                        // Only the non-slot form exists. For slot modules the command is empty,
                        // and no offline list entry is stored for it.
                        cmd = string.Format("${0:X2}W", io.netAddress);
                    }

                    p.cmd = cmd;

                    // The length check keeps an empty slot-module command out of the list. "$01W"
                    // has length 4, so it passes and "W" is stored.
                    if (io.hasOfflineCmdList && cmd.Length > 3 &&
                        io.module.remote8K == false)
                    {
                        int ix = -1;
                        string cmdValue = cmd.Substring(3);

                        string cmdKey = string.Empty;
                        cmdKey = "SAVE_PWM";
                        io.SetCmd(ref ix, string.Format("{0:X2}", Convert.ToByte(cmd[0])), cmdKey, cmdValue, ref rec);

                        if (ix < 0)
                            status = MR.RES_NOT_SUPPORTED;
                        else
                            status = MR.RES_OK;
                    }

                    if (io.isOffline == false)
                    {
                        status = io.doDCONCmd(p, ref recLen, p.cmd, ref rec, ref t);
                        // The timeout is restored right after the send. The restore at the end of
                        // the method repeats this for the offline and Modbus paths.
                        io.useTimeout = timeout;
                    }

                    if (status == 0)
                    {
                        p.responseTime = t;
                        p.rec = rec;

                        // An empty reply is checked first here, so an offline call on a module
                        // without an offline list ends as a data format error instead of success.
                        if (rec.Length == 0 || rec[0] != '!')
                        {
                            status = MR.RES_ERR_DATA_FORMAT;
                        }
                    }

                    break;

                case CIO.PT_Modbus_ASCII:
                case CIO.PT_Modbus_RTU:
                case CIO.PT_Modbus_TCP:

                    // Get the Modbus Command
                    ushort add = 0;
                    ushort len = 0;
                    string cmdName = string.Empty;

                    if (ModbusTool.GetModbusCmd(io, ref p, -1, 1, ref add, ref len) == false)
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");

                        // Old Modules Command Read Only
                        add = 5;
                        // The fallback uses function code 5 to set coil 0x0120 on. At address 1
                        // this gives "01 05 01 20 ff 00".
                        p.cmd = string.Format("{0:X2} {1:X2} 01 20 ff 00",
                            io.netAddress, add);

                        byte[] bCmd = Protocol.ModbusStrToByte(p.cmd);
                        byte[] rb = new byte[1024];
                        status = io.doModbusCmd(p, (Int16)bCmd.Length, bCmd, ref recLen, rb, ref t);

                        io.useTimeout = timeout;

                        if (status == 0)      // Success
                        {
                            p.responseTime = t;
                            p.rec = Protocol.ModbusByteToStr(rb, recLen);

                            status = MR.RES_OK;
                        }
                        else
                        {
                            p.responseTime = t;
                            p.rec = Protocol.ModbusByteToStr(rb, recLen);
                        }
                    }
                    else
                    {
                        // The save coil is always written on. No off form is ever sent.
                        status = ModFun.modWriteSingleCoil(io, ref p, len, true);
                    }
                    break;

                default:
                    status = MR.PI_ERR_NODEFINE;
                    break;
            }

            // This restore also covers the not-defined protocol branch and the offline DCON path,
            // which never reach the earlier restores.
            io.useTimeout = timeout;

            return status;
        }
    }
}
