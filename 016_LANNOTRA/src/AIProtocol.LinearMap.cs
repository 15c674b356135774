using System;
using System.Threading;
namespace LANNOTRA
{
    public static partial class AIProtocol
    {
		/// <summary>
		/// Sends the source range and then the target range as two DCON commands, or writes all
		/// four values as Modbus registers. Returns 0 on success. Returns 4 for a reversed source
		/// range or an unknown range code, and 19 or 20 for a negative or positive target whose
		/// magnitude is 19999 or more. Returns 12 for a reply not starting with '!', 13 for an
		/// unknown protocol, and 15 when an offline entry cannot be stored.
		/// </summary>
		public static short SetLinearMapConfig(CIO io, ref CmdDebug p, short wRangeCode, short chIndex, float fSourceLow, float fSourceHigh, float fTargetLow, float fTargetHigh)
		{
			short Result = 0;
			short responseTime = 0;
			short Result2 = 0;
			p.cmdType = 11;
			p.cmdName = Var.CHStr(chIndex) + "LINEAR_MAP_CONFIG";
			// Equal bounds pass; only a low bound above the high bound is rejected.
			if (fSourceLow > fSourceHigh)
			{
				return 4;
			}
			string left;
            short num;
			// The range code only picks how the source values are split into digits. Codes 15 and
			// 17-22 give 1, codes 2, 3, 7, 11, 12 and 16 give 2, codes 0, 1, 6, 8, 13 and 14 give
			// 3, and codes 4, 5, 9 and 10 give 4.
			switch (wRangeCode)
			{
			case 0:
				num = 3;
				break;
			case 1:
				num = 3;
				break;
			case 2:
				num = 2;
				break;
			case 3:
				num = 2;
				break;
			case 4:
				num = 4;
				break;
			case 5:
				num = 4;
				break;
			case 6:
				num = 3;
				break;
			case 7:
				num = 2;
				break;
			case 8:
				num = 3;
				break;
			case 9:
				num = 4;
				break;
			case 10:
				num = 4;
				break;
			case 11:
				num = 2;
				break;
			case 12:
				num = 2;
				break;
			case 13:
				num = 3;
				break;
			case 14:
				num = 3;
				break;
			case 15:
				num = 1;
				break;
			case 16:
				num = 2;
				break;
			case 17:
				num = 1;
				break;
			case 18:
				num = 1;
				break;
			case 19:
				num = 1;
				break;
			case 20:
				num = 1;
				break;
			case 21:
				num = 1;
				break;
			case 22:
				num = 1;
				break;
			default:
				return 4;
			}
			string text = string.Empty;
			string text2 = string.Empty;
			// The two Float2Str arguments always sum to 5, whatever the split. Non-negative values
			// get an explicit '+', so each field starts with a sign character.
			switch (num)
			{
			case 1:
				if (fSourceLow >= 0f)
				{
					text = string.Format("+{0}", Utility.Float2Str(fSourceLow, 4, 1));
				}
				else
				{
					text = string.Format("{0}", Utility.Float2Str(fSourceLow, 4, 1));
				}
				if (fSourceHigh >= 0f)
				{
					text2 = string.Format("+{0}", Utility.Float2Str(fSourceHigh, 4, 1));
				}
				else
				{
					text2 = string.Format("{0}", Utility.Float2Str(fSourceHigh, 4, 1));
				}
				left = text + text2;
				break;
			case 2:
				if (fSourceLow >= 0f)
				{
					text = string.Format("+{0}", Utility.Float2Str(fSourceLow, 3, 2));
				}
				else
				{
					text = string.Format("{0}", Utility.Float2Str(fSourceLow, 3, 2));
				}
				if (fSourceHigh >= 0f)
				{
					text2 = string.Format("+{0}", Utility.Float2Str(fSourceHigh, 3, 2));
				}
				else
				{
					text2 = string.Format("{0}", Utility.Float2Str(fSourceHigh, 3, 2));
				}
				left = text + text2;
				break;
			case 3:
				if (fSourceLow >= 0f)
				{
					text = string.Format("+{0}", Utility.Float2Str(fSourceLow, 2, 3));
				}
				else
				{
					text = string.Format("{0}", Utility.Float2Str(fSourceLow, 2, 3));
				}
				if (fSourceHigh >= 0f)
				{
					text2 = string.Format("+{0}", Utility.Float2Str(fSourceHigh, 2, 3));
				}
				else
				{
					text2 = string.Format("{0}", Utility.Float2Str(fSourceHigh, 2, 3));
				}
				left = text + text2;
				break;
			case 4:
				if (fSourceLow >= 0f)
				{
					text = string.Format("+{0}", Utility.Float2Str(fSourceLow, 1, 4));
				}
				else
				{
					text = string.Format("{0}", Utility.Float2Str(fSourceLow, 1, 4));
				}
				if (fSourceHigh >= 0f)
				{
					text2 = string.Format("+{0}", Utility.Float2Str(fSourceHigh, 1, 4));
				}
				else
				{
					text2 = string.Format("{0}", Utility.Float2Str(fSourceHigh, 1, 4));
				}
				left = text + text2;
				break;
			default:
				return 4;
			}
			string text3 = string.Empty;
			string text4 = string.Empty;
			// Target values pick their digit split from their own magnitude, not from the range
			// code. For example, 250.5 falls in 100 to 1000 and uses (3, 2), and 7.25 uses (1, 4).
			float num2 = Math.Abs(fTargetLow);
			// Both targets are checked before anything is sent, so an out-of-range target aborts
			// the source command too.
			if (num2 >= 19999.0)
			{
				if (fTargetLow > 0f)
				{
					return 20;
				}
				return 19;
			}
			// Magnitudes from 10000 up to 19999 share the (4, 1) split with 1000 to 10000.
			if (num2 >= 10000.0)
			{
				if (fTargetLow >= 0f)
				{
					text3 = string.Format("+{0}", Utility.Float2Str(fTargetLow, 4, 1));
				}
				else
				{
					text3 = string.Format("{0}", Utility.Float2Str(fTargetLow, 4, 1));
				}
			}
			else if (num2 >= 1000.0 && num2 < 10000.0)
			{
				if (fTargetLow >= 0f)
				{
					text3 = string.Format("+{0}", Utility.Float2Str(fTargetLow, 4, 1));
				}
				else
				{
					text3 = string.Format("{0}", Utility.Float2Str(fTargetLow, 4, 1));
				}
			}
			else if (num2 >= 100.0 && num2 < 1000.0)
			{
				if (fTargetLow >= 0f)
				{
					text3 = string.Format("+{0}", Utility.Float2Str(fTargetLow, 3, 2));
				}
				else
				{
					text3 = string.Format("{0}", Utility.Float2Str(fTargetLow, 3, 2));
				}
			}
			else if (num2 >= 10.0 && num2 < 100.0)
			{
				if (fTargetLow >= 0f)
				{
					text3 = string.Format("+{0}", Utility.Float2Str(fTargetLow, 2, 3));
				}
				else
				{
					text3 = string.Format("{0}", Utility.Float2Str(fTargetLow, 2, 3));
				}
			}
			else if (num2 >= 0.0 && num2 < 10.0)
			{
				if (fTargetLow >= 0f)
				{
					text3 = string.Format("+{0}", Utility.Float2Str(fTargetLow, 1, 4));
				}
				else
				{
					text3 = string.Format("{0}", Utility.Float2Str(fTargetLow, 1, 4));
				}
			}
			float num3 = Math.Abs(fTargetHigh);
			if (num3 >= 19999.0)
			{
				if (fTargetHigh > 0f)
				{
					return 20;
				}
				return 19;
			}
			if (num3 >= 10000.0)
			{
				if (fTargetHigh >= 0f)
				{
					text4 = string.Format("+{0}", Utility.Float2Str(fTargetHigh, 4, 1));
				}
				else
				{
					text4 = string.Format("{0}", Utility.Float2Str(fTargetHigh, 4, 1));
				}
			}
			else if (num3 >= 1000.0 && num3 < 10000.0)
			{
				if (fTargetHigh >= 0f)
				{
					text4 = string.Format("+{0}", Utility.Float2Str(fTargetHigh, 4, 1));
				}
				else
				{
					text4 = string.Format("{0}", Utility.Float2Str(fTargetHigh, 4, 1));
				}
			}
			else if (num3 >= 100.0 && num3 < 1000.0)
			{
				if (fTargetHigh >= 0f)
				{
					text4 = string.Format("+{0}", Utility.Float2Str(fTargetHigh, 3, 2));
				}
				else
				{
					text4 = string.Format("{0}", Utility.Float2Str(fTargetHigh, 3, 2));
				}
			}
			else if (num3 >= 10.0 && num3 < 100.0)
			{
				if (fTargetHigh >= 0f)
				{
					text4 = string.Format("+{0}", Utility.Float2Str(fTargetHigh, 2, 3));
				}
				else
				{
					text4 = string.Format("{0}", Utility.Float2Str(fTargetHigh, 2, 3));
				}
			}
			else if (num3 >= 0.0 && num3 < 10.0)
			{
				if (fTargetHigh >= 0f)
				{
					text4 = string.Format("+{0}", Utility.Float2Str(fTargetHigh, 1, 4));
				}
				else
				{
					text4 = string.Format("{0}", Utility.Float2Str(fTargetHigh, 1, 4));
				}
			}
			// Protocols -1 and 0 use DCON text commands, 1 to 3 use Modbus, and any other value
			// returns 13.
			switch (io.useProtocol)
			{
			case -1:
			case 0:
				// Only module type -1 builds and sends commands. For any other type this case
				// sends nothing and 0 is returned.
				if (io.module.moduleType == -1)
				{
					string text5 = string.Empty;
					string descr = string.Empty;
					if (io.module.moduleType == -1)
					{
						// 7014 modules take a '$' prefix, 87016 addresses one channel with "C"
						// plus the hex channel, and the rest use '@'. Command 6 carries the source
						// pair and command 7 the target pair.
						if (io.module.ID.Substring(0, 4) == "7014")
						{
							text5 = string.Format("${0:X2}6{1}", io.netAddress, left);
						}
						else if (io.module.ID == "87016")
						{
							text5 = string.Format("@{0:X2}6C{1:X1}{2}", io.netAddress, chIndex, left);
						}
						else
						{
							text5 = string.Format("@{0:X2}6{1}", io.netAddress, left);
						}
					}
					p.cmd = text5;
					// The offline list is not touched for remote8K modules. Each entry is keyed by
					// the hex code of the command's first character, so '@' gives "40" and '$'
					// gives "24". These match the "406" and "246" prefixes that GetLinearMapConfig
					// rebuilds.
					if (io.hasOfflineCmdList && !io.module.remote8K)
					{
						int num4 = -1;
						string cmdName = string.Empty;
						string descr2 = string.Empty;
						// 87016 stores low and high as separate per-channel entries; 7016 and 7014
						// store one entry holding both values.
						if (io.module.ID == "87016")
						{
							cmdName = string.Format("6C{0:X1}L{1}", chIndex, text);
							descr2 = string.Format("CH{0}_LO_SOURCE_LINEAR_MAP", chIndex);
							io.SetCmd(ref num4, string.Format("{0:X2}", Convert.ToByte(text5[0])), descr2, cmdName, ref descr);
							// A negative position means the entry was not stored.
							Result2 = ((num4 >= 0) ? ((short)0) : ((short)15));
							num4 = -1;
							cmdName = string.Format("6C{0:X1}H{1}", chIndex, text2);
							descr2 = string.Format("CH{0}_HI_SOURCE_LINEAR_MAP", chIndex);
							io.SetCmd(ref num4, string.Format("{0:X2}", Convert.ToByte(text5[0])), descr2, cmdName, ref descr);
							Result2 = ((num4 >= 0) ? ((short)0) : ((short)15));
						}
						else if (io.module.ID.Substring(0, 4) == "7016")
						{
							cmdName = string.Format("6{0}{1}", text, text2);
							descr2 = $"7016_SOURCE_LINEAR_MAP";
							io.SetCmd(ref num4, string.Format("{0:X2}", Convert.ToByte(text5[0])), descr2, cmdName, ref descr);
							Result2 = ((num4 >= 0) ? ((short)0) : ((short)15));
							num4 = -1;
						}
						else if (io.module.ID.Substring(0, 4) == "7014")
						{
							cmdName = string.Format("6{0}{1}", text, text2);
							descr2 = $"7014_SOURCE_LINEAR_MAP";
							io.SetCmd(ref num4, string.Format("{0:X2}", Convert.ToByte(text5[0])), descr2, cmdName, ref descr);
							Result2 = ((num4 >= 0) ? ((short)0) : ((short)15));
						}
					}
					// When offline, no command is sent, so Result2 and descr come from the
					// offline-list step.
					if (!io.isOffline)
					{
						Result2 = io.doDCONCmd(p, ref Result, p.cmd, ref descr, ref responseTime);
					}
					if (Result2 == 0)
					{
						p.responseTime = responseTime;
						p.rec = descr;
						// Any reply that does not start with '!' is reported as 12.
						if (descr[0] != '!')
						{
							Result2 = 12;
						}
					}
					short sourceResult = Result2;
					// Waits 100 ms before the target command; this also happens when offline.
					Thread.Sleep(100);
					if (io.module.moduleType == -1)
					{
						if (io.module.ID.Substring(0, 4) == "7014")
						{
							text5 = string.Format("${0:X2}7{1}", io.netAddress, text3 + text4);
						}
						else if (io.module.ID == "87016")
						{
							text5 = string.Format("@{0:X2}7C{1:X1}{2}", io.netAddress, chIndex, text3 + text4);
						}
						else
						{
							text5 = string.Format("@{0:X2}7{1}", io.netAddress, text3 + text4);
						}
					}
					p.cmd = text5;
					if (io.hasOfflineCmdList && !io.module.remote8K)
					{
						int num5 = -1;
						string cmdName2 = string.Empty;
						string descr3 = string.Empty;
						if (io.module.ID == "87016")
						{
							cmdName2 = string.Format("7C{0:X1}L{1}", chIndex, text3);
							descr3 = string.Format("CH{0}_LO_TARGET_LINEAR_MAP", chIndex);
							io.SetCmd(ref num5, string.Format("{0:X2}", Convert.ToByte(text5[0])), descr3, cmdName2, ref descr);
							Result2 = ((num5 >= 0) ? ((short)0) : ((short)15));
							num5 = -1;
							cmdName2 = string.Format("7C{0:X1}H{1}", chIndex, text4);
							descr3 = string.Format("CH{0}_HI_TARGET_LINEAR_MAP", chIndex);
							io.SetCmd(ref num5, string.Format("{0:X2}", Convert.ToByte(text5[0])), descr3, cmdName2, ref descr);
							Result2 = ((num5 >= 0) ? ((short)0) : ((short)15));
						}
						else if (io.module.ID.Substring(0, 4) == "7016")
						{
							cmdName2 = string.Format("7{0}{1}", text3, text4);
							descr3 = $"7016_TARGET_LINEAR_MAP";
							io.SetCmd(ref num5, string.Format("{0:X2}", Convert.ToByte(text5[0])), descr3, cmdName2, ref descr);
							Result2 = ((num5 >= 0) ? ((short)0) : ((short)15));
						}
						else if (io.module.ID.Substring(0, 4) == "7014")
						{
							cmdName2 = string.Format("7{0}{1}", text3, text4);
							descr3 = $"7014_TARGET_LINEAR_MAP";
							io.SetCmd(ref num5, string.Format("{0:X2}", Convert.ToByte(text5[0])), descr3, cmdName2, ref descr);
							Result2 = ((num5 >= 0) ? ((short)0) : ((short)15));
						}
					}
					if (!io.isOffline)
					{
						// Result2 is reassigned here; a target success still keeps any source
						// step error.
						Result2 = io.doDCONCmd(p, ref Result, p.cmd, ref descr, ref responseTime);
					}
					if (Result2 == 0)
					{
						p.responseTime = responseTime;
						p.rec = descr;
						if (descr[0] != '!')
						{
							Result2 = 12;
						}
					}
					if (Result2 == 0)
					{
						Result2 = sourceResult;
					}
				}
				break;
			case 1:
			case 2:
			case 3:
			{
				// Function 16 is Write Multiple Registers. Four registers from 160 (0x00A0) hold
				// source low, source high, target low and target high, in that order.
				ushort num6 = 16;
				ushort startAddr = 160;
				// When the table has no entry, the defaults are still written after the log line.
				if (!ModbusTable.GetModbus(io, ref p, ref num6, ref startAddr))
				{
					Document.TLog(io.module.ID, p.cmdName + " not supported");
					ushort[] array = new ushort[4];
					short data = 4;
					// The cast drops the fraction, so 12.7 is written as 12.
					array[0] = (ushort)(int)fSourceLow;
					array[1] = (ushort)(int)fSourceHigh;
					array[2] = (ushort)(int)fTargetLow;
					array[3] = (ushort)(int)fTargetHigh;
					Result2 = ModFun.modWriteRegisters(io, ref p, startAddr, data, array);
				}
				else
				{
					ushort[] array2 = new ushort[4];
					short data2 = 4;
					array2[0] = (ushort)(int)fSourceLow;
					array2[1] = (ushort)(int)fSourceHigh;
					array2[2] = (ushort)(int)fTargetLow;
					array2[3] = (ushort)(int)fTargetHigh;
					Result2 = ModFun.modWriteRegisters(io, ref p, startAddr, data2, array2);
				}
				break;
			}
			default:
				Result2 = 13;
				break;
			}
			return Result2;
		}

		/// <summary>
		/// Reads the source pair and then the target pair. For DCON, a successful read also
		/// rewrites the stored offline entries. For Modbus, it updates the description and, before
		/// the first update has finished, the stored SET command. Return codes match
		/// SetLinearMapConfig, except that every protocol value of 1 or more goes to Modbus.
		/// </summary>
		public static short GetLinearMapConfig(CIO io, ref CmdDebug p, short chIndex, ref float fSourceLow, ref float fSourceHigh, ref float fTargetLow, ref float fTargetHigh)
		{
			short Result = 0;
			short responseTime = 0;
			short Result2 = 0;
			int cmdPos = -1;
			string cmd = string.Empty;
			string descr = string.Empty;
			p.cmdType = 10;
			p.cmdName = Var.CHStr(chIndex) + "LINEAR_MAP_CONFIG";
			if (io.useProtocol < 1)
			{
				string text = string.Empty;
				string text2 = string.Empty;
				if (io.module.moduleType == -1)
				{
					// 7014 reads with command 3 for the source pair and 5 for the target pair, not
					// the 6 and 7 used to set them.
					if (io.module.ID.Substring(0, 4) == "7014")
					{
						text = $"${io.netAddress:X2}3";
					}
					else if (io.module.ID == "87016")
					{
						text = $"@{io.netAddress:X2}6C{chIndex:X1}";
					}
					else
					{
						text = $"@{io.netAddress:X2}6";
					}
				}
				p.cmd = text;
				// From the stored entry, a reply is built in text2. When offline, this stands as
				// the module's answer.
				if (io.hasOfflineCmdList && !io.module.remote8K)
				{
					cmdPos = -1;
					string descr2 = string.Empty;
					string text3 = string.Empty;
					cmd = string.Empty;
					string text4 = string.Empty;
					string text5 = string.Empty;
					if (io.module.ID == "87016")
					{
						descr2 = $"CH{chIndex}_LO_SOURCE_LINEAR_MAP";
						cmd = io.GetCmd(descr2, ref cmdPos);
						if (cmd == string.Empty || cmdPos < 0)
						{
							Result2 = 15;
						}
						else
						{
							// Stored entries end in "21F". Its "21" converts to '!', which is the
							// first character the reply check below requires.
							text3 = Convert.ToChar(Convert.ToByte(cmd.Substring(cmd.Length - 3, 2), 16)).ToString();
							// Offset 6 skips "406C", one channel character and "L", then takes the
							// 7-character value. This assumes a one-character channel.
							text4 = cmd.Substring(6, 7);
							text2 = $"{text3}{io.netAddress:X2}{text4}";
							Result2 = 0;
						}
						cmdPos = -1;
						descr2 = $"CH{chIndex}_HI_SOURCE_LINEAR_MAP";
						cmd = io.GetCmd(descr2, ref cmdPos);
						if (cmd == string.Empty || cmdPos < 0)
						{
							Result2 = 15;
						}
						else
						{
							text3 = Convert.ToChar(Convert.ToByte(cmd.Substring(cmd.Length - 3, 2), 16)).ToString();
							text5 = cmd.Substring(6, 7);
							text2 += text5;
							Result2 = 0;
						}
					}
					else if (io.module.ID.Substring(0, 4) == "7016")
					{
						descr2 = $"7016_SOURCE_LINEAR_MAP";
						cmd = io.GetCmd(descr2, ref cmdPos);
						if (cmd == string.Empty || cmdPos < 0)
						{
							Result2 = 15;
						}
						else
						{
							text3 = Convert.ToChar(Convert.ToByte(cmd.Substring(cmd.Length - 3, 2), 16)).ToString();
							// Offset 3 skips the "406" or "246" prefix and takes both 7-character
							// values together.
							text4 = cmd.Substring(3, 14);
							text2 = $"{text3}{io.netAddress:X2}{text4}";
							Result2 = 0;
						}
					}
					else if (io.module.ID.Substring(0, 4) == "7014")
					{
						descr2 = $"7014_SOURCE_LINEAR_MAP";
						cmd = io.GetCmd(descr2, ref cmdPos);
						if (cmd == string.Empty || cmdPos < 0)
						{
							Result2 = 15;
						}
						else
						{
							text3 = Convert.ToChar(Convert.ToByte(cmd.Substring(cmd.Length - 3, 2), 16)).ToString();
							text4 = cmd.Substring(3, 14);
							text2 = $"{text3}{io.netAddress:X2}{text4}";
							Result2 = 0;
						}
					}
				}
				if (!io.isOffline)
				{
					// When online, the module's reply overwrites the built text in text2.
					Result2 = io.doDCONCmd(p, ref Result, p.cmd, ref text2, ref responseTime);
				}
				if (Result2 == 0)
				{
					p.responseTime = responseTime;
					p.rec = text2;
					if (text2[0] == '!')
					{
						// Reply layout is '!', a 2-character address, then two 7-character values
						// at offsets 3 and 10, parsed with Var.provider.
						fSourceLow = Convert.ToSingle(text2.Substring(3, 7), Var.provider);
						fSourceHigh = Convert.ToSingle(text2.Substring(10, 7), Var.provider);
						if (io.hasOfflineCmdList && !io.module.remote8K)
						{
							cmdPos = -1;
							string cmdName = string.Empty;
							string text7 = string.Empty;
							cmd = (descr = string.Empty);
							if (io.module.ID == "87016")
							{
								cmdName = string.Format("CH{0}_LO_SOURCE_LINEAR_MAP", chIndex);
								// GetCmd is called only to find cmdPos; the text it returns is
								// replaced on the next line.
								text7 = io.GetCmd(cmdName, ref cmdPos);
								string text8 = text2.Substring(3, 7);
								// Rebuilds the stored entries from the module's reply, so the
								// offline list matches the device.
								text7 = "406C" + chIndex + "L" + text8 + "21F";
								io.UpdateCmd(ref cmdPos, cmdName, text7);
								descr = fSourceLow.ToString();
								io.UpdateDescr(ref io, cmdName, descr);
								cmdPos = -1;
								cmdName = string.Format("CH{0}_HI_SOURCE_LINEAR_MAP", chIndex);
								text7 = io.GetCmd(cmdName, ref cmdPos);
								text8 = text2.Substring(10, 7);
								text7 = "406C" + chIndex + "H" + text8 + "21F";
								io.UpdateCmd(ref cmdPos, cmdName, text7);
								descr = fSourceHigh.ToString();
								io.UpdateDescr(ref io, cmdName, descr);
							}
							else if (io.module.ID.Substring(0, 4) == "7016")
							{
								cmdName = string.Format("7016_SOURCE_LINEAR_MAP");
								text7 = io.GetCmd(cmdName, ref cmdPos);
								string value = text2.Substring(3);
								text7 = $"406{value}21F";
								io.UpdateCmd(ref cmdPos, cmdName, text7);
								descr = $"Sourc Low {fSourceLow}, Sourc High {fSourceHigh}";
								io.UpdateDescr(ref io, cmdName, descr);
							}
							else if (io.module.ID.Substring(0, 4) == "7014")
							{
								cmdName = string.Format("7014_SOURCE_LINEAR_MAP");
								text7 = io.GetCmd(cmdName, ref cmdPos);
								string value2 = text2.Substring(3);
								text7 = $"246{value2}21F";
								io.UpdateCmd(ref cmdPos, cmdName, text7);
								descr = $"Sourc Low {fSourceLow}, Sourc High {fSourceHigh}";
								io.UpdateDescr(ref io, cmdName, descr);
							}
						}
						Result2 = 0;
					}
					else
					{
						Result2 = 12;
					}
				}
				// The target read reuses text2; a target success still keeps any source error.
				short sourceResult = Result2;
				if (io.module.moduleType == -1)
				{
					if (io.module.ID.Substring(0, 4) == "7014")
					{
						text = $"${io.netAddress:X2}5";
					}
					else if (io.module.ID == "87016")
					{
						text = $"@{io.netAddress:X2}7C{chIndex:X1}";
					}
					else
					{
						text = $"@{io.netAddress:X2}7";
					}
				}
				p.cmd = text;
				if (io.hasOfflineCmdList && !io.module.remote8K)
				{
					cmdPos = -1;
					string descr3 = string.Empty;
					string text9 = string.Empty;
					cmd = string.Empty;
					string text10 = string.Empty;
					string text11 = string.Empty;
					if (io.module.ID == "87016")
					{
						descr3 = $"CH{chIndex}_LO_TARGET_LINEAR_MAP";
						cmd = io.GetCmd(descr3, ref cmdPos);
						if (cmd == string.Empty || cmdPos < 0)
						{
							Result2 = 15;
						}
						else
						{
							text9 = Convert.ToChar(Convert.ToByte(cmd.Substring(cmd.Length - 3, 2), 16)).ToString();
							text10 = cmd.Substring(6, 7);
							text2 = $"{text9}{io.netAddress:X2}{text10}";
							Result2 = 0;
						}
						cmdPos = -1;
						descr3 = $"CH{chIndex}_HI_TARGET_LINEAR_MAP";
						cmd = io.GetCmd(descr3, ref cmdPos);
						if (cmd == string.Empty || cmdPos < 0)
						{
							Result2 = 15;
						}
						else
						{
							text9 = Convert.ToChar(Convert.ToByte(cmd.Substring(cmd.Length - 3, 2), 16)).ToString();
							text11 = cmd.Substring(6, 7);
							text2 += text11;
							Result2 = 0;
						}
					}
					else if (io.module.ID.Substring(0, 4) == "7016")
					{
						descr3 = $"7016_TARGET_LINEAR_MAP";
						cmd = io.GetCmd(descr3, ref cmdPos);
						if (cmd == string.Empty || cmdPos < 0)
						{
							Result2 = 15;
						}
						else
						{
							text9 = Convert.ToChar(Convert.ToByte(cmd.Substring(cmd.Length - 3, 2), 16)).ToString();
							text10 = cmd.Substring(3, 14);
							text2 = $"{text9}{io.netAddress:X2}{text10}";
							Result2 = 0;
						}
					}
					else if (io.module.ID.Substring(0, 4) == "7014")
					{
						descr3 = $"7014_TARGET_LINEAR_MAP";
						cmd = io.GetCmd(descr3, ref cmdPos);
						if (cmd == string.Empty || cmdPos < 0)
						{
							Result2 = 15;
						}
						else
						{
							text9 = Convert.ToChar(Convert.ToByte(cmd.Substring(cmd.Length - 3, 2), 16)).ToString();
							text10 = cmd.Substring(3, 14);
							text2 = $"{text9}{io.netAddress:X2}{text10}";
							Result2 = 0;
						}
					}
				}
				if (!io.isOffline)
				{
					Result2 = io.doDCONCmd(p, ref Result, p.cmd, ref text2, ref responseTime);
				}
				if (Result2 == 0)
				{
					p.responseTime = responseTime;
					p.rec = text2;
					if (text2[0] == '!')
					{
						fTargetLow = Convert.ToSingle(text2.Substring(3, 7), Var.provider);
						fTargetHigh = Convert.ToSingle(text2.Substring(10, 7), Var.provider);
						if (io.hasOfflineCmdList && !io.module.remote8K)
						{
							cmdPos = -1;
							string cmdName2 = string.Empty;
							string text12 = string.Empty;
							cmd = (descr = string.Empty);
							if (io.module.ID == "87016")
							{
								cmdName2 = $"CH{chIndex}_LO_TARGET_LINEAR_MAP";
								text12 = io.GetCmd(cmdName2, ref cmdPos);
								string text13 = text2.Substring(3, 7);
								text12 = "407C" + chIndex + "L" + text13 + "21F";
								io.UpdateCmd(ref cmdPos, cmdName2, text12);
								descr = fTargetLow.ToString();
								io.UpdateDescr(ref io, cmdName2, descr);
								cmdPos = -1;
								cmdName2 = $"CH{chIndex}_HI_TARGET_LINEAR_MAP";
								text12 = io.GetCmd(cmdName2, ref cmdPos);
								text13 = text2.Substring(10, 7);
								text12 = "407C" + chIndex + "H" + text13 + "21F";
								io.UpdateCmd(ref cmdPos, cmdName2, text12);
								descr = fTargetHigh.ToString();
								io.UpdateDescr(ref io, cmdName2, descr);
							}
							else if (io.module.ID.Substring(0, 4) == "7016")
							{
								cmdName2 = $"7016_TARGET_LINEAR_MAP";
								text12 = io.GetCmd(cmdName2, ref cmdPos);
								string value3 = text2.Substring(3);
								text12 = $"407{value3}21F";
								io.UpdateCmd(ref cmdPos, cmdName2, text12);
								descr = $"Target Low {fTargetLow}, Target High {fTargetHigh}";
								io.UpdateDescr(ref io, cmdName2, descr);
							}
							if (io.module.ID.Substring(0, 4) == "7014")
							{
								cmdName2 = $"7014_TARGET_LINEAR_MAP";
								text12 = io.GetCmd(cmdName2, ref cmdPos);
								string value4 = text2.Substring(3);
								text12 = $"247{value4}21F";
								io.UpdateCmd(ref cmdPos, cmdName2, text12);
								descr = $"Target Low {fTargetLow}, Target High {fTargetHigh}";
								io.UpdateDescr(ref io, cmdName2, descr);
							}
						}
						Result2 = 0;
					}
					else
					{
						Result2 = 12;
					}
				}
				if (Result2 == 0)
				{
					Result2 = sourceResult;
				}
			}
			else
			{
				// Function 3 is Read Holding Registers, reading four registers from 160 (0x00A0).
				ushort num = 3;
				ushort startAddr = 160;
				if (!ModbusTable.GetModbus(io, ref p, ref num, ref startAddr))
				{
					Document.TLog(io.module.ID, p.cmdName + " not supported");
					// The frame holds address, function, start 00 A0 and count 00 04.
					p.cmd = $"{io.netAddress:X2} {num:X2} 00 A0 00 04";
					byte[] data = Protocol.ModbusStrToByte(p.cmd);
					byte[] array = new byte[1024];
					Result2 = io.doModbusCmd(p, (short)data.Length, data, ref Result, array, ref responseTime);
					if (Result2 == 0)
					{
						// Response bytes 0-2 are address, function and byte count. Each register
						// is big-endian and read as signed, so FF F6 becomes -10.
						fSourceLow = (short)(array[3] * 256 + array[4]);
						fSourceHigh = (short)(array[5] * 256 + array[6]);
						fTargetLow = (short)(array[7] * 256 + array[8]);
						fTargetHigh = (short)(array[9] * 256 + array[10]);
						p.responseTime = responseTime;
						p.rec = Protocol.ModbusByteToStr(array, Result);
						Result2 = 0;
					}
					else
					{
						p.responseTime = responseTime;
						p.rec = Protocol.ModbusByteToStr(array, Result);
					}
				}
				else
				{
					ushort[] array2 = new ushort[14];
					Result2 = ModFun.modReadRegisters(io, ref p, num, startAddr, 4, array2);
					if (Result2 == 0)
					{
						fSourceLow = (short)array2[0];
						fSourceHigh = (short)array2[1];
						fTargetLow = (short)array2[2];
						fTargetHigh = (short)array2[3];
					}
				}
				// This also runs after a failed read, in which case it shows the values the caller
				// passed in.
				descr = $"Source Low {fSourceLow}, Source High {fSourceHigh}, Target Low {fTargetLow}, Target High {fTargetHigh}";
				io.UpdateDescr(ref io, p.cmdName, descr);
				// Until the first update finishes, the values just read successfully go to
				// SetLinearMapConfig with io.TT as the range code. Its return code is not used, and
				// for protocols 1-3 it writes the registers back.
				if (!io.hasFinishFirstUpdate && Result2 == 0)
				{
					p.needUpdateSetCmd = true;
					CmdDebug p2 = new CmdDebug("SET");
					SetLinearMapConfig(io, ref p2, io.TT, chIndex, fSourceLow, fSourceHigh, fTargetLow, fTargetHigh);
					p.needUpdateSetCmd = false;
				}
			}
			return Result2;
		}
    }
}
