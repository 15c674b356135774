using System;

namespace LANNOTRA
{
    /// <summary>
    /// The module settings that the configuration control (ConfigCtrl) reads and writes: the
    /// filter and fast-mode bits, slew rate and type code held in the module configuration, the
    /// Modbus data format, the protocol, the communication parameters, the response delay and,
    /// for wireless modules, the RF power and network.
    /// Over DCON the configuration is read with $AA2 (reply !AATTCCFF) and written back whole
    /// with %AANNTTCCFF (NN the address, here unchanged): only the bits a command owns are
    /// changed. FF holds the data format (bits 0-1), the slew rate of AO modules (bits 2-5), the
    /// checksum (bit 6) and the filter setting (bit 7); bit 5 is the fast mode of AI modules.
    /// Over Modbus the registers come from the module's Modbus table (ModbusTable.GetModbus)
    /// under the command names set in p.cmdName; a module without such an entry gets 15 (not
    /// supported). Each returns 0 on success, 12 when a DCON reply is malformed, or the
    /// command's error code.
    /// </summary>
    public static partial class Protocol
    {
        /// <summary>$AA2 through GetModuleConfig, keeping p's command name.</summary>
        private static short ReadConfig(CIO io, ref CmdDebug p, ref byte TT, ref byte CC, ref byte FF)
        {
            string name = p.cmdName;
            short ret = GetModuleConfig(io, ref p, ref TT, ref CC, ref FF);
            p.cmdName = name;
            return ret;
        }

        /// <summary>%AANNTTCCFF with the module's own address as NN; io keeps TT, CC and FF on success.</summary>
        private static short WriteConfig(CIO io, ref CmdDebug p, byte TT, byte CC, byte FF)
        {
            p.cmdType = CmdDebug.CT_SET;
            string rec = string.Empty;
            string cmd = string.Format("%{0:X2}{0:X2}{1:X2}{2:X2}{3:X2}", io.netAddress, TT, CC, FF);
            short ret = io.isOffline ? OfflineCmd(io, "MODULE_CONFIG", "25", cmd.Substring(3), ref rec) : Dcon(io, ref p, cmd, ref rec);
            if (ret == 0)
            {
                io.TT = TT;
                io.CC = CC;
                io.FF = FF;
            }
            return ret;
        }

        /// <summary>Reads one register of the Modbus table entry named p.cmdName; 15 without an entry.</summary>
        private static short ReadEntry(CIO io, ref CmdDebug p, ref ushort value)
        {
            ushort funCode = 0;
            ushort refAddr = 0;
            p.cmdType = CmdDebug.CT_GET;
            if (!ModbusTable.GetModbus(io, ref p, ref funCode, ref refAddr))
            {
                return 15;
            }
            return ModFun.modReadInt(io, ref p, funCode, refAddr, ref value);
        }

        /// <summary>Writes registers from the Modbus table entry named p.cmdName on; 15 without an entry.</summary>
        private static short WriteEntry(CIO io, ref CmdDebug p, params ushort[] values)
        {
            ushort funCode = 0;
            ushort refAddr = 0;
            p.cmdType = CmdDebug.CT_SET;
            if (!ModbusTable.GetModbus(io, ref p, ref funCode, ref refAddr))
            {
                return 15;
            }
            return ModFun.modWriteRegisters(io, ref p, refAddr, values.Length, values);
        }

        /// <summary>Changes the FF bits in mask to those of bits: over DCON in the module configuration, over Modbus in the MODULE_FF register.</summary>
        private static short SetFFBits(CIO io, ref CmdDebug p, byte mask, byte bits)
        {
            if (io.useProtocol < 1)
            {
                byte tt = 0, cc = 0, ff = 0;
                short ret = ReadConfig(io, ref p, ref tt, ref cc, ref ff);
                if (ret != 0)
                {
                    return ret;
                }
                return WriteConfig(io, ref p, tt, cc, (byte)((ff & ~mask) | (bits & mask)));
            }
            ushort value = 0;
            short mret = ReadEntry(io, ref p, ref value);
            if (mret != 0)
            {
                return mret;
            }
            return WriteEntry(io, ref p, (ushort)((value & ~mask) | (bits & mask)));
        }

        /// <summary>Reads FF: over DCON from $AA2, over Modbus from the MODULE_FF register.</summary>
        private static short GetFF(CIO io, ref CmdDebug p, ref byte FF)
        {
            if (io.useProtocol < 1)
            {
                byte tt = 0, cc = 0;
                return ReadConfig(io, ref p, ref tt, ref cc, ref FF);
            }
            ushort value = 0;
            short ret = ReadEntry(io, ref p, ref value);
            if (ret == 0)
            {
                FF = (byte)value;
            }
            return ret;
        }

        /// <summary>The filter bit (FF bit 7) and fast-mode bit (FF bit 5), each 0 or 1.</summary>
        public static short GetModuleFF(CIO io, ref CmdDebug p, ref byte bit7, ref byte bit5)
        {
            p.cmdName = "MODULE_FF";
            p.cmdType = CmdDebug.CT_GET;
            byte ff = 0;
            short ret = GetFF(io, ref p, ref ff);
            if (ret == 0)
            {
                bit7 = (byte)((ff >> 7) & 1);
                bit5 = (byte)((ff >> 5) & 1);
            }
            return ret;
        }

        /// <summary>Sets FF bits 7 and 5 to those of ff (0xA0 sets both); the other bits stay.</summary>
        public static short SetModuleFF(CIO io, ref CmdDebug p, byte ff)
        {
            p.cmdName = "MODULE_FF";
            return SetFFBits(io, ref p, 0xA0, ff);
        }

        /// <summary>
        /// The slew rate of an AO module (FF bits 2-5, 0 to 15). type is the caller's sensor
        /// kind (1 for the type codes whose remainder modulo 48 is 0 or 1, else 0); the slew rate
        /// field is the same for both.
        /// </summary>
        public static short GetModuleSlewRate(CIO io, ref CmdDebug p, short type, ref byte slewRate)
        {
            p.cmdName = "MODULE_FF";
            p.cmdType = CmdDebug.CT_GET;
            byte ff = 0;
            short ret = GetFF(io, ref p, ref ff);
            if (ret == 0)
            {
                slewRate = (byte)((ff >> 2) & 0x0F);
            }
            return ret;
        }

        /// <summary>Sets the slew rate (0 to 15) into FF bits 2-5; the other bits stay.</summary>
        public static short SetModuleSlewRate(CIO io, ref CmdDebug p, byte slewRate)
        {
            p.cmdName = "MODULE_FF";
            return SetFFBits(io, ref p, 0x3C, (byte)((slewRate & 0x0F) << 2));
        }

        /// <summary>The type code of the module: over DCON TT of the configuration, over Modbus the MODULE_TYPECODE register.</summary>
        public static short SetModuleTypeCode(CIO io, ref CmdDebug p, byte typeCode)
        {
            p.cmdName = "MODULE_TYPECODE";
            if (io.useProtocol < 1)
            {
                byte tt = 0, cc = 0, ff = 0;
                short ret = ReadConfig(io, ref p, ref tt, ref cc, ref ff);
                if (ret != 0)
                {
                    return ret;
                }
                return WriteConfig(io, ref p, typeCode, cc, ff);
            }
            short mret = WriteEntry(io, ref p, typeCode);
            if (mret == 0)
            {
                io.TT = typeCode;
            }
            return mret;
        }

        /// <summary>The Modbus data format (MODBUS_DATAFORMAT register): 0 engineering units, 1 integer. Modbus only.</summary>
        public static short GetModbusDataFormat(CIO io, ref CmdDebug p, ref byte format)
        {
            p.cmdName = "MODBUS_DATAFORMAT";
            p.cmdType = CmdDebug.CT_GET;
            if (io.useProtocol < 1)
            {
                return 15;
            }
            ushort value = 0;
            short ret = ReadEntry(io, ref p, ref value);
            if (ret == 0)
            {
                format = (byte)value;
            }
            return ret;
        }

        /// <summary>Sets the Modbus data format (MODBUS_DATAFORMAT register). Modbus only.</summary>
        public static short SetModbusDataFormat(CIO io, ref CmdDebug p, byte format)
        {
            p.cmdName = "MODBUS_DATAFORMAT";
            p.cmdType = CmdDebug.CT_SET;
            if (io.useProtocol < 1)
            {
                return 15;
            }
            return WriteEntry(io, ref p, format);
        }

        /// <summary>
        /// The protocol the module uses from its next start: 0 DCON, 1 Modbus RTU, 3 Modbus ASCII.
        /// $AAPn over DCON, the MODULE_PROTOCOL register over Modbus.
        /// </summary>
        public static short SetModuleProtocol(CIO io, ref CmdDebug p, byte protocol)
        {
            p.cmdName = "MODULE_PROTOCOL";
            p.cmdType = CmdDebug.CT_SET;
            if (io.useProtocol < 1)
            {
                string rec = string.Empty;
                return Dcon(io, ref p, string.Format("${0:X2}P{1:X1}", io.netAddress, protocol), ref rec);
            }
            return WriteEntry(io, ref p, protocol);
        }

        /// <summary>
        /// Baud code, parity (0 none, 1 none with two stop bits, 2 even, 3 odd) and protocol.
        /// Over DCON the baud code and parity go into CC (parity in bits 6-7) of the
        /// configuration, and the protocol follows with $AAPn when it differs from the one in
        /// use. Over Modbus they go with function 0x46 sub-function 06, laid out as sub-function
        /// 05 answers them.
        /// </summary>
        public static short SetCommunicationPara(CIO io, ref CmdDebug p, byte baudrate, byte parity, byte protocol)
        {
            p.cmdName = "COMMUNICATION_PARA";
            p.cmdType = CmdDebug.CT_SET;
            if (io.useProtocol < 1)
            {
                byte tt = 0, cc = 0, ff = 0;
                short ret = ReadConfig(io, ref p, ref tt, ref cc, ref ff);
                if (ret != 0)
                {
                    return ret;
                }
                ret = WriteConfig(io, ref p, tt, (byte)((baudrate & 0x3F) | ((parity & 0x03) << 6)), ff);
                if (ret != 0 || protocol == io.useProtocol)
                {
                    return ret;
                }
                CmdDebug pp = new CmdDebug("SetModuleProtocol");
                ret = SetModuleProtocol(io, ref pp, protocol);
                p.cmd += " " + pp.cmd;
                p.rec += " " + pp.rec;
                return ret;
            }
            byte[] data = new byte[0];
            return Fn46(io, ref p, 0x06,
                new byte[] { 0x00, baudrate, 0x00, 0x00, protocol, parity, 0x00, 0x00, 0x00 }, ref data);
        }

        /// <summary>~AAD: the response delay of the module in ms (reply !AAVV); RESPONSE_DELAY_TIME over Modbus.</summary>
        public static short GetResponseDelayTime(CIO io, ref CmdDebug p, ref short delay)
        {
            p.cmdName = "RESPONSE_DELAY_TIME";
            p.cmdType = CmdDebug.CT_GET;
            if (io.useProtocol < 1)
            {
                string rec = string.Empty;
                short ret = DconData(io, ref p, string.Format("~{0:X2}D", io.netAddress), ref rec);
                if (ret == 0)
                {
                    if (rec.Length < 2)
                    {
                        return 12;
                    }
                    delay = Convert.ToInt16(rec.Substring(0, 2), 16);
                }
                return ret;
            }
            ushort value = 0;
            short mret = ReadEntry(io, ref p, ref value);
            if (mret == 0)
            {
                delay = (short)value;
            }
            return mret;
        }

        /// <summary>The RF power of a wireless module (RF_POWER register); 15 for other modules.</summary>
        public static short GetRFPower(CIO io, ref CmdDebug p, ref short power)
        {
            p.cmdName = "RF_POWER";
            p.cmdType = CmdDebug.CT_GET;
            if (io.useProtocol < 1)
            {
                return 15;
            }
            ushort value = 0;
            short ret = ReadEntry(io, ref p, ref value);
            if (ret == 0)
            {
                power = (short)value;
            }
            return ret;
        }

        /// <summary>Sets the RF power of a wireless module (RF_POWER register); 15 for other modules.</summary>
        public static short SetRFPower(CIO io, ref CmdDebug p, short power)
        {
            p.cmdName = "RF_POWER";
            p.cmdType = CmdDebug.CT_SET;
            if (io.useProtocol < 1)
            {
                return 15;
            }
            return WriteEntry(io, ref p, (ushort)power);
        }

        /// <summary>RF channel and PAN ID of a wireless module: the two registers of RF_NETWORK; 15 for other modules.</summary>
        public static short GetRFNetWork(CIO io, ref CmdDebug p, ref short channel, ref short pan)
        {
            p.cmdName = "RF_NETWORK";
            p.cmdType = CmdDebug.CT_GET;
            if (io.useProtocol < 1)
            {
                return 15;
            }
            ushort funCode = 0;
            ushort refAddr = 0;
            if (!ModbusTable.GetModbus(io, ref p, ref funCode, ref refAddr))
            {
                return 15;
            }
            ushort[] values = new ushort[2];
            short ret = ModFun.modReadRegisters(io, ref p, funCode, refAddr, 2, values);
            if (ret == 0)
            {
                channel = (short)values[0];
                pan = (short)values[1];
            }
            return ret;
        }

        /// <summary>Sets RF channel and PAN ID (the two registers of RF_NETWORK); 15 for other modules.</summary>
        public static short SetRFNetWork(CIO io, ref CmdDebug p, short channel, short pan)
        {
            p.cmdName = "RF_NETWORK";
            p.cmdType = CmdDebug.CT_SET;
            if (io.useProtocol < 1)
            {
                return 15;
            }
            return WriteEntry(io, ref p, (ushort)channel, (ushort)pan);
        }
    }
}
