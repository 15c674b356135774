// AIProtocol: the SC temperature alarm members (limit, +/- range, relay delay protection)
// that SC_TempAlarmCtrl uses, built from their copy in AIProtocol.14.cs (left out of the build).
using System;
using System.Threading;
using System.Collections.Generic;
using System.Text;

namespace LANNOTRA
{
    public static partial class AIProtocol
    {

        /// <summary>
        /// Reads the relay delay-protection time into time and returns 0 on success or a nonzero
        /// code. A useProtocol value below 1 takes the ASCII path; any other value takes the Modbus
        /// path. p receives the command name, the text sent, the reply and the response time.
        /// </summary>
        static public short Get_SC_Relay_DelayProtect(CIO io, ref CmdDebug p, ref short time)
        {
            short length = 0, resTime = 0, ret = 0;
            string rc = string.Empty;
            int index = -1;
            string cmd = string.Empty, rec = string.Empty;
            string rcmd = string.Empty;

            p.cmdType = CmdDebug.CT_GET;
            p.cmdName = "SC_RELAY_PROTECT_TIME";

            if (io.useProtocol < 1)
            {
                // Only XN modules get a command string: "@", the two-digit hex network address,
                // then PT, so address 1 gives "@01PT". For other module types p.cmd stays empty.
                if (io.module.moduleType == (short)Var.ModuleType.XN)
                    cmd = string.Format("@{0:X2}PT", io.netAddress);
                p.cmd = cmd;
                index = -1;
                // With an offline command list (and not remote8K), a reply is rebuilt from the
                // stored command so the parsing below can run without a device. A missing entry
                // sets ret to 15.
                if (io.hasOfflineCmdList && io.module.remote8K == false)
                {
                    string cmdName = "SC_RELAY_PROTECT_TIME";
                    rcmd = io.GetCmd(cmdName, ref index);
                    if (rcmd == string.Empty || index < 0)
                        ret = 15;
                    else
                    {
                        // The stored form is "40PT" + value + "21F". The two hex digits before the
                        // last character, 21, become the reply's first character '!'. The two
                        // characters after the four-character prefix are the value, and the
                        // network address goes between them, so stored "40PT0A21F" with address 1
                        // gives "!010A".
                        string subCode = Convert.ToChar(Convert.ToByte(rcmd.Substring(rcmd.Length - 3, 2), 16)).ToString();
                        string subAddr = rcmd.Substring(4, 2);
                        rec = string.Format("{0}{1:X2}{2}", subCode, io.netAddress, subAddr);
                        ret = 0;
                    }
                }

                // Online, the device reply replaces both rec and ret. Offline, the rebuilt reply
                // and the ret from the list stay.
                if (io.isOffline == false)
                    ret = io.doDCONCmd(p, ref length, p.cmd, ref rec, ref resTime);
                if (ret == 0)
                {
                    p.responseTime = resTime;
                    p.rec = rec;
                    // A valid reply is '!' followed by the two address digits, so the value starts
                    // at index 3. Any other first character returns 12.
                    if (rec[0] == '!')
                    {
                        // The value is hex, so "!010A" gives 10.
                        time = Convert.ToInt16(rec.Substring(3), 16);
                        // After a successful read, the list entry is rewritten in the "40PT" +
                        // value + "21F" form the rebuild above expects. Its description becomes
                        // the time in milliseconds, such as "10ms".
                        if (io.hasOfflineCmdList && io.module.remote8K == false)
                        {
                            index = -1;
                            string cmdName = "SC_RELAY_PROTECT_TIME";
                            // GetCmd here only supplies index for UpdateCmd; the command it
                            // returns is overwritten two lines later.
                            rcmd = io.GetCmd(cmdName, ref index);
                            string subAddr = rec.Substring(3);
                            rcmd = "40PT" + subAddr + "21F";
                            io.UpdateCmd(ref index, cmdName, rcmd);
                            rc = time.ToString() + "ms";
                            io.UpdateDescr(ref io, cmdName, rc);
                        }
                        ret = 0;
                    }
                    else
                        ret = 12;
                }
            }
            else
            {
                p.cmdType = CmdDebug.CT_GET;
                p.cmdName = "SC_RELAY_PROTECT_TIME";

                // 3 and 0 are starting values for the function code and the register offset.
                // GetModbus takes both by reference and can replace them from the module's table.
                ushort addr = 3;
                ushort offset = 0;
                rc = string.Empty;
                // A missing table entry is only logged; the read still runs with addr and offset
                // as they stand.
                if (ModbusTable.GetModbus(io, ref p, ref addr, ref offset) == false)
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                }
                ushort readValue = 0;

                // modReadInt reads one register into readValue. A nonzero ret skips everything
                // below and is returned unchanged.
                ret = ModFun.modReadInt(io, ref p, addr, offset, ref readValue);
                if (ret == 0)
                {
                    // The register is used unscaled, so 300 gives a time of 300 and the
                    // description "300ms". A readValue above 32767 becomes negative through the
                    // cast to short.
                    time = (short)readValue;
                    rec = time.ToString() + "ms";
                    io.UpdateDescr(ref io, p.cmdName, rec);
                    ret = 0;

                    // Until io.hasFinishFirstUpdate is set, the value just read is passed to the
                    // matching setter on a fresh SET CmdDebug with needUpdateSetCmd raised, and
                    // the flag is lowered afterwards. The setter's result is not checked and does
                    // not change ret.
                    if (io.hasFinishFirstUpdate == false)
                    {
                        CmdDebug p1 = new CmdDebug("SET");
                        p1.needUpdateSetCmd = true;
                        AIProtocol.Set_SC_Relay_DelayProtect(io, ref p1, time);
                        p1.needUpdateSetCmd = false;
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Reads the low alarm limit (HiLo 0) or the high alarm limit (any other HiLo) as a float.
        /// Its steps match Get_SC_Relay_DelayProtect, except that the command name and letters
        /// follow HiLo and the value is decimal.
        /// </summary>
        static public short Get_SC_TemperatureAlarmLimit(CIO io, ref CmdDebug p, short HiLo, ref float limit)
        {
            short length = 0, resTime = 0, ret = 0;
            string rc = string.Empty;
            int index = -1;
            string cmd = string.Empty, rec = string.Empty;
            string rcmd = string.Empty;

            p.cmdType = CmdDebug.CT_GET;
            // Var.HiLoStr is indexed directly with HiLo, so HiLo must lie within that array.
            p.cmdName = "SC_TEMPERATURE_" + Var.HiLoStr[HiLo] + "ALARM_LIMIT";

            if (io.useProtocol < 1)
            {
                if (io.module.moduleType == (short)Var.ModuleType.XN)
                {
                    // HiLo 0 sends RL and every other value sends RH; address 1 asking for the
                    // high limit gives "@01RH".
                    if (HiLo == 0)//L
                        cmd = string.Format("@{0:X2}RL", io.netAddress);
                    else
                        cmd = string.Format("@{0:X2}RH", io.netAddress);
                }
                p.cmd = cmd;
                index = -1;
                if (io.hasOfflineCmdList && io.module.remote8K == false)
                {
                    string cmdName = "SC_TEMPERATURE_" + Var.HiLoStr[HiLo] + "ALARM_LIMIT";
                    rcmd = io.GetCmd(cmdName, ref index);
                    if (rcmd == string.Empty || index < 0)
                        ret = 15;
                    else
                    {
                        string subCode = Convert.ToChar(Convert.ToByte(rcmd.Substring(rcmd.Length - 3, 2), 16)).ToString();
                        // Seven characters after the "40LO" or "40HI" prefix are taken as the
                        // value, against two for the relay time. They are placed after '!' and the
                        // address.
                        string subAddr = rcmd.Substring(4, 7);
                        rec = string.Format("{0}{1:X2}{2}", subCode, io.netAddress, subAddr);
                        ret = 0;
                    }
                }

                if (io.isOffline == false)
                    ret = io.doDCONCmd(p, ref length, p.cmd, ref rec, ref resTime);
                if (ret == 0)
                {
                    p.responseTime = resTime;
                    p.rec = rec;
                    if (rec[0] == '!')
                    {
                        // The text from index 3 is parsed as a decimal number using Var.provider,
                        // not as hex.
                        limit = Convert.ToSingle(rec.Substring(3), Var.provider);
                        if (io.hasOfflineCmdList && io.module.remote8K == false)
                        {
                            index = -1;
                            string cmdName = "SC_TEMPERATURE_" + Var.HiLoStr[HiLo] + "ALARM_LIMIT";
                            rcmd = io.GetCmd(cmdName, ref index);
                            string subAddr = rec.Substring(3);
                            // The stored command uses LO or HI, the setter's letters, rather than
                            // RL or RH. It is followed by the reply value and the "21F" ending
                            // that the rebuild above turns back into '!'.
                            if (HiLo == 0)//L
                                rcmd = "40LO" + subAddr + "21F";
                            else
                                rcmd = "40HI" + subAddr + "21F";
                            io.UpdateCmd(ref index, cmdName, rcmd);
                            rc = limit.ToString();
                            io.UpdateDescr(ref io, cmdName, rc);
                        }
                        ret = 0;
                    }
                    else
                        ret = 12;
                }
            }
            else
            {
                p.cmdType = CmdDebug.CT_GET;
                p.cmdName = "SC_TEMPERATURE_" + Var.HiLoStr[HiLo] + "ALARM_LIMIT";

                ushort addr = 3;
                ushort offset = 0;
                rc = string.Empty;
                if (ModbusTable.GetModbus(io, ref p, ref addr, ref offset) == false)
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                }
                ushort readValue = 0;

                // A failed register read returns its code directly, and limit keeps its incoming
                // value.
                ret = ModFun.modReadInt(io, ref p, addr, offset, ref readValue);
                if (ret == 0)
                {
                    // The register holds hundredths as a signed 16-bit value: 2550 gives 25.5, and
                    // 65286 reads as -250, giving -2.5.
                    limit = (short)readValue / 100f;
                    rc = limit.ToString();
                    io.UpdateDescr(ref io, p.cmdName, rc);
                    ret = 0;

                    // As in the relay getter, until the first update finishes, the limit just read
                    // is written back through Set_SC_TemperatureAlarmLimit with the same HiLo.
                    if (io.hasFinishFirstUpdate == false)
                    {
                        CmdDebug p1 = new CmdDebug("SET");
                        p1.needUpdateSetCmd = true;
                        AIProtocol.Set_SC_TemperatureAlarmLimit(io, ref p1, HiLo, limit);
                        p1.needUpdateSetCmd = false;
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Reads the +/- alarm range. It follows the limit getter step for step, but has no HiLo
        /// choice and uses DT as the letters both in the sent command and in the stored list form.
        /// </summary>
        static public short Get_SC_TemperatureAlarmRange(CIO io, ref CmdDebug p, ref float range)
        {
            short length = 0, resTime = 0, ret = 0;
            string rc = string.Empty;
            int index = -1;
            string cmd = string.Empty, rec = string.Empty;
            string rcmd = string.Empty;

            p.cmdType = CmdDebug.CT_GET;
            p.cmdName = "SC_TEMPERATURE_ALARM_RANGE";

            if (io.useProtocol < 1)
            {
                if (io.module.moduleType == (short)Var.ModuleType.XN)
                    cmd = string.Format("@{0:X2}DT", io.netAddress);
                p.cmd = cmd;
                index = -1;
                if (io.hasOfflineCmdList && io.module.remote8K == false)
                {
                    string cmdName = "SC_TEMPERATURE_ALARM_RANGE";
                    rcmd = io.GetCmd(cmdName, ref index);
                    if (rcmd == string.Empty || index < 0)
                        ret = 15;
                    else
                    {
                        string subCode = Convert.ToChar(Convert.ToByte(rcmd.Substring(rcmd.Length - 3, 2), 16)).ToString();
                        string subAddr = rcmd.Substring(4, 7);
                        rec = string.Format("{0}{1:X2}{2}", subCode, io.netAddress, subAddr);
                        ret = 0;
                    }
                }

                if (io.isOffline == false)
                    ret = io.doDCONCmd(p, ref length, p.cmd, ref rec, ref resTime);
                if (ret == 0)
                {
                    p.responseTime = resTime;
                    p.rec = rec;
                    if (rec[0] == '!')
                    {
                        // The range is parsed as a decimal number, like the limit.
                        range = Convert.ToSingle(rec.Substring(3), Var.provider);
                        if (io.hasOfflineCmdList && io.module.remote8K == false)
                        {
                            index = -1;
                            string cmdName = "SC_TEMPERATURE_ALARM_RANGE";
                            rcmd = io.GetCmd(cmdName, ref index);
                            string subAddr = rec.Substring(3);
                            rcmd = "40DT" + subAddr + "21F";
                            io.UpdateCmd(ref index, cmdName, rcmd);
                            rc = range.ToString();
                            io.UpdateDescr(ref io, cmdName, rc);
                        }
                        ret = 0;
                    }
                    else
                        ret = 12;
                }
            }
            else
            {
                p.cmdType = CmdDebug.CT_GET;
                p.cmdName = "SC_TEMPERATURE_ALARM_RANGE";

                ushort addr = 3;
                ushort offset = 0;
                rc = string.Empty;
                if (ModbusTable.GetModbus(io, ref p, ref addr, ref offset) == false)
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                }
                ushort readValue = 0;

                ret = ModFun.modReadInt(io, ref p, addr, offset, ref readValue);
                if (ret == 0)
                {
                    // The range uses the same signed hundredths scaling as the limit, so 150 gives
                    // 1.5.
                    range = (short)readValue / 100f;
                    rc = range.ToString();
                    io.UpdateDescr(ref io, p.cmdName, rc);
                    ret = 0;

                    if (io.hasFinishFirstUpdate == false)
                    {
                        CmdDebug p1 = new CmdDebug("SET");
                        p1.needUpdateSetCmd = true;
                        AIProtocol.Set_SC_TemperatureAlarmRange(io, ref p1, range);
                        p1.needUpdateSetCmd = false;
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Writes the relay delay time. It returns 0 on success, 15 when the offline list has no
        /// entry, 12 when the reply does not begin with '!', or another code from the transport or
        /// NotSupport.
        /// </summary>
        static public short Set_SC_Relay_DelayProtect(CIO io, ref CmdDebug p, short time)
        {
            short length = 0, resTime = 0, ret = 0;
            string rc = string.Empty;
            string cmd = string.Empty, rec = string.Empty;

            p.cmdType = CmdDebug.CT_SET;
            p.cmdName = "SC_RELAY_PROTECT_TIME";

            // -1 and 0 select the ASCII protocol and 1 to 3 select Modbus. Any other value returns
            // Var.ErrorCode.NotSupport without sending anything.
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    if (io.module.moduleType == (short)Var.ModuleType.XN)
                        cmd = string.Format("@{0:X2}PT{1:X2}", io.netAddress, time);
                    p.cmd = cmd;

                    if (io.hasOfflineCmdList && io.module.remote8K == false)
                    {
                        int index = -1;
                        string str = string.Empty;
                        // SetCmd receives the hex code of '@' ("40") and the text from the command
                        // letters on, such as "PT0A", and reports the entry through index. rec is
                        // passed by reference, and it is what the '!' check below sees while
                        // offline.
                        str = cmd.Substring(3);
                        string cmdName = "SC_RELAY_PROTECT_TIME";
                        io.SetCmd(ref index, string.Format("{0:X2}", Convert.ToByte(cmd[0])), cmdName, str, ref rec);
                        if (index < 0)
                            ret = 15;
                        else
                            ret = 0;
                    }

                    // When online, this call replaces both ret and rec, so the command-list result
                    // above counts only while offline.
                    if (io.isOffline == false)
                        ret = io.doDCONCmd(p, ref length, p.cmd, ref rec, ref resTime);
                    if (ret == 0)
                    {
                        p.responseTime = resTime;
                        p.rec = rec;
                        // Only the first character is checked; a reply starting with '!' leaves
                        // ret at 0 and nothing is parsed from it.
                        if (rec[0] != '!')
                            ret = 12;
                    }
                    break;
                case 1:
                case 2:
                case 3:
                    // 6 is the starting function code, and GetModbus may replace it along with
                    // offset.
                    ushort addr = 6;
                    ushort offset = 0;
                    rc = string.Empty;
                    // With no table entry the write is skipped and only logged, so ret stays 0.
                    if (ModbusTable.GetModbus(io, ref p, ref addr, ref offset) == false)
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                    }
                    else
                        ret = ModFun.modWriteInt(io, ref p, offset, time);
                    break;
                default:
                    ret = (short)Var.ErrorCode.NotSupport;
                    break;
            }

            return ret;
        }

        /// <summary>
        /// Writes the low or high alarm limit. The ASCII path sends the value as text and the
        /// Modbus path sends it in hundredths. A missing Modbus table entry leads to a hand-built
        /// frame rather than a skipped write.
        /// </summary>
        static public short Set_SC_TemperatureAlarmLimit(CIO io, ref CmdDebug p, short HiLo, float limit)
        {
            short length = 0, resTime = 0, ret = 0;
            string rc = string.Empty;
            string cmd = string.Empty, rec = string.Empty;

            p.cmdType = CmdDebug.CT_SET;
            p.cmdName = "SC_TEMPERATURE_" + Var.HiLoStr[HiLo] + "ALARM_LIMIT";

            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    if (io.module.moduleType == (short)Var.ModuleType.XN)
                    {
                        string str = string.Empty;
                        // Non-negative limits get an explicit '+'; negative ones are used as
                        // Float2Str returns them. The letters are LO for HiLo 0 and HI otherwise.
                        if (limit >= 0)
                            str = string.Format("+{0}", Utility.Float2Str(limit, 3, 2));
                        else
                            str = string.Format("{0}", Utility.Float2Str(limit, 3, 2));
                        if (HiLo == 0)//L
                            cmd = string.Format("@{0:X2}LO{1}", io.netAddress, str);
                        else
                            cmd = string.Format("@{0:X2}HI{1}", io.netAddress, str);
                    }
                    p.cmd = cmd;
                    if (io.hasOfflineCmdList && io.module.remote8K == false)
                    {
                        int index = -1;
                        string str = string.Empty;
                        str = cmd.Substring(3);
                        string cmdName = "SC_TEMPERATURE_" + Var.HiLoStr[HiLo] + "ALARM_LIMIT";
                        io.SetCmd(ref index, string.Format("{0:X2}", Convert.ToByte(cmd[0])), cmdName, str, ref rec);
                        if (index < 0)
                            ret = 15;
                        else
                            ret = 0;
                    }

                    if (io.isOffline == false)
                        ret = io.doDCONCmd(p, ref length, p.cmd, ref rec, ref resTime);
                    if (ret == 0)
                    {
                        p.responseTime = resTime;
                        p.rec = rec;
                        if (rec[0] != '!')
                            ret = 12;
                    }
                    break;
                case 1:
                case 2:
                case 3:
                    ushort addr = 6;
                    ushort offset = 0;
                    rc = string.Empty;
                    if (ModbusTable.GetModbus(io, ref p, ref addr, ref offset) == false)
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        // With no table entry, a raw frame is built instead: address, function
                        // code from addr, register 0x00E0 for low or 0x00E1 for high, then the
                        // value as high and low bytes, in hundredths as below, so 25.5 gives
                        // 09 F6.
                        if (HiLo == 0)
                            p.cmd = string.Format("{0:X2} {1:X2} 00 E0 {2:X2} {3:X2}", io.netAddress, addr, (ushort)(short)(limit * 100) / 256, (ushort)(short)(limit * 100) % 256);
                        else
                            p.cmd = string.Format("{0:X2} {1:X2} 00 E1 {2:X2} {3:X2}", io.netAddress, addr, (ushort)(short)(limit * 100) / 256, (ushort)(short)(limit * 100) % 256);
                        // The spaced hex text is turned into bytes and sent. A limit of -2.5
                        // becomes -250, which as an unsigned 16-bit value is 65286, so the value
                        // bytes are FF 06.
                        byte[] send = Protocol.ModbusStrToByte(p.cmd);
                        byte[] receive = new byte[1024];
                        ret = io.doModbusCmd(p, (short)send.Length, send, ref length, receive, ref resTime);
                        // The response time and reply text are recorded on both outcomes, so p
                        // holds whatever came back even when ret is nonzero. The break then skips
                        // the table-based write below.
                        if (ret == 0)
                        {
                            p.responseTime = resTime;
                            p.rec = Protocol.ModbusByteToStr(receive, length);
                            ret = 0;
                        }
                        else
                        {
                            p.responseTime = resTime;
                            p.rec = Protocol.ModbusByteToStr(receive, length);
                        }
                        break;
                    }
                    // Scaling by 100 and casting to short drops anything finer than a hundredth,
                    // so 25.555 becomes 2555.
                    ret = ModFun.modWriteInt(io, ref p, offset, (short)(limit * 100));
                    break;
                default:
                    ret = (short)Var.ErrorCode.NotSupport;
                    break;
            }

            return ret;
        }

        /// <summary>
        /// Writes the +/- alarm range the same way the limit is written, with DT as the letters and
        /// no HiLo.
        /// </summary>
        static public short Set_SC_TemperatureAlarmRange(CIO io, ref CmdDebug p, float range)
        {
            short length = 0, resTime = 0, ret = 0;
            string rc = string.Empty;
            string cmd = string.Empty, rec = string.Empty;

            p.cmdType = CmdDebug.CT_SET;
            p.cmdName = "SC_TEMPERATURE_ALARM_RANGE";

            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    if (io.module.moduleType == (short)Var.ModuleType.XN)
                    {
                        // A '+' is always put in front here, whatever the sign of range.
                        string str = string.Format("+{0}", Utility.Float2Str(range, 3, 2));
                        cmd = string.Format("@{0:X2}DT{1}", io.netAddress, str);
                    }
                    p.cmd = cmd;

                    if (io.hasOfflineCmdList && io.module.remote8K == false)
                    {
                        int index = -1;
                        string str = string.Empty;
                        str = cmd.Substring(3);
                        string cmdName = "SC_TEMPERATURE_ALARM_RANGE";
                        // As with the other setters, the list gets "40" and the text from DT on,
                        // and a missing entry gives 15 while offline.
                        io.SetCmd(ref index, string.Format("{0:X2}", Convert.ToByte(cmd[0])), cmdName, str, ref rec);
                        if (index < 0)
                            ret = 15;
                        else
                            ret = 0;
                    }

                    if (io.isOffline == false)
                        ret = io.doDCONCmd(p, ref length, p.cmd, ref rec, ref resTime);
                    if (ret == 0)
                    {
                        p.responseTime = resTime;
                        p.rec = rec;
                        if (rec[0] != '!')
                            ret = 12;
                    }
                    break;
                case 1:
                case 2:
                case 3:
                    ushort addr = 6;
                    ushort offset = 0;
                    rc = string.Empty;
                    // Unlike the limit setter, there is no hand-built frame here: a missing table
                    // entry is logged and ret stays 0.
                    if (ModbusTable.GetModbus(io, ref p, ref addr, ref offset) == false)
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                    }
                    else
                        ret = ModFun.modWriteInt(io, ref p, offset, (short)(range * 100));
                    break;
                default:
                    ret = (short)Var.ErrorCode.NotSupport;
                    break;
            }

            return ret;
        }
    }
}
