namespace LANNOTRA
{
    /// <summary>The Modbus command lookup that the 070 protocol copies call: the function code and register of p's command.</summary>
    public static class ModbusTool
    {
        public static bool GetModbusCmd(CIO io, ref CmdDebug p, int ch, int count, ref ushort funCode, ref ushort refAddr)
        {
            return ModbusTable.GetModbus(io, ref p, ref funCode, ref refAddr);
        }
    }

    public static class SysLib
    {
        /// <summary>Result codes of the 070 protocol copies, numbered as ErrorCode.</summary>
        public enum eTYPE_ERRCODE : short { NO_ERR = 0, ERR_RECSTR_ERR = 12, ERR_CMD_NOT_EXISTS = 13 }
    }
}
