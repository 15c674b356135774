/*
 * Reads and writes analog-input alarm settings on I/O modules: PIR output trigger options, the PIR
 * alarm-on state, alarm latches and simple high/low alarm limits. Each method first fills the
 * shared CmdDebug with a command type and name. It then branches on io.useProtocol. Values below 1
 * build ASCII DCON strings and send them through io.doDCONCmd, while 1 to 3 take register
 * addresses from ModbusTable.GetModbus and access coils or registers through ModFun. A DCON reply
 * that does not start with '!' gives 12, an unhandled protocol gives 13, and modules with an
 * offline command list have their stored commands read or rewritten on the DCON paths.
 */
using System;

namespace LANNOTRA
{
    public static partial class AIProtocol
    {
        /************************************************************
        /***PIR_OutputTrigOption
        /***Bit2:Bit1 ->PIR 输出继电器0的触发方式
        /***Bit4:Bit3 ->PIR 输出继电器1的触发方式
        /***触发方式:0->由命令设定,PIR 功能没有作用
        /***		  1->由PIR 触发继电器产生输出,
        /***		  2->由温度警报触发继电器产生输出,
        /***		  3->由命令或是PIR 触发继电器产生输出
        /***Bit7:Bit6:Bit5 保留
        /***Bit0 -> Buzzer 是否由PIR 来触发
        /***Buzzer 是否由PIR 来触发 0->停用,1->启用
        ************************************************************/
        public static short GetPIR_OutputTrigOption(LANNOTRA.CIO io,ref LANNOTRA.CmdDebug p, ref short buzzerEn, ref short relay0, ref short relay1)
        {
            // W_Channel is filled by doDCONCmd and is the value copied into p.responseTime after a
            // successful exchange.
            short W_Channel = 0;
            short RespTime = 0;
            short ret = 0;
            int getcmdId = -1;
            string tStr;
            string ss = "";
            // The decoded numbers index these arrays directly, so buzzerEn must be 0 or 1 and each
            // relay mode 0 to 3.
            string[] BuzzerModeStr ={ "Disabled", "Enabled" };
            string[] PirStr ={ "By Command", "By PIR", "By Temperature Alarm", "By Command or PIR" };
            // Var.toBinary spreads the eight bits of the option byte over buf, one per element,
            // which the decoding below adds up again per field.
            byte[] buf = new byte[8];
            // cmdType is 10 here, as in GetSimpleAI_AlarmLimit; SetSimpleAI_AlarmLimit uses 11,
            // ClearAI_AlarmLatch 20 and GetPIR_High_AlarmON -1.
            p.cmdType = 10;
            p.cmdName = "PIR_OUTPUT_OPTION";
            short dat = 0;
            // Any useProtocol below 1 takes the DCON path and everything else is treated as
            // Modbus, so this method never returns 13.
            if (io.useProtocol < 1) // DCON
            {
                string modws2 = "";
                string recString = "";
                // The read command is only built for moduleType -1; for other types p.cmd stays
                // empty.
                if (io.module.moduleType == (short)-1)
                {
                    // "$" is followed by the two-digit hex address, e.g. netAddress 0x05 gives
                    // "$05LCAC0".
                    modws2 = string.Format("${0:X2}LCAC0", io.netAddress);
                }
                p.cmd = modws2;

                // When the module is offline nothing is sent, ret stays 0 and recString stays
                // empty, so the length check below skips parsing and the ref outputs keep their
                // incoming values.
                if (!io.isOffline)
                    ret = io.doDCONCmd(p, ref RespTime, p.cmd, ref recString, ref W_Channel);
                if (ret == 0 && recString.Length > 0)
                {
                    p.responseTime = W_Channel;
                    p.rec = recString;
                    if (p.rec[0] == '!')
                    {
                        
                        // The reply is '!' plus two address characters, so the option byte is the
                        // hex pair starting at index 3, e.g. "!011B" gives 0x1B.
                        dat = Convert.ToByte(p.rec.Substring(3, 2),16);
                        getcmdId = -1;
                        // The reply body is stored as the PIR_OUTPUT_OPTION command, so the
                        // offline command list mirrors the module's current setting; "24" is the
                        // hex code of the leading '$'.
                        string inicmd = p.rec.Substring(3);
                        tStr = "24LCAC0" + inicmd + "21F";
                        io.UpdateCmd(ref getcmdId, "PIR_OUTPUT_OPTION", tStr);
                        // Worked example with the bit layout above: option byte 0x1B (bits 0, 1, 3
                        // and 4 set) gives buzzerEn 1, relay0 = 1 + 0*2 = 1 ("By PIR") and relay1
                        // = 1 + 1*2 = 3 ("By Command or PIR").
                        Var.toBinary((ushort)dat, 8, buf);
                        buzzerEn = (short)buf[0];
                        relay0 = (short)(buf[1] + buf[2] * 2);
                        relay1 = (short)(buf[3] + buf[4] * 2);
                        
                        ss = string.Format("Buzzer [{0}], Relay0 Output [{1}], Relay1 Output [{2}] ", BuzzerModeStr[buzzerEn], PirStr[relay0], PirStr[relay1]);
                        io.UpdateDescr(ref io, "PIR_OUTPUT_OPTION", ss);
                        ret = 0;
                    }
                    else
                        ret = 12;
                }
            }
            else // V2 Modbus
            {
                // GetModbus may replace the slave address and the coil or register number through
                // its ref arguments; when it returns false the name is logged and the defaults set
                // before each lookup are used.
                ushort Address = 1;
                byte[] BuzzList = new byte[8];
                uint k = (ushort)dat;
                Var.toBinary(k, 8, BuzzList);
                ushort rw_address = 0x116;
                byte[] batch_reg_b = new byte[1];

                //BuzzerEn
                {
                    rw_address = 0x116;
                    p.cmdName = "PIR_BUZZER_MODE";
                    if (ModbusTable.GetModbus(io, ref p, ref Address, ref rw_address) == false)
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                    // One coil is read into batch_reg_b and its first byte, 0 or 1, becomes
                    // buzzerEn. Each later read overwrites ret, so the method returns the status
                    // of the DO1 read.
                    ret = ModFun.modReadCoils(io, ref p, Address, rw_address, 1, 1, batch_reg_b);
                    buzzerEn = batch_reg_b[0];
                    string ws = ws = BuzzerModeStr[buzzerEn];
                    io.UpdateDescr(ref io, p.cmdName, ws);
                }

                //DO0
                {
                    // rw_address is reset before each lookup because the previous GetModbus call
                    // may have changed it.
                    rw_address = 0x209;
                    ushort reg = 0;
                    p.cmdName = "PIR_DO_0_OPTION";
                    if (ModbusTable.GetModbus(io, ref p, ref Address, ref rw_address) == false)
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                    }
                     // The relay mode is a holding register; if the read fails relay0 keeps the
                     // caller's value, which then indexes PirStr for the description.
                     ret = ModFun.modReadInt(io, ref p, Address, rw_address, ref reg);
                    if (ret == 0)
                    {
                        relay0 = (short)reg;
                    }
                    string ws = ws = PirStr[relay0];
                    io.UpdateDescr(ref io, p.cmdName, ws);
                }

                //DO1
                {
                    rw_address = 0x20A;
                    ushort reg = 0;
                    p.cmdName = "PIR_DO_1_OPTION";
                    if (ModbusTable.GetModbus(io, ref p, ref Address, ref rw_address) == false)
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                    }
                    // Same as DO0, with register 0x20A feeding relay1.
                    ret = ModFun.modReadInt(io, ref p, Address, rw_address, ref reg);
                    if (ret == 0)
                    {
                        relay1 = (short)reg;
                    }
                    string ws = ws = PirStr[relay1];
                    io.UpdateDescr(ref io, p.cmdName, ws);
                }

                // Only the Modbus path pushes the values read into SetPIR_OutputTrigOption on the
                // first update; the DCON path instead rewrites the stored PIR_OUTPUT_OPTION
                // command directly.
                if (!io.hasFinishFirstUpdate)
                {
                    CmdDebug P = new CmdDebug("SET");
                    P.needUpdateSetCmd = true;
                    SetPIR_OutputTrigOption(io, ref P, buzzerEn, relay0, relay1);
                    P.needUpdateSetCmd = false;
                }
            }
           // 0 on success, 12 for a DCON reply not starting with '!', otherwise the status of the
           // last Modbus read.
           return ret;
        }

        public static short GetPIR_High_AlarmON(CIO io, ref CmdDebug p, ref short alarmON)
        {
            short W_Channel = 0;
            short RespTime = 0;
            short ret = 0;
            p.cmdType = -1;
            p.cmdName = "PIR_ALARM_ON";
            // Protocols -1 and 0 share the DCON command; 1, 2 and 3 all use the same Modbus coil
            // read.
            switch (io.useProtocol)
            {
                case -1: //pascal  
                case 0: //DCON
                    string commandStr = "";
                    string recString = "";
                    if (io.module.moduleType == (short)-1)
                        commandStr = string.Format("@{0:X2}RAO", io.netAddress);
                    p.cmd = commandStr;
                    // With an offline command list on a module that is not remote8K, the canned
                    // reply "!010000" is preset, which decodes to alarmON 0. An online module then
                    // replaces it with the real reply from doDCONCmd.
                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        recString = "!010000";
                        ret = 0;
                    }
                    if (!io.isOffline)
                        ret = io.doDCONCmd(p, ref RespTime, p.cmd, ref recString, ref W_Channel);
                    if (ret == 0)
                    {
                        p.responseTime = W_Channel;
                        p.rec = recString;
                        if (p.rec[0] == '!')
                        {
                            alarmON = Convert.ToInt16(p.rec.Substring(3, 2), 16);//High limit alarm value for ith channel
                            ret = 0;
                        }
                        else
                            ret = 12;
                    }
                    break;

                case 1:
                case 2:
                case 3:
                    p.cmdType = -1;
                    p.cmdName = "PIR_ALARM_ON";
                    ushort Address = 1;
                    ushort rw_address = 0x130;
                    byte[] rw_byte = new byte[2];
                    // An offline Modbus module reports 0 without consulting the register table.
                    if (io.isOffline)
                    {
                        alarmON = 0;
                        ret = 0;
                        break;
                    }
                    if (ModbusTable.GetModbus(io, ref p, ref Address, ref rw_address) == false)
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                    // One coil is read into a two-byte buffer, and only byte 0 is used as the
                    // alarm state.
                    ret = ModFun.modReadCoils(io, ref p, Address, rw_address, 1, 1, rw_byte);
                    if (ret == 0)
                    {
                        alarmON = rw_byte[0];
                    }

                    break;
                default:
                    ret = 13;
                    break;
            }
            return ret;
        }

        /// <summary>
        /// Clears alarm latches. chIndex -1 means every channel; otherwise hilo 0 picks the low
        /// alarm and any other value the high alarm of channel chIndex. DCON sends one command,
        /// while Modbus writes true to one or more coils. Returns 0, 12 for a reply not starting
        /// with '!', or 13 for an unknown protocol.
        /// </summary>
        public static short ClearAI_AlarmLatch(CIO io, ref CmdDebug p, short hilo, short chIndex)
        {
            short W_Channel = 0;
            short RespTime = 0;
            short ret = 0;
            p.cmdType = 20;
            // hilo indexes Var.HiLoStr here, so it must be a valid index there even though the
            // command code below only compares it with 0.
            if (chIndex == -1)
                p.cmdName = "ALARM_LATCH";
            else
                p.cmdName = Var.CHStr(chIndex) + Var.HiLoStr[hilo] + "ALARM_LATCH";
            switch (io.useProtocol)
            {
                case -1: //pascal  
                case 0: //DCON
                    // Only moduleType -1 builds and sends a command; for other types the DCON case
                    // does nothing and returns 0.
                    if (io.module.moduleType == (short)-1)
                    {
                        string cmd = "";
                        string recString = "";
                        // For IDs containing these PIR names chIndex is forced to 0, so even an
                        // every-channel request sends the single-channel clear for channel 0.
                        if ((io.module.ID.IndexOf("PIR130") >= 0) || (io.module.ID.IndexOf("PIR230") >= 0) || (io.module.ID.IndexOf("PIR131") >= 0) || (io.module.ID.IndexOf("PIR231") >= 0))
                            chIndex = 0;
                        if (io.module.moduleType == (short)-1)
                        {
                            if (chIndex == -1)
                                cmd = string.Format("@{0:X2}CA", io.netAddress);
                            else if (hilo == 0)
                            {
                                // Modules with more than 16 AI channels need two hex digits. E.g.
                                // netAddress 1, low alarm, chIndex 3 on an 8-channel module gives
                                // "@01CLC3", and channel 20 on a 24-channel module gives
                                // "@01CLC14".
                                if (io.module.aiCh > 16)
                                    cmd = string.Format("@{0:X2}CLC{1:X2}", io.netAddress, chIndex);
                                else
                                    cmd = string.Format("@{0:X2}CLC{1:X1}", io.netAddress, chIndex);
                            }
                            else
                            {
                                if (io.module.aiCh > 16)
                                    cmd = string.Format("@{0:X2}CHC{1:X2}", io.netAddress, chIndex);
                                else
                                    cmd = string.Format("@{0:X2}CHC{1:X1}", io.netAddress, chIndex);
                            }
                        }
                        p.cmd = cmd;
                        if (io.isOffline)
                        {
                            // Offline, nothing is sent and the canned "!01" stands as the reply
                            // with ret 0.
                            recString = "!01";
                            ret = 0;
                        }
                        else
                        {
                            ret = io.doDCONCmd(p, ref RespTime, p.cmd, ref recString, ref W_Channel);
                            if (ret == 0)
                            {
                                p.responseTime = W_Channel;
                                p.rec = recString;
                                if (p.rec[0] != '!')
                                    ret = 12;
                            }
                        }
                    }

                    break;
                case 1:
                case 2:
                case 3:
                    // rw_address 0 is only a start value; the lookup replaces it, or the
                    // module-specific coil base below does when the lookup fails.
                    ushort Address = 5;
                    ushort rw_address = 0x0000;
                    bool allChannels = false;
                    // When the table knows the command, its coil is used and allChannels stays
                    // false, so only that one coil is written even for chIndex -1.
                    if (ModbusTable.GetModbus(io, ref p, ref Address, ref rw_address) == false)
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        // Every channel (-1) starts at channel 0's coil; the other channels'
                        // coils are written after it below.
                        allChannels = chIndex == -1;
                        if (allChannels)
                            chIndex = 0;
                        if (io.module.ID == "7026")
                        {
                            if (hilo == 0)
                            {
                                // Worked example: a 7026 with hilo 0 and chIndex 2 clears coil 416
                                // + 2 = 418; with hilo 1 it would be 384 + 2 = 386.
                                rw_address = (ushort)(416 + chIndex);
                            }
                            else
                            {
                                rw_address = (ushort)(384 + chIndex);
                            }
                        }
                        else if (io.module.ID == "Z2026" || io.module.ID == "ZT-2026")
                        {
                            if (hilo == 0)
                            {
                                rw_address = (ushort)(736 + chIndex);
                            }
                            else
                            {
                                rw_address = (ushort)(704 + chIndex);
                            }
                        }
                        else if (io.module.ID == "tAD4P2C2" || io.module.ID == "7002" || io.module.ID == "7005" || io.module.ID.IndexOf("DL303") >= 0 || io.module.ID.IndexOf("DL302") >= 0 || io.module.ID.IndexOf("DL301") >= 0 || io.module.ID == "XV308" || io.module.ID == "XV310" || io.module.ID.IndexOf("CL203") >= 0)
                        {
                            if (hilo == 0)
                            {
                                rw_address = (ushort)(288 + chIndex);
                            }
                            else
                            {
                                rw_address = (ushort)(304 + chIndex);
                            }
                        }
                        else if (io.module.ID.IndexOf("CL212") >= 0)
                        {
                            if (hilo == 0)
                            {
                                rw_address = (ushort)(290 + chIndex);
                            }
                            else
                            {
                                rw_address = (ushort)(304 + chIndex);
                            }
                        }
                        else
                        {
                            // Modules not listed use the single coil 0x0107, which the loop below
                            // leaves alone even for an every-channel request.
                            rw_address = 0x0107;
                        }
                    }
                    // The latch is cleared by writing true to the chosen coil. For every channel
                    // on a module with a coil per channel, the coils of the other AI channels follow.
                    ret = ModFun.modWriteSingleCoil(io, ref p, rw_address, true);
                    // The loop stops at the first failed write, which ret then reports. E.g. the
                    // low alarm for every channel of an 8-channel Z2026 writes coils 736 through
                    // 743.
                    for (short ch = 1; allChannels && rw_address != 0x0107 && ch < io.module.aiCh && ret == 0; ch++)
                        ret = ModFun.modWriteSingleCoil(io, ref p, (ushort)(rw_address + ch), true);
                    break;
                default:
                    ret = 13;
                    break;
            }
            return ret;
        }

        /// <summary>
        /// Writes a high (HiLo non-zero) or low (HiLo 0) alarm limit, module-wide for chIndex -1 or
        /// for one channel. DCON takes limit in display units and formats it with a decimal count
        /// chosen from rangeCode. Modbus takes it in units scaled by Var.gMEnginSize and writes it
        /// as a short. Returns 0, 4 when no format fits the decimal count, 12, 13, or 15 when an
        /// offline command cannot be stored.
        /// </summary>
        public static short SetSimpleAI_AlarmLimit(CIO io, ref CmdDebug p, short chIndex, short rangeCode, short HiLo, float limit)
        {
            short W_Channel = 0;
            short RespTime = 0;
            short ret = 0;
            short wDecimalPointIndex = 0;
            p.cmdType = 11;
            if (chIndex == -1)
                p.cmdName = Var.HiLoStr[HiLo] + "ALARM_LIMIT";
            else
                p.cmdName = Var.CHStr(chIndex) + Var.HiLoStr[HiLo] + "ALARM_LIMIT";
            if (io.useProtocol < 1) // DCON
            {
                // Range 255 has no table bounds. For other codes only the side being set is
                // clamped: a low limit below gTypeMin[rangeCode] is raised to it, while a low
                // limit above the maximum is left as is.
                if (rangeCode != 255)
                {
                    if (HiLo == 0)
                    {
                        if (limit < Var.gTypeMin[rangeCode])
                            limit = (float)Var.gTypeMin[rangeCode];
                    }
                    else
                    {
                        if (limit > Var.gTypeMax[rangeCode])
                            limit = (float)Var.gTypeMax[rangeCode];
                    }
                }
                if (rangeCode == 255)
                {
                    float decmalDot = 0;
                    if (limit >= 0)
                        decmalDot = limit;
                    else
                        decmalDot = (-1) * limit;
                    if (decmalDot >= 0 && decmalDot < 10)
                        wDecimalPointIndex = (short)4;
                    else if (decmalDot >= 10 && decmalDot < 100)
                        wDecimalPointIndex = (short)3;
                    else if (decmalDot >= 100 && decmalDot < 1000)
                        wDecimalPointIndex = (short)2;
                    else if (decmalDot >= 1000 && decmalDot < 10000)
                        wDecimalPointIndex = (short)1;
                    else if (decmalDot >= 10000 && decmalDot < 20000)
                        wDecimalPointIndex = (short)0;
                    // For range 255 the decimal count is the one GetSimpleAI_AlarmLimit last
                    // recorded for this channel (slot 0 when module-wide), and it can be -1 when
                    // that reply had no separator. The entry must already exist, since nothing
                    // here creates it.
                    wDecimalPointIndex = io.module.alarmDotPoint[chIndex == -1 ? 0 : (int)chIndex].wPoint;
                }
                else if (rangeCode == 254)
                {
                    // Range 254 is always sent as a whole number.
                    wDecimalPointIndex = 0;
                }
                else
                {
                    // Maps each known range code to its digits after the decimal point; unlisted
                    // codes such as 25 keep 0 and are sent as whole numbers.
                    switch (rangeCode)
                    {
                        case 0:
                            {
                                wDecimalPointIndex = 3;
                            } break;
                        case 1:
                            {
                                wDecimalPointIndex = 3;
                            } break;
                        case 2:
                            {
                                wDecimalPointIndex = 2;
                            } break;
                        case 3:
                            {
                                wDecimalPointIndex = 2;
                            } break;
                        case 4:
                            {
                                wDecimalPointIndex = 4;
                            } break;
                        case 5:
                            {
                                wDecimalPointIndex = 4;
                            } break;
                        case 6:
                            {
                                wDecimalPointIndex = 3;
                            } break;
                        case 7:
                            {
                                wDecimalPointIndex = 3;
                            } break;
                        case 8:
                            {
                                wDecimalPointIndex = 3;
                            } break;
                        case 9:
                            {
                                wDecimalPointIndex = 4;
                            } break;
                        case 10:
                            {
                                wDecimalPointIndex = 4;
                            } break;
                        case 11:
                            {
                                wDecimalPointIndex = 2;
                            } break;
                        case 12:
                            {
                                wDecimalPointIndex = 2;
                            } break;
                        case 13:
                            {
                                wDecimalPointIndex = 3;
                            } break;
                        case 14:
                            {
                                wDecimalPointIndex = 2;
                            } break;
                        case 15:
                            {
                                wDecimalPointIndex = 1;
                            } break;
                        case 16:
                            {
                                wDecimalPointIndex = 2;
                            } break;
                        case 17:
                            {
                                wDecimalPointIndex = 1;
                            } break;
                        case 18:
                            {
                                wDecimalPointIndex = 1;
                            } break;
                        case 19:
                            {
                                wDecimalPointIndex = 1;
                            } break;
                        case 20:
                            {
                                wDecimalPointIndex = 1;
                            } break;
                        case 21:
                            {
                                wDecimalPointIndex = 1;
                            } break;
                        case 22:
                            {
                                wDecimalPointIndex = 1;
                            } break;
                        case 23:
                            {
                                wDecimalPointIndex = 1;
                            } break;
                        case 24:
                            {
                                wDecimalPointIndex = 1;
                            } break;
                        case 26:
                            {
                                wDecimalPointIndex = 3;
                            } break;
                        case 32:
                        case 33:
                        case 34:
                        case 35:
                        case 36:
                        case 37:
                        case 38:
                        case 39:
                        case 40:
                        case 41:
                        case 42:
                        case 43:
                        case 44:
                        case 45:
                        case 96:
                        case 97:
                        case 98:
                        case 99:
                        case 100:
                        case 101:
                        case 102:
                        case 103:
                        case 104:
                        case 105:
                        case 106:
                        case 107:
                        case 108:
                        case 112:
                        case 113:
                        case 114:
                        case 115:
                        case 116:
                        case 117:
                        case 118:
                        case 119:
                            {
                                wDecimalPointIndex = 2;
                            } break;

                        default:
                            break;
                    }

                }
            }
            else
            {
                // Range 7 on Modbus uses fixed bounds of 4000 to 20000: a low limit under 4000
                // becomes 4000, and a high limit outside that span becomes 20000.
                if (rangeCode == 7)
                {
                    if (HiLo == 0)
                    {
                        if (limit < 4000)
                            limit = 4000.0F;
                    }
                    else
                    {
                        if (limit < 4000)
                            limit = 20000.0F;
                        else if (limit > 20000)
                            limit = 20000.0F;
                    }
                }
                else if (rangeCode != 255)
                {
                    // Other ranges compare against the table bounds multiplied by Var.gMEnginSize,
                    // the factor GetSimpleAI_AlarmLimit divides by for its description. E.g. with
                    // gTypeMax 10 and a factor of 1000, a high limit of 12000 is cut to 10000.
                    if (HiLo == 0)
                    {
                        if (limit < (Var.gTypeMin[rangeCode] * Var.gMEnginSize[rangeCode]))
                            limit = Var.gTypeMin[rangeCode] * Var.gMEnginSize[rangeCode];
                    }
                    else
                    {
                        if (limit > (Var.gTypeMax[rangeCode] * Var.gMEnginSize[rangeCode]))
                            limit = Var.gTypeMax[rangeCode] * Var.gMEnginSize[rangeCode];
                    }
                }
            }

            // command send
            switch (io.useProtocol)
            {
                case -1: //pascal  
                case 0: //DCON
                    if (io.module.moduleType == (short)-1)
                    {
                        string cmd = "";
                        string recstr = "";

                        if (io.module.moduleType == (short)-1)
                        {
                            // Each case passes Utility.Float2Str integer and decimal digit counts
                            // that sum to five and writes the sign itself from the limit's sign.
                            // Index -1 uses a six-digit zero-padded whole-number form instead.
                            switch (wDecimalPointIndex)
                            {
                                case -1:
                                    cmd = string.Format("+{0:000000}", limit);
                                    break;
                                case 0:
                                    if (limit >= 0)
                                        cmd = string.Format("+{0}", Utility.Float2Str(limit, 5, 0));
                                    else
                                        cmd = string.Format("-{0}", Utility.Float2Str(Math.Abs(limit), 5, 0));
                                    break;
                                case 1:
                                    if (limit >= 0)
                                        cmd = string.Format("+{0}", Utility.Float2Str(limit, 4, 1));
                                    else
                                        cmd = string.Format("-{0}", Utility.Float2Str(Math.Abs(limit), 4, 1));
                                    break;
                                case 2:
                                    if (limit >= 0)
                                        cmd = string.Format("+{0}", Utility.Float2Str(limit, 3, 2));
                                    else
                                        cmd = string.Format("-{0}", Utility.Float2Str((Math.Abs(limit)), 3, 2));
                                    break;
                                case 3:
                                    if (limit >= 0)
                                        cmd = string.Format("+{0}", Utility.Float2Str(limit, 2, 3));
                                    else
                                        cmd = string.Format("-{0}", Utility.Float2Str((Math.Abs(limit)), 2, 3));
                                    break;
                                case 4:
                                    if (limit >= 0)
                                        cmd = string.Format("+{0}", Utility.Float2Str(limit, 1, 4));
                                    else
                                        cmd = string.Format("-{0}", Utility.Float2Str((Math.Abs(limit)), 1, 4));
                                    break;
                                default:
                                    // Any other decimal count, such as a recorded value outside -1
                                    // to 4, returns 4 before anything is stored or sent.
                                    return 4;
                            }
                            // A chIndex of -1 sets the module-wide limit with no channel suffix.
                            // Otherwise modules with more than 16 AI channels get a two-digit hex
                            // channel, and others get the low four bits as one hex digit.
                            if (chIndex == -1)
                            {
                                if (HiLo == 0)
                                    cmd = string.Format("@{0:X2}LO{1}", io.netAddress, cmd);
                                else
                                    cmd = string.Format("@{0:X2}HI{1}", io.netAddress, cmd);
                            }
                            else
                            {
                                // E.g. netAddress 1, HiLo 1 and chIndex 2 on an 8-channel module
                                // give "@01HI", then the signed value, then "C2".
                                if (HiLo == 0)
                                    cmd = string.Format("@{0:X2}LO{1}C{2}", io.netAddress, cmd, io.module.aiCh > 16 ? chIndex.ToString("X2") : (chIndex & (int)(0xf)).ToString("X"));
                                else
                                    cmd = string.Format("@{0:X2}HI{1}C{2}", io.netAddress, cmd, io.module.aiCh > 16 ? chIndex.ToString("X2") : (chIndex & (int)(0xf)).ToString("X"));
                            }
                        }
                        p.cmd = cmd;
                        // With an offline command list the command is stored first. The text after
                        // "@AA" is saved under the name built below, keyed by "40", the hex code
                        // of the leading '@'. A negative id from SetCmd gives 15.
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            int condid = -1;
                            string temcmd = "";
                                temcmd = cmd.Substring(3);
                            string tStr = "";
                            if (chIndex == -1)
                            {
                                if (HiLo == 0)
                                    tStr = "SET_LOW_ALARM_LIMIT";
                                else
                                    tStr = "SET_HIGH_ALARM_LIMIT";
                            }
                            else
                            {
                                if (HiLo == 0)
                                    tStr = string.Format("CH{0}_LOW_ALARM_LIMIT", chIndex);
                                else
                                    tStr = string.Format("CH{0}_HIGH_ALARM_LIMIT", chIndex);
                            }

                            io.SetCmd(ref condid, string.Format("{0:X2}", Convert.ToByte(cmd[0])), tStr, temcmd, ref recstr);
                            if (condid < 0)
                                ret = 15;
                            else
                                ret = 0;
                        }
                        // An online module still gets the real exchange, whose status replaces the
                        // result of storing the offline command.
                        if (!io.isOffline)
                            ret = io.doDCONCmd(p, ref RespTime, p.cmd, ref recstr, ref W_Channel);
                        if (ret == 0)
                        {
                            p.responseTime = W_Channel;
                            p.rec = recstr;
                            if (p.rec[0] != '!')
                                ret = 12;
                        }
                    }
                    break;

                case 1:
                case 2:
                case 3:
                    ushort Address = 0;
                    ushort rw_address = 0;

                    // Without a table entry the register is 0xE0 (low) or 0xE1 (high) module-wide,
                    // or 0xE8 + chIndex for a channel's low limit and 0xE0 + chIndex for its high
                    // limit. E.g. channel 3 high writes 0xE3.
                    if (ModbusTable.GetModbus(io, ref p, ref Address, ref rw_address) == false)
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        if (chIndex == -1)
                        {
                            if (HiLo == 0)
                                rw_address = (ushort)0xe0;
                            else
                                rw_address = (ushort)0xe1;
                        }
                        else
                        {
                            if (HiLo == 0)
                                rw_address = (ushort)(0xe8 + chIndex);
                            else
                                rw_address = (ushort)(0xe0 + chIndex);
                        }
                    }
                    // The float is cast to short, dropping the fraction, so the caller passes the
                    // already-scaled value; e.g. 1250.7 is written as 1250.
                    ret = ModFun.modWriteInt(io, ref p, rw_address, (short)limit);
                    Document.TLog("TYPE", string.Format("Set CH {0}, Limit Cmd {1}", chIndex, p.cmd));
                    Document.TLog("TYPE", string.Format("Set CH {0}, Limit {1}", chIndex, (short)limit));
                    break;
                default:
                    ret = 13;
                    break;
            }

            return ret;
        }

        /// <summary>
        /// Reads a high or low alarm limit into limit, module-wide when chIndex is -1. DCON parses
        /// the reply and records in io.module.alarmDotPoint how many digits follow its separator,
        /// the count SetSimpleAI_AlarmLimit uses for range 255. Modbus reads a 16-bit register, or
        /// 32 bits for DLW1100 channels from 10 up. Returns 0, 12, or 15 when the offline list has
        /// no stored command.
        /// </summary>
        public static short GetSimpleAI_AlarmLimit(CIO io, ref CmdDebug p, short chIndex, short HiLo, ref float limit)
        {
            short W_Channel = 0;
            short RespTime = 0;
            short ret = 0;
            int getcmdId = -1;
            string buf = "";
            string recstr = "";
            string value = "";
            p.cmdType = 10;
            if (chIndex == -1)
                p.cmdName = Var.HiLoStr[HiLo] + "ALARM_LIMIT";
            else
                p.cmdName = Var.CHStr(chIndex) + Var.HiLoStr[HiLo] + "ALARM_LIMIT";
            if (io.useProtocol < 1) // DCON
            {
                string cmd = "";
                if (io.module.moduleType == (short)-1)
                {
                    // E.g. netAddress 0x0A with HiLo 0 gives "@0ARL" module-wide, or "@0ARLC3" for
                    // channel 3 on a module with at most 16 channels.
                    if (chIndex == -1)
                    {
                        if (HiLo == 0)
                            cmd = string.Format("@{0:X2}RL", io.netAddress);
                        else
                            cmd = string.Format("@{0:X2}RH", io.netAddress);
                    }
                    else
                    {
                        String chStr = chIndex.ToString("X");
                        if (io.module.aiCh > 16)
                            chStr = chIndex.ToString("X2");
                        if (HiLo == 0)
                            cmd = string.Format("@{0:X2}RLC{1}", io.netAddress, chStr);
                        else
                            cmd = string.Format("@{0:X2}RHC{1}", io.netAddress, chStr);
                    }
                }

                p.cmd = cmd;
                // With an offline command list, a reply is rebuilt from the stored set command in
                // the layout this method writes below. "40HI+12.500C221F" yields '!' from the hex
                // pair "21" three characters from the end and "+12.500" from the seven characters
                // after the prefix. For netAddress 1 the reply is "!01+12.500".
                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                    int matchId = -1;
                    string tStr = "";
                    if (chIndex == -1)
                    {
                        if (HiLo == 0)
                            tStr = "SET_LOW_ALARM_LIMIT";
                        else
                            tStr = "SET_HIGH_ALARM_LIMIT";
                    }
                    else
                    {
                        if (HiLo == 0)
                            tStr = "CH" + chIndex.ToString() + "_LOW_ALARM_LIMIT";
                        else
                            tStr = "CH" + chIndex.ToString() + "_HIGH_ALARM_LIMIT";
                    }
                    value = io.GetCmd(tStr, ref matchId);
                    if (value == string.Empty || matchId < 0)
                        ret = 15;
                    else
                    {
                        string addsss, limits;
                        addsss = Convert.ToChar(Convert.ToByte(value.Substring(value.Length - 3, 2), 16)).ToString();
                        limits = value.Substring(4, 7);
                        recstr = string.Format("{0}{1:X2}{2}", addsss, io.netAddress, limits);
                        ret = 0;
                    }
                }
                //offline cmd should still send to active them
                if (!io.isOffline)
                    ret = io.doDCONCmd(p, ref RespTime, p.cmd, ref recstr, ref W_Channel);
                if (ret == 0)
                {
                    p.responseTime = W_Channel;
                    p.rec = recstr;
                    if (recstr[0] == '!')
                    {
                        // Parsing uses Var.provider, so which separator reads as the decimal point
                        // follows that provider.
                        limit = Convert.ToSingle(recstr.Substring(3), Var.provider);
                        // For "!01+12.500" the '.' is at index 6, so dot is 7 and wPoint becomes
                        // 10 - 7 = 3. A reply with no '.' or ',' records -1, which makes the
                        // setter use its six-digit whole-number form.
                        int dot = 2;
                        if (recstr.IndexOf(".") >= 0)
                            dot = recstr.IndexOf(".") + 1;
                        else if (recstr.IndexOf(",") >= 0)
                            dot = recstr.IndexOf(",") + 1;
                        else if (recstr.IndexOf(".") < 0)
                            dot = -1;
                        else if (recstr.IndexOf(",") < 0)
                            dot = -1;
                        int idx = 0;
                            if (chIndex == -1)
                                idx = 0;
                            else
                                idx = chIndex;

                            // Slot 0 holds the module-wide entry; a missing entry is created here,
                            // so a read must come before the setter's range-255 path can index it.
                            if (io.module.alarmDotPoint[idx] == null)
                                io.module.alarmDotPoint[idx] = new alarmWPoint();
                            if (dot == -1)
                                io.module.alarmDotPoint[idx].wPoint = -1;
                            else
                                io.module.alarmDotPoint[idx].wPoint = (short)(recstr.Length - dot);

                        // After a successful read the stored set command is rewritten from the
                        // reply body. E.g. "!01+12.500" for channel 2's high limit becomes
                        // "40HI+12.500C221F", the layout the offline rebuild above expects, and
                        // the description shows the parsed float.
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            getcmdId = -1;
                            string other1 = "";
                            string initcmd = "";
                            string temcmd = "";
                            if (chIndex == -1)
                            {
                                if (HiLo == 0)
                                {
                                    other1 = "SET_LOW_ALARM_LIMIT";
                                    initcmd = io.GetCmd(other1, ref getcmdId);
                                    temcmd = recstr.Substring(3);
                                    initcmd = "40LO" + temcmd + "21F";
                                    io.UpdateCmd(ref getcmdId, other1, initcmd);
                                }
                                else
                                {
                                    other1 = "SET_HIGH_ALARM_LIMIT";
                                    initcmd = io.GetCmd(other1, ref getcmdId);
                                    temcmd = recstr.Substring(3);
                                    initcmd = "40HI" + temcmd + "21F";
                                    io.UpdateCmd(ref getcmdId, other1, initcmd);
                                }
                            }
                            else
                            {
                                if (HiLo == 0)
                                {
                                    other1 = "CH" + chIndex.ToString() + "_LOW_ALARM_LIMIT";
                                    initcmd = io.GetCmd(other1, ref getcmdId);
                                    temcmd = recstr.Substring(3);
                                    initcmd = "40LO" + temcmd + "C" + chIndex.ToString() + "21F";
                                    io.UpdateCmd(ref getcmdId, other1, initcmd);
                                }
                                else
                                {
                                    other1 = "CH" + chIndex.ToString() + "_HIGH_ALARM_LIMIT";
                                    initcmd = io.GetCmd(other1, ref getcmdId);
                                    temcmd = recstr.Substring(3);
                                    initcmd = "40HI" + temcmd + "C" + chIndex.ToString() + "21F";
                                    io.UpdateCmd(ref getcmdId, other1, initcmd);
                                }
                            }
                            buf = limit.ToString();
                            io.UpdateDescr(ref io, other1, buf);
                        }
                        ret = 0;
                    }
                    else
                        ret = 12;
                }
            }
            else // Modbus
            {
                p.cmdType = 10;
                // chIndex becomes 0 so it can index io.useAITypeCode below. moduleWide remembers
                // the request, so the fallback register and the first-update setter call keep the
                // module-wide form.
                bool moduleWide = (chIndex == -1);
                if (chIndex == -1)
                {
                    p.cmdName = Var.HiLoStr[HiLo] + "ALARM_LIMIT";
                    chIndex = 0;
                }
                else
                {
                    p.cmdName = Var.CHStr(chIndex) + Var.HiLoStr[HiLo] + "ALARM_LIMIT";
                }
                ushort Address = 0;
                ushort rw_address = 3;
                // Here rw_address, starting at 3, fills the first address slot and Address the
                // register slot, and the reads below pass them in that same order.
                if (ModbusTable.GetModbus(io, ref p, ref rw_address, ref Address) == false)
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                    if (moduleWide)
                    {
                        if (HiLo == 0)
                            Address = (ushort)0xe0;
                        else
                            Address = (ushort)0xe1;
                    }
                    else
                    {
                        if (HiLo == 0)
                            Address = (ushort)(0xe8 + chIndex);
                        else
                            Address = (ushort)(0xe0 + chIndex);
                    }
                }
                // DLW1100 channels 10 and up hold a 32-bit value; the unsigned result is cast to
                // int, so 0xFFFFFFF6 becomes -10.
                if (io.module.ID.Contains("DLW1100") && chIndex >= 10)
                {
                    uint lLimit = 0;
                    ret = ModFun.modReadLong(io, ref p, rw_address, Address, ref lLimit, false);
                    if (ret == 0)
                    {
                        limit = (int)lLimit;
                        ret = 0;
                    }
                }
                else
                {
                    // Other modules return 16 bits read as signed, e.g. 0xFFF6 becomes -10.
                    ushort sLimit=0;
                    ret = ModFun.modReadInt(io, ref p, rw_address, Address, ref sLimit);
                    Document.TLog("TYPE", string.Format("Get CH {0}, Limit Rec {1}", chIndex, p.rec));
                    Document.TLog("TYPE", string.Format("Get CH {0}, Limit {1}", chIndex, (short)sLimit));
                    if (ret == 0)
                    {
                        limit = (short)sLimit;
                        ret = 0;
                    }
                }
                // The description divides by the scale of the channel's type code, e.g. a raw 1250
                // with a factor of 100 shows "12.5".
                buf = (limit / Var.gMEnginSize[io.useAITypeCode[(int)chIndex]]).ToString();
                io.UpdateDescr(ref io, p.cmdName, buf);
                // On the first update the raw value and the channel's type code go to the setter,
                // whose Modbus clamp works in the same scaled units.
                if (!io.hasFinishFirstUpdate)
                {
                    CmdDebug P = new CmdDebug("SET");
                    P.needUpdateSetCmd = true;
                    SetSimpleAI_AlarmLimit(io, ref P, moduleWide ? (short)-1 : chIndex, io.useAITypeCode[(int)chIndex], HiLo, limit);
                    P.needUpdateSetCmd = false;
                }
            }
            return ret;
        }
    }
}
