/*
 * Manages one device port, a serial COM port or a TCP link, and searches it for I/O modules.
 * LoadSearchOption, called from the constructors and from SaveSearchOption, reads the port's
 * section of a shared INI file into sOption and expands it into sObjList, one entry per address,
 * baud code, protocol, checksum and data format. StartSearch rebuilds that list, opens a serial
 * port and runs Searching on a worker thread, which passes each unsearched entry to
 * SetSearchFormat. Answering devices go through AddIOToSearchPort into searchIOList, and carriers
 * are expanded per slot or sub-port. searchFlag and each entry's searched flag are shared between
 * the worker and StopSearch.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.IO.Ports;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.IO;
using System.Reflection;

namespace LANNOTRA
{
  /// <summary>
  /// Holds the state of one port: either the serial handle or the TCP client and stream, the search
  /// options, the list of combinations to try and the modules found. CommInterface tells which of
  /// the two handle sets is in use, and almost every branch that differs between serial and TCP
  /// tests it. Most fields are public.
  /// </summary>
  public class ClientPort
  {
      /// <summary>
      /// Created by the TCP constructor and replaced with a new instance by CloseTCP, so that
      /// OpenTCP can connect again after a close. The serial constructor never sets it, so on a
      /// serial port it stays null.
      /// </summary>
      public TcpClient tcpClient;
      /// <summary>
      /// Set only by a successful OpenTCP. ExitTCPCOM, AssignTCPBackplaneCOM, AssignTCPXVCOM and
      /// CloseTCP all use it directly, so OpenTCP must have succeeded before any of them is called.
      /// </summary>
      public NetworkStream netStream;   
      public bool isRemotePac = false;
      public bool enableSharedService = false;
      public int CommInterface = 0; // 0 is comport, 1 is tcp
      public List<tcpCOMObject> tcpCOMList = new List<tcpCOMObject>();
      public string IP = string.Empty;
      /// <summary>
      /// The TCP constructor derives the display number portNum from this value by subtracting
      /// 10000.
      /// </summary>
      public Int16 tcpPort = 0;
      public string remotePAC = string.Empty;      
      /// <summary>
      /// Filled from the StartSlot key by LoadPacDetail and sent as two hex digits in the backplane
      /// assign command.
      /// </summary>
      public Int16 pacStartSlot = 0;
      /// <summary>
      /// Filled from the EndSlot key by LoadPacDetail and sent as the last two hex digits of the
      /// backplane assign command.
      /// </summary>
      public Int16 pacEndSlot = 0;
      /// <summary>
      /// Both opens set this to 1. updateFileToIO talks to a device only when it is 1, and so does
      /// the operateMode 1 path of AddIOToSearchPort.
      /// </summary>
      public int existState = 0xff;//0xff,undefine  0:not exist 1:exist
      /// <summary>
      /// Platform error code captured after a failed open. Open() resets it to 0 after a successful
      /// open.
      /// </summary>
      public int lastError = 0;
      /// <summary>
      /// Message of the last exception caught by Open(). It is cleared on a successful open.
      /// </summary>
      public string errStr = "";
      /// <summary>
      /// Modules found by the current search, in the order they were found. StartSearch clears it
      /// just before the worker starts, and each module's searchedIndex equals its position here.
      /// </summary>
      public List<CIO> searchIOList = new List<CIO>();
      /// <summary>
      /// Every combination to be tried, rebuilt by InitSearchObject. The searched flag on each
      /// entry is read by the loop in Searching. SetSearchFormat also sets it for N81 neighbours
      /// and carrier slots, and StopSearch resets it.
      /// </summary>
      private List<SearchObject> sObjList = new List<SearchObject>();
      /// <summary>
      /// Search options for this port. LoadSearchOption, LoadXVOptions and LoadBackplaneOptions
      /// fill it, and SaveSearchOption writes it back to the INI file.
      /// </summary>
      public SearchComportOption sOption = new SearchComportOption();
      /// <summary>
      /// One INI file shared by every port. Each port reads and writes the section named COM plus
      /// its portNum, and InitSearchObject also writes the CURRENT section here.
      /// </summary>
      private string sOptionPath = Platform.GetAppPath() + "\\search\\searchConfig.ini";
      /// <summary>
      /// True while a search runs. StartSearch sets it. StopSearch clears it, and SetSearchFormat
      /// clears it after some carrier units. Searching checks it before and after each probe.
      /// </summary>
      public bool searchFlag = false;
      public bool opened = false;
      public bool beUsed = false;
      public bool backplaneCom = false;
      public bool xvCom = false;
      public bool validPort = true;
      /// <summary>
      /// When true, ShowSearchObj writes one log line per combination.
      /// </summary>
      public bool debugMode = false;
      /// <summary>
      /// Created only by the serial constructor, so on a TCP port it is null. Open, Close,
      /// ChangeFormat and ChangeBaudrate all act on it.
      /// </summary>
      public SerialPort uartPort;      
      public bool waitScanStop = false;
      public bool scanStoped = false;
      private bool readFlag = false;
      private Thread readThread;
      private bool canReadData = false;
      private ManualResetEvent oSignalEvent = new ManualResetEvent(false);
      /// <summary>
      /// Worker that runs Searching. StartSearch sets it. Searching sets it back to null when it
      /// ends, and so does StopSearch, which uses it to tell whether a search was running.
      /// </summary>
      private Thread SearchThread;
        /// <summary>
        /// Also names the INI section COM&lt;portNum&gt; and, on serial ports, the COM port name.
        /// </summary>
        public Int16 portNum;//display port number
    
        /// <summary>
        /// Initializes a new instance of the <see cref="ClientPort"/> class.
        /// </summary>
        /// <param name="port">The port number: 1..256</param>
        public ClientPort(Int16 port)
        {
            // Serial constructor. It creates the search folder, then looks the port up in
            // ClientPool to learn whether it is a backplane or XV port, because LoadSearchOption
            // picks fixed settings from those flags.
            Document.TLog("Steps", "ClientPort");
            CommInterface = 0;
            // Makes sure the project folder under the search directory exists before any option
            // file is read or written there.
            FileUtil.MKDir(Platform.GetAppPath() + "\\search\\project");
            portNum = port;
            // A non-null result carries the port's backplane and XV flags. A null result means the
            // pool does not know this port.
            pacCOM foundCOM = ClientPool.GetPacCOM(port);
            if (foundCOM != null)
            {
                backplaneCom = foundCOM.isBackplaneCOM;
                xvCom = foundCOM.xVBoard;
                // Runs only after both flags have been copied, because the options depend on them.
                // It also rebuilds sObjList.
                LoadSearchOption();
                uartPort = new SerialPort();
                // Port names below 10 are plain "COMn". Higher numbers use the device-path form on
                // platforms 1, 2 and 5.
                if (port < 10)
                {
                    uartPort.PortName = "COM" + portNum.ToString();
                }
                else
                {
                    if( (Platform.OSID == 1) || (Platform.OSID == 2) || (Platform.OSID == 5) )
                        uartPort.PortName = "$device//COM" + portNum.ToString();
                    else
                        uartPort.PortName = "COM" + portNum.ToString();
                }
            }
            else
            {
                // Unlike the known-port branch, this branch does not call LoadSearchOption, so
                // sOption keeps its initial values until something loads it.
                uartPort = new SerialPort();
                uartPort.PortName = "COM" + portNum.ToString();
                // Ports that are not known to the pool are registered as plain serial ports
                // covering slots 0 to 256.
                pacCOM newpacCOM = new pacCOM();
                newpacCOM.portName = uartPort.PortName;
                newpacCOM.isBackplaneCOM = false;
                newpacCOM.startSlot = 0;
                newpacCOM.endSlot = 256;
                // The new entry goes into the static list in ClientPool, so every other user of
                // the pool can see it.
                ClientPool.pacPortList.Add(newpacCOM);
            }
        }       
        
        
        /// <summary>
        /// Sets data bits, parity and stop bits on uartPort. Stop bit codes 1 and 2 map to One and
        /// Two. Parity codes 0, 1 and 2 map to None, Odd and Even. Any other code falls back to One
        /// or None. Returns 0, or -3 when the serial port throws an IOException. When uartPort is
        /// null it does nothing and returns 0.
        /// </summary>
        public Int16 ChangeFormat(Byte databit, Byte parity, Byte stopbit)
        {
            try
            {                
                if (uartPort != null)
                {
                    uartPort.ParityReplace = 70;
                    uartPort.DataBits = databit;

                    if (stopbit == 1)
                        uartPort.StopBits = StopBits.One;
                    else if (stopbit == 2)
                        uartPort.StopBits = StopBits.Two;
                    else
                        uartPort.StopBits = StopBits.One;

                    if (parity == 0)
                        uartPort.Parity = Parity.None;
                    else if (parity == 1)
                        uartPort.Parity = Parity.Odd;
                    else if (parity == 2)
                        uartPort.Parity = Parity.Even;
                    else
                        uartPort.Parity = Parity.None;

                    Thread.Sleep(2);
                }                
            }
            catch (IOException IOexcep)
            {
                // The message carries the port number and the three requested values. The caller
                // then gets -3.
                EventCenter.Raise("Change Data Format of COM" + portNum.ToString() + "(," + databit.ToString() + "," + parity.ToString() + "," + stopbit.ToString() + ") Error " + IOexcep.Message , "Change communication dataformat failed");
                return -3;
            }
            return 0;
        }

        /// <summary>
        /// Sets the actual rate, not a baud code, on uartPort. Returns 0, or -3 after an
        /// IOException, which is also reported through EventCenter. When uartPort is null it does
        /// nothing and returns 0.
        /// </summary>
        public Int16 ChangeBaudrate(Int32 baudrate)
        {
            Document.TLog("Steps", "ChangeBaudrate");            
            try
            {
                if (uartPort != null)
                {
                    uartPort.BaudRate = baudrate;                    
                    Thread.Sleep(2);
                }
            }
            catch (IOException IOexcep)
            {
                EventCenter.Raise("Exception to change Comport " + portNum.ToString() + "Baud Rate " + baudrate.ToString() + " " + IOexcep.Message, "Change baud rate failed");
                return -3;
            }
            return 0;
        }        

        /// <summary>
        /// Opens the serial port with the given settings. If the port is already open, nothing
        /// changes and 0 is returned. stopbit and parity are cast straight to the StopBits and
        /// Parity enums, so the codes follow those enums: parity 0 None, 1 Odd, 2 Even, and stop
        /// bit 1 One, 2 Two. Returns -3 after an IOException.
        /// </summary>
        public Int16 Open(Int32 baudrate, Byte databit, Byte parity, Byte stopbit)
        {
            Document.TLog("Steps", "Open baud");
            if (!uartPort.IsOpen)
            {
                // opened and existState are set before the open is attempted. On an IOException,
                // the Close call below clears opened again.
                opened = true;
                existState = 1;
                uartPort.BaudRate = baudrate;
                uartPort.DataBits = databit;
                uartPort.StopBits = (StopBits)stopbit;
                uartPort.Parity = (Parity)parity;

                try
                {                    
                    uartPort.Open();                    
                }
                catch (IOException IOexcep)
                {
                    // The platform error is read first, so the raised event reports the failure of
                    // the open itself and not of the cleanup that follows.
                    lastError = winPlatform.GetLastError();
                    // The buffers are discarded only if the port reports itself open despite the
                    // exception.
                    if (uartPort.IsOpen)
                    {
                        uartPort.DiscardInBuffer();
                        uartPort.DiscardOutBuffer();
                    }
                    EventCenter.Raise("Open COM Port " + uartPort.PortName + " Last Error " + lastError.ToString(), IOexcep.Message);
                    Close(); //if exception, close port                    
                    return -3;
                }
            }
            return 0;
        }

        public Boolean Open()
        {
            // Used by StartSearch and updateFileToIO. It returns true only when this call opened
            // the port. Any exception other than the IOException handled in the four-argument Open
            // is caught below and recorded in errStr.
            Document.TLog("Steps", "Open");
            try
            {
                if (!uartPort.IsOpen)
                {                    
                    // The port is opened at 115200 baud, N81. Calling this while the port is
                    // already open closes it and returns false.
                    Int16 status = Open(115200, 8, 0, 1);                    
                    // Read right after the inner call. It keeps its value only after a failure,
                    // because success resets it to 0 a few lines down.
                    lastError = winPlatform.GetLastError();                    
                    if (status == 0) {                        
                        errStr = "";                        
                        lastError = 0;
                        existState = 1;
                        opened = true;
                    }                                                
                    // False is returned when the inner open failed.
                    return status == 0;
                }
                else
                {
                    uartPort.Close();
                    return false;
                }
            }
            catch (Exception ex)
            {
                // The message is kept for callers. The method reports only false.
                errStr = ex.Message;
                lastError = winPlatform.GetLastError();
                return false;
            }
        } // Open()

        public void Close()
        {
            // Clears opened and closes the serial port. On a TCP port uartPort is null, so nothing
            // happens. Var.uartReading is shared state outside this class and is forced to false
            // here.
            Document.TLog("Steps", "Close");
            if (uartPort != null)
            {
                // The loop runs at most once. It waits 10 ms, then clears the reading flag before
                // closing the port.
                while (Var.uartReading)
                {
                    System.Threading.Thread.Sleep(10);
                    Var.uartReading = false;
                    break;
                }
                opened = false;
                uartPort.Close();                
            }
        } // Close()

        public ClientPort(string ipAdd, Int16 ePort)
        {
            // TCP constructor. It does not connect, which is left to OpenTCP. CommInterface is set
            // to 1 before LoadSearchOption runs, so the TCP branch of the reader is used, and that
            // branch also reads the activated key.
            Document.TLog("Steps", "ClientPort IP");
            IP = ipAdd;
            tcpPort = ePort;
            tcpClient = new TcpClient();
            // The display port number comes from the TCP port minus 10000. For example, TCP port
            // 10003 is shown as port 3.
            portNum = (Int16)(ePort - 10000);
            CommInterface = 1;
            LoadSearchOption();
        }       

        /// <summary>
        /// Connects once. If opened is already true it returns true without touching the socket. A
        /// failed connect surfaces as IOException or SocketException, gives false and leaves opened
        /// false. After a new connection it waits 10 ms before returning true.
        /// </summary>
        public bool OpenTCP()
        {
            Document.TLog("Steps", "OpenTCP");
            if (!opened)
            {
                try
                {
                    // GetStream is taken right after the connect. existState and opened are set
                    // only when both calls succeed.
                    tcpClient.Connect(IP, tcpPort);
                    netStream = tcpClient.GetStream();
                    existState = 1;
                    opened = true;
                }
                catch (IOException IOexcep)
                {
                    return false;
                }
                catch (SocketException)
                {
                    return false;
                }
                System.Threading.Thread.Sleep(10);
            }
            return true;
        }        

        /// <summary>
        /// Reads system\pac\&lt;pac&gt;.ini line by line as key=value pairs and returns the names
        /// listed under RemoteCOM. StartSlot and EndSlot go into pacStartSlot and pacEndSlot.
        /// BackPlane and XVBoard set their out string and flag only when the value contains COM,
        /// and each one clears the other flag, so whichever of the two comes later in the file
        /// wins. The ref strings stay unchanged when a key is missing.
        /// </summary>
        public List<string> LoadPacDetail(String pac, ref String backplanePort, ref String xvPort)
        {
            Document.TLog("Steps", "LoadPacDetail");
            String pacPath = FileUtil.GetAppPath() + "\\" + "system" + "\\" + "pac" + "\\";
            List<string> RemoteModelList = new List<string>();
            RemoteModelList.Clear();

            StreamReader sr = new StreamReader(pacPath + pac + ".ini", Encoding.UTF8);
            while (!sr.EndOfStream)//read pac ini file
            {
                string str = sr.ReadLine();
                // items[0] is the text before the first '=', and items[1] is the text up to the
                // next '='. Keys and values are trimmed before use.
                string[] items = str.Split('=');
                switch (items[0].Trim())
                {
                    case "Model":
                        // The Model value must equal the pac name exactly, after trimming. A
                        // mismatch stops the read and returns null.
                        if (items[1].Trim() != pac)
                        {
                            return null;
                        }
                        break;
                    case "Platform":
                        break;
                    case "BackPlane":
                        if (items[1].Trim().IndexOf("COM") >= 0)
                        {
                            backplanePort = items[1].Trim();
                            backplaneCom = true;
                            xvCom = false;
                        }
                        break;
                    case "XVBoard":
                        if (items[1].Trim().IndexOf("COM") >= 0)
                        {
                            xvPort = items[1].Trim();
                            xvCom = true;
                            backplaneCom = false;
                        }
                        break;
                    case "StartSlot":
                        // A value that is not a number makes Convert.ToInt16 throw out of this
                        // method.
                        pacStartSlot = Convert.ToInt16(items[1].Trim());
                        break;
                    case "EndSlot":
                        pacEndSlot =  Convert.ToInt16(items[1].Trim());
                        break;
                    case "RemoteCOM":
                        // The value is split on commas and each part is trimmed, so "A, B" gives
                        // the entries A and B. An empty value adds one empty string.
                        String[] remoteMod = items[1].Split(',');
                        if (remoteMod.Length > 0)
                        {
                            for (Int32 j = 0; j < remoteMod.Length; j++)
                            {
                                RemoteModelList.Add(remoteMod[j].Trim());
                            }
                        }
                        break;
                }
            }
            sr.Close();
            return RemoteModelList;
        }

        /// <summary>
        /// Sets sOption for an XV board: baud code 10 only and RTU only. The address range is then
        /// read from StartSlot and EndSlot in the pac file, and every other key is ignored. Returns
        /// false on a Model mismatch and true after the whole file is read. Checksum and format
        /// flags are left as they were, and sObjList is not rebuilt here, which StartSearch does
        /// before searching.
        /// </summary>
        public bool LoadXVOptions(String pac)
        {
            Document.TLog("Steps", "LoadXVOptions");
            String pacPath = FileUtil.GetAppPath() + "\\" + "system" + "\\" + "pac" + "\\";            
            sOption.baudrate.Clear();
            sOption.baudrate.Add(10);
            sOption.useASCII = false;
            sOption.useDCON = false;
            sOption.useRTU = true;

            StreamReader sr = new StreamReader(pacPath + pac + ".ini", Encoding.UTF8);
            while (!sr.EndOfStream)//read pac ini file
            {
                string str = sr.ReadLine();
                string[] items = str.Split('=');
                switch (items[0].Trim())
                {
                    case "Model":
                        if (items[1].Trim() != pac)
                        {
                            return false;
                        }
                        break;
                    case "Platform":
                        break;
                    case "BackPlane":
                        break;
                    case "XVCom":
                        break;
                    case "StartSlot":
                        sOption.startAddress = Convert.ToInt16(items[1].Trim());
                        break;
                    case "EndSlot":
                        sOption.endAddress = Convert.ToInt16(items[1].Trim());
                        break;
                    case "RemoteCOM":
                        break;
                }
            }
            sr.Close();
            return true;
        }            

        /// <summary>
        /// Same as LoadXVOptions except that the protocol is set to DCON only. StartSlot and
        /// EndSlot again give the address range. Returns false on a Model mismatch and true
        /// otherwise, and does not rebuild sObjList.
        /// </summary>
        public bool LoadBackplaneOptions(String pac)
        {
            Document.TLog("Steps", "LoadBackplaneOptions");
            String pacPath = FileUtil.GetAppPath() + "\\" +"system" + "\\" + "pac" + "\\";            
            sOption.baudrate.Clear();
            sOption.baudrate.Add(10);
            sOption.useASCII = false;
            sOption.useDCON = true;
            sOption.useRTU = false;

            StreamReader sr = new StreamReader(pacPath + pac + ".ini", Encoding.UTF8);
            while (!sr.EndOfStream)//read pac ini file
            {
                string str = sr.ReadLine();
                string[] items = str.Split('=');
                switch (items[0].Trim())
                {
                    case "Model":
                        if (items[1].Trim() != pac)
                        {
                            return false;
                        }
                        break;
                    case "Platform":
                        break;
                    case "BackPlane":
                        break;
                    case "StartSlot":
                        sOption.startAddress = Convert.ToInt16(items[1].Trim());
                        break;
                    case "EndSlot":
                        sOption.endAddress = Convert.ToInt16(items[1].Trim());
                        break;
                    case "RemoteCOM":
                        break;
                }
            }
            sr.Close();
            return true;
        }        

        /// <summary>
        /// Sends "C:Z" plus a carriage return over the TCP stream, waits 10 ms and reads the reply.
        /// Returns true when the first read of up to 200 bytes contains a carriage return. Returns
        /// false when that read returns nothing, when no carriage return is found, or when the
        /// stream cannot be read.
        /// </summary>
        public bool ExitTCPCOM()
        {
            Document.TLog("Steps", "ExitTCPCOM");
            Byte[] header = new Byte[256];
            Int32 i = 0;
            if (netStream.CanWrite)
            {
                Byte[] bWrite = new Byte[256];
                String check = "C:Z" + "\r";
                bWrite = Var.Str2AscArr(check);
                // The write length is the character count of the command string, four bytes here.
                netStream.Write(bWrite, 0, check.Length);
            }
            //receive using tcp
            System.Threading.Thread.Sleep(10);
            if (netStream.CanRead)
            {
                if (netStream.CanRead)
                {
                    Byte[] readBytes = new byte[256];
                    String readData = string.Empty;
                    Byte[] command = new Byte[256];
                    Int32 BytesRead = 0;
                    // NetworkStream.Read blocks until at least one byte arrives or the connection
                    // closes. A result of 0 means the remote side closed, which gives false.
                    BytesRead = netStream.Read(readBytes, 0, 200);
                    if (BytesRead > 0)
                    {
                        for (Int32 ss = 0; ss < BytesRead; ss++)
                        {
                            // Bytes are copied into header until the first 0x0d. That byte is
                            // replaced with 0 to end the string before returning true.
                            header[i] = readBytes[ss];
                            if (readBytes[ss] == 0x0d)
                            {
                                header[i] = 0;
                                String m = Var.AscArr2Str(header);
                                return true;
                            }
                            i++;
                        }
                    }
                    else
                    {
                        return false;
                    }

                }
            }
            return false;
        } // ExitTCPCOM

        public bool AssignTCPBackplaneCOM(Int32 comNum)
        {
            // Tells the remote side which COM port and slot range to use for backplane access.
            // pacStartSlot and pacEndSlot must already be filled, normally by LoadPacDetail.
            // Searching calls this with portNum before it probes a TCP backplane port.
            Document.TLog("Steps", "AssignTCPBackplaneCOM");
            Byte[] header = new Byte[256];
            Int32 i = 0;
            if (netStream.CanWrite)
            {
                Byte[] bWrite = new Byte[256];
                // Command sent to assign a backplane COM port: "B:" followed by the port, start
                // slot and end slot as two-digit hex values, ending with a carriage return. For
                // example, port 3 with slots 1 to 8 gives "B:03:01:08\r".
                String check = "B:" + comNum.ToString("X2") + ":" + pacStartSlot.ToString("X2") + ":" + pacEndSlot.ToString("X2") + "\r";
                bWrite = Var.Str2AscArr(check);
                // The write length is the command's character count. For the example above that is
                // 11 bytes.
                netStream.Write(bWrite, 0, check.Length);
            }
            
            System.Threading.Thread.Sleep(10);
            if (netStream.CanRead)
            {
                if (netStream.CanRead)
                {
                    Byte[] readBytes = new Byte[256];
                    String readData = String.Empty;
                    Byte[] command = new Byte[256];
                    Int32 BytesRead = 0;
                    // A single read of up to 200 bytes. Success means a carriage return appeared
                    // in that read. A reply split across two reads counts as a failure.
                    BytesRead = netStream.Read(readBytes, 0, 200);
                    if (BytesRead > 0)
                    {
                        for (Int32 ss = 0; ss < BytesRead; ss++)
                        {
                            // As in ExitTCPCOM, the reply is copied up to the carriage return,
                            // which is replaced with 0.
                            header[i] = readBytes[ss];
                            if (readBytes[ss] == 0x0d)
                            {
                                header[i] = 0;
                                String m = Var.AscArr2Str(header);
                                return true;
                            }
                            i++;
                        }
                    }
                    else
                    {
                        return false;
                    }

                }
            }
            return false;
        } // AssignTCPBackplaneCOM


        public bool AssignTCPXVCOM(Int32 comNum)
        {
            // Tells the remote side which COM port to use for the XV board. Reply handling is the
            // same as in the backplane command: true only if a carriage return arrives in the
            // first read.
            Document.TLog("Steps", "AssignTCPXVCOM");
            Byte[] header = new Byte[256];
            Int32 i = 0;
            if (netStream.CanWrite)
            {
                Byte[] bWrite = new Byte[256];
                // The port number is sent as two hex digits, so port 12 gives "V:0C\r".
                String check = "V:" + comNum.ToString("X2") + "\r";
                bWrite = Var.Str2AscArr(check);
                netStream.Write(bWrite, 0, check.Length);
            }
            //receive using tcp
            System.Threading.Thread.Sleep(10);
            if (netStream.CanRead)
            {
                if (netStream.CanRead)
                {
                    Byte[] readBytes = new Byte[256];
                    String readData = string.Empty;
                    Byte[] command = new Byte[256];
                    Int32 BytesRead = 0;
                    BytesRead = netStream.Read(readBytes, 0, 200);
                    if (BytesRead > 0)
                    {
                        for (Int32 ss = 0; ss < BytesRead; ss++)
                        {
                            header[i] = readBytes[ss];
                            if (readBytes[ss] == 0x0d)
                            {
                                header[i] = 0;
                                String m = Var.AscArr2Str(header);
                                return true;
                            }                                
                            i++;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            return false;
        } // AssignTCPXVCOM

       

        public void CloseTCP()
        {
            // Closes the stream and the client, then creates a new TcpClient, because a closed
            // TcpClient cannot connect again. This lets OpenTCP be called later. netStream must
            // have been set by a successful OpenTCP before this call.
            Document.TLog("Steps", "CloseTCP");
            opened = false;
            netStream.Close();
            tcpClient.Close();
            tcpClient = new TcpClient();
        } // CloseTCP()

        /// <summary>
        /// Backplane entries match on address, slot and module ID. All others match on address
        /// together with every serial setting and the protocol.
        /// </summary>
        public CIO findSearchedIO(CIO tIO)
        {
            // Returns the first match in searchIOList, or null. Which rule applies depends on this
            // port's backplaneCom flag, not on the flags of the entries.
            foreach (CIO obj in searchIOList)
            {
                if (backplaneCom)
                {
                    if (tIO.netAddress == obj.netAddress && tIO.slotLocate == obj.slotLocate && tIO.module .ID == obj.module.ID)
                    {
                        return obj;
                    }
                }
                else
                {
                    if (tIO.netAddress == obj.netAddress && tIO.useBaudrate == obj.useBaudrate && tIO.useChecksum == obj.useChecksum && tIO.useParity == obj.useParity && tIO.useDataBit == obj.useDataBit && tIO.useStopBit == obj.useStopBit && tIO.useProtocol == obj.useProtocol)
                    {
                        return obj;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Sends the stored offline command list of tIO to its matching module in searchIOList.
        /// Offline entries return false at once. For a match, the serial port is opened if needed,
        /// and for protocol 0 each command is converted with OffLineIO.ToDCON and sent with
        /// tIO.doDCONCmd. Returns true if a match was handled. Returns false when nothing matched,
        /// or when the first match is found while existState is not 1.
        /// </summary>
        public bool updateFileToIO(CIO tIO)
        {
            Document.TLog("Steps", "updateFileToIO");
            Boolean result = false;
            if (tIO.isOffline) return false;
            foreach (CIO obj in searchIOList)
            {
                // Matching uses the same address and serial-setting rule as the non-backplane
                // branch of findSearchedIO.
                if (tIO.netAddress == obj.netAddress && tIO.useBaudrate == obj.useBaudrate && tIO.useChecksum == obj.useChecksum && tIO.useParity == obj.useParity && tIO.useDataBit == obj.useDataBit && tIO.useStopBit == obj.useStopBit && tIO.useProtocol == obj.useProtocol)
                {
                    if (existState == 1)
                    {
                        if (opened == false)
                        {
                            // Opens the serial port at 115200 N81 through Open().
                            this.Open();                            
                        }
                        if (tIO.useProtocol == 0)
                        {
                            Int32 cmdIndex = 0;
                            // offlineTitleList is indexed in step with offlineCmdList, so it must
                            // have at least as many entries.
                            foreach (String sCmd in tIO.offlineCmdList)
                            {
                                Byte sLen = 0;
                                Byte checksumStatus = 0;
                                String checksumString = string.Empty;
                                CmdDebug debugCmdObj = new CmdDebug(tIO.offlineTitleList[cmdIndex]);
                                String toDCON = OffLineIO.ToDCON(sCmd, tIO);
                                debugCmdObj.cmd = toDCON;                                    
                                debugCmdObj.cmdType = 11;//update file to io
                                Int16 status = tIO.doDCONCmd(debugCmdObj, ref sLen, sCmd, ref checksumString, ref checksumStatus);
                                cmdIndex++;
                            }
                        }
                        result = true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Fills sOption from the COM&lt;portNum&gt; section of the shared INI file and then
        /// rebuilds sObjList. On serial ports, backplane and XV ports get fixed settings and plain
        /// ports read every key. On TCP ports every key is read, plus activated, whatever the
        /// backplane flag says. Missing keys take the defaults passed to ReadINI: start 0, end 255,
        /// timeout 300, no baud keys, check0 True, dcon and rtu True, n81 True.
        /// </summary>
        public void LoadSearchOption()
        {
            Document.TLog("Steps", "LoadSearchOption");            
            // The section name depends only on portNum, so two ClientPort objects with the same
            // number share one section.
            String sec = "COM" + portNum.ToString();            
            INI searchINI = new INI(sOptionPath, false);
            String val = string.Empty;
            // Set when any baud key is enabled. After the loop it decides whether the fallback
            // baud list is applied.
            Boolean fv = false;
            sOption.portNumber = portNum;
            if (CommInterface == 0) // 0=comport, 1=tcp
            {                
                // Backplane and XV ports use fixed settings: baud code 10, N81, no checksum, and a
                // single protocol. Only load_io_config is read from the INI file.
                if (backplaneCom)
                {
                    // Keeps the two flags exclusive. If both were set, backplane wins.
                    xvCom = false;
                    // Backplane slots are numbered from 0 on platforms 1 and 5, and from 1 on
                    // platforms 2, 3 and 4. Any other platform keeps the addresses that were
                    // already set.
                    if ((Utility.OSPlatform == 1) || (Utility.OSPlatform == 5)) // wince or qt
                    {
                        sOption.startAddress = 0;
                        // With 8 slots, platforms 1 and 5 search slots 0 to 7, and platforms 2 to
                        // 4 search slots 1 to 8.
                        sOption.endAddress = (Int16)(Platform.GetSlotCount() - 1);
                    }
                    else
                        if ((Utility.OSPlatform == 2) || (Utility.OSPlatform == 3) || (Utility.OSPlatform == 4)) //win32 or linux or mac
                    {
                        sOption.startAddress = 1;
                        sOption.endAddress = (Int16)Platform.GetSlotCount();
                    }
                    
                    // Backplane probes use a fixed 300 timeout, whatever the INI holds.
                    sOption.useTimeout = 300;
                    sOption.baudrate.Clear();
                    sOption.baudrate.Add(10);
                    sOption.noChecksum = true;
                    sOption.needChecksum = false;
                    sOption.useDCON = true;
                    sOption.useRTU = false;
                    sOption.useASCII = false;
                    sOption.useN81 = true;
                    sOption.useN82 = false;
                    sOption.useEven = false;
                    sOption.useOdd = false;
                    sOption.needRUAddrMode = false;
                    searchINI.ReadINI(sec, "load_io_config", "False", ref val);
                    // Convert.ToBoolean accepts True or False in any letter case. Any other text
                    // makes it throw out of this method.
                    sOption.needLoadIOConfig = Convert.ToBoolean(val);
                }
                else if (xvCom)
                {                    
                    backplaneCom = false;
                    // An XV board is searched at address 1 only, with RTU as the single protocol.
                    sOption.startAddress = 1;
                    sOption.endAddress = 1;
                    sOption.useTimeout = 300;
                    sOption.baudrate.Clear();
                    sOption.baudrate.Add(10);
                    sOption.noChecksum = true;
                    sOption.needChecksum = false;
                    sOption.useDCON = false;
                    sOption.useRTU = true;
                    sOption.useASCII = false;
                    sOption.useN81 = true;
                    sOption.useN82 = false;
                    sOption.useEven = false;
                    sOption.useOdd = false;
                    sOption.needRUAddrMode = false;
                    searchINI.ReadINI(sec, "load_io_config", "False", ref val);
                    sOption.needLoadIOConfig = Convert.ToBoolean(val);
                    
                }
                else  // just read search option   
                {
                    sec = "COM" + portNum.ToString();
                    searchINI.ReadINI(sec, "start", "0", ref val);
                    // A non-numeric start or end value makes Convert.ToInt16 throw.
                    sOption.startAddress = Convert.ToInt16(val);
                    searchINI.ReadINI(sec, "end", "255", ref val);
                    sOption.endAddress = Convert.ToInt16(val);   
                    // An inverted range falls back to the full range, 0 to 255.
                    if (sOption.endAddress < sOption.startAddress)
                    {
                        sOption.startAddress = 0;
                        sOption.endAddress = 255;
                    }
                    searchINI.ReadINI(sec, "timeout", "300", ref val);
                    // The timeout is kept as given. SetSearchFormat copies it onto every probe.
                    sOption.useTimeout = Convert.ToInt16(val);
                    sOption.baudrate.Clear();
                    // Baud codes are read from keys cc3 to ccA, counting down from 10. This makes
                    // the higher codes come first in the search order.
                    for (Int16 i = 10; i > 2; i--)   // (need 65321)  
                    {
                        // If cc6 and ccA hold "1", the list becomes 10 then 6. Only the exact text
                        // "1" enables a code.
                        searchINI.ReadINI(sec, "cc" + string.Format("{0:X}", i), "0", ref val);
                        if (val == "1")
                        {
                            fv = true;
                            sOption.baudrate.Add(i);
                        }
                    }
                    // If no baud key is enabled, the codes 10 and 6 are used, so the baud list is
                    // never empty.
                    if (!fv)
                    {
                        sOption.baudrate.Add(10);
                        sOption.baudrate.Add(6);
                    }
                    searchINI.ReadINI(sec, "check0", "True", ref val);
                    // After the fallback below, at least one of noChecksum and needChecksum is
                    // true. If both are true, InitSearchObject tries every DCON combination with
                    // and without a checksum.
                    sOption.noChecksum = Convert.ToBoolean(val);
                    searchINI.ReadINI(sec, "check1", "False", ref val);
                    sOption.needChecksum = Convert.ToBoolean(val);
                    if ((!sOption.noChecksum) && (!sOption.needChecksum)) sOption.noChecksum = true;//if two item false, assign one true;
                    searchINI.ReadINI(sec, "dcon", "True", ref val);
                    // The three protocol flags are independent. Each enabled one adds its own
                    // combinations for every address and baud code.
                    sOption.useDCON = Convert.ToBoolean(val);
                    searchINI.ReadINI(sec, "rtu", "True", ref val);
                    sOption.useRTU = Convert.ToBoolean(val);
                    searchINI.ReadINI(sec, "ascii", "False", ref val);
                    sOption.useASCII = Convert.ToBoolean(val);
                    if ((!sOption.useDCON) && (!sOption.useRTU) && (!sOption.useASCII)) sOption.useDCON = true;//if three item false, assign dcon is true
                    searchINI.ReadINI(sec, "n81", "True", ref val);
                    // At least one format stays enabled because of the fallback at the end of this
                    // block. N81 and N82 together make InitSearchObject add N82 first.
                    sOption.useN81 = Convert.ToBoolean(val);
                    searchINI.ReadINI(sec, "n82", "False", ref val);
                    sOption.useN82 = Convert.ToBoolean(val);
                    searchINI.ReadINI(sec, "even", "False", ref val);
                    sOption.useEven = Convert.ToBoolean(val);
                    searchINI.ReadINI(sec, "odd", "False", ref val);
                    sOption.useOdd = Convert.ToBoolean(val);
                    searchINI.ReadINI(sec, "ru_address", "False", ref val);
                    // Turns on the paired address scheme of InitSearchObject, which tries each
                    // address both as given and plus 128.
                    sOption.needRUAddrMode = Convert.ToBoolean(val);
                    searchINI.ReadINI(sec, "load_io_config", "False", ref val);
                    // Read here for plain ports. AddIOToSearchPort uses it to decide whether to
                    // run the module plugin for newly found modules.
                    sOption.needLoadIOConfig = Convert.ToBoolean(val);
                    if ((!sOption.useN81) && (!sOption.useN82) && (!sOption.useEven) && (!sOption.useOdd)) sOption.useN81 = true;//if four item false, assign N81 is true
                }
            }
            else
            {
                // TCP branch. It uses the same keys and fallbacks as a plain serial port, plus
                // activated. The backplane and XV fixed settings are not applied here.
                sec = "COM" + portNum.ToString();
                searchINI.ReadINI(sec, "start", "0", ref val);
                sOption.startAddress = Convert.ToInt16(val);
                searchINI.ReadINI(sec, "end", "255", ref val);
                sOption.endAddress = Convert.ToInt16(val);
                if (sOption.endAddress < sOption.startAddress)
                {
                    sOption.startAddress = 0;
                    sOption.endAddress = 255;
                }
                searchINI.ReadINI(sec, "timeout", "300", ref val);
                sOption.useTimeout = Convert.ToInt16(val);
                sOption.baudrate.Clear();
                for (Int16 i = 10; i > 2; i--)   // (need 65321) 
                {
                    searchINI.ReadINI(sec, "cc" + string.Format("{0:X}", i), "0", ref val);
                    if (val == "1")
                    {
                        fv = true;
                        sOption.baudrate.Add(i);
                    }
                }
                if (!fv)
                {
                    sOption.baudrate.Add(10);
                    sOption.baudrate.Add(6);
                }
                searchINI.ReadINI(sec, "check0", "True", ref val);
                sOption.noChecksum = Convert.ToBoolean(val);
                searchINI.ReadINI(sec, "check1", "False", ref val);
                sOption.needChecksum = Convert.ToBoolean(val);
                if ((!sOption.noChecksum) && (!sOption.needChecksum)) sOption.noChecksum = true;//if two item false, assign one true;
                searchINI.ReadINI(sec, "dcon", "True", ref val);
                sOption.useDCON = Convert.ToBoolean(val);
                searchINI.ReadINI(sec, "rtu", "True", ref val);
                sOption.useRTU = Convert.ToBoolean(val);
                searchINI.ReadINI(sec, "ascii", "False", ref val);
                sOption.useASCII = Convert.ToBoolean(val);
                if ((!sOption.useDCON) && (!sOption.useRTU) && (!sOption.useASCII)) sOption.useDCON = true;//if three item false, assign dcon is true
                searchINI.ReadINI(sec, "n81", "True", ref val);
                sOption.useN81 = Convert.ToBoolean(val);
                searchINI.ReadINI(sec, "n82", "False", ref val);
                sOption.useN82 = Convert.ToBoolean(val);
                searchINI.ReadINI(sec, "even", "False", ref val);
                sOption.useEven = Convert.ToBoolean(val);
                searchINI.ReadINI(sec, "odd", "False", ref val);
                sOption.useOdd = Convert.ToBoolean(val);
                searchINI.ReadINI(sec, "ru_address", "False", ref val);
                sOption.needRUAddrMode = Convert.ToBoolean(val);
                searchINI.ReadINI(sec, "load_io_config", "False", ref val);
                sOption.needLoadIOConfig = Convert.ToBoolean(val);
                searchINI.ReadINI(sec, "activated", "False", ref val);
                // activated is read only on TCP ports and is never written by SaveSearchOption.
                sOption.activated = Convert.ToBoolean(val);
                if ((!sOption.useN81) && (!sOption.useN82) && (!sOption.useEven) && (!sOption.useOdd)) sOption.useN81 = true;//if four item false, assign N81 is true
            }
            // The search list is rebuilt every time the options are reloaded. Saving also reloads,
            // so it triggers a rebuild too.
            InitSearchObject();

        } // LoadSearchOption

        /// <summary>
        /// Writes sOption to the COM&lt;portNum&gt; section key by key, then reloads through
        /// LoadSearchOption. The reader's fallbacks therefore apply to what was just saved, and on
        /// a backplane or XV serial port most written values are replaced by the fixed settings
        /// again. activated is not written. It always returns true.
        /// </summary>
        public bool SaveSearchOption()
        {
            Document.TLog("Steps", "SaveSearchOption");            
            String sec = "COM" + portNum.ToString();
            INI searchINI = new INI(sOptionPath, true);
            searchINI.WriteINI(sec, "start", sOption.startAddress.ToString());
            searchINI.WriteINI(sec, "end", sOption.endAddress.ToString());
            searchINI.WriteINI(sec, "timeout", sOption.useTimeout.ToString());
            // All baud keys are cleared first, then only the selected ones are set. Without the
            // clear, codes that were deselected would stay enabled.
            for (Int32 i = 3; i <= 10; i++)
            {
                searchINI.WriteINI(sec, "cc" + String.Format("{0:X}", i), "0");
            }
            for (Int32 i = 0; i < sOption.baudrate.Count; i++)
            {
                // Each baud code becomes a hex key: code 10 writes ccA=1 and code 6 writes cc6=1.
                Int16 index = Convert.ToInt16(sOption.baudrate[i].ToString());
                searchINI.WriteINI(sec, "cc" + String.Format("{0:X}", index), "1");
            }
            // Booleans are written with bool.ToString as True or False, which is the form
            // Convert.ToBoolean reads back.
            searchINI.WriteINI(sec, "check0", sOption.noChecksum.ToString());
            searchINI.WriteINI(sec, "check1", sOption.needChecksum.ToString());
            searchINI.WriteINI(sec, "dcon", sOption.useDCON.ToString());
            searchINI.WriteINI(sec, "rtu", sOption.useRTU.ToString());
            searchINI.WriteINI(sec, "ascii", sOption.useASCII.ToString());
            searchINI.WriteINI(sec, "n81", sOption.useN81.ToString());
            searchINI.WriteINI(sec, "n82", sOption.useN82.ToString());
            searchINI.WriteINI(sec, "even", sOption.useEven.ToString());
            searchINI.WriteINI(sec, "odd", sOption.useOdd.ToString());
            searchINI.WriteINI(sec, "ru_address", sOption.needRUAddrMode.ToString());
            searchINI.WriteINI(sec, "load_io_config", sOption.needLoadIOConfig.ToString());
            LoadSearchOption();
            return true;
        } // SaveSearchOption

        /// <summary>
        /// Rebuilds the list of search combinations from sOption. The loops run in this order:
        /// address, then baud, then protocol, then checksum, then format. Within each group, N82 is
        /// added before N81. That way the N82 neighbour check in SetSearchFormat runs first and can
        /// claim the N81 entry.
        /// </summary>
        private void InitSearchObject()
        {
            Document.TLog("Steps", "InitSearchObject");
            try
            {                
                // Records this port's number in the CURRENT section of the shared INI file every
                // time the list is rebuilt.
                INI searchINI = new INI(sOptionPath, true);
                searchINI.WriteINI("CURRENT", "port", sOption.portNumber.ToString());
                // The old list, and with it every searched flag, is discarded before new entries
                // are added.
                sObjList.Clear();
                // This throws if the baud list is empty. The exception is caught below, leaving
                // sObjList cleared.
                Int16 baudIndex = sOption.baudrate[0];
                // In RU address mode, each address appears twice. The loop alternates between i +
                // 128 and i, where i is j / 2. For example, with a start of 0, j = 0..3 gives the
                // addresses 128, 0, 129, 1.
                if (sOption.needRUAddrMode)  // range:0..127
                {
                    // isOdd starts at 0, so the first address produced is always i plus 128.
                    Int16 isOdd = 0;
                    Int16 aa = 0;
                    // Start addresses above 128 are folded back by 128 before the loop. A start
                    // that ends up past the end is reset to 0.
                    if (sOption.startAddress > 128) sOption.startAddress = (Int16)(sOption.startAddress - 128);
                    if (sOption.startAddress > sOption.endAddress) sOption.startAddress = 0;
                    Int16 i = 0;
                    // The upper bound is (endAddress + 1) * 2 and includes the end value. With an
                    // end of 2, j runs up to 6, and the last address produced is 131.
                    for (Int16 j = sOption.startAddress; j <= (sOption.endAddress + 1) * 2; j++)
                    {
                        // The toggle does not follow the parity of j. With a start of 1, j = 1 to
                        // 4 gives 128, 1, 129, 2.
                        i = (Int16)(j / 2);
                        if (isOdd == 0)
                        {
                            aa = (Int16)(i + 128);
                        }
                        else
                        {
                            aa = i;
                        }
                        isOdd = (Int16)(1 - isOdd);  // odd=0, even=1                       
                        // Each address runs through every baud code in list order. The first code
                        // is tried with all protocols and formats before the next code.
                        for (Int16 ii = 0; ii < sOption.baudrate.Count; ii++)
                        {
                            Int16 cc = sOption.baudrate[ii];
                            // DCON is the only protocol tried with both checksum settings. RTU and
                            // ASCII entries always carry checksum 0.
                            if (sOption.useDCON)
                            {
                                if (sOption.noChecksum)
                                {
                                    if (sOption.useN81 || sOption.useN82)
                                    {
                                        if (sOption.useN82)
                                        {
                                            // Format codes here match the switch in
                                            // SetSearchFormat: 0 N81, 1 N82, 2 even, 3 odd.
                                            // Protocol codes are 0 DCON, 1 RTU and 3 ASCII.
                                            AddSearchObj(aa, cc, 0, 0, 1);
                                        }
                                        AddSearchObj(aa, cc, 0, 0, 0);
                                    }
                                    if (sOption.useEven)
                                    {
                                        AddSearchObj(aa, cc, 0, 0, 2);
                                    }
                                    if (sOption.useOdd)
                                    {
                                        AddSearchObj(aa, cc, 0, 0, 3);
                                    }
                                }
                                if (sOption.needChecksum)
                                {
                                    if (sOption.useN81 || sOption.useN82)
                                    {
                                        if (sOption.useN82)
                                        {
                                            AddSearchObj(aa, cc, 1, 0, 1);
                                        }
                                        AddSearchObj(aa, cc, 1, 0, 0);
                                    }
                                    if (sOption.useEven)
                                    {
                                        AddSearchObj(aa, cc, 1, 0, 2);
                                    }
                                    if (sOption.useOdd)
                                    {
                                        AddSearchObj(aa, cc, 1, 0, 3);
                                    }
                                }
                            }
                            // RTU is protocol code 1 in the entry.
                            if (sOption.useRTU)
                            {
                                if (sOption.useN81 || sOption.useN82)
                                {
                                    if (sOption.useN82)
                                    {
                                        AddSearchObj(aa, cc, 0, 1, 1);
                                    }
                                    AddSearchObj(aa, cc, 0, 1, 0);
                                }
                                if (sOption.useEven)
                                {
                                    AddSearchObj(aa, cc, 0, 1, 2);
                                }
                                if (sOption.useOdd)
                                {
                                    AddSearchObj(aa, cc, 0, 1, 3);
                                }
                            }
                            // ASCII is protocol code 3 in the entry.
                            if (sOption.useASCII)
                            {
                                if (sOption.useN81 || sOption.useN82)
                                {
                                    if (sOption.useN82)
                                    {
                                        AddSearchObj(aa, cc, 0, 3, 1);
                                    }
                                    AddSearchObj(aa, cc, 0, 3, 0);
                                }
                                if (sOption.useEven)
                                {
                                    AddSearchObj(aa, cc, 0, 3, 2);
                                }
                                if (sOption.useOdd)
                                {
                                    AddSearchObj(aa, cc, 0, 3, 3);
                                }
                            }
                        }
                    }
                }
                else // range:1..255
                {
                    // Plain mode tries every address from start to end, both included. With
                    // addresses 1 to 2, baud codes 10 and 6, DCON without checksum plus RTU, and
                    // N81 only, the list holds 2 × 2 × 2 = 8 entries.
                    for (Int16 aa = sOption.startAddress; aa <= sOption.endAddress; aa++)
                    {
                        for (Int16 ii = 0; ii < sOption.baudrate.Count; ii++)
                        {
                            Int16 cc = sOption.baudrate[ii];
                            if (sOption.useDCON)
                            {
                                if (sOption.noChecksum)
                                {
                                    if (sOption.useN81 || sOption.useN82)
                                    {
                                        if (sOption.useN82)
                                        {
                                            AddSearchObj(aa, cc, 0, 0, 1);
                                        }
                                        AddSearchObj(aa, cc, 0, 0, 0);
                                    }
                                    if (sOption.useEven)
                                    {
                                        AddSearchObj(aa, cc, 0, 0, 2);
                                    }
                                    if (sOption.useOdd)
                                    {
                                        AddSearchObj(aa, cc, 0, 0, 3);
                                    }
                                }
                                if (sOption.needChecksum)
                                {
                                    if (sOption.useN81 || sOption.useN82)
                                    {
                                        if (sOption.useN82)
                                        {
                                            AddSearchObj(aa, cc, 1, 0, 1);
                                        }
                                        AddSearchObj(aa, cc, 1, 0, 0);
                                    }
                                    if (sOption.useEven)
                                    {
                                        AddSearchObj(aa, cc, 1, 0, 2);
                                    }
                                    if (sOption.useOdd)
                                    {
                                        AddSearchObj(aa, cc, 1, 0, 3);
                                    }
                                }
                            }
                            if (sOption.useRTU)
                            {
                                if (sOption.useN81 || sOption.useN82)
                                {
                                    if (sOption.useN82)
                                    {
                                        AddSearchObj(aa, cc, 0, 1, 1);
                                    }
                                    AddSearchObj(aa, cc, 0, 1, 0);
                                }
                                if (sOption.useEven)
                                {
                                    AddSearchObj(aa, cc, 0, 1, 2);
                                }
                                if (sOption.useOdd)
                                {
                                    AddSearchObj(aa, cc, 0, 1, 3);
                                }
                            }
                            if (sOption.useASCII)
                            {
                                if (sOption.useN81 || sOption.useN82)
                                {
                                    if (sOption.useN82)
                                    {
                                        AddSearchObj(aa, cc, 0, 3, 1);
                                    }
                                    AddSearchObj(aa, cc, 0, 3, 0);
                                }
                                if (sOption.useEven)
                                {
                                    AddSearchObj(aa, cc, 0, 3, 2);
                                }
                                if (sOption.useOdd)
                                {
                                    AddSearchObj(aa, cc, 0, 3, 3);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                // Any exception, including the one from an empty baud list, is only logged.
                // sObjList keeps whatever was added before the exception.
                Document.TLog("ClientPort", "InitSearchObject Exception " + exp.Message);
            }
        }

        /// <summary>
        /// Linear search for the entry whose five fields all match. Returns the first such entry or
        /// null. SetSearchFormat uses it to find the N81 neighbour of an N82 hit and the entries
        /// for carrier slots and sub-ports.
        /// </summary>
        private SearchObject FindSearchObj(Int16 aa, Int16 cc, Int16 checksum, Int16 protocol, Int16 parityFormat)
        {
            Document.TLog("Steps", "FindSearchObj");
            SearchObject obj = null;
            foreach (SearchObject o in sObjList)
            {
                if ((o.aa == aa) && (o.cc == cc) && (o.checksum == checksum) && (o.protocol == protocol) && (o.parity == parityFormat))
                {
                    obj = o;
                    break;
                }
            }
            return obj;
        }
        private void ShowSearchObj()
        {
            // Builds a description of every entry and writes it to the log only when debugMode is
            // true. Var.parityString and Var.protocolStr are indexed by format and protocol code,
            // so they must cover codes 0 to 3.
            Document.TLog("Steps", "ShowSearchObj");
            foreach (SearchObject o in sObjList)
            {
                String status = string.Empty;
                if (o.searched) status = "O";
                else  status = "X";
                String txtData = String.Format("AA:{0},CC:{1:X2},Checksum:{2},Format:{3}, Protocol:{4}", o.aa, o.cc, o.checksum, Var.parityString[o.parity], Var.protocolStr[o.protocol], status);
                if (debugMode) Document.TLog("SearchObj", txtData);
            }
        }
        /// <summary>
        /// Appends a new, unsearched combination. Duplicates are not checked.
        /// </summary>
        private void AddSearchObj(Int16 aa, Int16 cc, Int16 checksum, Int16 protocol, Int16 parityFormat)
        {
            SearchObject newobj = new SearchObject();
            newobj.aa = aa;
            newobj.cc = cc;
            newobj.checksum = checksum;
            newobj.protocol = protocol;
            newobj.parity = parityFormat;
            newobj.searched = false;
            sObjList.Add(newobj);
            String txtData = String.Format("aa[{0}], cc[{1}],ck[{2}],p[{3}],parity[{4}]", aa, cc, checksum, protocol, parityFormat);            
        }

        public bool StartSearch()
        {
            // Sets the shared search flags, rebuilds the combination list, opens the channel and
            // starts Searching on a new thread. Returns false only when the serial open fails,
            // after clearing searchFlag. An IOException during setup is logged and the method
            // still returns true.
            Document.TLog("Steps", "StartSearch");
            Boolean flag = false;         

            Var.SearchRun = true;                
            Var.startSearchFlag = true;
            searchFlag = true;
            try
            {                
                // Rebuilding here means that options set by LoadXVOptions or LoadBackplaneOptions,
                // which do not rebuild, take effect for this search.
                InitSearchObject();
                ShowSearchObj();
                if (CommInterface == 0)
                {
                    flag = Open();
                }
                else
                {
                    // TCP ports are not connected here. OpenTCP must already have set netStream
                    // for the backplane assign in Searching.
                    flag = true;
                }
                if (flag) // Open at comport or tcp connect
                {
                    // Results of the previous search are dropped only once the channel is open.
                    searchIOList.Clear();
                    SearchThread = new Thread(new ThreadStart(Searching));
                    SearchThread.Start();
                }
                else
                {
                    searchFlag = false;
                    return false;
                }
            }
            catch (IOException IOexcep)
            {
                Document.TLog("ClientPort", "StartSearch Exception " + IOexcep.Message);
            }
            return true;
        }
        private void Searching()
        {
            // Worker loop. On a TCP backplane port it first sends the backplane assign command. It
            // then walks sObjList in order and probes each combination that is not yet searched,
            // skipping entries already marked by neighbour or slot lookups. It ends early when
            // searchFlag is cleared or Var.quitSearch is set, then closes the serial port if it is
            // open and raises OnSearchDone.
            Document.TLog("Steps", "Searching");
            if (CommInterface == 1)
            {
                // On a TCP port, backplaneCom comes from LoadPacDetail, because the TCP
                // constructor leaves it false.
                if (backplaneCom)
                {                    
                    // Over TCP, the remote backplane port is assigned before probing, followed by
                    // a 1.5 s wait.
                    AssignTCPBackplaneCOM(portNum);
                    Thread.Sleep(1500);
                }
            }            

            foreach (SearchObject o in sObjList)
            {
                if (o != null)
                {
                    // searchFlag is checked before and after each probe. Expanding a carrier can
                    // clear it, and so can StopSearch running on another thread.
                    if (!searchFlag) break;

                    String s = string.Empty;
                    if (!o.searched)
                    {                        
                        SetSearchFormat(portNum, o);
                        System.Threading.Thread.Sleep(20);
                    }

                    if (!searchFlag) break;                

                    // Var.quitSearch is shared state. Besides ending the loop, it releases
                    // Var.lockUI.
                    if (Var.quitSearch)
                    {
                        Var.lockUI = false;
                        break;
                    }
                }
            }           
            SearchThread = null;            
            if (opened) Close();
            // Raised whether the loop ran to the end or was stopped.
            EventCenter.OnSearchDone();
        }
        public void StopSearch()
        {
            // Clears searchFlag and the shared search flags so the worker stops at its next check.
            // It does not wait for the thread. If a search thread exists, every combination is
            // reset to unsearched, and on a serial port the port is closed. Close runs once more
            // at the end in every case, and on a TCP port it does nothing.
            Document.TLog("Steps", "StopSearch");
            searchFlag = false;
            
            Var.startSearchFlag = false;
            Var.SearchRun = false;            
            // Resetting the searched flags lets the next search probe every combination again.
            if (SearchThread != null)
            {
                foreach (SearchObject o in sObjList)
                {                    
                    o.searched = false;
                }
                if (CommInterface == 0)
                {                    
                    opened = false;
                    Close();
                }
                SearchThread = null;
            }            
            Close();
        }        

        public void Clear()
        {
            // Only writes a log entry.
            Document.TLog("Steps", "Clear");
        }

        public bool CanRefreshIO(CIO io)
        {
            // io.module.ID needs at least two characters when the first two tests fail, because
            // Substring(0, 2) is taken from it.
            Document.TLog("Steps", "CanRefreshIO");
            Boolean canRefresh = false;
            // Module type -1 and slot COM modules are always refreshable. Otherwise the result
            // stays false.
            if (io.module.moduleType == -1)
                canRefresh = true;
            else if (io.slotComportNumber > 0)
                canRefresh = true;
            else if ((io.module.ID.Substring(0, 2) != "80") && (io.module.ID.Substring(0, 2) != "90") && (io.module.ID.Substring(0, 2) != "81") && (io.module.ID.Substring(0, 2) != "91") && (io.module.moduleType != 0))
            {
                canRefresh = false;
            }
            return canRefresh;
        }

        public void AddIOToSearchPort(CIO io)
        {
            // Completes a found module and appends it to searchIOList. It loads the module INI by
            // alias, and for type -1 modules it reads a few type-specific values and builds the
            // Modbus or DCON register pools. Depending on operateMode, it may then load a plugin
            // DLL from system\ioLib and run it on the module. Finally it records the list index,
            // closes a slot COM port unless the load check returned -2, and raises FindIO.
            Document.TLog("Steps", "AddIOToSearchPort");
            // hasModuleINI records whether the INI for the alias was loaded. The call can also
            // change io through the ref.
            io.hasModuleINI = Document.LoadModuleINI(io.module.Aliases, ref io);
            if (io.module.moduleType == -1)
            {
                if (!io.isOffline)
                {
                    // For IDs containing 17Z or 87017D, the single-ended setting is queried from
                    // the device before the basic info is loaded.
                    if ((io.module.ID.IndexOf("17Z") >= 0) || (io.module.ID.IndexOf("87017D") >= 0))
                    {
                        CmdDebug cmdObj = new CmdDebug("");
                        Byte singleEnded = 0;
                        AIProtocol.Get17ZSingleEnded(io, ref cmdObj, ref singleEnded);
                    }
                    else if ((io.module.ID.IndexOf("7080") >= 0) || (io.module.ID == "87082"))
                    {
                        Byte typeCode = 0;
                        Int16 status = -1;
                        CmdDebug cmdObj = new CmdDebug("GetModuleTypeCode");
                        // Modbus modules ask for the type code directly. DCON modules read it from
                        // the module configuration, which also returns baud and format codes.
                        if (io.useProtocol > 0)
                        {
                            status = Protocol.GetModuleTypeCode(io, ref cmdObj, ref typeCode);
                        }
                        else
                        {
                            Byte baudCode = 0;
                            Byte formatCode = 0;
                            status = Protocol.GetModuleConfig(io, ref cmdObj, ref typeCode, ref baudCode, ref formatCode);
                        }
                        // io.TT gets typeCode whatever status the call returned.
                        io.TT = typeCode;
                    }
                }
                // Fills the module's basic information through the ref parameter. The register
                // pools below rely on the lists it prepares.
                Utility.LoadIOBasicInfo(ref io);
                if (io.useProtocol > 0)
                {
                    if (!io.hasFinishFirstUpdate)
                    {
                        // Before the module's first update, its own Modbus address is written
                        // back. needUpdateSetCmd is on only for this one call.
                        CmdDebug setObj = new CmdDebug("SET");
                        setObj.needUpdateSetCmd = true;
                        Protocol.SetModbusAddress(io, ref setObj, (Byte)io.netAddress);
                        setObj.needUpdateSetCmd = false;
                    }
                    Int32 index = 0;
                    // Each title index must have a matching entry in the RTU or ASCII lists.
                    // Protocol 1 uses the RTU lists and protocol 3 uses the ASCII lists.
                    foreach (String title in io.modTitleList)
                    {
                        CmdDebug cmdObj = new CmdDebug("");
                        cmdObj.cmdName = io.modTitleList[index];
                        cmdObj.logName = cmdObj.cmdName;
                        UInt16 funCode = 0;
                        UInt16 refAddr = 0;
                        // Looks up the function code and reference address for this title. They
                        // are stored in the register entry together with the command and reply
                        // strings.
                        ModbusTable.GetModbus(io, cmdObj, ref funCode, ref refAddr);
                        ModbusReg reg = new ModbusReg();
                        reg.funCode = funCode;
                        reg.refAddr = refAddr;
                        reg.cmdName = cmdObj.cmdName;
                        // For any protocol code other than 1 or 3, reg.cmd and reg.rec keep their
                        // initial values.
                        if (io.useProtocol == 1)
                        {
                            reg.cmd = io.rtuCmdList[index];
                            reg.rec = io.rtuRecList[index];
                        }
                        else if (io.useProtocol == 3)
                        {
                            reg.cmd = io.asciiCmdList[index];
                            reg.rec = io.asciiRecList[index];
                        }
                        io.modPool.Add(reg);
                        index++;
                    }
                }
                else
                {
                    // For DCON, only modules of non-zero type get a register pool. Each command
                    // gets an entry with an empty reply, and dconTitleList is indexed in step with
                    // dconCmdList.
                    if (io.module.moduleType != 0)
                    {
                        Int32 index = 0;
                        foreach (String cmd in io.dconCmdList)
                        {
                            CmdDebug cmdObj = new CmdDebug("");
                            cmdObj.cmdName = io.dconTitleList[index];
                            cmdObj.logName = cmdObj.cmdName;
                            DCONReg reg = new DCONReg();
                            reg.cmdName = cmdObj.cmdName;
                            reg.cmd = cmd;
                            reg.rec = "";
                            io.dconPool.Add(reg);
                            index++;
                        }
                    }
                }
            }
            // In operateMode 1, a module that is not a sub-port runs its plugin only when the port
            // exists, the previous load check returned 0, the module can be refreshed and
            // Utility.CheckNeedLoadConfiguration agrees. SetSearchFormat sets operateMode 0 on the
            // carrier modules and RU slot entries it finds, so those take the else branch.
            if (io.operateMode == 1)
            {
                if (!io.module.subCOMFlag)
                {
                    if ((existState == 1) && (io.loadCheckErrorCode == 0))
                    {
                        if (CanRefreshIO(io))
                        {
                            if (Utility.CheckNeedLoadConfiguration(io))
                            {
                                if (io.module.moduleDLL != null)
                                {
                                    io.needShow = false;
                                    String dllPath = Platform.GetAppPath() + "\\system\\ioLib\\" + io.module.moduleDLL + ".dll";
                                    // An empty DLL name triggers a reload of the module INI by ID
                                    // instead of by alias. The path is then rebuilt from the value
                                    // the reload leaves.
                                    if (io.module.moduleDLL == "")
                                    {
                                        Document.LoadModuleINI(io.module.ID, ref io);
                                        dllPath = Platform.GetAppPath() + "\\system\\ioLib\\" + io.module.moduleDLL + ".dll";
                                    }
                                    // The plugin type is created from the module's namespace and
                                    // class names and run on io.
                                    Assembly plugAssembly = Assembly.LoadFrom(dllPath);
                                    IPlugin plugin = (IPlugin)plugAssembly.CreateInstance(io.module.moduleNameSpace + "." + io.module.moduleClass);
                                    plugin.Execute(io, false, false);
                                    List<string> diffList = CmpIOConfig(io);
                                    // Only an empty difference list sets the code here.
                                    // CmpIOConfig itself may already have set -1.
                                    if (diffList.Count == 0) io.loadCheckErrorCode = 0;
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Sub-port entries skip the plugin and are marked as passing the load check.
                    io.loadCheckErrorCode = 0;
                }
            }
            else
            {
                // Var.lockUI is set while the plugin may run. An exception inside the block is
                // caught, and lockUI is released on both paths.
                Var.lockUI = true;
                try
                {
                    io.loadCheckErrorCode = 0;
                    if (CanRefreshIO(io))
                    {
                        // In this branch the plugin runs only when needLoadIOConfig is set in the
                        // search options. A successful run marks the module alreadyConfig.
                        if (sOption.needLoadIOConfig)
                        {
                            if (io.module.moduleDLL != null)
                            {
                                io.needShow = false;
                                String dllPath = Platform.GetAppPath() + "\\system\\ioLib\\" + io.module.moduleDLL + ".dll";
                                Assembly plugAssembly = Assembly.LoadFrom(dllPath);
                                IPlugin plugin = (IPlugin)plugAssembly.CreateInstance(io.module.moduleNameSpace + "." + io.module.moduleClass);
                                plugin.Execute(io, false, false);
                                io.alreadyConfig = true;
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    Var.lockUI = false;
                }
                Var.lockUI = false;
            }
            // The index is taken before the add, so it equals the entry's position in
            // searchIOList.
            io.searchedIndex = (Int16)searchIOList.Count;
            if (io.slotComportNumber > 0)
            {
                // The slot COM port is kept open only when the load check returned -2.
                if (io.loadCheckErrorCode != -2) io.CloseSlotComport();
            }
            searchIOList.Add(io);
            Document.TLog("xxx", "searchIOList Count = " + searchIOList.Count.ToString());
            Document.TLog("xxx", "AddIOToSearchPort" + io.module.ID);
            // FindIO is raised after the add, so handlers see the module already in searchIOList.
            EventCenter.FindIO(io);
        }

        public List<string> CmpIOConfig(CIO io)
        {
            // Compares what was read from the device with what the file holds, and returns one or
            // more text lines for each difference. DCON modules (useProtocol below 1) compare
            // descriptions, and Modbus modules compare responses. The DCON path also rewrites
            // io.cmdDescList and io.offlineTitleList.
            Document.TLog("Steps", "CmpIOConfig");
            List<string> mdList = new List<string>();
            Int32 i = 0;
            string dbgStr = string.Empty;
            if (io.useProtocol < 1)
            {
                Boolean isFound = false;
                i = 0;
                // Descriptions are compared only when the two lists have the same length.
                // Otherwise every description is reported as a difference.
                if (io.tempDescList.Count == io.cmdDescList.Count)
                {
                    // With an empty tempCmdList nothing is compared and the returned list stays
                    // empty.
                    if (io.tempCmdList.Count > 0)
                    {
                        List<string> dcList = new List<string>(); // new desc list
                        List<string> titList = new List<string>();
                        // if 8H command desc ="", not show error for comparing
                        i = 0;
                        // Empty device descriptions are dropped unless the file says "NONE". The
                        // title list is pruned in step, so both lists stay aligned.
                        foreach (String v in io.cmdDescList)
                        {
                            // With device descriptions "A", "", "B" and file entries "x", "NONE",
                            // "y", the new list is A, NONE, B. If the middle file entry were "x",
                            // the middle description would be dropped.
                            if (v != string.Empty) 
                            {
                                dcList.Add(v);
                                titList.Add(io.offlineTitleList[i]);
                            }
                            else if (io.tempDescList[i] == "NONE")
                            {
                                dcList.Add("NONE");
                                titList.Add(io.offlineTitleList[i]);
                            }
                            i++;
                        }                        
                        // Both lists on io are replaced, so this call changes the module it
                        // inspects.
                        io.cmdDescList = dcList;// update new desc list
                        io.offlineTitleList  = titList;

                        i = 0;
                        // For each file title, GetCmd sets j when the title is known, and unknown
                        // titles are skipped. i advances for every title, so tempCmdList must be
                        // at least as long as tempTitleList.
                        foreach (String v in io.tempTitleList)
                        {
                            Int32 j = -1;                            
                            String t = io.tempCmdList[i];
                            String title = io.GetCmd(v,ref j);
                            
                            if (j != -1)
                            {
                                if (i < io.cmdDescList.Count)   // for cmd(5H) to check    
                                {
                                    String desc = io.cmdDescList[i];
                                    Int32 k = -1;
                                    // A mismatch is reported only when GetTempRecDesc also finds
                                    // the title (k is not -1). The line shows the index, the
                                    // title, the I/O value and the file value.
                                    String rec = io.GetTempRecDesc(v, ref k);
                                    if (k != -1)
                                    {
                                        if (desc != rec)
                                        {
                                            io.loadCheckErrorCode = -1;
                                            isFound = true;
                                            dbgStr = String.Format("index[{0}]==> {1} xxx  from I/O = [{2}] | from file = [{3}] module rec empty", i, v, desc, rec);
                                            mdList.Add(dbgStr);
                                        }
                                    }
                                }
                                else
                                {
                                    isFound = true;
                                }
                            }
                            i++;   
                        }
                    }
                }
                else //  cmd list and desc not the same total count, show all error
                {
                    // When the counts differ, every device description is returned as its own
                    // line, with no header.
                    foreach (String v in io.cmdDescList)
                    {
                        mdList.Add(v);
                    }
                    isFound = true;
                }
            }else 
            {
                Boolean isFound = false;
                i = 0;                
                // Responses are compared index by index only when the command counts match. Each
                // mismatch adds three lines: the command, the file value and the I/O value.
                if (io.modGETCmdList.Count == io.tempCmdList.Count)
                {
                    foreach (String v in io.modGETRecList)
                    {
                        // file -- dialog center -- I/O
                        String tempRec = io.tempRecList[i].Trim(); // file rec
                        String modRec = v.Trim(); // dev temp rec
                        
                        if (tempRec != modRec)
                        {
                            isFound = true;
                            dbgStr = string.Format("\tindex[{0}]==> Cmd Name = {1} ; Cmd = {2}",i,io.modGETTitleList[i], io.tempCmdList[i].Trim());
                            mdList.Add(dbgStr);
                            dbgStr = string.Format("\t\tfile  = {0}", tempRec);
                            mdList.Add(dbgStr);
                            dbgStr = string.Format("\t\tI/O   = {0}", modRec);
                            mdList.Add(dbgStr);
                        }
                        i++;
                    }
                }
                else
                {
                    // When the counts differ, every device response is returned as its own line.
                    foreach (String v in io.modGETRecList)
                    {
                        mdList.Add(v);
                    }
                    isFound = true;
                }
                // Only this branch sets -1 from isFound. The DCON branch sets -1 only on a
                // description mismatch.
                if (isFound) io.loadCheckErrorCode = -1;
            }
            return mdList;
        }            
       
        /// <summary>
        /// Tries one search combination. Builds a throw-away CIO set to the combination's address,
        /// baud code, checksum, protocol and data format, and asks the device for its name. On a
        /// hit, the module is added to the list. Multi-slot modules are also expanded into one
        /// entry per slot or sub-port.
        /// </summary>
        private void SetSearchFormat(Int16 port, SearchObject obj)
        {
            // Stays -1 until a probe answers. 0 means the device replied with a name.
            Int16 foundIndex = -1;
            String tempName = string.Empty; // search ID
            String comName = string.Empty;
            String firmwareName = string.Empty;
            UInt16 firmware = 0;
            SearchObject dummyObj = new SearchObject();
            CIO tempIO;

            if (CommInterface == 0)
            {
                tempIO = new CIO(this);
                tempIO.usePort = port;
                tempIO.ifDebug = Utility.Debug;
                // On a serial backplane port, the entry's address value is the slot number and the
                // network address is 0. Everywhere else it is the network address and the slot is
                // -1.
                if (backplaneCom)
                {
                    tempIO.slotLocate = obj.aa;
                    tempIO.netAddress = 0;
                }
                else
                {
                    tempIO.slotLocate = -1;
                    tempIO.netAddress = obj.aa;
                    tempIO.module.moduleType = -1;
                }
            }
            else
            {
                tempIO = new CIO(this);
                // Over TCP the temporary module carries the remote PAC name and the backplane and
                // XV flags, and slotLocate is always -1.
                tempIO.pacName = remotePAC;
                tempIO.ifDebug = Utility.Debug;
                tempIO.slotLocate = -1;
                tempIO.netAddress = obj.aa;
                tempIO.module.moduleType = -1;
                tempIO.backPlaneIO = backplaneCom;
                tempIO.xvBoard = xvCom;
            }

            // obj.cc is a baud code, not a rate. It is mapped to the actual rate through
            // Var.BaudRateSelection.
            Int32 cc = Var.BaudRateSelection[obj.cc];
            // The actual rate goes to tempIO, and useBaudrate keeps the code so the module can be
            // matched later by findSearchedIO.
            tempIO.ChangeBaudrate(cc);
            tempIO.useBaudrate = obj.cc;
            tempIO.useProtocol = obj.protocol;
            // Checksum applies only to the first protocol (code 0). For the other protocols it is
            // always cleared.
            if (obj.protocol > 0) tempIO.useChecksum = 0;
            else tempIO.useChecksum = obj.checksum;
            // Comes from the search options: 300 unless the INI sets another value, and fixed at
            // 300 on backplane and XV ports.
            tempIO.useTimeout = sOption.useTimeout;
            tempIO.parityIndex = obj.parity;            
            // useParity follows the Parity enum order, so format 2 gives useParity 2 (even) and
            // format 3 gives useParity 1 (odd).
            switch (obj.parity)
            {
                case 0: // n81
                    tempIO.useDataBit = 8;
                    tempIO.useParity = 0;
                    tempIO.useStopBit = 1;
                    break;
                case 1: // n82
                    tempIO.useDataBit = 8;
                    tempIO.useParity = 0;
                    tempIO.useStopBit = 2;
                    break;
                case 2: // even
                    tempIO.useDataBit = 8;
                    tempIO.useParity = 2;
                    tempIO.useStopBit = 1;
                    break;
                case 3: // odd
                    tempIO.useDataBit = 8;
                    tempIO.useParity = 1;
                    tempIO.useStopBit = 1;
                    break;
            }
            String dbgMSG = String.Format("aa={0:X2} cc={1:X2} format {2} proto {3}", obj.aa, obj.cc, Var.parityS[obj.parity], obj.protocol);            
            Boolean isFound = false;
            Boolean slotId = true;
            // Nothing is probed once searchFlag is false, and the combination then stays
            // unsearched.
            if (searchFlag)
            {
                // The entry is marked searched before the probe, so a failed probe is not repeated
                // in this run.
                obj.searched = true;                
                if (backplaneCom && (CommInterface == 0))
                {
                    // On a backplane COM port, the slot ID is read directly from the backplane.
                    // slotId set to true means the slot is empty, so nothing is probed.
                    comName = Platform.SearchSlotID((Byte)tempIO.slotLocate, ref slotId); // if empty ,return immediately
                    if (slotId)
                    {
                        foundIndex = -1;
                        tempName = string.Empty;
                    }
                    else
                    {
                        // A non-empty ID from the backplane is taken as found without asking the
                        // module. An empty ID falls back to asking the module for its name.
                        if (comName != string.Empty)
                        {
                            foundIndex = 0;
                            tempName = comName;
                            // Slots holding these serial-port boards are given their own slot COM
                            // port and are queried over Modbus RTU at N81, address 1.
                            if ((tempName.Substring(0, 4) == "8018") || (tempName.Substring(0, 4) == "8015") || (tempName.Substring(0, 4) == "9018") || (tempName.Substring(0, 4) == "9015"))
                            {
                                // The slot's COM port is opened here. AddIOToSearchPort closes it
                                // again unless the load check returned -2.
                                tempIO.slotComportNumber = Platform.GetSlotComPort((Int32)tempIO.slotLocate);
                                tempIO.useProtocol = 1;
                                tempIO.useDataBit = 8;
                                tempIO.useParity = 0;
                                tempIO.useStopBit = 1;
                                tempIO.useBaudrate = 16;
                                tempIO.module.ID = tempName;
                                tempIO.module.Aliases = tempName;
                                tempIO.module.moduleType = (short)-1 ;
                                tempIO.netAddress = 1;
                                tempIO.OpenSlotComport();
                            }
                            else
                            {
                                // Other backplane IDs become type 0 modules with network address
                                // -1 and keep their slot number.
                                tempIO.module.Aliases = tempName;
                                tempIO.module.moduleType = 0;
                                tempIO.netAddress = -1;
                            }
                            tempIO.backPlaneIO = true;
                            // The module INI is loaded by alias right away on this path.
                            tempIO.hasModuleINI = Document.LoadModuleINI(tempIO.module.Aliases, ref tempIO);
                        }
                        else
                        {
                            tempIO.module.moduleType = -1;
                            // An occupied slot that gives no ID is asked for its name with a
                            // normal request at its slot.
                            foundIndex = Protocol.GetModuleName(tempIO, ref tempName);
    								
                            dbgMSG = String.Format("search slot {0}, findID = {1}", tempIO.slotLocate, tempName);
                        }
                    }
                }
                else
                {
                    Platform.Append("search remote 87K module at " + tempIO.slotLocate);
                    tempIO.module.moduleType = -1;
                    // All other ports ask the device at the entry's address for its name.
                    foundIndex = Protocol.GetModuleName(tempIO, ref tempName);
                }

                // check parity, n81 or n82
                if (foundIndex == 0)
                {
                    // Parity index 1 is N82. A device that answers at N82 may also answer at N81,
                    // so the N81 neighbour is tried as well. A device that answers at both is
                    // recorded once, under N81.
                    if (obj.parity == 1) // 8-N-1
                    {
                        String tempNameNeighbor = string.Empty;                                                
                        // tempIO is switched to N81 for the neighbour probe. If that probe fails,
                        // the N82 settings are restored below.
                        tempIO.parityIndex = 0;
                        tempIO.useDataBit = 8;
                        tempIO.useParity = 0;
                        tempIO.useStopBit = 1;
                        // The N81 neighbour is marked searched so the main loop skips it later. If
                        // it was already searched, the device was recorded on that pass, and this
                        // call returns without adding a duplicate.
                        dummyObj = FindSearchObj(obj.aa, obj.cc, obj.checksum, obj.protocol, 0);
                        if (dummyObj != null)
                        {
                            if (dummyObj.searched) isFound = true;
                            else dummyObj.searched = true;
                        }
                        // The same device is asked again, now at N81.
                        Int16 foundIndexNeighbor = Protocol.GetModuleName(tempIO, ref tempNameNeighbor);
                        if (foundIndexNeighbor == 0)
                        { 
                            tempIO.parityIndex = 0;
                            tempIO.useDataBit = 8;
                            tempIO.useParity = 0;
                            tempIO.useStopBit = 1;
                            // The name read at N81 replaces the one read at N82.
                            tempName = tempNameNeighbor;
                            // From here on, obj refers to the N81 combination, so later lookups
                            // use its fields. dummyObj can be null when N81 was not in the search
                            // list. In that case the dereferences that follow would throw.
                            obj = dummyObj;
                            if (isFound) return;
                        }
                        else
                        {
                            // The N81 probe failed, so the device is recorded at N82 and obj keeps
                            // pointing at the N82 entry.
                            tempIO.parityIndex = 1;
                            tempIO.useDataBit = 8;
                            tempIO.useParity = 0;
                            tempIO.useStopBit = 2;
                        }
                    }
                }

                // Names shorter than three characters are treated as no module found, even when
                // the call returned success.
                if ((foundIndex == 0) && (tempName.Length >= 3))
                {
                    firmware = 0;
                    tempIO.module.ID = tempName;
                    // Found modules start in operateMode 0, which sends them through the search
                    // branch of AddIOToSearchPort.
                    tempIO.operateMode = 0;
                    dbgMSG = String.Format("ModuleType {0}, findID ={1}", tempIO.module.moduleType, tempName);
                    
                    // Type 0 modules skip the firmware query, so firmware stays 0 for them.
                    if (tempIO.module.moduleType != 0)
                    {
                        // The firmware string is kept only when the query succeeds and returns
                        // more than two characters. Otherwise whatever module.Firmware already
                        // held is converted. The number is compared with the thresholds used
                        // below.
                        Int16 searchFwStatus = Protocol.GetFirmware(tempIO, ref firmwareName);
                        if (searchFwStatus == 0)
                        {
                            if (firmwareName.Length > 2)
                                tempIO.module.Firmware = firmwareName;
                        }
                        firmware = (ushort)Utility.ToFirmware(tempIO.module.Firmware);
                        tempIO.module.hVersion = firmware;
                    }                    
                    // Carrier and multi-port handling applies only to DCON finds. Modbus finds are
                    // added as single modules at the end.
                    if (tempIO.useProtocol < 1)
                    { 
                        // These names are DCON-only carriers whose slots each hold a module with
                        // its own address. The carrier is added first, and then each slot address
                        // in the search list is probed.
                        if ((tempName == "RU-87P1") || (tempName == "RU-87P2") || (tempName == "RU-87P4") || (tempName == "RU-87P8") || (tempName == "ET-87P4") || (tempName == "ET-87P8") || (tempName == "USB-87P1") || (tempName == "USB-87P2") || (tempName == "USB-87P4") || (tempName == "USB-87P8"))    // RU87P1,RU87P2,RU87P4,RU87P8
                        {                        
                            tempIO.alreadyConfig = true;
                            tempIO.dconOnly = true;
                            Int16 ruStatus = -1;                            
                            Byte duStatus = 0;
                            Byte[] buf = new Byte[8];
                            String[] s = tempName.Split('-');
                            // The slot count is the fourth character after the dash. For example,
                            // "RU-87P8" splits into "87P8", and character 3 of that is "8", giving
                            // eight slots.
                            Int16 count = System.Convert.ToInt16(s[1].Substring(3, 1));
                            tempIO.module.slotStatus = new Int16[count];
                            tempIO.module.slotCount = count;
                            
                            if ((tempName.IndexOf("RU") >= 0) || (tempName.IndexOf("USB")>=0)) // RU-87Pn, or USB-87Pn
                            {
                                CmdDebug cmdObj = new CmdDebug("GetRUDipSwitch");
                                // RU and USB units read the dip switch into buf. If the read
                                // fails, autoConfig and ruAddrMode keep their previous values.
                                ruStatus = RU87Protocol.GetRUDipSwitch(tempIO, ref cmdObj, ref duStatus, buf);
                                if (ruStatus == 0)
                                {
                                    // USB units take autoConfig from buf[0] and never use RU
                                    // address mode. RU units take autoConfig from buf[7] and the
                                    // address mode from buf[0].
                                    if (tempName.IndexOf("USB") >= 0)
                                    {
                                        if(buf[0]==1)tempIO.module.autoConfig = true;
                                        else tempIO.module.autoConfig = false;
                                        tempIO.ruAddrMode = false;
                                    }
                                    else
                                    {
                                        if (buf[7] == 1) tempIO.module.autoConfig = true; else tempIO.module.autoConfig = false;
                                        if (buf[0] == 1) tempIO.ruAddrMode = true; else tempIO.ruAddrMode = false;
                                    }                                    
                                }
                            }
                            else if (tempName.IndexOf("ET-87P") >= 0)
                            {
                                // ET units are always treated as auto-configured, with no dip
                                // switch read.
                                tempIO.module.autoConfig = true;
                            }
                            for (Int32 i = 0; i < count; i++)   // RU-87P1,2,4,8 only 1.63
                            {
                                CmdDebug cmdObj = new CmdDebug("GetHotSwapSlotStatus_" + i.ToString());
                                cmdObj.cmdType = 100;
                                // foundIndex is reused as the output here. A failed read leaves
                                // that slot at 0, the array's initial value.
                                ruStatus = RU87Protocol.GetHotSwapSlotStatus(tempIO, ref cmdObj, (Int16)i, ref foundIndex);
                                if (ruStatus == 0)
                                {
                                    tempIO.module.slotStatus[i] = foundIndex;
                                }
                            }                            
                            // The carrier is added before its slots, so it comes before them in
                            // searchIOList.
                            AddIOToSearchPort(tempIO);

                            for (Int32 i = 0; i < count; i++) // RU-87 Pn                            
                            {
                                // Each slot entry copies the carrier's serial settings, so it is
                                // probed with the same baud, format, checksum and protocol.
                                CIO ru87IO = new CIO(this);
                                ru87IO.usePort = tempIO.usePort;
                                ru87IO.module.moduleType = tempIO.module.moduleType;
                                ru87IO.useTimeout = tempIO.useTimeout;
                                ru87IO.useProtocol = tempIO.useProtocol;
                                ru87IO.useBaudrate = tempIO.useBaudrate;
                                ru87IO.useDataBit = tempIO.useDataBit;
                                ru87IO.useParity = tempIO.useParity;
                                ru87IO.parityIndex = tempIO.parityIndex;
                                ru87IO.useChecksum = tempIO.useChecksum;
                                ru87IO.useStopBit = tempIO.useStopBit;
                                ru87IO.module.autoConfig = tempIO.module.autoConfig;
                                ru87IO.isOffline = false;
                                ru87IO.isRemote = false;
                                // RU units with firmware 0xa400 or later, sitting at address 128
                                // or above with dip switch bit 0 set, number their slots from
                                // netAddress - 128. For example, a unit at 130 puts slot 0 at
                                // address 2. Every other case uses netAddress + i + 1, so a unit
                                // at 5 puts slot 0 at address 6.
                                if ((tempName.Substring(0, 2) == "RU") && (firmware >= 0xa400))
                                {
                                    if ((tempIO.netAddress >= 128) && (buf[0] == 1)) // first bit
                                    {
                                        ru87IO.netAddress = (Int16)(tempIO.netAddress + i - 128);
                                    }else
                                    {
                                        ru87IO.netAddress = (Int16)(tempIO.netAddress + i + 1);
                                    }
                                }
                                else
                                {
                                    ru87IO.netAddress = (Int16)(tempIO.netAddress + i + 1); // up to 0xa300 version
                                }
                                String dbgSlotID = string.Empty;
                                String slotstr = string.Empty;
                                // Only slots whose address is in the search list are probed. Each
                                // one is marked searched so the main loop does not probe it a
                                // second time as a stand-alone module.
                                dummyObj = FindSearchObj(ru87IO.netAddress, obj.cc, obj.checksum, obj.protocol, tempIO.useParity);
                                if (dummyObj != null)
                                {
                                    dummyObj.searched = true;
                                    // Slot status 0x00 or 0x80 is treated as "module present". In
                                    // that case the slot ID is read from the carrier and compared
                                    // with the name the address returns. They must match before
                                    // the module is tied to a slot.
                                    if ((tempIO.module.slotStatus[i] == 0x00) || (tempIO.module.slotStatus[i] == 0x80)) // have module
                                    {
                                        CmdDebug cmdObj = new CmdDebug("GetHotSwapSlotID_" + i.ToString());
                                        Int16 idStatus = RU87Protocol.GetHotSwapSlotID(tempIO, ref cmdObj, (Int16)i, ref dbgSlotID);
                                        if (idStatus == 0)
                                        {
                                            cmdObj = new CmdDebug("GetRUSlotModuleName" + i.ToString());
                                            Int16 modStatus = Protocol.GetModuleName(ru87IO, ref slotstr); // RU-87
                                            if ((modStatus == 0) && (slotstr.Length > 3))
                                            {
                                                // When the names match, the entry is tied to slot i
                                                // and flagged ru87K. Otherwise it is kept as a
                                                // stand-alone module with slot -1.
                                                if (slotstr == dbgSlotID)
                                                {
                                                    ru87IO.slotLocate = (Int16)i;
                                                    ru87IO.module.ru87K = true;
                                                }
                                                else
                                                {
                                                    ru87IO.slotLocate = -1;
                                                    ru87IO.module.ru87K = false;
                                                }
                                                ru87IO.dconOnly = true;
                                                ru87IO.module.ID = slotstr;
                                                ru87IO.operateMode = 0;
                                                // Firmware is read with the same rule as for the
                                                // carrier: the string is kept only on success with
                                                // more than two characters.
                                                Int16 ruFwStatus = Protocol.GetFirmware(ru87IO, ref firmwareName);
                                                if (ruFwStatus == 0)
                                                {
                                                    if (firmwareName.Length > 2)
                                                        ru87IO.module.Firmware = firmwareName;
                                                }
                                                ru87IO.module.hVersion = (ushort)Utility.ToFirmware(ru87IO.module.Firmware);
                                                dbgMSG = String.Format("aa={0:X2} cc={1:X2} format {2}  name {3}", obj.aa, obj.cc, Var.parityString[obj.parity], slotstr);
                                                AddIOToSearchPort(ru87IO);
                                            }
                                        }
                                    }
                                    else // no module
                                    {
                                        // For an empty slot the address is still asked for a name.
                                        // A device that answers is added as a stand-alone module
                                        // with slot -1.
                                        CmdDebug cmdObj = new CmdDebug("Get Module Name" + i.ToString());
                                        String ss = string.Empty;
                                        Int16 modStatus = Protocol.GetModuleName(ru87IO, ref ss);
                                        if ((modStatus == 0) && (ss.Length > 3))
                                        {
                                            ru87IO.dconOnly = true;
                                            ru87IO.slotLocate = -1;
                                            ru87IO.module.ru87K = false;
                                            ru87IO.module.ID = ss;
                                            ru87IO.operateMode = 0;
                                            AddIOToSearchPort(ru87IO);
                                        }
                                    }
                                    // Every slot whose address is in the search list is kept in
                                    // the carrier's ruList, whether or not a module was found
                                    // there.
                                    tempIO.ruList.Add(ru87IO);
                                }
                            }                            
                            // The ET and USB carriers stop the search after their slots have been
                            // expanded. The RU carriers let the search go on to further addresses.
                            if ((tempName == "ET-87P4") || (tempName == "ET-87P8") || (tempName == "USB-87P1") || (tempName == "USB-87P2") || (tempName == "USB-87P4") || (tempName == "USB-87P8"))
                            {
                                searchFlag = false;
                            }
                        }                        
                        else if (tempName.Substring(0, 3) == "752")          // 7521, 7522 , 7524                  
                        {    
                            Int16 count = 0;
                            tempIO.dconOnly = true;
                            foundIndex = -1;
                            // For the 752x units, the fourth character of the name gives the
                            // number of sub-ports. For example, "7524" gives 4.
                            count = System.Convert.ToInt16(tempName.Substring(3, 1));
                            tempIO.module.slotStatus = new Int16[count];
                            tempIO.module.slotCount = count;
                            // The unit is added before its sub-ports, so it comes before them in
                            // searchIOList.
                            AddIOToSearchPort(tempIO);
                            for (int i = 0; i < count; i++)  // 7521
                            {
                                CIO subCOMIO = new CIO(this);
                                subCOMIO.usePort = tempIO.usePort;
                                subCOMIO.module.moduleType = tempIO.module.moduleType;
                                subCOMIO.useTimeout = tempIO.useTimeout;
                                subCOMIO.useProtocol = tempIO.useProtocol;
                                subCOMIO.useBaudrate = tempIO.useBaudrate;
                                subCOMIO.useDataBit = tempIO.useDataBit;
                                subCOMIO.useParity = tempIO.useParity;
                                subCOMIO.parityIndex = tempIO.parityIndex;
                                subCOMIO.useChecksum = tempIO.useChecksum;
                                subCOMIO.useStopBit = tempIO.useStopBit;
                                subCOMIO.module.autoConfig = tempIO.module.autoConfig;
                                subCOMIO.isOffline = false;
                                subCOMIO.isRemote = false;
                                subCOMIO.module.subCOMFlag = true;
                                subCOMIO.module.ioDescr = tempIO.module.ioDescr;
                                // Sub-ports take the addresses right after the unit: a unit at 5
                                // with two sub-ports gives 6 and 7.
                                subCOMIO.netAddress = (Int16)(tempIO.netAddress + i + 1); // up to AA 0xa300 version
                                CmdDebug cmdObj = new CmdDebug("Get Module Name" + i.ToString());
                                String slotstr = string.Empty;
                                dummyObj = FindSearchObj(subCOMIO.netAddress, obj.cc, obj.checksum, obj.protocol, tempIO.useParity);
                                // If a sub-port address is outside the search range, expansion
                                // stops at that point. Later sub-ports are never probed.
                                if (dummyObj == null) break;
                                dummyObj.searched = true;
                                Int16 status = Protocol.GetModuleName(subCOMIO, ref slotstr);
                                // A sub-port that answers with a name longer than three characters
                                // is added as a type 0 module named by its index and listed in the
                                // unit's subCOMList. The returned name is not stored. subCOMFlag
                                // makes AddIOToSearchPort skip the plugin in operateMode 1.
                                if ((status == 0) && (slotstr.Length > 3))
                                {                                    
                                    subCOMIO.module.subCOMFlag = true;
                                    // Sub-ports are named from COM3 upward. The first sub-port
                                    // becomes "-COM3".
                                    subCOMIO.module.subCOMIndex = i + 3;
                                    subCOMIO.module.ID = "-COM" + subCOMIO.module.subCOMIndex.ToString();
                                    subCOMIO.module.Aliases = subCOMIO.module.ID;
                                    subCOMIO.module.moduleType = 0;
                                    subCOMIO.supportStatus = true;                                    
                                    AddIOToSearchPort(subCOMIO);
                                    tempIO.subCOMList.Add(subCOMIO);
                                }
                            }
                        }
                        else if  ( (tempName == "8KE4") || (tempName == "8KE8") || 
                            (tempName == "8430") || (tempName == "8830") || (tempName == "8431") || (tempName == "8831") || (tempName == "8441")|| (tempName == "8841")
                            || (tempName == "8410") || (tempName == "8810") || (tempName == "8411") || (tempName == "8811")|| (tempName=="iP-8411")|| (tempName=="iP-8811"))
                        {
                            String mcuSlotID = string.Empty;
                            Int16 mcuTypeID = 0;                            
                            tempIO.module.dconMCU = true;
                            tempIO.module.moduleType = -1;
                            tempIO.dconOnly = true;
                            // The slot count defaults to 4 and is then taken from the name. "8KE8"
                            // uses character 3, which gives 8. "8431" uses character 1, also 8.
                            // "iP-8811" uses character 4, also 8.
                            Int16 count = 4;
                            switch (tempName)
                            {
                                case "8KE4":
                                case "8KE8":
                                    count = System.Convert.ToInt16(tempName.Substring(3, 1));
                                    break;
                                case "8430":
                                case "8431":
                                case "8830":
                                case "8831":
                                case "8410":
                                case "8411":
                                case "8810":
                                case "8811":
                                case "8441":
                                case "8841":
                                    count = System.Convert.ToInt16(tempName.Substring(1, 1));
                                    break;
                                case "iP-8411":
                                case "iP-8811":
                                    count = System.Convert.ToInt16(tempName.Substring(4, 1));                                   
                                    break;
                            }
                            // The main unit is added before slotStatus and slotCount are set.
                            // AddIOToSearchPort therefore sees the values from before this step.
                            AddIOToSearchPort(tempIO);
                            tempIO.module.slotStatus = new Int16[count];
                            tempIO.module.slotCount = count;
                            // GetSlotIO fills the slot ID and type arrays block by block. If the
                            // first block fails, no slot entries are created, but the unit itself
                            // is already in the list.
                            SlotIO slots = new SlotIO();
                            CmdDebug cmdObj = new CmdDebug("GetSlotIO_0");
                            foundIndex = i8KProtocol.GetSlotIO(tempIO, ref cmdObj, slots, 0);
                            if (foundIndex == 0)
                            {
                                // A second slot block is read only for units with more than four
                                // slots. Extra reads depend on firmware: the slot-type query needs
                                // firmware above 0xa196, and the third slot block needs firmware
                                // above 0xa304.
                                if (tempIO.module.slotCount > 4)
                                {
                                    cmdObj = new CmdDebug("GetSlotIO_1");
                                    i8KProtocol.GetSlotIO(tempIO, ref cmdObj, slots, 1);
                                }
                                if (firmware > 0xa196)
                                {
                                    // check slot type, if all slots type are FF then set 8018all to type 1, M module
                                    cmdObj = new CmdDebug("GetSlotType");
                                    i8KProtocol.GetSlotType(tempIO, ref cmdObj, slots);
                                }
                                if (firmware > 0xa304)
                                {
                                    cmdObj = new CmdDebug("GetSlotIO_3");
                                    i8KProtocol.GetSlotIO(tempIO, ref cmdObj, slots,2);
                                }
                                // count comes from the name, so slots.id and slots.type must hold
                                // at least count entries.
                                for (int i = 0; i < count; i++) // 8KE4 , 8KE8
                                {
                                    System.Threading.Thread.Sleep(10);
                                    // Slot entries share the unit's address and serial settings
                                    // and differ only by slotLocate. ParentFirmware keeps the
                                    // unit's firmware string.
                                    CIO ii8KIO = new CIO(this);
                                    ii8KIO.module.ParentFirmware = tempIO.module.Firmware;
                                    ii8KIO.netAddress = tempIO.netAddress;
                                    ii8KIO.usePort = tempIO.usePort;
                                    ii8KIO.useProtocol = tempIO.useProtocol ;
                                    ii8KIO.useTimeout = tempIO.useTimeout;
                                    ii8KIO.useChecksum = tempIO.useChecksum;
                                    ii8KIO.useDataBit = tempIO.useDataBit;
                                    ii8KIO.useParity = tempIO.useParity;
                                    ii8KIO.parityIndex = tempIO.parityIndex;
                                    ii8KIO.useStopBit = tempIO.useStopBit;
                                    ii8KIO.useBaudrate = tempIO.useBaudrate;
                                    ii8KIO.slotLocate = (Int16)i;
                                    ii8KIO.module.remote8K = true;
                                    ii8KIO.dconOnly = true;
                                    // The slot IDs 0x00 and 0xff mean the slot is empty, so no
                                    // entry is created for it.
                                    if ((slots.id[i] != 0x00) && (slots.id[i] != 0xff))
                                    {
                                        String slotModStr = string.Empty;
                                        String mcuRealSlotID = string.Empty;
                                        // mcuSlotID is declared outside the slot loop and is read
                                        // from the MCU only on firmware above 0xa307.
                                        if (firmware > 0xa307)
                                        {
                                            cmdObj = new CmdDebug("GetMCURealSlotID");
                                            foundIndex = i8KProtocol.GetMCURealSlotID(ii8KIO, ref cmdObj, ref mcuSlotID);
                                        }
                                        // Slot type 0 marks an M module. Every other type is
                                        // handled as an A module, where IDs of 0x100 and above are
                                        // treated as Modbus RTU.
                                        if (slots.type[i] == 0) // M module
                                        {
                                            ii8KIO.module.moduleType = 1;
                                            // A few slot IDs map to fixed names. The rest become
                                            // "80" plus the ID as two hex digits, so ID 0x17
                                            // without an MCU ID gives "8017".
                                            if (slots.id[i] == 0x5f)
                                            {
                                                ii8KIO.module.ID = "8015T";
                                            }
                                            else if (slots.id[i] == 0x82)
                                            {
                                                ii8KIO.module.ID = "8082"; // CAN module                                                
                                            }
                                            else if (slots.id[i] == 0x17)
                                            {
                                                if (firmware >= 0xa307)
                                                {
                                                    if (mcuSlotID != "")
                                                    {
                                                        // On firmware 0xa307 and later, the real slot ID
                                                        // from the MCU takes precedence. Its first three
                                                        // characters are replaced with "80".
                                                        ii8KIO.module.ID = "80" + mcuSlotID.Substring(3);
                                                    }
                                                    else
                                                    {
                                                        ii8KIO.module.ID = "80" + slots.id[i].ToString("X2"); // 8011H,8012H,8013H
                                                    }
                                                }else
                                                    ii8KIO.module.ID = "80" + slots.id[i].ToString("X2"); // 8011H,8012H,8013H
                                            }
                                            else if (slots.id[i] == 0x18)
                                            {
                                                ii8KIO.module.ID = "80" + slots.id[i].ToString("X2");
                                                if (firmware >= 0xa307)
                                                {
                                                    if (mcuSlotID != "")
                                                    {
                                                        ii8KIO.module.ID = mcuSlotID;
                                                        ii8KIO.module.ID = "80" + mcuSlotID.Substring(3);
                                                    }
                                                    else
                                                    {
                                                        ii8KIO.module.ID = "80" + slots.id[i].ToString("X2");
                                                    }
                                                }                                                
                                            }
                                            else if (slots.id[i] == 0x19)
                                            {
                                                if (firmware >= 0xa307)
                                                {
                                                    if (mcuSlotID != "")
                                                    {
                                                        ii8KIO.module.ID = "80" + mcuSlotID.Substring(3);
                                                    }
                                                    else
                                                    {
                                                        ii8KIO.module.ID = "80" + slots.id[i].ToString("X2");
                                                    }
                                                }else
                                                    ii8KIO.module.ID = "80" + slots.id[i].ToString("X2");
                                            }
                                            else if (slots.id[i] == 0x28)
                                            {
                                                // For slot ID 0x28 the MCU ID is used only from
                                                // firmware 0xa431 on, a higher threshold than for
                                                // the other M modules.
                                                if (firmware >= 0xa431)
                                                {
                                                    if (mcuSlotID != "")
                                                    {
                                                        ii8KIO.module.ID = "80" + mcuSlotID.Substring(3);
                                                    }
                                                    else
                                                    {
                                                        ii8KIO.module.ID = "80" + slots.id[i].ToString("X2");
                                                    }
                                                }else
                                                    ii8KIO.module.ID = "80" + slots.id[i].ToString("X2");
                                            }
                                            else
                                            {
                                                ii8KIO.module.ID = "80" + slots.id[i].ToString("X2");
                                            }
                                            ii8KIO.module.moduleType = 1;
                                            ii8KIO.module.Aliases = ii8KIO.module.ID;
                                            AddIOToSearchPort(ii8KIO);
                                        }
                                        else // A module
                                        {
                                            ii8KIO.module.moduleType = 2;
                                            // For slot ID 0x7f, a jumper setting is read through
                                            // Get_8017H_Jump. A result of 1 gives "8017HS", and
                                            // any other value gives "8017H_HS".
                                            if (slots.id[i] == 0x7f)
                                            {
                                                i8KProtocol.Get_8017H_Jump(ii8KIO, ref cmdObj, ref mcuTypeID);
                                                if (mcuTypeID == 1)                                                
                                                    ii8KIO.module.ID = "8017HS";
                                                else
                                                    ii8KIO.module.ID = "8017H_HS";
                                            }
                                            else if (slots.id[i] == 0x80)  // 8018HC
                                            {
                                                // From firmware 0xa420 on, slot ID 0x80 uses the MCU
                                                // ID unchanged, without the "80" prefix replacement
                                                // used for M modules.
                                                if(firmware>=0xa420){ 
                                                    if (mcuSlotID != "")
                                                        ii8KIO.module.ID = mcuSlotID;
                                                    else
                                                        ii8KIO.module.ID = "80" + slots.id[i].ToString("X2");
                                                }
                                                else
                                                    ii8KIO.module.ID = "80" + slots.id[i].ToString("X2");
                                            }
                                            else
                                            {
                                                if (slots.id[i] >= 0x100)
                                                {
                                                    ii8KIO.module.moduleType = 0; //Modbus RTU
                                                    // Three-digit hex IDs take the prefix "8". For
                                                    // example, 0x123 becomes "8123".
                                                    ii8KIO.module.ID = "8" + slots.id[i].ToString("X3");
                                                }
                                                else
                                                {
                                                    ii8KIO.module.moduleType = 2;//A module
                                                    ii8KIO.module.ID = "80" + slots.id[i].ToString("X2");
                                                }
                                            }
                                            // The alias follows the chosen ID, so
                                            // AddIOToSearchPort loads the INI under that name.
                                            ii8KIO.module.Aliases = ii8KIO.module.ID;
                                            AddIOToSearchPort(ii8KIO);                                            
                                        }
                                    }
                                }                                
                            }
                            // Only the 84x0, 88x0, 84x1, 88x1 and iP models let the search
                            // continue past this unit. All the others end the search here.
                            if ((tempName == "8410") || (tempName == "8810") || (tempName == "8411") || (tempName == "8811")||(tempName=="iP-8411")||(tempName=="iP-8811"))
                            {

                            }else{                            
                                searchFlag = false;
                            }
                        }  
                        else
                        {
                            dbgMSG = String.Format("AddIOToSearchPort 000 {0},", tempIO.module.ID);                            
                            // Any other DCON name is added as a single module with no expansion.
                            AddIOToSearchPort(tempIO);
                        }           
                    }
                    else
                    {
                        dbgMSG = String.Format("AddIOToSearchPort 111 {0},", tempIO.module.ID);                        
                        // Every Modbus find (useProtocol 1 or above) is added as a single module.
                        AddIOToSearchPort(tempIO);
                    }
                }                
            }
        } // SetSearchFormat()  

    } // end of main class     
} // end of namespace
