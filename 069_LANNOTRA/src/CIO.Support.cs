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

        /// <summary>The COM port number of a slot module that has its own port; 0 when none.</summary>
        public short slotComportNumber = 0;

        public CIO()
        {
        }

        /// <summary>A module reached through the serial port of clientP.</summary>
        public CIO(ClientPort clientP) : this(clientP.uartPort)
        {
        }

        /// <summary>Opens the slot module's own COM port, when it has one.</summary>
        public void OpenSlotComport()
        {
            if (slotComportNumber > 0 && uartPort != null && !uartPort.IsOpen)
            {
                uartPort.Open();
            }
        }

        public void CloseSlotComport()
        {
            if (slotComportNumber > 0 && uartPort != null && uartPort.IsOpen)
            {
                uartPort.Close();
            }
        }
    }
}
