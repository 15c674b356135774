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
}
