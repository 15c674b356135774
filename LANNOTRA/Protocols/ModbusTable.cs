/*
 * Decides whether an IO needs the SET_MODULE_TYPECODE Modbus command, answering false for an empty
 * module ID or a failed Modbus lookup.
 */
namespace LANNOTRA {
    public static partial class ModbusTable {
        public static bool CheckNeedModbusTypeCode(ref CIO io) {
            if (io.module.ID == "") return false;

            bool isNeeded = false;
            ushort modbusAddress = 0;
            ushort modbusValue = 0;

            CmdDebug cmd = new CmdDebug("SET_MODULE_TYPECODE");
            if (LANNOTRA.ModbusTable.GetModbus(io, cmd, ref modbusAddress, ref modbusValue)) {
                // Needed only without multiTypeCode and with a nonzero aiCh, aoCh or cfCh count.
                if (!io.multiTypeCode && (io.module.aiCh > 0 || io.module.aoCh > 0 || io.module.cfCh > 0)) {
                    isNeeded = true;
                }
            }

            return isNeeded;
        }
    }
}
