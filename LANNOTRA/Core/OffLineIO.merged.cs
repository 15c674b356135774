// OffLineIO: the members that only OffLineIO.2.cs, OffLineIO.cs held,
// merged here because those files repeat the rest of the class and stay out of the build.
using System;
using System.IO;
using System.Text;
using System.Runtime.InteropServices;
using System.Collections.Generic;

namespace LANNOTRA
{
    public static partial class OffLineIO
    {
		/// <summary>
		/// Slot-level results of Config and RemoteConfig. Config returns SLOTWRONGID,
		/// SLOTADDRESSERR, SLOTINITFAIL, SLOTLOSTIO or SLOTCMDFAIL from its early exits.
		/// RemoteConfig returns SLOTOK, or the command failure it recorded last: SLOTCMDFAIL or
		/// SLOTCMDFORMATERR.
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


		/// <summary>
		/// 0x80 and 0x81 lie outside the 0–10 slot codes above, so neither can be mistaken for one
		/// of them.
		/// </summary>
		public static readonly short AUTODISABLE = 0x80; 

		public static readonly short AUTOINITFAIL = 0X81;  

		/// <summary>
		/// Per-command status values stored in the cmdStatus array that Config and RemoteConfig
		/// fill, one entry per offline command. Each entry starts as CMDNOEXECUTE before its
		/// command is tried. It then becomes CMDOK, CMDFAILED (reply began with '?'), CMDNOTSUPPORT
		/// (reply head differs from the expected one) or CMDNORESPONSE (no reply).
		/// </summary>
		public static readonly short CMDOK = 0;

		public static readonly short CMDFAILED = 1;

		public static readonly short CMDNORESPONSE = 2;

		public static readonly short CMDNOEXECUTE = 3;

		public static readonly short CMDNOTSUPPORT = 4;

		public static readonly short CMDCHECKSUMERROR = 5;

		/// <summary>
		/// 0x100 is outside both the slot range and the per-command range. RemoteConfig returns it
		/// at once, before any configuration command is sent, when the protocol-selection command
		/// gets a nonzero result.
		/// </summary>
		public static readonly short PROTOCOLNOTSUPPORT = 0x100; //autoConfig不支援Protocol設定 


		/// <summary>
		/// One list object shared by Load87KList and Load97KList. Each call clears, refills and
		/// returns it, so a list obtained earlier changes when the other loader runs.
		/// </summary>
		public static List<string> supportID = new List<string>();

		/// <summary>
		/// Free-text lines written under [COMMENTS] by both SaveSlotConfig overloads.
		/// LoadRemoteComment reads such a block back out of a file.
		/// </summary>
		public static List<string> INIComment = new List<string>();

		private const string lib = "autoConfig.dll";



		[DllImport(lib, EntryPoint = "StartConfig")]
		private static extern short StartConfig(
		   byte[] iniFile,
		   int slot,
		   ref short slotCmdCnt,
		   short[] slotCmdStatus);



		/// <summary>
		/// Sends a module's offline command list (io.offlineCmdList, titles in io.offlineTitleList)
		/// one entry at a time as DCON commands and reports each result in cmdStatus. With an empty
		/// command list nothing is sent, cmdCnt and cmdStatus are left as given, and SLOTOK is
		/// returned.
		/// </summary>
		public static short RemoteConfig(CIO io, byte useProtocol, ref short cmdCnt, ref short[] cmdStatus)
		{

			short value = 0;
			string strVal = string.Empty;
			short chkVal = 0;
			short oldPort = io.usePort;

			short retVal;

			bool hasCmd = false;

			// Overall result: it stays SLOTOK unless a command fails, then holds the last failure
			// seen.
			short failed = SLOTOK;

			//--------------
			// 初始化IO結構
			//--------------
			io.slotLocate = -1;
			// These settings replace whatever the caller had on io: DCON, 500 ms timeout, one
			// retry, no delay. They are not restored when the method returns.
			io.useProtocol = 0;
			io.useTimeout = 500;
			io.retry = 1;
			io.delayTime = 0;
			io.isOffline = false;



			short respondMsg = 0;

			CmdDebug cmdDebug = new CmdDebug("GetModuleName");

			if (io.offlineCmdList.Count > 0)
			{
				// Modules whose ID begins with 87 skip the protocol step. For other modules that
				// report supported protocols, '$00P' plus wantSetProtocol is sent first. Any
				// nonzero result ends the run with PROTOCOLNOTSUPPORT before a single
				// configuration command goes out.
				if (io.module.ID.Substring(0,2) != "87")
				{
					//-------------------------------
					// 設定protocol;
					//-------------------------------
					if (io.supportedProtocol > 0)
					{
						cmdDebug = new CmdDebug("MODULE_PROTOCOL");
						cmdDebug.cmdType = CmdDebug.CT_SET;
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
				// A watchdog reset goes out before the command loop; its result is not checked.
				cmdDebug.cmdType = CmdDebug.CT_SET;
				DIOProtocol.ResetWDT(io, ref cmdDebug);



					// cmdCnt and a fresh cmdStatus array sized to the whole list go back through
					// the ref parameters. The array keeps that length even when fewer commands are
					// sent.
					cmdCnt = (short)io.offlineCmdList.Count;

					cmdStatus = new short[cmdCnt];

					// For IDs containing 7080 or 87082 whose first offline command has 51 in the
					// pair after the address (characters 4–5), only the first four commands are
					// sent. sendCnt is taken after this step, so later changes to cmdCnt do not
					// shorten the loop.
					if (io.module.ID.IndexOf("7080") >=0 || io.module.ID.IndexOf("87082")>=0)
					
					{
						if (io.offlineCmdList[0].Substring(4, 2) == "51")
							cmdCnt = 4;
					}
					short sendCnt = cmdCnt;
					// i is also advanced inside the loop when a read or protect entry lets the
					// following entries be skipped, so not every index is sent.
					for (int i = 0; i < sendCnt; i++)
					{
						strVal=string.Empty;
						string sendResp = string.Empty;
						string sendIO = string.Empty;
						string sendCmd=io.offlineCmdList[i];


						
						// An offline entry is: ASCII hex of the leading DCON character, the body,
						// ASCII hex of the expected reply character, and one letter. For
						// '250240060021F', sendResp is char 0x21 = '!' and sendIO is 'F'. sendStr
						// is char 0x25 = '%' + '00' + '02400600' = '%0002400600', so it is
						// addressed to 00.
						sendResp = Convert.ToChar(Convert.ToInt16(sendCmd.Substring(sendCmd.Length - 3, 2), 16)).ToString();
						sendIO =sendCmd.Substring(sendCmd.Length - 1, 1);
						string sendStr = Convert.ToChar(Convert.ToInt16(sendCmd.Substring(0, 2), 16)).ToString() + "00" + sendCmd.Substring(2, sendCmd.Length - 5);
						string offlineTitle = io.offlineTitleList[i];
						cmdDebug = new CmdDebug(offlineTitle);

						try
						{
							// Each entry is marked CMDNOEXECUTE before it is tried. An entry
							// skipped by the version checks, one that throws, or a P entry that
							// got no reply keeps that status.
							cmdStatus[i] = CMDNOEXECUTE;

							// The first command is the module configuration. On firmware older
							// than io.parityVer its data-format bits are cleared and a warning is
							// raised through EventCenter, but the command is still sent.
							if (i == 0)
							{
								if (io.module.hVersion >= io.parityVer)
								{
									io.hasParity = true;
								}
								else
								{
									io.hasParity = false;
									// Characters 7–8 of sendStr are the byte that
									// GetOfflineIOFromFile reads as baud index (low six bits) plus
									// framing (top two bits). Masking with 0xF keeps only the low
									// four bits. 'C6' becomes 06, whose top bits select N,8,1.
									short rec = (short)(Convert.ToInt16(sendStr.Substring(7, 2), 16) & 0xF);
									sendStr = sendStr.Substring(0, 7) + rec.ToString("X2") + sendStr.Substring(9);
									EventCenter.OnIOConfigEvent(io,
										(int)ErrorGrade.DialogWarn,
										"Firmware Support Note !",
										"Set [Data Format] must be above version " + io.parityVer.ToString("X") + ",  This settings is ignored"
									);
								}
								cmdDebug.cmdType = (short)Var.CmdType.SET;  //5010 allow all module configured with ACK/NAK response 2011.05.30
							}
							else
							{
								// After the first entry, entries ending in P are sent with cmdType
								// -1 and all others as SET.
								if (sendIO == "P")
									cmdDebug.cmdType = -1;
								else
									cmdDebug.cmdType = (short)Var.CmdType.SET;
							}

							cmdDebug.cmd = sendStr;

							//check delay time
							hasCmd = false;
							// Three settings depend on a minimum firmware version held on io or
							// io.module. A negative minimum only clears the feature flag, and the
							// command is still sent. A module version below a nonnegative minimum
							// clears the flag, raises a warning and sets hasCmd, so the command is
							// skipped. hasCmd is reset for every entry just above.
							if (offlineTitle == "RESPONSE_DELAY_TIME")
							{
								if (io.delayVer >= 0)
								{
									if (io.module.hVersion < io.delayVer)
									{
										io.hasDelayTime = false;
										hasCmd = true;
										EventCenter.OnIOConfigEvent(io,
											(int)ErrorGrade.DialogWarn,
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

							if (offlineTitle == "FILTER_WIDTH")
							{
								if (io.module.diFilterVer >= 0)
								{
									if (io.module.hVersion < io.module.diFilterVer)
									{
										io.module.hasDIFilter = false;
										hasCmd = true;
										EventCenter.OnIOConfigEvent(io,
											(int)ErrorGrade.DialogWarn,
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

							// Same rule using io.aiSampleRateVer and io.hasAISampleRate.
							if (offlineTitle == "MODULE_SAMPLERATE")
							{
								if (io.aiSampleRateVer >= 0)
								{
									if (io.module.hVersion < io.aiSampleRateVer)
									{
										io.hasAISampleRate = false;
										hasCmd = true;
										EventCenter.OnIOConfigEvent(io,
											(int)ErrorGrade.DialogWarn,
											"Firmware Support Note !",
											"Set [AI Sample Rate]  must be above version " + io.aiSampleRateVer.ToString("X") + ", This settings is ignored"
											);
									}
									else
									{
										io.hasAISampleRate = true;
									}
								}
								else
								{
									io.hasAISampleRate = false;
								}
							}

							// A zero result from doDCONCmd leads to checking the reply text in
							// strVal; any other result is handled as no response.
							if (!hasCmd)
							{
								retVal = io.doDCONCmd(cmdDebug, ref chkVal, sendStr, ref strVal, ref value);
								if (retVal == 0)
								{
									// A reply starting with '?' gives CMDFAILED, and one starting
									// with anything but the expected head gives CMDNOTSUPPORT. An
									// empty strVal makes Substring throw, which the catch below
									// logs.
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
										// After a good reply to an entry ending in R, the reply
										// minus its first three characters is compared with the
										// body of the next entry (no two-digit head, no
										// three-character tail). On a match, the next four entries
										// are marked CMDNOEXECUTE and skipped, so four entries
										// must follow. Otherwise only the next entry is marked
										// CMDOK and skipped, and the loop resumes two places past
										// the R entry.
										cmdStatus[i] = CMDOK;
										if (sendIO == "R")
										{
											string cmdBody = string.Empty;
											string tcmd = io.offlineCmdList[i + 1];
											cmdBody = tcmd.Substring(2, tcmd.Length - 5);

											if (strVal.Substring(3) == cmdBody)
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
											// After an answered P entry the next two entries are
											// marked CMDNOEXECUTE and skipped.
											cmdStatus[i + 1] = CMDNOEXECUTE;
											cmdStatus[i + 2] = CMDNOEXECUTE;
											i = i + 2;
										}
									}
								} //retval
								else
								{
									// With no reply, a P entry keeps CMDNOEXECUTE and leaves
									// failed unchanged. Any other entry records SLOTCMDFAIL and
									// CMDNORESPONSE.
									if (sendIO != "P")
									{
										failed = SLOTCMDFAIL;
										cmdStatus[i] = CMDNORESPONSE;

									}
								}
							}
							else
							{
								// A firmware-skipped entry lowers the returned cmdCnt by one.
								// sendCnt, fixed before the loop, still decides how far the loop
								// runs.
								cmdCnt = (short)(cmdCnt - 1);
								cmdStatus[i] = CMDNOEXECUTE;
							}
						}
						catch (Exception ex)
						{
							// An exception stops only the current entry. It is written to the
							// console, the status stays as last set, and the loop goes on with the
							// next index.
							Console.WriteLine("SendCmd Exception " + ex.Message);
						}
					}//for

				}
			return failed;
 		}


		/// <summary>
		/// Rebuilds a sendable DCON command from an offline entry, putting io.netAddress in as two
		/// hex digits where RemoteConfig and Config use 00. For '250240060021F' with netAddress 1
		/// the result is '%01' + '02400600' = '%0102400600'. The three-character tail (reply head
		/// and letter) is dropped.
		/// </summary>
		public static string ToDCON(string configCmd, CIO io)
		{

			string dconCmd = string.Empty;

			dconCmd = Convert.ToChar(Convert.ToInt16(configCmd.Substring(0, 2), 16)).ToString() + io.netAddress.ToString("X2") + configCmd.Substring(2, configCmd.Length - 5);

			return dconCmd;

		}



		/// <summary>
		/// Two hex digits of the first character's ASCII code: '%' gives 25 and '!' gives 21; later
		/// characters are ignored. A non-ASCII character encodes as '?' (3F), and an empty string
		/// makes cmdByte[0] throw.
		/// </summary>
		public static string ToByteStr(string ascii)
		{
			byte[] cmdByte = System.Text.Encoding.ASCII.GetBytes(ascii);
			return cmdByte[0].ToString("X2");
		}


		/// <summary>
		/// ASCII bytes of s, one per character, converted from the UTF-16 bytes of Str2Arr: 'AB'
		/// gives { 41h, 42h }.
		/// </summary>
		public static byte[] Str2AscArr(string s)
		{
			return Encoding.Convert(Encoding.Unicode, Encoding.ASCII, Str2Arr(s));
		}


		/// <summary>
		/// Set by GetOfflineIOFromFile when it is called with io.isRemote already true. They record
		/// the folder and file loaded, and useDefaultINI is cleared at the same time.
		/// </summary>
		public static string oldPath = string.Empty;

		public static string oldFile = string.Empty;

		public static bool useDefaultINI = true;



        /// <summary>
        /// Applies the [Slot&lt;slot&gt;] section of an INI file to the module in that slot. Every
        /// 'ID=' entry in the whole file must equal id (else SLOTWRONGID), and the section header
        /// must exist (else SLOTADDRESSERR); both are checked before the port is opened. The port
        /// is then opened, the module name checked, and each command rebuilt and sent at address
        /// 00, with its status in cmdStatus. Each return after io.Open calls io.Close first.
        /// </summary>
        public static short Config(short port, string id, string path, string file, byte slot, ref short cmdCnt, ref short[] cmdStatus)
        {
            short err = 0;
            // returnErr is also passed by ref to every doDCONCmd call, so the value finally
            // returned is whatever the last command or failure left in it.
            short returnErr = 0;

            string szcmd = string.Empty;
            short received = 0;

            string name = string.Empty;

            Log log = new Log(path, file);
            List<string> strList = log.ReadAll(-1, ',');
            List<string> sectionList = new List<string>();

            ClientPort io = ClientPool.GetClientPort(port);

            bool accept = false;

            // Entries are the trimmed, non-empty comma-separated pieces of each line, and the
            // header must match '[Slot<n>]' exactly. Once it is seen, accept stays true, so
            // sectionList holds the header and every entry after it to the end of the file, later
            // sections included.
            foreach (string st in strList)
            {
                if (st == "[Slot" + slot.ToString() + "]")
                {
                    accept = true;
                }

                // This is a containment test, not equality. Any entry holding 'ID=' is split at
                // '=' and its second piece compared with id. That includes the ID line
                // IOConfigComment writes inside the comment block.
                if (st.IndexOf("ID=") >= 0)
                {
                    string[] strSplit = st.Split('=');
                    if (strSplit[1] != id)      //strSplitID不相同
                    {
                        return SLOTWRONGID;
                    }
                }
                if (accept)
                {
                    sectionList.Add(st);    //抓出iniFile中的[SlotX]區段
                }
            }
            if (!accept)
            {
                return SLOTADDRESSERR;
            }

            // localIO copies the client port and is set for direct DCON at address 0, and all
            // commands go through it. io itself is only opened and closed around them.
            CIO localIO = new CIO(io);
            localIO.slotLocate = slot;      //決定為哪一個Slot，用於指令buffer對應
            localIO.netAddress = 0;
            localIO.useParity = 0;
            localIO.useStopBit = 1;
            localIO.useDataBit = 8;                //data bit = 8
            localIO.useInterface = 0;              //goDirectCom
            localIO.useProtocol = 0;               //dcon
            localIO.useBaudrate = 10;
            localIO.useTimeout = 500;
            localIO.retry = 1;
            localIO.doModel = true;                 //PC模式
            localIO.delayTime = 0;

            // The port is opened with (115200, 8, 0, 1) whatever localIO.useBaudrate holds.
            io.Open(115200, 8, 0, 1);

            // When Platform.IsSlot(slot) is false the result is SLOTLOSTIO. Otherwise the slot is
            // selected and '$00M' sent, and a nonzero result gives SLOTINITFAIL.
            if (Platform.IsSlot(slot))
            {
                Platform.SDKChangeSlot(slot);
                CmdDebug currentCmd = new CmdDebug("GetModuleName");
                err = localIO.doDCONCmd(currentCmd, ref received, "$00M", ref szcmd, ref returnErr);
                if (err != 0)
                {
                    io.Close();
                    return SLOTINITFAIL;
                }
                // The reply minus its first three characters must equal id, else SLOTWRONGID.
                if (szcmd.Substring(3) == id)
                {
                    // From here on id holds the renamed value. The ID line of the slot section is
                    // compared with the value passed in, as in the file-wide ID test above.
                    string fileID = id;
                    if (id == "87017RM")
                    {
                        id = "87017RMS";
                    }

                    if (sectionList.Count > 3)  //大於3才需判斷，有指令才需做
                    {
                        // The layout is the one SaveSlotConfig writes: [0] the header, [1]
                        // 'ID=...', [2] 'TOTAL=' in hex, then 'Cnn=...' commands. If [1] does not
                        // name fileID, nothing is sent and returnErr is returned as the name query
                        // left it.
                        string strSplit = sectionList[1];
                        string[] strSplit2 = strSplit.Split('=');
                        if (strSplit2.Length == 2 && strSplit2[1] == fileID)
                        {
                            strSplit = sectionList[2];
                            string[] strSplit3 = strSplit.Split('=');

                            // TOTAL is parsed as hex, matching the {0:X} it is written with.
                            // 'TOTAL=12' gives 18 commands, taken from sectionList[3] to [20].
                            cmdCnt = Convert.ToInt16(strSplit3[1], 16);
                            cmdStatus = new short[cmdCnt];
                            int index = 0;

                            // i walks section entries and index - 3 is the command number. The
                            // bound cmdCnt + 3 is re-read on each pass, so the cmdCnt = 4 rule
                            // below cuts the loop to four commands.
                            for (int i = 3; i < cmdCnt + 3; i++)
                            {
                                index = i;
                                szcmd = string.Empty;
                                string[] cmdSplit = sectionList[index].Split('=');
                                string respondHead = string.Empty;
                                string dcmd = string.Empty;
                                string readOrWrite = cmdSplit[1];

                                if (index == 3)
                                {

                                    if ((id.Substring(0, 4) == "7080" || id == "87082") && readOrWrite.Substring(4, 2) == "51")
                                        cmdCnt = 4;
                                }
                                // Same decoding as RemoteConfig: the two characters before the
                                // last become the expected reply head, and the last character the
                                // entry letter. The first two become the DCON head, with '00' put
                                // in as address. 'C00=250240060021F' gives '!', 'F' and
                                // '%0002400600'.
                                respondHead = Convert.ToChar(Convert.ToInt16(readOrWrite.Substring(readOrWrite.Length - 3, 2), 16)).ToString();
                                readOrWrite = readOrWrite.Substring(readOrWrite.Length - 1, 1);
                                string dcmdHead = Convert.ToChar(Convert.ToInt16(cmdSplit[1].Substring(0, 2), 16)).ToString();

                                dcmd = dcmdHead + "00" + cmdSplit[1].Substring(2, cmdSplit[1].Length - 5);      //組合成DCON字串
                                currentCmd = new CmdDebug("Slot_" + slot.ToString() + "_Cmd_" + (index - 3).ToString() + "_" + dcmd);    //檢視用，自動設定時不顯示
                                try
                                {

                                    cmdStatus[index - 3] = CMDNOEXECUTE;   //未下命令   , cmdStatus[0]
                                    // The first command goes out with cmdType 1, P entries with
                                    // -1, the rest with CT_SET.
                                    if (index == 3)
                                    {
                                        currentCmd.cmdType = 1;
                                    }
                                    else if (readOrWrite == "P")
                                    {
                                        currentCmd.cmdType = -1;
                                    }
                                    else
                                    {
                                        currentCmd.cmdType = CmdDebug.CT_SET;
                                    }
                                    err = localIO.doDCONCmd(currentCmd, ref received, dcmd, ref szcmd, ref returnErr);
                                    if (err == 0)       //Host有收到回應
                                    {
                                        // Statuses follow RemoteConfig, but the failure code goes
                                        // into returnErr.
                                        if (szcmd.Substring(0, 1) == "?")
                                        {
                                            returnErr = SLOTCMDFAIL;
                                            cmdStatus[index - 3] = CMDFAILED;         //cmdStatus[0]
                                        }
                                        else if (szcmd.Substring(0, 1) != respondHead)
                                        {
                                            returnErr = SLOTCMDFORMATERR;
                                            cmdStatus[index - 3] = CMDNOTSUPPORT;    //cmdStatus[0] 不支持
                                        }
                                        else
                                        {
                                            cmdStatus[index - 3] = CMDOK;           //cmdStatus[0]
                                            // For an answered R entry, the next entry's value
                                            // (after '=', without head and tail) is compared with
                                            // the reply minus three characters. Unlike
                                            // RemoteConfig, skipped entries are marked CMDOK: four
                                            // on a match, one otherwise. sectionList[i + 1] must
                                            // exist.
                                            if (readOrWrite == "R")
                                            {
                                                string[] strSplit4 = sectionList[i + 1].Split('=');

                                                //判斷主機有收到相同資訊，無需寫入
                                                if (szcmd.Substring(3) == strSplit4[1].Substring(2, strSplit4[1].Length - 5))
                                                {
                                                    cmdStatus[index - 3 + 1] = CMDOK;     //不需寫入          cmdStatus[0~4]
                                                    cmdStatus[index - 3 + 2] = CMDOK;
                                                    cmdStatus[index - 3 + 3] = CMDOK;
                                                    cmdStatus[index - 3 + 4] = CMDOK;
                                                    i += 4;                             //跳過寫入指令
                                                }
                                                else
                                                {
                                                    cmdStatus[index - 3 + 1] = CMDOK;     //需要寫入
                                                    i++;                                //跳到下一個為P
                                                }
                                            }
                                            else if (readOrWrite == "P")
                                            {
                                                // An answered P entry marks the next two entries
                                                // CMDOK and skips them.
                                                cmdStatus[index - 3 + 1] = CMDOK;       //後兩個Protect Cmd不需執行
                                                cmdStatus[index - 3 + 2] = CMDOK;
                                                i += 2;                                    //跳過
                                            }
                                        }
                                    }
                                    else                    //Host沒有收到回應，是為Protect指令，無需檢核
                                    {
                                        // Without a reply every entry is marked CMDNORESPONSE;
                                        // only non-P entries also set returnErr to SLOTCMDFAIL.
                                        if (readOrWrite != "P")
                                        {
                                            returnErr = SLOTCMDFAIL;
                                            cmdStatus[index - 3] = CMDNORESPONSE;  //cmdStatus[0]      有下命令，無回應
                                        }
                                        else
                                        {
                                            cmdStatus[index - 3] = CMDNORESPONSE;   //cmdStatus[3] 存取保護指令無需檢核

                                        }
                                    }
                                }
                                catch (Exception e)
                                {
                                    // Unlike RemoteConfig, an exception while sending ends the
                                    // whole run: the port is closed and SLOTCMDFAIL returned.
                                    io.Close();
                                    return SLOTCMDFAIL;
                                }
                            }
                        }
                    }
                }
                else
                {
                    io.Close();
                    return SLOTWRONGID;
                }

            }
            else
            {
                io.Close();
                return SLOTLOSTIO;
            }
            io.Close();
            return returnErr;

        }


        /// <summary>
        /// Inverse of the decoding in RemoteConfig and Config. The DCON command loses its first
        /// three characters (head and two-digit address), and the head and the reply head are
        /// written as hex. errGrade picks the final letter: 0 F, 1 W, 2 R, 3 P.
        /// ToOffLine('%0102400600', '!', 0) gives '25' + '02400600' + '21' + 'F' = '250240060021F'.
        /// Any other errGrade returns an empty string.
        /// </summary>
        public static string ToOffLine(string dconCmd, string responseHead, int errGrade)
        {
            string returnCmd = string.Empty;

            switch (errGrade)
            {
                case 0:
                    returnCmd = ToByteStr(dconCmd.Substring(0, 1)) + dconCmd.Substring(3) + ToByteStr(responseHead) + "F";
                    break;
                case 1:
                    returnCmd = ToByteStr(dconCmd.Substring(0, 1)) + dconCmd.Substring(3) + ToByteStr(responseHead) + "W";
                    break;
                case 2:
                    returnCmd = ToByteStr(dconCmd.Substring(0, 1)) + dconCmd.Substring(3) + ToByteStr(responseHead) + "R";
                    break;
                case 3:
                    returnCmd = ToByteStr(dconCmd.Substring(0, 1)) + dconCmd.Substring(3) + ToByteStr(responseHead) + "P";
                    break;
                default:
                    break;
            }
            return returnCmd;
        }


        /// <summary>
        /// UTF-16 little-endian bytes of s, two per character and no byte-order mark: 'AB' gives {
        /// 41h, 00h, 42h, 00h }.
        /// </summary>
        public static byte[] Str2Arr(string s)
        {
            UnicodeEncoding convert = new UnicodeEncoding();
            return convert.GetBytes(s);
        }


        private static string AscArr2Str(byte[] b)
        {
            return Encoding.Unicode.GetString(Encoding.Convert(Encoding.ASCII, Encoding.Unicode, b), 0, b.Length);
        }


        /// <summary>
        /// Reads a buffer back as UTF-16 little-endian, the inverse of Str2Arr.
        /// </summary>
        public static string Arr2Str(byte[] buffer)
        {
            UnicodeEncoding convert = new UnicodeEncoding();
            return convert.GetString(buffer, 0, buffer.Length);
        }

        /// <summary>
        /// Loads a remote module's offline configuration file into io and returns io, or raises an
        /// event through EventCenter and returns null. Firmware, rename, ID and supported protocol
        /// come from [SYSTEM] and [R0 Configurations], and the module INI and a default command
        /// list are loaded by ID. The command list is then replaced by the file's 'Cnn=' entries.
        /// The first of them sets address, type, framing, baud index and checksum on io.
        /// </summary>
        public static CIO GetOfflineIOFromFile(CIO io, string path, string file, ref string iniConfigID)
        {
            // The remembered path and file change only when io.isRemote was already true on entry.
            // isRemote itself is set further down for every call that gets that far.
            if (io.isRemote == true)
            {
                useDefaultINI = false;
                oldFile = file;
                oldPath = path;
            }

            string name = string.Empty;
            List<string> strList = new List<string>();

            Log log = new Log(path, file);

            strList = log.ReadAll(-1, ',');


            string firmware = TextUtil.GetINI(strList, "[SYSTEM]", "FIRMWARE", "");  //有時候是16碼，有時候是32碼
            io.module.configFirmware = firmware;

            // Firmware is stored on io.module before this test, so it is set even when the method
            // then returns null for an empty file.
            if (strList.Count == 0)
            {
                EventCenter.Raise("GetOfflineIOFromFile", "No Data in " + path + file);
                return null;
            }
            string reName = TextUtil.GetINI(strList, "[SYSTEM]", "RENAME", "");
            io.module.reName = reName;

            if (strList.Count == 0)
            {
                EventCenter.Raise("GetOfflineIOFromFile", "No Data in " + path + file);
                return null;
            }

            iniConfigID = TextUtil.GetINI(strList, "[R0 Configurations]", "ID", "");
            string supportedProtocolSTR = TextUtil.GetINI(strList, "[R0 Configurations]", "SupportedProtocol", "");

            // Convert.ToInt16 throws on text that is not a decimal number, an empty string
            // included, and nothing here catches it.
            io.supportedProtocol = Convert.ToInt16(supportedProtocolSTR);
            io.module.ID = iniConfigID;
            io.isRemote = true;
            Document.LoadModuleINI(io.module.ID, ref io);
            ParamenterSupport.CheckVersionSupport(ref io);

            bool offsetExist = false;
            // The default command loader is chosen by ID prefix, tested in this order: 70 or GPS;
            // then t, XV, Z, 60, DDC, M or 20; then 87 or 97; anything else goes to the sensor
            // loader.
            if (io.module.ID.Substring(0, 2) == "70" || io.module.ID.Substring(0, 3) == "GPS") 
            {
                OfflineCmdList.Load_7K_OfflineCmd(ref io, offsetExist);
            }
            else if (io.module.ID.Substring(0, 1) == "t" || io.module.ID.Substring(0, 2) == "XV" || io.module.ID.Substring(0, 1) == "Z" || io.module.ID.Substring(0, 2) == "60" || io.module.ID.Substring(0, 3) == "DDC" || io.module.ID.Substring(0, 1) == "M" || io.module.ID.Substring(0, 2) == "20")
            {
                OfflineCmdList.Load_tM_75_8K_ZT_6K_2K_OfflineCmd(ref io, offsetExist);
            }
            else if (io.module.ID.Substring(0, 2) == "87" || io.module.ID.Substring(0, 2) == "97")
            {
                OfflineCmdList.LoadOfflineCmd(ref io, offsetExist);
            }
            else
            {
                OfflineCmdList.Load_Sensor_OfflineCmd(ref io, offsetExist);
            }


            // tempTitleList gets its own copy of the titles the loader produced. The parse below
            // replaces the commands but leaves offlineTitleList as loaded.
            io.tempTitleList.Clear();
            foreach (string tmptitle in io.offlineTitleList)
            {
                io.tempTitleList.Add(tmptitle);
            }

            io.module.moduleType = -1;
            // The loader's commands serve as a support test. An empty list means the ID has no
            // offline commands and null is returned. A non-empty list is cleared just below and
            // refilled from the file.
            if (io.offlineCmdList.Count == 0)
            {
                EventCenter.Raise("GetOfflineIOFromFile", "Not Support for module " + iniConfigID);
                return null;
            }

            bool legalModule = false;
            bool accept = false;
            bool readID = false;
            bool readTotal = false;

            short cmdTotal = 0;

            io.offlineCmdList.Clear();
            io.tempDescList .Clear();
            io.cmdDescList.Clear();

            // A small state machine over the entries. '[R0_n]' sets wantSetProtocol from the
            // character after the underscore ('[R0_1]' gives 1) and arms readID. The next 'ID='
            // entry sets the ID and arms readTotal, and the entry after it is read as TOTAL in
            // hex; from then on every entry is a command. Because accept is tested before
            // readTotal within a pass, the TOTAL entry itself is not added.
            foreach (string st in strList)
            {
                // accept never turns off, so this section must be the last one in the file and
                // each entry after TOTAL must contain '='. The text after '=' goes into
                // tempCmdList and offlineCmdList, with empty descriptions added alongside.
                if (accept == true)
                {
                    string[] strSplit = st.Split('=');
                    io.tempCmdList.Add(strSplit[1]);

                    //新增
                    io.offlineCmdList.Add(strSplit[1]);
                    io.cmdDescList.Add("");
                    io.tempDescList.Add("");
                    cmdTotal++;
                }
                if (readTotal == true)
                {
                    string[] strSplit = st.Split('=');
                    cmdTotal = Convert.ToInt16(strSplit[1], 16);
                    readTotal = false;
                    accept = true;
                }


                if (st.IndexOf("MODULE_CONFIG") >= 0)
                {
                    legalModule = true;
                }


                if (st.IndexOf("[R0_") >= 0)      //取出R0 port格式
                {
                    io.wantSetProtocol = Convert.ToInt16(st.Substring(4, 1));
                    io.useProtocol = 0;               //dcon
                    legalModule = false;
                    readID = true;
                }

                if (readID == true)
                {
                    string[] strSplit2 = st.Split('=');
                    if (strSplit2.Length == 2 && strSplit2[0] == "ID")
                    {
                        io.module.ID = strSplit2[1];
                        iniConfigID = strSplit2[1];
                        readTotal = true;
                        readID = false;
                    }
                }
            }

            // No TOTAL entry after an '[R0_' section ID means no commands were read, so null is
            // returned.
            if (accept == false)        //防呆 , 要檢查ID是否正確
            {
                EventCenter.Raise("GetOfflineIOFromFile", "Not The Same ID With Config File " + iniConfigID);
                return null;
            }


            // Fields of the first command in offline form '25NNTTGGFF21F'. For '250140C64021F':
            // netAddress = 01h = 1 and TT = 40h. GG = C6h, so gg = C6h >> 6 = 3 (parity 1, 8 data
            // bits, 1 stop bit) and baud index = C6h & 63 = 6. FF = 40h gives useChecksum = (40h
            // >> 6) & 1 = 1.
            string slotCmd = io.tempCmdList[0];
            io.slotLocate = 0;
            io.netAddress = Convert.ToInt16(slotCmd.Substring(2, 2), 16);
            io.TT = Convert.ToInt16(slotCmd.Substring(4, 2), 16);
            short GG = Convert.ToInt16(slotCmd.Substring(6, 2), 16);
            short gg = (short)((GG >> 6) & 0xff);

            switch (gg)
            {
                case 0: io.useParity = 0; io.useDataBit = 8; io.useStopBit = 1; break;    //N,8,1
                case 1: io.useParity = 0; io.useDataBit = 8; io.useStopBit = 2; break;    //N,8,2
                case 2: io.useParity = 2; io.useDataBit = 8; io.useStopBit = 1; break;    //E,8,1
                case 3: io.useParity = 1; io.useDataBit = 8; io.useStopBit = 1; break;    //O,8,1
            }

            io.useBaudrate = (short)(GG & 63);
            io.FF = Convert.ToInt16(slotCmd.Substring(8, 2), 16);
            io.useChecksum = (short)((io.FF >> 6) & 1);
            // Framing and baud come from the file, but interface, protocol, timeout (300 ms),
            // retry and delay are reset here. RemoteConfig later applies its own 500 ms timeout.
            io.useInterface = 0;              //directCom
            io.useProtocol = 0;               //dcon
            io.useTimeout = 300;
            io.retry = 1;
            io.delayTime = 0;

            //================================背後已經將 offlineCmdList 填入指令
            return io;

        }



        public static void RemoveOfflineIO(int slot)
        {
        }


        //在離線組態動態切換單端及差動
        public static bool ChangeSingle_DifferentConfigCmd(CIO io, bool singleEnded)
        {
            // Resizes the offline command list when a module switches between single-ended and
            // differential inputs. IDs containing 17Z get 20 or 10 AI channels and expect 22 or 12
            // commands; ID 87017D gets 16 or 8 and expects 18 or 10. When the count already
            // matches, the list is kept and true is returned. Otherwise the lists are replaced and
            // reloaded and false is returned. Other IDs return false with nothing changed.
            int slot = io.slotLocate;
            bool useImfNewOfflineCmd = false;

            if (io.module.ID.IndexOf("17Z") >= 0)          //I-17Z 動態切換單端及差動
            {
                if (singleEnded)
                {
                    io.module.aiCh = 20;
                }
                else
                {
                    io.module.aiCh = 10;
                }
                if ((io.module.aiCh == 10 && io.offlineCmdList.Count == 12) || (io.module.aiCh == 20 && io.offlineCmdList.Count == 22))
                {
                    useImfNewOfflineCmd = true;          //不必重新設定指令
                }
                else        //重新設定指令數量
                {
                    // New list objects replace the old ones, so any other reference to the former
                    // lists keeps the old commands. For 17Z, LoadOfflineCmd serves 87 and 97 IDs
                    // and Load_7K_OfflineCmd the rest.
                    io.offlineCmdList = new List<string>();
                    io.offlineTitleList = new List<string>();

                    if (io.module.ID.Substring(0, 2) == "87" || io.module.ID.Substring(0, 2) == "97")
                    {
                        OfflineCmdList.LoadOfflineCmd(ref io, false);
                    }
                    else
                    {
                        OfflineCmdList.Load_7K_OfflineCmd(ref io, false);
                    }
                }
            }

            if (io.module.ID == "87017D")                    //I-87017D動態切換單端及差動
            {
                if (singleEnded)
                {
                    io.module.aiCh = 16;
                }
                else
                {
                    io.module.aiCh = 8;
                }
                if ((io.module.aiCh == 8 && io.offlineCmdList.Count == 10) || (io.module.aiCh == 16 && io.offlineCmdList.Count == 18))
                {
                    useImfNewOfflineCmd = true;          //不必重新設定指令
                }
                else        //重新設定指令數量
                {
                    io.offlineCmdList = new List<string>();
                    io.offlineTitleList = new List<string>();
                    OfflineCmdList.LoadOfflineCmd(ref io, false);
                }
            }
            return useImfNewOfflineCmd;
        } 


        /// <summary>
        /// Writes io's offline configuration in the layout that Config and GetOfflineIOFromFile
        /// read. The file holds [SYSTEM] with the unit line, [COMMENTS] with INIComment and
        /// IOConfigComment lines, then the command section with ID, TOTAL in hex and Cnn entries. A
        /// remote module goes to remoteConfigPath as 'R0_&lt;ID&gt;.INI', a slot module to
        /// autoConfigPath as 'S&lt;slot&gt;_&lt;ID&gt;.INI', and anything else to searchResultPath.
        /// An empty command list returns false without touching any file.
        /// </summary>
        public static bool SaveSlotConfig(CIO io)
        {
            bool returnValue = false;

            if (io.offlineCmdList.Count == 0)
            {
                returnValue = false;
            }
            else
            {
                try
                {
                    Log log;
                    if (io.isRemote == true)
                    {
                        log = new Log(Document.remoteConfigPath, "R0_" + io.module.ID + ".INI");
                    }
                    else if (io.slotLocate >= 0)
                    {
                        log = new Log(Document.autoConfigPath, "S" + io.slotLocate.ToString() + "_" + io.module.ID + ".INI");
                    }
                    else
                    {
                        log = new Log(Document.searchResultPath, Utility.ToIOParameter(io) + ".INI");
                    }

                    // OpenOverwrite empties the file before the rest is built. An exception after
                    // it leaves a file holding only '[SYSTEM]' and makes the method return false.
                    log.OpenOverwrite("[SYSTEM]");

                    List<string> strList = new List<string>();
                    if (io.isRemote == true)
                    {
                        strList.Add("UNIT=REMOTE " + io.module.ID);
                        strList.Add("FIRMWARE=" + io.module.Firmware);
                        strList.Add("PROTOCOL=" + io.supportedProtocol.ToString());
                    }
                    else
                    {
                        // For a non-remote module the unit line depends on Utility.OSPlatform 1–4;
                        // any other value writes no UNIT line.
                        switch (Utility.OSPlatform)
                        {
                            case 1:
                                strList.Add("UNIT=WINPAC");
                                break;
                            case 2:
                                strList.Add("UNIT=XPAC-CE6");
                                break;
                            case 3:
                                strList.Add("UNIT=XPAC-WES");
                                break;
                            case 4:
                                strList.Add("UNIT=VP-6000");
                                break;
                        }
                    }
                    strList.Add("[COMMENTS]");
                    foreach (string tmpStr in INIComment)
                    {
                        strList.Add(tmpStr);
                    }

                    // IOConfigComment adds a '[Slot<n> Configurations]' or '[R0 Configurations]'
                    // block inside the comments, with its own 'ID=' line, which Config's file-wide
                    // ID test also sees.
                    List<string> commentList = IOConfigComment(io.slotLocate, io);
                    foreach (string tmpStr in commentList)
                    {
                        strList.Add(tmpStr);
                    }

                    // The '\n' entry plus the line end from AppendAllLines gives blank lines.
                    // ReadAll trims them to nothing and drops them on reading.
                    strList.Add("\n");

                    // Remote modules get '[R0_<wantSetProtocol>]', which GetOfflineIOFromFile
                    // parses. Slot modules get '[Slot<n>]', which Config matches exactly.
                    if (io.isRemote == true)
                    {
                        strList.Add("[R0_" + io.wantSetProtocol.ToString() + "]");
                    }
                    else
                    {
                        strList.Add("[Slot" + io.slotLocate.ToString() + "]");
                    }
                    
                    strList.Add("ID=" + io.module.ID);
                    // TOTAL and the key numbers are hex: 26 commands write TOTAL=1A and keys C00
                    // to C19. From 256 commands on, keys have more than two digits.
                    strList.Add("TOTAL=" + string.Format("{0:X}", io.offlineCmdList.Count));
                    int cmdIndex = 0;

                    foreach (string HEXstr in io.offlineCmdList)
                    {
                        strList.Add(string.Format("C{0:X2}={1}", cmdIndex, HEXstr));
                        cmdIndex++;
                    }
                    log.Overwrite(strList);
                    returnValue = true;
                }
                catch (Exception e)
                {
                    returnValue = false;
                }
            }
            return returnValue;
        }


        /// <summary>
        /// Returns the entries between '[COMMENTS]' and the next entry containing '[', such as the
        /// '[R0 Configurations]' header that follows in saved files. Entries are comma-split pieces
        /// with empty ones dropped. A comment line holding a comma comes back as two entries, and a
        /// comment holding '[' ends the block early.
        /// </summary>
        public static List<string> LoadRemoteComment(string path, string file)
        {
            Log log = new Log(path, file);
            List<string> cmtList = new List<string>();
            List<string> strList = new List<string>();
            strList = log.ReadAll(-1, ',');
            bool startRead = false;
            startRead = false;

            startRead = false;
            foreach (string st in strList)
            {
                if (startRead == true)
                {
                    if (st.IndexOf("[") >= 0)
                    {
                        break;
                    }
                    cmtList.Add(st);
                }
                else if (st == "[COMMENTS]")
                {
                    startRead = true;
                }
            }

            return cmtList; 
        }


        /// <summary>
        /// Writes to a given folder and file. The layout is [SYSTEM] without a PROTOCOL line,
        /// [COMMENTS] with non-empty INIComment lines, and an '[R0 Configurations]' block with ID,
        /// Firmware, SupportedProtocol and one 'title=description' line per command. The same
        /// command section as the other overload follows. cmdDescList must be at least as long as
        /// offlineTitleList.
        /// </summary>
        public static bool SaveSlotConfig(CIO io, string path, string name)
        {
            bool returnValue = false;
            if (io.offlineCmdList.Count == 0)
            {
                returnValue = false;
            }
            else
            {
                try
                {
                    Log log = new Log(path, name);

                    log.OpenOverwrite("[SYSTEM]");

                    List<string> strList = new List<string>();
                    if (io.isRemote == true)
                    {
                        strList.Add("UNIT=REMOTE " + io.module.ID);
                        strList.Add("FIRMWARE=" + io.module.Firmware);
                    }
                    else
                    {
                        switch (Utility.OSPlatform)
                        {
                            case 1:
                                strList.Add("UNIT=WINPAC");
                                break;
                            case 2:
                                strList.Add("UNIT=XPAC-CE6");
                                break;
                            case 3:
                                strList.Add("UNIT=XPAC-WES");
                                break;
                            case 4:
                                strList.Add("UNIT=VP-6000");
                                break;
                        }
                    }
                    strList.Add("[COMMENTS]");
                    foreach (string tmpStr in INIComment)
                    {
                        // Empty comment lines are dropped here, unlike the other overload.
                        if(tmpStr.Length > 0)
                            strList.Add(tmpStr);
                    }

                    // GetOfflineIOFromFile reads ID and SupportedProtocol from this block.
                    // Firmware is written as io.module.Firmware holds it, not in the four-digit
                    // hex form IOConfigComment uses.
                    strList.Add("[R0 Configurations]");                    
                    strList.Add("ID=" + io.module.ID);
                    strList.Add("Firmware=" + io.module.Firmware);
                    strList.Add("SupportedProtocol=" + io.supportedProtocol );

                    int index = 0;
                    foreach (string tmpStr in io.offlineTitleList)
                    {
                        strList.Add(tmpStr + "=" + io.cmdDescList[index]);
                        index++;
                    }
                    strList.Add("\n");

                    if (io.isRemote == true)
                    {
                        strList.Add("[R0_" + io.wantSetProtocol.ToString() + "]");
                    }
                    else
                    {
                        strList.Add("[Slot" + io.slotLocate.ToString() + "]");
                    }


                    strList.Add("ID=" + io.module.ID);
                    strList.Add("TOTAL=" + string.Format("{0:X}", io.offlineCmdList.Count));
                    int cmdIndex = 0;

                    foreach (string HEXstr in io.offlineCmdList)
                    {
                        strList.Add(string.Format("C{0:X2}={1}", cmdIndex, HEXstr));
                        cmdIndex++;
                    }
                    log.Overwrite(strList);

                    returnValue = true;
                }
                catch (Exception e)
                {
                    returnValue = false;
                }
            }
            return returnValue;
        }

        //載入支援輸出類指令
        static bool LoadModuleOutputService(CIO io, List<string> cmdTitle, List<string> outputCmdList, List<string> outputRange)
        {
            return true;
        }

        //載入支援輸入類指令
        static bool LoadModuleInputService(CIO io, List<string> cmdTitle, List<string> inputCmdList)
        {
            return true;
        }


        //載入87系列支援的模組ID	Load87KList
        public static List<string> Load87KList()
        {
            // Clears the shared supportID list and fills it with 'Empty' followed by the 87-series
            // IDs in a fixed order, returning that same list. IOConfigComment writes nothing for a
            // module whose ID is 'Empty'.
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
            supportID.Add("87017RC");   //Support readback
            supportID.Add("87017ML");   //含計數器啟始值及Alarm設定
            supportID.Add("87017A5");   //含計數器啟始值及Alarm設定
            supportID.Add("87017E5");   //含計數器啟始值及Alarm設定
            supportID.Add("87017D");    //新增
            supportID.Add("87017RM");   //Support readback
            supportID.Add("87017Z");
            supportID.Add("87018");
            supportID.Add("87018P");
            supportID.Add("87018R");    
            supportID.Add("87018Z");
            supportID.Add("87019");     //Firmware 515
            supportID.Add("87019P");    //Firmware 515
            supportID.Add("87019R");    //需要FW 3D以上來Support新增Command
            supportID.Add("87019Z");    
            supportID.Add("87022");     //無內建AO
            supportID.Add("87024");     //無內建AO
            supportID.Add("87024D");     //無內建AO
            supportID.Add("87024C");
            supportID.Add("87024U");
            supportID.Add("87026P");
            supportID.Add("87028C");
            supportID.Add("87028U");
            supportID.Add("87028V");
            supportID.Add("87028V2");
            supportID.Add("87037");     //有內建AO
            supportID.Add("87040");
            supportID.Add("87041");
            supportID.Add("87042");
            supportID.Add("87046");     //新增
            supportID.Add("87046W");     //新增
            supportID.Add("87051");
            supportID.Add("87052");
            supportID.Add("87053");     //硬體Rev:2.1 Firmware:430
            supportID.Add("87053ML");   //含計數器啟始值及Alarm設定
            supportID.Add("87053A5");   //含計數器啟始值及Alarm設定
            supportID.Add("87053E5");   //含計數器啟始值及Alarm設定
            supportID.Add("87054");     //硬體Rev:2.1 Firmware:430
            supportID.Add("87055");     //硬體Rev:2.1 Firmware:430
            supportID.Add("87057");     //有內建AO
            supportID.Add("87057P");
            supportID.Add("87058");     //硬體Rev:2.1 Firmware:430
            supportID.Add("87059");     //硬體Rev:2.1 Firmware:430
            supportID.Add("87061");
            supportID.Add("87063");     //有內建AO
            supportID.Add("87064");
            supportID.Add("87065");
            supportID.Add("87066");     //有內建AO
            supportID.Add("87068");
            supportID.Add("87069");     //新增
            supportID.Add("87082");
            supportID.Add("87084");
            supportID.Add("87088");
            supportID.Add("87089");
            supportID.Add("87211");
            supportID.Add("87H17");// 已用Document.LoadModuleINI 修改
            return supportID;
        }


        //載入97系列支援的模組ID	Load97KList
        public static List<string> Load97KList()
        {
            // Same as Load87KList for the 97 series: 'Empty', 97024 and 97017Z.
            supportID.Clear();
            supportID.Add("Empty");
            supportID.Add("97024");
            supportID.Add("97017Z");
            return supportID;
        }




        /// <summary>
        /// Builds readable comment lines for a module. They are a '[R0 Configurations]' or
        /// '[Slot&lt;n&gt; Configurations]' header, ID, firmware, supported protocol, then one line
        /// per offline command from GetOffLineCmdComments. Returns an empty list for ID ' ' or
        /// 'Empty'. A title GetOffLineCmdComments does not know adds an empty line.
        /// </summary>
        public static List<string> IOConfigComment(int slot, CIO io)
        {
            List<string> cmtList = new List<string>();

            string ID = io.module.ID;

            if (ID == " " )
                return cmtList;

            if (ID == "Empty" )
                return cmtList;
          
            if (io.isRemote == true)
            {
                cmtList.Add("[R0 Configurations]");
            }
            else
            {
                cmtList.Add("[Slot" + slot.ToString() + " Configurations]");
            }
            
            cmtList.Add("ID=" + ID);

            // Four upper-case hex digits plus 'h': a value of 3Dh from Utility.ToFirmware is
            // written 'Firmware=003Dh'.
            cmtList.Add("Firmware=" + string.Format("{0:X4}h", Utility.ToFirmware(io.module.Firmware)));
            cmtList.Add("SupportedProtocol=" + io.supportedProtocol.ToString());

            ushort firw = (ushort)Utility.ToFirmware(io.module.Firmware);

            if (io.offlineCmdList.Count > 0)
            {
                // Titles and commands are paired by index, so offlineTitleList must have at least
                // as many entries as offlineCmdList.
                for (int k = 0; k < io.offlineCmdList.Count; k++)
                {
                    string readOrWrite = io.offlineCmdList[k];
                    string funcTitle   = io.offlineTitleList[k];
                    string cmtString = GetOffLineCmdComments(io, funcTitle, readOrWrite);
                    cmtList.Add(cmtString);
                }
            }
            return cmtList;
        }


        /// <summary>
        /// Decodes one offline command into a comment line, choosing the layout by title. Offsets
        /// are in the offline form: two hex digits of the DCON head, the body without address, then
        /// two hex digits of the reply head and one letter. So most fields start at 2–5, and
        /// lengths such as Length - 6 or Length - 7 drop the head and that tail. An unknown title
        /// gives an empty string.
        /// </summary>
        static string GetOffLineCmdComments(CIO io, string cmdTitle, string cmd)
        {
            short cnt = 0;
            string retstr = string.Empty;            
            ushort byt = 0;
            byte[] tobyt = new byte[8];

            switch (cmdTitle)
            {
                /* 離線組態 指令名稱與指令內容對照 ----->  */

                case "MODULE_CONFIG":
                    int RANGEIndex, parity, speed, checksum;
                    // For '250140C64021F': address 01, and type 40 is one of the four values (00,
                    // 3F, FF, 40) that print no type code. C6h gives baud index 6 and framing 3
                    // (O,8,1). FF = 40h has bit 6 set, so checksum is enabled, and the data format
                    // index is 40h & 3 = 0.
                    retstr += "\tNet Address = &" + cmd.Substring(2, 2) + "h";
                    if ((cmd.Substring(4, 2) != "00") && (cmd.Substring(4, 2) != "3F") && (cmd.Substring(4, 2) != "FF") && (cmd.Substring(4, 2) != "40"))
                        retstr += "\n\tModule Type Code =" + Var.gsRangeCode[Convert.ToInt16(cmd.Substring(4, 2), 16)];

                    parity = Convert.ToInt16(cmd.Substring(6, 2), 16);
                    speed = parity & 63;
                    retstr += "\n\tBaud Rate = " + Var.BaudRateSelection[speed];
                    parity = parity >> 6;
                    switch (parity)
                    {
                        case 0: retstr += "\n\tParity Format = N,8,1"; break;
                        case 1: retstr += "\n\tParity Format = N,8,2"; break;
                        case 2: retstr += "\n\tParity Format = E,8,1"; break;
                        case 3: retstr += "\n\tParity Format = O,8,1"; break;
                    }

                    // Bits of the last setting byte: 64 checksum, 32 fast mode (AI_VC class only),
                    // 128 50 Hz filter (modules with AI channels), low two bits the data format
                    // index for AI or AO modules. 'C1' gives checksum on, format 1, fast mode off
                    // and the 50Hz line.
                    checksum = Convert.ToInt16(cmd.Substring(8, 2), 16);
                    if ((checksum & 64) > 0)
                        retstr += "\n\tChecksum = Enabled ";
                    else
                        retstr += "\n\tChecksum = Disabled ";
                    RANGEIndex = checksum & 3;
                    if (io.module.aoCh > 0 || io.module.aiCh > 0)
                        retstr += "\n\tData Format = " + Var.formatString[RANGEIndex];
                    if (io.module.moduleClass == "AI_VC")  //7018/87018  fast mode/noise mode
                    {
                        if ((checksum & 32) > 0)
                            retstr += "\n\tFast Mode = TRUE";
                        else
                            retstr += "\n\tFast Mode = FALSE";
                    }
                    if (io.module.aiCh > 0)   //7018/87018/87019 50HZ/60Hz
                    {
                        if ((checksum & 128) > 0)
                            retstr += "\n\t50Hz Filter";
                    }
                    break;
                case "ENABLE_COUNTSTATUS":
                case "CHANNEL_ENABLE_STATUS":
                    // Skips the head pair and the character after it and drops the three-character
                    // tail: '245FF21F' gives 'FF'.
                    retstr += "\tChannel Enable Status = &" + cmd.Substring(3, cmd.Length - 6) + "h";
                    break;
                case "DI_REVERSE":
                    if (cmd.Substring(4, 1) == "1")
                        retstr += "\tDI Reverse = TRUE";
                    else
                        retstr += "\tDI Reverse = FALSE";
                    break;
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
                    //十個通道 
                    if (io.module.aiCh <= 10)
                    {
                        // Modules with up to 10 AI channels take the type code from characters
                        // 6–7, larger ones from 7–8, for every channel. cmdTitle.Substring(0, 4)
                        // keeps the underscore of one-digit channels: 'CH3_ Type Code' but 'CH12
                        // Type Code'.
                        retstr += "\t" + cmdTitle.Substring(0, 4) + " Type Code = " + Var.gsRangeCode[Convert.ToInt16(cmd.Substring(6, 2), 16)];
                    }
                    else       //二十個通道
                    {
                        retstr += "\t" + cmdTitle.Substring(0, 4) + " Type Code = " + Var.gsRangeCode[Convert.ToInt16(cmd.Substring(7, 2), 16)];
                    }
                    break;
                case "RESPONSE_DELAY_TIME":
                    // Characters 4–5 in hex give milliseconds: '0A' prints 10ms.
                    retstr += ("\tResponse Delay Time = " + Convert.ToInt16(cmd.Substring(4, 2), 16) + "ms");
                    break;
                case "SET_ALARM_STATUS":
                    if (cmd.Substring(2, 2) == "DA")           //D A  get 87019
                        retstr += "\tSet Alarm Mode = Disabled";
                    else if (cmd.Substring(2, 3) == "EAM")
                        retstr += "\tSet Alarm Mode = Momentary";
                    else if (cmd.Substring(2, 3) == "EAL")
                        retstr += "\tSet Alarm Mode = Latch";
                    break;
                case "SET_LOW_ALARM_LIMIT":
                    // The limit text from character 4 up to the three-character tail is copied as
                    // is.
                    retstr += "\tLow Alarm Limit = " + cmd.Substring(4, cmd.Length - 7);
                    break;
                case "SET_HIGH_ALARM_LIMIT":
                    retstr += "\tHigh Alarm Limit = " + cmd.Substring(4, cmd.Length - 7);
                    break;
                case "DO_POWER_ON_SAFE_VALUE":
                    retstr += "\tDO Power On Value= &" + cmd.Substring(3, 2) + "h" +
                              "\tDO Safe Value = &" + cmd.Substring(5, 2) + "h";
                    break;
                case "SET_WDT_STATUS_TIMER":
                    // Character 3 '1' enables the host watchdog. Characters 4–5 are tenths of a
                    // second in hex: '64' gives 100 / 10.0 = 10Sec, 'FF' gives 25.5Sec.
                    if (cmd.Substring(3, 1) == "1")
                    {
                        retstr += "\tEnable Host Watchdog";
                        int hostWDT = Convert.ToInt16(cmd.Substring(4, 2), 16);
                        retstr += "\n\tWatchdog Timeout = " + (hostWDT / 10.0).ToString() + "Sec";
                    }
                    else
                        retstr += "\tDisable Host Watchdog";
                    break;
                case "CH0_ALARM_MODE":
                case "CH1_ALARM_MODE":
                case "CH2_ALARM_MODE":
                case "CH3_ALARM_MODE":
                case "CH4_ALARM_MODE":
                case "CH5_ALARM_MODE":
                case "CH6_ALARM_MODE":
                case "CH7_ALARM_MODE":
                    if (cmd.Substring(2, 2) == "DA")           //D A  get 87019
                        retstr += "\tSet " + cmdTitle.Substring(0, 3) + " Alarm Disabled";
                    else if (cmd.Substring(2, 3) == "EAM")
                        retstr += "\tSet " + cmdTitle.Substring(0, 3) + " Alarm Momentary";
                    else if (cmd.Substring(2, 3) == "EAL")
                        retstr += "\tSet " + cmdTitle.Substring(0, 3) + " Alarm Latch";
                    break;
                case "CH0_LOW_ALARM_LIMIT":
                case "CH1_LOW_ALARM_LIMIT":
                case "CH2_LOW_ALARM_LIMIT":
                case "CH3_LOW_ALARM_LIMIT":
                case "CH4_LOW_ALARM_LIMIT":
                case "CH5_LOW_ALARM_LIMIT":
                case "CH6_LOW_ALARM_LIMIT":
                case "CH7_LOW_ALARM_LIMIT":
                    retstr += "\tSet " + cmdTitle.Substring(0, 3) + "Low Alarm Limit = " + cmd.Substring(4, cmd.Length - 7);
                    break;
                case "CH0_HIGH_ALARM_LIMIT":
                case "CH1_HIGH_ALARM_LIMIT":
                case "CH2_HIGH_ALARM_LIMIT":
                case "CH3_HIGH_ALARM_LIMIT":
                case "CH4_HIGH_ALARM_LIMIT":
                case "CH5_HIGH_ALARM_LIMIT":
                case "CH6_HIGH_ALARM_LIMIT":
                case "CH7_HIGH_ALARM_LIMIT":
                    retstr += "\tSet " + cmdTitle.Substring(0, 3) + "High Alarm Limit = " + cmd.Substring(4, cmd.Length - 7);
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
                    // Unlike most fields, characters 7–8 are parsed as a decimal number with
                    // Var.provider and divided by 10: '15' prints 1.5.
                    retstr += "\tSet " + cmdTitle.Substring(0, 3) + "Temperature Offset = " + (Convert.ToSingle(cmd.Substring(7, 2), Var.provider) / 10).ToString();
                    break;
                case "CH0_LOW_ALARM":
                case "CH1_LOW_ALARM":
                case "CH2_LOW_ALARM":
                case "CH3_LOW_ALARM":
                case "CH4_LOW_ALARM":
                case "CH5_LOW_ALARM":
                case "CH6_LOW_ALARM":
                case "CH7_LOW_ALARM":
                    // 'DL' at characters 2–3 means disabled. Otherwise the third character from
                    // the end picks Momentary (M) or Latch (L). The limit runs from character 4 to
                    // five characters before the end, and the last character is printed as the DO
                    // channel; any other mode character leaves the line empty.
                    if (cmd.Substring(2, 2) == "DL")
                        retstr += "\tSet " + cmdTitle.Substring(0, 3) + " Low Alarm Disabled";
                    else
                    {
                        if (cmd.Substring(cmd.Length - 3, 1) == "M")       //Read back  9016 只有7個bytes
                        {
                            retstr += "\tSet " + cmdTitle.Substring(0, 3) + " Low Alarm Limit = " + cmd.Substring(4, cmd.Length - 9)
                                      + "; Alarm Mode = Momentary" + "; With DO CH" + cmd.Substring(cmd.Length - 1, 1);
                        }
                        else if (cmd.Substring(cmd.Length - 3, 1) == "L")  //Read back
                        {
                            retstr += "\tSet " + cmdTitle.Substring(0, 3) + " Low Alarm Limit = " + cmd.Substring(4, cmd.Length - 9)
                                      + "; Alarm Mode = Latch" + "; With DO CH" + cmd.Substring(cmd.Length - 1, 1);
                        }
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
                        retstr += "\tSet " + cmdTitle.Substring(0, 3) + " High Alarm Disabled";
                    else
                    {
                        if (cmd.Substring(cmd.Length - 3, 1) == "M")       //Read back  9016 只有7個bytes
                        {
                            retstr += "\tSet " + cmdTitle.Substring(0, 3) + " High Alarm Limit = " + cmd.Substring(4, cmd.Length - 9)
                                      + "; Alarm Mode = Momentary" + "; With DO CH" + cmd.Substring(cmd.Length - 1, 1);
                        }
                        else if (cmd.Substring(cmd.Length - 3, 1) == "L") //Read back
                        {
                            retstr += "\tSet " + cmdTitle.Substring(0, 3) + " High Alarm Limit = " + cmd.Substring(4, cmd.Length - 9)
                                      + "; Alarm Mode = Latch" + "; With DO CH" + cmd.Substring(cmd.Length - 1, 1);
                        }
                    }
                    break;
                case "TEMPERATURE_FORMAT":
                    if (cmd.Substring(3, 1) == "C")
                        retstr += "\tSet Display Format As Celsius Scales";
                    else
                        retstr += "\tSet Display Format As Fahrenheit Scales";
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
                    // Type code from characters 5–6, coefficient letter from the last character,
                    // and the eight characters from position 8 as the hex value.
                    retstr += "\tSet User Define Type Code &" + cmd.Substring(5, 2) + "h Steinhart coefficient " + cmd.Substring(cmd.Length - 1, 1) + " = &" + cmd.Substring(8, 8) + "h";
                    break;
                case "SET_LED_MODE":
                    if (cmd.Substring(3, 1) == "1")
                        retstr += "\tSet Led Mode = Module Control";
                    else
                        retstr += "\tSet Led Mode = Host Control";
                    break;
                case "CHANNEL_SELECTED":
                    if (cmd.Substring(3, 1) == "2")
                        retstr += "\tSelect Channel = CH0 and CH1";
                    else
                        retstr += "\tSelect Channel = " + cmd.Substring(3, 1);
                    break;
                case "EXCITATION_AO":
                    retstr += "\tExcitation Voltage = " + cmd.Substring(3, cmd.Length - 6);
                    break;
                //==========================================87019R/87033以上機種新增的====Read Back=======================
                case "7014_LINEAR_MAPPING_STATUS":
                case "LINEAR_MAPPING_STATUS":
                    if (cmd.Substring(3, 1) == "1")
                        retstr += "\tEnable Linear Mapping";
                    else
                        retstr += "\tDisable Linear Mapping";
                    break;
                case "7014_SOURCE_LINEAR_MAP":
                case "7016_SOURCE_LINEAR_MAP":
                    retstr += "\tSource Linear Mapping = " + cmd.Substring(3, cmd.Length - 6);
                    break;
                case "7014_TARGET_LINEAR_MAP":
                case "7016_TARGET_LINEAR_MAP":
                    retstr += "\tTarget Linear Mapping = " + cmd.Substring(3, cmd.Length - 6);
                    break;
                case "CH0_LO_SOURCE_LINEAR_MAP":
                case "CH1_LO_SOURCE_LINEAR_MAP":
                    retstr += "\tSet " + cmdTitle.Substring(0, 3) + " Low Source Linear Mapping = " + cmd.Substring(6, cmd.Length - 9);
                    break;

                case "CH0_HI_SOURCE_LINEAR_MAP":
                case "CH1_HI_SOURCE_LINEAR_MAP":
                    retstr += "\tSet " + cmdTitle.Substring(0, 3) + " High Source Linear Mapping = " + cmd.Substring(6, cmd.Length - 9);
                    break;

                case "CH0_LO_TARGET_LINEAR_MAP":
                case "CH1_LO_TARGET_LINEAR_MAP":
                    retstr += "\tSet " + cmdTitle.Substring(0, 3) + " Low Target Linear Mapping = " + cmd.Substring(6, cmd.Length - 9);
                    break;
                case "CH0_HI_TARGET_LINEAR_MAP":
                case "CH1_HI_TARGET_LINEAR_MAP":
                    retstr += "\tSet " + cmdTitle.Substring(0, 3) + " High Target Linear Mapping = " + cmd.Substring(6, cmd.Length - 9);
                    break;
                case "SINGLEENDED_DIFFERENTIAL":
                    if (cmd.Substring(3, 1) == "1")
                        retstr += "\tSingle Ended Mode";
                    else
                        retstr += "\tDifferential Mode";
                    break;
                case "CJC_ENABLE_STATUS":
                    if (cmd.Substring(3, 1) == "1")
                        retstr += "\tEnable CJC Offset";
                    else
                        retstr += "\tDisable CJC Offset";
                    break;
                case "MODULE_CJC_OFFSET":
                    // A sign character at 3, then four hex digits read as Int16 and divided by
                    // 100: '+0064' prints '+1'. Convert.ToInt16 reads base-16 text as two's
                    // complement, so 8000h and above come out negative.
                    retstr += "\tSet Module CJC Offset = " + cmd.Substring(3, 1)
                              + (Convert.ToInt16(cmd.Substring(4, 4), 16) / 100.0).ToString();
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
                    // IDs containing 7019 or 8019 divide by 100, others by 10: '00FA' (250) prints
                    // 2.5 or 25.
                    if (((io.module.ID.IndexOf("7019") >= 0) || (io.module.ID.IndexOf("8019") >= 0)))
                    {
                        retstr += "\tSet " + cmdTitle.Substring(0, 3) + "CJC Offset = " + cmd.Substring(3, 1)
                                  + (Convert.ToInt16(cmd.Substring(4, 4), 16) / 100.0).ToString();
                    }
                    else
                    {
                        retstr += "\tSet " + cmdTitle.Substring(0, 3) + "CJC Offset = " + cmd.Substring(3, 1)
                                  + (Convert.ToInt16(cmd.Substring(4, 4), 16) / 10.0).ToString();
                    }
                    break;

                case "CH0_SET_RANGE_SLEW":
                case "CH1_SET_RANGE_SLEW":
                case "CH2_SET_RANGE_SLEW":
                case "CH3_SET_RANGE_SLEW":
                case "CH4_SET_RANGE_SLEW":
                case "CH5_SET_RANGE_SLEW":
                case "CH6_SET_RANGE_SLEW":
                case "CH7_SET_RANGE_SLEW":
                    // 87026P carries a two-digit type code at 4 and the slew index at 6. Other
                    // modules carry one hex digit at 4, offset by 48 (30h), and the slew index at
                    // 5, so '3' becomes type 51. Types 48, 49 and 54 use the current slew-rate
                    // names, all others the voltage names.
                    int rngCode = 0;
                    int slewRate = 0;
                    if(io.module.ID == "87026P")
                    {
                        rngCode = Convert.ToInt16(cmd.Substring(4, 2), 16);
                        slewRate = Convert.ToInt16(cmd.Substring(6, 1), 16);
                    }
                    else
                    {
                        rngCode = Convert.ToInt16(cmd.Substring(4, 1), 16) + 48;
                        slewRate = Convert.ToInt16(cmd.Substring(5, 1), 16);
                    }

                    if (rngCode == 48 || rngCode == 49 || rngCode == 54)
                    {
                        retstr += "\tSet " + cmdTitle.Substring(0, 3) + "Type Code = " + Var.gsRangeCode[rngCode]
                                        + "; Slew Rate =" + Var.gsSlewRate_Current[slewRate];
                    }
                    else
                    {
                        retstr += "\tSet " + cmdTitle.Substring(0, 3) + "Type Code = " + Var.gsRangeCode[rngCode]
                                        + "; Slew Rate =" + Var.gsSlewRate_Voltage[slewRate];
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
                    retstr += "\tSet " + cmdTitle.Substring(0, 3) + "AO Safe Value = " + cmd.Substring(5, cmd.Length - 8);

                    break;
                case "CH0_AO_POWER_ON_VALUE_EEP":
                case "CH1_AO_POWER_ON_VALUE_EEP":
                case "CH2_AO_POWER_ON_VALUE_EEP":
                case "CH3_AO_POWER_ON_VALUE_EEP":
                case "CH4_AO_POWER_ON_VALUE_EEP":
                case "CH5_AO_POWER_ON_VALUE_EEP":
                case "CH6_AO_POWER_ON_VALUE_EEP":
                case "CH7_AO_POWER_ON_VALUE_EEP":
                    retstr += "\tSet " + cmdTitle.Substring(0, 3) + "AO Power On Value = " + cmd.Substring(5, cmd.Length - 8);
                    break;

                case "SET_DO_SAFE_VALUE_EEP":
                    retstr += "\tSet DO Safe Value = " + cmd.Substring(4, cmd.Length - 7);
                    break;
                case "SET_DO_POWER_ON_VALUE_EEP":
                    retstr += "\tSet DO Power On Value = " + cmd.Substring(4, cmd.Length - 7);
                    break;
                //------------------------------------------------------------------------
                case "DOPWM_MODE":
                    string[] strDoPWM = new string[]{  //Support DOPWM
                                                    "DO PWM None",
                                                    "DO PWM Frequency = 12.5KHz; Duty = 12.5%",
                                                    "DO PWM Frequency = 25KHz; Duty = 25%",
                                                    "DO PWM Frequency = 50KHz; Duty = 37.5%",
                                                    "DO PWM Frequency = 50KHz; Duty = 50%",
                                                    "DO PWM Frequency = 50KHz; Duty = 62.5%",
                                                    "DO PWM Frequency = 50KHz; Duty = 75%",
                                                    "DO PWM Frequency = 50KHz; Duty = 87.5%"
                    };
            

                    // Characters 4–5 index the CH8–CH15 setting and 6–7 the CH0–CH7 setting in the
                    // eight-entry table; an index above 7 makes the lookup throw.
                    int dopwm = Convert.ToInt16(cmd.Substring(4, 2), 16);
                    int dopwm2 = Convert.ToInt16(cmd.Substring(6, 2), 16);
                    retstr += "\tSet DO CH0 ~ CH7 " + strDoPWM[dopwm2] + "\tSet DO CH8 ~ CH15 " + strDoPWM[dopwm];
                    break;
                case "INPUT_MODE":          //Support DOPWM
                    switch (cmd.Substring(3, 1))
                    {
                        case "0": retstr += "\tInput Mode = CH0:NON-ISOLATED; CH1:NON-ISOLATED"; break;
                        case "1": retstr += "\tInput Mode = CH0:    ISOLATED; CH1:    ISOLATED"; break;
                        case "2": retstr += "\tInput Mode = CH0:NON-ISOLATED; CH1:    ISOLATED"; break;
                        case "3": retstr += "\tInput Mode = CH0:    ISOLATED; CH1:NON-ISOLATED"; break;
                    }
                    break;
                case "LOW_TRIGGER_LEVEL":          //Support DOPWM
                    // Two decimal digits in tenths of a volt: '25' prints 2.5V; HIGH_TRIGGER_LEVEL
                    // below reads the same way.
                    retstr += "\tLow Trigger Level = " + string.Format("{0:0.0}", (Convert.ToInt16(cmd.Substring(4, 2)) / 10.0)) + "V";
                    break;
                case "HIGH_TRIGGER_LEVEL":          //Support DOPWM
                    retstr += "\tHigh Trigger Level = " + string.Format("{0:0.0}", (Convert.ToInt16(cmd.Substring(4, 2)) / 10.0)) + "V";
                    break;
                case "FILTER_STATUS":          //Support DOPWM
                    // Var.checksumStr is indexed by a decimal digit here and in the counter-status
                    // and sync cases below.
                    retstr += "\t Filter Status = " + Var.checksumStr[Convert.ToInt16(cmd.Substring(3, 1))];
                    break;
                case "LOW_LEVEL_MIN_WIDTH":          //Support DIO-DI100R101
                    retstr += "\tLow Level Minimum Width = " + cmd.Substring(4, 5) + "us";
                    break;
                case "HIGH_LEVEL_MAX_WIDTH":          //Support DIO-DI100R101
                    retstr += "\tHigh Level Maximum Width = " + cmd.Substring(4, 5) + "us";
                    break;
                case "GATE_MODE":          //Support DIO-DI100R101
                    retstr += "\tGate Mode = " + Var.cfGateModeStr[Convert.ToInt16(cmd.Substring(3, 1))];
                    break;
                case "CF_ALARM_MODE":          //Support DIO-DI100R101
                    retstr += "\tAlarm Mode = " + cmd.Substring(3, 1);
                    cnt = Convert.ToInt16(cmd.Substring(3, 1));
                    break;
                case "CF_DO_OUTPUT":          //Support DIO-DI100R101
                    // Character 5 carries two bits, bit 0 for DO0 and bit 1 for DO1: '2' prints
                    // DO0 OFF, DO1 ON.
                    switch (cmd.Substring(5, 1))
                    {
                        case "0":
                            retstr += "\tDO Output = DO0: OFF; DO1: OFF";
                            break;
                        case "1":
                            retstr += "\tDO Output = DO0: ON; DO1: OFF";
                            break;
                        case "2":
                            retstr += "\tDO Output = DO0: OFF; DO1: ON";
                            break;
                        case "3":
                            retstr += "\tDO Output = DO0: ON; DO1: ON";
                            break;
                    }
                    break;
                case "CH0_CF_ALARM_VALUE":          //Support DIO-DI100R101
                case "CH1_CF_ALARM_VALUE":          //Support DIO-DI100R101
                    if (cnt == 0)
                        retstr += "\tALARM_VALUE_" + cmdTitle.Substring(0, 3) + " = &" + cmd.Substring(4, 8) + "h";
                    else
                    {
                        if (cmdTitle.Substring(0, 3) == "0")
                            retstr += "\tHigh Alarm Value = &" + cmd.Substring(4, 8) + "h";
                        else
                            retstr += "\tHigh-High Alarm Value = &" + cmd.Substring(4, 8) + "h";
                    }
                    break;
                case "CH0_CF_ALARM_STATUS":          //Support DIO-DI100R101
                case "CH1_CF_ALARM_STATUS":          //Support DIO-DI100R101
                    if (cnt == 0)
                    {
                        if (cmd.Substring(2, 1) == "E")
                            retstr += "\tALARM_STATUS_" + cmdTitle.Substring(0, 3) + " = ENABLE_ALARM";
                        else
                            retstr += "\tALARM_STATUS_" + cmdTitle.Substring(0, 3) + " = DISABLE_ALARM";
                    }
                    else       //Support DIO-DI100R101
                    {
                        if (cmd.Substring(2, 1) == "D")
                            retstr += "\tALARM_STATUS = DISABLE_ALARM";
                        else if (cmd.Substring(2, 3) == "EAM")
                            retstr += "\tALARM_STATUS = MOMENTARY_ALARM";
                        else if (cmd.Substring(2, 3) == "EAL")
                            retstr += "\tALARM_STATUS = LATCH_ALARM";
                    }
                    break;
                case "CH0_ENCODER_MODE":          //Support DIO-DI100R101
                case "CH1_ENCODER_MODE":          //Support DIO-DI100R101
                case "CH2_ENCODER_MODE":          //Support DIO-DI100R101
                    retstr += "\tSet " + cmdTitle.Substring(0, 3) + "Encoder Mode = " + cmd.Substring(4, 1);
                    break;
                case "MODULE_XOR":          //Support DIO-DI100R101
                    retstr += "\tSet Module XOR = " + cmd.Substring(3, 2);
                    break;
                case "CH0_COUNT_STATUS":          //Support DIO-DI100R101
                case "CH1_COUNT_STATUS":          //Support DIO-DI100R101
                    retstr += "\tSet " + cmdTitle.Substring(0, 3) + "Counter Status = " + Var.checksumStr[Convert.ToInt16(cmd.Substring(4, 1))];
                    break;
                case "CH0_MAX_COUNTER":          //Support DIO-DI100R101
                case "CH1_MAX_COUNTER":          //Support DIO-DI100R101
                case "CH2_MAX_COUNTER":          //Support DIO-DI100R101
                case "CH3_MAX_COUNTER":          //Support DIO-DI100R101
                case "CH4_MAX_COUNTER":          //Support DIO-DI100R101
                case "CH5_MAX_COUNTER":          //Support DIO-DI100R101
                case "CH6_MAX_COUNTER":          //Support DIO-DI100R101
                case "CH7_MAX_COUNTER":          //Support DIO-DI100R101
                    retstr += "\tSet " + cmdTitle.Substring(0, 3) + "Maximum Countrer = &" + cmd.Substring(4, 8) + "h";
                    break;
                case "CH0_PRESET_COUNTER":          //Support DIO-DI100R101
                case "CH1_PRESET_COUNTER":          //Support DIO-DI100R101
                case "CH2_PRESET_COUNTER":          //Support DIO-DI100R101
                case "CH3_PRESET_COUNTER":          //Support DIO-DI100R101
                case "CH4_PRESET_COUNTER":          //Support DIO-DI100R101
                case "CH5_PRESET_COUNTER":          //Support DIO-DI100R101
                case "CH6_PRESET_COUNTER":          //Support DIO-DI100R101
                case "CH7_PRESET_COUNTER":          //Support DIO-DI100R101
                    retstr += "\tSet " + cmdTitle.Substring(0, 3) + "Preset Counter = &" + cmd.Substring(4, 8) + "h";
                    break;
                case "CH0_LOWPASS_FILTERTIME":          //Support DIO-DI100R101
                case "CH1_LOWPASS_FILTERTIME":          //Support DIO-DI100R101
                case "CH2_LOWPASS_FILTERTIME":          //Support DIO-DI100R101
                case "CH3_LOWPASS_FILTERTIME":          //Support DIO-DI100R101
                case "CH4_LOWPASS_FILTERTIME":          //Support DIO-DI100R101
                case "CH5_LOWPASS_FILTERTIME":          //Support DIO-DI100R101
                case "CH6_LOWPASS_FILTERTIME":          //Support DIO-DI100R101
                case "CH7_LOWPASS_FILTERTIME":          //Support DIO-DI100R101
                    retstr += "\tSet " + cmdTitle.Substring(0, 3) + "Low Pass Filter Time = " + cmd.Substring(4, 5);
                    break;
                case "MODULE_FREQMODE":          //Support DIO-DI100R101
                    string[] FMode = new string[] { "Normal", "High Speed" };
                    // Characters 4–5 are hex and are spread over tobyt by Var.toBinary. Each of
                    // the eight values picks Normal (0) or High Speed (1) for CH0–CH7.
                    byt = Convert.ToUInt16(cmd.Substring(4, 2), 16);
                    Var.toBinary(byt, 8, tobyt);
                    retstr += "\tFrequency Mode ";
                    for (int k = 0; k < 8; k++)
                        retstr += "CH" + k + " " + FMode[tobyt[k]] + ", ";
                    break;
                case "MODULE_FREQTIMEOUT":          //Support DIO-DI100R101
                    // No base is given, so characters 4–5 are read as decimal tenths of a second:
                    // '15' prints 1.5Second.
                    byt = Convert.ToUInt16(cmd.Substring(4, 2));
                    retstr += "\tSet Module Frequency Timeout " + (byt / 10.0).ToString() + "Second";
                    break;
                case "MODULE_STOPONOVERFLOW":          //Support DIO-DI100R101
                    byt = Convert.ToUInt16(cmd.Substring(4, 2), 16);
                    Var.toBinary(byt, 8, tobyt);
                    retstr += "\tCounting Stop When Overflow ";
                    for (int k = 0; k < 8; k++)
                        retstr += "CH" + k + " " + Var.checksumStr[tobyt[k]] + ", ";
                    break;
                case "BATTERY_BACKUP_STATUS":          //Support DIO-DI100R101
                    byt = Convert.ToUInt16(cmd.Substring(4, 2), 16);
                    // Protocol.toBinary puts bit k of the byte in tobyt[k]. Counter modules list
                    // cfCh channels, otherwise AO modules list aoCh, each state looked up in
                    // Var.checksumStr; for '05', CH0 and CH2 get entry 1 and the rest entry 0.
                    // Modules with neither print only an empty string.
                    if (io.module.cfCh > 0)
                    {
                        Protocol.toBinary(byt, 8, tobyt);
                        retstr += "\tDI Alarm Status ";
                        for (int k = 0; k < io.module.cfCh; k++)
                            retstr += "CH" + k + " " + Var.checksumStr[tobyt[k]] + ", ";
                    }
                    else if (io.module.aoCh > 0)
                    {
                        Protocol.toBinary(byt, 8, tobyt);
                        retstr += "\tDI Alarm Status ";
                        for (int k = 0; k < io.module.aoCh; k++)
                            retstr += "CH" + k + " " + Var.checksumStr[tobyt[k]] + ", ";
                    }
                    break;
                case "CH0_PWM_FREQUENCY":          //Support DIO-DI100R101
                case "CH1_PWM_FREQUENCY":          //Support DIO-DI100R101
                case "CH2_PWM_FREQUENCY":          //Support DIO-DI100R101
                case "CH3_PWM_FREQUENCY":          //Support DIO-DI100R101
                case "CH4_PWM_FREQUENCY":          //Support DIO-DI100R101
                case "CH5_PWM_FREQUENCY":          //Support DIO-DI100R101
                case "CH6_PWM_FREQUENCY":          //Support DIO-DI100R101
                case "CH7_PWM_FREQUENCY":          //Support DIO-DI100R101
                    retstr += "\t" + cmdTitle.Substring(0, 3) + "PWM Frequency = " + cmd.Substring(5, 6) + "Hz";
                    break;
                case "CH0_PWM_DUTY":          //Support DIO-DI100R101
                case "CH1_PWM_DUTY":          //Support DIO-DI100R101
                case "CH2_PWM_DUTY":          //Support DIO-DI100R101
                case "CH3_PWM_DUTY":          //Support DIO-DI100R101
                case "CH4_PWM_DUTY":          //Support DIO-DI100R101
                case "CH5_PWM_DUTY":          //Support DIO-DI100R101
                case "CH6_PWM_DUTY":          //Support DIO-DI100R101
                case "CH7_PWM_DUTY":          //Support DIO-DI100R101
                    retstr += "\t" + cmdTitle.Substring(0, 3) + "PWM Duty = " + cmd.Substring(5, 4) + "%";
                    break;
                case "CH0_PWM_PULSECNT":          //Support DIO-DI100R101
                case "CH1_PWM_PULSECNT":          //Support DIO-DI100R101
                case "CH2_PWM_PULSECNT":          //Support DIO-DI100R101
                case "CH3_PWM_PULSECNT":          //Support DIO-DI100R101
                case "CH4_PWM_PULSECNT":          //Support DIO-DI100R101
                case "CH5_PWM_PULSECNT":          //Support DIO-DI100R101
                case "CH6_PWM_PULSECNT":          //Support DIO-DI100R101
                case "CH7_PWM_PULSECNT":          //Support DIO-DI100R101
                    retstr += "\t" + cmdTitle.Substring(0, 3) + "PWM Pulse Count = &" + cmd.Substring(5, 4) + "h";
                    break;
                case "CH0_PWM_PULSEMODE":          //Support DIO-DI100R101
                case "CH1_PWM_PULSEMODE":          //Support DIO-DI100R101
                case "CH2_PWM_PULSEMODE":          //Support DIO-DI100R101
                case "CH3_PWM_PULSEMODE":          //Support DIO-DI100R101
                case "CH4_PWM_PULSEMODE":          //Support DIO-DI100R101
                case "CH5_PWM_PULSEMODE":          //Support DIO-DI100R101
                case "CH6_PWM_PULSEMODE":          //Support DIO-DI100R101
                case "CH7_PWM_PULSEMODE":          //Support DIO-DI100R101
                    if (cmd.Substring(5, 1) == "0")
                        retstr += "\t" + cmdTitle.Substring(0, 3) + "PWM Pulse Mode = Burst";
                    else
                        retstr += "\t" + cmdTitle.Substring(0, 3) + "PWM Pulse Mode = Continuous";
                    break;
                case "CH0_PWM_TRIGSTATE":          //Support DIO-DI100R101
                case "CH1_PWM_TRIGSTATE":          //Support DIO-DI100R101
                case "CH2_PWM_TRIGSTATE":          //Support DIO-DI100R101
                case "CH3_PWM_TRIGSTATE":          //Support DIO-DI100R101
                case "CH4_PWM_TRIGSTATE":          //Support DIO-DI100R101
                case "CH5_PWM_TRIGSTATE":          //Support DIO-DI100R101
                case "CH6_PWM_TRIGSTATE":          //Support DIO-DI100R101
                case "CH7_PWM_TRIGSTATE":          //Support DIO-DI100R101
                    if (cmd.Substring(5, 1) == "0")
                        retstr += "\t" + cmdTitle.Substring(0, 3) + "DI Trigger Disabled";
                    else if (cmd.Substring(5, 1) == "1")
                        retstr += "\t" + cmdTitle.Substring(0, 3) + "DI Trigger To Start PWM";
                    else if (cmd.Substring(5, 1) == "2")
                        retstr += "\t" + cmdTitle.Substring(0, 3) + "DI Trigger To Stop PWM";
                    break;
                case "CH0_PWM_SYNCSTATE":          //Support DIO-DI100R101
                case "CH1_PWM_SYNCSTATE":          //Support DIO-DI100R101
                case "CH2_PWM_SYNCSTATE":          //Support DIO-DI100R101
                case "CH3_PWM_SYNCSTATE":          //Support DIO-DI100R101
                case "CH4_PWM_SYNCSTATE":          //Support DIO-DI100R101
                case "CH5_PWM_SYNCSTATE":          //Support DIO-DI100R101
                case "CH6_PWM_SYNCSTATE":          //Support DIO-DI100R101
                case "CH7_PWM_SYNCSTATE":          //Support DIO-DI100R101
                    retstr += "\t" + cmdTitle.Substring(0, 3) + "PWM Synchornize = " + Var.checksumStr[Convert.ToInt16(cmd.Substring(5, 1))];
                    break;
                //==============================================87019R/87033以上機種新增的====Read Back=======================
                case "MODULE_SAMPLERATE":          //Support DIO-DI100R101
                    // Only bit 10h of the two hex digits at 3–4 matters: '10' prints 10Hz, '00'
                    // prints 2Hz.
                    byt = Convert.ToUInt16(cmd.Substring(3, 2), 16);
                    if ((byt & 0x10) > 0)
                        retstr += "\tSet AI Sample Rate = 10Hz";
                    else
                        retstr += "\tSet AI Sample Rate = 2Hz";
                    break;
                case "HALF_BRIGDE":          //Support AI-7022/87022
                    byt = Convert.ToUInt16(cmd.Substring(4, 2), 16);
                    // Bit 0 sets CH0 and bit 1 sets CH1 to half-bridge: '02' prints CH0 full, CH1
                    // half.
                    cnt = (short)(byt & 0x03);
                    switch (cnt)
                    {
                        case 0x00: retstr += "\tCH0: Full-Bridge Mode; CH1: Full-Bridge Mode"; break;
                        case 0x01: retstr += "\tCH0: Half-Bridge Mode; CH1: Full-Bridge Mode"; break;
                        case 0x02: retstr += "\tCH0: Full-Bridge Mode; CH1: Half-Bridge Mode"; break;
                        case 0x03: retstr += "\tCH0: Half-Bridge Mode; CH1: Half-Bridge Mode"; break;
                    }
                    break;
                case "DI_CHALARM":
                    byt = Convert.ToUInt16(cmd.Substring(4, 2), 16);
                    // Bits 0–2 of characters 4–5, via Protocol.toBinary, give the alarm state of
                    // CH0–CH2; DI_CHSHORTALARM below reads the same bits.
                    Protocol.toBinary(byt, 8, tobyt);
                    retstr += "\tDI Alarm Status ";
                    for (int k = 0; k < 3; k++)
                        retstr += "CH" + k + " " + Var.checksumStr[tobyt[k]] + ", ";
                    break;
                case "DI_CHSHORTALARM":
                    byt = Convert.ToUInt16(cmd.Substring(4, 2), 16);
                    Protocol.toBinary(byt, 8, tobyt);
                    retstr += "\tDI Short Alarm ";
                    for (int k = 0; k < 3; k++)
                        retstr += "CH" + k + " " + Var.checksumStr[tobyt[k]] + ", ";
                    break;
                // For LC104, SC4104 and SC6104 the hex digit at character 5 picks one of the eight
                // pairing patterns; a digit above 7 makes the lookup throw.
                case "ENABLE_DI_CONNECTION":
                    byt = Convert.ToUInt16(cmd.Substring(5, 1), 16);
                    string[] ConnectStr = new string[] 
                    { 
                        "[0] NONE", 
                        "[1] 0001->0011->0111->1111",
                        "[2] 0001->0010->0100->1000",
                        "[3] 0011->0111->1111",
                        "[4] 0011->0101->1001",
                        "[5] 0010->0110->1110",
                        "[6] 0010->0100->1000",
                        "[7] 0001"
                    };

                    if (io.module.ID == "LC101")
                    {
                        retstr += "\t" + Var.checksumStr[tobyt[byt]] + "DI Connection";
                    }
                    else if ((io.module.ID == "LC104") || (io.module.ID == "SC4104") || (io.module.ID == "SC6104"))
                    {
                        retstr += "\tDI Pair Connection Mode " + ConnectStr[byt];
                    }
                    break;
                case "SET_POWERON_DELAY":
                    // Four hex digits from character 5, in milliseconds: '03E8' prints 1000ms.
                    byt = Convert.ToUInt16(cmd.Substring(5, 4), 16);
                    retstr += "\tDelay " + byt.ToString() + "ms When Power On";
                    break;
            }
            return retstr;
        }

    }
}
