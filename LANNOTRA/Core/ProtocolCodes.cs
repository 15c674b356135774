namespace LANNOTRA
{
    public static partial class Var
    {
        // Below these values useProtocol is DCON (0), at or above them a Modbus protocol, as UI_AO and frmDLW12xx test it.
        public const short protocolModbus = 1, protocolModbusASCII = 1;
    }

    public partial class CIO
    {
        // useProtocol values (see the field) and the remote module type, as DIOProtocol.Dimming.cs names them.
        public const short UNKNOWN = -1, DCON = 0, MODBUSRTUCRC = 1, MODBUSRTU = 2, MODBUSASCII = 3;
        public const short PTM = 2;
        public const ushort F03 = 3;
    }

    public partial class CmdDebug
    {
        // cmdType of getters and setters (Var.CmdType).
        public const short CT_GET = 10, CT_SET = 11;
    }
}
