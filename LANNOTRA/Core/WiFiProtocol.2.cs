/*
 * Reads and writes a device's Wi-Fi settings as Modbus registers through the ModFun helpers, with
 * one Get/Set pair per setting that shares the same register address and command name. Every Get
 * sets p.cmdType to REG and p.cmdName, reads one or more registers, and converts the value into a
 * display string for io.UpdateDescr. While io.hasFinishFirstUpdate is false, it then writes the
 * value straight back through its Set partner. Every Set sets SET_REG and the same name, packs the
 * value into registers and writes them. Each method returns the ModFun or CIO.ERROR code as a
 * short.
 */
using System;

namespace LANNOTRA
{
    /// <summary>
    /// The class holds no fields; all state passes through the io connection and the CmdDebug
    /// objects that callers hand in.
    /// </summary>
    static public class WiFiProtocol
    {
         /// <summary>
        /// 讀取無線網路操作模式(Station/Access Point)
        /// </summary>
        /// <param name="io"></param>
        /// <param name="p"></param>
        /// <param name="mode"></param>
        /// <returns></returns>
        static public short GetWiFi_Mode(CIO io, ref CmdDebug p, ref short mode)
        {
            // Reads the operating mode from the single register 641. If the read fails, the method
            // returns the ModFun code at once, leaving mode and the description untouched.
            short Result = 0;

            p.cmdType = (int)RefTuple.UPDATE_TYPE.REG;
            p.cmdName = "WIFI_MODE";

            // The value 3 is passed as ModbusAdr to every read in this class, while the write
            // helpers take no such argument.
            ushort ModbusAdr = 3;
            ushort RegAdr = 641;

            // Indexed by the register value: 0 gives "Station", 2 gives "AP" and 1 gives an empty
            // description. A value above 2 makes the lookup below throw IndexOutOfRangeException.
            String[] mode2str = {"Station", "", "AP"};

            ushort data=0;
            Result = ModFun.modReadInt(io, ref p, ModbusAdr, RegAdr, ref data);
            if (Result == (short)CIO.ERROR.NoError)
            {
                mode = (short)data;
            }
            else return Result;

            string str = mode2str[mode];
            
            io.UpdateDescr(ref io, p.cmdName, str);

            // On the first update pass, the value just read is written back through the Set
            // method. The same block is repeated in every Get here.
            if (io.hasFinishFirstUpdate == false) //第一次更新時
            {
                // The write gets a fresh CmdDebug because Set overwrites cmdType and cmdName,
                // which keeps p's REG stamp intact. Only p's needUpdateSetCmd flag is raised, and
                // only for the duration of the write.
                p.needUpdateSetCmd = true;
                CmdDebug SetP = new CmdDebug("SET");
                
                // The write's result is discarded, so the returned code reflects only the read.
                SetWiFi_Mode(io, ref SetP, mode);

                p.needUpdateSetCmd = false;
            }

            return Result;
        }

        /// <summary>
        /// 設定無線網路操作模式(Station/Access Point)
        /// </summary>
        /// <param name="io"></param>
        /// <param name="mode"></param>
        /// <returns></returns>
        static public short SetWiFi_Mode(CIO io,ref CmdDebug p, short mode)
        {
            // Writes mode unchanged to register 641 with no range check. The Get's table names
            // only 0 and 2.
            short Result = 0;

            p.cmdType = (int)RefTuple.UPDATE_TYPE.SET_REG;

            p.cmdName = "WIFI_MODE";

            ushort RegAdr = 641;

            Result = ModFun.modWriteInt(io, ref p, RegAdr, mode);

            return Result;
        }

        /// <summary>
        /// 讀取AP模式下的無線網路加密方式
        /// </summary>
        /// <param name="io"></param>
        /// <param name="security"></param>
        /// <returns></returns>
        static public short GetWifi_Security(CIO io, ref CmdDebug p, ref short security)
        {
            // Reads the security mode from register 642. The same table indexes 0 to 2 as Open,
            // WEP and WPA, and a larger value throws at the lookup.
            short Result = 0;

            p.cmdType = (int)RefTuple.UPDATE_TYPE.REG;
            p.cmdName = "WIFI_SECURITY";

            ushort ModbusAdr = 3;
            ushort RegAdr = 642;
            String[] mode2str = {
                                        "Open",
                                        "WEP",
                                        "WPA"
                                    };
            ushort data = 0;
            Result=ModFun.modReadInt(io, ref p, ModbusAdr, RegAdr, ref data);
            if (Result == (short)CIO.ERROR.NoError)
            {
                security = (short)data;
               
                string str = mode2str[security];
                io.UpdateDescr(ref io, p.cmdName, str);

                // The write-back passes the raw security value, so the device receives exactly
                // what it reported.
                if (io.hasFinishFirstUpdate == false) //第一次更新時
                {
                    p.needUpdateSetCmd = true;
                    CmdDebug SetP = new CmdDebug("SET");
                    
                    SetWiFi_Security(io, ref SetP, security);

                    p.needUpdateSetCmd = false;
                }
            }
            return Result;
        }

        /// <summary>
        /// 設定AP模式下的無線網路加密方式
        /// </summary>
        /// <param name="io"></param>
        /// <param name="security"></param>
        /// <returns></returns>
        static public short SetWiFi_Security(CIO io,ref CmdDebug p, short security)
        {
            // Writes security unchanged to register 642. GetWifi_Password and SetWifi_Password
            // expect the same 1/2 codes for WEP and WPA.
            short Result = 0;

            p.cmdType = (int)RefTuple.UPDATE_TYPE.SET_REG;
            p.cmdName = "WIFI_SECURITY";

            ushort RegAdr = 642;

            Result = ModFun.modWriteInt(io, ref p, RegAdr, security);
          
            return Result;
        }

        /// <summary>
        /// 讀取解鎖密碼
        /// </summary>
        /// <param name="io"></param>
        /// <param name="securityMode">Open(0),WEP(1),WAP(2)</param>
        /// <param name="pwd"></param>
        /// <returns></returns>
        static public short GetWifi_Password(CIO io, ref CmdDebug p, short securityMode, ref String pwd)
        {
            // The security mode is not read from the device here; the caller supplies it, and it
            // selects which register block holds the password.
            short Result = 0;

            p.cmdType = (int)RefTuple.UPDATE_TYPE.REG;

            p.cmdName = "WIFI_PASSWORD";

            ushort ModbusAdr = 3;

            // These defaults are always replaced in the accepted branches below, because any other
            // mode returns before any I/O.
            ushort RegAdr = 642;

            short RegCnt = 32;

            // The buffer holds 64 entries, but only RegCnt of them are filled by the read.
            ushort[] Temp_P=new ushort[64];
            
            String[] mode2str = {
                                        "Open",
                                        "WEP",
                                        "WPA"
                                    };
            // WEP uses 7 registers from 643 (14 bytes: a length byte plus up to 13 characters).
            // WPA uses 32 registers from 650 (64 bytes: a length byte plus up to 63). Since 643 +
            // 7 = 650, the WEP block ends where the WPA block starts.
            if (securityMode == 1)
            {
                RegCnt = 7;
                RegAdr = 643;
            }
            else if (securityMode == 2)
            {
                RegCnt = 32;
                RegAdr = 650;
            }
            else return (short)CIO.ERROR.InvalidParameter;
           
            byte[] data = new byte[RegCnt * 2];

            Result = ModFun.modReadRegisters(io, ref p, ModbusAdr, RegAdr, RegCnt, Temp_P);
            if (Result == (short)CIO.ERROR.NoError)
            {
                byte[] temp_d = new byte[RegCnt * 2];
                
                // BlockCopy copies the ushorts' in-memory bytes. On a little-endian host, each
                // register's low byte lands first.
                Buffer.BlockCopy(Temp_P, 0, data, 0, RegCnt * 2); 
                //交換為低字節在前
                int i = 0;
                // Swaps each pair so that the register's high byte comes first. For example, a
                // first register of 0x0561 becomes temp_d[0] = 0x05 and temp_d[1] = 0x61.
                for (i = 0; i < RegCnt * 2; i += 2)
                {
                    temp_d[i] = data[i + 1];
                    temp_d[i + 1] = data[i];
                }
            
                int pwd_len = 0;
                // The first byte is the password length. In the example, 5 means the characters
                // are temp_d[1] to temp_d[5]. A length byte above RegCnt*2-1 would index past
                // temp_d and throw.
                pwd_len = temp_d[0];
                byte[] temp_pwd = new byte[pwd_len + 1];
                pwd = "";
                // Each byte becomes one char with a code point from 0 to 255. The length byte
                // alone bounds the text, and no terminator is checked.
                for (i = 0; i < pwd_len; i++)
                    pwd += Convert.ToChar(temp_d[i + 1]);
                
                string str = mode2str[securityMode]+" Password:"+pwd;
                io.UpdateDescr(ref io, p.cmdName, str);

                if (io.hasFinishFirstUpdate == false) //第一次更新時
                {
                    p.needUpdateSetCmd = true;
                    CmdDebug SetP = new CmdDebug("SET");
                    
                    // The write-back re-encodes the decoded text with the same securityMode, so it
                    // goes back to the same register block in the same length-prefixed layout.
                    SetWifi_Password(io, ref SetP, securityMode, pwd);

                    p.needUpdateSetCmd = false;
                }
            }
            return Result;
        }

        /// <summary>
        /// 設定解鎖密碼
        /// </summary>
        /// <param name="io"></param>
        /// <param name="securityMode"></param>
        /// <param name="pwd"></param>
        /// <returns></returns>
        static public short SetWifi_Password(CIO io,ref CmdDebug p, short securityMode, String pwd)
        {
            // Packs the password in the layout GetWifi_Password decodes: the first register
            // carries the length in its high byte and the first character in its low byte, and the
            // remaining characters follow two per register, high byte first.
            short Result = 0;

            p.cmdType = (int)RefTuple.UPDATE_TYPE.SET_REG;

            p.cmdName = "WIFI_PASSWORD";

            ushort RegAdr = 642;

            short RegCnt = 0;

            ushort[] Temp_P = new ushort[64];

            int pwdLen = pwd.Length;

            if (securityMode == 1)
            {
                RegAdr = 643;

                // The limits of 13 and 63 keep the encoded size at most 7 and 32 registers, the
                // same counts GetWifi_Password reads for WEP and WPA.
                if (pwdLen > 13) return (short)CIO.ERROR.InvalidParameter;
            }
            else if (securityMode == 2)
            {
                RegAdr = 650;

                if (pwdLen > 63) return (short)CIO.ERROR.InvalidParameter;
            }
            else return (short)CIO.ERROR.InvalidParameter;
            //讀Password字節數
            byte[] Tpwd = new byte[pwdLen];

            //讀Password
            int i = 0;
            for (i = 0; i < pwdLen; i++)
                Tpwd[i] = Convert.ToByte(pwd[i]);

            // An empty password gives 0 here, and RegCnt becomes 1 below, so a single zero-length
            // register is written.
            Temp_P[0] = (ushort)(pwdLen << 8 | (pwdLen > 0 ? Tpwd[0] : 0));
            short k = 1;
            // Even length, traced with "abcd": RegCnt = 4/2+1 = 3. The loop runs only at i = 1,
            // giving Temp_P[1] = b<<8|c, and the last character goes alone as Temp_P[2] = d<<8.
            // The result is [4,a][b,c][d,0].
            if (pwdLen % 2 == 0)
            {
                RegCnt = (short)((pwdLen >> 1) + 1);

                // The bound (RegCnt-2)*2 leaves the final odd character for the separate statement
                // below. With "ab", the bound is 0, so only Temp_P[1] = b<<8 is set.
                for (i = 1; i < (RegCnt - 2) * 2; i += 2)
                {
                    Temp_P[k] = (ushort)(Tpwd[i] << 8 | Tpwd[i + 1]);
                    k++;
                }
                if (pwdLen > 0)
                    Temp_P[k] = (ushort)(Tpwd[pwdLen - 1] << 8);
            }
            else
            {
                // Odd length, traced with "abcde": RegCnt = 6>>1 = 3. The loop fills Temp_P[1] =
                // [b,c] and Temp_P[2] = [d,e], giving [5,a][b,c][d,e] with no padding byte. Both
                // branches give length/2 + 1 registers, using integer division.
                RegCnt=(short)(pwdLen + 1 >> 1);

                for (i = 1; i < (RegCnt - 1) * 2; i += 2)
                {
                    Temp_P[k] = (ushort)(Tpwd[i] << 8 | Tpwd[i + 1]);
                    k++;
                }
            }
            
            // Only the first RegCnt entries of Temp_P are sent, starting at the block chosen by
            // securityMode.
            Result = ModFun.modWriteRegisters(io, ref p, RegAdr, RegCnt, Temp_P);
            if (Result == (short)CIO.ERROR.NoError)
            {
               
            }
            return Result;
        }

        /// <summary>
        /// 讀取Station IP取得模式
        /// </summary>
        /// <param name="io"></param>
        /// <param name="ip_mode"></param>
        /// <returns></returns>
        static public short GetWifi_StationIPMode(CIO io, ref CmdDebug p, ref short ipMode)
        {
            // Reads register 686, where 0 is shown as "static IP" and 1 as "DHCP". Any other value
            // throws at the lookup.
            short Result = 0;

            p.cmdType = (int)RefTuple.UPDATE_TYPE.REG;
            p.cmdName = "WIFI_IPMODE";

            ushort ModbusAdr = 3;

            ushort RegAdr = 686;
            ushort mode = 0;

            String[] mode2str = {"static IP", "DHCP"};

            Result = ModFun.modReadInt(io, ref p, ModbusAdr, RegAdr, ref mode);
            if (Result == (short)CIO.ERROR.NoError)
            {
                ipMode = (short)mode;
                string str=mode2str[ipMode];
                io.UpdateDescr(ref io, p.cmdName,str);

                if (io.hasFinishFirstUpdate == false) //第一次更新時
                {
                    p.needUpdateSetCmd = true;
                    CmdDebug SetP = new CmdDebug("SET");

                    SetWifi_StationIPMode(io, ref SetP, ipMode);
                    p.needUpdateSetCmd = false;
                }
            }
            return Result;
        }

        /// <summary>
        /// 設定Station IP取得模式
        /// </summary>
        /// <param name="io"></param>
        /// <param name="iPMode"></param>
        /// <returns></returns>
        static public short SetWifi_StationIPMode(CIO io,ref CmdDebug p, short iPMode)
        {
            // Writes iPMode unchanged to register 686, with no range check.
            short Result = 0;

            p.cmdType = (int)RefTuple.UPDATE_TYPE.SET_REG;

            p.cmdName = "WIFI_IPMODE";

            ushort RegAdr = 686;

            Result = ModFun.modWriteInt(io, ref p, RegAdr, iPMode);
            if (Result == (short)CIO.ERROR.NoError)
            {
               
            }
            return Result;
        }

        /// <summary>
        /// 讀取DHCP啟用狀態
        /// </summary>
        /// <param name="io"></param>
        /// <param name="enStatus"></param>
        /// <returns></returns>
        static public short GetWifi_AP_DHCPEnStatus(CIO io, ref CmdDebug p, ref short enStatus)
        {
            // Reads register 682, where 0 is shown as "DHCP disable" and 1 as "DHCP enable". Other
            // values throw at the lookup.
            short Result = 0;

            p.cmdType = (int)RefTuple.UPDATE_TYPE.REG;

            p.cmdName = "WIFI_DHCP";

            ushort ModbusAdr = 3;

            ushort RegAdr = 682;

            ushort status = 0;

            String[] en2str = {"DHCP disable", "DHCP enable"};

            Result = ModFun.modReadInt(io, ref p, ModbusAdr, RegAdr, ref status);
            if (Result == (short)CIO.ERROR.NoError)
            {
                enStatus = (short)status;

                string str = en2str[enStatus];
                
                io.UpdateDescr(ref io, p.cmdName, str);

                if (io.hasFinishFirstUpdate == false) //第一次更新時
                {
                    p.needUpdateSetCmd = true;
                    CmdDebug SetP = new CmdDebug("SET");
                    
                    SetWifi_AP_DHCPEnStatus(io, ref SetP, enStatus);

                    p.needUpdateSetCmd = false;
                }
            }
            return Result;
        }

        /// <summary>
        /// 設定DHCP啟用狀態
        /// </summary>
        /// <param name="io"></param>
        /// <param name="enStatus"></param>
        /// <returns></returns>
        static public short SetWifi_AP_DHCPEnStatus(CIO io,ref CmdDebug p, short enStatus)
        {
            // Writes enStatus unchanged to register 682.
            short Result = 0;

            p.cmdType = (int)RefTuple.UPDATE_TYPE.SET_REG;

            p.cmdName = "WIFI_DHCP";

            ushort RegAdr = 682;

            Result = ModFun.modWriteInt(io, ref p, RegAdr, enStatus);
            if (Result == (short)CIO.ERROR.NoError)
            {
                
            }
            return Result;
        }

        /// <summary>
        /// 讀取DHCP下IP起始位置
        /// </summary>
        /// <param name="io"></param>
        /// <param name="startIP"></param>
        /// <returns></returns>
        static public short GetWifi_AP_DHCPStartIP(CIO io, ref CmdDebug p, ref String startIP)
        {
            // Reads the start address from two registers, 683 and 684, each holding two octets
            // high byte first. The static IP, mask and gateway methods below use the same layout.
            short Result = 0;

            p.cmdType = (int)RefTuple.UPDATE_TYPE.REG;

            p.cmdName = "WIFI_STARTIP";

            ushort ModbusAdr = 3;

            ushort RegAdr = 683;

            ushort[] start_ip = new ushort[2];
            String str;

            short ip_cnt = 2;
            byte[] data_ip = new byte[4];

            Result = ModFun.modReadRegisters(io, ref p, ModbusAdr, RegAdr, ip_cnt, start_ip);
            if (Result == (short)CIO.ERROR.NoError)
            {
                Buffer.BlockCopy(start_ip, 0, data_ip, 0, ip_cnt * 2); //複製數組
                
                str = data_ip[1] + "." + data_ip[0] + "."
                    + data_ip[3] + "." + data_ip[2];
              
                startIP = str;
                io.UpdateDescr(ref io, p.cmdName, str);

                if (io.hasFinishFirstUpdate == false) //第一次更新時
                {
                    p.needUpdateSetCmd = true;
                    CmdDebug SetP = new CmdDebug("SET");

                    // The dotted string is parsed again by the Set method and goes back to the
                    // same two registers.
                    SetWifi_AP_DHCPStartIP(io, ref SetP, startIP);
                    p.needUpdateSetCmd = false;
                }
            }
            return Result;
        }

        /// <summary>
        /// 設定DHCP下IP起始位置
        /// </summary>
        /// <param name="io"></param>
        /// <param name="startIP"></param>
        /// <returns></returns>
        //修改為:xxx.xxx.xxx.xxx傳入参数
        static public short SetWifi_AP_DHCPStartIP(CIO io, ref CmdDebug p, String startIP)
        {
            // Expects dotted text with exactly four parts. Any other count returns
            // InvalidParameter before any I/O.
            short Result = 0;

            p.cmdType = (int)RefTuple.UPDATE_TYPE.SET_REG;

            p.cmdName = "WIFI_STARTIP";

            ushort RegAdr = 683;

            ushort[] start_ip = new ushort[2];
            short ip_cnt = 2;

            String[] temp_start_ip = startIP.Split('.');
            if (temp_start_ip.Length != 4) return (short)CIO.ERROR.InvalidParameter;

            start_ip[0] = (ushort)(Convert.ToByte(temp_start_ip[1])
                                 + (Convert.ToByte(temp_start_ip[0]) << 8));
            start_ip[1] = (ushort)(Convert.ToByte(temp_start_ip[3])
                                 + (Convert.ToByte(temp_start_ip[2]) << 8));

            Result = ModFun.modWriteRegisters(io, ref p, RegAdr, ip_cnt, start_ip);
            if (Result == (short)CIO.ERROR.NoError)
            {
               
            }
            return Result;
        }

        /// <summary>
        /// 讀取Static IP
        /// </summary>
        /// <param name="io"></param>
        /// <param name="ip"></param>
        /// <returns></returns>
        static public short GetWifi_AP_StaticIP(CIO io, ref CmdDebug p, ref String ip)
        {
            // Reads registers 687 and 688 in the same two-octets-per-register layout as the DHCP
            // start address.
            short Result = 0;

            p.cmdType = (int)RefTuple.UPDATE_TYPE.REG;

            p.cmdName = "WIFI_STATIC_IP";

            ushort ModbusAdr = 3;

            ushort RegAdr = 687;

            ushort[] static_ip = new ushort[2];
           

            short ip_cnt = 2;
            byte[] data_ip = new byte[4];
            

            Result = ModFun.modReadRegisters(io, ref p, ModbusAdr, RegAdr, ip_cnt, static_ip);
            if (Result == (short)CIO.ERROR.NoError)
            {
                Buffer.BlockCopy(static_ip, 0, data_ip, 0, ip_cnt * 2); //複製數組
                
                ip = data_ip[1] + "." + data_ip[0] + "."
                   + data_ip[3] + "." + data_ip[2];
                
                string str = ip; 
                io.UpdateDescr(ref io, p.cmdName,  str);

                if (io.hasFinishFirstUpdate == false) //第一次更新時
                {
                    p.needUpdateSetCmd = true;
                    CmdDebug SetP = new CmdDebug("SET");

                    SetWifi_AP_StaticIP(io, ref SetP, ip);
                    p.needUpdateSetCmd = false;
                }
            }
            return Result;
        }

        /// <summary>
        /// 設定Static IP
        /// </summary>
        /// <param name="io"></param>
        /// <param name="ip"></param>
        /// <returns></returns>
        //修改為:xxx.xxx.xxx.xxx傳入参数
        static public short SetWifi_AP_StaticIP(CIO io,ref CmdDebug p, String ip)
        {
            // Packs four dotted parts into registers 687 and 688. A part count other than four
            // returns InvalidParameter, and a part that is not a number from 0 to 255 throws.
            short Result = 0;

            p.cmdType = (int)RefTuple.UPDATE_TYPE.SET_REG;

            p.cmdName = "WIFI_STATIC_IP";

            ushort RegAdr = 687;

            ushort[] static_ip = new ushort[2];
            
            short ip_cnt = 2;

            String[] temp_ip = ip.Split('.');
            if (temp_ip.Length != 4) return (short)CIO.ERROR.InvalidParameter;

            static_ip[0] = (ushort)(Convert.ToByte(temp_ip[1])
                                    + (Convert.ToByte(temp_ip[0]) << 8));
            static_ip[1] = (ushort)(Convert.ToByte(temp_ip[3]) 
                                    + (Convert.ToByte(temp_ip[2]) << 8));

            Result = ModFun.modWriteRegisters(io, ref p, RegAdr, ip_cnt, static_ip);
            if (Result == (short)CIO.ERROR.NoError)
            {
            }
            return Result;
        }

        /// <summary>
        /// 讀取Static MASK
        /// </summary>
        /// <param name="io"></param>
        /// <param name="mask"></param>
        /// <returns></returns>
        static public short GetWifi_AP_Mask(CIO io, ref CmdDebug p, ref String mask)
        {
            short Result = 0;

            p.cmdType = (int)RefTuple.UPDATE_TYPE.REG;

            p.cmdName = "WIFI_MASK";

            ushort ModbusAdr = 3;

            ushort RegAdr = 689;

            ushort[] static_mask = new ushort[2];
            
            short ip_cnt = 2;
            byte[] data_ip = new byte[4];
           
            Result = ModFun.modReadRegisters(io, ref p, ModbusAdr, RegAdr, ip_cnt, static_mask);
            if (Result == (short)CIO.ERROR.NoError)
            {
               
                Buffer.BlockCopy(static_mask, 0, data_ip, 0, ip_cnt * 2); //複製數組
              
                mask = data_ip[1] + "." + data_ip[0] + "."
                     + data_ip[3] + "." + data_ip[2];
              
                string str =mask;
                io.UpdateDescr(ref io, p.cmdName, str);

                if (io.hasFinishFirstUpdate == false) //第一次更新時
                {
                    p.needUpdateSetCmd = true;
                    CmdDebug SetP = new CmdDebug("SET");

                    SetWifi_AP_Mask(io, ref SetP, mask);
                    p.needUpdateSetCmd = false;
                }
            }
            return Result;
        }

        /// <summary>
        /// 設定Static MASK
        /// </summary>
        /// <param name="io"></param>
        /// <param name="mask"></param>
        /// <returns></returns>
        //修改為:xxx.xxx.xxx.xxx傳入参数
        static public short SetWifi_AP_Mask(CIO io , ref CmdDebug p, String mask)
        {
            // Packs four dotted parts into registers 689 and 690, first octet in the high byte. A
            // part count other than four returns InvalidParameter.
            short Result = 0;

            p.cmdType = (int)RefTuple.UPDATE_TYPE.SET_REG;

            p.cmdName = "WIFI_MASK";

            ushort RegAdr = 689;

            ushort[] static_mask=new ushort[2];
            
            short ip_cnt = 2;
            
            String[] temp_mask = mask.Split('.');
            if (temp_mask.Length != 4) return (short)CIO.ERROR.InvalidParameter;

            static_mask[0] = (ushort)(Convert.ToByte(temp_mask[1]) 
                                     + (Convert.ToByte(temp_mask[0]) << 8));
            static_mask[1] = (ushort)(Convert.ToByte(temp_mask[3])
                                     + (Convert.ToByte(temp_mask[2]) << 8));

            Result = ModFun.modWriteRegisters(io, ref p, RegAdr, ip_cnt, static_mask);
            if (Result == (short)CIO.ERROR.NoError)
            {
                
            }
            return Result;
        }

        /// <summary>
        /// 讀取Static Gateway
        /// </summary>
        /// <param name="io"></param>
        /// <param name="gateway"></param>
        /// <returns></returns>
        static public short GetWifi_AP_Gateway(CIO io,ref CmdDebug p, ref String gateway)
        {
            // Reads the gateway from registers 691 and 692 in the same two-octets-per-register
            // layout.
            short Result = 0;

            p.cmdType = (int)RefTuple.UPDATE_TYPE.REG;

            p.cmdName = "WIFI_STATIC_GATEWAY";

            ushort ModbusAdr = 3;

            ushort RegAdr = 691;

            ushort[] static_gateway=new ushort[2];
            
            short ip_cnt = 2;
            byte[] data_ip = new byte[4];
          
            Result = ModFun.modReadRegisters(io, ref p, ModbusAdr, RegAdr, ip_cnt, static_gateway);
            if (Result == (short)CIO.ERROR.NoError)
            {
                Buffer.BlockCopy(static_gateway, 0, data_ip, 0, ip_cnt * 2); //複製數組
                
                gateway = data_ip[1] + "." + data_ip[0] + "."
                        + data_ip[3] + "." + data_ip[2];

                string str =gateway;
              
                io.UpdateDescr(ref io, p.cmdName, str);

                if (io.hasFinishFirstUpdate == false) //第一次更新時
                {
                    p.needUpdateSetCmd = true;
                    CmdDebug SetP = new CmdDebug("SET");

                    SetWifi_AP_Gateway(io, ref SetP, gateway);
                    p.needUpdateSetCmd = false;
                }
            }
            return Result;
        }

        /// <summary>
        /// 設定Static Gateway
        /// </summary>
        /// <param name="io"></param>
        /// <param name="gateway"></param>
        /// <returns></returns>
        //修改為:xxx.xxx.xxx.xxx傳入参数
        static public short SetWifi_AP_Gateway(CIO io, ref CmdDebug p, String gateway)
        {
            // Packs four dotted parts into registers 691 and 692. Parsing throws for a part that
            // is not a number from 0 to 255.
            short Result = 0;

            p.cmdType = (int)RefTuple.UPDATE_TYPE.SET_REG;

            p.cmdName = "WIFI_STATIC_GATEWAY";

            ushort RegAdr = 691;

            ushort[] static_gateway = new ushort[2];
           
            short ip_cnt = 2;
            
            String[] temp_gateway = gateway.Split('.');
            if (temp_gateway.Length != 4) return (short)CIO.ERROR.InvalidParameter;

            static_gateway[0] = (ushort)(Convert.ToByte(temp_gateway[1]) 
                                       + (Convert.ToByte(temp_gateway[0]) << 8));
            static_gateway[1] = (ushort)(Convert.ToByte(temp_gateway[3]) 
                                       + (Convert.ToByte(temp_gateway[2]) << 8));

            Result = ModFun.modWriteRegisters(io, ref p, RegAdr, ip_cnt, static_gateway);
            if (Result == (short)CIO.ERROR.NoError)
            {
                
            }
            return Result;
        }

        /// <summary>
        /// 讀取網路名稱
        /// </summary>
        /// <param name="io"></param>
        /// <param name="ssid"></param>
        /// <returns></returns>
        static public short GetWifi_SSID(CIO io, ref CmdDebug p, ref String ssid)
        {
            // Reads 16 registers from 693 (32 bytes, registers 693 to 708), ending just before the
            // channel register at 709.
            short Result = 0;

            p.cmdType = (int)RefTuple.UPDATE_TYPE.REG;

            p.cmdName = "WIFI_SSID";

            ushort ModbusAdr = 3;

            ushort RegAdr = 693;

            short RegCnt = 16;

            ushort[] Temp_P=new ushort[16];
           
            byte[] TempssidBuf=new byte[32];

            Result = ModFun.modReadRegisters(io, ref p, ModbusAdr, RegAdr, RegCnt, Temp_P);
            if (Result == (short)CIO.ERROR.NoError)
            {
                byte[] tempSsid2=new byte[32];

                Buffer.BlockCopy(Temp_P, 0, TempssidBuf, 0, RegCnt * 2); //複製數組
                //交換為低字節在前

                int i = 0;
                // The same high-byte-first swap as the password read. Unlike the password, there
                // is no length prefix, so all 32 bytes go to Protocol.AscArr2Str.
                for (i = 0; i < 32; i += 2)
                {
                    tempSsid2[i] = TempssidBuf[i + 1];
                    tempSsid2[i + 1] = TempssidBuf[i];
                }
                
                ssid = Protocol.AscArr2Str(tempSsid2);
                string str = ssid;
                io.UpdateDescr(ref io, p.cmdName, str);

                if (io.hasFinishFirstUpdate == false) //第一次更新時
                {
                    p.needUpdateSetCmd = true;
                    CmdDebug SetP = new CmdDebug("SET");

                    SetWifi_SSID(io, ref SetP, ssid);
                    p.needUpdateSetCmd = false;
                }
            }
            return Result;
        }

        /// <summary>
        /// 設定網路名稱
        /// </summary>
        /// <param name="io"></param>
        /// <param name="ssid"></param>
        /// <returns></returns>
        static public short SetWifi_SSID(CIO io,ref CmdDebug p,String ssid)
        {
            // Packs the SSID two characters per register, high byte first, with no length prefix,
            // starting at register 693.
            short Result = 0;

            p.cmdType = (int)RefTuple.UPDATE_TYPE.SET_REG;
            p.cmdName = "WIFI_SSID";

            ushort RegAdr = 693;

            short RegCnt = 0;

            int ssidLen = 0;

            // Temp_P has 16 entries, so an SSID longer than 32 characters overruns it in the
            // packing loops and throws IndexOutOfRangeException.
            ushort[] Temp_P=new ushort[16];

            ssidLen = ssid.Length;

            byte[] tempSsid=new byte[ssidLen];



            int i = 0;
            for (i = 0; i < ssidLen; i++)
                tempSsid[i] = Convert.ToByte(ssid[i]);

            short k = 0;

            // Even length: "abcd" gives RegCnt = 2 and the registers [a,b][c,d]. An empty SSID
            // passes RegCnt 0 to modWriteRegisters.
            if (ssidLen % 2 == 0)
            {
                RegCnt = (short)(ssidLen >> 1);

                for (i = 0; i < RegCnt * 2; i += 2)
                {
                    Temp_P[k] = (ushort)(tempSsid[i] << 8 | tempSsid[i + 1]);
                    k++;
                }
            }
            else
            {
                // Odd length: "abc" gives RegCnt = 2. The loop fills [a,b], and the last character
                // sits alone in a high byte as [c,0].
                RegCnt = (short)(ssidLen + 1 >> 1);

                for (i = 0; i < (RegCnt - 1) * 2; i += 2)
                {
                    Temp_P[k] = (ushort)(tempSsid[i] << 8 | tempSsid[i + 1]);
                    k++;
                }
                Temp_P[k] = (ushort)(tempSsid[ssidLen - 1] << 8);
            }
        
            // Only RegCnt registers are written, so this call does not touch the registers after
            // the new SSID within the 16-register area.
            Result = ModFun.modWriteRegisters(io, ref p, RegAdr, RegCnt, Temp_P);
            if (Result == (short)CIO.ERROR.NoError)
            {
               
            }
            
            return Result;
        }

        /// <summary>
        /// 讀取通道
        /// </summary>
        /// <param name="io"></param>
        /// <param name="channel"></param>
        /// <returns></returns>
        static public short GetWifi_AP_Channel(CIO io, ref CmdDebug p, ref short channel)
        {
            // Reads the channel as one value from register 709, with no table lookup, so any value
            // is accepted.
            short Result = 0;

            p.cmdType = (int)RefTuple.UPDATE_TYPE.REG;

            p.cmdName = "WIFI_CHANNEL";

            ushort ModbusAdr = 3;

            ushort RegAdr = 709;

            ushort chan = 0;

            Result = ModFun.modReadInt(io, ref p, ModbusAdr, RegAdr, ref chan);
            if (Result == (short)CIO.ERROR.NoError)
            {
                // The (short) cast keeps the 16 bits, so a register value above 32767 comes back
                // negative.
                channel = (short)chan;

                string str = channel.ToString();
                io.UpdateDescr(ref io, p.cmdName, str);

                if (io.hasFinishFirstUpdate == false) //第一次更新時
                {
                    p.needUpdateSetCmd = true;
                    CmdDebug SetP = new CmdDebug("SET");

                    SetWifi_AP_Channel(io, ref SetP, channel);
                    p.needUpdateSetCmd = false;
                }
            }
            return Result;
        }

        /// <summary>
        /// 設定通道
        /// </summary>
        /// <param name="io"></param>
        /// <param name="channel"></param>
        /// <returns></returns>
        static public short SetWifi_AP_Channel(CIO io ,ref CmdDebug p,short channel)
        {
            // Writes channel unchanged to register 709, with no range check.
            short Result = 0;

            p.cmdType = (int)RefTuple.UPDATE_TYPE.SET_REG;

            p.cmdName = "WIFI_CHANNEL";

            ushort RegAdr = 709;

            Result = ModFun.modWriteInt(io, ref p, RegAdr, channel);
            if (Result == (short)CIO.ERROR.NoError)
            {
                
            }
            return Result;
        }

        /// <summary>
        /// 讀取Modbus埠號
        /// </summary>
        /// <param name="io"></param>
        /// <param name="port"></param>
        /// <returns></returns>
        static public short GetWifi_AP_ModbusPort(CIO io,ref CmdDebug p, ref short port)
        {
            // Reads the port from register 710 into a short. A port of 50000 is returned as
            // -15536, because the 16 bits are reinterpreted as signed.
            short Result = 0;

            p.cmdType = (int)RefTuple.UPDATE_TYPE.REG;

            p.cmdName = "WIFI_MODBUS_PORT";

            ushort ModbusAdr = 3;

            ushort RegAdr = 710;

            ushort num = 0;

            Result = ModFun.modReadInt(io,ref p, ModbusAdr, RegAdr, ref num);
            if (Result == (short)CIO.ERROR.NoError)
            {
                port = (short)num;

                string str = port.ToString();
                io.UpdateDescr(ref io, p.cmdName, str);

                if (io.hasFinishFirstUpdate == false) //第一次更新時
                {
                    p.needUpdateSetCmd = true;
                    CmdDebug SetP = new CmdDebug("SET");

                    SetWifi_AP_ModbusPort(io, ref SetP, port);
                    p.needUpdateSetCmd = false;
                }

            }
            return Result;
        }

        /// <summary>
        /// 設定Modbus埠號
        /// </summary>
        /// <param name="io"></param>
        /// <param name="port"></param>
        /// <returns></returns>
        static public short SetWifi_AP_ModbusPort(CIO io, ref CmdDebug p,short port)
        {
            // Writes port unchanged to register 710. A port read back negative by the Get carries
            // the same 16 bits, so the write-back passes those bits on unchanged.
            short Result = 0;

            p.cmdType = (int)RefTuple.UPDATE_TYPE.SET_REG;

            p.cmdName = "WIFI_MODBUS_PORT";

            ushort RegAdr = 710;

            Result = ModFun.modWriteInt(io, ref p, RegAdr, port);
            if (Result == (short)CIO.ERROR.NoError)
            {

            }
            return Result;
        }

        /// <summary>
        /// Reset會使網路設置還原為出廠設置
        /// </summary>
        /// <param name="io"></param>
        /// <returns></returns>
        static public short SetWifi_Reset(CIO io,ref CmdDebug p)
        {
            // Writes the fixed value 1 to register 714. There is no matching Get, and the method
            // takes no value from the caller.
            short Result = 0;

            p.cmdType = (int)RefTuple.UPDATE_TYPE.SET_REG;

            p.cmdName = "WIFI_REST";

            ushort RegAdr = 714;

            Result = ModFun.modWriteInt(io, ref p, RegAdr, 1);
            if (Result == (short)CIO.ERROR.NoError)
            {
                
            }
            return Result;
        }
    }
}
