/*
 * Reads and writes the linear map settings of a module channel: a source low/high pair and a
 * target low/high pair. They go either as ASCII commands starting with '$' or '@', or as four
 * Modbus registers. The set path checks and formats the values, then sends the source pair and the
 * target pair as two commands 100 ms apart. When the module has an offline command list, it also
 * stores them there. The get path sends two matching queries, or rebuilds the replies from that
 * list when offline, parses fixed-width fields and refreshes the list. In both halves a failure in
 * the second step is returned before the first step's result, and before the first update finishes
 * the get path passes what it read back to the set path.
 */
using System;
using System.Threading;
namespace LANNOTRA
{
    public static partial class AIProtocol
    {
		/// <summary>
		/// Returns 4 for a reversed source pair or an unknown range code, 19 or 20 for a target
		/// value out of range, and 13 for an unknown protocol; otherwise it returns the transport's
		/// status. All checks run before anything is sent, so these codes also apply to the Modbus
		/// path, even though that path does not use the formatted text. The range code only decides
		/// how many decimals the source values get.
		/// </summary>
		public static short SetLinearMapConfig(CIO io, ref CmdDebug p, short wRangeCode, short chIndex, float fSourceLow, float fSourceHigh, float fTargetLow, float fTargetHigh)
		{
			short readCount = 0;
			short responseTime = 0;
			short returnCode = 0;
			p.cmdType = CmdDebug.CT_SET;
			// Set before any check, so p names the command even when an early error code is
			// returned; GetLinearMapConfig builds the same name.
			p.cmdName = Var.CHStr(chIndex) + "LINEAR_MAP_CONFIG";
			// Equal low and high values pass; only a reversed pair is rejected, with 4.
			if (fSourceLow > fSourceHigh)
			{
				return 4;
			}
			string left;
            short decimals;
			// Range codes 0 to 22 each choose one to four decimals for the source text; any other
			// code returns 4. For example, code 4 gives 4 decimals and code 17 gives 1.
			switch (wRangeCode)
			{
			case 0:
				decimals = 3;
				break;
			case 1:
				decimals = 3;
				break;
			case 2:
				decimals = 2;
				break;
			case 3:
				decimals = 2;
				break;
			case 4:
				decimals = 4;
				break;
			case 5:
				decimals = 4;
				break;
			case 6:
				decimals = 3;
				break;
			case 7:
				decimals = 2;
				break;
			case 8:
				decimals = 3;
				break;
			case 9:
				decimals = 4;
				break;
			case 10:
				decimals = 4;
				break;
			case 11:
				decimals = 2;
				break;
			case 12:
				decimals = 2;
				break;
			case 13:
				decimals = 3;
				break;
			case 14:
				decimals = 3;
				break;
			case 15:
				decimals = 1;
				break;
			case 16:
				decimals = 2;
				break;
			case 17:
				decimals = 1;
				break;
			case 18:
				decimals = 1;
				break;
			case 19:
				decimals = 1;
				break;
			case 20:
				decimals = 1;
				break;
			case 21:
				decimals = 1;
				break;
			case 22:
				decimals = 1;
				break;
			default:
				return 4;
			}
			string sourceLowText = string.Empty;
			string sourceHighText = string.Empty;
			// In every case the two Float2Str arguments add up to five, the second being the
			// decimal count. A '+' is prefixed only to values of zero or more. The low text
			// followed by the high text becomes left, the data of the source command.
			switch (decimals)
			{
			case 1:
				if (fSourceLow >= 0f)
				{
					sourceLowText = string.Format("+{0}", Utility.Float2Str(fSourceLow, 4, 1));
				}
				else
				{
					sourceLowText = string.Format("{0}", Utility.Float2Str(fSourceLow, 4, 1));
				}
				if (fSourceHigh >= 0f)
				{
					sourceHighText = string.Format("+{0}", Utility.Float2Str(fSourceHigh, 4, 1));
				}
				else
				{
					sourceHighText = string.Format("{0}", Utility.Float2Str(fSourceHigh, 4, 1));
				}
				left = sourceLowText + sourceHighText;
				break;
			case 2:
				if (fSourceLow >= 0f)
				{
					sourceLowText = string.Format("+{0}", Utility.Float2Str(fSourceLow, 3, 2));
				}
				else
				{
					sourceLowText = string.Format("{0}", Utility.Float2Str(fSourceLow, 3, 2));
				}
				if (fSourceHigh >= 0f)
				{
					sourceHighText = string.Format("+{0}", Utility.Float2Str(fSourceHigh, 3, 2));
				}
				else
				{
					sourceHighText = string.Format("{0}", Utility.Float2Str(fSourceHigh, 3, 2));
				}
				left = sourceLowText + sourceHighText;
				break;
			case 3:
				if (fSourceLow >= 0f)
				{
					sourceLowText = string.Format("+{0}", Utility.Float2Str(fSourceLow, 2, 3));
				}
				else
				{
					sourceLowText = string.Format("{0}", Utility.Float2Str(fSourceLow, 2, 3));
				}
				if (fSourceHigh >= 0f)
				{
					sourceHighText = string.Format("+{0}", Utility.Float2Str(fSourceHigh, 2, 3));
				}
				else
				{
					sourceHighText = string.Format("{0}", Utility.Float2Str(fSourceHigh, 2, 3));
				}
				left = sourceLowText + sourceHighText;
				break;
			case 4:
				if (fSourceLow >= 0f)
				{
					sourceLowText = string.Format("+{0}", Utility.Float2Str(fSourceLow, 1, 4));
				}
				else
				{
					sourceLowText = string.Format("{0}", Utility.Float2Str(fSourceLow, 1, 4));
				}
				if (fSourceHigh >= 0f)
				{
					sourceHighText = string.Format("+{0}", Utility.Float2Str(fSourceHigh, 1, 4));
				}
				else
				{
					sourceHighText = string.Format("{0}", Utility.Float2Str(fSourceHigh, 1, 4));
				}
				left = sourceLowText + sourceHighText;
				break;
			default:
				return 4;
			}
			string targetLowText = string.Empty;
			string targetHighText = string.Empty;
			// Target precision does not follow the range code: it comes from each value's
			// magnitude, with integer digits plus decimals kept at five. For example, 250.5 lies
			// in [100, 1000) and is formatted with 3 and 2; -7.25 lies in [0, 10), gets 1 and 4,
			// and no '+'.
			float targetLowMagnitude = Math.Abs(fTargetLow);
			// At 19999 or more the value is rejected, with 20 when positive and 19 otherwise, so
			// -20000 returns 19. This runs before the high target is looked at.
			if (targetLowMagnitude >= 19999.0)
			{
				if (fTargetLow > 0f)
				{
					return 20;
				}
				return 19;
			}
			// Magnitudes from 10000 up to 19999 take five digits and no decimal ("+12345."),
			// so the field stays seven characters.
			if (targetLowMagnitude >= 10000.0)
			{
				if (fTargetLow >= 0f)
				{
					targetLowText = string.Format("+{0}", Utility.Float2Str(fTargetLow, 5, 0));
				}
				else
				{
					targetLowText = string.Format("{0}", Utility.Float2Str(fTargetLow, 5, 0));
				}
			}
			else if (targetLowMagnitude >= 1000.0 && targetLowMagnitude < 10000.0)
			{
				if (fTargetLow >= 0f)
				{
					targetLowText = string.Format("+{0}", Utility.Float2Str(fTargetLow, 4, 1));
				}
				else
				{
					targetLowText = string.Format("{0}", Utility.Float2Str(fTargetLow, 4, 1));
				}
			}
			else if (targetLowMagnitude >= 100.0 && targetLowMagnitude < 1000.0)
			{
				if (fTargetLow >= 0f)
				{
					targetLowText = string.Format("+{0}", Utility.Float2Str(fTargetLow, 3, 2));
				}
				else
				{
					targetLowText = string.Format("{0}", Utility.Float2Str(fTargetLow, 3, 2));
				}
			}
			else if (targetLowMagnitude >= 10.0 && targetLowMagnitude < 100.0)
			{
				if (fTargetLow >= 0f)
				{
					targetLowText = string.Format("+{0}", Utility.Float2Str(fTargetLow, 2, 3));
				}
				else
				{
					targetLowText = string.Format("{0}", Utility.Float2Str(fTargetLow, 2, 3));
				}
			}
			else if (targetLowMagnitude >= 0.0 && targetLowMagnitude < 10.0)
			{
				if (fTargetLow >= 0f)
				{
					targetLowText = string.Format("+{0}", Utility.Float2Str(fTargetLow, 1, 4));
				}
				else
				{
					targetLowText = string.Format("{0}", Utility.Float2Str(fTargetLow, 1, 4));
				}
			}
			// Same bands and codes as the low target; a bad low value has already returned, so 19
			// or 20 from here means the high value failed.
			float targetHighMagnitude = Math.Abs(fTargetHigh);
			if (targetHighMagnitude >= 19999.0)
			{
				if (fTargetHigh > 0f)
				{
					return 20;
				}
				return 19;
			}
			if (targetHighMagnitude >= 10000.0)
			{
				if (fTargetHigh >= 0f)
				{
					targetHighText = string.Format("+{0}", Utility.Float2Str(fTargetHigh, 5, 0));
				}
				else
				{
					targetHighText = string.Format("{0}", Utility.Float2Str(fTargetHigh, 5, 0));
				}
			}
			else if (targetHighMagnitude >= 1000.0 && targetHighMagnitude < 10000.0)
			{
				if (fTargetHigh >= 0f)
				{
					targetHighText = string.Format("+{0}", Utility.Float2Str(fTargetHigh, 4, 1));
				}
				else
				{
					targetHighText = string.Format("{0}", Utility.Float2Str(fTargetHigh, 4, 1));
				}
			}
			else if (targetHighMagnitude >= 100.0 && targetHighMagnitude < 1000.0)
			{
				if (fTargetHigh >= 0f)
				{
					targetHighText = string.Format("+{0}", Utility.Float2Str(fTargetHigh, 3, 2));
				}
				else
				{
					targetHighText = string.Format("{0}", Utility.Float2Str(fTargetHigh, 3, 2));
				}
			}
			else if (targetHighMagnitude >= 10.0 && targetHighMagnitude < 100.0)
			{
				if (fTargetHigh >= 0f)
				{
					targetHighText = string.Format("+{0}", Utility.Float2Str(fTargetHigh, 2, 3));
				}
				else
				{
					targetHighText = string.Format("{0}", Utility.Float2Str(fTargetHigh, 2, 3));
				}
			}
			else if (targetHighMagnitude >= 0.0 && targetHighMagnitude < 10.0)
			{
				if (fTargetHigh >= 0f)
				{
					targetHighText = string.Format("+{0}", Utility.Float2Str(fTargetHigh, 1, 4));
				}
				else
				{
					targetHighText = string.Format("{0}", Utility.Float2Str(fTargetHigh, 1, 4));
				}
			}
			// Protocols -1 and 0 use ASCII commands, 1 to 3 write Modbus registers, and anything
			// else returns 13. On the ASCII path nothing is sent unless the module type is XN, and
			// returnCode then stays 0.
			switch (io.useProtocol)
			{
			case -1:
			case 0:
				if (io.module.moduleType == (short)Var.ModuleType.XN)
				{
					string command = string.Empty;
					string descr = string.Empty;
					if (io.module.moduleType == (short)Var.ModuleType.XN)
					{
						// The module ID must have at least four characters or Substring throws.
						// The 7014 family uses '$' and command code 6. 87016 adds "C" and a
						// one-hex-digit channel after the 6; other IDs use '@' with no channel.
						// For example, address 1 on an 87016, channel 2, gives "@016C2" followed
						// by left.
						if (io.module.ID.Substring(0, 4) == "7014")
						{
							command = string.Format("${0:X2}6{1}", io.netAddress, left);
						}
						else if (io.module.ID == "87016")
						{
							command = string.Format("@{0:X2}6C{1:X1}{2}", io.netAddress, chIndex, left);
						}
						else
						{
							command = string.Format("@{0:X2}6{1}", io.netAddress, left);
						}
					}
					p.cmd = command;
					// With an offline command list on a module that is not remote8K, the values
					// are stored before sending. The second SetCmd argument is the first command
					// character as two hex digits: "24" for '$', "40" for '@'. A negative index
					// back from SetCmd gives 15.
					if (io.hasOfflineCmdList && !io.module.remote8K)
					{
						int sourceIndex = -1;
						string cmdName = string.Empty;
						string sourceEntryName = string.Empty;
						// 87016 keeps low and high as two per-channel entries marked "L" and "H".
						// returnCode is reassigned after each one, so it ends up showing the high
						// entry's result.
						if (io.module.ID == "87016")
						{
							cmdName = string.Format("6C{0:X1}L{1}", chIndex, sourceLowText);
							sourceEntryName = string.Format("CH{0}_LO_SOURCE_LINEAR_MAP", chIndex);
							io.SetCmd(ref sourceIndex, string.Format("{0:X2}", Convert.ToByte(command[0])), sourceEntryName, cmdName, ref descr);
							returnCode = ((sourceIndex >= 0) ? ((short)0) : ((short)15));
							sourceIndex = -1;
							cmdName = string.Format("6C{0:X1}H{1}", chIndex, sourceHighText);
							sourceEntryName = string.Format("CH{0}_HI_SOURCE_LINEAR_MAP", chIndex);
							io.SetCmd(ref sourceIndex, string.Format("{0:X2}", Convert.ToByte(command[0])), sourceEntryName, cmdName, ref descr);
							returnCode = ((sourceIndex >= 0) ? ((short)0) : ((short)15));
						}
						else if (io.module.ID.Substring(0, 4) == "7016")
						{
							// 7016 and 7014 keep a single entry holding low then high.
							cmdName = string.Format("6{0}{1}", sourceLowText, sourceHighText);
							sourceEntryName = $"7016_SOURCE_LINEAR_MAP";
							io.SetCmd(ref sourceIndex, string.Format("{0:X2}", Convert.ToByte(command[0])), sourceEntryName, cmdName, ref descr);
							returnCode = ((sourceIndex >= 0) ? ((short)0) : ((short)15));
							sourceIndex = -1;
						}
						else if (io.module.ID.Substring(0, 4) == "7014")
						{
							cmdName = string.Format("6{0}{1}", sourceLowText, sourceHighText);
							sourceEntryName = $"7014_SOURCE_LINEAR_MAP";
							io.SetCmd(ref sourceIndex, string.Format("{0:X2}", Convert.ToByte(command[0])), sourceEntryName, cmdName, ref descr);
							returnCode = ((sourceIndex >= 0) ? ((short)0) : ((short)15));
						}
					}
					// When offline, no command is sent, so returnCode and descr come from the
					// offline-list step.
					if (!io.isOffline)
					{
						returnCode = io.doDCONCmd(p, ref readCount, p.cmd, ref descr, ref responseTime);
					}
					// A reply that does not start with '!' gives 12, even when the transport
					// reported success.
					if (returnCode == 0)
					{
						p.responseTime = responseTime;
						p.rec = descr;
						if (descr[0] != '!')
						{
							returnCode = 12;
						}
					}
					// The source result is kept so the target command is still sent after a source
					// failure; after a 100 ms pause the target step runs.
					short sourceResult = returnCode;
					Thread.Sleep(100);
					if (io.module.moduleType == (short)Var.ModuleType.XN)
					{
						if (io.module.ID.Substring(0, 4) == "7014")
						{
							// Mirrors the source command with command code 7 and the target text,
							// low followed by high.
							command = string.Format("${0:X2}7{1}", io.netAddress, targetLowText + targetHighText);
						}
						else if (io.module.ID == "87016")
						{
							command = string.Format("@{0:X2}7C{1:X1}{2}", io.netAddress, chIndex, targetLowText + targetHighText);
						}
						else
						{
							command = string.Format("@{0:X2}7{1}", io.netAddress, targetLowText + targetHighText);
						}
					}
					p.cmd = command;
					// Target values are stored in the same way under TARGET entry names; for 87016
					// the code again reflects the high entry.
					if (io.hasOfflineCmdList && !io.module.remote8K)
					{
						int targetIndex = -1;
						string targetCmdName = string.Empty;
						string targetEntryName = string.Empty;
						if (io.module.ID == "87016")
						{
							targetCmdName = string.Format("7C{0:X1}L{1}", chIndex, targetLowText);
							targetEntryName = string.Format("CH{0}_LO_TARGET_LINEAR_MAP", chIndex);
							io.SetCmd(ref targetIndex, string.Format("{0:X2}", Convert.ToByte(command[0])), targetEntryName, targetCmdName, ref descr);
							returnCode = ((targetIndex >= 0) ? ((short)0) : ((short)15));
							targetIndex = -1;
							targetCmdName = string.Format("7C{0:X1}H{1}", chIndex, targetHighText);
							targetEntryName = string.Format("CH{0}_HI_TARGET_LINEAR_MAP", chIndex);
							io.SetCmd(ref targetIndex, string.Format("{0:X2}", Convert.ToByte(command[0])), targetEntryName, targetCmdName, ref descr);
							returnCode = ((targetIndex >= 0) ? ((short)0) : ((short)15));
						}
						else if (io.module.ID.Substring(0, 4) == "7016")
						{
							targetCmdName = string.Format("7{0}{1}", targetLowText, targetHighText);
							targetEntryName = $"7016_TARGET_LINEAR_MAP";
							io.SetCmd(ref targetIndex, string.Format("{0:X2}", Convert.ToByte(command[0])), targetEntryName, targetCmdName, ref descr);
							returnCode = ((targetIndex >= 0) ? ((short)0) : ((short)15));
						}
						else if (io.module.ID.Substring(0, 4) == "7014")
						{
							targetCmdName = string.Format("7{0}{1}", targetLowText, targetHighText);
							targetEntryName = $"7014_TARGET_LINEAR_MAP";
							io.SetCmd(ref targetIndex, string.Format("{0:X2}", Convert.ToByte(command[0])), targetEntryName, targetCmdName, ref descr);
							returnCode = ((targetIndex >= 0) ? ((short)0) : ((short)15));
						}
					}
					if (!io.isOffline)
					{
						// returnCode is reassigned here; a target success still keeps any source
						// step error.
						returnCode = io.doDCONCmd(p, ref readCount, p.cmd, ref descr, ref responseTime);
					}
					if (returnCode == 0)
					{
						p.responseTime = responseTime;
						p.rec = descr;
						if (descr[0] != '!')
						{
							returnCode = 12;
						}
					}
					// When both steps fail, the caller gets the target step's code.
					if (returnCode == 0)
					{
						returnCode = sourceResult;
					}
				}
				break;
			case 1:
			case 2:
			case 3:
			{
				// 16 is the Modbus write-multiple-registers function and 160 the first register.
				// Both are passed by ref, so GetModbus may replace them.
				ushort funCode = 16;
				ushort startAddr = 160;
				// When GetModbus reports the command unsupported, only a log line is added: the
				// same four-register write is still made from startAddr.
				if (!ModbusTable.GetModbus(io, ref p, ref funCode, ref startAddr))
				{
					Document.TLog(io.module.ID, p.cmdName + " not supported");
					ushort[] registers = new ushort[4];
					short wordCount = 4;
					// Each float is cut to an int, then taken as 16 bits, so fractions are dropped
					// and negatives wrap: 12.7 becomes 12 and -5 becomes 65531. GetLinearMapConfig
					// reads registers back as signed shorts, so -5 comes back as -5.
					registers[0] = (ushort)(int)fSourceLow;
					registers[1] = (ushort)(int)fSourceHigh;
					registers[2] = (ushort)(int)fTargetLow;
					registers[3] = (ushort)(int)fTargetHigh;
					returnCode = ModFun.modWriteRegisters(io, ref p, startAddr, wordCount, registers);
				}
				else
				{
					ushort[] registers = new ushort[4];
					short wordCount = 4;
					registers[0] = (ushort)(int)fSourceLow;
					registers[1] = (ushort)(int)fSourceHigh;
					registers[2] = (ushort)(int)fTargetLow;
					registers[3] = (ushort)(int)fTargetHigh;
					returnCode = ModFun.modWriteRegisters(io, ref p, startAddr, wordCount, registers);
				}
				break;
			}
			default:
				returnCode = 13;
				break;
			}
			return returnCode;
		}

		/// <summary>
		/// Reads the source pair, then the target pair. The ref outputs are assigned only on
		/// success, so on failure they keep the caller's values. Codes: 15 when a stored entry is
		/// missing, 12 for a reply without '!', otherwise the transport's status.
		/// </summary>
		public static short GetLinearMapConfig(CIO io, ref CmdDebug p, short chIndex, ref float fSourceLow, ref float fSourceHigh, ref float fTargetLow, ref float fTargetHigh)
		{
			short readCount = 0;
			short responseTime = 0;
			short returnCode = 0;
			int cmdPos = -1;
			string cmd = string.Empty;
			string descr = string.Empty;
			p.cmdType = CmdDebug.CT_GET;
			p.cmdName = Var.CHStr(chIndex) + "LINEAR_MAP_CONFIG";
			// Any value below 1 takes this path, not only -1 and 0, whereas SetLinearMapConfig
			// returns 13 outside -1 to 3.
			if (io.useProtocol < 1)
			{
				string command = string.Empty;
				string reply = string.Empty;
				if (io.module.moduleType == (short)Var.ModuleType.XN)
				{
					// The 7014 family is queried with code 3 for the source pair and 5 for the
					// target pair, not the 6 and 7 used to set them. Other IDs query with 6 and 7,
					// and 87016 appends "C" and the channel.
					if (io.module.ID.Substring(0, 4) == "7014")
					{
						command = $"${io.netAddress:X2}3";
					}
					else if (io.module.ID == "87016")
					{
						command = $"@{io.netAddress:X2}6C{chIndex:X1}";
					}
					else
					{
						command = $"@{io.netAddress:X2}6";
					}
				}
				p.cmd = command;
				// From the stored entry, the reply is built. When offline, this stands as
				// the module's answer.
				if (io.hasOfflineCmdList && !io.module.remote8K)
				{
					// Stored entries have the layout UpdateCmd writes further down: two hex digits
					// of the command character, the command body, then "21F". The two characters
					// before the last are "21", which Convert turns into '!', the reply's first
					// character.
					cmdPos = -1;
					string sourceEntryName = string.Empty;
					string replyChar = string.Empty;
					cmd = string.Empty;
					string storedValue = string.Empty;
					string storedHighValue = string.Empty;
					if (io.module.ID == "87016")
					{
						// For 87016 the seven-character value starts at index 6, after "40", "6C",
						// one channel character and "L" or "H".
						sourceEntryName = $"CH{chIndex}_LO_SOURCE_LINEAR_MAP";
						cmd = io.GetCmd(sourceEntryName, ref cmdPos);
						if (cmd == string.Empty || cmdPos < 0)
						{
							returnCode = 15;
						}
						else
						{
							replyChar = Convert.ToChar(Convert.ToByte(cmd.Substring(cmd.Length - 3, 2), 16)).ToString();
							storedValue = cmd.Substring(6, 7);
							// The rebuilt reply is the reply character, the two-digit address and
							// the low value; the high value is appended below. This gives the
							// 17-character shape of a real reply.
							reply = $"{replyChar}{io.netAddress:X2}{storedValue}";
							returnCode = 0;
						}
						cmdPos = -1;
						sourceEntryName = $"CH{chIndex}_HI_SOURCE_LINEAR_MAP";
						cmd = io.GetCmd(sourceEntryName, ref cmdPos);
						if (cmd == string.Empty || cmdPos < 0)
						{
							// This lookup reassigns returnCode, so the final code depends only on
							// whether the high entry was found.
							returnCode = 15;
						}
						else
						{
							replyChar = Convert.ToChar(Convert.ToByte(cmd.Substring(cmd.Length - 3, 2), 16)).ToString();
							storedHighValue = cmd.Substring(6, 7);
							reply += storedHighValue;
							returnCode = 0;
						}
					}
					else if (io.module.ID.Substring(0, 4) == "7016")
					{
						sourceEntryName = $"7016_SOURCE_LINEAR_MAP";
						cmd = io.GetCmd(sourceEntryName, ref cmdPos);
						if (cmd == string.Empty || cmdPos < 0)
						{
							returnCode = 15;
						}
						else
						{
							replyChar = Convert.ToChar(Convert.ToByte(cmd.Substring(cmd.Length - 3, 2), 16)).ToString();
							// Index 3 skips the two hex digits and the command code; 14 characters
							// hold the low and high values.
							storedValue = cmd.Substring(3, 14);
							reply = $"{replyChar}{io.netAddress:X2}{storedValue}";
							returnCode = 0;
						}
					}
					else if (io.module.ID.Substring(0, 4) == "7014")
					{
						sourceEntryName = $"7014_SOURCE_LINEAR_MAP";
						cmd = io.GetCmd(sourceEntryName, ref cmdPos);
						if (cmd == string.Empty || cmdPos < 0)
						{
							returnCode = 15;
						}
						else
						{
							replyChar = Convert.ToChar(Convert.ToByte(cmd.Substring(cmd.Length - 3, 2), 16)).ToString();
							storedValue = cmd.Substring(3, 14);
							reply = $"{replyChar}{io.netAddress:X2}{storedValue}";
							returnCode = 0;
						}
					}
				}
				if (!io.isOffline)
				{
					// When online, the module's reply overwrites the built reply.
					returnCode = io.doDCONCmd(p, ref readCount, p.cmd, ref reply, ref responseTime);
				}
				if (returnCode == 0)
				{
					p.responseTime = responseTime;
					p.rec = reply;
					// Fields sit at fixed offsets. Index 3 follows '!' and the two address
					// characters, and each field is seven characters: low at 3 to 9, high at 10 to
					// 16. Var.provider sets the number format used for parsing.
					if (reply[0] == '!')
					{
						fSourceLow = Convert.ToSingle(reply.Substring(3, 7), Var.provider);
						fSourceHigh = Convert.ToSingle(reply.Substring(10, 7), Var.provider);
						// The list is refreshed from the reply, whether the module sent it or it
						// was rebuilt from the list.
						if (io.hasOfflineCmdList && !io.module.remote8K)
						{
							cmdPos = -1;
							string cmdName = string.Empty;
							string newCmd = string.Empty;
							cmd = (descr = string.Empty);
							if (io.module.ID == "87016")
							{
								cmdName = string.Format("CH{0}_LO_SOURCE_LINEAR_MAP", chIndex);
								// GetCmd is called only for the cmdPos it returns by ref; its
								// string is replaced by the new entry, which UpdateCmd writes at
								// that position.
								newCmd = io.GetCmd(cmdName, ref cmdPos);
								string replyValue = reply.Substring(3, 7);
								// "40" is the hex of '@', and "21F" is the tail the offline read
								// above decodes as '!'. Here the channel is written in decimal.
								newCmd = "406C" + chIndex + "L" + replyValue + "21F";
								io.UpdateCmd(ref cmdPos, cmdName, newCmd);
								descr = fSourceLow.ToString();
								io.UpdateDescr(ref io, cmdName, descr);
								cmdPos = -1;
								cmdName = string.Format("CH{0}_HI_SOURCE_LINEAR_MAP", chIndex);
								newCmd = io.GetCmd(cmdName, ref cmdPos);
								replyValue = reply.Substring(10, 7);
								newCmd = "406C" + chIndex + "H" + replyValue + "21F";
								io.UpdateCmd(ref cmdPos, cmdName, newCmd);
								descr = fSourceHigh.ToString();
								io.UpdateDescr(ref io, cmdName, descr);
							}
							else if (io.module.ID.Substring(0, 4) == "7016")
							{
								cmdName = string.Format("7016_SOURCE_LINEAR_MAP");
								newCmd = io.GetCmd(cmdName, ref cmdPos);
								string replyValues = reply.Substring(3);
								newCmd = $"406{replyValues}21F";
								io.UpdateCmd(ref cmdPos, cmdName, newCmd);
								descr = $"Sourc Low {fSourceLow}, Sourc High {fSourceHigh}";
								io.UpdateDescr(ref io, cmdName, descr);
							}
							else if (io.module.ID.Substring(0, 4) == "7014")
							{
								cmdName = string.Format("7014_SOURCE_LINEAR_MAP");
								newCmd = io.GetCmd(cmdName, ref cmdPos);
								string replyValues = reply.Substring(3);
								// 7014 entries begin with "24", the hex of '$', matching the '$'
								// commands.
								newCmd = $"246{replyValues}21F";
								io.UpdateCmd(ref cmdPos, cmdName, newCmd);
								descr = $"Sourc Low {fSourceLow}, Sourc High {fSourceHigh}";
								io.UpdateDescr(ref io, cmdName, descr);
							}
						}
						returnCode = 0;
					}
					else
					{
						returnCode = 12;
					}
				}
				// The target read reuses the reply; a target success still keeps any source error.
				short sourceResult = returnCode;
				// The target query follows the same scheme, with 7, or 5 for the 7014 family, and
				// reuses the reply variable.
				if (io.module.moduleType == (short)Var.ModuleType.XN)
				{
					if (io.module.ID.Substring(0, 4) == "7014")
					{
						command = $"${io.netAddress:X2}5";
					}
					else if (io.module.ID == "87016")
					{
						command = $"@{io.netAddress:X2}7C{chIndex:X1}";
					}
					else
					{
						command = $"@{io.netAddress:X2}7";
					}
				}
				p.cmd = command;
				if (io.hasOfflineCmdList && !io.module.remote8K)
				{
					cmdPos = -1;
					string targetEntryName = string.Empty;
					string replyChar = string.Empty;
					cmd = string.Empty;
					string storedValue = string.Empty;
					string storedHighValue = string.Empty;
					// Target entries are turned into a reply exactly like the source entries
					// above.
					if (io.module.ID == "87016")
					{
						targetEntryName = $"CH{chIndex}_LO_TARGET_LINEAR_MAP";
						cmd = io.GetCmd(targetEntryName, ref cmdPos);
						if (cmd == string.Empty || cmdPos < 0)
						{
							returnCode = 15;
						}
						else
						{
							replyChar = Convert.ToChar(Convert.ToByte(cmd.Substring(cmd.Length - 3, 2), 16)).ToString();
							storedValue = cmd.Substring(6, 7);
							reply = $"{replyChar}{io.netAddress:X2}{storedValue}";
							returnCode = 0;
						}
						cmdPos = -1;
						targetEntryName = $"CH{chIndex}_HI_TARGET_LINEAR_MAP";
						cmd = io.GetCmd(targetEntryName, ref cmdPos);
						if (cmd == string.Empty || cmdPos < 0)
						{
							returnCode = 15;
						}
						else
						{
							replyChar = Convert.ToChar(Convert.ToByte(cmd.Substring(cmd.Length - 3, 2), 16)).ToString();
							storedHighValue = cmd.Substring(6, 7);
							reply += storedHighValue;
							returnCode = 0;
						}
					}
					else if (io.module.ID.Substring(0, 4) == "7016")
					{
						targetEntryName = $"7016_TARGET_LINEAR_MAP";
						cmd = io.GetCmd(targetEntryName, ref cmdPos);
						if (cmd == string.Empty || cmdPos < 0)
						{
							returnCode = 15;
						}
						else
						{
							replyChar = Convert.ToChar(Convert.ToByte(cmd.Substring(cmd.Length - 3, 2), 16)).ToString();
							storedValue = cmd.Substring(3, 14);
							reply = $"{replyChar}{io.netAddress:X2}{storedValue}";
							returnCode = 0;
						}
					}
					else if (io.module.ID.Substring(0, 4) == "7014")
					{
						targetEntryName = $"7014_TARGET_LINEAR_MAP";
						cmd = io.GetCmd(targetEntryName, ref cmdPos);
						if (cmd == string.Empty || cmdPos < 0)
						{
							returnCode = 15;
						}
						else
						{
							replyChar = Convert.ToChar(Convert.ToByte(cmd.Substring(cmd.Length - 3, 2), 16)).ToString();
							storedValue = cmd.Substring(3, 14);
							reply = $"{replyChar}{io.netAddress:X2}{storedValue}";
							returnCode = 0;
						}
					}
				}
				if (!io.isOffline)
				{
					returnCode = io.doDCONCmd(p, ref readCount, p.cmd, ref reply, ref responseTime);
				}
				if (returnCode == 0)
				{
					p.responseTime = responseTime;
					p.rec = reply;
					if (reply[0] == '!')
					{
						// Parsing and the list refresh follow the source half, using "407" or
						// "247" prefixes and TARGET entry names.
						fTargetLow = Convert.ToSingle(reply.Substring(3, 7), Var.provider);
						fTargetHigh = Convert.ToSingle(reply.Substring(10, 7), Var.provider);
						if (io.hasOfflineCmdList && !io.module.remote8K)
						{
							cmdPos = -1;
							string targetCmdName = string.Empty;
							string newCmd = string.Empty;
							cmd = (descr = string.Empty);
							if (io.module.ID == "87016")
							{
								targetCmdName = $"CH{chIndex}_LO_TARGET_LINEAR_MAP";
								newCmd = io.GetCmd(targetCmdName, ref cmdPos);
								string replyValue = reply.Substring(3, 7);
								newCmd = "407C" + chIndex + "L" + replyValue + "21F";
								io.UpdateCmd(ref cmdPos, targetCmdName, newCmd);
								descr = fTargetLow.ToString();
								io.UpdateDescr(ref io, targetCmdName, descr);
								cmdPos = -1;
								targetCmdName = $"CH{chIndex}_HI_TARGET_LINEAR_MAP";
								newCmd = io.GetCmd(targetCmdName, ref cmdPos);
								replyValue = reply.Substring(10, 7);
								newCmd = "407C" + chIndex + "H" + replyValue + "21F";
								io.UpdateCmd(ref cmdPos, targetCmdName, newCmd);
								descr = fTargetHigh.ToString();
								io.UpdateDescr(ref io, targetCmdName, descr);
							}
							else if (io.module.ID.Substring(0, 4) == "7016")
							{
								targetCmdName = $"7016_TARGET_LINEAR_MAP";
								newCmd = io.GetCmd(targetCmdName, ref cmdPos);
								string replyValues = reply.Substring(3);
								newCmd = $"407{replyValues}21F";
								io.UpdateCmd(ref cmdPos, targetCmdName, newCmd);
								descr = $"Target Low {fTargetLow}, Target High {fTargetHigh}";
								io.UpdateDescr(ref io, targetCmdName, descr);
							}
							if (io.module.ID.Substring(0, 4) == "7014")
							{
								targetCmdName = $"7014_TARGET_LINEAR_MAP";
								newCmd = io.GetCmd(targetCmdName, ref cmdPos);
								string replyValues = reply.Substring(3);
								newCmd = $"247{replyValues}21F";
								io.UpdateCmd(ref cmdPos, targetCmdName, newCmd);
								descr = $"Target Low {fTargetLow}, Target High {fTargetHigh}";
								io.UpdateDescr(ref io, targetCmdName, descr);
							}
						}
						returnCode = 0;
					}
					else
					{
						returnCode = 12;
					}
				}
				if (returnCode == 0)
				{
					returnCode = sourceResult;
				}
			}
			else
			{
				// Function 3 reads holding registers from 160; GetModbus may replace both through
				// ref.
				ushort funCode = 3;
				ushort startAddr = 160;
				if (!ModbusTable.GetModbus(io, ref p, ref funCode, ref startAddr))
				{
					Document.TLog(io.module.ID, p.cmdName + " not supported");
					// The frame asks for 4 registers from the fixed bytes 00 A0, which is 160. The
					// start address here is fixed text, while the function byte comes from
					// funCode.
					p.cmd = $"{io.netAddress:X2} {funCode:X2} 00 A0 00 04";
					byte[] data = Protocol.ModbusStrToByte(p.cmd);
					byte[] response = new byte[1024];
					returnCode = io.doModbusCmd(p, (short)data.Length, data, ref readCount, response, ref responseTime);
					if (returnCode == 0)
					{
						// Data starts at byte 3, after the address, function code and byte count.
						// Each register is read big-endian and cast to short: bytes FF FB give
						// 65531, which becomes -5, matching how SetLinearMapConfig wraps
						// negatives.
						fSourceLow = (short)(response[3] * 256 + response[4]);
						fSourceHigh = (short)(response[5] * 256 + response[6]);
						fTargetLow = (short)(response[7] * 256 + response[8]);
						fTargetHigh = (short)(response[9] * 256 + response[10]);
						p.responseTime = responseTime;
						p.rec = Protocol.ModbusByteToStr(response, readCount);
						returnCode = 0;
					}
					else
					{
						p.responseTime = responseTime;
						p.rec = Protocol.ModbusByteToStr(response, readCount);
					}
				}
				else
				{
					// The buffer holds 14 words, but only 4 are requested and read, each as a
					// signed short.
					ushort[] registers = new ushort[14];
					returnCode = ModFun.modReadRegisters(io, ref p, funCode, startAddr, 4, registers);
					if (returnCode == 0)
					{
						fSourceLow = (short)registers[0];
						fSourceHigh = (short)registers[1];
						fTargetLow = (short)registers[2];
						fTargetHigh = (short)registers[3];
					}
				}
				// Updated even on failure, when the values are still the ones the caller passed
				// in.
				descr = $"Source Low {fSourceLow}, Source High {fSourceHigh}, Target Low {fTargetLow}, Target High {fTargetHigh}";
				io.UpdateDescr(ref io, p.cmdName, descr);
				// Until the first update finishes, the values just read successfully go to
				// SetLinearMapConfig with io.TT as the range code. Its return code is not used, and
				// for protocols 1-3 it writes the registers back.
				if (!io.hasFinishFirstUpdate && returnCode == 0)
				{
					// The flag is raised on the caller's p, not on p2, and only while the nested
					// call runs. The nested call records into the new p2, so p keeps this read's
					// command and reply.
					p.needUpdateSetCmd = true;
					CmdDebug p2 = new CmdDebug("SET");
					SetLinearMapConfig(io, ref p2, io.TT, chIndex, fSourceLow, fSourceHigh, fTargetLow, fTargetHigh);
					p.needUpdateSetCmd = false;
				}
			}
			return returnCode;
		}
    }
}
