/*
 * Builds, sends and parses ASCII commands for a VW-8KM module at io.netAddress, with the CIO
 * object doing the transport and the command-table bookkeeping. Each public method of VWProtocol
 * first writes p.cmdType and checks io.useProtocol (13 if not below 1) and io.module.moduleType
 * (17 if not -1). It then stores the command in p.cmd, sends it with io.doDCONCmd unless
 * io.isOffline, and treats only a reply starting with '!' as success (0, else 12). The set/get
 * pairs also mirror values in io's command table so that offline calls can answer from it, while
 * the board readers return 0.0 offline. cProtocol only subscribes an empty static handler to
 * EventCenter.ResponseEvent.
 */
using System;

namespace LANNOTRA
{
    /// <summary>
    /// Ties each instance's lifetime to one subscription of the static OnResponse handler on
    /// EventCenter.ResponseEvent.
    /// </summary>
    public class cProtocol
    {
        private static CmdDebug currentCmd;
        private static CIO currentIO;

        public cProtocol()
        {
            // Every construction adds another subscription of the same static method, so two live
            // instances mean the handler is in the invocation list twice until finalizers remove
            // them.
            EventCenter.ResponseEvent += new EventCenter.ForwardResponseHandler(OnResponse);
        }

        ~cProtocol()
        {
            // A new delegate of the same static method compares equal, so this removes one of the
            // handlers that the constructor added.
            EventCenter.ResponseEvent -= new EventCenter.ForwardResponseHandler(OnResponse);
        }

        // Static, so that the static event holds no instance and the finalizer can run.
        private static void OnResponse(CIO io, CmdDebug p)
        {
        }
    }

    /// <summary>
    /// Every method returns a short status: 0 success, 12 reply not starting with '!', 13
    /// io.useProtocol is 1 or more, 15 command-table registration or lookup failed, 17 moduleType
    /// is not -1; any other nonzero value is passed through from doDCONCmd.
    /// </summary>
    public static class VWProtocol
    {
        /************************************************
        * 功能：設定VW-8KM頻率指標
        * 參數：
        *      IN  p,io物件指標
        *          freqIndex : 設定取樣頻率
        *      OUT error:
        * 回傳值：
        *      0 為命令執行成功，大於 0 為錯誤碼，失敗。
        ************************************************/
        public static short SetVW_FreqIndex(CIO io, ref CmdDebug p, short freqIndex)
        {
            short rn = 0;				        // 實際收到的字串資料長度
            short rt = 0;				        // 命令往返時間
            short error = 0;				    // error

            // Set methods write 11 and get methods write 10 into p.cmdType, before any check, so p
            // records the attempt even when 13 or 17 is returned.
            p.cmdType = 11;			// Command Type (0:get 1:set 2:other)
            if (io.useProtocol < 1)
            {
                #region "Resource4Command"
                string cmd = string.Empty;		// 命令參數
				string rec = string.Empty;		// 回應字串
                #endregion

            // 判別出VW的模組是否與原命令使用的模組為同一模組
                if (io.module.moduleType == -1)
                    cmd = string.Format("${0:X2}VS{1:X1}", io.netAddress, freqIndex % 5);
                else
                {
                    // Returned before p.cmd is assigned, so p keeps the command text of its
                    // previous use.
                    return 17;
                }

                // Example: netAddress 1 and freqIndex 7 give 7 % 5 = 2 and cmd "$01VS2"; the
                // modulo keeps a non-negative index within 0..4.
                p.cmd = cmd;
          		// The local command table is updated for modules in a slot or when offline, but
          		// never for remote8K modules. Substring(3) drops '$' and the two address digits,
          		// so "$01VS2" is stored as "VS2", and the prefix passed is the '$' byte in hex,
          		// "24".
          		if (io.slotLocate >= 0 || io.isOffline) {
                    if (io.module.remote8K == false)
                    {
                        int cmdIndex = -1;
                        string cmdS = cmd.Substring(3);
                        // SetCmd signals failure by leaving cmdIndex below zero, which becomes
                        // status 15.
                        io.SetCmd(ref cmdIndex, string.Format("{0:X2}", Convert.ToByte(cmd[0])), "VW_FREQUENCY_INDEX", cmdS, ref rec);
                        if (cmdIndex < 0)
                            error = 15;
                        else
                            error = 0;
                    }
                }
                // Online, doDCONCmd overwrites both error and rec, so a 15 from SetCmd survives
                // only offline; offline, rec holds whatever SetCmd left in it and still has to
                // start with '!' for 0 to be returned.
                if (false == io.isOffline)
                    error = io.doDCONCmd(p, ref rn, cmd, ref rec, ref rt);

                // p.responseTime and p.rec are written only when the transport step reported 0, so
                // on a transport failure p keeps its older values.
                if (error == 0)
                {
                    p.responseTime = rt;			    // 命令詢問往返時間
                    p.rec = rec;				        // DCON module回傳的字串參數
                    // A reply that is empty or starts with anything but '!' gives 12, even though
                    // it has already been saved into p.rec.
                    if (rec.Length > 0 && rec[0] == '!')
                        return 0;
                    return 12;
                }
                else
                    return error;
            }
            // Reached only when io.useProtocol is 1 or more; nothing is built or sent and p.cmd is
            // left as it was.
            error = 13;
            return error;
        }

        /************************************************
        * 功能：讀取VW-8KM頻率指標
        * 參數：
        *      IN  p,io物件指標
        *      OUT error:
        *          freqIndex : 設定取樣頻率
        * 回傳值：
        *      0 為命令執行成功，大於 0 為錯誤碼，失敗。
        ************************************************/
        public static short GetVW_FreqIndex(CIO io, ref CmdDebug p, ref short freqIndex)
        {
            short rn = 0;				        // 實際收到的字串資料長度
            short rt = 0;				        // 命令往返時間
            short error = 0;				    // error

            int cmdIndex = -1;			        // HashTable Index
			string cmdS = string.Empty;		    // 命令
            #region "Resource4Command"
            string cmd = string.Empty;		    // 命令參數
            string rec = string.Empty;		    // 回應字串
            #endregion

            // Reads back the index written by SetVW_FreqIndex; offline, the answer is rebuilt from
            // the command table instead of being asked of the module.
            p.cmdType = 10;			// Command Type (0:get 1:set 2:other)
            if (io.useProtocol < 1)
            {
                if (io.module.moduleType == -1)
                    cmd = string.Format("${0:X2}VS", io.netAddress);
                else
                {
                    return 17;
                }

                p.cmd = cmd;
          		if (io.slotLocate >= 0 || io.isOffline) {
					if (io.module.remote8K == false)
                    {
                        cmdIndex = -1;
                        // GetCmd returns the stored entry for the key and sets cmdIndex; an empty
                        // string or a negative index means nothing usable is stored, giving 15.
                        cmdS = io.GetCmd("VW_FREQUENCY_INDEX", ref cmdIndex);
                        if (cmdS == string.Empty || cmdIndex < 0)
                            error = 15;
                        else
                        {
                            // The reply is rebuilt from the stored layout "24VS" + value + "21F".
                            // For "24VS221F": Substring(5,2) is "21", hex 0x21 is '!',
                            // Substring(4,1) is "2", so with netAddress 1 rec becomes "!012", just
                            // as the module would answer.
                            rec = ((char)Convert.ToByte(cmdS.Substring(cmdS.Length - 3, 2), 16)) + string.Format("{0:X2}", io.netAddress) + cmdS.Substring(4, 1);
                            error = 0;
                        }
                    }
                }
                // Online, the cached rec built above is discarded and replaced by the module's
                // real reply.
                if (false == io.isOffline)
                    error = io.doDCONCmd(p, ref rn, p.cmd, ref rec, ref rt);

                if (error == 0)
                {
                    p.responseTime = rt;				// 命令詢問往返時間
                    p.rec = rec;				        // DCON module回傳的字串參數

                    if (rec.Length > 0 && rec[0] == '!')
                    {
                        // The value is the single character after '!' and the two address digits;
                        // "!012" gives 2. A non-digit there makes Convert.ToInt16 throw.
                        freqIndex = Convert.ToInt16(rec.Substring(3, 1));
                        // After a good reply, the table entry and its description are refreshed so
                        // a later offline read returns this value; remote8K modules and modules
                        // without a slot are skipped.
                        if (io.slotLocate >= 0 && io.module.remote8K == false)
                        {
                            // This lookup only supplies cmdIndex for UpdateCmd; the string it
                            // returns is overwritten just below.
                            cmdIndex = -1;
                            cmdS = io.GetCmd("VW_FREQUENCY_INDEX", ref cmdIndex);
                            // Everything after the address is kept, so "!012" yields "2" and the
                            // stored entry "24VS221F", which is the layout the offline branch
                            // parses.
                            cmd = rec.Substring(3);
                            cmdS = "24VS" + cmd + "21F";
                            io.UpdateCmd(ref cmdIndex, "VW_FREQUENCY_INDEX", cmdS);
                            cmdS = freqIndex.ToString();
                            io.UpdateDescr(ref io, "VW_FREQUENCY_INDEX", cmdS);
                        }
                        return 0;
                    }
                    return 12;
                }
                else
                    return error;
            }
            error = 13;
            return error;
        }

        /************************************************
        * 功能：設定VW-8KM觸發時間
        * 參數：
        *      IN  p,io物件指標
        *          trigT : 設定觸發時間
        *      OUT error:
        * 回傳值：
        *      0 為命令執行成功，大於 0 為錯誤碼，失敗。
        ************************************************/
        public static short SetVW_TriggerTime(CIO io, ref CmdDebug p, short trigT)
        {
            short rn = 0;				        // 實際收到的字串資料長度
            short rt = 0;				        // 命令往返時間
            short error = 0;				    // error

            // Set/get pair for the trigger time, following the same flow as the frequency-index
            // pair but with the G command and a two-digit value.
            p.cmdType = 11;			// Command Type (0:get 1:set 2:other)
            if (io.useProtocol < 1)
            {
                #region "Resource4Command"
                string cmd = string.Empty;		// 命令參數
                string rec = string.Empty;		// 回應字串
                #endregion

                // 判別出VW的模組是否與原命令使用的模組為同一模組
                if (io.module.moduleType == -1)
                    cmd = string.Format("${0:X2}G{1:D2}", io.netAddress, (trigT & 15)); //設定值範圍0~15
                else
                {
                    // Same guard as the other methods: only moduleType -1 is handled.
                    return 17;
                }

                // The value is masked, not clamped: trigT 20 gives 20 & 15 = 4 and cmd "$01G04"
                // for netAddress 1; trigT -1 gives 15.
                p.cmd = cmd;
          		if (io.slotLocate >= 0 || io.isOffline) {
                    if (io.module.remote8K == false)
                    {
                        int cmdIndex = -1;
                        // "$01G04" is stored as "G04" under "VW_TRIGGER_TIME" with the "24"
                        // prefix, just as the frequency index is stored.
                        string cmdS = cmd.Substring(3);
                        io.SetCmd(ref cmdIndex, string.Format("{0:X2}", Convert.ToByte(cmd[0])), "VW_TRIGGER_TIME", cmdS, ref rec);
                        if (cmdIndex < 0)
                            error = 15;
                        else
                            error = 0;
                    }
                }
                // As in SetVW_FreqIndex, an online reply replaces any 15 from SetCmd.
                if (false == io.isOffline)
                    error = io.doDCONCmd(p, ref rn, cmd, ref rec, ref rt);

                if (error == 0)
                {
                    p.responseTime = rt;			    // 命令詢問往返時間
                    p.rec = rec;				        // DCON module回傳的字串參數
                    if (rec.Length > 0 && rec[0] == '!')
                        return 0;
                    return 12;
                }
                else
                    return error;
            }
            error = 13;
            return error;
        }

        /************************************************
        * 功能：讀取VW-8KM觸發時間
        * 參數：
        *      IN  p,io物件指標
        *      OUT error:
        *          trigT : 觸發時間
        * 回傳值：
        *      0 為命令執行成功，大於 0 為錯誤碼，失敗。
        ************************************************/
        public static short GetVW_TriggerTime(CIO io, ref CmdDebug p, ref short trigT)
        {
            short rn = 0;				        // 實際收到的字串資料長度
            short rt = 0;				        // 命令往返時間
            short error = 0;				    // error

            int cmdIndex = -1;			        // HashTable Index
			string cmdS = string.Empty;		    // 命令
            #region "Resource4Command"
            string cmd = string.Empty;		    // 命令參數
            string rec = string.Empty;		    // 回應字串
            #endregion

            // Reads the trigger time back; offline it is rebuilt from the table entry written by
            // the update step below.
            p.cmdType = 10;			// Command Type (0:get 1:set 2:other)
            if (io.useProtocol < 1)
            {
                if (io.module.moduleType == -1)
                    cmd = string.Format("${0:X2}G", io.netAddress);
                else
                {
                    return 17;
                }

                p.cmd = cmd;
          		if (io.slotLocate >= 0 || io.isOffline) {
                    if (io.module.remote8K == false)
                    {
                        cmdIndex = -1;
                        cmdS = io.GetCmd("VW_TRIGGER_TIME", ref cmdIndex);
                        if (cmdS == string.Empty || cmdIndex < 0)
                            error = 15;
                        else
                        {
                            // Stored layout is "24G" + two digits + "21F". For "24G0421F":
                            // Substring(5,2) "21" gives '!', Substring(3,2) gives "04", so
                            // netAddress 1 yields rec "!0104".
                            rec = ((char)Convert.ToByte(cmdS.Substring(cmdS.Length - 3, 2), 16)) + string.Format("{0:X2}", io.netAddress) + cmdS.Substring(3, 2);
                            error = 0;
                        }
                    }
                }
                if (false == io.isOffline)
                    error = io.doDCONCmd(p, ref rn, p.cmd, ref rec, ref rt);

                if (error == 0)
                {
                    p.responseTime = rt;				// 命令詢問往返時間
                    p.rec = rec;				        // DCON module回傳的字串參數

                    if (rec.Length > 0 && rec[0] == '!')
                    {
                        // Two characters after '!' and the address are parsed: "!0104" gives 4. A
                        // reply shorter than 5 characters makes Substring throw.
                        trigT = Convert.ToInt16(rec.Substring(3, 2));
                        if (io.slotLocate >= 0 && io.module.remote8K == false)
                        {
                            cmdIndex = -1;
                            cmdS = io.GetCmd("VW_TRIGGER_TIME", ref cmdIndex);
                            // Keeps all of the reply after the address, so "!0104" stores
                            // "24G0421F" and the description "4ms".
                            cmd = rec.Substring(3);
                            cmdS = "24G" + cmd + "21F";
                            io.UpdateCmd(ref cmdIndex, "VW_TRIGGER_TIME", cmdS);
                            cmdS = trigT.ToString() + "ms";
                            io.UpdateDescr(ref io, "VW_TRIGGER_TIME", cmdS);
                        }
                        return 0;
                    }
                    return 12;
                }
                else
                    return error;
            }
            error = 13;
            return error;
        }

        /************************************************
        * 功能：取得VW-8KM 特定振動感測板 區域的即時頻率 (25Mhz)
        * 參數：
        *      IN:  io 物件
        *           p  命令歷史記錄物件
        *           bIndex 振動感測模組 Index
        *           chIndex 區域 Index (0.1.2 對應 A.B.C)
        *       OUT:error Error Return Value = 0:The command success.
        *                     others:fail
        *           freq 頻率
        ************************************************/
        public static short GetVW_Board_Ch_Freq(CIO io, ref CmdDebug p, short bIndex, short chIndex, ref float freq)
        {
            short rn = 0;				        // 實際收到的字串資料長度
            short rt = 0;				        // 命令往返時間
            short error = 0;				    // error
            string rec = string.Empty;           //接收資料
            // The board readers use '#' commands and never touch the command table; only the
            // online path contacts the module.
            p.cmdType = 10;			             // Command Type (0:get 1:set 2:other)
            if (io.useProtocol < 1)
            {
                string cmd = string.Empty;		     // 命令
                // 判別出VW的模組是否與原命令使用的模組為同一模組
                if (io.module.moduleType == -1)
                {
                    // The board and area indexes are formatted as one hex digit each: netAddress
                    // 1, bIndex 2, chIndex 1 give "#01F021".
                    cmd = string.Format("#{0:X2}F0{1:X1}{2:X1}", io.netAddress, bIndex, chIndex);
                    p.cmd = cmd;
                  
                    // Offline there is nothing to query, so freq is set to 0.0 and success is
                    // returned.
                    if (io.isOffline)
                    {
                        error = 0;
                        freq = 0.0f;
                    }
                    else
                    {
                        // On a nonzero status freq is left unchanged and that status is returned
                        // after the if/else chain.
                        error = io.doDCONCmd(p, ref rn, cmd, ref rec, ref rt);
                        if (error == 0)
                        {
                            p.responseTime = rt;	// 命令詢問往返時間
                            p.rec = rec;			// DCON module回傳的字串參數

                            #region analyze the data					
                            // rec[0] is read without a length check, so this step relies on
                            // doDCONCmd returning a non-empty reply whenever it reports 0.
                            if (rec[0] == '!')
                            {
                                // The value is the 8 characters after '!' and the address, parsed
                                // with Var.provider; the reply needs at least 11 characters or
                                // Substring throws.
                                freq = Convert.ToSingle(rec.Substring(3, 8), Var.provider);
                                error = 0;
                            }
                            else
                            {
                                error = 12;
                            }
                            #endregion
                        }
                    }
                }
                else
                {
                    return 17;
                }
            }
            else
                error = 13;
            return error;
        }        

        /************************************************
        * 功能：取得VW-8KM 特定振動感測板 區域的即時溫度 (thermistor)
        * 參數：
        *      IN:  io 物件
        *           p  命令歷史記錄物件
        *           bIndex 振動感測模組 Index
        *           chIndex 區域 Index (0.1.2 對應 A.B.C)
        *       OUT:error Error Return Value = 0:The command success.
        *                     others:fail
        *           temper 溫度
        ************************************************/
        public static short GetVW_Board_Ch_Thermistor(CIO io, ref CmdDebug p, short bIndex, short chIndex, ref float temper)
        {
            short rn = 0;				        // 實際收到的字串資料長度
            short rt = 0;				        // 命令往返時間
            short error = 0;				    // error
            string rec = string.Empty;           //接收資料
            p.cmdType = 10;			             // Command Type (0:get 1:set 2:other)
            if (io.useProtocol < 1)
            {
                string cmd = string.Empty;		     // 命令
                // 判別出VW的模組是否與原命令使用的模組為同一模組
                if (io.module.moduleType == -1)
                {
                    // T0 selects the thermistor reading, e.g. "#01T021"; the reply is parsed in
                    // the same way as the frequency.
                    cmd = string.Format("#{0:X2}T0{1:X1}{2:X1}", io.netAddress, bIndex, chIndex);
                    p.cmd = cmd;
                   
                    if (io.isOffline)
                    {
                        error = 0;
                        // Offline, the temperature reported is 0.0 with status 0, matching the
                        // other board readers.
                        temper = 0.0f;
                    }
                    else
                    {
                        error = io.doDCONCmd(p, ref rn, cmd, ref rec, ref rt);
                        if (error == 0)
                        {
                            p.responseTime = rt;	// 命令詢問往返時間
                            p.rec = rec;			// DCON module回傳的字串參數

                            #region analyze the data					
                            if (rec[0] == '!')
                            {
                                // Uses the same 8-character field as the frequency reader, so at
                                // least 11 reply characters are needed.
                                temper = Convert.ToSingle(rec.Substring(3, 8), Var.provider);
                                error = 0;
                            }
                            else
                            {
                                error = 12;
                            }
                            #endregion
                        }
                    }
                }

                else
                {
                    return 17;
                }
            }
            else
                error = 13;
            return error;
        }

        /************************************************
        * 功能：取得VW-8KM 特定振動感測板 區域的即時溫度 (RTD)
        * 參數：
        *      IN:  io 物件
        *           p  命令歷史記錄物件
        *           bIndex 振動感測模組 Index
        *           chIndex 區域 Index (0.1.2 對應 A.B.C)
        *       OUT:error Error Return Value = 0:The command success.
        *                     others:fail
        *           temper 溫度
        ************************************************/
        public static short GetVW_Board_Ch_RTD(CIO io, ref CmdDebug p, short bIndex, short chIndex, ref float temper)
        {
            short rn = 0;				        // 實際收到的字串資料長度
            short rt = 0;				        // 命令往返時間
            short error = 0;				    // error
            string rec = string.Empty;           //接收資料
            p.cmdType = 10;			             // Command Type (0:get 1:set 2:other)
            if (io.useProtocol < 1)
            {
                string cmd = string.Empty;		     // 命令
                // 判別出VW的模組是否與原命令使用的模組為同一模組
                if (io.module.moduleType == -1)
                {
                    // T1 selects the RTD temperature rather than the thermistor (T0); the rest of
                    // the exchange is identical.
                    cmd = string.Format("#{0:X2}T1{1:X1}{2:X1}", io.netAddress, bIndex, chIndex);
                    p.cmd = cmd;
                   
                    if (io.isOffline)
                    {
                        error = 0;
                        temper = 0.0f;
                    }
                    else
                    {
                        error = io.doDCONCmd(p, ref rn, cmd, ref rec, ref rt);
                        if (error == 0)
                        {
                            p.responseTime = rt;	// 命令詢問往返時間
                            p.rec = rec;			// DCON module回傳的字串參數

                            #region analyze the data					
                            if (rec[0] == '!')
                            {
                                // Same 8-character field after '!' and the address as the
                                // thermistor reading.
                                temper = Convert.ToSingle(rec.Substring(3, 8), Var.provider);
                                error = 0;
                            }
                            else
                            {
                                error = 12;
                            }
                            #endregion
                        }
                    }
                }
                else
                {
                    return 17;
                }
            }
            else
                error = 13;
            return error;
        }
        /************************************************
        * 功能：取得VW-8KM 特定振動感測板 區域的即時電阻 (RTD)
        * 參數：
        *      IN:  io 物件
        *           p  命令歷史記錄物件
        *           bIndex 振動感測模組 Index
        *           chIndex 區域 Index (0.1.2 對應 A.B.C)
        *       OUT:error Error Return Value = 0:The command success.
        *                     others:fail
        *           ohm 電阻
        ************************************************/
        public static short GetVW_Board_Ch_Registor(CIO io, ref CmdDebug p, short bIndex, short chIndex, ref float ohm)
        {
            short rn = 0;				        // 實際收到的字串資料長度
            short rt = 0;				        // 命令往返時間
            short error = 0;				    // error
            string rec = string.Empty;           //接收資料
            p.cmdType = 10;			             // Command Type (0:get 1:set 2:other)
            if (io.useProtocol < 1)
            {
                string cmd = string.Empty;		     // 命令
                // 判別出VW的模組是否與原命令使用的模組為同一模組
                if (io.module.moduleType == -1)
                {
                    // O0 requests the RTD resistance, e.g. "#01O021" for netAddress 1, board 2,
                    // area 1.
                    cmd = string.Format("#{0:X2}O0{1:X1}{2:X1}", io.netAddress, bIndex, chIndex);
                    p.cmd = cmd;
                    
                    if (io.isOffline)
                    {
                        error = 0;
                        ohm = 0.0f;
                    }
                    else
                    {
                        error = io.doDCONCmd(p, ref rn, cmd, ref rec, ref rt);
                        if (error == 0)
                        {
                            p.responseTime = rt;	// 命令詢問往返時間
                            p.rec = rec;			// DCON module回傳的字串參數

                            #region analyze the data					
                            if (rec[0] == '!')
                            {
                                // Unlike the temperature and frequency readers, the resistance
                                // field is 9 characters wide, so the reply needs at least 12
                                // characters.
                                ohm = Convert.ToSingle(rec.Substring(3, 9), Var.provider);
                                error = 0;
                            }
                            else
                            {
                                error = 12;
                            }
                            #endregion
                        }
                    }
                }

                else
                {
                    return 17;
                }
            }
            else
                error = 13;
            // Statuses 0, 12 and 13 and any doDCONCmd failure reach this return; 17 leaves
            // earlier.
            return error;

        }

    }
}
