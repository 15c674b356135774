namespace LANNOTRA
{
    public partial class CIO
    {
        /// <summary>Results of the low-level send and receive calls; 0 is success.</summary>
        public enum Exception
        {
            Success = 0,
            ReceiveSuccess = 0,
            ReadError = 1,
            BadResponse = 2,
            BadCommand = 3,
            BadCRC = 4,
            OperationAbort = 5,
            InitError = 6,
            CommandError = 7,
            ChangePortError = 8,
            ChangeLocationError = 9,
        }

        /// <summary>The AI and AO type codes the module supports, as ParamenterSupport fills them.</summary>
        public byte[] supportAITypeCode = new byte[0];
        public int totalSupportAITypeCode = 0;
        public byte[] supportAOTypeCode = new byte[0];
        public int totalSupportAOTypeCode = 0;
        public bool hasChannelTypeCode = false;
        /// <summary>The [COMMENTS] lines that a window's SaveOffCmd writes before the offline commands.</summary>
        public System.Collections.Generic.List<string> offlineCommentList = new System.Collections.Generic.List<string>();

        /// <summary>Feature thresholds and flags that ParamenterSupport sets; the first alarm channels of a data logger.</summary>
        public int gps485Ver = -1;
        public bool hasGPS485 = false;
        public bool hasAISampleRate = false;
        public int lowAlmStartCh = 0;
        public int hiAlmStartCh = 0;

        /// <summary>One entry per AO channel; Document.LoadModuleINI sizes it.</summary>
        public float[] AOFloat = new float[0];

        /// <summary>The COM port number of a slot module that has its own port; -1 when none.</summary>
        public short slotComportNumber = -1;

        /// <summary>Line settings and result code that part 011's slot scan names.</summary>
        public const short PARITY_NONE = 0, STOPBITS_ONE = 1, SUCCESS = 0;

        public CIO()
        {
        }

        /// <summary>A module reached through the serial port of clientP, or through its TCP connection.</summary>
        public CIO(ClientPort clientP) : this(clientP == null ? null : clientP.uartPort)
        {
            if (clientP != null && clientP.CommInterface == 1)
            {
                useInterface = 1;
                IP = clientP.IP;
                tcpPort = clientP.tcpPort;
                usePort = clientP.portNum;
                netStream = clientP.netStream;
                pacName = clientP.remotePAC;
            }
        }

        /// <summary>The slot module's own COM port.</summary>
        public System.IO.Ports.SerialPort slotUart = new System.IO.Ports.SerialPort();

        /// <summary>The SET commands of the module's Modbus list, and those read from a saved map.</summary>
        public System.Collections.Generic.List<string> modSETTitleList = new System.Collections.Generic.List<string>();
        public System.Collections.Generic.List<string> modSETCmdList = new System.Collections.Generic.List<string>();
        public System.Collections.Generic.List<string> modTempSETTitleList = new System.Collections.Generic.List<string>();
        public System.Collections.Generic.List<string> modTempSETCmdList = new System.Collections.Generic.List<string>();

        /// <summary>Opens the slot module's own COM port (COM slotComportNumber); 0 on success.</summary>
        public short OpenSlotComport()
        {
            if (slotComportNumber <= 0)
            {
                return (short)Var.ErrorCode.ComPortSetError;
            }
            try
            {
                if (!slotUart.IsOpen)
                {
                    slotUart.PortName = "COM" + slotComportNumber;
                    slotUart.BaudRate = Var.BaudRateSelection[useBaudrate];
                    slotUart.Open();
                }
                uartPort = slotUart;
                return (short)Var.ErrorCode.Success;
            }
            catch (System.Exception)
            {
                return (short)Var.ErrorCode.ComPortSetError;
            }
        }

        public void CloseSlotComport()
        {
            if (slotUart.IsOpen)
            {
                slotUart.Close();
            }
        }

        /// <summary>Closes and opens the slot module's COM port again.</summary>
        public void ResetSlotComport()
        {
            CloseSlotComport();
            OpenSlotComport();
        }
    }

    /// <summary>Module type codes of module.moduleType: -1 a DCON module, 0 a built-in (API) module.</summary>
    public static class BaseModule
    {
        public const short ModuleTypeDCON = -1, ModuleTypeBuildIn = 0;
    }
}
