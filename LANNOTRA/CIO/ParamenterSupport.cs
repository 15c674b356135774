/*
 * Decides which configuration settings the tool offers for an I/O module by comparing
 * firmware-version thresholds for each feature against the module's version. A single static
 * method takes the CIO by reference. It first looks up the module ID in a large switch that writes
 * thresholds such as parityVer, delayVer, WDTVer and modbusFormatVer onto it. It then runs one
 * check per feature that turns each threshold into a has* flag. The version compared is configHVer
 * when the CIO is offline and hVersion when it is online, and an offline remote CIO gets every
 * feature whose threshold passes the sign test, whatever its version. The DI-filter threshold and
 * flag live on io.module, and several thresholds are written only for a few IDs, so the outcome
 * also depends on what the CIO and its module held before the call.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Reflection;
using System.Management;
using Microsoft.Win32;


namespace LANNOTRA
{
    /// <summary>
    /// Maps a module ID and firmware version to the settings the tool may offer. Each per-feature
    /// version threshold has the same meaning throughout: -1 means the feature is never offered,
    /// and any other value is the lowest firmware version that supports it.
    /// </summary>
    public static class ParamenterSupport
    {
        /// <summary>
        /// Runs in two phases, and the order matters. The switch first fills the version thresholds
        /// for the module ID. The checks below then turn those thresholds into the has* flags using
        /// either the configured version (offline) or the version read from the module (online).
        /// Changing a threshold in the switch therefore changes which settings appear.
        /// </summary>
        public static void CheckVersionSupport(ref CIO io)
        {
            // Matching is exact and case-sensitive. An ID that matches no case falls to default,
            // which assigns nothing, so every threshold keeps whatever value io already held
            // before this call.
            switch (io.module.ID)
            {
                // These seven IDs share one body because empty case labels fall through in C#. Of
                // the five features set in this case, only parity can end up offered, and it needs
                // only a version of 0 or more. For example, an online hVersion of 0x0100 gives
                // hasParity true but hasDelayTime, hasWDT and hasModbusEngineer false.
                case "7521":
                case "7522":
                case "7523":
                case "7524":
                case "7527":
                case "8410":
                case "8411":

                    // ET7000 & RSM s#series
                    io.parityVer = 0;
                    // A value of -1 fails the ">= 0" test below, so delay time, DI reverse, WDT
                    // and Modbus format are never offered for this group. Parity at 0 passes for
                    // every non-negative version.
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;

                // Parity and delay both use threshold 0, so for this ID the two flags pass the
                // same test and are true or false together. A negative version turns both off, and
                // WDT and Modbus format stay hidden at any version.
                case "7H17":

                    // 7000 service
                    io.parityVer = 0x00;
                    io.delayVer = 0x00;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;

                case "7041":
                // Both IDs share this body, so they always get identical thresholds. Only the
                // supportedProtocol value and the compared version can make the two models differ
                // in the resulting flags.
                case "7041D":

                    // This group uses "< 0" where most of the cases below use "< 1". Only a
                    // negative supportedProtocol selects the B-prefixed thresholds here. A
                    // supportedProtocol of 0 falls to the old-format values.
                    if (io.supportedProtocol < 0)    // get realValue from "user define area"
                    {
                        // The thresholds are compared numerically against hVersion or configHVer.
                        // For example, 0xB109 is 45321, so a module reporting 0xB200 (45568)
                        // passes and one reporting 0xB108 (45320) does not.
                        io.parityVer = 0xB109;
                        // Delay needs 0xB200 (45568) against 0xB109 (45321) for parity, so a
                        // module reporting 0xB150 (45392) gets parity but no delay time, and one
                        // at 0xB200 or above gets both.
                        io.delayVer = 0xB200;
                    }
                    else    // get realValue from old format
                    {
                        // In the old-format branch the thresholds are much smaller. A reported
                        // version of 0x113 (275) or higher enables parity.
                        io.parityVer = 0x113;
                        // In this branch 0x200 is 512 and 0x113 is 275, so a module reporting
                        // 0x150 (336) is offered parity but not delay time. The gap between the
                        // two old-format thresholds is wider than in the user-defined-area branch
                        // above.
                        io.delayVer = 0x200;
                    }
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    // diFilterVer is stored on io.module, not on io. Only cases that assign it
                    // change it, so any other module ID is judged by whatever value io.module
                    // already carries.
                    io.module.diFilterVer = 0xB300;
                    break;

                // Parity and delay are fixed at 0 with no protocol branch. Unlike the neighbouring
                // 7041 and 7051 cases, the supportedProtocol value has no effect on these IDs, and
                // any non-negative version offers both settings.
                case "7046":    //no module v
                case "7046D":

                    io.parityVer = 0x0;
                    io.delayVer = 0x0;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;

                case "7051":
                case "7051D":
                    // Same split as above: a negative supportedProtocol reads settings from the
                    // user-defined area and uses the B-prefixed thresholds.
                    if (io.supportedProtocol < 0)    // get realValue from "user define area"
                    {
                        // The user-defined-area thresholds are the same pair used for 7041, 0xB109
                        // and 0xB200. In that mode both model families therefore switch on parity
                        // and delay at exactly the same firmware versions.
                        io.parityVer = 0xB109;
                        io.delayVer = 0xB200;
                    }
                    else    // get realValue from old format
                    {
                        // The old-format thresholds 0x110 (272) and 0x111 (273) differ by one.
                        // Only a version of exactly 0x110 offers parity without delay, and
                        // anything from 0x111 up offers both.
                        io.parityVer = 0x110;
                        io.delayVer = 0x111;
                    }
                    // diReverseVer is set here but is never checked in this method. It only
                    // records the threshold for use elsewhere.
                    io.diReverseVer = 0x0;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    // Together with the DI-filter check at the end of the method, this threshold
                    // enables hasDIFilter for these IDs only at a version of 0xB300 (45824) or
                    // higher. A module at 0xB2FF is offered parity and delay in user-defined-area
                    // mode but no DI filter.
                    io.module.diFilterVer = 0xB300;
                    break;

                case "7052":
                case "7052D":
                    // This model and the ones below use "< 1", so supportedProtocol values 0 and
                    // below both select the B-prefixed thresholds. Only 1 and higher use the
                    // old-format values.
                    if (io.supportedProtocol < 1)    // get realValue from "user define area"
                    {
                        // 0xB105 (45317) is a few steps below the 0xB109 used by most cases in
                        // this switch. Versions 0xB105 through 0xB108 therefore enable parity for
                        // this model but not for models with the 0xB109 threshold.
                        io.parityVer = 0xB105;
                        io.delayVer = 0xB200;
                    }
                    else    // get realValue from old format
                    {
                        // Here delay needs only 0x150 (336) while parity needs 0x170 (368), which
                        // is the reverse of most cases. A module at 0x160 (352) is offered delay
                        // time but not parity.
                        io.parityVer = 0x170;
                        io.delayVer = 0x150;
                    }
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    io.module.diFilterVer = 0xB300;
                    break;

                // Unlike the 7052 case above, this case writes no diFilterVer. The DI-filter
                // result at the end of the method for these IDs depends on whatever value
                // io.module already carried.
                case "7053":
                case "7053D":
                    if (io.supportedProtocol < 1)    // get realValue from "user define area"
                    {
                        io.parityVer = 0xB109;
                        io.delayVer = 0xB200;
                    }
                    else    // get realValue from old format
                    {
                        // Old-format parity and delay share 0x200 (512), so in that mode both
                        // flags switch on together at that version and are both false below it.
                        io.parityVer = 0x200;
                        io.delayVer = 0x200;
                    }
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;

                case "7058":
                case "7058D":
                    // This model uses A-prefixed thresholds, so a version that clears 0xA102
                    // (41218) may still be below the B-prefixed limits used by other models.
                    if (io.supportedProtocol < 1)    // get realValue from "user define area"
                    {
                        // 0xA102 is 41218 and 0xA103 is 41219. A module at exactly 0xA102 is
                        // offered parity but not delay, and one at 0xA103 or higher is offered
                        // both.
                        io.parityVer = 0xA102;
                        io.delayVer = 0xA103;
                    }
                    else    // get realValue from old format
                    {
                        io.parityVer = 0x200;
                        io.delayVer = 0x200;
                    }
            
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;

                case "7059":
                case "7059D":
                    // This is the same supportedProtocol split as the 7058 case. The two models
                    // differ only in the user-defined-area delay threshold, which is 0xA130
                    // (41264) here.
                    if (io.supportedProtocol < 1)    // get realValue from "user define area"
                    {
                        io.parityVer = 0xA102;
                        // The delay threshold 0xA130 is higher than the parity threshold 0xA102. A
                        // firmware version between them offers parity but not response delay.
                        io.delayVer = 0xA130;
                    }
                    else    // get realValue from old format
                    {
                        io.parityVer = 0x200;
                        io.delayVer = 0x200;
                    }
                    
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;

                // 7000 remote
                case "7044":      //no module v
                // Two flags steer this case. supportedProtocol picks the parity and delay
                // thresholds, and useProtocol, further down, picks the WDT threshold. The two can
                // take opposite branches for the same module, so each result must be traced
                // separately.
                case "7044D":
                    if (io.supportedProtocol < 1)    // get realValue from "user define area"
                    {
                        io.parityVer = 0xB109;
                        io.delayVer = 0xB200;
                    }
                    else    // get realValue from old format
                    {
                        io.parityVer = 0x200;
                        io.delayVer = 0x200;
                    }
                    io.diReverseVer = 0x0;
                    // The WDT threshold depends on useProtocol, not on supportedProtocol. A
                    // negative useProtocol drops the threshold to 0, so WDT is offered for any
                    // non-negative version. Otherwise the firmware must be at least 0x200.
                    if (io.useProtocol < 0)    // newer protocol = -1
                        io.WDTVer = 0x00;
                    else
                        io.WDTVer = 0x200;
                    io.modbusFormatVer = -1;
                    break;

                case "7050":
                // The A and AD variants share this body with the plain IDs. All four get the
                // old-format thresholds 0x170 for parity and 0x150 for delay, as 7052 does, and
                // the same useProtocol rule for WDT as the 7044 group.
                case "7050A":
                case "7050AD":
                case "7050D":

                    if (io.supportedProtocol < 1)    // get realValue from "user define area"
                    {
                        io.parityVer = 0xB109;
                        io.delayVer = 0xB200;
                    }
                    else    // get realValue from old format
                    {
                        io.parityVer = 0x170;
                        io.delayVer = 0x150;
                    }
                    io.diReverseVer = 0x0;
                    // With useProtocol -1 and an online hVersion of 0x0100, hasWDT ends up true
                    // because 0x0100 is at least 0. With useProtocol 0, the same module gets false
                    // because 0x0100 is below 0x200.
                    if (io.useProtocol < 0)    // newer protocol = -1
                        io.WDTVer = 0x00;
                    else
                        io.WDTVer = 0x200;
                    io.modbusFormatVer = -1;
                    break;

                case "7054":     //not support v
                case "7054D":
                // The P-suffixed IDs take the same values as 7054 and 7054D. With all four
                // features at 0, every one of these IDs is offered parity, delay and WDT together,
                // or none of them for a negative version.
                case "7054P":
                case "7054PD":

                    // Every threshold except Modbus format is 0, so parity, delay and WDT are
                    // offered whenever the version is non-negative.
                    io.parityVer = 0x0;
                    io.delayVer = 0x0;
                    io.diReverseVer = 0x0;
                    io.WDTVer = 0x0;
                    io.modbusFormatVer = -1;
                    break;

                case "7055":  //no module v
                // This case reads supportedProtocol for parity and delay and useProtocol for WDT,
                // and it also writes diFilterVer. Four values on io and io.module therefore decide
                // its flags, more than for most IDs.
                case "7055D":

                    if (io.supportedProtocol < 1)    // get realValue from "user define area"
                    {
                        io.parityVer = 0xB109;
                        io.delayVer = 0xB200;
                    }
                    else    // get realValue from old format
                    {
                        // Old-format parity 0x134 (308) sits below delay 0x200 (512), so versions
                        // 0x134 through 0x1FF are offered parity only.
                        io.parityVer = 0x134;
                        io.delayVer = 0x200;
                    }
                    io.diReverseVer = -1;
                    // Here the non-negative useProtocol threshold is 0x135, not the 0x200 used by
                    // sibling models.
                    if (io.useProtocol < 0)    // newer protocol = -1
                        io.WDTVer = 0x00;
                    else
                        io.WDTVer = 0x135;
                    io.modbusFormatVer = -1;
                    io.module.diFilterVer = 0xB300;
                    break;

                case "705816":           //not support v
                // Parity, delay and WDT are all 0 with no protocol test, so these IDs get all
                // three features whenever the compared version is not negative. The identical body
                // of the 705916 case that follows gives the same result.
                case "705816D":

                    io.parityVer = 0x0;
                    io.delayVer = 0x0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0x0;
                    io.modbusFormatVer = -1;
                    break;

                case "705916":            //not support v
                case "705916D":

                    io.parityVer = 0x0;
                    io.delayVer = 0x0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0x0;
                    io.modbusFormatVer = -1;
                    break;


                case "7060":
                // The old-format branch gives parity and delay the same threshold, 0x170 (368), so
                // they appear together in that mode. The user-defined-area branch uses the common
                // 0xB109 and 0xB200 pair, which separates them.
                case "7060D":

                    if (io.supportedProtocol < 1)    // get realValue from "user define area"
                    {
                        io.parityVer = 0xB109;
                        io.delayVer = 0xB200;
                    }
                    else    // get realValue from old format
                    {
                        io.parityVer = 0x170;
                        io.delayVer = 0x170;
                    }
                    io.diReverseVer = -1;
                    if (io.useProtocol < 0)    // newer protocol = -1
                        io.WDTVer = 0x00;
                    else
                        io.WDTVer = 0x200;
                    io.modbusFormatVer = -1;
                    io.module.diFilterVer = 0xB300;
                    break;

                case "7063":
                // The six 7063 variants use parity 0xB104 (45316) in the user-defined area, which
                // is lower than the 0xB109 of the 7065 group below, while the delay threshold is
                // the same 0xB200.
                case "7063A":
                case "7063AD":
                case "7063B":
                case "7063BD":
                case "7063D":

                    if (io.supportedProtocol < 1)    // get realValue from "user define area"
                    {
                        io.parityVer = 0xB104;
                        io.delayVer = 0xB200;
                    }
                    else    // get realValue from old format
                    {
                        io.parityVer = 0x200;
                        io.delayVer = 0x200;
                    }
                    io.diReverseVer = -1;
                    if (io.useProtocol < 0)    // newer protocol = -1
                        io.WDTVer = 0x00;
                    else
                        io.WDTVer = 0x200;
                    io.modbusFormatVer = -1;
                    break;

                case "7065":
                // Old-format parity and delay are 0x220 (544). With supportedProtocol 1 and
                // useProtocol 0, a module at 0x200 is offered WDT, whose threshold is 0x200, but
                // neither parity nor delay. From 0x220 it is offered all three.
                case "7065A":
                case "7065AD":
                case "7065B":
                case "7065BD":
                case "7065D":

                    if (io.supportedProtocol < 1)    // get realValue from "user define area"
                    {
                        io.parityVer = 0xB109;
                        io.delayVer = 0xB200;
                    }
                    else    // get realValue from old format
                    {
                        io.parityVer = 0x220;
                        io.delayVer = 0x220;
                    }
                    io.diReverseVer = -1;
                    if (io.useProtocol < 0)    // newer protocol = -1
                        io.WDTVer = 0x00;
                    else
                        io.WDTVer = 0x200;
                    io.modbusFormatVer = -1;
                    io.module.diFilterVer = 0xB300;
                    break;

                // The 7042, 7043 and 7045 cases use 0xB106 (45318) for parity and 0xB107 (45319)
                // for delay in the user-defined area. Only a version of exactly 0xB106 separates
                // the two flags.
                case "7042":
                case "7042D":
                    if (io.supportedProtocol < 1)    // get realValue from "user define area"
                    {
                        io.parityVer = 0xB106;
                        io.delayVer = 0xB107;
                    }
                    else    // get realValue from old format
                    {
                        // 0x0200 and 0x200 are the same value, 512. The leading zero does not
                        // change the threshold, here or in the other cases written that way.
                        io.parityVer = 0x0200;
                        io.delayVer = 0x200;
                    }
                    io.diReverseVer = -1;
                    if (io.useProtocol < 0)    // newer protocol = -1
                        io.WDTVer = 0x00;
                    else
                        io.WDTVer = 0x200;
                    io.modbusFormatVer = -1;
                    break;

                case "7043":
                case "7043D":
                    if (io.supportedProtocol < 1)    // get realValue from "user define area"
                    {
                        io.parityVer = 0xB106;
                        io.delayVer = 0xB107;
                    }
                    else    // get realValue from old format
                    {
                        io.parityVer = 0x0200;
                        io.delayVer = 0x200;
                    }   
                    io.diReverseVer = -1;
                    if (io.useProtocol < 0)    // newer protocol = -1
                        io.WDTVer = 0x00;
                    else
                        io.WDTVer = 0x200;
                    io.modbusFormatVer = -1;
                    break;

                case "7045":
                case "7045D":
                    if (io.supportedProtocol < 1)    // get realValue from "user define area"
                    {
                        io.parityVer = 0xB106;
                        io.delayVer = 0xB107;
                    }
                    else    // get realValue from old format
                    {
                        // The old-format thresholds for 7045 are both 0x110 (272), lower than the
                        // 0x200 of 7042 and 7043. An old-format module at 0x150 is offered parity
                        // and delay here but neither for those two models.
                        io.parityVer = 0x0110;
                        io.delayVer = 0x110;
                    }
                    io.diReverseVer = -1;
                    if (io.useProtocol < 0)    // newer protocol = -1
                        io.WDTVer = 0x00;
                    else
                        io.WDTVer = 0x200;
                    io.modbusFormatVer = -1;
                    break;

                case "7061":
                // For 7061 and 7064, parity and delay share 0xB200 in the user-defined area and
                // 0x200 in the old format. Under either supportedProtocol value the two flags
                // always match for these IDs.
                case "7061D":
                    if (io.supportedProtocol < 1)    // get realValue from "user define area"
                    {
                        io.parityVer = 0xB200;
                        io.delayVer = 0xB200;
                    }
                    else    // get realValue from old format
                    {
                        io.parityVer = 0x200;
                        io.delayVer = 0x200;
                    }
                    io.diReverseVer = -1;
                    if (io.useProtocol < 0)    // newer protocol = -1
                        io.WDTVer = 0x00;
                    else
                        io.WDTVer = 0x200;
                    io.modbusFormatVer = -1;
                    break;

                case "7064":
                case "7064D":
                    if (io.supportedProtocol < 1)    // get realValue from "user define area"
                    {
                        io.parityVer = 0xB200;
                        io.delayVer = 0xB200;
                    }
                    else    // get realValue from old format
                    {
                        io.parityVer = 0x200;
                        io.delayVer = 0x200;
                    }
                    io.diReverseVer = -1;
                    if (io.useProtocol < 0)    // newer protocol = -1
                        io.WDTVer = 0x00;
                    else
                        io.WDTVer = 0x200;
                    io.modbusFormatVer = -1;
                    break;

                case "7066":
                // The 7066 and 7067 cases copy the 7063 user-defined-area thresholds, 0xB104 for
                // parity and 0xB200 for delay. They differ from each other only in their
                // old-format values, 0x200 here and 0x170 in 7067.
                case "7066D":
                    if (io.supportedProtocol < 1)    // get realValue from "user define area"
                    {
                        io.parityVer = 0xB104;
                        io.delayVer = 0xB200;
                    }
                    else    // get realValue from old format
                    {
                        io.parityVer = 0x200;
                        io.delayVer = 0x200;
                    }
                    io.diReverseVer = -1;
                    if (io.useProtocol < 0)    // newer protocol = -1
                        io.WDTVer = 0x00;
                    else
                        io.WDTVer = 0x200;
                    io.modbusFormatVer = -1;
                    break;

                case "7067":
                case "7067D":
                    if (io.supportedProtocol < 1)    // get realValue from "user define area"
                    {
                        io.parityVer = 0xB104;
                        io.delayVer = 0xB200;
                    }
                    else    // get realValue from old format
                    {
                        // 0x0170 and 0x170 are the same value, 368, so in the old format parity
                        // and delay switch on together at that version for 7067.
                        io.parityVer = 0x0170;
                        io.delayVer = 0x170;
                    }
                    io.diReverseVer = -1;
                    if (io.useProtocol < 0)    // newer protocol = -1
                        io.WDTVer = 0x00;
                    else
                        io.WDTVer = 0x200;
                    io.modbusFormatVer = -1;
                    break;

                case "7068":   //first version 0100 support
                case "7068D":

                    // Parity and delay are fixed at 0 whatever the protocol flags hold. Only WDT
                    // changes, so with a non-negative supportedProtocol a module below 0x200 is
                    // offered parity and delay but not WDT.
                    io.parityVer = 0x0;
                    io.delayVer = 0x0;
                    io.diReverseVer = -1;
                    // For these two models WDT depends on supportedProtocol being negative, unlike
                    // the neighbouring cases, which test useProtocol.
                    if (io.supportedProtocol < 0)    // get realValue from "user define area"
                        io.WDTVer = 0x0;
                    else	// get realValue from old format
                        io.WDTVer = 0x200;
                    io.modbusFormatVer = -1;
                    break;

                case "7069":  //first version 0100 support
                // This body is identical to 7068, including the WDT test on supportedProtocol
                // rather than useProtocol. Any change to one of these two cases must be repeated
                // in the other to keep them aligned.
                case "7069D":

                    io.parityVer = 0x0;
                    io.delayVer = 0x0;
                    io.diReverseVer = -1;
                    if (io.supportedProtocol < 0)    // get realValue from "user define area"
                        io.WDTVer = 0x0;
                    else	// get realValue from old format
                        io.WDTVer = 0x200;
                    io.modbusFormatVer = -1;
                    break;

                case "GPS721":

                    // The fixed 0x200 thresholds do not depend on any protocol flag.
                    io.parityVer = 0x200;
                    io.delayVer = 0x200;
                    io.diReverseVer = -1;
                    // WDT is 0 here, so it is offered for versions below the 0x200 needed for
                    // parity and delay. For example, hVersion 0x0100 gives hasWDT true and
                    // hasParity false.
                    io.WDTVer = 0x0;
                    io.modbusFormatVer = -1;
                    break;

                // 7000 local
                case "7002":     //no module v

                    // 7002 and 7003 have separate cases with the same values. Parity, delay and
                    // WDT need only a non-negative version, so these IDs differ from most in
                    // having a positive decimal Modbus threshold.
                    io.parityVer = 0x0;
                    io.delayVer = 0x0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0x0;
                    // 521 is decimal, equal to 0x209. A module version of 0x209 or above enables
                    // the Modbus format setting.
                    io.modbusFormatVer = 521;
                    break;

                // With the 7002 thresholds, an online version of 0x208 (520) gives every flag
                // except hasModbusEngineer, and 0x209 (521) adds it.
                case "7003":     //no module v

                    io.parityVer = 0x0;
                    io.delayVer = 0x0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0x0;
                    io.modbusFormatVer = 521;
                    break;

                case "7004":     //no module v

                    io.parityVer = 0x0;
                    io.delayVer = 0x0;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;  // not support
                    // A Modbus format threshold of 0 never enables the setting, because that check
                    // below uses "> 0", not ">= 0". Zero therefore behaves like -1 for Modbus
                    // format.
                    io.modbusFormatVer = 0;
                    break;

                // Only parity and delay can be offered for this ID, since WDT and Modbus format
                // are both -1. This matches the 7004 case except that its Modbus threshold is 0,
                // which gives the same hidden result.
                case "7004PTO":     //no module v

                    io.parityVer = 0x0;
                    io.delayVer = 0x0;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;

                // WDT and Modbus format are both 0 here but come out differently. The WDT check
                // uses ">= 0" and offers it from version 0, while the Modbus check uses "> 0" and
                // never offers it.
                case "7005":     //no module v

                    io.parityVer = 0x0;
                    io.delayVer = 0x0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0x0;
                    io.modbusFormatVer = 0x0;
                    break;

                case "7011":      //no module v
                case "7011D":

                    io.parityVer = 0xB107;
                    // Parity is offered from 0xB107, but delay time never is, whatever the
                    // version.
                    io.delayVer = -1;   // not support
                    io.diReverseVer = -1;
                    // WDT is 0, so for these IDs WDT is offered at older versions than parity. A
                    // module at 0xA000 (40960) gets hasWDT true and hasParity false, because it is
                    // below 0xB107 (45319).
                    io.WDTVer = 0x0;
                    io.modbusFormatVer = -1;
                    break;

                // The P-suffixed IDs repeat the 7011 thresholds exactly, so parity from 0xB107, no
                // delay, WDT from version 0 and no Modbus format.
                case "7011P":       //no module v
                case "7011PD":

                    io.parityVer = 0xB107;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = 0x0;
                    io.modbusFormatVer = -1;
                    break;

                // Parity and delay are both -1, so WDT is the only one of the five thresholds set
                // here that can pass for the four 7012 IDs.
                case "7012":    //4.4.0.1  support 7012F     
                case "7012D":
                case "7012F":
                case "7012FD":

                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = 0x0;
                    io.modbusFormatVer = -1;
                    break;

                case "7013":    //no module v
                case "7013D":

                    // Parity from 0xB107 (45319) and delay from 0xB200 (45568) mean that a module
                    // at 0xB108 is offered parity only, and one at 0xB200 or above is offered
                    // both.
                    io.parityVer = 0xB107;
                    io.delayVer = 0xB200;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;     // not support
                    io.modbusFormatVer = -1;
                    // aiSampleRateVer is assigned only by the 7013 family cases and is not
                    // evaluated in this method.
                    io.aiSampleRateVer = 0xB109;
                    break;

                // This case differs from 7013 in WDT, which is 0 here and so offered from version
                // 0. Its modbusFormatVer of 0 still fails the Modbus check.
                case "7013P":
                case "7013PD":
                    io.parityVer = 0xB107;
                    io.delayVer = 0xB200;
                    io.diReverseVer = -1;
                    io.WDTVer = 0x0;
                    io.modbusFormatVer = 0x0;
                    io.aiSampleRateVer = 0xB109;
                    break;

                case "7014":       // 分為C,D版本, C版的parity為-1
                case "7014D":

                    // This case has the same hidden parity and delay as 7012, with WDT offered
                    // from any non-negative version and Modbus format hidden.
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = 0x0;
                    io.modbusFormatVer = -1;
                    break;

                case "7015":   //4.4.0.1	
                case "7015P":

                    io.parityVer = 0xB202;
                    // Delay needs 0xB206 (45574), four above the 0xB202 (45570) parity threshold.
                    // A module at 0xB204 is offered parity and Modbus format but not delay time.
                    io.delayVer = 0xB206;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    // The Modbus format threshold matches the parity threshold, so a version of
                    // 0xB202 or later enables both together.
                    io.modbusFormatVer = 0xB202;
                    break;

                // All four 7016 IDs need 0xB106 for parity and 0xB107 for delay, and they offer
                // WDT for any non-negative version. The Modbus threshold of 0 keeps Modbus format
                // hidden.
                case "7016":
                case "7016D":
                case "7016P":
                case "7016PD":

                    io.parityVer = 0xB106;
                    io.delayVer = 0xB107;
                    io.diReverseVer = -1;
                    io.WDTVer = 0x0;
                    io.modbusFormatVer = 0x0;
                    break;

                case "7017":
                case "7017A5":
                case "7017C":
                case "7017F":
                case "7017FC":
                case "7017HL":
                case "7017RC":
                case "7017mC16":  //no module v
                case "7017R":
                case "7017RM":
                case "7017RMS":
                case "7017Z":

                    // These thresholds give three steps: a module at 0xB206 gets parity, one at
                    // 0xB209 adds Modbus format, and one at 0xB301 (45825) adds delay time. WDT
                    // stays hidden for every variant.
                    io.parityVer = 0xB206;
                    io.delayVer = 0xB301;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = 0xB209;
                    // The case list groups many 7017 variants, but the channel-type-code threshold
                    // applies only to the exact ID "7017R". Other variants keep their previous
                    // moduleToChTypeCodeVer.
                    if (io.module.ID == "7017R")
                        io.moduleToChTypeCodeVer = 0xB309;
                    break;

                case "7018":
                case "7018BL":
                case "7018P":
                case "7018R":
                    
                    io.parityVer = 0xB209;
                    // The delay threshold depends on useProtocol. Values 0 and below need 0xB306,
                    // while 1 and above need only 0xB201.
                    if(io.useProtocol < 1)
                        io.delayVer = 0xB306;
                    else
                        io.delayVer = 0xB201;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    // "7018P" gets 0, which the "> 0" Modbus check treats as not supported. The
                    // other IDs in this group need 0xB301.
                    if(io.module.ID=="7018P")
                        io.modbusFormatVer = 0;
                    else
                         io.modbusFormatVer = 0xB301;

                    // Only "7018R" gets the open-thermocouple and channel-type-code thresholds.
                    // Both require 0xB405 (46085).
                    if (io.module.ID == "7018R")
                    {
                        io.thermoOpenVer = 0xB405;
                        io.moduleToChTypeCodeVer = 0xB405;
                    }

                    break;

                case "701816":    //no module v
                case "701816K":

                    // WDT at -1 and Modbus at 0 leave parity and delay as the only features these
                    // two IDs can offer, and both are available from version 0.
                    io.parityVer = 0x0;
                    io.delayVer = 0x0;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;     // no support
                    io.modbusFormatVer = 0;
                    break;

                case "7018Z":
                    io.parityVer = 0xB209;
                    // The delay threshold follows the same useProtocol split as the 7018 group,
                    // 0xB306 for 0 and below and 0xB201 for 1 and above.
                    if (io.useProtocol < 1)
                        io.delayVer = 0xB306;
                    else
                        io.delayVer = 0xB201;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    // Unlike "7018", this model's Modbus threshold is 0, so Modbus format is never
                    // offered for it.
                    io.modbusFormatVer = 0x0;
                    break;

                case "7019":
                case "7019R":
                case "7019Z":

                    // For these IDs, delay under useProtocol 0 and below needs 0xB305 rather than
                    // the 0xB306 of 7018. The parity threshold 0xB301 is one above the 0xB300
                    // Modbus threshold, so a module at exactly 0xB300 gets Modbus format but not
                    // parity.
                    io.parityVer = 0xB301;
                    if (io.useProtocol < 1)
                        io.delayVer = 0xB305;
                    else
                        io.delayVer = 0xB201;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = 0xB300;
                    break;

                case "7021":     //no module v
                case "7021P":

                    // Only WDT can pass for these two IDs. The 7021A case that follows also opens
                    // parity and delay from version 0.
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = 0x0;
                    io.modbusFormatVer = -1;
                    break;

                case "7021A":        //no module v

                    io.parityVer = 0x0;
                    io.delayVer = 0x0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0x0;
                    io.modbusFormatVer = 0x0;
                    break;

                case "7022":
                    // Parity, delay and Modbus format all share 0xB102 (45314), so the three
                    // appear together at that version. WDT needs only a version that is not
                    // negative.
                    io.parityVer = 0xB102;
                    io.delayVer = 0xB102;
                    io.diReverseVer = -1;
                    io.WDTVer = 0x0;
                    io.modbusFormatVer = 0xB102;
                    break;

                case "7022A":            //no module v

                    io.parityVer = 0x0;
                    io.delayVer = 0x0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0x0;
                    // Parity and delay are offered for any version, but Modbus format requires
                    // 0xB102.
                    io.modbusFormatVer = 0xB102;
                    break;

                case "7024":
                case "7024R":   //4.4.0.1
                case "7024L":
                    io.parityVer = 0xA108;
                    // useProtocol selects both the delay and the WDT thresholds together. At 0 and
                    // below, WDT is offered for any non-negative version. At 1 and above it needs
                    // 0xA108.
                    if (io.useProtocol < 1)
                    {
                        io.delayVer = 0xA200;
                        io.WDTVer = 0x0;
                    }
                    else
                    {
                        io.delayVer = 0xA108;
                        io.WDTVer = 0xA108;
                    }
                    io.diReverseVer = -1;
                    // Modbus format needs 0xA108 (41224) whatever useProtocol holds. With
                    // useProtocol 0, a module at 0xA108 gets parity, WDT and Modbus format but not
                    // delay, which then needs 0xA200 (41472).
                    io.modbusFormatVer = 0xA108;
                    break;

                case "7024U":            //no module v

                    // 7024U, 7024UD, 7026, 7028 and 7028D each have their own case with the same
                    // values. All of them offer parity, delay and WDT from version 0 and never
                    // offer Modbus format.
                    io.parityVer = 0x0;
                    io.delayVer = 0x0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0x0;
                    io.modbusFormatVer = 0x0;
                    break;

                case "7024UD":            //no module v

                    io.parityVer = 0x0;
                    io.delayVer = 0x0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0x0;
                    io.modbusFormatVer = 0x0;
                    break;

                case "7026":                     //no module v

                    io.parityVer = 0x0;
                    io.delayVer = 0x0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0x0;
                    io.modbusFormatVer = 0x0;
                    break;

                case "7028":                        //no module v

                    io.parityVer = 0x0;
                    io.delayVer = 0x0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0x0;
                    io.modbusFormatVer = 0x0;
                    break;

                case "7028D":

                    io.parityVer = 0x0;
                    io.delayVer = 0x0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0x0;
                    io.modbusFormatVer = 0x0;
                    break;

                case "7033":        //no module v
                case "7033D":

                    // These are the same parity and delay thresholds as 7013, but without WDT and
                    // without the aiSampleRateVer assignment, which keeps its earlier value for
                    // these IDs.
                    io.parityVer = 0xB107;
                    io.delayVer = 0xB200;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;

                case "7080":
                case "7080B":
                case "7080BD":
                case "7080D":
                    // Parity 0xA203 (41475) and delay 0xA204 (41476) differ by one. WDT then needs
                    // 0xB206 (45574), so the three flags switch on at three different versions.
                    io.parityVer = 0xA203;
                    io.delayVer = 0xA204;
                    io.diReverseVer = -1;
                    // The WDT threshold is B-prefixed while parity and delay are A-prefixed. The B
                    // value, 0xB206 (45574), is numerically higher, so WDT needs the newer
                    // version.
                    io.WDTVer = 0xB206;
                    io.modbusFormatVer = -1;
                    break;

                case "7083":        //新舊協議不相同 所以parity與delay為-1
                case "7083B":
                case "7083BD":
                case "7083D":

                    // All thresholds are -1, so every setting in this method is hidden for these
                    // IDs regardless of version.
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;

                case "7084":      //no module v

                    // WDT is hidden, but parity and delay are offered from version 0. The Modbus
                    // threshold of 0 keeps Modbus format hidden as well.
                    io.parityVer = 0x0;
                    io.delayVer = 0x0;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;    // not support
                    io.modbusFormatVer = 0x0;
                    break;

                case "7088":        //no module v
                case "7088D":

                    // WDT is offered here from version 0, unlike the 708816 case that follows,
                    // which hides it while keeping the same parity and delay values.
                    io.parityVer = 0x0;
                    io.delayVer = 0x0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0x0;
                    io.modbusFormatVer = -1;
                    break;

                case "708816":      //no module v

                    io.parityVer = 0x0;
                    io.delayVer = 0x0;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;     // not support
                    io.modbusFormatVer = -1;
                    break;


                // M-7000/DLxxx/I-7000/PIRxxx series
                case "2004":         //no module v

                    // The 2004 and 201816 cases hold the same values in separate bodies. They
                    // offer parity and delay from version 0 and nothing else among the five
                    // thresholds set here.
                    io.parityVer = 0x0;
                    io.delayVer = 0x0;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;     // not support
                    io.modbusFormatVer = -1;
                    break;

                case "201816":     //no module v

                    io.parityVer = 0x0;
                    io.delayVer = 0x0;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;     // not support
                    io.modbusFormatVer = -1;
                    break;

                case "2060":      //no module v

                    // This ID reverses the usual pattern. Parity and delay are hidden, WDT is
                    // offered from version 0, and diReverseVer is 0.
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = 0x0;
                    io.WDTVer = 0x0;
                    io.modbusFormatVer = -1;
                    break;

                case "601816":    //no module v

                    // These are the same values as 2004 except for modbusFormatVer 0 instead of
                    // -1. Both fail the Modbus check, so the flags end up the same.
                    io.parityVer = 0x0;
                    io.delayVer = 0x0;
                    io.diReverseVer = -1;
                    io.WDTVer = -1; // not support
                    io.modbusFormatVer = 0x0;
                    break;

                case "608532":    //no module v

                    io.parityVer = 0x0;
                    io.delayVer = 0x0;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    // This sets the flag directly. The DI-filter check at the end of the method
                    // assigns hasDIFilter again from diFilterVer when that threshold is positive,
                    // and otherwise keeps the flag set for this ID.
                    io.module.hasDIFilter = true;
                    break;

                case "608832":

                    // Unlike 608532, this case does not set hasDIFilter, and it offers WDT from
                    // version 0.
                    io.parityVer = 0x0;
                    io.delayVer = 0x0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0x0;
                    io.modbusFormatVer = -1;
                    break;

                case "tAD2":
                case "tAD5":
                case "tAD5C":
                case "tAD8":
                case "tAD8C":
                case "tTH8":
                case "M2004":
                case "M2017":
                case "iSN104":

                    // All nine IDs of this case share one body. They offer parity and delay from
                    // version 0, hide WDT, and hide Modbus format because its threshold is 0.
                    io.parityVer = 0x0;
                    io.delayVer = 0x0;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = 0x0;
                    break;

                case "tAD4P2C2":

                    // Unlike the group above, this ID gets WDT from version 0 and diReverseVer 0,
                    // while Modbus format stays hidden.
                    io.parityVer = 0x0;
                    io.delayVer = 0x0;
                    io.diReverseVer = 0x0;
                    io.WDTVer = 0x0;
                    io.modbusFormatVer = -1;
                    break;

                case "tC8":
                case "tP2POR2":
                case "tP2R2":
                case "tP3POR3":
                case "tP3R3":
                case "tP4A4":
                case "tP4C4":
                case "tP8":
                case "tPD3R3":
                case "tPDW8":
                case "tR5":
                case "tSL-P4R1":
                case "tSL-PA4R1":
                case "SL-P6R1-WF":
                case "SL-P6R1":

                    // All fifteen IDs here offer parity, delay and WDT from any non-negative
                    // version and never offer Modbus format.
                    io.parityVer = 0x0;
                    io.delayVer = 0x0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0x0;
                    io.modbusFormatVer = -1;
                    break;

                case "XV107":
                case "XV110":
                case "XV116":
                case "XV303":

                    // In the three XV groups, parity is -1 and delay is 0, so delay time is the
                    // only one of those two ever offered. The groups differ only in diReverseVer
                    // and modbusFormatVer, and the 0 Modbus value in the last group still fails
                    // its check.
                    io.parityVer = -1;
                    io.delayVer = 0x0;
                    io.diReverseVer = 0x0;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;

                case "XV111":
                case "XV119":
                case "XV484":

                    io.parityVer = -1;
                    io.delayVer = 0x0;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;

                case "XV306":
                case "XV307":
                case "XV308":
                case "XV310":

                    io.parityVer = -1;
                    io.delayVer = 0x0;
                    io.diReverseVer = 0x0;
                    io.WDTVer = -1;
                    io.modbusFormatVer = 0x0;
                    break;

                case "Z2017C":
                case "Z2018":
                case "ZT-2005-C1":
                case "ZT-2005-C8":
                case "ZT-2015":
                case "ZT-2017":
                case "ZT-2017C":
                case "ZT-2018":

                    // Every threshold except Modbus is -1, and Modbus at 0 also fails. None of the
                    // five features set here is offered for these eight IDs.
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    // Modbus format is 0 here, which the "> 0" check treats as unsupported.
                    io.modbusFormatVer = 0x0;
                    break;

                case "Z2024":

                    // Parity and WDT are offered from version 0 and delay is hidden. The Modbus
                    // threshold of 0 keeps Modbus format hidden too.
                    io.parityVer = 0x0;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = 0x0;
                    io.modbusFormatVer = 0x0;
                    break;

                case "Z2026":
                case "ZT-2024":

                    // Only WDT can pass for these two IDs, because parity and delay are -1 and
                    // Modbus at 0 fails.
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = 0x0;
                    io.modbusFormatVer = 0x0;
                    break;

                case "tZT-P4C4":
                case "ZT-2026":
                case "ZT-2042":
                case "ZT-2043":
                case "ZT-2052":
                case "ZT-2053":
                case "ZT-2055":
                case "ZT-2060":

                    // The result matches the case above, WDT only. modbusFormatVer is -1 here
                    // instead of 0, which makes no difference to hasModbusEngineer.
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = 0x0;
                    io.modbusFormatVer = -1;
                    break;

                case "DL10":

                    // Parity is offered from version 0, delay and WDT are hidden, and the Modbus
                    // threshold of 0 fails its check, so parity is the only one of the five
                    // features offered.
                    io.parityVer = 0x0;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = 0x0;
                    break;

                // Wi-Fi IoT Logic Box
                case "DL-301-BLE":
                // Every label from here down to the hybrid IDs falls through to the single body
                // before the next break, so all of them get identical thresholds. A new ID placed
                // anywhere in this run inherits those values without further code.
                case "DL-301-WF-IP65":
                case "DL-301-WF":
                case "DL-302-BLE-IP65":
                case "DL-302-BLE":
                case "DL-302-WF-IP65":
                case "DL-302-WF":
                case "DL-303-BLE":
                case "DL-303-WF-IP65":
                case "DL-303-WF":

                // WISE-510 General Purpose Wi-Fi IoT Transmitter
                case "LC101":
                case "LC101H":
                case "LC102":
                case "LC102H":
                case "LC103":
                case "LC104":
                case "LC131":

                // WISE-520 Water Pressure IoT Transmitter
                case "LC221":
                case "LC223":
                case "LC291":

                // WISE-530E Tank Level Meter
                case "LC305":

                // Wi-Fi Common Module Embedded Controller
                case "CL-201-WF":
                case "CL-202-WF":
                case "CL-203-WF":
                case "CL-204-WF":
                case "CL-205-WF":
                case "CL-206-WF":
                case "CL-207-WF":
                case "CL-208-WF":
                case "CL-210-WF":
                case "CL-211-WF":
                case "CL-212-WF":
                case "CL-213-WF":
                case "CL201":
                case "CL201E":
                case "CL201WF":
                case "CL202":
                case "CL202E":
                case "CL202WF":
                case "CL203":
                case "CL203E":
                case "CL203WF":
                case "CL204":
                case "CL204E":
                case "CL204WF":
                case "CL205":
                case "CL205E":
                case "CL205WF":
                case "CL206":
                case "CL206E":
                case "CL206WF":
                case "CL207":
                case "CL207E":
                case "CL207WF":
                case "CL208":
                case "CL208E":
                case "CL208WF":
                case "CL210":
                case "CL210E":
                case "CL210WF":
                case "CL211":
                case "CL211E":
                case "CL211WF":
                case "CL212":
                case "CL212E":
                case "CL212WF":
                case "CL213":
                case "CL213E":
                case "CL213EWF":
                case "CL213WF":

                // DL-300
                case "DL1020":
                case "DL1021":
                case "DL1022":
                case "DL1023":
                case "DL1038":
                case "DL110":
                case "DL110E":
                case "DL120":
                case "DL120E":
                case "DL301":
                case "DL301BLE":
                case "DL301BLEIP65":
                case "DL301IP65":
                case "DL301WF":
                case "DL301WFIP65":
                case "DL302":
                case "DL302BLE":
                case "DL302BLEIP65":
                case "DL302IP65":
                case "DL302WF":
                case "DL302WFIP65":
                case "DL303":
                case "DL303BLE":
                case "DL303BLEIP65":
                case "DL303IP65":
                case "DL303WF":
                case "DL303WFIP65":

                case "iSN-201-WF":
                case "iSN-301-WF":
                case "iSN101":
                case "iSN201":
                case "iSN201E":
                case "iSN201WF":
                case "iSN301":
                case "iSN301E":
                case "iSN301WF":

                // I-7000
                case "M-6026U-32":
                case "DDC6026":
                case "tDA1P1R1":

                // PIR-530E Human Detecting IoT Transmitter
                case "PIR-230-WF":
                case "PIR-231-WF":

                // PIR-531E Multi-Sensor IoT Transmitter
                case "PIR130":

                // PIR-530E Human Detecting IoT Transmitter
                case "PIR230":

                // PIR-530E Human Detecting IoT Transmitter
                case "PIR230E":

                // PIR-530E Human Detecting IoT Transmitter
                case "PIR230EWF":
                case "PIR230WF":

                // PIR-531E Multi-Sensor IoT Transmitter
                case "PIR231":

                // PIR-531E Multi-Sensor IoT Transmitter
                case "PIR231E":

                // PIR-531E Multi-Sensor IoT Transmitter
                case "PIR231EWF":
                case "PIR231WF":

                // Hybrid Type
                case "SC4104":
                case "SC6104":

                    // Parity, delay and WDT are offered for any non-negative version. Modbus
                    // format is 0, so it is not offered.
                    io.parityVer = 0x0;
                    io.delayVer = 0x0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0x0;
                    io.modbusFormatVer = 0x0;
                    break;


                // I-87K
                case "87002":

                    // This ID sets diReverseVer to 0 along with parity, delay and WDT, all offered
                    // from version 0. Modbus format is hidden.
                    io.parityVer = 0x0;
                    io.delayVer = 0x0;
                    io.diReverseVer = 0x0;
                    io.WDTVer = 0x0;
                    io.modbusFormatVer = -1;
                    break;

                case "87004":

                    // Parity and delay from version 0 are the only features offered. WDT and
                    // Modbus format are -1.
                    io.parityVer = 0x0;
                    io.delayVer = 0x0;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;

                case "87005":

                    io.parityVer = 0x0;
                    io.delayVer = 0x0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0x0;
                    io.modbusFormatVer = -1;
                    break;

                case "87013":

                    // These are the same parity and delay thresholds as the 7013 case, but
                    // aiSampleRateVer is not written, so that threshold keeps its earlier value
                    // for this ID.
                    io.parityVer = 0xB107;
                    io.delayVer = 0xB200;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;     // not support
                    io.modbusFormatVer = -1;
                    break;

                case "87015":

                    io.parityVer = 0xB202;
                    io.delayVer = 0xB206;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;

                case "87015P":

                    // This ID keeps the 0xB202 parity threshold of 87015 but hides delay time at
                    // any version.
                    io.parityVer = 0xB202;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;

                case "87016":

                    io.parityVer = 0x0;
                    io.delayVer = 0x0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0x0;
                    io.modbusFormatVer = -1;
                    break;

                case "87017":

                    // The 87017 cases each repeat parity 0xB206 and delay 0xB301 in separate
                    // bodies. None of them writes a Modbus threshold above -1 or any
                    // moduleToChTypeCodeVer, so 87017R does not get the channel-type-code
                    // threshold that 7017R gets.
                    io.parityVer = 0xB206;
                    io.delayVer = 0xB301;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;

                case "87017A5":

                    io.parityVer = 0xB206;
                    io.delayVer = 0xB301;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;     // not support
                    io.modbusFormatVer = -1;
                    break;

                case "87017D":

                    io.parityVer = 0xB206;
                    io.delayVer = 0xB301;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;

                case "87017E5":

                    io.parityVer = 0xB206;
                    io.delayVer = 0xB301;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;     // not support
                    io.modbusFormatVer = -1;
                    break;

                case "87017ML":

                    io.parityVer = 0xB206;
                    io.delayVer = 0xB301;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;     // not support
                    io.modbusFormatVer = -1;
                    break;

                case "87017R":

                    io.parityVer = 0xB206;
                    io.delayVer = 0xB301;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;     // not support
                    io.modbusFormatVer = -1;
                    break;

                case "87017RC":

                    io.parityVer = 0xB206;
                    io.delayVer = 0xB301;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;     // not support
                    io.modbusFormatVer = -1;
                    break;

                case "87017RM":

                    io.parityVer = 0xB206;
                    io.delayVer = 0xB301;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;     // not support
                    io.modbusFormatVer = -1;
                    break;

                case "87017RMS":

                    io.parityVer = 0xB206;
                    io.delayVer = 0xB301;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;     // not support
                    io.modbusFormatVer = -1;
                    break;

                case "87017Z":

                    io.parityVer = 0xB206;
                    io.delayVer = 0xB301;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;     // not support
                    io.modbusFormatVer = -1;
                    break;

                case "87018":
                case "87018P":
                case "87018PW":
                case "87018R":
                case "87018Z":

                    // Delay is fixed at 0xB306 with no useProtocol test. An 87018 at 0xB300 gets
                    // parity but not delay, whereas a 7018 with useProtocol 1 at the same version
                    // gets both. 87018R also gets no thermoOpenVer.
                    io.parityVer = 0xB209;
                    io.delayVer = 0xB306;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;     // not support
                    io.modbusFormatVer = -1;
                    break;

                case "87019":
                case "87019P":
                case "87019R":
                case "87019Z":

                    // The 87019 IDs use the 87017 thresholds, 0xB206 and 0xB301, not the 0xB301
                    // and 0xB305 or 0xB201 pair of the 7019 case.
                    io.parityVer = 0xB206;
                    io.delayVer = 0xB301;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;     // not support
                    io.modbusFormatVer = -1;
                    break;

                case "87022":

                    // Parity starts at 0xA105 (41221) and delay at 0xA106 (41222), and WDT is
                    // offered from version 0. The 87026 case below repeats these values.
                    io.parityVer = 0xA105;
                    io.delayVer = 0xA106;
                    io.diReverseVer = -1;
                    io.WDTVer = 0x0;
                    io.modbusFormatVer = -1;
                    break;

                case "87024":
                case "87024D":
                case "87024C":

                    // Parity and delay share 0xA108 here. The 7024 case uses the same parity value
                    // but splits delay and WDT on useProtocol, which these IDs do not read.
                    io.parityVer = 0xA108;
                    io.delayVer = 0xA108;
                    io.diReverseVer = -1;
                    io.WDTVer = 0x0;
                    io.modbusFormatVer = -1;
                    break;

                case "87024U":

                    io.parityVer = 0x0;
                    io.delayVer = 0x0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0x0;
                    io.modbusFormatVer = -1;
                    // batteryBackupVer is assigned only by this case and "87028U". Every other ID
                    // keeps the value io already held.
                    io.batteryBackupVer = 0xA202;
                    break;

                case "87026":
                    io.parityVer = 0xA105;
                    io.delayVer = 0xA106;
                    io.diReverseVer = -1;
                    io.WDTVer = 0x0;
                    io.modbusFormatVer = -1;
                    break;
                // Unlike 87026, the P model offers parity and delay from version 0 instead of from
                // 0xA105 and 0xA106.
                case "87026P":

                    io.parityVer = 0x0;
                    io.delayVer = 0x0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0x0;
                    io.modbusFormatVer = -1;
                    break;

                case "87028C":
                case "87028CD":

                    // Parity, delay and WDT are offered from version 0. No battery threshold is
                    // written, so batteryBackupVer keeps its prior value for these IDs.
                    io.parityVer = 0x0;
                    io.delayVer = 0x0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0x0;
                    io.modbusFormatVer = -1;
                    break;

                case "87028U":

                    io.parityVer = 0x0;
                    io.delayVer = 0x0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0x0;
                    io.modbusFormatVer = -1;
                    // With a battery threshold of 0xA202 (41474), an 87028U at 0xA201 is offered
                    // parity, delay and WDT but no battery backup.
                    io.batteryBackupVer = 0xA202;
                    break;

                case "87028V":

                    io.parityVer = 0x0;
                    io.delayVer = 0x0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0x0;
                    io.modbusFormatVer = -1;
                    break;

                case "87028V2":     // new

                    io.parityVer = 0x0;
                    io.delayVer = 0x0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0x0;
                    // Unlike "87028V", Modbus format is 0 here, which still fails the "> 0" check,
                    // so the two models end up with the same Modbus result.
                    io.modbusFormatVer = 0x0;
                    break;

                case "87037":

                    // The cases from 87037 through 87069 all use parity 0xA109 (41225) and delay
                    // 0xA201 (41473), so a version such as 0xA150 offers parity without delay.
                    // They differ only in whether WDT is 0 or -1.
                    io.parityVer = 0xA109;
                    io.delayVer = 0xA201;
                    io.diReverseVer = -1;
                    io.WDTVer = 0x0;
                    io.modbusFormatVer = -1;
                    break;

                case "87040":

                    io.parityVer = 0xA109;
                    io.delayVer = 0xA201;
                    io.diReverseVer = -1;
                    io.WDTVer = 0x0;
                    io.modbusFormatVer = -1;
                    break;

                case "87041":

                    // WDT is -1 here, while the neighbouring 87040 and 87042 cases offer it from
                    // version 0 with the same parity and delay thresholds.
                    io.parityVer = 0xA109;
                    io.delayVer = 0xA201;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;

                case "87042":

                    io.parityVer = 0xA109;
                    io.delayVer = 0xA201;
                    io.diReverseVer = -1;
                    io.WDTVer = 0x0;
                    io.modbusFormatVer = -1;
                    break;

                case "87046":
                case "87046W":

                    io.parityVer = 0xA109;
                    io.delayVer = 0xA201;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;

                case "87051":

                    io.parityVer = 0xA109;
                    io.delayVer = 0xA201;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;

                case "87052":

                    io.parityVer = 0xA109;
                    io.delayVer = 0xA201;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;

                case "87053":
                case "87053A5":
                case "87053E5":
                case "87053ML":

                    io.parityVer = 0xA109;
                    io.delayVer = 0xA201;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;

                case "87054":

                    io.parityVer = 0xA109;
                    io.delayVer = 0xA201;
                    io.diReverseVer = -1;
                    io.WDTVer = 0x0;
                    io.modbusFormatVer = -1;
                    break;

                case "87055":

                    io.parityVer = 0xA109;
                    io.delayVer = 0xA201;
                    io.diReverseVer = -1;
                    io.WDTVer = 0x0;
                    io.modbusFormatVer = -1;
                    break;

                case "87057":

                    io.parityVer = 0xA109;
                    io.delayVer = 0xA201;
                    io.diReverseVer = -1;
                    io.WDTVer = 0x0;
                    io.modbusFormatVer = -1;
                    break;

                case "87058":

                    io.parityVer = 0xA109;
                    io.delayVer = 0xA201;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;

                case "87059":

                    io.parityVer = 0xA109;
                    io.delayVer = 0xA201;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;

                case "87061":

                    io.parityVer = 0xA109;
                    io.delayVer = 0xA201;
                    io.diReverseVer = -1;
                    io.WDTVer = 0x0;
                    io.modbusFormatVer = -1;
                    break;

                case "87063":

                    io.parityVer = 0xA109;
                    io.delayVer = 0xA201;
                    io.diReverseVer = -1;
                    io.WDTVer = 0x0;
                    io.modbusFormatVer = -1;
                    break;

                case "87064":

                    io.parityVer = 0xA109;
                    io.delayVer = 0xA201;
                    io.diReverseVer = -1;
                    io.WDTVer = 0x0;
                    io.modbusFormatVer = -1;
                    break;

                case "87065":

                    io.parityVer = 0xA109;
                    io.delayVer = 0xA201;
                    io.diReverseVer = -1;
                    io.WDTVer = 0x0;
                    io.modbusFormatVer = -1;
                    break;

                case "87066":

                    io.parityVer = 0xA109;
                    io.delayVer = 0xA201;
                    io.diReverseVer = -1;
                    io.WDTVer = 0x0;
                    io.modbusFormatVer = -1;
                    break;

                case "87068":

                    io.parityVer = 0xA109;
                    io.delayVer = 0xA201;
                    io.diReverseVer = -1;
                    io.WDTVer = 0x0;
                    io.modbusFormatVer = -1;
                    break;

                case "87069":

                    io.parityVer = 0xA109;
                    io.delayVer = 0xA201;
                    io.diReverseVer = -1;
                    io.WDTVer = 0x0;
                    io.modbusFormatVer = -1;
                    break;

                case "87082":

                    // 0xB203 and 0xB204 differ by one, so a module at exactly 0xB203 is offered
                    // parity only. WDT and Modbus format are hidden at every version.
                    io.parityVer = 0xB203;
                    io.delayVer = 0xB204;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;     // not support
                    io.modbusFormatVer = -1;
                    break;

                case "87084":

                    // Parity and delay are offered from version 0 and nothing else. The 87088 case
                    // that follows holds the same values.
                    io.parityVer = 0x0;
                    io.delayVer = 0x0;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;

                case "87088":

                    io.parityVer = 0x0;
                    io.delayVer = 0x0;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;

                case "87089":

                    // Every threshold is -1, so none of the five features set here is offered for
                    // this ID.
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;

                case "87211":

                    // WDT, offered from version 0, is the only feature that can pass for this ID.
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = 0x0;
                    io.modbusFormatVer = -1;
                    break;

                case "87H17":

                    // These are the same thresholds as the 7H17 case, parity and delay from
                    // version 0 with WDT and Modbus format hidden.
                    io.parityVer = 0x0;
                    io.delayVer = 0x0;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;

                case "97015":             //no module v

                    // The cases from 97015 through 97019 each offer parity and delay from version
                    // 0 and hide WDT and Modbus format.
                    io.parityVer = 0x0;
                    io.delayVer = 0x0;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;     // not support
                    io.modbusFormatVer = -1;
                    break;

                case "97017Z":

                    io.parityVer = 0x0;
                    io.delayVer = 0x0;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;     // not support
                    io.modbusFormatVer = -1;
                    break;

                case "97018":            //no module v

                    io.parityVer = 0x0;
                    io.delayVer = 0x0;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;     // not support
                    io.modbusFormatVer = -1;
                    break;

                case "97018Z":

                    io.parityVer = 0x0;
                    io.delayVer = 0x0;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;     // not support
                    io.modbusFormatVer = -1;
                    break;

                case "97019":       // no module v

                    io.parityVer = 0x0;
                    io.delayVer = 0x0;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;

                case "97024":
                case "97024U":      // no module v
                case "97028":
                case "97028U":


                    // These four IDs also get WDT from version 0, and the Modbus threshold of 0
                    // still fails the "> 0" check.
                    io.parityVer = 0x0;
                    io.delayVer = 0x0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0x0;
                    io.modbusFormatVer = 0x0;
                    break;

                case "SOE-P16R4":
                case "WDT03":
                case "Z2015":
                case "Z2017":
                case "8430":
                case "8431":
                case "8441":
                case "8810":
                case "8811":
                case "8830":
                case "8831":
                case "8841":
                case "8KE4":
                case "8KE8":
                case "ET-87P4":
                case "ET-87P8":
                case "iP-8411":
                case "iP-8441":
                case "iP-8811":
                case "iP-8841":
                case "RU-87P1":
                case "RU-87P2":
                case "RU-87P4":
                case "RU-87P8":
                case "USB-87P1":
                case "USB-87P2":
                case "USB-87P4":
                case "USB-87P8":
                case "8012":
                case "8014":
                case "8014C":
                case "8017":
                case "8017C":
                case "8017D":
                case "8017H":
                case "8017HS":
                case "8017H_HS":
                case "8024":
                case "8026":
                case "8037":
                case "8037W":
                case "8040":
                case "8040P":
                case "8041":
                case "8041A":
                case "8042":
                case "8046":
                case "8048":
                case "8050":
                case "8051":
                case "8052":
                case "8053":
                case "8053P":
                case "8054":
                case "8055":
                case "8056":
                case "8057":
                case "8058":
                case "8060":
                case "8063":
                case "8064":
                case "8068":
                case "8069":
                case "8080":
                case "8084":
                case "8088":
                case "8093":

                    // All thresholds are -1, so none of these settings are offered for this group.
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;

                case "DGW521":
                case "8112":
                case "8114":
                case "8142":
                case "8144":
                case "8172":
                case "8174":
                case "9012":
                case "9014":
                case "9014C":
                case "9017-15":
                case "9017":
                case "9017C-15":
                case "9037":
                case "9040":
                case "9041":
                case "9053":
                case "9054":
                case "9057":
                case "9058":
                case "9064":
                case "9093":
                case "9172":
                case "9174":

                    // Every ID in this case gets parity and delay from version 0 and nothing else
                    // among the five thresholds.
                    io.parityVer = 0x0;
                    io.delayVer = 0x0;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;

                case "9024":
                case "9024U":
                case "9028":
                case "9028U":

                    // The values match the 97024 group: parity, delay and WDT from version 0, with
                    // Modbus format hidden.
                    io.parityVer = 0x0;
                    io.delayVer = 0x0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0x0;
                    io.modbusFormatVer = 0x0;
                    break;

                // Nothing is reset for an unknown ID. The checks below run on the thresholds io
                // already holds.
                default:
                    break;

            };

            // Remote端的功能設定資訊於flash中   
            if (io.module.ru87K)
            {
                // Modules flagged ru87K skip every version check and have these features switched
                // off. The switch results for them are not used by the checks below.
                io.hasParity = false;
                io.hasDelayTime = false;
                io.hasModbusEngineer = false;
                io.hasModuleToChTypeCode = false;
                io.hasThermoOpen = false;
                io.hasBatteryBackpu = false;
                // This return skips every check below, so hasWDT and io.module.hasDIFilter are not
                // assigned for these modules and keep the values they had before the call.
                return;
            }

            // 7000, 87k, RSM series
            if (io.parityVer >= 0)
            {
                // In offline mode there is no module to query, so the version comes from
                // configHVer. In online mode it comes from hVersion, the version read from the
                // module.
                if (io.isOffline)
                {
                    // This early true is overwritten by every branch below. The final value comes
                    // only from the isRemote and version test.
                    io.hasParity = true;
                    // An offline remote CIO gets parity whenever parityVer is 0 or more, without
                    // comparing configHVer. A -1 threshold still hides it, because the outer sign
                    // test runs first.
                    if (io.isRemote) // RU-87P, RU-87M, USB-87P
                    {
                        io.hasParity = true;
                    }
                    else if (io.module.configHVer >= io.parityVer) // 7000 & 87K
                    {
                        io.hasParity = true;
                    }
                    else
                    {
                        io.hasParity = false;
                    }
                }
                else
                {
                    // This is a plain numeric comparison. For example, hVersion 0xB200 against
                    // parityVer 0xB109 gives true, while 0x0113 against 0xB109 gives false.
                    if (io.module.hVersion >= io.parityVer)
                    {
                        // The online branch does not consult isRemote, so a remote CIO that is
                        // online is judged by hVersion like any other module.
                        io.hasParity = true;
                    }
                    else
                    {
                        io.hasParity = false;
                    }
                }
            }
            else
            {
                // A negative parityVer sets hasParity false whatever the mode or version, so a
                // true value from an earlier call does not survive for an ID that hides parity.
                io.hasParity = false;
            }
            
            //To check has DelayTime  
            if (io.delayVer >= 0)
            {
                if (io.isOffline)
                {
                    // Unlike the parity and WDT blocks, this one has no pre-set true. Every branch
                    // still assigns hasDelayTime.
                    if (io.isRemote) // RU-87P, RU-87M, USB-87P
                    {
                        io.hasDelayTime = true;
                    }
                    else if (io.module.configHVer >= io.delayVer) // 7000 & 87K
                    {
                        io.hasDelayTime = true;
                    }
                    else
                    {
                        io.hasDelayTime = false;
                    }
                }
                else
                {
                    // Online example: a 7041 in user-defined-area mode has delayVer 0xB200, so
                    // hVersion 0xB1FF gives false and 0xB200 gives true.
                    if (io.module.hVersion >= io.delayVer)
                    {
                        io.hasDelayTime = true;
                    }
                    else
                    {
                        io.hasDelayTime = false;
                    }
                }
            }
            else
            {
                // IDs whose case sets delayVer to -1, such as 7011 or 87015P, always reach this
                // branch and end with hasDelayTime false.
                io.hasDelayTime = false;
            }

          //To check has WDT

            if (io.WDTVer >= 0)
            {
                if (io.isOffline)
                {
                    io.hasWDT = true;
                    if (io.isRemote) // RU-87P, RU-87M, USB-87P
                    {
                        io.hasWDT = true;
                    }
                    else if (io.module.configHVer >= io.WDTVer) // 7000 & 87K
                    {
                        io.hasWDT = true;
                    }
                    else
                    {
                        // Offline example: a 7044 with useProtocol 0 has WDTVer 0x200, so a
                        // configured configHVer of 0x1FF leaves hasWDT false and 0x200 sets it
                        // true.
                        io.hasWDT = false;
                    }
                }
                else
                {
                    // Where WDTVer is 0, any hVersion of 0 or more passes, which is how the many
                    // 0-threshold cases offer WDT to every module reporting a non-negative
                    // version.
                    if (io.module.hVersion >= io.WDTVer)
                    {
                        io.hasWDT = true;
                    }
                    else
                    {
                        io.hasWDT = false;
                    }
                }
            }
            else
            {
                io.hasWDT = false;
            }

            //To check has ModbusEngineer
            if (io.modbusFormatVer > 0)
            {
                if (io.isOffline)
                {
                    io.hasModbusEngineer = true;
                    if (io.isRemote) // RU-87P, RU-87M, USB-87P
                    {
                        io.hasModbusEngineer = true;
                    }
                    else if (io.module.configHVer >= io.modbusFormatVer) // 7000 & 87K
                    {
                        // Offline example: 7002 has modbusFormatVer 521, so a configHVer of 0x208
                        // (520) gives false and 0x209 (521) gives true.
                        io.hasModbusEngineer = true;
                    }
                    else
                    {
                        io.hasModbusEngineer = false;
                    }
                }
                else
                {
                    if (io.module.hVersion >= io.modbusFormatVer)
                    {
                        io.hasModbusEngineer = true;
                    }
                    else
                    {
                        io.hasModbusEngineer = false;
                    }
                }
            }
            else
            {
                io.hasModbusEngineer = false;
            }

            //To check has hasModuleToChTypeCode
            if (io.moduleToChTypeCodeVer > 0)
            {
                // moduleToChTypeCodeVer is written only for 7017R and 7018R in the switch, so for
                // other IDs this block works from whatever value io already held. A value of 0 or
                // below gives false.
                if (io.isOffline)
                {
                    io.hasModuleToChTypeCode = true;
                    if (io.isRemote) // RU-87P, RU-87M, USB-87P
                    {
                        io.hasModuleToChTypeCode = true;
                    }
                    else if (io.module.configHVer >= io.moduleToChTypeCodeVer) // 7000 & 87K
                    {
                        io.hasModuleToChTypeCode = true;
                    }
                    else
                    {
                        io.hasModuleToChTypeCode = false;
                    }
                }
                else
                {
                    // For a 7018R online at 0xB405, both this flag and hasThermoOpen become true.
                    // At 0xB404 both are false, because the two thresholds are equal.
                    if (io.module.hVersion >= io.moduleToChTypeCodeVer)
                    {
                        io.hasModuleToChTypeCode = true;
                    }
                    else
                    {
                        io.hasModuleToChTypeCode = false;
                    }
                }
            }
            else
            {
                io.hasModuleToChTypeCode = false;
            }

            //To check has hasThermoOpen
            if (io.thermoOpenVer > 0)
            {
                // thermoOpenVer is written only in the 7018R branch, so other IDs take their
                // result from the value io carried in. A value of 0 or below sends them to the
                // false branch.
                if (io.isOffline)
                {
                    io.hasThermoOpen = true;
                    if (io.isRemote) // RU-87P, RU-87M, USB-87P
                    {
                        io.hasThermoOpen = true;
                    }
                    else if (io.module.configHVer >= io.thermoOpenVer) // 7000 & 87K
                    {
                        io.hasThermoOpen = true;
                    }
                    else
                    {
                        io.hasThermoOpen = false;
                    }
                }
                else
                {
                    if (io.module.hVersion >= io.thermoOpenVer)
                    {
                        io.hasThermoOpen = true;
                    }
                    else
                    {
                        io.hasThermoOpen = false;
                    }
                }
            }
            else
            {
                io.hasThermoOpen = false;
            }

            //To check has hasBatteryBackpu
            if (io.batteryBackupVer > 0)
            {
                if (io.isOffline)
                {
                    io.hasBatteryBackpu = true;
                    if (io.isRemote) // RU-87P, RU-87M, USB-87P
                    {
                        io.hasBatteryBackpu = true;
                    }
                    else if (io.module.configHVer >= io.batteryBackupVer) // 7000 & 87K
                    {
                        // Offline, an 87024U configured at 0xA201 gets false here and one at
                        // 0xA202 gets true. A remote offline CIO gets true without the version
                        // test.
                        io.hasBatteryBackpu = true;
                    }
                    else
                    {
                        io.hasBatteryBackpu = false;
                    }
                }
                else
                {
                    if (io.module.hVersion >= io.batteryBackupVer)
                    {
                        io.hasBatteryBackpu = true;
                    }
                    else
                    {
                        io.hasBatteryBackpu = false;
                    }
                }
            }
            else
            {
                io.hasBatteryBackpu = false;
            }

            //To check has diFilter
            if (io.module.diFilterVer > 0)
            {
                // The threshold read here is on io.module and is written as 0xB300 only by the
                // 7041, 7051, 7052, 7055, 7060 and 7065 cases. Its value for other IDs comes from
                // before the call.
                if (io.isOffline)
                {
                    io.module.hasDIFilter = true;
                    if (io.isRemote) // RU-87P, RU-87M, USB-87P
                    {
                        io.module.hasDIFilter = true;
                    }
                    else if (io.module.configHVer >= io.module.diFilterVer) // 7000 & 87K
                    {
                        io.module.hasDIFilter = true;
                    }
                    else
                    {
                        io.module.hasDIFilter = false;
                    }
                }
                else
                {
                    // Online, hVersion 0xB300 or above gives true for those IDs. A 7052 in
                    // user-defined-area mode at 0xB200 is offered parity and delay but no DI
                    // filter.
                    if (io.module.hVersion >= io.module.diFilterVer)
                    {
                        io.module.hasDIFilter = true;
                    }
                    else
                    {
                        io.module.hasDIFilter = false;
                    }
                }
            }
            else
            {
                // When diFilterVer is 0 or below, the flag is true only for ID 608532 and false
                // for every other ID, which also clears any hasDIFilter value left from earlier.
                io.module.hasDIFilter = io.module.ID == "608532";
            }
        }
    }

}
