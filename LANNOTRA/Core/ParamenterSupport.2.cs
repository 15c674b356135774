/*
 * Decides which optional settings an I/O module offers, using its model ID and firmware version. A
 * single static method works in two phases. First, the model ID picks minimum version thresholds
 * for each feature: -1 means the feature is absent, and a nonnegative value is the lowest version
 * that has it. For some families the protocol fields supportedProtocol or useProtocol choose
 * between two thresholds. Second, each threshold becomes a flag on io or io.module. Offline remote
 * configurations get every present feature, offline local ones compare against configHVer, and
 * online modules compare against hVersion, while modules marked ru87K skip the comparisons and
 * have most flags cleared.
 */
namespace LANNOTRA
{
    /// <summary>
    /// Holds no fields, so every result is written into the io object passed to
    /// CheckVersionSupport, and two calls with the same inputs give the same flags.
    /// </summary>
    public static class ParamenterSupport
    {
        /// <summary>
        /// Must run after io.module.ID, io.supportedProtocol, io.useProtocol, io.module.ru87K,
        /// io.isOffline, io.isRemote, io.module.hVersion and io.module.configHVer are filled in,
        /// because both phases read them. It returns nothing: the switch overwrites threshold
        /// fields, then the region blocks overwrite the capability flags derived from them. io is
        /// passed by ref, so writes land in the caller's variable. A threshold that a case does not
        /// assign keeps the value io held before the call, and the flag is computed from that.
        /// </summary>
        public static void CheckVersionSupport(ref CIO io)
        {
            // Plain string switch: the match is exact and case-sensitive, so "7017r" or an ID with
            // trailing spaces falls to default, and a null ID goes to default without throwing.
            // Variant suffixes such as D, P, A, WF or IP65 are separate labels stacked on one
            // body. A new variant therefore needs its own label to pick up its family's
            // thresholds.
            switch (io.module.ID)
            {
                // 7041 family. Parity and delay depend on whether supportedProtocol is negative,
                // the 32-bit DI counter and DI filter thresholds are fixed, and reverse DI, WDT
                // and Modbus format are set to -1.
                case "7041":
                case "7041D":
                    // A negative supportedProtocol selects the high pair (0xB109 parity, 0xB200
                    // delay), and zero or more selects 0x113 and 0x200. Example: an online module
                    // at hVersion 0x150 gets hasParity true under the low pair (0x150 >= 0x113)
                    // but false under the high pair (0x150 < 0xB109).
                    if (io.supportedProtocol < 0)
                    {
                        io.parityVer = 0xB109;
                        io.delayVer = 0xB200;
                    }
                    else
                    {
                        io.parityVer = 0x113;
                        io.delayVer = 0x200;
                    }
                    // diCnt32Ver and diFilterVer live on io.module, not on io, and feed
                    // io.module.support32BitDICounter and io.module.hasDIFilter. With 0xB250, an
                    // online module at 0xB200 gets false and one at 0xB250 gets true.
                    io.module.diCnt32Ver = 0xB250;
                    // diReverseVer is assigned here and in most other cases, but no region below
                    // turns it into a flag, so this method only stores it.
                    io.diReverseVer = -1;
                    // A -1 threshold makes the matching region clear its flag whatever the
                    // version, because each region first tests threshold >= 0.
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    // DI filter thresholds are not set for every DI family: 7046, 7053, 7058 and
                    // 7059 leave diFilterVer unchanged, so their hasDIFilter follows whatever
                    // io.module already carried.
                    io.module.diFilterVer = 0xB300;
                    break;
                // 7046 family uses 0 for parity and delay, so any nonnegative version passes and
                // no protocol test is needed. It sets no diFilterVer.
                case "7046":
                case "7046D":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.module.diCnt32Ver = 0xB250;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                // 7051 family: same shape as 7041, but with its own low pair (0x110 parity, 0x111
                // delay) and diReverseVer 0 instead of -1.
                case "7051":
                case "7051D":
                    io.module.diCnt32Ver = 0xB250;
                    if (io.supportedProtocol < 0)
                    {
                        io.parityVer = 0xB109;
                        io.delayVer = 0xB200;
                    }
                    else
                    {
                        io.parityVer = 0x110;
                        io.delayVer = 0x111;
                    }
                    io.diReverseVer = 0;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    io.module.diFilterVer = 0xB300;
                    break;
                // 7052 family. The high pair starts parity at 0xB105 rather than 0xB109. The low
                // pair puts delay (0x150) below parity (0x170), so a module at 0x160 with
                // supportedProtocol >= 0 gets hasDelayTime true but hasParity false.
                case "7052":
                case "7052D":
                    io.module.diCnt32Ver = 0xB250;
                    if (io.supportedProtocol < 0)
                    {
                        io.parityVer = 0xB105;
                        io.delayVer = 0xB200;
                    }
                    else
                    {
                        io.parityVer = 0x170;
                        io.delayVer = 0x150;
                    }
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    io.module.diFilterVer = 0xB300;
                    break;
                // 7053 family keeps the 0xB109/0xB200 high pair, uses 0x200 for both low
                // thresholds and sets no diFilterVer.
                case "7053":
                case "7053D":
                    io.module.diCnt32Ver = 0xB250;
                    if (io.supportedProtocol < 0)
                    {
                        io.parityVer = 0xB109;
                        io.delayVer = 0xB200;
                    }
                    else
                    {
                        io.parityVer = 0x200;
                        io.delayVer = 0x200;
                    }
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                // 7058 uses thresholds in the 0xA range, which are numerically below the 0xB ones:
                // 0xA102 is 41218 against 45321 for 0xB109. A module reporting 0xA200 therefore
                // passes parity here but would fail it on 7041 with the same negative
                // supportedProtocol.
                case "7058":
                case "7058D":
                    io.module.diCnt32Ver = 0xB250;
                    if (io.supportedProtocol < 0)
                    {
                        io.parityVer = 0xA102;
                        io.delayVer = 0xA103;
                    }
                    else
                    {
                        io.parityVer = 0x200;
                        io.delayVer = 0x200;
                    }
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                // 7059 matches 7058 except for the high delay threshold, 0xA130 instead of 0xA103,
                // so the two differ only in when delay time appears.
                case "7059":
                case "7059D":
                    io.module.diCnt32Ver = 0xB250;
                    if (io.supportedProtocol < 0)
                    {
                        io.parityVer = 0xA102;
                        io.delayVer = 0xA130;
                    }
                    else
                    {
                        io.parityVer = 0x200;
                        io.delayVer = 0x200;
                    }
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                // 7044 family adds a second protocol test: supportedProtocol picks parity and
                // delay, while useProtocol alone picks the WDT threshold.
                case "7044":
                case "7044D":
                    io.module.diCnt32Ver = 0xB250;
                    if (io.supportedProtocol < 0)
                    {
                        io.parityVer = 0xB109;
                        io.delayVer = 0xB200;
                    }
                    else
                    {
                        io.parityVer = 0x200;
                        io.delayVer = 0x200;
                    }
                    // A negative useProtocol sets WDTVer to 0, which still passes any nonnegative
                    // version, so WDT stays available. Zero or more raises the bar to 0x200.
                    // Example: an online module at 0x150 gets hasWDT true with useProtocol -1 but
                    // false with useProtocol 1.
                    if (io.useProtocol < 0)
                        io.WDTVer = 0;
                    else
                        io.WDTVer = 0x200; //support WDT
                    io.diReverseVer = 0;
                    io.modbusFormatVer = -1;
                    break;                    
                // 7050 group, including A and AD variants, has the 7044 structure but takes the
                // 0x170/0x150 low pair that 7052 uses.
                case "7050":
                case "7050A":
                case "7050AD":
                case "7050D":
                    io.module.diCnt32Ver = 0xB250;
                    if (io.supportedProtocol < 0)
                    {
                        io.parityVer = 0xB109;
                        io.delayVer = 0xB200;
                    }
                    else
                    {
                        io.parityVer = 0x170;
                        io.delayVer = 0x150;
                    }
                    if (io.useProtocol < 0)
                        io.WDTVer = 0; //沒設定
                    else
                        io.WDTVer = 0x200; //support WDT
                    io.diReverseVer = 0;
                    io.modbusFormatVer = -1;
                    break;
                // 7054 group, including the P variants, has no protocol branching. Every feature
                // except Modbus format gets threshold 0, so an online module with any nonnegative
                // hVersion reports parity, delay, reverse DI and WDT. diFilterVer is left
                // unchanged.
                case "7054":
                case "7054D":
                case "7054P":
                case "7054PD":
                    io.module.diCnt32Ver = 0xB250;
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = 0;
                    io.WDTVer = 0;
                    io.modbusFormatVer = -1;
                    break;
                // 7055 family. When useProtocol is 0 or more, WDT needs 0x135 instead of 0x200,
                // and the low parity threshold 0x134 sits one below it. A module at exactly 0x134
                // with both protocol fields nonnegative gets parity but not WDT.
                case "7055":
                case "7055D":
                    io.module.diCnt32Ver = 0xB250;
                    if (io.supportedProtocol < 0)
                    {
                        io.parityVer = 0xB109;
                        io.delayVer = 0xB200;
                    }
                    else
                    {
                        io.parityVer = 0x134;
                        io.delayVer = 0x200;
                    }
                    io.diReverseVer = -1;
                    // Same useProtocol rule as 7044, but with the 0x135 bar.
                    if (io.useProtocol < 0)
                        io.WDTVer = 0;
                    else
                        io.WDTVer = 0x135; //support WDT
                    io.modbusFormatVer = -1;
                    io.module.diFilterVer = 0xB300;
                    break;
                // 705816 and 705916 have identical bodies: fixed zero thresholds for parity, delay
                // and WDT, with reverse DI and Modbus format off.
                case "705816":
                case "705816D":
                    io.module.diCnt32Ver = 0xB250;
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = -1;
                    break;
                case "705916":
                case "705916D":
                    io.module.diCnt32Ver = 0xB250;
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = -1;
                    break;
                // 7060 family uses 0x170 for both low thresholds, ties WDT to useProtocol and sets
                // the 0xB300 DI filter threshold.
                case "7060":
                case "7060D":
                    io.module.diCnt32Ver = 0xB250;
                    if (io.supportedProtocol < 0)
                    {
                        io.parityVer = 0xB109;
                        io.delayVer = 0xB200;
                    }
                    else
                    {
                        io.parityVer = 0x170;
                        io.delayVer = 0x170;
                    }
                    if (io.useProtocol < 0)
                        io.WDTVer = 0; //沒設定
                    else
                        io.WDTVer = 0x200; //support WDT
                    io.diReverseVer = -1;
                    io.modbusFormatVer = -1;
                    io.module.diFilterVer = 0xB300;
                    break;
                // 7063 group, including A and B variants. Its high parity threshold 0xB104 is
                // below the usual 0xB109, so versions 0xB104 through 0xB108 get parity here but
                // not on 7041.
                case "7063":
                case "7063A":
                case "7063AD":
                case "7063B":
                case "7063BD":
                case "7063D":
                    io.module.diCnt32Ver = 0xB250;
                    if (io.supportedProtocol < 0)
                    {
                        io.parityVer = 0xB104;
                        io.delayVer = 0xB200;
                    }
                    else
                    {
                        io.parityVer = 0x200;
                        io.delayVer = 0x200;
                    }
                    if (io.useProtocol < 0)
                        io.WDTVer = 0; //沒設定
                    else
                        io.WDTVer = 0x200; //support WDT
                    io.diReverseVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                // 7065 group raises both low thresholds to 0x220. With both protocol fields
                // nonnegative, a module at 0x200 passes WDT (0x200) but fails parity and delay.
                case "7065":
                case "7065A":
                case "7065AD":
                case "7065B":
                case "7065BD":
                case "7065D":
                    io.module.diCnt32Ver = 0xB250;
                    if (io.supportedProtocol < 0)
                    {
                        io.parityVer = 0xB109;
                        io.delayVer = 0xB200;
                    }
                    else
                    {
                        io.parityVer = 0x220;
                        io.delayVer = 0x220;
                    }
                    if (io.useProtocol < 0)
                        io.WDTVer = 0; //沒設定
                    else
                        io.WDTVer = 0x200; //support WDT
                    io.diReverseVer = -1;
                    io.modbusFormatVer = -1;
                    io.module.diFilterVer = 0xB300;
                    break;
                // From 7042 down to 7069 the cases assign no diCnt32Ver, so support32BitDICounter
                // for these families is computed from whatever io.module.diCnt32Ver held before
                // the call.
                case "7042":
                case "7042D":
                    // The 0xB106/0xB107 high pair is shared by 7042, 7043 and 7045. Only their low
                    // pairs differ: 0x200 for 7042 and 7043, 0x110 for 7045.
                    if (io.supportedProtocol < 0)
                    {
                        io.parityVer = 0xB106;
                        io.delayVer = 0xB107;
                    }
                    else
                    {
                        io.parityVer = 0x200;
                        io.delayVer = 0x200;
                    }
                    if (io.useProtocol < 0)
                        io.WDTVer = 0; //沒設定
                    else
                        io.WDTVer = 0x200; //support WDT
                    io.diReverseVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                case "7043":
                case "7043D":
                    if (io.supportedProtocol < 0)
                    {
                        io.parityVer = 0xB106;
                        io.delayVer = 0xB107;
                    }
                    else
                    {
                        io.parityVer = 0x200;
                        io.delayVer = 0x200;
                    }
                    if (io.useProtocol < 0)
                        io.WDTVer = 0; //沒設定
                    else
                        io.WDTVer = 0x200; //support WDT
                    io.diReverseVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                case "7045":
                case "7045D":
                    if (io.supportedProtocol < 0)
                    {
                        io.parityVer = 0xB106;
                        io.delayVer = 0xB107;
                    }
                    else
                    {
                        io.parityVer = 0x110;
                        io.delayVer = 0x110;
                    }
                    if (io.useProtocol < 0)
                        io.WDTVer = 0; //沒設定
                    else
                        io.WDTVer = 0x200; //support WDT
                    io.diReverseVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                // 7061 and 7064 use 0xB200 for both high thresholds, so on those modules parity
                // and delay always appear together.
                case "7061":
                case "7061D":
                    if (io.supportedProtocol < 0)
                    {
                        io.parityVer = 0xB200;
                        io.delayVer = 0xB200;
                    }
                    else
                    {
                        io.parityVer = 0x200;
                        io.delayVer = 0x200;
                    }
                    if (io.useProtocol < 0)
                        io.WDTVer = 0; //沒設定
                    else
                        io.WDTVer = 0x200; //support WDT
                    io.diReverseVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                case "7064":
                case "7064D":
                    if (io.supportedProtocol < 0)
                    {
                        io.parityVer = 0xB200;
                        io.delayVer = 0xB200;
                    }
                    else
                    {
                        io.parityVer = 0x200;
                        io.delayVer = 0x200;
                    }
                    if (io.useProtocol < 0)
                        io.WDTVer = 0; //沒設定
                    else
                        io.WDTVer = 0x200; //support WDT
                    io.diReverseVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                // 7066 and 7067 take the 0xB104 high parity threshold that 7063 uses. For 7067 the
                // low pair is 0x170 instead of 0x200.
                case "7066":
                case "7066D":
                    if (io.supportedProtocol < 0)
                    {
                        io.parityVer = 0xB104;
                        io.delayVer = 0xB200;
                    }
                    else
                    {
                        io.parityVer = 0x200;
                        io.delayVer = 0x200;
                    }
                    if (io.useProtocol < 0)
                        io.WDTVer = 0; //沒設定
                    else
                        io.WDTVer = 0x200; //support WDT
                    io.diReverseVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                case "7067":
                case "7067D":
                    if (io.supportedProtocol < 0)
                    {
                        io.parityVer = 0xB104;
                        io.delayVer = 0xB200;
                    }
                    else
                    {
                        io.parityVer = 0x170;
                        io.delayVer = 0x170;
                    }
                    if (io.useProtocol < 0)
                        io.WDTVer = 0; //沒設定
                    else
                        io.WDTVer = 0x200; //support WDT
                    io.diReverseVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                // 7068 and 7069 fix parity and delay at 0. Unlike the families above, they base
                // WDT on supportedProtocol rather than useProtocol: a negative value gives
                // threshold 0, otherwise 0x200.
                case "7068":
                case "7068D":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    if (io.supportedProtocol < 0)
                    {
                        io.WDTVer = 0; //沒設定
                    }
                    else
                        io.WDTVer = 0x200; //support WDT
                    io.modbusFormatVer = -1;
                    break;
                case "7069":
                case "7069D":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    if (io.supportedProtocol < 0)
                    {
                        io.WDTVer = 0; //沒設定
                    }
                    else
                        io.WDTVer = 0x200; //support WDT
                    io.modbusFormatVer = -1;
                    break;
                // 7002 and 7003 are constant cases with a Modbus format threshold of 0x209. An
                // online module at 0x208 gets hasModbusEngineer false, and one at 0x209 gets true.
                case "7002":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0x209;
                    break;
                case "7003":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0x209;
                    break;
                // 7004 allows Modbus format at any version but turns WDT off. The 7004PTO label
                // below turns Modbus format off as well, and 7005 enables both.
                case "7004":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = 0;
                    break;
                case "7004PTO":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                case "7005":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                // 7011 and its P variants disable delay with -1, require 0xB107 for parity and
                // allow WDT and Modbus format at any version.
                case "7011":
                case "7011D":
                    io.parityVer = 0xB107;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                case "7011P":
                case "7011PD":
                    io.parityVer = 0xB107;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                // The 7012 group (including F variants) and 7014 enable only WDT, at threshold 0;
                // every other feature is -1.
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
                // 7013 sets aiSampleRateVer, a threshold that no region in this method evaluates.
                // The P variants below share its parity, delay and sample-rate values but enable
                // WDT and Modbus format, which the plain 7013 disables.
                case "7013":
                case "7013D":
                    io.parityVer = 0xB107;
                    io.delayVer = 0xB200;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    io.aiSampleRateVer = 0xB109;
                    break;
                case "7013P":
                case "7013PD":
                    io.parityVer = 0xB107;
                    io.delayVer = 0xB200;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    io.aiSampleRateVer = 0xB109;
                    break;
                case "7014":
                case "7014D":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = -1;
                    break;
                // 7015 and 7015P: parity from 0xB202, delay from 0xB206 and Modbus format from
                // 0xB202. A module at 0xB204 therefore has parity and Modbus format but not delay
                // time.
                case "7015":
                case "7015P":
                    io.parityVer = 0xB202;
                    io.delayVer = 0xB206;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = 0xB202;
                    break;
                // The 7016 variants share the 0xB106/0xB107 pair with 7042 and allow WDT and
                // Modbus format at any version.
                case "7016":
                case "7016D":
                case "7016P":
                case "7016PD":
                    io.parityVer = 0xB106;
                    io.delayVer = 0xB107;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                // The 7017 group stacks twelve labels, including the lower-case 7017mC16, on one
                // body. Their thresholds are identical except for the exact-ID test below.
                case "7017":
                case "7017A5":
                case "7017C":
                case "7017F":
                case "7017FC":
                case "7017HL":
                case "7017RC":
                case "7017mC16":
                case "7017R":
                case "7017RM":
                case "7017RMS":
                case "7017Z":
                    io.parityVer = 0xB206;
                    io.delayVer = 0xB301;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = 0xB209;
                    // Only the exact label 7017R gets a channel type code threshold (0xB309). The
                    // other eleven labels leave moduleToChTypeCodeVer unchanged, so their
                    // hasModuleToChTypeCode depends on its prior value.
                    if (io.module.ID == "7017R")
                    {
                        io.moduleToChTypeCodeVer = 0xB309;
                    }
                    break;
                // The 8018, 8015, 9018 and 9015 labels, with and without numeric suffixes, set
                // rtuOnly, disable channel type code with -1 and allow thermo open and Modbus
                // format at any version. No case in the switch assigns rtuOnly false, so this
                // method can set it but never clear it.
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
                    io.rtuOnly = true;
                    break;
                // 7018, 7018BL, 7018P and 7018R share parity 0xB209. Delay depends on useProtocol,
                // and Modbus format and the 7018R extras depend on the exact ID.
                case "7018":
                case "7018BL":
                case "7018P":
                case "7018R":
                    io.parityVer = 0xB209;
                    // The test here is useProtocol >= 1, not < 0, so a useProtocol of 0 takes the
                    // else branch with the negatives and gets the higher 0xB306 delay threshold.
                    // Only 1 or more lowers it to 0xB201.
                    if (io.useProtocol >= 1)
                        io.delayVer = 0xB201;
                    else
                        io.delayVer = 0xB306;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    // 7018P alone allows Modbus format at any version; 7018, 7018BL and 7018R need
                    // 0xB301.
                    if (io.module.ID == "7018P") io.modbusFormatVer = 0;
                    else io.modbusFormatVer = 0xB301;
                    // 7018R enables thermo open and channel type code from 0xB405. The other three
                    // labels leave both thresholds unchanged.
                    if (io.module.ID == "7018R")
                    {
                        io.thermoOpenVer = 0xB405;
                        io.moduleToChTypeCodeVer = 0xB405;
                    }
                    break;
                // 701816 and 701816K: zero thresholds for parity, delay and Modbus format, with
                // reverse DI and WDT off.
                case "701816":
                case "701816K":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = 0;
                    break;
                // 7018Z repeats the 7018 delay rule but allows Modbus format at any version, and
                // it assigns nothing to thermo open or channel type code.
                case "7018Z":
                    io.parityVer = 0xB209;
                    if (io.useProtocol >= 1)
                        io.delayVer = 0xB201;
                    else
                        io.delayVer = 0xB306;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = 0;
                    break;
                // The 7019 labels use parity 0xB301 and Modbus format 0xB300. Delay follows the
                // same useProtocol >= 1 rule, but the else threshold is 0xB305 instead of 0xB306.
                case "7019":
                case "7019R":
                case "7019Z":
                    io.parityVer = 0xB301;
                    if (io.useProtocol >= 1)
                        io.delayVer = 0xB201;
                    else
                        io.delayVer = 0xB305;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = 0xB300;
                    break;
                // 7021 and 7021P enable only WDT. 7021A below opens everything except reverse DI.
                case "7021":
                case "7021P":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = -1;
                    
                    break;
                case "7021A":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                // 7022 uses 0xB102 for parity, delay and Modbus format alike. 7022A keeps Modbus
                // format at 0xB102 but allows parity and delay at any version.
                case "7022":
                    io.parityVer = 0xB102;
                    io.delayVer = 0xB102; //D/A output delay
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0xB102;
                    break;
                case "7022A":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0xB102;
                    break;
                // For 7024, 7024R and 7024L, useProtocol decides delay and WDT together. A value
                // of 1 or more sets both to 0xA108, and anything lower sets delay to 0xA200 and
                // WDT to 0. Example: online at 0xA150 with useProtocol 0 gives hasDelayTime false
                // and hasWDT true, while useProtocol 1 makes both true.
                case "7024":
                case "7024R":
                case "7024L":
                    io.parityVer = 0xA108;
                    if (io.useProtocol >= 1)
                    {
                        io.delayVer = 0xA108;
                        io.WDTVer = 0xA108;
                    }
                    else
                    {
                        io.delayVer = 0xA200;
                        io.WDTVer = 0;
                    }
                    io.diReverseVer = -1;
                    io.modbusFormatVer = 0xA108;
                    break;
                // 7024U, 7024UD, 7026, 7028 and 7028D get the same constant set: every listed
                // feature at 0 except reverse DI.
                case "7024U":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                case "7024UD":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                case "7026":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                case "7028":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                // The M2228 and M2224 CIS and CI labels also allow battery backup at any version
                // and set hardwareProtocol. Like rtuOnly, hardwareProtocol is never assigned false
                // in this method.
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
                case "7028D":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                // 7033 shares the 0xB107/0xB200 pair with 7013 but turns WDT and Modbus format off
                // and sets no sample-rate threshold.
                case "7033":
                case "7033D":
                    io.parityVer = 0xB107;
                    io.delayVer = 0xB200;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                // The 7080 labels fix WDT at 0xB206 with no protocol test, alongside parity 0xA203
                // and delay 0xA204.
                case "7080":
                case "7080B":
                case "7080BD":
                case "7080D":
                    io.parityVer = 0xA203;
                    io.delayVer = 0xA204;
                    io.diReverseVer = -1;
                    io.WDTVer = 0xB206;
                    io.modbusFormatVer = -1;
                    break;
                // The 7083 labels switch every feature off with -1.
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
                // 7084 allows Modbus format at any version but not WDT. 7088 and 7088D below do
                // the reverse, and 708816 turns both off.
                case "7084":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = 0;
                    break;
                case "7088":
                case "7088D":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = -1;
                    break;
                case "708816":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                // GPS721 is the only case that sets gps485Ver. Its 0x270 drives hasGPS485 in the
                // last region, and its parity and delay need 0x200.
                case "GPS721":
                    io.parityVer = 0x200;
                    io.delayVer = 0x200;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = -1;    
                    io.gps485Ver = 0x270;
                    break;
                // Among the t-series constants, tAD2, tAD5, tAD5C, tAD8, tAD8C and tTH8 allow
                // Modbus format but not WDT. tAD4P2C2 instead allows WDT and reverse DI without
                // Modbus format.
                case "tAD2":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = 0;
                    break;
                case "tAD4P2C2":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = 0;
                    io.WDTVer = 0;
                    io.modbusFormatVer = -1;
                    break;
                case "tAD5":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = 0;
                    break;
                case "tAD5C":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = 0;
                    break;
                case "tAD8":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = 0;
                    break;
                case "tAD8C":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = 0;
                    break;
                // tC8 and the tP, tPD, tR and tSL labels allow WDT beside parity and delay, but
                // not Modbus format. tDA1P1R1 allows all four.
                case "tC8":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = -1;
                    break;
                case "tDA1P1R1":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                case "tP2POR2":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = -1;
                    break;
                case "tP2R2":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = -1;
                    break;
                case "tP3POR3":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = -1;
                    break;
                case "tP3R3":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = -1;
                    break;
                case "tP4A4":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = -1;
                    break;
                case "tP4C4":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = -1;
                    break;
                case "tP8":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = -1;
                    break;
                case "tPD3R3":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = -1;
                    break;
                case "tPDW8":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = -1;
                    break;
                case "tR5":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = -1;
                    break;
                case "tSL-P4R1":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = -1;
                    break;
                case "tSL-PA4R1":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = -1;
                    break;
                case "tTH8":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = 0;
                    break;
                // tZT-P4C4 disables parity and delay, leaving only WDT.
                case "tZT-P4C4":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = -1;
                    break;
                // SOE-P16R4 has every feature off.
                case "SOE-P16R4":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                // 2004 and 201816 differ only in Modbus format: off for 2004 and any version for
                // 201816. 2060 below turns parity and delay off but enables reverse DI and WDT.
                case "2004":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                case "201816":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = 0; 
                    break;
                case "2060":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = 0;
                    io.WDTVer = 0;
                    io.modbusFormatVer = -1;
                    break;
                case "601816":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = 0;
                    break;
                case "608532":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    io.module.hasDIFilter = true;
                    break;
                case "608832":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = -1;
                    break;
                case "7H17":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                // DDC6026 allows parity, delay, WDT and Modbus format at any version and sets
                // rtuOnly, as the XV, DL10 and DL11 cases below also do.
                case "DDC6026":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    io.rtuOnly = true;
                    break;
                // DGW521, and 7H17 above, keep only parity and delay.
                case "DGW521":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                case "M-6026U-32":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                case "M2004":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = 0;
                    break;
                case "M2017":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = 0;
                    break;
                case "SL-P6R1-WF":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = -1;
                    break;
                case "SL-P6R1":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = -1;
                    break;
                case "WDT03":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                // Every XV case disables parity with -1, allows delay at any version and sets
                // rtuOnly. Reverse DI is on for XV107, XV110, XV116, XV303, XV306, XV307, XV308
                // and XV310, and off for XV111, XV119 and XV484. Modbus format is on only for
                // XV306, XV307, XV308 and XV310.
                case "XV107":
                    io.parityVer = -1;
                    io.delayVer = 0;
                    io.diReverseVer = 0;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    io.rtuOnly = true;
                    break;
                case "XV110":
                    io.parityVer = -1;
                    io.delayVer = 0;
                    io.diReverseVer = 0;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    io.rtuOnly = true;
                    break;
                case "XV111":
                    io.parityVer = -1;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    io.rtuOnly = true;
                    break;
                case "XV116":
                    io.parityVer = -1;
                    io.delayVer = 0;
                    io.diReverseVer = 0;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    io.rtuOnly = true;
                    break;
                case "XV119":
                    io.parityVer = -1;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    io.rtuOnly = true;
                    break;
                case "XV303":
                    io.parityVer = -1;
                    io.delayVer = 0;
                    io.diReverseVer = 0;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    io.rtuOnly = true;
                    break;
                case "XV306":
                    io.parityVer = -1;
                    io.delayVer = 0;
                    io.diReverseVer = 0;
                    io.WDTVer = -1;
                    io.modbusFormatVer = 0;
                    io.rtuOnly = true;
                    break;
                case "XV307":
                    io.parityVer = -1;
                    io.delayVer = 0;
                    io.diReverseVer = 0;
                    io.WDTVer = -1;
                    io.modbusFormatVer = 0;
                    io.rtuOnly = true;
                    break;
                case "XV308":
                    io.parityVer = -1;
                    io.delayVer = 0;
                    io.diReverseVer = 0;
                    io.WDTVer = -1;
                    io.modbusFormatVer = 0;
                    io.rtuOnly = true;
                    break;
                case "XV310":
                    io.parityVer = -1;
                    io.delayVer = 0;
                    io.diReverseVer = 0;
                    io.WDTVer = -1;
                    io.modbusFormatVer = 0;
                    io.rtuOnly = true;
                    break;
                case "XV484":
                    io.parityVer = -1;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    io.rtuOnly = true;
                    break;
                // Z2015 and Z2017 disable everything. Z2017C and Z2018 add Modbus format, Z2024
                // also enables parity and WDT, and Z2026 enables WDT and Modbus format.
                case "Z2015":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                case "Z2017":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                case "Z2017C":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = 0;
                    break;
                case "Z2018":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = 0;
                    break;
                case "Z2024":
                    io.parityVer = 0;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                case "Z2026":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                // ZT-2005-C1, ZT-2005-C8, ZT-2015, ZT-2017, ZT-2017C and ZT-2018 allow only Modbus
                // format. ZT-2024 adds WDT, and ZT-2026, ZT-2042, ZT-2043, ZT-2052, ZT-2053,
                // ZT-2055 and ZT-2060 allow only WDT.
                case "ZT-2005-C1":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = 0;
                    break;
                case "ZT-2005-C8":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = 0;
                    break;
                case "ZT-2015":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = 0;
                    break;
                case "ZT-2017":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = 0;
                    break;
                case "ZT-2017C":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = 0;
                    break;
                case "ZT-2018":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = 0;
                    break;
                case "ZT-2024":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                case "ZT-2026":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = -1;
                    break;
                case "ZT-2042":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = -1;
                    break;
                case "ZT-2043":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = -1;
                    break;
                case "ZT-2052":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = -1;
                    break;
                case "ZT-2053":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = -1;
                    break;
                case "ZT-2055":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = -1;
                    break;
                case "ZT-2060":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = -1;
                    break;
                // The CL labels also set lowAlmStartCh and hiAlmStartCh. These are plain values
                // rather than version thresholds, and no region in this method evaluates them.
                // Each CL group lists hyphenated, compact, E and WF spellings separately because
                // the match is exact.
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
                case "CL-203-WF":
                case "CL203":
                case "CL203E":
                case "CL203WF":
                    // CL203 and CL204 set lowAlmStartCh to 2 rather than 1; their version
                    // thresholds are the same as CL201.
                    io.lowAlmStartCh = 2;
                    io.hiAlmStartCh = 0;
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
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
                case "CL-213-WF":
                case "CL213":
                case "CL213E":
                case "CL213EWF":
                case "CL213WF":
                    // CL213 sets lowAlmStartCh to 3, and its group also lists the EWF spelling.
                    io.lowAlmStartCh = 3;
                    io.hiAlmStartCh = 0;
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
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
                case "CL229":
                case "CL229E":
                case "CL229EWF":
                case "CL229WF":
                    // CL229 sets lowAlmStartCh to 5, the largest value for that field in this
                    // switch.
                    io.lowAlmStartCh = 5;
                    io.hiAlmStartCh = 0;
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                // CL250 swaps the pattern: lowAlmStartCh 0 and hiAlmStartCh 1, as DL1050 does
                // below. The other CL labels keep hiAlmStartCh at 0.
                case "CL250":
                case "CL250E":
                case "CL250EWF":
                case "CL250WF":
                    io.lowAlmStartCh = 0;
                    io.hiAlmStartCh = 1;
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                // DL101 and DL110 set both alarm fields to 0. Their thresholds match the CL
                // labels: all at 0 except reverse DI.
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
                // The DL301, DL302 and DL303 groups list hyphenated and compact spellings of each
                // BLE, WF and IP65 variant. DL303 sets lowAlmStartCh to 2, while DL301 and DL302
                // set it to 1.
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
                // DL1020, DL1021/DL1022, DL1023, DL1028 and DL1038 set lowAlmStartCh to 1, 2, 3, 2
                // and 4 respectively. DL1050 uses hiAlmStartCh 1 instead.
                case "DL1020":
                    io.lowAlmStartCh = 1;
                    io.hiAlmStartCh = 0;
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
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
                case "DL1023":
                    io.lowAlmStartCh = 3;
                    io.hiAlmStartCh = 0;
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                case "DL1028":
                    io.lowAlmStartCh = 2;
                    io.hiAlmStartCh = 0;
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                case "DL1038":
                    io.lowAlmStartCh = 4;
                    io.hiAlmStartCh = 0;
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                case "DL1050":
                    io.lowAlmStartCh = 0;
                    io.hiAlmStartCh = 1;
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                // DL120 and DL120E assign no alarm fields, so lowAlmStartCh and hiAlmStartCh keep
                // their prior values for these IDs.
                case "DL120":
                case "DL120E":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                // The DLW labels share lowAlmStartCh 1 and the same constant thresholds as the CL
                // labels.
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
                // DL10 and DL11 assign no diReverseVer, so it keeps its prior value. DL10 also
                // turns delay off with -1, and both set rtuOnly.
                case "DL10":
                    io.parityVer = 0;
                    io.delayVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    io.rtuOnly = true;
                    break;
                case "DL11":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    io.rtuOnly = true;
                    break;
                // The iSN, LC, PIR and SC labels below all allow parity, delay, WDT and Modbus
                // format at any version and turn reverse DI off. The one exception is iSN104,
                // which disables WDT.
                case "iSN-201-WF":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                case "iSN-301-WF":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                case "iSN101":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                case "iSN104":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = 0;
                    break;
                case "iSN201":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                case "iSN201E":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                case "iSN201WF":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                case "iSN301":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                case "iSN301E":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                case "iSN301WF":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                case "LC101":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                case "LC101H":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                case "LC102":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                case "LC102H":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                case "LC103":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                case "LC104":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                case "LC131":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                case "LC221":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                case "LC223":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                case "LC291":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                case "LC305":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                case "PIR-230-WF":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                case "PIR130":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                case "PIR230":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                case "PIR230E":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                case "PIR230EWF":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                case "PIR230WF":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                case "PIR231":
                case "PIR234":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                case "PIR-231-WF":
                case "PIR-234-WF":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                case "PIR231E":
                case "PIR234E":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                case "PIR231EWF":
                case "PIR234EWF":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                case "PIR231WF":
                case "PIR234WF":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                case "SC4104":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                case "SC6104":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                // 87002 enables reverse DI and WDT but not Modbus format. 87004 keeps only parity
                // and delay, and 87005 adds WDT.
                case "87002":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = 0;
                    io.WDTVer = 0;
                    io.modbusFormatVer = -1;
                    break;
                case "87004":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                case "87005":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = -1;
                    break;
                // 87013 takes the same parity and delay thresholds as 7013, but it disables Modbus
                // format and sets no aiSampleRateVer.
                case "87013":
                    io.parityVer = 0xB107;
                    io.delayVer = 0xB200;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer =-1; 
                    break;
                case "87015":
                    io.parityVer = 0xB202;
                    io.delayVer = 0xB206;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                // 87015P keeps the 0xB202 parity threshold of 87015 but disables delay.
                case "87015P":
                    io.parityVer = 0xB202;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                case "87016":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = -1;
                    break;
                // The 87017 labels are separate cases with identical bodies: parity 0xB206, delay
                // 0xB301, everything else off. Unlike 7017R, 87017R sets no channel type code
                // threshold.
                case "87017":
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
                    io.WDTVer = -1;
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
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                case "87017ML":
                    io.parityVer = 0xB206;
                    io.delayVer = 0xB301;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                case "87017R":
                    io.parityVer = 0xB206;
                    io.delayVer = 0xB301;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                case "87017RC":
                    io.parityVer = 0xB206;
                    io.delayVer = 0xB301;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                case "87017RM":
                    io.parityVer = 0xB206;
                    io.delayVer = 0xB301;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                case "87017RMS":
                    io.parityVer = 0xB206;
                    io.delayVer = 0xB301;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                case "87017Z":
                    io.parityVer = 0xB206;
                    io.delayVer = 0xB301;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                // The 87018 labels use a fixed delay threshold of 0xB306 with no useProtocol test.
                // This is the value the 7018 cases pick when useProtocol is below 1.
                case "87018":
                    io.parityVer = 0xB209;
                    io.delayVer = 0xB306;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                case "87018P":
                    io.parityVer = 0xB209;
                    io.delayVer = 0xB306;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                case "87018PW":
                    io.parityVer = 0xB209;
                    io.delayVer = 0xB306;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                case "87018R":
                    io.parityVer = 0xB209;
                    io.delayVer = 0xB306;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                case "87018Z":
                    io.parityVer = 0xB209;
                    io.delayVer = 0xB306;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                // The 87019 labels take the 87017 values (parity 0xB206, delay 0xB301) rather than
                // the 7019 ones.
                case "87019":
                    io.parityVer = 0xB206;
                    io.delayVer = 0xB301;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                case "87019P":
                    io.parityVer = 0xB206;
                    io.delayVer = 0xB301;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                case "87019R":
                    io.parityVer = 0xB206;
                    io.delayVer = 0xB301;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                case "87019Z":
                    io.parityVer = 0xB206;
                    io.delayVer = 0xB301;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                // 87022 and 87026 share parity 0xA105 and delay 0xA106, with WDT allowed at any
                // version.
                case "87022":
                    io.parityVer = 0xA105;
                    io.delayVer = 0xA106; //D/A output delay
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = -1;
                    break;
                // 87024, 87024D and 87024C fix parity and delay at 0xA108 and WDT at 0 with no
                // useProtocol test, unlike 7024.
                case "87024":
                    io.parityVer = 0xA108;
                    io.delayVer = 0xA108;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = -1;
                    break;
                case "87024D":
                    io.parityVer = 0xA108;
                    io.delayVer = 0xA108;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = -1;
                    break;
                case "87024C":
                    io.parityVer = 0xA108;
                    io.delayVer = 0xA108;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = -1;
                    break;
                // 87024U and 87028U are the only cases with a nonzero battery backup threshold,
                // 0xA202. Online modules below that version get hasBatteryBackpu false.
                case "87024U":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = -1;
                    io.batteryBackupVer = 0xA202;
                    break;
                case "87026":
                    io.parityVer = 0xA105;
                    io.delayVer = 0xA106; //D/A output delay
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = -1;
                    break;
                case "87026P":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = -1;
                    break;
                case "87028C":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = -1;
                    break;
                case "87028CD":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = -1;
                    break;
                case "87028U":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = -1;
                    io.batteryBackupVer = 0xA202;
                    break;
                case "87028V":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = -1;
                    break;
                case "87028V2":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                // From 87037 to 87069 every case uses parity 0xA109 and delay 0xA201 with Modbus
                // format off. They differ only in WDT (0 or -1) and, for the 87053 variants, a DI
                // filter threshold.
                case "87037":
                    io.parityVer = 0xA109;
                    io.delayVer = 0xA201;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = -1;
                    break;
                case "87040":
                    io.parityVer = 0xA109;
                    io.delayVer = 0xA201;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = -1;
                    break;
                case "87041":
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
                    io.WDTVer = 0;
                    io.modbusFormatVer = -1;
                    break;
                case "87046":
                    io.parityVer = 0xA109;
                    io.delayVer = 0xA201;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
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
                case "87053P":
                    io.parityVer = 0xA109;
                    io.delayVer = 0xA201;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    // The 87053 variants set io.module.diFilterVer to 0xA204. None of them assigns
                    // diCnt32Ver.
                    io.module.diFilterVer = 0xA204;
                    break;
                case "87053A5":
                    io.parityVer = 0xA109;
                    io.delayVer = 0xA201;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    io.module.diFilterVer = 0xA204;
                    break;
                case "87053E5":
                    io.parityVer = 0xA109;
                    io.delayVer = 0xA201;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    io.module.diFilterVer = 0xA204;
                    break;
                case "87053ML":
                    io.parityVer = 0xA109;
                    io.delayVer = 0xA201;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    io.module.diFilterVer = 0xA204;
                    break;
                case "87054":
                    io.parityVer = 0xA109;
                    io.delayVer = 0xA201;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = -1;
                    break;
                case "87055":
                    io.parityVer = 0xA109;
                    io.delayVer = 0xA201;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = -1;
                    break;
                case "87057":
                    io.parityVer = 0xA109;
                    io.delayVer = 0xA201;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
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
                    io.WDTVer = 0;
                    io.modbusFormatVer = -1;
                    break;
                case "87063":
                    io.parityVer = 0xA109;
                    io.delayVer = 0xA201;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = -1;
                    break;
                case "87064":
                    io.parityVer = 0xA109;
                    io.delayVer = 0xA201;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = -1;
                    break;
                case "87065":
                    io.parityVer = 0xA109;
                    io.delayVer = 0xA201;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = -1;
                    break;
                case "87066":
                    io.parityVer = 0xA109;
                    io.delayVer = 0xA201;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = -1;
                    break;
                case "87068":
                    io.parityVer = 0xA109;
                    io.delayVer = 0xA201;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = -1;
                    break;
                case "87069":
                    io.parityVer = 0xA109;
                    io.delayVer = 0xA201;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = -1;
                    break;
                // 87082 uses 0xB203 for parity and 0xB204 for delay. 87084 and 87088 allow parity
                // and delay at any version, and 87089, 87211 and the 87H17 labels turn everything
                // off except WDT for 87211.
                case "87082":
                    io.parityVer = 0xB203;
                    io.delayVer = 0xB204;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                case "87084":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                case "87088":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                case "87089":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                case "87211":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = -1;
                    break;
                case "87H17":
                case "I-87H17W":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                // 97015, 97017Z, 97018, 97018Z and 97019 allow only parity and delay. 97024,
                // 97024U, 97028 and 97028U also allow WDT and Modbus format.
                case "97015":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                case "97017Z":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                case "97018":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                case "97018Z":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                case "97019":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                case "97024":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                case "97024U":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                case "97028":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                case "97028U":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                // 7521 through 7527, and 8410 and 8411 below, allow parity at any version but
                // disable delay, WDT and Modbus format.
                case "7521":
                    io.parityVer = 0;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                case "7522":
                    io.parityVer = 0;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1; 
                    break;
                case "7523":
                    io.parityVer = 0;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                case "7524":
                    io.parityVer = 0;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                case "7527":
                    io.parityVer = 0;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                case "8410":
                    io.parityVer = 0;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                case "8411":
                    io.parityVer = 0;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                // 8430 through the ET, iP, RU and USB labels set every feature to -1, so the
                // comparison phase clears each threshold-driven flag for them.
                case "8430":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                case "8431":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                case "8441":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                case "8810":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                case "8811":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                case "8830":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                case "8831":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                case "8841":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                case "8KE4":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                case "8KE8":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                case "ET-87P4":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                case "ET-87P8":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                case "iP-8411":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                case "iP-8441":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                case "iP-8811":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                case "iP-8841":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                case "RU-87P1":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                case "RU-87P2":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                case "RU-87P4":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                case "RU-87P8":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                case "USB-87P1":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                case "USB-87P2":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                case "USB-87P4":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                case "USB-87P8":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                // 8012 through 8093 are likewise all -1.
                case "8012":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                case "8014":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                case "8014C":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                case "8017":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                case "8017C":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                case "8017D":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                case "8017H":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                case "8017HS":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                case "8017H_HS":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                case "8024":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                case "8026":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                case "8037":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                case "8037W":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                case "8040":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                case "8040P":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                case "8041":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                case "8041A":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                case "8042":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                case "8046":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                case "8048":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                case "8050":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                case "8051":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                case "8052":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                case "8053":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                case "8053P":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                case "8054":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                case "8055":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                case "8056":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                case "8057":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                case "8058":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                case "8060":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                case "8063":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                case "8064":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                case "8068":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                case "8069":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                case "8080":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                case "8084":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                case "8088":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                case "8093":
                    io.parityVer = -1;
                    io.delayVer = -1;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                // 8112 through 8174 allow parity and delay only.
                case "8112":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                case "8114":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                case "8142":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                case "8144":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                case "8172":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                case "8174":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                // The 9-prefixed labels allow parity and delay. 9024, 9024U, 9028 and 9028U also
                // allow WDT and Modbus format.
                case "9012":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                case "9014":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                case "9014C":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                case "9017-15":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                case "9017":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                case "9017C-15":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                case "9024":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                case "9024U":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                case "9028":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                case "9028U":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = 0;
                    io.modbusFormatVer = 0;
                    break;
                case "9037":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                case "9040":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                case "9041":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                case "9053":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                case "9054":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                case "9057":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                case "9058":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                case "9064":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                case "9093":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                case "9172":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                case "9174":
                    io.parityVer = 0;
                    io.delayVer = 0;
                    io.diReverseVer = -1;
                    io.WDTVer = -1;
                    io.modbusFormatVer = -1;
                    break;
                // An unrecognised ID assigns nothing, so the flag computation below works on
                // thresholds left over from io's earlier state.
                default:
                    break;
            }

            // With ru87K set, version checks are skipped and the six flags in this branch are
            // forced false, whatever the thresholds. hasWDT, hasGPS485, io.module.hasDIFilter and
            // io.module.support32BitDICounter are not touched here and keep their previous values.
            if (io.module.ru87K)
            {
                #region 不能有任何
                io.hasParity = false;
                io.hasDelayTime = false;
                io.hasModbusEngineer = false;
                io.hasModuleToChTypeCode = false;
                io.hasThermoOpen = false;
                io.hasBatteryBackpu = false;
                #endregion

            }
            else
            {
                #region
                // Every region below follows the same rule. A negative threshold clears the flag.
                // Otherwise an offline remote configuration sets it, an offline local one compares
                // configHVer, and an online module compares hVersion. Example for 7041 online at
                // 0xB260: 0xB260 >= 0xB250, so support32BitDICounter is true, while at 0xB240 it
                // is false.
                if (io.module.diCnt32Ver >= 0)
                {
                    
                    // isOffline is compared with true explicitly. When it is not true, control
                    // takes the online path that reads hVersion, and isRemote is ignored.
                    if(io.isOffline == true)
                    {
                        // The flag is preset to true, and only the local branch below can turn it
                        // false. A remote offline configuration therefore always ends with it
                        // true, whatever its versions.
                        io.module.support32BitDICounter = true;
                        if (io.isRemote == true)
                            io.module.support32BitDICounter = true;
                        else
                        {
                            // Offline and local: compare against io.module.configHVer instead of
                            // hVersion, so the live module version plays no part here.
                            if (io.module.configHVer >= io.module.diCnt32Ver) io.module.support32BitDICounter = true; else io.module.support32BitDICounter = false;
                        }
                    }
                    else
                    {
                        // Online: compare against io.module.hVersion only. A threshold of 0 passes
                        // any nonnegative hVersion.
                        if (io.module.hVersion >= io.module.diCnt32Ver) io.module.support32BitDICounter = true; else io.module.support32BitDICounter = false;
                    }
                }
                else
                    io.module.support32BitDICounter = false;
                #endregion
                #region
                // Parity. Example: for 7051 with supportedProtocol 0 (parityVer 0x110), an online
                // module at 0x10F fails and one at 0x110 passes, because the test is >= and not >.
                if (io.parityVer >= 0)
                {
                    if(io.isOffline == true)
                    {
                        io.hasParity = true;   //沒有設定的話先預留有
                        if (io.isRemote == true)
                            io.hasParity = true;   //沒有設定的話先預留有
                        else
                        {
                            if (io.module.configHVer >= io.parityVer) io.hasParity = true; else io.hasParity = false;
                        }
                    }
                    else
                    {
                        // Online parity check. For 7015 (0xB202), a module at 0xB201 gets
                        // hasParity false and one at 0xB202 gets true.
                        if (io.module.hVersion >= io.parityVer) io.hasParity = true; else io.hasParity = false;
                    }
                }
                else
                    io.hasParity = false;
                #endregion
                #region
                // Unlike the other regions, delay does not preset the flag before the isRemote
                // test. Both branches assign it, so the result matches the pattern used elsewhere.
                if (io.delayVer >= 0)
                {
                    if(io.isOffline == true)
                    {
                        if (io.isRemote == true)
                            io.hasDelayTime = true;   //沒有設定的話先預留有
                        else
                        {
                            // Offline local delay uses configHVer. For a 7018 with useProtocol 0
                            // (delayVer 0xB306), a configHVer of 0xB305 gives false.
                            if (io.module.configHVer >= io.delayVer) io.hasDelayTime = true; else io.hasDelayTime = false;
                        }
                    }
                    else
                    {
                        if (io.module.hVersion >= io.delayVer) io.hasDelayTime = true; else io.hasDelayTime = false;
                    }
                }
                else
                    io.hasDelayTime = false;
                #endregion
                #region
                // WDT. For the 7044-style families useProtocol has already chosen the threshold:
                // with useProtocol -1 the threshold is 0, so hasWDT is true for any nonnegative
                // version on both the offline-local and online paths.
                if (io.WDTVer >= 0)
                {
                    if(io.isOffline == true)
                    {
                        io.hasWDT = true;   //沒有設定的話先預留有
                        if (io.isRemote == true)
                            io.hasWDT = true;   //沒有設定的話先預留有
                        else
                        {
                            if (io.module.configHVer >= io.WDTVer) io.hasWDT = true; else io.hasWDT = false;
                        }
                    }
                    else
                    {
                        // Online WDT check. For 7080 (0xB206), a module at 0xB205 gets hasWDT
                        // false.
                        if (io.module.hVersion >= io.WDTVer) io.hasWDT = true; else io.hasWDT = false;
                    }
                }
                else
                    io.hasWDT = false;
                #endregion
                #region
                // Logs the Modbus format threshold in decimal, via ToString(), next to hVersion in
                // hex, via ToString("X"). A 7017 threshold of 0xB209 therefore prints as 45577
                // beside a version such as B300.
                Document.TLog("18", "modbusFormatVer  " + io.modbusFormatVer.ToString() + " Hver=" + io.module.hVersion.ToString("X"));
                // Modbus format drives hasModbusEngineer. Example: a 7017 online at hVersion
                // 0xB208 misses the 0xB209 threshold by one and gets false.
                if (io.modbusFormatVer >= 0)
                {
                    if (io.isOffline == true)
                    {
                        io.hasModbusEngineer = true;   //沒有設定的話先預留有
                        if (io.isRemote == true)
                            io.hasModbusEngineer = true;   //沒有設定的話先預留有
                        else
                        {
                            if (io.module.configHVer >= io.modbusFormatVer) io.hasModbusEngineer = true; else io.hasModbusEngineer = false;
                        }
                    }
                    else
                    {
                        if (io.module.hVersion >= io.modbusFormatVer) io.hasModbusEngineer = true; else io.hasModbusEngineer = false;
                    }
                }
                else
                    io.hasModbusEngineer = false;
                #endregion
                #region
                // The channel type code threshold is set only by 7017R (0xB309) and 7018R (0xB405)
                // and disabled by the 8018-style group. Every other ID relies on its earlier
                // value.
                if (io.moduleToChTypeCodeVer >= 0)
                {
                    if(io.isOffline == true)
                    {
                        io.hasModuleToChTypeCode = true;   //沒有設定的話先預留有
                        if (io.isRemote == true)
                            io.hasModuleToChTypeCode = true;   //沒有設定的話先預留有
                        else
                        {
                            if (io.module.configHVer >= io.moduleToChTypeCodeVer) io.hasModuleToChTypeCode = true; else io.hasModuleToChTypeCode = false;
                        }
                    }
                    else
                    {
                        if (io.module.hVersion >= io.moduleToChTypeCodeVer) io.hasModuleToChTypeCode = true; else io.hasModuleToChTypeCode = false;
                    }
                }
                else
                    io.hasModuleToChTypeCode = false;
                #endregion
                #region
                // thermoOpenVer comes from 7018R (0xB405) or the 8018-style group (0). All other
                // IDs leave it unchanged.
                if (io.thermoOpenVer >= 0)
                {
                    if(io.isOffline == true)
                    {
                        io.hasThermoOpen = true;   //沒有設定的話先預留有
                        if (io.isRemote == true)
                            io.hasThermoOpen = true;   //沒有設定的話先預留有
                        else
                        {
                            if (io.module.configHVer >= io.thermoOpenVer) io.hasThermoOpen = true; else io.hasThermoOpen = false;
                        }
                    }
                    else
                    {
                        if (io.module.hVersion >= io.thermoOpenVer) io.hasThermoOpen = true; else io.hasThermoOpen = false;
                    }
                }
                else
                    io.hasThermoOpen = false;
                #endregion
                #region
                // Battery backup. The M2228 and M2224 labels use 0, which passes any nonnegative
                // version. For 87024U and 87028U, an online module at 0xA201 gets false and one at
                // 0xA202 gets true.
                if (io.batteryBackupVer >= 0)
                {
                    if(io.isOffline == true)
                    {
                        io.hasBatteryBackpu = true;   //沒有設定的話先預留有
                        if (io.isRemote == true)
                            io.hasBatteryBackpu = true;   //沒有設定的話先預留有
                        else
                        {
                            if (io.module.configHVer >= io.batteryBackupVer) io.hasBatteryBackpu = true; else io.hasBatteryBackpu = false;
                        }
                    }
                    else
                    {
                        if (io.module.hVersion >= io.batteryBackupVer) io.hasBatteryBackpu = true; else io.hasBatteryBackpu = false;
                    }
                }
                else
                    io.hasBatteryBackpu = false;
                #endregion
                #region
                // DI filter reads the io.module threshold and writes io.module.hasDIFilter. The
                // thresholds come from the 0xB300 families (7041, 7051, 7052, 7055, 7060, 7065)
                // and the 0xA204 87053 variants.
                if (io.module.diFilterVer >= 0)
                {
                    if(io.isOffline == true)
                    {
                        io.module.hasDIFilter= true;   //沒有設定的話先預留有
                        if (io.isRemote == true)
                            io.module.hasDIFilter = true;   //沒有設定的話先預留有
                        else
                        {
                            if (io.module.configHVer >= io.module.diFilterVer) io.module.hasDIFilter = true; else io.module.hasDIFilter = false;
                        }
                    }
                    else
                    {
                        if (io.module.hVersion >= io.module.diFilterVer) io.module.hasDIFilter = true; else io.module.hasDIFilter = false;
                    }
                }
                else
                    io.module.hasDIFilter = false;
                #endregion
                #region
                // GPS over RS-485 uses the threshold that only GPS721 sets (0x270). An online
                // GPS721 at 0x26F gets hasGPS485 false, and one at 0x270 gets true.
                if (io.gps485Ver >= 0)
                {
                    if (io.isOffline == true)
                    {
                        io.hasGPS485 = true;   //沒有設定的話先預留有
                        if (io.isRemote == true)
                            io.hasGPS485 = true;   //沒有設定的話先預留有
                        else
                        {
                            if (io.module.configHVer >= io.gps485Ver) io.hasGPS485 = true; else io.hasGPS485 = false;
                        }
                    }
                    else
                    {
                        if (io.module.hVersion >= io.gps485Ver) io.hasGPS485 = true; else io.hasGPS485 = false;
                    }
                }
                else
                    io.hasGPS485 = false;
                #endregion
            }
        }
    }
}
