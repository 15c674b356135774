namespace LANNOTRA
{
    public static partial class DIOProtocol
    {
        /// <summary>
        /// Writes the DO reverse flag (coil DO_REVERSE of the module's Modbus table). DCON has no
        /// such command (15); a Modbus module without the entry is passed over and returns 0.
        /// </summary>
        public static short SetDOReverseFlag(CIO io, ref CmdDebug p, short Flag)
        {
            p.cmdName = "DO_REVERSE";
            if (io.useProtocol < 1)
                return 15;
            p.cmdType = (short)Var.CmdType.SET;
            ushort funCode = 0;
            ushort refAddr = 0;
            if (!ModbusTable.GetModbus(io, ref p, ref funCode, ref refAddr))
                return 0;
            return ModFun.modWriteSingleCoil(io, ref p, refAddr, Flag == 1);
        }

        /// <summary>
        /// Reads the DO reverse flag (coil DO_REVERSE) over Modbus; DCON and a missing entry give 15.
        /// The description of the command is updated to "None" or "Reversed".
        /// </summary>
        public static short GetDOReverseFlag(CIO io, ref CmdDebug p, ref short DOFlag)
        {
            p.cmdName = "DO_REVERSE";
            p.cmdType = (short)Var.CmdType.GET;
            if (io.useProtocol < 1)
                return 15;
            ushort funCode = 0;
            ushort refAddr = 0;
            if (!ModbusTable.GetModbus(io, ref p, ref funCode, ref refAddr))
                return 15;
            // One coil: the reply's first data byte holds it, which lands in the high byte of the
            // first word read.
            ushort[] v = new ushort[1];
            short ret = ModFun.modReadRegisters(io, ref p, funCode, refAddr, 1, v);
            if (ret == 0)
            {
                DOFlag = (short)((v[0] >> 8) & 1);
                io.UpdateDescr(ref io, p.cmdName, DOFlag == 1 ? "Reversed" : "None");
            }
            return ret;
        }
    }
}
