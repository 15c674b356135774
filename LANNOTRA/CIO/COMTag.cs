using System;
using System.Collections.Generic;
using System.Collections;
using System.IO.Ports;


namespace LANNOTRA
{
    /// <summary>
    /// A Data Container to restore debug commands relative data, this class is single to a debug command.
    /// </summary>
    public partial class CmdDebug
    {
          
        /// <summary>
        /// Represent the command register name, it is shown in Debug Pool, and assign to the debug responsed message.
        /// Read macro declaration of "CmdList.xml" to get this value, when run the XML debug command.
        /// </summary>
        public string logName;
        /// <summary>
        /// The name of the debug command, the same name but the different "logName" in Debug Pool, due to the same command description
        /// but the response message is different
        /// </summary>
        public string cmdName;
        /// <summary>
        /// Set command string end charater type, charater define as below,use Modbus always need to set "none" type
        /// <para>CR = 0x0D</para>
        /// <para>LF = 0x0A</para> 
        /// <para>CRLF = 0x0D0A</para>
        /// <para>LFCR = 0x0A0D</para>
        /// <para>All = 0x0DL0A</para>
        /// <para>None = 0x00</para>
        /// </summary>
        public short endCharMode;
     
        /// <summary>
        /// Determine command's data type.
        /// <para>0 = DCON Ascii data type 0x100 = DCON Extend ASCII, for I8K,I87K only (transparent sending)</para>
        /// <para>1 = MODBUS data type with CR+LF is at the end of string.</para>
        /// <para>10 = Get MOD-BUS data type command using for current version</para> 
        /// <para>30 = Set MOD-BUS data type command using for current version</para>
        /// <para>other = binary data type</para>
        /// <para>0xf0 = DCON input just DCON protocol 3f</para>
        /// <para>0xf1=MODBUS input RTU protocol 0301000100011db9</para>
        /// <para>Use 0xf0 and 0xf1 with caution</para>
        /// </summary>
       
        public short cmdType;
        /// <summary>
        /// DCON commands may need to send out initial characters, set the value to control repectively
        /// </summary>
        public bool needINIT;
        /// <summary>
        /// The value copy from cmdStruct.cmd and represent the string sent out. but has some changed,
        /// such as the initial and end characters are replaced by proper firmware settings.
        /// </summary>
        public string cmd;
 
        /// <summary>
        /// The return string  value from the console
        /// </summary>
		public string rec;
        /// <summary>
        /// This value copy from cmdStruct.cmd, and the value always be changed by user. just represent
        /// the string sent out before parser checks the messy characters.
        /// When use RS232/485, the value will always with checksum if checksum enabled.
        /// </summary>
        public string originalCmd;
   
        /// <summary>
        /// When cmdTyp is 1 or 2, read/out command string from XML is "Normal" string, the value saves the "Normal" string under this condition
        /// When cmdTyp is 0 or 10 or 0x100 and use RS232/485, the value saves the repaired string with prefix and checksum
        /// When cmdTyp is 0 or 10 or 0x100 and use USART & VxBoard, the value saves the repaired string with prefix
        /// Return message from the console when cmdType = 0,1,2
        /// ASCII charaters follow by \r,\n in VB always don't display,use this value to retain the strings for reference
        /// </summary>
        public string asciiRec;
  
        /// <summary>
        /// When cmdTyp is 1 or 2, read/out command string from XML is "binary" string, the value saves the "binary" string under this condition
        /// </summary>
        public byte[] sbuf;
        public byte[] rbuf;
        public short sendLen;
        public short recLen;
        public double startT;
        public double wT;
        public bool latched;
        public bool byPassMode;
        public string binaryRec;
        public bool enableService;
        public bool useSharedMemory;
        public UseDataType dataType;
        public RegType registerType;
        public ushort refAddress;
        public ushort dataSize;
        public short registerCount;
        public short useTypeCode;
        public bool useDataFormat;

        public long preSendTicks;
        public long sendInterval;
        public short responseTime;

        public List<SharedReg> memRegList;

        public string endChar = "CR";
    
        /// <summary>
        /// Only the strings set here start empty. sbuf, rbuf and memRegList stay null, endCharMode
        /// and dataType stay zero, and endChar keeps "CR" from its initializer. logName stays empty
        /// until GetModReg or GetDCONReg fills it.
        /// </summary>
        public CmdDebug( string name)
        {
            cmdName = name;
            logName = string.Empty; ;
            cmd = string.Empty;
            rec = string.Empty;
            asciiRec = string.Empty;
            originalCmd = string.Empty;
            cmdType = 0;
          
            preSendTicks = 0;
            sendInterval = 0;
            responseTime = 0;

            useSharedMemory = false;
            binaryRec = string.Empty;
           
        }
      

        public void Reset()
        {

        }
    }
    /// <summary>
    /// This class is for structre the SendCommand() isonable of function call, so that one call will always finish close and open
    /// </summary>
    public class ServiceCmd
    {
        /// <summary>
        /// Every field starts at zero, false or null, so the command strings and MemoyRegList must
        /// be assigned before they are read.
        /// </summary>
        public ServiceCmd()
        {
        }
        public short searchIndex;

        public long sendTime;
        public long recTime;
        public long interval;
        public short slotIndex;
        public short netAddress;
        public short useProtocol;
        public short serviceIndex;
        public short serviceType;
        public string writeCmd;
        public string writeRec;

        public short writeRegType;
		public short writeRegOffset;
        public short writeRegCount;
        public short writeRegDataSize;
        public short writeTypeCode;
        public byte writeStatus;

        public string readCmd;
        public string readRec;
        public short readRegType;
        public short readRegOffset;
        public short readRegDataSize;
        public short readRegCount;
        public short readTypeCode;
        public byte readStatus;



        
		public uint updateInterval;
        public short recLen;

        public short cmdPort;
        public short timeOut;
        public short useCheckSum;
        public short retryCount;
        public bool serviceLock;
        public bool ifForceCmd;
        public uint lastUpdateTime;

        public string serviceCmd;
        public string response;
        public byte serviceStatus;//0 run 1 success 2 fail
        
        public List<SharedReg> MemoyRegList;
    }
    public class CmdStruct : CollectionBase
    {
        /// <summary>
        /// Returns the new count, not the index, so the added item sits at the returned value minus
        /// one. For example, adding to an empty list returns 1 and the item is at index 0.
        /// </summary>
        public int Add(ServiceCmd pI)
        {
            this.List.Add(pI);
            return this.Count;
        }
        /// <summary>
        /// 刪除指定Index 的 Parameter
        /// </summary>
        /// <param name="index">索引值</param>
        /// <returns>回傳最後索引值</returns>
        public int RemoveAt(int index)
        {
            // An index at or past Count returns -1 instead of throwing, but a negative index
            // reaches List.RemoveAt and throws ArgumentOutOfRangeException. This method hides
            // CollectionBase.RemoveAt rather than overriding it. A call through a CollectionBase
            // reference therefore gets the base version, which throws for every invalid index and
            // returns nothing.
            if (index >= this.Count)
                return -1;
            this.List.RemoveAt(index);
            return this.Count;
        }
        public ServiceCmd this[int index]
        {
            get { return (ServiceCmd)this.List[index]; }
            set { this.List[index] = value; }
        }
    }
    public class ModbusReg
    {//Modbus and DCON message
        public string cmdName = string.Empty;
        public string cmd = string.Empty;
        public string rec = string.Empty;
        public string recStatus = "-";
        public ushort funCode;
        public ushort subCode;
        public ushort refAddr = 0xffff;
        public ushort offset = 1;
        public bool hasRecorded;
        public bool hasFile;
        public bool hasDefined;
    }
    public class ModbusCmdPool : CollectionBase
    {
        public bool hasFile;
        public bool hasLoaded;
        /// <summary>
        /// Names are compared with ordinal, case-sensitive equality. A duplicate is not added: the
        /// existing entry is flagged hasRecorded and pI is discarded, so its cmd and rec are lost.
        /// The returned count is then unchanged, which is the only sign to the caller that nothing
        /// was added.
        /// </summary>
        public int Add(ModbusReg pI)
        {
            bool match = false;
            foreach (ModbusReg mod in List)
            {
                if (pI.cmdName == mod.cmdName)
                {
                    mod.hasRecorded = true;
                    match = true;
                    break;
                }
            }
            if (!match)
                this.List.Add(pI);
            return this.Count;
        }
        /// <summary>
        /// 刪除指定Index 的 Parameter
        /// </summary>
        /// <param name="index">索引值</param>
        /// <returns>回傳最後索引值</returns>
        public int RemoveAt(int index)
        {
            if (index >= this.Count)
                return -1;
            this.List.RemoveAt(index);
            return this.Count;
        }
        /// <summary>
        /// Besides the lookup, this overwrites p.logName from cmdType: 10 or 100 gives GET_, 1 or
        /// 11 gives SET_, 2 gives OUTPUT_, 20 gives CLEAR_ and -1 gives READ_. For example, cmdName
        /// "DI" with cmdType 11 becomes "SET_DI". Any other cmdType leaves logName as it was, so
        /// the lookup uses the previous or empty name.
        /// </summary>
        public ModbusReg GetModReg(CmdDebug p)
        {
            bool match = false;
            ModbusReg tmpReg = new ModbusReg();
            // An empty pool skips both the renaming and the lookup, so p.logName is left untouched
            // and a blank ModbusReg with an empty cmdName is returned.
            if (this.Count > 0)
            {
                switch (p.cmdType)
                { 
                    case 10:
                    case 100:
                        p.logName = "GET_" + p.cmdName;
                        break;

                    case 1:
                    case 11:
                        p.logName = "SET_" + p.cmdName;
                        break;

                    case 2:
                        p.logName = "OUTPUT_" + p.cmdName;
                        break;

                    case 20:
                        p.logName = "CLEAR_" + p.cmdName;
                        break;

                    case -1:
                        p.logName = "READ_" + p.cmdName;
                        break;

                }
                // A match returns the pool's own entry, so changes the caller makes to it persist
                // in the pool.
                foreach (ModbusReg mod in List)
                {
                    if (p.logName == mod.cmdName)
                    {
                        match = true;
                        tmpReg = mod;
                        break;
                    }
                }
                // A miss returns a new entry named after logName that is not added to the pool;
                // the caller must call Add to keep it. The result is therefore never null.
                if (!match)
                {
                    tmpReg.cmdName = p.logName;
                }
            }
            
            return tmpReg;
        }
    }
    public class DCONReg
    {
        public string cmdName = string.Empty;
        public string cmd = string.Empty;
        public string rec = string.Empty;
        public string recStatus = "-";
        public string offlineSetCmd = string.Empty;
        public string offlineGrade = "F";
        public bool hasRecorded;
        public bool hasFile;
        public bool hasDefined;
    }
    public class DCONCmdPool : CollectionBase
    {
        public bool hasFile;
        public bool hasLoaded;
        /// <summary>
        /// Same duplicate rule as ModbusCmdPool.Add: a matching cmdName flags the existing entry
        /// hasRecorded and discards pI.
        /// </summary>
        public int Add(DCONReg pI)
        {
            bool match = false;
            foreach (DCONReg dcon in List)
            {
                if (pI.cmdName == dcon.cmdName)
                {
                    dcon.hasRecorded = true;
                    match = true;
                    break;
                }
            }
            if (!match)
                this.List.Add(pI);
            return this.Count;
        }
        /// <summary>
        /// 刪除指定Index 的 Parameter
        /// </summary>
        /// <param name="index">索引值</param>
        /// <returns>回傳最後索引值</returns>
        public int RemoveAt(int index)
        {
            // Same bounds rule, and the same hiding of CollectionBase.RemoveAt, as
            // CmdStruct.RemoveAt.
            if (index >= this.Count)
                return -1;
            this.List.RemoveAt(index);
            return this.Count;
        }
        public DCONReg this[int index]
        {
            get { return (DCONReg)this.List[index]; }
            set { this.List[index] = value; }
        }
        /// <summary>
        /// Mirrors GetModReg, with the same cmdType prefixes, the same side effect on p.logName and
        /// the same empty-pool and no-match results. Keep the two switches in step when a command
        /// type is added.
        /// </summary>
        public DCONReg GetDCONReg(CmdDebug p)
        {
            bool match = false;
            DCONReg tmpReg = new DCONReg();
            if (this.Count > 0)
            {
                switch (p.cmdType)
                { 
                    case 10:
                    case 100:
                        p.logName = "GET_" + p.cmdName;
                        break;

                    case 1:
                    case 11:
                        p.logName = "SET_" + p.cmdName;
                        break;

                    case 2:
                        p.logName = "OUTPUT_" + p.cmdName;
                        break;

                    case 20:
                        p.logName = "CLEAR_" + p.cmdName;
                        break;

                    case -1:
                        p.logName = "READ_" + p.cmdName;
                        break;
                }
                foreach (DCONReg dcon in List)
                {
                    if (p.logName == dcon.cmdName)
                    {
                        match = true;
                        tmpReg = dcon;
                        break;
                    }
                }
                if (!match)
                {
                    tmpReg.cmdName = p.logName;
                }
            }

            return tmpReg;
        }
    }
    /// <summary>
    /// This class restore the options that are used to connected to I/O module or Searching I/O
    /// </summary>
    public class SearchComportOption
    {
        /// <summary>
        /// The baudrate list already exists here because field initializers run before the
        /// constructor body. It holds baud-rate codes rather than bit rates and is seeded with two
        /// entries, 10 then 6, so a caller wanting one rate must clear it first.
        /// </summary>
        public SearchComportOption()
        {
            activated = false;
            portNumber = 1;
            pacName = string.Empty;
            ipAddr = string.Empty;
            startAddress = 00;
            endAddress = 255;
            useTimeout = 300;
            noChecksum = true;
            needChecksum = false;
            useDCON = true;
            useRTU = true;
            useASCII = false;
            useN81 = true;
            useN82 = false;
            useEven = false;
            useOdd = false;
            baudrate.Add(10);
            baudrate.Add(6);//預設為9600
            needRUAddrMode = false;//IIoT Module.
            needLoadIOConfig = false;//IIoT Module.

        }
        public short portNumber;
        public short useInterface;
        public string pacName;
        public string ipAddr;
        public bool activated;

        public short startAddress;
        public short endAddress;
        public short useTimeout;
        public bool noChecksum;
        public bool needChecksum;

        public bool useDCON;
        public bool useRTU;
        public bool useASCII;
        public bool useN81;
        public bool useN82;
        public bool useEven;
        public bool useOdd;
        public bool needRUAddrMode;
        public bool needLoadIOConfig;
        public List<short> baudrate = new List<short>();
    }
    /// <summary>
    /// This class restore the dataBlock for UDP search, include 
    /// the adapter's Description,MAC address and the IP address
    /// </summary>
    public class UDPInterface
    {

        public UDPInterface(string adapter, string macAddress, string ipAddress)
        {
            AdapterName = adapter;
            MAC = macAddress;
            IP = ipAddress;
        }
        public string AdapterName;
        public string MAC;
        public string IP;
    }
    /// <summary>
    /// This class is to be embeded into PAC library(cPac.cs), this class and "cPac.cs" was restrcted together.
    /// One "pac" always connect to only one "client", and "pac" always responsing the request from "client" during
    /// I/O is running, so the critical data in "pac" need to restore in this class
    /// </summary>
    public class ClientInterface : CollectionBase
    {
        /// <summary>
        /// The serial port is kept only when intface is below 1. For any other interface _IOPort
        /// stays null even if serial is passed, so non-serial clients must not use it.
        /// </summary>
        public ClientInterface(short intface, int portNo, SerialPort serial)
        {
            interfaceType = intface;
            portIndex = portNo;
            if (intface < 1)
            {
                _IOPort = serial;
            }

        }
        public int currentBaudRate = 115200;
        public byte currentDataBit = 8;
        public byte currentParity;
        public byte currentStopBit = 1;
        public short interfaceType;
        public int portIndex;

        public bool connectedState;
        public SerialPort _IOPort = null;
        /// <summary>
        /// Each client gets its own option object, so changing one client's search options does not
        /// affect another.
        /// </summary>
        public SearchComportOption sOption = new SearchComportOption();

        public int Add(CIO pI)
        {
            this.List.Add(pI);
            return this.Count;
        }

        public int RemoveAt(int index)
        {
            if (index >= this.Count)
                return -1;
            this.List.RemoveAt(index);
            return this.Count;
        }

        public CIO this[int index]
        {
            get { return (CIO)this.List[index]; }
            set { this.List[index] = value; }
        }

    }
    public class RegPair : IComparable<RegPair>
    {
        public string Key { get; set; }
        public int Val { get; set; }
        public ModbusReg mod;
        /// <summary>
        /// Ordering uses Val only; Key and mod are ignored. Two pairs with equal Val therefore
        /// compare as equal, and List.Sort may leave them in any order. A null argument sorts
        /// before every pair.
        /// </summary>
        public int CompareTo(RegPair comparePart)
        {
            // A null value means that this object is greater.
            if (comparePart == null)
                return 1;
            else
                return this.Val.CompareTo(comparePart.Val);
        }
    }
    /// <summary>
    /// Used  to configure I/O modules (even AI or AO), so that the input changes will support to trigger outside events
    /// </summary>
    public class alarmWPoint
    {
        /// <summary>
        /// Lo point of AI/AO channel
        /// </summary>
        public int lo = -1;
        /// <summary>
        /// Hi point of AI/AO channel
        /// </summary>
        public int  hi = -1;
        /// <summary>
        /// Watch point type, refer to ControlLib.CtrlStd.CtrlPoint
        /// </summary>
        public short wPoint = -1;
    }
    /// <summary>
    /// This class store the structure of a specific I/O module, include module name, module capability and setting infomation etc.
    /// </summary>
    public partial class IOStruct : CollectionBase
    {
     //this class can be initial in constructor by "CmdMgr.loadCmdLib"

        public string ID = string.Empty; 
        public short slotCount;
        /// <summary>
        /// slotStatus and the channel pattern arrays are null until assigned; only alarmDotPoint
        /// and dioConfig are allocated by their initializers.
        /// </summary>
        public short[] slotStatus;
        public bool autoConfig;
        public string Aliases = string.Empty;

        public string reName = string.Empty;
        public string Firmware;
        public bool hasHardwareConfig;
        public string ParentFirmware;

        public short supportedProtocol;
        public short serviceCnt;
        public short diCh;
        public short diCntDataSize;
        public short doCh;
        public short aiCh;
        public short aiDataSize;
        public short aoCh;
        public short cfCh;//Count Frequency Channel
        public short cfDataSize;
        public short pwmCh;
        

        public DOPattern doPattern;
        public PIChPattern[] piPattern;
        public AIChPattern[] aiPattern;
        public AOChPattern[] aoPattern;

        /// <summary>
        /// The array has 32 slots, but every element is null until an alarmWPoint is created for
        /// it.
        /// </summary>
        public alarmWPoint[] alarmDotPoint = new alarmWPoint[32];
        public bool hasWDT;
        public bool wdtEnable;
        public bool wdtOverwrite;
        /// <summary>
        /// 0xff is stored here as the float 255.0.
        /// </summary>
        public float wdtTimeout = 0xff;
        public short moduleType = -1;//Used by I8017

        public int hVersion;
        public short useDataFormat;
        public bool     ru87K;
        public bool     dconMCU;
        public bool     remote8K;
        public short specialVer;
        public short defaultDIActive;
        public bool hasDIFilter;
        public int diFilterVer;
        public bool hasDIActive;
        public bool support32BitDICounter;
        public bool supportRU;
        public byte[] dioConfig = new byte[8];

        #region For Subsidiary COM Port Setup
        public bool subCOMFlag = false;
        /// <summary>
        /// subCOMIndex starts at -1 together with subCOMFlag false while no subsidiary COM port is
        /// set up.
        /// </summary>
        public int subCOMIndex = -1;

        #endregion
        public int configHVer;
        public CmdStruct cmdList = new CmdStruct();

        public string errID = string.Empty;
        //DLL
        public string ioDescr = string.Empty;
        public string moduleDLL = string.Empty;
        public string moduleNameSpace = string.Empty;
        public string moduleClass = string.Empty;

        public string configFirmware= string.Empty;

        public string searchedIDResult = string.Empty;
    }
   
}
