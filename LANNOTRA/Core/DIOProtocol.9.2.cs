/*
 * Reads and writes a digital I/O module's settings: the per-channel alarm and short-circuit alarm
 * enables, the alarm mode, the alarm and short-circuit status, the alarm latch, the DO PWM mode
 * and the DI filter time. Every method switches on io.useProtocol, building a DCON ASCII command
 * for the two DCON variants and calling ModFun coil or register helpers for the three Modbus
 * variants. Any other protocol returns Error_Connect_Type. On DCON, getters with an offline
 * command list first build a reply from the stored command, an online module's real reply then
 * replaces it, and a good reply is written back to the stored list. The matching setters store the
 * new command in that list through io.SetCmd. On Modbus, several getters pass the value they read
 * to the matching setter until io.hasFinishFirstUpdate is set.
 */
using System;
using System.IO.Ports;

namespace LANNOTRA
{
    public static partial class DIOProtocol
    {
        /// <summary>
        /// 获取DI每个通道的短路报警状态
        /// </summary>
        /// <param name="io">IO操作设备</param>
        /// <param name="val">查询后的状态值</param>
        /// <param name="bitArr">一个字节数组</param>
        /// <returns>0，成功</returns>
        public static short GetDIChShortCircuitAlarmConig(CIO io, ref CmdDebug p, ref uint val, byte[] bitArr)
        {
            // sRet and send are only output slots for doDCONCmd; send is later copied into
            // p.responseTime as the reply time, and sRet is not read here.
            short sRet = 0;
            short send = 0;
            short ret = 0;
            // The command type and name are set on p before the switch, so they are in place when
            // ModbusTable.GetModbus receives p and when doDCONCmd logs the exchange.
            p.cmdType = (int)ValueManager.CmdDebugType.DEBUG_CMD_TYPE_READ;

            int CmdID = -1;
            string strname = string.Empty;
            string strdescr = string.Empty;
            string strcmd = string.Empty;

            p.cmdName = "DI_SHORT_CIRCUIT_ALARM_CONFIG";
            switch (io.useProtocol)
            {
                case (int)ValueManager.enumModuleUseProtocol.DCON_PROTOCOL:
                case (int)ValueManager.enumModuleUseProtocol.DCON_NFE_PROTOCOL:
                    {
                        string strSend = string.Empty;
                        string strRec = string.Empty;
                        // A command is built only for MODULE_DIO modules. For any other module
                        // type strSend stays empty, so p.cmd is empty and that empty string is
                        // what gets sent.
                        if (io.module.moduleType == (int)ValueManager.enumModuleType.MODULE_DIO)
                        {
                            strSend = string.Format("@{0:X2}AS", io.netAddress);
                        }

                        p.cmd = strSend;

                        CmdID = -1;
                        // With an offline command list, a reply is built from the stored
                        // "DI_CHSHORTALARM" command so that an offline module still yields a
                        // value. If no stored command exists, ret becomes Error_Cmd_Path_UnExists
                        // and strRec stays empty.
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            strname = "DI_CHSHORTALARM";
                            strcmd = io.GetCmd(strname, ref CmdID);
                            if ((strcmd == string.Empty) || (CmdID < 0))
                                ret = (short)ValueManager.enumError.Error_Cmd_Path_UnExists;
                            else
                            {
                                // The two hex digits just before the stored command's last
                                // character become the reply's first character, and the two
                                // characters at index 4 are the stored value. Example: stored
                                // "40AS0F21F" gives prefix char 0x21 = '!', tail "0F", and with
                                // net address 1 the built reply "!010F".
                                string prefix = Convert.ToChar(Convert.ToByte(
                                    strcmd.Substring(strcmd.Length - 3, 2), 0x10)).ToString();
                                string tail = strcmd.Substring(4, 2);
                                strRec = string.Format("{0}{1:X2}{2}", prefix, io.netAddress, tail);
                                ret = (short)ValueManager.enumError.Error_Success;
                            }
                        }
                        // Only an online module is asked, and its real answer replaces the reply
                        // built above. Offline, the built reply is parsed.
                        if (!io.isOffline)
                        {
                            ret  =io.doDCONCmd(p, ref sRet, strSend, ref strRec, ref send);
                        }
                        // A reply counts only when ret is success, the reply is not empty and it
                        // starts with '!'. The value is the two hex digits after "!" and the
                        // two-digit address: "!010F" gives val = 15, which Protocol.toBinary
                        // spreads over io.module.diCh entries of bitArr.
                        if (ret == (short)ValueManager.enumError.Error_Success && strRec.Length > 0 && strRec[0] == '!')
                        {
                            p.responseTime = send;
                            p.rec = strRec;
                            val = Convert.ToUInt32(strRec.Substring(3, 2), 0x10);
                            Protocol.toBinary(val, io.module.diCh, bitArr);

                            // The stored command is rebuilt from the reply so the next offline
                            // read returns the same value. Example: reply "!010F" gives postfix
                            // "0F" and stored command "40AS0F21F", the very form parsed at the top
                            // of this branch.
                            if (io.hasOfflineCmdList && !io.module.remote8K)
                            {
                                CmdID = -1;
                                strname = "DI_CHSHORTALARM";
                                strcmd = io.GetCmd(strname, ref CmdID);
                                string postfix = strRec.Substring(3);
                                strcmd = "40AS" + postfix + "21F";
                                string ustr = io.UpdateCmd(ref CmdID, strname, strcmd);
                            }
                            // The description is the value in two hex digits plus "h", so 15
                            // becomes "0Fh". It is stored under strname, which is only assigned
                            // inside the offline-list branches above.
                            strdescr = val.ToString("X2") + "h";
                            io.UpdateDescr(ref io, strname, strdescr);
                            if (strRec[0] != '!')
                            {
                                ret = (short)ValueManager.enumError.Error_Receive_Mismatch;
                            }
                        }
                        else if (ret == (short)ValueManager.enumError.Error_Success)
                        {
                            ret = (short)ValueManager.enumError.Error_Receive_Mismatch;
                        }
                        break;
                    }

                case (int)ValueManager.enumModuleUseProtocol.MODBUSASCII_PROTOCOL:
                case (int)ValueManager.enumModuleUseProtocol.MODBUSRTU_PROTOCOL:
                case (int)ValueManager.enumModuleUseProtocol.MODBUSTCP_PROTOCOL:
                    {
                        // regBase and addr start at the default coil block; GetModbus can replace
                        // them from the module's table. When it returns false, only a log line is
                        // written and the read goes ahead with whatever values the two variables
                        // then hold.
                        ushort regBase = 0x0002, addr = 0x0228;
                        byte[] get = new byte[1];
                        string strOut = string.Empty;
                        if (!ModbusTable.GetModbus(io, p, ref regBase, ref addr))
                        {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");
                        }
                        // io.module.diCh coils are read into a one-byte buffer, so get[0] carries
                        // at most eight channel bits, one per channel starting at bit 0.
                        ret = ModFun.modReadCoils(io, ref p, regBase, addr, io.module.diCh, 1, get);
                        if (ret == (short)ValueManager.enumError.Error_Success)
                        {
                            val = (uint)get[0];
                            Protocol.toBinary((uint)val, io.module.diCh, bitArr);
                            ret = (short)ValueManager.enumError.Error_Success;
                            strdescr = val.ToString("X2") + "h";
                            io.UpdateDescr(ref io, p.cmdName, strdescr);
                            // Until the module's first full update finishes, the value just read
                            // is passed to the matching setter so the stored set command matches
                            // the device. A separate CmdDebug is used, so p keeps this read's
                            // details.
                            if (!io.hasFinishFirstUpdate)
                            {
                                CmdDebug cdbg = new CmdDebug("SET");
                                cdbg.needUpdateSetCmd = true;
                                SetDIChShortCircuitAlarmConig(io, ref cdbg, (short)val);
                                cdbg.needUpdateSetCmd = false;
                            }
                        }
                        break;
                    }
                default:
                    {
                        // Protocols other than the DCON and Modbus variants above are rejected
                        // without any I/O.
                        ret = (short)ValueManager.enumError.Error_Connect_Type;
                        break;
                    }
            }
            return ret;
        }

        /// <summary>
        /// 设置DI每个通道的短路报警状态
        /// </summary>
        /// <param name="io">IO操作设备</param>
        /// <param name="status">设置的状态值</param>
        /// <returns>0，成功</returns>
        public static short SetDIChShortCircuitAlarmConig(CIO io, ref CmdDebug p, short status)
        {
            short sRet = 0;
            short send = 0;
            short ret = 0;
            // The same command name as the getter is used, so both share one ModbusTable entry and
            // one debug label, told apart only by cmdType.
            p.cmdType = (int)ValueManager.CmdDebugType.DEBUG_CMD_TYPE_WRIT;

            p.cmdName = "DI_SHORT_CIRCUIT_ALARM_CONFIG";
            switch (io.useProtocol)
            {
                case (int)ValueManager.enumModuleUseProtocol.DCON_PROTOCOL:
                case (int)ValueManager.enumModuleUseProtocol.DCON_NFE_PROTOCOL:
                    {
                        string strSend = string.Empty;
                        string strRec = string.Empty;
                        if (io.module.moduleType == (int)ValueManager.enumModuleType.MODULE_DIO)
                        {
                            // The status goes out as two hex digits after "AS". Example: net
                            // address 1 and status 0x0F give "@01AS0F".
                            strSend = string.Format("@{0:X2}AS{1:X2}", io.netAddress, status);
                        }

                        p.cmd = strSend;

                        // The command is stored under "DI_CHSHORTALARM", the key the getter reads.
                        // hexnum is the first command character in hex ('@' gives "40") and srctmp
                        // is the text after the address ("AS0F"), matching the "40AS0F21F" form
                        // the getter writes back. CmdID below zero means no entry could be stored.
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            int CmdID = -1;
                            string srctmp = strSend.Substring(3);
                            string hexnum = string.Format("{0:X2}", Convert.ToByte(strSend[0]));
                            string dsthead = "DI_CHSHORTALARM";
                            io.SetCmd(ref CmdID, hexnum, dsthead, srctmp, ref strRec);
                            if (CmdID < 0)
                                ret = (short)ValueManager.enumError.Error_Cmd_Path_UnExists;
                            else
                                ret = (short)ValueManager.enumError.Error_Success;
                        }
                        // Offline, ret and strRec are left as SetCmd produced them; online,
                        // doDCONCmd sends the command and replaces both with the module's answer.
                        if (!io.isOffline)
                        {
                            ret = io.doDCONCmd(p, ref sRet, strSend, ref strRec, ref send);
                        }
                        // Only a success code with a '!' reply records the reply time and text on
                        // p; a success code with any other reply becomes Error_Receive_Mismatch.
                        if (ret == (short)ValueManager.enumError.Error_Success && strRec[0] == '!')
                        {
                            p.responseTime = send;
                            p.rec = strRec;
                            if (strRec[0] != '!')
                            {
                                ret = (short)ValueManager.enumError.Error_Receive_Mismatch;
                            }
                        }
                        else if (ret == (short)ValueManager.enumError.Error_Success)
                        {
                            ret = (short)ValueManager.enumError.Error_Receive_Mismatch;
                        }
                        break;
                    }

                case (int)ValueManager.enumModuleUseProtocol.MODBUSASCII_PROTOCOL:
                case (int)ValueManager.enumModuleUseProtocol.MODBUSRTU_PROTOCOL:
                case (int)ValueManager.enumModuleUseProtocol.MODBUSTCP_PROTOCOL:
                    {
                        ushort addr = 0x0228;
                        byte[] set = new byte[1];
                        // Only the low byte of status is written, so the cast drops higher bits:
                        // status 0x1FF writes 0xFF.
                        set[0] = (byte)status;
                        ushort regBase = 0x0000;
                        string strOut = string.Empty;
                        // If the table has no entry, addr goes back to the default coil address
                        // 0x0228, the same address the getter reads from by default.
                        if (!ModbusTable.GetModbus(io, p, ref regBase, ref addr))
                        {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");
                            addr = 0x0228;
                        }
                        // The write goes to addr only; regBase is not passed to modWriteCoils.
                        ret = ModFun.modWriteCoils(io, ref p, addr, 0x0003, 1, set);
                        break;
                    }
                default:
                    {
                        ret = (short)ValueManager.enumError.Error_Connect_Type;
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

            p.cmdType = (int)ValueManager.CmdDebugType.DEBUG_CMD_TYPE_READ;
            p.cmdName = "DI_CHANNELS_ALARM_CONFIG";
            switch (io.useProtocol)
            {
                case (int)ValueManager.enumModuleUseProtocol.DCON_PROTOCOL:
                case (int)ValueManager.enumModuleUseProtocol.DCON_NFE_PROTOCOL:
                    {
                        string strSend = string.Empty;
                        string strRec = string.Empty;
                        if (io.module.moduleType == (int)ValueManager.enumModuleType.MODULE_DIO)
                        {
                            // The read command is "@", the two-digit hex address and "AD"; address
                            // 1 gives "@01AD".
                            strSend = string.Format("@{0:X2}AD", io.netAddress);
                        }

                        p.cmd = strSend;

                        CmdID = -1;
                        // Same offline reply building as the short-circuit getter, with the
                        // "DI_CHALARM" entry: a stored "40AD0321F" with net address 1 gives the
                        // reply "!0103".
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            strname = "DI_CHALARM";
                            strcmd = io.GetCmd(strname, ref CmdID);
                            if ((strcmd == string.Empty) || (CmdID < 0))
                                ret = (short)ValueManager.enumError.Error_Cmd_Path_UnExists;
                            else
                            {
                                string prefix = Convert.ToChar(Convert.ToByte(
                                    strcmd.Substring(strcmd.Length - 3, 2), 0x10)).ToString();
                                string tail = strcmd.Substring(4, 2);
                                strRec = string.Format("{0}{1:X2}{2}", prefix, io.netAddress, tail);
                                ret = (short)ValueManager.enumError.Error_Success;
                            }
                        }
                        if (!io.isOffline)
                        {
                            ret = io.doDCONCmd(p, ref sRet, strSend, ref strRec, ref send);
                        }
                        // The value is the two hex digits at index 3, so "!0103" gives val = 3 and
                        // channels 0 and 1 set in bitArr.
                        if (ret == (short)ValueManager.enumError.Error_Success && strRec.Length > 0 && strRec[0] == '!')
                        {
                            p.responseTime = send;
                            p.rec = strRec;
                            val = Convert.ToUInt32(strRec.Substring(3, 2), 0x10);
                            Protocol.toBinary(val, io.module.diCh, bitArr);

                            // Unlike the short-circuit getter, the description is only updated
                            // when an offline command list exists. The rebuilt command "40AD" +
                            // value + "21F" is the form parsed above.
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
                            ret = (short)ValueManager.enumError.Error_Success;
                        }
                        else if ((strRec.Length > 0 && strRec[0] != '!')
                            || (strRec.Length == 0 && ret == (short)ValueManager.enumError.Error_Success))
                        {
                            ret = (short)ValueManager.enumError.Error_Receive_Mismatch;
                        }
                        break;
                    }

                case (int)ValueManager.enumModuleUseProtocol.MODBUSASCII_PROTOCOL:
                case (int)ValueManager.enumModuleUseProtocol.MODBUSRTU_PROTOCOL:
                case (int)ValueManager.enumModuleUseProtocol.MODBUSTCP_PROTOCOL:
                    {
                        // The default block for the DI alarm enables is regBase 0x0002 at coil
                        // 0x0220, eight coils below the short-circuit enables at 0x0228.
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
                        // As in the short-circuit getter, diCh coils are packed into get[0], one
                        // bit per channel.
                        ret = ModFun.modReadCoils(io, ref p, regBase, addr, io.module.diCh, 1, get);
                        if (ret == (short)ValueManager.enumError.Error_Success)
                        {
                            val = (uint)get[0];
                            Protocol.toBinary((uint)val, io.module.diCh, bitArr);
                            ret = (short)ValueManager.enumError.Error_Success;
                            strdescr = val.ToString("X2") + "h";
                            io.UpdateDescr(ref io, p.cmdName, strdescr);

                            // The read value is passed to SetDIChAlarmConig on a separate CmdDebug
                            // until the first update is done, so the stored set command matches
                            // the module.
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
                        ret = (short)ValueManager.enumError.Error_Connect_Type;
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
            p.cmdType = (int)ValueManager.CmdDebugType.DEBUG_CMD_TYPE_WRIT;
            p.cmdName = "DI_CHANNELS_ALARM_CONFIG";
            switch (io.useProtocol)
            {
                case (int)ValueManager.enumModuleUseProtocol.DCON_PROTOCOL:
                case (int)ValueManager.enumModuleUseProtocol.DCON_NFE_PROTOCOL:
                    {
                        string strSend = string.Empty;
                        string strRec = string.Empty;
                        if (io.module.moduleType == (int)ValueManager.enumModuleType.MODULE_DIO)
                        {
                            // The status follows "AD" as two hex digits: address 1 and status 0x03
                            // give "@01AD03".
                            strSend = string.Format("@{0:X2}AD{1:X2}", io.netAddress, status);
                        }
                        p.cmd = strSend;
                        // The command is stored under "DI_CHALARM", the key GetDIChAlarmConig
                        // reads; '@' becomes hexnum "40" and srctmp is "AD03".
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            int CmdID = -1;
                            string srctmp = strSend.Substring(3);
                            string hexnum = string.Format("{0:X2}", Convert.ToByte(strSend[0]));
                            string dsthead = "DI_CHALARM";
                            io.SetCmd(ref CmdID, hexnum, dsthead, srctmp, ref strRec);
                            if (CmdID < 0)
                                ret = (short)ValueManager.enumError.Error_Cmd_Path_UnExists;
                            else
                                ret = (short)ValueManager.enumError.Error_Success;
                        }
                        if (io.isOffline == false)
                        {
                            ret = io.doDCONCmd(p, ref sRet, strSend, ref strRec, ref send);
                        }
                        // A good reply only records time and text on p; the error rules are the
                        // same as in GetDIChAlarmConig.
                        if (ret == (short)ValueManager.enumError.Error_Success && strRec.Length > 0 && strRec[0] == '!')
                        {
                            p.responseTime = send;
                            p.rec = strRec;
                        }
                        else if ((strRec.Length > 0 && strRec[0] != '!')
                            || (strRec.Length == 0 && ret == (short)ValueManager.enumError.Error_Success))
                        {
                            ret = (short)ValueManager.enumError.Error_Receive_Mismatch;
                        }
                        break;
                    }

                case (int)ValueManager.enumModuleUseProtocol.MODBUSASCII_PROTOCOL:
                case (int)ValueManager.enumModuleUseProtocol.MODBUSRTU_PROTOCOL:
                case (int)ValueManager.enumModuleUseProtocol.MODBUSTCP_PROTOCOL:
                    {

                        ushort addr = 0x0220;
                        byte[] set = new byte[1];
                        // The low byte of status holds one bit per channel; the default address
                        // 0x0220 matches the getter's default.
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
                        ret = (short)ValueManager.enumError.Error_Connect_Type;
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

            // strStatus is indexed by alarmStatus, so 0, 1 and 2 map to "Disable", "Momentary" and
            // "Latch" in both branches below.
            string[] strStatus = {"Disable","Momentary","Latch"};
            p.cmdType = (int)ValueManager.CmdDebugType.DEBUG_CMD_TYPE_DIAG;
            p.cmdName = "DI_ALARM_STATUS";
            switch (io.useProtocol)
            {
                case (int)ValueManager.enumModuleUseProtocol.DCON_PROTOCOL:
                case (int)ValueManager.enumModuleUseProtocol.DCON_NFE_PROTOCOL:
                    {
                        string strSend = string.Empty;
                        string strRec = string.Empty;
                        if (io.module.moduleType == (int)ValueManager.enumModuleType.MODULE_DIO)
                        {
                            // "@", the address and "DI" ask for the whole alarm status at once:
                            // mode, short-circuit alarms and DI alarms in one reply.
                            strSend = string.Format("@{0:X2}DI", io.netAddress);
                        }
                        p.cmd = strSend;

                        // The stored "SET_ALARM_STATUS" command written by SetDIAlarmMode decides
                        // the built reply: a "D" at index 2 ("40DA21F") gives mode 0, an "M" gives
                        // mode 1 and an "L" gives mode 2. Both alarm fields are zero in the built
                        // reply, and its address part is always "01".
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            CmdID = -1;
                            strname = "SET_ALARM_STATUS";
                            strcmd = io.GetCmd(strname, ref CmdID);
                            if ((strcmd == string.Empty) || (CmdID < 0))
                                ret = (short)ValueManager.enumError.Error_Cmd_Path_UnExists;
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

                                ret = (short)ValueManager.enumError.Error_Success;
                            }
                            // With an offline command list, ret is success after this block
                            // whether or not a stored command was found; when none was found
                            // strRec stays empty.
                            ret = (short)ValueManager.enumError.Error_Success;
                        }
                        if (!io.isOffline)
                        {
                            ret = io.doDCONCmd(p, ref sRet, strSend, ref strRec, ref send);
                        }
                        if (ret == (short)ValueManager.enumError.Error_Success && strRec.Length > 0 && strRec[0] == '!')
                        {
                            p.responseTime = send;
                            p.rec = strRec;

                            // The mode is the single decimal digit at index 3; "!0120000" gives 2,
                            // which is "Latch".
                            alarmStatus = Convert.ToInt16(strRec.Substring(3, 1));
                            // The two alarm fields are parsed as hex, with two
                            // characters each at index 4 and index 6. Example: "!0110000" gives 0
                            // and 0.
                            shortCircuitAlarm = Convert.ToUInt32(strRec.Substring(4, 2), 0x10);
                            diAlarm = Convert.ToUInt32(strRec.Substring(6, 2), 0x10);
                            Protocol.toBinary(shortCircuitAlarm, io.module.diCh, shortBitArr);
                            Protocol.toBinary(diAlarm, io.module.diCh, diBitArr);

                            // The stored command is rewritten from the mode just read, in the same
                            // three forms that are parsed above, so later offline reads return
                            // this mode.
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
                                ret = (short)ValueManager.enumError.Error_Success;
                            }
                            ret = (short)ValueManager.enumError.Error_Success;
                        }
                        else if ((strRec.Length > 0 && strRec[0] != '!')
                            || (strRec.Length == 0 && ret == (short)ValueManager.enumError.Error_Success))
                        {
                            ret = (short)ValueManager.enumError.Error_Receive_Mismatch;
                        }
                        break;
                    }

                case (int)ValueManager.enumModuleUseProtocol.MODBUSASCII_PROTOCOL:
                case (int)ValueManager.enumModuleUseProtocol.MODBUSRTU_PROTOCOL:
                case (int)ValueManager.enumModuleUseProtocol.MODBUSTCP_PROTOCOL:
                    {
                        // The Modbus path reads four items one after another, each with its own
                        // command name so that GetModbus can look up a separate address: alarm
                        // enable, alarm mode, short-circuit alarms and DI alarms.
                        ushort regBase = 0x0001, addr = 0x0105;
                        byte[] get = new byte[1];
                        short alarmMode = 0;
                        p.cmdType = (int)ValueManager.CmdDebugType.DEBUG_CMD_TYPE_DIAG;
                        p.cmdName = "DI_ALARM_ENABLE_STATUS";
                        string strOut = string.Empty;
                        if (!ModbusTable.GetModbus(io, p, ref regBase, ref addr))
                        {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");
                            regBase = 0x0001;
                            addr = 0x0105;
                        }
                        // One coil is read: zero means alarms are disabled.
                        ret = ModFun.modReadCoils(io, ref p, regBase, addr, 1, 1, get);
                        if (ret == (short)ValueManager.enumError.Error_Success)
                        {
                            p.cmdType = (int)ValueManager.CmdDebugType.DEBUG_CMD_TYPE_DIAG;
                            p.cmdName = "DI_ALARM_MODE";
                            alarmMode = get[0];
                            // When alarms are enabled, the mode coil is read and one is added, so
                            // 0 gives Momentary (1) and 1 gives Latch (2). This matches
                            // SetDIAlarmMode, which writes false to this coil for 'M' and true
                            // otherwise.
                            if (alarmMode == 0)
                                alarmStatus = 0;
                            else
                            {
                                short tmpret = -1;
                                // GetModbus is given the regBase and addr left over from the
                                // previous lookup. The mode read's result, tmpret, is not checked,
                                // so a failed read still uses whatever get[0] holds.
                                if (!ModbusTable.GetModbus(io, p, ref regBase, ref addr))
                                {
                                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                                    regBase = 0x0001;
                                    addr = 0x0106;
                                }
                                tmpret = ModFun.modReadCoils(io, ref p, regBase, addr, 1, 1, get);
                                alarmStatus = (short)(get[0] + 1);
                            }
                            // The description is stored under "DI_ALARM_MODE", the command name
                            // set just before it.
                            strdescr = strStatus[alarmStatus];
                            io.UpdateDescr(ref io, p.cmdName, strdescr);

                            ret = (short)ValueManager.enumError.Error_Success;
                        }
                        p.cmdType = (int)ValueManager.CmdDebugType.DEBUG_CMD_TYPE_DIAG;
                        // The short-circuit and DI alarm reads run even when the enable read
                        // failed. ret is overwritten by each, so the method returns the result of
                        // the last read only, while earlier failures just leave their outputs
                        // unchanged.
                        p.cmdName = "DI_SHORT_CIRCUIT_ALARM";
                        if (!ModbusTable.GetModbus(io, p, ref regBase, ref addr))
                        {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");
                            regBase = 0x0001;
                            addr = 0x0248;
                        }
                        // The byte read becomes the short-circuit alarm mask and toBinary spreads
                        // it over diCh entries of shortBitArr.
                        ret = ModFun.modReadCoils(io, ref p, regBase, addr, 3, 1, get);
                        if (ret == (short)ValueManager.enumError.Error_Success)
                        {
                            shortCircuitAlarm = (uint)get[0];
                            Protocol.toBinary((uint)shortCircuitAlarm, io.module.diCh, shortBitArr);
                            ret = (short)ValueManager.enumError.Error_Success;
                        }

                        p.cmdType = (int)ValueManager.CmdDebugType.DEBUG_CMD_TYPE_DIAG;
                        p.cmdName = "DI_ALARM";
                        if (!ModbusTable.GetModbus(io, p, ref regBase, ref addr))
                        {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");
                            addr = 0x0240;
                            regBase = 0x0001;
                        }
                        // The DI alarm mask reuses the same one-byte buffer, so get[0] now holds
                        // this read's byte.
                        ret = ModFun.modReadCoils(io, ref p, regBase, addr, 3, 1, get);
                        if (ret == (short)ValueManager.enumError.Error_Success)
                        {
                            diAlarm = (uint)get[0];
                            Protocol.toBinary((uint)diAlarm, io.module.diCh, diBitArr);
                            ret = (short)ValueManager.enumError.Error_Success;
                        }
                        break;
                    }
                default:
                    {
                        ret = (short)ValueManager.enumError.Error_Connect_Type;
                        break;
                    }
            }
            return ret;
        }

        /// <summary>
        /// 读取DI长路报警状态
        /// </summary>
        /// <param name="io">IO对象</param>
        /// <param name="p">命令输出对象</param>
        /// <param name="val">输出当前长路报警状态</param>
        /// <param name="bitArr">输出每个通道长路报警状态</param>
        public static short ReadDIShortCircuit(CIO io, ref CmdDebug p, ref uint val, byte[] bitArr)
        {
            short sRet = 0;
            short send = 0;
            short ret = 0;
            p.cmdType = (int)ValueManager.CmdDebugType.DEBUG_CMD_TYPE_DIAG;
            p.cmdName = "DI_SHORT_CIRCUIT";
            switch (io.useProtocol)
            {
                case (int)ValueManager.enumModuleUseProtocol.DCON_PROTOCOL:
                case (int)ValueManager.enumModuleUseProtocol.DCON_NFE_PROTOCOL:
                    {
                        string strSend = string.Empty;
                        string strRec = string.Empty;
                        if (io.module.moduleType == (int)ValueManager.enumModuleType.MODULE_DIO)
                        {
                            // This command starts with "$" and ends in "B". There is no offline
                            // reply building, so doDCONCmd is always called, even for an offline
                            // module.
                            strSend = string.Format("${0:X2}B", io.netAddress);
                        }

                        p.cmd = strSend;
                        ret = io.doDCONCmd(p, ref sRet, strSend, ref strRec, ref send);
                        if (ret == (short)ValueManager.enumError.Error_Success && strRec[0] == '!')
                        {
                            p.responseTime = send;
                            p.rec = strRec;
                            // Only one character at index 3 is read, parsed as a decimal digit:
                            // "!015" gives val = 5, so channels 0 and 2 are set in bitArr.
                            val = Convert.ToUInt32(strRec.Substring(3, 1));
                            Protocol.toBinary(val, io.module.diCh, bitArr);
                            if (strRec[0] != '!')
                            {
                                ret = (short)ValueManager.enumError.Error_Receive_Mismatch;
                            }
                        }
                        else if (ret == (short)ValueManager.enumError.Error_Success)
                        {
                            ret = (short)ValueManager.enumError.Error_Receive_Mismatch;
                        }
                        break;
                    }

                case (int)ValueManager.enumModuleUseProtocol.MODBUSASCII_PROTOCOL:
                case (int)ValueManager.enumModuleUseProtocol.MODBUSRTU_PROTOCOL:
                case (int)ValueManager.enumModuleUseProtocol.MODBUSTCP_PROTOCOL:
                    {
                        // The short-circuit state defaults to regBase 0x0002 at coil 0x00E0; its
                        // byte is read the same way as the alarm masks in ReadDIAlarmStatus.
                        ushort regBase = 0x0002, addr = 0x00E0;
                        byte[] get = new byte[1];
                        string strOut = string.Empty;
                        if (!ModbusTable.GetModbus(io, p, ref regBase, ref addr))
                        {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");
                            regBase = 0x0002;
                            addr = 0x00E0;
                        }
                        ret = ModFun.modReadCoils(io, ref p, regBase, addr, 3, 1, get);
                        if (ret == (short)ValueManager.enumError.Error_Success)
                        {
                            val = (uint)get[0];
                            Protocol.toBinary((uint)val, io.module.diCh, bitArr);
                            ret =(short)ValueManager.enumError.Error_Success;
                        }
                        break;
                    }
                default:
                    {
                        ret = (short)ValueManager.enumError.Error_Connect_Type;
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

            p.cmdType = (int)ValueManager.CmdDebugType.DEBUG_CMD_TYPE_CLRDATA;
            p.cmdName = "DI_ALARM_LATCH";
            switch (io.useProtocol)
            {
                case (int)ValueManager.enumModuleUseProtocol.DCON_PROTOCOL:
                case (int)ValueManager.enumModuleUseProtocol.DCON_NFE_PROTOCOL:
                    {
                        string strSend = string.Empty;
                        string strRec = string.Empty;
                        if (io.module.moduleType == (int)ValueManager.enumModuleType.MODULE_DIO)
                        {
                            // "@", the address and "CA" clear the latched DI alarms; address 1
                            // gives "@01CA".
                            strSend = string.Format("@{0:X2}CA", io.netAddress);
                        }
                        p.cmd = strSend;
                        // Offline, nothing is sent: ret is 0 and strRec is a fixed "!01", while
                        // p.rec and p.responseTime are left as they were.
                        if (io.isOffline)
                        {
                            ret = 0;
                            strRec = "!01";
                        }
                        else
                        {
                            ret = io.doDCONCmd(p, ref sRet, strSend, ref strRec, ref send);
                            if (ret == (short)ValueManager.enumError.Error_Success)
                            {
                                p.responseTime = send;
                                p.rec = strRec;
                                if (strRec[0] != '!')
                                {
                                    ret = (short)ValueManager.enumError.Error_Receive_Mismatch;
                                }
                            }
                        }
                        break;
                    }

                case (int)ValueManager.enumModuleUseProtocol.MODBUSASCII_PROTOCOL:
                case (int)ValueManager.enumModuleUseProtocol.MODBUSRTU_PROTOCOL:
                case (int)ValueManager.enumModuleUseProtocol.MODBUSTCP_PROTOCOL:
                    {
                        ushort addr = 0x0119;
                        byte[] set = new byte[1];
                        ushort regBase = 0x0000;
                        string strOut = string.Empty;
                        if (!ModbusTable.GetModbus(io, p, ref regBase, ref addr))
                        {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");
                            addr = 0x0119;
                        }
                        // Setting the coil at 0x0119 to true clears the latch. set and regBase are
                        // not used by the write.
                        ret = ModFun.modWriteSingleCoil(io, ref p, addr, true);
                        break;
                    }
                default:
                    {
                        ret = (short)ValueManager.enumError.Error_Connect_Type;
                        break;
                    }
            }
            return ret;
        }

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
            // p.cmdName is not set for the DCON path, so it keeps whatever name the caller left on
            // p; the Modbus path names each of its two writes.
            p.cmdType = (int)ValueManager.CmdDebugType.DEBUG_CMD_TYPE_WRIT;
            switch (io.useProtocol)
            {
                case (int)ValueManager.enumModuleUseProtocol.DCON_PROTOCOL:
                case (int)ValueManager.enumModuleUseProtocol.DCON_NFE_PROTOCOL:
                    {
                        string strSend = string.Empty;
                        string strRec = string.Empty;
                        string setAlarmCmd = string.Empty;
                        string setAlarmStatusCmd = string.Empty;
                        if (io.module.moduleType == (int)ValueManager.enumModuleType.MODULE_DIO)
                        {
                            // mode 0 gives "DA", 0x4D ('M') gives "EAM", and any other value gives
                            // "EAL". Example: address 1 and 'L' give "@01EAL".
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

                            // Stored under "SET_ALARM_STATUS" with hexnum "40" and srctmp such as
                            // "EAL", which is the stored form ReadDIAlarmStatus turns back into a
                            // mode.
                            if (io.hasOfflineCmdList && !io.module.remote8K)
                            {
                                int CmdID = -1;
                                string srctmp = string.Empty;
                                srctmp = strSend.Substring(3);
                                io.SetCmd(ref CmdID,
                                    string.Format("{0:X2}", Convert.ToByte(strSend[0])),
                                    "SET_ALARM_STATUS", srctmp, ref strRec);
                                if (CmdID < 0)
                                    ret = (short)ValueManager.enumError.Error_Cmd_Path_UnExists;
                                else
                                    ret = (short)ValueManager.enumError.Error_Success;
                            }

                            // The command is sent from p.cmd, which holds strSend. For a module
                            // that is not MODULE_DIO nothing is built or sent and the initial 0 is
                            // returned.
                            if (io.isOffline == false)
                            {
                                ret = io.doDCONCmd(p, ref sRet, p.cmd, ref strRec, ref send);
                            }
                            // Here any success code leads to checking strRec[0], both offline
                            // (with the reply from SetCmd) and online.
                            if (ret == (short)ValueManager.enumError.Error_Success)
                            {
                                p.responseTime = send;
                                p.rec = strRec;
                                if (strRec[0] != '!')
                                {
                                    ret = (short)ValueManager.enumError.Error_Receive_Mismatch;
                                }
                            }
                        }
                        break;
                    }

                case (int)ValueManager.enumModuleUseProtocol.MODBUSASCII_PROTOCOL:
                case (int)ValueManager.enumModuleUseProtocol.MODBUSRTU_PROTOCOL:
                case (int)ValueManager.enumModuleUseProtocol.MODBUSTCP_PROTOCOL:
                    {
                        ushort addr = 0x0105;
                        ushort regBase = 0x0000;
                        byte[] set = new byte[1];
                        p.cmdType = (int)ValueManager.CmdDebugType.DEBUG_CMD_TYPE_WRIT;
                        p.cmdName = "DI_ALARM_ENABLE_STATUS";
                        string strOut = string.Empty;
                        if (!ModbusTable.GetModbus(io, p, ref regBase, ref addr))
                        {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");
                            addr = 0x0105;
                        }
                        // The enable coil is false only for mode 0; for 'M', 'L' or any other
                        // value it is true.
                        if (mode == 0)
                            ret = ModFun.modWriteSingleCoil(io, ref p, addr, false);
                        else
                            ret = ModFun.modWriteSingleCoil(io, ref p, addr, true);

                        // The mode coil is written only after the enable write succeeds, and even
                        // for mode 0, where it is set to true. Its result, tmpret, is not added to
                        // ret, so the method reports only the enable write.
                        if (ret == (short)ValueManager.enumError.Error_Success)
                        {
                            p.cmdType = (int)ValueManager.CmdDebugType.DEBUG_CMD_TYPE_WRIT;
                            p.cmdName = "DI_ALARM_MODE";
                            if (!ModbusTable.GetModbus(io, p, ref regBase, ref addr))
                            {
                                Document.TLog(io.module.ID, p.cmdName + " not supported");
                                addr = 0x0106;
                            }
                            short tmpret = 0;
                            // false selects Momentary and true selects Latch; ReadDIAlarmStatus
                            // adds one to this coil to get 1 or 2.
                            if (mode == 0x4D) // 'M'瞬时
                                tmpret = ModFun.modWriteSingleCoil(io, ref p, addr, false);
                            else
                                tmpret = ModFun.modWriteSingleCoil(io, ref p, addr, true);

                        }
                        break;
                    }
                default:
                    {
                        ret = (short)ValueManager.enumError.Error_Connect_Type;
                        break;
                    }
            }
            return ret;
        }

        /// <summary>
        /// 设置DO通道PWM模式
        /// </summary>
        /// <param name="io">IO操作设备</param>
        /// <param name="g0">低字节</param>
        /// <param name="g1">高字节</param>
        /// <returns>0，成功</returns>
        public static short SetDOPWMMode(CIO io, ref CmdDebug p, byte g0, byte g1)
        {
            short sRet = 0;
            short send = 0;
            short ret = 0;
            p.cmdType = (int)ValueManager.CmdDebugType.DEBUG_CMD_TYPE_WRIT;
            p.cmdName = "DO_PWM_MODE";
            switch (io.useProtocol)
            {
                case (int)ValueManager.enumModuleUseProtocol.DCON_PROTOCOL:
                case (int)ValueManager.enumModuleUseProtocol.DCON_NFE_PROTOCOL:
                    {
                        string strSend = string.Empty;
                        string strRec = string.Empty;
                        if (io.module.moduleType == (int)ValueManager.enumModuleType.MODULE_DIO)
                        {
                            // The high byte g1 is sent before the low byte g0, each as two hex
                            // digits: address 1, g0 = 0x0F and g1 = 0x03 give "$01PM030F".
                            strSend = string.Format("${0:X2}PM{1:X2}{2:X2}", io.netAddress, g1, g0);
                            p.cmd = strSend;

                            // The entry is stored under "DOPWM_MODE", the key GetDOPWMMode looks up.
                            if (io.hasOfflineCmdList && !io.module.remote8K)
                            {
                                int CmdID = -1;
                                string srctmp = string.Empty;
                                srctmp = strSend.Substring(3);
                                // The first character '$' gives hexnum "24", and srctmp is
                                // "PM030F", matching the "24PM030F21F" form GetDOPWMMode writes
                                // back.
                                io.SetCmd(ref CmdID,
                                    string.Format("{0:X2}", Convert.ToByte(strSend[0])), 
                                    "DOPWM_MODE", srctmp, ref strRec);
                                if(CmdID <0)
                                    ret = (short)ValueManager.enumError.Error_Cmd_Path_UnExists;
                                else
                                    ret = (short)ValueManager.enumError.Error_Success;
                            }

                            if (io.isOffline == false)
                            {
                                // Online, the command is sent from p.cmd; for a module that is not
                                // MODULE_DIO nothing is sent and the initial 0 is returned.
                                ret = io.doDCONCmd(p, ref sRet, p.cmd, ref strRec, ref send);
                            }
                            if (ret == (short)ValueManager.enumError.Error_Success)
                            {
                                p.responseTime = send;
                                p.rec = strRec;
                                if (strRec[0] != '!')
                                {
                                    ret = (short)ValueManager.enumError.Error_Receive_Mismatch;
                                }
                            }
                        }
                        break;
                    }

                case (int)ValueManager.enumModuleUseProtocol.MODBUSASCII_PROTOCOL:
                case (int)ValueManager.enumModuleUseProtocol.MODBUSRTU_PROTOCOL:
                case (int)ValueManager.enumModuleUseProtocol.MODBUSTCP_PROTOCOL:
                    {
                        ushort addr = 0x01EC;
                        byte[] set = new byte[1];
                        // Both bytes go into one register with g1 high: g0 = 0x0F and g1 = 0x03
                        // give 0x030F. set and regBase are not used by the write.
                        short swVal = (short)((g1 << 8) | g0);
                        ushort regBase = 0x0000;
                        string strOut = string.Empty;
                        if (!ModbusTable.GetModbus(io, p, ref regBase, ref addr))
                        {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");
                            addr = 0x01EC;
                        }
                        ret = ModFun.modWriteInt(io, ref p, addr, swVal);
                        break;
                    }
                default:
                    {
                        ret = (short)ValueManager.enumError.Error_Connect_Type;
                        break;
                    }
            }
            return ret;
        }

        /// <summary>
        /// 获取DO所有PWM模式
        /// </summary>
        public static short GetDOPWMMode(CIO io, ref CmdDebug p, ref byte g0, ref byte g1)
        {
            short sRet = 0;
            short send = 0;
            short ret = 0;
            int CmdID = -1;
            string strname = string.Empty;
            string strdescr = string.Empty;
            string strcmd = string.Empty;

            p.cmdType = (int)ValueManager.CmdDebugType.DEBUG_CMD_TYPE_READ;
            p.cmdName = "DO_PWM_MODE";
            switch (io.useProtocol)
            {
                case (int)ValueManager.enumModuleUseProtocol.DCON_PROTOCOL:
                case (int)ValueManager.enumModuleUseProtocol.DCON_NFE_PROTOCOL:
                    {
                        string strSend = string.Empty;
                        string strRec = string.Empty;
                        if (io.module.moduleType == (int)ValueManager.enumModuleType.MODULE_DIO)
                        {
                            strSend = string.Format("${0:X2}PM", io.netAddress);
                            p.cmd = strSend;

                            if (io.hasOfflineCmdList && !io.module.remote8K)
                            {
                                CmdID = -1;
                                strname = string.Empty;
                                strname = string.Format("DOPWM_MODE");
                                strcmd = io.GetCmd(strname, ref CmdID);
                                if ((strcmd == string.Empty) || (CmdID < 0))
                                    ret = (short)ValueManager.enumError.Error_Cmd_Path_UnExists;
                                else
                                {
                                    // Same reply building as the DI getters, with four characters
                                    // of value: stored "24PM030F21F" gives tail "030F" and, with
                                    // address 1, the built reply "!01030F".
                                    string prefix = Convert.ToChar(Convert.ToByte(
                                        strcmd.Substring(strcmd.Length - 3, 2), 0x10)).ToString();
                                    string tail = strcmd.Substring(4, 4);
                                    strRec = string.Format("{0}{1:X2}{2}", prefix, io.netAddress, tail);
                                    ret = (short)ValueManager.enumError.Error_Success;
                                }
                            }
                            if (io.isOffline == false)
                            {
                                ret = io.doDCONCmd(p, ref sRet, p.cmd, ref strRec, ref send);
                            }
                            if (ret == (short)ValueManager.enumError.Error_Success)
                            {
                                p.responseTime = send;
                                p.rec = strRec;
                                if (strRec[0] != '!')
                                {
                                    ret = (short)ValueManager.enumError.Error_Receive_Mismatch;
                                }
                                else
                                {
                                    // The first value byte is g1 and the second is g0, the order
                                    // SetDOPWMMode sends them: "!01030F" gives g1 = 0x03 and g0 =
                                    // 0x0F.
                                    g1 = Convert.ToByte(strRec.Substring(3, 2), 16);
                                    g0 = Convert.ToByte(strRec.Substring(5, 2), 16);
                                    //脱机命令
                                    if (io.hasOfflineCmdList && !io.module.remote8K)
                                    {
                                        CmdID = -1;
                                        strname = string.Empty;
                                        strname = string.Format("DOPWM_MODE");
                                        strcmd = io.GetCmd(strname, ref CmdID);
                                        string postfix = strRec.Substring(3);
                                        strcmd = "24PM" + postfix + "21F";
                                        string ustr = io.UpdateCmd(ref CmdID, strname, strcmd);

                                        // The description lists g0 first, then g1, each as two hex
                                        // digits plus "h": "0Fh, 03h".
                                        strdescr = g0.ToString("X2") + "h, " + g1.ToString("X2") + "h";
                                        io.UpdateDescr(ref io, strname, strdescr);
                                    }
                                    ret = (short)ValueManager.enumError.Error_Success;
                                }
                            }
                        }
                        break;
                    }

                case (int)ValueManager.enumModuleUseProtocol.MODBUSASCII_PROTOCOL:
                case (int)ValueManager.enumModuleUseProtocol.MODBUSRTU_PROTOCOL:
                case (int)ValueManager.enumModuleUseProtocol.MODBUSTCP_PROTOCOL:
                    {
                        ushort regBase = 0x0004, addr = 0x01EC;
                        string strOut = string.Empty;
                        if (!ModbusTable.GetModbus(io, p, ref regBase, ref addr))
                        {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");
                            regBase = 0x0004;
                            addr = 0x01EC;
                        }
                        ushort val = 0;
                        ret = ModFun.modReadInt(io, ref p, regBase, addr, ref val);
                        if (ret == (short)ValueManager.enumError.Error_Success)
                        {
                            // The register's high byte goes to g1 and its low byte to g0, the
                            // reverse of how SetDOPWMMode packs them, so a value read and passed
                            // back unchanged is written as it was.
                            g1 = (byte)(val >> 8);
                            g0 = (byte)(val & 0xff);
                            strdescr = g0.ToString("X2") + "h, " + g1.ToString("X2") + "h";
                            io.UpdateDescr(ref io, p.cmdName, strdescr);
                            if (io.hasFinishFirstUpdate == false)
                            {
                                CmdDebug cdbg = new CmdDebug("SET");
                                cdbg.needUpdateSetCmd = true;
                                SetDOPWMMode(io, ref cdbg, g0, g1);
                                cdbg.needUpdateSetCmd = false;
                            }
                        }
                        break;
                    }
                default:
                    {
                        ret = (short)ValueManager.enumError.Error_Connect_Type;
                        break;
                    }
            }
            return ret;
        }

        /// <summary>
        /// 设置Di通道滤值时间
        /// </summary>
        /// <param name="io">IO操作设备</param>
        /// <param name="filterTime">滤值时间</param>
        /// <returns>0，成功</returns>
        public static short SetDIFIlterTime(CIO io, ref CmdDebug p, ushort filterTime)
        {
            short sRet = 0;
            short send = 0;
            short ret = 0;
            p.cmdType = (int)ValueManager.CmdDebugType.DEBUG_CMD_TYPE_WRIT;
            p.cmdName = "FILTER_WIDTH";
            // 0xFFFF is never sent: a value of 0xFFFF becomes 0xFFFE, and every smaller value
            // passes through.
            if(filterTime >= 0xFFFF)
                filterTime = 0xFFFE;
            switch (io.useProtocol)
            {
                case (int)ValueManager.enumModuleUseProtocol.DCON_PROTOCOL:
                case (int)ValueManager.enumModuleUseProtocol.DCON_NFE_PROTOCOL:
                    {
                        string strSend = string.Empty;
                        string strRec = string.Empty;
                        if (io.module.moduleType == (int)ValueManager.enumModuleType.MODULE_DIO)
                        {
                            // Module "608532" always gets four hex digits. Other modules get two
                            // digits up to 0xFF and four above it: 100 gives "~01SF64", 300 gives
                            // "~01SF012C" at address 1.
                            if (io.module.ID == "608532")
                                strSend = string.Format("~{0:X2}SF{1:X4}", io.netAddress, filterTime);
                            else
                            {
                                if (filterTime > 0xFF)
                                    strSend = string.Format("~{0:X2}SF{1:X4}", io.netAddress, filterTime);
                                else
                                    strSend = string.Format("~{0:X2}SF{1:X2}", io.netAddress, filterTime);
                            }
                        }

                        p.cmd = strSend;
                        
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            int CmdID = -1;
                            string srctmp = string.Empty;
                            // The first character '~' gives hexnum "7E", matching the "7ESF"
                            // stored form GetDIFIlterTime writes back; srctmp is "SF64" for the
                            // 100 example.
                            srctmp = strSend.Substring(3);
                            io.SetCmd(ref CmdID,
                                string.Format("{0:X2}", Convert.ToByte(strSend[0])),
                                "FILTER_WIDTH", srctmp, ref strRec);
                            if(CmdID < 0)
                                ret = (short)ValueManager.enumError.Error_Cmd_Path_UnExists;
                            else
                                ret = (short)ValueManager.enumError.Error_Success;
                        }

                        if (io.isOffline == false)
                        {
                            ret = io.doDCONCmd(p, ref sRet, strSend, ref strRec, ref send);
                        }
                        // Only a '!' reply with a success code records time and text on p; a
                        // success code with any other reply becomes Error_Receive_Mismatch.
                        if (ret == (short)ValueManager.enumError.Error_Success && strRec[0] == '!')
                        {
                            p.responseTime = send;
                            p.rec = strRec;
                            if (strRec[0] != '!')
                            {
                                ret = (short)ValueManager.enumError.Error_Receive_Mismatch;
                            }
                        }
                        else if (ret == (short)ValueManager.enumError.Error_Success)
                        {
                            ret = (short)ValueManager.enumError.Error_Receive_Mismatch;
                        }
                        break;
                    }

                case (int)ValueManager.enumModuleUseProtocol.MODBUSASCII_PROTOCOL:
                case (int)ValueManager.enumModuleUseProtocol.MODBUSRTU_PROTOCOL:
                case (int)ValueManager.enumModuleUseProtocol.MODBUSTCP_PROTOCOL:
                    {
                        ushort addr = 0x01F1;
                        ushort[] reg = new ushort[14];
                        ushort regBase = 0x0000;
                        string strOut = string.Empty;
                        if (!ModbusTable.GetModbus(io, p, ref regBase, ref addr))
                        {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");
                            addr = 0x01F1;
                        }
                        // The cast to short keeps the bit pattern, so 0xFFFE is written as -2. The
                        // reg array and regBase are not used by this write.
                        ret = ModFun.modWriteInt(io, ref p, addr, (short)filterTime);
                        break;
                    }
                default:
                    {
                        ret = (short)ValueManager.enumError.Error_Connect_Type;
                        break;
                    }
            }
            return ret;
        }

        /// <summary>
        /// 获取Di通道滤值时间
        /// </summary>
        /// <param name="io">IO操作设备</param>
        /// <param name="filterTime">输出滤波时间</param>
        /// <returns>0，成功</returns>
        public static short GetDIFIlterTime(CIO io, ref CmdDebug p, ref ushort filterTime)
        {
            short sRet = 0;
            short send = 0;
            short ret = 0;
            int CmdID = -1;
            string strname = string.Empty;
            string strdescr = string.Empty;
            string strcmd = string.Empty;
            p.cmdType = (int)ValueManager.CmdDebugType.DEBUG_CMD_TYPE_READ;
            p.cmdName = "FILTER_WIDTH";
            switch (io.useProtocol)
            {
                case (int)ValueManager.enumModuleUseProtocol.DCON_PROTOCOL:
                case (int)ValueManager.enumModuleUseProtocol.DCON_NFE_PROTOCOL:
                    {
                        string strSend = string.Empty;
                        string strRec = string.Empty;
                        if (io.module.moduleType == (int)ValueManager.enumModuleType.MODULE_DIO)
                        {
                            strSend = string.Format("~{0:X2}SF", io.netAddress);
                        }
                        p.cmd = strSend;
                        // With an offline list, ret is success after this block even if no stored
                        // command was found, in which case strRec stays empty.
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            CmdID = -1;
                            strname = "FILTER_WIDTH";
                            strcmd = io.GetCmd(strname, ref CmdID);
                            if ((strcmd == string.Empty) || (CmdID < 0))
                                ret = (short)ValueManager.enumError.Error_Cmd_Path_UnExists;
                            else
                            {
                                string prefix = Convert.ToChar(Convert.ToByte(
                                    strcmd.Substring(strcmd.Length - 3, 2), 0x10)).ToString();
                                string tail = string.Empty;
                                if (io.module.ID == "608532")
                                    tail = strcmd.Substring(4, 4);
                                else
                                {
                                    // The stored command's length tells the width: "7ESF6421F" has
                                    // 9 characters and yields two digits "64", while "7ESF012C21F"
                                    // has 11 and yields four digits "012C".
                                    if (strcmd.Length == 9)
                                        tail = strcmd.Substring(4, 2);
                                    else
                                        tail = strcmd.Substring(4, 4);
                                }

                                strRec = string.Format("{0}{1:X2}{2}", prefix, io.netAddress, tail);
                                ret = (short)ValueManager.enumError.Error_Success;
                            }
                            ret = (short)ValueManager.enumError.Error_Success;
                        }
                        if (io.isOffline == false)
                        {
                            ret = io.doDCONCmd(p, ref sRet, strSend, ref strRec, ref send);
                        }
                        if (ret == (short)ValueManager.enumError.Error_Success && strRec.Length > 0 && strRec[0] == '!')
                        {
                            p.responseTime = send;
                            p.rec = strRec;
                            // The reply's length picks the width for other modules: "!0164" has 5
                            // characters and gives 0x64 = 100 ms, while "!01012C" gives 0x012C =
                            // 300 ms. Module "608532" always reads four digits.
                            if (io.module.ID == "608532")
                                filterTime = Convert.ToUInt16(strRec.Substring(3, 4), 0x10);
                            else
                            {
                                if (strRec.Length > 5)
                                    filterTime = Convert.ToUInt16(strRec.Substring(3, 4), 0x10);
                                else
                                    filterTime = Convert.ToUInt16(strRec.Substring(3, 2), 0x10);
                            }

                            if (io.hasOfflineCmdList && !io.module.remote8K)
                            {
                                CmdID = -1;
                                strname = "FILTER_WIDTH";
                                strcmd = io.GetCmd(strname, ref CmdID);
                                // The stored command keeps the reply's own digit count, so the
                                // next offline read takes the same two- or four-digit path.
                                string postfix = strRec.Substring(3);
                                strcmd = "7ESF" + postfix + "21F";
                                string ustr = io.UpdateCmd(ref CmdID, strname, strcmd);
                                // The description is the decimal value with "ms", so 300 becomes
                                // "300ms".
                                strdescr = filterTime.ToString() + "ms";
                                io.UpdateDescr(ref io, strname, strdescr);
                            }
                            if (strRec[0] != '!')
                            {
                                ret = (short)ValueManager.enumError.Error_Receive_Mismatch;
                            }
                        }
                        else if (ret == (short)ValueManager.enumError.Error_Success)
                        {
                            ret = (short)ValueManager.enumError.Error_Receive_Mismatch;
                        }
                        break;
                    }

                case (int)ValueManager.enumModuleUseProtocol.MODBUSASCII_PROTOCOL:
                case (int)ValueManager.enumModuleUseProtocol.MODBUSRTU_PROTOCOL:
                case (int)ValueManager.enumModuleUseProtocol.MODBUSTCP_PROTOCOL:
                    {
                        ushort regBase = 0x0003, addr = 0x01F1; // 3x497
                        string strOut = string.Empty;
                        if (!ModbusTable.GetModbus(io, p, ref regBase, ref addr))
                        {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");
                            regBase = 0x0003;
                            addr = 0x01F1;
                        }
                        ushort val = 0;
                        ret = ModFun.modReadInt(io, ref p, regBase, addr, ref val);
                        if (ret == (short)ValueManager.enumError.Error_Success)
                        {
                            // The register value is taken as the filter time with no range check;
                            // on the first update it is passed to SetDIFIlterTime, where a value
                            // of 0xFFFF would be lowered to 0xFFFE.
                            filterTime = val;
                            strdescr = filterTime.ToString() + "ms";
                            io.UpdateDescr(ref io, p.cmdName, strdescr);
                            if (io.hasFinishFirstUpdate == false)
                            {
                                CmdDebug cdbg = new CmdDebug("SET");
                                cdbg.needUpdateSetCmd = true;
                                SetDIFIlterTime(io, ref cdbg, filterTime);
                                cdbg.needUpdateSetCmd = false;
                            }
                        }
                        break;
                    }
                default:
                    {
                        ret = (short)ValueManager.enumError.Error_Connect_Type;
                        break;
                    }
            }
            return ret;
        }
    }
}
