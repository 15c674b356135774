namespace LANNOTRA
{
    /// <summary>Result codes and protocol numbers under the names frm102x uses (CIO.useProtocol: 1 Modbus RTU, 2 Modbus TCP).</summary>
    static class IOerr
    {
        public const short SUCCESS = 0;
    }

    static class IOConst
    {
        public const short PROTOCOL_MODBUS = 1;
        public const short PROTOCOL_MODBUSTCP = 2;
        public const string INI_SYSTEM = "[SYSTEM]";
        public const string INI_COMMENTS = "[COMMENTS]";
    }

    /// <summary>The alarm modes of a channel as frmDL110 names them, and the protocol it compares with.</summary>
    enum AlarmMode { Disable = 0, Momentary = 1, Latch = 2 }

    enum IO { P_DCON = 0, P_MODBUS_RTU = 1 }

    /// <summary>The protocol number and result code under the names frmCL229 uses (CIO.useProtocol 2: Modbus TCP, the Ethernet modules).</summary>
    static class EnumProtocol
    {
        public const short Ethernet = 2;
    }

    static class EnumProtocolReturn
    {
        public const short Succefully = 0;
    }
}
