// BLEProtocol: the members that only BLEProtocol.cs, ClientPort.3.cs held,
// merged here because those files repeat the rest of the class and stay out of the build.
using System;
using System.Collections.Generic;
using System.Threading;
using System.Net;
using System.Net.Sockets;
using System.IO;

namespace LANNOTRA
{
    public static partial class BLEProtocol
    {
        /// <summary>
        /// Reads three registers from 0x260 (passed with nID 0x04) and, only on success, turns them
        /// into a colon-separated MAC, high byte of each register first; for example 0x0011,
        /// 0x2233, 0x4455 give 00:11:22:33:44:55.
        /// </summary>
        public static short GetBLE_Master_MAC(CIO io, ref CmdDebug p, ref string macStr)
        {
            short result = 0;
            p.cmdType = CmdDebug.CT_GET;
            p.cmdName = "BLE_MASTER_MAC";
            ushort nID = 0x04;
            ushort nRegAdr = 0x260;
            ushort[] arrayInt = new ushort[3];
            result = ModFun.modReadRegisters(io, ref p, nID, nRegAdr, 3, arrayInt);
            if (result == 0) {
                macStr = string.Format("{0:X2}:{1:X2}:{2:X2}:{3:X2}:{4:X2}:{5:X2}", (arrayInt[0] >> 8) & 0xff, arrayInt[0] & 0xff, (arrayInt[1] >> 8) & 0xff,
                                            arrayInt[1] & 0xff, (arrayInt[2] >> 8) & 0xff, arrayInt[2] & 0xff);
            }
            return result;
        }

        /// <summary>
        /// Writes 1 to register 0x260, the same address the master MAC is read from; the variable
        /// named nID is passed as the register address.
        /// </summary>
        public static short RefreshBLE_Master(CIO io, ref CmdDebug p)
        {
            short result = 0;
            p.cmdType = CmdDebug.CT_SET;
            p.cmdName = "REFRESH_BLE_MASTER";
            ushort nID = 0x260;
            short data = 1;

            result = ModFun.modWriteInt(io, ref p, nID, data);
            return result;
        }

        /// <summary>
        /// Register 0x263 is reinterpreted as signed, so a raw 0xFFC4 becomes -60; rssi keeps its
        /// old value when the read fails.
        /// </summary>
        public static short GetBLE_RSSI(CIO io, ref CmdDebug p, ref short rssi)
        {
            short result = 0;
            p.cmdType = CmdDebug.CT_GET;
            p.cmdName = "BLE_RSSI";
            ushort nID = 0x04;
            ushort nRegAdr = 0x263;
            ushort tempInt = 0;

            result = ModFun.modReadInt(io, ref p, nID, nRegAdr, ref tempInt);
            if (result == 0) {
                rssi = (short)tempInt;
            }
            return result;
        }

        /// <summary>
        /// Same decoding as the master MAC, from the three registers starting at 0x264.
        /// </summary>
        public static short GetBLE_Device_MAC(CIO io, ref CmdDebug p, ref string macStr)
        {
            short result = 0;
            p.cmdType = CmdDebug.CT_GET;
            p.cmdName = "BLE_DEVICE_MAC";
            ushort nID = 0x04;
            ushort nRegAdr = 0x264;
            ushort[] arrayInt = new ushort[3];
            result = ModFun.modReadRegisters(io, ref p, nID, nRegAdr, 3, arrayInt);
            if (result == 0) {
                macStr = string.Format("{0:X2}:{1:X2}:{2:X2}:{3:X2}:{4:X2}:{5:X2}", (arrayInt[0] >> 8) & 0xff, arrayInt[0] & 0xff, (arrayInt[1] >> 8) & 0xff,
                                            arrayInt[1] & 0xff, (arrayInt[2] >> 8) & 0xff, arrayInt[2] & 0xff);
            }
            return result;
        }

        /// <summary>
        /// Packs up to six characters two per register, the even-indexed one in the high byte, and
        /// always writes all three registers, so unused bytes go out as 0; for example abc becomes
        /// 0x6162, 0x6300, 0x0000.
        /// </summary>
        public static short SetBLE_Device_Password(CIO io, ref CmdDebug p, string pwd)
        {
            short result = 0;
            p.cmdType = CmdDebug.CT_SET;
            p.cmdName = "BLE_PASSWORD";
            ushort nRegAdr = 0x267;
            short len = 0;
            ushort[] arrayInt = new ushort[3];

            len = (short)pwd.Length;
            // Checked before anything is written, so an over-long password never reaches the
            // device.
            if (pwd.Length > 6)
                return 4;       //返回内容非法
            // Convert.ToByte throws OverflowException for any character above U+00FF, so such a
            // password ends the call with an exception rather than a status code.
            for (int i = 0; i < pwd.Length; i++) {
                if ((i % 2) == 0)
                    arrayInt[i / 2] = (ushort)(Convert.ToByte(pwd[i]) << 8);
                else
                    arrayInt[i / 2] |= (ushort)Convert.ToByte(pwd[i]);
            }
            result = ModFun.modWriteRegisters(io, ref p, nRegAdr, 3, arrayInt);
            return result;
        }

        /// <summary>
        /// Reads the three registers written by SetBLE_Device_Password (passed with nID 0x03) and
        /// rebuilds the text, skipping zero bytes; pwd is only reset when the read succeeds.
        /// </summary>
        public static short GetBLE_Password(CIO io, ref CmdDebug p, ref string pwd)
        {
            short result = 0;
            p.cmdType = CmdDebug.CT_GET;
            p.cmdName = "WIFI_PASSWORD";
            ushort nID = 0x03;
            ushort nRegAdr = 0x267;
            short nReadLen = 3;
            ushort[] wifiArr = new ushort[3];
            string hResult = string.Empty;
            string lResult = string.Empty;
            Byte[] bufArr = new Byte[nReadLen * 2];

            result = ModFun.modReadRegisters(io, ref p, nID, nRegAdr, nReadLen, wifiArr);
            if (result == 0) {
                Byte[] wifiBytes = new byte[6];
                // BlockCopy copies the registers in machine byte order; on a little-endian host
                // each register yields its low byte first, which is why the loop appends the
                // odd-indexed byte before the held even one.
                Buffer.BlockCopy(wifiArr, 0, wifiBytes, 0, 6);
                pwd = string.Empty;
                // Trace for 0x6162, 0x6300, 0x0000 on little-endian: bytes 62 61 00 63 00 00 give
                // b held, then ab, then abc. A nonzero even byte followed by a zero odd byte stays
                // in hResult until the next odd byte is appended, or is dropped at the end.
                for (int i = 0; i < 6; i++) {
                    if (wifiBytes[i] != 0) {
                        if ((i % 2) == 1) {
                            lResult = Convert.ToChar(wifiBytes[i]).ToString();
                            pwd = pwd + lResult + hResult;
                            hResult = string.Empty;
                        }
                        else {
                            hResult = Convert.ToChar(wifiBytes[i]).ToString();
                        }
                    }
                }
            }
            return result;
        }


        /// <summary>
        /// Reads register 0x26a as a signed value; status changes only on success.
        /// </summary>
        public static short GetBLE_EnableStatus(CIO io, ref CmdDebug p, ref short status)
        {
            short result = 0;
            p.cmdType = CmdDebug.CT_GET;
            p.cmdName = "BLE_PWD_ENSTATUS";
            ushort nID = 0x03;
            ushort nRegAdr = 0x26a;
            ushort tempInt = 0;

            result = ModFun.modReadInt(io, ref p, nID, nRegAdr, ref tempInt);
            if (result == 0) {
                status = (short)tempInt;
            }
            return result;
        }

        /// <summary>
        /// Writes status to 0x26a as given; no range is enforced.
        /// </summary>
        public static short SetBLE_EnableStatus(CIO io, ref CmdDebug p, short status)
        {
            short result = 0;
            p.cmdType = CmdDebug.CT_SET;
            p.cmdName = "BLE_PWD_ENSTATUS";
            ushort nID = 0x26a;

            result = ModFun.modWriteInt(io, ref p, nID, status);
            return result;
        }

        /// <summary>
        /// Reads register 0x26b as a signed value; num changes only on success.
        /// </summary>
        public static short GetBLE_Device_Num(CIO io, ref CmdDebug p, ref short num)
        {
            short result = 0;
            p.cmdType = CmdDebug.CT_GET;
            p.cmdName = "BLE_DEVICE_NUM";
            ushort nID = 0x03;
            ushort nRegAdr = 0x26b;
            ushort tempInt = 0;

            result = ModFun.modReadInt(io, ref p, nID, nRegAdr, ref tempInt);
            if (result == 0) {
                num = (short)tempInt;
            }
            return result;
        }

        public static short SetBLE_Device_Num(CIO io, ref CmdDebug p, short num)
        {
            short result = 0;
            p.cmdType = CmdDebug.CT_SET;
            p.cmdName = "BLE_DEVICE_NUM";
            ushort nRegAdr = 0x26b;

            // Only the upper bound is enforced: 1500 is sent as 999, while negative numbers pass
            // unchanged.
            if (num > 999)
                num = 999;
            result = ModFun.modWriteInt(io, ref p, nRegAdr, num);
            return result;
        }

        /// <summary>
        /// Reads register 0x26c as a signed value; num changes only on success.
        /// </summary>
        public static short GetBLE_Group_Num(CIO io, ref CmdDebug p, ref short num)
        {
            short result = 0;
            p.cmdType = CmdDebug.CT_GET;
            p.cmdName = "BLE_GROUP_NUM";
            ushort nID = 0x03;
            ushort nRegAdr = 0x26c;
            ushort tempInt = 0;

            result = ModFun.modReadInt(io, ref p, nID, nRegAdr, ref tempInt);
            if (result == 0) {
                num = (short)tempInt;
            }
            return result;
        }

        public static short SetBLE_Group_Num(CIO io, ref CmdDebug p, short num)
        {
            short result = 0;
            p.cmdType = CmdDebug.CT_SET;
            p.cmdName = "BLE_GROUP_NUM";
            ushort nRegAdr = 0x26c;

            // Clamped the same way, at 99.
            if (num > 99)
                num = 99;
            result = ModFun.modWriteInt(io, ref p, nRegAdr, num);
            return result;
        }

        /// <summary>
        /// Reads register 0x26d as a signed value; pw changes only on success.
        /// </summary>
        public static short GetBLE_FR_Power(CIO io, ref CmdDebug p, ref short pw)
        {
            short result = 0;
            p.cmdType = CmdDebug.CT_GET;
            p.cmdName = "BLE_RF_POWER";
            ushort nID = 0x03;
            ushort nRegAdr = 0x26d;
            ushort tempInt = 0;

            result = ModFun.modReadInt(io, ref p, nID, nRegAdr, ref tempInt);
            if (result == 0) {
                pw = (short)tempInt;
            }
            return result;
        }

        public static short SetBLE_FR_Power(CIO io, ref CmdDebug p, short pw)
        {
            short result = 0;
            p.cmdType = CmdDebug.CT_SET;
            p.cmdName = "BLE_RF_POWER";
            ushort nRegAdr = 0x26d;

            // Clamped at 8; negative values are not raised.
            if (pw > 8)
                pw = 8;
            result = ModFun.modWriteInt(io, ref p, nRegAdr, pw);
            return result;
        }

        /// <summary>
        /// Writes 1 to register 0x26e, separate from the 0x260 refresh register though it records
        /// the same command name.
        /// </summary>
        public static short UpdateBLE_Config(CIO io, ref CmdDebug p)
        {
            short result = 0;
            p.cmdType = CmdDebug.CT_SET;
            p.cmdName = "REFRESH_BLE_MASTER";
            ushort nID = 0x26e;
            short data = 1;

            result = ModFun.modWriteInt(io, ref p, nID, data);
            return result;
        }

        private const int GET_COMMAND = 10;

        private const int SET_COMMAND = 11;

        private const int E_DATASIZE = 4;

    }
}
