/*
 * Builds, for one CIO, the table of offline commands that matches its module ID, and returns
 * whether the ID was recognised. LoadOfflineCmd first replaces four lists on io with new empty
 * ones. A switch on io.module.ID then appends title and command strings in pairs. Flags and counts
 * on io and io.module (TT, hasDelayTime, hasBatteryBackpu, hasDIFilter, aiCh, aoCh and Firmware)
 * decide which optional entries are added. After the switch, a matched ID gets one "NONE"
 * description, one empty reply and one -1 status per command, so all five lists line up by index.
 * The method keeps no state of its own between calls.
 */
using System.Collections.Generic;

namespace LANNOTRA
{
    public static partial class OfflineCmdList
    {
        /// <summary>
        /// Fills io with the offline command list for its module. Each command gets a title at the
        /// same index in offlineTitleList and a matching empty reply, a -1 status and a "NONE"
        /// description. Returns true only when io.module.ID matches one of the cases below, and the
        /// return value always equals io.hasOfflineCmdList. io.module must be set before the call,
        /// because its ID is read unconditionally. A null ID is not an error: a switch on a null
        /// string takes the default branch, so it returns false.
        /// </summary>
        public static bool LoadOfflineCmd(ref CIO io, bool needNotify)
        {
            // Reset first so that an ID with no case leaves the flag false even if an earlier call
            // on the same io had set it true.
            io.hasOfflineCmdList = false;

            // The four lists are replaced with new, empty instances on every call, so a second
            // call never appends to the first call's entries. Any other holder of a reference to
            // the old lists keeps the old contents; it does not see the new ones.
            io.offlineCmdStatus = new List<int>();
            // Nothing inside the switch adds to offlineRecList or offlineCmdStatus. Their only
            // entries come from the loop after the switch, and that loop runs only for a matched
            // ID. So for an unknown ID these two lists stay at zero entries, just like
            // offlineCmdList and offlineTitleList.
            io.offlineRecList = new List<string>();
            // offlineCmdList and offlineTitleList are parallel lists. Every case below adds a
            // title and then its command, so their counts always match and index i pairs title i
            // with command i. Inserting, removing or reordering one without the other shifts every
            // later pairing.
            io.offlineCmdList = new List<string>();
            // Titles repeat across cases, and the same title often maps to different command
            // strings. MODULE_CONFIG, for example, has a different string for 87013, 87017 and
            // 87024. A lookup from title to command is therefore only meaningful within the lists
            // built by one call for one module.
            io.offlineTitleList = new List<string>();

            // This flag starts false on every call and is set only inside the 87017RM/87017RMS
            // case. Every other module ignores it, so moving the declaration into that case would
            // not change any other branch.
            bool changeDefaultRange_RM7 = false;
            // IDs are compared as exact, case-sensitive strings. A prefix, suffix or lower-case
            // letter that is not listed falls through to default and produces no list.
            switch (io.module.ID)
            {
                // 87082 builds either 4 or 22 entries, depending on TT, plus RESPONSE_DELAY_TIME
                // when hasDelayTime is set.
                case "87082":
                    // The flag is set before any entry is added, and nothing later in this case
                    // clears it. So the loop after the switch always runs for 87082, whatever TT
                    // and hasDelayTime hold.
                    io.hasOfflineCmdList = true;
                    // A TT of exactly 81 selects its own MODULE_CONFIG string and, through the
                    // test below, leaves out the whole counter, filter and alarm block. Any other
                    // TT value, including 0, takes the full list.
                    if (io.TT == 81)
                    {
                        // The MODULE_CONFIG strings in the two TT branches differ, so
                        // MODULE_CONFIG is not shared between them even though its title is the
                        // same.
                        io.offlineTitleList.Add("MODULE_CONFIG");
                        // With TT 81 this string sits at index 0 and the list ends at index 3
                        // (HIGH_TRIGGER_LEVEL), or at index 4 when RESPONSE_DELAY_TIME follows.
                        io.offlineCmdList.Add("2501510A0021F");
                    }
                    else
                    {
                        io.offlineTitleList.Add("MODULE_CONFIG");
                        // This string is the same one that 87084 and 87088 use for MODULE_CONFIG.
                        // It differs from the TT 81 string above by a single character.
                        io.offlineCmdList.Add("2501500A0021F");
                    }
                    // These three entries are common to both TT branches and always come straight
                    // after MODULE_CONFIG.
                    io.offlineTitleList.Add("INPUT_MODE");
                    // INPUT_MODE is index 1 in both TT branches, and the trigger levels are
                    // indices 2 and 3. These three positions therefore do not depend on TT.
                    io.offlineCmdList.Add("24B021F");
                    io.offlineTitleList.Add("LOW_TRIGGER_LEVEL");
                    // The low and high trigger strings both begin 241 and end 21F. The letter
                    // after 241 (L or H) and the digits after it differ between them.
                    io.offlineCmdList.Add("241L0821F");
                    io.offlineTitleList.Add("HIGH_TRIGGER_LEVEL");
                    // HIGH_TRIGGER_LEVEL is the last entry shared by both TT branches. With TT 81
                    // it is also the last entry before the optional delay entry.
                    io.offlineCmdList.Add("241H2421F");

                    // This is the inverse of the TT test above. With TT 81 the list is only
                    // MODULE_CONFIG, INPUT_MODE and the two trigger levels, which is 4 entries.
                    // Any other TT adds these 18, giving 22. RESPONSE_DELAY_TIME may follow in
                    // both cases.
                    if (io.TT != 81)
                    {
                        // When TT is not 81, FILTER_STATUS takes index 4. Its string is not the
                        // same as the FILTER_STATUS string in 87084, so the two cases cannot share
                        // one entry.
                        io.offlineTitleList.Add("FILTER_STATUS");
                        io.offlineCmdList.Add("244121F");
                        io.offlineTitleList.Add("LOW_LEVEL_MIN_WIDTH");
                        // LOW_LEVEL_MIN_WIDTH (index 5) and HIGH_LEVEL_MAX_WIDTH (index 6) differ
                        // only in the L or H after 240. The rest of the two strings is identical.
                        io.offlineCmdList.Add("240L0000221F");
                        io.offlineTitleList.Add("HIGH_LEVEL_MAX_WIDTH");
                        io.offlineCmdList.Add("240H0000221F");
                        // The counter entries cover only CH0 and CH1 here, unlike the
                        // eight-channel counters in 87084 and 87088.
                        io.offlineTitleList.Add("CH0_MAX_COUNTER");
                        // The max counters take indices 7 and 8. 87084 and 87088 use the same two
                        // strings for their CH0 and CH1 max counters.
                        io.offlineCmdList.Add("2430FFFFFFFF21F");
                        io.offlineTitleList.Add("CH1_MAX_COUNTER");
                        io.offlineCmdList.Add("2431FFFFFFFF21F");
                        io.offlineTitleList.Add("CH0_PRESET_COUNTER");
                        // The preset counters take indices 9 and 10. Only the digit after 40P
                        // changes between channels, and 87084 and 87088 use the same strings for
                        // CH0 and CH1.
                        io.offlineCmdList.Add("40P00000000021F");
                        io.offlineTitleList.Add("CH1_PRESET_COUNTER");
                        io.offlineCmdList.Add("40P10000000021F");

                        // Count status and reset are per channel here. 87084 instead uses a single
                        // module-wide ENABLE_COUNTSTATUS entry.
                        io.offlineTitleList.Add("CH0_COUNT_STATUS");
                        // The count-status entries take indices 11 and 12. Their strings differ
                        // only in the digit after 245.
                        io.offlineCmdList.Add("2450121F");
                        io.offlineTitleList.Add("CH1_COUNT_STATUS");
                        io.offlineCmdList.Add("2451121F");
                        io.offlineTitleList.Add("CH0_RESET_COUNTER");
                        // The reset entries take indices 13 and 14, and their strings are the same
                        // as the CH0 and CH1 reset strings in 87084 and 87088.
                        io.offlineCmdList.Add("246021F");
                        io.offlineTitleList.Add("CH1_RESET_COUNTER");
                        io.offlineCmdList.Add("246121F");
                        io.offlineTitleList.Add("GATE_MODE");
                        // GATE_MODE, at index 15, appears only in this case.
                        io.offlineCmdList.Add("24A221F");
                        io.offlineTitleList.Add("CF_ALARM_MODE");
                        // CF_ALARM_MODE (index 16) starts a block of six CF entries that ends at
                        // index 21. No other case adds any of them, and this case adds them only
                        // when TT is not 81.
                        io.offlineCmdList.Add("7EA021F");
                        io.offlineTitleList.Add("CF_DO_OUTPUT");
                        // CF_DO_OUTPUT takes index 17. Its string, like the trigger-level strings,
                        // has a letter pair straight after the leading 40, not a channel digit.
                        io.offlineCmdList.Add("40DO0021F");
                        io.offlineTitleList.Add("CH0_CF_ALARM_VALUE");
                        // The two CF alarm values, at indices 18 and 19, are not told apart by a
                        // channel digit: CH0 uses 40PA and CH1 uses 40SA. A third channel
                        // therefore could not be added by changing a digit.
                        io.offlineCmdList.Add("40PAFFFFFFFF21F");
                        io.offlineTitleList.Add("CH1_CF_ALARM_VALUE");
                        // Apart from the two letters after 40, the CH1 alarm-value string is the
                        // same as the CH0 one.
                        io.offlineCmdList.Add("40SAFFFFFFFF21F");
                        io.offlineTitleList.Add("CH0_CF_ALARM_STATUS");
                        // The CF alarm-status entries take indices 20 and 21 and differ only in
                        // the digit after 40DA. 87016's SET_ALARM_STATUS shares the 40DA start but
                        // has no digit.
                        io.offlineCmdList.Add("40DA021F");
                        io.offlineTitleList.Add("CH1_CF_ALARM_STATUS");
                        // CH1_CF_ALARM_STATUS is the last entry of the TT-dependent block, so with
                        // any TT other than 81 the fixed list ends at index 21.
                        io.offlineCmdList.Add("40DA121F");
                    }

                    // The delay entry is appended after the TT-dependent block, so it is always
                    // the last entry for 87082 whichever TT branch ran.
                    if (io.hasDelayTime)
                    {
                        io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                        // This string is the same in every case that adds a delay entry. It is
                        // also the only command in this method that ends in W; every other command
                        // ends in F, R, P or EF. For 87082 it lands at index 22, or at index 4
                        // when TT is 81.
                        io.offlineCmdList.Add("7ERD0021W");
                    }
                    // Each case ends with break, so one ID reaches exactly one case. Entries from
                    // one module's case never mix into another's list.
                    break;

                // 87084 always builds 48 entries, or 49 with RESPONSE_DELAY_TIME. There is no
                // channel-count or firmware test in this case, so eight channels are assumed
                // throughout.
                case "87084":
                    // 87084 has no conditional block before its delay test, so its first 48
                    // indices are the same on every call.
                    io.hasOfflineCmdList = true;
                    io.offlineTitleList.Add("MODULE_CONFIG");
                    // MODULE_CONFIG at index 0 uses the same string as 87082 with TT other than
                    // 81, and as 87088.
                    io.offlineCmdList.Add("2501500A0021F");
                    // Channels CH0 to CH7 all get the same range string; only the channel digit
                    // after C changes.
                    io.offlineTitleList.Add("CH0_INPUT_RANGE");
                    // The ranges take indices 1 to 8. The part after R is found only in this case;
                    // other cases use the 0821F, 0521F, 2021F or 6021F forms.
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
                    // MODULE_XOR and FILTER_STATUS are module-wide and sit between the range block
                    // and the per-channel filter-time block.
                    io.offlineTitleList.Add("MODULE_XOR");
                    // MODULE_XOR is index 9 and FILTER_STATUS is index 10. Both appear only once
                    // in the list, whatever the channel count.
                    io.offlineCmdList.Add("24X0021F");
                    io.offlineTitleList.Add("FILTER_STATUS");
                    io.offlineCmdList.Add("2440021F");
                    // One low-pass filter time per channel, CH0 to CH7; the channel is the digit
                    // just before the trailing value.
                    io.offlineTitleList.Add("CH0_LOWPASS_FILTERTIME");
                    // The low-pass filter times take indices 11 to 18, with CH0 at 11 and CH7 at
                    // 18.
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

                    // These three frequency and overflow settings are module-wide and come before
                    // the per-channel counter entries.
                    io.offlineTitleList.Add("MODULE_FREQMODE");
                    // MODULE_FREQMODE, MODULE_FREQTIMEOUT and MODULE_STOPONOVERFLOW take indices
                    // 19, 20 and 21. No other case adds any of them.
                    io.offlineCmdList.Add("40FH0021F");
                    io.offlineTitleList.Add("MODULE_FREQTIMEOUT");
                    io.offlineCmdList.Add("40FT0A21F");
                    io.offlineTitleList.Add("MODULE_STOPONOVERFLOW");
                    // MODULE_STOPONOVERFLOW, at index 21, is the last module-wide entry before the
                    // counter blocks begin at index 22.
                    io.offlineCmdList.Add("40SCFF21F");
                    // The eight max-counter entries use the same strings as the CH0 and CH1
                    // entries in 87082 and 87088, with the channel as the digit after the leading
                    // 243.
                    io.offlineTitleList.Add("CH0_MAX_COUNTER");
                    // The max counters fill indices 22 to 29.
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
                    // Preset entries follow the same per-channel layout as in 87082 and 87088.
                    io.offlineTitleList.Add("CH0_PRESET_COUNTER");
                    // The preset counters fill indices 30 to 37. Channel n is at 30 plus n.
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
                    // A single module-wide count-status entry, unlike 87082's per-channel
                    // count-status entries.
                    io.offlineTitleList.Add("ENABLE_COUNTSTATUS");
                    // ENABLE_COUNTSTATUS is index 38. Its string is the same as the
                    // CHANNEL_ENABLE_STATUS string that 87088, 87017 and many input cases use, so
                    // only the title tells the two uses apart.
                    io.offlineCmdList.Add("245FF21F");
                    io.offlineTitleList.Add("CH0_RESET_COUNTER");
                    // The reset counters fill indices 39 to 46. Their strings differ only in the
                    // digit after 246.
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

                    // 87084 adds BATTERY_BACKUP_STATUS unconditionally. 87028V and the 87028U and
                    // 87024U groups add it only when hasBatteryBackpu is set.
                    io.offlineTitleList.Add("BATTERY_BACKUP_STATUS");
                    // BATTERY_BACKUP_STATUS is index 47. It uses the same string as the gated
                    // battery entries in the output cases, and it always comes before the optional
                    // delay entry at index 48.
                    io.offlineCmdList.Add("40BB0021F");

                    // As in every case that has one, the delay entry is appended last so it does
                    // not shift the indices of the fixed entries above.
                    if (io.hasDelayTime)
                    {
                        io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                        io.offlineCmdList.Add("7ERD0021W");
                    }
                    // With hasDelayTime set the list holds 49 entries, and each of the other four
                    // lists is filled to 49 entries after the switch.
                    break;

                // 87088 always builds 79 entries, or 80 with RESPONSE_DELAY_TIME: four header
                // entries, three counter blocks of eight, six PWM blocks of eight, and three
                // closing entries.
                case "87088":
                    // Like 87084, this case has no test before the delay entry, so indices 0 to 78
                    // are fixed.
                    io.hasOfflineCmdList = true;
                    io.offlineTitleList.Add("MODULE_CONFIG");
                    // The MODULE_CONFIG string at index 0 is the same as in 87084.
                    io.offlineCmdList.Add("2501500A0021F");
                    io.offlineTitleList.Add("CHANNEL_ENABLE_STATUS");
                    // CHANNEL_ENABLE_STATUS, at index 1, uses the string that 87084 files under
                    // ENABLE_COUNTSTATUS.
                    io.offlineCmdList.Add("245FF21F");
                    // DI_REVERSE and DIO_CONFIG are separate titles, so they occupy two positions
                    // in the list.
                    io.offlineTitleList.Add("DI_REVERSE");
                    // Indices 2 and 3 hold the same command string. 87016 adds that string as
                    // MODULE_SAMPLERATE, and 87026P and 87002 add it as DI_REVERSE. So a command
                    // string alone does not identify an entry; use its index or title.
                    io.offlineCmdList.Add("7ED0021F");
                    io.offlineTitleList.Add("DIO_CONFIG");
                    io.offlineCmdList.Add("7ED0021F");
                    io.offlineTitleList.Add("CH0_MAX_COUNTER");
                    // The max counters fill indices 4 to 11, four places earlier than in 87084
                    // because this case has no range or filter block in front.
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
                    io.offlineTitleList.Add("CH0_PRESET_COUNTER");
                    // The preset counters fill indices 12 to 19.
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
                    // The reset counters fill indices 20 to 27. There is no count-status entry
                    // between presets and resets here; CHANNEL_ENABLE_STATUS at index 1 uses the
                    // string that 87084 puts in that position.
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
                    // The PWM settings are grouped by setting, not by channel: all eight
                    // frequencies, then all eight duties, and so on. Adding a channel means adding
                    // one entry to each of the six PWM blocks.
                    io.offlineTitleList.Add("CH0_PWM_FREQUENCY");
                    // The PWM frequencies fill indices 28 to 35. Each PWM string begins 24C, then
                    // the channel digit, then one letter that names the setting: F, D, P, M, T or
                    // N.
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
                    io.offlineTitleList.Add("CH0_PWM_DUTY");
                    // The duty value is written with a decimal point, unlike the frequency and
                    // pulse-count values around it.
                    io.offlineCmdList.Add("24C0D50.021F");
                    io.offlineTitleList.Add("CH1_PWM_DUTY");
                    // The PWM duties fill indices 36 to 43.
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
                    // The pulse counts fill indices 44 to 51.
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
                    // The pulse modes fill indices 52 to 59. Their strings differ from the trigger
                    // and sync strings only in the letter after the channel digit.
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
                    // The trigger states fill indices 60 to 67.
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
                    // The sync states fill indices 68 to 75, so channel n's sync entry is at 68
                    // plus n. In general, channel n of the PWM block with position k (0 for
                    // frequency up to 5 for sync) sits at index 28 plus 8 times k plus n.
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
                    // The watchdog pair comes after every per-channel block and before SAVE_PWM.
                    // The same two entries close most of the output-module cases below.
                    io.offlineTitleList.Add("SET_WDT_STATUS_TIMER");
                    // SET_WDT_STATUS_TIMER is index 76 and CLEAR_WDT_FLAG is 77. Both strings are
                    // the same in every case that adds them.
                    io.offlineCmdList.Add("7E30FF21F");
                    io.offlineTitleList.Add("CLEAR_WDT_FLAG");
                    io.offlineCmdList.Add("7E121F");
                    // SAVE_PWM is the last fixed entry, after every PWM setting it follows.
                    io.offlineTitleList.Add("SAVE_PWM");
                    // SAVE_PWM is index 78, and only 87088 adds it. The delay entry, when present,
                    // becomes index 79.
                    io.offlineCmdList.Add("24W21F");

                    if (io.hasDelayTime)
                    {
                        io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                        io.offlineCmdList.Add("7ERD0021W");
                    }
                    // A full 87088 list with the delay entry has 80 commands, the largest count
                    // this method builds.
                    break;

                // 87004 builds only MODULE_CONFIG, plus RESPONSE_DELAY_TIME when hasDelayTime is
                // set, which makes 1 or 2 entries.
                case "87004":
                    // 87004 has the shortest fixed list of any case that also tests hasDelayTime.
                    io.hasOfflineCmdList = true;
                    io.offlineTitleList.Add("MODULE_CONFIG");
                    // This MODULE_CONFIG string is the most common one here. Most analog input
                    // cases from 87017D on, 87016, 87026P, 87005, 87002 and the U output groups
                    // use it too.
                    io.offlineCmdList.Add("2501000A0021F");
                    if (io.hasDelayTime)
                    {
                        io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                        io.offlineCmdList.Add("7ERD0021W");
                    }
                    break;

                // 87013 builds 2 entries, or 3 with RESPONSE_DELAY_TIME. Its enable value is the
                // shorter form also used by 87002, not the 8-channel one.
                case "87013":
                    // The lists for 87013 and 87002 start the same way, with different
                    // MODULE_CONFIG strings but the same CHANNEL_ENABLE_STATUS string.
                    io.hasOfflineCmdList = true;
                    io.hasOfflineCmdList = true;
                    io.offlineTitleList.Add("MODULE_CONFIG");
                    // This MODULE_CONFIG string is used only by 87013.
                    io.offlineCmdList.Add("2501200A0021F");
                    io.offlineTitleList.Add("CHANNEL_ENABLE_STATUS");
                    // Index 1 holds the same enable string as 87002's index 1, which is shorter
                    // than the 245FF21F form.
                    io.offlineCmdList.Add("2450F21F");
                    if (io.hasDelayTime)
                    {
                        io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                        io.offlineCmdList.Add("7ERD0021W");
                    }
                    break;

                // 87017 builds 2 entries, or 3 with the delay entry, and shares its MODULE_CONFIG
                // string with 87017R and the out-of-window branch of 87017RM.
                case "87017":
                    io.hasOfflineCmdList = true;
                    io.offlineTitleList.Add("MODULE_CONFIG");
                    // The same string is used for 87017R and for 87017RM outside its firmware
                    // window, so these three produce the same MODULE_CONFIG.
                    io.offlineCmdList.Add("2501080A0021F");
                    io.offlineTitleList.Add("CHANNEL_ENABLE_STATUS");
                    // The enable string at index 1 is the same across 87017, 87017RC, 87017ML,
                    // 87017A5, 87017E5 and 87017R. Among those cases, only the MODULE_CONFIG
                    // string differs.
                    io.offlineCmdList.Add("245FF21F");
                    if (io.hasDelayTime)
                    {
                        io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                        io.offlineCmdList.Add("7ERD0021W");
                    }
                    break;

                // 87017RC has the same shape as 87017 but its own MODULE_CONFIG string.
                case "87017RC":
                    io.hasOfflineCmdList = true;
                    io.offlineTitleList.Add("MODULE_CONFIG");
                    // This MODULE_CONFIG string is used only by 87017RC. The rest of its list is
                    // the same as 87017's.
                    io.offlineCmdList.Add("25010D0A0021F");
                    io.offlineTitleList.Add("CHANNEL_ENABLE_STATUS");
                    io.offlineCmdList.Add("245FF21F");
                    if (io.hasDelayTime)
                    {
                        io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                        io.offlineCmdList.Add("7ERD0021W");
                    }
                    break;

                // 87017ML uses the same MODULE_CONFIG string as 87017A5 and 87017E5.
                case "87017ML":
                    io.hasOfflineCmdList = true;
                    io.offlineTitleList.Add("MODULE_CONFIG");
                    // With this string, 87017ML builds exactly the same list as 87017A5 and
                    // 87017E5.
                    io.offlineCmdList.Add("25011B0A0021F");
                    io.offlineTitleList.Add("CHANNEL_ENABLE_STATUS");
                    // For 87017ML the list is index 0 MODULE_CONFIG, index 1 CHANNEL_ENABLE_STATUS
                    // and, when hasDelayTime is set, index 2 RESPONSE_DELAY_TIME.
                    io.offlineCmdList.Add("245FF21F");
                    if (io.hasDelayTime)
                    {
                        io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                        io.offlineCmdList.Add("7ERD0021W");
                    }
                    break;

                // Both IDs share this list: 2 entries, or 3 with RESPONSE_DELAY_TIME.
                case "87017A5":
                case "87017E5":
                    // Stacked case labels share one body, so 87017A5 and 87017E5 differ in nothing
                    // this method builds.
                    io.hasOfflineCmdList = true;
                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("25011B0A0021F");
                    io.offlineTitleList.Add("CHANNEL_ENABLE_STATUS");
                    io.offlineCmdList.Add("245FF21F");
                    if (io.hasDelayTime)
                    {
                        io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                        io.offlineCmdList.Add("7ERD0021W");
                    }
                    break;

                // 87017R builds the same list as 87017.
                case "87017R":
                    io.hasOfflineCmdList = true;
                    io.offlineTitleList.Add("MODULE_CONFIG");
                    // 87017R builds the same two strings as 87017 at indices 0 and 1, so a list
                    // from one is the same as a list from the other.
                    io.offlineCmdList.Add("2501080A0021F");
                    io.offlineTitleList.Add("CHANNEL_ENABLE_STATUS");
                    io.offlineCmdList.Add("245FF21F");
                    if (io.hasDelayTime)
                    {
                        io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                        io.offlineCmdList.Add("7ERD0021W");
                    }
                    break;

                // 87017RM and 87017RMS share this case. Only here does the firmware value change
                // what is built.
                case "87017RM":
                case "87017RMS":
                    // The flag is set before the firmware test, so both outcomes of that test
                    // still produce a list and the method returns true.
                    io.hasOfflineCmdList = true;
                    // changeDefaultRange_RM7 is set only when the firmware value is at least 45833
                    // and strictly below 62208. A value of 45833 takes the longer list with
                    // per-channel ranges, 62208 does not, and neither does 45832. The bound is
                    // half-open, so changing either comparison shifts which firmware gets the
                    // explicit ranges.
                    if (ToFirmware(io.module.Firmware) >= 45833
                        && ToFirmware(io.module.Firmware) < 62208) changeDefaultRange_RM7 = true;
                    // In the firmware window this case emits 10 entries: MODULE_CONFIG,
                    // CHANNEL_ENABLE_STATUS and eight CHn_INPUT_RANGE. Outside it, only
                    // MODULE_CONFIG and CHANNEL_ENABLE_STATUS are emitted. Either way
                    // RESPONSE_DELAY_TIME may follow.
                    if (changeDefaultRange_RM7)
                    {
                        // In the window, MODULE_CONFIG stays at index 0 and CHANNEL_ENABLE_STATUS
                        // at index 1, so those indices match the out-of-window list. Only the
                        // entries from index 2 on are extra.
                        io.offlineTitleList.Add("MODULE_CONFIG");
                        // This MODULE_CONFIG string differs from the one in the else branch, so
                        // the firmware window changes the configuration command as well as adding
                        // the range entries.
                        io.offlineCmdList.Add("2501FF0A0021F");
                        // The enable string here is the same as in the else branch. Only
                        // MODULE_CONFIG and the range entries change with firmware.
                        io.offlineTitleList.Add("CHANNEL_ENABLE_STATUS");
                        io.offlineCmdList.Add("245FF21F");
                        io.offlineTitleList.Add("CH0_INPUT_RANGE");
                        // The ranges fill indices 2 to 9 and use the same 0821F form as 87017D,
                        // the 87019 group and 87002. With a firmware value of, say, 50000, the
                        // list ends at CH7_INPUT_RANGE (index 9), or at index 10 with the delay
                        // entry.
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
                        // A firmware value below 45833 or at least 62208 reaches this branch. The
                        // result is the same two-entry list that 87017 builds.
                        io.offlineTitleList.Add("MODULE_CONFIG");
                        io.offlineCmdList.Add("2501080A0021F");
                        io.offlineTitleList.Add("CHANNEL_ENABLE_STATUS");
                        io.offlineCmdList.Add("245FF21F");
                    }
                    // The delay entry follows whichever branch ran, at index 10 in the window and
                    // at index 2 outside it.
                    if (io.hasDelayTime)
                    {
                        io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                        io.offlineCmdList.Add("7ERD0021W");
                    }
                    break;

                // 87017D sets no range for channels beyond those listed, so the list holds 10
                // entries for any aiCh other than 16 and 18 for 16, plus the optional delay entry.
                case "87017D":
                    // 87017D looks at aiCh but not firmware. Its MODULE_CONFIG is the common
                    // string that 87004 also uses.
                    io.hasOfflineCmdList = true;
                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("2501000A0021F");
                    // The 16-channel enable value is chosen only when aiCh is exactly 16. Any
                    // other count, including 0, 8 or 32, gets the 8-channel value. The same test
                    // is repeated below for the extra range entries, so both tests must change
                    // together or the enable value and the number of range entries will describe
                    // different channel counts.
                    if (io.module.aiCh == 16)
                    {
                        io.offlineTitleList.Add("CHANNEL_ENABLE_STATUS");
                        // This 16-channel enable string is two characters longer than the
                        // 8-channel one below, and only this case uses it.
                        io.offlineCmdList.Add("245FFFF21F");
                    }
                    else
                    {
                        io.offlineTitleList.Add("CHANNEL_ENABLE_STATUS");
                        // With this branch, index 1 holds the usual 8-channel enable string, so an
                        // 87017D whose aiCh is not 16 begins like 87017 except for MODULE_CONFIG.
                        io.offlineCmdList.Add("245FF21F");
                    }

                    // CH0 to CH7 are added for every 87017D whatever aiCh is; only CH8 to CH15
                    // depend on it.
                    io.offlineTitleList.Add("CH0_INPUT_RANGE");
                    // CH0 to CH7 take indices 2 to 9 in both aiCh outcomes.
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
                    // This repeats the aiCh == 16 test above; it adds CH8 to CH15, giving 18
                    // entries instead of 10 before the optional delay entry.
                    if(io.module.aiCh == 16)
                    {
                        io.offlineTitleList.Add("CH8_INPUT_RANGE");
                        // CH8 to CH15 take indices 10 to 17, so with aiCh 16 the delay entry moves
                        // from index 10 to index 18.
                        io.offlineCmdList.Add("247C8R0821F");
                        io.offlineTitleList.Add("CH9_INPUT_RANGE");
                        io.offlineCmdList.Add("247C9R0821F");
                        io.offlineTitleList.Add("CH10_INPUT_RANGE");
                        // From CH10 up, the channel number is written as a single hex digit after
                        // the C: CH10 is A, CH11 is B and CH15 is F. A new channel must follow
                        // that rule, not the decimal number from the title.
                        io.offlineCmdList.Add("247CAR0821F");
                        io.offlineTitleList.Add("CH11_INPUT_RANGE");
                        io.offlineCmdList.Add("247CBR0821F");
                        io.offlineTitleList.Add("CH12_INPUT_RANGE");
                        io.offlineCmdList.Add("247CCR0821F");
                        io.offlineTitleList.Add("CH13_INPUT_RANGE");
                        io.offlineCmdList.Add("247CDR0821F");
                        io.offlineTitleList.Add("CH14_INPUT_RANGE");
                        io.offlineCmdList.Add("247CER0821F");
                        io.offlineTitleList.Add("CH15_INPUT_RANGE");
                        io.offlineCmdList.Add("247CFR0821F");
                    }

                    // For example, aiCh 16 with hasDelayTime builds 19 commands, while aiCh 8 with
                    // hasDelayTime builds 11.
                    if (io.hasDelayTime)
                    {
                        io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                        io.offlineCmdList.Add("7ERD0021W");
                    }
                    break;

                // 87017Z and 97017Z share this case and both depend on aiCh being exactly 10.
                case "87017Z":
                case "97017Z":
                    // This case reads aiCh, like 87017D, but its test value is 10, not 16.
                    io.hasOfflineCmdList = true;
                    io.offlineTitleList.Add("MODULE_CONFIG");
                    // MODULE_CONFIG at index 0 is the same in both aiCh branches; only the enable
                    // string and the range strings depend on aiCh.
                    io.offlineCmdList.Add("2501000A0021F");
                    // The 10-channel layout is used only when aiCh is exactly 10. Every other
                    // value, including 0 or 16, falls into the 20-channel branch, which writes
                    // channel numbers with two digits.
                    if (io.module.aiCh == 10)
                    {
                        // The 10-channel enable value differs from the 20-channel one below, and
                        // each must stay with its own range block.
                        io.offlineTitleList.Add("CHANNEL_ENABLE_STATUS");
                        // This enable string is the same as the ones in 87019Z and in 87018Z and
                        // 97018Z.
                        io.offlineCmdList.Add("24503FF21F");
                        // In the 10-channel layout the channel field is one digit, CH0 to CH9.
                        io.offlineTitleList.Add("CH0_INPUT_RANGE");
                        // In the 10-channel branch, CH0 to CH9 take indices 2 to 11, and the delay
                        // entry, when present, is index 12.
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
                        // This 20-channel enable string appears only here.
                        io.offlineCmdList.Add("2450FFFFF21F");
                        io.offlineTitleList.Add("CH0_INPUT_RANGE");
                        // In the 20-channel layout, the channel field is two hex digits: CH0 is 00
                        // and CH9 is 09. The 10-channel branch above writes a single digit, so the
                        // two forms cannot be mixed within one list.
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
                        // CH9 at index 11 is the last entry whose two-digit field uses only
                        // decimal digits. From CH10 the field continues in hex.
                        io.offlineCmdList.Add("247C09R0821F");
                        io.offlineTitleList.Add("CH10_INPUT_RANGE");
                        // Two-digit hex continues past nine: CH10 is 0A, CH11 is 0B and CH15 is
                        // 0F.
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
                        // CH16 is written as 10 and CH19 as 13, because the field is hex, not
                        // decimal. This branch yields 22 entries before the optional delay entry,
                        // against 12 for the 10-channel branch.
                        io.offlineCmdList.Add("247C10R0821F");
                        io.offlineTitleList.Add("CH17_INPUT_RANGE");
                        io.offlineCmdList.Add("247C11R0821F");
                        io.offlineTitleList.Add("CH18_INPUT_RANGE");
                        io.offlineCmdList.Add("247C12R0821F");
                        io.offlineTitleList.Add("CH19_INPUT_RANGE");
                        // CH19 at index 21 is the last range entry, and the delay entry, when
                        // present, is index 22.
                        io.offlineCmdList.Add("247C13R0821F");
                    }

                    // The delay entry is shared by both channel layouts and always comes after the
                    // last range entry.
                    if (io.hasDelayTime)
                    {
                        io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                        io.offlineCmdList.Add("7ERD0021W");
                    }
                    // An aiCh of 0 therefore builds the 20-channel list of 22 or 23 entries, not
                    // an empty or short one.
                    break;

                // 87018 and 87018R build 12 entries, or 13 with RESPONSE_DELAY_TIME. Unlike 87018P
                // and 97018, they set no input ranges.
                case "87018":
                case "87018R":
                    // 87018R shares this body, so 87018 and 87018R differ in nothing this method
                    // builds.
                    io.hasOfflineCmdList = true;
                    io.offlineTitleList.Add("MODULE_CONFIG");
                    // This MODULE_CONFIG string is used only by 87018 and 87018R.
                    io.offlineCmdList.Add("2501050A0021F");
                    io.offlineTitleList.Add("CHANNEL_ENABLE_STATUS");
                    io.offlineCmdList.Add("245FF21F");
                    // The CJC entries always follow the same order: enable, module offset, then
                    // one offset per channel.
                    io.offlineTitleList.Add("CJC_ENABLE_STATUS");
                    // CJC_ENABLE_STATUS is index 2. The same string is used in every case that has
                    // a CJC block.
                    io.offlineCmdList.Add("7EC121F");
                    io.offlineTitleList.Add("MODULE_CJC_OFFSET");
                    // MODULE_CJC_OFFSET, at index 3, has no C and channel digit. The per-channel
                    // strings below add them after the shared part.
                    io.offlineCmdList.Add("249+000021F");
                    // Per-channel CJC offsets put the channel digit after C, just before the
                    // trailing suffix.
                    io.offlineTitleList.Add("CH0_CJC_OFFSET");
                    // The per-channel CJC offsets take indices 4 to 11, with channel n at n plus
                    // 4.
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
                    // The delay entry, when present, is index 12.
                    if (io.hasDelayTime)
                    {
                        io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                        io.offlineCmdList.Add("7ERD0021W");
                    }
                    break;

                // 87018P builds 20 entries, or 21 with RESPONSE_DELAY_TIME. The input ranges come
                // before the CJC block here, whereas 87019 puts them after it.
                case "87018P":
                    io.hasOfflineCmdList = true;
                    io.offlineTitleList.Add("MODULE_CONFIG");
                    // 87018P uses the common MODULE_CONFIG, unlike 87018 and 87018R, which have
                    // their own.
                    io.offlineCmdList.Add("2501000A0021F");
                    io.offlineTitleList.Add("CHANNEL_ENABLE_STATUS");
                    io.offlineCmdList.Add("245FF21F");
                    // 87018P uses a different range string from the 87019 group, and the same one
                    // as 87018Z and 97018.
                    io.offlineTitleList.Add("CH0_INPUT_RANGE");
                    // The ranges take indices 2 to 9, which puts CJC_ENABLE_STATUS at index 10,
                    // eight places later than in 87018.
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
                    // CJC_ENABLE_STATUS is index 10 and MODULE_CJC_OFFSET is index 11 in this
                    // case.
                    io.offlineTitleList.Add("CJC_ENABLE_STATUS");
                    io.offlineCmdList.Add("7EC121F");
                    io.offlineTitleList.Add("MODULE_CJC_OFFSET");
                    io.offlineCmdList.Add("249+000021F");
                    // The per-channel CJC offsets take indices 12 to 19, and the delay entry, when
                    // present, is index 20.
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

                // All four IDs share one list of 28 entries, or 29 with RESPONSE_DELAY_TIME: the
                // header, the CJC block, eight ranges and eight temperature offsets.
                case "97019":
                case "87019R":
                case "87019":
                case "87019P":
                    // The four stacked labels share one body, so 97019, 87019R, 87019 and 87019P
                    // build identical lists.
                    io.hasOfflineCmdList = true;
                    io.offlineTitleList.Add("MODULE_CONFIG");
                    // Indices 0 to 11 match 87018's layout except for the MODULE_CONFIG string:
                    // enable at 1, CJC enable at 2, module CJC offset at 3 and per-channel offsets
                    // at 4 to 11.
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
                    // Here the range block comes after the CJC block, so the CJC offsets keep the
                    // same indices as in 87018 and 87018R.
                    io.offlineTitleList.Add("CH0_INPUT_RANGE");
                    // The ranges take indices 12 to 19 and use the 0821F form, not the 0521F form
                    // that 87018P uses.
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
                    // The temperature offsets are per channel, CH0 to CH7, with the channel digit
                    // after the C.
                    io.offlineTitleList.Add("CH0_TEMPERATURE_OFFSET");
                    // The temperature offsets take indices 20 to 27, and the delay entry, when
                    // present, is index 28. 87019Z, the 87015 group and 87005 use the same strings
                    // for CH0 to CH7.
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

                // 87019Z covers ten channels in every block, giving 34 entries, or 35 with
                // RESPONSE_DELAY_TIME. Unlike 87017Z, it has no aiCh test.
                case "87019Z":
                    // 87019Z adds all ten channels in every block, with no test on aiCh or on the
                    // ID.
                    io.hasOfflineCmdList = true;
                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("2501000A0021F");
                    io.offlineTitleList.Add("CHANNEL_ENABLE_STATUS");
                    // This is the same 10-channel enable value that 87017Z uses when aiCh is 10.
                    io.offlineCmdList.Add("24503FF21F");
                    io.offlineTitleList.Add("CH0_INPUT_RANGE");
                    // The ranges take indices 2 to 11. Unlike the 97019 group, this case puts them
                    // before the CJC block.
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
                    // CJC_ENABLE_STATUS is index 12 and MODULE_CJC_OFFSET is index 13.
                    io.offlineCmdList.Add("7EC121F");
                    io.offlineTitleList.Add("MODULE_CJC_OFFSET");
                    io.offlineCmdList.Add("249+000021F");
                    io.offlineTitleList.Add("CH0_CJC_OFFSET");
                    // The per-channel CJC offsets take indices 14 to 23, with channel n at n plus
                    // 14.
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
                    // CH8 and CH9 extend the CJC offsets; channel numbers stay single digits
                    // because there are only ten channels.
                    io.offlineTitleList.Add("CH8_CJC_OFFSET");
                    io.offlineCmdList.Add("249+0000C821F");
                    io.offlineTitleList.Add("CH9_CJC_OFFSET");
                    io.offlineCmdList.Add("249+0000C921F");
                    io.offlineTitleList.Add("CH0_TEMPERATURE_OFFSET");
                    // The temperature offsets take indices 24 to 33. The delay entry, when
                    // present, is index 34.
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
                    // Temperature offsets run to CH9, matching the ten ranges and ten CJC offsets
                    // above.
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

                // 87018Z and 97018Z build 24 entries, or 25 with RESPONSE_DELAY_TIME. They have
                // ten channels in the CJC and range blocks but no temperature offsets.
                case "87018Z":
                case "97018Z":
                    // 87018Z and 97018Z share this body and build identical lists.
                    io.hasOfflineCmdList = true;
                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("2501000A0021F");
                    io.offlineTitleList.Add("CHANNEL_ENABLE_STATUS");
                    // Index 1 uses the 10-channel enable string, as 87019Z does.
                    io.offlineCmdList.Add("24503FF21F");
                    io.offlineTitleList.Add("CJC_ENABLE_STATUS");
                    io.offlineCmdList.Add("7EC121F");
                    io.offlineTitleList.Add("MODULE_CJC_OFFSET");
                    io.offlineCmdList.Add("249+000021F");
                    io.offlineTitleList.Add("CH0_CJC_OFFSET");
                    // The per-channel CJC offsets take indices 4 to 13, after CJC_ENABLE_STATUS at
                    // 2 and MODULE_CJC_OFFSET at 3.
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
                    // The ranges come after the CJC block here, the reverse of 87018P.
                    io.offlineTitleList.Add("CH0_INPUT_RANGE");
                    // The ranges take indices 14 to 23 and use the 0521F form, as in 87018P. The
                    // delay entry, when present, is index 24.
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

                // 97018 builds 20 entries, or 21 with RESPONSE_DELAY_TIME, the same entries as
                // 87018P but with the CJC block placed before the ranges.
                case "97018":
                    // 97018 uses the same enable string as 87018P, so only the block order
                    // separates the two.
                    io.hasOfflineCmdList = true;
                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("2501000A0021F");
                    io.offlineTitleList.Add("CHANNEL_ENABLE_STATUS");
                    io.offlineCmdList.Add("245FF21F");
                    io.offlineTitleList.Add("CJC_ENABLE_STATUS");
                    // CJC_ENABLE_STATUS is index 2 here, not index 10 as in 87018P. Code that
                    // reads an entry by index must therefore know which of the two IDs built the
                    // list.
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
                    // The ranges take indices 12 to 19, and the delay entry, when present, is
                    // index 20.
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

                    if (io.hasDelayTime)
                    {
                        io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                        io.offlineCmdList.Add("7ERD0021W");
                    }
                    break;

                // Three IDs share this case. The channel count is decided by the ID tests below,
                // not by aiCh.
                case "97015":
                case "87015":
                case "87015P":
                    // This is the only case that chooses entries by comparing io.module.ID inside
                    // the case body. aiCh and aoCh are not read.
                    io.hasOfflineCmdList = true;
                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("2501000A0021F");

                    // The enable value here is shared by all three IDs, including 97015, which
                    // gets one more range entry.
                    io.offlineTitleList.Add("CHANNEL_ENABLE_STATUS");
                    // This enable string is used only by this group.
                    io.offlineCmdList.Add("2457F21F");
                    io.offlineTitleList.Add("CH0_INPUT_RANGE");
                    // The ranges use the 2021F form, which only this group uses. CH0 to CH6 take
                    // indices 2 to 8 for all three IDs.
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
                    io.offlineTitleList.Add("CH6_INPUT_RANGE");
                    io.offlineCmdList.Add("247C6R2021F");
                    // Only 97015 gets a CH7 range entry. 87015 and 87015P share this case but stop
                    // at CH6. The same ID test guards CH7_TEMPERATURE_OFFSET below, so both tests
                    // must stay in step.
                    if (io.module.ID == "97015")
                    {
                        // For 97015 this entry is index 9, which moves every temperature offset
                        // one place later. CH0_TEMPERATURE_OFFSET is index 10 for 97015 but index
                        // 9 for 87015 and 87015P.
                        io.offlineTitleList.Add("CH7_INPUT_RANGE");
                        io.offlineCmdList.Add("247C7R2021F");
                    }
                    io.offlineTitleList.Add("CH0_TEMPERATURE_OFFSET");
                    // The temperature offsets use the same strings as in the 97019 group. For
                    // 87015 and 87015P, CH0 to CH6 take indices 9 to 15.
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
                    // This is the CH7 counterpart of the range test above. 97015 ends with 18
                    // entries before the optional delay entry, and 87015 and 87015P end with 16.
                    if (io.module.ID == "97015")
                    {
                        // For 97015, CH7_TEMPERATURE_OFFSET is index 17, the last fixed entry.
                        io.offlineTitleList.Add("CH7_TEMPERATURE_OFFSET");
                        io.offlineCmdList.Add("40A2C7T0021F");
                    }

                    // The delay entry lands at index 18 for 97015 and at index 16 for 87015 and
                    // 87015P.
                    if (io.hasDelayTime)
                    {
                        io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                        io.offlineCmdList.Add("7ERD0021W");
                    }
                    break;

                // 87015T builds 10 entries, or 11 with the delay entry, with eight ranges and no
                // temperature offsets.
                case "87015T":
                    io.hasOfflineCmdList = true;
                    io.offlineTitleList.Add("MODULE_CONFIG");
                    // 87015T has no temperature offsets, so its list has the same shape as the
                    // 87017D list for aiCh other than 16, with different MODULE_CONFIG and range
                    // strings.
                    io.offlineCmdList.Add("2501000A0021F");
                    io.offlineTitleList.Add("CHANNEL_ENABLE_STATUS");
                    io.offlineCmdList.Add("245FF21F");
                    io.offlineTitleList.Add("CH0_INPUT_RANGE");
                    // The ranges take indices 2 to 9 and use the 6021F form, which 87005 also
                    // uses.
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

                    if (io.hasDelayTime)
                    {
                        io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                        io.offlineCmdList.Add("7ERD0021W");
                    }
                    break;

                // 87016 builds 23 entries, or 24 with RESPONSE_DELAY_TIME. It has two input
                // channels, and the linear-map block covers only CH0 and CH1.
                case "87016":
                    io.hasOfflineCmdList = true;
                    io.offlineTitleList.Add("MODULE_CONFIG");
                    // MODULE_CONFIG is index 0 and CHANNEL_ENABLE_STATUS index 1. The two ranges
                    // follow at 2 and 3.
                    io.offlineCmdList.Add("2501000A0021F");
                    io.offlineTitleList.Add("CHANNEL_ENABLE_STATUS");
                    // This enable value is the short one used only by this two-channel case.
                    io.offlineCmdList.Add("2450321F");
                    io.offlineTitleList.Add("CH0_INPUT_RANGE");
                    // The ranges use the 0521F form, as in 87018P.
                    io.offlineCmdList.Add("247C0R0521F");
                    io.offlineTitleList.Add("CH1_INPUT_RANGE");
                    io.offlineCmdList.Add("247C1R0521F");
                    io.offlineTitleList.Add("MODULE_SAMPLERATE");
                    // MODULE_SAMPLERATE, at index 4, uses the same string that 87088, 87026P and
                    // 87002 add as DI_REVERSE.
                    io.offlineCmdList.Add("7ED0021F");
                    io.offlineTitleList.Add("HALF_BRIGDE");
                    // The title is spelled HALF_BRIGDE. Code that looks entries up by title must
                    // use this exact spelling. The entry is index 5.
                    io.offlineCmdList.Add("7EHB0021F");
                    io.offlineTitleList.Add("EXCITATION_AO");
                    // EXCITATION_AO (index 6) and AO_POWER_ON_VALUE (index 7) both begin 24S. The
                    // second string has nothing between the S and the 21F ending.
                    io.offlineCmdList.Add("24S+00.00021F");
                    io.offlineTitleList.Add("AO_POWER_ON_VALUE");
                    io.offlineCmdList.Add("24S21F");
                    io.offlineTitleList.Add("LINEAR_MAPPING_STATUS");
                    // LINEAR_MAPPING_STATUS is index 8, straight before the eight linear-map
                    // entries.
                    io.offlineCmdList.Add("40A021F");
                    // Each channel has four linear-map entries in a fixed order: source low,
                    // source high, target low, target high. The low values are negative and the
                    // high values positive.
                    io.offlineTitleList.Add("CH0_LO_SOURCE_LINEAR_MAP");
                    // The linear-map entries take indices 9 to 16. Source strings start 406 and
                    // target strings 407, and the channel digit follows C. So CH1's four strings
                    // differ from CH0's only in that digit.
                    io.offlineCmdList.Add("406C0L-2.500021F");
                    io.offlineTitleList.Add("CH0_HI_SOURCE_LINEAR_MAP");
                    io.offlineCmdList.Add("406C0H+2.500021F");
                    io.offlineTitleList.Add("CH0_LO_TARGET_LINEAR_MAP");
                    io.offlineCmdList.Add("407C0L-2.500021F");
                    io.offlineTitleList.Add("CH0_HI_TARGET_LINEAR_MAP");
                    io.offlineCmdList.Add("407C0H+2.500021F");
                    io.offlineTitleList.Add("CH1_LO_SOURCE_LINEAR_MAP");
                    io.offlineCmdList.Add("406C1L-2.500021F");
                    io.offlineTitleList.Add("CH1_HI_SOURCE_LINEAR_MAP");
                    io.offlineCmdList.Add("406C1H+2.500021F");
                    io.offlineTitleList.Add("CH1_LO_TARGET_LINEAR_MAP");
                    io.offlineCmdList.Add("407C1L-2.500021F");
                    io.offlineTitleList.Add("CH1_HI_TARGET_LINEAR_MAP");
                    io.offlineCmdList.Add("407C1H+2.500021F");
                    // The alarm limits are module-wide here, while 87002 sets them per channel.
                    io.offlineTitleList.Add("SET_LOW_ALARM_LIMIT");
                    // The module-wide low and high limits take indices 17 and 18. Unlike 87002's
                    // limits, they carry no C and channel digit.
                    io.offlineCmdList.Add("40LO-2.500021F");
                    io.offlineTitleList.Add("SET_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+2.500021F");
                    io.offlineTitleList.Add("SET_ALARM_STATUS");
                    // SET_ALARM_STATUS is index 19. Its string shares the 40DA start with 87082's
                    // CF alarm-status entries but has no channel digit.
                    io.offlineCmdList.Add("40DA21F");
                    io.offlineTitleList.Add("DO_POWER_ON_SAFE_VALUE");
                    // DO_POWER_ON_SAFE_VALUE, at index 20, uses the same string in 87026P, 87005
                    // and 87002.
                    io.offlineCmdList.Add("7E5000021F");
                    io.offlineTitleList.Add("SET_WDT_STATUS_TIMER");
                    // The watchdog pair takes indices 21 and 22, and the delay entry, when
                    // present, is index 23.
                    io.offlineCmdList.Add("7E30FF21F");
                    io.offlineTitleList.Add("CLEAR_WDT_FLAG");
                    io.offlineCmdList.Add("7E121F");

                    if (io.hasDelayTime)
                    {
                        io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                        io.offlineCmdList.Add("7ERD0021W");
                    }
                    break;

                // Eleven IDs share one list: MODULE_CONFIG, then RESPONSE_DELAY_TIME if
                // hasDelayTime is set, then FILTER_WIDTH if the module has a DI filter. That gives
                // 1 to 3 entries.
                case "87040":
                case "87046":
                case "87046W":
                case "87051":
                case "87052":
                case "87053":
                case "87053ML":
                case "87053A5":
                case "87053E5":
                case "87058":
                case "87059":
                    // The eleven stacked labels share one body, so these IDs differ in this method
                    // only through hasDelayTime and io.module.hasDIFilter.
                    io.hasOfflineCmdList = true;
                    io.offlineTitleList.Add("MODULE_CONFIG");
                    // This MODULE_CONFIG string is also used by every digital output case below
                    // and by 87089.
                    io.offlineCmdList.Add("2501400A0021F");
                    if (io.hasDelayTime)
                    {
                        // When set, the delay entry is index 1 here, not the last entry, because
                        // FILTER_WIDTH can follow it.
                        io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                        io.offlineCmdList.Add("7ERD0021W");
                    }
                    // hasDIFilter is read from io.module, while hasDelayTime is read from io
                    // itself. FILTER_WIDTH is the only entry added after RESPONSE_DELAY_TIME in
                    // any case, so the delay entry is not always last for this group.
                    if (io.module.hasDIFilter)
                    {
                        // FILTER_WIDTH is index 2 when hasDelayTime is also set, and index 1 when
                        // it is not. With neither flag, the list holds only MODULE_CONFIG.
                        io.offlineTitleList.Add("FILTER_WIDTH");
                        io.offlineCmdList.Add("7ESF000A21F");
                    }
                    break;

                // 87041 builds 13 entries, or 14 with RESPONSE_DELAY_TIME: MODULE_CONFIG, five
                // safe-value entries, five power-on entries and the watchdog pair.
                case "87041":
                    // The entries take the same indices in every case of this shape: MODULE_CONFIG
                    // 0, safe-value group 1 to 5, power-on group 6 to 10, watchdog 11 and 12, and
                    // delay 13 when present.
                    io.hasOfflineCmdList = true;
                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("2501400A0021F");
                    // The safe-value group always has five entries in this order: read, compare,
                    // EEPROM set, value, set. The power-on group below repeats the same order, so
                    // the two groups have matching offsets within the list.
                    io.offlineTitleList.Add("READ_DO_SAFE_VALUE");
                    // The safe-value and power-on read strings differ only in the S or P after
                    // 7E4, and both end in R.
                    io.offlineCmdList.Add("7E4S21R");
                    io.offlineTitleList.Add("COMPARE_DO_SAFE_VALUE");
                    // The compare and value strings here are longer than the ones used by the
                    // 87037 and 87064 groups. Each module group keeps its own string.
                    io.offlineCmdList.Add("40000000003EF");
                    io.offlineTitleList.Add("SET_DO_SAFE_VALUE_EEP");
                    // Both EEPROM strings in this case end in P. The safe-value one has S after
                    // 7E6 and the power-on one has P.
                    io.offlineCmdList.Add("7E6S0000000021P");
                    io.offlineTitleList.Add("DO_SAFE_VALUE");
                    // In this case DO_SAFE_VALUE (index 4) holds the same string as
                    // COMPARE_DO_SAFE_VALUE (index 2). Only the index or title tells them apart.
                    io.offlineCmdList.Add("40000000003EF");
                    io.offlineTitleList.Add("SET_DO_SAFE_VALUE");
                    // SET_DO_SAFE_VALUE is index 5. Its string differs from
                    // SET_DO_POWER_ON_VALUE's only in the S or P after 7E5.
                    io.offlineCmdList.Add("7E5S21F");
                    // The power-on group mirrors the safe-value group entry for entry.
                    io.offlineTitleList.Add("GET_DO_POWER_ON_VALUE");
                    // GET_DO_POWER_ON_VALUE opens the second group at index 6, five places after
                    // READ_DO_SAFE_VALUE at index 1.
                    io.offlineCmdList.Add("7E4P21R");
                    io.offlineTitleList.Add("COMPARE_DO_POWER");
                    io.offlineCmdList.Add("40000000003EF");
                    io.offlineTitleList.Add("SET_DO_POWER_ON_VALUE_EEP");
                    io.offlineCmdList.Add("7E6P0000000021P");
                    io.offlineTitleList.Add("DO_POWER_ON_VALUE");
                    io.offlineCmdList.Add("40000000003EF");
                    io.offlineTitleList.Add("SET_DO_POWER_ON_VALUE");
                    io.offlineCmdList.Add("7E5P21F");
                    // The watchdog pair takes indices 11 and 12 and has the same strings as every
                    // other case.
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

                // Five IDs share this list of 13 entries, or 14 with the delay entry. It has the
                // same shape as 87041, with shorter value strings.
                case "87037":
                case "87057P":
                case "87057":
                case "87061":
                case "87042":
                    // Five labels share this body, so 87037, 87057P, 87057, 87061 and 87042 build
                    // identical lists.
                    io.hasOfflineCmdList = true;
                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("2501400A0021F");
                    io.offlineTitleList.Add("READ_DO_SAFE_VALUE");
                    io.offlineCmdList.Add("7E4S21R");
                    io.offlineTitleList.Add("COMPARE_DO_SAFE_VALUE");
                    // Here too, the compare string at index 2 and the value string at index 4 are
                    // identical. The same holds for indices 7 and 9.
                    io.offlineCmdList.Add("4000003EF");
                    io.offlineTitleList.Add("SET_DO_SAFE_VALUE_EEP");
                    // The EEPROM strings keep the S and P layout of 87041 with a shorter middle.
                    io.offlineCmdList.Add("7E6S000021P");
                    io.offlineTitleList.Add("DO_SAFE_VALUE");
                    io.offlineCmdList.Add("4000003EF");
                    io.offlineTitleList.Add("SET_DO_SAFE_VALUE");
                    io.offlineCmdList.Add("7E5S21F");
                    io.offlineTitleList.Add("GET_DO_POWER_ON_VALUE");
                    io.offlineCmdList.Add("7E4P21R");
                    io.offlineTitleList.Add("COMPARE_DO_POWER");
                    io.offlineCmdList.Add("4000003EF");
                    io.offlineTitleList.Add("SET_DO_POWER_ON_VALUE_EEP");
                    io.offlineCmdList.Add("7E6P000021P");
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
                // Five IDs share this list of 13 entries, or 14 with the delay entry. It has the
                // same shape as 87041, with the shortest value strings of the three groups.
                case "87064":
                case "87065":
                case "87066":
                case "87068":
                case "87069":
                    // This body serves five IDs, and the layout is the same as 87041: indices 0 to
                    // 12, plus 13 for the delay entry.
                    io.hasOfflineCmdList = true;
                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("2501400A0021F");
                    io.offlineTitleList.Add("READ_DO_SAFE_VALUE");
                    io.offlineCmdList.Add("7E4S21R");
                    io.offlineTitleList.Add("COMPARE_DO_SAFE_VALUE");
                    // The compare and value strings at indices 2 and 4, and at 7 and 9, are
                    // identical here, as in 87041 and 87037.
                    io.offlineCmdList.Add("40003EF");
                    io.offlineTitleList.Add("SET_DO_SAFE_VALUE_EEP");
                    // These EEPROM strings are also used by 87054, 87055 and 87063.
                    io.offlineCmdList.Add("7E6S0021P");
                    io.offlineTitleList.Add("DO_SAFE_VALUE");
                    io.offlineCmdList.Add("40003EF");
                    io.offlineTitleList.Add("SET_DO_SAFE_VALUE");
                    io.offlineCmdList.Add("7E5S21F");
                    io.offlineTitleList.Add("GET_DO_POWER_ON_VALUE");
                    io.offlineCmdList.Add("7E4P21R");
                    io.offlineTitleList.Add("COMPARE_DO_POWER");
                    io.offlineCmdList.Add("40003EF");
                    io.offlineTitleList.Add("SET_DO_POWER_ON_VALUE_EEP");
                    io.offlineCmdList.Add("7E6P0021P");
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

                // 87054 and 87055 build 13 entries, or 14 with RESPONSE_DELAY_TIME. Their compare
                // strings match the 87037 group, while their EEPROM and value strings match the
                // 87064 group.
                case "87054":
                case "87055":
                    // 87054 and 87055 share this body and build identical lists.
                    io.hasOfflineCmdList = true;
                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("2501400A0021F");
                    io.offlineTitleList.Add("READ_DO_SAFE_VALUE");
                    io.offlineCmdList.Add("7E4S21R");
                    io.offlineTitleList.Add("COMPARE_DO_SAFE_VALUE");
                    // The compare string at index 2 takes the 87037 form and the value string at
                    // index 4 takes the 87064 form. So, unlike 87041, 87037 and 87064, this case's
                    // compare and value entries hold different strings.
                    io.offlineCmdList.Add("4000003EF");
                    io.offlineTitleList.Add("SET_DO_SAFE_VALUE_EEP");
                    io.offlineCmdList.Add("7E6S0021P");
                    io.offlineTitleList.Add("DO_SAFE_VALUE");
                    io.offlineCmdList.Add("40003EF");
                    io.offlineTitleList.Add("SET_DO_SAFE_VALUE");
                    io.offlineCmdList.Add("7E5S21F");
                    io.offlineTitleList.Add("GET_DO_POWER_ON_VALUE");
                    io.offlineCmdList.Add("7E4P21R");
                    io.offlineTitleList.Add("COMPARE_DO_POWER");
                    // The power-on compare at index 7 matches the safe-value compare at index 2,
                    // and the value at index 9 matches index 4.
                    io.offlineCmdList.Add("4000003EF");
                    io.offlineTitleList.Add("SET_DO_POWER_ON_VALUE_EEP");
                    io.offlineCmdList.Add("7E6P0021P");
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

                // 87063 builds 13 entries, or 14 with RESPONSE_DELAY_TIME. Its compare and value
                // entries use two different string lengths, so none of them can be copied from a
                // single other group.
                case "87063":
                    // The layout is again indices 0 to 12, with the delay entry at 13 when
                    // present.
                    io.hasOfflineCmdList = true;
                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("2501400A0021F");
                    io.offlineTitleList.Add("READ_DO_SAFE_VALUE");
                    io.offlineCmdList.Add("7E4S21R");
                    io.offlineTitleList.Add("COMPARE_DO_SAFE_VALUE");
                    // The compare strings at indices 2 and 7 are the same as in the 87037 group.
                    io.offlineCmdList.Add("4000003EF");
                    io.offlineTitleList.Add("SET_DO_SAFE_VALUE_EEP");
                    io.offlineCmdList.Add("7E6S0021P");
                    io.offlineTitleList.Add("DO_SAFE_VALUE");
                    // The value strings at indices 4 and 9 are shorter than any compare string in
                    // this method, and only this case uses them for a value entry.
                    io.offlineCmdList.Add("4003EF");
                    io.offlineTitleList.Add("SET_DO_SAFE_VALUE");
                    io.offlineCmdList.Add("7E5S21F");
                    io.offlineTitleList.Add("GET_DO_POWER_ON_VALUE");
                    io.offlineCmdList.Add("7E4P21R");
                    io.offlineTitleList.Add("COMPARE_DO_POWER");
                    io.offlineCmdList.Add("4000003EF");
                    io.offlineTitleList.Add("SET_DO_POWER_ON_VALUE_EEP");
                    io.offlineCmdList.Add("7E6P0021P");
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

                // 87211 builds 14 entries, or 15 with the delay entry: the same safe-value and
                // power-on groups, plus GPS_MODE before the watchdog pair.
                case "87211":
                    // The indices up to 10 match 87041. GPS_MODE then takes index 11, which moves
                    // the watchdog pair to 12 and 13 and the delay entry to 14.
                    io.hasOfflineCmdList = true;
                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("2501400A0021F");
                    io.offlineTitleList.Add("READ_DO_SAFE_VALUE");
                    io.offlineCmdList.Add("7E4S21R");
                    io.offlineTitleList.Add("COMPARE_DO_SAFE_VALUE");
                    // Here compare and value share one string again, at indices 2 and 4 and at 7
                    // and 9.
                    io.offlineCmdList.Add("4003EF");
                    io.offlineTitleList.Add("SET_DO_SAFE_VALUE_EEP");
                    // These EEPROM strings are shorter than in any other digital output case, and
                    // only 87211 uses them.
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
                    // GPS_MODE appears only in this case and sits between the power-on group and
                    // the watchdog pair.
                    io.offlineTitleList.Add("GPS_MODE");
                    // GPS_MODE's string begins 7E, like the other module-wide entries here, but
                    // has M after it, a letter no other string in this method uses there.
                    io.offlineCmdList.Add("7EM021F");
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

                // 87089 builds 3 entries, or 4 with RESPONSE_DELAY_TIME.
                case "87089":
                    // 87089 shares its MODULE_CONFIG string with the digital input and output
                    // groups.
                    io.hasOfflineCmdList = true;
                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("2501400A0021F");
                    io.offlineTitleList.Add("VW_FREQUENCY_INDEX");
                    // VW_FREQUENCY_INDEX is index 1 and VW_TRIGGER_TIME index 2. No other case
                    // adds either, and the delay entry, when present, is index 3.
                    io.offlineCmdList.Add("24VS021F");
                    io.offlineTitleList.Add("VW_TRIGGER_TIME");
                    io.offlineCmdList.Add("24G0021F");
                    if (io.hasDelayTime)
                    {
                        io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                        io.offlineCmdList.Add("7ERD0021W");
                    }
                    break;

                // 87022 and 87026 build 21 entries, or 22 with RESPONSE_DELAY_TIME. Each of the
                // two output channels has nine entries and, unlike the later output cases, no
                // EEPROM entries.
                case "87022":
                case "87026":
                    // 87022 and 87026 share this body and build identical lists.
                    io.hasOfflineCmdList = true;
                    io.offlineTitleList.Add("MODULE_CONFIG");
                    // This MODULE_CONFIG string is also used by 87028C, 87028V, 87028V2 and
                    // 87024C.
                    io.offlineCmdList.Add("25013F0A0021F");
                    // Each channel block starts with its range/slew entry; in this case the CH1
                    // block likewise starts with its own.
                    io.offlineTitleList.Add("CH0_SET_RANGE_SLEW");
                    // Each channel block has nine entries: CH0 takes indices 1 to 9 and CH1 takes
                    // 10 to 18.
                    io.offlineCmdList.Add("24900021F");

                    // The safe-value group here has four entries: read, compare, value, set.
                    io.offlineTitleList.Add("CH0_READ_AO_SAFE_VALUE");
                    // The safe-value read for channel n puts n after 7E4. CH1's read, index 11, is
                    // 7E4121R.
                    io.offlineCmdList.Add("7E4021R");
                    io.offlineTitleList.Add("CH0_COMPARE_AO_SAFE_VALUE");
                    // The compare strings carry no channel digit, so they are identical for CH0
                    // and CH1.
                    io.offlineCmdList.Add("2300.0003EF");
                    io.offlineTitleList.Add("CH0_AO_FOR_SAFE");
                    // The value strings do carry the channel digit, straight after the leading 23:
                    // CH0 uses 230 and CH1 uses 231.
                    io.offlineCmdList.Add("23000.0003EF");
                    io.offlineTitleList.Add("CH0_SET_AO_SAFE");
                    // SET_AO_SAFE, at index 5, puts the channel digit after 7E5. The 87024 and
                    // 87028 groups use the same per-channel strings.
                    io.offlineCmdList.Add("7E5021F");

                    // The power-on read in this case uses the 247 form. 87028C, 87028V, 87028V2
                    // and 87024C use the 7E7 form instead.
                    io.offlineTitleList.Add("CH0_READ_AO_POWER_VALUE");
                    io.offlineCmdList.Add("247021R");
                    io.offlineTitleList.Add("CH0_COMPARE_AO_POWER_VALUE");
                    // Within each block, the power-on compare matches the safe-value compare, and
                    // the power-on value matches the safe-value value. For CH0, indices 3 and 7
                    // hold one string and indices 4 and 8 another.
                    io.offlineCmdList.Add("2300.0003EF");
                    io.offlineTitleList.Add("CH0_AO_FOR_POWER");
                    io.offlineCmdList.Add("23000.0003EF");
                    io.offlineTitleList.Add("CH0_SET_AO_POWER");
                    // SET_AO_POWER, at index 9, puts the channel digit after 244, the same form
                    // used by every analog output case here.
                    io.offlineCmdList.Add("244021F");

                    io.offlineTitleList.Add("CH1_SET_RANGE_SLEW");
                    // CH1's range/slew string, at index 10, differs from CH0's only in the digit
                    // after 249.
                    io.offlineCmdList.Add("24910021F");
                    io.offlineTitleList.Add("CH1_READ_AO_SAFE_VALUE");
                    io.offlineCmdList.Add("7E4121R");
                    io.offlineTitleList.Add("CH1_COMPARE_AO_SAFE_VALUE");
                    io.offlineCmdList.Add("2300.0003EF");
                    io.offlineTitleList.Add("CH1_AO_FOR_SAFE");
                    io.offlineCmdList.Add("23100.0003EF");
                    io.offlineTitleList.Add("CH1_SET_AO_SAFE");
                    io.offlineCmdList.Add("7E5121F");
                    io.offlineTitleList.Add("CH1_READ_AO_POWER_VALUE");
                    io.offlineCmdList.Add("247121R");
                    io.offlineTitleList.Add("CH1_COMPARE_AO_POWER_VALUE");
                    io.offlineCmdList.Add("2300.0003EF");
                    io.offlineTitleList.Add("CH1_AO_FOR_POWER");
                    io.offlineCmdList.Add("23100.0003EF");
                    io.offlineTitleList.Add("CH1_SET_AO_POWER");
                    io.offlineCmdList.Add("244121F");

                    // The watchdog pair takes indices 19 and 20, and the delay entry, when
                    // present, is index 21.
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

                // 87024 and 87024D build 43 entries, or 44 with RESPONSE_DELAY_TIME:
                // MODULE_CONFIG, ten entries for each of four channels, and the watchdog pair.
                // There is no range/slew entry.
                case "87024":
                case "87024D":
                    // 87024 and 87024D share this body and build identical lists.
                    io.hasOfflineCmdList = true;
                    io.offlineTitleList.Add("MODULE_CONFIG");
                    // This MODULE_CONFIG string is used only by 87024 and 87024D.
                    io.offlineCmdList.Add("2501330A0021F");

                    // From here on, each safe-value and power-on group has five entries, because
                    // an EEPROM entry sits between compare and value.
                    io.offlineTitleList.Add("CH0_READ_AO_SAFE_VALUE");
                    // Each channel block here has ten entries with no range/slew entry: CH0 takes
                    // indices 1 to 10, CH1 11 to 20, CH2 21 to 30 and CH3 31 to 40.
                    io.offlineCmdList.Add("7E4021R");
                    io.offlineTitleList.Add("CH0_COMPARE_AO_SAFE_VALUE");
                    // From this case on, the compare and value strings carry a plus sign, unlike
                    // the unsigned forms in 87022.
                    io.offlineCmdList.Add("23+00.0003EF");
                    io.offlineTitleList.Add("CH0_AO_SAFE_VALUE_EEP");                    
                    // The channel digit follows the S in the safe-value EEPROM string, and follows
                    // the P in the power-on one.
                    io.offlineCmdList.Add("7E6S0+00.00021P");
                    io.offlineTitleList.Add("CH0_AO_FOR_SAFE");
                    io.offlineCmdList.Add("230+00.0003EF");
                    io.offlineTitleList.Add("CH0_SET_AO_SAFE");
                    io.offlineCmdList.Add("7E5021F");

                    io.offlineTitleList.Add("CH0_READ_AO_POWER_VALUE");
                    // The power-on read, at index 6 for CH0, uses the 247 form.
                    io.offlineCmdList.Add("247021R");
                    io.offlineTitleList.Add("CH0_COMPARE_AO_POWER_VALUE");
                    io.offlineCmdList.Add("23+00.0003EF");
                    io.offlineTitleList.Add("CH0_AO_POWER_ON_VALUE_EEP");
                    io.offlineCmdList.Add("7E6P0+00.00021P");
                    io.offlineTitleList.Add("CH0_AO_FOR_POWER");
                    io.offlineCmdList.Add("230+00.0003EF");
                    io.offlineTitleList.Add("CH0_SET_AO_POWER");
                    io.offlineCmdList.Add("244021F");

                    io.offlineTitleList.Add("CH1_READ_AO_SAFE_VALUE");
                    io.offlineCmdList.Add("7E4121R");
                    io.offlineTitleList.Add("CH1_COMPARE_AO_SAFE_VALUE");
                    io.offlineCmdList.Add("23+00.0003EF");
                    io.offlineTitleList.Add("CH1_AO_SAFE_VALUE_EEP");
                    // CH1's safe-value EEPROM string differs from CH0's only in the digit after
                    // the S.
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
                    // CH1's power-on EEPROM string, at index 19, differs from CH0's only in the
                    // digit after the P.
                    io.offlineCmdList.Add("7E6P1+00.00021P");
                    io.offlineTitleList.Add("CH1_AO_FOR_POWER");
                    io.offlineCmdList.Add("231+00.0003EF");
                    io.offlineTitleList.Add("CH1_SET_AO_POWER");
                    io.offlineCmdList.Add("244121F");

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

                    // The watchdog pair takes indices 41 and 42, and the delay entry, when
                    // present, is index 43.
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

                // 87028C and 87028CD build 47 entries with four channels, or 91 when aoCh is above
                // 4, plus RESPONSE_DELAY_TIME when hasDelayTime is set. Each channel block has
                // eleven entries.
                case "87028C":
                case "87028CD":
                    // 87028C and 87028CD share this body. Only aoCh changes the list for them.
                    io.hasOfflineCmdList = true;
                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("25013F0A0021F");
                    // This range/slew string matches 87022 and 87024C. The 87028V, 87028V2 and U
                    // variants each use their own value after the channel digit.
                    io.offlineTitleList.Add("CH0_SET_RANGE_SLEW");
                    // Channel n's block of eleven starts at index 1 plus 11 times n. CH0 takes 1
                    // to 11, CH1 12 to 22, CH2 23 to 33 and CH3 34 to 44.
                    io.offlineCmdList.Add("24900021F");
                    io.offlineTitleList.Add("CH0_READ_AO_SAFE_VALUE");
                    io.offlineCmdList.Add("7E4021R");
                    io.offlineTitleList.Add("CH0_COMPARE_AO_SAFE_VALUE");
                    io.offlineCmdList.Add("23+00.0003EF");
                    io.offlineTitleList.Add("CH0_AO_SAFE_VALUE_EEP");                    
                    // CH0_AO_SAFE_VALUE_EEP is index 4. Its string, like the others in this block,
                    // is the same as in the 87028V, 87028V2, U and 87024C cases.
                    io.offlineCmdList.Add("7E6S0+00.00021P");
                    io.offlineTitleList.Add("CH0_AO_FOR_SAFE");
                    io.offlineCmdList.Add("230+00.0003EF");
                    io.offlineTitleList.Add("CH0_SET_AO_SAFE");
                    io.offlineCmdList.Add("7E5021F");
                    io.offlineTitleList.Add("CH0_READ_AO_POWER_VALUE");
                    // This case reads the power-on value with the 7E7 form, unlike 87024, which
                    // uses 247.
                    io.offlineCmdList.Add("7E7021R");
                    io.offlineTitleList.Add("CH0_COMPARE_AO_POWER_VALUE");
                    io.offlineCmdList.Add("23+00.0003EF");
                    io.offlineTitleList.Add("CH0_AO_POWER_ON_VALUE_EEP");
                    io.offlineCmdList.Add("7E6P0+00.00021P");
                    io.offlineTitleList.Add("CH0_AO_FOR_POWER");
                    io.offlineCmdList.Add("230+00.0003EF");
                    io.offlineTitleList.Add("CH0_SET_AO_POWER");
                    io.offlineCmdList.Add("244021F");
                    io.offlineTitleList.Add("CH1_SET_RANGE_SLEW");
                    // CH1_SET_RANGE_SLEW, at index 12, differs from CH0's only in the digit after
                    // 249.
                    io.offlineCmdList.Add("24910021F");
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
                    io.offlineCmdList.Add("7E7121R");
                    io.offlineTitleList.Add("CH1_COMPARE_AO_POWER_VALUE");
                    io.offlineCmdList.Add("23+00.0003EF");
                    io.offlineTitleList.Add("CH1_AO_POWER_ON_VALUE_EEP");
                    io.offlineCmdList.Add("7E6P1+00.00021P");
                    io.offlineTitleList.Add("CH1_AO_FOR_POWER");
                    io.offlineCmdList.Add("231+00.0003EF");
                    io.offlineTitleList.Add("CH1_SET_AO_POWER");
                    io.offlineCmdList.Add("244121F");
                    io.offlineTitleList.Add("CH2_SET_RANGE_SLEW");
                    // CH2's block starts at index 23.
                    io.offlineCmdList.Add("24920021F");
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
                    io.offlineCmdList.Add("7E7221R");
                    io.offlineTitleList.Add("CH2_COMPARE_AO_POWER_VALUE");
                    io.offlineCmdList.Add("23+00.0003EF");
                    io.offlineTitleList.Add("CH2_AO_POWER_ON_VALUE_EEP");
                    io.offlineCmdList.Add("7E6P2+00.00021P");
                    io.offlineTitleList.Add("CH2_AO_FOR_POWER");
                    io.offlineCmdList.Add("232+00.0003EF");
                    io.offlineTitleList.Add("CH2_SET_AO_POWER");
                    io.offlineCmdList.Add("244221F");
                    io.offlineTitleList.Add("CH3_SET_RANGE_SLEW");
                    // CH3's block starts at index 34 and ends at index 44 with CH3_SET_AO_POWER.
                    io.offlineCmdList.Add("24930021F");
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
                    io.offlineCmdList.Add("7E7321R");
                    io.offlineTitleList.Add("CH3_COMPARE_AO_POWER_VALUE");
                    io.offlineCmdList.Add("23+00.0003EF");
                    io.offlineTitleList.Add("CH3_AO_POWER_ON_VALUE_EEP");
                    io.offlineCmdList.Add("7E6P3+00.00021P");
                    io.offlineTitleList.Add("CH3_AO_FOR_POWER");
                    io.offlineCmdList.Add("233+00.0003EF");
                    io.offlineTitleList.Add("CH3_SET_AO_POWER");
                    io.offlineCmdList.Add("244321F");

                    // Any aoCh above 4 adds all four channels CH4 to CH7 together, so an aoCh of 5
                    // gets the same 91-entry list as 8. A value of 4 or less, including 0, stops
                    // at CH3 with 47 entries, not counting RESPONSE_DELAY_TIME.
                    if (io.module.aoCh > 4)
                    {
                        io.offlineTitleList.Add("CH4_SET_RANGE_SLEW");
                        // When aoCh is above 4, CH4_SET_RANGE_SLEW takes index 45, the index the
                        // watchdog timer would otherwise take.
                        io.offlineCmdList.Add("24940021F");
                        io.offlineTitleList.Add("CH4_READ_AO_SAFE_VALUE");
                        io.offlineCmdList.Add("7E4421R");
                        io.offlineTitleList.Add("CH4_COMPARE_AO_SAFE_VALUE");
                        io.offlineCmdList.Add("23+00.0003EF");
                        io.offlineTitleList.Add("CH4_AO_SAFE_VALUE_EEP");
                        io.offlineCmdList.Add("7E6S4+00.00021P");
                        io.offlineTitleList.Add("CH4_AO_FOR_SAFE");
                        io.offlineCmdList.Add("234+00.0003EF");
                        io.offlineTitleList.Add("CH4_SET_AO_SAFE");
                        io.offlineCmdList.Add("7E5421F");
                        io.offlineTitleList.Add("CH4_READ_AO_POWER_VALUE");
                        io.offlineCmdList.Add("7E7421R");
                        io.offlineTitleList.Add("CH4_COMPARE_AO_POWER_VALUE");
                        io.offlineCmdList.Add("23+00.0003EF");
                        io.offlineTitleList.Add("CH4_AO_POWER_ON_VALUE_EEP");
                        io.offlineCmdList.Add("7E6P4+00.00021P");
                        io.offlineTitleList.Add("CH4_AO_FOR_POWER");
                        io.offlineCmdList.Add("234+00.0003EF");
                        io.offlineTitleList.Add("CH4_SET_AO_POWER");
                        io.offlineCmdList.Add("244421F");

                        io.offlineTitleList.Add("CH5_SET_RANGE_SLEW");
                        // CH5's block starts at index 56.
                        io.offlineCmdList.Add("24950021F");
                        io.offlineTitleList.Add("CH5_READ_AO_SAFE_VALUE");
                        io.offlineCmdList.Add("7E4521R");
                        io.offlineTitleList.Add("CH5_COMPARE_AO_SAFE_VALUE");
                        io.offlineCmdList.Add("23+00.0003EF");
                        io.offlineTitleList.Add("CH5_AO_SAFE_VALUE_EEP");
                        io.offlineCmdList.Add("7E6S5+00.00021P");
                        io.offlineTitleList.Add("CH5_AO_FOR_SAFE");
                        io.offlineCmdList.Add("235+00.0003EF");
                        io.offlineTitleList.Add("CH5_SET_AO_SAFE");
                        io.offlineCmdList.Add("7E5521F");
                        io.offlineTitleList.Add("CH5_READ_AO_POWER_VALUE");
                        io.offlineCmdList.Add("7E7521R");
                        io.offlineTitleList.Add("CH5_COMPARE_AO_POWER_VALUE");
                        io.offlineCmdList.Add("23+00.0003EF");
                        io.offlineTitleList.Add("CH5_AO_POWER_ON_VALUE_EEP");
                        io.offlineCmdList.Add("7E6P5+00.00021P");
                        io.offlineTitleList.Add("CH5_AO_FOR_POWER");
                        io.offlineCmdList.Add("235+00.0003EF");
                        io.offlineTitleList.Add("CH5_SET_AO_POWER");
                        io.offlineCmdList.Add("244521F");

                        io.offlineTitleList.Add("CH6_SET_RANGE_SLEW");
                        // CH6's block starts at index 67.
                        io.offlineCmdList.Add("24960021F");
                        io.offlineTitleList.Add("CH6_READ_AO_SAFE_VALUE");
                        io.offlineCmdList.Add("7E4621R");
                        io.offlineTitleList.Add("CH6_COMPARE_AO_SAFE_VALUE");
                        io.offlineCmdList.Add("23+00.0003EF");
                        io.offlineTitleList.Add("CH6_AO_SAFE_VALUE_EEP");
                        io.offlineCmdList.Add("7E6S6+00.00021P");
                        io.offlineTitleList.Add("CH6_AO_FOR_SAFE");
                        io.offlineCmdList.Add("236+00.0003EF");
                        io.offlineTitleList.Add("CH6_SET_AO_SAFE");
                        io.offlineCmdList.Add("7E5621F");
                        io.offlineTitleList.Add("CH6_READ_AO_POWER_VALUE");
                        io.offlineCmdList.Add("7E7621R");
                        io.offlineTitleList.Add("CH6_COMPARE_AO_POWER_VALUE");
                        io.offlineCmdList.Add("23+00.0003EF");
                        io.offlineTitleList.Add("CH6_AO_POWER_ON_VALUE_EEP");
                        io.offlineCmdList.Add("7E6P6+00.00021P");
                        io.offlineTitleList.Add("CH6_AO_FOR_POWER");
                        io.offlineCmdList.Add("236+00.0003EF");
                        io.offlineTitleList.Add("CH6_SET_AO_POWER");
                        io.offlineCmdList.Add("244621F");

                        io.offlineTitleList.Add("CH7_SET_RANGE_SLEW");
                        // CH7's block starts at index 78 and ends at 88.
                        io.offlineCmdList.Add("24970021F");
                        io.offlineTitleList.Add("CH7_READ_AO_SAFE_VALUE");
                        io.offlineCmdList.Add("7E4721R");
                        io.offlineTitleList.Add("CH7_COMPARE_AO_SAFE_VALUE");
                        io.offlineCmdList.Add("23+00.0003EF");
                        io.offlineTitleList.Add("CH7_AO_SAFE_VALUE_EEP");
                        io.offlineCmdList.Add("7E6S7+00.00021P");
                        io.offlineTitleList.Add("CH7_AO_FOR_SAFE");
                        io.offlineCmdList.Add("237+00.0003EF");
                        io.offlineTitleList.Add("CH7_SET_AO_SAFE");
                        io.offlineCmdList.Add("7E5721F");
                        io.offlineTitleList.Add("CH7_READ_AO_POWER_VALUE");
                        io.offlineCmdList.Add("7E7721R");
                        io.offlineTitleList.Add("CH7_COMPARE_AO_POWER_VALUE");
                        io.offlineCmdList.Add("23+00.0003EF");
                        io.offlineTitleList.Add("CH7_AO_POWER_ON_VALUE_EEP");
                        io.offlineCmdList.Add("7E6P7+00.00021P");
                        io.offlineTitleList.Add("CH7_AO_FOR_POWER");
                        io.offlineCmdList.Add("237+00.0003EF");
                        io.offlineTitleList.Add("CH7_SET_AO_POWER");
                        io.offlineCmdList.Add("244721F");
                    }

                    // The watchdog pair follows the last channel block, whether that block is CH3
                    // or CH7.
                    io.offlineTitleList.Add("SET_WDT_STATUS_TIMER");
                    // The watchdog pair takes indices 45 and 46 when aoCh is 4 or less, and 89 and
                    // 90 when it is above 4. The delay entry, when present, follows at 47 or 91.
                    io.offlineCmdList.Add("7E30FF21F");
                    io.offlineTitleList.Add("CLEAR_WDT_FLAG");
                    io.offlineCmdList.Add("7E121F");

                    if (io.hasDelayTime)
                    {
                        io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                        io.offlineCmdList.Add("7ERD0021W");
                    }
                    break;

                // 87028V always builds eight channel blocks, giving 91 entries, plus
                // BATTERY_BACKUP_STATUS and RESPONSE_DELAY_TIME when their flags are set. There is
                // no aoCh test here.
                case "87028V":
                    // With no aoCh test, this case always builds all eight eleven-entry blocks.
                    io.hasOfflineCmdList = true;
                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("25013F0A0021F");
                    io.offlineTitleList.Add("CH0_SET_RANGE_SLEW");
                    // The range/slew value after the channel digit differs from 87028C and
                    // 87028V2; every channel in this case uses the same value.
                    io.offlineCmdList.Add("24902021F");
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
                    // The power-on reads use the 7E7 form, as in 87028C and 87028V2.
                    io.offlineCmdList.Add("7E7021R");
                    io.offlineTitleList.Add("CH0_COMPARE_AO_POWER_VALUE");
                    io.offlineCmdList.Add("23+00.0003EF");
                    io.offlineTitleList.Add("CH0_AO_POWER_ON_VALUE_EEP");
                    io.offlineCmdList.Add("7E6P0+00.00021P");
                    io.offlineTitleList.Add("CH0_AO_FOR_POWER");
                    io.offlineCmdList.Add("230+00.0003EF");
                    io.offlineTitleList.Add("CH0_SET_AO_POWER");
                    io.offlineCmdList.Add("244021F");

                    // Channel blocks begin at the same indices as in 87028C: CH1 at 12, CH2 at 23,
                    // and so on up to CH7 at 78.
                    io.offlineTitleList.Add("CH1_SET_RANGE_SLEW");
                    io.offlineCmdList.Add("24912021F");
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
                    io.offlineCmdList.Add("7E7121R");
                    io.offlineTitleList.Add("CH1_COMPARE_AO_POWER_VALUE");
                    io.offlineCmdList.Add("23+00.0003EF");
                    io.offlineTitleList.Add("CH1_AO_POWER_ON_VALUE_EEP");
                    io.offlineCmdList.Add("7E6P1+00.00021P");
                    io.offlineTitleList.Add("CH1_AO_FOR_POWER");
                    io.offlineCmdList.Add("231+00.0003EF");
                    io.offlineTitleList.Add("CH1_SET_AO_POWER");
                    io.offlineCmdList.Add("244121F");

                    io.offlineTitleList.Add("CH2_SET_RANGE_SLEW");
                    io.offlineCmdList.Add("24922021F");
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
                    io.offlineCmdList.Add("7E7221R");
                    io.offlineTitleList.Add("CH2_COMPARE_AO_POWER_VALUE");
                    io.offlineCmdList.Add("23+00.0003EF");
                    io.offlineTitleList.Add("CH2_AO_POWER_ON_VALUE_EEP");
                    io.offlineCmdList.Add("7E6P2+00.00021P");
                    io.offlineTitleList.Add("CH2_AO_FOR_POWER");
                    io.offlineCmdList.Add("232+00.0003EF");
                    io.offlineTitleList.Add("CH2_SET_AO_POWER");
                    io.offlineCmdList.Add("244221F");

                    io.offlineTitleList.Add("CH3_SET_RANGE_SLEW");
                    io.offlineCmdList.Add("24932021F");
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
                    io.offlineCmdList.Add("7E7321R");
                    io.offlineTitleList.Add("CH3_COMPARE_AO_POWER_VALUE");
                    io.offlineCmdList.Add("23+00.0003EF");
                    io.offlineTitleList.Add("CH3_AO_POWER_ON_VALUE_EEP");
                    io.offlineCmdList.Add("7E6P3+00.00021P");
                    io.offlineTitleList.Add("CH3_AO_FOR_POWER");
                    io.offlineCmdList.Add("233+00.0003EF");
                    io.offlineTitleList.Add("CH3_SET_AO_POWER");
                    io.offlineCmdList.Add("244321F");

                    // CH4's block starts at index 45, as in an 87028C with aoCh above 4.
                    io.offlineTitleList.Add("CH4_SET_RANGE_SLEW");
                    io.offlineCmdList.Add("24942021F");
                    io.offlineTitleList.Add("CH4_READ_AO_SAFE_VALUE");
                    io.offlineCmdList.Add("7E4421R");
                    io.offlineTitleList.Add("CH4_COMPARE_AO_SAFE_VALUE");
                    io.offlineCmdList.Add("23+00.0003EF");
                    io.offlineTitleList.Add("CH4_AO_SAFE_VALUE_EEP");
                    io.offlineCmdList.Add("7E6S4+00.00021P");
                    io.offlineTitleList.Add("CH4_AO_FOR_SAFE");
                    io.offlineCmdList.Add("234+00.0003EF");
                    io.offlineTitleList.Add("CH4_SET_AO_SAFE");
                    io.offlineCmdList.Add("7E5421F");
                    io.offlineTitleList.Add("CH4_READ_AO_POWER_VALUE");
                    io.offlineCmdList.Add("7E7421R");
                    io.offlineTitleList.Add("CH4_COMPARE_AO_POWER_VALUE");
                    io.offlineCmdList.Add("23+00.0003EF");
                    io.offlineTitleList.Add("CH4_AO_POWER_ON_VALUE_EEP");
                    io.offlineCmdList.Add("7E6P4+00.00021P");
                    io.offlineTitleList.Add("CH4_AO_FOR_POWER");
                    io.offlineCmdList.Add("234+00.0003EF");
                    io.offlineTitleList.Add("CH4_SET_AO_POWER");
                    io.offlineCmdList.Add("244421F");

                    io.offlineTitleList.Add("CH5_SET_RANGE_SLEW");
                    io.offlineCmdList.Add("24952021F");
                    io.offlineTitleList.Add("CH5_READ_AO_SAFE_VALUE");
                    io.offlineCmdList.Add("7E4521R");
                    io.offlineTitleList.Add("CH5_COMPARE_AO_SAFE_VALUE");
                    io.offlineCmdList.Add("23+00.0003EF");
                    io.offlineTitleList.Add("CH5_AO_SAFE_VALUE_EEP");
                    io.offlineCmdList.Add("7E6S5+00.00021P");
                    io.offlineTitleList.Add("CH5_AO_FOR_SAFE");
                    io.offlineCmdList.Add("235+00.0003EF");
                    io.offlineTitleList.Add("CH5_SET_AO_SAFE");
                    io.offlineCmdList.Add("7E5521F");
                    io.offlineTitleList.Add("CH5_READ_AO_POWER_VALUE");
                    io.offlineCmdList.Add("7E7521R");
                    io.offlineTitleList.Add("CH5_COMPARE_AO_POWER_VALUE");
                    io.offlineCmdList.Add("23+00.0003EF");
                    io.offlineTitleList.Add("CH5_AO_POWER_ON_VALUE_EEP");
                    io.offlineCmdList.Add("7E6P5+00.00021P");
                    io.offlineTitleList.Add("CH5_AO_FOR_POWER");
                    io.offlineCmdList.Add("235+00.0003EF");
                    io.offlineTitleList.Add("CH5_SET_AO_POWER");
                    io.offlineCmdList.Add("244521F");

                    io.offlineTitleList.Add("CH6_SET_RANGE_SLEW");
                    io.offlineCmdList.Add("24962021F");
                    io.offlineTitleList.Add("CH6_READ_AO_SAFE_VALUE");
                    io.offlineCmdList.Add("7E4621R");
                    io.offlineTitleList.Add("CH6_COMPARE_AO_SAFE_VALUE");
                    io.offlineCmdList.Add("23+00.0003EF");
                    io.offlineTitleList.Add("CH6_AO_SAFE_VALUE_EEP");
                    io.offlineCmdList.Add("7E6S6+00.00021P");
                    io.offlineTitleList.Add("CH6_AO_FOR_SAFE");
                    io.offlineCmdList.Add("236+00.0003EF");
                    io.offlineTitleList.Add("CH6_SET_AO_SAFE");
                    io.offlineCmdList.Add("7E5621F");
                    io.offlineTitleList.Add("CH6_READ_AO_POWER_VALUE");
                    io.offlineCmdList.Add("7E7621R");
                    io.offlineTitleList.Add("CH6_COMPARE_AO_POWER_VALUE");
                    io.offlineCmdList.Add("23+00.0003EF");
                    io.offlineTitleList.Add("CH6_AO_POWER_ON_VALUE_EEP");
                    io.offlineCmdList.Add("7E6P6+00.00021P");
                    io.offlineTitleList.Add("CH6_AO_FOR_POWER");
                    io.offlineCmdList.Add("236+00.0003EF");
                    io.offlineTitleList.Add("CH6_SET_AO_POWER");
                    io.offlineCmdList.Add("244621F");

                    // CH7's block starts at index 78 and ends at 88.
                    io.offlineTitleList.Add("CH7_SET_RANGE_SLEW");
                    io.offlineCmdList.Add("24972021F");
                    io.offlineTitleList.Add("CH7_READ_AO_SAFE_VALUE");
                    io.offlineCmdList.Add("7E4721R");
                    io.offlineTitleList.Add("CH7_COMPARE_AO_SAFE_VALUE");
                    io.offlineCmdList.Add("23+00.0003EF");
                    io.offlineTitleList.Add("CH7_AO_SAFE_VALUE_EEP");
                    io.offlineCmdList.Add("7E6S7+00.00021P");
                    io.offlineTitleList.Add("CH7_AO_FOR_SAFE");
                    io.offlineCmdList.Add("237+00.0003EF");
                    io.offlineTitleList.Add("CH7_SET_AO_SAFE");
                    io.offlineCmdList.Add("7E5721F");
                    io.offlineTitleList.Add("CH7_READ_AO_POWER_VALUE");
                    io.offlineCmdList.Add("7E7721R");
                    io.offlineTitleList.Add("CH7_COMPARE_AO_POWER_VALUE");
                    io.offlineCmdList.Add("23+00.0003EF");
                    io.offlineTitleList.Add("CH7_AO_POWER_ON_VALUE_EEP");
                    io.offlineCmdList.Add("7E6P7+00.00021P");
                    io.offlineTitleList.Add("CH7_AO_FOR_POWER");
                    io.offlineCmdList.Add("237+00.0003EF");
                    io.offlineTitleList.Add("CH7_SET_AO_POWER");
                    io.offlineCmdList.Add("244721F");

                    // The watchdog pair takes indices 89 and 90.
                    io.offlineTitleList.Add("SET_WDT_STATUS_TIMER");
                    io.offlineCmdList.Add("7E30FF21F");
                    io.offlineTitleList.Add("CLEAR_WDT_FLAG");
                    io.offlineCmdList.Add("7E121F");

                    // hasBatteryBackpu is read from io, not io.module. The battery entry comes
                    // before the delay entry, so the delay entry stays last.
                    if (io.hasBatteryBackpu)
                    {
                        // The battery entry is index 91 when hasBatteryBackpu is set. The delay
                        // entry is then index 92; without the battery entry, it is index 91.
                        io.offlineTitleList.Add("BATTERY_BACKUP_STATUS");
                        io.offlineCmdList.Add("40BB0021F");
                    }

                    if (io.hasDelayTime)
                    {
                        io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                        io.offlineCmdList.Add("7ERD0021W");
                    }
                    // An 87028V with both flags set builds 93 commands, and the loop after the
                    // switch fills each per-command list to 93.
                    break;

                // 87028V2 builds 91 entries, or 92 with RESPONSE_DELAY_TIME. It has the same shape
                // as 87028V but no battery entry.
                case "87028V2":
                    // Apart from the range/slew strings and the missing battery entry, this list
                    // is the same as 87028V's.
                    io.hasOfflineCmdList = true;
                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("25013F0A0021F");
                    io.offlineTitleList.Add("CH0_SET_RANGE_SLEW");
                    // Only the range/slew value differs from 87028V; the rest of each channel
                    // block is identical.
                    io.offlineCmdList.Add("24906021F");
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
                    io.offlineCmdList.Add("7E7021R");
                    io.offlineTitleList.Add("CH0_COMPARE_AO_POWER_VALUE");
                    io.offlineCmdList.Add("23+00.0003EF");
                    io.offlineTitleList.Add("CH0_AO_POWER_ON_VALUE_EEP");
                    io.offlineCmdList.Add("7E6P0+00.00021P");
                    io.offlineTitleList.Add("CH0_AO_FOR_POWER");
                    io.offlineCmdList.Add("230+00.0003EF");
                    io.offlineTitleList.Add("CH0_SET_AO_POWER");
                    io.offlineCmdList.Add("244021F");

                    io.offlineTitleList.Add("CH1_SET_RANGE_SLEW");
                    // CH1's block starts at index 12, as in every eight-channel output case here.
                    io.offlineCmdList.Add("24916021F");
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
                    io.offlineCmdList.Add("7E7121R");
                    io.offlineTitleList.Add("CH1_COMPARE_AO_POWER_VALUE");
                    io.offlineCmdList.Add("23+00.0003EF");
                    io.offlineTitleList.Add("CH1_AO_POWER_ON_VALUE_EEP");
                    io.offlineCmdList.Add("7E6P1+00.00021P");
                    io.offlineTitleList.Add("CH1_AO_FOR_POWER");
                    io.offlineCmdList.Add("231+00.0003EF");
                    io.offlineTitleList.Add("CH1_SET_AO_POWER");
                    io.offlineCmdList.Add("244121F");

                    io.offlineTitleList.Add("CH2_SET_RANGE_SLEW");
                    io.offlineCmdList.Add("24926021F");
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
                    io.offlineCmdList.Add("7E7221R");
                    io.offlineTitleList.Add("CH2_COMPARE_AO_POWER_VALUE");
                    io.offlineCmdList.Add("23+00.0003EF");
                    io.offlineTitleList.Add("CH2_AO_POWER_ON_VALUE_EEP");
                    io.offlineCmdList.Add("7E6P2+00.00021P");
                    io.offlineTitleList.Add("CH2_AO_FOR_POWER");
                    io.offlineCmdList.Add("232+00.0003EF");
                    io.offlineTitleList.Add("CH2_SET_AO_POWER");
                    io.offlineCmdList.Add("244221F");

                    io.offlineTitleList.Add("CH3_SET_RANGE_SLEW");
                    io.offlineCmdList.Add("24936021F");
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
                    io.offlineCmdList.Add("7E7321R");
                    io.offlineTitleList.Add("CH3_COMPARE_AO_POWER_VALUE");
                    io.offlineCmdList.Add("23+00.0003EF");
                    io.offlineTitleList.Add("CH3_AO_POWER_ON_VALUE_EEP");
                    io.offlineCmdList.Add("7E6P3+00.00021P");
                    io.offlineTitleList.Add("CH3_AO_FOR_POWER");
                    io.offlineCmdList.Add("233+00.0003EF");
                    io.offlineTitleList.Add("CH3_SET_AO_POWER");
                    io.offlineCmdList.Add("244321F");

                    io.offlineTitleList.Add("CH4_SET_RANGE_SLEW");
                    // CH4's block starts at index 45.
                    io.offlineCmdList.Add("24946021F");
                    io.offlineTitleList.Add("CH4_READ_AO_SAFE_VALUE");
                    io.offlineCmdList.Add("7E4421R");
                    io.offlineTitleList.Add("CH4_COMPARE_AO_SAFE_VALUE");
                    io.offlineCmdList.Add("23+00.0003EF");
                    io.offlineTitleList.Add("CH4_AO_SAFE_VALUE_EEP");
                    io.offlineCmdList.Add("7E6S4+00.00021P");
                    io.offlineTitleList.Add("CH4_AO_FOR_SAFE");
                    io.offlineCmdList.Add("234+00.0003EF");
                    io.offlineTitleList.Add("CH4_SET_AO_SAFE");
                    io.offlineCmdList.Add("7E5421F");
                    io.offlineTitleList.Add("CH4_READ_AO_POWER_VALUE");
                    io.offlineCmdList.Add("7E7421R");
                    io.offlineTitleList.Add("CH4_COMPARE_AO_POWER_VALUE");
                    io.offlineCmdList.Add("23+00.0003EF");
                    io.offlineTitleList.Add("CH4_AO_POWER_ON_VALUE_EEP");
                    io.offlineCmdList.Add("7E6P4+00.00021P");
                    io.offlineTitleList.Add("CH4_AO_FOR_POWER");
                    io.offlineCmdList.Add("234+00.0003EF");
                    io.offlineTitleList.Add("CH4_SET_AO_POWER");
                    io.offlineCmdList.Add("244421F");

                    io.offlineTitleList.Add("CH5_SET_RANGE_SLEW");
                    io.offlineCmdList.Add("24956021F");
                    io.offlineTitleList.Add("CH5_READ_AO_SAFE_VALUE");
                    io.offlineCmdList.Add("7E4521R");
                    io.offlineTitleList.Add("CH5_COMPARE_AO_SAFE_VALUE");
                    io.offlineCmdList.Add("23+00.0003EF");
                    io.offlineTitleList.Add("CH5_AO_SAFE_VALUE_EEP");
                    io.offlineCmdList.Add("7E6S5+00.00021P");
                    io.offlineTitleList.Add("CH5_AO_FOR_SAFE");
                    io.offlineCmdList.Add("235+00.0003EF");
                    io.offlineTitleList.Add("CH5_SET_AO_SAFE");
                    io.offlineCmdList.Add("7E5521F");
                    io.offlineTitleList.Add("CH5_READ_AO_POWER_VALUE");
                    io.offlineCmdList.Add("7E7521R");
                    io.offlineTitleList.Add("CH5_COMPARE_AO_POWER_VALUE");
                    io.offlineCmdList.Add("23+00.0003EF");
                    io.offlineTitleList.Add("CH5_AO_POWER_ON_VALUE_EEP");
                    io.offlineCmdList.Add("7E6P5+00.00021P");
                    io.offlineTitleList.Add("CH5_AO_FOR_POWER");
                    io.offlineCmdList.Add("235+00.0003EF");
                    io.offlineTitleList.Add("CH5_SET_AO_POWER");
                    io.offlineCmdList.Add("244521F");

                    io.offlineTitleList.Add("CH6_SET_RANGE_SLEW");
                    io.offlineCmdList.Add("24966021F");
                    io.offlineTitleList.Add("CH6_READ_AO_SAFE_VALUE");
                    io.offlineCmdList.Add("7E4621R");
                    io.offlineTitleList.Add("CH6_COMPARE_AO_SAFE_VALUE");
                    io.offlineCmdList.Add("23+00.0003EF");
                    io.offlineTitleList.Add("CH6_AO_SAFE_VALUE_EEP");
                    io.offlineCmdList.Add("7E6S6+00.00021P");
                    io.offlineTitleList.Add("CH6_AO_FOR_SAFE");
                    io.offlineCmdList.Add("236+00.0003EF");
                    io.offlineTitleList.Add("CH6_SET_AO_SAFE");
                    io.offlineCmdList.Add("7E5621F");
                    io.offlineTitleList.Add("CH6_READ_AO_POWER_VALUE");
                    io.offlineCmdList.Add("7E7621R");
                    io.offlineTitleList.Add("CH6_COMPARE_AO_POWER_VALUE");
                    io.offlineCmdList.Add("23+00.0003EF");
                    io.offlineTitleList.Add("CH6_AO_POWER_ON_VALUE_EEP");
                    io.offlineCmdList.Add("7E6P6+00.00021P");
                    io.offlineTitleList.Add("CH6_AO_FOR_POWER");
                    io.offlineCmdList.Add("236+00.0003EF");
                    io.offlineTitleList.Add("CH6_SET_AO_POWER");
                    io.offlineCmdList.Add("244621F");

                    io.offlineTitleList.Add("CH7_SET_RANGE_SLEW");
                    // CH7's block starts at index 78.
                    io.offlineCmdList.Add("24976021F");
                    io.offlineTitleList.Add("CH7_READ_AO_SAFE_VALUE");
                    io.offlineCmdList.Add("7E4721R");
                    io.offlineTitleList.Add("CH7_COMPARE_AO_SAFE_VALUE");
                    io.offlineCmdList.Add("23+00.0003EF");
                    io.offlineTitleList.Add("CH7_AO_SAFE_VALUE_EEP");
                    io.offlineCmdList.Add("7E6S7+00.00021P");
                    io.offlineTitleList.Add("CH7_AO_FOR_SAFE");
                    io.offlineCmdList.Add("237+00.0003EF");
                    io.offlineTitleList.Add("CH7_SET_AO_SAFE");
                    io.offlineCmdList.Add("7E5721F");
                    io.offlineTitleList.Add("CH7_READ_AO_POWER_VALUE");
                    io.offlineCmdList.Add("7E7721R");
                    io.offlineTitleList.Add("CH7_COMPARE_AO_POWER_VALUE");
                    io.offlineCmdList.Add("23+00.0003EF");
                    io.offlineTitleList.Add("CH7_AO_POWER_ON_VALUE_EEP");
                    io.offlineCmdList.Add("7E6P7+00.00021P");
                    io.offlineTitleList.Add("CH7_AO_FOR_POWER");
                    io.offlineCmdList.Add("237+00.0003EF");
                    io.offlineTitleList.Add("CH7_SET_AO_POWER");
                    io.offlineCmdList.Add("244721F");

                    // The watchdog pair takes indices 89 and 90. With no battery entry in this
                    // case, the delay entry, when present, is always index 91.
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
                // Three IDs share this list of 91 entries, plus the battery and delay entries when
                // their flags are set. Power-on reads here use the 247 form.
                case "87028U":
                case "97028":
                case "97028U":
                    // 87028U, 97028 and 97028U share this body and build identical lists.
                    io.hasOfflineCmdList = true;
                    io.offlineTitleList.Add("MODULE_CONFIG");
                    // The U variants use a different MODULE_CONFIG string from 87028C, 87028V and
                    // 87028V2.
                    io.offlineCmdList.Add("2501000A0021F");
                    io.offlineTitleList.Add("CH0_SET_RANGE_SLEW");
                    // This range/slew string is also used, channel for channel, by the 87024U
                    // group.
                    io.offlineCmdList.Add("24903021F");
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
                    // The power-on reads here use the 247 form, not the 7E7 form that 87028V and
                    // 87028V2 use.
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
                    // Channel blocks start at the same indices as in 87028V: CH1 at 12, up to CH7
                    // at 78.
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

                    io.offlineTitleList.Add("CH4_SET_RANGE_SLEW");
                    // CH4's block starts at index 45.
                    io.offlineCmdList.Add("24943021F");
                    io.offlineTitleList.Add("CH4_READ_AO_SAFE_VALUE");
                    io.offlineCmdList.Add("7E4421R");
                    io.offlineTitleList.Add("CH4_COMPARE_AO_SAFE_VALUE");
                    io.offlineCmdList.Add("23+00.0003EF");
                    io.offlineTitleList.Add("CH4_AO_SAFE_VALUE_EEP");
                    io.offlineCmdList.Add("7E6S4+00.00021P");
                    io.offlineTitleList.Add("CH4_AO_FOR_SAFE");
                    io.offlineCmdList.Add("234+00.0003EF");
                    io.offlineTitleList.Add("CH4_SET_AO_SAFE");
                    io.offlineCmdList.Add("7E5421F");
                    io.offlineTitleList.Add("CH4_READ_AO_POWER_VALUE");
                    io.offlineCmdList.Add("247421R");
                    io.offlineTitleList.Add("CH4_COMPARE_AO_POWER_VALUE");
                    io.offlineCmdList.Add("23+00.0003EF");
                    io.offlineTitleList.Add("CH4_AO_POWER_ON_VALUE_EEP");
                    io.offlineCmdList.Add("7E6P4+00.00021P");
                    io.offlineTitleList.Add("CH4_AO_FOR_POWER");
                    io.offlineCmdList.Add("234+00.0003EF");
                    io.offlineTitleList.Add("CH4_SET_AO_POWER");
                    io.offlineCmdList.Add("244421F");

                    io.offlineTitleList.Add("CH5_SET_RANGE_SLEW");
                    io.offlineCmdList.Add("24953021F");
                    io.offlineTitleList.Add("CH5_READ_AO_SAFE_VALUE");
                    io.offlineCmdList.Add("7E4521R");
                    io.offlineTitleList.Add("CH5_COMPARE_AO_SAFE_VALUE");
                    io.offlineCmdList.Add("23+00.0003EF");
                    io.offlineTitleList.Add("CH5_AO_SAFE_VALUE_EEP");
                    io.offlineCmdList.Add("7E6S5+00.00021P");
                    io.offlineTitleList.Add("CH5_AO_FOR_SAFE");
                    io.offlineCmdList.Add("235+00.0003EF");
                    io.offlineTitleList.Add("CH5_SET_AO_SAFE");
                    io.offlineCmdList.Add("7E5521F");
                    io.offlineTitleList.Add("CH5_READ_AO_POWER_VALUE");
                    io.offlineCmdList.Add("247521R");
                    io.offlineTitleList.Add("CH5_COMPARE_AO_POWER_VALUE");
                    io.offlineCmdList.Add("23+00.0003EF");
                    io.offlineTitleList.Add("CH5_AO_POWER_ON_VALUE_EEP");
                    io.offlineCmdList.Add("7E6P5+00.00021P");
                    io.offlineTitleList.Add("CH5_AO_FOR_POWER");
                    io.offlineCmdList.Add("235+00.0003EF");
                    io.offlineTitleList.Add("CH5_SET_AO_POWER");
                    io.offlineCmdList.Add("244521F");

                    io.offlineTitleList.Add("CH6_SET_RANGE_SLEW");
                    io.offlineCmdList.Add("24963021F");
                    io.offlineTitleList.Add("CH6_READ_AO_SAFE_VALUE");
                    io.offlineCmdList.Add("7E4621R");
                    io.offlineTitleList.Add("CH6_COMPARE_AO_SAFE_VALUE");
                    io.offlineCmdList.Add("23+00.0003EF");
                    io.offlineTitleList.Add("CH6_AO_SAFE_VALUE_EEP");
                    io.offlineCmdList.Add("7E6S6+00.00021P");
                    io.offlineTitleList.Add("CH6_AO_FOR_SAFE");
                    io.offlineCmdList.Add("236+00.0003EF");
                    io.offlineTitleList.Add("CH6_SET_AO_SAFE");
                    io.offlineCmdList.Add("7E5621F");
                    io.offlineTitleList.Add("CH6_READ_AO_POWER_VALUE");
                    io.offlineCmdList.Add("247621R");
                    io.offlineTitleList.Add("CH6_COMPARE_AO_POWER_VALUE");
                    io.offlineCmdList.Add("23+00.0003EF");
                    io.offlineTitleList.Add("CH6_AO_POWER_ON_VALUE_EEP");
                    io.offlineCmdList.Add("7E6P6+00.00021P");
                    io.offlineTitleList.Add("CH6_AO_FOR_POWER");
                    io.offlineCmdList.Add("236+00.0003EF");
                    io.offlineTitleList.Add("CH6_SET_AO_POWER");
                    io.offlineCmdList.Add("244621F");

                    io.offlineTitleList.Add("CH7_SET_RANGE_SLEW");
                    // CH7's block starts at index 78 and ends at 88.
                    io.offlineCmdList.Add("24973021F");
                    io.offlineTitleList.Add("CH7_READ_AO_SAFE_VALUE");
                    io.offlineCmdList.Add("7E4721R");
                    io.offlineTitleList.Add("CH7_COMPARE_AO_SAFE_VALUE");
                    io.offlineCmdList.Add("23+00.0003EF");
                    io.offlineTitleList.Add("CH7_AO_SAFE_VALUE_EEP");
                    io.offlineCmdList.Add("7E6S7+00.00021P");
                    io.offlineTitleList.Add("CH7_AO_FOR_SAFE");
                    io.offlineCmdList.Add("237+00.0003EF");
                    io.offlineTitleList.Add("CH7_SET_AO_SAFE");
                    io.offlineCmdList.Add("7E5721F");
                    io.offlineTitleList.Add("CH7_READ_AO_POWER_VALUE");
                    io.offlineCmdList.Add("247721R");
                    io.offlineTitleList.Add("CH7_COMPARE_AO_POWER_VALUE");
                    io.offlineCmdList.Add("23+00.0003EF");
                    io.offlineTitleList.Add("CH7_AO_POWER_ON_VALUE_EEP");
                    io.offlineCmdList.Add("7E6P7+00.00021P");
                    io.offlineTitleList.Add("CH7_AO_FOR_POWER");
                    io.offlineCmdList.Add("237+00.0003EF");
                    io.offlineTitleList.Add("CH7_SET_AO_POWER");
                    io.offlineCmdList.Add("244721F");

                    // The watchdog pair takes indices 89 and 90.
                    io.offlineTitleList.Add("SET_WDT_STATUS_TIMER");
                    io.offlineCmdList.Add("7E30FF21F");
                    io.offlineTitleList.Add("CLEAR_WDT_FLAG");
                    io.offlineCmdList.Add("7E121F");

                    // Battery status here is another entry gated by hasBatteryBackpu, placed
                    // before the delay entry so that the delay entry stays last.
                    if (io.hasBatteryBackpu)
                    {
                        // The battery entry is index 91 when set, which moves the delay entry from
                        // 91 to 92.
                        io.offlineTitleList.Add("BATTERY_BACKUP_STATUS");
                        io.offlineCmdList.Add("40BB0021F");
                    }

                    if (io.hasDelayTime)
                    {
                        io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                        io.offlineCmdList.Add("7ERD0021W");
                    }                    
                    break;

                // Three IDs share this list of 47 entries: MODULE_CONFIG, four eleven-entry
                // channel blocks and the watchdog pair, plus the battery and delay entries when
                // their flags are set.
                case "87024U":
                case "97024":
                case "97024U":
                    // 87024U, 97024 and 97024U share this body. Their four blocks are the same as
                    // the first four blocks of the 87028U group.
                    io.hasOfflineCmdList = true;
                    io.offlineTitleList.Add("MODULE_CONFIG");
                    // The MODULE_CONFIG string is the same as in the 87028U group.
                    io.offlineCmdList.Add("2501000A0021F");
                    io.offlineTitleList.Add("CH0_SET_RANGE_SLEW");
                    // These share the range/slew string with the 87028U group.
                    io.offlineCmdList.Add("24903021F");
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
                    // The power-on reads use the 247 form, as in the 87028U group.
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
                    // CH1's block starts at index 12, CH2's at 23 and CH3's at 34.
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

                    // The watchdog pair takes indices 45 and 46.
                    io.offlineTitleList.Add("SET_WDT_STATUS_TIMER");
                    io.offlineCmdList.Add("7E30FF21F");
                    io.offlineTitleList.Add("CLEAR_WDT_FLAG");
                    io.offlineCmdList.Add("7E121F");

                    if (io.hasBatteryBackpu)
                    {
                        // The battery entry is index 47 when set. The delay entry then becomes 48,
                        // otherwise 47.
                        io.offlineTitleList.Add("BATTERY_BACKUP_STATUS");
                        io.offlineCmdList.Add("40BB0021F");
                    }

                    if (io.hasDelayTime)
                    {
                        io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                        io.offlineCmdList.Add("7ERD0021W");
                    }
                    break;

                // 87024C builds 47 entries, or 48 with RESPONSE_DELAY_TIME. It has four channels,
                // the 87028C-style range/slew string and 7E7 power-on reads.
                case "87024C":
                    // This list is the same as an 87028C list with aoCh of 4 or less.
                    io.hasOfflineCmdList = true;
                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("25013F0A0021F");
                    io.offlineTitleList.Add("CH0_SET_RANGE_SLEW");
                    // The range/slew strings match 87028C's first four channels, digit for digit.
                    io.offlineCmdList.Add("24900021F");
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
                    // The power-on reads use the 7E7 form, the same as 87028C.
                    io.offlineCmdList.Add("7E7021R");
                    io.offlineTitleList.Add("CH0_COMPARE_AO_POWER_VALUE");
                    io.offlineCmdList.Add("23+00.0003EF");
                    io.offlineTitleList.Add("CH0_AO_POWER_ON_VALUE_EEP");
                    io.offlineCmdList.Add("7E6P0+00.00021P");
                    io.offlineTitleList.Add("CH0_AO_FOR_POWER");
                    io.offlineCmdList.Add("230+00.0003EF");
                    io.offlineTitleList.Add("CH0_SET_AO_POWER");
                    io.offlineCmdList.Add("244021F");
                    io.offlineTitleList.Add("CH1_SET_RANGE_SLEW");
                    io.offlineCmdList.Add("24910021F");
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
                    io.offlineCmdList.Add("7E7121R");
                    io.offlineTitleList.Add("CH1_COMPARE_AO_POWER_VALUE");
                    io.offlineCmdList.Add("23+00.0003EF");
                    io.offlineTitleList.Add("CH1_AO_POWER_ON_VALUE_EEP");
                    io.offlineCmdList.Add("7E6P1+00.00021P");
                    io.offlineTitleList.Add("CH1_AO_FOR_POWER");
                    io.offlineCmdList.Add("231+00.0003EF");
                    io.offlineTitleList.Add("CH1_SET_AO_POWER");
                    io.offlineCmdList.Add("244121F");
                    io.offlineTitleList.Add("CH2_SET_RANGE_SLEW");
                    io.offlineCmdList.Add("24920021F");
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
                    io.offlineCmdList.Add("7E7221R");
                    io.offlineTitleList.Add("CH2_COMPARE_AO_POWER_VALUE");
                    io.offlineCmdList.Add("23+00.0003EF");
                    io.offlineTitleList.Add("CH2_AO_POWER_ON_VALUE_EEP");
                    io.offlineCmdList.Add("7E6P2+00.00021P");
                    io.offlineTitleList.Add("CH2_AO_FOR_POWER");
                    io.offlineCmdList.Add("232+00.0003EF");
                    io.offlineTitleList.Add("CH2_SET_AO_POWER");
                    io.offlineCmdList.Add("244221F");
                    io.offlineTitleList.Add("CH3_SET_RANGE_SLEW");
                    io.offlineCmdList.Add("24930021F");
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
                    io.offlineCmdList.Add("7E7321R");
                    io.offlineTitleList.Add("CH3_COMPARE_AO_POWER_VALUE");
                    io.offlineCmdList.Add("23+00.0003EF");
                    io.offlineTitleList.Add("CH3_AO_POWER_ON_VALUE_EEP");
                    io.offlineCmdList.Add("7E6P3+00.00021P");
                    io.offlineTitleList.Add("CH3_AO_FOR_POWER");
                    io.offlineCmdList.Add("233+00.0003EF");
                    io.offlineTitleList.Add("CH3_SET_AO_POWER");
                    io.offlineCmdList.Add("244321F");

                    // The watchdog pair takes indices 45 and 46, and the delay entry, when
                    // present, is index 47.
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

                // 87026P builds 46 entries, or 47 with RESPONSE_DELAY_TIME. Its two output channel
                // blocks come first, then six input channels with ranges and alarms.
                case "87026P":
                    // 87026P builds both output and input entries. Its output blocks sit one place
                    // later than in the other output cases because DI_REVERSE takes index 1.
                    io.hasOfflineCmdList = true;
                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("2501000A0021F");
                    io.offlineTitleList.Add("DI_REVERSE");
                    // DI_REVERSE, at index 1, uses the same string as in 87002, and as DI_REVERSE
                    // and DIO_CONFIG in 87088.
                    io.offlineCmdList.Add("7ED0021F");
                    io.offlineTitleList.Add("CH0_SET_RANGE_SLEW");
                    // This range/slew string is one character longer than in the other output
                    // cases, so it cannot be produced by changing only the channel digit of
                    // another case's string.
                    io.offlineCmdList.Add("249033021F");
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
                    // The power-on reads use the 247 form, as in the U groups, not 7E7.
                    io.offlineCmdList.Add("247021R");
                    io.offlineTitleList.Add("CH0_COMPARE_AO_POWER_VALUE");
                    io.offlineCmdList.Add("23+00.0003EF");
                    io.offlineTitleList.Add("CH0_AO_POWER_ON_VALUE_EEP");
                    io.offlineCmdList.Add("7E6P0+00.00021P");
                    io.offlineTitleList.Add("CH0_AO_FOR_POWER");
                    io.offlineCmdList.Add("230+00.0003EF");
                    io.offlineTitleList.Add("CH0_SET_AO_POWER");
                    io.offlineCmdList.Add("244021F");
                    // CH0's output block takes indices 2 to 12 and CH1's takes 13 to 23.
                    io.offlineTitleList.Add("CH1_SET_RANGE_SLEW");
                    // CH1's range/slew string differs from CH0's only in the digit after 249.
                    io.offlineCmdList.Add("249133021F");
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

                    // The input-side enable value comes after the output blocks here, not straight
                    // after MODULE_CONFIG as in the input-only cases.
                    io.offlineTitleList.Add("CHANNEL_ENABLE_STATUS");
                    // CHANNEL_ENABLE_STATUS is index 24, and only this case uses this enable
                    // string.
                    io.offlineCmdList.Add("2453F21F");
                    io.offlineTitleList.Add("CH0_INPUT_RANGE");
                    // The six input ranges take indices 25 to 30 and use the 0821F form.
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
                    // There are low-alarm entries for all six input channels, then high-alarm
                    // entries for the same six, grouped by kind rather than by channel.
                    io.offlineTitleList.Add("CH0_LOW_ALARM");
                    // The low alarms take indices 31 to 36. Their strings differ from the high
                    // alarms only in the L or H after 40D.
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
                    io.offlineTitleList.Add("CH0_HIGH_ALARM");
                    // The high alarms take indices 37 to 42.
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

                    io.offlineTitleList.Add("DO_POWER_ON_SAFE_VALUE");
                    // DO_POWER_ON_SAFE_VALUE is index 43, and the watchdog pair takes 44 and 45.
                    // The delay entry, when present, is index 46.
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

                // 87005 builds 62 entries, or 63 with RESPONSE_DELAY_TIME: the header, eight
                // ranges, eight temperature offsets, eight low and eight high alarms, two format
                // entries, 24 user-defined values and the watchdog pair.
                case "87005":
                    io.hasOfflineCmdList = true;
                    io.offlineTitleList.Add("MODULE_CONFIG");
                    // MODULE_CONFIG is index 0 and CHANNEL_ENABLE_STATUS index 1.
                    io.offlineCmdList.Add("2501000A0021F");
                    io.offlineTitleList.Add("CHANNEL_ENABLE_STATUS");
                    io.offlineCmdList.Add("245FF21F");
                    io.offlineTitleList.Add("CH0_INPUT_RANGE");
                    // The ranges take indices 2 to 9 and use the 6021F form, as in 87015T.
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
                    // The temperature offsets take indices 10 to 17.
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
                    // As in 87026P, the alarms are grouped by kind: all eight low alarms come
                    // before any high alarm.
                    io.offlineTitleList.Add("CH0_LOW_ALARM");
                    // The low alarms take indices 18 to 25 and the high alarms 26 to 33, with
                    // channel n at 18 plus n and 26 plus n.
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
                    // DO_POWER_ON_SAFE_VALUE is index 34 and TEMPERATURE_FORMAT index 35. Only
                    // this case adds TEMPERATURE_FORMAT.
                    io.offlineCmdList.Add("7E5000021F");
                    io.offlineTitleList.Add("TEMPERATURE_FORMAT");
                    io.offlineCmdList.Add("7EDC21F");
                    // There are eight blocks, T70 to T77, each with three entries in A, B, C
                    // order, for 24 in total. Within a letter, the strings differ only in the two
                    // digits after the T, so adding a block means copying the three strings and
                    // changing only that number.
                    io.offlineTitleList.Add("T70_USER_DEFINE_VALUE_A");
                    // The user-defined values fill indices 36 to 59. Block T7k starts at 36 plus 3
                    // times k, so T70_USER_DEFINE_VALUE_A is 36 and T77_USER_DEFINE_VALUE_C is 59.
                    io.offlineCmdList.Add("40SAT70C3A86F00B21F");                    
                    io.offlineTitleList.Add("T70_USER_DEFINE_VALUE_B");
                    // The B string begins 40SB and the C string 40SC. Together with 40SA above,
                    // the letter after 40S matches the letter at the end of the title.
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
                    // T77's block takes indices 57 to 59, the last user-defined entries.
                    io.offlineCmdList.Add("40SAT77C3A86F00B21F");
                    io.offlineTitleList.Add("T77_USER_DEFINE_VALUE_B");
                    io.offlineCmdList.Add("40SBT77C397AB12C21F");
                    io.offlineTitleList.Add("T77_USER_DEFINE_VALUE_C");
                    io.offlineCmdList.Add("40SCT77C3428615B21F");

                    // The watchdog pair takes indices 60 and 61. The delay entry, when present, is
                    // index 62.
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

                // 87002 builds 22 entries, or 23 with RESPONSE_DELAY_TIME: the header, four
                // ranges, four alarm modes, four low and four high limits, DO_POWER_ON_SAFE_VALUE
                // and the watchdog pair.
                case "87002":
                    io.hasOfflineCmdList = true;
                    io.offlineTitleList.Add("MODULE_CONFIG");
                    // MODULE_CONFIG is index 0, CHANNEL_ENABLE_STATUS 1 and DI_REVERSE 2.
                    io.offlineCmdList.Add("2501000A0021F");
                    io.offlineTitleList.Add("CHANNEL_ENABLE_STATUS");
                    io.offlineCmdList.Add("2450F21F");
                    io.offlineTitleList.Add("DI_REVERSE");
                    io.offlineCmdList.Add("7ED0021F");
                    io.offlineTitleList.Add("CH0_INPUT_RANGE");
                    // The four ranges take indices 3 to 6 and use the 0821F form.
                    io.offlineCmdList.Add("247C0R0821F");
                    io.offlineTitleList.Add("CH1_INPUT_RANGE");
                    io.offlineCmdList.Add("247C1R0821F");
                    io.offlineTitleList.Add("CH2_INPUT_RANGE");
                    io.offlineCmdList.Add("247C2R0821F");
                    io.offlineTitleList.Add("CH3_INPUT_RANGE");
                    io.offlineCmdList.Add("247C3R0821F");

                    // The alarm mode entries carry the channel digit after C, as the range entries
                    // do.
                    io.offlineTitleList.Add("CH0_ALARM_MODE");
                    // The alarm modes take indices 7 to 10 in the 22-entry list.
                    io.offlineCmdList.Add("40DAC021F");
                    io.offlineTitleList.Add("CH1_ALARM_MODE");
                    io.offlineCmdList.Add("40DAC121F");
                    if (io.module.ID == "87002")
                    {
                        io.offlineTitleList.Add("CH2_ALARM_MODE");
                        io.offlineCmdList.Add("40DAC221F");
                        io.offlineTitleList.Add("CH3_ALARM_MODE");
                        io.offlineCmdList.Add("40DAC321F");
                    }
                    // The low limits are negative and the high limits positive. Each carries its
                    // channel after the C near the end of the string.
                    io.offlineTitleList.Add("CH0_LOW_ALARM_LIMIT");
                    // The low limits take indices 11 to 14. Unlike 87016's module-wide limits,
                    // each carries C and a channel digit before the 21F ending.
                    io.offlineCmdList.Add("40LO-10.000C021F");
                    io.offlineTitleList.Add("CH1_LOW_ALARM_LIMIT");
                    io.offlineCmdList.Add("40LO-10.000C121F");
                    io.offlineTitleList.Add("CH2_LOW_ALARM_LIMIT");
                    io.offlineCmdList.Add("40LO-10.000C221F");
                    io.offlineTitleList.Add("CH3_LOW_ALARM_LIMIT");
                    io.offlineCmdList.Add("40LO-10.000C321F");
                    io.offlineTitleList.Add("CH0_HIGH_ALARM_LIMIT");
                    // The high limits follow the low limits, at indices 15 to 18 in the 22-entry
                    // list.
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
                    // DO_POWER_ON_SAFE_VALUE is index 19 and the watchdog pair takes 20 and 21.
                    // The delay entry, when present, is index 22.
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

                // Both spellings, including the one with the I- prefix and W suffix, must match
                // exactly to reach this case.
                case "87H17":
                case "I-87H17W":
                    // Both labels reach the same body, so 87H17 and I-87H17W build the same
                    // one-entry list.
                    io.hasOfflineCmdList = true;
                    io.offlineTitleList.Add("MODULE_CONFIG");
                    // This case builds only MODULE_CONFIG and does not test hasDelayTime, so these
                    // modules never get a RESPONSE_DELAY_TIME entry.
                    io.offlineCmdList.Add("2503000A0021F");
                    break;
                // An unlisted ID leaves all four new lists empty and returns false. cmdDescList is
                // not touched.
                default:
                    // After this, the final loop is skipped and the method returns false.
                    // offlineCmdList, offlineTitleList, offlineRecList and offlineCmdStatus are
                    // all new empty lists.
                    io.hasOfflineCmdList = false;
                    // Because the loop after the switch is skipped, a caller that indexes
                    // cmdDescList by position must not rely on its length for an unknown module.
                    break;
            }

            // Only a recognised module gets its per-command slots, so an unmatched ID leaves
            // cmdDescList exactly as the previous call left it, while the other four lists stay
            // empty and new. Callers should check the return value before reading cmdDescList,
            // because it can then be stale and longer than offlineCmdList.
            if (io.hasOfflineCmdList)
            {
                // cmdDescList is cleared rather than replaced, unlike the four lists created at
                // the top, so it must already exist when a recognised module is loaded; a null
                // list here throws. Clearing it first keeps its length equal to the new command
                // count instead of growing across calls.
                io.cmdDescList.Clear();                
                // This loop runs once per entry in offlineCmdList, so the reply, status and
                // description lists end up the same length as the command list. Entry i in every
                // list then refers to command i. For example, an 87088 with hasDelayTime set
                // builds 80 commands, and each of the other four lists ends with 80 entries.
                foreach (string s in io.offlineCmdList)
                {                    
                    // The description slot starts as the literal "NONE", not an empty string, so
                    // code that tests for an unfilled description has to compare against that
                    // text.
                    io.cmdDescList.Add("NONE");
                    // offlineRecList was created empty at the top of this call, so after the loop
                    // it holds exactly one empty reply slot per command and nothing left over from
                    // an earlier call.
                    io.offlineRecList.Add("");
                    // Every command starts with status -1, which is its pending state.
                    // offlineCmdStatus was created empty at the top, so its count matches the
                    // command count after the loop.
                    io.offlineCmdStatus.Add(-1);                    
                }
            }

            // The return value is the same flag that the caller can also read from
            // io.hasOfflineCmdList afterwards.
            return io.hasOfflineCmdList;
        }
    }
}
