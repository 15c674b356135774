/*
 * Reads and writes SOE settings and state over Modbus: a power/date-time reset status word, the
 * module clock, DI state and DI event bits, the DI event edge selection and per-channel event
 * timestamps. Each method stamps p with a command name and asks ModbusTable.GetModbus for the
 * register. On a miss it logs "not supported" but still performs the transfer with whatever
 * startAddr and regCount then hold. Reads pass startAddr and regCount to ModFun, while writes pass
 * only regCount as the target. Byte pairs are unpacked high byte first, and clock values share one
 * four-register layout between the getter, the setter and the event-time reader.
 */
using System;

namespace LANNOTRA
{
    /// <summary>
    /// Holds no state; every method works only through the CIO and CmdDebug passed in and returns
    /// the status from ModFun.
    /// </summary>
    public static class SOEProtocol
    {
        /// <summary>
        /// Reads one register and splits it: the high byte goes to pwer and the low byte to date,
        /// so 0x0102 gives 1 and 2. Both outputs keep their values if the read fails.
        /// </summary>
        public static short Read_SOE_Power_DateTime_Reset_Status(CIO io, ref CmdDebug p
            , ref UInt16 pwer, ref UInt16 date)
        {
            short ret = 0;
            string cmd = string.Empty;
            string rec = string.Empty;

            p.cmdType = -1;
            p.cmdName = "POWER_DATETIME_RESET_STATUS";

            ushort startAddr = 6;
            ushort regCount = 0;
            string mfunCode = string.Empty;

            // On a miss only a log line is written; the read below still runs with the defaults 6
            // and 0.
            if (!ModbusTable.GetModbus(io, p, ref startAddr, ref regCount))
            {
                Document.TLog(io.module.ID, p.cmdName + " not supported");
            }

            UInt16 tempValue = 0;
            ret = ModFun.modReadInt(io, ref p, startAddr, regCount, ref tempValue);
            if (ret == ComStatus.Success)
            {
                pwer = (UInt16)((tempValue >> 8) & 0xff);
                date = (UInt16)(tempValue & 0xff);
                ret = ComStatus.Success;
            }

            return ret;
        }

        /// <summary>
        /// Reads four registers. Register 0 holds the year, reduced to two decimal digits by % 100.
        /// Register 1 holds month (high byte) and day (low byte), register 2 hour and minute the
        /// same way, and register 3 seconds times 1000 plus milliseconds.
        /// </summary>
        public static short Get_SOE_DateTime(CIO io, ref CmdDebug p
            , ref UInt16 year, ref UInt16 month, ref UInt16 day, ref UInt16 hour
            , ref UInt16 minute, ref UInt16 sec, ref UInt16 ms)
        {
            short ret = 0;
            string cmd = string.Empty;
            string rec = string.Empty;

            p.cmdType = -1;
            p.cmdName = "SOE_DATETIME";

            ushort startAddr = 6;
            ushort regCount = 0;
            string mfunCode = string.Empty;

            if (!ModbusTable.GetModbus(io, p, ref startAddr, ref regCount))
            {
                Document.TLog(io.module.ID, p.cmdName + " not supported");
            }

            UInt16[] tempValue = new UInt16[4] { 0, 0, 0, 0 };
            ret = ModFun.modReadRegisters(io, ref p, startAddr, regCount, 4, tempValue);
            if (ret == ComStatus.Success)
            {
                year = (UInt16)(tempValue[0] % 100);
                month = (UInt16)((tempValue[1] >> 8) & 0xff);
                day = (UInt16)(tempValue[1] & 0xff);
                // A register value of 0x0A1E gives hour 10 and minute 30.
                hour = (UInt16)((tempValue[2] >> 8) & 0xff);
                minute = (UInt16)(tempValue[2] & 0xff);
                // A value of 12345 gives 12 s and 345 ms; the 16-bit register caps this at 65 s
                // 535 ms.
                sec = (UInt16)(tempValue[3] / 1000);
                ms = (UInt16)(tempValue[3] % 1000);
                ret = ComStatus.Success;
            }

            return ret;
        }

        /// <summary>
        /// Packs the clock into the same four-register layout Get_SOE_DateTime reads, and writes it
        /// with modWriteRegisters at regCount.
        /// </summary>
        public static short Set_SOE_DateTime(CIO io, ref CmdDebug p
            , UInt16 year, UInt16 month, UInt16 day, UInt16 hour
            , UInt16 minute, UInt16 sec, UInt16 ms)
        {
            short ret = 0;
            string cmd = string.Empty;
            string rec = string.Empty;

            p.cmdType = 11;
            p.cmdName = "SOE_DATETIME";

            ushort startAddr = 6;
            ushort regCount = 0;
            string mfunCode = string.Empty;

            if (!ModbusTable.GetModbus(io, p, ref startAddr, ref regCount))
            {
                Document.TLog(io.module.ID, p.cmdName + " not supported");
            }
            UInt16[] tempValue = new UInt16[4] { 0, 0, 0, 0 };
            tempValue[0] = (UInt16)(year % 100);
            // month*256+day puts month in the high byte; a day above 255 would carry into it.
            tempValue[1] = (UInt16)((month * 256) + day);
            tempValue[2] = (UInt16)((hour * 256) + minute);
            // The cast truncates to 16 bits, so the value fits only up to 65535; 59 s and 999 ms
            // give 59999.
            tempValue[3] = (UInt16)((sec * 1000) + ms);

            ret = ModFun.modWriteRegisters(io, ref p, regCount, 4, tempValue);

            if (ret == ComStatus.Success)
            {
                ret = ComStatus.Success;
            }

            return ret;
        }

        /// <summary>
        /// Reads one register and spreads its bits into bitArr. The high byte goes through
        /// Protocol.toBinary into entries 0 to 7 and the low byte into entries 8 to 15, so bitArr
        /// needs at least 16 entries.
        /// </summary>
        public static short Read_SOE_DI_Status(CIO io, ref CmdDebug p, byte[] bitArr)
        {
            short ret = 0;
            string cmd = string.Empty;
            string rec = string.Empty;
            ushort TempValue1 = 0x00;
            ushort TempValue2 = 0x00;

            byte[] arr1 = new byte[8] { 0x00, 0x00, 0x00, 0x00
                ,0x00, 0x00, 0x00,0x00};
            byte[] arr2 = new byte[8] { 0x00, 0x00, 0x00, 0x00
                ,0x00, 0x00, 0x00,0x00};

            p.cmdType = -1;
            p.cmdName = "SOE_DI_STATE";

            ushort startAddr = 6;
            ushort regCount = 0;
            string mfunCode = string.Empty;

            if (!ModbusTable.GetModbus(io, p, ref startAddr, ref regCount))
            {
                Document.TLog(io.module.ID, p.cmdName + " not supported");
            }

            ushort tempValue = 0;
            ret = ModFun.modReadInt(io, ref p, startAddr, regCount, ref tempValue);
            if (ret == ComStatus.Success)
            {
                TempValue1 = (byte)((tempValue >> 8) & 0xff);
                Protocol.toBinary(TempValue1, 8, arr1);
                for (int i = 0; i < 8; i++)
                    bitArr[i] = arr1[i];

                TempValue2 = (byte)(tempValue & 0xff);
                Protocol.toBinary(TempValue2, 8, arr2);
                for (int i = 0; i < 8; i++)
                    bitArr[i + 8] = arr2[i];

                ret = ComStatus.Success;
            }

            return ret;
        }

        /// <summary>
        /// Uses the same register-to-bits layout as Read_SOE_DI_Status, under the name
        /// SOE_DI_EVENT.
        /// </summary>
        public static short Read_SOE_DIEvent_Status(CIO io, ref CmdDebug p, byte[] bitArr)
        {
            short ret = 0;
            string cmd = string.Empty;
            string rec = string.Empty;
            ushort TempValue1 = 0x00;
            ushort TempValue2 = 0x00;

            byte[] arr1 = new byte[8] { 0x00, 0x00, 0x00, 0x00
                ,0x00, 0x00, 0x00,0x00};
            byte[] arr2 = new byte[8] { 0x00, 0x00, 0x00, 0x00
                ,0x00, 0x00, 0x00,0x00};

            p.cmdType = -1;
            p.cmdName = "SOE_DI_EVENT";

            ushort startAddr = 6;
            ushort regCount = 0;
            string mfunCode = string.Empty;

            if (!ModbusTable.GetModbus(io, p, ref startAddr, ref regCount))
            {
                Document.TLog(io.module.ID, p.cmdName + " not supported");
            }

            ushort tempValue = 0;
            ret = ModFun.modReadInt(io, ref p, startAddr, regCount, ref tempValue);
            if (ret == ComStatus.Success)
            {
                TempValue1 = (byte)((tempValue >> 8) & 0xff);
                Protocol.toBinary(TempValue1, 8, arr1);
                for (int i = 0; i < 8; i++)
                    bitArr[i] = arr1[i];

                TempValue2 = (byte)(tempValue & 0xff);
                Protocol.toBinary(TempValue2, 8, arr2);
                for (int i = 0; i < 8; i++)
                    bitArr[i + 8] = arr2[i];

                ret = ComStatus.Success;
            }

            return ret;
        }

        /// <summary>
        /// Uses the same layout again, marked as a read with cmdType 10 and named
        /// SOE_DI_EVENT_EDGE, the name the setter also uses.
        /// </summary>
        public static short Get_SOE_DIEvent_EdgeType(CIO io, ref CmdDebug p, byte[] bitArr)
        {
            short ret = 0;
            string cmd = string.Empty;
            string rec = string.Empty;
            ushort TempValue1 = 0x00;
            ushort TempValue2 = 0x00;

            byte[] arr1 = new byte[8] { 0x00, 0x00, 0x00, 0x00
                ,0x00, 0x00, 0x00,0x00};
            byte[] arr2 = new byte[8] { 0x00, 0x00, 0x00, 0x00
                ,0x00, 0x00, 0x00,0x00};

            p.cmdType = 10;
            p.cmdName = "SOE_DI_EVENT_EDGE";

            ushort startAddr = 6;
            ushort regCount = 0;
            string mfunCode = string.Empty;

            if (!ModbusTable.GetModbus(io, p, ref startAddr, ref regCount))
            {
                Document.TLog(io.module.ID, p.cmdName + " not supported");
            }

            ushort tempValue = 0;
            ret = ModFun.modReadInt(io, ref p, startAddr, regCount, ref tempValue);
            if (ret == ComStatus.Success)
            {
                TempValue1 = (byte)((tempValue >> 8) & 0xff);
                Protocol.toBinary(TempValue1, 8, arr1);
                for (int i = 0; i < 8; i++)
                    bitArr[i] = arr1[i];

                TempValue2 = (byte)(tempValue & 0xff);
                Protocol.toBinary(TempValue2, 8, arr2);
                for (int i = 0; i < 8; i++)
                    bitArr[i + 8] = arr2[i];

                ret = ComStatus.Success;
            }

            return ret;
        }

        /// <summary>
        /// Packs bitArr with Utility.BitToLong using io.module.diCh, then swaps the two low bytes
        /// before writing.
        /// </summary>
        public static short Set_SOE_DIEvent_EdgeType(CIO io, ref CmdDebug p, byte[] bitArr)
        {
            short ret = 0;
            string cmd = string.Empty;
            string rec = string.Empty;

            p.cmdType = 11;
            p.cmdName = "SOE_DI_EVENT_EDGE";

            ushort startAddr = 6;
            ushort regCount = 0;
            string mfunCode = string.Empty;

            if (!ModbusTable.GetModbus(io, p, ref startAddr, ref regCount))
            {
                Document.TLog(io.module.ID, p.cmdName + " not supported");
            }

            UInt32 tempValue = Utility.BitToLong(bitArr, io.module.diCh);
            UInt32 TempLow = (tempValue & 0xff);
            UInt32 TempHigh = ((tempValue >> 8) & 0xff);
            // A packed value of 0x0102 becomes 0x0201; anything above bit 15 is dropped.
            tempValue = (TempLow << 8) | TempHigh;

            // The cast to short keeps the bit pattern, so values from 0x8000 up become negative.
            ret = ModFun.modWriteInt(io, ref p, regCount, (short)tempValue);

            if (ret == ComStatus.Success)
            {
                ret = ComStatus.Success;
            }

            return ret;
        }

        /// <summary>
        /// Reads a per-channel event timestamp with the same four-register layout as
        /// Get_SOE_DateTime. The command name is prefixed with Var.CHStr(ch) before the lookup, so
        /// each channel can map to its own register.
        /// </summary>
        public static short Get_SOE_DIEvent_DateTime(CIO io, ref CmdDebug p, short ch
            , ref UInt16 year, ref UInt16 month, ref UInt16 day, ref UInt16 hour
            , ref UInt16 minute, ref UInt16 sec, ref UInt16 ms)
        {
            short ret = 0;
            string cmd = string.Empty;
            string rec = string.Empty;

            p.cmdType = -1;
            p.cmdName = Var.CHStr(ch) + "DI_EVENT_TIME";

            ushort startAddr = 6;
            ushort regCount = 0;
            string mfunCode = string.Empty;

            if (!ModbusTable.GetModbus(io, p, ref startAddr, ref regCount))
            {
                Document.TLog(io.module.ID, p.cmdName + " not supported");
            }

            UInt16[] tempValue = new UInt16[4] { 0, 0, 0, 0 };
            ret = ModFun.modReadRegisters(io, ref p, startAddr, regCount, 4, tempValue);
            if (ret == ComStatus.Success)
            {
                year = (UInt16)(tempValue[0] % 100);
                month = (UInt16)((tempValue[1] >> 8) & 0xff);
                day = (UInt16)(tempValue[1] & 0xff);
                hour = (UInt16)((tempValue[2] >> 8) & 0xff);
                minute = (UInt16)(tempValue[2] & 0xff);
                sec = (UInt16)(tempValue[3] / 1000);
                ms = (UInt16)(tempValue[3] % 1000);
                ret = ComStatus.Success;
            }

            return ret;
        }
    } //end class SOEProtocol
} //end namespace LANNOTRA
