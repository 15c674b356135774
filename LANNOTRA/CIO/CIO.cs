/*
 * Represents one I/O module reached over a serial port or a TCP stream, holding its link settings,
 * identity, command lists and simulated Modbus register images. doDCONCmd and doModbusCmd frame a
 * command, switch the serial port to this module's rate and format, send it, and pass the reply to
 * ReadResp, ReadModus, ReadMTCP or ReadASCII, recording every command in dconPool or modPool.
 * SortDCON and the Show and Save methods later turn those pools into text tables and generated
 * list files. In offline mode Modbus replies come from the register images or recorded strings.
 * The shared Var.lockUI flag is raised while a command runs.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Net.Sockets;
using System.IO.Ports;
using System.Runtime.InteropServices;
using System.IO;
using System.Reflection;

namespace LANNOTRA
{
    public partial class CIO
    {
        /// <summary>
        /// Read only in the serial branch of ReadModus. Because it starts true, that branch accepts
        /// a frame as soon as enough bytes have arrived and the line has gone quiet, without
        /// comparing the CRC; set it false to have the CRC checked there. The Ethernet branch of
        /// ReadModus does not look at this flag.
        /// </summary>
        public bool USB = true;
        public bool hasModuleINI = false;
        public bool alreadyConfig = false; // set once the module's settings are read (search with "Get I/O Config.", its window)
        public bool enableLinear = false;
        public int duChannelMode = 0; // 0: mixed mode, 1: only eight channels output mode
        public bool hasShow = false;
        public bool LangSaved = false;
        public bool plugRemoved = false;
        /// <summary>
        /// CheckProtocolSupport also reads this: only in client mode (0) does each GET title it
        /// adds get an empty entry in tempDescList. In server mode that list stays empty, so
        /// GetTempRecDesc returns an empty string at once.
        /// </summary>
        public int operateMode = 0; // 0 : client, 1 : server
        public int loadCheckErrorCode = -1;
        public bool hasParity = false;
        public bool hasDelayTime = false;
        public bool hasWDT = false;
        public bool hasModbusEngineer = false;
        public bool hasThermoOpen = false;
        public bool hasModuleToChTypeCode = false;
        public bool hasBatteryBackpu = false;
        public byte[] useAITypeCode = null;
        public byte[] preAITypeCode = null;
        public byte[] useAOTypeCode = null;
        public byte[] preAOTypeCode = null;
        public bool chTypeCodeChanged = false;
        public short hardwareBaseAA = -1;
        public bool supportStatus = false;
        public bool doModel = false;
        /// <summary>
        /// Cancel flag checked before every write and read in the command methods. When set, the
        /// serial DCON path closes the port and returns OperationCancel, the Modbus paths return
        /// OperationCancel or OperationAbort (closing the TCP link for Modbus TCP), and event
        /// reports are skipped.
        /// </summary>
        public bool quit;
        public double oneLoopTime;
        public bool updateFinished = false;
        public bool stopUpdate = false;
        public String pinFile = String.Empty;
        public String internFile = String.Empty;
        public String diFile = String.Empty;
        public String doFile = String.Empty;
        public String aiFile = String.Empty;
        public String aoFile = String.Empty;
        public String cfFile = String.Empty;
        public String pwmFile = String.Empty;
        /// <summary>
        /// Semicolon-separated row built by updateSearchInfoStr. When it is not empty, its seventh
        /// item (index 6) is carried into the rebuilt row, so such a string must hold at least
        /// seven items. SaveIOSummary writes it as the second line of the summary file.
        /// </summary>
        public String searchedInfoStr = String.Empty;
        public bool needShow = true;
        public int parityVer = -1;
        public int delayVer = -1;
        public int diReverseVer = -1;
        public int WDTVer = -1;
        public int modbusFormatVer = -1;
        public int aiSampleRateVer = -1;
        public int thermoOpenVer = -1;
        public int moduleToChTypeCodeVer = -1;
        public int batteryBackupVer = -1;
        public List<string> uiName = new List<string>();
        public List<string> uiValue = new List<string>();
        /// <summary>
        /// Counts consecutive commands that got no reply. Any byte received resets it to 0.
        /// </summary>
        public short failedCnt = 0;// If the module is no response, this counter will >0
        public short networkType;
        /// <summary>
        /// Set by the first two constructors: 0 by the SerialPort one and 1 by the stream one. The
        /// other two constructors leave it at its default 0, so those objects act as serial with no
        /// port until uartPort is assigned. ReadResp and ReadASCII return Timeout for values other
        /// than 0 and 1.
        /// </summary>
        public short useInterface;//0:uart, 1:ethernet
        public bool needRefresh = false;
        public bool ruAddrMode = false;
        /// <summary>
        /// doDCONCmd only sends when this is 0 and returns NotSupport otherwise. doModbusCmd frames
        /// for 1 (RTU with CRC), 2 (MBAP header) and 3 (':' text with LRC). It also indexes
        /// Var.protocolStr and Var.protocolFormat, and CheckProtocolSupport takes values below 1 to
        /// mean the DCON lists.
        /// </summary>
        public short useProtocol; //0:DCON, 1:Modbus(CRC), 2:Modbus-TCP, 3: Modbus (ASCII)
        /// <summary>
        /// Shown as the tenth item of the info row and written into the recorded
        /// GET_MODULE_PROTOCOL reply by SaveDCONPool. In offline mode CheckProtocolSupport sets it
        /// to 3, 1 or 0 from the loaded lists and the ID.
        /// </summary>
        public short supportedProtocol;
        public short eepSet_Protocol; //-1: no assigned, 0:DCON, 1:Modbus-RTU, 2:Modbus-TCP, 3:Modbus-ASCII
        public short wantSetProtocol; //-1: no assigned, 0:DCON, 1:Modbus-RTU, 3: Modbus (ASCII)
        public System.IO.Ports.SerialPort uartPort;//SerialPort 
        /// <summary>
        /// Shown as "COM&lt;n&gt;" in labels, log and event messages and the info row, and sent as
        /// two hex digits in the "S:" prefix. The stream constructor derives it from the TCP port;
        /// the ID constructor takes it as given.
        /// </summary>
        public short usePort = 0;
        /// <summary>
        /// An index into Var.BaudRateSelection, not a rate. The command methods pass the looked-up
        /// rate to ChangeBaudrate when the port differs, ReadModus picks its end-of-frame gap from
        /// it, and it appears as one hex digit in the summary file name and in the "S:" prefix.
        /// </summary>
        public int useBaudrate;
        public short useDataBit;//7 or 8
        public short useParity;//0: None, 1:Even, 2: Odd
        public short useStopBit;// 0: 1 stop bit, 1 : 1.5 stop bits, 2: 2 stop bits
        public short useChecksum;// 0 : not use, 1: use
        public string communicationParaStr;//prefix (1 byte)+ port(2 byte)+databit(1 byte)+parity(1 byte)+stopbit(1 byte)+checksum(1 byte)
        /// <summary>
        /// Indexes Var.parityS for the info row and log lines and Var.parityFormatStr for toString
        /// and the summary file name. It is sent as the last character of the "S:" prefix, while
        /// the serial port itself is configured from useParity.
        /// </summary>
        public short parityIndex;//0:None Check, 1:Odd Check, 2:Even Check, 3:Mark, 4:Space
        public TcpClient tcpClient;
        /// <summary>
        /// The read methods and doModbusCmd use this field for every Ethernet read and write, so
        /// they pick up the new stream that OpenTCP stores after a reconnect. CloseTCP closes it.
        /// </summary>
        public NetworkStream netStream;
        public short retBytes;//Read response bytes
        public string IP = String.Empty;
        public short DHCP = 1;
        public string Gateway;
        public string Mask;
        public string MAC;
        /// <summary>
        /// Port passed to TcpClient.Connect by OpenTCP. It starts at 502, the standard Modbus TCP
        /// port, and the stream constructor overwrites it with the port it was given.
        /// </summary>
        public short tcpPort = 502;

        /// <summary>
        /// One entry per distinct Modbus command sent. doModbusCmd fetches or creates the entry
        /// with GetModReg, adds it only when hasRecorded is false, and stores the last frame text,
        /// reply and status in it. LoadModbusTable appends entries read from file; ShowModbusTable
        /// and SaveModbusPool read the pool to write their files.
        /// </summary>
        public ModbusCmdPool modPool = new ModbusCmdPool();
        /// <summary>
        /// One entry per DCON command sent, kept like modPool: doDCONCmd adds an entry only when
        /// hasRecorded is false and then updates its command, reply and status. SortDCON rewrites
        /// the address inside each stored command and reorders the entries for the table and list
        /// writers.
        /// </summary>
        public DCONCmdPool dconPool = new DCONCmdPool();
        public bool hasDCONCmdList = false;
        /// <summary>
        /// Gates the GET-list build in CheckProtocolSupport, the offline protocol choice there, and
        /// the GET-list refresh after each Modbus reply. The command-list file that SaveModbusPool
        /// generates contains a statement that sets it to true.
        /// </summary>
        public bool hasModCmdList = false;
        /// <summary>
        /// When false, or when offlineCmdList is empty, CheckProtocolSupport loads the DCON and
        /// offline lists for a DCON module. The offline list file written by SaveDCONPool contains
        /// a statement that sets it.
        /// </summary>
        public bool hasOfflineCmdList = false;
        /// <summary>
        /// Set by LoadModbusTable to whether the table file for module.ID exists, and returned by
        /// it.
        /// </summary>
        public bool hasModbusTable = false;
        public bool hasDCONTable = false;
        /// <summary>
        /// 0 when idle and 1 while a DCON table or list is being written. It stops the two writers
        /// from overlapping.
        /// </summary>
        private int dconSaveStage = 0;
        /// <summary>
        /// CheckProtocolSupport clears it at the start of each check. While it is false, offline
        /// Modbus commands are answered from recorded reply strings rather than from the register
        /// images.
        /// </summary>
        public bool hasFinishFirstUpdate;
        /// <summary>
        /// Descriptions held by position: CheckProtocolSupport appends one empty entry for each GET
        /// title it adds, UpdateDescr writes at a title's index, and SaveIOSummary reads it
        /// alongside offlineTitleList for DCON or modGETTitleList for Modbus.
        /// </summary>
        public List<string> cmdDescList = new List<string>();
        /// <summary>
        /// Paired by index with tempTitleList in GetTempRecDesc. CheckProtocolSupport adds an empty
        /// entry here only in client mode.
        /// </summary>
        public List<string> tempDescList = new List<string>();
        public List<string> offlineTitleList = new List<string>();
        /// <summary>
        /// Offline command strings in the hex form built by ToOffLine: the first character as two
        /// hex digits, the command body, then the reply character as two hex digits and a grade
        /// letter. GetCmd, UpdateCmd and SetCmd find entries by the matching position in
        /// offlineTitleList.
        /// </summary>
        public List<string> offlineCmdList = new List<string>();
        public List<string> offlineRecList = new List<string>();
        public List<int> offlineCmdStatus = new List<int>();
        public List<string> dconTitleList = new List<string>();
        public List<string> dconCmdList = new List<string>();
        public List<string> dconRecList = new List<string>();
        /// <summary>
        /// modGETTitleList, modGETCmdList and modGETRecList are parallel: the same index gives a
        /// GET command's name, its frame text and its last reply. UpdateModbusGETCmd and
        /// GetModbusOfflineResponse rely on this alignment.
        /// </summary>
        public List<string> modGETCmdList = new List<string>();
        public List<string> modGETTitleList = new List<string>();
        public List<string> modGETRecList = new List<string>();
        public List<string> tempCmdList = new List<string>();
        public List<string> tempTitleList = new List<string>();
        public List<string> tempRecList = new List<string>();
        /// <summary>
        /// modTitleList, rtuCmdList and rtuRecList are parallel lists filled by the loaders;
        /// rtuRecList may be empty, in which case empty replies are used. The ASCII lists are
        /// derived from the RTU ones entry by entry.
        /// </summary>
        public List<string> modTitleList = new List<string>();
        public List<string> rtuCmdList = new List<string>();
        public List<string> asciiCmdList = new List<string>();
        public List<string> rtuRecList = new List<string>();
        public List<string> asciiRecList = new List<string>();
        /// <summary>
        /// Simulated Modbus register images, 2048 entries each, indexed by register address.
        /// Offline reads and writes use these.
        /// </summary>
        public short[] rtuAI = new short[2048];//AI Buffer for Modbus
        public short[] rtuAO = new short[2048];//AO Buffer for Modbus
        public byte[] rtuDI = new byte[2048];//DI Buffer for Modbus
        public byte[] rtuDO = new byte[2048];//DO Buffer for Modbus
        /// <summary>
        /// Reply wait in milliseconds. Slow modules set it higher in the command methods, and the
        /// new value stays for later commands.
        /// </summary>
        public short useTimeout = 300; //ms
        public short delayTime = 0;
        /// <summary>
        /// doDCONCmd counts this field down itself on failed attempts, so a lowered value carries
        /// into the next call, which raises it back to 1 if it reached 0 or below. doModbusCmd
        /// copies it into a local counter and leaves the field alone. IDs starting with "20" or "Z"
        /// set it to 3.
        /// </summary>
        public short retry = 1;
        /// <summary>
        /// Turns on the TLog lines in the command and read paths. ReadResp also treats it like
        /// terminal mode: any first byte is accepted instead of only '!', '&gt;' or '?'.
        /// </summary>
        public bool ifDebug;
        public short cmdIndex;//=0:GET_MODULE_NAME  -1:Cmd not found
        /// <summary>
        /// When true, doModbusCmd sends nothing and answers from the register images or recorded
        /// replies, and CheckProtocolSupport fills in supportedProtocol. GetModbusOfflineResponse
        /// returns an all-zero buffer when it is false.
        /// </summary>
        public bool isOffline;
        /// <summary>
        /// Changes only how a final failure of a GET_PRIVATE command is reported. For DCON a remote
        /// module gets the INI configuration message and a local one the command line with its
        /// timing; for Modbus a remote module raises no warning at all.
        /// </summary>
        public bool isRemote;
        public bool isINIT;
        public short TT;
        public short FF;
        public short CC;
        /// <summary>
        /// While true, failed DCON GET, GET_PRIVATE and SERVICE commands are reclassified instead
        /// of reported, and failed Modbus GET, SET and SERVICE-type commands raise no error event.
        /// </summary>
        public bool wdtTimeout = false;
        /// <summary>
        /// Timer used only by GetTicks; the read methods create their own HiPerfTimer on each call.
        /// </summary>
        private HiPerfTimer hTimer = new HiPerfTimer();
        /// <summary>
        /// When true, ReadResp accepts any first byte of a DCON reply and reads on until the
        /// carriage return, as it does in debug mode.
        /// </summary>
        public bool useTerminal;
        public int searchedIndex = -1;
        /// <summary>
        /// One latch flag per event channel, 16 in all.
        /// </summary>
        public bool[] soeEventLatchFlag = new bool[16];
        public bool dconOnly;
        public bool multiTypeCode;

        /// <summary>
        /// Identity and channel counts. module.ID is tested by prefix in the constructors and
        /// command methods and is part of every file name written here, so most of this class
        /// expects it to be set and at least two or three characters long.
        /// </summary>
        public IOStruct module = new IOStruct();

        // Special Case
        public bool hasPowerFilter = false;
        public bool hasFastMode = false;

        // Shared Flash For Eight
        public List<SharedReg> diRegs = new List<SharedReg>();
        public List<SharedReg> doRegs = new List<SharedReg>();
        public List<SharedReg> aiRegs = new List<SharedReg>();
        public List<SharedReg> aoRegs = new List<SharedReg>();        
        
        // For Remote I/O 7K,M or 87K
        public short netAddress = -1;
        /// <summary>
        /// -1 means no slot. A value of 0 or more makes the info row show "Slot&lt;n&gt;" when the
        /// address is 0 or -1, and makes doDCONCmd select that slot through the SDK for ICP-type
        /// modules. The netAddress field above is the module address: SortDCON writes it into
        /// stored DCON commands, SetCmd builds reply prefixes from it, and offline Modbus replies
        /// start with it cast to a byte, so its unset value -1 shows there as 0xFF.
        /// </summary>
        public short slotLocate = -1;
        public List<CIO> ruList = new List<CIO>();
        public List<CIO> subCOMList = new List<CIO>();

        // For simulation log output
        private String logFile = String.Empty;
        /// <summary>
        /// TLog and LogProtocol share this writer and the logFile path above. Each call computes
        /// its own hourly path, stores it in logFile, opens the writer in append mode, writes one
        /// line and closes it again.
        /// </summary>
        private StreamWriter wLog;

        // Solution Package
        public string pacName = String.Empty;

        // UI layout
        public List<UIConfig> ui = new List<UIConfig>();

        // Backplane I/O
        public bool backPlaneIO;

        // XW Board
        public bool xvBoard;

        // To distinguish 7018G and 87084
        public UInt32 dwModelNumber;

        // To distinguish 7833-8 from 7188E 
        public UInt16 wBoardNo;

        /// <summary>
        /// Serial-side object. Fields not set here keep their declared defaults, such as
        /// useProtocol 0 (DCON), useBaudrate index 0, no checksum and a 300 ms timeout, until the
        /// caller changes them.
        /// </summary>
        public CIO(SerialPort comport)
        {
            useInterface = 0;
            uartPort = comport;
        }

        /// <summary>
        /// Ethernet-side object around a stream the caller has already opened. No TcpClient is
        /// created; protocol, baud index and parity keep their defaults until set, and they still
        /// go into the "S:" prefix sent ahead of every serial-tunnelled frame.
        /// </summary>
        public CIO(string ipAddr, int etherPort, NetworkStream nstream)
        {
            useInterface = 1;
            this.IP = ipAddr;
            this.tcpPort = (short)etherPort;
            // The serial port number is taken from the TCP port minus 10000. Port 10001 maps to
            // COM1.
            this.usePort = (short)(etherPort - 10000);
            this.netStream = nstream;
        }

        /// <summary>
        /// Builds a DCON module entry for a known ID, address and port with no checksum, no parity
        /// and 8 data bits. The ID prefix then decides the module type and, for XN types, the baud
        /// index.
        /// </summary>
        public CIO(string id, short aa, short port)
        {
            usePort = port;
            useProtocol = 0;//DCON
            netAddress = aa;
            useChecksum = 0;
            useParity = 0;
            useDataBit = 8;
            useStopBit = 1;
            parityIndex = 0;
            useTimeout = 300;

            module.ID = id;
            // IDs starting with "87" or containing "ZT" are XN modules. useBaudrate 10 is the
            // index used for them. IDs with fewer than 2 characters would throw here.
            if (module.ID.Substring(0, 2) == "87" || module.ID.IndexOf("ZT") >= 0)
            {
                module.moduleType = (short)Var.ModuleType.XN;
                useBaudrate = 10;///For UDP Local Port because we just send packet and let UDP decide.
            }
            else if (module.ID.Substring(0, 2) == "80" || module.ID.Substring(0, 2) == "90" || module.ID.Substring(0, 3) == "COM")
            {
                // ICP-type modules keep useBaudrate at its default index 0, so the serial checks
                // in the command methods compare the port against Var.BaudRateSelection[0].
                module.moduleType = (short)Var.ModuleType.ICP;
            }
            else
            {
                module.moduleType = (short)Var.ModuleType.XN;
                // Index 6 in the baud table is noted as 115200.
                useBaudrate = 6;//115200
            }
        }

        /// <summary>
        /// Only communication settings and module type are copied. Command lists, buffers and the
        /// port are not shared with the source.
        /// </summary>
        public CIO(CIO copyIOCommPara)
        {
            // useInterface, uartPort, netStream and module.ID are not copied, so the copy starts
            // as serial with no port, and doDCONCmd returns ClientNULL until a port is assigned.
            usePort = copyIOCommPara.usePort;
            useProtocol = copyIOCommPara.useProtocol;
            netAddress = copyIOCommPara.netAddress;
            useChecksum = copyIOCommPara.useChecksum;
            useParity = copyIOCommPara.useParity;
            useDataBit = copyIOCommPara.useDataBit;
            useStopBit = copyIOCommPara.useStopBit;
            parityIndex = copyIOCommPara.parityIndex;
            useTimeout = copyIOCommPara.useTimeout;
            module.moduleType = copyIOCommPara.module.moduleType;
            useBaudrate = copyIOCommPara.useBaudrate;
        }

        public string toString()
        {
            // Display tables are looked up by index, so useChecksum, useBaudrate, parityIndex and
            // useProtocol must be valid indexes into Var.checksumStr, Var.BaudRateSelection,
            // Var.parityFormatStr and Var.protocolFormat, or the call throws
            // IndexOutOfRangeException.
            String checksumS = Var.checksumStr[(int)useChecksum];
            String baudrateS = Var.BaudRateSelection[useBaudrate].ToString();
            String parityS = Var.parityFormatStr[(int)parityIndex];

            // Label form "COM<port>_<ID>_<address hex>_<baud>_<checksum>_<parity>_<protocol>". For
            // example COM1_7017_01_9600_...
            return string.Format("COM{0}_{1}_{2}_{3}_{4}_{5}_{6}", usePort, module.ID, netAddress.ToString("X2"), baudrateS, checksumS, parityS, Var.protocolFormat[useProtocol]);
        }

        /// <summary>
        /// Builds the semicolon-separated row shown for this module: port, ID with channel counts,
        /// address, baud, checksum, parity, I/O kind, protocol, firmware and supported protocol,
        /// plus IP and pacName in the 12-field forms. The branch depends on module type, on whether
        /// an earlier row exists, and on the slot, remote, sub-COM, backplane and XV flags. Types
        /// other than ICP and XN leave the row empty, and that empty row is stored too.
        /// </summary>
        public string updateSearchInfoStr()
        {
            string infoStr = string.Empty;
            // Split before the branches; items[6] is read only when searchedInfoStr is not empty,
            // and such a string must have at least seven items or the rebuild throws.
            string[] items = searchedInfoStr.Split(';');
            string netAddressCol = string.Empty;
            // Address 0 with a slot, or an unassigned address (-1) with a slot, is shown as
            // "Slot<n>" rather than as a number.
            if (netAddress == 0 && slotLocate >= 0)
            {
                netAddressCol = "Slot" + slotLocate.ToString();
            }
            else if (netAddress == -1 && slotLocate >= 0)
            {
                //The Last 87144 in the remote I/O address list with 87K&87144 both in slot
                netAddressCol = "Slot" + slotLocate.ToString();
            }
            else
            {
                // Otherwise the address shows in decimal followed by hex, so address 10 reads
                // "10[0Ah]".
                netAddressCol = netAddress.ToString() + "[" + netAddress.ToString("X2") + "h]";
            }
            String checksumS = Var.checksumStr[(int)useChecksum];
            String baudrateS = Var.BaudRateSelection[useBaudrate].ToString();
            // The row uses Var.parityS, while toString and the file names use Var.parityFormatStr
            // for the same parityIndex.
            String parityS = Var.parityS[parityIndex];
            // The protocol name in brackets is followed directly by module.ioDescr, with no
            // separator between them.
            string protocolS = "[" + Var.protocolStr[useProtocol] + "]" + module.ioDescr;
            // Channel counts are added to the ID in the order DI, DO, AI, AO, counter, PWM.
            String chNumS = String.Format(":[{0},{1},{2},{3},{4},{5}]", module.diCh, module.doCh, module.aiCh, module.aoCh, module.cfCh, module.pwmCh);

            if (module.moduleType == (short)Var.ModuleType.ICP)
            {
                // ICP slot modules show dashes for baud, checksum and parity and 0 for firmware
                // and supported protocol. With 8 DI and 8 DO channels and nothing else, the ID
                // column reads "<ID>:[8,8,0,0,0,0]".
                infoStr = string.Format("COM{0};{1};{2};{3};{4};{5};{6};{7};{8};{9}", usePort, module.ID + chNumS, netAddressCol, "-", "-", "-", "Slot I/O", protocolS, 0, 0);
            }
            else if (module.moduleType == (short)Var.ModuleType.XN)
            {
                // No earlier row: the I/O kind column is a fixed label, "Slot I/O", "Remote I/O"
                // or "RS-232", and the row has ten fields without IP or pacName.
                if (searchedInfoStr == "")
                {
                    if (netAddress == 0 && slotLocate >= 0)
                    {
                        infoStr = string.Format("COM{0};{1};{2};{3};{4};{5};{6};{7};{8};{9}", usePort, module.ID + chNumS, netAddressCol, baudrateS, checksumS, parityS, "Slot I/O", protocolS, module.Firmware, supportedProtocol);
                    }
                    else if (module.ru87K)
                    {
                        // For remote 87K entries and sub-COM entries the ID column starts with
                        // '-', so it reads "-<ID>:[...]".
                        infoStr = string.Format("COM{0};-{1};{2};{3};{4};{5};{6};{7};{8};{9}", usePort, module.ID + chNumS, netAddressCol, baudrateS, checksumS, parityS, "Remote I/O", protocolS, module.Firmware, supportedProtocol);
                    }
                    else if (module.subCOMFlag)
                    {
                        infoStr = string.Format("COM{0};-{1};{2};{3};{4};{5};{6};{7};{8};{9}", usePort, module.ID + chNumS, netAddressCol, baudrateS, checksumS, parityS, "RS-232", protocolS, module.Firmware, supportedProtocol);
                    }
                    else
                    {
                        infoStr = string.Format("COM{0};{1};{2};{3};{4};{5};{6};{7};{8};{9}", usePort, module.ID + chNumS, netAddressCol, baudrateS, checksumS, parityS, "Remote I/O", protocolS, module.Firmware, supportedProtocol);
                    }
                }
                else
                {
                    // With an earlier row, the I/O kind is reused from it. The slot, remote and
                    // sub-COM forms keep ten fields; the backplane, XV board and plain forms add
                    // IP and pacName as fields 11 and 12.
                    if (netAddress == 0 && slotLocate >= 0)
                    {
                        // items[6] takes the I/O kind from the earlier info string, so a value
                        // found during search is kept when the string is rebuilt.
                        infoStr = string.Format("COM{0};{1};{2};{3};{4};{5};{6};{7};{8};{9}", usePort, module.ID + chNumS, netAddressCol, baudrateS, checksumS, parityS, items[6], protocolS, module.Firmware, supportedProtocol);
                    }
                    else if (module.ru87K)
                    {
                        infoStr = string.Format("COM{0};-{1};{2};{3};{4};{5};{6};{7};{8};{9}", usePort, module.ID + chNumS, netAddressCol, baudrateS, checksumS, parityS, items[6], protocolS, module.Firmware, supportedProtocol);
                    }
                    else if (module.subCOMFlag)
                    {
                        infoStr = string.Format("COM{0};-{1};{2};{3};{4};{5};{6};{7};{8};{9}", usePort, module.ID + chNumS, netAddressCol, baudrateS, checksumS, parityS, items[6], protocolS, module.Firmware, supportedProtocol);
                    }
                    else if (backPlaneIO)
                    {
                        // Backplane rows carry "[Backplane]" right after the COM label, as in
                        // "COM1[Backplane];...", and the XV board form below does the same with
                        // "[XVBoard]".
                        infoStr = string.Format("COM{0}[Backplane];{1};{2};{3};{4};{5};{6};{7};{8};{9};{10};{11}", usePort, module.ID + chNumS, netAddressCol, baudrateS, checksumS, parityS, items[6], protocolS, module.Firmware, supportedProtocol, IP, pacName);
                        
                    }
                    else if (xvBoard)
                    {
                        infoStr = string.Format("COM{0}[XVBoard];{1};{2};{3};{4};{5};{6};{7};{8};{9};{10};{11}", usePort, module.ID + chNumS, netAddressCol, baudrateS, checksumS, parityS, items[6], protocolS, module.Firmware, supportedProtocol, IP, pacName);
                    }
                    else
                    {
                        infoStr = string.Format("COM{0};{1};{2};{3};{4};{5};{6};{7};{8};{9};{10};{11}", usePort, module.ID + chNumS, netAddressCol, baudrateS, checksumS, parityS, items[6], protocolS, module.Firmware, supportedProtocol, IP, pacName);
                    }
                }
            }
            // The rebuilt string is stored so the next call can reuse its items. SaveIOSummary
            // also writes it.
            this.searchedInfoStr = infoStr;
            return infoStr;
        }


        /// <summary>
        /// Writes the UI layout to system\UI\&lt;ID&gt;.txt, one "name,x,y,w,h,text" line per
        /// entry, replacing any earlier file. It returns true when debug is off (nothing written)
        /// or after writing, and false only when debug is on with no layout entries.
        /// </summary>
        public bool SaveUIConfig()
        {
            string strDebug = string.Empty;
            // The UI layout file is written only when debug is true in config.ini, and only when
            // there are layout entries. An empty layout returns false.
            INI iniClass = new INI(FileUtil.GetAppPath() + "system\\" + "config.ini", false);
            
            // "False" is used when the key is missing. Convert.ToBoolean accepts only true or
            // false in any letter case and throws FormatException for other text.
            iniClass.ReadINI("SYSTEM", "debug", "False", ref strDebug);
            if (Convert.ToBoolean(strDebug))
            {
                StreamWriter sw;
                string logFolder, logFile, content;
                
                logFolder = FileUtil.GetAppPath() + "system\\UI\\";
                // The folder is created before the empty check, so it exists even when false is
                // returned.
                FileUtil.MKDir(logFolder);
                if (ui.Count == 0)
                    return false;
                logFile = logFolder + module.ID + ".txt";

                sw = new StreamWriter(logFile, false, System.Text.Encoding.Default);
                foreach (UIConfig config in ui)
                {
                    content = string.Format("{0},{1},{2},{3},{4},{5}",
                                    config.name,
                                    config.x, config.y, config.w, config.h, config.text);
                    sw.WriteLine(content);
                }
                sw.Close(); 
            }

            return true;
        }

        /// <summary>
        /// Writes cmd_config\&lt;ID&gt;&lt;tag&gt;Confg.txt: the current date, the info row, then
        /// one "title = description" line for each non-empty description. It returns true after
        /// reporting success and false after an IOException, which is reported through
        /// EventCenter.Raise; other exception types are not caught here.
        /// </summary>
        public bool SaveIOSummary()
        {
            String fileName = String.Empty;
            int index = 0;
            try
            {
                // The file name encodes address, baud index, checksum, parity and protocol.
                // Different settings of the same module therefore get separate summary files.
                String prefixTag = String.Format("_A{0:X2}_B{1:X1}_C{2}_{3}_P{4}_", netAddress, useBaudrate, useChecksum, Var.parityFormatStr[parityIndex], useProtocol);

                // With address 1, baud index 6, checksum 0, parity index 0 and DCON, the tag is
                // "_A01_B6_C0_" + Var.parityFormatStr[0] + "_P0_", so the name ends
                // "..._P0_Confg.txt".
                fileName = FileUtil.GetAppPath() + "cmd_config\\" + module.ID + prefixTag + "Confg.txt";
                StreamWriter sw = new System.IO.StreamWriter(fileName, false, System.Text.Encoding.UTF8);
                
                // The date uses the machine's long date format, so this first line varies with
                // culture settings.
                sw.WriteLine(DateTime.Now.ToLongDateString());
                sw.WriteLine(this.searchedInfoStr);
                // DCON summaries pair descriptions with offline titles and Modbus ones with GET
                // titles. cmdDescList must follow the same order as whichever list is used.
                if (useProtocol < 1)
                {
                    foreach(String title in offlineTitleList)
                    {
                        // cmdDescList is read at the title's position, so it must be at least as
                        // long as the title list in use; a shorter list throws
                        // ArgumentOutOfRangeException, which the IOException handler below does
                        // not catch.
                        String desc = cmdDescList[index];
                        if (desc.Length != 0)
                        {
                            String content = string.Format("{0} = {1}", title, desc);
                            sw.WriteLine(content);
                        }
                        index++;
                    }
                }
                else
                {
                    foreach(String title in modGETTitleList)
                    {
                        String desc = cmdDescList[index];
                        if (desc.Length != 0)
                        {
                            String content = string.Format("{0} = {1}", title, desc);
                            sw.WriteLine(content);
                        }
                        index++;
                    }
                }
                sw.Close();
                // Success is reported through EventCenter.OnUpdateMessage with the full path of
                // the written file.
                EventCenter.OnUpdateMessage(this, "Save " + fileName + " OK !");
                return true;

            }
            catch (System.IO.IOException exp)
            {
                EventCenter.Raise("Exception when write file " + fileName, exp.Message);
            }
            return false;
        }

        /// <summary>
        /// Turns a recorded RTU reply text into bytes. Tokens accepted by Var.IsNumeric are parsed
        /// as hex and others are dropped, so "01 03 02 00 64" gives the five bytes 01 03 02 00 64.
        /// Convert.ToByte with base 16 throws for an accepted token that is not one byte of hex,
        /// such as "100".
        /// </summary>
        private byte[] ModbusStrToByte(String cmdString)
        {
		    // Separators include '=', '_', '+' and '-', so records like "01_03=00" split into
		    // separate hex tokens.
		    char[] spiltChar = {'=',' ', '_', '+','-'};
		    String[] resS = cmdString.Split(spiltChar);
		    // resB is sized for every token, the upper bound on how many can parse.
		    byte[] resB = new byte[resS.Length];
		    int index = 0;
            for (int i = 0; i < resS.Length; i++)
            {
                if (Var.IsNumeric(resS[i]))
                {
                    resB[index] = Convert.ToByte(resS[i], 16);
                    index++;
                }
            }
            // The result is trimmed to the tokens that parsed, so the caller's length equals the
            // byte count.
            byte[] copyBuf = new byte[index];
            for (int i = 0; i < index; i++)
            {
                copyBuf[i] = resB[i];
            }

		    return copyBuf;
        }

        /// <summary>
        /// Returns reply bytes for an offline Modbus command by finding p.cmdName in
        /// modGETTitleList and taking the reply at the same index of modGETRecList, also storing
        /// that text in p.rec. Outside offline mode, or when no title matches, the 256-byte zero
        /// buffer is returned unchanged.
        /// </summary>
        public byte[] GetModbusOfflineResponse(ref CmdDebug p)
        {
            byte[] result = new byte[256];
            int mCount = 0;

            if (isOffline)
            {
                foreach (String title in modGETTitleList)
                {
                    if (title == p.cmdName)
                    {
                        // Only protocol 1 takes the spaced-hex path; every other protocol,
                        // including 2, is treated as ':'-prefixed text.
                        if (useProtocol == 1)
                        {
                            // RTU replies are stored as spaced hex and parsed with the byte parser
                            // below. It returns just the parsed bytes, not a 256-byte buffer.
                            p.rec = modGETRecList[mCount];
                            result = ModbusStrToByte(p.rec);
                            break;
                        }
                        else
                        {
                            p.rec = modGETRecList[mCount];
                            // ASCII replies drop the ':' and every two hex characters give one
                            // byte. ":0103" gives 01 03 in result.
                            string rec = p.rec.Substring(1);
                            // mCount switches from title index to byte index here, which works
                            // only because the loop breaks right after the conversion.
                            mCount = 0;
                            // The LRC pair is part of the text and is converted too, so
                            // ":0103020064" followed by its two LRC characters gives 01 03 02 00
                            // 64 and then the LRC byte, with the rest of the 256 bytes left 0. An
                            // odd trailing character is dropped by the division.
                            while (mCount < rec.Length / 2)
                            {
                                result[mCount] = Convert.ToByte(rec.Substring(mCount * 2, 2), 16);
                                mCount++;
                            }
                            break;
                        }
                    }
                    // mCount tracks the title index so the reply list can be read at the same
                    // position.
                    mCount++;
                }
            }
            return result;
        }

        /// <summary>
        /// Stores a command's latest frame text and reply at the index of its name in
        /// modGETTitleList and returns that index, or -1 when the name is not a GET title or the
        /// protocol is DCON. modGETCmdList and modGETRecList must be at least as long as the title
        /// list, or the assignments throw.
        /// </summary>
        public int UpdateModbusGETCmd(ModbusReg mod)
        {
            int idx = -1;
            int mCount = 0;
            string modHex = String.Empty;
            if (useProtocol >= 1)
            {
                foreach (string title in modGETTitleList)
                {
                    if (title == mod.cmdName)
                    {
                        idx = mCount;
                        modGETCmdList[idx] = mod.cmd;
                        modGETRecList[idx] = mod.rec;
                        break;
                    }
                    mCount++;
                }
            }
            return idx;
        }

        public bool GetServiceCmd(String serviceName, ref String cmd)
        {
            bool bResult = false;
            if (useProtocol >= 1)
            {
            }
            return bResult;
        }

        //To Check Current COM Mode is DCON or Modbus. Only called at Initial Fetch. Others call UpdataCmd() to update command
        public void CheckProtocolSupport(ref CIO io, bool notify)
        {
            //this DCON/RTU List From system\Int.class, it's an backup list to speed up our update performance.
            //If it's ready, we just connect it. Otherwise, call Var.Load7KDCONCmd to update the full list. 
            if (io.module.ID == String.Empty)
                return;
            // The flag is cleared first, so offline Modbus replies fall back to recorded strings
            // until the caller sets it again after its first full update.
            io.hasFinishFirstUpdate = false;
            string strID = io.module.ID.Substring(0, 2);
            // Only modules with dconMCU false are handled; for others the method ends after
            // clearing the flag above, without loading anything.
            if (io.module.dconMCU == false)
            {
                // Remote modules with remote8K set get no command lists loaded here.
                if (io.module.remote8K == true)
                    return;
                if (io.module.ID != String.Empty)
                {
                    // Protocol 0 loads the DCON and offline lists; RTU, TCP and ASCII all load the
                    // Modbus lists.
                    if (io.useProtocol < 1) //0: DCON, 1 : RTU, 2 : TCP
                    {
                        // Lists are loaded only when missing, so a second call on a loaded object
                        // does not reload them.
                        if (io.hasOfflineCmdList == false || io.offlineCmdList.Count == 0)
                        {
                            // The || chain stops at the first true test, so a two-character ID
                            // starting with "70" never reaches Substring(0, 3); any other ID
                            // shorter than three characters throws ArgumentOutOfRangeException
                            // there. Group order matters too: an ID starting with "70" never
                            // reaches the later groups.
                            if (io.module.ID.Substring(0, 2) == "70" || io.module.ID.Substring(0, 3) == "GPS" || io.module.ID.Substring(0, 3) == "USB")
                            {//7530, 7520 ,GPS-700, USB
                                DCONDatabase.Load_7K_DCONCmd(ref io, notify);
                                OfflineCmdList.Load_7K_OfflineCmd(ref io, notify);
                            }
                            else if (io.module.ID.Substring(0, 1) == "t" || io.module.ID.Substring(0, 2) == "XV" || io.module.ID.Substring(0, 3) == "SOE" || io.module.ID.Substring(0, 1) == "Z" || io.module.ID.Substring(0, 2) == "60" || io.module.ID.Substring(0, 3) == "DDC" || io.module.ID.Substring(0, 1) == "M" || io.module.ID.Substring(0, 2) == "20")
                            {
                                DCONDatabase.Load_tM_75_8K_ZT_6K_2K_DCONCmd(ref io, notify);
                                OfflineCmdList.Load_tM_75_8K_ZT_6K_2K_OfflineCmd(ref io, notify);
                            }
                            else if (io.module.ID.Substring(0, 2) == "87" || io.module.ID.Substring(0, 2) == "97" || io.module.ID.StartsWith("I-87"))
                            {
                                // The general DCON loaders handle IDs starting "87", "97" or
                                // "I-87"; IDs matched by no group go to the sensor loaders below.
                                DCONDatabase.LoadDCONCmd(ref io, notify);
                                OfflineCmdList.LoadOfflineCmd(ref io, notify);
                            }
                            else
                            {//For 21K/24K IO Series in DCON Command Definition
                                DCONDatabase.LoadSensorDCONCmd(ref io, notify);
                                OfflineCmdList.Load_Sensor_OfflineCmd(ref io, notify);
                            }
                        }
                    }
                    else//RTU or Ascii
                    {
                        if (io.hasModCmdList == false || io.rtuCmdList.Count == 0)
                        {
                            // Emptying modGETTitleList here lets the GET-list build further down
                            // run, since that build happens only when the title list is empty.
                            io.modGETTitleList = new List<string>();
                            io.modGETCmdList = new List<string>();

                            if (io.module.ID.Substring(0, 2) == "70" || io.module.ID.Substring(0, 3) == "GPS" || io.module.ID.Substring(0, 3) == "USB")
                            {	//7530, 7520 ,GPS-700, USB
                                ModCmdList.Load7K_RTUList(ref io, notify);
                            }
                            else if (io.module.ID.Substring(0, 1) == "t" || io.module.ID.Substring(0, 2) == "XV" || io.module.ID.Substring(0, 3) == "SOE" || io.module.ID.Substring(0, 1) == "Z" || io.module.ID.Substring(0, 2) == "60" || io.module.ID.Substring(0, 3) == "DDC" || io.module.ID.Substring(0, 1) == "M" || io.module.ID.Substring(0, 2) == "20")
                            {
                                ModCmdList.Load_tM_75_8K_ZT_6K_2K_RTUList(ref io, notify);
                            }
                            else
                            {	//For 21K/24K Modbus Command Definition
                                // The Modbus loaders have no separate group for "87" or "97" IDs,
                                // so those IDs use the sensor RTU loader.
                                ModCmdList.Load_Sensor_RTUList(ref io, notify);
                            }

                            // This tests this object's flag while the lists belong to io. The two
                            // are the same only when called as x.CheckProtocolSupport(ref x, ...).
                            if (this.hasModCmdList)
                            {
                                int offset = 0;
                                // The ASCII lists are rebuilt from scratch, one entry per RTU
                                // command, so they match rtuCmdList in count and order.
                                io.asciiCmdList = new List<string>();
                                io.asciiRecList = new List<string>();
                                foreach (string des in io.rtuCmdList)
                                {
                                    // The ASCII form of an RTU command is ':' + its hex with
                                    // spaces removed. "01 03 00 00" gives ":01030000".
                                    string cmdASCII = ":" + des.Replace(" ", "");
                                    io.asciiCmdList.Add(cmdASCII);
                                    if (io.rtuRecList.Count == 0)
                                    {
                                        // An empty rtuRecList gives an empty ASCII reply for every
                                        // command; a non-empty one must be at least as long as
                                        // rtuCmdList.
                                        io.asciiRecList.Add("");
                                    }
                                    else
                                    {
                                        // Replies are converted the same way as commands, so "01
                                        // 03 02 00 64" becomes ":0103020064".
                                        io.asciiRecList.Add(":" + io.rtuRecList[offset].Replace(" ", ""));
                                    }
                                    offset++;
                                }
                            }
                        }
                    }

                    if (io.hasModCmdList == true)
                    {
                        int mCnt = 0;
                        mCnt = 0;
                        // Runs only when the GET title list is empty, so calling this again on an
                        // object whose list is already built does not add duplicates.
                        if (io.modGETTitleList.Count == 0)
                        {
                            foreach (string title in io.modTitleList)
                            {
                                // Only ongoing GET commands go into the GET list. Identity queries
                                // (name, firmware, address) are left out.
                                if (title.IndexOf("GET") >= 0 && title.IndexOf("GET_MODULE_NAME") < 0 && title.IndexOf("GET_MODULE_FIRMWARE") < 0 && title.IndexOf("GET_MODULE_ADDRESS") < 0)
                                {
                                    // Descriptions start empty. tempDescList gets an entry only in
                                    // client mode, while cmdDescList gets one for every GET title
                                    // added, keeping it aligned with modGETTitleList.
                                    if (io.operateMode == 0)
                                        io.tempDescList.Add("");
                                    io.cmdDescList.Add("");
                                    io.modGETTitleList.Add(title);
                                    // Protocol 1 copies frames from the RTU lists; any other
                                    // Modbus protocol uses the ASCII lists.
                                    if (io.useProtocol == 1)
                                    {
                                        // GET commands are copied only when the command list and
                                        // title list line up one to one, because they are matched
                                        // by index mCnt.
                                        if (io.rtuCmdList.Count == io.modTitleList.Count)
                                        {
                                            // mCnt indexes the full command list, so the frame
                                            // copied is the one at the title's own position in
                                            // modTitleList.
                                            io.modGETCmdList.Add(io.rtuCmdList[mCnt]);
                                            if (io.rtuRecList.Count == 0)
                                            {
                                                io.modGETRecList.Add("");
                                            }
                                            else
                                            {
                                                io.modGETRecList.Add(io.rtuRecList[mCnt]);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (io.asciiCmdList.Count == io.modTitleList.Count)
                                        {
                                            io.modGETCmdList.Add(io.asciiCmdList[mCnt]);
                                            if (io.asciiRecList.Count == 0)
                                            {
                                                io.modGETRecList.Add("");
                                            }
                                            else
                                            {
                                                io.modGETRecList.Add(io.asciiRecList[mCnt]);
                                            }
                                        }
                                    }
                                }
                                // mCnt counts every title, not only GETs, so it stays aligned with
                                // rtuCmdList and asciiCmdList.
                                mCnt++;
                            }
                        }
                    }
                    if (io.isOffline == true)
                    {
                        if (io.hasModCmdList == true)
                        {
                            // In offline mode, IDs containing "t" report protocol 3 (ASCII). Other
                            // IDs with a Modbus list report 1 (RTU), and the rest 0 (DCON only).
                            if (io.module.ID.IndexOf("t") >= 0)
                                io.supportedProtocol = (short)3;
                            else
                                io.supportedProtocol = (short)1;
                        }
                        else
                        {
                            io.supportedProtocol = (short)0;
                        }

                    }

                }
            }
        }

        /// <summary>
        /// Writes every pooled Modbus command into a temporary INI grouped by register type, lets
        /// ReWorkFile turn it into a sorted text table and open it, and returns the pool reordered:
        /// function 0x46 entries in pool order, then coils, discrete inputs, holding registers and
        /// input registers, each by address. Function codes not listed in the switches are left out
        /// of both the file and the result.
        /// </summary>
        public List<ModbusReg> ShowModbusTable()
        {
            // ASCII mode returns null before any file is touched, so callers must handle a null
            // list.
            if (useProtocol == 3)
                return null;
            String txtFile = Platform.GetAppPath() + "\\modbus\\" + module.ID + "_ModbusTable.txt";
            List<RegPair> tmpSorting = new List<RegPair>();
            List<RegPair> tmpDOSorting = new List<RegPair>();
            List<RegPair> tmpDISorting = new List<RegPair>();
            List<RegPair> tmpAOSorting = new List<RegPair>();
            List<RegPair> tmpAISorting = new List<RegPair>();
            List<ModbusReg> preSort = new List<ModbusReg>();
            String iniFileFullPath =Platform.GetAppPath()+ "\\modbus\\" + module.ID + "_ModbusExport.ini";
            INI iniClass = new INI(iniFileFullPath, true);
            String regVal = String.Empty;

            foreach (ModbusReg mod in this.modPool)
            {
                String modName = mod.cmdName;
                switch (mod.funCode)
                {
                    case 0x01:
                    case 0x05:
                    case 0x0F://DO
                        // Register numbers follow the Modbus 0x/1x/3x/4x convention. Address 5
                        // becomes 00005 for coils, 10005 for inputs, 30005 for input registers and
                        // 40005 for holding registers. D5 pads to five digits.
                        regVal = String.Format("{0:D5}", mod.refAddr);
                        iniClass.WriteINI("DO_Registers", modName, regVal);
                        break;
                    case 0x03:
                    case 0x06:
                    case 0x10://AO
                        // refAddr is 16-bit, so holding-register numbers can pass five digits:
                        // refAddr 60000 gives "100000".
                        regVal = String.Format("{0:D5}", 40000 + mod.refAddr);
                        iniClass.WriteINI("AO_Registers", modName, regVal);
                        break;
                    case 0x02://DI
                        regVal = String.Format("{0:D5}", 10000 + mod.refAddr);
                        iniClass.WriteINI("DI_Registers", modName, regVal);
                        break;
                    case 0x04://AI
                        regVal = String.Format("{0:D5}", 30000 + mod.refAddr);
                        iniClass.WriteINI("AI_Registers", modName, regVal);
                        break;
                    case 0x46:
                        // 0x46 commands have no register address, so the value is the literal
                        // "None"; ReWorkFile lists them with "XXXXX".
                        iniClass.WriteINI("0x46_Registers", modName, "None");
                        break;
                }
            }

            // The INI file is reordered into a readable text table, opened for viewing and then
            // deleted. The code below rebuilds the in-memory order separately.
            this.ReWorkFile(iniFileFullPath);

            // The second pass walks the same pool again to build the in-memory groups; the INI and
            // table files are not read back.
            foreach (ModbusReg mod in this.modPool)
            {
                switch (mod.funCode)
                {
                    case 0x01:
                    case 0x05:
                    case 0x0F://DO
                        // Each RegPair keeps its ModbusReg so the sorted groups can be turned back
                        // into pool entries.
                        RegPair rpDO = new RegPair();
                        rpDO.Key = mod.cmdName;
                        rpDO.Val = mod.refAddr;
                        rpDO.mod = mod;
                        tmpDOSorting.Add(rpDO);
                        break;
                    case 0x03:
                    case 0x06:
                    case 0x10://AO
                        RegPair rpAO = new RegPair();
                        rpAO.Key = mod.cmdName;
                        rpAO.Val = mod.refAddr;
                        rpAO.mod = mod;
                        tmpAOSorting.Add(rpAO);
                        break;
                    case 0x02://DI
                        RegPair rpDI = new RegPair();
                        rpDI.Key = mod.cmdName;
                        rpDI.Val = mod.refAddr;
                        rpDI.mod = mod;
                        tmpDISorting.Add(rpDI);
                        break;
                    case 0x04://AI
                        RegPair rpAI = new RegPair();
                        rpAI.Key = mod.cmdName;
                        rpAI.Val = mod.refAddr;
                        rpAI.mod = mod;
                        tmpAISorting.Add(rpAI);
                        break;
                    case 0x46:
                        RegPair rpOth = new RegPair();
                        rpOth.Key = mod.cmdName;
                        // 0x46 entries are never sorted, so -1 only fills the field.
                        rpOth.Val = -1;
                        rpOth.mod = mod;
                        tmpSorting.Add(rpOth);
                        break;
                }
            }
            //Step 1: sorting data	
		    if (tmpSorting.Count > 0)
		    {
                foreach (RegPair rp in tmpSorting )
                {
                    preSort.Add(rp.mod);
                }
		    }
		    // List.Sort is not stable, so commands that share an address can come out in either
		    // order. With DO addresses 7, 2 and 5 the group is added as 2, 5, 7.
		    tmpDOSorting.Sort(delegate(RegPair x, RegPair y) { return x.Val.CompareTo(y.Val); });
		    if (tmpDOSorting.Count > 0)
		    {
                foreach (RegPair rp in tmpDOSorting)
                {
                    preSort.Add(rp.mod);
                }
		    }
		    tmpDISorting.Sort(delegate(RegPair x, RegPair y) { return x.Val.CompareTo(y.Val); });
		    if (tmpDISorting.Count > 0)
		    {
                foreach (RegPair rp in tmpDISorting)
                {
                    preSort.Add(rp.mod);
                }
		    }
		    tmpAOSorting.Sort(delegate(RegPair x, RegPair y) { return x.Val.CompareTo(y.Val); });
		    if (tmpAOSorting.Count > 0)
		    {
                foreach (RegPair rp in tmpAOSorting)
                {
                    preSort.Add(rp.mod);
                }
		    }
		    tmpAISorting.Sort(delegate(RegPair x, RegPair y) { return x.Val.CompareTo(y.Val); });
		    if (tmpAISorting.Count > 0 )
		    {
                foreach (RegPair rp in tmpAISorting)
                {
                    preSort.Add(rp.mod);
                }
		    }
            return preSort;
        }

        /// <summary>
        /// Generates two files under log_report\modbus when the command-list file does not yet
        /// exist and needUpdate is true: a _ModCode.txt block of case labels mapping each command
        /// name to its function code and address, and an _RTUCmdList.ini block of statements that
        /// add titles, frames and replies to the RTU lists in a fixed order. It returns true after
        /// writing, and false in ASCII mode, when the list file already exists, or when needUpdate
        /// is false.
        /// </summary>
        public bool SaveModbusPool(bool needUpdate, bool showFile)
        {
            bool bResult = false;
		    if ( useProtocol==3)//ASCII
			    return bResult;

		    List<patternStruc> GETList = new List<patternStruc>();
		    List<patternStruc> SETList = new List<patternStruc>();
		    List<patternStruc> OUTList = new List<patternStruc>();
		    List<patternStruc> READList = new List<patternStruc>();
		    List<patternStruc> OthList = new List<patternStruc>();

		    String cmdListFile = Platform.GetAppPath() + "\\log_report\\modbus\\" + module.ID +"_RTUCmdList.ini";
            String modCodeFile = Platform.GetAppPath() + "\\log_report\\modbus\\" + module.ID + "_ModCode.txt";
            // The folder is created before the existence check so the writers below can open their
            // files.
            FileUtil.MKDir(Platform.GetAppPath() + "\\log_report\\modbus\\");	

		    //Step 3: generate GET_XXXX to Cmd List Files
		    if (FileUtil.IsFileExist(cmdListFile) == false)
		    {
                // Only the list file is checked; an existing _ModCode.txt is overwritten whenever
                // the list file is missing.
                if (needUpdate)
			    {	
				    StreamWriter swModCode = new StreamWriter(modCodeFile, false, System.Text.Encoding.Default);
				    string                 util;
				    util = string.Empty;
				    // The code file opens a region, a case for the module ID and a switch over
				    // command titles; the closing brace, break and region end are written after
				    // the loop.
				    swModCode.WriteLine("#region " + module.ID);
				    swModCode.WriteLine("case \"" + module.ID + "\":");
				    swModCode.WriteLine("hasCmd = false;");
				    swModCode.WriteLine("switch (cmdTitle)");
				    swModCode.WriteLine("{");

				    StreamWriter swModCmdList = new StreamWriter(cmdListFile, false, System.Text.Encoding.Default);
                    string cInOutStatus = String.Format(" DI={0},DO={1},AI={2},AO={3},CF={4},PWM={5}", module.diCh, module.doCh, module.aiCh, module.aoCh, module.cfCh, module.pwmCh);
				    // The header records channel counts and pool size, for example "#region <ID>
				    // DI=8,DO=8,AI=0,AO=0,CF=0,PWM=0 cmdCnt = 12".
				    swModCmdList.WriteLine("#region " + module.ID + cInOutStatus + " cmdCnt = " + modPool.Count.ToString());
				    swModCmdList.WriteLine("case \"" + module.ID + "\":");
				    swModCmdList.WriteLine("io.hasModCmdList = true;");
				    String mode = String.Empty;
				    String useMod = String.Empty;
				    patternStruc tmpRec;
				    foreach (ModbusReg mod in modPool)
				    {
					    tmpRec = new patternStruc();
					    tmpRec.flag = false;
                        tmpRec.title = mod.cmdName;
                        tmpRec.cmd = mod.cmd;
                        tmpRec.rec = mod.rec;
					    // The first 3–6 characters of the name decide the group. A name shorter
					    // than the prefix being tested would throw.
					    if (mod.cmdName.Substring(0, 3) == "GET")
						    GETList.Add(tmpRec);
					    else if (mod.cmdName.Substring(0, 3) == "SET")
						    SETList.Add(tmpRec);
					    else if (mod.cmdName.Substring(0, 6) == "OUTPUT")
						    OUTList.Add(tmpRec);
					    else if (mod.cmdName.Substring(0, 4) == "READ")
						    READList.Add(tmpRec);
					    else
						    OthList.Add(tmpRec);

					    // Each command gets a case label. The function code prints in hex without
					    // padding, so 3 becomes "0x3" and 16 becomes "0x10", while refAddr prints
					    // in decimal.
					    swModCode.WriteLine("case \"" + mod.cmdName + "\":");
                        swModCode.WriteLine("functionCode = 0x" + mod.funCode.ToString("X") + ";");
                        swModCode.WriteLine("refAddr = " + mod.refAddr.ToString() + ";");
					    swModCode.WriteLine("break;");
				    }
		
					    //Step 2 : Ruling order : READ_XXX
                    foreach (patternStruc list in READList)
					    {
						    // Output order in the list file is READ, OUTPUT, each GET followed by
						    // its SETs, unmatched SETs, then the rest. Every command becomes three
						    // Add statements, one per parallel list.
						    swModCmdList.WriteLine("io.modTitleList.Add(\"" + list.title + "\");");
						    swModCmdList.WriteLine("io.rtuCmdList.Add(\"" + list.cmd + "\");");
						    swModCmdList.WriteLine("io.rtuRecList.Add(\"" + list.rec + "\");");
					    }
					    //Step 3 : Ruling order OUTPUT_XXX
					    foreach (patternStruc list in OUTList)
					    {
						    swModCmdList.WriteLine("io.modTitleList.Add(\"" + list.title + "\");");
						    swModCmdList.WriteLine("io.rtuCmdList.Add(\"" + list.cmd + "\");");
						    swModCmdList.WriteLine("io.rtuRecList.Add(\"" + list.rec + "\");");
					    }
				
					    for (int i = 0; i < GETList.Count; i++)
					    {
						    patternStruc patGET = GETList[i];
						    swModCmdList.WriteLine("io.modTitleList.Add(\"" + patGET.title + "\");");
						    swModCmdList.WriteLine("io.rtuCmdList.Add(\"" + patGET.cmd + "\");");
						    swModCmdList.WriteLine("io.rtuRecList.Add(\"" + patGET.rec + "\");");
                            // Name after "GET_". Every SET whose name contains it is written right
                            // after its GET, so paired commands stay together in the generated
                            // list.
                            String tmpString = patGET.title.Substring(4);
						    for (int j = 0; j < SETList.Count; j++)//Step 4 : Sorting SET_XXX by GET_XXX
						    {
							    patternStruc patSET = SETList[j];
							    // The test is a substring match, so one SET can be written after
							    // more than one GET: with GET_AI and GET_AI_RANGE present,
							    // SET_AI_RANGE follows both.
							    if (patSET.title.IndexOf(tmpString) >= 0)
							    {
								    swModCmdList.WriteLine("io.modTitleList.Add(\"" + patSET.title + "\");");
								    swModCmdList.WriteLine("io.rtuCmdList.Add(\"" + patSET.cmd + "\");");
								    swModCmdList.WriteLine("io.rtuRecList.Add(\"" + patSET.rec + "\");");
								    patSET.flag = true;
							    }
						    }
					    }
					    // SET commands with no matching GET are written after all GET/SET pairs,
					    // so none are lost from the list.
					    for (int i = 0; i < SETList.Count; i++)
					    {
						    patternStruc patSET = SETList[i];
						    // "SET_" is cut off, so SET_AI_RANGE is matched by looking for
						    // "AI_RANGE" inside each GET title; this check runs in the opposite
						    // direction from the pairing above.
						    String tmpSET = patSET.title.Substring(4);
						    bool hasDefined = false;
						    for (int j = 0; j < GETList.Count; j++)
						    {
							    patternStruc patGET = GETList[j];
							    if (patGET.title.IndexOf(tmpSET) >= 0)
							    {
								    hasDefined = true;
								    break;
							    }
						    }
						    if (hasDefined == false)
						    {
							    swModCmdList.WriteLine("io.modTitleList.Add(\"" + patSET.title + "\");");
							    swModCmdList.WriteLine("io.rtuCmdList.Add(\"" + patSET.cmd + "\");");
							    swModCmdList.WriteLine("io.rtuRecList.Add(\"" + patSET.rec + "\");");
						    }
					    }
					    foreach (patternStruc others in OthList)
					    {
						    swModCmdList.WriteLine("io.modTitleList.Add(\"" + others.title + "\");");
						    swModCmdList.WriteLine("io.rtuCmdList.Add(\"" + others.cmd + "\");");
						    swModCmdList.WriteLine("io.rtuRecList.Add(\"" + others.rec + "\");");
					    }
					    swModCmdList.WriteLine("break;");
				        swModCmdList.WriteLine("#endregion " + module.ID + " cmdCnt = " + modPool.Count.ToString());
					    swModCmdList.Flush();
					    swModCmdList.Close();

					    swModCode.WriteLine("}");
					    swModCode.WriteLine("break;");
					    swModCode.WriteLine("#endregion " + module.ID);
					    swModCode.Flush();
					    swModCode.Close();
					    // bResult is never set to true here, so the generated file is not opened
					    // automatically.
					    if (bResult)
					    {
						    System.Diagnostics.Process Module_File = new System.Diagnostics.Process();
						    Module_File.StartInfo.FileName = cmdListFile;
						    Module_File.Start();
					    }
					    // Returns true once both files have been written and closed.
					    return true;
				    }
			    }

		    return bResult;
        }

        /// <summary>
        /// Reads the temporary INI written by ShowModbusTable, collects each section's keys and
        /// register numbers, and writes modbus\&lt;ID&gt;_ModbusTable.txt with sections in the
        /// order 0x46, DO, DI, AO, AI, each sorted by number. It then opens the table in a viewer
        /// and deletes the INI. Only lines containing '=' after a recognised section header are
        /// taken.
        /// </summary>
        private void ReWorkFile(String iniFile)
        {	
		    List<RegPair> OthVal = new List<RegPair>();
		    bool bOth = false;
		    List<RegPair> DOVal = new List<RegPair>();
		    bool bDO = false;
		    List<RegPair> DIVal = new List<RegPair>();
		    bool bDI = false;
		    List<RegPair> AIVal = new List<RegPair>();
		    bool bAI = false;
		    List<RegPair> AOVal = new List<RegPair>();
		    bool bAO = false;

            String resultFile = Platform.GetAppPath()+ "\\modbus\\" + module.ID + "_ModbusTable.txt";
		    List<String> SET_Title = new List<String>();

            System.IO.FileInfo iniFileInfo = new FileInfo(iniFile);
            if (iniFileInfo.Exists)
            {
                StreamReader iniReader = new StreamReader(iniFile, System.Text.Encoding.Default);
                while (iniReader.EndOfStream == false)
                {
                    String tmpString = iniReader.ReadLine();
                    // Each header turns on exactly one collection flag and clears the others, so
                    // every following "key=value" line is assigned to the most recent header.
                    if ( tmpString.IndexOf("0x46_Registers")>=0 )
                    {
                        bOth = true;
                        bDO = false;
                        bDI = false;
                        bAI = false;
                        bAO = false;
                    }
                    if ( bOth && tmpString.IndexOf("=")>=0 )
                    {
                        String[] valKeyPair = tmpString.Split('=');
                        RegPair valKeyStct = new RegPair();
                        valKeyStct.Key = valKeyPair[0];
                        // 0x46 values are the text "None", so only the key is kept and Val is set
                        // to -1.
                        valKeyStct.Val = -1;
                        OthVal.Add(valKeyStct);
                    }

                    // The flags are crossed with the header names: "DI_Registers" turns on bDO,
                    // whose block adds to DIVal, and "DO_Registers" turns on bDI, whose block adds
                    // to DOVal. The net effect is that DI keys land in DIVal and DO keys in DOVal.
                    if (tmpString.IndexOf("DI_Registers") >= 0)
                    {
                        bOth = false;
                        bDO = true;
                        bDI = false;
                        bAI = false;
                        bAO = false;
                    }
                    if (bDO && tmpString.IndexOf("=") >= 0)
                    {
                        String[] valKeyPair = tmpString.Split('=');
                        RegPair valKeyStct = new RegPair();
                        valKeyStct.Key = valKeyPair[0];
                        // Values are the padded register numbers from the INI, e.g. "40005"
                        // becomes 40005, so sorting by them also sorts by address within a
                        // section.
                        valKeyStct.Val = Convert.ToInt32(valKeyPair[1]);
                        DIVal.Add(valKeyStct);
                    }

                    if (tmpString.IndexOf("DO_Registers") >= 0)
                    {
                        bOth = false;
                        bDO = false;
                        bDI = true;
                        bAI = false;
                        bAO = false;
                    }
                    if (bDI && tmpString.IndexOf("=") >= 0)
                    {
                        String[] valKeyPair = tmpString.Split('=');
                        RegPair valKeyStct = new RegPair();
                        valKeyStct.Key = valKeyPair[0];
                        // Convert.ToInt32 parses the padded number as decimal, so "00012" becomes
                        // 12 and sorts after "00005".
                        valKeyStct.Val = Convert.ToInt32(valKeyPair[1]);
                        DOVal.Add(valKeyStct);
                    }

                    if (tmpString.IndexOf("AI_Registers") >= 0)
                    {
                        bOth = false;
                        bDO = false;
                        bDI = false;
                        bAI = true;
                        bAO = false;
                    }
                    if (bAI && tmpString.IndexOf("=") >= 0)
                    {
                        String[] valKeyPair = tmpString.Split('=');
                        RegPair valKeyStct = new RegPair();
                        valKeyStct.Key = valKeyPair[0];
                        valKeyStct.Val = Convert.ToInt32(valKeyPair[1]);
                        AIVal.Add(valKeyStct);
                    }

                    if (tmpString.IndexOf("AO_Registers") >= 0)
                    {
                        bOth = false;
                        bDO = false;
                        bDI = false;
                        bAI = false;
                        bAO = true;
                    }
                    if (bAO && tmpString.IndexOf("=") >= 0)
                    {
                        String[] valKeyPair = tmpString.Split('=');
                        RegPair valKeyStct = new RegPair();
                        valKeyStct.Key = valKeyPair[0];
                        valKeyStct.Val = Convert.ToInt32(valKeyPair[1]);
                        AOVal.Add(valKeyStct);
                    }

                }
                iniReader.Close();

                // The table is replaced on each run. Sections with no entries are left out
                // entirely, headers included.
                StreamWriter swResult = new StreamWriter(resultFile, false, System.Text.Encoding.Default);
                if (OthVal.Count > 0)
                {
                    swResult.WriteLine("\n\n********************************[0x46_Registers]********************************");
                    foreach (RegPair rp in OthVal)
                    {
                        // 0x46 commands have no register number, so each is listed as "XXXXX =
                        // <name>" in INI order.
                        swResult.WriteLine("XXXXX = " + rp.Key);
                    }
                }

                DOVal.Sort(delegate(RegPair x, RegPair y) { return x.Val.CompareTo(y.Val); });
                if (DOVal.Count > 0)
                {
                    swResult.WriteLine("\n\n********************************[DO_Registers]********************************");
                    foreach (RegPair rp in DOVal)
                    {
                        // "{0:D5}" restores the leading zeros lost when parsing, so 5 prints as
                        // "00005".
                        swResult.WriteLine(String.Format("{0:D5}", rp.Val) + " = " + rp.Key);
                    }
                }

                DIVal.Sort(delegate(RegPair x, RegPair y) { return x.Val.CompareTo(y.Val); });
                if (DIVal.Count > 0)
                {
                    swResult.WriteLine("\n\n********************************[DI_Registers]********************************");
                    foreach (RegPair rp in DIVal)
                    {
                        swResult.WriteLine(String.Format("{0:D5}", rp.Val) + " = " + rp.Key);
                    }
                }

                AOVal.Sort(delegate(RegPair x, RegPair y) { return x.Val.CompareTo(y.Val); });
                if (AOVal.Count > 0)
                {
                    swResult.WriteLine("\n\n********************************[AO_Registers]********************************");
                    foreach (RegPair rp in AOVal)
                    {
                        swResult.WriteLine(String.Format("{0:D5}", rp.Val) + " = " + rp.Key);
                    }
                }

                AIVal.Sort(delegate(RegPair x, RegPair y) { return x.Val.CompareTo(y.Val); });
                if (AIVal.Count > 0)
                {
                    swResult.WriteLine("\n\n********************************[AI_Registers]********************************");
                    foreach (RegPair rp in AIVal)
                    {
                        swResult.WriteLine(String.Format("{0:D5}", rp.Val) + " = " + rp.Key);
                    }
                }
                swResult.Flush();
                swResult.Close();

            }

            // The viewer launch sits outside the existence check, so it runs even when no INI was
            // found and the table was not rewritten. OSID 2 starts the bundled INotepad.exe with
            // the table path; other platforms hand the file to the shell.
            if (Platform.OSID == 2)
            {//WINDOWS
                System.Diagnostics.Process notePad = new System.Diagnostics.Process();
                System.Diagnostics.Process.Start(Platform.GetAppPath() + "\\modbus\\INotepad.exe", resultFile);
            }
            else
            {
                System.Diagnostics.Process Module_File = new System.Diagnostics.Process();
                Module_File.StartInfo.FileName = resultFile;
                Module_File.Start();
            }
            // The temporary INI is deleted after the table is shown, so each run starts fresh and
            // WriteINI does not keep stale keys.
            FileInfo fileIni = new FileInfo(iniFile);
            if (fileIni.Exists)
                fileIni.Delete();
        }

        /// <summary>
        /// Writes dcon\&lt;ID&gt;_DCONCmdTable.txt from the sorted DCON pool, opens it in a viewer
        /// and returns the sorted list. Each line is the command padded to 16 characters, "=&gt; ",
        /// then the command name. Identity, configuration and protocol lines are written first; a
        /// second pass writes every entry still marked hasDefined and clears the mark.
        /// </summary>
        public List<DCONReg> ShowDCONTable()
        {
            List<patternStruc> GETList = new List<patternStruc>();
            List<patternStruc> SETList = new List<patternStruc>();
            List<patternStruc> OUTList = new List<patternStruc>();
            List<patternStruc> READList = new List<patternStruc>();
            List<patternStruc> OthList = new List<patternStruc>();
            string resultFile = Platform.GetAppPath() + "\\dcon\\" + module.ID + "_DCONCmdTable.txt";
            // SortDCON also writes this module's address into each stored command other than
            // broadcast ones, so the table shows commands as they will be sent.
            List<DCONReg> ruledDCONPool = this.SortDCON();
            this.dconSaveStage = 1;
            // dconSaveStage is held at 1 while the table is written, so SaveDCONPool does not
            // start writing at the same time.
            System.IO.StreamWriter swResult = new System.IO.StreamWriter(resultFile, false, System.Text.Encoding.Default);
            foreach (DCONReg regDcon in ruledDCONPool)
            {
                if (regDcon.cmdName == "GET_MODULE_NAME")
                {
                    // For "$01M" the line is "$01M" plus twelve spaces, then "=> GET_MODULE_NAME".
                    // Commands longer than 16 characters are not cut, because PadRight only pads.
                    swResult.WriteLine(formatStr(regDcon.cmd, 16, "=> ") + regDcon.cmdName);
                    // Module name, firmware and config lines go first. Clearing hasDefined keeps
                    // them out of the second pass.
                    regDcon.hasDefined = false;
                }
                else if (regDcon.cmdName == "GET_MODULE_FIRMWARE")
                {
                    swResult.WriteLine(formatStr(regDcon.cmd, 16, "=> ") + regDcon.cmdName);
                    regDcon.hasDefined = false;
                }
                else if (regDcon.cmdName == "GET_MODULE_CONFIG")
                {
                    swResult.WriteLine(formatStr(regDcon.cmd, 16, "=> ") + regDcon.cmdName);
                    regDcon.hasDefined = false;
                }
                else if (regDcon.cmdName == "SET_MODULE_CONFIG")
                {
                    swResult.WriteLine(formatStr(regDcon.cmd, 16, "=> ") + regDcon.cmdName);
                    regDcon.hasDefined = false;
                }
                else if (regDcon.cmdName.IndexOf("MODULE_PROTOCOL") >= 0)
                {
                    swResult.WriteLine(formatStr(regDcon.cmd, 16, "=> ") + regDcon.cmdName);
                }
            }
            foreach (DCONReg regDcon in ruledDCONPool)
            {
                if (regDcon.hasDefined == true)
                {
                    swResult.WriteLine(formatStr(regDcon.cmd, 16, "=> ") + regDcon.cmdName);
                    regDcon.hasDefined = false;
                }
            }
            swResult.Flush();
            swResult.Close();
            this.dconSaveStage = 0;
            // OSID 2 opens the table with the bundled INotepad.exe from the dcon folder; other
            // platforms hand the file to the shell.
            if (Platform.OSID == 2)
            {//WINDOWS
                System.Diagnostics.Process notePad = new System.Diagnostics.Process();
                System.Diagnostics.Process.Start(Platform.GetAppPath() + "\\dcon\\INotepad.exe", resultFile);
            }
            else
            {
                System.Diagnostics.Process Module_File = new System.Diagnostics.Process();
                Module_File.StartInfo.FileName = resultFile;
                Module_File.Start();
            }
            return ruledDCONPool;
        }

        /// <summary>
        /// Generates two files under log_report\dcon when either is missing, needUpdate is true and
        /// no other DCON write is running: _DCONCmdList.ini with statements filling the DCON title,
        /// command and reply lists, and _DCONOffCmdList.ini with statements filling the offline
        /// title and command lists. Fixed identity, protocol and watchdog entries replace the
        /// recorded ones, and other recorded commands are written only when their status is "No
        /// Error". It returns true whenever either file was missing, whether or not it wrote.
        /// </summary>
        public bool SaveDCONPool(bool needUpdate, bool showFile)
        {
            bool bResult = false;

            List<patternStruc> GETList = new List<patternStruc>();
            List<patternStruc> SETList = new List<patternStruc>();
            List<patternStruc> OUTList = new List<patternStruc>();
            List<patternStruc> READList = new List<patternStruc>();
            List<patternStruc> OthList = new List<patternStruc>();
            Boolean hasWDT = false;
            Boolean hasProtocol = false;

            String resultFileList = Platform.GetAppPath() + "\\log_report\\dcon\\" + module.ID + "_DCONCmdList.ini";
            String resultFileCode = Platform.GetAppPath() + "\\log_report\\dcon\\" + module.ID + "_DCONOffCmdList.ini";
            int offsetTitle = 0;
            string emptyLineTitle = string.Empty;
            int totalCount = 0;
            // Sorting happens before the existence check, so addresses inside pool commands are
            // rewritten even when no file is written.
            List<DCONReg> ruledDCONPool = SortDCON();

            FileUtil.MKDir(Platform.GetAppPath() + "\\log_report\\dcon\\");
            if (FileUtil.IsFileExist(resultFileList) == false ||
                FileUtil.IsFileExist(resultFileCode) == false)
            {
                // dconSaveStage stops a second save from starting while one is in progress. The
                // files are written only when one of them is missing.
                if (needUpdate && dconSaveStage == 0)
                {
                    dconSaveStage = 1;
                    // _DCONOffCmdList.ini receives offline titles and hex offline commands;
                    // _DCONCmdList.ini receives DCON titles, commands and replies. Both are
                    // overwritten.
                    StreamWriter fileCode = new StreamWriter(resultFileCode, false, System.Text.Encoding.Default);
                    StreamWriter fileList = new StreamWriter(resultFileList, false, System.Text.Encoding.Default);
                    String cInOutStatus = String.Format(" DI={0},DO={1},AI={2},AO={3},CF={4},PWM={5}", module.diCh, module.doCh, module.aiCh, module.aoCh, module.cfCh, module.pwmCh);
                    fileCode.WriteLine("#region " + module.ID + cInOutStatus + " cmdCnt = " + ruledDCONPool.Count);
                    fileCode.WriteLine("case \"" + module.ID + "\":");
                    fileCode.WriteLine("io.hasOfflineCmdList = true;");

                    fileList.WriteLine("#region " + module.ID + cInOutStatus + " cmdCnt = " + ruledDCONPool.Count);
                    fileList.WriteLine("case \"" + module.ID + "\":");
                    // The first three list entries are fixed and use address 00. The config reply
                    // is "!" + address + type code + baud code + data format, each two hex digits.
                    String module_ID = string.Format("!00{0}", module.ID);
                    String module_Firmware = string.Format("!00{0}", module.Firmware);
                    String module_Config = string.Format("!{0:X2}{1:X2}{2:X2}{3:X2}", netAddress, TT, CC, FF);

                    // The recorded identity replies are not used; the name and firmware replies
                    // are rebuilt from module.ID and module.Firmware, as "!00" followed by the ID
                    // or firmware text.
                    fileList.WriteLine("io.dconTitleList.Add(\"GET_MODULE_NAME\");");
                    fileList.WriteLine("io.dconCmdList.Add(\"$00M\");");
                    fileList.WriteLine("io.dconRecList.Add(\"" + module_ID + "\");");
                    fileList.WriteLine("io.dconTitleList.Add(\"GET_MODULE_FIRMWARE\");");
                    fileList.WriteLine("io.dconRecList.Add(\"" + module_Firmware + "\");");
                    fileList.WriteLine("io.dconCmdList.Add(\"$00F\");");
                    fileList.WriteLine("io.dconTitleList.Add(\"GET_MODULE_CONFIG\");");
                    fileList.WriteLine("io.dconCmdList.Add(\"$002\");");
                    fileList.WriteLine("io.dconRecList.Add(\"" + module_Config + "\");");
                    // totalCount counts DCON list entries for the closing comment, starting with
                    // the three fixed ones; offsetTitle counts offline entries.
                    totalCount = 3;
                    int idx = 0;
                    foreach (DCONReg regDcon in ruledDCONPool)
                    {
                        string recordStr = string.Format("{0}, {1}, {2}",idx, regDcon.cmdName, regDcon.cmd);
                        // Every sorted entry is logged through TLog with its position, name and
                        // command before it is classified, whether or not debug is on.
                        TLog(recordStr);
                        idx++;
                        // The three identity entries are cleared so the second pass below skips
                        // them; they were already written as fixed entries above.
                        if (regDcon.cmdName == "GET_MODULE_NAME")
                        {
                            regDcon.hasDefined = false;
                        }
                        else if (regDcon.cmdName == "GET_MODULE_FIRMWARE")
                        {
                            regDcon.hasDefined = false;
                        }
                        else if (regDcon.cmdName == "GET_MODULE_CONFIG")
                        {
                            regDcon.hasDefined = false;
                        }
                        else if (regDcon.cmdName == "SET_MODULE_CONFIG")
                        {
                            // The check guards rec.Substring(0, 1) below; an entry with no
                            // recorded reply is written to neither file.
                            if (regDcon.rec.Length > 0)
                            {
                                // Offline titles drop "SET_", so this entry is listed as
                                // "MODULE_CONFIG".
                                fileCode.WriteLine("io.offlineTitleList.Add(\"" + regDcon.cmdName.Substring(4) + "\");");
                                // The offline command is built from the command and the first
                                // character of its recorded reply, with grade 0 ("F").
                                string dconConverter = ToOffLine(regDcon.cmd, regDcon.rec.Substring(0, 1), 0);
                                fileCode.WriteLine("io.offlineCmdList.Add(\"" + dconConverter + "\");");
                                offsetTitle++;
                                
                                fileList.WriteLine("io.dconTitleList.Add(\"" + regDcon.cmdName + "\");");
                                fileList.WriteLine("io.dconCmdList.Add(\"" + regDcon.cmd + "\");");
                                fileList.WriteLine("io.dconRecList.Add(\"" + regDcon.rec + "\");");
                            }
                            totalCount++;
                            regDcon.hasDefined = false;
                        }
                        else if (regDcon.cmdName.IndexOf("MODULE_PROTOCOL") >= 0)
                        {
                            // A protocol command that answered "No Error" is written as a fixed
                            // GET/SET pair below instead of its recorded form.
                            if (regDcon.recStatus == "No Error")
                            {
                                // hasProtocol reflects only the last MODULE_PROTOCOL entry seen,
                                // since each one overwrites it. A failed one keeps hasDefined, so
                                // the second pass sees it, where its status keeps it out of the
                                // files.
                                hasProtocol = true;
                                regDcon.hasDefined = false;
                            }
                            else
                            {
                                hasProtocol = false;
                                regDcon.hasDefined = true;
                            }
                        }
                    }		
                    if (hasProtocol == true)
                    {
                        fileList.WriteLine("io.dconTitleList.Add(\"GET_MODULE_PROTOCOL\");");
                        fileList.WriteLine("io.dconCmdList.Add(\"$00P\");");
                        // The GET reply is "!00" followed by useProtocol and supportedProtocol as
                        // decimal digits, so DCON with supported protocol 1 gives "!0001". The SET
                        // entry is fixed to "$00P1" with reply "!00".
                        fileList.WriteLine("io.dconRecList.Add(\"" + String.Format("!00{0}{1}", useProtocol, supportedProtocol) + "\");");
                        fileList.WriteLine("io.dconTitleList.Add(\"SET_MODULE_PROTOCOL\");");
                        fileList.WriteLine("io.dconCmdList.Add(\"$00P1\");");
                        fileList.WriteLine("io.dconRecList.Add(\"!00\");");
                        totalCount = totalCount + 2;
                    }

                    foreach (DCONReg regDcon in ruledDCONPool)
                    {
                        if (regDcon.hasDefined == true)
                        {
                            // Watchdog commands are replaced below by one fixed set of five
                            // entries, whatever was recorded.
                            if (regDcon.cmdName.IndexOf("WDT") >= 0 ||
                                regDcon.cmdName.IndexOf("HOST_OK") >= 0)
                            {
                                hasWDT = true;
                                regDcon.hasDefined = false;
                            }
                            else if (regDcon.recStatus == "No Error")
                            {
                                // Only SET commands get an offline entry; other successful
                                // commands go to the DCON list alone. Names shorter than three
                                // characters throw on this Substring.
                                if (regDcon.cmdName.Substring(0, 3) == "SET")
                                {
                                    // SET_ALARM_STATUS keeps its full name as the offline title,
                                    // while other SET commands drop "SET_"; all three forms then
                                    // share the offline command built below.
                                    if (regDcon.cmdName == "SET_ALARM_STATUS")
                                    {
                                        fileCode.WriteLine("io.offlineTitleList.Add(\"" + regDcon.cmdName + "\");");
                                    }
                                    else if (regDcon.cmdName.IndexOf("_AO_POWER") >= 0 || regDcon.cmdName.IndexOf("_AO_SAFE") >= 0)
                                    {
                                        // The split needs at least four parts, which names like
                                        // SET_AO_POWER_ON give; any fifth part and beyond is
                                        // dropped from the offline title.
                                        string[] helper = regDcon.cmdName.Split('_');
                                        // Names like SET_AO_POWER_ON are reordered to
                                        // AO_SET_POWER_ON for the offline list.
                                        string offlineName = helper[1] + "_" + helper[0] + "_" + helper[2] + "_" + helper[3];
                                        fileCode.WriteLine("io.offlineTitleList.Add(\"" + offlineName + "\");");
                                    }
                                    else
                                    {
                                        fileCode.WriteLine("io.offlineTitleList.Add(\"" + regDcon.cmdName.Substring(4) + "\");");
                                    }
                                    // rec.Substring(0, 1) needs a non-empty reply; its first
                                    // character, such as '!', becomes the two hex digits before
                                    // the grade letter.
                                    string dconConverter = ToOffLine(regDcon.cmd, regDcon.rec.Substring(0, 1), 0);
                                    fileCode.WriteLine("io.offlineCmdList.Add(\"" + dconConverter + "\");");
                                    offsetTitle++;
                                }

                                fileList.WriteLine("io.dconTitleList.Add(\"" + regDcon.cmdName + "\");");
                                fileList.WriteLine("io.dconCmdList.Add(\"" + regDcon.cmd + "\");");
                                fileList.WriteLine("io.dconRecList.Add(\"" + regDcon.rec + "\");");
                                totalCount++;
                                regDcon.hasDefined = false;
                            }
                            else
                            {
                                // Commands that did not answer without error are left marked and
                                // are not written.
                                regDcon.hasDefined = true;
                            }
                        }
                    }

                    if (hasWDT == true)
                    {
                        fileList.WriteLine("io.dconTitleList.Add(\"GET_WDT_STATUS_TIMER\");");
                        fileList.WriteLine("io.dconCmdList.Add(\"~002\");");
                        fileList.WriteLine("io.dconRecList.Add(\"!00FA\");");
                        fileList.WriteLine("io.dconTitleList.Add(\"SET_WDT_STATUS_TIMER\");");
                        fileList.WriteLine("io.dconCmdList.Add(\"~0030FA\");");
                        fileList.WriteLine("io.dconRecList.Add(\"!00\");");
                        fileCode.WriteLine("io.offlineTitleList.Add(\"SET_WDT_STATUS_TIMER\");");
                        // ToOffLine("~0030FA", "!", 0) gives "7E" for '~', "0FA" after the
                        // address, "21" for '!', and "F", so the stored entry is "7E0FA21F".
                        string dconConverter = ToOffLine("~0030FA", "!", 0);
                        fileCode.WriteLine("io.offlineCmdList.Add(\"" + dconConverter + "\");");
                        offsetTitle++;

                        fileList.WriteLine("io.dconTitleList.Add(\"READ_WDT_STATUS\");");
                        fileList.WriteLine("io.dconCmdList.Add(\"~000\");");
                        fileList.WriteLine("io.dconRecList.Add(\"!0000\");");
                        fileList.WriteLine("io.dconTitleList.Add(\"CLEAR_WDT_FLAG\");");
                        fileList.WriteLine("io.dconCmdList.Add(\"~001\");");
                        fileList.WriteLine("io.dconRecList.Add(\"!00\");");
                        fileCode.WriteLine("io.offlineTitleList.Add(\"CLEAR_WDT_FLAG\");");
                        // For "~001" this gives "7E" + "1" + "21" + "F" = "7E121F".
                        dconConverter = ToOffLine("~001", "!", 0);
                        fileCode.WriteLine("io.offlineCmdList.Add(\"" + dconConverter + "\");");
                        offsetTitle++;

                        // HOST_OK goes to the DCON list with an empty reply and has no offline
                        // entry.
                        fileList.WriteLine("io.dconTitleList.Add(\"HOST_OK\");");
                        fileList.WriteLine("io.dconCmdList.Add(\"~**\");");
                        fileList.WriteLine("io.dconRecList.Add(\"\");");

                        // Five list entries were added: get and set timer, read status, clear
                        // flag, and host OK.
                        totalCount = totalCount + 5;
                    }

                    foreach (patternStruc list in READList)
                    {
                        fileList.WriteLine("io.modTitleList.Add(\"" + list.title + "\");");
                        fileList.WriteLine("io.rtuCmdList.Add(\"" + list.cmd + "\");");
                        fileList.WriteLine("io.rtuRecList.Add(\"" + list.rec + "\");");
                    }

                    foreach (patternStruc list in OUTList)
                    {
                        fileList.WriteLine("io.modTitleList.Add(\"" + list.title + "\");");
                        fileList.WriteLine("io.rtuCmdList.Add(\"" + list.cmd + "\");");
                        fileList.WriteLine("io.rtuRecList.Add(\"" + list.rec + "\");");
                    }

                    for (int i = 0; i < GETList.Count; i++)
                    {
                        patternStruc patGET = GETList[i];

                        fileList.WriteLine("io.modTitleList.Add(\"" + patGET.title + "\");");
                        fileList.WriteLine("io.rtuCmdList.Add(\"" + patGET.cmd + "\");");
                        fileList.WriteLine("io.rtuRecList.Add(\"" + patGET.rec + "\");");

                        String tmpString = patGET.title.Substring(4);
                        for (int j = 0; j < SETList.Count; j++)//Step 4 : Sorting SET_XXX by GET_XXX
                        {
                            patternStruc patSET = SETList[j];
                            if (patSET.title.IndexOf(tmpString) >= 0)
                            {
                                fileList.WriteLine("io.modTitleList.Add(\"" + patSET.title + "\");");
                                fileList.WriteLine("io.rtuCmdList.Add(\"" + patSET.cmd + "\");");
                                fileList.WriteLine("io.rtuRecList.Add(\"" + patSET.rec + "\");");
                                patSET.flag = true;
                            }
                        }
                    }
                    for (int i = 0; i < SETList.Count; i++)
                    {
                        patternStruc patSET = SETList[i];
                        string tmpSET = patSET.title.Substring(4);
                        bool hasDefined = false;
                        for (int j = 0; j < GETList.Count; j++)
                        {
                            patternStruc patGET = GETList[j];
                            if (patGET.title.IndexOf(tmpSET) >= 0)
                            {
                                hasDefined = true;
                                break;
                            }
                        }
                        if (hasDefined == false)
                        {
                            fileList.WriteLine("io.modTitleList.Add(\"" + patSET.title + "\");");
                            fileList.WriteLine("io.rtuCmdList.Add(\"" + patSET.cmd + "\");");
                            fileList.WriteLine("io.rtuRecList.Add(\"" + patSET.rec + "\");");
                        }
                    }
                    foreach (patternStruc others in OthList)
                    {
                        fileList.WriteLine("io.modTitleList.Add(\"" + others.title + "\");");
                        fileList.WriteLine("io.rtuCmdList.Add(\"" + others.cmd + "\");");
                        fileList.WriteLine("io.rtuRecList.Add(\"" + others.rec + "\");");
                    }

                    // The list file marks the DCON list as loaded, mirroring hasOfflineCmdList in
                    // the offline file.
                    fileList.WriteLine("io.hasDCONCmdList = true;");
                    fileList.WriteLine("break;");
                    // The closing comments record the counts: list entries in _DCONCmdList.ini and
                    // offline entries in _DCONOffCmdList.ini.
                    fileList.WriteLine("#endregion " + module.ID + " //save count = " + totalCount.ToString());
                    fileList.Flush();
                    fileList.Close();

                    fileCode.WriteLine("break;");
                    fileCode.WriteLine("#endregion " + module.ID + " //save count = " + offsetTitle.ToString());
                    fileCode.Flush();
                    fileCode.Close();

                    if (bResult == true)
                    {	
	                     //notePad.exe code
                	     if (Platform.OSID == 2)
                         {//WINDOWS
                	         System.Diagnostics.Process notePad = new System.Diagnostics.Process();
                	         System.Diagnostics.Process.Start(Platform.GetAppPath() + "\\dcon\\INotepad.exe", resultFileCode);
                	         notePad = new System.Diagnostics.Process();
                	         System.Diagnostics.Process.Start(Platform.GetAppPath() + "\\dcon\\INotepad.exe", resultFileList);
                         }
                         else
                         {//only show file lists.
                             System.Diagnostics.Process Module_FileOf = new System.Diagnostics.Process();
                             Module_FileOf.StartInfo.FileName = resultFileCode;
                             Module_FileOf.Start();
                             System.Diagnostics.Process Module_FileList = new System.Diagnostics.Process();
                             Module_FileList.StartInfo.FileName = resultFileList;
                             Module_FileList.Start();
                         }	

                    }
                    // The busy flag is cleared only on this path; when needUpdate is false or a
                    // save was already running it is left as it was.
                    this.dconSaveStage = 0;
                }
                return true;
            }
            return bResult;
        }
        private string ToDCON(string configCmd)
        {
            String modCode;
            modCode = String.Empty;
            // The first two hex characters become the command's leading character, followed by
            // address "00" and the body. The body drops the last 3 characters. Input "24012XXX"
            // gives "$00" followed by "012" minus the trailing part.
            modCode = Convert.ToChar(Convert.ToInt16(configCmd.Substring(0, 2), 16)) + "00" + configCmd.Substring(2, configCmd.Length - 5);
            return modCode;
        }

        private string ToOffLine(string dconCmd, string responseHead, int errGrade)
        {
            string modCode = String.Empty;
            int tmp = errGrade;
            // Grades 0 to 3 append F, W, R or P; any other grade matches no case and returns an
            // empty string. Substring(3) needs a command of at least three characters and drops
            // its first character and two-character address.
            switch (tmp)
            {
                case 0:
                    // Offline form = hex of the command's first character + the command after its
                    // address + hex of the reply's first character + grade letter. "$012" with "!"
                    // and grade 0 gives "24" + "2" + "21" + "F" = "24221F".
                    modCode = ToByteStr(dconCmd.Substring(0, 1)) + dconCmd.Substring(3) + ToByteStr(responseHead) + "F";
                    break;
                case 1:
                    modCode = ToByteStr(dconCmd.Substring(0, 1)) + dconCmd.Substring(3) + ToByteStr(responseHead) + "W";
                    break;
                case 2:
                    modCode = ToByteStr(dconCmd.Substring(0, 1)) + dconCmd.Substring(3) + ToByteStr(responseHead) + "R";
                    break;
                case 3:
                    modCode = ToByteStr(dconCmd.Substring(0, 1)) + dconCmd.Substring(3) + ToByteStr(responseHead) + "P";
                    break;
            }
            return modCode;
        }

        /// <summary>
        /// Finds cmdName in tempTitleList and returns the description at the same index, setting
        /// index to that position. It returns an empty string with index -1 when tempDescList is
        /// empty or the name is absent; only the first matching title is used.
        /// </summary>
        public string GetTempRecDesc(string cmdName, ref int index)
        {
            index = -1;
            if (this.tempDescList.Count == 0)
                return "";
            foreach (string title in this.tempTitleList)
            {
                index = index + 1;
                if (title == cmdName)
                {
                    // Results depend on tempTitleList and tempDescList sharing index positions.
                    if (index <= this.tempDescList.Count)
                        return this.tempDescList[index];
                    else
                    {
                        index = -1;
                        return string.Empty;
                    }
                }
            }
            index = -1;
            return string.Empty;
        }

        /// <summary>
        /// Finds cmdName in offlineTitleList and returns the offline command at the same index,
        /// with index set to that position. An empty title list or a missing name gives "" and
        /// index -1, and duplicate titles resolve to the first match.
        /// </summary>
        public string GetCmd(String cmdName, ref int index)
        {
            index = -1;
            if (offlineTitleList.Count == 0)
                return "";
            foreach (string title in this.offlineTitleList)
            {
                index = index + 1;
                if (title == cmdName)
                {
                    if (index <= this.offlineCmdList.Count)
                        return this.offlineCmdList[index];
                    else
                    {
                        index = -1;
                        return string.Empty;
                    }
                }
            }
            index = -1;
            return string.Empty;
		}

        /// <summary>
        /// Replaces a stored offline command by name and reports the old and new text through an IO
        /// config event. Unlike SetCmd it checks neither the command head nor the reply suffix, so
        /// updateCmd is stored exactly as given. It returns updateCmd, or "" when the list is empty
        /// or the name is missing.
        /// </summary>
        public String UpdateCmd(ref int index, String cmdName, String updateCmd)
        {
            if (offlineCmdList.Count == 0)
                return "";
            string result = string.Empty;
            // GetCmd sets index to the matching position, or -1 when the name is missing.
            string oldCmd = GetCmd(cmdName, ref index);
            if (index == -1)
                return result;
            this.offlineCmdList[index] = updateCmd;
            EventCenter.OnIOConfigEvent(this, 0, index + " :: " + cmdName + "[ " + oldCmd + " ]; [ " + updateCmd + " ];", " (" + Var.ErrorCodeStr[0] + ")");

            return updateCmd;
        }


        /// <summary>
        /// Stores a description at the position of cmdName in the title list for the protocol:
        /// offlineTitleList for DCON, modGETTitleList for Modbus. Only the first matching title is
        /// updated, an event is raised with this object as sender, and the result is true when a
        /// title matched.
        /// </summary>
        public bool UpdateDescr(ref CIO io, String cmdName, String descr)
        {
		    bool bResult = false;
            
            int index = 0;
            if (io.useProtocol < 1)
            {
                foreach (String title in io.offlineTitleList)
                {
                    if (title == cmdName)
                    {
                        // cmdDescList is indexed by position in the title list, so the two lists
                        // must stay the same length and order.
                        io.cmdDescList[index] = descr;
                        EventCenter.OnIOConfigEvent(this, 0, index + " :: " + cmdName + "[ " + descr + " ]; ", " (" + Var.ErrorCodeStr[0] + ")");
                        bResult = true;
                        break;
                    }
                    index++;
                }
            }
            else
            {
                foreach (String title in this.modGETTitleList)
                {
                    if (title == cmdName)
                    {
                        io.cmdDescList[index] = descr;
						EventCenter.OnIOConfigEvent(this, 0, index + " :: " + cmdName + "[ " + descr + " ]; ", " (" + Var.ErrorCodeStr[0] + ")");
                        bResult = true;
                        break;
                    }
                    index++;
                }
            }
            return bResult;
        }

        /// <summary>
        /// Replaces the body of a stored offline command while keeping its head and reply suffix,
        /// and returns in recStr the reply prefix the module is expected to give. With stored
        /// "24221F", cmdHead "24", cmdBody "3" and address 1, the new entry is "24321F" and recStr
        /// is "!01".
        /// </summary>
        public void SetCmd(ref int index, String cmdHead, String cmdName, String cmdBody, ref String recStr)
        {
            if (offlineCmdList.Count == 0)
                return;
            String onlyRespNA = "?" + String.Format("{0:X2}", netAddress);

            string oldCmd = GetCmd(cmdName, ref index);
            // An empty stored command means the name was not found, or offline data is missing,
            // and nothing is changed.
            if (oldCmd.Length < 1)
            {
                index = -1;
                return;
            }
            else if (index == -1)
            {
                EventCenter.Raise("Command not find error", cmdName);
                return;
            }

            // The head of the new command must match the stored first two hex characters, so an
            // edit cannot turn one command type into another.
            if (cmdHead != oldCmd.Substring(0, 2))
            {
                EventCenter.OnIOConfigEvent(this, 1, index + " :: " + cmdName + "[ " + oldCmd + " ]; [ " + cmdBody + " ];", " (" + Var.ErrorCodeStr[13] + ")");
                return;
            }
            // The last 3 characters of a stored offline command are the reply character as two hex
            // digits plus a grade letter. They are kept unchanged when the body is replaced.
            string endStr = oldCmd.Substring(oldCmd.Length - 3, 3);
            string ctrlByte;
            string pureCmd;
            ctrlByte = Convert.ToChar(Convert.ToByte(oldCmd.Substring(oldCmd.Length - 3, 2), 16)).ToString();
            // cmdHead is a string, so the X2 format is ignored and it is copied as given; the head
            // check above has already made it equal to the stored two hex characters.
            pureCmd = String.Format("{0:X2}{1}{2}", cmdHead, cmdBody, endStr);
            // A '>' reply carries no address, so the expected reply is just '>'. Other replies
            // carry the module address in two hex digits, for example "!01".
            if (ctrlByte == ">")//No response NA
            {
                onlyRespNA = ctrlByte;//Only leave > at recString
            }
            else
            {
                onlyRespNA = ctrlByte + String.Format("{0:X2}", netAddress);
            }
            offlineCmdList[index] = pureCmd;
            recStr = onlyRespNA;

            string debugChecker = cmdName + "|" + oldCmd + "|" + pureCmd;
            EventCenter.OnIOConfigEvent(this, 0, "Index[" + index + "] :: " + cmdName + "[ " + pureCmd + " ]; [ Command Updated OK ];", " (" + Var.ErrorCodeStr[0] + ")");
        }

        /// <summary>
        /// Returns the ASCII code of the first character as two uppercase hex digits: "$" gives
        /// "24", "!" gives "21", "~" gives "7E". Encoding.ASCII turns non-ASCII characters into
        /// '?', giving "3F", and an empty string throws IndexOutOfRangeException.
        /// </summary>
        private string ToByteStr(string ascii)
        {
            Encoding ascEncoding = Encoding.ASCII;
            byte[] useASCII = ascEncoding.GetBytes(ascii);
            return useASCII[0].ToString("X2");
        }
        /// <summary>
        /// Pads raw on the right to length characters and adds the separator; longer strings are
        /// kept whole, so columns shift for commands over 16 characters.
        /// </summary>
        private String formatStr(String raw, int length, String seperator)
        {
            return raw.PadRight(length, ' ') + seperator;
        }

        /// <summary>
        /// Returns the DCON pool as a new list ordered OUTPUT, READ, GET, SET, CLEAR, other
        /// prefixes, then watchdog and host-OK commands, keeping pool order within each group. The
        /// entries are shared with the pool and changed in place: their commands get this module's
        /// address and their hasDefined flags are reset and set. An empty pool gives an empty list.
        /// </summary>
        private List<DCONReg> SortDCON()
        {
            List<DCONReg> useSET = new List<DCONReg>();
            List<DCONReg> useGET = new List<DCONReg>();
            List<DCONReg> useREAD = new List<DCONReg>();
            List<DCONReg> useOUT = new List<DCONReg>();
            List<DCONReg> useCLR = new List<DCONReg>();
            List<DCONReg> useUNLEGAL = new List<DCONReg>();
            List<DCONReg> sortPool = new List<DCONReg>();
            List<DCONReg> usePost = new List<DCONReg>();
            if (this.dconPool.Count > 0)
            {
                for (int k = 0; k < this.dconPool.Count; k++)
                {
                    DCONReg regInc = this.dconPool[k];
                    // Commands with a wildcard address ('*') are broadcast and keep their address.
                    // All others get this module's address written into characters 1..2.
                    if (regInc.cmd.IndexOf("*") < 0)
                        regInc.cmd = regInc.cmd.Substring(0, 1) + netAddress.ToString("X2") + regInc.cmd.Substring(3);
                    // After the rewrite, "$00M" with netAddress 1 reads "$01M". Commands shorter
                    // than three characters throw in the rewrite.
                    regInc.hasDefined = false;
                    // Only the text before the first underscore selects the group, so
                    // "GET_MODULE_NAME" goes to GET and a name with no underscore goes to the
                    // unknown group.
                    string[] cmdItem = regInc.cmdName.Split('_');
                    // Watchdog and host-OK commands go to usePost, so they appear last in the
                    // sorted list after all regular commands.
                    if (regInc.cmdName.IndexOf("WDT") >= 0 || regInc.cmdName.IndexOf("HOST_OK") >= 0)
                    {
                        regInc.hasDefined = true;
                        usePost.Add(regInc);
                    }
                    else
                    {
                        switch (cmdItem[0])
                        {
                            case "GET":
                                useGET.Add(regInc);

                                break;
                            case "SET":
                                useSET.Add(regInc);

                                break;
                            case "READ":
                                useREAD.Add(regInc);

                                break;
                            case "OUTPUT":
                                useOUT.Add(regInc);

                                break;
                            case "CLEAR":
                                useCLR.Add(regInc);

                                break;
                            default:
                                useUNLEGAL.Add(regInc);

                                break;
                        }
                    }
                }
                // Output order is OUTPUT, READ, GET, SET, CLEAR, then unknown prefixes, then
                // watchdog. hasDefined stops a command in two groups from being added twice.
                if (useOUT.Count > 0)
                {
                    foreach (DCONReg reg in useOUT)
                    {
                        if (reg.hasDefined == false)
                        {
                            reg.hasDefined = true;
                            sortPool.Add(reg);
                        }
                    }
                }
                if (useREAD.Count > 0)
                {
                    foreach (DCONReg reg in useREAD)
                    {
                        if (reg.hasDefined == false)
                        {
                            reg.hasDefined = true;
                            sortPool.Add(reg);
                        }
                    }
                }
                if (useGET.Count > 0)
                {
                    foreach (DCONReg reg in useGET)
                    {
                        if (reg.hasDefined == false)
                        {
                            reg.hasDefined = true;
                            sortPool.Add(reg);
                        }
                    }
                }
                if (useSET.Count > 0)
                {
                    foreach (DCONReg reg in useSET)
                    {
                        if (reg.hasDefined == false)
                        {
                            reg.hasDefined = true;
                            sortPool.Add(reg);
                        }
                    }
                }
                if (useCLR.Count > 0)
                {
                    foreach (DCONReg reg in useCLR)
                    {
                        if (reg.hasDefined == false)
                        {
                            reg.hasDefined = true;
                            sortPool.Add(reg);
                        }
                    }
                }
                if (useUNLEGAL.Count > 0)
                {
                    foreach (DCONReg reg in useUNLEGAL)
                    {
                        sortPool.Add(reg);
                    }
                }
                if (usePost.Count > 0)
                {
                    foreach (DCONReg reg in usePost)
                    {
                        sortPool.Add(reg);
                    }
                }
            }
            
            return sortPool;
        }

        public bool LoadModbusTable()
        {
            String iniFile = Platform.GetAppPath()+ "\\modbus\\" + module.ID + "_ModbusTable.ini";
            List<String> fileContent = new List<String>();
            FileInfo iniFileInfo = new FileInfo(iniFile);
            if (iniFileInfo.Exists)
            {
                hasModbusTable = true;
                StreamReader iniReader = new StreamReader(iniFile, System.Text.Encoding.Default);
                while (iniReader.EndOfStream == false)
                {
                    String tmpString = iniReader.ReadLine();
                    fileContent.Add(tmpString);
                }
                iniReader.Close();

                if (fileContent.Count > 0)
                {
                    // Each table entry takes 5 lines: [name], function code, sub-code, address,
                    // and one more line. A file whose line count is not a multiple of 5 would run
                    // past the end.
                    for (int i = 0; i < fileContent.Count; i += 5)
                    {
                        ModbusReg mod = new ModbusReg();
                        // The section header "[NAME]" loses its brackets to give the command name.
                        mod.cmdName = fileContent[i].Substring(1, fileContent[i].Length - 2);

                        string[] bufFrag = fileContent[i + 1].Split('=');
                        mod.funCode = Convert.ToUInt16(bufFrag[1], 16);

                        bufFrag = fileContent[i + 2].Split('=');
                        mod.subCode = Convert.ToUInt16(bufFrag[1], 16);

                        bufFrag = fileContent[i + 3].Split('=');
                        // The address is stored in hex in the table file, e.g. "refAddr=64" gives
                        // 100.
                        mod.refAddr = Convert.ToUInt16(bufFrag[1], 16);
                        mod.hasRecorded = true;
                        this.modPool.Add(mod);
                    }
                }
            }
            else
            {
                this.hasModbusTable = false;
            }
            return hasModbusTable;
        }


        public bool OpenTCP()
        {
            if (useInterface == 1) //Ethernet
            {
                bool bResult;
                try
                {
                    this.tcpClient = new TcpClient();
                    tcpClient.Connect(IP, tcpPort);
                    netStream = tcpClient.GetStream();
                    // The short pause after connecting lets the stream become ready before the
                    // first write.
                    System.Threading.Thread.Sleep(10);
                    bResult = true;

                }
                catch (System.IO.IOException)
                {
                    bResult = false;
                }
                catch (SocketException)
                {
                    bResult = false;
                }
                return bResult;

            }
            return false;
        }
        public double GetTicks()
        {
            return this.hTimer.GetTicks();
        }
        public void CloseTCP()
        {
            if (useInterface == 1) //Ethernet
            {
                // The client is closed before its stream. Both must be reopened with OpenTCP
                // before further use. An object built on a given stream has no client.
                if (this.tcpClient != null)
                    this.tcpClient.Close();
                netStream.Close();
            }
        }
        public void TLog(String eventStr)
        {
            String path;
            // A new log file starts each hour: "<ID>_Log_<month>_<day>_<hour>.txt". Files from the
            // same hour on other months or days stay separate.
            path = Platform.GetAppPath() + "//log_report//" + this.module.ID + "_Log_"
                                                   + DateTime.Now.Month.ToString() + "_"
                                                   + DateTime.Now.Day.ToString() + "_"
                                                   + DateTime.Now.Hour.ToString() + ".txt";

            //写入数据
            String dataLog = string.Empty;
            try
            {
                if (path != logFile)
                {
                    logFile = path;
                }
                // The writer is opened in append mode and closed on every call, so no file handle
                // stays open between entries.
                wLog = new StreamWriter(logFile, true, System.Text.Encoding.Default);
                if (wLog != null)
                {
                    HiPerfTimer tmTimer = new HiPerfTimer();
                    String timeStamp = tmTimer.TimeStamp();
                    dataLog = timeStamp + "-> " + eventStr;
                    wLog.WriteLine(DateTime.Now.ToLongTimeString() + "-> " + eventStr);
                }

                wLog.Close();
            }
            catch (IOException ei)
            {
                Console.WriteLine("ei0 {0}", ei.Message);
                Console.WriteLine("ei file = {0}", path);
                Console.WriteLine("ei msg = {0}", dataLog);

            }
        }
        public void LogProtocol(String eventStr)
        {
            String path;
            // Protocol logs also include the protocol name, so DCON and Modbus traffic from one
            // module go to different files.
            path = Platform.GetAppPath() + "//log_report//" + this.module.ID + "_" + Var.protocolStr[this.useProtocol] + "_"
                                                   + DateTime.Now.Month.ToString() + "_"
                                                   + DateTime.Now.Day.ToString() + "_"
                                                   + DateTime.Now.Hour.ToString() + ".txt";

            String dataLog = String.Empty;
            try
            {
                if (path != logFile)
                {
                    logFile = path;
                }
                wLog = new StreamWriter(logFile, true, System.Text.Encoding.Default);
                if (wLog != null)
                {
                    wLog.WriteLine(eventStr);
                }

                wLog.Close();
            }
            catch (IOException ei)
            {
                Console.WriteLine("ei0 {0}", ei.Message);
                Console.WriteLine("ei file = {0}", path);
                Console.WriteLine("ei msg = {0}", dataLog);

            }
        }

        private List<String> FileNameList(String DirectoryPath)
        {
            List<String> FileNameList;
            try
            {
                FileNameList = new List<String>();
                if (DirectoryExists(DirectoryPath))
                {
                    System.IO.DirectoryInfo DInfo = new System.IO.DirectoryInfo(DirectoryPath);
                    System.IO.FileInfo[] FileAry;
                    FileAry = DInfo.GetFiles();
                    foreach (System.IO.FileInfo File in FileAry)
                    {
                        FileNameList.Add(File.Name);
                    }
                }

                return FileNameList;
            }
            catch (System.Exception ex)
            {
                // The exception is thrown again, losing its original stack trace, so callers see
                // this method as the source.
                throw ex;
            }
        }
        ///<summary>
        ///判斷資料夾是否存在
        ///</summary>
        ///<param name="DirectoryPath">資料夾</param>
        ///<returns></returns>
        private bool DirectoryExists(string DirectoryPath)
        {
            try
            {
                return System.IO.Directory.Exists(DirectoryPath);
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        public Int16 doDCONCmd(CmdDebug p, ref Int16 readCnt, String cmd, ref String rec, ref Int16 wT)
        {
            Int16 status = (short)Var.ErrorCode.Success;
            byte A, L, C, t, i, j, k;
            byte[] recIn = new byte[128];
            byte[] dataBuf = new byte[128];
            byte[] dataBufRec = new byte[1024];

            Platform.Append("doDCON slot " + slotLocate.ToString() + " Cmd =" + cmd);
            Var.lockUI = true;
            String cmdWork = cmd;
            
            // A comma is turned into a decimal point so that float values written under a
            // comma-decimal locale are still sent as the module expects.
            if (cmdWork.IndexOf(",") >= 0)//This is float
            {
                cmd = cmdWork.Replace(',', '.');
            }
            p.cmd = cmd;
            // Each executed command is recorded in dconPool once. hasRecorded guards against
            // adding a duplicate when the same command runs again.
            DCONReg regDcon = this.dconPool.GetDCONReg(p);
            regDcon.cmd = cmd;
            regDcon.cmdName = p.logName;
            regDcon.hasDefined = true;
            if (regDcon.hasRecorded == false)
            {
                this.dconPool.Add(regDcon);
            }
            if (useInterface == 0)//uart
            {
                if (uartPort == null)
                {
                    regDcon.rec = "";
                    regDcon.recStatus = "client=null";
                    Var.lockUI = false;
                    return (short)Var.ErrorCode.ClientNULL;
                }
            }
            else
            {
                if (this.netStream == null)
                {
                    regDcon.rec = "";
                    regDcon.recStatus = "client=null";
                    Var.lockUI = false;
                    return (short)Var.ErrorCode.ClientNULL;
                }
            }


            if (useInterface == 0)
            {
                if (uartPort.IsOpen)
                {
                    // The port is reconfigured only when it differs from this module's settings.
                    // Several modules can share one SerialPort at different baud rates, so each
                    // command switches it to its own rate.
                    if (uartPort.BaudRate != Var.BaudRateSelection[useBaudrate])
                    {
                        ChangeBaudrate(Var.BaudRateSelection[useBaudrate]);
                        System.Threading.Thread.Sleep(1);
                    }
                    if ((uartPort.DataBits != useDataBit) ||
                        ((short)uartPort.Parity != useParity) ||
                        ((short)uartPort.StopBits != useStopBit))
                    {
                        ChangeFormat((byte)useDataBit, (byte)useParity, (byte)useStopBit);
                        System.Threading.Thread.Sleep(1);
                    }
                }
                else
                {
                    Var.lockUI = false;
                    return (short)Var.ErrorCode.ComPortSetError;
                }
            }
   
            if (Platform.OSID != 0)
            {
                if (slotLocate >= 0)
                {
                    if (module.moduleType == (Int16)Var.ModuleType.XN)
                    {
                        //Diff Module require different address to read back signal
                    }
                    else if (module.moduleType == (Int16)Var.ModuleType.ICP)
                    {
                        // On slot-based ICP modules, the SDK slot is selected before sending so
                        // the command reaches the right card.
                        Platform.SDKChangeSlot((byte)slotLocate);
                    }
                }
            }

            rec = String.Empty;
            if (module.ID != null && module.ID.Length > 0)
            {
                // Modules whose ID begins with "20" or "Z" answer more slowly. The timeout is set
                // to 250 ms, the delay to 50 ms (Z) or 150 ms, and retries to 3. These settings
                // stay on the object for later commands.
                if (module.ID.Substring(0, 2) == "20" || module.ID.Substring(0, 1) == "Z")
                {//7K-2K or ZT-2K CPU modle , it will be more slow to update command.
                    useTimeout = 250;
                    if (module.ID.Substring(0, 1) == "Z")
                        delayTime = 50;
                    else
                        delayTime = 150;
                    retry = 3;
                }
            }

            if (useProtocol == 0)
            {
                if (retry <= 0)
                    retry = 1;
                bool debugMode = ifDebug;
                do
                {
                    // The frame is rebuilt from the original cmd on every retry. recIn is reused,
                    // so an earlier attempt's checksum or carriage return is overwritten rather
                    // than carried over.
                    dataBuf = Var.Str2AscArr(cmd);
                    i = (byte)cmd.Length;
                    if (useChecksum == 1)//Send with good checksum
                    {
                        // The DCON checksum is the byte sum of every command character kept modulo
                        // 256 and sent as two uppercase hex characters. For "$012" the bytes are
                        // 0x24+0x30+0x31+0x32=0xB7, so "B7" is appended before the carriage
                        // return.
                        C = 0;
                        for (j = 0; j < i; j++)
                        {
                            C = (byte)(C + dataBuf[j]);
                            recIn[j] = dataBuf[j];
                        }
                        C = (byte)(C & 0xFF);
                        t = (byte)(C & 0x0F);

                        C = (byte)(C >> 4);
                        k = (byte)(C & 0x0F);
                        // This maps a nibble to ASCII hex: 0..9 becomes '0'..'9' (48..57) and
                        // 10..15 becomes 'A'..'F' (65..70). Lowercase would not match the
                        // comparison made on the response checksum.
                        if (k >= 10)
                            L = (byte)(k - 10 + 65);
                        else
                            L = (byte)(k + 48);
                        recIn[i] = L;
                        if (t >= 10)
                            L = (byte)(t - 10 + 65);
                        else
                            L = (byte)(t + 48);
                        recIn[i + 1] = L;
                        // A zero is written after the checksum only so that p.cmd captures the
                        // printable command. It is then replaced by CR (13), which ends the DCON
                        // frame on the wire.
                        recIn[i + 2] = 0;
                        p.cmd = Var.AscArr2Str(recIn).TrimEnd('\0');
                        recIn[i + 2] = 13;
                        recIn[i + 3] = 0;
                        // i becomes the number of bytes to send: command length + 2 checksum
                        // characters + 1 CR.
                        i = (byte)(i + 3);
                    }
                    else //without good checksum
                    {
                        for (j = 0; j < i; j++)
                        {
                            recIn[j] = dataBuf[j];
                        }
                        recIn[i + 0] = 0;
                        p.cmd = Var.AscArr2Str(recIn).TrimEnd('\0');
                        // Without a checksum the frame is the command plus a single CR, so i grows
                        // by one.
                        recIn[i] = 13;
                        recIn[i + 1] = 0;
                        i = (byte)(i + 1);
                    }


                    if (useInterface == 0)
                    {
                        try
                        {
                            if (uartPort.IsOpen)
                            {
                                if (quit == false)
                                {
                                    // Both buffers are cleared before writing, so a late reply to
                                    // an earlier command cannot be read as the reply to this one.
                                    uartPort.DiscardOutBuffer();
                                    uartPort.DiscardInBuffer();
                                    uartPort.Write(recIn, 0, i);
                                }
                                else
                                {
                                    Var.lockUI = false;
                                    uartPort.Close();
                                    Var.lockUI = false;
                                    return (short)Var.ErrorCode.OperationCancel;
                                }
                            }
                        }
                        catch (System.IO.IOException e)
                        {
                            regDcon.rec = "";
                            regDcon.recStatus = "Uart can't send cmd, " + e.Message;
                            byte[] copyBuf = new byte[i - 1];
                            for (int ii = 0; ii < i - 1; ii++)
                            {
                                copyBuf[ii] = recIn[ii];
                            }
                            if (quit == false)
                            {
                                if (doModel)
                                    EventCenter.Raise("Send Command[" + Var.AscArr2Str(copyBuf) + "] to COM" + usePort + " Error", e.Message);
                                else
                                    EventCenter.OnIORase(this, "Send Command[" + Var.AscArr2Str(copyBuf) + "] to COM" + usePort + " Error", e.Message);
                            }
                            Var.lockUI = false;
                            return (short)Var.ErrorCode.SendCmdError;
                        }
                    }
                    else if (useInterface == 1)
                    {
                        try
                        {
                            string strUseStatus = string.Empty;
                            // Over Ethernet the DCON frame is prefixed with the "S:"
                            // serial-parameter string from GetTCPCommunicationPara. The far end
                            // then knows which port and format to forward the bytes on.
                            byte[] cmdPara = this.GetTCPCommunicationPara(ref strUseStatus);
                            int strLen = cmdPara.Length + i;
                            byte[] sndByte = new byte[strLen];
                            for (int tmpCnt = 0; tmpCnt < cmdPara.Length; tmpCnt++)
                            {
                                sndByte[tmpCnt] = cmdPara[tmpCnt];
                            }
                            for (int tmpCnt = 0; tmpCnt < i; tmpCnt++)
                            {
                                sndByte[cmdPara.Length + tmpCnt] = recIn[tmpCnt];
                            }
                            if (this.netStream.CanWrite)
                            {
                                if (quit == false)
                                {
                                    this.netStream.Write(sndByte, 0, strLen);
                                    // The host-OK broadcast to backplane I/O gets no reply. The
                                    // method returns Success after a short pause instead of
                                    // waiting out the read timeout.
                                    if (backPlaneIO && cmd == "~**")
                                    {
                                        System.Threading.Thread.Sleep(50);
                                        return (short)Var.ErrorCode.Success;
                                    }
                                }
                            }
                            else
                            {
                                Var.lockUI = false;
                                return (short)Var.ErrorCode.SendCmdError;
                            }
                        }
                        catch (System.Exception ey)
                        {
                            // This path returns without clearing Var.lockUI, unlike the other
                            // exits from this method.
                            Console.WriteLine(ey.Message);
                            return (short)Var.ErrorCode.InitError;
                        }
                    }
                    try
                    {
                        readCnt = 0;
                        // The first byte is cleared so a stale reply left in the shared buffer
                        // cannot be taken as the start of this one.
                        dataBufRec[0] = 0x00;
                        if (quit == false)
                        {
                            status = ReadResp(ref readCnt, dataBufRec, ref wT);
                            Var.lockUI = false;
                        }
                        else
                        {
                            Var.lockUI = false;
                            return (short)Var.ErrorCode.OperationCancel;
                        }

                        p.binaryRec = string.Empty;
                        for (j = 0; j < readCnt; j++)
                        {
                            p.binaryRec += dataBufRec[j].ToString("X2") + " ";
                        }


                        if (status != (Int16)Var.ErrorCode.Success)//Has exception like timeout or Framing Error
                        {
                            // Bytes arrived but no CR was seen. An empty string after trimming
                            // means only zero bytes arrived, which is treated as a timeout.
                            // Anything else counts as an unusable reply.
                            if (readCnt != 0)
                            {
                                rec = Var.AscArr2Str(dataBufRec).TrimEnd('\0');
                                if (rec.Length == 0)
                                {
                                    regDcon.recStatus = "Timeout Error";
                                    if (ifDebug)
                                    {
                                        TLog(Var.protocolStr[(int)useProtocol] + " Timeout  " + p.logName + ",B[" + Var.BaudRateSelection[useBaudrate].ToString() + "],F[" + Var.parityS[parityIndex] + "], " +
                                                                                                            ", CmdType [" + p.cmdType.ToString() + "], Cmd [" + p.cmd + "], Rec [" + rec + "]Raw [" + p.binaryRec + "]");
                                    }
                                    status = (short)Var.ErrorCode.Timeout;//Had received some bytes, But timeout
                                }
                                else
                                {
                                    regDcon.recStatus = "Response Error";
                                    if (ifDebug)
                                    {
                                        TLog(Var.protocolStr[(int)useProtocol] + " Response Error" + p.logName + ",B[" + Var.BaudRateSelection[useBaudrate].ToString() + "],F[" + Var.parityS[parityIndex] + "], " +
                                                                                                            ", CmdType [" + p.cmdType.ToString() + "], Cmd [" + p.cmd + "], Rec [" + rec + "]Raw [" + p.binaryRec + "]");
                                    }
                                    status = (short)Var.ErrorCode.InapplicableCmdResponse;

                                }

                            }
                            else
                            {
                                // CLEAR commands may give no reply at all. Silence is then success
                                // rather than a timeout.
                                if (p.cmdType == (short)Var.CmdType.CLEAR)
                                {
                                    regDcon.recStatus = "No Error";
                                    Var.lockUI = false;
                                    return (int)Var.ErrorCode.Success;
                                }
                                else
                                {
                                    regDcon.recStatus = "Timeout Error";
                                }
                            }
                            // Only failed attempts use up a retry. A good reply returns from
                            // inside the loop.
                            retry--;
                        }
                        else
                        {
                            if (readCnt != 0)
                            {
                                Byte checkSUM = 0x00;
                                String reRead = Var.AscArr2Str(dataBufRec).TrimEnd('\0');
                                // The raw text is kept in p.rec before the checksum is stripped,
                                // so callers see exactly what the module sent.
                                p.rec = reRead;//Prevent Modbus String process
                                rec = reRead; regDcon.rec = rec;
                                if (ifDebug)
                                {
                                    UInt32 tmTimer2 = Platform.TicksCount() - Var.gTicks;
                                    if (Var.SearchRun)
                                    {
                                        TLog("[" + tmTimer2 + "]" + Var.protocolStr[(int)useProtocol] + " " + p.logName + ",B[" + Var.BaudRateSelection[useBaudrate].ToString() + "],F["
                                                                                                        + Var.parityS[parityIndex] + "], C[" +
                                                                                                         Var.checksumStr[useChecksum] + "], Cmd [" + p.cmd + "], Rec [" + rec + "]Raw [" + p.binaryRec + "]");
                                    }
                                    else
                                    {
                                        TLog("[" + tmTimer2 + "]" + Var.protocolStr[(int)useProtocol] + " " + p.logName + ",B[" + Var.BaudRateSelection[useBaudrate].ToString() + "],F["
                                                                                                        + Var.parityS[parityIndex] + "], C[" +
                                                                                                         Var.checksumStr[useChecksum] + "], Cmd [" + p.cmd + "], Rec [" + rec + "]Raw [" + p.binaryRec + "]");
                                    }
                                    Var.gTicks = Platform.TicksCount();
                                }

                                // A reply starting with '?' means the module rejected the command.
                                // It returns at once without retrying, because sending it again
                                // would get the same answer.
                                if (reRead.Substring(0, 1) == "?")
                                {//Command Error
                                    if (ifDebug )
                                    {
                                        if (Var.SearchRun)
                                        {
                                            TLog(Var.protocolStr[(int)useProtocol] + "  CmdError_" + p.logName + ",B[" + Var.BaudRateSelection[useBaudrate].ToString() + "],F["
                                                                                                        + Var.parityS[parityIndex] + "], C[" +
                                                                                                         Var.checksumStr[useChecksum] + "], Cmd [" + p.cmd + "], Rec [" + rec + "]Raw [" + p.binaryRec + "]");
                                        }
                                        else
                                        {
                                            TLog(Var.protocolStr[(int)useProtocol] + "  CmdError_" + p.logName + ",B[" + Var.BaudRateSelection[useBaudrate].ToString() + "],F["
                                                                                                        + Var.parityS[parityIndex] + "], C[" +
                                                                                                         Var.checksumStr[useChecksum] + "], Cmd [" + p.cmd + "], Rec [" + rec + "]Raw [" + p.binaryRec + "]");
                                        }
                                    }
                                    regDcon.recStatus = "Command Error";
                                    if (quit == false)
                                    {
                                        if (doModel)
                                            EventCenter.ConfigEvent((int)Var.CmdStatus.DATA_ERROR, System.DateTime.Now.ToShortTimeString() + " :: " + p.logName + "[ " + p.cmd + " ]; [ " + p.rec + " ]; [ " + wT.ToString() + " ms]", "Command Error");
                                        else
                                            EventCenter.OnIOConfigEvent(this, (int)Var.CmdStatus.DATA_ERROR, System.DateTime.Now.ToShortTimeString() + " :: " + p.logName + "[ " + p.cmd + " ]; [ " + p.rec + " ]; [ " + wT.ToString() + " ms]", "Command Error");
                                    }
                                    Var.lockUI = false;
                                    return (short)Var.ErrorCode.CommandError;
                                }

                                if (useChecksum == 1)//checksum
                                {
                                    // The checksum covers every received character except the last
                                    // two, which are the checksum itself. For "!01B4" plus
                                    // checksum, the sum runs over "!01B4".
                                    for (int j1 = 0; j1 < readCnt - 2; j1++)
                                    {
                                        checkSUM += dataBufRec[j1];
                                    }
                                    checkSUM = (byte)(checkSUM & 0xFF);
                                    // If the checksum matches, rec drops its two trailing checksum
                                    // characters so callers parse only the data.
                                    if (String.Format("{0:X2}", checkSUM) == reRead.Substring(readCnt - 2, 2))
                                    {
                                        rec = reRead.Substring(0, readCnt - 2);
                                    }
                                    else
                                    {
                                        // A checksum mismatch uses up a retry and sends the command
                                        // again; once no retry is left, ChecksumError is returned.
                                        retry--;
                                        rec = reRead;//Prevent Modbus String process
                                        if (ifDebug)
                                        {
                                            if (Var.SearchRun)
                                            {
                                                TLog(Var.protocolStr[(int)useProtocol] + "  ChecksumError_" + p.logName + "Cmd [" + p.cmd + "]Rec [" + reRead + "]Raw [" + p.binaryRec + "]");
                                            }
                                            else
                                            {
                                                TLog(Var.protocolStr[(int)useProtocol] + "  ChecksumError_" + p.logName + "Cmd [" + p.cmd + "]Rec [" + reRead + "]Raw [" + p.binaryRec + "]");
                                            }
                                        }
                                        status = (short)Var.ErrorCode.ChecksumError;
                                        regDcon.recStatus = "Checksum Error";
                                        continue;
                                    }
                                }
                                else
                                {
                                    rec = reRead;
                                }

                                if (p.cmdType != (short)Var.CmdType.OUTPUT &&
                                        p.cmdType != (short)Var.CmdType.READ &&
                                        p.cmdType != (short)Var.CmdType.CLEAR)
                                {
                                    if (p.cmdType == (short)Var.CmdType.GET_PRIVATE || p.cmdType == (short)Var.CmdType.SET_PRIVATE)
                                    {//GET_MODULE_NAME GET_MODULE_FIRMWARE
                                        // GET_PRIVATE and SET_PRIVATE replies, such as module name
                                        // and firmware, must have at least 4 characters, for
                                        // example "!01" plus a value. Anything shorter is reported
                                        // as a format error.
                                        if (rec.Length < 4)
                                        {
                                            regDcon.recStatus = "Response Length Error";
                                            status = (short)Var.ErrorCode.InapplicableCmdResponse;
                                            if (ifDebug)
                                            {
                                                if (Var.SearchRun)
                                                {
                                                    TLog(Var.protocolStr[(int)useProtocol] + "  ResponseLengthError_" + p.logName + "Cmd [" + p.cmd + "]Rec [" + reRead + "]Raw [" + p.binaryRec + "]");
                                                }
                                                else
                                                {
                                                    TLog(Var.protocolStr[(int)useProtocol] + "  ResponseLengthError_" + p.logName + "Cmd [" + p.cmd + "]Rec [" + reRead + "]Raw [" + p.binaryRec + "]");
                                                }
                                            }
                                            if (quit == false)
                                            {
                                                if (doModel)
                                                    EventCenter.ConfigEvent((int)Var.CmdStatus.FORMAT_ERROR, System.DateTime.Now.ToShortTimeString() + " :: " + p.logName + "[ " + p.cmd + " ]; [ " + rec + " ]; [ " + wT.ToString() + " ms]", " (" + Var.ErrorCodeStr[(int)status] + ")");
                                                else
                                                    EventCenter.OnIOConfigEvent(this, (int)Var.CmdStatus.FORMAT_ERROR, System.DateTime.Now.ToShortTimeString() + " :: " + p.logName + "[ " + p.cmd + " ]; [ " + rec + " ]; [ " + wT.ToString() + " ms]", " (" + Var.ErrorCodeStr[(int)status] + ")");
                                            }
                                        }
                                        else
                                        {
                                            regDcon.recStatus = "No Error";
                                            status = (short)Var.ErrorCode.Success;
                                            if (quit == false)
                                            {
                                                if (doModel)
                                                    EventCenter.ConfigEvent((int)Var.CmdStatus.OK, System.DateTime.Now.ToShortTimeString() + " ::" + p.logName + "[ " + p.cmd + " ]; [ " + rec + " ]; [ " + wT.ToString() + " ms]", "OK");
                                                else
                                                    EventCenter.OnIOConfigEvent(this, (int)Var.CmdStatus.OK, System.DateTime.Now.ToShortTimeString() + " ::" + p.logName + "[ " + p.cmd + " ]; [ " + rec + " ]; [ " + wT.ToString() + " ms]", "OK");
                                            }
                                        }
                                    }
                                    else if (p.cmdType == (short)Var.CmdType.SET || p.cmdType == (short)Var.CmdType.CLEAR ||
                                             p.cmdType == (short)Var.CmdType.SERVICE)
                                    {
                                        regDcon.recStatus = "No Error";
                                        if (quit == false)
                                        {
                                            if (doModel)
                                                EventCenter.ConfigEvent((int)Var.CmdStatus.OK, System.DateTime.Now.ToShortTimeString() + " ::" + p.logName + "[ " + p.cmd + " ]; [ " + rec + " ]; [ " + wT.ToString() + " ms]", "OK");
                                            else
                                                EventCenter.OnIOConfigEvent(this, (int)Var.CmdStatus.OK, System.DateTime.Now.ToShortTimeString() + " ::" + p.logName + "[ " + p.cmd + " ]; [ " + rec + " ]; [ " + wT.ToString() + " ms]", "OK");
                                        }
                                    }
                                    else if (p.cmdType == (short)Var.CmdType.READ)
                                    {
                                        regDcon.recStatus = "No Error";
                                        if (quit == false)
                                        {
                                            if (doModel)
                                                EventCenter.ConfigEvent((int)Var.CmdStatus.OK, System.DateTime.Now.ToShortTimeString() + " :: " + p.logName + "[ " + p.cmd + " ]; [ " + rec + " ]; [ " + wT.ToString() + " ms]", "OK");
                                            else
                                                EventCenter.OnIOConfigEvent(this, (int)Var.CmdStatus.OK, System.DateTime.Now.ToShortTimeString() + " :: " + p.logName + "[ " + p.cmd + " ]; [ " + rec + " ]; [ " + wT.ToString() + " ms]", "OK");
                                        }
                                    }
                                    else if (p.cmdType == (short)Var.CmdType.GET)
                                    {
                                        regDcon.recStatus = "No Error";
                                        if (quit == false)
                                        {
                                            if (doModel)
                                                EventCenter.ConfigEvent((int)Var.CmdStatus.OK, System.DateTime.Now.ToShortTimeString() + " :: " + p.logName + "[ " + p.cmd + " ]; [ " + rec + " ]; [ " + wT.ToString() + " ms]", "OK");
                                            else
                                                EventCenter.OnIOConfigEvent(this, (int)Var.CmdStatus.OK, System.DateTime.Now.ToShortTimeString() + " :: " + p.logName + "[ " + p.cmd + " ]; [ " + rec + " ]; [ " + wT.ToString() + " ms]", "OK");
                                        }
                                    }
                                }
                                // Any reply that reached this point is reported back as Success,
                                // whatever the type-specific checks above decided for the event
                                // message.
                                regDcon.recStatus = "No Error";
                                Var.lockUI = false;
                                return (short)Var.ErrorCode.Success;//No Error
                            }

                            // When the read succeeded with zero bytes, CLEAR still counts as done.
                            // Other types mark a timeout and retry.
                            if (p.cmdType == (short)Var.CmdType.CLEAR)
                            {
                                regDcon.recStatus = "No Error";
                                Var.lockUI = false;
                                return (short)Var.ErrorCode.Success;
                            }
                            else
                            {
                                regDcon.recStatus = "Timeout";
                            }
                            retry--;
                        }
                    }
                    catch (System.IO.IOException exp)
                    {
                        if (quit == false)
                            EventCenter.OnIORase(this, "Exception Receive DCON Response from COM" + usePort + " Failed", exp.Message);
                        Var.lockUI = false;
                        return (short)Var.ErrorCode.InitError;
                    }
                } while (retry > 0);//for GPS-700 GC Mode
                if (ifDebug)
                {
                    if (Var.SearchRun)
                    {
                        TLog(Var.protocolStr[(int)useProtocol] + " Error_" + p.logName + ",B[" + Var.BaudRateSelection[useBaudrate].ToString() + "],F["
                                                                        + Var.parityS[parityIndex] + "], C[" +
                                                                         Var.checksumStr[useChecksum] + "], Cmd [" + cmd + "], Rec [" + rec + "]Raw [" + p.binaryRec + "]");
                    }
                    else
                    {
                        TLog(Var.protocolStr[(int)useProtocol] + " Error_" + p.logName + ",B[" + Var.BaudRateSelection[useBaudrate].ToString() + "],F["
                                                                        + Var.parityS[parityIndex] + "], C[" +
                                                                         Var.checksumStr[useChecksum] + "], Cmd [" + p.cmd + "], Rec [" + rec + "]Raw [" + p.binaryRec + "]");
                    }
                }

                if (p.cmdType == (short)Var.CmdType.GET_PRIVATE)
                {
                    if (quit == false)
                    {
                        if (isRemote == false)
                        {
                            if (doModel)
                                EventCenter.ConfigEvent((int)Var.CmdStatus.WARN, System.DateTime.Now.ToShortTimeString() + " :: " + p.logName + "[ " + cmd + " ]; [ " + rec + " ]; [ " + wT.ToString() + " ms]", " (" + Var.ErrorCodeStr[(int)status] + ")");
                            else
                                EventCenter.OnIOConfigEvent(this, (int)Var.CmdStatus.WARN, System.DateTime.Now.ToShortTimeString() + " :: " + p.logName + "[ " + cmd + " ]; [ " + rec + " ]; [ " + wT.ToString() + " ms]", " (" + Var.ErrorCodeStr[(int)status] + ")");

                        }
                        else
                        {
                            if (doModel)
                                EventCenter.ConfigEvent((int)Var.CmdStatus.WARN, Var.msg_RemoteINIConfigError, Var.ErrorCodeStr[(int)status] + " for Command " + p.cmd);
                            else
                                EventCenter.OnIOConfigEvent(this, (int)Var.CmdStatus.WARN, Var.msg_RemoteINIConfigError, Var.ErrorCodeStr[(int)status] + " for Command " + p.cmd);

                        }
                    }
                }
                else if (p.cmdType == (short)Var.CmdType.NONSENSE)
                {
                    if (quit == false)
                    {
                        if (doModel)
                            EventCenter.ConfigEvent((int)Var.CmdStatus.INFO_NONSENSE, System.DateTime.Now.ToShortTimeString() + " :: " + p.logName + "[ " + cmd + " ]; [ " + rec + " ]; [ " + wT.ToString() + " ms]", " (" + Var.ErrorCodeStr[(int)status] + ")");
                        else
                            EventCenter.OnIOConfigEvent(this, (int)Var.CmdStatus.INFO_NONSENSE, System.DateTime.Now.ToShortTimeString() + " :: " + p.logName + "[ " + cmd + " ]; [ " + rec + " ]; [ " + wT.ToString() + " ms]", " (" + Var.ErrorCodeStr[(int)status] + ")");

                    }
                }
                else if (p.cmdType != (short)Var.CmdType.CONSTRAINT &&
                         p.cmdType != (short)Var.CmdType.RESET_SLOT)
                {
                    if (p.cmdType == (short)Var.CmdType.GET || p.cmdType == (short)Var.CmdType.GET_PRIVATE || p.cmdType == (short)Var.CmdType.SERVICE)
                    {
                        // While a watchdog timeout is active, errors are not raised as events. The
                        // command is instead reclassified as a peer-watchdog-mode command.
                        if (wdtTimeout == false)
                        {
                            if (quit == false)
                            {
                                if (doModel)
                                    EventCenter.ConfigEvent((int)Var.CmdStatus.ERROR, System.DateTime.Now.ToShortTimeString() + " :: " + p.logName + "[ " + cmd + " ]; [ " + rec + " ]; [ " + wT.ToString() + " ms]", " (" + Var.ErrorCodeStr[(int)status] + ")");
                                else
                                    EventCenter.OnIOConfigEvent(this, (int)Var.CmdStatus.ERROR, System.DateTime.Now.ToShortTimeString() + " :: " + p.logName + "[ " + cmd + " ]; [ " + rec + " ]; [ " + wT.ToString() + " ms]", " (" + Var.ErrorCodeStr[(int)status] + ")");
                            }
                        }
                        else
                        {
                            p.cmdType = (short)Var.CmdType.PEER_WDT_MODE;
                        }
                    }
                }
                Var.lockUI = false;
            }
            else
            {
                Var.lockUI = false;
                status = (Int16)Var.ErrorCode.NotSupport;
            }
            return status;
        }

        public Int16 ReadResp(ref Int16 recCnt, Byte[] recBuf, ref Int16 wT)
        {
            HiPerfTimer tmTimer = new HiPerfTimer();
            Double currentTS = 0, startTS = 0;
            Int16 recIndex = 0;
            Int16 status = (short)Var.ErrorCode.Timeout;
            String packetTwin = string.Empty;
            recIndex = 0;
            recBuf[0] = 0;

            currentTS = tmTimer.GetTicks();
            startTS = tmTimer.GetTicks();
            if (useInterface == 0)//uart
            {
                #region serialport
                if (uartPort != null)
                {
                    // startTS moves forward on every pass while currentTS stays at the start, so
                    // the loop ends once useTimeout milliseconds have passed since the call.
                    while ((startTS - currentTS) <= useTimeout)
                    {
                        int recByteCnt = 0;
                        try
                        {
                            if (uartPort.IsOpen)
                            {
                                startTS = tmTimer.GetTicks();
                                recByteCnt = uartPort.BytesToRead;
                                Byte[] dataBuf = new byte[recByteCnt];
                                String packetInside = string.Empty;
                                if (recByteCnt > 0)
                                {
                                    // Any received byte resets the no-response counter. The
                                    // counter only grows after a full timeout below.
                                    failedCnt = 0;//Consider “Comm-Disconnect” case
                                    if (uartPort.IsOpen)
                                    {
                                        uartPort.Read(dataBuf, 0, recByteCnt);
                                    }
                                    else
                                    {
                                        Var.lockUI = false;
                                        return (int)Var.ErrorCode.InitError;
                                    }

                                    for (int j = 0; j < dataBuf.Length; j++)
                                    {
                                        // Zero bytes are skipped before buffering, so line noise
                                        // or padding zeros never start or split a DCON reply.
                                        if (useProtocol == 0 && dataBuf[j] != 0x00)//DCON
                                        {
                                            if (recIndex >= recBuf.Length)
                                            {
                                                Var.lockUI = false;
                                                return (int)Var.ErrorCode.StringError;
                                            }
                                            recBuf[recIndex] = dataBuf[j];

                                            // CR ends a DCON reply. recCnt is the length without
                                            // the CR, and the CR slot is overwritten with 0 so the
                                            // buffer reads as a C string.
                                            if (dataBuf[j] == 0x0D)
                                            {
                                                recCnt = recIndex;
                                                recBuf[recIndex] = 0x00;

                                                //Filter Bad Codes
                                                for (Int16 j1 = 0; j1 < recCnt; j1++)
                                                {
                                                    // Characters outside 0x0D..0x7E cannot appear in a
                                                    // DCON reply. Their presence means a wrong baud rate
                                                    // or framing, so the whole reply is rejected.
                                                    if (recBuf[j1] < 0x0D || recBuf[j1] > 0x7E)
                                                    {
                                                        Var.lockUI = false;
                                                        return (int)Var.ErrorCode.StringError;
                                                    }
                                                }

                                                recIndex = 0;
                                                wT = (Int16)(tmTimer.GetTicks() - currentTS);
                                                // 0x3F is '?', the DCON "invalid command" reply.
                                                if (recBuf[0] == 0x3F)
                                                {//Command Error
                                                    Var.lockUI = false;
                                                    return (int)Var.ErrorCode.CommandError;
                                                }
                                                Var.lockUI = false;
                                                return (int)Var.ErrorCode.Success;
                                            }
                                            else
                                            {
                                                if (useTerminal || ifDebug)
                                                {//For Terminal mode, we have to accept the full bytes as reference.
                                                    recIndex++;
                                                }
                                                else
                                                {
                                                    // Outside terminal or debug mode, a valid reply must
                                                    // start with '!' (0x21), '>' (0x3E) or '?' (0x3F).
                                                    // Any other first byte ends the read at once with
                                                    // CommandError instead of waiting for a CR.
                                                    if (recBuf[0] != 0x21 && recBuf[0] != 0x3e && recBuf[0] != 0x3f)
                                                    {
                                                        recBuf[0] = 0x00;
                                                        recIndex = 0;
                                                        wT = (Int16)(tmTimer.GetTicks() - currentTS);
                                                        Var.lockUI = false;
                                                        return (int)Var.ErrorCode.CommandError;
                                                    }
                                                    recIndex++;
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    startTS = tmTimer.GetTicks();
                                }
                                startTS = tmTimer.GetTicks();
                            }
                            else
                            {
                                break;
                            }
                        }
                        catch (System.IO.IOException exp)
                        {
                            if (quit == false)
                                EventCenter.OnIORase(this, "Exception to Read Comport data " + exp.Message, "Read Comport read bytes Error");

                        }
                    }
                    // This is reached only by timing out or by the port closing. Either way it
                    // counts as one unanswered command.
                    failedCnt++; //No response timeout
                    wT = (Int16)(tmTimer.GetTicks() - currentTS);
                    Var.lockUI = false;
                    return (short)Var.ErrorCode.Timeout;
                }
                #endregion
            }
            else if (useInterface == 1)//Ethernet
            {//Ethernet need timeout > 100
                // Over Ethernet each Read call blocks until data arrives or the receive timeout
                // that ClientPort.OpenTCP sets passes (the IOException caught below).
                while ((startTS - currentTS) <= useTimeout)
                {
                    startTS = tmTimer.GetTicks();
                    int recByteCnt = 0;
                    try
                    {
                        if (netStream.CanRead)
                        {
                            Byte[] dataBuf = new byte[256];
                            String packetInside = string.Empty;
                            
                            // At most 200 bytes are read per call, so a reply split across TCP
                            // segments is collected over several passes.
                            recByteCnt = netStream.Read(dataBuf, 0, 200);
                            if (recByteCnt > 0)
                            {
                                failedCnt = 0;
                                for (int j = 0; j < recByteCnt; j++)
                                {
                                    if (recIndex >= recBuf.Length)
                                    {
                                        Var.lockUI = false;
                                        return (Int16)Var.ErrorCode.StringError;
                                    }
                                    recBuf[recIndex] = dataBuf[j];
                                    if (dataBuf[j] == 0x0D)
                                    {
                                        recCnt = recIndex;
                                        recBuf[recIndex] = 0x00;

                                        //Filter Bad Codes
                                        for (Int16 j1 = 0; j1 < recCnt; j1++)
                                        {
                                            if (recBuf[j1] < 0x0D || recBuf[j1] > 0x7E)
                                            {
                                                Var.lockUI = false;
                                                return (Int16)Var.ErrorCode.StringError;
                                            }
                                        }

                                        wT = (Int16)(tmTimer.GetTicks() - currentTS);
                                        if (recBuf[0] == 0x3F)
                                        {//Command Error
                                            Var.lockUI = false;
                                            return (Int16)Var.ErrorCode.CommandError;
                                        }
                                        Var.lockUI = false;
                                        return (int)Var.ErrorCode.Success;
                                    }
                                    recIndex++;
                                }
                            }
                            else
                            {
                                // A zero-byte read means the peer closed the connection, so it
                                // fails at once instead of looping.
                                failedCnt++;
                                Var.lockUI = false;
                                return (int)Exception.ReadError;
                            }
                        }
                    }
                    catch (System.IO.IOException exp)
                    {
                        if (quit == false)
                        {
                            if (doModel)
                                EventCenter.Raise("Exception to TCP data " + exp.Message, "Read TCP bytes Error");
                            else
                                EventCenter.OnIORase(this, "Exception to TCP data " + exp.Message, "Read TCP bytes Error");
                        }
                        // After a socket error it waits 3 seconds before returning so the caller
                        // does not resend into a failing connection straight away.
                        System.Threading.Thread.Sleep(3000);
                        recCnt = 0;
                        Var.lockUI = false;
                        return (int)Exception.ReadError;
                    }
                }
                wT = (Int16)(tmTimer.GetTicks() - currentTS);
                recCnt = recIndex;
                Var.lockUI = false;
                return (int)Var.ErrorCode.Timeout;//Timeout
            }
            Var.lockUI = false;
            return (short)Var.ErrorCode.Timeout;
        }

        public Int16 doModbusCmd(CmdDebug p,
                                 Int16 sendCnt, Byte[] cmdByte,
                                 ref Int16 readCnt, Byte[] recBuf, ref Int16 wT)
        {
            Int16 status = -1;
            byte[] bufFrag = new byte[1024];
            byte[] sendBuf = new byte[1024];
            byte[] rcvBuf = new byte[1024];
            byte[] sndBuf = new byte[sendCnt + 2];
            int sndLen = 0;

            int valFrag = 0;
            int byteCnt = 0;
            uint expData = 0;
            byte subCode = 0;
            String packetInside = String.Empty;
            bool debugMode = ifDebug;
            Var.lockUI = true;
            p.rec = String.Empty;
            if (module.ID != null && module.ID.Length > 0)
            {
                if (module.ID.Substring(0, 2) == "20" || module.ID.Substring(0, 1) == "Z")
                {//7K-2K or ZT-2K CPU modle , it will be more slow to update command.
                    useTimeout = 500;
                    if (module.ID.Substring(0, 1) == "Z")
                        delayTime = 50;
                    else
                        delayTime = 150;
                    retry = 3;
                }
            }
            p.cmd = String.Empty;
            

            //Step 1: format command string	
            switch (p.cmdType)
            {
                case (int)Var.CmdType.GET_PRIVATE:
                    p.logName = "GET_" + p.cmdName;
                    break;
                case (int)Var.CmdType.SET:
                case (int)Var.CmdType.SET_PRIVATE:
                    p.logName = "SET_" + p.cmdName;
                    break;
                case (int)Var.CmdType.OUTPUT:
                    p.logName = "OUTPUT_" + p.cmdName;
                    break;
                case (int)Var.CmdType.CLEAR:
                    p.logName = "CLEAR_" + p.cmdName;
                    break;
                case (int)Var.CmdType.READ:
                    p.logName = "READ_" + p.cmdName;
                    break;
                default:
                    p.logName = p.cmdName;
                    break;
            }

            // Each Modbus command is tracked in modPool under its logged name (type prefix +
            // name), so GET_X and SET_X stay separate entries.
            ModbusReg regMod = modPool.GetModReg(p);
            regMod.cmdName = p.logName; 
            p.cmdName = p.logName; 
      
            if (regMod.hasRecorded == false)
            {//This command must initial once only
                modPool.Add(regMod);
            }

            // The second byte of a Modbus PDU with the slave address is the function code. Bytes
            // 2..3 are the start address, big-endian.
            regMod.funCode = cmdByte[1];
            switch (regMod.funCode)
            {
                case 0x01: //Discretes Output Read/Write (coil No : 0X)

                    // The address is big-endian: bytes 0x00 0x64 give refAddr 100. For reads,
                    // bytes 4..5 are the count.
                    regMod.refAddr = (UInt16)(cmdByte[2] * 256 + cmdByte[3]);
                    regMod.offset = (UInt16)(cmdByte[4] * 256 + cmdByte[5]);
                    if (p.cmdName.IndexOf("GET_SIMPLE_AI_ALARM_STATUS") >= 0)
                        p.cmdType = (Int16)Var.CmdType.CONSTRAINT;//Mark for simple one longer delay
                    break;
                case 0x02://Discrete Input Only Read (Input No : 1X)
                    regMod.refAddr = (UInt16)(cmdByte[2] * 256 + cmdByte[3]);
                    regMod.offset = (UInt16)(cmdByte[4] * 256 + cmdByte[5]);
                    break;
                case 0x03://Analog Output Holding Register Read/Write (Register No : 4X)
                    //PDU offset 8 bit
                    //PDU refAddr 16 bit
                    regMod.refAddr = (UInt16)(cmdByte[2] * 256 + cmdByte[3]);
                    regMod.offset = (UInt16)(cmdByte[4] * 256 + cmdByte[5]);
                    break;
                case 0x04://Analog Input Only Read (Input No : 3X)
                    regMod.refAddr = (UInt16)(cmdByte[2] * 256 + cmdByte[3]);
                    regMod.offset = (UInt16)(cmdByte[4] * 256 + cmdByte[5]);
                    break;
                case 0x05://Discretes Output Coil Set/Reset
                    #region forceCoil
                    regMod.refAddr = (UInt16)(cmdByte[2] * 256 + cmdByte[3]);
                    regMod.offset = 1;
                    // The write is also applied to the local coil image, so offline reads return
                    // what was written. Any non-zero first value byte (e.g. 0xFF for ON) stores 1.
                    if (cmdByte[4] == 0)
                        rtuDO[regMod.refAddr] = 0;
                    else
                        rtuDO[regMod.refAddr] = 1;
                    #endregion
                    break;
                case 0x06:
                    #region Holding Register Set
                    regMod.refAddr = (UInt16)(cmdByte[2] * 256 + cmdByte[3]);
                    regMod.offset = 1;
                    // The value is big-endian: bytes 0x01 0x2C store 300 into the simulated
                    // holding register.
                    rtuAO[regMod.refAddr] = (Int16)(cmdByte[4] * 256 + cmdByte[5]);
                    #endregion
                    break;
                case 0x0f:

                            #region Multiple Coils Set
                            regMod.refAddr = (UInt16)(cmdByte[2] * 256 + cmdByte[3]);
                            valFrag = cmdByte[4] * 256 + cmdByte[5];
                            byteCnt = cmdByte[6];
                            expData = 0;
                            for (int cj = 0; cj < byteCnt; cj++)
                            {
                                // The coil data bytes are little-endian: the first byte holds
                                // coils 0..7. For 10 coils with bytes 0xFF 0x03, expData is 0x03FF
                                // and all 10 coils are set.
                                expData += (uint)((cmdByte[cj + 7]) << (cj * 8));
                            }
                            bufFrag = new byte[valFrag];
                            Var.toBinary(expData, (Int16)valFrag, bufFrag);
                            for (int cj = 0; cj < valFrag; cj++)
                            {
                                rtuDO[regMod.refAddr + cj] = bufFrag[cj];
                            }
                            #endregion
                    break;
                case 0x10://HOLDING REGISTER WRITE
                            #region Write Holding Register
                            int tmpAddr = 0x00;
                            Int16 tmpData = 0x00;
                            regMod.refAddr = (UInt16)(cmdByte[2] * 256 + cmdByte[3]);
                            valFrag = cmdByte[4] * 256 + cmdByte[5];
                            byteCnt = cmdByte[6];

                            for (int cj = 0; cj < valFrag; cj++)
                            {
                                tmpAddr = regMod.refAddr + cj;
                                // Each register takes two big-endian bytes starting at offset 7,
                                // after address, count and byte count.
                                tmpData = (Int16)(cmdByte[7 + cj * 2] * 256 + cmdByte[7 + cj * 2 + 1]);
                                rtuAO[tmpAddr] = tmpData;
                            }
                            #endregion
                    break;
                case 0x46://Mark
                    subCode = cmdByte[2];
                    switch (subCode)
                    {
                        case 0x06:
                            // For function 0x46 sub-function 0x06, the value byte is stored at
                            // rtuAO[486 + index], so offline reads of sub-function 0x07 can return
                            // it.
                            rtuAO[486 + (int)cmdByte[4]] = cmdByte[5];
                            break;
                    }
                    break;
            }

            // We offline will skip command process, after register array to dconByte to simulate
            if (isOffline)
            {
                // Offline replies are generated from the simulation buffers only after the first
                // full update, so the initial query does not see an empty image.
                if (hasFinishFirstUpdate == true)
                {//To avoid stage of first query to ready now.
                    if (p.cmdType == (Int16)Var.CmdType.GET || p.cmdType == (Int16)Var.CmdType.CONSTRAINT)
                    {
                        regMod.cmd = p.cmd;
                        recBuf[0] = (byte)netAddress;
                        recBuf[1] = (byte)regMod.funCode;
                        switch (regMod.funCode)
                        {
                            case 0x01:
                                valFrag = cmdByte[4] * 256 + cmdByte[5];
                                // Coil count is rounded up to whole bytes: 10 coils need (10+7)/8
                                // = 2 bytes.
                                byteCnt = (valFrag + 7) / 8;
                                recBuf[2] = (byte)byteCnt;
                                bufFrag = new byte[valFrag];
                                for (int ci = 0; ci < valFrag; ci++)
                                    bufFrag[ci] = rtuDO[regMod.refAddr + ci];
                                expData = Var.BitToLong(bufFrag, valFrag);
                                for (int cj = 0; cj < byteCnt; cj++)
                                {
                                    recBuf[3 + cj] = (byte)((expData >> cj * 8) & 0xff);
                                }
                                // Reply length = address + function code + byte count (3) + data
                                // bytes. The CRC is not included in offline replies.
                                readCnt = (short)(3 + byteCnt);
                                break;
                            case 0x02:
                                valFrag = cmdByte[4] * 256 + cmdByte[5];
                                byteCnt = (valFrag + 7) / 8;
                                recBuf[2] = (byte)byteCnt;
                                bufFrag = new byte[valFrag];
                                for (int cc = 0; cc < valFrag; cc++)
                                    bufFrag[cc] = rtuDI[regMod.refAddr + cc];
                                expData = Var.BitToLong(bufFrag, valFrag);
                                for (int cd = 0; cd < byteCnt; cd++)
                                {
                                    recBuf[3 + cd] = (byte)((expData >> cd * 8) & 0xff);
                                }
                                readCnt = (short)(3 + byteCnt);
                                break;
                            case 0x03:
                                // The byte count is two per register. Only the first two registers
                                // are copied out big-endian, so reads longer than 2 registers
                                // return zeros after the fourth data byte.
                                recBuf[2] = (byte)(regMod.offset * 2);
                                short[] copyBfv = new short[regMod.offset];
                                for (int ce = 0; ce < (int)regMod.offset; ce++)
                                {
                                    copyBfv[ce] = rtuAO[regMod.refAddr + ce];
                                }
                                byte[] copyBuf = new byte[2];
                                copyBuf = BitConverter.GetBytes(copyBfv[0]);
                                recBuf[3] = copyBuf[1];
                                recBuf[4] = copyBuf[0];
                                if (regMod.offset == 2)
                                {
                                    copyBuf = BitConverter.GetBytes(copyBfv[1]);
                                    recBuf[5] = copyBuf[1];
                                    recBuf[6] = copyBuf[0];
                                }
                                readCnt = (short)(3 + (int)regMod.offset * 2);
                                break;
                            case 0x04:
                                recBuf[2] = (byte)(regMod.offset * 2);
                                short[] copyBfAI = new short[regMod.offset];

                                for (int cg = 0; cg < (int)regMod.offset; cg++)
                                {
                                    copyBfAI[cg] = rtuAI[regMod.refAddr + cg];
                                }
                                byte[] copyBf = new byte[regMod.offset * 2];
                                // BlockCopy gives each short's bytes low first. Writing them in
                                // reverse order makes each register big-endian, but it also
                                // reverses the register order when offset is above 1.
                                System.Buffer.BlockCopy(copyBfAI, 0, copyBf, 0, (int)regMod.offset * 2);
                                for (int ch = 0; ch < (int)regMod.offset * 2; ch++)
                                {
                                    recBuf[3 + regMod.offset * 2 - 1 - ch] = copyBf[ch];//reverse order is fine
                                }
                                readCnt = (short)(3 + (int)regMod.offset * 2);
                                break;
                            case 0x46:
                                subCode = cmdByte[2];
                                switch (subCode)
                                {
                                    case 0x06:
                                    case 0x22://AI_ESTIMATE_NOISE
                                    case 0x23://CLEAR_AI_BUFFER
                                    case 0x24://GET_AI_MAX_MIN
                                    case 0x26://CLEAR_AI_MAX_MIN
                                    case 0x27://AI_CAST_AVERAGE
                                    case 0x2c://AI_PROGRAM_DWELL
                                    case 0x34://CLEAR_HWINT_TIMEOUT_FLAG
                                        break;
                                    case 0x05:
                                        recBuf[2] = 0x05;
                                        recBuf[3] = 0x00;
                                        recBuf[4] = (byte)rtuAO[485];
                                        recBuf[5] = 0x00;
                                        recBuf[6] = 0x00;
                                        recBuf[7] = 0x00;
                                        // Bit 0 of this byte comes from rtuDO[256] and bit 1 from
                                        // rtuDO[257].
                                        recBuf[8] = (byte)((rtuDO[257] << 1) | rtuDO[256]);
                                        recBuf[9] = 0x00;
                                        recBuf[10] = 0x00;
                                        readCnt = 11;
                                        break;
                                    case 0x07:
                                        recBuf[2] = 0x07;
                                        recBuf[3] = (byte)(rtuAO[486]);
                                        readCnt = 4;
                                        break;
                                    case 0x25://AI_MAX_MIN
                                        recBuf[2] = subCode;
                                        recBuf[3] = (byte)rtuAO[486];
                                        // Up to 8 channels fit in one byte of rtuAO[489]. Up to 16
                                        // use both bytes, except 7017Z. Anything else also uses
                                        // rtuAO[490].
                                        if (module.aiCh <= 8)
                                        {
                                            recBuf[3] = (byte)(rtuAO[489] & 0x00ff);
                                            readCnt = 4;
                                        }
                                        else if (module.aiCh > 8 && module.aiCh <= 16 && module.ID != "7017Z")
                                        {
                                            recBuf[3] = (byte)((rtuAO[489] & 0xff00) >> 8);
                                            recBuf[4] = (byte)(rtuAO[489] & 0x00ff);
                                            readCnt = 5;
                                        }
                                        else
                                        {
                                            recBuf[3] = (byte)((rtuAO[489] & 0xff00) >> 8);
                                            recBuf[4] = (byte)(rtuAO[489] & 0x00ff);
                                            recBuf[5] = (byte)((rtuAO[490] & 0xff00) >> 8);
                                            recBuf[6] = (byte)(rtuAO[490] & 0x00ff);
                                            readCnt = 7;
                                        }
                                        break;
                                    case 0x28:
                                        recBuf[2] = 0x28;
                                        byteCnt = Var.toByte((UInt16)module.doCh);
                                        bufFrag = new byte[(int)module.doCh];
                                        for (int cj = 0; cj < module.doCh; cj++)
                                        {
                                            bufFrag[cj] = rtuDO[160 + cj];
                                        }
                                        expData = Var.BitToLong(bufFrag, module.doCh);
                                        // 7045 returns its 16 outputs high byte first. Other
                                        // modules return the lowest byte first.
                                        if (module.ID == "7045")
                                        {
                                            recBuf[3] = (byte)(expData >> 8);
                                            recBuf[4] = (byte)(expData & 0xff);
                                        }
                                        else
                                        {
                                            for (Int16 ck = 0; ck < byteCnt; ck++)
                                            {
                                                recBuf[3 + ck] = (byte)((expData >> ck * 8) & 0xff);
                                            }
                                        }
                                        readCnt = (short)(3 + byteCnt);
                                        break;
                                    case 0x29:
                                        byte statusBits;
                                        if (module.diCh == 0 && module.doCh == 0)
                                            statusBits = (byte)((rtuDO[258] << 7) | (rtuDO[270] << 5));
                                        else
                                            statusBits = (byte)((rtuDO[258] << 7) | (rtuDO[270] << 5) | (rtuDO[265] << 1) | rtuDO[264]);
                                        recBuf[2] = 0x29;
                                        recBuf[3] = statusBits;
                                        readCnt = 4;
                                        break;
                                    case 0x2a:
                                        recBuf[2] = 0x2a;
                                        recBuf[3] = rtuDO[264];
                                        readCnt = 4;
                                        break;
                                    case 0x2b:
                                        recBuf[2] = 0x29;
                                        if (p.cmdName.IndexOf("GET_MODULE_CJC_OFFSET") >= 0)
                                        {
                                            recBuf[3] = (byte)(rtuAO[490] >> 8);
                                            recBuf[4] = (byte)(rtuAO[490] & 0x00ff);
                                        }
                                        else
                                        {
                                            string[] useName = p.cmdName.Split('_');
                                            // The channel number is read from the second name part
                                            // after its first two characters. For a name like
                                            // GET_CH05_OFFSET that gives 5, which reads
                                            // rtuAO[357].
                                            int idx = Convert.ToInt16(useName[1].Substring(2));
                                            recBuf[3] = (byte)(rtuAO[352 + idx] >> 8);
                                            recBuf[4] = (byte)(rtuAO[352 + idx] & 0x00ff);
                                        }
                                        readCnt = 5;
                                        break;
                                    case 0x2d:
                                        recBuf[2] = 0x2d;
                                        recBuf[3] = rtuDO[267];
                                        readCnt = 4;
                                        break;
                                    case 0x33:
                                        recBuf[2] = 0x33;
                                        recBuf[3] = (byte)(rtuAO[493] & 0x00ff);
                                        readCnt = 4;
                                        break;
                                    case 0x35:
                                        recBuf[2] = 0x35;
                                        recBuf[3] = (byte)(rtuAO[487] & 0x00ff);
                                        readCnt = 4;
                                        break;
                                    default://Common part

                                        break;
                                }
                                break;
                            case 0x05:
                                break;
                            case 0x06:
                                break;
                            case 0x0f:
                                break;
                            case 0x10:
                                break;
                            default://Common part

                                break;
                        }

                        // The reply is shown as spaced hex for RTU, or as ':' plus unspaced hex
                        // for ASCII, matching how live replies are displayed.
                        if (useProtocol == 1)//Modbus RTU
                        {
                            for (int cj = 0; cj < readCnt; cj++)
                            {
                                if (cj == readCnt - 1)
                                    p.rec += recBuf[cj].ToString("X2");
                                else
                                    p.rec += recBuf[cj].ToString("X2") + " ";
                            }
                        }
                        else if (useProtocol == 3)//Modbus ASCII
                        {
                            p.rec = ":";
                            for (int cj = 0; cj < readCnt; cj++)
                            {
                                p.rec += string.Format("{0:X2}", recBuf[cj]);
                            }
                        }
                        regMod.rec = p.rec;
                        // Only plain GET commands are written back into the GET list. Module name,
                        // firmware and address queries are left out because they are not part of
                        // that list.
                        if (this.hasModCmdList)
                        {
                            if (p.cmdName.IndexOf("GET") >= 0 && p.cmdType != (int)Var.CmdType.CONSTRAINT && p.cmdType != (int)Var.CmdType.NONSENSE &&
                                p.cmdName.IndexOf("GET_MODULE_NAME") < 0 && p.cmdName.IndexOf("GET_MODULE_FIRMWARE") < 0 && p.cmdName.IndexOf("GET_MODULE_ADDRESS") < 0)
                            {
                                this.UpdateModbusGETCmd(regMod);
                            }
                        }
                        Var.lockUI = false;
                        return (int)Var.ErrorCode.Success;
                    }
                }

                // Before the first update, or for non-GET commands, offline replies come from the
                // recorded reply strings instead of the simulation buffers.
                byte[] cReinterp = new byte[512];
                cReinterp = GetModbusOfflineResponse(ref p);
                // GetModbusOfflineResponse returns a 256-byte zero buffer when no title matches,
                // so readCnt is 256 rather than 0 in that case.
                readCnt = (Int16)(cReinterp.Length);
                System.Threading.Thread.Sleep(20);
                if (readCnt > 0)
                {
                    for (int cj = 0; cj < readCnt; cj++)
                    {
                        recBuf[cj] = cReinterp[cj];
                    }

                    return (int)Var.ErrorCode.Success;
                }
                else
                {
                    readCnt = 0;
                    return (int)Exception.ReadError;
                }
            }
            else
            {
                Int16 tries = retry;
                do
                {
                    p.cmd = String.Empty;
                    // The counter drops before sending, so the loop condition sees the attempt
                    // already counted. A good reply ends the loop; retry itself stays as set.
                    tries--;

                    if (useProtocol == 1)//Modbus RTU
                    {
                        //Step 2: Add with CRC16 code
                            sendBuf = new byte[sendCnt];
                            Byte[] crc = new Byte[2];
                            for (int i = 0; i < sendCnt; i++)
                            {
                                sndBuf[i] = cmdByte[i];
                                sendBuf[i] = cmdByte[i];
                                if (i == sendCnt - 1)
                                    p.cmd += sndBuf[i].ToString("X2");
                                else
                                    p.cmd += sndBuf[i].ToString("X2") + " ";
                            }
                            regMod.cmd = p.cmd;
                            regMod.funCode = cmdByte[1];
                            if (regMod.funCode == 0x46)
                            {
                                regMod.subCode = cmdByte[2];
                                regMod.refAddr = (UInt16)0xFFFF;
                            }
                            else
                            {
                                regMod.subCode = (UInt16)0xFFFF;
                                regMod.refAddr = (UInt16)(cmdByte[2] << 8 | cmdByte[3]);
                            }
                            regMod.hasDefined = true;
                                                  

                            // The CRC covers the PDU without CRC bytes. It is added low byte
                            // first, as Modbus RTU requires, which makes the frame sendCnt+2 bytes
                            // long.
                            crc = Modbus.CalculateCrc(sendBuf, sendCnt);
                            p.cmd += " " + String.Format("{0:X2}", crc[0]) + " " + String.Format("{0:X2}", crc[1]);
                            sndBuf[sendCnt] = crc[0];
                            sndBuf[sendCnt + 1] = crc[1];
                            sndLen = sendCnt + 2;//Modify command length
                    }
                    else if (useProtocol == 2)//Modbus TCP
                    {
                        // Modbus TCP takes a second try off, so with retry=1 or 2 it is
                        // attempted once.
                        tries--;//For User requirement
                        sndBuf = new byte[sendCnt + 6];
                        sndBuf[0] = 0x01;
                        sndBuf[1] = 0x02;// Protocol Code 
                        sndBuf[2] = 0x00;// Reserved  
                        sndBuf[3] = 0x00;// Reserved  
                        // The MBAP length field is the PDU length, big-endian. An 6-byte request
                        // gives 0x00 0x06. The fixed transaction and protocol words are sent as
                        // given here.
                        sndBuf[4] = (byte)(sendCnt / 256);
                        sndBuf[5] = (byte)(sendCnt % 256);
                        p.cmd = string.Empty;
                        for (int i = 0; i < sendCnt; i++)
                        {
                            sndBuf[i + 6] = cmdByte[i];
                        }
                        for (int i = 0; i < 6 + sendCnt; i++)
                        {
                            p.cmd += sndBuf[i].ToString("X2") + " ";
                        }
                        regMod.cmd = p.cmd;
                        sndLen = sendCnt + 6;
                    }
                    else if (useProtocol == 3)//Modbus ASCII
                    {
                        String tmpCmd = ":";
                        sendBuf = new byte[sendCnt];
                        for (int i = 0; i < sendCnt; i++)
                        {
                            tmpCmd += String.Format("{0:X2}", cmdByte[i]);
                            sendBuf[i] = cmdByte[i];
                        }
                        regMod.funCode = cmdByte[1];
                        if (regMod.funCode == 0x46)
                        {
                            regMod.subCode = cmdByte[2];
                            regMod.refAddr = (UInt16)0xFFFF;
                        }
                        else
                        {
                            regMod.subCode = (UInt16)0xFFFF;
                            regMod.refAddr = (UInt16)(cmdByte[2] << 8 | cmdByte[3]);
                        }
                        regMod.hasDefined = true;
                        // Modbus ASCII frame: ':' + hex of each byte + two-hex LRC + CRLF. For 01
                        // 03 00 00 00 01 the text is ":010300000001" followed by the LRC.
                        String tmpLRC = tmpCmd + String.Format("{0:X2}", Modbus.CalculateLrc(sendBuf));
                        p.cmd = tmpLRC;
                        // The stored command leaves out the two LRC characters so it can be
                        // compared across runs.
                        regMod.cmd = p.cmd.Substring(0, p.cmd.Length-2);
                        tmpLRC += "\r\n";
                        sndBuf = new byte[tmpLRC.Length];
                        sndBuf = Var.Str2AscArr(tmpLRC);
                        sndLen = tmpLRC.Length;
                    }

                    if (useInterface == 0)//uart
                    {
                        if (uartPort == null)
                        {
                            Var.lockUI = false;
                            return (int)Exception.ChangePortError;
                        }
                        if (uartPort.BaudRate != Var.BaudRateSelection[useBaudrate])
                        {
                            ChangeBaudrate(Var.BaudRateSelection[useBaudrate]);
                            System.Threading.Thread.Sleep(2);
                        }
                        // The port format is changed only when it differs from this module's
                        // settings, the same as in the DCON path.
                        if ((uartPort.DataBits != useDataBit) || ((short)uartPort.Parity != useParity) || ((short)uartPort.StopBits != useStopBit))
                        {
                            ChangeFormat((byte)useDataBit, (byte)useParity, (byte)useStopBit);
                            System.Threading.Thread.Sleep(1);
                        }
                        if (uartPort.IsOpen)
                        {
                            if (quit == false)
                            {
                                uartPort.DiscardOutBuffer(); 
                                uartPort.DiscardInBuffer();
                                try
                                {
                                    uartPort.Write(sndBuf, 0, sndLen);
                                }
                                catch (System.IO.IOException e) { Console.WriteLine(e.Message); }
                            }
                            else
                            {
                                Var.lockUI = false;
                                return (int)Exception.OperationAbort;
                            }
                        }

                    }
                    else if (useInterface == 1)
                    {
                        if (useProtocol == 2)//Modbus TCP
                        {
                            if (netStream.CanWrite)
                            {
                                if (quit == false)
                                {
                                    netStream.Write(sndBuf, 0, sndLen);
                                }
                                else
                                {
                                    CloseTCP();
                                    Var.lockUI = false;
                                    return (int)Var.ErrorCode.OperationCancel;
                                }
                            }
                            else
                            {
                                // When the stream cannot be written, it waits 3 s and reconnects.
                                // The read that follows still runs on this attempt.
                                System.Threading.Thread.Sleep(3000);
                                CloseTCP();
                                OpenTCP();
                            }
                        }
                        else
                        {
                            string strUseStatus = string.Empty;
                            // Non-TCP Modbus over Ethernet is tunnelled to a serial port. The "S:"
                            // parameter string goes before the RTU or ASCII frame, as for DCON.
                            byte[] cmdPara = this.GetTCPCommunicationPara(ref strUseStatus);
                            int strLen = cmdPara.Length + sndLen;
                            byte[] sndByte = new byte[strLen];
                            for (int tmpCnt = 0; tmpCnt < cmdPara.Length; tmpCnt++)
                            {
                                sndByte[tmpCnt] = cmdPara[tmpCnt];
                            }
                            for (int tmpCnt = 0; tmpCnt < sndLen; tmpCnt++)
                            {
                                sndByte[cmdPara.Length + tmpCnt] = sndBuf[tmpCnt];
                            }
                            if (netStream.CanWrite)
                            {
                                if (quit == false)
                                {
                                    netStream.Write(sndByte, 0, strLen);
                                }
                            }
                            else
                            {
                                Var.lockUI = false;
                                return (int)Var.ErrorCode.SendCmdError;
                            }
                        }

                    }
                    System.Threading.Thread.Sleep(2);
                    if (useProtocol == 1)//Modbus RTU
                    {
                        if (isOffline == false)
                        {
                            if (quit == false)
                            {
                                readCnt = 0;
                                status = ReadModus(sndBuf, ref readCnt, rcvBuf, ref wT);
                                Var.lockUI = false;
                            }
                            else
                            {
                                Var.lockUI = false;
                                return (int)Exception.OperationAbort;
                            }
                        }
                    }
                    else if (useProtocol == 2)//Modbus TCP
                    {
                        if (quit == false)
                        {

                            status = ReadMTCP(sndBuf, ref readCnt, rcvBuf, ref wT);
                            Var.lockUI = false;
                        }
                        else
                        {
                            CloseTCP();
                            Var.lockUI = false;
                            return (int)Exception.OperationAbort;
                        }
                    }
                    else if (useProtocol == 3)//Modbus ASCII
                    {
                        if (isOffline == false)
                        {
                            if (quit == false)
                            {
                                readCnt = 0;
                                Var.lockUI = true;
                                status = ReadASCII(sndBuf, ref readCnt, rcvBuf, ref wT);
                                Var.lockUI = false;
                            }
                            else
                            {
                                Var.lockUI = false;
                                return (int)Var.ErrorCode.OperationCancel;
                            }
                        }
                    }
                } while (tries > 0 && status != (int)Var.ErrorCode.Success);
                if (readCnt == 0)
                {//Timeout
                    regMod.rec = "";
                    regMod.recStatus = "Timeout";
                    if (ifDebug)
                    {
                        if (Var.SearchRun)
                        {
                            TLog(Var.protocolStr[(int)useProtocol] + " Timeout  " + p.logName + ",B[" + Var.BaudRateSelection[useBaudrate].ToString() + "],F["
                                                                            + Var.parityS[parityIndex] + "], " +
                                                                            ", CmdType [" + p.cmdType.ToString() + "], Cmd [" + p.cmd + "], wT = " + wT.ToString());
                        }
                        else
                        {
                            TLog(Var.protocolStr[(int)useProtocol] + " Timeout  " + p.logName + ",B[" + Var.BaudRateSelection[useBaudrate].ToString() + "],F["
                                                                            + Var.parityS[parityIndex] + "], " +
                                                                            ", CmdType [" + p.cmdType.ToString() + "], Cmd [" + p.cmd + "], wT = " + wT.ToString());
                        }
                    }
                    status = (Int16)Var.ErrorCode.Timeout;
                }
                else
                {
                    #region CopyReceived
                    p.rec = string.Empty;
                    if (useProtocol == 1)//Modbus RTU
                    {
                        for (int i = 0; i < readCnt; i++)
                        {
                            recBuf[i] = rcvBuf[i];
                            p.rec += String.Format("{0:X2} ", recBuf[i]);
                        }
                        // Replies of 4 bytes or fewer are too short to hold data plus CRC, so
                        // regMod.rec is not updated from them.
                        if (readCnt > 4)
                            regMod.rec = Modbus.TrimModbusCRC(this, p.rec);
                    }
                    else if (useProtocol == 2)//Modbus TCP
                    {
                        p.rec = string.Empty;
                        for (int i = 0; i < readCnt; i++)
                        {
                            // The 6-byte MBAP header is dropped from recBuf. readCnt then becomes
                            // the header's low length byte, which is the unit-and-PDU length.
                            if (i >= 6)
                                recBuf[i - 6] = rcvBuf[i];
                            p.rec += String.Format("{0:X2} ", rcvBuf[i]);
                        }
                        readCnt = rcvBuf[5];
                        regMod.rec = p.rec;
                    }
                    else if (useProtocol == 3)//Modbus ASCII
                    {
                        p.rec = Var.AscArr2Str(rcvBuf).TrimEnd('\0');
                        regMod.rec = p.rec.Substring(0, p.rec.Length - 2);
                        int k1 = 0;
                        // Each pair of hex characters after ':' becomes one byte. The last pairs,
                        // the LRC and the CR LF, are left out. For ":0103020064.." this gives 01
                        // 03 02 00 64 and so on.
                        for (int k = 1; k < p.rec.Length - 3; k += 2)
                        {//Convert LRC to binary values.
                            recBuf[k1] = Convert.ToByte(p.rec.Substring(k, 2), 16);
                            k1++;
                        }
                        readCnt = (short)k1;
                    }

                    if (this.hasModCmdList)
                    {
                        if (p.cmdName.IndexOf("GET") >= 0 && p.cmdType != (int)Var.CmdType.CONSTRAINT && p.cmdType != (int)Var.CmdType.NONSENSE
                            && p.cmdName.IndexOf("GET_MODULE_NAME") < 0 && p.cmdName.IndexOf("GET_MODULE_FIRMWARE") < 0 && p.cmdName.IndexOf("GET_MODULE_ADDRESS") < 0)
                        {
                            this.UpdateModbusGETCmd(regMod);
                        }
                    }


                    if (status != (int)Var.ErrorCode.Success)
                    {
                        regMod.recStatus = "Response Error";
                        if (ifDebug)
                        {
                            if (Var.SearchRun)
                            {
                                TLog(Var.protocolStr[(int)useProtocol] + " Cmd Error  " + status + "," + p.logName + ",B[" + Var.BaudRateSelection[useBaudrate].ToString() + "],F["
                                                                                                + Var.parityS[parityIndex] + "], " +
                                                                                                ", CmdType [" + p.cmdType.ToString() + "], Cmd [" + p.cmd + "], Rec [" + p.rec + "]wT = " + wT.ToString());

                            }
                            else
                            {
                                TLog(Var.protocolStr[(int)useProtocol] + " Cmd Error  " + status + "," + p.logName + ",B[" + Var.BaudRateSelection[useBaudrate].ToString() + "],F["
                                                                                               + Var.parityS[parityIndex] + "], " +
                                                                                                             ", CmdType [" + p.cmdType.ToString() + "], Cmd [" + p.cmd + "], Rec [" + p.rec + "]wT = " + wT.ToString());
                            }
                        }
                    }
                    else
                    {
                        regMod.recStatus = "No Error";
                        if (ifDebug)
                        {
                            if (Var.SearchRun)
                            {
                                TLog(Var.protocolStr[(int)useProtocol] + " OK  " + p.logName + ",B[" + Var.BaudRateSelection[useBaudrate].ToString() + "],F[" + Var.parityS[parityIndex] + "], " +
                                                                                                ", CmdType [" + p.cmdType.ToString() + "], Cmd [" + p.cmd + "], Rec [" + p.rec + "]wT = " + wT.ToString());
                            }
                            else
                            {
                                TLog(Var.protocolStr[(int)useProtocol] + " OK  " + p.logName + ",B[" + Var.BaudRateSelection[useBaudrate].ToString() + "],F[" + Var.parityS[parityIndex] + "], " +
                                                                                                ", CmdType [" + p.cmdType.ToString() + "], Cmd [" + p.cmd + "], Rec [" + p.rec + "]wT = " + wT.ToString());
                            }
                        }
                        // Successful replies to CLEAR, RESTART and RESET_SLOT skip the event and
                        // the ReceiveSuccess return, and fall through to the final return of
                        // exception.
                        if (p.cmdType != (int)Var.CmdType.CLEAR && p.cmdType != (int)Var.CmdType.RESTART && p.cmdType != (int)Var.CmdType.RESET_SLOT)
                        {
                            if (p.cmdType == (int)Var.CmdType.CONSTRAINT)
                            {
                                if (quit == false)
                                {
                                    if (doModel)
                                        EventCenter.ConfigEvent((int)Var.CmdStatus.FORMAT_ERROR, System.DateTime.Now.ToShortTimeString() + " ::" + p.logName + "[ " + p.cmd + " ]; [ " + p.rec + " ]; [ " + wT.ToString() + " ms]", "OK");
                                    else
                                        EventCenter.OnIOConfigEvent(this, (int)Var.CmdStatus.FORMAT_ERROR, System.DateTime.Now.ToShortTimeString() + " ::" + p.logName + "[ " + p.cmd + " ]; [ " + p.rec + " ]; [ " + wT.ToString() + " ms]", "OK");
                                }
                            }
                            else if (p.cmdType == (int)Var.CmdType.SET_PRIVATE || p.cmdType == (int)Var.CmdType.SET)
                            {
                                if (quit == false)
                                {
                                    if (doModel)
                                        EventCenter.ConfigEvent((int)Var.CmdStatus.FORMAT_ERROR, System.DateTime.Now.ToShortTimeString() + " ::" + p.logName + "[ " + p.cmd + " ]; [ " + p.rec + " ]; [ " + wT.ToString() + " ms]", "OK");
                                    else
                                        EventCenter.OnIOConfigEvent(this, (int)Var.CmdStatus.FORMAT_ERROR, System.DateTime.Now.ToShortTimeString() + " ::" + p.logName + "[ " + p.cmd + " ]; [ " + p.rec + " ]; [ " + wT.ToString() + " ms]", "OK");
                                }
                            }
                            else if (p.cmdType == (int)Var.CmdType.READ || p.cmdType == (int)Var.CmdType.READ2)
                            {
                                if (quit == false)
                                {
                                    if (doModel)
                                        EventCenter.ConfigEvent((int)Var.CmdStatus.FORMAT_ERROR, System.DateTime.Now.ToShortTimeString() + " ::" + p.logName + "[ " + p.cmd + " ]; [ " + p.rec + " ]; [ " + wT.ToString() + " ms]", "OK");
                                    else
                                        EventCenter.OnIOConfigEvent(this, (int)Var.CmdStatus.FORMAT_ERROR, System.DateTime.Now.ToShortTimeString() + " ::" + p.logName + "[ " + p.cmd + " ]; [ " + p.rec + " ]; [ " + wT.ToString() + " ms]", "OK");
                                }
                            }
                            else if (p.cmdType == (int)Var.CmdType.GET_PRIVATE)
                            {
                                if (quit == false)
                                {
                                    if (doModel)
                                        EventCenter.ConfigEvent((int)Var.CmdStatus.OK, System.DateTime.Now.ToShortTimeString() + " :: " + p.logName + "[ " + p.cmd + " ]; [ " + p.rec + " ]; [ " + wT.ToString() + " ms]", "OK");
                                    else
                                        EventCenter.OnIOConfigEvent(this, (int)Var.CmdStatus.OK, System.DateTime.Now.ToShortTimeString() + " :: " + p.logName + "[ " + p.cmd + " ]; [ " + p.rec + " ]; [ " + wT.ToString() + " ms]", "OK");
                                }
                            }
                            else if (p.cmdType == (int)Var.CmdType.GET || p.cmdType == (int)Var.CmdType.SERVICE)
                            {
                                if (quit == false)
                                {
                                    if (doModel)
                                        EventCenter.ConfigEvent((int)Var.CmdStatus.OK, System.DateTime.Now.ToShortTimeString() + " ::" + p.logName + "[ " + p.cmd + " ]; [ " + p.rec + " ]; [ " + wT.ToString() + " ms]", "OK");
                                    else
                                        EventCenter.OnIOConfigEvent(this, (int)Var.CmdStatus.OK, System.DateTime.Now.ToShortTimeString() + " ::" + p.logName + "[ " + p.cmd + " ]; [ " + p.rec + " ]; [ " + wT.ToString() + " ms]", "OK");
                                }
                            }
                            Var.lockUI = false;
                            return (int)Exception.ReceiveSuccess;
                        }
                    }
                    if (p.cmdType == (int)Var.CmdType.GET_PRIVATE)
                    {
                        if (quit == false && isRemote == false)
                        {
                            if (doModel)
                                EventCenter.ConfigEvent((int)Var.CmdStatus.WARN, System.DateTime.Now.ToShortTimeString() + " :: " + p.logName + "[ " + p.cmd + " ]; [ " + p.rec + " ]; [ " + wT.ToString() + " ms]", " (" + Var.ErrorCodeStr[(int)status] + ")");
                            else
                                EventCenter.OnIOConfigEvent(this, (int)Var.CmdStatus.WARN, System.DateTime.Now.ToShortTimeString() + " :: " + p.logName + "[ " + p.cmd + " ]; [ " + p.rec + " ]; [ " + wT.ToString() + " ms]", " (" + Var.ErrorCodeStr[(int)status] + ")");
                        }
                    }
                    else if (p.cmdType == (int)Var.CmdType.NONSENSE)
                    {
                        if (quit == false)
                        {
                            if (doModel)
                                EventCenter.ConfigEvent((int)Var.CmdStatus.INFO_NONSENSE, System.DateTime.Now.ToShortTimeString() + " :: " + p.logName + "[ " + p.cmd + " ]; [ " + p.rec + " ]; [ " + wT.ToString() + " ms]", " (" + Var.ErrorCodeStr[(int)status] + ")");
                            else
                                EventCenter.OnIOConfigEvent(this, (int)Var.CmdStatus.INFO_NONSENSE, System.DateTime.Now.ToShortTimeString() + " :: " + p.logName + "[ " + p.cmd + " ]; [ " + p.rec + " ]; [ " + wT.ToString() + " ms]", " (" + Var.ErrorCodeStr[(int)status] + ")");

                        }
                    }
                    else if (p.cmdType != (int)Var.CmdType.CONSTRAINT &&
                             p.cmdType != (int)Var.CmdType.RESET_SLOT &&
                             p.cmdType != (int)Var.CmdType.CLEAR)
                    {
                        if (p.cmdType == (int)Var.CmdType.GET_PRIVATE || p.cmdType == (int)Var.CmdType.SET ||
                            p.cmdType == (int)Var.CmdType.SET_PRIVATE || p.cmdType == (int)Var.CmdType.GET ||
                            p.cmdType == (int)Var.CmdType.SERVICE)
                        {
                            if (wdtTimeout == false && quit == false)
                            {
                                if (doModel)
                                    EventCenter.ConfigEvent((int)Var.CmdStatus.ERROR, System.DateTime.Now.ToShortTimeString() + " :: " + p.logName + "[ " + p.cmd + " ]; [ " + p.rec + " ]; [ " + wT.ToString() + " ms]", " (" + Var.ErrorCodeStr[(int)status] + ")");
                                else
                                    EventCenter.OnIOConfigEvent(this, (int)Var.CmdStatus.ERROR, System.DateTime.Now.ToShortTimeString() + " :: " + p.logName + "[ " + p.cmd + " ]; [ " + p.rec + " ]; [ " + wT.ToString() + " ms]", " (" + Var.ErrorCodeStr[(int)status] + ")");
                            }
                        }
                    }
                    #endregion
                }
            }
            Var.lockUI = false;
            return status;
        }
        public Int16 ReadModus(Byte[] sendBuf, ref Int16 recCnt, Byte[] recBuf, ref Int16 wT)
        {
            HiPerfTimer tmTimer = new HiPerfTimer();
            double currentTS = 0, startTS = 0, endTS = 0;
            Int16 recIndex = 0;
            Int16 status = (short)Var.ErrorCode.Timeout;
            UInt32 pkgTimeout = 0;
            int lengthChecked = 0;
            byte retFlag = 0x00;
            byte retCode = 0x00;
            Int16 pduLen = 0;
            Byte[] newCRC16 = new byte[2];
            Int16 bytesCnt = 0;
            String sendPackage = string.Empty;
            String msg = string.Empty;

            if (useInterface == 0)//uart
            {
                // The inter-frame gap allowed after the last byte grows as the baud rate index
                // falls, from 8 ms at index 10 to 65 ms at index 3. Slower links need a longer
                // silence before a frame counts as complete.
                switch (this.useBaudrate)
                {
                    case 10:
                        pkgTimeout = 8;
                        break;
                    case 9:
                        pkgTimeout = 12;
                        break;
                    case 8:
                        pkgTimeout = 15;
                        break;
                    case 7:
                        pkgTimeout = 17;
                        break;
                    case 6:
                        pkgTimeout = 20;
                        break;
                    case 5:
                        pkgTimeout = 40;
                        break;
                    case 4:
                        pkgTimeout = 50;
                        break;
                    case 3:
                        pkgTimeout = 65;
                        break;
                    default:
                        pkgTimeout = 16;
                        break;
                }
                recIndex = 0;
                recBuf[0] = 0x00;
                for (int i = 0; i < sendBuf.Length; i++)
                {
                    sendPackage += string.Format("{0:X2} ", sendBuf[i]);
                }
                currentTS = tmTimer.GetTicks();
                startTS = tmTimer.GetTicks();
                status = (short)Var.ErrorCode.Timeout;

                if (uartPort != null)
                {
                    while ((startTS - currentTS) <= useTimeout)
                    {
                        int recByteCnt = 0;
                        try
                        {
                            if (uartPort.IsOpen)
                            {
                                // startTS moves forward each pass while currentTS stays fixed, so
                                // useTimeout limits total wait. endTS separately times the silence
                                // after the last byte.
                                startTS = tmTimer.GetTicks();
                                Byte[] dataBuf = new byte[recByteCnt];
                                String packetInside = string.Empty;
                                retFlag = sendBuf[0];
                                retCode = sendBuf[1];
                                
                                if (uartPort.IsOpen)
                                {
                                    recByteCnt = uartPort.BytesToRead;
                                }
                                else
                                {
                                    recByteCnt = 0;
                                }
                                dataBuf = new byte[recByteCnt];
                                if (recByteCnt > 0)
                                {
                                    failedCnt = 0;//Consider “Comm-Disconnect” case
                                    if (uartPort.IsOpen)
                                    {
                                        uartPort.Read(dataBuf, 0, recByteCnt);
                                    }
                                    else
                                    {
                                        Var.lockUI = false;
                                        return (int)Exception.InitError;
                                    }

                                    for (int j = 0; j < recByteCnt; j++)
                                    {
                                        if (recIndex >= recBuf.Length)
                                        {
                                            Var.lockUI = false;
                                            return (int)Var.ErrorCode.StringError;
                                        }
                                        recBuf[recIndex] = dataBuf[j];
                                        packetInside += string.Format("{0:X2}_", dataBuf[j]);
                                        recIndex++;
                                        endTS = tmTimer.GetTicks();
                                        // bytesCnt marks that at least one byte has arrived, so
                                        // the function-code check below runs once there is a frame
                                        // to inspect.
                                        bytesCnt = 1;
                                    }
                                }
                                else if (tmTimer.GetTicks() - endTS > pkgTimeout)//no bytes
                                {
                                    // Fewer than 4 bytes cannot hold address, function code and
                                    // CRC, so that case is handled as a timeout.
                                    if (recIndex >= 4)//Had been read some bytes
                                    {
                                        if (lengthChecked == 0)
                                        {
                                            lengthChecked = 1;
                                            if (bytesCnt == 1)
                                            {
                                                retFlag = recBuf[0];
                                                if (recBuf[1] != retCode)
                                                {
                                                    // A function code with the high bit set (e.g. 0x83
                                                    // for 0x03) is a Modbus exception reply. Any other
                                                    // mismatch is a reply to a different command.
                                                    if (recBuf[1] == retCode + 0x80)
                                                        status = (int)Exception.BadResponse;
                                                    else
                                                        status = (int)Exception.BadCommand;
                                                    break;
                                                }
                                                Int16 dataLen = 0;
                                                switch (retCode)
                                                {
                                                    case 0x01:
                                                    case 0x02:
                                                        if (recIndex >= 6)
                                                        {
                                                            dataLen = (Int16)(sendBuf[4] * 255 + sendBuf[5]);
                                                            // Expected length for coil and input reads = address
                                                            // + function code + byte count + data bytes + 2-byte
                                                            // CRC. Here 16 coils give 3+2+2 = 7 bytes.
                                                            pduLen = (Int16)(3 + Var.toByte((UInt16)dataLen) + 2);
                                                        }
                                                        break;
                                                    case 0x03:
                                                    case 0x04:
                                                        if (recIndex >= 6)
                                                        {
                                                            dataLen = (Int16)(2 * (sendBuf[4] * 255 + sendBuf[5]));
                                                            // Expected length for register reads: 2 registers
                                                            // give 3+4+2 = 9 bytes.
                                                            pduLen = (Int16)(3 + dataLen + 2);
                                                        }
                                                        break;
                                                    case 0x05:
                                                    case 0x06:
                                                    case 0x0f:
                                                    case 0x10:
                                                        // Write replies echo address, function code, address
                                                        // and quantity or value, plus CRC: 8 bytes.
                                                        pduLen = 8;
                                                        break;
                                                    case 0x46:
                                                        // Function 0x46 replies vary in length, so -1 skips
                                                        // the length check and relies on the CRC alone.
                                                        pduLen = -1;
                                                        break;
                                                }
                                            }
                                        }
                                        if (pduLen > 0)
                                        {
                                            if (recIndex >= pduLen)
                                            {
                                                byte[] copyBuf = new byte[pduLen - 2];
                                                for (int i = 0; i < pduLen - 2; i++)
                                                {
                                                    copyBuf[i] = recBuf[i];
                                                }
                                                // In USB mode the CRC is not checked and the frame
                                                // is accepted as soon as it is long enough.
                                                if (USB)
                                                {
                                                    if (recBuf[1] == recBuf[1] + 0x80)
                                                        status = (int)Exception.BadResponse;
                                                    else
                                                        status = (int)Var.ErrorCode.Success;
                                                    wT = (Int16)(tmTimer.GetTicks() - currentTS);
                                                    recCnt = recIndex;
                                                    Var.lockUI = false;
                                                    return status;
                                                }
                                                // The CRC is computed over all bytes except the last
                                                // two and compared low byte first. On mismatch endTS
                                                // restarts, so more bytes can still complete the
                                                // frame.
                                                newCRC16 = Modbus.CalculateCrc(copyBuf, (int)recIndex - 2);
                                                if (recBuf[recIndex - 2] != newCRC16[0] || recBuf[recIndex - 1] != newCRC16[1])
                                                {
                                                    status = (int)Exception.BadCRC;
                                                    endTS = tmTimer.GetTicks();
                                                }
                                                else
                                                {
                                                    if (recBuf[1] == recBuf[1] + 0x80)
                                                        status = (int)Exception.BadResponse;
                                                    else
                                                        status = (int)Var.ErrorCode.Success;
                                                    break;
                                                }
                                            }
                                            else
                                            {
                                                byte[] copyBuf = new byte[recIndex - 2];
                                                for (int i = 0; i < recIndex - 2; i++)
                                                {
                                                    copyBuf[i] = recBuf[i];
                                                }
                                                if (USB)
                                                {
                                                    if (recBuf[1] == recBuf[1] + 0x80)
                                                        status = (int)Exception.BadResponse;
                                                    else
                                                        status = (int)Var.ErrorCode.Success;
                                                    wT = (Int16)(tmTimer.GetTicks() - currentTS);
                                                    recCnt = recIndex;
                                                    Var.lockUI = false;
                                                    return status;
                                                }
                                                newCRC16 = Modbus.CalculateCrc(copyBuf, (int)recIndex - 2);
                                                if (recBuf[recIndex - 2] != newCRC16[0] || recBuf[recIndex - 1] != newCRC16[1])
                                                {
                                                    status = (int)Exception.BadCRC;
                                                    endTS = tmTimer.GetTicks();
                                                }
                                                else
                                                {
                                                    // A frame shorter than expected but with a valid CRC
                                                    // is treated as a bad response rather than a
                                                    // timeout.
                                                    status = (int)Exception.BadResponse;
                                                    break;
                                                }
                                            }
                                        }
                                        else
                                        {   //This Condition is for FFFF06 or FFFF07 correct command to decide falg.
                                            byte[] copyBuf = new byte[recIndex - 2];
                                            for (int i = 0; i < recIndex - 2; i++)
                                            {
                                                copyBuf[i] = recBuf[i];
                                                msg += string.Format("{0:X2} ", recBuf[i]);
                                            }
                                            if (USB)
                                            {
                                                if (recBuf[1] == recBuf[1] + 0x80)
                                                    status = (int)Exception.BadResponse;
                                                else
                                                    status = (int)Var.ErrorCode.Success;
                                                wT = (Int16)(tmTimer.GetTicks() - currentTS);
                                                recCnt = recIndex;
                                                Var.lockUI = false;
                                                return status;
                                            }

                                            newCRC16 = Modbus.CalculateCrc(copyBuf, (int)recIndex - 2);
                                            if (recBuf[recIndex - 2] != newCRC16[0] || recBuf[recIndex - 1] != newCRC16[1])
                                            {
                                                endTS = tmTimer.GetTicks();
                                                // 27 is the error code returned when a
                                                // variable-length 0x46 reply fails its CRC.
                                                status = 27;
                                            }
                                            else if (recBuf[1] == recBuf[1] + 0x80)
                                            {
                                                status = (int)Exception.BadResponse;
                                            }
                                            else
                                            {
                                                status = (int)Var.ErrorCode.Success;
                                                wT = (Int16)(tmTimer.GetTicks() - currentTS);
                                                recCnt = recIndex;
                                                Var.lockUI = false;
                                                return status;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        status = (int)Var.ErrorCode.Timeout;
                                        endTS = tmTimer.GetTicks();
                                    }
                                }
                            }
                            startTS = tmTimer.GetTicks();
                        }
                        catch (System.IO.IOException exp)
                        {
                            if (quit == false)
                            {
                                if (doModel)
                                    EventCenter.Raise("Exception to Read Comport data " + exp.Message, "Read Comport read bytes Error");
                                else
                                    EventCenter.OnIORase(this, "Exception to Read Comport data " + exp.Message, "Read Comport read bytes Error");
                            }
                        }
                    }
                    wT = (Int16)(tmTimer.GetTicks() - currentTS);
                    recCnt = recIndex;
                    // failedCnt grows only when nothing at all arrived. A partial or bad frame
                    // does not count as no response.
                    if (recCnt == 0)
                    {
                        failedCnt++;
                    }
                    recIndex = 0;
                    Var.lockUI = false;
                    return status;
                }
                else
                {
                    Var.lockUI = false;
                    return (int)Exception.InitError;
                }
            }
            else
            {//Ethernet需要加大Timeout
                while ((startTS - currentTS) <= useTimeout)
                {
                    startTS = tmTimer.GetTicks();
                    int recByteCnt = 0;
                    try
                    {
                        if (netStream.CanRead)
                        {
                            Byte[] dataBuf = new byte[256];
                            String packetInside = string.Empty;
                            Byte[] copyBuf = new byte[256];
                    
                            recByteCnt = netStream.Read(dataBuf, 0, 200);
                            if (recByteCnt > 0)
                            {
                                failedCnt = 0;
                                for (int j = 0; j < recByteCnt; j++)
                                {
                                    if (recIndex >= recBuf.Length)
                                    {
                                        Var.lockUI = false;
                                        return (int)Var.ErrorCode.StringError;
                                    }
                                    recBuf[recIndex] = dataBuf[j];
                                    recIndex++;
                                }
                                if (recIndex >= 4)//Had been read some bytes
                                {
                                    if (lengthChecked == 0)
                                    {
                                        lengthChecked = 1;
                                        if (bytesCnt == 1)
                                        {
                                            retFlag = recBuf[0];
                                            if (recBuf[1] != retCode)
                                            {
                                                if (recBuf[1] == retCode + 0x80)
                                                    status = (int)Exception.BadResponse;
                                                else
                                                    status = (int)Exception.BadCommand;
                                                break;
                                            }
                                            Int16 dataLen = 0;
                                            switch (retCode)
                                            {
                                                case 0x01:
                                                case 0x02:
                                                    if (recIndex >= 6)
                                                    {
                                                        dataLen = (Int16)(sendBuf[4] * 255 + sendBuf[5]);
                                                        pduLen = (Int16)(3 + Var.toByte((UInt16)dataLen) + 2);
                                                    }
                                                    break;
                                                case 0x03:
                                                case 0x04:
                                                    if (recIndex >= 6)
                                                    {
                                                        dataLen = (Int16)(2 * (sendBuf[4] * 255 + sendBuf[5]));
                                                        pduLen = (Int16)(3 + dataLen + 2);
                                                    }
                                                    break;
                                                case 0x05:
                                                case 0x06:
                                                case 0x0f:
                                                case 0x10:
                                                    pduLen = 8;
                                                    break;
                                                case 0x46:
                                                    pduLen = -1;
                                                    break;
                                            }
                                        }
                                    }
                                    if (pduLen > 0)
                                    {
                                        // Over Ethernet the frame must match the expected length
                                        // exactly, because bytes arrive in reads rather than being
                                        // ended by silence.
                                        if (recIndex == pduLen)
                                        {
                                            copyBuf = new byte[recIndex - 2];
                                            for (int i = 0; i < recIndex - 2; i++)
                                            {
                                                copyBuf[i] = recBuf[i];
                                            }
                                            newCRC16 = Modbus.CalculateCrc(copyBuf, (int)recIndex - 2);
                                            if (recBuf[recIndex - 2] != newCRC16[0] || recBuf[recIndex - 1] != newCRC16[1])
                                            {
                                                status = (int)Exception.BadCRC;
                                                endTS = tmTimer.GetTicks();
                                            }
                                            else
                                            {
                                                if (recBuf[1] == recBuf[1] + 0x80)
                                                    status = (int)Exception.BadResponse;
                                                else
                                                    status = (int)Var.ErrorCode.Success;
                                                break;
                                            }
                                        }
                                        else
                                        {
                                            copyBuf = new byte[recIndex - 2];
                                            for (int i = 0; i < recIndex - 2; i++)
                                            {
                                                copyBuf[i] = recBuf[i];
                                            }
                                            newCRC16 = Modbus.CalculateCrc(copyBuf, (int)recIndex - 2);
                                            if (recBuf[recIndex - 2] != newCRC16[0] || recBuf[recIndex - 1] != newCRC16[1])
                                            {
                                                status = (int)Exception.BadCRC;
                                                endTS = tmTimer.GetTicks();
                                            }
                                            else
                                            {
                                                status = (int)Exception.BadResponse;
                                                break;
                                            }
                                        }
                                    }
                                    else
                                    {   //This Condition is for FFFF06 or FFFF07 correct command to decide falg.
                                        copyBuf = new byte[recIndex - 2];
                                        msg = string.Empty;
                                        for (int i = 0; i < recIndex - 2; i++)
                                        {
                                            copyBuf[i] = recBuf[i];
                                            msg += string.Format("{0:X2} ", recBuf[i]);
                                        }

                                        newCRC16 = Modbus.CalculateCrc(copyBuf, (int)recIndex - 2);
                                        if (recBuf[recIndex - 2] != newCRC16[0] || recBuf[recIndex - 1] != newCRC16[1])
                                        {
                                            endTS = tmTimer.GetTicks();
                                            status = 27;
                                        }
                                        else if (recBuf[1] == recBuf[1] + 0x80)
                                        {
                                            status = (int)Exception.BadResponse;
                                        }
                                        else
                                        {
                                            status = (int)Var.ErrorCode.Success;
                                            wT = (Int16)(tmTimer.GetTicks() - currentTS);
                                            recCnt = recIndex;
                                            Var.lockUI = false;
                                            return status;
                                        }
                                    }
                                }
                                else
                                {
                                    status = (int)Var.ErrorCode.Timeout;
                                    endTS = tmTimer.GetTicks();
                                }
                            }
                            else
                            {
                                failedCnt++;
                                Var.lockUI = false;
                                return (int)Exception.ReadError;
                            }
                        }
                    }
                    catch (System.IO.IOException exp)
                    {
                        if (quit == false)
                        {
                            if (doModel)
                                EventCenter.Raise("Exception to TCP data " + exp.Message, "Read TCP bytes Error");
                            else
                                EventCenter.OnIORase(this, "Exception to TCP data " + exp.Message, "Read TCP bytes Error");
                        }
                        System.Threading.Thread.Sleep(3000);
                        recCnt = 0;
                        Var.lockUI = false;
                        return (int)Exception.ReadError;
                    }
                }
                wT = (Int16)(tmTimer.GetTicks() - currentTS);//If reorganizeList, then during the reorganizing time, timer updating will has a continuous period
                recCnt = recIndex;
                Var.lockUI = false;
                return status;
            }
        }
        public Int16 ReadMTCP(Byte[] sendBuf, ref Int16 recCnt, Byte[] recBuf, ref Int16 wT)
        {
            HiPerfTimer tmTimer = new HiPerfTimer();
            Double currentTS = 0, startTS = 0;
            Int16 recIndex = 0;
            Int16 status = (short)Var.ErrorCode.Timeout;
            Byte retFlag = 0x00;
            String recPkg = string.Empty;
            // A Modbus TCP reply begins with a 6-byte MBAP header. Unit ID and function code
            // follow at offsets 6 and 7.
            UInt16 hLength = 6;
            Byte mFunCode = 0, local = 0;
            Byte[] dataBuf = new byte[256];
            Int16 recPktLen = 0;
            Int32 byteCnt = 0;
            recIndex = 0;
            recBuf[0] = 0x00;

            currentTS = tmTimer.GetTicks();
            startTS = tmTimer.GetTicks();



            while ((startTS - currentTS) <= useTimeout)
            {
                startTS = tmTimer.GetTicks();
                int recByteCnt = 0;
                try
                {
                    if (netStream.CanRead)
                    {
                        dataBuf = new byte[256];
                        retFlag = 0x00;
                        recPkg = string.Empty;
                        hLength = 6;
                        mFunCode = sendBuf[hLength];
                        local = sendBuf[1 + hLength];
                        byteCnt = netStream.Read(dataBuf, 0, 200);

                        if (byteCnt > 0)
                        {
                            failedCnt = 0;
                            // Fewer than 10 bytes cannot hold the header plus unit, function code
                            // and at least two more bytes, so such a read is rejected.
                            if (byteCnt < 10)
                            {
                                Var.lockUI = false;
                                return (int)Var.ErrorCode.StringError;
                            }

                            for (int j = 0; j < byteCnt; j++)
                            {
                                if (recIndex >= recBuf.Length)
                                {
                                    Var.lockUI = false;
                                    return (int)Var.ErrorCode.StringError;
                                }
                                recBuf[recIndex] = dataBuf[j];
                                recPkg += string.Format("{0}:{1:X2}_", recIndex, dataBuf[j]);
                                recIndex++;
                            }

                            retFlag = recBuf[hLength];
                            if (recBuf[1 + hLength] != local)
                            {
                                // The exception reply code is the function code plus 0x80. The
                                // cast keeps 0x83 from being compared as an int outside the byte
                                // range.
                                if (recBuf[1 + hLength] == (byte)(local + 0x80))
                                    status = (int)Var.ErrorCode.BadResponse;
                                else
                                    status = (int)Var.ErrorCode.BadCommand;
                                break;
                            }


                            switch (local)
                            {
                                case 0x01://Discretes Output Read/Write (coil No : 0X)
                                    // The expected PDU length counts unit + function + byte count
                                    // + data. Length checks compare it to the byte count of this
                                    // read minus the header.
                                    recPktLen = (Int16)(3 + Var.toByte((UInt16)(sendBuf[4 + hLength] * 255 + sendBuf[5 + hLength])));
                                    break;
                                case 0x02://Discrete Input Only Read (Input No : 1X)
                                    recPktLen = (Int16)(3 + Var.toByte((UInt16)(sendBuf[4 + hLength] * 255 + sendBuf[5 + hLength])));
                                    break;
                                case 0x03://Analog Output Holding Register Read/Write (Register No : 4X)
                                    recPktLen = (Int16)(3 + (Int16)(2 * (sendBuf[4 + hLength] * 255 + sendBuf[5 + hLength])));
                                    break;
                                case 0x04://Analog Input Only Read (Input No : 3X)
                                    recPktLen = (Int16)(3 + (Int16)(2 * (sendBuf[4 + hLength] * 255 + sendBuf[5 + hLength])));
                                    break;
                                case 0x05://Force Single Output Coil
                                case 0x06://Preset Single Register
                                case 0x0f://Preset Multiple Coils (0X) References
                                case 0x10://Preset Multiple Registers (4X) References
                                    // Write replies are unit, function and four echo bytes: 6
                                    // bytes after the header.
                                    recPktLen = 6;
                                    break;
                                case 0x46:
                                    recPktLen = -1;
                                    break;
                            }
                            recCnt = recIndex;
                            // A read shorter than the expected frame goes round again for more.
                            // Its bytes are already appended in recBuf.
                            if (recPktLen > 0 && recPktLen + hLength != byteCnt)
                                continue;
                            else
                            {
                                Var.lockUI = false;
                                return (Int16)(Exception.Success);
                            }

                        }
                        else
                        {
                            failedCnt++;
                            Var.lockUI = false;
                            return (int)Exception.ReadError;
                        }
                    }
                }
                catch (System.IO.IOException exp)
                {
                    if (quit == false)
                    {
                        if (doModel)
                            EventCenter.Raise("Exception to TCP data " + exp.Message, "Read TCP bytes Error");
                        else
                            EventCenter.OnIORase(this, "Exception to TCP data " + exp.Message, "Read TCP bytes Error");
                    }
                    System.Threading.Thread.Sleep(3000);
                    // After a socket error the connection is rebuilt, so the next command does not
                    // use the broken stream.
                    CloseTCP();
                    OpenTCP();
                    recCnt = 0;
                    Var.lockUI = false;
                    return (int)Exception.ReadError;
                }
            }
            wT = (Int16)(tmTimer.GetTicks() - currentTS);//If reorganizeList, then during the reorganizing time, timer updating will has a continuous period
            recCnt = recIndex;
            Var.lockUI = false;
            return status;//Timeout
        }
        public Int16 ReadASCII(Byte[] sendBuf, ref Int16 recCnt, Byte[] recBuf, ref Int16 wT)
        {
            HiPerfTimer tmTimer = new HiPerfTimer();
            double currentTS = 0, startTS = 0;
            Int16 recIndex = 0;
            Int16 status = (short)Var.ErrorCode.Timeout;
            int recv;
            String sendPackage = string.Empty;

            if (useInterface == 0)//uart
            {
                recIndex = 0;
                recBuf[0] = 0x00;
                currentTS = tmTimer.GetTicks();
                startTS = tmTimer.GetTicks();
                if (uartPort != null && useInterface == 0)
                {
                    Byte[] dataBuf = new byte[1024];
                    while ((startTS - currentTS) <= useTimeout)
                    {
                        int recByteCnt = 0;
                        try
                        {
                            if (uartPort.IsOpen)
                            {
                                startTS = tmTimer.GetTicks();
                                recByteCnt = uartPort.BytesToRead;

                                Byte[] dataBuf2 = new byte[recByteCnt];
                                String packetInside = string.Empty;
                                
                                if (recByteCnt > 0)
                                {
                                    failedCnt = 0;
                                    if (uartPort.IsOpen)
                                    {
                                        uartPort.Read(dataBuf2, 0, recByteCnt);
                                    }
                                    else
                                    {
                                        Var.lockUI = false;
                                        return (int)Exception.InitError;
                                    }
                                    for (int j = 0; j < dataBuf2.Length; j++)
                                    {
                                        // Zero bytes are ignored so padding or noise between
                                        // frames does not break the ASCII frame.
                                        if (dataBuf2[j] != 0x00)//The modules both DCON and Modbus all use this to join together.
                                        {
                                            if (recIndex >= dataBuf.Length || recIndex >= recBuf.Length)
                                            {
                                                Var.lockUI = false;
                                                return (int)Var.ErrorCode.StringError;
                                            }
                                            dataBuf[recIndex] = dataBuf2[j];
                                            if (dataBuf2[j] == 0x0A)
                                            {//LF
                                                // LF ends the frame. recCnt drops the CR before it,
                                                // so ':' plus hex plus LRC is copied out.
                                                recCnt = (Int16)(recIndex - 1);
                                                for (int j1 = 0; j1 < recCnt; j1++)
                                                {
                                                    recBuf[j1] = dataBuf[j1];
                                                }
                                                recIndex = 0;
                                                wT = (Int16)(tmTimer.GetTicks() - currentTS);
                                                // Every valid Modbus ASCII frame starts with ':'
                                                // (0x3A).
                                                if (recBuf[0] != 0x3A)
                                                {
                                                    Var.lockUI = false;
                                                    return (int)Exception.CommandError;

                                                }
                                                Var.lockUI = false;
                                                return (int)Var.ErrorCode.Success;
                                            }
                                            else
                                            {
                                                // A first character other than ':' ends the read at
                                                // once instead of waiting for LF.
                                                if (dataBuf[0] != 0x3A)
                                                {
                                                    dataBuf[0] = 0x00;
                                                    recIndex = 0;
                                                    wT = (Int16)(tmTimer.GetTicks() - currentTS);
                                                    Var.lockUI = false;
                                                    return (int)Exception.CommandError;
                                                }
                                                recIndex++;
                                            }
                                        }
                                    }
                                }
                                startTS = tmTimer.GetTicks();
                            }
                            else
                            {
                                break;
                            }
                        }
                        catch (System.IO.IOException exp)
                        {
                            if (quit == false)
                            {
                                if (doModel)
                                    EventCenter.Raise("Exception to Read Comport data " + exp.Message, "Read Comport read bytes Error");
                                else
                                    EventCenter.OnIORase(this, "Exception to Read Comport data " + exp.Message, "Read Comport read bytes Error");
                            }

                        }
                    }
                    failedCnt++;
                    wT = (Int16)(tmTimer.GetTicks() - currentTS);//If reorganizeList, then during the reorganizing time, timer updating will has a continuous period
                    Var.lockUI = false;
                    return (Int16)Var.ErrorCode.Timeout;
                }
                else
                {
                    Var.lockUI = false;
                    return (Int16)(Var.ErrorCode.Timeout);
                }
            }
            else if (useInterface == 1)//Ethernet
            {//Ethernet Modbus ASCII format starts with colon and ends with LF, so we need to define the same meaning of string length.
                while ((startTS - currentTS) <= useTimeout)
                {
                    startTS = tmTimer.GetTicks();
                    int recByteCnt = 0;
                    try
                    {
                        if (netStream.CanRead)
                        {
                            Byte[] dataBuf = new byte[256];
                            String packetInside = string.Empty;
                    
                            recByteCnt = netStream.Read(dataBuf, 0, 200);
                            if (recByteCnt > 0)
                            {
                                failedCnt = 0;
                                for (int j = 0; j < recByteCnt; j++)
                                {
                                    if (recIndex >= recBuf.Length)
                                    {
                                        Var.lockUI = false;
                                        return (int)Var.ErrorCode.StringError;
                                    }
                                    recBuf[recIndex] = dataBuf[j];
                                    // Over Ethernet LF ends the frame as well. Here recCnt still
                                    // counts the CR, unlike the serial path.
                                    if (dataBuf[j] == 0x0A)
                                    {
                                        recCnt = recIndex;
                                        recBuf[recIndex] = 0x00;
                                        wT = (Int16)(tmTimer.GetTicks() - currentTS);
                                        if (recBuf[0] != 0x3A)
                                        {
                                            Var.lockUI = false;
                                            return (int)Exception.CommandError;

                                        }
                                        Var.lockUI = false;
                                        return (int)Var.ErrorCode.Success;
                                    }
                                    recIndex++;
                                }
                            }
                            else
                            {
                                failedCnt++;
                                Var.lockUI = false;
                                return (int)Exception.ReadError;
                            }
                        }
                    }
                    catch (System.IO.IOException exp)
                    {
                        if (quit == false)
                        {
                            if (doModel)
                                EventCenter.Raise("Exception to TCP data " + exp.Message, "Read TCP bytes Error");
                            else
                                EventCenter.OnIORase(this, "Exception to TCP data " + exp.Message, "Read TCP bytes Error");
                        }
                        System.Threading.Thread.Sleep(3000);
                        recCnt = 0;
                        Var.lockUI = false;
                        return (int)Exception.ReadError;
                    }
                }
                wT = (Int16)(tmTimer.GetTicks() - currentTS);//If reorganizeList, then during the reorganizing time, timer updating will has a continuous period
                recCnt = recIndex;
                Var.lockUI = false;
                return (int)Var.ErrorCode.Timeout;//Timeout
            }
            Var.lockUI = false;
            return (short)Var.ErrorCode.Timeout;
        }

        public byte[] GetTCPCommunicationPara(ref String cmd)
        {
            byte[] commByte = new byte[8];
            // Parameter string "S:" + port as 2 hex digits + protocol + baud index in hex + parity
            // index. Port 1, DCON, baud index 6 and parity 0 give "S:01060".
            cmd = "S:" + String.Format("{0:X2}{1}{2:X}{3}", usePort, useProtocol, useBaudrate, parityIndex);
            commByte = Var.Str2AscArr(cmd);
            return commByte;
        }
        public Int16 ChangeFormat(Byte databit, Byte parity, Byte stopbit)
        {
            try
            {
                if (uartPort != null)
                {
                    // The parity replacement byte is set to 'F' before the format changes, so
                    // bytes with parity errors arrive as 'F' rather than being dropped.
                    try { uartPort.ParityReplace = (byte)('F'); } catch (NotImplementedException) { } // to fill the first byte missing appearance (Mono's SerialPort has no ParityReplace)
                    uartPort.DataBits = (int)databit;
                    // Stop-bit values other than 1 and 2 fall back to one stop bit. 1.5 stop bits
                    // (value 1 in useStopBit's own table) is never selected here.
                    if (stopbit == 1)
                    {
                        uartPort.StopBits = System.IO.Ports.StopBits.One;
                    }
                    else if (stopbit == 2)
                    {
                        uartPort.StopBits = System.IO.Ports.StopBits.Two;
                    }
                    else
                    {
                        uartPort.StopBits = System.IO.Ports.StopBits.One;
                    }

                    // Here 1 means Odd and 2 means Even, which is the reverse of the comment on
                    // useParity. Any other value gives no parity.
                    if (parity == 0)
                    {
                        uartPort.Parity = System.IO.Ports.Parity.None;
                    }
                    else if (parity == 1)
                    {
                        uartPort.Parity = System.IO.Ports.Parity.Odd;
                    }
                    else if (parity == 2)
                    {
                        uartPort.Parity = System.IO.Ports.Parity.Even;
                    }
                    else
                    {
                        uartPort.Parity = System.IO.Ports.Parity.None;
                    }
                    // The 2 ms pause gives the driver time to apply the new settings before the
                    // next write.
                    System.Threading.Thread.Sleep(2);
                }
            }
            catch (System.IO.IOException exp)
            {
                EventCenter.Raise("Change Data Format of COM" + usePort + "(," + databit + "," + parity + "," + stopbit + ") Error " + exp.Message, "Change communication dataformat failed");
                return (int)Exception.ChangeLocationError;
            }

            return (int)Exception.Success;
        }

        public Int16 ChangeBaudrate(Int32 baudrate)
        {
            try
            {
                if (uartPort != null)
                {
                    // The BaudRate setter applies to an open port directly. IOException from the
                    // driver is reported and returned as ChangePortError.
                    uartPort.BaudRate = baudrate;
                    System.Threading.Thread.Sleep(2);
                }
            }
            catch (System.IO.IOException exp)
            {
                EventCenter.Raise("Exception to change Comport " + usePort + "Baud Rate " + baudrate + " " + exp.Message, "Change baud rate failed");
                return (int)Var.ErrorCode.ChangePortError;
            }
            return (int)Var.ErrorCode.Success;
        }

        #region SORTING ALGORITHM
        /// <summary>
        /// Generic in-place sort helpers kept inside this class. QuickSort uses the middle element
        /// as the pivot and moves two indices toward each other. The pivot is read once before
        /// partitioning, so swaps never change the value being compared against.
        /// </summary>
        public static class Helper
        {
            public static void QuickSort<T>(ref T[] array, int left, int right) where T : IComparable<T>
            {
                int i = left, j = right;
                // For left=0 and right=9 the pivot is array[4]. Integer division rounds down, so
                // with two elements the pivot is always the left one.
                T x = array[(left + right) / 2];
                while (i <= j)
                {
                    while (array[i].CompareTo(x) < 0) { ++i; }
                    while (array[j].CompareTo(x) > 0) { --j; }
                    // The post-increment and post-decrement step past both swapped cells. This
                    // keeps the loop going when both values equal the pivot; without it, equal
                    // keys would loop forever.
                    if (i <= j) { Swap(ref array[i++], ref array[j--]); }
                }
                // Each side is recursed into only when it holds two or more elements, which is
                // what ends the recursion.
                if (j > left) { QuickSort(ref array, left, j); }
                if (i < right) { QuickSort(ref array, i, right); }
            } // QuickSort
            public static void Swap<T>(ref T a, ref T b)
            {
                T temp = a;
                a = b;
                b = temp;
            }
        } // Helper
        #endregion
    }
}
