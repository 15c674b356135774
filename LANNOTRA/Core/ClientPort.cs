/*
 * Discovers I/O modules on one serial COM port or one TCP-tunnelled port. The constructors and
 * LoadSearchOption read per-port search settings from search\searchConfig.ini into sOption.
 * InitSearchObject then expands those settings into an ordered list of candidate combinations of
 * address, baud index, checksum, protocol and frame format. StartSearch opens the link and starts
 * a background thread whose Searching loop passes each unvisited candidate to SetSearchFormat,
 * which asks for a module name and, for expansion units, walks their slots. Each module found goes
 * through AddIOToSearchPort, which builds its command pools, may run a per-module plugin and
 * appends it to searchIOList. Probes mark candidates as searched so later loop steps skip them,
 * and searchFlag is the stop signal shared by StopSearch, the loop and the probes.
 */
using System;
using System.Text;
using System.Threading;
using System.IO;
using System.Data;
using System.Collections.Generic;
using System.IO.Ports;
using Microsoft.Win32;
using System.Net.Sockets;
using System.Reflection;
using System.Diagnostics;

namespace LANNOTRA
{
    /// <summary>
    /// Holds one port's link, its search options, the candidate list and the modules found. In UART
    /// mode the link is a SerialPort; in TCP mode it is a TcpClient with its NetworkStream.
    /// CommInterface, set by whichever constructor runs, decides which link fields are used. The
    /// UART constructor never creates tcpClient and the TCP constructor never creates uartPort.
    /// </summary>
    public class ClientPort
    {
        public bool isRemotePac;
        public bool enableSharedService;
        /// <summary>
        /// Holds a ConnectMode value cast to int. LoadSearchOption, StartSearch, Searching and
        /// SetSearchFormat branch on it, so it must be set before LoadSearchOption runs.
        /// </summary>
        public int CommInterface;
        /// <summary>
        /// Created only by the TCP constructor; OpenTCP connects it and CloseTCP closes it.
        /// </summary>
        public TcpClient tcpClient;
        /// <summary>
        /// Stream of tcpClient used by the TCP command helpers below. It stays null until OpenTCP
        /// succeeds, so those helpers need a prior successful OpenTCP.
        /// </summary>
        public NetworkStream netStream;
        /// <summary>
        /// Remote TCP port given to the TCP constructor; portNum is derived from it by subtracting
        /// 10000.
        /// </summary>
        public short tcpPort;
        /// <summary>
        /// Slot range filled from the StartSlot and EndSlot keys by LoadPacDetail.
        /// AssignTCPBackplaneCOM sends each value as two hex digits, and both stay 0 if
        /// LoadPacDetail was never called.
        /// </summary>
        public short pacStartSlot;
        public short pacEndSlot;
        public List<tcpCOMObject> tcpCOMList = new List<tcpCOMObject>();
        public string IP = string.Empty;
        /// <summary>
        /// Copied into the pacName of every TCP probe that SetSearchFormat builds.
        /// </summary>
        public string remotePAC = string.Empty;
        /// <summary>
        /// Win32 last-error value captured after serial open attempts; Open() zeroes it again when
        /// the open succeeds.
        /// </summary>
        public int lastError;
        /// <summary>
        /// 255 until a link opens. Open(int, …) and OpenTCP set it to 1, and a failed serial open
        /// puts it back to 255. AddIOToSearchPort loads plugins in operate mode 1, and
        /// updateFileToIO sends commands, only while it is 1.
        /// </summary>
        public int existState = 255;
        /// <summary>
        /// Message of the last exception caught by Open(); cleared again on a successful open.
        /// </summary>
        public string errStr = "";

        /// <summary>
        /// Modules accepted during the current run, in the order they were found. Each IO's
        /// searchedIndex is its position here, and StartSearch clears the list before a new run
        /// starts.
        /// </summary>
        public List<CIO> searchIOList = new List<CIO>();

        /// <summary>
        /// Candidate combinations in probe order, rebuilt by InitSearchObject. Searching walks it,
        /// and SetSearchFormat marks entries as searched so they are not probed twice.
        /// </summary>
        private List<SearchObject> sObjList = new List<SearchObject>();
        /// <summary>
        /// Search settings for this port. LoadSearchOption, LoadXVOptions or LoadBackplaneOptions
        /// fill it, and SaveSearchOption writes it back to the INI file.
        /// </summary>
        public SearchComportOption sOption = new SearchComportOption();

        /// <summary>
        /// Shared INI file. Sections are named COM plus portNum, and InitSearchObject also records
        /// the most recent port under section CURRENT.
        /// </summary>
        private string sOptionPath = Platform.GetAppPath() + "\\search\\searchConfig.ini";
        public bool validPort = true;

        private ManualResetEvent oSignalEvent = new ManualResetEvent(false);
        /// <summary>
        /// Serial link used in UART mode. The UART constructor creates it and the TCP constructor
        /// leaves it null, so Open and its helpers assume UART mode.
        /// </summary>
        public SerialPort uartPort;
        /// <summary>
        /// Shared stop signal: StartSearch sets it and StopSearch clears it. SetSearchFormat also
        /// clears it after some expansion units, which ends the whole run. Searching and the slot
        /// loops check it between probes.
        /// </summary>
        public bool searchFlag = false;
        /// <summary>
        /// True while the link counts as open. Open(int, …) sets it before the serial open is
        /// attempted, and Close and CloseTCP clear it. OpenTCP and updateFileToIO test it.
        /// </summary>
        public bool opened = false;
        public bool beUsed = false;
        /// <summary>
        /// Marks a backplane COM. When set, SetSearchFormat addresses modules by slot,
        /// findSearchedIO matches by slot, and LoadSearchOption forces xvCom off.
        /// </summary>
        public bool backplaneCom = false;
        /// <summary>
        /// Marks an xV-board port, for which LoadSearchOption limits the search to address 1 over
        /// RTU.
        /// </summary>
        public bool xvCom = false;
        /// <summary>
        /// Thread running Searching. Searching sets it back to null when it finishes, and
        /// StopSearch uses it to tell whether a run is active.
        /// </summary>
        private Thread SearchThread;
        /// <summary>
        /// Port number used in the COM name and the INI section name; for TCP ports it is tcpPort
        /// minus 10000.
        /// </summary>
        public short portNum;
        /// <summary>
        /// Turns on the per-candidate log lines written by ShowSearchObj.
        /// </summary>
        public bool debugMode = false;

        //avoid the pac8000 search thread lock
        public bool waitScanStop = false;
        public bool scanStoped = false;

        private Thread readThread;
        private bool readFlag;
        private bool canReadData;

        //This function check if the IO can refresh data
        //And then we can add the IO into the search port object. 
        //Actually this is a filter for the I/O
        public bool CanRefreshIO(CIO io)
        {
            // Returns true for IOs whose moduleType is -1, which is the type SetSearchFormat gives
            // to network probes. It also returns true for IOs reached through their own slot COM
            // port (slotComportNumber above 0). Every other IO gives false, and the ID-prefix
            // branch below only assigns false again. AddIOToSearchPort uses the result to decide
            // whether a plugin may load the module configuration.
            Document.TLog("Search", "CanRefreshIO");
            bool ret = false;
            if (io.module.moduleType == -1)
            {
                ret = true;
            }
            else
            {
                if (io.slotComportNumber > 0)
                {
                    ret = true;
                }
                else
                {
                    if (io.module.ID.Substring(0, 2) != "80" && io.module.ID.Substring(0, 2) != "90"
                        && io.module.ID.Substring(0, 2) != "81" && io.module.ID.Substring(0, 2) != "91"
                        && io.module.moduleType != 0)
                    {
                        ret = false;
                        //if under 87K overlay protocol, we don't need communication with 
                        //other type of I/O modules.
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Prepares a found IO and registers it. It loads the module INI, reads type-specific
        /// settings for probed modules (moduleType -1), fills modPool or dconPool from the INI
        /// command lists and may run the module plugin. It then appends the IO to searchIOList and
        /// raises EventCenter.FindIO. SetSearchFormat calls it once per module, with each
        /// expansion-unit parent added before its slots.
        /// </summary>
        public void AddIOToSearchPort(CIO io)
        {
            Document.TLog("Search", "ClientPort AddIOToSearchPort");
            // hasModuleINI records whether an INI matched the alias. The command lists read below
            // (modTitleList, rtuCmdList, dconCmdList and the others) come from this load and from
            // LoadIOBasicInfo.
            io.hasModuleINI = Document.LoadModuleINI(io.module.Aliases, ref io);

            // Only modules still typed -1 get protocol-specific setup here. Backplane slot modules
            // not on a slot COM port reach this point already typed as DCON and skip it.
            if (io.module.moduleType == -1)
            {
                //Try to check 17Z and set flag ignorewrong checksum
                if (io.isOffline == false)
                {
                    // IDs containing 17Z or 87017D get a single-ended query through AIProtocol.
                    // The local singleEnded value is not stored here, so any lasting effect is
                    // what that call does to io.
                    if (io.module.ID.IndexOf("17Z") >= 0 || io.module.ID.IndexOf("87017D") >= 0)
                    {
                        CmdDebug cmd = new CmdDebug("");
                        byte singleEnded = 0;
                        AIProtocol.Get17ZSingleEnded(io, ref cmd, ref singleEnded);
                    }
                    else
                    {
                        // For IDs containing 7080 or equal to 87082, the type code is read into
                        // io.TT. Modbus IOs (useProtocol above 0) ask for it directly. DCON IOs
                        // read it as part of the module configuration, and the address and format
                        // bytes from that read are discarded.
                        if (io.module.ID.IndexOf("7080") >= 0 || io.module.ID == "87082")
                        {
                            byte TT = 0;
                            CmdDebug cmd = new CmdDebug("GetModuleTypeCode");

                            if (io.useProtocol > 0)
                            {
                                Protocol.GetModuleTypeCode(io, ref cmd, ref TT);
                            }
                            else
                            {
                                byte masterID = 0;
                                byte DSB = 0;
                                Protocol.GetModuleConfig(io, ref cmd, ref TT, ref masterID, ref DSB);
                            }
                            io.TT = TT;
                        }
                    }
                }

                // io is passed by ref, so LoadIOBasicInfo may replace the object before the pools
                // below are built from it.
                Utility.LoadIOBasicInfo(ref io);
                if (io.useProtocol > 0)
                {
                    //We need make sure the I/O is in normal mode
                    //Command 'Set' are all normal mode, so we need 
                    //to use this command to check the mode of the I/O
                    //And then we could get the valid response
                    if (io.hasFinishFirstUpdate == false)
                    {
                        // needUpdateSetCmd is raised only around this one call, which writes the
                        // IO's own netAddress back to it. The call runs only while
                        // hasFinishFirstUpdate is still false.
                        CmdDebug cmdSet = new CmdDebug("SET");
                        cmdSet.needUpdateSetCmd = true;
                        Protocol.SetModbusAddress(io, ref cmdSet, (byte)io.netAddress);
                        cmdSet.needUpdateSetCmd = false;
                    }

                    // modCount indexes lists parallel to modTitleList. rtuCmdList/rtuRecList (RTU)
                    // or asciiCmdList/asciiRecList (ASCII) must have at least as many entries, or
                    // the indexer throws.
                    int modCount = 0;
                    foreach (string item in io.modTitleList)
                    {
                        CmdDebug cmd = new CmdDebug("");
                        cmd.cmdName = io.modTitleList[modCount];
                        cmd.logName = cmd.cmdName;
                        ushort funcCode = 0;
                        ushort refAddr = 0;
                        // GetModbus resolves the function code and register reference address for
                        // this title. Both start at 0 and stay 0 if the lookup sets nothing.
                        ModbusTable.GetModbus(io, ref cmd, ref funcCode, ref refAddr);
                        ModbusReg modReg = new ModbusReg();
                        modReg.funCode = funcCode;
                        modReg.refAddr = refAddr;
                        modReg.cmdName = cmd.cmdName;

                        // useProtocol 1 selects the RTU command and reply lists and 3 selects the
                        // ASCII ones. Any other value leaves cmd and rec as a new ModbusReg has
                        // them.
                        if (io.useProtocol == 1)
                        {
                            modReg.cmd = io.rtuCmdList[modCount];
                            modReg.rec = io.rtuRecList[modCount];
                        }
                        else if (io.useProtocol == 3)
                        {
                            modReg.cmd = io.asciiCmdList[modCount];
                            modReg.rec = io.asciiRecList[modCount];
                        }
                        io.modPool.Add(modReg);
                        modCount++;
                    }
                }
                else
                {
                    // DCON path: one DCONReg is created per dconCmdList entry. Its name comes from
                    // dconTitleList at the same index and its expected reply is empty.
                    if (io.module.moduleType != 0)
                    {
                        int dconCount = 0;
                        foreach (string item in io.dconCmdList)
                        {
                            CmdDebug cmd = new CmdDebug("");
                            cmd.cmdName = io.dconTitleList[dconCount];
                            cmd.logName = cmd.cmdName;

                            DCONReg dReg = new DCONReg();
                            dReg.cmdName = cmd.cmdName;
                            dReg.cmd = item;
                            dReg.rec = "";
                            io.dconPool.Add(dReg);
                            dconCount++;
                        }
                    }
                }
            }

            // The two branches differ in when the plugin runs. Operate mode 1 needs an open port,
            // no recorded load error and CheckNeedLoadConfiguration; every other mode runs the
            // plugin only when load_io_config is set for this port.
            if (io.operateMode == 1)
            {
                // Sub-COM entries, created for 752 units in SetSearchFormat, skip the plugin and
                // are marked error-free.
                if (io.module.subCOMFlag == false)
                {
                    // All five conditions must hold. Because loadCheckErrorCode must already be 0,
                    // an IO with a recorded load error does not get its plugin run here.
                    if (existState == 1 && io.loadCheckErrorCode == 0 && CanRefreshIO(io) && Utility.CheckNeedLoadConfiguration(io) && io.module.moduleDLL != null)
                    {
                        io.needShow = false;
                        // Plugin assemblies are looked up under system\ioLib by the module's DLL
                        // name. The instance comes from moduleNameSpace.moduleClass and is cast to
                        // IPlugin, so a type that does not implement IPlugin throws. A class that
                        // cannot be found yields null, and Execute then throws.
                        string m_file = Platform.GetAppPath() + "\\system\\ioLib\\" + io.module.moduleDLL + ".dll";
                        if (io.module.moduleDLL == "")
                        {
                            Document.LoadModuleINI(io.module.ID, ref io);
                        }
                        Assembly asm = Assembly.LoadFrom(m_file);
                        IPlugin m_function = (IPlugin)asm.CreateInstance(io.module.moduleNameSpace + "." + io.module.moduleClass);
                        m_function.Execute(io, false, false);
                        //if the module configuration match with the information in INI file, we can directly get the information
                        List<string> cmpErrors = CmpIOConfig(io);
                        if (cmpErrors.Count == 0)
                        {
                            io.loadCheckErrorCode = 0;
                        }
                    }
                }
                else
                {
                    io.loadCheckErrorCode = 0;
                }
            }
            else
            {
                #region load I/O configuration
                // Var.lockUI is held for the whole configuration load and released on both the
                // normal and the exception path.
                Var.lockUI = true;
                try
                {
                    // The error code is cleared first, so outside operate mode 1 a module is never
                    // rejected for a configuration mismatch.
                    io.loadCheckErrorCode = 0;
                    if (CanRefreshIO(io) == true)
                    {
                        if (sOption.needLoadIOConfig && io.module.moduleDLL != null)
                        {
                            io.needShow = false;
                            string m_file = Platform.GetAppPath() + "\\system\\ioLib\\" + io.module.moduleDLL + ".dll";
                            Assembly asm = Assembly.LoadFrom(m_file);
                            IPlugin m_function = (IPlugin)asm.CreateInstance(io.module.moduleNameSpace + "." + io.module.moduleClass);
                            // Var.enterModule is raised only for the duration of the plugin call.
                            Var.enterModule = true;
                            m_function.Execute(io, false, false);
                            Var.enterModule = false;
                            io.alreadyConfig = true;
                        }
                    }
                }
                catch (Exception)
                {
                    Var.lockUI = false;
                }
                Var.lockUI = false;
                #endregion

            }

            // searchedIndex is the position the IO is about to take, for example 0 for the first
            // module of a run.
            io.searchedIndex = (short)searchIOList.Count;
            // Slot COM modules opened their own port in SetSearchFormat. That port is closed here
            // once the IO is registered, unless loadCheckErrorCode is -2.
            if (io.slotComportNumber > 0 && io.loadCheckErrorCode != -2)
            {
                io.CloseSlotComport();
            }
            searchIOList.Add(io);
            Document.TLog("Search", "searchIOList Count = " + searchIOList.Count.ToString());
            Document.TLog("Search", "AddIOToSearchPort = " + io.module.ID);
            // Listeners are notified only after the IO is in searchIOList, so a handler can
            // already find it there.
            EventCenter.FindIO(io);
        }

        /// <summary>
        /// Changes data bits, parity and stop bits on the existing serial port without reopening
        /// it. Stop bit 2 gives two stop bits and any other value gives one. Parity 1 is Odd, 2 is
        /// Even and anything else is None, the same numbering SetSearchFormat stores in useParity.
        /// Returns 0 on success or when uartPort is null (TCP mode), and -3 after raising an event
        /// if the driver throws an IOException.
        /// </summary>
        public short ChangeFormat(Byte databit, Byte parity, Byte stopbit)
        {
            Document.TLog("Search", "ChangeFormat");
            try
            {
                if (uartPort != null)
                {
                    // ParityReplace makes SerialPort put the byte value of the character F in
                    // place of any received byte with a parity error.
                    uartPort.ParityReplace = Convert.ToByte('F');
                    uartPort.DataBits = databit;
                    // Only 1 and 2 are honoured as stop-bit counts; 0, 3 or any other value fall
                    // back to one stop bit rather than being cast to the enum.
                    if (stopbit == 1)
                    {
                        uartPort.StopBits = StopBits.One;
                    }
                    else if (stopbit == 2)
                    {
                        uartPort.StopBits = StopBits.Two;
                    }
                    else
                    {
                        uartPort.StopBits = StopBits.One;

                    }
                    if (parity == 0)
                    {
                        uartPort.Parity = Parity.None;
                    }
                    else if (parity == 1)
                    {
                        uartPort.Parity = Parity.Odd;
                    }
                    else if (parity == 2)
                    {
                        uartPort.Parity = Parity.Even;
                    }
                    else
                    {
                        uartPort.Parity = Parity.None;
                    }
                    // Short pause so the new framing is in effect before the next transfer.
                    System.Threading.Thread.Sleep(2);
                }
            }
            catch (System.IO.IOException ex)
            {
                EventCenter.Raise("Change Data Format of COM" + portNum.ToString() + "(," + databit.ToString() + "," + parity.ToString() + "," + stopbit.ToString() + ") Error " + ex.Message, "Change communication dataformat failed");
                return (-3);
            }
            return (0);
        }

        //Change baudrate without using CL_ChangeCommBaudrate()
        public short ChangeBaudrate(int baudrate)
        {
            // Sets the baud rate on the serial port in place. Returns 0 on success or when
            // uartPort is null, and -3 after raising an event on IOException; other exception
            // types are not caught here.
            Document.TLog("Search", "ChangeBaudrate");
            try
            {
                if (uartPort != null)
                {
                    uartPort.BaudRate = baudrate;
                    System.Threading.Thread.Sleep(2);
                }
            }
            catch (System.IO.IOException ex)
            {
                EventCenter.Raise("Exception to change Comport " + portNum.ToString() + "Baud Rate " + baudrate.ToString() + " " + ex.Message, "Change baud rate failed");
                return (-3);
            }
            return (0);
        }

        /// <summary>
        /// Opens the serial port with the given framing if it is closed. An already open port is
        /// left as it is and 0 is returned, so the framing passed in is then ignored. stopbit and
        /// parity are cast straight to the .NET enums: 1 gives StopBits.One, 2 gives StopBits.Two,
        /// and parity 0, 1 and 2 give None, Odd and Even. opened and existState are set before the
        /// attempt. On IOException the Win32 last error is recorded and buffers are discarded if
        /// the port did open; an event is then raised, Close clears opened, existState returns to
        /// 255, and the result is -3.
        /// </summary>
        public short Open(int baudrate, Byte databit, Byte parity, Byte stopbit)
        {
            Document.TLog("Search", "Open baud " + uartPort.PortName + "_opened = " + uartPort.IsOpen.ToString());
            if (uartPort.IsOpen == false)
            {
                opened = true;
                existState = 1;
                //改變Comport的baudrate
                uartPort.BaudRate = baudrate;
                uartPort.DataBits = databit;
                uartPort.StopBits = (StopBits)stopbit;
                uartPort.Parity = (Parity)parity;
                try
                {
                    uartPort.Open();
                }
                catch (System.IO.IOException ex)
                {
                    lastError = winPlatform.GetLastError();
                    if (uartPort.IsOpen)
                    {
                        uartPort.DiscardInBuffer();
                        uartPort.DiscardOutBuffer();
                    }
                    EventCenter.Raise("Open COM Port " + uartPort.PortName + " Last Error " + lastError.ToString(), ex.Message);
                    Close();
                    existState = 255;
                    return (-3);
                }
            }
            return (0);
        }

        /// <summary>
        /// Opens or reopens the serial port at 115200 baud, 8 data bits, no parity and one stop
        /// bit. An open port is closed first, so this also undoes any framing set by ChangeFormat
        /// or ChangeBaudrate. On success errStr and lastError are cleared and existState becomes 1.
        /// Any exception is caught, its message is kept in errStr, and false is returned.
        /// StartSearch and updateFileToIO open the port through this overload.
        /// </summary>
        public bool Open()
        {
            Document.TLog("Search", "Open");
            try
            {
                if (uartPort.IsOpen == false)
                {
                    short ret = Open(115200, 8, 0, 1);
                    // lastError is read right after the attempt and zeroed again below if the open
                    // succeeded.
                    lastError = winPlatform.GetLastError();
                    if (ret == 0)
                    {
                        errStr = "";
                        lastError = 0;
                        existState = 1;
                        opened = true;
                    }
                    return (ret == 0);
                }
                uartPort.Close();
                short ret1 = Open(115200, 8, 0, 1);

                lastError = winPlatform.GetLastError();
                if (ret1 == 0)
                {
                    errStr = "";
                    lastError = 0;
                    existState = 1;
                    opened = true;
                    return (true);
                }
                return (false);
            }
            catch (System.Exception ex)
            {
                errStr = ex.Message;
                lastError = winPlatform.GetLastError();
                return (false);
            }

        }

        /// <summary>
        /// Closes the serial port and clears opened. In TCP mode, where uartPort is null, it does
        /// nothing.
        /// </summary>
        public void Close()
        {
            Document.TLog("Search", "Close");
            if (uartPort != null)
            {
                // Spins without sleeping while Var.uartReading reports a read in progress. It
                // leaves either by clearing uartReading itself once Var.lockUI is false, or when
                // another thread clears uartReading. While lockUI stays true, the loop keeps the
                // calling thread busy.
                while (Var.uartReading)
                {
                    if (!Var.lockUI)
                    {
                        Var.uartReading = false;
                        break;
                    }
                }
                opened = false;
                uartPort.Close();
            }
        }
        /// <summary>
        /// Creates a serial ClientPort for COM port number port. If ClientPool already knows the
        /// port, its backplane and xV flags are copied before LoadSearchOption runs, because that
        /// method picks its presets from them. Otherwise a plain pacCOM entry covering slots 0 to
        /// 256 is added to ClientPool.pacPortList and LoadSearchOption is not called. sOption then
        /// stays as SearchComportOption's constructor left it until StartSearch calls
        /// InitSearchObject.
        /// </summary>
        public ClientPort(short port)
        {
            Document.TLog("Search", "ClientPort");
            CommInterface = (int)ConnectMode.UART;
            FileUtil.MKDir(Platform.GetAppPath() + "\\search\\project");
            portNum = port;
            pacCOM po = ClientPool.GetPacCOM(port);
            if (po != null)
            {
                backplaneCom = po.isBackplaneCOM;
                xvCom = po.xVBoard;
                LoadSearchOption();
                uartPort = new System.IO.Ports.SerialPort();
                // Ports 10 and above on OSID 1, 2 or 5 get the $device//COM form of the name.
                // Every other case uses the plain form, for example port 3 gives COM3.
                if (port >= 10)
                {
                    if (Platform.OSID == 1 || Platform.OSID == 2 || Platform.OSID == 5)
                    {
                        uartPort.PortName = @"$device//COM" + portNum.ToString();
                    }
                    else
                    {
                        uartPort.PortName = "COM" + portNum.ToString();
                    }
                }
                else
                {
                    uartPort.PortName = "COM" + portNum.ToString();
                }
            }
            else
            {
                uartPort = new System.IO.Ports.SerialPort();
                uartPort.PortName = "COM" + portNum.ToString();
                pacCOM po1 = new pacCOM();
                po1.portName = uartPort.PortName;
                po1.isBackplaneCOM = false;
                po1.startSlot = 0;
                po1.endSlot = 256;
                ClientPool.pacPortList.Add(po1);
            }
        }
        /// <summary>
        /// Creates a ClientPort for a TCP link to ipAdd:ePort without connecting; OpenTCP connects
        /// later. portNum is ePort minus 10000, so port 10003 uses the COM3 section of the search
        /// INI. CommInterface is set to TCP_IP before LoadSearchOption so that method takes its TCP
        /// branch.
        /// </summary>
        public ClientPort(string ipAdd, short ePort)
        {
            Document.TLog("Search", "ClientPort IP");
            IP = ipAdd;
            tcpPort = ePort;
            tcpClient = new System.Net.Sockets.TcpClient();
            portNum = (short)(ePort - 10000);
            CommInterface = (int)ConnectMode.TCP_IP;
            LoadSearchOption();
        }
        /// <summary>
        /// Connects once and keeps the stream in netStream for the command helpers and the protocol
        /// code. A later call while opened is true returns true without reconnecting. Connection
        /// failures raised as IOException or SocketException give false; any other exception
        /// propagates. The 10 ms pause follows only a fresh connect.
        /// </summary>
        public bool OpenTCP()
        {
            Document.TLog("Search", "OpenTCP");
            if (opened == false)
            {
                try
                {
                    tcpClient.Connect(IP, tcpPort);
                    netStream = tcpClient.GetStream();
                    existState = 1;
                    opened = true;
                }
                catch (IOException)
                {
                    return (false);
                }
                catch (SocketException)
                {
                    return (false);
                }
                System.Threading.Thread.Sleep(10);
            }
            return (true);
        }

        /// <summary>
        /// Reads system\pac\&lt;pac&gt;.ini line by line as key=value and returns the RemoteCOM
        /// entries. Model must equal pac, or null is returned at once and anything read so far is
        /// dropped. BackPlane or XVBoard values containing COM fill the matching out port, set that
        /// flag and clear the other, so whichever key comes later in the file wins. StartSlot and
        /// EndSlot fill pacStartSlot and pacEndSlot for AssignTCPBackplaneCOM; unlisted keys are
        /// ignored.
        /// </summary>
        public List<string> LoadPacDetail(string pac, ref string backplanePort, ref string xvPort)
        {
            Document.TLog("Search", "LoadPacDetail");
            String pacPath = FileUtil.GetAppPath() + @"\system\pac\";
            List<string> returnStringList = new List<string>();
            returnStringList.Clear();
            // The file is decoded as UTF-8, and a missing file makes the StreamReader constructor
            // throw out of this method.
            StreamReader sRd = new StreamReader(pacPath + pac + ".ini", Encoding.UTF8);
            while (!sRd.EndOfStream)
            {
                string s = sRd.ReadLine();
                string[] sArray = s.Split('=');
                switch (sArray[0].Trim())
                {
                    case "Model":
                        if (sArray[1].Trim() != pac)
                        {
                            return (null);
                        }
                        break;
                    case "Platform":
                        break;
                    case "BackPlane":
                        if (sArray[1].Trim().IndexOf("COM") >= 0)
                        {
                            backplanePort = sArray[1].Trim();
                            backplaneCom = true;
                            xvCom = false;
                        }
                        break;
                    case "XVBoard":
                        if (sArray[1].Trim().IndexOf("COM") >= 0)
                        {
                            xvPort = sArray[1].Trim();
                            xvCom = true;
                            backplaneCom = false;
                        }
                        break;
                    case "StartSlot":
                        pacStartSlot = Convert.ToInt16(sArray[1].Trim());
                        break;
                    case "EndSlot":
                        pacEndSlot = Convert.ToInt16(sArray[1].Trim());
                        break;

                    case "RemoteCOM":
                        // RemoteCOM=COM2, COM3 gives [COM2, COM3]. Each item is trimmed, and an
                        // empty value still yields one empty string.
                        string[] strArray1 = sArray[1].Split(',');
                        if (strArray1.Length > 0)
                        {
                            for (int i = 0; i < strArray1.Length; i++)
                            {
                                returnStringList.Add(strArray1[i].Trim());
                            }
                        }
                        break;
                }
            }
            sRd.Close();
            return (returnStringList);
        }

        /// <summary>
        /// Prepares sOption for an xV board from the same pac INI. It allows baud index 10 only and
        /// RTU only, and takes StartSlot and EndSlot as the address range. It returns false if
        /// Model does not match pac. Platform, BackPlane and RemoteCOM lines are read and ignored.
        /// The candidate list is rebuilt from these values at the next StartSearch.
        /// </summary>
        public bool LoadXVOptions(string pac)
        {
            Document.TLog("Search", "LoadXVOptions");
            String pacPath = FileUtil.GetAppPath() + @"\system\pac\";
            sOption.baudrate.Clear();
            sOption.baudrate.Add(10);
            sOption.useASCII = false;
            sOption.useDCON = false;
            sOption.useRTU = true;

            StreamReader sRd = new StreamReader(pacPath + pac + ".ini", Encoding.UTF8);
            while (!sRd.EndOfStream)
            {
                string s = sRd.ReadLine();
                string[] sArray = s.Split('=');
                switch (sArray[0].Trim())
                {
                    case "Model":
                        if (sArray[1].Trim() != pac)
                        {
                            return (false);
                        }
                        break;
                    case "Platform":
                        break;
                    case "BackPlane":
                        break;
                    case "XVBoard":
                        if (sArray[1].Trim().IndexOf("COM") >= 0)
                        {
                            xvCom = true;
                            backplaneCom = false;
                        }
                        break;
                    case "StartSlot":
                        sOption.startAddress = Convert.ToInt16(sArray[1].Trim());
                        break;
                    case "EndSlot":
                        sOption.endAddress = Convert.ToInt16(sArray[1].Trim());
                        break;

                    case "RemoteCOM":
                        break;
                }
            }
            sRd.Close();

            return (true);
        }

        /// <summary>
        /// Backplane counterpart of LoadXVOptions: baud index 10 only, DCON only, and the address
        /// range from StartSlot and EndSlot. Unlike LoadXVOptions it leaves backplaneCom and xvCom
        /// as they are. Returns false on a Model mismatch.
        /// </summary>
        public bool LoadBackplaneOptions(string pac)
        {
            Document.TLog("Search", "LoadBackplaneOptions");
            String pacPath = FileUtil.GetAppPath() + @"\system\pac\";
            sOption.baudrate.Clear();
            sOption.baudrate.Add(10);
            sOption.useASCII = false;
            sOption.useDCON = true;
            sOption.useRTU = false;
            StreamReader sRd = new StreamReader(pacPath + pac + ".ini", Encoding.UTF8);
            while (!sRd.EndOfStream)
            {
                string s = sRd.ReadLine();
                string[] sArray = s.Split('=');
                switch (sArray[0].Trim())
                {
                    case "Model":
                        if (sArray[1].Trim() != pac)
                        {
                            return (false);
                        }
                        break;
                    case "BackPlane":
                        break;
                    case "StartSlot":
                        sOption.startAddress = Convert.ToInt16(sArray[1].Trim());
                        break;
                    case "EndSlot":
                        sOption.endAddress = Convert.ToInt16(sArray[1].Trim());
                        break;
                    case "RemoteCOM":
                        break;
                }
            }
            sRd.Close();
            return (true);
        }

        /// <summary>
        /// Sends the C:Z command followed by CR on the TCP stream and waits 10 ms for a reply. The
        /// result is true only if the first Read, of up to 200 bytes, contains a carriage return
        /// (byte 13). The reply text itself is not compared, so a reply split across reads or
        /// lacking a CR gives false. netStream must exist, so OpenTCP has to have succeeded first.
        /// </summary>
        public bool ExitTCPCOM()
        {
            Document.TLog("Search", "ExitTCPCOM");
            byte[] Rsp = new byte[256];
            string Rsp1 = string.Empty;
            int j = 0;
            if (netStream.CanWrite)
            {
                Byte[] Cmd = new Byte[256];
                string tempCmd = "C:Z\r";
                Cmd = Var.Str2AscArr(tempCmd);
                // The byte count written is the command's character count, so Str2AscArr has to
                // produce one byte per character.
                netStream.Write(Cmd, 0, tempCmd.Length);
            }
            System.Threading.Thread.Sleep(10);
            if (netStream.CanRead && netStream.CanRead)
            {
                Byte[] rspByteArr = new Byte[256];
                int readCount = 0;
                // NetworkStream.Read blocks until at least one byte arrives; a return of 0 means
                // the remote side closed the connection.
                readCount = netStream.Read(rspByteArr, 0, 200);
                if (readCount > 0)
                {
                    for (int i = 0; i < readCount; i++)
                    {
                        // Bytes are copied until the first CR, which is replaced by 0 to end the
                        // string before AscArr2Str converts it.
                        Rsp[j] = rspByteArr[i];
                        if (rspByteArr[i] == 13)
                        {
                            Rsp[j] = (Byte)0;
                            Rsp1 = Var.AscArr2Str(Rsp);
                            return (true);
                        }
                        j++;
                    }
                }
                else
                {
                    return (false);
                }
            }
            return (false);
        }

        /// <summary>
        /// Same exchange as ExitTCPCOM, using a B command that carries the COM number and slot
        /// range as two upper-case hex digits each. For example, comNum 3, pacStartSlot 0 and
        /// pacEndSlot 7 send B:03:00:07 plus CR. Searching sends this before probing a backplane
        /// port over TCP. It returns true only if the first reply chunk contains a CR.
        /// </summary>
        public bool AssignTCPBackplaneCOM(int comNum)
        {
            Document.TLog("Search", "AssignTCPBackplaneCOM");
            byte[] Rsp = new byte[256];
            string Rsp1 = string.Empty;
            int j = 0;
            if (netStream.CanWrite)
            {
                Byte[] Cmd = new Byte[256];
                string tempCmd = "B:" + comNum.ToString("X2") + ":" + pacStartSlot.ToString("X2") + ":" + pacEndSlot.ToString("X2") + "\r";
                Cmd = Var.Str2AscArr(tempCmd);
                netStream.Write(Cmd, 0, tempCmd.Length);
            }
            System.Threading.Thread.Sleep(10);
            if (netStream.CanRead && netStream.CanRead)
            {
                Byte[] rspByteArr = new Byte[256];
                int readCount = 0;
                readCount = netStream.Read(rspByteArr, 0, 200);
                if (readCount > 0)
                {
                    for (int i = 0; i < readCount; i++)
                    {
                        Rsp[j] = rspByteArr[i];
                        if (rspByteArr[i] == 13)
                        {
                            Rsp[j] = (Byte)0;
                            Rsp1 = Var.AscArr2Str(Rsp);
                            return (true);
                        }
                        j++;
                    }
                }
                else
                {
                    return (false);
                }
            }
            return (false);
        }

        /// <summary>
        /// Same exchange using a V command with the COM number as two hex digits; for example
        /// comNum 12 sends V:0C plus CR. It returns true only if the first reply chunk contains a
        /// CR.
        /// </summary>
        public bool AssignTCPXVCOM(int comNum)
        {
            Document.TLog("Search", "AssignTCPXVCOM");
            byte[] Rsp = new byte[256];
            string Rsp1 = string.Empty;
            int j = 0;
            if (netStream.CanWrite)
            {
                Byte[] Cmd = new Byte[256];
                string tempCmd = "V:" + comNum.ToString("X2") + "\r";
                Cmd = Var.Str2AscArr(tempCmd);
                netStream.Write(Cmd, 0, tempCmd.Length);
            }
            System.Threading.Thread.Sleep(10);
            if (netStream.CanRead && netStream.CanRead)
            {
                Byte[] rspByteArr = new Byte[256];
                int readCount = 0;
                readCount = netStream.Read(rspByteArr, 0, 200);
                if (readCount > 0)
                {
                    for (int i = 0; i < readCount; i++)
                    {
                        Rsp[j] = rspByteArr[i];
                        if (rspByteArr[i] == 13)
                        {
                            Rsp[j] = (Byte)0;
                            Rsp1 = Var.AscArr2Str(Rsp);
                            return (true);
                        }
                        j++;
                    }
                }
                else
                {
                    return (false);
                }
            }
            return (false);
        }

        /// <summary>
        /// Clears opened, then closes the stream and the client; it relies on OpenTCP having
        /// created netStream. A closed TcpClient cannot connect again, so a new connection needs a
        /// new ClientPort.
        /// </summary>
        public void CloseTCP()
        {
            Document.TLog("Search", "CloseTCP");
            opened = false;
            netStream.Close();
            tcpClient.Close();
        }

        /// <summary>
        /// Looks up a found module equivalent to tIO. On a backplane port the match is by address,
        /// slot and module ID. Elsewhere it is by address plus baud index, checksum, frame fields
        /// and protocol, ignoring the ID. The first match in search order is returned, or null. The
        /// slots of a remote 8K unit share the parent's address and settings on a non-backplane
        /// port, so for them the parent, added first, is what comes back.
        /// </summary>
        public CIO findSearchedIO(CIO tIO)
        {
            Document.TLog("Search", "findSearchedIO");
            foreach (CIO cIO in searchIOList)
            {
                if (backplaneCom)
                {
                    if (tIO.netAddress == cIO.netAddress && tIO.slotLocate == cIO.slotLocate && tIO.module.ID == cIO.module.ID)
                    {
                        return (cIO);
                    }
                }
                else
                {
                    if (tIO.netAddress == cIO.netAddress
                        && tIO.useBaudrate == cIO.useBaudrate
                        && tIO.useChecksum == cIO.useChecksum
                        && tIO.useParity == cIO.useParity
                        && tIO.useDataBit == cIO.useDataBit
                        && tIO.useStopBit == cIO.useStopBit
                        && tIO.useProtocol == cIO.useProtocol)
                    {
                        return (cIO);
                    }
                }
            }
            return (null);
        }

        /// <summary>
        /// Sends an offline IO's stored DCON commands through each searched module with the same
        /// address and settings. Offline IOs return at once, and so does the whole call if
        /// existState is not 1 when a match is found. Commands go out only when the port was not
        /// open yet, after Open() has reopened it at 115200 8N1, and only for DCON (useProtocol 0).
        /// </summary>
        public bool updateFileToIO(CIO tIO)
        {
            Document.TLog("Search", "updateFileToIO");
            bool ret = false;
            if (tIO.isOffline == true)
            {
                return (false);
            }
            foreach (CIO cIO in searchIOList)
            {
                if (tIO.netAddress == cIO.netAddress
                    && tIO.useBaudrate == cIO.useBaudrate
                    && tIO.useChecksum == cIO.useChecksum
                    && tIO.useParity == cIO.useParity
                    && tIO.useDataBit == cIO.useDataBit
                    && tIO.useStopBit == cIO.useStopBit
                    && tIO.useProtocol == cIO.useProtocol)
                {
                    if (existState == 1)
                    {
                        if (opened == false)
                        {
                            Open();
                            if (tIO.useProtocol == 0)
                            {
                                int dconCount = 0;
                                foreach (string item in tIO.offlineCmdList)
                                {
                                    short TT = 0;
                                    short status = 0;
                                    string strValue = string.Empty;
                                    CmdDebug myCmd = new CmdDebug(tIO.offlineTitleList[dconCount]);
                                    // Each stored entry is converted with OffLineIO.ToDCON for
                                    // this IO and run as command type 11. Titles come from
                                    // offlineTitleList at the same index, so that list must be at
                                    // least as long as offlineCmdList.
                                    string tCmd = OffLineIO.ToDCON(item, tIO);
                                    myCmd.cmd = tCmd;
                                    myCmd.cmdType = 11;

                                    tIO.doDCONCmd(myCmd, ref TT, item, ref strValue, ref status);
                                    dconCount++;
                                }
                            }
                        }
                    }
                    else
                    {
                        return (ret);
                    }
                }
            }
            return (ret);
        }

        /// <summary>
        /// Fills sOption from section COMn of searchConfig.ini and then rebuilds the candidate
        /// list. Serial backplane and xV ports get fixed presets, and only load_io_config is read
        /// from the file for them. Other serial ports and TCP ports read every key, and TCP ports
        /// also read activated. Each option group is then repaired so it cannot be empty. A value
        /// that does not parse makes the Convert call throw out of this method.
        /// </summary>
        public void LoadSearchOption()
        {
            Document.TLog("Search", "ClientPort LoadSearchOption");
            string sec = "COM" + portNum.ToString();
            INI iniFile = new INI(sOptionPath, false);
            string strValue = string.Empty;
            bool validIndexFlag = false;

            sOption.portNumber = portNum;
            if (CommInterface == (int)ConnectMode.UART)
            {
                if (backplaneCom)
                {
                    xvCom = false;
                    // Backplane address ranges depend on the OS. XPE and Android count slots from
                    // 0 to GetSlotCount()-1; CE and the DOS types count from 1 to GetSlotCount().
                    // For example, 8 slots give 0..7 or 1..8, and other platforms keep the
                    // previous range.
                    if (Utility.OSPlatform == (int)OSType.XPE || Utility.OSPlatform == (int)OSType.Android)
                    {
                        sOption.startAddress = 0;
                        sOption.endAddress = (short)(Platform.GetSlotCount() - 1);
                    }
                    else if (Utility.OSPlatform == (int)OSType.CE || Utility.OSPlatform == (int)OSType.DOS || Utility.OSPlatform == (int)OSType.DOS622)
                    {
                        sOption.startAddress = 1;
                        sOption.endAddress = (short)(Platform.GetSlotCount());
                    }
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
                    // Only load_io_config comes from the file for backplane ports; a missing key
                    // reads as False.
                    iniFile.ReadINI(sec, "load_io_config", "False", ref strValue);
                    sOption.needLoadIOConfig = System.Convert.ToBoolean(strValue);
                }
                else if (xvCom)
                {
                    backplaneCom = false;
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
                    iniFile.ReadINI(sec, "load_io_config", "False", ref strValue);
                    sOption.needLoadIOConfig = System.Convert.ToBoolean(strValue);

                }
                else
                {
                    sec = "COM" + portNum.ToString();
                    iniFile.ReadINI(sec, "start", "0", ref strValue);
                    sOption.startAddress = System.Convert.ToInt16(strValue);
                    iniFile.ReadINI(sec, "end", "255", ref strValue);
                    sOption.endAddress = System.Convert.ToInt16(strValue);
                    // A reversed range falls back to the full range; for example start 200 with
                    // end 100 becomes 0..255.
                    if (sOption.endAddress < sOption.startAddress)
                    {
                        sOption.startAddress = 0;
                        sOption.endAddress = 255;
                    }
                    iniFile.ReadINI(sec, "timeout", "300", ref strValue);
                    sOption.useTimeout = System.Convert.ToInt16(strValue);
                    sOption.baudrate.Clear();
                    // Keys are cc plus the hex index, read from ccA (10) down to cc3 (3), so
                    // enabled indexes enter the list in descending order. For example, ccA=1 and
                    // cc6=1 give [10, 6].
                    for (short cc = 10; cc > 2; cc--)
                    {
                        iniFile.ReadINI(sec, "cc" + string.Format("{0:X}", cc), "0", ref strValue);
                        if (strValue == "1")
                        {
                            validIndexFlag = true;
                            sOption.baudrate.Add(cc);
                        }
                    }
                    // With no cc key set to 1, the list falls back to indexes 10 and 6, so
                    // InitSearchObject always finds a first entry.
                    if (validIndexFlag == false)
                    {
                        sOption.baudrate.Add(10);
                        sOption.baudrate.Add(6);
                    }
                    iniFile.ReadINI(sec, "check0", "True", ref strValue);
                    sOption.noChecksum = System.Convert.ToBoolean(strValue);
                    iniFile.ReadINI(sec, "check1", "False", ref strValue);
                    sOption.needChecksum = System.Convert.ToBoolean(strValue);
                    // At least one checksum mode stays on; both set to False turns on the
                    // no-checksum search only.
                    if (sOption.noChecksum == false && sOption.needChecksum == false)
                    {
                        sOption.noChecksum = true;
                    }
                    iniFile.ReadINI(sec, "dcon", "True", ref strValue);
                    sOption.useDCON = System.Convert.ToBoolean(strValue);
                    iniFile.ReadINI(sec, "rtu", "True", ref strValue);
                    sOption.useRTU = System.Convert.ToBoolean(strValue);
                    iniFile.ReadINI(sec, "ascii", "False", ref strValue);
                    sOption.useASCII = System.Convert.ToBoolean(strValue);
                    // If all three protocols are off, DCON is turned on.
                    if (sOption.useDCON == false && sOption.useRTU == false && sOption.useASCII == false)
                    {
                        sOption.useDCON = true;
                    }
                    iniFile.ReadINI(sec, "n81", "True", ref strValue);
                    sOption.useN81 = System.Convert.ToBoolean(strValue);
                    iniFile.ReadINI(sec, "n82", "False", ref strValue);
                    sOption.useN82 = System.Convert.ToBoolean(strValue);
                    iniFile.ReadINI(sec, "even", "False", ref strValue);
                    sOption.useEven = System.Convert.ToBoolean(strValue);
                    iniFile.ReadINI(sec, "odd", "False", ref strValue);
                    sOption.useOdd = System.Convert.ToBoolean(strValue);
                    iniFile.ReadINI(sec, "ru_address", "False", ref strValue);
                    sOption.needRUAddrMode = System.Convert.ToBoolean(strValue);
                    iniFile.ReadINI(sec, "load_io_config", "False", ref strValue);
                    sOption.needLoadIOConfig = System.Convert.ToBoolean(strValue);
                    // If no frame format is chosen, N81 is turned on.
                    if (sOption.useN81 == false && sOption.useN82 == false && sOption.useEven == false && sOption.useOdd == false)
                    {
                        sOption.useN81 = true;
                    }
                }
            }
            else
            {
                // TCP ports read the same keys as a plain serial port plus activated, with the
                // same fallbacks for empty groups.
                sec = "COM" + portNum.ToString();
                iniFile.ReadINI(sec, "start", "0", ref strValue);
                sOption.startAddress = System.Convert.ToInt16(strValue);
                iniFile.ReadINI(sec, "end", "255", ref strValue);
                sOption.endAddress = System.Convert.ToInt16(strValue);
                if (sOption.endAddress < sOption.startAddress)
                {
                    sOption.startAddress = 0;
                    sOption.endAddress = 255;
                }

                iniFile.ReadINI(sec, "timeout", "300", ref strValue);
                sOption.useTimeout = System.Convert.ToInt16(strValue);
                sOption.baudrate.Clear();
                for (short cc = 10; cc > 2; cc--)
                {
                    iniFile.ReadINI(sec, "cc" + string.Format("{0:X}", cc), "0", ref strValue);
                    if (strValue == "1")
                    {
                        validIndexFlag = true;
                        sOption.baudrate.Add(cc);
                    }
                }
                if (validIndexFlag == false)
                {
                    sOption.baudrate.Add(10);
                    sOption.baudrate.Add(6);
                }
                iniFile.ReadINI(sec, "check0", "True", ref strValue);
                sOption.noChecksum = System.Convert.ToBoolean(strValue);
                iniFile.ReadINI(sec, "check1", "False", ref strValue);
                sOption.needChecksum = System.Convert.ToBoolean(strValue);
                if (sOption.noChecksum == false && sOption.needChecksum == false)
                {
                    sOption.noChecksum = true;
                }
                iniFile.ReadINI(sec, "dcon", "True", ref strValue);
                sOption.useDCON = System.Convert.ToBoolean(strValue);
                iniFile.ReadINI(sec, "rtu", "True", ref strValue);
                sOption.useRTU = System.Convert.ToBoolean(strValue);
                iniFile.ReadINI(sec, "ascii", "False", ref strValue);
                sOption.useASCII = System.Convert.ToBoolean(strValue);
                if (sOption.useDCON == false && sOption.useRTU == false && sOption.useASCII == false)
                {
                    sOption.useDCON = true;
                }
                iniFile.ReadINI(sec, "n81", "True", ref strValue);
                sOption.useN81 = System.Convert.ToBoolean(strValue);
                iniFile.ReadINI(sec, "n82", "False", ref strValue);
                sOption.useN82 = System.Convert.ToBoolean(strValue);
                iniFile.ReadINI(sec, "even", "False", ref strValue);
                sOption.useEven = System.Convert.ToBoolean(strValue);
                iniFile.ReadINI(sec, "odd", "False", ref strValue);
                sOption.useOdd = System.Convert.ToBoolean(strValue);
                iniFile.ReadINI(sec, "ru_address", "False", ref strValue);
                sOption.needRUAddrMode = System.Convert.ToBoolean(strValue);
                iniFile.ReadINI(sec, "load_io_config", "False", ref strValue);
                sOption.needLoadIOConfig = System.Convert.ToBoolean(strValue);
                iniFile.ReadINI(sec, "activated", "False", ref strValue);
                sOption.activated = System.Convert.ToBoolean(strValue);
                if (sOption.useN81 == false && sOption.useN82 == false && sOption.useEven == false && sOption.useOdd == false)
                {
                    sOption.useN81 = true;
                }
            }
            // The candidate list is rebuilt here, so it always follows the options just loaded.
            InitSearchObject();
        }

        /// <summary>
        /// Writes sOption back to section COMn, then reloads it through LoadSearchOption, which
        /// also rebuilds the candidate list. The return value is always true.
        /// </summary>
        public bool SaveSearchOption()
        {
            Document.TLog("Search", "ClientPort SaveSearchOption");
            string sec = "COM" + portNum.ToString();
            INI iniFile = new INI(sOptionPath, true);
            iniFile.WriteINI(sec, "start", sOption.startAddress.ToString());
            iniFile.WriteINI(sec, "end", sOption.endAddress.ToString());
            iniFile.WriteINI(sec, "timeout", sOption.useTimeout.ToString());
            // All baud keys cc3..ccA are reset to 0 first, so only indexes still in
            // sOption.baudrate end up as 1. Index 10 is written as ccA, matching the hex keys
            // LoadSearchOption reads.
            for (int cc = 3; cc <= 10; cc++)
            {
                iniFile.WriteINI(sec, "cc" + string.Format("{0:X}", cc), "0");
            }
            for (int cc = 0; cc < sOption.baudrate.Count; cc++)
            {
                short cIndex = System.Convert.ToInt16(sOption.baudrate[cc].ToString());
                iniFile.WriteINI(sec, "cc" + string.Format("{0:X}", cIndex), "1");
            }
            iniFile.WriteINI(sec, "check0", sOption.noChecksum.ToString());
            iniFile.WriteINI(sec, "check1", sOption.needChecksum.ToString());
            iniFile.WriteINI(sec, "dcon", sOption.useDCON.ToString());
            iniFile.WriteINI(sec, "rtu", sOption.useRTU.ToString());
            iniFile.WriteINI(sec, "ascii", sOption.useASCII.ToString());
            iniFile.WriteINI(sec, "n81", sOption.useN81.ToString());
            iniFile.WriteINI(sec, "n82", sOption.useN82.ToString());
            iniFile.WriteINI(sec, "even", sOption.useEven.ToString());
            iniFile.WriteINI(sec, "odd", sOption.useOdd.ToString());
            iniFile.WriteINI(sec, "ru_address", sOption.needRUAddrMode.ToString());
            iniFile.WriteINI(sec, "load_io_config", sOption.needLoadIOConfig.ToString());
            LoadSearchOption();
            return (true);
        }

        /// <summary>
        /// Rebuilds sObjList, the ordered candidates Searching probes, and records this port as
        /// CURRENT in the INI. Order is address, then baud index in list order, then DCON without
        /// checksum, DCON with checksum, RTU and ASCII. Within each protocol, format 1 (N82) comes
        /// before 0 (N81), then 2 (Even) and 3 (Odd). Example: addresses 0..255, indexes [10, 6],
        /// DCON without checksum and RTU, N81 only, give 256 × 2 × 2 = 1024 candidates. An
        /// exception is logged and leaves the list as far as it was built.
        /// </summary>
        private void InitSearchObject()
        {
            Document.TLog("Search", "InitSearchObject");
            try
            {
                INI iniFile = new INI(sOptionPath, true);
                iniFile.WriteINI("CURRENT", "port", sOption.portNumber.ToString());
                sObjList.Clear();
                // Reading the first index makes an empty baud list throw here, before anything is
                // added, so the list stays empty.
                short firstIndex = sOption.baudrate[0];
                /*
                    For RU address mode, some addresses are above 127, so each address is also
                    searched as 128+XX.
                */

                if (sOption.needRUAddrMode)
                {
                    int oe = 0;
                    short change1 = 0;
                    // Start addresses above 128 are folded back by 128; for example 130 becomes 2.
                    // If the result still exceeds end, start drops to 0.
                    if (sOption.startAddress > 128)
                    {
                        //back to 0~127
                        sOption.startAddress = (short)(sOption.startAddress - 128);
                    }
                    if (sOption.startAddress > sOption.endAddress)
                    {
                        sOption.startAddress = 0;
                    }

                    short aae = 0;
                    // aa runs from start up to (end + 1) * 2 and is halved, with oe alternating,
                    // so each base address n is tried twice: first as 128 + n, then as n. With
                    // start 0 and end 2, aa 0..6 yields 128, 0, 129, 1, 130, 2, 131.
                    for (short aa = sOption.startAddress; aa <= (sOption.endAddress + 1) * 2; aa++)
                    {
                        aae = (short)(aa / 2);
                        if (oe == 0)
                        {
                            change1 = (short)(aae + 128);
                        }
                        else
                        {
                            change1 = (short)aae;
                        }

                        // oe flips after every aa value, so with an even start the 128 + n form
                        // always comes before the plain one.
                        oe = 1 - oe;
                        for (short cc = 0; cc < sOption.baudrate.Count; cc++)
                        {
                            short tempCC = sOption.baudrate[cc];
                            // Only DCON has a checksum variant; RTU and ASCII candidates always
                            // carry checksum 0.
                            if (sOption.useDCON)
                            {
                                if (sOption.noChecksum)
                                {
                                    if (sOption.useN81 || sOption.useN82)
                                    {
                                        // The N81 candidate is added whenever N81 or N82 is
                                        // enabled, so enabling N82 produces both formats, with N82
                                        // first.
                                        if (sOption.useN82)
                                        {
                                            AddSearchObj(change1, tempCC, 0, (short)ProtocolType.DCON, 1);
                                        }
                                        AddSearchObj(change1, tempCC, 0, (short)ProtocolType.DCON, 0);
                                    }
                                    if (sOption.useEven)
                                    {
                                        AddSearchObj(change1, tempCC, 0, (short)ProtocolType.DCON, 2);
                                    }
                                    if (sOption.useOdd)
                                    {
                                        AddSearchObj(change1, tempCC, 0, (short)ProtocolType.DCON, 3);
                                    }
                                }
                                if (sOption.needChecksum)
                                {
                                    if (sOption.useN81 || sOption.useN82)
                                    {
                                        if (sOption.useN82)
                                        {
                                            AddSearchObj(change1, tempCC, 1, (short)ProtocolType.DCON, 1);
                                        }
                                        AddSearchObj(change1, tempCC, 1, (short)ProtocolType.DCON, 0);
                                    }
                                    if (sOption.useEven)
                                    {
                                        AddSearchObj(change1, tempCC, 1, (short)ProtocolType.DCON, 2);
                                    }
                                    if (sOption.useOdd)
                                    {
                                        AddSearchObj(change1, tempCC, 1, (short)ProtocolType.DCON, 3);
                                    }
                                }
                            }
                            if (sOption.useRTU)
                            {
                                if (sOption.useN81 || sOption.useN82)
                                {
                                    if (sOption.useN82)
                                    {
                                        AddSearchObj(change1, tempCC, 0, (short)ProtocolType.RTU, 1);
                                    }
                                    AddSearchObj(change1, tempCC, 0, (short)ProtocolType.RTU, 0);
                                }
                                if (sOption.useEven)
                                {
                                    AddSearchObj(change1, tempCC, 0, (short)ProtocolType.RTU, 2);
                                }
                                if (sOption.useOdd)
                                {
                                    AddSearchObj(change1, tempCC, 0, (short)ProtocolType.RTU, 3);
                                }
                            }
                            if (sOption.useASCII)
                            {
                                if (sOption.useN81 || sOption.useN82)
                                {
                                    if (sOption.useN82)
                                    {
                                        AddSearchObj(change1, tempCC, 0, (short)ProtocolType.ASCII, 1);
                                    }
                                    AddSearchObj(change1, tempCC, 0, (short)ProtocolType.ASCII, 0);
                                }
                                if (sOption.useEven)
                                {
                                    AddSearchObj(change1, tempCC, 0, (short)ProtocolType.ASCII, 2);
                                }
                                if (sOption.useOdd)
                                {
                                    AddSearchObj(change1, tempCC, 0, (short)ProtocolType.ASCII, 3);
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Normal mode: every address from start to end inclusive, expanded per address
                    // exactly as in the branch above.
                    for (short aa = sOption.startAddress; aa <= sOption.endAddress; aa++)
                    {
                        for (short cc = 0; cc < sOption.baudrate.Count; cc++)
                        {
                            short tempCC = sOption.baudrate[cc];
                            if (sOption.useDCON)
                            {
                                if (sOption.noChecksum)
                                {
                                    if (sOption.useN81 || sOption.useN82)
                                    {
                                        if (sOption.useN82)
                                        {
                                            AddSearchObj(aa, tempCC, 0, (short)ProtocolType.DCON, 1);
                                        }
                                        AddSearchObj(aa, tempCC, 0, (short)ProtocolType.DCON, 0);
                                    }
                                    if (sOption.useEven)
                                    {
                                        AddSearchObj(aa, tempCC, 0, (short)ProtocolType.DCON, 2);
                                    }
                                    if (sOption.useOdd)
                                    {
                                        AddSearchObj(aa, tempCC, 0, (short)ProtocolType.DCON, 3);
                                    }
                                }
                                if (sOption.needChecksum)
                                {
                                    if (sOption.useN81 || sOption.useN82)
                                    {
                                        if (sOption.useN82)
                                        {
                                            AddSearchObj(aa, tempCC, 1, (short)ProtocolType.DCON, 1);
                                        }
                                        AddSearchObj(aa, tempCC, 1, (short)ProtocolType.DCON, 0);
                                    }
                                    if (sOption.useEven)
                                    {
                                        AddSearchObj(aa, tempCC, 1, (short)ProtocolType.DCON, 2);
                                    }
                                    if (sOption.useOdd)
                                    {
                                        AddSearchObj(aa, tempCC, 1, (short)ProtocolType.DCON, 3);
                                    }
                                }
                            }
                            if (sOption.useRTU)
                            {
                                if (sOption.useN81 || sOption.useN82)
                                {
                                    if (sOption.useN82)
                                    {
                                        AddSearchObj(aa, tempCC, 0, (short)ProtocolType.RTU, 1);
                                    }
                                    AddSearchObj(aa, tempCC, 0, (short)ProtocolType.RTU, 0);
                                }
                                if (sOption.useEven)
                                {
                                    AddSearchObj(aa, tempCC, 0, (short)ProtocolType.RTU, 2);
                                }
                                if (sOption.useOdd)
                                {
                                    AddSearchObj(aa, tempCC, 0, (short)ProtocolType.RTU, 3);
                                }
                            }
                            if (sOption.useASCII)
                            {
                                if (sOption.useN81 || sOption.useN82)
                                {
                                    if (sOption.useN82)
                                    {
                                        AddSearchObj(aa, tempCC, 0, (short)ProtocolType.ASCII, 1);
                                    }
                                    AddSearchObj(aa, tempCC, 0, (short)ProtocolType.ASCII, 0);
                                }
                                if (sOption.useEven)
                                {
                                    AddSearchObj(aa, tempCC, 0, (short)ProtocolType.ASCII, 2);
                                }
                                if (sOption.useOdd)
                                {
                                    AddSearchObj(aa, tempCC, 0, (short)ProtocolType.ASCII, 3);
                                }
                            }
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                Document.TLog("ClientPort", "InitSearchObject Exception " + ex.Message);
            }
        }

        /// <summary>
        /// Linear scan for the candidate matching all five values; returns the first match or null.
        /// SetSearchFormat uses it to mark candidates it has already covered, so Searching skips
        /// them. A combination the options never produced gives null and cannot be marked.
        /// </summary>
        private SearchObject FindSearchObj(short aa, short cc, short checksum, short protocol, short parityFormat)
        {
            Document.TLog("Search", "FindSearchObj");
            SearchObject returnValue = null;

            foreach (SearchObject obj in sObjList)
            {
                if (obj.aa == aa && obj.cc == cc && obj.checksum == checksum
                    && obj.protocol == protocol && obj.parity == parityFormat)
                {
                    returnValue = obj;
                    break;
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Logs one line per candidate when debugMode is set, showing address, hex baud index,
        /// checksum, frame format name and protocol name. Var.parityString and Var.protocolStr must
        /// cover every index in use.
        /// </summary>
        private void ShowSearchObj()
        {
            Document.TLog("Search", "ShowSearchObj");
            foreach (SearchObject obj in sObjList)
            {
                string strState = string.Empty;
                if (obj.searched)
                {
                    strState = "O";
                }
                else
                {
                    strState = "X";
                }
                string msg = string.Format("AA:{0},CC:{1:X2},Checksum:{2},Format:{3}, Protocol:{4}", obj.aa, obj.cc, obj.checksum, Var.parityString[obj.parity], Var.protocolStr[obj.protocol], strState);
                if (debugMode == true)
                {
                    Document.TLog("SearchObj", msg);
                }
            }
        }

        /// <summary>
        /// Appends a fresh, unsearched candidate. Searching walks sObjList in order, so the call
        /// order in InitSearchObject is the probe order.
        /// </summary>
        private void AddSearchObj(short aa, short cc, short checksum, short protocol, short parityFormat)
        {
            SearchObject obj = new SearchObject();
            obj.aa = aa;
            obj.cc = cc;
            obj.checksum = checksum;
            obj.protocol = protocol;
            obj.parity = parityFormat;
            obj.searched = false;
            sObjList.Add(obj);

            string message = String.Format("aa[{0}], cc[{1}],ck[{2}],p[{3}],parity[{4}]", aa, cc, checksum, protocol, parityFormat);
        }

        /// <summary>
        /// Begins a run: it sets the shared search flags and rebuilds the candidates. For UART it
        /// reopens the port at 115200 8N1 through Open(); TCP is assumed already connected through
        /// OpenTCP. On success it clears searchIOList and starts Searching on a new thread. A
        /// failed open clears searchFlag and returns false. An IOException is logged and still
        /// returns true.
        /// </summary>
        public bool StartSearch()
        {
            Document.TLog("Search", "ClientPort StartSearch");
            bool ret = false;
            Var.SearchRun = true;
            Var.startSearchFlag = true;
            searchFlag = true;
            try
            {
                Document.TLog("Search", "\n\nStart");
                // Rebuilding here also resets every searched mark left over from a previous run
                // and applies any option changes.
                InitSearchObject();
                ShowSearchObj();
                if (CommInterface == (int)ConnectMode.UART)
                {
                    ret = Open();
                }
                else
                {
                    ret = true;
                }
                if (ret == true)
                {
                    searchIOList.Clear();
                    SearchThread = new Thread(Searching);
                    SearchThread.Start();
                }
                else
                {
                    searchFlag = false;
                    return (false);
                }
            }
            catch (System.IO.IOException ex)
            {
                Document.TLog("ClientPort", "StartSearch Exception " + ex.Message);
            }
            return (true);
        }

        /// <summary>
        /// Background loop for one run. On a TCP backplane port, the remote side is first told
        /// which COM and slot range to use, followed by a 1.5 s pause. Each candidate not yet
        /// marked searched is probed through SetSearchFormat, then the loop waits 30 ms; candidates
        /// covered by earlier probes are skipped without delay. The loop ends early when searchFlag
        /// is cleared or when Var.quitSearch is set, which also releases Var.lockUI. After the
        /// loop, the thread reference is dropped and EventCenter.OnSearchDone is raised.
        /// </summary>
        private void Searching()
        {
            Document.TLog("Search", "ClientPort Searching");
            if (CommInterface == (int)ConnectMode.TCP_IP)
            {
                if (backplaneCom)
                {
                    AssignTCPBackplaneCOM(portNum);
                    System.Threading.Thread.Sleep(1500);
                }
            }
            foreach (SearchObject obj in sObjList)
            {
                if (obj != null)
                {
                    if (searchFlag == false)
                    {
                        break;
                    }

                    //Set the serial communication format here
                    if (obj.searched == false)
                    {
                        SetSearchFormat(portNum, obj);
                        System.Threading.Thread.Sleep(30);
                    }

                    if (searchFlag == false)
                    {
                        break;
                    }
                    if (Var.quitSearch == true)
                    {
                        Var.lockUI = false;
                        break;
                    }
                }
            }
            SearchThread = null;
            EventCenter.OnSearchDone();
        }

        /// <summary>
        /// Clears searchFlag so Searching and the slot loops stop at their next check. It also
        /// clears the global search flags and raises Var.forceStopSearch. It does not wait for the
        /// thread. If one is recorded, all searched marks are reset, the UART port is closed
        /// without waiting for the loop, and the reference is dropped. Close runs again at the end
        /// and does nothing for TCP ports, which have no serial port.
        /// </summary>
        public void StopSearch()
        {
            Document.TLog("Search", "ClientPort StopSearch");
            searchFlag = false;
            Var.forceStopSearch = true;
            Var.startSearchFlag = false;
            Var.SearchRun = false;
            if (SearchThread != null)
            {
                foreach (SearchObject so in sObjList)
                {
                    so.searched = false;
                }
                if (CommInterface == (int)ConnectMode.UART)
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
            Document.TLog("Search", "Clear");
        }
        /// <summary>
        /// Compares the IO's cmdDescList with the stored tempDescList and returns one message per
        /// difference. An empty list means they agree, and AddIOToSearchPort then clears
        /// loadCheckErrorCode. Mismatches set loadCheckErrorCode to ERR_ModuleRecDesc for DCON IOs
        /// and ERR_ModuleRecCmd for Modbus IOs.
        /// </summary>
        public List<string> CmpIOConfig(CIO io)
        {
            /*	
            Checking rules :
                For 87K , M8K , 87H module :
                    For INI record name same as I/O,
                    compare with I/O responed commands
                For I-8K models :
                    for all records no matter the Name are the same or not,
                    compare all the cmd from INI files.
            */
            Document.TLog("Search", "CmpIOConfig");
            List<string> msgList = new List<string>();
            int index = 0;
            string msg = string.Empty;

            // DCON IOs: the lists are compared only when tempDescList and cmdDescList have equal
            // length and tempCmdList is not empty. Unequal lengths return every cmdDescList entry
            // as a message without setting an error code.
            if (io.useProtocol < 1)
            {
                index = 0;
                if (io.tempDescList.Count == io.cmdDescList.Count)
                {
                    if (io.tempCmdList.Count > 0)
                    {
                        List<string> newDescListIO = new List<string>();
                        List<string> newTitleListIO = new List<string>();
                        index = 0;
                        // Rebuilds cmdDescList and offlineTitleList in step. Non-empty
                        // descriptions are kept; an empty one survives as NONE only when
                        // tempDescList holds NONE at that index, and the rest are dropped. For
                        // example, descriptions [a, '', ''] with temp [x, NONE, y] become [a,
                        // NONE].
                        foreach (string io_DescItem in io.cmdDescList)
                        {
                            if (io_DescItem != string.Empty)
                            {
                                newDescListIO.Add(io_DescItem);
                                newTitleListIO.Add(io.offlineTitleList[index]);
                            }
                            else
                            {
                                if (io.tempDescList[index] == "NONE")
                                {
                                    newDescListIO.Add("NONE");
                                    newTitleListIO.Add(io.offlineTitleList[index]);
                                }
                            }
                            index++;
                        }
                        io.cmdDescList = newDescListIO;
                        io.offlineTitleList = newTitleListIO;

                        index = 0;
                        // Walks tempTitleList by position, so after the filtering above a title is
                        // compared with whatever description now sits at its index. Titles unknown
                        // to GetCmd, past the end of cmdDescList or without a stored description
                        // are skipped.
                        foreach (string title in io.tempTitleList)
                        {
                            int tempIndex = -1;
                            string tempCmd = io.tempCmdList[index];
                            io.GetCmd(title, ref tempIndex);

                            if (tempIndex != -1)
                            {
                                if (index < io.cmdDescList.Count)
                                {
                                    string curDesc = io.cmdDescList[index];
                                    int tempGetIndex = -1;
                                    string tempFileDesc = io.GetTempRecDesc(title, ref tempGetIndex);

                                    if (tempGetIndex != -1 && curDesc != tempFileDesc)
                                    {
                                        io.loadCheckErrorCode = (int)LoadINIError.ERR_ModuleRecDesc;
                                        msg = String.Format("index[{0}]==> {1} xxx  from I/O = [{2}] | from file = [{3}] module rec empty", index, title, curDesc, tempFileDesc);
                                        msgList.Add(msg);
                                    }
                                }
                            }

                            index++;
                        }
                    }
                }
                else
                {
                    foreach (string s in io.cmdDescList)
                    {
                        msgList.Add(s);
                    }
                }
            }
            else
            {
                // Modbus IOs: compared only when modGETCmdList and tempCmdList have equal length.
                // Each trimmed tempDescList entry is matched against cmdDescList at the same
                // index, so cmdDescList, modGETTitleList and tempCmdList must be at least that
                // long. Each mismatch adds three lines: index with name and command, then the two
                // texts.
                bool checkError = false;
                index = 0;
                if (io.modGETCmdList.Count == io.tempCmdList.Count)
                {
                    foreach (string ss in io.tempDescList)
                    {
                        string s1 = io.cmdDescList[index].Trim();
                        string s2 = ss.Trim();
                        if (s1 != s2)
                        {
                            io.loadCheckErrorCode = (int)LoadINIError.ERR_ModuleRecCmd;
                            checkError = true;
                            msg = String.Format("\tindex[{0}]==> Cmd Name = {1} ; Cmd = {2}", index, io.modGETTitleList[index], io.tempCmdList[index].Trim());
                            msgList.Add(msg);
                            msg = String.Format("\t\tfile  = {0}", s1);
                            msgList.Add(msg);
                            msg = String.Format("\t\tI/O   = {0}", s2);
                            msgList.Add(msg);
                        }
                        index++;
                    }
                }
                else
                {
                    // On unequal lengths, every modGETCmdList entry becomes a message, and the
                    // error code is set even if that list is empty.
                    foreach (string s in io.modGETCmdList)
                    {
                        msgList.Add(s);
                    }
                    checkError = true;
                }
                if (checkError)
                {
                    io.loadCheckErrorCode = (int)LoadINIError.ERR_ModuleRecCmd;
                }
            }

            return (msgList);
        }

        /// <summary>
        /// Probes one candidate and registers whatever answers. It builds a throwaway CIO with the
        /// candidate's baud index, protocol, checksum and frame, marks the candidate searched and
        /// asks for the module name; on a UART backplane the slot ID comes from Platform instead.
        /// Hits receive firmware data and go to AddIOToSearchPort. Expansion units are then walked
        /// slot by slot, and each slot's candidate is marked searched so Searching does not probe
        /// it again. Some units clear searchFlag afterwards, ending the run.
        /// </summary>
        private void SetSearchFormat(short port, SearchObject obj)
        {
            Document.TLog("Search", "SetSearchFormat");
            short ret = -1;
            string strRead = string.Empty;
            string tModuleID = string.Empty;
            string firmware = string.Empty;
            ushort hVersion = 0;
            SearchObject objDebug = null;

            CIO tIO ;
            if (CommInterface == (int)ConnectMode.UART)
            {
                // Serial probes on a backplane address a slot with netAddress 0. Other serial
                // probes use the candidate as network address, with no slot and module type -1.
                tIO = new CIO(this);
                tIO.usePort = port;
                tIO.ifDebug = Utility.Debug;
                if (backplaneCom)
                {
                    tIO.slotLocate = obj.aa;
                    tIO.netAddress = 0;
                }
                else
                {
                    tIO.slotLocate = -1;
                    tIO.netAddress = obj.aa;
                    tIO.module.moduleType = -1;
                }
            }
            else
            {
                // TCP probes always use network addressing and carry the remote PAC name and this
                // port's backplane and xV flags.
                tIO = new CIO(this);
                tIO.pacName = remotePAC;
                tIO.ifDebug = Utility.Debug;
                tIO.slotLocate = -1;
                tIO.netAddress = obj.aa;
                tIO.module.moduleType = -1;
                tIO.backPlaneIO = backplaneCom;
                tIO.xvBoard = xvCom;
            }

            // obj.cc is an index into Var.BaudRateSelection. The actual rate is applied through
            // the CIO, while useBaudrate keeps the index, which is the value findSearchedIO
            // compares.
            int actualBaud = Var.BaudRateSelection[obj.cc];
            tIO.ChangeBaudrate(actualBaud);
            tIO.useBaudrate = obj.cc;
            tIO.useProtocol = obj.protocol;
            // Only DCON (protocol 0) uses the candidate's checksum flag; Modbus probes always run
            // without one.
            if (obj.protocol > 0)
            {
                tIO.useChecksum = 0;
            }
            else
            {
                tIO.useChecksum = obj.checksum;
            }
            tIO.useTimeout = sOption.useTimeout;
            tIO.parityIndex = obj.parity;

            // Frame codes follow InitSearchObject: 0 is N81, 1 is N82, 2 is E81 (useParity 2) and
            // 3 is O81 (useParity 1). Any other code leaves the CIO's defaults.
            switch (obj.parity)
            {
                case 0://N81
                    tIO.useDataBit = 8;
                    tIO.useParity = 0;
                    tIO.useStopBit = 1;
                    break;
                case 1://N82
                    tIO.useDataBit = 8;
                    tIO.useParity = 0;
                    tIO.useStopBit = 2;
                    break;
                case 2://E81
                    tIO.useDataBit = 8;
                    tIO.useParity = 2;
                    tIO.useStopBit = 1;
                    break;
                case 3://O81
                    tIO.useDataBit = 8;
                    tIO.useParity = 1;
                    tIO.useStopBit = 1;
                    break;
                default:
                    break;
            }
            string msg = String.Format("aa={0:X2} cc={1:X2} format {2} proto {3}", obj.aa, obj.cc, Var.parityS[obj.parity], obj.protocol);
            bool bFlag = false;
            bool noResponse = true;

            // Nothing is probed once searchFlag is cleared, and the candidate is marked searched
            // only when a probe is actually made.
            if (searchFlag)
            {
                obj.searched = true;
                if (backplaneCom && CommInterface == (int)ConnectMode.UART)
                {
                    // Platform.SearchSlotID reports a silent slot through noResponse. An answer
                    // with an ID skips the name query, and an answer with an empty ID falls back
                    // to Protocol.GetModuleName.
                    tModuleID = Platform.SearchSlotID((byte)tIO.slotLocate, ref noResponse);
                    if (noResponse)
                    {
                        ret = -1;
                        strRead = string.Empty;
                    }
                    else if (tModuleID != string.Empty)
                    {
                        ret = 0;
                        strRead = tModuleID;
                        // IDs starting with the four listed prefixes are reached through their own
                        // slot COM port. The IO switches to protocol 1, N81, baud index 16 and
                        // address 1, and that port is opened. AddIOToSearchPort closes it again
                        // after registration unless loadCheckErrorCode is -2. Other slot IDs are
                        // typed DCON with netAddress -1.
                        if (strRead.Substring(0, 4) == "8018" || strRead.Substring(0, 4) == "8015"
                            || strRead.Substring(0, 4) == "9018" || strRead.Substring(0, 4) == "9015")
                        {
                            tIO.slotComportNumber = Platform.GetSlotComPort(tIO.slotLocate);
                            tIO.useProtocol = 1;
                            tIO.useDataBit = 8;
                            tIO.useParity = 0;
                            tIO.useStopBit = 1;
                            tIO.useBaudrate = 16;
                            tIO.module.ID = strRead;
                            tIO.module.Aliases = strRead;
                            tIO.module.moduleType = -1;
                            tIO.netAddress = 1;
                            tIO.OpenSlotComport();
                        }
                        else
                        {
                            tIO.module.Aliases = strRead;
                            tIO.module.moduleType = (int)ModuleType.DCON;
                            tIO.netAddress = -1;
                        }
                        tIO.backPlaneIO = true;
                        tIO.hasModuleINI = Document.LoadModuleINI(tIO.module.Aliases, ref tIO);
                    }
                    else
                    {
                        tIO.module.moduleType = -1;
                        ret = Protocol.GetModuleName(tIO, ref strRead);
                        msg = String.Format("search slot {0}, findID = {1}", tIO.slotLocate, strRead);
                    }
                }
                else
                {
                    // Non-backplane and TCP probes ask the address for its module name, with the
                    // type still -1.
                    Platform.Append("search remote 87K module at " + tIO.slotLocate);
                    tIO.module.moduleType = -1;
                    ret = Protocol.GetModuleName(tIO, ref strRead);
                }
                //If the module answers with Even parity,
                //confirm whether it also answers with N81
                if (ret == 0 && obj.parity == (int)COMParity.EVEN)
                {
                    string tempStrRead = string.Empty;
                    tIO.parityIndex = (int)COMParity.N81 ;
                    tIO.useDataBit = 8;
                    tIO.useParity = 0;
                    tIO.useStopBit = 1;
                    // The matching N81 candidate is looked up. If it was already probed, bFlag
                    // records that; otherwise it is marked now so Searching will not repeat it.
                    // N81 candidates are created before Even ones for the same address, baud and
                    // protocol, so the N81 one has usually been visited already.
                    objDebug = FindSearchObj(obj.aa, obj.cc, obj.checksum, obj.protocol, (int)COMParity.N81);
                    if (objDebug != null)
                    {
                        if (objDebug.searched)
                        {
                            bFlag = true;
                        }
                        else
                        {
                            objDebug.searched = true;
                        }
                    }

                    // If the module also answers in N81, the IO keeps N81 and obj becomes the N81
                    // candidate, which later slot lookups use. If that candidate was visited
                    // earlier, the method returns without registering anything. Otherwise the IO
                    // goes back to E81.
                    short retN81 = Protocol.GetModuleName(tIO, ref tempStrRead);
                    if (retN81 == 0)
                    {
                        tIO.parityIndex = (int)COMParity.N81 ;
                        tIO.useDataBit = 8;
                        tIO.useParity = 0;
                        tIO.useStopBit = 1;
                        strRead = tempStrRead;
                        if (objDebug != null)
                        {
                            obj = objDebug;
                        }
                        if (bFlag)
                        {
                            return;
                        }
                    }
                    else
                    {
                        tIO.parityIndex = (int)COMParity.E81 ;
                        tIO.useDataBit = 8;
                        tIO.useParity = 2;
                        tIO.useStopBit = 1;
                    }
                }

                // Only answers of at least three characters count as a module. strRead becomes the
                // ID and the IO is put in CSearch mode.
                if (ret == 0 && strRead.Length >= 3)
                {
                    tIO.module.ID = strRead;
                    tIO.operateMode = (int)OperateMode.CSearch ;
                    msg = String.Format("ModuleType {0}, findID ={1}", tIO.module.moduleType, strRead);

                    // DCON-typed backplane slots skip the firmware query. Other modules read it
                    // and convert it to the numeric hVersion used by the version checks below; a
                    // failed query leaves Firmware as it was.
                    if (tIO.module.moduleType != (int)ModuleType.DCON)
                    {
                        ret = Protocol.GetFirmware(tIO, ref firmware);
                        if (ret == 0 && firmware.Length > 2)
                        {
                            tIO.module.Firmware = firmware;
                        }
                        hVersion = (ushort)Utility.ToFirmware(tIO.module.Firmware);
                        tIO.module.hVersion = hVersion;
                    }

                    // DCON answers may come from expansion units, which get the special handling
                    // below; any Modbus answer is registered as a single module.
                    if (tIO.useProtocol < 1)
                    {
                        #region true process
                        // Expansion units from the listed RU, ET and USB names. The parent is
                        // marked configured and DCON-only, and its slot count is the fourth
                        // character after the dash; for example RU-87P8 splits to 87P8 and gives 8
                        // slots.
                        if (strRead == "RU-87P1" || strRead == "RU-87P2" || strRead == "RU-87P4" || strRead == "RU-87P8"
                            || strRead == "ET-87P4" || strRead == "ET-87P8"
                            || strRead == "USB-87P1" || strRead == "USB-87P2" || strRead == "USB-87P4" || strRead == "USB-87P8")
                        {
                            tIO.alreadyConfig = true;
                            tIO.dconOnly = true;
                            short slotStatus = -1;
                            byte ruDipSwitch = 0;
                            byte[] ruStatus = new byte[8];
                            string[] strArray = strRead.Split('-');
                            short slotCount = Convert.ToInt16(strArray[1].Substring(3, 1));
                            tIO.module.slotStatus = new short[slotCount];
                            tIO.module.slotCount = slotCount;
                            CmdDebug temp;
                            // RU and USB units report a DIP-switch status. USB units take
                            // auto-configuration from ruStatus[0] and never use RU address mode.
                            // RU units take auto-configuration from ruStatus[7] and RU address
                            // mode from ruStatus[0]. ET units are always auto-configured, and a
                            // failed status query leaves the flags as they were.
                            if (strRead.IndexOf("RU") >= 0 || strRead.IndexOf("USB") >= 0)
                            {
                                //Get RU backplane configuration dipswitch status
                                temp = new CmdDebug("GetRUDipSwitch");
                                ret = RU87Protocol.GetRUDipSwitch(tIO, ref temp, ref ruDipSwitch, ruStatus);

                                if (ret == 0)
                                {
                                    if (strRead.IndexOf("USB") >= 0)
                                    {
                                        if (ruStatus[0] == 1)
                                        {
                                            tIO.module.autoConfig = true;
                                        }
                                        else
                                        {
                                            tIO.module.autoConfig = false;
                                        }
                                        tIO.ruAddrMode = false;
                                    }
                                    else
                                    {
                                        if (ruStatus[7] == 1)
                                        {
                                            tIO.module.autoConfig = true;
                                        }
                                        else
                                        {
                                            tIO.module.autoConfig = false;
                                        }

                                        if (ruStatus[0] == 1)
                                        {
                                            tIO.ruAddrMode = true;
                                        }
                                        else
                                        {
                                            tIO.ruAddrMode = false;
                                        }
                                    }

                                }
                            }
                            else if (strRead.IndexOf("ET-87P") >= 0)
                            {
                                tIO.module.autoConfig = true;
                            }


                            // Hot-swap status is read per slot. A failed read leaves the entry at
                            // the array default 0, which the slot loop treats the same as EXIST.
                            for (short bb = 0; bb < slotCount; bb++)
                            {
                                temp = new CmdDebug("GetHotSwapSlotStatus_" + bb.ToString());
                                temp.cmdType = (int)CmdDebug.CmdType.Micell;
                                ret = RU87Protocol.GetHotSwapSlotStatus(tIO, ref temp, bb, ref slotStatus);
                                if (ret == 0)
                                {
                                    tIO.module.slotStatus[bb] = slotStatus;
                                }
                            }

                            // The parent is registered before its slots, so it precedes them in
                            // searchIOList.
                            AddIOToSearchPort(tIO);
                            for (short xx = 0; xx < slotCount; xx++)
                            {
                                if (!searchFlag)
                                {
                                    break;
                                }
                                // Each slot module is probed as a separate IO that inherits the
                                // parent's port, type, timeout, protocol, baud index, frame and
                                // auto-configuration settings.
                                CIO tIO2 = new CIO(this);
                                tIO2.usePort = tIO.usePort;
                                tIO2.module.moduleType = tIO.module.moduleType;
                                tIO2.useTimeout = tIO.useTimeout;
                                tIO2.useProtocol = tIO.useProtocol;
                                tIO2.useBaudrate = tIO.useBaudrate;
                                tIO2.useDataBit = tIO.useDataBit;
                                tIO2.useParity = tIO.useParity;
                                tIO2.parityIndex = tIO.parityIndex;
                                tIO2.useChecksum = tIO.useChecksum;
                                tIO2.useStopBit = tIO.useStopBit;
                                tIO2.module.autoConfig = tIO.module.autoConfig;
                                tIO2.isOffline = false;
                                tIO2.isRemote = false;
                                //For RU address mode, some addresses are above 127, so the slot
                                //address is derived from the 128+XX module address.
                                if (strRead.Substring(0, 2) == "RU" && hVersion >= 41984)
                                {
                                    // For IDs starting with RU at or above the firmware threshold,
                                    // a parent at 128 or above with DIP switch 1 numbers its slots
                                    // from parent minus 128; for example parent 130 gives slots 2,
                                    // 3 and so on. Otherwise slots follow the parent, for example
                                    // parent 5 gives 6, 7 and so on. This matches the 128 + n and
                                    // n pairs InitSearchObject generates.
                                    if (tIO.netAddress >= 128 && ruDipSwitch == 1)
                                    {
                                        tIO2.netAddress = (short)(tIO.netAddress + xx - 128);
                                    }
                                    else
                                    {
                                        tIO2.netAddress = (short)(tIO.netAddress + xx + 1);
                                    }
                                }
                                else
                                {
                                    tIO2.netAddress = (short)(tIO.netAddress + xx + 1);
                                }
                                string ruSlotID = string.Empty;
                                string slotModuleName = string.Empty;
                                // A slot is probed only if the options contain a candidate for its
                                // address with the same baud, checksum and protocol and the
                                // parent's frame. That candidate is marked searched so the main
                                // loop skips it. A slot without a candidate is neither probed nor
                                // added to ruList.
                                objDebug = FindSearchObj(tIO2.netAddress, obj.cc, obj.checksum, obj.protocol, (short)tIO.parityIndex);
                                if (objDebug != null)
                                {
                                    objDebug.searched = true;
                                    // Occupied slots (status 0 or EXIST) are cross-checked: the
                                    // unit's own slot ID is compared with the name the slot
                                    // address returns, and only a match sets slotLocate and ru87K.
                                    // Other statuses only query the name and register the module
                                    // without a slot.
                                    if (tIO.module.slotStatus[xx] == 0 || tIO.module.slotStatus[xx] == (byte)ModuleStatus.EXIST)
                                    {
                                        temp = new CmdDebug("GetHotSwapSlotID_" + xx.ToString());
                                        ret = RU87Protocol.GetHotSwapSlotID(tIO, ref temp, xx, ref ruSlotID);
                                        if (ret == 0)
                                        {
                                            temp = new CmdDebug("GetRUSlotModuleName" + xx.ToString());

                                            if (!searchFlag)
                                            {
                                                break;
                                            }
                                            ret = Protocol.GetModuleName(tIO2, ref slotModuleName);
                                            // A slot name must be longer than three characters to
                                            // count as a module.
                                            if (ret == 0 && slotModuleName.Length > 3)
                                            {
                                                if (slotModuleName == ruSlotID)
                                                {
                                                    tIO2.slotLocate = xx;
                                                    tIO2.module.ru87K = true;
                                                }
                                                else
                                                {
                                                    tIO2.slotLocate = -1;
                                                    tIO2.module.ru87K = false;
                                                }
                                                tIO2.dconOnly = true;
                                                tIO2.module.ID = slotModuleName;
                                                tIO2.operateMode = (int)OperateMode.CSearch ;
                                                if (!searchFlag)
                                                {
                                                    break;
                                                }
                                                // firmware still holds the last value read, so it is
                                                // copied only when this query succeeds with more
                                                // than two characters.
                                                ret = Protocol.GetFirmware(tIO2, ref firmware);
                                                if (ret == 0 && firmware.Length > 2)
                                                {
                                                    tIO2.module.Firmware = firmware;
                                                }
                                                tIO2.module.hVersion = (ushort)Utility.ToFirmware(tIO2.module.Firmware);
                                                msg = String.Format("aa={0:X2} cc={1:X2} format {2}  name {3}", obj.aa, obj.cc, Var.parityString[obj.parity], slotModuleName);
                                                AddIOToSearchPort(tIO2);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        temp = new CmdDebug("Get Module Name" + xx.ToString());
                                        string temp1 = string.Empty;
                                        if (!searchFlag)
                                        {
                                            break;
                                        }
                                        ret = Protocol.GetModuleName(tIO2, ref temp1);
                                        if (ret == 0 && temp1.Length > 3)
                                        {
                                            tIO2.dconOnly = true;
                                            tIO2.slotLocate = -1;
                                            tIO2.module.ru87K = false;
                                            tIO2.module.ID = temp1;
                                            tIO2.operateMode = (int)OperateMode.CSearch ;
                                            AddIOToSearchPort(tIO2);
                                        }
                                    }
                                    // Every slot that had a candidate is kept in the parent's
                                    // ruList, whether or not a module answered there.
                                    tIO.ruList.Add(tIO2);
                                }
                            }
                            // After ET and USB units the whole search stops; RU units let it go on
                            // with the next candidate.
                            if (strRead == "ET-87P4" || strRead == "ET-87P8"
                                || strRead == "USB-87P1" || strRead == "USB-87P2" || strRead == "USB-87P4" || strRead == "USB-87P8")
                            {
                                searchFlag = false;
                                return;
                            }
                        }
                        else if (strRead.Substring(0, 3) == "752")
                        {
                            // For 752 units the fourth character gives the number of sub-ports,
                            // for example 7524 gives 4. Sub-port i is addressed at parent + 1 + i.
                            tIO.dconOnly = true;
                            short slotCount = Convert.ToInt16(strRead.Substring(3, 1));
                            tIO.module.slotStatus = new short[slotCount];
                            tIO.module.slotCount = slotCount;

                            AddIOToSearchPort(tIO);
                            for (short i = 0; i < slotCount; i++)
                            {
                                CIO tIO2 = new CIO(this);
                                tIO2.usePort = tIO.usePort;
                                tIO2.module.moduleType = tIO.module.moduleType;
                                tIO2.useTimeout = tIO.useTimeout;
                                tIO2.useProtocol = tIO.useProtocol;
                                tIO2.useBaudrate = tIO.useBaudrate;
                                tIO2.useDataBit = tIO.useDataBit;
                                tIO2.useParity = tIO.useParity;
                                tIO2.parityIndex = tIO.parityIndex;
                                tIO2.useChecksum = tIO.useChecksum;
                                tIO2.useStopBit = tIO.useStopBit;
                                tIO2.module.autoConfig = tIO.module.autoConfig;
                                tIO2.isOffline = false;
                                tIO2.isRemote = false;
                                tIO2.module.subCOMFlag = true;
                                tIO2.module.ioDescr = tIO.module.ioDescr;

                                tIO2.netAddress = (short)(tIO.netAddress + i + 1);
                                CmdDebug temp = new CmdDebug("Get Module Name" + i.ToString());
                                string msg1 = string.Empty;
                                objDebug = FindSearchObj(tIO2.netAddress, obj.cc, obj.checksum, obj.protocol, (short)tIO.parityIndex);
                                // A sub-port address missing from the candidates ends the whole
                                // probe, skipping the remaining sub-ports.
                                if (objDebug == null) return;
                                objDebug.searched = true;
                                ret = Protocol.GetModuleName(tIO2, ref msg1);
                                if (ret == 0 && msg1.Length > 3)
                                {
                                    tIO2.module.subCOMFlag = true;
                                    // Sub-port i becomes COM(i+3) and takes the ID -COM3, -COM4
                                    // and so on. As a sub-COM entry, it skips the plugin on
                                    // AddIOToSearchPort's operate-mode-1 path.
                                    tIO2.module.subCOMIndex = i + 3;            //because the com index is from 3
                                    tIO2.module.ID = "-COM" + tIO2.module.subCOMIndex;
                                    tIO2.module.Aliases = tIO2.module.ID;
                                    tIO2.module.moduleType = (int)ModuleType.DCON;
                                    tIO2.supportStatus = true;
                                    AddIOToSearchPort(tIO2);
                                    tIO.subCOMList.Add(tIO2);
                                }
                            }
                        }
                        else if (strRead == "8KE4" || strRead == "8KE8" || strRead == "8430" || strRead == "8830" || strRead == "8431" || strRead == "8831"
                            || strRead == "8441" || strRead == "8841" || strRead == "8410" || strRead == "8810" || strRead == "8411" || strRead == "8811"
                            || strRead == "iP-8411" || strRead == "iP-8811")
                        {
                            // Remote 8K units: the parent becomes a DCON MCU of type Remote. Its
                            // slot count is read from a fixed character of the ID, for example
                            // 8KE8 gives 8, 8430 gives 4 and iP-8811 gives 8.
                            string realModuleID = string.Empty;
                            short hs = 0;
                            tIO.module.dconMCU = true;
                            tIO.module.moduleType = (int)ModuleType.Remote;
                            tIO.dconOnly = true;
                            short slotCount = 4;
                            switch (strRead)
                            {
                                case "8KE4":
                                case "8KE8":
                                    slotCount = Convert.ToInt16(strRead.Substring(3, 1));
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
                                    slotCount = Convert.ToInt16(strRead.Substring(1, 1));
                                    break;
                                case "iP-8411":
                                case "iP-8811":
                                    slotCount = Convert.ToInt16(strRead.Substring(4, 1));
                                    break;
                            }
                            // The parent is registered before slotStatus is sized for it.
                            AddIOToSearchPort(tIO);
                            tIO.module.slotStatus = new short[slotCount];
                            tIO.module.slotCount = slotCount;
                            SlotIO slot = new SlotIO();
                            CmdDebug temp = new CmdDebug("GetSlotIO_0");
                            // Slot IDs and types are read in pages into slot. Page 0 is always
                            // read, page 1 only for more than four slots, and the type page and
                            // page 2 only above the firmware thresholds shown. If page 0 fails, no
                            // slot IO is created.
                            ret = i8KProtocol.GetSlotIO(tIO, ref temp, slot, 0);
                            if (ret == 0)
                            {
                                if (tIO.module.slotCount > 4)
                                {
                                    temp = new CmdDebug("GetSlotIO_1");
                                    i8KProtocol.GetSlotIO(tIO, ref temp, slot, 1);
                                }

                                if (hVersion > 0xa30e)
                                {
                                    temp = new CmdDebug("GetSlotType");
                                    i8KProtocol.GetSlotType(tIO, ref temp, slot);
                                }
                                if (hVersion > 0xa35c)
                                {
                                    temp = new CmdDebug("GetSlotIO_3");
                                    i8KProtocol.GetSlotIO(tIO, ref temp, slot, 2);
                                }

                                for (short i = 0; i < slotCount; i++)
                                {
                                    // Each slot shares the parent's address and settings and is
                                    // told apart only by slotLocate.
                                    System.Threading.Thread.Sleep(10);
                                    CIO tIO2 = new CIO(this);
                                    tIO2.module.ParentFirmware = tIO.module.Firmware;
                                    tIO2.netAddress = tIO.netAddress;
                                    tIO2.usePort = tIO.usePort;
                                    tIO2.useProtocol = tIO.useProtocol;
                                    tIO2.useTimeout = tIO.useTimeout;
                                    tIO2.useChecksum = tIO.useChecksum;
                                    tIO2.useDataBit = tIO.useDataBit;
                                    tIO2.useParity = tIO.useParity;
                                    tIO2.parityIndex = tIO.parityIndex;
                                    tIO2.useStopBit = tIO.useStopBit;
                                    tIO2.useBaudrate = tIO.useBaudrate;
                                    tIO2.slotLocate = i;
                                    tIO2.module.remote8K = true;
                                    tIO2.dconOnly = true;
                                    // IDs 0 and 0xFF mark empty slots, which are skipped.
                                    if (slot.id[i] != 0 && slot.id[i] != 0xff)
                                    {
                                        if (hVersion > 41732)
                                        {
                                            temp = new CmdDebug("GetMCURealSlotID");
                                            ret = i8KProtocol.GetMCURealSlotID(tIO2, ref temp, ref realModuleID);
                                        }
                                        // Slot type 0 means DCON. Most IDs become 80 plus two hex
                                        // digits, for example 23 (0x17) gives 8017. A few IDs get
                                        // fixed names instead, and from the listed firmware
                                        // versions on some use the real ID: 23 takes it as is,
                                        // while 24, 25 and 40 take 80 followed by the real ID from
                                        // its fourth character.
                                        if (slot.type[i] == 0)
                                        {
                                            tIO2.module.moduleType = (int)ModuleType.DCON;
                                            if (slot.id[i] == 95)
                                                tIO2.module.ID = "8015T";
                                            else if (slot.id[i] == 130)
                                                tIO2.module.ID = "8082";
                                            else if (slot.id[i] == 23)
                                            {
                                                if (hVersion >= 41732)
                                                {
                                                    if (realModuleID != "")
                                                        tIO2.module.ID = realModuleID;
                                                    else
                                                        tIO2.module.ID = "80" + slot.id[i].ToString("X2");
                                                }
                                                else tIO2.module.ID = "80" + slot.id[i].ToString("X2");
                                            }
                                            else if (slot.id[i] == 24)
                                            {
                                                if (hVersion >= 41732)
                                                {
                                                    if (realModuleID != "")
                                                    {
                                                        tIO2.module.ID = realModuleID;
                                                        tIO2.module.ID = "80" + realModuleID.Substring(3);
                                                    }
                                                    else
                                                        tIO2.module.ID = "80" + slot.id[i].ToString("X2");
                                                }
                                                else tIO2.module.ID = "80" + slot.id[i].ToString("X2");
                                            }
                                            else if (slot.id[i] == 25)
                                            {
                                                if (hVersion >= 41732)
                                                {
                                                    if (realModuleID != "")
                                                        tIO2.module.ID = "80" + realModuleID.Substring(3);
                                                    else
                                                        tIO2.module.ID = "80" + slot.id[i].ToString("X2");
                                                }
                                                else tIO2.module.ID = "80" + slot.id[i].ToString("X2");
                                            }
                                            else if (slot.id[i] == 40)//8064DIO
                                            {
                                                if (hVersion >= 41961)
                                                {
                                                    if (realModuleID != "")
                                                        tIO2.module.ID = "80" + realModuleID.Substring(3);
                                                    else
                                                        tIO2.module.ID = "80" + slot.id[i].ToString("X2");
                                                }
                                                else tIO2.module.ID = "80" + slot.id[i].ToString("X2");
                                            }
                                            else
                                                tIO2.module.ID = "80" + slot.id[i].ToString("X2");
                                            tIO2.module.moduleType = (int)ModuleType.DCON;
                                            tIO2.module.Aliases = tIO2.module.ID;
                                            AddIOToSearchPort(tIO2);
                                        }
                                        else
                                        {
                                            // Other slot types are MCU modules. 127 becomes one of
                                            // two IDs depending on the jumper value read back, and
                                            // 128 uses the real ID above its threshold. IDs from
                                            // 256 up become DCON with 8 plus three hex digits, for
                                            // example 291 (0x123) gives 8123. The rest get 80 plus
                                            // two hex digits.
                                            tIO2.module.moduleType = (int)ModuleType.MCU;
                                            if (slot.id[i] == 127)
                                            {
                                                i8KProtocol.Get_8017H_Jump(tIO2, ref temp, ref hs);
                                                if (hs == 1)
                                                    tIO2.module.ID = "8017HS";
                                                else
                                                    tIO2.module.ID = "8017H_HS";
                                            }
                                            else if (slot.id[i] == 128)
                                            {
                                                if (hVersion >= 41984)
                                                {
                                                    if (realModuleID != "")
                                                        tIO2.module.ID = realModuleID;
                                                    else
                                                        tIO2.module.ID = "80" + slot.id[i].ToString("X2");
                                                }
                                                else
                                                    tIO2.module.ID = "80" + slot.id[i].ToString("X2");
                                            }
                                            else if (slot.id[i] >= 256)
                                            {
                                                tIO2.module.moduleType = (int)ModuleType.DCON;
                                                tIO2.module.ID = "8" + slot.id[i].ToString("X3");
                                            }
                                            else
                                            {
                                                tIO2.module.moduleType = (int)ModuleType.MCU;
                                                tIO2.module.ID = "80" + slot.id[i].ToString("X2");
                                            }



                                            // For the two listed real IDs, at or above the
                                            // threshold and unless the slot ID is 125, the name
                                            // falls back to the hex form.
                                            if (realModuleID == "8017DW" || realModuleID == "8017HCW")
                                            {
                                                if (hVersion >= 41732 && slot.id[i] != 125)
                                                {
                                                    tIO2.module.ID = "80" + slot.id[i].ToString("X2");
                                                }
                                            }
                                            tIO2.module.Aliases = tIO2.module.ID;
                                            AddIOToSearchPort(tIO2);
                                        }
                                    }
                                }
                            }
                            // After the units in this list the search goes on with the next
                            // candidate; after the other remote 8K units it stops.
                            if (strRead == "8410" || strRead == "8810" || strRead == "8411" || strRead == "8811" || strRead == "iP-8411" || strRead == "iP-8811")
                            {
                                return;
                            }
                            searchFlag = false;
                            return;
                        }
                        else
                        {
                            // Any other DCON answer is registered as a single module.
                            AddIOToSearchPort(tIO);
                        }
                        #endregion
                    }
                    else
                    {
                        #region false process
                        AddIOToSearchPort(tIO);
                        #endregion
                    }
                }
            }
        }
    }
}
