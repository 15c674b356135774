/*
 * Builds, for one module, an ordered table of offline commands with a title for each, chosen by
 * the exact module ID string and by a few flags and firmware values held on the CIO object.
 * Load_7K_OfflineCmd first replaces four per-module lists with empty ones. A single switch then
 * appends to the title and command lists in lockstep. When the ID is supported, it sizes the
 * record and status lists, and clears and sizes the description list, to the same length, so one
 * index refers to the same entry in every list. The return value is also stored in
 * hasOfflineCmdList: true for any ID the switch names, false for any other. io.module, io.TT and
 * the capability flags must already be set, because this method only reads them.
 */
using System;

namespace LANNOTRA
{
    /// <summary>
    /// 80環境ModuleDLL 離線命令表
    /// </summary>
    public static partial class OfflineCmdList
    {
        /// <summary>
        /// Load Offline Command List, return true if cmd is loaded, return false if model is not support offline command
        /// 讀取離線命令表，如果讀取完成回傳true反之模組不支援回傳false
        /// </summary>
        public static bool Load_7K_OfflineCmd(ref CIO io, bool needNotify)
        {
            // The flag starts false so that an ID not named in the switch reports no list. Every
            // supported case sets it back to true as its first statement, before appending
            // anything. Because the parameter is passed by ref, this and every later assignment
            // reach the caller's variable whether CIO is a class or a struct.
            io.hasOfflineCmdList = false;
            // New List instances replace whatever the CIO held, so entries from an earlier call
            // for another module never carry over. Any other code still holding a reference to an
            // old list keeps seeing the old contents. The status and record lists stay empty
            // through the switch and are filled only at the end, once the command list is final.
            io.offlineCmdStatus = new System.Collections.Generic.List<int>();
            io.offlineRecList = new System.Collections.Generic.List<string>();
            // Every case appends a title and then its command, one pair at a time. As a result
            // offlineTitleList[i] always names offlineCmdList[i], and the two lists always have
            // equal length. Adding a title without its command, or the reverse, would shift the
            // pairing of every later entry, and the trailing loop would size the other lists by
            // the command count alone.
            io.offlineCmdList = new System.Collections.Generic.List<string>();
            io.offlineTitleList = new System.Collections.Generic.List<string>();

            //----------------------------------------------------------------------
            switch (io.module.ID)
            {
                // 計數器模組
                case "7080":
                // Matching uses C# string switch semantics, which are ordinal and case-sensitive.
                // "7080B" enters this case, but "7080b" or an ID with a trailing space falls to
                // default and the method returns false. All four labels share one body. To give
                // one variant its own entries, test io.module.ID inside the body, as the 701816
                // case does, rather than adding a label elsewhere.
                case "7080B":
                case "7080BD":
                case "7080D":

                    io.hasOfflineCmdList = true;
                    // io.TT selects between two layouts for the same IDs. When TT is 81, the list
                    // holds MODULE_CONFIG, INPUT_MODE and the two trigger levels: four entries, or
                    // five with RESPONSE_DELAY_TIME when hasDelayTime is set. Any other TT value,
                    // including 0, gets a different MODULE_CONFIG string plus eighteen more
                    // entries: 22 in all, or 23 with the delay entry.
                    if (io.TT == 81)
                    {
                        io.offlineTitleList.Add("MODULE_CONFIG");
                        io.offlineCmdList.Add("2501510A0021F");
                    }
                    else
                    {
                        io.offlineTitleList.Add("MODULE_CONFIG");
                        io.offlineCmdList.Add("2501500A0021F");
                    }

                    // INPUT_MODE and the two trigger-level entries are added for every TT value.
                    // Indexes 1 to 3 therefore hold the same titles in both layouts, and only
                    // index 0's command string and everything from index 4 onward depend on TT.
                    io.offlineTitleList.Add("INPUT_MODE");
                    io.offlineCmdList.Add("24B021F");

                    io.offlineTitleList.Add("LOW_TRIGGER_LEVEL");
                    io.offlineCmdList.Add("241L0821F");

                    io.offlineTitleList.Add("HIGH_TRIGGER_LEVEL");
                    io.offlineCmdList.Add("241H2421F");

                    // This second test of TT is the exact negation of the first. The eighteen
                    // entries below appear exactly when the longer MODULE_CONFIG string was chosen
                    // above. Changing one condition without the other would pair the short
                    // configuration string with the long list, or the long string with the short
                    // one.
                    if (io.TT != 81)
                    {
                        io.offlineTitleList.Add("FILTER_STATUS");
                        io.offlineCmdList.Add("244121F");

                        io.offlineTitleList.Add("LOW_LEVEL_MIN_WIDTH");
                        io.offlineCmdList.Add("240L0000221F");

                        io.offlineTitleList.Add("HIGH_LEVEL_MAX_WIDTH");
                        io.offlineCmdList.Add("240H0000221F");

                        // Each CH0/CH1 pair in this block differs in one character that follows
                        // the channel index. When a string for one channel changes, the partner
                        // entry and both titles have to be checked together, because nothing here
                        // derives one from the other.
                        io.offlineTitleList.Add("CH0_MAX_COUNTER");
                        io.offlineCmdList.Add("2430FFFFFFFF21F");

                        io.offlineTitleList.Add("CH1_MAX_COUNTER");
                        io.offlineCmdList.Add("2431FFFFFFFF21F");

                        // 計數器預設值 0
                        io.offlineTitleList.Add("CH0_PRESET_COUNTER");
                        io.offlineCmdList.Add("40P00000000021F");

                        io.offlineTitleList.Add("CH1_PRESET_COUNTER");
                        io.offlineCmdList.Add("40P10000000021F");

                        io.offlineTitleList.Add("CH0_COUNT_STATUS");
                        io.offlineCmdList.Add("2450121F");

                        io.offlineTitleList.Add("CH1_COUNT_STATUS");
                        io.offlineCmdList.Add("2451121F");

                        io.offlineTitleList.Add("CH0_RESET_COUNTER");
                        io.offlineCmdList.Add("246021F");

                        io.offlineTitleList.Add("CH1_RESET_COUNTER");
                        io.offlineCmdList.Add("246121F");

                        io.offlineTitleList.Add("GATE_MODE");
                        io.offlineCmdList.Add("24A221F");

                        // The CF_ entries close the non-81 block. With hasDelayTime set,
                        // RESPONSE_DELAY_TIME follows CH1_CF_ALARM_STATUS directly at index 22.
                        // With TT 81 it sits at index 4 instead, so the delay entry has no fixed
                        // position across layouts.
                        io.offlineTitleList.Add("CF_ALARM_MODE");
                        io.offlineCmdList.Add("7EA021F");

                        io.offlineTitleList.Add("CF_DO_OUTPUT");
                        io.offlineCmdList.Add("40DO0021F");

                        io.offlineTitleList.Add("CH0_CF_ALARM_VALUE");
                        io.offlineCmdList.Add("40PAFFFFFFFF21F");

                        io.offlineTitleList.Add("CH1_CF_ALARM_VALUE");
                        io.offlineCmdList.Add("40SAFFFFFFFF21F");

                        io.offlineTitleList.Add("CH0_CF_ALARM_STATUS");
                        io.offlineCmdList.Add("40DA021F");

                        io.offlineTitleList.Add("CH1_CF_ALARM_STATUS");
                        io.offlineCmdList.Add("40DA121F");
                    }

                    // hasDelayTime comes from the CIO, not from the module ID. Two modules with
                    // the same ID can therefore produce lists that differ by this one entry.
                    // Wherever RESPONSE_DELAY_TIME appears in this method it carries the same
                    // command string, so changing that string means changing every occurrence.
                    if (io.hasDelayTime)
                    {
                        io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                        io.offlineCmdList.Add("7ERD0021W");
                    }

                    // break ends the case. C# does not allow falling from one case body into the
                    // next, so each module family's list is built only from the statements between
                    // its labels and its break.
                    break;

                // 編碼器模組
                case "7083":
                case "7083B":
                case "7083BD":
                case "7083D":
                    // Encoder IDs get seven fixed entries: the MODULE_CONFIG string shared with
                    // the 7084, 7088 and 708816 cases and the non-81 7080 layout, then three
                    // preset counters and three encoder modes covering channels 0 to 2. No TT or
                    // firmware test applies here, so only hasDelayTime changes the count, from 7
                    // to 8.
                    io.hasOfflineCmdList = true;
                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("2501500A0021F");

                    io.offlineTitleList.Add("CH0_PRESET_COUNTER");
                    io.offlineCmdList.Add("40P00000000021F");

                    io.offlineTitleList.Add("CH1_PRESET_COUNTER");
                    io.offlineCmdList.Add("40P10000000021F");

                    io.offlineTitleList.Add("CH2_PRESET_COUNTER");
                    io.offlineCmdList.Add("40P20000000021F");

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

                // 類比輸入模組
                case "7084":
                    // 7084 builds 48 fixed entries, or 49 with the delay entry. The groups come in
                    // a fixed order: ranges; XOR and filter; low-pass times; the three frequency
                    // settings; maximum counters; presets; count enable; resets; battery backup.
                    // An entry inserted in the middle shifts the index of everything after it.
                    io.hasOfflineCmdList = true;

                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("2501500A0021F");

                    // Channels 0 to 7 are written as a single character in each string. The CH0 to
                    // CH7 entries of one setting differ only in that character, and the titles
                    // follow the same channel numbering.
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

                    // FILTER_STATUS here carries a different command string from the FILTER_STATUS
                    // in the 7080 case. Titles are plain labels, so a title identifies a command
                    // only together with the module ID that produced the list.
                    io.offlineTitleList.Add("FILTER_STATUS");
                    io.offlineCmdList.Add("2440021F");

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

                    io.offlineTitleList.Add("MODULE_FREQMODE");
                    io.offlineCmdList.Add("40FH0021F");

                    io.offlineTitleList.Add("MODULE_FREQTIMEOUT");
                    io.offlineCmdList.Add("40FT0A21F");

                    io.offlineTitleList.Add("MODULE_STOPONOVERFLOW");
                    io.offlineCmdList.Add("40SCFF21F");

                    // The eight maximum-counter strings share one body and differ only in the
                    // channel character, running from the CH0 string to the CH7 string in order.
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

                    // 計數器與頻率預設值 0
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

                    // ENABLE_COUNTSTATUS uses the same command string that the 7088, 7017 and
                    // other cases title CHANNEL_ENABLE_STATUS. This method keeps no link between
                    // titles across cases, so renaming one title leaves the others unchanged.
                    io.offlineTitleList.Add("ENABLE_COUNTSTATUS");
                    io.offlineCmdList.Add("245FF21F");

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

                    // BATTERY_BACKUP_STATUS is added here for every 7084 with no condition. The
                    // 7024U and 7028 cases add the same entry only when a firmware or hardware
                    // version reaches a threshold.
                    io.offlineTitleList.Add("BATTERY_BACKUP_STATUS");
                    io.offlineCmdList.Add("40BB0021F");

                    if (io.hasDelayTime)
                    {
                        io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                        io.offlineCmdList.Add("7ERD0021W");
                    }
                    break;

                case "7088":
                case "7088D":
                    // 7088 and 7088D produce 78 fixed entries, or 79 with the delay entry. Worked
                    // count: 3 header entries, plus 24 for eight each of max, preset and reset
                    // counters, plus 48 for six PWM settings across eight channels, plus the two
                    // watchdog entries and SAVE_PWM.
                    io.hasOfflineCmdList = true;
                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("2501500A0021F");

                    io.offlineTitleList.Add("CHANNEL_ENABLE_STATUS");
                    io.offlineCmdList.Add("245FF21F");

                    // This DI_REVERSE string is the same literal that the 7013 cases title
                    // MODULE_SAMPLERATE. Here it is added unconditionally, while most other cases
                    // gate it on firmware or protocol values.
                    io.offlineTitleList.Add("DI_REVERSE");
                    io.offlineCmdList.Add("7ED0021F");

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

                    //////計數器/////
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

                    ///////PWM/////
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

                    // The duty strings contain a decimal point, so strings for different settings
                    // vary in length. Nothing in this method assumes a fixed command length.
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

                    // This watchdog timer string and the CLEAR_WDT_FLAG string that follows are
                    // the same literals used by most cases with watchdog entries. The 7026 case
                    // uses a different timer string under the same title.
                    io.offlineTitleList.Add("SET_WDT_STATUS_TIMER");
                    io.offlineCmdList.Add("7E30FF21F");

                    io.offlineTitleList.Add("CLEAR_WDT_FLAG");
                    io.offlineCmdList.Add("7E121F");

                    // SAVE_PWM comes after every per-channel PWM entry and before the optional
                    // delay entry, so it is the last fixed command of the 7088 list.
                    io.offlineTitleList.Add("SAVE_PWM");
                    io.offlineCmdList.Add("24W21F");

                    if (io.hasDelayTime)
                    {
                        io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                        io.offlineCmdList.Add("7ERD0021W");
                    }
                    break;

                case "708816":
                    // 708816 has 16 PWM channels and no counter, DI or watchdog entries. Count:
                    // MODULE_CONFIG, then five settings across 16 channels for 80 entries, then
                    // SAVE_PWM. That gives 82, or 83 with the delay entry. Unlike 7088, it has no
                    // TRIGSTATE group.
                    io.hasOfflineCmdList = true;
                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("2501500A0021F");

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

                    // Channels 10 to 15 are written as the single characters A to F in place of
                    // the channel digit. CH10 pairs with a string holding A, and CH15 pairs with
                    // one holding F, keeping one character per channel.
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

                    // These SYNCSTATE strings are one character longer than the SYNCSTATE strings
                    // in the 7088 case. Each table keeps its own form, so the two lists cannot
                    // share code without keeping that difference.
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

                    io.offlineTitleList.Add("SAVE_PWM");
                    io.offlineCmdList.Add("24W21F");

                    if (io.hasDelayTime)
                    {
                        io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                        io.offlineCmdList.Add("7ERD0021W");
                    }
                    break;

                case "7017":
                case "7017F":
                    // 7017 and 7017F produce two entries, or three with the delay entry. Their
                    // MODULE_CONFIG string is the same literal used by 7012, 7014 and the
                    // unflagged branch of 7017R.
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
                    // The three C variants share a body whose MODULE_CONFIG string differs from
                    // the plain 7017 case. Otherwise the entries and their order match that case.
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

                case "7017A5":
                    // 7017A5 has no hasDelayTime block. Its list is always exactly two entries,
                    // whatever the flag holds.
                    io.hasOfflineCmdList = true;
                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("25011B0A0021F");

                    io.offlineTitleList.Add("CHANNEL_ENABLE_STATUS");
                    io.offlineCmdList.Add("245FF21F");
                    break;

                // 類比輸入模組
                case "7017R":
                case "7017RMS":

                    io.hasOfflineCmdList = true;
                    // hasModuleToChTypeCode chooses between a per-channel layout and a short one.
                    // With the flag set, the list has ten entries: a distinct MODULE_CONFIG
                    // string, the channel enable and eight per-channel ranges. Without it, only
                    // MODULE_CONFIG and the channel enable are added, two entries, before the
                    // optional delay entry.
                    if (io.hasModuleToChTypeCode)
                    {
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
                        // The fallback MODULE_CONFIG string is the same literal as the 7017/7017F
                        // case, so an unflagged 7017R produces the same list as a 7017.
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

                // 類比輸入模組
                case "7017Z":
                    io.hasOfflineCmdList = true;

                    // 7017Z always starts with MODULE_CONFIG and SINGLEENDED_DIFFERENTIAL. The
                    // channel layout that follows depends on io.module.aiCh, not on the ID.
                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("2501000A0021F");

                    io.offlineTitleList.Add("SINGLEENDED_DIFFERENTIAL");
                    io.offlineCmdList.Add("40S021F");

                    // Only an aiCh of exactly 10 takes the ten-channel layout, giving 13 entries.
                    // Any other value, including 0, 8 or 20, takes the twenty-channel branch with
                    // 23 entries. Each count gains one more with the delay entry.
                    if (io.module.aiCh == 10)
                    {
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
                    }
                    else
                    {
                        // The twenty-channel branch uses a longer CHANNEL_ENABLE_STATUS string
                        // than the ten-channel one, and it writes the channel in two characters
                        // inside each range string.
                        io.offlineTitleList.Add("CHANNEL_ENABLE_STATUS");
                        io.offlineCmdList.Add("2450FFFFF21F");
                        //　設定輸入
                        io.offlineTitleList.Add("CH0_INPUT_RANGE");
                        // With two characters per channel, CH0 to CH9 become 00 to 09, CH10 to
                        // CH15 become 0A to 0F, and CH16 to CH19 become 10 to 13. For example,
                        // CH16_INPUT_RANGE pairs with the string holding 10.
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

                case "7017mC16":
                    // 7017mC16 produces 24 entries, or 25 with the delay entry: MODULE_CONFIG,
                    // SINGLEENDED_DIFFERENTIAL, the channel enable, 16 ranges and 5 log settings.
                    // Its ranges use the one-character channel form with A to F, unlike the
                    // two-character form of the 7017Z twenty-channel branch.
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

                    // The five LOG_ entries come after all channel ranges. LOG_START_TIME and
                    // LOG_END_TIME are fixed literals, and nothing here reads the clock, so every
                    // call yields the same strings.
                    io.offlineTitleList.Add("LOG_SAMPLE_MODE");
                    io.offlineCmdList.Add("40DLC021F");

                    io.offlineTitleList.Add("LOG_OVERWRITE");
                    io.offlineCmdList.Add("40DLO121F");

                    io.offlineTitleList.Add("LOG_SAMPLE_PERIOD");
                    io.offlineCmdList.Add("40DLP00000121F");

                    io.offlineTitleList.Add("LOG_START_TIME");
                    io.offlineCmdList.Add("40DLB2016101000000121F");

                    io.offlineTitleList.Add("LOG_END_TIME");
                    io.offlineCmdList.Add("40DLE2016101000000121F");

                    if (io.hasDelayTime)
                    {
                        io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                        io.offlineCmdList.Add("7ERD0021W");
                    }

                    break;

                case "7005":
                    // 7005 produces 62 fixed entries, or 63 with the delay entry. Count: 2 header
                    // entries; 32 for ranges, temperature offsets, low alarms and high alarms
                    // across eight channels; 2 for the DO and temperature-format entries; 24
                    // user-defined values; and the two watchdog entries.
                    io.hasOfflineCmdList = true;

                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("2501000A0021F");

                    io.offlineTitleList.Add("CHANNEL_ENABLE_STATUS");
                    io.offlineCmdList.Add("245FF21F");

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

                    // The temperature offsets follow the ranges in the same channel order. The low
                    // alarms then run CH0 to CH7, and after them the high alarms run CH0 to CH7.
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

                    io.offlineTitleList.Add("DO_POWER_ON_SAFE_VALUE");
                    io.offlineCmdList.Add("7E5000021F");

                    io.offlineTitleList.Add("TEMPERATURE_FORMAT");
                    io.offlineCmdList.Add("7EDC21F");

                    // The 24 user-defined entries cover T70 to T77, each with A, B and C. For one
                    // letter the strings differ only in the digit after T. The A, B and C bodies
                    // repeat unchanged for every T number, so editing one value means editing
                    // eight strings.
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

                case "7018":
                case "7018BL":
                case "7018P":
                    // The 7018, 7018BL and 7018P IDs produce 12 entries, or 13 with the delay
                    // entry: MODULE_CONFIG, the channel enable, the CJC enable, a module CJC
                    // offset and eight per-channel CJC offsets. This list has no range entries.
                    io.hasOfflineCmdList = true;
                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("2501050A0021F");

                    io.offlineTitleList.Add("CHANNEL_ENABLE_STATUS");
                    io.offlineCmdList.Add("245FF21F");

                    io.offlineTitleList.Add("CJC_ENABLE_STATUS");
                    io.offlineCmdList.Add("7EC121F");

                    // Each per-channel CJC offset string adds a C and the channel character to the
                    // module offset string's form. For example, CH3 pairs with the string ending
                    // in C3 before the common suffix.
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
                    break;

                case "7018R":
                    // 7018R starts like the 7018 case, but with hasModuleToChTypeCode set it
                    // inserts eight range entries before MODULE_CJC_OFFSET. With the flag set,
                    // MODULE_CJC_OFFSET therefore moves from index 3 to index 11.
                    io.hasOfflineCmdList = true;
                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("2501050A0021F");

                    io.offlineTitleList.Add("CHANNEL_ENABLE_STATUS");
                    io.offlineCmdList.Add("245FF21F");

                    io.offlineTitleList.Add("CJC_ENABLE_STATUS");
                    io.offlineCmdList.Add("7EC121F");

                    if (io.hasModuleToChTypeCode)
                    {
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

                    // The thermocouple-open entry is tested after the delay entry. With both flags
                    // set it is the last entry. With only hasThermoOpen set it directly follows
                    // CH7_CJC_OFFSET.
                    if (io.hasThermoOpen)
                    {
                        io.offlineTitleList.Add("ENABLE_THERMOCOUPLE_OPEN_DETECTION");
                        io.offlineCmdList.Add("7EEO021W");
                    }

                    break;

                case "701816":
                case "701816K":
                    io.hasOfflineCmdList = true;

                    // This test sits inside the shared case so that 701816K gets its own
                    // MODULE_CONFIG string while every later entry stays identical for both IDs.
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

                    io.offlineTitleList.Add("CHANNEL_ENABLE_STATUS");
                    // The 16-channel enable string is longer than the 245FF21F used by the
                    // eight-channel cases. The CJC offsets below run CH0 to CH15, with A to F
                    // standing in for channels 10 to 15.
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

                case "7019R":
                case "7019":
                    // 7019 and 7019R produce 28 entries, or 29 with the delay entry. The CJC
                    // offsets come before the ranges and the temperature offsets. The 7019Z case
                    // instead places its ranges before the CJC entries, so equal titles sit at
                    // different indexes in the two lists.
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

                case "7019Z":
                    // 7019Z has ten channels and produces 34 entries, or 35 with the delay entry.
                    // It uses the ten-channel enable string that also appears in 7017Z and 7018Z,
                    // and its ranges, CJC offsets and temperature offsets each run CH0 to CH9.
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
                    // 7018Z produces 24 entries, or 25 with the delay entry. Its range strings
                    // match the 7018R flagged branch rather than the 7019Z ones, and its ranges
                    // follow all ten CJC offsets.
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

                case "7015":
                case "7015P":
                    // 7015 and 7015P cover six channels: MODULE_CONFIG, the channel enable, six
                    // ranges and six temperature offsets. That is 14 entries, or 15 with the delay
                    // entry.
                    io.hasOfflineCmdList = true;

                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("2501000A0021F");

                    io.offlineTitleList.Add("CHANNEL_ENABLE_STATUS");
                    io.offlineCmdList.Add("2453F21F");

                    io.offlineTitleList.Add("CH0_INPUT_RANGE");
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

                case "7016":
                case "7016D":
                case "7016P":
                case "7016PD":
                    // The 7016 family produces 13 fixed entries, or 14 with the delay entry. It
                    // has no per-channel range entries, and its alarm limits are single
                    // module-wide values rather than per-channel ones.
                    io.hasOfflineCmdList = true;

                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("2501050A0021F");

                    io.offlineTitleList.Add("CHANNEL_SELECTED");
                    io.offlineCmdList.Add("243021F");

                    io.offlineTitleList.Add("EXCITATION_AO");
                    io.offlineCmdList.Add("247+00.00021F");

                    io.offlineTitleList.Add("AO_POWER_ON_VALUE");
                    io.offlineCmdList.Add("24S21F");

                    io.offlineTitleList.Add("LINEAR_MAPPING_STATUS");
                    io.offlineCmdList.Add("40A021F");

                    // The linear-map titles carry a 7016_ prefix, and the 7014 case uses 7014_
                    // titles with different strings. Matching such entries by title therefore
                    // needs the module prefix.
                    io.offlineTitleList.Add("7016_SOURCE_LINEAR_MAP");
                    io.offlineCmdList.Add("406-10.000+10.00021F");

                    io.offlineTitleList.Add("7016_TARGET_LINEAR_MAP");
                    io.offlineCmdList.Add("407-10.000+10.00021F");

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
                    // Base count for the 7011 family is 9 entries. SET_LED_MODE adds one for IDs
                    // containing D, and hasDelayTime adds another, so the total ranges from 9 to
                    // 11.
                    io.hasOfflineCmdList = true;

                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("2501050A0021F");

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

                    // The LED entry depends on the ID text rather than on a flag. Any ID in this
                    // case that contains an uppercase D qualifies. For example, "7011D" and
                    // "7011PD" give an index of 4 and gain SET_LED_MODE, while "7011" and "7011P"
                    // give -1 and do not.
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
                    // The 7012 family produces 7 base entries, then SET_LED_MODE for the D
                    // variants, then the optional delay entry, in that order.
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
                    // 7013 and 7013D start with only MODULE_CONFIG. The LED entry, the sample-rate
                    // entry and the delay entry are each optional, so the list holds 1 to 4
                    // entries.
                    io.hasOfflineCmdList = true;

                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("2501200A0021F");

                    if (io.module.ID.IndexOf("D") >= 0)
                    {
                        io.offlineTitleList.Add("SET_LED_MODE");
                        io.offlineCmdList.Add("248121F");
                    }

                    // ToFirmware turns the module's Firmware value into a number for this
                    // comparison. A result of 45321 or more adds MODULE_SAMPLERATE; 45320 does
                    // not. The entry comes after SET_LED_MODE, so its index is 1 or 2 depending on
                    // the ID.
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

                case "7013P":
                case "7013PD":
                    // 7013P and 7013PD add alarm, DO and watchdog entries to the 7013 layout: 7
                    // base entries. The same LED, firmware and delay tests then append up to three
                    // more.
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
                    // The 7014 family produces 10 base entries. The three linear-mapping entries
                    // come right after MODULE_CONFIG and before the alarm limits. LED and delay
                    // entries are appended as in 7012.
                    io.hasOfflineCmdList = true;

                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("2501080A0021F");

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
                    // 7033 and 7033D produce only MODULE_CONFIG plus the optional LED and delay
                    // entries, from 1 to 3 entries.
                    io.hasOfflineCmdList = true;

                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("2501000A0021F");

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

                // 繼電器輸出模組
                case "705816":
                case "705916":
                case "705816D":
                case "705916D":
                    // This case appends RESPONSE_DELAY_TIME at index 1, directly after
                    // MODULE_CONFIG, without testing hasDelayTime. Each DO value entry precedes
                    // its matching SET_ entry, safe value first, then power-on value, so each
                    // value sits just before the entry titled as setting it.
                    io.hasOfflineCmdList = true;

                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("2501400A0021F");

                    io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                    io.offlineCmdList.Add("7ERD0021W");

                    io.offlineTitleList.Add("DO_SAFE_VALUE");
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
                    // The plain relay IDs produce MODULE_CONFIG alone, or with the delay entry:
                    // one or two entries.
                    io.hasOfflineCmdList = true;

                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("2501400A0021F");

                    if (io.hasDelayTime)
                    {
                        io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                        io.offlineCmdList.Add("7ERD0021W");
                    }

                    break;

                // 數位輸入模組
                case "7041":
                case "7041D":
                case "7051":
                case "7051D":
                case "7052":
                case "7052D":
                case "7053":
                case "7053D":
                    // The 7041/705x input group appends in the order MODULE_CONFIG, DI_REVERSE,
                    // RESPONSE_DELAY_TIME, FILTER_WIDTH, each after the first being optional, so
                    // the list holds 1 to 4 entries.
                    io.hasOfflineCmdList = true;

                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("2501400A0021F");

                    // The || short-circuits. With supportedProtocol above 0, ToFirmware is not
                    // called and DI_REVERSE is added. With supportedProtocol 0 or less, the
                    // firmware value decides: 45319 adds the entry, 45318 does not.
                    if (io.supportedProtocol > 0 || ToFirmware(io.module.Firmware) >= 45319)
                    {
                        io.offlineTitleList.Add("DI_REVERSE");
                        io.offlineCmdList.Add("7ED0021F");
                    }

                    if (io.hasDelayTime)
                    {
                        io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                        io.offlineCmdList.Add("7ERD0021W");
                    }

                    // The filter flag is read from io.module, not from io itself like
                    // hasDelayTime. Both objects have to be populated before the call.
                    if (io.module.hasDIFilter)
                    {
                        io.offlineTitleList.Add("FILTER_WIDTH");
                        io.offlineCmdList.Add("7ESF000A21F");
                    }

                    break;

                // DIO模組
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
                    // This DIO group produces 7 entries, or 8 with the delay entry. Its DO value
                    // strings are longer than those of the 7066 and 7055 groups under the same
                    // titles, so the groups cannot share strings.
                    io.hasOfflineCmdList = true;
                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("2501400A0021F");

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
                    // The 7066, 7064, 7068 and 7069 IDs use the same seven titles as the 7043
                    // group, with shorter DO value strings, and add only the optional delay entry.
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
                    // The 7055, 7044, 7050 and 7065 IDs share the 7066 group's first seven
                    // entries. Three optional ones follow in this order: DI_REVERSE, FILTER_WIDTH,
                    // RESPONSE_DELAY_TIME.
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

                    // Only the firmware value decides DI_REVERSE here. supportedProtocol is not
                    // consulted. A value of 45568 or more adds the entry.
                    if (ToFirmware(io.module.Firmware) >= 45568)
                    {
                        io.offlineTitleList.Add("DI_REVERSE");
                        io.offlineCmdList.Add("7ED0021F");
                    }

                    // FILTER_WIDTH comes before the delay entry in this case, while the 7041 group
                    // places the delay entry first. The index of the last entry therefore depends
                    // on the case as well as the flags.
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
                    // The 7060/7063 group produces 13 fixed entries: MODULE_CONFIG, a ten-step
                    // read, compare, store, set and apply sequence (five steps for the safe value,
                    // then the same five for the power-on value), and the two watchdog entries.
                    // The entries are appended in exactly this order. Reordering them changes the
                    // sequence stored in the list.
                    io.hasOfflineCmdList = true;

                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("2501400A0021F");

                    // 讀取 Do Safe Value 安全值
                    io.offlineTitleList.Add("READ_DO_SAFE_VALUE");
                    io.offlineCmdList.Add("7E4S21R");

                    // 比較 Safe Value 與 EEP 值是否相等
                    io.offlineTitleList.Add("COMPARE_DO_SAFE_VALUE");
                    io.offlineCmdList.Add("4000003EF");

                    // 儲存 Safe Value 值至 EEP
                    io.offlineTitleList.Add("SET_DO_SAFE_VALUE_EEP");
                    io.offlineCmdList.Add("7E6S021P");

                    // Safe value 設定為 EF
                    io.offlineTitleList.Add("DO_SAFE_VALUE");
                    io.offlineCmdList.Add("4003EF");

                    // 設定 DO 為安全值
                    io.offlineTitleList.Add("SET_DO_SAFE_VALUE");
                    io.offlineCmdList.Add("7E5S21F");

                    // 讀取 DO Power on 值
                    io.offlineTitleList.Add("GET_DO_POWER_ON_VALUE");
                    io.offlineCmdList.Add("7E4P21R");

                    // 比較 Power on 值與 EEP 值是否相等
                    io.offlineTitleList.Add("COMPARE_DO_POWER");
                    io.offlineCmdList.Add("4000003EF");

                    // 儲存 Power on 值至 EEP
                    io.offlineTitleList.Add("SET_DO_POWER_ON_VALUE_EEP");
                    io.offlineCmdList.Add("7E6P021P");

                    // Power on value 設定為 EF
                    io.offlineTitleList.Add("DO_POWER_ON_VALUE");
                    io.offlineCmdList.Add("4003EF");

                    // 設定 DO 為 Power on 值
                    io.offlineTitleList.Add("SET_DO_POWER_ON_VALUE");
                    io.offlineCmdList.Add("7E5P21F");

                    io.offlineTitleList.Add("SET_WDT_STATUS_TIMER");
                    io.offlineCmdList.Add("7E30FF21F");

                    io.offlineTitleList.Add("CLEAR_WDT_FLAG");
                    io.offlineCmdList.Add("7E121F");

                    // When supportedProtocol is above 0 and the module reports DI channels,
                    // DI_REVERSE is added directly. If supportedProtocol is above 0 but diCh is 0,
                    // control falls to the else branch and the firmware value decides instead.
                    if (io.supportedProtocol > 0 && io.module.diCh > 0)
                    {
                        io.offlineTitleList.Add("DI_REVERSE");
                        io.offlineCmdList.Add("7ED0021F");
                    }
                    else if (io.module.ID.Substring(0, 4) == "7060" || io.module.ID.Substring(0, 4) == "7063")
                    {
                        // Every ID that reaches this case begins with 7060 or 7063, and each label
                        // is at least four characters long, so Substring(0, 4) cannot throw and
                        // the outer test passes. Only the firmware value decides here: for
                        // example, 512 adds DI_REVERSE and 511 does not.
                        if (ToFirmware(io.module.Firmware) >= 512)
                        {
                            io.offlineTitleList.Add("DI_REVERSE");
                            io.offlineCmdList.Add("7ED0021F");
                        }
                    }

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

                case "GPS721":
                    // GPS721 always produces 15 entries, with no flag tests. Its list follows the
                    // 7063 layout, adds GPS_MODE before the watchdog entries, and uses the shorter
                    // value string in both COMPARE_ entries.
                    io.hasOfflineCmdList = true;

                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("2501400A0021F");

                    // 讀取 Do Safe Value 安全值
                    io.offlineTitleList.Add("READ_DO_SAFE_VALUE");
                    io.offlineCmdList.Add("7E4S21R");

                    // 比較 Safe Value 與 EEP 值是否相等
                    io.offlineTitleList.Add("COMPARE_DO_SAFE_VALUE");
                    io.offlineCmdList.Add("4003EF");

                    // 儲存 Safe Value 值至 EEP
                    io.offlineTitleList.Add("SET_DO_SAFE_VALUE_EEP");
                    io.offlineCmdList.Add("7E6S021P");

                    // Safe value 設定為 EF
                    io.offlineTitleList.Add("DO_SAFE_VALUE");
                    io.offlineCmdList.Add("4003EF");

                    // 設定 DO 為安全值
                    io.offlineTitleList.Add("SET_DO_SAFE_VALUE");
                    io.offlineCmdList.Add("7E5S21F");

                    // 讀取 DO Power on 值
                    io.offlineTitleList.Add("GET_DO_POWER_ON_VALUE");
                    io.offlineCmdList.Add("7E4P21R");

                    // 比較 Power on 值與 EEP 值是否相等
                    io.offlineTitleList.Add("COMPARE_DO_POWER");
                    io.offlineCmdList.Add("4003EF");

                    // 儲存 Power on 值至 EEP
                    io.offlineTitleList.Add("SET_DO_POWER_ON_VALUE_EEP");
                    io.offlineCmdList.Add("7E6P021P");

                    // Power on value 設定為 EF
                    io.offlineTitleList.Add("DO_POWER_ON_VALUE");
                    io.offlineCmdList.Add("4003EF");

                    // 設定 DO 為 Power on 值
                    io.offlineTitleList.Add("SET_DO_POWER_ON_VALUE");
                    io.offlineCmdList.Add("7E5P21F");

                    // GPS 模式
                    io.offlineTitleList.Add("GPS_MODE");
                    io.offlineCmdList.Add("7EM021F");

                    io.offlineTitleList.Add("SET_WDT_STATUS_TIMER");
                    io.offlineCmdList.Add("7E30FF21F");

                    io.offlineTitleList.Add("CLEAR_WDT_FLAG");
                    io.offlineCmdList.Add("7E121F");

                    // RESPONSE_DELAY_TIME is appended here without checking hasDelayTime, so
                    // GPS721 lists the entry even when the flag is false.
                    io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                    io.offlineCmdList.Add("7ERD0021W");
                    break;

                // 類比輸出模組
                case "7021":
                case "7021P":
                    // 7021 and 7021P produce 7 entries, or 8 with the delay entry. Each AO value
                    // entry precedes the SET_ entry that stores it, first for the safe value, then
                    // for the power-on value.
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

                // 類比輸出模組
                case "7021A":
                    // 7021A keeps the 7021 layout entry for entry but uses a different
                    // MODULE_CONFIG string. Its value strings also carry a sign, so the two cases
                    // cannot share strings.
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

                // 類比輸出模組
                case "7022":
                case "7022A":

                    // The 7022 IDs produce 13 entries, or 14 with the delay entry. Each of the two
                    // channels gets five entries grouped together: slew, safe value, store safe,
                    // power value, store power. CH1's block starts at index 6.
                    io.hasOfflineCmdList = true;

                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("25013F0A0021F");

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

                // 類比輸出模組 shared
                case "7024L":
                case "7024":
                case "7024R":
                    // The 7024, 7024L and 7024R IDs produce 19 entries, or 20 with the delay
                    // entry. There are four entries per channel across four channels, with no
                    // SET_RANGE_SLEW entries, unlike 7024U and 7028.
                    io.hasOfflineCmdList = true;

                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("2501330A0021F");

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

                // 類比輸出模組
                case "7024U":
                case "7024UD":
                    // 7024U and 7024UD produce 49 fixed entries. Count: MODULE_CONFIG, then eleven
                    // per channel across four channels for 44, then two watchdog entries and the
                    // two entries below. The battery and delay entries can raise the total to 51.
                    io.hasOfflineCmdList = true;

                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("2501000A0021F");

                    io.offlineTitleList.Add("CH0_SET_RANGE_SLEW");
                    io.offlineCmdList.Add("24903021F");

                    // Each channel runs slew; read, compare and store of the safe value; set value
                    // and apply; then the same read, compare, store, set and apply steps for the
                    // power-on value. CH1's block therefore starts at index 12, eleven after CH0's
                    // start at index 1.
                    io.offlineTitleList.Add("CH0_READ_AO_SAFE_VALUE");
                    io.offlineCmdList.Add("7E4021R");

                    io.offlineTitleList.Add("CH0_COMPARE_AO_SAFE_VALUE");
                    io.offlineCmdList.Add("23+00.0003EF");

                    io.offlineTitleList.Add("CH0_AO_SAFE_VALUE_EEP");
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

                    // Both labels of this case satisfy this test, so DI_REVERSE and
                    // DO_POWER_ON_SAFE_VALUE are appended for every ID that reaches here.
                    if (io.module.ID == "7024U" || io.module.ID == "7024UD")
                    {
                        io.offlineTitleList.Add("DI_REVERSE");
                        io.offlineCmdList.Add("7ED0021F");

                        io.offlineTitleList.Add("DO_POWER_ON_SAFE_VALUE");
                        io.offlineCmdList.Add("7E5000021F");
                    }

                    // Either version value can qualify the module. With a firmware value of 41000
                    // and an hVersion of 41474, the second operand is true and
                    // BATTERY_BACKUP_STATUS is added. If ToFirmware returns 41474 or more,
                    // hVersion is not read.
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

                // 類比輸出模組 shared
                case "7028":
                case "7028D":
                    // The 7028 IDs produce 43 fixed entries: MODULE_CONFIG, five per channel
                    // across eight channels, and the two watchdog entries. The battery entry uses
                    // the same version test as 7024U, and the delay entry is appended last.
                    io.hasOfflineCmdList = true;

                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("2501000A0021F");

                    io.offlineTitleList.Add("CH0_SET_RANGE_SLEW");
                    io.offlineCmdList.Add("24903021F");

                    io.offlineTitleList.Add("CH0_AO_FOR_SAFE");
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

                case "7026":
                    // 7026 produces 31 fixed entries. Its MODULE_CONFIG string has a different
                    // form from the other cases. Its AO entries are grouped by setting (both
                    // slews, then both safe pairs, then both power pairs) rather than by channel.
                    io.hasOfflineCmdList = true;

                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("250100060021F");

                    io.offlineTitleList.Add("DI_REVERSE");
                    io.offlineCmdList.Add("7ED0021F");

                    io.offlineTitleList.Add("CH0_SET_RANGE_SLEW");
                    io.offlineCmdList.Add("24903021F");

                    io.offlineTitleList.Add("CH1_SET_RANGE_SLEW");
                    io.offlineCmdList.Add("24913021F");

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

                    // Alarm modes and limits cover channels 0 to 2 only, while the ranges above
                    // cover channels 0 to 5. Each channel's high limit comes before its low limit
                    // here, the reverse of the 7002 order.
                    io.offlineTitleList.Add("CH0_ALARM_MODE");
                    io.offlineCmdList.Add("40DAC021F");

                    io.offlineTitleList.Add("CH1_ALARM_MODE");
                    io.offlineCmdList.Add("40DAC121F");

                    io.offlineTitleList.Add("CH2_ALARM_MODE");
                    io.offlineCmdList.Add("40DAC221F");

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

                    // The watchdog timer string in this case differs from the one most other cases
                    // use under the same SET_WDT_STATUS_TIMER title.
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

                // 類比輸入模組
                case "7002":
                    // 7002 produces 19 entries, or 20 with the delay entry. It has four ranges,
                    // then the alarm status, then all four low limits before all four high limits,
                    // each channel marked by C and its digit.
                    io.hasOfflineCmdList = true;

                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("2501000A0021F");

                    io.offlineTitleList.Add("CHANNEL_ENABLE_STATUS");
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

                    io.offlineTitleList.Add("SET_ALARM_STATUS");
                    io.offlineCmdList.Add("40DA21F");

                    io.offlineTitleList.Add("CH0_LOW_ALARM_LIMIT");
                    io.offlineCmdList.Add("40LO-10.000C021F");

                    io.offlineTitleList.Add("CH1_LOW_ALARM_LIMIT");
                    io.offlineCmdList.Add("40LO-10.000C121F");

                    io.offlineTitleList.Add("CH2_LOW_ALARM_LIMIT");
                    io.offlineCmdList.Add("40LO-10.000C221F");

                    io.offlineTitleList.Add("CH3_LOW_ALARM_LIMIT");
                    io.offlineCmdList.Add("40LO-10.000C321F");

                    io.offlineTitleList.Add("CH0_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+10.000C021F");

                    io.offlineTitleList.Add("CH1_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+10.000C121F");

                    io.offlineTitleList.Add("CH2_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+10.000C221F");

                    io.offlineTitleList.Add("CH3_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+10.000C321F");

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

                // 類比輸入模組
                case "7003":
                    // 7003 produces 22 entries, or 23 with the delay entry. It has eight ranges,
                    // but its alarm limits are listed for channels 0 to 3 only, and their values
                    // differ from the 7002 limits.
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
                    // 7004 produces MODULE_CONFIG alone, or with the delay entry. Its
                    // MODULE_CONFIG string shares the shorter form seen in 7026.
                    io.hasOfflineCmdList = true;
                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("250140060021F");

                    if (io.hasDelayTime)
                    {
                        io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                        io.offlineCmdList.Add("7ERD0021W");
                    }
                    break;

                // Any ID not named above ends here with the flag false. All five lists stay as
                // created at the top: the four replaced lists empty and cmdDescList untouched.
                default:
                    io.hasOfflineCmdList = false;
                    break;
            }
            //----------------------------------------------------------------------
            if (io.hasOfflineCmdList)
            {
                // cmdDescList is cleared rather than replaced, so it must already exist on the
                // CIO, and references to it elsewhere see the new contents. For an unsupported ID
                // this branch is skipped and cmdDescList keeps whatever it held before.
                io.cmdDescList.Clear();

                // One placeholder per command is appended to each of the three trailing lists, so
                // all five lists end with equal length. For example, a 7004 with hasDelayTime set
                // has two commands, giving two empty descriptions, two empty records and two
                // status values of -1.
                foreach (var itr in io.offlineCmdList)
                {
                    // 生成與offlineCmd 相同數量長度
                    io.cmdDescList.Add("");
					io.offlineRecList.Add("");
                    // Every status starts at -1 for every entry. This method never changes a
                    // status after adding it.
                    io.offlineCmdStatus.Add(-1);
                }
            }

            // The returned value is the same flag stored on io. It is true for any ID in the
            // switch, even a case that adds only one entry, and false only through default.
            return io.hasOfflineCmdList;
        }

    }
}
