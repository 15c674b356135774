using System;

namespace LANNOTRA
{
    /// <summary>
    /// Scaling of analog input readings in the two's complement (hex) data format, for
    /// AIProtocol.ReadAI: a count of +32767 is the positive full scale of the channel's input range
    /// and -32768 the negative one. Also the default Modbus register of the AI values (input
    /// registers from 0, read with function 4) for modules whose Modbus table has no entry.
    /// </summary>
    public static partial class Protocol
    {
        /// <summary>Default first register of the AI values (30001 and up).</summary>
        public const ushort AIAddr = 0;

        /// <summary>Modbus function 04, read input registers.</summary>
        public const ushort ModFun4 = 4;

        /// <summary>
        /// The engineering value of a two's complement count for an input range type code: the
        /// count is scaled to the positive full scale of the range (mV, V, mA or °C). mode is the
        /// caller's data format selector and does not change the result. A type code that is not
        /// in the table returns the count itself.
        /// </summary>
        public static float ScaleHexToFloat(CIO io, int mode, short typeCode, short hValue)
        {
            float fullScale = AIFullScale(typeCode);
            if (fullScale == 0)
            {
                return hValue;
            }
            return hValue * fullScale / 32767f;
        }

        /// <summary>The positive full scale of the standard DCON analog input ranges; 0 when unknown.</summary>
        private static float AIFullScale(short typeCode)
        {
            switch (typeCode)
            {
                case 0x00: return 15f;      // ±15 mV
                case 0x01: return 50f;      // ±50 mV
                case 0x02: return 100f;     // ±100 mV
                case 0x03: return 500f;     // ±500 mV
                case 0x04: return 1f;       // ±1 V
                case 0x05: return 2.5f;     // ±2.5 V
                case 0x06: return 20f;      // ±20 mA
                case 0x07: return 20f;      // +4 to +20 mA
                case 0x08: return 10f;      // ±10 V
                case 0x09: return 5f;       // ±5 V
                case 0x0A: return 1f;       // ±1 V
                case 0x0B: return 500f;     // ±500 mV
                case 0x0C: return 150f;     // ±150 mV
                case 0x0D: return 20f;      // ±20 mA
                case 0x0E: return 760f;     // type J thermocouple
                case 0x0F: return 1372f;    // type K
                case 0x10: return 400f;     // type T
                case 0x11: return 1000f;    // type E
                case 0x12: return 1768f;    // type R
                case 0x13: return 1768f;    // type S
                case 0x14: return 1820f;    // type B
                case 0x15: return 1300f;    // type N
                case 0x16: return 2320f;    // type C
                case 0x17: return 800f;     // type L
                case 0x18: return 100f;     // type M
                case 0x19: return 900f;     // type L (DIN 43710)
                case 0x1A: return 20f;      // 0 to +20 mA
                default: return 0f;
            }
        }
    }
}
