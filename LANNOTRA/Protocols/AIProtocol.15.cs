/*
 * Reads and writes a device's LED mode, software watchdog enable flag and moving-average setting
 * through a CIO connection, and records the sent command, reply text and response time in the
 * CmdDebug passed by reference. Each method branches on io.useProtocol: -1 and 0 take the ASCII
 * command path through doDCONCmd, 1 to 3 take the Modbus path, and any other value returns
 * ErrIndexOutRange. On the Modbus path, ModbusTool.GetModbusCmd may fill addr and offset through
 * ref. When it returns false, the LED and watchdog methods log "not supported" and send a
 * hand-built hex frame with doModbusCmd. The getters also write a readable value into the module
 * description with UpdateDescr, and every method returns a SubmitReturn code where 0 is success.
 */
using System;

namespace LANNOTRA
{
	public static class AIProtocol
	{

		/// <summary>
		/// On the ASCII path, with netAddress 1 and ledMode 2, the command is "$0182". When an
		/// offline command list is kept and the module is not remote8K, the command is registered
		/// with SetCmd under "SET_LED_MODE". It is then sent only when the connection is online.
		/// </summary>
		public static short SetLEDMode(CIO io, ref CmdDebug p, short ledMode, short ledFormat)
		{
			short ret = 0;
			short ms = 0;
			short err = 0;
			string cmdResult = string.Empty;
			string cmdResult2 = string.Empty;

			p.cmdType = CmdType.CMD_LED_MODE;
			p.cmdName = "LED_MODE";
			switch (io.useProtocol)
			{
				case -1:
				case (short)0x00:
					if (io.module.moduleType == -1)
					{
						string cmd = string.Empty;
						if (io.module.moduleType == -1)
						{
							// X1 sets a minimum of one hex digit, so a mode above 15 produces two
							// digits.
							cmd = string.Format("${0:X2}8{1:X1}", io.netAddress, ledMode);
						}

						p.cmd = cmd;
						if (io.hasOfflineCmdList == true && io.module.remote8K == false)
						{
							int j = -1;
							// Substring(3) drops the '$' and the two address characters, so
							// "$0182" leaves "82".
							string offlineCmdData = cmd.Substring(3);							
							// The first character is passed as its two-digit hex code, which is
							// "24" for '$'.
							io.SetCmd(ref j, string.Format("{0:X2}", (byte)cmd[0]), "SET_LED_MODE", offlineCmdData, ref cmdResult2);
							if (j < 0)
							{
								err = (short)SubmitReturn.ErrCommandNotFound;
							}
							else
							{
								err = (short)0;
							}
						}

						// When offline, err keeps the result of the offline-list step and nothing
						// is sent to the device.
						if (io.isOffline == false)
						{
							err = io.doDCONCmd(p, ref ms, p.cmd, ref cmdResult2, ref ret);
						}
						if (err == (short)0x00)
						{
							p.responseTime = ret;
							p.rec = cmdResult2;
							// The reply is accepted only if it starts with '!'; no other part of
							// it is checked.
							if (cmdResult2[0] != '!')
							{
								err = (short)SubmitReturn.ErrCommandInvalidResponse;
							}
						}
					}
				break;
				case (short)1:
				case (short)2:
				case (short)3:

					// These are defaults that GetModbusCmd can replace through its ref arguments.
					ushort addr = (ushort)Var.AddrTypes.DIA_T_LED_status;
					ushort offset = 494;
					string cmd1 = string.Empty, cmd2 = string.Empty;

					if (!ModbusTool.GetModbusCmd(io, ref p,  -1, 1, ref addr, ref offset))
					{
						Document.TLog(io.module.ID, p.cmdName + " not supported");

						// The fallback frame depends on the module ID. IDs containing "7033" get a
						// frame with function byte 32 followed by mode and format bytes, and all
						// other IDs get a fixed frame ending in the mode byte. ledFormat is used
						// only in the "7033" frame and in the display-register frame below.
						if(io.module.ID.IndexOf("7033") >= 0)
						{
							addr = (ushort)Var.AddrTypes.HoldingRegister_led_display;
							p.cmd = string.Format("{0:X2} {1:X2} 32 {2:X2} {3:X2}", io.netAddress, addr,(byte)ledMode,ledFormat);
						}
						else
						{
							addr = (ushort)Var.AddrTypes.DIA_T_LED_status;
							p.cmd = string.Format("{0:X2} {1:X2} 01 EE 00 {2:X2}", io.netAddress, addr,(byte)ledMode);
						}

						// The space-separated hex text is turned into bytes. ms receives the reply
						// length, which limits how much of the 1024-byte buffer is rendered into
						// p.rec.
						byte[] strToModbus = Protocol.ModbusStrToByte(p.cmd);
						byte[] recToModbus = new byte[1024];

						err = io.doModbusCmd(p, (short)strToModbus.Length, strToModbus, ref ms, recToModbus, ref ret);
						if (err == (short)SubmitReturn.ErrNone)
						{
							p.responseTime = ret;
							p.rec =Protocol.ModbusByteToStr(recToModbus, ms);
							err = (short)SubmitReturn.ErrNone;
						}
						else
						{
							// Response time and reply text are recorded even when the exchange
							// fails, so the debug record shows the failed reply.
							p.responseTime = ret;
							p.rec = Protocol.ModbusByteToStr(recToModbus, ms);
						}
					}
					else
					{
						// If the lookup returns the LED display holding register, the same
						// mode/format frame is sent. Otherwise only the mode is written as an
						// integer at the offset the lookup returned.
						if (addr == (ushort)Var.AddrTypes.HoldingRegister_led_display )
						{
							p.cmd = string.Format("{0:X2} {1:X2} 32 {2:X2} {3:X2}", io.netAddress, addr,(byte)ledMode,ledFormat);

							byte[] strToModbus = Protocol.ModbusStrToByte(p.cmd);
							byte[] recToModbus = new byte[1024];

							err = io.doModbusCmd(p, (short)strToModbus.Length, strToModbus, ref ms, recToModbus, ref ret);
							if (err == (short)SubmitReturn.ErrNone)
							{
								p.responseTime = ret;
								p.rec = Protocol.ModbusByteToStr(recToModbus, ms);
								err = (short)SubmitReturn.ErrNone;
							}
							else
							{
								p.responseTime = ret;
								p.rec = Protocol.ModbusByteToStr(recToModbus, ms);
							}
						}
						else
						{
							err = ModFun.modWriteInt(io, ref p, offset, ledMode);
						}
					}
				break;

				default:
					err = (short)SubmitReturn.ErrIndexOutRange;
				break;
			}

			return err;
		}


		/// <summary>
		/// On the ASCII path, with netAddress 1, the query is "$018". On success ledMode comes from
		/// one hex digit of the reply, so the reply "!012" gives a mode of 2.
		/// </summary>
		public static short GetLEDMode(CIO io, ref CmdDebug p, ref short ledMode, ref short ledFormat)
		{
			short ret = 0;
		    short ms = 0;
			short err = (short)0x00;
			int cmdIndex = -1;
			string cmdResult2 = string.Empty;

			p.cmdType = CmdType.CMD_GET_LED_MODE;
			p.cmdName = "LED_MODE";
			switch (io.useProtocol)
			{
				case -1:
				case (short)0x00:
					string cmd = string.Empty;
					string offlineCmd = string.Empty;
					if (io.module.moduleType == -1)
					{						
						if (io.module.moduleType == -1)
						{
							cmd = string.Format("${0:X2}8", io.netAddress);
						}

						p.cmd = cmd;
						if (io.hasOfflineCmdList == true && io.module.remote8K == false)
						{
							cmdIndex = -1;

							// Get offline command 
							cmdResult2 = io.GetCmd("SET_LED_MODE", ref cmdIndex);
							if (cmdResult2 == string.Empty || cmdIndex < 0)
							{
								err = (short)SubmitReturn.ErrCommandNotFound;
							}
							else
							{
								// The two hex digits before the last character of the stored
								// record become one character. With a record ending in "21F", as
								// written further down, they give '!'. The rebuilt text is then
								// '!', the address and one stored data character, which lets it
								// pass the '!' check when offline.
								string lastByte = Convert.ToChar(Convert.ToByte(cmdResult2.Substring(cmdResult2.Length - 3, 2),16)).ToString();
								string offlineCmdData = string.Empty;
								offlineCmdData = cmdResult2.Substring(3, 1);
								offlineCmd = string.Format("{0}{1:X2}{2}",  lastByte, io.netAddress, offlineCmdData);
								err = (short)SubmitReturn.ErrNone;
							}
						}

						if (io.isOffline == false)
						{
							// When online, the device reply overwrites the text rebuilt from the
							// offline record.
							err = io.doDCONCmd(p, ref ms, p.cmd, ref offlineCmd, ref ret);
						}

						if (err == (short)SubmitReturn.ErrNone)
						{
							p.responseTime = ret;
							p.rec = offlineCmd;
							if (offlineCmd[0] == '!')
							{
								ledMode = Convert.ToInt16(offlineCmd.Substring(3, 1),16);
								// After a good read, the offline record is rewritten as "248",
								// then the reply data after the address, then "21F". The
								// description is set to the mode in decimal, so later offline
								// reads return this value.
								if (io.hasOfflineCmdList == true && io.module.remote8K == false)
								{
									cmdIndex = -1;

									// Get offline command 
									cmdResult2 = io.GetCmd("SET_LED_MODE", ref cmdIndex);
									string second = offlineCmd.Substring(3);
									cmdResult2 = "248" + second + "21F";
									string oldData ="";
									oldData = io.UpdateCmd(ref cmdIndex, "SET_LED_MODE", cmdResult2);
									string newData = ledMode.ToString();
									io.UpdateDescr(ref io, "SET_LED_MODE", newData);
								}
							
								err = (short)SubmitReturn.ErrNone;
							}
							else
							{
								err = (short)SubmitReturn.ErrCommandInvalidResponse;
							}
						}
					}
				break;

				case (short)1:
				case (short)2:
				case (short)3:

					// As in SetLEDMode, these defaults may be replaced by GetModbusCmd.
					ushort addr = 3;
					ushort offset = 494;

					string cmd1 = string.Empty, cmd2 = string.Empty;

					if (!ModbusTool.GetModbusCmd(io, ref p,  -1, 1, ref addr, ref offset))
					{
						Document.TLog(io.module.ID, p.cmdName + " not supported");

						if(io.module.ID.IndexOf("7033") >= 0)
						{
							addr = (ushort)Var.AddrTypes.HoldingRegister_led_display;
							p.cmd = string.Format("{0:X2} {1:X2} 31", io.netAddress, addr);
						}
						else
						{
							addr = 3;
							p.cmd = string.Format("{0:X2} {1:X2} 01 EE 00 01", io.netAddress, addr);
						}

						byte[] strToModbus = Protocol.ModbusStrToByte(p.cmd);
						byte[] recToModbus = new byte[1024];

						err = io.doModbusCmd(p, (short) strToModbus.Length, strToModbus, ref  ms, recToModbus, ref ret);
						if (err == (short)SubmitReturn.ErrNone)
						{
							// A "7033" reply carries the mode in byte 3 and the format in byte 4,
							// while other modules carry the mode in byte 4. ledFormat is left
							// unchanged for other modules.
							if(io.module.ID.IndexOf("7033") >= 0)
							{
								ledMode   = recToModbus[3];
								ledFormat = recToModbus[4];
							}
							else
								ledMode   = recToModbus[4];
							
							p.responseTime = ret;
							p.rec = Protocol.ModbusByteToStr(recToModbus,ms);
							err = (short)SubmitReturn.ErrNone;
						}
						else
						{
							p.responseTime = ret;
							p.rec = Protocol.ModbusByteToStr(recToModbus,ms);
						}

					}
					else
					{
						if (addr == (ushort)Var.AddrTypes.HoldingRegister_led_display )
						{
							p.cmd = string.Format("{0:X2} {1:X2} 31", io.netAddress, addr);
							byte[] strToModbus = Protocol.ModbusStrToByte(p.cmd);
							byte[] recToModbus = new byte[1024];
							err = io.doModbusCmd(p, (short) strToModbus.Length, strToModbus, ref  ms, recToModbus, ref ret);
							if(err == (short)SubmitReturn.ErrNone)
							{
								ledMode   =recToModbus[3];
								ledFormat = recToModbus[4];

								p.responseTime = ret;
								p.rec = Protocol.ModbusByteToStr(recToModbus,ms);
								err = (short)SubmitReturn.ErrNone;
							}
							else
							{
								p.responseTime = ret;
								p.rec = Protocol.ModbusByteToStr(recToModbus,ms);
							}
							// The description is written even when the exchange failed, using
							// whatever mode and format values are held at that point.
							cmd1 = "Mode " + ledMode.ToString() + ", Format " + ledFormat.ToString();
							io.UpdateDescr(ref io, p.cmdName, cmd1);							
						}
						else
						{
							// This register read only updates ledMode; on failure the caller's
							// value stays and still goes into the description.
							ushort buffer = 0x00;
							err = ModFun.modReadInt(io, ref p, addr, offset, ref buffer);
							if (err == (short)SubmitReturn.ErrNone)
							{
								ledMode = (short)buffer;
								err = (short)SubmitReturn.ErrNone;
							}

							cmd1 = ledMode.ToString();
							io.UpdateDescr(ref io, p.cmdName, cmd1);
						}
					}
				break;

				default:
					err = (short)SubmitReturn.ErrIndexOutRange;
				break;
			}

			return err;
		}

		/// <summary>
		/// The ASCII path sends nothing and returns 0 for every module type. On the Modbus path,
		/// any EnStatus above zero enables the watchdog, and zero or a negative value disables it.
		/// </summary>
		public static short SetSoftWDT(CIO io, ref CmdDebug p, short EnStatus)
		{
			short ret = 0;
		    short ms = 0;
			short err = 0;

			p.cmdType = CmdType.CMD_SET_SOFTWARE_WDT_ENABLE_STATUS;
			p.cmdName = "SOFTWARE_WDT_ENABLE_STATUS";
			switch(io.useProtocol)
			{
				case -1:
				case (short)0x00:
					if (io.module.moduleType == -1)
					{
						return err;
					}
				break;

				case (short)1:
				case (short)2:
				case (short)3:

					ushort addr = (ushort)Var.AddrTypes.Coil_enable_software_watchdog_timer_flag;
					ushort offset =  0x00;
					string cmd = string.Empty;
					if(!ModbusTool.GetModbusCmd(io,ref p,-1,1,ref addr,ref offset))
					{
						Document.TLog(io.module.ID, p.cmdName + " not supported");

						// The fallback frame differs only in its last two bytes: "FF 00" to enable
						// and "00 00" to disable.
						if (EnStatus > 0)
							p.cmd =  string.Format("{0:X2} {1:X2} 01 15 FF 00", io.netAddress, addr);
						else
							p.cmd =  string.Format("{0:X2} {1:X2} 01 15 00 00", io.netAddress, addr);

						byte[] strToModbus = Protocol.ModbusStrToByte(p.cmd);
						byte[] recToModbus = new byte[1024];

						err = io.doModbusCmd(p, (short) strToModbus.Length, strToModbus, ref  ms, recToModbus, ref ret);
						if (err == (short)SubmitReturn.ErrNone)
						{
							p.responseTime = ret;
							p.rec = Protocol.ModbusByteToStr(recToModbus,ms);
							err = (short)SubmitReturn.ErrNone;
						}
						else
						{
							p.responseTime = ret;
							p.rec = Protocol.ModbusByteToStr(recToModbus,ms);
						}

					}
					else
					{
						// When the lookup succeeds, the flag is written as a single coil at the
						// returned offset.
						if (EnStatus > 0)
							err = ModFun.modWriteSingleCoil(io, ref p, offset, true);
						else
							err = ModFun.modWriteSingleCoil(io, ref p, offset, false);
					}
				break;

				default: 
					err = (short)SubmitReturn.ErrIndexOutRange;
				break;		
			}

			return err;
		}

		/// <summary>
		/// The ASCII path queries "~AARD" with the two-digit hex address, for example "~01RD". If
		/// moduleType is not -1, nothing is sent and 0 is returned after the switch.
		/// </summary>
		public static short GetSoftWDT(CIO io, ref CmdDebug p, ref short EnStatus)
		{
			short ret = 0;
		    short ms = 0;
			short err = 0;
			int cmdIndex = -1, sum = 0;
			string sumStr = string.Empty;
			string cmdName = string.Empty;
			string swdtReport = string.Empty;

			p.cmdType = CmdType.CMD_GET_SOFTWARE_WDT_ENABLE_STATUS;
			p.cmdName = "SOFTWARE_WDT_ENABLE_STATUS";
			switch(io.useProtocol)
			{
				case -1:
				case (short)0x00:
					if (io.module.moduleType == -1)
					{
						string cmd = string.Empty; string cmdResult = string.Empty;
						if (io.module.moduleType == -1)
						{
							cmd = string.Format("~{0:X2}RD", io.netAddress);
						}
						else
						{
							return (short)SubmitReturn.ErrIndexOutRange;
						}

						p.cmd = cmd;
						err = io.doDCONCmd(p, ref ms, cmd, ref cmdResult, ref ret);

						if (err == (short)0x00)
						{
							// Parses two decimal digits at index 3 after checking '!'. A short or
							// non-numeric reply returns an invalid-response error code.
							p.responseTime = ret;
							p.rec = cmdResult;
							short swdtStatus;
							// For example, the reply "!0101" passes the checks, and characters 3
							// and 4, "01", give EnStatus 1.
							if (cmdResult.Length < 5 || cmdResult[0] != '!' || !short.TryParse(cmdResult.Substring(3, 2), out swdtStatus))
							{
								err = (short)SubmitReturn.ErrCommandInvalidResponse;
							}
							else
							{
								EnStatus = swdtStatus;
							}
						}

						return err;
					}
				break;

				case (short)1:
				case (short)2:
				case (short)3:

					ushort addr = (ushort)Var.AddrTypes.DOA_enable_software_watchdog_timer;
					ushort offset = 0;

					string response = string.Empty;
					if (!ModbusTool.GetModbusCmd(io, ref p,  -1, 1, ref addr, ref offset))
					{
						// If protocol not supported
						Document.TLog(io.module.ID, p.cmdName + " not supported");
						p.cmd = string.Format("{0:X2} {1:X2} 01 15 00 01", io.netAddress, addr);

						byte[] strToModbus = Protocol.ModbusStrToByte(p.cmd);
						byte[] recToModbus = new byte[1024];

						err = io.doModbusCmd(p, (short) strToModbus.Length, strToModbus, ref  ms, recToModbus, ref ret);
						if (err == (short)SubmitReturn.ErrNone)
						{
							// In the fallback reply, the enable state is taken from byte 3.
							EnStatus = recToModbus[3];
							p.responseTime = ret;
							p.rec = Protocol.ModbusByteToStr(recToModbus,ms);
							err = (short)SubmitReturn.ErrNone;
						}
						else
						{
							p.responseTime = ret;
							p.rec = Protocol.ModbusByteToStr(recToModbus,ms);
						}

					}
					else
					{
						byte[] result = new byte[1];
						// The coil read fills a one-byte buffer, and its first byte becomes
						// EnStatus.
						err = ModFun.modReadCoils(io, ref p, addr, offset, 1, 1, result);
						if (err == (short)SubmitReturn.ErrNone)
						{
							EnStatus = result[0];
							err = (short)SubmitReturn.ErrNone;
						}
					}

					// EnStatus is used as an index into Var.checksumStr, so it must be within that
					// array's bounds. This runs after a failed read too, using the caller's value.
					sumStr = Var.checksumStr[(int)EnStatus];
					io.UpdateDescr(ref io, p.cmdName, sumStr);
				break;

				default: 
					err = (short)SubmitReturn.ErrIndexOutRange;
				break;
			}

			return err;
		}

		/// <summary>
		/// The ASCII path returns 0 without sending anything. On the Modbus path, a failed lookup
		/// is only logged. The write still goes to the offset as it stands, which is 0 unless the
		/// lookup set it, and addr plays no part in the write.
		/// </summary>
		public static short SetMoveAvg(CIO io, ref CmdDebug p, short avg)
		{
			short ret = 0;
			short ms = 0;
			short err = 0;

			p.cmdType = CmdType.CMD_MOV_AVG;
			p.cmdName = "MOVING_AVG";
			switch(io.useProtocol)
			{
				case -1:
				case (short)0x00:
					if (io.module.moduleType == -1)
					{
						return err;
					}
				break;

				case (short)1:
				case (short)2:
				case (short)3:

					ushort addr = 5;
					ushort offset =  0x00;
					string cmd = string.Empty, result = string.Empty;
					if(!ModbusTool.GetModbusCmd(io,ref p,-1,1,ref addr,ref offset))
					{
						Document.TLog(io.module.ID, p.cmdName + " not supported");
					}

					err = ModFun.modWriteInt(io, ref p, offset, avg);
				break;

				default:
					err = (short)SubmitReturn.ErrIndexOutRange;
                break;
			}

			return err;
		}


		/// <summary>
		/// The ASCII path returns 0 without reading. On the Modbus path, a failed lookup is only
		/// logged, and the read still runs with addr 1 and offset 0 unless the lookup replaced
		/// them.
		/// </summary>
		public static short GetMoveAvg(CIO io, ref CmdDebug p, ref ushort avg)
		{
			short ret = 0;
			short ms = 0;
			short err = 0;
			int cmdIndex = -1;
			string cmdResult2 = string.Empty, cmdName = string.Empty;
			string cmdResult = string.Empty;
			string str = string.Empty;

			p.cmdType = CmdType.CMD_GET_MOV_AVG;
			p.cmdName = "MOVING_AVG";
			switch(io.useProtocol)
			{
				case -1:
				case (short)0x00:
					if (io.module.moduleType == -1)
					{
						return err;
					}
					break;


				case (short)1:
				case (short)2:
				case (short)3:

					ushort addr = 1;
					ushort offset =  0x00;
					string cmd = string.Empty, result = string.Empty; 
					if (!ModbusTool.GetModbusCmd(io, ref p,  -1, 1, ref addr, ref offset))
					{
						Document.TLog(io.module.ID, p.cmdName + " not supported");
					}

					ushort data = 0x00;
					err = ModFun.modReadInt(io, ref p, addr, offset, ref data);
					if (err == (short)SubmitReturn.ErrNone)
					{
						avg = data;
						err = (short)SubmitReturn.ErrNone;
					}
					// The description uses avg even after a failed read, in which case it shows
					// the value the caller passed in.
					str = "Moving averaging " + avg.ToString();
					io.UpdateDescr(ref io, p.cmdName, str);
				break;

				default:
					err = (short)SubmitReturn.ErrIndexOutRange;
				break;
			}

			return err;
		}
	}


}
