using System;

namespace LANNOTRA
{
    public static partial class AIProtocol
    {
        /// <summary>
        /// Reads the software watchdog enable state of an AI module. DCON sends ~AARD and takes the
        /// two decimal digits after "!AA"; Modbus reads the SOFTWARE_WDT_ENABLE_STATUS entry of the
        /// module's table. 0 on success, 12 on a malformed DCON reply, 15 when Modbus has no entry.
        /// </summary>
        public static short GetSoftWDT(CIO io, ref CmdDebug p, ref short EnStatus)
        {
            p.cmdType = (short)Var.CmdType.GET;
            p.cmdName = "SOFTWARE_WDT_ENABLE_STATUS";
            if (io.useProtocol < 1)
            {
                string cmd = string.Format("~{0:X2}RD", io.netAddress);
                string rec = string.Empty;
                short len = 0;
                short wT = 0;
                p.cmd = cmd;
                short ret = io.doDCONCmd(p, ref len, cmd, ref rec, ref wT);
                p.responseTime = wT;
                p.rec = rec;
                if (ret != 0)
                    return ret;
                short v;
                if (rec.Length < 5 || rec[0] != '!' || !short.TryParse(rec.Substring(3, 2), out v))
                    return 12;
                EnStatus = v;
                return 0;
            }
            ushort funCode = 0;
            ushort refAddr = 0;
            if (!ModbusTable.GetModbus(io, ref p, ref funCode, ref refAddr))
                return 15;
            ushort value = 0;
            short err = ModFun.modReadInt(io, ref p, funCode, refAddr, ref value);
            if (err == 0)
                EnStatus = (short)value;
            return err;
        }
    }
}
