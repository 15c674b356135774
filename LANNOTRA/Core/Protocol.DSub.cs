namespace LANNOTRA
{
    public static partial class Protocol
    {
        /// <summary>
        /// The D-Sub connector state of the modules that have one (7017D family): status 1 means
        /// disconnected. Read from the module's DSUB_CONNECTOR register over Modbus; 15 when the
        /// module's Modbus table has no such register or the module speaks DCON.
        /// </summary>
        public static short GetDSubConnector(CIO io, ref CmdDebug p, ref byte status)
        {
            ushort funCode = 0;
            ushort refAddr = 0;
            p.cmdName = "DSUB_CONNECTOR";
            p.cmdType = CmdDebug.CT_GET;
            if (io.useProtocol < 1 || !ModbusTable.GetModbus(io, ref p, ref funCode, ref refAddr))
            {
                return 15;
            }
            ushort value = 0;
            short ret = ModFun.modReadInt(io, ref p, funCode, refAddr, ref value);
            if (ret == 0)
            {
                status = (byte)value;
            }
            return ret;
        }
    }
}
