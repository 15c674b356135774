using System;

namespace LANNOTRA
{
    public static partial class DIOProtocol
    {
        /// <summary>
        /// Reads the start-up delay into delayTime and returns a status code: 0 on success, 12 when
        /// the reply does not start with '!', 15 when the offline list lacks the entry, 13 for an
        /// unhandled protocol, otherwise whatever the transport call returned.
        /// </summary>
        public static Int16 GetONDelayTime(CIO io, ref CmdDebug p, ref Int16 delayTime)
        {
            Int16 Tout = (short)(Int16)0, Delay = 0;
            Int16 dll_ret = (short)0;
            int cmdIDX = -1;
            string descr = "", comd = "", cmdStr = "";
            // The record is stamped before the protocol switch, so it carries this type and name
            // even when the method returns 13.
            p.cmdType = ((short)10);
            p.cmdName = ("POWERON_DELAY_TIME");
            string cmd, rec;
            switch (io.useProtocol)
            {
                case ((short)-1):
                case ((short)0):
                    cmd = "";
                    rec = "";
                    // Only moduleType -1 gets a command string; for any other type cmd stays
                    // empty, and the empty string is still stored in p.cmd and passed to
                    // doDCONCmd.
                    if (io.module.moduleType == (short)-1)
                    {
                        cmd = string.Format("${0:X2}LC3", (object)io.netAddress);
                        /*${0:X2}LC3, Read start-up delay time*/
                    }
                    p.cmd = cmd;
                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        cmdIDX = -1;
                        comd = "POWERON_DELAY_TIME";
                        // GetCmd returns the stored command text for this key and reports its
                        // position through cmdIDX; an empty string or a negative index means the
                        // key is absent.
                        cmdStr = io.GetCmd(comd, ref cmdIDX);
                        if (cmdStr == string.Empty || cmdIDX< 0 )
                        {
                            dll_ret = (short)15;//命令集中无此项
                        }
                        else
                        {
                            string pfix = Convert.ToChar(Convert.ToByte(cmdStr.Substring(cmdStr.Length - 3, 2), 16)).ToString();
                            string size = string.Empty;
                            // The four data digits sit at index 5 in entries shaped like the
                            // "24LC2" + data + "21F" text written back below. PIR130 entries are
                            // read one character later, at index 6.
                            if (io.module.ID == "PIR130")
                                size = cmdStr.Substring(6, 4);
                            else
                                size = cmdStr.Substring(5, 4);
                            // Example: a '!' prefix, netAddress 5 and size "01F4" give "!0501F4",
                            // the same layout the device reply is parsed from below.
                            rec = (string.Format("{0}{1:X2}{2}", (object)pfix, (object)io.netAddress, (object)size));
                            dll_ret = (short)0;
   
                        }
                    }
                    if (!io.isOffline)
                    {
                        dll_ret = io.doDCONCmd(p, ref Tout, cmd, ref rec, ref Delay);
                    }
                    // 33 is the code of '!'. The reply must begin with it before any field is
                    // parsed.
                    if ((int)dll_ret == 0 && (int)rec[0] == 33)
                    {
                        p.responseTime = Delay;
                        p.rec = rec;
                        // The value is the four hex digits after the lead character and the two
                        // address digits. For example, "!0501F4" gives Substring(3, 4) = "01F4",
                        // which is 500.
                        delayTime = Convert.ToInt16(rec.Substring(3, 4), 16);
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            cmdIDX = -1;
                            comd = "POWERON_DELAY_TIME";
                            cmdStr = io.GetCmd(comd, ref cmdIDX);
                            // Everything after the address is kept, so the stored entry becomes
                            // "24LC2" followed by the returned digits and "21F". This is the
                            // layout the offline branch above slices.
                            string shortCmd = rec.Substring(3);
                            cmdStr = (string.Format("{0}{1}{2}", "24LC2", (object)shortCmd, "21F"));
                            string out4 = io.UpdateCmd(ref cmdIDX, comd, cmdStr);
                            // The description shown for this key is the decimal value with "ms"
                            // appended, for example "500ms".
                            descr = String.Concat(delayTime.ToString(), "ms");
                            io.UpdateDescr(ref io, comd, descr);
                        }

                        if ((int)rec[0] != 33)
                            dll_ret = (short)12;
                    }
                    else if ((int)dll_ret == 0)
                        dll_ret = (short)12;
                    break;
                case ((short)1):
                case ((short)2):
                case ((short)3):
                    // Function code 3 and register 515 are the defaults. GetModbusCmd may replace
                    // both through its ref arguments when the module's map has an entry.
                    ushort funCode = 3;
                    ushort offset = 515;
                    string rsp = string.Empty;
                    // When no mapping is found, the failure is logged and both values are reset to
                    // the defaults, because GetModbusCmd may have changed them.
                    if (!ModbusTool.GetModbusCmd(io, ref p, -1, 1, ref funCode, ref offset))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        offset = 515;
                        funCode = 3;
                    }
                    ushort data = 0;
                    // modReadInt reads a single register into data and returns 0 on success. Only
                    // then are delayTime and the description changed.
                    dll_ret = ModFun.modReadInt(io, ref p, funCode, offset, ref data);
                    if (dll_ret == 0)
                    {
                        // The unsigned register value is cast to Int16, so readings above 32767
                        // come out negative; for example, 40000 becomes -25536.
                        delayTime = (Int16)data;
                        rsp = String.Concat(delayTime.ToString(), "ms");
                        io.UpdateDescr(ref io, p.cmdName, rsp);
                    }
                    break;
                default:
                    dll_ret = (short)13;//No supported communication protocol
                    break;
            }
            return dll_ret;
        }

        /// <summary>
        /// Writes the luminance setting. For the ASCII protocols the value is sent as hex in an
        /// "LC5C0" command, and for Modbus as one register write.
        /// </summary>
        public static Int16 SetPIR_Luminance(CIO io, ref CmdDebug p, Int16 value)
        {
            Int16 Tout = (short)(Int16)0, Delay = 0;
            Int16 dll_ret = (short)0;
            p.cmdType = ((short)11);
            p.cmdName = ("PIR_LUMINANCE");
            string cmd, rec;
            switch (io.useProtocol)
            {
                case ((short)-1):
                case ((short)0):
                    cmd = "";
                    rec = "";
                    if (io.module.moduleType == (short)-1)
                    {
                        // {1:X2} gives at least two hex digits: 10 becomes "0A", so cmd for
                        // address 5 is "$05LC5C00A". Values above 255 give more digits, and a
                        // negative Int16 formats as four digits such as "FFFF".
                        cmd = string.Format("${0:X2}LC5C0{1:X2}", (object)io.netAddress, (object)value);
                    }
                    p.cmd = cmd;
                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        int lastCmd = -1;
                        // Substring(3) drops the lead character and the two address digits, so
                        // "$05LC5C00A" becomes "LC5C00A".
                        string shortCmd = cmd.Substring(3);
                        // pfix is the lead character written as two hex digits. A '$' becomes
                        // "24", which matches the "24LC…" entries the read methods write back.
                        string pfix = string.Format("{0:X2}", (object)((byte)cmd[0]));
                        string Command = "PIR_LUMINANCE";
                        // SetCmd records the command under this key and reports its position in
                        // lastCmd; a negative value means the list has no such key, which becomes
                        // status 15.
                        io.SetCmd(ref lastCmd, pfix, Command, shortCmd, ref rec);
                        if (lastCmd < 0)
                            dll_ret = (short)15;//命令集中无此项
                        else
                            dll_ret = (short)0;
                    }
                    if (!io.isOffline)
                    {
                        dll_ret = io.doDCONCmd(p, ref Tout, cmd, ref rec, ref Delay);
                    }
                    // Only a zero status with a '!' reply copies the delay and reply into the
                    // record. A non-'!' reply with status 0 still returns 0 here.
                    if ((int)dll_ret == 0 && (int)rec[0] == 33)
                    {
                        p.responseTime = Delay;
                        p.rec = rec;
                        if ((int)rec[0] != 33)
                            dll_ret = (short)12;
                    }
                    break;
                case ((short)1):
                case ((short)2):
                case ((short)3):
                    // funCode is only handed to GetModbusCmd; the write call below takes the
                    // offset and the value and no function code.
                    ushort funCode = 0;
                    ushort offset = 497;
                    UInt16[] TX = new UInt16[14];
                    string descr = "";

                    if (!ModbusTool.GetModbusCmd(io, ref p, -1, 1, ref funCode, ref offset))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        // Without a mapping the write falls back to register 497.
                        offset = 497;
                    }
                    dll_ret = ModFun.modWriteInt(io, ref p, offset, value);
                    break;
                default:
                    dll_ret = (short)13;//No supported communication protocol
                    break;
            }
            return dll_ret;
        }

        /// <summary>
        /// Reads the luminance setting into value, using the "LC6C0" query for ASCII and a register
        /// read for Modbus.
        /// </summary>
        public static Int16 GetPIR_Luminance(CIO io, ref CmdDebug p, ref Int16 value)
        {
            Int16 Tout = (short)(Int16)0, Delay = 0;
            Int16 dll_ret = (short)0;
            int cmdIDX = -1;
            string descr = "", comd = "", cmdStr = "";
            p.cmdType = ((short)10);
            p.cmdName = ("PIR_LUMINANCE");
            string cmd, rec;
            switch (io.useProtocol)
            {
                case ((short)-1):
                case ((short)0):
                    cmd = "";
                    rec = "";
                    if (io.module.moduleType == (short)-1)
                    {
                        cmd = string.Format("${0:X2}LC6C0", (object)io.netAddress);
                    }
                    p.cmd = cmd;
                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        cmdIDX = -1;
                        comd = "PIR_LUMINANCE";
                        cmdStr = io.GetCmd(comd, ref cmdIDX);
                        if (cmdStr == string.Empty || cmdIDX < 0)
                        {
                            dll_ret = (short)15;//命令集中无此项
                        }
                        else
                        {
                            string pfix = Convert.ToChar(Convert.ToByte(cmdStr.Substring(cmdStr.Length - 3, 2), 16)).ToString();
                            // Stored entries have the shape "24LC5C0" + data + "21F". The
                            // seven-character head puts the two data digits at index 7; for
                            // example, "24LC5C00A21F" yields "0A".
                            string size = cmdStr.Substring(7, 2);
                            rec = (string.Format("{0}{1:X2}{2}", (object)pfix, (object)io.netAddress, (object)size));
                            dll_ret = (short)0;
                        }
                    }
                    if (!io.isOffline)
                    {
                        dll_ret = io.doDCONCmd(p, ref Tout, cmd, ref rec, ref Delay);
                    }
                    if ((int)dll_ret == 0 && (int)rec[0] == 33)
                    {
                        p.responseTime = Delay;
                        p.rec = rec;
                        // Two hex digits after the address are parsed; "!050A" gives 10.
                        value = Convert.ToInt16(rec.Substring(3, 2), 16);
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            cmdIDX = -1;
                            comd = "PIR_LUMINANCE";
                            cmdStr = io.GetCmd(comd, ref cmdIDX);
                            string shortCmd = rec.Substring(3);
                            // The entry is rebuilt in the write command's "LC5C0" form carrying
                            // the value just read, not in the "LC6C0" query form that was sent.
                            cmdStr = (string.Format("{0}{1}{2}", "24LC5C0", (object)shortCmd, "21F"));
                            string out4 = io.UpdateCmd(ref cmdIDX, comd, cmdStr);

                            // The luminance description is the bare decimal value with no unit.
                            descr = value.ToString();
                            io.UpdateDescr(ref io, comd, descr);
                        }
                        if ((int)rec[0] != 33)
                            dll_ret = (short)12;
                    }
                    break;
                case ((short)1):
                case ((short)2):
                case ((short)3):
                    // Defaults are function code 3 at register 497; both are restored if
                    // GetModbusCmd finds no mapping.
                    ushort funCode = 3;
                    ushort offset = 497;
                    if (!ModbusTool.GetModbusCmd(io, ref p, -1, 1, ref funCode, ref offset))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        offset = 497;
                        funCode = 3;
                    }
                    ushort data = 0;
                    dll_ret = ModFun.modReadInt(io, ref p, funCode, offset, ref data);
                    if (dll_ret == 0)
                    {
                        // As with the delay read, the register is cast to Int16, so values above
                        // 32767 turn negative.
                        value = (Int16)data;
                        descr = value.ToString();
                        io.UpdateDescr(ref io, p.cmdName, descr);
                    }
                    break;
                default:
                    dll_ret = (short)13;//No supported communication protocol
                    break;
            }
            return dll_ret;
        }
       
        /// <summary>
        /// Writes the PIR on-delay time with an "LC7C0" command, or as one register write at 512 by
        /// default.
        /// </summary>
        public static Int16 SetPIR_ONDelayTime(CIO io, ref CmdDebug p, Int16 delayTime)
        {
            Int16 Tout = (short)(Int16)0, Delay = 0;
            Int16 dll_ret = (short)0;
            p.cmdType = ((short)11);
            p.cmdName = ("PIR_ON_DELAY_TIME");
            switch (io.useProtocol)
            {
                case ((short)-1):
                case ((short)0):
                    string cmd = "";
                    string rec = "";
                    if (io.module.moduleType == (short)-1)
                    {
                        // Example: delayTime 30 at address 5 gives "$05LC7C01E".
                        cmd = string.Format("${0:X2}LC7C0{1:X2}", (object)io.netAddress, (object)delayTime);
                    }
                    p.cmd = cmd;
                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        int lastCmd = -1;
                        string shortCmd = cmd.Substring(3);
                        string pfix = string.Format("{0:X2}", (object)((byte)cmd[0]));
                        // The list key is "PIR_ON_DELAY", not the cmdName "PIR_ON_DELAY_TIME". The
                        // read method uses the same key when it writes back.
                        string Command = "PIR_ON_DELAY";
                        io.SetCmd(ref lastCmd, pfix, Command, shortCmd, ref rec);
                        if (lastCmd < 0)
                            dll_ret = (short)15;//命令集中无此项
                        else
                            dll_ret = (short)0;
                    }
                    if (!io.isOffline)
                    {
                        dll_ret = io.doDCONCmd(p, ref Tout, cmd, ref rec, ref Delay);
                    }
                    if ((int)dll_ret == 0 && (int)rec[0] == 33)
                    {
                        p.responseTime = Delay;
                        p.rec = rec;
                        if ((int)rec[0] != 33)
                            dll_ret = (short)12;
                    }
                    break;
                case ((short)1):
                case ((short)2):
                case ((short)3):
                    // Function code 6 and register 512 are defaults passed to GetModbusCmd. Only
                    // the offset reaches modWriteInt, and it is reset to 512 when no mapping
                    // exists.
                    ushort funCode = 6;
                    ushort offset = 512;
                    UInt16[] TX = new UInt16[14];
                    string descr = "";
                    if (!ModbusTool.GetModbusCmd(io, ref p, -1, 1, ref funCode, ref offset))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        offset = 512;
                    }
                    dll_ret = ModFun.modWriteInt(io, ref p, offset, delayTime);
                    break;
                default:
                    dll_ret = (short)13;//No supported communication protocol
                    break;
            }
            return dll_ret;
        }

        /// <summary>
        /// Reads the PIR on-delay time into delayTime, using the "LC8C0" query for ASCII or
        /// register 512 with function code 3 for Modbus.
        /// </summary>
        public static Int16 GetPIR_ONDelayTime(CIO io, ref CmdDebug p, ref Int16 delayTime)
        {
            Int16 Tout = (short)(Int16)0, Delay = 0;
            Int16 dll_ret = (short)0;
            int cmdIDX = -1;
            string descr = "", comd = "", cmdStr = "";
            p.cmdType = ((short)10);
            p.cmdName = ("PIR_ON_DELAY_TIME");
            string cmd, rec;
            switch (io.useProtocol)
            {
                case ((short)-1):
                case ((short)0):
                    cmd = "";
                    rec = "";
                    if (io.module.moduleType == (short)-1)
                    {
                        cmd = string.Format("${0:X2}LC8C0", (object)io.netAddress);
                    }
                    p.cmd = cmd;
                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        cmdIDX = -1;
                        comd = "PIR_ON_DELAY";
                        cmdStr = io.GetCmd(comd, ref cmdIDX);
                        if (cmdStr == string.Empty || cmdIDX < 0)
                        {
                            dll_ret = (short)15;//命令集中无此项
                        }
                        else
                        {
                            string pfix = Convert.ToChar(Convert.ToByte(cmdStr.Substring(cmdStr.Length - 3, 2), 16)).ToString();
                            // Entries shaped "24LC7C0" + data + "21F" hold the two data digits at
                            // index 7.
                            string size = cmdStr.Substring(7, 2);
                            rec = (string.Format("{0}{1:X2}{2}", (object)pfix, (object)io.netAddress, (object)size));

                            dll_ret = (short)0;
                        }
                    }
                    if (!io.isOffline)
                    {
                        dll_ret = io.doDCONCmd(p, ref Tout, cmd, ref rec, ref Delay);
                    }
                    if ((int)dll_ret == 0 && (int)rec[0] == 33)
                    {
                        p.responseTime = Delay;
                        p.rec = rec;
                        // Only two hex digits are read here, so the ASCII path yields 0 to 255.
                        // The Modbus path reads a full register.
                        delayTime = Convert.ToInt16(rec.Substring(3, 2), 16);
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            cmdIDX = -1;
                            comd = "PIR_ON_DELAY";
                            cmdStr = io.GetCmd(comd, ref cmdIDX);
                            string shortCmd = rec.Substring(3);
                            // Written back in the "LC7C0" set-command form, matching what
                            // SetPIR_ONDelayTime stores under the same key.
                            cmdStr = (string.Format("{0}{1}{2}", "24LC7C0", (object)shortCmd, "21F"));
                            string out4 = io.UpdateCmd(ref cmdIDX, comd, cmdStr);

                            descr = String.Concat(delayTime.ToString(), "ms");
                            // The ASCII branch updates the description under "PIR_ON_DELAY", while
                            // the Modbus branch below uses p.cmdName, "PIR_ON_DELAY_TIME".
                            io.UpdateDescr(ref io, comd, descr);
                        }
                        if ((int)rec[0] != 33)
                            dll_ret = (short)12;
                    }
                    break;
                case ((short)1):
                case ((short)2):
                case ((short)3):
                    ushort funCode = 3;
                    ushort offset = 512;

                    if (!ModbusTool.GetModbusCmd(io, ref p, -1, 1, ref funCode, ref offset))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        offset = 512;
                        funCode = 3;
                    }
                    ushort data = 0;
                    dll_ret = ModFun.modReadInt(io, ref p, funCode, offset, ref data);
                    if (dll_ret == 0)
                    {
                        delayTime = (Int16)data;
                        descr = String.Concat(delayTime.ToString(), "ms");
                        io.UpdateDescr(ref io, p.cmdName, descr);
                    }
                    break;
                default:
                    dll_ret = (short)13;//No supported communication protocol
                    break;
            }
            return dll_ret;
        }

        /// <summary>
        /// Writes the buzzer and sensor-output mode. ASCII sends it in an "LC9C0" command; Modbus
        /// writes coils whose address and count depend on whether the module ID contains "PIR130".
        /// </summary>
        public static Int16 SetPIR_BuzzerMode(CIO io, ref CmdDebug p, Int16 mode)
        {
            Int16 Tout = (short)(Int16)0, Delay = 0;
            Int16 dll_ret = (short)0;
            p.cmdType = ((short)11);
            p.cmdName = ("PIR_BUZZER_MODE");
            switch (io.useProtocol)
            {
                case ((short)-1):
                case ((short)0):
                    string cmd = "";
                    string rec = "";
                    if (io.module.moduleType == (short)-1)
                    {
                        // Example: mode 3 at address 5 gives "$05LC9C003".
                        cmd = string.Format("${0:X2}LC9C0{1:X2}", (object)io.netAddress, (object)mode);
                    }
                    p.cmd = cmd;
                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        int lastCmd = -1;
                        string shortCmd = cmd.Substring(3);
                        string pfix = string.Format("{0:X2}", (object)((byte)cmd[0]));
                        string Command = "PIR_BUZZER_MODE";
                        io.SetCmd(ref lastCmd, pfix, Command, shortCmd, ref rec);
                        if (lastCmd < 0)
                            dll_ret = (short)15;//命令集中无此项
                        else
                            dll_ret = (short)0;
                    }
                    if (!io.isOffline)
                    {
                        dll_ret = io.doDCONCmd(p, ref Tout, cmd, ref rec, ref Delay);
                    }
                    if ((int)dll_ret == 0 && (int)rec[0] == 33)
                    {
                        p.responseTime = Delay;
                        p.rec = rec;
                        if ((int)rec[0] != 33)
                            dll_ret = (short)12;
                    }
                    break;
                case ((short)1):
                case ((short)2):
                case ((short)3):
                    ushort funCode = 5;
                    ushort offset = 276;
                    UInt16[] TX = new UInt16[14];
                    string descr = "";
                    // The mode is cast to a single byte for the coil write, so only its low eight
                    // bits are sent.
                    byte[] Src = new byte[1];
                    Src[0] = (byte)mode;
                    Int16 FG = 0;

                    // A substring match is used, so any module ID containing "PIR130" takes this
                    // path.
                    if (io.module.ID.IndexOf("PIR130") >= 0)
                    {
                        offset = 273;
                        // PIR130 has one coil at 273: mode 0 clears it and any nonzero mode sets
                        // it.
                        if(mode == 0)
                            dll_ret = ModFun.modWriteSingleCoil(io, ref p, offset, false);
                        else
                            dll_ret = ModFun.modWriteSingleCoil(io, ref p, offset, true);

                    }
                    else
                    {
                        offset = 276;
                        // Other modules write at coil 276 with FG = 2 in the argument slot where
                        // the DI alarm write passes its channel count, and the mode byte as data.
                        FG = 2;
                        dll_ret = ModFun.modWriteCoils(io, ref p, offset, FG, 1, Src);
                    }



                    break;
                default:
                    dll_ret = (short)13;//No supported communication protocol
                    break;
            }
            return dll_ret;
        }

        /// <summary>
        /// Reads the buzzer mode into mode and sets a readable description, using the "LCAC0" query
        /// for ASCII or a coil read for Modbus.
        /// </summary>
        public static Int16 GetPIR_BuzzerMode(CIO io, ref CmdDebug p, ref Int16 mode)
        {
            Int16 Tout = (short)(Int16)0, Delay = 0;
            Int16 dll_ret = (short)0;
            int cmdIDX = -1;
            string descr = "", comd = "", cmdStr = "";
            p.cmdType = ((short)10);
            p.cmdName = ("PIR_BUZZER_MODE");

            string cmd, rec;
            switch (io.useProtocol)
            {
                case ((short)-1):
                case ((short)0):
                    cmd = "";
                    rec = "";
                    if (io.module.moduleType == (short)-1)
                    {
                        cmd = string.Format("${0:X2}LCAC0", (object)io.netAddress);
                    }
                    p.cmd = cmd;
                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        cmdIDX = -1;
                        comd = "PIR_BUZZER_MODE";
                        cmdStr = io.GetCmd(comd, ref cmdIDX);
                        if (cmdStr == string.Empty || cmdIDX < 0)
                        {
                            dll_ret = (short)15;//命令集中无此项
                        }
                        else
                        {
                            string pfix = Convert.ToChar(Convert.ToByte(cmdStr.Substring(cmdStr.Length - 3, 2), 16)).ToString();
                            string size = cmdStr.Substring(7, 2);
                            rec = (string.Format("{0}{1:X2}{2}", (object)pfix, (object)io.netAddress, (object)size));
                            dll_ret = (short)0;
                        }
                    }
                    if (!io.isOffline)
                    {
                        dll_ret = io.doDCONCmd(p, ref Tout, cmd, ref rec, ref Delay);
                    }
                    if ((int)dll_ret == 0 && (int)rec[0] == 33)
                    {
                        p.responseTime = Delay;
                        p.rec = rec;
                        // Two hex digits after the address give the mode; "!0502" gives 2.
                        mode = Convert.ToInt16(rec.Substring(3, 2), 16);

                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            cmdIDX = -1;
                            comd = "PIR_BUZZER_MODE";
                            cmdStr = io.GetCmd(comd, ref cmdIDX);
                            string shortCmd = rec.Substring(3);
                            // Written back in the "LC9C0" set form with the returned digits, under
                            // the same key SetPIR_BuzzerMode uses.
                            cmdStr = (string.Format("{0}{1}{2}", "24LC9C0", (object)shortCmd, "21F"));
                            string out4 = io.UpdateCmd(ref cmdIDX, comd, cmdStr);

                            if (io.module.ID.IndexOf("PIR130") >= 0)
                            {
                                // PIR130 modules take their text from Var.checksumStr, indexed by
                                // the mode value.
                                descr = Var.checksumStr[mode];
                            }
                            else
                            {

                                // Modes 1 and 2 swap meaning with the protocol. Here useProtocol
                                // is -1 or 0, so the "> 0" tests are false: mode 1 reads "Buzzer
                                // Enable, Sensor Output Disable" and mode 2 reads "Buzzer Disable,
                                // Sensor Output Enable". Modes outside 0 to 3 leave descr empty.
                                switch (mode)
                                {
                                    case 0:
                                        descr = "Buzzer Disable, Sensor Output Disable";
                                        break;
                                    case 1:
                                        if(io.useProtocol > 0)
                                            descr = "Buzzer Disable, Sensor Output Enable";
                                        else
                                            descr = "Buzzer Enable, Sensor Output Disable";
                                        break;
                                    case 2:
                                        if (io.useProtocol > 0)
                                            descr = "Buzzer Enable, Sensor Output Disable";
                                        else
                                            descr = "Buzzer Disable, Sensor Output Enable";
                                        
                                        break;
                                    case 3:
                                        descr = "Buzzer Enable, Sensor Output Enable";
                                        break;
                                }

                            }
                            // In this ASCII branch the description is refreshed only when the
                            // offline list is in use, because the call sits inside that block.
                            io.UpdateDescr(ref io, comd, descr);
                        }

                        if ((int)rec[0] != 33)
                            dll_ret = (short)12;
                    }
                    break;
                case ((short)1):
                case ((short)2):
                case ((short)3):
                    ushort funCode = 1;
                    ushort offset = 273;
                    string rsp = string.Empty;//response
                    Int16 fg = 1;
                    byte[] SrcIO = new byte[4];
                    // PIR130 reads one coil at 273. Other modules read two at 276, the same
                    // addresses and counts the set method writes.
                    if(io.module.ID.IndexOf("PIR130") >= 0)
                    {
                        offset = 273;
                        fg = 1;
                    }
                    else
                    {
                        offset = 276;
                        fg = 2;
                    }

                    // Function code 1 is passed directly; this branch does not consult
                    // GetModbusCmd. The result lands in SrcIO, and only its first byte is used.
                    dll_ret = ModFun.modReadCoils(io, ref p, funCode, offset, fg, 1, SrcIO);
                    if (dll_ret == 0)
                    {
                        // The first result byte becomes the mode. With two coils read it ranges 0
                        // to 3, which the switch below covers.
                        mode = SrcIO[0];
                        
                        if (io.module.ID.IndexOf("PIR130") >= 0)
                        {
                            descr = Var.checksumStr[mode];
                        }
                        else
                        {

                            switch (mode)
                            {
                                case 0:
                                    descr = "Buzzer Disable, Sensor Output Disable";
                                    break;
                                case 1:
                                    // Here useProtocol is 1 to 3, so the "> 0" test is true: mode
                                    // 1 reads "Buzzer Disable, Sensor Output Enable", the reverse
                                    // of the ASCII branch's wording for the same number.
                                    if (io.useProtocol > 0)
                                        descr = "Buzzer Disable, Sensor Output Enable";
                                    else
                                        descr = "Buzzer Enable, Sensor Output Disable";
                                    break;
                                case 2:
                                    if (io.useProtocol > 0)
                                        descr = "Buzzer Enable, Sensor Output Disable";
                                    else
                                        descr = "Buzzer Disable, Sensor Output Enable";

                                    break;
                                case 3:
                                    descr = "Buzzer Enable, Sensor Output Enable";
                                    break;
                            }

                        }

                        // Unlike the ASCII branch, the description is always updated after a
                        // successful read, under p.cmdName.
                        io.UpdateDescr(ref io, p.cmdName, descr);
                    }
                    break;
                default:
                    dll_ret = (short)13;//No supported communication protocol
                    break;
            }
            return dll_ret;
        }

        /// <summary>
        /// Writes the PIR sensitivity with an "LCBC0" command, or as one register write at 497 by
        /// default.
        /// </summary>
        public static Int16 Set_PIR_Sensitivity(CIO io, ref CmdDebug p, Int16 value)
        {
            Int16 Tout = (short)(Int16)0, Delay = 0;
            Int16 dll_ret = (short)0;
            p.cmdType = ((short)11);
            p.cmdName = ("PIR_SENSITIVITY");
            switch (io.useProtocol)
            {
                case ((short)-1):
                case ((short)0):
                    string cmd = "";
                    string rec = "";
                    if (io.module.moduleType == (short)-1)
                    {
                        // Example: value 5 at address 5 gives "$05LCBC005".
                        cmd = string.Format("${0:X2}LCBC0{1:X2}", (object)io.netAddress, (object)value);
                    }
                    p.cmd = cmd;
                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        int lastCmd = -1;
                        string shortCmd = cmd.Substring(3);
                        string pfix = string.Format("{0:X2}", (object)((byte)cmd[0]));
                        string Command = "PIR_SENSITIVITY";
                        io.SetCmd(ref lastCmd, pfix, Command, shortCmd, ref rec);
                        if (lastCmd < 0)
                            dll_ret = (short)15;//命令集中无此项
                        else
                            dll_ret = (short)0;
                    }
                    if (!io.isOffline)
                    {
                        dll_ret = io.doDCONCmd(p, ref Tout, cmd, ref rec, ref Delay);
                    }
                    if ((int)dll_ret == 0 && (int)rec[0] == 33)
                    {
                        p.responseTime = Delay;
                        p.rec = rec;
                        if ((int)rec[0] != 33)
                            dll_ret = (short)12;
                    }
                    break;
                case ((short)1):
                case ((short)2):
                case ((short)3):
                    // As in the other register writes, funCode only feeds GetModbusCmd. The
                    // fallback register is 497 when no mapping exists.
                    ushort funCode = 0;
                    ushort offset = 497;
                    UInt16[] TX = new UInt16[14];
                    string descr = "";

                    if (!ModbusTool.GetModbusCmd(io, ref p, -1, 1, ref funCode, ref offset))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        offset = 497;
                    }
                    dll_ret = ModFun.modWriteInt(io, ref p, offset, value);
                    break;
                default:
                    dll_ret = (short)13;//No supported communication protocol
                    break;
            }
            return dll_ret;
        }

        /// <summary>
        /// Reads the PIR sensitivity into value, using the "LCCC0" query for ASCII or a register
        /// read for Modbus.
        /// </summary>
        public static Int16 Get_PIR_Sensitivity(CIO io, ref CmdDebug p, ref Int16 value)
        {
            Int16 Tout = (short)(Int16)0, Delay = 0;
            Int16 dll_ret = (short)0;
            int cmdIDX = -1;
            string descr = "", comd = "", cmdStr = "";
            p.cmdType = ((short)10);
            p.cmdName = ("PIR_SENSITIVITY");
            string cmd, rec;
            switch (io.useProtocol)
            {
                case ((short)-1):
                case ((short)0):
                    cmd = "";
                    rec = "";
                    if (io.module.moduleType == (short)-1)
                    {
                        cmd = string.Format("${0:X2}LCCC0", (object)io.netAddress);
                    }
                    p.cmd = cmd;
                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        cmdIDX = -1;
                        comd = "PIR_SENSITIVITY";
                        cmdStr = io.GetCmd(comd, ref cmdIDX);
                        if (cmdStr == string.Empty || cmdIDX < 0)
                        {
                            dll_ret = (short)15;//命令集中无此项
                        }
                        else
                        {
                            string pfix = Convert.ToChar(Convert.ToByte(cmdStr.Substring(cmdStr.Length - 3, 2), 16)).ToString();
                            // Entries shaped "24LCBC0" + data + "21F" hold the two data digits at
                            // index 7.
                            string size = cmdStr.Substring(7, 2);
                            rec = (string.Format("{0}{1:X2}{2}", (object)pfix, (object)io.netAddress, (object)size));
                            dll_ret = (short)0;
                        }
                    }
                    if (!io.isOffline)
                    {
                        dll_ret = io.doDCONCmd(p, ref Tout, cmd, ref rec, ref Delay);
                    }
                    if ((int)dll_ret == 0 && (int)rec[0] == 33)
                    {
                        p.responseTime = Delay;
                        p.rec = rec;
                        value = Convert.ToInt16(rec.Substring(3, 2), 16);
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            cmdIDX = -1;
                            comd = "PIR_SENSITIVITY";
                            cmdStr = io.GetCmd(comd, ref cmdIDX);
                            string shortCmd = rec.Substring(3);
                            // Written back in the "LCBC0" set form, the same key and layout
                            // Set_PIR_Sensitivity records.
                            cmdStr = (string.Format("{0}{1}{2}", "24LCBC0", (object)shortCmd, "21F"));
                            string out4 = io.UpdateCmd(ref cmdIDX, comd, cmdStr);

                            descr = value.ToString();
                            io.UpdateDescr(ref io, comd, descr);
                        }
                        if ((int)rec[0] != 33)
                            dll_ret = (short)12;
                    }
                    break;
                case ((short)1):
                case ((short)2):
                case ((short)3):
                    // Defaults are function code 3 at register 497; both are restored when
                    // GetModbusCmd finds no mapping.
                    ushort funCode = 3;
                    ushort offset = 497;
                    if (!ModbusTool.GetModbusCmd(io, ref p, -1, 1, ref funCode, ref offset))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        offset = 497;
                        funCode = 3;
                    }
                    ushort data = 0;
                    dll_ret = ModFun.modReadInt(io, ref p, funCode, offset, ref data);
                    if (dll_ret == 0)
                    {
                        value = (Int16)data;
                        descr = value.ToString();
                        io.UpdateDescr(ref io, p.cmdName, descr);
                    }
                    break;
                default:
                    dll_ret = (short)13;//No supported communication protocol
                    break;
            }
            return dll_ret;
        }

        /// <summary>
        /// Sends the "5PC" command to one slot and returns 0 on a '!' reply or 12 otherwise. It
        /// handles only useProtocol -1 and 0; other protocols fall out of the switch and return -1.
        /// It does not set p.cmdType or p.cmdName.
        /// </summary>
        public static Int16 DisablePowerOnValue(CIO io, ref CmdDebug p)
        {
            Int16 S = 0, Delay = 0, ret = -1;
            string cmd = "", rec = "";
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    // Here moduleType -1 is refused with 13 (0x0D) before any command is built,
                    // the reverse of the PIR methods, which build commands only for that type.
                    if (io.module.moduleType == -1)
                        return 0x0D;
                    // The slot is one hex digit for slots 0 to 15; for example, address 5 and slot
                    // 3 give "~05S35PC".
                    cmd = string.Format("~{0:X2}S{1:X1}5PC", io.netAddress, io.slotLocate);
                    p.cmd = cmd;
                    // There is no isOffline check or offline-list lookup here, so the command
                    // always goes to doDCONCmd.
                    ret = io.doDCONCmd(p, ref S, cmd, ref rec, ref Delay);
                    if (ret == 0)
                    {
                        if (rec[0] == '!')
                            ret = 0;
                        else
                            ret = 12;
                    }

                    break;

            }
            return ret;
        }

        /// <summary>
        /// Reads the power-on status of one slot into S. The results follow DisablePowerOnValue: 13
        /// for moduleType -1, -1 for Modbus protocols, and 12 for a non-'!' reply.
        /// </summary>
        public static Int16 GetPowerONStatus(CIO io, ref CmdDebug p, ref Int16 S)
        {
            Int16 Sta = 0, Delay = 0, ret = -1;
            string cmd = "", rec = "";
            p.cmdType = 10;
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    if (io.module.moduleType == -1)
                        return 0x0D;
                    // Example: address 5 and slot 2 give "~05S24PS".
                    cmd = string.Format("~{0:X2}S{1:X1}4PS", io.netAddress, io.slotLocate);
                    p.cmd = cmd;
                    ret = io.doDCONCmd(p, ref Sta, cmd, ref rec, ref Delay);
                    if (ret == 0)
                    {
                        if (rec[0] == '!')
                        {
                            // A single character after the address is parsed as a decimal digit;
                            // the reply "!051" sets S to 1. A non-digit there makes Convert throw.
                            S = Convert.ToInt16(rec.Substring(3, 1));
                            ret = 0;
                        }
                        else
                            ret = 12;
                    }
                    break;
            }
            return ret;
        }
        /// <summary>
        /// Writes a 16-bit UIO configuration word to one slot. It does not look at useProtocol, so
        /// this ASCII command is sent whatever the protocol setting.
        /// </summary>
        public static Int16 SetUIOConfig(CIO io, ref CmdDebug p, UInt16 UConfig)
        {
            Int16 S = 0, Delay = 0, ret = -1;
            string cmd = "", rec = "";
            p.cmdType = 11;
            if (io.module.moduleType == -1)
                return 0x0D;
            // The word is sent as four hex digits; for example, 0x00FF at address 5, slot 1 gives
            // "#05S1U00FF".
            cmd = string.Format("#{0:X2}S{1:X1}U{2:X4}", io.netAddress, io.slotLocate, UConfig);
            p.cmd = cmd;
            ret = io.doDCONCmd(p, ref S, cmd, ref rec, ref Delay);
            if (ret == 0)
            {
                // This command expects a reply starting with '>' rather than the '!' used by the
                // queries.
                if (rec[0] == '>')
                    ret = 0;
                else
                    ret = 12;
            }
            return ret;
        }
        /// <summary>
        /// Reads the UIO configuration word into UConfig and expands it into UBitArr. As with
        /// SetUIOConfig, there is no protocol branch.
        /// </summary>
        public static Int16 GetUIOConfig(CIO io, ref CmdDebug p, ref UInt16 UConfig, byte[] UBitArr)
        {
            Int16 S = 0, Delay = 0, ret = -1;
            string cmd = "", rec = "";
            p.cmdType = 10;
            Int16 ioModCount = toByte(io.module.doCh);
            if (io.module.moduleType == -1)
                return 0x0D;
            // Example: address 5, slot 1 gives "$05S1U2".
            cmd = string.Format("${0:X2}S{1:X1}U2", io.netAddress, io.slotLocate);
            p.cmd = cmd;
            ret = io.doDCONCmd(p, ref S, cmd, ref rec, ref Delay);
            if (ret == 0)
            {
                // A reply not starting with '!' returns 12 at once, leaving UConfig and UBitArr
                // untouched.
                if (rec[0] != '!') return 12;
                // Everything after the address is taken as hex, so it must be valid hex text or
                // Convert throws.
                UConfig = Convert.ToUInt16(rec.Substring(3), 16);
                // The word is passed to Protocol.toBinary with a bit count of 16 to fill UBitArr.
                Protocol.toBinary((uint)UConfig, 16, UBitArr);
                ret = 0;
            }

            return ret;
        }
        /// <summary>
        /// Reads the DI short-circuit alarm setting into val and into bitArr, one entry per DI
        /// channel. It uses the "AS" query for ASCII or a coil read for Modbus.
        /// </summary>
        public static Int16 GetDIChShortCircuitAlarmConig(CIO io, ref CmdDebug p, ref UInt32 val, byte[] bitArr)
        {
            Int16 ret = 0, Tout = 0, Delay = 0;
            p.cmdType = 10;
            int cmdIDX = -1;
            string descr = "", comd = "", cmdStr = "";
            p.cmdName = ("DI_SHORT_CIRCUIT_ALARM_CONFIG");
            string cmd, rec;
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    cmd = "";
                    rec = "";
                    if (io.module.moduleType == (short)-1)
                    {
                        // Example: address 5 gives "@05AS".
                        cmd = string.Format("@{0:X2}AS", (object)io.netAddress);
                    }
                    p.cmd = cmd;
                    cmdIDX = -1;
                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        comd = "DI_CHSHORTALARM";
                        cmdStr = io.GetCmd(comd, ref cmdIDX);
                        if (cmdStr == string.Empty || cmdIDX < 0)
                        {
                            ret = (short)15;//命令集中无此项
                        }
                        else
                        {
                            string pfix = Convert.ToChar(Convert.ToByte(cmdStr.Substring(cmdStr.Length - 3, 2), 16)).ToString();
                            // Stored entries have the shape "40AS" + data + "21F"; the
                            // four-character head puts the two data digits at index 4. As in the
                            // PIR reads, the '!' prefix comes from the "21".
                            string size = cmdStr.Substring(4, 2);
                            rec = (string.Format("{0}{1:X2}{2}", (object)pfix, (object)io.netAddress, (object)size));
                            ret = (short)0;
                        }
                    }
                    ret = io.doDCONCmd(p, ref Tout, cmd, ref rec, ref Delay);
                    if (ret == 0 && (int)rec[0] == 33)
                    {
                        p.responseTime = Delay;
                        p.rec = rec;
                        // Two hex digits give the mask; "!0503" gives 3. toBinary then spreads it
                        // over io.module.diCh entries of bitArr.
                        val = Convert.ToUInt32(rec.Substring(3, 2), 16);
                        Protocol.toBinary(val, io.module.diCh, bitArr);
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            cmdIDX = -1;
                            comd = "DI_CHSHORTALARM";
                            cmdStr = io.GetCmd(comd, ref cmdIDX);
                            string shortCmd = rec.Substring(3);
                            // The entry is rebuilt as "40AS" followed by the reply data and "21F",
                            // which is the layout sliced at index 4 above.
                            cmdStr = (string.Format("{0}{1}{2}", "40AS", (object)shortCmd, "21F"));
                            string out4 = io.UpdateCmd(ref cmdIDX, comd, cmdStr); 
                        }
                        // The description is the mask in two-digit uppercase hex with an "h"
                        // suffix, for example "03h". It is set on every '!' reply, under comd.
                        descr = String.Concat(val.ToString("X2"), "h");
                        io.UpdateDescr(ref io, comd, descr);
                        if ((int)rec[0] != 33)
                            ret = (short)12;
                    }                   
                    break;
                case ((short)1):
                case ((short)2):
                case ((short)3):
                    // Defaults are function code 2 at address 552. On a failed lookup only a log
                    // entry is written, and whatever GetModbusCmd left in funCode and offset is
                    // used.
                    UInt16 funCode = 2;
                    UInt16 offset = 552;
                    byte[] SrcIO = new byte[1];
                    string rsp = string.Empty;//response
                    if (!ModbusTool.GetModbusCmd(io, ref p, -1, 1, ref funCode, ref offset))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                    }
                    // io.module.diCh is passed as the coil count, and the result goes into a
                    // one-byte buffer.
                    ret = ModFun.modReadCoils(io, ref p, funCode, offset, io.module.diCh, 1, SrcIO);
                    if (ret == 0)
                    {
                        val = (uint)SrcIO[0];
                        Protocol.toBinary(val, io.module.diCh, bitArr);
                        ret = 0;
                    }
                    // This runs whether or not the read succeeded, so after a failure the
                    // description shows the val the caller passed in.
                    descr = String.Concat(val.ToString("X2"), "h");
                    io.UpdateDescr(ref io, p.cmdName, descr);
                    break;
                default:
                    ret = (short)13;//No supported communication protocol
                    break;
            }
            return ret;
        }
        /// <summary>
        /// Writes the DI short-circuit alarm setting as a byte, with an "AS" command for ASCII or a
        /// coil write at 552 for Modbus.
        /// </summary>
        public static Int16 SetDIChShortCircuitAlarmConig(CIO io, ref CmdDebug p, Int16 status)
        {
            Int16 S = 0, Delay = 0, ret = 0;
            p.cmdType = 11;
            p.cmdName = ("DI_SHORT_CIRCUIT_ALARM_CONFIG");
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    string cmd = "", rec = "";
                    if (io.module.moduleType == -1)
                    {
                        // Example: status 3 at address 5 gives "@05AS03".
                        cmd = string.Format("@{0:X2}AS{1:X2}", (object)io.netAddress, (object)status);
                    }
                    p.cmd = cmd; 
                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        int lastCmd = -1;
                        string shortCmd = string.Empty;
                        shortCmd = cmd.Substring(3);
                        string Command = "DI_CHSHORTALARM";
                        // The prefix is the lead character in hex, so an '@' becomes "40". This
                        // matches the "40AS" entries that GetDIChShortCircuitAlarmConig writes
                        // back under the same key.
                        io.SetCmd(ref lastCmd, string.Format("{0:X2}", (object)((byte)cmd[0])), Command, shortCmd, ref rec);
                        if (lastCmd < 0)
                            ret = (short)15;//命令集中无此项
                        else
                            ret = (short)0;
                    }
                    if (!io.isOffline)
                    {
                        ret = io.doDCONCmd(p, ref S, cmd, ref rec, ref Delay);
                    }
                    // As in the other writes, a zero status with a reply not starting with '!'
                    // still returns 0.
                    if (ret == 0 && (int)rec[0] == 33)
                    {
                        p.responseTime = Delay;
                        p.rec = rec;
                        if ((int)rec[0] != 33)
                            ret = (short)12;
                    }
                    break;
                case ((short)1):
                case ((short)2):
                case ((short)3):
                    UInt16 offset = 552;
                    // The status is cast to one byte, so only its low eight bits reach the coils.
                    byte[] SrcIO = new byte[1]; SrcIO[0] = (byte)status;
                    UInt16 fg = 0;
                    string descr = string.Empty;
                    // fg only collects the function code from GetModbusCmd. The write below passes
                    // diCh as its count.
                    if (!ModbusTool.GetModbusCmd(io, ref p, -1, 1, ref fg, ref offset))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        // Without a mapping the write falls back to address 552.
                        offset = 552;
                    }
                    ret = ModFun.modWriteCoils(io, ref p, offset, io.module.diCh, 1, SrcIO);
                    break;
                default:
                    ret = 13;//No supported communication protocol
                    break;
            }
            return ret;
        }
    }
}
