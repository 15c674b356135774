/*
 * Reads and writes a module's event-log clock and its digital-input state, event and edge words
 * over Modbus through ModFun, returning 0 on success or the ModFun error code. Each method first
 * stamps p with a command type and name, and ModbusTable.GetModbus uses that name to fill the
 * function code and register address. Five of the readers answer an offline io with zeros and
 * never touch the bus; the edge getter and both setters have no offline branch. Timestamps travel
 * as four registers, and 16-bit state words are spread over a 16-entry bit array, high byte first.
 */
namespace LANNOTRA
{
    /// <summary>
    /// Built from this folder's SOEProtocol.cs (left out of the build), with its error codes as 0
    /// and its command types as Var.CmdType. ModbusTable.GetModbus fills (function code, address).
    ///
    /// Event-log clock and digital-input event helpers. Every method takes funcCode and regAddr from
    /// ModbusTable. A missing entry is only logged, and the access still runs with whatever values
    /// funcCode and regAddr then hold.
    /// </summary>
    public static partial class SOEProtocol
    {
        /// <summary>
        /// Reads one register and splits it into two bytes: the high byte goes to pwer and the low
        /// byte to date, so a word of 0x0102 gives pwer 1 and date 2. When the read fails, pwer and
        /// date keep the values the caller passed in.
        /// </summary>
        public static short Read_SOE_Power_DateTime_Reset_Status(CIO io, ref CmdDebug p, ref ushort pwer, ref ushort date)
        {
            short ret = 0;
            string tmp = string.Empty;
            string val = string.Empty;

            p.cmdType = (short)Var.CmdType.READ;
            p.cmdName = "POWER_DATETIME_RESET_STATUS";

            //before call Modbus or DCON interface, should check is it supported
            ushort regAddr = 0x00;
            ushort funcCode;
            // 0x6 is only the starting value; GetModbus receives funcCode and regAddr by ref and
            // fills them from the table for this command name.
            funcCode = 0x6;

            // The offline test comes before the table lookup, so an offline module produces
            // neither a lookup nor a "not supported" log line.
            if (io.isOffline)
            {
                pwer = (ushort)0;
                date = (ushort)0;
                ret = 0;
                return ret;
            }

            if (!ModbusTable.GetModbus(io, ref p, ref funcCode, ref regAddr))
            {
                Document.TLog(io.module.ID, p.cmdName + " not supported");
            }

            ushort word_tmp = 0;
            ret = ModFun.modReadInt(io, ref p, funcCode, regAddr, ref word_tmp);

            if (ret == 0)
            {
                pwer = (ushort)((word_tmp >> 8) & 0xFF);
                date = (ushort)(word_tmp & 0xFF);

                ret = 0;
            }

            return ret;
        }

        /// <summary>
        /// Reads four consecutive registers and decodes them. Register 0 gives the year modulo 100.
        /// Register 1 holds month in its high byte and day in its low byte, and register 2 holds
        /// hour and minute the same way. Register 3 holds seconds times 1000 plus milliseconds. For
        /// example 0x0307 in register 1 gives month 3 and day 7, and 45250 in register 3 gives sec
        /// 45 and ms 250. On a failed read the outputs stay as passed in.
        /// </summary>
        public static short Get_SOE_DateTime(CIO io, ref CmdDebug p, ref ushort year, ref ushort month, ref ushort day, ref ushort hour, ref ushort minute, ref ushort sec, ref ushort ms)
        {
            short ret = 0;
            string tmp = string.Empty;
            string val = string.Empty;

            p.cmdType = (short)Var.CmdType.READ;
            p.cmdName = "SOE_DATETIME";

            //before call Modbus or DCON interface, should check is it supported
            ushort regAddr = 0x00;
            ushort funcCode;
            funcCode = 0x6;

            if (io.isOffline)
            {
                year = (ushort)0;
                month = (ushort)0;
                day = (ushort)0;
                hour = (ushort)0;
                minute = (ushort)0;
                sec = (ushort)0;
                ms = (ushort)0;
                ret = 0;
                return ret;
            }

            if (!ModbusTable.GetModbus(io, ref p, ref funcCode, ref regAddr))
            {
                Document.TLog(io.module.ID, p.cmdName + " not supported");
            }

            ushort[] data = new ushort[4];
            ret = ModFun.modReadRegisters(io, ref p, funcCode, regAddr, 4, data);

            if (ret == 0)
            {
                // The modulo keeps two digits whatever the register holds, so 2 and 102 both come
                // back as year 2.
                year = (ushort)(data[0] % 100);
                month = (ushort)((data[1] >> 8) & 0xFF);
                day = (ushort)(data[1] & 0xFF);

                hour = (ushort)((data[2] >> 8) & 0xFF);
                minute = (ushort)(data[2] & 0xFF);

                sec = (ushort)(data[3] / 1000);
                ms = (ushort)(data[3] % 1000);

                ret = 0;
            }

            return ret;
        }

        /// <summary>
        /// Packs the reverse of Get_SOE_DateTime's layout into four registers and writes them in
        /// one call, with no offline check. For hour 13 and minute 5, register 2 becomes 13*256+5 =
        /// 3333 (0x0D05); sec 59 and ms 999 give 59999. Each value is cast to ushort, so a result
        /// above 65535, such as sec 66 with ms 0, wraps to 464 instead of failing.
        /// </summary>
        public static short Set_SOE_DateTime(CIO io, ref CmdDebug p, ushort year, ushort month, ushort day, ushort hour, ushort minute, ushort sec, ushort ms)
        {
            short ret = 0;
            string tmp = string.Empty;
            string val = string.Empty;

            p.cmdType = (short)Var.CmdType.SET;
            p.cmdName = "SOE_DATETIME";

            //before call Modbus or DCON interface, should check is it supported
            ushort regAddr = 0x00;
            ushort funcCode;
            funcCode = 0x6;

            if (!ModbusTable.GetModbus(io, ref p, ref funcCode, ref regAddr))
            {
                Document.TLog(io.module.ID, p.cmdName + " not supported");
            }

            ushort[] data = new ushort[4];
            data[0] = (ushort)(year % 100);
            data[1] = (ushort)(month * 256 + day);
            data[2] = (ushort)(hour * 256 + minute);
            data[3] = (ushort)(sec * 1000 + ms);
            // modWriteRegisters takes no function code, so of the two values the table lookup
            // fills, only regAddr reaches this write.
            ret = ModFun.modWriteRegisters(io, ref p, regAddr, 4, data);


            if (ret == 0)
            {
                ret = 0;
            }
            return ret;
        }

        /// <summary>
        /// Reads one word and expands it into bitArr, which must hold at least 16 entries. The high
        /// byte goes through Protocol.toBinary into bitArr[0..7] and the low byte into
        /// bitArr[8..15]. When the read fails, bitArr is left untouched.
        /// </summary>
        public static short Read_SOE_DI_Status(CIO io, ref CmdDebug p, byte[] bitArr)
        {
            short ret = 0;
            string tmp = string.Empty;
            string val = string.Empty;

            ushort hbyte = 0;
            ushort lbyte = 0;
            byte[] hbool = new byte[8];
            byte[] lbool = new byte[8];
            p.cmdType = (short)Var.CmdType.READ;
            p.cmdName = "SOE_DI_STATE";

            //before call Modbus or DCON interface, should check is it supported
            ushort regAddr = 0x00;
            ushort funcCode;
            funcCode = 0x6;

            // Offline, both halves are converted from 0, so the caller still gets the full
            // 16-entry layout a real read would give.
            if (io.isOffline)
            {
                hbyte = 0;
                Protocol.toBinary(hbyte, 8, hbool);
                for (int i = 0; i < 8; i++) { bitArr[i] = hbool[i]; }
                lbyte = 0;
                Protocol.toBinary(lbyte, 8, lbool);
                for (int i = 0; i < 8; i++) { bitArr[i + 8] = lbool[i]; }
                ret = 0;
                return ret;
            }
            if (!ModbusTable.GetModbus(io, ref p, ref funcCode, ref regAddr))
            {
                Document.TLog(io.module.ID, p.cmdName + " not supported");
            }

            ushort word_tmp = 0;
            ret = ModFun.modReadInt(io, ref p, funcCode, regAddr, ref word_tmp);

            if (ret == 0)
            {
                hbyte = (ushort)((word_tmp >> 8) & 0xFF);
                Protocol.toBinary(hbyte, 8, hbool);
                for (int i = 0; i < 8; i++) { bitArr[i] = hbool[i]; }
                lbyte = (ushort)(word_tmp & 0xFF);
                Protocol.toBinary(lbyte, 8, lbool);
                for (int i = 0; i < 8; i++) { bitArr[i + 8] = lbool[i]; }
                ret = 0;
            }

            return ret;
        }

        /// <summary>
        /// Same word layout and bitArr requirement as Read_SOE_DI_Status, but the table lookup runs
        /// under the SOE_DI_EVENT command name.
        /// </summary>
        public static short Read_SOE_DIEvent_Status(CIO io, ref CmdDebug p, byte[] bitArr)
        {
            short ret = 0;
            string tmp = string.Empty;
            string val = string.Empty;

            ushort hbyte = 0;
            ushort lbyte = 0;
            byte[] hbool = new byte[8];
            byte[] lbool = new byte[8];
            p.cmdType = (short)Var.CmdType.READ;
            p.cmdName = "SOE_DI_EVENT";

            //before call Modbus or DCON interface, should check is it supported
            ushort regAddr = 0x00;
            ushort funcCode;
            funcCode = 0x6;

            if (io.isOffline)
            {
                hbyte = 0;
                Protocol.toBinary(hbyte, 8, hbool);
                for (int i = 0; i < 8; i++) { bitArr[i] = hbool[i]; }
                lbyte = 0;
                Protocol.toBinary(lbyte, 8, lbool);
                for (int i = 0; i < 8; i++) { bitArr[i + 8] = lbool[i]; }
                ret = 0;
                return ret;
            }
            if (!ModbusTable.GetModbus(io, ref p, ref funcCode, ref regAddr))
            {
                Document.TLog(io.module.ID, p.cmdName + " not supported");
            }

            ushort word_tmp = 0;
            ret = ModFun.modReadInt(io, ref p, funcCode, regAddr, ref word_tmp);

            if (ret == 0)
            {
                hbyte = (ushort)((word_tmp >> 8) & 0xFF);
                Protocol.toBinary(hbyte, 8, hbool);
                for (int i = 0; i < 8; i++) { bitArr[i] = hbool[i]; }
                lbyte = (ushort)(word_tmp & 0xFF);
                Protocol.toBinary(lbyte, 8, lbool);
                for (int i = 0; i < 8; i++) { bitArr[i + 8] = lbool[i]; }
                ret = 0;
            }

            return ret;
        }

        /// <summary>
        /// Unlike the other readers there is no offline branch, so an offline io still goes to
        /// ModFun; bitArr is filled only when the read succeeds.
        /// </summary>
        public static short Get_SOE_DIEvent_EdgeType(CIO io, ref CmdDebug p, byte[] bitArr)
        {
            short ret = 0;
            string tmp = string.Empty;
            string val = string.Empty;

            ushort hbyte = 0;
            ushort lbyte = 0;
            byte[] hbool = new byte[8];
            byte[] lbool = new byte[8];
            p.cmdType = (short)Var.CmdType.GET;
            p.cmdName = "SOE_DI_EVENT_EDGE";

            //before call Modbus or DCON interface, should check is it supported
            ushort regAddr = 0x00;
            ushort funcCode;
            funcCode = 0x6;

            if (!ModbusTable.GetModbus(io, ref p, ref funcCode, ref regAddr))
            {
                Document.TLog(io.module.ID, p.cmdName + " not supported");
            }

            ushort word_tmp = 0;
            ret = ModFun.modReadInt(io, ref p, funcCode, regAddr, ref word_tmp);

            if (ret == 0)
            {
                hbyte = (ushort)((word_tmp >> 8) & 0xFF);
                Protocol.toBinary(hbyte, 8, hbool);
                for (int i = 0; i < 8; i++) { bitArr[i] = hbool[i]; }
                lbyte = (ushort)(word_tmp & 0xFF);
                Protocol.toBinary(lbyte, 8, lbool);
                for (int i = 0; i < 8; i++) { bitArr[i + 8] = lbool[i]; }
                ret = 0;
            }

            return ret;
        }

        /// <summary>
        /// Builds the edge word from the first io.module.diCh entries of bitArr with
        /// Utility.BitToLong, which puts bitArr[0] in bit 0. It then swaps the two bytes so
        /// bitArr[0..7] land in the high byte, the half the edge getter unpacks into bitArr[0..7].
        /// For example bitArr[0]=1 alone gives bits 0x0001, hbits 0x01 and lbits 0x00, so the word
        /// written is 0x0100. Bits above 15 are dropped by the masks.
        /// </summary>
        public static short Set_SOE_DIEvent_EdgeType(CIO io, ref CmdDebug p, byte[] bitArr)
        {
            short ret = 0;
            string tmp = string.Empty;
            string val = string.Empty;

            p.cmdType = (short)Var.CmdType.SET;
            p.cmdName = "SOE_DI_EVENT_EDGE";

            //before call Modbus or DCON interface, should check is it supported
            ushort regAddr = 0x00;
            ushort funcCode;
            funcCode = 0x6;

            if (!ModbusTable.GetModbus(io, ref p, ref funcCode, ref regAddr))
            {
                Document.TLog(io.module.ID, p.cmdName + " not supported");
            }

            uint bits = Utility.BitToLong(bitArr, io.module.diCh);
            uint hbits = (bits & 0xFF);
            uint lbits = (bits >> 8) & 0xFF;
            bits = ((hbits << 8) | lbits);
            // The word is cast to short for modWriteInt, so a high byte of 0x80 or more is sent as
            // a negative value with the same 16 bits.
            ret = ModFun.modWriteInt(io, ref p, regAddr, (short)bits);

            if (ret == 0)
            {
                ret = 0;
            }

            return ret;
        }

        /// <summary>
        /// Reads one channel's event timestamp with the same four-register decoding as
        /// Get_SOE_DateTime. Because the command name is prefixed with Var.CHStr(ch), the table
        /// lookup, and so the register address, is made per channel.
        /// </summary>
        public static short Get_SOE_DIEvent_DateTime(CIO io, ref CmdDebug p, short ch, ref ushort year, ref ushort month, ref ushort day, ref ushort hour, ref ushort minute, ref ushort sec, ref ushort ms)
        {
            short ret = 0;
            string tmp = string.Empty;
            string val = string.Empty;

            p.cmdType = (short)Var.CmdType.READ;
            p.cmdName = Var.CHStr(ch) + "DI_EVENT_TIME";

            //before call Modbus or DCON interface, should check is it supported
            ushort regAddr = 0x00;
            ushort funcCode;
            funcCode = 0x6;

            if (io.isOffline)
            {
                year = (ushort)0;
                month = (ushort)0;
                day = (ushort)0;
                hour = (ushort)0;
                minute = (ushort)0;
                sec = (ushort)0;
                ms = (ushort)0;
                ret = 0;
                return ret;
            }
            if (!ModbusTable.GetModbus(io, ref p, ref funcCode, ref regAddr))
            {
                Document.TLog(io.module.ID, p.cmdName + " not supported");
            }

            ushort[] data = new ushort[4];
            ret = ModFun.modReadRegisters(io, ref p, funcCode, regAddr, 4, data);

            if (ret == 0)
            {
                year = (ushort)(data[0] % 100);
                month = (ushort)((data[1] >> 8) & 0xFF);
                day = (ushort)(data[1] & 0xFF);

                hour = (ushort)((data[2] >> 8) & 0xFF);
                minute = (ushort)(data[2] & 0xFF);

                sec = (ushort)(data[3] / 1000);
                ms = (ushort)(data[3] % 1000);

                ret = 0;
            }

            return ret;
        }
    }
}
