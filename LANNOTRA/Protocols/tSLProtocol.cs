/*
 * Reads and writes a stack light's digital-input settings through ModFun register calls: the
 * filter time, the change interval, the change count, and per-item combinatorial codes and trigger
 * times. Each method labels the CmdDebug record with a command type and name, then issues one read
 * or write at a fixed or index-derived register address. It returns that call's status, and the
 * callers treat 0 as success. Four getters also pass formatted text to io.UpdateDescr under the
 * command name.
 */
namespace LANNOTRA
{
    public static class tSLProtocol
    {
        //***************************-DI
        // DI filter value(0 ~ 65535)
        public static short GetStackLightDI_Filter(CIO io, ref CmdDebug p, ref short filter)
        {
            const int B_NUM = 1;
            short result = 0;

            // Type 10 marks the single-register reads here and type 11 the writes.
            p.cmdType = 10;
            p.cmdName = "DI_FILTER";
            ushort txLen = 3;
            ushort regAddr = 0x00C9;
            string data = string.Empty;
            ushort regValue = 0x0000;
            // The 16-bit register is cast to short, so raw values above 32767 come back negative,
            // e.g. 40000 becomes -25536.
            result = ModFun.modReadInt(io, ref p, txLen, regAddr, ref regValue);
            if (result == 0)
            {
                filter = (short)regValue;
            }
            // This runs even when the read fails, so the description then shows whatever filter
            // held on entry.
            string str = filter.ToString() + "ms";
            io.UpdateDescr(ref io, p.cmdName, str);

            return result;
        }
        // DI filter value(0 ~ 65535)
        public static short SetStackLightDI_Filter(CIO io, ref CmdDebug p, short filter)
        {
            const int B_NUM = 1;
            short result = 0;

            p.cmdType = 11;
            p.cmdName = "DI_FILTER";
            ushort txLen = 6;
            ushort regAddr = 0x0C9;
            string data = string.Empty;

            // The short keeps the full 16-bit pattern, so a register value above 32767 is passed
            // as its negative short equivalent.
            result = ModFun.modWriteInt(io, ref p, regAddr, filter);
            return result;
        }

        // DI change interval, unit(0 - 65,535)ms
        public static short GetStackLightDI_ChangeInterval(CIO io, ref CmdDebug p, ref short interval)
        {
            const int B_NUM = 1;
            short result = 0;
            p.cmdType = 10;
            p.cmdName = "CHANGE_INTERVAL";
            ushort txLen = 3;
            ushort regAddr = 0x0120;
            string data = string.Empty;
            ushort regValue = 0x0000;
            result = ModFun.modReadInt(io, ref p, txLen, regAddr, ref regValue);
            // Unlike the filter getter, the description is only refreshed after a successful read.
            if (result == 0)
            {
                interval = (short)regValue;
                string str = interval.ToString() + "ms";
                io.UpdateDescr(ref io, p.cmdName, str);
            }
            return result;
        }
        // DI change interval, unit(0 - 65,535)ms
        public static short SetStackLightDI_ChangeInterval(CIO io, ref CmdDebug p, short interval)
        {
            const int B_NUM = 1;
            short result = 0;
            p.cmdType = 11;
            p.cmdName = "CHANGE_INTERVAL";
            ushort txLen = 6;
            ushort regAddr = 0x0120;
            string data = string.Empty;

            result = ModFun.modWriteInt(io, ref p, regAddr, interval);
            return result;
        }
        // DI change count(1 // 4,294,967,295)
        public static short GetStackLightDI_ChangeCount(CIO io, ref CmdDebug p, ref int cnt)
        {
            const int B_NUM = 1;
            short result = 0;
            p.cmdType = 10;
            p.cmdName = "CHANGE_COUNT";
            ushort txLen = 3;
            ushort regAddr = 0x121;
            string data = string.Empty;
            ushort regValue = 0x0000;
            result = ModFun.modReadInt(io, ref p, txLen, regAddr, ref regValue);
            if (result == 0)
            {
                // cnt receives a single 16-bit register value, so it lies in 0..65535.
                cnt = regValue;
            }
            string str = cnt.ToString();
            io.UpdateDescr(ref io, p.cmdName, str);
            return result;
        }
        // DI change count(1 // 4,294,967,295)
        public static short SetStackLightDI_ChangeCount(CIO io, ref CmdDebug p, int cnt)
        {
            const int B_NUM = 1;
            short result = 0;
            p.cmdType = 11;
            p.cmdName = "CHANGE_COUNT";
            ushort txLen = 6;
            ushort regAddr = 0x121;
            string data = string.Empty;

            // The cast keeps only the low 16 bits, e.g. 70000 is sent as 4464.
            result = ModFun.modWriteInt(io, ref p, regAddr, (short)cnt);
            return result;
        }
        // DI combinatorial 
        public static short GetStackLight_CombinatorialCode(CIO io, ref CmdDebug p,
            short itemIndex, ref ushort code)
        {
            const int B_NUM = 1;
            short result = 0;

            p.cmdType = 10;
            p.cmdName = "COMBINATORIAL";
            ushort txLen = 4;
            // Codes occupy one register per item starting at 290, so itemIndex 3 reads register
            // 293.
            ushort regAddr = (ushort)(itemIndex + 290);
            string data = string.Empty;
            ushort regValue = 0x0000;
            result = ModFun.modReadInt(io, ref p, txLen, regAddr, ref regValue);
            if (result == 0)
            {
                code = regValue;
            }

            // Shown as four hex digits plus "h", e.g. 0x00A5 becomes "00A5h".
            string str = code.ToString("X4") + "h";
            io.UpdateDescr(ref io, p.cmdName, str);
            return result;
        }
        // DI combinatorial trigger time.
        public static short GetStackLight_CombinatorialTime(CIO io, ref CmdDebug p,
            short itemIndex, ref uint time)
        {
            const int B_NUM = 1;
            short result = 0;

            // -1 sets this read apart from the type 10 and 11 commands above.
            p.cmdType = -1;
            p.cmdName = "COMBINATORIALTIME";

            ushort txLen = 4;
            ushort regAddr = (ushort)(itemIndex * 2 + 6);
            string data = string.Empty;
            ushort[] regValue = new ushort[2];
            // Each item spans two registers, and the base depends on the module's DI channel
            // count: item 2 maps to 10 with 4 channels and to 12 otherwise.
            if (io.module.diCh == 4)
            {
                regAddr = (ushort)(itemIndex * 2 + 6);
            }
            else
            {
                regAddr = (ushort)(itemIndex * 2 + 8);
            }
            // The result goes straight into the caller's time, and no description is updated.
            result = ModFun.modReadLong(io, ref p, txLen, regAddr, ref time, false);
            return result;
        }
        public static short SetStackLight_CombinatorialCode(CIO io, ref CmdDebug p,
            short itemIndex, ushort code)
        {
            const int B_NUM = 1;
            short result = 0;
            short INITPARM = 0;
            short startItem = 0;

            p.cmdType = 11;
            p.cmdName = "CHANGE_COUNT";
            ushort txLen = 6;
            // Uses the same 290-based mapping as the getter, so a given itemIndex reads and writes
            // the same register.
            ushort regAddr = (ushort)(itemIndex + 290);
            string data = string.Empty;

            result = ModFun.modWriteInt(io, ref p, regAddr, (short)code);
            return result;
        }
    }
}
