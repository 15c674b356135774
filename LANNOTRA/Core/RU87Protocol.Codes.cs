using System;

namespace LANNOTRA
{
    /// <summary>
    /// io.useProtocol values as RU87Protocol names them: the two DCON values (-1 and 0) serve the
    /// RU-87Pn commands, and the Modbus values (1 RTU, 2 TCP) return 13. They keep the declaration
    /// order, so "useProtocol &lt; NET_7017C" holds for DCON only.
    /// </summary>
    public static class USE_PROTOCOL
    {
        public const short RU87P = -1;
        public const short NET_7417 = 0;
        public const short NET_7017C = 1;
        public const short NET_87KA = 2;
    }

    /// <summary>
    /// io.module.moduleType of the RU-87Pn itself: it sits on the bus as a normal module (-1,
    /// Var.ModuleType.XN).
    /// </summary>
    public static class IO_MODULE_TYPE
    {
        public const short RUIO_87PN = -1;
    }

    /// <summary>
    /// p.cmdType values RU87Protocol sets: no type (0, the CmdDebug default), read (-1) and
    /// write (11, a setter), as in Var.CmdType.
    /// </summary>
    public static class CMD_TYPE
    {
        public const short NONE = 0;
        public const short READ = -1;
        public const short WRITE = 11;
    }
}
