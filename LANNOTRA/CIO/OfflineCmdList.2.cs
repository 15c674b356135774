/*
 * Builds the offline configuration command table for one I/O module, chosen by the exact text of
 * io.module.ID. LoadOfflineCmd first resets the availability flag and four lists on io, then one
 * switch branch appends command strings to offlineCmdList, each paired with a label at the same
 * index in offlineTitleList. A few branches also read io.TT, io.module.aiCh, io.module.aoCh, the
 * firmware value, io.hasDelayTime or io.hasBatteryBackpu. When a branch matched, cmdDescList,
 * offlineRecList and offlineCmdStatus are then sized to one placeholder per command, so all five
 * lists line up by index. The return value is the flag stored on io.
 */
using System.Collections.Generic;

namespace LANNOTRA
{
    public static partial class OfflineCmdList
    {                                
        /// <summary>
        /// Fills io with the offline command table for its module and reports whether one exists.
        /// For an ID that no case names, it returns false and the four freshly created lists stay
        /// empty. Because io is passed by ref, every field write reaches the caller's variable
        /// whether CIO is a class or a struct. Preconditions: io.module must be non-null. When a
        /// table is built, io.cmdDescList must already exist, because it is cleared rather than
        /// created.
        /// </summary>
        public static bool LoadOfflineCmd(ref CIO io,bool needNotify)
        {            
            // Set false before the switch so an unmatched ID, which only reaches the default
            // branch, ends with false. Every named case sets it back to true before appending
            // anything, so the flag and the list contents agree once the switch is done.
            io.hasOfflineCmdList = false;
            // New list objects replace the old ones on each call, so loading a second module never
            // appends to the first module's table. Any reference to an earlier list held elsewhere
            // keeps the old contents, because only the fields on io are repointed.
            io.offlineCmdStatus = new List<int>();
            // offlineRecList starts empty and only grows in the sizing loop at the end. For an
            // unmatched ID it therefore stays empty.
            io.offlineRecList = new List<string>();
            // offlineCmdList and offlineTitleList are filled in lockstep below: each title Add is
            // followed directly by the matching command Add. Entry i of the titles therefore
            // labels entry i of the commands, and that shared index is the only link between them.
            // Adding or removing only one side of a pair would shift the pairing of every later
            // entry in that branch.
            io.offlineCmdList = new List<string>();
            io.offlineTitleList = new List<string>();
            // Matches io.module.ID by ordinal, case-sensitive string comparison, so an ID gets a
            // table only when it is written exactly as a case label. A null ID matches no label
            // and goes to default, but a null io.module throws before the switch. Several labels
            // stacked over one body share that body. Every non-default body appends MODULE_CONFIG
            // as entry 0. Where a body adds RESPONSE_DELAY_TIME, that entry is the last one it
            // appends.
            switch (io.module.ID)
            {
                // For 87082 the table size depends on io.TT. When io.TT is 81, four entries are
                // built: MODULE_CONFIG plus the three input and trigger entries. For any other
                // value, the 18 entries in the second io.TT test follow, giving 22. With
                // io.hasDelayTime set, each total grows by one, so io.TT of 81 with a delay time
                // yields five commands and io.TT of 0 with a delay time yields 23.
                case "87082":
                    io.hasOfflineCmdList = true;
                    // Only the MODULE_CONFIG command string depends on this test. The title is the
                    // same in both branches, so index 0 carries the MODULE_CONFIG title whatever
                    // io.TT holds.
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
                    // These three pairs are appended for every io.TT value and sit at indexes 1 to
                    // 3, after the branch-dependent MODULE_CONFIG entry.
                    io.offlineTitleList.Add("INPUT_MODE");
                    io.offlineCmdList.Add("24B021F");
                    io.offlineTitleList.Add("LOW_TRIGGER_LEVEL");
                    io.offlineCmdList.Add("241L0821F");
                    io.offlineTitleList.Add("HIGH_TRIGGER_LEVEL");
                    io.offlineCmdList.Add("241H2421F");
                    // Repeats the io.TT test with the opposite sense, so this block runs exactly
                    // when the else branch above ran. Its 18 pairs occupy indexes 4 to 21. Their
                    // titles cover filter, pulse width, counter, gate and alarm settings for the
                    // two channels CH0 and CH1.
                    if (io.TT != 81)
                    {
                        io.offlineTitleList.Add("FILTER_STATUS");
                        io.offlineCmdList.Add("244121F");
                        io.offlineTitleList.Add("LOW_LEVEL_MIN_WIDTH");
                        io.offlineCmdList.Add("240L0000221F");
                        io.offlineTitleList.Add("HIGH_LEVEL_MAX_WIDTH");
                        io.offlineCmdList.Add("240H0000221F");
                        // CH0 and CH1 entries alternate within each kind here, CH0 first: maximum,
                        // preset, count status and reset each appear once per channel before the
                        // next kind starts. Inserting a third channel would mean adding a pair
                        // inside each kind, not appending a new run at the end.
                        io.offlineTitleList.Add("CH0_MAX_COUNTER");
                        io.offlineCmdList.Add("2430FFFFFFFF21F");
                        io.offlineTitleList.Add("CH1_MAX_COUNTER");
                        io.offlineCmdList.Add("2431FFFFFFFF21F");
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
                    // Appended after the io.TT-dependent entries, so it lands at index 4 when
                    // io.TT is 81 and at index 22 otherwise.
                    if (io.hasDelayTime)
                    {
                        io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                        io.offlineCmdList.Add("7ERD0021W");
                    }
                    break;
                // 87084 builds a fixed table of 48 pairs, or 49 with io.hasDelayTime set, with no
                // test on io.TT, channel counts or firmware. Eight channels are spelled out one at
                // a time for input range, low-pass filter time, maximum counter, preset counter
                // and reset counter, which is 40 pairs. The remaining eight are module-wide.
                case "87084":
                    io.hasOfflineCmdList = true;
                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("2501500A0021F");
                    // Each per-channel run adds titles CH0 through CH7 in order. The eight
                    // INPUT_RANGE entries take indexes 1 to 8, MODULE_XOR and FILTER_STATUS take 9
                    // and 10, and the low-pass filter times take 11 to 18.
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
                    // These three MODULE_ entries are module-wide, one pair each, at indexes 19 to
                    // 21. They sit between the filter-time run and the maximum-counter run at 22
                    // to 29. The preset run follows at 30 to 37, ENABLE_COUNTSTATUS at 38, and the
                    // reset run at 39 to 46.
                    io.offlineTitleList.Add("MODULE_FREQMODE");
                    io.offlineCmdList.Add("40FH0021F");
                    io.offlineTitleList.Add("MODULE_FREQTIMEOUT");
                    io.offlineCmdList.Add("40FT0A21F");
                    io.offlineTitleList.Add("MODULE_STOPONOVERFLOW");
                    io.offlineCmdList.Add("40SCFF21F");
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
                    // In the 87028V, 87028U and 87024U branches, BATTERY_BACKUP_STATUS depends on
                    // io.hasBatteryBackpu. For 87084 it is added unconditionally, at index 47.
                    io.offlineTitleList.Add("BATTERY_BACKUP_STATUS");
                    io.offlineCmdList.Add("40BB0021F");
                    // With a delay time this entry becomes index 48, the last of 49.
                    if (io.hasDelayTime)
                    {
                        io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                        io.offlineCmdList.Add("7ERD0021W");
                    }
                    break;
                // 87088 produces 79 pairs, or 80 with a delay time. There are four module-level
                // entries, then eight-channel runs for the maximum, preset and reset counters, six
                // eight-channel PWM runs, and three closing entries. Nothing in this body depends
                // on io.TT, channel counts or firmware, so the size is fixed apart from the delay
                // entry.
                case "87088":
                    io.hasOfflineCmdList = true;
                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("2501500A0021F");
                    io.offlineTitleList.Add("CHANNEL_ENABLE_STATUS");
                    io.offlineCmdList.Add("245FF21F");
                    io.offlineTitleList.Add("DI_REVERSE");
                    io.offlineCmdList.Add("7ED0021F");
                    io.offlineTitleList.Add("DIO_CONFIG");
                    io.offlineCmdList.Add("7ED0021F");
                    // Counter runs, CH0 to CH7 in each: maximum at indexes 4 to 11, preset at 12
                    // to 19 and reset at 20 to 27. The four module-level entries before them take
                    // 0 to 3.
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
                    // Six PWM runs of eight channels follow: frequency, duty, pulse count, pulse
                    // mode, trigger state and sync state. They fill indexes 28 to 75. Each run
                    // lists CH0 to CH7 before the next kind begins.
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
                    // The closing entries are watchdog timer, watchdog flag clear and SAVE_PWM at
                    // indexes 76 to 78. They are appended after every PWM setting.
                    io.offlineTitleList.Add("SET_WDT_STATUS_TIMER");
                    io.offlineCmdList.Add("7E30FF21F");
                    io.offlineTitleList.Add("CLEAR_WDT_FLAG");
                    io.offlineCmdList.Add("7E121F");
                    io.offlineTitleList.Add("SAVE_PWM");
                    io.offlineCmdList.Add("24W21F");
                    // When flagged, the delay entry takes index 79.
                    if (io.hasDelayTime)
                    {
                        io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                        io.offlineCmdList.Add("7ERD0021W");
                    }
                    break;
                // 87004 gets only MODULE_CONFIG, plus the delay-time entry when flagged, so the
                // table holds one or two commands.
                case "87004":
                    io.hasOfflineCmdList = true;
                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("2501000A0021F");
                    if (io.hasDelayTime)
                    {
                        io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                        io.offlineCmdList.Add("7ERD0021W");
                    }
                    break;
                // 87H17 has the same one-or-two-entry shape as 87004. Its MODULE_CONFIG command
                // string is the one also used for 87017 and 87017R, and for the 87017RM outside
                // its firmware window.
                case "87H17":
                    io.hasOfflineCmdList = true;
                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("2501080A0021F");
                    if (io.hasDelayTime)
                    {
                        io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                        io.offlineCmdList.Add("7ERD0021W");
                    }
                    break;
                // 87013 builds MODULE_CONFIG and CHANNEL_ENABLE_STATUS: two entries, or three with
                // a delay time. Its CHANNEL_ENABLE_STATUS command string is the same as in 87002,
                // not the one shared by the 87017 variants.
                case "87013":
                    io.hasOfflineCmdList = true;
                    io.hasOfflineCmdList = true;
                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("2501200A0021F");
                    io.offlineTitleList.Add("CHANNEL_ENABLE_STATUS");
                    io.offlineCmdList.Add("2450F21F");
                    if (io.hasDelayTime)
                    {
                        io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                        io.offlineCmdList.Add("7ERD0021W");
                    }
                    break;
                // The plain 87017 and the RC, ML, A5, E5 and R variants below all build the same
                // two titles, MODULE_CONFIG and CHANNEL_ENABLE_STATUS, with the same
                // CHANNEL_ENABLE_STATUS string. Among them, only the MODULE_CONFIG string varies.
                case "87017":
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
                // 87017RC differs from 87017 only in its MODULE_CONFIG command string. The enable
                // entry and the optional delay entry are the same.
                case "87017RC":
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
                // 87017ML's body matches the 87017A5/87017E5 body below entry for entry, including
                // the MODULE_CONFIG string.
                case "87017ML":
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
                // Two stacked labels share one body, so 87017A5 and 87017E5 get identical tables
                // of two or three entries.
                case "87017A5":
                case "87017E5":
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
                // 87017R yields exactly the titles and command strings of 87017.
                case "87017R":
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
                // 87017RM and 87017RMS share a body whose size depends on the module's firmware
                // value. Inside the window tested below it holds 10 entries, otherwise 2. Either
                // count gains one when io.hasDelayTime is set.
                case "87017RM":
                case "87017RMS":
                    io.hasOfflineCmdList = true;
                    // ToFirmware(io.module.Firmware) is evaluated twice, and its result is
                    // compared against a half-open window. A value of 45833 takes the first
                    // branch, and so does 62207. A value of 45832 or 62208 falls to the else
                    // branch.
                    if (ToFirmware(io.module.Firmware) >= 45833 && ToFirmware(io.module.Firmware) < 62208)
                    {
                        // Inside the window, MODULE_CONFIG uses a different command string from
                        // the else branch. Eight INPUT_RANGE entries, CH0 to CH7, follow the
                        // enable entry at indexes 2 to 9.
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
                        // Outside the window the table is exactly the plain 87017 one: the same
                        // two titles and command strings.
                        io.offlineTitleList.Add("MODULE_CONFIG");
                        io.offlineCmdList.Add("2501080A0021F");
                        io.offlineTitleList.Add("CHANNEL_ENABLE_STATUS");
                        io.offlineCmdList.Add("245FF21F");
                    }
                    // Runs after either firmware branch, so the delay entry is index 10 or index
                    // 2.
                    if (io.hasDelayTime)
                    {
                        io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                        io.offlineCmdList.Add("7ERD0021W");
                    }
                    break;
                // 87017D sizes its table from io.module.aiCh, which is tested twice. A value of
                // exactly 16 gives 18 entries with 16 INPUT_RANGE pairs. Any other value, such as
                // 8 or 0, gives 10 entries with 8 INPUT_RANGE pairs. A delay time adds one.
                case "87017D":
                    io.hasOfflineCmdList = true;
                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("2501000A0021F");
                    // Only the CHANNEL_ENABLE_STATUS command string changes with aiCh here. The
                    // title stays the same and stays at index 1.
                    if (io.module.aiCh == 16)
                    {
                        io.offlineTitleList.Add("CHANNEL_ENABLE_STATUS");
                        io.offlineCmdList.Add("245FFFF21F");
                    }
                    else
                    {
                        io.offlineTitleList.Add("CHANNEL_ENABLE_STATUS");
                        io.offlineCmdList.Add("245FF21F");
                    }                
                    // CH0 to CH7 are appended whatever aiCh holds, at indexes 2 to 9.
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
                    // This second aiCh test has the same condition as the first. The wider enable
                    // string and CH8 to CH15, at indexes 10 to 17, therefore always come together.
                    if (io.module.aiCh == 16)
                    {
                        io.offlineTitleList.Add("CH8_INPUT_RANGE");
                        io.offlineCmdList.Add("247C8R0821F");
                        io.offlineTitleList.Add("CH9_INPUT_RANGE");
                        io.offlineCmdList.Add("247C9R0821F");
                        io.offlineTitleList.Add("CH10_INPUT_RANGE");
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
                    if (io.hasDelayTime)
                    {
                        io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                        io.offlineCmdList.Add("7ERD0021W");
                    }
                    break;
                // 87017Z and 97017Z share a body that branches on io.module.aiCh. A value of
                // exactly 10 gives 12 entries. Any other value gives 22, with twenty INPUT_RANGE
                // pairs from CH0 to CH19. A delay time adds one to either count.
                case "87017Z":
                case "97017Z":
                    io.hasOfflineCmdList = true;
                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("2501000A0021F");
                    // In this ten-channel branch the enable string differs from 87017D's. The
                    // INPUT_RANGE commands for CH0 to CH9, at indexes 2 to 11, use the same
                    // strings as 87017D's CH0 to CH9 entries.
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
                        // Reached for any aiCh other than 10, not only 20, and it always builds
                        // twenty channels at indexes 2 to 21. Each INPUT_RANGE command here is one
                        // character longer than its counterpart in the ten-channel branch, so the
                        // two branches use different strings even for CH0 to CH9.
                        io.offlineTitleList.Add("CHANNEL_ENABLE_STATUS");
                        io.offlineCmdList.Add("2450FFFFF21F");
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
                    // Sits after both aiCh branches, so the delay entry is index 12 or index 22.
                    if (io.hasDelayTime)
                    {
                        io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                        io.offlineCmdList.Add("7ERD0021W");
                    }
                    break;
                // 87015, 97015 and 87015P share this body. 97015 gets eight INPUT_RANGE and eight
                // TEMPERATURE_OFFSET pairs, 18 entries in all. 87015 and 87015P stop at CH6 in
                // both runs, giving 16 entries. A delay time adds one.
                case "87015":
                case "97015":
                case "87015P":
                    io.hasOfflineCmdList = true;
                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("2501000A0021F");
                    io.offlineTitleList.Add("CHANNEL_ENABLE_STATUS");
                    io.offlineCmdList.Add("2457F21F");
                    // CH0 to CH6 are appended for every ID in the group, at indexes 2 to 8. CH7
                    // depends on the ID test below.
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
                    io.offlineTitleList.Add("CH6_INPUT_RANGE");
                    io.offlineCmdList.Add("247C6R2021F");
                    // Only the exact ID 97015 gets CH7. 87015P reaches this body but does not
                    // match this test.
                    if (io.module.ID == "97015")
                    {
                        io.offlineTitleList.Add("CH7_INPUT_RANGE");
                        io.offlineCmdList.Add("247C7R2021F");
                    }                    
                    // Temperature offsets start right after the last range entry.
                    // CH0_TEMPERATURE_OFFSET is therefore index 9 for 87015 and 87015P, and index
                    // 10 for 97015.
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
                    // This is the same ID test as in the range run, so 97015 gets CH7 in both runs
                    // and the other two IDs get it in neither.
                    if (io.module.ID == "97015")
                    {
                        io.offlineTitleList.Add("CH7_TEMPERATURE_OFFSET");
                        io.offlineCmdList.Add("40A2C7T0021F");
                    }
                    if (io.hasDelayTime)
                    {
                        io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                        io.offlineCmdList.Add("7ERD0021W");
                    }
                    break;
                // 87015T builds MODULE_CONFIG, CHANNEL_ENABLE_STATUS and eight INPUT_RANGE pairs:
                // 10 entries, or 11 with a delay time. Its range command strings are the same as
                // those 87005 uses.
                case "87015T":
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
                    if (io.hasDelayTime)
                    {
                        io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                        io.offlineCmdList.Add("7ERD0021W");
                    }
                    break;
                // 87016 builds 23 fixed entries, or 24 with a delay time. They are: enable and two
                // input ranges, module settings, two analog-output entries, linear-mapping status
                // and parameters for CH0 and CH1, alarm limits and status, a DO power-on value,
                // and the watchdog pair.
                case "87016":
                    io.hasOfflineCmdList = true;
                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("2501000A0021F");
                    io.offlineTitleList.Add("CHANNEL_ENABLE_STATUS");
                    io.offlineCmdList.Add("2450321F");
                    io.offlineTitleList.Add("CH0_INPUT_RANGE");
                    io.offlineCmdList.Add("247C0R0521F");
                    io.offlineTitleList.Add("CH1_INPUT_RANGE");
                    io.offlineCmdList.Add("247C1R0521F");
                    io.offlineTitleList.Add("MODULE_SAMPLERATE");
                    io.offlineCmdList.Add("7ED0021F");
                    io.offlineTitleList.Add("HALF_BRIGDE");
                    io.offlineCmdList.Add("7EHB0021F");
                    io.offlineTitleList.Add("EXCITATION_AO");
                    io.offlineCmdList.Add("24S+00.00021F");
                    io.offlineTitleList.Add("AO_POWER_ON_VALUE");
                    io.offlineCmdList.Add("24S21F");
                    io.offlineTitleList.Add("LINEAR_MAPPING_STATUS");
                    io.offlineCmdList.Add("40A021F");
                    // Linear mapping comes as four pairs per channel: source low and high, then
                    // target low and high. CH0 takes indexes 9 to 12 and CH1 takes 13 to 16, right
                    // after LINEAR_MAPPING_STATUS at 8.
                    io.offlineTitleList.Add("CH0_LO_SOURCE_LINEAR_MAP");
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
                    // Low and high alarm limits and the alarm status take 17 to 19, the DO
                    // power-on value takes 20, and the watchdog pair takes 21 and 22.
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
                    if (io.hasDelayTime)
                    {
                        io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                        io.offlineCmdList.Add("7ERD0021W");
                    }
                    break;
                // Eleven IDs share this body, which builds only MODULE_CONFIG. Its command string
                // is the same as in the 87041, 87037, 87064, 87054, 87063, 87211 and 87089 cases.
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
                    io.hasOfflineCmdList = true;
                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("2501400A0021F");
                    if (io.hasDelayTime)
                    {
                        io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                        io.offlineCmdList.Add("7ERD0021W");
                    }
                    break;
                // 87041 builds 13 entries, or 14 with a delay time. They are MODULE_CONFIG, a
                // five-entry safe-value run, a five-entry power-on run that mirrors it, and the
                // two watchdog entries.
                case "87041":
                    io.hasOfflineCmdList = true;               
                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("2501400A0021F");
                    // The safe-value run goes read, compare, EEP set, value, set, and the command
                    // strings end differently per step: 21R, 3EF, 21P, 3EF, 21F. The titles
                    // COMPARE_DO_SAFE_VALUE and DO_SAFE_VALUE share one command string. The run
                    // takes indexes 1 to 5.
                    io.offlineTitleList.Add("READ_DO_SAFE_VALUE");
                    io.offlineCmdList.Add("7E4S21R");
                    io.offlineTitleList.Add("COMPARE_DO_SAFE_VALUE");
                    io.offlineCmdList.Add("40000000003EF");
                    io.offlineTitleList.Add("SET_DO_SAFE_VALUE_EEP");
                    io.offlineCmdList.Add("7E6S0000000021P");
                    io.offlineTitleList.Add("DO_SAFE_VALUE");
                    io.offlineCmdList.Add("40000000003EF");
                    io.offlineTitleList.Add("SET_DO_SAFE_VALUE");
                    io.offlineCmdList.Add("7E5S21F");

                    // The power-on run repeats the safe-value pattern at indexes 6 to 10. Its
                    // compare and value entries share one string with each other and with the two
                    // matching safe-value entries.
                    io.offlineTitleList.Add("GET_DO_POWER_ON_VALUE");
                    io.offlineCmdList.Add("7E4P21R");
                    io.offlineTitleList.Add("COMPARE_DO_POWER");
                    io.offlineCmdList.Add("40000000003EF");
                    io.offlineTitleList.Add("SET_DO_POWER_ON_VALUE_EEP");
                    io.offlineCmdList.Add("7E6P0000000021P");
                    io.offlineTitleList.Add("DO_POWER_ON_VALUE");
                    io.offlineCmdList.Add("40000000003EF");
                    io.offlineTitleList.Add("SET_DO_POWER_ON_VALUE");
                    io.offlineCmdList.Add("7E5P21F");

                    // The watchdog entries close the fixed table at indexes 11 and 12, ahead of
                    // the optional delay entry.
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
                // 87037, 87057P, 87057, 87061 and 87042 share 87041's 13-entry layout and titles.
                // Only the compare, value and EEP command strings differ, being shorter; the read
                // and set strings are the same as 87041's.
                case "87037":
                case "87057P":
                case "87057":
                case "87061":
                case "87042":                
                    io.hasOfflineCmdList = true;
                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("2501400A0021F");
                    io.offlineTitleList.Add("READ_DO_SAFE_VALUE");
                    io.offlineCmdList.Add("7E4S21R");                
                    io.offlineTitleList.Add("COMPARE_DO_SAFE_VALUE");
                    // Within this group, the compare and value entries of both runs share one
                    // string. The EEP commands differ only in the S or P that separates safe from
                    // power-on.
                    io.offlineCmdList.Add("4000003EF");
                    io.offlineTitleList.Add("SET_DO_SAFE_VALUE_EEP");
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
                // 87064, 87065, 87066, 87068 and 87069 use the same 13-entry layout again. Their
                // compare, value and EEP strings are shorter than those of the 87037 group.
                case "87064":
                case "87065":
                case "87066":
                case "87068":
                case "87069":
                    io.hasOfflineCmdList = true;
                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("2501400A0021F");
                    io.offlineTitleList.Add("READ_DO_SAFE_VALUE");
                    io.offlineCmdList.Add("7E4S21R");
                    io.offlineTitleList.Add("COMPARE_DO_SAFE_VALUE");
                    io.offlineCmdList.Add("40003EF");
                    io.offlineTitleList.Add("SET_DO_SAFE_VALUE_EEP");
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
                // 87054 and 87055 keep the same 13 titles. Their compare entries use the
                // 87037-group string, while their value entries and EEP commands use the
                // 87064-group strings.
                case "87054":
                case "87055":
                    io.hasOfflineCmdList = true;
                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("2501400A0021F");
                    io.offlineTitleList.Add("READ_DO_SAFE_VALUE");
                    io.offlineCmdList.Add("7E4S21R");
                    io.offlineTitleList.Add("COMPARE_DO_SAFE_VALUE");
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
                // 87063 keeps the 13-entry layout. Its compare entries and EEP commands match
                // 87054's, and its two value entries use a shorter string than its compare
                // entries.
                case "87063":
                    io.hasOfflineCmdList = true;
                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("2501400A0021F");
                    io.offlineTitleList.Add("READ_DO_SAFE_VALUE");
                    io.offlineCmdList.Add("7E4S21R");
                    io.offlineTitleList.Add("COMPARE_DO_SAFE_VALUE");
                    io.offlineCmdList.Add("4000003EF");
                    io.offlineTitleList.Add("SET_DO_SAFE_VALUE_EEP");
                    io.offlineCmdList.Add("7E6S0021P");
                    io.offlineTitleList.Add("DO_SAFE_VALUE");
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
                // 87211 builds 14 entries, or 15 with a delay. MODULE_CONFIG and the safe and
                // power-on runs take indexes 0 to 10, GPS_MODE takes 11, and the watchdog pair
                // takes 12 and 13.
                case "87211":
                    io.hasOfflineCmdList = true;
                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("2501400A0021F");
                    io.offlineTitleList.Add("READ_DO_SAFE_VALUE");
                    io.offlineCmdList.Add("7E4S21R");
                    io.offlineTitleList.Add("COMPARE_DO_SAFE_VALUE");
                    // The compare, value and EEP strings here are shorter than in the 87064 group,
                    // and compare and value share one string in both runs.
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

                    // GPS_MODE is the one entry that sets 87211 apart from the other
                    // digital-output layouts. It sits between the power-on run and the watchdog
                    // pair.
                    io.offlineTitleList.Add("GPS_MODE");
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
                // 87089 builds three entries, or four with a delay time: MODULE_CONFIG and two VW_
                // settings at indexes 1 and 2.
                case "87089":
                    io.hasOfflineCmdList = true;
                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("2501400A0021F");                    
                    io.offlineTitleList.Add("VW_FREQUENCY_INDEX");
                    io.offlineCmdList.Add("24VS021F");
                    io.offlineTitleList.Add("VW_TRIGGER_TIME");
                    io.offlineCmdList.Add("24G0021F");                    
                    if (io.hasDelayTime)
                    {
                        io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                        io.offlineCmdList.Add("7ERD0021W");
                    }
                    break;
                // 87022 and 87026 share a 21-entry table, or 22 with a delay. It holds
                // MODULE_CONFIG, nine entries per output channel for CH0 and CH1, then the
                // watchdog pair. Unlike the 87024-style bodies, it has no _EEP entries.
                case "87022":
                case "87026":                
                    io.hasOfflineCmdList = true;
                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("25013F0A0021F");
                    // The per-channel order is range/slew, then safe-value read, compare, value
                    // and set, then power-on read, compare, value and set. CH0 takes indexes 1 to
                    // 9.
                    io.offlineTitleList.Add("CH0_SET_RANGE_SLEW");
                    io.offlineCmdList.Add("24900021F");
                    io.offlineTitleList.Add("CH0_READ_AO_SAFE_VALUE");
                    io.offlineCmdList.Add("7E4021R");
                    io.offlineTitleList.Add("CH0_COMPARE_AO_SAFE_VALUE");
                    io.offlineCmdList.Add("2300.0003EF");
                    io.offlineTitleList.Add("CH0_AO_FOR_SAFE");
                    io.offlineCmdList.Add("23000.0003EF");
                    io.offlineTitleList.Add("CH0_SET_AO_SAFE");
                    io.offlineCmdList.Add("7E5021F");
                    io.offlineTitleList.Add("CH0_READ_AO_POWER_VALUE");
                    io.offlineCmdList.Add("247021R");
                    io.offlineTitleList.Add("CH0_COMPARE_AO_POWER_VALUE");
                    io.offlineCmdList.Add("2300.0003EF");
                    io.offlineTitleList.Add("CH0_AO_FOR_POWER");
                    io.offlineCmdList.Add("23000.0003EF");
                    io.offlineTitleList.Add("CH0_SET_AO_POWER");
                    io.offlineCmdList.Add("244021F");

                    // CH1 repeats the nine-entry pattern at indexes 10 to 18. Its compare strings
                    // are the same as CH0's, while its read, value and set strings differ from
                    // CH0's.
                    io.offlineTitleList.Add("CH1_SET_RANGE_SLEW");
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

                    // The watchdog pair takes indexes 19 and 20, and the delay entry, when
                    // flagged, takes 21.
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
                // 87024 and 87024D build 43 entries, or 44 with a delay. They hold MODULE_CONFIG,
                // ten entries per channel for CH0 to CH3, and the watchdog pair. No SET_RANGE_SLEW
                // entries are added in this body, and io.module.aoCh is not read.
                case "87024":            
                case "87024D":
                    io.hasOfflineCmdList = true;
                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("2501330A0021F");
                    // The per-channel order here adds an _EEP entry between compare and value in
                    // both halves. The safe value gets read, compare, EEP, value and set, then the
                    // power-on value gets the same five. CH0 spans indexes 1 to 10.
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

                    // This family's power-on read command is the same string as in 87022 and
                    // 87026. It differs from the read string that 87028C, 87028V, 87028V2 and
                    // 87024C use.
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
                    // CH1 takes indexes 11 to 20 with the same five-plus-five pattern. Only the
                    // channel-specific strings change; the compare strings are shared across all
                    // four channels.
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

                    // CH2 occupies indexes 21 to 30.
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

                    // CH3 occupies indexes 31 to 40. The watchdog pair then lands at 41 and 42,
                    // and the optional delay entry at 43.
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
                    if (io.hasDelayTime)
                    {
                        io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                        io.offlineCmdList.Add("7ERD0021W");
                    }
                    break;
                // 87028C and 87028CD use eleven entries per channel: SET_RANGE_SLEW plus the
                // ten-entry safe and power-on pattern. CH0 to CH3 are always built, and CH4 to CH7
                // only when io.module.aoCh exceeds 4. With MODULE_CONFIG and the watchdog pair,
                // that makes 47 or 91 entries, plus one for a delay time.
                case "87028C":
                case "87028CD":
                    io.hasOfflineCmdList = true;
                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("25013F0A0021F");
                    // CH0 spans indexes 1 to 11, beginning with its range/slew entry.
                    io.offlineTitleList.Add("CH0_SET_RANGE_SLEW");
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

                    // Power-on reads in this body use the 7E7-prefixed read string, the same as
                    // 87028V, 87028V2 and 87024C, not the 247-prefixed one of 87024.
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
                    // CH1 takes indexes 12 to 22.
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

                    // CH2 takes indexes 23 to 33.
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


                    // CH3 takes indexes 34 to 44. These first four channels are appended whatever
                    // aoCh holds.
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

                    // The test is strictly greater than 4. With aoCh of 4, CH4 to CH7 are skipped
                    // and the watchdog pair follows at 45 and 46. With aoCh of 5, 6 or 8, all four
                    // extra channels are added, 44 entries in all, which moves the watchdog pair
                    // to 89 and 90. No value adds only some of the extra channels.
                    if (io.module.aoCh > 4)
                    {
                        // CH4 takes indexes 45 to 55 when this block runs.
                        io.offlineTitleList.Add("CH4_SET_RANGE_SLEW");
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

                        // CH5 takes indexes 56 to 66.
                        io.offlineTitleList.Add("CH5_SET_RANGE_SLEW");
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

                        // CH6 takes indexes 67 to 77.
                        io.offlineTitleList.Add("CH6_SET_RANGE_SLEW");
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

                        // CH7 takes indexes 78 to 88, the last channel entry before the watchdog
                        // pair.
                        io.offlineTitleList.Add("CH7_SET_RANGE_SLEW");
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

                    // Placed after the optional block, so the position of the watchdog pair, and
                    // of the delay entry after it, depends on aoCh as traced above.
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
                // 87028V builds eight channels of eleven entries with no aoCh test, then the
                // watchdog pair: 91 entries. io.hasBatteryBackpu and io.hasDelayTime can each add
                // one, so the table holds 91 to 93 commands.
                case "87028V":                
                    io.hasOfflineCmdList = true;
                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("25013F0A0021F");
                    io.offlineTitleList.Add("CH0_SET_RANGE_SLEW");
                    // The range/slew strings in this body differ from the 87028C ones by one
                    // character on each channel. The safe and power-on entries match 87028C's
                    // exactly, including the 7E7-prefixed power-on reads.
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
                    io.offlineCmdList.Add("7E7021R");
                    io.offlineTitleList.Add("CH0_COMPARE_AO_POWER_VALUE");
                    io.offlineCmdList.Add("23+00.0003EF");
                    io.offlineTitleList.Add("CH0_AO_POWER_ON_VALUE_EEP");
                    io.offlineCmdList.Add("7E6P0+00.00021P");
                    io.offlineTitleList.Add("CH0_AO_FOR_POWER");
                    io.offlineCmdList.Add("230+00.0003EF");
                    io.offlineTitleList.Add("CH0_SET_AO_POWER");
                    io.offlineCmdList.Add("244021F");
                    // CH1 takes indexes 12 to 22, following the same eleven-entry order as CH0.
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

                    // CH2 takes indexes 23 to 33.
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


                    // CH3 takes indexes 34 to 44.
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

                    // From CH4 onward the channels are unconditional here, unlike in 87028C. CH4
                    // takes indexes 45 to 55.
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

                    // CH5 takes indexes 56 to 66.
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

                    // CH6 takes indexes 67 to 77.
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

                    // CH7 takes indexes 78 to 88.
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

                    // The watchdog pair takes indexes 89 and 90.
                    io.offlineTitleList.Add("SET_WDT_STATUS_TIMER");
                    io.offlineCmdList.Add("7E30FF21F");
                    io.offlineTitleList.Add("CLEAR_WDT_FLAG");
                    io.offlineCmdList.Add("7E121F");
                    // The optional battery entry comes before the delay entry. With both flags
                    // set, BATTERY_BACKUP_STATUS is index 91 and RESPONSE_DELAY_TIME is index 92.
                    if (io.hasBatteryBackpu)
                    {
                        io.offlineTitleList.Add("BATTERY_BACKUP_STATUS");
                        io.offlineCmdList.Add("40BB0021F");
                    }
                    // With only the delay flag set, the delay entry takes index 91 instead.
                    if (io.hasDelayTime)
                    {
                        io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                        io.offlineCmdList.Add("7ERD0021W");
                    }
                    break;
                // 87028V2 has the same layout and size as 87028V, except that it has no
                // battery-backup entry. It builds 91 entries, or 92 with a delay time.
                case "87028V2":
                    io.hasOfflineCmdList = true;
                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("25013F0A0021F");
                    io.offlineTitleList.Add("CH0_SET_RANGE_SLEW");
                    // Its range/slew strings again differ from 87028V's in one character per
                    // channel. Every other command string is shared with 87028V.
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

                    // The watchdog pair takes indexes 89 and 90, and the delay entry takes 91 when
                    // set.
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
                // 87028U, 97028 and 97028U share a body with the same 91-entry eight-channel
                // layout as 87028V. Their MODULE_CONFIG string is the one 87004 uses, and their
                // power-on reads use the 247-prefixed read string.
                case "87028U":
                case "97028":
                case "97028U":
                    io.hasOfflineCmdList = true;
                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("2501000A0021F");
                    io.offlineTitleList.Add("CH0_SET_RANGE_SLEW");
                    // These range/slew strings are also used by the 87024U group for CH0 to CH3.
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

                    io.offlineTitleList.Add("CH4_SET_RANGE_SLEW");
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

                    io.offlineTitleList.Add("SET_WDT_STATUS_TIMER");
                    io.offlineCmdList.Add("7E30FF21F");
                    io.offlineTitleList.Add("CLEAR_WDT_FLAG");
                    io.offlineCmdList.Add("7E121F");
                    // When flagged, the battery entry takes index 91, ahead of any delay entry.
                    // With both flags set the table holds 93 commands.
                    if (io.hasBatteryBackpu)
                    {
                        io.offlineTitleList.Add("BATTERY_BACKUP_STATUS");
                        io.offlineCmdList.Add("40BB0021W");
                    }
                    if (io.hasDelayTime)
                    {
                        io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                        io.offlineCmdList.Add("7ERD0021W");
                    }
                    break;
                // 87024U, 97024 and 97024U build four channels, CH0 to CH3, of eleven entries
                // each, with the same strings as the first four channels of the 87028U group. The
                // watchdog pair and the two optional entries follow, for 47 to 49 commands.
                case "87024U":
                case "97024":
                case "97024U":
                    io.hasOfflineCmdList = true;
                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("2501000A0021F");
                    io.offlineTitleList.Add("CH0_SET_RANGE_SLEW");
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
                    io.offlineCmdList.Add("247021R");
                    io.offlineTitleList.Add("CH0_COMPARE_AO_POWER_VALUE");
                    io.offlineCmdList.Add("23+00.0003EF");
                    io.offlineTitleList.Add("CH0_AO_POWER_ON_VALUE_EEP");
                    io.offlineCmdList.Add("7E6P0+00.00021P");
                    io.offlineTitleList.Add("CH0_AO_FOR_POWER");
                    io.offlineCmdList.Add("230+00.0003EF");
                    io.offlineTitleList.Add("CH0_SET_AO_POWER");
                    io.offlineCmdList.Add("244021F");               
                    // CH1 takes indexes 12 to 22; unlike some other cases, no blank separator
                    // lines split the channels here, and the order is unchanged.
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
                    // When flagged, the battery entry takes index 47, and the delay entry follows
                    // at 47 or 48.
                    if (io.hasBatteryBackpu)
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
                // 87024C builds 47 entries, or 48 with a delay. They are laid out like the first
                // four channels of 87028C, with the same command strings, and there is no battery
                // entry.
                case "87024C":
                    io.hasOfflineCmdList = true;
                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("25013F0A0021F");
                    io.offlineTitleList.Add("CH0_SET_RANGE_SLEW");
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
                // 87026P mixes output and input settings in 47 entries, or 48 with a delay. It
                // holds MODULE_CONFIG and DI_REVERSE, two output channels of eleven entries, and
                // then the input side. The input side is an enable entry, six ranges, six low and
                // six high alarm entries, a DO power-on value, the watchdog pair and
                // SET_DI_COUNTER_EDGE.
                case "87026P":
                    io.hasOfflineCmdList = true;
                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("2501000A0021F");
                    io.offlineTitleList.Add("DI_REVERSE");
                    io.offlineCmdList.Add("7ED0021F");
                    // These range/slew command strings are one character longer than in the other
                    // output cases. CH0 fills indexes 2 to 12 because DI_REVERSE already took
                    // index 1.
                    io.offlineTitleList.Add("CH0_SET_RANGE_SLEW");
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
                    io.offlineCmdList.Add("247021R");
                    io.offlineTitleList.Add("CH0_COMPARE_AO_POWER_VALUE");
                    io.offlineCmdList.Add("23+00.0003EF");
                    io.offlineTitleList.Add("CH0_AO_POWER_ON_VALUE_EEP");
                    io.offlineCmdList.Add("7E6P0+00.00021P");
                    io.offlineTitleList.Add("CH0_AO_FOR_POWER");
                    io.offlineCmdList.Add("230+00.0003EF");
                    io.offlineTitleList.Add("CH0_SET_AO_POWER");
                    io.offlineCmdList.Add("244021F");

                    // CH1 takes indexes 13 to 23.
                    io.offlineTitleList.Add("CH1_SET_RANGE_SLEW");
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

                    // The input-side entries begin at index 24 with CHANNEL_ENABLE_STATUS. Ranges
                    // CH0 to CH5 take indexes 25 to 30, using the same strings as 87017D for those
                    // channels.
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
                    // Low alarms take indexes 31 to 36, and the high alarms after them take 37 to
                    // 42. Each run covers the same six channels as the ranges.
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
                    // DO_POWER_ON_SAFE_VALUE takes index 43 and the watchdog pair takes 44 and 45.
                    // SET_DI_COUNTER_EDGE follows at 46, so here it, not the watchdog pair, is the
                    // last fixed entry.
                    io.offlineTitleList.Add("DO_POWER_ON_SAFE_VALUE");
                    io.offlineCmdList.Add("7E5000021F");
                    io.offlineTitleList.Add("SET_WDT_STATUS_TIMER");
                    io.offlineCmdList.Add("7E30FF21F");
                    io.offlineTitleList.Add("CLEAR_WDT_FLAG");
                    io.offlineCmdList.Add("7E121F");
                    io.offlineTitleList.Add("SET_DI_COUNTER_EDGE");
                    io.offlineCmdList.Add("24E0321F");
                    if (io.hasDelayTime)
                    {
                        io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                        io.offlineCmdList.Add("7ERD0021W");
                    }
                    break;
                // 87005 builds 62 entries, or 63 with a delay. It holds MODULE_CONFIG, enable,
                // eight each of ranges, temperature offsets, low alarms and high alarms, two
                // module-wide entries, 24 user-defined values and the watchdog pair.
                case "87005":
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
                    // Temperature offsets take indexes 10 to 17, low alarms 18 to 25, and high
                    // alarms 26 to 33. Ranges occupy 2 to 9 before them.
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
                    // DO_POWER_ON_SAFE_VALUE and TEMPERATURE_FORMAT sit at indexes 34 and 35.
                    io.offlineTitleList.Add("DO_POWER_ON_SAFE_VALUE");
                    io.offlineCmdList.Add("7E5000021F");
                    io.offlineTitleList.Add("TEMPERATURE_FORMAT");
                    io.offlineCmdList.Add("7EDC21F");
                    // Eight groups, T70 to T77, of three titles each (A, B and C) fill indexes 36
                    // to 59. For a given letter, the command strings of the eight groups differ
                    // only where the group's own label appears; the rest of each string is shared.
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



                    // The watchdog pair takes indexes 60 and 61, and the delay entry takes 62 when
                    // flagged.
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
                // 87002 builds 22 entries, or 23 with a delay time. They are three module-level
                // entries, four ranges, four alarm modes, four low and four high alarm limits, a
                // DO power-on value and the watchdog pair.
                case "87002":
                    io.hasOfflineCmdList = true;
                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("2501000A0021F");
                    io.offlineTitleList.Add("CHANNEL_ENABLE_STATUS");
                    io.offlineCmdList.Add("2450F21F");
                    io.offlineTitleList.Add("DI_REVERSE");
                    io.offlineCmdList.Add("7ED0021F");
                    // Ranges CH0 to CH3 take indexes 3 to 6, with the same strings as 87017D uses
                    // for those channels.
                    io.offlineTitleList.Add("CH0_INPUT_RANGE");
                    io.offlineCmdList.Add("247C0R0821F");
                    io.offlineTitleList.Add("CH1_INPUT_RANGE");
                    io.offlineCmdList.Add("247C1R0821F");
                    io.offlineTitleList.Add("CH2_INPUT_RANGE");
                    io.offlineCmdList.Add("247C2R0821F");
                    io.offlineTitleList.Add("CH3_INPUT_RANGE");
                    io.offlineCmdList.Add("247C3R0821F");
                    // The alarm modes start at index 7 and run to 10.
                    io.offlineTitleList.Add("CH0_ALARM_MODE");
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
                    // The low limits come after the alarm modes, CH0 to CH3 at indexes 11 to 14.
                    // The high limits follow at 15 to 18.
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
                    if (io.module.ID == "87002" || io.module.ID == "7002")
                    {
                        io.offlineTitleList.Add("CH2_HIGH_ALARM_LIMIT");
                        io.offlineCmdList.Add("40HI+10.000C221F");
                        io.offlineTitleList.Add("CH3_HIGH_ALARM_LIMIT");
                        io.offlineCmdList.Add("40HI+10.000C321F");
                    }
                    // The DO power-on value takes index 19, and the watchdog pair takes 20 and 21.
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
                // 87018 and 87018R build 12 entries, or 13 with a delay. They hold MODULE_CONFIG,
                // channel enable, CJC enable, a module CJC offset and eight per-channel CJC
                // offsets. Unlike 87018P and 97018, they set no input ranges.
                case "87018":
                case "87018R":
                    io.hasOfflineCmdList = true;
                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("2501050A0021F");
                    io.offlineTitleList.Add("CHANNEL_ENABLE_STATUS");
                    io.offlineCmdList.Add("245FF21F");
                    io.offlineTitleList.Add("CJC_ENABLE_STATUS");
                    io.offlineCmdList.Add("7EC121F");
                    io.offlineTitleList.Add("MODULE_CJC_OFFSET");
                    io.offlineCmdList.Add("249+000021F");
                    // Per-channel CJC offsets CH0 to CH7 take indexes 4 to 11. The same strings
                    // appear in the 87018P, 87019 and 97018 cases.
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
                // 87018P puts eight INPUT_RANGE entries, at indexes 2 to 9, before the CJC block.
                // That gives 20 entries, or 21 with a delay. Its MODULE_CONFIG string differs from
                // 87018's.
                case "87018P":
                    io.hasOfflineCmdList = true;
                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("2501000A0021F");
                    io.offlineTitleList.Add("CHANNEL_ENABLE_STATUS");
                    io.offlineCmdList.Add("245FF21F");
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
                    // CJC enable takes index 10, the module offset 11, and the channel offsets 12
                    // to 19.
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
                    if (io.hasDelayTime)
                    {
                        io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                        io.offlineCmdList.Add("7ERD0021W");
                    }
                    break;
                // 87019, 87019R, 97019 and 87019P share a 28-entry table, or 29 with a delay. The
                // MODULE_CONFIG, enable and CJC entries take indexes 0 to 11, eight INPUT_RANGE
                // entries take 12 to 19, and eight TEMPERATURE_OFFSET entries take 20 to 27.
                case "87019":
                case "87019R":
                case "97019":
                case "87019P":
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


                    // The ranges come after the CJC block here, whereas 87018P puts them before
                    // it. They use the 87017D-style strings, not the ones 87018P uses.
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
                    // These are the same TEMPERATURE_OFFSET strings that 87015, 87005 and 87019Z
                    // use for these channels.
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
                // 87019Z extends to ten channels. Enable is followed by ten ranges at indexes 2 to
                // 11, CJC enable and module offset at 12 and 13, ten CJC offsets at 14 to 23, and
                // ten temperature offsets at 24 to 33. That is 34 entries, or 35 with a delay.
                case "87019Z":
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



                    // Temperature offsets run up to CH9 here, two more than in the 87019 group.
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
                // 97018Z and 87018Z build 24 entries, or 25 with a delay. The CJC entries, through
                // CH9, take indexes 2 to 13, and ten INPUT_RANGE entries follow at 14 to 23. No
                // temperature offsets are added.
                case "97018Z":
                case "87018Z":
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
                    // For CH0 to CH7 the range strings match the 87018P ones, not the 87019Z ones.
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
                // 97018 builds 20 entries, or 21 with a delay. MODULE_CONFIG, enable and the CJC
                // entries take indexes 0 to 11, followed by eight ranges at 12 to 19 that use the
                // 87018P range strings.
                case "97018":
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
                // Any other ID, including a null one, lands here. The flag is set false again and
                // the lists stay empty, so the sizing step below is skipped.
                default:
                    io.hasOfflineCmdList = false;
                    break;
            }
            
            // Runs only when a table was built. For an unmatched ID, cmdDescList is left as it
            // was, so it may still hold entries from an earlier call.
            if (io.hasOfflineCmdList)
            {
                // Cleared in place rather than replaced, so it must be non-null here; a null list
                // would throw NullReferenceException at this call.
                io.cmdDescList.Clear();
                // Only the number of commands matters here. Each pass appends one placeholder to
                // three lists. For 87013 with a delay time (three commands), cmdDescList and
                // offlineRecList end as three empty strings and offlineCmdStatus as -1, -1, -1,
                // matching the title and command lists by index.
                foreach (var cmd in io.offlineCmdList)
                {
                    io.cmdDescList.Add("");
                    io.offlineRecList.Add("");
                    // -1 is the starting status given to every command. This method sets no other
                    // value.
                    io.offlineCmdStatus.Add(-1);
                }
            }
            // Returns the flag it stored on io. It is true for every named ID, even when the table
            // holds a single MODULE_CONFIG entry.
            return io.hasOfflineCmdList;
        }
        
    }
}
