/*
 * Reads and writes sensor settings on a device: the NH3 and TVOC offsets, the leakage index, the
 * beeper setting, each channel's leakage or wire alarm mode, and clearing of alarm latches. Every
 * method fills the CmdDebug p with a command type, name, sent text and reply, branches on
 * io.useProtocol between DCON-style ASCII commands and Modbus (TCP, UDP, RTU), and returns an
 * eReturnValue code as a short. With an offline command list (io.hasOfflineCmdList and not
 * remote8K), setters record the sent command under a keyword through SetCmd. Getters rebuild a
 * reply from the stored entry through GetCmd, and after a read they rewrite it as "40" + code +
 * value + "21F" through UpdateCmd and set readable text through UpdateDescr. When io.isOffline is
 * set, the device is not contacted and the list's result stands. The Modbus paths use fixed
 * register or coil numbers, some of which ModbusTool.GetModbusCmd can replace through its ref
 * arguments.
 */
using System;

namespace LANNOTRA
{
	/// <summary>
	/// Transmission protocol communication commands
	/// </summary>
	public static partial class AIProtocol
	{
		#region SENSOR
		//NH3-A [O]Offset 
		public static short Set_NH3_Offset(CIO io, ref CmdDebug p, double offset)
		{
			// Writes the NH3 offset; rtnState starts at 0 and each later stage overwrites it, so
			// the last stage that runs decides the returned code.
			short bytes_returned = 0;
			short time = 0;
			short rtnState = 0;

			//Command type
			p.cmdType = 11;
			p.cmdName = "SENSOR_NH3_OFFSET";

			// fDCON and fAUTO both take the ASCII command path, the three Modbus kinds go through
			// ModFun, and any other protocol returns ERR_PORTFORMAT without contacting the device.
			switch (io.useProtocol)
			{
				case (int)MStatus.fDCON:
				case (int)MStatus.fAUTO:
					#region DCON

					// On the DCON path a module that is not mDCON gets nothing sent, and rtnState
					// stays 0.
					if (io.module.moduleType == (int)MStatus.mDCON)
					{
						string sendStr = string.Empty, receiveStr = string.Empty;

						if (io.module.moduleType == (int)MStatus.mDCON)
						{
							// A zero or positive offset gets an explicit '+' before the text from
							// Utility.Double2Str; a negative one gets no sign added here, so
							// Double2Str's text is sent as it comes, after "@", the two-digit hex
							// address and "NO".
							if (offset >= 0)
								sendStr = string.Format("@{0:X2}NO+{1}", io.netAddress, Utility.Double2Str(offset, 5, 0));
							else
								sendStr = string.Format("@{0:X2}NO{1}", io.netAddress, Utility.Double2Str(offset, 5, 0));
						}

						p.cmd = sendStr;

						// The stored content is the command without "@" and the two address
						// digits, so "@01NO+..." is kept as "NO+...". The prefix argument is the
						// hex code of the first character, "40" for '@'.
						if (io.hasOfflineCmdList && !io.module.remote8K)
						{
							int idx = -1;
							string content = string.Empty;

							content = sendStr.Substring(3);

							string keyWord = "SENSOR_NH3_OFFSET";
							io.SetCmd(ref idx, string.Format("{0:X2}", Convert.ToByte(sendStr[0])), keyWord, content, ref receiveStr);

							// A negative idx from SetCmd means no entry was written and turns into
							// ERR_RECFILE.
							if (idx < 0)
								rtnState = (int)eReturnValue.ERR_RECFILE;
							else
								rtnState = (int)eReturnValue.RETURN_PASS;
						}

						// Only a connected module is sent the command; doDCONCmd's code replaces
						// the offline-list result, while offline that result stands.
						if (!io.isOffline)
						{
							rtnState = io.doDCONCmd(p, ref bytes_returned, p.cmd, ref receiveStr, ref time);
						}

						// The reply is checked only when rtnState is 0 here; one that does not
						// open with the EXCLAMATION character becomes ERR_RECFORMAT. receiveStr[0]
						// needs a non-empty reply or indexing throws IndexOutOfRangeException.
						if (rtnState == 0)
						{
							p.responseTime = time;
							p.rec = receiveStr;
							if (receiveStr[0] != (int)ICPDevice.AChar.EXCLAMATION )
							{
								rtnState = (int)eReturnValue.ERR_RECFORMAT; 
							}
							else
							{
								rtnState = (int)eReturnValue.RETURN_PASS;
							}
						}
					}
					#endregion
					break;
				case (int)MStatus.fTCP:
				case (int)MStatus.fUDP:
				case (int)MStatus.fRTU:
					#region MODBUS
					ushort startAddress = 0;
					ushort quantity = 6;
					string comment = string.Empty;

					// Register 448 holds the offset as signed hundredths. Math.Round sends a
					// midpoint to the even neighbour, so 0.125 gives 12.5 and is written as 12,
					// and -1.25 is written as -125.
					startAddress = 448;
					rtnState = ModFun.modWriteInt(io, ref p, startAddress, (short)Math.Round(offset * 100));

					if (rtnState == 0)
					{
						rtnState = (int)eReturnValue.RETURN_PASS;
					}
					#endregion
					break;
				default:
					rtnState = (int)eReturnValue.ERR_PORTFORMAT;
					break;
			}
			return rtnState;
		}

		/// <summary>
		/// Reads the NH3 offset into offset, from the device or from the offline command list, and
		/// refreshes the stored entry and its description after a reply. It pairs with
		/// Set_NH3_Offset through the keyword "SENSOR_NH3_OFFSET" and Modbus register 448.
		/// </summary>
		public static short Get_NH3_Offset(CIO io, ref CmdDebug p, ref double offset)
		{
			short bytes_returned = 0;
			short time = 0;
			short rtnState = 0;
			int idx = -1;
			string temp = string.Empty;
			string keyWord = string.Empty;
			string content = string.Empty;

			//Command type
			p.cmdType = (int)ICMDType.GET_EC;
			p.cmdName = "SENSOR_NH3_OFFSET";

			switch (io.useProtocol)
			{
				case (int)MStatus.fDCON:
				case (int)MStatus.fAUTO:
					#region DCON

					if (io.module.moduleType == (int)MStatus.mDCON)
					{
						string sendStr = string.Empty, receiveStr = string.Empty;

						if (io.module.moduleType == (int)MStatus.mDCON)
						{
							// The read command is the set command without a value, "@01NO" for
							// address 1.
							sendStr = string.Format("@{0:X2}NO", io.netAddress);
						}

						p.cmd = sendStr;

						idx = -1;
						if (io.hasOfflineCmdList && !io.module.remote8K)
						{
							keyWord = "SENSOR_NH3_OFFSET";
							content = io.GetCmd(keyWord, ref idx);
							// An empty entry or a negative idx from GetCmd means nothing is stored
							// under this keyword, giving ERR_RECFILE.
							if (content == string.Empty || idx < 0)
								rtnState = (int)eReturnValue.ERR_RECFILE;
							else
							{
								// Rebuilds a reply from an entry laid out as "40NO" + value +
								// "21F": the two characters before the last one, "21", read as hex
								// give '!', and the seven characters after "40NO" are the value.
								// For address 1 the result is "!01" followed by those seven
								// characters; a shorter entry makes Substring throw
								// ArgumentOutOfRangeException.
								var address = Convert.ToChar(Convert.ToByte(content.Substring(content.Length - 3, 2), 16)).ToString();
								var option = content.Substring(4, 7);
								receiveStr = string.Format("{0}{1:X2}{2}", address, io.netAddress, option);
								rtnState = (int)eReturnValue.RETURN_PASS;
							}
						}

						if (!io.isOffline)
						{
							rtnState = io.doDCONCmd(p, ref bytes_returned, p.cmd, ref receiveStr, ref time);
						}


						// Offline, rtnState here is the result of the list step; online it is
						// doDCONCmd's.
						if (rtnState == 0)
						{
							p.responseTime = time;
							p.rec = receiveStr;
							if (receiveStr[0] != (int)ICPDevice.AChar.EXCLAMATION )
							{
								rtnState = (int)eReturnValue.ERR_RECFORMAT; 
							}
							else
							{
								offset = Convert.ToDouble(receiveStr.Substring(3));
							}

							#region update cmd file
							// The stored entry is rewritten as "40NO" + value + "21F", the layout
							// the offline rebuild above reads back, and the description becomes
							// the parsed offset as text.
							if (io.hasOfflineCmdList && !io.module.remote8K)
							{
								idx = -1;
								keyWord = "SENSOR_NH3_OFFSET";
								content = io.GetCmd(keyWord, ref idx);

								string option = receiveStr.Substring(3);
								content = string.Concat("40NO", option, "21F");
								temp = io.UpdateCmd(ref idx, keyWord, content);

								receiveStr = offset.ToString();
								io.UpdateDescr(ref io, keyWord, receiveStr);
							}
							#endregion
						}
					}
					#endregion
					break;
				case (int)MStatus.fTCP:
				case (int)MStatus.fUDP:
				case (int)MStatus.fRTU:
					#region MODBUS
					ushort startAddress = 0;
					ushort quantity = 3;
					string comment = string.Empty;

					// Reads back register 448, the one Set_NH3_Offset writes. Casting the unsigned
					// word to short restores the sign: raw 65411 becomes -125, an offset of -1.25.
					startAddress = 448;
					ushort rtn = 0;
					rtnState = ModFun.modReadInt(io, ref p, quantity, startAddress, ref rtn);

					if (rtnState == 0)
					{
						offset = (short)rtn / 100.0;

						// The description is keyed by p.cmdName and holds the offset in its
						// default ToString form.
						temp = offset.ToString();
						io.UpdateDescr(ref io, p.cmdName, temp);
					}
					#endregion
					break;
				default:
					rtnState = (int)eReturnValue.ERR_PORTFORMAT;
					break;
			}
			return rtnState;
		}

		//TVOC-A [O]Offset 
		public static short Get_TVOC_Offset(CIO io, ref CmdDebug p, ref double offset)
		{
			// Reads the TVOC offset the way Get_NH3_Offset reads the NH3 one, with command code
			// "VO", keyword "SENSOR_TVOC_OFFSET" and Modbus register 449. Here the stored entry is
			// refreshed only inside the branch where the reply passed the EXCLAMATION check.
			short bytes_returned = 0;
			short time = 0;
			short rtnState = 0;
			int idx = -1;
			string temp = string.Empty;
			string keyWord = string.Empty;
			string content = string.Empty;

			//Command type
			p.cmdType = (int)ICMDType.GET_EC;
			p.cmdName = "SENSOR_TVOC_OFFSET";

			switch (io.useProtocol)
			{
				case (int)MStatus.fDCON:
				case (int)MStatus.fAUTO:
					#region DCON

					if (io.module.moduleType == (int)MStatus.mDCON)
					{
						string sendStr = string.Empty, receiveStr = string.Empty;

						if (io.module.moduleType == (int)MStatus.mDCON)
						{
							sendStr = string.Format("@{0:X2}VO", io.netAddress);
						}

						p.cmd = sendStr;

						idx = -1;
						if (io.hasOfflineCmdList && !io.module.remote8K)
						{
							keyWord = "SENSOR_TVOC_OFFSET";
							content = io.GetCmd(keyWord, ref idx);
							if (content == string.Empty || idx < 0)
								rtnState = (int)eReturnValue.ERR_RECFILE;
							else
							{
								// Same rebuild as for NH3, from an entry "40VO" + value + "21F":
								// "21" before the last character becomes '!', and the seven
								// characters after "40VO" are the value.
								var address = Convert.ToChar(Convert.ToByte(content.Substring(content.Length - 3, 2), 16)).ToString();
								var option = content.Substring(4, 7);
								receiveStr = string.Format("{0}{1:X2}{2}", address, io.netAddress, option);
								rtnState = (int)eReturnValue.RETURN_PASS;
							}
						}

						if (!io.isOffline)
						{
							rtnState = io.doDCONCmd(p, ref bytes_returned, p.cmd, ref receiveStr, ref time);
						}


						if (rtnState == 0)
						{
							p.responseTime = time;
							p.rec = receiveStr;
							if (receiveStr[0] != (int)ICPDevice.AChar.EXCLAMATION )
							{
								rtnState = (int)eReturnValue.ERR_RECFORMAT; 
							}
							else
							{
								// The offset is parsed from the text after the first character and
								// the two address digits.
								offset = Convert.ToDouble(receiveStr.Substring(3));

								#region update cmd file
								if (io.hasOfflineCmdList && !io.module.remote8K)
								{
									idx = -1;
									keyWord = "SENSOR_TVOC_OFFSET";
									content = io.GetCmd(keyWord, ref idx);

                                    string option = receiveStr.Substring(3);
									// Stores the value in the same layout the offline rebuild
									// reads, so a later offline read returns this value.
									content = string.Concat("40VO", option, "21F");
									temp = io.UpdateCmd(ref idx, keyWord, content);

									receiveStr = offset.ToString();
									io.UpdateDescr(ref io, keyWord, receiveStr);
								}
								#endregion
							}
						}
					}
					#endregion
					break;
				case (int)MStatus.fTCP:
				case (int)MStatus.fUDP:
				case (int)MStatus.fRTU:
					#region MODBUS
					ushort startAddress = 0;
					ushort quantity = 3;
					string comment = string.Empty;

					// Register 449 follows the NH3 offset's 448; the word is read as signed
					// hundredths, so raw 250 gives 2.5.
					startAddress = 449;
					ushort rtn = 0;
					rtnState = ModFun.modReadInt(io, ref p, quantity, startAddress, ref rtn);

					if (rtnState == 0)
					{
						offset = (short)rtn / 100.0;

						temp = offset.ToString();
						io.UpdateDescr(ref io, p.cmdName, temp);
					}
					#endregion
					break;
				default:
					rtnState = (int)eReturnValue.ERR_PORTFORMAT;
					break;
			}
			return rtnState;
		}

		/// <summary>
		/// Writes the TVOC offset as the counterpart of Set_NH3_Offset, using command code "VO",
		/// keyword "SENSOR_TVOC_OFFSET" and Modbus register 449, the register Get_TVOC_Offset
		/// reads.
		/// </summary>
		public static short Set_TVOC_Offset(CIO io, ref CmdDebug p, double offset)
		{
			short bytes_returned = 0;
			short time = 0;
			short rtnState = 0;

			//Command type
			p.cmdType = 11;
			p.cmdName = "SENSOR_TVOC_OFFSET";

			switch (io.useProtocol)
			{
				case (int)MStatus.fDCON:
				case (int)MStatus.fAUTO:
					#region DCON

					if (io.module.moduleType == (int)MStatus.mDCON)
					{
						string sendStr = string.Empty, receiveStr = string.Empty;

						if (io.module.moduleType == (int)MStatus.mDCON)
						{
							// As for NH3, only a zero or positive value gets the '+' added before
							// the Double2Str text.
							if (offset >= 0)
								sendStr = string.Format("@{0:X2}VO+{1}", io.netAddress, Utility.Double2Str(offset, 5, 0));
							else
								sendStr = string.Format("@{0:X2}VO{1}", io.netAddress, Utility.Double2Str(offset, 5, 0));
						}

						p.cmd = sendStr;

						if (io.hasOfflineCmdList && !io.module.remote8K)
						{
							int idx = -1;
							string content = string.Empty;

							content = sendStr.Substring(3);

							string keyWord = "SENSOR_TVOC_OFFSET";
							// The entry is stored without "@" and the address, with "40", the hex
							// code of '@', passed as its prefix.
							io.SetCmd(ref idx, string.Format("{0:X2}", Convert.ToByte(sendStr[0])), keyWord, content, ref receiveStr);

							if (idx < 0)
								rtnState = (int)eReturnValue.ERR_RECFILE;
							else
								rtnState = (int)eReturnValue.RETURN_PASS;
						}

						if (!io.isOffline)
						{
							rtnState = io.doDCONCmd(p, ref bytes_returned, p.cmd, ref receiveStr, ref time);
						}

						if (rtnState == 0)
						{
							p.responseTime = time;
							p.rec = receiveStr;
							if (receiveStr[0] != (int)ICPDevice.AChar.EXCLAMATION )
							{
								rtnState = (int)eReturnValue.ERR_RECFORMAT; 
							}
							else
							{
								rtnState = (int)eReturnValue.RETURN_PASS;
							}
						}
					}
					#endregion
					break;
				case (int)MStatus.fTCP:
				case (int)MStatus.fUDP:
				case (int)MStatus.fRTU:
					#region MODBUS
					ushort startAddress = 0;
					ushort quantity = 6;
					string comment = string.Empty;

					startAddress = 449;
					// Scaled by 100 and rounded to short. For example, 0.5 is written as 50.
					rtnState = ModFun.modWriteInt(io, ref p, startAddress, (short)Math.Round(offset * 100));

					if (rtnState == 0)
					{
						rtnState = (int)eReturnValue.RETURN_PASS;
					}
					#endregion
					break;
				default:
					rtnState = (int)eReturnValue.ERR_PORTFORMAT;
					break;
			}
			return rtnState;
		}



		//LT()                                                                   
		//LTVzz[CHK](CRLF/LF)                                                    
		//zz = Leakage Index (Readback Only) , Range =01 ~ 99 
		public static short GetLeakIndex(CIO io, ref CmdDebug p, short enSoftConfig, ref short lIndex)
		{
			// Reads the leakage index into lIndex. enSoftConfig 1 asks with "LT" as a GET_EC
			// command and may use the offline list. Any other value asks with "LTV", sets cmdType
			// to -1 and never touches the list.
			short bytes_returned = 0;
			short time = 0;
			short rtnState = 0;
			int idx = -1;
			string temp = string.Empty;
			string keyWord = string.Empty;
			string content = string.Empty;

			//Command type
			p.cmdName = "LEAKAGE_INDEX";

			switch (io.useProtocol)
			{
				case (int)MStatus.fDCON:
				case (int)MStatus.fAUTO:
					#region DCON

					if (io.module.moduleType == (int)MStatus.mDCON)
					{
						string sendStr = string.Empty, receiveStr = string.Empty;

						if (io.module.moduleType == (int)MStatus.mDCON)
						{
							if (enSoftConfig == 1)
							{
								p.cmdType = (int)ICMDType.GET_EC;
								sendStr = string.Format("@{0:X2}LT", io.netAddress);
							}
							else
							{
								p.cmdType = -1;
								sendStr = string.Format("@{0:X2}LTV", io.netAddress);
							}
						}

						p.cmd = sendStr;

						idx = -1;
						// Only the soft-config read is served from, and written back to, the
						// offline list.
						if (enSoftConfig == 1)
						{
							#region 採用內存設定值
							if (io.hasOfflineCmdList && !io.module.remote8K)
							{
								keyWord = "LEAKAGE_INDEX";
								content = io.GetCmd(keyWord, ref idx);
								if (content == string.Empty || idx < 0)
									rtnState = (int)eReturnValue.ERR_RECFILE;
								else
								{
									var address = Convert.ToChar(Convert.ToByte(content.Substring(content.Length - 3, 2), 16)).ToString();
									// An entry "40LT" + zz + "21F" yields "!" + address + zz,
									// taking the two characters after "40LT".
									var option = content.Substring(4, 2);
									receiveStr = string.Format("{0}{1:X2}{2}", address, io.netAddress, option);
									rtnState = (int)eReturnValue.RETURN_PASS;
								}
							}
							#endregion
						}

						// Offline with no rebuilt reply (always so for "LTV", which leaves
						// receiveStr empty) the read ends with ERR_RECFILE before receiveStr[0] is
						// reached.
						if (!io.isOffline)
						{
							rtnState = io.doDCONCmd(p, ref bytes_returned, p.cmd, ref receiveStr, ref time);
						}
						else if (receiveStr == string.Empty)
						{
							rtnState = (int)eReturnValue.ERR_RECFILE;
						}

						if (rtnState == 0)
						{
							p.responseTime = time;
							p.rec = receiveStr;
							if (receiveStr[0] != (int)ICPDevice.AChar.EXCLAMATION )
							{
								rtnState = (int)eReturnValue.ERR_RECFORMAT; 
							}
							else
							{
								// The two characters after the address are parsed as hex: reply
								// "!0163" gives 0x63, which is 99.
								lIndex = Convert.ToInt16(receiveStr.Substring(3, 2), 16);

								if (enSoftConfig == 1)
								{
									#region update cmd file
									if (io.hasOfflineCmdList && !io.module.remote8K)
									{
										idx = -1;
										keyWord = "LEAKAGE_INDEX";
										content = io.GetCmd(keyWord, ref idx);

										string option = receiveStr.Substring(3);
										// Stores everything after the address between "40LT" and
										// "21F", the layout the offline rebuild reads.
										content = string.Concat("40LT", option, "21F");
										temp = io.UpdateCmd(ref idx, keyWord, content);

										receiveStr = lIndex.ToString();
										io.UpdateDescr(ref io, keyWord, receiveStr);
									}
									#endregion
								}

								rtnState = (int)eReturnValue.RETURN_PASS;
							}
						}
					}
					#endregion
					break;
				case (int)MStatus.fTCP:
				case (int)MStatus.fUDP:
				case (int)MStatus.fRTU:
					#region MODBUS
					// Default location is register 496 with quantity 3. GetModbusCmd can replace
					// both through ref; when it returns false, soft config falls back to register
					// 495 and the other mode to register 1.
					ushort startAddress = 496;
					ushort quantity = 3;
					ushort[] readArray = new ushort[6];
					string comment = string.Empty;

					keyWord = "LEAKAGE_INDEX";

					if (enSoftConfig == 1)
						p.cmdType = (int)ICMDType.GET_EC;
					else
						p.cmdType = -1;

					if(!ModbusTool.GetModbusCmd(io, ref p, -1, 1, ref quantity, ref startAddress))
					{
						if (enSoftConfig == 1)
						{
							p.cmdType = (int)ICMDType.GET_EC;
							startAddress = 495;
						}
						else
						{
							startAddress = 1;
							p.cmdType = -1;
						}
					}

					// Reads one register into readArray; only the first word is used, cast to
					// short.
					rtnState = ModFun.modReadRegisters(io, ref p, quantity, startAddress, 1, readArray);

					if (rtnState == 0)
					{
						#region Generation
						lIndex = (short)readArray[0];
						// The description is refreshed only for a GET_EC read, as on the DCON path
						// where only the soft-config read updates the list.
						if (p.cmdType == (int)ICMDType.GET_EC)
						{
							temp = lIndex.ToString();
							io.UpdateDescr(ref io, p.cmdName, temp);
						}

						rtnState = (int)eReturnValue.RETURN_PASS;
						#endregion
					}
					#endregion
					break;
				default:
					rtnState = (int)eReturnValue.ERR_PORTFORMAT;
					break;
			}
			return rtnState;
		}
		//LTzz[CHK](CRLF/LF)                                                     
		//zz = Leakage Index (Readback Only) , Range =01 ~ 99 
		public static short SetLeakIndex(CIO io, ref CmdDebug p, short lIndex)
		{
			// Writes the leakage index. DCON sends it as hex after "LT", so 25 at address 1 is
			// "@01LT19". Modbus writes one register, 495 unless GetModbusCmd supplies another, the
			// register GetLeakIndex falls back to for soft config.
			short bytes_returned = 0;
			short time = 0;
			short rtnState = 0;

			//Command type
			p.cmdType = (int)ICMDType.SET_EC;
			p.cmdName = "LEAKAGE_INDEX";

			switch (io.useProtocol)
			{
				case (int)MStatus.fDCON:
				case (int)MStatus.fAUTO:
					#region DCON

					if (io.module.moduleType == (int)MStatus.mDCON)
					{
						string sendStr = string.Empty, receiveStr = string.Empty;

						if (io.module.moduleType == (int)MStatus.mDCON)
						{
							sendStr = string.Format("@{0:X2}LT{1:X2}", io.netAddress, lIndex);
						}

						p.cmd = sendStr;

						if (io.hasOfflineCmdList && !io.module.remote8K)
						{
							int idx = -1;
							string content = string.Empty;

							// The content stored under "LEAKAGE_INDEX" is the command without "@"
							// and the address, e.g. "LT19".
							content = sendStr.Substring(3);

							string keyWord = "LEAKAGE_INDEX";
							io.SetCmd(ref idx, string.Format("{0:X2}", Convert.ToByte(sendStr[0])), keyWord, content, ref receiveStr);

							if (idx < 0)
								rtnState = (int)eReturnValue.ERR_RECFILE;
							else
								rtnState = (int)eReturnValue.RETURN_PASS;
						}

						if (!io.isOffline)
						{
							rtnState = io.doDCONCmd(p, ref bytes_returned, p.cmd, ref receiveStr, ref time);
						}

						if (rtnState == 0)
						{
							p.responseTime = time;
							p.rec = receiveStr;
							if (receiveStr[0] != (int)ICPDevice.AChar.EXCLAMATION )
							{
								rtnState = (int)eReturnValue.ERR_RECFORMAT; 
							}
							else
							{
								rtnState = (int)eReturnValue.RETURN_PASS;
							}
						}
					}
					#endregion
					break;
				case (int)MStatus.fTCP:
				case (int)MStatus.fUDP:
				case (int)MStatus.fRTU:
					#region MODBUS
					ushort startAddress = 495;
					ushort quantity = 16;
					ushort[] writeArray = new ushort[6];
					string comment = string.Empty;

					// Without a GetModbusCmd entry, the name is logged through Document.TLog and
					// register 495 is kept.
					if (!ModbusTool.GetModbusCmd(io, ref p, -1, 1, ref quantity, ref startAddress))
					{
						Document.TLog(io.module.ID, p.cmdName + " not supported");
						startAddress = 495;
					}

					// Only writeArray[0] is sent, with count 1; a negative lIndex becomes its
					// two's-complement word when cast to ushort.
					writeArray[0] = (ushort)lIndex;
					rtnState = ModFun.modWriteRegisters(io, ref p, startAddress, 1, writeArray);

					if (rtnState == 0)
					{
						rtnState = (int)eReturnValue.RETURN_PASS;
					}
					#endregion
					break;
				default:
					rtnState = (int)eReturnValue.ERR_PORTFORMAT;
					break;
			}
			return rtnState;
		}

		//TzznCHK(CRLF/LF)                                                       
		//zznCHK(CRLF/LF)                                                        
		//nn = T0~T99, Setting Unit, 100ms                            
		//nn = 00 or T00, Disable Relay Calibration and Alarm Beeper                                           
		public static short GetBeeperConfig(CIO io, ref CmdDebug p, ref ushort time)
		{
			// Reads the beeper setting into time. DCON returns it as two hex digits after the
			// address; Modbus keeps it in register 496. The description holds the raw number with
			// "ms" appended.
			short bytes_returned = 0;
			short respTime = 0;
			short rtnState = 0;
			int idx = -1;
			string temp = string.Empty;
			string keyWord = string.Empty;
			string content = string.Empty;

			//Command type
			p.cmdType = (int)ICMDType.GET_EC ;
			string comment = string.Empty;
			p.cmdName = "BEEP_CONFIG";

			switch (io.useProtocol)
			{
				case (int)MStatus.fDCON:
				case (int)MStatus.fAUTO:
					#region DCON

					if (io.module.moduleType == (int)MStatus.mDCON)
					{
						string sendStr = string.Empty, receiveStr = string.Empty;

						if (io.module.moduleType == (int)MStatus.mDCON)
						{
							sendStr = string.Format("@{0:X2}BA", io.netAddress);
						}

						p.cmd = sendStr;

						if (io.hasOfflineCmdList && !io.module.remote8K)
						{
							keyWord = p.cmdName;
							content = io.GetCmd(keyWord, ref idx);
							if (content == string.Empty || idx < 0)
								rtnState = (int)eReturnValue.ERR_RECFILE;
							else
							{
								var address = Convert.ToChar(Convert.ToByte(content.Substring(content.Length - 3, 2), 16)).ToString();
								// An entry "40BA" + nn + "21F" yields "!" + address + nn from the
								// two characters after "40BA".
								var option = content.Substring(4, 2);
								receiveStr = string.Format("{0}{1:X2}{2}", address, io.netAddress, option);
								rtnState = (int)eReturnValue.RETURN_PASS;
							}
						}

						if (!io.isOffline)
						{
							rtnState = io.doDCONCmd(p, ref bytes_returned, p.cmd, ref receiveStr, ref respTime);
						}

						if (rtnState == 0)
						{
							p.responseTime = respTime;
							p.rec = receiveStr;
							if (receiveStr[0] != (int)ICPDevice.AChar.EXCLAMATION )
							{
								rtnState = (int)eReturnValue.ERR_RECFORMAT; 
							}
							else
							{
								// Reply "!010A" gives 0x0A, which is 10.
								time = Convert.ToUInt16(receiveStr.Substring(3, 2), 16);

								#region update cmd file
								if (io.hasOfflineCmdList && !io.module.remote8K)
								{
									idx = -1;
									keyWord = p.cmdName;
									content = io.GetCmd(keyWord, ref idx);

									string option = receiveStr.Substring(3);
									content = string.Concat("40BA", option, "21F");
									temp = io.UpdateCmd(ref idx, keyWord, content);

									// The value is not scaled before "ms" is appended, so 10 is
									// described as "10ms".
									comment = string.Concat(time.ToString(), "ms");
									io.UpdateDescr(ref io, keyWord, comment);
								}
								#endregion
							}
						}
					}
					#endregion
					break;
				case (int)MStatus.fTCP:
				case (int)MStatus.fUDP:
				case (int)MStatus.fRTU:
					#region MODBUS
					ushort startAddress = 496;
					ushort quantity = 3;
					ushort[] readArray = new ushort[6];

					// One word from register 496 goes straight into time.
					startAddress = 496;
					rtnState = ModFun.modReadRegisters(io, ref p, quantity, startAddress, 1, readArray);

					if (rtnState == 0)
					{
						time = readArray[0];
						rtnState = (int)eReturnValue.RETURN_PASS;

						comment = string.Concat(time.ToString(), "ms");
						io.UpdateDescr(ref io, p.cmdName, comment);
					}
					#endregion
					break;
				default:
					rtnState = (int)eReturnValue.ERR_PORTFORMAT;
					break;
			}
			return rtnState;
		}

		/// <summary>
		/// Writes the beeper setting as the counterpart of GetBeeperConfig, with "BA" on DCON and
		/// register 496 on Modbus.
		/// </summary>
		public static short SetBeeperConfig(CIO io, ref CmdDebug p, ushort time)
		{
			short bytes_returned = 0;
			short respTime = 0;
			short rtnState = 0;

			//Command type
			p.cmdType = (int)ICMDType.SET_EC;
			p.cmdName = "BEEP_CONFIG";

			switch (io.useProtocol)
			{
				case (int)MStatus.fDCON:
				case (int)MStatus.fAUTO:
					#region DCON

					if (io.module.moduleType == (int)MStatus.mDCON)
					{
						string sendStr = string.Empty, receiveStr = string.Empty;

						if (io.module.moduleType == (int)MStatus.mDCON)
						{
							// X2 gives at least two hex digits: 10 is sent as "0A", while 300
							// gives the three digits "12C".
							sendStr = string.Format("@{0:X2}BA{1:X2}", io.netAddress, time);
						}

						p.cmd = sendStr;

						if (io.hasOfflineCmdList && !io.module.remote8K)
						{
							int idx = -1;
							string content = string.Empty;

							content = sendStr.Substring(3);

							string keyWord = p.cmdName;
							io.SetCmd(ref idx, string.Format("{0:X2}", Convert.ToByte(sendStr[0])), keyWord, content, ref receiveStr);

							if (idx < 0)
								rtnState = (int)eReturnValue.ERR_RECFILE;
							else
								rtnState = (int)eReturnValue.RETURN_PASS;
						}

						if (!io.isOffline)
						{
							rtnState = io.doDCONCmd(p, ref bytes_returned, p.cmd, ref receiveStr, ref respTime);
						}

						if (rtnState == 0)
						{
							p.responseTime = respTime;
							p.rec = receiveStr;
							if (receiveStr[0] != (int)ICPDevice.AChar.EXCLAMATION )
							{
								rtnState = (int)eReturnValue.ERR_RECFORMAT; 
							}
							else
							{
								rtnState = (int)eReturnValue.RETURN_PASS;
							}
						}
					}
					#endregion
					break;
				case (int)MStatus.fTCP:
				case (int)MStatus.fUDP:
				case (int)MStatus.fRTU:
					#region MODBUS
					ushort startAddress = 496;
					ushort quantity = 16;
					ushort[] writeArray = new ushort[6];
					string comment = string.Empty;

					startAddress = 496;
					// Modbus writes the ushort unchanged as a single register.
					writeArray[0] = time;
					rtnState = ModFun.modWriteRegisters(io, ref p, startAddress, 1, writeArray);

					if (rtnState == 0)
					{
						rtnState = (int)eReturnValue.RETURN_PASS;
					}
					#endregion
					break;
				default:
					rtnState = (int)eReturnValue.ERR_PORTFORMAT;
					break;
			}
			return rtnState;

		}

		//RAC(first char)C (second char)(cn)(CRLF/LF)                           
		public static short Get_LeakageAlarmMode(CIO io, ref CmdDebug p, short type, short chIndex, ref short AlarmMode)
		{
			// Reads a channel's alarm mode into AlarmMode as 0 Disable, 1 Momentary or 2 Latch,
			// the order of AlarmModeString. type selects the leakage alarm or the wire alarm. p is
			// replaced by a new CmdDebug, so the caller's variable ends up holding that new
			// object.
			short bytes_returned = 0;
			short time = 0;
			short rtnState = 0;
			int idx = 10;
			string temp = string.Empty;
			string keyWord = string.Empty;
			string content = string.Empty;
			string[] AlarmModeString = { "Disable", "Momentary", "Latch" };

			keyWord = string.Empty;
			content = string.Empty;
			//Command type
			p = new CmdDebug ("");
			p.cmdType = (int)ICMDType.GET_EC;
			if(type == (int)eLeakageType.Leakage )
				p.cmdName = Var.CHStr (chIndex ) + "LEAK_ALARM_MODE";
			else
				p.cmdName = Var.CHStr(chIndex ) + "WIRE_ALARM_MODE";

			switch (io.useProtocol)
			{
				case (int)MStatus.fDCON:
				case (int)MStatus.fAUTO:
					#region DCON

					string sendStr = string.Empty, receiveStr = string.Empty;

					if (io.module.moduleType == (int)MStatus.mDCON)
					{
						// The channel goes out as hex with no padding: leakage channel 2 sends
						// "RAC2", wire channel 2 sends "RAC6".
						if(type ==(int) eLeakageType.Leakage )
							sendStr = string.Format("@{0:X2}RAC{1:X}", io.netAddress, chIndex);
						else
							sendStr = string.Format("@{0:X2}RAC{1:X}", io.netAddress, chIndex + 4);
					}

					p.cmd = sendStr;

					if (io.hasOfflineCmdList && !io.module.remote8K)
					{
						idx = -1;
						
						keyWord = string.Empty;
						// The offline keyword is "CH" + chIndex, the same form
						// Set_Leakage_ChAlarmMode passes to SetCmd.
						if(type ==(int) eLeakageType.Leakage )
							keyWord = "CH" + chIndex + "LEAK_ALARM_MODE";
						else
							keyWord = "CH" + chIndex + "WIRE_ALARM_MODE";

						content = io.GetCmd(keyWord, ref idx);
						if (content == string.Empty || idx < 0)
							rtnState = (int)eReturnValue.ERR_RECFILE;
						else
						{
							var address = Convert.ToChar(Convert.ToByte(content.Substring(content.Length - 3, 2), 16)).ToString();

							// The mode is recovered from the stored set command: 'D' at index 2,
							// as in "40DAC2...", means disabled. Otherwise an 'M' anywhere means
							// Momentary and an 'L' means Latch, checked in that order. The rebuilt
							// reply is always "!01" plus the mode digit.
							if (content.Substring(2, 1) == "D")
								receiveStr = "!010";
							else if (content.IndexOf("M") >= 0)
								receiveStr = "!011";
							else if (content.IndexOf("L") >= 0)
								receiveStr = "!012";

							rtnState = (int)eReturnValue.RETURN_PASS;
						}
						// Offline reads of the alarm mode count as passed only when a reply could
						// be rebuilt from the stored entry.
						rtnState = (int)eReturnValue.RETURN_PASS;
						if (receiveStr == string.Empty)
							rtnState = (int)eReturnValue.ERR_RECFILE;
					}

					if (!io.isOffline)
					{
						rtnState = io.doDCONCmd(p, ref bytes_returned, p.cmd, ref receiveStr, ref time);
					}

					if (rtnState == 0)
					{
						p.responseTime = time;
						p.rec = receiveStr;
						if (receiveStr[0] == (int)ICPDevice.AChar.EXCLAMATION)
						{
							// The mode is the single hex digit at index 3, so "!012" gives 2.
							// AlarmModeString has three entries, so a digit above 2 throws when
							// the description is written below.
							AlarmMode = Convert.ToInt16(receiveStr.Substring(3, 1), 16);

							#region update cmd file
							if (io.hasOfflineCmdList && !io.module.remote8K)
							{
								idx = -1;
								keyWord = string.Empty;

								if(type ==(int) eLeakageType.Leakage )
								{
									keyWord = "CH" + chIndex + "LEAK_ALARM_MODE";
									content = io.GetCmd(keyWord, ref idx);

									// Mode 0 is stored as a disable command and modes 1 and 2 as
									// enable commands with M or L, the forms the rebuild above
									// recognises. The channel is written in decimal here, so wire
									// channel 2 becomes "40EAMC621F".
									if (AlarmMode == 0)
										content = string.Concat("40DAC", chIndex.ToString(),  "21F");
									else if (AlarmMode == 1)
										content = string.Concat("40EAMC", chIndex.ToString(), "21F");
									else
										content = string.Concat("40EALC", chIndex.ToString(), "21F");
								}
								else
								{
									keyWord = "CH" + chIndex + "WIRE_ALARM_MODE";
									content = io.GetCmd(keyWord, ref idx);

									if (AlarmMode == 0)
										content = string.Concat("40DAC", (chIndex + 4).ToString(), "21F");
									else if (AlarmMode == 1)
										content = string.Concat("40EAMC", (chIndex + 4).ToString(), "21F");
									else
										content = string.Concat("40EALC", (chIndex + 4).ToString(), "21F");
								}

								temp = io.UpdateCmd(ref idx, keyWord, content);

								receiveStr = AlarmModeString[AlarmMode];
								io.UpdateDescr(ref io, keyWord, receiveStr);
							}
							#endregion
							rtnState = (int)eReturnValue.RETURN_PASS;
						}
						else
							rtnState = (int)eReturnValue.ERR_RECFORMAT;
					}
					#endregion
					break;
				case (int)MStatus.fTCP:
				case (int)MStatus.fUDP:
				case (int)MStatus.fRTU:
					#region MODBUS
					ushort startAddress = 0;
					ushort quantity = 0;

					// Modbus splits the mode over two coils: 320 + chIndex tells whether the alarm
					// is enabled, and 336 + chIndex whether it latches. GetModbusCmd may replace
					// either address.
					AlarmMode = 0;

					// p is replaced again, first named for the enable status coil, so that coil
					// gets its own description entry.
					p = new CmdDebug ("");
					p.cmdType = (int)ICMDType.GET_EC;
					if(type == (int)eLeakageType.Leakage )
						p.cmdName = Var.CHStr (chIndex ) + "LEAK_ALARM_ENABLE_STATUS";
					else
						p.cmdName = Var.CHStr(chIndex ) + "WIRE_ALARM_ENABLE_STATUS";
					quantity = 1;
					startAddress = (ushort)(320 + chIndex);

					byte[] readBools = new byte[2];
					string strTemp = string.Empty;
					if(!ModbusTool.GetModbusCmd(io, ref p, chIndex, 1, ref quantity, ref startAddress))
					{
						Document.TLog(io.module.ID, p.cmdName + " not supported");
					}
					
					// Reads one coil into readBools. If the read fails, AlarmMode stays 0, the
					// channel is described as disabled and the read's error code is returned.
					rtnState = ModFun.modReadCoils(io, ref p, quantity, startAddress, 1, 1, readBools);

					if (rtnState == 0)
					{
						AlarmMode = readBools[0];
					}


					// The enable state is described with Var.checksumStr indexed by AlarmMode.
					content = Var.checksumStr[AlarmMode];
					io.UpdateDescr(ref io, p.cmdName, content);

					if (AlarmMode == 0)
					{
						if(type == (int)eLeakageType.Leakage )
							p.cmdName = Var.CHStr(chIndex ) + "LEAK_ALARM_MODE" ;
						else
							p.cmdName = Var.CHStr(chIndex ) + "WIRE_ALARM_MODE";

						//Alarm Disable
						AlarmMode = 0;
						// A disabled channel gets an empty mode description.
						content = "";
						io.UpdateDescr(ref io, p.cmdName, content);
					}
					else
					{
						
						p = new CmdDebug ("");
						p.cmdType = (int)ICMDType.GET_EC;
						if(type == (int)eLeakageType.Leakage )
							p.cmdName = Var.CHStr(chIndex ) + "LEAK_ALARM_MODE" ;
						else
							p.cmdName = Var.CHStr(chIndex ) + "WIRE_ALARM_MODE";
						quantity = 1;
						// The latch coil picks between the two enabled modes: bit 0 gives 1
						// (Momentary) and bit 1 gives 2 (Latch).
						startAddress = (ushort)(336 + chIndex);

						if(!ModbusTool.GetModbusCmd(io, ref p, chIndex, 1, ref quantity, ref startAddress))
						{
							Document.TLog(io.module.ID, p.cmdName + " not supported");
						}

						rtnState = ModFun.modReadCoils(io, ref p, quantity, startAddress, 1, 1, readBools);

						AlarmMode = (short)(readBools[0] + 1);

						// The description is the mode's word from AlarmModeString, e.g. "Latch"
						// for 2.
						content = AlarmModeString[AlarmMode];
						io.UpdateDescr(ref io, p.cmdName, content);

						rtnState = (int)eReturnValue.RETURN_PASS;

					}
					#endregion
					break;
				default:
					rtnState = (int)eReturnValue.ERR_PORTFORMAT;
					break;
			}
			return rtnState;
		}

		/// <summary>
		/// Sets a channel's alarm mode from alarmType. "D" disables it; any other text goes between
		/// "EA" and "C" as the mode letter, and "M" and "L" are the letters Get_LeakageAlarmMode
		/// recognises. p is replaced by a new CmdDebug.
		/// </summary>
		public static short Set_Leakage_ChAlarmMode(CIO io, ref CmdDebug p, short type, short chIndex, string alarmType)
		{
			short bytes_returned = 0;
			short time = 0;
			short rtnState = 0;

			//Command type
			p = new CmdDebug ("");
			p.cmdType = (int)ICMDType.SET_EC;

			if(type == (int)eLeakageType.Leakage )
				p.cmdName = Var.CHStr (chIndex ) + "LEAK_ALARM_MODE" ;
			else
				p.cmdName = Var.CHStr(chIndex ) + "WIRE_ALARM_MODE" ;

			switch (io.useProtocol)
			{
				case (int)MStatus.fDCON:
				case (int)MStatus.fAUTO:
					#region DCON

					if (io.module.moduleType == (int)MStatus.mDCON)
					{
						string sendStr = string.Empty, receiveStr = string.Empty;

						if (io.module.moduleType == (int)MStatus.mDCON)
						{
							// Leakage channel 1 at address 1 with "M" sends "@01EAMC1", the
							// matching wire channel sends "@01EAMC5", and "D" sends "@01DAC1".
							if (alarmType == "D")
							{
								if (type == (int)eLeakageType.Leakage)
									sendStr = string.Format("@{0:X2}DAC{1:X1}", io.netAddress, chIndex);
								else
									sendStr = string.Format("@{0:X2}DAC{1:X1}", io.netAddress, chIndex + 4);
							}
							else
							{
								if (type == (int)eLeakageType.Leakage)
									sendStr = string.Format("@{0:X2}EA{1}C{2:X1}", io.netAddress, alarmType, chIndex);
								else
									sendStr = string.Format("@{0:X2}EA{1}C{2:X1}", io.netAddress, alarmType, chIndex + 4);
							}
						}

						p.cmd = sendStr;

						if (io.hasOfflineCmdList && !io.module.remote8K)
						{
							int idx = -1;
							// The command without "@" and the address, such as "EAMC1", is stored
							// under "CH" + chIndex plus the alarm keyword, with prefix "40".
							string content = sendStr.Substring(3);

							if(type ==(int) eLeakageType.Leakage )
								io.SetCmd(ref idx, string.Format("{0:X2}", Convert.ToByte(sendStr[0])), "CH" + chIndex + "LEAK_ALARM_MODE" , content, ref receiveStr);
							else
								io.SetCmd(ref idx, string.Format("{0:X2}", Convert.ToByte(sendStr[0])), "CH" + chIndex + "WIRE_ALARM_MODE", content, ref receiveStr);

							if (idx < 0)
								rtnState = (int)eReturnValue.ERR_RECFILE;
							else
								rtnState = (int)eReturnValue.RETURN_PASS;
						}

						if (!io.isOffline)
						{
							rtnState = io.doDCONCmd(p, ref bytes_returned, p.cmd, ref receiveStr, ref time);
						}

						if (rtnState == 0)
						{
							p.responseTime = time;
							p.rec = receiveStr;
							if (receiveStr[0] != (int)ICPDevice.AChar.EXCLAMATION )
							{
								rtnState = (int)eReturnValue.ERR_RECFORMAT; 
								
							}
							else
							{
								rtnState = (int)eReturnValue.RETURN_PASS;
							}
						}
					}
					#endregion
					break;
				case (int)MStatus.fTCP:
				case (int)MStatus.fUDP:
				case (int)MStatus.fRTU:
					#region MODBUS
					ushort quantity = 0;
					ushort startAddress = 0;
					string comment = string.Empty;


					// Modbus first writes the enable coil 320 + chIndex: false for "D", true
					// otherwise. An enabled mode then writes the latch coil 336 + chIndex, true
					// for "L" and false for any other letter.
					startAddress = (ushort)(320 + chIndex);
					p = new CmdDebug ("");
					p.cmdType = (int)ICMDType.SET_EC;

					if(type == (int)eLeakageType.Leakage )
						p.cmdName = Var.CHStr(chIndex ) + "ENABLE_LEAK_ALARM";
					else
						p.cmdName = Var.CHStr(chIndex ) + "ENABLE_WIRE_ALARM";

					// Without a GetModbusCmd entry the name is logged and the default enable coil
					// is used.
					if(!ModbusTool.GetModbusCmd(io, ref p, chIndex, 1, ref quantity, ref startAddress))
					{
						Document.TLog(io.module.ID, p.cmdName + " not supported");
						startAddress = (ushort)(320 + chIndex);
					}

					if (alarmType == "D")
					{
						rtnState = ModFun.modWriteSingleCoil(io, ref p, startAddress, false);
					}
					else
					{
						// The code this write returns is replaced by the result of the latch write
						// that follows.
						rtnState = ModFun.modWriteSingleCoil(io, ref p, startAddress, true);

						p = new CmdDebug ("");
						p.cmdType = (int)ICMDType.SET_EC;
						if(type == (int)eLeakageType.Leakage )
							p.cmdName = Var.CHStr(chIndex ) + "LEAK_ALARM_MODE" ;
						else
							p.cmdName = Var.CHStr(chIndex ) + "WIRE_ALARM_MODE" ;

						// If GetModbusCmd has no entry for the mode, the latch coil 336 + chIndex
						// is used.
						if(!ModbusTool.GetModbusCmd(io, ref p, chIndex, 1, ref quantity, ref startAddress))
						{
							Document.TLog(io.module.ID, p.cmdName + " not supported");
							startAddress = (ushort)(336 + chIndex);
						}

						if (alarmType == "L")
							rtnState = ModFun.modWriteSingleCoil(io, ref p, startAddress, true);
						else
							rtnState = ModFun.modWriteSingleCoil(io, ref p, startAddress, false);

						if (rtnState == 0)
						{
							rtnState = (int)eReturnValue.RETURN_PASS;
						}
					}
					#endregion
					break;
			}
			return rtnState;
		}

		/// <summary>
		/// Clears latched alarms as a TRIGGER command. On DCON a chIndex of -1 sends "CA" with no
		/// channel. Any other value sends "CLC" with the channel as one hex digit, wire channels
		/// offset by 4: leakage 3 gives "CLC3", wire 3 gives "CLC7". Modbus needs an address from
		/// GetModbusCmd and has no default.
		/// </summary>
		public static short ClearLeakage_AlarmLatch(CIO io, ref CmdDebug p, short type, short chIndex )
		{
			short bytes_returned = 0;
			short time = 0;
			short rtnState = 0;

			//Command type
			p.cmdType = (int)ICMDType.TRIGGER;
			if(type == (int)eLeakageType.Leakage )
				p.cmdName = Var.CHStr(chIndex ) + "LEAK_ALARM_LATCH";
			else
				p.cmdName = Var.CHStr(chIndex ) + "WIRE_ALARM_LATCH";

			switch (io.useProtocol)
			{
				case (int)MStatus.fDCON:
				case (int)MStatus.fAUTO:
					#region DCON

					if (io.module.moduleType == (int)MStatus.mDCON)
					{
						string sendStr = string.Empty, receiveStr = string.Empty;

						if (io.module.moduleType == (int)MStatus.mDCON)
						{
							if (chIndex == -1)
							{
								sendStr = string.Format("@{0:X2}CA", io.netAddress);
							}
							else
							{
								if(type == (int)eLeakageType.Leakage )
									sendStr = string.Format("@{0:X2}CLC{1:X1}", io.netAddress, chIndex);
								else
									sendStr = string.Format("@{0:X2}CLC{1:X1}", io.netAddress, chIndex + 4);
							}
						}

						p.cmd = sendStr;

						// Offline, nothing is sent and no list entry is written; receiveStr is set
						// to "!01", RETURN_PASS is returned, and p.rec and p.responseTime keep
						// their earlier values.
						if (io.isOffline)
						{
							receiveStr = "!01";
							rtnState = (int)eReturnValue.RETURN_PASS;
						}
						else
						{
							// Online, a transport result of 0 with a reply not opening with
							// EXCLAMATION becomes ERR_RECFORMAT; otherwise doDCONCmd's code is
							// returned unchanged.
							rtnState = io.doDCONCmd(p, ref bytes_returned, sendStr, ref receiveStr, ref time);

							if (rtnState == 0)
							{
								p.responseTime = time;
								p.rec = receiveStr;
								if (receiveStr[0] != (int)ICPDevice.AChar.EXCLAMATION)
								{
									rtnState = (int)eReturnValue.ERR_RECFORMAT;

								}
							}
						}
					}
					#endregion
					break;
				case (int)MStatus.fTCP:
				case (int)MStatus.fUDP:
				case (int)MStatus.fRTU:
					#region MODBUS

					ushort quantity = 5;
					ushort startAddress = 0;
					string comment = string.Empty;

					// Without a GetModbusCmd entry the clear returns ERR_RECFILE, and the break
					// leaves the switch before any write.
					if (!ModbusTool.GetModbusCmd(io, ref p, chIndex, 1, ref quantity, ref startAddress))
					{
						Document.TLog(io.module.ID, p.cmdName + " not supported");
						rtnState = (int)eReturnValue.ERR_RECFILE;
						break;
					}

					// Writing true to the coil triggers the clear; quantity is used only as an
					// argument to GetModbusCmd.
					rtnState = ModFun.modWriteSingleCoil(io, ref p, startAddress, true);

					if (rtnState == 0)
					{
						rtnState = (int)eReturnValue.RETURN_PASS;
					}
					#endregion
					break;
				default:
					rtnState = (int)eReturnValue.ERR_PORTFORMAT;
					break;
			}
			return rtnState;
		}
		#endregion

	}
}
