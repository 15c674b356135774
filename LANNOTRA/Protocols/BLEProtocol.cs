/*
 * Reads and writes the device's BLE settings as 16-bit registers at addresses 0x260 to 0x26E
 * through ModFun. Each method first stamps the caller's CmdDebug with a command type (10 for
 * reads, 11 for writes) and a command name. It then makes one ModFun call and returns that call's
 * status code. A nonzero status is returned at once, so the ref output keeps whatever value the
 * caller passed in. The MAC and RSSI reads use function code 4 and the other reads use 3, while
 * the write calls take no function code.
 */
namespace LANNOTRA
{
    using System;

    public static class BLEProtocol
    {
        public static short GetBLE_Master_MAC(CIO io, ref CmdDebug p, ref string macStr)
        {
            short num = 0;
            p.cmdType = 10;
            p.cmdName = "BLE_MASTER_MAC";
            ushort function = 4;
            ushort address = 0x260;
            ushort[] dest = new ushort[3];
            // Three registers cover the six MAC bytes at 0x260 to 0x262. This is the same block
            // whose first address RefreshBLE_Master writes to.
            num = ModFun.modReadRegisters(io, ref p, function, address, 3, dest);
            if (num != 0)
            {
                return num;
            }
            // Each register gives its high byte, then its low byte. Registers 0x1A2B, 0x3C4D and
            // 0x5E6F produce "1A:2B:3C:4D:5E:6F".
            macStr = string.Format("{0:X2}:{1:X2}:{2:X2}:{3:X2}:{4:X2}:{5:X2}", new object[] { (dest[0] >> 8) & 0xff, dest[0] & 0xff, (dest[1] >> 8) & 0xff, dest[1] & 0xff, (dest[2] >> 8) & 0xff, dest[2] & 0xff });
            return num;
        }

        public static short GetBLE_Password(CIO io, ref CmdDebug p, ref string pwd)
        {
            short num = 0;
            p.cmdType = 10;
            p.cmdName = "WIFI_PASSWORD";
            ushort function = 3;
            ushort address = 0x267;
            short len = 3;
            ushort[] dest = new ushort[3];
            string str = string.Empty;
            string str2 = string.Empty;
            byte[] destinationArray = new byte[len * 2];
            num = ModFun.modReadRegisters(io, ref p, function, address, len, dest);
            if (num != 0)
            {
                return num;
            }
            byte[] buffer2 = new byte[6];
            // BlockCopy copies the registers' raw bytes in the host's memory order. On a
            // little-endian machine, each register's low byte therefore lands at the even index.
            Buffer.BlockCopy(dest, 0, buffer2, 0, 6);
            // The output is cleared only after a successful read, so a failed read leaves pwd as
            // the caller passed it.
            pwd = string.Empty;
            for (int i = 0; i < 6; i++)
            {
                // str holds the even-index byte of the current pair. Clearing it at the start of
                // each pair stops a zero even byte from carrying the previous pair's character
                // forward.
                if ((i % 2) == 0)
                {
                    str = string.Empty;
                }
                if (buffer2[i] != 0)
                {
                    // At the odd index the pair is emitted as high byte then low byte. For
                    // register 0x4142 the buffer holds 42,41 and "AB" is produced. If a pair's odd
                    // byte is zero, its character is dropped.
                    if ((i % 2) == 1)
                    {
                        str2 = Convert.ToChar(buffer2[i]).ToString();
                        pwd = pwd + str2 + str;
                    }
                    else
                    {
                        str = Convert.ToChar(buffer2[i]).ToString();
                    }
                }
            }
            return num;
        }

        public static short GetBLE_Device_MAC(CIO io, ref CmdDebug p, ref string macStr)
        {
            short num = 0;
            p.cmdType = 10;
            p.cmdName = "BLE_DEVICE_MAC";
            ushort function = 4;
            ushort address = 0x264;
            ushort[] dest = new ushort[3];
            // Reads 0x264 to 0x266 and formats them the same way as the master MAC.
            num = ModFun.modReadRegisters(io, ref p, function, address, 3, dest);
            if (num != 0)
            {
                return num;
            }
            macStr = string.Format("{0:X2}:{1:X2}:{2:X2}:{3:X2}:{4:X2}:{5:X2}", new object[] { (dest[0] >> 8) & 0xff, dest[0] & 0xff, (dest[1] >> 8) & 0xff, dest[1] & 0xff, (dest[2] >> 8) & 0xff, dest[2] & 0xff });
            return num;
        }

        public static short GetBLE_EnableStatus(CIO io, ref CmdDebug p, ref short status)
        {
            short num = 0;
            p.cmdType = 10;
            p.cmdName = "BLE_PWD_ENSTATUS";
            ushort function = 3;
            ushort address = 0x26a;
            ushort num3 = 0;
            num = ModFun.modReadInt(io, ref p, function, address, ref num3);
            if (num != 0)
            {
                return num;
            }
            // The cast keeps the bit pattern, so a register value above 0x7FFF comes out negative.
            status = (short) num3;
            return num;
        }

        public static short GetBLE_FR_Power(CIO io, ref CmdDebug p, ref short pw)
        {
            short num = 0;
            p.cmdType = 10;
            p.cmdName = "BLE_RF_POWER";
            ushort function = 3;
            ushort address = 0x26d;
            ushort num3 = 0;
            num = ModFun.modReadInt(io, ref p, function, address, ref num3);
            if (num != 0)
            {
                return num;
            }
            pw = (short) num3;
            return num;
        }

        public static short GetBLE_Group_Num(CIO io, ref CmdDebug p, ref short num)
        {
            short num2 = 0;
            p.cmdType = 10;
            p.cmdName = "BLE_GROUP_NUM";
            ushort function = 3;
            ushort address = 0x26c;
            ushort num4 = 0;
            num2 = ModFun.modReadInt(io, ref p, function, address, ref num4);
            if (num2 != 0)
            {
                return num2;
            }
            num = (short) num4;
            return num2;
        }

        public static short GetBLE_Device_Num(CIO io, ref CmdDebug p, ref short num)
        {
            short num2 = 0;
            p.cmdType = 10;
            p.cmdName = "BLE_DEVICE_NUM";
            ushort function = 3;
            ushort address = 0x26b;
            ushort num4 = 0;
            num2 = ModFun.modReadInt(io, ref p, function, address, ref num4);
            if (num2 != 0)
            {
                return num2;
            }
            num = (short) num4;
            return num2;
        }

        public static short GetBLE_RSSI(CIO io, ref CmdDebug p, ref short rssi)
        {
            short num = 0;
            p.cmdType = 10;
            p.cmdName = "BLE_RSSI";
            ushort function = 4;
            ushort address = 0x263;
            ushort num3 = 0;
            num = ModFun.modReadInt(io, ref p, function, address, ref num3);
            if (num != 0)
            {
                return num;
            }
            // RSSI is read as a signed value. A register of 0xFFC4 becomes -60.
            rssi = (short) num3;
            return num;
        }

        public static short RefreshBLE_Master(CIO io, ref CmdDebug p)
        {
            short num = 0;
            p.cmdType = 11;
            p.cmdName = "REFRESH_BLE_MASTER";
            ushort address = 0x260;
            // Writes 1 to 0x260, the first register of the master MAC block that GetBLE_Master_MAC
            // reads with function code 4.
            num = ModFun.modWriteInt(io, ref p, address, 1);
            return num;
        }

        public static short SetBLE_Device_Num(CIO io, ref CmdDebug p, short num)
        {
            short num2 = 0;
            p.cmdType = 11;
            p.cmdName = "BLE_DEVICE_NUM";
            ushort address = 0x26b;
            // Only the upper limit of 999 is applied. Zero and negative values are written
            // unchanged.
            if (num > 0x3e7)
            {
                num = 0x3e7;
            }
            num2 = ModFun.modWriteInt(io, ref p, address, num);
            return num2;
        }

        public static short SetBLE_Device_Password(CIO io, ref CmdDebug p, string pwd)
        {
            short num = 0;
            p.cmdType = 11;
            p.cmdName = "BLE_PASSWORD";
            ushort address = 0x267;
            ushort[] numArray = new ushort[3];
            // A password longer than six characters is refused with status 4 before anything is
            // sent. A null pwd throws here.
            if (pwd.Length > 6)
            {
                return 4;
            }
            // Characters are packed two per register, with the even-index character in the high
            // byte. "ABC" gives 0x4142, 0x4300, 0x0000. Convert.ToByte throws for any character
            // above 255.
            for (int i = 0; i < pwd.Length; i++)
            {
                if ((i % 2) == 0)
                {
                    numArray[i / 2] = (ushort) (Convert.ToByte(pwd[i]) << 8);
                }
                else
                {
                    numArray[i / 2] = (ushort) (numArray[i / 2] | Convert.ToByte(pwd[i]));
                }
            }
            // All three registers are always written. Slots left unused by a short password stay
            // zero, which lets GetBLE_Password drop them on read-back.
            num = ModFun.modWriteRegisters(io, ref p, address, 3, numArray);
            return num;
        }
        public static short SetBLE_EnableStatus(CIO io, ref CmdDebug p, short status)
        {
            short num = 0;
            p.cmdType = 11;
            p.cmdName = "BLE_PWD_ENSTATUS";
            ushort address = 0x26a;
            // The status is written exactly as given, with no range check.
            num = ModFun.modWriteInt(io, ref p, address, status);
            return num;
        }

        public static short SetBLE_FR_Power(CIO io, ref CmdDebug p, short pw)
        {
            short num = 0;
            p.cmdType = 11;
            p.cmdName = "BLE_RF_POWER";
            ushort address = 0x26d;
            // The RF power is capped at 8. Lower and negative values pass through unchanged.
            if (pw > 8)
            {
                pw = 8;
            }
            num = ModFun.modWriteInt(io, ref p, address, pw);
            return num;
        }

        public static short SetBLE_Group_Num(CIO io, ref CmdDebug p, short num)
        {
            short num2 = 0;
            p.cmdType = 11;
            p.cmdName = "BLE_GROUP_NUM";
            ushort address = 0x26c;
            // The group number is capped at 99, with no lower limit.
            if (num > 0x63)
            {
                num = 0x63;
            }
            num2 = ModFun.modWriteInt(io, ref p, address, num);
            return num2;
        }

        public static short UpdateBLE_Config(CIO io, ref CmdDebug p)
        {
            short num = 0;
            p.cmdType = 11;
            p.cmdName = "REFRESH_BLE_MASTER";
            ushort address = 0x26e;
            // Writes 1 to 0x26E, one past the RF power register and the highest address this class
            // uses.
            num = ModFun.modWriteInt(io, ref p, address, 1);
            return num;
        }
    }
}
