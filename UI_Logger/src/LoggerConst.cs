/*
 * Declares the logger's option enums and the baud-rate combo positions as plain numbers, so code
 * can compare combo indexes and CIO settings by name.
 */
namespace LANNOTRA
{
    // The logger's constants, which no file holds: combo indexes of frm_Logger and the CIO values they stand for.
    public enum Port { DCON = 0, RTU = 1, ASCII = 2 }
    public enum SendPortType { dcon = 0, rtu = 1, ascii = 2 }
    /// <summary>
    /// Groups share values (CMD_DCON, CMD_N8_1, MODULE_NONE and USE_IP are all 0), so a value alone
    /// cannot show which group it came from.
    /// </summary>
    public enum CONST { CMD_DCON = 0, CMD_RTU = 1, CMD_ASCII = 2, CMD_N8_1 = 0, CMD_N8_2 = 1, CMD_E8_1 = 2, CMD_O8_1 = 3, MODULE_NONE = 0, USE_IP = 0, USE_BACKPLANE = 1 }
    public enum UartOption { PARITY_NONE = 0, PARITY_ODD = 1, PARITY_EVEN = 2, STOPBIT_1 = 1, STOPBIT_2 = 2 }
    public enum CMP_MODE { CMP_FULL = 0, CMP_LENGTH = 1, CMP_PARTIAL = 2, CMP_OFF = 3 }
    public enum ERROR_TYPE { NO_ERROR = 0, ERR_CMP = 1, TIMEOUT_ERR = 2 }
    public enum ERROR_CODE { NO_ERROR = 0, ERR_MOD_RESP = 9, ERR_DSP_RESP = 15 }
    public enum EnumFile { SAVE_OVERWRITE = 0, SAVE_APPEND = 1, SAVE_INTERVAL_1HR = 0 }
    public static class BaudIndex
    {
        public const int b1200 = 3, b2400 = 4, b4800 = 5, b9600 = 6, b19200 = 7, b38400 = 8, b57600 = 9, b115200 = 10, b921k = 16;
    }
}
