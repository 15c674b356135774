/*
 * Loads, sends, saves and describes stored module configuration command lists. Each list is kept
 * in an INI file as entries made of a two-hex-digit command lead, the command body, a
 * two-hex-digit expected reply lead and a one-letter marker. SaveSlotConfig writes such a list
 * under a "[SlotN]" or "[R0_n]" header followed by ID, a hexadecimal TOTAL and C00, C01… entries,
 * which Config and GetOfflineIOFromFile read back. Config replays a slot section to a local module
 * after checking the module name, while RemoteConfig replays the offlineCmdList already held in a
 * CIO, usually filled by GetOfflineIOFromFile. Both decode each entry into a command with address
 * "00", compare the reply's first character with the expected lead, and record one status per
 * command plus an overall SLOT code. GetOffLineCmdComments turns entries back into readable lines
 * for the INI [COMMENTS] section.
 */
using System;
using System.IO;
using System.Text;
using System.Runtime.InteropServices;
using System.Collections.Generic;

namespace LANNOTRA
{

	public static class OffLineIO
	{
		/// <summary>
		/// Overall results of Config and RemoteConfig. The failure codes are plain assignments, so
		/// when several commands fail, the code set by the last failing command is the one
		/// returned.
		/// </summary>
		public static readonly short SLOTOK = 0;
		public static readonly short SLOTEMPTY = 1;
		public static readonly short SLOTFIRM = 2;
		public static readonly short SLOTCMDERR = 3;
		public static readonly short SLOTCMDFORMATERR = 4;
		public static readonly short SLOTCMDFAIL = 5;
		public static readonly short SLOTLOSTIO = 6;
		public static readonly short SLOTWRONGID = 7;
		public static readonly short SLOTINITFAIL = 8;
		public static readonly short SLOTADDRESSERR = 9;
		public static readonly short SLOTCMDCNTERR = 10; //Cmd Count Value Error

		public static readonly short AUTODISABLE = 0x80; 
		public static readonly short AUTOINITFAIL = 0X81;  
		/// <summary>
		/// Per-command values written into the cmdStatus arrays of Config and RemoteConfig, one
		/// element per stored command entry.
		/// </summary>
		public static readonly short CMDOK = 0;
		public static readonly short CMDFAILED = 1;
		public static readonly short CMDNORESPONSE = 2;
		public static readonly short CMDNOEXECUTE = 3;
		public static readonly short CMDNOTSUPPORT = 4;
		public static readonly short CMDCHECKSUMERROR = 5;
		/// <summary>
		/// RemoteConfig returns this when the protocol-setting command gets a nonzero result from
		/// doDCONCmd. It is returned before any stored command is sent.
		/// </summary>
		public static readonly short PROTOCOLNOTSUPPORT = 0x100; //autoConfig不支援Protocol設定 

		/// <summary>
		/// Shared list that Load87KList and Load97KList clear and refill. It is returned by
		/// reference, so a caller's list changes whenever either loader runs again.
		/// </summary>
		public static List<string> supportID = new List<string>();
		/// <summary>
		/// Free-text lines that both SaveSlotConfig overloads write right after the [COMMENTS]
		/// header.
		/// </summary>
		public static List<string> INIComment = new List<string>();
		private const string lib = "autoConfig.dll";


		/// <summary>
		/// P/Invoke binding to the StartConfig export of autoConfig.dll. It takes the INI content
		/// as a byte array, the slot as an int, the command count by reference and a
		/// caller-allocated short array for statuses.
		/// </summary>
		[DllImport(lib, EntryPoint = "StartConfig")]
		private static extern short StartConfig(
		   byte[] iniFile,
		   int slot,
		   ref short slotCmdCnt,
		   short[] slotCmdStatus);

		/// <summary>
		/// Replays the stored command section for one slot to the module in that slot. The INI file
		/// is scanned first, then the client port is opened and the module is asked for its name
		/// with "$00M". Only when the reply's name matches id is each stored command sent. cmdCnt
		/// and cmdStatus are replaced with the TOTAL from the file and one status per command. The
		/// result is SLOTOK or the last failure code met.
		/// </summary>
		public static short Config(short port,
			string id, 
			string path, 
			string file, 
			byte slot, 
			ref short cmdCnt,
			ref short[] cmdStatus)
		{
			short value = 0;
			short failed = SLOTOK;
			short intVal = 0;
			string strVal = string.Empty;


			//-------------------------------
			//Get Already Loaded INI List
			//-------------------------------
			short retVal;
			Log iniFile = new Log(path, file);

			// The file content comes back as a list, and each entry is handled below as one INI
			// line.
			List<string> iniConfigList = iniFile.ReadAll(-1, ',', 0, false);
			List<string> retList = new List<string>();

			//-------------------------------
			//Open I/O Port
			//-------------------------------

			ClientPort clientPort;
			// The port is only fetched here and is opened further down, so the returns taken while
			// scanning the file leave nothing to close.
			clientPort = ClientPool.GetClientPort(port);

			//---------------
			//To Reply 
			//--------------
			bool found = false;

			// Everything from the matching slot header to the end of the file is collected into
			// retList, including the header itself, because found is set before the add.
			foreach (string ss in iniConfigList)
			{
				// The comparison is exact, so slot 2 matches only "[Slot2]". The "[Slot2
				// Configurations]" header that IOConfigComment writes into the comments does not
				// match.
				if (ss == ("[Slot" + slot.ToString() + "]"))
				{
					found = true;
				}

				// Every line containing "ID=" anywhere in the file is checked, including lines
				// before the slot header and in other sections. The first one whose value differs
				// from id returns SLOTWRONGID before the port is opened.
				if (ss.IndexOf("ID=") >= 0)
				{ 
					string[] ssl = ss.Split(new char[1] { '=' });
					if (ssl[1] != id)
					{
						return SLOTWRONGID;
					}
				}

				if (found)
				{
					retList.Add(ss);
				}
			}


			// No "[SlotN]" header for this slot was found in the file.
			if (!found)  //user is selecting other slot not [Sloti]
			{
				return SLOTADDRESSERR;
			}

			// Serial and retry settings are fixed values for a local slot module; only slotLocate
			// comes from the caller.
			CIO io = new CIO(clientPort);
			//--------------------------------
			// 初始化IO結構
			//--------------------------------
			io.slotLocate = (short)slot;
			io.netAddress = 0;

			io.useParity = 0;
			io.useStopBit = 1;
			io.useDataBit = 8;

			io.useInterface = 0;
			io.useProtocol = 0;

			io.useBaudrate = 10;
			io.useTimeout = 500;

			io.retry = 1;

			io.doModel = true;
			io.delayTime = 0;

			// From here on, every return path closes the port again.
			clientPort.Open(115200, 8, 0, 1);
			// 詢問Slot有無模組
			//--------------
			if (Platform.IsSlot(slot))
			{
				// Runs only when Platform.IsSlot accepts the slot; otherwise the outer else closes
				// the port and returns SLOTLOSTIO.
				Platform.SDKChangeSlot((int)slot);
				//------------------
				//Sending Name Command
				// to know is remote or local
				//------------------
				CmdDebug cmdDebug = new CmdDebug("GetModuleName");
				// A nonzero result means the name query got no usable reply, so the slot counts as
				// not initialised.
				retVal = io.doDCONCmd(cmdDebug, ref intVal, "$00M", ref strVal, ref value);
				if (retVal != 0)
				{
					clientPort.Close(); 
					return SLOTINITFAIL;
				}

				string msg = string.Format("ID {0}, rec {1}", id, strVal);
				// The reply's first three characters (lead character and two-character address)
				// are dropped before the comparison, so a reply "!00XYZ" is compared as "XYZ". A
				// mismatch closes the port and returns SLOTWRONGID.
				if (strVal.Substring(3) == id)
				{
					//-------------------
					//For 87017RMS
					//-------------------
					if (id == "87017RM")
					{	
						// One module ID is rewritten to a longer form; the check on the stored ID
						// below accepts both spellings.
						id = "87017RMS";
					}
					//-------------------
					//Updating This Slot 
					//--------------------
					if (retList.Count > 3)
					{ 
						// retList[0] is the header, [1] the ID line and [2] the TOTAL line, so
						// commands start at index 3. With three lines or fewer nothing is sent and
						// the result stays SLOTOK.
						string ss = retList[1];
						string[] ssl = ss.Split(new char[1] { '=' });



						if (ssl.Length == 2)
						{
							if (ssl[1] == id || (id == "87017RMS" && ssl[1] == "87017RM"))
							{

								//for command
								string str = retList[2];

								string[] strA = str.Split(new char[1] { '=' });
								// TOTAL is hexadecimal: "TOTAL=12" gives 18 commands, and
								// cmdStatus gets 18 elements.
								cmdCnt = Convert.ToInt16(strA[1], 16);

								cmdStatus = new short[cmdCnt];

								int aa = 0;

								// i walks retList lines and aa - 3 is the matching cmdStatus
								// index. The R and P branches below advance i themselves to skip
								// entries. The bound rereads cmdCnt on every pass.
								for (int i = 3; i < cmdCnt + 3; i++)
								{
									aa = i;
									strVal = string.Empty;
									string[] ssa = retList[aa].Split(new char[1] { '=' });
									string sendStr = string.Empty;
									string sendResp = string.Empty;
									string sendIO;

									string sendCmd = ssa[1];
									/******************************************************************
									 * Because Some Module Firmware Have Cmd A8540051 And A8EEAED4, 
									 * that's not item, So Rebuild Firmware.
									 * * * ****************************************************************/
									if (aa == 3)
									{
										// For IDs starting with the first prefix or equal to the
										// listed ID, a first command with "51" at characters 4–5
										// sets cmdCnt to 4. Because the loop bound rereads cmdCnt,
										// only the first four entries are sent, and the caller
										// also receives 4.
										if (id.Substring(0, 4) == "7080" || id == "87082")
										{
											if (sendCmd.Substring(4, 2) == "51")
												cmdCnt = 4;
										}
									}
									// Decodes an entry. For "24M21F": sendResp is the character of
									// hex 21, "!"; sendIO is the marker "F"; sendStr is the
									// character of hex 24, "$", plus "00" plus the body "M",
									// giving "$00M".
									sendResp = Convert.ToChar(Convert.ToInt16(sendCmd.Substring(sendCmd.Length - 3, 2), 16)).ToString();
									sendIO = sendCmd.Substring(sendCmd.Length - 1, 1);
									sendStr = Convert.ToChar(Convert.ToInt16(sendCmd.Substring(0, 2), 16)).ToString() + "00" + sendCmd.Substring(2, sendCmd.Length - 5);
									cmdDebug = new CmdDebug("Slot_" + slot.ToString() + "_Cmd_" + (aa - 3).ToString() + "_" + sendStr);

									try
									{
										// The command is marked as not executed before it is sent,
										// so this status remains if no later branch overwrites it.
										cmdStatus[aa - 3] = CMDNOEXECUTE;
										if (aa == 3)
										{
											// The first entry gets cmdType 1, P entries get -1 and
											// all others get 11. These values are passed to
											// doDCONCmd through cmdDebug.
											cmdDebug.cmdType = (short)1;//這個指令有特別ReplyNoData
										}
										else
										{
											if (sendIO == "P")
												cmdDebug.cmdType = -1;
											else
												cmdDebug.cmdType = (short)11;
										}

										retVal = io.doDCONCmd(cmdDebug, ref intVal, sendStr, ref strVal, ref value);

										// A zero retVal means a reply arrived. A "?" lead marks
										// the command failed, and any other lead that differs from
										// sendResp marks it not supported.
										if (retVal == 0)
										{
											if (strVal.Substring(0, 1) == "?")
											{
												failed = SLOTCMDFAIL;
												cmdStatus[aa - 3] = CMDFAILED;
											}
											else if (strVal.Substring(0, 1) != sendResp)
											{
												failed = SLOTCMDFORMATERR;
												cmdStatus[aa - 3] = CMDNOTSUPPORT;
											}
											else
											{
												cmdStatus[aa - 3] = CMDOK;
												// For an R entry, the reply without its first three
												// characters is compared with the next entry's body,
												// which is that entry minus its two-digit lead and
												// three-character tail. If they are equal, the next
												// four entries are marked OK and skipped; otherwise
												// the next one is. Example: at i = 5 with a match, i
												// becomes 9 and the loop's i++ moves on to 10.
												if (sendIO == "R")
												{
													string ss1 = retList[aa + 1];
													string[] ssl1 = ss1.Split(new char[1] { '=' });

													if (strVal.Substring(3) == ssl1[1].Substring(2, ssl1[1].Length - 5))
													{
														cmdStatus[aa - 3 + 1] = CMDOK;
														cmdStatus[aa - 3 + 2] = CMDOK;
														cmdStatus[aa - 3 + 3] = CMDOK;
														cmdStatus[aa - 3 + 4] = CMDOK;
														i = i + 4;
													}
													else
													{
														cmdStatus[aa - 3 + 1] = CMDOK;
														i = i + 1;
													}
												}
												else if (sendIO == "P")//P read + P write
												{
													// A P entry is followed by two entries that are
													// marked OK and skipped without being sent.
													cmdStatus[aa - 3 + 1] = CMDOK;
													cmdStatus[aa - 3 + 2] = CMDOK;
													i = i + 2;
												}
											}
										} //retval
										else
										{
											// No reply marks the command CMDNORESPONSE, but only
											// entries other than P change the overall result.
											if (sendIO != "P")
											{
												failed = SLOTCMDFAIL;
												cmdStatus[aa - 3] = CMDNORESPONSE;

											}
											else
											{
												cmdStatus[aa - 3] = CMDNORESPONSE;

											}
										}
									}
									catch (Exception ex)
									{
										// Closes the port and stops, reporting a command failure.
										clientPort.Close();						
										return SLOTCMDFAIL;
									}
								}//for
							}// if ssl[1]==Id;
						}//if ssl.length==2
					}//if retlist.count>3

				}
				else
				{
					// The module in the slot reported a different name than id.
					clientPort.Close();
					return SLOTWRONGID;
				}
			}
			else  //Slot Is Empty
			{
				clientPort.Close();
				return SLOTLOSTIO;
			}//if Slot Have Module
			// Normal end: the port is closed and SLOTOK or the last failure code is returned.
			clientPort.Close();
			return failed;

		}


		/// <summary>
		/// Sends io.offlineCmdList to a remote module, using offlineTitleList[i] as the label of
		/// command i, and fills cmdCnt and cmdStatus. Modules whose ID does not start with "87"
		/// first get the protocol command when supportedProtocol is positive. Every module then
		/// gets a watchdog reset before the list is sent. Entries that the module's firmware
		/// version is too old for are skipped and subtracted from cmdCnt. With an empty list the
		/// method returns SLOTOK and leaves cmdCnt and cmdStatus untouched.
		/// </summary>
		public static short RemoteConfig(CIO io, byte useProtocol, ref short cmdCnt, ref short[] cmdStatus)
		{

			short value = 0;
			string strVal = string.Empty;
			short chkVal = 0;
			short oldPort = io.usePort;

			short retVal;

			bool hasCmd = false;

			short failed = SLOTOK;

			//--------------
			// 初始化IO結構
			//--------------
			io.slotLocate = -1;
			io.useProtocol = 0;
			io.useTimeout = 500;
			io.retry = 1;
			io.delayTime = 0;
			// Marks the CIO as online before any command is sent through it.
			io.isOffline = false;



			short respondMsg = 0;

			CmdDebug cmdDebug = new CmdDebug("GetModuleName");

			if (io.offlineCmdList.Count > 0)
			{
				if (io.module.ID.Substring(0,2) != "87")
				{
					//-------------------------------
					// 設定protocol;
					//-------------------------------
					if (io.supportedProtocol > 0)
					{
						cmdDebug = new CmdDebug("MODULE_PROTOCOL");
						cmdDebug.cmdType = 11;
						// The protocol digit is appended to the command: wantSetProtocol 3 sends
						// "$00P3". Any nonzero result stops the whole method.
						respondMsg = io.doDCONCmd(cmdDebug, ref chkVal, "$00P"+io.wantSetProtocol, ref strVal, ref value);
						if (respondMsg != 0)
						{
							return PROTOCOLNOTSUPPORT;
 						}
	
					}
				}
				//-------------------------------
				// 開始Load 預設值
				//-------------------------------

				//'---------------------------------------
				//'Send Reset WDT to prevent host time out
				//'---------------------------------------
				cmdDebug = new CmdDebug("Remote Config ResetWDT");
				cmdDebug.cmdType = 11;
				// The watchdog reset goes out before the command list is sent.
				DIOProtocol.ResetWDT(io, ref cmdDebug);



					// Status array is sized to the full list even if cmdCnt is lowered below.
					cmdCnt = (short)io.offlineCmdList.Count;

					cmdStatus = new short[cmdCnt];

					if (io.module.ID.IndexOf("7080") >=0 || io.module.ID.IndexOf("87082")>=0)
					
					{
						// Same rule as in Config: a first command with "51" at characters 4–5
						// limits sending to the first four entries.
						if (io.offlineCmdList[0].Substring(4, 2) == "51")
							cmdCnt = 4;
					}
					// The loop bound is a copy, so later decrements of cmdCnt for skipped entries
					// do not shorten the loop.
					short sendCnt = cmdCnt;
					for (int i = 0; i < sendCnt; i++)
					{
						strVal=string.Empty;
						string sendResp = string.Empty;
						string sendIO = string.Empty;
						string sendCmd=io.offlineCmdList[i];


						
						// Same decoding as in Config. These lines run outside the try, so an
						// exception from a malformed entry leaves the method instead of being
						// logged.
						sendResp = Convert.ToChar(Convert.ToInt16(sendCmd.Substring(sendCmd.Length - 3, 2), 16)).ToString();
						sendIO =sendCmd.Substring(sendCmd.Length - 1, 1);
						string sendStr = Convert.ToChar(Convert.ToInt16(sendCmd.Substring(0, 2), 16)).ToString() + "00" + sendCmd.Substring(2, sendCmd.Length - 5);
						// offlineTitleList must hold at least as many entries as offlineCmdList,
						// since it is read at the same index.
						string offlineTitle = io.offlineTitleList[i];
						cmdDebug = new CmdDebug(offlineTitle);

						try
						{
							cmdStatus[i] = CMDNOEXECUTE;

							if (i == 0)
							{
								// Only the first entry, the module configuration command, is
								// touched by the parity check.
								if (io.module.hVersion >= io.parityVer)
								{
									io.hasParity = true;
								}
								else
								{
									io.hasParity = false;
									// Characters 7–8 of sendStr are the byte at offset 6 of the
									// stored entry, the one whose top two bits
									// GetOffLineCmdComments reads as the parity format. Keeping
									// only the low four bits turns "8A" into "0A", so the data
									// format part is dropped and a warning is raised.
									short rec = (short)(Convert.ToInt16(sendStr.Substring(7, 2), 16) & 0xF);
									sendStr = sendStr.Substring(0, 7) + rec.ToString("X2") + sendStr.Substring(9);
									EventCenter.OnIOConfigEvent(io,
										ErrorGrade.DialogWarn,
										"Firmware Support Note !",
										"Set [Data Format] must be above version " + io.parityVer.ToString("X") + ",  This settings is ignored"
									);
								}
								cmdDebug.cmdType = (short)11;  //5010 allow all module configured with ACK/NAK response 2011.05.30
							}
							else
							{
								if (sendIO == "P")
									cmdDebug.cmdType = -1;
								else
									cmdDebug.cmdType = (short)11;
							}

							cmdDebug.cmd = sendStr;

							//check delay time
							hasCmd = false;
							// A delayVer of zero or more with an older hVersion skips the command
							// and warns. A negative delayVer only clears hasDelayTime; the command
							// is still sent.
							if (offlineTitle == "RESPONSE_DELAY_TIME")
							{
								if (io.delayVer >= 0)
								{
									if (io.module.hVersion < io.delayVer)
									{
										io.hasDelayTime = false;
										hasCmd = true;
										EventCenter.OnIOConfigEvent(io,
											ErrorGrade.DialogWarn,
											"Firmware Support Note !",
											"Set [Response Delay Time]  must be above version " + io.delayVer.ToString("X") + ", This settings is ignored"
											);
			                    	
									}
									else
									{
										io.hasDelayTime = true;
									}
								}
								else
								{
									io.hasDelayTime = false;
								}
							}

							// Same gate for FILTER_WIDTH, using the module's diFilterVer. A
							// negative value clears hasDIFilter without skipping the command.
							if (offlineTitle == "FILTER_WIDTH")
							{
								if (io.module.diFilterVer >= 0)
								{
									if (io.module.hVersion < io.module.diFilterVer)
									{
										io.module.hasDIFilter = false;
										hasCmd = true;
										EventCenter.OnIOConfigEvent(io,
											ErrorGrade.DialogWarn,
											"Firmware Support Note !",
											"Set [DI Filter]  must be above version " + io.module.diFilterVer.ToString("X") + ", This settings is ignored"
											);
									}
									else
									{
										io.module.hasDIFilter = true;
									}
								}
								else
								{
									io.module.hasDIFilter = false;
								}
							}

							// hasCmd set above means the command is skipped, not that one is
							// pending.
							if (!hasCmd)
							{
								retVal = io.doDCONCmd(cmdDebug, ref chkVal, sendStr, ref strVal, ref value);
								if (retVal == 0)
								{
									if (strVal.Substring(0, 1) == "?")
									{
										failed = SLOTCMDFAIL;
										cmdStatus[i] = CMDFAILED;
									}
									else if (strVal.Substring(0, 1) != sendResp)
									{
										failed = SLOTCMDFORMATERR;
										cmdStatus[i] = CMDNOTSUPPORT;
									}
									else
									{
										cmdStatus[i] = CMDOK;
										// Same skip rule as Config, except that on a match the
										// next four entries are marked CMDNOEXECUTE rather than
										// CMDOK.
										if (sendIO == "R")
										{
											string str = string.Empty;
											string tcmd = io.offlineCmdList[i + 1];
											str = tcmd.Substring(2, tcmd.Length - 5);

											if (strVal.Substring(3) == str)
											{
												cmdStatus[i + 1] = CMDNOEXECUTE;
												cmdStatus[i + 2] = CMDNOEXECUTE;
												cmdStatus[i + 3] = CMDNOEXECUTE;
												cmdStatus[i + 4] = CMDNOEXECUTE;
												i = i + 4;
											}
											else
											{
												cmdStatus[i + 1] = CMDOK;
												i = i + 1;
											}
										}
										else if (sendIO == "P")//P read + P write
										{
											// The two entries after a P entry are skipped and left
											// as not executed.
											cmdStatus[i + 1] = CMDNOEXECUTE;
											cmdStatus[i + 2] = CMDNOEXECUTE;
											i = i + 2;
										}
									}
								} //retval
								else
								{
									// No reply to a P entry leaves its status at CMDNOEXECUTE and
									// the overall result unchanged.
									if (sendIO != "P")
									{
										failed = SLOTCMDFAIL;
										cmdStatus[i] = CMDNORESPONSE;

									}
								}
							}
							else
							{
								// Skipped entries are removed from the count reported to the
								// caller, though cmdStatus keeps its full size.
								cmdCnt = (short)(cmdCnt - 1);
								cmdStatus[i] = CMDNOEXECUTE;
							}
						}
						catch (Exception ex)
						{
							// The exception is only printed and the loop carries on with the next
							// entry.
							Console.WriteLine("SendCmd Exception " + ex.Message);
						}
					}//for

				}
			return failed;
 		}

		/// <summary>
		/// Builds a sendable command from a stored entry, using the CIO's net address in place of
		/// "00". With netAddress 1, "24M21F" becomes "$01M".
		/// </summary>
		public static string ToDCON(string configCmd, CIO io)
		{

			string dconCmd = string.Empty;

			// Substring(2, Length - 5) drops the two-digit lead at the front and the two-digit
			// reply lead plus marker at the end.
			dconCmd = Convert.ToChar(Convert.ToInt16(configCmd.Substring(0, 2), 16)).ToString() + io.netAddress.ToString("X2") + configCmd.Substring(2, configCmd.Length - 5);

			return dconCmd;

		}

		/// <summary>
		/// Inverse of the decoding in Config and RemoteConfig. ToOffLine("$01M", "!", 0) drops the
		/// two address characters and gives "24" + "M" + "21" + "F" = "24M21F". errGrade 1, 2 and 3
		/// append W, R and P instead; any other value returns an empty string. R and P are the
		/// markers that make the senders skip the entries that follow.
		/// </summary>
		public static string ToOffLine(string dconCmd, string responseHead, int errGrade)
		{
			string offlineCmd = string.Empty;
			switch (errGrade)
			{
				case 0:
					offlineCmd = ToByteStr(dconCmd.Substring(0, 1)) + dconCmd.Substring(3) + ToByteStr(responseHead) + "F";
					break;
				case 1:
					offlineCmd = ToByteStr(dconCmd.Substring(0, 1)) + dconCmd.Substring(3) + ToByteStr(responseHead) + "W";
					break;
				case 2:
					offlineCmd = ToByteStr(dconCmd.Substring(0, 1)) + dconCmd.Substring(3) + ToByteStr(responseHead) + "R";
					break;
				case 3:
					offlineCmd = ToByteStr(dconCmd.Substring(0, 1)) + dconCmd.Substring(3) + ToByteStr(responseHead) + "P";
					break;

			}
			return offlineCmd;
		}


		public static string ToByteStr(string ascii)
		{
			// Only the first character counts: "$" gives "24".
			byte[] cmdByte = System.Text.Encoding.ASCII.GetBytes(ascii);
			return cmdByte[0].ToString("X2");
		}

		//change string into byte[]
		public static byte[] Str2Arr(string s)
		{
			// UTF-16 little-endian, two bytes per character; GetBytes adds no byte-order mark.
			UnicodeEncoding encoding = new UnicodeEncoding();
			return encoding.GetBytes(s);

		}

		public static byte[] Str2AscArr(string s)
		{
			// Goes through UTF-16 and then ASCII, so "Hi" becomes { 0x48, 0x69 }; characters
			// outside ASCII become "?".
			return Encoding.Convert(Encoding.Unicode, Encoding.ASCII, Str2Arr(s));
		}

		private static string AscArr2Str(byte[] b)
		{
			return Encoding.Unicode.GetString(
				Encoding.Convert(Encoding.ASCII, Encoding.Unicode, b),
				0,
				b.Length);
		}

		public static string Arr2Str(byte[] buffer)
		{
			UnicodeEncoding encoding = new UnicodeEncoding();
			// Decodes the whole buffer as UTF-16 little-endian, undoing Str2Arr.
			return encoding.GetString(buffer, 0, buffer.Length);
		}

		/// <summary>
		/// GetOfflineIOFromFile stores the file location here and sets useDefaultINI to false when
		/// it is given a CIO already marked remote.
		/// </summary>
		public static string oldPath = string.Empty;
		public static string oldFile = string.Empty;
		public static bool useDefaultINI = true;

		/// <summary>
		/// Rebuilds a remote CIO from a saved R0 INI file and returns it, or returns null after
		/// raising an event when the file is empty, the ID has no command template or no TOTAL line
		/// follows the section ID. The module's loader fills offlineTitleList, and the command
		/// strings are then replaced by those from the file, pairing them by position. The first
		/// file command is decoded into address, serial format, baud index and checksum.
		/// iniConfigID receives the ID read from the file.
		/// </summary>
		public static CIO GetOfflineIOFromFile(CIO io, string path, string file, ref string iniConfigID)
		{
			if (io.isRemote)
			{ 
				useDefaultINI=false;
				oldFile=file;
				oldPath=path;
			}
			short value = 0;
			string strVal = string.Empty;
			short intVal = 0;
			List<string> iniConfigList = new List<string>();
			Log iniFile = new Log(path, file);
			iniConfigList = iniFile.ReadAll(-1, ',', 0, false);
			//2012.09.27 For Automatic Join Version;
			string firmware = TextUtil.GetINI(iniConfigList, "[SYSTEM]", "FIRMWARE","");
			// The FIRMWARE value is stored before the empty-file check, so it is assigned even
			// when the method then returns null.
			io.module.configFirmware = firmware;

			if (iniConfigList.Count == 0)
			{
				EventCenter.Raise("GetOfflineIOFromFile", "No Data in " + path + file);
				return null;
			}
		    string rename = TextUtil.GetINI(iniConfigList, "[SYSTEM]", "RENAME","");
			io.module.reName = rename;

			if (iniConfigList.Count == 0)
			    {
			        EventCenter.Raise("GetOfflineIOFromFile", "No Data in " + path + file);
			        return null;
			    }

			iniConfigID = TextUtil.GetINI(iniConfigList, "[R0 Configurations]", "ID","");
			string protocols = TextUtil.GetINI(iniConfigList, "[R0 Configurations]", "SupportedProtocol","");
			// SupportedProtocol is read as a decimal number.
			io.supportedProtocol = Convert.ToInt16(protocols);

			//--------------
			// 初始化IO結構
			//--------------

		    io.module.ID = iniConfigID;
			io.isRemote = true;
			bool loaded = Document.LoadModuleINI(io.module.ID, ref io);

			bool useConfigCheksum = false;

            // The loader is chosen by ID prefix. Substring(0, 3) needs IDs of at least three
            // characters wherever the earlier two-character tests are false.
            if (io.module.ID.Substring(0, 2) == "70" || io.module.ID.Substring(0, 3) == "GPS")
            {
				
				OfflineCmdList.Load_7K_OfflineCmd(ref io, useConfigCheksum);
			}
			else if (io.module.ID.Substring(0, 1) == "t" ||
				io.module.ID.Substring(0, 2) == "XV" ||
				io.module.ID.Substring(0, 1) == "Z" ||
				io.module.ID.Substring(0, 2) == "60" ||
                io.module.ID.Substring(0, 3) == "DDC" ||
				io.module.ID.Substring(0, 1) == "M"||
				//---------------------
				//Added For LC902 20.05.2011
				//--------------------
				io.module.ID.Substring(0,2)=="20" 
				)
			{
				OfflineCmdList.Load_tM_75_8K_ZT_6K_2K_OfflineCmd(ref io, useConfigCheksum);
			}
			else if (io.module.ID.Substring(0, 2) == "87" || io.module.ID.Substring(0, 2) == "97")
			{
				OfflineCmdList.LoadOfflineCmd(ref io, useConfigCheksum);
			}
			else
			{
					OfflineCmdList.Load_Sensor_OfflineCmd(ref io, useConfigCheksum);
			}
			
			// tempTitleList keeps a copy of the titles the loader produced; the titles themselves
			// are not rebuilt from the file.
			io.tempTitleList.Clear();

			foreach (string str1 in io.offlineTitleList)
			{
				io.tempTitleList.Add(str1);
			}
			
			io.module.moduleType = -1;

			// An empty list after the loader means no template exists for this ID.
			if (io.offlineCmdList.Count == 0)
			{
				EventCenter.Raise("GetOfflineIOFromFile", "Not Support for module " + iniConfigID);
				return null;
			}
			//-------------
			//Get Module Id  And From File Commands
			//And Get Command Commont From .Ini File
			//-------------
			bool foundCh = false;
			bool foundModuleConfig = false;
			bool foundProtocol = false;
			bool foundID = false;
			bool foundCmdTotal = false;
			short totalCmd = 0;

			// The loader's commands are discarded and replaced with those from the file, one empty
			// description each, so cmdDescList stays index-aligned with offlineCmdList.
			io.offlineCmdList.Clear();
			int cmdNo=0;

			io.tempDescList.Clear();
			io.cmdDescList.Clear();

			// Works as a state machine over the lines. A "[R0_n]" header arms foundProtocol, the
			// next "ID=" line sets foundID, and the line after that is read as TOTAL. Every line
			// from then to the end of the file is taken as a command. The flag checks are ordered
			// so that the TOTAL line itself is not added as a command.
			foreach (string ss in iniConfigList)
			{
				if (foundCmdTotal)
				{
					string[] ssl = ss.Split(new char[1] { '=' });
					// The value after "=" is appended to both tempCmdList and offlineCmdList.
					io.tempCmdList.Add(ssl[1]);
					io.offlineCmdList.Add(ssl[1]);
					io.cmdDescList.Add("");
					io.tempDescList.Add("");
					totalCmd = (short)(totalCmd + 1);
				}

				if (foundID)
				{
					string[] ssl = ss.Split(new char[1] { '=' });
					totalCmd = Convert.ToInt16(ssl[1], 16);

					foundID = false;
					foundCmdTotal = true;
				}

				if (ss.IndexOf ("[R0 Configurations]") >= 0)
				{
					foundCh = true;
				}

				if (ss.IndexOf("MODULE_CONFIG") >= 0)
				{
					foundModuleConfig = true;
				}

				if (ss.IndexOf("[R0_") >= 0)
				{
					// The protocol is the single character at index 4 of the header: "[R0_3]"
					// gives 3.
					io.wantSetProtocol = Convert.ToInt16(ss.Substring(4,1));
					io.useProtocol = 0;
					foundModuleConfig = false;
					foundCh = false;
					foundProtocol = true;
				}

				if (foundProtocol)
				{
					string[] ssl = ss.Split(new char[1] { '=' });
					if (ssl.Length == 2)
					{
						// Only a line that splits into exactly two parts with the key "ID" ends
						// the search, and it overrides the ID read from [R0 Configurations].
						if (ssl[0] == "ID")
						{
							io.module.ID = ssl[1];
							iniConfigID = ssl[1];
							foundID = true;
							foundProtocol = false;
						}
					}
				}
			}

			if (!foundCmdTotal)
			{
				//No Cmd Total
				EventCenter.Raise("GetOfflineIOFromFile", "Not The Same ID With Config File " + iniConfigID);
				return null;

			}

			// The first stored command is taken as the module configuration command, in the same
			// layout GetOffLineCmdComments reads for MODULE_CONFIG.
			string slotConfig = io.tempCmdList[0];

			//----------------
			//Initial IO structure
			//----------------
			io.slotLocate = 0;//No This Concept for Remote;
			// Hex characters 2–3 are the address: "01" gives 1.
			io.netAddress = Convert.ToInt16(slotConfig.Substring(2, 2), 16);

			io.TT = Convert.ToInt16(slotConfig.Substring(4, 2), 16);
			short DD = Convert.ToInt16(slotConfig.Substring(6, 2), 16);

			// The top two bits of DD choose the format. For DD = 0x8A, 0x8A >> 6 is 2, giving
			// parity 2 with 8 data bits and 1 stop bit.
			switch (DD >> 6 & 0XFF)
			{
				case 0:
					io.useParity = 0;
					io.useDataBit = 8;
					io.useStopBit = 1;
					break;
				case 1:
					io.useParity = 0;
					io.useDataBit = 8;
					io.useStopBit = 2;
					break;
				case 2:
					io.useParity = 2;
					io.useDataBit = 8;
					io.useStopBit = 1;
					break;
				case 3:
					io.useParity = 1;
					io.useDataBit = 8;
					io.useStopBit = 1;
					break;
			}

			// The low six bits are the baud index: 0x8A & 0x3F = 10.
			io.useBaudrate = (short)(DD & 0X3F);

			io.FF = Convert.ToInt16(slotConfig.Substring(8, 2), 16);
			// Bit 6 of the last byte is the checksum flag: 0x40 gives 1, 0x80 gives 0.
			io.useChecksum = (short)((io.FF) >> 6 & 0X01);

			io.useInterface = 0;
			io.useProtocol = 0;

			if (io.useBaudrate < 7)
			{
				io.useTimeout = 300;
			}
			else
			{
				io.useTimeout = 300;
			}

			io.retry = 1;
			io.delayTime = 0;
			
		

			return io;
		}//

	 

		public static void RemoveOfflineIO(int slot)
		{

		}



		///  <summary>
		///  
		/// For 87017Z uses Single ended　or differential Selection
		///  </summary>
		///  <param name="io"></param>
		///  <param name="singleEnded"></param> Switch
		///  <returns></returns>
		public static bool ChangeSingle_DifferentConfigCmd(CIO io, bool singleEnded)
		{
			// For the two handled module IDs, the channel count is set from singleEnded and
			// checked against the command list length, which is expected to be aiCh + 2. Returns
			// true when the list already fits. Otherwise the lists are replaced and reloaded, and
			// the method returns false; it also returns false for any other ID.
			bool bResult = false;
			short oldCh = io.slotLocate;
			//--------s---------
			//2012 05.10
			//FIX FOR 87017Z Single Ended and Differential 
			//---------------- 
            if (io.module.ID.IndexOf("17Z") >= 0)
            {
                if (singleEnded)
                    io.module.aiCh = 20;
                else
                    io.module.aiCh = 10;

                // Ten channels expect 12 entries and twenty channels expect 22.
                if (io.module.aiCh == 10 && io.offlineCmdList.Count == 12 ||
                    io.module.aiCh == 20 && io.offlineCmdList.Count == 22)
                {
                    //the offline cherksum already match
                    bResult = true;
                }
                else
                {
                    //the offline cherksum does not match
                    io.offlineCmdList = new List<string>();
                    io.offlineTitleList = new List<string>();
                    // The loader is picked by ID prefix, as in GetOfflineIOFromFile.
                    if (io.module.ID.Substring(0, 2) == "87" || io.module.ID.Substring(0, 2) == "97")
                        OfflineCmdList.LoadOfflineCmd(ref io, false);
                    else
                        OfflineCmdList.Load_7K_OfflineCmd(ref io, false);
                }

            }
            // Same check for one exact ID, with 8 or 16 channels expecting 10 or 18 entries.
            if (io.module.ID == "87017D")
            {
                if (singleEnded)
                    io.module.aiCh = 16;
                else
                    io.module.aiCh = 8;

                if (io.module.aiCh == 8 && io.offlineCmdList.Count == 10 ||
                    io.module.aiCh == 16 && io.offlineCmdList.Count == 18)
                {
                    //the offline cherksum already match
                    bResult = true;
                }
                else
                {
                    //the offline cherksum does not match
                    io.offlineCmdList = new List<string>();
                    io.offlineTitleList = new List<string>();
                    OfflineCmdList.LoadOfflineCmd(ref io, false);
                }
            }

			return bResult;
		}

		/// <summary>
		/// Writes the CIO's command list to an INI file whose folder and name depend on the CIO. An
		/// empty list returns false without touching any file, and any exception while writing also
		/// gives false. The section layout is the one Config and GetOfflineIOFromFile read back.
		/// </summary>
		public static bool SaveSlotConfig(CIO io)
		{
			bool bResult = false;
			if (io.offlineCmdList.Count == 0)
			{
				bResult = false;
			}
			else
			{
				try
				{
					Log iniFile;
					// Remote modules go to "R0_<ID>.INI" and slot modules to "S<slot>_<ID>.INI". A
					// negative slot means a search result, named from Utility.ToIOParameter.
					if (io.isRemote)
						iniFile = new Log(Document.remoteConfigPath, "R0_" + io.module.ID + ".INI");
					else
					{
						if (io.slotLocate>=0)
							iniFile = new Log(Document.autoConfigPath, "S" + io.slotLocate + "_" + io.module.ID + ".INI");
						else
							iniFile = new Log(Document.searchResultPath, Utility.ToIOParameter(io) + ".INI");
					}

					// The "[SYSTEM]" line is handed to OpenOverwrite, and all following lines are
					// written with a single Overwrite call at the end.
					iniFile.OpenOverwrite("[SYSTEM]");
					List<string> iniConfig = new List<string>();

					if (io.isRemote)
					{
						iniConfig.Add("UNIT=REMOTE " + io.module.ID);
						iniConfig.Add("FIRMWARE=" + io.module.Firmware);
					    iniConfig.Add("PROTOCOL=" + io.supportedProtocol.ToString());
					}
					else
					{
						// Platform values other than 1–4 write no UNIT line.
						switch (Utility.OSPlatform)
						{
							case 1: iniConfig.Add("UNIT=WINPAC"); break;
							case 2: iniConfig.Add("UNIT=XPAC-CE6"); break;
							case 3: iniConfig.Add("UNIT=XPAC-WES"); break;
							case 4: iniConfig.Add("UNIT=VP-6000"); break;
						}
					}

					iniConfig.Add("[COMMENTS]");
					foreach (string s in INIComment)
					{
						iniConfig.Add(s);
					}
					// For a remote CIO this adds an "[R0 Configurations]" block with ID and
					// SupportedProtocol, which GetOfflineIOFromFile reads back.
					List<string> commentList = OffLineIO.IOConfigComment(io.slotLocate, io);
					foreach (string s in commentList)
					{
						iniConfig.Add(s);
					}

					iniConfig.Add("\n");

					// Config looks for "[Slot<n>]", and GetOfflineIOFromFile reads one protocol
					// character from "[R0_<n>]".
					if (io.isRemote)
						iniConfig.Add("[R0_" + io.wantSetProtocol + "]");
					else
						iniConfig.Add("[Slot" + io.slotLocate + "]");

					iniConfig.Add("ID=" + io.module.ID);
					// TOTAL and the entry numbers are hexadecimal: 26 commands give "TOTAL=1A" and
					// entries C00 to C19.
					iniConfig.Add("TOTAL=" + string.Format("{0:X}", io.offlineCmdList.Count));

					int i = 0;
					foreach (string s in io.offlineCmdList)
					{
						iniConfig.Add(string.Format("C{0:X2}={1}", i, s));
						i++;
					}
					iniFile.Overwrite(iniConfig);

					bResult = true;
				}
				catch (Exception ex)
				{
					bResult = false;
				}
			}

			return bResult;
		}


		public static List<string> LoadRemoteComment(string path, string file)
		{
			// Returns the lines after an exact "[COMMENTS]" line up to the first line containing
			// "[". The result is empty when there is no such header.
			Log iniFile = new Log(path, file);
			List<string> retStr = new List<string>();
			List<string> iniConfig = new List<string>();
			iniConfig = iniFile.ReadAll(-1, ',', 0, false);

			bool foundComment = false;
			foundComment = false;
			foundComment = false;
			foreach (string s in iniConfig)
			{
				if (foundComment)
				{
					// A line such as "[R0 Configurations]" or a section header ends the comment
					// block.
					if (s.IndexOf("[") >= 0)
					{
						break;
					}
					else
					{
						retStr.Add(s);
					}
				}
				else
				{
					if (s == "[COMMENTS]")
						foundComment = true;
				}
			}
			return retStr;
 
		}

		/// <summary>
		/// for Saving file 
		/// </summary>
		/// <param name="io"></param>
		/// <param name="path"> For Save To like document basepath configpath</param>
		/// <param name="name"> For Remote like R0_87056.ini</param>
		/// <returns></returns>
		public static bool SaveSlotConfig(CIO io, string path,string name)
		{
			// Writes the CIO's command list to the given folder and file name. Empty INIComment
			// lines are dropped, and a title=description line is added for every title. Returns
			// false for an empty list or on any exception.
			bool bResult = false;
   			if (io.offlineCmdList.Count == 0)
			{
				bResult = false;
			}
			else
			{
				try
				{
					Log iniFile;
 
					iniFile = new Log(path, name);

					iniFile.OpenOverwrite("[SYSTEM]");
					List<string> iniConfig = new List<string>();

					if (io.isRemote)
					{
						iniConfig.Add("UNIT=REMOTE " + io.module.ID);
						iniConfig.Add("FIRMWARE=" + io.module.Firmware);
					}
					else
					{
						switch (Utility.OSPlatform)
						{
							case 1: iniConfig.Add("UNIT=WINPAC"); break;
							case 2: iniConfig.Add("UNIT=XPAC-CE6"); break;
							case 3: iniConfig.Add("UNIT=XPAC-WES"); break;
							case 4: iniConfig.Add("UNIT=VP-6000"); break;
						}
					}

					iniConfig.Add("[COMMENTS]");

					foreach (string s in INIComment)
					{
						if (s.Length > 0)
							iniConfig.Add(s);
					}

					iniConfig.Add("[R0 Configurations]");
					iniConfig.Add("ID=" + io.module.ID);
					iniConfig.Add("Firmware=" + io.module.Firmware);
					iniConfig.Add("SupportedProtocol=" + io.supportedProtocol);
					List<string> commentList = new List<string>(); //keep remote Comment
					int ii = 0;

					// cmdDescList is read at the same index as offlineTitleList, so it needs at
					// least as many entries.
					foreach(string s in io.offlineTitleList)
					{
						iniConfig.Add(s + "=" + io.cmdDescList[ii]);
						ii++;
					}

					iniConfig.Add("\n");

					if (io.isRemote)
						iniConfig.Add("[R0_" + io.wantSetProtocol + "]");
					else
						iniConfig.Add("[Slot" + io.slotLocate + "]");

					iniConfig.Add("ID=" + io.module.ID);
					iniConfig.Add("TOTAL=" + string.Format("{0:X}", io.offlineCmdList.Count));
					

					int i = 0;
					foreach (string s in io.offlineCmdList)
					{
						iniConfig.Add(string.Format("C{0:X2}={1}", i, s));
						i++;
					}
					iniFile.Overwrite(iniConfig);

					bResult = true;
				}
				catch (Exception ex)
				{
					bResult = false;
				}

			}

			return bResult;
		}


		private static bool LoadModuleOutputService(CIO io, List<string> cmdTitle, List<string> outputCmdList,List<string> outputRange)
		{

			return true;
			
		}
	

		private static bool LoadModuleInputService(CIO io, List<string> cmdTitle, List<string> inputCmdList)
		{

			return true;

		}
		/// <summary>
		/// Refills the shared supportID with the list of selectable IDs, starting with "Empty", and
		/// returns that same list object.
		/// </summary>
		public static List<string> Load87KList()
		{
			supportID.Clear();
			supportID.Add("Empty");
			supportID.Add("87004");
			supportID.Add("87005");
			supportID.Add("87013"); 
			supportID.Add("87015");
			supportID.Add("87015P");
			supportID.Add("87016");
			supportID.Add("87017"); 			
			supportID.Add("87017R");
			supportID.Add("87017RC");
			supportID.Add("87017ML");
			supportID.Add("87017A5");
			supportID.Add("87017E5");
			supportID.Add("87017D");
			supportID.Add("87017RM");
			supportID.Add("87017Z");			
            supportID.Add("87018");     
			supportID.Add("87018P");    
			supportID.Add("87018R");    
			supportID.Add("87018Z");        
			supportID.Add("87019");
			supportID.Add("87019P");
			supportID.Add("87019R");
			supportID.Add("87019Z");
			supportID.Add("87022");
			supportID.Add("87024");
			supportID.Add("87024D");
			supportID.Add("87024C");
			supportID.Add("87024U");
			supportID.Add("87026P");
			supportID.Add("87028C");
			supportID.Add("87028U");
			supportID.Add("87028V");
			supportID.Add("87028V2");
			supportID.Add("87037");
			supportID.Add("87040");
			supportID.Add("87041");
			supportID.Add("87042");
			supportID.Add("87046");
			supportID.Add("87046W");
			supportID.Add("87051");
			supportID.Add("87052");
			supportID.Add("87053");
			supportID.Add("87053ML");
			supportID.Add("87053A5");
			supportID.Add("87053E5");
			supportID.Add("87054");
			supportID.Add("87055");
			supportID.Add("87057");
			supportID.Add("87057P");
			supportID.Add("87058");
			supportID.Add("87059");
			supportID.Add("87061");
			supportID.Add("87063");  
			supportID.Add("87064");
			supportID.Add("87065");
			supportID.Add("87066");
			supportID.Add("87068");
			supportID.Add("87069");
			supportID.Add("87082");
			supportID.Add("87084");
			supportID.Add("87088");
			supportID.Add("87089");
			supportID.Add("87211");
			//---------------------
			//For LC902 87211
			//---------------------
			supportID.Add("87H17");
			return supportID;
		}

        /// <summary>
        /// Refills the shared supportID with a shorter ID list. Any list an earlier call to
        /// Load87KList returned changes with it.
        /// </summary>
        public static List<string> Load97KList()
        {
            supportID.Clear();
            supportID.Add("Empty");
            supportID.Add("97024");
			supportID.Add("97017Z");
            

            return supportID;
        }

 
		/// <summary>
		/// Builds the configuration block for the comments section: a header, ID, Firmware,
		/// SupportedProtocol, then one line per command. Nothing is produced when the ID is " " or
		/// "Empty".
		/// </summary>
		public static List<string> IOConfigComment(int slot, CIO io)
		{
			List<string> retList = new List<string>();

			short intVal = 0;
			string moduleID = io.module.ID;
			if (moduleID != " " && moduleID != "Empty")
			{
				if (io.isRemote)
					retList.Add("[R0 Configurations]");
				else
					retList.Add("[Slot" + slot + " Configurations]");

				retList.Add("ID=" + moduleID);  //1
				// The firmware value from Utility.ToFirmware is written as four hex digits
				// followed by "h".
				retList.Add("Firmware=" + string.Format("{0:X4}h", Utility.ToFirmware(io.module.Firmware)));
				retList.Add("SupportedProtocol=" + io.supportedProtocol);

				int hVersion = Utility.ToFirmware(io.module.Firmware);

				if (io.offlineCmdList.Count > 0)
				{
					// offlineTitleList must be at least as long as offlineCmdList. A title with no
					// case in GetOffLineCmdComments adds an empty line.
					for (int i = 0; i < io.offlineCmdList.Count; i++)
					{
						    string cmd=io.offlineCmdList[i];
							string cmdTitle=io.offlineTitleList[i];
							string sRes = GetOffLineCmdComments(io, cmdTitle, cmd);
							retList.Add(sRes);
					}
				}
			}
			return retList;
		}



		/// <summary>
		/// Turns one stored command into a readable line chosen by its title, reading fields at
		/// fixed offsets of the stored entry, where offset 0–1 is the hex lead. Some results
		/// contain "\n\t" and span several lines. Unknown titles, and titles whose case is empty,
		/// return an empty string.
		/// </summary>
		private static string GetOffLineCmdComments(CIO io, string cmdTitle, string cmd)
		{
			short intVal = 0;
			string strVal = string.Empty;
			UInt16 tempVal = 0;
			Byte[] outVal = new byte[8];
			switch (cmdTitle)
			{
				case "MODULE_CONFIG":
					short TT = 0;
					short DD = 0;
					short FF = 0;
					short baudIdx = 0;
					short formatIdx = 0;
					short interfaceIdx = 0;
					short checksum = 0;
					short format = 0;

					// Offset 2–3 is the net address, written as given, for example "&01h".
					strVal = strVal + "\tNet Address = &" + cmd.Substring(2, 2) + "h";

					// The type code at offset 4–5 is listed unless it is one of the four excluded
					// values.
					if (cmd.Substring(4, 2) != "00" && cmd.Substring(4, 2) != "3F" && cmd.Substring(4, 2) != "FF"&&cmd.Substring(4,2)!="40")
					{
						strVal = strVal + "\n\tModule Type Code =" + Var.gsRangeCode[Convert.ToInt16(cmd.Substring(4, 2), 16)];
					}

					TT = Convert.ToInt16(cmd.Substring(6, 2), 16);
					// The low six bits index the baud table; the top two bits choose the parity
					// format below.
					baudIdx = (short)(TT & 0X3F);
					strVal = strVal + "\n\tBaud Rate = " + Var.BaudRateSelection[(int)baudIdx];

					formatIdx = (short)(TT >> 6);
					switch (formatIdx)
					{
						case 0: strVal = strVal + "\n\tParity Format = N,8,1"; break;
						case 1: strVal = strVal + "\n\tParity Format = N,8,2"; break;
						case 2: strVal = strVal + "\n\tParity Format = E,8,1"; break;
						case 3: strVal = strVal + "\n\tParity Format = O,8,1"; break;
					}

					// In the last byte, bit 6 is the checksum flag and the low two bits the data
					// format. Bit 5 is the fast mode for the AI_VC class, and bit 7 gives the 50Hz
					// note for modules with AI channels. For 0xC2: checksum enabled, format 2,
					// 50Hz filter, and fast mode FALSE.
					FF = Convert.ToInt16(cmd.Substring(8, 2), 16);
					if ((short)(FF & 0X40) > 0)
						strVal = strVal + "\n\tChecksum = Enabled ";
					else
						strVal = strVal + "\n\tChecksum = Disabled ";

					format = (short)(FF & 0X3);

					if (io.module.aoCh > 0 || io.module.aiCh > 0)
					{
						strVal = strVal + "\n\tData Format = " + Var.formatString[(int)format];
					}

					if (io.module.moduleClass == "AI_VC")
					{
						if ((short)(FF & 0X20) > 0)
							strVal = strVal + "\n\tFast Mode = TRUE";
						else
							strVal = strVal + "\n\tFast Mode = FALSE";
					}
					if (io.module.aiCh > 0)
					{
						if ((short)(FF & 0x80)>0)
							strVal = strVal+"\n\t50Hz Filter";
					}

					break;
				//-----------
				//FOR DI START
				//-----------
				case "ENABLE_COUNTSTATUS":
				case "CHANNEL_ENABLE_STATUS":
					// Drops the two-digit lead, one more character and the three-character tail.
					strVal = strVal + "\tChannel Enable Status = &" + cmd.Substring(3, cmd.Length - 6) + "h";
					break;
				case "DI_REVERSE":
					if (cmd.Substring(4, 1) == "1")
					{
						strVal += "\tDI Reverse = TRUE"; ;
					}
					else
					{
						strVal += "\tDI Reverse = FALSE";
					}
					break;
				//-----------
				//FOR DI END
				//-----------
				//-----------
				// FOR AI START
				//-----------
				case "CH0_INPUT_RANGE":
				case "CH1_INPUT_RANGE":
				case "CH2_INPUT_RANGE":
				case "CH3_INPUT_RANGE":
				case "CH4_INPUT_RANGE":
				case "CH5_INPUT_RANGE":
				case "CH6_INPUT_RANGE":
				case "CH7_INPUT_RANGE":
				case "CH8_INPUT_RANGE":
				case "CH9_INPUT_RANGE":
				case "CH10_INPUT_RANGE":
				case "CH11_INPUT_RANGE":
				case "CH12_INPUT_RANGE":
				case "CH13_INPUT_RANGE":
				case "CH14_INPUT_RANGE":
				case "CH15_INPUT_RANGE":
				case "CH16_INPUT_RANGE":
				case "CH17_INPUT_RANGE":
				case "CH18_INPUT_RANGE":
				case "CH19_INPUT_RANGE":
					// Modules with up to ten AI channels have the type code at offset 6, larger
					// ones at offset 7. Substring(0, 4) gives "CH0_" for CH0 and "CH12" for CH12.
					if (io.module.aiCh <= 10) //85,75,35
						strVal = strVal + "\t" + cmdTitle.Substring(0, 4) + " Type Code = " + Var.gsRangeCode[Convert.ToInt16(cmd.Substring(6, 2), 16)];
					else
						strVal = strVal + "\t" + cmdTitle.Substring(0, 4) + " Type Code = " + Var.gsRangeCode[Convert.ToInt16(cmd.Substring(7, 2), 16)];
					break;
				//------------
				//FOR AI END
				//------------
				case "RESPONSE_DELAY_TIME":
					// Two hex digits in milliseconds: "0A" shows 10ms.
					strVal = strVal + "\tResponse Delay Time = " + Convert.ToInt16(cmd.Substring(4, 2), 16) + "ms";
					break;
				//------------------
				//FOR AO START
				//------------------
				case "SET_ALARM_STATUS":
					// The mode is read from offset 2 as "DA", "EAM" or "EAL"; any other value adds
					// nothing.
					if (cmd.Substring(2, 2) == "DA")
						strVal += "\tSet Alarm Mode = Disabled";
					else if (cmd.Substring(2, 3) == "EAM")
						strVal += "\tSet Alarm Mode = Momentary";
					else if (cmd.Substring(2, 3) == "EAL")
						strVal += "\tSet Alarm Mode = Latch";
					break;
				case "SET_LOW_ALARM_LIMIT":
					// Drops four leading and three trailing characters to leave the limit text.
					strVal = strVal + "\tLow Alarm Limit = " + cmd.Substring(4, cmd.Length - 7);
					break;
				case "SET_HIGH_ALARM_LIMIT":
					strVal = strVal + "\tHigh Alarm Limit = " + cmd.Substring(4, cmd.Length - 7);
					break;
				case "DO_POWER_ON_SAFE_VALUE":
					// Two separate hex bytes, at offsets 3 and 5.
					strVal = strVal + "\tDO Power On Value= &" + cmd.Substring(3, 2) + "h\tDO Safe Value = &" + cmd.Substring(5, 2) + "h";
					break;
				case "SET_WDT_STATUS_TIMER":
					if (cmd.Substring(3, 1) == "1")
					{
						strVal += "\tEnable Host Watchdog";
						// Tenths of a second: "64" is 100 and shows 10Sec.
						short timeOut = Convert.ToInt16(cmd.Substring(4, 2), 16);
						strVal = strVal + "\n\tWatchdog Timeout = " + ((float)timeOut / 10.0).ToString() + "Sec";
					}
					else
						strVal += "\tDisable Host Watchdog";
					break;
				case "CLEAR_WDT_FLAG":
					break;
				//-----------
				//FOR AO END 
				//-----------
				//----------
				//FOR AI START
				//----------
				case "CH0_ALARM_MODE":
				case "CH1_ALARM_MODE":
				case "CH2_ALARM_MODE":
				case "CH3_ALARM_MODE":
				case "CH4_ALARM_MODE":
				case "CH5_ALARM_MODE":
				case "CH6_ALARM_MODE":
				case "CH7_ALARM_MODE":
					if (cmd.Substring(2, 2) == "DA")
						strVal = strVal + "\tSet " + cmdTitle.Substring(0, 3) + " Alarm Disabled";
					else if (cmd.Substring(2, 3) == "EAM")
						strVal = strVal + "\tSet " + cmdTitle.Substring(0, 3) + " Alarm Momentary";
					else if (cmd.Substring(2, 3) == "EAL")
						strVal = strVal + "\tSet " + cmdTitle.Substring(0, 3) + " Alarm Latch";
					break;
				case "CH0_LOW_ALARM_LIMIT":
				case "CH1_LOW_ALARM_LIMIT":
				case "CH2_LOW_ALARM_LIMIT":
				case "CH3_LOW_ALARM_LIMIT":
				case "CH4_LOW_ALARM_LIMIT":
				case "CH5_LOW_ALARM_LIMIT":
				case "CH6_LOW_ALARM_LIMIT":
				case "CH7_LOW_ALARM_LIMIT":
					strVal = strVal + "\tSet " + cmdTitle.Substring(0, 3) + "Low Alarm Limit = " + cmd.Substring(4, cmd.Length - 7);
					break;
				case "CH0_HIGH_ALARM_LIMIT":
				case "CH1_HIGH_ALARM_LIMIT":
				case "CH2_HIGH_ALARM_LIMIT":
				case "CH3_HIGH_ALARM_LIMIT":
				case "CH4_HIGH_ALARM_LIMIT":
				case "CH5_HIGH_ALARM_LIMIT":
				case "CH6_HIGH_ALARM_LIMIT":
				case "CH7_HIGH_ALARM_LIMIT":
					strVal = strVal + "\tSet " + cmdTitle.Substring(0, 3) + "High Alarm Limit = " + cmd.Substring(4, cmd.Length - 7);
					break;
				case "SET_DI_COUNTER_EDGE":
					break;

				case "CH0_TEMPERATURE_OFFSET":
				case "CH1_TEMPERATURE_OFFSET":
				case "CH2_TEMPERATURE_OFFSET":
				case "CH3_TEMPERATURE_OFFSET":
				case "CH4_TEMPERATURE_OFFSET":
				case "CH5_TEMPERATURE_OFFSET":
				case "CH6_TEMPERATURE_OFFSET":
				case "CH7_TEMPERATURE_OFFSET":
				case "CH8_TEMPERATURE_OFFSET":
				case "CH9_TEMPERATURE_OFFSET":
					// The two characters are parsed as a decimal number with Var.provider and
					// divided by 10: "25" shows 2.5.
					strVal = strVal + "\tSet " + cmdTitle.Substring(0, 3) + "Temperature Offset = " + (Convert.ToSingle(cmd.Substring(7, 2), Var.provider) / 10).ToString();
					break;
				//------------------
				//FOr AI-120 START
				//--------------------
				case "CH0_LOW_ALARM":
				case "CH1_LOW_ALARM":
				case "CH2_LOW_ALARM":
				case "CH3_LOW_ALARM":
				case "CH4_LOW_ALARM":
				case "CH5_LOW_ALARM":
				case "CH6_LOW_ALARM":
				case "CH7_LOW_ALARM":
					// The mode letter is read three characters from the end and the DO channel
					// from the last character; the limit lies between offset 4 and the last five
					// characters.
					if (cmd.Substring(2, 2) == "DL")
						strVal = strVal + "\tSet " + cmdTitle.Substring(0, 3) + " Low Alarm Disabled";
					else
					{
						if (cmd.Substring(cmd.Length - 3, 1) == "M")
							strVal = strVal + "\tSet " + cmdTitle.Substring(0, 3) + " Low Alarm Limit = " + cmd.Substring(4, cmd.Length - 9) + "; Alarm Mode = Momentary; With DO CH" + cmd.Substring(cmd.Length - 1, 1);
						else if (cmd.Substring(cmd.Length - 3, 1) == "L")
							strVal = strVal + "\tSet " + cmdTitle.Substring(0, 3) + " Low Alarm Limit = " + cmd.Substring(4, cmd.Length - 9) + "; Alarm Mode = Latch; With DO CH" + cmd.Substring(cmd.Length - 1, 1);
					}
					break;
				case "CH0_HIGH_ALARM":
				case "CH1_HIGH_ALARM":
				case "CH2_HIGH_ALARM":
				case "CH3_HIGH_ALARM":
				case "CH4_HIGH_ALARM":
				case "CH5_HIGH_ALARM":
				case "CH6_HIGH_ALARM":
				case "CH7_HIGH_ALARM":
					if (cmd.Substring(2, 2) == "DH")
						strVal = strVal + "\tSet " + cmdTitle.Substring(0, 3) + " High Alarm Disabled";
					else
					{
						if (cmd.Substring(cmd.Length - 3, 1) == "M")
							strVal = strVal + "\tSet " + cmdTitle.Substring(0, 3) + " High Alarm Limit = " + cmd.Substring(4, cmd.Length - 9) + "; Alarm Mode = Momentary; With DO CH" + cmd.Substring(cmd.Length - 1, 1);
						else if (cmd.Substring(cmd.Length - 3, 1) == "L")
							strVal = strVal + "\tSet " + cmdTitle.Substring(0, 3) + " High Alarm Limit = " + cmd.Substring(4, cmd.Length - 9) + "; Alarm Mode = Latch; With DO CH" + cmd.Substring(cmd.Length - 1, 1);
					}
					break;
				case "TEMPERATURE_FORMAT":
					if (cmd.Substring(3, 1) == "C")
						strVal += "\tSet Display Format As Celsius Scales";
					else
						strVal += "\tSet Display Format As Fahrenheit Scales";
					break;
				case "T70_USER_DEFINE_VALUE_A":
				case "T70_USER_DEFINE_VALUE_B":
				case "T70_USER_DEFINE_VALUE_C":
				case "T71_USER_DEFINE_VALUE_A":
				case "T71_USER_DEFINE_VALUE_B":
				case "T71_USER_DEFINE_VALUE_C":
				case "T72_USER_DEFINE_VALUE_A":
				case "T72_USER_DEFINE_VALUE_B":
				case "T72_USER_DEFINE_VALUE_C":
				case "T73_USER_DEFINE_VALUE_A":
				case "T73_USER_DEFINE_VALUE_B":
				case "T73_USER_DEFINE_VALUE_C":
				case "T74_USER_DEFINE_VALUE_A":
				case "T74_USER_DEFINE_VALUE_B":
				case "T74_USER_DEFINE_VALUE_C":
				case "T75_USER_DEFINE_VALUE_A":
				case "T75_USER_DEFINE_VALUE_B":
				case "T75_USER_DEFINE_VALUE_C":
				case "T76_USER_DEFINE_VALUE_A":
				case "T76_USER_DEFINE_VALUE_B":
				case "T76_USER_DEFINE_VALUE_C":
				case "T77_USER_DEFINE_VALUE_A":
				case "T77_USER_DEFINE_VALUE_B":
				case "T77_USER_DEFINE_VALUE_C":
					// The type code is at offset 5, eight hex digits at offset 8 hold the value,
					// and the last character names the coefficient.
					strVal = strVal + "\tSet User Define Type Code &" + cmd.Substring(5, 2) + "h Steinhart coefficient " + cmd.Substring(cmd.Length - 1, 1) + " = &" + cmd.Substring(8, 8) + "h";
					break;
				//------------------
				//FOr AI-120 END
				//--------------------
				//----------------
				//FOR AO-A20x START
				//----------------
				case "SET_LED_MODE":
					if (cmd.Substring(3, 1) == "1")
						strVal += "\tSet Led Mode = Module Control";
					else
						strVal += "\tSet Led Mode = Host Control";
					break;
				//-----------
				//FOR AO-A20x END
				//-----------
				//-----------
				//FOR AO-310/APE-8017 START
				//-----------
				case "CHANNEL_SELECTED":
					// "2" selects both channels; any other character is shown as written.
					if (cmd.Substring(3, 1) == "2")
						strVal += "\tSelect Channel = CH0 and CH1";
					else
						strVal = strVal + "\tSelect Channel = " + cmd.Substring(3, 1);
					break;
				//------------
				//FOR AO-310/APE-8017 END
				//------------
				//--------------
				//FOR AO-510 START
				//---------
				case "EXCITATION_AO":
					strVal = strVal + "\tExcitation Voltage = " + cmd.Substring(3, cmd.Length - 6);
					break;
				case "AO_POWER_ON_VALUE":
					break;
				case "LINEAR_MAPPING_STATUS":
				case "7014_LINEAR_MAPPING_STATUS":
					if (cmd.Substring(3, 1) == "1")
					{
						strVal += "\tEnable Linear Mapping";
					}
					else
					{
						strVal += "\tDisable Linear Mapping";
					}
					break;
				case "SINGLEENDED_DIFFERENTIAL":
					if (cmd.Substring(3, 1) == "1")
					{
						strVal += "\tSingle Ended Mode";
					}
					else
					{
						strVal += "\tDifferential Mode";
					}
					break;

				case "7016_SOURCE_LINEAR_MAP":
				case "7014_SOURCE_LINEAR_MAP":
					strVal = strVal + "\tSource Linear Mapping = " + cmd.Substring(3, cmd.Length - 6);
					break;
				case "7016_TARGET_LINEAR_MAP":
				case "7014_TARGET_LINEAR_MAP":
					strVal = strVal + "\tTarget Linear Mapping = " + cmd.Substring(3, cmd.Length - 6);
					break;
				//--------------
				//FOR AO-510 END
				//---------
				//------------
				//FOR AO-334 START
				//---------
				case "CH0_LO_SOURCE_LINEAR_MAP":
				case "CH1_LO_SOURCE_LINEAR_MAP":
					strVal = strVal + "\tSet " + cmdTitle.Substring(0, 3) + " Low Source Linear Mapping = " + cmd.Substring(6, cmd.Length - 9);
					break;
				case "CH0_HI_SOURCE_LINEAR_MAP":
				case "CH1_HI_SOURCE_LINEAR_MAP":
					strVal = strVal + "\tSet " + cmdTitle.Substring(0, 3) + " High Source Linear Mapping = " + cmd.Substring(6, cmd.Length - 9);
					break;
				case "CH0_LO_TARGET_LINEAR_MAP":
				case "CH1_LO_TARGET_LINEAR_MAP":
					strVal = strVal + "\tSet " + cmdTitle.Substring(0, 3) + " Low Target Linear Mapping = " + cmd.Substring(6, cmd.Length - 9);
					break;
				case "CH0_HI_TARGET_LINEAR_MAP":
				case "CH1_HI_TARGET_LINEAR_MAP":
					strVal = strVal + "\tSet " + cmdTitle.Substring(0, 3) + " High Target Linear Mapping = " + cmd.Substring(6, cmd.Length - 9);
					break;
				//------------------
				//FOR AO-334 END
				//---------
				//------------
				//FOR AIO START
				//---------
				case "CJC_ENABLE_STATUS":
					if (cmd.Substring(3, 1) == "1")
						strVal += "\tEnable CJC Offset";
					else
						strVal += "\tDisable CJC Offset";
					break;
				case "MODULE_CJC_OFFSET":
					// The sign character is followed by four hex digits in hundredths: "+00FA"
					// shows +2.5.
					strVal = strVal + "\tSet Module CJC Offset = " + cmd.Substring(3, 1) + (Convert.ToInt16(cmd.Substring(4, 4), 16) / 100.0).ToString();
					break;
				case "CH0_CJC_OFFSET":
				case "CH1_CJC_OFFSET":
				case "CH2_CJC_OFFSET":
				case "CH3_CJC_OFFSET":
				case "CH4_CJC_OFFSET":
				case "CH5_CJC_OFFSET":
				case "CH6_CJC_OFFSET":
				case "CH7_CJC_OFFSET":
				case "CH8_CJC_OFFSET":
				case "CH9_CJC_OFFSET":
					float fval;
					// The two listed ID substrings use hundredths; all other IDs use tenths.
					if (io.module.ID.IndexOf("7019") >= 0 || io.module.ID.IndexOf("8019") >= 0)
					{
						fval = (Convert.ToInt16(cmd.Substring(4, 4), 16) / 100.0f);
					}
					else
					{
						fval = (Convert.ToInt16(cmd.Substring(4, 4), 16) / 10.0f);
					}
					strVal = strVal + "\tSet " + cmdTitle.Substring(0, 3) + " CJC Offset = " + cmd.Substring(3, 1) + fval.ToString();
					break;
				//------------
				//FOR AIO END
				//---------

				case "CH0_SET_RANGE_SLEW":
				case "CH1_SET_RANGE_SLEW":
				case "CH2_SET_RANGE_SLEW":
				case "CH3_SET_RANGE_SLEW":
				case "CH4_SET_RANGE_SLEW":
				case "CH5_SET_RANGE_SLEW":
				case "CH6_SET_RANGE_SLEW":
				case "CH7_SET_RANGE_SLEW":
					// For the one exact ID the type code is two hex digits at offset 4 and the
					// slew index sits at offset 6. Other IDs store a single hex digit at offset 4,
					// which gets 0x30 added ("5" gives 0x35), with the slew index at offset 5.
					int tindex = 0;
					int sindex = 0;
					//
					if (io.module.ID == "87026P")
					{
						tindex = Convert.ToInt16(cmd.Substring(4, 2), 16) ;
                        sindex = Convert.ToInt16(cmd.Substring(6,1),16);
					}
					else
					{
						tindex = Convert.ToInt16(cmd.Substring(4, 1), 16) + 0x30 ;
                        sindex = Convert.ToInt16(cmd.Substring(5,1),16); 
					}
					// Type codes 0x30, 0x31 and 0x36 use the current slew table; all others use
					// the voltage table.
					switch (tindex)
					{
						case 0x30:
						case 0x31:
						case 0x36:
							strVal = strVal + "\tSet " + cmdTitle.Substring(0, 3) + "Type Code = " + Var.gsRangeCode[tindex] + "; Slew Rate =" + Var.gsSlewRate_Current[sindex];
							break;
						default:
							strVal = strVal + "\tSet " + cmdTitle.Substring(0, 3) + "Type Code = " + Var.gsRangeCode[tindex] + "; Slew Rate =" + Var.gsSlewRate_Voltage[sindex];
							break;
					}
					break;
				case "CH0_AO_SAFE_VALUE_EEP":
				case "CH1_AO_SAFE_VALUE_EEP":
				case "CH2_AO_SAFE_VALUE_EEP":
				case "CH3_AO_SAFE_VALUE_EEP":
				case "CH4_AO_SAFE_VALUE_EEP":
				case "CH5_AO_SAFE_VALUE_EEP":
				case "CH6_AO_SAFE_VALUE_EEP":
				case "CH7_AO_SAFE_VALUE_EEP":
					strVal = strVal + "\tSet " + cmdTitle.Substring(0, 3) + "AO Safe Value = " + cmd.Substring(5, cmd.Length - 8);
					break;
				case "CH0_AO_POWER_ON_VALUE_EEP":
				case "CH1_AO_POWER_ON_VALUE_EEP":
				case "CH2_AO_POWER_ON_VALUE_EEP":
				case "CH3_AO_POWER_ON_VALUE_EEP":
				case "CH4_AO_POWER_ON_VALUE_EEP":
				case "CH5_AO_POWER_ON_VALUE_EEP":
				case "CH6_AO_POWER_ON_VALUE_EEP":
				case "CH7_AO_POWER_ON_VALUE_EEP":
					strVal = strVal + "\tSet " + cmdTitle.Substring(0, 3) + "AO Power On Value = " + cmd.Substring(5, cmd.Length - 8);
					break;
				case "SET_DO_SAFE_VALUE_EEP":
					strVal = strVal + "\tSet DO Safe Value = " + cmd.Substring(4, cmd.Length - 7);
					break;
				case "SET_DO_POWER_ON_VALUE_EEP":
					strVal = strVal + "\tSet DO Power On Value = " + cmd.Substring(4, cmd.Length - 7);
					break;
				case "DOPWM_MODE":
					string[] dopwmMode = new string[]{
			"DO PWM None",        //0
			"DO PWM Frequency = 12.5KHz; Duty = 12.5%",  //1
			"DO PWM Frequency = 25KHz; Duty = 25%",      //2
			"DO PWM Frequency = 50KHz; Duty = 37.5%",    //3 
			"DO PWM Frequency = 50KHz; Duty = 50%",      //4
			"DO PWM Frequency = 50KHz; Duty = 62.5%",    //5
			"DO PWM Frequency = 50KHz; Duty = 75%",      //6
			"DO PWM Frequency = 50KHz; Duty = 87.5%"};   //7
					// The table has entries 0–7. The byte at offset 6 applies to CH0–CH7 and the
					// byte at offset 4 to CH8–CH15.
					short dopwmIdx_H = Convert.ToInt16(cmd.Substring(4, 2), 16);
					short dopwmIdx_L = Convert.ToInt16(cmd.Substring(6, 2), 16);
					strVal = strVal + "\tSet DO CH0 ~ CH7 " + dopwmMode[dopwmIdx_L] + "\tSet DO CH8 ~ CH15 " + dopwmMode[dopwmIdx_H];
					break;
				case "INPUT_MODE":
					switch (cmd.Substring(3, 1))
					{
						case "0":
							strVal += "\tInput Mode = CH0:NON-ISOLATED; CH1:NON-ISOLATED";
							break;
						case "1":
							strVal += "\tInput Mode = CH0:    ISOLATED; CH1:    ISOLATED";
							break;
						case "2":
							strVal += "\tInput Mode = CH0:NON-ISOLATED; CH1:    ISOLATED";
							break;
						case "3":
							strVal += "\tInput Mode = CH0:    ISOLATED; CH1:NON-ISOLATED";
							break;
					}

					break;
				case "LOW_TRIGGER_LEVEL":
					// Decimal tenths of a volt: "25" shows 2.5V.
					strVal = strVal + "\tLow Trigger Level = " + string.Format("{0:0.0}", Convert.ToInt16(cmd.Substring(4, 2)) / 10.0) + "V";
					break;
				case "HIGH_TRIGGER_LEVEL":
					strVal = strVal + "\tHigh Trigger Level = " + string.Format("{0:0.0}", Convert.ToInt16(cmd.Substring(4, 2)) / 10.0) + "V";
					break;
				case "FILTER_STATUS":
					// The digit is parsed as decimal and indexes Var.checksumStr.
					strVal = strVal + "\t Filter Status = " + Var.checksumStr[(int)Convert.ToInt16(cmd.Substring(3, 1))];
					break;
				case "LOW_LEVEL_MIN_WIDTH":
					strVal = strVal + "\tLow Level Minimum Width = " + cmd.Substring(4, 5) + "us";
					break;
				case "HIGH_LEVEL_MAX_WIDTH":
					strVal = strVal + "\tHigh Level Maximum Width = " + cmd.Substring(4, 5) + "us";
					break;
				//-----------
				//FOR 87K DI END
				//-----------
				//-----------
				//FOR 87K FREQ START
				//-----------
				case "GATE_MODE":
					// The digit is parsed as decimal and indexes Var.cfGateModeStr.
					strVal = strVal + "\tGate Mode = " + Var.cfGateModeStr[(int)Convert.ToInt16(cmd.Substring(3, 1))];
					break;
				case "CF_ALARM_MODE":
					strVal = strVal + "\tAlarm Mode = " + cmd.Substring(3, 1);
					intVal = Convert.ToInt16(cmd.Substring(3, 1));
					break;

				case "CF_DO_OUTPUT":
					switch (cmd.Substring(5, 1))
					{
						case "0":
							strVal += "\tDO Output = DO0: OFF; DO1: OFF";
							break;
						case "1":
							strVal += "\tDO Output = DO0: ON; DO1: OFF";
							break;
						case "2":
							strVal += "\tDO Output = DO0: OFF; DO1: ON";
							break;
						case "3":
							strVal += "\tDO Output = DO0: ON; DO1: ON";
							break;
					}
					break;

				case "CH0_CF_ALARM_VALUE":
				case "CH1_CF_ALARM_VALUE":

					if (intVal != 0)
					{
						if (cmdTitle.Substring(0, 3) == "0")
							strVal = strVal + "\tHigh Alarm Value = &" + cmd.Substring(4, 8) + "h";
						else
							strVal = strVal + "\tHigh-High Alarm Value = &" + cmd.Substring(4, 8) + "h";
					}
					else
					{
						strVal = strVal + "\tALARM_VALUE_" + cmdTitle.Substring(0, 3) + " = &" + cmd.Substring(4, 8) + "h";
					}
					break;

				case "CH0_CF_ALARM_STATUS":
				case "CH1_CF_ALARM_STATUS":

					if (intVal == 0)
					{
						if (cmd.Substring(2, 1) == "E")
							strVal = strVal + "\tALARM_STATUS_" + cmdTitle.Substring(0, 3) + " = ENABLE_ALARM";
						else
							strVal = strVal + "\tALARM_STATUS_" + cmdTitle.Substring(0, 3) + " = DISABLE_ALARM";
					}
					else
					{
						if (cmd.Substring(2, 1) == "D")
							strVal += "\tALARM_STATUS = DISABLE_ALARM";
						else if (cmd.Substring(2, 3) == "EAM")
							strVal += "\tALARM_STATUS = MOMENTARY_ALARM";
						else if (cmd.Substring(2, 3) == "EAL")
							strVal += "\tALARM_STATUS = LATCH_ALARM";
					}
					break;
				//-----------
				//FOR 87K FREQ END
				//-----------
				//-----------
				//FOR 8k7 QUAD COUNTER START
				//-----------
				case "CH0_ENCODER_MODE":
				case "CH1_ENCODER_MODE":
				case "CH2_ENCODER_MODE":
					strVal = strVal + "\tSet " + cmdTitle.Substring(0, 3) + "Encoder Mode = " + cmd.Substring(4, 1);
					break;
				case "MODULE_XOR":
					strVal = strVal + "\tSet Module XOR = " + cmd.Substring(3, 2);
					break;
				case "CH0_COUNT_STATUS":
				case "CH1_COUNT_STATUS":
					strVal = strVal + "\tSet " + cmdTitle.Substring(0, 3) + "Counter Status = " + Var.checksumStr[(int)(Convert.ToInt16(cmd.Substring(4, 1)))];
					break;
				//---------
				//FOR PAC VW START
				//---------
				case "CH0_RESET_COUNTER":
				case "CH1_RESET_COUNTER":
				case "CH2_RESET_COUNTER":
				case "CH3_RESET_COUNTER":
				case "CH4_RESET_COUNTER":
				case "CH5_RESET_COUNTER":
				case "CH6_RESET_COUNTER":
				case "CH7_RESET_COUNTER":
					break;
				case "CH0_MAX_COUNTER":
				case "CH1_MAX_COUNTER":
				case "CH2_MAX_COUNTER":
				case "CH3_MAX_COUNTER":
				case "CH4_MAX_COUNTER":
				case "CH5_MAX_COUNTER":
				case "CH6_MAX_COUNTER":
				case "CH7_MAX_COUNTER":
					strVal = strVal + "\tSet " + cmdTitle.Substring(0, 3) + "Maximum Countrer = &" + cmd.Substring(4, 8) + "h";
					break;
				case "CH0_PRESET_COUNTER":
				case "CH1_PRESET_COUNTER":
				case "CH2_PRESET_COUNTER":
				case "CH3_PRESET_COUNTER":
				case "CH4_PRESET_COUNTER":
				case "CH5_PRESET_COUNTER":
				case "CH6_PRESET_COUNTER":
				case "CH7_PRESET_COUNTER":
					strVal = strVal + "\tSet " + cmdTitle.Substring(0, 3) + "Preset Counter = &" + cmd.Substring(4, 8) + "h";
					break;
				case "CH0_LOWPASS_FILTERTIME":
				case "CH1_LOWPASS_FILTERTIME":
				case "CH2_LOWPASS_FILTERTIME":
				case "CH3_LOWPASS_FILTERTIME":
				case "CH4_LOWPASS_FILTERTIME":
				case "CH5_LOWPASS_FILTERTIME":
				case "CH6_LOWPASS_FILTERTIME":
				case "CH7_LOWPASS_FILTERTIME":
					strVal = strVal + "\tSet " + cmdTitle.Substring(0, 3) + "Low Pass Filter Time = " + cmd.Substring(4, 5);
					break;
				case "MODULE_FREQMODE":
					//PAC CMD
					string[] freqMode = new string[] { "Normal", "High Speed" };
					// Var.toBinary fills outVal from the byte, and each of the first eight values
					// indexes the two-entry mode table.
					tempVal = Convert.ToUInt16(cmd.Substring(4, 2), 16);
					Var.toBinary(tempVal, 8, outVal);
					strVal = strVal + "\tFrequency Mode ";
					for (int i = 0; i < 8; i++)
					{
						strVal = strVal + "CH" + i + " " + freqMode[outVal[i]] + ", ";
					}
					break;
				case "MODULE_FREQTIMEOUT":
					//PAC CMD
					tempVal = Convert.ToUInt16(cmd.Substring(4, 2));
					strVal = strVal + "\tSet Module Frequency Timeout " + (tempVal / 10.0).ToString() + "Second";
					break;
				case "MODULE_STOPONOVERFLOW":
					//PAC CMD
					tempVal = Convert.ToUInt16(cmd.Substring(4, 2), 16);
					Var.toBinary(tempVal, 8, outVal);
					strVal = strVal + "\tCounting Stop When Overflow ";
					for (int i = 0; i < 8; i++)
					{
						strVal = strVal + "CH" + i + " " + Var.checksumStr[outVal[i]] + ", ";
					}
					break;
				case "BATTERY_BACKUP_STATUS":
					//PAC CMD
					tempVal = Convert.ToUInt16(cmd.Substring(4, 2), 16);
					// Counter modules list cfCh channels; otherwise AO modules list aoCh channels,
					// and other modules add nothing.
					if (io.module.cfCh > 0)
					{
						Protocol.toBinary(tempVal, 8, outVal);
						strVal = strVal + "\tDI Alarm Status ";

						for (int i = 0; i < io.module.cfCh; i++)
						{
							strVal = strVal + "CH" + i + " " + Var.checksumStr[outVal[i]] + ", ";
						}
					}
					else
					{
						if (io.module.aoCh > 0)
						{
							Protocol.toBinary(tempVal, 8, outVal);
							strVal = strVal + "\tDI Alarm Status ";

							for (int i = 0; i < io.module.aoCh; i++)
							{
								strVal = strVal + "CH" + i + " " + Var.checksumStr[outVal[i]] + ", ";
							}
						}
					}
					break;
				//-----------
				//FOR PAC VW END
				//-----------
				//-----------
				//FOR PAC PWM START
				//-----------
				case "CH0_PWM_FREQUENCY":
				case "CH1_PWM_FREQUENCY":
				case "CH2_PWM_FREQUENCY":
				case "CH3_PWM_FREQUENCY":
				case "CH4_PWM_FREQUENCY":
				case "CH5_PWM_FREQUENCY":
				case "CH6_PWM_FREQUENCY":
				case "CH7_PWM_FREQUENCY":
					strVal = strVal + "\t" + cmdTitle.Substring(0, 3) + "PWM Frequency = " + cmd.Substring(5, 6) + "Hz";
					break;
				case "CH0_PWM_DUTY":
				case "CH1_PWM_DUTY":
				case "CH2_PWM_DUTY":
				case "CH3_PWM_DUTY":
				case "CH4_PWM_DUTY":
				case "CH5_PWM_DUTY":
				case "CH6_PWM_DUTY":
				case "CH7_PWM_DUTY":
					strVal = strVal + "\t" + cmdTitle.Substring(0, 3) + "PWM Duty = " + cmd.Substring(5, 4) + "%";
					break;
				case "CH0_PWM_PULSECNT":
				case "CH1_PWM_PULSECNT":
				case "CH2_PWM_PULSECNT":
				case "CH3_PWM_PULSECNT":
				case "CH4_PWM_PULSECNT":
				case "CH5_PWM_PULSECNT":
				case "CH6_PWM_PULSECNT":
				case "CH7_PWM_PULSECNT":
					strVal = strVal + "\t" + cmdTitle.Substring(0, 3) + "PWM Pulse Count = &" + cmd.Substring(5, 4) + "h";
					break;
				case "CH0_PWM_PULSEMODE":
				case "CH1_PWM_PULSEMODE":
				case "CH2_PWM_PULSEMODE":
				case "CH3_PWM_PULSEMODE":
				case "CH4_PWM_PULSEMODE":
				case "CH5_PWM_PULSEMODE":
				case "CH6_PWM_PULSEMODE":
				case "CH7_PWM_PULSEMODE":
					if (cmd.Substring(5, 1) == "0")
						strVal = strVal + "\t" + cmdTitle.Substring(0, 3) + "PWM Pulse Mode = Burst";
					else
						strVal = strVal + "\t" + cmdTitle.Substring(0, 3) + "PWM Pulse Mode = Continuous";
					break;
				case "CH0_PWM_TRIGSTATE":
				case "CH1_PWM_TRIGSTATE":
				case "CH2_PWM_TRIGSTATE":
				case "CH3_PWM_TRIGSTATE":
				case "CH4_PWM_TRIGSTATE":
				case "CH5_PWM_TRIGSTATE":
				case "CH6_PWM_TRIGSTATE":
				case "CH7_PWM_TRIGSTATE":
					if (cmd.Substring(5, 1) == "0")
						strVal = strVal + "\t" + cmdTitle.Substring(0, 3) + "DI Trigger Disabled";
					else if (cmd.Substring(5, 1) == "1")
						strVal = strVal + "\t" + cmdTitle.Substring(0, 3) + "DI Trigger To Start PWM";
					else if (cmd.Substring(5, 1) == "2")
						strVal = strVal + "\t" + cmdTitle.Substring(0, 3) + "DI Trigger To Stop PWM";
					break;
				case "CH0_PWM_SYNCSTATE":
				case "CH1_PWM_SYNCSTATE":
				case "CH2_PWM_SYNCSTATE":
				case "CH3_PWM_SYNCSTATE":
				case "CH4_PWM_SYNCSTATE":
				case "CH5_PWM_SYNCSTATE":
				case "CH6_PWM_SYNCSTATE":
				case "CH7_PWM_SYNCSTATE":
					strVal = strVal + "\t" + cmdTitle.Substring(0, 3) + "PWM Synchornize = " + Var.checksumStr[(int)(Convert.ToInt16(cmd.Substring(5, 1)))];
					break;
				case "SAVE_PWM":
					break;
				//-----------
				//FOR PAC PWM END
				//-----------
				//------------
				//FOR I-87K Start
				//------------
				case "MODULE_SAMPLERATE":
					// Bit 0x10 of the byte at offset 3 selects 10Hz, otherwise 2Hz.
					tempVal = Convert.ToUInt16(cmd.Substring(3, 2), 16);
					if ((tempVal & 0x10) > 0)
						strVal += "\tSet AI Sample Rate = 10Hz";
					else
						strVal += "\tSet AI Sample Rate = 2Hz";
					break;
				case "HALF_BRIGDE":
					tempVal = Convert.ToUInt16(cmd.Substring(4, 2), 16);
					// Bit 0 sets CH0 and bit 1 sets CH1 to half-bridge: 0x02 gives CH0 full, CH1
					// half.
					switch (tempVal & 0x3)
					{
						case 0:
							strVal += "\tCH0: Full-Bridge Mode; CH1: Full-Bridge Mode";
							break;
						case 1:
							strVal += "\tCH0: Half-Bridge Mode; CH1: Full-Bridge Mode";
							break;
						case 2:
							strVal += "\tCH0: Full-Bridge Mode; CH1: Half-Bridge Mode";
							break;
						case 3:
							strVal += "\tCH0: Half-Bridge Mode; CH1: Half-Bridge Mode";
							break;
					}
					break;
				case "VW_FREQUENCY_INDEX":
					break;
				case "VW_TRIGGER_TIME":
					break;
				case "DI_CHALARM":
					//PAC CMD
					tempVal = Convert.ToUInt16(cmd.Substring(4, 2), 16);
					Protocol.toBinary(tempVal, 8, outVal);
					strVal = strVal + "\tDI Alarm Status ";
					// Only the first three channel values are listed.
					for (int i = 0; i < 3; i++)
					{
						strVal = strVal + "CH" + i + " " + Var.checksumStr[outVal[i]] + ", ";
					}
					break;
				case "DI_CHSHORTALARM":
					//PAC CMD
					tempVal = Convert.ToUInt16(cmd.Substring(4, 2), 16);
					Protocol.toBinary(tempVal, 8, outVal);
					strVal = strVal + "\tDI Short Alarm ";
					for (int i = 0; i < 3; i++)
					{
						strVal = strVal + "CH" + i + " " + Var.checksumStr[outVal[i]] + ", ";
					}
					break;

				case "ENABLE_DI_CONNECTION":
					// One hex digit indexes the eight connection modes. IDs other than the four
					// listed add nothing.
					tempVal = Convert.ToUInt16(cmd.Substring(5, 1), 16);
					string[] diConnectionMode = new string[]{
			"[0] NONE",
			"[1] 0001->0011->0111->1111",
			"[2] 0001->0010->0100->1000",
			"[3] 0011->0111->1111",
			"[4] 0011->0101->1001",
			"[5] 0010->0110->1110",
			"[6] 0010->0100->1000",
			"[7] 0001" };
					if (io.module.ID == "LC101")
					{
						strVal = strVal + "\t" + Var.checksumStr[outVal[tempVal]] + "DI Connection";
					}
					else if (io.module.ID == "LC104" || io.module.ID == "SC4104" || io.module.ID == "SC6104")
					{
						strVal = strVal + "\tDI Pair Connection Mode " + diConnectionMode[tempVal];
					}
					break;
				case "SET_POWERON_DELAY":
					// Four hex digits in milliseconds: "01F4" shows 500ms.
					tempVal = Convert.ToUInt16(cmd.Substring(5, 4), 16);
					strVal = strVal + "\tDelay " + tempVal.ToString() + "ms When Power On";
					break;
				//--------------
				//FOR I-87K END
				//--------------
			}
			return strVal;
		}


	}
}
