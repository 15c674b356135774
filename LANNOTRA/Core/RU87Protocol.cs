/*
 * Builds short ASCII command strings for a remote unit, sends each through io.doDCONCmd and parses
 * the reply. The unit's net address is formatted as two hex digits and, for slot commands, the
 * slot index follows as a hex digit. A reply counts as accepted only when its first character is
 * '!'. Values are then read as hex fields at fixed offsets, skipping that '!' and the two
 * characters after it. Each method records the sent command, the raw reply and len in the CmdDebug
 * passed by ref. It returns 0 on success, any nonzero code from doDCONCmd unchanged, 12 for a
 * rejected reply, 13 for an excluded protocol, and 7 for a checksum mismatch in GetHotSwapSlotCMD.
 */
using System;
using System.Text;

/*
* 提供RU87常見指令集
*/
namespace LANNOTRA
{
    /// <summary>
    /// Stateless: every method works only on the CIO and CmdDebug it is given, so calls need no
    /// set-up order beyond what the caller's device session requires.
    /// </summary>
    public static class RU87Protocol
    {        
        /// <summary>
        /// 取得網路設定
        /// </summary>
        /// <param name="io">IO 參考</param>
        /// <param name="p">儲存資料引用</param>        
        /// <param name="type">0:I 1:M 2:G</param>
        /// <param name="configStr">網路設定值</param>        
        /// <returns></returns>
        public static Int16 GetETConfig(CIO io, ref CmdDebug p, Int16 type, ref string configStr)
        {
            Int16 err = -1, len = 0, errChkState = 0;
            string cmd = String.Empty, rec = string.Empty;

            p.cmdType = CMD_TYPE.READ; // 設定指令型態為讀資料            

            // Only 0, 1 and 2 pick a suffix; any other type leaves cmd empty, and that empty
            // string is still recorded and sent.
            switch (type)
            {
                // Example: netAddress 0x1A with type 0 gives "$1AXTI"; X2 pads single-digit
                // addresses, so address 5 becomes "$05XTI".
                case 0: cmd = string.Format("${0:X2}XTI", io.netAddress); break;
                case 1: cmd = string.Format("${0:X2}XTM", io.netAddress); break;
                case 2: cmd = string.Format("${0:X2}XTG", io.netAddress); break;
            }

            p.cmd = cmd;

            // Unlike the other methods, this one stores neither the reply nor len in p, so p keeps
            // only the command and READ type.
            err = io.doDCONCmd(p, ref errChkState, cmd, ref rec, ref len);
            if (err == 0)
            {
                // rec[0] assumes doDCONCmd returned a non-empty reply whenever it reports 0; an
                // empty string would throw IndexOutOfRangeException here.
                if (rec[0] == '!')
                {
                    // Substring(3) drops the '!' and the two characters after it, so a reply
                    // "!1Aabc" yields "abc".
                    configStr = rec.Substring(3);
                    err = 0;
                }
                else
                    err = 12; // RU87有回應但命令本身有誤                
            }
            return err;
        }

        /// <summary>
        /// 取得熱抽換位置上之模組ID
        /// </summary>
        /// <param name="io">IO 參考</param>
        /// <param name="p">儲存資料引用</param>
        /// <param name="slotIndex">欲取得之熱抽換位置</param>
        /// <param name="tempID">欲取得之暫存ID</param>
        /// <returns></returns>
        public static Int16 GetHotSwapSlotID(CIO io, ref CmdDebug p, Int16 slotIndex, ref string tempID)
        {
            Int16 err = -1, len = 0, errChkState = 0;
            string cmd = string.Empty, rec = String.Empty;

            // Records NONE as the command type, where GetETConfig and GetSlotEEPID record READ.
            p.cmdType = CMD_TYPE.NONE; // 初始化為沒有指令型態

            // This gate relies on the declaration order of USE_PROTOCOL: only members ordered
            // before NET_7017C reach the device, and all others return 13.
            if (io.useProtocol < USE_PROTOCOL.NET_7017C)
            {
                // X1 gives one digit for slots 0 to 15, so address 1 slot 3 becomes "~01HN3"; slot
                // 16 would already produce two digits ("10").
                if (io.module.moduleType == IO_MODULE_TYPE.RUIO_87PN) // RU87P?
                    cmd = string.Format("~{0:X2}HN{1:X1}", io.netAddress, slotIndex);

                p.cmd = cmd;

                err = io.doDCONCmd(p, ref errChkState, cmd, ref rec, ref len);
                if (err == 0)
                {
                    // len, as filled in by doDCONCmd, is copied into p.responseTime; p.rec keeps
                    // the raw reply even when the method goes on to return 12.
                    p.responseTime = len;
                    p.rec = rec;
                    if (rec[0] == '!')
                    {
                        // As in GetETConfig, the ID is whatever follows the first three reply
                        // characters, with no length check.
                        tempID = rec.Substring(3);
                        err = 0;
                    }
                    else
                        err = 12; // RU87有回應但命令本身有誤
                }
            }
            else
                err = 13; // 接收格式不符(此指令只有87P才有)

            return err;
        }

        /// <summary>
        /// 將HexString格式之暫存ID存入87P上之EEPROM當中
        /// </summary>
        /// <param name="io">IO 參考</param>
        /// <param name="p">儲存資料引用</param>
        /// <param name="slotIndex">欲設定之熱抽換位置</param>
        /// <param name="tempid">欲設定之HexString格式暫存ID</param>        
        /// <returns></returns>
        public static Int16 WriteSlotEEPID(CIO io, ref CmdDebug p, Int16 slotIndex, string tempid)
        {
            // err starts at 0, so a protocol matched by no case, or a module that is not
            // RUIO_87PN, returns 0 without anything being sent.
            Int16 err = 0, len = 0, errChkState = 0;
            // Sets p.cmdName rather than p.cmdType, so cmdType keeps whatever value the previous
            // call left in p.
            p.cmdName = "SET_87PN_EEP_NAME";

            switch (io.useProtocol)
            {
                case USE_PROTOCOL.RU87P:
                case USE_PROTOCOL.NET_7417:
                    if (io.module.moduleType == IO_MODULE_TYPE.RUIO_87PN) // RU87P?
                    {
                        string cmd = string.Empty, rec = string.Empty;

                        // tempid is appended verbatim after the slot digit, for example "~01HO2"
                        // followed by the caller's hex string; its length and characters are not
                        // checked here.
                        if (io.module.moduleType == IO_MODULE_TYPE.RUIO_87PN) // RU87P?
                            cmd = string.Format("~{0:X2}HO{1:X1}{2}", io.netAddress, slotIndex, tempid);

                        p.cmd = cmd;

                        err = io.doDCONCmd(p, ref errChkState, cmd, ref rec, ref len);
                        if (err == 0)
                        {
                            p.responseTime = len;
                            p.rec = rec;
                            if (rec[0] != '!')
                                err = 12; // RU87有回應但命令本身有誤
                        }

                        // Returning inside the case means a sent command never reaches the break
                        // and the shared return below.
                        return err;
                    }
                    break;
                case USE_PROTOCOL.NET_7017C:
                case USE_PROTOCOL.NET_87KA:
                    // These two protocols are refused with 13 before anything is sent.
                    err = 13; // 接收格式不符(此指令無須對87P操作)
                    break;
            }
            return err;
        }

        /// <summary>
        /// 取得87P內部EEPROM的位置ID
        /// </summary>
        /// <param name="io">IO 參考</param>
        /// <param name="p">儲存資料引用</param>
        /// <param name="slotIndex">欲取得位置ID的熱抽換位置</param>
        /// <param name="tempID">欲設定的暫存ID</param>
        /// <returns></returns>
        public static Int16 GetSlotEEPID(CIO io, ref CmdDebug p, Int16 slotIndex, ref string tempID)
        {
            Int16 err = 0, len = 0, errChkState = 0;
            // Unlike the other write-side setters, this read records READ; only the enum ordering
            // gate below decides whether the command is sent.
            p.cmdType = CMD_TYPE.READ; // 設定為取得指計型態

            if (io.useProtocol < USE_PROTOCOL.NET_7017C)
            {
                string cmd = string.Empty, rec = string.Empty;

                // "HM" reads the ID held for the slot, unlike "HN" in GetHotSwapSlotID; the reply
                // is parsed identically.
                if (io.module.moduleType == IO_MODULE_TYPE.RUIO_87PN) // RU87P?
                    cmd = string.Format("~{0:X2}HM{1:X1}", io.netAddress, slotIndex);

                p.cmd = cmd;

                err = io.doDCONCmd(p, ref errChkState, cmd, ref rec, ref len);
                if (err == 0)
                {
                    p.responseTime = len;
                    p.rec = rec;
                    if (rec[0] == '!')
                    {
                        tempID = rec.Substring(3);
                        err = 0;
                    }
                    else
                        err = 12; // RU87有回應但命令本身有誤
                }
            }
            else
                err = 13; // 接收格式不符(此指令只有87P才有)
            return err;
        }

        /// <summary>
        /// 將韌體版本寫入到87P的EEPROM當中
        /// </summary>
        /// <param name="io">IO 參考</param>
        /// <param name="p">儲存資料引用</param>
        /// <param name="slotIndex">欲寫入韌體版本的模組熱抽換位置</param>
        /// <param name="verLng">欲寫入的韌體版本</param>
        /// <returns></returns>
        public static Int16 SetEEPSlotFirm(CIO io, ref CmdDebug p, Int16 slotIndex, UInt32 verLng)
        {
            Int16 err = 0, len = 0, errChkState = 0;
            // Write-side methods gate with a switch on explicit protocols instead of the
            // enum-ordering comparison the read methods use.
            p.cmdType = CMD_TYPE.WRITE; // 設定為寫入型態

            switch (io.useProtocol)
            {
                case USE_PROTOCOL.RU87P:
                case USE_PROTOCOL.NET_7417:
                    if (io.module.moduleType == IO_MODULE_TYPE.RUIO_87PN) // RU87P?
                    {
                        string cmd = string.Empty, rec = string.Empty;

                        // X4 pads the version to at least four digits: verLng 4660 at address 1
                        // slot 3 gives "~01CF31234"; values above 0xFFFF yield more digits than
                        // GetEEPSlotFirm reads back.
                        if (io.module.moduleType == IO_MODULE_TYPE.RUIO_87PN) // RU87P?
                            cmd = string.Format("~{0:X2}CF{1:X1}{2:X4}", io.netAddress, slotIndex, verLng);

                        p.cmd = cmd;

                        err = io.doDCONCmd(p, ref errChkState, cmd, ref rec, ref len);
                        if (err == 0)
                        {
                            p.responseTime = len;
                            p.rec = rec;
                            if (rec[0] != '!')
                                err = 12; // RU87有回應但命令本身有誤
                        }

                        return err;
                    }
                    break;
                case USE_PROTOCOL.NET_7017C:
                case USE_PROTOCOL.NET_87KA:
                    err = 13; // 接收格式不符(此指令無須對87P操作)
                    break;
            }
            return err;
        }

        /// <summary>
        /// 取得87P內部EEPROM的韌體版本
        /// </summary>
        /// <param name="io">IO 參考</param>
        /// <param name="p">儲存資料引用</param>
        /// <param name="slotIndex">欲取得之熱抽換位置之韌體版本</param>
        /// <param name="verLng">韌體版本</param>
        /// <returns></returns>
        public static Int16 GetEEPSlotFirm(CIO io, ref CmdDebug p, Int16 slotIndex, ref UInt32 verLng)
        {
            // recLng holds the reply length, which decides whether the low part of the version is
            // one or two hex digits.
            Int16 err = 0, len = 0, errChkState = 0, recLng;
            UInt32 verH = 0, verL = 0;
            p.cmdType = CMD_TYPE.NONE;

            if (io.useProtocol < USE_PROTOCOL.NET_7017C)
            {
                string cmd = string.Empty, rec = string.Empty;

                if (io.module.moduleType == IO_MODULE_TYPE.RUIO_87PN) // RU87P?
                    cmd = string.Format("~{0:X2}CF{1:X1}", io.netAddress, slotIndex);

                p.cmd = cmd;

                err = io.doDCONCmd(p, ref errChkState, cmd, ref rec, ref len);
                if (err == 0)
                {
                    p.responseTime = len;
                    p.rec = rec;
                    if (rec[0] == '!')
                    {
                        recLng = (Int16)rec.Length;
                        // A 7-character reply carries a single low digit at index 6: "!0112x3"
                        // gives verH 0x12 and verL 3; the character at index 5 is never read.
                        if (recLng == 7)
                        {
                            verH = Convert.ToUInt32(rec.Substring(3, 2), 16);
                            verL = Convert.ToUInt32(rec.Substring(6, 1), 16);
                        }
                        else
                        {
                            // Any other length reads two low digits at indices 6 and 7, so replies
                            // of length 5, 6 or under 5 throw ArgumentOutOfRangeException from
                            // Substring.
                            verH = Convert.ToUInt32(rec.Substring(3, 2), 16);
                            verL = Convert.ToUInt32(rec.Substring(6, 2), 16);
                        }
                        // The high part takes the upper byte: verH 0x12 and verL 0x34 give
                        // 18*256+52 = 4660, the same value SetEEPSlotFirm writes as "1234".
                        verLng = verH * 256 + verL;
                        err = 0;
                    }
                    else
                        err = 12; // RU87有回應但命令本身有誤
                }
            }
            else
                err = 13; // 接收格式不符(此指令只有87P才有)

            return err;
        }

        /// <summary>
        /// 取得存在熱抽換位置上之命令類型及字串
        /// </summary>
        /// <param name="io">IO 參考</param>
        /// <param name="p">儲存資料引用</param>
        /// <param name="slotIndex">欲取得命令之熱抽換位置</param>
        /// <param name="addressIndex">欲取得之命令索引</param>
        /// <param name="cmdStatus">取得之命令類型(0:沒有現有命令, 1:Binary cmd, 2:Ascii cmd)</param>
        /// <param name="cmdStr">取得之現有命令</param>
        /// <param name="schk">命令之SCHK值</param>
        /// <param name="slen">命令長度(Binary 時代表byte數量, Ascii時代表字元數量)</param>
        /// <returns></returns>
        public static Int16 GetHotSwapSlotCMD(CIO io, ref CmdDebug p, Int16 slotIndex, Int16 addressIndex, ref Int16 cmdStatus, ref string cmdStr, ref byte schk, ref Int16 slen)
        {
            Int16 err = 0, len = 0, errChkState = 0;
            // recLength is the full reply length; the checksum, the status digit and the end of
            // the data span are all located by counting back from it.
            int recLength;
            // The inline comment calls this a slow read; the code itself only stores READ as
            // p.cmdType.
            p.cmdType = CMD_TYPE.READ; // 以慢速讀取資料

            if (io.useProtocol < USE_PROTOCOL.NET_7017C)
            {
                string cmd = string.Empty, rec = string.Empty;

                // Address 1, slot 2, index 0x0A gives "~01HG20A"; addressIndex is padded to two
                // hex digits.
                if (io.module.moduleType == IO_MODULE_TYPE.RUIO_87PN)
                    cmd = string.Format("~{0:X2}HG{1:X1}{2:X2}", io.netAddress, slotIndex, addressIndex); // RU87P

                p.cmd = cmd;

                err = io.doDCONCmd(p, ref errChkState, cmd, ref rec, ref len);
                if (err == 0)
                {
                    p.responseTime = len;
                    p.rec = rec;
                    if (rec[0] == '!')
                    {
                        // slen is the two hex digits at indices 3 and 4; it is later compared with
                        // the number of data bytes.
                        slen = Convert.ToInt16(rec.Substring(3, 2), 16);
                        recLength = rec.Length;
                        // The checksum is the two hex digits at recLength-4 and recLength-3; two
                        // hex digits are never over 255, so the mask does not change the value.
                        schk = (Byte)(Convert.ToInt16(rec.Substring(recLength - 4, 2), 16) & 0xff);
                        // The data span runs from index 5 to recLength-5: with a 20-character
                        // reply that is Substring(5, 11), indices 5 to 15, leaving 16-17 for the
                        // checksum, 18 unread and 19 for the status; replies shorter than 9 throw.
                        byte[] dataCk = Var.Str2AscArr(rec.Substring(5, recLength - 9)); //半雙工特殊批次處理驗證碼
                        byte verifyChk = 0;
                        for (int i = 0; i < dataCk.Length; i++)
                        {
                            // Byte addition in the default unchecked context wraps modulo 256, so
                            // 0xF0 plus 0x20 gives 0x10; the mask on the next line therefore
                            // changes nothing.
                            verifyChk += dataCk[i];
                        }
                        verifyChk = (byte)(verifyChk & 0xff);
                        // Returns 7 at once: cmdStr and cmdStatus are left as the caller passed
                        // them, while p already holds the reply.
                        if (schk != verifyChk)
                            return 7; //schk錯誤

                        // The length check runs only after the checksum has matched, so a reply
                        // failing both returns 7, not 12.
                        if (slen != dataCk.Length) //長度不一致
                            return 12; //回應資料錯誤

                        // cmdStr is two hex digits of the first data byte, then slen-3 characters
                        // of rec starting at index 6, then two hex digits of the second-to-last
                        // byte and the last byte as a character; slen below 3 makes Substring
                        // throw.
                        cmdStr = string.Format("{0:X2}", dataCk[0])
                               + rec.Substring(6, slen - 3) //去頭尾
                               + string.Format("{0:X2}", dataCk[dataCk.Length - 2])
                               + Convert.ToChar(dataCk[dataCk.Length - 1]);

                        // The status is the single hex digit at the very end of the reply, so a
                        // trailing 'F' gives 15.
                        cmdStatus = Convert.ToInt16(rec.Substring(recLength - 1, 1), 16);
                        err = 0;
                    }
                    else
                        err = 12; // RU87有回應但命令本身有誤                                

                }
                else
                {
                    // When the send itself fails, the raw rec is handed back as cmdStr and
                    // cmdStatus is set to 1, while the nonzero err from doDCONCmd is still
                    // returned.
                    cmdStr = rec;
                    cmdStatus = 1;
                }
            }
            else
                err = 13; // 接收格式不符(此指令只有87P才有)
            return err;
        }

        /// <summary>
        /// 設定命令到熱抽換位置上及定義為何種命令
        /// </summary>
        /// <param name="io">IO 參考</param>
        /// <param name="p">儲存資料引用</param>
        /// <param name="slotIndex">欲設定命令之熱抽換位置</param>
        /// <param name="reSend">重送模式(0:CMD_HC, 1:CMD_HR)</param>
        /// <param name="cmdStr">欲設定的命令字串</param>
        /// <returns></returns>
        public static Int16 SetHotSwapSlotCmd(CIO io, ref CmdDebug p, Int16 slotIndex, Int16 reSend, string cmdStr)
        {
            Int16 err = 0, len = 0, errChkState = 0;
            byte[] summedBytes;
            int len1 = 0;
            // schk1 sums the payload bytes and schk holds the checksum read from cmdStr; both are
            // int, so they only wrap when masked into the frame.
            int schk1 = 0, sLen, schk = 0;
            string summedText = string.Empty, frame = string.Empty;
            // The inline comment calls this a slow send; the code itself only stores WRITE as
            // p.cmdType.
            p.cmdType = CMD_TYPE.WRITE; // 以慢速傳送資料

            switch (io.useProtocol)
            {
                case USE_PROTOCOL.RU87P:
                case USE_PROTOCOL.NET_7417:
                    if (io.module.moduleType == IO_MODULE_TYPE.RUIO_87PN) // RU87P?
                    {
                        string cmd = string.Empty, rec = string.Empty;

                        if (io.module.moduleType == IO_MODULE_TYPE.RUIO_87PN) // RU87P?
                        {
                            // cmdStr must start with two hex digits and have two hex digits just
                            // before its last character; fewer than 5 characters, or non-hex in
                            // those places, throws.
                            len1 = cmdStr.Length;
                            sLen = Convert.ToInt16(cmdStr.Substring(0, 2), 16);
                            schk = Convert.ToInt16(cmdStr.Substring(len1 - 3, 2), 16);
                            // The summed text is everything between the leading two digits and the
                            // checksum pair, plus the final character: for "05ABC1F3" it is "ABC"
                            // plus "3".
                            summedText = cmdStr.Substring(2, len1 - 5) + cmdStr.Substring(len1 - 1, 1);
                            summedBytes = Var.Str2AscArr(summedText);
                            for (int i = 0; i < summedBytes.Length; i++)
                            {
                                schk1 += summedBytes[i];
                            }

                            // For "05ABC1F3", len1 is 8, so the frame starts "06"; sLen is 5 and
                            // schk is 0x1F (31). If the payload bytes sum to S, the trailer is
                            // (36+S)&0xff as two hex digits, appended after the untouched cmdStr.
                            frame = string.Format("{0:X2}{1}{2:X2}", (len1 - 2), cmdStr, ((sLen + schk1 + schk) & 0xff));

                            // Any positive reSend selects HR; zero or a negative value selects HC.
                            if (reSend > 0)
                                cmd = string.Format("~{0:X2}HR{1:X1}{2}", io.netAddress, slotIndex, frame);
                            else
                                cmd = string.Format("~{0:X2}HC{1:X1}{2}", io.netAddress, slotIndex, frame);
                        }

                        p.cmd = cmd;

                        err = io.doDCONCmd(p, ref errChkState, cmd, ref rec, ref len);
                        if (err == 0)
                        {
                            p.responseTime = len;
                            p.rec = rec;
                            if (rec[0] != '!')
                                err = 12; // RU87有回應但命令本身有誤
                        }

                        return err;
                    }
                    break;
                case USE_PROTOCOL.NET_7017C:
                case USE_PROTOCOL.NET_87KA:
                    err = 13; // 接收格式不符(此指令無須對87P操作)
                    break;
            }
            return err;
        }

        /// <summary>
        /// 取得熱抽換位置是否有命令存在
        /// </summary>
        /// <param name="io">IO 參考</param>
        /// <param name="p">儲存資料引用</param>
        /// <param name="slotIndex">欲取得狀態之熱抽換位置</param>
        /// <param name="status">狀態訊息(0:沒有新命令, 1:有新命令)</param>
        /// <returns></returns>
        public static Int16 GetHotSwapSlotStatus(CIO io, ref CmdDebug p, Int16 slotIndex, ref Int16 status)
        {
            Int16 err = 0, len = 0, errChkState = 0;

            // Records NONE as the type although the inline comment speaks of a slow read.
            p.cmdType = CMD_TYPE.NONE; // 以慢速讀取資料

            if (io.useProtocol < USE_PROTOCOL.NET_7017C)
            {
                string cmd = string.Empty, rec = string.Empty;

                // Address 1 slot 4 gives "~01HZ4".
                if (io.module.moduleType == IO_MODULE_TYPE.RUIO_87PN) // RU87P?
                    cmd = string.Format("~{0:X2}HZ{1:X1}", io.netAddress, slotIndex);

                p.cmd = cmd;

                err = io.doDCONCmd(p, ref errChkState, cmd, ref rec, ref len);
                if (err == 0)
                {
                    p.responseTime = len;
                    p.rec = rec;
                    if (rec[0] == '!')
                    {
                        // The status is two hex digits, so it ranges from 0 to 255; the method
                        // passes it on without narrowing it to the 0 or 1 described for the
                        // parameter.
                        status = Convert.ToInt16(rec.Substring(3, 2), 16);
                        err = 0;
                    }
                    else
                        err = 12; // RU87有回應但命令本身有誤

                }
            }
            else
                err = 13; // 接收格式不符(此指令只有87P才有)

            return err;
        }
        
        /// <summary>
        /// 取得IO延遲時間
        /// </summary>
        /// <param name="io">IO 參考</param>
        /// <param name="p">儲存資料引用</param>
        /// <param name="resetTime">取得之延遲時間 ms</param>        
        /// <returns></returns>
        public static Int16 GetHotSwapIOResetTime(CIO io, ref CmdDebug p, ref Int16 resetTime)
        {
            Int16 err = 0, len = 0, errChkState = 0;

            p.cmdType = CMD_TYPE.READ; // 以慢速讀取資料

            if (io.useProtocol < USE_PROTOCOL.NET_7017C)
            {
                string cmd = string.Empty, rec = string.Empty;

                // "RC" carries no slot digit; SetHotSwapIOResetTime sends the same letters with a
                // two-digit value appended, and that value is what this read parses.
                if (io.module.moduleType == IO_MODULE_TYPE.RUIO_87PN) // RU87P?
                    cmd = string.Format("~{0:X2}RC", io.netAddress);

                p.cmd = cmd;

                err = io.doDCONCmd(p, ref errChkState, cmd, ref rec, ref len);
                if (err == 0)
                {
                    p.responseTime = len;
                    p.rec = rec;
                    if (rec[0] == '!')
                    {
                        // Only two hex digits are read, so the time is 0 to 255: a reply "!0132"
                        // gives 50.
                        resetTime = Convert.ToInt16(rec.Substring(3, 2), 16);
                        err = 0;
                        // On success the value is also stored as text, for example "50ms", under
                        // the RUIO_RESET_TIME description through io.UpdateDescr; failures leave
                        // that entry untouched.
                        io.UpdateDescr(ref io, "RUIO_RESET_TIME", resetTime.ToString() + "ms");
                    }
                    else
                        err = 12; // RU87有回應但命令本身有誤                
                }
            }
            else
                err = 13; // 接收格式不符(此指令只有87P才有)
            return err;
        }
        
        /// <summary>
        /// 取得指定熱抽換位置之韌體版本
        /// </summary>
        /// <param name="io">IO 參考</param>
        /// <param name="p">儲存資料引用</param>
        /// <param name="slotIndex">欲取得韌體版本之熱抽換位置</param>
        /// <param name="verLng">取得之韌體版本</param>
        /// <returns></returns>
        public static Int16 GetHotSwapSlotFirm(CIO io, ref CmdDebug p, Int16 slotIndex, ref UInt32 verLng)
        {
            Int16 err = 0, len = 0, errChkState = 0, recLng;
            UInt32 verH = 0, verL = 0;

            // NONE is recorded as the command type, as in GetEEPSlotFirm.
            p.cmdType = CMD_TYPE.NONE; // 以慢速讀取資料

            if (io.useProtocol < USE_PROTOCOL.NET_7017C)
            {
                string cmd = string.Empty, rec = string.Empty;

                // "HF" asks the slot itself, whereas GetEEPSlotFirm sends "CF"; both replies are
                // decoded with the same layout.
                if (io.module.moduleType == IO_MODULE_TYPE.RUIO_87PN) // RU87P?
                    cmd = string.Format("~{0:X2}HF{1:X1}", io.netAddress, slotIndex);

                p.cmd = cmd;

                err = io.doDCONCmd(p, ref errChkState, cmd, ref rec, ref len);
                if (err == 0)
                {
                    p.responseTime = len;
                    p.rec = rec;
                    if (rec[0] == '!')
                    {
                        recLng = (Int16)rec.Length;
                        // Same split as GetEEPSlotFirm: a 7-character reply has a one-digit low
                        // part, any other length a two-digit low part read from indices 6 and 7.
                        if (recLng == 7)
                        {
                            verH = Convert.ToUInt32(rec.Substring(3, 2), 16);
                            verL = Convert.ToUInt32(rec.Substring(6, 1), 16);
                        }
                        else
                        {
                            verH = Convert.ToUInt32(rec.Substring(3, 2), 16);
                            verL = Convert.ToUInt32(rec.Substring(6, 2), 16);
                        }
                        // Example: "!01A5x0C" gives 0xA5*256 + 0x0C = 42252.
                        verLng = verH * 256 + verL;
                        err = 0;
                    }
                    else
                        err = 12; // RU87有回應但命令本身有誤
                }
            }
            else
                err = 13; // 接收格式不符(此指令只有87P才有)

            return err;
        }
        
        /// <summary>
        /// 設定IO內部延遲時間
        /// </summary>
        /// <param name="io">IO 參考</param>
        /// <param name="p">儲存資料引用</param>
        /// <param name="resetTime">欲設定延遲時間 ms</param>        
        /// <returns></returns>
        public static Int16 SetHotSwapIOResetTime(CIO io, ref CmdDebug p, Int16 resetTime)
        {
            Int16 err = 0, len = 0, errChkState = 0;

            p.cmdType = CMD_TYPE.WRITE; // 以慢速寫入資料

            switch (io.useProtocol)
            {
                case USE_PROTOCOL.RU87P:
                case USE_PROTOCOL.NET_7417:
                    if (io.module.moduleType == IO_MODULE_TYPE.RUIO_87PN) // RU87P?
                    {
                        string cmd = string.Empty, rec = string.Empty;

                        // X2 on an Int16 pads to two digits but does not truncate: 50 becomes
                        // "32", 300 becomes "12C", and -1 becomes "FFFF"; only 0 to 255 match the
                        // two digits GetHotSwapIOResetTime reads back.
                        if (io.module.moduleType == IO_MODULE_TYPE.RUIO_87PN) // RU87P?
                            cmd = string.Format("~{0:X2}RC{1:X2}", io.netAddress, resetTime);

                        p.cmd = cmd;

                        err = io.doDCONCmd(p, ref errChkState, cmd, ref rec, ref len);
                        if (err == 0)
                        {
                            p.responseTime = len;
                            p.rec = rec;
                            if (rec[0] != '!')
                                err = 12; // RU87有回應但命令本身有誤
                        }

                        return err;
                    }
                    break;
                case USE_PROTOCOL.NET_7017C:
                case USE_PROTOCOL.NET_87KA:
                    err = 13; // 接收格式不符(此指令無須對87P操作)
                    break;
            }
            return err;
        }
        
        /// <summary>
        /// 設定87P是否要持續不斷送出相同的指令
        /// </summary>
        /// <param name="io">IO 參考</param>
        /// <param name="p">儲存資料引用</param>
        /// <param name="flag">是否持續(0:不持續, 1:持續)</param>
        /// <returns></returns>
        public static Int16 Set87PContinous(CIO io, ref CmdDebug p, Int16 flag)
        {
            Int16 err = 0, len = 0, errChkState = 0;

            // The inline comment calls this a slow write; the code only stores WRITE as p.cmdType.
            p.cmdType = CMD_TYPE.WRITE; // 慢速寫入資料

            switch (io.useProtocol)
            {
                case USE_PROTOCOL.RU87P:
                case USE_PROTOCOL.NET_7417:
                    if (io.module.moduleType == IO_MODULE_TYPE.RUIO_87PN) // RU87P?
                    {
                        string cmd = string.Empty, rec = string.Empty;

                        // This command starts with '$' rather than '~' and has no slot digit: flag
                        // 1 at address 1 gives "$01E1".
                        if (io.module.moduleType == IO_MODULE_TYPE.RUIO_87PN) // RU87P?
                            cmd = string.Format("${0:X2}E{1:X1}", io.netAddress, flag);

                        p.cmd = cmd;

                        err = io.doDCONCmd(p, ref errChkState, cmd, ref rec, ref len);
                        if (err == 0)
                        {
                            p.responseTime = len;
                            p.rec = rec;
                            if (rec[0] != '!')
                                err = 12; // RU87有回應但命令本身有誤
                        }

                        return err;
                    }
                    break;
                case USE_PROTOCOL.NET_7017C:
                case USE_PROTOCOL.NET_87KA:
                    err = 13; // 接收格式不符(此指令無須對87P操作)
                    break;
            }
            return err;
        }
        
        /// <summary>
        /// 設定熱抽換位置命令啟動旗標
        /// </summary>
        /// <param name="io">IO 參考</param>
        /// <param name="p">儲存資料引用</param>
        /// <param name="slotIndex">欲設定熱抽換位置命令的熱抽換位置</param>
        /// <param name="flag">是否啟動命令(0:不啟動, 1:啟動)</param>
        /// <returns></returns>
        public static Int16 SetHotSwapSlotCmdFlag(CIO io, ref CmdDebug p, Int16 slotIndex, Int16 flag)
        {
            Int16 err = 0, len = 0, errChkState = 0;

            p.cmdType = CMD_TYPE.WRITE; // 以慢速傳送資料            

            switch (io.useProtocol)
            {
                case USE_PROTOCOL.RU87P:
                case USE_PROTOCOL.NET_7417:
                    if (io.module.moduleType == IO_MODULE_TYPE.RUIO_87PN) // RU87P?
                    {
                        string cmd = string.Empty, rec = string.Empty;
                        if (io.module.moduleType == IO_MODULE_TYPE.RUIO_87PN) // RU87P?
                        {
                            // Only exactly 1 sends HS; 0 and any other value such as 2 or -1 send
                            // HE.
                            if (flag == 1)
                                cmd = string.Format("~{0:X2}HS{1:X1}", io.netAddress, slotIndex);
                            else
                                cmd = string.Format("~{0:X2}HE{1:X1}", io.netAddress, slotIndex);
                        }

                        p.cmd = cmd;

                        err = io.doDCONCmd(p, ref errChkState, cmd, ref rec, ref len);
                        if (err == 0)
                        {
                            p.responseTime = len;
                            p.rec = rec;
                            if (rec[0] != '!')
                            {
                                // A reply starting with '?' triggers one follow-up HE for the same
                                // slot. A send failure of that call returns its code; otherwise 12
                                // is returned unless it was the HE asked for (flag 0) and its reply
                                // starts with '!'. p.rec and p.responseTime keep the first reply.
                                if (rec[0] == '?')
                                {
                                    cmd = string.Format("~{0:X2}HE{1:X1}", io.netAddress, slotIndex);
                                    p.cmd = cmd;
                                    err = io.doDCONCmd(p, ref errChkState, cmd, ref rec, ref len);
                                    if (err == 0 && (flag == 1 || rec[0] != '!'))
                                        err = 12; // RU87有回應但命令本身有誤
                                }
                            }
                        }

                        return err;
                    }
                    break;
                case USE_PROTOCOL.NET_7017C:
                case USE_PROTOCOL.NET_87KA:
                    err = 13; // 接收格式不符(此指令無須對87P操作)
                    break;
            }
            return err;
        }
        
        /// <summary>
        /// 取得熱抽換位置之命令數量(初始為00)
        /// </summary>
        /// <param name="io">IO 參考</param>
        /// <param name="p">儲存資料引用</param>
        /// <param name="slotIndex">欲取得命令數量的熱抽換位置</param>
        /// <param name="cmdCnt">取得命令數量(初始為0)</param>
        /// <returns></returns>
        public static Int16 GetHotSwapSlotCmdCnt(CIO io, ref CmdDebug p, Int16 slotIndex, ref UInt16 cmdCnt)
        {
            Int16 err = 0, len = 0, errChkState = 0;
            // Records READ, the same type the matching setter records as WRITE.
            p.cmdType = CMD_TYPE.READ; // 以慢速讀取資料

            if (io.useProtocol < USE_PROTOCOL.NET_7017C)
            {
                string cmd = string.Empty, rec = string.Empty;

                // "HT" without a count is the read form; SetHotSwapSlotCmdCnt sends the same
                // letters with the count appended.
                if (io.module.moduleType == IO_MODULE_TYPE.RUIO_87PN) // RU87P?
                    cmd = string.Format("~{0:X2}HT{1:X1}", io.netAddress, slotIndex);

                p.cmd = cmd;

                err = io.doDCONCmd(p, ref errChkState, cmd, ref rec, ref len);
                if (err == 0)
                {
                    p.responseTime = len;
                    p.rec = rec;
                    if (rec[0] == '!')
                    {
                        // The count is two hex digits, so 0 to 255 despite the UInt16 type.
                        cmdCnt = Convert.ToUInt16(rec.Substring(3, 2), 16);
                        err = 0;
                    }
                    else
                        err = 12; // RU87有回應但命令本身有誤
                }
            }
            else
                err = 13; // 接收格式不符(此指令只有87P才有)

            return err;
        }
        
        /// <summary>
        /// 設定熱抽換位置之命令數(初始為00)
        /// </summary>
        /// <param name="io">IO 參考</param>
        /// <param name="p">儲存資料引用</param>
        /// <param name="slotIndex">欲設定命令數量的熱抽換位置</param>
        /// <param name="cmdCnt">欲設定命令數量(初始為0)</param>
        /// <returns></returns>
        public static Int16 SetHotSwapSlotCmdCnt(CIO io, ref CmdDebug p, Int16 slotIndex, UInt16 cmdCnt)
        {
            Int16 err = 0, len = 0, errChkState = 0;

            p.cmdType = CMD_TYPE.WRITE; // 以慢速傳送資料

            switch (io.useProtocol)
            {
                case USE_PROTOCOL.RU87P:
                case USE_PROTOCOL.NET_7417:
                    if (io.module.moduleType == IO_MODULE_TYPE.RUIO_87PN) // RU87P?
                    {
                        string cmd = string.Empty, rec = string.Empty;

                        // A UInt16 count above 255 formats to more than two digits, for example
                        // 300 becomes "12C", which GetHotSwapSlotCmdCnt would not read back whole.
                        if (io.module.moduleType == IO_MODULE_TYPE.RUIO_87PN) // RU87P?
                            cmd = string.Format("~{0:X2}HT{1:X1}{2:X2}", io.netAddress, slotIndex, cmdCnt);

                        p.cmd = cmd;

                        err = io.doDCONCmd(p, ref errChkState, cmd, ref rec, ref len);
                        if (err == 0)
                        {
                            p.responseTime = len;
                            p.rec = rec;
                            if (rec[0] != '!')
                                err = 12; // RU87有回應但命令本身有誤
                        }

                        return err;
                    }
                    break;
                case USE_PROTOCOL.NET_7017C:
                case USE_PROTOCOL.NET_87KA:
                    err = 13; // 接收格式不符(此指令無須對87P操作)
                    break;
            }
            return err;
        }
        
        /// <summary>
        /// 取得RU的DipSwitchValue
        /// </summary>
        /// <param name="io">IO 參考</param>
        /// <param name="p">儲存資料引用</param>
        /// <param name="dipVal">Dip數值(範圍:0~255)</param>
        /// <param name="dipBit">Dip值轉換成Byte二進位字串每個Bit值儲存在陣列中</param>
        /// <returns></returns>
        public static Int16 GetRUDipSwitch(CIO io, ref CmdDebug p, ref Byte dipVal, Byte[] dipBit)
        {
            // dipBit is filled in place on success by Protocol.toBinary with dipVal and a width of
            // 8, so the caller must supply the array.
            Int16 err = 0, len = 0, errChkState = 0;

            p.cmdType = CMD_TYPE.NONE; // 以慢速讀取資料

            if (io.useProtocol < USE_PROTOCOL.NET_7017C)
            {
                string cmd = string.Empty, rec = string.Empty;

                // "$AAL" carries no slot digit; address 1 gives "$01L".
                if (io.module.moduleType == IO_MODULE_TYPE.RUIO_87PN) // RU87P?
                    cmd = string.Format("${0:X2}L", io.netAddress);

                p.cmd = cmd;

                err = io.doDCONCmd(p, ref errChkState, cmd, ref rec, ref len);
                if (err == 0)
                {
                    p.responseTime = len;
                    p.rec = rec;

                    if (rec[0] == '!')
                    {
                        // When the module ID contains "RU" anywhere, the byte is inverted: a reply
                        // "!01F0" gives 0x0F (15) for such modules and 0xF0 (240) for others.
                        if (io.module.ID.IndexOf("RU") >= 0)
                            dipVal = (Byte)(~Convert.ToByte(rec.Substring(3, 2), 16));
                        else
                            dipVal = Convert.ToByte(rec.Substring(3, 2), 16);
                        
                        //轉換成Binary值
                        Protocol.toBinary(dipVal, 8, dipBit);
                        err = 0;
                    }
                    else
                        err = 12; // RU87有回應但命令本身有誤
                }
            }
            else
                err = 13; // 接收格式不符(此指令只有87P才有)

            return err;
        }
    }
}
