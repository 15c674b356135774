namespace LANNOTRA
{
    public static partial class ModbusTable
    {
        public static bool CheckNeedModbusTypeCode(ref CIO io)
        {
            // An empty module ID returns false before any Modbus lookup.
            if (io.module.ID == "") return false;

            bool needTypeCode = false;
            ushort startAdr = 0;
            ushort totalCount = 0;

            CmdDebug cmd = new CmdDebug("SET_MODULE_TYPECODE");
            // Only the lookup's success matters here; the address and count it fills are unused.
            if (GetModbus(io, cmd, ref startAdr, ref totalCount))
            {
                // True only without multiple type codes and with at least one AI, AO or CF
                // channel.
                if (!io.multiTypeCode && (io.module.aiCh > 0 || io.module.aoCh > 0 || io.module.cfCh > 0))
                {
                    needTypeCode = true;
                }
            }

            return needTypeCode;
        }
    }
}
