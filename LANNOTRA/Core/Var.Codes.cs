namespace LANNOTRA
{
    public static partial class Var
    {
        /// <summary>
        /// Results of CIO's command calls. The values are the indexes of ErrorCodeStr (and of
        /// the ErrorCode enum), so Var.ErrorCodeStr[(int)code] names each of them.
        /// </summary>
        public enum ErrorCode
        {
            Success = 0,
            NoError = 0,
            ERR_NoError = 0,
            BadCommand = 1,
            ComPortSetError = 2,
            ChangePortError = 2,
            InapplicableCmdResponse = 4,
            ChecksumError = 7,
            ClientNULL = 8,
            BadResponse = 9,
            SendCmdError = 10,
            InitError = 11,
            StringError = 12,
            CommandError = 13,
            Timeout = 15,
            OperationCancel = 16,
            NotSupport = 26,
        }

        /// <summary>
        /// cmdType of a CmdDebug: reads -1, getters 10 and setters 11, as the protocol classes
        /// set them; outputs 2, clears 20, the search's queries 100 (GET_PRIVATE) and the
        /// no-reply commands 255 (HostOK, SetSync), as COMTag's GetModReg and CIO name them. The
        /// setup writes of type 1 (SetDIOConfig, SetModuleProtocol; "ReplyNoData" in OffLineIO)
        /// answer a bare "!AA", so they are none of CIO's types; SET_PRIVATE is no caller's.
        /// </summary>
        public enum CmdType
        {
            READ = -1,
            OUTPUT = 2,
            SERVICE = 3,
            CONSTRAINT = 4,
            RESET_SLOT = 5,
            RESTART = 6,
            READ2 = 7,
            PEER_WDT_MODE = 8,
            GET = 10,
            SET = 11,
            CLEAR = 20,
            GET_PRIVATE = 100,
            SET_PRIVATE = 101,
            NONSENSE = 255,
        }

        /// <summary>
        /// The grade of CIO's configuration events, as the windows' OnConfigEvent take them: 0 and
        /// 4 are only logged (a good reply, also a Modbus one, and the notes), 1 shows the error
        /// box, 3 the communication box.
        /// </summary>
        public enum CmdStatus
        {
            OK = 0,
            ERROR = 1,
            WARN = 3,
            FORMAT_ERROR = 4,
            DATA_ERROR = 4,
            INFO_NONSENSE = 0,
        }

        /// <summary>Grades of the logger's configuration events (frm_Logger.OnConfigEvent).</summary>
        public enum Grade { INFO = 0, ERROR = 1, ERROR_EXIT = 2, INFO_CONVERT_NUM = 3, INFO_MODBUS = 5 }

        /// <summary>module.moduleType: -1 for a module on the bus, 1 for a slot module.</summary>
        public enum ModuleType
        {
            XN = -1,
            ICP = 1,
        }
    
        /// <summary>A command call's result when it succeeded (ErrorCode.NoError).</summary>
        public const short NoError = 0;

        /// <summary>ShowSearchIO modes: a module found, or a search that stopped on an exception.</summary>
        public const int SEARCH_OK = 0;
        public const int SEARCH_EXCEPTION = 1;

        /// <summary>io.loadCheckErrorCode after a saved map is compared with the modules on the port.</summary>
        public const int LOAD_SUCCESS = 0;
        public const int ERR_OFFLINE_NEWER = -1;
        public const int ERR_NO_MODULE = -2;
        public const int ERR_UNMATCH_MODULE = -3;
        public const int ERR_PORT_USING = -4;
        public const int ERR_PORT_USING_BY_TCP = -5;

        /// <summary>io.useProtocol: DCON, Modbus RTU, Modbus TCP, Modbus ASCII.</summary>
        public enum Protocol
        {
            DCON = 0,
            RTU = 1,
            TCP = 2,
            ASCII = 3,
        }

        /// <summary>Indexes of checksumStr.</summary>
        public enum ChecksumStr
        {
            Disabled = 0,
            Enable = 1,
        }

        public static short toByte(ushort bitCnt)
        {
            return toByte((short)bitCnt);
        }
    }
}
