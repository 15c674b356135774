/*
 * Wraps single reads and writes of BLE settings held in device registers. Each method first fills
 * the caller's CmdDebug record with a command type and name, then hands it by reference to a
 * ModFun read or write call. Get methods pass a slot number and copy into their ref output only
 * when the call returns 0, so after a failure the caller's variable keeps its old value. Set
 * methods pass no slot, clamp some inputs to an upper limit and return the ModFun status; the one
 * exception is the password length check. The MAC and password helpers pack or unpack two bytes
 * per 16-bit register.
 */
using System;


namespace LANNOTRA
{
    public static class BLEProtocol
    {
        /// <summary>
        /// Stored in p.cmdType to mark the record as a read; SET_COMMAND marks a write.
        /// </summary>
        private const int GET_COMMAND = 10;
        private const int SET_COMMAND = 11;
        /// <summary>
        /// Status that SetBLE_Device_Password returns instead of a ModFun status when the password
        /// is longer than six characters.
        /// </summary>
        private const int E_DATASIZE = 4;

        /** \brief 查詢 BLE 模組 MAC */
        public static short GetBLE_Master_MAC(CIO io, ref CmdDebug p, ref string macStr)
        {
            short ret = 0;
            //// set up the cmdRecord Object
            p.cmdType = GET_COMMAND; p.cmdName = "BLE_MASTER_MAC";
            // The read starts at register 608 in slot 4 and spans three registers, 608 to 610.
            ushort slotID = 4, modAddr = 608;

            // Three registers carry the six MAC bytes, two per register.
            ushort[] mac = new ushort[3];

            ret = ModFun.modReadRegisters(io, ref p, slotID, modAddr, 3, mac);
            if (ret == 0)
            {
                // Each register is split high byte first, so a register holding 0x1A2B yields
                // "1A:2B" and the three registers give six colon-separated groups. Because mac
                // holds ushorts, shifting right by 8 already leaves at most 0xFF.
                macStr = String.Format("{0:X2}:{1:X2}:{2:X2}:{3:X2}:{4:X2}:{5:X2}",
                                       (mac[0] >> 8),
                                       (mac[0] & 0xFF),
                                       (mac[1] >> 8),
                                       (mac[1] & 0xFF),
                                       (mac[2] >> 8),
                                       (mac[2] & 0xFF));
            }
            return ret;
        }

        /** \brief 刷新 BLE 配置(主站) */
        public static short RefreshBLE_Master(CIO io, ref CmdDebug p)
        {
            short ret = 0;
            //// set up the cmdRecord Object
            p.cmdType = SET_COMMAND; p.cmdName = "REFRESH_BLE_MASTER";
            ushort modAddr = 608;

            ret = ModFun.modWriteInt(io, ref p, modAddr, 1);            
            return ret;
        }

        /** \brief 查詢 BLE RSSI */
        public static short GetBLE_RSSI(CIO io, ref CmdDebug p, ref short rssi)
        {
            short ret = 0;
            //// set up the cmdRecord Object
            p.cmdType = GET_COMMAND; p.cmdName = "BLE_RSSI";
            ushort slotID = 4, modAddr = 611;
            UInt16 rssiByte = 0;
            // The cast to short keeps the 16 bits, so raw values above 32767 come out negative:
            // 65456 becomes -80.
            ret = ModFun.modReadInt(io, ref p, slotID, modAddr, ref rssiByte);
            if (ret == 0)
            {
                rssi = (short)rssiByte;
            }
            return ret;
        }

        /** \brief 查詢從站 BLE 模組 MAC */
        public static short GetBLE_Device_MAC(CIO io, ref CmdDebug p, ref string macStr)
        {
            short ret = 0;
            //// set up the cmdRecord Object
            p.cmdType = GET_COMMAND; p.cmdName = "BLE_DEVICE_MAC";
            ushort slotID = 4, modAddr = 612;
            ushort[] mac = new ushort[3];

            // Reads registers 612 to 614 with the same two-bytes-per-register layout.
            ret = ModFun.modReadRegisters(io, ref p, slotID, modAddr, 3, mac);
            if (ret == 0)
            {
                // The extra & 0xFF masks change nothing for a 16-bit value, so this output matches
                // the master MAC format exactly.
                macStr = String.Format("{0:X2}:{1:X2}:{2:X2}:{3:X2}:{4:X2}:{5:X2}",
                                       (mac[0] >> 8) & 0xFF,
                                       (mac[0] & 0xFF),
                                       (mac[1] >> 8) & 0xFF,
                                       (mac[1] & 0xFF),
                                       (mac[2] >> 8) & 0xFF,
                                       (mac[2] & 0xFF));
            }
            return ret;
        }

        /** \brief 設定 BLE 配對密碼 */
        public static short SetBLE_Device_Password(CIO io, ref CmdDebug p, String pwd)
        {
            short ret = 0;
            //// set up the cmdRecord Object
            p.cmdType = SET_COMMAND; p.cmdName = "BLE_PASSWORD";
            ushort  modAddr = 615;
            // Registers that are not filled stay zero, so a short password is padded with zero
            // bytes and an empty one writes three zero registers.
            ushort[] pwdData = new ushort[3];

            // This check comes before packing so that pwdData[i/2] never goes past the third
            // register; a null pwd throws here.
            if (pwd.Length > 6)
            {
                return E_DATASIZE;
            }

            for (int i = 0; i < pwd.Length; i++ )
            {
                // Even positions go in the high byte and odd positions in the low byte, so "abc"
                // packs to 0x6162, 0x6300, 0x0000. Convert.ToByte throws OverflowException for a
                // character above U+00FF.
                if(i%2 ==0)
                    pwdData[i/2] = (ushort) (Convert.ToByte(pwd[i]) << 8);
                else
                    pwdData[i/2] |= (Convert.ToByte(pwd[i]));
            }

            // All three registers are written whatever the password length.
            ret = ModFun.modWriteRegisters(io, ref p, modAddr, 3, pwdData);
            return ret;
        }

        /** \brief 查詢 BLE 配對密碼 */
        public static short GetBLE_Password(CIO io, ref CmdDebug p, ref String pwd)
        {
            short ret = 0;
            //// set up the cmdRecord Object
            p.cmdType = GET_COMMAND; p.cmdName = "WIFI_PASSWORD";
            ushort slotID = 3, modAddr = 615;
            short regSize = 3;
            UInt16[] pwdData = new UInt16[3];
            string c8 = string.Empty;
            string c16 = string.Empty;

            // Reads registers 615 to 617, the same three that SetBLE_Device_Password writes.
            ret = ModFun.modReadRegisters(io, ref p, slotID, modAddr, regSize, pwdData);
            if (ret == 0)
            {
                byte[] bytePwd = new byte[6];
                // Buffer.BlockCopy copies raw memory, so on a little-endian host each register's
                // low byte comes first: 0x6162, 0x6300 become 62 61 00 63 00 00.
                System.Buffer.BlockCopy(pwdData, 0, bytePwd, 0, 6);

                pwd = string.Empty;
                // The loop undoes that order by holding an even byte in c8 until the odd byte of
                // the same register is appended, then appending c8 after it. The bytes above trace
                // to "ab" and then "c". Zero bytes are skipped, so the padding disappears.
                for (int i = 0; i < 6; i++)
                {
                    if (bytePwd[i] == 0)
                        continue;
                    if (i % 2 == 1)
                    {
                        c16 = Convert.ToChar(bytePwd[i]).ToString();
                        pwd += c16 + c8;
                        c8 = string.Empty;
                    }
                    else
                    {
                        c8 = Convert.ToChar(bytePwd[i]).ToString();
                    }
                }
            }
            return ret;
        }

        /** \brief 查詢 BLE 密碼開關 */
        public static short GetBLE_EnableStatus(CIO io, ref CmdDebug p, ref short status)
        {
            short ret = 0;
            //// set up the cmdRecord Object
            p.cmdType = GET_COMMAND; p.cmdName = "BLE_PWD_ENSTATUS";
            ushort slotID = 3, modAddr = 618;
            UInt16 tempStatus = 0;
            ret = ModFun.modReadInt(io, ref p, slotID, modAddr, ref tempStatus);
            if (ret == 0)
            {
                status = (short)tempStatus;
            }
            return ret;
        }

        /** \brief 設定 BLE 密碼開關 */
        public static short SetBLE_EnableStatus(CIO io, ref CmdDebug p, short status)
        {
            short ret = 0;
            //// set up the cmdRecord Object
            p.cmdType = SET_COMMAND; p.cmdName = "BLE_PWD_ENSTATUS";
            ushort modAddr = 618;

            // status is written as given, with no range check.
            ret = ModFun.modWriteInt(io, ref p, modAddr, status);
            return ret;
        }

        /** \brief 查詢 BLE 模組使用數量 */
        public static short GetBLE_Device_Num(CIO io, ref CmdDebug p, ref short num)
        {
            short ret = 0;
            //// set up the cmdRecord Object
            p.cmdType = GET_COMMAND; p.cmdName = "BLE_DEVICE_NUM";
            ushort slotID = 3, modAddr = 619;
            UInt16 tempNum = 0;
            ret = ModFun.modReadInt(io, ref p, slotID, modAddr, ref tempNum);
            if (ret == 0)
            {
                num = (short)tempNum;
            }
            return ret;
        }

        /** \brief 設定 BLE 模組使用數量 */
        public static short SetBLE_Device_Num(CIO io, ref CmdDebug p, short num)
        {
            short ret = 0;
            //// set up the cmdRecord Object
            p.cmdType = SET_COMMAND; p.cmdName = "BLE_DEVICE_NUM";
            ushort modAddr = 619;

            // Only values above 999 are lowered, to 999; negative values are written unchanged.
            if (num > 999)
            {
                num = 999;
            }
            
            ret = ModFun.modWriteInt(io, ref p, modAddr, num);
            return ret;
        }

        /** \brief 查詢從站群組數量 */
        public static short GetBLE_Group_Num(CIO io, ref CmdDebug p, ref short num)
        {
            short ret = 0;
            //// set up the cmdRecord Object
            p.cmdType = GET_COMMAND; p.cmdName = "BLE_GROUP_NUM";
            ushort slotID = 3, modAddr = 620;
            UInt16 tempNum = 0;
            ret = ModFun.modReadInt(io, ref p, slotID, modAddr, ref tempNum);
            if (ret == 0)
            {
                num = (short)tempNum;
            }
            return ret;
        }

        /** \brief 設定從站群組數量 */
        public static short SetBLE_Group_Num(CIO io, ref CmdDebug p, short num)
        {
            short ret = 0;
            //// set up the cmdRecord Object
            p.cmdType = SET_COMMAND; p.cmdName = "BLE_GROUP_NUM";
            ushort modAddr = 620;

            // This is an upper cap only: 150 is written as 99, while negatives pass through.
            if (num > 99)
            {
                num = 99;
            }

            ret = ModFun.modWriteInt(io, ref p, modAddr, num);
            return ret;
        }


        /** \brief 查詢 BLE 射頻功率 */
        public static short GetBLE_FR_Power(CIO io, ref CmdDebug p, ref short pw)
        {
            short ret = 0;
            //// set up the cmdRecord Object
            p.cmdType = GET_COMMAND; p.cmdName = "BLE_RF_POWER";
            ushort slotID = 3, modAddr = 621;
            UInt16 powerVal = 0;

            ret = ModFun.modReadInt(io, ref p, slotID, modAddr, ref powerVal);

            if (ret == 0)
            {
                pw = (short)powerVal;
            }
            return ret;
        }

        /** \brief 設定 BLE 射頻功率 */
        public static short SetBLE_FR_Power(CIO io, ref CmdDebug p, short pw)
        {
            short ret = 0;
            //// set up the cmdRecord Object
            p.cmdType = SET_COMMAND; p.cmdName = "BLE_RF_POWER";
            ushort modAddr = 621;

            // Capped at 8 with no lower bound.
            if (pw > 8)
            {
                pw = 8;
            }

            ret = ModFun.modWriteInt(io, ref p, modAddr, pw);
            return ret;
        }

        /** \brief 應用 BLE 配置(主站) */
        public static short UpdateBLE_Config(CIO io, ref CmdDebug p)
        {
            short ret = 0;
            //// set up the cmdRecord Object
            p.cmdType = SET_COMMAND; p.cmdName = "REFRESH_BLE_MASTER";
            // Writes 1 to register 622, whereas RefreshBLE_Master writes 1 to register 608 under
            // the same command name.
            ushort modAddr = 622;

            ret = ModFun.modWriteInt(io, ref p, modAddr, 1);
            return ret;
        }

    }
}
