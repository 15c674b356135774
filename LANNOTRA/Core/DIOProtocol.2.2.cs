/*
 * Reads and writes a module's digital-output safe value, reads its digital-input state, reads and
 * clears per-channel input counters, and reads and writes the counter edge bits, all for the
 * module described by a CIO object. Each method fills the caller's CmdDebug with the command type,
 * name, command text, reply and response time. Most methods branch on useProtocol: below 1 they
 * build DCON text commands, otherwise they go through Modbus. On the Modbus side,
 * ModbusTable.GetModbus supplies the function code and start address; when it returns false, the
 * method logs "not supported" and builds a raw Modbus frame itself from the module ID and channel
 * counts. GetDOSafeValue and Get_DICnt_Edge call their matching setter while hasFinishFirstUpdate
 * is false, passing the value just read.
 */
using System;
using System.IO.Ports;
using System.Net.Sockets;

namespace LANNOTRA
{
    public static partial class DIOProtocol
    {
        #region SetSafeValue
        /// <summary>
        /// Writes the safe value `safe`, with one bit per DO channel packed low byte first, and
        /// returns 0 on success, 12 when a DCON reply does not start with "!", 15 when the
        /// offline-list step fails, or the code that the command helper returns. In the DCON path,
        /// the offline command list is updated before any device call. The device call then decides
        /// the result whenever the module is online.
        /// </summary>
        public static short SetSafeValue(CIO io, ref CmdDebug p, UInt32 safe)
        {
            short rc = 0;    /* 回覆代碼 */
            short rl = 0;    /* 回覆接收長度 */
            short nDo = 0;    /* Do 通道數 */
            short tlr = 0;    /* 指令回應時間 */
            // In the Modbus paths, nDo is the number of data bytes sent, one for each 8 bits of
            // `safe`, taken low byte first.
            nDo = toByte(io.module.doCh);
            p.cmdType = (int)eCmdType.WRITE1;
            p.cmdName = "DO_SAFE_VALUE";

            // A useProtocol value below 1 selects the DCON text command; any other value selects
            // Modbus.
            if (io.useProtocol < 1)
            {
                string str0 = string.Empty;    // DCON 指令字串
                string res = string.Empty;    // 接收字串


                // A moduleType of -1 gives a command with only the address. Any other type inserts
                // the slot after "S". For example, address 0x01 and slot 2 give "~01S25S", while a
                // moduleType of -1 gives "~015S".
                if (io.module.moduleType == -1)
                {
                    str0 = string.Format("~{0:X2}5S", io.netAddress);
                }
                else
                {
                    str0 = string.Format("~{0:X2}S{1}5S", io.netAddress, io.slotLocate);
                }
                p.cmd = str0;
                // With an offline command list on a module that is not remote8K, the value is
                // stored as pattern and value strings through SetCmd. A reply is also made up
                // here, so the "!" check below passes even when no device is contacted.
                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                    int iRc = -1;
                    string lastPtnStr = string.Empty;
                    string lastValStr = string.Empty;

                    // The hex width follows the DO channel count. With 4 channels or fewer, safe
                    // 0x5 gives value "5" and pattern "0500" (only "5" for 87211 and GPS721). From
                    // 5 to 8 channels, 0xA5 gives "A5" and "A500". From 9 to 16 channels four
                    // digits are used, from 17 to 24 six, and above 24 eight, with pattern equal
                    // to value.
                    if (io.module.doCh <= 4)
                    {
                        if (io.module.ID == "87211" ||
                            io.module.ID == "GPS721"
                            )
                        {
                            lastValStr = string.Format("{0:X1}", safe);
                            lastPtnStr = lastValStr;
                        }
                        else
                        {
                            lastValStr = string.Format("{0:X1}", safe);
                            lastPtnStr = string.Format("{0:X2}00", safe);
                        }
                    }
                    else if (io.module.doCh > 4 && io.module.doCh <= 8)
                    {
                        lastValStr = string.Format("{0:X2}", safe);
                        lastPtnStr = string.Format("{0:X2}00", safe);
                    }
                    else if (io.module.doCh > 8 && io.module.doCh <= 16)
                    {
                        // These three IDs store the pattern low byte first. For example, safe
                        // 0x1234 gives pattern "3412" while the value stays "1234". GetDOSafeValue
                        // swaps the bytes back when it rebuilds the reply.
                        if (io.module.ID == "87057"
                            || io.module.ID == "87061"
                            || io.module.ID == "87037")
                            lastPtnStr = string.Format("{0:X2}{1:X2}", (safe & 0xFF), ((safe >> 8) & 0xFF));
                        else
                            lastPtnStr = string.Format("{0:X4}", safe);
                        lastValStr = string.Format("{0:X4}", safe);
                    }
                    else if (io.module.doCh > 16 && io.module.doCh <= 24)
                    {
                        lastPtnStr = string.Format("{0:X6}", safe);
                        lastValStr = lastPtnStr;
                    }
                    else if (io.module.doCh > 24)
                    {
                        lastPtnStr = string.Format("{0:X8}", safe);
                        lastValStr = lastPtnStr;
                    }

                    // Module IDs starting with "87" get two extra list entries: a compare entry
                    // and an EEPROM entry prefixed "6S". The ID must be at least two characters
                    // long, or Substring throws.
                    if (io.module.ID.Substring(0, 2) == "87")
                    {
                        // The second argument is the command's leading character as two hex
                        // digits: '@' is 0x40, giving "40", and '~' is 0x7E, giving "7E".
                        io.SetCmd(ref iRc,
                        string.Format("{0:X2}", System.Convert.ToByte('@')),
                         "COMPARE_DO_SAFE_VALUE",
                         lastPtnStr,
                         ref res);
                        io.SetCmd(ref iRc,
                        string.Format("{0:X2}", System.Convert.ToByte('~')),
                        "SET_DO_SAFE_VALUE_EEP",
                        "6S" + lastValStr,
                         ref res);

                    }
                    io.SetCmd(ref iRc,
                        string.Format("{0:X2}", System.Convert.ToByte('@')),
                        "DO_SAFE_VALUE",
                        lastValStr,
                        ref res);

                    // A negative iRc after the SetCmd calls gives rc 15. Otherwise the made-up
                    // reply is "!" plus the address, for example "!01" for address 1.
                    if (iRc < 0)
                        rc = 15;
                    else
                    {
                        res = "!" + io.netAddress.ToString("X2");
                        rc = 0;
                    }
                }

                // When online, doDCONCmd overwrites both rc and res. The offline-list result
                // therefore only decides the outcome while isOffline is true.
                if (!io.isOffline)
                {
                    rc = io.doDCONCmd(p, ref rl, str0, ref res, ref tlr);
                }
                // A zero rc is not enough on its own: the reply must also begin with "!",
                // otherwise 12 is returned. A nonzero rc is passed straight back without touching
                // p.rec.
                if (rc == 0)
                {
                    p.responseTime = tlr;
                    p.rec = res;
                    if (res.Substring(0, 1) == "!")
                    {
                        return 0;
                    }
                    else
                    {
                        return 12;
                    }
                }
                else
                {
                    return rc;
                }
            }
            else
            {
                ushort adr = 0;        /* 起始位址 */
                ushort fct = 0;        /* 模組暫存器功能碼 */
                string str0 = string.Empty;    // DCON 指令字串
                // When the table has no entry, the method falls back to Modbus function 15 (Write
                // Multiple Coils) at coil address 0x80.
                if (!ModbusTable.GetModbus(io, p, ref fct, ref adr))
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");

                    fct = 15;        /* 模組暫存器功能碼 */
                    adr = 0x80;    /* 起始位址 */

                    string rVal = string.Empty;

                    // Builds the data bytes as space-separated hex, low byte first, with no
                    // trailing space after the last one. For example, nDo 2 and safe 0x1234 give
                    // "34 12".
                    for (int j = 0; j < nDo; j++)
                    {
                        if (j == nDo - 1)
                            rVal += string.Format("{0:X2}", ((safe >> (8 * j)) & 0xFF));
                        else
                            rVal += string.Format("{0:X2} ", ((safe >> (8 * j)) & 0xFF));
                    }

                    // The frame fields are: unit address, function, start address high and low
                    // bytes, quantity as 00 plus doCh, byte count nDo, then the data. Address 1,
                    // 16 channels, nDo 2 and safe 0x1234 give "01 0F 00 80 00 10 02 34 12". doCh
                    // is written as a single byte.
                    p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} 00 {4:X2} {5:X2} {6}",
                        io.netAddress,
                        fct,
                        adr / 0x100,
                        adr % 0x100,
                        io.module.doCh,
                        nDo,
                        rVal);
                    // The reply buffer holds 1024 bytes. doModbusCmd reports how many of them are
                    // used through rl.
                    byte[] cmd = Protocol.ModbusStrToByte(p.cmd);
                    byte[] resAry = new byte[1024];
                    rc = io.doModbusCmd(p, (short)cmd.Length, cmd, ref rl, resAry, ref tlr);
                    // Both outcomes record the response time and the reply bytes, so the debug
                    // record shows what came back even when rc is nonzero.
                    if (rc == 0)
                    {
                        p.responseTime = tlr;
                        p.rec = Protocol.ModbusByteToStr(resAry, rl);
                    }
                    else
                    {
                        p.responseTime = tlr;
                        p.rec = Protocol.ModbusByteToStr(resAry, rl);
                    }
                }
                else
                {
                    // On the table path, the same low-byte-first split is passed as raw bytes to
                    // modWriteCoils, with the table address and doCh as the bit count.
                    byte[] Vals = new byte[nDo];
                    for (int j = 0; j < nDo; j++)
                    {
                        Vals[j] = (byte)((safe >> (8 * j)) & 0xFF);
                    }
                    rc = ModFun.modWriteCoils(io, ref p, adr, io.module.doCh, nDo, Vals);
                }

                return rc;

            }
        }
        #endregion

        #region GetDOSafeValue
        /// <summary>
        /// Reads the DO safe value into safeValue and, when the read succeeds, into bitArr as one
        /// entry per DO channel through Protocol.toBinary. On success it also stores the value in
        /// io.module.doPattern.SafeValue and sets the "DO_SAFE_VALUE" description as hex text
        /// ending in "h". Return codes match SetSafeValue: 0, 12, 15, or the helper's code.
        /// </summary>
        public static short GetDOSafeValue(CIO io, ref CmdDebug p, ref UInt32 safeValue, byte[] bitArr)
        {
            short rl = 0;    /* 回覆接收長度 */
            short nDo = 0;    /* Do 通道數 */
            short tlr = 0;    /* 指令回應時間 */
            short rc = 0;    /* 回覆代碼 */
            int idx = -1;
            string str1 = string.Empty;
            string res = string.Empty;    // 接收字串
            string lastVal = string.Empty;
            string lastPtn = string.Empty;
            short ii = 0;

            nDo = toByte(io.module.doCh);
            // Modules with fewer than 8 DO channels, including 0, are read as exactly one byte.
            // The DCON parse then takes two hex digits and the Modbus loop takes one byte.
            if (io.module.doCh < 8)
                nDo = 1;
            // Cleared first because the Modbus paths add bytes into safeValue. A failed read
            // therefore leaves it at 0.
            safeValue = 0x0;
            p.cmdType = (int)eCmdType.READ1;
            p.cmdName = "DO_SAFE_VALUE";

            if (io.useProtocol < 1)
            {
                string str0 = string.Empty;    // DCON 指令字串
                str1 = string.Empty;    // DCON 指令字串

                if (io.module.moduleType == -1)
                {
                    // The read counterpart of SetSafeValue's command, using "4S" instead of "5S",
                    // with the same slot rule.
                    str0 = string.Format("~{0:X2}4S", io.netAddress);
                }
                else
                {
                    str0 = string.Format("~{0:X2}S{1}4S", io.netAddress, io.slotLocate);
                }
                p.cmd = str0;

                // Rebuilds a reply from the stored list entry so that the parse below works
                // without a device. A missing entry or a negative index gives rc 15.
                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                    idx = -1;
                    lastPtn = io.GetCmd("DO_SAFE_VALUE", ref idx);
                    if (lastPtn == string.Empty || idx < 0)
                        rc = 15;
                    else
                    {
                        // The stored string must be at least 5 characters long, and its hex parts
                        // must be valid, or these conversions throw. For a 10-character entry,
                        // characters 7 and 8 are read as a hex byte and turned into a character.
                        // Characters 2 to 6 become the pattern, and the first two and the last
                        // character are dropped.
                        lastVal = Convert.ToChar(Convert.ToByte(lastPtn.Substring(lastPtn.Length - 3, 2), 16)).ToString();
                        lastPtn = lastPtn.Substring(2, lastPtn.Length - 5);

                        // These two IDs get a "0" put before the pattern to build the fake reply.
                        // All other modules get the pattern laid out as their live reply, then
                        // parsed the same way as a live reply.
                        if (io.module.ID == "tDA1P1R1" ||
                            io.module.ID == "LC221")
                            str1 = string.Format("{0}{1:X2}0{2}00", "!", io.netAddress, lastPtn);
                        else
                        {
                            // Lays the pattern out as the live reply would. With address 1,
                            // pattern "A5" on an 8-channel module gives "!01A500", and pattern "5"
                            // on 87211 gives "!015". For the three byte-swapped IDs, pattern
                            // "3412" gives "!011234", undoing SetSafeValue's swap.
                            if (io.module.ID == "87211" ||
                                io.module.ID == "GPS721")
                                str1 = string.Format("{0}{1:X2}{2:X1}", "!", io.netAddress, Convert.ToUInt32(lastPtn, 16));
                            else if (io.module.doCh <= 8)
                                str1 = string.Format("{0}{1:X2}{2:X2}00", "!", io.netAddress, Convert.ToUInt32(lastPtn, 16));
                            else if (io.module.doCh > 8 && io.module.doCh <= 16)
                            {
                                if (io.module.ID == "87057" ||
                                    io.module.ID == "87061" ||
                                    io.module.ID == "87037")
                                    str1 = string.Format("{0}{1:X2}{2:X2}{3:X2}", "!", io.netAddress, Convert.ToUInt32(lastPtn, 16) & 0xFF, (Convert.ToUInt32(lastPtn, 16) >> 8) & 0xFF);
                                else
                                    str1 = string.Format("{0}{1:X2}{2:X4}", "!", io.netAddress, Convert.ToUInt32(lastPtn, 16));
                            }
                            else
                                str1 = string.Format("{0}{1:X2}{2:X8}", "!", io.netAddress, Convert.ToUInt32(lastPtn, 16));
                        }

                        // As in SetSafeValue, this offline result only stands when isOffline is
                        // true, because the live call replaces rc and str1.
                        rc = 0;
                    }
                }

                if (!io.isOffline)
                {
                    rc = io.doDCONCmd(p, ref rl, str0, ref str1, ref tlr);
                }
                if (rc == 0)
                {
                    p.responseTime = tlr;
                    p.rec = str1;
                    // Data starts at index 3, after "!" and the two address digits. The 87211 and
                    // GPS721 modules carry one hex digit, and modules with 9 to 16 channels carry
                    // four.
                    if (str1.Substring(0, 1) == "!")
                    {
                        if (io.module.ID == "87211" ||
                            io.module.ID == "GPS721")
                        {
                            safeValue = Convert.ToUInt32(str1.Substring(3, 1), 16);
                        }
                        else if (io.module.doCh > 8 && io.module.doCh <= 16)
                        {
                            safeValue = Convert.ToUInt32(str1.Substring(3, 4), 16);
                            if (io.module.ID == "87057" ||
                            io.module.ID == "87061" ||
                            io.module.ID == "87037")
                            {
                                // Offline, the version counts as 0, which takes the byte-swapped
                                // parse below without asking the device.
                                UInt32 firmVer = 0;    /* 韌體版本 */

                                if (io.isOffline)
                                {
                                    firmVer = 0;
                                }
                                else
                                {
                                    string sv = string.Empty;
                                    Protocol.GetFirmware(io, ref sv);
                                    string[] sAry = sv.Split('.');
                                    firmVer = 0;
                                    // A firmware text "A1.02" gives 0xA102, with the first part
                                    // in the high byte. A text with no dot
                                    // is parsed as decimal. Text that is not a valid number
                                    // throws.
                                    if (sAry.Length == 2)
                                        firmVer = (Convert.ToUInt32(sAry[0], 16) << 8) + Convert.ToUInt32(sAry[1], 16);
                                    else if (sAry.Length == 1)
                                        firmVer = Convert.ToUInt32(sv);
                                }

                                // At version 0xA200 or above, bit 0x04 of the DI reverse flag
                                // chooses the byte order. For reply "!011234", the swapped form
                                // gives 0x3412 and the plain form gives 0x1234. Older firmware
                                // always uses the swapped form.
                                if (firmVer >= 0xA200)
                                {
                                    // A separate CmdDebug keeps this auxiliary read from
                                    // overwriting the outer command's record in p.
                                    CmdDebug p0 = new CmdDebug("GetDIReverseFlag");
                                    short rfs = 0;    /* DI 逆轉設定旗標 */

                                    GetDIReverseFlag(io, ref p0, ref rfs);

                                    if ((rfs & 0x04) == 0x04)
                                    {
                                        safeValue = Convert.ToUInt32(
                                            str1.Substring(5, 2) +
                                            str1.Substring(3, 2)
                                            , 16);
                                    }
                                    else
                                    {
                                        safeValue = Convert.ToUInt32(str1.Substring(3, 4), 16);
                                    }
                                }
                                else
                                {
                                    safeValue = Convert.ToUInt32(
                                    str1.Substring(5, 2) +
                                    str1.Substring(3, 2)
                                    , 16);
                                }
                            }
                            else
                            {
                                // Other modules with 9 to 16 channels read nDo × 2 hex digits in
                                // order.
                                safeValue = Convert.ToUInt32(str1.Substring(3, nDo * 2), 16);
                            }
                        }
                        else
                        {
                            // All remaining widths read nDo × 2 digits. For example, "!01A500"
                            // with nDo 1 gives 0xA5, and the trailing "00" is ignored.
                            safeValue = Convert.ToUInt32(str1.Substring(3, nDo * 2), 16);
                        }

                        // The description width follows nDo, so 0xA5 with nDo 1 becomes "A5h". Any
                        // nDo outside 1 to 4 leaves res empty.
                        switch (nDo)
                        {
                            case 1:
                                res = safeValue.ToString("X2") + "h";
                                break;
                            case 2:
                                res = safeValue.ToString("X4") + "h";
                                break;
                            case 3:
                                res = safeValue.ToString("X6") + "h";
                                break;
                            case 4:
                                res = safeValue.ToString("X8") + "h";
                                break;
                        }

                        // The description, the module's stored safe value and the bit array are
                        // all updated only on a successful "!" reply.
                        io.UpdateDescr(ref io, "DO_SAFE_VALUE", res);
                        io.module.doPattern.SafeValue = safeValue;
                        Protocol.toBinary(safeValue, io.module.doCh, bitArr);
                        return 0;
                    }
                    else
                    {
                        return 12;
                    }
                }
                else
                {
                    return rc;
                }
            }
            else
            {
                ushort adr = 0;    /* 起始位址 */
                ushort fct = 0;    /* 模組暫存器功能碼 */
                string str0 = string.Empty;    // DCON 指令字串
                if (!ModbusTable.GetModbus(io, p, ref fct, ref adr))
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");

                    // The fallback uses function 01 (Read Coils) at 0x0080 for doCh coils. For
                    // example, address 2 with 8 channels gives "02 01 00 80 00 08".
                    p.cmd = string.Format("{0:X2}", io.netAddress) + " 01 00 80 00 " + string.Format("{0:X2}", io.module.doCh);
                    byte[] cmd = Protocol.ModbusStrToByte(p.cmd);
                    byte[] resAry = new byte[1024];
                    rc = io.doModbusCmd(p, (short)cmd.Length, cmd, ref rl, resAry, ref tlr);
                    if (rc == 0)
                    {
                        // Data bytes start at index 3 of the reply, after the address, function
                        // and byte count, and are combined low byte first. Bytes 0x34 and 0x12
                        // give 0x1234.
                        for (ii = 0; ii < nDo; ii++)
                            safeValue += (((UInt32)resAry[3 + ii]) << (ii * 8));
                        Protocol.toBinary(safeValue, io.module.doCh, bitArr);
                        p.responseTime = tlr;
                        p.rec = Protocol.ModbusByteToStr(resAry, rl);
                    }
                    else
                    {
                        p.responseTime = tlr;
                        p.rec = Protocol.ModbusByteToStr(resAry, rl);
                    }
                    // This branch sets the description with a two-digit width for one byte. The
                    // shared code after the if/else updates the same name again, using the width
                    // chosen there.
                    switch (nDo)
                    {
                        case 1:
                            lastVal = safeValue.ToString("X2") + "h";
                            break;
                        case 2:
                            lastVal = safeValue.ToString("X4") + "h";
                            break;
                        case 3:
                            lastVal = safeValue.ToString("X6") + "h";
                            break;
                        case 4:
                            lastVal = safeValue.ToString("X8") + "h";
                            break;
                    }
                    io.UpdateDescr(ref io, p.cmdName, lastVal);

                }
                else
                {
                    // Vals holds 4 bytes, so nDo must not exceed 4 here. The 7045 always combines
                    // exactly two bytes, low first; other modules combine nDo bytes.
                    byte[] Vals = new byte[4];
                    rc = ModFun.modReadCoils(io, ref p, fct, adr, io.module.doCh, nDo, Vals);
                    if (rc == 0)
                    {
                        if (io.module.ID == "7045")
                            safeValue = (((UInt32)Vals[1]) << 8) + Vals[0];
                        else
                        {
                            for (int j = 0; j < nDo; j++)
                            {
                                safeValue += (((UInt32)Vals[j]) << (j * 8));
                            }
                        }
                        Protocol.toBinary(safeValue, io.module.doCh, bitArr);
                        rc = 0;
                    }
                }
                // For one byte this uses the minimum-width "X1", so 0x05 becomes "5h" rather than
                // "05h".
                switch (nDo)
                {
                    case 1:
                        lastVal = safeValue.ToString("X1") + "h";
                        break;
                    case 2:
                        lastVal = safeValue.ToString("X4") + "h";
                        break;
                    case 3:
                        lastVal = safeValue.ToString("X6") + "h";
                        break;
                    case 4:
                        lastVal = safeValue.ToString("X8") + "h";
                        break;
                }
                // These lines run after either Modbus branch, whether or not the read succeeded,
                // so a failed read stores 0.
                io.module.doPattern.SafeValue = safeValue;
                io.UpdateDescr(ref io, p.cmdName, lastVal);
                // During the first update, the value just read is passed to SetSafeValue with a
                // fresh CmdDebug flagged needUpdateSetCmd. The setter's return code is not used.
                if (!io.hasFinishFirstUpdate)
                {
                    CmdDebug p0 = new CmdDebug("SET");
                    p0.needUpdateSetCmd = true;
                    SetSafeValue(io, ref p0, safeValue);
                    p0.needUpdateSetCmd = false;
                }
                return rc;
            }
        }
        #endregion

        #region ReadDI
        /// <summary>
        /// Reads the digital inputs into diValue and, when online, into diBitArr. p.cmdJob controls
        /// the work: 0 only builds p.cmd and returns 0, 1 parses the reply already held in p.rec
        /// without sending anything, and any other value sends the command.
        /// </summary>
        public static short ReadDI(CIO io, ref CmdDebug p, ref UInt32 diValue, byte[] diBitArr)
        {
            short rl = 0;    /* 回覆接收長度 */
            short tlr = 0;    /* 指令回應時間 */
            short nDi = 0;
            short nDo = 0;
            short rc = 0;    /* 回覆代碼 */

            p.cmdType = (int)eCmdType.READ;
            p.cmdName = "DI";
            nDo = toByte(io.module.doCh);
            // Counts between 1 and 7 round up to one byte. A count of 0 keeps the toByte result.
            if (io.module.doCh < 8 && io.module.doCh > 0)
                nDo = 1;

            nDi = toByte(io.module.diCh);
            if (io.module.diCh < 8 && io.module.diCh > 0)
                nDi = 1;

            diValue = 0x0;


            if (io.useProtocol < 1)
            {
                string str0 = string.Empty;    // DCON 指令字串
                string res = string.Empty;    // 接收字串

                if (io.module.moduleType == -1)
                {
                    // WDT03 uses "$AA6". The listed IDs, and any ID containing "026", use "@AADI".
                    // Other modules without a slot use "@AA", and slotted modules use
                    // "$AAS<slot>6".
                    if (io.module.ID == "WDT03")
                        str0 = string.Format("${0:X2}6", io.netAddress);
                    else if (io.module.ID == "87026P"
                        || io.module.ID.IndexOf("026") >= 0
                        || io.module.ID == "LC104"
                        || io.module.ID == "SC4104"
                        || io.module.ID == "SC6104"
                        || io.module.ID == "PIR130"
                        || io.module.ID == "PIR230"
                        || io.module.ID == "PIR231"
                        )
                        str0 = string.Format("@{0:X2}DI", io.netAddress);
                    else
                        str0 = string.Format("@{0:X2}", io.netAddress);
                }
                else
                {
                    str0 = string.Format("${0:X2}S{1}6", io.netAddress, io.slotLocate);
                }
                p.cmd = str0;

                if (p.cmdJob == 0)
                    return 0;

                // Offline, diValue is 0 and rc is 0, but diBitArr is left untouched because the
                // toBinary call sits in the online block.
                if (io.isOffline)
                {
                    rc = 0;
                    diValue = 0;
                }
                if (!io.isOffline)
                {
                    if (p.cmdJob == 1)
                    {
                        rc = 0;
                        res = p.rec;
                    }
                    else
                        rc = io.doDCONCmd(p, ref rl, str0, ref res, ref tlr);
                    if (rc == 0)
                    {
                        p.responseTime = tlr;
                        p.rec = res;
                        if (io.module.moduleType == -1)
                        {
                            if (io.module.ID == "WDT03")
                            {
                                if (res[0] == '!')
                                {
                                    // WDT03 replies carry the DO bytes before the DI bytes. With
                                    // nDo 1 and nDi 1, the DI value is characters 3 and 4.
                                    diValue = Convert.ToUInt32(res.Substring(1 + nDo * 2, nDi * 2), 16);
                                    rc = 0;
                                }
                                else
                                    return 12;
                            }
                            else if (io.module.ID == "87026P")
                            {
                                if (res[0] == '!')
                                {
                                    // The 87026P takes its two DI digits from index 5 of its
                                    // "@AADI" reply.
                                    diValue = Convert.ToUInt32(res.Substring(5, 2), 16);
                                    rc = 0;
                                }
                                else
                                    return 12;
                            }
                            else
                            {
                                // The general "@AA" reply starts with ">" and has no address in
                                // it, so the data begins at offset 1. The "@AADI" reply starts
                                // with "!", the address and the alarm status digit: offset 4.
                                if (res[0] == (str0.EndsWith("DI") ? '!' : '>'))
                                {
                                    // For example, an "@AADI" reply with nDo 1 and nDi 1 reads
                                    // characters 6 and 7, and an "@AA" reply reads characters 3
                                    // and 4.
                                    diValue = Convert.ToUInt32(res.Substring((res[0] == '!' ? 4 : 1) + nDo * 2, nDi * 2), 16);
                                    rc = 0;
                                }
                                else
                                    return 12;
                            }
                        }
                        else
                        {
                            // Slotted replies have "!" and two address digits before the DO
                            // digits, so DI starts at index 3 + nDo × 2.
                            if (res[0] == '!')
                            {
                                diValue = Convert.ToUInt32(res.Substring(3 + nDo * 2, nDi * 2), 16);
                                rc = 0;
                            }
                            else
                                return 12;
                        }
                    }
                    // Runs whenever the module is online, so a failed device call refreshes the
                    // bits to all zero.
                    Protocol.toBinary(diValue, io.module.diCh, diBitArr);
                }
                return rc;
            }
            else
            {
                ushort adr = 0;    /* 起始位址 */
                ushort fct = 0;    /* 模組暫存器功能碼 */
                string str0 = string.Empty;    // DCON 指令字串
                // The fallback uses function 02 (Read Discrete Inputs) for diCh inputs. It starts
                // at 0x0020 for IDs containing "t", "LC", "SC", "26" or "7002" and for the three
                // 7024 variants, and at 0x0000 for all others.
                if (!ModbusTable.GetModbus(io, p, ref fct, ref adr))
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                    if (io.module.ID.IndexOf("t") >= 0 ||
                        io.module.ID == "7024R" ||
                        io.module.ID == "7024U" ||
                        io.module.ID == "7024UD" ||
                        io.module.ID.IndexOf("LC") >= 0 ||
                        io.module.ID.IndexOf("SC") >= 0 ||
                        io.module.ID.IndexOf("26") >= 0 ||
                        io.module.ID.IndexOf("7002") >= 0)
                        p.cmd = string.Format("{0:X2}", io.netAddress) + " 02 00 20 00 " + string.Format("{0:X2}", io.module.diCh);
                    else
                        p.cmd = string.Format("{0:X2}", io.netAddress) + " 02 00 00 00 " + string.Format("{0:X2}", io.module.diCh);
                    byte[] cmd = Protocol.ModbusStrToByte(p.cmd);
                    byte[] resAry = new byte[1024];
                    rc = io.doModbusCmd(p, (short)cmd.Length, cmd, ref rl, resAry, ref tlr);
                    if (rc == 0)
                    {
                        // Combines nDi reply bytes from index 3, low byte first, into diValue.
                        for (short ii = 0; ii < nDi; ii++)
                            diValue += (((UInt32)resAry[3 + ii]) << (ii * 8));
                        Protocol.toBinary(diValue, io.module.diCh, diBitArr);
                        p.responseTime = tlr;
                        p.rec = Protocol.ModbusByteToStr(resAry, rl);
                    }
                    else
                    {
                        p.responseTime = tlr;
                        p.rec = Protocol.ModbusByteToStr(resAry, rl);
                    }

                }
                else
                {
                    // The table path reads through modReadCoils with the table's function and
                    // address into a 4-byte buffer, so nDi must be 4 or less.
                    byte[] Vals = new byte[4];
                    rc = ModFun.modReadCoils(
                        io,
                        ref p,
                        fct,
                        adr,
                        io.module.diCh,
                        nDi,
                        Vals);
                    if (rc == 0)
                    {

                        for (int j = 0; j < nDi; j++)
                        {
                            diValue += (((UInt32)Vals[j]) << (j * 8));
                        }
                        Protocol.toBinary(diValue, io.module.diCh, diBitArr);

                        rc = 0;
                    }
                }
                return rc;
            }            
        }
        #endregion

        #region ReadDICnt
        /// <summary>
        /// Reads the input counter for channel chIndex into diCnt. It also records in
        /// piPattern[chIndex] whether the count is hex and how many bytes it spans, and follows the
        /// same p.cmdJob rules as ReadDI.
        /// </summary>
        public static short ReadDICnt(CIO io, ref CmdDebug p, int chIndex, ref UInt32 diCnt)
        {
            short rl = 0;    /* 回覆接收長度 */
            short tlr = 0;    /* 指令回應時間 */
            short rc = 0;    /* 回覆代碼 */

            p.cmdType = (int)eCmdType.READ;
            p.cmdName = Var.CHStr(chIndex) + "DI_COUNTER";

            diCnt = 0;
            if (io.useProtocol < 1)
            {
                string str2 = string.Empty;    // DCON 指令字串
                string res = string.Empty;    // 接收字串
                if (io.module.moduleType == -1)
                {
                    // Modules without analog channels use "#AA" plus the channel: one hex digit up
                    // to 16 DI channels and two above. For example, address 1 and channel 3 give
                    // "#013" or "#0103".
                    if (io.module.diCh <= 16)
                    {
                        // Modules with analog channels: the listed IDs, and IDs containing "026"
                        // or "002", use "@AAREC<ch>". LC101 and LC102 use "#AA<ch>". All others
                        // use "@AARE" with no channel at all.
                        if (io.module.aiCh > 0)
                        {
                            if (
                                io.module.ID == "87016" ||
                                io.module.ID == "87026P" ||
                                io.module.ID.IndexOf("026") >= 0 ||
                                io.module.ID.IndexOf("002") >= 0 ||
                                io.module.ID == "tAD4P2C2"
                                )
                                str2 = string.Format("@{0:X2}REC{1:X1}", io.netAddress, chIndex);
                            else if (io.module.ID.IndexOf("LC101") >= 0 ||
                                    io.module.ID.IndexOf("LC102") >= 0)
                            {
                                str2 = string.Format("#{0:X2}{1:X1}", io.netAddress, chIndex);
                            }
                            else
                                str2 = string.Format("@{0:X2}RE", io.netAddress);
                        }
                        else
                            str2 = string.Format("#{0:X2}{1:X1}", io.netAddress, chIndex);
                    }
                    else
                    {
                        str2 = string.Format("#{0:X2}{1:X2}", io.netAddress, chIndex);
                    }
                }
                else
                {
                    if (io.module.diCh <= 16)
                    {
                        // Slotted modules put the slot after "S" and the channel after "C", with
                        // the same 16-channel width rule.
                        str2 = string.Format("#{0:X2}S{1}C{2:X1}", io.netAddress, io.slotLocate, chIndex);
                    }
                    else
                    {
                        str2 = string.Format("#{0:X2}S{1}C{2:X2}", io.netAddress, io.slotLocate, chIndex);
                    }
                }
                p.cmd = str2;
                if (p.cmdJob == 0)
                    return 0;

                // Offline, the count is 0 and piPattern is left as it was.
                if (io.isOffline)
                {
                    diCnt = 0;
                    rc = 0;
                }
                if (!io.isOffline)
                {
                    if (p.cmdJob == 1)
                    {
                        rc = 0;
                        res = p.rec;
                    }
                    else
                        rc = io.doDCONCmd(p, ref rl, str2, ref res, ref tlr);
                    if (rc == 0)
                    {
                        p.responseTime = tlr;
                        p.rec = res;
                        if (res[0] == '!')
                        {
                            // An 11-character reply holds 8 hex digits after "!AA". For example,
                            // "!010000012C" gives 300 and a 4-byte hex format. Any other length is
                            // read as 5 decimal digits, so "!0100300" gives 300 and a 2-byte
                            // decimal format.
                            if (res.Length == 11)
                            {
                                diCnt = Convert.ToUInt32(res.Substring(3, 8), 16);
                                io.module.piPattern[chIndex].UseHexFormat = true;
                                io.module.piPattern[chIndex].HexBytes = 4;
                            }
                            else
                            {
                                diCnt = Convert.ToUInt32(res.Substring(3, 5));
                                io.module.piPattern[chIndex].UseHexFormat = false;
                                io.module.piPattern[chIndex].HexBytes = 2;
                            }
                            rc = 0;
                        }
                        else
                            return 12;
                    }
                }
                return rc;
            }
            else
            {
                ushort adr2 = 0;    /* 起始位址 */
                ushort fct2 = 0;    /* 模組暫存器功能碼 */
                string str2 = string.Empty;    // DCON 指令字串
                // Without a table entry, the code falls back to a hand-built register read. The
                // default is function 3 at address 0.
                if (!ModbusTable.GetModbus(io, p, ref fct2, ref adr2))
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");

                    fct2 = 3;
                    adr2 = 0;
                    // For analog modules whose ID lacks "26", the address depends on the ID. XV308
                    // and XV310 use two registers per channel: channel 2 gives 0x84 and the frame
                    // "01 03 00 84 00 02" at address 1. The 7002 uses 0x60 + channel and tAD4P2C2
                    // uses 0x80 + channel; other modules read the fixed register 0x60 whatever the
                    // channel.
                    if (io.module.aiCh > 0 && io.module.ID.IndexOf("26") < 0)
                    {
                        fct2 = 3;
                        if (io.module.ID == "7002")
                            adr2 = (ushort)(0x60 + chIndex);
                        else if (io.module.ID == "tAD4P2C2")
                            adr2 = (ushort)(0x80 + chIndex);
                        else if (io.module.ID == "XV308" || io.module.ID == "XV310")
                            adr2 = (ushort)(0x80 + chIndex * 2);
                        else
                            adr2 = 0x60;

                        if (io.module.ID == "XV308" || io.module.ID == "XV310")
                            p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} 00 02",
                            io.netAddress,
                            fct2,
                            adr2 / 0x100,
                            adr2 % 0x100
                            );
                        else
                            p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} 00 01",
                            io.netAddress,
                            fct2,
                            adr2 / 0x100,
                            adr2 % 0x100
                            );
                    }
                    else if (io.module.ID == "Z2026" ||
                        io.module.ID == "7024R" ||
                        io.module.ID == "ZT-2026" ||
                        io.module.ID == "7026" ||
                        io.module.ID == "7024U" ||
                        io.module.ID == "7024UD")
                    {
                        // These IDs read two registers. IDs containing "2026" step two addresses
                        // per channel, so channel 3 gives 0x86. The others step one, so channel 3
                        // gives 0x83.
                        fct2 = 3;
                        if (io.module.ID.IndexOf("2026") >= 0)
                            adr2 = (ushort)(chIndex * 2 + 0x80);
                        else
                            adr2 = (ushort)(chIndex + 0x80);

                        p.cmd = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} 00 02",
                        io.netAddress,
                        fct2,
                        adr2 / 0x100,
                        adr2 % 0x100
                        );
                    }
                    else
                    {
                        // Remaining modules use function 4 (Read Input Registers), except LC101,
                        // which uses 3. XV IDs read two registers at chIndex × 2 and others read
                        // one at chIndex. The high address byte is fixed at 00, so the index must
                        // fit in one byte.
                        if (io.module.ID == "LC101")
                            fct2 = 3;
                        else
                            fct2 = 4;

                        if (io.module.ID.Substring(0, 2) == "XV")
                            p.cmd = string.Format("{0:X2} {1:X2} 00 {2:X2} 00 02", io.netAddress, fct2, chIndex * 2);
                        else
                            p.cmd = string.Format("{0:X2} {1:X2} 00 {2:X2} 00 01", io.netAddress, fct2, chIndex);
                    }
                    byte[] cmd2 = Protocol.ModbusStrToByte(p.cmd);
                    byte[] resAry2 = new byte[1024];
                    rc = io.doModbusCmd(p, (short)cmd2.Length, cmd2, ref rl, resAry2, ref tlr);
                    if (rc == 0)
                    {
                        // XV counts arrive low word first, with each word high byte first. Bytes
                        // 00 2C 00 01 give 0x0001002C, which is 65580.
                        if (io.module.ID.Substring(0, 2) == "XV")
                        {
                            diCnt = ((UInt32)resAry2[3] * 0x100) + resAry2[4] + ((UInt32)resAry2[5] << 24) + ((UInt32)resAry2[6] << 16);
                            io.module.piPattern[chIndex].UseHexFormat = true;
                            io.module.piPattern[chIndex].HexBytes = 4;
                        }
                        else
                        {
                            // Uses only the first register, high byte first, even where two
                            // registers were requested. Bytes 01 2C give 300.
                            diCnt = resAry2[4] + ((UInt32)resAry2[3] * 0x100);
                            io.module.piPattern[chIndex].UseHexFormat = true;
                            io.module.piPattern[chIndex].HexBytes = 2;
                        }

                        p.responseTime = tlr;
                        p.rec = Protocol.ModbusByteToStr(resAry2, rl);
                        rc = 0;
                    }
                    else
                    {
                        p.responseTime = tlr;
                        p.rec = Protocol.ModbusByteToStr(resAry2, rl);
                    }

                }
                else
                {
                    // The table path reads a 32-bit count for XV IDs, IDs containing "2026",
                    // "6085" or "6026", and modules whose pic config is 1. All others get a 16-bit
                    // count, shown in both cases as hex of 4 or 2 bytes.
                    UInt32 lVal = 0;
                    UInt16 sVal = 0;
                    if (ModbusTable.GetModbus(io, p, ref fct2, ref adr2))
                    {
                        if (io.module.ID.Substring(0, 2) == "XV" ||
                            io.module.ID.IndexOf("2026") >= 0 ||
                            io.module.ID.IndexOf("6085") >= 0 ||
                            io.module.ID.IndexOf("6026") >= 0 ||
                            io.module.dioConfig[(int)eChanCfg.pic] == 1
                            )
                        {
                            rc = ModFun.modReadLong(io, ref p, fct2, adr2, ref lVal, false);
                            diCnt = lVal;
                            io.module.piPattern[chIndex].UseHexFormat = true;
                            io.module.piPattern[chIndex].HexBytes = 4;
                        }
                        else
                        {
                            rc = ModFun.modReadInt(io, ref p, fct2, adr2, ref sVal);
                            io.module.piPattern[chIndex].UseHexFormat = true;
                            io.module.piPattern[chIndex].HexBytes = 2;
                            diCnt = sVal;
                        }
                    }
                }
                return rc;
            }
        }
        #endregion

        #region Get_DICnt_Edge
        /// <summary>
        /// Reads the counter edge bits, one per DI channel, through modReadCoils on every protocol
        /// setting, using the fixed values adr 1 and fct 192. It updates the "CNT_EDGE" description
        /// and, during the first update, passes the result back to Set_DICnt_Edge.
        /// </summary>
        public static short Get_DICnt_Edge(
            CIO io,
            ref CmdDebug p,
            ref UInt32 edge)
        {
            short rc = 0;    /* 回覆代碼 */

            p.cmdType = (int)eCmdType.READ1;

            string res = string.Empty;    // 接收字串
            p.cmdName = "CNT_EDGE";
            ushort adr = 1;    /* 起始位址 */
            ushort fct = 192;    /* 模組暫存器功能碼 */

            string lValStr = string.Empty;    // 最後值字串

            short nDi = toByte(io.module.diCh); // DI 通道數

            byte[] Vals = new byte[4];
            // Vals holds 4 bytes, so nDi must be 4 or less.
            rc = ModFun.modReadCoils(io, ref p, adr, fct, io.module.diCh, nDi, Vals);
            // Cleared after the read because modReadCoils fills Vals, not edge. A failed read
            // leaves edge at 0.
            edge = 0;
            if (rc == 0)
            {
                for (int j = 0; j < nDi; j++)
                {
                    edge += (((UInt32)Vals[j]) << (j * 8));
                }
                // The description width follows nDi. For one byte, "X1" turns 0x05 into "5h".
                switch (nDi)
                {
                    case 1:
                        lValStr = edge.ToString("X1") + "h";
                        break;
                    case 2:
                        lValStr = edge.ToString("X4") + "h";
                        break;
                    case 3:
                        lValStr = edge.ToString("X6") + "h";
                        break;
                    case 4:
                        lValStr = edge.ToString("X8") + "h";
                        break;
                }
                io.UpdateDescr(ref io, p.cmdName, lValStr);
                rc = 0;
            }
            // During the first update, the value read is passed to Set_DICnt_Edge even when the
            // read failed, in which case it is 0. The setter's return code is not used.
            if (!io.hasFinishFirstUpdate)
            {
                CmdDebug p0 = new CmdDebug("SET");
                p0.needUpdateSetCmd = true;
                Set_DICnt_Edge(io, ref p0, edge);
                p0.needUpdateSetCmd = false;
            }
            return rc;
        }
        #endregion

        #region Set_DICnt_Edge
        /// <summary>
        /// Writes the counter edge bits. Each bit is first copied into io.rtuDO starting at index
        /// 192, one entry per DI channel, so rtuDO must have at least 192 + diCh entries. The bits
        /// are then sent as coils through modWriteCoils.
        /// </summary>
        public static short Set_DICnt_Edge(
            CIO io,
            ref CmdDebug p,
            UInt32 edge)
        {
            short rc = 0;    /* 回覆代碼 */
            p.cmdType = (int)eCmdType.WRITE1;
            p.cmdName = "CNT_EDGE";

            string res = string.Empty;    // 接收字串

            ushort adr = 6;    /* 起始位址 */
            ushort fct = 192;    /* 模組暫存器功能碼 */
            string lValStr = string.Empty;    // 最後值字串

            short nDi = toByte(io.module.diCh); // DI 通道數

            byte[] Vals0 = new byte[io.module.diCh];
            // Protocol.toBinary spreads edge over diCh entries of Vals0, and each entry is copied
            // to its matching rtuDO slot.
            Protocol.toBinary(edge, io.module.diCh, Vals0);
            for (int j = 0; j < io.module.diCh; j++)
                io.rtuDO[192 + j] = Vals0[j];

            // Splits edge into nDi bytes, low byte first, by taking the remainder and then
            // dividing. For example, 0x0301 with nDi 2 gives {0x01, 0x03}. This changes only the
            // local copy of edge.
            byte[] Vals = new byte[nDi];
            for (int j = 0; j < nDi; j++)
            {
                Vals[j] = (byte)((edge % 0x100) & 0xFF);
                edge /= 0x100;
            }
            short nBit = io.module.diCh;
            // Writes with 192 as the first numeric argument, the same index used for the rtuDO
            // copy above, and diCh as the bit count.
            rc = ModFun.modWriteCoils(io, ref p, fct, nBit, nDi, Vals);
            if (rc == 0)
            {
                rc = 0;
            }
            return rc;
        }
        #endregion

        #region ClearDICnt
        /// <summary>
        /// Clears the input counter of channel chIndex. Unlike the read methods it does not check
        /// p.cmdJob: offline it returns 0 without sending, and online it returns 0 only for a "!"
        /// reply and 12 otherwise.
        /// </summary>
        public static short ClearDICnt(CIO io, ref CmdDebug p, int chIndex)
        {
            short rc = 0;    /* 回覆代碼 */
            short rl = 0;    /* 回覆接收長度 */
            short tlr = 0;    /* 指令回應時間 */

            p.cmdType = (int)eCmdType.CLEAR;
            p.cmdName = Var.CHStr(chIndex) + "DI_COUNTER";

            if (io.useProtocol < 1)
            {
                string str1 = string.Empty;    // DCON 指令字串
                string res = string.Empty;    // 接收字串
                if (io.module.moduleType == -1)
                {
                    // Modules without analog channels use "$AAC<ch>", for example "$01C2" for
                    // address 1, channel 2, with a two-digit channel above 16 DI channels. Analog
                    // modules follow the same ID rules as ReadDICnt's read command, using "CEC"
                    // and "CE" in place of "REC" and "RE".
                    if (io.module.diCh <= 16)
                    {
                        if (io.module.aiCh > 0)
                        {
                            if (io.module.ID == "87026P" ||
                                io.module.ID == "87016" ||
                                io.module.ID.IndexOf("026") >= 0 ||
                                io.module.ID.IndexOf("002") >= 0 ||
                                io.module.ID == "tAD4P2C2")
                            {
                                str1 = string.Format("@{0:X2}CEC{1:X1}", io.netAddress, chIndex);
                            }
                            else if (io.module.ID.IndexOf("LC101") >= 0 ||
                                io.module.ID.IndexOf("LC102") >= 0)
                            {
                                str1 = string.Format("${0:X2}C{1:X1}", io.netAddress, chIndex);
                            }
                            else
                                str1 = string.Format("@{0:X2}CE", io.netAddress);
                        }
                        else
                            str1 = string.Format("${0:X2}C{1:X1}", io.netAddress, chIndex);
                    }
                    else
                    {
                        str1 = string.Format("${0:X2}C{1:X2}", io.netAddress, chIndex);
                    }
                }
                else
                {
                    // Slotted modules use "$AAS<slot>C<ch>", with one channel digit up to 16 DI
                    // channels and two above.
                    if (io.module.diCh <= 16)
                    {
                        str1 = string.Format("${0:X2}S{1}C{2:X1}", io.netAddress, io.slotLocate, chIndex);
                    }
                    else
                    {
                        str1 = string.Format("${0:X2}S{1}C{2:X2}", io.netAddress, io.slotLocate, chIndex);
                    }
                }
                p.cmd = str1;

                if (io.isOffline)
                    rc = 0;
                if (!io.isOffline)
                {
                    rc = io.doDCONCmd(p, ref rl, str1, ref res, ref tlr);
                    if (rc == 0)
                    {
                        p.responseTime = tlr;
                        p.rec = res;
                        if (res[0] == '!')
                            rc = 0;
                        else
                        {
                            rc = 12;
                        }
                    }
                }
                return rc;
            }
            else
            {
                ushort adr = 0;    /* 起始位址 */
                ushort fct = 0;    /* 模組暫存器功能碼 */
                string str1 = string.Empty;    // DCON 指令字串
                // The fallback uses function 5 (Write Single Coil) with FF 00, the value that
                // turns a coil on. The coil address high byte comes from the ID and the low byte
                // is the channel.
                if (!ModbusTable.GetModbus(io, p, ref fct, ref adr))
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");

                    fct = 5;
                    // Analog modules whose ID lacks "026" use coil 0x02<ch> for the listed IDs and
                    // the fixed coil 0x0109 for others. For example, address 1 and channel 3 on a
                    // 7002 give "01 05 02 03 FF 00".
                    if (io.module.aiCh > 0 && io.module.ID.IndexOf("026") < 0)
                    {
                        if (io.module.ID == "7002" ||
                            io.module.ID == "tAD4P2C2" ||
                            io.module.ID == "XV308" ||
                            io.module.ID == "XV310"
                            )
                            p.cmd = string.Format("{0:X2} {1:X2} 02 {2:X2} FF 00", io.netAddress, fct, chIndex);
                        else
                        {
                            p.cmd = string.Format("{0:X2} {1:X2} 01 09 FF 00", io.netAddress, fct);
                        }
                    }
                    else if (io.module.ID.IndexOf("7026") >= 0 ||
                        io.module.ID == "LC101" ||
                        io.module.ID == "LC131" ||
                        io.module.ID == "7024U"
                        || io.module.ID == "7024R"
                        || io.module.ID == "7024UD"
                        )
                        p.cmd = string.Format("{0:X2} {1:X2} 02 {2:X2} FF 00", io.netAddress, fct, chIndex);
                    else if (io.module.ID.IndexOf("2026") >= 0)
                        p.cmd = string.Format("{0:X2} {1:X2} 03 {2:X2} FF 00", io.netAddress, fct, chIndex);
                    else
                    {
                        // The "7026" test comes before the "2026" test. An ID such as "Z2026"
                        // reaches the 0x03 high byte and gives "01 05 03 03 FF 00" for channel 3.
                        // Every other module uses the 0x02 high byte.
                        p.cmd = string.Format("{0:X2} {1:X2} 02 {2:X2} FF 00", io.netAddress, fct, chIndex);
                    }
                    byte[] cmd = Protocol.ModbusStrToByte(p.cmd);
                    byte[] resAry = new byte[1024];
                    rc = io.doModbusCmd(p, (short)cmd.Length, cmd, ref rl, resAry, ref tlr);
                    if (rc == 0)
                    {

                        p.responseTime = tlr;
                        p.rec = Protocol.ModbusByteToStr(resAry, rl);
                    }
                    else
                    {
                        p.responseTime = tlr;
                        p.rec = Protocol.ModbusByteToStr(resAry, rl);
                    }

                }
                else
                {
                    // The table path writes the single coil at the table address with the value
                    // true.
                    rc = ModFun.modWriteSingleCoil(io, ref p, adr, true);
                }
                return rc;
            }
        }
        #endregion
    }
}
