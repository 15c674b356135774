/*
 * Sends per-port sensor-management commands and reads or writes several module settings: sensor
 * serial numbers, sensor index assignment and removal, relay protect time, temperature alarm
 * limits and range, and data-log status and sample mode. Each method picks a wire format from
 * io.useProtocol. Values below 1 use DCON ASCII strings sent through io.doDCONCmd. Otherwise the
 * method uses Modbus registers or coils through ModFun, often after ModbusTable.GetModbus resolves
 * the location. Methods record cmdType, cmdName, the request, the reply and the response time in
 * the caller's CmdDebug. When an offline command list is active and the module is not remote8K,
 * set methods store their command text and get methods build a reply from the stored text.
 */
using System;

namespace LANNOTRA
{
    static public partial class AIProtocol
    {
        /// <summary>
        /// Reads the 16-character serial number of a sensor at sensorIndex on port. The name calls
        /// it new or undefined. serialNo is only assigned on success, so it keeps the caller's
        /// value on any failure. Returns SUCCESS, COM_RC for a reply not starting with '!', or
        /// whatever the transport call returned.
        /// </summary>
        static public short GetCH_UndefinedSensorSerialNo(CIO io, ref CmdDebug p, int port, int sensorIndex, ref string serialNo)
        {
            short length = 0, rlength = 0, ex = 0;
            string rc = string.Empty, rc0 = string.Empty;

            // In this file, reads are tagged cmdType 10 and writes 11; GetDLLogStatus uses -1.
            // cmdName is a readable label that also keys the offline command list in methods that
            // use it.
            p.cmdType = 10;
            p.cmdName = string.Format("PORT_{0}_NEW_SENSORINDEX_{1}_SERIALNUMBER", port, sensorIndex);

            // useProtocol below 1 selects DCON. Here any other value goes to Modbus with no range
            // check, unlike the switch-based methods further down, which return STR_PROTOCOL for
            // unknown values.
            if (io.useProtocol < 1)
            {
                string cmd = string.Empty, rec = string.Empty;
                // The command is built only for I7018Z modules; for other types cmd stays empty.
                // Example: netAddress 0x01, port 2, sensorIndex 5 gives "@01SNN205". Port is
                // written as one hex digit and sensorIndex as two.
                if (io.module.moduleType == (short)Var.MODULE_TYPE.I7018Z)
                    cmd = string.Format("@{0:X2}SNN{1:X1}{2:X2}", io.netAddress, port, sensorIndex);
                p.cmd = cmd;
                // When offline, nothing is sent, and ex keeps its initial value of 0.
                if (io.isOffline == false)
                    ex = io.doDCONCmd(p, ref length, p.cmd, ref rec, ref rlength);
                if (ex == (short)Var.ERR.SUCCESS)
                {
                    p.responseTime = rlength;
                    p.rec = rec;
                    // A valid reply starts with '!' followed by the two-digit address. The serial
                    // number is the 16 characters that follow, starting at index 3.
                    if (rec[0] == '!')
                    {
                        serialNo = rec.Substring(3, 16);
                        ex = (int)Var.ERR.SUCCESS;
                    }
                    else
                        ex = (int)Var.ERR.COM_RC;
                }
            }
            else
            {
                // Each port has an 80-register block, with 4 registers per sensor, so a port holds
                // 20 sensor slots. Example: port 1, sensorIndex 2 gives 752 + 80 + 8 = 840, and
                // registers 840 to 843 are read.
                ushort baseAddr = (ushort)(752 + port * 80 + sensorIndex * 4);
                ushort[] regs = new ushort[4];

                ex = ModFun.modReadRegisters(io, ref p, 4, baseAddr, 4, regs);
                if (ex == (short)Var.ERR.SUCCESS)
                {
                    // The highest register is printed first as four hex digits. Example: regs
                    // {0x1111, 0x2222, 0x3333, 0x4444} gives "4444333322221111", the same
                    // 16-character width the DCON reply carries.
                    serialNo = string.Format("{0:X4}{1:X4}{2:X4}{3:X4}", regs[3], regs[2], regs[1], regs[0]);
                }
            }

            return ex;
        }

        /// <summary>
        /// Assigns sensorIndex to the slot tempIndex on port. The name calls tempIndex temporary.
        /// No value comes back, only a Var.ERR code.
        /// </summary>
        static public short AssignedCH_SensorIndex(CIO io, ref CmdDebug p, int port, int tempIndex, int sensorIndex)
        {
            short length = 0, rlength = 0, ex = 0;

            p.cmdType = 11;
            p.cmdName = string.Format("PORT_{0}_ASSIGNED_NEW_SENSORINDEX_{1}", port, sensorIndex);

            if (io.useProtocol < 1)
            {
                string cmd = string.Empty, rec = string.Empty;
                if (io.module.moduleType == (short)Var.MODULE_TYPE.I7018Z)
                    cmd = string.Format("@{0:X2}AS{1:X1}{2:X2}{3:X2}", io.netAddress, port, tempIndex, sensorIndex);
                p.cmd = cmd;
                if (io.isOffline == false)
                    ex = io.doDCONCmd(p, ref length, p.cmd, ref rec, ref rlength);
                if (ex == (short)Var.ERR.SUCCESS)
                {
                    p.responseTime = rlength;
                    p.rec = rec;
                    // Only the leading '!' is checked; the rest of the reply is ignored.
                    if (rec[0] == '!')
                    {
                        ex = (int)Var.ERR.SUCCESS;
                    }
                    else
                        ex = (int)Var.ERR.COM_RC;
                }
            }
            else
            {
                // Each port owns 20 consecutive registers, one per tempIndex. Example: port 2,
                // tempIndex 5 gives 512 + 40 + 5 = 557, and sensorIndex is written there as a
                // single value.
                ushort addr = (ushort)(512 + port * 20 + tempIndex);

                ex = ModFun.modWriteInt(io, ref p, addr, (short)sensorIndex);
            }

            return ex;
        }

        /// <summary>
        /// Reads how many sensors are counted as removed on port, into cnt. cnt is left untouched
        /// unless the read succeeds.
        /// </summary>
        static public short GetCH_RemoveSensorCount(CIO io, ref CmdDebug p, int port, ref ushort cnt)
        {
            short length = 0, rlength = 0, ex = 0;
            string rc = string.Empty, rc0 = string.Empty;

            p.cmdType = 10;
            p.cmdName = string.Format("PORT_{0}_REMOVED_SENSOR_COUNT", port);

            if (io.useProtocol < 1)
            {
                string cmd = string.Empty, rec = string.Empty;
                if (io.module.moduleType == (short)Var.MODULE_TYPE.I7018Z)
                    cmd = string.Format("@{0:X2}NSR{1:X1}", io.netAddress, port);
                p.cmd = cmd;
                if (io.isOffline == false)
                    ex = io.doDCONCmd(p, ref length, p.cmd, ref rec, ref rlength);
                if (ex == (short)Var.ERR.SUCCESS)
                {
                    p.responseTime = rlength;
                    p.rec = rec;
                    if (rec[0] == '!')
                    {
                        // The count is two hex digits after '!' and the address. Example: reply
                        // "!010C" gives 12.
                        cnt = Convert.ToUInt16(rec.Substring(3, 2), 16);
                        ex = (int)Var.ERR.SUCCESS;
                    }
                    else
                        ex = (int)Var.ERR.COM_RC;
                }
            }
            else
            {
                // One register per port, starting at 112. Example: port 2 reads register 114.
                ushort addr = (ushort)(112 + port);
                ushort readValue = 0;

                ex = ModFun.modReadInt(io, ref p, 4, addr, ref readValue);
                if (ex == (short)Var.ERR.SUCCESS)
                {
                    cnt = readValue;
                    // Only the Modbus branch writes the count into the module's description under
                    // cmdName; the DCON branch does not.
                    io.UpdateDescr(ref io, p.cmdName, cnt.ToString());
                }
            }

            return ex;
        }

        /// <summary>
        /// Reads the serial number of a removed sensor. It mirrors GetCH_UndefinedSensorSerialNo,
        /// with the SNR command in place of SNN and a register base of 1072 in place of 752.
        /// serialNo changes only on success.
        /// </summary>
        static public short GetCH_RemovedSensorSerialNo(CIO io, ref CmdDebug p, int port, int sensorIndex, ref string serialNo)
        {
            short length = 0, rlength = 0, ex = 0;
            string rc = string.Empty, rc0 = string.Empty;

            p.cmdType = 10;
            p.cmdName = string.Format("PORT_{0}_REMOVED_SENSOR_SERIALNUMBER_INDEX_{1}", port, sensorIndex);

            if (io.useProtocol < 1)
            {
                string cmd = string.Empty, rec = string.Empty;
                if (io.module.moduleType == (short)Var.MODULE_TYPE.I7018Z)
                    cmd = string.Format("@{0:X2}SNR{1:X1}{2:X2}", io.netAddress, port, sensorIndex);
                p.cmd = cmd;
                if (io.isOffline == false)
                    ex = io.doDCONCmd(p, ref length, p.cmd, ref rec, ref rlength);
                if (ex == (short)Var.ERR.SUCCESS)
                {
                    p.responseTime = rlength;
                    p.rec = rec;
                    if (rec[0] == '!')
                    {
                        serialNo = rec.Substring(3, 16);
                        ex = (int)Var.ERR.SUCCESS;
                    }
                    else
                        ex = (int)Var.ERR.COM_RC;
                }
            }
            else
            {
                // The block starts 320 registers after the new-sensor block, which is four ports
                // of 80 registers. Example: port 0, sensorIndex 1 gives 1072 + 0 + 4 = 1076, and
                // registers 1076 to 1079 are read.
                ushort baseAddr = (ushort)(1072 + port * 80 + sensorIndex * 4);
                ushort[] regs = new ushort[4];

                ex = ModFun.modReadRegisters(io, ref p, 4, baseAddr, 4, regs);
                if (ex == (short)Var.ERR.SUCCESS)
                {
                    serialNo = string.Format("{0:X4}{1:X4}{2:X4}{3:X4}", regs[3], regs[2], regs[1], regs[0]);
                }
            }

            return ex;
        }

        /// <summary>
        /// Requests removal of sensorIndex on port. DCON sends an RM command. Modbus writes true to
        /// a coil, not to a register.
        /// </summary>
        static public short RemoveCH_SensorIndex(CIO io, ref CmdDebug p, int port, int sensorIndex)
        {
            short length = 0, rlength = 0, ex = 0;

            p.cmdType = 11;
            p.cmdName = string.Format("PORT_{0}_REMOVE_SENSOR_INDEX_{1}", port, sensorIndex);

            if (io.useProtocol < 1)
            {
                string cmd = string.Empty, rec = string.Empty;
                if (io.module.moduleType == (short)Var.MODULE_TYPE.I7018Z)
                    cmd = string.Format("@{0:X2}RM{1:X1}{2:X2}", io.netAddress, port, sensorIndex);
                p.cmd = cmd;
                if (io.isOffline == false)
                    ex = io.doDCONCmd(p, ref length, p.cmd, ref rec, ref rlength);
                if (ex == (short)Var.ERR.SUCCESS)
                {
                    p.responseTime = rlength;
                    p.rec = rec;
                    if (rec[0] == '!')
                    {
                        ex = (int)Var.ERR.SUCCESS;
                    }
                    else
                        ex = (int)Var.ERR.COM_RC;
                }
            }
            else
            {
                // Coils are grouped 20 per port from 32. Example: port 1, sensorIndex 4 gives coil
                // 32 + 20 + 4 = 56.
                ushort addr = (ushort)(32 + port * 20 + sensorIndex);

                ex = ModFun.modWriteSingleCoil(io, ref p, addr, true);
            }

            return ex;
        }

        /// <summary>
        /// Writes the relay protect time. useProtocol -1 and 0 use DCON; 1 to 3 use Modbus; any
        /// other value returns STR_PROTOCOL. The DCON reply ends up in p.rec.
        /// </summary>
        static public short Set_SC_Relay_DelayProtect(CIO io, ref CmdDebug p, short time)
        {
            short length = 0, rlength = 0, ex = 0;
            string rc = string.Empty;
            string cmd = string.Empty, rec = string.Empty;

            p.cmdType = 11;
            p.cmdName = "SC_RELAY_PROTECT_TIME";

            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    if (io.module.moduleType == (short)Var.MODULE_TYPE.I7018Z)
                        cmd = string.Format("@{0:X2}PT{1:X2}", io.netAddress, time);
                    p.cmd = cmd;

                    // With an offline list and a non-remote8K module, the command is stored before
                    // any send. cmd[0] is '@', which formats as "40", and the text after the
                    // address ("PT0A") is the stored body. If SetCmd leaves index negative, the
                    // result is NOT_FIND_CMD.
                    if (io.hasOfflineCmdList && io.module.remote8K == false)
                    {
                        int index = -1;
                        string str = string.Empty;
                        str = cmd.Substring(3);
                        string cmdName = "SC_RELAY_PROTECT_TIME";
                        io.SetCmd(ref index, string.Format("{0:X2}", Convert.ToByte(cmd[0])), cmdName, str, ref rec);
                        if (index < 0)
                            ex = (int)Var.ERR.NOT_FIND_CMD;
                        else
                            ex = (int)Var.ERR.SUCCESS;
                    }

                    // When the module is online, this call replaces whatever ex the offline-list
                    // step produced. The list result only stands when offline.
                    if (io.isOffline == false)
                        ex = io.doDCONCmd(p, ref length, p.cmd, ref rec, ref rlength);
                    if (ex == (short)Var.ERR.SUCCESS)
                    {
                        p.responseTime = rlength;
                        p.rec = rec;
                        // Success is never set explicitly here; an ex of SUCCESS stays as it is
                        // unless the reply lacks a leading '!'.
                        if (rec[0] != '!')
                            ex = (int)Var.ERR.COM_RC;
                    }
                    break;
                case 1:
                case 2:
                case 3:
                    // 6 is the default passed to the table lookup; in this slot the set methods
                    // use 6 or 16 and the reads use 3 or 4. GetModbus may replace both addr and
                    // offset. Only offset is handed to modWriteInt. If the lookup fails, the
                    // failure is logged, nothing is written, and ex stays 0.
                    ushort addr = 6;
                    ushort offset = 0;
                    rc = string.Empty;
                    if (ModbusTable.GetModbus(io, ref p, ref addr, ref offset) == false)
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                    }
                    else
                        ex = ModFun.modWriteInt(io, ref p, offset, time);
                    break;
                default:
                    ex = (int)Var.ERR.STR_PROTOCOL;
                    break;
            }

            return ex;
        }

        /// <summary>
        /// Reads the relay protect time into time. With an offline list it also refreshes the
        /// stored command and the description, and on the Modbus path before the first full update
        /// it echoes the value into the set side.
        /// </summary>
        static public short Get_SC_Relay_DelayProtect(CIO io, ref CmdDebug p, ref short time)
        {
            short length = 0, rlength = 0, ex = 0;
            string rc = string.Empty;
            int index = -1;
            string cmd = string.Empty, rec = string.Empty;
            string rcmd = string.Empty;

            p.cmdType = 10;
            p.cmdName = "SC_RELAY_PROTECT_TIME";

            if (io.useProtocol < 1)
            {
                if (io.module.moduleType == (short)Var.MODULE_TYPE.I7018Z)
                    cmd = string.Format("@{0:X2}PT", io.netAddress);
                p.cmd = cmd;
                index = -1;
                if (io.hasOfflineCmdList && io.module.remote8K == false)
                {
                    string cmdName = "SC_RELAY_PROTECT_TIME";
                    rcmd = io.GetCmd(cmdName, ref index);
                    if (rcmd == string.Empty || index < 0)
                        ex = (int)Var.ERR.NOT_FIND_CMD;
                    else
                    {
                        // This builds a reply from the stored command. Example: stored "40PT0A21F"
                        // has length 9. Substring(6,2) is "21", hex 0x21 is '!', and
                        // Substring(4,2) is "0A". With netAddress 1, rec becomes "!010A", which
                        // passes the check below when no device call follows.
                        string subCode = Convert.ToChar(Convert.ToByte(rcmd.Substring(rcmd.Length - 3, 2), 16)).ToString();
                        string subAddr = rcmd.Substring(4, 2);
                        rec = string.Format("{0}{1:X2}{2}", subCode, io.netAddress, subAddr);
                        ex = (int)Var.ERR.SUCCESS;
                    }
                }

                if (io.isOffline == false)
                    ex = io.doDCONCmd(p, ref length, p.cmd, ref rec, ref rlength);
                if (ex == (short)Var.ERR.SUCCESS)
                {
                    p.responseTime = rlength;
                    p.rec = rec;
                    if (rec[0] == '!')
                    {
                        // Everything after the address is parsed as hex. Example: "!010A" gives
                        // 10.
                        time = Convert.ToInt16(rec.Substring(3), 16);
                        if (io.hasOfflineCmdList && io.module.remote8K == false)
                        {
                            index = -1;
                            string cmdName = "SC_RELAY_PROTECT_TIME";
                            rcmd = io.GetCmd(cmdName, ref index);
                            string subAddr = rec.Substring(3);
                            // The stored command is rebuilt from the value just read, so a later
                            // offline read reproduces it. Example: value "0A" gives "40PT0A21F".
                            // The description becomes "10ms".
                            rcmd = "40PT" + subAddr + "21F";
                            io.UpdateCmd(ref index, cmdName, rcmd);
                            rc = time.ToString() + "ms";
                            io.UpdateDescr(ref io, cmdName, rc);
                        }
                        ex = (int)Var.ERR.SUCCESS;
                    }
                    else
                        ex = (int)Var.ERR.COM_RC;
                }
            }
            else
            {
                // These two assignments repeat the values set at the top of the method and change
                // nothing.
                p.cmdType = 10;
                p.cmdName = "SC_RELAY_PROTECT_TIME";

                ushort addr = 3;
                ushort offset = 0;
                rc = string.Empty;
                // A failed lookup is only logged. The read still goes ahead with the defaults 3
                // and 0.
                if (ModbusTable.GetModbus(io, ref p, ref addr, ref offset) == false)
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                }
                ushort readValue = 0;

                ex = ModFun.modReadInt(io, ref p, addr, offset, ref readValue);
                if (ex == (short)Var.ERR.SUCCESS)
                {
                    // The register is cast straight to short, so values of 0x8000 and above come
                    // out negative.
                    time = (short)readValue;
                    rec = time.ToString() + "ms";
                    io.UpdateDescr(ref io, p.cmdName, rec);
                    ex = (int)Var.ERR.SUCCESS;

                    // Until io.hasFinishFirstUpdate is set, the value just read is passed back
                    // through Set_SC_Relay_DelayProtect with a new CmdDebug built from "SET" and
                    // needUpdateSetCmd raised for the call. The result of that call is discarded,
                    // and ex keeps the read result.
                    if (io.hasFinishFirstUpdate == false)
                    {
                        CmdDebug p1 = new CmdDebug("SET");
                        p1.needUpdateSetCmd = true;
                        AIProtocol.Set_SC_Relay_DelayProtect(io, ref p1, time);
                        p1.needUpdateSetCmd = false;
                    }
                }
            }

            return ex;
        }

        /// <summary>
        /// Writes the low (HiLo 0) or high (any other HiLo) temperature alarm limit. The Modbus
        /// path scales by 100. If the table lookup fails, it sends a raw Modbus frame.
        /// </summary>
        static public short Set_SC_TemperatureAlarmLimit(CIO io, ref CmdDebug p, short HiLo, float limit)
        {
            short length = 0, rlength = 0, ex = 0;
            string rc = string.Empty;
            string cmd = string.Empty, rec = string.Empty;

            p.cmdType = 11;
            // HiLo indexes Var.HiLoStr, so it has to be a valid index into that array.
            p.cmdName = "SC_TEMPERATURE_" + Var.HiLoStr[HiLo] + "ALARM_LIMIT";

            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    if (io.module.moduleType == (short)Var.MODULE_TYPE.I7018Z)
                    {
                        string str = string.Empty;
                        // A '+' is prepended only when limit is 0 or above. Negative limits use
                        // Float2Str's text as returned.
                        if (limit >= 0)
                            str = string.Format("+{0}", Utility.Float2Str(limit, 3, 2));
                        else
                            str = string.Format("{0}", Utility.Float2Str(limit, 3, 2));
                        // 0 selects the LO command; any non-zero HiLo selects HI.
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
                        // Substring(3) drops the '@' and the two address digits, leaving the
                        // command body, for example "LO+..." or "HI+...".
                        str = cmd.Substring(3);
                        string cmdName = "SC_TEMPERATURE_" + Var.HiLoStr[HiLo] + "ALARM_LIMIT";
                        io.SetCmd(ref index, string.Format("{0:X2}", Convert.ToByte(cmd[0])), cmdName, str, ref rec);
                        if (index < 0)
                            ex = (int)Var.ERR.NOT_FIND_CMD;
                        else
                            ex = (int)Var.ERR.SUCCESS;
                    }

                    if (io.isOffline == false)
                        ex = io.doDCONCmd(p, ref length, p.cmd, ref rec, ref rlength);
                    if (ex == (short)Var.ERR.SUCCESS)
                    {
                        p.responseTime = rlength;
                        p.rec = rec;
                        if (rec[0] != '!')
                            ex = (int)Var.ERR.COM_RC;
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
                        // The fallback frame follows the Modbus RTU layout: slave address, the
                        // function value left in addr (default 6), register 0x00E0 for low or
                        // 0x00E1 for high, then the value as high and low bytes. Here the value is
                        // limit truncated to ushort and not scaled. Example: 35.5 gives 35, which
                        // is sent as "00 23".
                        if (HiLo == 0)
                            p.cmd = string.Format("{0:X2} {1:X2} 00 E0 {2:X2} {3:X2}", io.netAddress, addr, (ushort)limit / 256, (ushort)limit % 256);
                        else
                            p.cmd = string.Format("{0:X2} {1:X2} 00 E1 {2:X2} {3:X2}", io.netAddress, addr, (ushort)limit / 256, (ushort)limit % 256);
                        // The hex string is converted to bytes and sent through io.doModbusCmd.
                        // The reply is decoded into p.rec, together with the response time,
                        // whether the call succeeds or fails.
                        byte[] send = Protocol.ModbusStrToByte(p.cmd);
                        byte[] receive = new byte[1024];
                        ex = io.doModbusCmd(p, (short)send.Length, send, ref length, receive, ref rlength);
                        if (ex == (short)Var.ERR.SUCCESS)
                        {
                            p.responseTime = rlength;
                            p.rec = Protocol.ModbusByteToStr(receive, length);
                            ex = (int)Var.ERR.SUCCESS;
                        }
                        else
                        {
                            p.responseTime = rlength;
                            p.rec = Protocol.ModbusByteToStr(receive, length);
                        }
                        // The break ends the case here, so the scaled write below only runs when
                        // the table lookup succeeded.
                        break;
                    }
                    // The value is stored in hundredths. Example: 35.5 becomes 3550. The cast to
                    // short drops anything past two decimals.
                    ex = ModFun.modWriteInt(io, ref p, offset, (short)(limit * 100));
                    break;
                default:
                    ex = (int)Var.ERR.STR_PROTOCOL;
                    break;
            }

            return ex;
        }

        /// <summary>
        /// Reads the low or high temperature alarm limit into limit. It follows the same offline,
        /// refresh and first-update echo pattern as Get_SC_Relay_DelayProtect, but the Modbus value
        /// is a signed count of hundredths.
        /// </summary>
        static public short Get_SC_TemperatureAlarmLimit(CIO io, ref CmdDebug p, short HiLo, ref float limit)
        {
            short length = 0, rlength = 0, ex = 0;
            string rc = string.Empty;
            int index = -1;
            string cmd = string.Empty, rec = string.Empty;
            string rcmd = string.Empty;

            p.cmdType = 10;
            p.cmdName = "SC_TEMPERATURE_" + Var.HiLoStr[HiLo] + "ALARM_LIMIT";

            if (io.useProtocol < 1)
            {
                if (io.module.moduleType == (short)Var.MODULE_TYPE.I7018Z)
                {
                    // Reads use RL and RH. The command rebuilt after a successful read, however,
                    // stores the set form LO or HI.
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
                        ex = (int)Var.ERR.NOT_FIND_CMD;
                    else
                    {
                        string subCode = Convert.ToChar(Convert.ToByte(rcmd.Substring(rcmd.Length - 3, 2), 16)).ToString();
                        // The stored value is taken as the seven characters after the
                        // four-character prefix ("40LO" or "40HI"). The leading '!' is then
                        // rebuilt from the "21" before the final character.
                        string subAddr = rcmd.Substring(4, 7);
                        rec = string.Format("{0}{1:X2}{2}", subCode, io.netAddress, subAddr);
                        ex = (int)Var.ERR.SUCCESS;
                    }
                }

                if (io.isOffline == false)
                    ex = io.doDCONCmd(p, ref length, p.cmd, ref rec, ref rlength);
                if (ex == (short)Var.ERR.SUCCESS)
                {
                    p.responseTime = rlength;
                    p.rec = rec;
                    if (rec[0] == '!')
                    {
                        // The text after the address is parsed as a float with Var.provider. This
                        // makes the decimal separator independent of the machine's culture.
                        limit = Convert.ToSingle(rec.Substring(3), Var.provider);
                        if (io.hasOfflineCmdList && io.module.remote8K == false)
                        {
                            index = -1;
                            string cmdName = "SC_TEMPERATURE_" + Var.HiLoStr[HiLo] + "ALARM_LIMIT";
                            rcmd = io.GetCmd(cmdName, ref index);
                            string subAddr = rec.Substring(3);
                            if (HiLo == 0)//L
                                rcmd = "40LO" + subAddr + "21F";
                            else
                                rcmd = "40HI" + subAddr + "21F";
                            io.UpdateCmd(ref index, cmdName, rcmd);
                            rc = limit.ToString();
                            io.UpdateDescr(ref io, cmdName, rc);
                        }
                        ex = (int)Var.ERR.SUCCESS;
                    }
                    else
                        ex = (int)Var.ERR.COM_RC;
                }
            }
            else
            {
                p.cmdType = 10;
                p.cmdName = "SC_TEMPERATURE_" + Var.HiLoStr[HiLo] + "ALARM_LIMIT";

                ushort addr = 3;
                ushort offset = 0;
                rc = string.Empty;
                if (ModbusTable.GetModbus(io, ref p, ref addr, ref offset) == false)
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                }
                ushort readValue = 0;

                ex = ModFun.modReadInt(io, ref p, addr, offset, ref readValue);
                if (ex == (short)Var.ERR.SUCCESS)
                {
                    // The register is cast to short before dividing. Example: 0xFF38 gives -200,
                    // which becomes -2.0; 0x0DDE gives 3550, which becomes 35.5.
                    limit = (short)readValue / 100f;
                    rc = limit.ToString();
                    io.UpdateDescr(ref io, p.cmdName, rc);
                    ex = (int)Var.ERR.SUCCESS;

                    // Before the first full update, the read limit is echoed into
                    // Set_SC_TemperatureAlarmLimit with the same HiLo. The result of that call is
                    // ignored.
                    if (io.hasFinishFirstUpdate == false)
                    {
                        CmdDebug p1 = new CmdDebug("SET");
                        p1.needUpdateSetCmd = true;
                        AIProtocol.Set_SC_TemperatureAlarmLimit(io, ref p1, HiLo, limit);
                        p1.needUpdateSetCmd = false;
                    }
                }
            }

            return ex;
        }

        /// <summary>
        /// Writes the temperature alarm range. DCON sends it as text with a sign; Modbus stores it
        /// in hundredths. Protocol handling matches Set_SC_Relay_DelayProtect.
        /// </summary>
        static public short Set_SC_TemperatureAlarmRange(CIO io, ref CmdDebug p, float range)
        {
            short length = 0, rlength = 0, ex = 0;
            string rc = string.Empty;
            string cmd = string.Empty, rec = string.Empty;

            p.cmdType = 11;
            p.cmdName = "SC_TEMPERATURE_ALARM_RANGE";

            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    if (io.module.moduleType == (short)Var.MODULE_TYPE.I7018Z)
                    {
                        // Unlike the limit, the range always gets a '+', even when the value is
                        // negative.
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
                        io.SetCmd(ref index, string.Format("{0:X2}", Convert.ToByte(cmd[0])), cmdName, str, ref rec);
                        if (index < 0)
                            ex = (int)Var.ERR.NOT_FIND_CMD;
                        else
                            ex = (int)Var.ERR.SUCCESS;
                    }

                    if (io.isOffline == false)
                        ex = io.doDCONCmd(p, ref length, p.cmd, ref rec, ref rlength);
                    if (ex == (short)Var.ERR.SUCCESS)
                    {
                        p.responseTime = rlength;
                        p.rec = rec;
                        if (rec[0] != '!')
                            ex = (int)Var.ERR.COM_RC;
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
                    }
                    else
                        ex = ModFun.modWriteInt(io, ref p, offset, (short)(range * 100));
                    break;
                default:
                    ex = (int)Var.ERR.STR_PROTOCOL;
                    break;
            }

            return ex;
        }

        /// <summary>
        /// Reads the temperature alarm range into range. It has the same structure as
        /// Get_SC_TemperatureAlarmLimit, using the DT command and one fixed name.
        /// </summary>
        static public short Get_SC_TemperatureAlarmRange(CIO io, ref CmdDebug p, ref float range)
        {
            short length = 0, rlength = 0, ex = 0;
            string rc = string.Empty;
            int index = -1;
            string cmd = string.Empty, rec = string.Empty;
            string rcmd = string.Empty;

            p.cmdType = 10;
            p.cmdName = "SC_TEMPERATURE_ALARM_RANGE";

            if (io.useProtocol < 1)
            {
                if (io.module.moduleType == (short)Var.MODULE_TYPE.I7018Z)
                    cmd = string.Format("@{0:X2}DT", io.netAddress);
                p.cmd = cmd;
                index = -1;
                if (io.hasOfflineCmdList && io.module.remote8K == false)
                {
                    string cmdName = "SC_TEMPERATURE_ALARM_RANGE";
                    rcmd = io.GetCmd(cmdName, ref index);
                    if (rcmd == string.Empty || index < 0)
                        ex = (int)Var.ERR.NOT_FIND_CMD;
                    else
                    {
                        string subCode = Convert.ToChar(Convert.ToByte(rcmd.Substring(rcmd.Length - 3, 2), 16)).ToString();
                        // Seven characters after "40DT" form the stored value. The leading '!'
                        // comes from the "21" near the end of the stored text.
                        string subAddr = rcmd.Substring(4, 7);
                        rec = string.Format("{0}{1:X2}{2}", subCode, io.netAddress, subAddr);
                        ex = (int)Var.ERR.SUCCESS;
                    }
                }

                if (io.isOffline == false)
                    ex = io.doDCONCmd(p, ref length, p.cmd, ref rec, ref rlength);
                if (ex == (short)Var.ERR.SUCCESS)
                {
                    p.responseTime = rlength;
                    p.rec = rec;
                    if (rec[0] == '!')
                    {
                        range = Convert.ToSingle(rec.Substring(3), Var.provider);
                        if (io.hasOfflineCmdList && io.module.remote8K == false)
                        {
                            index = -1;
                            string cmdName = "SC_TEMPERATURE_ALARM_RANGE";
                            rcmd = io.GetCmd(cmdName, ref index);
                            string subAddr = rec.Substring(3);
                            // The stored command is rebuilt as "40DT" + value + "21F", and the
                            // description is set to the parsed float.
                            rcmd = "40DT" + subAddr + "21F";
                            io.UpdateCmd(ref index, cmdName, rcmd);
                            rc = range.ToString();
                            io.UpdateDescr(ref io, cmdName, rc);
                        }
                        ex = (int)Var.ERR.SUCCESS;
                    }
                    else
                        ex = (int)Var.ERR.COM_RC;
                }
            }
            else
            {
                p.cmdType = 10;
                p.cmdName = "SC_TEMPERATURE_ALARM_RANGE";

                ushort addr = 3;
                ushort offset = 0;
                rc = string.Empty;
                if (ModbusTable.GetModbus(io, ref p, ref addr, ref offset) == false)
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                }
                ushort readValue = 0;

                ex = ModFun.modReadInt(io, ref p, addr, offset, ref readValue);
                if (ex == (short)Var.ERR.SUCCESS)
                {
                    // The value is a signed count of hundredths. Example: 0x00FA gives 250, which
                    // becomes 2.5.
                    range = (short)readValue / 100f;
                    rc = range.ToString();
                    io.UpdateDescr(ref io, p.cmdName, rc);
                    ex = (int)Var.ERR.SUCCESS;

                    // Before the first full update, the value is echoed into
                    // Set_SC_TemperatureAlarmRange; the result of that call is ignored.
                    if (io.hasFinishFirstUpdate == false)
                    {
                        CmdDebug p1 = new CmdDebug("SET");
                        p1.needUpdateSetCmd = true;
                        AIProtocol.Set_SC_TemperatureAlarmRange(io, ref p1, range);
                        p1.needUpdateSetCmd = false;
                    }
                }
            }

            return ex;
        }

        /// <summary>
        /// Reads the data-log status digit into status. No offline command is stored or refreshed
        /// for it; the offline list only supplies a fixed reply.
        /// </summary>
        static public short GetDLLogStatus(CIO io, ref CmdDebug p, ref short status)
        {
            short length = 0, rlength = 0, ex = 0;
            string rc = string.Empty;
            string cmd = string.Empty, rec = string.Empty;

            // This is the only method here that uses cmdType -1.
            p.cmdType = -1;
            p.cmdName = "LOG_STATUS";

            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    // Only I7018Z modules do anything on the DCON path. For other types, the
                    // method returns the initial ex of 0 and leaves status untouched.
                    if (io.module.moduleType == (short)Var.MODULE_TYPE.I7018Z)
                    {
                        if (io.module.moduleType == (short)Var.MODULE_TYPE.I7018Z)
                            cmd = string.Format("@{0:X2}DLS", io.netAddress);
                        p.cmd = cmd;
                        if (io.hasOfflineCmdList && io.module.remote8K == false)
                        {
                            // With an offline list, the fixed reply "!000" is used. If no device
                            // call replaces it, status reads as 0.
                            rec = "!000";
                            ex = (int)Var.ERR.SUCCESS;
                        }

                        if (io.isOffline == false)
                            ex = io.doDCONCmd(p, ref length, p.cmd, ref rec, ref rlength);
                        if (ex == (short)Var.ERR.SUCCESS)
                        {
                            p.responseTime = rlength;
                            p.rec = rec;
                            // Status is the single decimal digit at index 3. Example: "!011" gives
                            // 1.
                            if (rec[0] != '!')
                                ex = (int)Var.ERR.COM_RC;
                            else
                                status = Convert.ToInt16(rec.Substring(3, 1));
                        }
                    }
                    break;
                case 1:
                case 2:
                case 3:
                    ushort addr = 4;
                    ushort offset = 0;
                    rc = string.Empty;
                    if (ModbusTable.GetModbus(io, ref p, ref addr, ref offset) == false)
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        offset = 874;
                    }
                    // Whatever GetModbus returned, the offset is set to 874 here. Only the addr
                    // value from the lookup (default 4) still reaches the read.
                    offset = 874;
                    // The buffer holds six entries, but one register is requested, and only
                    // readValue[0] is used.
                    ushort[] readValue = new ushort[6];
                    ex = ModFun.modReadRegisters(io, ref p, addr, offset, 1, readValue);
                    if (ex == (short)Var.ERR.SUCCESS)
                    {
                        status = (short)readValue[0];
                        ex = (int)Var.ERR.SUCCESS;
                    }
                    break;
                default:
                    ex = (int)Var.ERR.STR_PROTOCOL;
                    break;
            }

            return ex;
        }

        /// <summary>
        /// Reads the data-log sample mode into mode. modeStr labels the values for the description,
        /// and the value is echoed to SetDLSampleMode before the first full update.
        /// </summary>
        static public short GetDLSampleMode(CIO io, ref CmdDebug p, ref short mode)
        {
            short length = 0, rlength = 0, ex = 0;
            string rc = string.Empty;
            int index = -1;
            // Entries exist for modes 0, 1 and 2. mode is used directly as an index into this
            // array when the description is written.
            string[] modeStr = new string[] {
                "0: stop",
                "1: run",
                "2: run in period"
            };
            string cmd = string.Empty, rec = string.Empty;
            string rcmd = string.Empty;

            p.cmdType = 10;
            p.cmdName = "LOG_SAMPLE_MODE";

            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    if (io.module.moduleType == (short)Var.MODULE_TYPE.I7018Z)
                    {
                        if (io.module.moduleType == (short)Var.MODULE_TYPE.I7018Z)
                            cmd = string.Format("@{0:X2}DLC", io.netAddress);
                        p.cmd = cmd;
                        index = -1;
                        if (io.hasOfflineCmdList && io.module.remote8K == false)
                        {
                            string cmdName = "LOG_SAMPLE_MODE";
                            rcmd = io.GetCmd(cmdName, ref index);
                            if (rcmd == string.Empty || index < 0)
                                ex = (int)Var.ERR.NOT_FIND_CMD;
                            else
                            {
                                string subCode = Convert.ToChar(Convert.ToByte(rcmd.Substring(rcmd.Length - 3, 2), 16)).ToString();
                                // The stored command begins with the five characters "40DLC", so
                                // the mode digit is the single character at index 5.
                                string subAddr = rcmd.Substring(5, 1);
                                rec = string.Format("{0}{1:X2}{2}", subCode, io.netAddress, subAddr);
                                ex = (int)Var.ERR.SUCCESS;
                            }
                        }

                        if (io.isOffline == false)
                            ex = io.doDCONCmd(p, ref length, p.cmd, ref rec, ref rlength);
                        if (ex == (short)Var.ERR.SUCCESS)
                        {
                            p.responseTime = rlength;
                            p.rec = rec;
                            // The reply must be exactly four characters, a '!', two address digits
                            // and one mode digit, or the result is COM_RC.
                            if (rec[0] != '!' || rec.Length != 4)
                                ex = (int)Var.ERR.COM_RC;
                            else
                            {
                                mode = Convert.ToInt16(rec.Substring(3, 1));
                                if (io.hasOfflineCmdList && io.module.remote8K == false)
                                {
                                    index = -1;
                                    string cmdName = "LOG_SAMPLE_MODE";
                                    rcmd = io.GetCmd(cmdName, ref index);
                                    string subAddr = rec.Substring(3);
                                    // Example: mode 1 rebuilds the stored command as "40DLC121F"
                                    // and sets the description to "1: run".
                                    rcmd = "40DLC" + subAddr + "21F";
                                    io.UpdateCmd(ref index, cmdName, rcmd);
                                    rc = modeStr[mode];
                                    io.UpdateDescr(ref io, cmdName, rc);
                                }
                                ex = (int)Var.ERR.SUCCESS;
                            }
                        }
                    }
                    break;
                case 1:
                case 2:
                case 3:
                    // This path does no table lookup. It always reads one register at 875, with 3
                    // as the value passed ahead of the offset.
                    ushort addr = 3;
                    ushort offset = 875;
                    rc = string.Empty;
                    offset = 875;
                    ushort[] readValue = new ushort[6];
                    ex = ModFun.modReadRegisters(io, ref p, addr, offset, 1, readValue);
                    if (ex == (short)Var.ERR.SUCCESS)
                    {
                        mode = (short)readValue[0];
                        rc = modeStr[mode];
                        io.UpdateDescr(ref io, p.cmdName, rc);
                        ex = (int)Var.ERR.SUCCESS;

                        // Before the first full update, the mode is echoed to SetDLSampleMode; the
                        // result of that call is ignored.
                        if (io.hasFinishFirstUpdate == false)
                        {
                            CmdDebug p1 = new CmdDebug("SET");
                            p1.needUpdateSetCmd = true;
                            AIProtocol.SetDLSampleMode(io, ref p1, mode);
                            p1.needUpdateSetCmd = false;
                        }
                    }
                    break;
                default:
                    ex = (int)Var.ERR.STR_PROTOCOL;
                    break;
            }

            return ex;
        }

        /// <summary>
        /// Writes the data-log sample mode. DCON sends it as a decimal digit. Modbus writes one
        /// register at the fixed offset 875.
        /// </summary>
        static public short SetDLSampleMode(CIO io, ref CmdDebug p, short mode)
        {
            short length = 0, rlength = 0, ex = 0;
            string rc = string.Empty;
            string cmd = string.Empty, rec = string.Empty;

            p.cmdType = 11;
            p.cmdName = "LOG_SAMPLE_MODE";

            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    if (io.module.moduleType == (short)Var.MODULE_TYPE.I7018Z)
                    {
                        if (io.module.moduleType == (short)Var.MODULE_TYPE.I7018Z)
                        {
                            // mode is written in decimal, not hex. Example: netAddress 0x01, mode
                            // 2 gives "@01DLC2".
                            cmd = string.Format("@{0:X2}DLC{1}", io.netAddress, mode);
                        }
                        p.cmd = cmd;

                        if (io.hasOfflineCmdList && io.module.remote8K == false)
                        {
                            int index = -1;
                            string str = string.Empty;
                            // The stored body is the text after '@' and the address, for example
                            // "DLC2". It is stored under the key "40".
                            str = cmd.Substring(3);
                            string cmdName = "LOG_SAMPLE_MODE";
                            io.SetCmd(ref index, string.Format("{0:X2}", Convert.ToByte(cmd[0])), cmdName, str, ref rec);
                            if (index < 0)
                                ex = (int)Var.ERR.NOT_FIND_CMD;
                            else
                                ex = (int)Var.ERR.SUCCESS;
                        }

                        if (io.isOffline == false)
                            ex = io.doDCONCmd(p, ref length, p.cmd, ref rec, ref rlength);
                        if (ex == (short)Var.ERR.SUCCESS)
                        {
                            p.responseTime = rlength;
                            p.rec = rec;
                            // Unlike the other set methods, a '!' reply sets SUCCESS explicitly.
                            if (rec[0] != '!')
                                ex = (int)Var.ERR.COM_RC;
                            else
                                ex = (int)Var.ERR.SUCCESS;
                        }
                    }
                    break;
                case 1:
                case 2:
                case 3:
                    ushort addr = 16;
                    ushort offset = 0;
                    rc = string.Empty;
                    if (ModbusTable.GetModbus(io, ref p, ref addr, ref offset) == false)
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        offset = 875;
                    }
                    // Whatever GetModbus returned, the offset is set to 875 here. Only that offset
                    // and the one-register count reach modWriteRegisters.
                    offset = 875;
                    // Only buf[0] carries the mode; the other five entries stay 0 and are not
                    // written, because the count is 1.
                    ushort[] buf = new ushort[6];
                    buf[0] = (ushort)mode;

                    ex = ModFun.modWriteRegisters(io, ref p, offset, 1, buf);
                    if (ex == (short)Var.ERR.SUCCESS)
                    {
                        ex = (int)Var.ERR.SUCCESS;
                    }
                    break;
                default:
                    ex = (int)Var.ERR.STR_PROTOCOL;
                    break;
            }

            return ex;
        }
    }
}
