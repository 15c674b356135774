// WiFiProtocol: the members that only WiFiProtocol.cs held,
// merged here because those files repeat the rest of the class and stay out of the build.
using System;
using LANNOTRA;

namespace LANNOTRA
{
    public static partial class WiFiProtocol
    {
        /// <summary>
        /// Reads the Wi-Fi mode from holding register 0x281 and returns ModFun's result code
        /// unchanged, where 0 means success. On failure it returns early, so mode keeps the
        /// caller's value and the description stays as it was. Every getter below follows the same
        /// steps: read, store into the ref argument, show a text through io.UpdateDescr, and on the
        /// first update pass the value to the matching setter.
        /// </summary>
        public static short GetWiFi_Mode(CIO io, 
            ref CmdDebug p, ref short mode)
        {
            //通过与设备通讯的一系列功能，返回设备的参数
            //直接通过返回值表明是否正确返回数据。
            //调用外部函数（ModFun.mod...）参考相应的API函数
            //io.UpdateDescr设置该条ui显示的meaningful描述。
            //没有返回值的函数，直接在参数那里返回结果。

            short modreply = 0;

            p.cmdType = CmdDebug.CT_GET;                         //Read Int类型返回的信息，贴近ui表格的cmd
            p.cmdName = "WIFI_MODE";                //具体call的函数名，貌似没有什么用处
            // 0x03 is Modbus's Read Holding Registers function. The setters pass no function code
            // and call ModFun's write helpers instead.
            ushort fn = 0x03;                       //modbus中的功能码，拿出来方便修改
            // The Wi-Fi registers run in a row: mode 0x281, security 0x282, WEP key 0x283-0x289,
            // WPA key 0x28A-0x2A9, DHCP enable 0x2AA, DHCP start IP 0x2AB-0x2AC, IP mode 0x2AE,
            // static IP 0x2AF-0x2B0, mask 0x2B1-0x2B2, gateway 0x2B3-0x2B4, SSID 0x2B5-0x2C4,
            // channel 0x2C5, Modbus port 0x2C6 and reset 0x2CA.
            ushort reg = 0x281;
            // The register value is the index into this array: 0 shows "Station", 2 shows "AP",
            // and 1 shows an empty text.
            string[] WifiMode = new string[3]{"Station", "", "AP"};
            ushort data = 0;
            modreply = ModFun.modReadInt(io, ref p, fn, reg, ref data);
            if (modreply != 0)                      //若读取数据出现错误，则可忽略此次数据更新
                return modreply;
            mode = (short)data;                     //一切返回值都必须存放在引用过来的变量
            string descr = WifiMode[mode];
            io.UpdateDescr(ref io, p.cmdName, descr);
            if (!io.hasFinishFirstUpdate)           //Mac 读写特点：第一次读设备的信息
            {
                p.needUpdateSetCmd = true;          //ui表格的设置信息与显示信息是分开的（可能不同）
                                                    //第一次读设备设置信息，与显示信息相同
                CmdDebug setCmd = new CmdDebug("SET");
                // The setter gets a fresh CmdDebug rather than p. The caller's GET record
                // therefore keeps its own name and type, and the SET command carries the value
                // just read from the device.
                SetWiFi_Mode(io, ref setCmd, mode);
                // The flag on p is raised only while the setter call runs. Lowering it here keeps
                // later uses of p from seeing it.
                p.needUpdateSetCmd = false;
            }
            return modreply;
        }


        /// <summary>
        /// Writes mode to register 0x281 as one register and returns ModFun's code. The value is
        /// not checked here; only the device answer decides the result.
        /// </summary>
        public static short SetWiFi_Mode(CIO io, 
            ref CmdDebug p, short mode)
        {

            short modreply = 0;

            p.cmdType = CmdDebug.CT_SET;
            p.cmdName = "WIFI_MODE";
            ushort reg = 0x281;

            modreply = ModFun.modWriteInt(io, ref p, reg, mode);
            return modreply;
        }


        /// <summary>
        /// Same steps as GetWiFi_Mode for register 0x282, with 0 Open, 1 WEP and 2 WPA. Here the
        /// success path is nested rather than returning early, so on an error security is left
        /// untouched and the error code is returned. Callers pass this value as securityMode to the
        /// password methods.
        /// </summary>
        public static short GetWifi_Security(CIO io, 
            ref CmdDebug p, ref short security)
        {
            short modreply = 0;

            p.cmdType = CmdDebug.CT_GET;
            p.cmdName = "WIFI_SECURITY";
            ushort fn = 0x03;
            ushort reg = 0x282;
            string[] WifiSecurity = new string[3]{"Open", "WEP", "WPA"};
            ushort data = 0;
            modreply = ModFun.modReadInt(io, ref p, fn, reg, ref data);
            if (modreply == 0)
            {
                security = (short)data;
                string descr = WifiSecurity[security];
                io.UpdateDescr(ref io, p.cmdName, descr);
                if (!io.hasFinishFirstUpdate)
                {
                    p.needUpdateSetCmd = true;
                    CmdDebug setCmd = new CmdDebug("SET");
                    SetWiFi_Security(io, ref setCmd, security);
                    p.needUpdateSetCmd = false;
                }
            }
            return modreply;
        }


        /// <summary>
        /// Writes the security index to 0x282. The password methods choose their register block
        /// from the same 1/2 value, so the two should agree.
        /// </summary>
        public static short SetWiFi_Security(CIO io, 
            ref CmdDebug p, short security)
        {
            short modreply = 0;

            p.cmdType = CmdDebug.CT_SET;
            p.cmdName = "WIFI_SECURITY";
            ushort reg = 0x282;

            modreply = ModFun.modWriteInt(io, ref p, reg, security);
            return modreply;
        }


        //Get WiFi Password according to WiFi security mode
        public static short GetWifi_Password(CIO io, 
            ref CmdDebug p, short securityMode, ref string pwd)
        {
            short modreply = 0;

            p.cmdType = CmdDebug.CT_GET;
            p.cmdName = "WIFI_PASSWORD";
            ushort fn = 0x03;
            // Any mode other than 1 or 2 returns before reading, so these defaults never reach the
            // device.
            ushort reg = 0x282;     //Default Open
            short pwdRegCnt = 32;         //Default Open
            // 64 registers is the buffer size; only the first pwdRegCnt are filled by the read.
            ushort[] data = new ushort[64];      //Max    
            string[] WifiSecurity = new string[3]{"Open", "WEP", "WPA"};
            // WEP reads 7 registers, which is 14 bytes: one length byte and up to 13 characters.
            // WPA reads 32 registers, which is 64 bytes: one length byte and up to 63 characters.
            // These match the 13 and 63 limits in SetWifi_Password. Other modes return 4, the
            // value of Var.ErrorCode.InapplicableCmdResponse.
            if (securityMode == 1)  //WEP
            {
                pwdRegCnt = 7;
                reg = 0x283;
            }
            else if (securityMode == 2)     //WPA
            {
                pwdRegCnt = 32;
                reg = 0x28A;
            }
            else
                return 4;

            byte[] dataSwap = new byte[pwdRegCnt * 2];
            modreply = ModFun.modReadRegisters(io, ref p, fn, reg, pwdRegCnt, data);
            if (modreply == 0)
            {
                //deal with data to change byte position
                byte[] tmp = new byte[pwdRegCnt * 2];
                // Buffer.BlockCopy copies the ushorts in machine byte order. On a little-endian
                // machine each register lands low byte first, so the loop swaps every pair to
                // restore the device's high-byte-first stream.
                Buffer.BlockCopy(data, 0, dataSwap, 0, pwdRegCnt * 2);
                for (int i = 0; i < pwdRegCnt * 2; i += 2)
                {
                    tmp[i] = dataSwap[i + 1];
                    tmp[i + 1] = dataSwap[i];
                }
                int cnt = 0;
                // After the swap, byte 0 is the high byte of the first register, which holds the
                // length. Example: registers 0x0341 and 0x4243 give bytes 03 41 42 43, so the
                // length is 3 and the text is made of bytes 0x41, 0x42 and 0x43 ("ABC").
                cnt = tmp[0];       //password length
                // The length cannot run past the buffer. For WEP, tmp holds 14 bytes, so a length
                // byte of 20 is cut down to 13.
                if (cnt > tmp.Length - 1)
                    cnt = tmp.Length - 1;
                pwd = String.Empty;
                // Convert.ToChar maps each byte to the character with the same code. Bytes after
                // cnt are ignored, even if they are not zero.
                for (int i = 0; i < cnt; i++)
                {
                    //First byte is pwd length, the bytes after it are pwd
                    pwd += Convert.ToChar(tmp[i + 1]);
                }
                // securityMode can only be 1 or 2 at this point, so the array index is always
                // valid.
                string descr = WifiSecurity[securityMode] + " Password:" + pwd;
                io.UpdateDescr(ref io, p.cmdName, descr);
                if (!io.hasFinishFirstUpdate)
                {
                    p.needUpdateSetCmd = true;
                    CmdDebug setCmd = new CmdDebug("SET");
                    // The decoded text goes back through SetWifi_Password, which rebuilds the same
                    // length-prefixed layout from it.
                    SetWifi_Password(io, ref setCmd, securityMode, pwd);
                    p.needUpdateSetCmd = false;
                }
            }
            return modreply;
        }


        //Set WiFi Password according to WiFi security mode
        public static short SetWifi_Password(CIO io, 
            ref CmdDebug p, short securityMode, string pwd)
        {
            short modreply = 0;

            p.cmdType = CmdDebug.CT_SET;
            p.cmdName = "WIFI_PASSWORD";
            // As in the getter, this default is never used, because Open and unknown modes return
            // 4 below.
            ushort reg = 0x282;

            short data_length = 0;
 
            ushort[] data = new ushort[64];

            // A null pwd throws a NullReferenceException here, before any mode check.
            int pwdLength = pwd.Length;

            // The limits are 13 characters for WEP and 63 for WPA. Together with the length byte,
            // they fill at most 7 or 32 registers, the same counts GetWifi_Password reads back.
            if (securityMode == 1)  //WEP
            {
                reg = 0x283;
                if (pwdLength > 13)
                {
                    return 4;
                }
            }
            else if (securityMode == 2) //WPA
            {
                reg = 0x28A;
                if (pwdLength > 63)
                {
                    return 4;
                }
            }
            else        //Open
            {
                return 4;
            }

            byte[] pwdByte = new byte[pwdLength];
            for (int i = 0; i < pwdLength; i++)
            {
                // Convert.ToByte(char) throws an OverflowException for a character above 255, so
                // such a password ends in an exception instead of a return code.
                pwdByte[i] = Convert.ToByte(pwd[i]);
            }

            // The first register holds the length in its high byte and the first character in its
            // low byte, so the device sees one length byte followed by the text. An empty pwd
            // leaves the low byte zero.
            data[0] = (ushort)((pwdLength << 8) | (pwdLength > 0 ? pwdByte[0] : 0));       //Save pwd length

            // data[0] already holds the length and the first character, so packing continues at
            // register 1 from byte 1.
            short j = 1;

            // With an even length, the length byte plus the text is odd, so one extra register is
            // needed. Example with 4 characters b0 to b3: data_length is 3, the loop runs once and
            // puts b1b2 in data[1], then data[2] holds b3 in its high byte with a zero low byte.
            if (pwdLength % 2 == 0)
            {
                data_length = (short)((pwdLength >> 1) + 1);
                // The bound stops one register short of the last, because the final character is
                // written on its own after the loop. For 6 characters the loop fills data[1]=b1b2
                // and data[2]=b3b4, and b5 goes into data[3].
                for (int i = 1; i < (data_length - 2) * 2; i += 2)
                {
                    data[j] = (ushort)((pwdByte[i] << 8) | pwdByte[i + 1]);     //Convert to ushort
                    j++;
                }
                // An empty password skips this step: data_length is 1, and the single register
                // written is 0.
                if (pwdLength > 0)
                    data[j] = (ushort)((pwdByte[pwdLength - 1]) << 8);
            }
            else
            {
                // With an odd length, the length byte plus the text fills whole registers. Example
                // with 3 characters: data_length is 2, data[0] holds 3 and b0, and the loop puts
                // b1b2 in data[1]. A single character fits in data[0] alone.
                data_length = (short)((pwdLength + 1) / 2);
                for (int i = 1; i < (data_length - 1) * 2; i += 2)
                {
                    data[j] = (ushort)(((pwdByte[i]) << 8) | pwdByte[i + 1]);
                    j++;
                }
            }

            // Only data_length registers are written, for example 2 for a 3-character key.
            // Registers after them in the block are not touched by this call.
            modreply = ModFun.modWriteRegisters(io, ref p, reg, data_length, data);
            return modreply;
        }


        /// <summary>
        /// Register 0x2AE: 0 shows "static IP" and 1 shows "DHCP".
        /// </summary>
        public static short GetWifi_StationIPMode(CIO io, 
            ref CmdDebug p, ref short ipMode)
        {
            short modreply = 0;

            p.cmdType = CmdDebug.CT_GET;
            p.cmdName = "WIFI_IPMODE";
            ushort fn = 0x03;
            ushort reg = 0x2AE;
            ushort data = 0;
            string[] strIPMode = new string[2]{"static IP", "DHCP"};

            modreply = ModFun.modReadInt(io, ref p, fn, reg, ref data);
            if (modreply == 0)
            {
                ipMode = (short)data;
                string descr = strIPMode[ipMode];
                io.UpdateDescr(ref io, p.cmdName, descr);
                if (!io.hasFinishFirstUpdate)
                {
                    p.needUpdateSetCmd = true;
                    CmdDebug setCmd = new CmdDebug("SET");
                    SetWifi_StationIPMode(io, ref setCmd, ipMode);
                    p.needUpdateSetCmd = false;
                }
            }
            return modreply;
        }


        /// <summary>
        /// Writes the IP mode to 0x2AE. Any short is passed on to the device as is.
        /// </summary>
        public static short SetWifi_StationIPMode(CIO io, 
            ref CmdDebug p, short iPMode)
        {
            short modreply = 0;

            p.cmdType = CmdDebug.CT_SET;
            p.cmdName = "WIFI_IPMODE";
            ushort reg = 0x2AE;

            modreply = ModFun.modWriteInt(io, ref p, reg, iPMode);
            return modreply;
        }


        /// <summary>
        /// Register 0x2AA: 0 shows "DHCP disable" and 1 shows "DHCP enable".
        /// </summary>
        public static short GetWifi_AP_DHCPEnStatus(CIO io, 
            ref CmdDebug p, ref short enStatus)
        {
            short modreply = 0;

            p.cmdType = CmdDebug.CT_GET;
            p.cmdName = "WIFI_DHCP";
            ushort fn = 0x03;
            ushort reg = 0x2AA;
            ushort data = 0;
            string[] strDHCPEn = new string[2]{"DHCP disable", "DHCP enable"};

            modreply = ModFun.modReadInt(io, ref p, fn, reg, ref data);
            if (modreply == 0)
            {
                enStatus = (short)data;
                string descr = strDHCPEn[enStatus];
                io.UpdateDescr(ref io, p.cmdName, descr);
                if (!io.hasFinishFirstUpdate)
                {
                    p.needUpdateSetCmd = true;
                    CmdDebug setCmd = new CmdDebug("SET");
                    SetWifi_AP_DHCPEnStatus(io, ref setCmd, enStatus);
                    p.needUpdateSetCmd = false;
                }
            }
            return modreply;
        }


        public static short SetWifi_AP_DHCPEnStatus(CIO io, 
            ref CmdDebug p, short enStatus)
        {
            short modreply = 0;

            p.cmdType = CmdDebug.CT_SET;
            p.cmdName = "WIFI_DHCP";
            ushort reg = 0x2AA;

            modreply = ModFun.modWriteInt(io, ref p, reg, enStatus);
            return modreply;
        }


        /// <summary>
        /// Reads the DHCP start address from the two registers 0x2AB and 0x2AC, one register for
        /// each pair of octets.
        /// </summary>
        public static short GetWifi_AP_DHCPStartIP(CIO io, 
            ref CmdDebug p, ref string startIP)
        {
            short modreply = 0;

            p.cmdType = CmdDebug.CT_GET;
            p.cmdName = "WIFI_STARTIP";
            ushort fn = 0x03;
            ushort reg = 0x2AB;
            ushort[] data = new ushort[2];
            short cnt = 2;
            byte[] dataSwap = new byte[4];

            modreply = ModFun.modReadRegisters(io, ref p, fn, reg, cnt, data);

            if (modreply == 0)
            {
                Buffer.BlockCopy(data, 0, dataSwap, 0, cnt * 2);
                startIP = String.Format("{0}.{1}.{2}.{3}", dataSwap[1], dataSwap[0], dataSwap[3], dataSwap[2]);
                string descr = startIP;
                io.UpdateDescr(ref io, p.cmdName, descr);
                if (!io.hasFinishFirstUpdate)
                {
                    p.needUpdateSetCmd = true;
                    CmdDebug setCmd = new CmdDebug("SET");
                    SetWifi_AP_DHCPStartIP(io, ref setCmd, startIP);
                    p.needUpdateSetCmd = false;
                }
            }
            return modreply;
        }


        /// <summary>
        /// Takes a dotted text and packs it the reverse way from the getter, so a value read and
        /// written back round-trips unchanged.
        /// </summary>
        public static short SetWifi_AP_DHCPStartIP(CIO io, 
            ref CmdDebug p, string startIP)
        {
            short modreply = 0;

            p.cmdType = CmdDebug.CT_SET;
            p.cmdName = "WIFI_STARTIP";
            ushort reg = 0x2AB;
            ushort[] data = new ushort[2];      //IP占用四个字节
            short cnt = 2;
            string[] arrStartIP = startIP.Split('.');
            // Only the count of parts is checked. "1..2.3" passes this test, but Convert.ToByte
            // then throws a FormatException on the empty part, and a part above 255 throws an
            // OverflowException.
            if (arrStartIP.Length != 4)     //must to be split a array that contains four number
                return 4;
            data[0] = (ushort)(Convert.ToByte(arrStartIP[1]) + (Convert.ToByte(arrStartIP[0]) << 8));
            data[1] = (ushort)(Convert.ToByte(arrStartIP[3]) + (Convert.ToByte(arrStartIP[2]) << 8));

            modreply = ModFun.modWriteRegisters(io, ref p, reg, cnt, data);
            return modreply;
        }


        /// <summary>
        /// Static IP at 0x2AF and 0x2B0, decoded the same way as the DHCP start address.
        /// </summary>
        public static short GetWifi_AP_StaticIP(CIO io, 
            ref CmdDebug p, ref string ip)
        {
            short modreply = 0;

            p.cmdType = CmdDebug.CT_GET;
            p.cmdName = "WIFI_STATIC_IP";
            ushort fn = 0x03;
            ushort reg = 0x2AF;
            ushort[] data = new ushort[2];
            short cnt = 2;
            byte[] dataSwap = new byte[4];

            modreply = ModFun.modReadRegisters(io, ref p, fn, reg, cnt, data);

            if (modreply == 0)
            {
                Buffer.BlockCopy(data, 0, dataSwap, 0, cnt * 2);
                ip = String.Format("{0}.{1}.{2}.{3}", dataSwap[1], dataSwap[0], dataSwap[3], dataSwap[2]);
                string descr = ip;
                io.UpdateDescr(ref io, p.cmdName, descr);
                if (!io.hasFinishFirstUpdate)
                {
                    p.needUpdateSetCmd = true;
                    CmdDebug setCmd = new CmdDebug("SET");
                    SetWifi_AP_StaticIP(io, ref setCmd, ip);
                    p.needUpdateSetCmd = false;
                }
            }
            return modreply;
        }


        /// <summary>
        /// Packs the address the same way as SetWifi_AP_DHCPStartIP, into registers 0x2AF and
        /// 0x2B0.
        /// </summary>
        public static short SetWifi_AP_StaticIP(CIO io, 
            ref CmdDebug p, string ip)
        {
            short modreply = 0;

            p.cmdType = CmdDebug.CT_SET;
            p.cmdName = "WIFI_STATIC_IP";
            ushort reg = 0x2AF;
            ushort[] data = new ushort[2];      //IP占用四个字节
            short cnt = 2;
            string[] arrIP = ip.Split('.');
            if (arrIP.Length != 4)     //must to be split a array that contains four number
                return 4;
            data[0] = (ushort)(Convert.ToByte(arrIP[1]) + (Convert.ToByte(arrIP[0]) << 8));
            data[1] = (ushort)(Convert.ToByte(arrIP[3]) + (Convert.ToByte(arrIP[2]) << 8));

            modreply = ModFun.modWriteRegisters(io, ref p, reg, cnt, data);
            return modreply;
        }


        public static short GetWifi_AP_Mask(CIO io, 
            ref CmdDebug p, ref string mask)
        {
            short modreply = 0;

            p.cmdType = CmdDebug.CT_GET;
            p.cmdName = "WIFI_MASK";
            ushort fn = 0x03;
            ushort reg = 0x2B1;
            ushort[] data = new ushort[2];      //IP占用四个字节
            short cnt = 2;
            byte[] dataSwap = new byte[4];

            modreply = ModFun.modReadRegisters(io, ref p, fn, reg, cnt, data);

            if (modreply == 0)
            {
                Buffer.BlockCopy(data, 0, dataSwap, 0, cnt * 2);
                mask = String.Format("{0}.{1}.{2}.{3}", dataSwap[1], dataSwap[0], dataSwap[3], dataSwap[2]);
                string descr = mask;
                io.UpdateDescr(ref io, p.cmdName, descr);
                if (!io.hasFinishFirstUpdate)
                {
                    p.needUpdateSetCmd = true;
                    CmdDebug setCmd = new CmdDebug("SET");
                    SetWifi_AP_Mask(io, ref setCmd, mask);
                    p.needUpdateSetCmd = false;
                }
            }
            return modreply;
        }


        /// <summary>
        /// The same packing and part-count check as the IP setters, writing to 0x2B1 and 0x2B2.
        /// </summary>
        public static short SetWifi_AP_Mask(CIO io, 
            ref CmdDebug p, string mask)
        {
            short modreply = 0;

            p.cmdType = CmdDebug.CT_SET;
            p.cmdName = "WIFI_MASK";
            ushort reg = 0x2B1;
            ushort[] data = new ushort[2];      //IP占用四个字节
            short cnt = 2;
            string[] arrMask = mask.Split('.');
            if (arrMask.Length != 4)     //must to be split a array that contains four number
                return 4;
            data[0] = (ushort)(Convert.ToByte(arrMask[1]) + (Convert.ToByte(arrMask[0]) << 8));
            data[1] = (ushort)(Convert.ToByte(arrMask[3]) + (Convert.ToByte(arrMask[2]) << 8));

            modreply = ModFun.modWriteRegisters(io, ref p, reg, cnt, data);
            return modreply;
        }


        /// <summary>
        /// Gateway at 0x2B3 and 0x2B4, decoded like the other addresses.
        /// </summary>
        public static short GetWifi_AP_Gateway(CIO io, 
		    ref CmdDebug p, ref string gateway)
        {
            short modreply = 0;

            p.cmdType = CmdDebug.CT_GET;
            p.cmdName = "WIFI_STATIC_GATEWAY";
            ushort fn = 0x03;
            ushort reg = 0x2B3;
            ushort[] data = new ushort[2];
            short cnt = 2;
            byte[] dataSwap = new byte[4];

            modreply = ModFun.modReadRegisters(io, ref p, fn, reg, cnt, data);

            if (modreply == 0)
            {
                Buffer.BlockCopy(data, 0, dataSwap, 0, cnt * 2);
                gateway = String.Format("{0}.{1}.{2}.{3}", dataSwap[1], dataSwap[0], dataSwap[3], dataSwap[2]);
                string descr = gateway;
                io.UpdateDescr(ref io, p.cmdName, descr);
                if (!io.hasFinishFirstUpdate)
                {
                    p.needUpdateSetCmd = true;
                    CmdDebug setCmd = new CmdDebug("SET");
                    SetWifi_AP_Gateway(io, ref setCmd, gateway);
                    p.needUpdateSetCmd = false;
                }
            }
            return modreply;
        }


        /// <summary>
        /// The same packing as the other address setters, writing to 0x2B3 and 0x2B4.
        /// </summary>
        public static short SetWifi_AP_Gateway(CIO io, 
            ref CmdDebug p, string gateway)
        {
            short modreply = 0;

            p.cmdType = CmdDebug.CT_SET;
            p.cmdName = "WIFI_STATIC_GATEWAY";
            ushort reg = 0x2B3;
            ushort[] data = new ushort[2];      //IP占用四个字节
            short cnt = 2;
            string[] arrGateway = gateway.Split('.');
            if (arrGateway.Length != 4)     //must to be split a array that contains four number
                return 4;
            data[0] = (ushort)(Convert.ToByte(arrGateway[1]) + (Convert.ToByte(arrGateway[0]) << 8));
            data[1] = (ushort)(Convert.ToByte(arrGateway[3]) + (Convert.ToByte(arrGateway[2]) << 8));

            modreply = ModFun.modWriteRegisters(io, ref p, reg, cnt, data);
            return modreply;
        }


        /// <summary>
        /// Packs the SSID two characters per register, high byte first, with no length byte (unlike
        /// the password). The 16-register buffer covers 0x2B5 to 0x2C4, which is 32 characters.
        /// </summary>
        public static short SetWifi_SSID(CIO io, 
            ref CmdDebug p, string ssid)
        {
            short modreply = 0;

            p.cmdType = CmdDebug.CT_SET;
            p.cmdName = "WIFI_SSID";
            ushort reg = 0x2B5;
            short cnt = 0;
            int cmdLen = 0;
            ushort[] data = new ushort[16];
            cmdLen = ssid.Length;
            byte[] tmp = new byte[cmdLen];
            for (int i = 0; i < cmdLen; i++) { tmp[i] = Convert.ToByte(ssid[i]); }

            short j = 0;
            // Even length: every register is full. Example: "ABCD" gives cnt 2, data[0]=0x4142 and
            // data[1]=0x4344.
            if (cmdLen % 2 == 0)
            {
                cnt = (short)(cmdLen / 2);
                for (int i = 0; i < cnt * 2; i += 2)
                {
                    data[j] = (ushort)(((tmp[i]) << 8) | tmp[i + 1]);
                    j += 1;
                }
            }
            else
            {
                // Odd length: the last character sits alone in a high byte with a zero low byte.
                // Example: "ABC" gives cnt 2, data[0]=0x4142 and data[1]=0x4300.
                cnt = (short)((cmdLen + 1) / 2);
                for (int i = 0; i < (cnt - 1) * 2; i += 2)
                {
                    data[j] = (ushort)(((tmp[i]) << 8) | tmp[i + 1]);
                    j += 1;
                }
                data[j] = (ushort)(((tmp[cmdLen - 1]) << 8));
            }

            // Only cnt registers are written, so registers left over from a longer earlier SSID
            // are not changed by this call.
            modreply = ModFun.modWriteRegisters(io, ref p, reg, cnt, data);
            return modreply;
        }


        /// <summary>
        /// Register 0x2C5, the first one after the 16-register SSID block. It is shown as a plain
        /// decimal number.
        /// </summary>
        public static short GetWifi_AP_Channel(CIO io, 
            ref CmdDebug p, ref short channel)
        {
            short modreply = 0;

            p.cmdType = CmdDebug.CT_GET;
            p.cmdName = "WIFI_CHANNEL";
            ushort fn = 0x03;
            ushort reg = 0x2C5;
            ushort data = 0;
            modreply = ModFun.modReadInt(io, ref p, fn, reg, ref data);
            if (modreply == 0)
            {
                channel = (short)data;
                string descr = channel.ToString();
                io.UpdateDescr(ref io, p.cmdName, descr);
                if (!io.hasFinishFirstUpdate)
                {
                    p.needUpdateSetCmd = true;
                    CmdDebug setCmd = new CmdDebug("SET");
                    SetWifi_AP_Channel(io, ref setCmd, channel);
                    p.needUpdateSetCmd = false;
                }
            }
            return modreply;
        }


        public static short SetWifi_AP_Channel(CIO io, 
            ref CmdDebug p, short channel)
        {
            short modreply = 0;

            p.cmdType = CmdDebug.CT_SET;
            p.cmdName = "WIFI_CHANNEL";
            ushort reg = 0x2C5;
            modreply = ModFun.modWriteInt(io, ref p, reg, channel);
            return modreply;
        }


        /// <summary>
        /// Register 0x2C6. The value read is cast to short and shown in decimal, so 502 shows as
        /// "502".
        /// </summary>
        public static short GetWifi_AP_ModbusPort(CIO io, 
            ref CmdDebug p, ref short port)
        {
            short modreply = 0;

            p.cmdType = CmdDebug.CT_GET;
            p.cmdName = "WIFI_MODBUS_PORT";
            ushort fn = 0x03;
            ushort reg = 0x2C6;
            ushort data = 0;
            modreply = ModFun.modReadInt(io, ref p, fn, reg, ref data);
            if (modreply == 0)
            {
                port = (short)data;
                string descr = port.ToString();
                io.UpdateDescr(ref io, p.cmdName, descr);
                if (!io.hasFinishFirstUpdate)
                {
                    p.needUpdateSetCmd = true;
                    CmdDebug setCmd = new CmdDebug("SET");
                    SetWifi_AP_ModbusPort(io, ref setCmd, port);
                    p.needUpdateSetCmd = false;
                }
            }
            return modreply;
        }


        public static short SetWifi_AP_ModbusPort(CIO io, 
            ref CmdDebug p, short port)
        {
            short modreply = 0;

            p.cmdType = CmdDebug.CT_SET;
            p.cmdName = "WIFI_MODBUS_PORT";
            ushort reg = 0x2C6;
            modreply = ModFun.modWriteInt(io, ref p, reg, port);
            return modreply;
        }


        /// <summary>
        /// Writes 1 to register 0x2CA. No getter reads this register, and the command name is used
        /// as it stands.
        /// </summary>
        public static short SetWifi_Reset(CIO io, 
		    ref CmdDebug p)
        {
            short modreply = 0;

            p.cmdType = CmdDebug.CT_SET;
            p.cmdName = "WIFI_REST";
            ushort reg = 0x2CA;
            modreply = ModFun.modWriteInt(io, ref p, reg, 1);
            return modreply;
        }

    

        /// <summary>
        /// Reads the whole 16-register SSID block whatever the SSID's length, then turns the bytes
        /// into text through Protocol.AscArr2Str.
        /// </summary>
        public static short GetWifi_SSID(CIO io, 
            ref CmdDebug p, ref string ssid)
        {
            short modreply = 0;

            p.cmdType = CmdDebug.CT_GET;
            p.cmdName = "WIFI_SSID";
            ushort fn = 0x03;
            ushort reg = 0x2B5;
            short cnt = 16;
            ushort[] data = new ushort[16];
            byte[] dataSwap = new byte[32];

            modreply = ModFun.modReadRegisters(io, ref p, fn, reg, cnt, data);

            if (modreply == 0)
            {
                byte[] tmp = new byte[32];
                Buffer.BlockCopy(data, 0, dataSwap, 0, cnt * 2);
                // This is the same pair swap as in GetWifi_Password, so tmp holds the characters
                // in the order SetWifi_SSID packed them.
                for (int i = 0; i < 32; i += 2)
                {
                    tmp[i] = dataSwap[i + 1];
                    tmp[i + 1] = dataSwap[i];
                }
                ssid = Protocol.AscArr2Str(tmp);
                string descr = ssid;
                io.UpdateDescr(ref io, p.cmdName, descr);
                if (!io.hasFinishFirstUpdate)
                {
                    p.needUpdateSetCmd = true;
                    CmdDebug setCmd = new CmdDebug("SET");
                    // SetWifi_SSID packs again from ssid.Length, so the number of registers it
                    // writes follows the decoded text, not the 16 that were read.
                    SetWifi_SSID(io, ref setCmd, ssid);
                    p.needUpdateSetCmd = false;
                }
            }
            return modreply;
        }
    }
}
