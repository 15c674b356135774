/*
 * Static helpers for I/O modules. They load module plugin DLLs and keep each loaded plugin in one
 * of two shared lists, online (objList) or offline (off_objList); LoadIO adds to these lists and
 * RemovePlugIn takes out the first match. Other methods probe and reconfigure modules through
 * Protocol's DCON and Modbus calls (LoadIOBasicInfo, SearchINITIO, ReNameINIT), run a UDP
 * broadcast discovery that reports each device through EventCenter.FindIO, and parse a
 * semicolon-separated search-result line into a CIO. Shared Var flags (lockUI, ui_activated,
 * waitFlag, SearchRun) tie these paths together: UDPSearch sets SearchRun, while StopSearch,
 * StopUDPSearch and RemovePlugIn clear it. The rest converts between floats, hex, bit arrays,
 * firmware strings and fixed-width text.
 */
using System;
using System.IO;
using System.Reflection;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO.Ports;
using System.Text;
using System.Threading;
using Microsoft.Win32;
using System.Net.Sockets;
using System.Collections.Concurrent;

namespace LANNOTRA
{
    /// <summary>
    /// A static class, so all of its state is process-wide and shared by every caller.
    /// </summary>
    public static class Utility
    {
        /// <summary>
        /// Plugins for online modules, plus offline plugins whose CIO has backPlaneIO set. LoadIO
        /// searches this list to avoid loading a duplicate, and RemovePlugIn deletes from it.
        /// </summary>
        public static List<IPlugin> objList = new List<IPlugin>();
        /// <summary>
        /// Plugins for offline modules that are not backplane I/O. It is searched and edited the
        /// same way as objList, but only when io.isOffline is true.
        /// </summary>
        public static List<IPlugin> off_objList = new List<IPlugin>();
        private static short addressOffset = 1;
        private static short ruOffset = 4;
        private static bool jumper = true;
        private static bool oneTurn = false;
        /// <summary>
        /// Its IP is the local address that UDPSearch binds the discovery socket to.
        /// </summary>
        public static UDPInterface udpClient = new UDPInterface("", "", "");
        /// <summary>
        /// One search trace per possible byte address, indexed by CIO.netAddress (0 to 255).
        /// ResetSearchTrace, VerifySearch and ConfirmSearch read and write it.
        /// </summary>
        private static SearchTrace[] checkSearch = new SearchTrace[256];

        public static string UseLanguage = string.Empty;
        public static string PacName = string.Empty;
        public static short OSPlatform = 0;
        public static List<SearchComportOption> searchOptionList = new List<SearchComportOption>();
        public static bool PortOpen = false;
        public static short ServicePort = 1;

        /// <summary>
        /// The static initializers read the executing assembly's name and version once, when the
        /// class is first used.
        /// </summary>
        private static System.Reflection.Assembly assem = System.Reflection.Assembly.GetExecutingAssembly();
        private static System.Reflection.AssemblyName assemN = assem.GetName();
        public static string assemName = assemN.Name;
        public static string assemVer = assemN.Version.ToString();

        /// <summary>
        /// UDPSearch copies this default into each probe CIO's ifDebug.
        /// </summary>
        public static bool Debug = true;
        public static bool WhatsNew = true;
        public static bool Editor = false;
        public static bool USB = false;
        public static bool Developing = false;
        public static bool LogProtocol = false;
        public static bool RTS_TOGGLE = false;
        public static string Language = "English";

        private static CIO searchedIO;

        /// <summary>
        /// Reads the executing assembly's version again on each call instead of using the cached
        /// assemVer; both return the same text.
        /// </summary>
        public static string GetVersion()
        {
            System.Reflection.Assembly assem = System.Reflection.Assembly.GetExecutingAssembly();
            System.Reflection.AssemblyName assemName = assem.GetName();
            return assemName.Version.ToString();
        }

        /// <summary>
        /// Delegates to the platform layer, so the tick unit and wrap-around follow
        /// Platform.Platform.Ticks.
        /// </summary>
        public static UInt32 Ticks()
        {
            return Platform.Platform.Ticks();
        }

        /// <summary>
        /// Start-up sequence: Var first, then a language-file check, then platform detection, then
        /// Document. Each of the two try blocks logs its exception to the console and goes on, so
        /// Init never throws from those steps.
        /// </summary>
        static public void Init()
        {
            System.Globalization.CultureInfo ci = new System.Globalization.CultureInfo("en-US");
            Var.Init();
            // When English.ini is missing from the language folder, the module language state is
            // reset.
            if (!FileUtil.IsFileExist(LANNOTRA.Document.languagePath + "English.ini"))
            {
                LANNOTRA.Document.ResetModuleLangState();
            }
            try
            {
                // Serial ports are loaded only when platform detection succeeds, because both
                // calls share this try block.
                OSPlatform = (short)Platform.Platform.GetPlatForm();
                IO_Table.winPlatform.LoadPlatformSerialPorts();
                // On Linux and UDP targets the hardware ID becomes PacName; Windows keeps PacName
                // empty.
                if (OSPlatform == (short)OS_Type.LINUX_ARM || OSPlatform == (short)OS_Type.LINUX_X86 ||
                    OSPlatform == (short)OS_Type.UDP_ARM || OSPlatform == (short)OS_Type.UDP_X86)
                {
                    PacName = Platform.Platform.HWID;
                }
            }
            catch (Exception ex)
            {
                // A platform lookup failure falls back to Win_X86, so OSPlatform always holds a
                // value after Init.
                OSPlatform = (short)OS_Type.Win_X86;
                Console.WriteLine("Exception to get platform ID " + ex.Message);
            }
            try
            {
                Document.Init();
            }
            catch (Exception ex)
            {
                Console.WriteLine("Exception at Document Init " + ex.Message);
            }
        }

        /// <summary>
        /// Returns true only when IntPtr.Size is 4, meaning the process runs with 4-byte pointers.
        /// IEbrowserFix uses this to choose the registry path.
        /// </summary>
        public static bool Is64bit()
        {
            return (IntPtr.Size == 4);
        }

        /// <summary>
        /// Writes a per-executable DWORD under the FEATURE_BROWSER_EMULATION key in HKLM. The value
        /// depends on the OS major.minor version. Any failure, such as missing registry rights, is
        /// caught and goes only to the console.
        /// </summary>
        public static void IEbrowserFix()
        {
            try
            {
                RegistryKey oKey;
                string keyPath = "";
                // A true result selects the Wow6432Node path; otherwise the native path is used.
                if (Is64bit() == true)
                {
                    keyPath = "SOFTWARE\\Wow6432Node\\Microsoft\\Internet Explorer\\MAIN\\FeatureControl\\FEATURE_BROWSER_EMULATION";
                }
                else
                {
                    keyPath = "SOFTWARE\\Microsoft\\Internet Explorer\\MAIN\\FeatureControl\\FEATURE_BROWSER_EMULATION";
                }
                // The key is first opened read-only. If it does not exist it is created, so oKey
                // is null only when creation also fails.
                oKey = Registry.LocalMachine.OpenSubKey(keyPath, false);
                if (oKey == null)
                {
                    oKey = Registry.LocalMachine.CreateSubKey(keyPath);
                }

                if (oKey != null)
                {
                    object keyValue;
                    string exeFile = "DCON_Utility_Pro.exe";
                    string keyName = System.IO.Path.GetFileName(exeFile);
                    keyValue = oKey.GetValue(keyName);

                    // The key is reopened writable, because the read-only handle from the first
                    // open cannot take SetValue.
                    oKey = Registry.LocalMachine.OpenSubKey(keyPath, true);
                    keyValue = Registry.LocalMachine.CreateSubKey(keyPath);
                    Version osVer = System.Environment.OSVersion.Version;
                    // Only versions 6.1, 6.2 and 5.1 get a value. Any other OS version writes
                    // nothing and the key is just closed.
                    if ((osVer.Major == 6) && (osVer.Minor == 1))
                    {
                        oKey.SetValue(keyName, 9000, RegistryValueKind.DWord);
                    }
                    else if ((osVer.Major == 6) && (osVer.Minor == 2))
                    {
                        oKey.SetValue(keyName, 10000, RegistryValueKind.DWord);
                    }
                    else if ((osVer.Major == 5) && (osVer.Minor == 1)) //XP
                    {
                        oKey.SetValue(keyName, 8000, RegistryValueKind.DWord);
                    }
                    oKey.Close();
                }       
            }
            catch (Exception ex)
            {
                Console.WriteLine("", "", ex);
            }
        }

        /// <summary>
        /// Loads a plugin assembly from path, creates the type named dllName.dllClass and runs its
        /// Execute with no CIO. Returns false, after raising an event, if any step throws.
        /// </summary>
        public static bool LoadDLL(string path, string dllName, string dllClass)
        {
            try
            {
                Assembly asm = Assembly.LoadFrom(path);
                // Assembly.CreateInstance returns null when the type is not found. The next line
                // then throws NullReferenceException, and the catch turns that into false. A type
                // that does not implement IPlugin fails the cast the same way.
                IPlugin plug = (IPlugin)asm.CreateInstance(dllName + "." + dllClass);
                plug.Execute(null, false, true);
                return true;
            }
            catch (Exception ex)
            {
                // The error is raised through EventCenter rather than rethrown, so callers only
                // see the bool.
                EventCenter.Raise(ex.Message, "Load DLL " + dllName + " from " + path);
                return false;
            }
        }

        /// <summary>
        /// Same as LoadDLL, but the plugin is started through ExecuteClientP with the given client
        /// port instead of Execute.
        /// </summary>
        public static bool LoadDLL_WithClientP(ClientPort clientp, string path, string dllName, string dllClass)
        {
            try
            {
                Assembly asm = Assembly.LoadFrom(path);
                IPlugin plug = (IPlugin)asm.CreateInstance(dllName + "." + dllClass);
                plug.ExecuteClientP(clientp, true);
                return true;
            }
            catch (Exception ex)
            {
                EventCenter.Raise(ex.Message, "Load DLL " + dllName + " from " + path);
                return false;
            }
        }

        // pass the argument to a plugin
        public static bool LoadIO(string path, CIO io, bool ifOffline)
        {
            // The UI is locked while loading. Every path out of this method sets lockUI back to
            // false, but only the two paths that pass waitReady (success and exception) set
            // ui_activated back to true.
            Var.lockUI = true;
            Var.ui_activated = false;
            Var.waitFlag = true;
            ClientPort cp;

            string logString = string.Empty;
            logString = string.Concat("objList count = ", objList.Count.ToString(), "  LoadIO ", io.module.ID);

            logString = string.Concat("DLL = ", io.module.moduleDLL, "  Class=", io.module.moduleClass, "  Path=", path);
            // The client port comes from the pool: by COM port number for RS232, otherwise by PAC
            // name, IP and TCP port. On an exception it is closed.
            if (io.useInterface == (short)Interface.RS232)
            {
                cp = ClientPool.GetClientPort(io.usePort);
            }
            else
                cp = ClientPool.GetClientPort(io.pacName, io.IP, io.tcpPort);
            // When waitReady fails, nothing is loaded, waitFlag is cleared and the method still
            // returns true.
            if (Var.waitReady())
            {
                try
                {
                    bool exist = false;
                    // Duplicate check: an online request is compared only against objList, and an
                    // offline request only against off_objList.
                    if (!io.isOffline)
                    {
                        if (objList.Count > 0)
                        {
                            foreach (IPlugin plug in objList)
                            {
                                //check DLL Exist
                                CIO tempIO = plug.GetIO();
                                // A match needs every communication setting (port, baud, module
                                // ID, protocol, address, checksum, parity, data and stop bits)
                                // plus the offline flag to be equal. Changing any one of them
                                // makes the request count as a new plugin.
                                if ((tempIO.usePort == io.usePort) && (tempIO.useBaudrate == io.useBaudrate) && (tempIO.module.ID == io.module.ID) &&
                                        (tempIO.useProtocol == io.useProtocol) && (tempIO.netAddress == io.netAddress) && (tempIO.useChecksum == io.useChecksum) &&
                                        (tempIO.useParity == io.useParity) && (tempIO.useDataBit == io.useDataBit) && (tempIO.useStopBit == io.useStopBit) &&
                                         ( tempIO.isOffline == io.isOffline))
                                {
                                    exist = true;
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        if (off_objList.Count > 0)
                        {
                            foreach (IPlugin plug in off_objList)
                            {
                                //check DLL Exist
                                CIO tempIO = plug.GetIO();
                                    if ((tempIO.usePort == io.usePort) && (tempIO.useBaudrate == io.useBaudrate) && (tempIO.module.ID == io.module.ID) &&
                                        (tempIO.useProtocol == io.useProtocol) && (tempIO.netAddress == io.netAddress) && (tempIO.useChecksum == io.useChecksum) &&
                                        (tempIO.useParity == io.useParity) && (tempIO.useDataBit == io.useDataBit) && (tempIO.useStopBit == io.useStopBit) &&
                                         ( tempIO.isOffline == io.isOffline))
                                {
                                    exist = true;
                                    break;
                                }
                            }
                        }
                    }
                    // When a matching plugin already exists, nothing is loaded or executed and the
                    // method still returns true.
                    if (!exist)
                    {
                        // The assembly is loaded from path before the CIO is touched, so a bad
                        // path throws into the catch with io unchanged.
                        Assembly asm = Assembly.LoadFrom(path);

                        // Online modules restart with a zero failure count and updates turned on;
                        // offline CIOs keep their counters.
                        if (!io.isOffline)
                        {
                            io.failedCnt = 0;
                            io.stopUpdate = false;
                        }
                        //UI will lock until all module is ready
                        if (io.doModel)
                            Var.waitFlag = false;
                        else
                            Var.waitFlag = true;

                        // The alias is reset to the module ID, and the UI name and value lists are
                        // replaced with empty ones before the plugin sees the CIO.
                        io.module.Aliases = io.module.ID;
                        io.uiName = new List<string>();
                        io.uiValue = new List<string>();
                        IPlugin plug = null;
                        // The plugin type name is moduleNameSpace.moduleClass taken from the
                        // module record, not the path. A null result would fail later at
                        // plug.Execute and land in the catch.
                        plug = (IPlugin)asm.CreateInstance(io.module.moduleNameSpace + "." + io.module.moduleClass);
                        
                        io.quit = false;
                        io.plugRemoved = false;

                            // Register tables are pre-filled only for offline CIOs in Config mode;
                            // every other mode goes straight to registering and executing the
                            // plugin.
                            if (io.operateMode == (short)RunMode.Config)
                            {
                                if(io.isOffline)
                                {
                                    Document.PrintLog("Load Offline ", io.module.ID);
                                    #region offline
                                //get  DCON command
                                if (io.useProtocol < (int)Protocol.RTU)
                                {
                                    // For DCON offline, each offline title is matched by exact
                                    // string to the first equal entry in tempTitleList. The
                                    // command with the same index is copied into offlineCmdList at
                                    // the offline title's index; titles with no match leave their
                                    // slot as it was.
                                    int ID_Index = 0;

                                    // ID_Index counts offline titles and temp_Index counts
                                    // template titles, so both lists must stay aligned by index
                                    // with their command lists.
                                    foreach (string offTitle in io.offlineTitleList)
                                    {
                                        int temp_Index = 0;
                                        foreach (string tempTitle in io.tempTitleList)
                                        {
                                            if (tempTitle == offTitle)
                                            {
                                                io.offlineCmdList[ID_Index] = io.tempCmdList[temp_Index];
                                                break;
                                            }
                                            temp_Index++;
                                        }
                                        ID_Index++;
                                    }
                                }
                                else if ((io.useProtocol == (int)Protocol.RTU) || (io.useProtocol == (int)Protocol.ASCII)) //modbus RTU or ASCII
                                {
                                    // rtuArr_2 holds the stored GET request and rtuArr holds the
                                    // stored reply. Both are byte arrays parsed from text by
                                    // Protocol.ModbusStrToByte, with function code at [1] and
                                    // reply byte count at [2].
                                    int addr = 0, cnt = 0, value = 0, ch = 0;
                                    byte[] rtuArr = new byte[256];
                                    byte[] rtuArr_2 = new byte[256];
                                    uint uint_value = 0;
                                    byte[] recBinary = new byte[32];
                                    int ID_Index = 0;
                                    // For each Modbus GET title, the first template entry with the
                                    // same title supplies both the command and the recorded reply.
                                    // These are decoded into the rtuDO, rtuDI, rtuAO and rtuAI
                                    // tables so the offline module shows the values the reply
                                    // holds.
                                    foreach (string modTitle in io.modGETTitleList)
                                    {
                                        int temp_Index = 0;
                                        foreach (string tempTitle in io.tempTitleList)
                                        {
                                            if (tempTitle == modTitle)
                                            {
                                                io.modGETCmdList[ID_Index] = io.tempCmdList[temp_Index];
                                                io.modGETRecList[ID_Index] = io.tempRecList[temp_Index];
                                                rtuArr_2 = Protocol.ModbusStrToByte(io.modGETCmdList[ID_Index]);
                                                rtuArr = Protocol.ModbusStrToByte(io.modGETRecList[ID_Index]);
                                                // Requests of 2 bytes or fewer are skipped, because
                                                // the switch needs at least the function code.
                                                if (rtuArr_2.Length > 2)
                                                {
                                                    switch (rtuArr_2[1]) //GetCode[2]
                                                    {
                                                        // Function 1: start address and count are big-endian
                                                        // in request bytes 2-5. Reply data bytes are packed
                                                        // first byte lowest, so request 01 01 00 10 00 0A
                                                        // gives addr 16 and cnt 10, and reply 01 01 02 05 01
                                                        // gives value 0x0105, which is expanded into 10
                                                        // entries of recBinary.
                                                        case 1:
                                                            addr = rtuArr_2[2] * 256 + rtuArr_2[3];
                                                            cnt = rtuArr_2[4] * 256 + rtuArr_2[5];
                                                            value = rtuArr[2];
                                                            recBinary = new byte[cnt];
                                                            uint_value = 0;
                                                            // Each data byte is shifted by 8 bits times its
                                                            // position, so at most four reply bytes fit the
                                                            // 32-bit value.
                                                            for (short nShift = 0; nShift < value; nShift++)
                                                                uint_value += (uint)rtuArr[3 + nShift] << (nShift * 8);
                                                            Protocol.toBinary(uint_value, (short)cnt, recBinary);
                                                            // Expanded bits are written from rtuDO[addr] upward,
                                                            // so addr + cnt must stay inside rtuDO.
                                                            for (ch = 0; ch < cnt; ch++)
                                                                io.rtuDO[addr + ch] = recBinary[ch];
                                                            break;
                                                        // Function 2 decodes the same way as function 1, but
                                                        // writes to the discrete-input table rtuDI.
                                                        case 2:
                                                            addr = rtuArr_2[2] * 256 + rtuArr_2[3];
                                                            cnt = rtuArr_2[4] * 256 + rtuArr_2[5];
                                                            value = rtuArr[2];
                                                            recBinary = new byte[cnt];
                                                            uint uint2_value = 0;
                                                            for (short nShift = 0; nShift < value; nShift++)
                                                                uint2_value += (uint)rtuArr[3 + nShift] << (nShift * 8);
                                                            Protocol.toBinary(uint2_value, (short)cnt, recBinary);
                                                            for (ch = 0; ch < cnt; ch++)
                                                                io.rtuDI[addr + ch] = recBinary[ch];
                                                            break;
                                                        // The count field is read, but only the reply byte
                                                        // count in rtuArr[2] decides how many holding
                                                        // registers are written.
                                                        case 3:
                                                            addr = rtuArr_2[2] * 256 + rtuArr_2[3];
                                                            cnt = rtuArr_2[4] * 256 + rtuArr_2[5];
                                                            value = rtuArr[2];
                                                            // ch counts data bytes and steps by 2, so a 4-byte
                                                            // reply fills rtuAO[addr] and rtuAO[addr+1] from
                                                            // big-endian pairs.
                                                            for (ch = 0; ch < value; ch += 2)
                                                                io.rtuAO[addr + ch / 2] = (short)((rtuArr[3 + ch] << 8) + rtuArr[3 + ch + 1]);
                                                            break;
                                                        case 4:
                                                            // Function 4 fills the input-register table rtuAI,
                                                            // driven by the reply byte count just as function 3
                                                            // is.
                                                            addr = rtuArr_2[2] * 256 + rtuArr_2[3];
                                                            cnt = rtuArr_2[4] * 256 + rtuArr_2[5];

                                                            value = rtuArr[2];
                                                            // Here ch steps by 2 through the byte count, and
                                                            // each pair is read big-endian starting at byte
                                                            // 3+ch.
                                                            for (ch = 0; ch < value; ch += 2)
                                                                io.rtuAI[addr + ch / 2] = (short)((rtuArr[3 + ch] << 8) + rtuArr[3 + ch + 1]);
                                                            break;
                                                        // Write functions 5, 6, 15 and 16 carry no read-back
                                                        // data, so they leave the tables unchanged.
                                                        case 5:
                                                            break;
                                                        case 6:
                                                            break;
                                                        case 0xf: //15
                                                            break;
                                                        case 0x10: //16
                                                            break;
                                                        // Function 0x46 is a sub-function family. Request
                                                        // byte 2 picks the pattern; most read patterns
                                                        // rewrite that byte in rtuArr_2 to the matching
                                                        // write pattern and copy reply bytes into reserved
                                                        // slots: rtuAO from 485 upward and rtuDO from 256
                                                        // upward.
                                                        case 70: //0x46
                                                            byte Pettern = rtuArr_2[2];
                                                            switch (Pettern)
                                                            {
                                                                case (byte)Protocol.R_ModuleSafeValue: //0x05;
                                                                    rtuArr_2[2] = (byte)Protocol.W_ModuleSafeValue; //GetCode[2]
                                                                    rtuArr_2[3] = 0;
                                                                    io.rtuAO[485] = rtuArr[4];
                                                                    rtuArr_2[5] = 0;
                                                                    rtuArr_2[6] = 0;
                                                                    rtuArr_2[7] = 0;
                                                                    // Reply byte 5: bit 1 goes to rtuDO[257] and bit 0
                                                                    // to rtuDO[256]. For example 0x03 sets both and 0x02
                                                                    // sets only rtuDO[257].
                                                                    io.rtuDO[256 + 1] = (byte)((rtuArr[5] & 3) >> 1 & 1);
                                                                    io.rtuDO[256] = (byte)(rtuArr[5] & 1); //Readback_Config_Status
                                                                    rtuArr_2[9] = 0;
                                                                    rtuArr_2[10] = 0;
                                                                    break;
                                                                case (byte)Protocol.R_MdlConfigurable: //0x07;
                                                                    rtuArr_2[2] = (byte)Protocol.W_MdlConfigurable; //GetCode[2]
                                                                    io.rtuAO[486] = rtuArr[3];
                                                                    break;
                                                                case (byte)Protocol.R_InputRange:
                                                                    break;
                                                                // The channel count decides the layout. From 9 to 16
                                                                // channels (except 7017Z), one big-endian word from
                                                                // reply bytes 3-4 goes to rtuAO[489]. Every other
                                                                // case above 8 channels, including a 7017Z in that
                                                                // range, also fills rtuAO[490] from bytes 5-6. For
                                                                // example, bytes 12 34 56 78 give 0x1234 and 0x5678.
                                                                case (byte)Protocol.R_ValueFormatNRange: //0x25;
                                                                    rtuArr_2[2] = (byte)Protocol.W_ValueFormatNRange; //GetCode[2]
                                                                    io.rtuAO[486] = rtuArr[3];
                                                                    if (io.module.aiCh <= 8)
                                                                    {
                                                                        rtuArr[3] = (byte)(io.rtuAO[489] & (byte)0xff);
                                                                        io.rtuAO[489] = rtuArr[3];
                                                                    }
                                                                    else if ((io.module.aiCh > 8) && (io.module.aiCh <= 16) && (io.module.ID != "7017Z"))
                                                                    {
                                                                        io.rtuAO[489] = (short)((rtuArr[3] << 8) + rtuArr[4]);
                                                                    }
                                                                    else
                                                                    {
                                                                        io.rtuAO[489] = (short)((rtuArr[3] << 8) + rtuArr[4]);
                                                                        io.rtuAO[490] = (short)((rtuArr[5] << 8) + rtuArr[6]);
                                                                    }
                                                                    break;
                                                                // DO states: cnt is the byte count for doCh bits,
                                                                // and the bits land after the DI channels starting
                                                                // at rtuDO[diCh]. Module 7045 reads two bytes
                                                                // big-endian; others pack bytes lowest first. With
                                                                // reply bytes 0x12 0x34, a 7045 gets 0x1234 and
                                                                // other modules get 0x3412.
                                                                case (byte)Protocol.R_DO_DI_Value: //0x28;
                                                                    rtuArr_2[2] = (byte)Protocol.W_DO_DI_Value; //GetCode[2]
                                                                    cnt = Utility.toByte(io.module.doCh);
                                                                    // recBinary is sized to doCh, so the expanded bits
                                                                    // fill exactly the DO range.
                                                                    recBinary = new byte[io.module.doCh];
                                                                    uint uint3_value = 0;
                                                                    if (io.module.ID == "7045")
                                                                    {
                                                                        uint3_value = (uint)((rtuArr[3] << 8) + rtuArr[4]);
                                                                    }
                                                                    else
                                                                    {
                                                                        for (short nShift = 0; nShift < cnt; nShift++)
                                                                            uint3_value += (uint)rtuArr[3 + nShift] << (nShift * 8);
                                                                    }
                                                                    Protocol.toBinary(uint3_value, io.module.doCh, recBinary);
                                                                    for (ch = 0; ch < io.module.doCh; ch++)
                                                                        io.rtuDO[io.module.diCh + ch] = recBinary[ch];
                                                                    break;
                                                                case (byte)Protocol.R_17048Reset:
                                                                    //17048 Reset Status Pulse
                                                                    break;
                                                                // Reply byte 3 bit 7 and bit 5 are always stored, at
                                                                // rtuDO[258] and rtuDO[270]. Bits 1 and 0 are stored
                                                                // at rtuDO[265] and rtuDO[264] only when the module
                                                                // has DI or DO channels.
                                                                case (byte)Protocol.R_Led:
                                                                    if ((io.module.diCh == 0) && (io.module.doCh == 0))
                                                                    {
                                                                        io.rtuDO[256 + 2] = (byte)((rtuArr[3] >> 7) & 1); //LED L2 Status
                                                                        io.rtuDO[256 + 14] = (byte)((rtuArr[3] >> 5) & 1); //LED L1 Status
                                                                    }
                                                                    else
                                                                    {
                                                                        io.rtuDO[256 + 2] = (byte)((rtuArr[3] >> 7) & 1); //LED L2 Status
                                                                        io.rtuDO[256 + 14] = (byte)((rtuArr[3] >> 5) & 1); //LED L1 Status
                                                                        io.rtuDO[256 + 9] = (byte)((rtuArr[3] >> 1) & 1); //Fault Status
                                                                        io.rtuDO[256 + 8] = (byte)((rtuArr[3]) & 1); //LED Status
                                                                    }
                                                                    rtuArr_2[2] = (byte)Protocol.W_Led;
                                                                    break;
                                                                case (byte)Protocol.R_LED_Enable:
                                                                    rtuArr_2[2] = (byte)Protocol.W_LED_Enable;
                                                                    io.rtuDO[256 + 8] = (byte)((rtuArr[3]) & 1);
                                                                    break;
                                                                // Titles without GET_MODULE_CJC_OFFSET store a
                                                                // big-endian word in rtuAO[490].
                                                                case (byte)Protocol.R_ModuleConfiguration:
                                                                    if (modTitle.IndexOf("GET_MODULE_CJC_OFFSET") < 0)
                                                                    {
                                                                        io.rtuAO[490] = (short)((rtuArr[3] << 8) + rtuArr[4]);
                                                                    }
                                                                    else
                                                                    {
                                                                        // The channel index comes from the second
                                                                        // underscore-separated field of the title, after its
                                                                        // first two characters. A field CH3 gives index 3
                                                                        // and slot rtuAO[355]. A field that does not parse
                                                                        // throws into the outer catch, and the load then
                                                                        // fails.
                                                                        string[] tempStrArr = modTitle.Split('_');
                                                                        int ch_index = Convert.ToInt16(tempStrArr[1].Substring(2));
                                                                        io.rtuAO[352 + ch_index] = (short)((rtuArr[3] << 8) + rtuArr[4]);
                                                                    }
                                                                    rtuArr_2[2] = (byte)Protocol.W_ModuleConfiguration;
                                                                    break;
                                                                case (byte)Protocol.R_CommunicationWDTTimeOut: //0x2D;
                                                                    rtuArr_2[2] = (byte)Protocol.W_CommunicationWDTTimeOut; 
                                                                    break;
                                                                case (byte)Protocol.R_Cold_Junction_Compensation: //0x33;
                                                                    rtuArr_2[2] = (byte)Protocol.W_Cold_Junction_Compensation;
                                                                    io.rtuAO[493] = rtuArr[3];
                                                                    break;
                                                                case (byte)Protocol.R_Over_VoltageResume: //0x35;
                                                                    rtuArr_2[2] = (byte)Protocol.W_Over_VoltageResume;
                                                                    io.rtuAO[487] = rtuArr[3];
                                                                    break;
                                                                case (byte)Protocol.R_PulseOutputStart: //0x06;
                                                                    break;
                                                                case (byte)Protocol.R_PulseOutputStop: //0x23;
                                                                    break;
                                                                case (byte)Protocol.R_FirmwareVersion: //0x24;
                                                                    break;
                                                                case (byte)Protocol.R_MaxRangesNBaudrateSupported: //0x27;
                                                                    break;
                                                                case (byte)Protocol.R_AnalogOutputSlew:
                                                                    break;
                                                                case (byte)Protocol.R_DCON_Protocol:
                                                                    rtuArr_2[2] = (byte)Protocol.W_DCON_Protocol;
                                                                    break;
                                                                case (byte)Protocol.R_ModbusProtocol:
                                                                    break;
                                                                case (byte)Protocol.R_Mode:
                                                                    break;
                                                                case (byte)Protocol.R_MaxCommSpeed:
                                                                    break;
                                                                case (byte)Protocol.R_WatchDogTimeStatus:
                                                                    break;
                                                            }
                                                            break;
                                                    }
                                                }
                                            }
                                            temp_Index++;
                                        }
                                        ID_Index++;
                                    }
                                }
                            }
                                #endregion
                        }
                        // Backplane I/O is kept in objList even when offline, so the online
                        // duplicate check and RemovePlugIn's online branch see it.
                        if (!io.isOffline || io.backPlaneIO)
                        {
                            objList.Add(plug);
                        }
                        else
                           off_objList.Add(plug); 
                        // The plugin is added to its list before Execute runs, so a plugin that
                        // throws stays registered while LoadIO returns false.
                        plug.Execute(io, io.isOffline, io.needShow);
                                io.alreadyConfig = true;
                        
                    }
                    Var.lockUI = false;
                    Var.ui_activated = true;
                    return true;

                }
                catch (Exception ex)
                {
                    // Failure path: the message goes to the console, the client port is closed and
                    // the error is raised through EventCenter, then the UI is unlocked.
                    string displayStr = "Exception " + ex.Message + "Load IO " + io.module.ID + " from " + path + "\n\n";
                    Console.WriteLine(displayStr);
                    cp.Close();
                    EventCenter.Raise(path + "\n  " + ex.Message, "Load IO " + io.module.ID + " from " + path);
                    Var.lockUI = false;
                    Var.ui_activated = true;
                    return false;
                }
            }
            else
            {
                Var.lockUI = false;
                Var.waitFlag = false;
                return true;
            }            
        }

        /// <summary>
        /// Converts a bit count to a byte count. Counts 1-6 give 1; other counts are rounded up to
        /// whole bytes: 7 gives 1, 8 gives 1, 9 gives 2, 16 gives 2, and 0 gives 0.
        /// </summary>
        public static short toByte(short bitCnt)
        {
            if (bitCnt < 7 && bitCnt > 0)
                return 1;
            else
            {
                if (bitCnt % 8 != 0)
                {
                    return (short)(bitCnt / 8 + 1);
                }
                else
                {
                    return (short)(bitCnt / 8);
                }
            }
        }

        /// <summary>
        /// True when the ID contains 87 or WDT, starts with 80, 81, 90 or 91, or is one of the
        /// listed names. The first two characters are read with Substring, so an ID shorter than
        /// two characters that contains neither 87 nor WDT throws ArgumentOutOfRangeException.
        /// </summary>
        public static bool CheckDCONOnly(string findID)
        {
            bool foundDCON =  false;
            if(( findID.IndexOf("87") >= 0) || (findID.IndexOf("WDT") >= 0) ||
                (findID.Substring(0, 2) == "80") || 
                (findID.Substring(0, 2) == "81") || 
                (findID.Substring(0, 2) == "90") ||
                (findID.Substring(0, 2) == "91"))
                foundDCON = true;
                if ((findID == "RU-87P1") || (findID == "RU-87P2") || 
                    (findID == "RU-87P4") || (findID == "RU-87P8") || 
                    (findID == "ET-87P4") || (findID == "ET-87P8") ||
                    (findID == "USB-87P1") || (findID == "USB-87P2") ||
                    (findID == "USB-87P4") || (findID == "USB-87P8"))
            {
                foundDCON = true;
            }
            if ((findID == "8KE4") || (findID == "8KE8") || (findID == "8430") || 
                (findID == "8830") ||(findID == "8431") || (findID == "8831") ||
                (findID == "8441") || (findID == "8841")  ||(findID == "8410") ||
                (findID == "8810") ||(findID == "8411") ||( findID == "8811") ||
                (findID == "iP-8411") || (findID == "iP-8811"))
            {
                foundDCON = true;
            }

            return foundDCON;
        }

        /// <summary>
        /// Returns true unless the module matches the exclusion rules, and a module with a slot COM
        /// port always returns true. Unlike CheckDCONOnly, an ID that merely contains 87 is not
        /// excluded here; only the listed 87P names are.
        /// </summary>
        public static bool CheckNeedLoadConfiguration(CIO io)
        {
            Document.TLog("Steps", "CheckNeedLoadConfiguration");
            bool result = true;
            string model = io.module.ID;
            if(io.slotComportNumber > 0)
                result = true;
            else
            {
            // The prefix tests use Substring(0, 2), so a model ID under two characters without WDT
            // throws here.
            if ((model.IndexOf("WDT") >= 0) || (model.Substring(0, 2) == "80") || (model.Substring(0, 2) == "81") || (model.Substring(0, 2) == "90") || (model.Substring(0, 2) == "91"))
                result = false; //WDT(6019) module will not call Load_Configuration
            if ((model == "RU-87P1") || (model == "RU-87P2") || (model == "RU-87P4") || (model == "RU-87P8") ||
                (model == "ET-87P4") || (model == "ET-87P8") || (model == "USB-87P1") || (model == "USB-87P2") ||
                (model == "USB-87P4") || (model == "USB-87P8"))
            {
                result = false;
            }
            if ((model == "8KE4") || (model == "8KE8") || (model == "8430") ||
                (model == "8830") || (model == "8431") || (model == "8831") ||
                (model == "8441") || (model == "8841") || (model == "8410") ||
                (model == "8810") || (model == "8411") || (model == "8811") ||
                (model == "iP-8411") || (model == "iP-8811"))
            {
                result = false;
            }
             }
            return result;
        }

        /// <summary>
        /// Reads live identity data from an online module into io: firmware, version support,
        /// protocol support and the current configuration. Returns false as soon as a required
        /// query fails. An offline io only gets its protocol support checked, and always returns
        /// true.
        /// </summary>
        public static bool LoadIOBasicInfo(ref CIO io)
        {
            short retCode = -1;
            short retCode2 = -1;

            string resultID = string.Empty;
            string resultFirmware = string.Empty;
            string tempStr = string.Empty;
            CmdDebug callCmd;
            ushort hVersion = 0;
            short errNum = 0;
            byte curAddr = 0, curChecksum = 0, curDataFormat = 0;
            byte eepSet_DataFormat = 0;
            Document.TLog("xxx", "LoadIOBasicInfo");
            if (io.isOffline == false)
            {
                // Modbus-type modules skip the firmware query. For others, a non-zero return or
                // firmware text of 2 characters or fewer stops the method with false.
                if (io.module.moduleType != (short)Var.TP_MODBUS) //Modbus is not support get firmware also
                {
                    retCode = Protocol.GetFirmware(io, ref resultFirmware);
                    if ((retCode == 0) && (resultFirmware.Length > 2))
                    {
                        io.module.Firmware = resultFirmware;
                        // Firmware text is turned into a number by ToFirmware, for example 1.2
                        // becomes 258; both hVersion fields get that number.
                        io.module.hVersion = ToFirmware(resultFirmware);
                        hVersion = (ushort)ToFirmware(io.module.Firmware);                           
                    }
                    else
                        return false;
                }
                // Version support is checked after the firmware is read, so it sees the updated
                // hVersion.
                ParamenterSupport.CheckVersionSupport(ref io);

                // AI buffers and per-channel patterns are reallocated to aiCh entries, which drops
                // any earlier AI state in io.
                if (io.module.moduleType != (short)Var.TP_MODBUS)
                {
                    io.AIFloat = new float[io.module.aiCh];
                    io.useAITypeCode = new byte[io.module.aiCh];
                    io.preAITypeCode = new byte[io.module.aiCh];
                    io.module.aiPattern = new AIChPattern[io.module.aiCh];
                    for (int ch = 0; ch < io.module.aiCh; ch++)
                    {
                        io.module.aiPattern[ch] = new AIChPattern();
                    }
                    io.module.aiDataSize = 1;
                }
                io.CheckProtocolSupport(ref io, false);

                // DCON branch; the else branch handles Modbus protocols.
                if (io.useProtocol < (short)Protocol.RTU)
                {
                    // Modules whose ID contains ET, USB or RU, or starts with 84, 88 or 8K, return
                    // true here without any configuration query.
                    if ((io.module.ID.IndexOf("ET") >= 0) || (io.module.ID.IndexOf("USB") >= 0) || (io.module.ID.IndexOf("RU") >= 0) ||
                        (io.module.ID.Substring(0, 2) == "84") || (io.module.ID.Substring(0, 2) == "88") || (io.module.ID.Substring(0, 2) == "8K") )
                        return true;
                    callCmd = new CmdDebug("GetConfig");
                    retCode2 = Protocol.GetModuleConfig(io, ref callCmd, ref curAddr, ref curChecksum, ref curDataFormat);
                    
                    if (retCode2 == 0)
                    {
                        // A successful query copies the address result into TT and the data format
                        // into FF; a failure returns false.
                        io.TT = curAddr;
                        io.FF = curDataFormat;
                    }
                    else
                        return false;
                    // Only a module type of -1 gets the DCON-only test, which checks the alias
                    // rather than the ID.
                    if (io.module.moduleType == -1) //only supported by 8K module
                    {
                        if (CheckDCONOnly(io.module.Aliases))
                        {
                            io.dconOnly = true;
                            io.supportedProtocol = 0;
                        }
                        else
                        {
                            io.dconOnly = false;
                            short eepSet = 0;
                            short dconDefault = 0;
                            callCmd = new CmdDebug("");
                            // When the protocol query fails, supportedProtocol becomes 0 and
                            // eepSet_Protocol keeps its old value.
                            retCode2 = Protocol.GetModuleProtocol(io, ref callCmd, ref eepSet, ref dconDefault);
                            if (retCode2 == 0)
                            {
                                io.eepSet_Protocol = eepSet;
                                io.supportedProtocol = dconDefault;
                            }
                            else //not support DCON and ModbusRTU
                            {
                                io.supportedProtocol = 0;
                            }
                        }
                    }

                }
                else
                {
                    // Modules on a slot COM port are given fixed protocol values of 1 with no
                    // query.
                    if (io.slotComportNumber > 0)
                    {
                        io.supportedProtocol = 1;
                        io.eepSet_Protocol = 1;
                    }
                    else
                    {
                        callCmd = new CmdDebug("");
                        byte curProtocol = 0;
                        byte eepSet_Baudrate = 0;
                        byte eepSet_Protocol = 0, defaultProtocol = 0;
                        // Other Modbus modules read their communication parameters; a failure
                        // returns false, and success resets TT to 0.
                        retCode2 = Protocol.GetCommunicationPara(io, ref callCmd, ref curProtocol, ref eepSet_Baudrate, ref eepSet_Protocol, ref defaultProtocol);
                        if (retCode2 == 0)
                        {
                            io.supportedProtocol = defaultProtocol;
                            io.eepSet_Protocol = eepSet_Protocol;
                            io.TT = 0;
                        }
                        else
                            return false;

                        CmdDebug cmd = new CmdDebug("");
                        // The address write runs after a successful read, but its return code does
                        // not change the result.
                        retCode2 = Protocol.SetModbusAddress(io, ref cmd, (byte)io.netAddress);
                    }
                }
            }
            else
            {
                io.CheckProtocolSupport(ref io, false);
            }

            return true;
        }

        /// <summary>
        /// Removes the first plugin whose CIO matches io on module ID, protocol, address, checksum,
        /// parity, data and stop bits, and offline flag. Port and baud are not compared here,
        /// unlike in LoadIO. Returns whether a plugin was removed.
        /// </summary>
        public static bool RemovePlugIn(CIO io)
        {
            Document.TLog("Steps", "RemovePlugIn");
            bool foundPlugIn = false;
            int count = 0;
            // The offline flag alone picks the list. Offline backplane plugins, which LoadIO puts
            // in objList, are looked up in off_objList here.
            if (io.isOffline)
            {
                foreach (IPlugin plug in off_objList)
                {
                    //check DLL Exist
                    CIO tempIO = plug.GetIO();
                    if ((tempIO.module.ID == io.module.ID) &&
                                        (tempIO.useProtocol == io.useProtocol) && (tempIO.netAddress == io.netAddress) && (tempIO.useChecksum == io.useChecksum) &&
                                        (tempIO.useParity == io.useParity) && (tempIO.useDataBit == io.useDataBit) && (tempIO.useStopBit == io.useStopBit) &&
                                         ( tempIO.isOffline == io.isOffline))
                    {
                        foundPlugIn = true;
                        // The break right after RemoveAt is required: going on with a foreach over
                        // a changed List throws InvalidOperationException.
                        off_objList.RemoveAt(count);
                        break;
                    }
                    count++;
                }
            }
            else
            {
                foreach (IPlugin plug in objList)
                {
                    //check DLL Exist
                    CIO tempIO = plug.GetIO();
                     if ((tempIO.module.ID == io.module.ID) &&
                                        (tempIO.useProtocol == io.useProtocol) && (tempIO.netAddress == io.netAddress) && (tempIO.useChecksum == io.useChecksum) &&
                                        (tempIO.useParity == io.useParity) && (tempIO.useDataBit == io.useDataBit) && (tempIO.useStopBit == io.useStopBit) &&
                                         ( tempIO.isOffline == io.isOffline))
                     {
                        foundPlugIn = true;
                        objList.RemoveAt(count);
                        break;
                    }
                    count++;
                }
                // When the online list becomes empty, any running search is told to stop.
                if (objList.Count == 0)
                {
                    Var.SearchRun = false;
                }
            }
            return foundPlugIn;
        }

        /// <summary>
        /// Copies the raw IEEE 754 bits of the float into a uint without numeric conversion. 1.0f
        /// gives 0x3F800000, and Hex2Float turns it back.
        /// </summary>
        public static uint FloatToHex(float fVal)
        {
            uint[] result = new uint[1];
            System.Buffer.BlockCopy(new float[1] { fVal }, 0, result, 0, 4);
            return result[0];
        }

        /// <summary>
        /// Fahrenheit to Celsius: 212 gives 100 and 32 gives 0.
        /// </summary>
        public static float FToC(float FTemperature)
        {
            return (FTemperature - 32) * (5F / 9F);
        }

        /// <summary>
        /// Celsius to Fahrenheit: 100 gives 212 and -40 gives -40.
        /// </summary>
        public static float CToF(float CTemperature)
        {
            return (CTemperature * (9F / 5F)) + 32F;
        }

        //UDP discovery
        public static void UDPSearch()
        {
            bool bFound ;
            ClientPort cp = new ClientPort((short)1);
            int m_Skt = 0;
            // SearchRun is set before the socket is created; StopUDPSearch or StopSearch clear it
            // to end the polling early.
            Var.SearchRun = true;
            // The socket is bound to udpClient.IP on local port 54321, and the request is
            // broadcast to port 57188.
            m_Skt = UdpSearch.CreateUDPSocket(udpClient.IP, 54321);
            string sendStr = string.Format("LANNOTRA7188E,00\r");
            int errCode = UdpSearch.SendUdpBroadcast(m_Skt, sendStr, sendStr.Length, 57188);
            // A send result of 0 or less skips polling and raises an error event, but the socket
            // is still closed below.
            if (errCode > 0)
            {
                byte[] udpResp = new byte[1460];
                // Polls up to 100 times. A poll with no reply sleeps 20 ms, so a silent network
                // ends after about 2 seconds. Progress is reported every pass, even after
                // SearchRun is cleared, but no reply is read once it is false.
                for (int i = 0; i < 100; i++)
                {
                    EventCenter.UDPSearchProgess(i);
                    if (Var.SearchRun)
                    {
                        errCode = UdpSearch.CheckUdpSearchReply(m_Skt, udpResp);
                        if (errCode > 0)
                        {
                            string temp = Protocol.AscArr2Str(udpResp);
                            string[] strArray, strArray2;
                            string resultIP, resultAlias, resultDHCP, resultMask, resultGateway, resultMAC;
                            string resultFirmware, resultMPort;
                            string[] firmArray;
                            string resultID = string.Empty;
                            // Only the text before the first carriage return is used; it is then
                            // split into comma-separated KEY=VALUE fields.
                            strArray = temp.Split('\r');
                            temp = strArray[0];
                            Document.TLog("UDPSearch", temp);
                            // tempIO is a scratch CIO on a placeholder client port, used only to
                            // check that a module INI exists for the reported name.
                            CIO tempIO = new CIO(cp);
                            tempIO.ifDebug = Utility.Debug;
                            tempIO.isWiFi = true;
                            tempIO.useInterface = (short)Interface.UDP;
                            tempIO.slotLocate = -1;

                            strArray = temp.Split(',');

                            bFound = false;
                            resultIP = string.Empty;
                            resultAlias = string.Empty;
                            resultDHCP = string.Empty;
                            resultMask = string.Empty;
                            resultGateway = string.Empty;
                            resultMAC = string.Empty;
                            resultFirmware = string.Empty;
                            resultMPort = string.Empty;
                            string resultAddr = string.Empty;
                            // Replies with 10 or fewer fields are ignored.
                            if (strArray.Length > 10)
                            {
                                for (int k = 0; k < strArray.Length; k++)
                                {
                                    // Fields without exactly one '=' are skipped. After each
                                    // KEY=VALUE field, the loop stops unless bFound is already
                                    // true. So the first such field must be NAME with a loadable
                                    // INI, or the reply is dropped.
                                    strArray2 = strArray[k].Split('=');
                                    if (strArray2.Length == 2)
                                    {
                                        switch (strArray2[0])
                                        {
                                            case "NAME":
                                                resultID = strArray2[1];
                                                if (Document.LoadModuleINI(strArray2[1], ref tempIO))
                                                {
                                                    bFound = true;
                                                }
                                                break;
                                            case "ALIAS":
                                                resultAlias = strArray2[1];
                                                break;
                                            case "DHCP":
                                                resultDHCP = strArray2[1];
                                                break;
                                            case "IP":
                                                resultIP = strArray2[1];
                                                break;
                                            case "MASK":
                                                resultMask = strArray2[1];
                                                break;
                                            case "GATEWAY":
                                                resultGateway = strArray2[1];
                                                break;
                                            case "MAC":
                                                resultMAC = strArray2[1];
                                                break;
                                            case "VER":
                                                resultFirmware = strArray2[1];
                                                break;
                                            case "MPORT":
                                                resultMPort = strArray2[1];
                                                break;
                                            case "MBID":
                                                resultAddr = strArray2[1];
                                                break;
                                        }
                                        if (!bFound)
                                        {
                                            break;
                                        }
                                    }
                                }
                                // A found device gets its own pooled client port at the reported
                                // IP. MPORT sets the TCP port when present, otherwise it defaults
                                // to 502. A non-numeric MPORT throws out of UDPSearch.
                                if (bFound)
                                {
                                    short tempInt = 502;
                                    if (resultMPort != "")
                                        tempInt = Convert.ToInt16(resultMPort);
                                    ClientPort clientP = new ClientPort(resultIP, tempInt);
                                    ClientPool.AddClientPortToPool(clientP);
                                    CIO newIO = new CIO(clientP);

                                    newIO.module.ID = resultID;
                                    Document.LoadModuleINI(resultID, ref newIO);
                                    newIO.module.Aliases = resultAlias;
                                    newIO.Gateway = resultGateway;
                                    newIO.Mask = resultMask;
                                    newIO.MAC = resultMAC;
                                    // Only the firmware text before the first '[' is kept, so
                                    // 1.2[x] becomes 1.2.
                                    firmArray = resultFirmware.Split('[');
                                    newIO.module.Firmware = firmArray[0];
                                    // Protocol code 2 is set for every discovered device. The
                                    // Modbus address comes from MBID and defaults to 1 when that
                                    // field is missing.
                                    newIO.useProtocol = 2;
                                    short addr = 1;
                                    if (resultAddr != "")
                                        addr = Convert.ToInt16(resultAddr);
                                    newIO.netAddress = addr;
                                    EventCenter.FindIO(newIO);
                                }
                            }
                        }
                        else
                        {
                            Thread.Sleep(20);
                        }
                    }
                }
            }
            else
            {
                EventCenter.Raise("UDP Search ", "Failed error code  " + errCode.ToString());
            }
            // The socket is closed on both the success and the failure path.
            UdpSearch.CloseUDPSocket(m_Skt);
        }

        /// <summary>
        /// Identical to StopSearch: both only clear SearchRun, which UDPSearch polls.
        /// </summary>
        public static void StopUDPSearch()
        {
            Var.SearchRun = false;
        }

        public static void StopSearch()
        {
            Var.SearchRun = false;
        }

        /// <summary>
        /// Probes a module at address 0 with fixed defaults (8 data bits, no parity, 1 stop bit, no
        /// checksum, DCON). It checks that the module's name matches tempIO's ID, then writes
        /// tempIO's address, TT, CC and FF into it with the % command. Results in errCode: 0 for
        /// success, -1 when the name read or $002 fails, -2 when the first % write fails, -3 on
        /// exception, -4 on name mismatch.
        /// </summary>
        public static bool SearchINITIO(ref CIO tempIO, ref string resultID, ref int errCode)
        {
            // Only the port is taken from tempIO; all other link settings are forced onto a fresh
            // CIO so the probe does not depend on the stored configuration.
            ClientPort cp;
            if (tempIO.useInterface == (short)Interface.RS232)
                cp = ClientPool.GetClientPort(tempIO.usePort);
            else
                cp = ClientPool.GetClientPort(tempIO.pacName, tempIO.IP, tempIO.tcpPort);
            CIO io = new CIO(cp);
            CmdDebug callCmd;
            short retVal = 0;
            errCode = 0;
            bool result = false;
            try
            {
                io.quit = false;
                io.useDataBit = 8;
                io.module.moduleType = -1;//DCON
                io.useParity = 0;
                io.useStopBit = 1;
                io.useChecksum = 0;
                io.useProtocol = 0;
                io.slotLocate = -1;
                io.useTimeout = 300;
                io.usePort = tempIO.usePort;
                // IDs starting with 87 or containing ZT are probed at baud code 10, and all others
                // at code 6.
                if ((tempIO.module.ID.Substring(0,2) == "87") || (tempIO.module.ID.IndexOf("ZT") >= 0))
                {
                    io.useBaudrate = 10; //115200bps
                }
                else
                {
                    io.useBaudrate = 6;//9600bps
                }
                io.netAddress = 0x00;
                io.isOffline = false;
                callCmd = new CmdDebug("GetModuleName");
                string tempStr = string.Empty;
                string tempStr2 = string.Empty;
                retVal = Protocol.GetModuleName(io, ref resultID);
                if (retVal == 0)
                {
                    string expectedID;
                    // For 7017RMS and 87017RMS, the last character is dropped before comparing, so
                    // 7017RMS is expected to answer as 7017RM.
                    if ((tempIO.module.ID == "7017RMS") || (tempIO.module.ID == "87017RMS"))
                    {
                        expectedID = tempIO.module.ID.Substring(0, tempIO.module.ID.Length - 1);
                    }
                    else
                    {
                        expectedID = tempIO.module.ID;
                    }
                    if (expectedID != resultID)
                    {
                        errCode = -4;
                        return false;
                    }
                    // The caller compares the name found with the configured ID.
                    resultID = tempIO.module.ID;
                    // Firmware is read on the probe CIO, but the text and its numeric form are
                    // stored on tempIO; the read result is not checked.
                    Protocol.GetFirmware(io, ref tempStr2);
                    tempIO.module.Firmware = tempStr2;
                    tempIO.module.hVersion = Utility.ToFirmware(tempStr2);

                    ParamenterSupport.CheckVersionSupport(ref io);
                    io.useProtocol = 0; //search first in DCON
                    short status = 0;
                    short errNum = 0;
                    string rcvStr = string.Empty;

                    callCmd = new CmdDebug("GetModuleConfig");
                    byte curType = 0, curBaudCode = 0, curDataFormat = 0;
                    byte curAddr = 0, tempBaudCode = 0;

                    callCmd = new CmdDebug("GetModuleProtocol");
                    callCmd.cmdType = (short)CmdType.DCON_4_CHAR_ADDR;
                    // A failed $00P only marks tempIO as not supporting online protocol switching;
                    // the probe goes on.
                    retVal = io.doDCONCmd(callCmd, ref status, "$00P", ref rcvStr, ref errNum);
                    if (retVal != 0)
                        tempIO.supportedProtocol = (short)OnlineProtocol.NOT_SUPPORTED;
                    // The $002 reply carries address, type, baud code and data format as hex pairs
                    // from offset 1.
                    short retVal3 = io.doDCONCmd(callCmd, ref status, "$002", ref rcvStr, ref errNum);
                    if (retVal3 == 0)
                    {
                        //response !AATTCCFF
                        curAddr = Convert.ToByte(rcvStr.Substring(1, 2), 16);
                        curType = Convert.ToByte(rcvStr.Substring(3, 2), 16);
                        curBaudCode = Convert.ToByte(rcvStr.Substring(5, 2), 16);
                        curDataFormat = Convert.ToByte(rcvStr.Substring(7, 2), 16);
                        // The low nibble of the baud code picks the code to send: 10 gives 9, 3
                        // gives 6, and anything else gives the code plus 1. So 0x06 becomes 7 and
                        // 0x0A becomes 9.
                        if ((curBaudCode & 15) == 10)
                            tempBaudCode = 9;
                        else if ((curBaudCode & 15) == 3)
                            tempBaudCode = 6;
                        else
                            tempBaudCode = (byte)(curBaudCode + 1);
                        callCmd = new CmdDebug("MODULE_CONFIG");
                        // The first % command rewrites address 0's configuration with the remapped
                        // baud code.
                        string sendStr = string.Format("%00{0:X2}{1:X2}{2:X2}{3:X2}", curAddr, curType, tempBaudCode, curDataFormat);
                        short retVal4 = io.doDCONCmd(callCmd, ref status, sendStr, ref rcvStr, ref errNum);
                        if (retVal4 == 0)
                        {
                            // On success a second % command sends tempIO's stored address, type,
                            // baud code and format. Its reply is not checked, and result is set to
                            // true either way.
                            curBaudCode = (byte)tempIO.CC;
                            sendStr = string.Format("%00{0:X2}{1:X2}{2:X2}{3:X2}", tempIO.netAddress, tempIO.TT, curBaudCode, tempIO.FF);
                            io.doDCONCmd(callCmd, ref status, sendStr, ref rcvStr, ref errNum);
                            result = true;
                            errCode = 0;
                        }
                        else
                        {
                            result = false;
                            errCode = -2;
                        }
                    }
                    else
                    {
                        errCode = -1;
                        return false;
                    }
                }
                else
                {
                    errCode = -1;
                    result = false;
                }

                // tempIO is marked offline only when control reaches here; the early returns for
                // errCodes -4, -1 and -3 leave the flag unchanged.
                tempIO.isOffline = true;
            }
            catch (System.Exception)
            {
                errCode = -3;
                return false;
            }
            return result;
        }

        /// <summary>
        /// Renames a module through Protocol.ReName after forcing tempIO to address 0, 8 data bits,
        /// no parity, 1 stop bit and no checksum. The forced settings stay on tempIO after the
        /// call. errCode is -3 on exception, and then only netAddress is restored.
        /// </summary>
        public static bool ReNameINIT(CIO tempIO, string newID, ref int errCode)
        {
            short retCode = 0;
            errCode = 0;

            // These copies are taken before tempIO is changed, but only curAddr is used again, in
            // the catch.
            short curAddr = tempIO.netAddress;
            int curBaudrate = tempIO.useBaudrate;
            short curParity = tempIO.useParity;
            short curData = tempIO.useDataBit;
            short curStop = tempIO.useStopBit;
            short curChecksum = tempIO.useChecksum;

            bool result = false;
            try
            {
                tempIO.quit = false;
                tempIO.useDataBit = 8;
                tempIO.useParity = 0;
                tempIO.useStopBit = 1;
                tempIO.useChecksum = 0;
                tempIO.netAddress = 0x00;
                tempIO.isOffline = false;
                short errNum = 0;
                CmdDebug callCmd = new CmdDebug("ReName");
                string resultID = string.Empty;
                string rcvStr = string.Empty;
                string tempStr = string.Empty;
                // A 1000 ms timeout covers the response-delay write and the optional DO reset; the
                // rename itself runs with 100 ms.
                tempIO.useTimeout = 1000;
                Protocol.SetResponseDelayTime(tempIO, ref callCmd, (byte)0);
                // Only pure digital modules (some DI or DO channels, and no AI, AO or counter
                // channels) get the ~AAD00 command. Since netAddress was set to 0, it is sent as
                // ~00D00.
                if (((tempIO.module.diCh > 0) || (tempIO.module.doCh > 0)) && ((tempIO.module.aiCh == 0) & (tempIO.module.aoCh == 0)
                    & (tempIO.module.cfCh == 0)))
                {
                    short status = 0;
                    string sendStr = string.Empty;
                    sendStr = string.Format("~{0:X2}D00", tempIO.netAddress);
                    retCode = tempIO.doDCONCmd(callCmd, ref status, sendStr, ref rcvStr, ref errNum);
                }
                tempIO.useTimeout = 100;
                result = Protocol.ReName(tempIO, newID);
             
            }
            catch (Exception ex)
            {
                errCode = -3;
                tempIO.netAddress = curAddr;
                return false;
            }
            return result;
        }

        /// <summary>
        /// Builds a CSV report of which command-list files and tables are present for every module
        /// INI in system\module, then writes it to dcon_SupportList.csv or modbus_SupportList.csv
        /// in the app folder, replacing any earlier file. Each row holds the module ID followed by
        /// four V or X marks and ends with a comma.
        /// </summary>
        public static void UpdateSupportIO(int protocol)
        {
            ClientPort cp = new ClientPort((short)1);
            // All paths start at the application folder and use backslash separators.
            string modulePath = string.Concat(Platform.Platform.GetAppPath(), @"\system\module\");
            string modbusPath = string.Concat(Platform.Platform.GetAppPath(), @"\");
            string cmdListPath = string.Concat(Platform.Platform.GetAppPath(), @"\");
            string offlinePath = string.Concat(Platform.Platform.GetAppPath(), @"\dcon\offCmdList\");
            string supportPath = string.Concat(Platform.Platform.GetAppPath(), @"\");
            string debugType = string.Empty;
            // Protocols below RTU check the DCON code list folder; every other protocol checks the
            // Modbus code list and table folders.
            if(protocol < (short)Protocol.RTU)
            {
                cmdListPath += @"dcon\codeList\";
                debugType = "dcon_";
            }
            else
            {
                modbusPath += @"modbus\table_cmdlist\";
                cmdListPath += @"modbus\codeList\";
                debugType = "modbus_";
            }
            List<string> moduleList = new List<string>();
            List<string> modbusList = new List<string>();
            List<string> cmdList = new List<string>();
            List<string> searchList = new List<string>();
            moduleList = FileUtil.FileNameList(modulePath);
            modbusList = FileUtil.FileNameList(modbusPath);
            bool cmdExist = false;
            string currentID = string.Empty;
            string result = string.Empty;
            if(protocol > 0)
            {
                searchList.Add("Module ID, RTU_CMDList file , RTU CmdList table , RTU Addr file, RTU Addr Table");
            }
            else
                searchList.Add("Module ID, DCON_CMDList file , DCON CmdList table, DCON Offline file, DCON Offline table");

            if (moduleList.Count > 0)
            {
                foreach (string module in moduleList)
                {
                    string[] strArray;
                    strArray = module.Split('.');
                    // Only names that split on '.' into exactly two parts with an ini extension
                    // (any case) are used, so a name like 7017.v2.ini is skipped.
                    if ((strArray.Length == 2) && (strArray[1].ToLower() == ("ini")))
                    {
                        currentID = strArray[0];
                        CIO io = new CIO(cp);
                        io.module.ID = currentID;
                        result = currentID + ",";
                        string tempStr = currentID.Substring(0, 2);
                        // IDs whose first two characters are in this list get no row.
                        if((tempStr != "80") && (tempStr != "90") && (tempStr != "ET") && (tempStr != "iP") && (tempStr != "84") && (tempStr != "88") && (tempStr != "8K")  &&(tempStr != "81") &&(tempStr != "91") && (tempStr != "WD") && (tempStr != "US") && (tempStr != "RU") && (tempStr != "PD")  )
                        {
                        if (protocol > 0)
                        {
                            // In the Modbus report, IDs starting with 87 or 97 get no row either.
                            if ((currentID.Substring(0, 2) != "87") && (currentID.Substring(0, 2) != "97"))
                            {
                                string cmdStr = currentID + "_RTUCmdList.ini";
                                if (FileUtil.IsFileExist(cmdListPath + cmdStr))
                                {
                                    result += "V,";
                                }
                                else
                                {
                                    result += "X,";
                                }
                                bool loadSuccess = false;
                                bool updated = false;
                                // The loader is picked by ID prefix: 70 or GPS (or a slot COM
                                // port) use the 7K loader; t, XV, Z, 20, 60, DDC or M use the
                                // combined loader; all others use the sensor loader. A column
                                // shows V when the loader returns true.
                                if (io.module.ID.Substring(0, 2) == "70" || io.module.ID.Substring(0, 3) == "GPS" || io.slotComportNumber > 0)
                                    loadSuccess = ModCmdList.Load7K_RTUList(ref io, updated);
                                else if ((io.module.ID.Substring(0, 1) == "t") || (io.module.ID.Substring(0,2) == "XV") || (io.module.ID.Substring(0, 1) == "Z") || (io.module.ID.Substring(0, 2) == "20")
                                ||(io.module.ID.Substring(0, 2) == "60")
                                    || (io.module.ID.Substring(0, 3) == "DDC") || (io.module.ID.Substring(0, 1) == "M"))
                                    loadSuccess = ModCmdList.Load_tM_75_8K_ZT_6K_2K_RTUList(ref io, updated);
                                else
                                    loadSuccess = ModCmdList.Load_Sensor_RTUList(ref io, updated);
                                if (loadSuccess)
                                {
                                    result += "V,";
                                }
                                else
                                {
                                    result += "X,";
                                }
                                
                                cmdStr = currentID + "_ModCode.txt";
                                if (FileUtil.IsFileExist(modbusPath + cmdStr))
                                {
                                    result += "V,";
                                }
                                else
                                {
                                    result += "X,";
                                }
                                
                                ushort saveAddr = 0, loadAddr = 0;
                                CmdDebug tempCmd = new CmdDebug("MODULE_NAME");
                                tempCmd.cmdType = (short)CmdType.MODBUS;
                                // The last column shows whether the Modbus table has an entry for
                                // MODULE_NAME.
                                if (ModbusTable.GetModbus(io, tempCmd, ref saveAddr, ref loadAddr))
                                {
                                    result += "V,";
                                }
                                else
                                {
                                    result += "X,";
                                }
                                searchList.Add(result);
                            }
                        }
                        else
                        {
                                    string cmdStr = currentID + "_DCONCmdList.ini";
                            if (FileUtil.IsFileExist(cmdListPath + cmdStr))
                            {
                                 result += "V,";
                            }
                            else
                            {
                                 result += "X,";
                            }
                            
                            // In the DCON report, the columns in order are: command-list file
                            // exists, command database loads, offline file exists, offline list
                            // loads.
                            if (DCONDatabase.LoadDCONCmd(ref io, false))
                            {
                                result += "V,";
                            }
                            else
                            {
                                result += "X,";
                            }

                            cmdStr = currentID + "_DCONOffCmdList.ini";
                            if (FileUtil.IsFileExist(offlinePath + cmdStr))
                            {
                                result += "V,";
                            }
                            else
                            {
                                result += "X,";
                            }

                            if (OfflineCmdList.LoadOfflineCmd(ref io, false))
                            {
                                result += "V,";
                            }
                            else
                            {
                                result += "X,";
                            }
                            searchList.Add(result);
                        }
                     }//skip alias ID
                    }
                }
            }
            // The file is opened with overwrite and the system default encoding. It is written
            // even when no rows were added, leaving just the header line.
            StreamWriter supportWriter = new StreamWriter(supportPath + debugType + "SupportList.csv", false, System.Text.Encoding.Default);
            if (searchList.Count > 0)
            {
                foreach (string tempStr in searchList)
                {
                    supportWriter.WriteLine(tempStr);
                }
            }
            supportWriter.Flush();
            supportWriter.Close();
        }

        /// <summary>
        /// Clears all 256 search-trace entries: 11 baud slots and 4 protocol slots each, and every
        /// format and checksum flag false. The baud and protocol arrays are created only here, so
        /// this must run before VerifySearch or ConfirmSearch index them.
        /// </summary>
        private static void ResetSearchTrace()
        {
            for (int i = 0; i < 256; i++)
            {
                checkSearch[i].baud = new short[11];
                checkSearch[i].protocol = new short[4];
                checkSearch[i].n81 = false;
                checkSearch[i].e81 = false;
                checkSearch[i].o81 = false;
                checkSearch[i].n82 = false;
                checkSearch[i].checkEnable = false;
                checkSearch[i].checksmDisable = false;
            }
        }

        /// <summary>
        /// Parses a float written with either '.' or ',' as the decimal separator by swapping it
        /// for the separator of Var.provider. With a "." provider, "3,14" becomes "3.14" and gives
        /// 3.14. An empty string gives 0. Text with both separators, such as "1,234.5", fails to
        /// parse and throws.
        /// </summary>
        public static float Str2Float(string fStr)
        {
            float fv = 0;
            string tempStr = string.Empty;
            if (fStr != "")
            {
                if (Var.provider.NumberDecimalSeparator == ".")
                {
                    if (fStr.IndexOf(",") >= 0)
                        tempStr = fStr.Replace(',', '.');
                    else
                        tempStr = fStr;
                    fv = Convert.ToSingle(tempStr, Var.provider);
                }
                else
                {
                    if (fStr.IndexOf(".") >= 0)
                        tempStr = fStr.Replace('.', ',');
                    else
                        tempStr = fStr;
                    fv = Convert.ToSingle(tempStr, Var.provider);
                }
            }
            return fv;
        }

        /// <summary>
        /// Picks a width and precision for each sensor type and formats through Double2Str; types
        /// not listed return an empty string. For example, Temperature 25.5 gives "025.50", CO2 415
        /// gives "00415.", and Lux 850 gives "000850".
        /// </summary>
        public static string ToSensorStr(double value, SensorType sensor)
        {
            string tempStr = string.Empty;
            switch (sensor)
            {
                case SensorType.Temperature:
                case SensorType.Humidity:
                case SensorType.WinSpeed:
                case SensorType.RainInsensity:
                    // Numpoint 3 with 2 decimals reaches Double2Str's "000.00" pattern.
                    tempStr = Utility.Double2Str(value, 3, 2);
                    break;
                case SensorType.ATM:
                case SensorType.Altitude:
                case SensorType.RainAmount:
                    tempStr = Utility.Double2Str(value, 4, 1);
                    break;
                case SensorType.H2S:
                case SensorType.NH3:
                case SensorType.CO:
                case SensorType.CO2:
                case SensorType.HCHO:
                case SensorType.TVOC:
                case SensorType.PM25:
                case SensorType.PM1:
                case SensorType.PM10:
                case SensorType.WinDirect:
                case SensorType.ParticleCnt:
                    // Decimal_point 0 uses a pattern ending in a literal dot, so whole-number
                    // sensors always show a trailing '.'.
                    tempStr = Utility.Double2Str(value, 5, 0);
                    break;
                case SensorType.Lux:
                    tempStr = Utility.Double2Str(value, 6, -1);
                    break;
            }
            return tempStr;
        }

        //--------------------------------------
        //浮點數轉字串
        //

        //數字實際位數,小數點後位數
        public static string Float2Str(float fv, int Numpoint, int decimal_point)
        {
            // Decimal_point picks the digits after the point, and Numpoint picks the zero-padding
            // of the integer part. A pair not in the table returns an empty string. Fv 3.5 with
            // Numpoint 2 and 1 decimal gives "03.5".
            string tempStr = string.Empty;
            switch (decimal_point)
            {
                // -1 gives six integer digits and no point; 0 gives five integer digits and a
                // trailing point, so 42 becomes "00042.".
                case -1:
                    tempStr = string.Format("{0:000000}", fv);
                    break;
                case 0:
                    tempStr = string.Format("{0:00000}.", fv);
                    break;
                case 1:
                    if (Numpoint == 1) tempStr = string.Format("{0:0.0}", fv);
                    else if (Numpoint == 2) tempStr = string.Format("{0:00.0}", fv);
                    else if (Numpoint == 3)	tempStr = string.Format("{0:000.0}", fv);
                    else if (Numpoint == 4) tempStr = string.Format("{0:0000.0}", fv);
                    break;
                case 2:
                    if (Numpoint == 1) tempStr = string.Format("{0:0.00}", fv);
                    else if (Numpoint == 2) tempStr = string.Format("{0:00.00}", fv);
                    else if (Numpoint == 3) tempStr = string.Format("{0:000.00}", fv);
                    else if (Numpoint == 4) tempStr = string.Format("{0:00000.00}", fv);
                    break;
                case 3:
                    if (Numpoint == 1) tempStr = string.Format("{0:0.000}", fv);
                    else if (Numpoint == 2) tempStr = string.Format("{0:00.000}", fv);
                    else if (Numpoint == 3) tempStr = string.Format("{0:000.000}", fv);
                    else if (Numpoint == 4) tempStr = string.Format("{0:0000.000}", fv);
                    break;
                case 4:
                    if (Numpoint == 1) tempStr = string.Format("{0:0.0000}", fv);
                    else if (Numpoint == 2) tempStr = string.Format("{0:00.0000}", fv);
                    else if (Numpoint == 3) tempStr = string.Format("{0:0000.0000}", fv);
                    else if (Numpoint == 4) tempStr = string.Format("{0:00000.0000}", fv);
                    break;
            }
            // string.Format uses the current culture, so a culture with a comma decimal separator
            // gives "03,5". The swap makes the output always use '.'.
            if (tempStr.IndexOf(",") >= 0)
                return tempStr.Replace(',', '.');
            else
                return tempStr;
        }

        /// <summary>
        /// Like Float2Str, but with fewer patterns: any Numpoint other than 1 uses one fixed width
        /// per decimal count, and 4 decimals ignores Numpoint. Decimal counts outside -1 to 4
        /// return an empty string. Value 12.5 with Numpoint 3 and 2 decimals gives "012.50".
        /// </summary>
        public static string Double2Str(double fv, int Numpoint, int decimal_point)
        {
            string tempStr = string.Empty;
            switch (decimal_point)
            {
                case -1:
                    tempStr = string.Format("{0:000000}", fv);
                    break;
                case 0:
                    tempStr = string.Format("{0:00000}.", fv);
                    break;
                case 1:
                    if (Numpoint == 1) tempStr = string.Format("{0:0.0}", fv);
                    else tempStr = string.Format("{0:0000.0}", fv);
                    break;
                case 2:
                    if (Numpoint == 1) tempStr = string.Format("{0:0.00}", fv);
                    else tempStr = string.Format("{0:000.00}", fv);
                    break;
                case 3:
                    if (Numpoint == 1) tempStr = string.Format("{0:0.000}", fv);
                    else tempStr = string.Format("{0:00.000}", fv);
                    break;
                case 4:
                    tempStr = string.Format("{0:0.0000}", fv);
                    break;
            }
            // The comma-to-dot swap keeps the output independent of the current culture's decimal
            // separator.
            if (tempStr.IndexOf(",") >= 0)
                return tempStr.Replace(',', '.');
            else
                return tempStr;
        }

        /// <summary>
        /// Returns true only when every attribute of io's link (baud code, protocol, checksum
        /// setting and frame format) has already been recorded for its address. Attributes are
        /// recorded one by one, not as combinations. After confirming baud 6 with protocol 0 and
        /// baud 10 with protocol 1 at one address, baud 10 with protocol 0 also passes.
        /// </summary>
        private static bool VerifySearch(CIO io)
        {
            short addr = io.netAddress;
            short pro = io.useProtocol;
            short baud = (short)io.useBaudrate;
            short check = io.useChecksum;
            short format = 0;
            // Frame formats: parity 0 with 1 stop bit is 0 (N81), 1 is O81, 2 is E81, parity 0
            // with 2 stop bits is 3 (N82). Any other parity stays at format 0.
            if (io.useParity == 0 && io.useStopBit == 1)
                format = 0;
            else if (io.useParity == 0 && io.useStopBit == 2)
                format = 3;
            else if (io.useParity == 1)
                format = 1;
            else if (io.useParity == 2)
                format = 2;

            // netAddress indexes the 256-entry trace, baud indexes an 11-slot array and protocol a
            // 4-slot one; values outside these ranges throw IndexOutOfRangeException.
            if (checkSearch[addr].baud[baud] == 0)
            {
                return false;
            }
            else if (checkSearch[addr].protocol[pro] == 0)
            {
                return false;
            }
            else if (check == 0 && !checkSearch[addr].checksmDisable)
            {
                return false;
            }
            else if (check == 1 && !checkSearch[addr].checkEnable)
            {
                return false;
            }
            else if (format == 0 && !checkSearch[addr].n81)
            {
                return false;
            }
            else if (format == 1 && !checkSearch[addr].o81)
            {
                return false;
            }
            else if (format == 2 && !checkSearch[addr].e81)
            {
                return false;
            }
            else if (format == 3 && !checkSearch[addr].n82)
            {
                return false;
            }
            return true;

        }

        /// <summary>
        /// Records each attribute of io's current link at its address, so a later VerifySearch with
        /// the same values returns true. It uses the same format mapping and index ranges as
        /// VerifySearch.
        /// </summary>
        private static void ConfirmSearch(CIO io)
        {
            short addr = io.netAddress;
            short pro = io.useProtocol;
            short baud = (short)io.useBaudrate;
            short check = io.useChecksum;
            short format = 0;
            if (io.useParity == 0 && io.useStopBit == 1)
                format = 0;
            else if (io.useParity == 0 && io.useStopBit == 2)
                format = 3;
            else if (io.useParity == 1)
                format = 1;
            else if (io.useParity == 2)
                format = 2;


            if (checkSearch[addr].baud[baud] == 0)
            {
                checkSearch[addr].baud[baud] = 1;
            }
            if (checkSearch[addr].protocol[pro] == 0)
            {
                checkSearch[addr].protocol[pro] = 1;
            }
            if (check == 0 && !checkSearch[addr].checksmDisable)
            {
                checkSearch[addr].checksmDisable = true;
            }
            if (check == 1 && !checkSearch[addr].checkEnable)
            {
                checkSearch[addr].checkEnable = true;
            }
            if (format == 0 && !checkSearch[addr].n81)
            {
                checkSearch[addr].n81 = true;
            }
            if (format == 1 && !checkSearch[addr].o81)
            {
                checkSearch[addr].o81 = true;
            }
            if (format == 2 && !checkSearch[addr].e81)
            {
                checkSearch[addr].e81 = true;
            }
            if (format == 3 && !checkSearch[addr].n82)
            {
                checkSearch[addr].n82 = true;
            }
        }

        //==========================================
        //Equals to Hex函數
        //用來進行進位轉換的函數
        //參數data: 整數
        //參數Cnt:  Unsigned int轉換的格式 5 = FFFFF
        public static string Hex(int data, int Cnt)
        {
            // Cnt 0 gives the shortest hex form, and 1 to 8 set a minimum digit count. Any other
            // Cnt returns an empty string. Hex(255, 4) gives "00FF", Hex(0x12345, 2) gives
            // "12345", and Hex(-1, 2) gives "FFFFFFFF".
            string tempStr = string.Empty;

            switch (Cnt)
            {
                case 0: tempStr = string.Format("{0:X}", data);
                    break;
                case 1: tempStr = string.Format("{0:X1}", data);
                    break;
                case 2: tempStr = string.Format("{0:X2}", data);
                    break;
                case 3: tempStr = string.Format("{0:X3}", data);
                    break;
                case 4: tempStr = string.Format("{0:X4}", data);
                    break;
                case 5: tempStr = string.Format("{0:X5}", data);
                    break;
                case 6: tempStr = string.Format("{0:X6}", data);
                    break;
                case 7: tempStr = string.Format("{0:X7}", data);
                    break;
                case 8: tempStr = string.Format("{0:X8}", data);
                    break;
            }
            return tempStr;
        }

        /// <summary>
        /// The reverse of FloatToHex: reads the 32 bits as an IEEE 754 float, so 0x3F800000 gives
        /// 1.0f.
        /// </summary>
        public static float Hex2Float(UInt32 hex)
        {
            float[] result = new float[1];
            System.Buffer.BlockCopy(new UInt32[1] { hex }, 0, result, 0, 4);
            return result[0];
        }

        /// <summary>
        /// A command counts as DCON when its first character is $, @, #, ~ or %. An empty string
        /// throws from Substring.
        /// </summary>
        public static bool IsDCON(string cmd)
        {
            string tempStr = cmd.Substring(0, 1);
            if (tempStr == "$" || tempStr == "@" || tempStr == "#" || tempStr == "~" || tempStr == "%") return true;
            else return false;
        }

        /// <summary>
        /// True when the command starts with ':', the start character of a Modbus ASCII frame; an
        /// empty string throws.
        /// </summary>
        public static bool IsASCII(string cmd)
        {
            string tempStr = cmd.Substring(0, 1);
            if (tempStr == ":") return true;
            else return false;

        }

        /// <summary>
        /// Turns firmware text into a number. Text with no '.' or ',' is read whole as hex, so "A3"
        /// gives 163. Otherwise the first two parts are read as hex major * 256 + minor: "1.2"
        /// gives 258 and "B1,0A" gives 45322. '.' is tried before ','. Empty or unparsable text
        /// gives 0.
        /// </summary>
        public static int ToFirmware(string firm)
        {
            try
            {
                string tempStr = string.Empty;
                if (firm.Length == 0)
                    return 0;
                if (firm.IndexOf(".") < 0 && firm.IndexOf(",") < 0)
                {
                    return Convert.ToInt32(firm, 16);
                }
                else
                {
                    string number1 = string.Empty;
                    string number2 = string.Empty;
                    string[] strArray;
                    if (firm.IndexOf(".") >= 0)
                    {
                        strArray = firm.Split('.');
                        // Parts after the second are ignored, so "1.2.3" also gives 258; text with
                        // no minor part throws and ends in the catch.
                        return (Convert.ToInt32(strArray[0], 16) * 256 + Convert.ToInt32(strArray[1], 16));
                    }
                    else
                    {
                        strArray = firm.Split(',');
                        return (Convert.ToInt32(strArray[0], 16) * 256 + Convert.ToInt32(strArray[1], 16));
                    }
                }
            }
            catch (Exception ex)
            {
                Document.TLog("To Firmware Exception", ex.Message);
                return 0;
            }
        }

        /// <summary>
        /// Builds a CIO from one semicolon-separated search line. Field 0 is the port text with an
        /// optional bracket tag; 1 is the module name before ':'; 2 is the address or Slot number;
        /// 3 is the baud text; 4 is the checksum; 5 is the frame format; 6 holds extra slot
        /// details; 7 is the protocol and description; 8 is the firmware; 9, if present, is the
        /// supported protocol; 10 and 11 are the IP and PAC name. Fields up to 8 are read
        /// unconditionally, so shorter lines throw.
        /// </summary>
        public static CIO convertIOFromSearchInfo(string info)
        {
            Document.TLog("Search", "Utility convertSearchInfo " + info);
            string tempStr = info;
            string[] strArray, strArray2;
            strArray = tempStr.Split(';');
            tempStr = strArray[0];
            strArray2 = tempStr.Split('[');
            // The port number is the text after the first three characters of field 0, up to any
            // '['; for example, "COM3" gives 3.
            short port = Convert.ToInt16(strArray2[0].Substring(3));
            ClientPort cp = new ClientPort((short)port);
            CIO io = new CIO(cp);
            io.isRemote = false;
            // A bracket tag containing Backplane or XVBoard sets the matching flag.
            if (strArray2.Length == 2)
            {
                if (strArray2[1].IndexOf("Backplane") >= 0)
                    io.backPlaneIO = true;
                else if (strArray2[1].IndexOf("XVBoard") >= 0)
                {
                    io.xvBoard = true;
                }
                io.usePort = Convert.ToInt16(strArray2[0].Substring(3));
            }
            else
            {
                io.usePort = Convert.ToInt16(strArray[0].Substring(3));
            }
            if (strArray.Length > 10)
            {
                // Field 10 counts as an IP address when it contains '.' or ',' after its first
                // character. The link is then UDP, with TCP port 10000 + port, so port 3 gives
                // 10003. Any other field 10 means RS232.
                if (strArray[10].IndexOf('.') > 0 || strArray[10].IndexOf(',') > 0)
                {
                    io.IP = strArray[10];
                    io.tcpPort = (short)(10000 + io.usePort);
                    io.pacName = strArray[11];
                    io.useInterface = (short)Interface.UDP;
                }
                else
                {
                    io.useInterface = (short)Interface.RS232;
                }
            }
            tempStr = strArray[1];
            string[] strArray3;
            strArray2 = tempStr.Split(':');
            string moduleName = strArray2[0];
            
            // The configured firmware goes through ToFirmware, and that value also becomes the
            // current hVersion.
            io.module.configFirmware = strArray[8];
            io.module.configHVer = (ushort)ToFirmware(io.module.configFirmware);
            io.module.hVersion = io.module.configHVer;
            // Slot modules: IDs starting with 87 are DCON at address 0, and others are Modbus at
            // -1. A COM entry in field 6 makes the module DCON at address 1, with the slot COM
            // number taken from field 6 after three characters. "Slot2" gives slot 2.
            if (strArray[2].IndexOf("Slot") >= 0)
            {
                if (moduleName.Substring(0, 2) == "87")
                {
                    io.module.moduleType = (short)Var.TP_DCON;
                    io.netAddress = 0;
                }
                else
                {
                    io.module.moduleType = (short)Var.TP_MODBUS;
                    io.netAddress = -1;
                }
                io.slotLocate = Convert.ToInt16(strArray[2].Substring(4));
               if (strArray[6].IndexOf("COM") >= 0)
                {
                    io.module.moduleType = (short)Var.TP_DCON;
                    io.netAddress = 1;
                    io.slotComportNumber = Convert.ToInt16(strArray[6].Substring(3));
                }
            }
            else
            {
                // Non-slot modules are DCON with no slot, and the address is the decimal text
                // before any '['.
                io.module.moduleType = (short)Var.TP_DCON;
                io.slotLocate = -1;
                strArray3 = strArray[2].Split('[');
                io.netAddress = Convert.ToInt16(strArray3[0]);
            }
            // Modbus-type slot modules keep their default baud, checksum and frame settings.
            if (io.module.moduleType != (short)Var.TP_MODBUS)
            {
                // The baud text is mapped to the baud code used elsewhere: 1200 gives 3, 9600
                // gives 6, 115200 gives 10, 921600 gives 16. Text not listed leaves useBaudrate
                // unchanged.
                if (strArray[3] == "115200")
                {
                    io.useBaudrate = 10;
                }
                else if (strArray[3] == "921600")
                {
                    io.useBaudrate = 16;
                }
                else if (strArray[3] == "57600")
                {
                    io.useBaudrate = 9;
                }
                else if (strArray[3] == "38400")
                {
                    io.useBaudrate = 8;
                }
                else if (strArray[3] == "19200")
                {
                    io.useBaudrate = 7;
                }
                else if (strArray[3] == "9600")
                {
                    io.useBaudrate = 6;
                }
                else if (strArray[3] == "4800")
                {
                    io.useBaudrate = 5;
                }
                else if (strArray[3] == "2400")
                {
                    io.useBaudrate = 4;
                }
                else if (strArray[3] == "1200")
                {
                    io.useBaudrate = 3;
                }
                // Only the exact text "Enable" turns the checksum on.
                if (strArray[4] == "Enable")
                    io.useChecksum = 1;
                else
                    io.useChecksum = 0;

                strArray3 = strArray[5].Split(',');
                if (strArray3.Length == 3)
                {
                        // Only N,8,1, N,8,2, E,8,1 and O,8,1 are known; parityIndex gets 0 to 3 in
                        // that order. Other three-part formats leave the settings unchanged.
                        switch (strArray[5])
                        {
                            case "N,8,1":
                                io.useParity = 0;
                                io.useDataBit = 8;
                                io.useStopBit = 1;
                                io.parityIndex = 0;
                                break;
                            case "N,8,2":
                                io.useParity = 0;
                                io.useDataBit = 8;
                                io.useStopBit = 2;
                                io.parityIndex = 1;
                                break;
                            case "E,8,1":
                                io.useParity = 2;
                                io.useDataBit = 8;
                                io.useStopBit = 1;
                                io.parityIndex = 2;
                                break;
                            case "O,8,1":
                                io.useParity = 1;
                                io.useDataBit = 8;
                                io.useStopBit = 1;
                                io.parityIndex = 3;
                                break;
                            default:
                                break;
                        }
                }
            }
            tempStr = strArray2[0];
            // The listed expansion units are DCON-only. Their slot count is the digit after 87P,
            // so "RU-87P4" gives 4 slots.
            if ((tempStr == "RU-87P1") || (tempStr == "RU-87P2") || (tempStr == "RU-87P4") || (tempStr == "RU-87P8") || 
                (tempStr == "ET-87P4") || (tempStr == "ET-87P8") || (tempStr == "USB-87P1") || (tempStr == "USB-87P2") ||
                (tempStr == "USB-87P4") || (tempStr == "USB-87P8"))
            {
                io.dconOnly = true;
                string[] strs2 = tempStr.Split('-');
                short qty = Convert.ToInt16(strs2[1].Substring(3,  1));
                io.module.slotCount = qty;
                io.module.slotStatus = new short[qty];
                // Auto-config is on when field 6 contains "Auto Config. Enable".
                int index1 = strArray[6].IndexOf("Auto Config. Enable");
                if (index1 >= 0)
                    io.module.autoConfig = true;
                else
                    io.module.autoConfig = false;
                // Slot states come from the comma list after the '[' in field 6: a part containing
                // 'O' is 0 and any other part is -1. "[O,X,O,O]" gives 0, -1, 0, 0. The list must
                // not have more parts than the slot count.
                int index  = strArray[6].IndexOf("[");
                int index2 = strArray[6].IndexOf("]");
                string tempSubStr = strArray[6].Substring(index + 1, strArray[6].Length - index - 1);
                strArray3 = tempSubStr.Split(',');
                for(int k = 0; k < strArray3.Length; k++)
                {
                    if(strArray3[k].IndexOf("O") >= 0)
                        io.module.slotStatus[k] = 0;
                    else
                        io.module.slotStatus[k] = -1;
                }
            }
            else if (!(tempStr.Length < 4))
            {
                // IDs starting with 752 are DCON-only, and their slot count is the fourth
                // character: "7524" gives 4.
                if (tempStr.Substring(0, 3) == "752")
                {
                    io.dconOnly = true;
                    short qty = Convert.ToInt16(tempStr.Substring(3, 1));
                    io.module.slotStatus = new short[qty];
                    io.module.slotCount = qty;
                }
                else if (tempStr.Substring(0, 4) == "-COM")
                {
                    io.dconOnly = true;
                    io.module.moduleType = (short)Var.TP_MODBUS;
                    io.module.subCOMFlag = true;
                    io.supportStatus = true;
                    // A -COM entry is a Modbus sub-COM port whose index is the fifth character, so
                    // "-COM2" gives 2.
                    io.module.subCOMIndex = Convert.ToInt16(tempStr.Substring(4, 1));
                }
                else
                {
                    // A -87 ID whose field 6 mentions 87PN is marked as an auto-config 87K slot
                    // module; the slot number is field 6 after nine characters.
                    if (tempStr.Substring(0, 3) == "-87" && strArray[6].IndexOf("87PN") >= 0)
                    {
                        io.module.autoConfig = true;
                        io.module.ru87K = true;
                        io.isRemote = false;
                        io.slotLocate = Convert.ToInt16(strArray[6].Substring(9));
                        io.dconOnly = true;
                    }
                }
            }
            // One leading '-' is stripped before the name becomes the module ID, so "-8017" is
            // stored as "8017".
            if (tempStr.Substring(0, 1) == "-")
                tempStr = tempStr.Substring(1);
            io.module.ID = tempStr;
            io.module.Aliases = io.module.ID; //reserved to update Alias Filed
            // The description is the text after ']' in field 7, and it is set only when there is
            // exactly one ']'.
            strArray3 = strArray[7].Split(']');
            if(strArray3.Length == 2)
                io.module.ioDescr = strArray3[1];
            // DCON, Modbus RTU, Modbus ASCII and API are checked in that order. RTU sets
            // supportedProtocol to 1, ASCII to 3 and API to 0. A field 9, when present, overrides
            // supportedProtocol afterwards.
            if (strArray[7].IndexOf("DCON") >= 0)
                io.useProtocol = (short)Protocol.DCON;
            else if (strArray[7].IndexOf("Modbus RTU") >= 0)
            {
                io.supportedProtocol = 1;
                io.useProtocol = (short)Protocol.RTU;
            }
            else if(strArray[7].IndexOf("Modbus ASCII") >= 0)
            {
                io.supportedProtocol = 3;
                io.useProtocol = (short)Protocol.ASCII;
            }
            else if (strArray[7].IndexOf("API") >= 0)
            {
                io.supportedProtocol = 0;
                io.useProtocol = (short)Protocol.DCON;
            }
            if(strArray.Length > 9)
                io.supportedProtocol = Convert.ToInt16(strArray[9]);

            return io;
        }

        /// <summary>
        /// Builds the key ID_protocol_address_baud_checksum_parity, with address and baud as
        /// two-digit hex: address 1 and baud code 6 give _01_06_. The protocol and parity text come
        /// from the Var tables indexed by useProtocol and parityIndex.
        /// </summary>
        public static string ToIOXML(CIO io)
        {
            string result = string.Empty;
                result = string.Format("{0}_{1}_{2:X2}_{3:X2}_{4}_{5}", io.module.ID, Var.protocolFormat[io.useProtocol], io.netAddress, io.useBaudrate, io.useChecksum, Var.parityFormatStr[io.parityIndex]);

            return result;
        }

        /// <summary>
        /// Same layout as ToIOXML, but the parity text comes from Var.parityS instead of
        /// Var.parityFormatStr.
        /// </summary>
        public static string ToIOParameter(CIO io)
        {
            string result = string.Empty;
            result = string.Format("{0}_{1}_{2:X2}_{3:X2}_{4}_{5}", io.module.ID, Var.protocolFormat[io.useProtocol], io.netAddress, io.useBaudrate, io.useChecksum, Var.parityS[io.parityIndex]);

            return result;
        }

        /// <summary>
        /// Builds an underscore-joined link string. Modbus-type modules give port_ID_API_slot
        /// followed by three empty fields. DCON-type modules give port (or slot COM number), ID,
        /// protocol, S+slot or address, baud text, checksum and parity. Any other module type
        /// returns an empty string.
        /// </summary>
        public static string ToIOCommStr(CIO io)
        {
            string result = string.Empty;
            if (io.module.moduleType == (short)Var.TP_MODBUS)
            {
                result = string.Format("{0}_{1}_{2}_{3:X2}_{4}_{5}_{6}", io.usePort, 
                    io.module.ID, "API", io.slotLocate, "", "", "");
            }
            else if (io.module.moduleType == (short)Var.TP_DCON)
            {
                if (io.useProtocol < (short)Protocol.RTU)
                {
                    // Under DCON, a module at address 0 with a slot uses S plus the slot number in
                    // hex, so slot 2 gives S02; other modules use the address in hex.
                    if ((io.netAddress == 0) && (io.slotLocate >= 0))
                    {
                        result = string.Format("{0}_{1}_{2}_S{3:X2}_{4}_{5}_{6}", io.usePort, io.module.ID,
                            Var.protocolFormat[io.useProtocol], io.slotLocate, Var.BaudRateSelection[io.useBaudrate], io.useChecksum, Var.parityFormatStr[io.parityIndex]);
                    }
                    else
                    {
                        result = string.Format("{0}_{1}_{2}_{3:X2}_{4}_{5}_{6}", io.usePort, io.module.ID,
                            Var.protocolFormat[io.useProtocol], io.netAddress, Var.BaudRateSelection[io.useBaudrate], io.useChecksum, Var.parityFormatStr[io.parityIndex]);
                    }
                }
                else
                {
                    // Under Modbus, a slot COM port replaces the port as the first field and
                    // S+slot is used; the checksum field is always 0 here.
                    if (io.slotComportNumber > 0)
                    {
                        result = string.Format("{0}_{1}_{2}_S{3:X2}_{4}_{5}_{6}", io.slotComportNumber, io.module.ID,
                            Var.protocolFormat[io.useProtocol], io.slotLocate, Var.BaudRateSelection[io.useBaudrate], 0, Var.parityFormatStr[io.parityIndex]);
                    }
                    else
                    {
                        result = string.Format("{0}_{1}_{2}_{3:X2}_{4}_{5}_{6}", io.usePort, io.module.ID,
                            Var.protocolFormat[io.useProtocol], io.netAddress, Var.BaudRateSelection[io.useBaudrate], 0, Var.parityFormatStr[io.parityIndex]);
                    }
                 }
            }
            return result;
        }

        //--------------------------
        // Bit Array Utility
        //--------------------------
        public static byte[] ToBitArray(uint value, int bitCnt)
        {
            // Bit i of value goes to index i, lowest bit first: value 5 with 4 bits gives 1, 0, 1,
            // 0.
            byte[] bitArr = new byte[bitCnt];
            for (int i = 0; i < bitCnt; i++)
                bitArr[i] = (byte)(((value) >> i) & 1);
            return bitArr;
        }

        /// <summary>
        /// Writes bits the same way as ToBitArray, but into the caller's array, which must have at
        /// least bitCount entries.
        /// </summary>
        public static void toBinary(UInt32 value, short bitCount, byte[] bitArr)
        {
            for (int i = 0; i < bitCount; i++)
            {
                bitArr[i] = (byte)((value >> i) & 1);
            }
        }

        /// <summary>
        /// The reverse of ToBitArray: 1, 0, 1, 0 gives 5. Each entry is added shifted, so an entry
        /// of 2 at index 0 adds 2.
        /// </summary>
        public static UInt32 BitToLong(byte[] bitArr, int bitCnt)
        {
            uint result = 0;
            for (int i = 0; i < bitCnt; i++)
                result += (uint)bitArr[i] << i;
            return result;
        }

        /// <summary>
        /// Cleans up typed address text. Empty text or text with any non-digit gives "1". More than
        /// three significant digits or a value above 255 gives "255". Otherwise the value is
        /// returned without leading zeros: "007" gives "7", "300" gives "255", "12a" gives "1".
        /// </summary>
        public static string GetValidAddress(string str)
        {
            bool ifOk = str.Length > 0;
            char c;
            foreach (char temp in str)
            {
                c = temp;
                if (c < '0' || c > '9')
                    ifOk = false;
            }
            if (!ifOk)
                return "1";
            else
            {
                // The length test runs first, so a long digit string such as "99999999999" returns
                // "255" before Convert.ToInt32 can overflow; leading zeros are trimmed so "0012"
                // still counts as two digits.
                if (str.TrimStart('0').Length > 3 || Convert.ToInt32(str) > 255)
                    return "255";
                else
                    return ((byte)(((byte)0xff) & Convert.ToInt32(str))).ToString();
            }
        }
    }
}
