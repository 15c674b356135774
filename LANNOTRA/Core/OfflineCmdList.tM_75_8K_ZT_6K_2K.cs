/*
 * Builds, for one IO module picked by its ID, an ordered table of named offline configuration
 * commands and stores it on the CIO object. An else-if chain compares io.module.ID with literal
 * IDs; the first branch that matches appends pairs of a title and a literal command string, in a
 * fixed order. Each title and its command are added on the same source line, so index i in
 * offlineTitleList names the command at index i in offlineCmdList. When a table was loaded, a
 * final pass gives every command a placeholder description, an empty record slot and a status of
 * -1, so all five lists share one index. An unknown ID leaves the lists empty and returns false.
 */
using System;
using System.Collections.Generic;

namespace LANNOTRA
{
    public static partial class OfflineCmdList
    {
        /// <summary>
        /// Returns io.hasOfflineCmdList. It is true only when a branch that sets the flag matched
        /// the ID. The RU-87Px/USB-87Px branch sets nothing, and an ID that matches no branch falls
        /// through the whole chain; both return false. Every call replaces the four offline lists
        /// with new empty ones before loading, so calling it twice for the same io does not leave
        /// duplicate entries. io.module.ID is used with no null check, so io.module and its ID must
        /// be set before the call; a null ID throws NullReferenceException at the first comparison.
        /// </summary>
        public static Boolean Load_tM_75_8K_ZT_6K_2K_OfflineCmd(ref CIO io, bool needNotify)
        {
            // The flag is reset first so that it reflects only the branch taken in this call. Each
            // branch that knows its module sets it back to true. Both the alignment pass at the
            // end and the return value depend on it. Without the reset, a stale true from an
            // earlier load would make an unknown ID look supported, and the alignment pass would
            // run over an empty command list.
            io.hasOfflineCmdList = false;

            // The status list is rebuilt empty here and filled only by the final loop, with one -1
            // for each command. If no branch matches, it stays at zero length. Callers then see an
            // empty list rather than statuses left over from an earlier module, which could be
            // longer or shorter than the new command list.
            io.offlineCmdStatus = new List<int>();
            // The record list is also recreated rather than cleared. The final loop gives it one
            // empty string per command, so its Count equals offlineCmdList.Count whenever the flag
            // is true, and it is zero otherwise.
            io.offlineRecList = new List<string>();
            // The command list receives the literal command strings in the order each branch adds
            // them. That order is the only key that links a command to its title, description,
            // record and status, because the other lists are filled by position.
            io.offlineCmdList = new List<String>();
            // The title list runs parallel to offlineCmdList. Every Add here is paired with an Add
            // to the command list on the same source line, which keeps the two counts equal.
            // Adding to one list without the other would shift every later title against its
            // command, and the final loop sizes the companion lists from offlineCmdList only.
            io.offlineTitleList = new List<String>();


            // Branches are tested top to bottom, and only the first matching ID is loaded. IDs
            // joined with || in one condition share a single table. Each test calls Equals against
            // literal text, so an ID spelled differently, or with extra characters, reaches no
            // table and the method returns false.
            if (io.module.ID.Equals("608532"))
            {
                // The 608532 table has five entries: MODULE_CONFIG, DI_REVERSE, FILTER_WIDTH,
                // DI_PERIOD_TIMEOUT and RESPONSE_DELAY_TIME, in that order. They take indices 0 to
                // 4 in every aligned list, so DI_PERIOD_TIMEOUT is always at index 3 for this
                // module.
                io.hasOfflineCmdList = true;

                //*===========================================================================*
                //| 可調整的參數                                                           	  |
                //*===========================================================================*
                io.offlineTitleList.Add("MODULE_CONFIG"); io.offlineCmdList.Add("2501000A0021F");
                //--------------------------------------------------------------------------
                //	DI反轉控制
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("DI_REVERSE"); io.offlineCmdList.Add("7ED0021F");
                //--------------------------------------------------------------------------
                //	DI Filter Width (0.1ms/Unit)
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("FILTER_WIDTH"); io.offlineCmdList.Add("7ESF000A21F");
                //--------------------------------------------------------------------------
                //	DI PERIOD_TIMEOUT (0.1ms/ Unit)
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("DI_PERIOD_TIMEOUT"); io.offlineCmdList.Add("7EPT006421F");
                //--------------------------------------------------------------------------
                //	RESPONSE DELAY TIME
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("RESPONSE_DELAY_TIME"); io.offlineCmdList.Add("7ERD0021F");
            }
            else if (io.module.ID.Equals("608832"))
            {
                // The 608832 table is the largest. It starts with MODULE_CONFIG, then lists 32
                // channels for each of four PWM settings: period, duty, pulse count and sync
                // state. The entries are grouped by setting, with channels 0 to 31 inside each
                // group, and not grouped by channel. SAVE_PWM and six more module-wide entries
                // follow. That makes 1 + 4 × 32 + 7 = 136 entries. For example, CH5_PWM_DUTY is at
                // index 1 + 32 + 5 = 38, and SAVE_PWM is at index 129. Adding a channel to one
                // group shifts every entry in the groups after it.
                io.hasOfflineCmdList = true;

                //*===========================================================================*
                //| 可調整的參數                                                           	  |
                //*===========================================================================*
                io.offlineTitleList.Add("MODULE_CONFIG"); io.offlineCmdList.Add("2501500A0021F");
                //--------------------------------------------------------------------------
                //	Channel 0 PWM PRIOD
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("CH0_PWM_PERIOD"); io.offlineCmdList.Add("24C00W000.0021F");
                //--------------------------------------------------------------------------
                //	Channel 1 PWM PRIOD
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("CH1_PWM_PERIOD"); io.offlineCmdList.Add("24C01W000.0021F");
                //--------------------------------------------------------------------------
                //	Channel 2 PWM PRIOD
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("CH2_PWM_PERIOD"); io.offlineCmdList.Add("24C02W000.0021F");
                //--------------------------------------------------------------------------
                //	Channel 3 PWM PRIOD
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("CH3_PWM_PERIOD"); io.offlineCmdList.Add("24C03W000.0021F");
                //--------------------------------------------------------------------------
                //	Channel 4 PWM PRIOD
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("CH4_PWM_PERIOD"); io.offlineCmdList.Add("24C04W000.0021F");
                //--------------------------------------------------------------------------
                //	Channel 5 PWM PRIOD
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("CH5_PWM_PERIOD"); io.offlineCmdList.Add("24C05W000.0021F");
                //--------------------------------------------------------------------------
                //	Channel 6 PWM PRIOD
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("CH6_PWM_PERIOD"); io.offlineCmdList.Add("24C06W000.0021F");
                //--------------------------------------------------------------------------
                //	Channel 7 PWM PRIOD
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("CH7_PWM_PERIOD"); io.offlineCmdList.Add("24C07W000.0021F");
                //--------------------------------------------------------------------------
                //	Channel 8 PWM PRIOD
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("CH8_PWM_PERIOD"); io.offlineCmdList.Add("24C08W000.0021F");
                //--------------------------------------------------------------------------
                //	Channel 9 PWM PRIOD
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("CH9_PWM_PERIOD"); io.offlineCmdList.Add("24C09W000.0021F");
                //--------------------------------------------------------------------------
                //	Channel 10 PWM PRIOD
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("CH10_PWM_PERIOD"); io.offlineCmdList.Add("24C0AW000.0021F");
                //--------------------------------------------------------------------------
                //	Channel 11 PWM PRIOD
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("CH11_PWM_PERIOD"); io.offlineCmdList.Add("24C0BW000.0021F");
                //--------------------------------------------------------------------------
                //	Channel 12 PWM PRIOD
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("CH12_PWM_PERIOD"); io.offlineCmdList.Add("24C0CW000.0021F");
                //--------------------------------------------------------------------------
                //	Channel 13 PWM PRIOD
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("CH13_PWM_PERIOD"); io.offlineCmdList.Add("24C0DW000.0021F");
                //--------------------------------------------------------------------------
                //	Channel 14 PWM PRIOD
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("CH14_PWM_PERIOD"); io.offlineCmdList.Add("24C0EW000.0021F");
                //--------------------------------------------------------------------------
                //	Channel 15 PWM PRIOD
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("CH15_PWM_PERIOD"); io.offlineCmdList.Add("24C0FW000.0021F");
                //--------------------------------------------------------------------------
                //	Channel 16 PWM PRIOD
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("CH16_PWM_PERIOD"); io.offlineCmdList.Add("24C10W000.0021F");
                //--------------------------------------------------------------------------
                //	Channel 17 PWM PRIOD
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("CH17_PWM_PERIOD"); io.offlineCmdList.Add("24C11W000.0021F");
                //--------------------------------------------------------------------------
                //	Channel 18 PWM PRIOD
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("CH18_PWM_PERIOD"); io.offlineCmdList.Add("24C12W000.0021F");
                //--------------------------------------------------------------------------
                //	Channel 19 PWM PRIOD
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("CH19_PWM_PERIOD"); io.offlineCmdList.Add("24C13W000.0021F");
                //--------------------------------------------------------------------------
                //	Channel 20 PWM PRIOD
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("CH20_PWM_PERIOD"); io.offlineCmdList.Add("24C14W000.0021F");
                //--------------------------------------------------------------------------
                //	Channel 21 PWM PRIOD
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("CH21_PWM_PERIOD"); io.offlineCmdList.Add("24C15W000.0021F");
                //--------------------------------------------------------------------------
                //	Channel 22 PWM PRIOD
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("CH22_PWM_PERIOD"); io.offlineCmdList.Add("24C16W000.0021F");
                //--------------------------------------------------------------------------
                //	Channel 23 PWM PRIOD
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("CH23_PWM_PERIOD"); io.offlineCmdList.Add("24C17W000.0021F");
                //--------------------------------------------------------------------------
                //	Channel 24 PWM PRIOD
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("CH24_PWM_PERIOD"); io.offlineCmdList.Add("24C18W000.0021F");
                //--------------------------------------------------------------------------
                //	Channel 25 PWM PRIOD
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("CH25_PWM_PERIOD"); io.offlineCmdList.Add("24C19W000.0021F");
                //--------------------------------------------------------------------------
                //	Channel 26 PWM PRIOD
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("CH26_PWM_PERIOD"); io.offlineCmdList.Add("24C1AW000.0021F");
                //--------------------------------------------------------------------------
                //	Channel 27 PWM PRIOD
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("CH27_PWM_PERIOD"); io.offlineCmdList.Add("24C1BW000.0021F");
                //--------------------------------------------------------------------------
                //	Channel 28 PWM PRIOD
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("CH28_PWM_PERIOD"); io.offlineCmdList.Add("24C1CW000.0021F");
                //--------------------------------------------------------------------------
                //	Channel 29 PWM PRIOD
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("CH29_PWM_PERIOD"); io.offlineCmdList.Add("24C1DW000.0021F");
                //--------------------------------------------------------------------------
                //	Channel 30 PWM PRIOD
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("CH30_PWM_PERIOD"); io.offlineCmdList.Add("24C1EW000.0021F");
                //--------------------------------------------------------------------------
                //	Channel 31 PWM PRIOD
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("CH31_PWM_PERIOD"); io.offlineCmdList.Add("24C1FW000.0021F");
                //--------------------------------------------------------------------------
                //	Channel 0 PWM DUTY
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("CH0_PWM_DUTY"); io.offlineCmdList.Add("24C00D00.021F");
                //--------------------------------------------------------------------------
                //	Channel 1 PWM DUTY
                //--------------------------------------------------------------------------

                io.offlineTitleList.Add("CH1_PWM_DUTY"); io.offlineCmdList.Add("24C01D00.021F");
                //--------------------------------------------------------------------------
                //	Channel 2 PWM DUTY
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("CH2_PWM_DUTY"); io.offlineCmdList.Add("24C02D00.021F");
                //--------------------------------------------------------------------------
                //	Channel 3 PWM DUTY
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("CH3_PWM_DUTY"); io.offlineCmdList.Add("24C03D00.021F");
                //--------------------------------------------------------------------------
                //	Channel 4 PWM DUTY
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("CH4_PWM_DUTY"); io.offlineCmdList.Add("24C04D00.021F");
                //--------------------------------------------------------------------------
                //	Channel 5 PWM DUTY
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("CH5_PWM_DUTY"); io.offlineCmdList.Add("24C05D00.021F");
                //--------------------------------------------------------------------------
                //	Channel 6 PWM DUTY
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("CH6_PWM_DUTY"); io.offlineCmdList.Add("24C06D00.021F");
                //--------------------------------------------------------------------------
                //	Channel 7 PWM DUTY
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("CH7_PWM_DUTY"); io.offlineCmdList.Add("24C07D00.021F");
                //--------------------------------------------------------------------------
                //	Channel 8 PWM DUTY
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("CH8_PWM_DUTY"); io.offlineCmdList.Add("24C08D00.021F");
                //--------------------------------------------------------------------------
                //	Channel 9 PWM DUTY
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("CH9_PWM_DUTY"); io.offlineCmdList.Add("24C09D00.021F");
                //--------------------------------------------------------------------------
                //	Channel 10 PWM DUTY
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("CH10_PWM_DUTY"); io.offlineCmdList.Add("24C0AD00.021F");
                //--------------------------------------------------------------------------
                //	Channel 11 PWM DUTY
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("CH11_PWM_DUTY"); io.offlineCmdList.Add("24C0BD00.021F");
                //--------------------------------------------------------------------------
                //	Channel 12 PWM DUTY
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("CH12_PWM_DUTY"); io.offlineCmdList.Add("24C0CD00.021F");
                //--------------------------------------------------------------------------
                //	Channel 13 PWM DUTY
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("CH13_PWM_DUTY"); io.offlineCmdList.Add("24C0DD00.021F");
                //--------------------------------------------------------------------------
                //	Channel 14 PWM DUTY
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("CH14_PWM_DUTY"); io.offlineCmdList.Add("24C0ED00.021F");
                //--------------------------------------------------------------------------
                //	Channel 15 PWM DUTY
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("CH15_PWM_DUTY"); io.offlineCmdList.Add("24C0FD00.021F");
                //--------------------------------------------------------------------------
                //	Channel 16 PWM DUTY
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("CH16_PWM_DUTY"); io.offlineCmdList.Add("24C10D00.021F");
                //--------------------------------------------------------------------------
                //	Channel 17 PWM DUTY
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("CH17_PWM_DUTY"); io.offlineCmdList.Add("24C11D00.021F");
                //--------------------------------------------------------------------------
                //	Channel 18 PWM DUTY
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("CH18_PWM_DUTY"); io.offlineCmdList.Add("24C12D00.021F");
                //--------------------------------------------------------------------------
                //	Channel 19 PWM DUTY
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("CH19_PWM_DUTY"); io.offlineCmdList.Add("24C13D00.021F");
                //--------------------------------------------------------------------------
                //	Channel 20 PWM DUTY
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("CH20_PWM_DUTY"); io.offlineCmdList.Add("24C14D00.021F");
                //--------------------------------------------------------------------------
                //	Channel 21 PWM DUTY
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("CH21_PWM_DUTY"); io.offlineCmdList.Add("24C15D00.021F");
                //--------------------------------------------------------------------------
                //	Channel 22 PWM DUTY
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("CH22_PWM_DUTY"); io.offlineCmdList.Add("24C16D00.021F");
                //--------------------------------------------------------------------------
                //	Channel 23 PWM DUTY
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("CH23_PWM_DUTY"); io.offlineCmdList.Add("24C17D00.021F");
                //--------------------------------------------------------------------------
                //	Channel 24 PWM DUTY
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("CH24_PWM_DUTY"); io.offlineCmdList.Add("24C18D00.021F");
                //--------------------------------------------------------------------------
                //	Channel 25 PWM DUTY
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("CH25_PWM_DUTY"); io.offlineCmdList.Add("24C19D00.021F");
                //--------------------------------------------------------------------------
                //	Channel 26 PWM DUTY
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("CH26_PWM_DUTY"); io.offlineCmdList.Add("24C1AD00.021F");
                //--------------------------------------------------------------------------
                //	Channel 27 PWM DUTY
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("CH27_PWM_DUTY"); io.offlineCmdList.Add("24C1BD00.021F");
                //--------------------------------------------------------------------------
                //	Channel 28 PWM DUTY
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("CH28_PWM_DUTY"); io.offlineCmdList.Add("24C1CD00.021F");
                //--------------------------------------------------------------------------
                //	Channel 29 PWM DUTY
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("CH29_PWM_DUTY"); io.offlineCmdList.Add("24C1DD00.021F");
                //--------------------------------------------------------------------------
                //	Channel 30 PWM DUTY
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("CH30_PWM_DUTY"); io.offlineCmdList.Add("24C1ED00.021F");
                //--------------------------------------------------------------------------
                //	Channel 31 PWM DUTY
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("CH31_PWM_DUTY"); io.offlineCmdList.Add("24C1FD00.021F");
                //--------------------------------------------------------------------------
                //	Channel 0 PWM PULSECNT
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("CH0_PWM_PULSECNT"); io.offlineCmdList.Add("24C00P000021F");
                //--------------------------------------------------------------------------
                //	Channel 1 PWM PULSECNT
                //--------------------------------------------------------------------------

                io.offlineTitleList.Add("CH1_PWM_PULSECNT"); io.offlineCmdList.Add("24C01P000021F");
                //--------------------------------------------------------------------------
                //	Channel 2 PWM PULSECNT
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("CH2_PWM_PULSECNT"); io.offlineCmdList.Add("24C02P000021F");
                //--------------------------------------------------------------------------
                //	Channel 3 PWM PULSECNT
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("CH3_PWM_PULSECNT"); io.offlineCmdList.Add("24C03P000021F");
                //--------------------------------------------------------------------------
                //	Channel 4 PWM PULSECNT
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("CH4_PWM_PULSECNT"); io.offlineCmdList.Add("24C04P000021F");
                //--------------------------------------------------------------------------
                //	Channel 5 PWM PULSECNT
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("CH5_PWM_PULSECNT"); io.offlineCmdList.Add("24C05P000021F");
                //--------------------------------------------------------------------------
                //	Channel 6 PWM PULSECNT
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("CH6_PWM_PULSECNT"); io.offlineCmdList.Add("24C06P000021F");
                //--------------------------------------------------------------------------
                //	Channel 7 PWM PULSECNT
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("CH7_PWM_PULSECNT"); io.offlineCmdList.Add("24C07P000021F");
                //--------------------------------------------------------------------------
                //	Channel 8 PWM PULSECNT
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("CH8_PWM_PULSECNT"); io.offlineCmdList.Add("24C08P000021F");
                //--------------------------------------------------------------------------
                //	Channel 9 PWM PULSECNT
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("CH9_PWM_PULSECNT"); io.offlineCmdList.Add("24C09P000021F");
                //--------------------------------------------------------------------------
                //	Channel 10 PWM PULSECNT
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("CH10_PWM_PULSECNT"); io.offlineCmdList.Add("24C0AP000021F");
                //--------------------------------------------------------------------------
                //	Channel 11 PWM PULSECNT
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("CH11_PWM_PULSECNT"); io.offlineCmdList.Add("24C0BP000021F");
                //--------------------------------------------------------------------------
                //	Channel 12 PWM PULSECNT
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("CH12_PWM_PULSECNT"); io.offlineCmdList.Add("24C0CP000021F");
                //--------------------------------------------------------------------------
                //	Channel 13 PWM PULSECNT
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("CH13_PWM_PULSECNT"); io.offlineCmdList.Add("24C0DP000021F");
                //--------------------------------------------------------------------------
                //	Channel 14 PWM PULSECNT
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("CH14_PWM_PULSECNT"); io.offlineCmdList.Add("24C0EP000021F");
                //--------------------------------------------------------------------------
                //	Channel 15 PWM PULSECNT
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("CH15_PWM_PULSECNT"); io.offlineCmdList.Add("24C0FP000021F");
                //--------------------------------------------------------------------------
                //	Channel 16 PWM PULSECNT
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("CH16_PWM_PULSECNT"); io.offlineCmdList.Add("24C10P000021F");
                //--------------------------------------------------------------------------
                //	Channel 17 PWM PULSECNT
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("CH17_PWM_PULSECNT"); io.offlineCmdList.Add("24C11P000021F");
                //--------------------------------------------------------------------------
                //	Channel 18 PWM PULSECNT
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("CH18_PWM_PULSECNT"); io.offlineCmdList.Add("24C12P000021F");
                //--------------------------------------------------------------------------
                //	Channel 19 PWM PULSECNT
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("CH19_PWM_PULSECNT"); io.offlineCmdList.Add("24C13P000021F");
                //--------------------------------------------------------------------------
                //	Channel 20 PWM PULSECNT
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("CH20_PWM_PULSECNT"); io.offlineCmdList.Add("24C14P000021F");
                //--------------------------------------------------------------------------
                //	Channel 21 PWM PULSECNT
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("CH21_PWM_PULSECNT"); io.offlineCmdList.Add("24C15P000021F");
                //--------------------------------------------------------------------------
                //	Channel 22 PWM PULSECNT
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("CH22_PWM_PULSECNT"); io.offlineCmdList.Add("24C16P000021F");
                //--------------------------------------------------------------------------
                //	Channel 23 PWM PULSECNT
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("CH23_PWM_PULSECNT"); io.offlineCmdList.Add("24C17P000021F");
                //--------------------------------------------------------------------------
                //	Channel 24 PWM PULSECNT
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("CH24_PWM_PULSECNT"); io.offlineCmdList.Add("24C18P000021F");
                //--------------------------------------------------------------------------
                //	Channel 25 PWM PULSECNT
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("CH25_PWM_PULSECNT"); io.offlineCmdList.Add("24C19P000021F");
                //--------------------------------------------------------------------------
                //	Channel 26 PWM PULSECNT
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("CH26_PWM_PULSECNT"); io.offlineCmdList.Add("24C1AP000021F");
                //--------------------------------------------------------------------------
                //	Channel 27 PWM PULSECNT
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("CH27_PWM_PULSECNT"); io.offlineCmdList.Add("24C1BP000021F");
                //--------------------------------------------------------------------------
                //	Channel 28 PWM PULSECNT
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("CH28_PWM_PULSECNT"); io.offlineCmdList.Add("24C1CP000021F");
                //--------------------------------------------------------------------------
                //	Channel 29 PWM PULSECNT
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("CH29_PWM_PULSECNT"); io.offlineCmdList.Add("24C1DP000021F");
                //--------------------------------------------------------------------------
                //	Channel 30 PWM PULSECNT
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("CH30_PWM_PULSECNT"); io.offlineCmdList.Add("24C1EP000021F");
                //--------------------------------------------------------------------------
                //	Channel 31 PWM PULSECNT
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("CH31_PWM_PULSECNT"); io.offlineCmdList.Add("24C1FP000021F");
                //--------------------------------------------------------------------------
                //	Channel 0 PWM SYNCSTATE
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("CH0_PWM_SYNCSTATE"); io.offlineCmdList.Add("24C00N0021F");
                //--------------------------------------------------------------------------
                //	Channel 1 PWM SYNCSTATE
                //--------------------------------------------------------------------------

                io.offlineTitleList.Add("CH1_PWM_SYNCSTATE"); io.offlineCmdList.Add("24C01N0021F");
                //--------------------------------------------------------------------------
                //	Channel 2 PWM SYNCSTATE
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("CH2_PWM_SYNCSTATE"); io.offlineCmdList.Add("24C02N0021F");
                //--------------------------------------------------------------------------
                //	Channel 3 PWM SYNCSTATE
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("CH3_PWM_SYNCSTATE"); io.offlineCmdList.Add("24C03N0021F");
                //--------------------------------------------------------------------------
                //	Channel 4 PWM SYNCSTATE
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("CH4_PWM_SYNCSTATE"); io.offlineCmdList.Add("24C04N0021F");
                //--------------------------------------------------------------------------
                //	Channel 5 PWM SYNCSTATE
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("CH5_PWM_SYNCSTATE"); io.offlineCmdList.Add("24C05N0021F");
                //--------------------------------------------------------------------------
                //	Channel 6 PWM SYNCSTATE
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("CH6_PWM_SYNCSTATE"); io.offlineCmdList.Add("24C06N0021F");
                //--------------------------------------------------------------------------
                //	Channel 7 PWM SYNCSTATE
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("CH7_PWM_SYNCSTATE"); io.offlineCmdList.Add("24C07N0021F");
                //--------------------------------------------------------------------------
                //	Channel 8 PWM SYNCSTATE
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("CH8_PWM_SYNCSTATE"); io.offlineCmdList.Add("24C08N0021F");
                //--------------------------------------------------------------------------
                //	Channel 9 PWM SYNCSTATE
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("CH9_PWM_SYNCSTATE"); io.offlineCmdList.Add("24C09N0021F");
                //--------------------------------------------------------------------------
                //	Channel 10 PWM SYNCSTATE
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("CH10_PWM_SYNCSTATE"); io.offlineCmdList.Add("24C0AN0021F");
                //--------------------------------------------------------------------------
                //	Channel 11 PWM SYNCSTATE
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("CH11_PWM_SYNCSTATE"); io.offlineCmdList.Add("24C0BN0021F");
                //--------------------------------------------------------------------------
                //	Channel 12 PWM SYNCSTATE
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("CH12_PWM_SYNCSTATE"); io.offlineCmdList.Add("24C0CN0021F");
                //--------------------------------------------------------------------------
                //	Channel 13 PWM SYNCSTATE
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("CH13_PWM_SYNCSTATE"); io.offlineCmdList.Add("24C0DN0021F");
                //--------------------------------------------------------------------------
                //	Channel 14 PWM SYNCSTATE
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("CH14_PWM_SYNCSTATE"); io.offlineCmdList.Add("24C0EN0021F");
                //--------------------------------------------------------------------------
                //	Channel 15 PWM SYNCSTATE
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("CH15_PWM_SYNCSTATE"); io.offlineCmdList.Add("24C0FN0021F");
                //--------------------------------------------------------------------------
                //	Channel 16 PWM SYNCSTATE
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("CH16_PWM_SYNCSTATE"); io.offlineCmdList.Add("24C10N0021F");
                //--------------------------------------------------------------------------
                //	Channel 17 PWM SYNCSTATE
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("CH17_PWM_SYNCSTATE"); io.offlineCmdList.Add("24C11N0021F");
                //--------------------------------------------------------------------------
                //	Channel 18 PWM SYNCSTATE
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("CH18_PWM_SYNCSTATE"); io.offlineCmdList.Add("24C12N0021F");
                //--------------------------------------------------------------------------
                //	Channel 19 PWM SYNCSTATE
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("CH19_PWM_SYNCSTATE"); io.offlineCmdList.Add("24C13N0021F");
                //--------------------------------------------------------------------------
                //	Channel 20 PWM SYNCSTATE
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("CH20_PWM_SYNCSTATE"); io.offlineCmdList.Add("24C14N0021F");
                //--------------------------------------------------------------------------
                //	Channel 21 PWM SYNCSTATE
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("CH21_PWM_SYNCSTATE"); io.offlineCmdList.Add("24C15N0021F");
                //--------------------------------------------------------------------------
                //	Channel 22 PWM SYNCSTATE
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("CH22_PWM_SYNCSTATE"); io.offlineCmdList.Add("24C16N0021F");
                //--------------------------------------------------------------------------
                //	Channel 23 PWM SYNCSTATE
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("CH23_PWM_SYNCSTATE"); io.offlineCmdList.Add("24C17N0021F");
                //--------------------------------------------------------------------------
                //	Channel 24 PWM SYNCSTATE
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("CH24_PWM_SYNCSTATE"); io.offlineCmdList.Add("24C18N0021F");
                //--------------------------------------------------------------------------
                //	Channel 25 PWM SYNCSTATE
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("CH25_PWM_SYNCSTATE"); io.offlineCmdList.Add("24C19N0021F");
                //--------------------------------------------------------------------------
                //	Channel 26 PWM SYNCSTATE
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("CH26_PWM_SYNCSTATE"); io.offlineCmdList.Add("24C1AN0021F");
                //--------------------------------------------------------------------------
                //	Channel 27 PWM SYNCSTATE
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("CH27_PWM_SYNCSTATE"); io.offlineCmdList.Add("24C1BN0021F");
                //--------------------------------------------------------------------------
                //	Channel 28 PWM SYNCSTATE
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("CH28_PWM_SYNCSTATE"); io.offlineCmdList.Add("24C1CN0021F");
                //--------------------------------------------------------------------------
                //	Channel 29 PWM SYNCSTATE
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("CH29_PWM_SYNCSTATE"); io.offlineCmdList.Add("24C1DN0021F");
                //--------------------------------------------------------------------------
                //	Channel 30 PWM SYNCSTATE
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("CH30_PWM_SYNCSTATE"); io.offlineCmdList.Add("24C1EN0021F");
                //--------------------------------------------------------------------------
                //	Channel 31 PWM SYNCSTATE
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("CH31_PWM_SYNCSTATE"); io.offlineCmdList.Add("24C1FN0021F");
                //--------------------------------------------------------------------------
                //	SAVE PWM SETTING
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("SAVE_PWM"); io.offlineCmdList.Add("24W21F");
                //--------------------------------------------------------------------------
                //	PWM_INVERSE_OPTION
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("PWM_INVERSE_OPTION"); io.offlineCmdList.Add("7ED0021F");
                //--------------------------------------------------------------------------
                //	PWM_SAFE_STATUS
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("PWM_SAFE_STATUS"); io.offlineCmdList.Add("7E6S0000000021F");
                //--------------------------------------------------------------------------
                //	PWM_POWERON_STATUS
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("PWM_POWERON_STATUS"); io.offlineCmdList.Add("7E6P0000000021F");
                //--------------------------------------------------------------------------
                //	SET_WDT_STATUS_TIMER (10ms/ Unit)
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("SET_WDT_STATUS_TIMER"); io.offlineCmdList.Add("7E30FF21F");
                //-------------------------------------------
                // Clear WDT STATUS Flag
                io.offlineTitleList.Add("CLEAR_WDT_FLAG"); io.offlineCmdList.Add("7E121F");
                //--------------------------------------------------------------------------
                //	RESPONSE DELAY TIME
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("RESPONSE_DELAY_TIME"); io.offlineCmdList.Add("7ERD0021W");
            }
            else if (io.module.ID.Equals("M2228CI"))
            {
                // The M2228CI table starts with MODULE_CONFIG. It then gives each of channels 0 to
                // 7 five entries: range/slew, safe output value, set safe, power-on output value
                // and set power-on. Four module-wide entries end it: watchdog timer, watchdog flag
                // clear, BATTERY_BACKUP_STATUS and RESPONSE_DELAY_TIME. That is 1 + 8 × 5 + 4 = 45
                // entries. Channel c starts at index 1 + 5c. For channel 2 that is 11, so
                // CH2_AO_FOR_SAFE is at 12 and CH2_SET_AO_SAFE at 13. In each channel the value
                // entry comes directly before its SET entry.
                io.hasOfflineCmdList = true;
                //*===========================================================================*
                //| 可調整的參數                                                           	  |
                //*===========================================================================*
                io.offlineTitleList.Add("MODULE_CONFIG"); io.offlineCmdList.Add("2501000A0021F");
                //----------------------------------------------------------
                //	"CH0_SET_RANGE_SLEW"
                io.offlineTitleList.Add("CH0_SET_RANGE_SLEW"); io.offlineCmdList.Add("24903021F");
                //--------------------------
                //	OUTPUT VALUE FOR SAFE
                //--------------------------
                io.offlineTitleList.Add("CH0_AO_FOR_SAFE"); io.offlineCmdList.Add("230+00.0003EF");
                //----------------------------------------------------------
                //	"CH0_SET_AO_SAFE"
                io.offlineTitleList.Add("CH0_SET_AO_SAFE"); io.offlineCmdList.Add("7E5021F");
                //--------------------------
                //	OUTPUT VALUE FOR POWER
                //--------------------------
                io.offlineTitleList.Add("CH0_AO_FOR_POWER"); io.offlineCmdList.Add("230+00.0003EF");
                //---------------------------------------------------------
                //	"CH0_SET_AO_POWER"
                io.offlineTitleList.Add("CH0_SET_AO_POWER"); io.offlineCmdList.Add("244021F");
                //----------------------------------------------------------
                //	"CH1_SET_RANGE_SLEW"
                io.offlineTitleList.Add("CH1_SET_RANGE_SLEW"); io.offlineCmdList.Add("24913021F");
                //--------------------------
                //	OUTPUT VALUE FOR SAFE
                //--------------------------
                io.offlineTitleList.Add("CH1_AO_FOR_SAFE"); io.offlineCmdList.Add("231+00.0003EF");
                //----------------------------------------------------------
                //	"CH1_SET_AO_SAFE"
                io.offlineTitleList.Add("CH1_SET_AO_SAFE"); io.offlineCmdList.Add("7E5121F");
                //--------------------------
                //	OUTPUT VALUE FOR POWER
                //--------------------------
                io.offlineTitleList.Add("CH1_AO_FOR_POWER"); io.offlineCmdList.Add("231+00.0003EF");
                //---------------------------------------------------------
                //	"CH1_SET_AO_POWER"
                io.offlineTitleList.Add("CH1_SET_AO_POWER"); io.offlineCmdList.Add("244121F");
                //----------------------------------------------------------
                //	"CH2_SET_RANGE_SLEW"
                io.offlineTitleList.Add("CH2_SET_RANGE_SLEW"); io.offlineCmdList.Add("24923021F");
                //--------------------------
                //	OUTPUT VALUE FOR SAFE
                //--------------------------
                io.offlineTitleList.Add("CH2_AO_FOR_SAFE"); io.offlineCmdList.Add("232+00.0003EF");
                //----------------------------------------------------------
                //	"CH2_SET_AO_SAFE"
                io.offlineTitleList.Add("CH2_SET_AO_SAFE"); io.offlineCmdList.Add("7E5221F");
                //--------------------------
                //	OUTPUT VALUE FOR POWER
                //--------------------------
                io.offlineTitleList.Add("CH2_AO_FOR_POWER"); io.offlineCmdList.Add("232+00.0003EF");
                //---------------------------------------------------------
                //	"CH2_SET_AO_POWER"
                io.offlineTitleList.Add("CH2_SET_AO_POWER"); io.offlineCmdList.Add("244221F");
                //----------------------------------------------------------
                //	"CH3_SET_RANGE_SLEW"
                io.offlineTitleList.Add("CH3_SET_RANGE_SLEW"); io.offlineCmdList.Add("24933021F");
                //--------------------------
                //	OUTPUT VALUE FOR SAFE
                //--------------------------
                io.offlineTitleList.Add("CH3_AO_FOR_SAFE"); io.offlineCmdList.Add("233+00.0003EF");
                //----------------------------------------------------------
                //	"CH3_SET_AO_SAFE"
                io.offlineTitleList.Add("CH3_SET_AO_SAFE"); io.offlineCmdList.Add("7E5321F");
                //--------------------------
                //	OUTPUT VALUE FOR POWER
                //--------------------------
                io.offlineTitleList.Add("CH3_AO_FOR_POWER"); io.offlineCmdList.Add("233+00.0003EF");
                //---------------------------------------------------------
                //	"CH3_SET_AO_POWER"
                io.offlineTitleList.Add("CH3_SET_AO_POWER"); io.offlineCmdList.Add("244321F");
                //----------------------------------------------------------
                //	"CH4_SET_RANGE_SLEW"
                io.offlineTitleList.Add("CH4_SET_RANGE_SLEW"); io.offlineCmdList.Add("24943021F");
                //--------------------------
                //	OUTPUT VALUE FOR SAFE
                //--------------------------
                io.offlineTitleList.Add("CH4_AO_FOR_SAFE"); io.offlineCmdList.Add("234+00.0003EF");
                //----------------------------------------------------------
                //	"CH4_SET_AO_SAFE"
                io.offlineTitleList.Add("CH4_SET_AO_SAFE"); io.offlineCmdList.Add("7E5421F");
                //--------------------------
                //	OUTPUT VALUE FOR POWER
                //--------------------------
                io.offlineTitleList.Add("CH4_AO_FOR_POWER"); io.offlineCmdList.Add("234+00.0003EF");
                //---------------------------------------------------------
                //	"CH4_SET_AO_POWER"
                io.offlineTitleList.Add("CH4_SET_AO_POWER"); io.offlineCmdList.Add("244421F");
                //----------------------------------------------------------
                //	"CH5_SET_RANGE_SLEW"
                io.offlineTitleList.Add("CH5_SET_RANGE_SLEW"); io.offlineCmdList.Add("24953021F");
                //--------------------------
                //	OUTPUT VALUE FOR SAFE
                //--------------------------
                io.offlineTitleList.Add("CH5_AO_FOR_SAFE"); io.offlineCmdList.Add("235+00.0003EF");
                //----------------------------------------------------------
                //	"CH5_SET_AO_SAFE"
                io.offlineTitleList.Add("CH5_SET_AO_SAFE"); io.offlineCmdList.Add("7E5521F");
                //--------------------------
                //	OUTPUT VALUE FOR POWER
                //--------------------------
                io.offlineTitleList.Add("CH5_AO_FOR_POWER"); io.offlineCmdList.Add("235+00.0003EF");
                //---------------------------------------------------------
                //	"CH5_SET_AO_POWER"
                io.offlineTitleList.Add("CH5_SET_AO_POWER"); io.offlineCmdList.Add("244521F");
                //----------------------------------------------------------
                //	"CH6_SET_RANGE_SLEW"
                io.offlineTitleList.Add("CH6_SET_RANGE_SLEW"); io.offlineCmdList.Add("24963021F");
                //--------------------------
                //	OUTPUT VALUE FOR SAFE
                //--------------------------
                io.offlineTitleList.Add("CH6_AO_FOR_SAFE"); io.offlineCmdList.Add("236+00.0003EF");
                //----------------------------------------------------------
                //	"CH6_SET_AO_SAFE"
                io.offlineTitleList.Add("CH6_SET_AO_SAFE"); io.offlineCmdList.Add("7E5621F");
                //--------------------------
                //	OUTPUT VALUE FOR POWER
                //--------------------------
                io.offlineTitleList.Add("CH6_AO_FOR_POWER"); io.offlineCmdList.Add("236+00.0003EF");
                //---------------------------------------------------------
                //	"CH6_SET_AO_POWER"
                io.offlineTitleList.Add("CH6_SET_AO_POWER"); io.offlineCmdList.Add("244621F");
                //----------------------------------------------------------
                //	"CH7_SET_RANGE_SLEW"
                io.offlineTitleList.Add("CH7_SET_RANGE_SLEW"); io.offlineCmdList.Add("24973021F");
                //--------------------------
                //	OUTPUT VALUE FOR SAFE
                //--------------------------
                io.offlineTitleList.Add("CH7_AO_FOR_SAFE"); io.offlineCmdList.Add("237+00.0003EF");
                //----------------------------------------------------------
                //	"CH7_SET_AO_SAFE"
                io.offlineTitleList.Add("CH7_SET_AO_SAFE"); io.offlineCmdList.Add("7E5721F");
                //--------------------------
                //	OUTPUT VALUE FOR POWER
                //--------------------------
                io.offlineTitleList.Add("CH7_AO_FOR_POWER"); io.offlineCmdList.Add("237+00.0003EF");
                //---------------------------------------------------------
                //	"CH7_SET_AO_POWER"
                io.offlineTitleList.Add("CH7_SET_AO_POWER"); io.offlineCmdList.Add("244721F");
                //-------------------------------------------
                // SET_WDT_TIMER
                //-------------------------------------------
                io.offlineTitleList.Add("SET_WDT_STATUS_TIMER"); io.offlineCmdList.Add("7E30FF21F");
                //-------------------------------------------
                // Clear WDT STATUS Flag
                io.offlineTitleList.Add("CLEAR_WDT_FLAG");  io.offlineCmdList.Add("7E121F"); 
                //-------------------------------------------
                // Clear BATTERY STATUS
                io.offlineTitleList.Add("BATTERY_BACKUP_STATUS");  io.offlineCmdList.Add("40BB0021F"); 
                //--------------------------------------------------------------------------
                //	RESPONSE DELAY TIME
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("RESPONSE_DELAY_TIME"); io.offlineCmdList.Add("7ERD0021W");
            }
            else if (io.module.ID.Equals("601816") || io.module.ID.Equals("201816"))
            {
                // IDs 601816 and 201816 share this 21-entry table. It holds MODULE_CONFIG,
                // CHANNEL_ENABLE_STATUS, CJC_ENABLE_STATUS and MODULE_CJC_OFFSET at indices 0 to
                // 3. Sixteen per-channel CJC offsets follow, CH0 to CH15 at indices 4 to 19, and
                // RESPONSE_DELAY_TIME is at index 20. Both IDs load the same strings, so any edit
                // here changes the table for both modules.
                io.hasOfflineCmdList = true;
                //*===========================================================================*
                //| 可調整的參數                                                           	  |
                //*===========================================================================*
                io.offlineTitleList.Add("MODULE_CONFIG"); io.offlineCmdList.Add("2501050A0021F");
                //---------------------------------------------
                // 通道致能狀態
                //---------------------------------------------
                io.offlineTitleList.Add("CHANNEL_ENABLE_STATUS");  io.offlineCmdList.Add("245FFFF21F"); 
                //--------------------------------------------------
                // CJC Enable
                io.offlineTitleList.Add("CJC_ENABLE_STATUS");  io.offlineCmdList.Add("7EC121F");
                //--------------------------------------------------
                //  模塊本體溫度校正
                io.offlineTitleList.Add("MODULE_CJC_OFFSET");  io.offlineCmdList.Add("249+000021F");
                //--------------------------------------------------
                //  通道0溫度校正值
                io.offlineTitleList.Add("CH0_CJC_OFFSET");  io.offlineCmdList.Add("249+0000C021F");
                //--------------------------------------------------
                //  通道1溫度校正值
                io.offlineTitleList.Add("CH1_CJC_OFFSET");  io.offlineCmdList.Add("249+0000C121F");
                //--------------------------------------------------
                //  通道2溫度校正值
                io.offlineTitleList.Add("CH2_CJC_OFFSET");  io.offlineCmdList.Add("249+0000C221F");
                //--------------------------------------------------
                //  通道3溫度校正值
                io.offlineTitleList.Add("CH3_CJC_OFFSET");  io.offlineCmdList.Add("249+0000C321F");
                //--------------------------------------------------
                //  通道4溫度校正值
                io.offlineTitleList.Add("CH4_CJC_OFFSET");  io.offlineCmdList.Add("249+0000C421F");
                //--------------------------------------------------
                //  通道5溫度校正值
                io.offlineTitleList.Add("CH5_CJC_OFFSET");  io.offlineCmdList.Add("249+0000C521F");
                //--------------------------------------------------
                //  通道6溫度校正值
                io.offlineTitleList.Add("CH6_CJC_OFFSET");  io.offlineCmdList.Add("249+0000C621F");
                //--------------------------------------------------
                //  通道7溫度校正值
                io.offlineTitleList.Add("CH7_CJC_OFFSET");  io.offlineCmdList.Add("249+0000C721F");
                //--------------------------------------------------
                //  通道8溫度校正值
                io.offlineTitleList.Add("CH8_CJC_OFFSET");  io.offlineCmdList.Add("249+0000C821F");
                //--------------------------------------------------
                //  通道9溫度校正值
                io.offlineTitleList.Add("CH9_CJC_OFFSET");  io.offlineCmdList.Add("249+0000C921F");
                //--------------------------------------------------
                //  通道10溫度校正值
                io.offlineTitleList.Add("CH10_CJC_OFFSET");  io.offlineCmdList.Add("249+0000CA21F");
                //--------------------------------------------------
                //  通道11溫度校正值
                io.offlineTitleList.Add("CH11_CJC_OFFSET");  io.offlineCmdList.Add("249+0000CB21F");
                //--------------------------------------------------
                //  通道12溫度校正值
                io.offlineTitleList.Add("CH12_CJC_OFFSET");  io.offlineCmdList.Add("249+0000CC21F");
                //--------------------------------------------------
                //  通道13溫度校正值
                io.offlineTitleList.Add("CH13_CJC_OFFSET");  io.offlineCmdList.Add("249+0000CD21F");
                //--------------------------------------------------
                //  通道14溫度校正值
                io.offlineTitleList.Add("CH14_CJC_OFFSET");  io.offlineCmdList.Add("249+0000CE21F");
                //--------------------------------------------------
                //  通道15溫度校正值
                io.offlineTitleList.Add("CH15_CJC_OFFSET");  io.offlineCmdList.Add("249+0000CF21F");
                //--------------------------------------------------
                //	RESPONSE DELAY TIME
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("RESPONSE_DELAY_TIME"); io.offlineCmdList.Add("7ERD0021W");
            }
            else if (io.module.ID.Equals("tAD2"))
            {
                // The tAD2 table has five entries: MODULE_CONFIG, CHANNEL_ENABLE_STATUS, the CH0
                // and CH1 input ranges, and RESPONSE_DELAY_TIME. Its MODULE_CONFIG string differs
                // from those used by the 6xxxxx branches above.
                io.hasOfflineCmdList = true;
                //*===========================================================================*
                //| 可調整的參數                                                           	  |
                //*===========================================================================*
                io.offlineTitleList.Add("MODULE_CONFIG"); io.offlineCmdList.Add("250100060021F");
                //---------------------------
                if (io.module.ID.Equals("tAD2"))
                {
                    // The enclosing branch admits only the ID tAD2, so this inner test is always
                    // true when reached. CHANNEL_ENABLE_STATUS is therefore always index 1 for
                    // this module, and the input ranges are always at 2 and 3.
                    io.offlineTitleList.Add("CHANNEL_ENABLE_STATUS"); io.offlineCmdList.Add("2450321F");
                }
                //---------------------------------------------
                // 輸入範圍
                //---------------------------------------------
                io.offlineTitleList.Add("CH0_INPUT_RANGE"); io.offlineCmdList.Add("247C0R0821F");
                // This command differs from the CH0 input range string on the line above in one
                // character only. The same two strings also appear as the first two input ranges
                // of the tAD4P2C2 table.
                io.offlineTitleList.Add("CH1_INPUT_RANGE"); io.offlineCmdList.Add("247C1R0821F");
                //---------------------------
                // Response Delay Time
                //---------------------------
                io.offlineTitleList.Add("RESPONSE_DELAY_TIME"); io.offlineCmdList.Add("7ERD0021W");
            }
            else if (io.module.ID.Equals("tAD5") || io.module.ID.Equals("tAD8"))
            {
                // tAD5 and tAD8 share the MODULE_CONFIG and RESPONSE_DELAY_TIME entries. The inner
                // test gives them different CHANNEL_ENABLE_STATUS commands. Either module ends
                // with three entries, at indices 0, 1 and 2, with the same titles in the same
                // order.
                io.hasOfflineCmdList = true;
                 //*===========================================================================*
                //| 可調整的參數                                                           	  |
                //*===========================================================================*
                io.offlineTitleList.Add("MODULE_CONFIG"); io.offlineCmdList.Add("250108060021F");
                //---------------------------------------------
                if (io.module.ID.Equals("tAD8"))
                {
                    // This line is used for tAD8. The tAD5 line below adds the same title with a
                    // different command, so the title list alone cannot tell the two modules
                    // apart. Only the command text at index 1 differs.
                    io.offlineTitleList.Add("CHANNEL_ENABLE_STATUS"); io.offlineCmdList.Add("245FF21F");
                }
                else if (io.module.ID.Equals("tAD5"))
                {
                    // The outer condition admits only tAD5 or tAD8, so exactly one of these two
                    // inner branches runs on each call. CHANNEL_ENABLE_STATUS is always present at
                    // index 1, and the table never has two entries with that title.
                    io.offlineTitleList.Add("CHANNEL_ENABLE_STATUS"); io.offlineCmdList.Add("2451F21F");
                }
                //---------------------------
                // Response Delay Time
                //---------------------------
                io.offlineTitleList.Add("RESPONSE_DELAY_TIME"); io.offlineCmdList.Add("7ERD0021W");
            }
            else if (io.module.ID.Equals("tAD5C") || io.module.ID.Equals("tAD8C"))
            {
                // tAD5C and tAD8C use the same three-entry layout as tAD5 and tAD8, but with a
                // different MODULE_CONFIG string. Their CHANNEL_ENABLE_STATUS strings are the same
                // text as those of tAD8 and tAD5, respectively.
                io.hasOfflineCmdList = true;
                 //*===========================================================================*
                //| 可調整的參數                                                           	  |
                //*===========================================================================*
                io.offlineTitleList.Add("MODULE_CONFIG"); io.offlineCmdList.Add("25010D060021F");
                //---------------------------------------------
                if (io.module.ID.Equals("tAD8C"))
                {
                    // This line is used for tAD8C. Its command text matches the tAD8 entry in the
                    // branch above.
                    io.offlineTitleList.Add("CHANNEL_ENABLE_STATUS"); io.offlineCmdList.Add("245FF21F");
                }
                else if (io.module.ID.Equals("tAD5C"))
                {
                    // This line is used for tAD5C, and its text matches the tAD5 entry. As in the
                    // tAD5/tAD8 branch, exactly one of the two inner adds runs, so the table
                    // always has three entries.
                    io.offlineTitleList.Add("CHANNEL_ENABLE_STATUS"); io.offlineCmdList.Add("2451F21F");
                }
                //---------------------------
                // Response Delay Time
                //---------------------------
                io.offlineTitleList.Add("RESPONSE_DELAY_TIME"); io.offlineCmdList.Add("7ERD0021W");
            }
            else if (io.module.ID.Equals("tP8") || io.module.ID.Equals("tPDW8"))
            {
                // tP8 and tPDW8 share a three-entry table: MODULE_CONFIG, DI_REVERSE and
                // RESPONSE_DELAY_TIME. Its DI_REVERSE and RESPONSE_DELAY_TIME strings are the same
                // text as in the 608532 table. Its RESPONSE_DELAY_TIME string differs in its last
                // character from the one used by most later branches.
                io.hasOfflineCmdList = true;
                //*===========================================================================*
                //| 可調整的參數                                                           	  |
                //*===========================================================================*
                io.offlineTitleList.Add("MODULE_CONFIG"); io.offlineCmdList.Add("250140060021F");      //Set DI wiring check function value=%d, DI mode=%d Setting

                //--------------------------------------------------------------------------
                //	DI反轉控制
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("DI_REVERSE"); io.offlineCmdList.Add("7ED0021F");

                //--------------------------------------------------------------------------
                //	RESPONSE DELAY TIME
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("RESPONSE_DELAY_TIME"); io.offlineCmdList.Add("7ERD0021F");
            }
            else if (io.module.ID.Equals("tC8") || io.module.ID.Equals("tR5"))
            {
                // tC8 and tR5 share an eight-entry table. Each DO value is followed directly by
                // its SET entry: DO_SAFE_VALUE at index 1 and SET_DO_SAFE_VALUE at 2, then
                // DO_POWER_ON_VALUE at 3 and SET_DO_POWER_ON_VALUE at 4. The watchdog timer is at
                // 5, the flag clear at 6 and the response delay at 7.
                io.hasOfflineCmdList = true;
                //*===========================================================================*
                //| 可調整的參數                                                           	  |
                //*===========================================================================*
                io.offlineTitleList.Add("MODULE_CONFIG"); io.offlineCmdList.Add("2501400A0021F");//(0x25,02), (0x82,02), (0x00,02), (0xD0：255ms)  DO Block number & version = 10, response time=500ms

                // This value string is one character longer than the DO_SAFE_VALUE command in the
                // tP4A4 group below. The titles are identical, so only the command list tells the
                // two tables apart at this index.
                io.offlineTitleList.Add("DO_SAFE_VALUE"); io.offlineCmdList.Add("40003EF");
                // The SET command comes right after the value entry it follows. Its text is the
                // same in this branch and in the tP4A4 group.
                io.offlineTitleList.Add("SET_DO_SAFE_VALUE"); io.offlineCmdList.Add("7E5S21F");
                // The command text is the same as DO_SAFE_VALUE two lines above. The two entries
                // differ only in their title and index, so code that finds a value by searching
                // the command list would find index 1 first and never index 3.
                io.offlineTitleList.Add("DO_POWER_ON_VALUE"); io.offlineCmdList.Add("40003EF");
                // This is the last DO entry for tC8/tR5. The watchdog entries follow at indices 5
                // and 6.
                io.offlineTitleList.Add("SET_DO_POWER_ON_VALUE"); io.offlineCmdList.Add("7E5P21F");

                //--------------------------------------------------------------------------
                //	SET_WDT_STATUS_TIMER (10ms/ Unit)
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("SET_WDT_STATUS_TIMER"); io.offlineCmdList.Add("7E30FF21F");

                //-------------------------------------------
                // Clear WDT STATUS Flag
                io.offlineTitleList.Add("CLEAR_WDT_FLAG"); io.offlineCmdList.Add("7E121F");

                //--------------------------------------------------------------------------
                //	RESPONSE DELAY TIME
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("RESPONSE_DELAY_TIME"); io.offlineCmdList.Add("7ERD0021W");
            }
            else if (io.module.ID.Equals("tP4A4") || io.module.ID.Equals("tP4C4") || io.module.ID.Equals("tZT-P4C4") ||
                     io.module.ID.Equals("tP3R3") || io.module.ID.Equals("tPD3R3") || io.module.ID.Equals("tP2POR2") ||
                     io.module.ID.Equals("tP2R2") || io.module.ID.Equals("tP3POR3"))
            {
                // These eight IDs share one table: tP4A4, tP4C4, tZT-P4C4, tP3R3, tPD3R3, tP2POR2,
                // tP2R2 and tP3POR3. It has eight fixed entries, plus a ninth, DI_REVERSE, when
                // both runtime checks below pass. That entry goes just before RESPONSE_DELAY_TIME,
                // so RESPONSE_DELAY_TIME sits at index 7 or 8 depending on io's state, not on the
                // ID alone.
                io.hasOfflineCmdList = true;
                //*===========================================================================*
                //| 可調整的參數                                                           	  |
                //*===========================================================================*
                io.offlineTitleList.Add("MODULE_CONFIG"); io.offlineCmdList.Add("2501400A0021F");

                // The DO safe value string here is one character shorter than the tC8/tR5 one. The
                // title and its position, index 1, are the same in both tables.
                io.offlineTitleList.Add("DO_SAFE_VALUE"); io.offlineCmdList.Add("4003EF");
                // This SET command has the same text as in the tC8/tR5 branch and directly follows
                // its value entry at index 2.
                io.offlineTitleList.Add("SET_DO_SAFE_VALUE"); io.offlineCmdList.Add("7E5S21F");
                // The text is the same as DO_SAFE_VALUE above. Only the title and index 3 set the
                // power-on value apart from the safe value.
                io.offlineTitleList.Add("DO_POWER_ON_VALUE"); io.offlineCmdList.Add("4003EF");
                // The power-on SET entry at index 4 closes the DO block. The watchdog timer and
                // flag clear follow at indices 5 and 6.
                io.offlineTitleList.Add("SET_DO_POWER_ON_VALUE"); io.offlineCmdList.Add("7E5P21F");

                //--------------------------------------------------------------------------
                //	SET_WDT_STATUS_TIMER (10ms/ Unit)
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("SET_WDT_STATUS_TIMER"); io.offlineCmdList.Add("7E30FF21F");

                //-------------------------------------------
                // Clear WDT STATUS Flag
                io.offlineTitleList.Add("CLEAR_WDT_FLAG"); io.offlineCmdList.Add("7E121F");

                // Whether DI_REVERSE is added depends on two runtime values on io, not on the ID.
                // The table for the same module can therefore differ between calls if
                // supportedProtocol or module.diCh change. A supportedProtocol of zero or less
                // skips the entry without looking at diCh.
                if (io.supportedProtocol > 0)
                {
                    // Only a module that reports at least one DI channel gets DI_REVERSE. For
                    // example, diCh = 0 leaves the table at eight entries even when
                    // supportedProtocol is positive, and RESPONSE_DELAY_TIME then stays at index
                    // 7.
                    if (io.module.diCh > 0)
                    {
                        // This entry is added after CLEAR_WDT_FLAG and before RESPONSE_DELAY_TIME.
                        // When present it takes index 7 and pushes RESPONSE_DELAY_TIME to 8, for a
                        // total of 9 entries. Its command text matches the DI_REVERSE strings of
                        // the 608532 and tP8 branches.
                        io.offlineTitleList.Add("DI_REVERSE"); io.offlineCmdList.Add("7ED0021F");
                    }

                }

                //--------------------------------------------------------------------------
                //	RESPONSE DELAY TIME
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("RESPONSE_DELAY_TIME"); io.offlineCmdList.Add("7ERD0021W");
            }
            else if (io.module.ID.Equals("tDA1P1R1"))
            {
                // The tDA1P1R1 table has 11 entries. MODULE_CONFIG at index 0 and DI_REVERSE at 1
                // come first. One analog-output channel follows at indices 2 to 6, in the same
                // five-entry pattern as an M2228CI channel. Then come DO_POWER_ON_SAFE_VALUE at 7,
                // the watchdog timer at 8, the flag clear at 9 and RESPONSE_DELAY_TIME at 10. Its
                // CH0_SET_RANGE_SLEW string differs in one character from the M2228CI CH0 string,
                // while the safe and power-on value strings are identical.
                io.hasOfflineCmdList = true;
                //*===========================================================================*
                //| 可調整的參數                                                           	  |
                //*===========================================================================*
                io.offlineTitleList.Add("MODULE_CONFIG"); io.offlineCmdList.Add("2501000A0021F");
                //---------------------------------------------
                // DI Reverse
                io.offlineTitleList.Add("DI_REVERSE"); io.offlineCmdList.Add("7ED0021F");
                //----------------------------------------------------------
                //	"CH0_SET_RANGE_SLEW"
                io.offlineTitleList.Add("CH0_SET_RANGE_SLEW"); io.offlineCmdList.Add("24902021F");
                //--------------------------
                //	OUTPUT VALUE FOR SAFE
                //--------------------------
                io.offlineTitleList.Add("CH0_AO_FOR_SAFE"); io.offlineCmdList.Add("230+00.0003EF");
                //----------------------------------------------------------
                //	"CH0_SET_AO_SAFE"
                io.offlineTitleList.Add("CH0_SET_AO_SAFE"); io.offlineCmdList.Add("7E5021F");
                //--------------------------
                //	OUTPUT VALUE FOR POWER
                //--------------------------
                io.offlineTitleList.Add("CH0_AO_FOR_POWER"); io.offlineCmdList.Add("230+00.0003EF");
                //---------------------------------------------------------
                //	"CH0_SET_AO_POWER"
                io.offlineTitleList.Add("CH0_SET_AO_POWER"); io.offlineCmdList.Add("244021F");
                //---------------------------------------------------------
                // RELAY PON Safe
                io.offlineTitleList.Add("DO_POWER_ON_SAFE_VALUE"); io.offlineCmdList.Add("7E5000021F");
                //-------------------------------------------
                // SET_WDT_TIMER
                //-------------------------------------------
                io.offlineTitleList.Add("SET_WDT_STATUS_TIMER"); io.offlineCmdList.Add("7E30FF21F");
                //-------------------------------------------
                // Clear WDT STATUS Flag
                io.offlineTitleList.Add("CLEAR_WDT_FLAG"); io.offlineCmdList.Add("7E121F");

                //--------------------------------------------------------------------------
                //	RESPONSE DELAY TIME
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("RESPONSE_DELAY_TIME"); io.offlineCmdList.Add("7ERD0021W");
            }
            else if (io.module.ID.Equals("tTH8"))
            {
                // The tTH8 table has 44 entries. MODULE_CONFIG is at 0 and CHANNEL_ENABLE_STATUS
                // at 1. Eight input ranges follow at indices 2 to 9, then eight temperature
                // offsets at 10 to 17 and TEMPERATURE_FORMAT at 18. Twenty-four user-defined
                // values (A, B and C for each of eight channels) fill 19 to 42, and
                // RESPONSE_DELAY_TIME is at 43. The user-defined titles use T70 to T77 instead of
                // CH0 to CH7. Their A, B and C commands repeat the same text for each channel with
                // one character changed.
                io.hasOfflineCmdList = true;
                //*===========================================================================*
                //| 可調整的參數                                                           	  |
                //*===========================================================================*
                io.offlineTitleList.Add("MODULE_CONFIG"); io.offlineCmdList.Add("2501000A0021F");

                //---------------------------------------------
                // 通道致能狀態
                //---------------------------------------------
                io.offlineTitleList.Add("CHANNEL_ENABLE_STATUS"); io.offlineCmdList.Add("245FF21F");
                //---------------------------------------------

                //---------------------------
                // Channel 0 Input Range
                io.offlineTitleList.Add("CH0_INPUT_RANGE"); io.offlineCmdList.Add("247C0R6021F");

                //---------------------------
                // Channel 1 Input Range
                io.offlineTitleList.Add("CH1_INPUT_RANGE"); io.offlineCmdList.Add("247C1R6021F");

                //---------------------------
                // Channel 2 Input Range
                io.offlineTitleList.Add("CH2_INPUT_RANGE"); io.offlineCmdList.Add("247C2R6021F");

                //---------------------------
                // Channel 3 Input Range
                io.offlineTitleList.Add("CH3_INPUT_RANGE"); io.offlineCmdList.Add("247C3R6021F");

                //---------------------------
                // Channel 4 Input Range
                io.offlineTitleList.Add("CH4_INPUT_RANGE"); io.offlineCmdList.Add("247C4R6021F");

                //---------------------------
                // Channel 5 Input Range
                io.offlineTitleList.Add("CH5_INPUT_RANGE"); io.offlineCmdList.Add("247C5R6021F");

                //---------------------------
                // Channel 6 Input Range
                io.offlineTitleList.Add("CH6_INPUT_RANGE"); io.offlineCmdList.Add("247C6R6021F");

                //---------------------------
                // Channel 7 Input Range
                io.offlineTitleList.Add("CH7_INPUT_RANGE"); io.offlineCmdList.Add("247C7R6021F");
                //---------------------------
                //----------------------------
                // Channel0 Temperature Offset (2's Complement)   Format : 4.2
                io.offlineTitleList.Add("CH0_TEMPERATURE_OFFSET"); io.offlineCmdList.Add("40A2C0T0021F");
                //----------------------------
                //----------------------------
                // Channel1 Temperature Offset(2's Complement)   Format : 4.2
                io.offlineTitleList.Add("CH1_TEMPERATURE_OFFSET"); io.offlineCmdList.Add("40A2C1T0021F");
                //----------------------------
                //----------------------------
                // Channel2 Temperature Offset (2's Complement)   Format : 4.2
                io.offlineTitleList.Add("CH2_TEMPERATURE_OFFSET"); io.offlineCmdList.Add("40A2C2T0021F");
                //----------------------------
                //----------------------------
                // Channel3 Temperature Offset (2's Complement)   Format : 4.2
                io.offlineTitleList.Add("CH3_TEMPERATURE_OFFSET"); io.offlineCmdList.Add("40A2C3T0021F");
                //-----------
                //----------------------------
                // Channel4 Temperature Offset (2's Complement)   Format : 4.2
                io.offlineTitleList.Add("CH4_TEMPERATURE_OFFSET"); io.offlineCmdList.Add("40A2C4T0021F");
                //----------------------------
                //----------------------------
                // Channel5 Temperature Offset  (2's Complement)  Format : 4.2
                io.offlineTitleList.Add("CH5_TEMPERATURE_OFFSET"); io.offlineCmdList.Add("40A2C5T0021F");
                //----------------------------
                //----------------------------
                // Channel6 Temperature Offset  (2's Complement)  Format : 4.2
                io.offlineTitleList.Add("CH6_TEMPERATURE_OFFSET"); io.offlineCmdList.Add("40A2C6T0021F");
                //----------------------------
                //----------------------------
                // Channel7 Temperature Offset   (2's Complement) Format : 4.2
                io.offlineTitleList.Add("CH7_TEMPERATURE_OFFSET"); io.offlineCmdList.Add("40A2C7T0021F");
                //----------------------------
                //----------------------------
                // Temperature Format (°C/°F/K)
                io.offlineTitleList.Add("TEMPERATURE_FORMAT"); io.offlineCmdList.Add("7EDC21F");
                //----------------------------
                //--------------------------------
                // Channel 0  T70 A SPECIFY Value
                io.offlineTitleList.Add("T70_USER_DEFINE_VALUE_A"); io.offlineCmdList.Add("40SAT70C3A86F00B21F");
                //--------------------------------
                //--------------------------------
                // Channel 0  T70 B SPECIFY Value
                io.offlineTitleList.Add("T70_USER_DEFINE_VALUE_B"); io.offlineCmdList.Add("40SBT70C397AB12C21F");
                //--------------------------------
                //--------------------------------
                // Channel 0  T70 C SPECIFY Value
                io.offlineTitleList.Add("T70_USER_DEFINE_VALUE_C"); io.offlineCmdList.Add("40SCT70C3428615B21F");
                //--------------------------------


                //--------------------------------
                // Channel 1  T71 A SPECIFY Value
                io.offlineTitleList.Add("T71_USER_DEFINE_VALUE_A"); io.offlineCmdList.Add("40SAT71C3A86F00B21F");
                //--------------------------------
                //--------------------------------
                // Channel 1 T71 B SPECIFY Value
                io.offlineTitleList.Add("T71_USER_DEFINE_VALUE_B"); io.offlineCmdList.Add("40SBT71C397AB12C21F");
                //--------------------------------
                //--------------------------------
                // Channel 1 T71 C SPECIFY Value
                io.offlineTitleList.Add("T71_USER_DEFINE_VALUE_C"); io.offlineCmdList.Add("40SCT71C3428615B21F");
                //--------------------------------


                //--------------------------------
                // Channel 2  T72 A SPECIFY Value
                io.offlineTitleList.Add("T72_USER_DEFINE_VALUE_A"); io.offlineCmdList.Add("40SAT72C3A86F00B21F");
                //--------------------------------
                //--------------------------------
                // Channel 2  T72 B SPECIFY Value
                io.offlineTitleList.Add("T72_USER_DEFINE_VALUE_B"); io.offlineCmdList.Add("40SBT72C397AB12C21F");
                //--------------------------------
                //----
                // Channel 2  T72 C SPECIFY Value
                io.offlineTitleList.Add("T72_USER_DEFINE_VALUE_C"); io.offlineCmdList.Add("40SCT72C3428615B21F");
                //--------------------------------



                //--------------------------------
                // Channel 3 T73 A SPECIFY Value
                io.offlineTitleList.Add("T73_USER_DEFINE_VALUE_A"); io.offlineCmdList.Add("40SAT73C3A86F00B21F");
                //--------------------------------
                //--------------------------------
                // Channel 3 T73 B SPECIFY Value
                io.offlineTitleList.Add("T73_USER_DEFINE_VALUE_B"); io.offlineCmdList.Add("40SBT73C397AB12C21F");
                //--------------------------------
                //--------------------------------
                // Channel 3 T73 C SPECIFY Value
                io.offlineTitleList.Add("T73_USER_DEFINE_VALUE_C"); io.offlineCmdList.Add("40SCT73C3428615B21F");
                //--------------------------------



                //--------------------------------
                // Channel 4 T74 A SPECIFY Value
                io.offlineTitleList.Add("T74_USER_DEFINE_VALUE_A"); io.offlineCmdList.Add("40SAT74C3A86F00B21F");
                //--------------------------------
                //--------------------------------
                // Channel 4 T74 B SPECIFY Value
                io.offlineTitleList.Add("T74_USER_DEFINE_VALUE_B"); io.offlineCmdList.Add("40SBT74C397AB12C21F");
                //--------------------------------
                //--------------------------------
                // Channel 4 T74 C SPECIFY Value
                io.offlineTitleList.Add("T74_USER_DEFINE_VALUE_C"); io.offlineCmdList.Add("40SCT74C3428615B21F");
                //--------------------------------



                //--------------------------------
                // Channel 5 T75 A SPECIFY Value
                io.offlineTitleList.Add("T75_USER_DEFINE_VALUE_A"); io.offlineCmdList.Add("40SAT75C3A86F00B21F");
                //--------------------------------
                //--------------------------------
                // Channel 5 T75 B SPECIFY Value
                io.offlineTitleList.Add("T75_USER_DEFINE_VALUE_B"); io.offlineCmdList.Add("40SBT75C397AB12C21F");
                //--------------------------------
                //--------------------------------
                // Channel 5 T75 C SPECIFY Value
                io.offlineTitleList.Add("T75_USER_DEFINE_VALUE_C"); io.offlineCmdList.Add("40SCT75C3428615B21F");
                //--------------------------------



                //--------------------------------
                // Channel 6 T76 A SPECIFY Value
                io.offlineTitleList.Add("T76_USER_DEFINE_VALUE_A"); io.offlineCmdList.Add("40SAT76C3A86F00B21F");
                //--------------------------------
                //--------------------------------
                // Channel 6 T76 B SPECIFY Value
                io.offlineTitleList.Add("T76_USER_DEFINE_VALUE_B"); io.offlineCmdList.Add("40SBT76C397AB12C21F");
                //--------------------------------
                //--------------------------------
                // Channel 6 T76 C SPECIFY Value
                io.offlineTitleList.Add("T76_USER_DEFINE_VALUE_C"); io.offlineCmdList.Add("40SCT76C3428615B21F");
                //--------------------------------

                //--------------------------------
                // Channel 7 T77 A SPECIFY Value
                io.offlineTitleList.Add("T77_USER_DEFINE_VALUE_A"); io.offlineCmdList.Add("40SAT77C3A86F00B21F");
                //--------------------------------
                //--------------------------------
                // Channel 7 T77 B SPECIFY Value
                io.offlineTitleList.Add("T77_USER_DEFINE_VALUE_B"); io.offlineCmdList.Add("40SBT77C397AB12C21F");
                //--------------------------------
                //--------------------------------
                // Channel 7 T77 C SPECIFY Value
                io.offlineTitleList.Add("T77_USER_DEFINE_VALUE_C"); io.offlineCmdList.Add("40SCT77C3428615B21F");
                //--------------------------------
                //--------------------------------------------------------------------------
                //	RESPONSE DELAY TIME
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("RESPONSE_DELAY_TIME"); io.offlineCmdList.Add("7ERD0021W");
            }
            else if (io.module.ID.Equals("tAD4P2C2"))
            {
                // The tAD4P2C2 table has 17 entries. MODULE_CONFIG is at 0, CHANNEL_ENABLE_STATUS
                // at 1 and DI_REVERSE at 2. Four input ranges follow at 3 to 6, then six alarm
                // entries at 7 to 12. DO_POWER_ON_SAFE_VALUE is at 13, the watchdog timer at 14,
                // the flag clear at 15 and RESPONSE_DELAY_TIME at 16. The DO and watchdog tail
                // uses the same strings as the tDA1P1R1 table.
                io.hasOfflineCmdList = true;

                //*===========================================================================*
                //| 可調整的參數                                                           	  |
                //*===========================================================================*
                io.offlineTitleList.Add("MODULE_CONFIG"); io.offlineCmdList.Add("2501000A0021F");
                //---------------------------------------------
                // 通道致能狀態
                //---------------------------------------------
                io.offlineTitleList.Add("CHANNEL_ENABLE_STATUS"); io.offlineCmdList.Add("2450F21F");
                //---------------------------------------------
  
                //---------------------------------------------
                // DI Reverse
                io.offlineTitleList.Add("DI_REVERSE"); io.offlineCmdList.Add("7ED0021F");
                
                //---------------------------------------------
                // 輸入範圍
                //---------------------------------------------
                io.offlineTitleList.Add("CH0_INPUT_RANGE"); io.offlineCmdList.Add("247C0R0821F");
                // The CH1 range is at index 4. Its text is the same as the CH1 input range in the
                // tAD2 table and differs from CH0 in one character.
                io.offlineTitleList.Add("CH1_INPUT_RANGE"); io.offlineCmdList.Add("247C1R0821F");
                // The CH2 range is at index 5. The four range commands share their text except for
                // one character per channel.
                io.offlineTitleList.Add("CH2_INPUT_RANGE"); io.offlineCmdList.Add("247C2R0821F");
                // The CH3 range at index 6 is the last input range. The alarm block after it
                // starts at index 7.
                io.offlineTitleList.Add("CH3_INPUT_RANGE"); io.offlineCmdList.Add("247C3R0821F");

                //---------------------------
                if (io.module.ID.Equals("tAD4P2C2"))
                {
                    // The enclosing branch admits only tAD4P2C2, so this inner test is always true
                    // here and all six alarm entries are always present. They are grouped by
                    // setting: mode, then low limit, then high limit, each for channel 0 and then
                    // channel 1. CH0_ALARM_MODE is therefore at index 7.
                    io.offlineTitleList.Add("CH0_ALARM_MODE"); io.offlineCmdList.Add("40DAC021F");
                    // CH1_ALARM_MODE is at index 8. It differs from the channel 0 command in one
                    // character.
                    io.offlineTitleList.Add("CH1_ALARM_MODE"); io.offlineCmdList.Add("40DAC121F");

                    // CH0_LOW_ALARM_LIMIT is at index 9. Both low-limit commands carry the same
                    // limit text.
                    io.offlineTitleList.Add("CH0_LOW_ALARM_LIMIT"); io.offlineCmdList.Add("40LO-10.000C021F");
                    // CH1_LOW_ALARM_LIMIT is at index 10. It matches the channel 0 command except
                    // for one character.
                    io.offlineTitleList.Add("CH1_LOW_ALARM_LIMIT"); io.offlineCmdList.Add("40LO-10.000C121F");

                    // CH0_HIGH_ALARM_LIMIT is at index 11. Both high-limit commands share the same
                    // limit text.
                    io.offlineTitleList.Add("CH0_HIGH_ALARM_LIMIT"); io.offlineCmdList.Add("40HI+10.000C021F");
                    // CH1_HIGH_ALARM_LIMIT, at index 12, closes the alarm block.
                    // DO_POWER_ON_SAFE_VALUE follows at 13.
                    io.offlineTitleList.Add("CH1_HIGH_ALARM_LIMIT"); io.offlineCmdList.Add("40HI+10.000C121F");
                }
                // RELAY PON Safe
                io.offlineTitleList.Add("DO_POWER_ON_SAFE_VALUE"); io.offlineCmdList.Add("7E5000021F");
                //-------------------------------------------
                // SET_WDT_TIMER
                //-------------------------------------------
                io.offlineTitleList.Add("SET_WDT_STATUS_TIMER"); io.offlineCmdList.Add("7E30FF21F");
                //-------------------------------------------
                // Clear WDT STATUS Flag
                io.offlineTitleList.Add("CLEAR_WDT_FLAG"); io.offlineCmdList.Add("7E121F");

                //--------------------------------------------------------------------------
                //	RESPONSE DELAY TIME
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("RESPONSE_DELAY_TIME"); io.offlineCmdList.Add("7ERD0021W");
            }

            else if (io.module.ID.Equals("7527"))
            {
                // The 7527 table has 54 entries. START_AA and CHECKSUM come first, then COM2's
                // baud rate, data bits and parity at indices 2 to 4. COM2 has no stop bit, mode,
                // delimiter or alias entries. Next, seven settings are listed for COM1 and COM3 to
                // COM8, grouped by setting, with COM1 first in each group: 2 + 3 + 7 × 7 = 54. For
                // example, the parity group starts at 19, so COM5_PARITY is at 22. In every group
                // except the aliases, all seven ports use the same command text. There is no
                // MODULE_CONFIG or RESPONSE_DELAY_TIME entry.
                io.hasOfflineCmdList = true;
                //*===========================================================================*
                //| 可調整的參數                                                           	  |
                //*===========================================================================*
                io.offlineTitleList.Add("START_AA"); io.offlineCmdList.Add("24A0121F");
                //***************************************************
                //
                // Set Checksum Function Switch
                io.offlineTitleList.Add("CHECKSUM"); io.offlineCmdList.Add("24K021F");
                //************************************************
                // COM2
                // Set COM2 Baudrate
                io.offlineTitleList.Add("COM2_BAUDRATE"); io.offlineCmdList.Add("24B0960021F");
                // Set COM2 Data Bits
                io.offlineTitleList.Add("COM2_DATABIT"); io.offlineCmdList.Add("24D0821F");
                // Set COM2 Parity Bits
                io.offlineTitleList.Add("COM2_PARITY"); io.offlineCmdList.Add("24P0021F");
                //************************************************
                // COM1
                // Set COM1 Baudrate
                io.offlineTitleList.Add("COM1_BAUDRATE"); io.offlineCmdList.Add("24B1960021F");


                // Set COM3 Baudrate
                io.offlineTitleList.Add("COM3_BAUDRATE"); io.offlineCmdList.Add("24B1960021F");
                // Set COM4 Baudrate
                io.offlineTitleList.Add("COM4_BAUDRATE"); io.offlineCmdList.Add("24B1960021F");
                // Set COM5 Baudrate
                io.offlineTitleList.Add("COM5_BAUDRATE"); io.offlineCmdList.Add("24B1960021F");
                // Set COM6 Baudrate
                io.offlineTitleList.Add("COM6_BAUDRATE"); io.offlineCmdList.Add("24B1960021F");
                // Set COM7 Baudrate
                io.offlineTitleList.Add("COM7_BAUDRATE"); io.offlineCmdList.Add("24B1960021F");
                // Set COM8 Baudrate
                io.offlineTitleList.Add("COM8_BAUDRATE"); io.offlineCmdList.Add("24B1960021F");

                // Set COM1 Data Bits
                io.offlineTitleList.Add("COM1_DATABIT"); io.offlineCmdList.Add("24D1821F");
                // Set COM3 Data Bits
                io.offlineTitleList.Add("COM3_DATABIT"); io.offlineCmdList.Add("24D1821F");
                // Set COM4 Data Bits
                io.offlineTitleList.Add("COM4_DATABIT"); io.offlineCmdList.Add("24D1821F");
                // Set COM5 Data Bits
                io.offlineTitleList.Add("COM5_DATABIT"); io.offlineCmdList.Add("24D1821F");
                // Set COM6 Data Bits
                io.offlineTitleList.Add("COM6_DATABIT"); io.offlineCmdList.Add("24D1821F");
                // Set COM7 Data Bits
                io.offlineTitleList.Add("COM7_DATABIT"); io.offlineCmdList.Add("24D1821F");
                // Set COM8 Data Bits
                io.offlineTitleList.Add("COM8_DATABIT"); io.offlineCmdList.Add("24D1821F");

                // Set COM1 Parity Bits
                io.offlineTitleList.Add("COM1_PARITY"); io.offlineCmdList.Add("24P1021F");
                // Set COM3 Parity Bits
                io.offlineTitleList.Add("COM3_PARITY"); io.offlineCmdList.Add("24P1021F");
                // Set COM4 Parity Bits
                io.offlineTitleList.Add("COM4_PARITY"); io.offlineCmdList.Add("24P1021F");
                // Set COM5 Parity Bits
                io.offlineTitleList.Add("COM5_PARITY"); io.offlineCmdList.Add("24P1021F");
                // Set COM6 Parity Bits
                io.offlineTitleList.Add("COM6_PARITY"); io.offlineCmdList.Add("24P1021F");
                // Set COM7 Parity Bits
                io.offlineTitleList.Add("COM7_PARITY"); io.offlineCmdList.Add("24P1021F");
                // Set COM8 Parity Bits
                io.offlineTitleList.Add("COM8_PARITY"); io.offlineCmdList.Add("24P1021F");

                // Set COM1 Stop Bits
                io.offlineTitleList.Add("COM1_STOPBIT"); io.offlineCmdList.Add("24O1121F");
                // Set COM3 Stop Bits
                io.offlineTitleList.Add("COM3_STOPBIT"); io.offlineCmdList.Add("24O1121F");
                // Set COM4 Stop Bits
                io.offlineTitleList.Add("COM4_STOPBIT"); io.offlineCmdList.Add("24O1121F");
                // Set COM5 Stop Bits
                io.offlineTitleList.Add("COM5_STOPBIT"); io.offlineCmdList.Add("24O1121F");
                // Set COM6 Stop Bits
                io.offlineTitleList.Add("COM6_STOPBIT"); io.offlineCmdList.Add("24O1121F");
                // Set COM7 Stop Bits
                io.offlineTitleList.Add("COM7_STOPBIT"); io.offlineCmdList.Add("24O1121F");
                // Set COM8 Stop Bits
                io.offlineTitleList.Add("COM8_STOPBIT"); io.offlineCmdList.Add("24O1121F");

                // Set COM1 Transmission Mode
                io.offlineTitleList.Add("COM1_TRANSMIT_MODE"); io.offlineCmdList.Add("24T1421F");
                // Set COM3 Transmission Mode
                io.offlineTitleList.Add("COM3_TRANSMIT_MODE"); io.offlineCmdList.Add("24T1421F");
                // Set COM4 Transmission Mode
                io.offlineTitleList.Add("COM4_TRANSMIT_MODE"); io.offlineCmdList.Add("24T1421F");
                // Set COM5 Transmission Mode
                io.offlineTitleList.Add("COM5_TRANSMIT_MODE"); io.offlineCmdList.Add("24T1421F");
                // Set COM6 Transmission Mode
                io.offlineTitleList.Add("COM6_TRANSMIT_MODE"); io.offlineCmdList.Add("24T1421F");
                // Set COM7 Transmission Mode
                io.offlineTitleList.Add("COM7_TRANSMIT_MODE"); io.offlineCmdList.Add("24T1421F");
                // Set COM8 Transmission Mode
                io.offlineTitleList.Add("COM8_TRANSMIT_MODE"); io.offlineCmdList.Add("24T1421F");


                //***************************************************
                //
                // Set COM1 Delimiter Char
                io.offlineTitleList.Add("COM1_DELIMITER"); io.offlineCmdList.Add("24C:21F");
                // Set COM3 Delimiter Char
                io.offlineTitleList.Add("COM3_DELIMITER"); io.offlineCmdList.Add("24C:21F");
                // Set COM4 Delimiter Char
                io.offlineTitleList.Add("COM4_DELIMITER"); io.offlineCmdList.Add("24C:21F");
                // Set COM5 Delimiter Char
                io.offlineTitleList.Add("COM5_DELIMITER"); io.offlineCmdList.Add("24C:21F");
                // Set COM6 Delimiter Char
                io.offlineTitleList.Add("COM6_DELIMITER"); io.offlineCmdList.Add("24C:21F");
                // Set COM7 Delimiter Char
                io.offlineTitleList.Add("COM7_DELIMITER"); io.offlineCmdList.Add("24C:21F");
                // Set COM8 Delimiter Char
                io.offlineTitleList.Add("COM8_DELIMITER"); io.offlineCmdList.Add("24C:21F");

                // Set COM1 ALIAS (max:20)
                io.offlineTitleList.Add("COM1_ALIAS"); io.offlineCmdList.Add("246LANNOTRA-752N-121F");
                // Set COM3 ALIAS (max:20)
                io.offlineTitleList.Add("COM3_ALIAS"); io.offlineCmdList.Add("246LANNOTRA-752N-221F");
                // Set COM4 ALIAS (max:20)
                io.offlineTitleList.Add("COM4_ALIAS"); io.offlineCmdList.Add("246LANNOTRA-752N-321F");
                // Set COM5 ALIAS (max:20)
                io.offlineTitleList.Add("COM5_ALIAS"); io.offlineCmdList.Add("246LANNOTRA-752N-421F");
                // Set COM6 ALIAS (max:20)
                io.offlineTitleList.Add("COM6_ALIAS"); io.offlineCmdList.Add("246LANNOTRA-752N-521F");
                // Set COM7 ALIAS (max:20)
                io.offlineTitleList.Add("COM7_ALIAS"); io.offlineCmdList.Add("246LANNOTRA-752N-621F");
                // Set COM8 ALIAS (max:20)
                io.offlineTitleList.Add("COM8_ALIAS"); io.offlineCmdList.Add("246LANNOTRA-752N-721F");
            }
            else if (io.module.ID.Equals("7524"))
            {
                // The 7524 table has the same layout as 7527, limited to COM1 and COM3 to COM5,
                // for 5 + 4 × 7 = 33 entries. Each setting group has four entries. The baud rates
                // are at 5 to 8, data bits at 9 to 12 and parity at 13 to 16, so COM5_PARITY is at
                // 16. The aliases use the same strings as the first four aliases of 7527.
                io.hasOfflineCmdList = true;
                //*===========================================================================*
                //| 可調整的參數                                                           	  |
                //*===========================================================================*
                io.offlineTitleList.Add("START_AA"); io.offlineCmdList.Add("24A0121F");
                //***************************************************
                //
                // Set Checksum Function Switch
                io.offlineTitleList.Add("CHECKSUM"); io.offlineCmdList.Add("24K021F");
                //************************************************
                // COM2
                // Set COM2 Baudrate
                io.offlineTitleList.Add("COM2_BAUDRATE"); io.offlineCmdList.Add("24B0960021F");
                // Set COM2 Data Bits
                io.offlineTitleList.Add("COM2_DATABIT"); io.offlineCmdList.Add("24D0821F");
                // Set COM2 Parity Bits
                io.offlineTitleList.Add("COM2_PARITY"); io.offlineCmdList.Add("24P0021F");
                //************************************************
                // COM1
                // Set COM1 Baudrate
                io.offlineTitleList.Add("COM1_BAUDRATE"); io.offlineCmdList.Add("24B1960021F");
                // Set COM3 Baudrate
                io.offlineTitleList.Add("COM3_BAUDRATE"); io.offlineCmdList.Add("24B1960021F");
                // Set COM4 Baudrate
                io.offlineTitleList.Add("COM4_BAUDRATE"); io.offlineCmdList.Add("24B1960021F");
                // Set COM5 Baudrate
                io.offlineTitleList.Add("COM5_BAUDRATE"); io.offlineCmdList.Add("24B1960021F");

                // Set COM1 Data Bits
                io.offlineTitleList.Add("COM1_DATABIT"); io.offlineCmdList.Add("24D1821F");
                // Set COM3 Data Bits
                io.offlineTitleList.Add("COM3_DATABIT"); io.offlineCmdList.Add("24D1821F");
                // Set COM4 Data Bits
                io.offlineTitleList.Add("COM4_DATABIT"); io.offlineCmdList.Add("24D1821F");
                // Set COM5 Data Bits
                io.offlineTitleList.Add("COM5_DATABIT"); io.offlineCmdList.Add("24D1821F");

                // Set COM1 Parity Bits
                io.offlineTitleList.Add("COM1_PARITY"); io.offlineCmdList.Add("24P1021F");
                // Set COM3 Parity Bits
                io.offlineTitleList.Add("COM3_PARITY"); io.offlineCmdList.Add("24P1021F");
                // Set COM4 Parity Bits
                io.offlineTitleList.Add("COM4_PARITY"); io.offlineCmdList.Add("24P1021F");
                // Set COM5 Parity Bits
                io.offlineTitleList.Add("COM5_PARITY"); io.offlineCmdList.Add("24P1021F");

                // Set COM1 Stop Bits
                io.offlineTitleList.Add("COM1_STOPBIT"); io.offlineCmdList.Add("24O1121F");
                // Set COM3 Stop Bits
                io.offlineTitleList.Add("COM3_STOPBIT"); io.offlineCmdList.Add("24O1121F");
                // Set COM4 Stop Bits
                io.offlineTitleList.Add("COM4_STOPBIT"); io.offlineCmdList.Add("24O1121F");
                // Set COM5 Stop Bits
                io.offlineTitleList.Add("COM5_STOPBIT"); io.offlineCmdList.Add("24O1121F");

                // Set COM1 Transmission Mode
                io.offlineTitleList.Add("COM1_TRANSMIT_MODE"); io.offlineCmdList.Add("24T1421F");
                // Set COM3 Transmission Mode
                io.offlineTitleList.Add("COM3_TRANSMIT_MODE"); io.offlineCmdList.Add("24T1421F");
                // Set COM4 Transmission Mode
                io.offlineTitleList.Add("COM4_TRANSMIT_MODE"); io.offlineCmdList.Add("24T1421F");
                // Set COM5 Transmission Mode
                io.offlineTitleList.Add("COM5_TRANSMIT_MODE"); io.offlineCmdList.Add("24T1421F");


                //***************************************************
                //
                // Set COM1 Delimiter Char
                io.offlineTitleList.Add("COM1_DELIMITER"); io.offlineCmdList.Add("24C:21F");
                // Set COM3 Delimiter Char
                io.offlineTitleList.Add("COM3_DELIMITER"); io.offlineCmdList.Add("24C:21F");
                // Set COM4 Delimiter Char
                io.offlineTitleList.Add("COM4_DELIMITER"); io.offlineCmdList.Add("24C:21F");
                // Set COM5 Delimiter Char
                io.offlineTitleList.Add("COM5_DELIMITER"); io.offlineCmdList.Add("24C:21F");

                // Set COM1 ALIAS (max:20)
                io.offlineTitleList.Add("COM1_ALIAS"); io.offlineCmdList.Add("246LANNOTRA-752N-121F");
                // Set COM3 ALIAS (max:20)
                io.offlineTitleList.Add("COM3_ALIAS"); io.offlineCmdList.Add("246LANNOTRA-752N-221F");
                // Set COM4 ALIAS (max:20)
                io.offlineTitleList.Add("COM4_ALIAS"); io.offlineCmdList.Add("246LANNOTRA-752N-321F");
                // Set COM5 ALIAS (max:20)
                io.offlineTitleList.Add("COM5_ALIAS"); io.offlineCmdList.Add("246LANNOTRA-752N-421F");
            }
            else if (io.module.ID.Equals("7523"))
            {
                // The 7523 table covers COM1, COM3 and COM4: 5 + 3 × 7 = 26 entries, with three
                // entries per setting group. For example, the stop bits are at 14 to 16 and the
                // aliases at 23 to 25.
                io.hasOfflineCmdList = true;
                //*===========================================================================*
                //| 可調整的參數                                                           	  |
                //*===========================================================================*
                io.offlineTitleList.Add("START_AA"); io.offlineCmdList.Add("24A0121F");
                //***************************************************
                //
                // Set Checksum Function Switch
                io.offlineTitleList.Add("CHECKSUM"); io.offlineCmdList.Add("24K021F");
                //************************************************
                // COM2
                // Set COM2 Baudrate
                io.offlineTitleList.Add("COM2_BAUDRATE"); io.offlineCmdList.Add("24B0960021F");
                // Set COM2 Data Bits
                io.offlineTitleList.Add("COM2_DATABIT"); io.offlineCmdList.Add("24D0821F");
                // Set COM2 Parity Bits
                io.offlineTitleList.Add("COM2_PARITY"); io.offlineCmdList.Add("24P0021F");
                //************************************************
                // COM1
                // Set COM1 Baudrate
                io.offlineTitleList.Add("COM1_BAUDRATE"); io.offlineCmdList.Add("24B1960021F");
                // Set COM3 Baudrate
                io.offlineTitleList.Add("COM3_BAUDRATE"); io.offlineCmdList.Add("24B1960021F");
                // Set COM4 Baudrate
                io.offlineTitleList.Add("COM4_BAUDRATE"); io.offlineCmdList.Add("24B1960021F");

                // Set COM1 Data Bits
                io.offlineTitleList.Add("COM1_DATABIT"); io.offlineCmdList.Add("24D1821F");
                // Set COM3 Data Bits
                io.offlineTitleList.Add("COM3_DATABIT"); io.offlineCmdList.Add("24D1821F");
                // Set COM4 Data Bits
                io.offlineTitleList.Add("COM4_DATABIT"); io.offlineCmdList.Add("24D1821F");

                // Set COM1 Parity Bits
                io.offlineTitleList.Add("COM1_PARITY"); io.offlineCmdList.Add("24P1021F");
                // Set COM3 Parity Bits
                io.offlineTitleList.Add("COM3_PARITY"); io.offlineCmdList.Add("24P1021F");
                // Set COM4 Parity Bits
                io.offlineTitleList.Add("COM4_PARITY"); io.offlineCmdList.Add("24P1021F");

                // Set COM1 Stop Bits
                io.offlineTitleList.Add("COM1_STOPBIT"); io.offlineCmdList.Add("24O1121F");
                // Set COM3 Stop Bits
                io.offlineTitleList.Add("COM3_STOPBIT"); io.offlineCmdList.Add("24O1121F");
                // Set COM4 Stop Bits
                io.offlineTitleList.Add("COM4_STOPBIT"); io.offlineCmdList.Add("24O1121F");

                // Set COM1 Transmission Mode
                io.offlineTitleList.Add("COM1_TRANSMIT_MODE"); io.offlineCmdList.Add("24T1421F");
                // Set COM3 Transmission Mode
                io.offlineTitleList.Add("COM3_TRANSMIT_MODE"); io.offlineCmdList.Add("24T1421F");
                // Set COM4 Transmission Mode
                io.offlineTitleList.Add("COM4_TRANSMIT_MODE"); io.offlineCmdList.Add("24T1421F");


                //***************************************************
                //
                // Set COM1 Delimiter Char
                io.offlineTitleList.Add("COM1_DELIMITER"); io.offlineCmdList.Add("24C:21F");
                // Set COM3 Delimiter Char
                io.offlineTitleList.Add("COM3_DELIMITER"); io.offlineCmdList.Add("24C:21F");
                // Set COM4 Delimiter Char
                io.offlineTitleList.Add("COM4_DELIMITER"); io.offlineCmdList.Add("24C:21F");


                // Set COM1 ALIAS (max:20)
                io.offlineTitleList.Add("COM1_ALIAS"); io.offlineCmdList.Add("246LANNOTRA-752N-121F");
                // Set COM3 ALIAS (max:20)
                io.offlineTitleList.Add("COM3_ALIAS"); io.offlineCmdList.Add("246LANNOTRA-752N-221F");
                // Set COM4 ALIAS (max:20)
                io.offlineTitleList.Add("COM4_ALIAS"); io.offlineCmdList.Add("246LANNOTRA-752N-321F");
            }
            else if (io.module.ID.Equals("7522"))
            {
                // The 7522 table covers COM1 and COM3: 5 + 2 × 7 = 19 entries, with two entries
                // per setting group. COM3_ALIAS is last, at index 18.
                io.hasOfflineCmdList = true;
                //*===========================================================================*
                //| 可調整的參數                                                           	  |
                //*===========================================================================*
                io.offlineTitleList.Add("START_AA"); io.offlineCmdList.Add("24A0121F");
                //***************************************************
                //
                // Set Checksum Function Switch
                io.offlineTitleList.Add("CHECKSUM"); io.offlineCmdList.Add("24K021F");
                //************************************************
                // COM2
                // Set COM2 Baudrate
                io.offlineTitleList.Add("COM2_BAUDRATE"); io.offlineCmdList.Add("24B0960021F");
                // Set COM2 Data Bits
                io.offlineTitleList.Add("COM2_DATABIT"); io.offlineCmdList.Add("24D0821F");
                // Set COM2 Parity Bits
                io.offlineTitleList.Add("COM2_PARITY"); io.offlineCmdList.Add("24P0021F");
                //************************************************
                // COM1
                // Set COM1 Baudrate
                io.offlineTitleList.Add("COM1_BAUDRATE"); io.offlineCmdList.Add("24B1960021F");
                // Set COM3 Baudrate
                io.offlineTitleList.Add("COM3_BAUDRATE"); io.offlineCmdList.Add("24B1960021F");

                // Set COM1 Data Bits
                io.offlineTitleList.Add("COM1_DATABIT"); io.offlineCmdList.Add("24D1821F");
                // Set COM3 Data Bits
                io.offlineTitleList.Add("COM3_DATABIT"); io.offlineCmdList.Add("24D1821F");

                // Set COM1 Parity Bits
                io.offlineTitleList.Add("COM1_PARITY"); io.offlineCmdList.Add("24P1021F");
                // Set COM3 Parity Bits
                io.offlineTitleList.Add("COM3_PARITY"); io.offlineCmdList.Add("24P1021F");

                // Set COM1 Stop Bits
                io.offlineTitleList.Add("COM1_STOPBIT"); io.offlineCmdList.Add("24O1121F");
                // Set COM3 Stop Bits
                io.offlineTitleList.Add("COM3_STOPBIT"); io.offlineCmdList.Add("24O1121F");

                // Set COM1 Transmission Mode
                io.offlineTitleList.Add("COM1_TRANSMIT_MODE"); io.offlineCmdList.Add("24T1421F");
                // Set COM3 Transmission Mode
                io.offlineTitleList.Add("COM3_TRANSMIT_MODE"); io.offlineCmdList.Add("24T1421F");


                //***************************************************
                //
                // Set COM1 Delimiter Char
                io.offlineTitleList.Add("COM1_DELIMITER"); io.offlineCmdList.Add("24C:21F");
                // Set COM3 Delimiter Char
                io.offlineTitleList.Add("COM3_DELIMITER"); io.offlineCmdList.Add("24C:21F");

                // Set COM1 ALIAS (max:20)
                io.offlineTitleList.Add("COM1_ALIAS"); io.offlineCmdList.Add("246LANNOTRA-752N-121F");
                // Set COM3 ALIAS (max:20)
                io.offlineTitleList.Add("COM3_ALIAS"); io.offlineCmdList.Add("246LANNOTRA-752N-221F");
            }
            else if (io.module.ID.Equals("7521"))
            {
                // The 7521 table covers only COM1 besides COM2, so the per-setting groups shrink
                // to one entry each. COM1's seven settings sit together at indices 5 to 11, for 12
                // entries in all.
                io.hasOfflineCmdList = true;
                //*===========================================================================*
                //| 可調整的參數                                                           	  |
                //*===========================================================================*
                io.offlineTitleList.Add("START_AA"); io.offlineCmdList.Add("24A0121F");
                //***************************************************
                //
                // Set Checksum Function Switch
                io.offlineTitleList.Add("CHECKSUM"); io.offlineCmdList.Add("24K021F");
                //************************************************
                // COM2
                // Set COM2 Baudrate
                io.offlineTitleList.Add("COM2_BAUDRATE"); io.offlineCmdList.Add("24B0960021F");
                // Set COM2 Data Bits
                io.offlineTitleList.Add("COM2_DATABIT"); io.offlineCmdList.Add("24D0821F");
                // Set COM2 Parity Bits
                io.offlineTitleList.Add("COM2_PARITY"); io.offlineCmdList.Add("24P0021F");
                //************************************************
                // COM1
                // Set COM1 Baudrate
                io.offlineTitleList.Add("COM1_BAUDRATE"); io.offlineCmdList.Add("24B1960021F");
                // Set COM1 Data Bits
                io.offlineTitleList.Add("COM1_DATABIT"); io.offlineCmdList.Add("24D1821F");
                // Set COM1 Parity Bits
                io.offlineTitleList.Add("COM1_PARITY"); io.offlineCmdList.Add("24P1021F");
                // Set COM1 Stop Bits
                io.offlineTitleList.Add("COM1_STOPBIT"); io.offlineCmdList.Add("24O1121F");

                // Set COM1 Transmission Mode
                io.offlineTitleList.Add("COM1_TRANSMIT_MODE"); io.offlineCmdList.Add("24T1421F");


                //***************************************************
                //
                // Set COM1 Delimiter Char
                io.offlineTitleList.Add("COM1_DELIMITER"); io.offlineCmdList.Add("24C:21F");

                // Set COM1 ALIAS (max:20)
                io.offlineTitleList.Add("COM1_ALIAS"); io.offlineCmdList.Add("246LANNOTRA-752N-121F");

            }


            else if (io.module.ID.Equals("RU-87P1") || io.module.ID.Equals("RU-87P2") || io.module.ID.Equals("RU-87P4") || io.module.ID.Equals("RU-87P8") ||
                     io.module.ID.Equals("USB-87P1") || io.module.ID.Equals("USB-87P2") || io.module.ID.Equals("USB-87P4") || io.module.ID.Equals("USB-87P8"))
            {
                //不支援離線命令表的設計
            }
            else if (io.module.ID.Equals("8024"))
            {
                // The 8024 table has eight entries and no MODULE_CONFIG or RESPONSE_DELAY_TIME.
                // Four input ranges are at indices 0 to 3 and four CHn_SET_AO_POWER entries at 4
                // to 7. Index 0 is a channel setting here, unlike most tables above, where index 0
                // is MODULE_CONFIG or START_AA.
                io.hasOfflineCmdList = true;
                // CH0_INPUT_RANGE is at index 0. The titles match those of the tAD2, tTH8 and
                // tAD4P2C2 tables, but the commands use this module's own text.
                io.offlineTitleList.Add("CH0_INPUT_RANGE"); io.offlineCmdList.Add("24S0C0A330021F");
                // CH1 is at index 1. It matches CH0 except for one character, and the same holds
                // for CH2 and CH3.
                io.offlineTitleList.Add("CH1_INPUT_RANGE"); io.offlineCmdList.Add("24S0C1A330021F");
                // CH2 is at index 2 and follows the same one-character pattern.
                io.offlineTitleList.Add("CH2_INPUT_RANGE"); io.offlineCmdList.Add("24S0C2A330021F");
                // CH3 is at index 3 and is the last input range. The power-on block starts at
                // index 4.
                io.offlineTitleList.Add("CH3_INPUT_RANGE"); io.offlineCmdList.Add("24S0C3A330021F");
                // CH0_SET_AO_POWER is at index 4. The title is shared with the M2228CI and
                // tDA1P1R1 tables, but this command text is specific to 8024, and no separate
                // AO_FOR_POWER value entry precedes it.
                io.offlineTitleList.Add("CH0_SET_AO_POWER"); io.offlineCmdList.Add("24S0C0421F");
                // CH1_SET_AO_POWER is at index 5. It differs from the CH0 command in one
                // character.
                io.offlineTitleList.Add("CH1_SET_AO_POWER"); io.offlineCmdList.Add("24S0C1421F");
                // CH2_SET_AO_POWER is at index 6.
                io.offlineTitleList.Add("CH2_SET_AO_POWER"); io.offlineCmdList.Add("24S0C2421F");
                // CH3_SET_AO_POWER, at index 7, is the last of the eight entries.
                io.offlineTitleList.Add("CH3_SET_AO_POWER"); io.offlineCmdList.Add("24S0C3421F");
            }
            else if (io.module.ID.Equals("8431") || io.module.ID.Equals("8831") || io.module.ID.Equals("8430") || io.module.ID.Equals("8830") ||
                     io.module.ID.Equals("8410") || io.module.ID.Equals("8411") || io.module.ID.Equals("8810") || io.module.ID.Equals("8811") ||
                     io.module.ID.Equals("8KE4") || io.module.ID.Equals("8KE8") || io.module.ID.Equals("iP-8811") || io.module.ID.Equals("iP-8411") ||
                     io.module.ID.Equals("iP-8441") || io.module.ID.Equals("iP-8841"))
            {
                // Fourteen IDs share this four-entry table: MODULE_CONFIG, DI_REVERSE,
                // SET_WDT_STATUS_TIMER and CLEAR_WDT_FLAG. It has no RESPONSE_DELAY_TIME. Its
                // SET_WDT_STATUS_TIMER command differs in one character from the one used by the
                // 608832, M2228CI and tXX tables, so that title does not carry the same command
                // text in every table.
                io.hasOfflineCmdList = true;
                // This MODULE_CONFIG string has 11 characters, against 13 in the 6xxxxx and tXX
                // tables. Copying one over the other would change the command that gets sent for
                // index 0.
                io.offlineTitleList.Add("MODULE_CONFIG"); io.offlineCmdList.Add("25000A0021F");

                //--------------------------------------------------------------------------
                //	DI反轉控制
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("DI_REVERSE"); io.offlineCmdList.Add("7ED0021F");

                //--------------------------------------------------------------------------
                //	SET_WDT_STATUS_TIMER (10ms/ Unit)
                //--------------------------------------------------------------------------
                io.offlineTitleList.Add("SET_WDT_STATUS_TIMER"); io.offlineCmdList.Add("7E30FA21F");

                //-------------------------------------------
                // Clear WDT STATUS Flag
                io.offlineTitleList.Add("CLEAR_WDT_FLAG"); io.offlineCmdList.Add("7E121F");
            }
            else if (io.module.ID.Equals("8093"))
            {
                // The 8093 table has three entries titled Set8KConfig_0 to Set8KConfig_2. They do
                // not follow the upper-case naming of the other tables, so code that looks up
                // entries by title must use these exact names.
                io.hasOfflineCmdList = true;
                // Set8KConfig_0 is at index 0. The three commands differ in one character each.
                io.offlineTitleList.Add("Set8KConfig_0"); io.offlineCmdList.Add("24S0C0A010121F");
                // Set8KConfig_1 is at index 1.
                io.offlineTitleList.Add("Set8KConfig_1"); io.offlineCmdList.Add("24S0C1A010121F");
                // Set8KConfig_2, at index 2, is the last entry, so the aligned lists hold three
                // items for this module.
                io.offlineTitleList.Add("Set8KConfig_2"); io.offlineCmdList.Add("24S0C2A010121F");

            }
            else if (io.module.ID.Equals("8055"))
            {
                // The 8055 table has two entries. The power-on entry comes first at index 0 and
                // the safe value second at index 1, which reverses the tC8/tR5 order. Neither has
                // a separate SET entry after it.
                io.hasOfflineCmdList = true;

                // The title DO_POWER_ON differs from the DO_POWER_ON_VALUE and
                // DO_POWER_ON_SAFE_VALUE titles used elsewhere, so a lookup by one of those names
                // will not find this entry.
                io.offlineTitleList.Add("DO_POWER_ON"); io.offlineCmdList.Add("7ES15P21F");                  // Power On State : 0,0,0,0 (All Relay OFF)
                // The title DO_SAFE_VALUE is shared with the tC8/tR5 and tP4A4 tables, but the
                // command text differs from both.
                io.offlineTitleList.Add("DO_SAFE_VALUE"); io.offlineCmdList.Add("7ES15S21F");               // Safe Value     : 0,0,0,0 (All Relay OFF)
            }

            // This pass runs only when a branch set the flag. For the RU/USB IDs and for unknown
            // IDs it is skipped: cmdDescList keeps whatever it held before, and the other four
            // lists stay empty.
            if (io.hasOfflineCmdList)
            {
                // cmdDescList is cleared rather than recreated, so it must already exist on io; a
                // null list would throw here. Clearing drops the descriptions from a previous
                // load, so the count after the loop matches the new command list.
                io.cmdDescList.Clear();
                // The loop runs once per command. Afterwards cmdDescList, offlineRecList and
                // offlineCmdStatus each hold exactly offlineCmdList.Count items, for example 136
                // for 608832, 54 for 7527 and 2 for 8055. The loop variable itself is never read;
                // only the number of iterations matters.
                foreach (String str in io.offlineCmdList)
                {
                    // Every command starts with the same placeholder description, so descriptions
                    // cannot tell two commands apart until something else replaces them.
                    io.cmdDescList.Add("NONE");
                    // Each command gets its own record slot, created as an empty string, at the
                    // same index as the command.
                    io.offlineRecList.Add("");
                    // Each command's status starts at -1, so every index of offlineCmdStatus holds
                    // the same value right after loading.
                    io.offlineCmdStatus.Add(-1);
                }
            }
            // The return value is the flag set by the chosen branch. Callers get false for an ID
            // without a table, together with empty offline lists.
            return io.hasOfflineCmdList;
        }
    }
}
