/*
 * Builds the per-model table of offline configuration commands for sensor modules and stores it on
 * the CIO object passed in. Load_Sensor_OfflineCmd first resets the flag and replaces the title,
 * command, record and status lists, then picks a branch by the module's ID string. Each branch
 * appends a title and its command string in pairs, so both lists grow together. If a branch
 * matched, the description, record and status lists are padded to the same length, with empty
 * strings and -1. The caller gets back the flag that says whether any table was loaded.
 */
using System;
using System.Collections.Generic;

namespace LANNOTRA
{
    /// <summary>
    /// The offline command list for sensor type
    /// </summary>
    public static partial class OfflineCmdList
    {
        /// <summary>
        /// Fills io's offline lists for the module named by io.module.ID and returns true only when
        /// that ID matched a case. io is passed by ref; the method writes its fields and never
        /// assigns io itself. On any call the lists from an earlier call are dropped, so calling it
        /// again resets every status to -1 and every record to an empty string. The matched case
        /// sets the order of entries, and index i in every list refers to the same command.
        /// </summary>
        public static bool Load_Sensor_OfflineCmd(ref CIO io, bool needNotify)
        {
            // Cleared first so that an ID with no case ends with the flag false, even if an
            // earlier call for another module had set it.
            io.hasOfflineCmdList = false;
            // New list objects are created rather than cleared, so any reference a caller kept to
            // the old lists keeps the old contents and is no longer linked to io. These four lists
            // start empty for every ID, including IDs that reach the default branch.
            io.offlineCmdStatus = new List<int>();
            io.offlineRecList = new List<string>();
            // offlineCmdList and offlineTitleList are filled in strict pairs below: each Add on
            // the title list is followed by one Add on the command list. Index i in one therefore
            // names index i in the other. Adding a title without its command, or the other way
            // round, would shift every later pairing in that case.
            io.offlineCmdList = new List<string>();
            io.offlineTitleList = new List<string>();

            // The switch compares the ID as an exact, case-sensitive string. For example "iSN101"
            // matches, while "ISN101" or "iSN101 " with a trailing space fall to default. A null
            // ID also reaches default, because no case label is null. Several labels stacked over
            // one body share that body's list exactly.
            switch (io.module.ID)
            {
                /**********************/
                /***  sensor modules  ***/
                /**********************/
                case "LC131":
                    // Each matched case sets the flag to true before adding entries. The flag is
                    // what later decides whether the description, record and status lists get
                    // padded.
                    io.hasOfflineCmdList = true;

                    // MODULE_CONFIG is the first entry of every case except iSN201. So in those
                    // cases index 0 of the command list holds that model's MODULE_CONFIG string,
                    // and the strings differ between models.
                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("256040060021F");

                    io.offlineTitleList.Add("DI_REVERSE");
                    io.offlineCmdList.Add("7ED0021F");

                    io.offlineTitleList.Add("SET_ALARM_STATUS");
                    io.offlineCmdList.Add("40DA21F");

                    io.offlineTitleList.Add("DI_CHALARM");
                    io.offlineCmdList.Add("40AD0021F");

                    io.offlineTitleList.Add("DI_CHSHORTALARM");
                    io.offlineCmdList.Add("40AS0021F");

                    io.offlineTitleList.Add("DO_POWER_ON_SAFE_VALUE");
                    io.offlineCmdList.Add("7E5000021F");

                    io.offlineTitleList.Add("SET_WDT_STATUS_TIMER");
                    io.offlineCmdList.Add("7E30FF21F");

                    io.offlineTitleList.Add("CLEAR_WDT_FLAG");
                    io.offlineCmdList.Add("7E121F");

                    io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                    // LC131 gets nine entries in all. Its RESPONSE_DELAY_TIME string ends in W, as
                    // LC103's does, where most other cases end the same title's string in F.
                    // Entries with the same title are therefore not interchangeable between cases,
                    // and each string should be kept as written.
                    io.offlineCmdList.Add("7ERD0021W");
                    break;
                // LC101 and LC101H share this body, so both get the same 19 entries in the same
                // order. Adding a label here gives the new ID this table unchanged.
                case "LC101":
                case "LC101H":
                    io.hasOfflineCmdList = true;

                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("250100060021F");

                    io.offlineTitleList.Add("DI_CONNECTION");
                    io.offlineCmdList.Add("24LC0021F");

                    io.offlineTitleList.Add("CH0_ALARM_MODE");
                    io.offlineCmdList.Add("40EALC021F");

                    io.offlineTitleList.Add("CH0_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+00.000C021F");

                    io.offlineTitleList.Add("CH0_LOW_ALARM_LIMIT");
                    io.offlineCmdList.Add("40LO+00.000C021F");

                    // The next five entries form a sequence: read, compare, write to EEP, value,
                    // set. The command string "40003EF" appears twice here, under
                    // COMPARE_DO_SAFE_VALUE and under DO_SAFE_VALUE. Because the same string
                    // occurs at more than one index, only the index or the title tells these
                    // entries apart.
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

                    // The power-on group repeats the shape of the safe-value group above: read,
                    // compare, write to EEP, value, set. It reuses "40003EF" twice more. In LC101
                    // that string is found at indices 6, 8, 11 and 13.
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
                    io.offlineCmdList.Add("7E30FA21F");

                    io.offlineTitleList.Add("CLEAR_WDT_FLAG");
                    io.offlineCmdList.Add("7E121F");

                    // POWERON_DELAY_TIME comes just before RESPONSE_DELAY_TIME here. This order,
                    // like all order in these tables, fixes which index each later list entry
                    // lines up with.
                    io.offlineTitleList.Add("POWERON_DELAY_TIME");
                    io.offlineCmdList.Add("24LC2000021F");

                    io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                    io.offlineCmdList.Add("7ERD0021F");
					break;
                // LC102 and LC102H get LC101's table with three CH1 entries inserted after the CH0
                // limits. That makes 22 entries, and every entry from READ_DO_SAFE_VALUE onward
                // sits three places later than it does in LC101.
                case "LC102":
                case "LC102H":
                    io.hasOfflineCmdList = true;

                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("250100060021F");

                    io.offlineTitleList.Add("DI_CONNECTION");
                    io.offlineCmdList.Add("24LC0021F");

                    io.offlineTitleList.Add("CH0_ALARM_MODE");
                    io.offlineCmdList.Add("40EALC021F");

                    io.offlineTitleList.Add("CH0_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+00.000C021F");

                    io.offlineTitleList.Add("CH0_LOW_ALARM_LIMIT");
                    io.offlineCmdList.Add("40LO+00.000C021F");

                    // The CH1 strings differ from the CH0 strings above only in the digit just
                    // before the trailing 21F (C0 becomes C1). The title's channel number and that
                    // digit match.
                    io.offlineTitleList.Add("CH1_ALARM_MODE");
                    io.offlineCmdList.Add("40EALC121F");

                    io.offlineTitleList.Add("CH1_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+00.000C121F");

                    io.offlineTitleList.Add("CH1_LOW_ALARM_LIMIT");
                    io.offlineCmdList.Add("40LO+00.000C121F");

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
                    io.offlineCmdList.Add("7E30FA21F");

                    io.offlineTitleList.Add("CLEAR_WDT_FLAG");
                    io.offlineCmdList.Add("7E121F");

                    io.offlineTitleList.Add("POWERON_DELAY_TIME");
                    io.offlineCmdList.Add("24LC2000021F");

                    io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                    io.offlineCmdList.Add("7ERD0021F");
                    break;
                // LC103 and LC103H get a short table of five entries, with no watchdog pair and no
                // safe-value sequence.
                case "LC103":
                case "LC103H":
                    io.hasOfflineCmdList = true;

                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("252000060021F");

                    io.offlineTitleList.Add("DO_POWER_ON_VALUE");
                    // This DO_POWER_ON_VALUE string is not the "40003EF" used under the same title
                    // in LC101 and LC102. When several models need a table, each is copied from
                    // its own case, not from another one that shares titles.
                    io.offlineCmdList.Add("4003EF");

                    io.offlineTitleList.Add("SET_DO_POWER_ON_VALUE");
                    io.offlineCmdList.Add("7E5P21F");

                    io.offlineTitleList.Add("ENABLE_DI_CONNECTION");
                    io.offlineCmdList.Add("24LC0021F");

                    io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                    io.offlineCmdList.Add("7ERD0021W");
                    break;
                // LC104, SC4104 and SC6104 share one table of 12 entries. It is the only case with
                // TEMPERATURE_DISPLAY_FORMAT, CH0_TEMPERATURE_OFFSET or the SC_ titles.
                case "LC104":
                case "SC4104":
                case "SC6104":
                    io.hasOfflineCmdList = true;

                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("250000060021F");

                    io.offlineTitleList.Add("TEMPERATURE_DISPLAY_FORMAT");
                    io.offlineCmdList.Add("7EDC21F");

                    io.offlineTitleList.Add("CH0_TEMPERATURE_OFFSET");
                    io.offlineCmdList.Add("40A2C0T0021F");

                    // The three SC_ entries sit among the other entries, with POWERON_DELAY_TIME
                    // between the alarm range and the relay protect time. They are not a separate
                    // block, so their indices are 3, 4 and 6.
                    io.offlineTitleList.Add("SC_TEMPERATURE_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+026.0021F");

                    io.offlineTitleList.Add("SC_TEMPERATURE_ALARM_RANGE");
                    io.offlineCmdList.Add("40DT+000.5021F");

                    io.offlineTitleList.Add("POWERON_DELAY_TIME");
                    io.offlineCmdList.Add("24LC20BB821F");

                    io.offlineTitleList.Add("SC_RELAY_PROTECT_TIME");
                    io.offlineCmdList.Add("40PT0A21F");

                    io.offlineTitleList.Add("DO_POWER_ON_SAFE_VALUE");
                    io.offlineCmdList.Add("7E5000021F");

                    io.offlineTitleList.Add("ENABLE_DI_CONNECTION");
                    io.offlineCmdList.Add("24LC01921F");

                    io.offlineTitleList.Add("SET_WDT_STATUS_TIMER");
                    io.offlineCmdList.Add("7E30FA21F");

                    io.offlineTitleList.Add("CLEAR_WDT_FLAG");
                    io.offlineCmdList.Add("7E121F");

                    io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                    io.offlineCmdList.Add("7ERD0021F");
                    break;
                // LC221 gets 11 entries. After MODULE_CONFIG and DI_REVERSE come five channel-0
                // analog-output entries.
                case "LC221":
                    io.hasOfflineCmdList = true;

                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("250100060021F");

                    io.offlineTitleList.Add("DI_REVERSE");
                    io.offlineCmdList.Add("7ED0021F");

                    io.offlineTitleList.Add("CH0_SET_RANGE_SLEW");
                    io.offlineCmdList.Add("24902021F");

                    // The value entries for safe and power-on use the same string, "23+00.0003EF",
                    // as each other. Each is followed by its own set command, so the pairs are
                    // told apart by index and title only.
                    io.offlineTitleList.Add("CH0_AO_FOR_SAFE");
                    io.offlineCmdList.Add("23+00.0003EF");

                    io.offlineTitleList.Add("CH0_SET_AO_SAFE");
                    io.offlineCmdList.Add("7E5021F");

                    io.offlineTitleList.Add("CH0_AO_FOR_POWER");
                    io.offlineCmdList.Add("23+00.0003EF");

                    io.offlineTitleList.Add("CH0_SET_AO_POWER");
                    io.offlineCmdList.Add("244021F");

                    io.offlineTitleList.Add("DO_POWER_ON_SAFE_VALUE");
                    io.offlineCmdList.Add("7E5000021F");

                    io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                    io.offlineCmdList.Add("7ERD0021F");

                    io.offlineTitleList.Add("SET_WDT_STATUS_TIMER");
                    io.offlineCmdList.Add("7E30FA21F");

                    io.offlineTitleList.Add("CLEAR_WDT_FLAG");
                    io.offlineCmdList.Add("7E121F");
                    break;
                // LC223 has the same 11 titles as LC221, but DI_REVERSE is moved from index 1 to
                // index 7. A table built for one of the two cannot be matched index by index with
                // the other.
                case "LC223":
                    io.hasOfflineCmdList = true;

                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("250100060021F");

                    io.offlineTitleList.Add("CH0_SET_RANGE_SLEW");
                    io.offlineCmdList.Add("24902021F");

                    io.offlineTitleList.Add("CH0_AO_FOR_SAFE");
                    io.offlineCmdList.Add("23+00.0003EF");

                    io.offlineTitleList.Add("CH0_SET_AO_SAFE");
                    io.offlineCmdList.Add("7E5021F");

                    io.offlineTitleList.Add("CH0_AO_FOR_POWER");
                    io.offlineCmdList.Add("23+00.0003EF");

                    io.offlineTitleList.Add("CH0_SET_AO_POWER");
                    io.offlineCmdList.Add("244021F");

                    io.offlineTitleList.Add("DO_POWER_ON_SAFE_VALUE");
                    io.offlineCmdList.Add("7E5000021F");

                    // Besides its position, this DI_REVERSE string differs from LC221's by one
                    // character ("7ED0121F" against "7ED0021F").
                    io.offlineTitleList.Add("DI_REVERSE");
                    io.offlineCmdList.Add("7ED0121F");

                    io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                    io.offlineCmdList.Add("7ERD0021F");

                    io.offlineTitleList.Add("SET_WDT_STATUS_TIMER");
                    io.offlineCmdList.Add("7E30FA21F");

                    io.offlineTitleList.Add("CLEAR_WDT_FLAG");
                    io.offlineCmdList.Add("7E121F");
                    break;
                // LC305 yields the smallest table in this method: two entries. After the switch,
                // the padding loop runs twice, giving two empty descriptions, two empty records
                // and a status list of [-1, -1].
                case "LC305":
                    io.hasOfflineCmdList = true;

                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("250140060021F");

                    io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                    io.offlineCmdList.Add("7ERD0021F");
                    break;
                // PIR130 gets nine entries. It holds sensitivity, luminance, on-delay and buzzer
                // settings in that order, with POWERON_DELAY_TIME and RESPONSE_DELAY_TIME last.
                case "PIR130":
                    io.hasOfflineCmdList = true;

                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("250000060021F");

                    io.offlineTitleList.Add("SET_ALARM_STATUS");
                    io.offlineCmdList.Add("40EAL21F");

                    io.offlineTitleList.Add("HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+000.0021F");

                    io.offlineTitleList.Add("PIR_SENSITIVITY");
                    io.offlineCmdList.Add("24LCBC00121F");

                    io.offlineTitleList.Add("PIR_LUMINANCE");
                    io.offlineCmdList.Add("24LC5C00021F");

                    io.offlineTitleList.Add("PIR_ON_DELAY_TIME");
                    io.offlineCmdList.Add("24LC7C00621F");

                    io.offlineTitleList.Add("PIR_BUZZER_MODE");
                    io.offlineCmdList.Add("24LC9C00021F");

                    io.offlineTitleList.Add("POWERON_DELAY_TIME");
                    io.offlineCmdList.Add("24LC2006421F");

                    io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                    io.offlineCmdList.Add("7ERD0021F");

                    break;
                // Four IDs share this body. PIR230 has the same nine titles as PIR130, but the
                // on-delay comes before sensitivity and luminance. Several strings also differ,
                // for example the HIGH_ALARM_LIMIT value and the POWERON_DELAY_TIME string.
                case "PIR230":
                case "PIR230E":
                case "PIR230WF":
                case "PIR-230-WF":
                    io.hasOfflineCmdList = true;

                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("250100060021F");

                    io.offlineTitleList.Add("SET_ALARM_STATUS");
                    io.offlineCmdList.Add("40EAL21F");

                    io.offlineTitleList.Add("HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+065.0021F");

                    io.offlineTitleList.Add("PIR_ON_DELAY_TIME");
                    io.offlineCmdList.Add("24LC7C00221F");

                    io.offlineTitleList.Add("PIR_SENSITIVITY");
                    io.offlineCmdList.Add("24LCBC00021F");

                    io.offlineTitleList.Add("PIR_LUMINANCE");
                    io.offlineCmdList.Add("24LC5C00021F");

                    io.offlineTitleList.Add("PIR_BUZZER_MODE");
                    io.offlineCmdList.Add("24LC9C00021F");

                    io.offlineTitleList.Add("POWERON_DELAY_TIME");
                    io.offlineCmdList.Add("24LC2000021F");

                    io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                    io.offlineCmdList.Add("7ERD0021F");
                    break;
                // The PIR231 variants get seven entries, because the sensitivity and luminance
                // titles present for PIR230 are left out. Their BUZZER_MODE string differs from
                // PIR230's.
                case "PIR231":
                case "PIR231E":
                case "PIR231WF":
                case "PIR-231-WF":
                    io.hasOfflineCmdList = true;

                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("250100060021F");

                    io.offlineTitleList.Add("SET_ALARM_STATUS");
                    io.offlineCmdList.Add("40EAL21F");

                    io.offlineTitleList.Add("HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+065.0021F");

                    io.offlineTitleList.Add("PIR_ON_DELAY_TIME");
                    io.offlineCmdList.Add("24LC7C00221F");

                    io.offlineTitleList.Add("PIR_BUZZER_MODE");
                    io.offlineCmdList.Add("24LC9C00321F");

                    io.offlineTitleList.Add("POWERON_DELAY_TIME");
                    io.offlineCmdList.Add("24LC2000021F");

                    io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                    io.offlineCmdList.Add("7ERD0021F");
                    break;
                // Nine CL212 and DL302 labels share one body. Entries run: config, four sensor
                // offsets, seven alarm modes, seven high limits and five low limits. Then come an
                // optional backlight entry and a shared tail. CL IDs get 35 entries and DL IDs 36.
                case "CL212":
                case "CL212E":
                case "CL212WF":
                case "CL-212-WF":
                case "DL-302-WF":
                case "DL302":
                case "DL302IP65":
                case "DL302E":
                case "DL302WF":
                    io.hasOfflineCmdList = true;

                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("250100060021F");

                    // The offset strings are fixed-width text with an explicit sign. Offsets for
                    // the sensor kinds put the decimal point in different places, as "+00000." and
                    // "+000.00" show, so a new entry copies the format used under the same title.
                    io.offlineTitleList.Add("SENSOR_PM25_OFFSET");
                    io.offlineCmdList.Add("40PO+00000.21F");

                    io.offlineTitleList.Add("SENSOR_CO2_OFFSET");
                    io.offlineCmdList.Add("40C2+00000.21F");

                    io.offlineTitleList.Add("SENSOR_HUMIDITY_OFFSET");
                    io.offlineCmdList.Add("40HO+000.0021F");

                    io.offlineTitleList.Add("SENSOR_TEMPERATURE_OFFSET");
                    io.offlineCmdList.Add("40TO+000.0021F");

                    // CH0 to CH6 alarm modes differ only in the single channel digit after DAC.
                    // The same layout is reused by every case that writes "40DAC" alarm strings
                    // with one-digit channels.
                    io.offlineTitleList.Add("CH0_ALARM_MODE");
                    io.offlineCmdList.Add("40DAC021F");

		            io.offlineTitleList.Add("CH1_ALARM_MODE");
                    io.offlineCmdList.Add("40DAC121F");

		            io.offlineTitleList.Add("CH2_ALARM_MODE");
                    io.offlineCmdList.Add("40DAC221F");

		            io.offlineTitleList.Add("CH3_ALARM_MODE");
                    io.offlineCmdList.Add("40DAC321F");

		            io.offlineTitleList.Add("CH4_ALARM_MODE");
                    io.offlineCmdList.Add("40DAC421F");

		            io.offlineTitleList.Add("CH5_ALARM_MODE");
                    io.offlineCmdList.Add("40DAC521F");

		            io.offlineTitleList.Add("CH6_ALARM_MODE");
                    io.offlineCmdList.Add("40DAC621F");

                    // High limits use two widths of number. CH0 and CH1 write "+00010." with the
                    // point at the end, while CH2 to CH6 write a value with two decimals. Both
                    // forms keep the same total length before the C and channel digit.
                    io.offlineTitleList.Add("CH0_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+00010.C021F");

                    io.offlineTitleList.Add("CH1_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+00010.C121F");

                    io.offlineTitleList.Add("CH2_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+100.00C221F");

                    io.offlineTitleList.Add("CH3_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+100.00C321F");

                    io.offlineTitleList.Add("CH4_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+212.00C421F");

                    io.offlineTitleList.Add("CH5_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+100.00C521F");

                    io.offlineTitleList.Add("CH6_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+212.00C621F");

                    // Low limits exist here only for CH2 to CH6, so the table has seven high-limit
                    // entries but five low-limit entries. Code that pairs high and low limits by
                    // channel cannot assume one of each.
                    io.offlineTitleList.Add("CH2_LOW_ALARM_LIMIT");
                    io.offlineCmdList.Add("40LO+000.00C221F");

                    io.offlineTitleList.Add("CH3_LOW_ALARM_LIMIT");
                    io.offlineCmdList.Add("40LO-050.00C321F");

                    io.offlineTitleList.Add("CH4_LOW_ALARM_LIMIT");
                    io.offlineCmdList.Add("40LO-058.00C421F");

                    io.offlineTitleList.Add("CH5_LOW_ALARM_LIMIT");
                    io.offlineCmdList.Add("40LO-050.00C521F");

                    io.offlineTitleList.Add("CH6_LOW_ALARM_LIMIT");
                    io.offlineCmdList.Add("40LO-058.00C621F");

                    // Only IDs containing "DL" get a BACK_LIGHT entry. The test is a
                    // case-sensitive IndexOf: "DL302E" returns 0 and the entry is added, while
                    // "CL-212-WF" returns -1 and it is skipped. So BACK_LIGHT, when present, sits
                    // right after CH6_LOW_ALARM_LIMIT, and every later entry in a DL table is one
                    // index further on than in the CL table.
                    if (io.module.ID.IndexOf("DL") >= 0)
                    {
                        io.offlineTitleList.Add("BACK_LIGHT");
                        io.offlineCmdList.Add("40BLB421F");
                    }

                    // The tail from here is shared in shape by most CL and DL cases: buzzer status
                    // and interval, power-on safe value, five LOG entries, response delay, then
                    // the watchdog pair. The order of those blocks still varies between cases.
                    io.offlineTitleList.Add("BUZZER_STATUS");
                    io.offlineCmdList.Add("40BE0021F");

                    io.offlineTitleList.Add("BUZZER_INTERVAL");
                    io.offlineCmdList.Add("40BA1E21F");

                    io.offlineTitleList.Add("DO_POWER_ON_SAFE_VALUE");
                    io.offlineCmdList.Add("7E5010121F");

                    // The LOG sample mode, overwrite and period strings used here recur unchanged
                    // in most CL, DL and iSN201 tables. DL1038 uses its own mode, period, start
                    // and end strings.
                    io.offlineTitleList.Add("LOG_SAMPLE_MODE");
                    io.offlineCmdList.Add("40DLC021F");

                    io.offlineTitleList.Add("LOG_OVERWRITE");
                    io.offlineCmdList.Add("40DLO021F");

                    io.offlineTitleList.Add("LOG_SAMPLE_PERIOD");
                    io.offlineCmdList.Add("40DLP00001021F");

                    // The start and end strings are fixed literals, the same in every case that
                    // has them except DL1038. They are not built from any runtime value.
                    io.offlineTitleList.Add("LOG_START_TIME");
                    io.offlineCmdList.Add("40DLB2014060100000021F");

                    io.offlineTitleList.Add("LOG_END_TIME");
                    io.offlineCmdList.Add("40DLE2014060200000021F");

                    io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                    io.offlineCmdList.Add("7ERD0021F");

                    // SET_WDT_STATUS_TIMER followed by CLEAR_WDT_FLAG appears as an adjacent pair
                    // in each case that has either title. The timer string is "7E30FA21F" here and
                    // "7E30FF21F" only in LC131.
                    io.offlineTitleList.Add("SET_WDT_STATUS_TIMER");
                    io.offlineCmdList.Add("7E30FA21F");

                    io.offlineTitleList.Add("CLEAR_WDT_FLAG");
                    io.offlineCmdList.Add("7E121F");
                    break;
                // DL1020 has its own 50-entry table. It has no CO2 offset, but it adds PM1 and
                // PM10 offsets and alarm modes for 14 channels, CH0 to CH13.
                case "DL1020":
                    io.hasOfflineCmdList = true;

                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("250100060021F");

                    io.offlineTitleList.Add("SENSOR_PM25_OFFSET");
                    io.offlineCmdList.Add("40PO+00000.21F");

                    io.offlineTitleList.Add("SENSOR_PM1_OFFSET");
                    io.offlineCmdList.Add("40P1O+00000.21F");

                    io.offlineTitleList.Add("SENSOR_PM10_OFFSET");
                    io.offlineCmdList.Add("40P10O+00000.21F");

                    io.offlineTitleList.Add("SENSOR_HUMIDITY_OFFSET");
                    io.offlineCmdList.Add("40HO+000.0021F");

                    io.offlineTitleList.Add("SENSOR_TEMPERATURE_OFFSET");
                    io.offlineCmdList.Add("40TO+000.0021F");

                    io.offlineTitleList.Add("CH0_ALARM_MODE");
                    io.offlineCmdList.Add("40DAC021F");

                    io.offlineTitleList.Add("CH1_ALARM_MODE");
                    io.offlineCmdList.Add("40DAC121F");

                    io.offlineTitleList.Add("CH2_ALARM_MODE");
                    io.offlineCmdList.Add("40DAC221F");

                    io.offlineTitleList.Add("CH3_ALARM_MODE");
                    io.offlineCmdList.Add("40DAC321F");

                    io.offlineTitleList.Add("CH4_ALARM_MODE");
                    io.offlineCmdList.Add("40DAC421F");

                    io.offlineTitleList.Add("CH5_ALARM_MODE");
                    io.offlineCmdList.Add("40DAC521F");

                    io.offlineTitleList.Add("CH6_ALARM_MODE");
                    io.offlineCmdList.Add("40DAC621F");

                    io.offlineTitleList.Add("CH7_ALARM_MODE");
                    io.offlineCmdList.Add("40DAC721F");

                    io.offlineTitleList.Add("CH8_ALARM_MODE");
                    io.offlineCmdList.Add("40DAC821F");

                    io.offlineTitleList.Add("CH9_ALARM_MODE");
                    io.offlineCmdList.Add("40DAC921F");

                    // Channels from 10 upward are written as one hex letter: CH10 is A, CH11 B,
                    // CH12 C and CH13 D. So the one-character channel field reaches up to CH15
                    // (F); DL1038 writes two characters.
                    io.offlineTitleList.Add("CH10_ALARM_MODE");
                    io.offlineCmdList.Add("40DACA21F");

                    io.offlineTitleList.Add("CH11_ALARM_MODE");
                    io.offlineCmdList.Add("40DACB21F");

                    io.offlineTitleList.Add("CH12_ALARM_MODE");
                    io.offlineCmdList.Add("40DACC21F");

                    io.offlineTitleList.Add("CH13_ALARM_MODE");
                    io.offlineCmdList.Add("40DACD21F");

                    // DL1020 has low limits only for CH1 to CH5, one channel lower than in the
                    // CL212 group. Low limits come before the high limits here, which is the
                    // reverse of the CL212 order.
                    io.offlineTitleList.Add("CH1_LOW_ALARM_LIMIT");
                    io.offlineCmdList.Add("40LO+000.00C121F");

                    io.offlineTitleList.Add("CH2_LOW_ALARM_LIMIT");
                    io.offlineCmdList.Add("40LO-050.00C221F");

                    io.offlineTitleList.Add("CH3_LOW_ALARM_LIMIT");
                    io.offlineCmdList.Add("40LO-058.00C321F");

                    io.offlineTitleList.Add("CH4_LOW_ALARM_LIMIT");
                    io.offlineCmdList.Add("40LO-050.00C421F");

                    io.offlineTitleList.Add("CH5_LOW_ALARM_LIMIT");
                    io.offlineCmdList.Add("40LO-058.00C521F");

                    // High limits cover all 14 channels. CH8 to CH13 share the value "+30000." and
                    // differ only in the channel character.
                    io.offlineTitleList.Add("CH0_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+00100.C021F");

                    io.offlineTitleList.Add("CH1_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+100.00C121F");

                    io.offlineTitleList.Add("CH2_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+100.00C221F");

                    io.offlineTitleList.Add("CH3_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+212.00C321F");

                    io.offlineTitleList.Add("CH4_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+100.00C421F");

                    io.offlineTitleList.Add("CH5_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+212.00C521F");

                    io.offlineTitleList.Add("CH6_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+00100.C621F");

                    io.offlineTitleList.Add("CH7_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+00100.C721F");

                    io.offlineTitleList.Add("CH8_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+30000.C821F");

                    io.offlineTitleList.Add("CH9_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+30000.C921F");

                    io.offlineTitleList.Add("CH10_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+30000.CA21F");

                    io.offlineTitleList.Add("CH11_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+30000.CB21F");

                    io.offlineTitleList.Add("CH12_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+30000.CC21F");

                    io.offlineTitleList.Add("CH13_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+30000.CD21F");                

                    // This BUZZER_STATUS string is two characters longer than "40BE0021F", which
                    // CL212 uses under the same title. DL1021 and DL1022 use this longer form too.
                    io.offlineTitleList.Add("BUZZER_STATUS");
                    io.offlineCmdList.Add("40BE000021F");

                    io.offlineTitleList.Add("BUZZER_INTERVAL");
                    io.offlineCmdList.Add("40BA1E21F");

                    io.offlineTitleList.Add("LOG_SAMPLE_MODE");
                    io.offlineCmdList.Add("40DLC021F");

                    io.offlineTitleList.Add("LOG_OVERWRITE");
                    io.offlineCmdList.Add("40DLO021F");

                    io.offlineTitleList.Add("LOG_SAMPLE_PERIOD");
                    io.offlineCmdList.Add("40DLP00001021F");

                    io.offlineTitleList.Add("LOG_START_TIME");
                    io.offlineCmdList.Add("40DLB2014060100000021F");

                    io.offlineTitleList.Add("LOG_END_TIME");
                    io.offlineCmdList.Add("40DLE2014060200000021F");

                    io.offlineTitleList.Add("DO_POWER_ON_SAFE_VALUE");
                    io.offlineCmdList.Add("7E5000021F");
                    
                    io.offlineTitleList.Add("SET_WDT_STATUS_TIMER");
                    io.offlineCmdList.Add("7E30FA21F");

                    io.offlineTitleList.Add("CLEAR_WDT_FLAG");
                    io.offlineCmdList.Add("7E121F");

                    io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                    io.offlineCmdList.Add("7ERD0021F");
                    break;
                // Nine CL213 and DL303 labels share one body with eight channels, CH0 to CH7, and
                // a CO offset beside PM2.5 and CO2. CL IDs get 38 entries and DL IDs 39, the
                // difference being the conditional BACK_LIGHT.
                case "CL213":
                case "CL213E":
                case "CL213WF":
                case "CL-213-WF":
                case "DL-303-WF":
                case "DL303":
                case "DL303IP65":
                case "DL303E":
                case "DL303WF":
                    io.hasOfflineCmdList = true;

                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("250100060021F");

                    io.offlineTitleList.Add("SENSOR_PM25_OFFSET");
                    io.offlineCmdList.Add("40PO+00000.21F");

                    io.offlineTitleList.Add("SENSOR_CO_OFFSET");
                    io.offlineCmdList.Add("40CO+00000.21F");

                    io.offlineTitleList.Add("SENSOR_CO2_OFFSET");
                    io.offlineCmdList.Add("40C2+00000.21F");

                    io.offlineTitleList.Add("SENSOR_HUMIDITY_OFFSET");
                    io.offlineCmdList.Add("40HO+000.0021F");

                    io.offlineTitleList.Add("SENSOR_TEMPERATURE_OFFSET");
                    io.offlineCmdList.Add("40TO+000.0021F");

                    io.offlineTitleList.Add("CH0_ALARM_MODE");
                    io.offlineCmdList.Add("40DAC021F");

                    io.offlineTitleList.Add("CH1_ALARM_MODE");
                    io.offlineCmdList.Add("40DAC121F");

                    io.offlineTitleList.Add("CH2_ALARM_MODE");
                    io.offlineCmdList.Add("40DAC221F");

                    io.offlineTitleList.Add("CH3_ALARM_MODE");
                    io.offlineCmdList.Add("40DAC321F");

                    io.offlineTitleList.Add("CH4_ALARM_MODE");
                    io.offlineCmdList.Add("40DAC421F");

                    io.offlineTitleList.Add("CH5_ALARM_MODE");
                    io.offlineCmdList.Add("40DAC521F");

                    io.offlineTitleList.Add("CH6_ALARM_MODE");
                    io.offlineCmdList.Add("40DAC621F");

                    io.offlineTitleList.Add("CH7_ALARM_MODE");
                    io.offlineCmdList.Add("40DAC721F");

                    io.offlineTitleList.Add("CH0_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+00010.C021F");

                    io.offlineTitleList.Add("CH1_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+00010.C121F");

                    io.offlineTitleList.Add("CH2_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+00010.C221F");

                    io.offlineTitleList.Add("CH3_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+100.00C321F");

                    io.offlineTitleList.Add("CH4_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+100.00C421F");

                    io.offlineTitleList.Add("CH5_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+212.00C521F");

                    io.offlineTitleList.Add("CH6_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+100.00C621F");

                    io.offlineTitleList.Add("CH7_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+212.00C721F");

                    io.offlineTitleList.Add("CH3_LOW_ALARM_LIMIT");
                    io.offlineCmdList.Add("40LO+000.00C321F");

                    io.offlineTitleList.Add("CH4_LOW_ALARM_LIMIT");
                    io.offlineCmdList.Add("40LO-050.00C421F");

                    io.offlineTitleList.Add("CH5_LOW_ALARM_LIMIT");
                    io.offlineCmdList.Add("40LO-058.00C521F");

                    io.offlineTitleList.Add("CH6_LOW_ALARM_LIMIT");
                    io.offlineCmdList.Add("40LO-050.00C621F");

                    io.offlineTitleList.Add("CH7_LOW_ALARM_LIMIT");
                    io.offlineCmdList.Add("40LO-058.00C721F");

                    // The same "DL" substring test as in the CL212 group. For "DL-303-WF" IndexOf
                    // returns 0 and BACK_LIGHT becomes entry 28 of 39; for "CL213WF" it is skipped
                    // and BUZZER_STATUS takes index 27.
                    if (io.module.ID.IndexOf("DL") >= 0)
                    {
                        io.offlineTitleList.Add("BACK_LIGHT");
                        io.offlineCmdList.Add("40BLB421F");
                    }

                    io.offlineTitleList.Add("BUZZER_STATUS");
                    io.offlineCmdList.Add("40BE0021F");

                    io.offlineTitleList.Add("BUZZER_INTERVAL");
                    io.offlineCmdList.Add("40BA1E21F");

                    io.offlineTitleList.Add("LOG_SAMPLE_MODE");
                    io.offlineCmdList.Add("40DLC021F");

                    io.offlineTitleList.Add("LOG_OVERWRITE");
                    io.offlineCmdList.Add("40DLO021F");

                    io.offlineTitleList.Add("LOG_SAMPLE_PERIOD");
                    io.offlineCmdList.Add("40DLP00001021F");

                    io.offlineTitleList.Add("LOG_START_TIME");
                    io.offlineCmdList.Add("40DLB2014060100000021F");

                    io.offlineTitleList.Add("LOG_END_TIME");
                    io.offlineCmdList.Add("40DLE2014060200000021F");

                    io.offlineTitleList.Add("DO_POWER_ON_SAFE_VALUE");
                    io.offlineCmdList.Add("7E5000021F");

                    io.offlineTitleList.Add("SET_WDT_STATUS_TIMER");
                    io.offlineCmdList.Add("7E30FA21F");

                    io.offlineTitleList.Add("CLEAR_WDT_FLAG");
                    io.offlineCmdList.Add("7E121F");

                    io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                    io.offlineCmdList.Add("7ERD0021F");
                    break;

                // DL1021 has 53 entries. It has CO, PM2.5, PM1 and PM10 offsets, 15 alarm modes
                // (CH0 to CH14), low limits for CH2 to CH6 and 15 high limits.
                case "DL1021":
                    io.hasOfflineCmdList = true;

                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("250100060021F");

                    io.offlineTitleList.Add("SENSOR_CO_OFFSET");
                    io.offlineCmdList.Add("40CO+00000.21F");

                    io.offlineTitleList.Add("SENSOR_PM25_OFFSET");
                    io.offlineCmdList.Add("40PO+00000.21F");

                    io.offlineTitleList.Add("SENSOR_PM1_OFFSET");
                    io.offlineCmdList.Add("40P1O+00000.21F");

                    io.offlineTitleList.Add("SENSOR_PM10_OFFSET");
                    io.offlineCmdList.Add("40P10O+00000.21F");

                    io.offlineTitleList.Add("SENSOR_HUMIDITY_OFFSET");
                    io.offlineCmdList.Add("40HO+000.0021F");

                    io.offlineTitleList.Add("SENSOR_TEMPERATURE_OFFSET");
                    io.offlineCmdList.Add("40TO+000.0021F");

                    io.offlineTitleList.Add("CH0_ALARM_MODE");
                    io.offlineCmdList.Add("40DAC021F");

                    io.offlineTitleList.Add("CH1_ALARM_MODE");
                    io.offlineCmdList.Add("40DAC121F");

                    io.offlineTitleList.Add("CH2_ALARM_MODE");
                    io.offlineCmdList.Add("40DAC221F");

                    io.offlineTitleList.Add("CH3_ALARM_MODE");
                    io.offlineCmdList.Add("40DAC321F");

                    io.offlineTitleList.Add("CH4_ALARM_MODE");
                    io.offlineCmdList.Add("40DAC421F");

                    io.offlineTitleList.Add("CH5_ALARM_MODE");
                    io.offlineCmdList.Add("40DAC521F");

                    io.offlineTitleList.Add("CH6_ALARM_MODE");
                    io.offlineCmdList.Add("40DAC621F");

                    io.offlineTitleList.Add("CH7_ALARM_MODE");
                    io.offlineCmdList.Add("40DAC721F");

                    io.offlineTitleList.Add("CH8_ALARM_MODE");
                    io.offlineCmdList.Add("40DAC821F");

                    io.offlineTitleList.Add("CH9_ALARM_MODE");
                    io.offlineCmdList.Add("40DAC921F");

                    io.offlineTitleList.Add("CH10_ALARM_MODE");
                    io.offlineCmdList.Add("40DACA21F");

                    io.offlineTitleList.Add("CH11_ALARM_MODE");
                    io.offlineCmdList.Add("40DACB21F");

                    io.offlineTitleList.Add("CH12_ALARM_MODE");
                    io.offlineCmdList.Add("40DACC21F");

                    io.offlineTitleList.Add("CH13_ALARM_MODE");
                    io.offlineCmdList.Add("40DACD21F");

                    // CH14 is written as E, following the hex letter scheme. The DL1021 alarm-mode
                    // run ends here at index 21.
                    io.offlineTitleList.Add("CH14_ALARM_MODE");
                    io.offlineCmdList.Add("40DACE21F");

                    io.offlineTitleList.Add("CH2_LOW_ALARM_LIMIT");
                    io.offlineCmdList.Add("40LO+000.00C221F");

                    io.offlineTitleList.Add("CH3_LOW_ALARM_LIMIT");
                    io.offlineCmdList.Add("40LO-050.00C321F");

                    io.offlineTitleList.Add("CH4_LOW_ALARM_LIMIT");
                    io.offlineCmdList.Add("40LO-058.00C421F");

                    io.offlineTitleList.Add("CH5_LOW_ALARM_LIMIT");
                    io.offlineCmdList.Add("40LO-050.00C521F");

                    io.offlineTitleList.Add("CH6_LOW_ALARM_LIMIT");
                    io.offlineCmdList.Add("40LO-058.00C621F");

                    io.offlineTitleList.Add("CH0_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+00010.C021F");

                    io.offlineTitleList.Add("CH1_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+00100.C121F");

                    io.offlineTitleList.Add("CH2_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+100.00C221F");

                    io.offlineTitleList.Add("CH3_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+100.00C321F");

                    io.offlineTitleList.Add("CH4_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+212.00C421F");

                    io.offlineTitleList.Add("CH5_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+100.00C521F");

                    io.offlineTitleList.Add("CH6_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+212.00C621F");

                    io.offlineTitleList.Add("CH7_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+00100.C721F");

                    io.offlineTitleList.Add("CH8_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+00100.C821F");

                    io.offlineTitleList.Add("CH9_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+30000.C921F");

                    io.offlineTitleList.Add("CH10_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+30000.CA21F");

                    io.offlineTitleList.Add("CH11_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+30000.CB21F");

                    io.offlineTitleList.Add("CH12_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+30000.CC21F");

                    io.offlineTitleList.Add("CH13_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+30000.CD21F");

                    io.offlineTitleList.Add("CH14_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+30000.CE21F");                  

                    io.offlineTitleList.Add("LOG_SAMPLE_MODE");
                    io.offlineCmdList.Add("40DLC021F");

                    io.offlineTitleList.Add("LOG_OVERWRITE");
                    io.offlineCmdList.Add("40DLO021F");

                    io.offlineTitleList.Add("LOG_SAMPLE_PERIOD");
                    io.offlineCmdList.Add("40DLP00001021F");

                    io.offlineTitleList.Add("LOG_START_TIME");
                    io.offlineCmdList.Add("40DLB2014060100000021F");

                    io.offlineTitleList.Add("LOG_END_TIME");
                    io.offlineCmdList.Add("40DLE2014060200000021F");

                    io.offlineTitleList.Add("BUZZER_STATUS");
                    io.offlineCmdList.Add("40BE000021F");

                    io.offlineTitleList.Add("BUZZER_INTERVAL");
                    io.offlineCmdList.Add("40BA1E21F");

                    io.offlineTitleList.Add("DO_POWER_ON_SAFE_VALUE");
                    io.offlineCmdList.Add("7E5000021F");

                    io.offlineTitleList.Add("SET_WDT_STATUS_TIMER");
                    io.offlineCmdList.Add("7E30FA21F");
                    
                    io.offlineTitleList.Add("CLEAR_WDT_FLAG");
                    io.offlineCmdList.Add("7E121F");

                    io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                    io.offlineCmdList.Add("7ERD0021F");
                    break;
                // DL1022 also has 53 entries, with a CO2 offset in place of DL1021's CO offset.
                // Its alarm-mode strings use the "40EALC" form instead of "40DAC".
                case "DL1022":
                    io.hasOfflineCmdList = true;

                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("250100060021F");

                    io.offlineTitleList.Add("SENSOR_CO2_OFFSET");
                    io.offlineCmdList.Add("40C2+00000.21F");

                    io.offlineTitleList.Add("SENSOR_PM25_OFFSET");
                    io.offlineCmdList.Add("40PO+00000.21F");

                    io.offlineTitleList.Add("SENSOR_PM1_OFFSET");
                    io.offlineCmdList.Add("40P1O+00000.21F");

                    io.offlineTitleList.Add("SENSOR_PM10_OFFSET");
                    io.offlineCmdList.Add("40P10O+00000.21F");

                    io.offlineTitleList.Add("SENSOR_HUMIDITY_OFFSET");
                    io.offlineCmdList.Add("40HO+000.0021F");

                    io.offlineTitleList.Add("SENSOR_TEMPERATURE_OFFSET");
                    io.offlineCmdList.Add("40TO+000.0021F");

                    // Alarm-mode strings come in two forms across this file: "40DAC" plus channel,
                    // and "40EALC" plus channel. The form is chosen per case, not per title, so
                    // both appear under CH0_ALARM_MODE in different models.
                    io.offlineTitleList.Add("CH0_ALARM_MODE");
                    io.offlineCmdList.Add("40EALC021F");

                    io.offlineTitleList.Add("CH1_ALARM_MODE");
                    io.offlineCmdList.Add("40EALC121F");

                    io.offlineTitleList.Add("CH2_ALARM_MODE");
                    io.offlineCmdList.Add("40EALC221F");

                    io.offlineTitleList.Add("CH3_ALARM_MODE");
                    io.offlineCmdList.Add("40EALC321F");

                    io.offlineTitleList.Add("CH4_ALARM_MODE");
                    io.offlineCmdList.Add("40EALC421F");

                    io.offlineTitleList.Add("CH5_ALARM_MODE");
                    io.offlineCmdList.Add("40EALC521F");

                    io.offlineTitleList.Add("CH6_ALARM_MODE");
                    io.offlineCmdList.Add("40EALC621F");

                    io.offlineTitleList.Add("CH7_ALARM_MODE");
                    io.offlineCmdList.Add("40EALC721F");

                    io.offlineTitleList.Add("CH8_ALARM_MODE");
                    io.offlineCmdList.Add("40EALC821F");

                    io.offlineTitleList.Add("CH9_ALARM_MODE");
                    io.offlineCmdList.Add("40EALC921F");

                    io.offlineTitleList.Add("CH10_ALARM_MODE");
                    io.offlineCmdList.Add("40EALCA21F");

                    io.offlineTitleList.Add("CH11_ALARM_MODE");
                    io.offlineCmdList.Add("40EALCB21F");

                    io.offlineTitleList.Add("CH12_ALARM_MODE");
                    io.offlineCmdList.Add("40EALCC21F");

                    io.offlineTitleList.Add("CH13_ALARM_MODE");
                    io.offlineCmdList.Add("40EALCD21F");

                    io.offlineTitleList.Add("CH14_ALARM_MODE");
                    io.offlineCmdList.Add("40EALCE21F");

                    io.offlineTitleList.Add("CH2_LOW_ALARM_LIMIT");
                    io.offlineCmdList.Add("40LO+000.00C221F");

                    io.offlineTitleList.Add("CH3_LOW_ALARM_LIMIT");
                    io.offlineCmdList.Add("40LO-050.00C321F");

                    io.offlineTitleList.Add("CH4_LOW_ALARM_LIMIT");
                    io.offlineCmdList.Add("40LO-058.00C421F");

                    io.offlineTitleList.Add("CH5_LOW_ALARM_LIMIT");
                    io.offlineCmdList.Add("40LO-050.00C521F");

                    io.offlineTitleList.Add("CH6_LOW_ALARM_LIMIT");
                    io.offlineCmdList.Add("40LO-058.00C621F");

                    io.offlineTitleList.Add("CH0_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+01000.C021F");

                    io.offlineTitleList.Add("CH1_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+00100.C121F");

                    io.offlineTitleList.Add("CH2_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+100.00C221F");

                    io.offlineTitleList.Add("CH3_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+100.00C321F");

                    io.offlineTitleList.Add("CH4_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+212.00C421F");

                    io.offlineTitleList.Add("CH5_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+100.00C521F");

                    io.offlineTitleList.Add("CH6_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+212.00C621F");

                    io.offlineTitleList.Add("CH7_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+00100.C721F");

                    io.offlineTitleList.Add("CH8_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+00100.C821F");

                    io.offlineTitleList.Add("CH9_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+30000.C921F");

                    io.offlineTitleList.Add("CH10_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+30000.CA21F");

                    io.offlineTitleList.Add("CH11_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+30000.CB21F");

                    io.offlineTitleList.Add("CH12_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+30000.CC21F");

                    io.offlineTitleList.Add("CH13_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+30000.CD21F");

                    io.offlineTitleList.Add("CH14_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+30000.CE21F");               

                    io.offlineTitleList.Add("BUZZER_STATUS");
                    io.offlineCmdList.Add("40BE000021F");

                    io.offlineTitleList.Add("BUZZER_INTERVAL");
                    io.offlineCmdList.Add("40BA1E21F");

                    io.offlineTitleList.Add("DO_POWER_ON_SAFE_VALUE");
                    io.offlineCmdList.Add("7E5000021F");

                    io.offlineTitleList.Add("LOG_SAMPLE_MODE");
                    io.offlineCmdList.Add("40DLC021F");

                    io.offlineTitleList.Add("LOG_OVERWRITE");
                    io.offlineCmdList.Add("40DLO021F");

                    io.offlineTitleList.Add("LOG_SAMPLE_PERIOD");
                    io.offlineCmdList.Add("40DLP00001021F");

                    io.offlineTitleList.Add("LOG_START_TIME");
                    io.offlineCmdList.Add("40DLB2014060100000021F");

                    io.offlineTitleList.Add("LOG_END_TIME");
                    io.offlineCmdList.Add("40DLE2014060200000021F");

                    io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                    io.offlineCmdList.Add("7ERD0021F");

                    io.offlineTitleList.Add("SET_WDT_STATUS_TIMER");
                    io.offlineCmdList.Add("7E30FA21F");

                    io.offlineTitleList.Add("CLEAR_WDT_FLAG");
                    io.offlineCmdList.Add("7E121F");
                    break;
                // DL1023 has 56 entries and the most channels of the one-character form, 16 (CH0
                // to CH15). The low limits for CH3 to CH7 follow the high limits, and the log
                // block comes before the buzzer entries.
                case "DL1023":
                    io.hasOfflineCmdList = true;

                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("250100060021F");

                    io.offlineTitleList.Add("SENSOR_CO_OFFSET");
                    io.offlineCmdList.Add("40CO+00000.21F");

                    io.offlineTitleList.Add("SENSOR_CO2_OFFSET");
                    // Several DL1023 offsets are negative literals, such as "-00010." and
                    // "-001.00", where most cases use zero offsets. The sign character is part of
                    // the fixed-width field.
                    io.offlineCmdList.Add("40C2-00010.21F");

                    io.offlineTitleList.Add("SENSOR_PM25_OFFSET");
                    io.offlineCmdList.Add("40PO-00010.21F");

                    io.offlineTitleList.Add("SENSOR_PM1_OFFSET");
                    io.offlineCmdList.Add("40P1O-00010.21F");

                    io.offlineTitleList.Add("SENSOR_PM10_OFFSET");
                    io.offlineCmdList.Add("40P10O-00010.21F");

                    io.offlineTitleList.Add("SENSOR_HUMIDITY_OFFSET");
                    io.offlineCmdList.Add("40HO-001.0021F");

                    io.offlineTitleList.Add("SENSOR_TEMPERATURE_OFFSET");
                    io.offlineCmdList.Add("40TO-001.0021F");

                    io.offlineTitleList.Add("CH0_ALARM_MODE");
                    io.offlineCmdList.Add("40DAC021F");

                    io.offlineTitleList.Add("CH1_ALARM_MODE");
                    io.offlineCmdList.Add("40DAC121F");

                    io.offlineTitleList.Add("CH2_ALARM_MODE");
                    io.offlineCmdList.Add("40DAC221F");

                    io.offlineTitleList.Add("CH3_ALARM_MODE");
                    io.offlineCmdList.Add("40DAC321F");

                    io.offlineTitleList.Add("CH4_ALARM_MODE");
                    io.offlineCmdList.Add("40DAC421F");

                    io.offlineTitleList.Add("CH5_ALARM_MODE");
                    io.offlineCmdList.Add("40DAC521F");

                    io.offlineTitleList.Add("CH6_ALARM_MODE");
                    io.offlineCmdList.Add("40DAC621F");

                    io.offlineTitleList.Add("CH7_ALARM_MODE");
                    io.offlineCmdList.Add("40DAC721F");

                    io.offlineTitleList.Add("CH8_ALARM_MODE");
                    io.offlineCmdList.Add("40DAC821F");

                    io.offlineTitleList.Add("CH9_ALARM_MODE");
                    io.offlineCmdList.Add("40DAC921F");

                    io.offlineTitleList.Add("CH10_ALARM_MODE");
                    io.offlineCmdList.Add("40DACA21F");

                    io.offlineTitleList.Add("CH11_ALARM_MODE");
                    io.offlineCmdList.Add("40DACB21F");

                    io.offlineTitleList.Add("CH12_ALARM_MODE");
                    io.offlineCmdList.Add("40DACC21F");

                    io.offlineTitleList.Add("CH13_ALARM_MODE");
                    io.offlineCmdList.Add("40DACD21F");

                    io.offlineTitleList.Add("CH14_ALARM_MODE");
                    io.offlineCmdList.Add("40DACE21F");

                    // CH15 is written as F, the last value the one-character channel field can
                    // hold.
                    io.offlineTitleList.Add("CH15_ALARM_MODE");
                    io.offlineCmdList.Add("40DACF21F");

                    io.offlineTitleList.Add("CH0_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+00050.C021F");

                    io.offlineTitleList.Add("CH1_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+01000.C121F");

                    io.offlineTitleList.Add("CH2_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+00100.C221F");

                    io.offlineTitleList.Add("CH3_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+100.00C321F");

                    io.offlineTitleList.Add("CH4_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+100.00C421F");

                    io.offlineTitleList.Add("CH5_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+212.00C521F");

                    io.offlineTitleList.Add("CH6_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+100.00C621F");

                    io.offlineTitleList.Add("CH7_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+212.00C721F");

                    io.offlineTitleList.Add("CH8_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+00100.C821F");

                    io.offlineTitleList.Add("CH9_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+00100.C921F");

                    io.offlineTitleList.Add("CH10_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+30000.CA21F");

                    io.offlineTitleList.Add("CH11_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+30000.CB21F");

                    io.offlineTitleList.Add("CH12_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+30000.CC21F");

                    io.offlineTitleList.Add("CH13_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+30000.CD21F");

                    io.offlineTitleList.Add("CH14_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+30000.CE21F");

                    io.offlineTitleList.Add("CH15_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+30000.CF21F");

                    io.offlineTitleList.Add("CH3_LOW_ALARM_LIMIT");
                    io.offlineCmdList.Add("40LO+000.00C321F");

                    io.offlineTitleList.Add("CH4_LOW_ALARM_LIMIT");
                    io.offlineCmdList.Add("40LO-050.00C421F");

                    io.offlineTitleList.Add("CH5_LOW_ALARM_LIMIT");
                    io.offlineCmdList.Add("40LO-058.00C521F");

                    io.offlineTitleList.Add("CH6_LOW_ALARM_LIMIT");
                    io.offlineCmdList.Add("40LO-050.00C621F");

                    io.offlineTitleList.Add("CH7_LOW_ALARM_LIMIT");
                    io.offlineCmdList.Add("40LO-058.00C721F");                   

                    io.offlineTitleList.Add("LOG_SAMPLE_MODE");
                    io.offlineCmdList.Add("40DLC021F");

                    io.offlineTitleList.Add("LOG_OVERWRITE");
                    io.offlineCmdList.Add("40DLO021F");

                    io.offlineTitleList.Add("LOG_SAMPLE_PERIOD");
                    io.offlineCmdList.Add("40DLP00001021F");

                    io.offlineTitleList.Add("LOG_START_TIME");
                    io.offlineCmdList.Add("40DLB2014060100000021F");

                    io.offlineTitleList.Add("LOG_END_TIME");
                    io.offlineCmdList.Add("40DLE2014060200000021F");

                    io.offlineTitleList.Add("BUZZER_INTERVAL");
                    io.offlineCmdList.Add("40BA1E21F");

                    // DL1023's BUZZER_STATUS string differs from those of the other DL cases.
                    // BUZZER_INTERVAL is placed before it here, the reverse of DL1021's order.
                    io.offlineTitleList.Add("BUZZER_STATUS");
                    io.offlineCmdList.Add("40BEFFFF21F");

                    io.offlineTitleList.Add("DO_POWER_ON_SAFE_VALUE");
                    io.offlineCmdList.Add("7E50F0F21F");

                    io.offlineTitleList.Add("SET_WDT_STATUS_TIMER");
                    io.offlineCmdList.Add("7E30FA21F");

                    io.offlineTitleList.Add("CLEAR_WDT_FLAG");
                    io.offlineCmdList.Add("7E121F");

                    io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                    io.offlineCmdList.Add("7ERD0021F");
                    break;
                // DL1038 has the largest table in this method, 59 entries. It has nine offsets
                // including TVOC, 17 alarm modes (CH0 to CH16), low limits for CH4 to CH8 and 17
                // high limits.
                case "DL1038":
                    io.hasOfflineCmdList = true;

                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("250100060021F");

                    io.offlineTitleList.Add("SENSOR_TVOC_OFFSET");
                    io.offlineCmdList.Add("40VO+00009.21F");

                    io.offlineTitleList.Add("SENSOR_CO_OFFSET");
                    io.offlineCmdList.Add("40CO+00019.21F");

                    io.offlineTitleList.Add("SENSOR_CO2_OFFSET");
                    io.offlineCmdList.Add("40C2+00010.21F");

                    io.offlineTitleList.Add("SENSOR_PM25_OFFSET");
                    io.offlineCmdList.Add("40PO+00009.21F");

                    io.offlineTitleList.Add("SENSOR_PM1_OFFSET");
                    io.offlineCmdList.Add("40P1O-00001.21F");

                    io.offlineTitleList.Add("SENSOR_PM10_OFFSET");
                    io.offlineCmdList.Add("40P10O+00009.21F");

                    io.offlineTitleList.Add("SENSOR_HUMIDITY_OFFSET");
                    io.offlineCmdList.Add("40HO-030.0021F");

                    io.offlineTitleList.Add("SENSOR_TEMPERATURE_OFFSET");
                    io.offlineCmdList.Add("40TO-000.3021F");

                    // DL1038 writes the channel as two hex characters: CH0 becomes "00" and CH10
                    // becomes "0A". Strings from the one-character cases cannot be copied into
                    // this case without widening that field.
                    io.offlineTitleList.Add("CH0_ALARM_MODE");
                    io.offlineCmdList.Add("40DAC0021F");

                    io.offlineTitleList.Add("CH1_ALARM_MODE");
                    io.offlineCmdList.Add("40DAC0121F");

                    io.offlineTitleList.Add("CH2_ALARM_MODE");
                    io.offlineCmdList.Add("40DAC0221F");

                    io.offlineTitleList.Add("CH3_ALARM_MODE");
                    io.offlineCmdList.Add("40DAC0321F");

                    io.offlineTitleList.Add("CH4_ALARM_MODE");
                    io.offlineCmdList.Add("40DAC0421F");

                    io.offlineTitleList.Add("CH5_ALARM_MODE");
                    io.offlineCmdList.Add("40DAC0521F");

                    io.offlineTitleList.Add("CH6_ALARM_MODE");
                    io.offlineCmdList.Add("40DAC0621F");

                    io.offlineTitleList.Add("CH7_ALARM_MODE");
                    io.offlineCmdList.Add("40DAC0721F");

                    io.offlineTitleList.Add("CH8_ALARM_MODE");
                    io.offlineCmdList.Add("40DAC0821F");

                    io.offlineTitleList.Add("CH9_ALARM_MODE");
                    io.offlineCmdList.Add("40DAC0921F");

                    io.offlineTitleList.Add("CH10_ALARM_MODE");
                    io.offlineCmdList.Add("40DAC0A21F");

                    io.offlineTitleList.Add("CH11_ALARM_MODE");
                    io.offlineCmdList.Add("40DAC0B21F");

                    io.offlineTitleList.Add("CH12_ALARM_MODE");
                    io.offlineCmdList.Add("40DAC0C21F");

                    io.offlineTitleList.Add("CH13_ALARM_MODE");
                    io.offlineCmdList.Add("40DAC0D21F");

                    io.offlineTitleList.Add("CH14_ALARM_MODE");
                    io.offlineCmdList.Add("40DAC0E21F");

                    io.offlineTitleList.Add("CH15_ALARM_MODE");
                    io.offlineCmdList.Add("40DAC0F21F");

                    // CH16 needs the two-character field and appears as "10". The one-character
                    // form used elsewhere stops at F (CH15).
                    io.offlineTitleList.Add("CH16_ALARM_MODE");
                    io.offlineCmdList.Add("40DAC1021F");

                    // These low limits carry non-zero, differing values per channel, unlike the
                    // repeated low-limit values in most other cases. Each is written with a
                    // two-character channel, such as "C04".
                    io.offlineTitleList.Add("CH4_LOW_ALARM_LIMIT");
                    io.offlineCmdList.Add("40LO+020.00C0421F");

                    io.offlineTitleList.Add("CH5_LOW_ALARM_LIMIT");
                    io.offlineCmdList.Add("40LO+015.55C0521F");

                    io.offlineTitleList.Add("CH6_LOW_ALARM_LIMIT");
                    io.offlineCmdList.Add("40LO+060.00C0621F");

                    io.offlineTitleList.Add("CH7_LOW_ALARM_LIMIT");
                    io.offlineCmdList.Add("40LO-001.11C0721F");

                    io.offlineTitleList.Add("CH8_LOW_ALARM_LIMIT");
                    io.offlineCmdList.Add("40LO+030.00C0821F");

                    io.offlineTitleList.Add("CH0_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+00200.C0021F");

                    io.offlineTitleList.Add("CH1_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+10000.C0121F");

                    io.offlineTitleList.Add("CH2_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+00200.C0221F");

                    io.offlineTitleList.Add("CH3_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+00200.C0321F");

                    io.offlineTitleList.Add("CH4_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+075.00C0421F");

                    io.offlineTitleList.Add("CH5_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+060.00C0521F");

                    io.offlineTitleList.Add("CH6_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+140.00C0621F");

                    io.offlineTitleList.Add("CH7_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+060.00C0721F");

                    io.offlineTitleList.Add("CH8_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+140.00C0821F");

                    io.offlineTitleList.Add("CH9_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+00200.C0921F");

                    io.offlineTitleList.Add("CH10_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+00200.C0A21F");

                    io.offlineTitleList.Add("CH11_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+10000.C0B21F");

                    io.offlineTitleList.Add("CH12_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+10000.C0C21F");

                    io.offlineTitleList.Add("CH13_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+10000.C0D21F");

                    io.offlineTitleList.Add("CH14_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+10000.C0E21F");

                    io.offlineTitleList.Add("CH15_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+10000.C0F21F");

                    io.offlineTitleList.Add("CH16_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+10000.C1021F");

                    io.offlineTitleList.Add("BUZZER_STATUS");
                    io.offlineCmdList.Add("40BE01FFFF21F");

                    io.offlineTitleList.Add("BUZZER_INTERVAL");
                    io.offlineCmdList.Add("40BA0221F");                  

                    // DL1038's log entries differ from the shared block: the sample mode, period,
                    // start and end strings are all distinct literals. Only LOG_OVERWRITE matches
                    // the other cases.
                    io.offlineTitleList.Add("LOG_SAMPLE_MODE");
                    io.offlineCmdList.Add("40DLC121F");

                    io.offlineTitleList.Add("LOG_OVERWRITE");
                    io.offlineCmdList.Add("40DLO021F");

                    io.offlineTitleList.Add("LOG_SAMPLE_PERIOD");
                    io.offlineCmdList.Add("40DLP12010121F");

                    io.offlineTitleList.Add("LOG_START_TIME");
                    io.offlineCmdList.Add("40DLB2020081812000021F");

                    io.offlineTitleList.Add("LOG_END_TIME");
                    io.offlineCmdList.Add("40DLE2020081814000021F");

                    io.offlineTitleList.Add("DO_POWER_ON_SAFE_VALUE");
                    io.offlineCmdList.Add("7E50F0F21F");

                    io.offlineTitleList.Add("SET_WDT_STATUS_TIMER");
                    io.offlineCmdList.Add("7E30FA21F");

                    io.offlineTitleList.Add("CLEAR_WDT_FLAG");
                    io.offlineCmdList.Add("7E121F");

                    io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                    io.offlineCmdList.Add("7ERD0021F");
                    break;
                // CL250, CL250E and DL1050 share a 32-entry table with an O2 offset. BACK_LIGHT is
                // added without the "DL" test used in the CL212 and CL213 groups, so the CL IDs
                // here get it as well. There is no BUZZER_STATUS entry.
                case "CL250":
                case "CL250E":
                case "DL1050":
                    io.hasOfflineCmdList = true;

                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("250100060021F");

                    io.offlineTitleList.Add("SENSOR_O2_OFFSET");
                    io.offlineCmdList.Add("40OO+000.0021F");

                    io.offlineTitleList.Add("SENSOR_HUMIDITY_OFFSET");
                    io.offlineCmdList.Add("40HO+000.0021F");

                    io.offlineTitleList.Add("SENSOR_TEMPERATURE_OFFSET");
                    io.offlineCmdList.Add("40TO+000.0021F");

                    io.offlineTitleList.Add("CH0_ALARM_MODE");
                    io.offlineCmdList.Add("40DAC021F");

                    io.offlineTitleList.Add("CH1_ALARM_MODE");
                    io.offlineCmdList.Add("40DAC121F");

                    io.offlineTitleList.Add("CH2_ALARM_MODE");
                    io.offlineCmdList.Add("40DAC221F");

                    io.offlineTitleList.Add("CH3_ALARM_MODE");
                    io.offlineCmdList.Add("40DAC321F");

                    io.offlineTitleList.Add("CH4_ALARM_MODE");
                    io.offlineCmdList.Add("40DAC421F");

                    io.offlineTitleList.Add("CH5_ALARM_MODE");
                    io.offlineCmdList.Add("40DAC521F");

                    io.offlineTitleList.Add("CH0_LOW_ALARM_LIMIT");
                    io.offlineCmdList.Add("40LO+000.00C021F");

                    io.offlineTitleList.Add("CH1_LOW_ALARM_LIMIT");
                    io.offlineCmdList.Add("40LO+000.00C121F");

                    io.offlineTitleList.Add("CH2_LOW_ALARM_LIMIT");
                    io.offlineCmdList.Add("40LO-017.77C221F");

                    io.offlineTitleList.Add("CH3_LOW_ALARM_LIMIT");
                    io.offlineCmdList.Add("40LO+000.00C321F");

                    io.offlineTitleList.Add("CH4_LOW_ALARM_LIMIT");
                    io.offlineCmdList.Add("40LO-017.77C421F");

                    io.offlineTitleList.Add("CH5_LOW_ALARM_LIMIT");
                    io.offlineCmdList.Add("40LO+000.00C521F");

                    // High limits start at CH1, so there are five high-limit entries for six
                    // alarm-mode channels, while all six channels get low limits.
                    io.offlineTitleList.Add("CH1_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+100.00C121F");

                    io.offlineTitleList.Add("CH2_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+100.00C221F");

                    io.offlineTitleList.Add("CH3_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+212.00C321F");

                    io.offlineTitleList.Add("CH4_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+100.00C421F");

                    io.offlineTitleList.Add("CH5_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+212.00C521F");

                    io.offlineTitleList.Add("DO_POWER_ON_SAFE_VALUE");
                    io.offlineCmdList.Add("7E5000021F");

                    io.offlineTitleList.Add("LOG_SAMPLE_MODE");
                    io.offlineCmdList.Add("40DLC021F");

                    io.offlineTitleList.Add("LOG_OVERWRITE");
                    io.offlineCmdList.Add("40DLO021F");

                    io.offlineTitleList.Add("LOG_SAMPLE_PERIOD");
                    io.offlineCmdList.Add("40DLP00001021F");

                    io.offlineTitleList.Add("LOG_START_TIME");
                    io.offlineCmdList.Add("40DLB2014060100000021F");

                    io.offlineTitleList.Add("LOG_END_TIME");
                    io.offlineCmdList.Add("40DLE2014060200000021F");

                    // BACK_LIGHT comes after the log block here, and its string is not the one
                    // added in the CL212 and CL213 groups.
                    io.offlineTitleList.Add("BACK_LIGHT");
                    io.offlineCmdList.Add("40BLAA21F");

                    io.offlineTitleList.Add("BUZZER_INTERVAL");
                    io.offlineCmdList.Add("40BA0521F");

                    io.offlineTitleList.Add("SET_WDT_STATUS_TIMER");
                    io.offlineCmdList.Add("7E30FA21F");

                    io.offlineTitleList.Add("CLEAR_WDT_FLAG");
                    io.offlineCmdList.Add("7E121F");

                    io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                    io.offlineCmdList.Add("7ERD0021F");
                    break;

                // Four CL201 IDs share a 31-entry table: config, CO, humidity and temperature
                // offsets, six alarm modes, six high limits and five low limits (CH1 to CH5), then
                // the tail. The tail has BUZZER_INTERVAL but no BUZZER_STATUS.
                case "CL201":
                case "CL201WF":
                case "CL201E":
                case "CL-201-WF":
                    io.hasOfflineCmdList = true;

                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("250100060021F");

                    io.offlineTitleList.Add("SENSOR_CO_OFFSET");
                    io.offlineCmdList.Add("40CO+00000.21F");

                    io.offlineTitleList.Add("SENSOR_HUMIDITY_OFFSET");
                    io.offlineCmdList.Add("40HO+000.0021F");

                    io.offlineTitleList.Add("SENSOR_TEMPERATURE_OFFSET");
                    io.offlineCmdList.Add("40TO+000.0021F");

                    io.offlineTitleList.Add("CH0_ALARM_MODE");
                    io.offlineCmdList.Add("40DAC021F");

                    io.offlineTitleList.Add("CH1_ALARM_MODE");
                    io.offlineCmdList.Add("40DAC121F");

                    io.offlineTitleList.Add("CH2_ALARM_MODE");
                    io.offlineCmdList.Add("40DAC221F");

                    io.offlineTitleList.Add("CH3_ALARM_MODE");
                    io.offlineCmdList.Add("40DAC321F");

                    io.offlineTitleList.Add("CH4_ALARM_MODE");
                    io.offlineCmdList.Add("40DAC421F");

                    io.offlineTitleList.Add("CH5_ALARM_MODE");
                    io.offlineCmdList.Add("40DAC521F");

                    io.offlineTitleList.Add("CH0_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+00010.C021F");

                    io.offlineTitleList.Add("CH1_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+100.00C121F");

                    io.offlineTitleList.Add("CH2_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+100.00C221F");

                    io.offlineTitleList.Add("CH3_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+212.00C321F");

                    io.offlineTitleList.Add("CH4_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+100.00C421F");

                    io.offlineTitleList.Add("CH5_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+212.00C521F");

                    io.offlineTitleList.Add("CH1_LOW_ALARM_LIMIT");
                    io.offlineCmdList.Add("40LO+000.00C121F");

                    io.offlineTitleList.Add("CH2_LOW_ALARM_LIMIT");
                    io.offlineCmdList.Add("40LO-050.00C221F");

                    io.offlineTitleList.Add("CH3_LOW_ALARM_LIMIT");
                    io.offlineCmdList.Add("40LO-058.00C321F");

                    io.offlineTitleList.Add("CH4_LOW_ALARM_LIMIT");
                    io.offlineCmdList.Add("40LO-050.00C421F");

                    io.offlineTitleList.Add("CH5_LOW_ALARM_LIMIT");
                    io.offlineCmdList.Add("40LO-058.00C521F");

                    io.offlineTitleList.Add("DO_POWER_ON_SAFE_VALUE");
                    io.offlineCmdList.Add("7E5000021F");

                    io.offlineTitleList.Add("LOG_SAMPLE_MODE");
                    io.offlineCmdList.Add("40DLC021F");

                    io.offlineTitleList.Add("LOG_OVERWRITE");
                    io.offlineCmdList.Add("40DLO021F");

                    io.offlineTitleList.Add("LOG_SAMPLE_PERIOD");
                    io.offlineCmdList.Add("40DLP00001021F");

                    io.offlineTitleList.Add("LOG_START_TIME");
                    io.offlineCmdList.Add("40DLB2014060100000021F");

                    io.offlineTitleList.Add("LOG_END_TIME");
                    io.offlineCmdList.Add("40DLE2014060200000021F");

                    io.offlineTitleList.Add("BUZZER_INTERVAL");
                    io.offlineCmdList.Add("40BA3C21F");

                    io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                    io.offlineCmdList.Add("7ERD0021F");

                    io.offlineTitleList.Add("SET_WDT_STATUS_TIMER");
                    io.offlineCmdList.Add("7E30FA21F");

                    io.offlineTitleList.Add("CLEAR_WDT_FLAG");
                    io.offlineCmdList.Add("7E121F");
                    break;
                // CL202 matches CL201's layout with a CO2 offset in place of CO and an extra
                // AUTO_BASELINE entry. That gives 32 entries.
                case "CL202":
                case "CL202WF":
                case "CL202E":
                case "CL-202-WF":
                    io.hasOfflineCmdList = true;

                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("250100060021F");

                    io.offlineTitleList.Add("SENSOR_CO2_OFFSET");
                    io.offlineCmdList.Add("40C2+00000.21F");

                    io.offlineTitleList.Add("SENSOR_HUMIDITY_OFFSET");
                    io.offlineCmdList.Add("40HO+000.0021F");

                    io.offlineTitleList.Add("SENSOR_TEMPERATURE_OFFSET");
                    io.offlineCmdList.Add("40TO+000.0021F");

                    io.offlineTitleList.Add("CH0_ALARM_MODE");
                    io.offlineCmdList.Add("40DAC021F");

                    io.offlineTitleList.Add("CH1_ALARM_MODE");
                    io.offlineCmdList.Add("40DAC121F");

                    io.offlineTitleList.Add("CH2_ALARM_MODE");
                    io.offlineCmdList.Add("40DAC221F");

                    io.offlineTitleList.Add("CH3_ALARM_MODE");
                    io.offlineCmdList.Add("40DAC321F");

                    io.offlineTitleList.Add("CH4_ALARM_MODE");
                    io.offlineCmdList.Add("40DAC421F");

                    io.offlineTitleList.Add("CH5_ALARM_MODE");
                    io.offlineCmdList.Add("40DAC521F");

                    io.offlineTitleList.Add("CH0_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+00010.C021F");

                    io.offlineTitleList.Add("CH1_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+100.00C121F");

                    io.offlineTitleList.Add("CH2_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+100.00C221F");

                    io.offlineTitleList.Add("CH3_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+212.00C321F");

                    io.offlineTitleList.Add("CH4_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+100.00C421F");

                    io.offlineTitleList.Add("CH5_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+212.00C521F");

                    io.offlineTitleList.Add("CH1_LOW_ALARM_LIMIT");
                    io.offlineCmdList.Add("40LO+000.00C121F");

                    io.offlineTitleList.Add("CH2_LOW_ALARM_LIMIT");
                    io.offlineCmdList.Add("40LO-050.00C221F");

                    io.offlineTitleList.Add("CH3_LOW_ALARM_LIMIT");
                    io.offlineCmdList.Add("40LO-058.00C321F");

                    io.offlineTitleList.Add("CH4_LOW_ALARM_LIMIT");
                    io.offlineCmdList.Add("40LO-050.00C421F");

                    io.offlineTitleList.Add("CH5_LOW_ALARM_LIMIT");
                    io.offlineCmdList.Add("40LO-058.00C521F");

                    io.offlineTitleList.Add("DO_POWER_ON_SAFE_VALUE");
                    io.offlineCmdList.Add("7E5000021F");

                    io.offlineTitleList.Add("LOG_SAMPLE_MODE");
                    io.offlineCmdList.Add("40DLC021F");

                    io.offlineTitleList.Add("LOG_OVERWRITE");
                    io.offlineCmdList.Add("40DLO021F");

                    io.offlineTitleList.Add("LOG_SAMPLE_PERIOD");
                    io.offlineCmdList.Add("40DLP00001021F");

                    io.offlineTitleList.Add("LOG_START_TIME");
                    io.offlineCmdList.Add("40DLB2014060100000021F");

                    io.offlineTitleList.Add("LOG_END_TIME");
                    io.offlineCmdList.Add("40DLE2014060200000021F");

                    // AUTO_BASELINE appears only in the CL202 and CL203 tables. It sits after
                    // LOG_END_TIME and before BUZZER_INTERVAL, which moves the last three entries
                    // one place further on than in CL201.
                    io.offlineTitleList.Add("AUTO_BASELINE");
                    io.offlineCmdList.Add("40ABC021F");

                    io.offlineTitleList.Add("BUZZER_INTERVAL");
                    io.offlineCmdList.Add("40BA3C21F");

                    io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                    io.offlineCmdList.Add("7ERD0021F");

                    io.offlineTitleList.Add("SET_WDT_STATUS_TIMER");
                    io.offlineCmdList.Add("7E30FA21F");

                    io.offlineTitleList.Add("CLEAR_WDT_FLAG");
                    io.offlineCmdList.Add("7E121F");
                    break;

                // CL203 combines CO and CO2 offsets with seven channels (CH0 to CH6). It gets 35
                // entries, including AUTO_BASELINE, and its BUZZER_INTERVAL string differs from
                // CL202's.
                case "CL203":
                case "CL203WF":
                case "CL203E":
                case "CL-203-WF":
                    io.hasOfflineCmdList = true;

                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("250100060021F");

                    io.offlineTitleList.Add("SENSOR_CO_OFFSET");
                    io.offlineCmdList.Add("40CO+00000.21F");

                    io.offlineTitleList.Add("SENSOR_CO2_OFFSET");
                    io.offlineCmdList.Add("40C2+00000.21F");

                    io.offlineTitleList.Add("SENSOR_HUMIDITY_OFFSET");
                    io.offlineCmdList.Add("40HO+000.0021F");

                    io.offlineTitleList.Add("SENSOR_TEMPERATURE_OFFSET");
                    io.offlineCmdList.Add("40TO+000.0021F");

                    io.offlineTitleList.Add("CH0_ALARM_MODE");
                    io.offlineCmdList.Add("40DAC021F");

                    io.offlineTitleList.Add("CH1_ALARM_MODE");
                    io.offlineCmdList.Add("40DAC121F");

                    io.offlineTitleList.Add("CH2_ALARM_MODE");
                    io.offlineCmdList.Add("40DAC221F");

                    io.offlineTitleList.Add("CH3_ALARM_MODE");
                    io.offlineCmdList.Add("40DAC321F");

                    io.offlineTitleList.Add("CH4_ALARM_MODE");
                    io.offlineCmdList.Add("40DAC421F");

                    io.offlineTitleList.Add("CH5_ALARM_MODE");
                    io.offlineCmdList.Add("40DAC521F");

                    io.offlineTitleList.Add("CH6_ALARM_MODE");
                    io.offlineCmdList.Add("40DAC621F");

                    io.offlineTitleList.Add("CH0_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+00010.C021F");

                    io.offlineTitleList.Add("CH1_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+00010.C121F");

                    io.offlineTitleList.Add("CH2_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+100.00C221F");

                    io.offlineTitleList.Add("CH3_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+100.00C321F");

                    io.offlineTitleList.Add("CH4_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+212.00C421F");

                    io.offlineTitleList.Add("CH5_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+100.00C521F");

                    io.offlineTitleList.Add("CH6_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+212.00C621F");

                    io.offlineTitleList.Add("CH2_LOW_ALARM_LIMIT");
                    io.offlineCmdList.Add("40LO+000.00C221F");

                    io.offlineTitleList.Add("CH3_LOW_ALARM_LIMIT");
                    io.offlineCmdList.Add("40LO-050.00C321F");

                    io.offlineTitleList.Add("CH4_LOW_ALARM_LIMIT");
                    io.offlineCmdList.Add("40LO-058.00C421F");

                    io.offlineTitleList.Add("CH5_LOW_ALARM_LIMIT");
                    io.offlineCmdList.Add("40LO-050.00C521F");

                    io.offlineTitleList.Add("CH6_LOW_ALARM_LIMIT");
                    io.offlineCmdList.Add("40LO-058.00C621F");

                    io.offlineTitleList.Add("DO_POWER_ON_SAFE_VALUE");
                    io.offlineCmdList.Add("7E5010121F");

                    io.offlineTitleList.Add("LOG_SAMPLE_MODE");
                    io.offlineCmdList.Add("40DLC021F");

                    io.offlineTitleList.Add("LOG_OVERWRITE");
                    io.offlineCmdList.Add("40DLO021F");

                    io.offlineTitleList.Add("LOG_SAMPLE_PERIOD");
                    io.offlineCmdList.Add("40DLP00001021F");

                    io.offlineTitleList.Add("LOG_START_TIME");
                    io.offlineCmdList.Add("40DLB2014060100000021F");

                    io.offlineTitleList.Add("LOG_END_TIME");
                    io.offlineCmdList.Add("40DLE2014060200000021F");

                    io.offlineTitleList.Add("AUTO_BASELINE");
                    io.offlineCmdList.Add("40ABC021F");

                    io.offlineTitleList.Add("BUZZER_INTERVAL");
                    io.offlineCmdList.Add("40BA2521F");

                    io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                    io.offlineCmdList.Add("7ERD0021F");

                    io.offlineTitleList.Add("SET_WDT_STATUS_TIMER");
                    io.offlineCmdList.Add("7E30FA21F");

                    io.offlineTitleList.Add("CLEAR_WDT_FLAG");
                    io.offlineCmdList.Add("7E121F");
                    break;
                // CL204 has HCHO and TVOC offsets and seven channels. It uses the "40EALC" alarm
                // form and has 35 entries, with BUZZER_STATUS and BUZZER_INTERVAL before the
                // power-on safe value.
                case "CL204":
                case "CL204WF":
                case "CL204E":
                case "CL-204-WF":
                    io.hasOfflineCmdList = true;

                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("250100060021F");

                    io.offlineTitleList.Add("SENSOR_HCHO_OFFSET");
                    io.offlineCmdList.Add("40H2+00000.21F");

                    io.offlineTitleList.Add("SENSOR_TVOC_OFFSET");
                    io.offlineCmdList.Add("40VO+00000.21F");

                    io.offlineTitleList.Add("SENSOR_HUMIDITY_OFFSET");
                    io.offlineCmdList.Add("40HO+000.0021F");

                    io.offlineTitleList.Add("SENSOR_TEMPERATURE_OFFSET");
                    io.offlineCmdList.Add("40TO+000.0021F");

                    io.offlineTitleList.Add("CH0_ALARM_MODE");
                    io.offlineCmdList.Add("40EALC021F");

                    io.offlineTitleList.Add("CH1_ALARM_MODE");
                    io.offlineCmdList.Add("40EALC121F");

                    io.offlineTitleList.Add("CH2_ALARM_MODE");
                    io.offlineCmdList.Add("40EALC221F");

                    io.offlineTitleList.Add("CH3_ALARM_MODE");
                    io.offlineCmdList.Add("40EALC321F");

                    io.offlineTitleList.Add("CH4_ALARM_MODE");
                    io.offlineCmdList.Add("40EALC421F");

                    io.offlineTitleList.Add("CH5_ALARM_MODE");
                    io.offlineCmdList.Add("40EALC521F");

                    io.offlineTitleList.Add("CH6_ALARM_MODE");
                    io.offlineCmdList.Add("40EALC621F");

                    io.offlineTitleList.Add("CH0_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+00000.C021F");

                    io.offlineTitleList.Add("CH1_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+00000.C121F");

                    io.offlineTitleList.Add("CH2_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+100.00C221F");

                    io.offlineTitleList.Add("CH3_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+100.00C321F");

                    io.offlineTitleList.Add("CH4_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+212.00C421F");

                    io.offlineTitleList.Add("CH5_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+100.00C521F");

                    io.offlineTitleList.Add("CH6_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+212.00C621F");

                    io.offlineTitleList.Add("CH2_LOW_ALARM_LIMIT");
                    io.offlineCmdList.Add("40LO+000.00C221F");

                    io.offlineTitleList.Add("CH3_LOW_ALARM_LIMIT");
                    io.offlineCmdList.Add("40LO-050.00C321F");

                    io.offlineTitleList.Add("CH4_LOW_ALARM_LIMIT");
                    io.offlineCmdList.Add("40LO-058.00C421F");

                    io.offlineTitleList.Add("CH5_LOW_ALARM_LIMIT");
                    io.offlineCmdList.Add("40LO-050.00C521F");

                    io.offlineTitleList.Add("CH6_LOW_ALARM_LIMIT");
                    io.offlineCmdList.Add("40LO-058.00C621F");

                    io.offlineTitleList.Add("BUZZER_STATUS");
                    io.offlineCmdList.Add("40BE0021F");

                    io.offlineTitleList.Add("BUZZER_INTERVAL");
                    io.offlineCmdList.Add("40BA1E21F");

                    io.offlineTitleList.Add("DO_POWER_ON_SAFE_VALUE");
                    io.offlineCmdList.Add("7E5000021F");

                    io.offlineTitleList.Add("LOG_SAMPLE_MODE");
                    io.offlineCmdList.Add("40DLC021F");

                    io.offlineTitleList.Add("LOG_OVERWRITE");
                    io.offlineCmdList.Add("40DLO021F");

                    io.offlineTitleList.Add("LOG_SAMPLE_PERIOD");
                    io.offlineCmdList.Add("40DLP00001021F");

                    io.offlineTitleList.Add("LOG_START_TIME");
                    io.offlineCmdList.Add("40DLB2014060100000021F");

                    io.offlineTitleList.Add("LOG_END_TIME");
                    io.offlineCmdList.Add("40DLE2014060200000021F");

                    io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                    io.offlineCmdList.Add("7ERD0021F");

                    io.offlineTitleList.Add("SET_WDT_STATUS_TIMER");
                    io.offlineCmdList.Add("7E30FA21F");

                    io.offlineTitleList.Add("CLEAR_WDT_FLAG");
                    io.offlineCmdList.Add("7E121F");
                    break;
                // Ten CL205 and DL305 labels share this 32-entry table with an NH3 offset. Unlike
                // the CL212 and CL213 groups, this body has no "DL" test, so the DL305 IDs get no
                // BACK_LIGHT entry.
                case "CL205":
                case "CL205WF":
                case "CL205E":
                case "CL-205-WF":
                case "DL305":
                case "DL305E":
                case "DL305WF":
                case "DL-305-WF":
                case "DL305IP65":
                case "DL305IP43":
                    io.hasOfflineCmdList = true;

                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("250100060021F");

                    io.offlineTitleList.Add("SENSOR_NH3_OFFSET");
                    io.offlineCmdList.Add("40NO+00000.21F");

                    io.offlineTitleList.Add("SENSOR_HUMIDITY_OFFSET");
                    io.offlineCmdList.Add("40HO+000.0021F");

                    io.offlineTitleList.Add("SENSOR_TEMPERATURE_OFFSET");
                    io.offlineCmdList.Add("40TO+000.0021F");

                    io.offlineTitleList.Add("CH0_ALARM_MODE");
                    io.offlineCmdList.Add("40DAC021F");

                    io.offlineTitleList.Add("CH1_ALARM_MODE");
                    io.offlineCmdList.Add("40DAC121F");

                    io.offlineTitleList.Add("CH2_ALARM_MODE");
                    io.offlineCmdList.Add("40DAC221F");

                    io.offlineTitleList.Add("CH3_ALARM_MODE");
                    io.offlineCmdList.Add("40DAC321F");

                    io.offlineTitleList.Add("CH4_ALARM_MODE");
                    io.offlineCmdList.Add("40DAC421F");

                    io.offlineTitleList.Add("CH5_ALARM_MODE");
                    io.offlineCmdList.Add("40DAC521F");

                    io.offlineTitleList.Add("CH0_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+00000.C021F");

                    io.offlineTitleList.Add("CH1_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+100.00C121F");

                    io.offlineTitleList.Add("CH2_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+100.00C221F");

                    io.offlineTitleList.Add("CH3_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+212.00C321F");

                    io.offlineTitleList.Add("CH4_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+100.00C421F");

                    io.offlineTitleList.Add("CH5_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+212.00C521F");

                    io.offlineTitleList.Add("CH1_LOW_ALARM_LIMIT");
                    io.offlineCmdList.Add("40LO+000.00C121F");

                    io.offlineTitleList.Add("CH2_LOW_ALARM_LIMIT");
                    io.offlineCmdList.Add("40LO-050.00C221F");

                    io.offlineTitleList.Add("CH3_LOW_ALARM_LIMIT");
                    io.offlineCmdList.Add("40LO-058.00C321F");

                    io.offlineTitleList.Add("CH4_LOW_ALARM_LIMIT");
                    io.offlineCmdList.Add("40LO-050.00C421F");

                    io.offlineTitleList.Add("CH5_LOW_ALARM_LIMIT");
                    io.offlineCmdList.Add("40LO-058.00C521F");

                    io.offlineTitleList.Add("BUZZER_INTERVAL");
                    io.offlineCmdList.Add("40BA1E21F");

                    io.offlineTitleList.Add("BUZZER_STATUS");
                    io.offlineCmdList.Add("40BE0021F");

                    io.offlineTitleList.Add("DO_POWER_ON_SAFE_VALUE");
                    io.offlineCmdList.Add("7E5000021F");

                    io.offlineTitleList.Add("LOG_SAMPLE_MODE");
                    io.offlineCmdList.Add("40DLC021F");

                    io.offlineTitleList.Add("LOG_OVERWRITE");
                    io.offlineCmdList.Add("40DLO021F");

                    io.offlineTitleList.Add("LOG_SAMPLE_PERIOD");
                    io.offlineCmdList.Add("40DLP00001021F");

                    io.offlineTitleList.Add("LOG_START_TIME");
                    io.offlineCmdList.Add("40DLB2014060100000021F");

                    io.offlineTitleList.Add("LOG_END_TIME");
                    io.offlineCmdList.Add("40DLE2014060200000021F");

                    io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                    io.offlineCmdList.Add("7ERD0021F");

                    io.offlineTitleList.Add("SET_WDT_STATUS_TIMER");
                    io.offlineCmdList.Add("7E30FA21F");

                    io.offlineTitleList.Add("CLEAR_WDT_FLAG");
                    io.offlineCmdList.Add("7E121F");
                    break;
                // CL206 has an H2S offset and 32 entries. Its temperature offset literal is
                // negative, and the power-on safe value comes after the log block rather than
                // before it.
                case "CL206":
                case "CL206WF":
                case "CL206E":
                case "CL-206-WF":
                    io.hasOfflineCmdList = true;

                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("250100060021F");

                    io.offlineTitleList.Add("SENSOR_H2S_OFFSET");
                    io.offlineCmdList.Add("40SO+00000.21F");

                    io.offlineTitleList.Add("SENSOR_HUMIDITY_OFFSET");
                    io.offlineCmdList.Add("40HO+000.0021F");

                    io.offlineTitleList.Add("SENSOR_TEMPERATURE_OFFSET");
                    io.offlineCmdList.Add("40TO-001.0021F");

                    io.offlineTitleList.Add("CH0_ALARM_MODE");
                    io.offlineCmdList.Add("40DAC021F");

                    io.offlineTitleList.Add("CH1_ALARM_MODE");
                    io.offlineCmdList.Add("40DAC121F");

                    io.offlineTitleList.Add("CH2_ALARM_MODE");
                    io.offlineCmdList.Add("40DAC221F");

                    io.offlineTitleList.Add("CH3_ALARM_MODE");
                    io.offlineCmdList.Add("40DAC321F");

                    io.offlineTitleList.Add("CH4_ALARM_MODE");
                    io.offlineCmdList.Add("40DAC421F");

                    io.offlineTitleList.Add("CH5_ALARM_MODE");
                    io.offlineCmdList.Add("40DAC521F");

                    io.offlineTitleList.Add("CH0_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+00000.C021F");

                    io.offlineTitleList.Add("CH1_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+100.00C121F");

                    io.offlineTitleList.Add("CH2_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+100.00C221F");

                    io.offlineTitleList.Add("CH3_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+212.00C321F");

                    io.offlineTitleList.Add("CH4_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+100.00C421F");

                    io.offlineTitleList.Add("CH5_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+212.00C521F");

                    io.offlineTitleList.Add("CH1_LOW_ALARM_LIMIT");
                    io.offlineCmdList.Add("40LO+000.00C121F");

                    io.offlineTitleList.Add("CH2_LOW_ALARM_LIMIT");
                    io.offlineCmdList.Add("40LO-050.00C221F");

                    io.offlineTitleList.Add("CH3_LOW_ALARM_LIMIT");
                    io.offlineCmdList.Add("40LO-058.00C321F");

                    io.offlineTitleList.Add("CH4_LOW_ALARM_LIMIT");
                    io.offlineCmdList.Add("40LO-050.00C421F");

                    io.offlineTitleList.Add("CH5_LOW_ALARM_LIMIT");
                    io.offlineCmdList.Add("40LO-058.00C521F");

                    io.offlineTitleList.Add("BUZZER_INTERVAL");
                    io.offlineCmdList.Add("40BA1E21F");

                    io.offlineTitleList.Add("BUZZER_STATUS");
                    io.offlineCmdList.Add("40BE0021F");

                    io.offlineTitleList.Add("LOG_SAMPLE_MODE");
                    io.offlineCmdList.Add("40DLC021F");

                    io.offlineTitleList.Add("LOG_OVERWRITE");
                    io.offlineCmdList.Add("40DLO021F");

                    io.offlineTitleList.Add("LOG_SAMPLE_PERIOD");
                    io.offlineCmdList.Add("40DLP00001021F");

                    io.offlineTitleList.Add("LOG_START_TIME");
                    io.offlineCmdList.Add("40DLB2014060100000021F");

                    io.offlineTitleList.Add("LOG_END_TIME");
                    io.offlineCmdList.Add("40DLE2014060200000021F");

                    io.offlineTitleList.Add("DO_POWER_ON_SAFE_VALUE");
                    io.offlineCmdList.Add("7E5000021F");

                    io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                    io.offlineCmdList.Add("7ERD0021F");

                    io.offlineTitleList.Add("SET_WDT_STATUS_TIMER");
                    io.offlineCmdList.Add("7E30FA21F");

                    io.offlineTitleList.Add("CLEAR_WDT_FLAG");
                    io.offlineCmdList.Add("7E121F");
                    break;
                // CL207 has an HCHO offset, uses the "40EALC" alarm form and has 32 entries. The
                // HCHO offset string here is not the one CL204 uses.
                case "CL207":
                case "CL207WF":
                case "CL207E":
                case "CL-207-WF":
                    io.hasOfflineCmdList = true;

                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("250100060021F");

                    io.offlineTitleList.Add("SENSOR_HCHO_OFFSET");
                    io.offlineCmdList.Add("40H2+00001.21F");

                    io.offlineTitleList.Add("SENSOR_HUMIDITY_OFFSET");
                    io.offlineCmdList.Add("40HO+000.0021F");

                    io.offlineTitleList.Add("SENSOR_TEMPERATURE_OFFSET");
                    io.offlineCmdList.Add("40TO-001.0021F");

                    io.offlineTitleList.Add("CH0_ALARM_MODE");
                    io.offlineCmdList.Add("40EALC021F");

                    io.offlineTitleList.Add("CH1_ALARM_MODE");
                    io.offlineCmdList.Add("40EALC121F");

                    io.offlineTitleList.Add("CH2_ALARM_MODE");
                    io.offlineCmdList.Add("40EALC221F");

                    io.offlineTitleList.Add("CH3_ALARM_MODE");
                    io.offlineCmdList.Add("40EALC321F");

                    io.offlineTitleList.Add("CH4_ALARM_MODE");
                    io.offlineCmdList.Add("40EALC421F");

                    io.offlineTitleList.Add("CH5_ALARM_MODE");
                    io.offlineCmdList.Add("40EALC521F");

                    io.offlineTitleList.Add("CH0_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+00000.C021F");

                    io.offlineTitleList.Add("CH1_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+100.00C121F");

                    io.offlineTitleList.Add("CH2_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+100.00C221F");

                    io.offlineTitleList.Add("CH3_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+212.00C321F");

                    io.offlineTitleList.Add("CH4_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+100.00C421F");

                    io.offlineTitleList.Add("CH5_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+212.00C521F");

                    io.offlineTitleList.Add("CH1_LOW_ALARM_LIMIT");
                    io.offlineCmdList.Add("40LO+000.00C121F");

                    io.offlineTitleList.Add("CH2_LOW_ALARM_LIMIT");
                    io.offlineCmdList.Add("40LO-050.00C221F");

                    io.offlineTitleList.Add("CH3_LOW_ALARM_LIMIT");
                    io.offlineCmdList.Add("40LO-058.00C321F");

                    io.offlineTitleList.Add("CH4_LOW_ALARM_LIMIT");
                    io.offlineCmdList.Add("40LO-050.00C421F");

                    io.offlineTitleList.Add("CH5_LOW_ALARM_LIMIT");
                    io.offlineCmdList.Add("40LO-058.00C521F");

                    io.offlineTitleList.Add("BUZZER_STATUS");
                    io.offlineCmdList.Add("40BE0021F");

                    io.offlineTitleList.Add("BUZZER_INTERVAL");
                    io.offlineCmdList.Add("40BA1E21F");

                    io.offlineTitleList.Add("DO_POWER_ON_SAFE_VALUE");
                    io.offlineCmdList.Add("7E5010121F");

                    io.offlineTitleList.Add("LOG_SAMPLE_MODE");
                    io.offlineCmdList.Add("40DLC021F");

                    io.offlineTitleList.Add("LOG_OVERWRITE");
                    io.offlineCmdList.Add("40DLO021F");

                    io.offlineTitleList.Add("LOG_SAMPLE_PERIOD");
                    io.offlineCmdList.Add("40DLP00001021F");

                    io.offlineTitleList.Add("LOG_START_TIME");
                    io.offlineCmdList.Add("40DLB2014060100000021F");

                    io.offlineTitleList.Add("LOG_END_TIME");
                    io.offlineCmdList.Add("40DLE2014060200000021F");

                    io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                    io.offlineCmdList.Add("7ERD0021F");

                    io.offlineTitleList.Add("SET_WDT_STATUS_TIMER");
                    io.offlineCmdList.Add("7E30FA21F");

                    io.offlineTitleList.Add("CLEAR_WDT_FLAG");
                    io.offlineCmdList.Add("7E121F");
                    break;
                // CL208 has a TVOC offset and 32 entries. DO_POWER_ON_SAFE_VALUE comes directly
                // after the low limits, ahead of the buzzer entries.
                case "CL208":
                case "CL208WF":
                case "CL208E":
                case "CL-208-WF":
                    io.hasOfflineCmdList = true;

                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("250100060021F");

                    io.offlineTitleList.Add("SENSOR_TVOC_OFFSET");
                    io.offlineCmdList.Add("40VO+00000.21F");

                    io.offlineTitleList.Add("SENSOR_HUMIDITY_OFFSET");
                    io.offlineCmdList.Add("40HO+000.0021F");

                    io.offlineTitleList.Add("SENSOR_TEMPERATURE_OFFSET");
                    io.offlineCmdList.Add("40TO-001.0021F");

                    io.offlineTitleList.Add("CH0_ALARM_MODE");
                    io.offlineCmdList.Add("40EALC021F");

                    io.offlineTitleList.Add("CH1_ALARM_MODE");
                    io.offlineCmdList.Add("40EALC121F");

                    io.offlineTitleList.Add("CH2_ALARM_MODE");
                    io.offlineCmdList.Add("40EALC221F");

                    io.offlineTitleList.Add("CH3_ALARM_MODE");
                    io.offlineCmdList.Add("40EALC321F");

                    io.offlineTitleList.Add("CH4_ALARM_MODE");
                    io.offlineCmdList.Add("40EALC421F");

                    io.offlineTitleList.Add("CH5_ALARM_MODE");
                    io.offlineCmdList.Add("40EALC521F");

                    io.offlineTitleList.Add("CH0_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+00000.C021F");

                    io.offlineTitleList.Add("CH1_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+100.00C121F");

                    io.offlineTitleList.Add("CH2_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+100.00C221F");

                    io.offlineTitleList.Add("CH3_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+212.00C321F");

                    io.offlineTitleList.Add("CH4_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+100.00C421F");

                    io.offlineTitleList.Add("CH5_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+212.00C521F");

                    io.offlineTitleList.Add("CH1_LOW_ALARM_LIMIT");
                    io.offlineCmdList.Add("40LO+000.00C121F");

                    io.offlineTitleList.Add("CH2_LOW_ALARM_LIMIT");
                    io.offlineCmdList.Add("40LO-050.00C221F");

                    io.offlineTitleList.Add("CH3_LOW_ALARM_LIMIT");
                    io.offlineCmdList.Add("40LO-058.00C321F");

                    io.offlineTitleList.Add("CH4_LOW_ALARM_LIMIT");
                    io.offlineCmdList.Add("40LO-050.00C421F");

                    io.offlineTitleList.Add("CH5_LOW_ALARM_LIMIT");
                    io.offlineCmdList.Add("40LO-058.00C521F");

                    io.offlineTitleList.Add("DO_POWER_ON_SAFE_VALUE");
                    io.offlineCmdList.Add("7E5010121F");

                    io.offlineTitleList.Add("BUZZER_STATUS");
                    io.offlineCmdList.Add("40BE0021F");

                    io.offlineTitleList.Add("BUZZER_INTERVAL");
                    io.offlineCmdList.Add("40BA1E21F");

                    io.offlineTitleList.Add("LOG_SAMPLE_MODE");
                    io.offlineCmdList.Add("40DLC021F");

                    io.offlineTitleList.Add("LOG_OVERWRITE");
                    io.offlineCmdList.Add("40DLO021F");

                    io.offlineTitleList.Add("LOG_SAMPLE_PERIOD");
                    io.offlineCmdList.Add("40DLP00001021F");

                    io.offlineTitleList.Add("LOG_START_TIME");
                    io.offlineCmdList.Add("40DLB2014060100000021F");

                    io.offlineTitleList.Add("LOG_END_TIME");
                    io.offlineCmdList.Add("40DLE2014060200000021F");

                    io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                    io.offlineCmdList.Add("7ERD0021F");

                    io.offlineTitleList.Add("SET_WDT_STATUS_TIMER");
                    io.offlineCmdList.Add("7E30FA21F");

                    io.offlineTitleList.Add("CLEAR_WDT_FLAG");
                    io.offlineCmdList.Add("7E121F");
                    break;
                // CL210 has a PM2.5 offset, the "40DAC" alarm form and 32 entries. Its order
                // matches CL208's tail.
                case "CL210":
                case "CL210WF":
                case "CL210E":
                case "CL-210-WF":
                    io.hasOfflineCmdList = true;

                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("250100060021F");

                    io.offlineTitleList.Add("SENSOR_PM25_OFFSET");
                    io.offlineCmdList.Add("40PO+00000.21F");

                    io.offlineTitleList.Add("SENSOR_HUMIDITY_OFFSET");
                    io.offlineCmdList.Add("40HO+000.0021F");

                    io.offlineTitleList.Add("SENSOR_TEMPERATURE_OFFSET");
                    io.offlineCmdList.Add("40TO+000.0021F");

                    io.offlineTitleList.Add("CH0_ALARM_MODE");
                    io.offlineCmdList.Add("40DAC021F");

                    io.offlineTitleList.Add("CH1_ALARM_MODE");
                    io.offlineCmdList.Add("40DAC121F");

                    io.offlineTitleList.Add("CH2_ALARM_MODE");
                    io.offlineCmdList.Add("40DAC221F");

                    io.offlineTitleList.Add("CH3_ALARM_MODE");
                    io.offlineCmdList.Add("40DAC321F");

                    io.offlineTitleList.Add("CH4_ALARM_MODE");
                    io.offlineCmdList.Add("40DAC421F");

                    io.offlineTitleList.Add("CH5_ALARM_MODE");
                    io.offlineCmdList.Add("40DAC521F");

                    io.offlineTitleList.Add("CH0_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+00010.C021F");

                    io.offlineTitleList.Add("CH1_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+100.00C121F");

                    io.offlineTitleList.Add("CH2_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+100.00C221F");

                    io.offlineTitleList.Add("CH3_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+212.00C321F");

                    io.offlineTitleList.Add("CH4_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+100.00C421F");

                    io.offlineTitleList.Add("CH5_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+212.00C521F");

                    io.offlineTitleList.Add("CH1_LOW_ALARM_LIMIT");
                    io.offlineCmdList.Add("40LO+000.00C121F");

                    io.offlineTitleList.Add("CH2_LOW_ALARM_LIMIT");
                    io.offlineCmdList.Add("40LO-050.00C221F");

                    io.offlineTitleList.Add("CH3_LOW_ALARM_LIMIT");
                    io.offlineCmdList.Add("40LO-058.00C321F");

                    io.offlineTitleList.Add("CH4_LOW_ALARM_LIMIT");
                    io.offlineCmdList.Add("40LO-050.00C421F");

                    io.offlineTitleList.Add("CH5_LOW_ALARM_LIMIT");
                    io.offlineCmdList.Add("40LO-058.00C521F");

                    io.offlineTitleList.Add("DO_POWER_ON_SAFE_VALUE");
                    io.offlineCmdList.Add("7E5010121F");

                    io.offlineTitleList.Add("BUZZER_STATUS");
                    io.offlineCmdList.Add("40BE0021F");

                    io.offlineTitleList.Add("BUZZER_INTERVAL");
                    io.offlineCmdList.Add("40BA1E21F");

                    io.offlineTitleList.Add("LOG_SAMPLE_MODE");
                    io.offlineCmdList.Add("40DLC021F");

                    io.offlineTitleList.Add("LOG_OVERWRITE");
                    io.offlineCmdList.Add("40DLO021F");

                    io.offlineTitleList.Add("LOG_SAMPLE_PERIOD");
                    io.offlineCmdList.Add("40DLP00001021F");

                    io.offlineTitleList.Add("LOG_START_TIME");
                    io.offlineCmdList.Add("40DLB2014060100000021F");

                    io.offlineTitleList.Add("LOG_END_TIME");
                    io.offlineCmdList.Add("40DLE2014060200000021F");

                    io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                    io.offlineCmdList.Add("7ERD0021F");

                    io.offlineTitleList.Add("SET_WDT_STATUS_TIMER");
                    io.offlineCmdList.Add("7E30FA21F");

                    io.offlineTitleList.Add("CLEAR_WDT_FLAG");
                    io.offlineCmdList.Add("7E121F");
                    break;
                // CL211 has PM2.5 and CO offsets and seven channels, for 35 entries. Its
                // MODULE_CONFIG string is not the one used by the other CL cases.
                case "CL211":
                case "CL211WF":
                case "CL211E":
                case "CL-211-WF":
                    io.hasOfflineCmdList = true;

                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("250000060021F");

                    io.offlineTitleList.Add("SENSOR_PM25_OFFSET");
                    io.offlineCmdList.Add("40PO+00000.21F");

                    io.offlineTitleList.Add("SENSOR_CO_OFFSET");
                    io.offlineCmdList.Add("40CO+00000.21F");

                    io.offlineTitleList.Add("SENSOR_HUMIDITY_OFFSET");
                    io.offlineCmdList.Add("40HO+000.0021F");

                    io.offlineTitleList.Add("SENSOR_TEMPERATURE_OFFSET");
                    io.offlineCmdList.Add("40TO+000.0021F");

                    io.offlineTitleList.Add("CH0_ALARM_MODE");
                    io.offlineCmdList.Add("40DAC021F");

                    io.offlineTitleList.Add("CH1_ALARM_MODE");
                    io.offlineCmdList.Add("40DAC121F");

                    io.offlineTitleList.Add("CH2_ALARM_MODE");
                    io.offlineCmdList.Add("40DAC221F");

                    io.offlineTitleList.Add("CH3_ALARM_MODE");
                    io.offlineCmdList.Add("40DAC321F");

                    io.offlineTitleList.Add("CH4_ALARM_MODE");
                    io.offlineCmdList.Add("40DAC421F");

                    io.offlineTitleList.Add("CH5_ALARM_MODE");
                    io.offlineCmdList.Add("40DAC521F");

                    io.offlineTitleList.Add("CH6_ALARM_MODE");
                    io.offlineCmdList.Add("40DAC621F");

                    io.offlineTitleList.Add("CH0_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+00010.C021F");

                    io.offlineTitleList.Add("CH1_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+00010.C121F");

                    io.offlineTitleList.Add("CH2_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+100.00C221F");

                    io.offlineTitleList.Add("CH3_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+100.00C321F");

                    io.offlineTitleList.Add("CH4_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+212.00C421F");

                    io.offlineTitleList.Add("CH5_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+100.00C521F");

                    io.offlineTitleList.Add("CH6_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+212.00C621F");

                    io.offlineTitleList.Add("CH2_LOW_ALARM_LIMIT");
                    io.offlineCmdList.Add("40LO+000.00C221F");

                    io.offlineTitleList.Add("CH3_LOW_ALARM_LIMIT");
                    io.offlineCmdList.Add("40LO-050.00C321F");

                    io.offlineTitleList.Add("CH4_LOW_ALARM_LIMIT");
                    io.offlineCmdList.Add("40LO-058.00C421F");

                    io.offlineTitleList.Add("CH5_LOW_ALARM_LIMIT");
                    io.offlineCmdList.Add("40LO-050.00C521F");

                    io.offlineTitleList.Add("CH6_LOW_ALARM_LIMIT");
                    io.offlineCmdList.Add("40LO-058.00C621F");

                    io.offlineTitleList.Add("BUZZER_STATUS");
                    io.offlineCmdList.Add("40BE0021F");

                    io.offlineTitleList.Add("BUZZER_INTERVAL");
                    io.offlineCmdList.Add("40BA1E21F");

                    io.offlineTitleList.Add("DO_POWER_ON_SAFE_VALUE");
                    io.offlineCmdList.Add("7E5010121F");

                    io.offlineTitleList.Add("LOG_SAMPLE_MODE");
                    io.offlineCmdList.Add("40DLC021F");

                    io.offlineTitleList.Add("LOG_OVERWRITE");
                    io.offlineCmdList.Add("40DLO021F");

                    io.offlineTitleList.Add("LOG_SAMPLE_PERIOD");
                    io.offlineCmdList.Add("40DLP00001021F");

                    io.offlineTitleList.Add("LOG_START_TIME");
                    io.offlineCmdList.Add("40DLB2014060100000021F");

                    io.offlineTitleList.Add("LOG_END_TIME");
                    io.offlineCmdList.Add("40DLE2014060200000021F");

                    io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                    io.offlineCmdList.Add("7ERD0021F");

                    io.offlineTitleList.Add("SET_WDT_STATUS_TIMER");
                    io.offlineCmdList.Add("7E30FA21F");

                    io.offlineTitleList.Add("CLEAR_WDT_FLAG");
                    io.offlineCmdList.Add("7E121F");
                    break;
                // iSN101 has eight or nine entries depending on the firmware check below. That
                // changes the index of every entry after CH0_ALARM_MODE.
                case "iSN101":
                    io.hasOfflineCmdList = true;

                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("256000060021F");

                    io.offlineTitleList.Add("BEEP_CONFIG");
                    io.offlineCmdList.Add("40BA0021F");

                    io.offlineTitleList.Add("LEAKAGE_INDEX");
                    io.offlineCmdList.Add("40LT0021F");

                    io.offlineTitleList.Add("CH0_ALARM_MODE");
                    io.offlineCmdList.Add("40DAC021F");

                    // ToFirmware's result for io.module.Firmware is compared with 41219. At 41219
                    // or above, CH1_ALARM_MODE is inserted at index 4 and DO_POWER_ON_SAFE_VALUE
                    // moves to index 5. Below that, the table has eight entries and
                    // DO_POWER_ON_SAFE_VALUE sits at index 4.
                    if (ToFirmware(io.module.Firmware) >= 41219)
                    {
                        io.offlineTitleList.Add("CH1_ALARM_MODE");
                        io.offlineCmdList.Add("40DAC121F");
                    }

                    io.offlineTitleList.Add("DO_POWER_ON_SAFE_VALUE");
                    io.offlineCmdList.Add("7E5000021F");

                    io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                    io.offlineCmdList.Add("7ERD0021F");

                    io.offlineTitleList.Add("SET_WDT_STATUS_TIMER");
                    io.offlineCmdList.Add("7E30FA21F");

                    io.offlineTitleList.Add("CLEAR_WDT_FLAG");
                    io.offlineCmdList.Add("7E121F");
                    break;
                // iSN104 has 12 entries: config, beep, leakage index, four leak alarm modes, four
                // wire alarm modes and the response delay. There is no watchdog pair.
                case "iSN104":
                    io.hasOfflineCmdList = true;

                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("256000060021F");

                    io.offlineTitleList.Add("BEEP_CONFIG");
                    io.offlineCmdList.Add("40BA0021F");

                    io.offlineTitleList.Add("LEAKAGE_INDEX");
                    io.offlineCmdList.Add("40LT0021F");

                    io.offlineTitleList.Add("CH0_LEAK_ALARM_MODE");
                    io.offlineCmdList.Add("40DAC021F");

                    io.offlineTitleList.Add("CH1_LEAK_ALARM_MODE");
                    io.offlineCmdList.Add("40DAC121F");

                    io.offlineTitleList.Add("CH2_LEAK_ALARM_MODE");
                    io.offlineCmdList.Add("40DAC221F");

                    io.offlineTitleList.Add("CH3_LEAK_ALARM_MODE");
                    io.offlineCmdList.Add("40DAC321F");

                    // The wire alarm modes reuse the "40DAC" form with channel digits 4 to 7,
                    // while their titles count from CH0. So CH0_WIRE_ALARM_MODE sends the same
                    // string that CH4_ALARM_MODE sends in the six-channel tables.
                    io.offlineTitleList.Add("CH0_WIRE_ALARM_MODE");
                    io.offlineCmdList.Add("40DAC421F");

                    io.offlineTitleList.Add("CH1_WIRE_ALARM_MODE");
                    io.offlineCmdList.Add("40DAC521F");

                    io.offlineTitleList.Add("CH2_WIRE_ALARM_MODE");
                    io.offlineCmdList.Add("40DAC621F");

                    io.offlineTitleList.Add("CH3_WIRE_ALARM_MODE");
                    io.offlineCmdList.Add("40DAC721F");

                    io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                    io.offlineCmdList.Add("7ERD0021F");
                    break;
                // iSN201 is the one case without MODULE_CONFIG; its index 0 is SENSOR_LUX_OFFSET.
                // It has 32 entries, including six alarm modes, six high and six low limits.
                case "iSN201":
                case "iSN201WF":
                case "iSN201E":
                case "iSN-201-WF":
                    io.hasOfflineCmdList = true;

                    io.offlineTitleList.Add("SENSOR_LUX_OFFSET");
                    io.offlineCmdList.Add("40LO+00000021F");

                    io.offlineTitleList.Add("SENSOR_HUMIDITY_OFFSET");
                    io.offlineCmdList.Add("40HO+000.0021F");

                    io.offlineTitleList.Add("SENSOR_TEMPERATURE_OFFSET");
                    io.offlineCmdList.Add("40TO+000.0021F");

                    io.offlineTitleList.Add("CH0_ALARM_MODE");
                    io.offlineCmdList.Add("40EALC021F");

                    io.offlineTitleList.Add("CH1_ALARM_MODE");
                    io.offlineCmdList.Add("40EALC121F");

                    io.offlineTitleList.Add("CH2_ALARM_MODE");
                    io.offlineCmdList.Add("40EALC221F");

                    io.offlineTitleList.Add("CH3_ALARM_MODE");
                    io.offlineCmdList.Add("40EALC321F");

                    io.offlineTitleList.Add("CH4_ALARM_MODE");
                    io.offlineCmdList.Add("40EALC421F");

                    io.offlineTitleList.Add("CH5_ALARM_MODE");
                    io.offlineCmdList.Add("40EALC521F");

                    io.offlineTitleList.Add("CH0_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+100.00C021F");

                    io.offlineTitleList.Add("CH1_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+100.00C121F");

                    io.offlineTitleList.Add("CH2_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+212.00C221F");

                    io.offlineTitleList.Add("CH3_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+100.00C321F");

                    io.offlineTitleList.Add("CH4_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+212.00C421F");

                    // The CH5 limits use a six-digit value with no decimal point ("+020000",
                    // "+000000"). The other channels in this case use two decimals, so the field
                    // format depends on the channel.
                    io.offlineTitleList.Add("CH5_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+020000C521F");

                    io.offlineTitleList.Add("CH0_LOW_ALARM_LIMIT");
                    io.offlineCmdList.Add("40LO+000.00C021F");

                    io.offlineTitleList.Add("CH1_LOW_ALARM_LIMIT");
                    io.offlineCmdList.Add("40LO-050.00C121F");

                    io.offlineTitleList.Add("CH2_LOW_ALARM_LIMIT");
                    io.offlineCmdList.Add("40LO-058.00C221F");

                    io.offlineTitleList.Add("CH3_LOW_ALARM_LIMIT");
                    io.offlineCmdList.Add("40LO-050.00C321F");

                    io.offlineTitleList.Add("CH4_LOW_ALARM_LIMIT");
                    io.offlineCmdList.Add("40LO-058.00C421F");

                    io.offlineTitleList.Add("CH5_LOW_ALARM_LIMIT");
                    io.offlineCmdList.Add("40LO+000000C521F");

                    io.offlineTitleList.Add("BUZZER_INTERVAL");
                    io.offlineCmdList.Add("40BA1E21F");

                    io.offlineTitleList.Add("BUZZER_STATUS");
                    io.offlineCmdList.Add("40BE0021F");

                    io.offlineTitleList.Add("DO_POWER_ON_SAFE_VALUE");
                    io.offlineCmdList.Add("7E5010121F");

                    io.offlineTitleList.Add("LOG_SAMPLE_MODE");
                    io.offlineCmdList.Add("40DLC021F");

                    io.offlineTitleList.Add("LOG_OVERWRITE");
                    io.offlineCmdList.Add("40DLO021F");

                    io.offlineTitleList.Add("LOG_SAMPLE_PERIOD");
                    io.offlineCmdList.Add("40DLP00001021F");

                    io.offlineTitleList.Add("LOG_START_TIME");
                    io.offlineCmdList.Add("40DLB2014060100000021F");

                    io.offlineTitleList.Add("LOG_END_TIME");
                    io.offlineCmdList.Add("40DLE2014060200000021F");

                    io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                    io.offlineCmdList.Add("7ERD0021F");

                    io.offlineTitleList.Add("SET_WDT_STATUS_TIMER");
                    io.offlineCmdList.Add("7E30FA21F");

                    io.offlineTitleList.Add("CLEAR_WDT_FLAG");
                    io.offlineCmdList.Add("7E121F");
                    break;
                // Four iSN301 IDs share a 10-entry table. After MODULE_CONFIG come four
                // distance-measurement entries, then one channel of alarm mode and limits, a beep
                // setting and the response delay.
                case "iSN301":
                case "iSN301WF":
                case "iSN301E":
                case "iSN-301-WF":
                    io.hasOfflineCmdList = true;

                    io.offlineTitleList.Add("MODULE_CONFIG");
                    io.offlineCmdList.Add("250100060021F");

                    // DISTANCE_MODE, TIME_BUDGET, MEASURE_PERIOD and ROI appear only in this case,
                    // each under the "40DS" prefix followed by its own letter.
                    io.offlineTitleList.Add("DISTANCE_MODE");
                    io.offlineCmdList.Add("40DSM121F"); 

                    io.offlineTitleList.Add("TIME_BUDGET");
                    io.offlineCmdList.Add("40DSB002021F"); 

                    io.offlineTitleList.Add("MEASURE_PERIOD");
                    io.offlineCmdList.Add("40DSP080021F"); 

                    io.offlineTitleList.Add("ROI");
                    io.offlineCmdList.Add("40DSR9FF621F"); 

                    io.offlineTitleList.Add("CH0_ALARM_MODE");
                    io.offlineCmdList.Add("40EALC021F"); 

                    io.offlineTitleList.Add("CH0_HIGH_ALARM_LIMIT");
                    io.offlineCmdList.Add("40HI+01234.C021F");

                    io.offlineTitleList.Add("CH0_LOW_ALARM_LIMIT");
                    io.offlineCmdList.Add("40LO+00012.C021F");

                    io.offlineTitleList.Add("BEEP_CONFIG");
                    io.offlineCmdList.Add("40BA0121F");

                    io.offlineTitleList.Add("RESPONSE_DELAY_TIME");
                    io.offlineCmdList.Add("7ERD0021F");
                    break;
                // An unmatched or null ID leaves the flag false and all four new lists empty.
                // cmdDescList is then left as it was, because the padding below is skipped.
                default:
                    io.hasOfflineCmdList = false;
                    break;
            }

            // Padding runs only after a table was loaded, so each companion list ends with one
            // slot per command. For PIR231's seven commands, offlineRecList and cmdDescList each
            // get seven empty strings and offlineCmdStatus gets seven -1 values.
            if (io.hasOfflineCmdList)
            {
                // cmdDescList is cleared in place rather than replaced, unlike the lists at the
                // top. It must already be non-null when a case matches, or Clear throws. Clearing
                // stops descriptions from a previous module from staying ahead of the new entries.
                io.cmdDescList.Clear();
                // The loop variable is not used. The loop only counts offlineCmdList, so the three
                // other lists end with exactly as many entries as there are commands.
                foreach (string part in io.offlineCmdList)
                {
                    io.cmdDescList.Add("");
                    io.offlineRecList.Add("");
                    // -1 marks a command that has no recorded result yet. Every entry starts with
                    // -1 after a successful load.
                    io.offlineCmdStatus.Add(-1);
                }
            }

            // The return value always equals io.hasOfflineCmdList, so callers may test either one.
            // A false result means the offline lists are empty and cmdDescList was not touched.
            return io.hasOfflineCmdList;
        }
    } // OfflineCmdList
} // LANNOTRA
