namespace LANNOTRA
{
    public static partial class ModbusTable
    {
        /// <summary>
        /// Looks up the module's Modbus register table (io.modPool, loaded from its Modbus INI)
        /// for the command p names. False when the module has no entry for it; otherwise the
        /// function code and the register address of the entry.
        /// </summary>
        public static bool GetModbus(CIO io, ref CmdDebug p, ref ushort funCode, ref ushort refAddr)
        {
            ModbusReg reg = io.modPool.GetModReg(p);
            if (reg.cmdName == string.Empty || reg.refAddr == 0xFFFF)
            {
                return false;
            }
            funCode = reg.funCode;
            refAddr = reg.refAddr;
            return true;
        }
    }
}
