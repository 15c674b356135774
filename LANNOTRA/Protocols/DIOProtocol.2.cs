/*
 * Reads and clears digital-input latches, reads and sets watchdog timer settings, and reads and
 * configures a WDT03 device on the I/O module that a CIO object describes. Every public method
 * except the WDT03 ones and GetWDTCount branches on io.useProtocol. Below 1 it builds an ASCII
 * command for io.doDCONCmd and accepts a reply only when its first character is '!'. Otherwise it
 * asks ModbusTool.GetModbusCmd for addresses under p.cmdName; when that fails most methods log
 * "not supported" and send a hand-built hex frame through io.doModbusCmd. Each method records the
 * command, reply and response time in the CmdDebug p and returns 0 or an Err code.
 */
using System;

namespace LANNOTRA
{
    public static partial class DIOProtocol
    {
        /// <summary>
        /// 讀取DI的Latch值; HiLo=0 :Low ,HiLo=1: High
        /// </summary>
        /// <param name="io"></param>
        /// <param name="p"></param>
        /// <param name="HiLo"></param>
        /// <param name="latchValue"></param>
        /// <returns></returns>
        public static short ReadDILatch(CIO io, ref CmdDebug p, int HiLo, ref UInt32 latchValue, byte[] latchBitArr)
        {
            // The transport calls fill tmo and time by reference. Here time becomes
            // p.responseTime, and in the Modbus branch tmo is passed to ModbusByteToStr together
            // with the receive buffer.
            short tmo = 0;
            short time = 0;
            short rln = 0;
            short doAddress = 0;
            short diAddress = 0;
            p.cmdType = -1;
            // HiLo indexes Var.HiLoStr, so it must be a valid index there. The summary gives 0 for
            // Low and 1 for High.
            p.cmdName = "DI_" + Var.HiLoStr[HiLo] + "LATCH";

            // Both values come from toByte on the channel counts. In the ASCII reply they act as
            // field widths of two hex characters each, and in the Modbus branches diAddress is the
            // number of data bytes assembled.
            doAddress = toByte(io.module.doCh);
            diAddress = toByte(io.module.diCh);
            // The value is cleared first because both Modbus branches add into it with +=. It is
            // also the result when the module is offline.
            latchValue = 0;
            if (io.useProtocol < 1)
            {
                string cmd = string.Empty;
                string rec = string.Empty;
                // With netAddress 1 and HiLo 1, the command is "$01L1" when the module type is
                // None. A slotted module in slot 2 gets "$01S2L1".
                if (io.module.moduleType == (int)prtcl.None)
                {
                    cmd = string.Format("${0:X2}L{1}", io.netAddress, HiLo);
                }
                else
                {
                    cmd = string.Format("${0:X2}S{1}L{2}", io.netAddress, io.slotLocate, HiLo);
                }
                p.cmd = cmd;
                // When offline, no command is sent and rln stays 0. latchBitArr is then still
                // rebuilt from a latchValue of 0 below.
                if (io.isOffline)
                {
                    rln = 0;
                    latchValue = 0;
                }
                if (!io.isOffline)
                {
                    rln = io.doDCONCmd(p, ref tmo, cmd, ref rec, ref time);
                    // A nonzero rln from the transport is returned unchanged, after latchBitArr
                    // has been rebuilt from 0.
                    if (rln == 0)
                    {
                        p.responseTime = time;
                        p.rec = rec;
                        // Any first character other than '!' returns InvalidDataStr before
                        // toBinary runs, so latchBitArr keeps its previous contents.
                        if (rec[0] == (byte)CharCode.Exclamation)
                        {
                            // The DO field is skipped and the DI field is parsed as hex. With
                            // doAddress 1 and diAddress 2, four hex digits are read starting at
                            // index 3, so a reply "!FF1234" gives 0x1234.
                            latchValue = Convert.ToUInt32(rec.Substring(1 + doAddress * 2, diAddress * 2), 16);
                            rln = 0;
                        }
                        else
                            return (short)Err.InvalidDataStr;
                    }
                }
                // toBinary spreads latchValue into latchBitArr over io.module.diCh bits, so the
                // caller's array must be large enough for that count.
                Protocol.toBinary(latchValue, io.module.diCh, latchBitArr);
                return rln;
            }
            else
            {
                ushort cmdAddr = 0;
                ushort regAddr = 0;
                string rec = string.Empty;
                // The lookup takes -1 and CmdType.DI and fills cmdAddr and regAddr for the name in
                // p.cmdName. A false result sends the fixed frame below instead.
                if (!ModbusTool.GetModbusCmd(io, ref p, -1, (int)CmdType.DI, ref cmdAddr, ref regAddr))
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                    // The frame is a hex string: the net address, then fixed bytes, with diCh as
                    // the last byte. HiLo picks one of two fixed start addresses. With netAddress
                    // 1, diCh 16 and HiLo 1, it reads "01 01 00 40 00 10".
                    if (HiLo == 0)
                        p.cmd = string.Format("{0:X2}", io.netAddress) + " 01 00 60 00 " + string.Format("{0:X2}", io.module.diCh);
                    else
                        p.cmd = string.Format("{0:X2}", io.netAddress) + " 01 00 40 00 " + string.Format("{0:X2}", io.module.diCh);
                    byte[] cmdArr = Protocol.ModbusStrToByte(p.cmd);
                    byte[] rxArr = new byte[1024];
                    // rxArr is a fixed 1024-byte receive buffer. The same buffer and tmo are
                    // turned into p.rec on both outcomes.
                    rln = io.doModbusCmd(p, (short)cmdArr.Length, cmdArr, ref tmo, rxArr, ref time);
                    if (rln == 0)
                    {
                        // Reply bytes from index 3 are added in low-byte-first order, byte i
                        // shifted left by 8*i. With rxArr[3]=0x34 and rxArr[4]=0x12, latchValue
                        // becomes 0x1234.
                        for (int i = 0; i < diAddress; i++)
                            latchValue += (uint)(rxArr[3 + i] << i * 8);
                        Protocol.toBinary(latchValue, io.module.diCh, latchBitArr);
                        p.responseTime = time;
                        p.rec = Protocol.ModbusByteToStr(rxArr, tmo);
                    }
                    else
                    {
                        // On failure the reply is still logged, latchValue stays 0 and latchBitArr
                        // is not touched.
                        p.responseTime = time;
                        p.rec = Protocol.ModbusByteToStr(rxArr, tmo);
                    }
                }
                else
                {
                    // rxBitArr holds diAddress bytes for diCh coils. modReadCoils fills it, and it
                    // is assembled the same way as the hand-built reply.
                    byte[] rxBitArr = new byte[diAddress];
                    int bitCount = io.module.diCh;
                    rln = ModFun.modReadCoils(io, ref p, cmdAddr, regAddr, (short)bitCount, diAddress, rxBitArr);
                    if (rln == 0)
                    {
                        // Byte i lands at bit 8*i. Only the low 32 bits fit in latchValue.
                        for (int i = 0; i < diAddress; i++)
                            latchValue += (uint)(rxBitArr[i] << i * 8);
                        Protocol.toBinary(latchValue, io.module.diCh, latchBitArr);
                    }
                }
                return rln;
            }
        }

		/// <summary>
		/// 清除DI的Latch值
		/// </summary>
		/// <param name="io"></param>
		/// <param name="p"></param>
		/// <returns></returns>
        public static short ClearDILatch(CIO io, ref CmdDebug p)
        {
            short tmo = 0;
            short time = 0;
            short rln = 0;

            // Both latch states are cleared by one command whose name "DI_LATCH" is also the key
            // for the Modbus address lookup.
            p.cmdType = (int)CmdType.CCC;
            p.cmdName = "DI_LATCH";
            if (io.useProtocol < 1)
            {
                string cmd = string.Empty;
                string rec = string.Empty;
                // With netAddress 1 this sends "$01C", or "$01S2C" for a module in slot 2.
                if (io.module.moduleType == (int)prtcl.None)
                {
                    cmd = string.Format("${0:X2}C", io.netAddress);
                }
                else
                {
                    cmd = string.Format("${0:X2}S{1}C", io.netAddress, io.slotLocate);
                }
                p.cmd = cmd;
                // When offline, nothing is sent, 0 is returned and p.rec is left as the caller had
                // it.
                if (io.isOffline)
                {
                    rln = 0;
                }
                if (!io.isOffline)
                {
                    rln = io.doDCONCmd(p, ref tmo, cmd, ref rec, ref time);
                    if (rln == 0)
                    {
                        p.responseTime = time;
                        p.rec = rec;
                        // Only the first character of the reply is checked; a '!' counts as
                        // success with no further content.
                        if (!(rec[0] == (byte)CharCode.Exclamation)) { rln = (short)Err.InvalidDataStr; }
                    }
                }
                return rln;
            }
            else
            {
                ushort cmdAddr = 0;
                ushort regAddr = 0;
                string rec = string.Empty;
                if (!ModbusTool.GetModbusCmd(io, ref p, -1, (int)CmdType.DI, ref cmdAddr, ref regAddr))
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                    // Module IDs starting with "XV", equal to "7065" or containing "LC" or "SC",
                    // and modules with any AI or AO channels, get a different fixed coil address.
                    // ID must be at least two characters long, since Substring(0, 2) throws on
                    // shorter strings. With netAddress 3 the other case sends "03 05 01 00 FF 00".
                    if (io.module.ID.Substring(0, 2) == "XV" || io.module.ID == "7065" || io.module.ID.IndexOf("LC") >= 0 || io.module.ID.IndexOf("SC") >= 0 || io.module.aiCh > 0 || io.module.aoCh > 0) //ex:xv101, i7000A
                        p.cmd = string.Format("{0:X2}", io.netAddress) + " 05 01 07 FF 00";
                    else
                        p.cmd = string.Format("{0:X2}", io.netAddress) + " 05 01 00 FF 00";
                    byte[] cmdArr = Protocol.ModbusStrToByte(p.cmd);
                    byte[] rxArr = new byte[1024];
                    rln = io.doModbusCmd(p, (short)cmdArr.Length, cmdArr, ref tmo, rxArr, ref time);
                    // Both outcomes log the same way, and the caller sees success or failure only
                    // through rln.
                    if (rln == 0)
                    {
                        p.responseTime = time;
                        p.rec = Protocol.ModbusByteToStr(rxArr, tmo);
                    }
                    else
                    {
                        p.responseTime = time;
                        p.rec = Protocol.ModbusByteToStr(rxArr, tmo);
                    }
                }
                else
                {
                    // The latch is cleared by writing true to the looked-up coil.
                    rln = ModFun.modWriteSingleCoil(io, ref p, regAddr, true);
                }
                return rln;
            }
        }

        /// <summary>
        /// 讀取WDT03裝置的資訊
        /// fArray[0-2] 表示WDT03的流通狀態
        /// fArray[3-4] 表示WDT03的溫度
        /// </summary>
        /// <param name="io"></param>
        /// <param name="p"></param>
        /// <returns></returns>
        public static short GetWDT03Data(CIO io, ref CmdDebug p, ref float[] fArray)
        {
            short tmo = 0;
            short time = 0;
            short rln = 0;
            float value = 0;
            string cmd = string.Empty;
            string rec = string.Empty;

            p.cmdType = -1;
            // With netAddress 1 the command is "~018". p.cmdName is not set here, so it keeps
            // whatever the caller left in it.
            cmd = string.Format("~{0:X2}8",io.netAddress);
            p.cmd = cmd;
            // In the WDT03 methods the transport's return code is kept in time, and the value
            // written to tmo is what becomes p.responseTime. rln only receives the second
            // argument.
            time = io.doDCONCmd(p, ref rln, p.cmd, ref rec, ref tmo);
            if (time == 0)
            {
                p.responseTime = tmo;
                p.rec = rec;
                // The reply holds 14 two-hex-digit fields at indices 3, 6, 9 and on up to 42. So
                // rec must be at least 44 characters long and fArray must have at least 14
                // elements.
                if (rec[0] == (byte)CharCode.Exclamation)
                {
                    // Each field is parsed as hex and then scaled. For example, field "64" is 100,
                    // which gives 100 * 0.0161 = 1.61.
                    value = Convert.ToInt16(rec.Substring(3, 2), 16);
                    fArray[0] = (float)(value * 0.0161); //流通[0]
                    value = Convert.ToInt16(rec.Substring(6, 2), 16);
                    fArray[1] = (float)(value * 0.0268);
                    value = Convert.ToInt16(rec.Substring(9, 2), 16);
                    fArray[2] = (float)(value * 0.072);
                    value = Convert.ToInt16(rec.Substring(12, 2), 16);
                    // Fields 3 and 4 are scaled with an offset. Field "C8" is 200, which gives 200
                    // * 0.1199 - 23.266 = 0.714.
                    fArray[3] = (float)(value * 0.1199 - 23.266); //溫度[3]
                    value = Convert.ToInt16(rec.Substring(15, 2), 16);
                    // Field "96" is 150, which gives 150 * 0.0466 - 6.853 = 0.137.
                    fArray[4] = (float)(value * 0.0466 - 6.853);
                    value = Convert.ToInt16(rec.Substring(18, 2), 16);
                    // Fields 5 to 7 are stored as their raw hex values without scaling.
                    fArray[5] = (float)value;
                    value = Convert.ToInt16(rec.Substring(21, 2), 16);
                    fArray[6] = (float)value;
                    value = Convert.ToInt16(rec.Substring(24, 2), 16);
                    fArray[7] = (float)value;
                    value = Convert.ToInt16(rec.Substring(27, 2), 16);
                    // For fields 8 to 10, the raw value 255 is stored as 0. Any other value is
                    // divided into 67550, so field "64" (100) gives 675.5.
                    if (value == 255f)
                        fArray[8] = 0f;
                    else
                        fArray[8] = (float)(67550f / value);
                    value = Convert.ToInt16(rec.Substring(30, 2), 16);
                    if (value == 255f)
                        fArray[9] = 0f;
                    else
                        fArray[9] = (float)(67550f / value);
                    value = Convert.ToInt16(rec.Substring(33, 2), 16);
                    if (value == 255f)
                        fArray[10] = 0f;
                    else
                        fArray[10] = (float)(67550f / value);
                    value = Convert.ToInt16(rec.Substring(36, 2), 16);
                    // Fields 11 to 13 are stored raw, like fields 5 to 7.
                    fArray[11] = (float)value;
                    value = Convert.ToInt16(rec.Substring(39, 2), 16);
                    fArray[12] = (float)value;
                    value = Convert.ToInt16(rec.Substring(42, 2), 16);
                    fArray[13] = (float)value;
                    time = 0;
                }
                else
                    return (short)Err.InvalidDataStr;
            }

            // A nonzero transport code is returned as is, and fArray is left untouched.
            return time;
        }

        /// <summary>
        /// 設定WDT03的特定通道PWM週期
        /// </summary>
        /// <param name="io"></param>
        /// <param name="p"></param>
        /// <param name="chIndex">通道數0,1,2</param>
        /// <param name="cycle">PWMCycle值</param>
        /// <returns></returns>
        public static short SetWDT03PWMCycle(CIO io, ref CmdDebug p, short chIndex, short cycle)
        {
            short tmo = 0;
            short time = 0;
            short rln = 0;
            float value = 0;
            string cmd = string.Empty;
            string rec = string.Empty;

            p.cmdType = (int)CmdType.SystemConfig;
            // The channel is sent as one hex digit, chIndex + 1. The cycle is reduced to its low
            // byte and sent as two hex digits. With netAddress 1, chIndex 0 and cycle 300 (300 &
            // 0xFF = 0x2C), the command is "~01P12C".
            cmd = string.Format("~{0:X2}P{1:X1}{2:X2}", io.netAddress, chIndex + 1, cycle & 0xFF);
            p.cmd = cmd;
            time = io.doDCONCmd(p, ref rln, p.cmd, ref rec, ref tmo);
            if (time == 0)
            {
                p.responseTime = tmo;
                p.rec = rec;
                // A '!' first character is the only success check. Any other first character
                // returns InvalidDataStr.
                if (rec[0] == (byte)CharCode.Exclamation)
                {
                    time = 0;
                }
                else
                    return (short)Err.InvalidDataStr;
            }

            return time;
        }

        /// <summary>
        /// 設定WDT03的特定EEPROM空間
        /// </summary>
        /// <param name="io"></param>
        /// <param name="p"></param>
        /// <param name="addr">EEPROM空間</param>
        /// <param name="data"> EEPROM資料</param>
        /// <returns></returns>
        public static short SetWDT03EEP(CIO io, ref CmdDebug p, short addr, short data)
        {
            short tmo = 0;
            short time = 0;
            short rln = 0;
            float value = 0;
            string cmd = string.Empty;
            string rec = string.Empty;

            p.cmdType = (int)CmdType.SystemConfig;
            // The address is reduced modulo 32 and the data to its low byte. addr 33 and data
            // 0x1FF with netAddress 1 give "~01E101FF".
            cmd = string.Format("~{0:X2}E1{1:X2}{2:X2}", io.netAddress, addr % 32, data & 0xFF);
            p.cmd = cmd;
            time = io.doDCONCmd(p, ref rln, p.cmd, ref rec, ref tmo);
            if (time == 0)
            {
                p.responseTime = tmo;
                p.rec = rec;
                if (rec[0] == (byte)CharCode.Exclamation)
                {
                    time = 0;
                }
                else
                    return (short)Err.InvalidDataStr;
            }

            return time;
        }

        /// <summary>
        /// 允許或禁止WDT03EEP clock
        /// </summary>
        /// <param name="io"></param>
        /// <param name="p"></param>
        /// <param name="status"></param>
        /// <returns></returns>
        public static short EnableWDT03EEP(CIO io, ref CmdDebug p, bool status)
        {
            short tmo = 0;
            short time = 0;
            short rln = 0;
            float value = 0;
            string cmd = string.Empty;
            string rec = string.Empty;

            // true sends sub-command "E2" and false sends "E3". p.cmdType is not set here, so it
            // keeps the caller's value.
            if (status)
                cmd = string.Format("~{0:X2}E2", io.netAddress);
            else
                cmd = string.Format("~{0:X2}E3", io.netAddress);
            p.cmd = cmd;
            time = io.doDCONCmd(p, ref rln, p.cmd, ref rec, ref tmo);
            if (time == 0)
            {
                p.responseTime = tmo;
                p.rec = rec;
                if (rec[0] == (byte)CharCode.Exclamation)
                {
                    time = 0;
                }
                else
                    return (short)Err.InvalidDataStr;
            }

            return time;
        }

        /// <summary>
        /// 取出特定EEPROM的值
        /// </summary>
        /// <param name="io"></param>
        /// <param name="p"></param>
        /// <param name="addr"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public static short GetWDT03EEP(CIO io, ref CmdDebug p, short addr, ref short data)
        {
            short tmo = 0;
            short time = 0;
            short rln = 0;
            string cmd = string.Empty;
            string rec = string.Empty;

            p.cmdType = (int)CmdType.SystemInfo;
            // The address is reduced modulo 32, so addr 5 and addr 37 both send "~01E005" for
            // netAddress 1.
            cmd = string.Format("~{0:X2}E0{1:X2}", io.netAddress, addr % 32);
            p.cmd = cmd;
            time = io.doDCONCmd(p, ref rln, p.cmd, ref rec, ref tmo);
            if (time == 0)
            {
                p.responseTime = tmo;
                p.rec = rec;
                if (rec[0] == (byte)CharCode.Exclamation)
                {
                    // The two hex digits after '!' are the stored byte, so a reply "!3F" sets data
                    // to 63.
                    data = Convert.ToInt16(rec.Substring(1, 2), 16);
                    time = 0;
                }
                else
                    return (short)Err.InvalidDataStr;
            }

            return time;
        }

        /// <summary>
        /// Set WDT Timer
        /// Address:557, Size:1Reg
        /// WDT,10ms/1,EX:1.2 sec,EX:5 min
        /// </summary>
        /// <param name="io"></param>
        /// <param name="p"></param>
        /// <param name="wdtTime"></param>
        /// <param name="wdtEnable"></param>
        /// <returns></returns>
        public static short SetWDTTimer(CIO io, ref CmdDebug p, short wdtTime, short wdtEnable)
        {
            short tmo = 0;
            short time = 0;
            short rln = 0;
            p.cmdType = (int)CmdType.SystemConfig;
            if (io.useProtocol < 1)
            {
                p.cmdName = "WDT_TIMER_ENABLE";
                string cmd = string.Empty;
                string rec = string.Empty;
                // The timer width depends on the module: four hex digits for "WDT03", three for a
                // module with dconMCU set, and two otherwise. With netAddress 1, wdtEnable 1 and
                // wdtTime 50, these give "~01310032", "~0131032" and "~013132". A module whose
                // type is not None leaves cmd empty.
                if (io.module.moduleType == (int)prtcl.None)
                {
                    if (io.module.ID == "WDT03")
                        cmd = string.Format("~{0:X2}3{1}{2:X4}", io.netAddress, wdtEnable, wdtTime);
                    else if (io.module.dconMCU)
                        cmd = string.Format("~{0:X2}3{1}{2:X3}", io.netAddress, wdtEnable, wdtTime);
                    else
                        cmd = string.Format("~{0:X2}3{1}{2:X2}", io.netAddress, wdtEnable, wdtTime);

                }
                p.cmd = cmd;
                // The command from index 3 onward is stored in the offline command list under
                // "SET_WDT_STATUS_TIMER". This step also runs when the module is online, but then
                // the transport call below replaces rln. The length test skips an empty cmd.
                if (io.hasOfflineCmdList && cmd.Length > 3 && !io.module.remote8K)
                {
                    int offlineNdx = -1;
                    string tmp = cmd.Substring(3);
                    io.SetCmd(ref offlineNdx, string.Format("{0:X2}", Convert.ToByte(cmd[0])), "SET_WDT_STATUS_TIMER", tmp, ref rec);
                    if (offlineNdx < 0) rln = (short)Err.Offline3;
                    else rln = 0;
                }
                if (!io.isOffline)
                {
                    rln = io.doDCONCmd(p, ref tmo, p.cmd, ref rec, ref time);
                }
                if (rln == 0)
                {
                    p.responseTime = time;
                    p.rec = rec;
                    // If the module is offline and no offline list exists, rec is still empty at
                    // this point, which is an invalid data string too.
                    if (rec.Length == 0 || !(rec[0] == (byte)CharCode.Exclamation))
                    {
                        rln = (short)Err.InvalidDataStr;
                    }
                }
                return rln;
            }
            else
            {
                // The caller's CmdDebug is replaced by a fresh object. After this branch the
                // caller holds the object of the last Modbus step.
                p = new CmdDebug("");
                p.cmdType = (int)CmdType.SystemConfig;
                p.cmdName = "WDT_TIMER";
                ushort cmdAddr = 0;
                ushort regAddr = 0;
                string rec = string.Empty;
                // Protocol 2 writes only the timer to register 557, and wdtEnable is not sent.
                if (io.useProtocol == 2)
                {
                    regAddr = 557;
                    rln = ModFun.modWriteInt(io, ref p, regAddr, wdtTime);
                }
                else
                {
                    // The lookup runs under the name "WDT_TIMER" set on the fresh p just above.
                    if (!ModbusTool.GetModbusCmd(io, ref p, -1, (int)CmdType.DI, ref cmdAddr, ref regAddr))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        // The fixed frame writes one register (function code 06) at a fixed
                        // address, with wdtTime in hex as the data. With netAddress 1 and wdtTime
                        // 50 it reads "01 06 01 E8 00 32".
                        p.cmd = string.Format("{0:X2}", io.netAddress) + " 06 01 E8 00 " + string.Format("{0:X2}", wdtTime);
                        byte[] cmdArr = Protocol.ModbusStrToByte(p.cmd);
                        byte[] rxArr = new byte[1024];
                        rln = io.doModbusCmd(p, (short)cmdArr.Length, cmdArr, ref tmo, rxArr, ref time);
                        if (rln == 0)
                        {
                            p.responseTime = time;
                            p.rec = Protocol.ModbusByteToStr(rxArr, tmo);
                        }
                        else
                        {
                            p.responseTime = time;
                            p.rec = Protocol.ModbusByteToStr(rxArr, tmo);
                        }
                    }
                    else
                    {
                        rln = ModFun.modWriteInt(io, ref p, regAddr, wdtTime);
                    }
                    // The enable step gets its own CmdDebug and lookup name. Its rln replaces the
                    // timer step's, so the returned code reflects this step.
                    p = new CmdDebug("");
                    p.cmdType = (int)CmdType.SystemConfig;
                    p.cmdName = "WDT_ENABLE";
                    if (!ModbusTool.GetModbusCmd(io, ref p, -1, (int)CmdType.DI, ref cmdAddr, ref regAddr))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        // The fixed frame writes one coil with function code 0F. The final data
                        // byte is 01 when wdtEnable is positive and 00 otherwise.
                        if (wdtEnable > 0)
                            p.cmd = string.Format("{0:X2}", io.netAddress) + " 0F 01 03 00 01 01 01";
                        else
                            p.cmd = string.Format("{0:X2}", io.netAddress) + " 0F 01 03 00 01 01 00";
                        byte[] cmdArr = Protocol.ModbusStrToByte(p.cmd);
                        byte[] rxArr = new byte[1024];
                        rln = io.doModbusCmd(p, (short)cmdArr.Length, cmdArr, ref tmo, rxArr, ref time);
                        // This branch returns directly, and its p holds only the enable step's
                        // command and reply.
                        if (rln == 0)
                        {
                            p.responseTime = time;
                            p.rec = Protocol.ModbusByteToStr(rxArr, tmo);
                            return 0;
                        }
                        else
                        {
                            p.responseTime = time;
                            p.rec = Protocol.ModbusByteToStr(rxArr, tmo);
                            return rln;
                        }
                    }
                    else
                    {
                        byte[] tmpArr = new byte[1];
                        // Any positive wdtEnable turns the coil on, and zero or a negative value
                        // turns it off.
                        if (wdtEnable > 0)
                            rln = ModFun.modWriteSingleCoil(io, ref p, regAddr, true);
                        else
                            rln = ModFun.modWriteSingleCoil(io, ref p, regAddr, false);
                    }
                }

                return rln;
            }
        }

        /// <summary>
        /// Get WDT Timer
        /// Address:557, Size:1Reg
        /// WDT,10ms/1,EX:4 sec,EX:5 min
        /// </summary>
        /// <param name="io"></param>
        /// <param name="p"></param>
        /// <param name="wdtTime"></param>
        /// <param name="wdtEnable"></param>
        /// <returns></returns>
        public static short GetWDTTimer(CIO io, ref CmdDebug p, ref short wdtTime, ref short wdtEnable)
        {
            short tmo = 0;
            short time = 0;
            short rln = 0;
            int offlineNdx = -1;
            string rec = string.Empty;
            string offlineCmd = string.Empty;
            string str = string.Empty;
            p.cmdType = (int)CmdType.SystemInfo;
            p.cmdName = "WDT_TIMER_ENABLE";
            if (io.useProtocol < 1)
            {
                string cmd = string.Empty;
                // With netAddress 1 the query is "~012".
                cmd = string.Format("~{0:X2}2", io.netAddress);
                p.cmd = cmd;
                offlineNdx = -1;
                // With an offline command list, a reply is rebuilt from the command stored by
                // SetWDTTimer. If nothing is stored or the index is negative, the result is
                // Offline3.
                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                    string tmp = string.Empty;
                    string cmd1 = "SET_WDT_STATUS_TIMER";
                    offlineCmd = io.GetCmd(cmd1, ref offlineNdx);
                    if (offlineCmd == string.Empty || offlineNdx < 0)
                    {
                        rln = (short)Err.Offline3;
                    }
                    else
                    {

                        // Two hex digits that end three characters before the end of the stored
                        // text are turned into one character, which becomes the first character of
                        // the rebuilt reply.
                        char charCmd = Convert.ToChar(Convert.ToByte(offlineCmd.Substring(offlineCmd.Length - 3, 2), 16));
                        str = charCmd.ToString();
                        // Three characters from index 3 of the stored text are taken, or four when
                        // dconMCU is set. The rebuilt reply puts them at index 3, where the parser
                        // below reads the enable digit.
                        tmp = offlineCmd.Substring(3, 3);
                        if (io.module.dconMCU) 
                        {
                            tmp = offlineCmd.Substring(3, 4);
                        }

                        rec = str + string.Format("{0:X2}", io.netAddress) + tmp;
                        rln = 0; 
                    }
                }
                // When online, the live reply and result replace anything rebuilt from the offline
                // list.
                if (!io.isOffline)
                {
                    rln = io.doDCONCmd(p, ref tmo, p.cmd, ref rec, ref time);
                }
                if (rln == 0)
                {
                    p.responseTime = time;
                    p.rec = rec;
                    // The enable digit at index 3 is parsed with Convert.ToInt16 with no base,
                    // which reads decimal, so it must be a digit.
                    if (rec.Length > 0 && rec[0] == (byte)CharCode.Exclamation)
                    {
                        wdtEnable = Convert.ToInt16(rec.Substring(3, 1));
                        // Only modules of type None get wdtTime parsed. Others keep the caller's
                        // wdtTime but still return 0.
                        if (io.module.moduleType == (int)prtcl.None)
                        {
                            if (io.module.ID == "WDT03")
                            {
                                // For WDT03 four hex digits follow the enable digit, so the reply
                                // "!0110032" gives wdtEnable 1 and wdtTime 50.
                                wdtTime = Convert.ToInt16(rec.Substring(4, 4), 16);
                            }
                            else if (io.module.dconMCU) 
                            {
                                wdtTime = Convert.ToInt16(rec.Substring(4, 3), 16);
                                // The stored offline command is rewritten from a fixed prefix, the
                                // reply from index 3 onward and a fixed suffix. Its description
                                // shows the Var.checksumStr entry for wdtEnable and wdtTime as is.
                                // This branch does not check remote8K.
                                if (io.hasOfflineCmdList)
                                {
                                    offlineNdx = -1;
                                    string newCmd = string.Empty;
                                    string cmd1 = "SET_WDT_STATUS_TIMER";
                                    offlineCmd = io.GetCmd(cmd1, ref offlineNdx);
                                    str = rec.Substring(3);
                                    offlineCmd = "7E3" + str + "21F";
                                    newCmd = io.UpdateCmd(ref offlineNdx, cmd1, offlineCmd);
                                    string tmp = "WDT " + Var.checksumStr[wdtEnable] + ", Timer " + wdtTime.ToString() + "sec";
                                    io.UpdateDescr(ref io, cmd1, tmp);
                                }
                            }
                            else
                            {
                                // Two hex digits follow the enable digit here. The description
                                // divides by 10 with integer division, so wdtTime 55 is shown as
                                // "5sec".
                                wdtTime = Convert.ToInt16(rec.Substring(4, 2), 16);
                                if (io.hasOfflineCmdList && !io.module.remote8K)
                                {
                                    offlineNdx = -1;
                                    string newCmd = string.Empty;
                                    string cmd1 = "SET_WDT_STATUS_TIMER";
                                    offlineCmd = io.GetCmd(cmd1, ref offlineNdx);
                                    str = rec.Substring(3);
                                    offlineCmd = "7E3" + str + "21F";
                                    newCmd = io.UpdateCmd(ref offlineNdx, cmd1, offlineCmd);
                                    string tmp = "WDT " + Var.checksumStr[wdtEnable] + ", Timer " + (wdtTime / 10).ToString() + "sec";
                                    io.UpdateDescr(ref io, cmd1, tmp);
                                }
                            }
                        }
                        rln = 0;
                    }
                    else
                    {
                        return (short)Err.InvalidDataStr;
                    }
                }

                return rln;
            }
            else
            {
                // The caller's CmdDebug is replaced, as in SetWDTTimer, and the last Modbus step's
                // object is what the caller gets back.
                p = new CmdDebug("");
                p.cmdType = (int)CmdType.SystemInfo;
                p.cmdName = "WDT_TIMER";
                // cmdAddr starts at 3 and is passed to modReadInt in the protocol 2 branch.
                // Elsewhere GetModbusCmd may change it before use.
                ushort cmdAddr = 3;
                ushort regAddr = 0;
                if (io.useProtocol == 2)
                {
                    ushort tmpTime = 0;
                    regAddr = 557;
                    rln = ModFun.modReadInt(io, ref p, cmdAddr, regAddr, ref tmpTime);
                    if (rln == 0)
                    {
                        wdtTime = (short)tmpTime;
                    }
                    // wdtTime / 10 is integer division before the conversion to float, so 125 is
                    // shown as "12sec". This runs even when the read failed, using the caller's
                    // incoming wdtTime.
                    float tmp = wdtTime / 10;
                    rec = tmp.ToString() + "sec";
                    io.UpdateDescr(ref io, p.cmdName, rec);
                    //Set Wdt Enable = 0
                    wdtEnable = 0;
                }
                else
                {

                    if (!ModbusTool.GetModbusCmd(io, ref p, -1, (int)CmdType.DI, ref cmdAddr, ref regAddr))
                    {
                        // The fixed frame reads one holding register (function code 03) at a fixed
                        // address. No "not supported" log is written on this path.
                        p.cmd = string.Format("{0:X2}", io.netAddress) + " 03 01 E8 00 01";
                        byte[] cmdArr = Protocol.ModbusStrToByte(p.cmd);
                        byte[] rxArr = new byte[1024];
                        rln = io.doModbusCmd(p, (short)cmdArr.Length, cmdArr, ref tmo, rxArr, ref time);
                        if (rln == 0)
                        {
                            // The register value is read high byte first from indices 3 and 4, so
                            // 0x01 and 0xF4 give 500.
                            wdtTime = (short)((rxArr[3] << 8) + rxArr[4]);
                            p.responseTime = time;
                            p.rec = Protocol.ModbusByteToStr(rxArr, tmo);
                        }
                        else
                        {
                            p.responseTime = time;
                            p.rec = Protocol.ModbusByteToStr(rxArr, tmo);
                        }
                    }
                    else
                    {
                        ushort tmpTime = 0;
                        rln = ModFun.modReadInt(io, ref p, cmdAddr, regAddr, ref tmpTime);
                        if (rln == 0)
                        {
                            wdtTime = (short)tmpTime;
                        }
                        float tmp = wdtTime / 10;
                        rec = tmp.ToString() + "sec";
                        io.UpdateDescr(ref io, p.cmdName, rec);
                    }
                    // The enable read uses a fresh CmdDebug. Its rln replaces the timer read's as
                    // the returned code.
                    p = new CmdDebug("");
                    p.cmdType = (int)CmdType.SystemInfo;
                    p.cmdName = "WDT_ENABLE";
                    if (!ModbusTool.GetModbusCmd(io, ref p, -1, (int)CmdType.DI, ref cmdAddr, ref regAddr))
                    {
                        Document.TLog(io.module.ID, p.cmdName + " not supported");
                        // The fixed frame reads one coil (function code 01), and the raw reply
                        // byte at index 3 becomes wdtEnable.
                        p.cmd = string.Format("{0:X2}", io.netAddress) + " 01 01 04 00 01";
                        byte[] cmdArr = Protocol.ModbusStrToByte(p.cmd);
                        byte[] rxArr = new byte[1024];
                        rln = io.doModbusCmd(p, (short)cmdArr.Length, cmdArr, ref tmo, rxArr, ref time);
                        if (rln == 0)
                        {
                            wdtEnable = rxArr[3];
                            p.responseTime = time;
                            p.rec = Protocol.ModbusByteToStr(rxArr, tmo);
                        }
                        else
                        {
                            p.responseTime = time;
                            p.rec = Protocol.ModbusByteToStr(rxArr, tmo);
                        }
                    }
                    else
                    {
                        byte[] coilArr = new byte[1];
                        int coilCount = 1;
                        rln = ModFun.modReadCoils(io, ref p, cmdAddr, regAddr, (short)coilCount, 1, coilArr);
                        if (rln == 0)
                        {
                            wdtEnable = coilArr[0];
                        }
                    }
                    // wdtEnable indexes Var.checksumStr, so it must be a valid index there. This
                    // runs even when the read failed.
                    rec = Var.checksumStr[wdtEnable];
                    io.UpdateDescr(ref io, p.cmdName, rec);
                }
                return rln;
            }
        }

        /// <summary>
        /// 取得WDT Timeout次數
        /// Address:558, Size:1Reg
        /// </summary>
        /// <param name="io"></param>
        /// <param name="p"></param>
        /// <param name="timeoutCount"></param>
        /// <returns></returns>
        public static short GetWDTCount(CIO io, ref CmdDebug p, ref ushort timeoutCount)
        {
            short tmo = 0;
            short time = 0;
            short rln = 0;
            // This cmdType lands on the caller's object, which is replaced just below by a fresh
            // CmdDebug.
            p.cmdType = (int)CmdType.SystemInfo;
            string rec = string.Empty;

            p = new CmdDebug("");
            p.cmdType = (int)CmdType.SystemInfo;
            p.cmdName = "WDT_TIMER";
            ushort cmdAddr = 3;
            ushort regAddr = 558;
            string tmp = string.Empty;
            // Only protocol 2 reads register 558. Any other protocol sends nothing, returns 0 and
            // leaves timeoutCount unchanged.
            if (io.useProtocol == 2)
            {
                ushort tmpCount = 0;
                regAddr = 558;
                rln = ModFun.modReadInt(io, ref p, cmdAddr, regAddr, ref tmpCount);
                if (rln == 0)
                {
                    timeoutCount = tmpCount;
                }
            }
            return rln;
        }

        /// <summary>
        /// Set WDT Over-Write Function
        /// 0:Disable/ 1:Enable
        /// </summary>
        /// <param name="io"></param>
        /// <param name="p"></param>
        /// <param name="wdtOverwrite"></param>
        /// <returns></returns>
        public static short SetWDTOverWrite(CIO io, ref CmdDebug p, short wdtOverwrite)
        {
            int time = 0;
            int tmo = 0;
            short rln = 0;
            p.cmdType = (int)CmdType.SystemConfig;
            // The ASCII protocol has no overwrite command, so NotSupport is returned before p is
            // replaced.
            if (io.useProtocol < 1)
            {
                rln = (short)Err.NotSupport;
                return rln;
            }
            else
            {
                p = new CmdDebug("");
                p.cmdType = (int)CmdType.SystemConfig;
                p.cmdName = "WDT_OVERWRITE";
                ushort cmdAddr = 0;
                ushort regAddr = 0;
                string rec = string.Empty;
                byte[] coilArr = new byte[1];
                // Any positive wdtOverwrite writes 1 and anything else writes 0.
                if (wdtOverwrite > 0) coilArr[0] = 1;
                else coilArr[0] = 0;
                // A failed lookup is only logged. The write below still goes ahead with regAddr as
                // it stands after the lookup.
                if (!ModbusTool.GetModbusCmd(io, ref p, -1, (int)CmdType.DI, ref cmdAddr, ref regAddr))
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                }
                rln = ModFun.modWriteCoils(io, ref p, regAddr, 1, 1, coilArr);
                return rln;
            }
        }

        /// <summary>
        /// Get WDT Over-Write Function
        /// 0:Disable/ 1:Enable
        /// </summary>
        /// <param name="io"></param>
        /// <param name="p"></param>
        /// <param name="wdtOverwrite"></param>
        /// <returns></returns>
        public static short GetWDTOverwrite(CIO io, ref CmdDebug p, ref short wdtOverwrite)
        {
            short tmo = 0;
            short time = 0;
            short rln = 0;
            p.cmdType = (int)CmdType.SystemInfo;
            string rec = string.Empty;
            if (io.useProtocol < 1)
            {
                // The ASCII protocol has no overwrite command, and p is left as the caller passed
                // it.
                return (short)Err.NotSupport;
            }
            else
            {
                p = new CmdDebug("");
                p.cmdType = (int)CmdType.SystemInfo;
                p.cmdName = "WDT_OVERWRITE";
                ushort cmdAddr = 0;
                ushort regAddr = 0;
                string tmp = string.Empty;
                byte[] coilArr = new byte[1];
                short coilCount = 1;
                // As in SetWDTOverWrite, a failed lookup is only logged and the read still runs.
                if (!ModbusTool.GetModbusCmd(io, ref p, -1, (int)CmdType.DI, ref cmdAddr, ref regAddr))
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                }
                rln = ModFun.modReadCoils(io, ref p, cmdAddr, regAddr, coilCount, 1, coilArr);
                if (rln == 0)
                {
                    wdtOverwrite = coilArr[0];
                }
                // On a failed read, wdtOverwrite keeps the caller's value, and that value is used
                // as the index into Var.checksumStr for the description.
                rec = Var.checksumStr[wdtOverwrite];
                io.UpdateDescr(ref io, p.cmdName, rec);
                return rln;
            }
        }

        /// <summary>
        /// Get WDT Integrity Status
        /// Set at Status.Bit2
        /// </summary>
        /// <param name="io"></param>
        /// <param name="p"></param>
        /// <returns></returns>
        public static short GetWDTStatus(CIO io, ref CmdDebug p, ref bool wdtStatus)
        {
            short tmo = 0;
            short time = 0;
            short rln = 0;
            p.cmdType = -1; //status read 
            p.cmdName = "WDT_STATUS";

            if (io.useProtocol < 1)
            {
                string cmd = string.Empty;
                string rec = string.Empty;
                // With netAddress 1 the query is "~010".
                cmd = string.Format("~{0:X2}0", io.netAddress);
                p.cmd = cmd;
                // Offline, the fixed reply "!0100" is used, whose status byte 00 gives wdtStatus
                // false.
                if (io.isOffline)
                {
                    rln = 0;
                    rec = "!0100";
                }
                if (!io.isOffline)
                {
                    rln = io.doDCONCmd(p, ref tmo, cmd, ref rec, ref time);
                }
                if (rln == 0)
                {
                    p.responseTime = time;
                    p.rec = rec;
                    if (rec[0] == (byte)CharCode.Exclamation)
                    {
                        // Bit 2 of the two hex digits at index 3 is tested. "!0104" gives true and
                        // "!0103" gives false.
                        if ((Convert.ToInt16(rec.Substring(3, 2), 16) & 0x4) == 0x4)
                            wdtStatus = true;
                        else
                            wdtStatus = false;
                        rln = 0;
                    }
                    else
                        return (short)Err.InvalidDataStr;
                }
                return rln;
            }
            else
            {
                // cmdAddr starts at 1 and, unless the lookup changes it, becomes the second byte
                // of the fixed frame below.
                ushort cmdAddr = 1;
                ushort regAddr = 0;
                string rec = string.Empty;
                if (!ModbusTool.GetModbusCmd(io, ref p, -1, (int)CmdType.DI, ref cmdAddr, ref regAddr))
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                    // With netAddress 1 and cmdAddr 1 the frame is "01 01 01 0D 00 01".
                    p.cmd = string.Format("{0:X2} {1:X2}", io.netAddress, cmdAddr) + " 01 0D 00 01";
                    byte[] cmdArr = Protocol.ModbusStrToByte(p.cmd);
                    byte[] rxArr = new byte[1024];
                    rln = io.doModbusCmd(p, (short)cmdArr.Length, cmdArr, ref tmo, rxArr, ref time);
                    if (rln == 0)
                    {
                        // Any nonzero byte at index 3 counts as set, not just its lowest bit.
                        if (rxArr[3] > 0)
                            wdtStatus = true;
                        else
                            wdtStatus = false;
                        p.responseTime = time;
                        p.rec = Protocol.ModbusByteToStr(rxArr, tmo);
                    }
                    else
                    {
                        p.responseTime = time;
                        p.rec = Protocol.ModbusByteToStr(rxArr, tmo);
                    }
                }
                else
                {
                    byte[] coilArr = new byte[1];
                    short coilCount = 1;
                    rln = ModFun.modReadCoils(io, ref p, cmdAddr, regAddr, coilCount, 1, coilArr);
                    if (rln == 0)
                    {
                        // Any nonzero coil byte counts as set.
                        if (coilArr[0] > 0)
                            wdtStatus = true;
                        else
                            wdtStatus = false;
                    }
                }
                return rln;
            }
        }

        /// <summary>
        /// 清除WDT Alarm
        /// </summary>
        /// <param name="io"></param>
        /// <param name="p"></param>
        /// <returns></returns>
        public static short ResetWDT(CIO io, ref CmdDebug p)
        {
            short tmo = 0;
            short time = 0;
            short rln = 0;
            p.cmdType = (int)CmdType.CCC;
            p.cmdName = "WDT_ALARM";

            if (io.useProtocol < 1)
            {
                string cmd = string.Empty;
                string rec = string.Empty;
                // With netAddress 1 the command is "~011".
                cmd = string.Format("~{0:X2}1", io.netAddress);
                p.cmd = cmd;
                // Offline, the fixed reply "!01" is used, so the check below passes and 0 is
                // returned.
                if (io.isOffline)
                {
                    rln = 0;
                    rec = "!01";
                }
                if (!io.isOffline)
                {
                    rln = io.doDCONCmd(p, ref tmo, cmd, ref rec, ref time);
                }
                if (rln == 0)
                {
                    p.responseTime = time;
                    p.rec = rec;
                    if (!(rec[0] == (byte)CharCode.Exclamation))
                    {
                        rln = (short)Err.InvalidDataStr;
                    }
                }
                return rln;
            }
            else
            {
                // These start values stand unless GetModbusCmd changes them.
                ushort cmdAddr = 5;
                ushort regAddr = 270;
                string rec = string.Empty;
                if (!ModbusTool.GetModbusCmd(io, ref p, -1, (int)CmdType.DI, ref cmdAddr, ref regAddr))
                {
                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                    // The fixed frame writes one coil on (function code 05, value FF 00) at a
                    // fixed address.
                    p.cmd = string.Format("{0:X2}", io.netAddress) + " 05 01 0D FF 00";
                    byte[] cmdArr = Protocol.ModbusStrToByte(p.cmd);
                    byte[] rxArr = new byte[1024];
                    rln = io.doModbusCmd(p, (short)cmdArr.Length, cmdArr, ref tmo, rxArr, ref time);
                    if (rln == 0)
                    {
                        p.responseTime = time;
                        p.rec = Protocol.ModbusByteToStr(rxArr, tmo);
                    }
                    else
                    {
                        p.responseTime = time;
                        p.rec = Protocol.ModbusByteToStr(rxArr, tmo);
                    }
                }
                else
                {
                    // An offline module gets false written to the coil, and an online one gets
                    // true.
                    if (io.isOffline)
                        rln = ModFun.modWriteSingleCoil(io, ref p, regAddr, false);
                    else
                        rln = ModFun.modWriteSingleCoil(io, ref p, regAddr, true);
                }
                return rln;
            }
        }

        /// <summary>
        /// Packs the first eight entries of io.module.dioConfig into one byte and sends it as a
        /// configuration command. The command is also stored in the offline command list under
        /// "DI_REVERSE".
        /// </summary>
        private static short SetDIOConfig(CIO io, ref CmdDebug p)
        {
            short tmo = 0;
            short time = 0;
            short rln = 0;
            short tmpDio = 0;
            // A module with dconMCU set logs this as a system configuration. Other modules log it
            // as a DI command.
            if (io.module.dconMCU) p.cmdType = (int)CmdType.SystemConfig;
            else p.cmdType = (int)CmdType.DI;
            string cmd = string.Empty;
            string rec = string.Empty;
            // Entry i is shifted left by i and added, so dioConfig needs at least eight entries.
            // dioConfig {1,0,1,0,0,0,0,0} gives 5.
            for (int i = 0; i < 8; i++)
                tmpDio = (short)(tmpDio + (io.module.dioConfig[i] << i));
            // For a module with a module type, cmd stays empty and is not stored in the offline
            // list.
            if (io.module.moduleType == (int)prtcl.None)
            {
                // With netAddress 1 and tmpDio 5 the command is "~01D05".
                cmd = string.Format("~{0:X2}D{1:X2}", io.netAddress, tmpDio);
            }
            p.cmd = cmd;
            // Storage follows the SetWDTTimer pattern. Offline3 is kept only when the module is
            // offline, because online the transport call replaces rln.
            if (io.hasOfflineCmdList && cmd.Length > 3 && !io.module.remote8K)
            {
                int offlineNdx = -1;
                string tmp = cmd.Substring(3);
                io.SetCmd(ref offlineNdx, string.Format("{0:X2}", Convert.ToByte(cmd[0])), "DI_REVERSE", tmp, ref rec);
                if (offlineNdx < 0) rln = (short)Err.Offline3;
                else rln = 0;
            }
            if (!io.isOffline)
            {
                rln = io.doDCONCmd(p, ref tmo, p.cmd, ref rec, ref time);
            }
            if (rln == 0)
            {
                p.responseTime = time;
                p.rec = rec;
                // An empty reply, which is what remains when the module is offline, counts as
                // invalid just like a reply without a leading '!'.
                if (rec.Length == 0 || !(rec[0] == (byte)CharCode.Exclamation))
                {
                    rln = (short)Err.InvalidDataStr;
                }
            }
            return rln;
        }

    }
}
