using System;
using System.Text;

namespace LANNOTRA
{
    /// <summary>
    /// The module identity commands that the search sends to every module it finds: name,
    /// firmware, configuration, protocol and address. DCON sends $AAM, $AAF, $AA2, $AAP, ~AAO
    /// and ~AAD; Modbus sends function 0x46 with the sub-function of the same item. Each returns
    /// 0 on success, 12 when a DCON reply does not start with '!', or the command's error code.
    /// </summary>
    public static partial class Protocol
    {
        /// <summary>For casts such as useProtocol > (int)Protocol.None: DCON is 0 or below.</summary>
        public const int None = 0;
        /// <summary>useProtocol values: 0 DCON (ASCII), 2 Modbus TCP.</summary>
        public const int ASCII = 0, Modbus_TCP = 2;

        /// <summary>The ASCII text of a received buffer, up to its first zero byte.</summary>
        public static string AscArr2Str(byte[] data)
        {
            int len = Array.IndexOf(data, (byte)0);
            return Encoding.ASCII.GetString(data, 0, len < 0 ? data.Length : len);
        }

        /// <summary>Sends a DCON command; rec gets the reply without its leading '!'.</summary>
        private static short Dcon(CIO io, ref CmdDebug p, string cmd, ref string rec)
        {
            short readCnt = 0;
            short wT = 0;
            string reply = string.Empty;
            p.cmd = cmd;
            short ret = io.doDCONCmd(p, ref readCnt, cmd, ref reply, ref wT);
            p.rec = reply;
            p.responseTime = wT;
            if (ret != 0)
            {
                return ret;
            }
            if (reply.Length == 0 || reply[0] != '!')
            {
                return 12;
            }
            rec = reply.Substring(1);
            return 0;
        }

        /// <summary>
        /// Offline (no module) a setting is its command in the offline command list (lead character
        /// in hex, body, reply character in hex, grade letter, as OfflineCmdList and the saved files
        /// hold it: MODULE_CONFIG 25NNTTCCFF21F), as the offline branches of the other protocol
        /// classes keep theirs: a body to write changes it (io.SetCmd, head the lead in hex); rec gets
        /// the stored body. 15 when the list has no such command.
        /// </summary>
        private static short OfflineCmd(CIO io, string title, string head, string body, ref string rec)
        {
            int pos = -1;
            string reply = string.Empty;
            if (body != null)
            {
                io.SetCmd(ref pos, head, title, body, ref reply);
            }
            string stored = io.GetCmd(title, ref pos);
            if (pos < 0 || stored.Length < 5)
            {
                return 15;
            }
            rec = stored.Substring(2, stored.Length - 5);
            return 0;
        }

        /// <summary>Sends a DCON command whose reply is !AA(data); rec gets the data after the address.</summary>
        private static short DconData(CIO io, ref CmdDebug p, string cmd, ref string rec)
        {
            string reply = string.Empty;
            short ret = Dcon(io, ref p, cmd, ref reply);
            if (ret == 0)
            {
                if (reply.Length < 2)
                {
                    return 12;
                }
                rec = reply.Substring(2);
            }
            return ret;
        }

        /// <summary>Sends Modbus function 0x46 with a sub-function and data; data gets the reply's data bytes.</summary>
        private static short Fn46(CIO io, ref CmdDebug p, byte sub, byte[] send, ref byte[] data)
        {
            byte[] cmd = new byte[3 + send.Length];
            cmd[0] = (byte)io.netAddress;
            cmd[1] = 0x46;
            cmd[2] = sub;
            Array.Copy(send, 0, cmd, 3, send.Length);
            byte[] rec = new byte[0x400];
            short recLen = 0;
            short wT = 0;
            p.cmd = Modbus.ModbusByteToStr(cmd, cmd.Length);
            short ret = io.doModbusCmd(p, (short)cmd.Length, cmd, ref recLen, rec, ref wT);
            p.responseTime = wT;
            if (ret != 0)
            {
                return ret;
            }
            p.rec = Modbus.ModbusByteToStr(rec, recLen);
            if (recLen < 3 || rec[1] != 0x46)
            {
                return 12;
            }
            // Address, function and sub-function lead the reply; an RTU reply ends with its CRC.
            int dataLen = Math.Max(0, recLen - 3 - (io.useProtocol == 1 ? 2 : 0));
            data = new byte[dataLen];
            Array.Copy(rec, 3, data, 0, dataLen);
            return 0;
        }

        private static string Hex(byte[] data)
        {
            StringBuilder sb = new StringBuilder();
            foreach (byte b in data)
            {
                sb.Append(b.ToString("X2"));
            }
            return sb.ToString();
        }

        public static short GetModuleName(CIO io, ref string name)
        {
            CmdDebug p = new CmdDebug("MODULE_NAME");
            p.cmdType = CmdDebug.CT_GET;
            if (io.useProtocol < 1)
            {
                // The reply is !AA(name): the name follows the address.
                return DconData(io, ref p, string.Format("${0:X2}M", io.netAddress), ref name);
            }
            byte[] data = new byte[0];
            short ret = Fn46(io, ref p, 0x00, new byte[0], ref data);
            if (ret == 0)
            {
                // The name is sent as hex digits, 7060 as 00 70 60 00.
                name = Hex(data).Trim('0');
                if (name.Length % 2 == 1)
                {
                    name += "0";
                }
                // Names with letters (tSL-P4R1) come as text, longer than the 4 packed bytes.
                if (data.Length > 4) name = System.Text.Encoding.ASCII.GetString(data).TrimEnd('\0');
            }
            return ret;
        }

        public static short GetFirmware(CIO io, ref string firmware)
        {
            CmdDebug p = new CmdDebug("FIRMWARE");
            p.cmdType = CmdDebug.CT_GET;
            if (io.useProtocol < 1)
            {
                // The reply is !AA(firmware), e.g. !01A2.30.
                return DconData(io, ref p, string.Format("${0:X2}F", io.netAddress), ref firmware);
            }
            byte[] data = new byte[0];
            short ret = Fn46(io, ref p, 0x07, new byte[0], ref data);
            if (ret == 0)
            {
                firmware = Hex(data);
            }
            return ret;
        }

        /// <summary>$AA2: type code TT, baud code CC and data format FF of the module.</summary>
        public static short GetModuleConfig(CIO io, ref CmdDebug p, ref byte TT, ref byte CC, ref byte FF)
        {
            p.cmdType = CmdDebug.CT_GET;
            string rec = string.Empty;
            short ret = io.isOffline ? OfflineCmd(io, "MODULE_CONFIG", "25", null, ref rec) : Dcon(io, ref p, string.Format("${0:X2}2", io.netAddress), ref rec);
            if (ret == 0)
            {
                if (rec.Length < 8)
                {
                    return 12;
                }
                TT = Convert.ToByte(rec.Substring(2, 2), 16);
                CC = Convert.ToByte(rec.Substring(4, 2), 16);
                FF = Convert.ToByte(rec.Substring(6, 2), 16);
                // The saved-map and summary views split this description at "TT", "CC" and "FF".
                io.UpdateDescr(ref io, "MODULE_CONFIG", string.Format("{0:X2} TT={1:X2} CC={2:X2} FF={3:X2}", io.netAddress, TT, CC, FF));
                if (io.hasOfflineCmdList && !io.module.remote8K)
                {
                    // The list's layout, 25 NN TT CC FF 21F; a list holding TT 00 (channels with type codes of their own) keeps it.
                    int findIndex = -1;
                    string cmdLine = io.GetCmd("MODULE_CONFIG", ref findIndex);
                    io.UpdateCmd(ref findIndex, "MODULE_CONFIG", string.Format("25{0:X2}{1:X2}{2:X2}{3:X2}21F", io.netAddress, cmdLine.Substring(4, 2) == "00" ? 0 : TT, CC, FF));
                }
            }
            return ret;
        }

        /// <summary>The type code, from the module's MODULE_TYPECODE register.</summary>
        public static short GetModuleTypeCode(CIO io, ref CmdDebug p, ref byte typeCode)
        {
            ushort funCode = 0;
            ushort refAddr = 0;
            p.cmdName = "MODULE_TYPECODE";
            p.cmdType = CmdDebug.CT_GET;
            if (!ModbusTable.GetModbus(io, ref p, ref funCode, ref refAddr))
            {
                return 15;
            }
            ushort value = 0;
            short ret = ModFun.modReadInt(io, ref p, funCode, refAddr, ref value);
            if (ret == 0)
            {
                typeCode = (byte)value;
            }
            return ret;
        }

        /// <summary>$AAP: rawID gets the protocol in use and supported the protocols the module has.</summary>
        public static short GetModuleProtocol(CIO io, ref CmdDebug p, ref byte rawID, ref byte supported)
        {
            p.cmdType = 100;
            string rec = string.Empty;
            short ret = Dcon(io, ref p, string.Format("${0:X2}P", io.netAddress), ref rec);
            if (ret == 0)
            {
                if (rec.Length < 4)
                {
                    return 12;
                }
                supported = Convert.ToByte(rec.Substring(2, 1), 16);
                rawID = Convert.ToByte(rec.Substring(3, 1), 16);
            }
            return ret;
        }

        /// <summary>Modbus 0x46 sub-function 05: baud code, parity, protocol in use and protocols supported.</summary>
        public static short GetCommunicationPara(CIO io, ref CmdDebug p, ref byte baudrate, ref byte parity, ref byte rawID, ref byte supported)
        {
            byte[] data = new byte[0];
            short ret = Fn46(io, ref p, 0x05, new byte[0], ref data);
            if (ret == 0)
            {
                if (data.Length < 4)
                {
                    return 12;
                }
                baudrate = data[0];
                parity = data[1];
                rawID = data[2];
                supported = data[3];
            }
            return ret;
        }

        /// <summary>Modbus 0x46 sub-function 04: the new address of the module.</summary>
        public static short SetModbusAddress(CIO io, ref CmdDebug p, byte address)
        {
            byte[] data = new byte[0];
            return Fn46(io, ref p, 0x04, new byte[] { address }, ref data);
        }

        /// <summary>~AAD: the response delay of the module, in ms.</summary>
        public static short SetResponseDelayTime(CIO io, ref CmdDebug p, byte delay)
        {
            p.cmdType = CmdDebug.CT_SET;
            string rec = string.Empty;
            return Dcon(io, ref p, string.Format("~{0:X2}D{1:X2}", io.netAddress, delay), ref rec);
        }

        /// <summary>~AAO: gives the module a new name.</summary>
        public static bool ReName(CIO io, string newID)
        {
            CmdDebug p = new CmdDebug("ReName");
            p.cmdType = CmdDebug.CT_SET;
            string rec = string.Empty;
            return Dcon(io, ref p, string.Format("~{0:X2}O{1}", io.netAddress, newID), ref rec) == 0;
        }

        /// <summary>The name of the module in a slot of the controller, into io.module.ID.</summary>
        public static short GetModuleName(int slot, ref CIO io)
        {
            io.slotLocate = (short)slot;
            string name = string.Empty;
            short ret = GetModuleName(io, ref name);
            if (ret == 0)
            {
                io.module.ID = name;
            }
            return ret;
        }
    }

    public static partial class ModbusTable
    {
        /// <summary>GetModbus for callers that pass the command by value.</summary>
        public static bool GetModbus(CIO io, CmdDebug p, ref ushort funCode, ref ushort refAddr)
        {
            return GetModbus(io, ref p, ref funCode, ref refAddr);
        }
    }

    /// <summary>clientP.CommInterface: the port is a serial port (0) or a TCP connection (1).</summary>
    public static class CommunicationInterface
    {
        public const int udpCS_Serial = 0;
        public const int udpCS_TCPIP = 1;
    }

    /// <summary>module.useDataFormat, as the FF code of $AA2 gives it: engineering units or % of range.</summary>
    public enum DataFormat
    {
        engineer = 0,
        percent = 1,
    }
}
