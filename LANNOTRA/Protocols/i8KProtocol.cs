/*
 * Encodes controller and slot-module commands as short ASCII strings, sends each through
 * io.doDCONCmd and turns the reply into a short status code plus any parsed output values. Most
 * methods build the string from io.netAddress, often io.slotLocate, and their arguments, store it
 * in p.cmd (most also set p.cmdType) and then hand p and the string to doDCONCmd. A nonzero result
 * from doDCONCmd is returned unchanged. Otherwise the first reply character is checked ('!' for
 * most commands, '>' for GetSlotType), giving ERR.rsp_err on a mismatch, or 0 once any fields have
 * been read from fixed offsets. The class holds no state, so call order matters only through the
 * SlotIO object: GetSlotType fills s.type, which the first two cases of GetSlotIO read. Several
 * Set methods have a Get counterpart that parses the same fields back, such as alarm mode, limit
 * and connection.
 */
namespace LANNOTRA
{
    using System;

    /// <summary>
    /// Every method is static and works only on the io, p and argument values passed in. Calls on
    /// different CIO objects therefore share nothing through this class.
    /// </summary>
    public static class i8KProtocol
    {
        //设置i-8K的配置
        public static short Set8KConfig(CIO io, ref CmdDebug p, short chIndex, short tt, short ff)
        {
            // ret starts at -1 but is overwritten by doDCONCmd's result before any return. The -1
            // is never seen by callers of this method.
            short ret = -1;
            short nAdv = 0;
            short devType = 0;
            string cmdStr = string.Empty;
            string rspStr = string.Empty;

            // p.cmdType and p.cmd are both filled before the send, so the p handed to doDCONCmd
            // describes this exact request.
            p.cmdType = (int)doCmdType.write;
            // A chIndex of -1 addresses the whole slot; any other value adds a one-hex-digit
            // channel field. tt and ff are masked to their low byte and sent as two hex digits
            // each.
            if (chIndex == -1)
            {
                // For example, netAddress 1, slotLocate 2, tt 0x20 and ff 0x06 give "$01S2A2006".
                // A tt of 0x120 is also sent as 20 because of the mask.
                cmdStr = string.Format("${0:X2}S{1:X1}A{2:X2}{3:X2}",
               io.netAddress, io.slotLocate, tt & 0xFF, ff & 0xFF);
            }
            else
            {
                // With chIndex 3 the same values give "$01S2C3A2006". chIndex is not masked, so a
                // value above 15 produces more than one hex digit and shifts every field after it.
                cmdStr = string.Format("${0:X2}S{1:X1}C{2:X1}A{3:X2}{4:X2}",
               io.netAddress, io.slotLocate, chIndex, tt & 0xFF, ff & 0xFF);
            }
            p.cmd = cmdStr;

            // A nonzero result is passed straight back to the caller, which keeps doDCONCmd's own
            // codes distinct from ERR.rsp_err, used only for a rejected reply.
            ret = io.doDCONCmd(p, ref nAdv, cmdStr, ref rspStr, ref devType);
            if (ret == 0)
            {
                // Only the first character of the reply is examined, and the rest is ignored. The
                // reply must hold at least one character because index 0 is read directly.
                if (rspStr[0] == '!')
                {
                    ret = 0;
                }
                else ret = (short)ERR.rsp_err;
            }
            return ret;
        }

        //获取i-8K的配置
        public static short Get8KConfig(CIO io, ref CmdDebug p, short chIndex, ref short tt, ref short ff)
        {
            short ret = -1;
            short nAdv = 0;
            short devType = 0;
            string cmdStr = string.Empty;
            string rspStr = string.Empty;

            p.cmdType = (int)doCmdType.read;
            if (chIndex == -1)
            {
                // Same addressing as Set8KConfig but ending in B with no data. For example,
                // address 1 and slot 2 give "$01S2B" for the whole slot, or "$01S2C3B" for channel
                // 3.
                cmdStr = string.Format("${0:X2}S{1:X1}B", io.netAddress, io.slotLocate);
            }
            else
            {
                cmdStr = string.Format("${0:X2}S{1:X1}C{2:X1}B", io.netAddress, io.slotLocate, chIndex);
            }
            p.cmd = cmdStr;

            ret = io.doDCONCmd(p, ref nAdv, cmdStr, ref rspStr, ref devType);
            if (ret == 0)
            {
                // When the reply is rejected or the send fails, tt and ff keep the values the
                // caller passed in.
                if (rspStr[0] != '!')
                    ret = (short)ERR.rsp_err;
                else
                {
                    // tt and ff come back as two hex digits each, at offsets 3 and 5.
                    tt = System.Convert.ToInt16(rspStr.Substring(3, 2), 16);
                    // Base-16 parsing throws FormatException if these characters are not hex
                    // digits, and Substring throws if the reply is shorter than seven characters.
                    // For example, "!xx2006" gives tt 0x20 = 32 and ff 6.
                    ff = System.Convert.ToInt16(rspStr.Substring(5, 2), 16);
                    ret = 0;
                }
            }
            return ret;
        }


        //WDT写EEP数据
        public static short WriteWDTEEP(CIO io, ref CmdDebug p, short add, short data)
        {
            short ret = -1;
            short nAdv = 0;
            short devType = 0;
            string cmdStr = string.Empty;
            string rspStr = string.Empty;

            p.cmdType = (int)doCmdType.write;
            // The (byte) cast keeps only the low byte of netAddress, so X2 yields exactly two
            // digits; add and data are masked the same way. Address 1, add 0x10 and data 0xAB give
            // "~01E110AB".
            cmdStr = string.Format("~{0:X2}E1{1:X2}{2:X2}",
                        (byte)io.netAddress, (int)add & 0xFF, (int)data & 0xFF);
            p.cmd = cmdStr;
            ret = io.doDCONCmd(p, ref nAdv, cmdStr, ref rspStr, ref devType);
            if (ret == 0)
            {
                if (rspStr[0] == '!')
                {
                    ret = 0;
                }
                else ret = (short)ERR.rsp_err;
            }
            return ret;
        }

        //WDT读EEP数据
        public static short ReadWDTEEP(CIO io, ref CmdDebug p, short add, ref short data)
        {
            short ret = -1;
            short nAdv = 0;
            short devType = 0;
            string cmdStr = string.Empty;
            string rspStr = string.Empty;

            // Unlike the write, p.cmdType is not assigned here, so it keeps whatever value it had
            // before the call. Address 1 and add 0x10 give "~01E010".
            cmdStr = string.Format("~{0:X2}E0{1:X2}", (byte)io.netAddress, add & 0xFF);
            p.cmd = cmdStr;
            ret = io.doDCONCmd(p, ref nAdv, cmdStr, ref rspStr, ref devType);
            if (ret == 0)
            {
                if (rspStr[0] == '!')
                {
                    // The data field is read as hex, matching how WriteWDTEEP writes it, so every
                    // byte value round-trips.
                    data = System.Convert.ToInt16(rspStr.Substring(1, 2), 16);
                    ret = 0;
                }
                else ret = (short)ERR.rsp_err;
            }
            return ret;
        }

        //WDT设置使能状态
        public static short SetWDTEEP_Enstatus(CIO io, ref CmdDebug p, short status)
        {
            short ret = -1;
            short nAdv = 0;
            short devType = 0;
            string cmdStr = string.Empty;
            string rspStr = string.Empty;

            p.cmdType = (int)doCmdType.write;
            // A status of 0 sends E3; any other value sends E2.
            if (status == 0)
            {
                // For example, netAddress 0x1A with status 0 gives "~1AE3". A status of 1 or -1
                // gives "~1AE2".
                cmdStr = string.Format("~{0:X2}E3", (byte)io.netAddress);
            }
            else
            {
                cmdStr = string.Format("~{0:X2}E2", (byte)io.netAddress);
            }
            p.cmd = cmdStr;

            ret = io.doDCONCmd(p, ref nAdv, cmdStr, ref rspStr, ref devType);
            if (ret == 0)
            {
                if (rspStr[0] == '!')
                {
                    ret = 0;
                }
                else ret = (short)ERR.rsp_err;
            }
            return ret;
        }

        //退出应用程序
        public static short TerminateWinPac(CIO io, ref CmdDebug p)
        {
            // p.cmdType is not assigned, and neither io.netAddress nor io.slotLocate is read. The
            // same string goes out whichever CIO is passed.
            short ret = -1;
            short nAdv = 0;
            short devType = 0;
            string cmdStr = string.Empty;
            string rspStr = string.Empty;

            // The address is fixed at 01 and not taken from io.netAddress. The 200 ms pause runs
            // even when the command fails.
            cmdStr = "$01EX1";
            p.cmd = cmdStr;

            ret = io.doDCONCmd(p, ref nAdv, cmdStr, ref rspStr, ref devType);
            System.Threading.Thread.Sleep(200);
            // The reply is indexed only when ret is 0, because a failed send returns here first.
            if (ret != 0) return ret;
            if (rspStr[0] == '!')
            {
                ret = 0;
            }
            else ret = (short)ERR.rsp_err;
            return ret;
        }

        //使能计数器
        public static short Enable30Count(CIO io, ref CmdDebug p, int status)
        {
            // Like TerminateWinPac, this sends to the fixed address 01, leaves p.cmdType as it was
            // and waits 200 ms after the send before looking at the result.
            short ret = -1;
            short nAdv = 0;
            short devType = 0;
            string cmdStr = string.Empty;
            string rspStr = string.Empty;

            // Any positive status sends ETT1; zero or a negative value sends ETT0.
            if (status > 0)
            {
                // status is an int here rather than a short. For example, 5 selects this string
                // and -2 selects "$01ETT0".
                cmdStr = "$01ETT1";
            }
            else
            {
                cmdStr = "$01ETT0";
            }
            p.cmd = cmdStr;

            ret = io.doDCONCmd(p, ref nAdv, cmdStr, ref rspStr, ref devType);
            System.Threading.Thread.Sleep(200);
            if (ret != 0) return ret;
            if (rspStr[0] == '!')
            {
                ret = 0;
            }
            else ret = (short)ERR.rsp_err;
            return ret;
        }

        //调用WINPAC命令
        public static short WINChangeToSlot(CIO io, ref CmdDebug p)
        {
            short ret = -1;
            short nAdv = 0;
            short devType = 0;
            string cmdStr = string.Empty;
            string rspStr = string.Empty;

            // slotLocate goes out as one hex digit after Z, so netAddress 1 and slot 4 give
            // "$01Z4". p.cmdType is not set, and only the reply's first character is used.
            cmdStr = string.Format("${0:X2}Z{1:X1}", io.netAddress, io.slotLocate);
            p.cmd = cmdStr;
            ret = io.doDCONCmd(p, ref nAdv, cmdStr, ref rspStr, ref devType);
            if (ret != 0) return ret;
            if (rspStr[0] == '!')
            {
                ret = 0;
            }
            else ret = (short)ERR.rsp_err;
            return ret;
        }

        //读i-8K开机拨码
        public static short Get8KSystemKey(CIO io, ref CmdDebug p, short[] skey)
        {
            short ret = -1;
            short nAdv = 0;
            short devType = 0;
            p.cmdType = (int)doCmdType.nontype;
            string cmdStr = string.Empty;
            string rspStr = string.Empty;

            // netAddress is formatted without a byte cast here, so a value above 0xFF would
            // produce more than two hex digits. Address 1 gives "~01K".
            cmdStr = string.Format("~{0:X2}K", io.netAddress);
            p.cmd = cmdStr;
            ret = io.doDCONCmd(p, ref nAdv, cmdStr, ref rspStr, ref devType);
            if (ret == 0)
            {
                // skey is filled in place. When the reply is rejected, its elements keep their
                // previous values.
                if (rspStr[0] != '!')
                    ret = (short)ERR.rsp_err;
                else
                {
                    // The four key positions are single decimal digits at offsets 3–6. skey needs
                    // at least 4 elements.
                    skey[0] = System.Convert.ToInt16(rspStr.Substring(3, 1));
                    // Convert.ToInt16 without a base parses decimal, so a non-digit at any of
                    // these positions throws FormatException rather than producing ERR.rsp_err.
                    // The reply must be at least seven characters long.
                    skey[1] = System.Convert.ToInt16(rspStr.Substring(4, 1));
                    skey[2] = System.Convert.ToInt16(rspStr.Substring(5, 1));
                    skey[3] = System.Convert.ToInt16(rspStr.Substring(6, 1));
                    ret = 0;
                }
            }
            return ret;
        }

        //设置i-8K开机拨码状态
        public static short Set8KSystemKey(CIO io, ref CmdDebug p, short skey)
        {
            short ret = -1;
            short nAdv = 0;
            short devType = 0;
            string cmdStr = string.Empty;
            string rspStr = string.Empty;

            p.cmdType = (int)doCmdType.write;
            // Only one value is sent, as a hex digit after KC. For example, skey 3 at address 1
            // gives "~01KC3", whereas Get8KSystemKey returns four separate positions.
            cmdStr = string.Format("~{0:X2}KC{1:X1}",
                        io.netAddress, skey);
            p.cmd = cmdStr;

            ret = io.doDCONCmd(p, ref nAdv, cmdStr, ref rspStr, ref devType);
            if (ret == 0)
            {
                if (rspStr[0] == '!')
                {
                    ret = 0;
                }
                else ret = (short)ERR.rsp_err;
            }
            return ret;
        }

        //读i-8K的LED显示状态
        public static short Get8KLED(CIO io, ref CmdDebug p, short[] led)
        {
            short ret = -1;
            short nAdv = 0;
            short devType = 0;
            string cmdStr = string.Empty;
            string rspStr = string.Empty;

            p.cmdType = (int)doCmdType.read;
            // Address 1 gives "~01LR". When the reply is rejected, the led array is left
            // unchanged.
            cmdStr = string.Format("~{0:X2}LR", io.netAddress);
            p.cmd = cmdStr;
            ret = io.doDCONCmd(p, ref nAdv, cmdStr, ref rspStr, ref devType);
            if (ret == 0)
            {
                if (rspStr[0] != '!')
                    ret = (short)ERR.rsp_err;
                else
                {
                    // The three LED states are single decimal digits at offsets 3–5. led needs at
                    // least 3 elements.
                    led[0] = System.Convert.ToInt16(rspStr.Substring(3, 1));
                    // Each Substring needs the reply to reach its offset, so a reply shorter than
                    // six characters throws ArgumentOutOfRangeException. A non-digit throws
                    // FormatException.
                    led[1] = System.Convert.ToInt16(rspStr.Substring(4, 1));
                    led[2] = System.Convert.ToInt16(rspStr.Substring(5, 1));
                    ret = 0;
                }
            }
            return ret;
        }

        //设置i-8K的LED显示状态
        public static short Set8KLED(CIO io, ref CmdDebug p, short index, short onoff)
        {
            short ret = -1;
            short nAdv = 0;
            short devType = 0;
            string cmdStr = string.Empty;
            string rspStr = string.Empty;

            p.cmdType = (int)doCmdType.write;
            // index and onoff are each formatted as one hex digit. Values above 15 widen the
            // field.
            cmdStr = string.Format("~{0:X2}L{1:X1}{2:X1}",
                        io.netAddress, index, onoff);
            // For example, index 2 and onoff 1 at address 1 give "~01L21".
            p.cmd = cmdStr;

            ret = io.doDCONCmd(p, ref nAdv, cmdStr, ref rspStr, ref devType);
            if (ret == 0)
            {
                if (rspStr[0] == '!')
                {
                    ret = 0;
                }
                else ret = (short)ERR.rsp_err;
            }
            return ret;
        }

        //读i-8K5LED的状态
        public static short Get8K5LED(CIO io, ref CmdDebug p, string[] led5)
        {
            short ret = -1;
            short nAdv = 0;
            short devType = 0;
            string cmdStr = string.Empty;
            string rspStr = string.Empty;

            p.cmdType = (int)doCmdType.read;
            // Address 1 gives "~01DR". On a rejected reply, led5 is not touched.
            cmdStr = string.Format("~{0:X2}DR", io.netAddress);
            p.cmd = cmdStr;
            ret = io.doDCONCmd(p, ref nAdv, cmdStr, ref rspStr, ref devType);
            if (ret == 0)
            {
                if (rspStr[0] != '!')
                    ret = (short)ERR.rsp_err;
                else
                {
                    // The display text after offset 3 is split into one entry per digit. A '.'
                    // that follows a digit stays attached to it, so "12.3" yields "1", "2.", "3".
                    // led5 must have room for every entry, or indexing throws.
                    string tmp = rspStr.Substring(3);
                    // k is the next free entry in led5 and advances once per stored entry. i can
                    // advance twice in one pass when a '.' is consumed together with its digit.
                    int k = 0;
                    for (int i = 0; i < tmp.Length; i++)
                    {
                        // The bounds check stops a trailing digit from reading past the end of the
                        // string.
                        if (i + 1 < tmp.Length && tmp.Substring(i + 1, 1) == ".")
                        {
                            led5[k] = string.Concat(tmp.Substring(i, 1), ".");
                            // Skipping the '.' means it is never stored as an entry of its own. A
                            // '.' at the very start of the text has no digit before it, so it
                            // becomes a separate entry: ".5" yields ".", "5".
                            i++;
                        }
                        else
                        {
                            led5[k] = tmp.Substring(i, 1);
                        }
                        k++;
                    }
                    // Entries of led5 at index k and beyond are not cleared, so they keep whatever
                    // they held before this call.
                    ret = 0;
                }
            }
            return ret;
        }

        //设置i-8K5LED的状态
        public static short Set8K5LED(CIO io, ref CmdDebug p, string led5)
        {
            short ret = -1;
            short nAdv = 0;
            short devType = 0;
            string cmdStr = string.Empty;
            string rspStr = string.Empty;

            p.cmdType = (int)doCmdType.write;
            // led5 is inserted unchanged. For example, "12.34" at address 1 gives "~01DV12.34",
            // and a null led5 formats as an empty field.
            cmdStr = string.Format("~{0:X2}DV{1}",
                        io.netAddress, led5);
            p.cmd = cmdStr;

            ret = io.doDCONCmd(p, ref nAdv, cmdStr, ref rspStr, ref devType);
            if (ret == 0)
            {
                if (rspStr[0] == '!')
                {
                    ret = 0;
                }
                else ret = (short)ERR.rsp_err;
            }
            return ret;
        }

        //获取编译日期
        public static short GetBuidDate(CIO io, ref CmdDebug p, ref string dateStr)
        {
            short ret = -1;
            short nAdv = 0;
            short devType = 0;
            string cmdStr = string.Empty;
            string rspStr = string.Empty;

            p.cmdType = (int)doCmdType.read;
            // Address 1 gives "$01B". GetOSDate differs only in sending O instead of B, and its
            // reply is cut the same way.
            cmdStr = string.Format("${0:X2}B", io.netAddress);
            p.cmd = cmdStr;
            ret = io.doDCONCmd(p, ref nAdv, cmdStr, ref rspStr, ref devType);
            if (ret == 0)
            {
                if (rspStr[0] != '!')
                    ret = (short)ERR.rsp_err;
                else
                {
                    // Everything after the three-character reply prefix is returned as the date
                    // text.
                    dateStr = rspStr.Substring(3);
                    ret = 0;
                }
            }
            return ret;
        }

        //获取固件日期
        public static short GetOSDate(CIO io, ref CmdDebug p, ref string dateStr)
        {
            short ret = -1;
            short nAdv = 0;
            short devType = 0;
            string cmdStr = string.Empty;
            string rspStr = string.Empty;

            p.cmdType = (int)doCmdType.read;
            cmdStr = string.Format("${0:X2}O", io.netAddress);
            p.cmd = cmdStr;
            ret = io.doDCONCmd(p, ref nAdv, cmdStr, ref rspStr, ref devType);
            if (ret == 0)
            {
                if (rspStr[0] != '!')
                    ret = (short)ERR.rsp_err;
                else
                {
                    // A reply of exactly three characters yields an empty dateStr. A shorter one
                    // makes Substring throw.
                    dateStr = rspStr.Substring(3);
                    ret = 0;
                }
            }
            return ret;
        }

        //设置VXComm的连接状态
        public static short SetVxCommStatus(CIO io, ref CmdDebug p, short comportIndex, short status)
        {
            short ret = -1;
            short nAdv = 0;
            short devType = 0;
            string cmdStr = string.Empty;
            string rspStr = string.Empty;

            p.cmdType = (int)doCmdType.write;
            // comportIndex and status each go out as one hex digit. Comport 2 with status 1 at
            // address 1 gives "$01V21", and GetVxCommStatus sends the same string without the
            // status digit.
            cmdStr = string.Format("${0:X2}V{1:X1}{2:X1}",
                        (byte)io.netAddress, comportIndex, status);
            p.cmd = cmdStr;
            ret = io.doDCONCmd(p, ref nAdv, cmdStr, ref rspStr, ref devType);
            if (ret == 0)
            {
                if (rspStr[0] == '!')
                {
                    ret = 0;
                }
                else ret = (short)ERR.rsp_err;
            }
            return ret;
        }

        //获取VXComm的连接状态
        public static short GetVxCommStatus(CIO io, ref CmdDebug p, short comportIndex, ref short status)
        {
            short ret = -1;
            short nAdv = 0;
            short devType = 0;
            string cmdStr = string.Empty;
            string rspStr = string.Empty;

            p.cmdType = (int)doCmdType.read;
            cmdStr = string.Format("${0:X2}V{1:X1}",
                        (byte)io.netAddress, comportIndex);
            p.cmd = cmdStr;
            ret = io.doDCONCmd(p, ref nAdv, cmdStr, ref rspStr, ref devType);
            if (ret == 0)
            {
                // status keeps its incoming value when the reply is rejected or the send fails.
                if (rspStr[0] != '!')
                    ret = (short)ERR.rsp_err;
                else
                {
                    // The status is one decimal digit at offset 3.
                    status = System.Convert.ToInt16(rspStr.Substring(3, 1));
                    ret = 0;
                }
            }
            return ret;
        }

        //启用VXComm功能
        public static short EnableVxCommom(CIO io, ref CmdDebug p)
        {
            short ret = -1;
            short nAdv = 0;
            short devType = 0;
            string cmdStr = string.Empty;
            string rspStr = string.Empty;

            // Address 1 gives "$01EV". p.cmdType is not assigned here, and the reply is checked
            // only for a leading '!'.
            cmdStr = string.Format("${0:X2}EV",
                        (byte)io.netAddress);
            p.cmd = cmdStr;
            ret = io.doDCONCmd(p, ref nAdv, cmdStr, ref rspStr, ref devType);
            if (ret == 0)
            {
                if (rspStr[0] == '!')
                {
                    ret = 0;
                }
                else ret = (short)ERR.rsp_err;
            }
            return ret;
        }

        //设置i-8K5LED的模式
        public static short Set8K5LEDMode(CIO io, ref CmdDebug p, short mode)
        {
            short ret = -1;
            short nAdv = 0;
            short devType = 0;
            string cmdStr = string.Empty;
            string rspStr = string.Empty;

            p.cmdType = (int)doCmdType.write;
            // A mode of 0 sends DMS; any other value sends DMU.
            if (mode == 0)
            {
                // Address 1 with mode 0 gives "~01DMS". A mode of 1 gives "~01DMU".
                cmdStr = string.Format("~{0:X2}DMS",
                                 (byte)io.netAddress);
            }
            else
            {
                cmdStr = string.Format("~{0:X2}DMU",
                            (byte)io.netAddress);
            }
            p.cmd = cmdStr;
            ret = io.doDCONCmd(p, ref nAdv, cmdStr, ref rspStr, ref devType);
            if (ret == 0)
            {
                if (rspStr[0] == '!')
                {
                    ret = 0;
                }
                else ret = (short)ERR.rsp_err;
            }
            return ret;
        }

        //获取指定槽类型
        public static short GetSlotType(CIO io, ref CmdDebug p, SlotIO s)
        {
            short ret = -1;
            short i;
            short nAdv = 0;
            short devType = 0;
            string cmdStr = string.Empty;
            string rspString = string.Empty;

            // The slot queries GetSlotType, GetSlotIO, GetMCURealSlotID and Get_8017H_Jump all
            // mark p with mul.
            p.cmdType = (int)doCmdType.mul;
            // Address 1 gives "$01T2".
            cmdStr = string.Format("${0:X2}T2",
                (byte)io.netAddress);
            p.cmd = cmdStr;

            ret = io.doDCONCmd(p, ref nAdv, cmdStr, ref rspString, ref devType);
            if (ret != 0) return ret;
            // The slot-type reply begins with '>', not '!'. Character i+1 is slot i's type as a
            // single hex digit, so the reply must hold at least slotCount+1 characters.
            if (rspString[0] != '>')
            {
                ret = (short)ERR.rsp_err;
            }
            else
            {
                // slotCount bounds both the reply parse and the index into s.type.
                for (i = 0; i < io.module.slotCount; i++)
                {
                    // For example, reply ">8A0F" with slotCount 4 gives types 8, 10, 0 and 15. 15
                    // (0x0f) is the type for which GetSlotIO stores ID 0 without reading its
                    // field. s.type needs at least slotCount entries.
                    s.type[i] = System.Convert.ToInt16(rspString.Substring(i + 1, 1), 16);
                }
                ret = 0;
            }
            // When the reply is rejected, s.type is left as it was.
            return ret;
        }

        //获取指定槽ID
        public static short GetSlotIO(CIO io, ref CmdDebug p, SlotIO s, short uType)
        {
            short ret = -1;

            short i;
            short nAdv = 0;
            short devType = 0;
            string cmdStr = string.Empty;
            string rspString = string.Empty;
            string tmpStr = string.Empty;

            p.cmdType = (int)doCmdType.mul;

            // uType 0 and 1 read the two-character IDs of slots 0–3 and 4–7. uType 2 reads
            // three-character IDs for every slot. Any other uType sends nothing and returns -1.
            switch (uType)
            {
                case 0:
                    {
                        // Address 1 gives "$01T". Case 1 sends "$01T1" and case 2 sends "$01T3".
                        cmdStr = string.Format("${0:X2}T",
                               (byte)io.netAddress);
                        p.cmd = cmdStr;

                        ret = io.doDCONCmd(p, ref nAdv, cmdStr, ref rspString, ref devType);
                        // This case returns at once on a send failure, while cases 1 and 2 nest
                        // the check. Both paths return the same doDCONCmd code.
                        if (ret != 0) return ret;

                        if (rspString[0] != '!')
                        {
                            ret = (short)ERR.rsp_err;
                        }
                        else
                        {

                            // Only slots 0–3 are filled, whatever slotCount is. When slot 3 is
                            // parsed, the reply must hold at least 11 characters.
                            for (i = 0; i < 4; i++)
                            {
                                // A slot type of 0x0f gets ID 0 without parsing its response
                                // field. s.type must therefore be filled by GetSlotType before
                                // this call.
                                if (s.type[i] != 0x0f)
                                {
                                    // Slot i's ID is at offset 3 + 2*i. For example, slot 2 is
                                    // read from characters 7 and 8.
                                    tmpStr = rspString.Substring(3 + i * 2, 2);
                                    // "7H" and "5T" are not hex, so they are mapped to fixed codes
                                    // before the hex parse. "FF" is stored as 0.
                                    if (tmpStr == "7H")
                                        s.id[i] = 0x7f;
                                    else if (tmpStr == "5T")
                                        s.id[i] = 0x5f;
                                    else if (tmpStr == "FF")
                                        s.id[i] = 0x00;
                                    else
                                    {
                                        // For example, "1A" gives 26. A lowercase "1a" parses to
                                        // the same value, and any other non-hex pair throws
                                        // FormatException.
                                        s.id[i] = System.Convert.ToInt16(tmpStr, 16);
                                    }

                                }
                                else
                                {
                                    // This stores the same 0 that an "FF" field produces, so the
                                    // result does not show which of the two occurred.
                                    s.id[i] = 0x00;
                                }
                            }
                            ret = 0;
                        }
                    }
                    break;

                case 1:
                    {
                        cmdStr = string.Format("${0:X2}T1",
                                       (byte)io.netAddress);
                        p.cmd = cmdStr;

                        ret = io.doDCONCmd(p, ref nAdv, cmdStr, ref rspString, ref devType);

                        if (ret == 0)
                        {
                            if (rspString[0] != '!')
                            {
                                ret = (short)ERR.rsp_err;
                            }
                            else
                            {
                                // Slot indices 4–7 are written, so for this case s.type and s.id
                                // need at least eight entries.
                                for (i = 4; i < 8; i++)
                                {
                                    if (s.type[i] != 0x0f)
                                    {
                                        // Slots 4–7 reuse offsets 3, 5, 7 and 9 of this second
                                        // response. For example, slot 6 is read from offset 7.
                                        tmpStr = rspString.Substring(3 + (i - 4) * 2, 2);
                                        if (tmpStr == "7H")
                                            s.id[i] = 0x7f;
                                        else if (tmpStr == "5T")
                                            s.id[i] = 0x5f;
                                        else if (tmpStr == "FF")
                                            s.id[i] = 0x00;
                                        else
                                        {
                                            s.id[i] = System.Convert.ToInt16(tmpStr, 16);
                                        }

                                    }
                                    else
                                    {
                                        s.id[i] = 0x00;
                                    }
                                }
                                ret = 0;
                            }
                        }
                    }
                    break;
                case 2:
                    {
                        cmdStr = string.Format("${0:X2}T3",
                                       (byte)io.netAddress);
                        p.cmd = cmdStr;

                        ret = io.doDCONCmd(p, ref nAdv, cmdStr, ref rspString, ref devType);
                        if (ret == 0)
                        {
                            if (rspString[0] != '!')
                            {
                                ret = (short)ERR.rsp_err;
                            }
                            else
                            {
                                // Unlike cases 0 and 1, s.type is not consulted, so slots of type
                                // 0x0f are parsed like any other. The reply needs at least 3 + 3 ×
                                // slotCount characters; for slotCount 8 that is 27.
                                for (i = 0; i < io.module.slotCount; i++)
                                {
                                    // Three characters per slot starting at offset 3. For example,
                                    // slot 1 is read from characters 6 to 8.
                                    tmpStr = rspString.Substring(3 + i * 3, 3);
                                    // For "FFF" the ID already in s.id is kept, so an ID from an
                                    // earlier two-character read survives.
                                    if (tmpStr == "FFF")
                                    {
                                        if (s.id[i] == 0)
                                            s.id[i] = 0x00;
                                    }
                                    else
                                    {
                                        // For example, "08A" gives 0x8A = 138. Non-hex text throws
                                        // FormatException.
                                        s.id[i] = System.Convert.ToInt16(tmpStr, 16);
                                    }
                                }
                                ret = 0;
                            }
                        }
                    }
                    break;

            }
            return ret;
        }

        /// <summary>
        /// 获取MCU真实的ID.
        /// </summary>
        /// <param name="io">The io.</param>
        /// <param name="p">The p.</param>
        /// <param name="slotid">The slotid.</param>
        public static short GetMCURealSlotID(CIO io, ref CmdDebug p, ref string slotid)
        {
            short ret = -1;
            short nAdv = 0;
            short devType = 0;
            string cmdStr = string.Empty;
            string rspStr = string.Empty;

            // slotLocate is one hex digit, so address 1 and slot 5 give "$01S5N". p.cmdType is
            // assigned after p.cmd, which is harmless because both are set before the send.
            cmdStr = string.Format("${0:X2}S{1:X1}N",
                   (byte)io.netAddress, io.slotLocate);
            p.cmd = cmdStr;
            p.cmdType = (int)doCmdType.mul;

            ret = io.doDCONCmd(p, ref nAdv, cmdStr, ref rspStr, ref devType);

            if (ret == 0)
            {
                if (rspStr[0] == '!')
                {
                    // The slot ID is returned as raw text after offset 3.
                    slotid = rspStr.Substring(3);
                    ret = 0;
                }
                else ret = (short)ERR.rsp_err;
            }
            return ret;
        }


        //设置I-8K报警模式
        public static short Set_8K_AlarmMode(CIO io, ref CmdDebug p, short chIndex, short hilo, short mode)
        {
            short ret = -1;
            short nAdv = 0;
            short devType = 0;
            string cmdStr = string.Empty;
            string rspStr = string.Empty;
            string tmp = string.Empty;
            // actionMode is indexed directly by mode, so a value outside 0–2 throws
            // IndexOutOfRangeException before anything is sent.
            string[] actionMode = {"D", "M", "L"};
            p.cmdType = (int)doCmdType.write;


            // Any hilo other than 1 selects L, including 0 and negative values. The other alarm
            // methods below choose H or L the same way.
            if (hilo == 1) tmp = "H";
            else tmp = "L";
            // mode indexes {"D","M","L"}, so it must be 0–2. Get_8K_AlarmMode maps the same
            // letters back to those numbers.
            cmdStr = string.Format("${0:X2}S{1}C{2:X1}A{3}{4}",
                        (byte)io.netAddress, io.slotLocate, chIndex, tmp, actionMode[mode]);
            // slotLocate is written in decimal here ({1}), so slot 10 becomes "10" rather than a
            // hex digit. Address 1, slot 2, channel 3, high and mode 1 give "$01S2C3AHM".
            p.cmd = cmdStr;

            ret = io.doDCONCmd(p, ref nAdv, cmdStr, ref rspStr, ref devType);
            if (ret == 0)
            {
                if (rspStr[0] == '!')
                    ret = 0;
                else
                    ret = (short)ERR.rsp_err;
            }
            return ret;
        }

        //获取I-8K报警模式
        public static short Get_8K_AlarmMode(CIO io, ref CmdDebug p, short chIndex, short hilo, ref short mode)
        {
            short ret = -1;
            short nAdv = 0;
            short devType = 0;
            string cmdStr = string.Empty;
            string rspStr = string.Empty;
            string tmp = string.Empty;

            p.cmdType = (int)doCmdType.read;

            if (hilo == 1)
                tmp = "H";
            else tmp = "L";
            // The read form is the set form without the mode letter, for example "$01S2C3AH".
            cmdStr = string.Format("${0:X2}S{1}C{2:X1}A{3}",
                 (byte)io.netAddress, io.slotLocate, chIndex, tmp);

            p.cmd = cmdStr;
            ret = io.doDCONCmd(p, ref nAdv, cmdStr, ref rspStr, ref devType);
            // A failed send returns before mode is touched. The reply must reach offset 3 for the
            // letter checks below.
            if (ret != 0) return ret;

            if (rspStr[0] != '!')
            {
                ret = (short)ERR.rsp_err;
            }
            else
            {
                // An unrecognised mode letter still returns 0 and leaves mode unchanged.
                if (rspStr.Substring(3, 1) == "D")
                    mode = 0;
                else if (rspStr.Substring(3, 1) == "M")
                    mode = 1;
                else if (rspStr.Substring(3, 1) == "L")
                    mode = 2;
                ret = 0;
            }
            return ret;
        }

        //设置报警使能/禁用状态
        public static short Set_8K_AlarmEnStatus(CIO io, ref CmdDebug p, short chIndex, short hilo, short enStatus)
        {
            short ret = -1;
            short nAdv = 0;
            short devType = 0;
            string cmdStr = string.Empty;
            string rspStr = string.Empty;
            string tmp = string.Empty;

            p.cmdType = (int)doCmdType.write;
            if (hilo == 1)
                tmp = "H";
            else tmp = "L";
            // An enStatus other than 0 or 1 leaves cmdStr empty, and the empty string is still
            // passed to doDCONCmd.
            switch (enStatus)
            {
                case 0:
                    {
                        // 0 appends ED and 1 appends EE. For channel 3, high, at address 1 and
                        // slot 2 the strings are "$01S2C3AHED" and "$01S2C3AHEE".
                        cmdStr = string.Format("${0:X2}S{1}C{2:X1}A{3}ED",
                            (byte)io.netAddress, io.slotLocate, chIndex, tmp);

                    }
                    break;
                case 1:
                    {
                        cmdStr = string.Format("${0:X2}S{1}C{2:X1}A{3}EE",
                           (byte)io.netAddress, io.slotLocate, chIndex, tmp);
                    }
                    break;
            }

            p.cmd = cmdStr;
            ret = io.doDCONCmd(p, ref nAdv, cmdStr, ref rspStr, ref devType);
            if (ret == 0)
            {
                if (rspStr[0] == '!')
                    ret = 0;
                else
                    ret = (short)ERR.rsp_err;
            }
            return ret;
        }

        //读报警使能/禁用状态
        public static short Get_8K_AlarmEnStatus(CIO io, ref CmdDebug p, short chIndex, short hilo, ref short enstatus)
        {
            short ret = -1;
            short nAdv = 0;
            short devType = 0;
            string cmdStr = string.Empty;
            string rspStr = string.Empty;
            string tmp = string.Empty;
            p.cmdType = (int)doCmdType.read;

            if (hilo == 1)
                tmp = "H";
            else tmp = "L";
            // The string ends in E with no letter after it, for example "$01S2C3AHE". A reply
            // letter of D maps to 0 and E to 1, the same numbers that pick ED and EE when setting.
            cmdStr = string.Format("${0:X2}S{1}C{2:X1}A{3}E",
                  (byte)io.netAddress, io.slotLocate, chIndex, tmp);
            p.cmd = cmdStr;

            ret = io.doDCONCmd(p, ref nAdv, cmdStr, ref rspStr, ref devType);
            if (ret != 0) return ret;

            if (rspStr[0] != '!')
            {
                ret = (short)ERR.rsp_err;
            }
            else
            {
                // Any letter other than D or E still returns success and leaves enstatus
                // unchanged.
                if (rspStr.Substring(3, 1) == "D")
                    enstatus = 0;
                else if (rspStr.Substring(3, 1) == "E")
                    enstatus = 1;
                ret = 0;
            }
            return ret;
        }

        //清除报警锁存
        public static short Clear_8K_AlarmLatch(CIO io, ref CmdDebug p, short chIndex, short hilo)
        {
            short ret = -1;
            short nAdv = 0;
            short devType = 0;
            string cmdStr = string.Empty;
            string rspStr = string.Empty;
            string tmp = string.Empty;

            if (hilo == 1)
                tmp = "H";
            else tmp = "L";

            // The channel is followed by C again, this time with H or L. Channel 3, high, at
            // address 1 and slot 2 gives "$01S2C3CH". p.cmdType is not set here.
            cmdStr = string.Format("${0:X2}S{1}C{2:X1}C{3}", (byte)io.netAddress, io.slotLocate, chIndex, tmp);
            p.cmd = cmdStr;
            ret = io.doDCONCmd(p, ref nAdv, cmdStr, ref rspStr, ref devType);
            if (ret == 0)
            {
                if (rspStr[0] == '!')
                    ret = 0;
                else
                    ret = (short)ERR.rsp_err;
            }
            return ret;
        }

        //设置报警动作连接
        public static short Set_8K_AlarmConnection(CIO io, ref CmdDebug p, short chIndex, short hilo, short DOSlot, short DOCh)
        {
            short ret = -1;
            short nAdv = 0;
            short devType = 0;
            string cmdStr = string.Empty;
            string rspStr = string.Empty;
            string tmp = string.Empty;

            p.cmdType = (int)doCmdType.write;
            if (hilo == 1)
                tmp = "H";
            else tmp = "L";


            // If either DOSlot or DOCh is negative, the link is sent as "S*C*" rather than as a
            // slot/channel pair.
            if (DOSlot >= 0 && DOCh >= 0)
            {
                // DOSlot and DOCh go out as one hex digit each. DOSlot 4 and DOCh 0 with the
                // values above give "$01S2C3AHCS4C0".
                cmdStr = string.Format("${0:X2}S{1}C{2:X1}A{3}CS{4:X1}C{5:X1}",
                       (byte)io.netAddress, io.slotLocate, chIndex, tmp, DOSlot, DOCh);
            }
            else
            {
                cmdStr = string.Format("${0:X2}S{1}C{2:X1}A{3}CS*C*",
                         (byte)io.netAddress, io.slotLocate, chIndex, tmp);
            }

            p.cmd = cmdStr;
            ret = io.doDCONCmd(p, ref nAdv, cmdStr, ref rspStr, ref devType);
            if (ret == 0)
            {
                if (rspStr[0] == '!')
                    ret = 0;
                else
                    ret = (short)ERR.rsp_err;
            }
            return ret;
        }

        //读报警动作连接
        public static short Get_8K_AlarmConnection(CIO io, ref CmdDebug p, short chIndex, short hilo, ref short doslt, ref short doch)
        {
            short ret = -1;
            short nAdv = 0;
            short devType = 0;
            string cmdStr = string.Empty;
            string rspStr = string.Empty;
            string tmp = string.Empty;

            p.cmdType = (int)doCmdType.read;

            if (hilo == 1)
                tmp = "H";
            else tmp = "L";
            // R takes the place of A and the string ends in C, for example "$01S2C3RHC".
            cmdStr = string.Format("${0:X2}S{1}C{2:X1}R{3}C",
                  (byte)io.netAddress, io.slotLocate, chIndex, tmp);

            p.cmd = cmdStr;
            ret = io.doDCONCmd(p, ref nAdv, cmdStr, ref rspStr, ref devType);
            if (ret != 0) return ret;

            if (rspStr[0] != '!')
            {
                ret = (short)ERR.rsp_err;
            }
            else
            {
                // '*' marks an unlinked slot or channel and is returned as -1, the same value
                // Set_8K_AlarmConnection accepts to clear the link. Otherwise the slot is at
                // offset 4 and the channel at offset 6, each one decimal digit.
                if (rspStr.Substring(4, 1) == "*")
                    doslt = -1;
                else
                    doslt = System.Convert.ToInt16(rspStr.Substring(4, 1));
                // Slot and channel are read as decimal digits, while Set_8K_AlarmConnection writes
                // them as hex, so the two agree for values 0–9. The characters at offsets 3 and 5
                // are not examined.
                if (rspStr.Substring(6, 1) == "*")
                    doch = -1;
                else
                    doch = System.Convert.ToInt16(rspStr.Substring(6, 1));
                ret = 0;
            }
            return ret;
        }

        //读当前报警限制
        public static short Get_8K_AlarmLimit(CIO io, ref CmdDebug p, short chIndex, short hilo, ref float limit)
        {
            short ret = -1;
            short nAdv = 0;
            short devType = 0;
            string cmdStr = string.Empty;
            string rspStr = string.Empty;
            string tmp = string.Empty;

            p.cmdType = (int)doCmdType.read;

            if (hilo == 1)
                tmp = "H";
            else tmp = "L";
            // slotLocate is formatted as hex here, unlike the decimal {1} in the other alarm
            // commands. The two forms agree for slots 0–9. Address 1, slot 2, channel 3 and high
            // give "$01S2C3RHU".
            cmdStr = string.Format("${0:X2}S{1:X1}C{2:X1}R{3}U",
                  io.netAddress, io.slotLocate, chIndex, tmp);

            p.cmd = cmdStr;
            ret = io.doDCONCmd(p, ref nAdv, cmdStr, ref rspStr, ref devType);
            if (ret != 0) return ret;

            if (rspStr[0] != '!')
            {
                ret = (short)ERR.rsp_err;
            }
            else
            {
                // Seven characters from offset 3 are parsed with Var.provider, matching the
                // sign-plus-six-character form Set_8K_AlarmLimit writes.
                limit = System.Convert.ToSingle(rspStr.Substring(3, 7), Var.provider);
                // On a rejected reply or a failed send, limit keeps its incoming value. The reply
                // must hold at least ten characters.
                ret = 0;
            }
            return ret;
        }

        //读报警状态
        public static short Get_8K_AlarmStatus(CIO io, ref CmdDebug p, short chIndex, ref short hialarm, ref short loalarm)
        {
            short ret = -1;
            short nAdv = 0;
            short devType = 0;
            string cmdStr = string.Empty;
            string rspStr = string.Empty;

            p.cmdType = (int)doCmdType.nontype;

            // No hilo is taken: one query returns both flags, for example "$01S2C3S" for address
            // 1, slot 2, channel 3.
            cmdStr = string.Format("${0:X2}S{1:X1}C{2:X1}S",
                            io.netAddress, io.slotLocate, chIndex);
            p.cmd = cmdStr;
            ret = io.doDCONCmd(p, ref nAdv, cmdStr, ref rspStr, ref devType);


            if (ret != 0) return ret;

            if (rspStr[0] != '!')
            {
                ret = (short)ERR.rsp_err;
            }
            else
            {
                // The high and low alarm flags are single decimal digits at offsets 3 and 4.
                hialarm = System.Convert.ToInt16(rspStr.Substring(3, 1));
                loalarm = System.Convert.ToInt16(rspStr.Substring(4, 1));
                ret = 0;
            }

            return ret;
        }

        //读8017H的JUMP状态
        public static short Get_8017H_Jump(CIO io, ref CmdDebug p, ref short jmp)
        {
            short ret = -1;
            short nAdv = 0;
            short devType = 0;
            string cmdStr = string.Empty;
            string rspStr = string.Empty;

            p.cmdType = (int)doCmdType.mul;

            // A slot-level query with no channel field. Address 1 and slot 2 give "$01S2J".
            cmdStr = string.Format("${0:X2}S{1:X1}J",
                            io.netAddress, io.slotLocate);
            p.cmd = cmdStr;
            ret = io.doDCONCmd(p, ref nAdv, cmdStr, ref rspStr, ref devType);


            if (ret != 0) return ret;

            if (rspStr[0] != '!')
            {
                ret = (short)ERR.rsp_err;
            }
            else
            {
                // The jumper state is one decimal digit at offset 3.
                jmp = System.Convert.ToInt16(rspStr.Substring(3, 1));
                ret = 0;
            }

            return ret;
        }

        //设置当前报警上下限
        public static short Set_8K_AlarmLimit(CIO io, ref CmdDebug p, short chIndex, short rangeCode, short hilo, float limit)
        {
            short ret = -1;
            short nAdv = 0;
            short devType = 0;
            string cmdStr = string.Empty;
            string rspStr = string.Empty;
            string tmp = string.Empty;
            string tmpData = string.Empty;
            string tmpDataPoint = string.Empty;

            int tmpMAX = 0;
            int tmpMIN = 0;
            bool ctrlTable = false;
            short tt = 0;
            int unit = 0;
            short valuePosition = 0;
            float celbration = 0.0F;
            float offset = 0.0F;


            p.cmdType = (int)doCmdType.write;

            if (hilo == 1)
                tmp = "H";
            else tmp = "L";
            // The range code decides the scale bounds and how many decimal places the device
            // expects. Only celbration, offset and valuePosition are used below.
            Protocol.GetRangeLimit(io, 1, rangeCode, ref celbration, ref offset, ref valuePosition, ref ctrlTable, ref unit, ref tt, ref tmpMAX, ref tmpMIN);

            // The limit is clamped into the range reported by GetRangeLimit, with celbration as
            // the upper bound and offset as the lower. For example, 12.0 against an upper bound of
            // 10.0 is sent as 10.0.
            if (limit > celbration)
                limit = celbration;

            // The upper clamp runs first, so if offset were greater than celbration the final
            // value would end up at offset.
            if (limit < offset)
                limit = offset;

            // The limit is written as a sign and seven characters, with valuePosition digits after
            // the point. For example, valuePosition 2 and limit -3.5 give "-003.50". Any other
            // valuePosition leaves tmpData empty, so the command is sent with no value after "U".
            switch (valuePosition)
            {
                case 1:
                    // No format provider is passed, so the decimal separator comes from the
                    // current culture. For valuePosition 1 and limit 25.34, "+{0:0000.0}" gives
                    // "+0025.3" after rounding.
                    if (limit >= 0)
                        tmpData = string.Format("+{0:0000.0}", Math.Abs(limit));
                    else
                        tmpData = string.Format("-{0:0000.0}", Math.Abs(limit));
                    break;
                case 2:
                    // A limit of exactly 0 counts as non-negative and goes out with '+', as
                    // "+000.00".
                    if (limit >= 0)
                        tmpData = string.Format("+{0:000.00}", Math.Abs(limit));
                    else
                        tmpData = string.Format("-{0:000.00}", Math.Abs(limit));
                    break;
                case 3:
                    if (limit >= 0)
                        tmpData = string.Format("+{0:00.000}", Math.Abs(limit));
                    else
                        tmpData = string.Format("-{0:00.000}", Math.Abs(limit));
                    break;
                case 4:
                    // For valuePosition 4, a limit of -1.23456 is rounded and sent as "-1.2346".
                    if (limit >= 0)
                        tmpData = string.Format("+{0:0.0000}", Math.Abs(limit));
                    else
                        tmpData = string.Format("-{0:0.0000}", Math.Abs(limit));
                    break;
            }

            // For example, address 1, slot 2, channel 3, high and tmpData "+0025.3" give
            // "$01S2C3AHU+0025.3".
            cmdStr = string.Format("${0:X2}S{1:X1}C{2:X1}A{3}U{4}",
                        io.netAddress, io.slotLocate, chIndex, tmp, tmpData);
            p.cmd = cmdStr;
            ret = io.doDCONCmd(p, ref nAdv, cmdStr, ref rspStr, ref devType);
            if (ret == 0)
            {
                if (rspStr[0] == '!')
                    ret = 0;
                else
                    ret = (short)ERR.rsp_err;
            }
            return ret;
        }
    }
}
