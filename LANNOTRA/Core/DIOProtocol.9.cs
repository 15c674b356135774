/*
 * Reads and writes an I/O module's digital-input alarm settings, short-circuit state, alarm latch,
 * DO PWM mode and DI filter width, over either the ASCII DCON protocol or Modbus, with
 * io.useProtocol choosing the path. On the DCON path each method builds a command from
 * io.netAddress. When the module keeps an offline command list and is not remote8K, most methods
 * either rebuild a reply from the stored entry or record the new setting with io.SetCmd, and only
 * an online module actually sends the command through io.doDCONCmd. Replies count as valid only
 * when their first character is DCON_C.BANG, and data fields are read after a three-character
 * header. On the Modbus path, addresses come from ModbusTable.GetModbus with built-in defaults,
 * and several getters hand what they read to the matching setter until io.hasFinishFirstUpdate is
 * set. Every method sets p.cmdType and returns a DevErr code, ERR_FUNCTION_NOT_SUPPORT for any
 * other protocol.
 */
using System;

namespace LANNOTRA
{
    public static partial class DIOProtocol
    {
        /// <summary>
        /// Reads the per-channel short-circuit alarm configuration into val and, through
        /// Protocol.toBinary with io.module.diCh, into bitArr. val and bitArr are assigned only on
        /// success, so callers keep their old contents when err is not ERR_SUCCESS. Offline modules
        /// are answered from the stored DI_CHSHORTALARM entry, or get ERR_NO_CMD_DEFINE when that
        /// entry is missing.
        /// </summary>
        public static Int16 GetDIChShortCircuitAlarmConig(CIO io, ref CmdDebug p, ref UInt32 val, byte[] bitArr)
        {
            Int16 ret1 = 0;
            Int16 RespTime = 0;
            Int16 err = 0;
            // p is filled as the method runs (type, name, command, reply, response time), so the
            // caller can inspect what was sent and received even when err reports a failure.
            p.cmdType = CmdResType.CmdGetFromDevice;
            int cd = -1;
            string tmp1 = string.Empty;
            string cmdList1 = string.Empty;
            string cmdName1 = string.Empty;
            p.cmdName = "DI_SHORT_CIRCUIT_ALARM_CONFIG";
            // The protocol value selects one of three outcomes: NONE and DCON share the ASCII
            // path, the three Modbus variants share the coil path, and anything else returns
            // ERR_FUNCTION_NOT_SUPPORT without touching val.
            switch (io.useProtocol)
            {
                case (int)IOUseProtocol.NONE:
                case (int)IOUseProtocol.DCON:
                    string cmd = string.Empty;
                    string rec = string.Empty;
                    // The command is built only for DCON module types; for any other type cmd
                    // stays empty and is still stored in p.cmd.
                    if (io.module.moduleType == (int)SELLAVIAModuleType.DCON)
                    {
                        // With netAddress 1 this gives "@01AS". X2 keeps the address at two
                        // digits, which matches the reply layout parsed below: one lead character,
                        // two address digits, then data from index 3.
                        cmd = string.Format("@{0:X2}AS", io.netAddress);
                    }
                    p.cmd = cmd;
                    cd = -1;
                    // Offline replay: for a stored entry such as "40AS0F21F" (the layout this
                    // method writes back after a read), Substring(Length - 3, 2) is "21". That is
                    // parsed as a hex byte and becomes the reply's lead character, and
                    // Substring(4, 2) is the data "0F". With netAddress 1, rec becomes that
                    // character followed by "010F".
                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        cmdName1 = "DI_CHSHORTALARM";
                        // GetCmd sets cd to the entry's index. An empty text or a negative index
                        // means the entry is not defined; err becomes ERR_NO_CMD_DEFINE and rec
                        // stays empty.
                        cmdList1 = io.GetCmd(cmdName1.ToString(), ref cd);
                        if (cmdList1 == string.Empty || cd < 0)
                        {
                            err = (Int16)DevErr.ERR_NO_CMD_DEFINE;
                        }
                        else
                        {
                            char startChar = System.Convert.ToChar(System.Convert.ToByte(cmdList1.Substring(cmdList1.Length - 3, 2), 16));
                            string endStr = cmdList1.Substring(4, 2);
                            rec = string.Format("{0}{1:X2}{2}",startChar, io.netAddress, endStr);
                            err = (Int16)DevErr.ERR_SUCCESS;
                        }
                    }                    
                    // When the module is online, doDCONCmd overwrites both err and rec, so the
                    // result of the offline lookup above only matters for an offline module.
                    if (!io.isOffline)
                    {
                        err = (Int16)io.doDCONCmd(p, ref ret1, cmd, ref rec, ref RespTime);
                    }
                    // The Length check keeps an empty rec (nothing received and nothing replayed)
                    // from being indexed. The data is two hex digits after the header, so a reply
                    // whose body is "010F" gives val 15.
                    if (err == (Int16)DevErr.ERR_SUCCESS && rec.Length > 0 && rec[0] == (char)DCON_C.BANG)
                    {
                        p.responseTime = RespTime;
                        p.rec = rec;
                        val = System.Convert.ToUInt32(rec.Substring(3, 2), 16);
                        Protocol.toBinary(val, io.module.diCh, bitArr);
                        // Here GetCmd is used only to find the entry's index in cd. Its text is
                        // replaced by "40AS", then everything after the reply header, then "21F".
                        // That is the same layout the offline replay parses, so a later offline
                        // read returns this value.
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            cd = -1;
                            cmdName1 = "DI_CHSHORTALARM";
                            cmdList1 = io.GetCmd(cmdName1.ToString(), ref cd);
                            string tmp = rec.Substring(3);
                            cmdList1 = "40AS" + tmp + "21F";
                            io.UpdateCmd(ref cd, cmdName1, cmdList1);
                        }
                        // The description shows the mask in hex with an "h" suffix, e.g. val 15
                        // becomes "0Fh". It is keyed by cmdName1, which holds a name only when the
                        // offline-list branch ran.
                        tmp1 = val.ToString("X2") + "h";
                        io.UpdateDescr(ref io, cmdName1, tmp1);

                        if (rec[0] != (char)DCON_C.BANG)
                        {
                            err = (Int16)DevErr.ERR_TIMEOUT;
                        }
                        else
                        {
                            err = (Int16)DevErr.ERR_SUCCESS;
                        }
                    }
                    break;
                case (int)IOUseProtocol.MODBUS_TCP_RTU:
                case (int)IOUseProtocol.MODBUS_TCP:
                case (int)IOUseProtocol.MODBUS_TCP2:
                    // These are the default pair handed to GetModbus, which gets both by reference
                    // and may replace them. The second value is the address passed to
                    // modReadCoils, the same 552 that SetDIChShortCircuitAlarmConig writes.
                    ushort startNode = 2;
                    ushort offsetNode = 552;
                    byte[] buf = new byte[1];
                    tmp1 = string.Empty;
                    // A failed lookup is logged under the module ID. The read still goes ahead
                    // with whatever values startNode and offsetNode hold afterwards.
                    if (!ModbusTable.GetModbus(io, ref p, ref startNode, ref offsetNode))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                    }
                    // The result lands in the single byte buf; val takes only buf[0], so at most
                    // eight bits of mask come back from this read.
                    err = ModFun.modReadCoils(io, ref p,
                        startNode, offsetNode,
                        io.module.diCh, 1, buf);
                    if (err == (Int16)DevErr.ERR_SUCCESS)
                    {
                        val = buf[0];
                        Protocol.toBinary(val, io.module.diCh, bitArr);
                        err = (Int16)DevErr.ERR_SUCCESS;
                        tmp1 = val.ToString("X2") + "h";
                        io.UpdateDescr(ref io, p.cmdName, tmp1);
                        // Until the module's first update has finished, the value just read is
                        // handed to SetDIChShortCircuitAlarmConig. It goes through a fresh "SET"
                        // CmdDebug whose needUpdateSetCmd flag is raised only for that call. The
                        // setter's return code is not kept, so err still reflects the read.
                        if (!io.hasFinishFirstUpdate)
                        {
                            OPCDx.ICPCOMWrap.CmdDebug cmd2 = new OPCDx.ICPCOMWrap.CmdDebug("SET");
                            cmd2.needUpdateSetCmd = true;
                            SetDIChShortCircuitAlarmConig(io, ref cmd2, (Int16)val);
                            cmd2.needUpdateSetCmd = false;
                        }
                    }
                    break;
                default:
                    err = (Int16)DevErr.ERR_FUNCTION_NOT_SUPPORT;
                    break;
            }
            return err;


        }
        public static Int16 SetDIChShortCircuitAlarmConig(CIO io, ref CmdDebug p, Int16 status)
        {
            Int16 ret1 = 0;
            Int16 RespTime = 0;
            Int16 err = 0;
            p.cmdType = CmdResType.CmdSetToDevice;
            p.cmdName = "DI_SHORT_CIRCUIT_ALARM_CONFIG";
            switch (io.useProtocol)
            {
                case (int)IOUseProtocol.NONE:
                case (int)IOUseProtocol.DCON:
                    string cmd = string.Empty;
                    string rec = string.Empty;
                    if (io.module.moduleType == (int)SELLAVIAModuleType.DCON)
                    {
                        cmd = string.Format("@{0:X2}AS{1:X2}", io.netAddress, status);
                    }
                    p.cmd = cmd;
                    // Offline bookkeeping: the new setting is recorded in the module's command
                    // list. On an online module this step still runs, but doDCONCmd then decides
                    // err.
                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        int finalSel = -1;
                        string Cmd = string.Empty;
                        // SetCmd receives the hex code of the command's first character ("@" gives
                        // "40") and the command without its first three characters, e.g. "AS0F".
                        // This matches the "40AS" entries GetDIChShortCircuitAlarmConig writes.
                        Cmd = cmd.Substring(3);
                        string key = "DI_CHSHORTALARM";
                        io.SetCmd(ref finalSel, string.Format("{0:X2}", System.Convert.ToByte(cmd[0])), key, Cmd, ref rec);
                        // A negative finalSel means SetCmd found no DI_CHSHORTALARM entry to
                        // record into.
                        if (finalSel < 0)
                        {
                            err = (Int16)DevErr.ERR_NO_CMD_DEFINE;                            
                        }
                        else
                        {
                            err = (Int16)DevErr.ERR_SUCCESS;
                        }
                    }
                    // rec is passed by reference to SetCmd as well. When the module is offline,
                    // whatever SetCmd leaves there is what the BANG check below examines, just as
                    // it examines a real reply.
                    if (!io.isOffline)
                    {
                        err = (Int16)io.doDCONCmd(p, ref ret1, cmd, ref rec, ref RespTime);
                    }
                    // Only a successful call with a BANG-led reply copies the response time and
                    // reply into p. Any other outcome returns err unchanged.
                    if (err == (Int16)DevErr.ERR_SUCCESS && rec[0] == (char)DCON_C.BANG)
                    {
                        p.responseTime = RespTime;
                        p.rec = rec;
                        if (rec[0] != (char)DCON_C.BANG)
                        {
                            err = (Int16)DevErr.ERR_TIMEOUT;
                        }
                        else
                        {
                            err = (Int16)DevErr.ERR_SUCCESS;
                        }
                    }
                    break;
                case (int)IOUseProtocol.MODBUS_TCP_RTU:
                case (int)IOUseProtocol.MODBUS_TCP:
                case (int)IOUseProtocol.MODBUS_TCP2:
                    // Only the second slot of GetModbus is used for the write address; startNode2
                    // just fills the first slot. On a lookup miss the address is reset to 552.
                    ushort startNode = 552;
                    byte[] buf = new byte[1];
                    // The cast keeps only the low 8 bits of status, so the coil write carries one
                    // byte of mask.
                    buf[0] = (byte)status;
                    ushort startNode2 = 0;
                    string tmp1 = string.Empty;
                    if (!ModbusTable.GetModbus(io, ref p, ref startNode2, ref startNode))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        startNode = 552;
                    }
                    // The write uses the looked-up address with the fixed arguments 3 and 1 and
                    // the one-byte buf. Its return code becomes the method's result.
                    err = ModFun.modWriteCoils(io, ref p,
                         startNode, 3,
                         1, buf);
                    break;
                default:
                    err = (Int16)DevErr.ERR_FUNCTION_NOT_SUPPORT;
                    break;
            }
            return err;

        }
        /// <summary>
        /// Same flow as GetDIChShortCircuitAlarmConig, but for the per-channel DI alarm
        /// configuration. The DCON command is "AD", the offline entry DI_CHALARM is stored as
        /// "40AD" + data + "21F", and the Modbus read defaults to 2 and 544.
        /// </summary>
        public static Int16 GetDIChAlarmConig(CIO io, ref CmdDebug p, ref UInt32 val, byte[] bitArr)
        {
            Int16 ret1 = 0;
            Int16 RespTime = 0;
            Int16 err = 0;
            int cd = -1;
            string tmp1 = string.Empty;
            string cmdList1 = string.Empty;
            string cmdName1 = string.Empty;
            p.cmdType = CmdResType.CmdGetFromDevice;
            p.cmdName = "DI_CHANNELS_ALARM_CONFIG";
            switch (io.useProtocol)
            {
                case (int)IOUseProtocol.NONE:
                case (int)IOUseProtocol.DCON:
                    string cmd = string.Empty;
                    string rec = string.Empty;
                    if (io.module.moduleType == (int)SELLAVIAModuleType.DCON)
                    {
                        // With netAddress 1 this is "@01AD". The reply data is again two hex
                        // digits at index 3.
                        cmd = string.Format("@{0:X2}AD", io.netAddress);
                    }
                    p.cmd = cmd;
                    cd = -1;
                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        cmdName1 = "DI_CHALARM";
                        cmdList1 = io.GetCmd(cmdName1.ToString(), ref cd);
                        if (cmdList1 == string.Empty || cd < 0)
                        {
                            err = (Int16)DevErr.ERR_NO_CMD_DEFINE;
                        }
                        else
                        {
                            // Offline replay, as in the short-circuit getter: the two hex digits
                            // before the entry's last character become the lead character, and the
                            // two characters after the four-character prefix become the data.
                            char startChar = System.Convert.ToChar(System.Convert.ToByte(cmdList1.Substring(cmdList1.Length - 3, 2), 16));
                            string endStr = cmdList1.Substring(4, 2);
                            rec = string.Format("{0}{1:X2}{2}", startChar, io.netAddress, endStr);
                            err = (Int16)DevErr.ERR_SUCCESS;
                        }
                    }
                    if (!io.isOffline)
                    {
                        err = (Int16)io.doDCONCmd(p, ref ret1, cmd, ref rec, ref RespTime);
                    }
                    // Error mapping here differs from the short-circuit getter. A reply not
                    // starting with BANG becomes ERR_TIMEOUT even if the transport reported
                    // success. A failed call whose rec still starts with BANG keeps its own error
                    // code.
                    if (err == (Int16)DevErr.ERR_SUCCESS && rec[0] == (char)DCON_C.BANG)
                    {
                        p.responseTime = RespTime;
                        p.rec = rec;
                        val = System.Convert.ToUInt32(rec.Substring(3, 2), 16);
                        Protocol.toBinary(val, io.module.diCh, bitArr);
                        // Both the stored entry and the description are refreshed only when an
                        // offline command list exists, because cmdName1 is set only on that path.
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            cd = -1;
                            cmdName1 = "DI_CHALARM";
                            cmdList1 = io.GetCmd(cmdName1.ToString(), ref cd);
                            string tmp = rec.Substring(3);
                            // The rebuilt entry mirrors the offline replay layout, e.g. a reply
                            // body "010F" stores "40AD0F21F".
                            cmdList1 = "40AD" + tmp + "21F";
                            io.UpdateCmd(ref cd, cmdName1, cmdList1);
                            tmp1 = val.ToString("X2") + "h";
                            io.UpdateDescr(ref io, cmdName1, tmp1);
                        }

                        err = (Int16)DevErr.ERR_SUCCESS;
                    }
                    else if (rec[0] != (char)DCON_C.BANG)
                    {
                        err = (Int16)DevErr.ERR_TIMEOUT;
                    }
                    break;
                case (int)IOUseProtocol.MODBUS_TCP_RTU:
                case (int)IOUseProtocol.MODBUS_TCP:
                case (int)IOUseProtocol.MODBUS_TCP2:
                    // Default pair for the lookup. A miss resets both, so the read always uses 2
                    // and 544 unless the table supplies other values; 544 matches the address
                    // SetDIChAlarmConig writes.
                    ushort startNode = 2;
                    ushort offsetNode = 544;
                    byte[] buf = new byte[1];
                    tmp1 = string.Empty;
                    if (!ModbusTable.GetModbus(io, ref p, ref startNode, ref offsetNode))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        startNode = 2;
                        offsetNode = 544;
                    }
                    err = ModFun.modReadCoils(io, ref p,
                        startNode, offsetNode,
                        io.module.diCh, 1, buf);
                    if (err == (Int16)DevErr.ERR_SUCCESS)
                    {
                        val = buf[0];
                        Protocol.toBinary(val, io.module.diCh, bitArr);
                        err = (Int16)DevErr.ERR_SUCCESS;
                        tmp1 = val.ToString("X2") + "h";
                        io.UpdateDescr(ref io, p.cmdName, tmp1);
                        // On first update the value read is written back through
                        // SetDIChAlarmConig, using a "SET" CmdDebug with needUpdateSetCmd raised
                        // only for the duration of the call.
                        if (!io.hasFinishFirstUpdate)
                        {
                            OPCDx.ICPCOMWrap.CmdDebug cmd2 = new OPCDx.ICPCOMWrap.CmdDebug("SET");
                            cmd2.needUpdateSetCmd = true;
                            SetDIChAlarmConig(io, ref cmd2, (Int16)val);
                            cmd2.needUpdateSetCmd = false;
                        }
                    }
                    break;
                default:
                    err = (Int16)DevErr.ERR_FUNCTION_NOT_SUPPORT;
                    break;
            }
            return err;
        }
        /// <summary>
        /// Writes the per-channel DI alarm configuration. On DCON it sends "@{addr}AD{status:X2}"
        /// and records it offline under DI_CHALARM. On Modbus it writes the low byte of status with
        /// modWriteCoils at default address 544.
        /// </summary>
        public static Int16 SetDIChAlarmConig(CIO io, ref CmdDebug p, Int16 status)
        {
            Int16 ret1 = 0;
            Int16 RespTime = 0;
            Int16 err = 0;
            p.cmdType = CmdResType.CmdSetToDevice;
            p.cmdName = "DI_CHANNELS_ALARM_CONFIG";
            switch (io.useProtocol)
            {
                case (int)IOUseProtocol.NONE:
                case (int)IOUseProtocol.DCON:
                    string cmd = string.Empty;
                    string rec = string.Empty;
                    if (io.module.moduleType == (int)SELLAVIAModuleType.DCON)
                    {
                        cmd = string.Format("@{0:X2}AD{1:X2}", io.netAddress, status);
                    }
                    p.cmd = cmd;
                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        int finalSel = -1;
                        // The recorded command drops the first three characters, so address 1 and
                        // status 0x0F record "AD0F" under type "40".
                        string Cmd = cmd.Substring(3);
                        string type = string.Format("{0:X2}", System.Convert.ToByte(cmd[0]));
                        string key = "DI_CHALARM";
                        io.SetCmd(ref finalSel, type, key, Cmd, ref rec);
                        if (finalSel < 0)
                        {
                            err = (Int16)DevErr.ERR_NO_CMD_DEFINE;
                        }
                        else
                        {
                            err = (Int16)DevErr.ERR_SUCCESS;
                        }
                    }
                    if (!io.isOffline)
                    {
                        err = (Int16)io.doDCONCmd(p, ref ret1, cmd, ref rec, ref RespTime);
                    }
                    // A BANG-led reply with a successful call is success. Any reply not starting
                    // with BANG becomes ERR_TIMEOUT, whatever the transport returned.
                    if (err == (Int16)DevErr.ERR_SUCCESS && rec[0] == (char)DCON_C.BANG)
                    {
                        p.responseTime = RespTime;
                        p.rec = rec;
                        err = (Int16)DevErr.ERR_SUCCESS;
                    }
                    else if (rec[0] != (char)DCON_C.BANG)
                    {
                        err = (Int16)DevErr.ERR_TIMEOUT;
                    }
                    break;
                case (int)IOUseProtocol.MODBUS_TCP_RTU:
                case (int)IOUseProtocol.MODBUS_TCP:
                case (int)IOUseProtocol.MODBUS_TCP2:
                    ushort startNode = 544;
                    byte[] buf = new byte[1];
                    buf[0] = (byte)status;
                    ushort startNode2 = 0;
                    string tmp1 = string.Empty;
                    // The write address comes from GetModbus's second slot and falls back to 544
                    // when the table has no entry.
                    if (!ModbusTable.GetModbus(io, ref p, ref startNode2, ref startNode))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        startNode = 544;
                    }
                    err = ModFun.modWriteCoils(io, ref p,
                         startNode, 3,
                         1, buf);
                    break;
                default:
                    err = (Int16)DevErr.ERR_FUNCTION_NOT_SUPPORT;
                    break;
            }
            return err;

        }
        /// <summary>
        /// Reads the alarm mode together with the short-circuit alarm bits and the DI alarm bits.
        /// The mode is 0 for Disable, 1 for Momentary and 2 for Latch, and indexes DIAlarmModeStr.
        /// On DCON all three values come from one "DI" reply; on Modbus they take up to four
        /// separate coil reads.
        /// </summary>
        public static Int16 ReadDIAlarmStatus(CIO io, ref CmdDebug p, ref Int16 alarmStatus, ref UInt32 shortCircuitAlarm, ref UInt32 diAlarm, byte[] shortBitArr, byte[] diBitArr)
        {
            Int16 ret1 = 0;
            Int16 RespTime = 0;
            Int16 err = 0;
            int cd = -1;
            string tmp1 = string.Empty;
            string cmdList1 = string.Empty;
            string cmdName1 = string.Empty;
            // p.cmdType stays NONE throughout, and p.cmdName is changed before each Modbus lookup
            // so that the log line names the item being read.
            p.cmdType = CmdResType.NONE;
            p.cmdName = "DI_ALARM_STATUS";
            // The order must match the alarmStatus values produced below: 0 Disable, 1 Momentary,
            // 2 Latch.
            string[] DIAlarmModeStr = { "Disable", "Momentary", "Latch" };
            switch (io.useProtocol)
            {
                case (int)IOUseProtocol.NONE:
                case (int)IOUseProtocol.DCON:
                    string cmd = string.Empty;
                    string rec = string.Empty;
                    if (io.module.moduleType == (int)SELLAVIAModuleType.DCON)
                    {
                        cmd = string.Format("@{0:X2}DI", io.netAddress);
                    }
                    p.cmd = cmd;
                    // The offline reply is rebuilt from the stored SET_ALARM_STATUS entry's mode,
                    // not from a data field. The character at index 2 is "D" for an entry like
                    // "40DA21F". Otherwise an "M" anywhere in the entry selects momentary and an
                    // "L" selects latch.
                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        cd = -1;
                        cmdName1 = "SET_ALARM_STATUS";
                        cmdList1 = io.GetCmd(cmdName1, ref cd);
                        if (cmdList1 == string.Empty || cd < 0)
                        {
                            err = (Int16)DevErr.ERR_NO_CMD_DEFINE;
                        }
                        else
                        {
                            char startChar = System.Convert.ToChar(System.Convert.ToByte(cmdList1.Substring(cmdList1.Length - 3, 2), 16));
                            string endStr = cmdList1.Substring(2, 1);
                            if (endStr == "D")
                            {
                                // The fixed replies carry address "01" and zero alarm masks, so
                                // offline reads always report no active alarms, whatever mode is
                                // stored.
                                rec = "!0100000";
                            }
                            else if (cmdList1.IndexOf("M") >= 0)
                            {
                                rec = "!0110000";
                            }
                            else if (cmdList1.IndexOf("L") >= 0)
                            {
                                rec = "!0120000";
                            }
                            err = (Int16)DevErr.ERR_SUCCESS;
                        }
                    }
                    if (!io.isOffline)
                    {
                        err = (Int16)io.doDCONCmd(p, ref ret1, cmd, ref rec, ref RespTime);
                    }
                    if (err == (Int16)DevErr.ERR_SUCCESS && rec[0] == (char)DCON_C.BANG)
                    {
                        p.responseTime = RespTime;
                        p.rec = rec;
                        // The reply has one decimal mode digit at index 3, then two hex digits of
                        // short-circuit alarms and two of DI alarms. "!0120000" gives mode 2
                        // (Latch) with both masks 0.
                        alarmStatus = System.Convert.ToInt16(rec.Substring(3, 1));
                        shortCircuitAlarm = System.Convert.ToUInt32(rec.Substring(4, 2), 16);
                        diAlarm = System.Convert.ToUInt32(rec.Substring(6, 2), 16);
                        Protocol.toBinary(shortCircuitAlarm, io.module.diCh, shortBitArr);
                        Protocol.toBinary(diAlarm, io.module.diCh, diBitArr);
                        // GetCmd only supplies the entry index. The text is replaced with the form
                        // matching the mode just read.
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            cd = -1;
                            cmdName1 = "";
                            cmdName1 = "SET_ALARM_STATUS";
                            cmdList1 = io.GetCmd(cmdName1, ref cd);

                            // The stored forms "40DA21F", "40EAM21F" and "40EAL21F" contain the
                            // same command bodies SetDIAlarmMode sends ("DA", "EAM", "EAL") and
                            // are what the offline replay above tests for.
                            if (alarmStatus == 0)
                            {
                                cmdList1 = "40DA21F";
                            }
                            else if (alarmStatus == 1)
                            {
                                cmdList1 = "40EAM21F";
                            }
                            else
                            {
                                cmdList1 = "40EAL21F";
                            }
                            io.UpdateCmd(ref cd, cmdName1, cmdList1);
                            // The mode name becomes the entry's description, e.g. mode 1 stores
                            // "Momentary".
                            tmp1 = DIAlarmModeStr[alarmStatus];
                            io.UpdateDescr(ref io, cmdName1, tmp1);
                            err = (Int16)DevErr.ERR_SUCCESS;
                        }

                        err = (Int16)DevErr.ERR_SUCCESS;
                    }
                    else if (rec.Length > 0 && rec[0] != (char)DCON_C.BANG)
                    {
                        err = (Int16)DevErr.ERR_TIMEOUT;
                    }
                    break;
                case (int)IOUseProtocol.MODBUS_TCP_RTU:
                case (int)IOUseProtocol.MODBUS_TCP:
                case (int)IOUseProtocol.MODBUS_TCP2:
                    ushort startNode = 1;
                    ushort offsetNode = 261;
                    byte[] buf = new byte[1];
                    Int16 status = 0;
                    p.cmdType = CmdResType.NONE;
                    p.cmdName = "DI_ALARM_ENABLE_STATUS";
                    tmp1 = string.Empty;
                    // An offline Modbus module reports success with mode 0 and both masks cleared,
                    // and bitArr outputs are refreshed to match.
                    if (io.isOffline)
                    {
                        alarmStatus = 0; diAlarm = 0; shortCircuitAlarm = 0;
                        Protocol.toBinary(shortCircuitAlarm, io.module.diCh, shortBitArr);
                        Protocol.toBinary(diAlarm, io.module.diCh, diBitArr);
                        err = (Int16)DevErr.ERR_SUCCESS;
                    }
                    else
                    {
                        if (!ModbusTable.GetModbus(io, ref p, ref startNode, ref offsetNode))
                        {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");
                            startNode = 1;
                            offsetNode = 261;
                        }
                        // The first read is the alarm-enable coil, default 1 and 261. A 0 means
                        // disabled. Otherwise a second read of the mode coil, default 262, gives 0
                        // or 1, stored as alarmStatus 1 (Momentary) or 2 (Latch).
                        err = ModFun.modReadCoils(io, ref p,
                                                         startNode, offsetNode,
                                                         1, 1, buf);
                        if (err == (Int16)DevErr.ERR_SUCCESS)
                        {
                            p.cmdType = CmdResType.NONE;
                            p.cmdName = "DI_ALARM_MODE";
                            status = (Int16)buf[0];
                            if (status == 0)
                            {
                                alarmStatus = 0;
                            }
                            else
                            {
                                // This lookup starts from the pair left by the previous one. A
                                // table hit uses what it returns; a miss resets to 1 and 262.
                                if (!ModbusTable.GetModbus(io, ref p, ref startNode, ref offsetNode))
                                {
                                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                                    startNode = 1;
                                    offsetNode = 262;
                                }
                                ModFun.modReadCoils(io, ref p,
                                         startNode, offsetNode,
                                         1, 1, buf);
                                alarmStatus = (Int16)(buf[0] + 1);
                            }
                            // The description is keyed by p.cmdName, which is "DI_ALARM_MODE" at
                            // this point, whichever mode was found.
                            tmp1 = DIAlarmModeStr[alarmStatus];
                            io.UpdateDescr(ref io, p.cmdName, tmp1);

                            err = (Int16)DevErr.ERR_SUCCESS;
                        }

                        // The short-circuit and DI alarm reads run even if the enable read failed.
                        // err ends up as the result of the last read (DI alarms), so an earlier
                        // failure can be hidden by a later success.
                        p.cmdType = CmdResType.NONE;
                        p.cmdName = "DI_SHORT_CIRCUIT_ALARM";
                        // Default for short-circuit alarms is 1 and 584. Like the following DI
                        // alarm read (1 and 576), it passes 3 and 1 to modReadCoils and keeps only
                        // buf[0].
                        if (!ModbusTable.GetModbus(io, ref p, ref startNode, ref offsetNode))
                        {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");
                            startNode = 1;
                            offsetNode = 584;
                        }
                        err = ModFun.modReadCoils(io, ref p,
                              startNode, offsetNode,
                              3, 1, buf);
                        if (err == (Int16)DevErr.ERR_SUCCESS)
                        {
                            shortCircuitAlarm = buf[0];
                            Protocol.toBinary(shortCircuitAlarm, io.module.diCh, shortBitArr);
                        }
                        p.cmdType = CmdResType.NONE;
                        p.cmdName = "DI_ALARM";
                        if (!ModbusTable.GetModbus(io, ref p, ref startNode, ref offsetNode))
                        {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");
                            offsetNode = 576;
                            startNode = 1;
                        }
                        err = ModFun.modReadCoils(io, ref p,
                              startNode, offsetNode,
                              3, 1, buf);
                        if (err == (Int16)DevErr.ERR_SUCCESS)
                        {
                            diAlarm = buf[0];
                            Protocol.toBinary(diAlarm, io.module.diCh, diBitArr);
                        }
                    }
                    break;
                default:
                    err = (Int16)DevErr.ERR_FUNCTION_NOT_SUPPORT;
                    break;
            }
            return err;
        }
        /// <summary>
        /// Reads the current short-circuit state into val and bitArr. The DCON path sends
        /// "${addr}B" and uses no offline command list; an offline module gets the fixed reply
        /// "!000".
        /// </summary>
        public static Int16 ReadDIShortCircuit(CIO io, ref CmdDebug p, ref UInt32 val, byte[] bitArr)
        {
            Int16 ret1 = 0;
            Int16 RespTime = 0;
            Int16 err = 0;
            p.cmdType = CmdResType.NONE;
            p.cmdName = "DI_SHORT_CIRCUIT";
            switch (io.useProtocol)
            {
                case (int)IOUseProtocol.NONE:
                case (int)IOUseProtocol.DCON:
                    string cmd = string.Empty;
                    string rec = string.Empty;
                    if (io.module.moduleType == (int)SELLAVIAModuleType.DCON)
                    {
                        cmd = string.Format("${0:X2}B", io.netAddress);
                    }
                    p.cmd = cmd;
                    if (io.isOffline)
                    {
                        err = (Int16)DevErr.ERR_SUCCESS;
                        rec = "!000";
                    }
                    else
                    {
                        err = (Int16)io.doDCONCmd(p, ref ret1, cmd, ref rec, ref RespTime);
                    }
                    if (err == (Int16)DevErr.ERR_SUCCESS && rec[0] == (char)DCON_C.BANG)
                    {
                        p.responseTime = RespTime;
                        p.rec = rec;
                        // The state is a single decimal digit at index 3, parsed without a hex
                        // base, so "!000" yields 0 and only digits 0 to 9 are accepted.
                        val = System.Convert.ToUInt32(rec.Substring(3, 1));
                        Protocol.toBinary(val, io.module.diCh, bitArr);

                        if (rec[0] != (char)DCON_C.BANG)
                        {
                            err = (Int16)DevErr.ERR_TIMEOUT;
                        }
                        else
                        {
                            err = (Int16)DevErr.ERR_SUCCESS;
                        }
                    }
                    break;
                case (int)IOUseProtocol.MODBUS_TCP_RTU:
                case (int)IOUseProtocol.MODBUS_TCP:
                case (int)IOUseProtocol.MODBUS_TCP2:
                    // Default read position 2 and 224. The lookup may replace both, and a miss
                    // restores them.
                    ushort startNode = 2;
                    ushort offsetNode = 224;
                    byte[] buf = new byte[1];
                    string tmp1 = string.Empty;
                    // Offline Modbus modules report no short circuit: val 0 and a cleared bitArr,
                    // with success.
                    if (io.isOffline)
                    {
                        val = 0;
                        Protocol.toBinary(val, io.module.diCh, bitArr);
                        err = (Int16)DevErr.ERR_SUCCESS;
                    }
                    else
                    {
                        if (!ModbusTable.GetModbus(io, ref p, ref startNode, ref offsetNode))
                        {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");
                            startNode = 2;
                            offsetNode = 224;
                        }
                        err = ModFun.modReadCoils(io, ref p,
                              startNode, offsetNode,
                              3, 1, buf);
                        if (err == (Int16)DevErr.ERR_SUCCESS)
                        {
                            val = buf[0];
                            Protocol.toBinary(val, io.module.diCh, bitArr);
                            err = (Int16)DevErr.ERR_SUCCESS;
                        }
                    }

                    break;
                default:
                    err = (Int16)DevErr.ERR_FUNCTION_NOT_SUPPORT;
                    break;
            }
            return err;
        }
        /// <summary>
        /// Clears latched DI alarms. DCON sends "@{addr}CA"; Modbus sets the coil at default
        /// address 281. An offline DCON module gets success with the fixed reply "!01", and p.rec
        /// and p.responseTime are left as they were.
        /// </summary>
        public static Int16 ClearDIAlarmLatch(CIO io, ref CmdDebug p)
        {
            Int16 ret1 = 0;
            Int16 RespTime = 0;
            Int16 err = 0;
            // The command type is recorded as CmdClearDICounter even though the command clears the
            // alarm latch.
            p.cmdType = CmdResType.CmdClearDICounter;
            p.cmdName = "DI_ALARM_LATCH";
            switch (io.useProtocol)
            {
                case (int)IOUseProtocol.NONE:
                case (int)IOUseProtocol.DCON:
                    string cmd = string.Empty;
                    string rec = string.Empty;
                    if (io.module.moduleType == (int)SELLAVIAModuleType.DCON)
                    {
                        cmd = string.Format("@{0:X2}CA", io.netAddress);
                    }
                    p.cmd = cmd;
                    if (io.isOffline)
                    {
                        err = (Int16)DevErr.ERR_SUCCESS;
                        rec = "!01";
                    }
                    else
                    {
                        err = (Int16)io.doDCONCmd(p, ref ret1, cmd, ref rec, ref RespTime);
                        // Only a successful online call stores the reply and response time. A
                        // reply not led by BANG is then reported as ERR_TIMEOUT.
                        if (err == (Int16)DevErr.ERR_SUCCESS)
                        {
                            p.responseTime = RespTime;
                            p.rec = rec;
                            if (rec[0] != (char)DCON_C.BANG)
                            {
                                err = (Int16)DevErr.ERR_TIMEOUT;
                            }
                            else
                            {
                                err = (Int16)DevErr.ERR_SUCCESS;
                            }
                        }
                    }
                    break;
                case (int)IOUseProtocol.MODBUS_TCP_RTU:
                case (int)IOUseProtocol.MODBUS_TCP:
                case (int)IOUseProtocol.MODBUS_TCP2:
                    ushort startNode = 281;
                    ushort offsetNode = 0;
                    string tmp1 = string.Empty;
                    // Here the lookup's second slot is named startNode and carries the coil
                    // address. offsetNode only fills the first slot, and a miss restores 281.
                    if (!ModbusTable.GetModbus(io, ref p, ref offsetNode, ref startNode))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        startNode = 281;
                    }
                    // Writing true to the single coil triggers the clear; the write's result is
                    // returned directly.
                    err = ModFun.modWriteSingleCoil(io, ref p,
                                          startNode, true);
                    break;
                default:
                    err = (Int16)DevErr.ERR_FUNCTION_NOT_SUPPORT;
                    break;
            }
            return err;
        }
        /// <summary>
        /// Sets the DI alarm mode: 0 disables, 'M' selects momentary, and any other value selects
        /// latch. DCON sends "DA", "EAM" or "EAL". Modbus writes the enable coil and then the mode
        /// coil, matching how ReadDIAlarmStatus maps them back to 0, 1 and 2.
        /// </summary>
        public static Int16 SetDIAlarmMode(CIO io, ref CmdDebug p, byte mode)
        {
            Int16 ret1 = 0;
            Int16 RespTime = 0;
            Int16 err = 0;
            p.cmdType = CmdResType.CmdSetToDevice;
            switch (io.useProtocol)
            {
                case (int)IOUseProtocol.NONE:
                case (int)IOUseProtocol.DCON:
                    string cmd = string.Empty;
                    string rec = string.Empty;
                    string finalSelText = string.Empty;
                    string tmp1 = string.Empty;
                    // The whole DCON sequence, including setting p.cmd, runs only for DCON module
                    // types. For other types the branch leaves err at its initial value.
                    if (io.module.moduleType == (int)SELLAVIAModuleType.DCON)
                    {
                        // The mode byte is compared with 0 and with the character 'M'. With
                        // address 1 these give "@01DA", "@01EAM" and, for every other byte,
                        // "@01EAL".
                        if (mode == 0x00)
                        {
                            cmd = string.Format("@{0:X2}DA", io.netAddress);
                        }
                        else if (mode == 'M')
                        {
                            cmd = string.Format("@{0:X2}EAM", io.netAddress);
                        }
                        else
                        {
                            cmd = string.Format("@{0:X2}EAL", io.netAddress);
                        }
                        p.cmd = cmd;
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            int finalSel = -1;
                            finalSelText = string.Empty;
                            string Cmd = cmd.Substring(3);
                            // The recorded type is the hex code of "@" ("40") and the body is
                            // "DA", "EAM" or "EAL", under SET_ALARM_STATUS, the same key
                            // ReadDIAlarmStatus replays.
                            string type = string.Format("{0:X2}", System.Convert.ToByte(cmd[0]));
                            string key = "SET_ALARM_STATUS";
                            io.SetCmd(ref finalSel, type, key, Cmd, ref rec);
                            if (finalSel < 0)
                            {
                                err = (Int16)DevErr.ERR_NO_CMD_DEFINE;
                            }
                            else
                            {
                                err = (Int16)DevErr.ERR_SUCCESS;
                            }
                        }
                        if (!io.isOffline)
                        {
                            err = (Int16)io.doDCONCmd(p, ref ret1, p.cmd, ref rec, ref RespTime);
                        }
                        // The BANG check runs only after a successful call. When the module is
                        // offline, it examines whatever SetCmd left in rec.
                        if (err == (Int16)DevErr.ERR_SUCCESS)
                        {
                            p.responseTime = RespTime;
                            p.rec = rec;
                            if (rec[0] != (char)DCON_C.BANG)
                            {
                                err = (Int16)DevErr.ERR_TIMEOUT;
                            }
                            else
                            {
                                err = (Int16)DevErr.ERR_SUCCESS;
                            }
                        }
                    }
                    break;
                case (int)IOUseProtocol.MODBUS_TCP_RTU:
                case (int)IOUseProtocol.MODBUS_TCP:
                case (int)IOUseProtocol.MODBUS_TCP2:
                    ushort startNode = 261;
                    ushort offsetNode = 0;
                    string tmp2 = string.Empty;
                    p.cmdType = CmdResType.CmdSetToDevice;
                    p.cmdName = "DI_ALARM_ENABLE_STATUS";
                    if (!ModbusTable.GetModbus(io, ref p, ref offsetNode, ref startNode))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        startNode = 261;
                    }
                    // The enable coil, default 261, is written false only for mode 0 and true for
                    // every other mode.
                    if (mode == 0x00)
                    {
                        err = ModFun.modWriteSingleCoil(io, ref p,
                           startNode, false);
                    }
                    else
                    {
                        err = ModFun.modWriteSingleCoil(io, ref p,
                           startNode, true);
                    }
                    // The mode coil is written only if the enable write succeeded. That write's
                    // own result is not assigned to err.
                    if (err == (Int16)DevErr.ERR_SUCCESS)
                    {
                        p.cmdType = CmdResType.CmdSetToDevice;
                        p.cmdName = "DI_ALARM_MODE";
                        // This lookup starts from the address used for the enable coil; a miss
                        // falls back to 262.
                        if (!ModbusTable.GetModbus(io, ref p, ref offsetNode, ref startNode))
                        {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");
                            startNode = 262;
                        }
                        // 'M' writes false and every other mode writes true, including mode 0, so
                        // disabling also leaves the mode coil set. ReadDIAlarmStatus then reads 1
                        // as Latch once alarms are enabled again.
                        if (mode == 'M')
                        {
                            ModFun.modWriteSingleCoil(io, ref p,
                               startNode, false);
                        }
                        else
                        {
                            ModFun.modWriteSingleCoil(io, ref p,
                               startNode, true);
                        }
                    }
                    break;
                default:
                    err = (Int16)DevErr.ERR_FUNCTION_NOT_SUPPORT;
                    break;
            }
            return err;
        }
        /// <summary>
        /// Sets the two PWM mode bytes, with g1 sent before g0. g0 0x03 and g1 0x0A with address 1
        /// give "$01PM0A03". On Modbus the register, default 492, receives 0x0A03, with g1 as the
        /// high byte.
        /// </summary>
        public static Int16 SetDOPWMMode(CIO io, ref CmdDebug p, byte g0, byte g1)
        {
            Int16 ret1 = 0;
            Int16 RespTime = 0;
            Int16 err = 0;
            p.cmdType = CmdResType.CmdSetToDevice;
            p.cmdName = "DO_PWM_MODE";
            switch (io.useProtocol)
            {
                case (int)IOUseProtocol.NONE:
                case (int)IOUseProtocol.DCON:
                    string cmd = string.Empty;
                    string rec = string.Empty;
                    string finalSelText = string.Empty;
                    string tmp1 = string.Empty;
                    if (io.module.moduleType == (int)SELLAVIAModuleType.DCON)
                    {
                        cmd = string.Format("${0:X2}PM{1:X2}{2:X2}", io.netAddress, g1, g0);
                        p.cmd = cmd;
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            int finalSel = -1;
                            finalSelText = string.Empty;
                            string Cmd = cmd.Substring(3);
                            // "$" has hex code "24", so the command is recorded as type "24" with
                            // body "PM0A03" under DO_PWM_MODE, the same key GetDOPWMMode replays.
                            string type = string.Format("{0:X2}", System.Convert.ToByte(cmd[0]));
                            string key = "DO_PWM_MODE";
                            io.SetCmd(ref finalSel, type, key, Cmd, ref rec);
                            if (finalSel < 0)
                            {
                                err = (Int16)DevErr.ERR_NO_CMD_DEFINE;
                            }
                            else
                            {
                                err = (Int16)DevErr.ERR_SUCCESS;
                            }
                        }
                        if (!io.isOffline)
                        {
                            err = (Int16)io.doDCONCmd(p, ref ret1, p.cmd, ref rec, ref RespTime);
                        }
                        if (err == (Int16)DevErr.ERR_SUCCESS)
                        {
                            p.responseTime = RespTime;
                            p.rec = rec;
                            if (rec[0] != (char)DCON_C.BANG)
                            {
                                err = (Int16)DevErr.ERR_TIMEOUT;
                            }
                            else
                            {
                                err = (Int16)DevErr.ERR_SUCCESS;
                            }
                        }
                    }
                    break;
                case (int)IOUseProtocol.MODBUS_TCP_RTU:
                case (int)IOUseProtocol.MODBUS_TCP:
                case (int)IOUseProtocol.MODBUS_TCP2:
                    ushort startNode = 492;
                    // Packs g1 into the high byte and g0 into the low byte, the split GetDOPWMMode
                    // reverses after modReadInt.
                    short buf2 = (short)((g1 << 8) | g0);
                    string tmp2 = string.Empty;
                    ushort startNode2 = 0;
                    if (!ModbusTable.GetModbus(io, ref p, ref startNode2, ref startNode))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        startNode = 492;
                    }
                    err = ModFun.modWriteInt(io, ref p,
                         startNode, buf2);
                    break;
                default:
                    err = (Int16)DevErr.ERR_FUNCTION_NOT_SUPPORT;
                    break;
            }
            return err;
        }
        /// <summary>
        /// Reads the two PWM mode bytes in the order SetDOPWMMode writes them. On DCON, g1 comes
        /// from the two hex digits at index 3 and g0 from index 5. On Modbus, g1 is the high byte
        /// and g0 the low byte of the register read at default 4 and 492.
        /// </summary>
        public static Int16 GetDOPWMMode(CIO io, ref CmdDebug p, ref byte g0, ref byte g1)
        {
            Int16 ret1 = 0;
            Int16 RespTime = 0;
            Int16 err = 0;
            int cd = -1;
            string tmp1 = string.Empty;
            string cmdList1 = string.Empty;
            string cmdName1 = string.Empty;
            p.cmdType = CmdResType.CmdGetFromDevice;
            p.cmdName = "DO_PWM_MODE";
            switch (io.useProtocol)
            {
                case (int)IOUseProtocol.NONE:
                case (int)IOUseProtocol.DCON:
                    string cmd = string.Empty;
                    string rec = string.Empty;
                    string finalSelText = string.Empty;
                    string tmp = string.Empty;
                    if (io.module.moduleType == (int)SELLAVIAModuleType.DCON)
                    {
                        cmd = string.Format("${0:X2}PM", io.netAddress);
                        p.cmd = cmd;
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            cd = -1;
                            cmdName1 = "";
                            cmdName1 = string.Format("DO_PWM_MODE");
                            cmdList1 = io.GetCmd(cmdName1, ref cd);
                            if (cmdList1 == string.Empty || cd < 0)
                            {
                                err = (Int16)DevErr.ERR_NO_CMD_DEFINE;
                            }
                            else
                            {
                                // Offline replay takes four data digits after the "24PM" prefix.
                                // An entry "24PM0A0321F" gives the lead character from "21", then
                                // the address, then "0A03".
                                char startChar = System.Convert.ToChar(System.Convert.ToByte(cmdList1.Substring(cmdList1.Length - 3, 2), 16));
                                string endStr = cmdList1.Substring(4, 4);
                                rec = string.Format("{0}{1:X2}{2}", startChar, io.netAddress, endStr);
                                err = (Int16)DevErr.ERR_SUCCESS;
                            }
                        }
                        if (!io.isOffline)
                        {
                            err = (Int16)io.doDCONCmd(p, ref ret1, p.cmd, ref rec, ref RespTime);
                        }
                        // g0 and g1 are assigned only when the call succeeded and the reply starts
                        // with BANG; otherwise the caller's values stay unchanged.
                        if (err == (Int16)DevErr.ERR_SUCCESS)
                        {
                            p.responseTime = RespTime;
                            p.rec = rec;
                            if (rec[0] != (char)DCON_C.BANG)
                            {
                                err = (Int16)DevErr.ERR_TIMEOUT;
                            }
                            else
                            {
                                g1 = (byte)System.Convert.ToByte(rec.Substring(3, 2), 16);
                                g0 = (byte)System.Convert.ToByte(rec.Substring(5, 2), 16);
                                if (io.hasOfflineCmdList && !io.module.remote8K)
                                {
                                    cd = -1;
                                    cmdName1 = "";
                                    cmdName1 = string.Format("DO_PWM_MODE");
                                    cmdList1 = io.GetCmd(cmdName1, ref cd);
                                    tmp = rec.Substring(3);
                                    // Stored as "24PM" + reply data + "21F", the layout the
                                    // offline replay above reads back.
                                    cmdList1 = "24PM" + tmp + "21F";
                                    io.UpdateCmd(ref cd, cmdName1, cmdList1);
                                    // The description lists g0 first, e.g. "03h, 0Ah" for g0 0x03
                                    // and g1 0x0A.
                                    tmp1 = g0.ToString("X2") + "h, " + g1.ToString("X2") + "h";
                                    io.UpdateDescr(ref io, cmdName1, tmp1);
                                }

                                err = (Int16)DevErr.ERR_SUCCESS;
                            }
                        }
                    }
                    break;
                case (int)IOUseProtocol.MODBUS_TCP_RTU:
                case (int)IOUseProtocol.MODBUS_TCP:
                case (int)IOUseProtocol.MODBUS_TCP2:
                    ushort startNode = 4;
                    ushort offsetNode = 492;
                    tmp1 = string.Empty;
                    if (!ModbusTable.GetModbus(io, ref p, ref startNode, ref offsetNode))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        startNode = 4;
                        offsetNode = 492;
                    }
                    ushort tmp2 = 0;
                    err = ModFun.modReadInt(io, ref p, startNode, offsetNode, ref tmp2);
                    if (err == (Int16)DevErr.ERR_SUCCESS)
                    {
                        // A register value of 0x0A03 splits into g1 0x0A and g0 0x03.
                        g1 = (byte)(tmp2 >> 8);
                        g0 = (byte)(tmp2 & (byte)0xff);
                        tmp1 = g0.ToString("X2") + "h, " + g1.ToString("X2") + "h";
                        io.UpdateDescr(ref io, p.cmdName, tmp1);
                        // On first update the bytes just read are written back through
                        // SetDOPWMMode with a "SET" CmdDebug flagged needUpdateSetCmd only for
                        // that call.
                        if (!io.hasFinishFirstUpdate)
                        {
                            OPCDx.ICPCOMWrap.CmdDebug cmd2 = new OPCDx.ICPCOMWrap.CmdDebug("SET");
                            cmd2.needUpdateSetCmd = true;
                            SetDOPWMMode(io, ref cmd2, g0, g1);
                            cmd2.needUpdateSetCmd = false;
                        }
                    }
                    break;
                default:
                    err = (Int16)DevErr.ERR_FUNCTION_NOT_SUPPORT;
                    break;
            }
            return err;

        }
        /// <summary>
        /// Sets the DI filter width in the units the getter labels "ms". The value goes out as a
        /// hex field on DCON and as a register write, default 497, on Modbus.
        /// </summary>
        public static Int16 SetDIFIlterTime(CIO io, ref CmdDebug p, UInt16 filterTime)
        {
            Int16 ret1 = 0;
            Int16 RespTime = 0;
            Int16 err = 0;
            p.cmdType = CmdResType.CmdSetToDevice;
            p.cmdName = "FILTER_WIDTH";
            // A value of 65535 becomes 65534 on both paths.
            if (filterTime >= 65535)
            {
                filterTime = 65534;
            }
            switch (io.useProtocol)
            {
                case (int)IOUseProtocol.NONE:
                case (int)IOUseProtocol.DCON:
                    string cmd = string.Empty;
                    string rec = string.Empty;
                    if (io.module.moduleType == (int)SELLAVIAModuleType.DCON)
                    {
                        // Module ID "608532" always gets four hex digits. Other modules use two
                        // digits up to 255 and four above: 100 gives "~01SF64" and 300 gives
                        // "~01SF012C".
                        if (io.module.ID == "608532")
                        {
                            cmd = string.Format("~{0:X2}SF{1:X4}", io.netAddress, filterTime);
                        }
                        else if (filterTime > 255)
                        {
                            cmd = string.Format("~{0:X2}SF{1:X4}", io.netAddress, filterTime);
                        }
                        else
                        {
                            cmd = string.Format("~{0:X2}SF{1:X2}", io.netAddress, filterTime);
                        }
                    }
                    p.cmd = cmd;
                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        int finalSel = -1;
                        string Cmd = cmd.Substring(3);
                        // "~" has hex code "7E", so the command is recorded as type "7E" with a
                        // body such as "SF64" under FILTER_WIDTH, matching the "7ESF" entries the
                        // getter writes.
                        string type = string.Format("{0:X2}", System.Convert.ToByte(cmd[0]));
                        string key = "FILTER_WIDTH";
                        io.SetCmd(ref finalSel, type, key, Cmd, ref rec);
                        if (finalSel < 0)
                        {
                            err = (Int16)DevErr.ERR_NO_CMD_DEFINE;
                        }
                        else
                        {
                            err = (Int16)DevErr.ERR_SUCCESS;
                        }
                    }
                    if (!io.isOffline)
                    {
                        err = (Int16)io.doDCONCmd(p, ref ret1, cmd, ref rec, ref RespTime);
                    }
                    // Success needs both a successful call and a BANG-led reply; anything else
                    // returns err unchanged.
                    if (err == (Int16)DevErr.ERR_SUCCESS && rec[0] == (char)DCON_C.BANG)
                    {
                        p.responseTime = RespTime;
                        p.rec = rec;
                        if (rec[0] != (char)DCON_C.BANG)
                        {
                            err = (Int16)DevErr.ERR_TIMEOUT;
                        }
                        else
                        {
                            err = (Int16)DevErr.ERR_SUCCESS;
                        }
                    }
                    break;
                case (int)IOUseProtocol.MODBUS_TCP_RTU:
                case (int)IOUseProtocol.MODBUS_TCP:
                case (int)IOUseProtocol.MODBUS_TCP2:
                    ushort startNode = 497;
                    ushort startNode2 = 0;
                    string tmp1 = string.Empty;
                    if (!ModbusTable.GetModbus(io, ref p, ref startNode2, ref startNode))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        startNode = 497;
                    }
                    // The value is written as a short to the same register, default 497, that
                    // GetDIFIlterTime reads with modReadInt.
                    err = ModFun.modWriteInt(io, ref p,
                         startNode, (short)filterTime);
                    break;
                default:
                    err = (Int16)DevErr.ERR_FUNCTION_NOT_SUPPORT;
                    break;
            }
            return err;

        }
        /// <summary>
        /// Reads the DI filter width into filterTime, accepting both two- and four-digit hex fields
        /// to match what SetDIFIlterTime sends.
        /// </summary>
        public static Int16 GetDIFIlterTime(CIO io, ref CmdDebug p, ref UInt16 filterTime)
        {
            Int16 ret1 = 0;
            Int16 RespTime = 0;
            Int16 err = 0;
            int cd = -1;
            string tmp1 = string.Empty;
            string cmdList1 = string.Empty;
            string cmdName1 = string.Empty;
            p.cmdType = CmdResType.CmdGetFromDevice;
            p.cmdName = "FILTER_WIDTH";
            switch (io.useProtocol)
            {
                case (int)IOUseProtocol.NONE:
                case (int)IOUseProtocol.DCON:
                    string cmd = string.Empty;
                    string rec = string.Empty;
                    if (io.module.moduleType == (int)SELLAVIAModuleType.DCON)
                    {
                        cmd = string.Format("~{0:X2}SF", io.netAddress);
                    }
                    p.cmd = cmd;
                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        cd = -1;
                        cmdName1 = "FILTER_WIDTH";
                        cmdList1 = io.GetCmd(cmdName1.ToString(), ref cd);
                        if (cmdList1 == string.Empty || cd < 0)
                        {
                            err = (Int16)DevErr.ERR_NO_CMD_DEFINE;
                        }
                        else
                        {
                            char startChar = System.Convert.ToChar(System.Convert.ToByte(cmdList1.Substring(cmdList1.Length - 3, 2), 16));
                            string endStr = string.Empty;
                            // Stored entries are "7ESF" + data + "21F". A length of 9 means two
                            // data digits, and any other length is read as four. Module "608532"
                            // always uses four.
                            if (io.module.ID == "608532")
                            {
                                endStr = cmdList1.Substring(4, 4);
                            }
                            else if (cmdList1.Length == 9)
                            {
                                endStr = cmdList1.Substring(4, 2);
                            }
                            else
                            {
                                endStr = cmdList1.Substring(4, 4);
                            }
                            rec = string.Format("{0}{1:X2}{2}", startChar, io.netAddress, endStr);
                            err = (Int16)DevErr.ERR_SUCCESS;
                        }
                    }
                    if (!io.isOffline)
                    {
                        err = (Int16)io.doDCONCmd(p, ref ret1, cmd, ref rec, ref RespTime);
                    }
                    if (err == (Int16)DevErr.ERR_SUCCESS && rec[0] == (char)DCON_C.BANG)
                    {
                        p.responseTime = RespTime;
                        p.rec = rec;
                        // The reply width picks the field. More than five characters means four
                        // hex digits: a body of "01" then "012C" gives 300. Exactly five means two
                        // digits: "0164" gives 100.
                        if (io.module.ID == "608532")
                        {
                            filterTime = System.Convert.ToUInt16(rec.Substring(3, 4), 16);
                        }
                        else if (rec.Length > 5)
                        {
                            filterTime = System.Convert.ToUInt16(rec.Substring(3, 4), 16);
                        }
                        else
                        {
                            filterTime = System.Convert.ToUInt16(rec.Substring(3, 2), 16);
                        }

                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            cd = -1;
                            cmdName1 = "FILTER_WIDTH";
                            cmdList1 = io.GetCmd(cmdName1.ToString(), ref cd);
                            // The rebuilt entry keeps the reply's data width, so the length test
                            // in the offline replay picks the same number of digits next time.
                            string tmp = rec.Substring(3);
                            cmdList1 = "7ESF" + tmp + "21F";
                            io.UpdateCmd(ref cd, cmdName1, cmdList1);
                            // The description is the decimal value with an "ms" suffix, e.g.
                            // "100ms".
                            tmp1 = filterTime.ToString() + "ms";
                            io.UpdateDescr(ref io, cmdName1, tmp1);

                        }

                        if (rec[0] != (char)DCON_C.BANG)
                        {
                            err = (Int16)DevErr.ERR_TIMEOUT;
                        }
                        else
                        {
                            err = (Int16)DevErr.ERR_SUCCESS;
                        }
                    }
                    break;
                case (int)IOUseProtocol.MODBUS_TCP_RTU:
                case (int)IOUseProtocol.MODBUS_TCP:
                case (int)IOUseProtocol.MODBUS_TCP2:
                    // Default read position 3 and 497; 497 is the register SetDIFIlterTime writes.
                    // A lookup miss restores both.
                    ushort startNode = 3;
                    ushort offsetNode = 497;
                    tmp1 = string.Empty;
                    if (!ModbusTable.GetModbus(io, ref p, ref startNode, ref offsetNode))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        startNode = 3;
                        offsetNode = 497;
                    }

                    ushort fwidth = 0;
                    err = ModFun.modReadInt(io, ref p, startNode, offsetNode, ref fwidth);
                    if (err == (Int16)DevErr.ERR_SUCCESS)
                    {
                        // filterTime is assigned only on a successful read; on failure the
                        // caller's value is left as it was.
                        filterTime = fwidth;
                        tmp1 = filterTime.ToString() + "ms";
                        io.UpdateDescr(ref io, p.cmdName, tmp1);
                        // On first update the width just read is written back through
                        // SetDIFIlterTime, where 65535 would be clamped to 65534. The call uses a
                        // "SET" CmdDebug whose needUpdateSetCmd flag is raised only around it.
                        if (!io.hasFinishFirstUpdate)
                        {
                            OPCDx.ICPCOMWrap.CmdDebug cmd2 = new OPCDx.ICPCOMWrap.CmdDebug("SET");
                            cmd2.needUpdateSetCmd = true;
                            SetDIFIlterTime(io, ref cmd2, filterTime);
                            cmd2.needUpdateSetCmd = false;
                        }
                    }
                    break;
                default:
                    err = (Int16)DevErr.ERR_FUNCTION_NOT_SUPPORT;
                    break;
            }
            return err;
        }

    }
}
