// AIProtocol: the leakage alarm modes (016 AIProtocol.13.2.cs, AIProtocol.13.cs), which part 058's
// frmLeakage calls; those files stay out of the build.
using System;

namespace LANNOTRA
{
    public static partial class AIProtocol
    {
        /// <summary>
        /// 获取某个漏液通道的报警模式(0:禁用,1:锁存,2:非锁存)
        /// </summary>
        /// <param name="type">0:漏液通道, 1:断线</param>
        /// <param name="chIndex">通道从0开始</param>
        /// <param name="AlarmMode">通道报警模式(0:禁用,1:锁存,2:非锁存)</param>
        public static short Get_LeakageAlarmMode(CIO io, ref CmdDebug p, short type, short chIndex, ref short AlarmMode)
        {
            short retCode = 0;
            short responseTime = 0;
            short err = 0;

            int tryCount = 10;
            string strUpdateDescr = string.Empty;
            // AlarmModeNum turns a mode into its description text by index: 0 Disable, 1
            // Momentary, 2 Latch. Both protocol branches index it with AlarmMode.
            string[] AlarmModeNum = new string[] { "Disable", "Momentary", "Latch" };
            string strOffSet = string.Empty;
            string baseCmd = string.Empty;
            string rec = string.Empty;
            p.cmdType = CmdDebug.CT_GET;
            // Type 0 selects the leakage channel and any other value the wire-break channel; the
            // Var.CHStr prefix plus LEAK or WIRE names the command in p.
            if (type == 0) p.cmdName = Var.CHStr(chIndex) + "LEAK_ALARM_MODE";
            else p.cmdName = Var.CHStr(chIndex) + "WIRE_ALARM_MODE";

            ushort regCount;
            ushort regAddress;
            ushort targetSlave;
            byte[] regData;
            string tStrCmd;
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    baseCmd = string.Empty;
                    rec = string.Empty;
                    if (io.module.moduleType == (short)Var.ModuleType.XN)
                    {
                        // Only XN modules get a DCON read command: @, the two-digit hex address,
                        // RAC and one hex channel digit. Wire-break channels sit four above their
                        // leakage channel, so address 0x01 channel 2 gives @01RAC2 for leakage and
                        // @01RAC6 for wire. Other module types leave baseCmd empty.
                        if (type == 0) baseCmd = string.Format("@{0:X2}RAC{1:X}", io.netAddress, chIndex);
                        else baseCmd = string.Format("@{0:X2}RAC{1:X}", io.netAddress, chIndex + 4);
                    }
                    p.cmd = baseCmd;
                    // With an offline command list on a module that is not remote8K, a reply is
                    // built from the stored entry so the mode can be read without the device. When
                    // the module is online, the live reply below replaces it.
                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {

                        tryCount = -1;
                        strOffSet = string.Empty;
                        if (type == 0) strOffSet = "CH" + chIndex.ToString() + "LEAK_ALARM_MODE";
                        else strOffSet = "CH" + chIndex.ToString() + "WIRE_ALARM_MODE";
                        string strCmd = io.GetCmd(strOffSet, ref tryCount);
                        // A missing entry or a negative index gives GET_HUMIDITY_OFFSET_ERR (15),
                        // and when offline the parse below is skipped.
                        if (strCmd == string.Empty || tryCount < 0)
                            err = Var.GET_HUMIDITY_OFFSET_ERR;
                        else
                        {
                            tStrCmd = Convert.ToChar(Convert.ToByte(strCmd.Substring(strCmd.Length - 3, 2), 16)).ToString();
                            // The stored text has the form written further down. A D at index 2
                            // (as in 40DAC2...) means disabled, an M means momentary and an L
                            // means latch. These give the replies !010, !011 or !012, whose fourth
                            // character is the mode.
                            if (strCmd.Substring(2, 1) == "D") rec = "!010";
                            else if (strCmd.IndexOf("M") >= 0) rec = "!011";
                            else if (strCmd.IndexOf("L") >= 0) rec = "!012";
                            err = Var.RET_SUCCESS; // 已获取到校正值
                        }
                    }
                    if (!io.isOffline)
                    {
                        // Online, the device reply overwrites both err and rec, so the offline
                        // result only counts when io.isOffline is set.
                        err = io.doDCONCmd(p, ref retCode, baseCmd, ref rec, ref responseTime);
                    }
                    if (err == Var.RET_SUCCESS)
                    {
                        p.responseTime = responseTime;
                        p.rec = rec;
                        // A reply that does not start with ! is reported as RET_DATALEN_ERR.
                        if (rec[0] == '!')
                        {
                            //  发送成功接收指令成功
                            AlarmMode = Convert.ToInt16(rec.Substring(3, 1), 16);
                            // The mode is the hex character at index 3, so !012 gives 2 (Latch).
                            // The offline list is then rewritten to match the device, so later
                            // offline reads return the same mode.
                            if (io.hasOfflineCmdList && !io.module.remote8K)
                            {
                                tryCount = -1;
                                strOffSet = string.Empty;
                                if (type == 0)
                                {
                                    strOffSet = "CH" + chIndex.ToString() + "LEAK_ALARM_MODE";
                                    tStrCmd = io.GetCmd(strOffSet, ref tryCount);
                                    // The stored entry starts with 40, the two hex digits that
                                    // Set_Leakage_ChAlarmMode writes for its leading @. It is
                                    // followed by DAC, EAMC or EALC and the channel, and these
                                    // letters are what the offline lookup above tests.
                                    if (AlarmMode == 0) tStrCmd = "40DAC" + chIndex.ToString() + "21F";
                                    else if (AlarmMode == 1) tStrCmd = "40EAMC" + chIndex.ToString() + "21F";
                                    else tStrCmd = "40EALC" + chIndex.ToString() + "21F";
                                }
                                else
                                {
                                    strOffSet = "CH" + chIndex.ToString() + "WIRE_ALARM_MODE";
                                    tStrCmd = io.GetCmd(strOffSet, ref tryCount);
                                    // Wire-break entries use the channel plus four, matching the
                                    // command sent to the device.
                                    if (AlarmMode == 0) tStrCmd = "40DAC" + (chIndex + 4).ToString() + "21F";
                                    else if (AlarmMode == 1) tStrCmd = "40EAMC" + (chIndex + 4).ToString() + "21F";
                                    else tStrCmd = "40EALC" + (chIndex + 4).ToString() + "21F";
                                }
                                // UpdateCmd gets the index GetCmd returned together with the entry
                                // name and the new text. UpdateDescr then records the mode name
                                // for the same entry.
                                tStrCmd = io.UpdateCmd(ref tryCount, strOffSet, tStrCmd);
                                strUpdateDescr = AlarmModeNum[AlarmMode];
                                io.UpdateDescr(ref io, strOffSet, strUpdateDescr);
                                err = Var.RET_SUCCESS; // 已获取到校正值
                            }
                            // A good reply returns here. The break below is reached only after a
                            // failed exchange or a bad reply, and err is returned.
                            err = Var.RET_SUCCESS;
                            return err; // 成功获取回应
                        }
                        else err = Var.RET_DATALEN_ERR;
                    }
                    break;
                case 1:
                case 2:
                case 3:
                    // targetSlave holds the enable coil. It starts at 0, so a failed read is
                    // treated as a disabled channel.
                    targetSlave = 0;
                    p.cmdType = CmdDebug.CT_GET;
                    if (type == 0) p.cmdName = Var.CHStr(chIndex) + "LEAK_ALARM_ENABLE_STATUS";
                    else p.cmdName = Var.CHStr(chIndex) + "WIRE_ALARM_ENABLE_STATUS";
                    regCount = 1;
                    // The default enable coil is 0x0140 plus the channel, shared by leak and wire;
                    // only the command name differs, so the table lookup is what can tell them
                    // apart. On a lookup miss the miss is logged and the read still goes ahead.
                    regAddress = (ushort)(0x0140 + chIndex);
                    regData = new byte[2];
                    tStrCmd = string.Empty;
                    if (!ModbusTable.GetModbus(io, p, ref regCount, ref regAddress))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                    }


                    err = ModFun.modReadCoils(io, ref p, regCount, regAddress, 1, 1, regData);
                    if (err == Var.RET_SUCCESS)
                    {
                        targetSlave = regData[0];
                    }

                    // Var.checksumStr is indexed by the coil value to give the enable-status
                    // description.
                    strUpdateDescr = Var.checksumStr[targetSlave];
                    io.UpdateDescr(ref io, p.cmdName, strUpdateDescr);
                    // A disabled channel reports mode 0 with an empty description, and the mode
                    // coil is not read.
                    if (targetSlave == 0)
                    {
                        if (type == 0) p.cmdName = Var.CHStr(chIndex) + "LEAK_ALARM_MODE";
                        else p.cmdName = Var.CHStr(chIndex) + "WIRE_ALARM_MODE";
                        AlarmMode = 0;
                        strUpdateDescr = "";
                        io.UpdateDescr(ref io, p.cmdName, strUpdateDescr);
                    }
                    else
                    {
                        //按通道获取报警模式
                        p.cmdType = CmdDebug.CT_GET;
                        if (type == 0) p.cmdName = Var.CHStr(chIndex) + "LEAK_ALARM_MODE";
                        else p.cmdName = Var.CHStr(chIndex) + "WIRE_ALARM_MODE";
                        regCount = 1;
                        // The mode coil defaults to 0x0150 plus the channel, e.g. 0x0153 for
                        // channel 3. These defaults line up with coils 320 and 336 plus the
                        // channel, which Set_Leakage_ChAlarmMode writes.
                        regAddress = (ushort)(0x0150 + chIndex);
                        if (!ModbusTable.GetModbus(io, p, ref regCount, ref regAddress))
                        {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");
                        }

                        err = ModFun.modReadCoils(io, ref p, regCount, regAddress, 1, 1, regData);
                        // A failed mode read returns at once, leaving AlarmMode as the caller
                        // passed it.
                        if (err != Var.RET_SUCCESS) return err;
                        // Coil value 0 becomes mode 1 (Momentary) and 1 becomes mode 2 (Latch); an
                        // enabled channel never reports 0 here.
                        AlarmMode = (short)(regData[0] + 1);
                        strUpdateDescr = AlarmModeNum[AlarmMode];
                        io.UpdateDescr(ref io, p.cmdName, strUpdateDescr);
                        err = Var.RET_SUCCESS;
                        // Before the first full update, the mode just read is passed to
                        // Set_Leakage_ChAlarmMode on a separate SET CmdDebug with needUpdateSetCmd
                        // raised. This way p keeps this read's results, and the flag is cleared
                        // afterwards.
                        if (!io.hasFinishFirstUpdate)
                        {
                            CmdDebug c = new CmdDebug("SET");
                            c.needUpdateSetCmd = true;
                            string strMode = string.Empty;
                            if (AlarmMode == 0) strMode = "D";
                            else if (AlarmMode == 1) strMode = "M";
                            else strMode = "L";
                            Set_Leakage_ChAlarmMode(io, ref c, type, chIndex, strMode);
                            c.needUpdateSetCmd = false;
                        }
                    }
                    break;
                default:
                    err = Var.CUSTOM_MODE;
                    break;
            }
            return err;
        }

		public static short Set_Leakage_ChAlarmMode(CIO io, ref CmdDebug p, short type, short chIndex, string alarmType)
		{
			short retVal = 0;
			short responseTime = 0;
			short err = 0;
			// Command type 0xb is kept on both protocols. On Modbus the name switches to
			// ENABLE_... for the enable coil and back to ..._ALARM_MODE for the mode coil.
			p.cmdType = 0xb;
			if (type == 0)
			{
				p.cmdName = Var.CHStr(chIndex) + "LEAK_ALARM_MODE";
			}
			else
			{
				p.cmdName = Var.CHStr(chIndex) + "WIRE_ALARM_MODE";
			}
			switch (io.useProtocol)
			{
			case -1:
			case 0:
				// Only XN modules get a command. For other types err stays 0 and nothing is sent
				// or stored.
				if (io.module.moduleType == (short)Var.ModuleType.XN)
				{
					string cmdStr = string.Empty;
					string rstr = string.Empty;
					if (io.module.moduleType == (short)Var.ModuleType.XN)
					{
						// D disables with @AADACn, and any other alarmType is placed after EA. For
						// example, address 0x01 with L on wire channel 1 gives @01EALC5. The
						// letters must match those the offline lookup in Get_LeakageAlarmMode
						// tests.
						if (alarmType == "D")
						{
							if (type == 0)
							{
								cmdStr = string.Format("@{0:X2}DAC{1:X1}", io.netAddress, chIndex);
							}
							else
							{
								cmdStr = string.Format("@{0:X2}DAC{1:X1}", io.netAddress, chIndex + 4);
							}
						}
						else if (type == 0)
						{
							cmdStr = string.Format("@{0:X2}EA{1}C{2:X1}", io.netAddress, alarmType, chIndex);
						}
						else
						{
							cmdStr = string.Format("@{0:X2}EA{1}C{2:X1}", io.netAddress, alarmType, chIndex + 4);
						}
					}
					p.cmd = cmdStr;
					// The offline entry stores the text after @ and the address (Substring(3)),
					// with the first character passed as two hex digits. SetCmd hands back the
					// entry index through id, and a negative id yields 15.
					if (io.hasOfflineCmdList && !io.module.remote8K)
					{
						int id = -1;
						string cmd = cmdStr.Substring(3);
						if (type == 0)
						{
							io.SetCmd(ref id, string.Format("{0:X2}", Convert.ToByte(cmdStr[0])), "CH" + chIndex + "LEAK_ALARM_MODE", cmd, ref rstr);
						}
						else
						{
							io.SetCmd(ref id, string.Format("{0:X2}", Convert.ToByte(cmdStr[0])), "CH" + chIndex + "WIRE_ALARM_MODE", cmd, ref rstr);
						}
						if (id < 0)
						{
							err = 15;
						}
						else
						{
							err = 0;
						}
					}
					// Online, the device reply overwrites err and rstr. Offline, rstr comes from
					// SetCmd and is checked the same way.
					if (!io.isOffline)
					{
						err = io.doDCONCmd(p, ref retVal, p.cmd, ref rstr, ref responseTime);
					}
					if (err == 0)
					{
						p.responseTime = responseTime;
						p.rec = rstr;
						// A reply that does not start with ! becomes 12.
						if (rstr[0] != '!')
						{
							err = 12;
						}
					}
				}
				break;
			case 1:
			case 2:
			case 3:
			{
				// The enable coil defaults to 320 plus the channel (0x0140), the same coil
				// Get_LeakageAlarmMode reads for enable status.
				ushort coilAddr = (ushort)(320 + chIndex);
				ushort funCode = 0;
				p.cmdType = 0xb;
				if (type == 0)
				{
					p.cmdName = Var.CHStr(chIndex) + "ENABLE_LEAK_ALARM";
				}
				else
				{
					p.cmdName = Var.CHStr(chIndex) + "ENABLE_WIRE_ALARM";
				}
				// If the table has no entry, the default address is put back after logging, so the
				// write still goes to 320 plus the channel.
				if (!ModbusTable.GetModbus(io, ref p, ref funCode, ref coilAddr))
				{
					Document.TLog(io.module.ID, p.cmdName + " not supported");
					coilAddr = (ushort)(320 + chIndex);
				}
				// Disable only clears the enable coil; the mode coil is left as it was.
				if (alarmType == "D")
				{
					err = ModFun.modWriteSingleCoil(io, ref p, coilAddr, false);
				}
				else
				{
					// Any other alarmType sets the enable coil, then writes the mode coil: true
					// for L, false otherwise, so M and any unknown letter both give momentary. The
					// mode write's result replaces err.
					err = ModFun.modWriteSingleCoil(io, ref p, coilAddr, true);
					p.cmdType = 0xb;
					if (type == 0)
					{
						p.cmdName = Var.CHStr(chIndex) + "LEAK_ALARM_MODE";
					}
					else
					{
						p.cmdName = Var.CHStr(chIndex) + "WIRE_ALARM_MODE";
					}
					if (!ModbusTable.GetModbus(io, ref p, ref funCode, ref coilAddr))
					{
						Document.TLog(io.module.ID, p.cmdName + " not supported");
						// The mode coil defaults to 336 plus the channel (0x0150).
						// Get_LeakageAlarmMode reads it back as coil value + 1.
						coilAddr = (ushort)(336 + chIndex);
					}
					if (alarmType == "L")
					{
						err = ModFun.modWriteSingleCoil(io, ref p, coilAddr, true);
					}
					else
					{
						err = ModFun.modWriteSingleCoil(io, ref p, coilAddr, false);
					}
				}
				break;
			}
			}
			return err;
		}

		public static short ClearLeakage_AlarmLatch(CIO io, ref CmdDebug p, short type, short chIndex)
		{
			short retVal = 0;
			short responseTime = 0;
			short err = 0;
			// Command type 0x14 marks a latch clear, and the names end in _ALARM_LATCH.
			p.cmdType = 0x14;
			if (type == 0)
			{
				p.cmdName = Var.CHStr(chIndex) + "LEAK_ALARM_LATCH";
			}
			else
			{
				p.cmdName = Var.CHStr(chIndex) + "WIRE_ALARM_LATCH";
			}
			switch (io.useProtocol)
			{
			case -1:
			case 0:
				if (io.module.moduleType == (short)Var.ModuleType.XN)
				{
					string cmd = string.Empty;
					string rstr = string.Empty;
					if (io.module.moduleType == (short)Var.ModuleType.XN)
					{
						// chIndex -1 clears every channel with @AACA, whatever the type. Otherwise
						// the command is @AACLCn with wire channels four above, e.g. @01CLC6 for
						// wire channel 2 at address 0x01.
						if (chIndex == -1)
						{
							cmd = string.Format("@{0:X2}CA", io.netAddress);
						}
						else if (type == 0)
						{
							cmd = string.Format("@{0:X2}CLC{1:X1}", io.netAddress, chIndex);
						}
						else
						{
							cmd = string.Format("@{0:X2}CLC{1:X1}", io.netAddress, chIndex + 4);
						}
					}
					p.cmd = cmd;
					// Offline, no stored entry is touched; a !01 reply is assumed and err is 0.
					if (io.isOffline)
					{
						rstr = "!01";
						err = 0;
					}
					else
					{
						err = io.doDCONCmd(p, ref retVal, cmd, ref rstr, ref responseTime);
						if (err == 0)
						{
							p.responseTime = responseTime;
							p.rec = rstr;
							if (rstr[0] != '!')
							{
								err = 12;
							}
						}
					}
				}
				break;
			case 1:
			case 2:
			case 3:
			{
				// The coil address comes only from the module's table. Function 5 (write single
				// coil) is the starting value handed to the lookup.
				ushort funCode = 5;
				ushort coilAddr = 0;
				if (!ModbusTable.GetModbus(io, ref p, ref funCode, ref coilAddr))
				{
					Document.TLog(io.module.ID, p.cmdName + " not supported");
					// Without a table entry there is no coil to write; coil 0 is left alone.
					err = 15;
					break;
				}
				// Writing true to the coil from the table requests the clear.
				err = ModFun.modWriteSingleCoil(io, ref p, coilAddr, true);
				break;
			}
			default:
				// Protocols outside -1 to 3 return 13.
				err = 13;
				break;
			}
			return err;
		}
    }

    public static partial class Var
    {
        // Return codes these copies name: success, bad reply, no such protocol, offline command missing (CIO's codes 0, 12, 13, 15).
        public const short RET_SUCCESS = 0, RET_DATALEN_ERR = 12, CUSTOM_MODE = 13, GET_HUMIDITY_OFFSET_ERR = 15;
    }
}
