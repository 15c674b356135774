/*
 * Reads alarm settings and digital I/O state from analog-input modules, and can disable one
 * channel's alarm, choosing the route by io.useProtocol. Values -1 and 0 send an ASCII command
 * through io.doDCONCmd and cut hex fields out of a reply that must begin with '!'. Values 1 to 3
 * ask ModbusTable.GetModbus for a function code and address, then read through ModFun; if that
 * lookup fails, they log it and send a hand-built Modbus request with io.doModbusCmd. Results come
 * back through ref parameters and bit arrays, while the CmdDebug p records name, command, reply
 * and response time. Each method returns a short status where 0 means success.
 */
namespace LANNOTRA
{
    using System;

    /// <summary>
    /// The class has no fields. Any state the methods share lives in io, such as the offline
    /// command list that GetSimpleAI_AlarmStatus_DIO both reads and rewrites, so one call can
    /// change what a later offline call composes.
    /// </summary>
    public static class AIProtocol
    {
        public static short GetSimpleAI_AlarmStatus_DIO(CIO io, ref CmdDebug p, ref short AlarmStatus, ref short doVal, ref short diVal)
        {
            short num = 0;
            short num3 = 0;
            short num9 = 0;
            int index = -1;
            string cmd = string.Empty;
            string str2 = string.Empty;
            string str3 = string.Empty;
            // Display names for the alarm modes, indexed by AlarmStatus, so only the values 0, 1
            // and 2 have a name.
            string[] str4 = new string[] { "Disable", "Momentary", "Latch" };
            // The debug record is named before any request, so it carries the command name even
            // when sending fails.
            p.cmdType = -1;
            p.cmdName = "SIMPLE_AI_ALARM_DIO_STATUS";
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    {
                        string str5 = string.Empty;
                        string str6 = string.Empty;
                        if (io.module.moduleType == -1)
                        {
                            // Builds the DCON read; for example, netAddress 1 gives "@01DI". For
                            // any other moduleType the string stays empty, and that empty command
                            // is what gets sent.
                            str5 = string.Format("@{0:X2}DI", io.netAddress);
                        }
                        p.cmd = str5;
                        // With an offline command list on a module that isn't remote8K, a reply is
                        // composed here from saved settings, so the same parsing below works
                        // whether or not a device answered.
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            index = -1;
                            cmd = string.Empty;
                            // These module IDs get a fixed composed reply whose parsed fields are
                            // all zero: alarm mode Disable, outputs 0, inputs 0.
                            if (((io.module.ID == "87002") || (io.module.ID == "tAD4P2C2")) || (io.module.ID == "iSN101"))
                            {
                                str6 = "!0100000";
                                num3 = 0;
                            }
                            else
                            {
                                cmd = "SET_ALARM_STATUS";
                                // GetCmd finds the saved command by name and sets index to its
                                // position. An empty text or a negative index counts as missing
                                // and gives status 15.
                                str2 = io.GetCmd(cmd, ref index);
                                if ((str2 == string.Empty) || (index < 0))
                                {
                                    num3 = 15;
                                }
                                else
                                {
                                    char ch = Convert.ToChar(Convert.ToByte(str2.Substring(str2.Length - 3, 2), 0x10));
                                    // The saved command encodes the mode: 'D' at position 2 (as in
                                    // "40DA21F") means Disable; otherwise an 'M' anywhere means
                                    // Momentary and an 'L' means Latch. Each composed reply
                                    // carries its mode digit at position 3: "!0100000" parses to
                                    // 0, "!0110000" to 1 and "!0120000" to 2.
                                    if (str2.Substring(2, 1) == "D")
                                    {
                                        str6 = "!0100000";
                                    }
                                    else if (str2.IndexOf("M") >= 0)
                                    {
                                        str6 = "!0110000";
                                    }
                                    else if (str2.IndexOf("L") >= 0)
                                    {
                                        str6 = "!0120000";
                                    }
                                    num3 = 0;
                                }
                            }
                            // A missing SET_ALARM_STATUS entry keeps the 15 set above, so it
                            // shows up as an error when offline.
                            if (num3 != 15)
                            {
                                num3 = 0;
                            }
                        }
                        // When online, the device reply replaces any composed one, and doDCONCmd's
                        // status replaces num3.
                        if (!io.isOffline)
                        {
                            num3 = io.doDCONCmd(p, ref num, str5, ref str6, ref num9);
                        }
                        if (num3 == 0)
                        {
                            p.responseTime = num9;
                            p.rec = str6;
                            // After '!', positions 1-2 are not read. The alarm mode digit is at 3,
                            // outputs at 4-5 and inputs at 6-7, all hex. For example, "!0120301"
                            // gives AlarmStatus 2, doVal 3 and diVal 1.
                            if (str6[0] == '!')
                            {
                                AlarmStatus = Convert.ToInt16(str6.Substring(3, 1), 0x10);
                                doVal = Convert.ToInt16(str6.Substring(4, 2), 0x10);
                                diVal = Convert.ToInt16(str6.Substring(6, 2), 0x10);
                                // After a good read, the saved SET_ALARM_STATUS entry and its
                                // description are rewritten to match the mode just read, so a
                                // later offline read composes the same mode.
                                if (io.hasOfflineCmdList && !io.module.remote8K)
                                {
                                    index = -1;
                                    cmd = string.Empty;
                                    // For these module IDs the saved entry is left alone; break
                                    // leaves the switch with num3 still 0 from the successful
                                    // read.
                                    if ((((io.module.ID == "87002") || (io.module.ID == "tAD4P2C2")) || (io.module.ID.IndexOf("iSN10") >= 0)) || (io.module.ID == "7026"))
                                    {
                                        break;
                                    }
                                    io.cmdType = -1;
                                    cmd = "SET_ALARM_STATUS";
                                    str2 = io.GetCmd(cmd, ref index);
                                    // The new command text is chosen from the mode alone. The text
                                    // GetCmd returned is replaced; its call here serves to set
                                    // index for UpdateCmd.
                                    if (AlarmStatus == 0)
                                    {
                                        str2 = "40DA21F";
                                    }
                                    else if (AlarmStatus == 1)
                                    {
                                        str2 = "40EAM21F";
                                    }
                                    else
                                    {
                                        str2 = "40EAL21F";
                                    }
                                    string str8 = io.UpdateCmd(ref index, cmd, str2);
                                    // The description uses the same mode name, so AlarmStatus must
                                    // be 0 to 2 here because it indexes str4.
                                    str3 = str4[AlarmStatus];
                                    io.UpdateDescr(ref io, cmd, str3);
                                }
                                num3 = 0;
                            }
                            else
                            {
                                // A reply that does not start with '!' is reported as 12 and
                                // leaves all three outputs unchanged.
                                num3 = 12;
                            }
                        }
                        break;
                    }
                case 1:
                case 2:
                case 3:
                    {
                        // On the Modbus path, the default function code 2 and mapping address 160
                        // go to GetModbus, which may replace them. num4 and modbusMappingAddr then
                        // carry over into the output and alarm-mode lookups.
                        p.cmdType = -1;
                        p.cmdName = "SIMPLE_AI_DI_STATUS";
                        ushort num4 = 2;
                        ushort modbusMappingAddr = 160;
                        string descr = string.Empty;
                        if (io.module.diCh > 0)
                        {
                            // Modules with "DL30" in their ID skip the input read, so diVal keeps
                            // the caller's value.
                            if (io.module.ID.IndexOf("DL30") < 0)
                            {
                                if (!ModbusTable.GetModbus(io, p, ref num4, ref modbusMappingAddr))
                                {
                                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                                    // With no table entry, a raw request is built: slave address,
                                    // function, start address high and low, then count high and
                                    // low, all in hex. These IDs read from 0x0020 and the rest
                                    // from 0x0000; for example, address 1, function 2 and 4 inputs
                                    // give "01 02 00 20 00 04".
                                    if (((io.module.ID == "7002") || (io.module.ID == "2002") || (io.module.ID.IndexOf("026") >= 0)) || ((io.module.ID == "tAD4P2C2") || (io.module.ID == "XV308") || (io.module.ID == "XV310")))
                                    {
                                        p.cmd = string.Format("{0:X2} {1:X2} 00 20 00 {2:X2}", io.netAddress, num4, io.module.diCh);
                                    }
                                    else
                                    {
                                        p.cmd = string.Format("{0:X2} {1:X2} 00 00 00 {2:X2}", io.netAddress, num4, io.module.diCh);
                                    }
                                    byte[] buffer3 = Protocol.ModbusStrToByte(p.cmd);
                                    // This is a 1024-byte reply buffer. num receives the reply
                                    // length, which is used to format p.rec.
                                    byte[] buffer4 = new byte[0x400];
                                    num3 = io.doModbusCmd(p, (short) buffer3.Length, buffer3, ref num, buffer4, ref num9);
                                    if (num3 == 0)
                                    {
                                        // Byte 3 is the first data byte after address, function
                                        // code and byte count, so only the first 8 inputs reach
                                        // diVal.
                                        diVal = buffer4[3];
                                        p.responseTime = num9;
                                        p.rec = Protocol.ModbusByteToStr(buffer4, num);
                                        num3 = 0;
                                    }
                                    else
                                    {
                                        // On failure, the timing and raw reply are still recorded
                                        // for debugging, but diVal is not changed.
                                        p.responseTime = num9;
                                        p.rec = Protocol.ModbusByteToStr(buffer4, num);
                                    }
                                }
                                else
                                {
                                    byte[] modData = new byte[1];
                                    // The table path reads diCh bits into a one-byte buffer, so
                                    // again at most 8 inputs are returned.
                                    num3 = ModFun.modReadCoils(io, ref p, num4, modbusMappingAddr, io.module.diCh, 1, modData);
                                    if (num3 == 0)
                                    {
                                        diVal = modData[0];
                                        num3 = 0;
                                    }
                                }
                            }
                        }
                        // The output read runs for any module with outputs, whether or not the
                        // input read succeeded, and its status replaces the input read's.
                        if (io.module.doCh > 0)
                        {
                            p.cmdType = -1;
                            p.cmdName = "SIMPLE_AI_DO_STATUS";
                            if (!ModbusTable.GetModbus(io, p, ref num4, ref modbusMappingAddr))
                            {
                                Document.TLog(io.module.ID, p.cmdName + " not supported");
                                // Without a table entry the function is forced to 1. The
                                // start-address choice is the reverse of the input read: these IDs
                                // read outputs from 0x0000 and the rest from 0x0020.
                                num4 = 1;
                                if (((io.module.ID == "7002") || (io.module.ID == "2002") || (io.module.ID.IndexOf("026") >= 0)) || ((io.module.ID.IndexOf("DL30") >= 0) || (io.module.ID == "tAD4P2C2")) || ((io.module.ID == "XV308") || (io.module.ID == "XV310")) || ((io.module.ID.IndexOf("CL21") >= 0) || (io.module.ID.IndexOf("CL203") >= 0)))
                                {
                                    p.cmd = string.Format("{0:X2} {1:X2} 00 00 00 {2:X2}", io.netAddress, num4, io.module.doCh);
                                }
                                else
                                {
                                    p.cmd = string.Format("{0:X2} {1:X2} 00 20 00 {2:X2}", io.netAddress, num4, io.module.doCh);
                                }
                                byte[] buffer5 = Protocol.ModbusStrToByte(p.cmd);
                                byte[] buffer6 = new byte[0x400];
                                num3 = io.doModbusCmd(p, (short) buffer5.Length, buffer5, ref num, buffer6, ref num9);
                                if (num3 == 0)
                                {
                                    // As with inputs, only one data byte is kept, so doVal holds
                                    // at most 8 outputs.
                                    doVal = buffer6[3];
                                    p.responseTime = num9;
                                    p.rec = Protocol.ModbusByteToStr(buffer6, num);
                                    num3 = 0;
                                }
                                else
                                {
                                    p.responseTime = num9;
                                    p.rec = Protocol.ModbusByteToStr(buffer6, num);
                                }
                            }
                            else
                            {
                                byte[] buffer7 = new byte[1];
                                num3 = ModFun.modReadCoils(io, ref p, num4, modbusMappingAddr, io.module.doCh, 1, buffer7);
                                if (num3 == 0)
                                {
                                    doVal = buffer7[0];
                                    num3 = 0;
                                }
                            }
                        }
                        // The alarm-mode read is skipped for IDs containing "DL", "CL" or "XV",
                        // and AlarmStatus then keeps the caller's value.
                        if ((io.module.ID.IndexOf("DL") < 0) && (io.module.ID.IndexOf("CL") < 0) && (io.module.ID.IndexOf("XV") < 0))
                        {
                            p.cmdType = -1;
                            p.cmdName = "SIMPLE_AI_ALARM_MODE";
                            // If the lookup fails, nothing is read and num3 stays as the earlier
                            // reads left it. The description below is still updated from the
                            // unchanged AlarmStatus.
                            if (!ModbusTable.GetModbus(io, p, ref num4, ref modbusMappingAddr))
                            {
                                Document.TLog(io.module.ID, p.cmdName + " not supported");
                            }
                            else
                            {
                                byte[] modData = new byte[1];
                                byte[] destArray = new byte[2];
                                // Reads two bits into one byte, then splits that byte into two
                                // entries. A first entry of 0 gives Disable whatever the second
                                // is; first set with second clear gives Momentary; both set gives
                                // Latch.
                                num3 = ModFun.modReadCoils(io, ref p, num4, modbusMappingAddr, 2, 1, modData);
                                if (num3 == 0)
                                {
                                    Utility.toBinary(modData[0], 2, destArray);
                                    if (destArray[0] == 0)
                                    {
                                        AlarmStatus = 0;
                                    }
                                    else if (destArray[1] == 0)
                                    {
                                        AlarmStatus = 1;
                                    }
                                    else
                                    {
                                        AlarmStatus = 2;
                                    }
                                    num3 = 0;
                                }
                            }
                            // For these module IDs the saved description is not touched.
                            if ((((io.module.ID == "87002") || (io.module.ID == "tAD4P2C2")) || (io.module.ID == "iSN101")) || (io.module.ID == "7026"))
                            {
                                break;
                            }
                            // cmdType 10 is set just before the description update and is what p
                            // holds when the method returns.
                            p.cmdType = 10;
                            str3 = str4[AlarmStatus];
                            io.UpdateDescr(ref io, "GET_SIMPLE_AI_ALARM_MODE", str3);
                        }
                        break;
                    }
            }
            return num3;
        }

        /// <summary>
        /// Reads the output states into dOVal and spreads them over bitArr with Protocol.toBinary.
        /// num11, taken from DIOProtocol.toByte(doCh), sets how many reply bytes are combined. The
        /// DCON path always sends to the device and uses no offline list. A protocol outside -1 to
        /// 3 returns 0 with nothing read.
        /// </summary>
        public static short GetMulti_AI_DOStatus(CIO io, ref CmdDebug p, ref short dOVal, byte[] bitArr)
        {
            short num = 0;
            short num2 = 0;
            short num3 = 0;
            short num11 = 0;
            int index = -1;
            string cmd = string.Empty;
            string str2 = string.Empty;
            p.cmdType = -1;
            p.cmdName = "MULTI_AI_DIO_STATUS";
            num11 = DIOProtocol.toByte(io.module.doCh);
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    {
                        string str3 = string.Empty;
                        string str4 = string.Empty;
                        if (io.module.moduleType == -1)
                        {
                            str3 = string.Format("@{0:X2}DI", io.netAddress);
                        }
                        p.cmd = str3;
                        num3 = io.doDCONCmd(p, ref num, str3, ref str4, ref num2);
                        if (num3 == 0)
                        {
                            p.responseTime = num2;
                            p.rec = str4;
                            if (str4[0] == '!')
                            {
                                // Two hex characters at positions 3-4 hold the outputs; for
                                // example, a reply beginning "!0105" gives dOVal 5.
                                dOVal = Convert.ToInt16(str4.Substring(3, 2), 0x10);
                                Protocol.toBinary((uint) dOVal, io.module.doCh, bitArr);
                                num3 = 0;
                            }
                            else
                            {
                                // A reply without a leading '!' gives status 12, and dOVal and
                                // bitArr are left unchanged.
                                num3 = 12;
                            }
                        }
                        break;
                    }
                case 1:
                case 2:
                case 3:
                    {
                        // The defaults are function 1 and address 0x20, which GetModbus may
                        // replace. The request built when the lookup fails still reads from 0x0000
                        // with count doCh.
                        ushort num4 = 1;
                        ushort modbusMappingAddr = 0x20;
                        string descr = string.Empty;
                        if (!ModbusTable.GetModbus(io, p, ref num4, ref modbusMappingAddr))
                        {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");
                            p.cmd = string.Format("{0:X2} {1:X2} 00 00 00 {2:X2}", io.netAddress, num4, io.module.doCh);
                            byte[] buffer = Protocol.ModbusStrToByte(p.cmd);
                            byte[] buffer2 = new byte[0x400];
                            num3 = io.doModbusCmd(p, (short) buffer.Length, buffer, ref num, buffer2, ref num2);
                            if (num3 == 0)
                            {
                                dOVal = 0;
                                // Bytes are combined low byte first, with byte i shifted left by
                                // 8·i bits; data 0x05 then 0x01 gives 0x0105 = 261.
                                for (int i = 0; i < num11; i++)
                                {
                                    dOVal = (short) (dOVal + (buffer2[3 + i] << ((i * 8) & 0x1f)));
                                }
                                Protocol.toBinary((uint) dOVal, io.module.doCh, bitArr);
                                p.responseTime = num2;
                                p.rec = Protocol.ModbusByteToStr(buffer2, num);
                                num3 = 0;
                            }
                            else
                            {
                                p.responseTime = num2;
                                p.rec = Protocol.ModbusByteToStr(buffer2, num);
                            }
                        }
                        else
                        {
                            // Math.Max keeps the buffer at least one byte when num11 is 0. The
                            // loop then adds nothing and dOVal ends as 0.
                            byte[] modData = new byte[Math.Max((int) num11, 1)];
                            num3 = ModFun.modReadCoils(io, ref p, num4, modbusMappingAddr, io.module.doCh, num11, modData);
                            // If the read fails, dOVal and bitArr keep their earlier contents.
                            if (num3 == 0)
                            {
                                dOVal = 0;
                                for (int j = 0; j < num11; j++)
                                {
                                    dOVal = (short) (dOVal + (modData[j] << ((j * 8) & 0x1f)));
                                }
                                Protocol.toBinary((uint) dOVal, io.module.doCh, bitArr);
                            }
                        }
                        break;
                    }
            }
            return num3;
        }

        /// <summary>
        /// Reads which outputs or channels are in high and low alarm, as HiCh/LoCh masks and bit
        /// arrays. A chIndex of -1 asks for all channels and names the command without a channel
        /// prefix. Over Modbus, module "7005" reads both masks from one register. Other modules do
        /// two coil reads, low then high, and PIR234 modules do only the high one. The status
        /// returned is from the last request made.
        /// </summary>
        public static short GetAIAlarmON_HiLo(CIO io, ref CmdDebug p, short chIndex, ref uint HiCh, ref uint LoCh, byte[] HiBitArr, byte[] LoBitArr)
        {
            short num = 0;
            short num2 = 0;
            short num3 = 0;
            int index = -1;
            string cmd = string.Empty;
            string str2 = string.Empty;
            p.cmdType = -1;
            if (chIndex >= 0)
            {
                p.cmdName = Var.CHStr(chIndex) + "ALARM_DO_ON";
            }
            else
            {
                p.cmdName = "ALARM_DO_ON";
            }
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    {
                        string str3 = string.Empty;
                        string str4 = string.Empty;
                        if (io.module.moduleType == -1)
                        {
                            if (chIndex == -1)
                            {
                                // Sends "@AARAO" for all channels, or "@AARAO" plus one hex digit
                                // for a single channel; for example, address 1 and channel 3 give
                                // "@01RAO3".
                                str3 = string.Format("@{0:X2}RAO", io.netAddress);
                            }
                            else
                            {
                                str3 = string.Format("@{0:X2}RAO{1:X1}", io.netAddress, chIndex);
                            }
                        }
                        p.cmd = str3;
                        if (io.isOffline)
                        {
                            // Offline, "!01" followed by 16 zeros is used. That is 19 characters,
                            // long enough for the widest 32-channel layout below, so every bit
                            // reads as not in alarm.
                            str4 = "!01" + new string('0', 16);
                            num3 = 0;
                        }
                        else
                        {
                            num3 = io.doDCONCmd(p, ref num, p.cmd, ref str4, ref num2);
                        }
                        if (num3 == 0)
                        {
                            p.responseTime = num2;
                            p.rec = str4;
                            if (str4[0] == '!')
                            {
                                // For these module IDs, two hex characters each give high
                                // (positions 3-4) and low (5-6), spread over doCh bits.
                                if (((io.module.ID == "7026") || (io.module.ID == "tAD4P2C2")) || ((io.module.ID == "7003") || (io.module.ID == "7002")) || (io.module.ID == "87002"))
                                {
                                    HiCh = Convert.ToUInt32(str4.Substring(3, 2), 0x10);
                                    Protocol.toBinary(HiCh, io.module.doCh, HiBitArr);
                                    LoCh = Convert.ToUInt32(str4.Substring(5, 2), 0x10);
                                    Protocol.toBinary(LoCh, io.module.doCh, LoBitArr);
                                }
                                else
                                {
                                    // Other modules size each field from aiCh: 2 hex characters up
                                    // to 8 channels, 4 up to 16, 6 up to 24 and 8 up to 32, with
                                    // the low field right after the high. For example, aiCh 16
                                    // takes HiCh from positions 3-6 and LoCh from 7-10. Above 32
                                    // channels neither field is set.
                                    if (io.module.aiCh <= 8)
                                    {
                                        HiCh = Convert.ToUInt32(str4.Substring(3, 2), 0x10);
                                        LoCh = Convert.ToUInt32(str4.Substring(5, 2), 0x10);
                                    }
                                    else if ((io.module.aiCh > 8) && (io.module.aiCh <= 0x10))
                                    {
                                        HiCh = Convert.ToUInt32(str4.Substring(3, 4), 0x10);
                                        LoCh = Convert.ToUInt32(str4.Substring(7, 4), 0x10);
                                    }
                                    else if ((io.module.aiCh > 0x10) && (io.module.aiCh <= 0x18))
                                    {
                                        HiCh = Convert.ToUInt32(str4.Substring(3, 6), 0x10);
                                        LoCh = Convert.ToUInt32(str4.Substring(9, 6), 0x10);
                                    }
                                    else if ((io.module.aiCh > 0x10) && (io.module.aiCh <= 0x20))
                                    {
                                        HiCh = Convert.ToUInt32(str4.Substring(3, 8), 0x10);
                                        LoCh = Convert.ToUInt32(str4.Substring(11, 8), 0x10);
                                    }
                                    // iSN104 modules spread one bit fewer than aiCh into each
                                    // array.
                                    if (io.module.ID.IndexOf("iSN104") >= 0)
                                    {
                                        Protocol.toBinary(HiCh, (short) (io.module.aiCh - 1), HiBitArr);
                                        Protocol.toBinary(LoCh, (short) (io.module.aiCh - 1), LoBitArr);
                                    }
                                    else
                                    {
                                        Protocol.toBinary(HiCh, io.module.aiCh, HiBitArr);
                                        Protocol.toBinary(LoCh, io.module.aiCh, LoBitArr);
                                    }
                                }
                                num3 = 0;
                            }
                            else
                            {
                                // A reply without a leading '!' gives status 12, and the masks are
                                // not set.
                                num3 = 12;
                            }
                        }
                        break;
                    }
                case 1:
                case 2:
                case 3:
                    {
                        // The defaults are function 1 and address 0x120 for the low read. Whatever
                        // the low lookup leaves in addr and num10 goes into the high lookup.
                        ushort addr = 1;
                        ushort num10 = 0x120;
                        string descr = string.Empty;
                        // Module "7005" keeps both masks for a channel in a single register.
                        if (io.module.ID == "7005")
                        {
                            p.cmdType = -1;
                            p.cmdName = Var.CHStr(chIndex) + "ALARM_DO_ON";
                            if (!ModbusTable.GetModbus(io, p, ref addr, ref num10))
                            {
                                Document.TLog(io.module.ID, p.cmdName + " not supported");
                                // With no table entry, function 3 reads one register at 0x02C0 +
                                // chIndex; for example, chIndex 2 gives start bytes "02 C2". Reply
                                // byte 3 (the high byte) becomes HiCh and byte 4 (the low byte)
                                // becomes LoCh.
                                addr = 3;
                                p.cmdType = -1;
                                p.cmdName = Var.CHStr(chIndex) + "ALARM_DO_ON";
                                p.cmd = string.Format("{0:X2} {1:X2} 02 {2:X2} 00 01", io.netAddress, addr, 0xc0 + chIndex);
                                byte[] buffer2 = Protocol.ModbusStrToByte(p.cmd);
                                byte[] buffer3 = new byte[0x400];
                                num3 = io.doModbusCmd(p, (short) buffer2.Length, buffer2, ref num, buffer3, ref num2);
                                if (num3 == 0)
                                {
                                    HiCh = buffer3[3];
                                    Protocol.toBinary(HiCh, io.module.aiCh, HiBitArr);
                                    LoCh = buffer3[4];
                                    Protocol.toBinary(LoCh, io.module.aiCh, LoBitArr);
                                    p.responseTime = num2;
                                    p.rec = Protocol.ModbusByteToStr(buffer3, num);
                                    num3 = 0;
                                }
                                else
                                {
                                    p.responseTime = num2;
                                    p.rec = Protocol.ModbusByteToStr(buffer3, num);
                                }
                            }
                            else
                            {
                                p.cmdType = -1;
                                p.cmdName = Var.CHStr(chIndex) + "ALARM_DO_ON";
                                ushort num4 = 0;
                                // The register's high byte goes to HiCh and its low byte to LoCh,
                                // so 0x0301 gives HiCh 3 and LoCh 1. modReadInt's status is
                                // returned but not checked before the split.
                                num3 = ModFun.modReadInt(io, ref p, addr, num10, ref num4);
                                HiCh = (uint) (num4 >> 8);
                                Protocol.toBinary(HiCh, io.module.aiCh, HiBitArr);
                                LoCh = num4 & 0xffu;
                                Protocol.toBinary(LoCh, io.module.aiCh, LoBitArr);
                            }
                        }
                        else
                        {
                            byte[] modData;
                            short num5;
                            // IDs containing "PIR234" or "PIR-234" skip the low read, so LoCh and
                            // LoBitArr keep the caller's values.
                            if ((io.module.ID.IndexOf("PIR234") < 0) && (io.module.ID.IndexOf("PIR-234") < 0))
                            {
                                p.cmdType = -1;
                                if (chIndex == -1)
                                {
                                    p.cmdName = "LOW_ALARM_DO_ON";
                                }
                                else
                                {
                                    p.cmdName = Var.CHStr(chIndex) + "LOW_ALARM_DO_ON";
                                }
                                if (!ModbusTable.GetModbus(io, p, ref addr, ref num10))
                                {
                                    Document.TLog(io.module.ID, p.cmdName + " not supported");
                                    addr = 1;
                                    // The start address depends on the module. These IDs read
                                    // 0x0120 with doCh bits; DL30 and CL203 read 0x0120 with aiCh
                                    // bits; CL21 reads 0x0122 with aiCh bits; any other module
                                    // reads 0x02E0 with doCh bits. For example, address 1 with 4
                                    // outputs in the first group gives "01 01 01 20 00 04".
                                    if (((io.module.ID.IndexOf("002") >= 0) || (io.module.ID.IndexOf("7026") >= 0)) || ((io.module.ID == "tAD4P2C2") || (io.module.ID == "XV308") || (io.module.ID == "XV310")))
                                    {
                                        p.cmd = string.Format("{0:X2} {1:X2} 01 20 00 {2:X2}", io.netAddress, addr, io.module.doCh);
                                    }
                                    else if ((io.module.ID.IndexOf("DL30") >= 0) || (io.module.ID.IndexOf("CL203") >= 0))
                                    {
                                        p.cmd = string.Format("{0:X2} {1:X2} 01 20 00 {2:X2}", io.netAddress, addr, io.module.aiCh);
                                    }
                                    else if (io.module.ID.IndexOf("CL21") >= 0)
                                    {
                                        p.cmd = string.Format("{0:X2} {1:X2} 01 22 00 {2:X2}", io.netAddress, addr, io.module.aiCh);
                                    }
                                    else
                                    {
                                        p.cmd = string.Format("{0:X2} {1:X2} 02 E0 00 {2:X2}", io.netAddress, addr, io.module.doCh);
                                    }
                                    byte[] buffer4 = Protocol.ModbusStrToByte(p.cmd);
                                    byte[] buffer5 = new byte[0x400];
                                    num3 = io.doModbusCmd(p, (short) buffer4.Length, buffer4, ref num, buffer5, ref num2);
                                    if (num3 == 0)
                                    {
                                        // One data byte is kept. The bit count is aiCh for these
                                        // IDs and doCh for the rest.
                                        if (((io.module.ID.IndexOf("DL30") >= 0) || (io.module.ID.IndexOf("CL21") >= 0)) || ((io.module.ID.IndexOf("CL203") >= 0) || (io.module.ID.IndexOf("iSN201") >= 0)))
                                        {
                                            LoCh = buffer5[3];
                                            Protocol.toBinary(LoCh, io.module.aiCh, LoBitArr);
                                        }
                                        else
                                        {
                                            LoCh = buffer5[3];
                                            Protocol.toBinary(LoCh, io.module.doCh, LoBitArr);
                                        }
                                        p.responseTime = num2;
                                        p.rec = Protocol.ModbusByteToStr(buffer5, num);
                                        num3 = 0;
                                    }
                                    else
                                    {
                                        p.responseTime = num2;
                                        p.rec = Protocol.ModbusByteToStr(buffer5, num);
                                    }
                                }
                                else
                                {
                                    modData = new byte[1];
                                    // For these IDs the bit count is aiCh and the byte count comes
                                    // from Var.toByte. With two or more bytes, only the first two
                                    // are combined, low byte first: 0x0F then 0x02 gives 0x020F =
                                    // 527.
                                    if ((((io.module.ID.IndexOf("DL30") >= 0) || (io.module.ID.IndexOf("CL21") >= 0)) || ((io.module.ID.IndexOf("CL22") >= 0) || (io.module.ID.IndexOf("CL203") >= 0))) || ((io.module.ID.IndexOf("iSN201") >= 0) || (io.module.ID.IndexOf("iSN101") >= 0) || (io.module.ID.IndexOf("iSN301") >= 0)))
                                    {
                                        num5 = Var.toByte(io.module.aiCh);
                                        modData = new byte[num5];
                                        num3 = ModFun.modReadCoils(io, ref p, addr, num10, io.module.aiCh, num5, modData);
                                        if (num5 == 1)
                                        {
                                            LoCh = modData[0];
                                        }
                                        else
                                        {
                                            LoCh = (uint) ((modData[1] * 0x100) + modData[0]);
                                        }
                                        Protocol.toBinary(LoCh, io.module.aiCh, LoBitArr);
                                    }
                                    else
                                    {
                                        // Other modules read doCh bits into a single byte.
                                        num3 = ModFun.modReadCoils(io, ref p, addr, num10, io.module.doCh, 1, modData);
                                        LoCh = modData[0];
                                        Protocol.toBinary(LoCh, io.module.doCh, LoBitArr);
                                    }
                                }
                            }
                            // The high read runs for every module outside "7005", PIR234 included,
                            // and its status replaces the low read's.
                            p.cmdType = -1;
                            if (chIndex == -1)
                            {
                                p.cmdName = "HIGH_ALARM_DO_ON";
                            }
                            else
                            {
                                p.cmdName = Var.CHStr(chIndex) + "HIGH_ALARM_DO_ON";
                            }
                            if (!ModbusTable.GetModbus(io, p, ref addr, ref num10))
                            {
                                Document.TLog(io.module.ID, p.cmdName + " not supported");
                                addr = 1;
                                // These groups start at 0x0130, with doCh bits for the first and
                                // aiCh bits for the second. Any other module starts at 0x02C0 with
                                // doCh bits.
                                if (((io.module.ID.IndexOf("002") >= 0) || (io.module.ID.IndexOf("7026") >= 0)) || ((io.module.ID == "tAD4P2C2") || (io.module.ID == "XV308") || (io.module.ID == "XV310")))
                                {
                                    p.cmd = string.Format("{0:X2} {1:X2} 01 30 00 {2:X2}", io.netAddress, addr, io.module.doCh);
                                }
                                else if ((io.module.ID.IndexOf("DL30") >= 0) || (io.module.ID.IndexOf("CL21") >= 0) || (io.module.ID.IndexOf("CL203") >= 0))
                                {
                                    p.cmd = string.Format("{0:X2} {1:X2} 01 30 00 {2:X2}", io.netAddress, addr, io.module.aiCh);
                                }
                                else
                                {
                                    p.cmd = string.Format("{0:X2} {1:X2} 02 C0 00 {2:X2}", io.netAddress, addr, io.module.doCh);
                                }
                                byte[] buffer6 = Protocol.ModbusStrToByte(p.cmd);
                                byte[] buffer7 = new byte[0x400];
                                num3 = io.doModbusCmd(p, (short) buffer6.Length, buffer6, ref num, buffer7, ref num2);
                                if (num3 == 0)
                                {
                                    HiCh = buffer7[3];
                                    // Modules matching these IDs spread HiCh over aiCh bits; the
                                    // rest use doCh.
                                    if ((((io.module.ID.IndexOf("DL") >= 0) || (io.module.ID.IndexOf("CL") >= 0)) || ((io.module.ID.IndexOf("DLW") >= 0) || (io.module.ID.IndexOf("iSN201") >= 0))) || (io.module.ID.IndexOf("iSN301") >= 0))
                                    {
                                        Protocol.toBinary(HiCh, io.module.aiCh, HiBitArr);
                                    }
                                    else
                                    {
                                        Protocol.toBinary(HiCh, io.module.doCh, HiBitArr);
                                    }
                                    p.responseTime = num2;
                                    p.rec = Protocol.ModbusByteToStr(buffer7, num);
                                    num3 = 0;
                                }
                                else
                                {
                                    p.responseTime = num2;
                                    p.rec = Protocol.ModbusByteToStr(buffer7, num);
                                }
                            }
                            else
                            {
                                modData = new byte[1];
                                // The same split as the low read: for these IDs, aiCh bits over
                                // Var.toByte bytes with up to two combined low byte first;
                                // otherwise one byte of doCh bits.
                                if ((((io.module.ID.IndexOf("DL") >= 0) || (io.module.ID.IndexOf("CL") >= 0)) || ((io.module.ID.IndexOf("DLW") >= 0) || (io.module.ID.IndexOf("iSN201") >= 0))) || (io.module.ID.IndexOf("iSN301") >= 0))
                                {
                                    num5 = Var.toByte(io.module.aiCh);
                                    modData = new byte[num5];
                                    num3 = ModFun.modReadCoils(io, ref p, addr, num10, io.module.aiCh, num5, modData);
                                    if (num5 == 1)
                                    {
                                        HiCh = modData[0];
                                    }
                                    else
                                    {
                                        HiCh = (uint) ((modData[1] * 0x100) + modData[0]);
                                    }
                                    Protocol.toBinary(HiCh, io.module.aiCh, HiBitArr);
                                }
                                else
                                {
                                    num3 = ModFun.modReadCoils(io, ref p, addr, num10, io.module.doCh, 1, modData);
                                    HiCh = modData[0];
                                    Protocol.toBinary(HiCh, io.module.doCh, HiBitArr);
                                }
                            }
                        }
                        break;
                    }
            }
            return num3;
        }

        /// <summary>
        /// Reads, for output chIndex, which analog channels drive it on high and on low alarm,
        /// returned as HiCh/LoCh masks and bit arrays. With an offline command list, the masks are
        /// rebuilt from each channel's saved alarm setting and packed into a reply, so the same
        /// DCON parsing serves both cases. Over Modbus, both masks come from one register.
        /// Protocols outside -1 to 3 give 13.
        /// </summary>
        public static short GetAIAlarmDOCh_HiLo(CIO io, ref CmdDebug p, short chIndex, ref short HiCh, ref short LoCh, byte[] HiBitArr, byte[] LoBitArr)
        {
            short num = 0;
            short num2 = 0;
            short num3 = 0;
            int index = -1;
            string cmd = string.Empty;
            string str2 = string.Empty;
            p.cmdType = -1;
            p.cmdName = Var.CHStr(chIndex) + "ALARM_DO_CHANNELS";
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    {
                        string str3 = string.Empty;
                        string str4 = string.Empty;
                        if (io.module.moduleType == -1)
                        {
                            // For example, address 1 and output 0 give "@01ROO0". For any other
                            // moduleType the command stays empty.
                            str3 = string.Format("@{0:X2}ROO{1:X1}", io.netAddress, chIndex);
                        }
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            float val = 0f;
                            // The matrix is indexed [output, channel], so chIndex and every chType
                            // reported must be below doCh, or the indexing throws.
                            byte[,] numArray2 = new byte[io.module.doCh, io.module.aiCh];
                            short num5 = 0;
                            short chType = 0;
                            LoCh = 0;
                            for (short i = 0; i < io.module.aiCh; i = (short) (i + 1))
                            {
                                // Low pass (type 0): a nonzero num5 marks channel i as linked to
                                // output chType. Bit i of LoCh is set when channel i is linked to
                                // chIndex.
                                GetMultiAI_ChAlarmSetting_HiLo(io, ref p, 0, i, ref val, ref num5, ref chType);
                                if (num5 != 0)
                                {
                                    numArray2[chType, i] = 1;
                                }
                                LoCh = (short) (LoCh + (numArray2[chIndex, i] << i));
                                LoBitArr[i] = numArray2[chType, i];
                            }
                            // A fresh matrix keeps the low-pass marks out of the high pass.
                            numArray2 = new byte[io.module.doCh, io.module.aiCh];
                            HiCh = 0;
                            for (short j = 0; j < io.module.aiCh; j = (short) (j + 1))
                            {
                                GetMultiAI_ChAlarmSetting_HiLo(io, ref p, 1, j, ref val, ref num5, ref chType);
                                if (num5 != 0)
                                {
                                    numArray2[chType, j] = 1;
                                }
                                HiCh = (short) (HiCh + (numArray2[chIndex, j] << j));
                                HiBitArr[j] = numArray2[chType, j];
                                // The reply is composed as "!" plus address, HiCh and LoCh in two
                                // hex digits each; for example, address 1, HiCh 5 and LoCh 2 give
                                // "!010502", the layout parsed below.
                                str2 = string.Format("!{0:X2}{1:X2}{2:X2}", io.netAddress, HiCh, LoCh);
                            }
                            num3 = 0;
                        }
                        // When online, the device reply replaces the composed one, and doDCONCmd's
                        // status replaces num3.
                        if (!io.isOffline)
                        {
                            p.cmd = str3;
                            num3 = io.doDCONCmd(p, ref num, p.cmd, ref str2, ref num2);
                        }
                        if (num3 == 0)
                        {
                            p.responseTime = num2;
                            p.rec = str2;
                            if (str2[0] == '!')
                            {
                                // HiCh comes from characters 3-4 and LoCh from 5-6, both hex.
                                HiCh = Convert.ToInt16(str2.Substring(3, 2), 0x10);
                                Protocol.toBinary((uint) HiCh, io.module.aiCh, HiBitArr);
                                LoCh = Convert.ToInt16(str2.Substring(5, 2), 0x10);
                                Protocol.toBinary((uint) LoCh, io.module.aiCh, LoBitArr);
                                num3 = 0;
                                if (io.hasOfflineCmdList && !io.module.remote8K)
                                {
                                    index = -1;
                                    cmd = string.Empty;
                                    cmd = "CH" + chIndex.ToString() + "_LOW_ALARM";
                                    str4 = io.GetCmd(cmd, ref index);
                                    cmd = "CH" + chIndex.ToString() + "_HIGH_ALARM";
                                    str4 = io.GetCmd(cmd, ref index);
                                    num3 = 0;
                                }
                            }
                            else
                            {
                                // A reply without a leading '!' gives status 12.
                                num3 = 12;
                            }
                        }
                        break;
                    }
                case 1:
                case 2:
                case 3:
                    {
                        // The defaults are function 3 and address 0. With no table entry, the
                        // register is 0x02E0 + chIndex (chIndex 1 gives "02 E1"); reply byte 3
                        // becomes the high mask and byte 4 the low mask.
                        ushort addr = 3;
                        ushort num7 = 0;
                        string descr = string.Empty;
                        if (!ModbusTable.GetModbus(io, p, ref addr, ref num7))
                        {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");
                            p.cmd = string.Format("{0:X2} {1:X2} 02 {2:X2} 00 01", io.netAddress, addr, 0xe0 + chIndex);
                            byte[] buffer = Protocol.ModbusStrToByte(p.cmd);
                            byte[] buffer2 = new byte[0x400];
                            num3 = io.doModbusCmd(p, (short) buffer.Length, buffer, ref num, buffer2, ref num2);
                            if (num3 == 0)
                            {
                                HiCh = buffer2[3];
                                Protocol.toBinary((uint) HiCh, io.module.aiCh, HiBitArr);
                                LoCh = buffer2[4];
                                Protocol.toBinary((uint) LoCh, io.module.aiCh, LoBitArr);
                                p.responseTime = num2;
                                p.rec = Protocol.ModbusByteToStr(buffer2, num);
                                num3 = 0;
                            }
                            else
                            {
                                p.responseTime = num2;
                                p.rec = Protocol.ModbusByteToStr(buffer2, num);
                            }
                        }
                        else
                        {
                            ushort num8 = 0;
                            // The register is split by byte: 0x0506 gives HiCh 5 and LoCh 6. Here
                            // the masks are set only after a successful read.
                            num3 = ModFun.modReadInt(io, ref p, addr, num7, ref num8);
                            if (num3 == 0)
                            {
                                HiCh = (short) (num8 >> 8);
                                Protocol.toBinary((uint) HiCh, io.module.aiCh, HiBitArr);
                                LoCh = (short) (num8 & 0xff);
                                Protocol.toBinary((uint) LoCh, io.module.aiCh, LoBitArr);
                                num3 = 0;
                            }
                        }
                        break;
                    }
                default:
                    // Any protocol value outside -1 to 3 gives 13.
                    num3 = 13;
                    break;
            }
            return num3;
        }

        public static short DisableAI_ChAlarm(CIO io, ref CmdDebug p, short chIndex)
        {
            short num = 0;
            short num2 = 0;
            short num3 = 0;
            p.cmdType = 11;
            p.cmdName = Var.CHStr(chIndex) + "ALARM_MODE";
            switch (io.useProtocol)
            {
                case -1:
                case 0:
                    if (io.module.moduleType == -1)
                    {
                        string str = string.Empty;
                        string str2 = string.Empty;
                        if (io.module.moduleType == -1)
                        {
                            // The channel is written as two hex digits above 16 channels and one
                            // otherwise. With address 1, channel 3 on an 8-channel module gives
                            // "@01DAC3", and channel 18 on a 24-channel module gives "@01DAC12".
                            if (io.module.aiCh > 0x10)
                            {
                                str = string.Format("@{0:X2}DAC{1:X2}", io.netAddress, chIndex);
                            }
                            else
                            {
                                str = string.Format("@{0:X2}DAC{1:X1}", io.netAddress, chIndex);
                            }
                        }
                        p.cmd = str;
                        if (io.hasOfflineCmdList && !io.module.remote8K)
                        {
                            int index = -1;
                            // The saved entry gets code "40" (Convert.ToByte('@') is 0x40) and the
                            // text after "@AA", such as "DAC3". A negative index after SetCmd
                            // gives 15.
                            string cmd = str.Substring(3);
                            io.SetCmd(ref index, string.Format("{0:X2}", Convert.ToByte(str[0])), "CH" + chIndex.ToString() + "_ALARM_MODE", cmd, ref str2);
                            if (index < 0)
                            {
                                num3 = 15;
                            }
                            else
                            {
                                num3 = 0;
                            }
                        }
                        // Offline, only the command list changes. str2 is empty unless SetCmd
                        // fills it, and an empty reply is not checked offline.
                        if (!io.isOffline)
                        {
                            num3 = io.doDCONCmd(p, ref num, p.cmd, ref str2, ref num2);
                        }
                        if (num3 == 0)
                        {
                            p.responseTime = num2;
                            p.rec = str2;
                            if (((str2.Length > 0) || !io.isOffline) && (str2[0] != '!'))
                            {
                                num3 = 12;
                            }
                        }
                    }
                    break;

                case 1:
                case 2:
                case 3:
                    {
                        p.cmdType = 11;
                        p.cmdName = Var.CHStr(chIndex) + "AI_ALARM_ENABLE_STATUS";
                        // The coil defaults to 320 + chIndex, so chIndex 2 gives 322; GetModbus
                        // may replace it.
                        ushort mbmapAddr = (ushort) (320 + chIndex);
                        ushort modbusMappingAddr = 0;
                        string descr = string.Empty;
                        if (!ModbusTable.GetModbus(io, p, ref modbusMappingAddr, ref mbmapAddr))
                        {
                            Document.TLog(io.module.ID, p.cmdName + " not supported");
                        }
                        // The write of false (off) happens even when the table lookup failed,
                        // using the default coil, and its status is returned.
                        num3 = ModFun.modWriteSingleCoil(io, ref p, mbmapAddr, false);
                        break;
                    }
                default:
                    num3 = 13;
                    break;
            }
            return num3;
        }
    }
}
