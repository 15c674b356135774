using System;
using System.Threading;
using System.Net.Sockets;
using System.Security.Cryptography;

namespace LANNOTRA
{
    public static partial class AIProtocol
    {
        /// <summary>
        /// Writes a source range and a target range for one channel and returns a status code. It
        /// returns 4 for an inverted source range, for a range code outside 0 to 22, or for an
        /// unexpected field width. It returns 20 or 19 when a target's magnitude is 19999 or more
        /// (20 when the value is positive, 19 when it is negative). Otherwise it returns the status
        /// of the last step that ran. All these checks happen before anything is sent or recorded,
        /// so a rejected call leaves the module and the offline list untouched.
        /// </summary>
        public static short SetLinearMapConfig(CIO io, ref CmdDebug p, short wRangeCode, short chIndex, float fSourceLow, float fSourceHigh, float fTargetLow, float fTargetHigh)
        {
            // HardwareErr and ResponseTime are out-values filled by doDCONCmd; ResponseTime is
            // copied into p only when a step succeeds.
            short HardwareErr = 0;
            short ResponseTime = 0;
            // e starts at 0 and is returned as-is when the protocol is DCON but the module is not
            // REMOTE_DCON, because that branch sends nothing.
            short e = 0;

            short s_Leng;

            string sData = string.Empty;
            string s = string.Empty;
            string descrR = string.Empty;
            // The type and name are set before validation, so p describes this command even when
            // the method returns early. The name carries the channel prefix from Var.CHStr, and p
            // is also passed to ModbusTable.GetModbus.
            p.cmdType = _Protocol.SET;
            p.cmdName = Var.CHStr(chIndex) + "LINEAR_MAP_CONFIG";
            // Only a strictly inverted source range is rejected here. Equal low and high values
            // pass.
            if (fSourceLow > fSourceHigh) return 4;
            // The range code only chooses the field width s_Leng (1 to 4), which sets the digit
            // split of the source fields. For example, code 4 gives s_Leng 4, and codes 15 and 17
            // to 22 give 1. Any code without a case returns 4 at once.
            switch (wRangeCode)
            {
                case 0:
                    s_Leng = 3;
                    break;
                case 1:
                    s_Leng = 3;
                    break;
                case 2:
                    s_Leng = 2;
                    break;
                case 3:
                    s_Leng = 2;
                    break;
                case 4:
                    s_Leng = 4;
                    break;
                case 5:
                    s_Leng = 4;
                    break;
                case 6:
                    s_Leng = 3;
                    break;
                case 7:
                    s_Leng = 2;
                    break;
                case 8:
                    s_Leng = 3;
                    break;
                case 9:
                    s_Leng = 4;
                    break;
                case 10:
                    s_Leng = 4;
                    break;
                case 11:
                    s_Leng = 2;
                    break;
                case 12:
                    s_Leng = 2;
                    break;
                case 13:
                    s_Leng = 3;
                    break;
                case 14:
                    s_Leng = 3;
                    break;
                case 15:
                    s_Leng = 1;
                    break;
                case 16:
                    s_Leng = 2;
                    break;
                case 17:
                    s_Leng = 1;
                    break;
                case 18:
                    s_Leng = 1;
                    break;
                case 19:
                    s_Leng = 1;
                    break;
                case 20:
                    s_Leng = 1;
                    break;
                case 21:
                    s_Leng = 1;
                    break;
                case 22:
                    s_Leng = 1;
                    break;
                default:
                    return 4;
            }
            // fSL and fSH are kept outside the switch because the offline-list entries below reuse
            // each half separately, not only the joined sData.
            string fSL = string.Empty, fSH = string.Empty;
            // Each width passes Float2Str one of these argument pairs: (4,1), (3,2), (2,3) or
            // (1,4). Both numbers in every pair add up to five. A non-negative value gets an
            // explicit '+' in front. A negative value gets no prefix here, so any minus sign comes
            // only from the Float2Str text.
            switch (s_Leng)
            {
                case 1:
                    // Zero counts as non-negative, so 0 is sent with a '+' prefix.
                    if (fSourceLow >= 0) fSL = string.Format("+{0}", Utility.Float2Str(fSourceLow, 4, 1));
                    else                 fSL = string.Format("{0}" , Utility.Float2Str(fSourceLow, 4, 1));
                    if (fSourceHigh >= 0) fSH = string.Format("+{0}", Utility.Float2Str(fSourceHigh, 4, 1));
                    else fSH = string.Format("{0}", Utility.Float2Str(fSourceHigh, 4, 1));
                    // The low and high fields are joined directly with no separator. The device
                    // side must therefore split them by position, as GetLinearMapConfig does with
                    // fixed 7-character slices.
                    sData = fSL + fSH;
                    break;
                case 2:
                    if (fSourceLow >= 0) fSL = string.Format("+{0}", Utility.Float2Str(fSourceLow, 3, 2));
                    else                 fSL = string.Format("{0}", Utility.Float2Str(fSourceLow, 3, 2));
                    if (fSourceHigh >= 0) fSH = string.Format("+{0}", Utility.Float2Str(fSourceHigh, 3, 2));
                    else fSH = string.Format("{0}", Utility.Float2Str(fSourceHigh, 3, 2));
                    sData = fSL + fSH;
                    break;
                case 3:
                    if (fSourceLow >= 0) fSL = string.Format("+{0}", Utility.Float2Str(fSourceLow, 2, 3));
                    else                 fSL = string.Format("{0}", Utility.Float2Str(fSourceLow, 2, 3));
                    if (fSourceHigh >= 0) fSH = string.Format("+{0}", Utility.Float2Str(fSourceHigh, 2, 3));
                    else fSH = string.Format("{0}", Utility.Float2Str(fSourceHigh, 2, 3));
                    sData = fSL + fSH;
                    break;
                case 4:
                    if (fSourceLow >= 0) fSL = string.Format("+{0}", Utility.Float2Str(fSourceLow, 1, 4));
                    else fSL = string.Format("{0}", Utility.Float2Str(fSourceLow, 1, 4));
                    if (fSourceHigh >= 0) fSH = string.Format("+{0}", Utility.Float2Str(fSourceHigh, 1, 4));
                    else fSH = string.Format("{0}", Utility.Float2Str(fSourceHigh, 1, 4));
                    sData = fSL + fSH;
                    break;
                // The range-code table only yields widths 1 to 4, so this branch is reached only
                // if that table gains another width.
                default:
                    return 4;
            }

            string fTL = string.Empty, fTH = string.Empty;

            // The target fields choose their decimals from the size of the value instead of from
            // the range code. The value keeps the most decimals that still fit five digits: 5.5
            // gives four decimals, 55.5 three, 555.5 two, 1000 up to 9999.x one, and 10000 up to
            // 19998 none ("+12345.").
            float fTLA = Math.Abs(fTargetLow);
            // The limit is tested on the magnitude, so exactly 19999 is already rejected. For
            // example, -20000 returns 19 and 25000 returns 20. The sign test uses > 0, but zero
            // cannot reach it because its magnitude is below the limit.
            if (fTLA >= 19999)
            {
                if (fTargetLow > 0) return 20;
                else                return 19;
            }
            // Values from 10000 up to 19999 take five digits and no decimal.
            if (fTLA >= 10000)
            {
                // Same sign rule as the source fields: '+' is added only when the value is not
                // negative.
                if (fTargetLow >= 0) fTL = string.Format("+{0}", Utility.Float2Str(fTargetLow, 5, 0));
                else fTL = string.Format("{0}", Utility.Float2Str(fTargetLow, 5, 0));
            }
            else if (fTLA >= 1000 && fTLA < 10000)
            {
                // Between 1000 and 9999.x the split is (4,1). For example, 1234.5 falls in this
                // band, not in the five-digit one.
                if (fTargetLow >= 0) fTL = string.Format("+{0}", Utility.Float2Str(fTargetLow, 4, 1));
                else                 fTL = string.Format("{0}" , Utility.Float2Str(fTargetLow, 4, 1));
            }
            else if (fTLA >= 100 && fTLA < 1000)
            {
                if (fTargetLow >= 0) fTL = string.Format("+{0}", Utility.Float2Str(fTargetLow, 3, 2));
                else                 fTL = string.Format("{0}" , Utility.Float2Str(fTargetLow, 3, 2));
            }
            else if (fTLA >= 10 && fTLA < 100)
            {
                if (fTargetLow >= 0) fTL = string.Format("+{0}", Utility.Float2Str(fTargetLow, 2, 3));
                else                 fTL = string.Format("{0}" , Utility.Float2Str(fTargetLow, 2, 3));
            }
            else if (fTLA >= 0 && fTLA < 10)
            {
                if (fTargetLow >= 0) fTL = string.Format("+{0}", Utility.Float2Str(fTargetLow, 1, 4));
                else                 fTL = string.Format("{0}" , Utility.Float2Str(fTargetLow, 1, 4));
            }
                          
            // The high target goes through the same bands and the same 19 and 20 codes. A bad high
            // target also stops the method before anything is sent, even when the low target was
            // valid.
            float fTHA = Math.Abs(fTargetHigh);
            if (fTHA >= 19999)
            {
                if (fTargetHigh > 0) return 20;
                else                 return 19;
            }
            if (fTHA >= 10000)
            {
                if (fTargetHigh >= 0) fTH = string.Format("+{0}", Utility.Float2Str(fTargetHigh, 5, 0));
                else                  fTH = string.Format("{0}",  Utility.Float2Str(fTargetHigh, 5, 0));
            }
            else if (fTHA >= 1000 && fTHA < 10000)
            {
                if (fTargetHigh >= 0) fTH = string.Format("+{0}", Utility.Float2Str(fTargetHigh, 4, 1));
                else                  fTH = string.Format("{0}" , Utility.Float2Str(fTargetHigh, 4, 1));
            }
            else if (fTHA >= 100 && fTHA < 1000)
            {
                if (fTargetHigh >= 0) fTH = string.Format("+{0}", Utility.Float2Str(fTargetHigh, 3, 2));
                else                  fTH = string.Format("{0}" , Utility.Float2Str(fTargetHigh, 3, 2));
            }
            else if (fTHA >= 10 && fTHA < 100)
            {
                if (fTargetHigh >= 0) fTH = string.Format("+{0}", Utility.Float2Str(fTargetHigh, 2, 3));
                else                  fTH = string.Format("{0}" , Utility.Float2Str(fTargetHigh, 2, 3));
            }
            else if (fTHA >= 0 && fTHA < 10)
            {
                if (fTargetHigh >= 0) fTH = string.Format("+{0}", Utility.Float2Str(fTargetHigh, 1, 4));
                else                  fTH = string.Format("{0}" , Utility.Float2Str(fTargetHigh, 1, 4));
            }
            // MASTER_SLAVE_RETRANSMIT shares the DCON text path. Any protocol not listed returns
            // ILLEGAL_COMMUNICATION_PROTOCOL without sending.
            switch (io.useProtocol)
            {
                case _Protocol.DCON:
                case _Protocol.MASTER_SLAVE_RETRANSMIT:
                    // Only REMOTE_DCON modules build and send commands. For other module types
                    // this case does nothing.
                    if (io.module.moduleType == _Module.REMOTE_DCON)
                    {
                        string sCmd_DCON070E = string.Empty;
                        string rec_DCON070E = string.Empty;
                        if (io.module.moduleType == _Module.REMOTE_DCON)
                        {
                            // The ID must have at least four characters for Substring(0, 4). An ID
                            // starting with 7014 uses a '$' lead and no channel. The exact ID
                            // 87016 adds 'C' and the channel as one hex digit. Any other ID uses
                            // '@'. For example, net address 1, channel 2 on an 87016 gives
                            // "@016C2" followed by the two source fields.
                            if (io.module.ID.Substring(0, 4) == "7014")
                            {
                                sCmd_DCON070E = string.Format("${0:X2}6{1}", io.netAddress, sData);
                            }
                            else if (io.module.ID == "87016")
                            {
                                sCmd_DCON070E = string.Format("@{0:X2}6C{1:X1}{2}", io.netAddress ,chIndex, sData);
                            }
                            else sCmd_DCON070E = string.Format("@{0:X2}6{1}", io.netAddress, sData);
                        }
                        // p.cmd is what doDCONCmd sends. It is set before recording so the offline
                        // entry and the live command come from the same string.
                        p.cmd = sCmd_DCON070E;
                        // The offline list is kept only when the CIO has one and the module is not
                        // remote8K. The 87016 stores separate low and high entries keyed by
                        // channel, while 7016 and 7014 modules store one combined entry under a
                        // fixed key.
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            int CmdIndex = -1;
                            string StrCmd = string.Empty;
                            string StrKey = string.Empty;
                            if (io.module.ID == "87016")
                            {
                                // The stored content drops the lead character and the address, and
                                // inserts 'L' or 'H' after the channel digit. Each half is stored
                                // on its own under its own key.
                                StrCmd = string.Format("6C{0:X1}L{1}", chIndex, fSL);
                                StrKey = string.Format("CH{0}_LO_SOURCE_LINEAR_MAP", chIndex);
                                // The address argument is the character code of the command's lead
                                // character, in two hex digits. '@' gives "40" and '$' gives "24",
                                // which matches the "40" and "24" prefixes that GetLinearMapConfig
                                // writes back into these entries.
                                io.SetCmd(ref  CmdIndex,
                                     string.Format("{0:X2}", Convert.ToByte(sCmd_DCON070E[0])),//address
                                     StrKey,//key
                                     StrCmd,//content
                                     ref rec_DCON070E);
                                // e is overwritten by the high-entry check below, so after the
                                // 87016 pair only the second lookup's result remains.
                                if (CmdIndex < 0)
                                    e = _ErrMsg.ERR_NOT_FOUND_OFFLINE_CMD;
                                else e = _ErrMsg.NO_ERR;

                                // CmdIndex goes back to -1 so that a negative value after the next
                                // SetCmd reflects that call alone.
                                CmdIndex = -1;

                                StrCmd = string.Format("6C{0:X1}H{1}", chIndex, fSH);
                                StrKey = string.Format("CH{0}_HI_SOURCE_LINEAR_MAP", chIndex);
                                io.SetCmd(ref  CmdIndex,
                                     string.Format("{0:X2}", Convert.ToByte(sCmd_DCON070E[0])),//address
                                     StrKey,//key
                                     StrCmd,//content
                                     ref rec_DCON070E);
                                if (CmdIndex < 0)
                                    e = _ErrMsg.ERR_NOT_FOUND_OFFLINE_CMD;
                                else e = _ErrMsg.NO_ERR;
                            }
                            else if (io.module.ID.Substring(0, 4) == "7016")
                            {
                                // The 7016 and 7014 content is the command digit followed by both
                                // source fields, with no channel and no address.
                                StrCmd = string.Format("6{0}{1}", fSL, fSH);
                                StrKey = string.Format("7016_SOURCE_LINEAR_MAP");
                                io.SetCmd(ref  CmdIndex,
                                     string.Format("{0:X2}", Convert.ToByte(sCmd_DCON070E[0])),//address
                                     StrKey,//key
                                     StrCmd,//content
                                     ref rec_DCON070E);
                                if (CmdIndex < 0)
                                    e = _ErrMsg.ERR_NOT_FOUND_OFFLINE_CMD;
                                else e = _ErrMsg.NO_ERR;

                                CmdIndex = -1;
                            }
                            else if (io.module.ID.Substring(0, 4) == "7014")
                            {
                                StrCmd = string.Format("6{0}{1}", fSL, fSH);
                                StrKey = string.Format("7014_SOURCE_LINEAR_MAP");
                                io.SetCmd(ref  CmdIndex,
                                     string.Format("{0:X2}", Convert.ToByte(sCmd_DCON070E[0])),//address
                                     StrKey,//key
                                     StrCmd,//content
                                     ref rec_DCON070E);
                                if (CmdIndex < 0)
                                    e = _ErrMsg.ERR_NOT_FOUND_OFFLINE_CMD;
                                else e = _ErrMsg.NO_ERR;
                            }
                        }
                        // When offline, nothing is sent. e keeps the offline-list status, and
                        // rec_DCON070E holds whatever SetCmd wrote into it.
                        if (!io.isOffline)
                        {
                            e = io.doDCONCmd(p, ref HardwareErr, p.cmd, ref rec_DCON070E, ref ResponseTime);
                        }

                        // A successful exchange still counts as a failure unless the reply's first
                        // character is '!'. Reading index 0 requires a non-empty reply.
                        if (e == _ErrMsg.NO_ERR)
                        {
                            p.responseTime = ResponseTime;
                            p.rec = rec_DCON070E;
                            if (rec_DCON070E[0] != '!')
                            {
                                e = _ErrMsg.RE_CMD_FORMAT;
                            }
                        }

                        // The target command follows after 100 ms whatever the source step's
                        // outcome was. Its own status replaces e, so the returned code reflects
                        // only the target step.
                        System.Threading.Thread.Sleep(100);
                        if (io.module.moduleType == _Module.REMOTE_DCON)
                        {
                            if (io.module.ID.Substring(0, 4) == "7014")
                            {
                                // The target command has the same shape as the source command with
                                // digit '7' instead of '6'. Its payload is the two target fields
                                // joined, e.g. "@016C2" becomes "@017C2" plus the target fields.
                                sCmd_DCON070E = string.Format("${0:X2}7{1}", io.netAddress, fTL + fTH);
                            }
                            else if (io.module.ID == "87016")
                            {
                                sCmd_DCON070E = string.Format("@{0:X2}7C{1:X1}{2}", io.netAddress, chIndex, fTL + fTH);
                            }
                            else sCmd_DCON070E = string.Format("@{0:X2}7{1}", io.netAddress, fTL + fTH);
                        }
                        p.cmd = sCmd_DCON070E;
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            int CmdIndex = -1;
                            string StrCmd = string.Empty;
                            string StrKey = string.Empty;
                            if (io.module.ID == "87016")
                            {
                                // The target entries follow the same key scheme as the source
                                // ones, with TARGET in place of SOURCE and '7' as the command
                                // digit.
                                StrCmd = string.Format("7C{0:X1}L{1}", chIndex, fTL);
                                StrKey = string.Format("CH{0}_LO_TARGET_LINEAR_MAP", chIndex);
                                io.SetCmd(ref  CmdIndex,
                                     string.Format("{0:X2}", Convert.ToByte(sCmd_DCON070E[0])),//address
                                     StrKey,//key
                                     StrCmd,//content
                                     ref rec_DCON070E);
                                if (CmdIndex < 0)
                                    e = _ErrMsg.ERR_NOT_FOUND_OFFLINE_CMD;
                                else e = _ErrMsg.NO_ERR;

                                CmdIndex = -1;

                                StrCmd = string.Format("7C{0:X1}H{1}", chIndex, fTH);
                                StrKey = string.Format("CH{0}_HI_TARGET_LINEAR_MAP", chIndex);
                                io.SetCmd(ref  CmdIndex,
                                     string.Format("{0:X2}", Convert.ToByte(sCmd_DCON070E[0])),//address
                                     StrKey,//key
                                     StrCmd,//content
                                     ref rec_DCON070E);
                                if (CmdIndex < 0)
                                    e = _ErrMsg.ERR_NOT_FOUND_OFFLINE_CMD;
                                else e = _ErrMsg.NO_ERR;
                            }
                            else if (io.module.ID.Substring(0, 4) == "7016")
                            {
                                StrCmd = string.Format("7{0}{1}", fTL, fTH);
                                StrKey = string.Format("7016_TARGET_LINEAR_MAP");
                                io.SetCmd(ref  CmdIndex,
                                     string.Format("{0:X2}", Convert.ToByte(sCmd_DCON070E[0])),//address
                                     StrKey,//key
                                     StrCmd,//content
                                     ref rec_DCON070E);
                                if (CmdIndex < 0)
                                    e = _ErrMsg.ERR_NOT_FOUND_OFFLINE_CMD;
                                else e = _ErrMsg.NO_ERR;
                            }
                            else if (io.module.ID.Substring(0, 4) == "7014")
                            {
                                StrCmd = string.Format("7{0}{1}", fTL, fTH);
                                StrKey = string.Format("7014_TARGET_LINEAR_MAP");
                                io.SetCmd(ref  CmdIndex,
                                     string.Format("{0:X2}", Convert.ToByte(sCmd_DCON070E[0])),//address
                                     StrKey,//key
                                     StrCmd,//content
                                     ref rec_DCON070E);
                                if (CmdIndex < 0)
                                    e = _ErrMsg.ERR_NOT_FOUND_OFFLINE_CMD;
                                else e = _ErrMsg.NO_ERR;
                            }
                        }
                        // The second send reuses rec_DCON070E, which doDCONCmd overwrites with the
                        // target reply.
                        if (!io.isOffline)
                        {
                            e = io.doDCONCmd(p, ref HardwareErr, p.cmd, ref rec_DCON070E, ref ResponseTime);
                        }

                        if (e == _ErrMsg.NO_ERR)
                        {
                            p.responseTime = ResponseTime;
                            p.rec = rec_DCON070E;
                            if (rec_DCON070E[0] != '!')
                            {
                                e = _ErrMsg.RE_CMD_FORMAT;
                            }
                        }
                    }                    
                    break;
                case _Protocol.MODBUS_RTU:
                case _Protocol.MODBUS_ASCII:
                case _Protocol.MODBUS_TCP:
                    // addr and BaseAddr are defaults that GetModbus may replace through ref. Only
                    // BaseAddr reaches the write call below.
                    ushort addr = 0x10;
                    ushort BaseAddr = 0xA0;
                    string str = string.Empty;
                    // If the table lookup fails, a "not supported" line is logged, but the same
                    // four-register write still goes to BaseAddr as it stands after the lookup.
                    if (!ModbusTable.GetModbus(io, p, ref addr, ref BaseAddr))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        // The four values are cast straight to ushort, so any fraction is dropped.
                        // For example, 12.7 is written as 12. The order is source low, source
                        // high, target low, target high at consecutive registers.
                        ushort[] modbusValue = new ushort[] { (ushort)fSourceLow, (ushort)fSourceHigh, (ushort)fTargetLow, (ushort)fTargetHigh };
                        short modbusCount = 0x4;
                        e = ModFun.modWriteRegisters(io, ref p, BaseAddr, modbusCount, modbusValue);
                    }
                    else
                    {
                        ushort[] modbusValue = new ushort[] { (ushort)fSourceLow, (ushort)fSourceHigh, (ushort)fTargetLow, (ushort)fTargetHigh };
                        short modbusCount = 0x4;
                        e = ModFun.modWriteRegisters(io, ref p, BaseAddr, modbusCount, modbusValue);
                    }
                    break;
                default:
                    e = _ErrMsg.ILLEGAL_COMMUNICATION_PROTOCOL;
                    break;
            }
            return e;
        }
        /// <summary>
        /// Reads back the source and target ranges for one channel into the four ref floats. On
        /// DCON the source and target pairs come from two separate read commands. On Modbus they
        /// come from one four-register read. A ref value is changed only when its read succeeds (on
        /// Modbus, when the fallback read fails the values are left as passed). The method returns
        /// the status of the last step that ran.
        /// </summary>
        public static short GetLinearMapConfig(CIO io, ref CmdDebug p, short chIndex
                          , ref float fSourceLow , ref float fSourceHigh
                          , ref float fTargetLow , ref float fTargetHigh)
        {
            short HardwareErr = 0;
            short ResponseTime = 0;
            short e = 0;
            int CmdIndex = -1;
            string sData = string.Empty;
            string s = string.Empty;
            string descrR = string.Empty;
            p.cmdType = _Protocol.GET;
            // The same channel-prefixed name as the setter, so both share one description key in
            // UpdateDescr.
            p.cmdName = Var.CHStr(chIndex) + "LINEAR_MAP_CONFIG";

            // Every protocol value below MODBUS_RTU takes the DCON text path, so this test depends
            // on the order of the _Protocol values.
            if (io.useProtocol < _Protocol.MODBUS_RTU)
            {
                string sCmd_DCON0712 = string.Empty;
                string rec_DCON0712 = string.Empty;
                if (io.module.moduleType == _Module.REMOTE_DCON)
                {
                    // The read commands carry no data. The 7014 uses '$' with digit 3 (and 5 for
                    // targets below), while the others use '@' with 6 and 7, plus 'C' and the
                    // channel for the 87016.
                    if (io.module.ID.Substring(0, 4) == "7014")
                    {
                        sCmd_DCON0712 = string.Format("${0:X2}3", io.netAddress);
                    }
                    else if (io.module.ID == "87016")
                    {
                        sCmd_DCON0712 = string.Format("@{0:X2}6C{1:X1}"  , io.netAddress, chIndex);
                    }
                    else sCmd_DCON0712 = string.Format("@{0:X2}6", io.netAddress);
                }
                p.cmd = sCmd_DCON0712;
                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                    CmdIndex = -1;
                    string key = string.Empty;
                    string str = string.Empty;
                    string nAddr = string.Empty;
                    string sCmd = string.Empty;
                    string sInput = string.Empty;
                    if (io.module.ID == "87016")
                    {
                        key = string.Format("CH{0}_LO_SOURCE_LINEAR_MAP", chIndex);
                        str = io.GetCmd(key, ref CmdIndex);
                        if (str == string.Empty || CmdIndex < 0)
                            e = _ErrMsg.ERR_NOT_FOUND_OFFLINE_CMD;
                        else
                        {
                            nAddr = Convert.ToChar(Convert.ToByte(str.Substring(str.Length - 3, 2), 16)).ToString();
                            // The 87016 entries start with six characters: the two lead-code hex
                            // digits, then "6C", then the channel digit and 'L' or 'H'. For
                            // example, "406C2L" is followed by the 7-character value taken here.
                            sCmd = str.Substring(6, 7);
                            // The rebuilt reply is the lead character, then the address in two hex
                            // digits, then the field. The low value therefore starts at index 3
                            // and, once the high field is appended, the high value starts at index
                            // 10.
                            rec_DCON0712 = string.Format("{0}{1:X2}{2}", nAddr, io.netAddress, sCmd);
                            e = _ErrMsg.NO_ERR;
                        }
                        CmdIndex = -1;
                        key = string.Format("CH{0}_HI_SOURCE_LINEAR_MAP", chIndex);
                        str = io.GetCmd(key, ref CmdIndex);
                        if (str == string.Empty || CmdIndex < 0)
                            e = _ErrMsg.ERR_NOT_FOUND_OFFLINE_CMD;
                        else
                        {
                            nAddr = Convert.ToChar(Convert.ToByte(str.Substring(str.Length - 3, 2), 16)).ToString();
                            sInput = str.Substring(6, 7);
                            rec_DCON0712 = rec_DCON0712 + sInput;
                            e = _ErrMsg.NO_ERR;
                        }
                    }
                    else if (io.module.ID.Substring(0, 4) == "7016")
                    {
                        key = string.Format("7016_SOURCE_LINEAR_MAP");
                        str = io.GetCmd(key, ref CmdIndex);
                        if (str == string.Empty || CmdIndex < 0)
                            e = _ErrMsg.ERR_NOT_FOUND_OFFLINE_CMD;
                        else
                        {
                            nAddr = Convert.ToChar(Convert.ToByte(str.Substring(str.Length - 3, 2), 16)).ToString();
                            // The 7016 and 7014 entries start with three characters (two lead-code
                            // digits and the command digit), so 14 characters from index 3 hold
                            // both 7-character fields.
                            sCmd = str.Substring(3, 14);
                            rec_DCON0712 = string.Format("{0}{1:X2}{2}", nAddr, io.netAddress, sCmd);
                            e = _ErrMsg.NO_ERR;
                        }
                    }
                    else if (io.module.ID.Substring(0, 4) == "7014")
                    {
                        key = string.Format("7014_SOURCE_LINEAR_MAP");
                        str = io.GetCmd(key, ref CmdIndex);
                        if (str == string.Empty || CmdIndex < 0)
                            e = _ErrMsg.ERR_NOT_FOUND_OFFLINE_CMD;
                        else
                        {
                            nAddr = Convert.ToChar(Convert.ToByte(str.Substring(str.Length - 3, 2), 16)).ToString();
                            sCmd = str.Substring(3, 14);
                            rec_DCON0712 = string.Format("{0}{1:X2}{2}", nAddr, io.netAddress, sCmd);
                            e = _ErrMsg.NO_ERR;
                        }
                    }
                }
                if (!io.isOffline)
                {
                    e = io.doDCONCmd(p, ref HardwareErr, p.cmd, ref rec_DCON0712, ref ResponseTime);
                }

                if (e == _ErrMsg.NO_ERR)
                {
                    p.responseTime = ResponseTime;
                    p.rec = rec_DCON0712;
                    if (rec_DCON0712[0] == '!')
                    {
                        // The fields are fixed 7-character slices at indices 3 and 10 and are
                        // parsed with Var.provider, so the reply must be at least 17 characters
                        // long. For example, "!01+01.000+10.000" gives 1 and 10.
                        fSourceLow  = Convert.ToSingle(rec_DCON0712.Substring(3, 7) , Var.provider);
                        fSourceHigh = Convert.ToSingle(rec_DCON0712.Substring(10, 7), Var.provider);
                        // After a good reply, each stored entry is rewritten from the reply text.
                        // The content is a fixed prefix, the raw 7-character field and a fixed
                        // suffix; the readable description is taken from the parsed float.
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            CmdIndex = -1;
                            string key = string.Empty;
                            string str = string.Empty;
                            string nAddr = string.Empty;
                            string sCmd = string.Empty;
                            string sInput = string.Empty;
                            string descrS = string.Empty;
                            if (io.module.ID == "87016")
                            {
                                key = string.Format("CH{0}_LO_SOURCE_LINEAR_MAP", chIndex);
                                str = io.GetCmd(key, ref CmdIndex);
                                sInput = rec_DCON0712.Substring(3, 7);
                                sCmd = "406C" + chIndex + "L" + sInput +"21F";
                                // GetCmd above sets CmdIndex, which tells UpdateCmd which entry to
                                // overwrite.
                                str = io.UpdateCmd(ref CmdIndex, key, sCmd);
                                descrS = fSourceLow.ToString();
                                io.UpdateDescr(ref io, key, descrS);
                                CmdIndex = -1;
                                key = string.Format("CH{0}_HI_SOURCE_LINEAR_MAP", chIndex);
                                str = io.GetCmd(key, ref CmdIndex);
                                sInput = rec_DCON0712.Substring(10, 7);
                                sCmd = "406C" + chIndex + "H" + sInput +"21F";
                                str = io.UpdateCmd(ref CmdIndex, key, sCmd);
                                descrS = fSourceHigh.ToString();
                                io.UpdateDescr(ref io, key, descrS);
                            }
                            else if (io.module.ID.Substring(0, 4) == "7016")
                            {
                                key = string.Format("7016_SOURCE_LINEAR_MAP");
                                str = io.GetCmd(key, ref CmdIndex);
                                // Substring(3) takes everything after the lead character and
                                // address, including both fields and any trailing characters, as
                                // the new entry body.
                                sInput = rec_DCON0712.Substring(3);
                                sCmd = "406" + sInput + "21F";
                                str = io.UpdateCmd(ref CmdIndex, key, sCmd);
                                descrS = "Sourc Low " + fSourceLow.ToString() + ", Sourc High " + fSourceHigh.ToString();
                                io.UpdateDescr(ref io, key, descrS);
                            }
                            else if (io.module.ID.Substring(0, 4) == "7014")
                            {
                                key = string.Format("7014_SOURCE_LINEAR_MAP");
                                str = io.GetCmd(key, ref CmdIndex);
                                sInput = rec_DCON0712.Substring(3);
                                // The 7014 entry prefix starts with "24", matching the '$' lead
                                // that the 7014 setter records, while the others start with "40"
                                // for '@'.
                                sCmd = "246" + sInput + "21F";
                                str = io.UpdateCmd(ref CmdIndex, key, sCmd);
                                descrS = "Sourc Low " + fSourceLow.ToString() + ", Sourc High " + fSourceHigh.ToString();
                                io.UpdateDescr(ref io, key, descrS);
                            }
                        }
                        // This resets e after the offline-list updates, so their results never
                        // affect the returned code.
                        e = _ErrMsg.NO_ERR;
                    }
                    else e = _ErrMsg.RE_CMD_FORMAT;
                }

                // The target read follows with no pause. Its status replaces e, so a failed source
                // read is not visible in the return value when the target read succeeds.
                if (io.module.moduleType == _Module.REMOTE_DCON)
                {
                    if (io.module.ID.Substring(0, 4) == "7014")
                    {
                        sCmd_DCON0712 = string.Format("${0:X2}5", io.netAddress);
                    }
                    else if (io.module.ID == "87016")
                    {
                        sCmd_DCON0712 = string.Format("@{0:X2}7C{1:X1}", io.netAddress, chIndex);
                    }
                    else sCmd_DCON0712 = string.Format("@{0:X2}7", io.netAddress);
                }
                p.cmd = sCmd_DCON0712;
                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                    CmdIndex = -1;
                    string key = string.Empty;
                    string str = string.Empty;
                    string nAddr = string.Empty;
                    string sCmd = string.Empty;
                    string sInput = string.Empty;
                    if (io.module.ID == "87016")
                    {
                        key = string.Format("CH{0}_LO_TARGET_LINEAR_MAP", chIndex);
                        str = io.GetCmd(key, ref CmdIndex);
                        if (str == string.Empty || CmdIndex < 0)
                            e = _ErrMsg.ERR_NOT_FOUND_OFFLINE_CMD;
                        else
                        {
                            nAddr = Convert.ToChar(Convert.ToByte(str.Substring(str.Length - 3, 2), 16)).ToString();
                            sCmd = str.Substring(6, 7);
                            rec_DCON0712 = string.Format("{0}{1:X2}{2}", nAddr, io.netAddress, sCmd);
                            e = _ErrMsg.NO_ERR;
                        }
                        CmdIndex = -1;
                        key = string.Format("CH{0}_HI_TARGET_LINEAR_MAP", chIndex);
                        str = io.GetCmd(key, ref CmdIndex);
                        if (str == string.Empty || CmdIndex < 0)
                            e = _ErrMsg.ERR_NOT_FOUND_OFFLINE_CMD;
                        else
                        {
                            nAddr = Convert.ToChar(Convert.ToByte(str.Substring(str.Length - 3, 2), 16)).ToString();
                            sInput = str.Substring(6, 7);
                            rec_DCON0712 = rec_DCON0712 + sInput;
                            e = _ErrMsg.NO_ERR;
                        }
                    }
                    else if (io.module.ID.Substring(0, 4) == "7016")
                    {
                        key = string.Format("7016_TARGET_LINEAR_MAP");
                        str = io.GetCmd(key, ref CmdIndex);
                        if (str == string.Empty || CmdIndex < 0)
                            e = _ErrMsg.ERR_NOT_FOUND_OFFLINE_CMD;
                        else
                        {
                            nAddr = Convert.ToChar(Convert.ToByte(str.Substring(str.Length - 3, 2), 16)).ToString();
                            sCmd = str.Substring(3, 14);
                            rec_DCON0712 = string.Format("{0}{1:X2}{2}", nAddr, io.netAddress, sCmd);
                            e = _ErrMsg.NO_ERR;
                        }
                    }
                    else if (io.module.ID.Substring(0, 4) == "7014")
                    {
                        key = string.Format("7014_TARGET_LINEAR_MAP");
                        str = io.GetCmd(key, ref CmdIndex);
                        if (str == string.Empty || CmdIndex < 0)
                            e = _ErrMsg.ERR_NOT_FOUND_OFFLINE_CMD;
                        else
                        {
                            nAddr = Convert.ToChar(Convert.ToByte(str.Substring(str.Length - 3, 2), 16)).ToString();
                            sCmd = str.Substring(3, 14);
                            rec_DCON0712 = string.Format("{0}{1:X2}{2}", nAddr, io.netAddress, sCmd);
                            e = _ErrMsg.NO_ERR;
                        }
                    }
                }
                if (!io.isOffline)
                {
                    e = io.doDCONCmd(p, ref HardwareErr, p.cmd, ref rec_DCON0712, ref ResponseTime);
                }

                if (e == _ErrMsg.NO_ERR)
                {
                    p.responseTime = ResponseTime;
                    p.rec = rec_DCON0712;
                    if (rec_DCON0712[0] == '!')
                    {
                        // The target values use the same 3 and 10 offsets, so the target reply has
                        // the same 17-character minimum.
                        fTargetLow  = Convert.ToSingle(rec_DCON0712.Substring(3, 7) , Var.provider);
                        fTargetHigh = Convert.ToSingle(rec_DCON0712.Substring(10, 7), Var.provider);
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            CmdIndex = -1;
                            string key = string.Empty;
                            string str = string.Empty;
                            string nAddr = string.Empty;
                            string sCmd = string.Empty;
                            string sInput = string.Empty;
                            string descrS = string.Empty;
                            if (io.module.ID == "87016")
                            {
                                key = string.Format("CH{0}_LO_TARGET_LINEAR_MAP", chIndex);
                                str = io.GetCmd(key, ref CmdIndex);
                                sInput = rec_DCON0712.Substring(3, 7);
                                // The target entries use "407" prefixes where the source entries
                                // use "406", matching the '7' command digit of the target
                                // commands.
                                sCmd = "407C" + chIndex + "L" + sInput + "21F";
                                str = io.UpdateCmd(ref CmdIndex, key, sCmd);
                                descrS = fTargetLow.ToString();
                                io.UpdateDescr(ref io, key, descrS);
                                CmdIndex = -1;
                                key = string.Format("CH{0}_HI_TARGET_LINEAR_MAP", chIndex);
                                str = io.GetCmd(key, ref CmdIndex);
                                sInput = rec_DCON0712.Substring(10, 7);
                                sCmd = "407C" + chIndex + "H" + sInput + "21F";
                                str = io.UpdateCmd(ref CmdIndex, key, sCmd);
                                descrS = fTargetHigh.ToString();
                                io.UpdateDescr(ref io, key, descrS);
                            }
                            else if (io.module.ID.Substring(0, 4) == "7016")
                            {
                                key = string.Format("7016_TARGET_LINEAR_MAP");
                                str = io.GetCmd(key, ref CmdIndex);
                                sInput = rec_DCON0712.Substring(3);
                                sCmd = "407" + sInput + "21F";
                                str = io.UpdateCmd(ref CmdIndex, key, sCmd);
                                descrS = "Target Low " + fTargetLow.ToString() + ", Target High " + fTargetHigh.ToString();
                                io.UpdateDescr(ref io, key, descrS);
                            }
                            if (io.module.ID.Substring(0, 4) == "7014")
                            {
                                key = string.Format("7014_TARGET_LINEAR_MAP");
                                str = io.GetCmd(key, ref CmdIndex);
                                sInput = rec_DCON0712.Substring(3);
                                sCmd = "247" + sInput + "21F";
                                str = io.UpdateCmd(ref CmdIndex, key, sCmd);
                                descrS = "Target Low " + fTargetLow.ToString() + ", Target High " + fTargetHigh.ToString();
                                io.UpdateDescr(ref io, key, descrS);
                            }
                        }
                        e = _ErrMsg.NO_ERR;
                    }
                    else e = _ErrMsg.RE_CMD_FORMAT;
                }
            }
            else
            {
                // The defaults are function 0x03 and start address 0xA0, and GetModbus may change
                // both through ref. In the fallback both are fixed except the function byte: net
                // address 1 with addr 3 gives "01 03 00 A0 00 04", which reads four registers from
                // 0x00A0.
                ushort addr = 0x03;
                ushort BaseAddr = 0xA0;
                string str = string.Empty;
                if (!ModbusTable.GetModbus(io, p, ref addr, ref BaseAddr))
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                    p.cmd = string.Format("{0:X2} {1:X2} 00 A0 00 04", io.netAddress, addr);

                    byte[] senddata = Protocol.ModbusStrToByte(p.cmd);
                    // The receive buffer is sized by _Bound.RECEIVE_BUFF_SIZE so the indices up to
                    // 10 used below are inside it.
                    byte[] recdata = new byte[_Bound.RECEIVE_BUFF_SIZE];
                    e = io.doModbusCmd(p, (short)senddata.Length, senddata, ref HardwareErr, recdata, ref ResponseTime);
                    if (e == _ErrMsg.NO_ERR)
                    {
                        // After the address, function and byte-count bytes, each register is two
                        // bytes, high byte first. The short cast makes the values signed: bytes FF
                        // FE give 65534, which becomes -2.
                        fSourceLow  = (short)(recdata[3] * 256 + recdata[4]);
                        fSourceHigh = (short)(recdata[5] * 256 + recdata[6]);
                        fTargetLow  = (short)(recdata[7] * 256 + recdata[8]);
                        fTargetHigh = (short)(recdata[9] * 256 + recdata[10]);

                        p.responseTime = ResponseTime;
                        p.rec = Protocol.ModbusByteToStr(recdata, HardwareErr);
                        e = _ErrMsg.NO_ERR;
                    }
                    else
                    {
                        p.responseTime = ResponseTime;
                        p.rec = Protocol.ModbusByteToStr(recdata, HardwareErr);
                    }
                }
                else
                {
                    // Only four registers are requested, so the extra space in the buffer stays
                    // unused by this call.
                    ushort[] ModBusValue = new ushort[4 + 10];
                    short Length = 4;
                    e = ModFun.modReadRegisters(io, ref p, addr, BaseAddr, Length, ModBusValue);
                    if (e == _ErrMsg.NO_ERR)
                    {
                        // The same signed reading as the fallback path. Whole register values
                        // arrive as floats with no fraction.
                        fSourceLow  = (short)ModBusValue[0];
                        fSourceHigh = (short)ModBusValue[1];
                        fTargetLow  = (short)ModBusValue[2];
                        fTargetHigh = (short)ModBusValue[3];
                    }
                }
                // The description is rebuilt from whatever the ref values hold at this point,
                // which on a failed read are the values passed in.
                descrR = "Source Low " + fSourceLow.ToString() + ", Source High " + fSourceHigh.ToString()
                       + ", Target Low " + fTargetLow.ToString() + ", Target High " + fTargetHigh.ToString();
                io.UpdateDescr(ref io, p.cmdName, descrR);
                // Only the Modbus path does this. Until the CIO reports its first update finished,
                // the values just read are passed back to SetLinearMapConfig with io.TT as the
                // range code and a fresh CmdDebug. needUpdateSetCmd is set on p only while that
                // call runs, and the setter's return value is ignored.
                if (!io.hasFinishFirstUpdate)
                {
                    p.needUpdateSetCmd = true;
                    CmdDebug pp = new CmdDebug("SET");
                    SetLinearMapConfig(io, ref pp, io.TT, chIndex, fSourceLow, fSourceHigh, fTargetLow, fTargetHigh);
                    p.needUpdateSetCmd = false;
                }
            }

            return e;
        }
        /// <summary>
        /// Turns linear mapping on or off. On DCON, LinearMode is sent as hex digits after 'A'; on
        /// Modbus it is a single coil write where any nonzero mode means on. It returns the status
        /// of the exchange, or ILLEGAL_COMMUNICATION_PROTOCOL for other protocols.
        /// </summary>
        public static short SetLinearModeStatus(CIO io, ref CmdDebug p
                      , byte LinearMode)// Mode 0->Disable, 1->Enable)
        {
            short HardwareErr = 0;
            short ResponseTime = 0;
            short e = 0;

            p.cmdType = _Protocol.SET;
            p.cmdName = "LINEAR_MODE_ENABLE_STATUS";
            switch (io.useProtocol)
            {
                case _Protocol.DCON:
                case _Protocol.MASTER_SLAVE_RETRANSMIT:
                    // As in the other setters, only REMOTE_DCON modules send anything. Other
                    // module types return e as 0.
                    if (io.module.moduleType == _Module.REMOTE_DCON)
                    {
                        string sCmd_DCON040A = string.Empty;
                        string rec_DCON040A = string.Empty;
                        if (io.module.moduleType == _Module.REMOTE_DCON)
                        {
                            // The mode uses format X1, so 1 with net address 1 gives "@01A1". A
                            // value above 15 produces more than one hex digit.
                            if (io.module.ID.Substring(0, 4) == "7014")
                            {
                                sCmd_DCON040A = string.Format("${0:X2}A{1:X1}", io.netAddress, LinearMode);
                            }
                            else
                            {
                                sCmd_DCON040A = string.Format("@{0:X2}A{1:X1}", io.netAddress, LinearMode);
                            }
                        }

                        p.cmd = sCmd_DCON040A;
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            int CmdIndex = -1;
                            // Substring(3) removes the lead character and the two address digits,
                            // so the stored content for "@01A1" is "A1".
                            string cs = sCmd_DCON040A.Substring(3);
                            // The 7014 records under its own key. Every other ID shares the
                            // generic key.
                            if (io.module.ID.Substring(0, 4) == "7014")
                                io.SetCmd(ref  CmdIndex,
                                         string.Format("{0:X2}", Convert.ToByte(sCmd_DCON040A[0])),
                                         "7014_LINEAR_MAPPING_STATUS",
                                         cs,
                                         ref rec_DCON040A);
                            else
                            io.SetCmd(ref  CmdIndex,
                                         string.Format("{0:X2}", Convert.ToByte(sCmd_DCON040A[0])),
                                         "LINEAR_MAPPING_STATUS",
                                         cs,
                                         ref rec_DCON040A);
                            if (CmdIndex < 0)
                                e = _ErrMsg.ERR_NOT_FOUND_OFFLINE_CMD;
                            else e = _ErrMsg.NO_ERR;
                        }
                        // When offline, the exchange is skipped and e keeps the offline-list
                        // status.
                        if (!io.isOffline)
                        {
                            e = io.doDCONCmd(p, ref HardwareErr, p.cmd, ref rec_DCON040A, ref ResponseTime);
                        }

                        if (e == _ErrMsg.NO_ERR)
                        {
                            p.responseTime = ResponseTime;
                            p.rec = rec_DCON040A;
                            // Only replies starting with '!' count as accepted. Reading index 0
                            // requires a non-empty reply.
                            if (rec_DCON040A[0] != '!')
                            {
                                e = _ErrMsg.RE_CMD_FORMAT;
                            }
                        }
                    }                    
                    break;
                case _Protocol.MODBUS_RTU:
                case _Protocol.MODBUS_ASCII:
                case _Protocol.MODBUS_TCP:
                    // 0x05 is the Modbus write-single-coil function. In the fallback frame the
                    // coil address is fixed at 0x0108, with FF 00 for on and 00 00 for off, e.g.
                    // "01 05 01 08 FF 00".
                    ushort addr = 0x05;
                    ushort BaseAddr = 0x20;
                    string str = string.Empty;
                    if (!ModbusTable.GetModbus(io, p, ref addr, ref BaseAddr))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        if (LinearMode > 0) p.cmd = string.Format("{0:X2} {1:X2} 01 08 FF 00", io.netAddress, addr);
                        else                p.cmd = string.Format("{0:X2} {1:X2} 01 08 00 00", io.netAddress, addr);

                        byte[] senddata = Protocol.ModbusStrToByte(p.cmd);
                        byte[] recdata = new byte[_Bound.RECEIVE_BUFF_SIZE];
                        // The raw exchange is used only when the table has no entry. Both outcomes
                        // store the timing and the reply bytes as text, and e passes through
                        // unchanged.
                        e = io.doModbusCmd(p, (short)senddata.Length, senddata, ref HardwareErr, recdata, ref ResponseTime);
                        if (e == _ErrMsg.NO_ERR)
                        {
                            p.responseTime = ResponseTime;
                            p.rec = Protocol.ModbusByteToStr(recdata, HardwareErr);
                            e = _ErrMsg.NO_ERR;
                        }
                        else
                        {
                            p.responseTime = ResponseTime;
                            p.rec = Protocol.ModbusByteToStr(recdata, HardwareErr);
                        }
                    }
                    else
                    {
                        // With a table entry, the coil at BaseAddr (0x20 unless the lookup changed
                        // it) is written through ModFun instead of a raw frame.
                        if (LinearMode > 0) e = ModFun.modWriteSingleCoil(io, ref p, BaseAddr, true);
                        else               e = ModFun.modWriteSingleCoil(io, ref p, BaseAddr, false);
                    }
                    break;
                default:
                    e = _ErrMsg.ILLEGAL_COMMUNICATION_PROTOCOL;
                    break;
            }
            return e;
        }
        // AIProtocol Section End.
    }
}
