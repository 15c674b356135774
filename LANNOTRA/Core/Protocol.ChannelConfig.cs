using System;

namespace LANNOTRA
{
    /// <summary>
    /// Module and channel configuration commands that the shared controls (AICaliCtrl, AOCaliCtrl,
    /// AICtrl) and the analog plug-in windows call: the module configuration (%AANNTTCCFF), the
    /// type code of one channel ($AA7CiRrr / $AA8Ci) and the channel enable mask ($AA5VV / $AA6).
    /// Over Modbus the registers come from the module's Modbus table (ModbusTable.GetModbus) under
    /// the command names set in p.cmdName; a module without such an entry gets 15 (not supported).
    /// Each returns 0 on success, 12 when a DCON reply is malformed, or the command's error code.
    /// </summary>
    public static partial class Protocol
    {
        /// <summary>%AANNTTCCFF: new address NN, type code TT, baud code CC and data format FF.</summary>
        public static short SetModuleConfig(CIO io, ref CmdDebug p, byte newAddress, byte TT, byte CC, byte FF)
        {
            p.cmdName = "MODULE_CONFIG";
            p.cmdType = CmdDebug.CT_SET;
            string rec = string.Empty;
            string cmd = string.Format("%{0:X2}{1:X2}{2:X2}{3:X2}{4:X2}", io.netAddress, newAddress, TT, CC, FF);
            short ret = io.isOffline ? OfflineCmd(io, "MODULE_CONFIG", "25", cmd.Substring(3), ref rec) : Dcon(io, ref p, cmd, ref rec);
            if (ret == 0)
            {
                io.TT = TT;
                io.CC = CC;
                io.FF = FF;
            }
            return ret;
        }

        /// <summary>$AA7CiRrr: the type code of channel ch.</summary>
        public static short SetChTypeCode(CIO io, ref CmdDebug p, short ch, byte typeCode)
        {
            p.cmdName = "CH_TYPECODE";
            p.cmdType = CmdDebug.CT_SET;
            if (io.useProtocol < 1)
            {
                string rec = string.Empty;
                if (io.isOffline)
                {
                    // Offline the type code is the channel's INPUT_RANGE command of the offline command list, in its own channel digits.
                    short ret = OfflineCmd(io, "CH" + ch + "_INPUT_RANGE", "24", null, ref rec);
                    return ret != 0 ? ret : OfflineCmd(io, "CH" + ch + "_INPUT_RANGE", "24", rec.Substring(0, rec.IndexOf('R') + 1) + typeCode.ToString("X2"), ref rec);
                }
                return Dcon(io, ref p, SlotHead(io) + string.Format("7C{0:X1}R{1:X2}", ch, typeCode), ref rec);
            }
            ushort funCode = 0;
            ushort refAddr = 0;
            if (!ModbusTable.GetModbus(io, ref p, ref funCode, ref refAddr))
            {
                return 15;
            }
            return ModFun.modWriteInt(io, ref p, (ushort)(refAddr + ch), (short)typeCode);
        }

        /// <summary>$AA8Ci: the type code of channel ch; the reply is !AACiRrr.</summary>
        public static short GetChTypeCode(CIO io, ref CmdDebug p, short ch, ref byte typeCode)
        {
            p.cmdName = "CH_TYPECODE";
            p.cmdType = CmdDebug.CT_GET;
            if (io.useProtocol < 1)
            {
                string rec = string.Empty;
                short ret = io.isOffline ? OfflineCmd(io, "CH" + ch + "_INPUT_RANGE", "24", null, ref rec) : DconData(io, ref p, SlotHead(io) + string.Format("8C{0:X1}", ch), ref rec);
                if (ret == 0)
                {
                    int r = rec.IndexOf('R');
                    if (r < 0 || rec.Length < r + 3)
                    {
                        return 12;
                    }
                    typeCode = Convert.ToByte(rec.Substring(r + 1, 2), 16);
                }
                return ret;
            }
            ushort funCode = 0;
            ushort refAddr = 0;
            if (!ModbusTable.GetModbus(io, ref p, ref funCode, ref refAddr))
            {
                return 15;
            }
            ushort value = 0;
            short mret = ModFun.modReadInt(io, ref p, funCode, (ushort)(refAddr + ch), ref value);
            if (mret == 0)
            {
                typeCode = (byte)value;
            }
            return mret;
        }

        /// <summary>GetChTypeCode for callers that keep the type code in a short.</summary>
        public static short GetChTypeCode(CIO io, ref CmdDebug p, short ch, ref short typeCode)
        {
            byte tc = 0;
            short ret = GetChTypeCode(io, ref p, ch, ref tc);
            if (ret == 0)
            {
                typeCode = tc;
            }
            return ret;
        }

        /// <summary>$AA5VV: the channel enable mask, one bit per channel.</summary>
        public static short SetChannelStatus(CIO io, ref CmdDebug p, uint status)
        {
            p.cmdName = "CH_ENABLE";
            p.cmdType = CmdDebug.CT_SET;
            if (io.useProtocol < 1)
            {
                string rec = string.Empty;
                string fmt = io.module.aiCh > 8 ? "X4" : "X2";
                if (io.isOffline)
                {
                    return OfflineCmd(io, "CHANNEL_ENABLE_STATUS", "24", "5" + status.ToString(fmt), ref rec);
                }
                return Dcon(io, ref p, SlotHead(io) + "5" + status.ToString(fmt), ref rec);
            }
            ushort funCode = 0;
            ushort refAddr = 0;
            if (!ModbusTable.GetModbus(io, ref p, ref funCode, ref refAddr))
            {
                return 15;
            }
            return ModFun.modWriteInt(io, ref p, refAddr, (short)status);
        }

        /// <summary>"$AA", or "$AASn" for a module in slot n of a remote unit (as ReadAI addresses it).</summary>
        private static string SlotHead(CIO io)
        {
            return io.slotLocate >= 0 ? string.Format("${0:X2}S{1:X1}", io.netAddress, io.slotLocate) : string.Format("${0:X2}", io.netAddress);
        }

        /// <summary>$AA6: the channel enable mask; the reply is !AA(VV).</summary>
        public static short GetChannelStatus(CIO io, ref CmdDebug p, ref uint status)
        {
            p.cmdName = "CH_ENABLE";
            p.cmdType = CmdDebug.CT_GET;
            if (io.useProtocol < 1)
            {
                string rec = string.Empty;
                short ret;
                if (io.isOffline)
                {
                    // The list keeps the command that sets the mask ($AA5VV): its body after the 5.
                    ret = OfflineCmd(io, "CHANNEL_ENABLE_STATUS", "24", null, ref rec);
                    rec = ret == 0 ? rec.Substring(1) : rec;
                }
                else
                {
                    ret = DconData(io, ref p, SlotHead(io) + "6", ref rec);
                }
                if (ret == 0)
                {
                    if (rec.Length == 0)
                    {
                        return 12;
                    }
                    status = Convert.ToUInt32(rec, 16);
                }
                return ret;
            }
            ushort funCode = 0;
            ushort refAddr = 0;
            if (!ModbusTable.GetModbus(io, ref p, ref funCode, ref refAddr))
            {
                return 15;
            }
            ushort value = 0;
            short mret = ModFun.modReadInt(io, ref p, funCode, refAddr, ref value);
            if (mret == 0)
            {
                status = value;
            }
            return mret;
        }
    }
}
