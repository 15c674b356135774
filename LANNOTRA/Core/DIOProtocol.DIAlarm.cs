// DIOProtocol: the DI alarm members (alarm mode, per-channel DI alarm and short-circuit alarm
// settings, alarm status, latch clear) that DIAlarmCtrl uses. Built from their copies in
// DIOProtocol.9.2.cs (016) and DIOProtocol.6.cs (070), left out of the build, with their command
// types, protocol cases and error codes written as the library names them.
using System;
using System.Threading;
using System.Collections.Generic;
using System.Text;

namespace LANNOTRA
{
    public static partial class DIOProtocol
    {

        /// <summary>
        /// 设置DI报警模式：禁用，瞬时，锁存
        /// 为0时禁用，'M'瞬时，其他为锁存
        /// </summary>
        /// <param name="io">IO操作设备</param>
        /// <param name="mode">模式为0禁用,'M'瞬时,'L'锁存</param>
        /// <returns>0，成功</returns>
        public static short SetDIAlarmMode(CIO io, ref CmdDebug p, byte mode)
        {
            short sRet = 0;
            short send = 0;
            short ret = 0;
            p.cmdType = (short)Var.CmdType.SET;
            // A useProtocol of -1 takes the same DCON text path as Var.Protocol.DCON. Modbus
            // ASCII, RTU and TCP all use coil writes.
            switch (io.useProtocol)
            {
                case (int)Var.Protocol.DCON:
                case -1:
                    {
                        string strSend = string.Empty;
                        string strRec = string.Empty;
                        string setAlarmCmd = string.Empty;
                        string setAlarmStatusCmd = string.Empty;
                        if (io.module.moduleType == (short)Var.ModuleType.XN)
                        {
                            // For example, a module at netAddress 1 gets "@01DA" for mode 0,
                            // "@01EAM" for 'M' and "@01EAL" for 'L' or any other nonzero byte.
                            if (mode == 0)
                                strSend = string.Format("@{0:X2}DA", io.netAddress);
                            else
                            {
                                if (mode == 0x4D) // 'M'瞬时
                                    strSend = string.Format("@{0:X2}EAM", io.netAddress);
                                else
                                    strSend = string.Format("@{0:X2}EAL", io.netAddress);
                            }
                            p.cmd = strSend;

                            // With an offline command list, the text after "@AA" is stored under
                            // SET_ALARM_STATUS, headed by the hex code of '@' ("40"). If no list
                            // entry is found (CmdID below 0), the result is 15.
                            if (io.hasOfflineCmdList && !io.module.remote8K)
                            {
                                int CmdID = -1;
                                string srctmp = string.Empty;
                                srctmp = strSend.Substring(3);
                                io.SetCmd(ref CmdID,
                                    string.Format("{0:X2}", Convert.ToByte(strSend[0])),
                                    "SET_ALARM_STATUS", srctmp, ref strRec);
                                if (CmdID < 0)
                                    ret = 15;
                                else
                                    ret = (short)Var.ErrorCode.Success;
                            }

                            // When the module is online, the device call's result replaces any
                            // code set from the offline list.
                            if (io.isOffline == false)
                            {
                                ret = io.doDCONCmd(p, ref sRet, p.cmd, ref strRec, ref send);
                            }
                            if (ret == (short)Var.ErrorCode.Success)
                            {
                                p.responseTime = send;
                                p.rec = strRec;
                                // Only a reply that begins with '!' counts as accepted. Any other
                                // reply turns a successful call into 12.
                                if (strRec[0] != '!')
                                {
                                    ret = 12;
                                }
                            }
                        }
                        break;
                    }

                case (int)Var.Protocol.ASCII:
                case (int)Var.Protocol.RTU:
                case (int)Var.Protocol.TCP:
                    {
                        // Modbus uses two coils: an enable coil (default 0x0105) and a mode coil
                        // (default 0x0106). Each address falls back to its default when GetModbus
                        // reports the name as unsupported.
                        ushort addr = 0x0105;
                        ushort regBase = 0x0000;
                        byte[] set = new byte[1];
                        p.cmdType = (short)Var.CmdType.SET;
                        p.cmdName = "DI_ALARM_ENABLE_STATUS";
                        string strOut = string.Empty;
                        if (!ModbusTable.GetModbus(io, p, ref regBase, ref addr))
                        {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");
                            addr = 0x0105;
                        }
                        // Only mode 0 clears the enable coil. Every other mode byte sets it.
                        if (mode == 0)
                            ret = ModFun.modWriteSingleCoil(io, ref p, addr, false);
                        else
                            ret = ModFun.modWriteSingleCoil(io, ref p, addr, true);

                        // The mode coil is written only after the enable write succeeds. 'M'
                        // writes false and every other mode, 0 included, writes true. The returned
                        // code comes from the enable write.
                        if (ret == (short)Var.ErrorCode.Success)
                        {
                            p.cmdType = (short)Var.CmdType.SET;
                            p.cmdName = "DI_ALARM_MODE";
                            if (!ModbusTable.GetModbus(io, p, ref regBase, ref addr))
                            {
                                Document.TLog(io.module.ID, p.cmdName + " not supported");
                                addr = 0x0106;
                            }
                            short tmpret = 0;
                            if (mode == 0x4D) // 'M'瞬时
                                tmpret = ModFun.modWriteSingleCoil(io, ref p, addr, false);
                            else
                                tmpret = ModFun.modWriteSingleCoil(io, ref p, addr, true);

                        }
                        break;
                    }
                default:
                    {
                        ret = (short)Var.ErrorCode.NotSupport;
                        break;
                    }
            }
            return ret;
        }

        /// <summary>
        /// 获取DI每个通道的报警状态
        /// </summary>
        /// <param name="io">IO操作设备</param>
        /// <param name="val">查询后的状态值</param>
        /// <param name="bitArr">一个字节数组</param>
        /// <returns>0，成功</returns>
        public static short GetDIChAlarmConig(CIO io, ref CmdDebug p, ref uint val, byte[] bitArr)
        {
            short sRet = 0;
            short send = 0;
            short ret = 0;
            int CmdID = -1;
            string strname = string.Empty;
            string strdescr = string.Empty;
            string strcmd = string.Empty;

            p.cmdType = (short)Var.CmdType.GET;
            p.cmdName = "DI_CHANNELS_ALARM_CONFIG";
            switch (io.useProtocol)
            {
                case (int)Var.Protocol.DCON:
                case -1:
                    {
                        string strSend = string.Empty;
                        string strRec = string.Empty;
                        // Only an XN module gets the "@AAAD" query. For example, netAddress 1
                        // gives "@01AD".
                        if (io.module.moduleType == (short)Var.ModuleType.XN)
                        {
                            strSend = string.Format("@{0:X2}AD", io.netAddress);
                        }

                        p.cmd = strSend;

                        CmdID = -1;
                        // Offline, a reply is rebuilt from the stored DI_CHALARM command. For
                        // example, "40ADFF21F" gives the prefix '!' (from hex "21"), the tail "FF"
                        // and, at netAddress 1, the reply "!01FF".
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            strname = "DI_CHALARM";
                            strcmd = io.GetCmd(strname, ref CmdID);
                            if ((strcmd == string.Empty) || (CmdID < 0))
                                ret = 15;
                            else
                            {
                                string prefix = Convert.ToChar(Convert.ToByte(
                                    strcmd.Substring(strcmd.Length - 3, 2), 0x10)).ToString();
                                string tail = strcmd.Substring(4, 2);
                                strRec = string.Format("{0}{1:X2}{2}", prefix, io.netAddress, tail);
                                ret = (short)Var.ErrorCode.Success;
                            }
                        }
                        // When the module is online, the live reply and result replace the rebuilt
                        // ones.
                        if (!io.isOffline)
                        {
                            ret = io.doDCONCmd(p, ref sRet, strSend, ref strRec, ref send);
                        }
                        // The two hex characters after "!AA" give val. For example, "!01FF" yields
                        // 0xFF. val and diCh are then passed to Protocol.toBinary to fill bitArr.
                        if (ret == (short)Var.ErrorCode.Success && strRec.Length > 0 && strRec[0] == '!')
                        {
                            p.responseTime = send;
                            p.rec = strRec;
                            val = Convert.ToUInt32(strRec.Substring(3, 2), 0x10);
                            Protocol.toBinary(val, io.module.diCh, bitArr);

                            // The stored command is rewritten as "40AD" + the reply after "!AA" +
                            // "21F". This keeps the form that the offline branch above slices, so
                            // "!010F" is stored as "40AD0F21F".
                            if (io.hasOfflineCmdList && !io.module.remote8K)
                            {
                                CmdID = -1;
                                strname = "DI_CHALARM";
                                strcmd = io.GetCmd(strname, ref CmdID);
                                string postfix = strRec.Substring(3);
                                strcmd = "40AD" + postfix + "21F";
                                string ustr = io.UpdateCmd(ref CmdID, strname, strcmd);
                                strdescr = val.ToString("X2") + "h";
                                io.UpdateDescr(ref io, strname, strdescr);
                            }
                            ret = (short)Var.ErrorCode.Success;
                        }
                        else if ((strRec.Length > 0 && strRec[0] != '!')
                            || (strRec.Length == 0 && ret == (short)Var.ErrorCode.Success))
                        {
                            ret = 12;
                        }
                        break;
                    }

                case (int)Var.Protocol.ASCII:
                case (int)Var.Protocol.RTU:
                case (int)Var.Protocol.TCP:
                    {
                        // The defaults are regBase 0x0002 and addr 0x0220, and both are restored
                        // when GetModbus rejects the name. Only the first byte read is kept in
                        // val.
                        ushort regBase = 0x0002;
                        ushort addr = 0x0220;
                        byte[] get = new byte[1];
                        string strOut = string.Empty;
                        if (!ModbusTable.GetModbus(io, p, ref regBase, ref addr))
                        {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");
                            regBase = 0x0002;
                            addr = 0x0220;
                        }
                        ret = ModFun.modReadCoils(io, ref p, regBase, addr, io.module.diCh, 1, get);
                        if (ret == (short)Var.ErrorCode.Success)
                        {
                            val = (uint)get[0];
                            Protocol.toBinary(val, io.module.diCh, bitArr);
                            ret = (short)Var.ErrorCode.Success;
                            strdescr = val.ToString("X2") + "h";
                            io.UpdateDescr(ref io, p.cmdName, strdescr);

                            // Until the first update finishes, the value just read is replayed
                            // through SetDIChAlarmConig with needUpdateSetCmd set. This lets the
                            // set side hold the same configuration.
                            if (io.hasFinishFirstUpdate == false)
                            {
                                CmdDebug cdbg = new CmdDebug("SET");
                                cdbg.needUpdateSetCmd = true;
                                SetDIChAlarmConig(io, ref cdbg, (short)val);
                                cdbg.needUpdateSetCmd = false;
                            }
                        }
                        
                        break;
                    }
                default:
                    {
                        ret = (short)Var.ErrorCode.NotSupport;
                        break;
                    }
            }
            return ret;
        }

        /// <summary>
        /// 获取DI每个通道的长短路报警
        /// </summary>
        /// <param name="io">IO操作设备</param>
        /// <param name="alarmStatus">DI报警状态</param>
        /// <param name="shortCircuitAlarm">DI短路报警</param>
        /// <param name="diAlarm">DI报警</param>
        /// <param name="shortBitArr">长路报警状态字节数组</param>
        /// <param name="diBitArr">报警状态字节数组</param>
        public static short ReadDIAlarmStatus(CIO io, ref CmdDebug p,
            ref short alarmStatus, ref uint shortCircuitAlarm, ref uint diAlarm, byte[] shortBitArr, byte[] diBitArr)
        {
            short sRet = 0;
            short send = 0;
            short ret = 0;
            int CmdID = -1;
            string strname = string.Empty;
            string strdescr = string.Empty;
            string strcmd = string.Empty;

            // The array is indexed by alarmStatus: 0 Disable, 1 Momentary, 2 Latch.
            string[] strStatus = {"Disable","Momentary","Latch"};
            p.cmdType = (short)Var.CmdType.READ;
            p.cmdName = "DI_ALARM_STATUS";
            switch (io.useProtocol)
            {
                case (int)Var.Protocol.DCON:
                case -1:
                    {
                        string strSend = string.Empty;
                        string strRec = string.Empty;
                        if (io.module.moduleType == (short)Var.ModuleType.XN)
                        {
                            strSend = string.Format("@{0:X2}DI", io.netAddress);
                        }
                        p.cmd = strSend;

                        // Offline, a reply is faked from the stored SET_ALARM_STATUS command. A
                        // 'D' at index 2 ("40DA21F") gives "!0100000", a command containing 'M'
                        // gives "!0110000", and one containing 'L' gives "!0120000". The 'D' test
                        // comes first, and a command matching none of them leaves strRec empty.
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            CmdID = -1;
                            strname = "SET_ALARM_STATUS";
                            strcmd = io.GetCmd(strname, ref CmdID);
                            if ((strcmd == string.Empty) || (CmdID < 0))
                                ret = 15;
                            else
                            {
                                string prefix = Convert.ToChar(Convert.ToByte(
                                    strcmd.Substring(strcmd.Length - 3, 2), 0x10)).ToString();

                                if (strcmd.Substring(2, 1) == "D")
                                    strRec = "!0100000";
                                else if (strcmd.IndexOf("M") >= 0)
                                    strRec = "!0110000";
                                else if (strcmd.IndexOf("L") >= 0)
                                    strRec = "!0120000";

                                ret = (short)Var.ErrorCode.Success;
                            }
                        }
                        if (!io.isOffline)
                        {
                            ret = io.doDCONCmd(p, ref sRet, strSend, ref strRec, ref send);
                        }
                        if (ret == (short)Var.ErrorCode.Success && strRec.Length > 0 && strRec[0] == '!')
                        {
                            p.responseTime = send;
                            p.rec = strRec;

                            // The mode is the single character at index 3, so "!0120000" gives 2
                            // (Latch).
                            alarmStatus = Convert.ToInt16(strRec.Substring(3, 1));
                            // The two alarm fields are parsed as hex, with two
                            // characters each at index 4 and index 6. Example: "!0110000" gives 0
                            // and 0.
                            shortCircuitAlarm = Convert.ToUInt32(strRec.Substring(4, 2), 0x10);
                            diAlarm = Convert.ToUInt32(strRec.Substring(6, 2), 0x10);
                            Protocol.toBinary(shortCircuitAlarm, io.module.diCh, shortBitArr);
                            Protocol.toBinary(diAlarm, io.module.diCh, diBitArr);

                            // The stored command is rewritten from the mode just read: 0 gives
                            // "40DA21F", 1 gives "40EAM21F" and anything else gives "40EAL21F".
                            // These are the same texts the offline branch above tests for 'D', 'M'
                            // and 'L'.
                            if (io.hasOfflineCmdList && !io.module.remote8K)
                            {
                                CmdID = -1;
                                strname = string.Empty;
                                strname = "SET_ALARM_STATUS";
                                strcmd = io.GetCmd(strname, ref CmdID);
                                if (alarmStatus == 0)
                                    strcmd = "40DA21F";
                                else if (alarmStatus == 1)
                                    strcmd = "40EAM21F";
                                else
                                    strcmd = "40EAL21F";

                                string ustr = io.UpdateCmd(ref CmdID, strname, strcmd);

                                strdescr = strStatus[alarmStatus];
                                io.UpdateDescr(ref io, strname, strdescr);
                                ret = (short)Var.ErrorCode.Success;
                            }
                            ret = (short)Var.ErrorCode.Success;
                        }
                        else if ((strRec.Length > 0 && strRec[0] != '!')
                            || (strRec.Length == 0 && ret == (short)Var.ErrorCode.Success))
                        {
                            ret = 12;
                        }
                        break;
                    }

                case (int)Var.Protocol.ASCII:
                case (int)Var.Protocol.RTU:
                case (int)Var.Protocol.TCP:
                    {
                        // Modbus reads the enable coil (default 0x0105) and, if it is set, the
                        // mode coil (default 0x0106). alarmStatus is 0 when disabled, otherwise
                        // the mode bit plus 1.
                        ushort regBase = 0x0001, addr = 0x0105;
                        byte[] get = new byte[1];
                        short alarmMode = 0;
                        p.cmdType = (short)Var.CmdType.READ;
                        p.cmdName = "DI_ALARM_ENABLE_STATUS";
                        string strOut = string.Empty;
                        if (!ModbusTable.GetModbus(io, p, ref regBase, ref addr))
                        {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");
                            regBase = 0x0001;
                            addr = 0x0105;
                        }
                        ret = ModFun.modReadCoils(io, ref p, regBase, addr, 1, 1, get);
                        if (ret == (short)Var.ErrorCode.Success)
                        {
                            p.cmdType = (short)Var.CmdType.READ;
                            p.cmdName = "DI_ALARM_MODE";
                            alarmMode = get[0];
                            if (alarmMode == 0)
                                alarmStatus = 0;
                            else
                            {
                                short tmpret = -1;
                                if (!ModbusTable.GetModbus(io, p, ref regBase, ref addr))
                                {
                                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                                    regBase = 0x0001;
                                    addr = 0x0106;
                                }
                                tmpret = ModFun.modReadCoils(io, ref p, regBase, addr, 1, 1, get);
                                // SetDIAlarmMode writes false for momentary and true for latch. So
                                // a mode coil of 0 gives 1 (Momentary) and 1 gives 2 (Latch).
                                alarmStatus = (short)(get[0] + 1);
                            }
                            strdescr = strStatus[alarmStatus];
                            io.UpdateDescr(ref io, p.cmdName, strdescr);

                            ret = (short)Var.ErrorCode.Success;
                        }
                        // The short-circuit and DI alarm reads run even when the enable read
                        // failed. Each read overwrites ret, so the returned code is that of the
                        // final DI_ALARM read.
                        p.cmdType = (short)Var.CmdType.READ;
                        p.cmdName = "DI_SHORT_CIRCUIT_ALARM";
                        // GetModbus receives the regBase and addr left by the previous step. If it
                        // rejects the name, they are reset to 0x0001 and 0x0248.
                        if (!ModbusTable.GetModbus(io, p, ref regBase, ref addr))
                        {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");
                            regBase = 0x0001;
                            addr = 0x0248;
                        }
                        ret = ModFun.modReadCoils(io, ref p, regBase, addr, 3, 1, get);
                        if (ret == (short)Var.ErrorCode.Success)
                        {
                            shortCircuitAlarm = (uint)get[0];
                            Protocol.toBinary(shortCircuitAlarm, io.module.diCh, shortBitArr);
                            ret = (short)Var.ErrorCode.Success;
                        }

                        p.cmdType = (short)Var.CmdType.READ;
                        p.cmdName = "DI_ALARM";
                        if (!ModbusTable.GetModbus(io, p, ref regBase, ref addr))
                        {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");
                            addr = 0x0240;
                            regBase = 0x0001;
                        }
                        // The DI alarm bits fall back to address 0x0240. Only the first byte is
                        // kept in diAlarm.
                        ret = ModFun.modReadCoils(io, ref p, regBase, addr, 3, 1, get);
                        if (ret == (short)Var.ErrorCode.Success)
                        {
                            diAlarm = (uint)get[0];
                            Protocol.toBinary(diAlarm, io.module.diCh, diBitArr);
                            ret = (short)Var.ErrorCode.Success;
                        }
                        break;
                    }
                default:
                    {
                        ret = (short)Var.ErrorCode.NotSupport;
                        break;
                    }
            }
            return ret;
        }

        /// <summary>
        /// 设置DI每个通道的报警状态
        /// </summary>
        /// <param name="io">IO操作设备</param>
        /// <param name="status">设置的状态值</param>
        /// <returns>0，成功</returns>
        public static short SetDIChAlarmConig(CIO io, ref CmdDebug p, short status)
        {
            short sRet = 0;
            short send = 0;
            short ret = 0;
            p.cmdType = (short)Var.CmdType.SET;
            p.cmdName = "DI_CHANNELS_ALARM_CONFIG";
            switch (io.useProtocol)
            {
                case (int)Var.Protocol.DCON:
                case -1:
                    {
                        string strSend = string.Empty;
                        string strRec = string.Empty;
                        if (io.module.moduleType == (short)Var.ModuleType.XN)
                        {
                            // status is sent as two hex digits. For example, netAddress 1 with
                            // status 0x0F gives "@01AD0F".
                            strSend = string.Format("@{0:X2}AD{1:X2}", io.netAddress, status);
                        }
                        p.cmd = strSend;
                        // With an offline command list, the text after "@AA" is stored under
                        // DI_CHALARM with the '@' code "40" as its head. If no entry is found, the
                        // result is 15.
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            int CmdID = -1;
                            string srctmp = strSend.Substring(3);
                            string hexnum = string.Format("{0:X2}", Convert.ToByte(strSend[0]));
                            string dsthead = "DI_CHALARM";
                            io.SetCmd(ref CmdID, hexnum, dsthead, srctmp, ref strRec);
                            if (CmdID < 0)
                                ret = 15;
                            else
                                ret = (short)Var.ErrorCode.Success;
                        }
                        if (io.isOffline == false)
                        {
                            ret = io.doDCONCmd(p, ref sRet, strSend, ref strRec, ref send);
                        }
                        // The reply rule matches the get: '!' is accepted, any other reply or an
                        // empty successful one gives 12.
                        if (ret == (short)Var.ErrorCode.Success && strRec.Length > 0 && strRec[0] == '!')
                        {
                            p.responseTime = send;
                            p.rec = strRec;
                        }
                        else if ((strRec.Length > 0 && strRec[0] != '!')
                            || (strRec.Length == 0 && ret == (short)Var.ErrorCode.Success))
                        {
                            ret = 12;
                        }
                        break;
                    }

                case (int)Var.Protocol.ASCII:
                case (int)Var.Protocol.RTU:
                case (int)Var.Protocol.TCP:
                    {

                        // The low byte of status is written to the coils at 0x0220. For example,
                        // status 0x0F sets the lowest four coil bits.
                        ushort addr = 0x0220;
                        byte[] set = new byte[1];
                        set[0] = (byte)status;
                        ushort regBase = 0x0000;
                        string strOut = string.Empty;
                        if (!ModbusTable.GetModbus(io, p, ref regBase, ref addr))
                        {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");
                            addr = 0x0220;
                        }
                        ret = ModFun.modWriteCoils(io, ref p, addr, 0x0003, 1, set);
                        break;
                    }
                default:
                    {
                        ret = (short)Var.ErrorCode.NotSupport;
                        break;
                    }
            }
            return ret;
        }

        /// <summary>
        /// 清除DI报警锁存
        /// </summary>
        /// <param name="io">IO设备</param>
        /// <param name="p">命令回显</param>
        public static short ClearDIAlarmLatch(CIO io, ref CmdDebug p)
        {
            short sRet = 0;
            short send = 0;
            short ret = 0;

            p.cmdType = (short)Var.CmdType.CLEAR;
            p.cmdName = "DI_ALARM_LATCH";
            switch (io.useProtocol)
            {
                case (int)Var.Protocol.DCON:
                case -1:
                    {
                        string strSend = string.Empty;
                        string strRec = string.Empty;
                        if (io.module.moduleType == (short)Var.ModuleType.XN)
                        {
                            strSend = string.Format("@{0:X2}CA", io.netAddress);
                        }
                        p.cmd = strSend;
                        // Offline, the device is not contacted. The call reports success with a
                        // fixed "!01", which is not copied into p.rec.
                        if (io.isOffline)
                        {
                            ret = 0;
                            strRec = "!01";
                        }
                        else
                        {
                            ret = io.doDCONCmd(p, ref sRet, strSend, ref strRec, ref send);
                            if (ret == (short)Var.ErrorCode.Success)
                            {
                                p.responseTime = send;
                                p.rec = strRec;
                                if (strRec[0] != '!')
                                {
                                    ret = 12;
                                }
                            }
                        }
                        break;
                    }

                case (int)Var.Protocol.ASCII:
                case (int)Var.Protocol.RTU:
                case (int)Var.Protocol.TCP:
                    {
                        // Writing true to the coil at 0x0119 (the default when GetModbus rejects
                        // the name) clears the latch over Modbus.
                        ushort addr = 0x0119;
                        byte[] set = new byte[1];
                        ushort regBase = 0x0000;
                        string strOut = string.Empty;
                        if (!ModbusTable.GetModbus(io, p, ref regBase, ref addr))
                        {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");
                            addr = 0x0119;
                        }
                        ret = ModFun.modWriteSingleCoil(io, ref p, addr, true);
                        break;
                    }
                default:
                    {
                        ret = (short)Var.ErrorCode.NotSupport;
                        break;
                    }
            }
            return ret;
        }

    
        public static Int16 GetDIChShortCircuitAlarmConig(CIO io, ref CmdDebug p, ref UInt32 val, byte[] bitArr)
        {
            Int16 ret = 0, Tout = 0, Delay = 0;
            p.cmdType = CmdDebug.CT_GET;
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
                    // The query is built only when moduleType equals -1.
                    if (io.module.moduleType == (short)-1)
                    {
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
                            // For example, the stored "40AS0F21F" gives the prefix '!' (hex "21")
                            // and the size "0F", which at netAddress 1 rebuild "!010F".
                            string pfix = Convert.ToChar(Convert.ToByte(cmdStr.Substring(cmdStr.Length - 3, 2), 16)).ToString();
                            string size = cmdStr.Substring(4, 2);
                            rec = (string.Format("{0}{1:X2}{2}", (object)pfix, (object)io.netAddress, (object)size));
                            ret = (short)0;
                        }
                    }
                    // Only an online module is asked. Offline, the reply built from the list is
                    // parsed.
                    if (!io.isOffline)
                    {
                        ret = io.doDCONCmd(p, ref Tout, cmd, ref rec, ref Delay);
                    }
                    // 33 is the character code of '!'. val comes from the two hex digits after
                    // "!AA".
                    if (ret == 0 && rec.Length > 0 && (int)rec[0] == 33)
                    {
                        p.responseTime = Delay;
                        p.rec = rec;
                        val = Convert.ToUInt32(rec.Substring(3, 2), 16);
                        Protocol.toBinary(val, io.module.diCh, bitArr);
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            cmdIDX = -1;
                            comd = "DI_CHSHORTALARM";
                            cmdStr = io.GetCmd(comd, ref cmdIDX);
                            string shortCmd = rec.Substring(3);
                            // For example, the reply "!010F" is stored back as "40AS0F21F", so a
                            // later offline read rebuilds the same reply.
                            cmdStr = (string.Format("{0}{1}{2}", "40AS", (object)shortCmd, "21F"));
                            string out4 = io.UpdateCmd(ref cmdIDX, comd, cmdStr); 
                        }
                        descr = String.Concat(val.ToString("X2"), "h");
                        io.UpdateDescr(ref io, comd, descr);
                        if ((int)rec[0] != 33)
                            ret = (short)12;
                    }                   
                    else if (ret == 0)
                        ret = (short)12;
                    break;
                case ((short)1):
                case ((short)2):
                case ((short)3):
                    // The defaults are function code 2 and offset 552.
                    UInt16 funCode = 2;
                    UInt16 offset = 552;
                    byte[] SrcIO = new byte[1];
                    string rsp = string.Empty;//response
                    // When GetModbus fails, the defaults are not restored here, so any values
                    // it changed through ref are used.
                    if (!ModbusTable.GetModbus(io, ref p, ref funCode, ref offset))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                    }
                    // Only the first byte read is kept in val.
                    ret = ModFun.modReadCoils(io, ref p, funCode, offset, io.module.diCh, 1, SrcIO);
                    if (ret == 0)
                    {
                        val = (uint)SrcIO[0];
                        Protocol.toBinary(val, io.module.diCh, bitArr);
                        ret = 0;
                        descr = String.Concat(val.ToString("X2"), "h");
                        io.UpdateDescr(ref io, p.cmdName, descr);
                    }
                    break;
                default:
                    // 13 marks a protocol value outside -1 to 3.
                    ret = (short)13;//No supported communication protocol
                    break;
            }
            return ret;
        }

        public static Int16 SetDIChShortCircuitAlarmConig(CIO io, ref CmdDebug p, Int16 status)
        {
            Int16 S = 0, Delay = 0, ret = 0;
            p.cmdType = CmdDebug.CT_SET;
            p.cmdName = ("DI_SHORT_CIRCUIT_ALARM_CONFIG");
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    string cmd = "", rec = "";
                    if (io.module.moduleType == (short)Var.ModuleType.XN)
                    {
                        // For example, netAddress 1 with status 0x05 gives "@01AS05". The command
                        // stays empty for modules that are not XN.
                        cmd = string.Format("@{0:X2}AS{1:X2}", (object)io.netAddress, (object)status);
                    }
                    p.cmd = cmd; 
                    // The text after "@AA" is stored under DI_CHSHORTALARM with the '@' code "40".
                    // If no entry is found, the result is 15.
                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        int lastCmd = -1;
                        string shortCmd = string.Empty;
                        shortCmd = cmd.Substring(3);
                        string Command = "DI_CHSHORTALARM";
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
                    // A successful call with a '!' reply copies the response time and reply into
                    // p. Any other outcome keeps the code from the call.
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
                    byte[] SrcIO = new byte[1]; SrcIO[0] = (byte)status;
                    UInt16 fg = 0;
                    string descr = string.Empty;
                    // fg only collects the function code from GetModbus. The write below passes
                    // diCh as its count.
                    if (!ModbusTable.GetModbus(io, ref p, ref fg, ref offset))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        offset = 552;
                    }
                    // The low byte of status is written starting at offset, which defaults to 552
                    // when GetModbus rejects the name.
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
