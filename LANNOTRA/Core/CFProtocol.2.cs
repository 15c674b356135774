namespace LANNOTRA
{
	using System;

	/// <summary>
	/// Static command layer for counter/frequency modules. Every method picks a transport from
	/// io.useProtocol (below 1 means the ASCII command set, 1 to 3 means Modbus), fills p with the
	/// command name, the text sent and the reply, and returns a short status where 0 means success
	/// and 12 means the reply did not start with the expected lead character.
	/// </summary>
	public static class CFProtocol
	{
		//  COUNTER FREQUENCY

		public static short GetCounter_Freq_CF(CIO io, ref CmdDebug p, short chIndex, short fmt, ref int CFVal)
		{
			// Reads one channel's counter or frequency into CFVal. The ASCII reply length decides
			// whether the text is decimal or hex, and that choice is recorded in the channel's
			// piPattern entry. The Modbus path always marks the channel as a 4-byte hex value,
			// either from a table-driven register read or a hand-built two-register read.
			short recLen = 0;
			short ret = 0;
			short resTime = 0;

			// cmdType is -1 rather than one of the CMD_TYPE values the setters and getters use.
			// cmdName gets its channel prefix from Var.CHStr, and that name is what gets logged
			// when the Modbus table has no entry.
			p.cmdType = -1;
			p.cmdName = Var.CHStr(chIndex) + "COUNTER_FREQ";

			// Any useProtocol below 1 takes the ASCII branch and every other value takes the
			// Modbus branch. Unlike the switch-based setters further down, there is no
			// RET_INVAL_ERR result for an unknown transport value.
			if (io.useProtocol < 1)
			{
				string send = string.Empty;
				string recv = string.Empty;

				// A moduleType of -1 gets the short form, which is the address followed by the
				// channel digit. Every other type addresses slot and channel. For example, address
				// 0x01 and channel 3 give "#013", and with slot 2 the long form is "#01S2C3".
				if (io.module.moduleType == -1)
				{
					send = "#" + string.Format("{0:X2}", io.netAddress) + string.Format("{0:X1}", chIndex);
				}
				else
				{
					send = "#" + string.Format("{0:X2}S{1:X1}C{2:X1}", io.netAddress, io.slotLocate, chIndex);
				}

				// p.cmd is filled before the offline check, so the debug record shows the command
				// text even when nothing is sent.
				p.cmd = send;

                // When offline, the result is 0 and CFVal becomes 0. No stored list is consulted
                // for this reading, and the channel's display flags stay as they were.
                if (io.isOffline)
                {
                    ret = 0;
                    CFVal = 0;
                }
                else
                {
                    // doDCONCmd fills recv, recLen and resTime. A nonzero transport result is
                    // returned at once, before p.rec, p.responseTime or CFVal are touched.
                    ret = io.doDCONCmd(p, ref recLen, send, ref recv, ref resTime);

                    if (ret != 0)
                        return ret;

                    if (ret == 0)
                    {
                        // The response time and the raw reply are stored before the lead character
                        // is checked, so a 12 result still leaves the reply text in p.rec.
                        p.responseTime = resTime;
                        p.rec = recv;

                        // This indexes recv[0] without a length check, so an empty reply throws
                        // instead of returning 12.
                        if (recv[0] != '>')
                        {
                            ret = 12;
                        }
                        else
                        {
                            // A 12-character reply is '>' followed by 11 decimal digits, so the
                            // value is parsed as decimal. Any other length is read as 8 hex digits
                            // after '>', and the channel pattern is switched to hex display.
                            if (recv.Length == 12)
                            {
                                // For example, ">00000012345" has 12 characters and gives CFVal
                                // 12345, and the channel switches to decimal display.
                                CFVal = Convert.ToInt32(recv.Substring(1, 11));
                                io.module.piPattern[chIndex].UseHexFormat = false;
                            }
                            else
                            {
                                // For example, ">0000FF00" gives 0xFF00 = 65280. Convert.ToInt32
                                // with base 16 reads the 8 digits as a 32-bit two's-complement
                                // value, so ">FFFFFFFF" gives -1.
                                CFVal = Convert.ToInt32(recv.Substring(1, 8), 16);
                                io.module.piPattern[chIndex].UseHexFormat = true;
                                // HexBytes is 4 to match the 8 hex digits just parsed.
                                io.module.piPattern[chIndex].HexBytes = 4;
                            }
                            ret = 0;
                        }
                    }
                }
				return ret;
			}
			else
			{
				// func and regAddr receive the function code and start register from
				// ModbusTable.GetModbus when the table holds an entry for this command.
				ushort func = 0;
				ushort regAddr = 0;
				string regName = string.Empty;

				// The hex flag is set before the request because both Modbus paths report the
				// value as a raw 32-bit count.
				io.module.piPattern[chIndex].UseHexFormat = true;

				// A false return means the table has no entry, so the request is assembled by hand
				// from the channel index. A true return hands the two-register read to
				// ModFun.modReadLong at the table's address.
				if (!ModbusTable.GetModbus(io, p, ref func, ref regAddr))
				{
					// The missing entry is logged under the module ID on every call that reaches
					// this branch.
					Document.TLog(io.module.ID, p.cmdName + " not supported");
					// Function 3 is the standard Modbus read-holding-registers code.
					func = 3;
					// The default register for channel n is n*2 and two registers are read. For
					// example, channel 3 becomes start address 00 06, count 00 02.
					p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} {4:X2} {5:X2}", io.netAddress, func, chIndex * 2 / 256, chIndex * 2 % 256, 0, 2);
					// ModbusStrToByte turns the space-separated hex text in p.cmd into request
					// bytes, and the array length is passed to doModbusCmd as the request size.
					byte[] request = Protocol.ModbusStrToByte(p.cmd);
					// The 1024-byte buffer receives the reply. recLen, set by doModbusCmd, is
					// passed with the buffer to ModbusByteToStr, so only the received bytes appear
					// in p.rec.
					byte[] rec = new byte[1024];

					ret = io.doModbusCmd(p, (short)request.Length, request, ref recLen, rec, ref resTime);

					// In a standard Modbus register reply, bytes 0 to 2 are the address, the
					// function and the byte count, and register data starts at byte 3.
					if (ret == 0)
					{
						// The 32-bit value spans two registers with the low word first. Bytes 3-4
						// are the low word and bytes 5-6 the high word. For example, 00 10 00 01
						// gives 0x00010010 = 65552.
						CFVal = (int)(rec[3] << 8) + (int)rec[4] + (int)(rec[5] << 24) + (int)(rec[6] << 16);
						ret = 0;

                        p.responseTime = resTime;
						p.rec = Protocol.ModbusByteToStr(rec, recLen);
						return 0;
					}
					else
					{
                        // After a failed exchange the received bytes are still logged. Control
                        // then falls through to the hex-format lines and returns the transport
                        // error code.
                        p.responseTime = resTime;
						p.rec = Protocol.ModbusByteToStr(rec, recLen);
					}
				}
				else
				{
					uint val = 0;
					// modReadLong reads the register pair at the table address into val. The false
					// argument is the same one every modReadLong call in this class passes.
					ret = ModFun.modReadLong(io, ref p, func, regAddr, ref val, false);
					// The unsigned value is cast to int without a range check, so counts of
					// 0x80000000 and above become negative, as on the ASCII hex path.
					CFVal = (int)val;
				}
				// This runs only on the table path or a failed fallback read, because a successful
				// fallback read returns before reaching it.
				io.module.piPattern[chIndex].UseHexFormat = true;
				io.module.piPattern[chIndex].HexBytes = 4;
				return ret;
			}
		}

		// SYNCHRONOUS ENCORDER DATA

		public static short GetSynEncoderData_CF(CIO io, ref CmdDebug p, short chIndex, ref int CFVal)
		{
			// Reads one channel's synchronous encoder value into CFVal. The ASCII path sends a '$'
			// query with the letter Z and expects '>' followed by hex digits. The Modbus path uses
			// the same register-pair layout as the counter read.
			short recLen = 0;
			short ret = 0;
			short resTime = 0;

			p.cmdType = -1;
			p.cmdName = Var.CHStr(chIndex) + "SYNC_ENCODER";

			if (io.useProtocol < 1)
			{
				string send = string.Empty;
				string recv = string.Empty;

				if (io.module.moduleType == -1)
				{
					// Only moduleType -1 builds a command here. For every other module type, send
					// stays empty and that empty string is what gets sent.
					send = "$" + string.Format("{0:X2}Z", io.netAddress) + string.Format("{0:X1}", chIndex);
				}
				p.cmd = send;

                // When offline, CFVal becomes 0 and the result is 0, with no stored-list lookup
                // and no change to the channel's display flags.
                if (io.isOffline)
                {
                    ret = 0;
                    CFVal = 0;
                }
                else
                {
                    // A transport error is returned immediately, and p.rec and CFVal keep their
                    // previous contents.
                    ret = io.doDCONCmd(p, ref recLen, send, ref recv, ref resTime);

                    if (ret != 0)
                        return ret;

                    if (ret == 0)
                    {
                        p.responseTime = resTime;
                        p.rec = recv;

                        if (recv[0] != '>')
                        {
                            ret = 12;
                        }
                        else
                        {
                            // The synchronous encoder reply is always 8 hex digits after '>', and
                            // no decimal variant is checked.
                            CFVal = Convert.ToInt32(recv.Substring(1, 8), 16);
                            ret = 0;
                            io.module.piPattern[chIndex].UseHexFormat = true;
                            io.module.piPattern[chIndex].HexBytes = 4;
                        }
                    }
                }
                return ret;
			}
			else
			{
				ushort func = 0;
				ushort regAddr = 0;
				string regName = string.Empty;

				// Without a table entry, the fallback reads two registers starting at twice the
				// channel index, the same request the counter read builds.
				if (!ModbusTable.GetModbus(io, p, ref func, ref regAddr))
				{
					Document.TLog(io.module.ID, p.cmdName + " not supported");
					func = 3;
					// For example, address 0x05 and channel 2 produce "05 03 00 04 00 02".
					p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} {4:X2} {5:X2}", io.netAddress, func, chIndex * 2 / 256, chIndex * 2 % 256, 0, 2);
					byte[] request = Protocol.ModbusStrToByte(p.cmd);
					byte[] rec = new byte[1024];

					ret = io.doModbusCmd(p, (short)request.Length, request, ref recLen, rec, ref resTime);

					if (ret == 0)
					{
						// For example, data bytes 12 34 56 78 give 0x56781234, because bytes 3 and
						// 4 form the low word and bytes 5 and 6 the high word.
						CFVal = (int)(rec[3] << 8) + (int)rec[4] + (int)(rec[5] << 24) + (int)(rec[6] << 16);
						ret = 0;

                        p.responseTime = resTime;
						p.rec = Protocol.ModbusByteToStr(rec, recLen);
						// This success return skips any display-flag update. On the Modbus side of
						// this method, the flags are set only in the table branch.
						return 0;
					}
					else
					{
                        p.responseTime = resTime;
						p.rec = Protocol.ModbusByteToStr(rec, recLen);
					}
				}
				else
				{
					uint val = 0;

					// On the table path, the hex flags are set and CFVal is assigned from val
					// whatever modReadLong returned.
					ret = ModFun.modReadLong(io, ref p, func, regAddr, ref val, false);
					io.module.piPattern[chIndex].UseHexFormat = true;
					io.module.piPattern[chIndex].HexBytes = 4;
					CFVal = (int)val;
				}
				return ret;
			}
		}

		// FLOAT FREQUENCY

		public static short FloatFreq_CF(CIO io, ref CmdDebug p, short chIndex, ref float CFVal)
		{
			// Reads one channel's frequency as a float into CFVal. The ASCII reply is decimal text
			// after '>', while Modbus delivers the raw IEEE single bits in two registers,
			// reassembled low word first.
			short recLen = 0;
			short ret = 0;
			short resTime = 0;
			p.cmdType = -1;
			p.cmdName = Var.CHStr(chIndex) + "FLOAT_FREQ";

			if (io.useProtocol < 1)
			{
				string send = string.Empty;
				string recv = string.Empty;

				// The request text is the same one GetCounter_Freq_CF sends. Only the parsing of
				// the reply differs.
				if (io.module.moduleType == -1)
				{
					send = "#" + string.Format("{0:X2}", io.netAddress) + string.Format("{0:X1}", chIndex);
				}
				else
				{
					send = "#" + string.Format("{0:X2}S{1:X1}C{2:X1}", io.netAddress, io.slotLocate, chIndex);
				}

				p.cmd = send;

                // When offline, CFVal becomes 0.0 and the result is 0, with no stored-list replay.
                if (io.isOffline)
                {
                    ret = 0;
                    CFVal = 0;
                }
                else
                {
                    ret = io.doDCONCmd(p, ref recLen, send, ref recv, ref resTime);

                    if (ret != 0)
                        return ret;

                    if (ret == 0)
                    {
                        p.responseTime = resTime;
                        p.rec = recv;

                        if (recv[0] != '>')
                        {
                            ret = 12;
                        }
                        else
                        {
                            // The decimal-display flag is set before the text is parsed.
                            // Everything after the lead character is parsed, so a reply such as
                            // ">+001234.5" gives 1234.5.
                            io.module.piPattern[chIndex].UseHexFormat = false;
                            // The float is parsed with Var.provider so the decimal separator does
                            // not depend on the machine culture.
                            CFVal = Convert.ToSingle(recv.Substring(1), Var.provider);
                            ret = 0;
                        }
                    }
                }
				return ret;
			}
			else
			{
				ushort func = 0;
				ushort regAddr = 0;
				string regName = string.Empty;

				// Without a table entry, the fallback is the same two-register read at twice the
				// channel index that the integer counter read uses.
				if (!ModbusTable.GetModbus(io, p, ref func, ref regAddr))
				{
					Document.TLog(io.module.ID, p.cmdName + " not supported");
					func = 3;
					p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} {4:X2} {5:X2}", io.netAddress, func, chIndex * 2 / 256, chIndex * 2 % 256, 0, 2);
					byte[] request = Protocol.ModbusStrToByte(p.cmd);
					byte[] rec = new byte[1024];
					// meter and temp are one-element arrays because Buffer.BlockCopy works on
					// arrays. This lets the 4 bytes of the uint be copied into the float
					// unchanged.
					float[] meter = new float[1];
					uint[] temp = new uint[1];

					ret = io.doModbusCmd(p, (short)request.Length, request, ref recLen, rec, ref resTime);

					if (ret == 0)
					{
						// The words are reassembled low word first, as in the counter read, and
						// the bits are then reinterpreted as an IEEE single through BlockCopy,
						// with no numeric conversion.
						temp[0] = (uint)(rec[3] << 8) + rec[4] + (uint)(rec[5] << 24) + (uint)(rec[6] << 16);
						// For example, data bytes 00 00 44 7A assemble to 0x447A0000, and that bit
						// pattern is the single-precision value 1000.0.
						Buffer.BlockCopy(temp, 0, meter, 0, 4);
						CFVal = meter[0];
						ret = 0;

                        p.responseTime = resTime;
						p.rec = Protocol.ModbusByteToStr(rec, recLen);
						return 0;
					}
					else
					{
                        p.responseTime = resTime;
						p.rec = Protocol.ModbusByteToStr(rec, recLen);
					}
				}
				else
				{
					uint val = 0;

					ret = ModFun.modReadLong(io, ref p, func, regAddr, ref val, false);
					// Only this table branch changes the channel's display flags. The fallback
					// success returns before any piPattern update.
					io.module.piPattern[chIndex].HexBytes = 4;
					io.module.piPattern[chIndex].UseHexFormat = false;
					// On the table path, the raw 32-bit register pair is converted to a float by
					// Utility.Hex2Float.
					CFVal = Utility.Hex2Float(val);
				}
				return ret;
			}
		}

		// GET OVERFLOW

		public static short Get_CF_Overflow(CIO io, ref CmdDebug p, short chIndex, short fmt, ref short OVal)
		{
			// Reads overflow information into OVal. A chIndex of -1 drops the channel prefix from
			// cmdName. The ASCII reply starts with '!', and its field width depends on the module
			// ID, on fmt and on the channel count. The Modbus path reads a single coil.
			short recLen = 0;
			short ret = 0;
			short resTime = 0;

			p.cmdType = -1;
			if (chIndex == -1)
				p.cmdName = "COUNTER_OVERFLOW";
			else
				p.cmdName = Var.CHStr(chIndex) + "COUNTER_OVERFLOW";
			// The module ID string is kept once because it is tested both when the command is
			// built and when the reply is parsed.
			string moduleId = io.module.ID;
			if (io.useProtocol < 1)
			{
				string send = string.Empty;
				string recv = string.Empty;
				// Parallel modules with 8 channels use a module-wide overflow query unless the ID
				// contains "7088", which takes a per-channel query like the other parallel
				// modules. Slot modules always address slot and channel.
				if (io.module.moduleType == Module.PARALLEL_TYPE)
				{
					if (io.module.cfCh == 8)
					{
						if (moduleId.IndexOf("7088") >= 0)
						{
							send = string.Format("${0:X2}7{1:X1}", io.netAddress, chIndex);
						}
						else
						{
							send = string.Format("${0:X2}7", io.netAddress);
						}
					}
					else
					{
						// For example, address 0x02 and channel 1 give the per-channel query
						// "$0271", and the module-wide form is "$027".
						send = string.Format("${0:X2}7{1:X1}", io.netAddress, chIndex);
					}
				}
				else
				{
					// For example, address 0x02, slot 3 and channel 1 give "$02S3C17", with the
					// function digit 7 after the channel.
					send = string.Format("${0:X2}S{1:X1}C{2:X1}7", io.netAddress, io.slotLocate, chIndex);
				}
				p.cmd = send;

                // When offline, OVal becomes 0 and the result is 0. The overflow query has no
                // offline-list replay.
                if (io.isOffline)
                {
                    ret = 0;
                    OVal = 0;
                }
                else
                {
                    ret = io.doDCONCmd(p, ref recLen, send, ref recv, ref resTime);

                    if (ret != 0)
                        return ret;

                    if (ret == 0)
                    {
                        p.responseTime = resTime;
                        p.rec = recv;

                        // An overflow reply leads with '!', unlike the counter value replies that
                        // lead with '>'.
                        if (recv[0] != '!')
                        {
                            ret = 12;
                        }
                        else
                        {
                            // IDs containing "84" return two hex digits. Otherwise fmt 0 means six
                            // decimal digits, and the other formats mean one hex digit for
                            // 2-channel modules or two hex digits for the rest.
                            if (moduleId.IndexOf("84") >= 0)
                            {
                                // For example, "!01" followed by "0A" gives OVal 10. Characters 1
                                // and 2 hold the address and are skipped.
                                OVal = Convert.ToInt16(recv.Substring(3, 2), 16);
                            }
                            else
                            {
                                if (fmt == 0)
                                {
                                    // The six decimal digits go into a short, so "000123" gives
                                    // 123.
                                    OVal = Convert.ToInt16(recv.Substring(3, 6));
                                }
                                else
                                {
                                    if (io.module.cfCh == 2)
                                    {
                                        // For example, a reply whose fourth character is "3" gives
                                        // OVal 3.
                                        OVal = Convert.ToInt16(recv.Substring(3, 1), 16);
                                    }
                                    else
                                    {
                                        OVal = Convert.ToInt16(recv.Substring(3, 2), 16);
                                    }
                                }
                            }
                            ret = 0;
                        }
                    }
                }
				return ret;
			}
			else
			{
				ushort func = 0;
				ushort regAddr = 0;
				string regName = string.Empty;

				if (!ModbusTable.GetModbus(io, p, ref func, ref regAddr))
				{
					Document.TLog(io.module.ID, p.cmdName + " not supported");
					// Function 1 is the standard Modbus read-coils code.
					func = 1;
					// The fallback reads one coil at address 64 plus the channel, so the byte cast
					// limits chIndex to values below 192.
					p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} {4:X2} {5:X2}", io.netAddress, func, (byte)0,(byte)(64+chIndex),0,1);
					byte[] request = Protocol.ModbusStrToByte(p.cmd);
					byte[] rec = new byte[1024];
					ret = io.doModbusCmd(p, (short)request.Length, request, ref recLen, rec, ref resTime);

					if (ret == 0)
					{
						// For a single-coil read, byte 3 of the response holds the coil state in
						// bit 0.
						OVal = rec[3];
						ret = 0;

                        p.responseTime = resTime;
						p.rec = Protocol.ModbusByteToStr(rec, recLen);
					}
					else
					{
                        p.responseTime = resTime;
						p.rec = Protocol.ModbusByteToStr(rec, recLen);
					}
				}
				else
				{
					byte[] arrCoil = new byte[1];
					short chNo = 1;

					// modReadCoils reads one coil into one byte at the table's address. The
					// channel index is not added, so the table entry alone decides which coil is
					// read.
					ret = ModFun.modReadCoils(io, ref p, func, regAddr, chNo, 1, arrCoil);

					if (ret == 0)
					{
						// OVal takes the packed coil byte, and for a one-coil read only bit 0
						// carries data. A failed read leaves OVal unchanged.
						OVal = arrCoil[0];
					}
				}
				return ret;
			}
		}


		// PRESET COUNT VALUE

		public static short SetPresetCounterValue_CF(CIO io, ref CmdDebug p, short chIndex, uint preset)
		{
			// Writes one channel's preset counter value. The ASCII command carries the preset as 8
			// hex digits, while Modbus writes it as two registers, low word first. The switch
			// accepts useProtocol -1 to 3.
			short recLen = 0;
			short resTime = 0;
			short ret = 0;
			p.cmdType = (short)CMD_TYPE.TYPE_SET;
			// The name uses the plain "CHn_" form rather than Var.CHStr. GetPresetCounterValue_CF
			// builds the same text, so both address one offline-list entry.
			p.cmdName = string.Format("CH{0}_PRESET_COUNTER", chIndex);

			switch (io.useProtocol)
			{
				case -1:
				case 0:

					string send = string.Empty;
					string recv = string.Empty;

					if (io.module.moduleType == Module.PARALLEL_TYPE)
					{
						// For example, address 0x01, channel 0 and preset 1000 give
						// "@01P0000003E8".
						send = string.Format("@{0:X2}P{1:X1}{2:X8}", io.netAddress, chIndex, preset);
					}
					else
					{
						send = string.Format("@{0:X2}S{1:X1}C{2:X1}P{3:X8}", io.netAddress, io.slotLocate, chIndex, preset);
					}
					p.cmd = send;
					// When an offline command list exists, the set command is first stored in it
					// under its name. The first character is saved as its two-digit hex code and
					// the text after the 3-character prefix is saved as the value.
					if (io.hasOfflineCmdList && !io.module.remote8K)
					{
						int index = -1;
						// For the command above, the stored value is "P0000003E8" and the stored
						// code is "40", the hex code of '@'.
						string val = send.Substring(3);
						io.SetCmd(ref index, string.Format("{0:X2}", Convert.ToByte(send[0])), p.cmdName, val, ref recv);
						// SetCmd reports failure through a negative index, and the method turns
						// that into RET_PARA_ERR.
						if (index < 0)
							ret = (short)ERR_CODE.RET_PARA_ERR;
						else
							ret = (short)ERR_CODE.RET_SUCCESS;
					}
                    // When online, the device reply replaces the result from the offline store.
                    // When offline, the store result stands and recv holds whatever SetCmd
                    // returned.
                    if (!io.isOffline)
                    {
                        ret = io.doDCONCmd(p, ref recLen, p.cmd, ref recv, ref resTime);
                    }

					// This check also runs offline, so SetCmd must leave recv non-empty whenever
					// the result is 0, or recv[0] throws.
					if (ret == 0)
					{
                        p.responseTime = resTime;
						p.rec = recv;

						// A set command is acknowledged with a '!' lead, and any other lead gives
						// 12.
						if (recv[0] != '!')
						{
							ret = 12;
						}
					}
					break;
				case 1:
				case 2:
				case 3:
					// Test for modbus_map
					ushort func = 0;
					ushort regAddr = 0;
					string regName = string.Empty;

					if (!ModbusTable.GetModbus(io, p, ref func, ref regAddr))
					{
						Document.TLog(io.module.ID, p.cmdName + " not supported");
						// Function 16 is the standard Modbus write-multiple-registers code. The
						// request writes 2 registers with a 4-byte payload.
						func = 16;
						ushort word = 0;
						byte loHi = 0;
						byte loLo = 0;
						byte hiHi = 0;
						byte hiLo = 0;
						// The 32-bit preset is split into two words, low word first, each sent
						// high byte first. For example, 0x12345678 is sent as 56 78 12 34.
						word = (ushort)(preset % 65536);
						loHi = (byte)(word / 256 & 255);
						loLo = (byte)(word % 256 & 255);
						word = (ushort)(preset / 65536);
						hiHi = (byte)(word / 256 & 255);
						hiLo = (byte)(word % 256 & 255);
						// Preset registers start at 96 with two registers per channel, so channel
						// 1 writes at 98.
						p.cmd = string.Format("{0:X2} {1:X2} 00 {2:X2} 00 02 04 {3:X2} {4:X2} {5:X2} {6:X2}", io.netAddress, func, 96 + chIndex * 2, loHi, loLo, hiHi, hiLo);
						byte[] request = Protocol.ModbusStrToByte(p.cmd);
						byte[] response = new byte[1024];

						ret = io.doModbusCmd(p, (short)request.Length, request, ref recLen, response, ref resTime);

						if (ret == 0)
						{
                            p.responseTime = resTime;
							p.rec = Protocol.ModbusByteToStr(response, recLen);
							ret = 0;
						}
						else
						{
                            p.responseTime = resTime;
							p.rec = Protocol.ModbusByteToStr(response, recLen);
						}
					}
					else
					{
						// The table path hands the 32-bit preset to modWriteLong at the table
						// register, and that helper decides the word order.
						ret = ModFun.modWriteLong(io, ref p, regAddr, preset, false);
					}
					break;

				default:
					// A useProtocol outside -1 to 3 sends nothing and returns RET_INVAL_ERR.
					ret = (short)ERR_CODE.RET_INVAL_ERR;
					break;
			}

			return ret;
		}

		// FLOAT FREQUENCY

		public static short Set_FloatFreq(CIO io, ref CmdDebug p, short en)
		{
			// Switches float frequency output on or off with a '~' command. Only bit 0 of en is
			// sent, so for address 0x03, slot 1 and en 1 the command is "~03S1F1".
			short recLen = 0;
			short resTime = 0;
			short ret = 0;

			p.cmdType = (short)CMD_TYPE.TYPE_SET;
			p.cmdName = string.Format("En_Float_Freq");

			// Only the ASCII transports are handled here. For Modbus or any other value, ret stays
			// 0 and nothing is sent.
			switch (io.useProtocol)
			{
				case -1:
				case 0:
					string send = string.Empty;
					string recv = string.Empty;

					// Parallel modules get no command here. An empty send is then passed to
					// doDCONCmd.
					if (io.module.moduleType == Module.PARALLEL_TYPE)
					{
					}
					else
					{
						send = string.Format("~{0:X2}S{1:X1}F{2:X1}", io.netAddress, io.slotLocate, en & 0x1);
					}
					p.cmd = send;
					// This method does not test io.isOffline and has no offline-list entry, so the
					// command is handed to doDCONCmd in every ASCII case.
					ret = io.doDCONCmd(p, ref recLen, p.cmd, ref recv, ref resTime);

					if (ret == 0)
					{
                        p.responseTime = resTime;
						p.rec = recv;

						if (recv[0] != '!')
						{
							ret = 12;
						}
					}
					break;
			}

			return ret;
		}

		// FLOAT FREQUENCY

		public static short Get_FloatFreq(CIO io, ref CmdDebug p, ref short en)
		{
			// Reads the float-frequency enable flag into en with "~..F". Like the setter, it
			// handles only the ASCII transports and does not use the offline list.
			short recLen = 0;
			short resTime = 0;
			short ret = 0;
			p.cmdType = (short)CMD_TYPE.TYPE_GET;
			p.cmdName = string.Format("En_Float_Freq");

			switch (io.useProtocol)
			{
				case -1:
				case 0:
					string send = string.Empty;
					string recv = string.Empty;

					if (io.module.moduleType == Module.PARALLEL_TYPE)
					{
					}
					else
					{
						// For example, address 0x03 and slot 1 give "~03S1F".
						send = string.Format("~{0:X2}S{1:X1}F", io.netAddress, io.slotLocate);
					}
					p.cmd = send;
					ret = io.doDCONCmd(p, ref recLen, p.cmd, ref recv, ref resTime);

					if (ret == 0)
					{
                        p.responseTime = resTime;
						p.rec = recv;

						if (recv[0] != '!')
						{
							ret = 12;
						}
						else
						{
							// The enable flag is the single decimal digit after the 3-character
							// '!' plus address header.
							en = Convert.ToInt16(recv.Substring(3, 1));
						}
					}
					break;
			}

			return ret;
		}

		/// <summary>
		/// Reads one channel's preset counter value into preset. On the ASCII path, a stored
		/// offline entry can supply the reply, a live reply replaces it when online, and after a
		/// good parse the stored entry and its description are rewritten. On Modbus, two registers
		/// are read low word first, the description is refreshed and, before the first update pass
		/// ends, the value is written back through SetPresetCounterValue_CF.
		/// </summary>
		public static short GetPresetCounterValue_CF(CIO io, ref CmdDebug p, short chIndex, ref uint preset)
		{
			short recLen = 0;
			short resTime = 0;
			short ret = 0;
			int index = -1;
			string val = string.Empty;
			string cmd = string.Empty;
			string mycmd = string.Empty;

			p.cmdType = (short)CMD_TYPE.TYPE_GET;
			p.cmdName = string.Format("CH{0}_PRESET_COUNTER", chIndex);

			// cmd holds the offline-list key, which here equals the command name.
			cmd = p.cmdName;

			if (io.useProtocol < 1)
			{
				string send = string.Empty;
				string recv = string.Empty;

				if (io.module.moduleType == Module.PARALLEL_TYPE)
				{
					// For example, address 0x01 and channel 2 give "@01G2", and with slot 1 the
					// form is "@01S1C2G".
					send = string.Format("@{0:X2}G{1:X1}", io.netAddress, chIndex);
				}
				else
				{
					send = string.Format("@{0:X2}S{1:X1}C{2:X1}G", io.netAddress, io.slotLocate, chIndex);
				}
				p.cmd = send;
				// The stored list is consulted only when io has one and the module is not flagged
				// remote8K. The same guard wraps every offline-list access in this class.
				if (io.hasOfflineCmdList && !io.module.remote8K)
				{
					index = -1;
					mycmd = io.GetCmd(cmd, ref index);
					// Offline, a reply is rebuilt from the stored command. Its last three
					// characters hold the hex code of the reply lead character, and characters 4
					// to 11 hold the stored 8-hex-digit value.
					if ((mycmd == string.Empty) || (index < 0))
						ret = (short)ERR_CODE.RET_PARA_ERR;
					else
					{
						string chAddr = Convert.ToChar(Convert.ToByte(mycmd.Substring(mycmd.Length - 3, 2), 16)).ToString();
						string myhex = mycmd.Substring(4, 8);
						// For example, with address 0x01 and stored digits "000003E8", the rebuilt
						// reply is the stored lead character followed by "01000003E8", which
						// parses below as 1000.
						recv = string.Format("{0}{1:X2}{2}", chAddr, io.netAddress, myhex);
						ret = (short)ERR_CODE.RET_SUCCESS;
					}
				}
                // Online, the device reply and its result replace whatever the stored-list step
                // produced, including a RET_PARA_ERR for a missing entry.
                if (!io.isOffline)
                {
                    ret = io.doDCONCmd(p, ref recLen, p.cmd, ref recv, ref resTime);
                }

				if (ret == 0)
				{
                    p.responseTime = resTime;
					p.rec = recv;

					if (recv[0] != '!')
					{
						ret = 12;
					}
					else
					{
						// The 8 hex digits after '!' and the 2-character address are parsed
						// unsigned, so values up to FFFFFFFF are kept.
						preset = Convert.ToUInt32(recv.Substring(3, 8), 16);
						if (io.hasOfflineCmdList && !io.module.remote8K)
						{
							index = -1;
							mycmd = io.GetCmd(cmd, ref index);
							// val keeps every character after the address, not only the 8 digits.
							val = recv.Substring(3);
							// The stored command is rebuilt from the value just read so that the
							// offline list matches the device. The "40" and "21F" parts keep the
							// stored layout that the offline read path above parses back.
							mycmd = "40P" + chIndex.ToString() + val + "21F";
							// index comes from the GetCmd call just above, so UpdateCmd rewrites
							// the entry that lookup found.
							string st = io.UpdateCmd(ref index, cmd, mycmd);

							// The description shows the value as 8 hex digits with an "h" suffix,
							// for example "000003E8h".
							io.UpdateDescr(ref io, cmd, preset.ToString("X8") + "h");
						}
						ret = (short)ERR_CODE.RET_SUCCESS;
					}
				}
			}
			else
			{
				// Test for modbus_map
				ushort func = 0;
				ushort regAddr = 0;
				string regName = string.Empty;

				if (!ModbusTable.GetModbus(io, p, ref func, ref regAddr))
				{
					Document.TLog(io.module.ID, p.cmdName + " not supported");
					func = 3;
					// For example, address 0x01 and channel 1 give "01 03 00 62 00 02", which
					// reads registers 98 and 99.
					p.cmd = string.Format("{0:X2} {1:X2} 00 {2:X2} 00 02", io.netAddress, func, 96 + chIndex * 2);
					byte[] request = Protocol.ModbusStrToByte(p.cmd);
					byte[] response = new byte[1024];

					ret = io.doModbusCmd(p, (short)request.Length, request, ref recLen, response, ref resTime);
					if (ret == 0)
					{
						// For example, data bytes 03 E8 00 00 give 1000, with bytes 3 and 4 as the
						// low word.
						preset = response[3] * 256U + response[4] + response[5] * 16777216U + response[6] * 65536U;
                        p.responseTime = resTime;
						p.rec = Protocol.ModbusByteToStr(response, recLen);
						ret = 0;
					}
					else
					{
                        p.responseTime = resTime;
						p.rec = Protocol.ModbusByteToStr(response, recLen);
					}
				}
				else
				{
					// On the table path, modReadLong writes straight into the caller's preset.
					ret = ModFun.modReadLong(io, ref p, func, regAddr, ref preset, false);
				}
				// The description is updated even when the read failed, in which case it shows the
				// value passed in.
				io.UpdateDescr(ref io, p.cmdName, preset.ToString("X8") + "h");
				// Until the first update pass completes, each read value is replayed through the
				// matching setter with needUpdateSetCmd set. In that call a write goes to the
				// device again on the Modbus path.
				if (!io.hasFinishFirstUpdate)
				{
					// The replayed write gets its own CmdDebug, so p keeps the details of this
					// read.
					CmdDebug tmp = new CmdDebug("SET");
					tmp.needUpdateSetCmd = true;
					SetPresetCounterValue_CF(io, ref tmp, chIndex, preset);
					tmp.needUpdateSetCmd = false;
				}
			}

			return ret;
		}

		// MAX COUNT VALUE

		public static short SetMaxCounter_CF(CIO io, ref CmdDebug p, short chIndex, uint max)
		{
			// Writes one channel's maximum counter value. It mirrors SetPresetCounterValue_CF, but
			// uses the '$' command letter 3 and, on Modbus, registers from 64 instead of 96.
			short recLen = 0;
			short resTime = 0;
			short ret = 0;

			p.cmdType = (short)CMD_TYPE.TYPE_SET;
			p.cmdName = string.Format("CH{0}_MAX_COUNTER", chIndex);

			switch (io.useProtocol)
			{
				case -1:
				case 0:
					string send = string.Empty;
					string recv = string.Empty;

					if (io.module.moduleType == Module.PARALLEL_TYPE)
					{
						// For example, address 0x01, channel 1 and max 0xFFFFFFFF give
						// "$0131FFFFFFFF".
						send = string.Format("${0:X2}3{1:X1}{2:X8}", io.netAddress, chIndex, max);
					}
					else
					{
						send = string.Format("${0:X2}S{1:X1}C{2:X1}3{3:X8}", io.netAddress, io.slotLocate, chIndex, max);
					}

					p.cmd = send;

					if (io.hasOfflineCmdList && !io.module.remote8K)
					{
						int index = -1;
						// For the command above, the stored value is "31FFFFFFFF" under code "24",
						// the hex code of '$'.
						string val = send.Substring(3);
						io.SetCmd(ref index, string.Format("{0:X2}", Convert.ToByte(send[0])), p.cmdName, val, ref recv);

						if (index < 0)
							ret = (short)ERR_CODE.RET_PARA_ERR;
						else
							ret = (short)ERR_CODE.RET_SUCCESS;
					}

                    if (!io.isOffline)
                    {
                        ret = io.doDCONCmd(p, ref recLen, p.cmd, ref recv, ref resTime);
                    }

					if (ret == 0)
					{
                        p.responseTime = resTime;
						p.rec = recv;

						if (recv[0] != '!')
						{
							ret = 12;
						}
					}
					break;
				case 1:
				case 2:
				case 3:
					// Test for modbus_map
					ushort func = 0;
					ushort regAddr = 0;
					string regName = string.Empty;

					if (!ModbusTable.GetModbus(io, p, ref func, ref regAddr))
					{
						Document.TLog(io.module.ID, p.cmdName + " not supported");
						func = 16;
						ushort word = 0;
						byte loHi = 0;
						byte loLo = 0;
						byte hiHi = 0;
						byte hiLo = 0;
						// For example, max 100000 is 0x000186A0. Its low word gives bytes 86 A0
						// and its high word 00 01, so the payload is 86 A0 00 01, written at
						// register 66 for channel 1.
						word = (ushort)(max % 65536);
						loHi = (byte)(word / 256 & 255);
						loLo = (byte)(word % 256 & 255);
						word = (ushort)(max / 65536);
						hiHi = (byte)(word / 256 & 255);
						hiLo = (byte)(word % 256 & 255);
						// Maximum-count registers start at 64, two per channel, and use the same
						// low-word-first split as the preset.
						p.cmd = string.Format("{0:X2} {1:X2} 00 {2:X2} 00 02 04 {3:X2} {4:X2} {5:X2} {6:X2}", io.netAddress, func, 64 + chIndex * 2, loHi, loLo, hiHi, hiLo);
						byte[] request = Protocol.ModbusStrToByte(p.cmd);
						byte[] response = new byte[1024];

						ret = io.doModbusCmd(p, (short)request.Length, request, ref recLen, response, ref resTime);

						if (ret == 0)
						{
                            p.responseTime = resTime;
							p.rec = Protocol.ModbusByteToStr(response, recLen);
							ret = 0;
						}
						else
						{
                            p.responseTime = resTime;
							p.rec = Protocol.ModbusByteToStr(response, recLen);
						}
					}
					else
					{
						// On the table path, modWriteLong writes max at the table register.
						ret = ModFun.modWriteLong(io, ref p, regAddr, max, false);
					}

					break;

				default:
					ret = (short)ERR_CODE.RET_INVAL_ERR;
					break;
			}

			return ret;
		}

		///	To get the max counter
		public static short GetMaxCounter_CF(CIO io, ref CmdDebug p, short chIndex, ref uint max)
		{
			// Reads one channel's maximum counter value into max. The flow matches
			// GetPresetCounterValue_CF, using the "$..3" query, the CHn_MAX_COUNTER key and
			// registers from 64.
			short recLen = 0;
			short resTime = 0;
			short ret = 0;
			int index = -1;
			string val = string.Empty;
			string cmd = string.Empty;
			string mycmd = string.Empty;

			p.cmdType = (short)CMD_TYPE.TYPE_GET;
			p.cmdName = string.Format("CH{0}_MAX_COUNTER", chIndex);
			cmd = string.Format("CH{0}_MAX_COUNTER", chIndex);

			if (io.useProtocol < 1)
			{
				string send = string.Empty;
				string recv = string.Empty;
				if (io.module.moduleType == Module.PARALLEL_TYPE)
				{
					// For example, address 0x01 and channel 1 give "$0131", and with slot 2 the
					// form is "$01S2C13".
					send = string.Format("${0:X2}3{1:X1}", io.netAddress, chIndex);
				}
				else
				{
					send = string.Format("${0:X2}S{1:X1}C{2:X1}3", io.netAddress, io.slotLocate, chIndex);
				}

				p.cmd = send;

				if (io.hasOfflineCmdList && !io.module.remote8K)
				{
					index = -1;
					mycmd = io.GetCmd(cmd, ref index);
					if ((mycmd == string.Empty) || (index < 0))
					{
						ret = (short)ERR_CODE.RET_PARA_ERR;
					}
					else
					{
						string chAddr = Convert.ToChar(Convert.ToByte(mycmd.Substring(mycmd.Length - 3, 2), 16)).ToString();
						string myhex = mycmd.Substring(4, 8);
						recv = string.Format("{0}{1:X2}{2}", chAddr, io.netAddress, myhex);
						ret = (short)ERR_CODE.RET_SUCCESS;
					}
				}
                if (!io.isOffline)
                {
                    ret = io.doDCONCmd(p, ref recLen, p.cmd, ref recv, ref resTime);
                }

				if (ret == 0)
				{
                    p.responseTime = resTime;
					p.rec = recv;

					if (recv[0] != '!')
					{
						ret = 12;
					}
					else
					{
						max = Convert.ToUInt32(recv.Substring(3, 8), 16);
						if (io.hasOfflineCmdList && !io.module.remote8K)
						{
							index = -1;
							mycmd = io.GetCmd(cmd, ref index);
							val = recv.Substring(3);
							// The rebuilt entry is "24" (the hex code of '$'), the command letter
							// 3, the channel digit and then the reply value. This puts the 8
							// digits at index 4, where the offline branch above reads them.
							mycmd = "243" + chIndex.ToString() + val + "21F";
							string st = io.UpdateCmd(ref index, cmd, mycmd);

							io.UpdateDescr(ref io, cmd, max.ToString("X8") + "h");
						}
						ret = (short)ERR_CODE.RET_SUCCESS;
					}
				}
			}
			else
			{
				// Test for modbus_map
				ushort func = 0;
				ushort regAddr = 0;
				string regName = string.Empty;

				if (!ModbusTable.GetModbus(io, p, ref func, ref regAddr))
				{
					Document.TLog(io.module.ID, p.cmdName + " not supported");
					func = 3;
					// For example, channel 2 reads from register 68 (0x44).
					p.cmd = string.Format("{0:X2} {1:X2} 00 {2:X2} 00 02", io.netAddress, func, 64 + chIndex * 2);
					byte[] request = Protocol.ModbusStrToByte(p.cmd);
					byte[] response = new byte[1024];

					ret = io.doModbusCmd(p, (short)request.Length, request, ref recLen, response, ref resTime);
					if (ret == 0)
					{
						max = response[3] * 256U + response[4] + response[5] * 16777216U + response[6] * 65536U;
                        p.responseTime = resTime;
						p.rec = Protocol.ModbusByteToStr(response, recLen);
						ret = 0;
					}
					else
					{
                        p.responseTime = resTime;
						p.rec = Protocol.ModbusByteToStr(response, recLen);
					}
				}
				else
				{
					ret = ModFun.modReadLong(io, ref p, func, regAddr, ref max, false);
				}
				io.UpdateDescr(ref io, p.cmdName, max.ToString("X8") + "h");
				if (!io.hasFinishFirstUpdate)
				{
					CmdDebug tmp = new CmdDebug("SET");
					tmp.needUpdateSetCmd = true;
					// The replay passes the value to SetMaxCounter_CF, which on Modbus writes it
					// to the device again.
					SetMaxCounter_CF(io, ref tmp, chIndex, max);
					tmp.needUpdateSetCmd = false;
				}
			}
			return ret;
		}

		// MODULE MODE

		public static short SetModuleMode_CF(CIO io, ref CmdDebug p, short mode)
		{
			// Sets the module's alarm mode (CF_ALARM_MODE) with a '~..A' command. On Modbus it
			// writes a single coil with no table lookup.
			short recLen = 0;
			short resTime = 0;
			short ret = 0;

			p.cmdType = (short)CMD_TYPE.TYPE_SET;
			p.cmdName = "CF_ALARM_MODE";

			switch (io.useProtocol)
			{
				case -1:
				case 0:
					string send = string.Empty;
					string recv = string.Empty;

					if (io.module.moduleType == Module.PARALLEL_TYPE)
					{
						// For example, address 0x01 and mode 1 give "~01A1", and with slot 2 the
						// form is "~01S2A1".
						send = string.Format("~{0:X2}A{1:X1}", io.netAddress, mode);
					}
					else
					{
						send = string.Format("~{0:X2}S{1:X1}A{2:X1}", io.netAddress, io.slotLocate, mode);
					}
					p.cmd = send;
					if (io.hasOfflineCmdList && !io.module.remote8K)
					{
						int index = -1;
						// For "~01A1" the stored value is "A1" under code "7E", the hex code of
						// '~'.
						string val = send.Substring(3);
						io.SetCmd(ref index, string.Format("{0:X2}", Convert.ToByte(send[0])), p.cmdName, val, ref recv);

						if (index < 0)
							ret = (short)ERR_CODE.RET_PARA_ERR;
						else
							ret = (short)ERR_CODE.RET_SUCCESS;
					}
                    if (!io.isOffline)
                    {
                        ret = io.doDCONCmd(p, ref recLen, p.cmd, ref recv, ref resTime);
                    }

					if (ret == 0)
					{
                        p.responseTime = resTime;
						p.rec = recv;

						if (recv[0] != '!')
						{
							ret = 12;
						}
					}
					break;

				case 1:
				case 2:
				case 3:
					// The alarm mode is one coil at 0x8B. Writing FF00 sets the coil and 0000
					// clears it, which is the standard Modbus single-coil encoding.
					short func = 5;
					// Over Modbus only zero and nonzero are told apart, because the mode is a
					// single coil.
					if (mode == 0)
						p.cmd = string.Format("{0:X2} {1:X2} 00 8B 00 00", io.netAddress, func);
					else
						p.cmd = string.Format("{0:X2} {1:X2} 00 8B FF 00", io.netAddress, func);
					byte[] request = Protocol.ModbusStrToByte(p.cmd);
					byte[] response = new byte[1024];

					ret = io.doModbusCmd(p, (short)request.Length, request, ref recLen, response, ref resTime);

					if (ret == 0)
					{
                        p.responseTime = resTime;
						p.rec = Protocol.ModbusByteToStr(response, recLen);
						ret = 0;
					}
					else
					{
                        p.responseTime = resTime;
						p.rec = Protocol.ModbusByteToStr(response, recLen);
					}
					break;

				default:
					ret = (short)ERR_CODE.RET_INVAL_ERR;
					break;
			}

			return ret;
		}

		///	To get the ALARM_MODE_CF
		public static short GetModuleMode_CF(CIO io, ref CmdDebug p, ref short mode)
		{

			// Reads the alarm mode into mode. The ASCII path follows the offline-list pattern of
			// the other getters. Modbus reads coil 0x8B directly, with no table lookup, and
			// replays the value through SetModuleMode_CF until the first update pass is done.
			short recLen = 0;
			short resTime = 0;
			short ret = 0;
			int index = -1;
			string val = string.Empty;
			string cmd = string.Empty;
			string mycmd = string.Empty;

			p.cmdType = (short)CMD_TYPE.TYPE_GET;
			p.cmdName = "CF_ALARM_MODE";
			cmd = "CF_ALARM_MODE";
			if (io.useProtocol < 1)
			{
				string send = string.Empty;
				string recv = string.Empty;
				if (io.module.moduleType == Module.PARALLEL_TYPE)
				{
					// For example, address 0x01 gives "~01A".
					send = string.Format("~{0:X2}A", io.netAddress);
				}
				else
				{
					send = string.Format("~{0:X2}S{1:X1}A", io.netAddress, io.slotLocate);
				}
				p.cmd = send;
				if (io.hasOfflineCmdList && !io.module.remote8K)
				{
					index = -1;
					mycmd = io.GetCmd(cmd, ref index);
					if ((mycmd == string.Empty) || (index < 0))
					{
						ret = (short)ERR_CODE.RET_PARA_ERR;
					}
					else
					{
						// The mode is one character at position 3 of the stored command, without
						// the channel digit that the per-channel commands carry.
						string chAddr = Convert.ToChar(Convert.ToByte(mycmd.Substring(mycmd.Length - 3, 2), 16)).ToString();
						string myhex = mycmd.Substring(3, 1);
						recv = string.Format("{0}{1:X2}{2}", chAddr, io.netAddress, myhex);
						ret = (short)ERR_CODE.RET_SUCCESS;
					}
				}
                if (!io.isOffline)
                {
                    ret = io.doDCONCmd(p, ref recLen, p.cmd, ref recv, ref resTime);
                }

				if (ret == 0)
				{
                    p.responseTime = resTime;
					p.rec = recv;

					if (recv[0] != '!')
					{
						ret = 12;
					}
					else
					{
						// The single digit is parsed as hex, so a reply of "!01" plus "1" gives
						// mode 1.
						mode = Convert.ToInt16(recv.Substring(3, 1), 16);
						if (io.hasOfflineCmdList && !io.module.remote8K)
						{
							index = -1;
							mycmd = io.GetCmd(cmd, ref index);
							val = recv.Substring(3);
							// The rebuilt "7EA" plus the reply text puts the mode digit at index
							// 3, where the offline branch above reads it.
							mycmd = "7EA" + val + "21F";
							string st = io.UpdateCmd(ref index, p.cmdName, mycmd);

							// The description is the mode in hex without padding.
							io.UpdateDescr(ref io, cmd, mode.ToString("X"));
						}
						ret = (short)ERR_CODE.RET_SUCCESS;
					}
				}
			}
			else
			{
				// Function 1 reads one coil at 0x8B, the coil the setter writes.
				short func = 1;

				p.cmd = string.Format("{0:X2} {1:X2} 00 8B 00 01", io.netAddress, func);
				byte[] request = Protocol.ModbusStrToByte(p.cmd);
				byte[] response = new byte[1024];

				ret = io.doModbusCmd(p, (short)request.Length, request, ref recLen, response, ref resTime);

				if (ret == 0)
				{
					// A coil read returns its state in bit 0 of byte 3.
					mode = response[3];
                    p.responseTime = resTime;
					p.rec = Protocol.ModbusByteToStr(response, recLen);
					ret = 0;
				}
				else
				{
                    p.responseTime = resTime;
					p.rec = Protocol.ModbusByteToStr(response, recLen);
				}
				io.UpdateDescr(ref io, p.cmdName, mode.ToString("X"));
				if (!io.hasFinishFirstUpdate)
				{
					CmdDebug tmp = new CmdDebug("SET");
					tmp.needUpdateSetCmd = true;
					SetModuleMode_CF(io, ref tmp, (short)mode);
					tmp.needUpdateSetCmd = false;
				}
			}

			return ret;
		}

		// CLEAR ALARM LATCH

		public static short ClearAlarmLatch_CF(CIO io, ref CmdDebug p)
		{
			// Clears the alarm latch with "@..CA". On Modbus it sets the coil at 0x8C with no
			// table lookup. It takes no channel and does not touch the offline list.
			short recLen = 0;
			short resTime = 0;
			short ret = 0;

			p.cmdType = (short)CMD_TYPE.TYPE_CLEAR;
			p.cmdName = "COUNTER_ALARM_LATCH";

			switch (io.useProtocol)
			{
				case -1:
				case 0:
					string send = string.Empty;
					string recv = string.Empty;

					if (io.module.moduleType == Module.PARALLEL_TYPE)
					{
						// For example, address 0x01 gives "@01CA".
						send = string.Format("@{0:X2}CA", io.netAddress);
					}
					else
					{
						send = string.Format("@{0:X2}S{1:X1}CA", io.netAddress, io.slotLocate);
					}
					p.cmd = send;

					// When offline, recv gets a fixed '!' reply and the result is 0, but p.rec and
					// p.responseTime are not updated in this branch.
					if (io.isOffline)
					{
						ret = 0;
						recv = "!01";
					}
					else
					{
						ret = io.doDCONCmd(p, ref recLen, send, ref recv, ref resTime);

						if (ret == 0)
						{
                            p.responseTime = resTime;
							p.rec = recv;

							if (recv[0] != '!')
							{
								ret = 12;
							}
						}
					}
					break;

				case 1:
				case 2:
				case 3:
					short func = 5;

					// The coil is always written as FF00, which sets it.
					p.cmd = string.Format("{0:X2} {1:X2} 00 8C FF 00", io.netAddress, func);
					byte[] request = Protocol.ModbusStrToByte(p.cmd);
					byte[] response = new byte[1024];

					ret = io.doModbusCmd(p, (short)request.Length, request, ref recLen, response, ref resTime);

					if (ret == 0)
					{
                        p.responseTime = resTime;
						p.rec = Protocol.ModbusByteToStr(response, recLen);
						ret = 0;
					}
					else
					{
                        p.responseTime = resTime;
						p.rec = Protocol.ModbusByteToStr(response, recLen);
					}
					break;

				default:
					ret = (short)ERR_CODE.RET_INVAL_ERR;
					break;
			}

			return ret;
		}

		// CLEAR EVENT COUNTER

		public static short ClearCounter_CF(CIO io, ref CmdDebug p, short chIndex)
		{
			// Clears one channel's counter with the '$..6' command and records it in the offline
			// list like a set command. On Modbus it sets a coil chosen by module ID, with no table
			// lookup.
			short recLen = 0;
			short resTime = 0;
			short ret = 0;

			p.cmdType = (short)CMD_TYPE.TYPE_CLEAR;
			p.cmdName = string.Format("CH{0}_COUNTER", chIndex);

			switch (io.useProtocol)
			{
				case -1:
				case 0:
					string send = string.Empty;
					string recv = string.Empty;

                    if (io.module.moduleType == Module.PARALLEL_TYPE)
                    {
                        // For example, address 0x01 and channel 2 give "$0126", and with slot 3
                        // the form is "$01S3C26".
                        send = string.Format("${0:X2}6{1:X1}", io.netAddress, chIndex);
                    }
                    else
                    {
                        send = string.Format("${0:X2}S{1:X1}C{2:X1}6", io.netAddress, io.slotLocate, chIndex);
                    }
					p.cmd = send;
					if (io.hasOfflineCmdList && !io.module.remote8K)
					{
						int index = -1;
						string val = send.Substring(3);
						io.SetCmd(ref index, string.Format("{0:X2}", Convert.ToByte(send[0])), p.cmdName, val, ref recv);
						if (index < 0)
							ret = (short)ERR_CODE.RET_PARA_ERR;
						else
							ret = (short)ERR_CODE.RET_SUCCESS;
					}

                    if (!io.isOffline)
                    {
                        ret = io.doDCONCmd(p, ref recLen, p.cmd, ref recv, ref resTime);
                    }

					if (ret == 0)
					{
                        p.responseTime = resTime;
						p.rec = recv;

						if (recv[0] != '!')
						{
							ret = 12;
						}
					}
					break;

				case 1:
				case 2:
				case 3:
					short func = 5;
					// Each module family uses its own coil for a channel clear: 64 plus the
					// channel for IDs containing "7088", the coil at 0x0200 plus the channel for
					// exactly "7084", and 132 plus the channel otherwise.
					if (io.module.ID.IndexOf("7088") >= 0)
						p.cmd = string.Format("{0:X2} {1:X2} 00 {2:X2} FF 00", io.netAddress, func, (byte)(64 + chIndex));
					else if (io.module.ID == "7084")
						p.cmd = string.Format("{0:X2} {1:X2} 02 {2:X2} FF 00", io.netAddress, func, (byte)(chIndex));
					else
						p.cmd = string.Format("{0:X2} {1:X2} 00 {2:X2} FF 00", io.netAddress, func, 132 + chIndex);
					// For example, channel 1 sets coil 65 when the ID contains "7088", coil 0x0201
					// when the ID is "7084", and coil 133 (0x85) otherwise.
					byte[] request = Protocol.ModbusStrToByte(p.cmd);
					byte[] response = new byte[1024];

					ret = io.doModbusCmd(p, (short)request.Length, request, ref recLen, response, ref resTime);

					if (ret == 0)
					{
                        p.responseTime = resTime;
						p.rec = Protocol.ModbusByteToStr(response, recLen);
						ret = 0;
					}
					else
					{
                        p.responseTime = resTime;
						p.rec = Protocol.ModbusByteToStr(response, recLen);
					}
					break;

				default:
					ret = (short)ERR_CODE.RET_INVAL_ERR;
					break;
			}

			return ret;
		}

		// SET ALARM HI LIMIT

		public static short SetAlarmHiLimit_CF(CIO io, ref CmdDebug p, short chIndex, uint limit)
		{
			// Writes an alarm limit as 8 hex digits. Channel 0 and every other index choose
			// between the PA and SA forms. Modbus writes two registers at 128 plus twice the
			// channel, with no table lookup.
			short recLen = 0;
			short resTime = 0;
			short ret = 0;

			p.cmdType = (short)CMD_TYPE.TYPE_SET;
			p.cmdName = string.Format("CH{0}_CF_ALARM_VALUE", chIndex);

			switch (io.useProtocol)
			{
				case -1:
				case 0:
					string send = string.Empty;
					string recv = string.Empty;

					if (io.module.moduleType == Module.PARALLEL_TYPE)
					{
						// Channel 0 uses the PA command and every other channel index uses SA, so
						// only two alarm limits are addressable.
						if (chIndex == 0)
							send = string.Format("@{0:X2}PA{1:X8}", io.netAddress, limit);
						else
							send = string.Format("@{0:X2}SA{1:X8}", io.netAddress, limit);
					}
					else
					{
						// For example, address 0x01, slot 2, channel 0 and limit 500 give
						// "@01S2PA000001F4".
						if (chIndex == 0)
							send = string.Format("@{0:X2}S{1:X1}PA{2:X8}", io.netAddress, io.slotLocate, limit);
						else
							send = string.Format("@{0:X2}S{1:X1}SA{2:X8}", io.netAddress, io.slotLocate, limit);
					}
					p.cmd = send;
					if (io.hasOfflineCmdList && !io.module.remote8K)
					{
						int index = -1;
						string val = send.Substring(3);
						io.SetCmd(ref index, string.Format("{0:X2}", Convert.ToByte(send[0])), p.cmdName, val, ref recv);
						if (index < 0)
							ret = (short)ERR_CODE.RET_PARA_ERR;
						else
							ret = (short)ERR_CODE.RET_SUCCESS;
					}

                    if (!io.isOffline)
                    {
                        ret = io.doDCONCmd(p, ref recLen, p.cmd, ref recv, ref resTime);
                    }

					if (ret == 0)
					{
                        p.responseTime = resTime;
						p.rec = recv;

						if (recv[0] != '!')
						{
							ret = 12;
						}
					}
					break;

				case 1:
				case 2:
				case 3:
					short func = 16;
					ushort word = 0;
					byte loHi = 0;
					byte loLo = 0;
					byte hiHi = 0;
					byte hiLo = 0;

					// The limit uses the same low-word-first, high-byte-first split as the preset,
					// at registers 128 plus twice the channel.
					word = (ushort)(limit % 65536);
					loHi = (byte)(word / 256 & 255);
					loLo = (byte)(word % 256 & 255);
					word = (ushort)(limit / 65536);
					hiHi = (byte)(word / 256 & 255);
					hiLo = (byte)(word % 256 & 255);
					// For example, channel 1 and limit 500 write to register 130 (0x82) with
					// payload 01 F4 00 00.
					p.cmd = string.Format("{0:X2} {1:X2} 00 {2:X2} 00 02 04 {3:X2} {4:X2} {5:X2} {6:X2}",
						io.netAddress, func, 128 + chIndex * 2, loHi, loLo, hiHi, hiLo);
					byte[] request = Protocol.ModbusStrToByte(p.cmd);
					byte[] response = new byte[1024];

					ret = io.doModbusCmd(p, (short)request.Length, request, ref recLen, response, ref resTime);

					if (ret == 0)
					{
                        p.responseTime = resTime;
						p.rec = Protocol.ModbusByteToStr(response, recLen);
						ret = 0;
					}
					else
					{
                        p.responseTime = resTime;
						p.rec = Protocol.ModbusByteToStr(response, recLen);
					}
					break;

				default:
					ret = (short)ERR_CODE.RET_INVAL_ERR;
					break;
			}

			return ret;
		}

		///	To get the ALARM_HI_LIMIT
		public static short GetAlarmHiLimit_CF(CIO io, ref CmdDebug p, short chIndex, ref uint limit)
		{
			// Reads an alarm limit into limit. The command is RP for channel 0 and RA otherwise,
			// the offline key is CHn_CF_ALARM_VALUE, and Modbus does a direct two-register read at
			// 128 plus twice the channel.
			short recLen = 0;
			short resTime = 0;
			short ret = 0;
			int index = -1;
			string val = string.Empty;
			string cmd = string.Empty;
			string mycmd = string.Empty;

			p.cmdType = (short)CMD_TYPE.TYPE_GET;
			p.cmdName = string.Format("CH{0}_CF_ALARM_VALUE", chIndex);
			cmd = p.cmdName;
			if (io.useProtocol < 1)
			{
				string send = string.Empty;
				string recv = string.Empty;
				if (io.module.moduleType == Module.PARALLEL_TYPE)
				{
					// For example, address 0x01 gives "@01RP" for channel 0 and "@01RA" for any
					// other channel.
					if (chIndex == 0)
						send = string.Format("@{0:X2}RP", io.netAddress);
					else
						send = string.Format("@{0:X2}RA", io.netAddress);
				}
				else
				{
					if (chIndex == 0)
						send = string.Format("@{0:X2}S{1:X1}RP", io.netAddress, io.slotLocate);
					else
						send = string.Format("@{0:X2}S{1:X1}RA", io.netAddress, io.slotLocate);
				}
				p.cmd = send;

				if (io.hasOfflineCmdList && !io.module.remote8K)
				{
					index = -1;
					mycmd = io.GetCmd(cmd, ref index);
					if ((mycmd == string.Empty) || (index < 0))
					{
						ret = (short)ERR_CODE.RET_PARA_ERR;
					}
					else
					{
						string chAddr = Convert.ToChar(Convert.ToByte(mycmd.Substring(mycmd.Length - 3, 2), 16)).ToString();
						string myhex = mycmd.Substring(4, 8);
						recv = string.Format("{0}{1:X2}{2}", chAddr, io.netAddress, myhex);
						ret = (short)ERR_CODE.RET_SUCCESS;
					}
				}

                if (!io.isOffline)
                {
                    ret = io.doDCONCmd(p, ref recLen, p.cmd, ref recv, ref resTime);
                }

				if (ret == 0)
				{
                    p.responseTime = resTime;
					p.rec = recv;

					if (recv[0] != '!')
					{
						ret = 12;
					}
					else
					{
						// For example, "!01000001F4" gives 500.
						limit = Convert.ToUInt32(recv.Substring(3, 8), 16);
						if (io.hasOfflineCmdList && !io.module.remote8K)
						{
							index = -1;
							mycmd = io.GetCmd(cmd, ref index);
							val = recv.Substring(3);
							// The rebuilt "40PA" or "40SA" plus the reply puts the 8 digits at
							// index 4, matching the offline read above.
							if (chIndex == 0)
								mycmd = "40PA" + val + "21F";
							else
								mycmd = "40SA" + val + "21F";
							string st = io.UpdateCmd(ref index, cmd, mycmd);

							io.UpdateDescr(ref io, cmd, limit.ToString("X8") + "h");
						}
						ret = (short)ERR_CODE.RET_SUCCESS;
					}
				}
			}
			else
			{
				ushort func = 3;

				// For example, address 0x01 and channel 0 give "01 03 00 80 00 02".
				p.cmd = string.Format("{0:X2} {1:X2} 00 {2:X2} 00 02",
					io.netAddress, func, 128 + chIndex * 2);
				byte[] request = Protocol.ModbusStrToByte(p.cmd);
				byte[] response = new byte[1024];
				ret = io.doModbusCmd(p, (short)request.Length, request, ref recLen, response, ref resTime);

				if (ret == 0)
				{
					// The two response words are joined low word first, matching the write order
					// used by the setter.
					limit = response[3] * 256U + response[4] + response[5] * 16777216U + response[6] * 65536U;
                    p.responseTime = resTime;
					p.rec = Protocol.ModbusByteToStr(response, recLen);
					ret = 0;
				}
				else
				{
                    p.responseTime = resTime;
					p.rec = Protocol.ModbusByteToStr(response, recLen);
				}
				io.UpdateDescr(ref io, p.cmdName, limit.ToString("X8") + "h");
				if (!io.hasFinishFirstUpdate)
				{
					CmdDebug tmp = new CmdDebug("SET");
					tmp.needUpdateSetCmd = true;
					SetAlarmHiLimit_CF(io, ref tmp, chIndex, limit);
					tmp.needUpdateSetCmd = false;
				}
			}

			return ret;
		}

		// SET DO OUTPUT COMMAND

		public static short SetDOOutput_CF(CIO io, ref CmdDebug p, short DOut)
		{
			// Drives the module's digital outputs from the bits of DOut. The ASCII form is "@..DO"
			// with two hex digits, and the Modbus form is a multiple-coil write of doCh coils.
			short recLen = 0;
			short resTime = 0;
			short ret = 0;
			int index = -1;
			string val = string.Empty;

			p.cmdType = (short)CMD_TYPE.TYPE_DO;
			p.cmdName = "CF_DO";

			switch (io.useProtocol)
			{
				case -1:
				case 0:
					string send = string.Empty;
					string recv = string.Empty;

					if (io.module.moduleType == Module.PARALLEL_TYPE)
					{
						// For example, DOut 5 gives "@01DO05", which has bits 0 and 2 set.
						send = string.Format("@{0:X2}DO{1:X2}", io.netAddress, DOut);
					}
					else
					{
						send = string.Format("@{0:X2}S{1:X1}DO{2:X2}", io.netAddress, io.slotLocate, DOut);
					}
					p.cmd = send;

					if (io.hasOfflineCmdList && !io.module.remote8K)
					{
						index = -1;
						val = send.Substring(3);
						io.SetCmd(ref index, string.Format("{0:X2}", Convert.ToByte(send[0])), p.cmdName, val, ref recv);
						if (index < 0)
							ret = (short)ERR_CODE.RET_PARA_ERR;
						else
							ret = (short)ERR_CODE.RET_SUCCESS;
					}

                    if (!io.isOffline)
                    {
                        ret = io.doDCONCmd(p, ref recLen, p.cmd, ref recv, ref resTime);
                    }

					if (ret == 0)
					{
                        p.responseTime = resTime;
						p.rec = recv;

						if (recv[0] != '!')
						{
							ret = 12;
						}
					}
					break;
				case 1:
				case 2:
				case 3:
					// Test for modbus_map
					ushort func = 15;
					// func starts as 15, the standard write-multiple-coils code, and the table
					// lookup can replace both func and regAddr.
					ushort regAddr = 0;
					string regName = string.Empty;

					if (!ModbusTable.GetModbus(io, p, ref func, ref regAddr))
					{
						Document.TLog(io.module.ID, p.cmdName + " not supported");
						// The fallback writes doCh coils from address 0 with a single data byte,
						// so only the low 8 output bits are sent.
						p.cmd = string.Format("{0:X2} {1:X2} 00 00 00 {2:X2} 01 {3:X2}", io.netAddress, func, io.module.doCh, DOut & 255);
						// For example, doCh 2 and DOut 3 give "01 0F 00 00 00 02 01 03".
						byte[] request = Protocol.ModbusStrToByte(p.cmd);
						byte[] response = new byte[1024];
						ret = io.doModbusCmd(p, (short)request.Length, request, ref recLen, response, ref resTime);

						if (ret == 0)
						{
                            p.responseTime = resTime;
							p.rec = Protocol.ModbusByteToStr(response, recLen);
							ret = 0;
						}
						else
						{
                            p.responseTime = resTime;
							p.rec = Protocol.ModbusByteToStr(response, recLen);
						}
					}
					else
					{
						byte[] coils = new byte[1];
						coils[0] = (byte)(DOut & 255);
						short TotalChannel = io.module.doCh;
						// The table path hands doCh coils, packed into one byte, to modWriteCoils
						// at the table register.
						ret = ModFun.modWriteCoils(io, ref p, regAddr, TotalChannel, 1, coils);
					}
					break;

				default:
					ret = (short)ERR_CODE.RET_INVAL_ERR;
					break;
			}

			return ret;
		}

		// SET ALARM STATUS

		public static short SetAlarmStatus_CF(CIO io, ref CmdDebug p, byte mode, byte status)
		{
			// Sets the counter alarm enable state. In mode 0, status is a 2-bit mask, and each
			// channel gets its own enable or disable command, sent 10 ms apart. Any other mode
			// sends one command chosen by status. On Modbus the same choice becomes a two-coil
			// write at 0x88. cmdName changes at each step, so p ends up describing the last
			// command sent.
			short recLen = 0;
			short resTime = 0;
			short ret = 0;
			int index = -1;
			string val = string.Empty;
			string cmd = string.Empty;

			switch (io.useProtocol)
			{
				case -1:
				case 0:
					string send = string.Empty;
					string recv = string.Empty;
					string send2 = string.Empty;
					string recv2 = string.Empty;

					if (io.module.moduleType == Module.PARALLEL_TYPE)
					{
						// In mode 0 the two bits of status enable the two channel alarms
						// separately. Bit 0 drives channel 0 and bit 1 drives channel 1, and each
						// channel is always sent as its own enable or disable command.
						if (mode == 0)
						{
							// For example, status 2 disables channel 0 with "@01DA0" and enables
							// channel 1 with "@01EA1".
							switch (status)
							{
								case 0:
									send = string.Format("@{0:X2}DA0", io.netAddress);
									send2 = string.Format("@{0:X2}DA1", io.netAddress);
									break;
								case 1:
									send = string.Format("@{0:X2}EA0", io.netAddress);
									send2 = string.Format("@{0:X2}DA1", io.netAddress);
									break;
								case 2:
									send = string.Format("@{0:X2}DA0", io.netAddress);
									send2 = string.Format("@{0:X2}EA1", io.netAddress);
									break;
								case 3:
									send = string.Format("@{0:X2}EA0", io.netAddress);
									send2 = string.Format("@{0:X2}EA1", io.netAddress);
									break;
								default:
									break;
							}

							p.cmd = send;
							p.cmdType = (short)CMD_TYPE.TYPE_SET;
							p.cmdName = string.Format("CH0_CF_ALARM_STATUS");
							if (io.hasOfflineCmdList && !io.module.remote8K)
							{
								index = -1;
								// Each channel's command is stored under its own key, CH0_ or
								// CH1_CF_ALARM_STATUS. GetOutputAlarmState_CF later rewrites both
								// keys after a read.
								val = send.Substring(3);
								io.SetCmd(ref index, string.Format("{0:X2}", Convert.ToByte(send[0])), p.cmdName, val, ref recv);
								if (index < 0)
									ret = (short)ERR_CODE.RET_PARA_ERR;
								else
									ret = (short)ERR_CODE.RET_SUCCESS;
							}
                            if (!io.isOffline)
                            {
                                ret = io.doDCONCmd(p, ref recLen, p.cmd, ref recv, ref resTime);
                            }

							if (ret == 0)
							{
                                p.responseTime = resTime;
								p.rec = recv;

								if (recv[0] != '!')
								{
									ret = 12;
								}
							}
                            // The 10 ms pause separates the two consecutive commands to the same
                            // module.
                            System.Threading.Thread.Sleep(10);

							p.cmd = send2;
							p.cmdType = (short)CMD_TYPE.TYPE_SET;
							p.cmdName = string.Format("CH1_CF_ALARM_STATUS");
							if (io.hasOfflineCmdList && !io.module.remote8K)
							{
								index = -1;
								val = send2.Substring(3);
								// The stored command code comes from send, not send2. Both start
								// with '@', so the stored byte is the same.
								io.SetCmd(ref index, string.Format("{0:X2}", Convert.ToByte(send[0])), "CH1_CF_ALARM_STATUS", val, ref recv);
								if (index < 0)
									ret = (short)ERR_CODE.RET_PARA_ERR;
								else
									ret = (short)ERR_CODE.RET_SUCCESS;
							}


                            // The value returned is that of this second command, and the first
                            // command's result is not kept.
                            if (!io.isOffline)
                            {
                                // send2 is passed directly and its reply goes into recv2, so recv
                                // still holds the channel 0 reply.
                                ret = io.doDCONCmd(p, ref recLen, send2, ref recv2, ref resTime);
                            }

							if (ret == 0)
							{
                                p.responseTime = resTime;
								p.rec = recv2;

								if (recv2[0] != '!')
								{
									ret = 12;
								}
							}
						}
						else
						{
							// In the other mode a single alarm command covers both channels: 0
							// disables, 77 selects momentary ("EAM"), and any other value selects
							// latch ("EAL").
							if (status == 0)
							{
								// For example, status 0 sends "@01DA", 77 sends "@01EAM", and any
								// other value sends "@01EAL".
								send = string.Format("@{0:X2}DA", io.netAddress);
							}
							else if (status == 77)
							{
								send = string.Format("@{0:X2}EAM", io.netAddress);
							}
							else
							{
								send = string.Format("@{0:X2}EAL", io.netAddress);
							}

							p.cmd = send;
							p.cmdType = (short)CMD_TYPE.TYPE_SET;
							p.cmdName = string.Format("CH0_CF_ALARM_STATUS");
							if (io.hasOfflineCmdList && !io.module.remote8K)
							{
								index = -1;
								val = send.Substring(3);
								io.SetCmd(ref index, string.Format("{0:X2}", Convert.ToByte(send[0])), "CH0_CF_ALARM_STATUS", val, ref recv);
								if (index < 0)
									ret = (short)ERR_CODE.RET_PARA_ERR;
								else
									ret = (short)ERR_CODE.RET_SUCCESS;
							}

                            if (!io.isOffline)
                            {
                                ret = io.doDCONCmd(p, ref recLen, p.cmd, ref recv, ref resTime);
                            }

							if (ret == 0)
							{
                                p.responseTime = resTime;
								p.rec = recv;

								if (recv[0] != '!')
								{
									ret = 12;
								}
							}
                        }
					}
					else
					{
						if (mode == 0)
						{
							switch (status)
							{
								case 0:
									// For example, with slot 2, status 3 gives "@01S2EA0" and then
									// "@01S2EA1".
									send = string.Format("@{0:X2}S{1:X1}DA0", io.netAddress, io.slotLocate);
									send2 = string.Format("@{0:X2}S{1:X1}DA1", io.netAddress, io.slotLocate);
									break;
								case 1:
									send = string.Format("@{0:X2}S{1:X1}EA0", io.netAddress, io.slotLocate);
									send2 = string.Format("@{0:X2}S{1:X1}DA1", io.netAddress, io.slotLocate);
									break;
								case 2:
									send = string.Format("@{0:X2}S{1:X1}DA0", io.netAddress, io.slotLocate);
									send2 = string.Format("@{0:X2}S{1:X1}EA1", io.netAddress, io.slotLocate);
									break;
								case 3:
									send = string.Format("@{0:X2}S{1:X1}EA0", io.netAddress, io.slotLocate);
									send2 = string.Format("@{0:X2}S{1:X1}EA1", io.netAddress, io.slotLocate);
									break;
								default:
									break;
							}
							p.cmd = send;
							p.cmdType = (short)CMD_TYPE.TYPE_SET;
							p.cmdName = string.Format("CH0_CF_ALARM_STATUS");

							// The slot-module path records the command in the offline list and
							// skips the send when offline, as the parallel path does.
							if (io.hasOfflineCmdList && !io.module.remote8K)
							{
								index = -1;
								val = send.Substring(3);
								io.SetCmd(ref index, string.Format("{0:X2}", Convert.ToByte(send[0])), p.cmdName, val, ref recv);
								if (index < 0)
									ret = (short)ERR_CODE.RET_PARA_ERR;
								else
									ret = (short)ERR_CODE.RET_SUCCESS;
							}
							if (!io.isOffline)
							{
								ret = io.doDCONCmd(p, ref recLen, send, ref recv, ref resTime);
							}
							if (ret == 0)
							{
                                p.responseTime = resTime;
								p.rec = recv;

								if (recv[0] != '!')
								{
									ret = 12;
								}
							}
                            System.Threading.Thread.Sleep(10);

							p.cmd = send2;
							p.cmdType = (short)CMD_TYPE.TYPE_SET;
							p.cmdName = string.Format("CH1_CF_ALARM_STATUS");

							if (io.hasOfflineCmdList && !io.module.remote8K)
							{
								index = -1;
								val = send2.Substring(3);
								// Here the stored code comes from send2. Both commands start with
								// '@', so the code is "40" either way.
								io.SetCmd(ref index, string.Format("{0:X2}", Convert.ToByte(send2[0])), p.cmdName, val, ref recv2);
								if (index < 0)
									ret = (short)ERR_CODE.RET_PARA_ERR;
								else
									ret = (short)ERR_CODE.RET_SUCCESS;
							}
							if (!io.isOffline)
							{
								ret = io.doDCONCmd(p, ref recLen, send2, ref recv2, ref resTime);
							}

							if (ret == 0)
							{
                                p.responseTime = resTime;
								p.rec = recv2;

								if (recv2[0] != '!')
								{
									ret = 12;
								}
							}
						}
						else
						{
							if (status == 0)
							{
								// For example, address 0x01 and slot 2 with status 0 give
								// "@01S2DA".
								send = string.Format("@{0:X2}S{1:X1}DA", io.netAddress, io.slotLocate);
							}
							else if (status == 77)
							{
								send = string.Format("@{0:X2}S{1:X1}EAM", io.netAddress, io.slotLocate);
							}
							else
							{
								send = string.Format("@{0:X2}S{1:X1}EAL", io.netAddress, io.slotLocate);
							}
							p.cmd = send;
							p.cmdType = (short)CMD_TYPE.TYPE_SET;
							p.cmdName = string.Format("CH0_CF_ALARM_STATUS");

							if (io.hasOfflineCmdList && !io.module.remote8K)
							{
								index = -1;
								val = send.Substring(3);
								io.SetCmd(ref index, string.Format("{0:X2}", Convert.ToByte(send[0])), p.cmdName, val, ref recv);
								if (index < 0)
									ret = (short)ERR_CODE.RET_PARA_ERR;
								else
									ret = (short)ERR_CODE.RET_SUCCESS;
							}
							if (!io.isOffline)
							{
								ret = io.doDCONCmd(p, ref recLen, send, ref recv, ref resTime);
							}

							if (ret == 0)
							{
                                p.responseTime = resTime;
								p.rec = recv;

								if (recv[0] != '!')
								{
									ret = 12;
								}
							}

                        }
					}
					break;

				case 1:
				case 2:
				case 3:
					// Test for modbus_map
					ushort func = 0;
					ushort regAddr = 0;
					string regName = string.Empty;
					// cmdName is set here before the table lookup, because this method does not
					// set it at the top.
					p.cmdType = (short)CMD_TYPE.TYPE_SET;
					p.cmdName = "CF_ALARM_MODE_STATUS";
					if (!ModbusTable.GetModbus(io, p, ref func, ref regAddr))
					{
						Document.TLog(io.module.ID, p.cmdName + " not supported");
						// Function 15 writes two coils from 0x88 using one data byte.
						func = 15;
						if (mode == 0)
						{
							// In mode 0, status goes straight into two coils at 0x88. In the other
							// mode, 77 maps to 0x01 and 76 maps to 0x03. Any other nonzero status
							// leaves p.cmd as it was before.
							p.cmd = string.Format("{0:X2} {1:X2} 00 88 00 02 01 {2:X2}", io.netAddress, func, status);
						}
						else
						{
							if (status == 0)
							{
								p.cmd = string.Format("{0:X2} {1:X2} 00 88 00 02 01 00", io.netAddress, func);
							}
							else
							{
								if (status == 77)
									p.cmd = string.Format("{0:X2} {1:X2} 00 88 00 02 01 01", io.netAddress, func);
								else if (status == 76)
									p.cmd = string.Format("{0:X2} {1:X2} 00 88 00 02 01 03", io.netAddress, func);
							}
						}
						byte[] request = Protocol.ModbusStrToByte(p.cmd);
						byte[] response = new byte[1024];
						ret = io.doModbusCmd(p, (short)request.Length, request, ref recLen, response, ref resTime);

						if (ret == 0)
						{
                            p.responseTime = resTime;
							p.rec = Protocol.ModbusByteToStr(response, recLen);
							ret = 0;
						}
						else
						{
                            p.responseTime = resTime;
							p.rec = Protocol.ModbusByteToStr(response, recLen);
						}
					}
					else
					{
						// The table path writes the same two-coil pattern through modWriteCoils at
						// the table register.
						short coilCount = 2;
						short byteCount = 1;
						byte[] coils = new byte[1];
						p.cmdType = (short)CMD_TYPE.TYPE_SET;

						if (mode == 0)
						{
							coils[0] = status;
						}
						else
						{
							if (status == 0)
							{
								coils[0] = 0x00;
							}
							else
							{
								if (status == 77)
									coils[0] = 0x01;
								else if (status == 76)
									coils[0] = 0x03;
							}
						}
						ret = ModFun.modWriteCoils(io, ref p, regAddr, coilCount, byteCount, coils);
					}
					break;

				default:
					ret = (short)ERR_CODE.RET_INVAL_ERR;
					break;
			}

			return ret;
		}

		// GET DO ALARM STATUS

		public static short GetOutputAlarmState_CF(CIO io, ref CmdDebug p, short mode, ref short status, byte[] DOBitArr)
		{
			// Reads the alarm status and the digital output bits. The ASCII "@..DI" reply carries
			// both. On Modbus, the outputs and the alarm coils are two separate reads 10 ms apart,
			// and mode decides how the alarm coils are decoded. Protocol.toBinary fills DOBitArr
			// from the output byte, with doCh passed as the bit count.
			short recLen = 0;
			short resTime = 0;
			short ret = 0;
			int index = -1;
			string val = string.Empty;
			string cmd = string.Empty;
			string mycmd = string.Empty;

			p.cmdType = (short)CMD_TYPE.TYPE_NON_CMD;
			p.cmdName = "CF_ALARM_DO_STATUS";
			if (io.useProtocol < 1)
			{
				string send = string.Empty;
				string recv = string.Empty;

				if (io.module.moduleType == Module.PARALLEL_TYPE)
				{
					// For example, address 0x01 gives "@01DI", and with slot 2 the form is
					// "@01S2DI".
					send = string.Format("@{0:X2}DI", io.netAddress);
				}
				else
				{
					send = string.Format("@{0:X2}S{1:X1}DI", io.netAddress, io.slotLocate);
				}
				p.cmd = send;
				val = string.Empty;
				mycmd = string.Empty;

				if (io.hasOfflineCmdList && !io.module.remote8K)
				{
					index = -1;
					// The stored CF_ALARM_DO_STATUS entry is read into cmd. Two characters from
					// index 4 become the simulated output digits, placed after a "0" status digit.
					cmd = io.GetCmd(p.cmdName, ref index);
					if ((cmd == string.Empty) || (index < 0))
					{
						ret = (short)ERR_CODE.RET_PARA_ERR;
					}
					else
					{
						string chAddr = Convert.ToChar(Convert.ToByte(cmd.Substring(cmd.Length - 3, 2), 16)).ToString();
						val = cmd.Substring(4, 2);
						string newHex = "0" + val;
						recv = string.Format("{0}{1:X2}{2}", chAddr, io.netAddress, newHex);
						ret = (short)ERR_CODE.RET_SUCCESS;
					}
				}

                if (!io.isOffline)
                {
                    ret = io.doDCONCmd(p, ref recLen, p.cmd, ref recv, ref resTime);
                }

				if (ret == 0)
				{
                    p.responseTime = resTime;
					p.rec = recv;

					if (recv[0] != '!')
					{
						ret = 12;
					}
					else
					{
						// The reply carries the alarm status in one hex digit at position 3,
						// followed by the output bits in two hex digits.
						status = Convert.ToInt16(recv.Substring(3, 1), 16);

						// For example, "!01" plus "105" gives status 1 and output byte 0x05.
						short hex = Convert.ToInt16(recv.Substring(4, 2), 16);
						Protocol.toBinary((uint)hex, io.module.doCh, DOBitArr);
						if (io.TT != 81)
						{
							if (io.hasOfflineCmdList && !io.module.remote8K)
							{
								cmd = string.Empty;
								val = string.Empty;
								mycmd = string.Empty;
								index = -1;
								// The stored CF_ALARM_MODE entry decides which pair of channel
								// commands is written back. Its index 3 holds the mode digit, as
								// GetModuleMode_CF rebuilds it.
								val = io.GetCmd("CF_ALARM_MODE", ref index);
								if ((index >= 0))
								{
									// The offline alarm entries are rebuilt only when a stored
									// CF_ALARM_MODE entry exists. Character 3 of that entry gives
									// the mode, and "0" means the per-channel form.
									if (val.Substring(3, 1) == "0") //**Normal mode
									{
										switch (status)
										{
											case 0:
												// Each GetCmd call here only sets index for the
												// UpdateCmd that follows. Its returned text is
												// replaced straight away by a fixed command.
												cmd = io.GetCmd("CH0_CF_ALARM_STATUS", ref index);
												// "40DA021F" joins the '@' code 40, the value "DA0"
												// that SetAlarmStatus_CF stores for a channel 0
												// disable, and the three-character tail used
												// throughout the stored list.
												cmd = "40DA021F";
												mycmd = io.UpdateCmd(ref index, "CH0_CF_ALARM_STATUS", cmd);
												io.UpdateDescr(ref io, "CH0_CF_ALARM_STATUS", "Disable");
												cmd = io.GetCmd("CH1_CF_ALARM_STATUS", ref index);
												cmd = "40DA121F";
												mycmd = io.UpdateCmd(ref index, "CH1_CF_ALARM_STATUS", cmd);
												io.UpdateDescr(ref io, "CH1_CF_ALARM_STATUS", "Disable");
												break;
											case 1:
												cmd = io.GetCmd("CH0_CF_ALARM_STATUS", ref index);
												cmd = "40EA021F";
												mycmd = io.UpdateCmd(ref index, "CH0_CF_ALARM_STATUS", cmd);
												io.UpdateDescr(ref io, "CH0_CF_ALARM_STATUS", "Enable");
												cmd = io.GetCmd("CH1_CF_ALARM_STATUS", ref index);
												cmd = "40DA121F";
												mycmd = io.UpdateCmd(ref index, "CH1_CF_ALARM_STATUS", cmd);
												io.UpdateDescr(ref io, "CH1_CF_ALARM_STATUS", "Disable");
												break;
											case 2:
												cmd = io.GetCmd("CH0_CF_ALARM_STATUS", ref index);
												cmd = "40DA021F";
												mycmd = io.UpdateCmd(ref index, "CH0_CF_ALARM_STATUS", cmd);
												io.UpdateDescr(ref io, "CH0_CF_ALARM_STATUS", "Disable");
												cmd = io.GetCmd("CH1_CF_ALARM_STATUS", ref index);
												cmd = "40EA121F";
												mycmd = io.UpdateCmd(ref index, "CH1_CF_ALARM_STATUS", cmd);
												io.UpdateDescr(ref io, "CH1_CF_ALARM_STATUS", "Enable");
												break;
											case 3:
												cmd = io.GetCmd("CH0_CF_ALARM_STATUS", ref index);
												cmd = "40EA021F";
												mycmd = io.UpdateCmd(ref index, "CH0_CF_ALARM_STATUS", cmd);
												io.UpdateDescr(ref io, "CH0_CF_ALARM_STATUS", "Enable");
												cmd = io.GetCmd("CH1_CF_ALARM_STATUS", ref index);
												cmd = "40EA121F";
												mycmd = io.UpdateCmd(ref index, "CH1_CF_ALARM_STATUS", cmd);
												io.UpdateDescr(ref io, "CH1_CF_ALARM_STATUS", "Enable");
												break;
											default:
												break;
										}
									}
									else
									{
										// In the other mode both channels share one command, so
										// both keys get the same text. Status 1 is written back as
										// the momentary form EAM and status 2 as the latch form
										// EAL.
										switch (status)
										{
											case 0:
												cmd = io.GetCmd("CH0_CF_ALARM_STATUS", ref index);
												cmd = "40DA21F";
												mycmd = io.UpdateCmd(ref index, "CH0_CF_ALARM_STATUS", cmd);
												io.UpdateDescr(ref io, "CH0_CF_ALARM_STATUS", "Disable");
												cmd = io.GetCmd("CH1_CF_ALARM_STATUS", ref index);
												cmd = "40DA21F";
												mycmd = io.UpdateCmd(ref index, "CH1_CF_ALARM_STATUS", cmd);
												io.UpdateDescr(ref io, "CH1_CF_ALARM_STATUS", "Disable");
												break;
											case 1:
												cmd = io.GetCmd("CH0_CF_ALARM_STATUS", ref index);
												cmd = "40EAM21F";
												mycmd = io.UpdateCmd(ref index, "CH0_CF_ALARM_STATUS", cmd);
												io.UpdateDescr(ref io, "CH0_CF_ALARM_STATUS", "Momentray");
												cmd = io.GetCmd("CH1_CF_ALARM_STATUS", ref index);
												cmd = "40EAM21F";
												mycmd = io.UpdateCmd(ref index, "CH1_CF_ALARM_STATUS", cmd);
												io.UpdateDescr(ref io, "CH1_CF_ALARM_STATUS", "Momentray");
												break;
											case 2:
												cmd = io.GetCmd("CH0_CF_ALARM_STATUS", ref index);
												cmd = "40EAL21F";
												mycmd = io.UpdateCmd(ref index, "CH0_CF_ALARM_STATUS", cmd);
												io.UpdateDescr(ref io, "CH0_CF_ALARM_STATUS", "Latch");
												cmd = io.GetCmd("CH1_CF_ALARM_STATUS", ref index);
												cmd = "40EAL21F";
												mycmd = io.UpdateCmd(ref index, "CH1_CF_ALARM_STATUS", cmd);
												io.UpdateDescr(ref io, "CH1_CF_ALARM_STATUS", "Latch");
												break;
											default:
												break;
										}
									}
								}

								// When the stored-list branch ran, this check uses the last
								// rebuilt command. The recv built here is not used afterwards,
								// because the value was already parsed above.
								if (cmd == string.Empty || index < 0)
									ret = (short)ERR_CODE.RET_PARA_ERR;
								else
								{
									string chAddr = Convert.ToChar(Convert.ToByte(cmd.Substring(cmd.Length - 3, 2), 16)).ToString();
									val = cmd.Substring(4, 2);
									string newHex = "0" + val;
									recv = string.Format("{0}{1:X2}{2}", chAddr, io.netAddress, newHex);
									ret = (short)ERR_CODE.RET_SUCCESS;
								}
							}
						}

						// Success is forced here, so a failed offline-list rebuild is never
						// reported to the caller.
						ret = (short)ERR_CODE.RET_SUCCESS;
					}
				}
			}
			else
			{
				// Test for modbus_map
				p.cmdType = (short)CMD_TYPE.TYPE_NON_CMD;
				p.cmdName = "CF_ALARM_DO_STATUS";
				ushort func = 0;
				ushort regAddr = 0;
				string regName = string.Empty;

				if (!ModbusTable.GetModbus(io, p, ref func, ref regAddr))
				{
					Document.TLog(io.module.ID, p.cmdName + " not supported");
					func = 1;
					p.cmd = string.Format("{0:X2} {1:X2} 00 00 00 02", io.netAddress, func);
					byte[] request = Protocol.ModbusStrToByte(p.cmd);
					byte[] response = new byte[1024];
					ret = io.doModbusCmd(p, (short)request.Length, request, ref recLen, response, ref resTime);

					if (ret == 0)
					{
						// The fallback reads two coils from address 0, and the whole first data
						// byte becomes the output bits.
						Protocol.toBinary(response[3], io.module.doCh, DOBitArr);
                        p.responseTime = resTime;
						p.rec = Protocol.ModbusByteToStr(response, recLen);
						ret = 0;
					}
					else
					{
                        p.responseTime = resTime;
						p.rec = Protocol.ModbusByteToStr(response, recLen);
					}
				}
				else
				{
					byte[] coils = new byte[1];
					short TotalChannel = io.module.doCh;

					// The table path reads doCh coils into one byte.
					ret = ModFun.modReadCoils(io, ref p, func, regAddr, TotalChannel, 1, coils);

					if (ret == 0)
					{
						Protocol.toBinary(coils[0], io.module.doCh, DOBitArr);
					}
				}

				// The 10 ms pause separates the output-coil read from the alarm-mode read on the
				// same module.
				System.Threading.Thread.Sleep(10);

				p.cmdType = (short)CMD_TYPE.TYPE_NON_CMD;
				p.cmdName = "CF_ALARM_MODE_STATUS";
				if (!ModbusTable.GetModbus(io, p, ref func, ref regAddr))
				{
					Document.TLog(io.module.ID, p.cmdName + " not supported");
					func = 1;
					p.cmd = string.Format("{0:X2} {1:X2} 00 88 00 02", io.netAddress, func);
					byte[] request = Protocol.ModbusStrToByte(p.cmd);
					byte[] response = new byte[1024];
					ret = io.doModbusCmd(p, (short)request.Length, request, ref recLen, response, ref resTime);

					if (ret == 0)
					{
						// Mode 1 decodes the two coils as 1 for momentary and 3 for latch, with
						// anything else treated as disabled. The status is renumbered to 1, 2 or 0
						// in the form the ASCII setter expects.
						if (mode == 1)
						{
							if (response[3] == 1)
							{
								status = 1;
								io.UpdateDescr(ref io, p.cmdName, "Momentray");
							}
							else if (response[3] == 3)
							{
								status = 2;
								io.UpdateDescr(ref io, p.cmdName, "Latch");
							}
							else
							{
								status = 0;
								io.UpdateDescr(ref io, p.cmdName, "Disable");
							}
						}
						else
						{
							status = response[3];
							// In mode 0 the raw coil byte is used as an index into
							// Var.checksumStr, so it relies on that array having an entry for
							// every value the device returns.
							io.UpdateDescr(ref io, p.cmdName, Var.checksumStr[status]);
						}
                        p.responseTime = resTime;
						p.rec = Protocol.ModbusByteToStr(response, recLen);
						ret = 0;
					}
					else
					{
                        p.responseTime = resTime;
						p.rec = Protocol.ModbusByteToStr(response, recLen);
					}
				}
				else
				{
					byte[] coils = new byte[1];
					short TotalChannel = 2;

					ret = ModFun.modReadCoils(io, ref p, func, regAddr, TotalChannel, 1, coils);

					if (ret == 0)
					{
						if (mode == 1)
						{
							if (coils[0] == 1)
							{
								status = 1;
								io.UpdateDescr(ref io, p.cmdName, "Momentray");
							}
							else if (coils[0] == 3)
							{
								status = 2;
								io.UpdateDescr(ref io, p.cmdName, "Latch");
							}
							else
							{
								status = 0;
								io.UpdateDescr(ref io, p.cmdName, "Disable");
							}
						}
						else
						{
							status = coils[0];
							// In mode 0 the 2-bit pattern becomes a per-channel description, with
							// bit 0 as channel 0.
							switch (status)
							{
								case 0:
									io.UpdateDescr(ref io, p.cmdName, "CH0:Disable CH1:Disable");
									break;
								case 1:
									io.UpdateDescr(ref io, p.cmdName, "CH0:Enable CH1:Disable");
									break;
								case 2:
									io.UpdateDescr(ref io, p.cmdName, "CH0:Disable CH1:Enable");
									break;
								case 3:
									io.UpdateDescr(ref io, p.cmdName, "CH0:Enable CH1:Enable");
									break;
							}
						}
					}
				}
				if (!io.hasFinishFirstUpdate)
				{
					CmdDebug tmp = new CmdDebug("SET");
					tmp.needUpdateSetCmd = true;
					// For mode 1, the status is mapped back to the setter's codes: 1 becomes 77
					// (momentary), 2 becomes 76 (latch), and anything else 0. Mode 0 passes the
					// mask through unchanged.
					byte setStatus = (byte)status;
					if (mode == 1)
						setStatus = (byte)(status == 1 ? 77 : (status == 2 ? 76 : 0));
					// The replay hands the converted status and the byte form of mode to
					// SetAlarmStatus_CF.
					SetAlarmStatus_CF(io, ref tmp, (byte)mode, setStatus);
					tmp.needUpdateSetCmd = false;
				}
			}

			return ret;
		}

		// SET COUNTER STATUS

		public static short SetCounterStatus_CF(CIO io, ref CmdDebug p, short chIndex, short status)
		{
			// Enables or disables counting. A chIndex of -1 names the whole-module setting.
			// 8-channel parallel modules send one mask for all channels, and other modules send
			// one channel's flag.
			short recLen = 0;
			short resTime = 0;
			short ret = 0;

			p.cmdType = (short)CMD_TYPE.TYPE_SET;
			if(chIndex == -1)
				p.cmdName = "COUNTER_ENABLE_STATUS";
			else
				p.cmdName = Var.CHStr(chIndex) + "COUNTER_ENABLE_STATUS";

			switch (io.useProtocol)
			{
				case -1:
				case 0:
					string send = string.Empty;
					string recv = string.Empty;

					
					// For example, address 0x01 with status 5 gives "$01505" on an 8-channel
					// parallel module. Channel 1 with status 1 gives "$01511" on other parallel
					// modules, and "$01S2C151" on slot 2.
					if (io.module.moduleType == Module.PARALLEL_TYPE)
					{
						if (io.module.cfCh == 8)
						{
							// 8-channel parallel modules take a two-hex-digit enable mask for all
							// channels. Other parallel modules take a channel digit and a
							// one-digit flag.
							send = string.Format("${0:X2}5{1:X2}", io.netAddress, status);
						}
						else
						{
							send = string.Format("${0:X2}5{1:X1}{2:X1}", io.netAddress, chIndex, status);
						}
					}
					else
					{
						send = string.Format("${0:X2}S{1:X1}C{2:X1}5{3:X1}", io.netAddress, io.slotLocate, chIndex, status);
					}
					p.cmd = send;

					if (io.hasOfflineCmdList && !io.module.remote8K)
					{
						int index = -1;
						string val = send.Substring(3);
                        string reg = string.Empty;
                        // Stored-list names differ from cmdName: "ENABLE_COUNTSTATUS" for the
                        // whole module and "CHn_COUNT_STATUS" per channel.
                        if (chIndex == -1)
                            reg = "ENABLE_COUNTSTATUS";
                        else
                            reg = string.Format("CH{0}_COUNT_STATUS", chIndex);
                        // The key follows chIndex, so the module-wide and per-channel settings
                        // never share a stored entry.
                        io.SetCmd(ref index, string.Format("{0:X2}", Convert.ToByte(send[0])), reg, val, ref recv);

						if (index < 0)
							ret = (short)ERR_CODE.RET_PARA_ERR;
						else
							ret = (short)ERR_CODE.RET_SUCCESS;
					}
                    if (!io.isOffline)
                    {
                        ret = io.doDCONCmd(p, ref recLen, p.cmd, ref recv, ref resTime);
                    }

					if (ret == 0)
					{
                        p.responseTime = resTime;
						p.rec = recv;

						if (recv[0] != '!')
						{
							ret = 12;
						}
					}
					break;

				case 1:
				case 2:
				case 3:
					// Test for modbus_map
					ushort func = 5;
					// func starts as 5, the standard write-single-coil code, and the table lookup
					// can replace both func and reg_add.
					ushort reg_add = 0;
					string reg_name = string.Empty;
					if (!ModbusTable.GetModbus(io, p, ref func, ref reg_add))
					{
						Document.TLog(io.module.ID, p.cmdName + " not supported");
						// A module with ID exactly "7084" keeps its enable mask in holding
						// register 489, written with function 6. Other modules use one coil per
						// channel at 134 plus the channel.
						if (io.module.ID == "7084")
						{
							func = 6;
							reg_add = 489;
							// For example, status 0x00FF writes "01 06 01 E9 00 FF" to register
							// 489 at address 0x01.
							p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} {4:X2} {5:X2}", io.netAddress, func, reg_add / 256, reg_add % 256, (byte)(status / 256) & 255, (byte)(status % 256) & 255);
						}
						else
						{
							func = 5;
							// For example, enabling channel 2 sets coil 136 (0x88) with FF 00, and
							// a status of 0 writes 00 00.
							if (status == 0)
								p.cmd = string.Format("{0:X2} {1:X2} 00 {2:X2} 00 00", io.netAddress, func, (byte)(134 + chIndex));
							else
								p.cmd = string.Format("{0:X2} {1:X2} 00 {2:X2} FF 00", io.netAddress, func, (byte)(134 + chIndex));
						}
						byte[] request = Protocol.ModbusStrToByte(p.cmd);
						byte[] response = new byte[1024];

						ret = io.doModbusCmd(p, (short)request.Length, request, ref recLen, response, ref resTime);

						if (ret == 0)
						{
                            p.responseTime = resTime;
							p.rec = Protocol.ModbusByteToStr(response, recLen);
							ret = 0;
						}
						else
						{
                            p.responseTime = resTime;
							p.rec = Protocol.ModbusByteToStr(response, recLen);
						}
					}
					else
					{
						if (io.module.ID == "7084")
						{
							// On the table path, the "7084" module writes status as one register
							// through modWriteInt, and other modules switch a single coil.
							ret = ModFun.modWriteInt(io, ref p, reg_add, status);
						}
						else
						{
							if (status == 0)
								ret = ModFun.modWriteSingleCoil(io, ref p, reg_add, false);
							else
								ret = ModFun.modWriteSingleCoil(io, ref p, reg_add, true);
						}
					}
					break;

				default:
					ret = (short)ERR_CODE.RET_INVAL_ERR;
					break;
			}

			return ret;
		}

		// GET COUNTER STATUS

		public static short GetCounterStatus_CF(CIO io, ref CmdDebug p, short chIndex, ref short status)
		{
			// Reads the counter enable status and copies it into the channels' ChEnable flags in
			// piPattern. 8-channel modules report a mask for all channels, and others a single
			// channel's flag.
			short recLen = 0;
			short resTime = 0;
			short ret = 0;
			int index = -1;
			string val = string.Empty;
			string cmd = string.Empty;
			string mycmd = string.Empty;

			p.cmdType = (short)CMD_TYPE.TYPE_GET;
			if(chIndex == -1)
				p.cmdName = "COUNTER_ENABLE_STATUS";
			else
				p.cmdName = Var.CHStr(chIndex) + "COUNTER_ENABLE_STATUS";

			if (io.useProtocol < 1)
			{
				string send = string.Empty;
				string recv = string.Empty;

				if (io.module.moduleType == Module.PARALLEL_TYPE)
				{
					if (io.module.cfCh == 8)
					{
						// The 8-channel query is "$..6" with no channel digit, while the
						// per-channel query is "$..5" plus the channel.
						send = string.Format("${0:X2}6", io.netAddress);
					}
					else
					{
						send = string.Format("${0:X2}5{1:X1}", io.netAddress, chIndex);
					}
				}
				else
				{
					send = string.Format("${0:X2}S{1:X1}C{2:X1}5", io.netAddress, io.slotLocate, chIndex);
				}

				p.cmd = send;

				if (io.hasOfflineCmdList && !io.module.remote8K)
				{
					index = -1;
                    string reg = string.Empty;
                    // The stored-list keys match the ones SetCounterStatus_CF writes.
                    if (chIndex == -1)
                        reg = "ENABLE_COUNTSTATUS";
                    else
                        reg = string.Format("CH{0}_COUNT_STATUS", chIndex);
                    cmd = io.GetCmd(reg, ref index);
					if ((cmd == string.Empty) || (index < 0))
						ret = (short)ERR_CODE.RET_PARA_ERR;
					else
					{
						string chAddr = Convert.ToChar(Convert.ToByte(cmd.Substring(cmd.Length - 3, 2), 16)).ToString();
                        string sCh = string.Empty;
                        // For the whole module, two characters from index 3 are taken. For one
                        // channel, a single character at index 4 is taken, after the channel
                        // digit.
                        if(chIndex == -1)
                            sCh = cmd.Substring(3, 2);
                        else
                            sCh = cmd.Substring(4, 1);
                        recv = string.Format("{0}{1:X2}{2}", chAddr, io.netAddress, sCh);
						ret = (short)ERR_CODE.RET_SUCCESS;
					}
				}
                if (!io.isOffline)
                {
                    ret = io.doDCONCmd(p, ref recLen, p.cmd, ref recv, ref resTime);
                }

				if (ret == 0)
				{
                    p.responseTime = resTime;
					p.rec = recv;

					if (recv[0] != '!')
					{
						ret = 12;
					}
					else
					{
                        // 8-channel modules return a two-hex-digit mask, and each bit sets the
                        // enable flag of the matching channel. Otherwise one hex digit sets only
                        // the given channel.
                        if (io.module.cfCh == 8 && !io.module.remote8K)
                        {
                            // For example, "!01" plus "A5" gives status 0xA5. Utility.toBinary
                            // spreads it over cfCh entries of bit_arr, and each entry equal to 1
                            // enables the matching channel.
                            status = Convert.ToInt16(recv.Substring(3, 2), 16);
                            byte[] bit_arr = new byte[io.module.cfCh];

                            Utility.toBinary((uint)status, io.module.cfCh, bit_arr);

                            for (int i = 0; i < io.module.cfCh; i++)
                            {
                                if (bit_arr[i] == 1)
                                    io.module.piPattern[i].ChEnable = true;
                                else
                                    io.module.piPattern[i].ChEnable = false;
                            }
                        }
                        else
                        {
                            // In this branch, chIndex must be a valid index into piPattern.
                            status = Convert.ToInt16(recv.Substring(3, 1), 16);
                            if (status == 1)
                                io.module.piPattern[chIndex].ChEnable = true;
                            else
                                io.module.piPattern[chIndex].ChEnable = false;
                        }

						if (io.hasOfflineCmdList && !io.module.remote8K)
						{
							index = -1;
                            string reg = string.Empty;
							val = string.Empty;
							val = recv.Substring(3);
							mycmd = string.Empty;
							cmd = string.Empty;
                            if (chIndex == -1)
                            {
                                reg = "ENABLE_COUNTSTATUS";
                                cmd = io.GetCmd(reg, ref index);
                                // Module-wide entries are rebuilt as "245" plus the reply, and
                                // per-channel entries add the channel digit before it. This
                                // matches the offsets the offline branch above reads.
                                cmd = "245" +val +"21F";
                            }
                            else
                            {
                                reg = string.Format("CH{0}_COUNT_STATUS", chIndex);
                                cmd = io.GetCmd(reg, ref index);
                                cmd = "245" + chIndex.ToString() + val + "21F";
                            }
							mycmd = io.UpdateCmd(ref index, reg, cmd);

							io.UpdateDescr(ref io, reg, status.ToString("X2") + "h");
						}

						ret = (short)ERR_CODE.RET_SUCCESS;
					}
				}
			}
			else
			{
				// Test for modbus_map
				ushort func = 1;
				ushort reg_add = 0;
				string reg_name = string.Empty;

				if (!ModbusTable.GetModbus(io, p, ref func, ref reg_add))
				{
					Document.TLog(io.module.ID, p.cmdName + " not supported");
					if (io.module.ID == "7084")
					{
						func = 3;
						reg_add = 489;
						ushort num = 1;
						// For example, address 0x01 gives "01 03 01 E9 00 01", a one-register
						// read.
						p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} {4:X2} {5:X2}", io.netAddress, func, reg_add / 256, reg_add % 256, (byte)(num / 256) & 255, (byte)(num % 256) & 255);
					}
					else
					{
						func = 1;
						p.cmd = string.Format("{0:X2} {1:X2} 00 {2:X2} 00 01", io.netAddress, func, (byte)(134 + chIndex));
					}
					byte[] request = Protocol.ModbusStrToByte(p.cmd);
					byte[] response = new byte[1024];

					ret = io.doModbusCmd(p, (short)request.Length, request, ref recLen, response, ref resTime);

					if (ret == 0)
					{
						// Function 3 means the 7084 register read, whose value is the 16-bit
						// big-endian word at bytes 3 to 4.
						if (func == 3)
							status = (short)(response[3] * 256 + response[4]);
						else
							status = response[3];

						p.responseTime = resTime;
						p.rec = Protocol.ModbusByteToStr(response, recLen);
						ret = 0;
					}
					else
					{
                        p.responseTime = resTime;
						p.rec = Protocol.ModbusByteToStr(response, recLen);
					}
				}
				else
				{
					// "XV484" uses the register read on the table path, but the fallback above
					// handles only "7084".
					if (io.module.ID == "7084" || io.module.ID == "XV484")
					{
						ushort intVal = 0x00;

						ret = ModFun.modReadInt(io, ref p, func, reg_add, ref intVal);

						if (ret == 0)
						{
							status = (short)intVal;
						}
					}
					else
					{
						byte[] coils = { 0 };
						short coilCount = 1;

						ret = ModFun.modReadCoils(io, ref p, func, reg_add, coilCount, 1, coils);

						if (ret == 0)
						{
							status = coils[0];
							ret = 0x00;
						}
					}
				}
				
                // These flag updates and the description refresh run whatever ret is.
                if (io.module.cfCh == 8)
                {
                    byte[] bit_arr = new byte[io.module.cfCh];

                    Utility.toBinary((uint)status, io.module.cfCh, bit_arr);

                    for (int i = 0; i < io.module.cfCh; i++)
                    {
                        if (bit_arr[i] == 1)
                            io.module.piPattern[i].ChEnable = true;
                        else
                            io.module.piPattern[i].ChEnable = false;
                    }
                }
                else
                {
                    if (status == 1)
                        io.module.piPattern[chIndex].ChEnable = true;
                    else
                        io.module.piPattern[chIndex].ChEnable = false;
                }
                io.UpdateDescr(ref io, p.cmdName, status.ToString("X2") + "h");

                if (!io.hasFinishFirstUpdate)
                {
                    CmdDebug tmp = new CmdDebug("SET");
                    tmp.needUpdateSetCmd = true;
                    SetCounterStatus_CF(io, ref tmp, chIndex, status);
                    tmp.needUpdateSetCmd = false;
                }
			}

			return ret;
		}

		// SET INPUT SIGNAL MODE

		public static short SetInputSignalMode_CF(CIO io, ref CmdDebug p, short isolate)
		{
			// Sets the input signal mode, which describes the isolation of the two inputs, with a
			// '$..B' command. On Modbus it writes two coils at 128.
			short recLen = 0;
			short resTime = 0;
			short ret = 0;

			p.cmdType = (short)CMD_TYPE.TYPE_SET;
			p.cmdName = "INPUT_SIGNAL";

			switch (io.useProtocol)
			{
				case -1:
				case 0:
					string send = string.Empty;
					string recv = string.Empty;

					if (io.module.moduleType == Module.PARALLEL_TYPE)
					{
						// For example, address 0x01 and isolate 2 give "$01B2", and with slot 3
						// the form is "$01S3BB2".
						send = string.Format("${0:X2}B{1:X1}", io.netAddress, isolate);
					}
					else
					{
						// Parallel and slot modules use different command letters: B for parallel,
						// BB for slot.
						send = string.Format("${0:X2}S{1:X1}BB{2:X1}", io.netAddress, io.slotLocate, isolate);
					}
					p.cmd = send;

					if (io.hasOfflineCmdList && !io.module.remote8K)
					{
						int index = -1;
						string val = send.Substring(3);
						// The offline key is INPUT_MODE, not cmdName, and GetInputSignalMode_CF
						// reads the same key.
						io.SetCmd(ref index, string.Format("{0:X2}", Convert.ToByte(send[0])), "INPUT_MODE", val, ref recv);
						if (index < 0)
							ret = (short)ERR_CODE.RET_PARA_ERR;
						else
							ret = (short)ERR_CODE.RET_SUCCESS;
					}
                    if (!io.isOffline)
                    {
                        ret = io.doDCONCmd(p, ref recLen, p.cmd, ref recv, ref resTime);
                    }

					if (ret == 0)
					{
                        p.responseTime = resTime;
						p.rec = recv;

						if (recv[0] != '!')
						{
							ret = 12;
						}
					}
					break;

				case 1:
				case 2:
				case 3:
					// Test for modbus_map
					ushort func = 15;
					// func starts as 15, the write-multiple-coils code, and the table lookup can
					// replace both func and regAddr.
					ushort regAddr = 0;
					string regName = string.Empty;

					if (!ModbusTable.GetModbus(io, p, ref func, ref regAddr))
					{
						Document.TLog(io.module.ID, p.cmdName + " not supported");
						// The isolation codes 1 and 3 are swapped between the ASCII value and the
						// Modbus coil pattern: ASCII 1 becomes coils 03 and ASCII 3 becomes coils
						// 01. The getter below applies the reverse mapping.
						switch (isolate)
						{
							case 0:
								p.cmd = string.Format("{0:X2} {1:X2} 00 {2:X2} 00 02 01 00", io.netAddress, func, 128);
								break;
							case 1:
								p.cmd = string.Format("{0:X2} {1:X2} 00 {2:X2} 00 02 01 03", io.netAddress, func, 128);
								break;
							case 2:
								p.cmd = string.Format("{0:X2} {1:X2} 00 {2:X2} 00 02 01 02", io.netAddress, func, 128);
								break;
							case 3:
								p.cmd = string.Format("{0:X2} {1:X2} 00 {2:X2} 00 02 01 01", io.netAddress, func, 128);
								break;
						}
						// An isolate value outside 0 to 3 leaves p.cmd as it was before the
						// switch.
						byte[] request = Protocol.ModbusStrToByte(p.cmd);
						byte[] response = new byte[1024];
						ret = io.doModbusCmd(p, (short)request.Length, request, ref recLen, response, ref resTime);

						if (ret == 0)
						{
                            p.responseTime = resTime;
							p.rec = Protocol.ModbusByteToStr(response, recLen);
							ret = 0;
						}
						else
						{
                            p.responseTime = resTime;
							p.rec = Protocol.ModbusByteToStr(response, recLen);
						}
					}
					else
					{
						byte[] coils = new byte[1];
						short TotalChannel = 2;

						switch (isolate)
						{
							case 0:
								coils[0] = 0x00;
								break;
							case 1:
								coils[0] = 0x03;
								break;
							case 2:
								coils[0] = 0x02;
								break;
							case 3:
								coils[0] = 0x01;
								break;
						}
						ret = ModFun.modWriteCoils(io, ref p, regAddr, TotalChannel, 1, coils);
					}
					break;

				default:
					ret = (short)ERR_CODE.RET_INVAL_ERR;
					break;
			}

			return ret;
		}

		// GET INPUT SIGNAL MODE

		public static short GetInputSignalMode_CF(CIO io, ref CmdDebug p, ref short signal)
		{
			// Reads the input signal mode into signal and writes a description of each channel's
			// isolation. The mapping from value to description is the same on both transports.
			short recLen = 0;
			short resTime = 0;
			short ret = 0;
			int index = -1;
			string[] sig_mode = { "Non_Isolate", "Isolate" };
			string val = string.Empty;
			string cmd = string.Empty;
			string mycmd = string.Empty;

			p.cmdType = (short)CMD_TYPE.TYPE_GET;
			p.cmdName = "INPUT_SIGNAL";

			if (io.useProtocol < 1)
			{
				string send = string.Empty;
				string recv = string.Empty;

				if (io.module.moduleType == Module.PARALLEL_TYPE)
				{
					send = string.Format("${0:X2}B", io.netAddress);
				}
				else
				{
					send = string.Format("${0:X2}S{1:X1}BB", io.netAddress, io.slotLocate);
				}
				p.cmd = send;

				if (io.hasOfflineCmdList && !io.module.remote8K)
				{
					index = -1;
					// The INPUT_MODE entry holds the mode digit at index 3.
					mycmd = io.GetCmd("INPUT_MODE", ref index);
					if ((mycmd == string.Empty) || (index < 0))
						ret = (short)ERR_CODE.RET_PARA_ERR;
					else
					{
						string chAddr = Convert.ToChar(Convert.ToByte(mycmd.Substring(mycmd.Length - 3, 2), 16)).ToString();
						string myhex = mycmd.Substring(3, 1);
						recv = string.Format("{0}{1:X2}{2}", chAddr, io.netAddress, myhex);
						ret = (short)ERR_CODE.RET_SUCCESS;
					}
				}

                if (!io.isOffline)
                {
                    ret = io.doDCONCmd(p, ref recLen, p.cmd, ref recv, ref resTime);
                }

				if (ret == 0)
				{
                    p.responseTime = resTime;
					p.rec = recv;

					if (recv[0] != '!')
					{
						ret = 12;
					}
					else
					{
						// For example, "!01" plus "2" gives signal 2, which is described as
						// channel 0 non-isolated and channel 1 isolated.
						signal = Convert.ToInt16(recv.Substring(3, 1), 16);
						if (io.hasOfflineCmdList && !io.module.remote8K)
						{
							index = -1;
							mycmd = io.GetCmd("INPUT_MODE", ref index);
							val = recv.Substring(3);
							// The rebuilt "24B" plus the reply keeps the digit at index 3 for the
							// offline read above.
							mycmd = "24B" + val + "21F";
							string st = io.UpdateCmd(ref index, "INPUT_MODE", mycmd);
							switch (signal)
							{
								case 0:
									io.UpdateDescr(ref io, "INPUT_MODE", "CH:0 Non-Isolated, CH:1 Non-Isolated");
									break;
								case 1:
									io.UpdateDescr(ref io, "INPUT_MODE", "CH:0 Isolated, CH:1 Isolated");
									break;
								case 2:
									io.UpdateDescr(ref io, "INPUT_MODE", "CH:0 Non-Isolated, CH:1 Isolated");
									break;
								case 3:
									io.UpdateDescr(ref io, "INPUT_MODE", "CH:0 Isolated, CH:1 Non-Isolated");
									break;
							}
						}
						ret = (short)ERR_CODE.RET_SUCCESS;
					}
				}
			}
			else
			{
				// Test for modbus_map
				ushort func = 2;
				// func 2 is the standard Modbus read-discrete-inputs code. The fallback reads two
				// inputs at 128, the address where the setter writes coils.
				ushort regAddr = 0;
				string regName = string.Empty;

				if (!ModbusTable.GetModbus(io, p, ref func, ref regAddr))
				{
					Document.TLog(io.module.ID, p.cmdName + " not supported");
					func = 2;
					p.cmd = string.Format("{0:X2} {1:X2} 00 {2:X2} 00 02", io.netAddress, func, 128);
					byte[] request = Protocol.ModbusStrToByte(p.cmd);
					byte[] response = new byte[1024];
					ret = io.doModbusCmd(p, (short)request.Length, request, ref recLen, response, ref resTime);

					if (ret == 0)
					{
						// The reverse of the setter's swap: coils 1 map to signal 3 and coils 3
						// map to signal 1.
						switch (response[3])
						{
							case 0:
								signal = 0;
								break;
							case 1:
								signal = 3;
								break;
							case 2:
								signal = 2;
								break;
							case 3:
								signal = 1;
								break;
							default:
								ret = (short)ERR_CODE.RET_INVAL_ERR;
								break;
						}
                        p.responseTime = resTime;
						p.rec = Protocol.ModbusByteToStr(response, recLen);
						// This overwrites the RET_INVAL_ERR set just above, so an unknown coil
						// pattern still reports success and keeps the old signal value.
						ret = 0;
					}
					else
					{
                        p.responseTime = resTime;
						p.rec = Protocol.ModbusByteToStr(response, recLen);
					}
				}
				else
				{
					byte[] coils = new byte[1];
					short TotalChannel = 2;

					// modReadCoils receives func, which stays 2 unless the table supplies another
					// code.
					ret = ModFun.modReadCoils(io, ref p, func, regAddr, TotalChannel, 1, coils);

					if (ret == 0)
					{
						switch (coils[0])
						{
							case 0:
								signal = 0;
								break;
							case 1:
								signal = 3;
								break;
							case 2:
								signal = 2;
								break;
							case 3:
								signal = 1;
								break;
							default:
								ret = (short)ERR_CODE.RET_INVAL_ERR;
								break;
						}
						ret = 0;
					}
				}
				// A signal outside 0 to 3 leaves the description unchanged.
				switch (signal)
				{
					case 0:
						io.UpdateDescr(ref io, p.cmdName, "CH:0 Non-Isolated, CH:1 Non-Isolated");
						break;
					case 1:
						io.UpdateDescr(ref io, p.cmdName, "CH:0 Isolated, CH:1 Isolated");
						break;
					case 2:
						io.UpdateDescr(ref io, p.cmdName, "CH:0 Non-Isolated, CH:1 Isolated");
						break;
					case 3:
						io.UpdateDescr(ref io, p.cmdName, "CH:0 Isolated, CH:1 Non-Isolated");
						break;
				}
				if (!io.hasFinishFirstUpdate)
				{
					CmdDebug tmp = new CmdDebug("SET");
					tmp.needUpdateSetCmd = true;
					SetInputSignalMode_CF(io, ref tmp, signal);
					tmp.needUpdateSetCmd = false;
				}
			}

			return ret;
		}

		// SET TRIGGER LEVEL VOLT

		public static short SetTriggerLevelVolt_CF(CIO io, ref CmdDebug p, byte hilo, float trigger)
		{
			// Sets the low (hilo 0) or high (any other hilo) trigger level voltage. The volts go
			// out as tenths in two decimal digits on ASCII, and as one register on Modbus.
			short recLen = 0;
			short resTime = 0;
			short ret = 0;
			short tg_val = 0;

			p.cmdType = (short)CMD_TYPE.TYPE_SET;
			// Var.HiLoStr is indexed by hilo, so hilo must be a valid index into it.
			p.cmdName = string.Format("{0}TRIGGER_LEVEL_VOLTAGE", Var.HiLoStr[hilo]);

			// The trigger level is sent in tenths of a volt. Inputs above 5.0 V return 20 and
			// negative inputs return 19, and nothing is sent in either case. For example, 2.5 V is
			// sent as 25.
			float val = trigger * 10f;

			if (val > 50)
				return 20;

			if (trigger < 0f)
				return 19;

			// The cast truncates, so 2.57 V becomes 25.
			tg_val = (short)val;

			switch (io.useProtocol)
			{
				case -1:
				case 0:
					string send = string.Empty;
					string recv = string.Empty;

					if (io.module.moduleType == Module.PARALLEL_TYPE)
					{
						// For example, address 0x01 and a low level of 2.5 V give "$011L25", and
						// the high level gives "$011H25".
						if (hilo == 0)
							send = string.Format("${0:X2}1L{1:D2}", io.netAddress, tg_val);
						else
							send = string.Format("${0:X2}1H{1:D2}", io.netAddress, tg_val);
					}
					else
					{
						if (hilo == 0)
							send = string.Format("${0:X2}S{1:X1}1L{2:D2}", io.netAddress, io.slotLocate, tg_val);
						else
							send = string.Format("${0:X2}S{1:X1}1H{2:D2}", io.netAddress, io.slotLocate, tg_val);
					}
					p.cmd = send;

					if (io.hasOfflineCmdList && !io.module.remote8K)
					{
						int index = -1;
						string setVal = send.Substring(3);
						// The low and high levels are stored under separate keys, which
						// GetTriggerLevelVolt_CF reads.
						if (hilo == 0)
							io.SetCmd(ref index, string.Format("{0:X2}", Convert.ToByte(send[0])), "LOW_TRIGGER_LEVEL", setVal, ref recv);
						else
							io.SetCmd(ref index, string.Format("{0:X2}", Convert.ToByte(send[0])), "HIGH_TRIGGER_LEVEL", setVal, ref recv);

						if (index < 0)
							ret = (short)ERR_CODE.RET_PARA_ERR;
						else
							ret = (short)ERR_CODE.RET_SUCCESS;
					}
                    
                    if (!io.isOffline)
                    {
                        ret = io.doDCONCmd(p, ref recLen, p.cmd, ref recv, ref resTime);
                    }

					if (ret == 0)
					{
                        p.responseTime = resTime;
						p.rec = recv;

						if (recv[0] != '!')
						{
							ret = 12;
						}
					}
					break;

				case 1:
				case 2:
				case 3:
					// Test for modbus_map
					ushort func = 6;
					// func 6 is the standard write-single-register code.
					ushort regAddr = 0;
					string regName = string.Empty;

					if (!ModbusTable.GetModbus(io, p, ref func, ref regAddr))
					{
						Document.TLog(io.module.ID, p.cmdName + " not supported");
						func = 6;
						// The low and high trigger levels are adjacent registers at 162 and 163,
						// selected by hilo.
						p.cmd = string.Format("{0:X2} {1:X2} 00 {2:X2} {3:X2} {4:X2}", io.netAddress, func, 162 + hilo, tg_val / 256 & 255, tg_val % 256 & 255);
						byte[] request = Protocol.ModbusStrToByte(p.cmd);
						byte[] response = new byte[1024];

						ret = io.doModbusCmd(p, (short)request.Length, request, ref recLen, response, ref resTime);

						if (ret == 0)
						{
                            p.responseTime = resTime;
							p.rec = Protocol.ModbusByteToStr(response, recLen);
							ret = 0;
						}
						else
						{
                            p.responseTime = resTime;
							p.rec = Protocol.ModbusByteToStr(response, recLen);
						}
					}
					else
					{
						ret = ModFun.modWriteInt(io, ref p, regAddr, tg_val);
					}
					break;

				default:
					ret = (short)ERR_CODE.RET_INVAL_ERR;
					break;
			}

			return ret;
		}

		// GET TRIGGER LEVEL VOLT

		public static short GetTriggerLevelVolt_CF(CIO io, ref CmdDebug p, byte hilo, ref float trigger)
		{
			// Reads the low or high trigger level into trigger, in volts. The stored or returned
			// digits are tenths of a volt.
			short recLen = 0;
			short resTime = 0;
			short ret = 0;
			int index = -1;
			string val = string.Empty;
			string cmd = string.Empty;
			string reg = string.Empty;

            p.cmdType = (short)CMD_TYPE.TYPE_GET;
			p.cmdName = string.Format("{0}TRIGGER_LEVEL_VOLTAGE", Var.HiLoStr[hilo]);

			if (io.useProtocol < 1)
			{
				string send = string.Empty;
				string recv = string.Empty;

				if (io.module.moduleType == Module.PARALLEL_TYPE)
				{
					if (hilo == 0)//Low
						send = string.Format("${0:X2}1L", io.netAddress);
					else//High
						send = string.Format("${0:X2}1H", io.netAddress);
				}
				else
				{
					if (hilo == 0)//low
						send = string.Format("${0:X2}S{1:X1}1L", io.netAddress, io.slotLocate);
					else
						send = string.Format("${0:X2}S{1:X1}1H", io.netAddress, io.slotLocate);
				}
				p.cmd = send;

				if (io.hasOfflineCmdList && !io.module.remote8K)
				{
					index = -1;
                    reg = string.Empty;
                    if(hilo == 0)
                        reg = "LOW_TRIGGER_LEVEL";
                    else
                        reg = "HIGH_TRIGGER_LEVEL";
                    cmd = io.GetCmd(reg, ref index);
					if ((cmd == string.Empty) || (index < 0))
						ret = (short)ERR_CODE.RET_PARA_ERR;
					else
					{
						string chAddr = Convert.ToChar(Convert.ToByte(cmd.Substring(cmd.Length - 3, 2), 16)).ToString();
						// The two digits at index 4 of the stored entry, after the 1 and the L or
						// H letter, are the level.
						string sCh = cmd.Substring(4, 2);
						recv = string.Format("{0}{1:X2}{2}", chAddr, io.netAddress, sCh);
						ret = (short)ERR_CODE.RET_SUCCESS;
					}
				}

                if (!io.isOffline)
                {
                    ret = io.doDCONCmd(p, ref recLen, p.cmd, ref recv, ref resTime);
                }

				if (ret == 0)
				{
                    p.responseTime = resTime;
					p.rec = recv;

					if (recv[0] != '!')
					{
						ret = 12;
					}
					else
					{
						// The two decimal digits are tenths of a volt, so "25" reads as 2.5.
						trigger = Convert.ToSingle(recv.Substring(3, 2), Var.provider) / 10;
						if (io.hasOfflineCmdList && !io.module.remote8K)
						{
							index = -1;
                            cmd = string.Empty;
                            reg = string.Empty;
							string val2 = string.Empty;
                            val = recv.Substring(3);
							if (hilo == 0)
							{
                                reg = "LOW_TRIGGER_LEVEL";
                                cmd = io.GetCmd(reg, ref index);
                                // The rebuilt "241L" or "241H" plus the reply keeps the digits at
                                // index 4 for the offline read.
                                cmd = "241L" + val + "21F";
								val2 = io.UpdateCmd(ref index,reg, cmd);

							}
							else
							{
                                reg = "HIGH_TRIGGER_LEVEL";
                                cmd = io.GetCmd(reg, ref index);
                                cmd = "241H" + val + "21F";
								val2 = io.UpdateCmd(ref index, reg, cmd);
							}
							// trigger.ToString uses the current culture, unlike the parse above,
							// which uses Var.provider.
							io.UpdateDescr(ref io, reg, trigger.ToString() + "V");
						}
						ret = (short)ERR_CODE.RET_SUCCESS;
					}
				}
			}
			else
			{
				// Test for modbus_map
				ushort func = 0;
				ushort regAddr = 0;
				string regName = string.Empty;

				if (!ModbusTable.GetModbus(io, p, ref func, ref regAddr))
				{
					Document.TLog(io.module.ID, p.cmdName + " not supported");
					func = 3;
					// For example, the high level at address 0x01 gives "01 03 00 A3 00 01".
					p.cmd = string.Format("{0:X2} {1:X2} 00 {2:X2} 00 01", io.netAddress, func, 162 + hilo);
					byte[] request = Protocol.ModbusStrToByte(p.cmd);
					byte[] response = new byte[1024];

					ret = io.doModbusCmd(p, (short)request.Length, request, ref recLen, response, ref resTime);

					if (ret == 0)
					{
						ushort hex = (ushort)((ushort)(response[3] * 256) + (ushort)response[4]);
						// For example, a register value of 0x0019 gives 25 / 10 = 2.5 V.
						trigger = hex / 10f;
                        p.responseTime = resTime;
						p.rec = Protocol.ModbusByteToStr(response, recLen);
						ret = 0;
					}
					else
					{
                        p.responseTime = resTime;
						p.rec = Protocol.ModbusByteToStr(response, recLen);
					}
				}
				else
				{
					ushort hex = 0;

					ret = ModFun.modReadInt(io, ref p, func, regAddr, ref hex);
					if (ret == 0)
					{
						trigger = hex / 10f;
					}
				}
				io.UpdateDescr(ref io, p.cmdName, trigger.ToString() + "V");
				if (!io.hasFinishFirstUpdate)
				{
					CmdDebug tmp = new CmdDebug("SET");
					tmp.needUpdateSetCmd = true;
					SetTriggerLevelVolt_CF(io, ref tmp, hilo, trigger);
					tmp.needUpdateSetCmd = false;
				}
			}

			return ret;
		}

		// SET MIN SIGNAL WIDTH

		public static short SetMinSignalWidth_CF(CIO io, ref CmdDebug p, byte hilo, uint width)
		{
			// Sets the low (hilo 0) or high level signal width. ASCII sends five decimal digits,
			// and Modbus writes one register at 160 plus hilo.
			short recLen = 0;
			short resTime = 0;
			short ret = 0;

			p.cmdType = (short)CMD_TYPE.TYPE_SET;
			p.cmdName = string.Format("{0}SIGNAL_WIDTH", Var.HiLoStr[hilo]);

			switch (io.useProtocol)
			{
				case -1:
				case 0:
					string send = string.Empty;
					string recv = string.Empty;

					if (io.module.moduleType == Module.PARALLEL_TYPE)
					{
						// The width is written as five decimal digits, so values above 99999
						// produce a longer field.
						if (hilo == 0)
							send = string.Format("${0:X2}0L{1:D5}", io.netAddress, width);
						else
							send = string.Format("${0:X2}0H{1:D5}", io.netAddress, width);
					}
					else
					{
						// For example, address 0x01, slot 2 and a low width of 100 give
						// "$01S20L00100".
						if (hilo == 0)
							send = string.Format("${0:X2}S{1:X1}0L{2:D5}", io.netAddress, io.slotLocate, width);
						else
							send = string.Format("${0:X2}S{1:X1}0H{2:D5}", io.netAddress, io.slotLocate, width);
					}
					p.cmd = send;

					if (io.hasOfflineCmdList && !io.module.remote8K)
					{
						int index = -1;
						string val = send.Substring(3);
						// The low and high widths are stored under the LOW_LEVEL_MIN_WIDTH and
						// HIGH_LEVEL_MAX_WIDTH keys, which GetMinSignalWidth_CF reads.
						if (hilo == 0)
							io.SetCmd(ref index, string.Format("{0:X2}", Convert.ToByte(send[0])), "LOW_LEVEL_MIN_WIDTH", val, ref recv);
						else
							io.SetCmd(ref index, string.Format("{0:X2}", Convert.ToByte(send[0])), "HIGH_LEVEL_MAX_WIDTH", val, ref recv);
						if (index < 0)
							ret = (short)ERR_CODE.RET_PARA_ERR;
						else
							ret = (short)ERR_CODE.RET_SUCCESS;
					}
                    if (!io.isOffline)
                    {
                        ret = io.doDCONCmd(p, ref recLen, p.cmd, ref recv, ref resTime);
                    }

					if (ret == 0)
					{
                        p.responseTime = resTime;
						p.rec = recv;

						if (recv[0] != '!')
						{
							ret = 12;
						}
					}
					break;

				case 1:
				case 2:
				case 3:
					// Test for modbus_map
					ushort func = 0;
					ushort regAddr = 0;
					string regName = string.Empty;

					if (!ModbusTable.GetModbus(io, p, ref func, ref regAddr))
					{
						Document.TLog(io.module.ID, p.cmdName + " not supported");
						func = 6;
						// Low and high widths are single registers at 160 and 161. On the table
						// path the width is cast to short, so values above 32767 wrap around.
						p.cmd = string.Format("{0:X2} {1:X2} 00 {2:X2} {3:X2} {4:X2}", io.netAddress, func, 160 + hilo, width / 256 & 255, width % 256 & 255);
						// For example, a high width of 1000 at address 0x01 writes "01 06 00 A1 03
						// E8".
						byte[] request = Protocol.ModbusStrToByte(p.cmd);
						byte[] response = new byte[1024];

						ret = io.doModbusCmd(p, (short)request.Length, request, ref recLen, response, ref resTime);

						if (ret == 0)
						{
                            p.responseTime = resTime;
							p.rec = Protocol.ModbusByteToStr(response, recLen);
							ret = 0;
						}
						else
						{
                            p.responseTime = resTime;
							p.rec = Protocol.ModbusByteToStr(response, recLen);
						}
					}
					else
					{
						ret = ModFun.modWriteInt(io, ref p, regAddr, (short)width);
					}
					break;

				default:
					ret = (short)ERR_CODE.RET_INVAL_ERR;
					break;
			}

			return ret;
		}

		// GET MIN SIGNAL WIDTH

		public static short GetMinSignalWidth_CF(CIO io, ref CmdDebug p, byte hilo, ref uint width)
		{
			// Reads a signal width into width, following the same offline-list and replay steps as
			// the trigger level getter.
			short recLen = 0;
			short resTime = 0;
			short ret = 0;
			int index = -1;
			string val = string.Empty;
			string cmd = string.Empty;
			string reg = string.Empty;

			p.cmdType = (short)CMD_TYPE.TYPE_GET;
			p.cmdName = string.Format("{0}SIGNAL_WIDTH", Var.HiLoStr[hilo]);

			if (io.useProtocol < 1)
			{
				string send = string.Empty;
				string recv = string.Empty;

				if (io.module.moduleType == Module.PARALLEL_TYPE)
				{
					if (hilo == 0)
						send = string.Format("${0:X2}0L", io.netAddress);
					else
						send = string.Format("${0:X2}0H", io.netAddress);
				}
				else
				{
					if (hilo == 0)
						send = string.Format("${0:X2}S{1:X1}0L", io.netAddress, io.slotLocate);
					else
						send = string.Format("${0:X2}S{1:X1}0H", io.netAddress, io.slotLocate);
				}
				p.cmd = send;
				if (io.hasOfflineCmdList && !io.module.remote8K)
				{
					index = -1;
                    reg = string.Empty;
                    if (hilo == 0)
                        reg = "LOW_LEVEL_MIN_WIDTH";
                    else
                        reg = "HIGH_LEVEL_MAX_WIDTH";
                    cmd = io.GetCmd(reg, ref index);
					if ((cmd == string.Empty) || (index < 0))
						ret = (short)ERR_CODE.RET_PARA_ERR;
					else
					{
						string chAddr = Convert.ToChar(Convert.ToByte(cmd.Substring(cmd.Length - 3, 2), 16)).ToString();
						// The five digits at index 4 of the stored entry are the width.
						string sCh = cmd.Substring(4, 5);
						recv = string.Format("{0}{1:X2}{2}", chAddr, io.netAddress, sCh);
						ret = (short)ERR_CODE.RET_SUCCESS;
					}
				}

                if (!io.isOffline)
                {
                    ret = io.doDCONCmd(p, ref recLen, p.cmd, ref recv, ref resTime);
                }

				if (ret == 0)
				{
                    p.responseTime = resTime;
					p.rec = recv;

					if (recv[0] != '!')
					{
						ret = 12;
					}
					else
					{
						// For example, "!0100100" gives a width of 100.
						width = Convert.ToUInt32(recv.Substring(3, 5));
						if (io.hasOfflineCmdList && !io.module.remote8K)
						{
							index = -1;
                            cmd = string.Empty;
                            reg = string.Empty;
							string val2 = string.Empty;
                            val = recv.Substring(3);
							if (hilo == 0)
							{
                                reg = "LOW_LEVEL_MIN_WIDTH";
                                cmd = io.GetCmd(reg, ref index);
                                // The rebuilt "240L" or "240H" plus the reply keeps the digits at
                                // index 4.
                                cmd = "240L" + val + "21F";
								val2 = io.UpdateCmd(ref index, reg, cmd);
							}
							else
							{
                                reg = "HIGH_LEVEL_MAX_WIDTH";
                                cmd = io.GetCmd(reg, ref index);
                                cmd = "240H" + val + "21F";
								val2 = io.UpdateCmd(ref index, reg, cmd);
							}
							// For example, a width of 100 is described as "100ms".
							io.UpdateDescr(ref io, reg, width.ToString() + "ms");
						}
						ret = (short)ERR_CODE.RET_SUCCESS;
					}
				}
			}
			else
			{
				// Test for modbus_map
				ushort func = 0;
				ushort regAddr = 0;
				string regName = string.Empty;

				if (!ModbusTable.GetModbus(io, p, ref func, ref regAddr))
				{
					Document.TLog(io.module.ID, p.cmdName + " not supported");
					func = 3;
					p.cmd = string.Format("{0:X2} {1:X2} 00 {2:X2} 00 01", io.netAddress, func, 160 + hilo);
					byte[] request = Protocol.ModbusStrToByte(p.cmd);
					byte[] response = new byte[1024];

					ret = io.doModbusCmd(p, (short)request.Length, request, ref recLen, response, ref resTime);

					if (ret == 0)
					{
						// The register is a 16-bit big-endian value, so data bytes 03 E8 give
						// 1000.
						width = (uint)(response[3] * 256 + (uint)response[4]);
                        p.responseTime = resTime;
						p.rec = Protocol.ModbusByteToStr(response, recLen);
						ret = 0;
					}
					else
					{
                        p.responseTime = resTime;
						p.rec = Protocol.ModbusByteToStr(response, recLen);
					}
				}
				else
				{
					ushort val2 = 0;

					ret = ModFun.modReadInt(io, ref p, func, regAddr, ref val2);
					if (ret == 0)
					{
						width = val2;
					}
				}
				io.UpdateDescr(ref io, p.cmdName, width.ToString() + "ms");
				if (!io.hasFinishFirstUpdate)
				{
					CmdDebug tmp = new CmdDebug("SET");
					tmp.needUpdateSetCmd = true;
					SetMinSignalWidth_CF(io, ref tmp, hilo, width);
					tmp.needUpdateSetCmd = false;
				}
			}

			return ret;
		}

		// SET GATE MODE

		public static short SetGateMode_CF(CIO io, ref CmdDebug p, short mode)
		{
			// Sets the gate mode with '$..A'. On Modbus it writes two coils at 130. GetGateMode_CF
			// describes modes 0 to 2.
			short recLen = 0;
			short resTime = 0;
			short ret = 0;

			p.cmdType = (short)CMD_TYPE.TYPE_SET;
			p.cmdName = "GATE_MODE";

			switch (io.useProtocol)
			{
				case -1:
				case 0:
					string send = string.Empty;
					string recv = string.Empty;

					if (io.module.moduleType == Module.PARALLEL_TYPE)
					{
						// For example, address 0x01 and mode 1 give "$01A1".
						send = string.Format("${0:X2}A{1:X1}", io.netAddress, mode);
					}
					else
					{
						send = string.Format("${0:X2}S{1:X1}A{2:X1}", io.netAddress, io.slotLocate, mode);
					}
					p.cmd = send;

					if (io.hasOfflineCmdList && !io.module.remote8K)
					{
						int index = -1;
						string val = send.Substring(3);
						string gm = "GATE_MODE";
						io.SetCmd(ref index, string.Format("{0:X2}", Convert.ToByte(send[0])), gm, val, ref recv);
						if (index < 0)
							ret = (short)ERR_CODE.RET_PARA_ERR;
						else
							ret = (short)ERR_CODE.RET_SUCCESS;
					}

                    if (!io.isOffline)
                    {
                        ret = io.doDCONCmd(p, ref recLen, p.cmd, ref recv, ref resTime);
                    }

					if (ret == 0)
					{
                        p.responseTime = resTime;
						p.rec = recv;

						if (recv[0] != '!')
						{
							ret = 12;
						}
					}
					break;

				case 1:
				case 2:
				case 3:
					// Test for modbus_map
					ushort func = 15;
					ushort regAddr = 0;
					string regName = string.Empty;

					if (!ModbusTable.GetModbus(io, p, ref func, ref regAddr))
					{
						Document.TLog(io.module.ID, p.cmdName + " not supported");
						func = 15;
						// Gate mode occupies two coils at 130 (0x82), written from the low bits of
						// mode.
						p.cmd = string.Format("{0:X2} {1:X2} 00 {2:X2} 00 02 01 {3:X2}", io.netAddress, func, 130, mode & 255);
						byte[] request = Protocol.ModbusStrToByte(p.cmd);
						byte[] response = new byte[1024];

						ret = io.doModbusCmd(p, (short)request.Length, request, ref recLen, response, ref resTime);

						if (ret == 0)
						{
                            p.responseTime = resTime;
							p.rec = Protocol.ModbusByteToStr(response, recLen);
							ret = 0;
						}
						else
						{
                            p.responseTime = resTime;
							p.rec = Protocol.ModbusByteToStr(response, recLen);
						}
					}
					else
					{
						byte[] coils = new byte[1];
						// The table path sends the low byte of mode as the coil pattern.
						coils[0] = (byte)mode;
						short TotalChannel = 2;
						ret = ModFun.modWriteCoils(io, ref p, regAddr, TotalChannel, 1, coils);
					}
					break;

				default:
					ret = (short)ERR_CODE.RET_INVAL_ERR;
					break;
			}

			return ret;
		}

		// GET GATE MODE

		public static short GetGateMode_CF(CIO io, ref CmdDebug p, ref short mode)
		{
			// Reads the gate mode into mode and describes it from gate_mode: 0 is low active, 1
			// high active and 2 none.
			short recLen = 0;
			short resTime = 0;
			short ret = 0;
			int index = -1;
			string[] gate_mode = { "Low Active", "High Active", "None" };
			string val = string.Empty;
			string cmd = string.Empty;
			string mycmd = string.Empty;

			p.cmdType = (short)CMD_TYPE.TYPE_GET;
			p.cmdName = "GATE_MODE";

			if (io.useProtocol < 1)
			{
				string send = string.Empty;
				string recv = string.Empty;

				if (io.module.moduleType == Module.PARALLEL_TYPE)
				{
					send = string.Format("${0:X2}A", io.netAddress);
				}
				else
				{
					send = string.Format("${0:X2}S{1:X1}A", io.netAddress, io.slotLocate);
				}
				p.cmd = send;

				if (io.hasOfflineCmdList && !io.module.remote8K)
				{
					index = -1;
					cmd = string.Empty;
					string reg = "GATE_MODE";
					mycmd = io.GetCmd(reg, ref index);
					if ((mycmd == string.Empty) || (index < 0))
						ret = (short)ERR_CODE.RET_PARA_ERR;
					else
					{
						string chAddr = Convert.ToChar(Convert.ToByte(mycmd.Substring(mycmd.Length - 3, 2), 16)).ToString();
						// The mode digit is at index 3 of the stored entry.
						string myhex = mycmd.Substring(3, 1);
						recv = string.Format("{0}{1:X2}{2}", chAddr, io.netAddress, myhex);
						ret = (short)ERR_CODE.RET_SUCCESS;
					}
				}
                if (!io.isOffline)
                {
                    ret = io.doDCONCmd(p, ref recLen, p.cmd, ref recv, ref resTime);
                }

				if (ret == 0)
				{
                    p.responseTime = resTime;
					p.rec = recv;

					if (recv[0] != '!')
					{
						ret = 12;
					}
					else
					{
						// gate_mode is indexed directly with the parsed digit, so only 0 to 2 have
						// descriptions. A larger value throws.
						mode = Convert.ToInt16(recv.Substring(3, 1));
						if (io.hasOfflineCmdList && !io.module.remote8K)
						{
							index = -1;
							string reg = "GATE_MODE";
							mycmd = io.GetCmd(reg, ref index);
							val = recv.Substring(3);
							// The rebuilt "24A" plus the reply keeps the digit at index 3.
							mycmd = "24A" + val + "21F";
							string st = io.UpdateCmd(ref index, reg, mycmd);

							io.UpdateDescr(ref io, reg, gate_mode[mode]);
						}
						ret = (short)ERR_CODE.RET_SUCCESS;
					}
				}
			}
			else
			{
				// Test for modbus_map
				ushort func = 0;
				ushort regAddr = 0;
				string regName = string.Empty;

				if (!ModbusTable.GetModbus(io, p, ref func, ref regAddr))
				{
					Document.TLog(io.module.ID, p.cmdName + " not supported");
					func = 1;
					// The fallback reads coils 0x82 and 0x83, the two coils the setter writes.
					p.cmd = string.Format("{0:X2} {1:X2} 00 82 00 02", io.netAddress, func);
					byte[] request = Protocol.ModbusStrToByte(p.cmd);
					byte[] response = new byte[1024];

					ret = io.doModbusCmd(p, (short)request.Length, request, ref recLen, response, ref resTime);

					if (ret == 0)
					{
						mode = response[3];
                        p.responseTime = resTime;
						p.rec = Protocol.ModbusByteToStr(response, recLen);
						ret = 0;
					}
					else
					{
                        p.responseTime = resTime;
						p.rec = Protocol.ModbusByteToStr(response, recLen);
					}
				}
				else
				{
					byte[] coils = new byte[1];
					short TotalChannel = 2;

					ret = ModFun.modReadCoils(io, ref p, func, regAddr, TotalChannel, 1, coils);

					if (ret == 0)
					{
						mode = coils[0];
					}
				}
				io.UpdateDescr(ref io, p.cmdName, gate_mode[mode]);
				if (!io.hasFinishFirstUpdate)
				{
					CmdDebug tmp = new CmdDebug("SET");
					tmp.needUpdateSetCmd = true;
					SetGateMode_CF(io, ref tmp, mode);
					tmp.needUpdateSetCmd = false;
				}
			}

			return ret;
		}

		// SET FILTER STATUS

		public static short SetFilterStatus_CF(CIO io, ref CmdDebug p, short status)
		{
			// Enables or disables the low-pass filter. On ASCII, 8-channel parallel modules send a
			// per-channel mask. On Modbus, the "7084" module writes cfCh coils and other modules
			// switch one coil.
			short recLen = 0;
			short resTime = 0;
			short ret = 0;

			p.cmdType = (short)CMD_TYPE.TYPE_SET;
			p.cmdName = "LOW_PASS_FILTER_ENABLE_STATUS";

			switch (io.useProtocol)
			{
				case -1:
				case 0:
					string send = string.Empty;
					string recv = string.Empty;

					// For example, address 0x01 with status 3 gives "$01403" when cfCh is 8, and
					// "$0143" otherwise.
					if (io.module.moduleType == Module.PARALLEL_TYPE)
					{
						// 8-channel parallel modules take a two-hex-digit per-channel filter mask.
						// Other modules take a single digit.
						if (io.module.cfCh == 8)
							send = string.Format("${0:X2}4{1:X2}", io.netAddress, status);
						else
							send = string.Format("${0:X2}4{1:X1}", io.netAddress, status);
					}
					else
					{
						send = string.Format("${0:X2}S{1:X1}4{2:X1}", io.netAddress, io.slotLocate, status);
					}
					p.cmd = send;

					if (io.hasOfflineCmdList && !io.module.remote8K)
					{
						int index = -1;
						string val = send.Substring(3);
						string name = string.Empty;
						// The command is stored under FILTER_STATUS, the key GetFilterStatus_CF
						// reads.
						name = "FILTER_STATUS";
						io.SetCmd(ref index, string.Format("{0:X2}", Convert.ToByte(send[0])), name, val, ref recv);

						if (index < 0)
							ret = (short)ERR_CODE.RET_PARA_ERR;
						else
							ret = (short)ERR_CODE.RET_SUCCESS;
					}

                    if (!io.isOffline)
                    {
                        ret = io.doDCONCmd(p, ref recLen, p.cmd, ref recv, ref resTime);
                    }

					if (ret == 0)
					{
                        p.responseTime = resTime;
						p.rec = recv;

						if (recv[0] != '!')
						{
							ret = 12;
						}
					}
					break;

				case 1:
				case 2:
				case 3:
					// Test for modbus_map
					ushort func = 0;
					ushort regAddr = 0;
					string regName = string.Empty;


					if (!ModbusTable.GetModbus(io, p, ref func, ref regAddr))
					{
						Document.TLog(io.module.ID, p.cmdName + " not supported");
						// func is reset to 0 here and then set by the module branch below.
						func = 0;
						// "7084" writes cfCh coils from 896 with one data byte. Other modules
						// switch a single coil at 0x8A.
						if (io.module.ID == "7084")
						{
							func = 15;
							regAddr = 896;
							short total = io.module.cfCh;
							byte byteCount = 1;
							// For example, cfCh 4 and status 0x05 give "01 0F 03 80 00 04 01 05".
							p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} {4:X2} {5:X2} {6:X2} {7:X2}", io.netAddress, func, regAddr / 256, regAddr % 256, (byte)(total / 256) & 255, (byte)(total % 256) & 255, byteCount, status);
						}
						else
						{
							func = 5;
							if (status == 0)
								p.cmd = string.Format("{0:X2} {1:X2} 00 8A 00 00", io.netAddress, func);
							else
								p.cmd = string.Format("{0:X2} {1:X2} 00 8A FF 00", io.netAddress, func);
						}
						byte[] request = Protocol.ModbusStrToByte(p.cmd);
						byte[] response = new byte[1024];

						ret = io.doModbusCmd(p, (short)request.Length, request, ref recLen, response, ref resTime);

						if (ret == 0)
						{
                            p.responseTime = resTime;
							p.rec = Protocol.ModbusByteToStr(response, recLen);
							ret = 0;
						}
						else
						{
                            p.responseTime = resTime;
							p.rec = Protocol.ModbusByteToStr(response, recLen);
						}
					}
					else
					{
						// On the table path the module ID again chooses between a multi-coil and a
						// single-coil write.
						if (io.module.ID == "7084")
						{
							byte[] coils = new byte[1];
							coils[0] = (byte)status;
							short TotalChannel = io.module.cfCh;
							ret = ModFun.modWriteCoils(io, ref p, regAddr, TotalChannel, 1, coils);
						}
						else
						{
							func = 5;
							if (status == 0)
								ret = ModFun.modWriteSingleCoil(io, ref p, regAddr, false);
							else
								ret = ModFun.modWriteSingleCoil(io, ref p, regAddr, true);
						}
					}
					break;

				default:
					ret = (short)ERR_CODE.RET_INVAL_ERR;
					break;
			}

			return ret;
		}

		// GET FILTER STATUS

		public static short GetFilterStatus_CF(CIO io, ref CmdDebug p, ref short status)
		{
			// Reads the filter status into status. 8-channel modules report a two-hex-digit mask,
			// and others one digit.
			short recLen = 0;
			short resTime = 0;
			short ret = 0;
			int index = -1;
			string val = string.Empty;
			string cmd = string.Empty;
			string mycmd = string.Empty;

			p.cmdType = (short)CMD_TYPE.TYPE_GET;
			p.cmdName = "LOW_PASS_FILTER_ENABLE_STATUS";

			if (io.useProtocol < 1)
			{
				string send = string.Empty;
				string recv = string.Empty;

				if (io.module.moduleType == Module.PARALLEL_TYPE)
				{
					send = string.Format("${0:X2}4", io.netAddress);
				}
				else
				{
					send = string.Format("${0:X2}S{1:X1}4", io.netAddress, io.slotLocate);
				}
				p.cmd = send;

				if (io.hasOfflineCmdList && !io.module.remote8K)
				{
					index = -1;
					cmd = string.Empty;
					cmd = "FILTER_STATUS";
					mycmd = io.GetCmd(cmd, ref index);
					if ((mycmd == string.Empty) || (index < 0))
						ret = (short)ERR_CODE.RET_PARA_ERR;
					else
					{
						string chAddr = Convert.ToChar(Convert.ToByte(mycmd.Substring(mycmd.Length - 3, 2), 16)).ToString();
						string sCh;
						// The stored value width follows cfCh: two characters for 8 channels, one
						// otherwise.
						if (io.module.cfCh == 8)
							sCh = mycmd.Substring(3, 2);
						else
							sCh = mycmd.Substring(3, 1);
						recv = string.Format("{0}{1:X2}{2}", chAddr, io.netAddress, sCh);
						ret = (short)ERR_CODE.RET_SUCCESS;
					}
				}
                if (!io.isOffline)
                {
                    ret = io.doDCONCmd(p, ref recLen, p.cmd, ref recv, ref resTime);
                }

				if (ret == 0)
				{
                    p.responseTime = resTime;
					p.rec = recv;

					if (recv[0] != '!')
					{
						ret = 12;
					}
					else
					{
						// The mask is parsed as hex, while the single digit is parsed as decimal.
						if (io.module.cfCh == 8)
							status = Convert.ToInt16(recv.Substring(3, 2), 16);
						else
							status = Convert.ToInt16(recv.Substring(3, 1));
						if (io.hasOfflineCmdList && !io.module.remote8K)
						{
							index = -1;
							cmd = string.Empty;
							cmd = "FILTER_STATUS";
							mycmd = io.GetCmd(cmd, ref index);
							val = recv.Substring(3);
							// The rebuilt "244" plus the reply puts the value at index 3.
							mycmd = "244" + val + "21F";
							string st = io.UpdateCmd(ref index, cmd, mycmd);

							io.UpdateDescr(ref io, cmd, status.ToString("X2") + "h");
						}

						ret = (short)ERR_CODE.RET_SUCCESS;
					}
				}
			}
			else
			{
				// Test for modbus_map
				ushort func = 0;
				ushort regAddr = 0;
				string regName = string.Empty;
				
				if (!ModbusTable.GetModbus(io, p, ref func, ref regAddr))
				{
					Document.TLog(io.module.ID, p.cmdName + " not supported");
					if (io.module.ID == "7084")
					{
						func = 1;
						regAddr = 896;
						short total = io.module.cfCh;
						// For example, cfCh 8 at address 0x01 gives "01 01 03 80 00 08".
						p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} {4:X2} {5:X2}", io.netAddress, func, regAddr / 256, regAddr % 256, (byte)(total / 256) & 255, (byte)(total % 256) & 255);
					}
					else
					{
						func = 1;
						p.cmd = string.Format("{0:X2} {1:X2} 00 8A 00 01", io.netAddress, func);							
					}
					byte[] request = Protocol.ModbusStrToByte(p.cmd);
					byte[] response = new byte[1024];

					ret = io.doModbusCmd(p, (short)request.Length, request, ref recLen, response, ref resTime);

					if (ret == 0)
					{
						status = response[3];
                        p.responseTime = resTime;
						p.rec = Protocol.ModbusByteToStr(response, recLen);
						ret = 0;
					}
					else
					{
                        p.responseTime = resTime;
						p.rec = Protocol.ModbusByteToStr(response, recLen);
					}
				}
				else
				{
					byte[] coils = new byte[1];
					short TotalChannel = 1;
					// On the table path the coil count also follows the module ID.
					if (io.module.ID == "7084")
					{
						TotalChannel = io.module.cfCh;
					}
					else
					{
						TotalChannel = 1;
					}
					ret = ModFun.modReadCoils(io, ref p, func, regAddr, TotalChannel, 1, coils);

					if (ret == 0)
					{
						status = coils[0];
					}
				}
				io.UpdateDescr(ref io, p.cmdName, status.ToString("X2") + "h");
				if (!io.hasFinishFirstUpdate)
				{
					CmdDebug tmp = new CmdDebug("SET");
					tmp.needUpdateSetCmd = true;
					SetFilterStatus_CF(io, ref tmp, status);
					tmp.needUpdateSetCmd = false;
				}
			}

			return ret;
		}

		// SET FREQ GATE TIME

		public static short SetFreqGateTime_CF(CIO io, ref CmdDebug p, short gateTimeType)
		{
			// Sets the frequency gate time selection as one coil at 0x8D. Any nonzero gateTimeType
			// sets the coil.
			short recLen = 0;
			short resTime = 0;
			short ret = 0;

			p.cmdType = (short)CMD_TYPE.TYPE_SET;
			p.cmdName = "FREQ_GATE_TIME";

			switch (io.useProtocol)
			{
				case -1:
				case 0:
					// Gate time exists only over Modbus, so the ASCII transports always return
					// RET_INVAL_ERR.
					ret = (short)ERR_CODE.RET_INVAL_ERR;
					break;

				case 1:
				case 2:
				case 3:
					// Test for modbus_map
					ushort func = 0;
					ushort regAddr = 0;
					string regName = string.Empty;

					if (!ModbusTable.GetModbus(io, p, ref func, ref regAddr))
					{
						Document.TLog(io.module.ID, p.cmdName + " not supported");
						func = 5;
						if (gateTimeType == 0)
							p.cmd = string.Format("{0:X2} {1:X2} 00 8D 00 00", io.netAddress, func);
						else
							p.cmd = string.Format("{0:X2} {1:X2} 00 8D FF 00", io.netAddress, func);
						byte[] request = Protocol.ModbusStrToByte(p.cmd);
						byte[] response = new byte[1024];

						ret = io.doModbusCmd(p, (short)request.Length, request, ref recLen, response, ref resTime);

						if (ret == 0)
						{
                            p.responseTime = resTime;
							p.rec = Protocol.ModbusByteToStr(response, recLen);
							ret = 0;
						}
						else
						{
                            p.responseTime = resTime;
							p.rec = Protocol.ModbusByteToStr(response, recLen);
						}
					}
					else
					{
						if (gateTimeType == 0)
							ret = ModFun.modWriteSingleCoil(io, ref p, regAddr, false);
						else
							ret = ModFun.modWriteSingleCoil(io, ref p, regAddr, true);
					}
					break;

				default:
					ret = (short)ERR_CODE.RET_INVAL_ERR;
					break;
			}

			return ret;
		}

		// GET FREQ GATE TIME

		public static short GetFreqGateTime_CF(CIO io, ref CmdDebug p, ref short gateTimeType)
		{
			// Reads the gate time coil into gateTimeType. The ASCII transports return
			// RET_INVAL_ERR without sending anything.
			short recLen = 0;
			short resTime = 0;
			short ret = 0;

			p.cmdType = (short)CMD_TYPE.TYPE_GET;
			p.cmdName = "FREQ_GATE_TIME";

			if (io.useProtocol < 1)
			{
				ret = (short)ERR_CODE.RET_INVAL_ERR;
			}
			else
			{
				// Test for modbus_map
				ushort func = 0;
				ushort regAddr = 0;
				string regName = string.Empty;

				if (!ModbusTable.GetModbus(io, p, ref func, ref regAddr))
				{
					Document.TLog(io.module.ID, p.cmdName + " not supported");
					func = 1;
					p.cmd = string.Format("{0:X2} {1:X2} 00 8D 00 01", io.netAddress, func);
					byte[] request = Protocol.ModbusStrToByte(p.cmd);
					byte[] response = new byte[1024];

					ret = io.doModbusCmd(p, (short)request.Length, request, ref recLen, response, ref resTime);

					if (ret == 0)
					{
						gateTimeType = response[3];
                        p.responseTime = resTime;
						p.rec = Protocol.ModbusByteToStr(response, recLen);
						ret = 0;
					}
					else
					{
                        p.responseTime = resTime;
						p.rec = Protocol.ModbusByteToStr(response, recLen);
					}
				}
				else
				{
					byte[] coils = new byte[1];
					short TotalChannel = 1;

					ret = ModFun.modReadCoils(io, ref p, func, regAddr, TotalChannel, 1, coils);

					if (ret == 0)
					{
						gateTimeType = coils[0];
					}
				}
				// The description is the plain decimal number.
				io.UpdateDescr(ref io, p.cmdName, gateTimeType.ToString());
				if (!io.hasFinishFirstUpdate)
				{
					CmdDebug tmp = new CmdDebug("SET");
					tmp.needUpdateSetCmd = true;
					SetFreqGateTime_CF(io, ref tmp, gateTimeType);
					tmp.needUpdateSetCmd = false;
				}
			}

			return ret;
		}

		// SET LED MODE

		public static short SetLEDMode_CF(CIO io, ref CmdDebug p, short mode)
		{
			// Sets the LED display mode with '$..8' on parallel modules, or with a coil at 0x8E on
			// Modbus. GetLEDMode_CF describes modes 0 to 2.
			short recLen = 0;
			short resTime = 0;
			short ret = 0;

			p.cmdType = (short)CMD_TYPE.TYPE_SET;
			p.cmdName = "LED_MODE";

			switch (io.useProtocol)
			{
				case -1:
				case 0:
					string send = string.Empty;
					string recv = string.Empty;

					if (io.module.moduleType == Module.PARALLEL_TYPE)
					{
						send = string.Format("${0:X2}8{1:X1}", io.netAddress, mode);
					}
					else
					{
						// The LED commands exist only on parallel modules. Slot modules return
						// before anything is sent.
						return (short)ERR_CODE.RET_INVAL_ERR;
					}
					p.cmd = send;
					// There is no offline check or stored-list entry here, so the command is
					// handed to doDCONCmd in every ASCII case.
					ret = io.doDCONCmd(p, ref recLen, send, ref recv, ref resTime);

					if (ret == 0)
					{
                        p.responseTime = resTime;
						p.rec = recv;

						if (recv[0] != '!')
						{
							ret = 12;
						}
					}
					break;

				case 1:
				case 2:
				case 3:
					// Test for modbus_map
					ushort func = 0;
					ushort regAddr = 0;
					string regName = string.Empty;

					if (!ModbusTable.GetModbus(io, p, ref func, ref regAddr))
					{
						Document.TLog(io.module.ID, p.cmdName + " not supported");
						func = 5;
						// On Modbus only zero and nonzero are told apart, because the mode is a
						// single coil.
						if (mode == 0)
							p.cmd = string.Format("{0:X2} {1:X2} 00 8E 00 00", io.netAddress, func);
						else
							p.cmd = string.Format("{0:X2} {1:X2} 00 8E FF 00", io.netAddress, func);
						byte[] request = Protocol.ModbusStrToByte(p.cmd);
						byte[] response = new byte[1024];

						ret = io.doModbusCmd(p, (short)request.Length, request, ref recLen, response, ref resTime);

						if (ret == 0)
						{
                            p.responseTime = resTime;
							p.rec = Protocol.ModbusByteToStr(response, recLen);
							ret = 0;
						}
						else
						{
                            p.responseTime = resTime;
							p.rec = Protocol.ModbusByteToStr(response, recLen);
						}
					}
					else
					{
						if (mode == 0)
							ret = ModFun.modWriteSingleCoil(io, ref p, regAddr, false);
						else
							ret = ModFun.modWriteSingleCoil(io, ref p, regAddr, true);
					}
					break;

				default:
					ret = (short)ERR_CODE.RET_INVAL_ERR;
					break;
			}

			return ret;
		}

		// GET LED MODE

		public static short GetLEDMode_CF(CIO io, ref CmdDebug p, ref short mode)
		{
			// Reads the LED mode into mode. The ASCII path parses one decimal digit and sets no
			// description. The Modbus path reads the 0x8E coil, describes it from info and replays
			// it.
			short recLen = 0;
			short resTime = 0;
			short ret = 0;

			p.cmdType = (short)CMD_TYPE.TYPE_GET;
			p.cmdName = "LED_MODE";
			string[] info = { "Show CH:0", "Show CH:1", "Host Control" };

			if (io.useProtocol < 1)
			{
				string send = string.Empty;
				string recv = string.Empty;

				if (io.module.moduleType == Module.PARALLEL_TYPE)
				{
					send = string.Format("${0:X2}8", io.netAddress);
				}
				else
				{
					return (short)ERR_CODE.RET_INVAL_ERR;
				}
				p.cmd = send;
				ret = io.doDCONCmd(p, ref recLen, send, ref recv, ref resTime);

				if (ret == 0)
				{
                    p.responseTime = resTime;
					p.rec = recv;

					if (recv[0] != '!')
					{
						ret = 12;
					}
					else
					{
						// For example, "!01" plus "2" gives mode 2.
						mode = Convert.ToInt16(recv.Substring(3, 1));
						ret = (short)ERR_CODE.RET_SUCCESS;
					}
				}
			}
			else
			{
				// Test for modbus_map
				ushort func = 0;
				ushort regAddr = 0;
				string regName = string.Empty;

				if (!ModbusTable.GetModbus(io, p, ref func, ref regAddr))
				{
					Document.TLog(io.module.ID, p.cmdName + " not supported");
					func = 1;
					p.cmd = string.Format("{0:X2} {1:X2} 00 8E 00 01", io.netAddress, func);
					byte[] request = Protocol.ModbusStrToByte(p.cmd);
					byte[] response = new byte[1024];

					ret = io.doModbusCmd(p, (short)request.Length, request, ref recLen, response, ref resTime);

					if (ret == 0)
					{
						mode = response[3];
                        p.responseTime = resTime;
						p.rec = Protocol.ModbusByteToStr(response, recLen);
						ret = 0;
					}
					else
					{
                        p.responseTime = resTime;
						p.rec = Protocol.ModbusByteToStr(response, recLen);
					}
				}
				else
				{
					byte[] coils = new byte[1];
					short TotalChannel = 1;

					ret = ModFun.modReadCoils(io, ref p, func, regAddr, TotalChannel, 1, coils);

					if (ret == 0)
					{
						mode = coils[0];
					}
				}
				// info is indexed directly with the coil value, so a value above 2 throws.
				io.UpdateDescr(ref io, p.cmdName, info[mode]);
				if (!io.hasFinishFirstUpdate)
				{
					CmdDebug tmp = new CmdDebug("SET");
					tmp.needUpdateSetCmd = true;
					SetLEDMode_CF(io, ref tmp, mode);
					tmp.needUpdateSetCmd = false;
				}
			}

			return ret;
		}

		// SET LED DATA

		public static short SetLEDData_CF(CIO io, ref CmdDebug p, string data)
		{
			// Sends LED display text with '$..9' to parallel modules. The Modbus transports return
			// RET_INVAL_ERR, and a useProtocol outside -1 to 3 returns 0 without sending.
			short recLen = 0;
			short resTime = 0;
			short ret = 0;

			p.cmdType = (short)CMD_TYPE.TYPE_SET;
			p.cmdName = "LED_DATA";

			switch (io.useProtocol)
			{
				case -1:
				case 0:

					string send = string.Empty;
					string recv = string.Empty;

					if (io.module.moduleType == Module.PARALLEL_TYPE)
					{
						// The data string is appended to the command without any formatting or
						// length check.
						send = string.Format("${0:X2}9{1}", io.netAddress, data);
					}
					else
					{
						return (short)ERR_CODE.RET_INVAL_ERR;
					}

					p.cmd = send;
					// For example, address 0x01 and data "1234" give "$0191234".
					ret = io.doDCONCmd(p, ref recLen, send, ref recv, ref resTime);

					if (ret == 0)
					{
                        p.responseTime = resTime;
						p.rec = recv;

						if (recv[0] != '!')
						{
							ret = 12;
						}
					}
					break;
				case 1:
				case 2:
				case 3:
					ret = (short)ERR_CODE.RET_INVAL_ERR;
					break;
			}

			return ret;
		}

		// GET LED DATA

		public static short GetLEDData_CF(CIO io, ref CmdDebug p, ref short ledData)
		{
			// Reads two hex digits of LED data into ledData from a '$..9' reply, on parallel
			// modules only.
			short recLen = 0;
			short resTime = 0;
			short ret = 0;

			p.cmdType = (short)CMD_TYPE.TYPE_GET;
			p.cmdName = "LED_DATA";

			switch (io.useProtocol)
			{
				case -1:
				case 0:

					string send = string.Empty;
					string recv = string.Empty;

					if (io.module.moduleType == Module.PARALLEL_TYPE)
					{
						send = string.Format("${0:X2}9", io.netAddress);
					}
					else
					{
						return (short)ERR_CODE.RET_INVAL_ERR;
					}

					p.cmd = send;
					ret = io.doDCONCmd(p, ref recLen, send, ref recv, ref resTime);

					if (ret == 0)
					{
                        p.responseTime = resTime;
						p.rec = recv;

						if (recv[0] != '!')
						{
							ret = 12;
						}
						else
						{
							// For example, "!01" plus "3F" gives 63.
							ledData = Convert.ToInt16(recv.Substring(3, 2), 16);
						}
					}
					break;

				case 1:
				case 2:
				case 3:
					ret = (short)ERR_CODE.RET_INVAL_ERR;
					break;
			}

			return ret;
		}

		// SET FREQUENCY MODE

		public static short SetFreqMode_CF(CIO io, ref CmdDebug p, short freqMode)
		{
			// Sets the frequency mode, sent as two hex digits on ASCII. Modbus writes cfCh coils
			// from 832, packed into one byte.
			short recLen = 0;
			short resTime = 0;
			short ret = 0;

			p.cmdType = (short)CMD_TYPE.TYPE_SET;
			p.cmdName = "FREQ_MODE";

			switch (io.useProtocol)
			{
				case -1:
				case 0:
					string send = string.Empty;
					string recv = string.Empty;

					if (io.module.moduleType == Module.PARALLEL_TYPE)
					{
						// Parallel modules use '@' with FH, while slot modules use '$'. The slot
						// getter sends '@...H', which does not mirror its setter.
						send = string.Format("@{0:X2}FH{1:X2}", io.netAddress, freqMode);
					}
					else
					{
						// For example, address 0x01 and mode 1 give "@01FH01" on a parallel
						// module, and slot 2 with mode 3 gives "$01S2FH03".
						send = string.Format("${0:X2}S{1:X1}FH{2:X2}", io.netAddress, io.slotLocate, freqMode);
					}
					p.cmd = send;

					if (io.hasOfflineCmdList && !io.module.remote8K)
					{
						int index = -1;
						string val = send.Substring(3);
						string name = string.Empty;
						// The command is stored under MODULE_FREQMODE, the key GetFreqMode_CF
						// reads.
						name = "MODULE_FREQMODE";
						io.SetCmd(ref index, string.Format("{0:X2}", Convert.ToByte(send[0])), name, val, ref recv);

						if (index < 0)
							ret = (short)ERR_CODE.RET_PARA_ERR;
						else
							ret = (short)ERR_CODE.RET_SUCCESS;
					}

                    if (!io.isOffline)
                    {
                        ret = io.doDCONCmd(p, ref recLen, p.cmd, ref recv, ref resTime);
                    }

					if (ret == 0)
					{
                        p.responseTime = resTime;
						p.rec = recv;

						if (recv[0] != '!')
						{
							ret = 12;
						}
					}
					break;

				case 1:
				case 2:
				case 3:
					// Test for modbus_map
					ushort func = 0;
					ushort regAddr = 0;
					string regName = string.Empty;


					if (!ModbusTable.GetModbus(io, p, ref func, ref regAddr))
					{
						Document.TLog(io.module.ID, p.cmdName + " not supported");
						func = 15;
						regAddr = 832;
						short TotalChannel = io.module.cfCh;
						byte num = 1;
						// Frequency mode is cfCh coils from 832, packed into one data byte, so at
						// most 8 channels are covered.
						p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} {4:X2} {5:X2} {6:X2} {7:X2}", io.netAddress, func, regAddr/256,regAddr%256, (byte)(TotalChannel / 256)&255,(byte)(TotalChannel % 256)&255, num, freqMode);
						byte[] request = Protocol.ModbusStrToByte(p.cmd);
						byte[] response = new byte[1024];

						ret = io.doModbusCmd(p, (short)request.Length, request, ref recLen, response, ref resTime);

						if (ret == 0)
						{
                            p.responseTime = resTime;
							p.rec = Protocol.ModbusByteToStr(response, recLen);
							ret = 0;
						}
						else
						{
                            p.responseTime = resTime;
							p.rec = Protocol.ModbusByteToStr(response, recLen);
						}
					}
					else
					{
						byte[] coils = new byte[1];
						coils[0] = (byte)freqMode;
						short TotalChannel = io.module.cfCh;
						ret = ModFun.modWriteCoils(io, ref p, regAddr, TotalChannel, 1, coils);
					}
					break;

				default:
					ret = (short)ERR_CODE.RET_INVAL_ERR;
					break;
			}

			return ret;
		}

		// GET FREQUENCY MODE

		public static short GetFreqMode_CF(CIO io, ref CmdDebug p, ref short freqMode)
		{
			// Reads the frequency mode into freqMode. On Modbus, the coil byte is described in hex
			// and replayed through SetFreqMode_CF.
			short recLen = 0;
			short resTime = 0;
			short ret = 0;
			int index = -1;
			string[] freq_mode = { "Normal", "High Speed" };
			string val = string.Empty;
			string cmd = string.Empty;
			string mycmd = string.Empty;

			p.cmdType = (short)CMD_TYPE.TYPE_GET;
			p.cmdName = "FREQ_MODE";

			switch (io.useProtocol)
			{
				case -1:
				case 0:
					string send = string.Empty;
					string recv = string.Empty;

					if (io.module.moduleType == Module.PARALLEL_TYPE)
					{
						send = string.Format("@{0:X2}FH", io.netAddress);
					}
					else
					{
						send = string.Format("@{0:X2}S{1:X1}H", io.netAddress, io.slotLocate);
					}
					p.cmd = send;

					if (io.hasOfflineCmdList && !io.module.remote8K)
					{
						index = -1;
						cmd = string.Empty;
						cmd = "MODULE_FREQMODE";
						mycmd = io.GetCmd(cmd, ref index);
						if ((mycmd == string.Empty) || (index < 0))
							ret = (short)ERR_CODE.RET_PARA_ERR;
						else
						{
							string chAddr = Convert.ToChar(Convert.ToByte(mycmd.Substring(mycmd.Length - 3, 2), 16)).ToString();
							// The two characters at index 4, after the F and H letters, hold the
							// stored mode.
							string sCh = mycmd.Substring(4, 2);
							recv = string.Format("{0}{1:X2}{2}", chAddr, io.netAddress, sCh);
							ret = (short)ERR_CODE.RET_SUCCESS;
						}
					}

                    if (!io.isOffline)
                    {
                        ret = io.doDCONCmd(p, ref recLen, p.cmd, ref recv, ref resTime);
                    }

					if (ret == 0)
					{
                        p.responseTime = resTime;
						p.rec = recv;

						if (recv[0] != '!')
						{
							ret = 12;
						}
						else
						{
							freqMode = Convert.ToInt16(recv.Substring(3, 2), 16);
							if (io.hasOfflineCmdList && !io.module.remote8K)
							{
								index = -1;
                                cmd = string.Empty;
								cmd = "MODULE_FREQMODE";
								mycmd = io.GetCmd(cmd, ref index);
								val = recv.Substring(3);
								mycmd = "40FH" + val + "21F";
								string st = io.UpdateCmd(ref index, cmd, mycmd);

								io.UpdateDescr(ref io, cmd, freqMode.ToString("X2") + "h");
							}
							ret = (short)ERR_CODE.RET_SUCCESS;
						}
					}
					break;

				case 1:
				case 2:
				case 3:
					// Test for modbus_map
					ushort func = 0;
					ushort regAddr = 0;
					string regName = string.Empty;


					if (!ModbusTable.GetModbus(io, p, ref func, ref regAddr))
					{
						Document.TLog(io.module.ID, p.cmdName + " not supported");
						func = 1;
						regAddr = 832;
						short TotalChannel = io.module.cfCh;
						// For example, cfCh 2 at address 0x01 gives "01 01 03 40 00 02".
						p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} {4:X2} {5:X2}", io.netAddress, func, regAddr / 256, regAddr % 256, (byte)(TotalChannel / 256) & 255, (byte)(TotalChannel % 256) & 255);
						
						byte[] request = Protocol.ModbusStrToByte(p.cmd);
						byte[] response = new byte[1024];

						ret = io.doModbusCmd(p, (short)request.Length, request, ref recLen, response, ref resTime);

						if (ret == 0)
						{
							freqMode = response[3];
                            p.responseTime = resTime;
							p.rec = Protocol.ModbusByteToStr(response, recLen);
							ret = 0;
						}
						else
						{
                            p.responseTime = resTime;
							p.rec = Protocol.ModbusByteToStr(response, recLen);
						}
					}
					else
					{
						byte[] coils = new byte[1];
						short TotalChannel = io.module.cfCh;

						ret = ModFun.modReadCoils(io, ref p, func, regAddr, TotalChannel, 1, coils);

						if (ret == 0)
						{
							freqMode = coils[0];
						}
					}
					io.UpdateDescr(ref io, p.cmdName, freqMode.ToString("X2") + "h");
					if (!io.hasFinishFirstUpdate)
					{
						CmdDebug tmp = new CmdDebug("SET");
						tmp.needUpdateSetCmd = true;
						SetFreqMode_CF(io, ref tmp, freqMode);
						tmp.needUpdateSetCmd = false;
					}
					break;

				default:
					ret = (short)ERR_CODE.RET_INVAL_ERR;
					break;
			}

			return ret;
		}

		// SET FREQUENCY TIMEOUT

		public static short SetFreqTimeout_CF(CIO io, ref CmdDebug p, short freqTimeout)
		{
			// Sets the frequency timeout as two hex digits on ASCII, or as one holding register at
			// 160 on Modbus.
			short recLen = 0;
			short resTime = 0;
			short ret = 0;

			p.cmdType = (short)CMD_TYPE.TYPE_SET;
			p.cmdName = "FREQ_TIMEOUT";

			switch (io.useProtocol)
			{
				case -1:
				case 0:
					string send = string.Empty;
					string recv = string.Empty;

					if (io.module.moduleType == Module.PARALLEL_TYPE)
					{
						// For example, address 0x01 and timeout 10 give "@01FT0A".
						send = string.Format("@{0:X2}FT{1:X2}", io.netAddress, freqTimeout);
					}
					else
					{
						// The slot-module timeout command uses H, not FT.
						send = string.Format("${0:X2}S{1:X1}H{2:X2}", io.netAddress, io.slotLocate, freqTimeout);
					}
					p.cmd = send;

					if (io.hasOfflineCmdList && !io.module.remote8K)
					{
						int index = -1;
						string val = send.Substring(3);
						string name = string.Empty;
						name = "MODULE_FREQTIMEOUT";
						io.SetCmd(ref index, string.Format("{0:X2}", Convert.ToByte(send[0])), name, val, ref recv);

						if (index < 0)
							ret = (short)ERR_CODE.RET_PARA_ERR;
						else
							ret = (short)ERR_CODE.RET_SUCCESS;
					}
                    if (!io.isOffline)
                    {
                        ret = io.doDCONCmd(p, ref recLen, p.cmd, ref recv, ref resTime);
                    }

					if (ret == 0)
					{
                        p.responseTime = resTime;
						p.rec = recv;

						if (recv[0] != '!')
						{
							ret = 12;
						}
					}
					break;

				case 1:
				case 2:
				case 3:
					// Test for modbus_map
					ushort func = 0;
					ushort regAddr = 0;
					string regName = string.Empty;

					if (!ModbusTable.GetModbus(io, p, ref func, ref regAddr))
					{
						Document.TLog(io.module.ID, p.cmdName + " not supported");
						func = 6;
						regAddr = 160;
						// The timeout is one holding register at 160, sent big-endian.
						p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} {4:X2} {5:X2}", io.netAddress, func, regAddr / 256, regAddr % 256, (byte)(freqTimeout / 256) & 255, (byte)(freqTimeout % 256) & 255);
						// For example, timeout 10 at address 0x01 writes "01 06 00 A0 00 0A".
						byte[] request = Protocol.ModbusStrToByte(p.cmd);
						byte[] response = new byte[1024];

						ret = io.doModbusCmd(p, (short)request.Length, request, ref recLen, response, ref resTime);

						if (ret == 0)
						{
                            p.responseTime = resTime;
							p.rec = Protocol.ModbusByteToStr(response, recLen);
							ret = 0;
						}
						else
						{
                            p.responseTime = resTime;
							p.rec = Protocol.ModbusByteToStr(response, recLen);
						}
					}
					else
					{
						ret = ModFun.modWriteInt(io, ref p, regAddr, freqTimeout);
					}
					break;

				default:
					ret = (short)ERR_CODE.RET_INVAL_ERR;
					break;
			}

			return ret;
		}

		// GET FREQUENCY TIMEOUT

		public static short GetFreqTimeout_CF(CIO io, ref CmdDebug p, ref short freqTimeout)
		{
			// Reads the timeout into freqTimeout. The slot query is "@..S{slot}FT".
			short recLen = 0;
			short resTime = 0;
			short ret = 0;
			int index = -1;
			string val = string.Empty;
			string cmd = string.Empty;
			string mycmd = string.Empty;

			p.cmdType = (short)CMD_TYPE.TYPE_GET;
			p.cmdName = "FREQ_TIMEOUT";

			switch (io.useProtocol)
			{
				case -1:
				case 0:
					string send = string.Empty;
					string recv = string.Empty;

					if (io.module.moduleType == Module.PARALLEL_TYPE)
					{
						send = string.Format("@{0:X2}FT", io.netAddress);
					}
					else
					{
						send = string.Format("@{0:X2}S{1:X1}FT", io.netAddress, io.slotLocate);
					}
					p.cmd = send;

					if (io.hasOfflineCmdList && !io.module.remote8K)
					{
						index = -1;
						cmd = string.Empty;
						cmd = "MODULE_FREQTIMEOUT";
						mycmd = io.GetCmd(cmd, ref index);
						if ((mycmd == string.Empty) || (index < 0))
							ret = (short)ERR_CODE.RET_PARA_ERR;
						else
						{
							string chAddr = Convert.ToChar(Convert.ToByte(mycmd.Substring(mycmd.Length - 3, 2), 16)).ToString();
							string sCh = mycmd.Substring(4, 2);
							recv = string.Format("{0}{1:X2}{2}", chAddr, io.netAddress, sCh);
							ret = (short)ERR_CODE.RET_SUCCESS;
						}
					}

                    if (!io.isOffline)
                    {
                        ret = io.doDCONCmd(p, ref recLen, p.cmd, ref recv, ref resTime);
                    }

					if (ret == 0)
					{
                        p.responseTime = resTime;
						p.rec = recv;

						if (recv[0] != '!')
						{
							ret = 12;
						}
						else
						{
							// For example, "!01" plus "0A" gives 10, and the description shows it
							// in decimal.
							freqTimeout = Convert.ToInt16(recv.Substring(3, 2), 16);
							if (io.hasOfflineCmdList && !io.module.remote8K)
							{
								index = -1;
                                cmd = string.Empty;
								cmd = "MODULE_FREQTIMEOUT";
								mycmd = io.GetCmd(cmd, ref index);
								val = recv.Substring(3);
								mycmd = "40FT" + val + "21F";
								string st = io.UpdateCmd(ref index, cmd, mycmd);

								io.UpdateDescr(ref io, cmd, freqTimeout.ToString());
							}
							ret = (short)ERR_CODE.RET_SUCCESS;
						}
					}
					break;

				case 1:
				case 2:
				case 3:
					// Test for modbus_map
					ushort func = 0;
					ushort regAddr = 0;
					string regName = string.Empty;

					if (!ModbusTable.GetModbus(io, p, ref func, ref regAddr))
					{
						Document.TLog(io.module.ID, p.cmdName + " not supported");
						func = 3;
						regAddr = 160;
						ushort TotalChannel = 1;
						p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} {4:X2} {5:X2}", io.netAddress, func, regAddr / 256, regAddr % 256, (byte)(TotalChannel / 256) & 255, (byte)(TotalChannel % 256) & 255);
						byte[] request = Protocol.ModbusStrToByte(p.cmd);
						byte[] response = new byte[1024];

						ret = io.doModbusCmd(p, (short)request.Length, request, ref recLen, response, ref resTime);

						if (ret == 0)
						{
							// The register is read big-endian and cast to short.
							freqTimeout = (short)(response[3] * 256 + response[4]);
                            p.responseTime = resTime;
							p.rec = Protocol.ModbusByteToStr(response, recLen);
							ret = 0;
						}
						else
						{
                            p.responseTime = resTime;
							p.rec = Protocol.ModbusByteToStr(response, recLen);
						}
					}
					else
					{
						ushort val2 = 0;

						ret = ModFun.modReadInt(io, ref p, func, regAddr, ref val2);
						if (ret == 0)
						{
							freqTimeout = (short)val2;
						}
					}
					io.UpdateDescr(ref io, p.cmdName, freqTimeout.ToString());
					if (!io.hasFinishFirstUpdate)
					{
						CmdDebug tmp = new CmdDebug("SET");
						tmp.needUpdateSetCmd = true;
						SetFreqTimeout_CF(io, ref tmp, freqTimeout);
						tmp.needUpdateSetCmd = false;
					}
					break;

				default:
					ret = (short)ERR_CODE.RET_INVAL_ERR;
					break;
			}

			return ret;
		}


		// SET XOR

		public static short SetXOR_CF(CIO io, ref CmdDebug p, short xor)
		{
			// Sets the per-channel input inversion mask as two hex digits, or as cfCh coils from
			// 928 on Modbus.
			short recLen = 0;
			short resTime = 0;
			short ret = 0;

			p.cmdType = (short)CMD_TYPE.TYPE_SET;
			p.cmdName = "CF_XOR";

			switch (io.useProtocol)
			{
				case -1:
				case 0:
					string send = string.Empty;
					string recv = string.Empty;

					if (io.module.moduleType == Module.PARALLEL_TYPE)
					{
						// For example, address 0x01 and mask 3 give "$01X03".
						send = string.Format("${0:X2}X{1:X2}", io.netAddress, xor);
					}
					else
					{
						send = string.Format("${0:X2}S{1:X1}X{2:X2}", io.netAddress, io.slotLocate, xor);
					}
					p.cmd = send;

					if (io.hasOfflineCmdList && !io.module.remote8K)
					{
						int index = -1;
						string val = send.Substring(3);
						string name = string.Empty;
						name = "MODULE_XOR";
						io.SetCmd(ref index, string.Format("{0:X2}", Convert.ToByte(send[0])), name, val, ref recv);

						if (index < 0)
							ret = (short)ERR_CODE.RET_PARA_ERR;
						else
							ret = (short)ERR_CODE.RET_SUCCESS;
					}
                    if (!io.isOffline)
                    {
                        ret = io.doDCONCmd(p, ref recLen, p.cmd, ref recv, ref resTime);
                    }

					if (ret == 0)
					{
                        p.responseTime = resTime;
						p.rec = recv;

						if (recv[0] != '!')
						{
							ret = 12;
						}
					}
					break;

				case 1:
				case 2:
				case 3:
					// Test for modbus_map
					ushort func = 0;
					ushort regAddr = 0;
					string regName = string.Empty;


					if (!ModbusTable.GetModbus(io, p, ref func, ref regAddr))
					{
						Document.TLog(io.module.ID, p.cmdName + " not supported");
						func = 15;
						regAddr = 928;
						short total = io.module.cfCh;
						byte byteCount = 1;
						// XOR inversion is cfCh coils from 928, one bit per channel, in one data
						// byte.
						p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} {4:X2} {5:X2} {6:X2} {7:X2}", io.netAddress, func, regAddr / 256, regAddr % 256, (byte)(total / 256) & 255, (byte)(total % 256) & 255, byteCount, xor);
						
						// For example, cfCh 8 and mask 0x0F give "01 0F 03 A0 00 08 01 0F".
						byte[] request = Protocol.ModbusStrToByte(p.cmd);
						byte[] response = new byte[1024];

						ret = io.doModbusCmd(p, (short)request.Length, request, ref recLen, response, ref resTime);

						if (ret == 0)
						{
                            p.responseTime = resTime;
							p.rec = Protocol.ModbusByteToStr(response, recLen);
							ret = 0;
						}
						else
						{
                            p.responseTime = resTime;
							p.rec = Protocol.ModbusByteToStr(response, recLen);
						}
					}
					else
					{
						byte[] coils = new byte[1];
						coils[0] = (byte)xor;
						short TotalChannel = io.module.cfCh;
						ret = ModFun.modWriteCoils(io, ref p, regAddr, TotalChannel, 1, coils);
					}
					break;

				default:
					ret = (short)ERR_CODE.RET_INVAL_ERR;
					break;
			}

			return ret;
		}

		// GET XOR

		public static short GetXOR_CF(CIO io, ref CmdDebug p, ref short xor)
		{
			// Reads the inversion mask into xor, with the usual offline-list and replay steps.
			short recLen = 0;
			short resTime = 0;
			short ret = 0;
			int index = -1;
			string val = string.Empty;
			string cmd = string.Empty;
			string mycmd = string.Empty;

			p.cmdType = (short)CMD_TYPE.TYPE_GET;
			p.cmdName = "CF_XOR";

			switch (io.useProtocol)
			{
				case -1:
				case 0:
					string send = string.Empty;
					string recv = string.Empty;

					if (io.module.moduleType == Module.PARALLEL_TYPE)
					{
						send = string.Format("${0:X2}X", io.netAddress);
					}
					else
					{
						send = string.Format("${0:X2}S{1:X1}X", io.netAddress, io.slotLocate);
					}
					p.cmd = send;

					if (io.hasOfflineCmdList && !io.module.remote8K)
					{
						index = -1;
						cmd = string.Empty;
						cmd = "MODULE_XOR";
						mycmd = io.GetCmd(cmd, ref index);
						if ((mycmd == string.Empty) || (index < 0))
							ret = (short)ERR_CODE.RET_PARA_ERR;
						else
						{
							string chAddr = Convert.ToChar(Convert.ToByte(mycmd.Substring(mycmd.Length - 3, 2), 16)).ToString();
							// The two characters at index 3 of the stored entry are the mask.
							string sCh = mycmd.Substring(3, 2);
							recv = string.Format("{0}{1:X2}{2}", chAddr, io.netAddress, sCh);
							ret = (short)ERR_CODE.RET_SUCCESS;
						}
					}
                    if (!io.isOffline)
                    {
                        ret = io.doDCONCmd(p, ref recLen, p.cmd, ref recv, ref resTime);
                    }

					if (ret == 0)
					{
                        p.responseTime = resTime;
						p.rec = recv;

						if (recv[0] != '!')
						{
							ret = 12;
						}
						else
						{
							xor = Convert.ToInt16(recv.Substring(3, 2), 16);
							if (io.hasOfflineCmdList && !io.module.remote8K)
							{
								index = -1;
                                cmd = string.Empty;
								cmd = "MODULE_XOR";
								mycmd = io.GetCmd(cmd, ref index);
								val = recv.Substring(3);
								mycmd = "24X" + val + "21F";
								string st = io.UpdateCmd(ref index, cmd, mycmd);

								io.UpdateDescr(ref io, cmd, xor.ToString("X2") + "h");
							}
							ret = (short)ERR_CODE.RET_SUCCESS;
						}
					}
					break;

				case 1:
				case 2:
				case 3:
					// Test for modbus_map
					ushort func = 0;
					ushort regAddr = 0;
					string regName = string.Empty;


					if (!ModbusTable.GetModbus(io, p, ref func, ref regAddr))
					{
						Document.TLog(io.module.ID, p.cmdName + " not supported");
						func = 1;
						regAddr =928;
						short total = io.module.cfCh;
						// For example, cfCh 8 at address 0x01 gives "01 01 03 A0 00 08".
						p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} {4:X2} {5:X2}", io.netAddress, func, regAddr/256,regAddr%256 , (byte)(total / 256)&255, (byte)(total % 256)&255);
						
						byte[] request = Protocol.ModbusStrToByte(p.cmd);
						byte[] response = new byte[1024];

						ret = io.doModbusCmd(p, (short)request.Length, request, ref recLen, response, ref resTime);

						if (ret == 0)
						{
							xor = response[3];
                            p.responseTime = resTime;
							p.rec = Protocol.ModbusByteToStr(response, recLen);
							ret = 0;
						}
						else
						{
                            p.responseTime = resTime;
							p.rec = Protocol.ModbusByteToStr(response, recLen);
						}
					}
					else
					{
						byte[] coils = new byte[1];
						short TotalChannel = io.module.cfCh;

						ret = ModFun.modReadCoils(io, ref p, func, regAddr, TotalChannel, 1, coils);

						if (ret == 0)
						{
							xor = coils[0];
						}
					}
					io.UpdateDescr(ref io, p.cmdName, xor.ToString("X2") + "h");
					if (!io.hasFinishFirstUpdate)
					{
						CmdDebug tmp = new CmdDebug("SET");
						tmp.needUpdateSetCmd = true;
						SetXOR_CF(io, ref tmp, xor);
						tmp.needUpdateSetCmd = false;
					}
					break;

				default:
					ret = (short)ERR_CODE.RET_INVAL_ERR;
					break;
			}

			return ret;
		}

		// SET STOP COUNTER ON OVERFLOW

		public static short SetStopCntOnOvflow_CF(CIO io, ref CmdDebug p, short ovf)
		{
			// Sets stop-on-overflow as a two-hex-digit mask. Modbus writes cfCh coils from 864.
			short recLen = 0;
			short resTime = 0;
			short ret = 0;

			p.cmdType = (short)CMD_TYPE.TYPE_SET;
			p.cmdName = "STOP_ON_OVERFLOW";

			switch (io.useProtocol)
			{
				case -1:
				case 0:
					string send = string.Empty;
					string recv = string.Empty;

					if (io.module.moduleType == Module.PARALLEL_TYPE)
					{
						// For example, address 0x01 and mask 1 give "@01SC01" on a parallel
						// module. Slot modules use '$'.
						send = string.Format("@{0:X2}SC{1:X2}", io.netAddress, ovf);
					}
					else
					{
						send = string.Format("${0:X2}S{1:X1}SC{2:X2}", io.netAddress, io.slotLocate, ovf);
					}
					p.cmd = send;

					if (io.hasOfflineCmdList && !io.module.remote8K)
					{
						int index = -1;
						string val = send.Substring(3);
						string name = string.Empty;
						name = "MODULE_STOPONOVERFLOW";
						io.SetCmd(ref index, string.Format("{0:X2}", Convert.ToByte(send[0])), name, val, ref recv);

						if (index < 0)
							ret = (short)ERR_CODE.RET_PARA_ERR;
						else
							ret = (short)ERR_CODE.RET_SUCCESS;
					}
                    if (!io.isOffline)
                    {
                        ret = io.doDCONCmd(p, ref recLen, p.cmd, ref recv, ref resTime);
                    }

					if (ret == 0)
					{
                        p.responseTime = resTime;
						p.rec = recv;

						if (recv[0] != '!')
						{
							ret = 12;
						}
					}
					break;

				case 1:
				case 2:
				case 3:
					// Test for modbus_map
					ushort func = 0;
					ushort regAddr = 0;
					string regName = string.Empty;

					if (!ModbusTable.GetModbus(io, p, ref func, ref regAddr))
					{
						Document.TLog(io.module.ID, p.cmdName + " not supported");
						func = 15;
						regAddr = 864;
						short total = io.module.cfCh;
						byte byteCount = 1;
						// Stop-on-overflow is cfCh coils from 864, one bit per channel.
						p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} {4:X2} {5:X2} {6:X2} {7:X2}", io.netAddress, func, regAddr / 256, regAddr % 256, (byte)(total / 256) & 255, (byte)(total % 256) & 255, byteCount, ovf);
						
						// For example, cfCh 8 and mask 1 give "01 0F 03 60 00 08 01 01".
						byte[] request = Protocol.ModbusStrToByte(p.cmd);
						byte[] response = new byte[1024];

						ret = io.doModbusCmd(p, (short)request.Length, request, ref recLen, response, ref resTime);

						if (ret == 0)
						{
                            p.responseTime = resTime;
							p.rec = Protocol.ModbusByteToStr(response, recLen);
							ret = 0;
						}
						else
						{
                            p.responseTime = resTime;
							p.rec = Protocol.ModbusByteToStr(response, recLen);
						}
					}
					else
					{
						byte[] coils = new byte[1];
						coils[0] = (byte)ovf;
						short TotalChannel = io.module.cfCh;
						ret = ModFun.modWriteCoils(io, ref p, regAddr, TotalChannel, 1, coils);
					}
					break;

				default:
					ret = (short)ERR_CODE.RET_INVAL_ERR;
					break;
			}

			return ret;
		}

		// GET STOP COUNTER ON OVERFLOW

		public static short GetStopCntOnOvflow_CF(CIO io, ref CmdDebug p, ref short ovf)
		{
			// Reads the stop-on-overflow mask into ovf, with the usual offline-list and replay
			// steps.
			short recLen = 0;
			short resTime = 0;
			short ret = 0;
			int index = -1;
			string val = string.Empty;
			string cmd = string.Empty;
			string mycmd = string.Empty;

			p.cmdType = (short)CMD_TYPE.TYPE_GET;
			p.cmdName = "STOP_ON_OVERFLOW";

			switch (io.useProtocol)
			{
				case -1:
				case 0:
					string send = string.Empty;
					string recv = string.Empty;

					if (io.module.moduleType == Module.PARALLEL_TYPE)
					{
						send = string.Format("@{0:X2}SC", io.netAddress);
					}
					else
					{
						send = string.Format("@{0:X2}S{1:X1}SC", io.netAddress, io.slotLocate);
					}
					p.cmd = send;

					if (io.hasOfflineCmdList && !io.module.remote8K)
					{
						index = -1;
						cmd = string.Empty;
						cmd = "MODULE_STOPONOVERFLOW";
						mycmd = io.GetCmd(cmd, ref index);
						if ((mycmd == string.Empty) || (index < 0))
							ret = (short)ERR_CODE.RET_PARA_ERR;
						else
						{
							string chAddr = Convert.ToChar(Convert.ToByte(mycmd.Substring(mycmd.Length - 3, 2), 16)).ToString();
							// The two characters at index 4, after the S and C letters, hold the
							// stored mask.
							string sCh = mycmd.Substring(4, 2);
							recv = string.Format("{0}{1:X2}{2}", chAddr, io.netAddress, sCh);
							ret = (short)ERR_CODE.RET_SUCCESS;
						}
					}

                    if (!io.isOffline)
                    {
                        ret = io.doDCONCmd(p, ref recLen, p.cmd, ref recv, ref resTime);
                    }

					if (ret == 0)
					{
                        p.responseTime = resTime;
						p.rec = recv;

						if (recv[0] != '!')
						{
							ret = 12;
						}
						else
						{
							ovf = Convert.ToInt16(recv.Substring(3, 2), 16);
							if (io.hasOfflineCmdList && !io.module.remote8K)
							{
								index = -1;
                                cmd = string.Empty;
								cmd = "MODULE_STOPONOVERFLOW";
								mycmd = io.GetCmd(cmd, ref index);
								val = recv.Substring(3);
								mycmd = "40SC" + val + "21F";
								string st = io.UpdateCmd(ref index, cmd, mycmd);

								io.UpdateDescr(ref io, cmd, ovf.ToString("X2") + "h");
							}
							ret = (short)ERR_CODE.RET_SUCCESS;
						}
					}
					break;

				case 1:
				case 2:
				case 3:
					// Test for modbus_map
					ushort func = 0;
					ushort regAddr = 0;
					string regName = string.Empty;

					if (!ModbusTable.GetModbus(io, p, ref func, ref regAddr))
					{
						Document.TLog(io.module.ID, p.cmdName + " not supported");
						func = 1;
						regAddr = 864;
						short total = io.module.cfCh;
						p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} {4:X2} {5:X2}", io.netAddress, func, regAddr / 256, regAddr % 256, (byte)(total / 256) & 255, (byte)(total % 256) & 255);
						
						byte[] request = Protocol.ModbusStrToByte(p.cmd);
						byte[] response = new byte[1024];

						ret = io.doModbusCmd(p, (short)request.Length, request, ref recLen, response, ref resTime);

						if (ret == 0)
						{
							ovf = response[3];
                            p.responseTime = resTime;
							p.rec = Protocol.ModbusByteToStr(response, recLen);
							ret = 0;
						}
						else
						{
                            p.responseTime = resTime;
							p.rec = Protocol.ModbusByteToStr(response, recLen);
						}
					}
					else
					{
						byte[] coils = new byte[1];
						short TotalChannel = io.module.cfCh;

						ret = ModFun.modReadCoils(io, ref p, func, regAddr, TotalChannel, 1, coils);

						if (ret == 0)
						{
							ovf = coils[0];
						}
					}
					io.UpdateDescr(ref io, p.cmdName, ovf.ToString("X2") + "h");
					if (!io.hasFinishFirstUpdate)
					{
						CmdDebug tmp = new CmdDebug("SET");
						tmp.needUpdateSetCmd = true;
						SetStopCntOnOvflow_CF(io, ref tmp, ovf);
						tmp.needUpdateSetCmd = false;
					}
					break;

				default:
					ret = (short)ERR_CODE.RET_INVAL_ERR;
					break;
			}

			return ret;
		}

		///	To set the low pass filter(8 ch)
		public static short SetLowPassFilter_CF(CIO io, ref CmdDebug p, short chIndex, int filter)
		{
			// Sets one channel's low-pass filter time as five decimal digits on ASCII, or as one
			// register on Modbus.
			short recLen = 0;
			short resTime = 0;
			short ret = 0;

			p.cmdType = (short)CMD_TYPE.TYPE_SET;
			p.cmdName = "CH" + chIndex.ToString() + "_LOW_PASS_FILTER";

			switch (io.useProtocol)
			{
				case -1:
				case 0:
					string send = string.Empty;
					string recv = string.Empty;

					if (io.module.moduleType == Module.PARALLEL_TYPE)
					{
						// The filter time is sent as five decimal digits per channel.
						send = string.Format("${0:X2}0{1:X1}{2:D5}", io.netAddress, chIndex, filter);
					}
					else
					{
						// For example, address 0x01, channel 3 and filter 200 give "$010300200",
						// and with slot 2 the form is "$01S2C3000200".
						send = string.Format("${0:X2}S{1:X1}C{2:X1}0{3:D5}", io.netAddress, io.slotLocate, chIndex, filter);
					}
					p.cmd = send;

					if (io.hasOfflineCmdList && !io.module.remote8K)
					{
						int index = -1;
						string val = send.Substring(3);
						string name = string.Empty;
						// The offline key is CHn_LOWPASS_FILTERTIME, not cmdName.
						name = string.Format("CH{0}_LOWPASS_FILTERTIME", chIndex);
						io.SetCmd(ref index, string.Format("{0:X2}", Convert.ToByte(send[0])), name, val, ref recv);
						if (index < 0)
							ret = (short)ERR_CODE.RET_PARA_ERR;
						else
							ret = (short)ERR_CODE.RET_SUCCESS;
					}
                    if (!io.isOffline)
                    {
                        ret = io.doDCONCmd(p, ref recLen, p.cmd, ref recv, ref resTime);
                    }

					if (ret == 0)
					{
                        p.responseTime = resTime;
						p.rec = recv;


						if (recv[0] != '!')
						{
							ret = 12;
						}
					}
					break;

				case 1:
				case 2:
				case 3:
					// Test for modbus_map
					ushort func = 0;
					ushort regAddr = 0;
					string regName = string.Empty;

					if (!ModbusTable.GetModbus(io, p, ref func, ref regAddr))
					{
						Document.TLog(io.module.ID, p.cmdName + " not supported");
						func = 6;
						regAddr = 161;
						// The default register is shared: channels 0 and 1 use 161, channels 2 and
						// 3 use 162, and channels 4 to 7 use 163. So paired channels overwrite
						// each other's setting.
						switch (chIndex)
						{
							case 0:
							case 1:
								regAddr = 161;
								break;
							case 2:
							case 3:
								regAddr = 162;
								break;
							case 4:
							case 5:
							case 6:
							case 7:
								regAddr = 163;
								break;
						}
						// For example, channel 2 and filter 200 write "01 06 00 A2 00 C8".
						p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} {4:X2} {5:X2}", io.netAddress, func, regAddr / 256, regAddr % 256, (byte)(filter / 256) & 255, (byte)(filter % 256) & 255);
						byte[] request = Protocol.ModbusStrToByte(p.cmd);
						byte[] response = new byte[1024];

						ret = io.doModbusCmd(p, (short)request.Length, request, ref recLen, response, ref resTime);

						if (ret == 0)
						{
                            p.responseTime = resTime;
							p.rec = Protocol.ModbusByteToStr(response, recLen);
							ret = 0;
						}
						else
						{
                            p.responseTime = resTime;
							p.rec = Protocol.ModbusByteToStr(response, recLen);
						}
					}
					else
					{
						// The table path casts filter to short for modWriteInt.
						ret = ModFun.modWriteInt(io, ref p, regAddr, (short)filter);
					}
					break;

				default:
					ret = (short)ERR_CODE.RET_INVAL_ERR;
					break;
			}

			return ret;
		}

		///	To get the low pass filter
		public static short GetLowPassFilter_CF(CIO io, ref CmdDebug p, short chIndex, ref int filter)
		{
			// Reads one channel's filter time into filter, with the usual offline-list and replay
			// steps.
			short recLen = 0;
			short resTime = 0;
			short ret = 0;
			int index = -1;
			string val = string.Empty;
			string cmd = string.Empty;
			string mycmd = string.Empty;

			p.cmdType = (short)CMD_TYPE.TYPE_GET;
			// cmdName uses Var.CHStr, while the offline key is CHn_LOWPASS_FILTERTIME, so cmd is
			// replaced before the stored list is used.
			p.cmdName = Var.CHStr(chIndex) + "LOW_PASS_FILTER";

			cmd = Var.CHStr(chIndex) + "LOW_PASS_FILTER";

			switch (io.useProtocol)
			{
				case -1:
				case 0:
					string send = string.Empty;
					string recv = string.Empty;

					if (io.module.moduleType == Module.PARALLEL_TYPE)
					{
						send = string.Format("${0:X2}0{1:X1}", io.netAddress, chIndex);
					}
					else
					{
						send = string.Format("${0:X2}S{1:X1}C{2:X1}0", io.netAddress, io.slotLocate, chIndex);
					}
					p.cmd = send;

					if (io.hasOfflineCmdList && !io.module.remote8K)
					{
						index = -1;
						cmd = string.Empty;
						cmd = string.Format("CH{0}_LOWPASS_FILTERTIME", chIndex);
						mycmd = io.GetCmd(cmd, ref index);
						if ((mycmd == string.Empty) || (index < 0))
							ret = (short)ERR_CODE.RET_PARA_ERR;
						else
						{
							string chAddr = Convert.ToChar(Convert.ToByte(mycmd.Substring(mycmd.Length - 3, 2), 16)).ToString();
							// The five digits at index 4, after the channel digit, are the filter
							// time.
							string sCh = mycmd.Substring(4, 5);
							recv = string.Format("{0}{1:X2}{2}", chAddr, io.netAddress, sCh);
							ret = (short)ERR_CODE.RET_SUCCESS;
						}
					}

                    if (!io.isOffline)
                    {
                        ret = io.doDCONCmd(p, ref recLen, p.cmd, ref recv, ref resTime);
                    }

					if (ret == 0)
					{
                        p.responseTime = resTime;
						p.rec = recv;

						if (recv[0] != '!')
						{
							ret = 12;
						}
						else
						{
							// The five decimal digits are parsed as UInt16, so values above 65535
							// throw.
							filter = Convert.ToUInt16(recv.Substring(3, 5));
							// The rebuilt "240" plus the channel digit and the reply keeps the
							// digits at index 4.
							if (io.hasOfflineCmdList && !io.module.remote8K)
							{
								index = -1;
                                cmd = string.Empty;
								cmd = string.Format("CH{0}_LOWPASS_FILTERTIME", chIndex);
								mycmd = io.GetCmd(cmd, ref index);
								val = recv.Substring(3);
								mycmd = "240" + chIndex.ToString() + val + "21F";
								string st = io.UpdateCmd(ref index, cmd, mycmd);

								io.UpdateDescr(ref io, cmd, filter.ToString());
							}
							ret = (short)ERR_CODE.RET_SUCCESS;
						}
					}
					break;

				case 1:
				case 2:
				case 3:
					// Test for modbus_map
					ushort func = 0;
					ushort regAddr = 0;
					string regName = string.Empty;

					if (!ModbusTable.GetModbus(io, p, ref func, ref regAddr))
					{
						Document.TLog(io.module.ID, p.cmdName + " not supported");
						func = 3;
						regAddr = 161;
						switch (chIndex)
						{
							case 0:
							case 1:
								regAddr = 161;
								break;
							case 2:
							case 3:
								regAddr = 162;
								break;
							case 4:
							case 5:
							case 6:
							case 7:
								regAddr = 163;
								break;
						}
						ushort TotalChannel = 1;
						p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} {4:X2} {5:X2}", io.netAddress, func, regAddr / 256, regAddr % 256, (byte)(TotalChannel/256) & 255, (byte)(TotalChannel % 256) & 255);
						byte[] request = Protocol.ModbusStrToByte(p.cmd);
						byte[] response = new byte[1024];
						ret = io.doModbusCmd(p, (short)request.Length, request, ref recLen, response, ref resTime);
						if (ret == 0)
						{
							// The register is read big-endian and cast to short before it is
							// widened to int.
							filter = (short)(response[3] * 256 + response[4]);
                            p.responseTime = resTime;
							p.rec = Protocol.ModbusByteToStr(response, recLen);
							ret = 0;
						}
						else
						{
                            p.responseTime = resTime;
							p.rec = Protocol.ModbusByteToStr(response, recLen);
						}
					}
					else
					{
						ushort val2 = 0;
						ret = ModFun.modReadInt(io, ref p, func, regAddr, ref val2);

						if (ret == 0)
						{
							filter = (short)val2;
						}
					}
					io.UpdateDescr(ref io, p.cmdName, filter.ToString());
					if (!io.hasFinishFirstUpdate)
					{
						CmdDebug tmp = new CmdDebug("SET");
						tmp.needUpdateSetCmd = true;
						SetLowPassFilter_CF(io, ref tmp, chIndex, filter);
						tmp.needUpdateSetCmd = false;
					}
					break;

				default:
					ret = (short)ERR_CODE.RET_INVAL_ERR;
					break;
			}

			return ret;
		}

		// RECOVER DEFAULT

		public static short RecoverDefault_CF(CIO io, ref CmdDebug p)
		{
			// Sends "$..S{slot}XR" to slot modules. Parallel modules and Modbus get RET_INVAL_ERR.
			// This method sets neither cmdName nor cmdType.
			short recLen = 0;
			short resTime = 0;
			short ret = 0;

			switch (io.useProtocol)
			{
				case -1:
				case 0:
					string send = string.Empty;
					string recv = string.Empty;

					if (io.module.moduleType == Module.PARALLEL_TYPE)
					{
						return (short)ERR_CODE.RET_INVAL_ERR;
					}
					else
					{
						send = string.Format("${0:X2}S{1:X1}XR", io.netAddress, io.slotLocate);
					}
					p.cmd = send;
					ret = io.doDCONCmd(p, ref recLen, send, ref recv, ref resTime);

					if (ret == 0)
					{
                        p.responseTime = resTime;
						p.rec = recv;

						if (recv[0] != '!')
						{
							ret = 12;
						}
					}
					break;

				case 1:
				case 2:
				case 3:
					ret = (short)ERR_CODE.RET_INVAL_ERR;
					break;
			}

			return ret;
		}

		// SET ENCODER MODE

		public static short SetEncoderMode_CF(CIO io, ref CmdDebug p, short chIndex, byte mode)
		{
			// Sets one channel's encoder mode with '$..D' on parallel modules. It stores the
			// command under CHn_ENCODER_MODE, which GetEncoderMode_CF reads.
			short recLen = 0;
			short resTime = 0;
			short ret = 0;

			p.cmdType = (short)CMD_TYPE.TYPE_SET;
			p.cmdName = Var.CHStr(chIndex) + "ENCODER_MODE";

			switch (io.useProtocol)
			{
				case -1:
				case 0:
					string send = string.Empty;
					string recv = string.Empty;

					if (io.module.moduleType == Module.PARALLEL_TYPE)
					{
						// For example, address 0x01, channel 1 and mode 2 give "$01D12".
						send = string.Format("${0:X2}D{1:X1}{2:X1}", io.netAddress, chIndex, mode);
					}
					else
					{
						return (short)ERR_CODE.RET_INVAL_ERR;
					}
					p.cmd = send;
					if (io.hasOfflineCmdList && !io.module.remote8K)
					{
						int index = -1;
						string val = send.Substring(3);
						string cmd1 = string.Format("{0:X2}", Convert.ToByte(send[0]));
						string cmd2 = "CH" + chIndex.ToString() + "_ENCODER_MODE";
						io.SetCmd(ref index, cmd1, cmd2, val, ref recv);
						if (index < 0)
							ret = (short)ERR_CODE.RET_PARA_ERR;
						else
							ret = (short)ERR_CODE.RET_SUCCESS;
					}
                    if (!io.isOffline)
                    {
                        ret = io.doDCONCmd(p, ref recLen, send, ref recv, ref resTime);
                    }

					if (ret == 0)
					{
                        p.responseTime = resTime;
						p.rec = recv;

						if (recv[0] != '!')
						{
							ret = 12;
						}
					}
					break;

				case 1:
				case 2:
				case 3:
					ret = (short)ERR_CODE.RET_INVAL_ERR;
					break;
			}

			return ret;
		}

		// SET SYNC

		public static short SetSync(CIO io, ref CmdDebug p)
		{
			// Sends the "#**" command to parallel modules. The reply is not checked and p.rec is
			// not set.
			short recLen = 0;
			short resTime = 0;
			short ret = 0;

			p.cmdType = (short)CMD_TYPE.TYPE_SYNC;
			switch (io.useProtocol)
			{
				case -1:
				case 0:
					string send = string.Empty;
					string recv = string.Empty;

					if (io.module.moduleType == Module.PARALLEL_TYPE)
					{
						send = "#**";
					}
					else
					{
						return (short)ERR_CODE.RET_INVAL_ERR;
					}
					p.cmd = send;
                    // The delay set here is left on io for all later commands.
                    io.delayTime = 20;
					ret = io.doDCONCmd(p, ref recLen, send, ref recv, ref resTime);
					break;

				case 1:
				case 2:
				case 3:
					ret = (short)ERR_CODE.RET_INVAL_ERR;
					break;
			}

			return ret;
		}

		// GET WRITE COUNT

		public static short GetWriteCnt(CIO io, ref CmdDebug p, ref ushort cnt)
		{
			// Reads a slot module's write count into cnt as five decimal digits. Parallel modules
			// and Modbus get RET_INVAL_ERR.
			short recLen = 0;
			short resTime = 0;
			short ret = 0;

			p.cmdType = (short)CMD_TYPE.TYPE_GET;

			switch (io.useProtocol)
			{
				case -1:
				case 0:
					string send = string.Empty;
					string recv = string.Empty;

					if (io.module.moduleType == Module.PARALLEL_TYPE)
					{
						return (short)ERR_CODE.RET_INVAL_ERR;
					}
					else
					{
						send = string.Format("${0:X2}S{1:X1}W", io.netAddress, io.slotLocate);
					}
					p.cmd = send;
					ret = io.doDCONCmd(p, ref recLen, send, ref recv, ref resTime);

					if (ret == 0)
					{
                        p.responseTime = resTime;
						p.rec = recv;

						if (recv[0] != '!')
						{
							ret = 12;
						}
						else
						{
							// For example, "!0100012" gives 12.
							cnt = Convert.ToUInt16(recv.Substring(3, 5));
						}
					}
					break;

				case 1:
				case 2:
				case 3:
					ret = (short)ERR_CODE.RET_INVAL_ERR;
					break;
			}

			return ret;
		}

		// GET 93 Z ENCODER INDEX

		public static short Get93ZIndex(CIO io, ref CmdDebug p, short chIndex, ref short status)
		{
			// Reads one channel's Z index status digit on slot modules.
			short recLen = 0;
			short resTime = 0;
			short ret = 0;

			p.cmdType = (short)CMD_TYPE.TYPE_NON_CMD;

			switch (io.useProtocol)
			{
				case -1:
				case 0:
					string send = string.Empty;
					string recv = string.Empty;

					if (io.module.moduleType == Module.PARALLEL_TYPE)
					{
						return (short)ERR_CODE.RET_INVAL_ERR;
					}
					else
					{
						send = string.Format("${0:X2}S{1:X1}C{2:X1}Z", io.netAddress, io.slotLocate, chIndex);
					}
					p.cmd = send;
					ret = io.doDCONCmd(p, ref recLen, send, ref recv, ref resTime);

					if (ret == 0)
					{
                        p.responseTime = resTime;
						p.rec = recv;

						if (recv[0] != '!')
						{
							ret = 12;
						}
						else
						{
							// For example, "!011" gives status 1.
							status = Convert.ToInt16(recv.Substring(3, 1));
						}
					}
					break;

				case 1:
				case 2:
				case 3:
					ret = (short)ERR_CODE.RET_INVAL_ERR;
					break;
			}

			return ret;
		}

		// GET ENCODER MODE

		public static short GetEncoderMode_CF(CIO io, ref CmdDebug p, short chIndex, byte[] mode, byte[] status)
		{
			// Reads one channel's encoder mode and status digits and expands each into 4 bits in
			// the caller's arrays. With an offline list, it also updates the piPattern type fields
			// of channels 0 to 2.
			short recLen = 0;
			short resTime = 0;
			short ret = 0;
			int index;
			string[] encoderMode = { "Stop", "CW/CCW", "Pulse/Dir", "A/B Phase" };
			string desc = string.Empty;
			string name = string.Empty;
			string cmd = string.Empty;
			string val = string.Empty;

			p.cmdType = (short)CMD_TYPE.TYPE_NON_CMD;
			p.cmdName = "ENCODER_MODE";
			switch (io.useProtocol)
			{
				case -1:
				case 0:
					string send = string.Empty;
					string recv = string.Empty;

					if (io.module.moduleType == Module.PARALLEL_TYPE)
					{
						// Parallel modules only. The channel index fills the S position of the
						// command, and other module types send an empty string.
						send = string.Format("${0:X2}S{1:X1}", io.netAddress, chIndex);
					}
					p.cmd = send;
					if (io.hasOfflineCmdList && !io.module.remote8K)
					{
						index = -1;
						name = "CH" + chIndex.ToString() + "_ENCODER_MODE";
						// Channels 3 and up have no stored entry, so a fixed reply is used that
						// decodes to mode 0, status 0.
						if (chIndex < 3)
						{
							cmd = io.GetCmd(name, ref index);
							if ((cmd == string.Empty) || (index < 0))
								ret = (short)ERR_CODE.RET_PARA_ERR;
							else
							{
								string chAddr = Convert.ToChar(Convert.ToByte(cmd.Substring(cmd.Length - 3, 2), 16)).ToString();
								string sCh = cmd.Substring(4, 1);
								// The rebuilt reply appends a fixed "0" as the status digit,
								// because only the mode is stored.
								recv = string.Format("{0}{1:X2}{2}0", chAddr, io.netAddress, sCh);
								ret = (short)ERR_CODE.RET_SUCCESS;
							}
						}
						else
						{
							recv = "!0100";
							ret = (short)ERR_CODE.RET_SUCCESS;
						}
					}
                    if (!io.isOffline)
                    {
                        // Online, the device reply replaces any stored or fixed reply.
                        ret = io.doDCONCmd(p, ref recLen, send, ref recv, ref resTime);
                    }

					if (ret == 0)
					{
                        p.responseTime = resTime;
						p.rec = recv;

						if (recv[0] != '!')
						{
							ret = 12;
						}
						else
						{
							// The mode and status hex digits are each expanded into 4 bits in the
							// caller's arrays, which must hold at least 4 bytes.
							uint tempMode = Convert.ToUInt32(recv.Substring(3, 1), 16);
							Protocol.toBinary(tempMode, 4, mode);
							uint tempStatus = Convert.ToUInt32(recv.Substring(4, 1), 16);
							Protocol.toBinary(tempStatus, 4, status);
							if (chIndex < 3)
							{
								if (io.hasOfflineCmdList && !io.module.remote8K)
								{
									index = -1;
									name = "CH" + chIndex.ToString() + "_ENCODER_MODE";
									cmd = io.GetCmd(name, ref index);
									val = recv.Substring(3, 1);
									// The rebuilt "24D" plus the channel digit and mode keeps the
									// mode at index 4.
									cmd = "24D" + chIndex.ToString() + val + "21F";
									string st = io.UpdateCmd(ref index, name, cmd);
									desc = "Mode " + tempMode.ToString("X") + "h" + ",Status " + tempStatus.ToString("X") + "h";
									io.UpdateDescr(ref io, name, desc);
									io.module.piPattern[chIndex].UseHexFormat = true;
									io.module.piPattern[chIndex].TypeCode = (short)tempMode;
									// encoderMode covers only 0 to 3. A mode digit above 3 throws
									// here.
									io.module.piPattern[chIndex].TypeDesc = encoderMode[tempMode];
								}
							}
							ret = (short)ERR_CODE.RET_SUCCESS;
						}
					}
					break;

				case 1:
				case 2:
				case 3:
					
					ret = (short)ERR_CODE.RET_INVAL_ERR;
					break;
			}

			return ret;
		}

		// READ DI AND XOR LPF VALUE

		public static short ReadDI_XOR_LPF(CIO io, ref CmdDebug p, ref uint diXOR, ref uint diLPF, byte[] diXORBit, byte[] diLPFBit)
		{
			// Reads the input inversion mask and the low-pass filter mask into diXOR and diLPF,
			// and expands each into cfCh entries of the bit arrays.
			short recLen = 0;
			short resTime = 0;
			short ret = 0;

			p.cmdType = (short)CMD_TYPE.TYPE_NON_CMD;
			p.cmdName = "DI_XOR_LOW_PASS_FILTER";

			if (io.useProtocol < 1) //Normal
			{
				string send = string.Empty;
				string recv = string.Empty;

				if (io.module.moduleType == Module.PARALLEL_TYPE)
				{
					// Only parallel modules get a command here, and for other modules send stays
					// empty.
					send = string.Format("@{0:X2}DI", io.netAddress);
				}
				p.cmd = send;

                if (io.isOffline)
                {
                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        ret = 0;
                        // Offline with a stored list, a zero DI reply is simulated. Offline
                        // without one, ret stays 0 and recv is empty, so nothing is parsed and the
                        // bit arrays come from the caller's current values.
                        recv = "!010000";
                    }
                }
                else
                {
                    ret = io.doDCONCmd(p, ref recLen, send, ref recv, ref resTime);
                }

				if (ret == 0)
				{
                    p.responseTime = resTime;
					p.rec = recv;

					if (io.module.moduleType == Module.PARALLEL_TYPE && recv.Length > 0)
					{
						if (recv[0] == '!')
						{
							// Two hex digits for the XOR mask and then two for the low-pass mask,
							// following '!' and the address.
							diXOR = Convert.ToUInt32(recv.Substring(3, 2), 16);
							// For example, "!010F03" gives diXOR 0x0F and diLPF 0x03.
							diLPF = Convert.ToUInt32(recv.Substring(5, 2), 16);
							ret = 0;
						}
						else
							return 12;
					}

					// The bit arrays are refreshed whenever ret is 0, using the values already in
					// diXOR and diLPF when nothing was parsed.
					Protocol.toBinary(diXOR, io.module.cfCh, diXORBit);
					Protocol.toBinary(diLPF, io.module.cfCh, diLPFBit);
				}
				return ret;
			}
			else //modbus
			{
				p.cmdName = "CF_DI_XOR";
				p.cmdType = (short)CMD_TYPE.TYPE_NON_CMD;
				// Test for modbus_map

				ushort func = 1;
				// Coils 32 (XOR) and 40 (filter) are the defaults, and the table lookup can
				// replace them.
				ushort regAddr = 32;
				short TotalChannel = 1;

				string regName = string.Empty;

				if (!ModbusTable.GetModbus(io, p, ref func, ref regAddr))
				{
					Document.TLog(io.module.ID, p.cmdName + " not supported");
					func = 1;
					regAddr = 32;
					// For example, address 0x01 gives "01 01 00 20 00 01".
					p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} {4:X2} {5:X2}", io.netAddress, func, regAddr / 256, regAddr % 256, (byte)(TotalChannel / 256)&255, (byte)(TotalChannel % 256) &255);
					byte[] request = Protocol.ModbusStrToByte(p.cmd);
					byte[] response = new byte[1024];
					ret = io.doModbusCmd(p, (short)request.Length, request, ref recLen, response, ref resTime);

					if (ret == 0)
					{
						diXOR = response[3];
                        p.responseTime = resTime;
						p.rec = Protocol.ModbusByteToStr(response, recLen);
						ret = 0;
					}
					else
					{
                        p.responseTime = resTime;
						p.rec = Protocol.ModbusByteToStr(response, recLen);
					}
				}
				else
				{
					byte[] coils = new byte[1];

					// The table path reads cfCh coils into one byte.
					ret = ModFun.modReadCoils(io, ref p, func, regAddr, io.module.cfCh, 1, coils);

					if (ret == 0)
					{
						diXOR = coils[0];
						ret = 0;
					}
				}

				func = 1;
				regAddr = 40;
				TotalChannel = 1;
				p.cmdName = "CF_DI_LOW_PASS_FILTER";
				p.cmdType = (short)CMD_TYPE.TYPE_NON_CMD;

				// Test for modbus_map
				if (!ModbusTable.GetModbus(io, p, ref func, ref regAddr))
				{
					Document.TLog(io.module.ID, p.cmdName + " not supported");
					func = 1;
					regAddr = 40;
					p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} {4:X2} {5:X2}", io.netAddress, func, regAddr / 256, regAddr % 256, (byte)(TotalChannel/256)&255, (byte)(TotalChannel % 256) &255);
					byte[] request = Protocol.ModbusStrToByte(p.cmd);
					byte[] response = new byte[1024];
					ret = io.doModbusCmd(p, (short)request.Length, request, ref recLen, response, ref resTime);

					if (ret == 0)
					{
						diLPF = response[3];
                        p.responseTime = resTime;
						p.rec = Protocol.ModbusByteToStr(response, recLen);
						ret = 0;
					}
					else
					{
                        p.responseTime = resTime;
						p.rec = Protocol.ModbusByteToStr(response, recLen);
					}
				}
				else
				{
					byte[] coils = new byte[1];

					ret = ModFun.modReadCoils(io, ref p, func, regAddr, io.module.cfCh, 1, coils);

					if (ret == 0)
					{
						diLPF = coils[0];
						ret = 0;
					}
				}
				Protocol.toBinary(diXOR, io.module.cfCh, diXORBit);
				Protocol.toBinary(diLPF, io.module.cfCh, diLPFBit);
				// The Modbus branch returns the result of the low-pass read.
				// The output values and bit arrays are still filled.
				return ret;
			}
		}

		// ENABLE BATTERY BACKUP FUCNTION

		public static short EnableBatteryBackup_CF(CIO io, ref CmdDebug p, short status)
		{
			// Sets battery backup status with "@..BB" and two hex digits on parallel modules, or
			// as coils from 0x300 on Modbus.
			short recLen = 0;
			short resTime = 0;
			short ret = 0;

			p.cmdType = (short)CMD_TYPE.TYPE_SET;
			p.cmdName = "BATTERY_BACKUP_STATUS";

			switch (io.useProtocol)
			{
				case -1:
				case 0:
					string send = string.Empty;
					string recv = string.Empty;

					if (io.module.moduleType == Module.PARALLEL_TYPE)
					{
						send = string.Format("@{0:X2}BB{1:X2}", io.netAddress, status);
					}
					p.cmd = send;

					if (io.hasOfflineCmdList && !io.module.remote8K)
					{
						int index = -1;
						string val = send.Substring(3);
						string gm = "BATTERY_BACKUP_STATUS";
						io.SetCmd(ref index, string.Format("{0:X2}", Convert.ToByte(send[0])), gm, val, ref recv);
						if (index < 0)
							ret = (short)ERR_CODE.RET_PARA_ERR;
						else
							ret = (short)ERR_CODE.RET_SUCCESS;
					}
                    if (!io.isOffline)
                    {
                        ret = io.doDCONCmd(p, ref recLen, p.cmd, ref recv, ref resTime);
                    }

					if (ret == 0)
					{
                        p.responseTime = resTime;
						p.rec = recv;

						if (recv[0] != '!')
						{
							ret = 12;
						}
					}
					break;

				case 1:
				case 2:
				case 3:
					ushort func = 0x0F;
					// After a failed lookup, the defaults 0x0F and 0x300 are set again, and both
					// outcomes write through modWriteCoils.
					ushort regAddr = 0x300;

					if (!ModbusTable.GetModbus(io, p, ref func, ref regAddr))
					{
						Document.TLog(io.module.ID, p.cmdName + " not supported");
						func = 0x0F;
						regAddr = 0x300;
					}

					byte[] coils;

					short TotalChannel = io.module.cfCh;
					coils = new byte[1];
					// Only the low byte of status is sent.
					coils[0] = (byte)status;

					// The coil count is aoCh when the module has analog outputs, otherwise cfCh.
					// The status byte carries the bits.
					if (io.module.aoCh > 0)
						ret = ModFun.modWriteCoils(io, ref p, regAddr, io.module.aoCh, 1, coils);
					else
						ret = ModFun.modWriteCoils(io, ref p, regAddr, io.module.cfCh, 1, coils);

					if (ret == 0)
					{
						ret = 0;
					}
					break;

				default:
					ret = (short)ERR_CODE.RET_INVAL_ERR;
					break;
			}

			return ret;
		}

		///	To get the battery backup
		public static short GetBatteryBackup_CF(CIO io, ref CmdDebug p, ref int status)
		{
			// Reads battery backup status into status, with the usual offline-list and replay
			// steps.
			short recLen = 0;
			short resTime = 0;
			short ret = 0;
			int index = -1;
			string val = string.Empty;
			string cmd = string.Empty;
			string mycmd = string.Empty;

			p.cmdType = (short)CMD_TYPE.TYPE_GET;
			p.cmdName = "BATTERY_BACKUP_STATUS";

			switch (io.useProtocol)
			{
				case -1:
				case 0:
					string send = string.Empty;
					string recv = string.Empty;

					if (io.module.moduleType == Module.PARALLEL_TYPE)
					{
						send = string.Format("@{0:X2}BB", io.netAddress);
					}
					p.cmd = send;
					if (io.hasOfflineCmdList && !io.module.remote8K)
					{
						index = -1;
						cmd = string.Empty;
						cmd = "BATTERY_BACKUP_STATUS";
						mycmd = io.GetCmd(cmd, ref index);
						if ((mycmd == string.Empty) || (index < 0))
							ret = (short)ERR_CODE.RET_PARA_ERR;
						else
						{
							string chAddr = Convert.ToChar(Convert.ToByte(mycmd.Substring(mycmd.Length - 3, 2), 16)).ToString();
							string sCh = mycmd.Substring(4, 2);
							recv = string.Format("{0}{1:X2}{2}", chAddr, io.netAddress, sCh);
							ret = (short)ERR_CODE.RET_SUCCESS;
						}
					}
                    if (!io.isOffline)
                    {
                        ret = io.doDCONCmd(p, ref recLen, p.cmd, ref recv, ref resTime);
                    }

					if (ret == 0)
					{
                        p.responseTime = resTime;
						p.rec = recv;

						if (recv[0] != '!')
						{
							ret = 12;
						}
						else
						{
							// For example, "!01" plus "01" gives 1.
							status = Convert.ToInt16(recv.Substring(3, 2), 16);
							if (io.hasOfflineCmdList && !io.module.remote8K)
							{
								index = -1;
                                cmd = string.Empty;
								cmd = "BATTERY_BACKUP_STATUS";
								mycmd = io.GetCmd(cmd, ref index);
								val = recv.Substring(3);
								mycmd = "40BB" + val + "21F";
								string st = io.UpdateCmd(ref index, cmd, mycmd);
								val = status.ToString("X2") + "h";
								io.UpdateDescr(ref io, cmd, val);
							}
							ret = (short)ERR_CODE.RET_SUCCESS;
						}
					}
					break;

				case 1:
				case 2:
				case 3:
					ushort func = 0x01;
					ushort regAddr = 0x300;
					string regName = string.Empty;

					if (!ModbusTable.GetModbus(io, p, ref func, ref regAddr))
					{
						Document.TLog(io.module.ID, p.cmdName + " not supported");
						func = 0x01;
						regAddr = 0x300;
					}

					byte[] coils;
					coils = new byte[1];

					// The coil count is aoCh when the module has analog outputs, and cfCh
					// otherwise.
					if (io.module.aoCh > 0)
						ret = ModFun.modReadCoils(io, ref p, func, regAddr, io.module.aoCh, 1, coils);
					else
						ret = ModFun.modReadCoils(io, ref p, func, regAddr, io.module.cfCh, 1, coils);

					if (ret == 0)
					{
						status = coils[0];
						ret = 0;
					}

					// The description shows status as two hex digits with an "h" suffix.
					val = status.ToString("X2") + "h";
					io.UpdateDescr(ref io, p.cmdName, val);
					if (!io.hasFinishFirstUpdate)
					{
						CmdDebug tmp = new CmdDebug("SET");
						tmp.needUpdateSetCmd = true;
						EnableBatteryBackup_CF(io, ref tmp, (short)status);
						tmp.needUpdateSetCmd = false;
					}
					break;

				default:
					ret = (short)ERR_CODE.RET_INVAL_ERR;
					break;
			}

			return ret;
		}

		/// <summary>
		/// Reads one channel's synchronised encoder value into EncoderVal with '$..Z' on parallel
		/// modules. It expects '&gt;' followed by 8 hex digits.
		/// </summary>
		public static short GetSync_Encode(CIO io, ref CmdDebug p, short chIndex, ref int EncoderVal)
		{
			short recLen = 0;
			short resTime = 0;
			short ret = 0;

			p.cmdType = (short)CMD_TYPE.TYPE_NON_CMD;

			switch (io.useProtocol)
			{
				case -1:
				case 0:
					string send = string.Empty;
					string recv = string.Empty;

					if (io.module.moduleType == Module.PARALLEL_TYPE)
					{
						send = string.Format("${0:X2}Z{1:X1}", io.netAddress, chIndex);
					}
					p.cmd = send;
					// IDs starting with "87" skip the request, so ret stays 0 and EncoderVal is
					// unchanged. The ID must be at least two characters long or Substring throws.
					if (io.module.ID.Substring(0, 2) == "87")
					{
						break;
					}
					else
					{
						ret = io.doDCONCmd(p, ref recLen, p.cmd, ref recv, ref resTime);

						if (ret == 0)
						{
                            p.responseTime = resTime;
							p.rec = recv;

							if (recv[0] != '>')
							{
								ret = 12;
							}
							else
							{
								// For example, ">0000FF00" gives 65280.
								EncoderVal = Convert.ToInt32(recv.Substring(1, 8), 16);
							}
						}
					}
					break;

				case 1:
				case 2:
				case 3:
					ret = (short)ERR_CODE.RET_INVAL_ERR;
					break;
			}

			return ret;
		}

		/// <summary>
		/// Sends "#**" to parallel modules after setting io's delay, retry and timeout values.
		/// </summary>
		public static short SetSyncData(CIO io, ref CmdDebug p)
		{
			short recLen = 0;
			short resTime = 0;
			short ret = 0;

			p.cmdType = (short)CMD_TYPE.TYPE_SYNC;
			switch (io.useProtocol)
			{
				case -1:
				case 0:
					string send = string.Empty;
					string recv = string.Empty;

					if (io.module.moduleType == Module.PARALLEL_TYPE)
					{
						send = "#**";
					}
					// These timing settings stay on io after the call returns and affect later
					// commands.
					io.delayTime = 20;
					io.retry = 1;
					io.useTimeout = 50;
					p.cmd = send;
					// Modules whose ID starts with "87" get only the timing values, and nothing is
					// sent.
					if (io.module.ID.Substring(0, 2) == "87")
					{
					}
					else
					{
						ret = io.doDCONCmd(p, ref recLen, p.cmd, ref recv, ref resTime);
					}
                    // This always reports success, so a failed synchronisation send is never
                    // reported to the caller.
                    ret = 0;
					break;

				case 1:
				case 2:
				case 3:
					ret = (short)ERR_CODE.RET_INVAL_ERR;
					break;
			}

			return ret;
		}
	}
}
