/*
 * Works out, from a module's ID string and its version numbers, which configuration features the
 * module offers and which analog input and output type codes it accepts. CheckVersionSupport picks
 * a minimum version for each feature per ID, where a negative value means the feature is never
 * offered. It then turns each minimum into a has-flag by comparing it with module.hVersion when
 * online, or with module.configHVer when offline and local, and finally calls LoadSupportTypeCode.
 * That method fills supportAITypeCode or supportAOTypeCode and their counts, sometimes choosing
 * the list by hVersion. All state lives in the CIO passed in, and the type-code step runs last, so
 * any flag it sets replaces the gated value.
 */
using System;

namespace LANNOTRA
{
    /// <summary>
    /// Holds no fields of its own. Both methods read and write only the CIO handed to them, so
    /// results for one module reach another only if the same CIO object is reused across calls.
    /// </summary>
    public static class ParamenterSupport
    {
        /// <summary>
        /// Expects io.module to be set with a non-null ID. It also expects io.supportedProtocol,
        /// io.useProtocol, io.isOffline, io.isRemote, module.hVersion and module.configHVer to be
        /// filled, because the switch and the gating read them. Each case writes only the
        /// thresholds it names. Any threshold a case skips keeps its earlier value and still takes
        /// part in the gating below. The io is passed by ref but never reassigned; every change
        /// goes through its fields.
        /// </summary>
        public static void CheckVersionSupport(ref CIO io)
        {
            // The logged length reveals characters that a plain print of the ID would hide, such
            // as trailing spaces, which would make every case label below miss. A null ID throws
            // here on the Length access, before the switch is ever reached.
            Document.TLog("Search", "CheckVersionSupport " + io.module.ID + "ID Len=" + io.module.ID.Length);
            // Labels match by exact, case-sensitive string equality, so "7041d" or a padded ID
            // falls to default and leaves every threshold untouched. The convention for every
            // case: a negative threshold switches the feature off, zero switches it on for any
            // version at or above zero, and a positive value is the lowest hVersion or configHVer
            // that still qualifies, inclusive.
            switch (io.module.ID)
            {
                #region 7000系列

                #region 7041
                // The D-suffixed ID shares the plain model's thresholds, a pairing repeated
                // through most groups below. In this family the parity and delay thresholds depend
                // on io.supportedProtocol, while diCnt32Ver and diFilterVer stay fixed whichever
                // branch runs.
                case "7041":
                case "7041D":
                    // A negative supportedProtocol selects the higher pair. Traced online with
                    // hVersion 45400: parity passes because 45400 >= 45321, but delay fails
                    // because 45400 < 45568, so hasParity ends true and hasDelayTime ends false.
                    if (io.supportedProtocol < 0)
                    {
                        io.parityVer = 45321;
                        io.delayVer = 45568;
                    }
                    else
                    {
                        // A supportedProtocol of zero or more selects this much lower pair. Traced
                        // online with hVersion 300: parity passes (300 >= 275) and delay fails
                        // (300 < 512). At hVersion 512 both pass, because the comparison below is
                        // inclusive.
                        io.parityVer = 275;
                        io.delayVer = 512;
                    }
                    // Stored on io.module rather than io; the gating after the switch turns it
                    // into module.support32BitDICounter. The same threshold applies whichever
                    // protocol branch ran above, so online hVersion 45648 or higher always enables
                    // the 32-bit counter for these two IDs.
                    io.module.diCnt32Ver = 45648;
                    // These three -1 values turn off DI reverse, watchdog and modbus format for
                    // this model on every path of the gating, whatever firmware version it reports
                    // and whether or not it is offline.
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    // Only a few families in this block write module.diFilterVer. Families that
                    // skip it, such as 7046 and 7053, leave whatever value it already held, and
                    // module.hasDIFilter then follows that earlier value.
                    io.module.diFilterVer = 45824;
                    break;
                #endregion
                #region 7046
                // Zero thresholds let parity and delay pass for any version at or above zero, so
                // this model needs no protocol split. module.diFilterVer is not written for these
                // IDs, so module.hasDIFilter depends on its prior value.
                case "7046":
                case "7046D":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.module.diCnt32Ver = 45648;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region 7051
                // Same layout as 7041, except that diCnt32Ver is written before the protocol
                // split. The order inside a case doesn't matter, because nothing in a case reads
                // the fields it writes.
                case "7051":
                case "7051D":
                    io.module.diCnt32Ver = 45648;
                    if (io.supportedProtocol < 0)
                    {
                        io.parityVer = 45321;
                        io.delayVer = 45568;
                    }
                    else
                    {
                        // With a non-negative supportedProtocol, parity needs 272 and delay needs
                        // 273. An hVersion of exactly 272 therefore gives hasParity true and
                        // hasDelayTime false.
                        io.parityVer = 272;
                        io.delayVer = 273;
                    }
                    // diReverseVer 0 makes module.hasDIActive true for any version at or above
                    // zero. This differs from 7041 in the same family, where the value is -1.
                    io.diReverseVer = 0;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    io.module.diFilterVer = 45824;
                    break;
                #endregion
                #region 7052
                // Differs from 7041 only in its thresholds. With a negative supportedProtocol,
                // parity needs 45317 rather than 45321, so hVersion 45318 gives parity but still
                // not delay.
                case "7052":
                case "7052D":
                    io.module.diCnt32Ver = 45648;
                    if (io.supportedProtocol < 0)
                    {
                        io.parityVer = 45317;
                        io.delayVer = 45568;
                    }
                    else
                    {
                        // In this branch delay has a lower minimum than parity (336 versus 368).
                        // hVersion 350 therefore yields hasDelayTime true while hasParity stays
                        // false.
                        io.parityVer = 368;
                        io.delayVer = 336;
                    }
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    io.module.diFilterVer = 45824;
                    break;
                #endregion
                #region 7053
                // Unlike 7041, 7051 and 7052, this case writes no module.diFilterVer, so
                // module.hasDIFilter follows whatever value the field held before the call.
                case "7053":
                case "7053D":
                    io.module.diCnt32Ver = 45648;
                    if (io.supportedProtocol < 0)
                    {
                        io.parityVer = 45321;
                        io.delayVer = 45568;
                    }
                    else
                    {
                        // Both thresholds are 512 when supportedProtocol is zero or more, so
                        // parity and delay switch on together at the same firmware version.
                        io.parityVer = 512;
                        io.delayVer = 512;
                    }
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region 7058
                // The negative-protocol pair sits in a lower range than the 7041 family: parity
                // needs 41218 and delay 41219. hVersion 41218 gives parity alone, and 41219 gives
                // both.
                case "7058":
                case "7058D":
                    io.module.diCnt32Ver = 45648;
                    if (io.supportedProtocol < 0)
                    {
                        io.parityVer = 41218;
                        io.delayVer = 41219;
                    }
                    else
                    {
                        io.parityVer = 512;
                        io.delayVer = 512;
                    }
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region 7059
                // Parity matches 7058. The delay threshold in the negative-protocol branch is
                // written as a hex literal.
                case "7059":
                case "7059D":
                    io.module.diCnt32Ver = 45648;
                    if (io.supportedProtocol < 0)
                    {
                        io.parityVer = 41218;
                        // A hex int literal. It is compared against hVersion or configHVer exactly
                        // like the decimal thresholds around it; the notation changes nothing in
                        // the gating.
                        io.delayVer = 0xA130;
                    }
                    else
                    {
                        io.parityVer = 512;
                        io.delayVer = 512;
                    }
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region 7044
                // This family adds a watchdog threshold. It is chosen by io.useProtocol, a
                // different field from the io.supportedProtocol that picks parity and delay, so
                // the two choices can disagree for one module.
                case "7044":
                case "7044D":
                    io.module.diCnt32Ver = 45648;
                    if (io.supportedProtocol < 0)
                    {
                        io.parityVer = 45321;
                        io.delayVer = 45568;
                    }
                    else
                    {
                        io.parityVer = 512;
                        io.delayVer = 512;
                    }
                    // diReverseVer 0, so module.hasDIActive comes out true whenever the compared
                    // version is zero or more.
                    io.diReverseVer = 0;

                    // A useProtocol below zero gives threshold 0, so hasWDT is true for any
                    // non-negative version. Otherwise the threshold is 512, and an hVersion of 500
                    // leaves hasWDT false.
                    if (io.useProtocol < 0)
                        io.WDTVer = 0;
                    else
                        io.WDTVer = 512;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region 7050
                // Four IDs, including the A and AD variants, share one set of thresholds. It
                // matches 7044 except for the parity and delay pair chosen when supportedProtocol
                // is zero or more.
                case "7050":
                case "7050A":
                case "7050AD":
                case "7050D":
                    io.module.diCnt32Ver = 45648;
                    if (io.supportedProtocol < 0)
                    {
                        io.parityVer = 45321;
                        io.delayVer = 45568;
                    }
                    else
                    {
                        // Same pair as 7052 for a non-negative supportedProtocol: 368 for parity
                        // and 336 for delay, so hVersion 350 enables delay only.
                        io.parityVer = 368;
                        io.delayVer = 336;
                    }
                    io.diReverseVer = 0;
                    if (io.useProtocol < 0)
                        io.WDTVer = 0;
                    else
                        io.WDTVer = 512;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region 7054
                // The P variants share the plain model's values. Every threshold except modbus
                // format is zero, so parity, delay, DI reverse and watchdog are on regardless of
                // version or protocol fields.
                case "7054":
                case "7054D":
                case "7054P":
                case "7054PD":
                    io.module.diCnt32Ver = 45648;
                    io.parityVer = 0;
                    io.delayVer = 0;
                    // 00 is an ordinary decimal zero and behaves exactly like 0. The same spelling
                    // recurs in several later cases.
                    io.diReverseVer = 00;
                    io.WDTVer = 00;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region 7055
                // Parity, delay and watchdog all depend on protocol fields here, and diFilterVer
                // is also written, so this family sets more optional thresholds than most.
                case "7055":
                case "7055D":
                    io.module.diCnt32Ver = 45648;
                    if (io.supportedProtocol < 0)
                    {
                        io.parityVer = 45321;
                        io.delayVer = 45568;
                    }
                    else
                    {
                        // With a non-negative supportedProtocol, parity needs 308 and delay 512.
                        // hVersion 400 gives parity without delay.
                        io.parityVer = 308;
                        io.delayVer = 512;
                    }
                    io.diReverseVer = -1;
                    // The WDT threshold is 309 when useProtocol is zero or more, one above the
                    // parity threshold. hVersion 308 therefore gives parity but not the watchdog.
                    if (io.useProtocol < 0)
                        io.WDTVer = 0;
                    else
                        io.WDTVer = 309;
                    io.modbusFormatVer = -1;
                    io.module.diFilterVer = 45824;
                    break;
                #endregion
                #region 705816
                // No protocol dependence here: parity, delay and watchdog are on at any version at
                // or above zero, while DI reverse and modbus format stay off.
                case "705816":
                case "705816D":
                    io.module.diCnt32Ver = 45648;
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 00;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region 705916
                // Identical thresholds to 705816, so both IDs always end with the same flags for
                // the same versions.
                case "705916":
                case "705916D":
                    io.module.diCnt32Ver = 45648;
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 00;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region 7060
                // A non-negative supportedProtocol uses 368 for both parity and delay. A negative
                // one uses the 45321 and 45568 pair seen in 7041.
                case "7060":
                case "7060D":
                    io.module.diCnt32Ver = 45648;
                    if (io.supportedProtocol < 0)
                    {
                        io.parityVer = 45321;
                        io.delayVer = 45568;
                    }
                    else
                    {
                        io.parityVer = 368;
                        io.delayVer = 368;
                    }
                    io.diReverseVer = -1;
                    if (io.useProtocol < 0)
                        io.WDTVer = 0;
                    else
                        io.WDTVer = 512;
                    io.modbusFormatVer = -1;
                    io.module.diFilterVer = 45824;
                    break;
                #endregion
                #region 7063
                // Six IDs, including the A, B and D variants. Parity uses 45316 in the
                // negative-protocol branch, the lowest minimum for parity in this family.
                case "7063":
                case "7063A":
                case "7063AD":
                case "7063B":
                case "7063BD":
                case "7063D":
                    io.module.diCnt32Ver = 45648;
                    if (io.supportedProtocol < 0)
                    {
                        io.parityVer = 45316;
                        io.delayVer = 45568;
                    }
                    else
                    {
                        io.parityVer = 512;
                        io.delayVer = 512;
                    }
                    io.diReverseVer = -1;
                    if (io.useProtocol < 0)
                        io.WDTVer = 0;
                    else
                        io.WDTVer = 512;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region 7065
                // Like 7063, except for the non-negative-protocol pair (544 for both parity and
                // delay) and the extra diFilterVer assignment.
                case "7065":
                case "7065A":
                case "7065AD":
                case "7065B":
                case "7065BD":
                case "7065D":
                    io.module.diCnt32Ver = 45648;
                    if (io.supportedProtocol < 0)
                    {
                        io.parityVer = 45321;
                        io.delayVer = 45568;
                    }
                    else
                    {
                        io.parityVer = 544;
                        io.delayVer = 544;
                    }
                    io.diReverseVer = -1;
                    if (io.useProtocol < 0)
                        io.WDTVer = 0;
                    else
                        io.WDTVer = 512;
                    io.modbusFormatVer = -1;
                    io.module.diFilterVer = 45824;
                    break;
                #endregion
                #region 7042
                // From here the 7000 groups write neither module.diCnt32Ver nor
                // module.diFilterVer. module.support32BitDICounter and module.hasDIFilter
                // therefore follow whatever those thresholds held before the call.
                case "7042":
                case "7042D":
                    if (io.supportedProtocol < 0)
                    {
                        // With a negative supportedProtocol, parity needs 45318 and delay 45319,
                        // one step apart. hVersion 45318 gives parity alone.
                        io.parityVer = 45318;
                        io.delayVer = 45319;
                    }
                    else
                    {
                        io.parityVer = 512;
                        io.delayVer = 512;
                    }
                    io.diReverseVer = -1;
                    // The WDT choice again uses useProtocol rather than supportedProtocol. With
                    // useProtocol -1 and supportedProtocol 0, parity needs 512 but the watchdog
                    // needs only 0.
                    if (io.useProtocol < 0)
                    {
                        io.WDTVer = 0;
                    }
                    else
                    {
                        io.WDTVer = 512;
                    }
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region 7043
                // Identical thresholds to 7042 in both protocol branches.
                case "7043":
                case "7043D":
                    if (io.supportedProtocol < 0)
                    {
                        io.parityVer = 45318;
                        io.delayVer = 45319;
                    }
                    else
                    {
                        io.parityVer = 512;
                        io.delayVer = 512;
                    }
                    io.diReverseVer = -1;
                    if (io.useProtocol < 0)
                    {
                        io.WDTVer = 0;
                    }
                    else
                    {
                        io.WDTVer = 512;
                    }
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region 7045
                // Same as 7042, except that the non-negative-protocol pair is 272 for both parity
                // and delay.
                case "7045":
                case "7045D":
                    if (io.supportedProtocol < 0)
                    {
                        io.parityVer = 45318;
                        io.delayVer = 45319;
                    }
                    else
                    {
                        io.parityVer = 272;
                        io.delayVer = 272;
                    }
                    io.diReverseVer = -1;
                    if (io.useProtocol < 0)
                    {
                        io.WDTVer = 0;
                    }
                    else
                    {
                        io.WDTVer = 512;
                    }
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region 7061
                // The two thresholds in each branch are equal, so parity and delay always switch
                // on or off together for this model.
                case "7061":
                case "7061D":
                    if (io.supportedProtocol < 0)
                    {
                        io.parityVer = 45568;
                        io.delayVer = 45568;
                    }
                    else
                    {
                        io.parityVer = 512;
                        io.delayVer = 512;
                    }
                    io.diReverseVer = -1;
                    if (io.useProtocol < 0)
                    {
                        io.WDTVer = 0;
                    }
                    else
                    {
                        io.WDTVer = 512;
                    }
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region 7064
                // Identical thresholds to 7061.
                case "7064":
                case "7064D":
                    if (io.supportedProtocol < 0)
                    {
                        io.parityVer = 45568;
                        io.delayVer = 45568;
                    }
                    else
                    {
                        io.parityVer = 512;
                        io.delayVer = 512;
                    }
                    io.diReverseVer = -1;
                    if (io.useProtocol < 0)
                    {
                        io.WDTVer = 0;
                    }
                    else
                    {
                        io.WDTVer = 512;
                    }
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region 7066
                // Uses 45316 for parity under a negative supportedProtocol, like 7063, so hVersion
                // 45400 gives parity without delay.
                case "7066":
                case "7066D":
                    if (io.supportedProtocol < 0)
                    {
                        io.parityVer = 45316;
                        io.delayVer = 45568;
                    }
                    else
                    {
                        io.parityVer = 512;
                        io.delayVer = 512;
                    }
                    io.diReverseVer = -1;
                    if (io.useProtocol < 0)
                    {
                        io.WDTVer = 0;
                    }
                    else
                    {
                        io.WDTVer = 512;
                    }
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region 7067
                // Like 7066, but with 368 for both parity and delay under a non-negative
                // supportedProtocol.
                case "7067":
                case "7067D":
                    if (io.supportedProtocol < 0)
                    {
                        io.parityVer = 45316;
                        io.delayVer = 45568;
                    }
                    else
                    {
                        io.parityVer = 368;
                        io.delayVer = 368;
                    }
                    io.diReverseVer = -1;
                    if (io.useProtocol < 0)
                    {
                        io.WDTVer = 0;
                    }
                    else
                    {
                        io.WDTVer = 512;
                    }
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region 7068
                // Parity and delay are on at any version at or above zero. Unlike the families
                // above, the WDT threshold here is chosen by supportedProtocol, not useProtocol.
                case "7068":
                case "7068D":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    // A supportedProtocol below zero gives WDT threshold 0. Zero or more gives
                    // 512, so hVersion 300 in that case leaves hasWDT false.
                    if (io.supportedProtocol < 0)
                        io.WDTVer = 0;
                    else
                        io.WDTVer = 512;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region 7069
                // Identical to 7068, including the watchdog threshold keyed on supportedProtocol.
                case "7069":
                case "7069D":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    if (io.supportedProtocol < 0)
                        io.WDTVer = 0;
                    else
                        io.WDTVer = 512;
                    io.modbusFormatVer = -1;
                    break;
                #endregion

                #endregion

                #region 7000P系列
                #region 7002
                // The modbus format threshold is a hex literal compared like any decimal value.
                // Parity, delay and watchdog are on at any non-negative version.
                case "7002":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0x209;
                    break;
                #endregion
                #region 7003
                // Identical thresholds to 7002, including the hex modbus format minimum.
                case "7003":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0x209;
                    break;
                #endregion
                #region 7004
                // The watchdog is off, while modbus format is on at any non-negative version.
                case "7004":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = 0;
                    break;
                #endregion
                #region 7004PTO
                // Parity and delay are the only features this ID can get; every other threshold
                // written here is -1.
                case "7004PTO":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region 7005
                // Watchdog and modbus format are both on at any non-negative version, in contrast
                // to 7004.
                case "7005":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                #endregion
                #region 7011
                // Delay is off for this model. Parity needs 45319, so hVersion 45318 leaves
                // hasParity false even though watchdog and modbus format pass at any version.
                case "7011":
                case "7011D":
                    io.parityVer = 45319;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                #endregion
                #region 7011P
                // The P variants copy the 7011 thresholds exactly. LoadSupportTypeCode is where
                // 7011P and 7011 get different lists.
                case "7011P":
                case "7011PD":
                    io.parityVer = 45319;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                #endregion
                #region 7012
                // Four IDs with parity and delay off; the watchdog is the only feature this case
                // can switch on.
                case "7012":
                case "7012D":
                case "7012F":
                case "7012FD":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region 7013
                // The only cases in this method that write aiSampleRateVer are here and 7013P. For
                // every other ID it keeps its prior value, so hasAISampleRate follows whatever was
                // there before.
                case "7013":
                case "7013D":
                    io.parityVer = 45319;
                    io.delayVer = 45568;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    // Online with hVersion 45320, hasAISampleRate comes out false because 45320 <
                    // 45321, while parity passes because 45320 >= 45319.
                    io.aiSampleRateVer = 45321;
                    break;
                #endregion
                #region 7013P
                // Same parity, delay and sample-rate thresholds as 7013. Here watchdog and modbus
                // format are on at any non-negative version instead of off.
                case "7013P":
                case "7013PD":
                    io.parityVer = 45319;
                    io.delayVer = 45568;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    io.aiSampleRateVer = 45321;
                    break;
                #endregion
                #region 7014
                // Same pattern as 7012: parity and delay are off and only the watchdog can be on.
                case "7014":
                case "7014D":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region 7015
                // Parity and modbus format share threshold 45570, and delay needs 45574. hVersion
                // 45572 gives parity and modbus format but not delay.
                case "7015":
                case "7015P":
                    io.parityVer = 45570;
                    io.delayVer = 45574;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = 45570;
                    break;
                #endregion
                #region 7016
                // Four IDs. The P variants share the plain thresholds, and delay sits exactly one
                // above parity.
                case "7016":
                case "7016D":
                case "7016P":
                case "7016PD":
                    io.parityVer = 45318;
                    io.delayVer = 45319;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                #endregion
                #region 7017
                // Twelve IDs share one set of thresholds; only 7017R receives an extra one below.
                case "7017":
                case "7017A5":
                case "7017C":
                case "7017F":
                case "7017FC":
                case "7017HL":
                case "7017RC":
                case "7017mC16":
                case "7017R":    //這一塊支援 TYPE CODE
                case "7017RM":
                case "7017RMS":
                case "7017Z":
                    // Parity needs 45574, delay 45825 and modbus format 45577. Online at hVersion
                    // 45600, parity and modbus format pass while delay fails.
                    io.parityVer = 45574;
                    io.delayVer = 45825;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = 45577;
                    // Only the exact ID 7017R writes moduleToChTypeCodeVer; the other eleven IDs
                    // leave it at its prior value. LoadSupportTypeCode later also sets
                    // hasModuleToChTypeCode directly for 7017R and the RM variants.
                    if (io.module.ID == "7017R")
                        io.moduleToChTypeCodeVer = 45833;
                    break;
                #endregion

                #region 8018 / 8015 / 9018 / 9015 (RTU Only)
                // Eight IDs with everything except modbus format and thermo open turned off.
                // moduleToChTypeCodeVer is written as -1 explicitly, so a value left by an earlier
                // module cannot switch that flag on for these IDs.
                case "8018":
                case "8018-16":
                case "8015":
                case "8015-12":
                case "9018":
                case "9018-16":
                case "9015":
                case "9015-12":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = 0;
                    io.thermoOpenVer = 0;
                    io.moduleToChTypeCodeVer = -1;
                    // This method only ever sets rtuOnly to true, never back to false, so the flag
                    // stays true if it was already true before the call.
                    io.rtuOnly = true;
                    break;
                #endregion


                #region 7018
                // Four IDs. Parity is fixed while delay follows io.useProtocol, and 7018P and
                // 7018R get extra treatment further down.
                case "7018":
                case "7018BL":
                case "7018P":
                case "7018R":
                    io.parityVer = 45577;
                    // The test is below 1, not below 0, so a useProtocol of 0 also takes the
                    // higher delay threshold 45830. A useProtocol of 1 or more gives the lower
                    // 45569.
                    if (io.useProtocol < 1)
                    {
                        io.delayVer = 45830;
                    }
                    else
                    {
                        io.delayVer = 45569;
                    }
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    // 7018P gets modbus format on at any version, while the other three IDs need
                    // 45825.
                    if (io.module.ID == "7018P")
                    { io.modbusFormatVer = 00; }
                    else
                    { io.modbusFormatVer = 45825; }

                    // Thermo open and module-to-channel type code share one threshold for 7018R.
                    // Online at hVersion 46000, both flags come out false because 46000 < 46085.
                    if (io.module.ID == "7018R")
                    {
                        io.thermoOpenVer = 46085;
                        io.moduleToChTypeCodeVer = 46085;
                    }
                    break;
                #endregion
                #region 701816
                // Two IDs with parity, delay and modbus format on at any non-negative version;
                // watchdog and DI reverse stay off.
                case "701816":
                case "701816K":
                    io.parityVer = 00;
                    io.delayVer = 00;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = 00;
                    break;
                #endregion
                #region 7018Z
                // Same parity and delay logic as 7018, with modbus format on at any version and no
                // thermo-open or type-code threshold written.
                case "7018Z":
                    io.parityVer = 45577;
                    if (io.useProtocol < 1)
                    {
                        io.delayVer = 45830;
                    }
                    else
                    {
                        io.delayVer = 45569;
                    }
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = 00;
                    break;
                #endregion
                #region 7019
                // Three IDs. Parity needs 45825, and a useProtocol below 1 raises the delay
                // minimum from 45569 to 45829.
                case "7019":
                case "7019R":
                case "7019Z":
                    io.parityVer = 45825;
                    if (io.useProtocol < 1)
                    {
                        io.delayVer = 45829;
                    }
                    else
                    {
                        io.delayVer = 45569;
                    }
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    // Modbus format needs 45824, one below parity, so hVersion 45824 gives modbus
                    // format without parity.
                    io.modbusFormatVer = 45824;
                    break;
                #endregion

                #region 7021
                // Parity, delay and modbus format are off; only the watchdog can be on for these
                // two IDs.
                case "7021":
                case "7021P":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = -1;
                    break;
                // A separate case from 7021 with wider support: parity, delay, watchdog and modbus
                // format are all on at any non-negative version.
                case "7021A":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                #endregion
                #region 7022
                // One threshold, 45314, gates parity, delay and modbus format together, so all
                // three flags flip at the same firmware version.
                case "7022":
                    io.parityVer = 45314;
                    io.delayVer = 45314;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 45314;
                    break;
                // The A variant drops parity and delay to 0, while modbus format keeps the 45314
                // minimum.
                case "7022A":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 45314;
                    break;
                #endregion

                #region 7024
                // Both delay and watchdog depend on useProtocol here. Below 1, delay needs 41472
                // and the watchdog 0. Otherwise both use 41224, the same as parity, so hVersion
                // 41300 then gives parity, delay and watchdog together.
                case "7024":
                case "7024R":
                case "7024L":
                    io.parityVer = 41224;
                    if (io.useProtocol < 1)
                    {
                        io.delayVer = 41472;
                        io.WDTVer = 0;
                    }
                    else
                    {
                        io.delayVer = 41224;
                        io.WDTVer = 41224;
                    }
                    io.diReverseVer = -1;
                    io.modbusFormatVer = 41224;
                    break;
                #endregion
                #region 7024U
                // Adds a battery-backup threshold. At hVersion 41474 or above, hasBatteryBackpu
                // comes out true online.
                case "7024U":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    io.batteryBackupVer = 41474;
                    break;
                #endregion
                #region 7024UD
                // Identical to 7024U, including the battery-backup minimum.
                case "7024UD":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    io.batteryBackupVer = 41474;
                    break;
                #endregion

                #region 7026
                // batteryBackupVer is written as -1, so a value left from a previous module can't
                // switch hasBatteryBackpu on. DI reverse is on at any version here.
                case "7026":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = 00;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    io.batteryBackupVer = -1;
                    break;
                #endregion
                #region 7028
                // Same as 7026, except that DI reverse is off.
                case "7028":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    io.batteryBackupVer = -1;
                    break;
                #endregion
                #region M2228C M2224C
                // Sets io.hardwareProtocol to true; this method never sets it back to false.
                // Battery backup is on at any non-negative version.
                case "M2228CIS":
                case "M2224CIS":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    io.batteryBackupVer = 0;
                    io.hardwareProtocol = true;
                    break;
                #endregion
                #region M2228C M2224C
                // Same thresholds and hardwareProtocol flag as the CIS variants just above.
                case "M2228CI":
                case "M2224CI":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    io.batteryBackupVer = 0;
                    io.hardwareProtocol = true;
                    break;
                #endregion
                #region 7028D
                // Same thresholds as 7028, with battery backup forced off.
                case "7028D":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    io.batteryBackupVer = -1;
                    break;
                #endregion
                #region 7033
                // Matches 7013's parity and delay thresholds but writes no aiSampleRateVer, so the
                // sample-rate flag follows its prior value.
                case "7033":
                case "7033D":
                    io.parityVer = 45319;
                    io.delayVer = 45568;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                #endregion

                #region 7080
                // Parity needs 41475 and delay 41476, while the watchdog needs 45574, well above
                // both. hVersion 41500 therefore gives parity and delay without the watchdog.
                case "7080":
                case "7080B":
                case "7080BD":
                case "7080D":
                    io.parityVer = 41475;
                    io.delayVer = 41476;
                    io.diReverseVer = -1;
                    io.WDTVer = 45574;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region 7083
                // Every threshold written here is -1, so none of these five flags can come out
                // true for the four 7083 IDs. Flags whose thresholds this case doesn't write still
                // follow their prior values.
                case "7083":
                case "7083B":
                case "7083BD":
                case "7083D":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region 7084
                // Parity, delay and modbus format are on at any version; watchdog and DI reverse
                // are off.
                case "7084":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = 00;
                    break;
                #endregion
                #region 7088
                // Watchdog on and modbus format off, with parity and delay on at any version.
                case "7088":
                case "7088D":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region
                // Parity and delay are the only features that can be on.
                case "708816":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region GPS721
                // The only case that writes gps485Ver. Its minimum, 624, sits above the 512 used
                // for parity and delay, so hVersion 600 gives parity and delay but not the GPS
                // flag.
                case "GPS721":
                    io.parityVer = 512;
                    io.delayVer = 512;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = -1;
                    io.gps485Ver = 624;
                    break;
                #endregion
                #endregion

                #region tiny
                #region
                // The tiny group mostly uses 0 or -1, so these flags depend only on whether the
                // compared version is at least zero.
                case "tAD2":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = 0;
                    break;
                #endregion
                #region
                // All five core features are on at any non-negative version.
                case "tAD4P2C2":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = 0;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                #endregion
                #region
                case "tAD5":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = 0;
                    break;
                #endregion
                #region
                case "tAD5C":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = 0;
                    break;
                #endregion
                #region
                case "tAD8":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = 0;
                    break;
                #endregion
                #region
                case "tAD8C":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = 0;
                    break;
                #endregion
                #region
                // Watchdog on and modbus format off, with DI reverse off.
                case "tC8":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region
                // Same all-zero profile as tAD4P2C2.
                case "tDA1P1R1":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = 0;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                #endregion
                #region
                // DI reverse and watchdog on, modbus format off. The same profile repeats for the
                // tP and tSL IDs that follow.
                case "tP2POR2":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = 0;
                    io.WDTVer = 0;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region
                case "tP2R2":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = 0;
                    io.WDTVer = 0;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region
                case "tP3POR3":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = 0;
                    io.WDTVer = 0;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region
                case "tP3R3":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = 0;
                    io.WDTVer = 0;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region
                case "tP4A4":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = 0;
                    io.WDTVer = 0;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region
                case "tP4C4":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = 0;
                    io.WDTVer = 0;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region
                case "tP8":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = 0;
                    io.WDTVer = 0;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region
                case "tPD3R3":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = 0;
                    io.WDTVer = 0;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region
                case "tPDW8":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = 0;
                    io.WDTVer = 0;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region
                // Unlike the tP IDs around it, DI reverse is off here.
                case "tR5":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region
                case "tSL-P4R1":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = 0;
                    io.WDTVer = 0;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region
                case "tSL-PA4R1":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = 0;
                    io.WDTVer = 0;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region
                // Same thresholds as tAD2.
                case "tTH8":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = 0;
                    break;
                #endregion
                #region
                // Parity and delay are off, while DI reverse and the watchdog are on at any
                // version.
                case "tZT-P4C4":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = 0;
                    io.WDTVer = 0;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region
                // DI reverse is the only feature that can be on for this ID.
                case "SOE-P16R4":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = 0;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #endregion

                #region XV Series
                #region
                // Parity and delay only; every other written threshold is -1.
                case "2004":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region
                // Parity, delay and modbus format are on at any non-negative version.
                case "201816":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = 0;
                    break;
                #endregion
                #region
                // DI reverse and the watchdog are on, while parity and delay are off.
                case "2060":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = 0;
                    io.WDTVer = 0;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region
                case "601816":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = 0;
                    break;
                #endregion
                #region
                case "608532":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    // When module.ru87K is false, the diFilterVer check after the switch assigns
                    // module.hasDIFilter on every path. In that case the final flag for this ID
                    // follows diFilterVer, which this case doesn't write.
                    io.module.hasDIFilter = true;
                    break;
                #endregion
                #region
                case "608832":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region
                case "7H17":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region
                // Sets rtuOnly to true, with watchdog and modbus format on at any version.
                case "DDC6026":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    io.rtuOnly = true;
                    break;
                #endregion
                #region
                // Parity and delay only.
                case "DGW521":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region
                // Same core profile as DDC6026, but rtuOnly isn't written, so it keeps its prior
                // value.
                case "M-6026U-32":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                #endregion
                #region
                // Parity, delay and modbus format are on.
                case "M2004":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = 0;
                    break;
                #endregion
                #region
                case "M2017":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = 0;
                    break;
                #endregion
                #region SL-P6R1
                // Same thresholds as SL-P6R1 below; both spellings need their own label because
                // matching is exact.
                case "SL-P6R1-WF":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region SL-P6R1
                case "SL-P6R1":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region
                // Every threshold written here is off.
                case "WDT03":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region
                // The XV IDs all set rtuOnly. Parity is off while delay is on at any version.
                case "XV107":
                    io.parityVer = -1;
                    io.delayVer = 0;
                    io.diReverseVer = 0;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    io.rtuOnly = true;
                    break;
                #endregion
                #region
                case "XV110":
                    io.parityVer = -1;
                    io.delayVer = 0;
                    io.diReverseVer = 0;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    io.rtuOnly = true;
                    break;
                #endregion
                #region
                // Unlike XV107 and XV110, DI reverse is off here.
                case "XV111":
                    io.parityVer = -1;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    io.rtuOnly = true;
                    break;
                #endregion
                #region
                case "XV116":
                    io.parityVer = -1;
                    io.delayVer = 0;
                    io.diReverseVer = 0;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    io.rtuOnly = true;
                    break;
                #endregion
                #region
                case "XV119":
                    io.parityVer = -1;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    io.rtuOnly = true;
                    break;
                #endregion
                #region
                case "XV303":
                    io.parityVer = -1;
                    io.delayVer = 0;
                    io.diReverseVer = 0;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    io.rtuOnly = true;
                    break;
                #endregion
                #region
                // XV306 through XV310 add modbus format on top of the XV107 profile.
                case "XV306":
                    io.parityVer = -1;
                    io.delayVer = 0;
                    io.diReverseVer = 0;
                    io.WDTVer = -1;
                    io.modbusFormatVer = 0;
                    io.rtuOnly = true;
                    break;
                #endregion
                #region
                case "XV307":
                    io.parityVer = -1;
                    io.delayVer = 0;
                    io.diReverseVer = 0;
                    io.WDTVer = -1;
                    io.modbusFormatVer = 0;
                    io.rtuOnly = true;
                    break;
                #endregion
                #region
                case "XV308":
                    io.parityVer = -1;
                    io.delayVer = 0;
                    io.diReverseVer = 0;
                    io.WDTVer = -1;
                    io.modbusFormatVer = 0;
                    io.rtuOnly = true;
                    break;
                #endregion
                #region
                case "XV310":
                    io.parityVer = -1;
                    io.delayVer = 0;
                    io.diReverseVer = 0;
                    io.WDTVer = -1;
                    io.modbusFormatVer = 0;
                    io.rtuOnly = true;
                    break;
                #endregion
                #region
                // Delay is the only core feature that can be on for this ID.
                case "XV484":
                    io.parityVer = -1;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    io.rtuOnly = true;
                    break;
                #endregion
                #endregion

                #region tiny-6/tiny-8 iP / SL series
                #region
                // Every core feature is off for Z2015, yet LoadSupportTypeCode still gives it a
                // 20-entry type-code list.
                case "Z2015":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region
                case "Z2017":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region
                // Only modbus format is on.
                case "Z2017C":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = 0;
                    break;
                #endregion
                #region
                case "Z2018":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = 0;
                    break;
                #endregion
                #region
                // Parity, watchdog and modbus format are on, and delay is off.
                case "Z2024":
                    io.parityVer = 00;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                #endregion
                #region
                // Watchdog and modbus format are on; parity and delay are off.
                case "Z2026":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                #endregion
                #region tiny-6
                // Modbus format is the only feature on for both ZT-2005 IDs.
                case "ZT-2005-C1":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = 0;
                    break;
                #endregion
                #region tiny-6
                case "ZT-2005-C8":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = 0;
                    break;
                #endregion
                #region tiny-6
                case "ZT-2015":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = 0;
                    break;
                #endregion
                #region tiny-6
                case "ZT-2017":
                    //xvserial use only i/o no parity
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = 0;
                    break;
                #endregion
                #region tiny-6
                case "ZT-2017C":
                    //xvserial use only i/o no parity
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = 0;
                    break;
                #endregion
                #region 
                case "ZT-2018":
                    //xvserial use only i/o no parity
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = 0;
                    break;
                #endregion
                #region
                // Watchdog and modbus format are on, while parity and delay stay off.
                case "ZT-2024":
                    //xvserial use only i/o no parity
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                #endregion
                #region
                // The watchdog alone is on; modbus format is off, unlike ZT-2024.
                case "ZT-2026":
                    //xvserial use only i/o no parity
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region
                case "ZT-2042":
                    //xvserial use only i/o no parity
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region
                case "ZT-2043":
                    //xvserial use only i/o no parity
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region
                case "ZT-2052":
                    //xvserial use only i/o no parity
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region
                case "ZT-2053":
                    //xvserial use only i/o no parity
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region
                case "ZT-2055":
                    //xvserial use only i/o no parity
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region
                case "ZT-2060":
                    //xvserial use only i/o no parity
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #endregion
                #region CL

                #region
                // Four spellings of one model. lowAlmStartCh and hiAlmStartCh are plain values
                // copied onto io; the gating never reads them. These CL and DL cases don't write
                // diCnt32Ver, diFilterVer or the other optional thresholds, so those follow prior
                // values.
                case "CL-201-WF":
                case "CL201":
                case "CL201E":
                case "CL201WF":
                    io.lowAlmStartCh = 1;
                    io.hiAlmStartCh = 0;
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                #endregion


                #region
                case "CL-202-WF":
                case "CL202":
                case "CL202E":
                case "CL202WF":
                    io.lowAlmStartCh = 1;
                    io.hiAlmStartCh = 0;
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                #endregion




                #region
                case "CL-203-WF":
                case "CL203":
                case "CL203E":
                case "CL203WF":
                    // lowAlmStartCh is 2 here, unlike the value 1 used by CL201 and CL202.
                    io.lowAlmStartCh = 2;
                    io.hiAlmStartCh = 0;
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                #endregion

                #region
                case "CL-204-WF":
                case "CL204":
                case "CL204E":
                case "CL204WF":
                    io.lowAlmStartCh = 2;
                    io.hiAlmStartCh = 0;
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                #endregion


                #region
                case "CL-205-WF":
                case "CL205":
                case "CL205E":
                case "CL205WF":
                    io.lowAlmStartCh = 1;
                    io.hiAlmStartCh = 0;
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                #endregion

                #region
                case "CL-206-WF":
                case "CL206":
                case "CL206E":
                case "CL206WF":
                    io.lowAlmStartCh = 1;
                    io.hiAlmStartCh = 0;
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                #endregion

                #region
                case "CL-207-WF":
                case "CL207":
                case "CL207E":
                case "CL207WF":
                    io.lowAlmStartCh = 1;
                    io.hiAlmStartCh = 0;
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                #endregion

                #region
                case "CL-208-WF":
                case "CL208":
                case "CL208E":
                case "CL208WF":
                    io.lowAlmStartCh = 1;
                    io.hiAlmStartCh = 0;
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                #endregion

                #region
                case "CL-210-WF":
                case "CL210":
                case "CL210E":
                case "CL210WF":
                    io.lowAlmStartCh = 1;
                    io.hiAlmStartCh = 0;
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                #endregion

                #region
                case "CL-211-WF":
                case "CL211":
                case "CL211E":
                case "CL211WF":
                    io.lowAlmStartCh = 2;
                    io.hiAlmStartCh = 0;
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                #endregion

                #region
                case "CL-212-WF":
                case "CL212":
                case "CL212E":
                case "CL212WF":
                    io.lowAlmStartCh = 2;
                    io.hiAlmStartCh = 0;
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                #endregion

                #region
                case "CL-213-WF":
                case "CL213":
                case "CL213E":
                case "CL213EWF":
                case "CL213WF":
                    // Five spellings, including CL213EWF; lowAlmStartCh is 3.
                    io.lowAlmStartCh = 3;
                    io.hiAlmStartCh = 0;
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                #endregion

                #region
                case "CL220":
                case "CL220E":
                case "CL220EWF":
                case "CL220WF":
                    io.lowAlmStartCh = 1;
                    io.hiAlmStartCh = 0;
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                #endregion

                #region
                case "CL221":
                case "CL221E":
                case "CL221EWF":
                case "CL221WF":
                    io.lowAlmStartCh = 2;
                    io.hiAlmStartCh = 0;
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                #endregion

                #region
                case "CL222":
                case "CL222E":
                case "CL222EWF":
                case "CL222WF":
                    io.lowAlmStartCh = 2;
                    io.hiAlmStartCh = 0;
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                #endregion

                #region
                case "CL223":
                case "CL223E":
                case "CL223EWF":
                case "CL223WF":
                    io.lowAlmStartCh = 3;
                    io.hiAlmStartCh = 0;
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                #endregion

                #region
                case "CL225":
                case "CL225E":
                case "CL225EWF":
                case "CL225WF":
                    io.lowAlmStartCh = 2;
                    io.hiAlmStartCh = 0;
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                #endregion

                #region
                case "CL228":
                case "CL228E":
                case "CL228EWF":
                case "CL228WF":
                    io.lowAlmStartCh = 2;
                    io.hiAlmStartCh = 0;
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                #endregion

                #region
                case "CL229":
                case "CL229E":
                case "CL229EWF":
                case "CL229WF":
                    // The highest lowAlmStartCh in the CL group, 5.
                    io.lowAlmStartCh = 5;
                    io.hiAlmStartCh = 0;
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                #endregion

                #region
                case "CL250":
                case "CL250E":
                case "CL250EWF":
                case "CL250WF":
                    // Reverses the usual pattern: lowAlmStartCh is 0 and hiAlmStartCh is 1.
                    io.lowAlmStartCh = 0;
                    io.hiAlmStartCh = 1;
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                #endregion
                #endregion

                #region DL

                #region
                // Both alarm start values are 0 for the DL101 IDs.
                case "DL101":
                case "DL101E":
                    io.lowAlmStartCh = 0;
                    io.hiAlmStartCh = 0;
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                #endregion

                #region
                case "DL110":
                case "DL110E":
                    io.lowAlmStartCh = 0;
                    io.hiAlmStartCh = 0;
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                #endregion

                #region
                // Nine spellings, including hyphenated and IP65 forms. Each must be listed
                // separately because matching is exact.
                case "DL-301-BLE":
                case "DL-301-WF-IP65":
                case "DL-301-WF":
                case "DL301":
                case "DL301BLE":
                case "DL301BLEIP65":
                case "DL301IP65":
                case "DL301WF":
                case "DL301WFIP65":
                    io.lowAlmStartCh = 1;
                    io.hiAlmStartCh = 0;
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                #endregion

                #region
                case "DL-302-BLE-IP65":
                case "DL-302-BLE":
                case "DL-302-WF-IP65":
                case "DL-302-WF":
                case "DL302":
                case "DL302BLE":
                case "DL302BLEIP65":
                case "DL302IP65":
                case "DL302WF":
                case "DL302WFIP65":
                    io.lowAlmStartCh = 1;
                    io.hiAlmStartCh = 0;
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                #endregion

                #region
                case "DL-303-BLE":
                case "DL-303-WF-IP65":
                case "DL-303-WF":
                case "DL303":
                case "DL303BLE":
                case "DL303BLEIP65":
                case "DL303IP65":
                case "DL303WF":
                case "DL303WFIP65":
                    io.lowAlmStartCh = 2;
                    io.hiAlmStartCh = 0;
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                #endregion

                #region
                case "DL305":
                case "DL305BLE":
                case "DL305BLEIP65":
                case "DL305IP65":
                case "DL305WF":
                case "DL305WFIP65":
                    io.lowAlmStartCh = 1;
                    io.hiAlmStartCh = 0;
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                #endregion

                #region
                case "DL306":
                case "DL306BLE":
                case "DL306BLEIP65":
                case "DL306IP65":
                case "DL306WF":
                case "DL306WFIP65":
                    io.lowAlmStartCh = 1;
                    io.hiAlmStartCh = 0;
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                #endregion

                #region dl1020
                case "DL1020":
                    io.lowAlmStartCh = 1;
                    io.hiAlmStartCh = 0;
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                #endregion

                #region dl1021
                case "DL1021":
                case "DL1022":
                    io.lowAlmStartCh = 2;
                    io.hiAlmStartCh = 0;
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                #endregion

                #region dl1023
                case "DL1023":
                    io.lowAlmStartCh = 3;
                    io.hiAlmStartCh = 0;
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                #endregion

                #region
                case "DL1028":
                    io.lowAlmStartCh = 2;
                    io.hiAlmStartCh = 0;
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                #endregion

                #region dl1038
                // lowAlmStartCh is 4, the only DL ID with that value.
                case "DL1038":
                    io.lowAlmStartCh = 4;
                    io.hiAlmStartCh = 0;
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                #endregion

                #region dl1050
                // Like CL250, the high alarm start is 1 and the low alarm start is 0.
                case "DL1050":
                    io.lowAlmStartCh = 0;
                    io.hiAlmStartCh = 1;
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                #endregion

                #region dl120
                // Writes no alarm start values, so lowAlmStartCh and hiAlmStartCh keep whatever
                // they held before the call.
                case "DL120":
                case "DL120E":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                #endregion

                #region
                // Twelve IDs spread over four model numbers share one profile.
                case "DLW1100":
                case "DLW1100E":
                case "DLW1100WF":
                case "DLW1120":
                case "DLW1120E":
                case "DLW1120WF":
                case "DLW1220":
                case "DLW1220E":
                case "DLW1200WF":
                case "DLW1243":
                case "DLW1243E":
                case "DLW1243WF":
                    io.lowAlmStartCh = 1;
                    io.hiAlmStartCh = 0;
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                #endregion

                #region
                // Writes neither diReverseVer nor the alarm start values, so module.hasDIActive
                // follows the prior diReverseVer. Delay is off and rtuOnly is set.
                case "DL10":
                    io.parityVer = 0;
                    io.delayVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    io.rtuOnly = true;
                    break;
                #endregion

                #region
                // Same as DL10, except that delay is on at any version.
                case "DL11":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    io.rtuOnly = true;
                    break;
                #endregion

                #endregion

                #region iSN

                #region
                // The iSN IDs share the common profile: parity, delay, watchdog and modbus format
                // on, DI reverse off.
                case "iSN-201-WF":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                #endregion

                #region
                case "iSN-301-WF":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                #endregion

                #region
                case "iSN101":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                #endregion

                #region
                // The only iSN ID with the watchdog off.
                case "iSN104":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = 0;
                    break;
                #endregion

                #region
                case "iSN201":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                #endregion

                #region
                case "iSN201E":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                #endregion

                #region
                case "iSN201WF":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                #endregion

                #region
                case "iSN301":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                #endregion

                #region
                case "iSN301E":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                #endregion

                #region
                case "iSN301WF":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                #endregion

                #endregion

                #region LC

                #region
                // Every LC ID uses the same common profile as the iSN group.
                case "LC101":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                #endregion

                #region
                case "LC101H":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                #endregion

                #region
                case "LC102":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                #endregion

                #region
                case "LC102H":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                #endregion

                #region
                case "LC103":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                #endregion

                #region
                case "LC104":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                #endregion

                #region
                case "LC131":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                #endregion

                #region
                case "LC221":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                #endregion

                #region
                case "LC223":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                #endregion

                #region
                case "LC291":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                #endregion

                #region
                case "LC305":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                #endregion
                #endregion

                #region PIR

                #region
                // The PIR IDs all use the common profile.
                case "PIR-230-WF":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                #endregion

                #region
                case "PIR130":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                #endregion

                #region
                case "PIR230":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                #endregion

                #region
                case "PIR230E":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                #endregion

                #region
                case "PIR230EWF":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                #endregion

                #region
                case "PIR230WF":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                #endregion

                #region
                case "PIR231":
                case "PIR234":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                #endregion

                #region
                case "PIR-231-WF":
                case "PIR-234-WF":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                #endregion

                #region
                case "PIR231E":
                case "PIR234E":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                #endregion

                #region
                case "PIR231EWF":
                case "PIR234EWF":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                #endregion

                #region
                case "PIR231WF":
                case "PIR234WF":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                #endregion

                #endregion

                #region SC

                #region
                // The SC IDs use the common profile too.
                case "SC4104":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                #endregion

                #region
                case "SC6104":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                #endregion

                #endregion

                #region 87K

                #region
                // Start of the 87-prefixed IDs. Their thresholds resemble the 7000 models in
                // places, but module.ru87K, checked after the switch, can clear several flags
                // regardless of these values.
                case "87002":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = 00;
                    io.WDTVer = 0;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region
                case "87004":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region
                case "87005":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region
                // Same parity and delay thresholds as 7013, without the sample-rate threshold.
                // LoadSupportTypeCode gives 87013 its own version-dependent list.
                case "87013":
                    io.parityVer = 45319;
                    io.delayVer = 45568;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region
                case "87015":
                    io.parityVer = 45570;
                    io.delayVer = 45574;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region
                // Delay is off here, unlike 87015.
                case "87015P":
                    io.parityVer = 45570;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region
                // Parity, delay and watchdog are on; modbus format is off.
                case "87016":
                    io.parityVer =0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region
                // The 87017 variants share parity 45574 and delay 45825. Unlike the 7017 group,
                // they keep modbus format off.
                case "87017":
                    io.parityVer = 45574;
                    io.delayVer = 45825;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region
                case "87017A5":
                    io.parityVer = 45574;
                    io.delayVer = 45825;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region
                case "87017D":
                    io.parityVer = 45574;
                    io.delayVer = 45825;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region
                case "87017E5":
                    io.parityVer = 45574;
                    io.delayVer = 45825;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region
                case "87017ML":
                    io.parityVer = 45574;
                    io.delayVer = 45825;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region
                case "87017R":
                    io.parityVer = 45574;
                    io.delayVer = 45825;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region
                case "87017RC":
                    io.parityVer = 45574;
                    io.delayVer = 45825;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region
                case "87017RM":
                    io.parityVer = 45574;
                    io.delayVer = 45825;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region
                case "87017RMS":
                    io.parityVer = 45574;
                    io.delayVer = 45825;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region
                case "87017Z":
                    io.parityVer = 45574;
                    io.delayVer = 45825;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region
                // The 87018 variants use parity 45577 and delay 45830 with no useProtocol split.
                case "87018":
                    io.parityVer = 45577;
                    io.delayVer = 45830;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region
                case "87018P":
                    io.parityVer = 45577;
                    io.delayVer = 45830;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region
                case "87018PW":
                    io.parityVer = 45577;
                    io.delayVer = 45830;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region
                case "87018R":
                    io.parityVer = 45577;
                    io.delayVer = 45830;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region
                case "87018Z":
                    io.parityVer = 45577;
                    io.delayVer = 45830;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region
                // 87019 uses the 87017 thresholds, not the 7019 ones.
                case "87019":
                    io.parityVer = 45574;
                    io.delayVer = 45825;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region
                case "87019P":
                    io.parityVer = 45574;
                    io.delayVer = 45825;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region
                case "87019R":
                    io.parityVer = 45574;
                    io.delayVer = 45825;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region
                case "87019Z":
                    io.parityVer = 45574;
                    io.delayVer = 45825;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region
                // Parity needs 41221 and delay 41222, with the watchdog on at any version.
                case "87022":
                    io.parityVer = 41221;
                    io.delayVer = 41222;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region
                // Parity and delay both need 41224, so they switch on together.
                case "87024":
                    io.parityVer = 41224;
                    io.delayVer = 41224;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region
                case "87024D":
                    io.parityVer = 41224;
                    io.delayVer = 41224;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region
                case "87024C":
                    io.parityVer = 41224;
                    io.delayVer = 41224;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region
                // Battery-backup threshold matching 7024U.
                case "87024U":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = -1;
                    io.batteryBackupVer = 41474;
                    break;
                #endregion
                #region
                case "87026":
                    io.parityVer = 41221;
                    io.delayVer = 41222;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region
                case "87026P":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region
                case "87028C":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region
                case "87028CD":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region
                case "87028U":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = -1;
                    io.batteryBackupVer = 41474;
                    break;
                #endregion
                #region
                case "87028V":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region
                case "87028V2":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                #endregion
                #region
                // Parity 41225 and delay 41473 recur throughout the 870xx digital group. hVersion
                // 41300 gives parity alone.
                case "87037":
                    io.parityVer = 41225;
                    io.delayVer = 41473;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region
                case "87040":
                    io.parityVer = 41225;
                    io.delayVer = 41473;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region
                // The same pair, with the watchdog off.
                case "87041":
                    io.parityVer = 41225;
                    io.delayVer = 41473;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region
                case "87042":
                    io.parityVer = 41225;
                    io.delayVer = 41473;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region
                case "87046":
                    io.parityVer = 41225;
                    io.delayVer = 41473;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region
                case "87046W":
                    io.parityVer = 41225;
                    io.delayVer = 41473;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region
                case "87051":
                    io.parityVer = 41225;
                    io.delayVer = 41473;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region
                case "87052":
                    io.parityVer = 41225;
                    io.delayVer = 41473;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region
                // Adds a diFilterVer of 41476 on io.module. hVersion 41476 gives parity, delay and
                // DI filter together.
                case "87053":
                case "87053P":
                    io.parityVer = 41225;
                    io.delayVer = 41473;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    io.module.diFilterVer = 41476;
                    break;
                #endregion
                #region
                case "87053A5":
                    io.parityVer = 41225;
                    io.delayVer = 41473;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    io.module.diFilterVer = 41476;
                    break;
                #endregion
                #region
                case "87053E5":
                    io.parityVer = 41225;
                    io.delayVer = 41473;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    io.module.diFilterVer = 41476;
                    break;
                #endregion
                #region
                case "87053ML":
                    io.parityVer = 41225;
                    io.delayVer = 41473;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    io.module.diFilterVer = 41476;
                    break;
                #endregion
                #region
                case "87054":
                    io.parityVer = 41225;
                    io.delayVer = 41473;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region
                case "87055":
                    io.parityVer = 41225;
                    io.delayVer = 41473;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region
                case "87057":
                    io.parityVer = 41225;
                    io.delayVer = 41473;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region
                case "87058":
                    io.parityVer = 41225;
                    io.delayVer = 41473;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region
                case "87059":
                    io.parityVer = 41225;
                    io.delayVer = 41473;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region
                case "87061":
                    io.parityVer = 41225;
                    io.delayVer = 41473;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region
                case "87063":
                    io.parityVer = 41225;
                    io.delayVer = 41473;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region
                case "87064":
                    io.parityVer = 41225;
                    io.delayVer = 41473;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region
                case "87065":
                    io.parityVer = 41225;
                    io.delayVer = 41473;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region
                case "87066":
                    io.parityVer = 41225;
                    io.delayVer = 41473;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region
                case "87068":
                    io.parityVer = 41225;
                    io.delayVer = 41473;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region
                case "87069":
                    io.parityVer = 41225;
                    io.delayVer = 41473;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region
                // Parity needs 45571 and delay 45572.
                case "87082":
                    io.parityVer = 45571;
                    io.delayVer = 45572;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region
                case "87084":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region
                case "87088":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region
                // All features off.
                case "87089":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region
                // The watchdog alone is on.
                case "87211":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region
                // Two IDs with every feature off.
                case "87H17":
                case "I-87H17W":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region
                // The 97-prefixed analog IDs use parity and delay 0.
                case "97015":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region
                case "97017Z":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region
                case "97018":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region
                case "97018Z":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region
                case "97019":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region
                // Battery backup is on at any non-negative version.
                case "97024U":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    io.batteryBackupVer = 0;
                    break;
                #endregion
                #region
                case "97028U":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    io.batteryBackupVer = 0;
                    break;
                #endregion
                #region
                // Parity is the only feature on.
                case "7521":
                    io.parityVer = 00;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region
                case "7522":
                    io.parityVer = 00;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region
                case "7523":
                    io.parityVer = 00;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region
                case "7524":
                    io.parityVer = 00;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region
                case "7527":
                    io.parityVer = 00;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region
                case "8410":
                    io.parityVer = 00;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region
                case "8411":
                    io.parityVer = 00;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region
                // Every ID from here to the end of the switch has all five core thresholds off.
                case "8430":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region
                case "8431":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region
                case "8441":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region
                case "8810":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region
                case "8811":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region
                case "8830":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region
                case "8831":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region
                case "8841":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region
                case "8KE4":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region
                case "8KE8":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region
                // The ET, iP, RU and USB IDs are all off.
                case "ET-87P4":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region
                case "ET-87P8":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region
                case "iP-8411":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region
                case "iP-8441":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region
                case "iP-8811":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region
                case "iP-8841":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region
                case "RU-87P1":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region
                case "RU-87P2":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region
                case "RU-87P4":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region
                case "RU-87P8":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region
                case "USB-87P1":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region
                case "USB-87P2":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region
                case "USB-87P4":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                #endregion
                #region
                case "USB-87P8":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                #endregion

                #endregion

                // An unknown ID writes nothing, so the gating below runs on whatever thresholds io
                // already held. LoadSupportTypeCode then reaches its own default as well.
                default:
                    break;
            }

            // module.ru87K skips all gating. Six flags are forced false, while hasWDT,
            // hasAISampleRate, hasGPS485, module.hasDIActive, module.hasDIFilter and
            // module.support32BitDICounter are not written and keep their prior values.
            if (io.module.ru87K)
            {
                io.hasParity = false;
                io.hasDelayTime = false;
                io.hasModbusEngineer = false;
                io.hasModuleToChTypeCode = false;
                io.hasThermoOpen = false;
                io.hasBatteryBackpu = false;
            }
            else
            {
                // Every block below follows one pattern. A negative threshold gives false. Offline
                // and remote gives true. Offline and local compares module.configHVer. Online
                // compares module.hVersion. All comparisons are inclusive.
                if (io.module.diCnt32Ver >= 0)
                {
                    // Offline mode never reads hVersion; only the remote flag or configHVer
                    // decides.
                    if (io.isOffline)
                    {
                        // This early true is overwritten on the local branch just below, so the
                        // final value still depends on configHVer there.
                        io.module.support32BitDICounter = true;
                        if (io.isRemote)
                            io.module.support32BitDICounter = true;
                        else
                        {
                            // Example with diCnt32Ver 45648: configHVer 45700 gives true, while
                            // configHVer 45600 gives false.
                            if (io.module.configHVer >= io.module.diCnt32Ver)
                                io.module.support32BitDICounter = true;
                            else
                                io.module.support32BitDICounter = false;

                        }
                    }
                    else
                    {
                        // Online, the device's hVersion decides, and a version equal to the
                        // threshold counts as supported.
                        if (io.module.hVersion >= io.module.diCnt32Ver)
                            io.module.support32BitDICounter = true;
                        else
                            io.module.support32BitDICounter = false;
                    }
                }
                else
                    io.module.support32BitDICounter = false;


                // Example for 7041 with a negative supportedProtocol: online at hVersion 45321
                // parity is on, and at 45320 it is off.
                if (io.parityVer >= 0)
                {
                    if (io.isOffline)
                    {
                        io.hasParity = true;
                        if (io.isRemote)
                            io.hasParity = true;
                        else
                        {
                            if (io.module.configHVer >= io.parityVer)
                                io.hasParity = true;
                            else
                                io.hasParity = false;
                        }
                    }
                    else
                    {
                        if (io.module.hVersion >= io.parityVer)
                            io.hasParity = true;
                        else
                            io.hasParity = false;
                    }
                }
                else
                    io.hasParity = false;

                // Only 7013 and 7013P write aiSampleRateVer, so for other IDs this check uses
                // whatever value the field held before the call.
                if (io.aiSampleRateVer >= 0)
                {
                    if (io.isOffline)
                    {
                        io.hasAISampleRate = true;
                        if (io.isRemote)
                            io.hasAISampleRate = true;
                        else
                        {
                            if (io.module.configHVer >= io.aiSampleRateVer)
                                io.hasAISampleRate = true;
                            else
                                io.hasAISampleRate = false;
                        }
                    }
                    else
                    {
                        if (io.module.hVersion >= io.aiSampleRateVer)
                            io.hasAISampleRate = true;
                        else
                            io.hasAISampleRate = false;
                    }
                }
                else
                    io.hasAISampleRate = false;


                // This block sets no early true before testing isRemote. Every offline path still
                // ends with an explicit assignment, so the result follows the same rule as the
                // other blocks.
                if (io.delayVer >= 0)
                {
                    if (io.isOffline)
                    {
                        if (io.isRemote)
                            io.hasDelayTime = true;
                        else
                        {
                            if (io.module.configHVer >= io.delayVer)
                                io.hasDelayTime = true;
                            else
                                io.hasDelayTime = false;
                        }
                    }
                    else
                    {
                        if (io.module.hVersion >= io.delayVer)
                            io.hasDelayTime = true;
                        else
                            io.hasDelayTime = false;
                    }
                }
                else
                    io.hasDelayTime = false;

                // Example for 7044 with useProtocol 0, so WDTVer is 512. Offline and local with
                // configHVer 300 gives hasWDT false, while offline and remote gives true.
                if (io.WDTVer >= 0)
                {
                    if (io.isOffline)
                    {
                        io.hasWDT = true;
                        if (io.isRemote)
                            io.hasWDT = true;
                        else
                        {
                            if (io.module.configHVer >= io.WDTVer)
                                io.hasWDT = true;
                            else
                                io.hasWDT = false;
                        }
                    }
                    else
                    {
                        if (io.module.hVersion >= io.WDTVer)
                            io.hasWDT = true;
                        else
                            io.hasWDT = false;
                    }
                }
                else
                    io.hasWDT = false;


                // Sets hasModbusEngineer from modbusFormatVer. For the 7017 group, online at
                // hVersion 45577, the flag comes out true.
                if (io.modbusFormatVer >= 0)
                {
                    if (io.isOffline)
                    {
                        io.hasModbusEngineer = true;
                        if (io.isRemote)
                            io.hasModbusEngineer = true;
                        else
                        {
                            if (io.module.configHVer >= io.modbusFormatVer)
                                io.hasModbusEngineer = true;
                            else
                                io.hasModbusEngineer = false;
                        }
                    }
                    else
                    {
                        if (io.module.hVersion >= io.modbusFormatVer)
                            io.hasModbusEngineer = true;
                        else
                            io.hasModbusEngineer = false;
                    }
                }
                else
                    io.hasModbusEngineer = false;

                // For 7017R and the RM variants, LoadSupportTypeCode may set this flag true again
                // afterwards, and that later write is the one that stays.
                if (io.moduleToChTypeCodeVer >= 0)
                {
                    if (io.isOffline)
                    {
                        io.hasModuleToChTypeCode = true;
                        if (io.isRemote)
                            io.hasModuleToChTypeCode = true;
                        else
                        {
                            if (io.module.configHVer >= io.moduleToChTypeCodeVer)
                                io.hasModuleToChTypeCode = true;
                            else
                                io.hasModuleToChTypeCode = false;
                        }
                    }
                    else
                    {
                        if (io.module.hVersion >= io.moduleToChTypeCodeVer)
                            io.hasModuleToChTypeCode = true;
                        else
                            io.hasModuleToChTypeCode = false;
                    }
                }
                else
                    io.hasModuleToChTypeCode = false;

                // thermoOpenVer is written only by the 8018 group and 7018R; elsewhere it keeps
                // its prior value.
                if (io.thermoOpenVer >= 0)
                {
                    if (io.isOffline)
                    {
                        io.hasThermoOpen = true;
                        if (io.isRemote)
                            io.hasThermoOpen = true;
                        else
                        {
                            if (io.module.configHVer >= io.thermoOpenVer)
                                io.hasThermoOpen = true;
                            else
                                io.hasThermoOpen = false;
                        }
                    }
                    else
                    {
                        if (io.module.hVersion >= io.thermoOpenVer)
                            io.hasThermoOpen = true;
                        else
                            io.hasThermoOpen = false;
                    }
                }
                else
                    io.hasThermoOpen = false;

                // diReverseVer feeds module.hasDIActive, a flag on the module rather than on io.
                if (io.diReverseVer >= 0)
                {
                    if (io.isOffline)
                    {
                        io.module.hasDIActive = true;
                        if (io.isRemote)
                            io.module.hasDIActive = true;
                        else
                        {
                            if (io.module.configHVer >= io.diReverseVer)
                                io.module.hasDIActive = true;
                            else
                                io.module.hasDIActive = false;
                        }
                    }
                    else
                    {
                        if (io.module.hVersion >= io.diReverseVer)
                            io.module.hasDIActive = true;
                        else
                            io.module.hasDIActive = false;
                    }
                }
                else
                    io.module.hasDIActive = false;

                // batteryBackupVer is written by the U models, the 7026 and 7028 cases, the M2228
                // and M2224 cases and the 97-prefixed U models.
                if (io.batteryBackupVer >= 0)
                {
                    if (io.isOffline)
                    {
                        io.hasBatteryBackpu = true;
                        if (io.isRemote)
                            io.hasBatteryBackpu = true;
                        else
                        {
                            if (io.module.configHVer >= io.batteryBackupVer)
                                io.hasBatteryBackpu = true;
                            else
                                io.hasBatteryBackpu = false;
                        }
                    }
                    else
                    {
                        if (io.module.hVersion >= io.batteryBackupVer)
                            io.hasBatteryBackpu = true;
                        else
                            io.hasBatteryBackpu = false;
                    }
                }
                else
                    io.hasBatteryBackpu = false;


                // Reads module.diFilterVer, which the switch sets only for several 7000 families
                // and the 87053 group.
                if (io.module.diFilterVer >= 0)
                {
                    if (io.isOffline)
                    {
                        io.module.hasDIFilter = true;
                        if (io.isRemote)
                            io.module.hasDIFilter = true;
                        else
                        {
                            if (io.module.configHVer >= io.module.diFilterVer)
                                io.module.hasDIFilter = true;
                            else
                                io.module.hasDIFilter = false;
                        }
                    }
                    else
                    {
                        if (io.module.hVersion >= io.module.diFilterVer)
                            io.module.hasDIFilter = true;
                        else
                            io.module.hasDIFilter = false;
                    }
                }
                else
                    io.module.hasDIFilter = false;


                // Only GPS721 writes gps485Ver, so for other IDs this flag follows the prior
                // value.
                if (io.gps485Ver >= 0)
                {
                    if (io.isOffline)
                    {
                        io.hasGPS485 = true;
                        if (io.isRemote)
                            io.hasGPS485 = true;
                        else
                        {
                            if (io.module.configHVer >= io.gps485Ver)
                                io.hasGPS485 = true;
                            else
                                io.hasGPS485 = false;
                        }
                    }
                    else
                    {
                        if (io.module.hVersion >= io.gps485Ver)
                            io.hasGPS485 = true;
                        else
                            io.hasGPS485 = false;
                    }
                }
                else
                    io.hasGPS485 = false;
            }


            // Runs after every flag above has been written, so any flag LoadSupportTypeCode
            // assigns replaces the gated value. This holds whether or not module.ru87K was set.
            LoadSupportTypeCode(ref io);

        }

        /// <summary>
        /// Public and callable on its own. Most cases allocate a fresh array sized by
        /// totalSupportAITypeCode or totalSupportAOTypeCode and fill every slot. An ID outside
        /// every case leaves both arrays and counts as they were. Some cases read hVersion,
        /// isOffline or supportedProtocol, so those should be set first.
        /// </summary>
        public static void LoadSupportTypeCode(ref CIO io)
        {
            // Uses the same exact, case-sensitive matching as CheckVersionSupport; several IDs
            // appear here that have no case there, and the reverse.
            switch (io.module.ID)
            {
                #region no type code
                // Nineteen IDs that get no type-code list. The break leaves supportAITypeCode,
                // supportAOTypeCode and their counts untouched, the same as default.
                case "2004":
                case "7004":
                case "87004":
                case "M2004":
                case "7004PTO":
                case "DDC6026":
                case "M-6026U-32":
                case "7080":
                case "7080B":
                case "7080BD":
                case "7080D":
                case "87082":
                case "7083":
                case "7083B":
                case "7083BD":
                case "7083D":
                case "7084":
                case "87084":
                case "XV484":
                    break;
                #endregion
                #region 8018 / 9018
                // Sets hasChannelTypeCode, then builds a 12-entry list of the consecutive codes 14
                // to 25.
                case "8018-16":
                case "8018":
                case "9018-16":
                case "9018":
                    io.hasChannelTypeCode = true;
                    io.totalSupportAITypeCode = 12;
                    io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                    // x runs from 14 to 25 and lands at index x - 14, so code 14 goes to index 0
                    // and code 25 to index 11, filling all 12 slots.
                    for (int x = 14; x < 26; x++)
                    {
                        io.supportAITypeCode[x- 14] = (byte)x;
                    }
                    break;
                #endregion
                #region 7018Z
                // Eight IDs from several series. All of them set hasChannelTypeCode and then
                // choose between a 21-entry and a 19-entry list.
                case "7018Z":
                case "87018Z":
                case "87018P":
                case "87018PW":
                case "Z2018":
                case "ZT-2018":
                case "97018":
                case "97018Z":
                    io.hasChannelTypeCode = true;
                    // The long list is chosen for hVersion 45575 and up, for an hVersion of
                    // exactly 0, and always for ZT-2018. isOffline plays no part here, unlike in
                    // the 7018 cases further down.
                    if (io.module.hVersion >= 45575 || io.module.ID == "ZT-2018" ||io.module.hVersion == 0)
                    {
                        io.totalSupportAITypeCode = 21;
                        io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                        // Codes 0 to 7 fill indexes 0 to 7 directly.
                        for (int x = 0; x <= 7; x++)
                        {
                            io.supportAITypeCode[x] = (byte)x;
                        }
                        for (int x = 14; x <= 26; x++)
                        {
                            // The offset x - 6 places code 14 at index 8 and code 26 at index 20,
                            // the last of 21 slots.
                            io.supportAITypeCode[x- 6] = (byte)x;
                        }
                    }
                    else
                    {
                        // Older firmware gets 19 entries: the long list without code 7 and code
                        // 26.
                        io.totalSupportAITypeCode = 19;
                        io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                        for (int x = 0; x <= 6; x++)
                        {
                            io.supportAITypeCode[x] = (byte)x;
                        }
                        for (int x = 14; x <= 25; x++)
                        {
                            // With code 7 left out, the offset grows to 7: code 14 lands at index
                            // 7 and code 25 at index 18.
                            io.supportAITypeCode[x- 7] = (byte)x;
                        }
                    }
                    break;
                #endregion
                #region 7019
                // Eight IDs across the 7019, 87019 and 97019 lines share this choice.
                case "7019":
                case "7019R":
                case "7019Z":
                case "87019":
                case "87019P":
                case "87019R":
                case "87019Z":
                case "97019":
                    io.hasChannelTypeCode = true;
                    // Same version test as 7018Z, without the ZT exception; an hVersion of 0
                    // counts as new.
                    if (io.module.hVersion >= 45575 || io.module.hVersion == 0)
                    {
                        io.totalSupportAITypeCode = 27;
                        io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                        // Newer list: every code from 0 to 26, 27 entries, each at the index equal
                        // to its value.
                        for (int x = 0; x <= 26; x++)
                        {
                            io.supportAITypeCode[x] = (byte)x;
                        }
                    }
                    else
                    {
                        // Older list: 25 entries, skipping code 7 and code 26.
                        io.totalSupportAITypeCode = 25;
                        io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                        for (int x = 0; x <= 6; x++)
                        {
                            io.supportAITypeCode[x] = (byte)x;
                        }
                        for (int x = 8; x <= 25; x++)
                        {
                            // The offset x - 1 closes the gap left by code 7: code 8 sits at index
                            // 7 and code 25 at index 24.
                            io.supportAITypeCode[x - 1] = (byte)x;
                        }
                    }
                    break;
                #endregion
                #region 7011
                // Writes hasChannelTypeCode as false for these four IDs; no other case in this
                // method sets it false.
                case "7011":
                case "7011D":
                case "7011P":
                case "7011PD":
                    io.hasChannelTypeCode = false;
                    // IndexOf finds the text anywhere in the ID, so it matches both 7011P and
                    // 7011PD. 7011 and 7011D go to the else branch.
                    if (io.module.ID.IndexOf("7011P") >= 0)
                    {
                        // P variants get codes 0 to 6 and 14 to 24, 7 + 11 = 18 entries.
                        io.totalSupportAITypeCode = 18;
                        io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                        for (int x = 0; x <= 6; x++)
                        {
                            io.supportAITypeCode[x] = (byte)x;
                        }
                        for (int x = 14; x <= 24; x++)
                        {
                            // The offset x - 7 puts code 14 at index 7 and code 24 at index 17.
                            io.supportAITypeCode[x- 7] = (byte)x;
                        }
                    }
                    else
                    {
                        // Plain variants stop at code 22: 7 + 9 = 16 entries.
                        io.totalSupportAITypeCode = 16;
                        io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                        for (int x = 0; x <= 6; x++)
                        {
                            io.supportAITypeCode[x] = (byte)x;
                        }
                        for (int x = 14; x <= 22; x++)
                        {
                            // Code 14 goes to index 7 and code 22 to index 15.
                            io.supportAITypeCode[x- 7] = (byte)x;
                        }
                    }
                    break;
                #endregion
                #region 701816K
                // A single code, 15. hasChannelTypeCode is not written, so it keeps its prior
                // value.
                case "701816K":
                    io.totalSupportAITypeCode = 1;
                    io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                    io.supportAITypeCode[0] = 15;
                    break;
                #endregion
                #region 7018R
                // Three branches. The first two build the same 18-entry list, so the result
                // depends only on whether either condition holds.
                case "7018R":
                    // Requires a supportedProtocol strictly above zero plus either hVersion 46085
                    // or higher or offline mode. If that fails, the next test still accepts
                    // hVersion 45829 or higher, or offline.
                    if (io.supportedProtocol > 0 && (io.module.hVersion >= 46085 || io.isOffline))
                    {
                        io.totalSupportAITypeCode = 18;
                        io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                        // Codes 0 to 7 go to indexes 0 to 7.
                        for (int x = 0; x <= 7; x++)
                        {
                            io.supportAITypeCode[x] = (byte)x;
                        }
                        for (int x = 14; x <= 22; x++)
                        {
                            // The offset x - 6 puts code 14 at index 8 and code 22 at index 16.
                            io.supportAITypeCode[x- 6] = (byte)x;
                        }
                        // Code 26 takes the last slot, index 17, so codes 23 to 25 are not in this
                        // list.
                        io.supportAITypeCode[17] = 26;
                    }
                    else if (io.module.hVersion >= 45829 || io.isOffline)
                    {
                        io.totalSupportAITypeCode = 18;
                        io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                        for (int x = 0; x <= 7; x++)
                        {
                            io.supportAITypeCode[x] = (byte)x;
                        }
                        for (int x = 14; x <= 22; x++)
                        {
                            io.supportAITypeCode[x- 6] = (byte)x;
                        }
                        io.supportAITypeCode[17] = 26;
                    }
                    else
                    {
                        // Older firmware gets codes 0 to 6 and 14 to 22, 16 entries, with neither
                        // 7 nor 26.
                        io.totalSupportAITypeCode = 16;
                        io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                        for (int x = 0; x <= 6; x++)
                        {
                            io.supportAITypeCode[x] = (byte)x;
                        }
                        for (int x = 14; x <= 22; x++)
                        {
                            io.supportAITypeCode[x- 7] = (byte)x;
                        }
                    }
                    break;
                #endregion
                #region 7018P
                // Extends the 7018 list up to code 24.
                case "7018P":
                    if (io.module.hVersion >= 45829 || io.isOffline)
                    {
                        // 8 + 11 + 1 = 20 entries.
                        io.totalSupportAITypeCode = 20;
                        io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                        for (int x = 0; x <= 7; x++)
                        {
                            io.supportAITypeCode[x] = (byte)x;
                        }
                        for (int x = 14; x <= 24; x++)
                        {
                            io.supportAITypeCode[x- 6] = (byte)x;
                        }
                        // Code 26 goes to index 19, right after code 24 at index 18.
                        io.supportAITypeCode[19] = 26;
                    }
                    else
                    {
                        // 7 + 11 = 18 entries, without codes 7 and 26.
                        io.totalSupportAITypeCode = 18;
                        io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                        for (int x = 0; x <= 6; x++)
                        {
                            io.supportAITypeCode[x] = (byte)x;
                        }
                        for (int x = 14; x <= 24; x++)
                        {
                            io.supportAITypeCode[x- 7] = (byte)x;
                        }
                    }
                    break;
                #endregion
                #region 7018
                // Seven IDs share the same two lists as 7018R, chosen on hVersion 45829 or offline
                // mode alone.
                case "201816":
                case "601816":
                case "7018":
                case "701816":
                case "7018BL":
                case "87018":
                case "87018R":
                    if (io.module.hVersion >= 45829 || io.isOffline)
                    {
                        io.totalSupportAITypeCode = 18;
                        io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                        for (int x = 0; x <= 7; x++)
                        {
                            io.supportAITypeCode[x] = (byte)x;
                        }
                        for (int x = 14; x <= 22; x++)
                        {
                            io.supportAITypeCode[x- 6] = (byte)x;
                        }
                        io.supportAITypeCode[17] = 26;
                    }
                    else
                    {
                        io.totalSupportAITypeCode = 16;
                        io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                        for (int x = 0; x <= 6; x++)
                        {
                            io.supportAITypeCode[x] = (byte)x;
                        }
                        for (int x = 14; x <= 22; x++)
                        {
                            io.supportAITypeCode[x- 7] = (byte)x;
                        }
                    }
                    break;
                #endregion
                #region USB-2018H / USB-4018H
                // These four IDs have no case in CheckVersionSupport, so its switch left their
                // thresholds untouched. Here they get codes 14 to 25, 12 entries.
                case "USB-2018H-16":
                case "USB-2018H":
                case "USB-4018H-16":
                case "USB-4018H":
                    io.totalSupportAITypeCode = 12;
                    io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                    for (int x = 14; x <= 25; x++)
                    {
                        io.supportAITypeCode[x- 14] = (byte)x;
                    }
                    break;
                #endregion
                #region 7H17
                // A single code, 7, for all three IDs.
                case "7H17":
                case "87H17":
                case "I-87H17W":
                    io.totalSupportAITypeCode = 1;
                    io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                    io.supportAITypeCode[0] = 7;
                    break;
                #endregion
                #region 7002
                // 2002 is listed here but not in CheckVersionSupport. The list is codes 7 to 13
                // followed by 26.
                case "7002":
                case "2002":
                    io.totalSupportAITypeCode = 8;
                    io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                    for (int x = 7; x <= 13; x++)
                    {
                        // Code 7 goes to index 0 and code 13 to index 6; index 7 then takes 26.
                        io.supportAITypeCode[x - 7] = (byte)x;
                    }
                    io.supportAITypeCode[7] = 26;
                    break;
                #endregion
                #region 7017Z
                // Five IDs get the same 8-entry list as 7002, with no version test.
                case "7017Z":
                case "97017Z":
                case "87017D":
                case "7017D":
                case "87017Z":
                    io.totalSupportAITypeCode = 8;
                    io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                    for (int x = 7; x <= 13; x++)
                    {
                        io.supportAITypeCode[x - 7] = (byte)x;
                    }
                    io.supportAITypeCode[7]=26;
                    break;
                #endregion
                #region 7003
                // The same fixed 8-entry list again.
                case "7003":
                case "87003":
                    io.totalSupportAITypeCode = 8;
                    io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                    for (int x = 7; x <= 13; x++)
                    {
                        io.supportAITypeCode[x - 7] = (byte)x;
                    }
                    io.supportAITypeCode[7]=26;
                    break;
                #endregion
                #region 7012
                // Codes 8 to 13 only, 6 entries.
                case "7012":
                case "7012D":
                case "7012F":
                case "7012FD":
                    io.totalSupportAITypeCode = 6;
                    io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                    for (int x = 8; x <= 13; x++)
                    {
                        io.supportAITypeCode[x - 8] = (byte)x;
                    }
                    break;
                #endregion
                #region 7017
                // Three tiers by hVersion, tested in order.
                case "7017":
                    // The range from 62208 up to but not including 62464 is tested first, because
                    // it would also pass the 45570 test below. At 62300 this gives 9 entries
                    // ending in 26 and 29. At 62464 or above, the second tier applies.
                    if (io.module.hVersion >= 62208 && io.module.hVersion < 62464)
                    {
                        io.totalSupportAITypeCode = 9;
                        io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                        for (int x = 7; x <= 13; x++)
                        {
                            io.supportAITypeCode[x - 7] = (byte)x;
                        }
                        io.supportAITypeCode[7] = 26;
                        io.supportAITypeCode[8] = 29;
                    }
                    else if (io.module.hVersion >= 45570)
                    {
                        // For hVersion 45570 and up outside the first range: 8 entries ending in
                        // 26.
                        io.totalSupportAITypeCode = 8;
                        io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                        for (int x = 7; x <= 13; x++)
                        {
                            io.supportAITypeCode[x - 7] = (byte)x;
                        }
                        io.supportAITypeCode[7]=26;
                    }
                    else
                    {
                        // Below 45570: 6 entries, codes 8 to 13.
                        io.totalSupportAITypeCode = 6;
                        io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                        for (int x = 8; x <= 13; x++)
                        {
                            io.supportAITypeCode[x - 8] = (byte)x;
                        }
                    }
                    break;
                #endregion
                #region 87017R
                // Four tiers, one more than 7017.
                case "87017R":
                    if (io.module.hVersion >= 62208 && io.module.hVersion < 62464)
                    {
                        io.totalSupportAITypeCode = 9;
                        io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                        for (int x = 7; x <= 13; x++)
                        {
                            io.supportAITypeCode[x - 7] = (byte)x;
                        }
                        io.supportAITypeCode[7] = 26;
                        io.supportAITypeCode[8] = 29;
                    }
                    else if (io.module.hVersion >= 62464)
                    {
                        // At 62464 and above only code 29 remains.
                        io.totalSupportAITypeCode = 1;
                        io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                        io.supportAITypeCode[0] = (byte)29;
                    }
                    else if (io.module.hVersion < 61440 && io.module.hVersion >= 45570)
                    {
                        // From 45570 to 61439: 8 entries. Values from 61440 to 62207 pass none of
                        // the first three tests and fall to the 6-entry list.
                        io.totalSupportAITypeCode = 8;
                        io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                        for (int x = 7; x <= 13; x++)
                        {
                            io.supportAITypeCode[x - 7] = (byte)x;
                        }
                        io.supportAITypeCode[7] = 26;
                    }
                    else
                    {
                        io.totalSupportAITypeCode = 6;
                        io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                        for (int x = 8; x <= 13; x++)
                        {
                            io.supportAITypeCode[x - 8] = (byte)x;
                        }
                    }
                    break;
                #endregion
                #region 87017 / 7017F
                // Two tiers split at 45570.
                case "87017":
                case "7017F":
                    if (io.module.hVersion >= 45570)
                    {
                        io.totalSupportAITypeCode = 8;
                        io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                        for (int x = 7; x <= 13; x++)
                        {
                            io.supportAITypeCode[x - 7] = (byte)x;
                        }
                        io.supportAITypeCode[7] = 26;
                    }
                    else
                    {
                        io.totalSupportAITypeCode = 6;
                        io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                        for (int x = 8; x <= 13; x++)
                        {
                            io.supportAITypeCode[x - 8] = (byte)x;
                        }
                    }
                    break;
                #endregion
                #region 7017mC16
                // Three fixed codes, with no version test.
                case "7017mC16":
                    io.totalSupportAITypeCode = 3;
                    io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                    io.supportAITypeCode[0] = 7;
                    io.supportAITypeCode[1] = 13;
                    io.supportAITypeCode[2] = 26;
                    break;
                #endregion
                #region 7017R
                // The first branch also sets hasModuleToChTypeCode true, replacing the gated
                // value. The second branch builds the same 8-entry list but leaves the flag as the
                // gating set it.
                case "7017R":
                    if (io.module.hVersion >= 45833 || io.isOffline)
                    {
                        io.hasModuleToChTypeCode = true;
                        io.totalSupportAITypeCode = 8;
                        io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                        for (int x = 7; x <= 13; x++)
                        {
                            io.supportAITypeCode[x - 7] = (byte)x;
                        }
                        io.supportAITypeCode[7] = 26;
                    }
                    else if (io.module.hVersion >= 45570)
                    {
                        io.totalSupportAITypeCode = 8;
                        io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                        for (int x = 7; x <= 13; x++)
                        {
                            io.supportAITypeCode[x - 7] = (byte)x;
                        }
                        io.supportAITypeCode[7]=26;
                    }
                    else
                    {
                        io.totalSupportAITypeCode = 6;
                        io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                        for (int x = 8; x <= 13; x++)
                        {
                            io.supportAITypeCode[x - 8] = (byte)x;
                        }
                    }
                    break;
                #endregion
                #region 7017RM / 7017RMS
                // Four IDs. hasModuleToChTypeCode is set true here even where the ru87K branch
                // cleared it. The list is codes 8 to 12.
                case "87017RM":
                case "87017RMS":
                case "7017RM":
                case "7017RMS":
                    io.hasModuleToChTypeCode = true;
                    io.totalSupportAITypeCode = 5;
                    io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                    for (int x = 8; x <= 12; x++)
                    {
                        // The offset x - 8 gives code 8 at index 0 and code 12 at index 4, five
                        // slots in all.
                        io.supportAITypeCode[x - 8] = (byte)x;
                    }
                    break;
                #endregion
                #region 7017A5
                // Codes 27 and 28 for both IDs.
                case "87017A5":
                case "7017A5":
                    io.totalSupportAITypeCode = 2;
                    io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                    io.supportAITypeCode[0] = 27;
                    io.supportAITypeCode[1] = 28;
                    break;
                #endregion
                #region 87017E5 / 87017ML
                // Both branches have two entries. Offline mode or hVersion 45320 and up gives 8
                // and 27; otherwise 27 and 28.
                case "87017E5":
                case "87017ML":
                    if (io.module.hVersion >= 45320 || io.isOffline)
                    {
                        io.totalSupportAITypeCode = 2;
                        io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                        io.supportAITypeCode[0] = 8;
                        io.supportAITypeCode[1] = 27;
                    }
                    else
                    {
                        io.totalSupportAITypeCode = 2;
                        io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                        io.supportAITypeCode[0] = 27;
                        io.supportAITypeCode[1] = 28;
                    }
                    break;
                #endregion
                #region 7017C
                // Three codes when new or offline, otherwise only code 13.
                case "7017RC":
                case "87017RC":
                case "7017FC":
                case "7017C":
                    if (io.module.hVersion >= 45570 || io.isOffline)
                    {
                        io.totalSupportAITypeCode = 3;
                        io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                        io.supportAITypeCode[0] = 7;
                        io.supportAITypeCode[1] = 13;
                        io.supportAITypeCode[2] = 26;
                    }
                    else
                    {
                        io.totalSupportAITypeCode = 1;
                        io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                        io.supportAITypeCode[0] = 13;
                    }
                    break;
                #endregion
                #region M2017
                // Same 9-entry list as the first tier of 7017, but with no version test.
                case "M2017":
                    io.totalSupportAITypeCode = 9;
                    io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                    for (int x = 7; x <= 13; x++)
                    {
                        io.supportAITypeCode[x - 7] = (byte)x;
                    }
                    io.supportAITypeCode[7] = 26;
                    io.supportAITypeCode[8] = 29;
                    break;
                #endregion
                #region tAD2
                // Eight explicit codes, skipping 6 and 12.
                case "tAD2":
                    io.totalSupportAITypeCode = 8;
                    io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                    io.supportAITypeCode[0] = 5;
                    io.supportAITypeCode[1] = 7;
                    io.supportAITypeCode[2] = 8;
                    io.supportAITypeCode[3] = 9;
                    io.supportAITypeCode[4] = 10;
                    io.supportAITypeCode[5] = 11;
                    io.supportAITypeCode[6] = 13;
                    io.supportAITypeCode[7] = 26;
                    break;
                #endregion
                #region 87002 / tAD4P2C2
                // Codes 5 to 10, then 13 and 26.
                case "87002":
                case "tAD4P2C2":
                    io.totalSupportAITypeCode = 8;
                    io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                    for (int x = 5; x <= 10; x++)
                    {
                        io.supportAITypeCode[x - 5] = (byte)x;
                    }
                    // Index 6 follows code 10 at index 5.
                    io.supportAITypeCode[6]=13;
                    io.supportAITypeCode[7] = 26;
                    break;
                #endregion
                #region tAD5
                // Codes 5, 8, 9 and 10, skipping 6 and 7.
                case "tAD5":
                    io.totalSupportAITypeCode = 4;
                    io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                    io.supportAITypeCode[0] = 5;
                    io.supportAITypeCode[1] = 8;
                    io.supportAITypeCode[2] = 9;
                    io.supportAITypeCode[3] = 10;
                    break;
                #endregion
                #region tAD8
                // The tAD5 list plus code 11.
                case "tAD8":
                    io.totalSupportAITypeCode = 5;
                    io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                    io.supportAITypeCode[0] = 5;
                    io.supportAITypeCode[1] = 8;
                    io.supportAITypeCode[2] = 9;
                    io.supportAITypeCode[3] = 10;
                    io.supportAITypeCode[4] = 11;
                    break;
                #endregion
                #region tAD5C / tAD8C
                // Codes 7, 13 and 26 for both IDs.
                case "tAD5C":
                case "tAD8C":
                    io.totalSupportAITypeCode = 3;
                    io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                    io.supportAITypeCode[0] = 7;
                    io.supportAITypeCode[1] = 13;
                    io.supportAITypeCode[2] = 26;
                    break;
                #endregion
                #region XV303 XV307
                // Fills only the output list; supportAITypeCode and its count stay untouched.
                case "XV303":
                case "XV307":
                    io.totalSupportAOTypeCode = 6;
                    io.supportAOTypeCode = new byte[io.totalSupportAOTypeCode];
                    for (int x = 0; x < 6; x++)
                    {
                        io.supportAOTypeCode[x] = (byte)x;
                    }
                    break;
                #endregion
                #region XV306 XV308 XV310
                // Builds the same input list as 87002.
                case "XV306":
                case "XV308":
                case "XV310":
                    io.totalSupportAITypeCode = 8;
                    io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                    for (int x = 5; x <= 10; x++)
                    {
                        io.supportAITypeCode[x - 5] = (byte)x;
                    }
                    io.supportAITypeCode[6] = 13;
                    io.supportAITypeCode[7] = 26;
                    // Only XV310 also gets an output list, codes 0 to 5.
                    if (io.module.ID == "XV310")
                    {
                        io.totalSupportAOTypeCode = 6;
                        io.supportAOTypeCode = new byte[io.totalSupportAOTypeCode];
                        // The byte loop variable serves as both index and value, so no cast is
                        // needed; it stops after 5.
                        for (byte x = 0; x < 6; x++)
                        {
                            io.supportAOTypeCode[x] = x;
                        }
                    }
                    break;
                #endregion
                #region
                // Same 8-entry list as 7002.
                case "Z2017":
                case "ZT-2017":
                    io.totalSupportAITypeCode = 8;
                    io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                    for (int x = 7; x <= 13; x++)
                    {
                        io.supportAITypeCode[x- 7] = (byte)x;
                    }
                    io.supportAITypeCode[7] = 26;
                    break;
                #endregion
                #region
                // Same three codes as the newer 7017C branch.
                case "ZT-2017C":
                case "Z2017C":
                    io.totalSupportAITypeCode = 3;
                    io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                    io.supportAITypeCode[0] = 7;
                    io.supportAITypeCode[1] = 13;
                    io.supportAITypeCode[2] = 26;
                    break;
                #endregion
                #region
                // Two runs of codes offset from x, built without any version test.
                case "7005":
                case "87005":
                case "tTH8":
                    io.totalSupportAITypeCode = 21;
                    io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                    for (int x = 0; x <= 12; x++)
                    {
                        // x from 0 to 12 gives codes 96 to 108 at indexes 0 to 12.
                        io.supportAITypeCode[x] = (byte)(x+96);
                    }
                    for (int x = 0; x <= 7; x++)
                    {
                        // x + 13 shifts to indexes 13 to 20, holding codes 112 to 119, for 13 + 8
                        // = 21 entries.
                        io.supportAITypeCode[x+13] = (byte)(x +112);
                    }
                    break;
                #endregion
                #region tiny-6
                // A single code, 240, which fits in a byte.
                case "ZT-2005-C1":
                case "ZT-2005-C8":
                    io.totalSupportAITypeCode = 1;
                    io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                    io.supportAITypeCode[0] = 240;
                    break;
                #endregion
                #region 87013
                // Three tiers, tested newest first.
                case "87013":
                    if (io.module.hVersion >= 45317)
                    {
                        io.totalSupportAITypeCode = 16;
                        io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                        for (int x = 0; x < 11; x++)
                        {
                            // x + 32 gives codes 32 to 42.
                            io.supportAITypeCode[x] = (byte)(x + 32);
                        }
                        io.supportAITypeCode[11] = 46;
                        io.supportAITypeCode[12] = 47;
                        io.supportAITypeCode[13] = 128;
                        io.supportAITypeCode[14] = 129;
                        io.supportAITypeCode[15] = 130;
                    }
                    else if (io.module.hVersion >= 45315 && io.module.hVersion < 45317)
                    {
                        // 15 entries, the newest list without code 130.
                        io.totalSupportAITypeCode = 15;
                        io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                        for (int x = 0; x < 11; x++)
                        {
                            io.supportAITypeCode[x] = (byte)(x + 32);
                        }
                        io.supportAITypeCode[11] = 46;
                        io.supportAITypeCode[12] = 47;
                        io.supportAITypeCode[13] = 128;
                        io.supportAITypeCode[14] = 129;
                    }
                    else
                    {
                        // Oldest firmware: 11 entries, codes 32 to 42 only.
                        io.totalSupportAITypeCode = 11;
                        io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                        for (int x = 0; x < 11; x++)
                        {
                            io.supportAITypeCode[x] = (byte)(x + 32);
                        }
                    }
                    break;
                #endregion
                #region 7013
                // The same tiers as 87013 tested in reverse order. The ranges don't overlap, so
                // the order doesn't change the result, but the oldest tier differs.
                case "7013":
                case "7013D":
                    if (io.module.hVersion >= 45315 && io.module.hVersion < 45317)
                    {
                        io.totalSupportAITypeCode = 15;
                        io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                        for (int x = 0; x < 11; x++)
                        {
                            io.supportAITypeCode[x] = (byte)(x + 32);
                        }
                        io.supportAITypeCode[11] = 46;
                        io.supportAITypeCode[12] = 47;
                        io.supportAITypeCode[13] = 128;
                        io.supportAITypeCode[14] = 129;
                    }
                    else if (io.module.hVersion >= 45317)
                    {
                        io.totalSupportAITypeCode = 16;
                        io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                        for (int x = 0; x < 11; x++)
                        {
                            io.supportAITypeCode[x] = (byte)(x + 32);
                        }
                        io.supportAITypeCode[11] = 46;
                        io.supportAITypeCode[12] = 47;
                        io.supportAITypeCode[13] = 128;
                        io.supportAITypeCode[14] = 129;
                        io.supportAITypeCode[15] = 130;
                    }
                    else
                    {
                        // 10 entries, codes 32 to 41, one fewer than the oldest 87013 tier.
                        io.totalSupportAITypeCode = 10;
                        io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                        for (int x = 0; x < 10; x++)
                        {
                            io.supportAITypeCode[x] = (byte)(x + 32);
                        }
                    }
                    break;
                #endregion
                #region 7013P
                // Always the full 16-entry list, with no version test.
                case "7013P":
                case "7013PD":
                    io.totalSupportAITypeCode = 16;
                    io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                    for (int x = 0; x < 11; x++)
                    {
                        io.supportAITypeCode[x] = (byte)(x + 32);
                    }
                    io.supportAITypeCode[11] = 46;
                    io.supportAITypeCode[12] = 47;
                    io.supportAITypeCode[13] = 128;
                    io.supportAITypeCode[14] = 129;
                    io.supportAITypeCode[15] = 130;
                    break;
                #endregion
                #region 7015
                // Four tiers shared by five IDs.
                case "87015":
                case "87015P":
                case "97015":
                case "7015":
                case "7015P":
                    // Offline mode counts as the newest tier, whatever hVersion holds.
                    if (io.module.hVersion >= 45577 || io.isOffline)
                    {
                        io.totalSupportAITypeCode = 22;
                        io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                        // Codes 32 to 47 go to indexes 0 to 15.
                        for (int x = 0; x < 16; x++)
                        {
                            io.supportAITypeCode[x] = (byte)(x + 32);
                        }
                        io.supportAITypeCode[16] = 128;
                        io.supportAITypeCode[17] = 129;
                        io.supportAITypeCode[18] = 130;
                        io.supportAITypeCode[19] = 131;
                        io.supportAITypeCode[20] = 132;
                        io.supportAITypeCode[21] = 133;
                    }
                    else if (io.module.hVersion >= 41481 && io.module.hVersion < 45577)
                    {
                        // 20 entries: the newest list without 132 and 133.
                        io.totalSupportAITypeCode = 20;
                        io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                        for (int x = 0; x < 16; x++)
                        {
                            io.supportAITypeCode[x] = (byte)(x + 32);
                        }
                        io.supportAITypeCode[16] = 128;
                        io.supportAITypeCode[17] = 129;
                        io.supportAITypeCode[18] = 130;
                        io.supportAITypeCode[19] = 131;
                    }
                    else if (io.module.hVersion >= 41216 && io.module.hVersion < 41481)
                    {
                        // 18 entries, stopping at 129.
                        io.totalSupportAITypeCode = 18;
                        io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                        for (int x = 0; x < 16; x++)
                        {
                            io.supportAITypeCode[x] = (byte)(x + 32);
                        }
                        io.supportAITypeCode[16] = 128;
                        io.supportAITypeCode[17] = 129;
                    }
                    else
                    {
                        // 14 entries, codes 32 to 45.
                        io.totalSupportAITypeCode = 14;
                        io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                        for (int x = 0; x < 14; x++)
                        {
                            io.supportAITypeCode[x] = (byte)(x + 32);
                        }
                    }
                    break;
                #endregion
                #region 7033
                // Same as 7013, except that the oldest tier has 11 entries like 87013.
                case "7033":
                case "7033D":
                    if (io.module.hVersion >= 45315 && io.module.hVersion < 45317)
                    {
                        io.totalSupportAITypeCode = 15;
                        io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                        for (int x = 0; x < 11; x++)
                        {
                            io.supportAITypeCode[x] = (byte)(x + 32);
                        }
                        io.supportAITypeCode[11] = 46;
                        io.supportAITypeCode[12] = 47;
                        io.supportAITypeCode[13] = 128;
                        io.supportAITypeCode[14] = 129;

                    }
                    else if (io.module.hVersion >= 45317)
                    {
                        io.totalSupportAITypeCode = 16;
                        io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                        for (int x = 0; x < 11; x++)
                        {
                            io.supportAITypeCode[x] = (byte)(x + 32);
                        }
                        io.supportAITypeCode[11] = 46;
                        io.supportAITypeCode[12] = 47;
                        io.supportAITypeCode[13] = 128;
                        io.supportAITypeCode[14] = 129;
                        io.supportAITypeCode[15] = 130;
                    }
                    else
                    {
                        io.totalSupportAITypeCode = 11;
                        io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                        for (int x = 0; x < 11; x++)
                        {
                            io.supportAITypeCode[x] = (byte)(x + 32);
                        }
                    }
                    break;
                #endregion
                #region 8015 / 9015
                // 24 entries: codes 32 to 47, then 128 to 135.
                case "8015-12":
                case "8015":
                case "9015-12":
                case "9015":
                    io.totalSupportAITypeCode = 24;
                    io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                    for (int x = 32; x <= 47; x++)
                    {
                        io.supportAITypeCode[x - 32] = (byte)x;
                    }
                    for (int x = 0; x < 8; x++)
                    {
                        // x from 0 to 7 fills indexes 16 to 23 with codes 128 to 135.
                        io.supportAITypeCode[16 + x] = (byte)(x + 128);
                    }
                    break;
                #endregion
                #region
                // 20 entries: codes 32 to 47, then 128 to 131.
                case "Z2015":
                case "ZT-2015":
                    io.totalSupportAITypeCode = 20;
                    io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                    for (int x = 32; x <= 47; x++)
                    {
                        io.supportAITypeCode[x - 32] = (byte)x;
                    }
                    io.supportAITypeCode[16] = 128;
                    io.supportAITypeCode[17] = 129;
                    io.supportAITypeCode[18] = 130;
                    io.supportAITypeCode[19] = 131;
                    break;
                #endregion
                #region
                // Same 6-entry list as 7012.
                case "7014":
                case "7014D":
                    io.totalSupportAITypeCode = 6;
                    io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                    for (int x = 8; x <= 13; x++)
                    {
                        io.supportAITypeCode[x - 8] = (byte)x;
                    }
                    break;
                #endregion
                #region
                // hVersion 45320 and up gets codes 0 to 7; older firmware gets 0 to 6.
                case "7016":
                case "7016D":
                case "7016P":
                case "7016PD":
                    if (io.module.hVersion >= 45320)
                    {
                        io.totalSupportAITypeCode = 8;
                        io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                        for (int x = 0; x <= 7; x++)
                        {
                            io.supportAITypeCode[x] = (byte)x;
                        }
                    }
                    else
                    {
                        io.totalSupportAITypeCode = 7;
                        io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                        for (int x = 0; x <= 6; x++)
                        {
                            io.supportAITypeCode[x] = (byte)x;
                        }
                    }
                    break;
                #endregion
                #region
                // Always 7 entries, codes 0 to 6.
                case "87016":
                    io.totalSupportAITypeCode = 7;
                    io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                    for (int x = 0; x < 7; x++)
                    {
                        io.supportAITypeCode[x] = (byte)x;
                    }
                    break;
                #endregion
                #region
                // Output codes 48, 49 and 50, from x + 48.
                case "7021":
                case "7021P":
                    io.totalSupportAOTypeCode = 3;
                    io.supportAOTypeCode = new byte[io.totalSupportAOTypeCode];
                    for (int x = 0; x < 3; x++)
                    {
                        io.supportAOTypeCode[x] = (byte)(x + 48);
                    }
                    break;
                #endregion
                #region
                // Output codes 48 to 53.
                case "7021A":
                    io.totalSupportAOTypeCode = 6;
                    io.supportAOTypeCode = new byte[io.totalSupportAOTypeCode];
                    for (int x = 0; x < 6; x++)
                    {
                        io.supportAOTypeCode[x] = (byte)(x + 48);
                    }
                    break;
                #endregion
                #region
                // Offline mode or hVersion 45314 and up gives 0, 1, 2 and 4; older firmware gives
                // 0, 1 and 2.
                case "7022":
                    if (io.module.hVersion >= 45314 || io.isOffline)
                    {
                        io.totalSupportAOTypeCode = 4;
                        io.supportAOTypeCode = new byte[io.totalSupportAOTypeCode];
                        for (int x = 0; x < 3; x++)
                        {
                            io.supportAOTypeCode[x] = (byte)x;
                        }
                        io.supportAOTypeCode[3] = 4;
                    }
                    else
                    {
                        io.totalSupportAOTypeCode = 3;
                        io.supportAOTypeCode = new byte[io.totalSupportAOTypeCode];
                        for (int x = 0; x < 3; x++)
                        {
                            io.supportAOTypeCode[x] = (byte)x;
                        }
                    }
                    break;
                #endregion
                #region
                // Output codes 0 to 5.
                case "7022A":
                    io.totalSupportAOTypeCode = 6;
                    io.supportAOTypeCode = new byte[io.totalSupportAOTypeCode];
                    for (int x = 0; x < 6; x++)
                    {
                        io.supportAOTypeCode[x] = (byte)x;
                    }
                    break;
                #endregion
                #region
                // Output codes 0 to 2.
                case "87022":
                case "87026":
                    io.totalSupportAOTypeCode = 3;
                    io.supportAOTypeCode = new byte[io.totalSupportAOTypeCode];
                    for (int x = 0; x < 3; x++)
                    {
                        io.supportAOTypeCode[x] = (byte)x;
                    }
                    break;
                #endregion
                #region 7024
                // Output codes 48 to 53.
                case "7024":
                case "7024L":
                case "7024R":
                case "87024":
                case "87024D":
                    io.totalSupportAOTypeCode = 6;
                    io.supportAOTypeCode = new byte[io.totalSupportAOTypeCode];
                    for (int x = 0; x < 6; x++)
                    {
                        io.supportAOTypeCode[x] = (byte)(x + 48);
                    }
                    break;
                #endregion
                #region
                // FR2024 appears only here, not in CheckVersionSupport. Output codes 0 to 5.
                case "Z2024":
                case "ZT-2024":
                case "FR2024":
                    io.totalSupportAOTypeCode = 6;
                    io.supportAOTypeCode = new byte[io.totalSupportAOTypeCode];
                    for (int x = 0; x < 6; x++)
                    {
                        io.supportAOTypeCode[x] = (byte)x;
                    }
                    break;
                #endregion
                #region
                // Ten IDs; 97028 and 97024 appear only here. Output codes 0 to 5.
                case "7024U":
                case "7024UD":
                case "87024U":
                case "97024U":
                case "97028U":
                case "87028U":
                case "97028":
                case "97024":
                case "7028":
                case "7028D":
                    io.totalSupportAOTypeCode = 6;
                    io.supportAOTypeCode = new byte[io.totalSupportAOTypeCode];
                    for (int x = 0; x < 6; x++)
                    {
                        io.supportAOTypeCode[x] = (byte)x;
                    }
                    break;
                #endregion
                #region
                // Output codes 0 and 1.
                case "87024C":
                case "87028C":
                case "87028CD":
                    io.totalSupportAOTypeCode = 2;
                    io.supportAOTypeCode = new byte[io.totalSupportAOTypeCode];
                    for (int x = 0; x < 2; x++)
                    {
                        io.supportAOTypeCode[x] = (byte)x;
                    }
                    break;
                #endregion
                #region
                // A single output code, 2.
                case "87028V":
                    io.totalSupportAOTypeCode = 1;
                    io.supportAOTypeCode = new byte[io.totalSupportAOTypeCode];
                    io.supportAOTypeCode[0] = 2;
                    break;
                #endregion
                #region
                // A single output code, 6.
                case "87028V2":
                    io.totalSupportAOTypeCode = 1;
                    io.supportAOTypeCode = new byte[io.totalSupportAOTypeCode];
                    io.supportAOTypeCode[0] = 6;
                    break;
                #endregion
                #region M2228C M2224C
                // Output codes 0, 1, 2 and 4.
                case "M2224CI":
                case "M2228CI":
                case "M2224CIS":
                case "M2228CIS":
                    io.totalSupportAOTypeCode = 4;
                    io.supportAOTypeCode = new byte[io.totalSupportAOTypeCode];
                    for (int x = 0; x < 3; x++)
                    {
                        io.supportAOTypeCode[x] = (byte)x;
                    }
                    io.supportAOTypeCode[3] = 4;
                    break;
                #endregion
                #region 7026
                // Fills both lists: output codes 0 to 5 and input codes 7 to 13 plus 26.
                case "7026":
                    io.totalSupportAOTypeCode = 6;
                    io.supportAOTypeCode = new byte[io.totalSupportAOTypeCode];
                    for (int x = 0; x < 6; x++)
                    {
                        io.supportAOTypeCode[x] = (byte)x;
                    }
                    io.totalSupportAITypeCode = 8;
                    io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                    for (int x = 0; x <= 6; x++)
                    {
                        io.supportAITypeCode[x] = (byte)(x + 7);
                    }
                    io.supportAITypeCode[7] = 26;
                    break;
                #endregion
                #region 87026P
                // The output codes are offset by 48, unlike 7026; the input list matches 7026.
                case "87026P":
                    io.totalSupportAOTypeCode = 6;
                    io.supportAOTypeCode = new byte[io.totalSupportAOTypeCode];
                    for (int x = 0; x < 6; x++)
                    {
                        io.supportAOTypeCode[x] = (byte)(x + 48);
                    }
                    io.totalSupportAITypeCode = 8;
                    io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                    for (int x = 0; x <= 6; x++)
                    {
                        io.supportAITypeCode[x] = (byte)(x + 7);
                    }
                    io.supportAITypeCode[7] = 26;
                    break;
                #endregion
                #region
                // Output codes 2 to 5 go to indexes 0 to 3; the input list matches 7026.
                case "Z2026":
                case "ZT-2026":
                    io.totalSupportAOTypeCode = 4;
                    io.supportAOTypeCode = new byte[io.totalSupportAOTypeCode];
                    for (int x = 2; x < 6; x++)
                    {
                        io.supportAOTypeCode[x-2] = (byte)x;
                    }
                    io.totalSupportAITypeCode = 8;
                    io.supportAITypeCode = new byte[io.totalSupportAITypeCode];
                    for (int x = 0; x <= 6; x++)
                    {
                        io.supportAITypeCode[x] = (byte)(x + 7);
                    }
                    io.supportAITypeCode[7] = 26;
                    break;
                #endregion
                #region
                // Split at hVersion 41221, with no offline bypass, so offline mode with an
                // hVersion of 0 gets the 4-entry list.
                case "tDA1P1R1":
                case "LC221":
                case "LC223":
                    if (io.module.hVersion >= 41221)
                    {
                        io.totalSupportAOTypeCode = 5;
                        io.supportAOTypeCode = new byte[io.totalSupportAOTypeCode];
                        for (int x = 0; x < 3; x++)
                        {
                            io.supportAOTypeCode[x] = (byte)x;
                        }
                        io.supportAOTypeCode[3] = 4;
                        io.supportAOTypeCode[4] = 7;
                    }
                    else
                    {
                        io.totalSupportAOTypeCode = 4;
                        io.supportAOTypeCode = new byte[io.totalSupportAOTypeCode];
                        for (int x = 0; x < 3; x++)
                        {
                            io.supportAOTypeCode[x] = (byte)x;
                        }
                        io.supportAOTypeCode[3] = 4;
                    }
                    break;
                #endregion
                // An unlisted ID leaves both type-code arrays and counts as they were.
                default:
                    break;
            }
        }
    }
}
