/*
 * Builds the ASCII command strings that read, write or clear digital, analog output and
 * counter/frequency channels, and stores them in an IOService's readCmd or writeCmd. It also
 * converts analog output values between raw device codes, channel values, percentages and scaled
 * integers. The digital builders do not format text themselves: they force the module's isOffline
 * flag to true, call a DIOProtocol routine, keep the text it leaves in CmdDebug.cmd, then restore
 * the flag. Analog and counter commands are formatted here from the module's netAddress,
 * slotLocate, moduleType, ID, channel count and useDataFormat. Only branches where useProtocol is
 * below 1 produce text; the others leave the service fields as they were.
 */
using System;

namespace LANNOTRA
{
    /// <summary>
    /// Every member is static and works only on the CIO and IOService passed in, plus the shared
    /// Var tables (gMEnginSize, provider) it reads.
    /// </summary>
    public static class ScanCmdTable
    {
        /// <summary>
        /// 依照掃瞄服務名稱與名道位置取得此服務的掃瞄指令
        /// </summary>
        /// <param name="io">I/O Class</param>
        /// <param name="scanServiceName">服務名稱:AI,AO,DO</param>
        /// <param name="chIndex">通道位置:0~n (-1)顯示全部通道 </param>
        /// <returns>是否有這個服務</returns>
        public static bool GetScanCmd(CIO io, string scanServiceName, int chIndex, ref string readCmd, ref string writeCmd)
        {
            // Stays false for any name other than AI or DO, including AO names, and whenever
            // useProtocol is 1 or more, because the switch in that branch has no action.
            bool bResult = false;
            if (io.useProtocol < 1)
            {
                if (scanServiceName == "AI")
                {
                    // An AI read needs only the address, so netAddress 0x1F gives "#1F"; writeCmd
                    // keeps whatever the caller passed in.
                    readCmd = "#" + io.netAddress.ToString("X2");
                    bResult = true;
                }
                if (scanServiceName == "DO")
                {
                    // The caller's offline flag is saved here and put back after DIOProtocol has
                    // run with isOffline forced to true. Only the text DIOProtocol leaves in the
                    // fresh CmdDebug is kept.
                    bool isOffline = io.isOffline;
                    uint dioVal = 0;
                    // dioVal and chBuf only fill ReadDO's parameters; chBuf holds one byte per
                    // digital output channel, and whatever ReadDO stores in either is discarded.
                    byte[] chBuf = new byte[io.module.doCh];
                    CmdDebug cmdDebug = new CmdDebug("");
                    io.isOffline = true;
                    DIOProtocol.ReadDO(io, ref cmdDebug, ref dioVal, chBuf);
                    // cmd is copied now because the same cmdDebug is passed to WriteDO next;
                    // without the copy, the read text would be lost.
                    readCmd = cmdDebug.cmd;
                    // The write command is built for an output value of 0, so the writeCmd
                    // returned from a scan carries that value, not the channel's present state.
                    DIOProtocol.WriteDO(io, ref cmdDebug, 0);
                    writeCmd = cmdDebug.cmd;
                    io.isOffline = isOffline;
                    bResult = true;
                }
                if (scanServiceName.IndexOf("AO") >= 0)
                {
                }
            }
            else
            {
                switch (scanServiceName)
                {
                    case "":
                        break;
                }
            }
            return bResult;
        }
        #region DIO-DI & DO Cmd
        /// <summary>
        /// Get Digital Input  read Service
        /// </summary>
        /// <param name="service">IOService</param>
        public static void GetReadDICmd(ref IOService service)
        {
            CIO io = service.io;
            // Same save, force, call and restore pattern as the DO branch of GetScanCmd; the
            // resulting ReadDI text becomes service.readCmd.
            bool isOffline = io.isOffline;
            uint dioVal = 0;
            // One byte per digital input channel; the values ReadDI writes here and into dioVal
            // are not kept.
            byte[] chBuf = new byte[io.module.diCh];
            CmdDebug cmdDebug = new CmdDebug("");
            io.isOffline = true;
            DIOProtocol.ReadDI(io, ref cmdDebug, ref dioVal, chBuf);
            service.readCmd = cmdDebug.cmd;
            io.isOffline = isOffline;
        }
        public static void GetReadDILatchHiCmd(ref IOService service)
        {
            CIO io = service.io;
            bool isOffline = io.isOffline;
            uint dioVal = 0;
            byte[] chBuf = new byte[io.module.diCh];
            CmdDebug cmdDebug = new CmdDebug("");
            io.isOffline = true;
            // Differs from GetReadDILatchLoCmd only in the 1 passed here, where that method passes
            // 0.
            DIOProtocol.ReadDILatch(io, ref cmdDebug, 1, ref dioVal, chBuf);
            service.readCmd = cmdDebug.cmd;
            io.isOffline = isOffline;
        }
        public static void GetReadDILatchLoCmd(ref IOService service)
        {
            CIO io = service.io;
            bool isOffline = io.isOffline;
            uint dioVal = 0;
            byte[] chBuf = new byte[io.module.diCh];
            CmdDebug cmdDebug = new CmdDebug("");
            io.isOffline = true;
            DIOProtocol.ReadDILatch(io, ref cmdDebug, 0, ref dioVal, chBuf);
            service.readCmd = cmdDebug.cmd;
            io.isOffline = isOffline;
        }
        public static void GetClearDILatchCmd(ref IOService service)
        {
            CIO io = service.io;
            bool isOffline = io.isOffline;
            uint dioVal = 0;
            byte[] chBuf = new byte[io.module.diCh];
            CmdDebug cmdDebug = new CmdDebug("");
            io.isOffline = true;
            DIOProtocol.ClearDILatch(io, ref cmdDebug);
            // The clear command is stored as the service's write command, unlike the DI and latch
            // reads above, which fill readCmd.
            service.writeCmd = cmdDebug.cmd;
            io.isOffline = isOffline;
        }
        public static void GetReadDICntCmd(ref IOService service, short chIndex)
        {
            CIO io = service.io;
            bool isOffline = io.isOffline;
            CmdDebug cmdDebug = new CmdDebug("");
            io.isOffline = true;
            uint dataBuf = 0;
            // chIndex picks the counter channel; the count that ReadDICnt puts in dataBuf is
            // discarded, because only the command text is wanted.
            DIOProtocol.ReadDICnt(io, ref cmdDebug, chIndex, ref dataBuf);
            service.readCmd = cmdDebug.cmd;
            io.isOffline = isOffline;
        }
        public static void GetClearDICntCmd(ref IOService service, short chIndex)
        {
            CIO io = service.io;
            bool isOffline = io.isOffline;
            CmdDebug cmdDebug = new CmdDebug("");
            io.isOffline = true;
            DIOProtocol.ClearDICnt(io, ref cmdDebug, chIndex);
            // As with the latch clear, the counter clear is kept as writeCmd, not readCmd.
            service.writeCmd = cmdDebug.cmd;
            io.isOffline = isOffline;
        }
        /// <summary>
        /// Get Digital Output read Service
        /// </summary>
        /// <param name="service">IOService</param>
        public static void GetReadDOCmd(ref IOService service)
        {
            CIO io = service.io;
            bool isOffline = io.isOffline;
            uint dioVal = 0;
            // One byte per digital output channel, sized from the module's doCh.
            byte[] chBuf = new byte[io.module.doCh];
            CmdDebug cmdDebug = new CmdDebug("");
            io.isOffline = true;
            DIOProtocol.ReadDO(io, ref cmdDebug, ref dioVal, chBuf);
            service.readCmd = cmdDebug.cmd;
            io.isOffline = isOffline;
        }
        /// <summary>
        /// Get Digital Out Write Service
        /// </summary>
        /// <param name="service">IOService</param>
        /// <param name="doVal">(input)write digital value</param>
        public static void GetWriteDOCmd(ref IOService service, uint doVal)
        {
            CIO io = service.io;
            bool isOffline = io.isOffline;
            CmdDebug cmdDebug = new CmdDebug("");
            io.isOffline = true;
            // doVal goes straight to WriteDO, so the stored writeCmd carries this exact value;
            // another value needs the command built again.
            DIOProtocol.WriteDO(io, ref cmdDebug, doVal);
            service.writeCmd = cmdDebug.cmd;
            io.isOffline = isOffline;
        }
        #endregion
        #region AIO
        /// <summary>
        /// Get AI service read cmd
        /// </summary>
        /// <param name="service">IOService</param>
        public static void GetAICmd(ref IOService service)
        {
            CIO io = service.io;
            short chIndex = 0;
            // XN modules are addressed by netAddress alone; every other module type also names the
            // slot as a hex digit.
            if (io.useProtocol < 1)
            {
                string readCmd = string.Empty;
                string writeCmd = string.Empty;
                if (io.module.moduleType == (short)Var.ModuleType.XN)
                {
                    // netAddress 1 gives "#01".
                    readCmd = "#" + string.Format("{0:X2}", io.netAddress);
                }
                else
                {
                    // netAddress 1 in slot 3 gives "#01S3". X1 is only a minimum width, so a slot
                    // above 15 would take two digits.
                    readCmd = "#" + string.Format("{0:X2}S{1:X1}", io.netAddress, io.slotLocate);
                }
                service.readCmd = readCmd;
            }
            else
            {
                ushort protocolID = 4;
                ushort channelPoint = 0;
                ushort currentSize = (ushort)1;
                string index = string.Empty;
            }
        }

        #region Counter/Frequency
        public static void GetReadCFCmd(ref IOService service, short chIndex)
        {
            CIO io = service.io;
            if (io.useProtocol < 1)
            {
                string readCmd = string.Empty;
                string writeCmd = string.Empty;
                if (io.module.moduleType == (short)Var.ModuleType.XN)
                {
                    // For XN modules the channel follows the address directly: netAddress 0x0A
                    // with channel 2 gives "#0A2".
                    readCmd = "#" + string.Format("{0:X2}", io.netAddress) + string.Format("{0:X1}", chIndex);
                }
                else
                {
                    // Slot and channel are tagged with S and C: address 0x0A, slot 3, channel 2
                    // gives "#0AS3C2".
                    readCmd = "#" + string.Format("{0:X2}S{1:X1}C{2:X1}", io.netAddress, io.slotLocate, chIndex);
                }
                service.readCmd = readCmd;
            }
            else
            {
            }
        }

        public static void GetClearCFCmd(ref IOService service, short chIndex)
        {
            CIO io = service.io;
            if (io.useProtocol < 1)
            {
                string writeCmd = string.Empty;
                if (io.module.moduleType == (short)Var.ModuleType.XN)
                {
                    // On XN modules the clear uses the $ prefix with 6 before the channel: address
                    // 0x0A, channel 2 gives "$0A62".
                    writeCmd = string.Format("${0:X2}6{1:X1}", io.netAddress, chIndex);
                }
                else
                {
                    // Here the 6 comes after the channel instead, so slot 3, channel 2 at address
                    // 0x0A gives "$0AS3C26".
                    writeCmd = string.Format("${0:X2}S{1:X1}C{2:X1}6", io.netAddress, io.slotLocate, chIndex);
                }
                service.writeCmd = writeCmd;
            }
            else
            {
            }
        }
        #endregion

        /// <summary>
        /// Analog Output RawData at service to AO float 模組轉換顯示值
        /// </summary>
        /// <param name="service">IOService</param>
        public static void ConvertAOVal(ref IOService service)
        {
            CIO io = service.io;
            // The first scan register's typeCode is both the AO range code passed to ToAOFloat and
            // the index into Var.gMEnginSize. ToAOFloat reduces it modulo 48, but the table index
            // uses it unreduced.
            short chIndex = service.scanRegs[0].typeCode;
            // A useDataFormat of 2 means the reply carries a hex device code; any other value
            // makes the reply parse as a decimal number.
            short dataFormatIndex = io.module.useDataFormat;
            float floatValue = 0f;
            int intValue = 0;
            if (io.useProtocol < 1)
            {
                string rec = service.rec;
                // An empty rec is treated like a reply without the '!' prefix.
                if (rec.Length > 0 && rec[0] == '!')
                {
                    // errorCode is reset to 0 on a '!' reply and then set to 4 if the reply is too
                    // short for the chosen format.
                    service.errorCode = 0;
                    if (dataFormatIndex == 2)
                    {
                        if (rec.Length < 5)
                        {
                            service.errorCode = 4;
                        }
                        else
                        {
                            // Substring(3) skips '!' and two address characters, so "!010FFF"
                            // parses "0FFF" as 4095. "FFFF" parses as -1, which ToAOFloat casts
                            // back to 65535 on unipolar ranges. Non-hex text makes Convert throw
                            // FormatException, and more than 16 bits makes it throw
                            // OverflowException.
                            intValue = System.Convert.ToInt16(rec.Substring(3), 16);
                            // The channel value is multiplied by this type code's engineering
                            // scale and truncated to int, so the register holds a scaled integer,
                            // not a float.
                            service.scanRegs[0].Intdata = (int)(ScanCmdTable.ToAOFloat(io.module.ID, chIndex, intValue) * Var.gMEnginSize[(int)chIndex]);
                        }
                    }
                    else
                    {
                        // A float reply needs at least four characters after the three-character
                        // prefix; "!0112.5" parses as 12.5.
                        if (rec.Length < 7)
                        {
                            service.errorCode = 4;
                        }
                        else
                        {
                            // Parsing uses the format provider in Var.provider, not the thread's
                            // current culture.
                            floatValue = System.Convert.ToSingle(rec.Substring(3), Var.provider);
                            service.scanRegs[0].Intdata = (int)(floatValue * Var.gMEnginSize[(int)chIndex]);
                        }
                    }
                }
                else
                    service.errorCode = 12;
            }
            else
            {
                ushort protocolID = 64;
                ushort functionID = 3;
                string index = string.Empty;
            }
        }
        /// <summary>
        /// Get Analog Output read service cmd
        /// </summary>
        /// <param name="service">IOService</param>
        /// <param name="chIndex">AO Channle Number</param>
        public static void GetReadAOCmd(ref IOService service, short chIndex)
        {
            CIO io = service.io;
            short scanIntDataFormat = io.module.useDataFormat;
            if (io.useProtocol < 1)
            {
                string readCmd = string.Empty;
                string writeCmd = string.Empty;
                // A negative moduleType selects commands chosen from the module ID; any other
                // module type uses the slot and channel form.
                if (io.module.moduleType < 0)
                {
                    // IDs containing 7016, except 87026P, Z2026, ZT-2026 and any ID starting with
                    // X, read with "$AA6" and no channel, e.g. "$056" for address 5. The X test
                    // runs only after IndexOf has found 7016, so the ID is never empty there.
                    if (io.module.ID.IndexOf("7016") >= 0 && io.module.ID != "87026P" && io.module.ID != "Z2026" &&
                        io.module.ID != "ZT-2026" && io.module.ID.Substring(0, 1) != "X")
                    {
                        readCmd = string.Format("${0:X2}6", io.netAddress);
                    }
                    else
                    {
                        if (io.module.aoCh == 1)
                        {
                            // Single-channel modules read with "$AA8", except LC221, tDA1P1R1 and
                            // LC223, which add a channel digit 0: address 5 gives "$058" or
                            // "$0580".
                            if (io.module.ID == "LC221" || io.module.ID == "tDA1P1R1" || io.module.ID == "LC223")
                                readCmd = string.Format("${0:X2}80", io.netAddress);
                            else
                                readCmd = string.Format("${0:X2}8", io.netAddress);
                        }
                        else
                        {
                            // With more channels the channel digit follows: address 5, channel 2
                            // gives "$0582".
                            readCmd = string.Format("${0:X2}8{1:X1}", io.netAddress, chIndex);
                        }
                    }
                }
                else
                {
                    // Address 5, slot 3, channel 2 gives "$05S3C26", the same text GetClearCFCmd
                    // builds for those values on a non-XN module.
                    readCmd = string.Format("${0:X2}S{1:X1}C{2:X1}6", io.netAddress, io.slotLocate, chIndex);
                }
                service.readCmd = readCmd;
            }
            else
            {
                ushort protocolID = 64;
                ushort functionID = 3;
                string index = string.Empty;
            }
        }
        /// <summary>
        /// Get Analog Output read service cmd
        /// </summary>
        /// <param name="service">IOService</param>
        /// <param name="chIndex">AO Channle Number</param>
        public static void GetReadLastAOCmd(ref IOService service, short chIndex)
        {
            CIO io = service.io;
            short deviceID = 0;
            short functionID = 0;
            short channelPoint = 0;
            int lValue = -1;
            string index = string.Empty;
            string data = string.Empty;
            short dataFormatIndex = io.module.useDataFormat;
            if (io.useProtocol < 1)
            {
                string readCmd = string.Empty;
                string writeCmd = string.Empty;
                // Only a negative moduleType builds text; for any other module type readCmd stays
                // empty, and the empty string is stored in service.readCmd.
                if (io.module.moduleType < 0)
                {
                    if (io.module.aoCh == 1)
                    {
                        // A single-channel module reads with "$AA80" for the listed IDs and with
                        // "$AA6" otherwise, e.g. "$056" for address 5.
                        if (io.module.ID == "LC221" || io.module.ID == "tDA1P1R1" || io.module.ID == "LC223" || io.module.ID == "LC223")
                            readCmd = string.Format("${0:X2}80", io.netAddress);
                        else
                            readCmd = string.Format("${0:X2}6", io.netAddress);
                    }
                    else
                    {
                        // Address 5, channel 2 gives "$0562".
                        readCmd = string.Format("${0:X2}6{1:X1}", io.netAddress, chIndex);
                    }
                }
                service.readCmd = readCmd;
            }
            else
            {
            }
        }
        public static void GetWriteAOCmd(ref IOService service, short chIndex, int lValue)
        {
            CIO io = service.io;
            short deviceID = 0;
            short functionID = 0;
            short channelPoint = 0;
            short currentSize;
            string index = string.Empty;

            // A chIndex of -1 takes channel 0's type code for scaling, but chIndex itself is what
            // gets formatted into the command.
            int tmpAOChIndex = 0;
            if (chIndex == -1) tmpAOChIndex = 0;
            else tmpAOChIndex = chIndex;

            currentSize = io.module.useDataFormat;
            float fValue = 0;
            // lValue arrives multiplied by the channel's Var.gMEnginSize entry; dividing by that
            // entry gives back the channel value used by every format below.
            fValue = (float)(lValue / Var.gMEnginSize[(int)io.useAOTypeCode[tmpAOChIndex]]);
            // useDataFormat decides what is sent: 0 keeps the channel value, 1 turns it into a
            // percentage of the range, and 2 replaces lValue with the raw device code while fValue
            // keeps the channel value. For example, 12 mA on a 4 to 20 mA channel becomes 50 under
            // format 1.
            switch (currentSize)
            {
                case 0: break;
                case 1:
                    fValue = ScanCmdTable.ToAOPercent(io.useAOTypeCode[tmpAOChIndex], fValue);
                    break;
                case 2:
                    // ToAOHex picks the code width from the ID; 12 mA on 4 to 20 mA for a plain
                    // 7024 ID gives 8191, which is later masked and printed as "1FFF".
                    lValue = ScanCmdTable.ToAOHex(io.module.ID, io.useAOTypeCode[tmpAOChIndex], fValue);
                    break;
            }
            if (io.useProtocol < 1)
            {
                string readCmd = string.Empty;
                string writeCmd = string.Empty;
                // Only XN modules choose a format by ID and channel count; every other module type
                // takes the slot form at the bottom.
                if (io.module.moduleType == (short)Var.ModuleType.XN)
                {
                    // IDs starting with X put the channel after the address and pass negatives to
                    // Float2Str unchanged, so any sign comes from Float2Str's output instead of an
                    // explicit '-'.
                    if (io.module.ID.Substring(0, 1) == "X")
                    {
                        if (fValue >= 0)
                        {
                            index = string.Format("+{0}", Utility.Float2Str(fValue, 2, 3));
                        }
                        else
                        {
                            index = string.Format("{0}", Utility.Float2Str(fValue, 2, 3));
                        }
                        readCmd = string.Format("#{0:X2}{1:X1}{2}", io.netAddress, chIndex, index);
                    }
                    else
                    {
                        // 7016 IDs send "$AA7" followed by the value, with no channel digit.
                        if (io.module.ID.IndexOf("7016") >= 0)
                        {
                            if (fValue >= 0)
                            {
                                index = string.Format("+{0}", Utility.Float2Str(fValue, 2, 3));
                            }
                            else
                            {
                                index = string.Format("{0}", Utility.Float2Str(fValue, 2, 3));
                            }
                            readCmd = string.Format("${0:X2}7{1}", io.netAddress, index);
                        }
                        else
                        {
                            // Channel counts other than 1, 2, 4 and 8 match no case here, or the
                            // empty case 3, so the command stays empty.
                            switch (io.module.aoCh)
                            {
                                case 4:
                                    // Z2024 sends '-' plus the absolute value for negatives. It
                                    // passes Float2Str(v,2,3) under format 0, Float2Str(v,3,2)
                                    // under format 1, and four hex digits under format 2. A format
                                    // outside 0 to 2 leaves index empty, so only "#AA" and the
                                    // channel are sent.
                                    if (io.module.ID == "Z2024")
                                    {
                                        switch (currentSize)
                                        {
                                            case 0:
                                                if (fValue >= 0)
                                                {
                                                    index = string.Format("+{0}", Utility.Float2Str(fValue, 2, 3));
                                                }
                                                else
                                                    index = string.Format("-{0}", Utility.Float2Str(System.Math.Abs(fValue), 2, 3));

                                                break;
                                            case 1:
                                                if (fValue >= 0)
                                                    index = string.Format("+{0}", Utility.Float2Str(fValue, 3, 2));
                                                else
                                                    index = string.Format("-{0}", Utility.Float2Str(System.Math.Abs(fValue), 3, 2));
                                                break;
                                            case 2:
                                                {
                                                    // Masking keeps the low 16 bits, so a negative code
                                                    // such as -1 prints as "FFFF".
                                                    index = string.Format("{0:X4}", lValue & 0xFFFF);
                                                }
                                                break;
                                        }
                                        readCmd = string.Format("#{0:X2}{1:X1}{2}", io.netAddress, chIndex, index);
                                    }
                                    else if (io.module.ID.IndexOf("7024C") >= 0 || io.module.ID.IndexOf("7024U") >= 0 ||
                                             io.module.ID == "7024UD" || io.module.ID == "97024")
                                    {
                                        // These IDs format like Z2024 but assign readCmd inside
                                        // each case, so a useDataFormat outside 0 to 2 leaves the
                                        // command empty.
                                        switch (currentSize)
                                        {
                                            case 0:
                                                if (fValue >= 0)
                                                    index = string.Format("+{0}", Utility.Float2Str(fValue, 2, 3));
                                                else
                                                    index = string.Format("-{0}", Utility.Float2Str(System.Math.Abs(fValue), 2, 3));
                                                readCmd = string.Format("#{0:X2}{1:X1}{2}", io.netAddress, chIndex, index);
                                                break;
                                            case 1:
                                                if (fValue >= 0)
                                                    index = string.Format("+{0}", Utility.Float2Str(fValue, 3, 2));
                                                else
                                                    index = string.Format("-{0}", Utility.Float2Str(System.Math.Abs(fValue), 3, 2));
                                                readCmd = string.Format("#{0:X2}{1:X1}{2}", io.netAddress, chIndex, index);
                                                break;
                                            case 2:
                                                readCmd = string.Format("#{0:X2}{1:X1}{2:X4}", io.netAddress, chIndex, lValue & 0xFFFF);
                                                break;
                                        }

                                    }
                                    else
                                    {
                                        // Other four-channel IDs send the signed Float2Str(v,2,3)
                                        // text of fValue under every useDataFormat. Under format 1
                                        // it carries the percentage, and under format 2 the
                                        // channel value, not the code.
                                        if (fValue >= 0)
                                        {
                                            index = string.Format("+{0}", Utility.Float2Str(fValue, 2, 3));
                                        }
                                        else
                                        {
                                            index = string.Format("-{0}", Utility.Float2Str(System.Math.Abs(fValue), 2, 3));
                                        }
                                        readCmd = string.Format("#{0:X2}{1:X1}{2}", io.netAddress, chIndex, index);
                                    }
                                    break;
                                case 2:
                                case 8:
                                    switch (currentSize)
                                    {
                                        case 0:
                                            // 7028C IDs always get a '+' prefix under format 0, so
                                            // a negative value reaches Float2Str unchanged after
                                            // that '+'.
                                            if (io.module.ID.IndexOf("7028C") >= 0)
                                            {
                                                index = string.Format("+{0}", Utility.Float2Str(fValue, 2, 3));
                                                readCmd = string.Format("#{0:X2}{1:X1}{2}", io.netAddress, chIndex, index);
                                            }
                                            else
                                            {
                                                if (io.module.ID.IndexOf("22") >= 0 || io.module.ID == "87026") // 7022 7052 87026 Positive only
                                                {
                                                    // No sign is added in this branch; the text is
                                                    // exactly what Float2Str returns.
                                                    index = string.Format("{0}", Utility.Float2Str(fValue, 2, 3));
                                                    readCmd = string.Format("#{0:X2}{1:X1}{2}", io.netAddress, chIndex, index);
                                                }
                                                else // 7021 7024 7026
                                                {
                                                    if (fValue >= 0)
                                                        index = string.Format("+{0}", Utility.Float2Str(fValue, 2, 3));
                                                    else
                                                        index = string.Format("-{0}", Utility.Float2Str(System.Math.Abs(fValue), 2, 3));

                                                    readCmd = string.Format("#{0:X2}{1:X1}{2}", io.netAddress, chIndex, index);
                                                }
                                            }
                                            break;
                                        case 1:
                                            if (fValue >= 0)
                                                index = string.Format("+{0}", Utility.Float2Str(fValue, 3, 2));
                                            else
                                                index = string.Format("-{0}", Utility.Float2Str(System.Math.Abs(fValue), 3, 2));

                                            readCmd = string.Format("#{0:X2}{1:X1}{2}", io.netAddress, chIndex, index);
                                            break;
                                        case 2:
                                            // IDs containing "22" and 87028C send a 12-bit code as
                                            // three hex digits, so 4095 gives "FFF"; other IDs
                                            // send four digits of the low 16 bits.
                                            if ((io.module.ID.IndexOf("22") >= 0) || (io.module.ID == "87028C"))
                                                readCmd = string.Format("#{0:X2}{1:X1}{2:X3}", io.netAddress, chIndex, lValue & 0x0FFF);
                                            else
                                                readCmd = string.Format("#{0:X2}{1:X1}{2:X4}", io.netAddress, chIndex, lValue & 0xFFFF);
                                            break;
                                    }
                                    break;
                                case 1:
                                    // Single-channel 7021 IDs omit the channel digit: address 5
                                    // with code 4095 under format 2 gives "#05FFF".
                                    if (io.module.ID.IndexOf("7021") >= 0)
                                    {
                                        switch (currentSize)
                                        {
                                            case 0:
                                                // Format 0 passes fValue to Float2Str with no sign
                                                // prefix, unlike format 1 below.
                                                index = string.Format("{0}", Utility.Float2Str(fValue, 2, 3));
                                                readCmd = string.Format("#{0:X2}{1}", io.netAddress, index);
                                                break;
                                            case 1:
                                                if (fValue >= 0)
                                                    index = string.Format("+{0}", Utility.Float2Str(fValue, 3, 2));
                                                else
                                                    index = string.Format("-{0}", Utility.Float2Str(System.Math.Abs(fValue), 3, 2));
                                                readCmd = string.Format("#{0:X2}{1}", io.netAddress, index);
                                                break;
                                            case 2:
                                                readCmd = string.Format("#{0:X2}{1:X3}", io.netAddress, lValue & 0x0FFF);
                                                break;
                                        }

                                    }
                                    else if (io.module.ID == "LC221" || io.module.ID == "tDA1P1R1" || io.module.ID == "LC223")
                                    {
                                        // LC221, tDA1P1R1 and LC223 send a fixed channel digit 0
                                        // in place of chIndex; any other single-channel ID leaves
                                        // the command empty.
                                        switch (currentSize)
                                        {
                                            case 0:
                                                if (fValue >= 0)
                                                    index = string.Format("+{0}", Utility.Float2Str(fValue, 2, 3));
                                                else
                                                    index = string.Format("-{0}", Utility.Float2Str(System.Math.Abs(fValue), 2, 3));

                                                readCmd = string.Format("#{0:X2}0{1}", io.netAddress, index);
                                                break;
                                            case 1:
                                                if (fValue >= 0)
                                                    index = string.Format("+{0}", Utility.Float2Str(fValue, 3, 2));
                                                else
                                                    index = string.Format("-{0}", Utility.Float2Str(System.Math.Abs(fValue), 3, 2));

                                                readCmd = string.Format("#{0:X2}0{1}", io.netAddress, index);
                                                break;
                                            case 2:
                                                // Code 8191 at address 5 gives "#0501FFF".
                                                readCmd = string.Format("#{0:X2}0{1:X4}", io.netAddress, lValue & 0xFFFF);
                                                break;
                                        }
                                    }
                                    break;
                                // Three-channel modules produce no command.
                                case 3:
                                    break;
                            }
                        }
                    }
                }
                else
                {
                    // Non-XN modules send the signed Float2Str(v,2,3) text with slot and channel
                    // under every useDataFormat; address 5, slot 3, channel 1 gives "#05S3C1"
                    // followed by the sign and Float2Str's text.
                    if (fValue >= 0)
                    {
                        index = string.Format("+{0}", Utility.Float2Str(fValue, 2, 3));
                    }
                    else
                    {
                        index = string.Format("-{0}", Utility.Float2Str(System.Math.Abs(fValue), 2, 3));
                    }
                    readCmd = string.Format("#{0:X2}S{1:X1}C{2:X1}{3}", io.netAddress, io.slotLocate, chIndex, index);
                }
                // Despite the local's name, the text built here is the service's write command; an
                // empty string is stored when no branch matched.
                service.writeCmd = readCmd;
            }
            else
            {
                ushort protocolID;
                ushort funcID;
                ushort[] data;
                string dataIndex = string.Empty;

                protocolID = 0;
                funcID = 6;
                data = new ushort[14];
            }
        }
        /// <summary>
        /// Maps a raw device code to the channel value for the range given by typeCode modulo 48.
        /// The code width comes from the ID: 0 to 4095 for the 12-bit group, 0 to 16383 for 7024
        /// IDs other than 24C, 24U and 97024, and 0 to 65535 otherwise. The exact ID tests differ
        /// slightly per range, and a type code with no case returns 0.
        /// </summary>
        public static float ToAOFloat(string ID, short typeCode, int rawData)
        {
            float ResultData = 0;
            switch (typeCode % 48)
            {
                case (int)AOChModule.AO0to20mA:
                    {
                        if (
                            (ID.IndexOf("7021") >= 0) ||
                            (ID.IndexOf("7022") >= 0) ||
                            (ID == "87028C"))
                        {
                            // Unipolar codes are cast to ushort first, so a code parsed as -1
                            // becomes 65535. On 12 bits, 2048 maps to 20 - 20*(2047/4095), about
                            // 10.0 mA.
                            aoHexToFloat((ushort)rawData, 0, 4095, 0, 20, ref ResultData);
                        }
                        else if ((ID.IndexOf("7024") >= 0) &&
                                 (ID.IndexOf("24C") < 0) &&
                                 (ID.IndexOf("24U") < 0) &&
                                 (ID != "97024"))
                        {
                            aoHexToFloat((ushort)rawData, 0, 16383, 0, 20, ref ResultData);
                        }
                        else
                            aoHexToFloat((ushort)rawData, 0, 65535, 0, 20, ref ResultData);
                    }
                    break;
                case (int)AOChModule.AO4to20mA:
                    {
                        if (
                            (ID.IndexOf("7021") >= 0) ||
                            (ID.IndexOf("7022") >= 0) ||
                            (ID == "87028C"))
                        {
                            // 2048 on 12 bits maps to 20 - 16*(2047/4095), about 12.0 mA.
                            aoHexToFloat((ushort)rawData, 0, 4095, 4, 20, ref ResultData);
                        }
                        else if ((ID.IndexOf("7024") >= 0) &&
                                 (ID.IndexOf("24C") < 0) &&
                                 (ID.IndexOf("24U") < 0) &&
                                 (ID != "97024"))
                        {
                            aoHexToFloat((ushort)rawData, 0, 16383, 4, 20, ref ResultData);
                        }
                        else
                            aoHexToFloat((ushort)rawData, 0, 65535, 4, 20, ref ResultData);
                    }
                    break;
                case (int)AOChModule.AO0to10V:
                    {
                        if ((ID.IndexOf("7021") >= 0) ||
                            (ID.IndexOf("7022") >= 0) ||
                            (ID == "87028C"))
                        {
                            aoHexToFloat((ushort)rawData, 0, 4095, 0, 10, ref ResultData);
                        }
                        else if ((ID.IndexOf("7024") >= 0) &&
                                 (ID.IndexOf("24C") < 0) &&
                                 (ID.IndexOf("24U") < 0) &&
                                 (ID != "97024"))
                        {
                            aoHexToFloat((ushort)rawData, 0, 16383, 0, 10, ref ResultData);
                        }
                        else
                            aoHexToFloat((ushort)rawData, 0, 65535, 0, 10, ref ResultData);
                    }
                    break;
                case (int)AOChModule.AO10to10V:
                    {
                        if (
                            (ID.IndexOf("7024") >= 0) &&
                            (ID.IndexOf("24C") < 0) &&
                                (ID.IndexOf("24U") < 0) &&
                            (ID != "97024"))
                        {
                            // The plain 7024 bipolar code is used as a signed value without
                            // folding, so only -16384 to 16383 lands inside plus or minus 10 V.
                            aoHexToFloat(rawData, -16384, 16383, -10, 10, ref ResultData);
                        }
                        else if (ID == "87028C" || ID == "7021A")
                        {
                            // Codes above 2047 are folded to 12-bit two's complement, so 4095
                            // becomes -1 and 2048 becomes -2048, which maps to -10 V.
                            if (rawData > 2047) rawData = -1 * (4096 - rawData);
                            aoHexToFloat(rawData, -2048, 2047, -10, 10, ref ResultData);
                        }
                        else
                        {
                            // 16-bit folding turns 65535 into -1, which maps to 10 -
                            // 20*(32768/65535), about -0.00015 V.
                            if (rawData > 32767) rawData = -1 * (65536 - rawData);
                            aoHexToFloat(rawData, -32768, 32767, -10, 10, ref ResultData);
                        }
                    }
                    break;
                case (int)AOChModule.AO0to5V:
                    {
                        // 7021A joins the 12-bit group here only by exact ID; other 7021 IDs fall
                        // through to the 16-bit range for this type code.
                        if ((ID.IndexOf("7022") >= 0) ||
                            (ID == "87028C") ||
                            (ID == "7021A"))
                        {
                            aoHexToFloat((ushort)rawData, 0, 4095, 0, 5, ref ResultData);
                        }

                        else
                        {
                            if ((ID.IndexOf("7024") >= 0) &&
                                (ID.IndexOf("24C") < 0) &&
                                (ID.IndexOf("24U") < 0) &&
                                (ID != "97024"))
                            {
                                aoHexToFloat((ushort)rawData, 0, 16383, 0, 5, ref ResultData);
                            }
                            else
                                aoHexToFloat((ushort)rawData, 0, 65535, 0, 5, ref ResultData);
                        }
                    }
                    break;
                case (int)AOChModule.AO5to5V:
                    {
                        if (
                            (ID.IndexOf("7024") >= 0) &&
                            (ID.IndexOf("24C") < 0) &&
                            (ID.IndexOf("24U") < 0) &&
                            (ID != "97024"))
                        {
                            aoHexToFloat(rawData, -16384, 16383, -5, 5, ref ResultData);
                        }
                        else if (ID == "87028C" || ID == "7021A")
                        {
                            // Same 12-bit fold as the plus or minus 10 V case: 4095 becomes -1
                            // before mapping onto -5 to 5 V.
                            if (rawData > 2047) rawData = -1 * (4096 - rawData);
                            aoHexToFloat(rawData, -2048, 2047, -5, 5, ref ResultData);
                        }
                        else
                        {
                            if (rawData > 32767) rawData = -1 * (65536 - rawData);
                            aoHexToFloat(rawData, -32768, 32767, -5, 5, ref ResultData);
                        }
                    }
                    break;
            }
            return (float)ResultData;
        }
        public static void aoHexToFloat(int rawData, int refBegin, int refEnd, float targetBegin, float targetEnd,
            ref float ResultData)
        {
            // Linear map measured from the top, so raw equal to refEnd gives targetEnd and raw
            // equal to refBegin gives targetBegin. Raw 1023 on 0 to 4095 mapped to 0 to 10 gives
            // 10 - 10*(3072/4095), about 2.50. Inputs outside the ref range are extrapolated, not
            // clamped.
            ResultData = (float)(targetEnd - ((targetEnd - targetBegin) * ((refEnd - rawData) / (float)(refEnd - refBegin))));
        }
        /// <summary>
        /// The inverse of ToAOFloat: it picks the same code width from the ID and maps the channel
        /// value into it. A type code with no case returns 0.
        /// </summary>
        public static int ToAOHex(string ID, short typeCode, float rawData)
        {
            int ResultData = 0;
            switch (typeCode % 48)
            {
                case (int)AOChModule.AO0to20mA:
                    if ((ID.IndexOf("7022") >= 0) ||
                        (ID.IndexOf("7021") >= 0) ||
                        (ID == "87028C"))
                    {
                        // 10 mA on 0 to 20 mA gives 4095 - 4095*0.5 = 2047.5, which is stored as
                        // 2047.
                        aoFloatToHex(rawData, 0, 20, 0, 4095, ref ResultData);
                    }
                    else if ((ID.IndexOf("7024") >= 0) &&
                             (ID.IndexOf("24C") < 0) &&
                             (ID.IndexOf("24U") < 0) &&
                             (ID != "97024"))
                    {
                        aoFloatToHex(rawData, 0, 20, 0, 16383, ref ResultData);
                    }
                    else
                        aoFloatToHex(rawData, 0, 20, 0, 65535, ref ResultData);
                    break;
                case (int)AOChModule.AO4to20mA:
                    if ((ID.IndexOf("7022") >= 0) ||
                        (ID.IndexOf("7021") >= 0) ||
                        (ID == "87028C"))
                    {
                        aoFloatToHex(rawData, 4, 20, 0, 4095, ref ResultData);
                    }
                    else if ((ID.IndexOf("7024") >= 0) &&
                             (ID.IndexOf("24C") < 0) &&
                             (ID.IndexOf("24U") < 0) &&
                             (ID != "97024"))
                    {
                        aoFloatToHex(rawData, 4, 20, 0, 16383, ref ResultData);
                    }
                    else
                        aoFloatToHex(rawData, 4, 20, 0, 65535, ref ResultData);
                    break;
                case (int)AOChModule.AO0to10V:
                    if ((ID.IndexOf("7022") >= 0) ||
                        (ID.IndexOf("7021") >= 0) ||
                        (ID == "87028C"))
                    {
                        aoFloatToHex(rawData, 0, 10, 0, 4095, ref ResultData);
                    }
                    else if ((ID.IndexOf("7024") >= 0) &&
                             (ID.IndexOf("24C") < 0) &&
                             (ID.IndexOf("24U") < 0) &&
                             (ID != "97024"))
                    {
                        aoFloatToHex(rawData, 0, 10, 0, 16383, ref ResultData);
                    }
                    else
                        aoFloatToHex(rawData, 0, 10, 0, 65535, ref ResultData);
                    break;
                case (int)AOChModule.AO10to10V:
                    if ((ID.IndexOf("7024") >= 0) &&
                            (ID.IndexOf("24C") < 0) &&
                                 (ID.IndexOf("24U") < 0) &&
                        (ID != "97024"))
                    {
                        aoFloatToHex(rawData, -10, 10, -16384, 16383, ref ResultData);
                    }
                    else if (ID == "87028C" || ID == "7021A")
                    {
                        aoFloatToHex(rawData, -10, 10, -2048, 2047, ref ResultData);
                        // Negative 12-bit codes are stored as two's complement: -5 V gives 2047 -
                        // 4095*0.75 = -1024.25, kept as -1024, then stored as 3072.
                        if (ResultData < 0) ResultData = 4096 + ResultData;
                    }
                    else
                        aoFloatToHex(rawData, -10, 10, -32768, 32767, ref ResultData);
                    break;
                case (int)AOChModule.AO0to5V:
                    if ((ID.IndexOf("7022") >= 0) ||
                        (ID == "87028C") ||
                        (ID == "7021A"))
                    {
                        aoFloatToHex(rawData, 0, 5, 0, 4095, ref ResultData);
                    }
                    else if ((ID.IndexOf("7024") >= 0) &&
                             (ID.IndexOf("24C") < 0) &&
                             (ID.IndexOf("24U") < 0) &&
                             (ID != "97024"))
                    {
                        aoFloatToHex(rawData, 0, 5, 0, 16383, ref ResultData);
                    }
                    else
                        aoFloatToHex(rawData, 0, 5, 0, 65535, ref ResultData);
                    break;
                case (int)AOChModule.AO5to5V:
                    if ((ID.IndexOf("7024") >= 0) &&
                             (ID.IndexOf("24C") < 0) &&
                             (ID.IndexOf("24U") < 0) &&
                        (ID != "97024"))
                    {
                        aoFloatToHex(rawData, -5, 5, -16384, 16383, ref ResultData);
                    }
                    else if (ID == "87028C" || ID == "7021A")
                    {
                        aoFloatToHex(rawData, -5, 5, -2048, 2047, ref ResultData);
                        // -2.5 V on plus or minus 5 V lands at the same fraction as -5 V on plus
                        // or minus 10 V, so it also becomes -1024, then 3072.
                        if (ResultData < 0) ResultData = 4096 + ResultData;
                    }
                    else
                    {
                        aoFloatToHex(rawData, -5, 5, -32768, 32767, ref ResultData);
                    }
                    break;
            }
            return ResultData;
        }
        public static void aoFloatToHex(float rawData, float refBegin, float refEnd, int targetBegin, int targetEnd,
            ref int ResultData)
        {
            // Same linear map as aoHexToFloat, run the other way. The result passes through a
            // short cast, which truncates toward zero, so 2047.5 becomes 2047 and -1024.25 becomes
            // -1024, before it is stored as int.
            ResultData = (short)(targetEnd - ((targetEnd - targetBegin) * ((refEnd - rawData) / (refEnd - refBegin))));
        }
        /// <summary>
        /// Gives a channel value as a percent of its range: 12 mA on 4 to 20 mA gives 50. Bipolar
        /// ranges divide by the positive limit, so -5 V on plus or minus 10 V gives -50. Unmatched
        /// type codes give 0.
        /// </summary>
        public static float ToAOPercent(short typeCode, float rawData)
        {
            float ResultData = 0;
            switch (typeCode % 48)
            {
                case (int)AOChModule.AO0to20mA:
                    ResultData = rawData / 20f * 100f;
                    break;
                case (int)AOChModule.AO4to20mA:
                    ResultData = (rawData - 4f) / 16f * 100f;
                    break;
                case (int)AOChModule.AO0to10V:
                    ResultData = rawData / 10f * 100f;
                    break;
                case (int)AOChModule.AO10to10V:
                    ResultData = rawData / 10f * 100f;
                    break;
                case (int)AOChModule.AO0to5V:
                    ResultData = rawData / 5f * 100f;
                    break;
                case (int)AOChModule.AO5to5V:
                    ResultData = rawData / 5f * 100f;
                    break;
            }
            return ResultData;
        }
        /// <summary>
        /// Scales a percentage onto 16 bits: 50 gives 32768, and 100 gives 65536, which Math.Min
        /// caps at 65535. Only the upper end is capped.
        /// </summary>
        public static UInt16 ToAOPercentHex(short typeCode, float rawData)
        {
            UInt16 ResultData = 0;
            float temp = (float)(rawData / 100f);
            ResultData = (UInt16)System.Math.Min(temp * 65536f, 65535f);
            return ResultData;
        }
        /// <summary>
        /// The inverse of ToAOPercent: 50 percent on 4 to 20 mA gives 12 mA. Undefined is treated
        /// as a 0 to 20 mA range, and other unmatched codes give 0.
        /// </summary>
        public static float PercentToAO(short typeCode, float rawData)
        {
            float ResultData = 0;
            switch (typeCode % 48)
            {
                case (int)AOChModule.AO0to20mA:
                    ResultData = rawData / 100f * 20f;
                    break;
                case (int)AOChModule.AO4to20mA:
                    ResultData = rawData / 100f * 16f + 4f;
                    break;
                case (int)AOChModule.AO0to10V:
                    ResultData = rawData / 100f * 10f;
                    break;
                case (int)AOChModule.AO10to10V:
                    ResultData = rawData / 100f * 10f;
                    break;
                case (int)AOChModule.AO0to5V:
                    ResultData = rawData / 100f * 5f;
                    break;
                case (int)AOChModule.AO5to5V:
                    ResultData = rawData / 100f * 5f;
                    break;
                case (int)AOChModule.Undefined:
                    ResultData = rawData / 100f * 20f;
                    break;
            }
            return ResultData;
        }
        /// <summary>
        /// Turns a channel value into thousandths as an int, truncating toward zero, so 12.3456 mA
        /// gives 12345. Bipolar ranges store negatives as 16-bit two's complement, so -2.5 V gives
        /// -2500 + 65536 = 63036. Unmatched codes give 0.
        /// </summary>
        public static int FloatToEngineering(short typeCode, float rawData)
        {
            Double dbl = 0.0;
            switch (typeCode % 48)
            {
                case (int)AOChModule.AO0to20mA:
                case (int)AOChModule.AO4to20mA:
                case (int)AOChModule.AO0to10V:
                case (int)AOChModule.AO0to5V:
                case (int)AOChModule.Undefined:
                    dbl = (rawData * 1000);
                    break;
                case (int)AOChModule.AO10to10V:
                case (int)AOChModule.AO5to5V:
                    if (rawData < 0)
                        dbl = rawData * 1000 + 65536;
                    else
                        dbl = (rawData * 1000);
                    break;
            }
            return (int)dbl;
        }
        /// <summary>
        /// Reverses FloatToEngineering. On bipolar ranges 63036 gives -(65536 - 63036)/1000 = -2.5,
        /// while 32767 and below stay positive. Unipolar values are only divided by 1000, and
        /// unmatched codes give 0.
        /// </summary>
        public static float EngineeringToAOFloat(short typeCode, float rawData)
        {
            Double dbl = 0.0;
            switch (typeCode % 48)
            {
                case (int)AOChModule.AO0to20mA:
                case (int)AOChModule.AO4to20mA:
                case (int)AOChModule.AO0to10V:
                case (int)AOChModule.AO0to5V:
                case (int)AOChModule.Undefined:
                    dbl = (rawData / 1000);
                    break;
                case (int)AOChModule.AO10to10V:
                case (int)AOChModule.AO5to5V:
                    if (rawData > 32767)
                        dbl = -1f * (65536f - rawData) / 1000f;
                    else
                        dbl = rawData / 1000f;
                    break;
            }
            return (float)dbl;
        }
        #endregion
    }
    /// <summary>
    /// Members take consecutive values in declaration order, from 0 for PureDO to 12 for PWMFreq,
    /// so inserting or reordering a member renumbers every member after it.
    /// </summary>
    public enum SharedFunc
    {
        PureDO = 0,
        AlarmDO,
        PWMStart,
        HiLatch,
        LoLatch,
        WDTStatus,
        PureDI,
        PureAI,
        PureAO,
        DICnt,
        CFCnt,
        PWMDuty,
        PWMFreq,
    };
    /// <summary>
    /// Backed by ushort with every value set explicitly, so adding members shifts none of the
    /// existing ones; values 3 to 254 are unassigned.
    /// </summary>
    public enum ServiceType : ushort
    {
        R = 0,
        W = 1,
        C = 2, //Ctr/Freq
        B = 255,
    };
}
