/*
 * Fills the offline-command lists on a CIO with a fixed table of titled command strings, picked by
 * the device's model ID. Load_Sensor_OfflineCmd first gives io fresh, empty lists. It then matches
 * io.module.ID against the case labels and appends title and command pairs, so each index in
 * offlineTitleList names the command at the same index in offlineCmdList. A few tables change with
 * the firmware value or with whether the ID contains "DL". When a table was built, the method
 * fills cmdDescList, offlineRecList and offlineCmdStatus with one placeholder per command, so all
 * five lists share one length and indexing. The returned flag, also stored in
 * io.hasOfflineCmdList, tells the caller whether any of this exists for the module.
 */
using System;
using System.Collections.Generic;

namespace LANNOTRA
{
	public static partial class OfflineCmdList
	{
		/// <summary>
		/// Takes io by reference, so the assignments to its lists and flag reach the caller's
		/// variable even if CIO is a value type. Of the module, the method reads only io.module.ID,
		/// plus io.module.Firmware for one model. It returns true exactly when the ID matched a
		/// case label. For any other ID it returns false and leaves the four offline lists empty.
		/// </summary>
		public static bool Load_Sensor_OfflineCmd (ref CIO io, bool needNotify)
		{
			// The flag starts false so the default branch reports no table. Each matching case
			// sets it back to true before it adds entries.
			io.hasOfflineCmdList = false;
			// Fresh lists are assigned instead of being cleared, so entries from an earlier call
			// (for another module on the same io) never carry over. Any code still holding the old
			// list objects keeps their old contents. The status and record lists stay empty until
			// the loop after the switch fills them.
			io.offlineCmdStatus = new List<int> ();
			io.offlineRecList = new List<string> ();
			// Titles and commands are parallel lists: each case adds a title, then its command, so
			// element i of offlineTitleList labels element i of offlineCmdList. Nothing here
			// checks this. Adding to one list without the other shifts every later pairing by one.
			io.offlineCmdList = new List<string> ();
			io.offlineTitleList = new List<string> ();

			// A C# switch on a string uses ordinal, case-sensitive equality, so an ID must match a
			// label character for character; "lc221" falls to default. This is why spellings such
			// as "PIR231WF" and "PIR-231-WF" each get their own label. A null ID matches no label
			// and also goes to default. Labels stacked over one body all get exactly the same
			// table.
			switch (io.module.ID) {
			// LC221 gets eleven entries. The order written here is the order the lists hold, so
			// for this model MODULE_CONFIG is index 0 and CLEAR_WDT_FLAG is index 10.
			case "LC221":
				// Set before the entries are added. This flag later decides whether the
				// placeholder loop runs, and it becomes the return value.
				io.hasOfflineCmdList = true;

				// Every pair below follows the same two-line pattern: the title, then the command
				// string for it. The command strings are stored as literal text. Nothing in this
				// method builds, parses or checks them, so changing a command means editing its
				// literal in each case that uses it.
				io.offlineTitleList.Add ("MODULE_CONFIG");
				io.offlineCmdList.Add ("250100060021F");

				io.offlineTitleList.Add ("DI_REVERSE");
				io.offlineCmdList.Add ("7ED0021F");

				io.offlineTitleList.Add ("CH0_SET_RANGE_SLEW");
				io.offlineCmdList.Add ("24902021F");

				// CH0_AO_FOR_SAFE and CH0_AO_FOR_POWER store the identical command string. The two
				// entries differ only in title and position, so anything that must tell them apart
				// has to use the index or the title, not the command text.
				io.offlineTitleList.Add ("CH0_AO_FOR_SAFE");
				io.offlineCmdList.Add ("23+00.0003EF");

				io.offlineTitleList.Add ("CH0_SET_AO_SAFE");
				io.offlineCmdList.Add ("7E5021F");

				io.offlineTitleList.Add ("CH0_AO_FOR_POWER");
				io.offlineCmdList.Add ("23+00.0003EF");

				io.offlineTitleList.Add ("CH0_SET_AO_POWER");
				io.offlineCmdList.Add ("244021F");

				// This DO_POWER_ON_SAFE_VALUE string is the one most cases use. iSN201, CL203,
				// CL207, CL208, CL210, CL211 and CL212 store another string under the same title.
				// CL223, CL229, DL1038 and four of the DLW models store a third.
				io.offlineTitleList.Add ("DO_POWER_ON_SAFE_VALUE");
				io.offlineCmdList.Add ("7E5000021F");

				// Every case that has RESPONSE_DELAY_TIME uses this string, except LC103 and
				// LC131, whose strings end in W instead of F.
				io.offlineTitleList.Add ("RESPONSE_DELAY_TIME");
				io.offlineCmdList.Add ("7ERD0021F");

				// Wherever both titles appear, in any case, CLEAR_WDT_FLAG comes directly after
				// SET_WDT_STATUS_TIMER. That adjacency holds in all the tables here.
				io.offlineTitleList.Add ("SET_WDT_STATUS_TIMER");
				io.offlineCmdList.Add ("7E30FA21F");

				io.offlineTitleList.Add ("CLEAR_WDT_FLAG");
				io.offlineCmdList.Add ("7E121F");
				break;
			// LC223 has the same eleven titles as LC221. DI_REVERSE sits after
			// DO_POWER_ON_SAFE_VALUE instead of second, and its command string differs from
			// LC221's by one character. So from index 1 to index 7 the two models' entries sit at
			// different indexes.
			case "LC223":
				io.hasOfflineCmdList = true;

				io.offlineTitleList.Add ("MODULE_CONFIG");
				io.offlineCmdList.Add ("250100060021F");

				io.offlineTitleList.Add ("CH0_SET_RANGE_SLEW");
				io.offlineCmdList.Add ("24902021F");

				io.offlineTitleList.Add ("CH0_AO_FOR_SAFE");
				io.offlineCmdList.Add ("23+00.0003EF");

				io.offlineTitleList.Add ("CH0_SET_AO_SAFE");
				io.offlineCmdList.Add ("7E5021F");

				io.offlineTitleList.Add ("CH0_AO_FOR_POWER");
				io.offlineCmdList.Add ("23+00.0003EF");

				io.offlineTitleList.Add ("CH0_SET_AO_POWER");
				io.offlineCmdList.Add ("244021F");

				io.offlineTitleList.Add ("DO_POWER_ON_SAFE_VALUE");
				io.offlineCmdList.Add ("7E5000021F");

				io.offlineTitleList.Add ("DI_REVERSE");
				io.offlineCmdList.Add ("7ED0121F");

				io.offlineTitleList.Add ("RESPONSE_DELAY_TIME");
				io.offlineCmdList.Add ("7ERD0021F");

				io.offlineTitleList.Add ("SET_WDT_STATUS_TIMER");
				io.offlineCmdList.Add ("7E30FA21F");

				io.offlineTitleList.Add ("CLEAR_WDT_FLAG");
				io.offlineCmdList.Add ("7E121F");
				break;
			// iSN101 gets eight entries, or nine when the firmware check below passes. The
			// optional CH1_ALARM_MODE goes between CH0_ALARM_MODE and DO_POWER_ON_SAFE_VALUE,
			// which moves the last four entries up by one index.
			case "iSN101":
				io.hasOfflineCmdList = true;

				// iSN101 and iSN104 share this MODULE_CONFIG string, and no other case uses it.
				io.offlineTitleList.Add ("MODULE_CONFIG");
				io.offlineCmdList.Add ("256000060021F");

				io.offlineTitleList.Add ("BEEP_CONFIG");
				io.offlineCmdList.Add ("40BA0021F");

				io.offlineTitleList.Add ("LEAKAGE_INDEX");
				io.offlineCmdList.Add ("40LT0021F");

				io.offlineTitleList.Add ("CH0_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC021F");

				// ToFirmware turns io.module.Firmware into a value compared with 41219, and a
				// result of exactly 41219 passes. With 41218 the table keeps eight entries and
				// DO_POWER_ON_SAFE_VALUE is index 4. With 41219 or more, CH1_ALARM_MODE is added
				// and that entry becomes index 5. This is the only place where the table depends
				// on anything besides the ID.
				if (ToFirmware (io.module.Firmware) >= 41219) {
					io.offlineTitleList.Add ("CH1_ALARM_MODE");
					io.offlineCmdList.Add ("40DAC121F");
				}

				io.offlineTitleList.Add ("DO_POWER_ON_SAFE_VALUE");
				io.offlineCmdList.Add ("7E5000021F");

				io.offlineTitleList.Add ("RESPONSE_DELAY_TIME");
				io.offlineCmdList.Add ("7ERD0021F");

				io.offlineTitleList.Add ("SET_WDT_STATUS_TIMER");
				io.offlineCmdList.Add ("7E30FA21F");

				io.offlineTitleList.Add ("CLEAR_WDT_FLAG");
				io.offlineCmdList.Add ("7E121F");
				break;
			// iSN104 starts with the same three command strings as iSN101. It then lists four leak
			// alarm modes and four wire alarm modes and ends with RESPONSE_DELAY_TIME, twelve
			// entries in all. Nothing here depends on firmware.
			case "iSN104":
				io.hasOfflineCmdList = true;

				io.offlineTitleList.Add ("MODULE_CONFIG");
				io.offlineCmdList.Add ("256000060021F");

				io.offlineTitleList.Add ("BEEP_CONFIG");
				io.offlineCmdList.Add ("40BA0021F");

				io.offlineTitleList.Add ("LEAKAGE_INDEX");
				io.offlineCmdList.Add ("40LT0021F");

				// Leak modes for CH0 to CH3 come first, then wire modes for the same four
				// channels. A channel number alone doesn't pick out one entry, but the title
				// prefix does.
				io.offlineTitleList.Add ("CH0_LEAK_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC021F");

				io.offlineTitleList.Add ("CH1_LEAK_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC121F");

				io.offlineTitleList.Add ("CH2_LEAK_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC221F");

				io.offlineTitleList.Add ("CH3_LEAK_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC321F");

				io.offlineTitleList.Add ("CH0_WIRE_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC421F");

				io.offlineTitleList.Add ("CH1_WIRE_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC521F");

				io.offlineTitleList.Add ("CH2_WIRE_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC621F");

				io.offlineTitleList.Add ("CH3_WIRE_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC721F");

				io.offlineTitleList.Add ("RESPONSE_DELAY_TIME");
				io.offlineCmdList.Add ("7ERD0021F");
				break;
			// LC101 and LC101H share one table of nineteen entries. The middle holds two
			// five-entry blocks with the same shape: one uses S-variant command strings and the
			// one after it uses P-variant strings. The watchdog pair and two delay entries close
			// the table.
			case "LC101":
			case "LC101H":
				io.hasOfflineCmdList = true;

				io.offlineTitleList.Add ("MODULE_CONFIG");
				io.offlineCmdList.Add ("250100060021F");

				io.offlineTitleList.Add ("DI_CONNECTION");
				io.offlineCmdList.Add ("24LC0021F");

				io.offlineTitleList.Add ("CH0_ALARM_MODE");
				// The CH0 entries go mode, then high limit, then low limit. LC102's table repeats
				// this trio for CH1 directly after it.
				io.offlineCmdList.Add ("40EALC021F");

				io.offlineTitleList.Add ("CH0_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+00.000C021F");

				io.offlineTitleList.Add ("CH0_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO+00.000C021F");

				io.offlineTitleList.Add ("READ_DO_SAFE_VALUE");
				io.offlineCmdList.Add ("7E4S21R");

				// The string "40003EF" is stored under four titles in this table: both COMPARE_
				// entries, DO_SAFE_VALUE and DO_POWER_ON_VALUE. Only position and title tell these
				// entries apart.
				io.offlineTitleList.Add ("COMPARE_DO_SAFE_VALUE");
				io.offlineCmdList.Add ("40003EF");

				io.offlineTitleList.Add ("SET_DO_SAFE_VALUE_EEP");
				io.offlineCmdList.Add ("7E6S0021P");

				io.offlineTitleList.Add ("DO_SAFE_VALUE");
				io.offlineCmdList.Add ("40003EF");

				io.offlineTitleList.Add ("SET_DO_SAFE_VALUE");
				io.offlineCmdList.Add ("7E5S21F");

				// This block mirrors the one above it. Its read, EEP and set strings match their
				// counterparts except that an S becomes a P, and its two "40003EF" entries are
				// identical to the ones above.
				io.offlineTitleList.Add ("GET_DO_POWER_ON_VALUE");
				io.offlineCmdList.Add ("7E4P21R");

				io.offlineTitleList.Add ("COMPARE_DO_POWER");
				io.offlineCmdList.Add ("40003EF");

				io.offlineTitleList.Add ("SET_DO_POWER_ON_VALUE_EEP");
				io.offlineCmdList.Add ("7E6P0021P");

				io.offlineTitleList.Add ("DO_POWER_ON_VALUE");
				io.offlineCmdList.Add ("40003EF");

				io.offlineTitleList.Add ("SET_DO_POWER_ON_VALUE");
				io.offlineCmdList.Add ("7E5P21F");

				io.offlineTitleList.Add ("SET_WDT_STATUS_TIMER");
				io.offlineCmdList.Add ("7E30FA21F");

				io.offlineTitleList.Add ("CLEAR_WDT_FLAG");
				io.offlineCmdList.Add ("7E121F");

				// POWERON_DELAY_TIME and RESPONSE_DELAY_TIME end the table, after the watchdog
				// pair. In the SC and LC104 table the order is reversed, with POWERON_DELAY_TIME
				// near the start.
				io.offlineTitleList.Add ("POWERON_DELAY_TIME");
				io.offlineCmdList.Add ("24LC2000021F");

				io.offlineTitleList.Add ("RESPONSE_DELAY_TIME");
				io.offlineCmdList.Add ("7ERD0021F");
				break;
			// LC103 and LC103H get a short table of five entries. Its DO_POWER_ON_VALUE string is
			// one character shorter than the one LC101 stores under that title, and its
			// RESPONSE_DELAY_TIME string ends in W. Strings are specific to each model, so they
			// shouldn't be copied from a neighbouring case.
			case "LC103":
			case "LC103H":
				io.hasOfflineCmdList = true;

				io.offlineTitleList.Add ("MODULE_CONFIG");
				io.offlineCmdList.Add ("252000060021F");

				// The only DO-related entries here are the value and the set command. There are no
				// read, compare or EEP steps as in LC101.
				io.offlineTitleList.Add ("DO_POWER_ON_VALUE");
				io.offlineCmdList.Add ("4003EF");

				io.offlineTitleList.Add ("SET_DO_POWER_ON_VALUE");
				io.offlineCmdList.Add ("7E5P21F");

				io.offlineTitleList.Add ("ENABLE_DI_CONNECTION");
				io.offlineCmdList.Add ("24LC0021F");

				io.offlineTitleList.Add ("RESPONSE_DELAY_TIME");
				io.offlineCmdList.Add ("7ERD0021W");
				break;
			// LC102H and LC102 reuse LC101's table with three CH1 entries (mode, high limit, low
			// limit) added after the CH0 trio, giving twenty-two entries. Every entry from
			// READ_DO_SAFE_VALUE onward sits three indexes later than it does for LC101.
			case "LC102H":
			case "LC102":
				io.hasOfflineCmdList = true;

				io.offlineTitleList.Add ("MODULE_CONFIG");
				io.offlineCmdList.Add ("250100060021F");

				io.offlineTitleList.Add ("DI_CONNECTION");
				io.offlineCmdList.Add ("24LC0021F");

				io.offlineTitleList.Add ("CH0_ALARM_MODE");
				io.offlineCmdList.Add ("40EALC021F");

				io.offlineTitleList.Add ("CH0_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+00.000C021F");

				io.offlineTitleList.Add ("CH0_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO+00.000C021F");

				io.offlineTitleList.Add ("CH1_ALARM_MODE");
				io.offlineCmdList.Add ("40EALC121F");

				io.offlineTitleList.Add ("CH1_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+00.000C121F");

				io.offlineTitleList.Add ("CH1_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO+00.000C121F");

				io.offlineTitleList.Add ("READ_DO_SAFE_VALUE");
				io.offlineCmdList.Add ("7E4S21R");

				io.offlineTitleList.Add ("COMPARE_DO_SAFE_VALUE");
				io.offlineCmdList.Add ("40003EF");

				io.offlineTitleList.Add ("SET_DO_SAFE_VALUE_EEP");
				io.offlineCmdList.Add ("7E6S0021P");

				io.offlineTitleList.Add ("DO_SAFE_VALUE");
				io.offlineCmdList.Add ("40003EF");

				io.offlineTitleList.Add ("SET_DO_SAFE_VALUE");
				io.offlineCmdList.Add ("7E5S21F");

				io.offlineTitleList.Add ("GET_DO_POWER_ON_VALUE");
				io.offlineCmdList.Add ("7E4P21R");

				io.offlineTitleList.Add ("COMPARE_DO_POWER");
				io.offlineCmdList.Add ("40003EF");

				io.offlineTitleList.Add ("SET_DO_POWER_ON_VALUE_EEP");
				io.offlineCmdList.Add ("7E6P0021P");

				io.offlineTitleList.Add ("DO_POWER_ON_VALUE");
				io.offlineCmdList.Add ("40003EF");

				io.offlineTitleList.Add ("SET_DO_POWER_ON_VALUE");
				io.offlineCmdList.Add ("7E5P21F");

				io.offlineTitleList.Add ("SET_WDT_STATUS_TIMER");
				io.offlineCmdList.Add ("7E30FA21F");

				io.offlineTitleList.Add ("CLEAR_WDT_FLAG");
				io.offlineCmdList.Add ("7E121F");

				io.offlineTitleList.Add ("POWERON_DELAY_TIME");
				io.offlineCmdList.Add ("24LC2000021F");

				io.offlineTitleList.Add ("RESPONSE_DELAY_TIME");
				io.offlineCmdList.Add ("7ERD0021F");
				break;
			// LC131 gets nine entries. Its SET_WDT_STATUS_TIMER string differs from the one every
			// other case stores under that title. Its RESPONSE_DELAY_TIME string ends in W, as
			// LC103's does.
			case "LC131":
				io.hasOfflineCmdList = true;

				io.offlineTitleList.Add ("MODULE_CONFIG");
				io.offlineCmdList.Add ("256040060021F");

				io.offlineTitleList.Add ("DI_REVERSE");
				io.offlineCmdList.Add ("7ED0021F");


				// SET_ALARM_STATUS uses the same command string here as in the PIR234E table,
				// while the other PIR cases store a different string under that title.
				io.offlineTitleList.Add ("SET_ALARM_STATUS");
				io.offlineCmdList.Add ("40DA21F");

				io.offlineTitleList.Add ("DI_CHALARM");
				io.offlineCmdList.Add ("40AD0021F");

				io.offlineTitleList.Add ("DI_CHSHORTALARM");
				io.offlineCmdList.Add ("40AS0021F");

				io.offlineTitleList.Add ("DO_POWER_ON_SAFE_VALUE");
				io.offlineCmdList.Add ("7E5000021F");

				io.offlineTitleList.Add ("SET_WDT_STATUS_TIMER");
				io.offlineCmdList.Add ("7E30FF21F");

				io.offlineTitleList.Add ("CLEAR_WDT_FLAG");
				io.offlineCmdList.Add ("7E121F");

				io.offlineTitleList.Add ("RESPONSE_DELAY_TIME");
				io.offlineCmdList.Add ("7ERD0021W");
				break;
			// LC305 has the smallest table, with only two entries. The placeholder loop therefore
			// adds two items to each tracking list, and all five lists end with length 2.
			case "LC305":
				io.hasOfflineCmdList = true;

				io.offlineTitleList.Add ("MODULE_CONFIG");
				io.offlineCmdList.Add ("250140060021F");

				io.offlineTitleList.Add ("RESPONSE_DELAY_TIME");
				io.offlineCmdList.Add ("7ERD0021F");
				break;
			// Three IDs share this twelve-entry table. The temperature entries (display format,
			// CH0 offset, high limit, alarm range) come first, then the delay, relay and DI
			// entries, then the watchdog pair and the response delay.
			case "SC6104":
			case "LC104":
			case "SC4104":
				io.hasOfflineCmdList = true;

				io.offlineTitleList.Add ("MODULE_CONFIG");
				io.offlineCmdList.Add ("250000060021F");

				io.offlineTitleList.Add ("TEMPERATURE_DISPLAY_FORMAT");
				io.offlineCmdList.Add ("7EDC21F");

				io.offlineTitleList.Add ("CH0_TEMPERATURE_OFFSET");
				io.offlineCmdList.Add ("40A2C0T0021F");

				io.offlineTitleList.Add ("SC_TEMPERATURE_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+026.0021F");

				io.offlineTitleList.Add ("SC_TEMPERATURE_ALARM_RANGE");
				io.offlineCmdList.Add ("40DT+000.5021F");

				// POWERON_DELAY_TIME and ENABLE_DI_CONNECTION here store strings that differ from
				// the ones other cases keep under those titles. Treat each as belonging to this
				// case only.
				io.offlineTitleList.Add ("POWERON_DELAY_TIME");
				io.offlineCmdList.Add ("24LC20BB821F");

				io.offlineTitleList.Add ("SC_RELAY_PROTECT_TIME");
				io.offlineCmdList.Add ("40PT0A21F");

				io.offlineTitleList.Add ("DO_POWER_ON_SAFE_VALUE");
				io.offlineCmdList.Add ("7E5000021F");

				io.offlineTitleList.Add ("ENABLE_DI_CONNECTION");
				io.offlineCmdList.Add ("24LC01921F");

				io.offlineTitleList.Add ("SET_WDT_STATUS_TIMER");
				io.offlineCmdList.Add ("7E30FA21F");

				io.offlineTitleList.Add ("CLEAR_WDT_FLAG");
				io.offlineCmdList.Add ("7E121F");

				io.offlineTitleList.Add ("RESPONSE_DELAY_TIME");
				io.offlineCmdList.Add ("7ERD0021F");
				break;
			// PIR130 gets nine entries. Its MODULE_CONFIG string is the one the SC and LC104 case
			// uses, not the one the PIR230 and PIR231 groups share.
			case "PIR130":
				io.hasOfflineCmdList = true;

				io.offlineTitleList.Add ("MODULE_CONFIG");
				io.offlineCmdList.Add ("250000060021F");

				io.offlineTitleList.Add ("SET_ALARM_STATUS");
				io.offlineCmdList.Add ("40EAL21F");

				io.offlineTitleList.Add ("HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+000.0021F");

				// PIR_SENSITIVITY appears only in PIR130 and in the PIR230 group, and the two
				// store different strings under it.
				io.offlineTitleList.Add ("PIR_SENSITIVITY");
				io.offlineCmdList.Add ("24LCBC00121F");

				io.offlineTitleList.Add ("PIR_LUMINANCE");
				io.offlineCmdList.Add ("24LC5C00021F");

				io.offlineTitleList.Add ("PIR_ON_DELAY_TIME");
				io.offlineCmdList.Add ("24LC7C00621F");

				io.offlineTitleList.Add ("PIR_BUZZER_MODE");
				io.offlineCmdList.Add ("24LC9C00021F");

				io.offlineTitleList.Add ("POWERON_DELAY_TIME");
				io.offlineCmdList.Add ("24LC2006421F");

				io.offlineTitleList.Add ("RESPONSE_DELAY_TIME");
				io.offlineCmdList.Add ("7ERD0021F");
				break;
			// Four spellings of the PIR231 family share a seven-entry table. It is the PIR230
			// layout without PIR_SENSITIVITY and PIR_LUMINANCE, and its PIR_BUZZER_MODE string
			// differs from PIR230's by one character.
			case "PIR231E":
			case "PIR231":
			case "PIR231WF":
			case "PIR-231-WF":
				io.hasOfflineCmdList = true;

				io.offlineTitleList.Add ("MODULE_CONFIG");
				io.offlineCmdList.Add ("250100060021F");

				io.offlineTitleList.Add ("SET_ALARM_STATUS");
				io.offlineCmdList.Add ("40EAL21F");

				io.offlineTitleList.Add ("HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+065.0021F");

				io.offlineTitleList.Add ("PIR_ON_DELAY_TIME");
				io.offlineCmdList.Add ("24LC7C00221F");

				io.offlineTitleList.Add ("PIR_BUZZER_MODE");
				io.offlineCmdList.Add ("24LC9C00321F");

				io.offlineTitleList.Add ("POWERON_DELAY_TIME");
				io.offlineCmdList.Add ("24LC2000021F");

				io.offlineTitleList.Add ("RESPONSE_DELAY_TIME");
				io.offlineCmdList.Add ("7ERD0021F");
				break;
			// Four spellings of PIR230 share nine entries. MODULE_CONFIG, SET_ALARM_STATUS,
			// HIGH_ALARM_LIMIT, PIR_ON_DELAY_TIME and the delay entries match PIR231's strings.
			// The sensitivity and luminance entries appear only in this group and in PIR130.
			case "PIR230E":
			case "PIR230":
			case "PIR230WF":
			case "PIR-230-WF":
				io.hasOfflineCmdList = true;

				io.offlineTitleList.Add ("MODULE_CONFIG");
				io.offlineCmdList.Add ("250100060021F");

				io.offlineTitleList.Add ("SET_ALARM_STATUS");
				io.offlineCmdList.Add ("40EAL21F");

				io.offlineTitleList.Add ("HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+065.0021F");

				io.offlineTitleList.Add ("PIR_ON_DELAY_TIME");
				io.offlineCmdList.Add ("24LC7C00221F");

				io.offlineTitleList.Add ("PIR_SENSITIVITY");
				io.offlineCmdList.Add ("24LCBC00021F");

				io.offlineTitleList.Add ("PIR_LUMINANCE");
				io.offlineCmdList.Add ("24LC5C00021F");

				io.offlineTitleList.Add ("PIR_BUZZER_MODE");
				io.offlineCmdList.Add ("24LC9C00021F");

				io.offlineTitleList.Add ("POWERON_DELAY_TIME");
				io.offlineCmdList.Add ("24LC2000021F");

				io.offlineTitleList.Add ("RESPONSE_DELAY_TIME");
				io.offlineCmdList.Add ("7ERD0021F");
				break;
			// PIR234E, a single label, gets fourteen entries. They mix PIR settings with
			// temperature and humidity offsets, a safe value and the watchdog pair. Its
			// PIR_OUTPUT_OPTION string equals the PIR_BUZZER_MODE string of the PIR230 group: the
			// same text filed under a different title in a different table.
			case "PIR234E":
				io.hasOfflineCmdList = true;

				io.offlineTitleList.Add ("MODULE_CONFIG");
				io.offlineCmdList.Add ("250040060021F");

				io.offlineTitleList.Add ("SET_ALARM_STATUS");
				io.offlineCmdList.Add ("40DA21F");

				io.offlineTitleList.Add ("HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+020.0021F");

				io.offlineTitleList.Add ("SENSOR_TEMPERATURE_OFFSET");
				io.offlineCmdList.Add ("40TO+000.0021F");

				io.offlineTitleList.Add ("SENSOR_HUMIDITY_OFFSET");
				io.offlineCmdList.Add ("40HO+000.0021F");

				// PIR_SENSOR_ENABLED and PIR_POWERON_INACTIVE_TIME appear only in this case.
				io.offlineTitleList.Add ("PIR_SENSOR_ENABLED");
				io.offlineCmdList.Add ("2450021F");

				io.offlineTitleList.Add ("PIR_OUTPUT_OPTION");
				io.offlineCmdList.Add ("24LC9C00021F");

				io.offlineTitleList.Add ("DO_POWER_ON_SAFE_VALUE");
				io.offlineCmdList.Add ("7E5000021F");

				io.offlineTitleList.Add ("PIR_ON_DELAY_TIME");
				io.offlineCmdList.Add ("24LC7C00421F");

				io.offlineTitleList.Add ("POWERON_DELAY_TIME");
				io.offlineCmdList.Add ("24LC207D021F");

				io.offlineTitleList.Add ("PIR_POWERON_INACTIVE_TIME");
				io.offlineCmdList.Add ("24LCD1421F");

				io.offlineTitleList.Add ("SET_WDT_STATUS_TIMER");
				io.offlineCmdList.Add ("7E30FA21F");

				io.offlineTitleList.Add ("CLEAR_WDT_FLAG");
				io.offlineCmdList.Add ("7E121F");

				io.offlineTitleList.Add ("RESPONSE_DELAY_TIME");
				io.offlineCmdList.Add ("7ERD0021F");
				break;
			// Four iSN201 spellings share a thirty-two-entry table. It is the only case without a
			// MODULE_CONFIG entry, so index 0 holds SENSOR_LUX_OFFSET and not MODULE_CONFIG as in
			// every other case.
			case "iSN201E":
			case "iSN201":
			case "iSN201WF":
			case "iSN-201-WF":
				io.hasOfflineCmdList = true;

				io.offlineTitleList.Add ("SENSOR_LUX_OFFSET");
				io.offlineCmdList.Add ("40LO+00000021F");

				io.offlineTitleList.Add ("SENSOR_HUMIDITY_OFFSET");
				io.offlineCmdList.Add ("40HO+000.0021F");

				io.offlineTitleList.Add ("SENSOR_TEMPERATURE_OFFSET");
				io.offlineCmdList.Add ("40TO+000.0021F");


				// Six alarm modes cover CH0 to CH5, in channel order, using the 40EALC form of
				// command string.
				io.offlineTitleList.Add ("CH0_ALARM_MODE");
				io.offlineCmdList.Add ("40EALC021F");

				io.offlineTitleList.Add ("CH1_ALARM_MODE");
				io.offlineCmdList.Add ("40EALC121F");

				io.offlineTitleList.Add ("CH2_ALARM_MODE");
				io.offlineCmdList.Add ("40EALC221F");

				io.offlineTitleList.Add ("CH3_ALARM_MODE");
				io.offlineCmdList.Add ("40EALC321F");

				io.offlineTitleList.Add ("CH4_ALARM_MODE");
				io.offlineCmdList.Add ("40EALC421F");

				io.offlineTitleList.Add ("CH5_ALARM_MODE");
				io.offlineCmdList.Add ("40EALC521F");


				// Six high limits for CH0 to CH5 come next, then six low limits. Every channel in
				// this table has both limits, unlike the CL2xx tables below, where some channels
				// have only one.
				io.offlineTitleList.Add ("CH0_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+100.00C021F");

				io.offlineTitleList.Add ("CH1_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+100.00C121F");

				io.offlineTitleList.Add ("CH2_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+212.00C221F");

				io.offlineTitleList.Add ("CH3_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+100.00C321F");

				io.offlineTitleList.Add ("CH4_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+212.00C421F");

				io.offlineTitleList.Add ("CH5_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+020000C521F");


				io.offlineTitleList.Add ("CH0_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO+000.00C021F");

				io.offlineTitleList.Add ("CH1_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO-050.00C121F");

				io.offlineTitleList.Add ("CH2_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO-058.00C221F");

				io.offlineTitleList.Add ("CH3_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO-050.00C321F");

				io.offlineTitleList.Add ("CH4_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO-058.00C421F");

				io.offlineTitleList.Add ("CH5_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO+000000C521F");

				// BUZZER_INTERVAL comes before BUZZER_STATUS here. The order of these two varies
				// between cases, so their indexes are not the same across models.
				io.offlineTitleList.Add ("BUZZER_INTERVAL");
				io.offlineCmdList.Add ("40BA1E21F");

				io.offlineTitleList.Add ("BUZZER_STATUS");
				io.offlineCmdList.Add ("40BE0021F");

				io.offlineTitleList.Add ("DO_POWER_ON_SAFE_VALUE");
				io.offlineCmdList.Add ("7E5010121F");

				// The five LOG_ entries appear together, in this order and with these strings, in
				// most of the later cases. DL1038 is the one case that stores different strings
				// for most of them.
				io.offlineTitleList.Add ("LOG_SAMPLE_MODE");
				io.offlineCmdList.Add ("40DLC021F");

				io.offlineTitleList.Add ("LOG_OVERWRITE");
				io.offlineCmdList.Add ("40DLO021F");

				io.offlineTitleList.Add ("LOG_SAMPLE_PERIOD");
				io.offlineCmdList.Add ("40DLP00001021F");

				io.offlineTitleList.Add ("LOG_START_TIME");
				io.offlineCmdList.Add ("40DLB2014060100000021F");

				io.offlineTitleList.Add ("LOG_END_TIME");
				io.offlineCmdList.Add ("40DLE2014060200000021F");


				io.offlineTitleList.Add ("RESPONSE_DELAY_TIME");
				io.offlineCmdList.Add ("7ERD0021F");

				io.offlineTitleList.Add ("SET_WDT_STATUS_TIMER");
				io.offlineCmdList.Add ("7E30FA21F");

				io.offlineTitleList.Add ("CLEAR_WDT_FLAG");
				io.offlineCmdList.Add ("7E121F");
				break;
			// Four iSN301 spellings share fifteen entries. After MODULE_CONFIG come five distance
			// settings, then a single CH0 alarm mode with its high and low limits, then beeper,
			// delay, safe-value and watchdog entries.
			case "iSN301E":
			case "iSN301":
			case "iSN301WF":
			case "iSN-301-WF":
				io.hasOfflineCmdList = true;

				io.offlineTitleList.Add ("MODULE_CONFIG");
				io.offlineCmdList.Add ("250100060021F");


				// DISTANCE_MODE through ROI appear only in this case. They keep their order from
				// this listing.
				io.offlineTitleList.Add ("DISTANCE_MODE");
				io.offlineCmdList.Add ("40DSM121F");

				io.offlineTitleList.Add ("DISTANCE_OFFSET");
				io.offlineCmdList.Add ("40DRO+10000.21F");

				io.offlineTitleList.Add ("TIME_BUDGET");
				io.offlineCmdList.Add ("40DSB002021F");

				io.offlineTitleList.Add ("MEASURE_PERIOD");
				io.offlineCmdList.Add ("40DSP080021F");

				io.offlineTitleList.Add ("ROI");
				io.offlineCmdList.Add ("40DSR9FF621F");


				io.offlineTitleList.Add ("CH0_ALARM_MODE");
				io.offlineCmdList.Add ("40EALC021F");

				io.offlineTitleList.Add ("CH0_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+01234.C021F");

				io.offlineTitleList.Add ("CH0_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO+00012.C021F");

				// BEEP_CONFIG and BUZZER_INTERVAL are separate entries with different strings. Its
				// BEEP_CONFIG string also differs from the one iSN101 and iSN104 use.
				io.offlineTitleList.Add ("BEEP_CONFIG");
				io.offlineCmdList.Add ("40BA0121F");

				io.offlineTitleList.Add ("RESPONSE_DELAY_TIME");
				io.offlineCmdList.Add ("7ERD0021F");

				io.offlineTitleList.Add ("BUZZER_INTERVAL");
				io.offlineCmdList.Add ("40BA1E21F");


				io.offlineTitleList.Add ("DO_POWER_ON_SAFE_VALUE");
				io.offlineCmdList.Add ("7E5000021F");

				io.offlineTitleList.Add ("SET_WDT_STATUS_TIMER");
				io.offlineCmdList.Add ("7E30FA21F");

				io.offlineTitleList.Add ("CLEAR_WDT_FLAG");
				io.offlineCmdList.Add ("7E121F");
				break;
			// Four CL201 spellings share thirty-one entries. Alarm modes and high limits cover CH0
			// to CH5, but low limits start at CH1, so CH0 has only a high limit. The placeholder
			// loop is unaffected, because it counts commands, not channels.
			case "CL201E":
			case "CL201":
			case "CL201WF":
			case "CL-201-WF":
				io.hasOfflineCmdList = true;

				io.offlineTitleList.Add ("MODULE_CONFIG");
				io.offlineCmdList.Add ("250100060021F");

				// The sensor offsets follow MODULE_CONFIG, as in the other CL2xx tables. The gas
				// offset in this table is CO.
				io.offlineTitleList.Add ("SENSOR_CO_OFFSET");
				io.offlineCmdList.Add ("40CO+00000.21F");

				io.offlineTitleList.Add ("SENSOR_HUMIDITY_OFFSET");
				io.offlineCmdList.Add ("40HO+000.0021F");

				io.offlineTitleList.Add ("SENSOR_TEMPERATURE_OFFSET");
				io.offlineCmdList.Add ("40TO+000.0021F");


				// Alarm modes here use the 40DAC form of command string. Other cases under the
				// same title, such as CL204, use the 40EALC form instead.
				io.offlineTitleList.Add ("CH0_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC021F");

				io.offlineTitleList.Add ("CH1_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC121F");

				io.offlineTitleList.Add ("CH2_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC221F");

				io.offlineTitleList.Add ("CH3_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC321F");

				io.offlineTitleList.Add ("CH4_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC421F");

				io.offlineTitleList.Add ("CH5_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC521F");


				io.offlineTitleList.Add ("CH0_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+00010.C021F");

				io.offlineTitleList.Add ("CH1_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+100.00C121F");

				io.offlineTitleList.Add ("CH2_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+100.00C221F");

				io.offlineTitleList.Add ("CH3_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+212.00C321F");

				io.offlineTitleList.Add ("CH4_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+100.00C421F");

				io.offlineTitleList.Add ("CH5_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+212.00C521F");


				// Low limits begin at CH1. No CH0 low-limit entry is stored for this model.
				io.offlineTitleList.Add ("CH1_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO+000.00C121F");

				io.offlineTitleList.Add ("CH2_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO-050.00C221F");

				io.offlineTitleList.Add ("CH3_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO-058.00C321F");

				io.offlineTitleList.Add ("CH4_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO-050.00C421F");

				io.offlineTitleList.Add ("CH5_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO-058.00C521F");


				io.offlineTitleList.Add ("DO_POWER_ON_SAFE_VALUE");
				io.offlineCmdList.Add ("7E5000021F");

				io.offlineTitleList.Add ("LOG_SAMPLE_MODE");
				io.offlineCmdList.Add ("40DLC021F");

				io.offlineTitleList.Add ("LOG_OVERWRITE");
				io.offlineCmdList.Add ("40DLO021F");

				io.offlineTitleList.Add ("LOG_SAMPLE_PERIOD");
				io.offlineCmdList.Add ("40DLP00001021F");

				io.offlineTitleList.Add ("LOG_START_TIME");
				io.offlineCmdList.Add ("40DLB2014060100000021F");

				io.offlineTitleList.Add ("LOG_END_TIME");
				io.offlineCmdList.Add ("40DLE2014060200000021F");


				// This BUZZER_INTERVAL string is shared only with CL202; the other CL2xx tables
				// store a different one.
				io.offlineTitleList.Add ("BUZZER_INTERVAL");
				io.offlineCmdList.Add ("40BA3C21F");

				io.offlineTitleList.Add ("RESPONSE_DELAY_TIME");
				io.offlineCmdList.Add ("7ERD0021F");

				io.offlineTitleList.Add ("SET_WDT_STATUS_TIMER");
				io.offlineCmdList.Add ("7E30FA21F");

				io.offlineTitleList.Add ("CLEAR_WDT_FLAG");
				io.offlineCmdList.Add ("7E121F");
				break;
			// CL202 keeps CL201's titles except that the gas offset is CO2. It adds AUTO_BASELINE
			// between the LOG_ group and BUZZER_INTERVAL, making thirty-two entries.
			case "CL202E":
			case "CL202":
			case "CL202WF":
			case "CL-202-WF":
				io.hasOfflineCmdList = true;

				io.offlineTitleList.Add ("MODULE_CONFIG");
				io.offlineCmdList.Add ("250100060021F");

				io.offlineTitleList.Add ("SENSOR_CO2_OFFSET");
				io.offlineCmdList.Add ("40C2+00000.21F");

				io.offlineTitleList.Add ("SENSOR_HUMIDITY_OFFSET");
				io.offlineCmdList.Add ("40HO+000.0021F");

				io.offlineTitleList.Add ("SENSOR_TEMPERATURE_OFFSET");
				io.offlineCmdList.Add ("40TO+000.0021F");


				io.offlineTitleList.Add ("CH0_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC021F");

				io.offlineTitleList.Add ("CH1_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC121F");

				io.offlineTitleList.Add ("CH2_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC221F");

				io.offlineTitleList.Add ("CH3_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC321F");

				io.offlineTitleList.Add ("CH4_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC421F");

				io.offlineTitleList.Add ("CH5_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC521F");


				io.offlineTitleList.Add ("CH0_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+00010.C021F");

				io.offlineTitleList.Add ("CH1_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+100.00C121F");

				io.offlineTitleList.Add ("CH2_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+100.00C221F");

				io.offlineTitleList.Add ("CH3_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+212.00C321F");

				io.offlineTitleList.Add ("CH4_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+100.00C421F");

				io.offlineTitleList.Add ("CH5_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+212.00C521F");


				io.offlineTitleList.Add ("CH1_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO+000.00C121F");

				io.offlineTitleList.Add ("CH2_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO-050.00C221F");

				io.offlineTitleList.Add ("CH3_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO-058.00C321F");

				io.offlineTitleList.Add ("CH4_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO-050.00C421F");

				io.offlineTitleList.Add ("CH5_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO-058.00C521F");


				io.offlineTitleList.Add ("DO_POWER_ON_SAFE_VALUE");
				io.offlineCmdList.Add ("7E5000021F");

				io.offlineTitleList.Add ("LOG_SAMPLE_MODE");
				io.offlineCmdList.Add ("40DLC021F");

				io.offlineTitleList.Add ("LOG_OVERWRITE");
				io.offlineCmdList.Add ("40DLO021F");

				io.offlineTitleList.Add ("LOG_SAMPLE_PERIOD");
				io.offlineCmdList.Add ("40DLP00001021F");

				io.offlineTitleList.Add ("LOG_START_TIME");
				io.offlineCmdList.Add ("40DLB2014060100000021F");

				io.offlineTitleList.Add ("LOG_END_TIME");
				io.offlineCmdList.Add ("40DLE2014060200000021F");


				// AUTO_BASELINE appears only in CL202, CL203 and the two DLW wind models. The DLW
				// models store a different string for it.
				io.offlineTitleList.Add ("AUTO_BASELINE");
				io.offlineCmdList.Add ("40ABC021F");


				io.offlineTitleList.Add ("BUZZER_INTERVAL");
				io.offlineCmdList.Add ("40BA3C21F");

				io.offlineTitleList.Add ("RESPONSE_DELAY_TIME");
				io.offlineCmdList.Add ("7ERD0021F");

				io.offlineTitleList.Add ("SET_WDT_STATUS_TIMER");
				io.offlineCmdList.Add ("7E30FA21F");

				io.offlineTitleList.Add ("CLEAR_WDT_FLAG");
				io.offlineCmdList.Add ("7E121F");
				break;
			// CL203 has both CO and CO2 offsets and extends alarm modes and high limits to CH6.
			// Low limits cover CH2 to CH6, so CH0 and CH1 have only high limits. Its
			// DO_POWER_ON_SAFE_VALUE string differs from CL201's and CL202's.
			case "CL203E":
			case "CL203":
			case "CL203WF":
			case "CL-203-WF":
				io.hasOfflineCmdList = true;

				io.offlineTitleList.Add ("MODULE_CONFIG");
				io.offlineCmdList.Add ("250100060021F");

				io.offlineTitleList.Add ("SENSOR_CO_OFFSET");
				io.offlineCmdList.Add ("40CO+00000.21F");

				io.offlineTitleList.Add ("SENSOR_CO2_OFFSET");
				io.offlineCmdList.Add ("40C2+00000.21F");

				io.offlineTitleList.Add ("SENSOR_HUMIDITY_OFFSET");
				io.offlineCmdList.Add ("40HO+000.0021F");

				io.offlineTitleList.Add ("SENSOR_TEMPERATURE_OFFSET");
				io.offlineCmdList.Add ("40TO+000.0021F");


				io.offlineTitleList.Add ("CH0_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC021F");

				io.offlineTitleList.Add ("CH1_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC121F");

				io.offlineTitleList.Add ("CH2_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC221F");

				io.offlineTitleList.Add ("CH3_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC321F");

				io.offlineTitleList.Add ("CH4_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC421F");

				io.offlineTitleList.Add ("CH5_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC521F");

				io.offlineTitleList.Add ("CH6_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC621F");


				io.offlineTitleList.Add ("CH0_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+00010.C021F");

				io.offlineTitleList.Add ("CH1_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+00010.C121F");

				io.offlineTitleList.Add ("CH2_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+100.00C221F");

				io.offlineTitleList.Add ("CH3_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+100.00C321F");

				io.offlineTitleList.Add ("CH4_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+212.00C421F");

				io.offlineTitleList.Add ("CH5_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+100.00C521F");

				io.offlineTitleList.Add ("CH6_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+212.00C621F");


				// Low limits here cover CH2 to CH6. CH0 and CH1, the two gas channels in the
				// offset order above, have only high limits.
				io.offlineTitleList.Add ("CH2_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO+000.00C221F");

				io.offlineTitleList.Add ("CH3_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO-050.00C321F");

				io.offlineTitleList.Add ("CH4_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO-058.00C421F");

				io.offlineTitleList.Add ("CH5_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO-050.00C521F");

				io.offlineTitleList.Add ("CH6_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO-058.00C621F");


				io.offlineTitleList.Add ("DO_POWER_ON_SAFE_VALUE");
				io.offlineCmdList.Add ("7E5010121F");

				io.offlineTitleList.Add ("LOG_SAMPLE_MODE");
				io.offlineCmdList.Add ("40DLC021F");

				io.offlineTitleList.Add ("LOG_OVERWRITE");
				io.offlineCmdList.Add ("40DLO021F");

				io.offlineTitleList.Add ("LOG_SAMPLE_PERIOD");
				io.offlineCmdList.Add ("40DLP00001021F");

				io.offlineTitleList.Add ("LOG_START_TIME");
				io.offlineCmdList.Add ("40DLB2014060100000021F");

				io.offlineTitleList.Add ("LOG_END_TIME");
				io.offlineCmdList.Add ("40DLE2014060200000021F");

				io.offlineTitleList.Add ("AUTO_BASELINE");
				io.offlineCmdList.Add ("40ABC021F");


				// This BUZZER_INTERVAL string appears only in CL203.
				io.offlineTitleList.Add ("BUZZER_INTERVAL");
				io.offlineCmdList.Add ("40BA2521F");

				io.offlineTitleList.Add ("RESPONSE_DELAY_TIME");
				io.offlineCmdList.Add ("7ERD0021F");

				io.offlineTitleList.Add ("SET_WDT_STATUS_TIMER");
				io.offlineCmdList.Add ("7E30FA21F");

				io.offlineTitleList.Add ("CLEAR_WDT_FLAG");
				io.offlineCmdList.Add ("7E121F");
				break;
			// CL204 follows CL203's channel layout: modes and highs for CH0 to CH6, lows for CH2
			// to CH6. It differs in its HCHO and TVOC offsets, its 40EALC-form alarm-mode strings,
			// BUZZER_STATUS placed before BUZZER_INTERVAL, and no AUTO_BASELINE entry.
			case "CL204E":
			case "CL204":
			case "CL204WF":
			case "CL-204-WF":
				io.hasOfflineCmdList = true;

				io.offlineTitleList.Add ("MODULE_CONFIG");
				io.offlineCmdList.Add ("250100060021F");

				io.offlineTitleList.Add ("SENSOR_HCHO_OFFSET");
				io.offlineCmdList.Add ("40H2+00000.21F");

				io.offlineTitleList.Add ("SENSOR_TVOC_OFFSET");
				io.offlineCmdList.Add ("40VO+00000.21F");

				io.offlineTitleList.Add ("SENSOR_HUMIDITY_OFFSET");
				io.offlineCmdList.Add ("40HO+000.0021F");

				io.offlineTitleList.Add ("SENSOR_TEMPERATURE_OFFSET");
				io.offlineCmdList.Add ("40TO+000.0021F");


				io.offlineTitleList.Add ("CH0_ALARM_MODE");
				io.offlineCmdList.Add ("40EALC021F");

				io.offlineTitleList.Add ("CH1_ALARM_MODE");
				io.offlineCmdList.Add ("40EALC121F");

				io.offlineTitleList.Add ("CH2_ALARM_MODE");
				io.offlineCmdList.Add ("40EALC221F");

				io.offlineTitleList.Add ("CH3_ALARM_MODE");
				io.offlineCmdList.Add ("40EALC321F");

				io.offlineTitleList.Add ("CH4_ALARM_MODE");
				io.offlineCmdList.Add ("40EALC421F");

				io.offlineTitleList.Add ("CH5_ALARM_MODE");
				io.offlineCmdList.Add ("40EALC521F");

				io.offlineTitleList.Add ("CH6_ALARM_MODE");
				io.offlineCmdList.Add ("40EALC621F");


				io.offlineTitleList.Add ("CH0_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+00000.C021F");

				io.offlineTitleList.Add ("CH1_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+00000.C121F");

				io.offlineTitleList.Add ("CH2_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+100.00C221F");

				io.offlineTitleList.Add ("CH3_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+100.00C321F");

				io.offlineTitleList.Add ("CH4_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+212.00C421F");

				io.offlineTitleList.Add ("CH5_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+100.00C521F");

				io.offlineTitleList.Add ("CH6_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+212.00C621F");


				io.offlineTitleList.Add ("CH2_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO+000.00C221F");

				io.offlineTitleList.Add ("CH3_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO-050.00C321F");

				io.offlineTitleList.Add ("CH4_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO-058.00C421F");

				io.offlineTitleList.Add ("CH5_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO-050.00C521F");

				io.offlineTitleList.Add ("CH6_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO-058.00C621F");

			
				// BUZZER_STATUS uses the short form shared by the six-channel CL2xx tables. The
				// wider CL22x tables store a longer string.
				io.offlineTitleList.Add ("BUZZER_STATUS");
				io.offlineCmdList.Add ("40BE0021F");

				io.offlineTitleList.Add ("BUZZER_INTERVAL");
				io.offlineCmdList.Add ("40BA1E21F");

				io.offlineTitleList.Add ("DO_POWER_ON_SAFE_VALUE");
				io.offlineCmdList.Add ("7E5000021F");

				io.offlineTitleList.Add ("LOG_SAMPLE_MODE");
				io.offlineCmdList.Add ("40DLC021F");

				io.offlineTitleList.Add ("LOG_OVERWRITE");
				io.offlineCmdList.Add ("40DLO021F");

				io.offlineTitleList.Add ("LOG_SAMPLE_PERIOD");
				io.offlineCmdList.Add ("40DLP00001021F");

				io.offlineTitleList.Add ("LOG_START_TIME");
				io.offlineCmdList.Add ("40DLB2014060100000021F");

				io.offlineTitleList.Add ("LOG_END_TIME");
				io.offlineCmdList.Add ("40DLE2014060200000021F");

				io.offlineTitleList.Add ("RESPONSE_DELAY_TIME");
				io.offlineCmdList.Add ("7ERD0021F");

				io.offlineTitleList.Add ("SET_WDT_STATUS_TIMER");
				io.offlineCmdList.Add ("7E30FA21F");

				io.offlineTitleList.Add ("CLEAR_WDT_FLAG");
				io.offlineCmdList.Add ("7E121F");
				break;
			// Ten IDs from the CL205 and DL305 families share this table, including DL305IP65 and
			// DL305IP43. It has an NH3 offset, six channels with lows from CH1, and
			// BUZZER_INTERVAL before BUZZER_STATUS.
			case "CL205E":
			case "CL205":
			case "CL205WF":
			case "CL-205-WF":
			case "DL305E":
			case "DL305":
			case "DL305WF":
			case "DL-305-WF":
			case "DL305IP65":
			case "DL305IP43":
				io.hasOfflineCmdList = true;

				io.offlineTitleList.Add ("MODULE_CONFIG");
				io.offlineCmdList.Add ("250100060021F");

				io.offlineTitleList.Add ("SENSOR_NH3_OFFSET");
				io.offlineCmdList.Add ("40NO+00000.21F");

				io.offlineTitleList.Add ("SENSOR_HUMIDITY_OFFSET");
				io.offlineCmdList.Add ("40HO+000.0021F");

				io.offlineTitleList.Add ("SENSOR_TEMPERATURE_OFFSET");
				io.offlineCmdList.Add ("40TO+000.0021F");


				io.offlineTitleList.Add ("CH0_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC021F");

				io.offlineTitleList.Add ("CH1_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC121F");

				io.offlineTitleList.Add ("CH2_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC221F");

				io.offlineTitleList.Add ("CH3_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC321F");

				io.offlineTitleList.Add ("CH4_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC421F");

				io.offlineTitleList.Add ("CH5_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC521F");


				// The CH0 high-limit string here differs from CL201's, though the remaining
				// high-limit strings are the same.
				io.offlineTitleList.Add ("CH0_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+00000.C021F");

				io.offlineTitleList.Add ("CH1_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+100.00C121F");

				io.offlineTitleList.Add ("CH2_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+100.00C221F");

				io.offlineTitleList.Add ("CH3_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+212.00C321F");

				io.offlineTitleList.Add ("CH4_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+100.00C421F");

				io.offlineTitleList.Add ("CH5_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+212.00C521F");


				io.offlineTitleList.Add ("CH1_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO+000.00C121F");

				io.offlineTitleList.Add ("CH2_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO-050.00C221F");

				io.offlineTitleList.Add ("CH3_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO-058.00C321F");

				io.offlineTitleList.Add ("CH4_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO-050.00C421F");

				io.offlineTitleList.Add ("CH5_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO-058.00C521F");

			
				io.offlineTitleList.Add ("BUZZER_INTERVAL");
				io.offlineCmdList.Add ("40BA1E21F");

				io.offlineTitleList.Add ("BUZZER_STATUS");
				io.offlineCmdList.Add ("40BE0021F");

				io.offlineTitleList.Add ("DO_POWER_ON_SAFE_VALUE");
				io.offlineCmdList.Add ("7E5000021F");

				io.offlineTitleList.Add ("LOG_SAMPLE_MODE");
				io.offlineCmdList.Add ("40DLC021F");

				io.offlineTitleList.Add ("LOG_OVERWRITE");
				io.offlineCmdList.Add ("40DLO021F");

				io.offlineTitleList.Add ("LOG_SAMPLE_PERIOD");
				io.offlineCmdList.Add ("40DLP00001021F");

				io.offlineTitleList.Add ("LOG_START_TIME");
				io.offlineCmdList.Add ("40DLB2014060100000021F");

				io.offlineTitleList.Add ("LOG_END_TIME");
				io.offlineCmdList.Add ("40DLE2014060200000021F");

				io.offlineTitleList.Add ("RESPONSE_DELAY_TIME");
				io.offlineCmdList.Add ("7ERD0021F");

				io.offlineTitleList.Add ("SET_WDT_STATUS_TIMER");
				io.offlineCmdList.Add ("7E30FA21F");

				io.offlineTitleList.Add ("CLEAR_WDT_FLAG");
				io.offlineCmdList.Add ("7E121F");
				break;
			// Eight IDs from the DL306 and CL206 families share this table. Its
			// SENSOR_TEMPERATURE_OFFSET string differs from CL205's. DO_POWER_ON_SAFE_VALUE comes
			// after the LOG_ group instead of before it.
			case "DL306E":
			case "DL306":
			case "DL306WF":
			case "DL-306-WF":
			case "CL206E":
			case "CL206":
			case "CL206WF":
			case "CL-206-WF":
				io.hasOfflineCmdList = true;

				io.offlineTitleList.Add ("MODULE_CONFIG");
				io.offlineCmdList.Add ("250100060021F");

				// SENSOR_H2S_OFFSET appears only in this case.
				io.offlineTitleList.Add ("SENSOR_H2S_OFFSET");
				io.offlineCmdList.Add ("40SO+00000.21F");

				io.offlineTitleList.Add ("SENSOR_HUMIDITY_OFFSET");
				io.offlineCmdList.Add ("40HO+000.0021F");

				io.offlineTitleList.Add ("SENSOR_TEMPERATURE_OFFSET");
				io.offlineCmdList.Add ("40TO-001.0021F");


				io.offlineTitleList.Add ("CH0_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC021F");

				io.offlineTitleList.Add ("CH1_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC121F");

				io.offlineTitleList.Add ("CH2_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC221F");

				io.offlineTitleList.Add ("CH3_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC321F");

				io.offlineTitleList.Add ("CH4_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC421F");

				io.offlineTitleList.Add ("CH5_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC521F");


				io.offlineTitleList.Add ("CH0_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+00000.C021F");

				io.offlineTitleList.Add ("CH1_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+100.00C121F");

				io.offlineTitleList.Add ("CH2_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+100.00C221F");

				io.offlineTitleList.Add ("CH3_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+212.00C321F");

				io.offlineTitleList.Add ("CH4_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+100.00C421F");

				io.offlineTitleList.Add ("CH5_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+212.00C521F");


				io.offlineTitleList.Add ("CH1_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO+000.00C121F");

				io.offlineTitleList.Add ("CH2_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO-050.00C221F");

				io.offlineTitleList.Add ("CH3_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO-058.00C321F");

				io.offlineTitleList.Add ("CH4_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO-050.00C421F");

				io.offlineTitleList.Add ("CH5_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO-058.00C521F");



				io.offlineTitleList.Add ("BUZZER_INTERVAL");
				io.offlineCmdList.Add ("40BA1E21F");

				io.offlineTitleList.Add ("BUZZER_STATUS");
				io.offlineCmdList.Add ("40BE0021F");

				io.offlineTitleList.Add ("LOG_SAMPLE_MODE");
				io.offlineCmdList.Add ("40DLC021F");

				io.offlineTitleList.Add ("LOG_OVERWRITE");
				io.offlineCmdList.Add ("40DLO021F");

				io.offlineTitleList.Add ("LOG_SAMPLE_PERIOD");
				io.offlineCmdList.Add ("40DLP00001021F");

				io.offlineTitleList.Add ("LOG_START_TIME");
				io.offlineCmdList.Add ("40DLB2014060100000021F");

				io.offlineTitleList.Add ("LOG_END_TIME");
				io.offlineCmdList.Add ("40DLE2014060200000021F");

				io.offlineTitleList.Add ("DO_POWER_ON_SAFE_VALUE");
				io.offlineCmdList.Add ("7E5000021F");

				io.offlineTitleList.Add ("RESPONSE_DELAY_TIME");
				io.offlineCmdList.Add ("7ERD0021F");

				io.offlineTitleList.Add ("SET_WDT_STATUS_TIMER");
				io.offlineCmdList.Add ("7E30FA21F");

				io.offlineTitleList.Add ("CLEAR_WDT_FLAG");
				io.offlineCmdList.Add ("7E121F");
				break;
			// CL207 uses 40EALC-form alarm-mode strings, like CL204, over six channels. Its HCHO
			// offset string differs from CL204's, and its temperature offset string matches the
			// DL306 table's.
			case "CL207E":
			case "CL207":
			case "CL207WF":
			case "CL-207-WF":
				io.hasOfflineCmdList = true;

				io.offlineTitleList.Add ("MODULE_CONFIG");
				io.offlineCmdList.Add ("250100060021F");

				io.offlineTitleList.Add ("SENSOR_HCHO_OFFSET");
				io.offlineCmdList.Add ("40H2+00001.21F");

				io.offlineTitleList.Add ("SENSOR_HUMIDITY_OFFSET");
				io.offlineCmdList.Add ("40HO+000.0021F");

				io.offlineTitleList.Add ("SENSOR_TEMPERATURE_OFFSET");
				io.offlineCmdList.Add ("40TO-001.0021F");


				io.offlineTitleList.Add ("CH0_ALARM_MODE");
				io.offlineCmdList.Add ("40EALC021F");

				io.offlineTitleList.Add ("CH1_ALARM_MODE");
				io.offlineCmdList.Add ("40EALC121F");

				io.offlineTitleList.Add ("CH2_ALARM_MODE");
				io.offlineCmdList.Add ("40EALC221F");

				io.offlineTitleList.Add ("CH3_ALARM_MODE");
				io.offlineCmdList.Add ("40EALC321F");

				io.offlineTitleList.Add ("CH4_ALARM_MODE");
				io.offlineCmdList.Add ("40EALC421F");

				io.offlineTitleList.Add ("CH5_ALARM_MODE");
				io.offlineCmdList.Add ("40EALC521F");


				io.offlineTitleList.Add ("CH0_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+00000.C021F");

				io.offlineTitleList.Add ("CH1_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+100.00C121F");

				io.offlineTitleList.Add ("CH2_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+100.00C221F");

				io.offlineTitleList.Add ("CH3_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+212.00C321F");

				io.offlineTitleList.Add ("CH4_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+100.00C421F");

				io.offlineTitleList.Add ("CH5_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+212.00C521F");


				io.offlineTitleList.Add ("CH1_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO+000.00C121F");

				io.offlineTitleList.Add ("CH2_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO-050.00C221F");

				io.offlineTitleList.Add ("CH3_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO-058.00C321F");

				io.offlineTitleList.Add ("CH4_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO-050.00C421F");

				io.offlineTitleList.Add ("CH5_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO-058.00C521F");


				io.offlineTitleList.Add ("BUZZER_STATUS");
				io.offlineCmdList.Add ("40BE0021F");

				io.offlineTitleList.Add ("BUZZER_INTERVAL");
				io.offlineCmdList.Add ("40BA1E21F");

				// The DO_POWER_ON_SAFE_VALUE string here is the alternative one shared with CL203,
				// CL208, CL210, CL211, CL212 and iSN201.
				io.offlineTitleList.Add ("DO_POWER_ON_SAFE_VALUE");
				io.offlineCmdList.Add ("7E5010121F");

				io.offlineTitleList.Add ("LOG_SAMPLE_MODE");
				io.offlineCmdList.Add ("40DLC021F");

				io.offlineTitleList.Add ("LOG_OVERWRITE");
				io.offlineCmdList.Add ("40DLO021F");

				io.offlineTitleList.Add ("LOG_SAMPLE_PERIOD");
				io.offlineCmdList.Add ("40DLP00001021F");

				io.offlineTitleList.Add ("LOG_START_TIME");
				io.offlineCmdList.Add ("40DLB2014060100000021F");

				io.offlineTitleList.Add ("LOG_END_TIME");
				io.offlineCmdList.Add ("40DLE2014060200000021F");

				io.offlineTitleList.Add ("RESPONSE_DELAY_TIME");
				io.offlineCmdList.Add ("7ERD0021F");

				io.offlineTitleList.Add ("SET_WDT_STATUS_TIMER");
				io.offlineCmdList.Add ("7E30FA21F");

				io.offlineTitleList.Add ("CLEAR_WDT_FLAG");
				io.offlineCmdList.Add ("7E121F");
				break;
			// CL208 follows CL207's layout with a TVOC offset in place of HCHO.
			// DO_POWER_ON_SAFE_VALUE moves ahead of the buzzer entries.
			case "CL208E":
			case "CL208":
			case "CL208WF":
			case "CL-208-WF":
				io.hasOfflineCmdList = true;

				io.offlineTitleList.Add ("MODULE_CONFIG");
				io.offlineCmdList.Add ("250100060021F");

				io.offlineTitleList.Add ("SENSOR_TVOC_OFFSET");
				io.offlineCmdList.Add ("40VO+00000.21F");

				io.offlineTitleList.Add ("SENSOR_HUMIDITY_OFFSET");
				io.offlineCmdList.Add ("40HO+000.0021F");

				io.offlineTitleList.Add ("SENSOR_TEMPERATURE_OFFSET");
				io.offlineCmdList.Add ("40TO-001.0021F");


				io.offlineTitleList.Add ("CH0_ALARM_MODE");
				io.offlineCmdList.Add ("40EALC021F");

				io.offlineTitleList.Add ("CH1_ALARM_MODE");
				io.offlineCmdList.Add ("40EALC121F");

				io.offlineTitleList.Add ("CH2_ALARM_MODE");
				io.offlineCmdList.Add ("40EALC221F");

				io.offlineTitleList.Add ("CH3_ALARM_MODE");
				io.offlineCmdList.Add ("40EALC321F");

				io.offlineTitleList.Add ("CH4_ALARM_MODE");
				io.offlineCmdList.Add ("40EALC421F");

				io.offlineTitleList.Add ("CH5_ALARM_MODE");
				io.offlineCmdList.Add ("40EALC521F");


				io.offlineTitleList.Add ("CH0_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+00000.C021F");

				io.offlineTitleList.Add ("CH1_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+100.00C121F");

				io.offlineTitleList.Add ("CH2_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+100.00C221F");

				io.offlineTitleList.Add ("CH3_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+212.00C321F");

				io.offlineTitleList.Add ("CH4_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+100.00C421F");

				io.offlineTitleList.Add ("CH5_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+212.00C521F");


				io.offlineTitleList.Add ("CH1_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO+000.00C121F");

				io.offlineTitleList.Add ("CH2_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO-050.00C221F");

				io.offlineTitleList.Add ("CH3_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO-058.00C321F");

				io.offlineTitleList.Add ("CH4_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO-050.00C421F");

				io.offlineTitleList.Add ("CH5_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO-058.00C521F");


				io.offlineTitleList.Add ("DO_POWER_ON_SAFE_VALUE");
				io.offlineCmdList.Add ("7E5010121F");

				io.offlineTitleList.Add ("BUZZER_STATUS");
				io.offlineCmdList.Add ("40BE0021F");

				io.offlineTitleList.Add ("BUZZER_INTERVAL");
				io.offlineCmdList.Add ("40BA1E21F");

				io.offlineTitleList.Add ("LOG_SAMPLE_MODE");
				io.offlineCmdList.Add ("40DLC021F");

				io.offlineTitleList.Add ("LOG_OVERWRITE");
				io.offlineCmdList.Add ("40DLO021F");

				io.offlineTitleList.Add ("LOG_SAMPLE_PERIOD");
				io.offlineCmdList.Add ("40DLP00001021F");

				io.offlineTitleList.Add ("LOG_START_TIME");
				io.offlineCmdList.Add ("40DLB2014060100000021F");

				io.offlineTitleList.Add ("LOG_END_TIME");
				io.offlineCmdList.Add ("40DLE2014060200000021F");
			

				io.offlineTitleList.Add ("RESPONSE_DELAY_TIME");
				io.offlineCmdList.Add ("7ERD0021F");

				io.offlineTitleList.Add ("SET_WDT_STATUS_TIMER");
				io.offlineCmdList.Add ("7E30FA21F");

				io.offlineTitleList.Add ("CLEAR_WDT_FLAG");
				io.offlineCmdList.Add ("7E121F");
				break;
			// CL210 has a PM25 offset and 40DAC-form alarm modes for CH0 to CH5, with lows from
			// CH1. Its tail follows CL208's order: safe value, buzzer status, buzzer interval,
			// logging, then the delay and watchdog entries.
			case "CL210E":
			case "CL210":
			case "CL210WF":
			case "CL-210-WF":
				io.hasOfflineCmdList = true;

				io.offlineTitleList.Add ("MODULE_CONFIG");
				io.offlineCmdList.Add ("250100060021F");

				io.offlineTitleList.Add ("SENSOR_PM25_OFFSET");
				io.offlineCmdList.Add ("40PO+00000.21F");

				io.offlineTitleList.Add ("SENSOR_HUMIDITY_OFFSET");
				io.offlineCmdList.Add ("40HO+000.0021F");

				io.offlineTitleList.Add ("SENSOR_TEMPERATURE_OFFSET");
				io.offlineCmdList.Add ("40TO+000.0021F");


				io.offlineTitleList.Add ("CH0_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC021F");

				io.offlineTitleList.Add ("CH1_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC121F");

				io.offlineTitleList.Add ("CH2_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC221F");

				io.offlineTitleList.Add ("CH3_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC321F");

				io.offlineTitleList.Add ("CH4_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC421F");

				io.offlineTitleList.Add ("CH5_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC521F");


				io.offlineTitleList.Add ("CH0_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+00010.C021F");

				io.offlineTitleList.Add ("CH1_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+100.00C121F");

				io.offlineTitleList.Add ("CH2_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+100.00C221F");

				io.offlineTitleList.Add ("CH3_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+212.00C321F");

				io.offlineTitleList.Add ("CH4_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+100.00C421F");

				io.offlineTitleList.Add ("CH5_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+212.00C521F");


				io.offlineTitleList.Add ("CH1_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO+000.00C121F");

				io.offlineTitleList.Add ("CH2_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO-050.00C221F");

				io.offlineTitleList.Add ("CH3_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO-058.00C321F");

				io.offlineTitleList.Add ("CH4_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO-050.00C421F");

				io.offlineTitleList.Add ("CH5_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO-058.00C521F");


				io.offlineTitleList.Add ("DO_POWER_ON_SAFE_VALUE");
				io.offlineCmdList.Add ("7E5010121F");

				io.offlineTitleList.Add ("BUZZER_STATUS");
				io.offlineCmdList.Add ("40BE0021F");

				io.offlineTitleList.Add ("BUZZER_INTERVAL");
				io.offlineCmdList.Add ("40BA1E21F");

				io.offlineTitleList.Add ("LOG_SAMPLE_MODE");
				io.offlineCmdList.Add ("40DLC021F");

				io.offlineTitleList.Add ("LOG_OVERWRITE");
				io.offlineCmdList.Add ("40DLO021F");

				io.offlineTitleList.Add ("LOG_SAMPLE_PERIOD");
				io.offlineCmdList.Add ("40DLP00001021F");

				io.offlineTitleList.Add ("LOG_START_TIME");
				io.offlineCmdList.Add ("40DLB2014060100000021F");

				io.offlineTitleList.Add ("LOG_END_TIME");
				io.offlineCmdList.Add ("40DLE2014060200000021F");
			

				io.offlineTitleList.Add ("RESPONSE_DELAY_TIME");
				io.offlineCmdList.Add ("7ERD0021F");

				io.offlineTitleList.Add ("SET_WDT_STATUS_TIMER");
				io.offlineCmdList.Add ("7E30FA21F");

				io.offlineTitleList.Add ("CLEAR_WDT_FLAG");
				io.offlineCmdList.Add ("7E121F");
				break;
			// CL211 combines PM25 and CO offsets over seven channels, CH0 to CH6, with lows from
			// CH2. Its MODULE_CONFIG string differs from the one the other CL2xx tables share.
			case "CL211E":
			case "CL211":
			case "CL211WF":
			case "CL-211-WF":
				io.hasOfflineCmdList = true;

				io.offlineTitleList.Add ("MODULE_CONFIG");
				io.offlineCmdList.Add ("250000060021F");

				io.offlineTitleList.Add ("SENSOR_PM25_OFFSET");
				io.offlineCmdList.Add ("40PO+00000.21F");

				io.offlineTitleList.Add ("SENSOR_CO_OFFSET");
				io.offlineCmdList.Add ("40CO+00000.21F");

				io.offlineTitleList.Add ("SENSOR_HUMIDITY_OFFSET");
				io.offlineCmdList.Add ("40HO+000.0021F");

				io.offlineTitleList.Add ("SENSOR_TEMPERATURE_OFFSET");
				io.offlineCmdList.Add ("40TO+000.0021F");


				io.offlineTitleList.Add ("CH0_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC021F");

				io.offlineTitleList.Add ("CH1_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC121F");

				io.offlineTitleList.Add ("CH2_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC221F");

				io.offlineTitleList.Add ("CH3_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC321F");

				io.offlineTitleList.Add ("CH4_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC421F");

				io.offlineTitleList.Add ("CH5_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC521F");

				io.offlineTitleList.Add ("CH6_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC621F");


				io.offlineTitleList.Add ("CH0_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+00010.C021F");

				io.offlineTitleList.Add ("CH1_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+00010.C121F");

				io.offlineTitleList.Add ("CH2_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+100.00C221F");

				io.offlineTitleList.Add ("CH3_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+100.00C321F");

				io.offlineTitleList.Add ("CH4_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+212.00C421F");

				io.offlineTitleList.Add ("CH5_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+100.00C521F");

				io.offlineTitleList.Add ("CH6_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+212.00C621F");


				io.offlineTitleList.Add ("CH2_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO+000.00C221F");

				io.offlineTitleList.Add ("CH3_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO-050.00C321F");

				io.offlineTitleList.Add ("CH4_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO-058.00C421F");

				io.offlineTitleList.Add ("CH5_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO-050.00C521F");

				io.offlineTitleList.Add ("CH6_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO-058.00C621F");


				io.offlineTitleList.Add ("BUZZER_STATUS");
				io.offlineCmdList.Add ("40BE0021F");

				io.offlineTitleList.Add ("BUZZER_INTERVAL");
				io.offlineCmdList.Add ("40BA1E21F");

				io.offlineTitleList.Add ("DO_POWER_ON_SAFE_VALUE");
				io.offlineCmdList.Add ("7E5010121F");

				io.offlineTitleList.Add ("LOG_SAMPLE_MODE");
				io.offlineCmdList.Add ("40DLC021F");

				io.offlineTitleList.Add ("LOG_OVERWRITE");
				io.offlineCmdList.Add ("40DLO021F");

				io.offlineTitleList.Add ("LOG_SAMPLE_PERIOD");
				io.offlineCmdList.Add ("40DLP00001021F");

				io.offlineTitleList.Add ("LOG_START_TIME");
				io.offlineCmdList.Add ("40DLB2014060100000021F");

				io.offlineTitleList.Add ("LOG_END_TIME");
				io.offlineCmdList.Add ("40DLE2014060200000021F");

				io.offlineTitleList.Add ("RESPONSE_DELAY_TIME");
				io.offlineCmdList.Add ("7ERD0021F");

				io.offlineTitleList.Add ("SET_WDT_STATUS_TIMER");
				io.offlineCmdList.Add ("7E30FA21F");

				io.offlineTitleList.Add ("CLEAR_WDT_FLAG");
				io.offlineCmdList.Add ("7E121F");
				break;
			// Nine IDs share this table, CL212 and DL302 spellings alike. The only difference
			// between them is the BACK_LIGHT entry added below for IDs that contain "DL". The
			// channels run CH0 to CH6 with lows from CH2, after the PM25 and CO2 offsets.
			case "CL212":
			case "CL212E":
			case "CL212WF":
			case "CL-212-WF":
			case "DL302E":
			case "DL302":
			case "DL302WF":
			case "DL-302-WF":
			case "DL302IP65":
				io.hasOfflineCmdList = true;

				io.offlineTitleList.Add ("MODULE_CONFIG");
				io.offlineCmdList.Add ("250100060021F");

				io.offlineTitleList.Add ("SENSOR_PM25_OFFSET");
				io.offlineCmdList.Add ("40PO+00000.21F");

				io.offlineTitleList.Add ("SENSOR_CO2_OFFSET");
				io.offlineCmdList.Add ("40C2+00000.21F");

				io.offlineTitleList.Add ("SENSOR_HUMIDITY_OFFSET");
				io.offlineCmdList.Add ("40HO+000.0021F");

				io.offlineTitleList.Add ("SENSOR_TEMPERATURE_OFFSET");
				io.offlineCmdList.Add ("40TO+000.0021F");


				io.offlineTitleList.Add ("CH0_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC021F");

				io.offlineTitleList.Add ("CH1_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC121F");

				io.offlineTitleList.Add ("CH2_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC221F");

				io.offlineTitleList.Add ("CH3_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC321F");

				io.offlineTitleList.Add ("CH4_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC421F");

				io.offlineTitleList.Add ("CH5_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC521F");

				io.offlineTitleList.Add ("CH6_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC621F");


				io.offlineTitleList.Add ("CH0_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+00010.C021F");

				io.offlineTitleList.Add ("CH1_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+00010.C121F");

				io.offlineTitleList.Add ("CH2_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+100.00C221F");

				io.offlineTitleList.Add ("CH3_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+100.00C321F");

				io.offlineTitleList.Add ("CH4_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+212.00C421F");

				io.offlineTitleList.Add ("CH5_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+100.00C521F");

				io.offlineTitleList.Add ("CH6_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+212.00C621F");


				io.offlineTitleList.Add ("CH2_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO+000.00C221F");

				io.offlineTitleList.Add ("CH3_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO-050.00C321F");

				io.offlineTitleList.Add ("CH4_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO-058.00C421F");

				io.offlineTitleList.Add ("CH5_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO-050.00C521F");

				io.offlineTitleList.Add ("CH6_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO-058.00C621F");

				// IndexOf returns the first position of "DL", or -1. So "DL302IP65" gives 0 and
				// gains BACK_LIGHT, while "CL-212-WF" gives -1 and doesn't. The extra entry sits
				// between the low limits and BUZZER_STATUS, so on DL IDs every later entry is one
				// index further on.
				if (io.module.ID.IndexOf ("DL") >= 0) {
					io.offlineTitleList.Add ("BACK_LIGHT");
					io.offlineCmdList.Add ("40BLB421F");
				}

				io.offlineTitleList.Add ("BUZZER_STATUS");
				io.offlineCmdList.Add ("40BE0021F");

				io.offlineTitleList.Add ("BUZZER_INTERVAL");
				io.offlineCmdList.Add ("40BA1E21F");

				io.offlineTitleList.Add ("DO_POWER_ON_SAFE_VALUE");
				io.offlineCmdList.Add ("7E5010121F");

				io.offlineTitleList.Add ("LOG_SAMPLE_MODE");
				io.offlineCmdList.Add ("40DLC021F");

				io.offlineTitleList.Add ("LOG_OVERWRITE");
				io.offlineCmdList.Add ("40DLO021F");

				io.offlineTitleList.Add ("LOG_SAMPLE_PERIOD");
				io.offlineCmdList.Add ("40DLP00001021F");

				io.offlineTitleList.Add ("LOG_START_TIME");
				io.offlineCmdList.Add ("40DLB2014060100000021F");

				io.offlineTitleList.Add ("LOG_END_TIME");
				io.offlineCmdList.Add ("40DLE2014060200000021F");

				io.offlineTitleList.Add ("RESPONSE_DELAY_TIME");
				io.offlineCmdList.Add ("7ERD0021F");

				io.offlineTitleList.Add ("SET_WDT_STATUS_TIMER");
				io.offlineCmdList.Add ("7E30FA21F");

				io.offlineTitleList.Add ("CLEAR_WDT_FLAG");
				io.offlineCmdList.Add ("7E121F");
				break;
			// Nine CL213 and DL303 spellings share an eight-channel table, CH0 to CH7 with lows
			// from CH3, after PM25, CO and CO2 offsets. As with CL212, the DL spellings get one
			// extra BACK_LIGHT entry. DO_POWER_ON_SAFE_VALUE comes after the LOG_ group, and
			// RESPONSE_DELAY_TIME is last.
			case "CL213":
			case "CL213E":
			case "CL213WF":
			case "CL-213-WF":
			case "DL303E":
			case "DL303":
			case "DL303WF":
			case "DL-303-WF":
			case "DL303IP65":
				io.hasOfflineCmdList = true;

				io.offlineTitleList.Add ("MODULE_CONFIG");
				io.offlineCmdList.Add ("250100060021F");

				io.offlineTitleList.Add ("SENSOR_PM25_OFFSET");
				io.offlineCmdList.Add ("40PO+00000.21F");

				io.offlineTitleList.Add ("SENSOR_CO_OFFSET");
				io.offlineCmdList.Add ("40CO+00000.21F");

				io.offlineTitleList.Add ("SENSOR_CO2_OFFSET");
				io.offlineCmdList.Add ("40C2+00000.21F");

				io.offlineTitleList.Add ("SENSOR_HUMIDITY_OFFSET");
				io.offlineCmdList.Add ("40HO+000.0021F");

				io.offlineTitleList.Add ("SENSOR_TEMPERATURE_OFFSET");
				io.offlineCmdList.Add ("40TO+000.0021F");


				io.offlineTitleList.Add ("CH0_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC021F");

				io.offlineTitleList.Add ("CH1_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC121F");

				io.offlineTitleList.Add ("CH2_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC221F");

				io.offlineTitleList.Add ("CH3_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC321F");

				io.offlineTitleList.Add ("CH4_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC421F");

				io.offlineTitleList.Add ("CH5_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC521F");

				io.offlineTitleList.Add ("CH6_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC621F");

				io.offlineTitleList.Add ("CH7_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC721F");


				// Three channels here share the same high-limit string body, differing only in
				// their channel characters, matching the three gas offsets above.
				io.offlineTitleList.Add ("CH0_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+00010.C021F");

				io.offlineTitleList.Add ("CH1_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+00010.C121F");

				io.offlineTitleList.Add ("CH2_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+00010.C221F");

				io.offlineTitleList.Add ("CH3_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+100.00C321F");

				io.offlineTitleList.Add ("CH4_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+100.00C421F");

				io.offlineTitleList.Add ("CH5_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+212.00C521F");

				io.offlineTitleList.Add ("CH6_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+100.00C621F");

				io.offlineTitleList.Add ("CH7_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+212.00C721F");


				io.offlineTitleList.Add ("CH3_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO+000.00C321F");

				io.offlineTitleList.Add ("CH4_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO-050.00C421F");

				io.offlineTitleList.Add ("CH5_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO-058.00C521F");

				io.offlineTitleList.Add ("CH6_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO-050.00C621F");

				io.offlineTitleList.Add ("CH7_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO-058.00C721F");

				// This is the same "DL" test as in the CL212 case. For "DL303" IndexOf returns 0
				// and BACK_LIGHT goes just before BUZZER_STATUS; for "CL213E" it returns -1 and
				// nothing is added.
				if (io.module.ID.IndexOf ("DL") >= 0) {
					io.offlineTitleList.Add ("BACK_LIGHT");
					io.offlineCmdList.Add ("40BLB421F");
				}

				io.offlineTitleList.Add ("BUZZER_STATUS");
				io.offlineCmdList.Add ("40BE0021F");

				io.offlineTitleList.Add ("BUZZER_INTERVAL");
				io.offlineCmdList.Add ("40BA1E21F");

				io.offlineTitleList.Add ("LOG_SAMPLE_MODE");
				io.offlineCmdList.Add ("40DLC021F");

				io.offlineTitleList.Add ("LOG_OVERWRITE");
				io.offlineCmdList.Add ("40DLO021F");

				io.offlineTitleList.Add ("LOG_SAMPLE_PERIOD");
				io.offlineCmdList.Add ("40DLP00001021F");

				io.offlineTitleList.Add ("LOG_START_TIME");
				io.offlineCmdList.Add ("40DLB2014060100000021F");

				io.offlineTitleList.Add ("LOG_END_TIME");
				io.offlineCmdList.Add ("40DLE2014060200000021F");

				io.offlineTitleList.Add ("DO_POWER_ON_SAFE_VALUE");
				io.offlineCmdList.Add ("7E5000021F");

				io.offlineTitleList.Add ("SET_WDT_STATUS_TIMER");
				io.offlineCmdList.Add ("7E30FA21F");

				io.offlineTitleList.Add ("CLEAR_WDT_FLAG");
				io.offlineCmdList.Add ("7E121F");

				io.offlineTitleList.Add ("RESPONSE_DELAY_TIME");
				io.offlineCmdList.Add ("7ERD0021F");
				break;
			// Six IDs share a fourteen-channel table, CH0 to CH13, with PM25, PM1 and PM10
			// offsets. Low limits cover only CH1 to CH5 and are listed before the high limits, the
			// reverse of the earlier CL2xx tables. The high limits cover all fourteen channels.
			case "DL1020":
			case "CL220":
			case "CL220E":
			case "CL-220-E":
			case "CL220WF":
			case "CL-220-WF":
				io.hasOfflineCmdList = true;

				io.offlineTitleList.Add ("MODULE_CONFIG");
				io.offlineCmdList.Add ("250100060021F");


				io.offlineTitleList.Add ("SENSOR_PM25_OFFSET");
				io.offlineCmdList.Add ("40PO+00000.21F");

				io.offlineTitleList.Add ("SENSOR_PM1_OFFSET");
				io.offlineCmdList.Add ("40P1O+00000.21F");

				io.offlineTitleList.Add ("SENSOR_PM10_OFFSET");
				io.offlineCmdList.Add ("40P10O+00000.21F");

				io.offlineTitleList.Add ("SENSOR_HUMIDITY_OFFSET");
				io.offlineCmdList.Add ("40HO+000.0021F");

				io.offlineTitleList.Add ("SENSOR_TEMPERATURE_OFFSET");
				io.offlineCmdList.Add ("40TO+000.0021F");


				io.offlineTitleList.Add ("CH0_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC021F");

				io.offlineTitleList.Add ("CH1_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC121F");

				io.offlineTitleList.Add ("CH2_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC221F");

				io.offlineTitleList.Add ("CH3_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC321F");

				io.offlineTitleList.Add ("CH4_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC421F");

				io.offlineTitleList.Add ("CH5_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC521F");

				io.offlineTitleList.Add ("CH6_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC621F");

				io.offlineTitleList.Add ("CH7_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC721F");

				io.offlineTitleList.Add ("CH8_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC821F");

				io.offlineTitleList.Add ("CH9_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC921F");

				// Titles number channels in decimal from CH10 upward, while the commands are
				// stored exactly as written. Adding a channel means adding both a title literal
				// and a command literal at the same point in the case.
				io.offlineTitleList.Add ("CH10_ALARM_MODE");
				io.offlineCmdList.Add ("40DACA21F");

				io.offlineTitleList.Add ("CH11_ALARM_MODE");
				io.offlineCmdList.Add ("40DACB21F");

				io.offlineTitleList.Add ("CH12_ALARM_MODE");
				io.offlineCmdList.Add ("40DACC21F");

				io.offlineTitleList.Add ("CH13_ALARM_MODE");
				io.offlineCmdList.Add ("40DACD21F");


				io.offlineTitleList.Add ("CH1_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO+000.00C121F");

				io.offlineTitleList.Add ("CH2_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO-050.00C221F");

				io.offlineTitleList.Add ("CH3_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO-058.00C321F");

				io.offlineTitleList.Add ("CH4_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO-050.00C421F");

				io.offlineTitleList.Add ("CH5_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO-058.00C521F");


				io.offlineTitleList.Add ("CH0_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+00100.C021F");

				io.offlineTitleList.Add ("CH1_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+100.00C121F");

				io.offlineTitleList.Add ("CH2_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+100.00C221F");

				io.offlineTitleList.Add ("CH3_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+212.00C321F");

				io.offlineTitleList.Add ("CH4_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+100.00C421F");

				io.offlineTitleList.Add ("CH5_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+212.00C521F");

				io.offlineTitleList.Add ("CH6_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+00100.C621F");

				io.offlineTitleList.Add ("CH7_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+00100.C721F");

				// CH8 to CH13 share one high-limit string body, differing only in the channel
				// characters.
				io.offlineTitleList.Add ("CH8_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+30000.C821F");

				io.offlineTitleList.Add ("CH9_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+30000.C921F");

				io.offlineTitleList.Add ("CH10_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+30000.CA21F");

				io.offlineTitleList.Add ("CH11_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+30000.CB21F");

				io.offlineTitleList.Add ("CH12_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+30000.CC21F");

				io.offlineTitleList.Add ("CH13_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+30000.CD21F");


				// BUZZER_STATUS here uses a longer string than in the six-channel CL2xx tables.
				// The same longer string recurs in the CL221, CL222, CL225, CL228 and DL1028
				// tables.
				io.offlineTitleList.Add ("BUZZER_STATUS");
				io.offlineCmdList.Add ("40BE000021F");

				io.offlineTitleList.Add ("BUZZER_INTERVAL");
				io.offlineCmdList.Add ("40BA1E21F");

				io.offlineTitleList.Add ("LOG_SAMPLE_MODE");
				io.offlineCmdList.Add ("40DLC021F");

				io.offlineTitleList.Add ("LOG_OVERWRITE");
				io.offlineCmdList.Add ("40DLO021F");

				io.offlineTitleList.Add ("LOG_SAMPLE_PERIOD");
				io.offlineCmdList.Add ("40DLP00001021F");

				io.offlineTitleList.Add ("LOG_START_TIME");
				io.offlineCmdList.Add ("40DLB2014060100000021F");

				io.offlineTitleList.Add ("LOG_END_TIME");
				io.offlineCmdList.Add ("40DLE2014060200000021F");
			

				io.offlineTitleList.Add ("DO_POWER_ON_SAFE_VALUE");
				io.offlineCmdList.Add ("7E5000021F");

				io.offlineTitleList.Add ("SET_WDT_STATUS_TIMER");
				io.offlineCmdList.Add ("7E30FA21F");

				io.offlineTitleList.Add ("CLEAR_WDT_FLAG");
				io.offlineCmdList.Add ("7E121F");

				io.offlineTitleList.Add ("RESPONSE_DELAY_TIME");
				io.offlineCmdList.Add ("7ERD0021F");
				break;
			// Six IDs share a fifteen-channel table, CH0 to CH14, which adds a CO offset to the
			// CL220 layout. Lows cover CH2 to CH6 and come before the highs. Here the LOG_ group
			// comes before the buzzer and safe-value entries.
			case "DL1021":
			case "CL221":
			case "CL221E":
			case "CL-221-E":
			case "CL221WF":
			case "CL-221-WF":
				io.hasOfflineCmdList = true;

				io.offlineTitleList.Add ("MODULE_CONFIG");
				io.offlineCmdList.Add ("250100060021F");


				io.offlineTitleList.Add ("SENSOR_CO_OFFSET");
				io.offlineCmdList.Add ("40CO+00000.21F");

				io.offlineTitleList.Add ("SENSOR_PM25_OFFSET");
				io.offlineCmdList.Add ("40PO+00000.21F");

				io.offlineTitleList.Add ("SENSOR_PM1_OFFSET");
				io.offlineCmdList.Add ("40P1O+00000.21F");

				io.offlineTitleList.Add ("SENSOR_PM10_OFFSET");
				io.offlineCmdList.Add ("40P10O+00000.21F");

				io.offlineTitleList.Add ("SENSOR_HUMIDITY_OFFSET");
				io.offlineCmdList.Add ("40HO+000.0021F");

				io.offlineTitleList.Add ("SENSOR_TEMPERATURE_OFFSET");
				io.offlineCmdList.Add ("40TO+000.0021F");


				io.offlineTitleList.Add ("CH0_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC021F");

				io.offlineTitleList.Add ("CH1_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC121F");

				io.offlineTitleList.Add ("CH2_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC221F");

				io.offlineTitleList.Add ("CH3_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC321F");

				io.offlineTitleList.Add ("CH4_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC421F");

				io.offlineTitleList.Add ("CH5_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC521F");

				io.offlineTitleList.Add ("CH6_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC621F");

				io.offlineTitleList.Add ("CH7_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC721F");

				io.offlineTitleList.Add ("CH8_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC821F");

				io.offlineTitleList.Add ("CH9_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC921F");

				io.offlineTitleList.Add ("CH10_ALARM_MODE");
				io.offlineCmdList.Add ("40DACA21F");

				io.offlineTitleList.Add ("CH11_ALARM_MODE");
				io.offlineCmdList.Add ("40DACB21F");

				io.offlineTitleList.Add ("CH12_ALARM_MODE");
				io.offlineCmdList.Add ("40DACC21F");

				io.offlineTitleList.Add ("CH13_ALARM_MODE");
				io.offlineCmdList.Add ("40DACD21F");

				io.offlineTitleList.Add ("CH14_ALARM_MODE");
				io.offlineCmdList.Add ("40DACE21F");


				io.offlineTitleList.Add ("CH2_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO+000.00C221F");

				io.offlineTitleList.Add ("CH3_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO-050.00C321F");

				io.offlineTitleList.Add ("CH4_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO-058.00C421F");

				io.offlineTitleList.Add ("CH5_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO-050.00C521F");

				io.offlineTitleList.Add ("CH6_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO-058.00C621F");


				io.offlineTitleList.Add ("CH0_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+00010.C021F");

				io.offlineTitleList.Add ("CH1_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+00100.C121F");

				io.offlineTitleList.Add ("CH2_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+100.00C221F");

				io.offlineTitleList.Add ("CH3_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+100.00C321F");

				io.offlineTitleList.Add ("CH4_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+212.00C421F");

				io.offlineTitleList.Add ("CH5_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+100.00C521F");

				io.offlineTitleList.Add ("CH6_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+212.00C621F");

				io.offlineTitleList.Add ("CH7_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+00100.C721F");

				io.offlineTitleList.Add ("CH8_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+00100.C821F");

				io.offlineTitleList.Add ("CH9_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+30000.C921F");

				io.offlineTitleList.Add ("CH10_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+30000.CA21F");

				io.offlineTitleList.Add ("CH11_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+30000.CB21F");

				io.offlineTitleList.Add ("CH12_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+30000.CC21F");

				io.offlineTitleList.Add ("CH13_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+30000.CD21F");

				io.offlineTitleList.Add ("CH14_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+30000.CE21F");


				io.offlineTitleList.Add ("LOG_SAMPLE_MODE");
				io.offlineCmdList.Add ("40DLC021F");

				io.offlineTitleList.Add ("LOG_OVERWRITE");
				io.offlineCmdList.Add ("40DLO021F");

				io.offlineTitleList.Add ("LOG_SAMPLE_PERIOD");
				io.offlineCmdList.Add ("40DLP00001021F");

				io.offlineTitleList.Add ("LOG_START_TIME");
				io.offlineCmdList.Add ("40DLB2014060100000021F");

				io.offlineTitleList.Add ("LOG_END_TIME");
				io.offlineCmdList.Add ("40DLE2014060200000021F");
			

				io.offlineTitleList.Add ("BUZZER_STATUS");
				io.offlineCmdList.Add ("40BE000021F");

				io.offlineTitleList.Add ("BUZZER_INTERVAL");
				io.offlineCmdList.Add ("40BA1E21F");

				io.offlineTitleList.Add ("DO_POWER_ON_SAFE_VALUE");
				io.offlineCmdList.Add ("7E5000021F");

				io.offlineTitleList.Add ("SET_WDT_STATUS_TIMER");
				io.offlineCmdList.Add ("7E30FA21F");

				io.offlineTitleList.Add ("CLEAR_WDT_FLAG");
				io.offlineCmdList.Add ("7E121F");

				io.offlineTitleList.Add ("RESPONSE_DELAY_TIME");
				io.offlineCmdList.Add ("7ERD0021F");
				break;
			// CL222 replaces CL221's CO offset with CO2 and uses 40EALC-form alarm-mode strings
			// for all fifteen channels. Its CH0 high-limit string differs from CL221's. In its
			// tail, the buzzer and safe-value entries come before logging.
			case "DL1022":
			case "CL222":
			case "CL222E":
			case "CL-222-E":
			case "CL222WF":
			case "CL-222-WF":
				io.hasOfflineCmdList = true;

				io.offlineTitleList.Add ("MODULE_CONFIG");
				io.offlineCmdList.Add ("250100060021F");


				io.offlineTitleList.Add ("SENSOR_CO2_OFFSET");
				io.offlineCmdList.Add ("40C2+00000.21F");

				io.offlineTitleList.Add ("SENSOR_PM25_OFFSET");
				io.offlineCmdList.Add ("40PO+00000.21F");

				io.offlineTitleList.Add ("SENSOR_PM1_OFFSET");
				io.offlineCmdList.Add ("40P1O+00000.21F");

				io.offlineTitleList.Add ("SENSOR_PM10_OFFSET");
				io.offlineCmdList.Add ("40P10O+00000.21F");

				io.offlineTitleList.Add ("SENSOR_HUMIDITY_OFFSET");
				io.offlineCmdList.Add ("40HO+000.0021F");

				io.offlineTitleList.Add ("SENSOR_TEMPERATURE_OFFSET");
				io.offlineCmdList.Add ("40TO+000.0021F");


				io.offlineTitleList.Add ("CH0_ALARM_MODE");
				io.offlineCmdList.Add ("40EALC021F");

				io.offlineTitleList.Add ("CH1_ALARM_MODE");
				io.offlineCmdList.Add ("40EALC121F");

				io.offlineTitleList.Add ("CH2_ALARM_MODE");
				io.offlineCmdList.Add ("40EALC221F");

				io.offlineTitleList.Add ("CH3_ALARM_MODE");
				io.offlineCmdList.Add ("40EALC321F");

				io.offlineTitleList.Add ("CH4_ALARM_MODE");
				io.offlineCmdList.Add ("40EALC421F");

				io.offlineTitleList.Add ("CH5_ALARM_MODE");
				io.offlineCmdList.Add ("40EALC521F");

				io.offlineTitleList.Add ("CH6_ALARM_MODE");
				io.offlineCmdList.Add ("40EALC621F");

				io.offlineTitleList.Add ("CH7_ALARM_MODE");
				io.offlineCmdList.Add ("40EALC721F");

				io.offlineTitleList.Add ("CH8_ALARM_MODE");
				io.offlineCmdList.Add ("40EALC821F");

				io.offlineTitleList.Add ("CH9_ALARM_MODE");
				io.offlineCmdList.Add ("40EALC921F");

				io.offlineTitleList.Add ("CH10_ALARM_MODE");
				io.offlineCmdList.Add ("40EALCA21F");

				io.offlineTitleList.Add ("CH11_ALARM_MODE");
				io.offlineCmdList.Add ("40EALCB21F");

				io.offlineTitleList.Add ("CH12_ALARM_MODE");
				io.offlineCmdList.Add ("40EALCC21F");

				io.offlineTitleList.Add ("CH13_ALARM_MODE");
				io.offlineCmdList.Add ("40EALCD21F");

				io.offlineTitleList.Add ("CH14_ALARM_MODE");
				io.offlineCmdList.Add ("40EALCE21F");


				io.offlineTitleList.Add ("CH2_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO+000.00C221F");

				io.offlineTitleList.Add ("CH3_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO-050.00C321F");

				io.offlineTitleList.Add ("CH4_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO-058.00C421F");

				io.offlineTitleList.Add ("CH5_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO-050.00C521F");

				io.offlineTitleList.Add ("CH6_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO-058.00C621F");


				io.offlineTitleList.Add ("CH0_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+01000.C021F");

				io.offlineTitleList.Add ("CH1_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+00100.C121F");

				io.offlineTitleList.Add ("CH2_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+100.00C221F");

				io.offlineTitleList.Add ("CH3_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+100.00C321F");

				io.offlineTitleList.Add ("CH4_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+212.00C421F");

				io.offlineTitleList.Add ("CH5_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+100.00C521F");

				io.offlineTitleList.Add ("CH6_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+212.00C621F");

				io.offlineTitleList.Add ("CH7_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+00100.C721F");

				io.offlineTitleList.Add ("CH8_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+00100.C821F");

				io.offlineTitleList.Add ("CH9_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+30000.C921F");

				io.offlineTitleList.Add ("CH10_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+30000.CA21F");

				io.offlineTitleList.Add ("CH11_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+30000.CB21F");

				io.offlineTitleList.Add ("CH12_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+30000.CC21F");

				io.offlineTitleList.Add ("CH13_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+30000.CD21F");

				io.offlineTitleList.Add ("CH14_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+30000.CE21F");


				io.offlineTitleList.Add ("BUZZER_STATUS");
				io.offlineCmdList.Add ("40BE000021F");

				io.offlineTitleList.Add ("BUZZER_INTERVAL");
				io.offlineCmdList.Add ("40BA1E21F");

				io.offlineTitleList.Add ("DO_POWER_ON_SAFE_VALUE");
				io.offlineCmdList.Add ("7E5000021F");

				io.offlineTitleList.Add ("LOG_SAMPLE_MODE");
				io.offlineCmdList.Add ("40DLC021F");

				io.offlineTitleList.Add ("LOG_OVERWRITE");
				io.offlineCmdList.Add ("40DLO021F");

				io.offlineTitleList.Add ("LOG_SAMPLE_PERIOD");
				io.offlineCmdList.Add ("40DLP00001021F");

				io.offlineTitleList.Add ("LOG_START_TIME");
				io.offlineCmdList.Add ("40DLB2014060100000021F");

				io.offlineTitleList.Add ("LOG_END_TIME");
				io.offlineCmdList.Add ("40DLE2014060200000021F");			

				io.offlineTitleList.Add ("RESPONSE_DELAY_TIME");
				io.offlineCmdList.Add ("7ERD0021F");

				io.offlineTitleList.Add ("SET_WDT_STATUS_TIMER");
				io.offlineCmdList.Add ("7E30FA21F");

				io.offlineTitleList.Add ("CLEAR_WDT_FLAG");
				io.offlineCmdList.Add ("7E121F");
				break;
			// Six IDs share a sixteen-channel table, CH0 to CH15, with CO, CO2 and the three PM
			// offsets. Several offset strings here carry a minus sign where CL221's have a plus.
			// Low limits cover CH3 to CH7 and come after the highs.
			case "DL1023":
			case "CL223":
			case "CL223E":
			case "CL-223-E":
			case "CL223WF":
			case "CL-223-WF":
				io.hasOfflineCmdList = true;

				io.offlineTitleList.Add ("MODULE_CONFIG");
				io.offlineCmdList.Add ("250100060021F");


				io.offlineTitleList.Add ("SENSOR_CO_OFFSET");
				io.offlineCmdList.Add ("40CO+00000.21F");

				io.offlineTitleList.Add ("SENSOR_CO2_OFFSET");
				io.offlineCmdList.Add ("40C2-00010.21F");

				io.offlineTitleList.Add ("SENSOR_PM25_OFFSET");
				io.offlineCmdList.Add ("40PO-00010.21F");

				io.offlineTitleList.Add ("SENSOR_PM1_OFFSET");
				io.offlineCmdList.Add ("40P1O-00010.21F");

				io.offlineTitleList.Add ("SENSOR_PM10_OFFSET");
				io.offlineCmdList.Add ("40P10O-00010.21F");

				io.offlineTitleList.Add ("SENSOR_HUMIDITY_OFFSET");
				io.offlineCmdList.Add ("40HO-001.0021F");

				io.offlineTitleList.Add ("SENSOR_TEMPERATURE_OFFSET");
				io.offlineCmdList.Add ("40TO-001.0021F");


				io.offlineTitleList.Add ("CH0_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC021F");

				io.offlineTitleList.Add ("CH1_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC121F");

				io.offlineTitleList.Add ("CH2_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC221F");

				io.offlineTitleList.Add ("CH3_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC321F");

				io.offlineTitleList.Add ("CH4_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC421F");

				io.offlineTitleList.Add ("CH5_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC521F");

				io.offlineTitleList.Add ("CH6_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC621F");

				io.offlineTitleList.Add ("CH7_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC721F");

				io.offlineTitleList.Add ("CH8_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC821F");

				io.offlineTitleList.Add ("CH9_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC921F");

				io.offlineTitleList.Add ("CH10_ALARM_MODE");
				io.offlineCmdList.Add ("40DACA21F");

				io.offlineTitleList.Add ("CH11_ALARM_MODE");
				io.offlineCmdList.Add ("40DACB21F");

				io.offlineTitleList.Add ("CH12_ALARM_MODE");
				io.offlineCmdList.Add ("40DACC21F");

				io.offlineTitleList.Add ("CH13_ALARM_MODE");
				io.offlineCmdList.Add ("40DACD21F");

				io.offlineTitleList.Add ("CH14_ALARM_MODE");
				io.offlineCmdList.Add ("40DACE21F");

				io.offlineTitleList.Add ("CH15_ALARM_MODE");
				io.offlineCmdList.Add ("40DACF21F");


				io.offlineTitleList.Add ("CH0_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+00050.C021F");

				io.offlineTitleList.Add ("CH1_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+01000.C121F");

				io.offlineTitleList.Add ("CH2_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+00100.C221F");

				io.offlineTitleList.Add ("CH3_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+100.00C321F");

				io.offlineTitleList.Add ("CH4_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+100.00C421F");

				io.offlineTitleList.Add ("CH5_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+212.00C521F");

				io.offlineTitleList.Add ("CH6_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+100.00C621F");

				io.offlineTitleList.Add ("CH7_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+212.00C721F");

				io.offlineTitleList.Add ("CH8_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+00100.C821F");

				io.offlineTitleList.Add ("CH9_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+00100.C921F");

				io.offlineTitleList.Add ("CH10_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+30000.CA21F");

				io.offlineTitleList.Add ("CH11_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+30000.CB21F");

				io.offlineTitleList.Add ("CH12_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+30000.CC21F");

				io.offlineTitleList.Add ("CH13_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+30000.CD21F");

				io.offlineTitleList.Add ("CH14_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+30000.CE21F");

				io.offlineTitleList.Add ("CH15_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+30000.CF21F");


				io.offlineTitleList.Add ("CH3_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO+000.00C321F");

				io.offlineTitleList.Add ("CH4_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO-050.00C421F");

				io.offlineTitleList.Add ("CH5_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO-058.00C521F");

				io.offlineTitleList.Add ("CH6_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO-050.00C621F");

				io.offlineTitleList.Add ("CH7_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO-058.00C721F");


				io.offlineTitleList.Add ("LOG_SAMPLE_MODE");
				io.offlineCmdList.Add ("40DLC021F");

				io.offlineTitleList.Add ("LOG_OVERWRITE");
				io.offlineCmdList.Add ("40DLO021F");

				io.offlineTitleList.Add ("LOG_SAMPLE_PERIOD");
				io.offlineCmdList.Add ("40DLP00001021F");

				io.offlineTitleList.Add ("LOG_START_TIME");
				io.offlineCmdList.Add ("40DLB2014060100000021F");

				io.offlineTitleList.Add ("LOG_END_TIME");
				io.offlineCmdList.Add ("40DLE2014060200000021F");


				io.offlineTitleList.Add ("BUZZER_INTERVAL");
				io.offlineCmdList.Add ("40BA1E21F");

				// BUZZER_STATUS and DO_POWER_ON_SAFE_VALUE use strings that CL229 shares but CL221
				// does not.
				io.offlineTitleList.Add ("BUZZER_STATUS");
				io.offlineCmdList.Add ("40BEFFFF21F");

				io.offlineTitleList.Add ("DO_POWER_ON_SAFE_VALUE");
				io.offlineCmdList.Add ("7E50F0F21F");

				io.offlineTitleList.Add ("SET_WDT_STATUS_TIMER");
				io.offlineCmdList.Add ("7E30FA21F");

				io.offlineTitleList.Add ("CLEAR_WDT_FLAG");
				io.offlineCmdList.Add ("7E121F");

				io.offlineTitleList.Add ("RESPONSE_DELAY_TIME");
				io.offlineCmdList.Add ("7ERD0021F");
				break;
			// Five CL225 spellings, with no DL alias, share a fifteen-channel table. It matches
			// CL221's alarm modes, limit strings and tail order, with an NH3 offset in place of
			// CO.
			case "CL225":
			case "CL225E":
			case "CL-225-E":
			case "CL225WF":
			case "CL-225-WF":
				io.hasOfflineCmdList = true;

				io.offlineTitleList.Add ("MODULE_CONFIG");
				io.offlineCmdList.Add ("250100060021F");


				io.offlineTitleList.Add ("SENSOR_NH3_OFFSET");
				io.offlineCmdList.Add ("40NO+00000.21F");

				io.offlineTitleList.Add ("SENSOR_PM25_OFFSET");
				io.offlineCmdList.Add ("40PO+00000.21F");

				io.offlineTitleList.Add ("SENSOR_PM1_OFFSET");
				io.offlineCmdList.Add ("40P1O+00000.21F");

				io.offlineTitleList.Add ("SENSOR_PM10_OFFSET");
				io.offlineCmdList.Add ("40P10O+00000.21F");

				io.offlineTitleList.Add ("SENSOR_HUMIDITY_OFFSET");
				io.offlineCmdList.Add ("40HO+000.0021F");

				io.offlineTitleList.Add ("SENSOR_TEMPERATURE_OFFSET");
				io.offlineCmdList.Add ("40TO+000.0021F");


				io.offlineTitleList.Add ("CH0_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC021F");

				io.offlineTitleList.Add ("CH1_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC121F");

				io.offlineTitleList.Add ("CH2_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC221F");

				io.offlineTitleList.Add ("CH3_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC321F");

				io.offlineTitleList.Add ("CH4_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC421F");

				io.offlineTitleList.Add ("CH5_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC521F");

				io.offlineTitleList.Add ("CH6_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC621F");

				io.offlineTitleList.Add ("CH7_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC721F");

				io.offlineTitleList.Add ("CH8_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC821F");

				io.offlineTitleList.Add ("CH9_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC921F");

				io.offlineTitleList.Add ("CH10_ALARM_MODE");
				io.offlineCmdList.Add ("40DACA21F");

				io.offlineTitleList.Add ("CH11_ALARM_MODE");
				io.offlineCmdList.Add ("40DACB21F");

				io.offlineTitleList.Add ("CH12_ALARM_MODE");
				io.offlineCmdList.Add ("40DACC21F");

				io.offlineTitleList.Add ("CH13_ALARM_MODE");
				io.offlineCmdList.Add ("40DACD21F");

				io.offlineTitleList.Add ("CH14_ALARM_MODE");
				io.offlineCmdList.Add ("40DACE21F");


				io.offlineTitleList.Add ("CH2_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO+000.00C221F");

				io.offlineTitleList.Add ("CH3_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO-050.00C321F");

				io.offlineTitleList.Add ("CH4_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO-058.00C421F");

				io.offlineTitleList.Add ("CH5_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO-050.00C521F");

				io.offlineTitleList.Add ("CH6_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO-058.00C621F");


				io.offlineTitleList.Add ("CH0_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+00010.C021F");

				io.offlineTitleList.Add ("CH1_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+00100.C121F");

				io.offlineTitleList.Add ("CH2_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+100.00C221F");

				io.offlineTitleList.Add ("CH3_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+100.00C321F");

				io.offlineTitleList.Add ("CH4_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+212.00C421F");

				io.offlineTitleList.Add ("CH5_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+100.00C521F");

				io.offlineTitleList.Add ("CH6_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+212.00C621F");

				io.offlineTitleList.Add ("CH7_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+00100.C721F");

				io.offlineTitleList.Add ("CH8_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+00100.C821F");

				io.offlineTitleList.Add ("CH9_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+30000.C921F");

				io.offlineTitleList.Add ("CH10_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+30000.CA21F");

				io.offlineTitleList.Add ("CH11_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+30000.CB21F");

				io.offlineTitleList.Add ("CH12_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+30000.CC21F");

				io.offlineTitleList.Add ("CH13_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+30000.CD21F");

				io.offlineTitleList.Add ("CH14_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+30000.CE21F");


				io.offlineTitleList.Add ("LOG_SAMPLE_MODE");
				io.offlineCmdList.Add ("40DLC021F");

				io.offlineTitleList.Add ("LOG_OVERWRITE");
				io.offlineCmdList.Add ("40DLO021F");

				io.offlineTitleList.Add ("LOG_SAMPLE_PERIOD");
				io.offlineCmdList.Add ("40DLP00001021F");

				io.offlineTitleList.Add ("LOG_START_TIME");
				io.offlineCmdList.Add ("40DLB2014060100000021F");

				io.offlineTitleList.Add ("LOG_END_TIME");
				io.offlineCmdList.Add ("40DLE2014060200000021F");


				io.offlineTitleList.Add ("BUZZER_STATUS");
				io.offlineCmdList.Add ("40BE000021F");

				io.offlineTitleList.Add ("BUZZER_INTERVAL");
				io.offlineCmdList.Add ("40BA1E21F");

				io.offlineTitleList.Add ("DO_POWER_ON_SAFE_VALUE");
				io.offlineCmdList.Add ("7E5000021F");

				io.offlineTitleList.Add ("SET_WDT_STATUS_TIMER");
				io.offlineCmdList.Add ("7E30FA21F");

				io.offlineTitleList.Add ("CLEAR_WDT_FLAG");
				io.offlineCmdList.Add ("7E121F");

				io.offlineTitleList.Add ("RESPONSE_DELAY_TIME");
				io.offlineCmdList.Add ("7ERD0021F");
				break;
			// Three DL1038 spellings share a seventeen-channel table, CH0 to CH16. Its alarm-mode
			// and limit strings are one character longer than the CL2xx forms under the same
			// titles. Its offset, buzzer and most LOG_ strings differ from the values most cases
			// share, so none can be copied from a neighbouring case.
			case "DL1038":
			case "DL-1038-WF":
			case "DL1038WF":
				io.hasOfflineCmdList = true;

				io.offlineTitleList.Add ("MODULE_CONFIG");
				io.offlineCmdList.Add ("250100060021F");


				io.offlineTitleList.Add ("SENSOR_TVOC_OFFSET");
				io.offlineCmdList.Add ("40VO+00009.21F");

				io.offlineTitleList.Add ("SENSOR_CO_OFFSET");
				io.offlineCmdList.Add ("40CO+00019.21F");

				io.offlineTitleList.Add ("SENSOR_CO2_OFFSET");
				io.offlineCmdList.Add ("40C2+00010.21F");

				io.offlineTitleList.Add ("SENSOR_PM25_OFFSET");
				io.offlineCmdList.Add ("40PO+00009.21F");

				io.offlineTitleList.Add ("SENSOR_PM1_OFFSET");
				io.offlineCmdList.Add ("40P1O-00001.21F");

				io.offlineTitleList.Add ("SENSOR_PM10_OFFSET");
				io.offlineCmdList.Add ("40P10O+00009.21F");

				io.offlineTitleList.Add ("SENSOR_HUMIDITY_OFFSET");
				io.offlineCmdList.Add ("40HO-030.0021F");

				io.offlineTitleList.Add ("SENSOR_TEMPERATURE_OFFSET");
				io.offlineCmdList.Add ("40TO-000.3021F");


				io.offlineTitleList.Add ("CH0_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC0021F");

				io.offlineTitleList.Add ("CH1_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC0121F");

				io.offlineTitleList.Add ("CH2_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC0221F");

				io.offlineTitleList.Add ("CH3_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC0321F");

				io.offlineTitleList.Add ("CH4_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC0421F");

				io.offlineTitleList.Add ("CH5_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC0521F");

				io.offlineTitleList.Add ("CH6_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC0621F");

				io.offlineTitleList.Add ("CH7_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC0721F");

				io.offlineTitleList.Add ("CH8_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC0821F");

				io.offlineTitleList.Add ("CH9_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC0921F");

				io.offlineTitleList.Add ("CH10_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC0A21F");

				io.offlineTitleList.Add ("CH11_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC0B21F");

				io.offlineTitleList.Add ("CH12_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC0C21F");

				io.offlineTitleList.Add ("CH13_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC0D21F");

				io.offlineTitleList.Add ("CH14_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC0E21F");

				io.offlineTitleList.Add ("CH15_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC0F21F");

				io.offlineTitleList.Add ("CH16_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC1021F");


				// Low limits here cover CH4 to CH8, and they are listed before the highs.
				io.offlineTitleList.Add ("CH4_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO+020.00C0421F");

				io.offlineTitleList.Add ("CH5_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO+015.55C0521F");

				io.offlineTitleList.Add ("CH6_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO+060.00C0621F");

				io.offlineTitleList.Add ("CH7_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO-001.11C0721F");

				io.offlineTitleList.Add ("CH8_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO+030.00C0821F");


				io.offlineTitleList.Add ("CH0_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+00200.C0021F");

				io.offlineTitleList.Add ("CH1_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+10000.C0121F");

				io.offlineTitleList.Add ("CH2_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+00200.C0221F");

				io.offlineTitleList.Add ("CH3_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+00200.C0321F");

				io.offlineTitleList.Add ("CH4_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+075.00C0421F");

				io.offlineTitleList.Add ("CH5_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+060.00C0521F");

				io.offlineTitleList.Add ("CH6_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+140.00C0621F");

				io.offlineTitleList.Add ("CH7_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+060.00C0721F");

				io.offlineTitleList.Add ("CH8_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+140.00C0821F");

				io.offlineTitleList.Add ("CH9_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+00200.C0921F");

				io.offlineTitleList.Add ("CH10_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+00200.C0A21F");

				io.offlineTitleList.Add ("CH11_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+10000.C0B21F");

				io.offlineTitleList.Add ("CH12_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+10000.C0C21F");

				io.offlineTitleList.Add ("CH13_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+10000.C0D21F");

				io.offlineTitleList.Add ("CH14_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+10000.C0E21F");

				io.offlineTitleList.Add ("CH15_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+10000.C0F21F");

				io.offlineTitleList.Add ("CH16_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+10000.C1021F");


				// This BUZZER_STATUS string is the longest form in the method and appears only
				// here.
				io.offlineTitleList.Add ("BUZZER_STATUS");
				io.offlineCmdList.Add ("40BE01FFFF21F");

				io.offlineTitleList.Add ("BUZZER_INTERVAL");
				io.offlineCmdList.Add ("40BA0221F");

				io.offlineTitleList.Add ("LOG_SAMPLE_MODE");
				io.offlineCmdList.Add ("40DLC121F");

				io.offlineTitleList.Add ("LOG_OVERWRITE");
				io.offlineCmdList.Add ("40DLO021F");

				io.offlineTitleList.Add ("LOG_SAMPLE_PERIOD");
				io.offlineCmdList.Add ("40DLP12010121F");

				io.offlineTitleList.Add ("LOG_START_TIME");
				io.offlineCmdList.Add ("40DLB2020081812000021F");

				io.offlineTitleList.Add ("LOG_END_TIME");
				io.offlineCmdList.Add ("40DLE2020081814000021F");

				io.offlineTitleList.Add ("DO_POWER_ON_SAFE_VALUE");
				io.offlineCmdList.Add ("7E50F0F21F");

				io.offlineTitleList.Add ("SET_WDT_STATUS_TIMER");
				io.offlineCmdList.Add ("7E30FA21F");

				io.offlineTitleList.Add ("CLEAR_WDT_FLAG");
				io.offlineCmdList.Add ("7E121F");

				io.offlineTitleList.Add ("RESPONSE_DELAY_TIME");
				io.offlineCmdList.Add ("7ERD0021F");
				break;
			// Four DL1028 spellings share a fifteen-channel table. CH3's alarm mode and high limit
			// come after CH8's instead of in channel order, so an entry's position is not its
			// channel number, and lookups must go by title or index. This table also has LOG_RTC
			// after the LOG_ group.
			case "DL1028":
			case "DL-1028":
			case "DL-1028-WF":
			case "DL1028WF":
				io.hasOfflineCmdList = true;

				io.offlineTitleList.Add ("MODULE_CONFIG");
				io.offlineCmdList.Add ("250100060021F");

				io.offlineTitleList.Add ("SENSOR_TVOC_OFFSET");
				io.offlineCmdList.Add ("40VO+00000.21F");

				io.offlineTitleList.Add ("SENSOR_PM25_OFFSET");
				io.offlineCmdList.Add ("40PO+00000.21F");

				io.offlineTitleList.Add ("SENSOR_PM1_OFFSET");
				io.offlineCmdList.Add ("40P1O+00000.21F");

				io.offlineTitleList.Add ("SENSOR_PM10_OFFSET");
				io.offlineCmdList.Add ("40P10O+00000.21F");

				io.offlineTitleList.Add ("SENSOR_HUMIDITY_OFFSET");
				io.offlineCmdList.Add ("40HO+000.0021F");

				io.offlineTitleList.Add ("SENSOR_TEMPERATURE_OFFSET");
				io.offlineCmdList.Add ("40TO+000.0021F");


				io.offlineTitleList.Add ("CH0_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC021F");

				io.offlineTitleList.Add ("CH1_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC121F");

				io.offlineTitleList.Add ("CH2_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC221F");

				io.offlineTitleList.Add ("CH4_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC421F");

				io.offlineTitleList.Add ("CH5_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC521F");

				io.offlineTitleList.Add ("CH6_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC621F");

				io.offlineTitleList.Add ("CH7_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC721F");

				io.offlineTitleList.Add ("CH8_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC821F");

				io.offlineTitleList.Add ("CH3_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC321F");

				io.offlineTitleList.Add ("CH9_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC921F");

				io.offlineTitleList.Add ("CH10_ALARM_MODE");
				io.offlineCmdList.Add ("40DACA21F");

				io.offlineTitleList.Add ("CH11_ALARM_MODE");
				io.offlineCmdList.Add ("40DACB21F");

				io.offlineTitleList.Add ("CH12_ALARM_MODE");
				io.offlineCmdList.Add ("40DACC21F");

				io.offlineTitleList.Add ("CH13_ALARM_MODE");
				io.offlineCmdList.Add ("40DACD21F");

				io.offlineTitleList.Add ("CH14_ALARM_MODE");
				io.offlineCmdList.Add ("40DACE21F");


				io.offlineTitleList.Add ("CH0_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+00560.C021F");

				io.offlineTitleList.Add ("CH1_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+00100.C121F");

				io.offlineTitleList.Add ("CH2_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+100.00C221F");

				io.offlineTitleList.Add ("CH4_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+212.00C421F");

				io.offlineTitleList.Add ("CH5_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+100.00C521F");

				io.offlineTitleList.Add ("CH6_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+212.00C621F");

				io.offlineTitleList.Add ("CH7_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+00100.C721F");

				io.offlineTitleList.Add ("CH8_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+00100.C821F");

				io.offlineTitleList.Add ("CH3_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+100.00C321F");

				io.offlineTitleList.Add ("CH9_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+30000.C921F");

				io.offlineTitleList.Add ("CH10_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+30000.CA21F");

				io.offlineTitleList.Add ("CH11_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+30000.CB21F");

				io.offlineTitleList.Add ("CH12_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+30000.CC21F");

				io.offlineTitleList.Add ("CH13_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+30000.CD21F");

				io.offlineTitleList.Add ("CH14_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+30000.CE21F");



				io.offlineTitleList.Add ("CH2_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO+000.00C221F");

				io.offlineTitleList.Add ("CH3_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO-050.00C321F");

				io.offlineTitleList.Add ("CH4_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO-058.00C421F");

				io.offlineTitleList.Add ("CH5_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO-050.00C521F");

				io.offlineTitleList.Add ("CH6_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO-058.00C621F");


				io.offlineTitleList.Add ("BUZZER_STATUS");
				io.offlineCmdList.Add ("40BE000021F");

				io.offlineTitleList.Add ("BUZZER_INTERVAL");
				io.offlineCmdList.Add ("40BA1E21F");

				io.offlineTitleList.Add ("LOG_SAMPLE_MODE");
				io.offlineCmdList.Add ("40DLC021F");

				io.offlineTitleList.Add ("LOG_OVERWRITE");
				io.offlineCmdList.Add ("40DLO021F");

				io.offlineTitleList.Add ("LOG_SAMPLE_PERIOD");
				io.offlineCmdList.Add ("40DLP00001021F");

				io.offlineTitleList.Add ("LOG_START_TIME");
				io.offlineCmdList.Add ("40DLB2014060100000021F");

				io.offlineTitleList.Add ("LOG_END_TIME");
				io.offlineCmdList.Add ("40DLE2014060200000021F");

				// LOG_RTC appears only in DL1028, the five DLW cases and DL110E. Its string is not
				// the same in all of them: DLW1243 and DLW1200 share one, and DLW1023 and DLW1120
				// share another.
				io.offlineTitleList.Add ("LOG_RTC");
				io.offlineCmdList.Add ("40RT23020217360921F");

			
				io.offlineTitleList.Add ("DO_POWER_ON_SAFE_VALUE");
				io.offlineCmdList.Add ("7E5000021F");

				io.offlineTitleList.Add ("RESPONSE_DELAY_TIME");
				io.offlineCmdList.Add ("7ERD0021F");

				io.offlineTitleList.Add ("SET_WDT_STATUS_TIMER");
				io.offlineCmdList.Add ("7E30FA21F");

				io.offlineTitleList.Add ("CLEAR_WDT_FLAG");
				io.offlineCmdList.Add ("7E121F");
				break;
			// Five CL228 spellings share a table that matches CL225's channels, limit strings and
			// order, with a TVOC offset in place of NH3.
			case "CL228":
			case "CL228E":
			case "CL-228-E":
			case "CL228WF":
			case "CL-228-WF":
				io.hasOfflineCmdList = true;

				io.offlineTitleList.Add ("MODULE_CONFIG");
				io.offlineCmdList.Add ("250100060021F");


				io.offlineTitleList.Add ("SENSOR_TVOC_OFFSET");
				io.offlineCmdList.Add ("40VO+00000.21F");

				io.offlineTitleList.Add ("SENSOR_PM25_OFFSET");
				io.offlineCmdList.Add ("40PO+00000.21F");

				io.offlineTitleList.Add ("SENSOR_PM1_OFFSET");
				io.offlineCmdList.Add ("40P1O+00000.21F");

				io.offlineTitleList.Add ("SENSOR_PM10_OFFSET");
				io.offlineCmdList.Add ("40P10O+00000.21F");

				io.offlineTitleList.Add ("SENSOR_HUMIDITY_OFFSET");
				io.offlineCmdList.Add ("40HO+000.0021F");

				io.offlineTitleList.Add ("SENSOR_TEMPERATURE_OFFSET");
				io.offlineCmdList.Add ("40TO+000.0021F");


				io.offlineTitleList.Add ("CH0_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC021F");

				io.offlineTitleList.Add ("CH1_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC121F");

				io.offlineTitleList.Add ("CH2_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC221F");

				io.offlineTitleList.Add ("CH3_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC321F");

				io.offlineTitleList.Add ("CH4_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC421F");

				io.offlineTitleList.Add ("CH5_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC521F");

				io.offlineTitleList.Add ("CH6_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC621F");

				io.offlineTitleList.Add ("CH7_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC721F");

				io.offlineTitleList.Add ("CH8_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC821F");

				io.offlineTitleList.Add ("CH9_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC921F");

				io.offlineTitleList.Add ("CH10_ALARM_MODE");
				io.offlineCmdList.Add ("40DACA21F");

				io.offlineTitleList.Add ("CH11_ALARM_MODE");
				io.offlineCmdList.Add ("40DACB21F");

				io.offlineTitleList.Add ("CH12_ALARM_MODE");
				io.offlineCmdList.Add ("40DACC21F");

				io.offlineTitleList.Add ("CH13_ALARM_MODE");
				io.offlineCmdList.Add ("40DACD21F");

				io.offlineTitleList.Add ("CH14_ALARM_MODE");
				io.offlineCmdList.Add ("40DACE21F");


				io.offlineTitleList.Add ("CH2_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO+000.00C221F");

				io.offlineTitleList.Add ("CH3_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO-050.00C321F");

				io.offlineTitleList.Add ("CH4_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO-058.00C421F");

				io.offlineTitleList.Add ("CH5_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO-050.00C521F");

				io.offlineTitleList.Add ("CH6_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO-058.00C621F");


				io.offlineTitleList.Add ("CH0_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+00010.C021F");

				io.offlineTitleList.Add ("CH1_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+00100.C121F");

				io.offlineTitleList.Add ("CH2_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+100.00C221F");

				io.offlineTitleList.Add ("CH3_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+100.00C321F");

				io.offlineTitleList.Add ("CH4_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+212.00C421F");

				io.offlineTitleList.Add ("CH5_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+100.00C521F");

				io.offlineTitleList.Add ("CH6_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+212.00C621F");

				io.offlineTitleList.Add ("CH7_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+00100.C721F");

				io.offlineTitleList.Add ("CH8_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+00100.C821F");

				io.offlineTitleList.Add ("CH9_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+30000.C921F");

				io.offlineTitleList.Add ("CH10_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+30000.CA21F");

				io.offlineTitleList.Add ("CH11_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+30000.CB21F");

				io.offlineTitleList.Add ("CH12_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+30000.CC21F");

				io.offlineTitleList.Add ("CH13_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+30000.CD21F");

				io.offlineTitleList.Add ("CH14_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+30000.CE21F");


				io.offlineTitleList.Add ("LOG_SAMPLE_MODE");
				io.offlineCmdList.Add ("40DLC021F");

				io.offlineTitleList.Add ("LOG_OVERWRITE");
				io.offlineCmdList.Add ("40DLO021F");

				io.offlineTitleList.Add ("LOG_SAMPLE_PERIOD");
				io.offlineCmdList.Add ("40DLP00001021F");

				io.offlineTitleList.Add ("LOG_START_TIME");
				io.offlineCmdList.Add ("40DLB2014060100000021F");

				io.offlineTitleList.Add ("LOG_END_TIME");
				io.offlineCmdList.Add ("40DLE2014060200000021F");


				io.offlineTitleList.Add ("BUZZER_STATUS");
				io.offlineCmdList.Add ("40BE000021F");

				io.offlineTitleList.Add ("BUZZER_INTERVAL");
				io.offlineCmdList.Add ("40BA1E21F");

				io.offlineTitleList.Add ("DO_POWER_ON_SAFE_VALUE");
				io.offlineCmdList.Add ("7E5000021F");

				io.offlineTitleList.Add ("SET_WDT_STATUS_TIMER");
				io.offlineCmdList.Add ("7E30FA21F");

				io.offlineTitleList.Add ("CLEAR_WDT_FLAG");
				io.offlineCmdList.Add ("7E121F");

				io.offlineTitleList.Add ("RESPONSE_DELAY_TIME");
				io.offlineCmdList.Add ("7ERD0021F");
				break;
			// Five CL229 spellings share the widest CL2xx table: nine sensor offsets and eighteen
			// channels, CH0 to CH17, with lows for CH5 to CH9. Like DL1038 it uses the longer
			// alarm-mode and limit strings. Its BUZZER_STATUS and DO_POWER_ON_SAFE_VALUE strings
			// match CL223's.
			case "CL229":
			case "CL229E":
			case "CL-229-E":
			case "CL229WF":
			case "CL-229-WF":
				io.hasOfflineCmdList = true;

				io.offlineTitleList.Add ("MODULE_CONFIG");
				io.offlineCmdList.Add ("250100060021F");

				io.offlineTitleList.Add ("SENSOR_HCHO_OFFSET");
				io.offlineCmdList.Add ("40H2+00000.21F");

				io.offlineTitleList.Add ("SENSOR_TVOC_OFFSET");
				io.offlineCmdList.Add ("40VO+00000.21F");

				io.offlineTitleList.Add ("SENSOR_CO_OFFSET");
				io.offlineCmdList.Add ("40CO+00000.21F");

				io.offlineTitleList.Add ("SENSOR_CO2_OFFSET");
				io.offlineCmdList.Add ("40C2-00010.21F");

				io.offlineTitleList.Add ("SENSOR_PM25_OFFSET");
				io.offlineCmdList.Add ("40PO-00010.21F");

				io.offlineTitleList.Add ("SENSOR_PM1_OFFSET");
				io.offlineCmdList.Add ("40P1O-00010.21F");

				io.offlineTitleList.Add ("SENSOR_PM10_OFFSET");
				io.offlineCmdList.Add ("40P10O-00010.21F");

				io.offlineTitleList.Add ("SENSOR_HUMIDITY_OFFSET");
				io.offlineCmdList.Add ("40HO-001.0021F");

				io.offlineTitleList.Add ("SENSOR_TEMPERATURE_OFFSET");
				io.offlineCmdList.Add ("40TO-001.0021F");


				io.offlineTitleList.Add ("CH0_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC0021F");

				io.offlineTitleList.Add ("CH1_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC0121F");

				io.offlineTitleList.Add ("CH2_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC0221F");

				io.offlineTitleList.Add ("CH3_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC0321F");

				io.offlineTitleList.Add ("CH4_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC0421F");

				io.offlineTitleList.Add ("CH5_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC0521F");

				io.offlineTitleList.Add ("CH6_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC0621F");

				io.offlineTitleList.Add ("CH7_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC0721F");

				io.offlineTitleList.Add ("CH8_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC0821F");

				io.offlineTitleList.Add ("CH9_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC0921F");

				io.offlineTitleList.Add ("CH10_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC0A21F");

				io.offlineTitleList.Add ("CH11_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC0B21F");

				io.offlineTitleList.Add ("CH12_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC0C21F");

				io.offlineTitleList.Add ("CH13_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC0D21F");

				io.offlineTitleList.Add ("CH14_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC0E21F");

				io.offlineTitleList.Add ("CH15_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC0F21F");

				io.offlineTitleList.Add ("CH16_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC1021F");

				io.offlineTitleList.Add ("CH17_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC1121F");


				io.offlineTitleList.Add ("CH0_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+00050.C0021F");

				io.offlineTitleList.Add ("CH1_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+01000.C0121F");

				io.offlineTitleList.Add ("CH2_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+00100.C0221F");

				io.offlineTitleList.Add ("CH3_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+100.00C0321F");

				io.offlineTitleList.Add ("CH4_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+100.00C0421F");

				io.offlineTitleList.Add ("CH5_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+212.00C0521F");

				io.offlineTitleList.Add ("CH6_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+100.00C0621F");

				io.offlineTitleList.Add ("CH7_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+212.00C0721F");

				io.offlineTitleList.Add ("CH8_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+00100.C0821F");

				io.offlineTitleList.Add ("CH9_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+00100.C0921F");

				io.offlineTitleList.Add ("CH10_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+30000.C0A21F");

				io.offlineTitleList.Add ("CH11_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+30000.C0B21F");

				io.offlineTitleList.Add ("CH12_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+30000.C0C21F");

				io.offlineTitleList.Add ("CH13_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+30000.C0D21F");

				io.offlineTitleList.Add ("CH14_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+30000.C0E21F");

				io.offlineTitleList.Add ("CH15_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+30000.C0F21F");

				io.offlineTitleList.Add ("CH16_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+30000.C1021F");

				io.offlineTitleList.Add ("CH17_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+30000.C1121F");


				// Low limits here cover CH5 to CH9, after the highs. The five channels before CH5
				// line up with the first five offsets and have only high limits.
				io.offlineTitleList.Add ("CH5_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO+000.00C0521F");

				io.offlineTitleList.Add ("CH6_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO-050.00C0621F");

				io.offlineTitleList.Add ("CH7_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO-058.00C0721F");

				io.offlineTitleList.Add ("CH8_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO-050.00C0821F");

				io.offlineTitleList.Add ("CH9_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO-058.00C0921F");


				io.offlineTitleList.Add ("LOG_SAMPLE_MODE");
				io.offlineCmdList.Add ("40DLC021F");

				io.offlineTitleList.Add ("LOG_OVERWRITE");
				io.offlineCmdList.Add ("40DLO021F");

				io.offlineTitleList.Add ("LOG_SAMPLE_PERIOD");
				io.offlineCmdList.Add ("40DLP00001021F");

				io.offlineTitleList.Add ("LOG_START_TIME");
				io.offlineCmdList.Add ("40DLB2014060100000021F");

				io.offlineTitleList.Add ("LOG_END_TIME");
				io.offlineCmdList.Add ("40DLE2014060200000021F");


				io.offlineTitleList.Add ("BUZZER_INTERVAL");
				io.offlineCmdList.Add ("40BA1E21F");

				io.offlineTitleList.Add ("BUZZER_STATUS");
				io.offlineCmdList.Add ("40BEFFFF21F");

				io.offlineTitleList.Add ("DO_POWER_ON_SAFE_VALUE");
				io.offlineCmdList.Add ("7E50F0F21F");

				io.offlineTitleList.Add ("SET_WDT_STATUS_TIMER");
				io.offlineCmdList.Add ("7E30FA21F");

				io.offlineTitleList.Add ("CLEAR_WDT_FLAG");
				io.offlineCmdList.Add ("7E121F");

				io.offlineTitleList.Add ("RESPONSE_DELAY_TIME");
				io.offlineCmdList.Add ("7ERD0021F");
				break;
			// Three IDs share a six-channel table with an O2 offset. It lists low limits for all
			// of CH0 to CH5 but high limits only from CH1, the opposite pattern to most CL2xx
			// tables. It adds BACK_LIGHT without any ID check, unlike the CL212 and CL213 cases.
			case "DL1050":
			case "CL250":
			case "CL250E":
				io.hasOfflineCmdList = true;

				io.offlineTitleList.Add ("MODULE_CONFIG");
				io.offlineCmdList.Add ("250100060021F");

				io.offlineTitleList.Add ("SENSOR_O2_OFFSET");
				io.offlineCmdList.Add ("40OO+000.0021F");

				io.offlineTitleList.Add ("SENSOR_HUMIDITY_OFFSET");
				io.offlineCmdList.Add ("40HO+000.0021F");

				io.offlineTitleList.Add ("SENSOR_TEMPERATURE_OFFSET");
				io.offlineCmdList.Add ("40TO+000.0021F");


				io.offlineTitleList.Add ("CH0_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC021F");

				io.offlineTitleList.Add ("CH1_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC121F");

				io.offlineTitleList.Add ("CH2_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC221F");

				io.offlineTitleList.Add ("CH3_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC321F");

				io.offlineTitleList.Add ("CH4_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC421F");

				io.offlineTitleList.Add ("CH5_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC521F");


				io.offlineTitleList.Add ("CH0_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO+000.00C021F");

				io.offlineTitleList.Add ("CH1_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO+000.00C121F");

				io.offlineTitleList.Add ("CH2_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO-017.77C221F");

				io.offlineTitleList.Add ("CH3_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO+000.00C321F");

				io.offlineTitleList.Add ("CH4_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO-017.77C421F");

				io.offlineTitleList.Add ("CH5_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO+000.00C521F");


				io.offlineTitleList.Add ("CH1_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+100.00C121F");

				io.offlineTitleList.Add ("CH2_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+100.00C221F");

				io.offlineTitleList.Add ("CH3_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+212.00C321F");

				io.offlineTitleList.Add ("CH4_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+100.00C421F");

				io.offlineTitleList.Add ("CH5_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+212.00C521F");


				io.offlineTitleList.Add ("DO_POWER_ON_SAFE_VALUE");
				io.offlineCmdList.Add ("7E5000021F");

				io.offlineTitleList.Add ("LOG_SAMPLE_MODE");
				io.offlineCmdList.Add ("40DLC021F");

				io.offlineTitleList.Add ("LOG_OVERWRITE");
				io.offlineCmdList.Add ("40DLO021F");

				io.offlineTitleList.Add ("LOG_SAMPLE_PERIOD");
				io.offlineCmdList.Add ("40DLP00001021F");

				io.offlineTitleList.Add ("LOG_START_TIME");
				io.offlineCmdList.Add ("40DLB2014060100000021F");

				io.offlineTitleList.Add ("LOG_END_TIME");
				io.offlineCmdList.Add ("40DLE2014060200000021F");


				// This BACK_LIGHT string differs from the one the conditional branches and the DLW
				// tables use, and BUZZER_INTERVAL here has its own string too.
				io.offlineTitleList.Add ("BACK_LIGHT");
				io.offlineCmdList.Add ("40BLAA21F");

				io.offlineTitleList.Add ("BUZZER_INTERVAL");
				io.offlineCmdList.Add ("40BA0521F");

				io.offlineTitleList.Add ("SET_WDT_STATUS_TIMER");
				io.offlineCmdList.Add ("7E30FA21F");

				io.offlineTitleList.Add ("CLEAR_WDT_FLAG");
				io.offlineCmdList.Add ("7E121F");

				io.offlineTitleList.Add ("RESPONSE_DELAY_TIME");
				io.offlineCmdList.Add ("7ERD0021F");
				break;

			// Three DLW1243 spellings share a ten-channel table, CH0 to CH9, headed by wind speed
			// and direction offsets plus CO, CO2 and NH3 offsets. Only CH1 and CH5 to CH9 have low
			// limits. AUTO_BASELINE, BACK_LIGHT and LOG_RTC all appear here.
			case "DLW1243":
			case "DLW1243E":
			case "DLW1243WF":
				io.hasOfflineCmdList = true;

				io.offlineTitleList.Add ("MODULE_CONFIG");
				io.offlineCmdList.Add ("250100060021F");


				// WIND_SPEED_OFFSET and WIND_DIRECT_OFFSET come right after MODULE_CONFIG in all
				// five DLW tables. DLW1023 and DLW1120 store different strings for both.
				io.offlineTitleList.Add ("WIND_SPEED_OFFSET");
				io.offlineCmdList.Add ("40WSO+000.0021F");

				io.offlineTitleList.Add ("WIND_DIRECT_OFFSET");
				io.offlineCmdList.Add ("40WDO+00000.21F");

				io.offlineTitleList.Add ("SENSOR_CO_OFFSET");
				io.offlineCmdList.Add ("40CO+00000.21F");

				io.offlineTitleList.Add ("SENSOR_CO2_OFFSET");
				io.offlineCmdList.Add ("40C2+00000.21F");

				io.offlineTitleList.Add ("SENSOR_NH3_OFFSET");
				io.offlineCmdList.Add ("40NO+00000.21F");

				io.offlineTitleList.Add ("SENSOR_HUMIDITY_OFFSET");
				io.offlineCmdList.Add ("40HO+000.0021F");

				io.offlineTitleList.Add ("SENSOR_TEMPERATURE_OFFSET");
				io.offlineCmdList.Add ("40TO+000.0021F");


				io.offlineTitleList.Add ("CH0_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC021F");

				io.offlineTitleList.Add ("CH1_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC121F");

				io.offlineTitleList.Add ("CH2_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC221F");

				io.offlineTitleList.Add ("CH3_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC321F");

				io.offlineTitleList.Add ("CH4_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC421F");

				io.offlineTitleList.Add ("CH5_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC521F");

				io.offlineTitleList.Add ("CH6_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC621F");

				io.offlineTitleList.Add ("CH7_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC721F");

				io.offlineTitleList.Add ("CH8_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC821F");

				io.offlineTitleList.Add ("CH9_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC921F");


				io.offlineTitleList.Add ("CH0_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+100.00C021F");

				io.offlineTitleList.Add ("CH1_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+00360.C121F");

				io.offlineTitleList.Add ("CH2_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+01000.C221F");

				io.offlineTitleList.Add ("CH3_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+01000.C321F");

				io.offlineTitleList.Add ("CH4_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+00100.C421F");

				io.offlineTitleList.Add ("CH5_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+100.00C521F");

				io.offlineTitleList.Add ("CH6_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+100.00C621F");

				io.offlineTitleList.Add ("CH7_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+212.00C721F");

				io.offlineTitleList.Add ("CH8_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+100.00C821F");

				io.offlineTitleList.Add ("CH9_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+212.00C921F");


				io.offlineTitleList.Add ("CH1_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO+000.00C121F");


				io.offlineTitleList.Add ("CH5_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO+000.00C521F");

				io.offlineTitleList.Add ("CH6_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO+000.00C621F");

				io.offlineTitleList.Add ("CH7_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO+032.00C721F");

				io.offlineTitleList.Add ("CH8_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO+000.00C821F");

				io.offlineTitleList.Add ("CH9_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO+032.00C921F");

				io.offlineTitleList.Add ("DO_POWER_ON_SAFE_VALUE");
				io.offlineCmdList.Add ("7E50F0F21F");


				io.offlineTitleList.Add ("AUTO_BASELINE");
				io.offlineCmdList.Add ("40ABC121F");

				io.offlineTitleList.Add ("BACK_LIGHT");
				io.offlineCmdList.Add ("40BLB421F");

				io.offlineTitleList.Add ("LOG_SAMPLE_MODE");
				io.offlineCmdList.Add ("40DLC021F");

				io.offlineTitleList.Add ("LOG_OVERWRITE");
				io.offlineCmdList.Add ("40DLO021F");

				io.offlineTitleList.Add ("LOG_SAMPLE_PERIOD");
				io.offlineCmdList.Add ("40DLP00001021F");

				io.offlineTitleList.Add ("LOG_START_TIME");
				io.offlineCmdList.Add ("40DLB2014060100000021F");

				io.offlineTitleList.Add ("LOG_END_TIME");
				io.offlineCmdList.Add ("40DLE2014060200000021F");

				io.offlineTitleList.Add ("LOG_RTC");
				io.offlineCmdList.Add ("40RT00010100105221F");

				io.offlineTitleList.Add ("SET_WDT_STATUS_TIMER");
				io.offlineCmdList.Add ("7E30FA21F");

				io.offlineTitleList.Add ("CLEAR_WDT_FLAG");
				io.offlineCmdList.Add ("7E121F");
		
				io.offlineTitleList.Add ("RESPONSE_DELAY_TIME");
				io.offlineCmdList.Add ("7ERD0021F");
				break;
			// Three DLW1200 spellings share a seven-channel table, CH0 to CH6, with only wind,
			// humidity and temperature offsets. Lows cover CH1 to CH6. Its AUTO_BASELINE,
			// BACK_LIGHT and LOG_RTC strings equal DLW1243's, while DO_POWER_ON_SAFE_VALUE moves
			// after LOG_RTC.
			case "DLW1200":
			case "DLW1200E":
			case "DLW1200WF":
				io.hasOfflineCmdList = true;

				io.offlineTitleList.Add ("MODULE_CONFIG");
				io.offlineCmdList.Add ("250100060021F");


				io.offlineTitleList.Add ("WIND_SPEED_OFFSET");
				io.offlineCmdList.Add ("40WSO+000.0021F");

				io.offlineTitleList.Add ("WIND_DIRECT_OFFSET");
				io.offlineCmdList.Add ("40WDO+00000.21F");

				io.offlineTitleList.Add ("SENSOR_HUMIDITY_OFFSET");
				io.offlineCmdList.Add ("40HO+000.0021F");

				io.offlineTitleList.Add ("SENSOR_TEMPERATURE_OFFSET");
				io.offlineCmdList.Add ("40TO+000.0021F");


				io.offlineTitleList.Add ("CH0_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC021F");

				io.offlineTitleList.Add ("CH1_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC121F");

				io.offlineTitleList.Add ("CH2_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC221F");

				io.offlineTitleList.Add ("CH3_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC321F");

				io.offlineTitleList.Add ("CH4_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC421F");

				io.offlineTitleList.Add ("CH5_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC521F");

				io.offlineTitleList.Add ("CH6_ALARM_MODE");
				io.offlineCmdList.Add ("40DAC621F");


				io.offlineTitleList.Add ("CH0_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+100.00C021F");

				io.offlineTitleList.Add ("CH1_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+00360.C121F");

				io.offlineTitleList.Add ("CH2_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+01000.C221F");

				io.offlineTitleList.Add ("CH3_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+01000.C321F");

				io.offlineTitleList.Add ("CH4_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+00100.C421F");

				io.offlineTitleList.Add ("CH5_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+100.00C521F");

				io.offlineTitleList.Add ("CH6_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+100.00C621F");


				io.offlineTitleList.Add ("CH1_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO+000.00C121F");

				io.offlineTitleList.Add ("CH2_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO+000.00C221F");

				io.offlineTitleList.Add ("CH3_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO+000.00C321F");

				io.offlineTitleList.Add ("CH4_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO+032.00C421F");

				io.offlineTitleList.Add ("CH5_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO+000.00C521F");

				io.offlineTitleList.Add ("CH6_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO+032.00C621F");


				io.offlineTitleList.Add ("AUTO_BASELINE");
				io.offlineCmdList.Add ("40ABC121F");

				io.offlineTitleList.Add ("BACK_LIGHT");
				io.offlineCmdList.Add ("40BLB421F");

				io.offlineTitleList.Add ("LOG_SAMPLE_MODE");
				io.offlineCmdList.Add ("40DLC021F");

				io.offlineTitleList.Add ("LOG_OVERWRITE");
				io.offlineCmdList.Add ("40DLO021F");

				io.offlineTitleList.Add ("LOG_SAMPLE_PERIOD");
				io.offlineCmdList.Add ("40DLP00001021F");

				io.offlineTitleList.Add ("LOG_START_TIME");
				io.offlineCmdList.Add ("40DLB2014060100000021F");

				io.offlineTitleList.Add ("LOG_END_TIME");
				io.offlineCmdList.Add ("40DLE2014060200000021F");

				io.offlineTitleList.Add ("LOG_RTC");
				io.offlineCmdList.Add ("40RT00010100105221F");

				io.offlineTitleList.Add ("DO_POWER_ON_SAFE_VALUE");
				io.offlineCmdList.Add ("7E50F0F21F");

				io.offlineTitleList.Add ("SET_WDT_STATUS_TIMER");
				io.offlineCmdList.Add ("7E30FA21F");

				io.offlineTitleList.Add ("CLEAR_WDT_FLAG");
				io.offlineCmdList.Add ("7E121F");
		
				io.offlineTitleList.Add ("RESPONSE_DELAY_TIME");
				io.offlineCmdList.Add ("7ERD0021F");
				break;
			// DLW1100, a single label, lists nine offsets and the sea-level pair, then the LOG_
			// group with LOG_RTC, then twelve channels, CH0 to CH11. Alarm modes use the 40EALC
			// form, and lows cover CH1, CH2 and CH5 to CH11.
			case "DLW1100":
				io.hasOfflineCmdList = true;

				io.offlineTitleList.Add ("MODULE_CONFIG");
				io.offlineCmdList.Add ("250100060021F");


				io.offlineTitleList.Add ("WIND_SPEED_OFFSET");
				io.offlineCmdList.Add ("40WSO+000.0021F");

				io.offlineTitleList.Add ("WIND_DIRECT_OFFSET");
				io.offlineCmdList.Add ("40WDO+00000.21F");

				// The atmosphere, rain, lux and altitude offsets appear only in the DLW1100,
				// DLW1023 and DLW1120 tables, with strings that differ between those cases.
				io.offlineTitleList.Add ("ATM_OFFSET");
				io.offlineCmdList.Add ("40PSO+0019.921F");

				io.offlineTitleList.Add ("RAIN_INTENSITY_OFFSET");
				io.offlineCmdList.Add ("40PIO+009.9921F");

				io.offlineTitleList.Add ("ACCU_RAINFALL_OFFSET");
				io.offlineCmdList.Add ("40PAO+0009.921F");

				io.offlineTitleList.Add ("SENSOR_LUX_OFFSET");
				io.offlineCmdList.Add ("40LO+00003921F");

				io.offlineTitleList.Add ("ALTITUDE_OFFSET");
				io.offlineCmdList.Add ("40AO+0029.921F");

				io.offlineTitleList.Add ("SENSOR_HUMIDITY_OFFSET");
				io.offlineCmdList.Add ("40HO+000.0021F");

				io.offlineTitleList.Add ("SENSOR_TEMPERATURE_OFFSET");
				io.offlineCmdList.Add ("40TO+000.0021F");

				io.offlineTitleList.Add ("SEA_LEVEL_PRESURE");
				io.offlineCmdList.Add ("40SP1013.2521F");

				// SAVE_SEA_LEVEL_PRESURE_EEP comes directly after SEA_LEVEL_PRESURE, and the lists
				// keep that order. The same pair, with the same save string, appears in DLW1023
				// and DLW1120.
				io.offlineTitleList.Add ("SAVE_SEA_LEVEL_PRESURE_EEP");
				io.offlineCmdList.Add ("40SPS21F");


				io.offlineTitleList.Add ("LOG_SAMPLE_MODE");
				io.offlineCmdList.Add ("40DLC021F");

				io.offlineTitleList.Add ("LOG_OVERWRITE");
				io.offlineCmdList.Add ("40DLO021F");

				io.offlineTitleList.Add ("LOG_SAMPLE_PERIOD");
				io.offlineCmdList.Add ("40DLP00001021F");

				io.offlineTitleList.Add ("LOG_START_TIME");
				io.offlineCmdList.Add ("40DLB2014060100000021F");

				io.offlineTitleList.Add ("LOG_END_TIME");
				io.offlineCmdList.Add ("40DLE2014060200000021F");

				io.offlineTitleList.Add ("LOG_RTC");
				io.offlineCmdList.Add ("40RT00010200524821F");


				io.offlineTitleList.Add ("CH0_ALARM_MODE");
				io.offlineCmdList.Add ("40EALC021F");

				io.offlineTitleList.Add ("CH1_ALARM_MODE");
				io.offlineCmdList.Add ("40EALC121F");

				io.offlineTitleList.Add ("CH2_ALARM_MODE");
				io.offlineCmdList.Add ("40EALC221F");

				io.offlineTitleList.Add ("CH3_ALARM_MODE");
				io.offlineCmdList.Add ("40EALC321F");

				io.offlineTitleList.Add ("CH4_ALARM_MODE");
				io.offlineCmdList.Add ("40EALC421F");

				io.offlineTitleList.Add ("CH5_ALARM_MODE");
				io.offlineCmdList.Add ("40EALC521F");

				io.offlineTitleList.Add ("CH6_ALARM_MODE");
				io.offlineCmdList.Add ("40EALC621F");

				io.offlineTitleList.Add ("CH7_ALARM_MODE");
				io.offlineCmdList.Add ("40EALC721F");

				io.offlineTitleList.Add ("CH8_ALARM_MODE");
				io.offlineCmdList.Add ("40EALC821F");

				io.offlineTitleList.Add ("CH9_ALARM_MODE");
				io.offlineCmdList.Add ("40EALC921F");

				io.offlineTitleList.Add ("CH10_ALARM_MODE");
				io.offlineCmdList.Add ("40EALCA21F");

				io.offlineTitleList.Add ("CH11_ALARM_MODE");
				io.offlineCmdList.Add ("40EALCB21F");


				io.offlineTitleList.Add ("CH0_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+100.00C021F");

				io.offlineTitleList.Add ("CH1_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+00360.C121F");

				io.offlineTitleList.Add ("CH2_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+1000.0C221F");

				io.offlineTitleList.Add ("CH3_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+000.00C321F");

				io.offlineTitleList.Add ("CH4_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+0000.0C421F");

				io.offlineTitleList.Add ("CH5_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+100.00C521F");

				io.offlineTitleList.Add ("CH6_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+100.00C621F");

				io.offlineTitleList.Add ("CH7_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+212.00C721F");

				io.offlineTitleList.Add ("CH8_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+100.00C821F");

				io.offlineTitleList.Add ("CH9_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+212.00C921F");

				// CH10 and CH11 store high and low limit strings with the same value text in both,
				// differing only in the HI or LO prefix.
				io.offlineTitleList.Add ("CH10_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+000000CA21F");

				io.offlineTitleList.Add ("CH11_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI-0000.1CB21F");


				io.offlineTitleList.Add ("CH1_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO+00000.C121F");

				io.offlineTitleList.Add ("CH2_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO+1000.0C221F");

				io.offlineTitleList.Add ("CH5_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO+000.00C521F");

				io.offlineTitleList.Add ("CH6_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO+000.00C621F");

				io.offlineTitleList.Add ("CH7_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO+032.00C721F");

				io.offlineTitleList.Add ("CH8_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO+000.00C821F");

				io.offlineTitleList.Add ("CH9_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO+032.00C921F");

				io.offlineTitleList.Add ("CH10_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO+000000CA21F");

				io.offlineTitleList.Add ("CH11_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO-0000.1CB21F");


				io.offlineTitleList.Add ("DO_POWER_ON_SAFE_VALUE");
				io.offlineCmdList.Add ("7E5000021F");
		
				io.offlineTitleList.Add ("SET_WDT_STATUS_TIMER");
				io.offlineCmdList.Add ("7E30FA21F");

				io.offlineTitleList.Add ("CLEAR_WDT_FLAG");
				io.offlineCmdList.Add ("7E121F");
		
				io.offlineTitleList.Add ("RESPONSE_DELAY_TIME");
				io.offlineCmdList.Add ("7ERD0021F");
				break;
			// DLW1023 has a twenty-one-channel table, CH0 to CH20, with the longer alarm-mode and
			// limit strings, after twelve offsets and the sea-level pair. Low limits are listed
			// only for CH1, CH2, CH6 to CH10, CH19 and CH20. The table ends with CLEAR_WDT_FLAG.
			case "DLW1023":
				io.hasOfflineCmdList = true;

				io.offlineTitleList.Add ("MODULE_CONFIG");
				io.offlineCmdList.Add ("250000060021F");


				io.offlineTitleList.Add ("WIND_SPEED_OFFSET");
				io.offlineCmdList.Add ("40WSO+010.0021F");

				io.offlineTitleList.Add ("WIND_DIRECT_OFFSET");
				io.offlineCmdList.Add ("40WDO+00010.21F");

				io.offlineTitleList.Add ("ATM_OFFSET");
				io.offlineCmdList.Add ("40PSO+0029.921F");

				io.offlineTitleList.Add ("SENSOR_CO_OFFSET");
				io.offlineCmdList.Add ("40CO+00019.21F");

				io.offlineTitleList.Add ("SENSOR_CO2_OFFSET");
				io.offlineCmdList.Add ("40C2+00010.21F");

				io.offlineTitleList.Add ("SENSOR_LUX_OFFSET");
				io.offlineCmdList.Add ("40LO+00005921F");

				io.offlineTitleList.Add ("ALTITUDE_OFFSET");
				io.offlineCmdList.Add ("40AO+0009.921F");

				io.offlineTitleList.Add ("SENSOR_PM25_OFFSET");
				io.offlineCmdList.Add ("40PO+00009.21F");

				io.offlineTitleList.Add ("SENSOR_PM1_OFFSET");
				io.offlineCmdList.Add ("40P1O+00009.21F");

				io.offlineTitleList.Add ("SENSOR_PM10_OFFSET");
				io.offlineCmdList.Add ("40P10O+00009.21F");

				io.offlineTitleList.Add ("SENSOR_HUMIDITY_OFFSET");
				io.offlineCmdList.Add ("40HO+000.2021F");

				io.offlineTitleList.Add ("SENSOR_TEMPERATURE_OFFSET");
				io.offlineCmdList.Add ("40TO+000.2021F");

				io.offlineTitleList.Add ("SEA_LEVEL_PRESURE");
				io.offlineCmdList.Add ("40SP1013.0021F");


				io.offlineTitleList.Add ("SAVE_SEA_LEVEL_PRESURE_EEP");
				io.offlineCmdList.Add ("40SPS21F");


				io.offlineTitleList.Add ("CH0_ALARM_MODE");
				io.offlineCmdList.Add ("40EALC0021F");

				io.offlineTitleList.Add ("CH1_ALARM_MODE");
				io.offlineCmdList.Add ("40EALC0121F");

				io.offlineTitleList.Add ("CH2_ALARM_MODE");
				io.offlineCmdList.Add ("40EALC0221F");

				io.offlineTitleList.Add ("CH3_ALARM_MODE");
				io.offlineCmdList.Add ("40EALC0321F");

				io.offlineTitleList.Add ("CH4_ALARM_MODE");
				io.offlineCmdList.Add ("40EALC0421F");

				io.offlineTitleList.Add ("CH5_ALARM_MODE");
				io.offlineCmdList.Add ("40EALC0521F");

				io.offlineTitleList.Add ("CH6_ALARM_MODE");
				io.offlineCmdList.Add ("40EALC0621F");

				io.offlineTitleList.Add ("CH7_ALARM_MODE");
				io.offlineCmdList.Add ("40EALC0721F");

				io.offlineTitleList.Add ("CH8_ALARM_MODE");
				io.offlineCmdList.Add ("40EALC0821F");

				io.offlineTitleList.Add ("CH9_ALARM_MODE");
				io.offlineCmdList.Add ("40EALC0921F");

				io.offlineTitleList.Add ("CH10_ALARM_MODE");
				io.offlineCmdList.Add ("40EALC0A21F");

				io.offlineTitleList.Add ("CH11_ALARM_MODE");
				io.offlineCmdList.Add ("40EALC0B21F");

				io.offlineTitleList.Add ("CH12_ALARM_MODE");
				io.offlineCmdList.Add ("40EALC0C21F");

				io.offlineTitleList.Add ("CH13_ALARM_MODE");
				io.offlineCmdList.Add ("40EALC0D21F");

				io.offlineTitleList.Add ("CH14_ALARM_MODE");
				io.offlineCmdList.Add ("40EALC0E21F");

				io.offlineTitleList.Add ("CH15_ALARM_MODE");
				io.offlineCmdList.Add ("40EALC0F21F");

				io.offlineTitleList.Add ("CH16_ALARM_MODE");
				io.offlineCmdList.Add ("40EALC1021F");

				io.offlineTitleList.Add ("CH17_ALARM_MODE");
				io.offlineCmdList.Add ("40EALC1121F");

				io.offlineTitleList.Add ("CH18_ALARM_MODE");
				io.offlineCmdList.Add ("40EALC1221F");

				io.offlineTitleList.Add ("CH19_ALARM_MODE");
				io.offlineCmdList.Add ("40EALC1321F");

				io.offlineTitleList.Add ("CH20_ALARM_MODE");
				io.offlineCmdList.Add ("40EALC1421F");



				io.offlineTitleList.Add ("CH0_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+100.00C0021F");

				io.offlineTitleList.Add ("CH1_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+00360.C0121F");

				io.offlineTitleList.Add ("CH2_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+1000.0C0221F");

				io.offlineTitleList.Add ("CH3_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+000.00C0321F");

				io.offlineTitleList.Add ("CH4_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+0000.0C0421F");

				io.offlineTitleList.Add ("CH5_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+00000.C0521F");

				io.offlineTitleList.Add ("CH6_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+100.00C0621F");

				io.offlineTitleList.Add ("CH7_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+100.00C0721F");

				io.offlineTitleList.Add ("CH8_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+212.00C0821F");

				io.offlineTitleList.Add ("CH9_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+100.00C0921F");

				io.offlineTitleList.Add ("CH10_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+212.00C0A21F");

				io.offlineTitleList.Add ("CH11_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+00000.C0B21F");

				io.offlineTitleList.Add ("CH12_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+00000.C0C21F");

				io.offlineTitleList.Add ("CH13_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+00010.C0D21F");

				io.offlineTitleList.Add ("CH14_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+00010.C0E21F");

				io.offlineTitleList.Add ("CH15_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+00010.C0F21F");

				io.offlineTitleList.Add ("CH16_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+00001.C1021F");

				io.offlineTitleList.Add ("CH17_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+00001.C1121F");

				io.offlineTitleList.Add ("CH18_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+00001.C1221F");

				io.offlineTitleList.Add ("CH19_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+000001C1321F");

				io.offlineTitleList.Add ("CH20_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI-0000.1C1421F");



				io.offlineTitleList.Add ("CH1_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO+00000.C0121F");

				io.offlineTitleList.Add ("CH2_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO+1000.0C0221F");

				io.offlineTitleList.Add ("CH6_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO+000.00C0621F");

				io.offlineTitleList.Add ("CH7_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO+000.00C0721F");

				io.offlineTitleList.Add ("CH8_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO+032.00C0821F");

				io.offlineTitleList.Add ("CH9_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO+000.00C0921F");

				io.offlineTitleList.Add ("CH10_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO+032.00C0A21F");

				// The CH19 and CH20 lows are the only low limits listed above CH10 in this table.
				io.offlineTitleList.Add ("CH19_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO+000000C1321F");

				io.offlineTitleList.Add ("CH20_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO-6553.6C1421F");


				io.offlineTitleList.Add ("LOG_SAMPLE_MODE");
				io.offlineCmdList.Add ("40DLC021F");

				io.offlineTitleList.Add ("LOG_OVERWRITE");
				io.offlineCmdList.Add ("40DLO021F");

				io.offlineTitleList.Add ("LOG_SAMPLE_PERIOD");
				io.offlineCmdList.Add ("40DLP00001021F");

				io.offlineTitleList.Add ("LOG_START_TIME");
				io.offlineCmdList.Add ("40DLB2014060100000021F");

				io.offlineTitleList.Add ("LOG_END_TIME");
				io.offlineCmdList.Add ("40DLE2014060200000021F");

				io.offlineTitleList.Add ("LOG_RTC");
				io.offlineCmdList.Add ("40RT00010100002121F");


				io.offlineTitleList.Add ("DO_POWER_ON_SAFE_VALUE");
				io.offlineCmdList.Add ("7E50F0F21F");
		
				io.offlineTitleList.Add ("SET_WDT_STATUS_TIMER");
				io.offlineCmdList.Add ("7E30FA21F");

				io.offlineTitleList.Add ("CLEAR_WDT_FLAG");
				io.offlineCmdList.Add ("7E121F");
				break;
			// DLW1120 repeats DLW1023's channel layout, limit strings, logging, safe-value and
			// watchdog entries. It swaps DLW1023's CO and CO2 offsets for RAIN_INTENSITY_OFFSET
			// and ACCU_RAINFALL_OFFSET, whose strings differ from DLW1100's.
			case "DLW1120":
				io.hasOfflineCmdList = true;

				io.offlineTitleList.Add ("MODULE_CONFIG");
				io.offlineCmdList.Add ("250000060021F");


				io.offlineTitleList.Add ("WIND_SPEED_OFFSET");
				io.offlineCmdList.Add ("40WSO+010.0021F");

				io.offlineTitleList.Add ("WIND_DIRECT_OFFSET");
				io.offlineCmdList.Add ("40WDO+00010.21F");

				io.offlineTitleList.Add ("ATM_OFFSET");
				io.offlineCmdList.Add ("40PSO+0029.921F");

				io.offlineTitleList.Add ("RAIN_INTENSITY_OFFSET");
				io.offlineCmdList.Add ("40PIO+039.9921F");

				io.offlineTitleList.Add ("ACCU_RAINFALL_OFFSET");
				io.offlineCmdList.Add ("40PAO+0029.921F");

				io.offlineTitleList.Add ("SENSOR_LUX_OFFSET");
				io.offlineCmdList.Add ("40LO+00005921F");

				io.offlineTitleList.Add ("ALTITUDE_OFFSET");
				io.offlineCmdList.Add ("40AO+0009.921F");

				io.offlineTitleList.Add ("SENSOR_PM25_OFFSET");
				io.offlineCmdList.Add ("40PO+00009.21F");

				io.offlineTitleList.Add ("SENSOR_PM1_OFFSET");
				io.offlineCmdList.Add ("40P1O+00009.21F");

				io.offlineTitleList.Add ("SENSOR_PM10_OFFSET");
				io.offlineCmdList.Add ("40P10O+00009.21F");

				io.offlineTitleList.Add ("SENSOR_HUMIDITY_OFFSET");
				io.offlineCmdList.Add ("40HO+000.2021F");

				io.offlineTitleList.Add ("SENSOR_TEMPERATURE_OFFSET");
				io.offlineCmdList.Add ("40TO+000.2021F");

				io.offlineTitleList.Add ("SEA_LEVEL_PRESURE");
				io.offlineCmdList.Add ("40SP1013.0021F");


				io.offlineTitleList.Add ("SAVE_SEA_LEVEL_PRESURE_EEP");
				io.offlineCmdList.Add ("40SPS21F");


				io.offlineTitleList.Add ("CH0_ALARM_MODE");
				io.offlineCmdList.Add ("40EALC0021F");

				io.offlineTitleList.Add ("CH1_ALARM_MODE");
				io.offlineCmdList.Add ("40EALC0121F");

				io.offlineTitleList.Add ("CH2_ALARM_MODE");
				io.offlineCmdList.Add ("40EALC0221F");

				io.offlineTitleList.Add ("CH3_ALARM_MODE");
				io.offlineCmdList.Add ("40EALC0321F");

				io.offlineTitleList.Add ("CH4_ALARM_MODE");
				io.offlineCmdList.Add ("40EALC0421F");

				io.offlineTitleList.Add ("CH5_ALARM_MODE");
				io.offlineCmdList.Add ("40EALC0521F");

				io.offlineTitleList.Add ("CH6_ALARM_MODE");
				io.offlineCmdList.Add ("40EALC0621F");

				io.offlineTitleList.Add ("CH7_ALARM_MODE");
				io.offlineCmdList.Add ("40EALC0721F");

				io.offlineTitleList.Add ("CH8_ALARM_MODE");
				io.offlineCmdList.Add ("40EALC0821F");

				io.offlineTitleList.Add ("CH9_ALARM_MODE");
				io.offlineCmdList.Add ("40EALC0921F");

				io.offlineTitleList.Add ("CH10_ALARM_MODE");
				io.offlineCmdList.Add ("40EALC0A21F");

				io.offlineTitleList.Add ("CH11_ALARM_MODE");
				io.offlineCmdList.Add ("40EALC0B21F");

				io.offlineTitleList.Add ("CH12_ALARM_MODE");
				io.offlineCmdList.Add ("40EALC0C21F");

				io.offlineTitleList.Add ("CH13_ALARM_MODE");
				io.offlineCmdList.Add ("40EALC0D21F");

				io.offlineTitleList.Add ("CH14_ALARM_MODE");
				io.offlineCmdList.Add ("40EALC0E21F");

				io.offlineTitleList.Add ("CH15_ALARM_MODE");
				io.offlineCmdList.Add ("40EALC0F21F");

				io.offlineTitleList.Add ("CH16_ALARM_MODE");
				io.offlineCmdList.Add ("40EALC1021F");

				io.offlineTitleList.Add ("CH17_ALARM_MODE");
				io.offlineCmdList.Add ("40EALC1121F");

				io.offlineTitleList.Add ("CH18_ALARM_MODE");
				io.offlineCmdList.Add ("40EALC1221F");

				io.offlineTitleList.Add ("CH19_ALARM_MODE");
				io.offlineCmdList.Add ("40EALC1321F");

				io.offlineTitleList.Add ("CH20_ALARM_MODE");
				io.offlineCmdList.Add ("40EALC1421F");



				io.offlineTitleList.Add ("CH0_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+100.00C0021F");

				io.offlineTitleList.Add ("CH1_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+00360.C0121F");

				io.offlineTitleList.Add ("CH2_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+1000.0C0221F");

				io.offlineTitleList.Add ("CH3_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+000.00C0321F");

				io.offlineTitleList.Add ("CH4_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+0000.0C0421F");

				io.offlineTitleList.Add ("CH5_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+00000.C0521F");

				io.offlineTitleList.Add ("CH6_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+100.00C0621F");

				io.offlineTitleList.Add ("CH7_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+100.00C0721F");

				io.offlineTitleList.Add ("CH8_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+212.00C0821F");

				io.offlineTitleList.Add ("CH9_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+100.00C0921F");

				io.offlineTitleList.Add ("CH10_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+212.00C0A21F");

				io.offlineTitleList.Add ("CH11_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+00000.C0B21F");

				io.offlineTitleList.Add ("CH12_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+00000.C0C21F");

				io.offlineTitleList.Add ("CH13_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+00010.C0D21F");

				io.offlineTitleList.Add ("CH14_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+00010.C0E21F");

				io.offlineTitleList.Add ("CH15_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+00010.C0F21F");

				io.offlineTitleList.Add ("CH16_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+00001.C1021F");

				io.offlineTitleList.Add ("CH17_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+00001.C1121F");

				io.offlineTitleList.Add ("CH18_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+00001.C1221F");

				io.offlineTitleList.Add ("CH19_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI+000001C1321F");

				io.offlineTitleList.Add ("CH20_HIGH_ALARM_LIMIT");
				io.offlineCmdList.Add ("40HI-0000.1C1421F");



				io.offlineTitleList.Add ("CH1_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO+00000.C0121F");

				io.offlineTitleList.Add ("CH2_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO+1000.0C0221F");

				io.offlineTitleList.Add ("CH6_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO+000.00C0621F");

				io.offlineTitleList.Add ("CH7_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO+000.00C0721F");

				io.offlineTitleList.Add ("CH8_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO+032.00C0821F");

				io.offlineTitleList.Add ("CH9_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO+000.00C0921F");

				io.offlineTitleList.Add ("CH10_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO+032.00C0A21F");

				io.offlineTitleList.Add ("CH19_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO+000000C1321F");

				io.offlineTitleList.Add ("CH20_LOW_ALARM_LIMIT");
				io.offlineCmdList.Add ("40LO-6553.6C1421F");


				io.offlineTitleList.Add ("LOG_SAMPLE_MODE");
				io.offlineCmdList.Add ("40DLC021F");

				io.offlineTitleList.Add ("LOG_OVERWRITE");
				io.offlineCmdList.Add ("40DLO021F");

				io.offlineTitleList.Add ("LOG_SAMPLE_PERIOD");
				io.offlineCmdList.Add ("40DLP00001021F");

				io.offlineTitleList.Add ("LOG_START_TIME");
				io.offlineCmdList.Add ("40DLB2014060100000021F");

				io.offlineTitleList.Add ("LOG_END_TIME");
				io.offlineCmdList.Add ("40DLE2014060200000021F");

				io.offlineTitleList.Add ("LOG_RTC");
				io.offlineCmdList.Add ("40RT00010100002121F");


				io.offlineTitleList.Add ("DO_POWER_ON_SAFE_VALUE");
				io.offlineCmdList.Add ("7E50F0F21F");
		
				io.offlineTitleList.Add ("SET_WDT_STATUS_TIMER");
				io.offlineCmdList.Add ("7E30FA21F");

				io.offlineTitleList.Add ("CLEAR_WDT_FLAG");
				io.offlineCmdList.Add ("7E121F");
				break;
			// DL110E gets eleven entries: MODULE_CONFIG, three sensor offsets, the LOG_ group with
			// LOG_RTC, and RESPONSE_DELAY_TIME. It has no alarm-mode, limit, safe-value or
			// watchdog entries.
			case "DL110E":
				io.hasOfflineCmdList = true;
				io.offlineTitleList.Add ("MODULE_CONFIG");
				io.offlineCmdList.Add ("250100060021F");


				io.offlineTitleList.Add ("SENSOR_LUX_OFFSET");
				io.offlineCmdList.Add ("40LO+00000021F");

				io.offlineTitleList.Add ("SENSOR_HUMIDITY_OFFSET");
				io.offlineCmdList.Add ("40HO+000.0021F");

				io.offlineTitleList.Add ("SENSOR_TEMPERATURE_OFFSET");
				io.offlineCmdList.Add ("40TO+000.0021F");

				io.offlineTitleList.Add ("LOG_SAMPLE_MODE");
				io.offlineCmdList.Add ("40DLC021F");

				io.offlineTitleList.Add ("LOG_OVERWRITE");
				io.offlineCmdList.Add ("40DLO021F");

				io.offlineTitleList.Add ("LOG_SAMPLE_PERIOD");
				io.offlineCmdList.Add ("40DLP00001021F");

				io.offlineTitleList.Add ("LOG_START_TIME");
				io.offlineCmdList.Add ("40DLB2014060100000021F");

				io.offlineTitleList.Add ("LOG_END_TIME");
				io.offlineCmdList.Add ("40DLE2014060200000021F");

				io.offlineTitleList.Add ("LOG_RTC");
				io.offlineCmdList.Add ("40RT2022101410461621F");

				io.offlineTitleList.Add ("RESPONSE_DELAY_TIME");
				io.offlineCmdList.Add ("7ERD0021F");
				break;
			// Any ID without a label lands here. The flag is already false from the top of the
			// method, and assigning it again keeps the branch explicit. All four offline lists
			// stay empty and the method returns false.
			default:
				io.hasOfflineCmdList = false;
				break;
			}
			// Only a matched case gets the per-command tracking entries. For an unknown ID,
			// cmdDescList keeps whatever it held before the call, while the other lists are the
			// empty ones created at the top.
			if (io.hasOfflineCmdList) {
				// cmdDescList is cleared in place instead of replaced, so it must already exist on
				// io. Clearing matters because any old entries would sit ahead of the new
				// placeholders and break the index pairing with offlineCmdList.
				io.cmdDescList.Clear ();
				// The loop runs once per stored command, and only the count matters. For LC305's
				// two commands it adds two "NONE" descriptions, two empty records and two -1
				// statuses, so all five lists have length 2 and index i refers to the same command
				// in each.
				foreach (string cmd in io.offlineCmdList) {
					io.cmdDescList.Add ("NONE");
					io.offlineRecList.Add ("");
					// -1 is the only status this method writes. Every command starts from it.
					io.offlineCmdStatus.Add (-1);
				}
			}
			// The return value equals the flag: true with five aligned lists when the ID matched a
			// case, and false with empty offline lists otherwise.
			return io.hasOfflineCmdList;
		}
	}
}
