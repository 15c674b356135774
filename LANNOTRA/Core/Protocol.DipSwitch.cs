using System;

namespace LANNOTRA
{
    /// <summary>
    /// Reading the switches on the module (dipSwCtrl): the DIP switch bits and, on the modules
    /// that have one, the rotary switch. Over Modbus the values come from the module's Modbus
    /// table entries DIP_SWITCH and ROTARY_SWITCH (ModbusTable.GetModbus); over DCON from the
    /// module's switch read command $AAD, whose reply !AA(RRDDDD) gives the rotary value RR and
    /// the switch bits DDDD in hex (the DCON command code is this program's own choice: the
    /// switch command is not part of the DCON command set that the program lists elsewhere).
    /// Both return 0 on success, 12 on a malformed reply, 15 when the module has no switch entry.
    /// </summary>
    public static partial class Protocol
    {
        /// <summary>The switch bits in dipValue (rotary value in bits 12 to 15 where a module has
        /// one) and one entry per switch in dipArr (1 = on).</summary>
        public static short ReadDipSW(CIO io, ref CmdDebug p, ref short dipValue, byte[] dipArr)
        {
            short rotary = 0;
            short bits = 0;
            short ret = ReadSwitches(io, ref p, ref rotary, ref bits);
            if (ret == 0)
            {
                dipValue = bits;
                FillBits((uint)(ushort)bits, dipArr);
            }
            return ret;
        }

        /// <summary>The rotary switch value in rotaryValue, the switch bits in dipValue and one
        /// entry per switch in dipArr (1 = on).</summary>
        public static short ReadLCDipSW(CIO io, ref CmdDebug p, ref short rotaryValue, ref short dipValue, byte[] dipArr)
        {
            short ret = ReadSwitches(io, ref p, ref rotaryValue, ref dipValue);
            if (ret == 0)
            {
                FillBits((uint)(ushort)dipValue, dipArr);
            }
            return ret;
        }

        private static void FillBits(uint value, byte[] arr)
        {
            if (arr == null)
            {
                return;
            }
            for (int i = 0; i < arr.Length && i < 32; i++)
            {
                arr[i] = (byte)((value >> i) & 1);
            }
        }

        private static short ReadSwitches(CIO io, ref CmdDebug p, ref short rotary, ref short bits)
        {
            p.cmdType = CmdDebug.CT_GET;
            if (io.useProtocol < 1)
            {
                p.cmdName = "DIP_SWITCH";
                string rec = string.Empty;
                short ret = DconData(io, ref p, string.Format("${0:X2}D", io.netAddress), ref rec);
                if (ret == 0)
                {
                    if (rec.Length < 6)
                    {
                        return 12;
                    }
                    rotary = Convert.ToInt16(rec.Substring(0, 2), 16);
                    bits = (short)Convert.ToUInt16(rec.Substring(2, 4), 16);
                }
                return ret;
            }
            ushort funCode = 0;
            ushort refAddr = 0;
            ushort value = 0;
            p.cmdName = "DIP_SWITCH";
            if (!ModbusTable.GetModbus(io, ref p, ref funCode, ref refAddr))
            {
                return 15;
            }
            short mret = ModFun.modReadInt(io, ref p, funCode, refAddr, ref value);
            if (mret != 0)
            {
                return mret;
            }
            bits = (short)value;
            p.cmdName = "ROTARY_SWITCH";
            if (ModbusTable.GetModbus(io, ref p, ref funCode, ref refAddr))
            {
                value = 0;
                mret = ModFun.modReadInt(io, ref p, funCode, refAddr, ref value);
                if (mret != 0)
                {
                    return mret;
                }
                rotary = (short)value;
            }
            return 0;
        }
    }
}
