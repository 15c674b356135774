// The protocol, command-type and result names that the PWM members of DIOProtocol (DIOProtocol.PWM.merged.cs) use,
// with the values that the other copies of those members write as numbers.
namespace LANNOTRA
{
    public static partial class Var
    {
        public const int pDCONWithChkSum = -1, pDCON = 0, pMODBUS_RTU = 1, pMODBUS_TCP = 2, pMODBUS_ASCII = 3;
        public const short MOUDLE_TYPE_REMOTE = -1;
        public const short noErrorCode = 0, E_DEVICE_NO_RESPONSE = 12, E_MODULE_RESERVED_COMMAND = 13, E_NOTFOUD_CMDDATA = 15;
        public const char c_CmdSuccess = '!';
    }

    public enum USEPROTOCOLTYPE { AUTO = -1, DCON = 0, MODBUS_RTU = 1, AUTO_MODBUS = 2, MODBUS_ASCII = 3 }

    public enum IOCmdType { START = 2, PWM_CONFIG_GET = 10, PWM_CONFIG = 11 }
}
