// AIProtocol: the members that only AIProtocol.11.cs, AIProtocol.12.cs, AIProtocol.13.cs, AIProtocol.3.2.cs, AIProtocol.3.cs, AIProtocol.6.cs, AIProtocol.cs, AIProtocol.2.cs held,
// merged here because those files repeat the rest of the class and stay out of the build.
using System;
using LANNOTRA;
using System.Threading;
using System.Net.Sockets;
using System.IO.Ports;
using System.Reflection;

namespace LANNOTRA
{
    public static partial class AIProtocol
    {

        public static short GetPIR_High_AlarmON(CIO io, ref CmdDebug p, ref short alarmON)
        {
            short W_Channel = 0;
            short RespTime = 0;
            short ret = 0;
            p.cmdType = -1;
            p.cmdName = "PIR_ALARM_ON";
            switch (io.useProtocol)
            {
                case -1: //pascal  
                case 0: //DCON
                    string commandStr = "";
                    string recString = "";
                    // Only moduleType -1 gets a command, so address 2 sends "@02RAO"; for any
                    // other type commandStr stays empty.
                    if (io.module.moduleType == (short)-1)
                        commandStr = string.Format("@{0:X2}RAO", io.netAddress);
                    p.cmd = commandStr;
                    // When io.hasOfflineCmdList is set and the module is not remote8K, the reply
                    // is preset to "!010000" and ret to 0. Offline that preset is what gets
                    // parsed, giving a flag of 0; online, the send below runs with the preset as
                    // its reply buffer.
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
                        // The first character decides success; anything other than '!' returns 12
                        // and leaves alarmON as it was.
                        if (p.rec[0] == '!')
                        {
                            // The flag is the two hex characters after the '!' and the two address
                            // digits, so "!01FF00" gives 255 and the preset "!010000" gives 0.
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
                    // Offline the Modbus path reports 0 with a flag of 0 and reads nothing.
                    if (io.isOffline)
                    {
                        alarmON = 0;
                        ret = 0;
                        break;
                    }
                    // A failed lookup is only logged. The read then uses Address as the function
                    // code and rw_address as the coil: 1 and 0x130 unless the lookup changed them.
                    if (ModbusTable.GetModbus(io, ref p, ref Address, ref rw_address) == false)
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                    ret = ModFun.modReadCoils(io, ref p, Address, rw_address, 1, 1, rw_byte);
                    if (ret == 0)
                    {
                        // The first byte of the coil buffer becomes the flag as it stands.
                        alarmON = rw_byte[0];
                    }

                    break;
                default:
                    ret = 13;
                    break;
            }
            return ret;
        }


        public static short ClearAI_AlarmLatch(CIO io, ref CmdDebug p, short hilo, short chIndex)
        {
            short W_Channel = 0;
            short RespTime = 0;
            short ret = 0;
            p.cmdType = 20;
            // -1 gets the bare "ALARM_LATCH" name. Otherwise the Var.CHStr prefix and the
            // Var.HiLoStr entry for hilo go in front, so hilo must be a valid index into
            // Var.HiLoStr even though the commands only test it against 0.
            if (chIndex == -1)
                p.cmdName = "ALARM_LATCH";
            else
                p.cmdName = Var.CHStr(chIndex) + Var.HiLoStr[hilo] + "ALARM_LATCH";
            switch (io.useProtocol)
            {
                case -1: //pascal  
                case 0: //DCON
                    if (io.module.moduleType == (short)-1)
                    {
                        string cmd = "";
                        string recString = "";
                        // For the PIR130, PIR230, PIR131 and PIR231 models the channel is forced
                        // to 0, so even a request for every channel sends a channel-0 command
                        // instead of "@AACA".
                        if ((io.module.ID.IndexOf("PIR130") >= 0) || (io.module.ID.IndexOf("PIR230") >= 0) || (io.module.ID.IndexOf("PIR131") >= 0) || (io.module.ID.IndexOf("PIR231") >= 0))
                            chIndex = 0;
                        if (io.module.moduleType == (short)-1)
                        {
                            // Up to 16 channels, the channel is one hex digit; above that it is
                            // two. Channel 5 low at address 1 gives "@01CLC5", and channel 20 high
                            // on a 24-channel module gives "@01CHC14".
                            if (chIndex == -1)
                                cmd = string.Format("@{0:X2}CA", io.netAddress);
                            else if (hilo == 0)
                            {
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
                        // Offline the reply is taken as "!01" with ret 0 and nothing is sent;
                        // p.rec and p.responseTime keep their previous values.
                        if (io.isOffline)
                        {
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
                                // Any first character other than '!' gives 12.
                                if (p.rec[0] != '!')
                                    ret = 12;
                            }
                        }
                    }

                    break;
                case 1:
                case 2:
                case 3:
                    ushort Address = 5;
                    ushort rw_address = 0x0000;
                    bool allChannels = false;
                    // The coil tables below are used only when the lookup fails. With a table
                    // entry, its coil is written once: allChannels stays false, so the per-channel
                    // loop after the write does not run.
                    if (ModbusTable.GetModbus(io, ref p, ref Address, ref rw_address) == false)
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        // Every channel (-1) starts at channel 0's coil; the other channels'
                        // coils are written after it below.
                        allChannels = chIndex == -1;
                        // For every channel the write starts at channel 0's coil, and the loop
                        // after the write covers the rest.
                        if (allChannels)
                            chIndex = 0;
                        // On a 7026 the low latches start at coil 416 and the high ones at 384,
                        // one coil per channel: channel 2 low is 418 and channel 2 high is 386.
                        if (io.module.ID == "7026")
                        {
                            if (hilo == 0)
                            {
                                rw_address = (ushort)(416 + chIndex);
                            }
                            else
                            {
                                rw_address = (ushort)(384 + chIndex);
                            }
                        }
                        else if (io.module.ID == "Z2026" || io.module.ID == "ZT-2026")
                        {
                            // Z2026 and ZT-2026 use 736 as the base for low latches and 704 for
                            // high, so channel 3 low is coil 739.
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
                            // This group of models uses 288 as the base for low latches and 304
                            // for high, so channel 3 high is coil 307.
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
                            // CL212 models start low latches at 290 and high at 304, so channel 1
                            // low is coil 291.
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
                            // Any other model uses the single coil 0x0107, whatever the channel or
                            // side. The loop after the write excludes that coil, so one write is
                            // all that is sent.
                            rw_address = 0x0107;
                        }
                    }
                    // The latch is cleared by writing true to the chosen coil. For every channel
                    // on a module with a coil per channel, the coils of the other AI channels follow.
                    ret = ModFun.modWriteSingleCoil(io, ref p, rw_address, true);
                    // For every channel on a model with one coil per channel, coils rw_address + 1
                    // to rw_address + aiCh - 1 follow. The loop stops at the first failure and
                    // returns its code. Clearing the low latches of all 8 channels on a 7026
                    // writes coils 416 to 423.
                    for (short ch = 1; allChannels && rw_address != 0x0107 && ch < io.module.aiCh && ret == 0; ch++)
                        ret = ModFun.modWriteSingleCoil(io, ref p, (ushort)(rw_address + ch), true);
                    break;
                default:
                    ret = 13;
                    break;
            }
            return ret;
        }


        public static short SetSimpleAI_AlarmLimit(CIO io, ref CmdDebug p, short chIndex, short rangeCode, short HiLo, float limit)
        {
            short W_Channel = 0;
            short RespTime = 0;
            short ret = 0;
            short wDecimalPointIndex = 0;
            p.cmdType = CmdDebug.CT_SET;
            if (chIndex == -1)
                p.cmdName = Var.HiLoStr[HiLo] + "ALARM_LIMIT";
            else
                p.cmdName = Var.CHStr(chIndex) + Var.HiLoStr[HiLo] + "ALARM_LIMIT";
            if (io.useProtocol < 1) // DCON
            {
                // For any rangeCode except 255 the limit is clamped on its own side only: a low
                // limit is raised to Var.gTypeMin for the code and a high limit is lowered to
                // Var.gTypeMax. rangeCode indexes both tables directly.
                if (rangeCode != 255)
                {
                    if (HiLo == 0)
                    {
                        if (limit < Var.gTypeMin[rangeCode])
                            limit = Var.gTypeMin[rangeCode];
                    }
                    else
                    {
                        if (limit > Var.gTypeMax[rangeCode])
                            limit = Var.gTypeMax[rangeCode];
                    }
                }
                // rangeCode 255 picks the decimal places from the magnitude so the number fills
                // five digits: 7.5 gets 4 places, 12.5 gets 3, 123.4 gets 2, 1500 gets 1 and 15000
                // gets 0. Values of 20000 and above match no branch and keep 0.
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
                    // For rangeCode 255 the format comes from the decimal point stored when
                    // GetSimpleAI_AlarmLimit last read this channel (module-wide limits in slot 0,
                    // as the getter keeps them), and that value wins over the magnitude-based one
                    // above. A channel never read keeps the magnitude-based one.
                    if (io.module.alarmDotPoint[chIndex == -1 ? 0 : (int)chIndex] != null)
                        wDecimalPointIndex = io.module.alarmDotPoint[chIndex == -1 ? 0 : (int)chIndex].wPoint;
                }
                else if (rangeCode == 254)
                {
                    // 254 always uses whole numbers.
                    wDecimalPointIndex = 0;
                }
                else
                {
                    // Every other range code has a fixed count of decimal places; any code not
                    // listed keeps the initial 0.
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
                        // All of these type codes take two decimal places.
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
                // On the Modbus protocols the limit is in engineering units times Var.gMEnginSize.
                // rangeCode 7 is clamped to 4000..20000 directly: a low limit under 4000 becomes
                // 4000, and a high limit under 4000 or over 20000 becomes 20000.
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
                    // Other known codes are clamped against the table bounds scaled by
                    // gMEnginSize, again only on the limit's own side: with a size of 1000 and a
                    // maximum of 10, a high limit of 12000 becomes 10000. rangeCode 255 is never
                    // clamped.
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
                    // Only moduleType -1 builds and sends a command; any other type ends here with
                    // ret 0.
                    if (io.module.moduleType == (short)-1)
                    {
                        string cmd = "";
                        string recstr = "";

                        if (io.module.moduleType == (short)-1)
                        {
                            // The decimal count chooses the text form, always with an explicit
                            // sign. Counts 0 to 4 go through Utility.Float2Str with widths that
                            // add up to 5. -1, reachable only through a stored decimal point,
                            // prints six zero-padded digits. Any other count returns 4 before
                            // anything is sent.
                            switch (wDecimalPointIndex)
                            {
                                case -1:
                                    // The "000000" format rounds to a whole number, so 123.4
                                    // becomes "+000123" and -7 becomes "-000007".
                                    if (limit >= 0)
                                        cmd = string.Format("+{0:000000}", limit);
                                    else
                                        cmd = string.Format("-{0:000000}", Math.Abs(limit));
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
                                    return 4;
                            }
                            // A chIndex of -1 sets the module-wide limit with no channel suffix.
                            // Otherwise modules with more than 16 AI channels get a two-digit hex
                            // channel, and others get the low four bits as one hex digit.
                            if (chIndex == -1)
                            {
                                // The module-wide form puts the formatted value straight after
                                // "LO" or "HI", as in "@01LO+" followed by the number.
                                if (HiLo == 0)
                                    cmd = string.Format("@{0:X2}LO{1}", io.netAddress, cmd);
                                else
                                    cmd = string.Format("@{0:X2}HI{1}", io.netAddress, cmd);
                            }
                            else
                            {
                                // For channel 12 the suffix is "CC" on a 16-channel module and
                                // "C0C" on a 24-channel one.
                                if (HiLo == 0)
                                    cmd = string.Format("@{0:X2}LO{1}C{2}", io.netAddress, cmd, io.module.aiCh > 16 ? chIndex.ToString("X2") : (chIndex & 0xf).ToString("X"));
                                else
                                    cmd = string.Format("@{0:X2}HI{1}C{2}", io.netAddress, cmd, io.module.aiCh > 16 ? chIndex.ToString("X2") : (chIndex & 0xf).ToString("X"));
                            }
                        }
                        p.cmd = cmd;
                        // When io.hasOfflineCmdList is set and the module is not remote8K, the
                        // command is stored under its description key. SetCmd gets the hex code of
                        // the first character ('@' gives "40") and the text after the first three
                        // characters. A negative slot gives 15 and any other slot 0; online, the
                        // send below replaces that code.
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            int cmdIndex = -1;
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
                                // Description keys number channels in decimal, so channel 10 is
                                // stored as "CH10_LOW_ALARM_LIMIT" while its command carries "A".
                                if (HiLo == 0)
                                    tStr = string.Format("CH{0}_LOW_ALARM_LIMIT", chIndex);
                                else
                                    tStr = string.Format("CH{0}_HIGH_ALARM_LIMIT", chIndex);
                            }

                            io.SetCmd(ref cmdIndex, string.Format("{0:X2}", Convert.ToByte(cmd[0])), tStr, temcmd, ref recstr);
                            if (cmdIndex < 0)
                                ret = 15;
                            else
                                ret = 0;
                        }
                        // Offline nothing is sent, and ret keeps the result of the stored-command
                        // step.
                        if (!io.isOffline)
                            ret = io.doDCONCmd(p, ref RespTime, p.cmd, ref recstr, ref W_Channel);
                        if (ret == 0)
                        {
                            p.responseTime = W_Channel;
                            p.rec = recstr;
                            // A reply not starting with '!' gives 12.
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

                    // Both values start at 0 and come from the table. On a miss the register is
                    // computed: 0xE0 for low and 0xE1 for high module-wide, and per channel 0xE8 +
                    // chIndex for low and 0xE0 + chIndex for high, so channel 2 low is 0xEA (234)
                    // and channel 2 high is 0xE2 (226).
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
                    // The clamped float is truncated toward zero into a short, so 1234.9 is
                    // written as 1234 and -12.7 as -12.
                    ret = ModFun.modWriteInt(io, ref p, rw_address, (short)limit);
                    // Both lines log under "TYPE" after the write, whatever its result.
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
        /// Reads a low (HiLo 0) or high alarm limit for one channel or, with chIndex -1, for the
        /// whole module into limit. The ASCII path parses the reply text, records its decimal count
        /// in io.module.alarmDotPoint for the setter and refreshes the offline set command. The
        /// Modbus path reads one or two registers and updates the description; before the first
        /// full update it also writes the value back through SetSimpleAI_AlarmLimit.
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
            p.cmdType = CmdDebug.CT_GET;
            if (chIndex == -1)
                p.cmdName = Var.HiLoStr[HiLo] + "ALARM_LIMIT";
            else
                p.cmdName = Var.CHStr(chIndex) + Var.HiLoStr[HiLo] + "ALARM_LIMIT";
            if (io.useProtocol < 1) // DCON
            {
                string cmd = "";
                if (io.module.moduleType == (short)-1)
                {
                    // Module-wide reads send "@AARL" or "@AARH". Per channel, "RLC" or "RHC" is
                    // followed by the channel in hex, with two digits above 16 channels: channel
                    // 11 on a 16-channel module gives "@01RLCB".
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
                // When the offline list applies, a reply is rebuilt from the stored set command.
                // It takes the character coded by the two hex digits three from the end, then the
                // module address in hex, then seven characters from index 4. A stored
                // "40LO+12.34021F" at address 1 gives "!01+12.340".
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
                    // A missing entry gives 15; online, the send below replaces that code.
                    if (value == string.Empty || matchId < 0)
                        ret = 15;
                    else
                    {
                        string replyHead, limits;
                        replyHead = Convert.ToChar(Convert.ToByte(value.Substring(value.Length - 3, 2), 16)).ToString();
                        limits = value.Substring(4, 7);
                        recstr = string.Format("{0}{1:X2}{2}", replyHead, io.netAddress, limits);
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
                    // A reply not starting with '!' gives 12 and leaves limit unchanged.
                    if (recstr[0] == '!')
                    {
                        // The number after the '!' and the two address digits is parsed with
                        // Var.provider: "!01+12.340" gives 12.34.
                        limit = Convert.ToSingle(recstr.Substring(3), Var.provider);
                        // dot ends up just past the decimal separator in the whole reply ('.' is
                        // tried first, then ','), or -1 when neither is present. recstr.Length -
                        // dot is then the count of decimals: "!01+12.340" has '.' at 6, so dot is
                        // 7 and 10 - 7 = 3 places.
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

                            // The slot is created on first use. A stored -1 marks a reply with no
                            // separator, which SetSimpleAI_AlarmLimit then turns into its
                            // six-digit integer form.
                            if (io.module.alarmDotPoint[idx] == null)
                                io.module.alarmDotPoint[idx] = new alarmWPoint();
                            if (dot == -1)
                                io.module.alarmDotPoint[idx].wPoint = -1;
                            else
                                io.module.alarmDotPoint[idx].wPoint = (short)(recstr.Length - dot);

                        // The stored set command is refreshed from the digits just read: "40" plus
                        // LO or HI, the value, an optional "C" with the channel in hex as the
                        // setter sends it, then "21F".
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
                                    initcmd = "40LO" + temcmd + "C" + (io.module.aiCh > 16 ? chIndex.ToString("X2") : chIndex.ToString("X")) + "21F";
                                    io.UpdateCmd(ref getcmdId, other1, initcmd);
                                }
                                else
                                {
                                    other1 = "CH" + chIndex.ToString() + "_HIGH_ALARM_LIMIT";
                                    initcmd = io.GetCmd(other1, ref getcmdId);
                                    temcmd = recstr.Substring(3);
                                    initcmd = "40HI" + temcmd + "C" + (io.module.aiCh > 16 ? chIndex.ToString("X2") : chIndex.ToString("X")) + "21F";
                                    io.UpdateCmd(ref getcmdId, other1, initcmd);
                                }
                            }
                            // The description entry gets the parsed number, so "+12.340" is
                            // recorded as 12.34 under the key that was just refreshed.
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
                // A module-wide request is remembered in moduleWide and chIndex is then treated as
                // 0. That selects channel 0's type code further down while the names and fallback
                // registers stay module-wide.
                p.cmdType = CmdDebug.CT_GET;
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
                // rw_address starts at 3 and is passed as the function code, and Address as the
                // register. On a failed lookup the registers match the setter's fallback: 0xE0 and
                // 0xE1 module-wide, 0xE8 + chIndex for low and 0xE0 + chIndex for high.
                ushort rw_address = 3;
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
                // On a DLW1100, channels 10 and up hold 32-bit limits, read with modReadLong and
                // taken as a signed int, so 0xFFFFFFFE reads -2.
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
                    // Other modules read one register taken as signed, so 0xFF9C reads -100.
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
                // The description shows the raw value divided by the engineering size of the
                // channel's type code: raw 2500 with a size of 100 shows 25. This also runs after
                // a failed read, using the limit passed in.
                buf = (limit / Var.gMEnginSize[io.useAITypeCode[(int)chIndex]]).ToString();
                io.UpdateDescr(ref io, p.cmdName, buf);
                // Before the first full update, the value just read is written back through
                // SetSimpleAI_AlarmLimit with needUpdateSetCmd raised. It uses -1 again for a
                // module-wide read and the channel's type code as the range code.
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


        /// <summary>
        /// Writes a resistance offset for one channel. Protocols -1 and 0 build nothing and return
        /// 0. Protocols 1 to 3 write the low byte of OhmOffset to the register the table lookup
        /// gives. Any other value returns 13.
        /// </summary>
        public static short SetOhmOffset(CIO io, ref CmdDebug p, short chIndex, short OhmOffset)
        {
            short iRet = 0;
            short Val = 0;
            string cmdName = Var.CHStr(chIndex) + "OHM_OFFSET";

            p.cmdType = CmdDebug.CT_SET;

            p.cmdName = cmdName;

            switch (io.useProtocol)
            {
                case -1:
                    {
                        string cmd = string.Empty;
                        break;
                    }
                case 0:
                    {
                        string cmd = string.Empty;
                        break;
                    }
                case 1:
                    {
                        Val = OhmOffset;
                        ushort addr = (ushort)(70);
                        ushort modAddress = 0;
                        string recMsg = string.Empty;

                        // addr starts at 70 and is passed as the function code, and modAddress
                        // starts at 0. The lookup's return value is not checked, so whatever it
                        // leaves in modAddress is the register written.
                        ModbusTable.GetModbus(io, ref p, ref addr, ref modAddress);
                        // Only the low byte is sent, so -5 goes out as 251 (0x00FB) and 300 as 44.
                        iRet = ModFun.modWriteInt(io, ref p, modAddress, (short)(Val & 0xff));

                        break;
                    }
                // Protocols 2 and 3 perform the same write as protocol 1.
                case 2:
                    {
                        Val = OhmOffset;
                        ushort addr = (ushort)(70);
                        ushort modAddress = 0;
                        string recMsg = string.Empty;

                        ModbusTable.GetModbus(io, ref p, ref addr, ref modAddress);
                        iRet = ModFun.modWriteInt(io, ref p, modAddress, (short)(Val & 0xff));

                        break;
                    }
                case 3:
                    {
                        Val = OhmOffset;
                        ushort addr = (ushort)(70);
                        ushort modAddress = 0;
                        string recMsg = string.Empty;

                        ModbusTable.GetModbus(io, ref p, ref addr, ref modAddress);
                        iRet = ModFun.modWriteInt(io, ref p, modAddress, (short)(Val & 0xff));

                        break;
                    }
                default:
                    iRet = 13;
                    break;
            }

            return iRet;
        }


        public static short Set17ZSingleEnded(CIO io, ref CmdDebug p, byte ifSingleEnded)
        {
            string cmdName = string.Empty;
            string rec = "";
            short internalRet = 0;
            short iRet = 0;
            int cmdType = -1;
            string pcocmd = string.Empty;


            string cmd = string.Empty;

            short responseTime = 0;
            p.cmdType = CmdDebug.CT_SET;
            p.cmdName = "17Z_SINGLE_ENDED";
            switch (io.useProtocol)
            {
                case -1:
                    {
                        cmdName = string.Empty;
                        rec = string.Empty;
                        // A module that is not XN sends nothing and returns 0.
                        if (io.module.moduleType == (short)Var.ModuleType.XN)
                        {
                            if (io.module.moduleType == (short)Var.ModuleType.XN)
                            {
                                // Address 3 with ifSingleEnded 1 gives "@03S1".
                                cmd = string.Format("@{0:X2}S{1:X1}", io.netAddress, ifSingleEnded);
                            }
                            else
                            {
                                cmd = string.Format("@{0:X2}S{1}S{2:X1}", io.netAddress, io.slotLocate, ifSingleEnded);
                            }
                            p.cmd = cmd;
                            // The command is stored under "SINGLEENDED_DIFFERENTIAL" with the hex
                            // code of its first character and the text after the first three
                            // characters; a negative slot gives 15.
                            if (io.hasOfflineCmdList == true && io.module.remote8K == false)
                            {
                                cmdType = -1;
                                string cmdStr = cmd.Substring(3);
                                pcocmd = string.Format("SINGLEENDED_DIFFERENTIAL");
                                io.SetCmd(ref cmdType, string.Format("{0:X2}", Convert.ToByte(cmd[0])), pcocmd, cmdStr, ref rec);
                                if (cmdType < 0)
                                {
                                    iRet = 15;
                                }
                                else
                                {
                                    iRet = 0;
                                }
                            }

                            if (io.isOffline == false)
                            {
                                iRet = io.doDCONCmd(p, ref internalRet, cmd, ref rec, ref responseTime);
                            }
                            if (iRet == 0)
                            {
                                p.responseTime = responseTime;
                                p.rec = rec;
                                // Online, an empty reply or one not starting with '!' gives 12;
                                // offline, an empty reply is accepted.
                                if ((rec.Length == 0 && io.isOffline == false) || (rec.Length > 0 && rec[0] != '!'))
                                {
                                    iRet = 12;
                                }
                            }
                            else
                            {
                                // After any failure the thread waits 300 ms before returning.
                                Thread.Sleep(300);
                            }
                        }
                        break;
                    }
                // Protocol 0 repeats the -1 case line for line.
                case 0:
                    {
                        cmdName = string.Empty;
                        rec = string.Empty;
                        if (io.module.moduleType == (short)Var.ModuleType.XN)
                        {
                            if (io.module.moduleType == (short)Var.ModuleType.XN)
                            {
                                cmd = string.Format("@{0:X2}S{1:X1}", io.netAddress, ifSingleEnded);
                            }
                            else
                            {
                                cmd = string.Format("@{0:X2}S{1}S{2:X1}", io.netAddress, io.slotLocate, ifSingleEnded);
                            }
                            p.cmd = cmd;
                            if (io.hasOfflineCmdList == true && io.module.remote8K == false)
                            {
                                cmdType = -1;
                                string cmdStr = cmd.Substring(3);
                                pcocmd = string.Format("SINGLEENDED_DIFFERENTIAL");
                                io.SetCmd(ref cmdType, string.Format("{0:X2}", Convert.ToByte(cmd[0])), pcocmd, cmdStr, ref rec);
                                if (cmdType < 0)
                                {
                                    iRet = 15;
                                }
                                else
                                {
                                    iRet = 0;
                                }
                            }

                            if (io.isOffline == false)
                            {
                                iRet = io.doDCONCmd(p, ref internalRet, cmd, ref rec, ref responseTime);
                            }
                            if (iRet == 0)
                            {
                                p.responseTime = responseTime;
                                p.rec = rec;
                                if ((rec.Length == 0 && io.isOffline == false) || (rec.Length > 0 && rec[0] != '!'))
                                {
                                    iRet = 12;
                                }
                            }
                            else
                            {
                                Thread.Sleep(300);
                            }
                        }
                        break;
                    }
                case 1:
                    {
                        // funCode 5 and coil 276 are defaults that the table replaces, and a
                        // failed lookup is only logged. Only ifSingleEnded 1 writes true; 0 and
                        // any other value write false.
                        ushort funCode = 5;
                        ushort addr = 276;
                        string recMsg = string.Empty;
                        if (!ModbusTable.GetModbus(io, ref p, ref funCode, ref addr))
                        {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");
                        }

                        if (ifSingleEnded == 1)
                        {

                            iRet = ModFun.modWriteSingleCoil(io, ref p, addr, true);
                        }
                        else
                        {

                            iRet = ModFun.modWriteSingleCoil(io, ref p, addr, false);
                        }
                        if (iRet == 0)
                        {
                            iRet = 0;
                        }
                        break;
                    }
                // Protocols 2 and 3 repeat protocol 1's coil write.
                case 2:
                    {
                        ushort funCode = 5;
                        ushort addr = 276;
                        string recMsg = string.Empty;
                        if (!ModbusTable.GetModbus(io, ref p, ref funCode, ref addr))
                        {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");
                        }

                        if (ifSingleEnded == 1)
                        {

                            iRet = ModFun.modWriteSingleCoil(io, ref p, addr, true);
                        }
                        else
                        {

                            iRet = ModFun.modWriteSingleCoil(io, ref p, addr, false);
                        }

                        break;
                    }
                case 3:
                    {
                        ushort funCode = 5;
                        ushort addr = 276;
                        string recMsg = string.Empty;
                        if (!ModbusTable.GetModbus(io, ref p, ref funCode, ref addr))
                        {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");
                        }

                        if (ifSingleEnded == 1)
                        {

                            iRet = ModFun.modWriteSingleCoil(io, ref p, addr, true);
                        }
                        else
                        {

                            iRet = ModFun.modWriteSingleCoil(io, ref p, addr, false);
                        }

                        break;
                    }
                default:
                    iRet = 13;
                    break;
            }
            return iRet;
        }

        /// <summary>
        /// Reads the input mode into ifSingleEnded and, on success, resizes the module:
        /// io.module.aiCh and io.isSingleEnded follow the mode, and the description is refreshed.
        /// The ASCII path also refreshes the offline set command. On Modbus, before the first full
        /// update, the mode is written back through Set17ZSingleEnded.
        /// </summary>
        public static short Get17ZSingleEnded(CIO io, ref CmdDebug p, ref byte ifSingleEnded)
        {
            short internalRet = 0;
            short iRet = 0;
            string cmdName = string.Empty;
            int cmdIndex = -1;
            string pcocmd = string.Empty;
            // ifSingleEnded indexes this pair for the description: 0 gives "Differential" and 1
            // gives "Single-Ended".
            string[] value = { "Differential", "Single-Ended" };

            short responseTime = 0;
            p.cmdType = CmdDebug.CT_GET;
            p.cmdName = "17Z_SINGLE_ENDED";
            if (io.useProtocol < 1)
            {
                string cmd = string.Empty;
                string rec = string.Empty;
                // XN modules send "@AAS"; any other type sends "$AAS" with the slot in hex and
                // then "J", for example "$01S2J" for slot 2.
                if (io.module.moduleType == (short)Var.ModuleType.XN)
                {
                    cmd = string.Format("@{0:X2}S", io.netAddress);
                }
                else
                {
                    cmd = string.Format("${0:X2}S{1:X1}J", io.netAddress, io.slotLocate);
                }

                p.cmd = cmd;
                // A reply is rebuilt from the stored set command: the character coded by the hex
                // pair three from the end, the address, and the mode digit at index 3. A stored
                // "40S121F" at address 1 gives "!011".
                if (io.hasOfflineCmdList == true && io.module.remote8K == false)
                {
                    cmdIndex = -1;
                    pcocmd = io.GetCmd("SINGLEENDED_DIFFERENTIAL", ref cmdIndex);
                    if (pcocmd == string.Empty || cmdIndex < 0)
                    {
                        iRet = 15;
                    }
                    else
                    {
                        string modCode = Convert.ToChar(Convert.ToByte(pcocmd.Substring(pcocmd.Length - 3, 2), 16)).ToString();
                        string sinEnded = pcocmd.Substring(3, 1);
                        rec = string.Format("{0}{1:X2}{2}", modCode, io.netAddress, sinEnded);
                        iRet = 0;
                    }
                }

                // Offline the result is forced to 0 whatever the stored-command step gave. An
                // 87017D gets "!010" (differential) when the offline command list has fewer than
                // 16 entries and "!011" otherwise; 87017Z and 97017Z models use 20 as the
                // threshold. Other models keep the rebuilt reply.
                if (io.isOffline == true)
                {
                    iRet = 0;
                    if (io.module.ID.IndexOf("87017Z") >= 0 || io.module.ID.IndexOf("87017D") >= 0 || io.module.ID.IndexOf("97017Z") >= 0)
                    {
                        if (io.module.ID.IndexOf("87017D") >= 0)
                        {
                            if (io.offlineCmdList.Count < 16)
                            {
                                rec = "!010";
                            }
                            else
                            {
                                rec = "!011";
                            }
                        }
                        else
                        {
                            if (io.offlineCmdList.Count < 20)
                            {
                                rec = "!010";
                            }
                            else
                            {
                                rec = "!011";
                            }
                        }
                    }
                }
                else
                {
                    iRet = io.doDCONCmd(p, ref internalRet, p.cmd, ref rec, ref responseTime);
                }
                if (iRet == 0)
                {
                    p.responseTime = responseTime;
                    p.rec = rec;
                    if (rec.Length > 0 && rec[0] == '!')
                    {
                        // The mode is the one hex digit after the header, and any nonzero digit
                        // counts as single-ended.
                        ifSingleEnded = Convert.ToByte(rec.Substring(3, 1), 16);
                        // Differential mode halves the channel count: a 17Z model gets 10 channels
                        // and any other 8, against 20 and 16 in single-ended mode.
                        if (ifSingleEnded == 0)
                        {
                            if (io.module.ID.IndexOf("17Z") >= 0)
                            {
                                io.module.aiCh = 10;
                            }
                            else
                            {
                                io.module.aiCh = 8;
                            }
                            io.isSingleEnded = false;
                        }
                        else
                        {
                            if (io.module.ID.IndexOf("17Z") >= 0)
                            {
                                io.module.aiCh = 20;
                            }
                            else
                            {
                                io.module.aiCh = 16;
                            }
                            io.isSingleEnded = true;
                        }

                        // The stored set command becomes "40S", everything after the reply header
                        // and "21F", so "!011" gives "40S121F".
                        cmdIndex = -1;
                        string sinEnded = rec.Substring(3);
                        pcocmd = "40S" + sinEnded + "21F";
                        io.UpdateCmd(ref cmdIndex, "SINGLEENDED_DIFFERENTIAL", pcocmd);
                        string sModuleMode = value[ifSingleEnded];
                        io.UpdateDescr(ref io, "SINGLEENDED_DIFFERENTIAL", sModuleMode);
                        iRet = 0;
                    }
                    else
                    {
                        iRet = 12;
                    }
                }
            }
            else
            {
                // Function 1 and coil 32 are defaults that the table replaces.
                ushort funCode = 1;
                ushort addr = 32;
                string recMsg = string.Empty;
                if (!ModbusTable.GetModbus(io, ref p, ref funCode, ref addr))
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");

                    // When the lookup fails, coil 0x0114 (276, the setter's default coil) is read
                    // with a hand-built frame: address, function, start 01 14, count 00 01. The
                    // mode is taken from byte 3 of the reply buffer.
                    p.cmd = string.Format("{0:X2} {1:X2} 01 14 00 01", io.netAddress, funCode);
                    byte[] modCmd = Protocol.ModbusStrToByte(p.cmd);
                    byte[] rBuffer = new byte[1024];
                    iRet = io.doModbusCmd(p, (short)modCmd.Length, modCmd, ref internalRet, rBuffer, ref responseTime);
                    if (iRet == 0)
                    {
                        ifSingleEnded = rBuffer[3];
                        p.responseTime = responseTime;
                        p.rec = Protocol.ModbusByteToStr(rBuffer, internalRet);
                        iRet = 0;
                    }
                    else
                    {
                        p.responseTime = responseTime;
                        p.rec = Protocol.ModbusByteToStr(rBuffer, internalRet);
                    }
                }
                else
                {
                    byte[] rByte = new byte[1];
                    // With a table entry, one coil is read and the first byte of the buffer
                    // becomes the mode.
                    iRet = ModFun.modReadCoils(io, ref p, funCode, addr, 1, 1, rByte);

                    if (iRet == 0)
                    {
                        ifSingleEnded = rByte[0];

                        iRet = 0;
                    }
                }
                // Any failure returns here, before the channel count or the description changes.
                if (iRet != 0) return iRet;

                // Before the first full update, the mode just read is written back through
                // Set17ZSingleEnded with needUpdateSetCmd raised.
                if (!io.hasFinishFirstUpdate)
                {
                    CmdDebug setcmd = new CmdDebug("SET");
                    setcmd.needUpdateSetCmd = true;
                    Set17ZSingleEnded(io, ref setcmd, ifSingleEnded);
                    setcmd.needUpdateSetCmd = false;
                }

                // The channel count and mode flag follow the mode that was read.
                if (ifSingleEnded == 0)
                {
                    if (io.module.ID.IndexOf("17Z") >= 0)
                    {
                        io.module.aiCh = 10;
                    }
                    else
                    {
                        io.module.aiCh = 8;
                    }
                    io.isSingleEnded = false;
                }
                else
                {
                    if (io.module.ID.IndexOf("17Z") >= 0)
                    {
                        io.module.aiCh = 20;
                    }
                    else
                    {
                        io.module.aiCh = 16;
                    }
                    io.isSingleEnded = true;
                }
                // This description uses p.cmdName, "17Z_SINGLE_ENDED", as its key, not the
                // "SINGLEENDED_DIFFERENTIAL" key the ASCII path updates.
                io.UpdateDescr(ref io, p.cmdName, value[ifSingleEnded]);
            }
            return iRet;
        }

                public static short GetSensorOffset(CIO io, ref CmdDebug p, ref double offset, SensorType sensor)
                {
                        short rc = 0;
                        short nRecLen = 0;
                        short nReturn = 0;
                        int offlinecmdIndex = -1;	/// for offline command index
                        int nCoef = 0;		/// for slope value conversion

                        string strCA100Value = string.Empty;
                        string strOffsetReturn = string.Empty;
                        string strOffsetValue = string.Empty;
                        string strGetOfflineCmd = string.Empty;

                        string rec = string.Empty;

                        string strStore = string.Empty;
                        string descr = string.Empty;

                        p.cmdType = CmdDebug.CT_GET;

                        // Each sensor type's command name is also the key of its offline command
                        // and description entries; ParticleCnt gets none.
                        switch (sensor)
                        {
                                case SensorType.Humidity:
                                        p.cmdName = "SENSOR_HUMIDITY_OFFSET";
                                        break;

                                case SensorType.Temperature:
                                        p.cmdName = "SENSOR_TEMPERATURE_OFFSET";
                                        break;

                                case SensorType.CO:
                                        p.cmdName = "SENSOR_CO_OFFSET";
                                        break;

                                case SensorType.CO2:
                                        p.cmdName = "SENSOR_CO2_OFFSET";
                                        break;

                                case SensorType.O2:
                                        p.cmdName = "SENSOR_O2_OFFSET";
                                        break;

                                case SensorType.NH3:
                                        p.cmdName = "SENSOR_NH3_OFFSET";
                                        break;

                                case SensorType.H2S:
                                        p.cmdName = "SENSOR_H2S_OFFSET";
                                        break;

                                case SensorType.HCHO:
                                        p.cmdName = "SENSOR_HCHO_OFFSET";
                                        break;

                                case SensorType.TVOC:
                                        p.cmdName = "SENSOR_TVOC_OFFSET";
                                        break;

                                case SensorType.PM25:
                                        p.cmdName = "SENSOR_PM25_OFFSET";
                                        break;

                                case SensorType.PM1:
                                        p.cmdName = "SENSOR_PM1_OFFSET";
                                        break;

                                case SensorType.PM10:
                                        p.cmdName = "SENSOR_PM10_OFFSET";
                                        break;

                                case SensorType.WinDirect:
                                        p.cmdName = "WIND_DIRECT_OFFSET";
                                        break;

                                case SensorType.WinSpeed:
                                        p.cmdName = "WIND_SPEED_OFFSET";
                                        break;

                                case SensorType.RainInsensity:
                                        p.cmdName = "RAIN_INTENSITY_OFFSET";
                                        break;

                                case SensorType.RainAmount:
                                        p.cmdName = "ACCU_RAINFALL_OFFSET";
                                        break;

                                case SensorType.ATM:
                                        p.cmdName = "ATM_OFFSET";
                                        break;

                                case SensorType.Altitude:
                                        p.cmdName = "ALTITUDE_OFFSET";
                                        break;

                                case SensorType.Lux:
                                        p.cmdName = "SENSOR_LUX_OFFSET";
                                        break;

                                // empty to remove the warning
                                case SensorType.ParticleCnt:
                                        break;
                        }

                        /// set to number of decimals for negative conversion
                        switch (sensor)
                        {
                                // The divisor matches the scale SetSensorOffset writes: hundredths
                                // for these five types, tenths for pressure, altitude and
                                // rainfall, and whole units for the rest.
                                case SensorType.Humidity:
                                case SensorType.Temperature:
                                case SensorType.O2:
                                case SensorType.WinSpeed:
                                case SensorType.RainInsensity:
                                        nCoef = 100;
                                        break;

                                case SensorType.ATM:
                                case SensorType.Altitude:
                                case SensorType.RainAmount:
                                        nCoef = 10;
                                        break;

                                case SensorType.CO:
                                case SensorType.CO2:
                                case SensorType.NH3:
                                case SensorType.H2S:
                                case SensorType.HCHO:
                                case SensorType.TVOC:
                                case SensorType.PM25:
                                case SensorType.PM1:
                                case SensorType.PM10:
                                case SensorType.WinDirect:
                                case SensorType.ParticleCnt:
                                        nCoef = 1;
                                        break;

                                case SensorType.Lux:
                                        nCoef = 1;
                                        break;
                        }

                        switch (io.useProtocol)
                        {
                                case -1:
                                case 0:
                                        // Only XN modules are queried; any other type returns 0
                                        // with offset unchanged.
                                        if (io.module.moduleType == (short)Var.ModuleType.XN)
                                        {
                                                strCA100Value = string.Empty;
                                                strOffsetValue = string.Empty;

                                                // Most query codes are two letters after the
                                                // address, but PM1, PM10 and the wind and rain codes
                                                // take three or four, so the command length varies.
                                                // The offline rebuild below depends on that length.
                                                switch (sensor)
                                                {
                                                        case SensorType.Humidity:
                                                                strCA100Value = string.Format("@{0:X2}HO", io.netAddress);
                                                                break;

                                                        case SensorType.Temperature:
                                                                strCA100Value = string.Format("@{0:X2}TO", io.netAddress);
                                                                break;

                                                        case SensorType.O2:
                                                                strCA100Value = string.Format("@{0:X2}OO", io.netAddress);
                                                                break;

                                                        case SensorType.CO:
                                                                strCA100Value = string.Format("@{0:X2}CO", io.netAddress);
                                                                break;

                                                        case SensorType.CO2:
                                                                strCA100Value = string.Format("@{0:X2}C2", io.netAddress);
                                                                break;

                                                        case SensorType.NH3:
                                                                strCA100Value = string.Format("@{0:X2}NO", io.netAddress);
                                                                break;

                                                        case SensorType.H2S:
                                                                strCA100Value = string.Format("@{0:X2}SO", io.netAddress);
                                                                break;

                                                        case SensorType.HCHO:
                                                                strCA100Value = string.Format("@{0:X2}H2", io.netAddress);
                                                                break;

                                                        case SensorType.TVOC:
                                                                strCA100Value = string.Format("@{0:X2}VO", io.netAddress);
                                                                break;

                                                        case SensorType.PM25:
                                                                strCA100Value = string.Format("@{0:X2}PO", io.netAddress);
                                                                break;

                                                        case SensorType.PM1:
                                                                strCA100Value = string.Format("@{0:X2}P1O", io.netAddress);
                                                                break;

                                                        case SensorType.PM10:
                                                                strCA100Value = string.Format("@{0:X2}P10O", io.netAddress);
                                                                break;

                                                        case SensorType.WinDirect:
                                                                strCA100Value = string.Format("@{0:X2}WDO", io.netAddress);
                                                                break;

                                                        case SensorType.WinSpeed:
                                                                strCA100Value = string.Format("@{0:X2}WSO", io.netAddress);
                                                                break;

                                                        case SensorType.RainInsensity:
                                                                strCA100Value = string.Format("@{0:X2}PIO", io.netAddress);
                                                                break;

                                                        case SensorType.ATM:
                                                                strCA100Value = string.Format("@{0:X2}PSO", io.netAddress);
                                                                break;

                                                        case SensorType.RainAmount:
                                                                strCA100Value = string.Format("@{0:X2}PAO", io.netAddress);
                                                                break;

                                                        case SensorType.Altitude:
                                                                strCA100Value = string.Format("@{0:X2}AO", io.netAddress);
                                                                break;

                                                        case SensorType.Lux:
                                                                strCA100Value = string.Format("@{0:X2}LO", io.netAddress);
                                                                break;

                                                        // empty to remove the warning
                                                        case SensorType.ParticleCnt:
                                                                break;
                                                }

                                                p.cmd = strCA100Value;

                                                offlinecmdIndex = -1;

                                                /// if usbProtocol = dcon , the offset value always get from Response,
                                                /// if usbProtocol = modubs, the offset value always get from response
                                                if (io.hasOfflineCmdList && !io.module.remote8K)
                                                {
                                                        // The stored set command holds "40", the query code
                                                        // and then the value, so the value starts at
                                                        // strCA100Value.Length - 1: index 4 for "@01HO" and
                                                        // index 5 for "@01P1O". Seven characters from there
                                                        // follow the rebuilt head and address.
                                                        strGetOfflineCmd = p.cmdName;

                                                        strStore = io.GetCmd(strGetOfflineCmd, ref offlinecmdIndex);

                                                        if ((strStore == string.Empty) || (offlinecmdIndex < 0))
                                                        {
                                                                /// can't find the command
                                                                nReturn = 15;
                                                        }
                                                        else
                                                        {
                                                                /// get the return command copy to Response,
                                                                strOffsetReturn = string.Empty;
                                                                strOffsetValue = string.Empty;
                                                                // The head character is coded by the two hex digits
                                                                // three from the end of the stored text, so "21"
                                                                // gives '!'.
                                                                strOffsetReturn = System.Convert.ToChar(System.Convert.ToByte(strStore.Substring(strStore.Length - 3, 2), 16)).ToString();
                                                                strOffsetValue = strStore.Substring(strCA100Value.Length - 1, 7);

                                                                rec = string.Format("{0}{1:X2}{2}", strOffsetReturn, io.netAddress, strOffsetValue);
                                                                nReturn = 0;
                                                        }
                                                }

                                                if (!io.isOffline)
                                                {
                                                        // Online, the real reply and its code replace the
                                                        // rebuilt ones; offline, the rebuilt reply is
                                                        // parsed.
                                                        nReturn = io.doDCONCmd(p, ref rc, p.cmd, ref rec, ref nRecLen);
                                                }

                                                /// get offset value success
                                                if (nReturn == 0)
                                                {
                                                        p.responseTime = nRecLen;
                                                        p.rec = rec;
                                                        /// case there has response
                                                        if (rec[0] != '!')
                                                        {
                                                                nReturn = 12;	// can't find the war
                                                        }
                                                        else
                                                        {
                                                                /// get offset value success and save to start command
                                                                offset = System.Convert.ToDouble(rec.Substring(3));

                                                                /// save to start command
                                                                if (io.hasOfflineCmdList && !io.module.remote8K)
                                                                {
                                                                        offlinecmdIndex = -1;

                                                                        strGetOfflineCmd = p.cmdName;

                                                                        strStore = io.GetCmd(strGetOfflineCmd, ref offlinecmdIndex);

                                                                        strOffsetValue = rec.Substring(3);

                                                                        // (int)'@' printed as X2 is "40", so the stored
                                                                        // command reads "40", the query code, the reply
                                                                        // value and "21F", for example "40HO+01.2521F".
                                                                        strStore = ((int)System.Convert.ToChar("@")).ToString("X2") + strCA100Value.Substring(3) + strOffsetValue + "21F";

                                                                        io.UpdateCmd(ref offlinecmdIndex, strGetOfflineCmd, strStore);

                                                                        // update to file
                                                                        descr = offset.ToString();
                                                                        // The description gets the parsed number under the
                                                                        // same key.
                                                                        io.UpdateDescr(ref io, strGetOfflineCmd, descr);
                                                                }
                                                        }
                                                }
                                        }
                                        break;

                                case 1:
                                case 2:
                                case 3:
                                        {
                                                ushort uAddress = 0;
                                                // uSlave starts at 3 and is passed as the function
                                                // code, and uAddress starts at 0 and is the
                                                // register; the lookup's return value is not
                                                // checked.
                                                ushort uSlave = 3;

                                                ModbusTable.GetModbus(io, ref p, ref uSlave, ref uAddress);

                                                ushort cValue = 0;
                                                nReturn = ModFun.modReadInt(io, ref p, uSlave, uAddress, ref cValue);

                                                if (nReturn == 0)
                                                {
                                                        // The register is signed and divided by the sensor's
                                                        // divisor: 0xFF83 (-125) on humidity gives -1.25,
                                                        // and 0x0064 on ATM gives 10.
                                                        offset = (float)((short)cValue) / nCoef;

                                                        descr = offset.ToString();

                                                        io.UpdateDescr(ref io, p.cmdName, descr);

                                                        // Before the first full update, the offset is
                                                        // written back through SetSensorOffset with
                                                        // needUpdateSetCmd raised.
                                                        if (!io.hasFinishFirstUpdate)
                                                        {
                                                                CmdDebug p2 = new CmdDebug("SET");

                                                                p2.needUpdateSetCmd = true;
                                                                SetSensorOffset(io, ref p2, offset, sensor);
                                                                p2.needUpdateSetCmd = false;
                                                        }
                                                }
                                        }
                                        break;

                                default:
                                        nReturn = 13;
                                        break;
                        }

                        return nReturn;
                }




                public static short GetSeaLevelPressure(CIO io, ref CmdDebug p, ref double fValue)
                {
                        short rc = 0;
                        short nRecLen = 0;
                        short nReturn = 0;
                        int nOffsetIndex = -1;	/// for offline command index
                        string descr = string.Empty;
                        string strOffsetReturn = string.Empty;
                        string strOffsetValue = string.Empty;

                        p.cmdType = CmdDebug.CT_GET;
                        p.cmdName = "SEA_LEVEL_PRESURE";

                        if (io.useProtocol < 1)
                        {
                                string cmd = string.Empty;
                                string sRec = string.Empty;

                                if (io.module.moduleType == (short)Var.ModuleType.XN)
                                {
                                        cmd = "@" + string.Format("{0:X2}SP", io.netAddress);
                                }

                                p.cmd = cmd;

                                // When the offline list applies, the reply is rebuilt from the
                                // stored command: the character coded by the hex pair three from
                                // the end, the address, then the seven characters after "40SP".
                                if (io.hasOfflineCmdList && !io.module.remote8K)
                                {
                                        nOffsetIndex = -1;

                                        strOffsetReturn = "SEA_LEVEL_PRESURE";

                                        string strStore = io.GetCmd(strOffsetReturn, ref nOffsetIndex);

                                        if ((strStore == string.Empty) || (nOffsetIndex < 0))
                                        {
                                                /// can't find the command
                                                nReturn = 15;
                                        }
                                        else
                                        {
                                                /// get the return command copy to Response,
                                                strOffsetReturn = System.Convert.ToChar(System.Convert.ToByte(strStore.Substring(strStore.Length - 3, 2), 16)).ToString();
                                                strOffsetValue = strStore.Substring(4, 7);

                                                sRec = string.Format("{0}{1:X2}{2}", strOffsetReturn, io.netAddress, strOffsetValue);
                                                nReturn = 0;
                                        }
                                }

                                // Online, the send replaces both the rebuilt reply and its code.
                                if (!io.isOffline)
                                {
                                        nReturn = io.doDCONCmd(p, ref rc, p.cmd, ref sRec, ref nRecLen);
                                }

                                // Any failure returns at once, before p.rec is set.
                                if (nReturn != 0)
                                {
                                        return nReturn;
                                }

                                if (nReturn == 0)
                                {
                                        p.responseTime = nRecLen;
                                        p.rec = sRec;
                                        if (sRec[0] != '!')
                                        {
                                                nReturn = 12;	// can't find the war
                                        }
                                        else
                                        {

                                                // The text after the header is parsed with the
                                                // current culture: "!011013.25" gives 1013.25.
                                                fValue = System.Convert.ToDouble(sRec.Substring(3));

                                                // save to start command
                                                if (io.hasOfflineCmdList && !io.module.remote8K)
                                                {
                                                        nOffsetIndex = -1;

                                                        strOffsetReturn = "SEA_LEVEL_PRESURE";

                                                        string strStore = io.GetCmd(strOffsetReturn, ref nOffsetIndex);

                                                        strOffsetValue = sRec.Substring(3);

                                                        // The stored set command becomes "40SP", the reply
                                                        // value and "21F".
                                                        strStore = "40SP" + strOffsetValue + "21F";

                                                        io.UpdateCmd(ref nOffsetIndex, strOffsetReturn, strStore);
                                                        /// update to file
                                                        descr = fValue.ToString();
                                                        io.UpdateDescr(ref io, strOffsetReturn, descr);
                                                }
                                        }
                                }
                        }
                        else
                        {
                                // Function 3 and register 498 are used directly, with no table
                                // lookup.
                                ushort uSlave = 3;
                                ushort uAddress = 498;

                                uint uValue = 0;

                                nReturn = ModFun.modReadLong(io, ref p, uSlave, uAddress, ref uValue, false);

                                if (nReturn == 0)
                                {
                                        // The register pair holds hundredths, so 101325 gives
                                        // 1013.25.
                                        fValue = (uValue / 100.0);

                                        descr = fValue.ToString();

                                        io.UpdateDescr(ref io, p.cmdName, descr);

                                        nReturn = 0;

                                        // Before the first full update, the value is written back
                                        // through SetSeaLevelPressure with needUpdateSetCmd
                                        // raised.
                                        if (!io.hasFinishFirstUpdate)
                                        {
                                                CmdDebug p2 = new CmdDebug("SET");

                                                p2.needUpdateSetCmd = true;
                                                SetSeaLevelPressure(io, ref p2, fValue);
                                                p2.needUpdateSetCmd = false;
                                        }
                                }
                        }
                        return nReturn;
                }



                public static short SetSeaLevelPressure(CIO io, ref CmdDebug p, double fValue)
                {
                        short rc = 0;
                        short nReturn = 0;
                        short nRecLen = 0;

                        p.cmdType = CmdDebug.CT_SET;
                        p.cmdName = "SEA_LEVEL_PRESURE";

                        if (io.useProtocol < 1)
                        {
                                string cmd = string.Empty;
                                string rec = string.Empty;

                                if (io.module.moduleType == (short)Var.ModuleType.XN)
                                {
                                        cmd = "@" + string.Format("{0:X2}SP", io.netAddress) + Utility.Double2Str(fValue, 4, 2);
                                }

                                p.cmd = cmd;
                                p.cmd = cmd;

                                if (io.hasOfflineCmdList && !io.module.remote8K)
                                {
                                        /// search array store this command and save the ramge

                                        int offlinecmdIndex = -1;
                                        string value = string.Empty;
                                        // With no command built, which happens for a module that
                                        // is not XN, the call returns 0 before storing or sending
                                        // anything.
                                        if (cmd == string.Empty)
                                        {
                                                return nReturn;
                                        }
                                        value = cmd.Substring(3);
                                        string strCmdIndex = "SEA_LEVEL_PRESURE";

                                        // The command is stored under "SEA_LEVEL_PRESURE" with the
                                        // hex code of its first character and the text after the
                                        // first three characters.
                                        io.SetCmd(ref offlinecmdIndex, string.Format("{0:X2}", System.Convert.ToByte(cmd[0])), strCmdIndex, value, ref rec);

                                        if (offlinecmdIndex < 0)
                                        {
                                                nReturn = 15;
                                        }
                                        else
                                        {
                                                nReturn = 0;
                                        }
                                }

                                // Online, the send replaces the stored-command result.
                                if (!io.isOffline)
                                {
                                        nReturn = io.doDCONCmd(p, ref rc, p.cmd, ref rec, ref nRecLen);
                                }

                                // Failures return at once and leave p.rec as it was.
                                if (nReturn != 0)
                                {
                                        return nReturn;
                                }

                                if (nReturn == 0)
                                {
                                        p.responseTime = nRecLen;
                                        p.rec = rec;
                                        if (rec[0] != '!')
                                        {
                                                nReturn = 12;	// can't find the war
                                        }
                                        else
                                        {
                                                nReturn = 0;
                                                return nReturn;
                                        }
                                }
                        }
                        else		/// protocol is Modbus
                        {
                                ushort uAddress = 498;
                                // The value is scaled to hundredths and truncated, so 1013.25
                                // becomes 101325 and 1013.257 becomes 101325 too.
                                uint uValue = (uint)(fValue * 100);
                                // This is the register GetSeaLevelPressure reads.
                                nReturn = ModFun.modWriteLong(io, ref p, uAddress, uValue, false);
                                if (nReturn == 0)
                                {
                                        nReturn = 0;
                                }
                        }

                        return nReturn;
                }




                public static short SaveSeaLevelPressureToEEP(CIO io, ref CmdDebug p)
                {
                        short rc = 0;
                        short nReturn = 0;
                        short nRecLen = 0;

                        p.cmdType = CmdDebug.CT_SET;
                        p.cmdName = "SAVE_SEA_LEVEL_PRESURE_EEP";

                        if (io.useProtocol < 1)
                        {
                                string cmd = string.Empty;
                                string rec = string.Empty;

                                if (io.module.moduleType == (short)Var.ModuleType.XN)
                                {
                                        cmd = "@" + string.Format("{0:X2}SPS", io.netAddress);
                                }

                                p.cmd = cmd;

                                /// save to flash, needn't command..
                                if (io.isOffline)
                                {
                                        return 0;
                                }

                                nReturn = io.doDCONCmd(p, ref rc, cmd, ref rec, ref nRecLen);

                                if (nReturn != 0)
                                {
                                        return nReturn;
                                }

                                if (nReturn == 0)
                                {
                                        p.responseTime = nRecLen;
                                        p.rec = rec;
                                        // A reply not starting with '!' gives 12.
                                        if (rec[0] != '!')
                                        {
                                                nReturn = 12;	// can't find the war
                                        }
                                        else
                                        {
                                                nReturn = 0;
                                                return nReturn;
                                        }
                                }
                        }
                        else		/// protocol is Modbus
                        {
                                ushort uAddress = 283;

                                nReturn = ModFun.modWriteSingleCoil(io, ref p, uAddress, true);

                                if (nReturn == 0)
                                {
                                        nReturn = 0;
                                }
                        }

                        return nReturn;
                }




                public static short GetLeakIndex(CIO io, ref CmdDebug p, short enSoftConfig, ref short lIndex)
                {
                        short rc = 0;
                        short nRecLen = 0;
                        short nReturn = 0;
                        int nOffsetIndex = -1;	/// for offline command index
                        string descr = string.Empty;
                        string strOffsetReturn = string.Empty;
                        string strOffsetValue = string.Empty;

                        p.cmdName = "LEAKAGE_INDEX";

                        switch (io.useProtocol)
                        {
                                case -1:
                                case 0:
                                        if (io.module.moduleType == (short)Var.ModuleType.XN)
                                        {
                                                string cmd = string.Empty;
                                                string sRec = string.Empty;

                                                if (io.module.moduleType == (short)Var.ModuleType.XN)
                                                {
                                                        if (enSoftConfig == 1)
                                                        {
                                                                p.cmdType = CmdDebug.CT_GET;
                                                                cmd = string.Format("@{0:X2}LT", io.netAddress);
                                                        }
                                                        else
                                                        {
                                                                p.cmdType = -1;
                                                                cmd = string.Format("@{0:X2}LTV", io.netAddress);
                                                        }
                                                }

                                                p.cmd = cmd;

                                                // Only the CT_GET form uses the offline list; its
                                                // reply is rebuilt from the head character, the
                                                // address and the two characters after "40LT" in the
                                                // stored command.
                                                if ((enSoftConfig == 1) && (io.hasOfflineCmdList) && (!io.module.remote8K))
                                                {
                                                        nOffsetIndex = -1;

                                                        strOffsetReturn = "LEAKAGE_INDEX";

                                                        string strStore = io.GetCmd(strOffsetReturn, ref nOffsetIndex);

                                                        if ((strStore == string.Empty) || (nOffsetIndex < 0))
                                                        {
                                                                /// can't find the command
                                                                nReturn = 15;
                                                        }
                                                        else
                                                        {
                                                                /// get the return command copy to Response,
                                                                strOffsetReturn = System.Convert.ToChar(System.Convert.ToByte(strStore.Substring(strStore.Length - 3, 2), 16)).ToString();
                                                                strOffsetValue = strStore.Substring(4, 2);

                                                                sRec = string.Format("{0}{1:X2}{2}", strOffsetReturn, io.netAddress, strOffsetValue);
                                                                nReturn = 0;
                                                        }
                                                }

                                                if (!io.isOffline)
                                                {
                                                        nReturn = io.doDCONCmd(p, ref rc, p.cmd, ref sRec, ref nRecLen);
                                                }
                                                else
                                                {
                                                        // Offline, the cmdType -1 form gets "!0000", which
                                                        // parses to 0; the CT_GET form keeps its rebuilt
                                                        // reply.
                                                        if (p.cmdType == -1)
                                                        {
                                                                sRec = "!0000";
                                                                nReturn = 0;
                                                        }
                                                }

                                                if (nReturn == 0)
                                                {
                                                        p.responseTime = nRecLen;
                                                        p.rec = sRec;
                                                        if (sRec[0] != '!')
                                                        {
                                                                nReturn = 12;	// can't find the war
                                                        }
                                                        else
                                                        {
                                                                // Two hex digits follow the header, so "!010A" gives
                                                                // 10.
                                                                lIndex = System.Convert.ToInt16(sRec.Substring(3, 2), 16);

                                                                if (enSoftConfig == 1)
                                                                {
                                                                        if (io.hasOfflineCmdList && !io.module.remote8K)
                                                                        {
                                                                                nOffsetIndex = -1;

                                                                                strOffsetReturn = "LEAKAGE_INDEX";

                                                                                string strStore = io.GetCmd(strOffsetReturn, ref nOffsetIndex);

                                                                                strOffsetValue = sRec.Substring(3);

                                                                                // The stored set command becomes "40LT", the reply
                                                                                // value and "21F".
                                                                                strStore = "40LT" + strOffsetValue + "21F";

                                                                                io.UpdateCmd(ref nOffsetIndex, strOffsetReturn, strStore);

                                                                                // update to file
                                                                                descr = lIndex.ToString();
                                                                                io.UpdateDescr(ref io, strOffsetReturn, descr);
                                                                        }
                                                                }
                                                                nReturn = 0;
                                                        }
                                                }
                                        }
                                        break;

                                case 1:
                                case 2:
                                case 3:
                                        {
                                                // Function 3 and register 496 are the defaults
                                                // handed to the lookup.
                                                ushort uAddress = 496;
                                                ushort uSlave = 3;
                                                ushort[] uValues = new ushort[6];
                                                strOffsetReturn = "LEAKAGE_INDEX";

                                                if (enSoftConfig == 1)
                                                {
                                                        p.cmdType = CmdDebug.CT_GET;
                                                }
                                                else
                                                {
                                                        p.cmdType = -1;
                                                }

                                                // Offline, the cmdType -1 form returns 0 with lIndex
                                                // 0 and reads nothing; the CT_GET form still goes to
                                                // the bus.
                                                if (io.isOffline && (p.cmdType == -1))
                                                {
                                                        lIndex = 0;
                                                        nReturn = 0;
                                                }
                                                else
                                                {
                                                        if (!ModbusTable.GetModbus(io, ref p, ref uSlave, ref uAddress))
                                                        {
                                                                // On a failed lookup the CT_GET form reads register
                                                                // 495, the one SetLeakIndex falls back to, and the
                                                                // other form reads register 1; nothing is logged.
                                                                if (enSoftConfig == 1)
                                                                {
                                                                        p.cmdType = CmdDebug.CT_GET;
                                                                        uAddress = 495;
                                                                }
                                                                else
                                                                {
                                                                        p.cmdType = -1;
                                                                        uAddress = 1;
                                                                }
                                                        }

                                                        nReturn = ModFun.modReadRegisters(io, ref p, uSlave, uAddress, 1, uValues);
                                                        if (nReturn == 0)
                                                        {
                                                                // The register is taken as signed, so 0xFFFF reads
                                                                // -1.
                                                                lIndex = (short)uValues[0];

                                                                // Only the CT_GET form updates the description and,
                                                                // before the first full update, writes the value
                                                                // back through SetLeakIndex.
                                                                if (p.cmdType == CmdDebug.CT_GET)
                                                                {
                                                                        descr = lIndex.ToString();
                                                                        io.UpdateDescr(ref io, p.cmdName, descr);

                                                                        if (!io.hasFinishFirstUpdate)
                                                                        {
                                                                                CmdDebug p2 = new CmdDebug("SET");

                                                                                p2.needUpdateSetCmd = true;
                                                                                SetLeakIndex(io, ref p2, lIndex);
                                                                                p2.needUpdateSetCmd = false;
                                                                        }
                                                                }
                                                                nReturn = 0;
                                                        }
                                                }
                                        }
                                        break;

                                default:
                                        nReturn = 13;
                                        break;
                        }
                        return nReturn;
                }




                public static short SetLeakIndex(CIO io, ref CmdDebug p, short lIndex)
                {
                        short rc = 0;
                        short nReturn = 0;
                        short nRecLen = 0;

                        p.cmdType = CmdDebug.CT_SET;
                        p.cmdName = "LEAKAGE_INDEX";

                        switch (io.useProtocol)
                        {
                                case -1:
                                case 0:
                                        if (io.module.moduleType == (short)Var.ModuleType.XN)
                                        {
                                                string cmd = string.Empty;
                                                string rec = string.Empty;

                                                if (io.module.moduleType == (short)Var.ModuleType.XN)
                                                {
                                                        // X2 is only a minimum width, so 10 gives "@01LT0A"
                                                        // and 300 gives "@01LT12C".
                                                        cmd = string.Format("@{0:X2}LT{1:X2}", io.netAddress, lIndex);
                                                }

                                                p.cmd = cmd;

                                                if (io.hasOfflineCmdList && !io.module.remote8K)
                                                {
                                                        /// search array store this command and save the ramge

                                                        int offlinecmdIndex = -1;
                                                        string value = string.Empty;
                                                        value = cmd.Substring(3);
                                                        string strCmdIndex = "LEAKAGE_INDEX";

                                                        // The command is stored under "LEAKAGE_INDEX" with
                                                        // the hex code of its first character and the text
                                                        // after the first three characters.
                                                        io.SetCmd(ref offlinecmdIndex, string.Format("{0:X2}", System.Convert.ToByte(cmd[0])), strCmdIndex, value, ref rec);

                                                        if (offlinecmdIndex < 0)
                                                        {
                                                                nReturn = 15;
                                                        }
                                                        else
                                                        {
                                                                nReturn = 0;
                                                        }
                                                }

                                                // Online, the send replaces the stored-command
                                                // result.
                                                if (!io.isOffline)
                                                {
                                                        nReturn = io.doDCONCmd(p, ref rc, p.cmd, ref rec, ref nRecLen);
                                                }

                                                if (nReturn == 0)
                                                {
                                                        p.responseTime = nRecLen;
                                                        p.rec = rec;
                                                        if (rec[0] != '!')
                                                        {
                                                                nReturn = 12;	// can't find the war
                                                        }
                                                        else
                                                        {
                                                                nReturn = 0;
                                                        }
                                                }
                                        }
                                        break;

                                case 1:
                                case 2:
                                case 3:		/// protocol is Modbus
                                        {
                                                ushort uAddress = 495;
                                                // Only uAddress reaches the write; on a failed
                                                // lookup it is set to 495, the register
                                                // GetLeakIndex's CT_GET form reads.
                                                ushort uSlave = 16;
                                                ushort[] uValues = new ushort[6];

                                                if (!ModbusTable.GetModbus(io, ref p, ref uSlave, ref uAddress))
                                                {
                                                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                                                        uAddress = 495;
                                                }

                                                // The short is stored as its 16-bit pattern, so -1
                                                // is written as 0xFFFF.
                                                uValues[0] = (ushort)lIndex;

                                                nReturn = ModFun.modWriteRegisters(io, ref p, uAddress, 1, uValues);

                                                if (nReturn == 0)
                                                {
                                                        nReturn = 0;
                                                }
                                        }
                                        break;

                                default:
                                        nReturn = 13;
                                        break;
                        }

                        return nReturn;
                }




                public static short GetBeeperConfig(CIO io, ref CmdDebug p, ref ushort time)
                {
                        short rc = 0;
                        short nRecLen = 0;
                        short nReturn = 0;

                        int nOffsetIndex = -1;	/// for offline command index

                        string descr = string.Empty;
                        string strOffsetReturn = string.Empty;
                        string strOffsetValue = string.Empty;

                        p.cmdType = CmdDebug.CT_GET;

                        string cmdName = string.Empty;
                        p.cmdName = "BEEP_CONFIG";

                        switch (io.useProtocol)
                        {
                                case -1:
                                case 0:
                                        if (io.module.moduleType == (short)Var.ModuleType.XN)
                                        {
                                                string cmd = string.Empty;
                                                string sRec = string.Empty;

                                                if (io.module.moduleType == (short)Var.ModuleType.XN)
                                                {
                                                        cmd = string.Format("@{0:X2}BA", io.netAddress);
                                                }

                                                p.cmd = cmd;

                                                // When the offline list applies, the reply is
                                                // rebuilt from the head character, the address and
                                                // the two characters after "40BA".
                                                if (io.hasOfflineCmdList && !io.module.remote8K)
                                                {
                                                        descr = "BEEP_CONFIG";

                                                        strOffsetReturn = io.GetCmd(descr, ref nOffsetIndex);

                                                        if ((strOffsetReturn == string.Empty) || (nOffsetIndex < 0))
                                                        {
                                                                /// can't find the command
                                                                nReturn = 15;
                                                        }
                                                        else
                                                        {
                                                                /// get the return command copy to Response,
                                                                string strHead = System.Convert.ToChar(System.Convert.ToByte(strOffsetReturn.Substring(strOffsetReturn.Length - 3, 2), 16)).ToString();
                                                                strOffsetValue = strOffsetReturn.Substring(4, 2);

                                                                sRec = string.Format("{0}{1:X2}{2}", strHead, io.netAddress, strOffsetValue);
                                                                nReturn = 0;
                                                        }
                                                }

                                                // Online, the send replaces the rebuilt reply and
                                                // its code.
                                                if (!io.isOffline)
                                                {
                                                        nReturn = io.doDCONCmd(p, ref rc, p.cmd, ref sRec, ref nRecLen);
                                                }

                                                if (nReturn == 0)
                                                {
                                                        p.responseTime = nRecLen;
                                                        p.rec = sRec;
                                                        if (sRec[0] != '!')
                                                        {
                                                                nReturn = 12;	// can't find the war
                                                        }
                                                        else
                                                        {
                                                                // "!0132" gives 0x32, that is 50, described as
                                                                // "50ms".
                                                                time = System.Convert.ToUInt16(sRec.Substring(3, 2), 16);

                                                                ///   save to start command
                                                                if (io.hasOfflineCmdList && !io.module.remote8K)
                                                                {
                                                                        nOffsetIndex = -1;

                                                                        descr = "BEEP_CONFIG";

                                                                        strOffsetReturn = io.GetCmd(descr, ref nOffsetIndex);

                                                                        strOffsetValue = sRec.Substring(3);

                                                                        // The stored set command becomes "40BA", the reply
                                                                        // value and "21F".
                                                                        strOffsetReturn = "40BA" + strOffsetValue + "21F";

                                                                        io.UpdateCmd(ref nOffsetIndex, descr, strOffsetReturn);

                                                                        // update to file
                                                                        cmdName = time.ToString() + "ms";
                                                                        io.UpdateDescr(ref io, descr, cmdName);
                                                                }
                                                        }
                                                }
                                        }
                                        break;

                                case 1:
                                case 2:
                                case 3:		/// protocol is Modbus
                                        {
                                                ushort uAddress = 496;
                                                ushort uSlave = 3;
                                                ushort[] uValue = new ushort[6];

                                                uAddress = 496;
                                                // This one-register read fills only the first of the
                                                // six buffer entries.
                                                nReturn = ModFun.modReadRegisters(io, ref p, uSlave, uAddress, 1, uValue);

                                                if (nReturn == 0)
                                                {
                                                        time = uValue[0];
                                                        nReturn = 0;

                                                        cmdName = time.ToString() + "ms";
                                                        io.UpdateDescr(ref io, p.cmdName, cmdName);

                                                        if (!io.hasFinishFirstUpdate)
                                                        {
                                                                CmdDebug p2 = new CmdDebug("SET");

                                                                p2.needUpdateSetCmd = true;
                                                                SetBeeperConfig(io, ref p2, time);
                                                                p2.needUpdateSetCmd = false;
                                                        }
                                                }
                                        }
                                        break;

                                default:
                                        nReturn = 13;
                                        break;
                        }

                        return nReturn;
                }




                public static short SetBeeperConfig(CIO io, ref CmdDebug p, ushort time)
                {
                        short rc = 0;
                        short nReturn = 0;
                        short nRecLen = 0;

                        p.cmdType = CmdDebug.CT_SET;
                        p.cmdName = "BEEP_CONFIG";

                        switch (io.useProtocol)
                        {
                                case -1:
                                case 0:
                                        if (io.module.moduleType == (short)Var.ModuleType.XN)
                                        {
                                                string cmd = string.Empty;
                                                string sRec = string.Empty;

                                                if (io.module.moduleType == (short)Var.ModuleType.XN)
                                                {
                                                        // 50 gives "@01BA32"; X2 only sets a minimum width,
                                                        // so 300 gives "@01BA12C".
                                                        cmd = string.Format("@{0:X2}BA{1:X2}", io.netAddress, time);
                                                }

                                                p.cmd = cmd;

                                                if (io.hasOfflineCmdList && !io.module.remote8K)
                                                {
                                                        /// search array store this command and save the ramge

                                                        int offlinecmdIndex = -1;
                                                        string value = string.Empty;
                                                        value = cmd.Substring(3);
                                                        string strCmdIndex = "BEEP_CONFIG";

                                                        // The command is stored under "BEEP_CONFIG" with the
                                                        // hex code of its first character and the text after
                                                        // the first three characters.
                                                        io.SetCmd(ref offlinecmdIndex, string.Format("{0:X2}", System.Convert.ToByte(cmd[0])), strCmdIndex, value, ref sRec);

                                                        if (offlinecmdIndex < 0)
                                                        {
                                                                nReturn = 15;
                                                        }
                                                        else
                                                        {
                                                                nReturn = 0;
                                                        }
                                                }

                                                // Online, the send replaces the stored-command
                                                // result.
                                                if (!io.isOffline)
                                                {
                                                        nReturn = io.doDCONCmd(p, ref rc, p.cmd, ref sRec, ref nRecLen);
                                                }

                                                if (nReturn == 0)
                                                {
                                                        p.responseTime = nRecLen;
                                                        p.rec = sRec;
                                                        if (sRec[0] != '!')
                                                        {
                                                                nReturn = 12;	// can't find the war
                                                        }
                                                        else
                                                        {
                                                                nReturn = 0;
                                                        }
                                                }
                                        }
                                        break;

                                case 1:
                                case 2:
                                case 3:		/// protocol is Modbus
                                        {
                                                ushort uAddress = 496;

                                                ushort[] uValues = new ushort[6];

                                                uValues[0] = time;

                                                // Only the first of the six buffer entries is
                                                // written.
                                                nReturn = ModFun.modWriteRegisters(io, ref p, uAddress, 1, uValues);

                                                if (nReturn == 0)
                                                {
                                                        nReturn = 0;
                                                }
                                        }
                                        break;

                                default:
                                        nReturn = 13;
                                        break;
                        }

                        return nReturn;
                }

        public static Int16 SetDLBuzzerEnStatus(CIO io, ref CmdDebug p, UInt32 Status)
        {
            Int16 retCode = 0;
            Int16 retryTime = 0;
            Int16 responseTime = 0;         //實際把資料往來時間 (Byte * 10)ms
            //***************************************************

            p.cmdType = CmdDebug.CT_SET;
            p.cmdName = ("BUZZER_STATUS");
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    if (io.module.moduleType == (short)Var.ModuleType.XN)
                    {
                        string cmdA = string.Empty;
                        string reC = string.Empty;

                        if (io.module.moduleType == (short)Var.ModuleType.XN)
                        {
                            // The width follows the channel count: 9 to 16 channels use four hex
                            // digits, 17 to 24 six, 25 to 32 eight, and any other count two. With
                            // 12 channels at address 1, Status 0x0805 gives "@01BE0805".
                            if (io.module.aiCh > 8 && io.module.aiCh <= 16)
                            {
                                cmdA = String.Format("@{0:X2}BE{1:X4}", io.netAddress, Status);
                            }
                            else if (io.module.aiCh > 16 && io.module.aiCh <= 24)
                            {
                                cmdA = String.Format("@{0:X2}BE{1:X6}", io.netAddress, Status);
                            }
                            else if (io.module.aiCh > 24 && io.module.aiCh <= 32)
                            {
                                cmdA = String.Format("@{0:X2}BE{1:X8}", io.netAddress, Status);
                            }
                            else
                            {
                                cmdA = String.Format("@{0:X2}BE{1:X2}", io.netAddress, Status);
                            }
                        }
                        p.cmd = (cmdA);

                        //---------------------------------------------------------------
                        //確認有沒有已經儲存好的 offline command
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        { 
                            //--------------------------------------------------------------
                            Int32 updateAnyWay = -1;
                            String newCmd = string.Empty;

                            newCmd = cmdA.Substring(3);

                            String cmdType = "BUZZER_STATUS";
                            // The command is stored under "BUZZER_STATUS" with the hex code of its
                            // first character and the text after the first three characters.
                            io.SetCmd(ref updateAnyWay, string.Format("{0:X2}", Convert.ToByte(cmdA[0])),
                                        cmdType, newCmd, ref reC);
                            if (updateAnyWay < 0)
                            {
                                /*沒有對應的 command */
                                retCode = 15;
                            }
                            else
                            {
                                retCode = 0;
                            }
                        }
                        //---------------------------------------------------------------

                        if (!io.isOffline)
                        {
                            // Online, the send replaces the stored-command result.
                            retCode = io.doDCONCmd(p, ref retryTime, p.cmd, ref reC, ref responseTime);
                        }

                        if (retCode == 0)
                        {
                            p.responseTime = responseTime;
                            p.rec = reC;

                            //------------------------------------------------------------
                            //分析 DCON command 的資料
                            if (reC[0] != '!')
                            {
                                retCode = 12;
                            }
                        }
                    }
                    break;
                //***************************************************
                //直接用 modbus 的方式讀取
                case 1:
                case 2:
                case 3:
                    //----------------------------------------
                    ushort moduleModbusID = 0;
                    UInt16 callFunc = 15;
                    byte[] sourceText = new byte[2];

                    // Function 15 is the default handed to the lookup; on a failed lookup the
                    // coils start at 0x1C0 and nothing is logged.
                    if (!ModbusTable.GetModbus(io, ref p, ref callFunc, ref moduleModbusID))
                    {
                        moduleModbusID = 0x1c0; //Define By SPEC.
                    }
                    //----------------------------------------
                    Int16 cnt = Var.toByte(io.module.aiCh);
                    sourceText = new byte[cnt];
                    // Var.toByte(io.module.aiCh) sets how many bytes of Status are sent, least
                    // significant first: with two bytes, 0x0805 becomes {0x05, 0x08}.
                    for (int i = 0; i < cnt; i++)
                    {
                        sourceText[i] = (Byte)(Status >> (i * 8));
                    }

                    // The coil count is the channel count and the byte count is the packed length.
                    retCode = ModFun.modWriteCoils(io, ref p, moduleModbusID,
                                                     io.module.aiCh, cnt, sourceText);
                    if (retCode == 0)
                    {
                        retCode = 0;
                    }
                    break;
                default:
                    retCode = 13;
                    break;
            }

            return retCode;
        }

        /// <summary>
        /// Reads the buzzer enable bits into Status and passes them, with the channel count, to
        /// Utility.toBinary to fill enBits. The ASCII path uses the same widths as
        /// SetDLBuzzerEnStatus and refreshes the offline command and description. The Modbus path
        /// reads aiCh coils, updates the description and, before the first full update, writes the
        /// value back through SetDLBuzzerEnStatus.
        /// </summary>
        public static Int16 GetDLBuzzerEnStatus(CIO io, ref CmdDebug p, ref UInt32 Status, byte[] enBits)
        {
            Int16 retCode = 0;
            Int16 retryTime = 0;
            Int16 responseTime = 0;         //實際把資料往來時間 (Byte * 10)ms

            Int32 cnt = -1;
            String str = string.Empty;
            String readCmd = string.Empty;

            p.cmdType = CmdDebug.CT_GET;
            p.cmdName = "BUZZER_STATUS";

            //************************************************************************
            //根據不同的 Use Protocol, 會利用不同方式去讀資料.
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    if (io.module.moduleType == (short)Var.ModuleType.XN)
                    {
                        string cmdA = string.Empty;
                        string reC = string.Empty;

                        if (io.module.moduleType == (short)Var.ModuleType.XN)
                        {
                            cmdA = String.Format("@{0:X2}BE", io.netAddress);
                        }
                        p.cmd = (cmdA);

                        //---------------------------------------------------------------
                        //確認有沒有已經儲存好的 offline command
                        cnt = -1;
                        // When the offline list applies, the reply is rebuilt from the stored
                        // command: the character coded by the hex pair three from the end, the
                        // address, then as many characters after "40BE" as the channel count's
                        // width.
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            //--------------------------------------------------------------
                            String cmdType = "BUZZER_STATUS";

                            //--------------------------------------------------------------
                            readCmd = io.GetCmd(cmdType, ref cnt);
                            if (readCmd == string.Empty || cnt < 0)
                            {
                                /*沒有對應的 command */
                                retCode = 15;
                            }
                            else
                            {
                                //將原本的 checkSum 換成現在的
                                String tag = Convert.ToChar(
                                    Convert.ToByte(readCmd.Substring(readCmd.Length - 3, 2), 16)).ToString();

                                String dataPart = string.Empty;

                                if (io.module.aiCh > 8 && io.module.aiCh <= 16)
                                {
                                    dataPart = readCmd.Substring(4, 4);
                                }
                                else if (io.module.aiCh > 16 && io.module.aiCh <= 24)
                                {
                                    dataPart = readCmd.Substring(4, 6);
                                }
                                else if (io.module.aiCh > 24 && io.module.aiCh <= 32)
                                {
                                    dataPart = readCmd.Substring(4, 8);
                                }
                                else
                                {
                                    dataPart = readCmd.Substring(4, 2);
                                }

                                reC = String.Format("{0}{1:X2}{2}",
                                                     tag, io.netAddress, dataPart);
                                retCode = 0;
                            }
                        }
                        //---------------------------------------------------------------

                        if (!io.isOffline)
                        {
                            // Online, the send replaces the rebuilt reply and its code.
                            retCode = io.doDCONCmd(p, ref retryTime, p.cmd, ref reC, ref responseTime);
                        }

                        if (retCode == 0)
                        {
                            p.responseTime = responseTime;
                            p.rec = reC;

                            //------------------------------------------------------------
                            //分析 DCON command 的資料
                            if (reC[0] != '!')
                            {
                                retCode = 12;
                            }
                            else
                            {
                                // The widths match the setter: 12 channels read four digits, so
                                // "!010805" gives 0x0805.
                                if (io.module.aiCh > 8 && io.module.aiCh <= 16)
                                {
                                    Status = Convert.ToUInt32(reC.Substring(3, 4), 16);
                                }
                                else if (io.module.aiCh > 16 && io.module.aiCh <= 24)
                                {
                                    Status = Convert.ToUInt32(reC.Substring(3, 6), 16);
                                }
                                else if (io.module.aiCh > 24 && io.module.aiCh <= 32)
                                {
                                    Status = Convert.ToUInt32(reC.Substring(3, 8), 16);
                                }
                                else
                                {
                                    Status = Convert.ToUInt32(reC.Substring(3, 2), 16);
                                }

                                Utility.toBinary(Status, io.module.aiCh, enBits);

                                //更新 DCON online cmd 的資料
                                if (io.hasOfflineCmdList && !io.module.remote8K)
                                {
                                    var cmdType = "BUZZER_STATUS";

                                    cnt = -1;
                                    readCmd = io.GetCmd(cmdType, ref cnt);
                                    string readTag = reC.Substring(3);

                                    // The stored set command becomes "40BE", the reply value and
                                    // "21F".
                                    readCmd = "40BE" + readTag + "21F";
                                    io.UpdateCmd(ref cnt, cmdType, readCmd);

                                    //*****************************************************
                                    if (io.module.aiCh > 8)//~BE0800
                                    {
                                        // Above 8 channels the description uses at least four hex
                                        // digits, so 24 channels with Status 0x123456 show
                                        // "123456"; 8 channels or fewer show at least two.
                                        str = Status.ToString("X4");
                                        //-----------------------------------------------------
                                    }
                                    else//~BE05
                                    {
                                        str = Status.ToString("X2");
                                    }
                                    io.UpdateDescr(ref io, cmdType, str);
                                }
                            }
                            //------------------------------------------------------------
                        }
                    }
                    break;
                //***************************************************
                //直接用 modbus 的方式讀取
                case 1:
                case 2:
                case 3:
                    //----------------------------------------
                    ushort moduleModbusID = 0;
                    // Seven bytes hold up to 56 coils.
                    byte[] readBytes = new byte[7]; //最多7組DO
                    UInt16 callFunc = 1;

                    string sourceText = string.Empty;
                    // Function 1 is the default; a failed lookup starts at coil 0x1C0, the
                    // setter's fallback, and nothing is logged.
                    if (!ModbusTable.GetModbus(io, ref p, ref callFunc, ref moduleModbusID))
                    {
                        moduleModbusID = 0x1c0; //Define By SPEC.
                    }
                    //----------------------------------------

                    short aiCh = Var.toByte(io.module.aiCh);
                    retCode = ModFun.modReadCoils(io, ref p, callFunc, moduleModbusID,
                                                     io.module.aiCh, aiCh, readBytes);

                    if (retCode == 0)
                    {
                        Status = 0;
                        for (int i = 0; i < aiCh; i++)
                        {
                            // Bytes are assembled low byte first, so {0x05, 0x08} gives 0x0805.
                            Status += (uint)(readBytes[i] << (i * 8));
                        }
                        //*****************************************************
                        if (io.module.aiCh > 8) //~BE0800
                        {
                            str = Status.ToString("X4");
                        }
                        else    //~BE05
                        {
                            str = Status.ToString("X2");
                        }
                        io.UpdateDescr(ref io, p.cmdName, str);
                        Utility.toBinary(Status, io.module.aiCh, enBits);
                        //更新給上層需要用到的值.
                        if (!io.hasFinishFirstUpdate)
                        {
                            CmdDebug p2 = new CmdDebug("SET");
                            p2.needUpdateSetCmd = true;
                            AIProtocol.SetDLBuzzerEnStatus(io, ref p2, Status);
                            p2.needUpdateSetCmd = false;
                        }
                    }
                    break;
                default:
                    retCode = 13;
                    break;
            }

            return retCode;
        }

        public static Int16 SetDL30xAutoBaseline(CIO io, ref CmdDebug p, Int16 enStatus)
        {
            Int16 retCode = 0;
            Int16 retryTime = 0;
            Int16 responseTime = 0;         //實際把資料往來時間 (Byte * 10)ms
            //***************************************************

            p.cmdType = CmdDebug.CT_SET;
            p.cmdName = ("AUTO_BASELINE");
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    if (io.module.moduleType == (short)Var.ModuleType.XN)
                    {
                        string cmdA = string.Empty;
                        string reC = string.Empty;

                        if (io.module.moduleType == (short)Var.ModuleType.XN)
                        {
                            // enStatus 1 at address 1 gives "@01ABC1"; X has no fixed width, so 16
                            // would give "@01ABC10".
                            cmdA = String.Format("@{0:X2}ABC{1:X}", io.netAddress, enStatus);
                        }
                        p.cmd = (cmdA);

                        //---------------------------------------------------------------
                        //確認有沒有已經儲存好的 offline command
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            //--------------------------------------------------------------
                            Int32 updateAnyWay = -1;
                            String newCmd = string.Empty;

                            newCmd = cmdA.Substring(3);

                            String cmdType = "AUTO_BASELINE";
                            // The command is stored under "AUTO_BASELINE" with the hex code of its
                            // first character and the text after the first three characters.
                            io.SetCmd(ref updateAnyWay, string.Format("{0:X2}", Convert.ToByte(cmdA[0])),
                                        cmdType, newCmd, ref reC);
                            if (updateAnyWay < 0)
                            {
                                /*沒有對應的 command */
                                retCode = 15;
                            }
                            else
                            {
                                retCode = 0;
                            }
                        }
                        //---------------------------------------------------------------

                        if (!io.isOffline)
                        {
                            // Online, the send replaces the stored-command result.
                            retCode = io.doDCONCmd(p, ref retryTime, p.cmd, ref reC, ref responseTime);
                        }

                        if (retCode == 0)
                        {
                            p.responseTime = responseTime;
                            p.rec = reC;

                            //------------------------------------------------------------
                            //分析 DCON command 的資料
                            if (reC[0] != '!')
                            {
                                retCode = 12;
                            }
                        }
                    }
                    break;
                //***************************************************
                //直接用 modbus 的方式讀取
                case 1:
                case 2:
                case 3:
                    //----------------------------------------
                    ushort moduleModbusID = 0;
                    UInt16 callFunc = 6;
                    string sourceText = string.Empty;

                    // Function 6 is the default; a failed lookup is logged and register 0x1EF
                    // (495) is written.
                    if (!ModbusTable.GetModbus(io, ref p, ref callFunc, ref moduleModbusID))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        moduleModbusID = 0x1EF;  //Define By SPEC.
                    }
                    //----------------------------------------
                    retCode = ModFun.modWriteInt(io, ref p, moduleModbusID, enStatus);

                    if (retCode == 0)
                    {
                        retCode = 0;
                    }
                    break;
                default:
                    retCode = 13;
                    break;
            }

            return retCode;
        }

        public static Int16 GetDL30xAutoBaseline(CIO io, ref CmdDebug p, ref Int16 en)
        {
            Int16 retCode = 0;
            Int16 retryTime = 0;
            Int16 responseTime = 0;         //實際把資料往來時間 (Byte * 10)ms

            Int32 cnt = -1;
            String str = string.Empty;
            String readCmd = string.Empty;

            p.cmdType = CmdDebug.CT_GET;
            p.cmdName = ("AUTO_BASELINE");

            //************************************************************************
            //根據不同的 Use Protocol, 會利用不同方式去讀資料.
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    if (io.module.moduleType == (short)Var.ModuleType.XN)
                    {
                        string cmdA = string.Empty;
                        string reC = string.Empty;

                        if (io.module.moduleType == (short)Var.ModuleType.XN)
                        {
                            cmdA = String.Format("@{0:X2}ABC", io.netAddress);
                        }
                        p.cmd = (cmdA);

                        //---------------------------------------------------------------
                        //確認有沒有已經儲存好的 offline command
                        cnt = -1;
                        // When the offline list applies, the reply is rebuilt from the head
                        // character, the address and the one character after "40ABC".
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        { 
                            //--------------------------------------------------------------
                            String cmdType = "AUTO_BASELINE";

                            //--------------------------------------------------------------
                            readCmd = io.GetCmd(cmdType, ref cnt);
                            if (readCmd == string.Empty || cnt < 0)
                            {
                                /*沒有對應的 command */
                                retCode = 15;
                            }
                            else
                            {
                                //將原本的 checkSum 換成現在的
                                String tag = Convert.ToChar(
                                    Convert.ToByte(readCmd.Substring(readCmd.Length - 3, 2), 16)).ToString();

                                String dataPart = readCmd.Substring(5, 1);

                                reC = String.Format("{0}{1:X2}{2}",
                                                     tag, io.netAddress, dataPart);
                                retCode = 0;
                            }
                        }
                        //---------------------------------------------------------------

                        if (!io.isOffline)
                        {
                            // Online, the send replaces the rebuilt reply and its code.
                            retCode = io.doDCONCmd(p, ref retryTime, p.cmd, ref reC, ref responseTime);
                        }

                        if (retCode == 0)
                        {
                            p.responseTime = responseTime;
                            p.rec = reC;

                            //------------------------------------------------------------
                            //分析 DCON command 的資料
                            if (reC[0] != '!')
                            {
                                retCode = 12;
                            }
                            else
                            {
                                // One hex digit follows the header, so "!011" gives 1.
                                en = Convert.ToInt16(reC.Substring(3, 1), 16);

                                //更新 DCON online cmd 的資料
                                if (io.hasOfflineCmdList && !io.module.remote8K)
                                {
                                    var cmdType = "AUTO_BASELINE";

                                    cnt = -1;
                                    readCmd = io.GetCmd(cmdType, ref cnt);
                                    string readTag = reC.Substring(3);

                                    // The stored set command becomes "40ABC", the reply value and
                                    // "21F".
                                    readCmd = "40ABC" + readTag + "21F";
                                    io.UpdateCmd(ref cnt, cmdType, readCmd);

                                    // 0 and 1 index Var.checksumStr directly, 2 appends ",
                                    // Status[Error]" to entry 0, and any other value leaves the
                                    // description empty.
                                    switch (en)
                                    {
                                        case 0:
                                        case 1:
                                            str = Var.checksumStr[en];
                                            break;
                                        case 2:
                                            str = Var.checksumStr[0] + ", " + "Status[Error]";
                                            break;
                                    }
                                    io.UpdateDescr(ref io, cmdType, str);
                                }
                            }
                            //------------------------------------------------------------
                        }
                    }
                    break;
                //***************************************************
                //直接用 modbus 的方式讀取
                case 1:
                case 2:
                case 3:
                    //----------------------------------------
                    ushort moduleModbusID = 0;
                    UInt16 callFunc = 3;

                    string sourceText = string.Empty;

                    // Function 3 is the default; a failed lookup is logged and register 0x1EF
                    // (495) is read, the register the setter falls back to.
                    if (!ModbusTable.GetModbus(io, ref p, ref callFunc, ref moduleModbusID))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        moduleModbusID = 0x1EF; //Define By SPEC.
                    }
                    //----------------------------------------
                    ushort wIVal = 0;
                    retCode = ModFun.modReadInt(io, ref p, callFunc, moduleModbusID, ref wIVal);
                    if (retCode == 0)
                    {
                        // The description rules match the ASCII path.
                        en = (Int16)wIVal;
                        switch (en)
                        {
                            case 0:
                            case 1:
                                str = Var.checksumStr[en];
                                break;
                            case 2:
                                str = Var.checksumStr[0] + ", Status[Error]";
                                break;
                        }
                        io.UpdateDescr(ref io, p.cmdName, str);

                        //更新給上層需要用到的值.
                        if (!io.hasFinishFirstUpdate)
                        {
                            CmdDebug p2 = new CmdDebug("SET");
                            p2.needUpdateSetCmd = true;
                            AIProtocol.SetDL30xAutoBaseline(io, ref p2, en);
                            p2.needUpdateSetCmd = false;
                        }
                    }
                    break;
                default:
                    retCode = 13;
                    break;
            }

            return retCode;
        }

        public static Int16 SetDL30xBackLight(CIO io, ref CmdDebug p, Int16 light)
        {
            Int16 retCode = 0;
            Int16 retryTime = 0;
            Int16 responseTime = 0;         //實際把資料往來時間 (Byte * 10)ms
            //***************************************************

            p.cmdType = CmdDebug.CT_SET;
            p.cmdName = ("BACK_LIGHT");
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    if (io.module.moduleType == (short)Var.ModuleType.XN)
                    {
                        string cmdA = string.Empty;
                        string reC = string.Empty;

                        if (io.module.moduleType == (short)Var.ModuleType.XN)
                        {
                            // Level 80 at address 1 gives "@01BL50"; X2 is only a minimum width,
                            // so 300 gives three digits.
                            cmdA = String.Format("@{0:X2}BL{1:X2}", io.netAddress, light);
                        }
                        p.cmd = (cmdA);

                        //---------------------------------------------------------------
                        //確認有沒有已經儲存好的 offline command
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        { 
                            //--------------------------------------------------------------
                            Int32 updateAnyWay = -1;
                            String newCmd = string.Empty;

                            newCmd = cmdA.Substring(3);

                            String cmdType = "BACK_LIGHT";
                            // The command is stored under "BACK_LIGHT" with the hex code of its
                            // first character and the text after the first three characters.
                            io.SetCmd(ref updateAnyWay, string.Format("{0:X2}", Convert.ToByte(cmdA[0])),
                                        cmdType, newCmd, ref reC);
                            if (updateAnyWay < 0)
                            {
                                /*沒有對應的 command */
                                retCode = 15;
                            }
                            else
                            {
                                retCode = 0;
                            }
                        }
                        //---------------------------------------------------------------

                        if (!io.isOffline)
                        {
                            // Online, the send replaces the stored-command result.
                            retCode = io.doDCONCmd(p, ref retryTime, p.cmd, ref reC, ref responseTime);
                        }

                        if (retCode == 0)
                        {
                            p.responseTime = responseTime;
                            p.rec = reC;

                            //------------------------------------------------------------
                            //分析 DCON command 的資料
                            if (reC[0] != '!')
                            {
                                retCode = 12;
                            }
                        }
                    }
                    break;
                //***************************************************
                //直接用 modbus 的方式讀取
                case 1:
                case 2:
                case 3:
                    //----------------------------------------
                    ushort moduleModbusID = 0;
                    UInt16 callFunc = 6;
                    string sourceText = string.Empty;

                    // Function 6 is the default; a failed lookup is logged and register 0x1EE
                    // (494) is written.
                    if (!ModbusTable.GetModbus(io, ref p, ref callFunc, ref moduleModbusID))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        moduleModbusID = 0x1EE; //Define By SPEC.
                    }
                    //----------------------------------------
                    retCode = ModFun.modWriteInt(io, ref p, moduleModbusID, light);
                    if (retCode == 0)
                    {
                        retCode = 0;
                    }
                    break;
                default:
                    retCode = 13;
                    break;
            }

            return retCode;
        }

        public static Int16 GetDL30xBackLight(CIO io, ref CmdDebug p, ref Int16 light)
        {
            Int16 retCode = 0;
            Int16 retryTime = 0;
            Int16 responseTime = 0;         //實際把資料往來時間 (Byte * 10)ms

            Int32 cnt = -1;
            String str = string.Empty;
            String readCmd = string.Empty;

            p.cmdType = CmdDebug.CT_GET;
            p.cmdName = ("BACK_LIGHT");

            //************************************************************************
            //根據不同的 Use Protocol, 會利用不同方式去讀資料.
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    if (io.module.moduleType == (short)Var.ModuleType.XN)
                    {
                        string cmdA = string.Empty;
                        string reC = string.Empty;

                        if (io.module.moduleType == (short)Var.ModuleType.XN)
                        {
                            cmdA = String.Format("@{0:X2}BL", io.netAddress);
                        }
                        p.cmd = (cmdA);

                        //---------------------------------------------------------------
                        //確認有沒有已經儲存好的 offline command
                        cnt = -1;
                        // When the offline list applies, the reply is rebuilt from the head
                        // character, the address and the two characters after "40BL".
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        { 
                            //--------------------------------------------------------------
                            String cmdType = "BACK_LIGHT";

                            //--------------------------------------------------------------
                            readCmd = io.GetCmd(cmdType, ref cnt);
                            if (readCmd == string.Empty || cnt < 0)
                            {
                                /*沒有對應的 command */
                                retCode = 15;
                            }
                            else
                            {
                                //將原本的 checkSum 換成現在的
                                String tag = Convert.ToChar(
                                    Convert.ToByte(readCmd.Substring(readCmd.Length - 3, 2), 16)).ToString();

                                String dataPart = readCmd.Substring(4, 2);

                                reC = String.Format("{0}{1:X2}{2}",
                                                     tag, io.netAddress, dataPart);
                                retCode = 0;
                            }
                        }
                        //---------------------------------------------------------------

                        if (!io.isOffline)
                        {
                            // Online, the send replaces the rebuilt reply and its code.
                            retCode = io.doDCONCmd(p, ref retryTime, p.cmd, ref reC, ref responseTime);
                        }

                        if (retCode == 0)
                        {
                            p.responseTime = responseTime;
                            p.rec = reC;

                            //------------------------------------------------------------
                            //分析 DCON command 的資料
                            if (reC[0] != '!')
                            {
                                retCode = 12;
                            }
                            else
                            {
                                // Two hex digits follow the header, so "!0150" gives 80.
                                light = Convert.ToInt16(reC.Substring(3, 2), 16);

                                //更新 DCON online cmd 的資料
                                if (io.hasOfflineCmdList && !io.module.remote8K)
                                {
                                    var cmdType = "BACK_LIGHT";

                                    cnt = -1;
                                    readCmd = io.GetCmd(cmdType, ref cnt);
                                    string readTag = reC.Substring(3);

                                    // The stored set command becomes "40BL", the reply value and
                                    // "21F".
                                    readCmd = "40BL" + readTag + "21F";
                                    io.UpdateCmd(ref cnt, cmdType, readCmd);

                                    str = light.ToString();
                                    io.UpdateDescr(ref io, cmdType, str);
                                }
                            }
                            //------------------------------------------------------------
                        }
                    }
                    break;
                //***************************************************
                //直接用 modbus 的方式讀取
                case 1:
                case 2:
                case 3:
                    //----------------------------------------
                    ushort moduleModbusID = 0;
                    UInt16 callFunc = 3;

                    string sourceText = string.Empty;

                    // Function 3 is the default; a failed lookup is logged and register 0x1EE
                    // (494), the setter's fallback, is read.
                    if (!ModbusTable.GetModbus(io, ref p, ref callFunc, ref moduleModbusID))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        moduleModbusID = 0x1EE; //Define By SPEC.
                    }
                    //----------------------------------------
                    ushort wLVal = 0;
                    retCode = ModFun.modReadInt(io, ref p, callFunc, moduleModbusID, ref wLVal);

                    if (retCode == 0)
                    {
                        // The register is taken as signed, so 0xFFFF reads -1.
                        light = (Int16)wLVal;
                        str = light.ToString();
                        io.UpdateDescr(ref io, p.cmdName, str);

                        //更新給上層需要用到的值.
                        if (!io.hasFinishFirstUpdate)
                        {
                            CmdDebug p2 = new CmdDebug("SET");
                            p2.needUpdateSetCmd = true;
                            AIProtocol.SetDL30xBackLight(io, ref p2, light);
                            p2.needUpdateSetCmd = false;
                        }
                    }
                    break;
                default:
                    retCode = 13;
                    break;
            }

            return retCode;
        }

        /// <summary>
        /// Writes the moving-average count over Modbus only; the ASCII protocols and unknown values
        /// return 13. needSave picks the "MOVING_AVERAGE_EEP" name and, without a table entry,
        /// register 500 instead of 497.
        /// </summary>
        public static Int16 SetMovingAverage(CIO io, ref CmdDebug p, Int16 averageCnt, bool needSave)
        {
            Int16 retCode = 0;
            string str = string.Empty;

            if (needSave)
            {
                p.cmdType = CmdDebug.CT_SET;
                p.cmdName = ("MOVING_AVERAGE_EEP");
            }
            else
            {
                p.cmdType = CmdDebug.CT_SET;
                p.cmdName = ("MOVING_AVERAGE");
            }


            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    retCode = 13;
                    break;
                //***************************************************
                //直接用 modbus 的方式讀取
                case 1:
                case 2:
                case 3:
                    //----------------------------------------
                    ushort moduleModbusID = 0;
                    UInt16 callFunc = 6;

                    // Function 6 is the default; a failed lookup is not logged and the register
                    // falls back to 500 or 497.
                    if (!ModbusTable.GetModbus(io, ref p, ref callFunc, ref moduleModbusID))
                    {
                        if (needSave)
                        {
                            moduleModbusID = 500;
                        }
                        else
                        {
                            moduleModbusID = 497; //Define By SPEC.
                        }
                    }
                    //----------------------------------------
                    retCode = ModFun.modWriteInt(io, ref p, moduleModbusID, averageCnt);

                    if (retCode == 0)
                    {
                        retCode = 0;
                    }
                    break;
                default:
                    retCode = 13;
                    break;
            }

            return retCode;
        }

        /// <summary>
        /// Reads the moving-average count over Modbus only; the ASCII protocols and unknown values
        /// return 13. needLoad picks the "MOVING_AVERAGE_EEP" name and register 500 over 497. The
        /// value is described and, before the first full update, written back through
        /// SetMovingAverage with needLoad passed as needSave, so it goes to the matching register.
        /// </summary>
        public static Int16 GetMovingAverage(CIO io, ref CmdDebug p, ref Int16 averageCnt, bool needLoad)
        {
            Int16 retCode = 0;
            String str = string.Empty;

            p.cmdType = CmdDebug.CT_GET;
            if (needLoad)
            {
                p.cmdName = ("MOVING_AVERAGE_EEP");
            }
            else
            {
                p.cmdName = ("MOVING_AVERAGE");
            }

            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    retCode = 13;
                    break;
                //***************************************************
                //直接用 modbus 的方式讀取
                case 1:
                case 2:
                case 3:
                    //----------------------------------------
                    ushort moduleModbusID = 0;
                    UInt16 callFunc = 3;

                    // Function 3 is the default; a failed lookup is logged, and the fallback
                    // registers match the setter's.
                    if (!ModbusTable.GetModbus(io, ref p, ref callFunc, ref moduleModbusID))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        if (needLoad)
                        {
                            moduleModbusID = 500;
                        }
                        else
                        {
                            moduleModbusID = 497; //Define By SPEC.
                        }
                    }
                    //----------------------------------------
                    ushort wBVal = 0;
                    retCode = ModFun.modReadInt(io, ref p, callFunc, moduleModbusID, ref wBVal);

                    if (retCode == 0)
                    {
                        // The register is taken as signed, so 0xFFFF reads -1.
                        averageCnt = (Int16)wBVal;
                        str = averageCnt.ToString();
                        io.UpdateDescr(ref io, p.cmdName, str);

                        //更新給上層需要用到的值.
                        if (!io.hasFinishFirstUpdate)
                        {
                            CmdDebug p2 = new CmdDebug("SET");
                            p2.needUpdateSetCmd = true;
                            AIProtocol.SetMovingAverage(io, ref p2, averageCnt, needLoad);
                            p2.needUpdateSetCmd = false;
                        }
                    }
                    break;
                default:
                    retCode = 13;
                    break;
            }

            return retCode;
        }

        /// <summary>
        /// Writes the calibration offset of one sensor type. The first switch names the command and
        /// clamps the offset, the second formats it as signed text for ASCII and as a scaled
        /// integer for Modbus, and the last one sends it. The scales match the divisors in
        /// GetSensorOffset, and the clamps keep every scaled value within ±10000, so it fits one
        /// 16-bit register.
        /// </summary>
        public static Int16 SetSensorOffset(CIO io, ref CmdDebug p, double offset, SensorType sensor)
        {
            Int16 retCode = 0;
            Int16 retryTime = 0;
            Int16 responseTime = 0;         //實際把資料往來時間 (Byte * 10)ms

            Int32 cnt = -1;
            Int32 address = 0;
            bool hasmore = false;   //setTag
            p.cmdType = CmdDebug.CT_SET;

            switch (sensor)
            {
                case SensorType.Humidity:
                    p.cmdName = "SENSOR_HUMIDITY_OFFSET";
                    break;
                case SensorType.Temperature:
                    p.cmdName = "SENSOR_TEMPERATURE_OFFSET";
                    break;
                case SensorType.CO:
                    p.cmdName = "SENSOR_CO_OFFSET";
                    break;
                case SensorType.CO2:
                    p.cmdName = "SENSOR_CO2_OFFSET";
                    break;
                case SensorType.O2:
                    p.cmdName = "SENSOR_O2_OFFSET";
                    break;
                case SensorType.NH3:
                    p.cmdName = "SENSOR_NH3_OFFSET";
                    break;
                case SensorType.H2S:
                    p.cmdName = "SENSOR_H2S_OFFSET";
                    break;
                case SensorType.HCHO:
                    p.cmdName = "SENSOR_HCHO_OFFSET";
                    break;
                case SensorType.TVOC:
                    p.cmdName = "SENSOR_TVOC_OFFSET";
                    break;
                case SensorType.PM25:
                    p.cmdName = "SENSOR_PM25_OFFSET";
                    break;
                case SensorType.PM1:
                    p.cmdName = "SENSOR_PM1_OFFSET";
                    break;
                case SensorType.PM10:
                    p.cmdName = "SENSOR_PM10_OFFSET";
                    break;
                case SensorType.WinDirect:
                    p.cmdName = "WIND_DIRECT_OFFSET";
                    // Wind direction is held to ±360 instead of the default ±100.
                    if (offset >= 360)
                        offset = 360;
                    if (offset < -360)
                        offset = -360;

                    hasmore = true;
                    break;
                case SensorType.WinSpeed:
                    p.cmdName = "WIND_SPEED_OFFSET";
                    break;
                case SensorType.RainInsensity:
                    p.cmdName = "RAIN_INTENSITY_OFFSET";
                    break;
                case SensorType.RainAmount:
                    p.cmdName = "ACCU_RAINFALL_OFFSET";
                    // Rainfall is held to ±1000.
                    if (offset >= 1000)
                        offset = 1000;
                    if (offset < -1000)
                        offset = -1000;

                    hasmore = true; 
                    break;
                case SensorType.ATM:
                    p.cmdName = "ATM_OFFSET";
                    // Pressure is held to ±1000.
                    if (offset >= 1000)
                        offset = 1000;
                    if (offset < -1000)
                        offset = -1000;

                    hasmore = true; 
                    break;
                case SensorType.Altitude:
                    p.cmdName = "ALTITUDE_OFFSET";
                    // Altitude is held to ±1000.
                    if (offset >= 1000)
                        offset = 1000;
                    if (offset < -1000)
                        offset = -1000;

                    hasmore = true; 
                    break;
                case SensorType.Lux:
                    p.cmdName = "SENSOR_LUX_OFFSET";
                    // Lux is held to ±10000.
                    if (offset >= 10000)
                        offset = 10000;
                    if (offset < -10000)
                        offset = -10000;

                    hasmore = true; 
                    break;
                case SensorType.ParticleCnt:
                    break;
            }

            // Every type without a clamp of its own, ParticleCnt included, is held to ±100.
            if (!hasmore)
            {
                if (offset >= 100)
                    offset = 100;
                if (offset < -100)
                    offset = -100;
            }

            string offStr = string.Empty;
            switch (sensor)
            {
                case SensorType.Humidity:
                case SensorType.Temperature:
                case SensorType.O2:
                case SensorType.WinSpeed:
                case SensorType.RainInsensity:
                    // Non-negative values get an explicit '+', and negative ones use
                    // Utility.Double2Str's text as it comes; these five types use widths 3 and 2.
                    if (offset >= 0)
                    {
                        offStr = string.Format("+{0}", Utility.Double2Str(offset, 3, 2));
                    }
                    else
                    {
                        offStr = string.Format("{0}", Utility.Double2Str(offset, 3, 2));
                    }
                    // Modbus takes the offset as a scaled integer. With two decimal places it is
                    // sent in hundredths, so -1.25 goes out as -125. The product is rounded, so
                    // 0.29 (28.999... in binary) goes out as 29.
                    address = (Int32)Math.Round(offset * 100);
                    break;
                case SensorType.ATM:
                case SensorType.Altitude:
                case SensorType.RainAmount:
                    if (offset >= 0)
                    {
                        offStr = string.Format("+{0}", Utility.Double2Str(offset, 4, 1));
                    }
                    else
                    {
                        offStr = string.Format("{0}", Utility.Double2Str(offset, 4, 1));
                    }
                    // Pressure, altitude and rainfall go out in tenths, rounded, so -12.34 is
                    // written as -123.
                    address = (Int32)Math.Round(offset * 10);
                    break;
                case SensorType.CO:
                case SensorType.CO2:
                case SensorType.NH3:
                case SensorType.H2S:
                case SensorType.HCHO:
                case SensorType.TVOC:
                case SensorType.PM25:
                case SensorType.PM1:
                case SensorType.PM10:
                case SensorType.WinDirect:
                case SensorType.ParticleCnt:
                    if (offset >= 0)
                    {
                        offStr = string.Format("+{0}", Utility.Double2Str(offset, 5, 0));
                    }
                    else
                    {
                        offStr = string.Format("{0}", Utility.Double2Str(offset, 5, 0));
                    }
                    // Whole-unit types are truncated toward zero, so 2.7 goes out as 2 and -2.7 as
                    // -2.
                    address = (Int32)offset;
                    break;
                case SensorType.Lux:
                    if (offset >= 0)
                    {
                        offStr = string.Format("+{0}", Utility.Double2Str(offset, 6, -1));
                    }
                    else
                    {
                        offStr = string.Format("{0}", Utility.Double2Str(offset, 6, -1));
                    }
                    // Lux is truncated the same way.
                    address = (Int32)offset;
                    break;
            }

            //往下執行
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    if (io.module.moduleType == (short)Var.ModuleType.XN)
                    {
                        string cmdA = string.Empty;
                        string reC = string.Empty;

                        if (io.module.moduleType == (short)Var.ModuleType.XN)
                        {
                            // Each sensor's command is "@AA", its code and the offset text: a
                            // humidity offset of 1.25 at address 1 begins "@01HO+", followed by
                            // the formatted value.
                            switch (sensor)
                            {
                                case SensorType.Humidity:
                                    cmdA = String.Format("@{0:X2}HO{1}", io.netAddress, offStr);
                                    break;
                                case SensorType.Temperature:
                                    cmdA = String.Format("@{0:X2}TO{1}", io.netAddress, offStr);
                                    break;
                                case SensorType.O2:
                                    cmdA = String.Format("@{0:X2}OO{1}", io.netAddress, offStr);
                                    break;
                                case SensorType.CO:
                                    cmdA = String.Format("@{0:X2}CO{1}", io.netAddress, offStr);
                                    break;
                                case SensorType.CO2:
                                    cmdA = String.Format("@{0:X2}C2{1}", io.netAddress, offStr);
                                    break;
                                case SensorType.NH3:
                                    cmdA = String.Format("@{0:X2}NO{1}", io.netAddress, offStr);
                                    break;
                                case SensorType.H2S:
                                    cmdA = String.Format("@{0:X2}SO{1}", io.netAddress, offStr);
                                    break;
                                case SensorType.HCHO:
                                    cmdA = String.Format("@{0:X2}H2{1}", io.netAddress, offStr);
                                    break;
                                case SensorType.TVOC:
                                    cmdA = String.Format("@{0:X2}VO{1}", io.netAddress, offStr);
                                    break;
                                case SensorType.PM25:
                                    cmdA = String.Format("@{0:X2}PO{1}", io.netAddress, offStr);
                                    break;
                                case SensorType.PM1:
                                    cmdA = String.Format("@{0:X2}P1O{1}", io.netAddress, offStr);
                                    break;
                                case SensorType.PM10:
                                    cmdA = String.Format("@{0:X2}P10O{1}", io.netAddress, offStr);
                                    break;
                                case SensorType.WinDirect:
                                    cmdA = String.Format("@{0:X2}WDO{1}", io.netAddress, offStr);
                                    break;
                                case SensorType.WinSpeed:
                                    cmdA = String.Format("@{0:X2}WSO{1}", io.netAddress, offStr);
                                    break;
                                case SensorType.RainInsensity:
                                    cmdA = String.Format("@{0:X2}PIO{1}", io.netAddress, offStr);
                                    break;
                                case SensorType.ATM:
                                    cmdA = String.Format("@{0:X2}PSO{1}", io.netAddress, offStr);
                                    break;
                                case SensorType.RainAmount:
                                    cmdA = String.Format("@{0:X2}PAO{1}", io.netAddress, offStr);
                                    break;
                                case SensorType.Altitude:
                                    cmdA = String.Format("@{0:X2}AO{1}", io.netAddress, offStr);
                                    break;
                                case SensorType.Lux:
                                    cmdA = String.Format("@{0:X2}LO{1}", io.netAddress, offStr);
                                    break;
                                case SensorType.ParticleCnt:
                                    break;
                            }

                        }
                        p.cmd = (cmdA);
                        // An empty command, from ParticleCnt or from a module that is not XN,
                        // returns 13 before anything is stored or sent; p.cmd is already empty by
                        // then.
                        if (cmdA == string.Empty) return 13;

                        //---------------------------------------------------------------
                        //確認有沒有已經儲存好的 offline command
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            //--------------------------------------------------------------
                            String newCmd = string.Empty;

                            newCmd = cmdA.Substring(3);

                            String cmdType = p.cmdName;
                            // The command is stored under the sensor's own command name with the
                            // hex code of its first character and the text after the first three
                            // characters.
                            io.SetCmd(ref cnt, string.Format("{0:X2}", Convert.ToByte(cmdA[0])),
                                        cmdType, newCmd, ref reC);
                            if (cnt < 0)
                            {
                                /*沒有對應的 command */
                                retCode = 15;
                            }
                            else
                            {
                                retCode = 0;
                            }
                        }
                        //---------------------------------------------------------------

                        if (!io.isOffline)
                        {
                            // Online, the send replaces the stored-command result.
                            retCode = io.doDCONCmd(p, ref retryTime, p.cmd, ref reC, ref responseTime);
                        }

                        if (retCode == 0)
                        {
                            p.responseTime = responseTime;
                            p.rec = reC;

                            //------------------------------------------------------------
                            //分析 DCON command 的資料
                            if (reC[0] != '!')
                            {
                                retCode = 12;
                            }
                            else
                            {
                                retCode = 0;
                            }
                            //------------------------------------------------------------
                        }
                    }
                    break;
                //***************************************************
                //直接用 modbus 的方式讀取
                case 1:
                case 2:
                case 3:
                    //----------------------------------------
                    ushort moduleModbusID = 0;
                    UInt16 callFunc = 6;

                    // Function 6 is the default; a failed lookup is only logged, and the write
                    // goes to whatever register moduleModbusID then holds. The scaled value is
                    // masked to 16 bits before the cast, so -125 becomes 0xFF83 and is written as
                    // -125.
                    if (!ModbusTable.GetModbus(io, ref p, ref callFunc, ref moduleModbusID))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                    }
                    //----------------------------------------
                    retCode = ModFun.modWriteInt(io, ref p, moduleModbusID, (Int16)(address & 0xFFFF));
                    if (retCode == 0)
                    {
                        retCode = 0;
                    }
                    break;
                default:
                    retCode = 13;
                    break;
            }
            return retCode;
        }


        /// <summary>
        /// Subroutine name: Set_Thermocouple_EnDetection
        ///
        /// Purpose: set the thermocouple open wiring detection status
        ///
        /// Calls: io.doDCONCmd, io.SetCmd, ModFun.modWriteSingleCoil
        /// </summary>
        public static short Set_Thermocouple_EnDetection(CIO io, ref CmdDebug p, short enStatus)
        {
            short error = 0;
            short recLen = 0;
            short rspLen = 0;
            p.cmdType = CmdDebug.CT_SET; // "SET";
            p.cmdName = "ENABLE_THERMOCOUPLE_OPEN_DETECTION";

            switch (io.useProtocol)
            { // Assemble DCON command
                case (-1): // = not yet query/pass query
                case 0: // = not supported module
                    string sCmd = String.Empty;
                    string recData = String.Empty;
                    // Only XN modules build "~AAEO" and one hex digit, for example "~01EO1"; any
                    // other type leaves the switch with 0 and sends nothing.
                    if (io.module.moduleType == (short)Var.ModuleType.XN)
                    {
                        if (io.module.moduleType == (short)Var.ModuleType.XN)
                            sCmd = String.Format(("~{0:X2}EO{1:X1}"),
                              io.netAddress, enStatus);
                        p.cmd = sCmd;
                        // Offline, when the offline list does not apply, the reply is set to "!"
                        // so the check below passes.
                        if (io.isOffline && (!io.hasOfflineCmdList || io.module.remote8K))
                            recData = "!";
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            int idx = -1;
                            string cmdLine = String.Empty;
                            cmdLine = sCmd.Substring(3);
                            string matchName = "ENABLE_THERMOCOUPLE_OPEN_DETECTION";
                            // The command is stored under "ENABLE_THERMOCOUPLE_OPEN_DETECTION"
                            // with the hex code of its first character ('~' gives "7E") and the
                            // text after the first three characters.
                            io.SetCmd(ref idx,
                              Convert.ToByte(sCmd[0]).ToString("X2"), matchName, cmdLine, ref recData);
                            if (idx < 0)
                                error = 15; // (IO_CMD_REC_NOT_VALID);
                            else
                                error = 0; // (Configurator.SUCCESS);
                        }
                        // Online, the send replaces the stored-command result.
                        if (!io.isOffline)
                            error =
                              io.doDCONCmd(p, ref rspLen, p.cmd, ref recData, ref recLen);
                        if (error == 0)
                        {
                            p.responseTime = recLen;
                            p.rec = recData;
                            if (recData[0] != '!')
                                error = 12; //(IO_CMD_REC_ERROR);
                        }
                        return error;
                    }
                    break;
                //modified for 8K/87k I-8448D/87k-87172 begin at 2006-07-31
                case 1:
                case 2:
                case 3:
                    ushort count = 0x0005;//01 05
                    ushort addr = 0x0113;
                    string msgValue = String.Empty;
                    // Function 5 and coil 0x0113 (275) are defaults that the table replaces; a
                    // failed lookup is only logged.
                    if (!ModbusTable.GetModbus(io, ref p, ref count, ref addr))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                    }
                    // Only enStatus 1 writes true; 0 and any other value write false.
                    if (enStatus == 1)
                    {
                        error = ModFun.modWriteSingleCoil(io, ref p, addr,
                            true);
                    }
                    else
                        error = ModFun.modWriteSingleCoil(io, ref p, addr,
                            false);
                    if (error == 0)
                    {

                        error = 0;
                    }
                    break;
                    //modified for 8K/87k I-8448D/87k-87172 end at 2006-07-31
            }
            return error;
        }


        /// <summary>
        /// Subroutine name:  SetAI_DOOutput.
        /// <para>
        /// Purpose:  Command to control the AI modules DO status.
        /// </para>
        /// <para>
        /// Calls:   io.doDCONCmd, io.doModbusCmd, Protocol.ModbusStrToByte, ModFun.modWriteSingleCoil
        /// </para>
        /// </summary>
        public static short SetAI_DOOutput(CIO io, ref CmdDebug p, short chIndex,
            short DOut)
        {
            short error = 0;
            short recLen = 0;
            short rspLen = 0;
            p.cmdType = 2; //"SETF";
            // A channel of 0 or more puts the Var.CHStr prefix before "MFDO"; a negative channel
            // uses the bare name.
            if (chIndex >= 0)
                p.cmdName = Var.CHStr(chIndex) + "MFDO";
            else
                p.cmdName = "MFDO";

            switch (io.useProtocol)
            {
                case (-1): // = not yet query/pass query
                case 0: // = not supported module
                    if (io.module.moduleType == (short)Var.ModuleType.XN)
                    {
                        string cmd = String.Empty;
                        string recData = String.Empty;
                        // XN modules send "@AADO" and DOut as two hex digits, so 3 at address 1
                        // gives "@01DO03".
                        if (io.module.moduleType == (short)Var.ModuleType.XN)
                            cmd = String.Format(("@{0:X2}DO{1:X2}"),
                              io.netAddress, DOut);
                        else
                            cmd = String.Format(("@{0:X2}S{1}DO{2:X2}"),
                              io.netAddress, io.slotLocate, DOut);
                        p.cmd = cmd;
                        // Offline the reply is "!01" with 0, so the call succeeds without sending.
                        if (!io.isOffline)
                            error = io.doDCONCmd(p, ref rspLen, cmd, ref recData, ref recLen);
                        else
                        {
                            error = 0; // (Configurator.OFFLINE_INDICATOR);
                            recData = "!01";
                        }
                        if (error == 0)
                        {
                            p.responseTime = recLen;
                            p.rec = recData;
                            if (recData[0] != '!')
                                error = 12;// (IO_CMD_REC_ERROR);
                        }
                        else
                        {
                            // A failure with no reply at all returns 15 in place of the transport
                            // code.
                            if (recData.Length == 0)
                                return 15;
                            // A reply starting with '?' while io.wdtTimeout is set and io.quit is
                            // not raises the host watchdog event; then the transport code is
                            // returned.
                            if (recData[0] == '?' && !io.quit && io.wdtTimeout)
                                EventCenter.OnIOConfigEvent(io, (ushort)1,
                                    "Host WDT Timeout", "Module Enter Safe Value,Clear WDT Status Before Output");
                            return error;
                        }
                    }
                    break;
                //modified for 8K/87k I-8448D/87k-87172 begin at 2006-07-31
                case 1:
                case 2:
                case 3:
                    ushort count = 0x0005;//01 05
                    ushort addr = 0x0000;
                    string msgValue = String.Empty;
                    // Function 5 and coil 0 are the defaults handed to the lookup.
                    if (!ModbusTable.GetModbus(io, ref p, ref count, ref addr))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        // With no table entry the coil is computed: the listed models use chIndex
                        // itself, every other model 0x20 + chIndex, so channel 3 is coil 3 or coil
                        // 0x23 (35).
                        if (io.module.ID == "7005" || (io.module.ID.IndexOf("026") >= 0) || io.module.ID == "7002" || io.module.ID == "2002" || io.module.ID.IndexOf("DL30") >= 0 
                            || io.module.ID == "tAD4P2C2" || io.module.ID == "XV308" || io.module.ID == "XV310" || io.module.ID.IndexOf("CL21") >= 0 || io.module.ID.IndexOf("CL203") >= 0)
                        // For I-7005, address is continue with DO
                            addr = (ushort)chIndex;
                        else
                            addr = (ushort)(0x0020 + chIndex);
                        // The frame is built by hand: address, function, the coil's high and low
                        // bytes, then FF 00 for on or 00 00 for off. Channel 3 on at address 1 on
                        // an unlisted model gives "01 05 00 23 FF 00".
                        if (DOut > 0)
                        {
                            p.cmd = String.Format("{0:X2} {1:X2} {2:X2} {3:X2} FF 00",
                                io.netAddress, count, addr / 256, addr % 256);
                        }
                        else
                        {
                            p.cmd = String.Format("{0:X2} {1:X2} {2:X2} {3:X2} 00 00",
                                io.netAddress, count, addr / 256, addr % 256);
                        }
                        byte[] cmdByte = Protocol.ModbusStrToByte(p.cmd);
                        byte[] inData = new byte[1024];
                        error = io.doModbusCmd(p, (short)cmdByte.Length, cmdByte, ref rspLen, inData, ref recLen);
                        if (error == 0)
                        {
                            p.responseTime = recLen;
                            p.rec = Protocol.ModbusByteToStr(inData, rspLen);
                            // After this hand-built write the watchdog event is raised whenever
                            // io.wdtTimeout is set and io.quit is not, whether the write succeeded
                            // or failed.
                            if (!io.quit && io.wdtTimeout)
                                EventCenter.OnIOConfigEvent(io, (ushort)1,
                                    "Host WDT Timeout", "Module Enter Safe Value,Clear WDT Status Before Output");
                            error = 0;
                        }
                        else
                        {
                            p.responseTime = recLen;
                            p.rec = Protocol.ModbusByteToStr(inData, rspLen);
                            if (!io.quit && io.wdtTimeout)
                                EventCenter.OnIOConfigEvent(io, (ushort)1,
                                    "Host WDT Timeout", "Module Enter Safe Value,Clear WDT Status Before Output");
                        }
                    }
                    else//Transfer to Modbus                            
                    {
                        // With a table entry any positive DOut writes true and zero or less writes
                        // false; the watchdog event is raised only on failure.
                        if (DOut > 0)
                        {
                            error = ModFun.modWriteSingleCoil(io, ref p, addr,
                                true);
                        }
                        else
                            error = ModFun.modWriteSingleCoil(io, ref p, addr,
                                false);

                        if (error == 0)
                        {
                            error = 0;
                        }
                        else//modified for 87k modbus rtu at 2006-07-31
                        {
                            if (!io.quit && io.wdtTimeout)
                                EventCenter.OnIOConfigEvent(io, (ushort)1,
                                    "Host WDT Timeout", "Module Enter Safe Value,Clear WDT Status Before Output");
                        }
                    }
                    break;
                //modified for 8K/87k I-8448D/87k-87172 end at 2006-07-31
                default:
                    error = 13;// (INVALID_PROTOCOL_SETTING);
                    break;
            }
            return error;
        }

        /// <summary>
        /// Subroutine name: Set7016ChannelSelect.
        ///
        /// Purpose: Command to control the current measurement channel.
        ///
        /// Calls:   io.doDCONCmd, io.SetCmd, io.doModbusCmd, Protocol.ModbusStrToByte
        /// </summary>
        public static short Set7016ChannelSelect(CIO io, ref CmdDebug p, short SelCh)
        {
            short error = 0;
            short recLen = 0;
            short rspLen = 0;
            p.cmdType = CmdDebug.CT_SET; //"SET";
            p.cmdName = "7016_CHANNEL_SELECT";

            switch (io.useProtocol)
            {
                case (-1): // = not yet query/pass query
                case 0: // = not supported module
                    if (io.module.moduleType == (short)Var.ModuleType.XN)
                    {
                        string sCmd = String.Empty;
                        string recData = String.Empty;
                        // XN modules send "$AA3" and SelCh as one hex digit, so channel 1 at
                        // address 1 gives "$0131".
                        if (io.module.moduleType == (short)Var.ModuleType.XN)
                            sCmd = String.Format(("${0:X2}3{1:X1}"),
                              io.netAddress, SelCh);
                        p.cmd = sCmd;
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            int idx = -1;
                            string cmdLine = String.Empty;
                            cmdLine = sCmd.Substring(3);
                            // The selection is stored under "CHANNEL_SELECTED", the same key
                            // Set7016DualChannel uses, so whichever of the two runs last owns the
                            // stored command.
                            string matchName = "CHANNEL_SELECTED";
                            io.SetCmd(ref idx,
                              Convert.ToByte(sCmd[0]).ToString("X2"), matchName, cmdLine, ref recData);
                            if (idx < 0)
                                error = 15; // (IO_CMD_REC_NOT_VALID);
                            else
                                error = 0; // (Configurator.SUCCESS);
                        }
                        if (!io.isOffline)
                            error =
                              io.doDCONCmd(p, ref rspLen, p.cmd, ref recData, ref recLen);
                        if (error == 0)
                        {
                            p.responseTime = recLen;
                            p.rec = recData;
                            if (recData[0] != '!')
                                error = 12; //(IO_CMD_REC_ERROR);
                        }
                        else
                        { //failed, wait for 300ms
                            // After a failure the thread waits 300 ms.
                            System.Threading.Thread.Sleep(300);
                        }
                    }
                    break;
                //modified for 8K/87k I-8448D/87k-87172 begin at 2006-07-31
                case 1:
                case 2:
                case 3:
                    ushort count = 0x0006;//01 06
                    ushort addr = 0x01e9;
                    string msgValue = String.Empty;
                    // Function 6 and register 0x01E9 (489) are the defaults. On a failed lookup
                    // the write is built by hand: address, function, register 01 E9, then 00 and
                    // SelCh as two hex digits, for example "01 06 01 E9 00 01".
                    if (!ModbusTable.GetModbus(io, ref p, ref count, ref addr))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        p.cmd = String.Format("{0:X2} {1:X2} 01 E9 00 {2:X2}",
                              io.netAddress, count, SelCh);
                        byte[] cmdByte = Protocol.ModbusStrToByte(p.cmd);
                        byte[] inData = new byte[1024];
                        error = io.doModbusCmd(p, (short)cmdByte.Length, cmdByte,
                          ref rspLen, inData, ref recLen);
                        if (error == 0)
                        {
                            p.responseTime = recLen;
                            p.rec = Protocol.ModbusByteToStr(inData, rspLen);
                            error = 0;//SUCCESS;
                        }
                        else
                        {
                            p.responseTime = recLen;
                            p.rec = Protocol.ModbusByteToStr(inData, rspLen);
                        }
                    }
                    else//Transfer to Modbus
                    {
                        // With a table entry SelCh goes to the table's register.
                        error = ModFun.modWriteInt(io, ref p, addr, SelCh);
                        if (error == 0)
                        {
                            error = 0;// (Configurator.SUCCESS);
                        }
                    }
                    break;
                    //modified for 8K/87k I-8448D/87k-87172 end at 2006-07-31
                default:
                    error = 13; //INVALID_PROTOCOL_SETTING;
                    break;
            }
            return error;
        }

        //modified for 8K/87k I-8448D/87k-87172 end at 2006-07-31
        /// <summary>
        /// Subroutine name: Set7016DualChannel.
        ///
        /// Purpose: Command to control the measurement on single or dual channel.
        ///
        /// Calls:   io.doDCONCmd, io.SetCmd, io.doModbusCmd, Protocol.ModbusStrToByte
        /// </summary>
        public static short Set7016DualChannel(CIO io, ref CmdDebug p)
        {
            // On the Modbus protocols this writes 2 to the register Set7016ChannelSelect uses; on
            // ASCII an XN module gets "$AA332". Returns 0, a transport code, 12 on a bad reply, 13
            // for an unknown protocol, or 15 when the offline list has no slot.
            short error = 0;
            short recLen = 0;
            short rspLen = 0;
            p.cmdType = CmdDebug.CT_SET; // "SET";
            p.cmdName = "7016_DUAL_CHANNEL";

            switch (io.useProtocol)
            {
                case (-1): // = not yet query/pass query
                case 0: // = not supported module
                    if (io.module.moduleType == (short)Var.ModuleType.XN)
                    {
                        string sCmd = String.Empty;
                        string recData = String.Empty;
                        if (io.module.moduleType == (short)Var.ModuleType.XN)
                            sCmd = String.Format(("${0:X2}332"),
                              io.netAddress);
                        p.cmd = sCmd;
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            int idx = -1;
                            string cmdLine = sCmd.Substring(3);
                            // The command is stored under "CHANNEL_SELECTED", replacing any
                            // single-channel selection stored there.
                            io.SetCmd(ref idx,
                              Convert.ToByte(sCmd[0]).ToString("X2"),
                              "CHANNEL_SELECTED", cmdLine, ref recData);
                            if (idx < 0)
                                error = 15; // (IO_CMD_REC_NOT_VALID);
                            else
                                error = 0; // (Configurator.SUCCESS);
                        }
                        if (!io.isOffline)
                            error =
                              io.doDCONCmd(p, ref rspLen, p.cmd, ref recData, ref recLen);
                        if (error == 0)
                        {
                            p.responseTime = recLen;
                            p.rec = recData;
                            if (recData[0] != '!')
                                error = 12; //(IO_CMD_REC_ERROR);
                        }
                    }
                    break;
                //modified for 8K/87k I-8448D/87k-87172 begin at 2006-07-31
                case 1:
                case 2:
                case 3:
                    ushort count = 0x0006;//06 1 actually is 01 06
                    ushort addr = 0x01e9;
                    string msgValue = String.Empty;
                    if (!ModbusTable.GetModbus(io, ref p, ref count, ref addr))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        p.cmd = String.Format("{0:X2} {1:X2} 1 E9 00 02",//06 1 indicate 0x01 0x06
                              io.netAddress, count);
                        byte[] cmdByte = Protocol.ModbusStrToByte(p.cmd);
                        byte[] inData = new byte[1024];
                        error = io.doModbusCmd(p, (short)cmdByte.Length, cmdByte,
                          ref rspLen, inData, ref recLen);
                        if (error == 0)
                        {
                            p.responseTime = recLen;
                            p.rec = Protocol.ModbusByteToStr(inData, rspLen);
                            error = 0; //SUCCESS;
                        }
                        else
                        {
                            p.responseTime = recLen;
                            p.rec = Protocol.ModbusByteToStr(inData, rspLen);
                        }
                    }
                    else//Transfer to Modbus
                    {
                        // With a table entry, the value 2 goes to the table's register.
                        error = ModFun.modWriteInt(io, ref p, addr, System.Convert.ToInt16(2));
                        if (error == 0)
                        {
                            error = 0; //(Configurator.SUCCESS);
                        }
                    }

                    break;
                    //modified for 8K/87k I-8448D/87k-87172 end at 2006-07-31
                default:
                    error = 13; //(INVALID_PROTOCOL_SETTING);
                    break;
            }
            return error;
        }


        /// <summary>
        /// Subroutine name: SetAI_Bridge
        ///
        /// Purpose: set the half bridge setting
        ///
        /// Calls:   io.doDCONCmd, io.SetCmd
        /// </summary>
        public static short SetAI_Bridge(CIO io, ref CmdDebug p, short BridgeVal)
        {
            short error = 0;
            short recLen = 0;
            short rspLen = 0;
            p.cmdType = CmdDebug.CT_SET; // "SET";

            switch (io.useProtocol)
            { // Assemble DCON command
                case (-1): // = not yet query/pass query
                case 0: // = not supported module
                    string sCmd = String.Empty;
                    string recData = String.Empty;
                    // Only XN modules send, as "~AAHB" with two hex digits, so 3 at address 1
                    // gives "~01HB03". Other types leave the switch with 0, and the Modbus
                    // protocols fall to the default and return 13.
                    if (io.module.moduleType == (short)Var.ModuleType.XN)
                    {
                        if (io.module.moduleType == (short)Var.ModuleType.XN)
                            sCmd = String.Format(("~{0:X2}HB{1:X2}"),
                              io.netAddress, BridgeVal);
                        else
                            sCmd = String.Format("@{0:X2}S{1}HB{2:X2}",
                              io.netAddress, io.slotLocate, BridgeVal);
                        p.cmd = sCmd;
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            int idx = -1;
                            string cmdLine = String.Empty;
                            cmdLine = sCmd.Substring(3);
                            // The command is stored under "HALF_BRIGDE", the key GetAI_Bridge
                            // reads and refreshes.
                            io.SetCmd(ref idx, Convert.ToByte(sCmd[0]).ToString("X2"),
                              "HALF_BRIGDE", cmdLine, ref recData);
                            if (idx < 0)
                                error = 15; // (IO_CMD_REC_NOT_VALID);
                            else
                                error = 0; // (Configurator.SUCCESS);
                        }
                        if (!io.isOffline)
                            error =
                              io.doDCONCmd(p, ref rspLen, p.cmd, ref recData, ref recLen);
                        // A reply not starting with '!' gives 12.
                        if (error == 0)
                        {
                            p.responseTime = recLen;
                            p.rec = recData;
                            if (recData[0] != '!')
                                error = 12; //(IO_CMD_REC_ERROR);
                        }
                        return error;
                    }
                    break;
                default:
                    error = 13; //INVALID_PROTOCOL_SETTING;
                    break;
            }
            return error;

        }


        /// <summary>
        /// Subroutine name: Set16_ExcitationAO.
        ///
        /// Purpose: Command to set the new excitatuion AO for 7016.
        ///
        /// Calls:   io.doDCONCmd, io.SetCmd
        /// </summary>
        public static short Set16_ExcitationAO(CIO io, ref CmdDebug p, float excitation)
        {
            short error = 0;
            short recLen = 0;
            short rspLen = 0;
            p.cmdType = CmdDebug.CT_SET; //"SET";
            p.cmdName = "7016_EXCITATION_AO";

            switch (io.useProtocol)
            {
                case (-1): // = not yet query/pass query
                case 0: // = not supported module
                    string sCmd = String.Empty;
                    string recData = String.Empty;
                    // XN modules get "$AAS" and the value from Utility.Float2Str with widths 2 and
                    // 3; other types put "S" and the slot before it. Non-negative values get an
                    // explicit '+'.
                    if (io.module.moduleType == (short)Var.ModuleType.XN)
                    {
                        if (excitation >= 0)
                            sCmd = String.Format(("${0:X2}S+{1}"), io.netAddress,
                              Utility.Float2Str(excitation, 2, 3));//$013S+10.0000
                        else
                            sCmd = String.Format(("${0:X2}S{1}"), io.netAddress,
                              Utility.Float2Str(excitation, 2, 3));
                    }
                    else
                    {
                        if (excitation >= 0)
                            sCmd = String.Format(("${0:X2}S{1}S+{2}"), io.netAddress,
                              io.slotLocate, Utility.Float2Str(excitation, 2, 3));
                        else
                            sCmd = String.Format(("${0:X2}S{1}S{2}"), io.netAddress,
                              io.slotLocate, Utility.Float2Str(excitation, 2, 3));
                    }
                    p.cmd = sCmd;
                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        int idx = -1;
                        string cmdLine = sCmd.Substring(3);
                        // The command is stored under "EXCITATION_AO" with the hex code of its
                        // first character and the text after the first three characters.
                        io.SetCmd(ref idx, Convert.ToByte(sCmd[0]).ToString("X2"),
                          "EXCITATION_AO", cmdLine, ref recData);
                        if (idx < 0)
                            error = 15; // (IO_CMD_REC_NOT_VALID);
                        else
                            error = 0; // (Configurator.SUCCESS);
                    }
                    // Online, the send replaces the stored-command result; offline that result
                    // stands.
                    if (!io.isOffline)
                        error = io.doDCONCmd(p, ref rspLen, p.cmd, ref recData, ref recLen);

                    if (error == 0)
                    {
                        p.responseTime = recLen;
                        p.rec = recData;
                        if (recData[0] != '!')
                            error = 12; //(IO_CMD_REC_ERROR);
                    }
                    break;
                default:
                    // Only the ASCII protocols are handled; the Modbus protocols and any other
                    // value return 13.
                    error = 13; //(INVALID_PROTOCOL_SETTING);
                    break;
            }
            return error;
        }


		public static short Get_Leakage_AlarmStatus(CIO io, ref CmdDebug p, ref uint LeakCh, ref uint WireCh, byte[] LeakBitArr, byte[] WireBitArr)
		{
			short retVal = 0;
			short responseTime = 0;
			short err = 0;
			p.cmdType = -1;
			p.cmdName = "LEAKAGE_ALARM_STATUS";
			switch (io.useProtocol)
			{
			case -1:
			case 0:
			{
				string cmd = string.Empty;
				string rstr = string.Empty;
				if (io.module.moduleType == (short)Var.ModuleType.XN)
				{
					cmd = string.Format("@{0:X2}RAO", io.netAddress);
				}
				p.cmd = cmd;
				// Offline the reply is "!010000" with 0.
				if (io.isOffline)
				{
					rstr = "!010000";
					err = 0;
				}
				else
				{
					err = io.doDCONCmd(p, ref retVal, p.cmd, ref rstr, ref responseTime);
				}
				if (err == 0)
				{
					p.responseTime = responseTime;
					p.rec = rstr;
					if (rstr[0] == '!')
					{
						// Only iSN104 models parse the masks: the wire mask is the hex digit at
						// index 5 and the leak mask the one at index 6, so "!010021" gives wire 2
						// and leak 1. Other models keep the masks passed in and still return 0 on
						// a '!' reply.
						if (io.module.ID.IndexOf("iSN104") >= 0)
						{
							LeakCh = Convert.ToUInt16(rstr.Substring(6, 1), 16);
							WireCh = Convert.ToUInt16(rstr.Substring(5, 1), 16);
							Protocol.toBinary(LeakCh, io.module.aiCh, LeakBitArr);
							Protocol.toBinary(WireCh, io.module.aiCh, WireBitArr);
						}
						err = 0;
					}
					else
					{
						err = 12;
					}
				}
				break;
			}
			case 1:
			case 2:
			case 3:
			{
				ushort funCode = 1;
				ushort coilAddr = 288;
				p.cmdType = -1;
				p.cmdName = "LEAK_ALARM_STATUS";
				// Offline both masks are cleared and their arrays filled from 0 without any read.
				if (io.isOffline)
				{
					LeakCh = 0u;
					Protocol.toBinary(LeakCh, io.module.aiCh, LeakBitArr);
					WireCh = 0u;
					Protocol.toBinary(WireCh, io.module.aiCh, WireBitArr);
					err = 0;
				}
				else
				{
					// The first lookup runs under "LEAK_ALARM_STATUS" with function 1 and coil 288
					// as defaults; a miss is only logged.
					if (!ModbusTable.GetModbus(io, ref p, ref funCode, ref coilAddr))
					{
						Document.TLog(io.module.ID, p.cmdName + " not supported");
					}
					byte[] m_Buf = new byte[1];
					short chCount = io.module.aiCh;
					// aiCh coils are read into a one-byte buffer, and LeakCh takes that first
					// byte.
					err = ModFun.modReadCoils(io, ref p, funCode, coilAddr, chCount, 1, m_Buf);
					if (err == 0)
					{
						LeakCh = m_Buf[0];
						Protocol.toBinary(LeakCh, io.module.aiCh, LeakBitArr);
					}
					short leakErr = err;
					p.cmdType = -1;
					p.cmdName = "WIRE_ALARM_STATUS";
					// The second lookup starts from the function and coil the first one left and
					// uses the wire command name. A miss is logged and the method returns the leak
					// read's result with WireCh untouched.
					if (!ModbusTable.GetModbus(io, ref p, ref funCode, ref coilAddr))
					{
						Document.TLog(io.module.ID, p.cmdName + " not supported");
						break;
					}
					m_Buf = new byte[1];
					err = ModFun.modReadCoils(io, ref p, funCode, coilAddr, chCount, 1, m_Buf);
					if (err == 0)
					{
						WireCh = m_Buf[0];
						Protocol.toBinary(WireCh, io.module.aiCh, WireBitArr);
					}
					// A failed leak read is reported even when the wire read succeeds.
					if (leakErr != 0)
						err = leakErr;
				}
				break;
			}
			}
			return err;
		}


		/// <summary>
		/// Reads a sensor alarm limit for one channel or, with chIndex -1, for the whole module.
		/// The ASCII path parses the reply text, records its decimal count in
		/// io.module.alarmDotPoint and refreshes the offline set command. The Modbus path reads one
		/// register, or two for altitude and lux, and scales the result by sensor type.
		/// </summary>
		public static short GetSensorAlarmLimit(CIO io, ref CmdDebug p, short chIndex, short HiLo, ref float limit, SensorType sensor)
		{
			short retVal = 0;
			short responseTime = 0;
			int id = -1;
			string str = string.Empty;
			short err = 0;
			string s = string.Empty;
			p.cmdType = CmdDebug.CT_GET;
			if (chIndex == -1)
			{
				p.cmdName = Var.HiLoStr[HiLo] + "ALARM_LIMIT";
			}
			else
			{
				p.cmdName = Var.CHStr(chIndex) + Var.HiLoStr[HiLo] + "ALARM_LIMIT";
			}
			if (io.useProtocol < 1)
			{
				string cmd = string.Empty;
				str = string.Empty;
				if (io.module.moduleType == (short)Var.ModuleType.XN)
				{
					if (chIndex == -1)
					{
						cmd = ((HiLo == 0) ? string.Format("@{0:X2}RL", io.netAddress) : string.Format("@{0:X2}RH", io.netAddress));
					}
					else
					{
						string chText = chIndex.ToString();
						// Per-channel reads use one hex digit up to 16 channels and two above, so
						// channel 11 gives "@01RLCB" or "@01RLC0B".
						chText = ((io.module.aiCh <= 16) ? chIndex.ToString("X") : chIndex.ToString("X2"));
						cmd = ((HiLo != 0) ? string.Format("@{0:X2}RHC{1}", io.netAddress, chText) : string.Format("@{0:X2}RLC{1}", io.netAddress, chText));
					}
				}
				p.cmd = cmd;
				// When the offline list applies, the reply is rebuilt from the stored set command,
				// taking seven characters after its four-character prefix: "40HI+00050021F" at
				// address 1 gives "!01+000500".
				if (io.hasOfflineCmdList && !io.module.remote8K)
				{
					id = -1;
					string cmdDescription = string.Empty;
					cmdDescription = ((chIndex != -1) ? ((HiLo != 0) ? $"CH{chIndex}_HIGH_ALARM_LIMIT" : $"CH{chIndex}_LOW_ALARM_LIMIT") : ((HiLo != 0) ? "SET_HIGH_ALARM_LIMIT" : "SET_LOW_ALARM_LIMIT"));
					s = io.GetCmd(cmdDescription, ref id);
					if (s == string.Empty || id < 0)
					{
						err = 15;
					}
					else
					{
						string h2 = Convert.ToChar(Convert.ToByte(s.Substring(s.Length - 3, 2), 16)).ToString();
						string l2 = s.Substring(4, 7);
						str = $"{h2}{io.netAddress:X2}{l2}";
						err = 0;
					}
				}
				// Online, the send replaces the rebuilt reply and its code.
				if (!io.isOffline)
				{
					err = io.doDCONCmd(p, ref retVal, p.cmd, ref str, ref responseTime);
				}
				if (err == 0)
				{
					p.responseTime = responseTime;
					p.rec = str;
					if (str.Length > 0 && str[0] == '!')
					{
						// The text after the header is parsed with Var.provider, so "!01+000500"
						// gives 500.
						limit = Convert.ToSingle(str.Substring(3), Var.provider);
						// The decimal count is the number of characters after the first '.' or,
						// failing that, the first ','; a reply with neither stores -1.
						// "!01+12.340" stores 3.
						int idx = 2;
						if (str.IndexOf(".") >= 0)
						{
							idx = str.IndexOf(".") + 1;
						}
						else if (str.IndexOf(",") >= 0)
						{
							idx = str.IndexOf(",") + 1;
						}
						else if (str.IndexOf(".") < 0)
						{
							idx = -1;
						}
						else if (str.IndexOf(",") < 0)
						{
							idx = -1;
						}
						int ch = 0;
						ch = ((chIndex != -1) ? chIndex : 0);
						if (io.module.alarmDotPoint[ch] == null)
						{
							io.module.alarmDotPoint[ch] = new alarmWPoint();
						}
						if (idx == -1)
						{
							io.module.alarmDotPoint[ch].wPoint = -1;
						}
						else
						{
							io.module.alarmDotPoint[ch].wPoint = (short)(str.Length - idx);
						}
						// The stored set command is rebuilt as "40LO" or "40HI", the value and
						// "21F". A single channel adds "C" and the channel in decimal before
						// "21F", so channel 10 ends in "C1021F".
						if (io.hasOfflineCmdList && !io.module.remote8K)
						{
							id = -1;
							string cmdDescription2 = string.Empty;
							s = string.Empty;
							string l3 = string.Empty;
							string commandBuf = string.Empty;
							if (chIndex == -1)
							{
								if (HiLo == 0)
								{
									cmdDescription2 = "SET_LOW_ALARM_LIMIT";
									s = io.GetCmd(cmdDescription2, ref id);
									commandBuf = str.Substring(3);
									l3 = $"40LO{commandBuf}21F";
									io.UpdateCmd(ref id, cmdDescription2, l3);
								}
								else
								{
									cmdDescription2 = "SET_HIGH_ALARM_LIMIT";
									s = io.GetCmd(cmdDescription2, ref id);
									commandBuf = str.Substring(3);
									l3 = $"40HI{commandBuf}21F";
									io.UpdateCmd(ref id, cmdDescription2, l3);
								}
							}
							else if (HiLo == 0)
							{
								cmdDescription2 = "CH" + chIndex + "_LOW_ALARM_LIMIT";
								s = io.GetCmd(cmdDescription2, ref id);
								commandBuf = str.Substring(3);
								l3 = "40LO" + commandBuf + "C" + chIndex + "21F";
								io.UpdateCmd(ref id, cmdDescription2, l3);
							}
							else
							{
								cmdDescription2 = "CH" + chIndex + "_HIGH_ALARM_LIMIT";
								s = io.GetCmd(cmdDescription2, ref id);
								commandBuf = str.Substring(3);
								l3 = "40HI" + commandBuf + "C" + chIndex + "21F";
								io.UpdateCmd(ref id, cmdDescription2, l3);
							}
							// The description stores the parsed number.
							str = limit.ToString();
							io.UpdateDescr(ref io, cmdDescription2, str);
						}
						err = 0;
					}
					else
					{
						err = 12;
					}
				}
				return err;
			}
			p.cmdType = CmdDebug.CT_GET;
			int alarm = 0;
			if (chIndex == -1)
			{
				p.cmdName = Var.HiLoStr[HiLo] + "ALARM_LIMIT";
			}
			else
			{
				p.cmdName = Var.CHStr(chIndex) + Var.HiLoStr[HiLo] + "ALARM_LIMIT";
			}
			ushort regAddr = 0;
			ushort funCode = 3;
			str = string.Empty;
			// Function 3 and register 0 are the defaults. On a failed lookup the register is 224
			// for low or 225 for high module-wide, and 232 + chIndex for low or 224 + chIndex for
			// high per channel, so channel 2 low is 234.
			if (!ModbusTable.GetModbus(io, ref p, ref funCode, ref regAddr))
			{
				Document.TLog(io.module.ID, p.cmdName + " not supported");
				if (chIndex == -1)
				{
					regAddr = ((HiLo == 0) ? ((ushort)224) : ((ushort)225));
				}
				else
				{
					regAddr = ((HiLo != 0) ? ((ushort)(224 + chIndex)) : ((ushort)(232 + chIndex)));
				}
			}
			// Altitude and lux limits are 32 bits wide and taken as a signed int.
			if (sensor == SensorType.Altitude || sensor == SensorType.Lux)
			{
				uint start = 0u;
				err = ModFun.modReadLong(io, ref p, funCode, regAddr, ref start, false);
				if (err == 0)
				{
					alarm = (int)start;
					err = 0;
				}
			}
			else
			{
				// Other sensors read one register taken as signed, so 0xFF9C reads -100.
				ushort start2 = 0;
				err = ModFun.modReadInt(io, ref p, funCode, regAddr, ref start2);
				if (err == 0)
				{
					alarm = (short)start2;
					err = 0;
				}
			}
			// The raw value is scaled by sensor type: hundredths for temperature, humidity, wind
			// speed and rain intensity (2550 gives 25.5), tenths for pressure, altitude and
			// rainfall, and whole units for the gas, particle, wind direction and lux types. A
			// failed read leaves the raw value at 0.
			switch (sensor)
			{
			case SensorType.Temperature:
			case SensorType.Humidity:
			case SensorType.WinSpeed:
			case SensorType.RainInsensity:
				limit = alarm / 100f;
				break;
			case SensorType.ATM:
			case SensorType.Altitude:
			case SensorType.RainAmount:
				limit = alarm / 10f;
				break;
			case SensorType.CO:
			case SensorType.CO2:
			case SensorType.NH3:
			case SensorType.H2S:
			case SensorType.HCHO:
			case SensorType.TVOC:
			case SensorType.PM25:
			case SensorType.PM1:
			case SensorType.PM10:
			case SensorType.WinDirect:
			case SensorType.ParticleCnt:
				limit = alarm;
				break;
			case SensorType.Lux:
				limit = alarm;
				break;
			}
			// The description is refreshed whether or not the read succeeded.
			str = limit.ToString();
			io.UpdateDescr(ref io, p.cmdName, str);
			if (!io.hasFinishFirstUpdate)
			{
				CmdDebug cmd3 = new CmdDebug("SET");
				cmd3.needUpdateSetCmd = true;
				cmd3.needUpdateSetCmd = false;
			}
			return err;
		}


		/// <summary>
		/// Writes a gas sensor alarm limit for one channel. On ASCII an XN module gets an "LO" or
		/// "HI" command with the limit as a whole number; on Modbus one register is written with no
		/// table lookup. Returns 0, a transport code, 12 on a bad reply, 13 for an unknown
		/// protocol, or 15 when the offline list has no slot.
		/// </summary>
		public static short SetGASAlarmLimit(CIO io, ref CmdDebug p, short chIndex, short HiLo, float limit)
		{
			short retVal = 0;
			short responseTime = 0;
			int id = -1;
			string str = string.Empty;
			short err = 0;
			p.cmdType = 0xb;
			p.cmdName = Var.CHStr(chIndex) + Var.HiLoStr[HiLo] + "ALARM_LIMIT";
			switch (io.useProtocol)
			{
			case -1:
			case 0:
				if (io.module.moduleType == (short)Var.ModuleType.XN)
				{
					string cmd = string.Empty;
					string rstr = string.Empty;
					if (io.module.moduleType == (short)Var.ModuleType.XN)
					{
						// The value always gets a leading '+' and is formatted by
						// Utility.Float2Str with widths 5 and 0.
						str = $"+{Utility.Float2Str(limit, 5, 0)}";
						// HiLo 1 sends "HI" and any other value "LO", with the channel's low four
						// bits as one hex digit: channel 11 at address 1 gives "@01LO+", the value
						// and "CB".
						cmd = ((HiLo != 1) ? string.Format("@{0:X2}LO{1}C{2:X}", io.netAddress, str, chIndex & 0xF) : string.Format("@{0:X2}HI{1}C{2:X}", io.netAddress, str, chIndex & 0xF));
					}
					p.cmd = cmd;
					if (io.hasOfflineCmdList && !io.module.remote8K)
					{
						id = -1;
						string cmdBody = cmd.Substring(3);
						string cmdDescription = string.Empty;
						// The offline key names the channel in decimal, for example
						// "CH11_LOW_ALARM_LIMIT".
						cmdDescription = ((HiLo == 0) ? $"CH{chIndex}_LOW_ALARM_LIMIT" : $"CH{chIndex}_HIGH_ALARM_LIMIT");
						io.SetCmd(ref id, string.Format("{0:X2}", Convert.ToByte(cmd[0])), cmdDescription, cmdBody, ref rstr);
						if (id < 0)
						{
							err = 15;
						}
						else
						{
							err = 0;
						}
					}
					if (!io.isOffline)
					{
						err = io.doDCONCmd(p, ref retVal, p.cmd, ref rstr, ref responseTime);
					}
					if (err == 0)
					{
						p.responseTime = responseTime;
						p.rec = rstr;
						if (rstr[0] != '!')
						{
							err = 12;
						}
					}
				}
				break;
			case 1:
			case 2:
			case 3:
			{
				ushort regAddr = 0;
				// High limits go to 224 + chIndex and low ones to 232 + chIndex, the same
				// registers GetSensorAlarmLimit falls back to; the limit is truncated to a short.
				if (HiLo != 0)
				{
					regAddr = (ushort)(224 + chIndex);
				}
				else
				{
					regAddr = (ushort)(232 + chIndex);
				}
				err = ModFun.modWriteInt(io, ref p, regAddr, (short)limit);
				break;
			}
			default:
				err = 13;
				break;
			}
			return err;
		}


		public static short GetCH_DefinedSensorCnt(CIO io, ref CmdDebug p, int port, ref ushort sensorCnt)
		{
			short retVal = 0;
			short responseTime = 0;
			short err = 0;
			p.cmdType = CmdDebug.CT_GET;
			p.cmdName = "PORT_" + port + "_SENSOR_COUNT";
			if (io.useProtocol < 1)
			{
				string cmd = string.Empty;
				string rstr = string.Empty;
				if (io.module.moduleType == (short)Var.ModuleType.XN)
				{
					cmd = $"@{io.netAddress:X2}NS{port:X}";
				}
				p.cmd = cmd;
				// Offline nothing is sent and the empty reply fails the length check below, giving
				// 12.
				if (io.hasOfflineCmdList && !io.module.remote8K)
				{
					err = 0;
				}
				if (!io.isOffline)
				{
					err = io.doDCONCmd(p, ref retVal, p.cmd, ref rstr, ref responseTime);
				}
				if (err == 0)
				{
					p.responseTime = responseTime;
					p.rec = rstr;
					if (rstr.Length > 0 && rstr[0] == '!')
					{
						// "!0103" gives 3.
						sensorCnt = Convert.ToUInt16(rstr.Substring(3, 2), 16);
						err = 0;
					}
					else
					{
						err = 12;
					}
				}
				return err;
			}
			ushort regValue = 0;
			ushort funCode = 4;
			// Port 2 reads input register 82 with function 4.
			ushort addr = (ushort)(port + 80);
			err = ModFun.modReadInt(io, ref p, funCode, addr, ref regValue);
			if (err == 0)
			{
				sensorCnt = regValue;
				io.UpdateDescr(ref io, p.cmdName, sensorCnt.ToString());
			}
			return err;
		}


		public static short GetCH_DefinedSensorSerialNo(CIO io, ref CmdDebug p, int port, int sensorIndex, ref string serialNo)
		{
			short retVal = 0;
			short responseTime = 0;
			short err = 0;
			p.cmdType = CmdDebug.CT_GET;
			p.cmdName = "PORT_" + port + "SENSORINDEX_" + sensorIndex + "_SERIALNUMBER";
			if (io.useProtocol < 1)
			{
				string cmd = string.Empty;
				string rstr = string.Empty;
				if (io.module.moduleType == (short)Var.ModuleType.XN)
				{
					cmd = $"@{io.netAddress:X2}SN{port:X1}{sensorIndex:X2}";
				}
				p.cmd = cmd;
				if (!io.isOffline)
				{
					err = io.doDCONCmd(p, ref retVal, p.cmd, ref rstr, ref responseTime);
				}
				if (err == 0)
				{
					p.responseTime = responseTime;
					p.rec = rstr;
					if (rstr.Length > 0 && rstr[0] == '!')
					{
						// The serial is the 16 characters after the '!' and the two address
						// digits, so the reply needs at least 19 characters.
						serialNo = rstr.Substring(3, 16);
						err = 0;
					}
					else
					{
						err = 12;
					}
				}
				return err;
			}
			ushort[] values = new ushort[4];
			ushort funCode = 4;
			// Each port spans 80 registers and each sensor 4, starting at 160: port 1, sensor 2
			// reads registers 248 to 251.
			ushort addr = (ushort)(port * 80 + sensorIndex * 4 + 160);
			err = ModFun.modReadRegisters(io, ref p, funCode, addr, 4, values);
			if (err == 0)
			{
				// The last register is printed first, so {0x1111, 0x2222, 0x3333, 0x4444} gives
				// "4444333322221111".
				serialNo = $"{values[3]:X4}{values[2]:X4}{values[1]:X4}{values[0]:X4}";
				io.UpdateDescr(ref io, p.cmdName, serialNo);
			}
			return err;
		}


		/// <summary>
		/// Reads one sensor's value into ai. On ASCII the command is "#AA", the port as one hex
		/// digit and the index as two, and the reply must start with '&gt;'; on Modbus one input
		/// register is read in hundredths. Offline both paths report 0.
		/// </summary>
		public static short GetCH_SensorAI(CIO io, ref CmdDebug p, int port, int sensorIndex, ref float ai)
		{
			short retVal = 0;
			short responseTime = 0;
			short err = 0;
			p.cmdType = -1;
			p.cmdName = Var.CHStr(sensorIndex) + "SENSOR_AI";
			if (io.useProtocol < 1)
			{
				string cmd = string.Empty;
				string rstr = string.Empty;
				if (io.module.moduleType == (short)Var.ModuleType.XN)
				{
					// Port 1, sensor 3 at address 1 gives "#01103".
					cmd = $"#{io.netAddress:X2}{port:X1}{sensorIndex:X2}";
				}
				p.cmd = cmd;
				if (io.hasOfflineCmdList && !io.module.remote8K)
				{
					err = 0;
				}
				if (!io.isOffline)
				{
					err = io.doDCONCmd(p, ref retVal, p.cmd, ref rstr, ref responseTime);
				}
				if (err == 0)
				{
					p.responseTime = responseTime;
					p.rec = rstr;
					// Offline the value is 0 and the reply is not examined.
					if (io.isOffline)
					{
						ai = 0f;
						err = 0;
					}
					else if (rstr[0] == '>')
					{
						// The text after '>' is parsed with Var.provider, so ">+25.30" gives 25.3.
						ai = Convert.ToSingle(rstr.Substring(1), Var.provider);
						err = 0;
					}
					else
					{
						err = 12;
					}
				}
				return err;
			}
			ushort regValue = 0;
			ushort funCode = 4;
			// Each port spans 20 registers, so port 2, sensor 3 reads input register 43.
			ushort addr = (ushort)(port * 20 + sensorIndex);
			if (io.isOffline)
			{
				ai = 0f;
				err = 0;
				return err;
			}
			err = ModFun.modReadInt(io, ref p, funCode, addr, ref regValue);
			if (err == 0)
			{
				// The register is read as unsigned hundredths: 2530 gives 25.3, and 0xFF9C gives
				// 654.36.
				ai = regValue / 100f;
			}
			return err;
		}


		public static short GetCH_UndefinedSensorCount(CIO io, ref CmdDebug p, int port, ref ushort cnt)
		{
			short retVal = 0;
			short responseTime = 0;
			short err = 0;
			p.cmdType = CmdDebug.CT_GET;
			p.cmdName = "PORT_" + port + "_NEWSENSOR_COUNT";
			if (io.useProtocol < 1)
			{
				string cmd = string.Empty;
				string rstr = string.Empty;
				if (io.module.moduleType == (short)Var.ModuleType.XN)
				{
					cmd = $"@{io.netAddress:X2}NSN{port:X1}";
				}
				p.cmd = cmd;
				if (!io.isOffline)
				{
					err = io.doDCONCmd(p, ref retVal, p.cmd, ref rstr, ref responseTime);
				}
				if (err == 0)
				{
					p.responseTime = responseTime;
					p.rec = rstr;
					if (rstr.Length > 0 && rstr[0] == '!')
					{
						// "!010A" gives 10.
						cnt = Convert.ToUInt16(rstr.Substring(3, 2), 16);
						err = 0;
					}
					else
					{
						err = 12;
					}
				}
				return err;
			}
			ushort regValue = 0;
			ushort start = 4;
			ushort baseAddr = 96;
			// Port 2 reads input register 98 with function 4.
			ushort refAddr = (ushort)(port + baseAddr);
			err = ModFun.modReadInt(io, ref p, start, refAddr, ref regValue);
			if (err == 0)
			{
				cnt = regValue;
				io.UpdateDescr(ref io, p.cmdName, cnt.ToString());
			}
			return err;
		}




        /// <summary>
        /// Reads the half-bridge setting into BridgeVal on the ASCII protocols only; any other
        /// protocol returns 13. The reply value is two hex digits. When the offline list applies,
        /// the stored set command and its description are refreshed too.
        /// </summary>
        public static short GetAI_Bridge(CIO io, ref CmdDebug p, ref short BridgeVal)
        {
            short e = 0;
            short i = 0;
            short j = 0;

            int nCmdIndex = -1;
            string strCmdOut = string.Empty;
            string strItem = string.Empty;
            p.cmdType = CmdDebug.CT_GET;


            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    string strCMD = string.Empty;

                    string strMask = string.Empty;

                    // XN modules send "~AAHB"; others send "~AAS", the slot and "HB".
                    if (io.module.moduleType == (short)Var.ModuleType.XN)
                    {
                        strCMD = string.Format("~{0:X2}HB", io.netAddress);
                    }
                    else
                        strCMD = string.Format("~{0:X2}S{1}HB", io.netAddress, io.slotLocate);

                     p.cmd = strCMD;
                    // When the offline list applies, the reply is rebuilt from the stored command:
                    // the character coded by the hex pair three from the end, the address, and the
                    // two characters after "7EHB".
                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {

                        nCmdIndex = -1;
                        strCmdOut = io.GetCmd("HALF_BRIGDE", ref nCmdIndex);
                        if (strCmdOut == string.Empty || nCmdIndex < 0)
                            e = 15;
                        else
                        {

                            string addr = Convert.ToChar(Convert.ToByte(strCmdOut.Substring(strCmdOut.Length - 3, 2), 16)).ToString();
                            string offline = strCmdOut.Substring(4, 2);
                            strMask = string.Format("{0}{1:X2}{2}", addr, io.netAddress, offline);
                            e = 0;
                        }
                    }

                    // Online, the send replaces the rebuilt reply and its code.
                    if (!io.isOffline)
                    {

                        e = io.doDCONCmd(p, ref i, p.cmd, ref strMask, ref j);
                        
                    }


                    if (e == 0)
                    {
                        p.responseTime = j;
                        p.rec = strMask;

                        if (strMask[0] == '!')
                        {
                            // "!0103" gives 3.
                            BridgeVal = Convert.ToInt16(strMask.Substring(3, 2), 16);

                            if (io.hasOfflineCmdList && !io.module.remote8K)
                            {


                        nCmdIndex = -1;
                        strCmdOut = io.GetCmd("HALF_BRIGDE", ref nCmdIndex);
                        string strTempCmd = strMask.Substring(3);

                        ///&HB: 字节3,4
                        strCmdOut = "7EHB" + strTempCmd + "21F";

                        // The stored set command becomes "7EHB" ('~' is 0x7E), the reply value and
                        // "21F"; the description shows the value as two hex digits followed by
                        // "h", for example "03h".
                        string strTempCmdOut = io.UpdateCmd(ref nCmdIndex, "HALF_BRIGDE", strCmdOut);
                        
                        io.UpdateDescr(ref io, "HALF_BRIGDE", BridgeVal.ToString("X2") + "h");
                            }


                            e = 0;
                        }
                        else
                            e = 12;
                    }
                    break;
                default:
                    e = 13;
                    break;
            }
            return e;

        }

        /// <summary>
        /// Reads the CJC offset of one channel or, with chIndex -1, of the module into CJCOffset.
        /// The ASCII path parses a signed four-hex-digit reply whose scale depends on the model and
        /// on slotComportNumber. The Modbus path sends a hand-built function 0x46 request. Both
        /// paths update the description, and the ASCII path also refreshes the offline command.
        /// </summary>
        public static Int16 GetCJCOffset(CIO io, ref CmdDebug p, Int16 chIndex, ref float CJCOffset)
        {
            Int16 recLen = 0;
            Int16 responseTime = 0;
            Int16 err = 0;
            int CmdIndex = -1;
            string regPara = string.Empty;
            string db_cmd = string.Empty;

            // p is replaced by a fresh CmdDebug, so the caller's reference ends up on this call's
            // record instead of the one it passed in.
            p = new CmdDebug("");
            p.cmdType = CmdDebug.CT_GET;

            if (chIndex == -1)
                p.cmdName = "MODULE_CJC_OFFSET";
            else
                p.cmdName = Var.CHStr(chIndex) + "CJC_OFFSET";

            if (io.useProtocol < 1)
            {
                string cmdStr = string.Empty;
                string recStr = string.Empty;
                // XN modules send "$AA9", or "$AA9C" and the channel; other types put "S" and the
                // slot in, giving "$01S29" module-wide and "$01S2C39" for channel 3.
                if (io.module.moduleType == (short)Var.ModuleType.XN)
                {
                    if (chIndex == -1)
                    {
                        cmdStr = string.Format("${0:X2}9", io.netAddress);
                    }
                    else
                    {
                        cmdStr = string.Format("${0:X2}9C{1:X1}", io.netAddress, chIndex);
                    }
                }
                else
                {
                    if (chIndex == -1)
                    {
                        cmdStr = string.Format("${0:X2}S{1:X1}9", io.netAddress, io.slotLocate);
                    }
                    else
                    {
                        cmdStr = string.Format("${0:X2}S{1:X1}C{2:X1}9", io.netAddress, io.slotLocate, chIndex);
                    }
                }
                p.cmd = cmdStr;


                // When the offline list applies, the reply is rebuilt from the stored command: the
                // character coded by the hex pair three from the end, the address, then five
                // characters from index 3, which are the sign and four hex digits after "249".
                if (io.hasOfflineCmdList && io.module.remote8K == false) //** 遠端IO離線時無法讀取固定離線命令集
                {
                    CmdIndex = -1;
                    string CJCStr = string.Empty;
                    if (chIndex == -1)
                        CJCStr = "MODULE_CJC_OFFSET";
                    else
                        CJCStr = "CH" + chIndex + "_CJC_OFFSET";

                    db_cmd = io.GetCmd(CJCStr, ref CmdIndex);

                    if ((db_cmd == string.Empty) || (CmdIndex < 0))
                    {
                        err = 15;
                    }
                    else
                    {
                        string sendStr = Convert.ToChar(Convert.ToByte(db_cmd.Substring(db_cmd.Length - 3, 2), 16)).ToString();//Function Code = $
                        string recStrfmt = db_cmd.Substring(3, 5); //21F or sss21F

                        recStr = string.Format("{0}{1:X2}{2}", sendStr, io.netAddress, recStrfmt);
                        err = 0;
                    }
                }

                // Online, the send replaces the rebuilt reply and its code.
                if (io.isOffline == false)
                {
                    err = io.doDCONCmd(p, ref recLen, p.cmd, ref recStr, ref responseTime);
                }

                if (err == 0)
                {
                    p.responseTime = responseTime;

                    p.rec = recStr;

                    if (recStr[0] == '!')
                    {

                        // The sign sits at index 3 and four hex digits follow: "!01+00FA" gives
                        // 250, and "!01-00FA" gives -250 before scaling.
                        ushort tmp = Convert.ToUInt16(recStr.Substring(4, 4), 16);
						if (recStr.Substring(3, 1) == "+")
                        {
                            // A module-wide 250 gives 25 when slotComportNumber is above 0 and 2.5
                            // otherwise.
                            if (chIndex == -1)
                            {
                                // A module on a slot COM port of its own (slotComportNumber above
                                // 0) holds the module offset in tenths, as mCJCCtrl writes it.
                                if (io.slotComportNumber > 0)
                                    CJCOffset = tmp / 10F;
                                else
                                    CJCOffset = tmp / 100F;
                            }
                            else
                            {
                                // Per channel, 7019 and 8019 models use hundredths and others
                                // tenths, so 250 gives 2.5 or 25.
                                if (io.module.ID.IndexOf("7019") >= 0 || io.module.ID.IndexOf("8019") >= 0)
                                    CJCOffset = tmp / 100F;
                                else
                                    CJCOffset = tmp / 10F;
                            }
                        }
                        else if (recStr.Substring(3, 1) == "-")
                        {
                            // Negative replies use the same scales with the sign applied.
                            if (chIndex == -1)
                            {
                                if (io.slotComportNumber > 0)
                                    CJCOffset = -tmp / 10F;
                                else
                                    CJCOffset = -tmp / 100F;
                            }
                            else
                            {
                                if (io.module.ID.IndexOf("7019") >= 0 || io.module.ID.IndexOf("8019") >= 0)
                                    CJCOffset = -tmp / 100F;
                                else
                                    CJCOffset = -tmp / 10F;
                            }
                        }
						// A sign other than '+' or '-' leaves CJCOffset as passed in. The stored
						// set command becomes "249", the reply value, "C" and the channel in hex
						// when reading a single channel, then "21F".
						if (io.hasOfflineCmdList && io.module.remote8K == false) //***遠端IO離線時無法讀取固定離線命令集
                        {
                            CmdIndex = -1;
                            string chNameId = string.Empty;
                            if (chIndex == -1)
                                chNameId = "MODULE_CJC_OFFSET";
                            else
                                chNameId = "CH" + chIndex + "_CJC_OFFSET";
                            db_cmd = io.GetCmd(chNameId, ref CmdIndex);
                            string LocalCJCOffsetStr = recStr.Substring(3);
                            if (chIndex == -1)
                                db_cmd = "249" + LocalCJCOffsetStr + "21F";
                            else
                                db_cmd = "249" + LocalCJCOffsetStr + "C" + chIndex.ToString("X") + "21F";


                            string old_data = io.UpdateCmd(ref CmdIndex, chNameId, db_cmd);
                            string data = CJCOffset.ToString();

                            io.UpdateDescr(ref io, chNameId, data);

                        }


                        err = 0;
                    }
                    else
                        err = 12;
                }


            }
            else
            {
                // The request is the address, function 0x46, 2B, and then 00 for the module or
                // 0x80 + chIndex for a channel, so channel 3 at address 1 sends "01 46 2B 83".
                Int16 func = 0x46;

                if (chIndex == -1)
                    p.cmd = string.Format("{0:X2} {1:X2} 2B 00", io.netAddress, func);
                else
                    p.cmd = string.Format("{0:X2} {1:X2} 2B {2:X2}", io.netAddress, func, 0x80 + chIndex);

                byte[] ModCmd = Protocol.ModbusStrToByte(p.cmd);

                byte[] ModReplyStr = new byte[1024];

                err = io.doModbusCmd(p, (Int16)ModCmd.Length, ModCmd, ref recLen, ModReplyStr, ref responseTime);


                if (err == 0)
                {
					Int16 cntdata = 0;
                    // Module-wide, bytes 3 and 4 of the reply form a signed big-endian value in
                    // hundredths, so 0xFF 0x06 gives -2.5; 7019 and 8019 channels read the same
                    // way.
                    if (chIndex == -1)
                    {
                        cntdata = (Int16)(ModReplyStr[3] * 256 + ModReplyStr[4]);
                        CJCOffset = cntdata / 100F;
                    }
                    else
                    {
                        if ((io.module.ID.IndexOf("7019") >= 0) || (io.module.ID.IndexOf("8019") >= 0))//***3|19_or_8|19機種***
                        {
                            cntdata = (Int16)(ModReplyStr[3] * 256 + ModReplyStr[4]);
                            CJCOffset = cntdata / 100F;
                        }
                        else //***其他機種***
                        {
                            // Other models keep only byte 4 as a signed byte in tenths, so 0xFB
                            // gives -0.5.
                            cntdata = (Int16)(ModReplyStr[4]);
                            CJCOffset = ((sbyte)cntdata) / 10F;
                        }
                    }

                    // The description is updated only on success; a failure records the raw reply
                    // and returns the transport code.
                    io.UpdateDescr(ref io, p.cmdName, CJCOffset.ToString());
                    p.responseTime = responseTime;

                    p.rec = Protocol.ModbusByteToStr(ModReplyStr, recLen);

                    err = 0;
                }
                else
                {
                    p.responseTime = responseTime;

                    p.rec = Protocol.ModbusByteToStr(ModReplyStr, recLen);
                }

            }


            return err;
        }

    }
}
