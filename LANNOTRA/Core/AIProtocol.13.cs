/*
 * Leakage-alarm, alarm-limit and sensor-port routines are added to AIProtocol. Each method first
 * fills the CmdDebug record p with cmdType and cmdName, then branches on io.useProtocol. Values
 * below 1 build an ASCII command made of '@' or '#', the two-digit hex io.netAddress and a
 * mnemonic; it is sent through io.doDCONCmd, and the reply counts as valid only when its first
 * character matches. Values 1 to 3 resolve an address through ModbusTable.GetModbus, fall back to
 * hard-coded addresses, and call ModFun coil or register routines. Results come back as short
 * codes: 0 on success, 12 for an unexpected reply, 13 from default branches, and 15 when the
 * offline command list yields no id.
 */
using LANNOTRA;
using System;

namespace LANNOTRA
{
	public static partial class AIProtocol
	{
		/// <summary>
		/// Type 0 addresses the leak alarm and any other type addresses the wire alarm. alarmType
		/// "D" disables the alarm, and other letters are passed on as the mode.
		/// </summary>
		public static short Set_Leakage_ChAlarmMode(CIO io, ref CmdDebug p, short type, short chIndex, string alarmType)
		{
			short retVal = 0;
			short responseTime = 0;
			short err = 0;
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
				// Only moduleType -1 builds and sends anything here. For any other module type
				// this case leaves err at 0 and sends nothing.
				if (io.module.moduleType == -1)
				{
					string cmdStr = string.Empty;
					string rstr = string.Empty;
					if (io.module.moduleType == -1)
					{
						if (alarmType == "D")
						{
							if (type == 0)
							{
								// Wire alarms reuse the same command with the channel shifted by
								// 4. For example, netAddress 0x01 with chIndex 2 gives "@01DAC2"
								// for leak and "@01DAC6" for wire.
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
					// The command is recorded in the offline list without its "@AA" prefix
					// (Substring(3)), keyed by the hex of its first character's byte. If the
					// record yields no id the result is 15, but when online doDCONCmd overwrites
					// err, so 15 only survives in offline mode.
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
					if (!io.isOffline)
					{
						err = io.doDCONCmd(p, ref retVal, p.cmd, ref rstr, ref responseTime);
					}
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
				break;
			case 1:
			case 2:
			case 3:
			{
				// 320 + chIndex is the fallback enable-coil address. It is restored explicitly
				// when the table lookup fails, because GetModbus receives avv by ref.
				ushort avv = (ushort)(320 + chIndex);
				ushort cmd = 0;
				p.cmdType = 0xb;
				if (type == 0)
				{
					p.cmdName = Var.CHStr(chIndex) + "ENABLE_LEAK_ALARM";
				}
				else
				{
					p.cmdName = Var.CHStr(chIndex) + "ENABLE_WIRE_ALARM";
				}
				if (!ModbusTable.GetModbus(io, ref p, ref cmd, ref avv))
				{
					Document.TLog(io.module.ID, p.cmdName + " not supported");
					avv = (ushort)(320 + chIndex);
				}
				// "D" only clears the enable coil. Any other mode sets the enable coil and then
				// writes a second, mode coil: true for "L" and false for everything else. Example:
				// chIndex 3, "L", both lookups failing → coil 323 true, then coil 339 true. The
				// returned err is the second write's.
				if (alarmType == "D")
				{
					err = ModFun.modWriteSingleCoil(io, ref p, avv, value: false);
				}
				else
				{
					err = ModFun.modWriteSingleCoil(io, ref p, avv, value: true);
					p.cmdType = 0xb;
					if (type == 0)
					{
						p.cmdName = Var.CHStr(chIndex) + "LEAK_ALARM_MODE";
					}
					else
					{
						p.cmdName = Var.CHStr(chIndex) + "WIRE_ALARM_MODE";
					}
					if (!ModbusTable.GetModbus(io, ref p, ref cmd, ref avv))
					{
						Document.TLog(io.module.ID, p.cmdName + " not supported");
						// 336 + chIndex is the fallback mode-coil address, applied only when the
						// lookup for the *_ALARM_MODE name fails.
						avv = (ushort)(336 + chIndex);
					}
					if (alarmType == "L")
					{
						err = ModFun.modWriteSingleCoil(io, ref p, avv, value: true);
					}
					else
					{
						err = ModFun.modWriteSingleCoil(io, ref p, avv, value: false);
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
				if (io.module.moduleType == -1)
				{
					string cmd = string.Empty;
					string rstr = string.Empty;
					if (io.module.moduleType == -1)
					{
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
					// Offline mode skips the device and treats the latch clear as acknowledged
					// with a fixed "!01" reply.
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
				// After the lookup, the value in cmd is used as the coil address and is written
				// true. cmd starts at 0 before GetModbus is called.
				ushort avv = 5;
				ushort cmd = 0;
				if (!ModbusTable.GetModbus(io, ref p, ref avv, ref cmd))
				{
					Document.TLog(io.module.ID, p.cmdName + " not supported");
				}
				err = ModFun.modWriteSingleCoil(io, ref p, cmd, value: true);
				break;
			}
			default:
				err = 13;
				break;
			}
			return err;
		}

		/// <summary>
		/// Both the raw channel masks (LeakCh, WireCh) and their per-channel expansions are
		/// returned. The expansions go into the caller-supplied byte arrays through
		/// Protocol.toBinary, sized by io.module.aiCh.
		/// </summary>
		public static short Get_Leakage_AlarmStatus(CIO io, ref CmdDebug p, ref uint LeakCh, ref uint WireCh, byte[] LeakBitArr, byte[] WireBitArr)
		{
			short retVal = 0;
			short responseTime = 0;
			short err = 0;
			p.cmdType = -1;
			p.cmdName = "LEAKAGE_ALARM_STATUS";
			switch (io.useProtocol)
			{
			case -1:
			case 0:
			{
				string cmd = string.Empty;
				string rstr = string.Empty;
				if (io.module.moduleType == -1)
				{
					cmd = string.Format("@{0:X2}RAO", io.netAddress);
				}
				p.cmd = cmd;
				if (io.isOffline)
				{
					// In offline mode the reply is synthesized so that the parsing below yields
					// zero masks.
					rstr = "!010000";
					err = 0;
				}
				else
				{
					err = io.doDCONCmd(p, ref retVal, p.cmd, ref rstr, ref responseTime);
				}
				if (err == 0)
				{
					p.responseTime = responseTime;
					p.rec = rstr;
					if (rstr[0] == '!')
					{
						// Only module IDs containing "iSN104" have their masks decoded. Each mask
						// is a single hex nibble: index 6 gives the leak mask and index 5 the wire
						// mask. Example: "!010032" → WireCh 3, LeakCh 2. Other modules only get
						// the '!' check, and their masks stay unchanged.
						if (io.module.ID.IndexOf("iSN104") >= 0)
						{
							LeakCh = Convert.ToUInt16(rstr.Substring(6, 1), 16);
							WireCh = Convert.ToUInt16(rstr.Substring(5, 1), 16);
							Protocol.toBinary(LeakCh, io.module.aiCh, LeakBitArr);
							Protocol.toBinary(WireCh, io.module.aiCh, WireBitArr);
						}
						err = 0;
					}
					else
					{
						err = 12;
					}
				}
				break;
			}
			case 1:
			case 2:
			case 3:
			{
				ushort avv = 1;
				ushort cmd = 288;
				p.cmdType = -1;
				p.cmdName = "LEAK_ALARM_STATUS";
				if (io.isOffline)
				{
					// Offline Modbus reads report no alarms on any channel.
					LeakCh = 0u;
					Protocol.toBinary(LeakCh, io.module.aiCh, LeakBitArr);
					WireCh = 0u;
					Protocol.toBinary(WireCh, io.module.aiCh, WireBitArr);
					err = 0;
				}
				else
				{
					if (!ModbusTable.GetModbus(io, ref p, ref avv, ref cmd))
					{
						Document.TLog(io.module.ID, p.cmdName + " not supported");
					}
					// Only m_Buf[0] is kept, so at most eight coil bits reach each mask.
					byte[] m_Buf = new byte[1];
					short num = io.module.aiCh;
					err = ModFun.modReadCoils(io, ref p, avv, cmd, num, 1, m_Buf);
					if (err == 0)
					{
						LeakCh = m_Buf[0];
						Protocol.toBinary(LeakCh, io.module.aiCh, LeakBitArr);
					}
					p.cmdType = -1;
					p.cmdName = "WIRE_ALARM_STATUS";
					// The wire lookup starts from the avv and cmd values that the leak lookup left
					// behind. If it fails, the method breaks out and returns the leak read's err,
					// leaving WireCh untouched.
					if (!ModbusTable.GetModbus(io, ref p, ref avv, ref cmd))
					{
						Document.TLog(io.module.ID, p.cmdName + " not supported");
						break;
					}
					m_Buf = new byte[1];
					err = ModFun.modReadCoils(io, ref p, avv, cmd, num, 1, m_Buf);
					if (err == 0)
					{
						WireCh = m_Buf[0];
						Protocol.toBinary(WireCh, io.module.aiCh, WireBitArr);
					}
				}
				break;
			}
			}
			return err;
		}

		/// <summary>
		/// In the DCON path the channel is written as one hex digit when the module has at most 16
		/// AI channels, otherwise as two. Each sensor family gets its own Float2Str arguments. A
		/// '+' is prepended only for non-negative limits. Sensor types not listed leave the value
		/// string empty.
		/// </summary>
		public static short SetSensorAlarmLimit(CIO io, ref CmdDebug p, short chIndex, short HiLo, float limit, SensorType sensor)
		{
			short retVal = 0;
			short responseTime = 0;
			int id = -1;
			string str = string.Empty;
			short err = 0;
			p.cmdType = 0xb;
			p.cmdName = Var.CHStr(chIndex) + Var.HiLoStr[HiLo] + "ALARM_LIMIT";
			switch (io.useProtocol)
			{
			case -1:
			case 0:
				if (io.module.moduleType == -1)
				{
					string cmd = string.Empty;
					string rstr = string.Empty;
					string s = "0";
					s = ((io.module.aiCh <= 16) ? chIndex.ToString("X1") : chIndex.ToString("X2"));
					switch (sensor)
					{
					case SensorType.Temperature:
					case SensorType.Humidity:
					case SensorType.WinSpeed:
					case SensorType.RainInsensity:
						if (limit >= 0f)
						{
							str = $"+{Utility.Float2Str(limit, 3, 2)}";
						}
						else
						{
							str = $"{Utility.Float2Str(limit, 3, 2)}";
						}
						break;
					case SensorType.ATM:
					case SensorType.Altitude:
					case SensorType.RainAmount:
						if (limit >= 0f)
						{
							str = $"+{Utility.Float2Str(limit, 4, 1)}";
						}
						else
						{
							str = $"{Utility.Float2Str(limit, 4, 1)}";
						}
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
						if (limit >= 0f)
						{
							str = $"+{Utility.Float2Str(limit, 5, 0)}";
						}
						else
						{
							str = $"{Utility.Float2Str(limit, 5, 0)}";
						}
						break;
					case SensorType.Lux:
						if (limit >= 0f)
						{
							str = $"+{Utility.Float2Str(limit, 6, -1)}";
						}
						else
						{
							str = $"{Utility.Float2Str(limit, 6, -1)}";
						}
						break;
					}
					// HiLo 1 selects "HI" and any other value selects "LO". Example: address 0x01,
					// channel 2, value "+030.00" → "@01HI+030.00C2".
					cmd = ((HiLo != 1) ? string.Format("@{0:X2}LO{1}C{2}", io.netAddress, str, s) : string.Format("@{0:X2}HI{1}C{2}", io.netAddress, str, s));
					p.cmd = cmd;
					if (io.hasOfflineCmdList && !io.module.remote8K)
					{
						id = -1;
						string cmd2 = cmd.Substring(3);
						string cmdDescription = string.Empty;
						cmdDescription = ((HiLo == 0) ? $"CH{chIndex}_LOW_ALARM_LIMIT" : $"CH{chIndex}_HIGH_ALARM_LIMIT");
						io.SetCmd(ref id, string.Format("{0:X2}", Convert.ToByte(cmd[0])), cmdDescription, cmd2, ref rstr);
						if (id < 0)
						{
							err = 15;
						}
						else
						{
							err = 0;
						}
					}
					if (!io.isOffline)
					{
						err = io.doDCONCmd(p, ref retVal, p.cmd, ref rstr, ref responseTime);
					}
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
				break;
			case 1:
			case 2:
			case 3:
			{
				ushort avv = 0;
				ushort cmd = 0;
				if (!ModbusTable.GetModbus(io, ref p, ref cmd, ref avv))
				{
					// Fallback addresses are used only when the table lookup fails. chIndex -1
					// means the module-wide limit: 224 for low, 225 for high. Per-channel
					// addresses are 224 + ch for high and 232 + ch for low.
					if (chIndex == -1)
					{
						avv = ((HiLo == 0) ? ((ushort)224) : ((ushort)225));
					}
					else
					{
						avv = ((HiLo != 0) ? ((ushort)(224 + chIndex)) : ((ushort)(232 + chIndex)));
					}
				}
				// Lux and Altitude are written as a 32-bit value. Every other sensor is cast to
				// short, which truncates the fraction (25.7 → 25). No scaling is applied on this
				// side.
				err = ((sensor != SensorType.Lux && sensor != SensorType.Altitude) ? ModFun.modWriteInt(io, ref p, avv, (short)limit) : ModFun.modWriteLong(io, ref p, avv, (uint)limit, isFloat: false));
				break;
			}
			default:
				err = 13;
				break;
			}
			return err;
		}

		public static short GetSensorAlarmLimit(CIO io, ref CmdDebug p, short chIndex, short HiLo, ref float limit, SensorType sensor)
		{
			short retVal = 0;
			short responseTime = 0;
			int id = -1;
			string str = string.Empty;
			short err = 0;
			string s = string.Empty;
			p.cmdType = 10;
			if (chIndex == -1)
			{
				p.cmdName = Var.HiLoStr[HiLo] + "ALARM_LIMIT";
			}
			else
			{
				p.cmdName = Var.CHStr(chIndex) + Var.HiLoStr[HiLo] + "ALARM_LIMIT";
			}
			if (io.useProtocol < 1)
			{
				string cmd = string.Empty;
				str = string.Empty;
				if (io.module.moduleType == -1)
				{
					if (chIndex == -1)
					{
						cmd = ((HiLo == 0) ? string.Format("@{0:X2}RL", io.netAddress) : string.Format("@{0:X2}RH", io.netAddress));
					}
					else
					{
						string s2 = chIndex.ToString();
						s2 = ((io.module.aiCh <= 16) ? chIndex.ToString("X") : chIndex.ToString("X2"));
						cmd = ((HiLo != 0) ? string.Format("@{0:X2}RHC{1}", io.netAddress, s2) : string.Format("@{0:X2}RLC{1}", io.netAddress, s2));
					}
				}
				p.cmd = cmd;
				if (io.hasOfflineCmdList && !io.module.remote8K)
				{
					id = -1;
					string cmdDescription = string.Empty;
					cmdDescription = ((chIndex != -1) ? ((HiLo != 0) ? $"CH{chIndex}_HIGH_ALARM_LIMIT" : $"CH{chIndex}_LOW_ALARM_LIMIT") : ((HiLo != 0) ? "SET_HIGH_ALARM_LIMIT" : "SET_LOW_ALARM_LIMIT"));
					s = io.GetCmd(cmdDescription, ref id);
					if (s == string.Empty || id < 0)
					{
						err = 15;
					}
					else
					{
						// The reply is rebuilt from the stored offline entry. The two hex digits
						// before the entry's last character become the reply's first character,
						// and seven characters from index 4 become the value. Example: stored
						// "40LO+025.0021F" → '!' and "+025.00", so with address 1 the reply is
						// "!01+025.00".
						string h2 = Convert.ToChar(Convert.ToByte(s.Substring(s.Length - 3, 2), 16)).ToString();
						string l2 = s.Substring(4, 7);
						str = $"{h2}{io.netAddress:X2}{l2}";
						err = 0;
					}
				}
				if (!io.isOffline)
				{
					err = io.doDCONCmd(p, ref retVal, p.cmd, ref str, ref responseTime);
				}
				if (err == 0)
				{
					p.responseTime = responseTime;
					p.rec = str;
					if (str.Length > 0 && str[0] == '!')
					{
						// The value after the "!AA" prefix is parsed with Var.provider. A period
						// is searched first, then a comma. wPoint counts the digits after the
						// separator, and -1 means none. Example: "!01+025.00" has '.' at 7, so idx
						// is 8 and wPoint is 10 - 8 = 2.
						limit = Convert.ToSingle(str.Substring(3), Var.provider);
						int idx = 2;
						if (str.IndexOf(".") >= 0)
						{
							idx = str.IndexOf(".") + 1;
						}
						else if (str.IndexOf(",") >= 0)
						{
							idx = str.IndexOf(",") + 1;
						}
						else if (str.IndexOf(".") < 0)
						{
							idx = -1;
						}
						else if (str.IndexOf(",") < 0)
						{
							idx = -1;
						}
						int ch = 0;
						// Module-wide limits (chIndex -1) share slot 0 of alarmDotPoint with
						// channel 0. The slot is created on first use.
						ch = ((chIndex != -1) ? chIndex : 0);
						if (io.module.alarmDotPoint[ch] == null)
						{
							io.module.alarmDotPoint[ch] = new alarmWPoint();
						}
						if (idx == -1)
						{
							io.module.alarmDotPoint[ch].wPoint = -1;
						}
						else
						{
							io.module.alarmDotPoint[ch].wPoint = (short)(str.Length - idx);
						}
						// The offline list's set-command entry is rewritten from the value just
						// read, in the form "40" + LO/HI + value [+ "C" + channel] + "21F". Its
						// description is then updated to the parsed limit.
						if (io.hasOfflineCmdList && !io.module.remote8K)
						{
							id = -1;
							string cmdDescription2 = string.Empty;
							s = string.Empty;
							string l3 = string.Empty;
							string commandBuf = string.Empty;
							if (chIndex == -1)
							{
								if (HiLo == 0)
								{
									cmdDescription2 = "SET_LOW_ALARM_LIMIT";
									s = io.GetCmd(cmdDescription2, ref id);
									commandBuf = str.Substring(3);
									l3 = $"40LO{commandBuf}21F";
									io.UpdateCmd(ref id, cmdDescription2, l3);
								}
								else
								{
									cmdDescription2 = "SET_HIGH_ALARM_LIMIT";
									s = io.GetCmd(cmdDescription2, ref id);
									commandBuf = str.Substring(3);
									l3 = $"40HI{commandBuf}21F";
									io.UpdateCmd(ref id, cmdDescription2, l3);
								}
							}
							else if (HiLo == 0)
							{
								cmdDescription2 = "CH" + chIndex + "_LOW_ALARM_LIMIT";
								s = io.GetCmd(cmdDescription2, ref id);
								commandBuf = str.Substring(3);
								l3 = "40LO" + commandBuf + "C" + chIndex + "21F";
								io.UpdateCmd(ref id, cmdDescription2, l3);
							}
							else
							{
								cmdDescription2 = "CH" + chIndex + "_HIGH_ALARM_LIMIT";
								s = io.GetCmd(cmdDescription2, ref id);
								commandBuf = str.Substring(3);
								l3 = "40HI" + commandBuf + "C" + chIndex + "21F";
								io.UpdateCmd(ref id, cmdDescription2, l3);
							}
							str = limit.ToString();
							io.UpdateDescr(ref io, cmdDescription2, str);
						}
						err = 0;
					}
					else
					{
						err = 12;
					}
				}
				return err;
			}
			p.cmdType = 10;
			int alarm = 0;
			if (chIndex == -1)
			{
				p.cmdName = Var.HiLoStr[HiLo] + "ALARM_LIMIT";
			}
			else
			{
				p.cmdName = Var.CHStr(chIndex) + Var.HiLoStr[HiLo] + "ALARM_LIMIT";
			}
			ushort avv = 0;
			ushort cmd2 = 3;
			str = string.Empty;
			if (!ModbusTable.GetModbus(io, ref p, ref cmd2, ref avv))
			{
				Document.TLog(io.module.ID, p.cmdName + " not supported");
				if (chIndex == -1)
				{
					avv = ((HiLo == 0) ? ((ushort)224) : ((ushort)225));
				}
				else
				{
					avv = ((HiLo != 0) ? ((ushort)(224 + chIndex)) : ((ushort)(232 + chIndex)));
				}
			}
			// Lux and Altitude are read as 32 bits. Other sensors read 16 bits and reinterpret
			// them as signed, so a raw 65436 becomes -100.
			if (sensor == SensorType.Altitude || sensor == SensorType.Lux)
			{
				uint start = 0u;
				err = ModFun.modReadLong(io, ref p, cmd2, avv, ref start, false);
				if (err == 0)
				{
					alarm = (int)start;
					err = 0;
				}
			}
			else
			{
				ushort start2 = 0;
				err = ModFun.modReadInt(io, ref p, cmd2, avv, ref start2);
				if (err == 0)
				{
					alarm = (short)start2;
					err = 0;
				}
			}
			// Scaling depends on sensor family. Temperature-type values are in hundredths (2550 →
			// 25.5) and ATM-type values in tenths. The remaining listed families are used as read.
			// Because alarm starts at 0, a failed read still yields a limit of 0 for listed
			// sensors, and that 0 is still written to the description below.
			switch (sensor)
			{
			case SensorType.Temperature:
			case SensorType.Humidity:
			case SensorType.WinSpeed:
			case SensorType.RainInsensity:
				limit = alarm / 100f;
				break;
			case SensorType.ATM:
			case SensorType.Altitude:
			case SensorType.RainAmount:
				limit = alarm / 10f;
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
				limit = alarm;
				break;
			case SensorType.Lux:
				limit = alarm;
				break;
			}
			str = limit.ToString();
			io.UpdateDescr(ref io, p.cmdName, str);
			if (!io.hasFinishFirstUpdate)
			{
				CmdDebug cmd3 = new CmdDebug("SET");
				cmd3.needUpdateSetCmd = true;
				cmd3.needUpdateSetCmd = false;
			}
			return err;
		}

		/// <summary>
		/// Unlike SetSensorAlarmLimit, the value always gets a '+' and uses a single Float2Str
		/// format. The channel is masked to its low nibble, so chIndex 17 is sent as "1". HiLo 1
		/// selects "HI" and any other value selects "LO".
		/// </summary>
		public static short SetGASAlarmLimit(CIO io, ref CmdDebug p, short chIndex, short HiLo, float limit)
		{
			short retVal = 0;
			short responseTime = 0;
			int id = -1;
			string str = string.Empty;
			short err = 0;
			p.cmdType = 0xb;
			p.cmdName = Var.CHStr(chIndex) + Var.HiLoStr[HiLo] + "ALARM_LIMIT";
			switch (io.useProtocol)
			{
			case -1:
			case 0:
				if (io.module.moduleType == -1)
				{
					string cmd = string.Empty;
					string rstr = string.Empty;
					if (io.module.moduleType == -1)
					{
						str = $"+{Utility.Float2Str(limit, 5, 0)}";
						cmd = ((HiLo != 1) ? string.Format("@{0:X2}LO{1}C{2:X}", io.netAddress, str, chIndex & 0xF) : string.Format("@{0:X2}HI{1}C{2:X}", io.netAddress, str, chIndex & 0xF));
					}
					p.cmd = cmd;
					if (io.hasOfflineCmdList && !io.module.remote8K)
					{
						id = -1;
						string cmd2 = cmd.Substring(3);
						string cmdDescription = string.Empty;
						cmdDescription = ((HiLo == 0) ? $"CH{chIndex}_LOW_ALARM_LIMIT" : $"CH{chIndex}_HIGH_ALARM_LIMIT");
						io.SetCmd(ref id, string.Format("{0:X2}", Convert.ToByte(cmd[0])), cmdDescription, cmd2, ref rstr);
						if (id < 0)
						{
							err = 15;
						}
						else
						{
							err = 0;
						}
					}
					if (!io.isOffline)
					{
						err = io.doDCONCmd(p, ref retVal, p.cmd, ref rstr, ref responseTime);
					}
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
				break;
			case 1:
			case 2:
			case 3:
			{
				// No table lookup is done here. High limits go to 224 + chIndex and low limits to
				// 232 + chIndex, written as a truncated short.
				ushort avv = 0;
				if (HiLo != 0)
				{
					avv = (ushort)(224 + chIndex);
				}
				else
				{
					avv = (ushort)(232 + chIndex);
				}
				err = ModFun.modWriteInt(io, ref p, avv, (short)limit);
				break;
			}
			default:
				err = 13;
				break;
			}
			return err;
		}

		/// <summary>
		/// The count is the two hex digits after "!AA", so "!0103" gives 3. In offline mode the
		/// reply stays empty, so the length check turns the result into 12.
		/// </summary>
		public static short GetCH_DefinedSensorCnt(CIO io, ref CmdDebug p, int port, ref ushort sensorCnt)
		{
			short retVal = 0;
			short responseTime = 0;
			short err = 0;
			p.cmdType = 10;
			p.cmdName = "PORT_" + port + "_SENSOR_COUNT";
			if (io.useProtocol < 1)
			{
				string cmd = string.Empty;
				string rstr = string.Empty;
				if (io.module.moduleType == -1)
				{
					cmd = $"@{io.netAddress:X2}NS{port:X}";
				}
				p.cmd = cmd;
				if (io.hasOfflineCmdList && !io.module.remote8K)
				{
					err = 0;
				}
				if (!io.isOffline)
				{
					err = io.doDCONCmd(p, ref retVal, p.cmd, ref rstr, ref responseTime);
				}
				if (err == 0)
				{
					p.responseTime = responseTime;
					p.rec = rstr;
					if (rstr.Length > 0 && rstr[0] == '!')
					{
						sensorCnt = Convert.ToUInt16(rstr.Substring(3, 2), 16);
						err = 0;
					}
					else
					{
						err = 12;
					}
				}
				return err;
			}
			ushort avv = 0;
			ushort cmd2 = 4;
			// In Modbus the count is one register read at address port + 80, and its value is
			// mirrored into the description.
			ushort addr = (ushort)(port + 80);
			err = ModFun.modReadInt(io, ref p, cmd2, addr, ref avv);
			if (err == 0)
			{
				sensorCnt = avv;
				io.UpdateDescr(ref io, p.cmdName, sensorCnt.ToString());
			}
			return err;
		}

		/// <summary>
		/// The rescan is only acknowledged, with no data returned. cmdName is set only in the
		/// Modbus path, where the coil whose address equals the port number is set true.
		/// </summary>
		public static short ReScanCH_Sensor(CIO io, ref CmdDebug p, int port)
		{
			short retVal = 0;
			short responseTime = 0;
			short err = 0;
			p.cmdType = 0xb;
			if (io.useProtocol < 1)
			{
				string cmd = string.Empty;
				string rstr = string.Empty;
				if (io.module.moduleType == -1)
				{
					cmd = $"@{io.netAddress:X2}RS{port:X}";
				}
				p.cmd = cmd;
				if (!io.isOffline)
				{
					err = io.doDCONCmd(p, ref retVal, p.cmd, ref rstr, ref responseTime);
				}
				if (err == 0)
				{
					p.responseTime = responseTime;
					p.rec = rstr;
					if (rstr.Length > 0 && rstr[0] == '!')
					{
						err = 0;
					}
					else
					{
						err = 12;
					}
				}
				return err;
			}
			p.cmdName = "RE_SCAN_SENSOR_PORT_" + port;
			ushort avv = (ushort)port;
			err = ModFun.modWriteSingleCoil(io, ref p, avv, value: true);
			return err;
		}

		/// <summary>
		/// The serial number is the 16 characters after "!AA". In the DCON command the port is one
		/// hex digit and the sensor index two.
		/// </summary>
		public static short GetCH_DefinedSensorSerialNo(CIO io, ref CmdDebug p, int port, int sensorIndex, ref string serialNo)
		{
			short retVal = 0;
			short responseTime = 0;
			short err = 0;
			p.cmdType = 10;
			p.cmdName = "PORT_" + port + "SENSORINDEX_" + sensorIndex + "_SERIALNUMBER";
			if (io.useProtocol < 1)
			{
				string cmd = string.Empty;
				string rstr = string.Empty;
				if (io.module.moduleType == -1)
				{
					cmd = $"@{io.netAddress:X2}SN{port:X1}{sensorIndex:X2}";
				}
				p.cmd = cmd;
				if (!io.isOffline)
				{
					err = io.doDCONCmd(p, ref retVal, p.cmd, ref rstr, ref responseTime);
				}
				if (err == 0)
				{
					p.responseTime = responseTime;
					p.rec = rstr;
					if (rstr.Length > 0 && rstr[0] == '!')
					{
						serialNo = rstr.Substring(3, 16);
						err = 0;
					}
					else
					{
						err = 12;
					}
				}
				return err;
			}
			ushort[] values = new ushort[4];
			ushort cmd2 = 4;
			// Each port spans 80 registers starting at 160, and each sensor spans 4. Example: port
			// 1, sensor 2 → 80 + 8 + 160 = 248.
			ushort addr = (ushort)(port * 80 + sensorIndex * 4 + 160);
			err = ModFun.modReadRegisters(io, ref p, cmd2, addr, 4, values);
			if (err == 0)
			{
				// The highest register (values[3]) comes first in the string, giving 16 hex
				// digits.
				serialNo = $"{values[3]:X4}{values[2]:X4}{values[1]:X4}{values[0]:X4}";
				io.UpdateDescr(ref io, p.cmdName, serialNo);
			}
			return err;
		}

		/// <summary>
		/// This is the only command here that starts with '#'. A valid reply begins with '&gt;'
		/// followed by the decimal value. In offline mode ai is forced to 0 in both protocols.
		/// </summary>
		public static short GetCH_SensorAI(CIO io, ref CmdDebug p, int port, int sensorIndex, ref float ai)
		{
			short retVal = 0;
			short responseTime = 0;
			short err = 0;
			p.cmdType = -1;
			p.cmdName = Var.CHStr(sensorIndex) + "SENSOR_AI";
			if (io.useProtocol < 1)
			{
				string cmd = string.Empty;
				string rstr = string.Empty;
				if (io.module.moduleType == -1)
				{
					cmd = $"#{io.netAddress:X2}{port:X1}{sensorIndex:X2}";
				}
				p.cmd = cmd;
				if (io.hasOfflineCmdList && !io.module.remote8K)
				{
					err = 0;
				}
				if (!io.isOffline)
				{
					err = io.doDCONCmd(p, ref retVal, p.cmd, ref rstr, ref responseTime);
				}
				if (err == 0)
				{
					p.responseTime = responseTime;
					p.rec = rstr;
					if (io.isOffline)
					{
						ai = 0f;
						err = 0;
					}
					else if (rstr[0] == '>')
					{
						ai = Convert.ToSingle(rstr.Substring(1), Var.provider);
						err = 0;
					}
					else
					{
						err = 12;
					}
				}
				return err;
			}
			ushort avv = 0;
			ushort cmd2 = 4;
			// Each port spans 20 registers, one per sensor index. The raw value is unsigned
			// hundredths, so port 2, sensor 3 reads address 43, and a raw value of 2534 becomes
			// 25.34.
			ushort addr = (ushort)(port * 20 + sensorIndex);
			if (io.isOffline)
			{
				ai = 0f;
				err = 0;
				return err;
			}
			err = ModFun.modReadInt(io, ref p, cmd2, addr, ref avv);
			if (err == 0)
			{
				ai = avv / 100f;
			}
			return err;
		}

		/// <summary>
		/// In DCON the count is the two hex digits after "!AA". In Modbus it is one register at 96
		/// + port (port 2 → 98), mirrored into the description.
		/// </summary>
		public static short GetCH_UndefinedSensorCount(CIO io, ref CmdDebug p, int port, ref ushort cnt)
		{
			short retVal = 0;
			short responseTime = 0;
			short err = 0;
			p.cmdType = 10;
			p.cmdName = "PORT_" + port + "_NEWSENSOR_COUNT";
			if (io.useProtocol < 1)
			{
				string cmd = string.Empty;
				string rstr = string.Empty;
				if (io.module.moduleType == -1)
				{
					cmd = $"@{io.netAddress:X2}NSN{port:X1}";
				}
				p.cmd = cmd;
				if (!io.isOffline)
				{
					err = io.doDCONCmd(p, ref retVal, p.cmd, ref rstr, ref responseTime);
				}
				if (err == 0)
				{
					p.responseTime = responseTime;
					p.rec = rstr;
					if (rstr.Length > 0 && rstr[0] == '!')
					{
						cnt = Convert.ToUInt16(rstr.Substring(3, 2), 16);
						err = 0;
					}
					else
					{
						err = 12;
					}
				}
				return err;
			}
			ushort num = 0;
			ushort start = 4;
			ushort avv = 96;
			ushort cmd2 = (ushort)(port + avv);
			err = ModFun.modReadInt(io, ref p, start, cmd2, ref num);
			if (err == 0)
			{
				cnt = num;
				io.UpdateDescr(ref io, p.cmdName, cnt.ToString());
			}
			return err;
		}
	}
}
