// The protocol, command-type and result names that the PWM and DI pulse members of DIOProtocol (DIOProtocol.PWM.merged.cs) use,
// with the values that the other copies of those members write as numbers.
namespace LANNOTRA
{
    public static partial class Var
    {
        public const int pDCONWithChkSum = -1, pDCON = 0, pMODBUS_RTU = 1, pMODBUS_TCP = 2, pMODBUS_ASCII = 3;
        public const short MOUDLE_TYPE_REMOTE = -1;
        public const short noErrorCode = 0, E_DEVICE_NO_RESPONSE = 12, E_MODULE_RESERVED_COMMAND = 13, E_NOTFOUD_CMDDATA = 15;
        public const char c_CmdSuccess = '!', cmdOKChar = '!';
        public enum ENUM_PAGE { G_PAGE = 0 }
    }

    public enum USEPROTOCOLTYPE { AUTO = -1, DCON = 0, MODBUS_RTU = 1, AUTO_MODBUS = 2, MODBUS_ASCII = 3 }

    public enum IOCmdType { START = 2, PWM_CONFIG_GET = 10, PWM_CONFIG = 11 }

    public enum RetNetErrCode { Error_Response_Format = 12, Not_Support = 13, Offline_cmd_not_exist = 15 }

    public static class ValueManager
    {
        public enum CmdDebugType { DEBUG_CMD_TYPE_READ = 10, DEBUG_CMD_TYPE_WRIT = 11 }
        public enum enumModuleUseProtocol { DCON_NFE_PROTOCOL = -1, DCON_PROTOCOL = 0, MODBUSRTU_PROTOCOL = 1, MODBUSTCP_PROTOCOL = 2, MODBUSASCII_PROTOCOL = 3 }
        public enum enumModuleType { MODULE_DIO = -1 }
        public enum enumError { Error_Success = 0, Error_Receive_Mismatch = 12, Error_Connect_Type = 13, Error_Cmd_Path_UnExists = 15 }
    }

    /// <summary>The digits of Utility.Float2Str (integer digits, decimals) that DiCounterForm names.</summary>
    public static class EnumFormat { public const int Dot_2 = 2; }
    public static class EnumCommas { public const int Dot = 1; }
}
