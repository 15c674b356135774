/*
 * CIO 加入斷線偵測自動重測指令功能
 * 從 UtilityAPI 移出方便項目直接加入
 * 
 * [v3601] 修改回應指令，4017(TT = 41, RA = 55)與 4080(TT = 81, RA = 138) 會因為過於簡單導致回傳值重複的情形，
 *         所以改用回應時間最長的一種設定值來討論，4080的設定是最複雜、回應時間最長的。
 *         
 * [v3602] 加入 70 系列指令表
 * 
 * [v3603] 修改 F 系列與 D 系列的回應，F 的回應為 AD0ED, D 的回應為 AD0ECD。
 * 
 * [v3604] 為 7050 系列加入 Intra Module Safe Cmd
 * 
 * [v3605] 增加 LostOfflineDetect 比較的彈性，將指令的第一個字母 "~" 代表全字串比較外加末端需等號，而不是 Contain。
 * 
 *  
 * [3.4.1.5] = [v3606] 修改 5417/5418 指令表中的 * 為 24。
 * [3.4.1.5] = [v3607] 修改 5417/5418 cmdStatus 判斷，如果是 (1,-1) 判定為模組故障；如果是 (1,0) 判定為網路故障。
 * 
 * 
 * [4.2.0.0] = [v4201] 修正 7016/7016D/7016P/7016PD 補上對 TT 的判斷。
 * [4.2.0.0] = [v4202] 所有模組皆參考 26x.cs，特別注意所有記得補上 io.hasOfflineCmdList = true; 跟 else io.hasOfflineCmdList = false; 來判斷是否適用，避免其他模組誤判。
 * [4.2.0.0] = [v4203] 修正 7004.cs 5200:* 正確為 40。
 * [4.2.0.0] = [v4204] 加入 7021。
 * [4.2.0.0] = [v4205] 修正 lostoffline 傳回哪個模組報故障。
 * [4.2.0.0] = [v4206] 修正 7024 后轉 7024U/UD，且修正內容。
 * [4.2.0.0] = [v4207] 修改 7015 分為 7015/7015P，7016 分為 7016/7016P/7016D/7016PD
 * [4.2.0.0] = [v4208] 加入 7011/7011P/7011D/7011PD, 7012/7012D/7012F/7012FD, 7013/7013D/7013P/7013PD, 7014/7014D
 * [4.2.0.0] = [v4209] 修正 uadget 7K_OfflineCmd.pas 未相容於 DataType 52 所產生的錯誤。
 * [4.2.0.0] = [v4210] 加入 7016/7016D/7016P/7016PD/7011/7011P/7011D/7011PD/7012/7012D/7012F/7012FD/7013/7013D/7013P/7013PD/7014/7014D/7088D/7002D 的 D 燈號。
 * [4.2.0.0] = [v4211] 加入 7054x/7050x 的分類，這些型號也多了韌體與 7054P 的判斷。
 * 
 * 
 * [4.3.0.3] = [v4301] 修正 7088 多了 RESPONSE_DELAY_TIME 指令。
 * 
 */
using System.Collections.Generic;
namespace LANNOTRA
{
    public static partial class OfflineCmdList
    {

        /// <summary>
        /// Builds the recovery command table for one module by its model ID. The title and command
        /// lists are filled in step, so the title at index i names the command at index i. Once the
        /// table is built, the reply, status and description lists are padded to the same length.
        /// Returns true only when the model has a case below. For any other ID, every list is left
        /// empty.
        /// </summary>
        public static bool Load_7K_OfflineCmd(ref CIO io, bool needNotify)
        {
            // Starts false, so a model that reaches no case never reports a table left over from
            // an earlier call.
            io.hasOfflineCmdList = false;
            // All four lists are replaced rather than cleared. This way, calling the method again
            // for the same io never appends onto an older table.
            io.offlineCmdStatus = new List<int>();
            // The new lists start empty, so every index used below begins at 0. offlineRecList and
            // offlineCmdStatus stay empty through the switch and get filled only by the padding
            // loop at the end, which runs only when a case set hasOfflineCmdList. For an unknown
            // model, all four lists are still empty when the method returns false. Because io is
            // passed by ref, the caller sees these fresh lists and the flag even if CIO is a value
            // type.
            io.offlineRecList = new List<string>();
            io.offlineCmdList = new List<string>();
            io.offlineTitleList = new List<string>();

            // The match is exact and case-sensitive on io.module.ID. A new variant suffix must be
            // listed as its own case label, or it falls through to default and gets no table.
            switch(io.module.ID)
            {
                // C# does not let one case body run on into the next, so stacking labels like
                // these four is the only way for several IDs to share a table. For this group the
                // size depends on TT and hasDelayTime. With TT other than 81 and no delay flag,
                // the table holds 19 entries: MODULE_CONFIG, three trigger entries and fifteen
                // counter and alarm entries. With TT 81 it holds 4. The delay flag adds one more
                // entry, at index 19 or index 4.
                case "7080":
                case "7080B":
                case "7080BD":
                case "7080D":
                    // Each title is added right before its command. Adding one without the other
                    // shifts every later pair out of line.
                    io.hasOfflineCmdList = true;                     
                    // When TT is 81, the MODULE_CONFIG string differs and the long counter block
                    // below is skipped. This keeps the table matched to the mode the module
                    // reports.
                    if(io.TT == 81)
                    {                        
                        // Both branches add the title MODULE_CONFIG at index 0; only the command
                        // string differs ("2501510A0021F" here, "2501500A0021F" in the else
                        // branch). So for every 7080 variant, index 0 is MODULE_CONFIG whatever TT
                        // is, and only the text sent changes.
                        io.offlineTitleList.Add("MODULE_CONFIG");
                        io.offlineCmdList.Add("2501510A0021F");
                    }
                    else 
                    {
                        io.offlineTitleList.Add("MODULE_CONFIG");
                        // Any TT other than 81, such as 41, takes this branch. Further down, the
                        // same TT value also lets the fifteen-entry counter block run, so these
                        // two checks always choose the long layout together.
                        io.offlineCmdList.Add("2501500A0021F");
                    }

                    // The three trigger-level entries are added on both TT paths, so they always
                    // sit at indices 1, 2 and 3. Adding a new entry before them would shift every
                    // later index for this model, including the counter block and the delay entry.
                    io.offlineTitleList.Add("INPUT_MODE");
                    io.offlineCmdList.Add("24B021F");                    
                    io.offlineTitleList.Add("LOW_TRIGGER_LEVEL");
                    io.offlineCmdList.Add("241L0821F");                    
                    io.offlineTitleList.Add("HIGH_TRIGGER_LEVEL");
                    io.offlineCmdList.Add("241H2421F");                    

                    // This block is the reverse of the TT check above. With TT 81, the table ends
                    // after the three trigger commands, plus the delay command if it applies.
                    if (io.TT != 81)
                    {
                        // FILTER_STATUS lands at index 4 when this block runs. The block adds
                        // fifteen entries in a fixed order at indices 4 to 18. Channel 0 and
                        // channel 1 entries of each kind sit side by side, for example
                        // CH0_MAX_COUNTER at 7 and CH1_MAX_COUNTER at 8.
                        io.offlineTitleList.Add("FILTER_STATUS");
                        io.offlineCmdList.Add("244121F");
                        io.offlineTitleList.Add("LOW_LEVEL_MIN_WIDTH");
                        io.offlineCmdList.Add("240L0000221F");
                        io.offlineTitleList.Add("HIGH_LEVEL_MAX_WIDTH");
                        io.offlineCmdList.Add("240H0000221F");
                        io.offlineTitleList.Add("CH0_MAX_COUNTER");
                        io.offlineCmdList.Add("2430FFFFFFFF21F");
                        io.offlineTitleList.Add("CH1_MAX_COUNTER");
                        io.offlineCmdList.Add("2431FFFFFFFF21F");
                        // The preset entries use "40P" followed by the channel digit, and the
                        // max-counter entries above use "243" followed by the channel digit. The
                        // 7083, 7084 and 7088 tables repeat the same strings under the same
                        // titles, so a change to one of these strings has to be matched in each of
                        // those cases.
                        io.offlineTitleList.Add("CH0_PRESET_COUNTER");
                        io.offlineCmdList.Add("40P00000000021F");
                        io.offlineTitleList.Add("CH1_PRESET_COUNTER");
                        io.offlineCmdList.Add("40P10000000021F");
                        io.offlineTitleList.Add("CH0_COUNT_STATUS");
                        io.offlineCmdList.Add("2450121F");
                        io.offlineTitleList.Add("CH1_COUNT_STATUS");
                        io.offlineCmdList.Add("2451121F");
                        io.offlineTitleList.Add("GATE_MODE");
                        io.offlineCmdList.Add("24A221F");
                        // CF_ALARM_MODE uses a "7E" prefix, unlike the "24" and "40" entries
                        // around it. The two per-channel alarm values after it differ in the
                        // letters after "40" ("PA" for channel 0, "SA" for channel 1), not in a
                        // channel digit. The two alarm-status entries after those differ in their
                        // last digit before "21F".
                        io.offlineTitleList.Add("CF_ALARM_MODE");
                        io.offlineCmdList.Add("7EA021F");
                        io.offlineTitleList.Add("CH0_CF_ALARM_VALUE");
                        io.offlineCmdList.Add("40PAFFFFFFFF21F");
                        io.offlineTitleList.Add("CH1_CF_ALARM_VALUE");
                        io.offlineCmdList.Add("40SAFFFFFFFF21F");
                        io.offlineTitleList.Add("CH0_CF_ALARM_STATUS");
                        io.offlineCmdList.Add("40DA021F");
                        io.offlineTitleList.Add("CH1_CF_ALARM_STATUS");
                        io.offlineCmdList.Add("40DA121F");                 
                    }

                    // The delay command is appended only for modules flagged with hasDelayTime. In
                    // most cases it is the last entry, so the earlier indices are the same whether
                    // or not it is present.
                    if (io.hasDelayTime)
                    {
                        // RESPONSE_DELAY_TIME ends in "W", like the thermocouple-open command of
                        // 7018R, while most commands in this method end in "F". Every case that
                        // adds this title uses the same string "7ERD0021W", so the delay entry's
                        // text never depends on the model.
                        io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                        io.offlineCmdList.Add("7ERD0021W");                        
                    }

                break;
                // All four 7083 variants share one table. The three channels differ only in the
                // channel digit after the command prefix.
                case "7083":
                case "7083B":
                case "7083BD":
                case "7083D":
                    // The 7083 table has a fixed layout of seven entries: index 0 is
                    // MODULE_CONFIG, 1 to 3 are the channel presets, and 4 to 6 are the encoder
                    // modes. When hasDelayTime is set, RESPONSE_DELAY_TIME follows at index 7.
                    // There is no TT check here, so MODULE_CONFIG is always "2501500A0021F", the
                    // same as the non-81 branch of 7080.
                    io.hasOfflineCmdList = true;
                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("2501500A0021F");
                    io.offlineTitleList.Add("CH0_PRESET_COUNTER");
                    io.offlineCmdList.Add("40P00000000021F");
                    io.offlineTitleList.Add("CH1_PRESET_COUNTER");
                    io.offlineCmdList.Add("40P10000000021F");
                    io.offlineTitleList.Add("CH2_PRESET_COUNTER");
                    io.offlineCmdList.Add("40P20000000021F");
                    // Encoder modes come after all three presets instead of being interleaved per
                    // channel. That puts CH0_ENCODER_MODE at index 4, not 2, and adding a fourth
                    // preset would push all three encoder entries down by one.
                    io.offlineTitleList.Add("CH0_ENCODER_MODE");
                    io.offlineCmdList.Add("24D0021F");
                    io.offlineTitleList.Add("CH1_ENCODER_MODE");
                    io.offlineCmdList.Add("24D1021F");
                    io.offlineTitleList.Add("CH2_ENCODER_MODE");
                    io.offlineCmdList.Add("24D2021F");
                    if (io.hasDelayTime)
                    {
                        io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                        io.offlineCmdList.Add("7ERD0021W");                        
                    }
                break;
                // Eight channels, numbered 0 to 7. Each per-channel group repeats the same string,
                // with only the channel digit changing.
                case "7084":
                    // The 7084 table always holds 48 entries, or 49 with hasDelayTime. The layout
                    // is: 0 MODULE_CONFIG, 1 to 8 input ranges, 9 MODULE_XOR, 10 FILTER_STATUS, 11
                    // to 18 low-pass filter times, 19 to 21 the three frequency and overflow
                    // settings, 22 to 29 max counters, 30 to 37 presets, 38 ENABLE_COUNTSTATUS, 39
                    // to 46 resets, 47 BATTERY_BACKUP_STATUS, and 48 the optional delay entry.
                    io.hasOfflineCmdList = true;
                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("2501500A0021F");
                    // Every range command here ends in "R5021F" after the channel digit. Other
                    // models use the same "247C" prefix with a different ending after R, for
                    // example "R0821F" for 7019 and "R2021F" for 7015. A range string therefore
                    // cannot be copied from one model's case into another's.
                    io.offlineTitleList.Add("CH0_INPUT_RANGE");
                    io.offlineCmdList.Add("247C0R5021F");
                    io.offlineTitleList.Add("CH1_INPUT_RANGE");
                    io.offlineCmdList.Add("247C1R5021F");
                    io.offlineTitleList.Add("CH2_INPUT_RANGE");
                    io.offlineCmdList.Add("247C2R5021F");
                    io.offlineTitleList.Add("CH3_INPUT_RANGE");
                    io.offlineCmdList.Add("247C3R5021F");
                    io.offlineTitleList.Add("CH4_INPUT_RANGE");
                    io.offlineCmdList.Add("247C4R5021F");
                    io.offlineTitleList.Add("CH5_INPUT_RANGE");
                    io.offlineCmdList.Add("247C5R5021F");
                    io.offlineTitleList.Add("CH6_INPUT_RANGE");
                    io.offlineCmdList.Add("247C6R5021F");
                    io.offlineTitleList.Add("CH7_INPUT_RANGE");
                    io.offlineCmdList.Add("247C7R5021F");
                    io.offlineTitleList.Add("MODULE_XOR");
                    io.offlineCmdList.Add("24X0021F");
                    io.offlineTitleList.Add("FILTER_STATUS");
                    io.offlineCmdList.Add("2440021F");
                    // The low-pass filter commands change only in the fourth character, which goes
                    // from "2400" to "2407"; the rest of the string is the same.
                    // CH0_LOWPASS_FILTERTIME lands at index 11, right after FILTER_STATUS at index
                    // 10.
                    io.offlineTitleList.Add("CH0_LOWPASS_FILTERTIME");
                    io.offlineCmdList.Add("24000000121F");
                    io.offlineTitleList.Add("CH1_LOWPASS_FILTERTIME");
                    io.offlineCmdList.Add("24010000121F");
                    io.offlineTitleList.Add("CH2_LOWPASS_FILTERTIME");
                    io.offlineCmdList.Add("24020000121F");
                    io.offlineTitleList.Add("CH3_LOWPASS_FILTERTIME");
                    io.offlineCmdList.Add("24030000121F");
                    io.offlineTitleList.Add("CH4_LOWPASS_FILTERTIME");
                    io.offlineCmdList.Add("24040000121F");
                    io.offlineTitleList.Add("CH5_LOWPASS_FILTERTIME");
                    io.offlineCmdList.Add("24050000121F");
                    io.offlineTitleList.Add("CH6_LOWPASS_FILTERTIME");
                    io.offlineCmdList.Add("24060000121F");
                    io.offlineTitleList.Add("CH7_LOWPASS_FILTERTIME");
                    io.offlineCmdList.Add("24070000121F");
                    // These three module-level settings sit between the filter times and the max
                    // counters, at indices 19, 20 and 21. None of them is per channel, so each
                    // appears once in the table.
                    io.offlineTitleList.Add("MODULE_FREQMODE");
                    io.offlineCmdList.Add("40FH0021F");
                    io.offlineTitleList.Add("MODULE_FREQTIMEOUT");
                    io.offlineCmdList.Add("40FT0A21F");
                    io.offlineTitleList.Add("MODULE_STOPONOVERFLOW");
                    io.offlineCmdList.Add("40SCFF21F");
                    // The max counters occupy indices 22 to 29. They use the same "243" plus
                    // channel-digit strings that 7080 and 7088 send under the same titles.
                    io.offlineTitleList.Add("CH0_MAX_COUNTER");
                    io.offlineCmdList.Add("2430FFFFFFFF21F");
                    io.offlineTitleList.Add("CH1_MAX_COUNTER");
                    io.offlineCmdList.Add("2431FFFFFFFF21F");
                    io.offlineTitleList.Add("CH2_MAX_COUNTER");
                    io.offlineCmdList.Add("2432FFFFFFFF21F");
                    io.offlineTitleList.Add("CH3_MAX_COUNTER");
                    io.offlineCmdList.Add("2433FFFFFFFF21F");
                    io.offlineTitleList.Add("CH4_MAX_COUNTER");
                    io.offlineCmdList.Add("2434FFFFFFFF21F");
                    io.offlineTitleList.Add("CH5_MAX_COUNTER");
                    io.offlineCmdList.Add("2435FFFFFFFF21F");
                    io.offlineTitleList.Add("CH6_MAX_COUNTER");
                    io.offlineCmdList.Add("2436FFFFFFFF21F");
                    io.offlineTitleList.Add("CH7_MAX_COUNTER");
                    io.offlineCmdList.Add("2437FFFFFFFF21F");
                    // The presets occupy indices 30 to 37, directly after the max counters, with
                    // CH7_PRESET_COUNTER at 37 just before ENABLE_COUNTSTATUS.
                    io.offlineTitleList.Add("CH0_PRESET_COUNTER");
                    io.offlineCmdList.Add("40P00000000021F");
                    io.offlineTitleList.Add("CH1_PRESET_COUNTER");
                    io.offlineCmdList.Add("40P10000000021F");
                    io.offlineTitleList.Add("CH2_PRESET_COUNTER");
                    io.offlineCmdList.Add("40P20000000021F");
                    io.offlineTitleList.Add("CH3_PRESET_COUNTER");
                    io.offlineCmdList.Add("40P30000000021F");
                    io.offlineTitleList.Add("CH4_PRESET_COUNTER");
                    io.offlineCmdList.Add("40P40000000021F");
                    io.offlineTitleList.Add("CH5_PRESET_COUNTER");
                    io.offlineCmdList.Add("40P50000000021F");
                    io.offlineTitleList.Add("CH6_PRESET_COUNTER");
                    io.offlineCmdList.Add("40P60000000021F");
                    io.offlineTitleList.Add("CH7_PRESET_COUNTER");
                    io.offlineCmdList.Add("40P70000000021F");
                    // Among the 7084 entries, ENABLE_COUNTSTATUS sits between the preset and reset
                    // groups. Keep that order if channels are added, because indices are shared
                    // with the reply and status lists.
                    io.offlineTitleList.Add("ENABLE_COUNTSTATUS");
                    io.offlineCmdList.Add("245FF21F");
                    // The eight reset entries use the short form "246", then the channel digit,
                    // then "21F". CH0_RESET_COUNTER is at index 39 and CH7_RESET_COUNTER at index
                    // 46.
                    io.offlineTitleList.Add("CH0_RESET_COUNTER");
                    io.offlineCmdList.Add("246021F");
                    io.offlineTitleList.Add("CH1_RESET_COUNTER");
                    io.offlineCmdList.Add("246121F");
                    io.offlineTitleList.Add("CH2_RESET_COUNTER");
                    io.offlineCmdList.Add("246221F");
                    io.offlineTitleList.Add("CH3_RESET_COUNTER");
                    io.offlineCmdList.Add("246321F");
                    io.offlineTitleList.Add("CH4_RESET_COUNTER");
                    io.offlineCmdList.Add("246421F");
                    io.offlineTitleList.Add("CH5_RESET_COUNTER");
                    io.offlineCmdList.Add("246521F");
                    io.offlineTitleList.Add("CH6_RESET_COUNTER");
                    io.offlineCmdList.Add("246621F");
                    io.offlineTitleList.Add("CH7_RESET_COUNTER");
                    io.offlineCmdList.Add("246721F");
                    // For 7084, BATTERY_BACKUP_STATUS is always added, at index 47. The 7024U and
                    // 7028 cases add the same title and string only past a firmware or hVersion
                    // threshold, so there the entry depends on the version the module reports.
                    io.offlineTitleList.Add("BATTERY_BACKUP_STATUS");
                    io.offlineCmdList.Add("40BB0021F");
                    if (io.hasDelayTime)
                    {
                        io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                        io.offlineCmdList.Add("7ERD0021W");                        
                    }
                break;
                // 7088 and 7088D share every entry except SET_LED_MODE, which is added further
                // down for the D variant only.
                case "7088":
                case "7088D":
                    // Both IDs start from a base of 78 entries: 0 MODULE_CONFIG, 1
                    // CHANNEL_ENABLE_STATUS, 2 DI_REVERSE, 3 to 10 max counters, 11 to 18 presets,
                    // 19 to 26 resets, 27 to 74 six PWM groups of eight, 75 and 76 the watchdog
                    // pair, and 77 SAVE_PWM. For 7088D, SET_LED_MODE takes index 78 and
                    // RESPONSE_DELAY_TIME goes to 79. For 7088, the delay entry is at 78.
                    io.hasOfflineCmdList = true;
                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("2501500A0021F");
                    // The command for CHANNEL_ENABLE_STATUS is the same string that the 7084 table
                    // sends as ENABLE_COUNTSTATUS. The command text alone does not say which
                    // setting an entry stands for; the title at the same index does.
                    io.offlineTitleList.Add("CHANNEL_ENABLE_STATUS");
                    io.offlineCmdList.Add("245FF21F");
                    io.offlineTitleList.Add("DI_REVERSE");
                    io.offlineCmdList.Add("7ED0021F");
                    // The max counters occupy indices 3 to 10. They come after DI_REVERSE rather
                    // than straight after MODULE_CONFIG as in 7084, so the same title sits at a
                    // different index in the two tables.
                    io.offlineTitleList.Add("CH0_MAX_COUNTER");
                    io.offlineCmdList.Add("2430FFFFFFFF21F");
                    io.offlineTitleList.Add("CH1_MAX_COUNTER");
                    io.offlineCmdList.Add("2431FFFFFFFF21F");
                    io.offlineTitleList.Add("CH2_MAX_COUNTER");
                    io.offlineCmdList.Add("2432FFFFFFFF21F");
                    io.offlineTitleList.Add("CH3_MAX_COUNTER");
                    io.offlineCmdList.Add("2433FFFFFFFF21F");
                    io.offlineTitleList.Add("CH4_MAX_COUNTER");
                    io.offlineCmdList.Add("2434FFFFFFFF21F");
                    io.offlineTitleList.Add("CH5_MAX_COUNTER");
                    io.offlineCmdList.Add("2435FFFFFFFF21F");
                    io.offlineTitleList.Add("CH6_MAX_COUNTER");
                    io.offlineCmdList.Add("2436FFFFFFFF21F");
                    io.offlineTitleList.Add("CH7_MAX_COUNTER");
                    io.offlineCmdList.Add("2437FFFFFFFF21F");
                    // The presets occupy indices 11 to 18, using the same strings as 7084's
                    // presets.
                    io.offlineTitleList.Add("CH0_PRESET_COUNTER");
                    io.offlineCmdList.Add("40P00000000021F");
                    io.offlineTitleList.Add("CH1_PRESET_COUNTER");
                    io.offlineCmdList.Add("40P10000000021F");
                    io.offlineTitleList.Add("CH2_PRESET_COUNTER");
                    io.offlineCmdList.Add("40P20000000021F");
                    io.offlineTitleList.Add("CH3_PRESET_COUNTER");
                    io.offlineCmdList.Add("40P30000000021F");
                    io.offlineTitleList.Add("CH4_PRESET_COUNTER");
                    io.offlineCmdList.Add("40P40000000021F");
                    io.offlineTitleList.Add("CH5_PRESET_COUNTER");
                    io.offlineCmdList.Add("40P50000000021F");
                    io.offlineTitleList.Add("CH6_PRESET_COUNTER");
                    io.offlineCmdList.Add("40P60000000021F");
                    io.offlineTitleList.Add("CH7_PRESET_COUNTER");
                    io.offlineCmdList.Add("40P70000000021F");
                    // Unlike 7084, no ENABLE_COUNTSTATUS entry sits between the presets and the
                    // resets here. CH0_RESET_COUNTER follows CH7_PRESET_COUNTER directly, at index
                    // 19.
                    io.offlineTitleList.Add("CH0_RESET_COUNTER");
                    io.offlineCmdList.Add("246021F");
                    io.offlineTitleList.Add("CH1_RESET_COUNTER");
                    io.offlineCmdList.Add("246121F");
                    io.offlineTitleList.Add("CH2_RESET_COUNTER");
                    io.offlineCmdList.Add("246221F");
                    io.offlineTitleList.Add("CH3_RESET_COUNTER");
                    io.offlineCmdList.Add("246321F");
                    io.offlineTitleList.Add("CH4_RESET_COUNTER");
                    io.offlineCmdList.Add("246421F");
                    io.offlineTitleList.Add("CH5_RESET_COUNTER");
                    io.offlineCmdList.Add("246521F");
                    io.offlineTitleList.Add("CH6_RESET_COUNTER");
                    io.offlineCmdList.Add("246621F");
                    io.offlineTitleList.Add("CH7_RESET_COUNTER");
                    io.offlineCmdList.Add("246721F");
                    // The PWM entries are grouped by setting, not by channel: all eight
                    // frequencies first, then all eight duties, and so on. CH0_PWM_FREQUENCY is at
                    // index 27. Channel n of group g, with g counting from 0 for frequency, is at
                    // 27 + 8g + n, so CH3_PWM_DUTY is at 27 + 8 + 3 = 38.
                    io.offlineTitleList.Add("CH0_PWM_FREQUENCY");
                    io.offlineCmdList.Add("24C0F00100021F");
                    io.offlineTitleList.Add("CH1_PWM_FREQUENCY");
                    io.offlineCmdList.Add("24C1F00100021F");
                    io.offlineTitleList.Add("CH2_PWM_FREQUENCY");
                    io.offlineCmdList.Add("24C2F00100021F");
                    io.offlineTitleList.Add("CH3_PWM_FREQUENCY");
                    io.offlineCmdList.Add("24C3F00100021F");
                    io.offlineTitleList.Add("CH4_PWM_FREQUENCY");
                    io.offlineCmdList.Add("24C4F00100021F");
                    io.offlineTitleList.Add("CH5_PWM_FREQUENCY");
                    io.offlineCmdList.Add("24C5F00100021F");
                    io.offlineTitleList.Add("CH6_PWM_FREQUENCY");
                    io.offlineCmdList.Add("24C6F00100021F");
                    io.offlineTitleList.Add("CH7_PWM_FREQUENCY");
                    io.offlineCmdList.Add("24C7F00100021F");
                    // The duties occupy indices 35 to 42. All eight duty strings are the same
                    // except for the channel digit after "24C", and each contains a decimal point,
                    // unlike the all-digit frequency strings before them.
                    io.offlineTitleList.Add("CH0_PWM_DUTY");
                    io.offlineCmdList.Add("24C0D50.021F");
                    io.offlineTitleList.Add("CH1_PWM_DUTY");
                    io.offlineCmdList.Add("24C1D50.021F");
                    io.offlineTitleList.Add("CH2_PWM_DUTY");
                    io.offlineCmdList.Add("24C2D50.021F");
                    io.offlineTitleList.Add("CH3_PWM_DUTY");
                    io.offlineCmdList.Add("24C3D50.021F");
                    io.offlineTitleList.Add("CH4_PWM_DUTY");
                    io.offlineCmdList.Add("24C4D50.021F");
                    io.offlineTitleList.Add("CH5_PWM_DUTY");
                    io.offlineCmdList.Add("24C5D50.021F");
                    io.offlineTitleList.Add("CH6_PWM_DUTY");
                    io.offlineCmdList.Add("24C6D50.021F");
                    io.offlineTitleList.Add("CH7_PWM_DUTY");
                    io.offlineCmdList.Add("24C7D50.021F");
                    // The pulse counts occupy indices 43 to 50. The 708816 case repeats this group
                    // for sixteen channels, and there the same title sits at a different index:
                    // CH0_PWM_PULSECNT is 33 in that table.
                    io.offlineTitleList.Add("CH0_PWM_PULSECNT");
                    io.offlineCmdList.Add("24C0P000121F");
                    io.offlineTitleList.Add("CH1_PWM_PULSECNT");
                    io.offlineCmdList.Add("24C1P000121F");
                    io.offlineTitleList.Add("CH2_PWM_PULSECNT");
                    io.offlineCmdList.Add("24C2P000121F");
                    io.offlineTitleList.Add("CH3_PWM_PULSECNT");
                    io.offlineCmdList.Add("24C3P000121F");
                    io.offlineTitleList.Add("CH4_PWM_PULSECNT");
                    io.offlineCmdList.Add("24C4P000121F");
                    io.offlineTitleList.Add("CH5_PWM_PULSECNT");
                    io.offlineCmdList.Add("24C5P000121F");
                    io.offlineTitleList.Add("CH6_PWM_PULSECNT");
                    io.offlineCmdList.Add("24C6P000121F");
                    io.offlineTitleList.Add("CH7_PWM_PULSECNT");
                    io.offlineCmdList.Add("24C7P000121F");
                    // The pulse modes occupy indices 51 to 58. Within these three short groups,
                    // only the letter after the channel digit tells them apart: M here, then T and
                    // N in the next two.
                    io.offlineTitleList.Add("CH0_PWM_PULSEMODE");
                    io.offlineCmdList.Add("24C0M021F");
                    io.offlineTitleList.Add("CH1_PWM_PULSEMODE");
                    io.offlineCmdList.Add("24C1M021F");
                    io.offlineTitleList.Add("CH2_PWM_PULSEMODE");
                    io.offlineCmdList.Add("24C2M021F");
                    io.offlineTitleList.Add("CH3_PWM_PULSEMODE");
                    io.offlineCmdList.Add("24C3M021F");
                    io.offlineTitleList.Add("CH4_PWM_PULSEMODE");
                    io.offlineCmdList.Add("24C4M021F");
                    io.offlineTitleList.Add("CH5_PWM_PULSEMODE");
                    io.offlineCmdList.Add("24C5M021F");
                    io.offlineTitleList.Add("CH6_PWM_PULSEMODE");
                    io.offlineCmdList.Add("24C6M021F");
                    io.offlineTitleList.Add("CH7_PWM_PULSEMODE");
                    io.offlineCmdList.Add("24C7M021F");
                    // The trigger states occupy indices 59 to 66. The 708816 table has no
                    // PWM_TRIGSTATE entries, so there the sync-state group follows the pulse modes
                    // directly.
                    io.offlineTitleList.Add("CH0_PWM_TRIGSTATE");
                    io.offlineCmdList.Add("24C0T021F");
                    io.offlineTitleList.Add("CH1_PWM_TRIGSTATE");
                    io.offlineCmdList.Add("24C1T021F");
                    io.offlineTitleList.Add("CH2_PWM_TRIGSTATE");
                    io.offlineCmdList.Add("24C2T021F");
                    io.offlineTitleList.Add("CH3_PWM_TRIGSTATE");
                    io.offlineCmdList.Add("24C3T021F");
                    io.offlineTitleList.Add("CH4_PWM_TRIGSTATE");
                    io.offlineCmdList.Add("24C4T021F");
                    io.offlineTitleList.Add("CH5_PWM_TRIGSTATE");
                    io.offlineCmdList.Add("24C5T021F");
                    io.offlineTitleList.Add("CH6_PWM_TRIGSTATE");
                    io.offlineCmdList.Add("24C6T021F");
                    io.offlineTitleList.Add("CH7_PWM_TRIGSTATE");
                    io.offlineCmdList.Add("24C7T021F");
                    // The sync states occupy indices 67 to 74. This is the last per-channel group
                    // before the watchdog pair at 75 and 76.
                    io.offlineTitleList.Add("CH0_PWM_SYNCSTATE");
                    io.offlineCmdList.Add("24C0N021F");
                    io.offlineTitleList.Add("CH1_PWM_SYNCSTATE");
                    io.offlineCmdList.Add("24C1N021F");
                    io.offlineTitleList.Add("CH2_PWM_SYNCSTATE");
                    io.offlineCmdList.Add("24C2N021F");
                    io.offlineTitleList.Add("CH3_PWM_SYNCSTATE");
                    io.offlineCmdList.Add("24C3N021F");
                    io.offlineTitleList.Add("CH4_PWM_SYNCSTATE");
                    io.offlineCmdList.Add("24C4N021F");
                    io.offlineTitleList.Add("CH5_PWM_SYNCSTATE");
                    io.offlineCmdList.Add("24C5N021F");
                    io.offlineTitleList.Add("CH6_PWM_SYNCSTATE");
                    io.offlineCmdList.Add("24C6N021F");
                    io.offlineTitleList.Add("CH7_PWM_SYNCSTATE");
                    io.offlineCmdList.Add("24C7N021F");
                    // The watchdog timer is set before its flag is cleared, and SAVE_PWM comes
                    // after all per-channel PWM entries, so the save follows the values it stores.
                    io.offlineTitleList.Add("SET_WDT_STATUS_TIMER");
                    io.offlineCmdList.Add("7E30FF21F");
                    io.offlineTitleList.Add("CLEAR_WDT_FLAG");
                    io.offlineCmdList.Add("7E121F");
                    io.offlineTitleList.Add("SAVE_PWM");
                    io.offlineCmdList.Add("24W21F");
                    // Compares against the full ID, so only 7088D gets the LED entry; 7088 does
                    // not.
                    if (io.module.ID == "7088D")
                    {
                        // "248121F" is the same SET_LED_MODE string used by the D variants of 7011
                        // to 7014 and 7033. Those cases choose it with IndexOf("D"), while this
                        // case uses an exact comparison against one ID.
                        io.offlineTitleList.Add("SET_LED_MODE");
                        io.offlineCmdList.Add("248121F");
                    }
                    if (io.hasDelayTime)
                    {
                        io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                        io.offlineCmdList.Add("7ERD0021W");                        
                    }
                break;
                // Sixteen channels. The channel index is written as one hex digit, so CH10 through
                // CH15 use A through F. For example, CH10's frequency command is "24CAF00100021F".
                case "708816":
                    // The 708816 table has 82 entries, or 83 with hasDelayTime. Index 0 is
                    // MODULE_CONFIG, followed by five PWM groups of sixteen: frequency 1 to 16,
                    // duty 17 to 32, pulse count 33 to 48, pulse mode 49 to 64 and sync state 65
                    // to 80. SAVE_PWM is at 81. Unlike 7088, there are no counter, reset,
                    // trigger-state, DI_REVERSE or watchdog entries.
                    io.hasOfflineCmdList = true;
                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("2501500A0021F");
                    // Channel n of group g sits at index 1 + 16g + n. For example, CH12_PWM_DUTY
                    // has g = 1 and n = 12, so it is at 1 + 16 + 12 = 29. Its command is
                    // "24CCD50.021F", where the second C is the channel digit for 12.
                    io.offlineTitleList.Add("CH0_PWM_FREQUENCY");
                    io.offlineCmdList.Add("24C0F00100021F");
                    io.offlineTitleList.Add("CH1_PWM_FREQUENCY");
                    io.offlineCmdList.Add("24C1F00100021F");
                    io.offlineTitleList.Add("CH2_PWM_FREQUENCY");
                    io.offlineCmdList.Add("24C2F00100021F");
                    io.offlineTitleList.Add("CH3_PWM_FREQUENCY");
                    io.offlineCmdList.Add("24C3F00100021F");
                    io.offlineTitleList.Add("CH4_PWM_FREQUENCY");
                    io.offlineCmdList.Add("24C4F00100021F");
                    io.offlineTitleList.Add("CH5_PWM_FREQUENCY");
                    io.offlineCmdList.Add("24C5F00100021F");
                    io.offlineTitleList.Add("CH6_PWM_FREQUENCY");
                    io.offlineCmdList.Add("24C6F00100021F");
                    io.offlineTitleList.Add("CH7_PWM_FREQUENCY");
                    io.offlineCmdList.Add("24C7F00100021F");
                    io.offlineTitleList.Add("CH8_PWM_FREQUENCY");
                    io.offlineCmdList.Add("24C8F00100021F");
                    io.offlineTitleList.Add("CH9_PWM_FREQUENCY");
                    io.offlineCmdList.Add("24C9F00100021F");
                    io.offlineTitleList.Add("CH10_PWM_FREQUENCY");
                    io.offlineCmdList.Add("24CAF00100021F");
                    io.offlineTitleList.Add("CH11_PWM_FREQUENCY");
                    io.offlineCmdList.Add("24CBF00100021F");
                    io.offlineTitleList.Add("CH12_PWM_FREQUENCY");
                    io.offlineCmdList.Add("24CCF00100021F");
                    io.offlineTitleList.Add("CH13_PWM_FREQUENCY");
                    io.offlineCmdList.Add("24CDF00100021F");
                    io.offlineTitleList.Add("CH14_PWM_FREQUENCY");
                    io.offlineCmdList.Add("24CEF00100021F");
                    io.offlineTitleList.Add("CH15_PWM_FREQUENCY");
                    io.offlineCmdList.Add("24CFF00100021F");
                    io.offlineTitleList.Add("CH0_PWM_DUTY");
                    io.offlineCmdList.Add("24C0D50.021F");
                    io.offlineTitleList.Add("CH1_PWM_DUTY");
                    io.offlineCmdList.Add("24C1D50.021F");
                    io.offlineTitleList.Add("CH2_PWM_DUTY");
                    io.offlineCmdList.Add("24C2D50.021F");
                    io.offlineTitleList.Add("CH3_PWM_DUTY");
                    io.offlineCmdList.Add("24C3D50.021F");
                    io.offlineTitleList.Add("CH4_PWM_DUTY");
                    io.offlineCmdList.Add("24C4D50.021F");
                    io.offlineTitleList.Add("CH5_PWM_DUTY");
                    io.offlineCmdList.Add("24C5D50.021F");
                    io.offlineTitleList.Add("CH6_PWM_DUTY");
                    io.offlineCmdList.Add("24C6D50.021F");
                    io.offlineTitleList.Add("CH7_PWM_DUTY");
                    io.offlineCmdList.Add("24C7D50.021F");
                    io.offlineTitleList.Add("CH8_PWM_DUTY");
                    io.offlineCmdList.Add("24C8D50.021F");
                    io.offlineTitleList.Add("CH9_PWM_DUTY");
                    io.offlineCmdList.Add("24C9D50.021F");
                    io.offlineTitleList.Add("CH10_PWM_DUTY");
                    io.offlineCmdList.Add("24CAD50.021F");
                    io.offlineTitleList.Add("CH11_PWM_DUTY");
                    io.offlineCmdList.Add("24CBD50.021F");
                    io.offlineTitleList.Add("CH12_PWM_DUTY");
                    io.offlineCmdList.Add("24CCD50.021F");
                    io.offlineTitleList.Add("CH13_PWM_DUTY");
                    io.offlineCmdList.Add("24CDD50.021F");
                    io.offlineTitleList.Add("CH14_PWM_DUTY");
                    io.offlineCmdList.Add("24CED50.021F");
                    io.offlineTitleList.Add("CH15_PWM_DUTY");
                    io.offlineCmdList.Add("24CFD50.021F");
                    io.offlineTitleList.Add("CH0_PWM_PULSECNT");
                    io.offlineCmdList.Add("24C0P000121F");
                    io.offlineTitleList.Add("CH1_PWM_PULSECNT");
                    io.offlineCmdList.Add("24C1P000121F");
                    io.offlineTitleList.Add("CH2_PWM_PULSECNT");
                    io.offlineCmdList.Add("24C2P000121F");
                    io.offlineTitleList.Add("CH3_PWM_PULSECNT");
                    io.offlineCmdList.Add("24C3P000121F");
                    io.offlineTitleList.Add("CH4_PWM_PULSECNT");
                    io.offlineCmdList.Add("24C4P000121F");
                    io.offlineTitleList.Add("CH5_PWM_PULSECNT");
                    io.offlineCmdList.Add("24C5P000121F");
                    io.offlineTitleList.Add("CH6_PWM_PULSECNT");
                    io.offlineCmdList.Add("24C6P000121F");
                    io.offlineTitleList.Add("CH7_PWM_PULSECNT");
                    io.offlineCmdList.Add("24C7P000121F");
                    io.offlineTitleList.Add("CH8_PWM_PULSECNT");
                    io.offlineCmdList.Add("24C8P000121F");
                    io.offlineTitleList.Add("CH9_PWM_PULSECNT");
                    io.offlineCmdList.Add("24C9P000121F");
                    io.offlineTitleList.Add("CH10_PWM_PULSECNT");
                    io.offlineCmdList.Add("24CAP000121F");
                    io.offlineTitleList.Add("CH11_PWM_PULSECNT");
                    io.offlineCmdList.Add("24CBP000121F");
                    io.offlineTitleList.Add("CH12_PWM_PULSECNT");
                    io.offlineCmdList.Add("24CCP000121F");
                    io.offlineTitleList.Add("CH13_PWM_PULSECNT");
                    io.offlineCmdList.Add("24CDP000121F");
                    io.offlineTitleList.Add("CH14_PWM_PULSECNT");
                    io.offlineCmdList.Add("24CEP000121F");
                    io.offlineTitleList.Add("CH15_PWM_PULSECNT");
                    io.offlineCmdList.Add("24CFP000121F");
                    io.offlineTitleList.Add("CH0_PWM_PULSEMODE");
                    io.offlineCmdList.Add("24C0M021F");
                    io.offlineTitleList.Add("CH1_PWM_PULSEMODE");
                    io.offlineCmdList.Add("24C1M021F");
                    io.offlineTitleList.Add("CH2_PWM_PULSEMODE");
                    io.offlineCmdList.Add("24C2M021F");
                    io.offlineTitleList.Add("CH3_PWM_PULSEMODE");
                    io.offlineCmdList.Add("24C3M021F");
                    io.offlineTitleList.Add("CH4_PWM_PULSEMODE");
                    io.offlineCmdList.Add("24C4M021F");
                    io.offlineTitleList.Add("CH5_PWM_PULSEMODE");
                    io.offlineCmdList.Add("24C5M021F");
                    io.offlineTitleList.Add("CH6_PWM_PULSEMODE");
                    io.offlineCmdList.Add("24C6M021F");
                    io.offlineTitleList.Add("CH7_PWM_PULSEMODE");
                    io.offlineCmdList.Add("24C7M021F");
                    io.offlineTitleList.Add("CH8_PWM_PULSEMODE");
                    io.offlineCmdList.Add("24C8M021F");
                    io.offlineTitleList.Add("CH9_PWM_PULSEMODE");
                    io.offlineCmdList.Add("24C9M021F");
                    io.offlineTitleList.Add("CH10_PWM_PULSEMODE");
                    io.offlineCmdList.Add("24CAM021F");
                    io.offlineTitleList.Add("CH11_PWM_PULSEMODE");
                    io.offlineCmdList.Add("24CBM021F");
                    io.offlineTitleList.Add("CH12_PWM_PULSEMODE");
                    io.offlineCmdList.Add("24CCM021F");
                    io.offlineTitleList.Add("CH13_PWM_PULSEMODE");
                    io.offlineCmdList.Add("24CDM021F");
                    io.offlineTitleList.Add("CH14_PWM_PULSEMODE");
                    io.offlineCmdList.Add("24CEM021F");
                    io.offlineTitleList.Add("CH15_PWM_PULSEMODE");
                    io.offlineCmdList.Add("24CFM021F");
                    // On this model, the sync commands carry an extra "0" compared with the 7088
                    // form ("24C0N0021F" here, "24C0N021F" there). The two families are not
                    // interchangeable.
                    io.offlineTitleList.Add("CH0_PWM_SYNCSTATE");
                    io.offlineCmdList.Add("24C0N0021F");
                    io.offlineTitleList.Add("CH1_PWM_SYNCSTATE");
                    io.offlineCmdList.Add("24C1N0021F");
                    io.offlineTitleList.Add("CH2_PWM_SYNCSTATE");
                    io.offlineCmdList.Add("24C2N0021F");
                    io.offlineTitleList.Add("CH3_PWM_SYNCSTATE");
                    io.offlineCmdList.Add("24C3N0021F");
                    io.offlineTitleList.Add("CH4_PWM_SYNCSTATE");
                    io.offlineCmdList.Add("24C4N0021F");
                    io.offlineTitleList.Add("CH5_PWM_SYNCSTATE");
                    io.offlineCmdList.Add("24C5N0021F");
                    io.offlineTitleList.Add("CH6_PWM_SYNCSTATE");
                    io.offlineCmdList.Add("24C6N0021F");
                    io.offlineTitleList.Add("CH7_PWM_SYNCSTATE");
                    io.offlineCmdList.Add("24C7N0021F");
                    io.offlineTitleList.Add("CH8_PWM_SYNCSTATE");
                    io.offlineCmdList.Add("24C8N0021F");
                    io.offlineTitleList.Add("CH9_PWM_SYNCSTATE");
                    io.offlineCmdList.Add("24C9N0021F");
                    io.offlineTitleList.Add("CH10_PWM_SYNCSTATE");
                    io.offlineCmdList.Add("24CAN0021F");
                    io.offlineTitleList.Add("CH11_PWM_SYNCSTATE");
                    io.offlineCmdList.Add("24CBN0021F");
                    io.offlineTitleList.Add("CH12_PWM_SYNCSTATE");
                    io.offlineCmdList.Add("24CCN0021F");
                    io.offlineTitleList.Add("CH13_PWM_SYNCSTATE");
                    io.offlineCmdList.Add("24CDN0021F");
                    io.offlineTitleList.Add("CH14_PWM_SYNCSTATE");
                    io.offlineCmdList.Add("24CEN0021F");
                    io.offlineTitleList.Add("CH15_PWM_SYNCSTATE");
                    io.offlineCmdList.Add("24CFN0021F");
                    // SAVE_PWM is at index 81 and uses the same "24W21F" string as 7088. The only
                    // thing that can follow it is the optional delay entry at 82.
                    io.offlineTitleList.Add("SAVE_PWM");
                    io.offlineCmdList.Add("24W21F");
                    if (io.hasDelayTime)
                    {
                        io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                        io.offlineCmdList.Add("7ERD0021W");                        
                    }
                break;
                // 7017 and 7017F differ from 7017C and the others below only in the MODULE_CONFIG
                // string.
                case "7017":
                case "7017F":
                    // For 7017 and 7017F, the table is MODULE_CONFIG at 0 and
                    // CHANNEL_ENABLE_STATUS at 1, with RESPONSE_DELAY_TIME at 2 when hasDelayTime
                    // is set. That makes two or three entries. These IDs get no per-channel range
                    // entries.
                    io.hasOfflineCmdList = true;
                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("2501080A0021F");
                    io.offlineTitleList.Add("CHANNEL_ENABLE_STATUS");
                    io.offlineCmdList.Add("245FF21F");
                    if (io.hasDelayTime)
                    {
                        io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                        io.offlineCmdList.Add("7ERD0021W");                        
                    }
                break;
                case "7017C":
                case "7017FC":
                case "7017RC":
                    // 7017C, 7017FC and 7017RC get identical tables of two or three entries.
                    // 7017RC does not reach the 7017R case below even though its ID starts with
                    // "7017R", because the switch matches the whole string.
                    io.hasOfflineCmdList = true;
                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("25010D0A0021F");
                    io.offlineTitleList.Add("CHANNEL_ENABLE_STATUS");
                    io.offlineCmdList.Add("245FF21F");
                    if (io.hasDelayTime)
                    {
                        io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                        io.offlineCmdList.Add("7ERD0021W");                        
                    }
                break;
                // 7017A5 has no delay-time check, so its table never includes RESPONSE_DELAY_TIME,
                // even when hasDelayTime is set.
                case "7017A5":
                    // This table always has exactly two entries. Its MODULE_CONFIG string,
                    // "25011B0A0021F", is used by no other case in this method.
                    io.hasOfflineCmdList = true;
                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("25011B0A0021F");
                    io.offlineTitleList.Add("CHANNEL_ENABLE_STATUS");
                    io.offlineCmdList.Add("245FF21F");
                break;
                case "7017R":
                case "7017RMS":
                    io.hasOfflineCmdList = true;
                    // With hasModuleToChTypeCode set, the module gets a different MODULE_CONFIG
                    // plus eight per-channel range commands. Without it, only the two module-level
                    // commands are sent.
                    if (io.hasModuleToChTypeCode)
                    {
                        // With the flag set, the table has 10 entries: MODULE_CONFIG at 0,
                        // CHANNEL_ENABLE_STATUS at 1 and ranges at 2 to 9. Without the flag it has
                        // 2. A RESPONSE_DELAY_TIME entry therefore lands at index 10 or 2, moving
                        // eight places depending on hasModuleToChTypeCode.
                        io.offlineTitleList.Add("MODULE_CONFIG");
                        io.offlineCmdList.Add("2501FF0A0021F");
                        io.offlineTitleList.Add("CHANNEL_ENABLE_STATUS");
                        io.offlineCmdList.Add("245FF21F");
                        io.offlineTitleList.Add("CH0_INPUT_RANGE");
                        io.offlineCmdList.Add("247C0R0821F");
                        io.offlineTitleList.Add("CH1_INPUT_RANGE");
                        io.offlineCmdList.Add("247C1R0821F");
                        io.offlineTitleList.Add("CH2_INPUT_RANGE");
                        io.offlineCmdList.Add("247C2R0821F");
                        io.offlineTitleList.Add("CH3_INPUT_RANGE");
                        io.offlineCmdList.Add("247C3R0821F");
                        io.offlineTitleList.Add("CH4_INPUT_RANGE");
                        io.offlineCmdList.Add("247C4R0821F");
                        io.offlineTitleList.Add("CH5_INPUT_RANGE");
                        io.offlineCmdList.Add("247C5R0821F");
                        io.offlineTitleList.Add("CH6_INPUT_RANGE");
                        io.offlineCmdList.Add("247C6R0821F");
                        io.offlineTitleList.Add("CH7_INPUT_RANGE");
                        io.offlineCmdList.Add("247C7R0821F");
                    }
                    else
                    {
                        // This branch sends the same two strings as the 7017 and 7017F case. A
                        // 7017R or 7017RMS without the flag therefore gets the same table as a
                        // 7017.
                        io.offlineTitleList.Add("MODULE_CONFIG");
                        io.offlineCmdList.Add("2501080A0021F");
                        io.offlineTitleList.Add("CHANNEL_ENABLE_STATUS");
                        io.offlineCmdList.Add("245FF21F");
                    }
                    
                    if (io.hasDelayTime)
                    {
                        io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                        io.offlineCmdList.Add("7ERD0021W");                        
                    }
                break;
                case "7017Z":
                    // The 7017Z layout is MODULE_CONFIG at 0, SINGLEENDED_DIFFERENTIAL at 1 and
                    // CHANNEL_ENABLE_STATUS at 2, with ranges starting at index 3. With aiCh 10
                    // the ranges end at 12 and the table has 13 entries. Otherwise they end at 22
                    // and it has 23. RESPONSE_DELAY_TIME, if added, lands at 13 or 23.
                    io.hasOfflineCmdList = true;
                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("2501000A0021F");
                    io.offlineTitleList.Add("SINGLEENDED_DIFFERENTIAL");
                    io.offlineCmdList.Add("40S021F");
                    // The channel count picks between two formats. With 10 channels, the index is
                    // one digit (CH9 gives "247C9R0821F"). Any other count is treated as 20
                    // channels, and the index becomes two hex digits (CH10 gives "247C0AR0821F",
                    // CH19 gives "247C13R0821F").
                    if (io.module.aiCh == 10)
                    {
                        io.offlineTitleList.Add("CHANNEL_ENABLE_STATUS");
                        // The enable mask here is wider than the usual "245FF21F", to cover ten
                        // channels.
                        io.offlineCmdList.Add("24503FF21F");
                        // Ten range entries sit at indices 3 to 12. They are the same strings as
                        // the 7019Z ranges, so both models send identical range commands for
                        // channels 0 to 9.
                        io.offlineTitleList.Add("CH0_INPUT_RANGE");
                        io.offlineCmdList.Add("247C0R0821F");
                        io.offlineTitleList.Add("CH1_INPUT_RANGE");
                        io.offlineCmdList.Add("247C1R0821F");
                        io.offlineTitleList.Add("CH2_INPUT_RANGE");
                        io.offlineCmdList.Add("247C2R0821F");
                        io.offlineTitleList.Add("CH3_INPUT_RANGE");
                        io.offlineCmdList.Add("247C3R0821F");
                        io.offlineTitleList.Add("CH4_INPUT_RANGE");
                        io.offlineCmdList.Add("247C4R0821F");
                        io.offlineTitleList.Add("CH5_INPUT_RANGE");
                        io.offlineCmdList.Add("247C5R0821F");
                        io.offlineTitleList.Add("CH6_INPUT_RANGE");
                        io.offlineCmdList.Add("247C6R0821F");
                        io.offlineTitleList.Add("CH7_INPUT_RANGE");
                        io.offlineCmdList.Add("247C7R0821F");
                        io.offlineTitleList.Add("CH8_INPUT_RANGE");
                        io.offlineCmdList.Add("247C8R0821F");
                        io.offlineTitleList.Add("CH9_INPUT_RANGE");
                        io.offlineCmdList.Add("247C9R0821F");
                    }
                    else
                    {
                        io.offlineTitleList.Add("CHANNEL_ENABLE_STATUS");
                        // This is the 20-channel mask, matching the two-digit channel indices
                        // below.
                        io.offlineCmdList.Add("2450FFFFF21F");
                        // Channels 0 to 9 are written with two digits here too ("247C00R0821F"
                        // rather than "247C0R0821F"). So the 10-channel and 20-channel strings
                        // differ even for the channels both tables share. An aiCh of 16, for
                        // example, also comes here and gets all twenty range entries.
                        io.offlineTitleList.Add("CH0_INPUT_RANGE");
                        io.offlineCmdList.Add("247C00R0821F");
                        io.offlineTitleList.Add("CH1_INPUT_RANGE");
                        io.offlineCmdList.Add("247C01R0821F");
                        io.offlineTitleList.Add("CH2_INPUT_RANGE");
                        io.offlineCmdList.Add("247C02R0821F");
                        io.offlineTitleList.Add("CH3_INPUT_RANGE");
                        io.offlineCmdList.Add("247C03R0821F");
                        io.offlineTitleList.Add("CH4_INPUT_RANGE");
                        io.offlineCmdList.Add("247C04R0821F");
                        io.offlineTitleList.Add("CH5_INPUT_RANGE");
                        io.offlineCmdList.Add("247C05R0821F");
                        io.offlineTitleList.Add("CH6_INPUT_RANGE");
                        io.offlineCmdList.Add("247C06R0821F");
                        io.offlineTitleList.Add("CH7_INPUT_RANGE");
                        io.offlineCmdList.Add("247C07R0821F");
                        io.offlineTitleList.Add("CH8_INPUT_RANGE");
                        io.offlineCmdList.Add("247C08R0821F");
                        io.offlineTitleList.Add("CH9_INPUT_RANGE");
                        io.offlineCmdList.Add("247C09R0821F");
                        io.offlineTitleList.Add("CH10_INPUT_RANGE");
                        io.offlineCmdList.Add("247C0AR0821F");
                        io.offlineTitleList.Add("CH11_INPUT_RANGE");
                        io.offlineCmdList.Add("247C0BR0821F");
                        io.offlineTitleList.Add("CH12_INPUT_RANGE");
                        io.offlineCmdList.Add("247C0CR0821F");
                        io.offlineTitleList.Add("CH13_INPUT_RANGE");
                        io.offlineCmdList.Add("247C0DR0821F");
                        io.offlineTitleList.Add("CH14_INPUT_RANGE");
                        io.offlineCmdList.Add("247C0ER0821F");
                        io.offlineTitleList.Add("CH15_INPUT_RANGE");
                        io.offlineCmdList.Add("247C0FR0821F");
                        io.offlineTitleList.Add("CH16_INPUT_RANGE");
                        io.offlineCmdList.Add("247C10R0821F");
                        io.offlineTitleList.Add("CH17_INPUT_RANGE");
                        io.offlineCmdList.Add("247C11R0821F");
                        io.offlineTitleList.Add("CH18_INPUT_RANGE");
                        io.offlineCmdList.Add("247C12R0821F");
                        io.offlineTitleList.Add("CH19_INPUT_RANGE");
                        io.offlineCmdList.Add("247C13R0821F");
                    }
                    if (io.hasDelayTime)
                    {
                        io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                        io.offlineCmdList.Add("7ERD0021W");                        
                    }
                break;
                // Sixteen channels, each indexed by one hex digit (CH15 gives "247CFR0721F"). This
                // model also gets the log settings after the ranges.
                case "7017mC16":
                    // This is a fixed table of 24 entries, or 25 with hasDelayTime. The layout is
                    // 0 MODULE_CONFIG, 1 SINGLEENDED_DIFFERENTIAL, 2 CHANNEL_ENABLE_STATUS, 3 to
                    // 18 the sixteen ranges, and 19 to 23 the five log settings. Unlike 7017Z,
                    // aiCh is not read here; all sixteen ranges are always added.
                    io.hasOfflineCmdList = true;
                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("2501000A0021F");
                    io.offlineTitleList.Add("SINGLEENDED_DIFFERENTIAL");
                    io.offlineCmdList.Add("40S021F");
                    io.offlineTitleList.Add("CHANNEL_ENABLE_STATUS");
                    io.offlineCmdList.Add("2450FFFF21F");
                    io.offlineTitleList.Add("CH0_INPUT_RANGE");
                    io.offlineCmdList.Add("247C0R0721F");
                    io.offlineTitleList.Add("CH1_INPUT_RANGE");
                    io.offlineCmdList.Add("247C1R0721F");
                    io.offlineTitleList.Add("CH2_INPUT_RANGE");
                    io.offlineCmdList.Add("247C2R0721F");
                    io.offlineTitleList.Add("CH3_INPUT_RANGE");
                    io.offlineCmdList.Add("247C3R0721F");
                    io.offlineTitleList.Add("CH4_INPUT_RANGE");
                    io.offlineCmdList.Add("247C4R0721F");
                    io.offlineTitleList.Add("CH5_INPUT_RANGE");
                    io.offlineCmdList.Add("247C5R0721F");
                    io.offlineTitleList.Add("CH6_INPUT_RANGE");
                    io.offlineCmdList.Add("247C6R0721F");
                    io.offlineTitleList.Add("CH7_INPUT_RANGE");
                    io.offlineCmdList.Add("247C7R0721F");
                    io.offlineTitleList.Add("CH8_INPUT_RANGE");
                    io.offlineCmdList.Add("247C8R0721F");
                    io.offlineTitleList.Add("CH9_INPUT_RANGE");
                    io.offlineCmdList.Add("247C9R0721F");
                    io.offlineTitleList.Add("CH10_INPUT_RANGE");
                    io.offlineCmdList.Add("247CAR0721F");
                    io.offlineTitleList.Add("CH11_INPUT_RANGE");
                    io.offlineCmdList.Add("247CBR0721F");
                    io.offlineTitleList.Add("CH12_INPUT_RANGE");
                    io.offlineCmdList.Add("247CCR0721F");
                    io.offlineTitleList.Add("CH13_INPUT_RANGE");
                    io.offlineCmdList.Add("247CDR0721F");
                    io.offlineTitleList.Add("CH14_INPUT_RANGE");
                    io.offlineCmdList.Add("247CER0721F");
                    io.offlineTitleList.Add("CH15_INPUT_RANGE");
                    io.offlineCmdList.Add("247CFR0721F");
                    // LOG_SAMPLE_MODE sends "40DLC021F", which is character for character the
                    // command that 7005 titles CH0_LOW_ALARM. Only the title and the model tell
                    // the two apart.
                    io.offlineTitleList.Add("LOG_SAMPLE_MODE");
                    io.offlineCmdList.Add("40DLC021F");
                    io.offlineTitleList.Add("LOG_OVERWRITE");
                    io.offlineCmdList.Add("40DLO121F");
                    io.offlineTitleList.Add("LOG_SAMPLE_PERIOD");
                    io.offlineCmdList.Add("40DLP00000121F");
                    io.offlineTitleList.Add("LOG_START_TIME");
                    // Start and end times are fixed literals in the command. This table always
                    // sends the same values and never uses the module's current clock.
                    io.offlineCmdList.Add("40DLB2016101000000121F");
                    io.offlineTitleList.Add("LOG_END_TIME");
                    io.offlineCmdList.Add("40DLE2016101000000121F");
                    if (io.hasDelayTime)
                    {
                        io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                        io.offlineCmdList.Add("7ERD0021W");                        
                    }
                break;
                case "7018":
                case "7018BL":
                case "7018P":
                    // The 7018 table is 12 entries. Indices 0 to 3 hold MODULE_CONFIG,
                    // CHANNEL_ENABLE_STATUS, CJC_ENABLE_STATUS and MODULE_CJC_OFFSET, and the CH0
                    // to CH7 CJC offsets follow at 4 to 11. These IDs get no range entries.
                    // RESPONSE_DELAY_TIME, when added, is at 12.
                    io.hasOfflineCmdList = true;
                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("2501050A0021F");
                    io.offlineTitleList.Add("CHANNEL_ENABLE_STATUS");
                    io.offlineCmdList.Add("245FF21F");
                    io.offlineTitleList.Add("CJC_ENABLE_STATUS");
                    io.offlineCmdList.Add("7EC121F");
                    io.offlineTitleList.Add("MODULE_CJC_OFFSET");
                    io.offlineCmdList.Add("249+000021F");
                    // Each channel offset string is the module offset string with "C" and the
                    // channel digit inserted before the "21F" tail. For channel 0, "249+000021F"
                    // becomes "249+0000C021F".
                    io.offlineTitleList.Add("CH0_CJC_OFFSET");
                    io.offlineCmdList.Add("249+0000C021F");
                    io.offlineTitleList.Add("CH1_CJC_OFFSET");
                    io.offlineCmdList.Add("249+0000C121F");
                    io.offlineTitleList.Add("CH2_CJC_OFFSET");
                    io.offlineCmdList.Add("249+0000C221F");
                    io.offlineTitleList.Add("CH3_CJC_OFFSET");
                    io.offlineCmdList.Add("249+0000C321F");
                    io.offlineTitleList.Add("CH4_CJC_OFFSET");
                    io.offlineCmdList.Add("249+0000C421F");
                    io.offlineTitleList.Add("CH5_CJC_OFFSET");
                    io.offlineCmdList.Add("249+0000C521F");
                    io.offlineTitleList.Add("CH6_CJC_OFFSET");
                    io.offlineCmdList.Add("249+0000C621F");
                    io.offlineTitleList.Add("CH7_CJC_OFFSET");
                    io.offlineCmdList.Add("249+0000C721F");
                    if (io.hasDelayTime)
                    {
                        io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                        io.offlineCmdList.Add("7ERD0021W");                        
                    }
                break;
                // 7018R differs from 7018: the range commands are added only with
                // hasModuleToChTypeCode, and a thermocouple-open entry is added at the end.
                case "7018R":
                    // The 7018R table has 12 entries without hasModuleToChTypeCode and 20 with it.
                    // hasDelayTime and hasThermoOpen each add one entry at the end. The largest
                    // table is therefore 22 entries, with RESPONSE_DELAY_TIME at 20 and
                    // ENABLE_THERMOCOUPLE_OPEN_DETECTION at 21. If only hasThermoOpen is set, the
                    // thermocouple entry takes the index the delay entry would have had.
                    io.hasOfflineCmdList = true;
                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("2501050A0021F");
                    io.offlineTitleList.Add("CHANNEL_ENABLE_STATUS");
                    io.offlineCmdList.Add("245FF21F");
                    io.offlineTitleList.Add("CJC_ENABLE_STATUS");
                    io.offlineCmdList.Add("7EC121F");
                    // These range entries sit between CJC_ENABLE_STATUS and MODULE_CJC_OFFSET.
                    // Their presence shifts the index of every later 7018R entry.
                    if (io.hasModuleToChTypeCode)
                    {
                        // The 7018R range strings end in "R0521F", the same ending 7018Z uses, not
                        // the "R0821F" of 7017R and 7019.
                        io.offlineTitleList.Add("CH0_INPUT_RANGE");
                        io.offlineCmdList.Add("247C0R0521F");
                        io.offlineTitleList.Add("CH1_INPUT_RANGE");
                        io.offlineCmdList.Add("247C1R0521F");
                        io.offlineTitleList.Add("CH2_INPUT_RANGE");
                        io.offlineCmdList.Add("247C2R0521F");
                        io.offlineTitleList.Add("CH3_INPUT_RANGE");
                        io.offlineCmdList.Add("247C3R0521F");
                        io.offlineTitleList.Add("CH4_INPUT_RANGE");
                        io.offlineCmdList.Add("247C4R0521F");
                        io.offlineTitleList.Add("CH5_INPUT_RANGE");
                        io.offlineCmdList.Add("247C5R0521F");
                        io.offlineTitleList.Add("CH6_INPUT_RANGE");
                        io.offlineCmdList.Add("247C6R0521F");
                        io.offlineTitleList.Add("CH7_INPUT_RANGE");
                        io.offlineCmdList.Add("247C7R0521F");
                    }
                    // MODULE_CJC_OFFSET is at index 3 without the range block and at 11 with it.
                    // The eight channel offsets follow at 4 to 11 or at 12 to 19.
                    io.offlineTitleList.Add("MODULE_CJC_OFFSET");
                    io.offlineCmdList.Add("249+000021F");
                    io.offlineTitleList.Add("CH0_CJC_OFFSET");
                    io.offlineCmdList.Add("249+0000C021F");
                    io.offlineTitleList.Add("CH1_CJC_OFFSET");
                    io.offlineCmdList.Add("249+0000C121F");
                    io.offlineTitleList.Add("CH2_CJC_OFFSET");
                    io.offlineCmdList.Add("249+0000C221F");
                    io.offlineTitleList.Add("CH3_CJC_OFFSET");
                    io.offlineCmdList.Add("249+0000C321F");
                    io.offlineTitleList.Add("CH4_CJC_OFFSET");
                    io.offlineCmdList.Add("249+0000C421F");
                    io.offlineTitleList.Add("CH5_CJC_OFFSET");
                    io.offlineCmdList.Add("249+0000C521F");
                    io.offlineTitleList.Add("CH6_CJC_OFFSET");
                    io.offlineCmdList.Add("249+0000C621F");
                    io.offlineTitleList.Add("CH7_CJC_OFFSET");
                    io.offlineCmdList.Add("249+0000C721F");
                    if (io.hasDelayTime)
                    {
                        io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                        io.offlineCmdList.Add("7ERD0021W");                        
                    }
                    // Added after the delay entry, so when both flags are set, the
                    // thermocouple-open command is last.
                    if (io.hasThermoOpen)
                    {
                        // In this method, only this case adds ENABLE_THERMOCOUPLE_OPEN_DETECTION,
                        // and only this case reads hasThermoOpen.
                        io.offlineTitleList.Add("ENABLE_THERMOCOUPLE_OPEN_DETECTION");
                        io.offlineCmdList.Add("7EEO021W");                        
                    }
                break;
                case "701816":
                case "701816K":
                    // Both IDs get 20 entries before the optional delay entry: MODULE_CONFIG,
                    // CHANNEL_ENABLE_STATUS, CJC_ENABLE_STATUS and MODULE_CJC_OFFSET, then sixteen
                    // channel offsets at indices 4 to 19. RESPONSE_DELAY_TIME, when added, is at
                    // 20.
                    io.hasOfflineCmdList = true;
                    // Only the K variant uses the alternate MODULE_CONFIG. Everything after it is
                    // shared.
                    if (io.module.ID == "701816K")
                    {
                        io.offlineTitleList.Add("MODULE_CONFIG");
                        io.offlineCmdList.Add("25010F0A0021F");
                    }
                    else
                    {
                        io.offlineTitleList.Add("MODULE_CONFIG");
                        io.offlineCmdList.Add("2501050A0021F");
                    }
                    // The enable string "245FFFF21F" is longer than the "245FF21F" used by 7018
                    // and 7019. Both IDs in this case send it, whichever MODULE_CONFIG they got
                    // above.
                    io.offlineTitleList.Add("CHANNEL_ENABLE_STATUS");
                    io.offlineCmdList.Add("245FFFF21F");
                    io.offlineTitleList.Add("CJC_ENABLE_STATUS");
                    io.offlineCmdList.Add("7EC121F");
                    io.offlineTitleList.Add("MODULE_CJC_OFFSET");
                    io.offlineCmdList.Add("249+000021F");
                    io.offlineTitleList.Add("CH0_CJC_OFFSET");
                    io.offlineCmdList.Add("249+0000C021F");
                    io.offlineTitleList.Add("CH1_CJC_OFFSET");
                    io.offlineCmdList.Add("249+0000C121F");
                    io.offlineTitleList.Add("CH2_CJC_OFFSET");
                    io.offlineCmdList.Add("249+0000C221F");
                    io.offlineTitleList.Add("CH3_CJC_OFFSET");
                    io.offlineCmdList.Add("249+0000C321F");
                    io.offlineTitleList.Add("CH4_CJC_OFFSET");
                    io.offlineCmdList.Add("249+0000C421F");
                    io.offlineTitleList.Add("CH5_CJC_OFFSET");
                    io.offlineCmdList.Add("249+0000C521F");
                    io.offlineTitleList.Add("CH6_CJC_OFFSET");
                    io.offlineCmdList.Add("249+0000C621F");
                    io.offlineTitleList.Add("CH7_CJC_OFFSET");
                    io.offlineCmdList.Add("249+0000C721F");
                    io.offlineTitleList.Add("CH8_CJC_OFFSET");
                    io.offlineCmdList.Add("249+0000C821F");
                    io.offlineTitleList.Add("CH9_CJC_OFFSET");
                    io.offlineCmdList.Add("249+0000C921F");
                    // CH10 to CH15 use hex digits A to F for the channel, for example
                    // "249+0000CA21F" for CH10.
                    io.offlineTitleList.Add("CH10_CJC_OFFSET");
                    io.offlineCmdList.Add("249+0000CA21F");
                    io.offlineTitleList.Add("CH11_CJC_OFFSET");
                    io.offlineCmdList.Add("249+0000CB21F");
                    io.offlineTitleList.Add("CH12_CJC_OFFSET");
                    io.offlineCmdList.Add("249+0000CC21F");
                    io.offlineTitleList.Add("CH13_CJC_OFFSET");
                    io.offlineCmdList.Add("249+0000CD21F");
                    io.offlineTitleList.Add("CH14_CJC_OFFSET");
                    io.offlineCmdList.Add("249+0000CE21F");
                    io.offlineTitleList.Add("CH15_CJC_OFFSET");
                    io.offlineCmdList.Add("249+0000CF21F");
                    if (io.hasDelayTime)
                    {
                        io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                        io.offlineCmdList.Add("7ERD0021W");
                    }

                break;
                case "7019":
                case "7019R":
                    // The table for 7019 and 7019R is 28 entries. Indices 0 to 3 are the
                    // module-level config, enable, CJC enable and CJC offset; 4 to 11 are the
                    // channel CJC offsets; 12 to 19 are the input ranges; 20 to 27 are the
                    // temperature offsets. RESPONSE_DELAY_TIME, if added, is at 28. Nothing here
                    // tests which of the two IDs was matched.
                    io.hasOfflineCmdList = true;
                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("2501000A0021F");
                    io.offlineTitleList.Add("CHANNEL_ENABLE_STATUS");
                    io.offlineCmdList.Add("245FF21F");
                    io.offlineTitleList.Add("CJC_ENABLE_STATUS");
                    io.offlineCmdList.Add("7EC121F");
                    io.offlineTitleList.Add("MODULE_CJC_OFFSET");
                    io.offlineCmdList.Add("249+000021F");
                    io.offlineTitleList.Add("CH0_CJC_OFFSET");
                    io.offlineCmdList.Add("249+0000C021F");
                    io.offlineTitleList.Add("CH1_CJC_OFFSET");
                    io.offlineCmdList.Add("249+0000C121F");
                    io.offlineTitleList.Add("CH2_CJC_OFFSET");
                    io.offlineCmdList.Add("249+0000C221F");
                    io.offlineTitleList.Add("CH3_CJC_OFFSET");
                    io.offlineCmdList.Add("249+0000C321F");
                    io.offlineTitleList.Add("CH4_CJC_OFFSET");
                    io.offlineCmdList.Add("249+0000C421F");
                    io.offlineTitleList.Add("CH5_CJC_OFFSET");
                    io.offlineCmdList.Add("249+0000C521F");
                    io.offlineTitleList.Add("CH6_CJC_OFFSET");
                    io.offlineCmdList.Add("249+0000C621F");
                    io.offlineTitleList.Add("CH7_CJC_OFFSET");
                    io.offlineCmdList.Add("249+0000C721F");
                    // In 7019 the ranges come after the CJC offsets, while in 7019Z they come
                    // before CJC_ENABLE_STATUS. The two tables hold similar titles at different
                    // indices, so an index taken from one does not apply to the other.
                    io.offlineTitleList.Add("CH0_INPUT_RANGE");
                    io.offlineCmdList.Add("247C0R0821F");
                    io.offlineTitleList.Add("CH1_INPUT_RANGE");
                    io.offlineCmdList.Add("247C1R0821F");
                    io.offlineTitleList.Add("CH2_INPUT_RANGE");
                    io.offlineCmdList.Add("247C2R0821F");
                    io.offlineTitleList.Add("CH3_INPUT_RANGE");
                    io.offlineCmdList.Add("247C3R0821F");
                    io.offlineTitleList.Add("CH4_INPUT_RANGE");
                    io.offlineCmdList.Add("247C4R0821F");
                    io.offlineTitleList.Add("CH5_INPUT_RANGE");
                    io.offlineCmdList.Add("247C5R0821F");
                    io.offlineTitleList.Add("CH6_INPUT_RANGE");
                    io.offlineCmdList.Add("247C6R0821F");
                    io.offlineTitleList.Add("CH7_INPUT_RANGE");
                    io.offlineCmdList.Add("247C7R0821F");
                    // The temperature offsets put the channel digit after "40A2C". The same
                    // strings appear in the 7015 and 7005 tables under the same titles; 7015 stops
                    // at channel 5.
                    io.offlineTitleList.Add("CH0_TEMPERATURE_OFFSET");
                    io.offlineCmdList.Add("40A2C0T0021F");
                    io.offlineTitleList.Add("CH1_TEMPERATURE_OFFSET");
                    io.offlineCmdList.Add("40A2C1T0021F");
                    io.offlineTitleList.Add("CH2_TEMPERATURE_OFFSET");
                    io.offlineCmdList.Add("40A2C2T0021F");
                    io.offlineTitleList.Add("CH3_TEMPERATURE_OFFSET");
                    io.offlineCmdList.Add("40A2C3T0021F");
                    io.offlineTitleList.Add("CH4_TEMPERATURE_OFFSET");
                    io.offlineCmdList.Add("40A2C4T0021F");
                    io.offlineTitleList.Add("CH5_TEMPERATURE_OFFSET");
                    io.offlineCmdList.Add("40A2C5T0021F");
                    io.offlineTitleList.Add("CH6_TEMPERATURE_OFFSET");
                    io.offlineCmdList.Add("40A2C6T0021F");
                    io.offlineTitleList.Add("CH7_TEMPERATURE_OFFSET");
                    io.offlineCmdList.Add("40A2C7T0021F");
                    if (io.hasDelayTime)
                    {
                        io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                        io.offlineCmdList.Add("7ERD0021W");                        
                    }
                break;
                // Ten channels. The indices stay single digits, 0 to 9, so no hex letters appear.
                case "7019Z":
                    // The 7019Z table is 34 entries. The layout is 0 MODULE_CONFIG, 1
                    // CHANNEL_ENABLE_STATUS, 2 to 11 ranges, 12 CJC_ENABLE_STATUS, 13
                    // MODULE_CJC_OFFSET, 14 to 23 channel CJC offsets, and 24 to 33 temperature
                    // offsets. RESPONSE_DELAY_TIME is at 34 when added.
                    io.hasOfflineCmdList = true;
                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("2501000A0021F");
                    io.offlineTitleList.Add("CHANNEL_ENABLE_STATUS");
                    io.offlineCmdList.Add("24503FF21F");
                    io.offlineTitleList.Add("CH0_INPUT_RANGE");
                    io.offlineCmdList.Add("247C0R0821F");
                    io.offlineTitleList.Add("CH1_INPUT_RANGE");
                    io.offlineCmdList.Add("247C1R0821F");
                    io.offlineTitleList.Add("CH2_INPUT_RANGE");
                    io.offlineCmdList.Add("247C2R0821F");
                    io.offlineTitleList.Add("CH3_INPUT_RANGE");
                    io.offlineCmdList.Add("247C3R0821F");
                    io.offlineTitleList.Add("CH4_INPUT_RANGE");
                    io.offlineCmdList.Add("247C4R0821F");
                    io.offlineTitleList.Add("CH5_INPUT_RANGE");
                    io.offlineCmdList.Add("247C5R0821F");
                    io.offlineTitleList.Add("CH6_INPUT_RANGE");
                    io.offlineCmdList.Add("247C6R0821F");
                    io.offlineTitleList.Add("CH7_INPUT_RANGE");
                    io.offlineCmdList.Add("247C7R0821F");
                    io.offlineTitleList.Add("CH8_INPUT_RANGE");
                    io.offlineCmdList.Add("247C8R0821F");
                    io.offlineTitleList.Add("CH9_INPUT_RANGE");
                    io.offlineCmdList.Add("247C9R0821F");
                    io.offlineTitleList.Add("CJC_ENABLE_STATUS");
                    io.offlineCmdList.Add("7EC121F");
                    io.offlineTitleList.Add("MODULE_CJC_OFFSET");
                    io.offlineCmdList.Add("249+000021F");
                    io.offlineTitleList.Add("CH0_CJC_OFFSET");
                    io.offlineCmdList.Add("249+0000C021F");
                    io.offlineTitleList.Add("CH1_CJC_OFFSET");
                    io.offlineCmdList.Add("249+0000C121F");
                    io.offlineTitleList.Add("CH2_CJC_OFFSET");
                    io.offlineCmdList.Add("249+0000C221F");
                    io.offlineTitleList.Add("CH3_CJC_OFFSET");
                    io.offlineCmdList.Add("249+0000C321F");
                    io.offlineTitleList.Add("CH4_CJC_OFFSET");
                    io.offlineCmdList.Add("249+0000C421F");
                    io.offlineTitleList.Add("CH5_CJC_OFFSET");
                    io.offlineCmdList.Add("249+0000C521F");
                    io.offlineTitleList.Add("CH6_CJC_OFFSET");
                    io.offlineCmdList.Add("249+0000C621F");
                    io.offlineTitleList.Add("CH7_CJC_OFFSET");
                    io.offlineCmdList.Add("249+0000C721F");
                    io.offlineTitleList.Add("CH8_CJC_OFFSET");
                    io.offlineCmdList.Add("249+0000C821F");
                    io.offlineTitleList.Add("CH9_CJC_OFFSET");
                    io.offlineCmdList.Add("249+0000C921F");
                    // The temperature offsets come last here, at 24 to 33, after the channel CJC
                    // offsets. 7019 also ends with its temperature offsets.
                    io.offlineTitleList.Add("CH0_TEMPERATURE_OFFSET");
                    io.offlineCmdList.Add("40A2C0T0021F");
                    io.offlineTitleList.Add("CH1_TEMPERATURE_OFFSET");
                    io.offlineCmdList.Add("40A2C1T0021F");
                    io.offlineTitleList.Add("CH2_TEMPERATURE_OFFSET");
                    io.offlineCmdList.Add("40A2C2T0021F");
                    io.offlineTitleList.Add("CH3_TEMPERATURE_OFFSET");
                    io.offlineCmdList.Add("40A2C3T0021F");
                    io.offlineTitleList.Add("CH4_TEMPERATURE_OFFSET");
                    io.offlineCmdList.Add("40A2C4T0021F");
                    io.offlineTitleList.Add("CH5_TEMPERATURE_OFFSET");
                    io.offlineCmdList.Add("40A2C5T0021F");
                    io.offlineTitleList.Add("CH6_TEMPERATURE_OFFSET");
                    io.offlineCmdList.Add("40A2C6T0021F");
                    io.offlineTitleList.Add("CH7_TEMPERATURE_OFFSET");
                    io.offlineCmdList.Add("40A2C7T0021F");
                    io.offlineTitleList.Add("CH8_TEMPERATURE_OFFSET");
                    io.offlineCmdList.Add("40A2C8T0021F");
                    io.offlineTitleList.Add("CH9_TEMPERATURE_OFFSET");
                    io.offlineCmdList.Add("40A2C9T0021F");
                    if (io.hasDelayTime)
                    {
                        io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                        io.offlineCmdList.Add("7ERD0021W");
                    }
                break;
                case "7018Z":
                    // The 7018Z table is 24 entries. Indices 0 to 3 are the module-level entries,
                    // 4 to 13 the ten CJC offsets and 14 to 23 the ten ranges. Unlike 7019Z there
                    // are no temperature offsets, and the ranges come last instead of first.
                    io.hasOfflineCmdList = true;
                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("2501000A0021F");
                    io.offlineTitleList.Add("CHANNEL_ENABLE_STATUS");
                    io.offlineCmdList.Add("24503FF21F");
                    io.offlineTitleList.Add("CJC_ENABLE_STATUS");
                    io.offlineCmdList.Add("7EC121F");
                    io.offlineTitleList.Add("MODULE_CJC_OFFSET");
                    io.offlineCmdList.Add("249+000021F");
                    io.offlineTitleList.Add("CH0_CJC_OFFSET");
                    io.offlineCmdList.Add("249+0000C021F");
                    io.offlineTitleList.Add("CH1_CJC_OFFSET");
                    io.offlineCmdList.Add("249+0000C121F");
                    io.offlineTitleList.Add("CH2_CJC_OFFSET");
                    io.offlineCmdList.Add("249+0000C221F");
                    io.offlineTitleList.Add("CH3_CJC_OFFSET");
                    io.offlineCmdList.Add("249+0000C321F");
                    io.offlineTitleList.Add("CH4_CJC_OFFSET");
                    io.offlineCmdList.Add("249+0000C421F");
                    io.offlineTitleList.Add("CH5_CJC_OFFSET");
                    io.offlineCmdList.Add("249+0000C521F");
                    io.offlineTitleList.Add("CH6_CJC_OFFSET");
                    io.offlineCmdList.Add("249+0000C621F");
                    io.offlineTitleList.Add("CH7_CJC_OFFSET");
                    io.offlineCmdList.Add("249+0000C721F");
                    io.offlineTitleList.Add("CH8_CJC_OFFSET");
                    io.offlineCmdList.Add("249+0000C821F");
                    io.offlineTitleList.Add("CH9_CJC_OFFSET");
                    io.offlineCmdList.Add("249+0000C921F");
                    io.offlineTitleList.Add("CH0_INPUT_RANGE");
                    io.offlineCmdList.Add("247C0R0521F");
                    io.offlineTitleList.Add("CH1_INPUT_RANGE");
                    io.offlineCmdList.Add("247C1R0521F");
                    io.offlineTitleList.Add("CH2_INPUT_RANGE");
                    io.offlineCmdList.Add("247C2R0521F");
                    io.offlineTitleList.Add("CH3_INPUT_RANGE");
                    io.offlineCmdList.Add("247C3R0521F");
                    io.offlineTitleList.Add("CH4_INPUT_RANGE");
                    io.offlineCmdList.Add("247C4R0521F");
                    io.offlineTitleList.Add("CH5_INPUT_RANGE");
                    io.offlineCmdList.Add("247C5R0521F");
                    io.offlineTitleList.Add("CH6_INPUT_RANGE");
                    io.offlineCmdList.Add("247C6R0521F");
                    io.offlineTitleList.Add("CH7_INPUT_RANGE");
                    io.offlineCmdList.Add("247C7R0521F");
                    io.offlineTitleList.Add("CH8_INPUT_RANGE");
                    io.offlineCmdList.Add("247C8R0521F");
                    io.offlineTitleList.Add("CH9_INPUT_RANGE");
                    io.offlineCmdList.Add("247C9R0521F");
                    if (io.hasDelayTime)
                    {
                        io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                        io.offlineCmdList.Add("7ERD0021W");
                    }
                break;
                // Six channels. The "2453F21F" enable mask is narrower than the eight-channel
                // "245FF21F".
                case "7015":
                case "7015P":
                    // The table for 7015 and 7015P is 14 entries: MODULE_CONFIG at 0,
                    // CHANNEL_ENABLE_STATUS at 1, ranges at 2 to 7 and temperature offsets at 8 to
                    // 13. RESPONSE_DELAY_TIME is at 14 when added. There are no CJC entries.
                    io.hasOfflineCmdList = true;
                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("2501000A0021F");
                    io.offlineTitleList.Add("CHANNEL_ENABLE_STATUS");
                    io.offlineCmdList.Add("2453F21F");
                    io.offlineTitleList.Add("CH0_INPUT_RANGE");
                    // Range strings for this model end in "R2021F", an ending no other case in
                    // this method uses.
                    io.offlineCmdList.Add("247C0R2021F");
                    io.offlineTitleList.Add("CH1_INPUT_RANGE");
                    io.offlineCmdList.Add("247C1R2021F");
                    io.offlineTitleList.Add("CH2_INPUT_RANGE");
                    io.offlineCmdList.Add("247C2R2021F");
                    io.offlineTitleList.Add("CH3_INPUT_RANGE");
                    io.offlineCmdList.Add("247C3R2021F");
                    io.offlineTitleList.Add("CH4_INPUT_RANGE");
                    io.offlineCmdList.Add("247C4R2021F");
                    io.offlineTitleList.Add("CH5_INPUT_RANGE");
                    io.offlineCmdList.Add("247C5R2021F");
                    io.offlineTitleList.Add("CH0_TEMPERATURE_OFFSET");
                    io.offlineCmdList.Add("40A2C0T0021F");
                    io.offlineTitleList.Add("CH1_TEMPERATURE_OFFSET");
                    io.offlineCmdList.Add("40A2C1T0021F");
                    io.offlineTitleList.Add("CH2_TEMPERATURE_OFFSET");
                    io.offlineCmdList.Add("40A2C2T0021F");
                    io.offlineTitleList.Add("CH3_TEMPERATURE_OFFSET");
                    io.offlineCmdList.Add("40A2C3T0021F");
                    io.offlineTitleList.Add("CH4_TEMPERATURE_OFFSET");
                    io.offlineCmdList.Add("40A2C4T0021F");
                    io.offlineTitleList.Add("CH5_TEMPERATURE_OFFSET");
                    io.offlineCmdList.Add("40A2C5T0021F");

                    if (io.hasDelayTime)
                    {
                        io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                        io.offlineCmdList.Add("7ERD0021W");
                    }
                break;
                // All four 7016 variants get the same table. No LED entry is added for D here,
                // unlike 7011 to 7014.
                case "7016":
                case "7016D":
                case "7016P":
                case "7016PD":
                    // The 7016 table is 13 entries, indices 0 to 12, with RESPONSE_DELAY_TIME at
                    // 13 when added. In this method, only this case uses the titles
                    // CHANNEL_SELECTED, EXCITATION_AO and AO_POWER_ON_VALUE.
                    io.hasOfflineCmdList = true;
                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("2501050A0021F");
                    // CHANNEL_SELECTED sits at index 1, the slot where most analog-input tables
                    // here put CHANNEL_ENABLE_STATUS.
                    io.offlineTitleList.Add("CHANNEL_SELECTED");
                    io.offlineCmdList.Add("243021F");
                    io.offlineTitleList.Add("EXCITATION_AO");
                    io.offlineCmdList.Add("247+00.00021F");
                    io.offlineTitleList.Add("AO_POWER_ON_VALUE");
                    io.offlineCmdList.Add("24S21F");
                    io.offlineTitleList.Add("LINEAR_MAPPING_STATUS");
                    io.offlineCmdList.Add("40A021F");
                    io.offlineTitleList.Add("7016_SOURCE_LINEAR_MAP");
                    io.offlineCmdList.Add("406-10.000+10.00021F");
                    io.offlineTitleList.Add("7016_TARGET_LINEAR_MAP");
                    io.offlineCmdList.Add("407-10.000+10.00021F");
                    // The limit text "-10.000" and "+10.000" is the same in 7012 and 7014. 7011
                    // sends "-2.5000" and "+2.5000", and 7013P sends "-100.00" and "+100.00", so
                    // each case carries its own limit strings.
                    io.offlineTitleList.Add("SET_LOW_ALARM_LIMIT");
                    io.offlineCmdList.Add("40LO-10.00021F");
                    io.offlineTitleList.Add("SET_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+10.00021F");
                    io.offlineTitleList.Add("SET_ALARM_STATUS");
                    io.offlineCmdList.Add("40DA21F");
                    // DO_POWER_ON_SAFE_VALUE, SET_WDT_STATUS_TIMER and CLEAR_WDT_FLAG close the
                    // base table in this same order in 7011, 7012, 7013P and 7014 as well.
                    io.offlineTitleList.Add("DO_POWER_ON_SAFE_VALUE");
                    io.offlineCmdList.Add("7E5000021F");
                    io.offlineTitleList.Add("SET_WDT_STATUS_TIMER");
                    io.offlineCmdList.Add("7E30FF21F");
                    io.offlineTitleList.Add("CLEAR_WDT_FLAG");
                    io.offlineCmdList.Add("7E121F");
                    if (io.hasDelayTime)
                    {
                        io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                        io.offlineCmdList.Add("7ERD0021W");
                    }
                break;
                case "7011":
                case "7011P":
                case "7011D":
                case "7011PD":
                    // All four IDs get a base table of 9 entries. For 7011D and 7011PD,
                    // SET_LED_MODE is at index 9 and RESPONSE_DELAY_TIME, if added, at 10. For
                    // 7011 and 7011P, the delay entry is at 9. Unlike 7016, there are no
                    // channel-enable or mapping entries, but there are two CJC entries.
                    io.hasOfflineCmdList = true;
                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("2501050A0021F");
                    // CJC_ENABLE_STATUS and MODULE_CJC_OFFSET send the same strings as in 7018 and
                    // 7019 ("7EC121F" and "249+000021F"). No per-channel CJC offsets follow them
                    // in this table.
                    io.offlineTitleList.Add("CJC_ENABLE_STATUS");
                    io.offlineCmdList.Add("7EC121F");
                    io.offlineTitleList.Add("MODULE_CJC_OFFSET");
                    io.offlineCmdList.Add("249+000021F");
                    io.offlineTitleList.Add("SET_LOW_ALARM_LIMIT");
                    io.offlineCmdList.Add("40LO-2.500021F");
                    io.offlineTitleList.Add("SET_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+2.500021F");
                    io.offlineTitleList.Add("SET_ALARM_STATUS");
                    io.offlineCmdList.Add("40DA21F");
                    io.offlineTitleList.Add("DO_POWER_ON_SAFE_VALUE");
                    io.offlineCmdList.Add("7E5000021F");
                    io.offlineTitleList.Add("SET_WDT_STATUS_TIMER");
                    io.offlineCmdList.Add("7E30FF21F");
                    io.offlineTitleList.Add("CLEAR_WDT_FLAG");
                    io.offlineCmdList.Add("7E121F");

                    // IndexOf("D") looks for a D anywhere in the ID. Among this case's labels,
                    // only the D-suffixed IDs contain one, so "7011" and "7011P" get no LED entry.
                    if (io.module.ID.IndexOf("D") >= 0)
                    {
                        io.offlineTitleList.Add("SET_LED_MODE");
                        io.offlineCmdList.Add("248121F");
                    }

                    if (io.hasDelayTime)
                    {
                        io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                        io.offlineCmdList.Add("7ERD0021W");
                    }
                break;
                case "7012":
                case "7012D":
                case "7012F":
                case "7012FD":
                
                    // The base table is 7 entries, MODULE_CONFIG through CLEAR_WDT_FLAG. For IDs
                    // with a D, the LED entry is at 7 and the optional delay entry at 8; otherwise
                    // the delay entry is at 7. 7012F and 7012FD get the same strings as 7012 and
                    // 7012D.
                    io.hasOfflineCmdList = true;
                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("2501080A0021F");
                    io.offlineTitleList.Add("SET_LOW_ALARM_LIMIT");
                    io.offlineCmdList.Add("40LO-10.00021F");
                    io.offlineTitleList.Add("SET_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+10.00021F");
                    io.offlineTitleList.Add("SET_ALARM_STATUS");
                    io.offlineCmdList.Add("40DA21F");
                    io.offlineTitleList.Add("DO_POWER_ON_SAFE_VALUE");
                    io.offlineCmdList.Add("7E5000021F");
                    io.offlineTitleList.Add("SET_WDT_STATUS_TIMER");
                    io.offlineCmdList.Add("7E30FF21F");
                    io.offlineTitleList.Add("CLEAR_WDT_FLAG");
                    io.offlineCmdList.Add("7E121F");
                    if (io.module.ID.IndexOf("D") >= 0)
                    {
                        io.offlineTitleList.Add("SET_LED_MODE");
                        io.offlineCmdList.Add("248121F");
                    }
                    if (io.hasDelayTime)
                    {
                        io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                        io.offlineCmdList.Add("7ERD0021W");
                    }
                    break;
                case "7013":
                case "7013D":
                    // The 7013 table starts with only MODULE_CONFIG and can grow to four entries,
                    // always in this order: LED (D only), MODULE_SAMPLERATE, delay. For 7013D on
                    // qualifying firmware with hasDelayTime set, the indices are 0 MODULE_CONFIG,
                    // 1 SET_LED_MODE, 2 MODULE_SAMPLERATE and 3 RESPONSE_DELAY_TIME. Plain 7013 on
                    // lower firmware without the flag gets index 0 alone.
                    io.hasOfflineCmdList = true;
                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("2501200A0021F");

                    if (io.module.ID.IndexOf("D") >= 0)
                    {
                        io.offlineTitleList.Add("SET_LED_MODE");
                        io.offlineCmdList.Add("248121F");
                    }

                    // ToFirmware turns the firmware text into a number. MODULE_SAMPLERATE is added
                    // only at or above this threshold, so older modules keep a shorter table.
                    if (ToFirmware(io.module.Firmware) >= 45321)
                    {
                        // MODULE_SAMPLERATE sends "7ED0021F", the same text other models send as
                        // DI_REVERSE. A ToFirmware result of 45320 skips this entry; 45321 adds
                        // it.
                        io.offlineTitleList.Add("MODULE_SAMPLERATE");
                        io.offlineCmdList.Add("7ED0021F");
                    }

                    if (io.hasDelayTime)
                    {
                        io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                        io.offlineCmdList.Add("7ERD0021W");
                    }
                break;
                // The P variants add alarm, safe-value and watchdog entries on top of the 7013
                // table. Their alarm limits are scaled differently from the 10-volt models.
                case "7013P":
                case "7013PD":
                    // The base table is 7 entries, laid out as in 7012 but with its own
                    // MODULE_CONFIG and limit strings. The three optional entries follow in the
                    // 7013 order: LED, sample rate, delay. The largest table, for 7013PD on
                    // qualifying firmware with hasDelayTime, is 10 entries.
                    io.hasOfflineCmdList = true;
                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("2501200A0021F");
                    io.offlineTitleList.Add("SET_LOW_ALARM_LIMIT");
                    io.offlineCmdList.Add("40LO-100.0021F");
                    io.offlineTitleList.Add("SET_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+100.0021F");
                    io.offlineTitleList.Add("SET_ALARM_STATUS");
                    io.offlineCmdList.Add("40DA21F");
                    io.offlineTitleList.Add("DO_POWER_ON_SAFE_VALUE");
                    io.offlineCmdList.Add("7E5000021F");
                    io.offlineTitleList.Add("SET_WDT_STATUS_TIMER");
                    io.offlineCmdList.Add("7E30FF21F");
                    io.offlineTitleList.Add("CLEAR_WDT_FLAG");
                    io.offlineCmdList.Add("7E121F");
                    if (io.module.ID.IndexOf("D") >= 0)
                    {
                        io.offlineTitleList.Add("SET_LED_MODE");
                        io.offlineCmdList.Add("248121F");
                    }

                    if (ToFirmware(io.module.Firmware) >= 45321)
                    {
                        io.offlineTitleList.Add("MODULE_SAMPLERATE");
                        io.offlineCmdList.Add("7ED0021F");
                    }

                    if (io.hasDelayTime)
                    {
                        io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                        io.offlineCmdList.Add("7ERD0021W");
                    }
                break;
                case "7014":
                case "7014D":
                    // The base table is 10 entries: MODULE_CONFIG at 0, the three 7014 mapping
                    // entries at 1 to 3, the three alarm entries at 4 to 6, and the safe-value and
                    // watchdog entries at 7 to 9. For 7014D, SET_LED_MODE is at index 10.
                    io.hasOfflineCmdList = true;
                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("2501080A0021F");
                    // The 7014 linear-map titles carry a model prefix, because the command codes
                    // differ from 7016's "406" and "407" forms.
                    io.offlineTitleList.Add("7014_LINEAR_MAPPING_STATUS");
                    io.offlineCmdList.Add("24A021F");
                    io.offlineTitleList.Add("7014_SOURCE_LINEAR_MAP");
                    io.offlineCmdList.Add("246-10.000+10.00021F");
                    io.offlineTitleList.Add("7014_TARGET_LINEAR_MAP");
                    io.offlineCmdList.Add("247-10.000+10.00021F");
                    io.offlineTitleList.Add("SET_LOW_ALARM_LIMIT");
                    io.offlineCmdList.Add("40LO-10.00021F");
                    io.offlineTitleList.Add("SET_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+10.00021F");
                    io.offlineTitleList.Add("SET_ALARM_STATUS");
                    io.offlineCmdList.Add("40DA21F");
                    io.offlineTitleList.Add("DO_POWER_ON_SAFE_VALUE");
                    io.offlineCmdList.Add("7E5000021F");
                    io.offlineTitleList.Add("SET_WDT_STATUS_TIMER");
                    io.offlineCmdList.Add("7E30FF21F");
                    io.offlineTitleList.Add("CLEAR_WDT_FLAG");
                    io.offlineCmdList.Add("7E121F");
                    if (io.module.ID.IndexOf("D") >= 0)
                    {
                        io.offlineTitleList.Add("SET_LED_MODE");
                        io.offlineCmdList.Add("248121F");
                    }
                    if (io.hasDelayTime)
                    {
                        io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                        io.offlineCmdList.Add("7ERD0021W");
                    }
                    break;
                case "7033":
                case "7033D":
                    // This table has at most three entries: MODULE_CONFIG, SET_LED_MODE for 7033D,
                    // and RESPONSE_DELAY_TIME. Its MODULE_CONFIG string is the same as 7013's,
                    // "2501200A0021F".
                    io.hasOfflineCmdList = true;
                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("2501200A0021F");
                    if (io.module.ID.IndexOf("D") >= 0)
                    {
                        io.offlineTitleList.Add("SET_LED_MODE");
                        io.offlineCmdList.Add("248121F");
                    }
                    if (io.hasDelayTime)
                    {
                        io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                        io.offlineCmdList.Add("7ERD0021W");
                    }
                break;
                // The titles show DO_SAFE_VALUE paired with SET_DO_SAFE_VALUE, and
                // DO_POWER_ON_VALUE paired with SET_DO_POWER_ON_VALUE. Each value command comes
                // directly before the command it is paired with.
                case "705816":
                case "705916":
                case "705816D":
                case "705916D":
                    // All four IDs share this table. RESPONSE_DELAY_TIME is added here with no
                    // flag check, as the second entry at index 1. The value entries follow:
                    // DO_SAFE_VALUE at 2, SET_DO_SAFE_VALUE at 3, DO_POWER_ON_VALUE at 4 and
                    // SET_DO_POWER_ON_VALUE at 5, with the watchdog pair at 6 and 7.
                    io.hasOfflineCmdList = true;
                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("2501400A0021F");
                    io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                    io.offlineCmdList.Add("7ERD0021W");
                    io.offlineTitleList.Add("DO_SAFE_VALUE");
                    // "4003EF" is the shortest of the three value strings in this method, next to
                    // "40003EF" and "4000003EF". The 7063 group and GPS721 also use it, while the
                    // 7043 and 7066 groups use the longer forms.
                    io.offlineCmdList.Add("4003EF");
                    io.offlineTitleList.Add("SET_DO_SAFE_VALUE");
                    io.offlineCmdList.Add("7E5S21F");
                    io.offlineTitleList.Add("DO_POWER_ON_VALUE");
                    io.offlineCmdList.Add("4003EF");
                    io.offlineTitleList.Add("SET_DO_POWER_ON_VALUE");
                    io.offlineCmdList.Add("7E5P21F");
                    io.offlineTitleList.Add("SET_WDT_STATUS_TIMER");
                    io.offlineCmdList.Add("7E30FF21F");
                    io.offlineTitleList.Add("CLEAR_WDT_FLAG");
                    io.offlineCmdList.Add("7E121F");
                    if (io.hasDelayTime)
                    {
                        io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                        io.offlineCmdList.Add("7ERD0021W");
                    }
                    break;
                case "7058":
                case "7058D":
                case "7059":
                case "7059D":
                    // This table has at most two entries: MODULE_CONFIG at 0 and
                    // RESPONSE_DELAY_TIME at 1. These IDs get no safe-value or watchdog entries,
                    // unlike the 705816 group.
                    io.hasOfflineCmdList = true;
                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("2501400A0021F");
                    if (io.hasDelayTime)
                    {
                        io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                        io.offlineCmdList.Add("7ERD0021W");
                    }
                break;
                case "7041":
                case "7041D":
                case "7051":
                case "7051D":
                case "7052":
                case "7052D":
                case "7053":
                case "7053D":
                    
                    // MODULE_CONFIG is index 0 and everything after it is optional, so the table
                    // holds one to four entries. For example, with supportedProtocol 0, ToFirmware
                    // giving 45400, no delay flag and hasDIFilter set, DI_REVERSE is at 1 and
                    // FILTER_WIDTH at 2. With supportedProtocol 0, ToFirmware giving 45300 and
                    // only hasDelayTime set, the table is MODULE_CONFIG then RESPONSE_DELAY_TIME.
                    io.hasOfflineCmdList = true;
                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("2501400A0021F");
                    // DI_REVERSE is added if the module reports any supported protocol. Failing
                    // that, it is added on firmware at or above the threshold. The two branches
                    // add the same entry, and at most once.
                    if(io.supportedProtocol > 0)
                    {
                        io.offlineTitleList.Add("DI_REVERSE");
                        io.offlineCmdList.Add("7ED0021F");                        
                    }
                    else if(ToFirmware(io.module.Firmware) >= 45319)
                    {
                        io.offlineTitleList.Add("DI_REVERSE");
                        io.offlineCmdList.Add("7ED0021F");                        
                    }
                    if (io.hasDelayTime)
                    {
                        io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                        io.offlineCmdList.Add("7ERD0021W");                        
                    }
                    // Added after the delay entry, so for these models, FILTER_WIDTH is the last
                    // entry when present.
                    if(io.module.hasDIFilter)
                    {
                        // FILTER_WIDTH sends "7ESF000A21F" in all three groups that add it (7041,
                        // 7055 and 7063). Only its position relative to the delay entry differs
                        // between them.
                        io.offlineTitleList.Add("FILTER_WIDTH");
                        io.offlineCmdList.Add("7ESF000A21F");
                    }
                break;
                case "7043":
                case "7043D":
                case "7045":
                case "7045D":
                case "7046":
                case "7046D":
                case "7042":
                case "7042D":
                case "7054":
                case "7054D":
                case "7054P":
                case "7054PD":
                case "7061":
                case "7061D":
                    // The 7043 group's table is seven entries: MODULE_CONFIG, the two
                    // value-and-set pairs at 1 to 4, and the watchdog pair at 5 and 6. There is no
                    // DI_REVERSE or FILTER_WIDTH check, so firmware and hasDIFilter do not change
                    // its size. RESPONSE_DELAY_TIME, if added, is at index 7.
                    io.hasOfflineCmdList = true;
                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("2501400A0021F");
                    // These models use a longer value string than the 7066 and 7055 groups
                    // ("4000003EF" against "40003EF"). Moving an ID between groups changes what is
                    // compared.
                    io.offlineTitleList.Add("DO_SAFE_VALUE");
                    io.offlineCmdList.Add("4000003EF");
                    io.offlineTitleList.Add("SET_DO_SAFE_VALUE");
                    io.offlineCmdList.Add("7E5S21F");
                    io.offlineTitleList.Add("DO_POWER_ON_VALUE");
                    io.offlineCmdList.Add("4000003EF");
                    io.offlineTitleList.Add("SET_DO_POWER_ON_VALUE");
                    io.offlineCmdList.Add("7E5P21F");
                    io.offlineTitleList.Add("SET_WDT_STATUS_TIMER");
                    io.offlineCmdList.Add("7E30FF21F");
                    io.offlineTitleList.Add("CLEAR_WDT_FLAG");
                    io.offlineCmdList.Add("7E121F");
                    if (io.hasDelayTime)
                    {
                        io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                        io.offlineCmdList.Add("7ERD0021W");                        
                    }
                break;
                case "7066":
                case "7066D":
                case "7067":
                case "7067D":
                case "7064":
                case "7064D":
                case "7068":
                case "7069":
                case "7068D":
                case "7069D":
                    // This is the same seven-entry layout as the 7043 group, but with the shorter
                    // "40003EF" value string. The 7068 and 7069 labels are out of numeric order,
                    // which has no effect, because the order of labels within one case section
                    // does not matter.
                    io.hasOfflineCmdList = true;
                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("2501400A0021F");
                    io.offlineTitleList.Add("DO_SAFE_VALUE");
                    io.offlineCmdList.Add("40003EF");
                    io.offlineTitleList.Add("SET_DO_SAFE_VALUE");
                    io.offlineCmdList.Add("7E5S21F");
                    io.offlineTitleList.Add("DO_POWER_ON_VALUE");
                    io.offlineCmdList.Add("40003EF");
                    io.offlineTitleList.Add("SET_DO_POWER_ON_VALUE");
                    io.offlineCmdList.Add("7E5P21F");
                    io.offlineTitleList.Add("SET_WDT_STATUS_TIMER");
                    io.offlineCmdList.Add("7E30FF21F");
                    io.offlineTitleList.Add("CLEAR_WDT_FLAG");
                    io.offlineCmdList.Add("7E121F");
                    if (io.hasDelayTime)
                    {
                        io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                        io.offlineCmdList.Add("7ERD0021W");                        
                    }
                break;
                case "7055":
                case "7055D":
                case "7044":
                case "7044D":
                case "7050":
                case "7050A":
                case "7050AD":
                case "7050D":
                case "7065":
                case "7065A":
                case "7065AD":
                case "7065B":
                case "7065BD":
                case "7065D":
                    // The same seven entries as the 7066 group fill indices 0 to 6, followed by up
                    // to three optional ones in the order DI_REVERSE, FILTER_WIDTH,
                    // RESPONSE_DELAY_TIME. With all three present, FILTER_WIDTH is at 8 and the
                    // delay entry at 9. In the 7041 group, the delay entry comes before
                    // FILTER_WIDTH instead.
                    io.hasOfflineCmdList = true;
                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("2501400A0021F");
                    io.offlineTitleList.Add("DO_SAFE_VALUE");
                    io.offlineCmdList.Add("40003EF");
                    io.offlineTitleList.Add("SET_DO_SAFE_VALUE");
                    io.offlineCmdList.Add("7E5S21F");
                    io.offlineTitleList.Add("DO_POWER_ON_VALUE");
                    io.offlineCmdList.Add("40003EF");
                    io.offlineTitleList.Add("SET_DO_POWER_ON_VALUE");
                    io.offlineCmdList.Add("7E5P21F");

                    io.offlineTitleList.Add("SET_WDT_STATUS_TIMER");
                    io.offlineCmdList.Add("7E30FF21F");
                    io.offlineTitleList.Add("CLEAR_WDT_FLAG");
                    io.offlineCmdList.Add("7E121F");

                    // DI_REVERSE here depends only on the firmware threshold, not on
                    // supportedProtocol as in the 7041 group.
                    if (ToFirmware(io.module.Firmware) >= 45568)
                    {
                        io.offlineTitleList.Add("DI_REVERSE");
                        io.offlineCmdList.Add("7ED0021F");
                    }

                    // FILTER_WIDTH's index depends on the firmware test above. With hasDIFilter
                    // set and ToFirmware below 45568 it is index 7; at 45568 or above it is index
                    // 8.
                    if (io.module.hasDIFilter)
                    {
                        io.offlineTitleList.Add("FILTER_WIDTH");
                        io.offlineCmdList.Add("7ESF000A21F");
                    }

                    if (io.hasDelayTime)
                    {
                        io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                        io.offlineCmdList.Add("7ERD0021W");                        
                    }
                break;
                case "7063":
                case "7063A":
                case "7063AD":
                case "7063B":
                case "7063BD":
                case "7063D":
                case "7060":
                case "7060D":
                    // The base table here is 13 entries: MODULE_CONFIG at 0, the five safe-value
                    // steps at 1 to 5, the five power-on steps at 6 to 10, and the watchdog pair
                    // at 11 and 12. DI_REVERSE, RESPONSE_DELAY_TIME and FILTER_WIDTH may follow in
                    // that order, for at most 16 entries.
                    io.hasOfflineCmdList = true;
                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("2501400A0021F");
                    // The read, compare and EEPROM steps for the safe value come before the plain
                    // set pair. The same order is repeated for the power-on value.
                    io.offlineTitleList.Add("READ_DO_SAFE_VALUE");
                    // The read steps end in "R" and the EEPROM steps in "P", while the set
                    // commands end in "F". The compare entry sends "4000003EF" and the plain value
                    // entry two steps later sends "4003EF", so the two value strings within one
                    // sequence are not the same.
                    io.offlineCmdList.Add("7E4S21R");
                    io.offlineTitleList.Add("COMPARE_DO_SAFE_VALUE");
                    io.offlineCmdList.Add("4000003EF");
                    io.offlineTitleList.Add("SET_DO_SAFE_VALUE_EEP");
                    io.offlineCmdList.Add("7E6S021P");
                    io.offlineTitleList.Add("DO_SAFE_VALUE");
                    io.offlineCmdList.Add("4003EF");
                    io.offlineTitleList.Add("SET_DO_SAFE_VALUE");
                    io.offlineCmdList.Add("7E5S21F");
                    io.offlineTitleList.Add("GET_DO_POWER_ON_VALUE");
                    io.offlineCmdList.Add("7E4P21R");
                    io.offlineTitleList.Add("COMPARE_DO_POWER");
                    io.offlineCmdList.Add("4000003EF");
                    io.offlineTitleList.Add("SET_DO_POWER_ON_VALUE_EEP");
                    io.offlineCmdList.Add("7E6P021P");
                    io.offlineTitleList.Add("DO_POWER_ON_VALUE");
                    io.offlineCmdList.Add("4003EF");
                    io.offlineTitleList.Add("SET_DO_POWER_ON_VALUE");
                    io.offlineCmdList.Add("7E5P21F");
                    io.offlineTitleList.Add("SET_WDT_STATUS_TIMER");
                    io.offlineCmdList.Add("7E30FF21F");
                    io.offlineTitleList.Add("CLEAR_WDT_FLAG");
                    io.offlineCmdList.Add("7E121F");

                    // The first branch needs protocol support and at least one DI channel.
                    // Substring(0, 4) is safe here, because every ID in this case has at least
                    // four characters.
                    if (io.supportedProtocol > 0 && io.module.diCh > 0)
                    {
                        // When both conditions hold, this branch adds DI_REVERSE and the firmware
                        // branch is never tested. With supportedProtocol above 0 but diCh 0,
                        // control falls through to the firmware branch. For a 7060D with
                        // supportedProtocol 0, ToFirmware giving 512 or more adds DI_REVERSE, and
                        // anything lower adds nothing.
                        io.offlineTitleList.Add("DI_REVERSE");
                        io.offlineCmdList.Add("7ED0021F");                            
                    }
                    else if ((io.module.ID.Substring(0, 4) == "7060" || io.module.ID.Substring(0, 4) == "7063") && ToFirmware(io.module.Firmware) >= 512)
                    {
                        io.offlineTitleList.Add("DI_REVERSE");
                        io.offlineCmdList.Add("7ED0021F");
                    }

                    // RESPONSE_DELAY_TIME comes before FILTER_WIDTH here, as in the 7041 group and
                    // unlike the 7055 group. With all options present, the delay entry is at 14
                    // and FILTER_WIDTH at 15.
                    if (io.hasDelayTime)
                    {
                        io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                        io.offlineCmdList.Add("7ERD0021W");
                    }

                    if (io.module.hasDIFilter)
                    {
                        io.offlineTitleList.Add("FILTER_WIDTH");
                        io.offlineCmdList.Add("7ESF000A21F");
                    }
                break;
                // GPS721 always gets RESPONSE_DELAY_TIME as its last entry, whatever hasDelayTime
                // says.
                case "GPS721":
                    // The GPS721 table is always 15 entries: MODULE_CONFIG, the five safe-value
                    // steps at 1 to 5, the five power-on steps at 6 to 10, GPS_MODE at 11, the
                    // watchdog pair at 12 and 13, and RESPONSE_DELAY_TIME at 14. No flag or
                    // firmware check changes it.
                    io.hasOfflineCmdList = true;
                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("2501400A0021F");
                    io.offlineTitleList.Add("READ_DO_SAFE_VALUE");
                    io.offlineCmdList.Add("7E4S21R");
                    io.offlineTitleList.Add("COMPARE_DO_SAFE_VALUE");
                    // Both compare entries in this table send "4003EF", where the 7063 group sends
                    // "4000003EF" for the compare steps. Otherwise the two sequences send the same
                    // read, EEPROM and set strings.
                    io.offlineCmdList.Add("4003EF");
                    io.offlineTitleList.Add("SET_DO_SAFE_VALUE_EEP");
                    io.offlineCmdList.Add("7E6S021P");
                    io.offlineTitleList.Add("DO_SAFE_VALUE");
                    io.offlineCmdList.Add("4003EF");
                    io.offlineTitleList.Add("SET_DO_SAFE_VALUE");
                    io.offlineCmdList.Add("7E5S21F");
                    io.offlineTitleList.Add("GET_DO_POWER_ON_VALUE");
                    io.offlineCmdList.Add("7E4P21R");
                    io.offlineTitleList.Add("COMPARE_DO_POWER");
                    io.offlineCmdList.Add("4003EF");
                    io.offlineTitleList.Add("SET_DO_POWER_ON_VALUE_EEP");
                    io.offlineCmdList.Add("7E6P021P");
                    io.offlineTitleList.Add("DO_POWER_ON_VALUE");
                    io.offlineCmdList.Add("4003EF");
                    io.offlineTitleList.Add("SET_DO_POWER_ON_VALUE");
                    io.offlineCmdList.Add("7E5P21F");
                    // In this method, GPS_MODE appears only in this case. It sits between the
                    // power-on steps and the watchdog pair.
                    io.offlineTitleList.Add("GPS_MODE");
                    io.offlineCmdList.Add("7EM021F");
                    io.offlineTitleList.Add("SET_WDT_STATUS_TIMER");
                    io.offlineCmdList.Add("7E30FF21F");
                    io.offlineTitleList.Add("CLEAR_WDT_FLAG");
                    io.offlineCmdList.Add("7E121F");
                    io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                    io.offlineCmdList.Add("7ERD0021W");
                break;
                // Single output channel. The safe and power-on value strings have no channel
                // digit, unlike the multi-channel 7022 and 7024 forms.
                case "7021":
                case "7021P":
                    // 7021 and 7021P get seven entries: MODULE_CONFIG, the safe value and its set,
                    // the power-on value and its set, and the watchdog pair. RESPONSE_DELAY_TIME
                    // is at 7 when added. The safe set command is "7E521F", while the
                    // multi-channel cases use "7E5" plus a channel digit, such as "7E5021F".
                    io.hasOfflineCmdList = true;
                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("2501320A0021F");
                    io.offlineTitleList.Add("CH0_AO_FOR_SAFE");
                    io.offlineCmdList.Add("2300.0003EF");
                    io.offlineTitleList.Add("CH0_SET_AO_SAFE");
                    io.offlineCmdList.Add("7E521F");
                    io.offlineTitleList.Add("CH0_AO_FOR_POWER");
                    io.offlineCmdList.Add("2300.0003EF");
                    io.offlineTitleList.Add("CH0_SET_AO_POWER");
                    io.offlineCmdList.Add("24421F");
                    io.offlineTitleList.Add("SET_WDT_STATUS_TIMER");
                    io.offlineCmdList.Add("7E30FF21F");
                    io.offlineTitleList.Add("CLEAR_WDT_FLAG");
                    io.offlineCmdList.Add("7E121F");
                    if (io.hasDelayTime)
                    {
                        io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                        io.offlineCmdList.Add("7ERD0021W");
                    }
                break;
                case "7021A":
                    // This is the same seven-entry layout as 7021, with "2501330A0021F" as
                    // MODULE_CONFIG and value strings that carry a sign ("23+00.0003EF" rather
                    // than "2300.0003EF"). The set commands are unchanged.
                    io.hasOfflineCmdList = true;
                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("2501330A0021F");
                    io.offlineTitleList.Add("CH0_AO_FOR_SAFE");
                    io.offlineCmdList.Add("23+00.0003EF");
                    io.offlineTitleList.Add("CH0_SET_AO_SAFE");
                    io.offlineCmdList.Add("7E521F");
                    io.offlineTitleList.Add("CH0_AO_FOR_POWER");
                    io.offlineCmdList.Add("23+00.0003EF");
                    io.offlineTitleList.Add("CH0_SET_AO_POWER");
                    io.offlineCmdList.Add("24421F");
                    io.offlineTitleList.Add("SET_WDT_STATUS_TIMER");
                    io.offlineCmdList.Add("7E30FF21F");
                    io.offlineTitleList.Add("CLEAR_WDT_FLAG");
                    io.offlineCmdList.Add("7E121F");
                    if (io.hasDelayTime)
                    {
                        io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                        io.offlineCmdList.Add("7ERD0021W");                        
                    }
                break;
                // Two channels. Each gets range/slew, then safe value and set, then power-on value
                // and set, in that order.
                case "7022":
                case "7022A":
                    // The 7022 table is 13 entries: MODULE_CONFIG, five entries for channel 0 at 1
                    // to 5, five for channel 1 at 6 to 10, and the watchdog pair at 11 and 12. Its
                    // value strings have no sign ("23000.0003EF"), unlike 7024's.
                    io.hasOfflineCmdList = true;
                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("25013F0A0021F");
                    // The range/slew strings here, "24900021F" and "24910021F", differ from the
                    // "24903021F" form that 7024U, 7028 and 7026 send under the same title. The
                    // string for this title is therefore set per model.
                    io.offlineTitleList.Add("CH0_SET_RANGE_SLEW");
                    io.offlineCmdList.Add("24900021F");
                    io.offlineTitleList.Add("CH0_AO_FOR_SAFE");
                    io.offlineCmdList.Add("23000.0003EF");
                    io.offlineTitleList.Add("CH0_SET_AO_SAFE");
                    io.offlineCmdList.Add("7E5021F");
                    io.offlineTitleList.Add("CH0_AO_FOR_POWER");
                    io.offlineCmdList.Add("23000.0003EF");
                    io.offlineTitleList.Add("CH0_SET_AO_POWER");
                    io.offlineCmdList.Add("244021F");
                    io.offlineTitleList.Add("CH1_SET_RANGE_SLEW");
                    io.offlineCmdList.Add("24910021F");
                    io.offlineTitleList.Add("CH1_AO_FOR_SAFE");
                    io.offlineCmdList.Add("23100.0003EF");
                    io.offlineTitleList.Add("CH1_SET_AO_SAFE");
                    io.offlineCmdList.Add("7E5121F");
                    io.offlineTitleList.Add("CH1_AO_FOR_POWER");
                    io.offlineCmdList.Add("23100.0003EF");
                    io.offlineTitleList.Add("CH1_SET_AO_POWER");
                    io.offlineCmdList.Add("244121F");
                    io.offlineTitleList.Add("SET_WDT_STATUS_TIMER");
                    io.offlineCmdList.Add("7E30FF21F");
                    io.offlineTitleList.Add("CLEAR_WDT_FLAG");
                    io.offlineCmdList.Add("7E121F");
                    if (io.hasDelayTime)
                    {
                        io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                        io.offlineCmdList.Add("7ERD0021W");                        
                    }
                break;
                // Four channels. Each channel's power-on pair follows its safe pair, and the
                // watchdog entries come after all channels.
                case "7024L":
                case "7024":
                case "7024R":
                    // The table for 7024, 7024L and 7024R is 19 entries: MODULE_CONFIG, four
                    // entries per channel for channels 0 to 3 at indices 1 to 16, and the watchdog
                    // pair at 17 and 18. This group has no range/slew entry, unlike 7022, 7024U
                    // and 7028.
                    io.hasOfflineCmdList = true;
                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("2501330A0021F");
                    // Channel c's four entries start at 1 + 4c. So CH2_AO_FOR_SAFE is at index 9
                    // and CH3_SET_AO_POWER at index 16.
                    io.offlineTitleList.Add("CH0_AO_FOR_SAFE");
                    io.offlineCmdList.Add("230+00.0003EF");
                    io.offlineTitleList.Add("CH0_SET_AO_SAFE");
                    io.offlineCmdList.Add("7E5021F");
                    io.offlineTitleList.Add("CH0_AO_FOR_POWER");
                    io.offlineCmdList.Add("230+00.0003EF");
                    io.offlineTitleList.Add("CH0_SET_AO_POWER");
                    io.offlineCmdList.Add("244021F");
                    io.offlineTitleList.Add("CH1_AO_FOR_SAFE");
                    io.offlineCmdList.Add("231+00.0003EF");
                    io.offlineTitleList.Add("CH1_SET_AO_SAFE");
                    io.offlineCmdList.Add("7E5121F");
                    io.offlineTitleList.Add("CH1_AO_FOR_POWER");
                    io.offlineCmdList.Add("231+00.0003EF");
                    io.offlineTitleList.Add("CH1_SET_AO_POWER");
                    io.offlineCmdList.Add("244121F");
                    io.offlineTitleList.Add("CH2_AO_FOR_SAFE");
                    io.offlineCmdList.Add("232+00.0003EF");
                    io.offlineTitleList.Add("CH2_SET_AO_SAFE");
                    io.offlineCmdList.Add("7E5221F");
                    io.offlineTitleList.Add("CH2_AO_FOR_POWER");
                    io.offlineCmdList.Add("232+00.0003EF");
                    io.offlineTitleList.Add("CH2_SET_AO_POWER");
                    io.offlineCmdList.Add("244221F");
                    io.offlineTitleList.Add("CH3_AO_FOR_SAFE");
                    io.offlineCmdList.Add("233+00.0003EF");
                    io.offlineTitleList.Add("CH3_SET_AO_SAFE");
                    io.offlineCmdList.Add("7E5321F");
                    io.offlineTitleList.Add("CH3_AO_FOR_POWER");
                    io.offlineCmdList.Add("233+00.0003EF");
                    io.offlineTitleList.Add("CH3_SET_AO_POWER");
                    io.offlineCmdList.Add("244321F");
                    io.offlineTitleList.Add("SET_WDT_STATUS_TIMER");
                    io.offlineCmdList.Add("7E30FF21F");
                    io.offlineTitleList.Add("CLEAR_WDT_FLAG");
                    io.offlineCmdList.Add("7E121F");
                    if (io.hasDelayTime)
                    {
                        io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                        io.offlineCmdList.Add("7ERD0021W");                        
                    }
                break;
                case "7024U":
                case "7024UD":
                    // Declared inside the case body, so it is scoped to the switch block.
                    bool needUDeSetting = false;
                    // Each channel contributes eleven entries: one range/slew entry plus five
                    // steps each for the safe value and the power-on value. Channel c starts at
                    // index 1 + 11c, so CH2_SET_RANGE_SLEW is at 23 and the watchdog pair lands at
                    // 45 and 46. DI_REVERSE and DO_POWER_ON_SAFE_VALUE follow at 47 and 48.
                    io.hasOfflineCmdList = true;
                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("2501000A0021F");
                    io.offlineTitleList.Add("CH0_SET_RANGE_SLEW");
                    io.offlineCmdList.Add("24903021F");
                    // For each channel: read the stored safe value, compare it, write it to
                    // EEPROM, then set it. The power-on value follows with the same four steps.
                    // The channel digit comes right after each command prefix.
                    io.offlineTitleList.Add("CH0_READ_AO_SAFE_VALUE");
                    io.offlineCmdList.Add("7E4021R");
                    io.offlineTitleList.Add("CH0_COMPARE_AO_SAFE_VALUE");
                    io.offlineCmdList.Add("23+00.0003EF");
                    io.offlineTitleList.Add("CH0_AO_SAFE_VALUE_EEP");
                    // The EEPROM commands put the channel digit after "7E6S" or "7E6P". The
                    // compare entries have no channel digit at all ("23+00.0003EF" for every
                    // channel), unlike the AO_FOR entries right after them, such as
                    // "230+00.0003EF" for channel 0.
                    io.offlineCmdList.Add("7E6S0+00.00021P");
                    io.offlineTitleList.Add("CH0_AO_FOR_SAFE");
                    io.offlineCmdList.Add("230+00.0003EF");
                    io.offlineTitleList.Add("CH0_SET_AO_SAFE");
                    io.offlineCmdList.Add("7E5021F");
                    io.offlineTitleList.Add("CH0_READ_AO_POWER_VALUE");
                    io.offlineCmdList.Add("247021R");
                    io.offlineTitleList.Add("CH0_COMPARE_AO_POWER_VALUE");
                    io.offlineCmdList.Add("23+00.0003EF");
                    io.offlineTitleList.Add("CH0_AO_POWER_ON_VALUE_EEP");
                    io.offlineCmdList.Add("7E6P0+00.00021P");
                    io.offlineTitleList.Add("CH0_AO_FOR_POWER");
                    io.offlineCmdList.Add("230+00.0003EF");
                    io.offlineTitleList.Add("CH0_SET_AO_POWER");
                    io.offlineCmdList.Add("244021F");
                    io.offlineTitleList.Add("CH1_SET_RANGE_SLEW");
                    io.offlineCmdList.Add("24913021F");
                    io.offlineTitleList.Add("CH1_READ_AO_SAFE_VALUE");
                    io.offlineCmdList.Add("7E4121R");
                    io.offlineTitleList.Add("CH1_COMPARE_AO_SAFE_VALUE");
                    io.offlineCmdList.Add("23+00.0003EF");
                    io.offlineTitleList.Add("CH1_AO_SAFE_VALUE_EEP");
                    io.offlineCmdList.Add("7E6S1+00.00021P");
                    io.offlineTitleList.Add("CH1_AO_FOR_SAFE");
                    io.offlineCmdList.Add("231+00.0003EF");
                    io.offlineTitleList.Add("CH1_SET_AO_SAFE");
                    io.offlineCmdList.Add("7E5121F");
                    io.offlineTitleList.Add("CH1_READ_AO_POWER_VALUE");
                    io.offlineCmdList.Add("247121R");
                    io.offlineTitleList.Add("CH1_COMPARE_AO_POWER_VALUE");
                    io.offlineCmdList.Add("23+00.0003EF");
                    io.offlineTitleList.Add("CH1_AO_POWER_ON_VALUE_EEP");
                    io.offlineCmdList.Add("7E6P1+00.00021P");
                    io.offlineTitleList.Add("CH1_AO_FOR_POWER");
                    io.offlineCmdList.Add("231+00.0003EF");
                    io.offlineTitleList.Add("CH1_SET_AO_POWER");
                    io.offlineCmdList.Add("244121F");
                    io.offlineTitleList.Add("CH2_SET_RANGE_SLEW");
                    io.offlineCmdList.Add("24923021F");
                    io.offlineTitleList.Add("CH2_READ_AO_SAFE_VALUE");
                    io.offlineCmdList.Add("7E4221R");
                    io.offlineTitleList.Add("CH2_COMPARE_AO_SAFE_VALUE");
                    io.offlineCmdList.Add("23+00.0003EF");
                    io.offlineTitleList.Add("CH2_AO_SAFE_VALUE_EEP");
                    io.offlineCmdList.Add("7E6S2+00.00021P");
                    io.offlineTitleList.Add("CH2_AO_FOR_SAFE");
                    io.offlineCmdList.Add("232+00.0003EF");
                    io.offlineTitleList.Add("CH2_SET_AO_SAFE");
                    io.offlineCmdList.Add("7E5221F");
                    io.offlineTitleList.Add("CH2_READ_AO_POWER_VALUE");
                    io.offlineCmdList.Add("247221R");
                    io.offlineTitleList.Add("CH2_COMPARE_AO_POWER_VALUE");
                    io.offlineCmdList.Add("23+00.0003EF");
                    io.offlineTitleList.Add("CH2_AO_POWER_ON_VALUE_EEP");
                    io.offlineCmdList.Add("7E6P2+00.00021P");
                    io.offlineTitleList.Add("CH2_AO_FOR_POWER");
                    io.offlineCmdList.Add("232+00.0003EF");
                    io.offlineTitleList.Add("CH2_SET_AO_POWER");
                    io.offlineCmdList.Add("244221F");
                    io.offlineTitleList.Add("CH3_SET_RANGE_SLEW");
                    io.offlineCmdList.Add("24933021F");
                    io.offlineTitleList.Add("CH3_READ_AO_SAFE_VALUE");
                    io.offlineCmdList.Add("7E4321R");
                    io.offlineTitleList.Add("CH3_COMPARE_AO_SAFE_VALUE");
                    io.offlineCmdList.Add("23+00.0003EF");
                    io.offlineTitleList.Add("CH3_AO_SAFE_VALUE_EEP");
                    io.offlineCmdList.Add("7E6S3+00.00021P");
                    io.offlineTitleList.Add("CH3_AO_FOR_SAFE");
                    io.offlineCmdList.Add("233+00.0003EF");
                    io.offlineTitleList.Add("CH3_SET_AO_SAFE");
                    io.offlineCmdList.Add("7E5321F");
                    io.offlineTitleList.Add("CH3_READ_AO_POWER_VALUE");
                    io.offlineCmdList.Add("247321R");
                    io.offlineTitleList.Add("CH3_COMPARE_AO_POWER_VALUE");
                    io.offlineCmdList.Add("23+00.0003EF");
                    io.offlineTitleList.Add("CH3_AO_POWER_ON_VALUE_EEP");
                    io.offlineCmdList.Add("7E6P3+00.00021P");
                    io.offlineTitleList.Add("CH3_AO_FOR_POWER");
                    io.offlineCmdList.Add("233+00.0003EF");
                    io.offlineTitleList.Add("CH3_SET_AO_POWER");
                    io.offlineCmdList.Add("244321F");
                    io.offlineTitleList.Add("SET_WDT_STATUS_TIMER");
                    io.offlineCmdList.Add("7E30FF21F");
                    io.offlineTitleList.Add("CLEAR_WDT_FLAG");
                    io.offlineCmdList.Add("7E121F");
                    // Both IDs in this case set the flag, so DI_REVERSE and DO_POWER_ON_SAFE_VALUE
                    // are always added for 7024U and 7024UD.
                    if (io.module.ID == "7024U")
                    {
                        needUDeSetting = true;
                    }
                    else if(io.module.ID == "7024UD")
                    {
                        needUDeSetting = true;
                    }


                    if(needUDeSetting)
                    {
                        // Here DI_REVERSE and DO_POWER_ON_SAFE_VALUE come after the watchdog pair.
                        // 7026 puts DI_REVERSE second and DO_POWER_ON_SAFE_VALUE just before the
                        // watchdog pair.
                        io.offlineTitleList.Add("DI_REVERSE");
                        io.offlineCmdList.Add("7ED0021F");
                        io.offlineTitleList.Add("DO_POWER_ON_SAFE_VALUE");
                        io.offlineCmdList.Add("7E5000021F");
                    }

                    // Either the firmware number or hVersion reaching the threshold adds
                    // BATTERY_BACKUP_STATUS.
                    if(ToFirmware(io.module.Firmware) >= 41474 || io.module.hVersion >= 41474)
                    {                        
                        // BATTERY_BACKUP_STATUS is at index 49 when added, so RESPONSE_DELAY_TIME
                        // is at 50 with it and at 49 without. A module whose firmware value is
                        // 41473 but whose hVersion is 41474 still gets the battery entry, because
                        // either side of the OR is enough.
                        io.offlineTitleList.Add("BATTERY_BACKUP_STATUS");
                        io.offlineCmdList.Add("40BB0021F");
                    }

                    if (io.hasDelayTime)
                    {
                        io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                        io.offlineCmdList.Add("7ERD0021W");                        
                    }
                break;
                case "7028":
                case "7028D":
                    // The 7028 table is 43 entries: MODULE_CONFIG, then five entries per channel
                    // for channels 0 to 7, and the watchdog pair at 41 and 42. Channel c starts at
                    // 1 + 5c, so CH7_SET_RANGE_SLEW is at 36. BATTERY_BACKUP_STATUS, if added, is
                    // at 43, and RESPONSE_DELAY_TIME at 43 or 44.
                    io.hasOfflineCmdList = true;
                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("2501000A0021F");
                    io.offlineTitleList.Add("CH0_SET_RANGE_SLEW");
                    io.offlineCmdList.Add("24903021F");
                    io.offlineTitleList.Add("CH0_AO_FOR_SAFE");
                    // For channels 0 to 3, the per-channel strings match the 7024U entries with
                    // the same titles, such as "230+00.0003EF" and "7E5021F". 7028 has no read,
                    // compare or EEPROM steps between them.
                    io.offlineCmdList.Add("230+00.0003EF");
                    io.offlineTitleList.Add("CH0_SET_AO_SAFE");
                    io.offlineCmdList.Add("7E5021F");
                    io.offlineTitleList.Add("CH0_AO_FOR_POWER");
                    io.offlineCmdList.Add("230+00.0003EF");
                    io.offlineTitleList.Add("CH0_SET_AO_POWER");
                    io.offlineCmdList.Add("244021F");
                    io.offlineTitleList.Add("CH1_SET_RANGE_SLEW");
                    io.offlineCmdList.Add("24913021F");
                    io.offlineTitleList.Add("CH1_AO_FOR_SAFE");
                    io.offlineCmdList.Add("231+00.0003EF");
                    io.offlineTitleList.Add("CH1_SET_AO_SAFE");
                    io.offlineCmdList.Add("7E5121F");
                    io.offlineTitleList.Add("CH1_AO_FOR_POWER");
                    io.offlineCmdList.Add("231+00.0003EF");
                    io.offlineTitleList.Add("CH1_SET_AO_POWER");
                    io.offlineCmdList.Add("244121F");
                    io.offlineTitleList.Add("CH2_SET_RANGE_SLEW");
                    io.offlineCmdList.Add("24923021F");
                    io.offlineTitleList.Add("CH2_AO_FOR_SAFE");
                    io.offlineCmdList.Add("232+00.0003EF");
                    io.offlineTitleList.Add("CH2_SET_AO_SAFE");
                    io.offlineCmdList.Add("7E5221F");
                    io.offlineTitleList.Add("CH2_AO_FOR_POWER");
                    io.offlineCmdList.Add("232+00.0003EF");
                    io.offlineTitleList.Add("CH2_SET_AO_POWER");
                    io.offlineCmdList.Add("244221F");
                    io.offlineTitleList.Add("CH3_SET_RANGE_SLEW");
                    io.offlineCmdList.Add("24933021F");
                    io.offlineTitleList.Add("CH3_AO_FOR_SAFE");
                    io.offlineCmdList.Add("233+00.0003EF");
                    io.offlineTitleList.Add("CH3_SET_AO_SAFE");
                    io.offlineCmdList.Add("7E5321F");
                    io.offlineTitleList.Add("CH3_AO_FOR_POWER");
                    io.offlineCmdList.Add("233+00.0003EF");
                    io.offlineTitleList.Add("CH3_SET_AO_POWER");
                    io.offlineCmdList.Add("244321F");
                    io.offlineTitleList.Add("CH4_SET_RANGE_SLEW");
                    io.offlineCmdList.Add("24943021F");
                    io.offlineTitleList.Add("CH4_AO_FOR_SAFE");
                    io.offlineCmdList.Add("234+00.0003EF");
                    io.offlineTitleList.Add("CH4_SET_AO_SAFE");
                    io.offlineCmdList.Add("7E5421F");
                    io.offlineTitleList.Add("CH4_AO_FOR_POWER");
                    io.offlineCmdList.Add("234+00.0003EF");
                    io.offlineTitleList.Add("CH4_SET_AO_POWER");
                    io.offlineCmdList.Add("244421F");
                    io.offlineTitleList.Add("CH5_SET_RANGE_SLEW");
                    io.offlineCmdList.Add("24953021F");
                    io.offlineTitleList.Add("CH5_AO_FOR_SAFE");
                    io.offlineCmdList.Add("235+00.0003EF");
                    io.offlineTitleList.Add("CH5_SET_AO_SAFE");
                    io.offlineCmdList.Add("7E5521F");
                    io.offlineTitleList.Add("CH5_AO_FOR_POWER");
                    io.offlineCmdList.Add("235+00.0003EF");
                    io.offlineTitleList.Add("CH5_SET_AO_POWER");
                    io.offlineCmdList.Add("244521F");
                    io.offlineTitleList.Add("CH6_SET_RANGE_SLEW");
                    io.offlineCmdList.Add("24963021F");
                    io.offlineTitleList.Add("CH6_AO_FOR_SAFE");
                    io.offlineCmdList.Add("236+00.0003EF");
                    io.offlineTitleList.Add("CH6_SET_AO_SAFE");
                    io.offlineCmdList.Add("7E5621F");
                    io.offlineTitleList.Add("CH6_AO_FOR_POWER");
                    io.offlineCmdList.Add("236+00.0003EF");
                    io.offlineTitleList.Add("CH6_SET_AO_POWER");
                    io.offlineCmdList.Add("244621F");
                    io.offlineTitleList.Add("CH7_SET_RANGE_SLEW");
                    io.offlineCmdList.Add("24973021F");
                    io.offlineTitleList.Add("CH7_AO_FOR_SAFE");
                    io.offlineCmdList.Add("237+00.0003EF");
                    io.offlineTitleList.Add("CH7_SET_AO_SAFE");
                    io.offlineCmdList.Add("7E5721F");
                    io.offlineTitleList.Add("CH7_AO_FOR_POWER");
                    io.offlineCmdList.Add("237+00.0003EF");
                    io.offlineTitleList.Add("CH7_SET_AO_POWER");
                    io.offlineCmdList.Add("244721F");
                    io.offlineTitleList.Add("SET_WDT_STATUS_TIMER");
                    io.offlineCmdList.Add("7E30FF21F");
                    io.offlineTitleList.Add("CLEAR_WDT_FLAG");
                    io.offlineCmdList.Add("7E121F");
                    if (ToFirmware(io.module.Firmware) >= 41474 || io.module.hVersion >= 41474)
                    {
                        io.offlineTitleList.Add("BATTERY_BACKUP_STATUS");
                        io.offlineCmdList.Add("40BB0021F");
                    }

                    if (io.hasDelayTime)
                    {
                        io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                        io.offlineCmdList.Add("7ERD0021W");                        
                    }
                break;
                // Both analog outputs are configured first, then six input ranges, then three
                // alarm channels. The watchdog timer string here differs from the usual
                // "7E30FF21F".
                case "7026":
                    // The 7026 table is 31 entries: 0 MODULE_CONFIG, 1 DI_REVERSE, 2 and 3
                    // range/slew, 4 to 7 the two safe pairs, 8 to 11 the two power-on pairs, 12
                    // CHANNEL_ENABLE_STATUS, 13 to 18 ranges, 19 to 21 alarm modes, 22 to 27
                    // limits, 28 DO_POWER_ON_SAFE_VALUE, and 29 and 30 the watchdog pair.
                    // RESPONSE_DELAY_TIME, if added, is at 31.
                    io.hasOfflineCmdList = true;
                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("250100060021F");
                    io.offlineTitleList.Add("DI_REVERSE");
                    io.offlineCmdList.Add("7ED0021F");
                    io.offlineTitleList.Add("CH0_SET_RANGE_SLEW");
                    io.offlineCmdList.Add("24903021F");
                    io.offlineTitleList.Add("CH1_SET_RANGE_SLEW");
                    io.offlineCmdList.Add("24913021F");
                    // Unlike 7022, the outputs here are grouped by step, not by channel: both safe
                    // pairs come before both power-on pairs. So CH1_AO_FOR_SAFE is at index 6 and
                    // CH0_AO_FOR_POWER at index 8.
                    io.offlineTitleList.Add("CH0_AO_FOR_SAFE");
                    io.offlineCmdList.Add("230+00.0003EF");
                    io.offlineTitleList.Add("CH0_SET_AO_SAFE");
                    io.offlineCmdList.Add("7E5021F");
                    io.offlineTitleList.Add("CH1_AO_FOR_SAFE");
                    io.offlineCmdList.Add("231+00.0003EF");
                    io.offlineTitleList.Add("CH1_SET_AO_SAFE");
                    io.offlineCmdList.Add("7E5121F");
                    io.offlineTitleList.Add("CH0_AO_FOR_POWER");
                    io.offlineCmdList.Add("230+00.0003EF");
                    io.offlineTitleList.Add("CH0_SET_AO_POWER");
                    io.offlineCmdList.Add("244021F");
                    io.offlineTitleList.Add("CH1_AO_FOR_POWER");
                    io.offlineCmdList.Add("231+00.0003EF");
                    io.offlineTitleList.Add("CH1_SET_AO_POWER");
                    io.offlineCmdList.Add("244121F");
                    io.offlineTitleList.Add("CHANNEL_ENABLE_STATUS");
                    io.offlineCmdList.Add("2453F21F");
                    // The six ranges occupy indices 13 to 18 and use the same "R0821F" strings as
                    // 7019.
                    io.offlineTitleList.Add("CH0_INPUT_RANGE");
                    io.offlineCmdList.Add("247C0R0821F");
                    io.offlineTitleList.Add("CH1_INPUT_RANGE");
                    io.offlineCmdList.Add("247C1R0821F");
                    io.offlineTitleList.Add("CH2_INPUT_RANGE");
                    io.offlineCmdList.Add("247C2R0821F");
                    io.offlineTitleList.Add("CH3_INPUT_RANGE");
                    io.offlineCmdList.Add("247C3R0821F");
                    io.offlineTitleList.Add("CH4_INPUT_RANGE");
                    io.offlineCmdList.Add("247C4R0821F");
                    io.offlineTitleList.Add("CH5_INPUT_RANGE");
                    io.offlineCmdList.Add("247C5R0821F");
                    io.offlineTitleList.Add("CH0_ALARM_MODE");
                    io.offlineCmdList.Add("40DAC021F");
                    io.offlineTitleList.Add("CH1_ALARM_MODE");
                    io.offlineCmdList.Add("40DAC121F");
                    io.offlineTitleList.Add("CH2_ALARM_MODE");
                    io.offlineCmdList.Add("40DAC221F");
                    // For each alarm channel, the high limit comes before the low limit. In 7002
                    // and 7003, all low limits come first and the high limits follow as a group.
                    io.offlineTitleList.Add("CH0_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+10.000C021F");
                    io.offlineTitleList.Add("CH0_LOW_ALARM_LIMIT");
                    io.offlineCmdList.Add("40LO-10.000C021F");
                    io.offlineTitleList.Add("CH1_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+10.000C121F");
                    io.offlineTitleList.Add("CH1_LOW_ALARM_LIMIT");
                    io.offlineCmdList.Add("40LO-10.000C121F");
                    io.offlineTitleList.Add("CH2_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+10.000C221F");
                    io.offlineTitleList.Add("CH2_LOW_ALARM_LIMIT");
                    io.offlineCmdList.Add("40LO-10.000C221F");
                    io.offlineTitleList.Add("DO_POWER_ON_SAFE_VALUE");
                    io.offlineCmdList.Add("7E5000021F");
                    io.offlineTitleList.Add("SET_WDT_STATUS_TIMER");
                    io.offlineCmdList.Add("7E30FA21F");
                    io.offlineTitleList.Add("CLEAR_WDT_FLAG");
                    io.offlineCmdList.Add("7E121F");
                    if (io.hasDelayTime)
                    {
                        io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                        io.offlineCmdList.Add("7ERD0021W");                        
                    }
                break;
                // Eight channels of ranges, offsets and alarms, plus three user-defined values (A,
                // B, C) for each of T70 to T77. The T value is the only part of those strings that
                // changes.
                case "7005":
                    // The 7005 table is 62 entries: 0 MODULE_CONFIG, 1 CHANNEL_ENABLE_STATUS, 2 to
                    // 9 ranges, 10 to 17 temperature offsets, 18 to 25 low alarms, 26 to 33 high
                    // alarms, 34 DO_POWER_ON_SAFE_VALUE, 35 TEMPERATURE_FORMAT, 36 to 59
                    // user-defined values, and 60 and 61 the watchdog pair. RESPONSE_DELAY_TIME is
                    // at 62 when added.
                    io.hasOfflineCmdList = true;
                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("2501000A0021F");
                    io.offlineTitleList.Add("CHANNEL_ENABLE_STATUS");
                    io.offlineCmdList.Add("245FF21F");
                    // Range strings for this model end in "R6021F", an ending no other case in
                    // this method uses.
                    io.offlineTitleList.Add("CH0_INPUT_RANGE");
                    io.offlineCmdList.Add("247C0R6021F");
                    io.offlineTitleList.Add("CH1_INPUT_RANGE");
                    io.offlineCmdList.Add("247C1R6021F");
                    io.offlineTitleList.Add("CH2_INPUT_RANGE");
                    io.offlineCmdList.Add("247C2R6021F");
                    io.offlineTitleList.Add("CH3_INPUT_RANGE");
                    io.offlineCmdList.Add("247C3R6021F");
                    io.offlineTitleList.Add("CH4_INPUT_RANGE");
                    io.offlineCmdList.Add("247C4R6021F");
                    io.offlineTitleList.Add("CH5_INPUT_RANGE");
                    io.offlineCmdList.Add("247C5R6021F");
                    io.offlineTitleList.Add("CH6_INPUT_RANGE");
                    io.offlineCmdList.Add("247C6R6021F");
                    io.offlineTitleList.Add("CH7_INPUT_RANGE");
                    io.offlineCmdList.Add("247C7R6021F");
                    io.offlineTitleList.Add("CH0_TEMPERATURE_OFFSET");
                    io.offlineCmdList.Add("40A2C0T0021F");
                    io.offlineTitleList.Add("CH1_TEMPERATURE_OFFSET");
                    io.offlineCmdList.Add("40A2C1T0021F");
                    io.offlineTitleList.Add("CH2_TEMPERATURE_OFFSET");
                    io.offlineCmdList.Add("40A2C2T0021F");
                    io.offlineTitleList.Add("CH3_TEMPERATURE_OFFSET");
                    io.offlineCmdList.Add("40A2C3T0021F");
                    io.offlineTitleList.Add("CH4_TEMPERATURE_OFFSET");
                    io.offlineCmdList.Add("40A2C4T0021F");
                    io.offlineTitleList.Add("CH5_TEMPERATURE_OFFSET");
                    io.offlineCmdList.Add("40A2C5T0021F");
                    io.offlineTitleList.Add("CH6_TEMPERATURE_OFFSET");
                    io.offlineCmdList.Add("40A2C6T0021F");
                    io.offlineTitleList.Add("CH7_TEMPERATURE_OFFSET");
                    io.offlineCmdList.Add("40A2C7T0021F");
                    // Low and high alarm commands differ only in the letter after "40D" (L or H),
                    // followed by "C" and the channel digit.
                    io.offlineTitleList.Add("CH0_LOW_ALARM");
                    io.offlineCmdList.Add("40DLC021F");
                    io.offlineTitleList.Add("CH1_LOW_ALARM");
                    io.offlineCmdList.Add("40DLC121F");
                    io.offlineTitleList.Add("CH2_LOW_ALARM");
                    io.offlineCmdList.Add("40DLC221F");
                    io.offlineTitleList.Add("CH3_LOW_ALARM");
                    io.offlineCmdList.Add("40DLC321F");
                    io.offlineTitleList.Add("CH4_LOW_ALARM");
                    io.offlineCmdList.Add("40DLC421F");
                    io.offlineTitleList.Add("CH5_LOW_ALARM");
                    io.offlineCmdList.Add("40DLC521F");
                    io.offlineTitleList.Add("CH6_LOW_ALARM");
                    io.offlineCmdList.Add("40DLC621F");
                    io.offlineTitleList.Add("CH7_LOW_ALARM");
                    io.offlineCmdList.Add("40DLC721F");
                    io.offlineTitleList.Add("CH0_HIGH_ALARM");
                    io.offlineCmdList.Add("40DHC021F");
                    io.offlineTitleList.Add("CH1_HIGH_ALARM");
                    io.offlineCmdList.Add("40DHC121F");
                    io.offlineTitleList.Add("CH2_HIGH_ALARM");
                    io.offlineCmdList.Add("40DHC221F");
                    io.offlineTitleList.Add("CH3_HIGH_ALARM");
                    io.offlineCmdList.Add("40DHC321F");
                    io.offlineTitleList.Add("CH4_HIGH_ALARM");
                    io.offlineCmdList.Add("40DHC421F");
                    io.offlineTitleList.Add("CH5_HIGH_ALARM");
                    io.offlineCmdList.Add("40DHC521F");
                    io.offlineTitleList.Add("CH6_HIGH_ALARM");
                    io.offlineCmdList.Add("40DHC621F");
                    io.offlineTitleList.Add("CH7_HIGH_ALARM");
                    io.offlineCmdList.Add("40DHC721F");
                    // DO_POWER_ON_SAFE_VALUE and TEMPERATURE_FORMAT come before the user-defined
                    // values. They are not grouped with the watchdog pair at the end.
                    io.offlineTitleList.Add("DO_POWER_ON_SAFE_VALUE");
                    io.offlineCmdList.Add("7E5000021F");
                    io.offlineTitleList.Add("TEMPERATURE_FORMAT");
                    io.offlineCmdList.Add("7EDC21F");
                    // The user-defined values run in T order, three per T (A, B, C), so value A
                    // for T7n is at index 36 + 3n. For example, T73_USER_DEFINE_VALUE_A is at 45
                    // and T77_USER_DEFINE_VALUE_C at 59.
                    io.offlineTitleList.Add("T70_USER_DEFINE_VALUE_A");
                    io.offlineCmdList.Add("40SAT70C3A86F00B21F");
                    io.offlineTitleList.Add("T70_USER_DEFINE_VALUE_B");
                    io.offlineCmdList.Add("40SBT70C397AB12C21F");
                    io.offlineTitleList.Add("T70_USER_DEFINE_VALUE_C");
                    io.offlineCmdList.Add("40SCT70C3428615B21F");
                    io.offlineTitleList.Add("T71_USER_DEFINE_VALUE_A");
                    io.offlineCmdList.Add("40SAT71C3A86F00B21F");
                    io.offlineTitleList.Add("T71_USER_DEFINE_VALUE_B");
                    io.offlineCmdList.Add("40SBT71C397AB12C21F");
                    io.offlineTitleList.Add("T71_USER_DEFINE_VALUE_C");
                    io.offlineCmdList.Add("40SCT71C3428615B21F");
                    io.offlineTitleList.Add("T72_USER_DEFINE_VALUE_A");
                    io.offlineCmdList.Add("40SAT72C3A86F00B21F");
                    io.offlineTitleList.Add("T72_USER_DEFINE_VALUE_B");
                    io.offlineCmdList.Add("40SBT72C397AB12C21F");
                    io.offlineTitleList.Add("T72_USER_DEFINE_VALUE_C");
                    io.offlineCmdList.Add("40SCT72C3428615B21F");
                    io.offlineTitleList.Add("T73_USER_DEFINE_VALUE_A");
                    io.offlineCmdList.Add("40SAT73C3A86F00B21F");
                    io.offlineTitleList.Add("T73_USER_DEFINE_VALUE_B");
                    io.offlineCmdList.Add("40SBT73C397AB12C21F");
                    io.offlineTitleList.Add("T73_USER_DEFINE_VALUE_C");
                    io.offlineCmdList.Add("40SCT73C3428615B21F");
                    io.offlineTitleList.Add("T74_USER_DEFINE_VALUE_A");
                    io.offlineCmdList.Add("40SAT74C3A86F00B21F");
                    io.offlineTitleList.Add("T74_USER_DEFINE_VALUE_B");
                    io.offlineCmdList.Add("40SBT74C397AB12C21F");
                    io.offlineTitleList.Add("T74_USER_DEFINE_VALUE_C");
                    io.offlineCmdList.Add("40SCT74C3428615B21F");
                    io.offlineTitleList.Add("T75_USER_DEFINE_VALUE_A");
                    io.offlineCmdList.Add("40SAT75C3A86F00B21F");
                    io.offlineTitleList.Add("T75_USER_DEFINE_VALUE_B");
                    io.offlineCmdList.Add("40SBT75C397AB12C21F");
                    io.offlineTitleList.Add("T75_USER_DEFINE_VALUE_C");
                    io.offlineCmdList.Add("40SCT75C3428615B21F");
                    io.offlineTitleList.Add("T76_USER_DEFINE_VALUE_A");
                    io.offlineCmdList.Add("40SAT76C3A86F00B21F");
                    io.offlineTitleList.Add("T76_USER_DEFINE_VALUE_B");
                    io.offlineCmdList.Add("40SBT76C397AB12C21F");
                    io.offlineTitleList.Add("T76_USER_DEFINE_VALUE_C");
                    io.offlineCmdList.Add("40SCT76C3428615B21F");
                    io.offlineTitleList.Add("T77_USER_DEFINE_VALUE_A");
                    io.offlineCmdList.Add("40SAT77C3A86F00B21F");
                    io.offlineTitleList.Add("T77_USER_DEFINE_VALUE_B");
                    io.offlineCmdList.Add("40SBT77C397AB12C21F");
                    io.offlineTitleList.Add("T77_USER_DEFINE_VALUE_C");
                    io.offlineCmdList.Add("40SCT77C3428615B21F");
                    io.offlineTitleList.Add("SET_WDT_STATUS_TIMER");
                    io.offlineCmdList.Add("7E30FF21F");
                    io.offlineTitleList.Add("CLEAR_WDT_FLAG");
                    io.offlineCmdList.Add("7E121F");
                    if (io.hasDelayTime)
                    {
                        io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                        io.offlineCmdList.Add("7ERD0021W");                        
                    }
                break;
                case "7002":
                    // For the ID "7002" the table is 19 entries: 0 MODULE_CONFIG, 1
                    // CHANNEL_ENABLE_STATUS, 2 DI_REVERSE, 3 to 6 ranges, 7 SET_ALARM_STATUS, 8 to
                    // 11 low limits, 12 to 15 high limits, 16 DO_POWER_ON_SAFE_VALUE, and 17 and
                    // 18 the watchdog pair. RESPONSE_DELAY_TIME is at 19 when added.
                    io.hasOfflineCmdList = true;
                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("2501000A0021F");
                    io.offlineTitleList.Add("CHANNEL_ENABLE_STATUS");
                    // This enable string, "2450F21F", is shorter than 7003's "245FF21F". 7002
                    // sends four ranges where 7003 sends eight.
                    io.offlineCmdList.Add("2450F21F");
                    io.offlineTitleList.Add("DI_REVERSE");
                    io.offlineCmdList.Add("7ED0021F");
                    io.offlineTitleList.Add("CH0_INPUT_RANGE");
                    io.offlineCmdList.Add("247C0R0821F");
                    io.offlineTitleList.Add("CH1_INPUT_RANGE");
                    io.offlineCmdList.Add("247C1R0821F");
                    io.offlineTitleList.Add("CH2_INPUT_RANGE");
                    io.offlineCmdList.Add("247C2R0821F");
                    io.offlineTitleList.Add("CH3_INPUT_RANGE");
                    io.offlineCmdList.Add("247C3R0821F");
                    // The alarm setting is chosen by exact ID. In the else branch, per-channel
                    // alarm modes are added instead of one status command.
                    if (io.module.ID == "7002")
                    {
                        io.offlineTitleList.Add("SET_ALARM_STATUS");
                        io.offlineCmdList.Add("40DA21F");
                    }
                    else
                    {
                        io.offlineTitleList.Add("CH0_ALARM_MODE");
                        io.offlineCmdList.Add("40DAC021F");
                        io.offlineTitleList.Add("CH1_ALARM_MODE");
                        io.offlineCmdList.Add("40DAC121F");
                    }
                    io.offlineTitleList.Add("CH0_LOW_ALARM_LIMIT");
                    io.offlineCmdList.Add("40LO-10.000C021F");
                    io.offlineTitleList.Add("CH1_LOW_ALARM_LIMIT");
                    io.offlineCmdList.Add("40LO-10.000C121F");
                    // CH2 and CH3 limits are added only for the IDs listed here. Other IDs get
                    // limits for channels 0 and 1 only.
                    if (io.module.ID == "87002" || io.module.ID == "7002")
                    {
                        io.offlineTitleList.Add("CH2_LOW_ALARM_LIMIT");
                        io.offlineCmdList.Add("40LO-10.000C221F");
                        io.offlineTitleList.Add("CH3_LOW_ALARM_LIMIT");
                        io.offlineCmdList.Add("40LO-10.000C321F");
                    }
                    io.offlineTitleList.Add("CH0_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+10.000C021F");
                    io.offlineTitleList.Add("CH1_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+10.000C121F");
                    if (io.module.ID == "87002" || io.module.ID == "7002")
                    {
                        io.offlineTitleList.Add("CH2_HIGH_ALARM_LIMIT");
                        io.offlineCmdList.Add("40HI+10.000C221F");
                        io.offlineTitleList.Add("CH3_HIGH_ALARM_LIMIT");
                        io.offlineCmdList.Add("40HI+10.000C321F");
                    }
                    io.offlineTitleList.Add("DO_POWER_ON_SAFE_VALUE");
                    io.offlineCmdList.Add("7E5000021F");
                    io.offlineTitleList.Add("SET_WDT_STATUS_TIMER");
                    io.offlineCmdList.Add("7E30FF21F");
                    io.offlineTitleList.Add("CLEAR_WDT_FLAG");
                    io.offlineCmdList.Add("7E121F");
                    if (io.hasDelayTime)
                    {
                        io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                        io.offlineCmdList.Add("7ERD0021W");                        
                    }
                break;
                case "7003":
                    // The 7003 table is 22 entries: 0 MODULE_CONFIG, 1 CHANNEL_ENABLE_STATUS, 2 to
                    // 9 ranges, 10 SET_ALARM_STATUS, 11 to 14 low limits, 15 to 18 high limits, 19
                    // DO_POWER_ON_SAFE_VALUE, and 20 and 21 the watchdog pair. Alarm limits cover
                    // channels 0 to 3 only, although eight ranges are set.
                    io.hasOfflineCmdList = true;
                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("2501000A0021F");
                    io.offlineTitleList.Add("CHANNEL_ENABLE_STATUS");
                    io.offlineCmdList.Add("245FF21F");
                    io.offlineTitleList.Add("CH0_INPUT_RANGE");
                    io.offlineCmdList.Add("247C0R0821F");
                    io.offlineTitleList.Add("CH1_INPUT_RANGE");
                    io.offlineCmdList.Add("247C1R0821F");
                    io.offlineTitleList.Add("CH2_INPUT_RANGE");
                    io.offlineCmdList.Add("247C2R0821F");
                    io.offlineTitleList.Add("CH3_INPUT_RANGE");
                    io.offlineCmdList.Add("247C3R0821F");
                    io.offlineTitleList.Add("CH4_INPUT_RANGE");
                    io.offlineCmdList.Add("247C4R0821F");
                    io.offlineTitleList.Add("CH5_INPUT_RANGE");
                    io.offlineCmdList.Add("247C5R0821F");
                    io.offlineTitleList.Add("CH6_INPUT_RANGE");
                    io.offlineCmdList.Add("247C6R0821F");
                    io.offlineTitleList.Add("CH7_INPUT_RANGE");
                    io.offlineCmdList.Add("247C7R0821F");
                    io.offlineTitleList.Add("SET_ALARM_STATUS");
                    io.offlineCmdList.Add("40DA21F");
                    // Both the low and the high limits here use the text "+00.000". 7002 uses
                    // "-10.000" for low and "+10.000" for high.
                    io.offlineTitleList.Add("CH0_LOW_ALARM_LIMIT");
                    io.offlineCmdList.Add("40LO+00.000C021F");
                    io.offlineTitleList.Add("CH1_LOW_ALARM_LIMIT");
                    io.offlineCmdList.Add("40LO+00.000C121F");
                    io.offlineTitleList.Add("CH2_LOW_ALARM_LIMIT");
                    io.offlineCmdList.Add("40LO+00.000C221F");
                    io.offlineTitleList.Add("CH3_LOW_ALARM_LIMIT");
                    io.offlineCmdList.Add("40LO+00.000C321F");
                    io.offlineTitleList.Add("CH0_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+00.000C021F");
                    io.offlineTitleList.Add("CH1_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+00.000C121F");
                    io.offlineTitleList.Add("CH2_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+00.000C221F");
                    io.offlineTitleList.Add("CH3_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+00.000C321F");
                    io.offlineTitleList.Add("DO_POWER_ON_SAFE_VALUE");
                    io.offlineCmdList.Add("7E5000021F");
                    io.offlineTitleList.Add("SET_WDT_STATUS_TIMER");
                    io.offlineCmdList.Add("7E30FF21F");
                    io.offlineTitleList.Add("CLEAR_WDT_FLAG");
                    io.offlineCmdList.Add("7E121F");
                    if (io.hasDelayTime)
                    {
                        io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                        io.offlineCmdList.Add("7ERD0021W");
                    }
                break;
                case "7004":
                    // This table is one entry, or two with hasDelayTime: MODULE_CONFIG at 0 and
                    // the delay entry at 1.
                    io.hasOfflineCmdList = true;
                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("250140060021F");
                    if (io.hasDelayTime)
                    {
                        io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                        io.offlineCmdList.Add("7ERD0021W");                        
                    }
                break;
                // Unknown models keep the empty lists created above and return false.
                default:
                    // The flag is already false from the top of the method, so this line leaves it
                    // false. A null ID also ends up here, because a C# switch on a null string
                    // matches no case label and goes to default.
                    io.hasOfflineCmdList = false;
                break;
                    
            } //switch

            // Pads the other lists to the same length as offlineCmdList, so every command index
            // has a description, a reply and a status.
            if (io.hasOfflineCmdList)
            {
                // cmdDescList is cleared here rather than replaced, so it must already exist on io
                // before the first call.
                io.cmdDescList.Clear();
                // The loop counts the entries in offlineCmdList but never reads the command text.
                // For a 7083 module with hasDelayTime set, eight commands produce eight "NONE"
                // descriptions, eight empty replies and eight status slots at indices 0 to 7.
                // offlineRecList and offlineCmdStatus were created empty at the top, so they end
                // up exactly as long as the command list. On the false path, cmdDescList is not
                // touched.
                foreach (string line in io.offlineCmdList)
                {
                    // Each command gets the description "NONE", an empty reply slot, and status
                    // -1, which marks it as not yet run.
                    io.cmdDescList.Add("NONE");
                    io.offlineRecList.Add("");
                    io.offlineCmdStatus.Add(-1);
                }                              
            }

            // True means the four command-side lists and cmdDescList have equal, non-zero length.
            return io.hasOfflineCmdList;
        }

    }
}
