using System;

namespace LANNOTRA
{
	/// <summary>
	/// This class is the Modbus protocol defined for WiFi configuration.
	/// </summary>
	public static class WiFiProtocol
	{
		/// <summary>
		/// Get WiFi mode: AP mode or station mode.
		/// </summary>
		/// <param name="io">A ModbusIO object.</param>
		/// <param name="p">A command debug information object.</param>
		/// <param name="mode">WiFi mode: 1 for AP mode or 0 for station mode.</param>
		/// <returns>Returns the error code of Get Wi-Fi mode.</returns>
		public static short GetWiFi_Mode(CIO io, ref CmdDebug p, ref short mode)
		{
			short errCode = 0;
			p.cmdType = 10;
			p.cmdName = "WIFI_MODE";
			ushort funCode = 3;
			ushort addrInput = 0x281;
			ushort cmdData = 0;
			errCode = ModFun.modReadInt(io, ref p, funCode, addrInput, ref cmdData);
			if (errCode == 0)
			{
				mode = (short)cmdData;
			}
			return errCode;
		}

		/// <summary>
		/// Set WiFi mode.
		/// </summary>
		/// <param name="io">A ModbusIO object.</param>
		/// <param name="p">A command debug information object.</param>
		/// <param name="mode">WiFi mode: 1 for AP mode or 0 for station mode.</param>
		/// <returns>Returns the error code of Set Wi-Fi mode.</returns>
		public static short SetWiFi_Mode(CIO io, ref CmdDebug p, short mode)
		{
			short errCode = 0;
			p.cmdType = 11;
			p.cmdName = "WIFI_MODE";
			ushort addrInput = 0x281;
			errCode = ModFun.modWriteInt(io, ref p, addrInput, mode);
			return errCode;
		}


		/// <summary>
		/// Get WiFi security mode: WEP or WPA-PSK.
		/// </summary>
		/// <param name="io">A ModbusIO object.</param>
		/// <param name="p">A command debug information object.</param>
		/// <param name="security">WiFi security mode: 1 for WEP mode and 2 for WPA-PSK mode.</param>
		/// <returns>Returns the error code of Get WiFi security mode.</returns>
		public static short GetWifi_Security(CIO io, ref CmdDebug p, ref short security)
		{
			short errCode = 0;
			p.cmdType = 10;
			p.cmdName = "WIFI_SECURITY";
			ushort funCode = 3;
			ushort addrInput = 0x282;
			ushort cmdData = 0;
			errCode = ModFun.modReadInt(io, ref p, funCode, addrInput, ref cmdData);
			if (errCode == 0)
			{
				security = (short)cmdData;
			}
			return errCode;
		}

		/// <summary>
		/// Set WiFi security mode.
		/// </summary>
		/// <param name="io">A ModbusIO object.</param>
		/// <param name="p">A command debug information object.</param>
		/// <param name="security">WiFi security mode: 1 for WEP mode and 2 for WPA-PSK mode.</param>
		/// <returns>Returns the error code of set WiFi security.</returns>
		public static short SetWiFi_Security(CIO io, ref CmdDebug p, short security)
		{
			short errCode = 0;
			p.cmdType = 11;
			p.cmdName = "WIFI_SECURITY";
			ushort addrInput = 0x282;
			errCode = ModFun.modWriteInt(io, ref p, addrInput, security);
			return errCode;
		}


		/// <summary>
		/// Get Wi-Fi password of WEP or WPA-PSK security mode.
		/// </summary>
		/// <param name="io">A ModbusIO object.</param>
		/// <param name="p">A command debug information object.</param>
		/// <param name="securityMode">WiFi security mode: 1 for WEP mode and 2 for WPA-PSK mode.</param>
		/// <param name="pwd">Wi-Fi password.</param>
		/// <returns>Returns the error code of Get Wi-Fi password.</returns>
		public static short GetWifi_Password(CIO io, ref CmdDebug p, short securityMode, ref string pwd)
		{
			short errCode = 0;
			p.cmdType = 10;
			p.cmdName = "WIFI_PASSWORD";
			ushort funCode = 3;
			// Only a fallback; securityMode 1 or 2 replaces it and any other value returns 4
			// before a read.
			ushort addrInput = 0x282;
			short cmdLen = 32;
			ushort[] cmdData = new ushort[64];

			// Mode 1 reads 7 registers (14 bytes) from 0x283 and mode 2 reads 32 registers (64
			// bytes) from 0x28A, so the WEP block sits just after the security register.
			if (securityMode == 1)
			{
				cmdLen = 7;
				addrInput = 0x283;
			}
			else if (securityMode == 2)
			{
				cmdLen = 32;
				addrInput = 0x28A;
			}
			else
				return 4;

			// Pick WiFi password from the data of modbus response
			byte[] PickBytes = new byte[cmdLen * 2];

			errCode = ModFun.modReadRegisters(io, ref p, funCode, addrInput, cmdLen, cmdData);
			if (errCode == 0)
			{
				byte[] dataisByte = new byte[cmdLen * 2];
				// BlockCopy copies in host byte order, which on a little-endian machine puts each
				// register's low byte first; the swap below restores wire order, high byte first.
				Buffer.BlockCopy(cmdData, 0, PickBytes, 0, cmdLen * 2);
				for (int jj = 0; jj < cmdLen * 2; jj += 2)
				{
					dataisByte[jj] = PickBytes[jj + 1];
					dataisByte[jj + 1] = PickBytes[jj];
				}

				int lenStr = 0;
				// The first byte is the password length and the characters follow it, e.g. "abc"
				// arrives as 03 61 62 63.
				lenStr = dataisByte[0];
				// Sized from the device byte, so a length byte larger than the block read would
				// index past dataisByte in the loop below.
				byte[] strAsc = new byte[lenStr + 1];
				pwd = String.Empty;

				// ASC to string
				for (int jj = 0; jj < lenStr; jj++)
					pwd = pwd + Convert.ToChar(dataisByte[jj + 1]);
			}

			return errCode;
		}

		/// <summary>
		/// Set the Wi-Fi password of WA or WPA-PSK security mode.
		/// </summary>
		/// <param name="io">A ModbusIO object.</param>
		/// <param name="p">A command debug information object.</param>
		/// <param name="securityMode">WiFi security mode: 1 for WEP mode and 2 for WPA-PSK mode.</param>
		/// <param name="pwd">Wi-Fi password.</param>
		/// <returns>Returns the error code of set Wi-Fi password.</returns>
		public static short SetWifi_Password(CIO io, ref CmdDebug p, short securityMode, string pwd)
		{
			short errCode = 0;
			p.cmdType = 11;
			p.cmdName = "WIFI_PASSWORD";
			ushort addrInput = 0x282;
			short cmdLen = 0;
			ushort[] cmdData = new ushort[64];

			int strLen = pwd.Length;
			if (securityMode == 1)
			{
				addrInput = 0x283;
				// Limits match the read side: 13 characters plus the length byte fit in 7
				// registers and 63 plus the length byte fit in 32.
				if (strLen > 13)
					return 4;
			}
			else if (securityMode == 2)
			{
				addrInput = 0x28A;
				if (strLen > 63)
					return 4;
			}
			else
				return 4;

			// Vertify WiFi password by converting string to ASCII array
			byte[] wifiPWD = new byte[strLen];
			for (int ii = 0; ii < strLen; ii++)
				wifiPWD[ii] = Convert.ToByte(pwd[ii]);

			// Pack the data to modbus command data field 
			cmdData[0] = (ushort)((strLen << 8) | wifiPWD[0]);
			short regLen = 1;
			if (strLen % 2 == 0)
			{
				// Even length: "abcd" gives cmdLen 3, the first register 04 'a', and the last
				// register 'd' with a zero low byte.
				cmdLen = (short)((strLen >> 1) + 1);
				for (int ii = 1; ii < (cmdLen - 2) * 2; ii += 2)
				{
					cmdData[regLen] = (ushort)((wifiPWD[ii] << 8) | (wifiPWD[ii + 1]));
					regLen++;
				}
				cmdData[regLen] = (ushort)(wifiPWD[strLen - 1] << 8);
			}
			else
			{
				// Odd length: "abc" gives cmdLen 2, registers 03 'a' then 'b' 'c', so no padding
				// register is needed.
				cmdLen = (short)((strLen + 1) >> 1);
				for (int ii = 1; ii < (cmdLen - 1) * 2; ii += 2)
				{
					cmdData[regLen] = (ushort)((wifiPWD[ii] << 8) | (wifiPWD[ii + 1]));
					regLen++;
				}
			}

			// cmdLen registers are written starting at the address chosen by security mode, so the
			// length and characters land in the same block the getter reads.
			errCode = ModFun.modWriteRegisters(io, ref p, addrInput, cmdLen, cmdData);
			if (errCode == 0)
			{
			}

			return errCode;
		}

		/// <summary>
		/// Get the IP mode of Wi-Fi within station mode: static IP or DHCP.
		/// </summary>
		/// <param name="io">A ModbusIO object.</param>
		/// <param name="p">A command debug information object.</param>
		/// <param name="ipMode">IP mode: 1 for static IP, 2 for DHCP.</param>
		/// <returns>Returns the error code of Get Wi-Fi IP mode.</returns>
		public static short GetWifi_StationIPMode(CIO io, ref CmdDebug p, ref short ipMode)
		{
			short errCode = 0;
			p.cmdType = 10;
			p.cmdName = "WIFI_IPMODE";
			ushort funCode = 3;
			ushort addrInput = 0x2AE;
			ushort cmdData = 0;

			errCode = ModFun.modReadInt(io, ref p, funCode, addrInput, ref cmdData);
			if (errCode == 0)
			{
				ipMode = (short)cmdData;
			}

			return errCode;
		}

		/// <summary>
		/// Set the IP mode of Wi-Fi within station mode: static IP or DHCP.
		/// </summary>
		/// <param name="io">A ModbusIO object.</param>
		/// <param name="p">A command debug information object.</param>
		/// <param name="iPMode">IP mode: 1 for static IP, 2 for DHCP.</param>
		/// <returns>Returns the error code of Set Wi-Fi IP mode.</returns>
		public static short SetWifi_StationIPMode(CIO io, ref CmdDebug p, short iPMode)
		{
			short errCode = 0;
			p.cmdType = 11;
			p.cmdName = "WIFI_IPMODE";
			ushort addrInput = 0x2AE;
			errCode = ModFun.modWriteInt(io, ref p, addrInput, iPMode);
			if (errCode == 0)
			{
			}
			return errCode;
		}


		/// <summary>
		/// Get the Wi-Fi DHCP status within AP mode: enable or disable.
		/// </summary>
		/// <param name="io">A ModbusIO object.</param>
		/// <param name="p">A command debug information object.</param>
		/// <param name="enStatus">1 for DHCP enable, 0 for DHCP disable.</param>
		/// <returns>Returns the error code of Get Wi-Fi DHCP status.</returns>
		public static short GetWifi_AP_DHCPEnStatus(CIO io, ref CmdDebug p, ref short enStatus)
		{
			short errCode = 0;
			p.cmdType = 10;
			p.cmdName = "WIFI_DHCP";
			ushort funCode = 3;
			ushort addrInput = 0x2AA;
			ushort cmdData = 0;
			errCode = ModFun.modReadInt(io, ref p, funCode, addrInput, ref cmdData);
			if (errCode == 0)
			{
				enStatus = (short)cmdData;
			}
			return errCode;
		}

		/// <summary>
		/// Set the Wi-Fi DHCP status within AP mode: enable or disable.
		/// </summary>
		/// <param name="io">A ModbusIO object.</param>
		/// <param name="p">A command debug information object.</param>
		/// <param name="enStatus">1 for DHCP enable, 0 for DHCP disable.</param>
		/// <returns>Returns the error code of Set Wi-Fi DHCP enable or disable.</returns>
		public static short SetWifi_AP_DHCPEnStatus(CIO io, ref CmdDebug p, short enStatus)
		{
			short errCode = 0;
			p.cmdType = 11;
			p.cmdName = "WIFI_DHCP";
			ushort addrInput = 0x2AA;
			errCode = ModFun.modWriteInt(io, ref p, addrInput, enStatus);
			if (errCode == 0)
			{
			}
			return errCode;
		}

		/// <summary>
		/// Get the Wi-Fi DHCP started IP within AP mode.
		/// </summary>
		/// <param name="io">A ModbusIO object.</param>
		/// <param name="p">A command debug information object.</param>
		/// <param name="startIP">1.2.3.4 means 1 is the HBIT of the first 16bitChar, and 2 is the LBIT of the first 16bitChar, and so on.</param>
		/// <returns>Returns the error code of Get Wi-Fi DHCP started IP.</returns>
		public static short GetWifi_AP_DHCPStartIP(CIO io, ref CmdDebug p, ref string startIP)
		{
			short errCode = 0;
			p.cmdType = 10;
			p.cmdName = "WIFI_STARTIP";
			ushort funCode = 3;
			ushort addrInput = 0x2AB;
			ushort[] cmdDataReg = new ushort[2];
			short cmdLen = 2;

			byte[] cmdDataByte = new byte[4];

			errCode = ModFun.modReadRegisters(io, ref p, funCode, addrInput, cmdLen, cmdDataReg);
			if (errCode == 0)
			{
				Buffer.BlockCopy(cmdDataReg, 0, cmdDataByte, 0, cmdLen * 2);
				startIP = string.Format("{0}.{1}.{2}.{3}", cmdDataByte[1], cmdDataByte[0], cmdDataByte[3], cmdDataByte[2]);
			}

			return errCode;
		}

		/// <summary>
		/// Set the Wi-Fi DHCP started IP within AP mode.
		/// </summary>
		/// <param name="io">A ModbusIO object.</param>
		/// <param name="p">A command debug information object.</param>
		/// <param name="startIP">1.2.3.4 means 1 is the HBIT of the first 16bitChar, and 2 is the LBIT of the first 16bitChar, and so on.</param>
		/// <returns>Returns the error code of Set Wi-Fi DHCP started IP.</returns>
		public static short SetWifi_AP_DHCPStartIP(CIO io, ref CmdDebug p, string startIP)
		{
			short errCode = 0;
			p.cmdType = 11;
			p.cmdName = "WIFI_STARTIP";
			ushort addrInput = 0x2AB;
			ushort[] cmdDataReg = new ushort[2];
			short cmdLen = 2;

			// String to array
			string[] arrIP = startIP.Split(new char[1] { '.' });    // Get each IP address as a string
			// Only the part count is checked here; four parts is the one shape the two-register
			// layout accepts.
			if (arrIP.Length != 4) return 4;
			// Convert.ToByte throws on a part outside 0..255 or on non-numeric text, so bad input
			// raises an exception instead of returning 4.
			cmdDataReg[0] = (ushort)((Convert.ToByte(arrIP[1]) + (Convert.ToByte(arrIP[0]) << 8)));
			cmdDataReg[1] = (ushort)((Convert.ToByte(arrIP[3]) + (Convert.ToByte(arrIP[2]) << 8)));

			errCode = ModFun.modWriteRegisters(io, ref p, addrInput, cmdLen, cmdDataReg);
			if (errCode == 0)
			{
			}

			return errCode;
		}


		/// <summary>
		/// Get the Wi-Fi static IP within AP mode.
		/// </summary>
		/// <param name="io">A ModbusIO object.</param>
		/// <param name="p">A command debug information object.</param>
		/// <param name="ip">1.2.3.4 means 1 is the HBIT of the first 16bitChar, and 2 is the LBIT of the first 16bitChar, and so on.</param>
		/// <returns>Returns the error code of Get Wi-Fi static IP.</returns>
		public static short GetWifi_AP_StaticIP(CIO io, ref CmdDebug p, ref string ip)
		{
			short errCode = 0;
			p.cmdType = 10;
			p.cmdName = "WIFI_STATIC_IP";
			ushort funCode = 3;
			ushort addrInput = 0x2AF;
			ushort[] cmdDataReg = new ushort[2];
			short cmdLen = 2;
			byte[] cmdDataByte = new byte[4];
			errCode = ModFun.modReadRegisters(io, ref p, funCode, addrInput, cmdLen, cmdDataReg);
			if (errCode == 0)
			{
				Buffer.BlockCopy(cmdDataReg, 0, cmdDataByte, 0, cmdLen * 2);
				ip = string.Format("{0}.{1}.{2}.{3}", cmdDataByte[1], cmdDataByte[0], cmdDataByte[3], cmdDataByte[2]);
			}
			return errCode;
		}

		/// <summary>
		/// Set the Wi-Fi static IP within AP mode.
		/// </summary>
		/// <param name="io">A ModbusIO object.</param>
		/// <param name="p">A command debug information object.</param>
		/// <param name="ip">1.2.3.4 means 1 is the HBIT of the first 16bitChar, and 2 is the LBIT of the first 16bitChar, and so on.</param>
		/// <returns>Returns the error code of set Wi-Fi static IP.</returns>
		public static short SetWifi_AP_StaticIP(CIO io, ref CmdDebug p, string ip)
		{
			short errCode = 0;
			p.cmdType = 11;
			p.cmdName = "WIFI_STATIC_IP";
			ushort addrInput = 0x2AF;
			ushort[] cmdDataReg = new ushort[2];
			short cmdLen = 2;
			// String to array
			string[] arrIP = ip.Split(new char[1] { '.' });    // Get each IP address as a string
			if (arrIP.Length != 4) return 4;
			cmdDataReg[0] = (ushort)((Convert.ToByte(arrIP[1]) + (Convert.ToByte(arrIP[0]) << 8)));
			cmdDataReg[1] = (ushort)((Convert.ToByte(arrIP[3]) + (Convert.ToByte(arrIP[2]) << 8)));

			errCode = ModFun.modWriteRegisters(io, ref p, addrInput, cmdLen, cmdDataReg);
			if (errCode == 0)
			{
			}

			return errCode;
		}


		/// <summary>
		/// Get the mask of Wi-Fi within AP mode.
		/// </summary>
		/// <param name="io">A ModbusIO object.</param>
		/// <param name="p">A command debug information object.</param>
		/// <param name="mask">1.2.3.4 means 1 is the HBIT of the first 16bitChar, and 2 is the LBIT of the first 16bitChar, and so on.</param>
		/// <returns>Returns the error code of Get Wi-Fi mask.</returns>
		public static short GetWifi_AP_Mask(CIO io, ref CmdDebug p, ref string mask)
		{
			short errCode = 0;
			p.cmdType = 10;
			p.cmdName = "WIFI_MASK";
			ushort funCode = 3;
			ushort addrInput = 0x2B1;
			ushort[] cmdDataReg = new ushort[2];
			short cmdLen = 2;
			byte[] cmdDataByte = new byte[4];
			errCode = ModFun.modReadRegisters(io, ref p, funCode, addrInput, cmdLen, cmdDataReg);
			if (errCode == 0)
			{
				Buffer.BlockCopy(cmdDataReg, 0, cmdDataByte, 0, cmdLen * 2);
				mask = string.Format("{0}.{1}.{2}.{3}", cmdDataByte[1], cmdDataByte[0], cmdDataByte[3], cmdDataByte[2]);
			}
			return errCode;
		}

		/// <summary>
		/// Set the Wi-Fi mask within AP mode.
		/// </summary>
		/// <param name="io">A ModbusIO object.</param>
		/// <param name="p">A command debug information object.</param>
		/// <param name="mask">1.2.3.4 means 1 is the HBIT of the first 16bitChar, and 2 is the LBIT of the first 16bitChar, and so on.</param>
		/// <returns>Returns the error code of Set Wi-Fi mask.</returns>
		public static short SetWifi_AP_Mask(CIO io, ref CmdDebug p, string mask)
		{
			short errCode = 0;
			p.cmdType = 11;
			p.cmdName = "WIFI_MASK";
			ushort addrInput = 0x2B1;
			ushort[] cmdDataReg = new ushort[2];
			short cmdLen = 2;
			// String to array
			string[] arrIP = mask.Split(new char[1] { '.' });    // Get each IP address as a string
			if (arrIP.Length != 4) return 4;
			cmdDataReg[0] = (ushort)((Convert.ToByte(arrIP[1]) + (Convert.ToByte(arrIP[0]) << 8)));
			cmdDataReg[1] = (ushort)((Convert.ToByte(arrIP[3]) + (Convert.ToByte(arrIP[2]) << 8)));

			errCode = ModFun.modWriteRegisters(io, ref p, addrInput, cmdLen, cmdDataReg);
			if (errCode == 0)
			{
			}

			return errCode;
		}


		/// <summary>
		/// Get the gateway of Wi-Fi within AP mode.
		/// </summary>
		/// <param name="io">A ModbusIO object.</param>
		/// <param name="p">A command debug information object.</param>
		/// <param name="gateway">1.2.3.4 means 1 is the HBIT of the first 16bitChar, and 2 is the LBIT of the first 16bitChar, and so on.</param>
		/// <returns>Returns the error code of Get Wi-Fi gateway.</returns>
		public static short GetWifi_AP_Gateway(CIO io, ref CmdDebug p, ref string gateway)
		{
			short errCode = 0;
			p.cmdType = 10;
			p.cmdName = "WIFI_STATIC_GATEWAY";
			ushort funCode = 3;
			ushort addrInput = 0x2B3;
			ushort[] cmdDataReg = new ushort[2];
			short cmdLen = 2;
			byte[] cmdDataByte = new byte[4];
			errCode = ModFun.modReadRegisters(io, ref p, funCode, addrInput, cmdLen, cmdDataReg);
			if (errCode == 0)
			{
				Buffer.BlockCopy(cmdDataReg, 0, cmdDataByte, 0, cmdLen * 2);
				gateway = string.Format("{0}.{1}.{2}.{3}", cmdDataByte[1], cmdDataByte[0], cmdDataByte[3], cmdDataByte[2]);
			}
			return errCode;
		}

		/// <summary>
		/// Set the gateway of Wi-Fi within AP mode.
		/// </summary>
		/// <param name="io">A ModbusIO object.</param>
		/// <param name="p">A command debug information object.</param>
		/// <param name="gateway">1.2.3.4 means 1 is the HBIT of the first 16bitChar, and 2 is the LBIT of the first 16bitChar, and so on.</param>
		/// <returns>Returns the error code of Set Wi-Fi gateway.</returns>
		public static short SetWifi_AP_Gateway(CIO io, ref CmdDebug p, string gateway)
		{
			short errCode = 0;
			p.cmdType = 11;
			p.cmdName = "WIFI_STATIC_GATEWAY";
			ushort addrInput = 0x2B3;
			ushort[] cmdDataReg = new ushort[2];
			short cmdLen = 2;
			// String to array
			string[] arrIP = gateway.Split(new char[1] { '.' });    // Get each IP address as a string
			if (arrIP.Length != 4) return 4;
			cmdDataReg[0] = (ushort)((Convert.ToByte(arrIP[1]) + (Convert.ToByte(arrIP[0]) << 8)));
			cmdDataReg[1] = (ushort)((Convert.ToByte(arrIP[3]) + (Convert.ToByte(arrIP[2]) << 8)));

			errCode = ModFun.modWriteRegisters(io, ref p, addrInput, cmdLen, cmdDataReg);
			if (errCode == 0)
			{
			}

			return errCode;
		}

		/// <summary>
		/// Get the SSID of the Wi-Fi within AP/staion mode.
		/// </summary>
		/// <param name="io">A ModbusIO object.</param>
		/// <param name="p">A command debug information object.</param>
		/// <param name="ssid">The SSID of the Wi-Fi within AP/staion mode.</param>
		/// <returns>Returns the error code of Get Wi-Fi SSID.</returns>
		public static short GetWifi_SSID(CIO io, ref CmdDebug p, ref string ssid)
		{
			short errCode = 0;
			p.cmdType = 10;
			p.cmdName = "WIFI_SSID";
			ushort funCode = 3;
			ushort addrInput = 0x2B5;
			// The SSID area is 16 registers, 32 bytes, read as one block starting at 0x2B5.
			short cmdLen = 16;
			ushort[] cmdDataUS = new ushort[16];

			// TCP Modbus output response number
			byte[] cmdDataByte = new byte[32];
			byte[] cmdDataToBit = new byte[32];

			errCode = ModFun.modReadRegisters(io, ref p, funCode, addrInput, cmdLen, cmdDataUS);
			if (errCode == 0)
			{
				Buffer.BlockCopy(cmdDataUS, 0, cmdDataByte, 0, cmdLen * 2);
				// Same byte swap as the password read, turning host-order register bytes back into
				// characters in wire order.
				for (int ii = 0; ii < cmdLen * 2; ii += 2)
				{
					cmdDataToBit[ii] = cmdDataByte[ii + 1];
					cmdDataToBit[ii + 1] = cmdDataByte[ii];
				}
				// Unlike the password, the SSID has no length byte, so the text is taken from the
				// whole swapped buffer.
				ssid = Protocol.AscArr2Str(cmdDataToBit);
			}

			return errCode;
		}

		/// <summary>
		/// Set the SSID of the Wi-Fi within AP/staion mode.
		/// </summary>
		/// <param name="io">A ModbusIO object.</param>
		/// <param name="p">A command debug information object.</param>
		/// <param name="ssid">The SSID of the Wi-Fi within AP/staion mode.</param>
		/// <returns>Returns the error code of Set Wi-Fi SSID.</returns>
		public static short SetWifi_SSID(CIO io, ref CmdDebug p, string ssid)
		{
			short errCode = 0;
			p.cmdType = 11;
			p.cmdName = "WIFI_SSID";
			ushort addrInput = 0x2B5;
			short cmdLen = 0;
			int strLen = 0;
			// Room for 16 registers, so an SSID over 32 characters indexes past this array during
			// packing.
			ushort[] cmdDataUS = new ushort[16];

			// Vertify the length of the SSID string
			strLen = ssid.Length;
			byte[] wifiSSID = new byte[strLen];
			for (int ii = 0; ii < strLen; ii++)
				wifiSSID[ii] = Convert.ToByte(ssid[ii]);

			// Pack the data to modbus command data field
			short regLen = 0;
			// Two characters per register, high byte first; "abcd" fills 2 registers and "abc"
			// fills 2 with the last low byte zero.
			if (strLen % 2 == 0)
			{
				cmdLen = (short)(strLen >> 1);
				for (int ii = 0; ii < cmdLen * 2; ii += 2)
				{
					cmdDataUS[regLen] = (ushort)((wifiSSID[ii] << 8) | (wifiSSID[ii + 1]));
					regLen++;
				}
			}
			else
			{
				cmdLen = (short)((strLen + 1) >> 1);
				for (int ii = 0; ii < (cmdLen - 1) * 2; ii += 2)
				{
					cmdDataUS[regLen] = (ushort)((wifiSSID[ii] << 8) | (wifiSSID[ii + 1]));
					regLen++;
				}
				// An odd final character goes in the high byte of one more register, matching the
				// read side's byte order.
				cmdDataUS[regLen] = (ushort)(wifiSSID[strLen - 1] << 8);
			}


			errCode = ModFun.modWriteRegisters(io, ref p, addrInput, cmdLen, cmdDataUS);
			if (errCode == 0)
			{
			}

			return errCode;
		}

		/// <summary>
		/// Get the channel of the Wi-Fi within AP mode.
		/// </summary>
		/// <param name="io">A ModbusIO object.</param>
		/// <param name="p">A command debug information object.</param>
		/// <param name="channel">The channel of the Wi-Fi within AP mode.</param>
		/// <returns>Returns the error code of Get Wi-Fi AP Channel.</returns>
		public static short GetWifi_AP_Channel(CIO io, ref CmdDebug p, ref short channel)
		{
			short errCode = 0;
			p.cmdType = 10;
			p.cmdName = "WIFI_CHANNEL";
			ushort funCode = 3;
			ushort addrInput = 0x2C5;
			ushort cmdData = 0;
			errCode = ModFun.modReadInt(io, ref p, funCode, addrInput, ref cmdData);
			if (errCode == 0)
			{
				channel = (short)cmdData;
			}
			return errCode;
		}

		/// <summary>
		/// Set the channel of the Wi-Fi within AP mode.
		/// </summary>
		/// <param name="io">A ModbusIO object.</param>
		/// <param name="p">A command debug information object.</param>
		/// <param name="channel">The channel of the Wi-Fi within AP mode.</param>
		/// <returns>Returns the error code of Set Wi-Fi AP channel.</returns>
		public static short SetWifi_AP_Channel(CIO io, ref CmdDebug p, short channel)
		{
			short errCode = 0;
			p.cmdType = 11;
			p.cmdName = "WIFI_CHANNEL";
			ushort addrInput = 0x2C5;
			errCode = ModFun.modWriteInt(io, ref p, addrInput, channel);
			if (errCode == 0)
			{
			}
			return errCode;
		}

		/// <summary>
		/// Get the modbus port of the Wi-Fi within AP mode.
		/// </summary>
		/// <param name="io">A ModbusIO object.</param>
		/// <param name="p">A command debug information object.</param>
		/// <param name="port">The long of the Wi-Fi within AP mode.</param>
		/// <returns>Returns the error code of Get Wi-Fi Modbus port.</returns>
		public static short GetWifi_AP_ModbusPort(CIO io, ref CmdDebug p, ref short port)
		{
			short errCode = 0;
			p.cmdType = 10;
			p.cmdName = "WIFI_MODBUS_PORT";
			ushort funCode = 3;
			ushort addrInput = 0x2C6;
			ushort cmdData = 0;
			errCode = ModFun.modReadInt(io, ref p, funCode, addrInput, ref cmdData);
			if (errCode == 0)
			{
				port = (short)cmdData;
			}
			return errCode;
		}

		/// <summary>
		/// Set the modbus port of the Wi-Fi within AP mode.
		/// </summary>
		/// <param name="io">A ModbusIO object.</param>
		/// <param name="p">A command debug information object.</param>
		/// <param name="port">The long of the Wi-Fi within AP mode.</param>
		/// <returns>Returns the error code of Set Wi-Fi Modbus port.</returns>
		public static short SetWifi_AP_ModbusPort(CIO io, ref CmdDebug p, short port)
		{
			short errCode = 0;
			p.cmdType = 11;
			p.cmdName = "WIFI_MODBUS_PORT";
			ushort addrInput = 0x2C6;
			errCode = ModFun.modWriteInt(io, ref p, addrInput, port);
			if (errCode == 0)
			{
			}
			return errCode;
		}

		/// <summary>
		/// Reset Wi-Fi.
		/// </summary>
		/// <param name="io">A ModbusIO object.</param>
		/// <param name="p">A command debug information object.</param>
		/// <returns>Returns the error code of WiFi reset.</returns>
		public static short SetWifi_Reset(CIO io, ref CmdDebug p)
		{
			short errCode = 0;
			p.cmdType = 11;
			p.cmdName = "WIFI_REST";
			ushort addrInput = 0x2CA;
			// Writing 1 to the reset register is the whole command; there is no value to read
			// back.
			errCode = ModFun.modWriteInt(io, ref p, addrInput, 1);
			if (errCode == 0)
			{

			}
			return errCode;
		}



	}
}
