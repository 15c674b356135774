namespace LANNOTRA
{
    public static partial class ModbusTable
    {
        private static readonly System.Collections.Generic.Dictionary<ModbusReg, ushort> tableStart = new System.Collections.Generic.Dictionary<ModbusReg, ushort>();

        /// <summary>
        /// Looks up the module's Modbus register table for the command p names: its RTU command
        /// list (cmd_Config\modbus, address, function and start register of each command), else
        /// io.modPool. False when the module has no entry for it; otherwise the function code and
        /// the register address of the entry.
        /// </summary>
        public static bool GetModbus(CIO io, ref CmdDebug p, ref ushort funCode, ref ushort refAddr)
        {
            ModbusReg reg = io.modPool.GetModReg(p);
            // The command's log name when the DCON pool has set one, else its own name.
            int i = io.modTitleList.IndexOf(p.logName);
            if (i < 0) i = io.modTitleList.IndexOf(p.cmdName);
            if (i >= 0 && i < io.rtuCmdList.Count)
            {
                // The pool's entry holds the register last sent, for a channel start + channel.
                byte[] cmd = Protocol.ModbusStrToByte(io.rtuCmdList[i]);
                if (cmd.Length < 4 || cmd[1] == 0x46)
                {
                    return false;   // function 46h (module settings) has no register
                }
                funCode = cmd[1];
                refAddr = (ushort)(cmd[2] * 256 + cmd[3]);
                return true;
            }
            if (reg.cmdName == string.Empty || reg.refAddr == 0xFFFF)
            {
                return false;
            }
            // doModbusCmd records the register last sent in the entry: a channel start (table
            // entry + channel) keeps the address the entry first had.
            ushort start;
            if (!tableStart.TryGetValue(reg, out start)) tableStart[reg] = start = reg.refAddr;
            funCode = reg.funCode;
            refAddr = start;
            return true;
        }
    }
}
