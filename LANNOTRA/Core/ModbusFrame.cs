using System;

namespace LANNOTRA
{
    /// <summary>
    /// Modbus frame helpers: the CRC16 of RTU frames, the LRC of ASCII frames, and the hex text
    /// form ("01 03 00 00 00 02") in which commands and replies are logged.
    /// </summary>
    public static class Modbus
    {
        /// <summary>Modbus function codes.</summary>
        public const byte MODBUS_FC1 = 1;
        public const byte MODBUS_FC2 = 2;
        public const byte MODBUS_FC3 = 3;
        public const byte MODBUS_FC4 = 4;
        public const byte MODBUS_FC5 = 5;
        public const byte MODBUS_FC6 = 6;
        public const byte MODBUS_FC15 = 15;
        public const byte MODBUS_FC16 = 16;
        public const byte MODBUS_FC70 = 70;

        /// <summary>CRC16 (polynomial 0xA001) of the first len bytes, low byte first.</summary>
        public static byte[] CalculateCrc(byte[] buf, int len)
        {
            ushort crc = 0xFFFF;
            for (int i = 0; i < len; i++)
            {
                crc ^= buf[i];
                for (int b = 0; b < 8; b++)
                {
                    crc = (crc & 1) != 0 ? (ushort)((crc >> 1) ^ 0xA001) : (ushort)(crc >> 1);
                }
            }
            return new byte[] { (byte)(crc & 0xFF), (byte)(crc >> 8) };
        }

        /// <summary>LRC of a Modbus ASCII frame: the two's complement of the byte sum.</summary>
        public static byte CalculateLrc(byte[] buf)
        {
            byte sum = 0;
            foreach (byte b in buf)
            {
                sum += b;
            }
            return (byte)(-sum);
        }

        /// <summary>Hex tokens separated by ' ', '=', '_', '+' or '-' to bytes.</summary>
        public static byte[] ModbusStrToByte(String cmdString)
        {
            String[] tokens = cmdString.Split(new char[] { '=', ' ', '_', '+', '-' }, StringSplitOptions.RemoveEmptyEntries);
            byte[] result = new byte[tokens.Length];
            int count = 0;
            foreach (String token in tokens)
            {
                if (Var.IsNumeric(token))
                {
                    result[count++] = Convert.ToByte(token, 16);
                }
            }
            Array.Resize(ref result, count);
            return result;
        }

        /// <summary>Modbus modes for GetModbusResponseLength, and the private function code whose reply length the request does not tell.</summary>
        public const byte MOD_RTU = 0, MOD_ASCII = 1, MOD_RS_RONLY = MODBUS_FC70;

        /// <summary>A Modbus ASCII frame (":AAFF...", pairs of hex digits) to bytes, without the colon.</summary>
        public static byte[] ModbusASCIIToByte(String cmdString)
        {
            String s = cmdString.Trim().TrimStart(':');
            byte[] result = new byte[s.Length / 2];
            for (int i = 0; i < result.Length; i++) result[i] = Convert.ToByte(s.Substring(2 * i, 2), 16);
            return result;
        }

        /// <summary>The length of the reply to a request: bytes with CRC for RTU, characters with ':' and LRC for ASCII.</summary>
        public static int GetModbusResponseLength(byte mode, byte[] cmd)
        {
            int count = cmd.Length >= 6 ? (cmd[4] << 8) + cmd[5] : 0;
            int len = 6;
            if (cmd[1] == MODBUS_FC1 || cmd[1] == MODBUS_FC2) len = 3 + (count + 7) / 8;
            else if (cmd[1] == MODBUS_FC3 || cmd[1] == MODBUS_FC4) len = 3 + 2 * count;
            return mode == MOD_RTU ? len + 2 : 1 + 2 * (len + 1);
        }

        /// <summary>The first len bytes as hex tokens separated by spaces.</summary>
        public static String ModbusByteToStr(byte[] buf, int len)
        {
            String[] tokens = new String[Math.Max(0, Math.Min(len, buf.Length))];
            for (int i = 0; i < tokens.Length; i++)
            {
                tokens[i] = String.Format("{0:X2}", buf[i]);
            }
            return String.Join(" ", tokens);
        }

        /// <summary>A logged RTU reply without its two CRC tokens.</summary>
        public static String TrimModbusCRC(CIO io, String rec)
        {
            String[] tokens = rec.Trim().Split(' ');
            if (tokens.Length <= 2)
            {
                return rec;
            }
            return String.Join(" ", tokens, 0, tokens.Length - 2);
        }
    }

    /// <summary>
    /// The protocol helpers that the protocol classes call as Protocol.X: the Modbus text and
    /// byte forms, and a value split into bits.
    /// </summary>
    public static partial class Protocol
    {
        public static byte[] ModbusStrToByte(String cmdString)
        {
            return Modbus.ModbusStrToByte(cmdString);
        }

        public static String ModbusByteToStr(byte[] buf, int len)
        {
            return Modbus.ModbusByteToStr(buf, len);
        }

        /// <summary>Bit i of value to bitArr[i], for the first bitCount bits.</summary>
        public static void toBinary(uint value, int bitCount, byte[] bitArr)
        {
            for (int i = 0; i < bitCount && i < bitArr.Length; i++)
            {
                bitArr[i] = (byte)((value >> i) & 1);
            }
        }
    }
}
