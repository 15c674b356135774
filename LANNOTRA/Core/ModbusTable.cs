/*
 * Decides whether an I/O entry needs a module type code set over Modbus, using the module ID, a
 * Modbus lookup for the type-code command and the module's channel counts.
 */
namespace LANNOTRA
{
    public static partial class ModbusTable
    {
        public static bool CheckNeedModbusTypeCode(ref CIO io)
        {
            // An empty module ID ends the check before any Modbus lookup is tried.
            if (io.module.ID == "")
            {
                return false;
            }

            bool bReturn = false;
            ushort lp = 0;
            ushort hp = 0;
            CmdDebug cmdBuf = new CmdDebug("SET_MODULE_TYPECODE");
            // The channel checks run only if the lookup for SET_MODULE_TYPECODE succeeds.
            if (GetModbus(io, ref cmdBuf, ref lp, ref hp))
            {
                if (!io.multiTypeCode)
                {
                    // One nonzero count is enough: aiCh 0, aoCh 2, cfCh 0 gives true.
                    if ((io.module.aiCh > 0) || (io.module.aoCh > 0) || (io.module.cfCh > 0))
                    {
                        bReturn = true;
                    }
                }
            }

            return bReturn;
        }
    }
}
