/*
 * Reads and writes alarm and PIR output settings on I/O modules: PIR buzzer and relay trigger
 * options, the PIR alarm-on state, AI alarm latch clears, and AI low and high alarm limits.
 * io.useProtocol picks one of two paths: ASCII commands sent through io.doDCONCmd, or Modbus reads
 * and writes through ModFun. On the ASCII path each method puts its command into p and sends it
 * unless the module is offline, and it takes a reply only when that reply starts with '!',
 * returning 12 otherwise. On the Modbus path ModbusTable.GetModbus resolves the table and address
 * from p.cmdName; a miss is logged and the built-in addresses are used. Offline copies live in
 * io's command list and descriptions go through UpdateDescr. The limit getter stores decimal
 * counts in io.module.alarmDotPoint for the setter, and two getters call their setter before
 * io.hasFinishFirstUpdate is set.
 */
using System;

namespace LANNOTRA
{
    public static partial class AIProtocol
    {
        #region PIR, Passive Infrared Sensor

        /// <summary>
        /// 分别取得 Buzzer, Relay0, Relay1 的输出选项设定
        /// 输出选项, 有 by Command, by PIR, by Temperature Alarm, by Command or PIR
        /// 2006/7/24
        /// </summary>
        /// <param name="io"> connect type </param>
        /// <param name="p"> for debug used </param>
        /// <param name="buzzerEn">
        /// Disable Buzzer
        /// Enable Buzzer
        ///  </param>
        /// <param name="relay0"> 
        ///    0 By Command
        ///    1 By PIR
        ///    2 By Temperature Alarm
        ///    3 By Command or PIR
        /// </param>
        /// <param name="relay1"> 
        ///    0 By Command
        ///    1 By PIR
        ///    2 By Temperature Alarm
        ///    3 By Command or PIR
        /// </param>
        /// <returns></returns>
        public static short GetPIR_OutputTrigOption(CIO io, ref CmdDebug p, ref short buzzerEn, ref short relay0, ref short relay1)
        {
            // Returns 0 on success, 12 for an ASCII reply not led by '!', or the I/O layer's code.
            // relay0 and relay1 change only on a parsed reply or a successful read. On the Modbus
            // path buzzerEn is taken from the coil buffer whether or not the read worked.
            short retFltConnection = 0;
            short responseTime = 0;
            short cmdRet = 0;
            int iCmdIndex = -1;

            string rec = string.Empty;
            string offCmd = string.Empty;
            // The decoded values index these arrays, so buzzerEn must be 0 or 1 and each relay
            // mode 0 to 3. Two bits per relay can give no more than 3.
            string[] buzzerMode = new string[] { "Disabled", "Enabled" };
            string[] relayMode = new string[] { "By Command", "By PIR", "By Temperature Alarm", "By Command or PIR" };

            p.cmdType = 10;
            p.cmdName = "PIR_OUTPUT_OPTION";
            short outOption = 0;


            // Protocol values below 1 take the ASCII path. Every other value takes the Modbus
            // branch, including values that the switch-based methods answer with 13.
            if (io.useProtocol < 1)
            {
                string cmd = string.Empty;
                string sn = string.Empty;

                #region nPIRAC command
                // Only moduleType -1 builds a command, e.g. net address 1 gives "$01LCAC0". For
                // other types cmd stays empty and that empty string is still passed to doDCONCmd
                // when online.
                if (io.module.moduleType == -1)
                {
                    cmd = String.Format("${0:X2}LCAC0", io.netAddress);

                }
                p.cmd = cmd;
                // When offline nothing is sent, cmdRet stays 0 and rec stays empty, so the
                // reply is not parsed below.
                if (!io.isOffline)
                {
                    cmdRet = io.doDCONCmd(p, ref retFltConnection, p.cmd, ref rec, ref responseTime);
                }

                #endregion

                #region *** nPIRAC response ***
                if (cmdRet == 0 && !io.isOffline)
                {
                    p.responseTime = responseTime;
                    p.rec = rec;
                    if (rec[0] == '!')
                    {
                        // The option byte is the two hex digits after the '!' and two more
                        // characters. For example, a reply whose characters 3-4 are "0B" gives
                        // outOption 11.
                        outOption = System.Convert.ToByte(rec.Substring(3, 2), 16);
                        iCmdIndex = -1;
                        // The reply tail from index 3 on is wrapped in a fixed prefix and suffix
                        // and written back as the offline PIR_OUTPUT_OPTION command. This keeps
                        // the stored command in step with the value just read.
                        sn = rec.Substring(3);
                        offCmd = "24LCAC0" + sn + "21F";
                        string s = io.UpdateCmd(ref iCmdIndex, "PIR_OUTPUT_OPTION", offCmd);

                        byte[] bData = new byte[8];
                        // toBinary spreads outOption over eight bData entries. Entry 0 is the
                        // buzzer, and entries 1-2 and 3-4 are two-bit relay modes with the higher
                        // entry worth 2. For example, bData starting 1,0,1,1,0 gives buzzer 1,
                        // relay0 = 0 + 1*2 = 2 (By Temperature Alarm) and relay1 = 1 + 0*2 = 1 (By
                        // PIR).
                        Var.toBinary((ushort)outOption, 8, bData);
                        buzzerEn = bData[0];
                        relay0 = (short)(bData[1] + bData[2] * 2);
                        relay1 = (short)(bData[3] + bData[4] * 2);
                        string res = string.Format("Buzzer [{0}], Relay0 Output [{1}], Relay1 Output [{2}] ", buzzerMode[buzzerEn], relayMode[relay0], relayMode[relay1]);
                        io.UpdateDescr(ref io, "PIR_OUTPUT_OPTION", res);

                        cmdRet = 0;
                    }
                    else cmdRet = 12;
                }

                #endregion
            }
            else
            {
                ushort mbTable = 1;
                byte[] bData = new byte[8];
                ushort wAddr = (ushort)outOption;
                //PIR_BUZZER_MODE
                Var.toBinary(wAddr, 8, bData);

                #region read buzzerEn
                // Coil 278 in table 1 is only the fallback. GetModbus gets both by ref and can
                // replace them when the table has a PIR_BUZZER_MODE entry.
                ushort modAddr = 278;

                byte[] bBuf = new byte[1];

                modAddr = 278;
                p.cmdName = "PIR_BUZZER_MODE";
                // A missing table entry is only logged; the read still goes ahead with the
                // fallback table and address.
                if (!ModbusTable.GetModbus(io, p, ref mbTable, ref modAddr))
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                }

                // One coil is read into bBuf, which starts at zero. buzzerEn is then taken from
                // bBuf[0] whatever cmdRet says.
                cmdRet = ModFun.modReadCoils(io, ref p, mbTable, modAddr, 1, 1, bBuf);
                buzzerEn = bBuf[0];
                #endregion

                string res = buzzerMode[buzzerEn];
                io.UpdateDescr(ref io, p.cmdName, res);

                #region read PIR_OUTPUT_OPTION
                // The relay modes are read with modReadInt, relay0 from 521 and relay1 from 522
                // unless the table supplies addresses. The value read is used directly as the
                // relayMode index.
                modAddr = 521;

                ushort bLBuf = 0;

                modAddr = 521;
                p.cmdName = "PIR_DO_0_OPTION";
                if (!ModbusTable.GetModbus(io, p, ref mbTable, ref modAddr))
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported"); ;
                }

                cmdRet = ModFun.modReadInt(io, ref p, mbTable, modAddr, ref bLBuf);
                // relay0 is replaced only on a successful read; otherwise the caller's value is
                // kept and that is what gets described.
                if (cmdRet == 0) relay0 = (short)bLBuf;// Y            
                    #endregion
                res = relayMode[relay0];
                io.UpdateDescr(ref io, p.cmdName, res);

                #region read PIR_OUTPUT_OPTION
                modAddr = 522;

                bLBuf = 0;

                modAddr = 522;
                p.cmdName = "PIR_DO_1_OPTION";
                if (!ModbusTable.GetModbus(io, p, ref mbTable, ref modAddr))
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported"); ;
                }

                // cmdRet is overwritten by each read, so on this path the method returns only the
                // status of this last relay1 read.
                cmdRet = ModFun.modReadInt(io, ref p, mbTable, modAddr, ref bLBuf);
                if (cmdRet == 0) relay1 = (short)bLBuf;// Y            
                    #endregion
                res = relayMode[relay1];
                io.UpdateDescr(ref io, p.cmdName, res);

                // Before the first update has finished, the values just read go to
                // SetPIR_OutputTrigOption through a new SET CmdDebug flagged needUpdateSetCmd.
                // That call's result is not used and cmdRet is unchanged.
                if (!io.hasFinishFirstUpdate)
                {
                    CmdDebug cmd = new CmdDebug("SET");
                    cmd.needUpdateSetCmd = true;
                    SetPIR_OutputTrigOption(io, ref cmd, buzzerEn, relay0, relay1);
                    cmd.needUpdateSetCmd = false;
                }

            }

            return cmdRet;

        }

        /// <summary>
        /// Reads the PIR alarm-on state into alarmON: on the ASCII path from two hex digits of the
        /// reply, on the Modbus path from one coil. Any protocol outside -1 to 3 returns 13.
        /// </summary>
        public static short GetPIR_High_AlarmON(CIO io, ref CmdDebug p, ref short alarmON)
        {
            short retFltConnection = 0;
            short responseTime = 0;
            short cmdRet = 0;

            p.cmdType = -1;
            p.cmdName = "PIR_ALARM_ON";

            // Protocols -1 and 0 take the ASCII command path, 1 to 3 take Modbus, and anything
            // else falls to the default.
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    #region *** DCON ***
                    string cmd = string.Empty;
                    string rec = string.Empty;
                    if (io.module.moduleType == -1)
                    {
                        #region nPIRAC command
                        // The command is the net address as two hex digits inside "@..RAO", e.g.
                        // "@01RAO". Other module types leave cmd empty.
                        cmd = String.Format("@{0:X2}RAO", io.netAddress);

                        #endregion
                    }

                    p.cmd = cmd;
                    // When an offline command list exists and the module is not remote8K, the
                    // fixed reply "!010000" is preset, and it parses to alarmON 0 because
                    // characters 3-4 are "00". If the module is online, the real send below
                    // replaces it.
                    if (io.hasOfflineCmdList && !io.module.remote8K)
                    {
                        rec = "!010000";
                        cmdRet = 0;
                    }

                    if (!io.isOffline)
                    {
                        cmdRet = io.doDCONCmd(p, ref retFltConnection, cmd, ref rec, ref responseTime);
                    }

                    if (cmdRet == 0)
                    {
                        p.responseTime = responseTime;
                        p.rec = rec;
                        if (rec[0] == '!')
                        {
                            // Characters 3-4 of the reply are read as a hex number, e.g. "!0101"
                            // gives 1 and "!01FF" gives 255.
                            alarmON = System.Convert.ToInt16(rec.Substring(3, 2), 16);
                            cmdRet = 0;
                        }
                        else cmdRet = 12;
                    }

                    break;
                    #endregion

                #region *** Modbus and Modbus RTU***
                case 1:
                case 2:
                case 3:
                    short j = 0;
                    p.cmdType = -1;
                    p.cmdName = "PIR_ALARM_ON";

                    ushort mbTable = 1;
                    // Coil 304 in table 1 is the fallback when ModbusTable has no PIR_ALARM_ON
                    // entry.
                    ushort modAddr = 304;
                    byte[] bBuf = new byte[2];
                    string res = string.Empty;

                    if (!ModbusTable.GetModbus(io, p, ref mbTable, ref modAddr))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported"); ;
                    }

                    cmdRet = ModFun.modReadCoils(io, ref p, mbTable, modAddr, 1, 1, bBuf);


                    if (cmdRet == 0)
                    {
                        // Only the first buffer byte is used, and alarmON keeps the caller's value
                        // when the read fails.
                        alarmON = bBuf[j + 0];
                    }
                    break;
                #endregion
                default:
                    cmdRet = 13;
                    break;
            }
            return cmdRet;
        }

        /// <summary>
        /// Clears alarm latches. chIndex -1 means every channel; otherwise hilo 0 clears one
        /// channel's low latch and any other hilo its high latch. On the ASCII path only moduleType
        /// -1 sends anything, and other types return 0 without I/O.
        /// </summary>
        public static short ClearAI_AlarmLatch(CIO io, ref CmdDebug p, short hilo, short chIndex)
        {
            short retFltConnection = 0;
            short responseTime = 0;
            short cmdRet = 0;

            p.cmdType = 20;
            // p carries this name into GetModbus and into the not-supported log, so channel and
            // high/low text become part of the lookup.
            if (chIndex == -1) p.cmdName = "ALARM_LATCH";
            else p.cmdName = Var.CHStr(chIndex) + Var.HiLoStr[hilo] + "ALARM_LATCH";
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    #region *** DCON ***
                    if (io.module.moduleType == -1)
                    {
                        string cmd = string.Empty;
                        string rec = string.Empty;
                        // These four PIR models get chIndex 0 here, so even a request for every
                        // channel is sent as a channel-0 clear. p.cmdName was already set and
                        // still says ALARM_LATCH in that case.
                        if ((io.module.ID.IndexOf("PIR130") >= 0) || (io.module.ID.IndexOf("PIR230") >= 0) || (io.module.ID.IndexOf("PIR131") >= 0) || (io.module.ID.IndexOf("PIR231") >= 0))// not have channel
                        {
                            chIndex = 0;
                        }
                        #region nPIRAC command
                        if (io.module.moduleType == -1)
                        {
                            // Example: address 1, channel 3, low latch on an 8-channel module
                            // gives "@01CLC3". With more than 16 channels the channel takes two
                            // hex digits, giving "@01CLC03".
                            if (chIndex == -1) cmd = String.Format("@{0:X2}CA", io.netAddress);
                            else
                            {
                                if (hilo == 0)
                                {
                                    if (io.module.aiCh > 16) cmd = String.Format("@{0:X2}CLC{1:X2}", io.netAddress, chIndex);
                                    else cmd = String.Format("@{0:X2}CLC{1:X1}", io.netAddress, chIndex);
                                }
                                else
                                {
                                    if (io.module.aiCh > 16) cmd = String.Format("@{0:X2}CHC{1:X2}", io.netAddress, chIndex);
                                    else cmd = String.Format("@{0:X2}CHC{1:X1}", io.netAddress, chIndex);
                                }
                            }
                        }
                        p.cmd = cmd;
                        // Offline, nothing is sent: the reply is preset to "!01" and the clear
                        // reports success.
                        if (io.isOffline)
                        {
                            rec = "!01";
                            cmdRet = 0;
                        }
                        else
                        {
                            cmdRet = io.doDCONCmd(p, ref retFltConnection, cmd, ref rec, ref responseTime);

                            if (cmdRet == 0)
                            {
                                p.responseTime = responseTime;
                                p.rec = rec;
                                // Only the leading '!' is checked; the rest of the reply is not
                                // examined.
                                if (!(rec[0] == '!'))
                                {
                                    cmdRet = 12;
                                }
                            }
                        }
                        #endregion



                    }
                    break;
                    #endregion
                #region *** Modbus and Modbus RTU***
                case 1:
                case 2:
                case 3:
                    // Table 5 is only the starting point for the lookup. The coil writes below
                    // take no table argument, so only modAddr picks the target.
                    ushort mbTable = 5;
                    ushort modAddr = 0;
                    string res = string.Empty;
                    bool allChannels = false;

                    // The per-model addresses below apply only when ModbusTable has no entry.
                    // allChannels is also set only there, so a table hit writes a single coil even
                    // for chIndex -1.
                    if (!ModbusTable.GetModbus(io, p, ref mbTable, ref modAddr))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported"); ;
                        // Every channel (-1) starts at channel 0's coil; the other channels'
                        // coils are written after it below.
                        allChannels = chIndex == -1;
                        if (allChannels) chIndex = 0;

                        // Worked case: module 7026, low latch, chIndex 2 gives 256 + 160 + 2 =
                        // 418; the high latch would be 256 + 128 + 2 = 386.
                        if (io.module.ID == "7026")
                        {
                            if (hilo == 0)
                                modAddr = (ushort)(256 + 160 + chIndex);
                            else
                                modAddr = (ushort)(256 + 128 + chIndex);

                        }
                        else if (io.module.ID == "Z2026" || io.module.ID == "ZT-2026")
                        {
                            // For Z2026 and ZT-2026, channel 0's low latch is 512 + 224 = 736 and
                            // its high latch 512 + 192 = 704.
                            if (hilo == 0)
                                modAddr = (ushort)(512 + 224 + chIndex);
                            else
                                modAddr = (ushort)(512 + 192 + chIndex);
                        }
                        else if (io.module.ID == "tAD4P2C2" || io.module.ID == "7002" || io.module.ID == "7005" || io.module.ID.IndexOf("DL303")>=0 || io.module.ID.IndexOf("DL302")>=0 || io.module.ID.IndexOf("DL301")>=0 || io.module.ID == "XV308" || io.module.ID == "XV310" || io.module.ID.IndexOf("CL203") >= 0)
                        {
                            // Every ID matched in this group, by exact name or by substring, uses
                            // low base 288 (256 + 32) and high base 304 (256 + 48).
                            if (hilo == 0)
                                modAddr = (ushort)(256 + 32 + chIndex);
                            else
                                modAddr = (ushort)(256 + 48 + chIndex);
                        }
                        else if (io.module.ID.IndexOf("CL212") >= 0)
                        {
                            // CL212 moves only the low base, to 290; the high base stays 304.
                            if (hilo == 0)
                                modAddr = (ushort)(256 + 34 + chIndex);
                            else
                                modAddr = (ushort)(256 + 48 + chIndex);
                        }
                        else
                        {
                            // Any other model gets the one coil 0x0107 (263), whatever the channel
                            // or hilo. The loop below skips that coil, so a clear of every channel
                            // writes it once.
                            modAddr = 0x0107;
                        }

                    }
                    // A clear is a single coil written true; mbTable is not passed, so only
                    // modAddr picks the target. For every channel on a module with a coil per
                    // channel, the coils of the other AI channels follow.
                    cmdRet = ModFun.modWriteSingleCoil(io, ref p, modAddr, true);
                    // Example: 7026, chIndex -1, low latch, aiCh 8 writes coils 416 through 423 in
                    // order. The loop stops at the first failed write, whose code is returned.
                    for (short ch = 1; allChannels && modAddr != 0x0107 && ch < io.module.aiCh && cmdRet == 0; ch++)
                        cmdRet = ModFun.modWriteSingleCoil(io, ref p, (ushort)(modAddr + ch), true);
                    break;
                #endregion
                default:
                    // A protocol outside -1 to 3 does nothing and returns 13.
                    cmdRet = 13;
                    break;
            }


            return cmdRet;
        }

        /// <summary>
        /// 设置模拟量输入模块的上下限报警值
        /// 2007/12/24 Modify for ADAM-5000/E
        /// </summary>
        /// <param name="io">连结方式 Com, Network...</param>
        /// <param name="p"> for debug used </param>
        /// <param name="chIndex">模块通道 </param>
        /// <param name="rangeCode">input type</param>
        /// <param name="HiLo">0:Low 1:High Alarm</param>
        /// <param name="limit">上下限设定值</param>
        public static short SetSimpleAI_AlarmLimit(CIO io,ref CmdDebug p, short chIndex, short rangeCode, short HiLo, float limit)
        {
            // Clamps limit to the range code's bounds, picks how many decimals the ASCII command
            // carries, then writes the limit. It returns 4 for an unsupported decimal count, 15
            // when the offline list rejects the command, 12 for a reply not led by '!', and 13 for
            // an unknown protocol.
            short retFltConnection = 0;
            short responseTime = 0;
            short cmdRet = 0;
            string limitStr = string.Empty;

            p.cmdType = 11;
            if (chIndex == -1) p.cmdName = Var.HiLoStr[HiLo] + "ALARM_LIMIT";
            else p.cmdName = Var.CHStr(chIndex) + Var.HiLoStr[HiLo] + "ALARM_LIMIT";


            #region check range and find digital point
            float x;
            short DigitalPoint = 0;

            // The ASCII path clamps in engineering units and only on the side being set: a low
            // limit is raised to gTypeMin, a high limit lowered to gTypeMax. Range code 255 is not
            // clamped; any other code is used as an index into both arrays.
            if (io.useProtocol < 1)
            {


                if (rangeCode == 255)// @aaSKUtt or ~aaLwvvvv
                {

                }
                else
                {
                    if (HiLo == 0)
                    {
                        if (limit < Var.gTypeMin[rangeCode]) limit = Var.gTypeMin[rangeCode];
                    }
                    else
                    {
                        if (limit > Var.gTypeMax[rangeCode]) limit = Var.gTypeMax[rangeCode];
                    }

                }

                // The digit count from the magnitude is worked out and then replaced by the count
                // last read from the module for this channel, when that read has run.
                if (rangeCode == 255)
                {
                    // Example: limit -45.6 gives x 45.6 and DigitalPoint 3, and 12345 gives 0. A
                    // magnitude of 20000 or more matches no branch and keeps the initial 0.
                    if (limit >= 0) x = limit;
                    else x = -1 * limit;
                    if (x >= 0 && x < 10) DigitalPoint = 4;//xx.xxxx
                    else if (x >= 10 && x < 100) DigitalPoint = 3;//xxx.xxx
                    else if (x >= 100 && x < 1000) DigitalPoint = 2;//xxxx.xx
                    else if (x >= 1000 && x < 10000) DigitalPoint = 1;//xxxxx.x
                    else if (x >= 10000 && x < 20000) DigitalPoint = 0;// xxxxxx.

                    // Module-wide limits use slot 0 as the getter does, and a channel never read
                    // keeps the count from the magnitude; a stored -1 leads to the zero-padded format below.
                    int dpIndex = (chIndex == -1) ? 0 : chIndex;
                    if (io.module.alarmDotPoint[dpIndex] != null) DigitalPoint = io.module.alarmDotPoint[dpIndex].wPoint;
                }
                else if (rangeCode == 254)
                {
                    // Range code 254 is always written with no decimals.
                    DigitalPoint = 0;
                }
                else
                {
                    // Range codes missing from this switch, such as 25, 27-31, 46-95 or 109-111,
                    // keep DigitalPoint 0.
                    switch (rangeCode)
                    {
                        case 0:
                            DigitalPoint = 3;
                            break;// +/-150 mV
                        case 1:
                            DigitalPoint = 3;
                            break;// +/-500 mV
                        case 2:
                            DigitalPoint = 2;
                            break;// +/-1 V
                        case 3:
                            DigitalPoint = 2;
                            break;// +/-5 V
                        case 4:
                            DigitalPoint = 4;
                            break;
                        case 5:
                            DigitalPoint = 4;
                            break;

                        case 6: DigitalPoint = 3; break;// +/-20 mA

                        case 7:
                            DigitalPoint = 3;
                            break;
                        case 8:
                            DigitalPoint = 3;
                            break;// For Adam-5013 500 mV since 1999/6/23
                        case 9:
                            DigitalPoint = 4;
                            break;// For Adam-5013 150 mV since 1999/6/23 
                        case 10:
                            DigitalPoint = 4;
                            break;// For Adam-5013 20 mA since 1999/6/23 

                        case 11:
                            DigitalPoint = 2;
                            break;// For Adam-5013 1 V since 1999/6/23 
                        case 12:
                            DigitalPoint = 2;
                            break;// For Adam-5013 5 V since 1999/6/23 

                        case 13: DigitalPoint = 3; break;// For Adam-5013 10 mA since 1999/6/23 

                        case 14:
                            DigitalPoint = 2;
                            break;// 2001/8/9

                        case 15:
                            DigitalPoint = 1;
                            break;// 2001/9/26
                        case 16:
                            DigitalPoint = 2;
                            break;

                        case 17:
                            DigitalPoint = 1;
                            break;// RTD range : 0 ~ 500 ohms

                        case 18:
                            DigitalPoint = 1;
                            break;// RTD range : 0 ~ 1000 ohms
                        case 19:
                            DigitalPoint = 1;
                            break;// RTD range : 0 ~ 2000 ohms

                        case 20:
                            DigitalPoint = 1;
                            break;// thermocouple mV18;

                        case 21:
                            DigitalPoint = 1;
                            break;// 2001/8/24 thermocouple mVn;

                        case 22:
                            DigitalPoint = 1;
                            break;// 2001/8/24 thermocouple J Range  16;
                        case 23:
                            DigitalPoint = 1;
                            break;// 20010830thermocouple 100Ω Plat, α=0.003851  18 ;
                        case 24:
                            DigitalPoint = 1;
                            break;// 20010830thermocouple 500Ω Plat, α=0.003851  19;


                        case 26:
                            DigitalPoint = 3;
                            break;// 2002/6/28 added +-2.5V for I-87017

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
                            // Every range code grouped above is written with two decimals.
                            DigitalPoint = 2;
                            break;
                    }

                }
            }
            else
            {
                // The Modbus path clamps in raw units, the engineering value times gMEnginSize.
                // DigitalPoint stays 0 here and the Modbus write does not use it.
                if (rangeCode == 7)// channel input
                {
                    if (HiLo == 0)
                    {
                        // Code 7: a low limit below 4000 becomes 4000. A high limit below 4000 or
                        // above 20000 becomes 20000, so a high limit for this code always ends
                        // between 4000 and 20000.
                        if (limit < 4000) limit = 4000;
                    }
                    else
                    {
                        if (limit < 4000) limit = 20000;
                        else if (limit > 20000) limit = 20000;
                    }
                }
                else if (rangeCode == 255)// 7019 @aaSKUtt or ~aaLwvvvv
                {
                }
                else
                {
                    if (HiLo == 0)
                    {
                        // Example: if a code's gTypeMin is -10 and its gMEnginSize 1000, a low
                        // limit of -15000 is raised to -10000.
                        if (limit < Var.gTypeMin[rangeCode] * Var.gMEnginSize[rangeCode]) limit = Var.gTypeMin[rangeCode] * Var.gMEnginSize[rangeCode];
                    }
                    else
                    {
                        if (limit > Var.gTypeMax[rangeCode] * Var.gMEnginSize[rangeCode]) limit = Var.gTypeMax[rangeCode] * Var.gMEnginSize[rangeCode];
                    }
                }
            }
            #endregion

            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    #region *** DCON ***
                    // Only moduleType -1 builds and sends a command; other types leave cmdRet 0
                    // and return success without I/O.
                    if (io.module.moduleType == -1)
                    {
                        string cmd = string.Empty;
                        string rec = string.Empty;

                        #region nAIAC command
                        if (io.module.moduleType == -1)
                        {
                            // DigitalPoint picks the pair of widths passed to Utility.Float2Str,
                            // from (5, 0) for no decimals to (1, 4) for four. The sign is written
                            // out and only the magnitude is formatted.
                            switch (DigitalPoint)
                            {
                                // With a stored -1, a limit of -123 is written as "-000123".
                                case -1:
                                    // A -1 digit count (no decimal point seen on read) sends six
                                    // zero-padded digits with the sign of the limit.
                                    if (limit >= 0) limitStr = string.Format("+{0:000000}", limit);
                                    else limitStr = string.Format("-{0:000000}", Math.Abs(limit));
                                    break;
                                case 0:
                                    if (limit >= 0) limitStr = string.Format("+{0}", Utility.Float2Str(limit, 5, 0));
                                    else limitStr = string.Format("-{0}", Utility.Float2Str(Math.Abs(limit), 5, 0));
                                    break;
                                case 1:
                                    if (limit >= 0) limitStr = string.Format("+{0}", Utility.Float2Str(limit, 4, 1));
                                    else limitStr = string.Format("-{0}", Utility.Float2Str(Math.Abs(limit), 4, 1));
                                    break;
                                case 2:
                                    if (limit >= 0) limitStr = string.Format("+{0}", Utility.Float2Str(limit, 3, 2));
                                    else limitStr = string.Format("-{0}", Utility.Float2Str(Math.Abs(limit), 3, 2));
                                    break;
                                case 3:
                                    if (limit >= 0) limitStr = string.Format("+{0}", Utility.Float2Str(limit, 2, 3));
                                    else limitStr = string.Format("-{0}", Utility.Float2Str(Math.Abs(limit), 2, 3));
                                    break;
                                case 4:
                                    if (limit >= 0) limitStr = string.Format("+{0}", Utility.Float2Str(limit, 1, 4));
                                    else limitStr = string.Format("-{0}", Utility.Float2Str(Math.Abs(limit), 1, 4));
                                    break;
                                // Any other count, such as a stored decimal count above 4, returns
                                // 4 before anything is sent.
                                default:
                                    return 4;

                            }

                            // Module-wide limits use LO or HI with no channel part; for address 2
                            // and a high limit, the command is "@02HI" followed by limitStr.
                            if (chIndex == -1)
                            {

                                if (HiLo == 0)
                                {
                                    cmd = String.Format("@{0:X2}LO{1}", io.netAddress, limitStr);
                                }
                                else
                                {
                                    cmd = String.Format("@{0:X2}HI{1}", io.netAddress, limitStr);
                                }
                            }
                            else
                            {
                                // Modules with more than 16 channels take a two-digit hex
                                // channel; others take one digit.
                                string chFmt = (io.module.aiCh > 16) ? "X2" : "X";
                                // Example: channel 10 is sent as "C0A" on a 24-channel module and
                                // as "CA" on a 16-channel one.
                                if (HiLo == 0) cmd = String.Format("@{0:X2}LO{1}C{2}", io.netAddress, limitStr, chIndex.ToString(chFmt));
                                else cmd = string.Format("@{0:X2}HI{1}C{2}", io.netAddress, limitStr, chIndex.ToString(chFmt));
                            }
                        }
                        #endregion


                        p.cmd = cmd;

                        // The command without its lead character and two address digits is stored
                        // under these keys. Its lead character is passed separately as a two-digit
                        // hex code. GetSimpleAI_AlarmLimit looks up the same key strings, so the
                        // two methods must spell them identically.
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            int cmdIndex = -1;

                            string offlineCmd = cmd.Substring(3);

                            string cmdName = string.Empty;
                            if (chIndex == -1)
                            {
                                if (HiLo == 0) cmdName = "SET_LOW_ALARM_LIMIT";
                                else cmdName = "SET_HIGH_ALARM_LIMIT";
                            }
                            else
                            {
                                if (HiLo == 0) cmdName = string.Format("CH{0}_LOW_ALARM_LIMIT", chIndex);
                                else cmdName = string.Format("CH{0}_HIGH_ALARM_LIMIT", chIndex);
                            }

                            io.SetCmd(ref cmdIndex, string.Format("{0:X2}", Convert.ToByte(cmd[0])), cmdName, offlineCmd, ref rec);
                            // A negative index from SetCmd gives 15; if the module is online, the
                            // send below replaces that result.
                            if (cmdIndex < 0) cmdRet = 15;
                            else cmdRet = 0;
                        }



                        if (!io.isOffline)
                        {
                            cmdRet = io.doDCONCmd(p, ref retFltConnection, p.cmd, ref rec, ref responseTime);
                        }

                        // The reply checked here is either the module's answer or whatever SetCmd
                        // left in rec.
                        if (cmdRet == 0)
                        {
                            p.responseTime = responseTime;
                            p.rec = rec;
                            if (!(rec[0] == '!'))
                            {
                                cmdRet = 12;
                                return cmdRet;
                            }
                        }

                    }
                    break;
                    #endregion

                #region *** Modbus and Modbus RTU***
                case 1:
                case 2:
                case 3:

                    // Table 0 is the starting point for the lookup, but the write below takes only
                    // modAddr.
                    ushort mbTable = 0;
                    ushort modAddr = 0;
                    string res = string.Empty;
                    if (!ModbusTable.GetModbus(io,p, ref mbTable, ref modAddr))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        // Fallback addresses: module-wide low 0xE0 (224) and high 0xE1 (225); per
                        // channel low 0xE8 + ch and high 0xE0 + ch, so channel 3 gives 235 and
                        // 227.
                        if (chIndex == -1)
                        {
                            if (HiLo == 0)
                                modAddr = 0xe0;
                            else
                                modAddr = 0xe1;

                        }
                        else
                        {
                            if (HiLo == 0)
                                modAddr = (ushort)(0xe8 + chIndex);
                            else
                                modAddr = (ushort)(0xe0 + chIndex);// High limit
                        }

                    }
                    // The clamped raw limit is cast to a 16-bit signed value and any fraction is
                    // dropped, e.g. 1234.7 is written as 1234.
                    cmdRet = ModFun.modWriteInt(io, ref p, modAddr, (short)limit);
                    break;
                #endregion
                default:
                    cmdRet = 13;
                    break;
            }
            return cmdRet;
        }

        /// <summary>
        /// 取得模拟量输入模块的上下限报警值 2007/12/24 Modify for ADAM-5000/E
        /// </summary>
        /// <param name="io">连结方式 Com, Network...</param>
        /// <param name="chIndex">模块通道 </param>
        /// <param name="HiLo">0:Low 1:High Alarm</param>
        /// <param name="limit"> 上下限设定值</param>
        public static short GetSimpleAI_AlarmLimit(CIO io, ref CmdDebug p, short chIndex, short HiLo, ref float limit)
        {
            // Reads a module-wide (chIndex -1) or per-channel low or high limit into limit. On the
            // ASCII path it stores the number of decimals in the reply in io.module.alarmDotPoint,
            // and SetSimpleAI_AlarmLimit uses that count for range code 255, so a read before a
            // write decides the written format.
            short retFltConnection = 0;
            short responseTime = 0;
            short cmdRet = 0;
            int iCmdIndex = -1;

            string offCmd = string.Empty;
            string res = string.Empty;

            p.cmdType = 10;
            if (chIndex == -1) p.cmdName = Var.HiLoStr[HiLo] + "ALARM_LIMIT";
            else p.cmdName = Var.CHStr(chIndex) + Var.HiLoStr[HiLo] + "ALARM_LIMIT";


            if (io.useProtocol < 1)
            {
                #region *** DCON ***
                string cmd = string.Empty;
                string rec = string.Empty;
                if (io.module.moduleType == -1)
                {
                    #region nAIAC command
                    if (chIndex == -1)
                    {
                        if (HiLo == 0)
                        {
                            cmd = String.Format("@{0:X2}RL", io.netAddress);
                        }
                        else
                        {
                            cmd = String.Format("@{0:X2}RH", io.netAddress);
                        }
                    }
                    else
                    {
                        // Channel digits follow the same rule as the setter; e.g. channel 12 low
                        // on an 8-channel module at address 1 gives "@01RLCC".
                        string sCh = chIndex.ToString();
                        if (io.module.aiCh > 16) sCh = chIndex.ToString("X2");
                        else sCh = chIndex.ToString("X");
                        if (HiLo == 0) cmd = String.Format("@{0:X2}RLC{1}", io.netAddress, sCh);
                        else cmd = String.Format("@{0:X2}RHC{1}", io.netAddress, sCh);
                    }
                    #endregion

                }


                p.cmd = cmd;

                // With an offline command list and a module that is not remote8K, a reply is
                // rebuilt from the stored set command under the same key the setter used.
                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                    iCmdIndex = -1;

                    string cmdName = string.Empty;
                    if (chIndex == -1)
                    {
                        if (HiLo == 0) cmdName = "SET_LOW_ALARM_LIMIT";
                        else cmdName = "SET_HIGH_ALARM_LIMIT";
                    }
                    else
                    {
                        if (HiLo == 0) cmdName = "CH" + chIndex.ToString() + "_LOW_ALARM_LIMIT";
                        else cmdName = "CH" + chIndex.ToString() + "_HIGH_ALARM_LIMIT";
                    }


                    offCmd = io.GetCmd(cmdName, ref iCmdIndex);



                    // An empty stored command or a missing key gives 15, unless the live send
                    // below runs and replaces cmdRet.
                    if (offCmd == string.Empty || iCmdIndex < 0) cmdRet = 15;
                    else
                    {
                        // Three parts make up the rebuilt reply: the character whose code is the
                        // two hex digits starting three places from the stored string's end, then
                        // the net address as two hex digits, then seven characters from index 4.
                        // Stored "40LO+1.2345C321F" gives those first two parts followed by
                        // "+1.2345".
                        string addr = System.Convert.ToChar(Convert.ToByte(offCmd.Substring(offCmd.Length - 3, 2), 16)).ToString();//
                        string cks = offCmd.Substring(4, 7);

                        res = string.Format("{0}{1:X2}{2}", addr, io.netAddress, cks);
                        cmdRet = 0;
                    }
                }


                if (!io.isOffline)
                {
                    // Online, the module's answer is read into res and replaces any rebuilt reply.
                    cmdRet = io.doDCONCmd(p, ref retFltConnection, p.cmd, ref res, ref responseTime);
                }


                if (cmdRet == 0)
                {
                    p.responseTime = responseTime;
                    p.rec = res;
                    if (res[0] == '!')
                    {
                        // The text after the first three reply characters is parsed with
                        // Var.provider; e.g. "!01+1.2345" gives 1.2345.
                        limit = System.Convert.ToSingle(res.Substring(3), Var.provider);

                        int x;
                        x = 2;

                        // x becomes the position just past the decimal separator, trying '.'
                        // before ','; with neither it is -1. In "!01+1.2345" the '.' is at index
                        // 5, so x is 6 and the stored count is 10 - 6 = 4, while "!01+00123"
                        // stores -1.
                        if (res.IndexOf(".") >= 0)
                        {
                            x = res.IndexOf(".") + 1;
                        }
                        else if (res.IndexOf(",") >= 0)
                        {
                            x = res.IndexOf(",") + 1;
                        }
                        else if (res.IndexOf(".") < 0)
                        {
                            x = -1;
                        }
                        else if (res.IndexOf(",") < 0)
                        {
                            x = -1;
                        }

                        int index = 0;
                        if (chIndex == -1) index = 0;
                        else index = chIndex;

                        // Slot 0 serves both module-wide limits and channel 0. Each slot is
                        // created on its first successful read.
                        if (io.module.alarmDotPoint[index] == null)
                        {
                            io.module.alarmDotPoint[index] = new alarmWPoint();
                        }

                        if (x == -1) io.module.alarmDotPoint[index].wPoint = -1;
                        else io.module.alarmDotPoint[index].wPoint = (short)(res.Length - x);



                        // After a successful read the stored offline set command is rebuilt from
                        // the reply tail, with the channel part when chIndex is not -1, so the
                        // list holds the module's current limit. GetCmd is called here only to
                        // find the entry's index.
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {

                            iCmdIndex = -1;
                            string cmdName = string.Empty;
                            offCmd = string.Empty;

                            string sn = string.Empty;

                            if (chIndex == -1)
                            {
                                if (HiLo == 0)
                                {
                                    cmdName = "SET_LOW_ALARM_LIMIT";
                                    offCmd = io.GetCmd(cmdName, ref iCmdIndex);

                                    sn = res.Substring(3);
                                    offCmd = "40LO" + sn + "21F";
                                    string s = io.UpdateCmd(ref iCmdIndex, cmdName, offCmd);
                                }
                                else
                                {
                                    cmdName = "SET_HIGH_ALARM_LIMIT";
                                    offCmd = io.GetCmd(cmdName, ref iCmdIndex);

                                    sn = res.Substring(3);

                                    offCmd = "40HI" + sn + "21F";
                                    string s = io.UpdateCmd(ref iCmdIndex, cmdName, offCmd);
                                }
                            }
                            else
                            {
                                if (HiLo == 0)
                                {
                                    cmdName = "CH" + chIndex.ToString() + "_LOW_ALARM_LIMIT";
                                    offCmd = io.GetCmd(cmdName, ref iCmdIndex);

                                    sn = res.Substring(3);

                                    offCmd = "40LO" + sn + "C" + (io.module.aiCh > 16 ? chIndex.ToString("X2") : chIndex.ToString("X")) + "21F";
                                    string s = io.UpdateCmd(ref iCmdIndex, cmdName, offCmd);
                                }
                                else
                                {
                                    cmdName = "CH" + chIndex.ToString() + "_HIGH_ALARM_LIMIT";
                                    offCmd = io.GetCmd(cmdName, ref iCmdIndex);

                                    sn = res.Substring(3);

                                    offCmd = "40HI" + sn + "C" + (io.module.aiCh > 16 ? chIndex.ToString("X2") : chIndex.ToString("X")) + "21F";
                                    string s = io.UpdateCmd(ref iCmdIndex, cmdName, offCmd);
                                }
                            }
                            // The description uses the float's default ToString, which follows the
                            // current culture.
                            string tmp = limit.ToString();
                            io.UpdateDescr(ref io, cmdName, tmp);
                        }

                        cmdRet = 0;
                    }
                    else cmdRet = 12;
                }
                #endregion
            }
            else
            {
                #region *** Modbus and Modbus RTU***
                p.cmdType = 10;
                if (chIndex == -1) p.cmdName = Var.HiLoStr[HiLo] + "ALARM_LIMIT";
                else p.cmdName = Var.CHStr(chIndex) + Var.HiLoStr[HiLo] + "ALARM_LIMIT";
                // Modbus reads start from table 3 and fall back to the same addresses as
                // SetSimpleAI_AlarmLimit when the table has no entry.
                ushort mbTable = 3;
                ushort modAddr = 0;
                string sLno = string.Empty;

                if (!ModbusTable.GetModbus(io,p, ref mbTable, ref modAddr))
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                    if (chIndex == -1)
                    {
                        if (HiLo == 0)
                            modAddr = 0xe0;
                        else
                            modAddr = 0xe1;

                    }
                    else
                    {
                        if (HiLo == 0)
                            modAddr = (ushort)(0xe8 + chIndex);
                        else
                            modAddr = (ushort)(0xe0 + chIndex);// High limit
                    }

                }


                // DLW1100 channels 10 and above are read as 32-bit values. The cast to int turns
                // e.g. 0xFFFFFFF6 into -10.
                if (io.module.ID.IndexOf("DLW1100") >= 0 && chIndex >= 10)
                {
                    uint uLBuf = 0;
                    cmdRet = ModFun.modReadLong(io, ref p, mbTable, modAddr, ref uLBuf, false);
                    if (cmdRet == 0)
                    {
                        limit = (int)uLBuf;
                        cmdRet = 0;
                    }
                }
                else
                {
                    ushort bLBuf = 0;
                    cmdRet = ModFun.modReadInt(io, ref p, mbTable, modAddr, ref bLBuf);
                    if (cmdRet == 0)
                    {
                        // Other modules' 16-bit values are read as signed, so 65436 becomes -100.
                        limit = (short)bLBuf;
                        cmdRet = 0;
                    }
                }

                // The raw value is divided by gMEnginSize for the channel's type code; a
                // module-wide read (chIndex -1) takes channel 0's.
                res = (limit / Var.gMEnginSize[io.useAITypeCode[chIndex == -1 ? 0 : chIndex]]).ToString();
                // Example: a raw 2500 with gMEnginSize 100 for the channel's type code is
                // described as 25. The description is written even after a failed read, from
                // whatever limit then holds.
                io.UpdateDescr(ref io, p.cmdName, res);

                // Before the first update has finished, the raw limit, not the scaled one, goes to
                // SetSimpleAI_AlarmLimit with the channel's type code. That method's Modbus clamp
                // also works in raw units. Its result is not used.
                if (!io.hasFinishFirstUpdate)
                {
                    CmdDebug cmd = new CmdDebug("SET");
                    cmd.needUpdateSetCmd = true;
                    SetSimpleAI_AlarmLimit(io, ref cmd, chIndex, io.useAITypeCode[chIndex == -1 ? 0 : chIndex], HiLo, limit);
                    cmd.needUpdateSetCmd = false;
                }
                #endregion
            }

            // On the Modbus path this is the read's status; on the ASCII path it is 0, 12, 15 or
            // the send's code.
            return cmdRet;
        }
        #endregion
    }
}
