using System;

namespace LANNOTRA
{
    public static partial class AIProtocol
    {
        /// <summary>
        /// Reads which high and low alarm outputs are currently on, storing the two masks in
        /// HiCh/LoCh and passing each with a bit count to Protocol.toBinary to fill
        /// HiBitArr/LoBitArr. A chIndex of -1 means the whole module: no channel prefix in the name
        /// and no channel digit in the ASCII command. Returns 0 without touching the outputs when
        /// useProtocol is outside -1..3.
        /// </summary>
        public static short GetAIAlarmON_HiLo(CIO io, ref CmdDebug p, short chIndex, ref UInt32 HiCh, ref UInt32 LoCh, byte[] HiBitArr, byte[] LoBitArr)
        {
            short back = 0;
            short sTime = 0;
            short ec = 0;
            int idx = -1;
            string apiCode = String.Empty;
            string jsons = String.Empty;

            p.cmdType = -1;

            if (chIndex >= 0)
                p.cmdName = Var.CHStr(chIndex) + "ALARM_DO_ON";
            else
                p.cmdName = "ALARM_DO_ON";

            switch (io.useProtocol)
            {
                #region AiS
                case -1:
                case 0:

                    #region read alarm DO status
                    string cmd = String.Empty;
                    string res = String.Empty;

                    // The command is built only for moduleType -1; for any other type cmd stays
                    // empty, and that empty string is what gets sent and recorded.
                    if (io.module.moduleType == -1)
                    {
                        // Example: netAddress 1 and chIndex -1 give "@01RAO"; chIndex 2 gives
                        // "@01RAO2". {1:X1} writes the channel as one hex digit, so channel 10
                        // becomes "A".
                        if (chIndex == -1)
                            cmd = String.Format("@{0:X2}RAO", io.netAddress);
                        else
                            cmd = String.Format("@{0:X2}RAO{1:X1}", io.netAddress, chIndex);
                    }
                    p.cmd = cmd;


                    // Offline, the device is skipped and a fixed reply stands in; under the
                    // two-digit layout below it parses as both masks 0.
                    if (io.isOffline)
                    {
                        res = "!010000";
                        ec = 0;
                    }
                    else
                    {
                        ec = io.doDCONCmd(p, ref back, p.cmd, ref res, ref sTime);
                    }

                    if (ec == 0)
                    {
                        p.responseTime = sTime;
                        p.rec = res;
                        // 0x21 is "!". Any other first character returns 0x0c and leaves HiCh,
                        // LoCh and both bit arrays unchanged.
                        if (res[0] == 0x21)
                        {
                            // For these module IDs, the high and low masks are two hex digits each
                            // at positions 3 and 5, and they are expanded over doCh bits. Example:
                            // "!010F03" gives HiCh 0x0F = 15 and LoCh 3.
                            if (io.module.ID == "7026" || io.module.ID == "tAD4P2C2" || io.module.ID == "7003" || io.module.ID == "7002" || io.module.ID =="87002")
                            {
                                HiCh = System.Convert.ToUInt32(res.Substring(3, 2), 16);
                                Protocol.toBinary(HiCh, io.module.doCh, HiBitArr);

                                LoCh = System.Convert.ToUInt32(res.Substring(5, 2), 16);
                                Protocol.toBinary(LoCh, io.module.doCh, LoBitArr);
                            }
                            else
                            {
                                // For other modules the field width grows by two hex digits per 8
                                // input channels, and the low field follows the high one directly.
                                // Example: aiCh 12 reads four digits each, so "!0100FF0003" gives
                                // HiCh 255 and LoCh 3.
                                if (io.module.aiCh <= 8)
                                {
                                    HiCh = System.Convert.ToUInt32(res.Substring(3, 2), 16);
                                    LoCh = System.Convert.ToUInt32(res.Substring(5, 2), 16);
                                }
                                else if (io.module.aiCh > 8 && io.module.aiCh <= 16)
                                {
                                    HiCh = System.Convert.ToUInt32(res.Substring(3, 4), 16);
                                    LoCh = System.Convert.ToUInt32(res.Substring(7, 4), 16);
                                }
                                else if (io.module.aiCh > 16 && io.module.aiCh <= 24)
                                {
                                    HiCh = System.Convert.ToUInt32(res.Substring(3, 6), 16);
                                    LoCh = System.Convert.ToUInt32(res.Substring(9, 6), 16);
                                }
                                else if (io.module.aiCh > 16 && io.module.aiCh <= 32)
                                {
                                    HiCh = System.Convert.ToUInt32(res.Substring(3, 8), 16);
                                    LoCh = System.Convert.ToUInt32(res.Substring(11, 8), 16);
                                }

                                // IndexOf matches "iSN104" anywhere in the ID, and those modules
                                // expand one bit fewer than aiCh.
                                if (io.module.ID.IndexOf("iSN104") >= 0)
                                {
                                    Protocol.toBinary(HiCh, (short)(io.module.aiCh - 1), HiBitArr); // iSN104不使用第零組alarm
                                    Protocol.toBinary(LoCh, (short)(io.module.aiCh - 1), LoBitArr); // iSN104不使用第零組alarm
                                }
                                else
                                {
                                    Protocol.toBinary(HiCh, io.module.aiCh, HiBitArr);
                                    Protocol.toBinary(LoCh, io.module.aiCh, LoBitArr);
                                }
                            }
                            ec = 0;
                        }
                        else
                            ec = 0x0c;
                    }

                    #endregion

                    break;
                #endregion

                #region MoPlus
                case 1:
                case 2:
                case 3:
                    // These are only starting values. GetModbusCmd takes hi and lo by ref and may
                    // replace them with the module's own function code and address.
                    UInt16 hi = 1;
                    UInt16 lo = 0x0120;
                    string res1 = String.Empty;
                    // Module 7005 reads both masks from a single 16-bit value. All other modules
                    // make two separate reads, low and then high.
                    if (io.module.ID == "7005")
                    {
                        // p is replaced so nothing from the caller's record is carried over.
                        p = new CmdDebug("");
                        p.cmdType = -1;
                        p.cmdName = Var.CHStr(chIndex) + "ALARM_DO_ON";

                        // When the lookup fails, a read of one holding register (function 3) is
                        // sent directly.
                        if (!ModbusTool.GetModbusCmd(io, ref p, chIndex, 1, ref hi, ref lo))
                        {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");
                            hi = 0x0003;
                            p = new CmdDebug("");
                            p.cmdType = -1;
                            p.cmdName = Var.CHStr(chIndex) + "ALARM_DO_ON";
                            // The frame is address, function 03, register 0x02C0 + chIndex,
                            // quantity 1. Example: netAddress 1 and chIndex 2 give "01 03 02 C2 00
                            // 01".
                            p.cmd = String.Format("{0:X2} {1:X2} 02 {2:X2} 00 01", io.netAddress, hi, (0xC0 + chIndex));

                            byte[] sendMsg = Protocol.ModbusStrToByte(p.cmd);
                            byte[] recv = new byte[1024];
                            short b = 0;
                            ec = io.doModbusCmd(p, (short)sendMsg.Length, sendMsg, ref b, recv, ref sTime);
                            if (ec == 0)
                            {
                                // Bytes 0–2 of the reply are address, function and byte count, so
                                // bytes 3 and 4 are the register's high and low bytes. Both are
                                // expanded over aiCh bits.
                                HiCh = recv[3];
                                Protocol.toBinary(HiCh, io.module.aiCh, HiBitArr);                              
                                LoCh = recv[4];
                                Protocol.toBinary(LoCh, io.module.aiCh, LoBitArr);

                                p.responseTime = sTime;
                                p.rec = Protocol.ModbusByteToStr(recv, b);
                                ec = 0;
                            }
                            else
                            {
                                // Timing and the raw reply are recorded on failure too, so p still
                                // shows what came back.
                                p.responseTime = sTime;
                                p.rec = Protocol.ModbusByteToStr(recv, b);
                            }
                        }
                        else
                        {

                            // p is reset after the lookup, but hi and lo keep the values the
                            // lookup returned.
                            p = new CmdDebug("");
                            p.cmdType = -1;
                            p.cmdName = Var.CHStr(chIndex) + "ALARM_DO_ON";

                            UInt16 Ch = 0;
                            // The value is unpacked whatever ec is: the high byte is the high mask
                            // and the low byte the low mask. Example: Ch 0x0305 gives HiCh 3 and
                            // LoCh 5.
                            ec = ModFun.modReadInt(io, ref p, hi, lo, ref Ch);
                            HiCh = (UInt32)(Ch >> 8);
                            Protocol.toBinary(HiCh, io.module.aiCh, HiBitArr);
                            LoCh = (UInt32)(Ch & 0XFF);
                            Protocol.toBinary(LoCh, io.module.aiCh, LoBitArr);

                        }
                        

                    }
                    else
                    {
                        // Low phase. It gets its own fresh p, which the high phase later replaces,
                        // so the caller's p ends up describing the high read.
                        p = new CmdDebug("");
                        p.cmdType = -1;
                        if (chIndex == -1)
                            p.cmdName = "LOW_ALARM_DO_ON";
                        else
                            p.cmdName = Var.CHStr(chIndex) + "LOW_ALARM_DO_ON";

                        if (!ModbusTool.GetModbusCmd(io, ref p, chIndex, 1, ref hi, ref lo))
                        {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");
                            // The fallback uses function 1 (read coils). Each frame is address,
                            // 01, a two-byte start address and a two-byte count whose high byte is
                            // fixed at 00.
                            hi = 0x0001;
                            // IndexOf("002") matches any ID containing that text, for example
                            // "7002" and "87002". These modules read doCh coils from 0x0120.
                            // DL30/CL203 read aiCh coils from 0x0120, CL21 reads from 0x0122, and
                            // all others read doCh coils from 0x02E0.
                            if (io.module.ID.IndexOf("002") >= 0 || io.module.ID.IndexOf("7026") >= 0 ||
                                 io.module.ID == "tAD4P2C2" || io.module.ID == "XV308" || io.module.ID == "XV310")
                            {
                                p.cmd = String.Format("{0:X2} {1:X2} 01 20 00 {2:X2}", io.netAddress, hi, io.module.doCh);
                            }
                            else if (io.module.ID.IndexOf("DL30") >= 0 || io.module.ID.IndexOf("CL203") >= 0)
                            {
                                p.cmd = String.Format("{0:X2} {1:X2} 01 20 00 {2:X2}", io.netAddress, hi, io.module.aiCh);
                            }
                            else if (io.module.ID.IndexOf("CL21") >= 0)
                            {
                                p.cmd = String.Format("{0:X2} {1:X2} 01 22 00 {2:X2}", io.netAddress, hi, io.module.aiCh);
                            }
                            else
                            {
                                p.cmd = String.Format("{0:X2} {1:X2} 02 E0 00 {2:X2}", io.netAddress, hi, io.module.doCh);
                            }


                            byte[] sendMsg = Protocol.ModbusStrToByte(p.cmd);
                            byte[] recv = new byte[1024];
                            short b = 0;
                            ec = io.doModbusCmd(p, (short)sendMsg.Length, sendMsg, ref b, recv, ref sTime);

                            if (ec == 0)
                            {
                                // Only the first data byte is kept, so at most 8 coils reach LoCh.
                                // The width choice here also includes iSN201, which is not in the
                                // command selection above.
                                if (io.module.ID.IndexOf("DL30") >= 0 || io.module.ID.IndexOf("CL21") >= 0 || io.module.ID.IndexOf("CL203") >= 0 || io.module.ID.IndexOf("iSN201") >= 0)
                                {
                                    LoCh = recv[3];
                                    Protocol.toBinary(LoCh, io.module.aiCh, LoBitArr);
                                }
                                else
                                {
                                    LoCh = recv[3];
                                    Protocol.toBinary(LoCh, io.module.doCh, LoBitArr);
                                }
                                p.responseTime = sTime;
                                p.rec = Protocol.ModbusByteToStr(recv, b);
                                ec = 0;
                            }
                            else
                            {
                                p.responseTime = sTime;
                                p.rec = Protocol.ModbusByteToStr(recv, b);
                            }
                        }
                        else
                        {
                            // The buffer is one byte, and LoCh takes that byte whatever count is
                            // requested. This low-phase list includes iSN101, which the high-phase
                            // list does not.
                            byte[] id = new byte[1];
                            if (io.module.ID.IndexOf("DL30") >= 0 || io.module.ID.IndexOf("CL21") >= 0 || io.module.ID.IndexOf("CL203") >= 0 || io.module.ID.IndexOf("iSN201") >= 0 || io.module.ID.IndexOf("iSN101") >= 0)
                            {
                                ec = ModFun.modReadCoils(io, ref p, hi, lo, io.module.aiCh, 1, id);
                                LoCh = id[0];
                                Protocol.toBinary(LoCh, io.module.aiCh, LoBitArr);

                            }
                            else
                            {
                                ec = ModFun.modReadCoils(io, ref p, hi, lo, io.module.doCh, 1, id);
                                LoCh = id[0];
                                Protocol.toBinary(LoCh, io.module.doCh, LoBitArr);
                            }
                        }

                        // High phase. ec is reassigned below, so the method returns only the high
                        // read's result, and a low-phase failure is not reported.
                        p = new CmdDebug("");
                        p.cmdType = -1;
                        if (chIndex == -1)
                            p.cmdName = "HIGH_ALARM_DO_ON";
                        else
                            p.cmdName = Var.CHStr(chIndex) + "HIGH_ALARM_DO_ON";

                        // hi and lo are not reset here, so this lookup starts from the values the
                        // low phase left behind.
                        if (!ModbusTool.GetModbusCmd(io, ref p, chIndex, 1, ref hi, ref lo))
                        {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");
                            hi = 0x0001;

                            // Same module families as the low phase, but starting at 0x0130
                            // instead of 0x0120, with 0x02C0 as the general fallback. Here CL21
                            // shares 0x0130 with DL30/CL203.
                            if (io.module.ID.IndexOf("002") >= 0 || io.module.ID.IndexOf("7026") >= 0 ||
                                 io.module.ID == "tAD4P2C2" || io.module.ID == "XV308" || io.module.ID == "XV310")
                            {
                                p.cmd = String.Format("{0:X2} {1:X2} 01 30 00 {2:X2}", io.netAddress, hi, io.module.doCh);
                            }
                            else if (io.module.ID.IndexOf("DL30") >= 0 || io.module.ID.IndexOf("CL21") >= 0 || io.module.ID.IndexOf("CL203") >= 0)
                            {
                                p.cmd = String.Format("{0:X2} {1:X2} 01 30 00 {2:X2}", io.netAddress, hi, io.module.aiCh);
                            }
                            else
                            {
                                p.cmd = String.Format("{0:X2} {1:X2} 02 C0 00 {2:X2}", io.netAddress, hi, io.module.doCh);
                            }


                            byte[] sendMsg = Protocol.ModbusStrToByte(p.cmd);
                            byte[] recv = new byte[1024];
                            short b = 0;
                            ec = io.doModbusCmd(p, (short)sendMsg.Length, sendMsg, ref b, recv, ref sTime);

                            if (ec == 0)
                            {
                                // As in the low phase, only one reply byte is kept, and its bit
                                // count depends on the module family.
                                HiCh = recv[3];
                                if(io.module.ID.IndexOf("DL30") >=0 || io.module.ID.IndexOf("CL21") >= 0 || io.module.ID.IndexOf("CL203") >= 0 || io.module.ID.IndexOf("iSN201") >=0)
                                {
                                    Protocol.toBinary(HiCh, io.module.aiCh, HiBitArr);
                                }
                                else
                                {   
                                    Protocol.toBinary(HiCh, io.module.doCh,HiBitArr);
                                }
                                p.responseTime = sTime;
                                p.rec = Protocol.ModbusByteToStr(recv, b);
                                ec = 0;
                            }
                            else
                            {
                                p.responseTime = sTime;
                                p.rec = Protocol.ModbusByteToStr(recv, b);
                            }
                        }
                        else
                        {
                            byte[] id = new byte[1];

                            if(io.module.ID.IndexOf("DL30") >=0 || io.module.ID.IndexOf("CL21") >= 0 || io.module.ID.IndexOf("CL203") >= 0 || io.module.ID.IndexOf("iSN201") >= 0)
                            {
                                ec = ModFun.modReadCoils(io, ref p, hi, lo, io.module.aiCh, 1, id);
                                HiCh = id[0];
                                Protocol.toBinary(HiCh, io.module.aiCh, HiBitArr);
                            }
                            else
                            {
                                ec = ModFun.modReadCoils(io, ref p, hi, lo, io.module.doCh, 1, id);
                                HiCh = id[0];
                                Protocol.toBinary(HiCh, io.module.doCh, HiBitArr);
                            }
                        }
                    }

                    break;
                #endregion
                // An unrecognised protocol leaves ec at 0.
                default:
                    break;
            }

            return ec;
        }

        /// <summary>
        /// Returns two masks, one bit per input channel, for the alarm-output index chIndex: LoCh
        /// for low alarms and HiCh for high alarms. Both are expanded over aiCh bits into the
        /// arrays. p is replaced on entry, and an unknown protocol returns 0x0d.
        /// </summary>
        public static short GetAIAlarmDOCh_HiLo(CIO io, ref CmdDebug p, short chIndex, ref short HiCh, ref short LoCh, byte[] HiBitArr, byte[] LoBitArr)
        {
            short back = 0;
            short sTime = 0;
            short ec = 0;
            int idx = -1;
            string apiCode = String.Empty;
            string jsons = String.Empty;

            p = new CmdDebug("");
            p.cmdType = -1;
            p.cmdName = Var.CHStr(chIndex) + "ALARM_DO_CHANNELS";

            switch (io.useProtocol)
            {
                #region AiS
                case -1:
                case 0:

                    #region read alarm DO channels
                    string cmd = String.Empty;
                    string res = String.Empty;

                    if (io.module.moduleType == -1)
                    {
                        // Built only for moduleType -1. The channel is a single hex digit, so
                        // chIndex 3 at address 1 gives "@01ROO3".
                        cmd = String.Format("@{0:X2}ROO{1:X1}", io.netAddress, chIndex);
                    }

                    // With an offline list, the reply is rebuilt from the stored per-channel alarm
                    // settings. If the module is online, the device reply below overwrites both
                    // res and ec.
                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        float v = 0;
                        // Rows are sized doCh and columns aiCh. Each channel's returned hilo picks
                        // the row it marks, and chIndex picks the row the mask reads, so both must
                        // stay below doCh.
                        byte[,] features = new byte[io.module.doCh, io.module.aiCh];
                        short enable = 0;
                        short hilo = 0;
                        LoCh = 0;
                        for (short j = 0; j < io.module.aiCh; j++)
                        {
                            // The third argument selects the low settings (0) here and the high
                            // settings (1) in the second loop.
                            GetMultiAI_ChAlarmSetting_HiLo(io, ref p, 0, j, ref v, ref enable, ref hilo);
                            if (enable != 0)
                                features[hilo, j] = 1;
                            // Example: aiCh 4 and chIndex 0, with channels 0 and 2 enabled and
                            // hilo 0, give LoCh = 1 + 4 = 5. LoBitArr[j] reads the channel's own
                            // hilo row, not chIndex, so the array and the mask can differ.
                            LoCh += (short)(features[chIndex, j] << j);
                            LoBitArr[j] = features[hilo, j];
                        }


                        // A fresh matrix keeps the low-alarm marks out of the high mask.
                        features = new byte[io.module.doCh, io.module.aiCh];
                        HiCh = 0;
                        for (short j = 0; j < io.module.aiCh; j++)
                        {
                            GetMultiAI_ChAlarmSetting_HiLo(io, ref p, 1, j, ref v, ref enable, ref hilo);
                            if (enable != 0)
                                features[hilo, j] = 1;
                            HiCh += (short)(features[chIndex, j] << j);
                            HiBitArr[j] = features[hilo, j];
                            // The reply is rebuilt on each pass, and only the last one survives.
                            // It uses the same "!" + address + high + low layout, two hex digits
                            // each, that the parser below reads. Example: netAddress 1, HiCh 0 and
                            // LoCh 5 give "!010005".
                            res = String.Format("!{0:X2}{1:X2}{2:X2}", io.netAddress, HiCh, LoCh);
                        }
                        ec = 0;

                    }

                    // p.cmd is set only when the command is really sent.
                    if (!io.isOffline)
                    {
                        p.cmd = cmd;
                        ec = io.doDCONCmd(p, ref back, p.cmd, ref res, ref sTime);
                    }

                    if (ec == 0)
                    {
                        p.responseTime = sTime;
                        p.rec = res;
                        if (res[0] == 0x21)
                        {
                            // Both masks are two hex digits at positions 3 and 5 and are expanded
                            // over aiCh bits.
                            HiCh = System.Convert.ToInt16(res.Substring(3, 2), 16);
                            Protocol.toBinary((UInt32)HiCh, io.module.aiCh, HiBitArr);

                            LoCh = System.Convert.ToInt16(res.Substring(5, 2), 16);
                            Protocol.toBinary((UInt32)LoCh, io.module.aiCh, LoBitArr);
                            ec = 0;

                            if (io.hasOfflineCmdList && !io.module.remote8K)
                            {
                                idx = -1;
                                apiCode = String.Empty;
                                apiCode = "CH" + chIndex.ToString() + "_LOW_ALARM";

                                jsons = io.GetCmd(apiCode, ref idx);

                                apiCode = "CH" + chIndex.ToString() + "_HIGH_ALARM";

                                jsons = io.GetCmd(apiCode, ref idx);
                                ec = 0;
                            }
                        }
                        else
                            ec = 0x0c;
                    }

                    #endregion

                    break;
                #endregion

                #region MoPlus
                case 1:
                case 2:
                case 3:
                    UInt16 hi = 3;
                    UInt16 lo = 0x0000;
                    string res1 = String.Empty;
                    if (!ModbusTool.GetModbusCmd(io, ref p, chIndex, 1, ref hi, ref lo))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        // Fallback: read one holding register at 0x02E0 + chIndex. Example:
                        // netAddress 1 and chIndex 1 give "01 03 02 E1 00 01". Reply bytes 3 and 4
                        // then carry the high and low masks.
                        p.cmd = String.Format("{0:X2} {1:X2} 02 {2:X2} 00 01", io.netAddress, hi, (0xE0 + chIndex));
                        byte[] sendMsg = Protocol.ModbusStrToByte(p.cmd);
                        byte[] recv = new byte[1024];
                        short b = 0;
                        ec = io.doModbusCmd(p, (short)sendMsg.Length, sendMsg, ref b, recv, ref sTime);
                        if (ec == 0)
                        {
                            HiCh = recv[3];
                            Protocol.toBinary((UInt32)HiCh, io.module.aiCh, HiBitArr);

                            LoCh = recv[4];
                            Protocol.toBinary((UInt32)LoCh, io.module.aiCh, LoBitArr);
                            p.responseTime = sTime;
                            p.rec = Protocol.ModbusByteToStr(recv, b);
                            ec = 0;
                        }
                        else
                        {
                            p.responseTime = sTime;
                            p.rec = Protocol.ModbusByteToStr(recv, b);
                        }
                    }
                    else
                    {

                        UInt16 Ch = 0;
                        ec = ModFun.modReadInt(io, ref p, hi, lo, ref Ch);
                        // Unlike the 7005 path of GetAIAlarmON_HiLo, this unpacks only on success,
                        // so the masks and arrays stay untouched when the read fails.
                        if (ec == 0)
                        {
                            HiCh = (short)(Ch >> 8);
                            Protocol.toBinary((uint)HiCh, io.module.aiCh, HiBitArr);

                            LoCh = (short)(Ch & 0XFF);
                            Protocol.toBinary((uint)LoCh, io.module.aiCh, LoBitArr);
                            ec = 0;
                        }
                    }
                    break;
                #endregion
                default:
                    ec = 0x0d;
                    break;
            }

            return ec;
        }

        /// <summary>
        /// Sends the command that turns a channel's alarm mode off. p is updated in place rather
        /// than replaced. An unknown protocol returns 0x0d, and a module whose moduleType is not -1
        /// does nothing on the ASCII path and returns 0.
        /// </summary>
        public static short DisableAI_ChAlarm(CIO io, ref CmdDebug p, short chIndex)
        {
            short back = 0;
            short sTime = 0;
            short ec = 0;

            p.cmdType = 11;
            p.cmdName = Var.CHStr(chIndex) + "ALARM_MODE";
            switch (io.useProtocol)
            {
                #region AiS
                case -1:
                case 0:

                    #region disable alarm mode
                    if (io.module.moduleType == -1)
                    {
                        #region disable alarm mode
                        string cmd = String.Empty;
                        string res = String.Empty;
                        if (io.module.moduleType == -1)
                        {
                            // With more than 16 inputs the channel takes two hex digits. Example:
                            // address 1, channel 3 and aiCh 8 give "@01DAC3"; channel 18 with aiCh
                            // 20 gives "@01DAC12".
                            if (io.module.aiCh > 16)
                                cmd = String.Format("@{0:X2}DAC{1:X2}", io.netAddress, chIndex);
                            else
                                cmd = String.Format("@{0:X2}DAC{1:X1}", io.netAddress, chIndex);
                        }

                        p.cmd = cmd;

                        // SetCmd receives the hex code of the command's first character ("@" is
                        // "40"), the key CH{n}_ALARM_MODE, and the command text after "@" and the
                        // address. For "@01DAC3" that text is "DAC3". A negative idx means the
                        // entry was not stored and gives 0x0f.
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            int idx = -1;
                            string cmd1 = cmd.Substring(3);//dataFormat
                            io.SetCmd(ref idx, String.Format("{0:X2}", Convert.ToByte(cmd[0])), "CH" + chIndex.ToString() + "_ALARM_MODE", cmd1, ref res);
                            if (idx < 0)
                                ec = 0x0f;//command index error
                            else
                                ec = 0;
                        }

                        // When online, ec is replaced by the device result, so a 0x0f from the
                        // offline list is not reported.
                        if (!io.isOffline)
                        {
                            ec = io.doDCONCmd(p, ref back, p.cmd, ref res, ref sTime);
                        }

                        if (ec == 0)
                        {
                            p.responseTime = sTime;
                            p.rec = res;
                            // With an offline list and no device, res is whatever SetCmd returned
                            // through ref, and it is checked for "!" like a device reply.
                            if (res[0] == 0x21)
                            {
                                ec = 0;
                            }
                            else
                                ec = 0x0c;
                        }
                        #endregion
                    }
                    #endregion
                    break;
                #endregion

                #region MoPlus
                case 1:
                case 2:
                case 3:
                    p.cmdType = 11;
                    p.cmdName = Var.CHStr(chIndex) + "DISABLE_AI_ALARM";
                    UInt16 hi = 0x0000;
                    // The default coil is 0x0140 + chIndex, the same coil EnableAI_ChAlarmMode
                    // sets and GetAI_ChAlarmMode reads. If the lookup fails it only logs, and lo
                    // is used as it stands. hi plays no part in the write.
                    UInt16 lo = (UInt16)(0x0140 + chIndex);
                    string res1 = String.Empty;

                    if (!ModbusTool.GetModbusCmd(io, ref p, chIndex, 1, ref hi, ref lo))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                    }
                    ec = ModFun.modWriteSingleCoil(io, ref p, lo, false);
                    break;
                #endregion
                default:
                    ec = 0x0d;
                    break;
            }

            return ec;

        }

        /// <summary>
        /// Turns a channel's alarm on with the mode named by alarmType. On the ASCII path alarmType
        /// is inserted into the command unchanged; on Modbus only "L" is told apart from every
        /// other value. There is no default case, so an unknown protocol returns 0.
        /// </summary>
        public static short EnableAI_ChAlarmMode(CIO io, ref CmdDebug p, short chIndex, string alarmType)
        {
            short back = 0;
            short sTime = 0;
            short ec = 0;

            p = new CmdDebug("");
            p.cmdType = 11;
            p.cmdName = Var.CHStr(chIndex) + "ALARM_MODE";
            switch (io.useProtocol)
            {
                #region AiS
                case -1:
                case 0:
                    #region aiSys enable alarm mode
                    if (io.module.moduleType == -1)
                    {
                        string cmd = String.Empty;
                        string res = String.Empty;
                        if (io.module.moduleType == -1)
                        {
                            // Example: address 1, alarmType "M", channel 3 and aiCh 8 give
                            // "@01EAMC3". With more than 16 inputs the channel takes two hex
                            // digits.
                            if (io.module.aiCh > 16)
                                cmd = String.Format("@{0:X2}EA{1}C{2:X2}", io.netAddress, alarmType, chIndex);
                            else
                                cmd = String.Format("@{0:X2}EA{1}C{2:X1}", io.netAddress, alarmType, chIndex);
                        }
                        p.cmd = cmd;

                        // The entry is stored under the same CH{n}_ALARM_MODE key that
                        // DisableAI_ChAlarm writes and GetAI_ChAlarmMode reads back.
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            int idx = -1;
                            string cmd1 = cmd.Substring(3);//dataFormat
                            io.SetCmd(ref idx, String.Format("{0:X2}", Convert.ToByte(cmd[0])), "CH" + chIndex.ToString() + "_ALARM_MODE", cmd1, ref res);
                            if (idx < 0)
                                ec = 0x0f;//command index error
                            else
                                ec = 0;
                        }

                        if (!io.isOffline)
                        {
                            ec = io.doDCONCmd(p, ref back, p.cmd, ref res, ref sTime);
                        }

                        if (ec == 0)
                        {
                            p.responseTime = sTime;
                            p.rec = res;
                            if (res[0] == 0x21)
                            {
                                ec = 0;
                            }
                            else
                                ec = 0x0c;
                        }
                    }
                    #endregion

                    break;
                #endregion

                #region MoPlus
                case 1:
                case 2:
                case 3:
                    UInt16 hi1 = 0x0000;
                    UInt16 lo1 = (UInt16)(0x0140 + chIndex);

                    p = new CmdDebug("");
                    p.cmdType = 11;
                    p.cmdName = Var.CHStr(chIndex) + "ENABLE_AI_ALARM";
                    // When the lookup fails, lo1 is reset to the default, discarding anything the
                    // failed lookup wrote into it.
                    if (!ModbusTool.GetModbusCmd(io, ref p, chIndex, 1, ref hi1, ref lo1))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        // The mode write runs only after the enable write succeeds, and its code
                        // is then returned.
                        lo1 = (UInt16)(0x0140 + chIndex);
                    }
                    ec = ModFun.modWriteSingleCoil(io, ref p, lo1, true);
                    if (ec != 0)
                        break;

                    // hi1 and lo1 carry over into the second lookup. Only its failure branch moves
                    // lo1 to the mode coil 0x0150 + chIndex.
                    p = new CmdDebug("");
                    p.cmdType = 11;
                    p.cmdName = Var.CHStr(chIndex) + "AI_ALARM_MODE";
                    if (!ModbusTool.GetModbusCmd(io, ref p, chIndex, 1, ref hi1, ref lo1))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        lo1 = (UInt16)(0x0150 + chIndex);
                    }
                    // "L" sets the mode coil and any other type clears it. GetAI_ChAlarmMode reads
                    // this coil back as 2 (Latch) when set and 1 (Momentary) when clear.
                    if (alarmType == "L")
                        ec = ModFun.modWriteSingleCoil(io, ref p, lo1, true);
                    else
                        ec = ModFun.modWriteSingleCoil(io, ref p, lo1, false);
                    break;
                #endregion
            }

            return ec;

        }


        /// <summary>
        /// Reads a channel's alarm mode into AlarmMode as 0, 1 or 2, which index m as Disable,
        /// Momentary and Latch, and records that text as the description. An unknown protocol
        /// returns 0x0d.
        /// </summary>
        public static short GetAI_ChAlarmMode(CIO io, ref CmdDebug p, short chIndex, ref short AlarmMode)
        {
            short back = 0;
            short sTime = 0;
            short ec = 0;
            int idx = 10;
            string info = String.Empty;
            string[] m = { "Disable", "Momentary", "Latch" };
            string offlineMsg = String.Empty;
            string apiCode = System.String.Empty;

            p = new CmdDebug("");
            p.cmdType = 10;
            p.cmdName = Var.CHStr(chIndex) + "ALARM_MODE";
            switch (io.useProtocol)
            {
                #region AiS
                case -1:
                case 0:
                    {
                        string cmd = String.Empty;
                        string res = String.Empty;

                        if (io.module.moduleType == -1)
                        {
                            // {1:X} has no width, so below 16 channels it matches the one-digit
                            // form used by the other commands.
                            if (io.module.aiCh > 16)
                                cmd = String.Format("@{0:X2}RAC{1:X2}", io.netAddress, chIndex);
                            else
                                cmd = String.Format("@{0:X2}RAC{1:X}", io.netAddress, chIndex);
                        }

                        p.cmd = cmd;

                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            #region get alarm mode
                            idx = -1;
                            apiCode = String.Empty;
                            apiCode = "CH" + chIndex.ToString() + "_ALARM_MODE";

                            // With an offline list, a reply is synthesised from the stored entry,
                            // and a device reply replaces it when the module is online.
                            offlineMsg = io.GetCmd(apiCode, ref idx);
                            if (offlineMsg == String.Empty || idx < 0)
                            {
                                ec = 0x0f;
                            }
                            else if (idx >= 0)
                            {
                                string msg = Convert.ToChar(Convert.ToByte(offlineMsg.Substring(offlineMsg.Length - 3, 2), 16)).ToString();


                                // Position 2 is the first command letter after the two-character
                                // prefix, so "D" means disabled. M and L are searched anywhere in
                                // the text, with M checked first. Example: a stored entry
                                // beginning "40EAMC3" gives "!011".
                                if (offlineMsg.Substring(2, 1) == "D")
                                    res = "!010";
                                else if (offlineMsg.IndexOf("M") >= 0)
                                    res = "!011";
                                else if (offlineMsg.IndexOf("L") >= 0)
                                    res = "!012";
                            }

                            // This sets 0 only when the entry was found, so a missing entry keeps
                            // 0x0f. If no branch matched, res stays empty.
                            if (ec != 0x0f)
                                ec = 0;
                            #endregion

                        }

                        // Online, the device reply and result replace the synthesised ones.
                        if (!io.isOffline)
                        {
                            ec = io.doDCONCmd(p, ref back, cmd, ref res, ref sTime);

                        }


                        if (ec == 0)
                        {
                            p.responseTime = sTime;
                            p.rec = res;
                            if (res[0] == 0x21)
                            {
                                // Update Alarm Attributes
                                AlarmMode = Convert.ToInt16(res.Substring(3, 1), 16);

                                #region save code

                                // The stored entry is rewritten to the command that sets the mode
                                // just read, so the offline list follows the device. It keeps the
                                // "40" prefix and command-letter layout the check above reads.
                                // Example: channel 3, aiCh 8 and mode 1 give "40EAMC3" followed by
                                // the fixed tail.
                                if (io.hasOfflineCmdList && !io.module.remote8K)
                                {
                                    idx = -1;
                                    apiCode = String.Empty;
                                    apiCode = "CH" + chIndex.ToString() + "_ALARM_MODE";

                                    offlineMsg = io.GetCmd(apiCode, ref idx);
                                    if (AlarmMode == 0)
                                        offlineMsg = "40DAC" + chIndex.ToString(io.module.aiCh > 16 ? "X2" : "X") + "21F";
                                    else if (AlarmMode == 1)
                                        offlineMsg = "40EAMC" + chIndex.ToString(io.module.aiCh > 16 ? "X2" : "X") + "21F";
                                    else
                                        offlineMsg = "40EALC" + chIndex.ToString(io.module.aiCh > 16 ? "X2" : "X") + "21F";

                                    string back1 = io.UpdateCmd(ref idx, apiCode, offlineMsg);
                                    info = m[AlarmMode];
                                    io.UpdateDescr(ref io, apiCode, info);
                                    ec = 0;
                                }
                                #endregion

                                ec = 0;
                            }
                            else
                                ec = 0x0c;
                        }
                    }
                    break;
                #endregion

                #region MoPlus
                case 1:
                case 2:
                case 3:
                    // On Modbus the enable coil is read first, and the mode coil only when alarms
                    // are enabled.
                    short enableStatus = 0;
                    p = new CmdDebug("");
                    p.cmdType = 10;
                    p.cmdName = Var.CHStr(chIndex) + "AI_ALARM_ENABLE_STATUS";
                    UInt16 hi = 1;
                    // 0x0140 + chIndex is the enable coil that EnableAI_ChAlarmMode and
                    // DisableAI_ChAlarm write.
                    UInt16 lo = (UInt16)(0x0140 + chIndex);

                    byte[] coil = new byte[2];
                    string res1 = String.Empty;
                    if (!ModbusTool.GetModbusCmd(io, ref p, chIndex, 1, ref hi, ref lo))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                    }
                    // If this read fails, enableStatus stays 0, so the channel is treated as
                    // disabled and the failing ec is what gets returned.
                    ec = ModFun.modReadCoils(io, ref p, hi, lo, 1, 1, coil);
                    if (ec == 0)
                    {
                        enableStatus = coil[0];
                    }
                    info = Var.checksumStr[enableStatus];
                    io.UpdateDescr(ref io, p.cmdName, info);
                    // Disabled means mode 0. The mode description is cleared and the second read
                    // is skipped.
                    if (enableStatus == 0)
                    {
                        p.cmdName = Var.CHStr(chIndex) + "AI_ALARM_MODE";
                        AlarmMode = 0;
                        info = "";
                        io.UpdateDescr(ref io, p.cmdName, info);
                    }
                    else
                    {
                        p = new CmdDebug("");
                        p.cmdType = 10;
                        p.cmdName = Var.CHStr(chIndex) + "AI_ALARM_MODE";
                        hi = 1;
                        // 0x0150 + chIndex is the mode coil. The same two-byte buffer is reused.
                        lo = (UInt16)(0x0150 + chIndex);
                        if (!ModbusTool.GetModbusCmd(io, ref p, chIndex, 1, ref hi, ref lo))
                        {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");
                        }
                        ec = ModFun.modReadCoils(io, ref p, hi, lo, 1, 1, coil);
                        if (ec == 0)
                        {
                            // The +1 maps coil 0 to 1 (Momentary) and coil 1 to 2 (Latch). On a
                            // failed read, AlarmMode keeps the caller's value.
                            AlarmMode = (short)(coil[0] + 1);
                            info = m[AlarmMode];
                            io.UpdateDescr(ref io, p.cmdName, info);
                            ec = 0;
                        }
                    }
                    break;
                #endregion
                default:
                    ec = 0x0d;
                    break;
            }

            return ec;

        }

        /// <summary>
        /// Turns off the low (hilo 0) or high alarm of one channel, or all alarms when chIndex is
        /// -1. A hilo of -1 changes only the command name. An unknown protocol returns 0x0d.
        /// </summary>
        public static short DisableAI_Alarm(CIO io, ref CmdDebug p, short hilo, short chIndex)
        {
            short back = 0;
            short sTime = 0;
            short ec = 0;

            p.cmdType = 11;

            if (hilo == -1)
            {
                if (chIndex != -1)
                    p.cmdName = Var.CHStr(chIndex) + "DISABLE_AI_ALARM";
                else
                    p.cmdName = "DISABLE_AI_ALARM";
            }
            else
            {
                // Var.HiLoStr is indexed with hilo directly, so any value other than -1 must be a
                // valid index.
                if (chIndex != -1)
                    p.cmdName = Var.CHStr(chIndex) + Var.HiLoStr[hilo] + "DISABLE_AI_ALARM";
                else
                    p.cmdName = Var.HiLoStr[hilo] + "DISABLE_AI_ALARM";
            }
            switch (io.useProtocol)
            {
                #region AiS
                case -1:
                case 0:
                    #region alarm mode
                    if (io.module.moduleType == -1)
                    {
                        string cmd = String.Empty;
                        string res = String.Empty;
                        if (io.module.moduleType == -1)
                        {
                            // Examples at address 1: "@01DA" for all channels, "@01DLC2" for
                            // channel 2 low, "@01DHC2" for channel 2 high. Any hilo other than 0,
                            // including -1, selects DHC.
                            if (chIndex == -1)
                            {
                                cmd = String.Format("@{0:X2}DA", io.netAddress);
                            }
                            else
                            {
                                if (hilo == 0)
                                {
                                    cmd = String.Format("@{0:X2}DLC{1:X1}", io.netAddress, chIndex);
                                }
                                else
                                {
                                    cmd = String.Format("@{0:X2}DHC{1:X1}", io.netAddress, chIndex);
                                }
                            }

                        }

                        p.cmd = cmd;


                        // The whole-module command is stored under SET_ALARM_STATUS, and
                        // per-channel commands under CH{n}_LOW_ALARM or CH{n}_HIGH_ALARM.
                        // p.cmdName is changed to match, so p then reports the entry's name.
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            int idx = -1;
                            string cmd1 = cmd.Substring(3);//dataFormat
                            if (chIndex == -1)
                            {
                                io.SetCmd(ref idx, String.Format("{0:X2}", Convert.ToByte(cmd[0])), "SET_ALARM_STATUS", cmd1, ref res);
                                p.cmdName = "ALARM_STATUS";
                            }
                            else
                            {
                                string offlineCfgCode = "";
                                if (hilo == 0)
                                {
                                    offlineCfgCode = "CH" + chIndex + "_LOW_ALARM";
                                }
                                else
                                {
                                    offlineCfgCode = "CH" + chIndex + "_HIGH_ALARM";
                                }
                                io.SetCmd(ref idx, String.Format("{0:X2}", Convert.ToByte(cmd[0])), offlineCfgCode, cmd1, ref res);
                                p.cmdName = offlineCfgCode;
                            }
                            if (idx < 0)
                                ec = 0x0f;//command index error
                            else
                                ec = 0;
                        }

                        if (!io.isOffline)
                        {
                            ec = io.doDCONCmd(p, ref back, p.cmd, ref res, ref sTime);

                        }


                        if (ec == 0)
                        {
                            p.responseTime = sTime;
                            p.rec = res;
                            if (res[0] == 0x21)
                            {
                                ec = 0;
                            }
                            else
                                ec = 0x0c;
                        }
                    }

                    #endregion


                    break;
                #endregion

                #region MoPlus
                case 1:
                case 2:
                case 3:

                    // Function 5 is the Modbus write-single-coil code. With the 00 00 value
                    // written below, it switches the coil off.
                    UInt16 hi = (UInt16)(0x0005);
                    UInt16 lo = 0x0000;
                    string res1 = String.Empty;

                    if (!ModbusTool.GetModbusCmd(io, ref p, chIndex, 1, ref hi, ref lo))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                       
                        // Fallback coils: 7005 uses 0x0148 + ch for low and 0x0140 + ch for high;
                        // Z2026/ZT-2026 use 0x0260 + ch for low and 0x0240 + ch for high; all
                        // others use 0x0105. A hilo of -1 takes the high address.
                        if (io.module.ID == "7005")
                        {

                            if (hilo == 0) lo = (UInt16)(0x0148 + chIndex);
                            else lo = (UInt16)(0x0140 + chIndex);

                        }
                        else if (io.module.ID == "Z2026" || io.module.ID == "ZT-2026")
                        {
                            if (hilo == 0) lo = (UInt16)(0x0260 + chIndex);
                            else lo = (UInt16)(0x0240 + chIndex);

                        }
                        else
                        {
                            lo = (UInt16)(0x0105);

                        }

                        #region Disable alarm coil
                        // lo/256 and lo%256 give the address's high and low bytes. Example:
                        // netAddress 1, module 7005, hilo 0 and channel 2 give lo 0x014A and the
                        // frame "01 05 01 4A 00 00".
                        p.cmd = String.Format("{0:X2} {1:X2} {2:X2} {3:X2} 00 00", io.netAddress, hi, lo / 256, lo % 256);
                        byte[] sendMsg = Protocol.ModbusStrToByte(p.cmd);
                        byte[] res = new byte[1024];
                        short b = 0;
                        ec = io.doModbusCmd(p, (short)sendMsg.Length, sendMsg, ref b, res, ref sTime);
                        #endregion 

                        if (ec == 0)
                        {
                            p.responseTime = sTime;
                            p.rec = Protocol.ModbusByteToStr(res, b);
                            ec = 0;
                        }
                        else
                        {
                            p.responseTime = sTime;
                            p.rec = Protocol.ModbusByteToStr(res, b);
                        }
                    }
                    else
                    {
                        // When the lookup succeeds, the coil at the returned lo is cleared through
                        // ModFun instead of a hand-built frame.
                        ec = ModFun.modWriteSingleCoil(io, ref p, lo, false);
                        if (ec == 0)
                        {
                            ec = 0;
                        }
                    }

                    break;
                #endregion
                default:
                    ec = 0x0d;
                    break;
            }

            return ec;

        }
    }
}
