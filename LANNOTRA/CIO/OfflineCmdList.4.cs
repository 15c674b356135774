/*
 * Builds the table of offline setup commands for one I/O module: a switch on the module ID string
 * fills two parallel lists, one of titles and one of literal command strings, in a fixed order per
 * module family. After the switch, three more lists on the same object get one blank or -1 entry
 * per command, so all five lists share one index space. All state lives on the CIO passed by
 * reference; the static class keeps nothing between calls. The boolean result tells the caller
 * whether the ID was recognised and the lists are filled.
 */
using System.Collections.Generic;

namespace LANNOTRA
{
    /// <summary>
    /// Has no fields of its own, so two calls never share data through this class. Each call
    /// rebuilds the lists on the CIO it is handed, and calling it twice for the same module ID
    /// yields the same list contents both times.
    /// </summary>
    public static class OfflineCmdList
    {
        /// <summary>
        /// Returns true with filled lists when io.module.ID matches a case label, and false with
        /// empty lists otherwise. io and io.module are dereferenced with no check, so neither may
        /// be null. A null ID is allowed: a C# switch on a null string matches no case label, and
        /// with no default section the method just returns false. Because io is a ref parameter,
        /// the list and flag assignments reach the caller's variable whether CIO is a class or a
        /// struct.
        /// </summary>
        public static bool Load_tM_75_8K_ZT_6K_2K_OfflineCmd(ref CIO io, bool needNotify)
        {
            //-- set flag
            io.hasOfflineCmdList = false;

            //-- allocate memory
            io.offlineCmdStatus = new List<int>();
            // Four of the lists are replaced by new empty instances on every call, so entries from
            // an earlier call or another module never mix into this one. Any other variable still
            // holding the old list objects keeps seeing the old entries. offlineRecList and
            // offlineCmdStatus stay empty until the loop after the switch fills them.
            io.offlineRecList = new List<string>();
            // offlineTitleList and offlineCmdList are always appended as a pair below, title
            // first. Index i in one therefore names the command at index i in the other, and an
            // Add to only one of them would shift every later pairing by one.
            io.offlineCmdList = new List<string>();
            io.offlineTitleList = new List<string>();

            // String case labels compare ordinally and case-sensitively, so an ID in other letter
            // case or with stray spaces matches nothing and the method returns false. Where
            // several labels share one section, those modules get an identical list. Adding a new
            // ID to an existing label group gives it exactly that group's commands in that group's
            // order.
            switch (io.module.ID)
            {
                // Five commands, indexes 0 to 4, opening with MODULE_CONFIG and closing with
                // RESPONSE_DELAY_TIME. After the final loop, each of the five lists on io holds
                // five entries for this ID.
                case "608532":
                    {
                        #region 8-Ch Power Relay
                        // cmd 0 : MODULE_CONFIG
                        io.hasOfflineCmdList = true;
                        // In every section the flag is set to true before the first Add, so it is
                        // true exactly when a case label matched. Both the padding loop after the
                        // switch and the return value depend on this one flag.
                        io.offlineTitleList.Add("MODULE_CONFIG");
                        // Command strings are stored as written. Nothing in this method parses,
                        // checks or rewrites them, so any edit to a literal goes into
                        // io.offlineCmdList unchanged.
                        io.offlineCmdList.Add("2501000A0021F");
                        // cmd 1 : DI_REVERSE
                        io.offlineTitleList.Add("DI_REVERSE");
                        io.offlineCmdList.Add("7ED0021F");
                        // cmd 2 : FILTER_WIDTH
                        io.offlineTitleList.Add("FILTER_WIDTH");
                        // FILTER_WIDTH and DI_PERIOD_TIMEOUT appear in this section only, at
                        // indexes 2 and 3. No other module in the switch gets either command.
                        io.offlineCmdList.Add("7ESF000A21F");
                        // cmd 3 : DI_PERIOD_TIMEOUT
                        io.offlineTitleList.Add("DI_PERIOD_TIMEOUT");
                        io.offlineCmdList.Add("7EPT006421F");
                        // cmd 4 : RESPONSE_DELAY_TIME
                        io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                        // Last entry, index 4. Any entry added after it moves RESPONSE_DELAY_TIME
                        // off the end of the list for this ID.
                        io.offlineCmdList.Add("7ERD0021F");
                        #endregion
                        // Each section ends in break because C# forbids falling through from one
                        // non-empty switch section into the next. Removing a break is a compile
                        // error rather than a silent merge of two modules' lists.
                        break;
                    }
                    
                // The largest section: 136 commands, indexes 0 to 135. MODULE_CONFIG comes first,
                // then four groups of 32 per-channel entries in fixed order (period, duty, pulse
                // count, sync state), then six module-wide entries. For channel n the period sits
                // at 1+n, the duty at 33+n, the pulse count at 65+n and the sync state at 97+n.
                // For example, CH10 duty is 33+10 = 43.
                case "608832":
                    {
                        #region 32-Ch PWM DO
                        // cmd 0 : MODULE_CONFIG
                        io.hasOfflineCmdList = true;
                        io.offlineTitleList.Add("MODULE_CONFIG");
                        // This MODULE_CONFIG literal differs from the one used for 608532 and
                        // tDA1P1R1. Moving this ID into another label group would change its first
                        // command.
                        io.offlineCmdList.Add("2501500A0021F");
                        // cmd 1 : CH0_PWM_PERIOD
                        io.offlineTitleList.Add("CH0_PWM_PERIOD");
                        // Within the period group, the strings differ only in the two characters
                        // after 24C. These step in hexadecimal as the channel number in the title
                        // goes from 0 to 31: CH9 gives 09, CH10 gives 0A, CH16 gives 10 and CH31
                        // gives 1F. A hand-edited entry must keep title and string in step, since
                        // nothing but position links them.
                        io.offlineCmdList.Add("24C00W000.0021F");
                        // cmd 2 : CH1_PWM_PERIOD
                        io.offlineTitleList.Add("CH1_PWM_PERIOD");
                        io.offlineCmdList.Add("24C01W000.0021F");
                        // cmd 3 : CH2_PWM_PERIOD
                        io.offlineTitleList.Add("CH2_PWM_PERIOD");
                        io.offlineCmdList.Add("24C02W000.0021F");
                        // cmd 4 : CH3_PWM_PERIOD
                        io.offlineTitleList.Add("CH3_PWM_PERIOD");
                        io.offlineCmdList.Add("24C03W000.0021F");
                        // cmd 5 : CH4_PWM_PERIOD
                        io.offlineTitleList.Add("CH4_PWM_PERIOD");
                        io.offlineCmdList.Add("24C04W000.0021F");
                        // cmd 6 : CH5_PWM_PERIOD
                        io.offlineTitleList.Add("CH5_PWM_PERIOD");
                        io.offlineCmdList.Add("24C05W000.0021F");
                        // cmd 7 : CH6_PWM_PERIOD
                        io.offlineTitleList.Add("CH6_PWM_PERIOD");
                        io.offlineCmdList.Add("24C06W000.0021F");
                        // cmd 8 : CH7_PWM_PERIOD
                        io.offlineTitleList.Add("CH7_PWM_PERIOD");
                        io.offlineCmdList.Add("24C07W000.0021F");
                        // cmd 9 : CH8_PWM_PERIOD
                        io.offlineTitleList.Add("CH8_PWM_PERIOD");
                        io.offlineCmdList.Add("24C08W000.0021F");
                        // cmd 10 : CH9_PWM_PERIOD
                        io.offlineTitleList.Add("CH9_PWM_PERIOD");
                        io.offlineCmdList.Add("24C09W000.0021F");
                        // cmd 11 : CH10_PWM_PERIOD
                        io.offlineTitleList.Add("CH10_PWM_PERIOD");
                        // Index 11 = 1+10. Here the title keeps decimal 10 while the string
                        // switches to hex 0A, the first place where the two notations look
                        // different.
                        io.offlineCmdList.Add("24C0AW000.0021F");
                        // cmd 12 : CH11_PWM_PERIOD
                        io.offlineTitleList.Add("CH11_PWM_PERIOD");
                        io.offlineCmdList.Add("24C0BW000.0021F");
                        // cmd 13 : CH12_PWM_PERIOD
                        io.offlineTitleList.Add("CH12_PWM_PERIOD");
                        io.offlineCmdList.Add("24C0CW000.0021F");
                        // cmd 14 : CH13_PWM_PERIOD
                        io.offlineTitleList.Add("CH13_PWM_PERIOD");
                        io.offlineCmdList.Add("24C0DW000.0021F");
                        // cmd 15 : CH14_PWM_PERIOD
                        io.offlineTitleList.Add("CH14_PWM_PERIOD");
                        io.offlineCmdList.Add("24C0EW000.0021F");
                        // cmd 16 : CH15_PWM_PERIOD
                        io.offlineTitleList.Add("CH15_PWM_PERIOD");
                        io.offlineCmdList.Add("24C0FW000.0021F");
                        // cmd 17 : CH16_PWM_PERIOD
                        io.offlineTitleList.Add("CH16_PWM_PERIOD");
                        // Decimal 16 is hex 10. From here the channel field in the strings starts
                        // with 1 and runs up to 1F for CH31 at index 32.
                        io.offlineCmdList.Add("24C10W000.0021F");
                        // cmd 18 : CH17_PWM_PERIOD
                        io.offlineTitleList.Add("CH17_PWM_PERIOD");
                        io.offlineCmdList.Add("24C11W000.0021F");
                        // cmd 19 : CH18_PWM_PERIOD
                        io.offlineTitleList.Add("CH18_PWM_PERIOD");
                        io.offlineCmdList.Add("24C12W000.0021F");
                        // cmd 20 : CH19_PWM_PERIOD
                        io.offlineTitleList.Add("CH19_PWM_PERIOD");
                        io.offlineCmdList.Add("24C13W000.0021F");
                        // cmd 21 : CH20_PWM_PERIOD
                        io.offlineTitleList.Add("CH20_PWM_PERIOD");
                        io.offlineCmdList.Add("24C14W000.0021F");
                        // cmd 22 : CH21_PWM_PERIOD
                        io.offlineTitleList.Add("CH21_PWM_PERIOD");
                        io.offlineCmdList.Add("24C15W000.0021F");
                        // cmd 23 : CH22_PWM_PERIOD
                        io.offlineTitleList.Add("CH22_PWM_PERIOD");
                        io.offlineCmdList.Add("24C16W000.0021F");
                        // cmd 24 : CH23_PWM_PERIOD
                        io.offlineTitleList.Add("CH23_PWM_PERIOD");
                        io.offlineCmdList.Add("24C17W000.0021F");
                        // cmd 25 : CH24_PWM_PERIOD
                        io.offlineTitleList.Add("CH24_PWM_PERIOD");
                        io.offlineCmdList.Add("24C18W000.0021F");
                        // cmd 26 : CH25_PWM_PERIOD
                        io.offlineTitleList.Add("CH25_PWM_PERIOD");
                        io.offlineCmdList.Add("24C19W000.0021F");
                        // cmd 27 : CH26_PWM_PERIOD
                        io.offlineTitleList.Add("CH26_PWM_PERIOD");
                        io.offlineCmdList.Add("24C1AW000.0021F");
                        // cmd 28 : CH27_PWM_PERIOD
                        io.offlineTitleList.Add("CH27_PWM_PERIOD");
                        io.offlineCmdList.Add("24C1BW000.0021F");
                        // cmd 29 : CH28_PWM_PERIOD
                        io.offlineTitleList.Add("CH28_PWM_PERIOD");
                        io.offlineCmdList.Add("24C1CW000.0021F");
                        // cmd 30 : CH29_PWM_PERIOD
                        io.offlineTitleList.Add("CH29_PWM_PERIOD");
                        io.offlineCmdList.Add("24C1DW000.0021F");
                        // cmd 31 : CH30_PWM_PERIOD
                        io.offlineTitleList.Add("CH30_PWM_PERIOD");
                        io.offlineCmdList.Add("24C1EW000.0021F");
                        // cmd 32 : CH31_PWM_PERIOD
                        io.offlineTitleList.Add("CH31_PWM_PERIOD");
                        // Index 32 closes the period group. The duty group that follows starts
                        // again from CH0 at index 33.
                        io.offlineCmdList.Add("24C1FW000.0021F");
                        // cmd 33 : CH0_PWM_DUTY
                        io.offlineTitleList.Add("CH0_PWM_DUTY");
                        // Duty strings keep the same two-character channel field as the period
                        // strings, but their tail is two characters shorter. Channel n sits at
                        // index 33+n, so CH0 is 33 and CH31 is 64.
                        io.offlineCmdList.Add("24C00D00.021F");
                        // cmd 34 : CH1_PWM_DUTY
                        io.offlineTitleList.Add("CH1_PWM_DUTY");
                        io.offlineCmdList.Add("24C01D00.021F");
                        // cmd 35 : CH2_PWM_DUTY
                        io.offlineTitleList.Add("CH2_PWM_DUTY");
                        io.offlineCmdList.Add("24C02D00.021F");
                        // cmd 36 : CH3_PWM_DUTY
                        io.offlineTitleList.Add("CH3_PWM_DUTY");
                        io.offlineCmdList.Add("24C03D00.021F");
                        // cmd 37 : CH4_PWM_DUTY
                        io.offlineTitleList.Add("CH4_PWM_DUTY");
                        io.offlineCmdList.Add("24C04D00.021F");
                        // cmd 38 : CH5_PWM_DUTY
                        io.offlineTitleList.Add("CH5_PWM_DUTY");
                        io.offlineCmdList.Add("24C05D00.021F");
                        // cmd 39 : CH6_PWM_DUTY
                        io.offlineTitleList.Add("CH6_PWM_DUTY");
                        io.offlineCmdList.Add("24C06D00.021F");
                        // cmd 40 : CH7_PWM_DUTY
                        io.offlineTitleList.Add("CH7_PWM_DUTY");
                        io.offlineCmdList.Add("24C07D00.021F");
                        // cmd 41 : CH8_PWM_DUTY
                        io.offlineTitleList.Add("CH8_PWM_DUTY");
                        io.offlineCmdList.Add("24C08D00.021F");
                        // cmd 42 : CH9_PWM_DUTY
                        io.offlineTitleList.Add("CH9_PWM_DUTY");
                        io.offlineCmdList.Add("24C09D00.021F");
                        // cmd 43 : CH10_PWM_DUTY
                        io.offlineTitleList.Add("CH10_PWM_DUTY");
                        // Index 43 = 33+10, with hex 0A in the string matching CH10 in the title,
                        // the same pairing the period group uses at index 11.
                        io.offlineCmdList.Add("24C0AD00.021F");
                        // cmd 44 : CH11_PWM_DUTY
                        io.offlineTitleList.Add("CH11_PWM_DUTY");
                        io.offlineCmdList.Add("24C0BD00.021F");
                        // cmd 45 : CH12_PWM_DUTY
                        io.offlineTitleList.Add("CH12_PWM_DUTY");
                        io.offlineCmdList.Add("24C0CD00.021F");
                        // cmd 46 : CH13_PWM_DUTY
                        io.offlineTitleList.Add("CH13_PWM_DUTY");
                        io.offlineCmdList.Add("24C0DD00.021F");
                        // cmd 47 : CH14_PWM_DUTY
                        io.offlineTitleList.Add("CH14_PWM_DUTY");
                        io.offlineCmdList.Add("24C0ED00.021F");
                        // cmd 48 : CH15_PWM_DUTY
                        io.offlineTitleList.Add("CH15_PWM_DUTY");
                        io.offlineCmdList.Add("24C0FD00.021F");
                        // cmd 49 : CH16_PWM_DUTY
                        io.offlineTitleList.Add("CH16_PWM_DUTY");
                        io.offlineCmdList.Add("24C10D00.021F");
                        // cmd 50 : CH17_PWM_DUTY
                        io.offlineTitleList.Add("CH17_PWM_DUTY");
                        io.offlineCmdList.Add("24C11D00.021F");
                        // cmd 51 : CH18_PWM_DUTY
                        io.offlineTitleList.Add("CH18_PWM_DUTY");
                        io.offlineCmdList.Add("24C12D00.021F");
                        // cmd 52 : CH19_PWM_DUTY
                        io.offlineTitleList.Add("CH19_PWM_DUTY");
                        io.offlineCmdList.Add("24C13D00.021F");
                        // cmd 53 : CH20_PWM_DUTY
                        io.offlineTitleList.Add("CH20_PWM_DUTY");
                        io.offlineCmdList.Add("24C14D00.021F");
                        // cmd 54 : CH21_PWM_DUTY
                        io.offlineTitleList.Add("CH21_PWM_DUTY");
                        io.offlineCmdList.Add("24C15D00.021F");
                        // cmd 55 : CH22_PWM_DUTY
                        io.offlineTitleList.Add("CH22_PWM_DUTY");
                        io.offlineCmdList.Add("24C16D00.021F");
                        // cmd 56 : CH23_PWM_DUTY
                        io.offlineTitleList.Add("CH23_PWM_DUTY");
                        io.offlineCmdList.Add("24C17D00.021F");
                        // cmd 57 : CH24_PWM_DUTY
                        io.offlineTitleList.Add("CH24_PWM_DUTY");
                        io.offlineCmdList.Add("24C18D00.021F");
                        // cmd 58 : CH25_PWM_DUTY
                        io.offlineTitleList.Add("CH25_PWM_DUTY");
                        io.offlineCmdList.Add("24C19D00.021F");
                        // cmd 59 : CH26_PWM_DUTY
                        io.offlineTitleList.Add("CH26_PWM_DUTY");
                        io.offlineCmdList.Add("24C1AD00.021F");
                        // cmd 60 : CH27_PWM_DUTY
                        io.offlineTitleList.Add("CH27_PWM_DUTY");
                        io.offlineCmdList.Add("24C1BD00.021F");
                        // cmd 61 : CH28_PWM_DUTY
                        io.offlineTitleList.Add("CH28_PWM_DUTY");
                        io.offlineCmdList.Add("24C1CD00.021F");
                        // cmd 62 : CH29_PWM_DUTY
                        io.offlineTitleList.Add("CH29_PWM_DUTY");
                        io.offlineCmdList.Add("24C1DD00.021F");
                        // cmd 63 : CH30_PWM_DUTY
                        io.offlineTitleList.Add("CH30_PWM_DUTY");
                        io.offlineCmdList.Add("24C1ED00.021F");
                        // cmd 64 : CH31_PWM_DUTY
                        io.offlineTitleList.Add("CH31_PWM_DUTY");
                        io.offlineCmdList.Add("24C1FD00.021F");
                        // cmd 65 : CH0_PWM_PULSECNT
                        io.offlineTitleList.Add("CH0_PWM_PULSECNT");
                        // The pulse-count group fills indexes 65 to 96, channel n at 65+n. For
                        // example, CH20 (hex 14) lands at 65+20 = 85.
                        io.offlineCmdList.Add("24C00P000021F");
                        // cmd 66 : CH1_PWM_PULSECNT
                        io.offlineTitleList.Add("CH1_PWM_PULSECNT");
                        io.offlineCmdList.Add("24C01P000021F");
                        // cmd 67 : CH2_PWM_PULSECNT
                        io.offlineTitleList.Add("CH2_PWM_PULSECNT");
                        io.offlineCmdList.Add("24C02P000021F");
                        // cmd 68 : CH3_PWM_PULSECNT
                        io.offlineTitleList.Add("CH3_PWM_PULSECNT");
                        io.offlineCmdList.Add("24C03P000021F");
                        // cmd 69 : CH4_PWM_PULSECNT
                        io.offlineTitleList.Add("CH4_PWM_PULSECNT");
                        io.offlineCmdList.Add("24C04P000021F");
                        // cmd 70 : CH5_PWM_PULSECNT
                        io.offlineTitleList.Add("CH5_PWM_PULSECNT");
                        io.offlineCmdList.Add("24C05P000021F");
                        // cmd 71 : CH6_PWM_PULSECNT
                        io.offlineTitleList.Add("CH6_PWM_PULSECNT");
                        io.offlineCmdList.Add("24C06P000021F");
                        // cmd 72 : CH7_PWM_PULSECNT
                        io.offlineTitleList.Add("CH7_PWM_PULSECNT");
                        io.offlineCmdList.Add("24C07P000021F");
                        // cmd 73 : CH8_PWM_PULSECNT
                        io.offlineTitleList.Add("CH8_PWM_PULSECNT");
                        io.offlineCmdList.Add("24C08P000021F");
                        // cmd 74 : CH9_PWM_PULSECNT
                        io.offlineTitleList.Add("CH9_PWM_PULSECNT");
                        io.offlineCmdList.Add("24C09P000021F");
                        // cmd 75 : CH10_PWM_PULSECNT
                        io.offlineTitleList.Add("CH10_PWM_PULSECNT");
                        io.offlineCmdList.Add("24C0AP000021F");
                        // cmd 76 : CH11_PWM_PULSECNT
                        io.offlineTitleList.Add("CH11_PWM_PULSECNT");
                        io.offlineCmdList.Add("24C0BP000021F");
                        // cmd 77 : CH12_PWM_PULSECNT
                        io.offlineTitleList.Add("CH12_PWM_PULSECNT");
                        io.offlineCmdList.Add("24C0CP000021F");
                        // cmd 78 : CH13_PWM_PULSECNT
                        io.offlineTitleList.Add("CH13_PWM_PULSECNT");
                        io.offlineCmdList.Add("24C0DP000021F");
                        // cmd 79 : CH14_PWM_PULSECNT
                        io.offlineTitleList.Add("CH14_PWM_PULSECNT");
                        io.offlineCmdList.Add("24C0EP000021F");
                        // cmd 80 : CH15_PWM_PULSECNT
                        io.offlineTitleList.Add("CH15_PWM_PULSECNT");
                        io.offlineCmdList.Add("24C0FP000021F");
                        // cmd 81 : CH16_PWM_PULSECNT
                        io.offlineTitleList.Add("CH16_PWM_PULSECNT");
                        io.offlineCmdList.Add("24C10P000021F");
                        // cmd 82 : CH17_PWM_PULSECNT
                        io.offlineTitleList.Add("CH17_PWM_PULSECNT");
                        io.offlineCmdList.Add("24C11P000021F");
                        // cmd 83 : CH18_PWM_PULSECNT
                        io.offlineTitleList.Add("CH18_PWM_PULSECNT");
                        io.offlineCmdList.Add("24C12P000021F");
                        // cmd 84 : CH19_PWM_PULSECNT
                        io.offlineTitleList.Add("CH19_PWM_PULSECNT");
                        io.offlineCmdList.Add("24C13P000021F");
                        // cmd 85 : CH20_PWM_PULSECNT
                        io.offlineTitleList.Add("CH20_PWM_PULSECNT");
                        io.offlineCmdList.Add("24C14P000021F");
                        // cmd 86 : CH21_PWM_PULSECNT
                        io.offlineTitleList.Add("CH21_PWM_PULSECNT");
                        io.offlineCmdList.Add("24C15P000021F");
                        // cmd 87 : CH22_PWM_PULSECNT
                        io.offlineTitleList.Add("CH22_PWM_PULSECNT");
                        io.offlineCmdList.Add("24C16P000021F");
                        // cmd 88 : CH23_PWM_PULSECNT
                        io.offlineTitleList.Add("CH23_PWM_PULSECNT");
                        io.offlineCmdList.Add("24C17P000021F");
                        // cmd 89 : CH24_PWM_PULSECNT
                        io.offlineTitleList.Add("CH24_PWM_PULSECNT");
                        io.offlineCmdList.Add("24C18P000021F");
                        // cmd 90 : CH25_PWM_PULSECNT
                        io.offlineTitleList.Add("CH25_PWM_PULSECNT");
                        io.offlineCmdList.Add("24C19P000021F");
                        // cmd 91 : CH26_PWM_PULSECNT
                        io.offlineTitleList.Add("CH26_PWM_PULSECNT");
                        io.offlineCmdList.Add("24C1AP000021F");
                        // cmd 92 : CH27_PWM_PULSECNT
                        io.offlineTitleList.Add("CH27_PWM_PULSECNT");
                        io.offlineCmdList.Add("24C1BP000021F");
                        // cmd 93 : CH28_PWM_PULSECNT
                        io.offlineTitleList.Add("CH28_PWM_PULSECNT");
                        io.offlineCmdList.Add("24C1CP000021F");
                        // cmd 94 : CH29_PWM_PULSECNT
                        io.offlineTitleList.Add("CH29_PWM_PULSECNT");
                        io.offlineCmdList.Add("24C1DP000021F");
                        // cmd 95 : CH30_PWM_PULSECNT
                        io.offlineTitleList.Add("CH30_PWM_PULSECNT");
                        io.offlineCmdList.Add("24C1EP000021F");
                        // cmd 96 : CH31_PWM_PULSECNT
                        io.offlineTitleList.Add("CH31_PWM_PULSECNT");
                        io.offlineCmdList.Add("24C1FP000021F");
                        // cmd 97 : CH0_PWM_SYNCSTATE
                        io.offlineTitleList.Add("CH0_PWM_SYNCSTATE");
                        // The sync-state group fills indexes 97 to 128, channel n at 97+n. These
                        // are the shortest per-channel strings in this section.
                        io.offlineCmdList.Add("24C00N0021F");
                        // cmd 98 : CH1_PWM_SYNCSTATE
                        io.offlineTitleList.Add("CH1_PWM_SYNCSTATE");
                        io.offlineCmdList.Add("24C01N0021F");
                        // cmd 99 : CH2_PWM_SYNCSTATE
                        io.offlineTitleList.Add("CH2_PWM_SYNCSTATE");
                        io.offlineCmdList.Add("24C02N0021F");
                        // cmd 100 : CH3_PWM_SYNCSTATE
                        io.offlineTitleList.Add("CH3_PWM_SYNCSTATE");
                        io.offlineCmdList.Add("24C03N0021F");
                        // cmd 101 : CH4_PWM_SYNCSTATE
                        io.offlineTitleList.Add("CH4_PWM_SYNCSTATE");
                        io.offlineCmdList.Add("24C04N0021F");
                        // cmd 102 : CH5_PWM_SYNCSTATE
                        io.offlineTitleList.Add("CH5_PWM_SYNCSTATE");
                        io.offlineCmdList.Add("24C05N0021F");
                        // cmd 103 : CH6_PWM_SYNCSTATE
                        io.offlineTitleList.Add("CH6_PWM_SYNCSTATE");
                        io.offlineCmdList.Add("24C06N0021F");
                        // cmd 104 : CH7_PWM_SYNCSTATE
                        io.offlineTitleList.Add("CH7_PWM_SYNCSTATE");
                        io.offlineCmdList.Add("24C07N0021F");
                        // cmd 105 : CH8_PWM_SYNCSTATE
                        io.offlineTitleList.Add("CH8_PWM_SYNCSTATE");
                        io.offlineCmdList.Add("24C08N0021F");
                        // cmd 106 : CH9_PWM_SYNCSTATE
                        io.offlineTitleList.Add("CH9_PWM_SYNCSTATE");
                        io.offlineCmdList.Add("24C09N0021F");
                        // cmd 107 : CH10_PWM_SYNCSTATE
                        io.offlineTitleList.Add("CH10_PWM_SYNCSTATE");
                        io.offlineCmdList.Add("24C0AN0021F");
                        // cmd 108 : CH11_PWM_SYNCSTATE
                        io.offlineTitleList.Add("CH11_PWM_SYNCSTATE");
                        io.offlineCmdList.Add("24C0BN0021F");
                        // cmd 109 : CH12_PWM_SYNCSTATE
                        io.offlineTitleList.Add("CH12_PWM_SYNCSTATE");
                        io.offlineCmdList.Add("24C0CN0021F");
                        // cmd 110 : CH13_PWM_SYNCSTATE
                        io.offlineTitleList.Add("CH13_PWM_SYNCSTATE");
                        io.offlineCmdList.Add("24C0DN0021F");
                        // cmd 111 : CH14_PWM_SYNCSTATE
                        io.offlineTitleList.Add("CH14_PWM_SYNCSTATE");
                        io.offlineCmdList.Add("24C0EN0021F");
                        // cmd 112 : CH15_PWM_SYNCSTATE
                        io.offlineTitleList.Add("CH15_PWM_SYNCSTATE");
                        io.offlineCmdList.Add("24C0FN0021F");
                        // cmd 113 : CH16_PWM_SYNCSTATE
                        io.offlineTitleList.Add("CH16_PWM_SYNCSTATE");
                        io.offlineCmdList.Add("24C10N0021F");
                        // cmd 114 : CH17_PWM_SYNCSTATE
                        io.offlineTitleList.Add("CH17_PWM_SYNCSTATE");
                        io.offlineCmdList.Add("24C11N0021F");
                        // cmd 115 : CH18_PWM_SYNCSTATE
                        io.offlineTitleList.Add("CH18_PWM_SYNCSTATE");
                        io.offlineCmdList.Add("24C12N0021F");
                        // cmd 116 : CH19_PWM_SYNCSTATE
                        io.offlineTitleList.Add("CH19_PWM_SYNCSTATE");
                        io.offlineCmdList.Add("24C13N0021F");
                        // cmd 117 : CH20_PWM_SYNCSTATE
                        io.offlineTitleList.Add("CH20_PWM_SYNCSTATE");
                        io.offlineCmdList.Add("24C14N0021F");
                        // cmd 118 : CH21_PWM_SYNCSTATE
                        io.offlineTitleList.Add("CH21_PWM_SYNCSTATE");
                        io.offlineCmdList.Add("24C15N0021F");
                        // cmd 119 : CH22_PWM_SYNCSTATE
                        io.offlineTitleList.Add("CH22_PWM_SYNCSTATE");
                        io.offlineCmdList.Add("24C16N0021F");
                        // cmd 120 : CH23_PWM_SYNCSTATE
                        io.offlineTitleList.Add("CH23_PWM_SYNCSTATE");
                        io.offlineCmdList.Add("24C17N0021F");
                        // cmd 121 : CH24_PWM_SYNCSTATE
                        io.offlineTitleList.Add("CH24_PWM_SYNCSTATE");
                        io.offlineCmdList.Add("24C18N0021F");
                        // cmd 122 : CH25_PWM_SYNCSTATE
                        io.offlineTitleList.Add("CH25_PWM_SYNCSTATE");
                        io.offlineCmdList.Add("24C19N0021F");
                        // cmd 123 : CH26_PWM_SYNCSTATE
                        io.offlineTitleList.Add("CH26_PWM_SYNCSTATE");
                        io.offlineCmdList.Add("24C1AN0021F");
                        // cmd 124 : CH27_PWM_SYNCSTATE
                        io.offlineTitleList.Add("CH27_PWM_SYNCSTATE");
                        io.offlineCmdList.Add("24C1BN0021F");
                        // cmd 125 : CH28_PWM_SYNCSTATE
                        io.offlineTitleList.Add("CH28_PWM_SYNCSTATE");
                        io.offlineCmdList.Add("24C1CN0021F");
                        // cmd 126 : CH29_PWM_SYNCSTATE
                        io.offlineTitleList.Add("CH29_PWM_SYNCSTATE");
                        io.offlineCmdList.Add("24C1DN0021F");
                        // cmd 127 : CH30_PWM_SYNCSTATE
                        io.offlineTitleList.Add("CH30_PWM_SYNCSTATE");
                        io.offlineCmdList.Add("24C1EN0021F");
                        // cmd 128 : CH31_PWM_SYNCSTATE
                        io.offlineTitleList.Add("CH31_PWM_SYNCSTATE");
                        // Index 128 = 97+31, the last of the 128 per-channel entries (four groups
                        // of 32). Everything after it applies to the whole module.
                        io.offlineCmdList.Add("24C1FN0021F");
                        // cmd 129 : SAVE_PWM
                        io.offlineTitleList.Add("SAVE_PWM");
                        // SAVE_PWM sits at index 129, straight after all 128 per-channel entries.
                        // Inserting a command anywhere before it shifts this index and every later
                        // one, in all five lists at once.
                        io.offlineCmdList.Add("24W21F");
                        // cmd 130 : PWM_INVERSE_OPTION
                        io.offlineTitleList.Add("PWM_INVERSE_OPTION");
                        io.offlineCmdList.Add("7ED0021F");
                        // cmd 131 : PWM_SAFE_STATUS
                        io.offlineTitleList.Add("PWM_SAFE_STATUS");
                        // The safe-status literal and the power-on-status literal that follows are
                        // the same length and differ only in the character after 7E6.
                        io.offlineCmdList.Add("7E6S0000000021F");
                        // cmd 132 : PWM_POWERON_STATUS
                        io.offlineTitleList.Add("PWM_POWERON_STATUS");
                        io.offlineCmdList.Add("7E6P0000000021F");
                        // cmd 133 : SET_WDT_STATUS_TIMER
                        io.offlineTitleList.Add("SET_WDT_STATUS_TIMER");
                        // This literal also appears in the tC8/tR5, mixed DI/DO, tDA1P1R1 and
                        // tAD4P2C2 sections. The 8k section uses a different literal under the
                        // same title.
                        io.offlineCmdList.Add("7E30FF21F");
                        // cmd 134 : CLEAR_WDT_FLAG
                        io.offlineTitleList.Add("CLEAR_WDT_FLAG");
                        // In every section that has both, CLEAR_WDT_FLAG sits right after
                        // SET_WDT_STATUS_TIMER: here at 133 and 134, and at neighbouring indexes
                        // in the other sections.
                        io.offlineCmdList.Add("7E121F");
                        // cmd 135 : RESPONSE_DELAY_TIME
                        io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                        // Index 135, the last of 136 entries. After the final loop, every list for
                        // this ID holds 136 items.
                        io.offlineCmdList.Add("7ERD0021W");
                        #endregion
                        break;
                    }
                    
                // Two IDs share these 21 commands. MODULE_CONFIG, CHANNEL_ENABLE_STATUS,
                // CJC_ENABLE_STATUS and the module-wide offset fill indexes 0 to 3. Sixteen
                // per-channel offsets follow at 4+n, and RESPONSE_DELAY_TIME closes at index 20.
                case "601816": case "201816":
                    {
                        #region 16-Ch Multithermo
                        // cmd 0 : MODULE_CONFIG
                        io.hasOfflineCmdList = true;
                        io.offlineTitleList.Add("MODULE_CONFIG");
                        // This MODULE_CONFIG literal belongs to this label group alone. Both
                        // 601816 and 201816 receive it unchanged.
                        io.offlineCmdList.Add("2501050A0021F");  
                        // cmd 1 : CHANNEL_ENABLE_STATUS
                        io.offlineTitleList.Add("CHANNEL_ENABLE_STATUS");
                        io.offlineCmdList.Add("245FFFF21F");
                        // cmd 2 : CJC_ENABLE_STATUS
                        io.offlineTitleList.Add("CJC_ENABLE_STATUS");
                        io.offlineCmdList.Add("7EC121F");
                        // cmd 3 : MODULE_CJC_OFFSET
                        io.offlineTitleList.Add("MODULE_CJC_OFFSET");
                        // The module-wide offset string is the per-channel form without its
                        // channel suffix. Each per-channel string inserts C plus one hex digit
                        // before the closing 21F, so CH0 to CH15 carry C0 through CF.
                        io.offlineCmdList.Add("249+000021F");
                        // cmd 4 : CH0_CJC_OFFSET
                        io.offlineTitleList.Add("CH0_CJC_OFFSET");
                        // Index 4 = 4+0. The channel suffix C0 here matches CH0 in the title.
                        io.offlineCmdList.Add("249+0000C021F");
                        // cmd 5 : CH1_CJC_OFFSET
                        io.offlineTitleList.Add("CH1_CJC_OFFSET");
                        io.offlineCmdList.Add("249+0000C121F");
                        // cmd 6 : CH2_CJC_OFFSET
                        io.offlineTitleList.Add("CH2_CJC_OFFSET");
                        io.offlineCmdList.Add("249+0000C221F");
                        // cmd 7 : CH3_CJC_OFFSET
                        io.offlineTitleList.Add("CH3_CJC_OFFSET");
                        io.offlineCmdList.Add("249+0000C321F");
                        // cmd 8 : CH4_CJC_OFFSET
                        io.offlineTitleList.Add("CH4_CJC_OFFSET");
                        io.offlineCmdList.Add("249+0000C421F");
                        // cmd 9 : CH5_CJC_OFFSET
                        io.offlineTitleList.Add("CH5_CJC_OFFSET");
                        io.offlineCmdList.Add("249+0000C521F");
                        // cmd 10 : CH6_CJC_OFFSET
                        io.offlineTitleList.Add("CH6_CJC_OFFSET");
                        io.offlineCmdList.Add("249+0000C621F");
                        // cmd 11 : CH7_CJC_OFFSET
                        io.offlineTitleList.Add("CH7_CJC_OFFSET");
                        io.offlineCmdList.Add("249+0000C721F");
                        // cmd 12 : CH8_CJC_OFFSET
                        io.offlineTitleList.Add("CH8_CJC_OFFSET");
                        io.offlineCmdList.Add("249+0000C821F");
                        // cmd 13 : CH9_CJC_OFFSET
                        io.offlineTitleList.Add("CH9_CJC_OFFSET");
                        io.offlineCmdList.Add("249+0000C921F");
                        // cmd 14 : CH10_CJC_OFFSET
                        io.offlineTitleList.Add("CH10_CJC_OFFSET");
                        // Channel 10 is written as the single hex digit A. CH10 to CH15 therefore
                        // end their channel field in A to F and sit at indexes 14 to 19.
                        io.offlineCmdList.Add("249+0000CA21F");
                        // cmd 15 : CH11_CJC_OFFSET
                        io.offlineTitleList.Add("CH11_CJC_OFFSET");
                        io.offlineCmdList.Add("249+0000CB21F");
                        // cmd 16 : CH12_CJC_OFFSET
                        io.offlineTitleList.Add("CH12_CJC_OFFSET");
                        io.offlineCmdList.Add("249+0000CC21F");
                        // cmd 17 : CH13_CJC_OFFSET
                        io.offlineTitleList.Add("CH13_CJC_OFFSET");
                        io.offlineCmdList.Add("249+0000CD21F");
                        // cmd 18 : CH14_CJC_OFFSET
                        io.offlineTitleList.Add("CH14_CJC_OFFSET");
                        io.offlineCmdList.Add("249+0000CE21F");
                        // cmd 19 : CH15_CJC_OFFSET
                        io.offlineTitleList.Add("CH15_CJC_OFFSET");
                        // Index 19 = 4+15, the last per-channel offset, with suffix CF.
                        io.offlineCmdList.Add("249+0000CF21F");
                        // cmd 20 : RESPONSE_DELAY_TIME
                        io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                        // Index 20 closes this section. The list for either ID has 21 entries.
                        io.offlineCmdList.Add("7ERD0021W");
                        #endregion
                        break;
                    }
                    
                // Five commands: MODULE_CONFIG, CHANNEL_ENABLE_STATUS, then input ranges for
                // channels 0 and 1 at 2+n, then RESPONSE_DELAY_TIME at index 4.
                case "tAD2":
                    {
                        #region 2-Ch Analog Input
                        // cmd 0 : MODULE_CONFIG
                        io.hasOfflineCmdList = true;
                        io.offlineTitleList.Add("MODULE_CONFIG");
                        io.offlineCmdList.Add("250100060021F");
                        // cmd 1 : CHANNEL_ENABLE_STATUS
                        io.offlineTitleList.Add("CHANNEL_ENABLE_STATUS");
                        io.offlineCmdList.Add("2450321F");
                        // cmd 2 : CH0_INPUT_RANGE
                        io.offlineTitleList.Add("CH0_INPUT_RANGE");
                        // The two input-range literals differ only in the channel digit after
                        // 247C. The tAD4P2C2 section uses this same literal family for its four
                        // input ranges.
                        io.offlineCmdList.Add("247C0R0821F");
                        // cmd 3 : CH1_INPUT_RANGE
                        io.offlineTitleList.Add("CH1_INPUT_RANGE");
                        io.offlineCmdList.Add("247C1R0821F");
                        // cmd 4 : RESPONSE_DELAY_TIME
                        io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                        // Index 4 is the last entry, giving five entries per list for tAD2.
                        io.offlineCmdList.Add("7ERD0021W");
                        #endregion
                        break;
                    }
                    
                // Three commands for either ID. The case label is tested again inside the section,
                // and since only tAD5 and tAD8 reach it, exactly one branch always runs.
                // CHANNEL_ENABLE_STATUS is therefore always index 1 and RESPONSE_DELAY_TIME index
                // 2.
                case "tAD5": case "tAD8":
                    {
                        #region 5-Ch, 8-Ch Analog Input
                        // cmd 0 : MODULE_CONFIG
                        io.hasOfflineCmdList = true;
                        io.offlineTitleList.Add("MODULE_CONFIG");
                        io.offlineCmdList.Add("250108060021F");  
                        // cmd 1 : CHANNEL_ENABLE_STATUS
                        if (io.module.ID == "tAD5")
                        {
                            // The two branches add the same title and differ only in the command
                            // literal, so tAD5 and tAD8 produce lists of the same shape.
                            io.offlineTitleList.Add("CHANNEL_ENABLE_STATUS");
                            io.offlineCmdList.Add("2451F21F");
                        }
                        else if (io.module.ID == "tAD8")
                        {
                            io.offlineTitleList.Add("CHANNEL_ENABLE_STATUS");
                            io.offlineCmdList.Add("245FF21F");
                        }
                        // cmd 2 : RESPONSE_DELAY_TIME
                        io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                        io.offlineCmdList.Add("7ERD0021W");
                        #endregion
                        break;
                    }
                    
                // Same layout and same per-branch literals as the tAD5/tAD8 section. Only the
                // MODULE_CONFIG literal at index 0 differs, which is what keeps the two label
                // groups apart.
                case "tAD5C": case "tAD8C":
                    {
                        #region 5-Ch, 8-Ch Analog Input with Calibration Option
                        // cmd 0 : MODULE_CONFIG
                        io.hasOfflineCmdList = true;
                        io.offlineTitleList.Add("MODULE_CONFIG");
                        // This is the only line that separates these IDs' lists from those of tAD5
                        // and tAD8.
                        io.offlineCmdList.Add("25010D060021F");  
                        // cmd 1 : CHANNEL_ENABLE_STATUS
                        if (io.module.ID == "tAD5C")
                        {
                            io.offlineTitleList.Add("CHANNEL_ENABLE_STATUS");
                            io.offlineCmdList.Add("2451F21F");
                        }
                        else if (io.module.ID == "tAD8C")
                        {
                            io.offlineTitleList.Add("CHANNEL_ENABLE_STATUS");
                            io.offlineCmdList.Add("245FF21F");
                        }
                        // cmd 2 : RESPONSE_DELAY_TIME
                        io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                        io.offlineCmdList.Add("7ERD0021W");
                        #endregion
                        break;
                    }
                    
                // Three commands for either ID: MODULE_CONFIG, DI_REVERSE and RESPONSE_DELAY_TIME
                // at indexes 0 to 2.
                case "tP8": case "tPDW8":
                    {
                        #region 8-Ch Iso. Di
                        // cmd 0 : MODULE_CONFIG
                        io.hasOfflineCmdList = true;
                        io.offlineTitleList.Add("MODULE_CONFIG");
                        io.offlineCmdList.Add("250140060021F");
                        // cmd 1 : DI_REVERSE
                        io.offlineTitleList.Add("DI_REVERSE");
                        // The same DI_REVERSE literal appears in the 608532, tDA1P1R1, tAD4P2C2
                        // and 8k sections, and conditionally in the mixed DI/DO section.
                        io.offlineCmdList.Add("7ED0021F");
                        // cmd 2 : RESPONSE_DELAY_TIME
                        io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                        io.offlineCmdList.Add("7ERD0021F");
                        #endregion
                        break;
                    }
                    
                // Eight commands for either ID. Each value entry comes directly before its SET_
                // entry: DO_SAFE_VALUE at 1 then SET_DO_SAFE_VALUE at 2, and DO_POWER_ON_VALUE at
                // 3 then SET_DO_POWER_ON_VALUE at 4. The watchdog pair and RESPONSE_DELAY_TIME
                // follow at 5 to 7.
                case "tC8": case "tR5":
                    {
                        #region 8-Ch Iso. DO, 5-Ch Relay Output
                        // cmd 0 : MODULE_CONFIG
                        io.hasOfflineCmdList = true;
                        io.offlineTitleList.Add("MODULE_CONFIG");
                        io.offlineCmdList.Add("2501400A0021F");
                        // cmd 1 : DO_SAFE_VALUE
                        io.offlineTitleList.Add("DO_SAFE_VALUE");
                        // DO_SAFE_VALUE and DO_POWER_ON_VALUE carry the same literal here. The
                        // mixed DI/DO section uses a literal one character shorter for both, so
                        // the two label groups cannot be merged without changing those strings.
                        io.offlineCmdList.Add("40003EF");
                        // cmd 2 : SET_DO_SAFE_VALUE
                        io.offlineTitleList.Add("SET_DO_SAFE_VALUE");
                        io.offlineCmdList.Add("7E5S21F");
                        // cmd 3 : DO_POWER_ON_VALUE
                        io.offlineTitleList.Add("DO_POWER_ON_VALUE");
                        io.offlineCmdList.Add("40003EF");
                        // cmd 4 : SET_DO_POWER_ON_VALUE
                        io.offlineTitleList.Add("SET_DO_POWER_ON_VALUE");
                        // The SET_ literals for safe and power-on differ only in the character
                        // before 21F. The mixed section uses the same pair.
                        io.offlineCmdList.Add("7E5P21F");
                        // cmd 5 : SET_WDT_STATUS_TIMER
                        io.offlineTitleList.Add("SET_WDT_STATUS_TIMER");
                        io.offlineCmdList.Add("7E30FF21F");
                        // cmd 6 : CLEAR_WDT_FLAG
                        io.offlineTitleList.Add("CLEAR_WDT_FLAG");
                        io.offlineCmdList.Add("7E121F");
                        // cmd 7 : RESPONSE_DELAY_TIME
                        io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                        // Index 7, the last of eight entries for tC8 and tR5.
                        io.offlineCmdList.Add("7ERD0021W");
                        #endregion
                        break;
                    }
                    
                // Eight IDs share this section, and its length depends on the module. Seven fixed
                // commands fill indexes 0 to 6. DI_REVERSE is added only when both
                // supportedProtocol and module.diCh are above zero, and RESPONSE_DELAY_TIME always
                // comes last. When the condition holds, the lists have nine entries with
                // RESPONSE_DELAY_TIME at index 8; otherwise they have eight, with it at index 7.
                case "tP4A4": case "tP4C4": case "tZT-P4C4": case "tP3R3":
                case "tPD3R3": case "tP2POR2": case "tP2R2": case "tP3POR3":
                    {
                        #region Ch 4-Ch DO/Relays, 4-Ch DI/DO, 4-Ch DI/Relays, 3-Ch DI/Relays, 8-Ch DI/DO/Relay Mixed
                        // cmd 0 : MODULE_CONFIG
                        io.hasOfflineCmdList = true;
                        io.offlineTitleList.Add("MODULE_CONFIG");
                        // The same MODULE_CONFIG literal is used by tC8 and tR5. The differences
                        // between the two label groups start at index 1.
                        io.offlineCmdList.Add("2501400A0021F");  
                        // cmd 1 : DO_SAFE_VALUE
                        io.offlineTitleList.Add("DO_SAFE_VALUE");
                        // The value literal here is one character shorter than in the tC8/tR5
                        // section. It is reused unchanged for DO_POWER_ON_VALUE at index 3.
                        io.offlineCmdList.Add("4003EF");
                        // cmd 2 : SET_DO_SAFE_VALUE
                        io.offlineTitleList.Add("SET_DO_SAFE_VALUE");
                        io.offlineCmdList.Add("7E5S21F");
                        // cmd 3 : DO_POWER_ON_VALUE
                        io.offlineTitleList.Add("DO_POWER_ON_VALUE");
                        io.offlineCmdList.Add("4003EF");
                        // cmd 4 : SET_DO_POWER_ON_VALUE
                        io.offlineTitleList.Add("SET_DO_POWER_ON_VALUE");
                        io.offlineCmdList.Add("7E5P21F");
                        // cmd 5 : SET_WDT_STATUS_TIMER
                        io.offlineTitleList.Add("SET_WDT_STATUS_TIMER");
                        io.offlineCmdList.Add("7E30FF21F");
                        // cmd 6 : CLEAR_WDT_FLAG
                        io.offlineTitleList.Add("CLEAR_WDT_FLAG");
                        io.offlineCmdList.Add("7E121F");
                        //--
                        if (io.supportedProtocol > 0 && io.module.diCh > 0)
                        {
                            // cmd 7 : DI_REVERSE
                            io.offlineTitleList.Add("DI_REVERSE");
                            // Example: a module here with diCh 4 and supportedProtocol 1 gets
                            // DI_REVERSE at index 7. With diCh 0, or supportedProtocol 0 or below,
                            // the entry is skipped and nothing takes its place. Both values are
                            // read from io at call time, so they must already be set when this
                            // method runs.
                            io.offlineCmdList.Add("7ED0021F");
                        }

                        // cmd 8 : RESPONSE_DELAY_TIME
                        io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                        // Appended whatever the condition above decided, so it is the final entry
                        // in both list shapes.
                        io.offlineCmdList.Add("7ERD0021W");
                        #endregion
                        break;
                    }
                    
                // Eleven commands. Analogue values come in pairs: the safe value at 3 then its
                // SET_ entry at 4, and the power-on value at 5 then its SET_ entry at 6. A DO
                // value at 7, the watchdog pair at 8 and 9, and RESPONSE_DELAY_TIME at 10 follow.
                case "tDA1P1R1":
                    {
                        #region tDA1P1R1 module
                        // cmd 0 : MODULE_CONFIG
                        io.hasOfflineCmdList = true;
                        io.offlineTitleList.Add("MODULE_CONFIG");
                        io.offlineCmdList.Add("2501000A0021F");
                        // cmd 1 : DI_REVERSE
                        io.offlineTitleList.Add("DI_REVERSE");
                        io.offlineCmdList.Add("7ED0021F");
                        // cmd 2 : CH0_SET_RANGE_SLEW
                        io.offlineTitleList.Add("CH0_SET_RANGE_SLEW");
                        // Only channel 0 has analogue entries in this section. There is no CH1
                        // counterpart anywhere in its list.
                        io.offlineCmdList.Add("24902021F");
                        // cmd 3 : CH0_AO_FOR_SAFE
                        io.offlineTitleList.Add("CH0_AO_FOR_SAFE");
                        // The safe value and the power-on value at index 5 use the same literal.
                        // Only their titles and the SET_ entries that follow them tell them apart.
                        io.offlineCmdList.Add("230+00.0003EF");
                        // cmd 4 : CH0_SET_AO_SAFE
                        io.offlineTitleList.Add("CH0_SET_AO_SAFE");
                        io.offlineCmdList.Add("7E5021F");
                        // cmd 5 : CH0_AO_FOR_POWER
                        io.offlineTitleList.Add("CH0_AO_FOR_POWER");
                        io.offlineCmdList.Add("230+00.0003EF");
                        // cmd 6 : CH0_SET_AO_POWER
                        io.offlineTitleList.Add("CH0_SET_AO_POWER");
                        // The power-on SET_ literal is shorter than the safe one at index 4 and
                        // uses a different prefix.
                        io.offlineCmdList.Add("244021F");
                        // cmd 7 : DO_POWER_ON_SAFE_VALUE
                        io.offlineTitleList.Add("DO_POWER_ON_SAFE_VALUE");
                        // The same title and literal appear in the tAD4P2C2 section at index 13.
                        io.offlineCmdList.Add("7E5000021F");
                        // cmd 8 : SET_WDT_STATUS_TIMER
                        io.offlineTitleList.Add("SET_WDT_STATUS_TIMER");
                        io.offlineCmdList.Add("7E30FF21F");
                        // cmd 9 : CLEAR_WDT_FLAG
                        io.offlineTitleList.Add("CLEAR_WDT_FLAG");
                        io.offlineCmdList.Add("7E121F");
                        // cmd 10 : RESPONSE_DELAY_TIME
                        io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                        io.offlineCmdList.Add("7ERD0021W");
                        #endregion
                        break;
                    }
                    
                // Forty-four commands. MODULE_CONFIG and CHANNEL_ENABLE_STATUS come at 0 and 1.
                // Eight input ranges sit at 2+n and eight temperature offsets at 10+n.
                // TEMPERATURE_FORMAT is at 18, twenty-four table values fill 19 to 42, and
                // RESPONSE_DELAY_TIME is at 43.
                case "tTH8":
                    {
                        #region 8-Ch Iso. Thermocouple
                        // cmd 0 : MODULE_CONFIG
                        io.hasOfflineCmdList = true;
                        io.offlineTitleList.Add("MODULE_CONFIG");
                        io.offlineCmdList.Add("2501000A0021F");
                        // cmd 1 : CHANNEL_ENABLE_STATUS
                        io.offlineTitleList.Add("CHANNEL_ENABLE_STATUS");
                        io.offlineCmdList.Add("245FF21F");
                        // cmd 2 : CH0_INPUT_RANGE
                        io.offlineTitleList.Add("CH0_INPUT_RANGE");
                        // The input-range literals differ only in the channel digit after 247C.
                        // For example, CH5 sits at 2+5 = 7.
                        io.offlineCmdList.Add("247C0R6021F");
                        // cmd 3 : CH1_INPUT_RANGE
                        io.offlineTitleList.Add("CH1_INPUT_RANGE");
                        io.offlineCmdList.Add("247C1R6021F");
                        // cmd 4 : CH2_INPUT_RANGE
                        io.offlineTitleList.Add("CH2_INPUT_RANGE");
                        io.offlineCmdList.Add("247C2R6021F");
                        // cmd 5 : CH3_INPUT_RANGE
                        io.offlineTitleList.Add("CH3_INPUT_RANGE");
                        io.offlineCmdList.Add("247C3R6021F");
                        // cmd 6 : CH4_INPUT_RANGE
                        io.offlineTitleList.Add("CH4_INPUT_RANGE");
                        io.offlineCmdList.Add("247C4R6021F");
                        // cmd 7 : CH5_INPUT_RANGE
                        io.offlineTitleList.Add("CH5_INPUT_RANGE");
                        io.offlineCmdList.Add("247C5R6021F");
                        // cmd 8 : CH6_INPUT_RANGE
                        io.offlineTitleList.Add("CH6_INPUT_RANGE");
                        io.offlineCmdList.Add("247C6R6021F");
                        // cmd 9 : CH7_INPUT_RANGE
                        io.offlineTitleList.Add("CH7_INPUT_RANGE");
                        io.offlineCmdList.Add("247C7R6021F");
                        // cmd 10 : CH0_TEMPERATURE_OFFSET
                        io.offlineTitleList.Add("CH0_TEMPERATURE_OFFSET");
                        // The offset literals differ only in the channel digit after 40A2C. For
                        // example, CH6 sits at 10+6 = 16.
                        io.offlineCmdList.Add("40A2C0T0021F");
                        // cmd 11 : CH1_TEMPERATURE_OFFSET
                        io.offlineTitleList.Add("CH1_TEMPERATURE_OFFSET");
                        io.offlineCmdList.Add("40A2C1T0021F");
                        // cmd 12 : CH2_TEMPERATURE_OFFSET
                        io.offlineTitleList.Add("CH2_TEMPERATURE_OFFSET");
                        io.offlineCmdList.Add("40A2C2T0021F");
                        // cmd 13 : CH3_TEMPERATURE_OFFSET
                        io.offlineTitleList.Add("CH3_TEMPERATURE_OFFSET");
                        io.offlineCmdList.Add("40A2C3T0021F");
                        // cmd 14 : CH4_TEMPERATURE_OFFSET
                        io.offlineTitleList.Add("CH4_TEMPERATURE_OFFSET");
                        io.offlineCmdList.Add("40A2C4T0021F");
                        // cmd 15 : CH5_TEMPERATURE_OFFSET
                        io.offlineTitleList.Add("CH5_TEMPERATURE_OFFSET");
                        io.offlineCmdList.Add("40A2C5T0021F");
                        // cmd 16 : CH6_TEMPERATURE_OFFSET
                        io.offlineTitleList.Add("CH6_TEMPERATURE_OFFSET");
                        io.offlineCmdList.Add("40A2C6T0021F");
                        // cmd 17 : CH7_TEMPERATURE_OFFSET
                        io.offlineTitleList.Add("CH7_TEMPERATURE_OFFSET");
                        io.offlineCmdList.Add("40A2C7T0021F");
                        // cmd 18 : TEMPERATURE_FORMAT
                        io.offlineTitleList.Add("TEMPERATURE_FORMAT");
                        // Index 18, between the per-channel offsets and the table values.
                        io.offlineCmdList.Add("7EDC21F");
                        // cmd 19 : T70_USER_DEFINE_VALUE_A
                        io.offlineTitleList.Add("T70_USER_DEFINE_VALUE_A");
                        // Three entries per table T70 to T77, in A, B, C order. The entry for
                        // table T7k and letter X sits at 19 + 3k + (0, 1 or 2 for A, B or C); for
                        // example, T73 B is 19 + 9 + 1 = 29. The A, B and C payloads are the same
                        // for every table, and only the digit after T7 changes.
                        io.offlineCmdList.Add("40SAT70C3A86F00B21F");
                        // cmd 20 : T70_USER_DEFINE_VALUE_B
                        io.offlineTitleList.Add("T70_USER_DEFINE_VALUE_B");
                        io.offlineCmdList.Add("40SBT70C397AB12C21F");
                        // cmd 21 : T70_USER_DEFINE_VALUE_C
                        io.offlineTitleList.Add("T70_USER_DEFINE_VALUE_C");
                        io.offlineCmdList.Add("40SCT70C3428615B21F");
                        // cmd 22 : T71_USER_DEFINE_VALUE_A
                        io.offlineTitleList.Add("T71_USER_DEFINE_VALUE_A");
                        io.offlineCmdList.Add("40SAT71C3A86F00B21F");
                        // cmd 23 : T71_USER_DEFINE_VALUE_B
                        io.offlineTitleList.Add("T71_USER_DEFINE_VALUE_B");
                        io.offlineCmdList.Add("40SBT71C397AB12C21F");
                        // cmd 24 : T71_USER_DEFINE_VALUE_C
                        io.offlineTitleList.Add("T71_USER_DEFINE_VALUE_C");
                        io.offlineCmdList.Add("40SCT71C3428615B21F");
                        // cmd 25 : T72_USER_DEFINE_VALUE_A
                        io.offlineTitleList.Add("T72_USER_DEFINE_VALUE_A");
                        io.offlineCmdList.Add("40SAT72C3A86F00B21F");
                        // cmd 26 : T72_USER_DEFINE_VALUE_B
                        io.offlineTitleList.Add("T72_USER_DEFINE_VALUE_B");
                        io.offlineCmdList.Add("40SBT72C397AB12C21F");
                        // cmd 27 : T72_USER_DEFINE_VALUE_C
                        io.offlineTitleList.Add("T72_USER_DEFINE_VALUE_C");
                        io.offlineCmdList.Add("40SCT72C3428615B21F");
                        // cmd 28 : T73_USER_DEFINE_VALUE_A
                        io.offlineTitleList.Add("T73_USER_DEFINE_VALUE_A");
                        io.offlineCmdList.Add("40SAT73C3A86F00B21F");
                        // cmd 29 : T73_USER_DEFINE_VALUE_B
                        io.offlineTitleList.Add("T73_USER_DEFINE_VALUE_B");
                        // Index 29 = 19 + 3·3 + 1, matching the worked position for T73 B.
                        io.offlineCmdList.Add("40SBT73C397AB12C21F");
                        // cmd 30 : T73_USER_DEFINE_VALUE_C
                        io.offlineTitleList.Add("T73_USER_DEFINE_VALUE_C");
                        io.offlineCmdList.Add("40SCT73C3428615B21F");
                        // cmd 31 : T74_USER_DEFINE_VALUE_A
                        io.offlineTitleList.Add("T74_USER_DEFINE_VALUE_A");
                        io.offlineCmdList.Add("40SAT74C3A86F00B21F");
                        // cmd 32 : T74_USER_DEFINE_VALUE_B
                        io.offlineTitleList.Add("T74_USER_DEFINE_VALUE_B");
                        io.offlineCmdList.Add("40SBT74C397AB12C21F");
                        // cmd 33 : T74_USER_DEFINE_VALUE_C
                        io.offlineTitleList.Add("T74_USER_DEFINE_VALUE_C");
                        io.offlineCmdList.Add("40SCT74C3428615B21F");
                        // cmd 34 : T75_USER_DEFINE_VALUE_A
                        io.offlineTitleList.Add("T75_USER_DEFINE_VALUE_A");
                        io.offlineCmdList.Add("40SAT75C3A86F00B21F");
                        // cmd 35 : T75_USER_DEFINE_VALUE_B
                        io.offlineTitleList.Add("T75_USER_DEFINE_VALUE_B");
                        io.offlineCmdList.Add("40SBT75C397AB12C21F");
                        // cmd 36 : T75_USER_DEFINE_VALUE_C
                        io.offlineTitleList.Add("T75_USER_DEFINE_VALUE_C");
                        io.offlineCmdList.Add("40SCT75C3428615B21F");
                        // cmd 37 : T76_USER_DEFINE_VALUE_A
                        io.offlineTitleList.Add("T76_USER_DEFINE_VALUE_A");
                        io.offlineCmdList.Add("40SAT76C3A86F00B21F");
                        // cmd 38 : T76_USER_DEFINE_VALUE_B
                        io.offlineTitleList.Add("T76_USER_DEFINE_VALUE_B");
                        io.offlineCmdList.Add("40SBT76C397AB12C21F");
                        // cmd 39 : T76_USER_DEFINE_VALUE_C
                        io.offlineTitleList.Add("T76_USER_DEFINE_VALUE_C");
                        io.offlineCmdList.Add("40SCT76C3428615B21F");
                        // cmd 40 : T77_USER_DEFINE_VALUE_A
                        io.offlineTitleList.Add("T77_USER_DEFINE_VALUE_A");
                        io.offlineCmdList.Add("40SAT77C3A86F00B21F");
                        // cmd 41 : T77_USER_DEFINE_VALUE_B
                        io.offlineTitleList.Add("T77_USER_DEFINE_VALUE_B");
                        io.offlineCmdList.Add("40SBT77C397AB12C21F");
                        // cmd 42 : T77_USER_DEFINE_VALUE_C
                        io.offlineTitleList.Add("T77_USER_DEFINE_VALUE_C");
                        // Index 42 = 19 + 3·7 + 2, the last table value.
                        io.offlineCmdList.Add("40SCT77C3428615B21F");
                        // cmd 43 : RESPONSE_DELAY_TIME
                        io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                        // Index 43, the last of 44 entries for tTH8.
                        io.offlineCmdList.Add("7ERD0021W");
                        #endregion
                        break;
                    }
                    
                // Seventeen commands. MODULE_CONFIG, CHANNEL_ENABLE_STATUS and DI_REVERSE come at
                // 0 to 2, and four input ranges at 3+n. Alarm settings exist only for CH0 and CH1:
                // modes at 7 and 8, low limits at 9 and 10, high limits at 11 and 12. The DO,
                // watchdog and RESPONSE_DELAY_TIME entries fill 13 to 16.
                case "tAD4P2C2":
                    {
                        #region 4-Ch V&I DI/TC/DO and 2-Ch AI
                        // cmd 0 : MODULE_CONFIG
                        io.hasOfflineCmdList = true;
                        io.offlineTitleList.Add("MODULE_CONFIG");
                        io.offlineCmdList.Add("2501000A0021F");
                        // cmd 1 : CHANNEL_ENABLE_STATUS
                        io.offlineTitleList.Add("CHANNEL_ENABLE_STATUS");
                        io.offlineCmdList.Add("2450F21F");
                        // cmd 2 : DI_REVERSE
                        io.offlineTitleList.Add("DI_REVERSE");
                        io.offlineCmdList.Add("7ED0021F");
                        // cmd 3 : CH0_INPUT_RANGE
                        io.offlineTitleList.Add("CH0_INPUT_RANGE");
                        // The input ranges reuse the tAD2 literal family and differ only in the
                        // channel digit after 247C.
                        io.offlineCmdList.Add("247C0R0821F");
                        // cmd 4 : CH1_INPUT_RANGE
                        io.offlineTitleList.Add("CH1_INPUT_RANGE");
                        io.offlineCmdList.Add("247C1R0821F");
                        // cmd 5 : CH2_INPUT_RANGE
                        io.offlineTitleList.Add("CH2_INPUT_RANGE");
                        io.offlineCmdList.Add("247C2R0821F");
                        // cmd 6 : CH3_INPUT_RANGE
                        io.offlineTitleList.Add("CH3_INPUT_RANGE");
                        io.offlineCmdList.Add("247C3R0821F");
                        // cmd 7 : CH0_ALARM_MODE
                        io.offlineTitleList.Add("CH0_ALARM_MODE");
                        // The two alarm-mode literals differ only in the channel digit before 21F.
                        io.offlineCmdList.Add("40DAC021F");
                        // cmd 8 : CH1_ALARM_MODE
                        io.offlineTitleList.Add("CH1_ALARM_MODE");
                        io.offlineCmdList.Add("40DAC121F");
                        // cmd 9 : CH0_LOW_ALARM_LIMIT
                        io.offlineTitleList.Add("CH0_LOW_ALARM_LIMIT");
                        // The low limits come before the high limits, each pair ordered CH0 then
                        // CH1. Each low literal differs from its high partner only in the
                        // two-letter prefix and the sign.
                        io.offlineCmdList.Add("40LO-10.000C021F");
                        // cmd 10 : CH1_LOW_ALARM_LIMIT
                        io.offlineTitleList.Add("CH1_LOW_ALARM_LIMIT");
                        io.offlineCmdList.Add("40LO-10.000C121F");
                        // cmd 11 : CH0_HIGH_ALARM_LIMIT
                        io.offlineTitleList.Add("CH0_HIGH_ALARM_LIMIT");
                        io.offlineCmdList.Add("40HI+10.000C021F");
                        // cmd 12 : CH1_HIGH_ALARM_LIMIT
                        io.offlineTitleList.Add("CH1_HIGH_ALARM_LIMIT");
                        io.offlineCmdList.Add("40HI+10.000C121F");

                        // cmd 13 : DO_POWER_ON_SAFE_VALUE
                        io.offlineTitleList.Add("DO_POWER_ON_SAFE_VALUE");
                        // Index 13. It is followed by the watchdog pair at 14 and 15.
                        io.offlineCmdList.Add("7E5000021F");
                        // cmd 14 : SET_WDT_STATUS_TIMER
                        io.offlineTitleList.Add("SET_WDT_STATUS_TIMER");
                        io.offlineCmdList.Add("7E30FF21F");
                        // cmd 15 : CLEAR_WDT_FLAG
                        io.offlineTitleList.Add("CLEAR_WDT_FLAG");
                        io.offlineCmdList.Add("7E121F");
                        // cmd 16 : RESPONSE_DELAY_TIME
                        io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                        // Index 16, the last of 17 entries for tAD4P2C2.
                        io.offlineCmdList.Add("7ERD0021W");
                        #endregion
                        break;
                    }
                    
                // Fifty-four commands and no MODULE_CONFIG. START_AA and CHECKSUM come at 0 and 1,
                // and COM2's baud rate, data bit and parity at 2 to 4. Seven setting groups
                // follow, each listing COM1 and COM3 to COM8. With p ports per group, group g
                // (baud rate 0 to alias 6) starts at 5 + g·p, and the list totals 5 + 7p. Here
                // that gives 54; COM5's stop bit is 5 + 3·7 + 3 = 29.
                case "7527":
                    {
                        #region 7527 pure module
                        // cmd 0 : START_AA
                        io.hasOfflineCmdList = true;
                        io.offlineTitleList.Add("START_AA");
                        // START_AA and CHECKSUM open all five 752x sections at the same two
                        // indexes, so indexes 0 and 1 mean the same commands for every one of
                        // them.
                        io.offlineCmdList.Add("24A0121F");
                        // cmd 1 : CHECKSUM
                        io.offlineTitleList.Add("CHECKSUM");
                        io.offlineCmdList.Add("24K021F");
                        // cmd 2 : COM2_BAUDRATE
                        io.offlineTitleList.Add("COM2_BAUDRATE");
                        // The COM2 literals differ from those of the other ports. COM2 also has no
                        // stop bit, transmit mode, delimiter or alias entries in any 752x section,
                        // which is why the grouped settings start at index 5.
                        io.offlineCmdList.Add("24B0960021F");
                        // cmd 3 : COM2_DATABIT
                        io.offlineTitleList.Add("COM2_DATABIT");
                        io.offlineCmdList.Add("24D0821F");
                        // cmd 4 : COM2_PARITY
                        io.offlineTitleList.Add("COM2_PARITY");
                        io.offlineCmdList.Add("24P0021F");
                        // cmd 5 : COM1_BAUDRATE
                        io.offlineTitleList.Add("COM1_BAUDRATE");
                        // Every port in a group uses the identical literal. The title at the same
                        // index is the only thing that tells COM1 from COM8, so the two lists must
                        // stay aligned.
                        io.offlineCmdList.Add("24B1960021F");
                        // cmd 6 : COM3_BAUDRATE
                        io.offlineTitleList.Add("COM3_BAUDRATE");
                        io.offlineCmdList.Add("24B1960021F");
                        // cmd 7 : COM4_BAUDRATE
                        io.offlineTitleList.Add("COM4_BAUDRATE");
                        io.offlineCmdList.Add("24B1960021F");
                        // cmd 8 : COM5_BAUDRATE
                        io.offlineTitleList.Add("COM5_BAUDRATE");
                        io.offlineCmdList.Add("24B1960021F");
                        // cmd 9 : COM6_BAUDRATE
                        io.offlineTitleList.Add("COM6_BAUDRATE");
                        io.offlineCmdList.Add("24B1960021F");
                        // cmd 10 : COM7_BAUDRATE
                        io.offlineTitleList.Add("COM7_BAUDRATE");
                        io.offlineCmdList.Add("24B1960021F");
                        // cmd 11 : COM8_BAUDRATE
                        io.offlineTitleList.Add("COM8_BAUDRATE");
                        io.offlineCmdList.Add("24B1960021F");
                        // cmd 12 : COM1_DATABIT
                        io.offlineTitleList.Add("COM1_DATABIT");
                        io.offlineCmdList.Add("24D1821F");
                        // cmd 13 : COM3_DATABIT
                        io.offlineTitleList.Add("COM3_DATABIT");
                        io.offlineCmdList.Add("24D1821F");
                        // cmd 14 : COM4_DATABIT
                        io.offlineTitleList.Add("COM4_DATABIT");
                        io.offlineCmdList.Add("24D1821F");
                        // cmd 15 : COM5_DATABIT
                        io.offlineTitleList.Add("COM5_DATABIT");
                        io.offlineCmdList.Add("24D1821F");
                        // cmd 16 : COM6_DATABIT
                        io.offlineTitleList.Add("COM6_DATABIT");
                        io.offlineCmdList.Add("24D1821F");
                        // cmd 17 : COM7_DATABIT
                        io.offlineTitleList.Add("COM7_DATABIT");
                        io.offlineCmdList.Add("24D1821F");
                        // cmd 18 : COM8_DATABIT
                        io.offlineTitleList.Add("COM8_DATABIT");
                        io.offlineCmdList.Add("24D1821F");
                        // cmd 19 : COM1_PARITY
                        io.offlineTitleList.Add("COM1_PARITY");
                        io.offlineCmdList.Add("24P1021F");
                        // cmd 20 : COM3_PARITY
                        io.offlineTitleList.Add("COM3_PARITY");
                        io.offlineCmdList.Add("24P1021F");
                        // cmd 21 : COM4_PARITY
                        io.offlineTitleList.Add("COM4_PARITY");
                        io.offlineCmdList.Add("24P1021F");
                        // cmd 22 : COM5_PARITY
                        io.offlineTitleList.Add("COM5_PARITY");
                        io.offlineCmdList.Add("24P1021F");
                        // cmd 23 : COM6_PARITY
                        io.offlineTitleList.Add("COM6_PARITY");
                        io.offlineCmdList.Add("24P1021F");
                        // cmd 24 : COM7_PARITY
                        io.offlineTitleList.Add("COM7_PARITY");
                        io.offlineCmdList.Add("24P1021F");
                        // cmd 25 : COM8_PARITY
                        io.offlineTitleList.Add("COM8_PARITY");
                        io.offlineCmdList.Add("24P1021F");
                        // cmd 26 : COM1_STOPBIT
                        io.offlineTitleList.Add("COM1_STOPBIT");
                        // Group 3, the stop bits, starts at 5 + 3·7 = 26.
                        io.offlineCmdList.Add("24O1121F");
                        // cmd 27 : COM3_STOPBIT
                        io.offlineTitleList.Add("COM3_STOPBIT");
                        io.offlineCmdList.Add("24O1121F");
                        // cmd 28 : COM4_STOPBIT
                        io.offlineTitleList.Add("COM4_STOPBIT");
                        io.offlineCmdList.Add("24O1121F");
                        // cmd 29 : COM5_STOPBIT
                        io.offlineTitleList.Add("COM5_STOPBIT");
                        io.offlineCmdList.Add("24O1121F");
                        // cmd 30 : COM6_STOPBIT
                        io.offlineTitleList.Add("COM6_STOPBIT");
                        io.offlineCmdList.Add("24O1121F");
                        // cmd 31 : COM7_STOPBIT
                        io.offlineTitleList.Add("COM7_STOPBIT");
                        io.offlineCmdList.Add("24O1121F");
                        // cmd 32 : COM8_STOPBIT
                        io.offlineTitleList.Add("COM8_STOPBIT");
                        io.offlineCmdList.Add("24O1121F");
                        // cmd 33 : COM1_TRANSMIT_MODE
                        io.offlineTitleList.Add("COM1_TRANSMIT_MODE");
                        io.offlineCmdList.Add("24T1421F");
                        // cmd 34 : COM3_TRANSMIT_MODE
                        io.offlineTitleList.Add("COM3_TRANSMIT_MODE");
                        io.offlineCmdList.Add("24T1421F");
                        // cmd 35 : COM4_TRANSMIT_MODE
                        io.offlineTitleList.Add("COM4_TRANSMIT_MODE");
                        io.offlineCmdList.Add("24T1421F");
                        // cmd 36 : COM5_TRANSMIT_MODE
                        io.offlineTitleList.Add("COM5_TRANSMIT_MODE");
                        io.offlineCmdList.Add("24T1421F");
                        // cmd 37 : COM6_TRANSMIT_MODE
                        io.offlineTitleList.Add("COM6_TRANSMIT_MODE");
                        io.offlineCmdList.Add("24T1421F");
                        // cmd 38 : COM7_TRANSMIT_MODE
                        io.offlineTitleList.Add("COM7_TRANSMIT_MODE");
                        io.offlineCmdList.Add("24T1421F");
                        // cmd 39 : COM8_TRANSMIT_MODE
                        io.offlineTitleList.Add("COM8_TRANSMIT_MODE");
                        io.offlineCmdList.Add("24T1421F");
                        // cmd 40 : COM1_DELIMITER
                        io.offlineTitleList.Add("COM1_DELIMITER");
                        // Group 5, the delimiters, starts at 5 + 5·7 = 40.
                        io.offlineCmdList.Add("24C:21F");
                        // cmd 41 : COM3_DELIMITER
                        io.offlineTitleList.Add("COM3_DELIMITER");
                        io.offlineCmdList.Add("24C:21F");
                        // cmd 42 : COM4_DELIMITER
                        io.offlineTitleList.Add("COM4_DELIMITER");
                        io.offlineCmdList.Add("24C:21F");
                        // cmd 43 : COM5_DELIMITER
                        io.offlineTitleList.Add("COM5_DELIMITER");
                        io.offlineCmdList.Add("24C:21F");
                        // cmd 44 : COM6_DELIMITER
                        io.offlineTitleList.Add("COM6_DELIMITER");
                        io.offlineCmdList.Add("24C:21F");
                        // cmd 45 : COM7_DELIMITER
                        io.offlineTitleList.Add("COM7_DELIMITER");
                        io.offlineCmdList.Add("24C:21F");
                        // cmd 46 : COM8_DELIMITER
                        io.offlineTitleList.Add("COM8_DELIMITER");
                        io.offlineCmdList.Add("24C:21F");
                        // cmd 47 : COM1_ALIAS
                        io.offlineTitleList.Add("COM1_ALIAS");
                        // The alias literals differ only in the digit just before the closing 21F.
                        // It runs 1 to 7 in the order the ports are listed (COM1, COM3 to COM8),
                        // so COM3 carries 2 and COM8 carries 7.
                        io.offlineCmdList.Add("246LANNOTRA-752N-121F");
                        // cmd 48 : COM3_ALIAS
                        io.offlineTitleList.Add("COM3_ALIAS");
                        io.offlineCmdList.Add("246LANNOTRA-752N-221F");
                        // cmd 49 : COM4_ALIAS
                        io.offlineTitleList.Add("COM4_ALIAS");
                        io.offlineCmdList.Add("246LANNOTRA-752N-321F");
                        // cmd 50 : COM5_ALIAS
                        io.offlineTitleList.Add("COM5_ALIAS");
                        io.offlineCmdList.Add("246LANNOTRA-752N-421F");
                        // cmd 51 : COM6_ALIAS
                        io.offlineTitleList.Add("COM6_ALIAS");
                        io.offlineCmdList.Add("246LANNOTRA-752N-521F");
                        // cmd 52 : COM7_ALIAS
                        io.offlineTitleList.Add("COM7_ALIAS");
                        io.offlineCmdList.Add("246LANNOTRA-752N-621F");
                        // cmd 53 : COM8_ALIAS
                        io.offlineTitleList.Add("COM8_ALIAS");
                        // Index 53 = 5 + 6·7 + 6, the last alias and the last of 54 entries.
                        io.offlineCmdList.Add("246LANNOTRA-752N-721F");
                        #endregion
                        break;
                    }
                    
                // Same pattern as 7527 with four ports per group (COM1, COM3 to COM5), so p = 4
                // and the list totals 5 + 28 = 33. For example, COM5's alias is 5 + 6·4 + 3 = 32.
                case "7524":
                    {
                        #region 7524 pure module
                        // cmd 0 : START_AA
                        io.hasOfflineCmdList = true;
                        io.offlineTitleList.Add("START_AA");
                        io.offlineCmdList.Add("24A0121F");
                        // cmd 1 : CHECKSUM
                        io.offlineTitleList.Add("CHECKSUM");
                        io.offlineCmdList.Add("24K021F");
                        // cmd 2 : COM2_BAUDRATE
                        io.offlineTitleList.Add("COM2_BAUDRATE");
                        io.offlineCmdList.Add("24B0960021F");
                        // cmd 3 : COM2_DATABIT
                        io.offlineTitleList.Add("COM2_DATABIT");
                        io.offlineCmdList.Add("24D0821F");
                        // cmd 4 : COM2_PARITY
                        io.offlineTitleList.Add("COM2_PARITY");
                        io.offlineCmdList.Add("24P0021F");
                        // cmd 5 : COM1_BAUDRATE
                        io.offlineTitleList.Add("COM1_BAUDRATE");
                        io.offlineCmdList.Add("24B1960021F");
                        // cmd 6 : COM3_BAUDRATE
                        io.offlineTitleList.Add("COM3_BAUDRATE");
                        io.offlineCmdList.Add("24B1960021F");
                        // cmd 7 : COM4_BAUDRATE
                        io.offlineTitleList.Add("COM4_BAUDRATE");
                        io.offlineCmdList.Add("24B1960021F");
                        // cmd 8 : COM5_BAUDRATE
                        io.offlineTitleList.Add("COM5_BAUDRATE");
                        io.offlineCmdList.Add("24B1960021F");
                        // cmd 9 : COM1_DATABIT
                        io.offlineTitleList.Add("COM1_DATABIT");
                        io.offlineCmdList.Add("24D1821F");
                        // cmd 10 : COM3_DATABIT
                        io.offlineTitleList.Add("COM3_DATABIT");
                        io.offlineCmdList.Add("24D1821F");
                        // cmd 11 : COM4_DATABIT
                        io.offlineTitleList.Add("COM4_DATABIT");
                        io.offlineCmdList.Add("24D1821F");
                        // cmd 12 : COM5_DATABIT
                        io.offlineTitleList.Add("COM5_DATABIT");
                        io.offlineCmdList.Add("24D1821F");
                        // cmd 13 : COM1_PARITY
                        io.offlineTitleList.Add("COM1_PARITY");
                        io.offlineCmdList.Add("24P1021F");
                        // cmd 14 : COM3_PARITY
                        io.offlineTitleList.Add("COM3_PARITY");
                        io.offlineCmdList.Add("24P1021F");
                        // cmd 15 : COM4_PARITY
                        io.offlineTitleList.Add("COM4_PARITY");
                        io.offlineCmdList.Add("24P1021F");
                        // cmd 16 : COM5_PARITY
                        io.offlineTitleList.Add("COM5_PARITY");
                        io.offlineCmdList.Add("24P1021F");
                        // cmd 17 : COM1_STOPBIT
                        io.offlineTitleList.Add("COM1_STOPBIT");
                        io.offlineCmdList.Add("24O1121F");
                        // cmd 18 : COM3_STOPBIT
                        io.offlineTitleList.Add("COM3_STOPBIT");
                        io.offlineCmdList.Add("24O1121F");
                        // cmd 19 : COM4_STOPBIT
                        io.offlineTitleList.Add("COM4_STOPBIT");
                        io.offlineCmdList.Add("24O1121F");
                        // cmd 20 : COM5_STOPBIT
                        io.offlineTitleList.Add("COM5_STOPBIT");
                        io.offlineCmdList.Add("24O1121F");
                        // cmd 21 : COM1_TRANSMIT_MODE
                        io.offlineTitleList.Add("COM1_TRANSMIT_MODE");
                        io.offlineCmdList.Add("24T1421F");
                        // cmd 22 : COM3_TRANSMIT_MODE
                        io.offlineTitleList.Add("COM3_TRANSMIT_MODE");
                        io.offlineCmdList.Add("24T1421F");
                        // cmd 23 : COM4_TRANSMIT_MODE
                        io.offlineTitleList.Add("COM4_TRANSMIT_MODE");
                        io.offlineCmdList.Add("24T1421F");
                        // cmd 24 : COM5_TRANSMIT_MODE
                        io.offlineTitleList.Add("COM5_TRANSMIT_MODE");
                        io.offlineCmdList.Add("24T1421F");
                        // cmd 25 : COM1_DELIMITER
                        io.offlineTitleList.Add("COM1_DELIMITER");
                        io.offlineCmdList.Add("24C:21F");
                        // cmd 26 : COM3_DELIMITER
                        io.offlineTitleList.Add("COM3_DELIMITER");
                        io.offlineCmdList.Add("24C:21F");
                        // cmd 27 : COM4_DELIMITER
                        io.offlineTitleList.Add("COM4_DELIMITER");
                        io.offlineCmdList.Add("24C:21F");
                        // cmd 28 : COM5_DELIMITER
                        io.offlineTitleList.Add("COM5_DELIMITER");
                        io.offlineCmdList.Add("24C:21F");
                        // cmd 29 : COM1_ALIAS
                        io.offlineTitleList.Add("COM1_ALIAS");
                        // Group 6 starts at 5 + 6·4 = 29. The alias digits run 1 to 4 across COM1,
                        // COM3, COM4 and COM5.
                        io.offlineCmdList.Add("246LANNOTRA-752N-121F");
                        // cmd 30 : COM3_ALIAS
                        io.offlineTitleList.Add("COM3_ALIAS");
                        io.offlineCmdList.Add("246LANNOTRA-752N-221F");
                        // cmd 31 : COM4_ALIAS
                        io.offlineTitleList.Add("COM4_ALIAS");
                        io.offlineCmdList.Add("246LANNOTRA-752N-321F");
                        // cmd 32 : COM5_ALIAS
                        io.offlineTitleList.Add("COM5_ALIAS");
                        io.offlineCmdList.Add("246LANNOTRA-752N-421F");
                        #endregion
                        break;
                    }
                    
                // Three ports per group (COM1, COM3, COM4), so p = 3 and the list totals 5 + 21 =
                // 26. For example, COM4's transmit mode is 5 + 4·3 + 2 = 19.
                case "7523":
                    {
                        #region 7523 pure module
                        // cmd 0 : START_AA
                        io.hasOfflineCmdList = true;
                        io.offlineTitleList.Add("START_AA");
                        io.offlineCmdList.Add("24A0121F");
                        // cmd 1 : CHECKSUM
                        io.offlineTitleList.Add("CHECKSUM");
                        io.offlineCmdList.Add("24K021F");
                        // cmd 2 : COM2_BAUDRATE
                        io.offlineTitleList.Add("COM2_BAUDRATE");
                        io.offlineCmdList.Add("24B0960021F");
                        // cmd 3 : COM2_DATABIT
                        io.offlineTitleList.Add("COM2_DATABIT");
                        io.offlineCmdList.Add("24D0821F");
                        // cmd 4 : COM2_PARITY
                        io.offlineTitleList.Add("COM2_PARITY");
                        io.offlineCmdList.Add("24P0021F");
                        // cmd 5 : COM1_BAUDRATE
                        io.offlineTitleList.Add("COM1_BAUDRATE");
                        io.offlineCmdList.Add("24B1960021F");
                        // cmd 6 : COM3_BAUDRATE
                        io.offlineTitleList.Add("COM3_BAUDRATE");
                        io.offlineCmdList.Add("24B1960021F");
                        // cmd 7 : COM4_BAUDRATE
                        io.offlineTitleList.Add("COM4_BAUDRATE");
                        io.offlineCmdList.Add("24B1960021F");
                        // cmd 8 : COM1_DATABIT
                        io.offlineTitleList.Add("COM1_DATABIT");
                        io.offlineCmdList.Add("24D1821F");
                        // cmd 9 : COM3_DATABIT
                        io.offlineTitleList.Add("COM3_DATABIT");
                        io.offlineCmdList.Add("24D1821F");
                        // cmd 10 : COM4_DATABIT
                        io.offlineTitleList.Add("COM4_DATABIT");
                        io.offlineCmdList.Add("24D1821F");
                        // cmd 11 : COM1_PARITY
                        io.offlineTitleList.Add("COM1_PARITY");
                        io.offlineCmdList.Add("24P1021F");
                        // cmd 12 : COM3_PARITY
                        io.offlineTitleList.Add("COM3_PARITY");
                        io.offlineCmdList.Add("24P1021F");
                        // cmd 13 : COM4_PARITY
                        io.offlineTitleList.Add("COM4_PARITY");
                        io.offlineCmdList.Add("24P1021F");
                        // cmd 14 : COM1_STOPBIT
                        io.offlineTitleList.Add("COM1_STOPBIT");
                        io.offlineCmdList.Add("24O1121F");
                        // cmd 15 : COM3_STOPBIT
                        io.offlineTitleList.Add("COM3_STOPBIT");
                        io.offlineCmdList.Add("24O1121F");
                        // cmd 16 : COM4_STOPBIT
                        io.offlineTitleList.Add("COM4_STOPBIT");
                        io.offlineCmdList.Add("24O1121F");
                        // cmd 17 : COM1_TRANSMIT_MODE
                        io.offlineTitleList.Add("COM1_TRANSMIT_MODE");
                        io.offlineCmdList.Add("24T1421F");
                        // cmd 18 : COM3_TRANSMIT_MODE
                        io.offlineTitleList.Add("COM3_TRANSMIT_MODE");
                        io.offlineCmdList.Add("24T1421F");
                        // cmd 19 : COM4_TRANSMIT_MODE
                        io.offlineTitleList.Add("COM4_TRANSMIT_MODE");
                        io.offlineCmdList.Add("24T1421F");
                        // cmd 20 : COM1_DELIMITER
                        io.offlineTitleList.Add("COM1_DELIMITER");
                        io.offlineCmdList.Add("24C:21F");
                        // cmd 21 : COM3_DELIMITER
                        io.offlineTitleList.Add("COM3_DELIMITER");
                        io.offlineCmdList.Add("24C:21F");
                        // cmd 22 : COM4_DELIMITER
                        io.offlineTitleList.Add("COM4_DELIMITER");
                        io.offlineCmdList.Add("24C:21F");
                        // cmd 23 : COM1_ALIAS
                        io.offlineTitleList.Add("COM1_ALIAS");
                        // Group 6 starts at 5 + 6·3 = 23, and the last alias is index 25.
                        io.offlineCmdList.Add("246LANNOTRA-752N-121F");
                        // cmd 24 : COM3_ALIAS
                        io.offlineTitleList.Add("COM3_ALIAS");
                        io.offlineCmdList.Add("246LANNOTRA-752N-221F");
                        // cmd 25 : COM4_ALIAS
                        io.offlineTitleList.Add("COM4_ALIAS");
                        io.offlineCmdList.Add("246LANNOTRA-752N-321F");
                        #endregion
                        break;
                    }
                    
                // Two ports per group (COM1, COM3), so p = 2 and the list totals 5 + 14 = 19. For
                // example, COM3's delimiter is 5 + 5·2 + 1 = 16.
                case "7522":
                    {
                        #region 7522 pure module
                        // cmd 0 : START_AA
                        io.hasOfflineCmdList = true;
                        io.offlineTitleList.Add("START_AA");
                        io.offlineCmdList.Add("24A0121F");
                        // cmd 1 : CHECKSUM
                        io.offlineTitleList.Add("CHECKSUM");
                        io.offlineCmdList.Add("24K021F");
                        // cmd 2 : COM2_BAUDRATE
                        io.offlineTitleList.Add("COM2_BAUDRATE");
                        io.offlineCmdList.Add("24B0960021F");
                        // cmd 3 : COM2_DATABIT
                        io.offlineTitleList.Add("COM2_DATABIT");
                        io.offlineCmdList.Add("24D0821F");
                        // cmd 4 : COM2_PARITY
                        io.offlineTitleList.Add("COM2_PARITY");
                        io.offlineCmdList.Add("24P0021F");
                        // cmd 5 : COM1_BAUDRATE
                        io.offlineTitleList.Add("COM1_BAUDRATE");
                        io.offlineCmdList.Add("24B1960021F");
                        // cmd 6 : COM3_BAUDRATE
                        io.offlineTitleList.Add("COM3_BAUDRATE");
                        io.offlineCmdList.Add("24B1960021F");
                        // cmd 7 : COM1_DATABIT
                        io.offlineTitleList.Add("COM1_DATABIT");
                        io.offlineCmdList.Add("24D1821F");
                        // cmd 8 : COM3_DATABIT
                        io.offlineTitleList.Add("COM3_DATABIT");
                        io.offlineCmdList.Add("24D1821F");
                        // cmd 9 : COM1_PARITY
                        io.offlineTitleList.Add("COM1_PARITY");
                        io.offlineCmdList.Add("24P1021F");
                        // cmd 10 : COM3_PARITY
                        io.offlineTitleList.Add("COM3_PARITY");
                        io.offlineCmdList.Add("24P1021F");
                        // cmd 11 : COM1_STOPBIT
                        io.offlineTitleList.Add("COM1_STOPBIT");
                        io.offlineCmdList.Add("24O1121F");
                        // cmd 12 : COM3_STOPBIT
                        io.offlineTitleList.Add("COM3_STOPBIT");
                        io.offlineCmdList.Add("24O1121F");
                        // cmd 13 : COM1_TRANSMIT_MODE
                        io.offlineTitleList.Add("COM1_TRANSMIT_MODE");
                        io.offlineCmdList.Add("24T1421F");
                        // cmd 14 : COM3_TRANSMIT_MODE
                        io.offlineTitleList.Add("COM3_TRANSMIT_MODE");
                        io.offlineCmdList.Add("24T1421F");
                        // cmd 15 : COM1_DELIMITER
                        io.offlineTitleList.Add("COM1_DELIMITER");
                        io.offlineCmdList.Add("24C:21F");
                        // cmd 16 : COM3_DELIMITER
                        io.offlineTitleList.Add("COM3_DELIMITER");
                        io.offlineCmdList.Add("24C:21F");
                        // cmd 17 : COM1_ALIAS
                        io.offlineTitleList.Add("COM1_ALIAS");
                        io.offlineCmdList.Add("246LANNOTRA-752N-121F");
                        // cmd 18 : COM3_ALIAS
                        io.offlineTitleList.Add("COM3_ALIAS");
                        // Index 18 = 5 + 6·2 + 1, the last of 19 entries.
                        io.offlineCmdList.Add("246LANNOTRA-752N-221F");
                        #endregion
                        break;
                    }
                    
                // One port per group (COM1), so p = 1. The seven settings sit at consecutive
                // indexes 5 to 11, and the list has 12 entries.
                case "7521":
                    {
                        #region 7521 pure module
                        // cmd 0 : START_AA
                        io.hasOfflineCmdList = true;
                        io.offlineTitleList.Add("START_AA");
                        io.offlineCmdList.Add("24A0121F");
                        // cmd 1 : CHECKSUM
                        io.offlineTitleList.Add("CHECKSUM");
                        io.offlineCmdList.Add("24K021F");
                        // cmd 2 : COM2_BAUDRATE
                        io.offlineTitleList.Add("COM2_BAUDRATE");
                        io.offlineCmdList.Add("24B0960021F");
                        // cmd 3 : COM2_DATABIT
                        io.offlineTitleList.Add("COM2_DATABIT");
                        io.offlineCmdList.Add("24D0821F");
                        // cmd 4 : COM2_PARITY
                        io.offlineTitleList.Add("COM2_PARITY");
                        io.offlineCmdList.Add("24P0021F");
                        // cmd 5 : COM1_BAUDRATE
                        io.offlineTitleList.Add("COM1_BAUDRATE");
                        io.offlineCmdList.Add("24B1960021F");
                        // cmd 6 : COM1_DATABIT
                        io.offlineTitleList.Add("COM1_DATABIT");
                        io.offlineCmdList.Add("24D1821F");
                        // cmd 7 : COM1_PARITY
                        io.offlineTitleList.Add("COM1_PARITY");
                        io.offlineCmdList.Add("24P1021F");
                        // cmd 8 : COM1_STOPBIT
                        io.offlineTitleList.Add("COM1_STOPBIT");
                        io.offlineCmdList.Add("24O1121F");
                        // cmd 9 : COM1_TRANSMIT_MODE
                        io.offlineTitleList.Add("COM1_TRANSMIT_MODE");
                        io.offlineCmdList.Add("24T1421F");
                        // cmd 10 : COM1_DELIMITER
                        io.offlineTitleList.Add("COM1_DELIMITER");
                        io.offlineCmdList.Add("24C:21F");
                        // cmd 11 : COM1_ALIAS
                        io.offlineTitleList.Add("COM1_ALIAS");
                        // Index 11, the last entry. The alias literal matches COM1's in the other
                        // 752x sections.
                        io.offlineCmdList.Add("246LANNOTRA-752N-121F");
                        #endregion
                        break;
                    }
                    
                // Eight commands and no MODULE_CONFIG. Input ranges for channels 0 to 3 sit at
                // index n, and the AO power entries at 4+n; for example, CH2 power is 6.
                case "8024":
                    {
                        #region 8024 4-Ch AO remote module
                        // cmd 0 : CH0_INPUT_RANGE
                        io.hasOfflineCmdList = true;
                        io.offlineTitleList.Add("CH0_INPUT_RANGE");
                        // The four range literals differ only in the channel digit after 24S0C.
                        io.offlineCmdList.Add("24S0C0A330021F");
                        // cmd 1 : CH1_INPUT_RANGE
                        io.offlineTitleList.Add("CH1_INPUT_RANGE");
                        io.offlineCmdList.Add("24S0C1A330021F");
                        // cmd 2 : CH2_INPUT_RANGE
                        io.offlineTitleList.Add("CH2_INPUT_RANGE");
                        io.offlineCmdList.Add("24S0C2A330021F");
                        // cmd 3 : CH3_INPUT_RANGE
                        io.offlineTitleList.Add("CH3_INPUT_RANGE");
                        io.offlineCmdList.Add("24S0C3A330021F");
                        // cmd 4 : CH0_SET_AO_POWER
                        io.offlineTitleList.Add("CH0_SET_AO_POWER");
                        // The power literals keep the same channel digit position as the range
                        // literals and are shorter.
                        io.offlineCmdList.Add("24S0C0421F");
                        // cmd 5 : CH1_SET_AO_POWER
                        io.offlineTitleList.Add("CH1_SET_AO_POWER");
                        io.offlineCmdList.Add("24S0C1421F");
                        // cmd 6 : CH2_SET_AO_POWER
                        io.offlineTitleList.Add("CH2_SET_AO_POWER");
                        io.offlineCmdList.Add("24S0C2421F");
                        // cmd 7 : CH3_SET_AO_POWER
                        io.offlineTitleList.Add("CH3_SET_AO_POWER");
                        io.offlineCmdList.Add("24S0C3421F");
                        #endregion
                        break;
                    }
                    
                // Fourteen IDs across three label lines share these four commands, with no
                // RESPONSE_DELAY_TIME entry. Any change here applies to every one of them.
                case "8431": case "8831": case "8430": case "8830": case "8410":
                case "8411": case "8810": case "8811": case "8KE4": case "8KE8":
                case "iP-8811": case "iP-8411": case "iP-8441": case "iP-8841":
                    {
                        #region 8k module
                        // cmd 0 : MODULE_CONFIG
                        io.hasOfflineCmdList = true;
                        io.offlineTitleList.Add("MODULE_CONFIG");
                        // This MODULE_CONFIG literal is two characters shorter than those in the
                        // other sections.
                        io.offlineCmdList.Add("25000A0021F");
                        // cmd 1 : DI_REVERSE
                        io.offlineTitleList.Add("DI_REVERSE");
                        io.offlineCmdList.Add("7ED0021F");
                        // cmd 2 : SET_WDT_STATUS_TIMER
                        io.offlineTitleList.Add("SET_WDT_STATUS_TIMER");
                        // The watchdog timer literal differs from the one in the other sections
                        // that have a SET_WDT_STATUS_TIMER entry.
                        io.offlineCmdList.Add("7E30FA21F");
                        // cmd 3 : CLEAR_WDT_FLAG
                        io.offlineTitleList.Add("CLEAR_WDT_FLAG");
                        io.offlineCmdList.Add("7E121F");
                        #endregion
                        break;
                    }
                    
                // Three commands for one ID. Titles follow a Set8KConfig_n pattern, with
                // configuration n at index n.
                case "8093":
                    {
                        #region 8093 module
                        // cmd 0 : Set8KConfig_0
                        io.hasOfflineCmdList = true;
                        io.offlineTitleList.Add("Set8KConfig_0");
                        // The three literals differ only in the channel digit after 24S0C.
                        io.offlineCmdList.Add("24S0C0A010121F");
                        // cmd 1 : Set8KConfig_1
                        io.offlineTitleList.Add("Set8KConfig_1");
                        io.offlineCmdList.Add("24S0C1A010121F");
                        // cmd 2 : Set8KConfig_2
                        io.offlineTitleList.Add("Set8KConfig_2");
                        io.offlineCmdList.Add("24S0C2A010121F");
                        #endregion
                        break;
                    }
                    
                // Two commands: DO_POWER_ON at index 0 and DO_SAFE_VALUE at index 1.
                case "8055":
                    {
                        #region 8055 module
                        // cmd 0 : DO_POWER_ON
                        io.hasOfflineCmdList = true;
                        io.offlineTitleList.Add("DO_POWER_ON");
                        io.offlineCmdList.Add("7ES15P21F");
                        // cmd 1 : DO_SAFE_VALUE
                        io.offlineTitleList.Add("DO_SAFE_VALUE");
                        // Differs from the DO_POWER_ON literal only in the character before 21F.
                        io.offlineCmdList.Add("7ES15S21F");
                        #endregion
                        break;
                    }
            }
            

            // Skipped when no case label matched. In that case the freshly allocated lists stay
            // empty and cmdDescList is left untouched.
            if (io.hasOfflineCmdList)
            {
                // Emptied in place rather than replaced, so the list object already on io is
                // reused. It must exist before the call, since Clear is called on it directly.
                io.cmdDescList.Clear();
                // Runs once per command, so afterwards cmdDescList, offlineRecList and
                // offlineCmdStatus each hold exactly offlineCmdList.Count entries. That is 136 for
                // 608832, for example, and 8 or 9 for the mixed DI/DO section.
                foreach (string cmd in io.offlineCmdList)
                {
                    // One blank description per command keeps cmdDescList index-aligned with the
                    // title and command lists.
                    io.cmdDescList.Add("");
                    // offlineRecList was reallocated at the top, so these appends leave exactly
                    // one blank entry per command, with no leftovers from an earlier call.
                    io.offlineRecList.Add("");
                    // Every command starts with status -1. This method never assigns any other
                    // value.
                    io.offlineCmdStatus.Add(-1);
                }
            }

            // Equals the flag, so it is true exactly when a case label matched and the five lists
            // were filled together.
            return io.hasOfflineCmdList;
        }
    }
}
