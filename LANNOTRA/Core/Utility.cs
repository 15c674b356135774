/*
 * Gathers the shared static state and helpers for finding, identifying and loading I/O modules
 * over serial, TCP and UDP links, along with the numeric and text conversions used around them.
 * Init prepares settings and platform data. UDPSearch broadcasts over UDP and is stopped by
 * clearing Var.SearchRun, while convertIOFromSearchInfo turns one search-result line into a CIO.
 * LoadIOBasicInfo queries firmware and protocol data from a live module; LoadIO creates the
 * module's plugin from an assembly, fills its register images from stored offline replies and
 * keeps it in objList until RemovePlugIn drops it. SearchINITIO and ReNameINIT talk to a module at
 * default settings and address 0, and the remaining methods convert between floats, bits, hex,
 * firmware text and display strings.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;


namespace LANNOTRA
{
    /// <summary>
    /// Holds only static members, so every field below is process-wide state shared by all callers.
    /// Nothing here locks, and the search and load methods read and write the same fields (objList,
    /// the Var flags, checkSearch).
    /// </summary>
    public static class Utility
    {




        /// <summary>
        /// Reads the version of the assembly that holds this code on each call, formatted by
        /// Version.ToString, for example four dot-separated numbers such as 1.2.0.0. assemVer below
        /// holds the same text, computed once.
        /// </summary>
        public static string GetVersion()
        {
            System.Reflection.Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();
            AssemblyName assemblyName = assembly.GetName();
            return assemblyName.Version.ToString();
        }
        //-------------------------------------------------------------------------
        public static UInt32 Ticks()
        {
            // Passes straight through to Platform.Ticks, so the unit and wrap-around of the 32-bit
            // count are whatever that method returns.
            return Platform.Ticks();
        }
        //-------------------------------------------------------------------------

        public static List<IPlugin> objList = new List<IPlugin>();

        private static short addressOffset = 1;
        private static short ruOffset = 4;
        private static bool jumper = true;
        private static bool oneTurn = false;

        /// <summary>
        /// Only its IP is read in this class: UDPSearch binds its broadcast socket to udpClient.IP,
        /// so set it before a search.
        /// </summary>
        public static UDPInterface udpClient = new UDPInterface("", "", "");

        /// <summary>
        /// Holds one SearchTrace per net address 0 to 255, indexed by CIO.netAddress in
        /// VerifySearch and ConfirmSearch. ResetSearchTrace gives each entry its 11 baud slots and
        /// 4 protocol slots, and those arrays must exist before either method indexes them.
        /// </summary>
        private static SearchTrace[] checkSearch = new SearchTrace[256];

        private static CIO searchedIO;
        /// <summary>
        /// Both start empty. Init fills PacName from Platform.HWID only on platform codes 1, 2, 4
        /// and 5.
        /// </summary>
        public static string UseLanguage = string.Empty;
        public static string PacName = string.Empty;
        /// <summary>
        /// Set by Init from Platform.GetPlatForm cast to short, and forced to 0 when that call
        /// throws.
        /// </summary>
        public static short OSPlatform = 0;



        public static List<SearchComportOption> searchOptionList = new List<SearchComportOption>();


        public static bool PortOpen = false;


        public static short ServicePort = 1;

        /// <summary>
        /// These four fields are set once during type initialization from the executing assembly's
        /// name. assemVer equals what GetVersion returns.
        /// </summary>
        private static System.Reflection.Assembly assem =
            System.Reflection.Assembly.GetExecutingAssembly();
        private static AssemblyName assemN = assem.GetName();
        public static string assemName = assemN.Name;
        public static string assemVer = assemN.Version.ToString();

        /// <summary>
        /// Debug is copied into each CIO built by UDPSearch as ifDebug; the other flags are plain
        /// switches with the defaults shown.
        /// </summary>
        public static bool Debug = true;
        public static bool WhatsNew = true;
        public static bool Editor = false;
        public static bool USB = false;
        public static bool Developing = false;
        public static bool LogProtocol = false;
        public static bool RTS_TOGGLE = false;
        public static string Language = "English";

        //-------------------------------------------------------------------------

        /// <summary>
        /// Static method for initialzation when user start program.
        /// </summary>
        public static void Init()
        {
            var provider = new CultureInfo("en-US");


            // Var.Init runs first, before anything else here reads Var state or checks language
            // files.
            Var.Init();
            // When English.ini is missing under Document.languagePath, the module language state
            // is reset instead.
            if (!FileUtil.IsFileExist((Document.languagePath + "English.ini")))
            {
                Document.ResetModuleLangState();
            }

            // Platform detection has its own try block, so a failure only leaves OSPlatform at 0
            // and Document.Init below still runs.
            try
            {
                OSPlatform = (short)Platform.GetPlatForm();
                winPlatform.LoadPlatformSerialPorts();
                // PacName is copied from the hardware ID only for platform codes 1, 2, 4 and 5.
                // For 0, 3 or any other code it stays empty.
                if (OSPlatform == 1 ||
                    OSPlatform == 2 ||
                    OSPlatform == 4 ||
                    OSPlatform == 5)
                {
                    PacName = Platform.HWID;
                }

            }
            catch (Exception ex)
            {
                OSPlatform = 0;
                System.Console.WriteLine("Exception to get platform ID " + ex.Message);

            }

            // Document.Init errors are written to the console and swallowed, so they do not
            // propagate out of Init.
            try
            {
                Document.Init();
            }
            catch (Exception ex)
            {
                System.Console.WriteLine("Exception at Document Init " + ex.Message);
            }
        }
        //-------------------------------------------------------------------------
        /// <summary>
        /// Check if is 32bit or not
        /// </summary>
        ///  
        public static bool Is64bit()
        {
            // Returns true only when IntPtr.Size is 4, meaning the process runs with 4-byte
            // pointers. IEbrowserFix uses this result to choose the Wow6432Node key.
            if (IntPtr.Size == 4)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        //-------------------------------------------------------------------------
        /// <summary>
        /// Resgistry, using for 64bit OS
        /// </summary>
        public static void IEbrowserFix()
        {
            // Every registry failure, such as lacking rights to write under HKEY_LOCAL_MACHINE, is
            // caught at the end and only written to the console, so callers get no signal of
            // success.
            try
            {
                Microsoft.Win32.RegistryKey key;
                string FeatureControlPath = "";
                // A true result from Is64bit, meaning 4-byte pointers, selects the Wow6432Node
                // path; otherwise the plain SOFTWARE path is used.
                if (Is64bit())
                {
                    FeatureControlPath = "SOFTWARE\\Wow6432Node\\Microsoft\\Internet Explorer\\MAIN\\FeatureControl\\FEATURE_BROWSER_EMULATION";
                }
                else
                {
                    FeatureControlPath = "SOFTWARE\\Microsoft\\Internet Explorer\\MAIN\\FeatureControl\\FEATURE_BROWSER_EMULATION";
                }
                // The key is first opened read-only and created when absent, so the later writable
                // open finds an existing key.
                key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(FeatureControlPath, false);
                if (key == null) key = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(FeatureControlPath);

                if (key != null)
                {
                    // The value name is fixed to this executable file name. Path.GetFileName
                    // leaves it unchanged because it has no directory part.
                    string FindAppTask = "DCON_Utility_Pro.exe";
                    string ProcessName = Path.GetFileName(FindAppTask);
                    // The existing value is read, but the result is discarded and does not affect
                    // what is written below.
                    key.GetValue(ProcessName);

                    // The key is reopened with write access, which SetValue needs. The following
                    // CreateSubKey opens or creates the same path, and the key it returns is not
                    // used.
                    key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(FeatureControlPath, true);
                    Microsoft.Win32.Registry.LocalMachine.CreateSubKey(FeatureControlPath);

                    // The DWORD written depends only on the OS major.minor version: 6.1 writes
                    // 9000, 6.2 writes 10000 and 5.1 writes 8000. Any other version, for example
                    // 10.0, writes nothing but still closes the key.
                    Version Os = Environment.OSVersion.Version;
                    if (Os.Major == 6 && Os.Minor == 1) key.SetValue(ProcessName, 9000, Microsoft.Win32.RegistryValueKind.DWord);
                    else if (Os.Major == 6 && Os.Minor == 2) key.SetValue(ProcessName, 10000, Microsoft.Win32.RegistryValueKind.DWord);
                    else if (Os.Major == 5 && Os.Minor == 1) key.SetValue(ProcessName, 8000, Microsoft.Win32.RegistryValueKind.DWord);

                    key.Close();
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("", "", e);
            }

        }
        //-------------------------------------------------------------------------
        /// <summary>
        /// Load DLL by ref. path
        /// </summary>
        /// <param name="path"></param>
        /// <param name="dllName"></param>
        /// <param name="dllClass"></param>
        /// <returns></returns>
        public static bool LoadDLL(string path, string dllName, string dllClass)
        {
            Document.TLog("Search", "LoadDLL");
            try
            {
                // Assembly.LoadFrom loads the assembly from the given file path. The type to
                // create is named dllName.dllClass, so dllName must be the namespace that holds
                // dllClass.
                Assembly assem = Assembly.LoadFrom(path);
                // Assembly.CreateInstance returns null when the type is not found, and the cast
                // throws when the type does not implement IPlugin. Both cases end in the catch
                // block, the null case through the Execute call.
                IPlugin myObj = (IPlugin)assem.CreateInstance(dllName + "." + dllClass);
                // The plugin is executed at once with no CIO and is not added to objList, so
                // neither RemovePlugIn nor LoadIO's duplicate check ever sees it.
                myObj.Execute(null, false, true);
                return true;
            }
            catch (Exception ex)
            {
                // Failures are reported through EventCenter with the exception message and a title
                // naming the DLL and path, and false is returned instead of throwing.
                EventCenter.Raise(ex.Message, "Load DLL " + dllName + " from " + path);
                return false;
            }

        }
        //-------------------------------------------------------------------------
        /// <summary>
        /// Load DLL by ref. path & ClientPort
        /// </summary>
        /// <param name="clientp"></param>
        /// <param name="path"></param>
        /// <param name="dllName"></param>
        /// <param name="dllClass"></param>
        /// <returns></returns>
        public static bool LoadDLL_WithClientP(ClientPort clientp, string path, string dllName, string dllClass)
        {
            Document.TLog("Search", "LoadDLL_WithClientP");
            try
            {

                // Uses the same loading steps as LoadDLL, but the plugin runs through
                // ExecuteClientP with the given ClientPort. It is not kept in objList either.
                Assembly assem = Assembly.LoadFrom(path);
                IPlugin myObj = (IPlugin)assem.CreateInstance(dllName + "." + dllClass);
                myObj.ExecuteClientP(clientp, true);
                return true;
            }
            catch (Exception ex)
            {
                EventCenter.Raise(ex.Message, "Load DLL " + dllName + " from " + path);
                return false;
            }

        }
        //-------------------------------------------------------------------------
        /// <summary>
        /// Load IO by ref. path
        /// </summary>
        /// <param name="path"></param>
        /// <param name="io"></param>
        /// <param name="ifOffline"></param>
        /// <returns></returns>
        /// 
        public static bool LoadIO(string path, CIO io, bool ifOffline)
        {
            // Loads and starts the plugin for one module, or does nothing when an equal one is
            // already in objList. The UI lock set here is released on every return path below.
            Document.TLog("Search", "LoadIO");
            Var.lockUI = true;
            Var.ui_activated = false;
            Var.waitFlag = true;

            string buffMSG = string.Empty;
            string errMSG = "objList count = ";

            ClientPort port;
            // useInterface 0 picks a pooled local port by number; any other value picks a network
            // port by PAC name, IP and TCP port. In this method the port is used only by the catch
            // block, which closes it.
            if (io.useInterface == 0)
            {
                port = ClientPool.GetClientPort(io.usePort);
            }
            else
            {
                port = ClientPool.GetClientPort(io.pacName, io.IP, io.tcpPort);
            }

            // When Var.waitReady returns false nothing is loaded, yet the method still reports
            // true after clearing lockUI and waitFlag.
            if (Var.waitReady())
            {
                try
                {
                    bool reload = false;

                    if (objList.Count > 0)
                    {
                        foreach (IPlugin objTest in objList)
                        {
                            CIO ioTest = objTest.GetIO();
                            // A plugin counts as already loaded when its CIO matches on port,
                            // baud, module ID, protocol, address, checksum, parity, data bits,
                            // stop bits and offline state. One match is enough to skip creating
                            // another instance, so the same module at addresses 1 and 2 on one
                            // port loads twice.
                            if (ioTest.usePort == io.usePort &&
                                ioTest.useBaudrate == io.useBaudrate &&
                                ioTest.module.ID == io.module.ID &&
                                ioTest.useProtocol == io.useProtocol &&
                                ioTest.netAddress == io.netAddress &&
                                ioTest.useChecksum == io.useChecksum &&
                                ioTest.useParity == io.useParity &&
                                ioTest.useDataBit == io.useDataBit &&
                                ioTest.useStopBit == io.useStopBit &&
                                ioTest.isOffline == io.isOffline)
                            {
                                reload = true;
                                break;
                            }
                        }
                    }
                    // Only a new module reaches this block. For a duplicate, the method goes
                    // straight to releasing the UI lock and returns true without executing
                    // anything.
                    if (!reload)
                    {

                        Assembly assem = Assembly.LoadFrom(path);

                        int protocol = io.useProtocol;

                        // Online modules start with a cleared failure count and updates enabled;
                        // offline modules keep their existing values.
                        if (!io.isOffline)
                        {
                            io.failedCnt = 0;
                            io.stopUpdate = false;
                        }
                        // doModel clears Var.waitFlag and any other case sets it again, overriding
                        // the value set at the top.
                        if (io.doModel)
                        {
                            Var.waitFlag = false;
                        }
                        else
                        {
                            Var.waitFlag = true;
                        }

                        // Aliases is reset to the module ID, and the UI name and value lists are
                        // replaced with new empty lists before the plugin runs.
                        io.module.Aliases = io.module.ID;
                        io.uiName = new List<string>();
                        io.uiValue = new List<string>();

                        // The plugin type comes from the module's moduleNameSpace and moduleClass
                        // and is looked up in the assembly just loaded from path.
                        IPlugin subObj = (IPlugin)assem.CreateInstance(io.module.moduleNameSpace + "." + io.module.moduleClass);

                        io.quit = false;
                        io.plugRemoved = false;
                        // Stored offline data is applied only when operateMode is 1 and isOffline
                        // is set. DCON modules (useProtocol below 1) copy commands, Modbus RTU and
                        // ASCII (1 and 3) decode stored replies into register images, and protocol
                        // 2 gets neither.
                        if ((io.operateMode == 1) && (io.isOffline))
                        {
                            if (io.useProtocol < 1)
                            {
                                int posI = 0, posJ = 0;

                                // For each offline title, the first equal title in tempTitleList
                                // supplies the command at that position. Example: offline titles
                                // [A, B] with temp titles [B, A] copy tempCmdList[1] into slot 0
                                // and tempCmdList[0] into slot 1; a title with no match keeps its
                                // old command.
                                foreach (string TitleI in io.offlineTitleList)
                                {
                                    posJ = 0;
                                    foreach (string TitleJ in io.tempTitleList)
                                    {
                                        if (TitleJ == TitleI)
                                        {

                                            io.offlineCmdList[posI] = io.tempCmdList[posJ];
                                            break;
                                        }
                                        posJ++;
                                    }
                                    posI++;
                                }
                            }
                            else if (io.useProtocol == 1 ||
                                io.useProtocol == 3)
                            {
                                // The stored strings are turned into byte arrays laid out as
                                // Modbus RTU frames. In the request, byte 1 is the function code
                                // and bytes 2 to 5 hold the start address and quantity, high byte
                                // first; in the reply, byte 2 is the byte count and data starts at
                                // byte 3.
                                int rtuDOStartAddr = 0, rtuDOLength = 0, rtuValue = 0, fArrayLength = 0;
                                byte[] tempRtuCmd = new byte[256], rtuBit = new byte[256], rtuCmd = new byte[32];
                                int count = 0;
                                // count tracks the position in modGETTitleList and count1 the
                                // position in tempTitleList. Unlike the DCON branch, the inner
                                // loop does not stop at a match, so every equal temp title is
                                // applied and the last one wins.
                                foreach (string TitleI in io.modGETTitleList)
                                {
                                    int count1 = 0;
                                    foreach (string TitleJ in io.tempTitleList)
                                    {
                                        if (TitleJ == TitleI)
                                        {

                                            // The stored request and its recorded reply are copied
                                            // into the module's GET lists at this title's
                                            // position.
                                            io.modGETCmdList[count] = io.tempCmdList[count1];
                                            io.modGETRecList[count] = io.tempRecList[count1];

                                            //tempCmd
                                            rtuBit = Protocol.ModbusStrToByte(io.modGETCmdList[count]);  //offline Cmd
                                            tempRtuCmd = Protocol.ModbusStrToByte(io.modGETRecList[count]);  //offline Rec

                                            //newCMD
                                            if (rtuBit.Length > 2)
                                            {
                                                // Dispatches on the request's function code, and
                                                // requests of three bytes or fewer are skipped.
                                                // Write codes 5, 6, 15 and 16 change no image; codes
                                                // 1 to 4 fill the coil, discrete-input,
                                                // holding-register and input-register images; code
                                                // 70 handles the sub-code in request byte 2.
                                                switch (rtuBit[1])
                                                {
                                                    case 5:
                                                    case 6:
                                                    case 15:
                                                    case 16:
                                                        break;
                                                    case 1:
                                                        {
                                                            // Start and length are 16-bit big-endian values, so
                                                            // request bytes 00 10 00 0C give start 16 and 12
                                                            // coils.
                                                            rtuDOStartAddr = rtuBit[2] * 256 + rtuBit[3];
                                                            rtuDOLength = rtuBit[4] * 256 + rtuBit[5];
                                                            rtuValue = tempRtuCmd[2];
                                                            rtuCmd = new byte[rtuDOLength];



                                                            // Reply data bytes are packed little-endian into DO,
                                                            // first data byte lowest. Example: byte count 2 with
                                                            // data 34 12 gives DO = 0x34 + (0x12 << 8) = 0x1234.
                                                            uint DO = 0;
                                                            for (Int16 calByteCount = 0; calByteCount < rtuValue; calByteCount++)
                                                                DO += (uint)tempRtuCmd[3 + calByteCount] << (calByteCount * 8);
                                                            // Protocol.toBinary receives DO, the coil count and
                                                            // rtuCmd. Each rtuCmd entry is then copied into
                                                            // rtuDO from the requested start, so entries 16 to
                                                            // 27 in the example above, and rtuDO must be large
                                                            // enough for start plus length.
                                                            Protocol.toBinary(DO, (short)rtuDOLength, rtuCmd);


                                                            for (fArrayLength = 0; fArrayLength < rtuDOLength; fArrayLength++)
                                                            {
                                                                io.rtuDO[rtuDOStartAddr + fArrayLength] = rtuCmd[fArrayLength];
                                                            }
                                                            break;
                                                        }
                                                    case 2:
                                                        {
                                                            rtuDOStartAddr = rtuBit[2] * 256 + rtuBit[3];
                                                            rtuDOLength = rtuBit[4] * 256 + rtuBit[5];
                                                            rtuValue = tempRtuCmd[2];
                                                            rtuCmd = new byte[rtuDOLength];

                                                            uint DI = 0;
                                                            // Discrete inputs use the same packing and copying
                                                            // as case 1 but land in rtuDI.
                                                            for (Int16 calByteCount = 0; calByteCount < rtuValue; calByteCount++) DI += (uint)tempRtuCmd[3 + calByteCount] << (calByteCount * 8);
                                                            Protocol.toBinary(DI, (short)rtuDOLength, rtuCmd);

                                                            for (fArrayLength = 0; fArrayLength < rtuDOLength; fArrayLength++)
                                                            {
                                                                io.rtuDI[rtuDOStartAddr + fArrayLength] = rtuCmd[fArrayLength];
                                                            }
                                                            break;
                                                        }
                                                    case 3:
                                                        {
                                                            rtuDOStartAddr = rtuBit[2] * 256 + rtuBit[3];
                                                            int dataCount = rtuBit[4] * 256 + rtuBit[5]; ;
                                                            int byteCount = tempRtuCmd[2];
                                                            // Registers are big-endian byte pairs after the byte
                                                            // count, and fArrayLength / 2 turns the byte offset
                                                            // into a register offset. Example: start 8, byte
                                                            // count 4 and data 01 02 03 04 give rtuAO[8] =
                                                            // 0x0102 and rtuAO[9] = 0x0304.
                                                            for (fArrayLength = 0; fArrayLength < byteCount; fArrayLength += 2)
                                                            {
                                                                io.rtuAO[rtuDOStartAddr + fArrayLength / 2] = (short)((tempRtuCmd[fArrayLength + 3] << 8) + tempRtuCmd[fArrayLength + 3 + 1]);
                                                            }
                                                            break;
                                                        }
                                                    case 4:
                                                        {

                                                            rtuDOStartAddr = rtuBit[2] * 256 + rtuBit[3];
                                                            int dataCount = rtuBit[4] * 256 + rtuBit[5]; ;
                                                            int byteCount = tempRtuCmd[2];
                                                            for (fArrayLength = 0; fArrayLength < byteCount; fArrayLength += 2)
                                                            {
                                                                // Uses the same decoding as case 3, written into the
                                                                // input-register image rtuAI.
                                                                io.rtuAI[rtuDOStartAddr + fArrayLength / 2] = (short)((tempRtuCmd[fArrayLength + 3] << 8) + tempRtuCmd[fArrayLength + 3 + 1]);
                                                            }
                                                            break;
                                                        }
                                                    case 70:
                                                        {
                                                            // For function 70 the sub-code is request byte 2.
                                                            // Each handled sub-code writes reply bytes into
                                                            // fixed rtuAO or rtuDO indices, and most also
                                                            // overwrite bytes of the local reply array.
                                                            byte funcCode = rtuBit[2];
                                                            switch (funcCode)
                                                            {
                                                                // Sub-code 0x06 and the sub-codes listed next, 0x22
                                                                // to 0x34, change no image.
                                                                case 0x06:
                                                                    break;
                                                                case 0x22:
                                                                case 0x23:
                                                                case 0x24:
                                                                case 0x26:
                                                                case 0x27:
                                                                case 0x2C:
                                                                case 0x34:
                                                                    break;
                                                                case 0x05:
                                                                    tempRtuCmd[2] = 0x5;
                                                                    tempRtuCmd[3] = 0x00;
                                                                    io.rtuAO[0x1E5] = tempRtuCmd[4];
                                                                    tempRtuCmd[5] = 0x00;
                                                                    tempRtuCmd[6] = 0x00;
                                                                    tempRtuCmd[7] = 0x00;
                                                                    // Reply byte 8 is split into its two low bits, with
                                                                    // bit 1 going to rtuDO[0x101] and bit 0 to
                                                                    // rtuDO[0x100]. For example, 0x02 gives 1 and 0.
                                                                    io.rtuDO[0x101] = (byte)((tempRtuCmd[8] & (byte)0x03) >> 1 & (byte)0x01);
                                                                    io.rtuDO[0x100] = (byte)((tempRtuCmd[8] & (byte)0x01) & (byte)0x01);
                                                                    tempRtuCmd[9] = 0x00;
                                                                    tempRtuCmd[10] = 0x00;
                                                                    break;
                                                                case 0x07:
                                                                    tempRtuCmd[2] = 0x7;
                                                                    io.rtuAO[0x1E6] = tempRtuCmd[3];
                                                                    break;
                                                                case 0x25:
                                                                    tempRtuCmd[2] = 0x25;
                                                                    io.rtuAO[0x1E6] = tempRtuCmd[3];
                                                                    // How rtuAO[0x1E9] is set depends on the AI channel
                                                                    // count. Up to 8 channels reduce it to its own low
                                                                    // byte; 9 to 16 channels, except module 7017Z, take
                                                                    // reply bytes 3 and 4 as one big-endian word; all
                                                                    // other cases do the same and also fill rtuAO[0x1EA]
                                                                    // from bytes 5 and 6.
                                                                    if (io.module.aiCh <= 8)
                                                                    {
                                                                        tempRtuCmd[3] = (byte)(io.rtuAO[0x1E9] & (byte)0xFF);
                                                                        io.rtuAO[0x1E9] = tempRtuCmd[3];
                                                                    }
                                                                    else if (io.module.aiCh > 8 && io.module.aiCh <= 16 && io.module.ID != "7017Z")
                                                                    {
                                                                        io.rtuAO[0x1E9] = (short)((tempRtuCmd[3] << 8) + tempRtuCmd[4]);
                                                                    }
                                                                    else
                                                                    {
                                                                        io.rtuAO[0x1E9] = (short)((tempRtuCmd[3] << 8) + tempRtuCmd[4]);
                                                                        io.rtuAO[0x1EA] = (short)((tempRtuCmd[5] << 8) + tempRtuCmd[6]);
                                                                    }
                                                                    break;
                                                                case 0x28:
                                                                    tempRtuCmd[2] = 0x28;
                                                                    // toByte gives how many reply bytes hold doCh bits,
                                                                    // for example 2 bytes for 12 channels. Module 7045
                                                                    // reads bytes 3 and 4 as a big-endian word, while
                                                                    // all others pack the bytes little-endian as in case
                                                                    // 1, and the resulting bits fill rtuDO from index
                                                                    // 0xA0.
                                                                    fArrayLength = Utility.toByte(io.module.doCh);
                                                                    rtuCmd = new byte[io.module.doCh];

                                                                    uint do_ = 0;
                                                                    if (io.module.ID == "7045")
                                                                    {
                                                                        do_ = (uint)(tempRtuCmd[3] << 8) + tempRtuCmd[4];
                                                                    }
                                                                    else
                                                                    {
                                                                        for (short count2 = 0; count2 < fArrayLength; count2++)
                                                                            do_ += (uint)tempRtuCmd[3 + count2] << (count2 * 8);
                                                                    }
                                                                    Protocol.toBinary(do_, io.module.doCh, rtuCmd);
                                                                    for (int count2 = 0; count2 < io.module.doCh; count2++)
                                                                    {
                                                                        io.rtuDO[0xA0 + count2] = rtuCmd[count2];
                                                                    }
                                                                    break;
                                                                case 0x29:
                                                                    // Reply byte 3 supplies bits 7 and 5 for every
                                                                    // module. Modules with DI or DO channels also copy
                                                                    // bits 1 and 0 into rtuDO[0x109] and rtuDO[0x108].
                                                                    if ((io.module.diCh == 0) && (io.module.doCh == 0))
                                                                    {
                                                                        io.rtuDO[0x102] = (byte)((tempRtuCmd[3] >> 7) & (byte)0x01);
                                                                        io.rtuDO[0x10E] = (byte)((tempRtuCmd[3] >> 5) & (byte)0x01);
                                                                    }
                                                                    else
                                                                    {
                                                                        io.rtuDO[0x102] = (byte)((tempRtuCmd[3] >> 7) & (byte)0x01);
                                                                        io.rtuDO[0x10E] = (byte)((tempRtuCmd[3] >> 5) & (byte)0x01);
                                                                        io.rtuDO[0x109] = (byte)((tempRtuCmd[3] >> 1) & (byte)0x01);
                                                                        io.rtuDO[0x108] = (byte)((tempRtuCmd[3]) & (byte)0x01);
                                                                    }
                                                                    tempRtuCmd[2] = 0x29;
                                                                    break;
                                                                case 0x2a:
                                                                    tempRtuCmd[2] = 0x2a;
                                                                    io.rtuDO[0x108] = (byte)(tempRtuCmd[3] & (byte)0x01);
                                                                    break;
                                                                // Sub-code 0x2b uses the title text to choose its
                                                                // target. A title containing GET_MODULE_CJC_OFFSET
                                                                // fills rtuAO[0x1EA]; otherwise the second
                                                                // underscore-separated part minus its first two
                                                                // characters is a channel number added to 0x160, so
                                                                // X_CH3_Y writes rtuAO[0x163].
                                                                case 0x2b:
                                                                    tempRtuCmd[2] = 0x29;
                                                                    if (TitleI.IndexOf("GET_MODULE_CJC_OFFSET") >= 0)
                                                                    {
                                                                        io.rtuAO[0x1EA] = (short)((tempRtuCmd[3] << 8) + tempRtuCmd[4]);
                                                                    }
                                                                    else
                                                                    {
                                                                        string[] split = TitleI.Split('_');
                                                                        short chn = Convert.ToInt16(split[1].Substring(2));
                                                                        io.rtuAO[0x160 + chn] = (short)((tempRtuCmd[3] << 8) + tempRtuCmd[4]);
                                                                    }
                                                                    break;
                                                                case 0x2d:
                                                                    tempRtuCmd[2] = 0x2d;
                                                                    io.rtuDO[0x10B] = (byte)(tempRtuCmd[3] & (byte)0x01);
                                                                    break;
                                                                case 0x33:
                                                                    tempRtuCmd[2] = 0x33;
                                                                    io.rtuAO[0x1ED] = tempRtuCmd[3];
                                                                    break;
                                                                case 0x35:
                                                                    tempRtuCmd[2] = 0x35;
                                                                    io.rtuAO[0x1E7] = tempRtuCmd[3];
                                                                    break;
                                                            }
                                                            break;
                                                        }
                                                }
                                            }
                                        }
                                        count1++;
                                    }
                                    count++;
                                }
                            }
                        }
                        // The plugin is in objList while Execute runs. If Execute throws, the
                        // plugin is removed again and the exception is rethrown to the outer
                        // handler.
                        objList.Add(subObj);
                        try
                        {
                            subObj.Execute(io, io.isOffline, io.needShow);
                        }
                        catch
                        {
                            objList.Remove(subObj);
                            throw;
                        }
                        // alreadyConfig is set only after Execute returns normally.
                        io.alreadyConfig = true;
                    }
                    Var.lockUI = false;
                    return true;

                }
                catch (Exception ex)
                {
                    // Any failure, including a rethrown Execute error, an assembly that cannot be
                    // loaded or a bad offline entry, closes the port chosen at the top, reports
                    // through EventCenter and returns false.
                    System.Console.WriteLine("Exception " + ex.Message + "Load IO " + io.module.ID + " from " + path + "\n\n");
                    port.Close();
                    EventCenter.Raise(path + "\n  " + ex.Message, "Load IO " + io.module.ID + " from " + path);
                    Var.lockUI = false;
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


        //-------------------------------------------------------------------------
        /// <summary>
        /// Transfer bit to a short bit.
        /// </summary>
        /// <param name="bitCnt"></param>
        /// <returns></returns>
        public static short toByte(short bitCnt)
        {
            // Returns how many bytes hold bitCnt bits. Values 1 to 6 give 1 and other values round
            // up to whole bytes: 7 and 8 give 1, 12 and 16 give 2, and 0 gives 0.
            if ((bitCnt < 7) && (bitCnt > 0)) return 1;
            else
            {
                if (bitCnt % 8 != 0) return (short)((bitCnt / 8) + 1);
                else return (short)(bitCnt / 8);
            }
        }
        //-------------------------------------------------------------------------
        /// <summary>
        /// Check the module protocol is DCON or not.
        /// </summary>
        /// <param name="findID"></param>
        /// <returns></returns>
        public static bool CheckDCONOnly(string findID)
        {
            // Returns true when the ID contains 87 or WDT anywhere, starts with 80, 81, 90 or 91,
            // or equals one of the expansion-unit or 8K IDs listed below. The later lists can only
            // set the flag, never clear it.
            Document.TLog("Search", "CheckDCONOnly");
            // IDs that contain neither 87 nor WDT must be at least two characters long, because
            // Substring(0, 2) is then evaluated.
            bool DCONOnly = false;
            //87k
            if (findID.IndexOf("87") >= 0 || findID.IndexOf("WDT") >= 0 ||
                findID.Substring(0, 2) == "80" || findID.Substring(0, 2) == "81" ||
                findID.Substring(0, 2) == "90" || findID.Substring(0, 2) == "91") DCONOnly = true;

            //1088k
            if (findID == "RU-87P1" || findID == "RU-87P2" || findID == "RU-87P4" || findID == "RU-87P8" ||
                findID == "ET-87P4" || findID == "ET-87P8" ||
                findID == "USB-87P1" || findID == "USB-87P2" || findID == "USB-87P4" || findID == "USB-87P8")
                DCONOnly = true;

            //8k 84 88
            if (findID == "8KE4" || findID == "8KE8" || findID == "8430" || findID == "8830" ||
                findID == "8431" || findID == "8831" || findID == "8441" || findID == "8841" ||
                findID == "8410" || findID == "8810" || findID == "8411" || findID == "8811" ||
                findID == "iP-8411" || findID == "iP-8811")
                DCONOnly = true;

            return DCONOnly;
        }
        //-------------------------------------------------------------------------
        /// <summary>
        /// Check the io module if need Configuration.
        /// </summary>
        /// <param name="io"></param>
        /// <returns></returns>
        public static bool CheckNeedLoadConfiguration(CIO io)
        {
            // Starts from true and can only clear it. A module on a slot COM port
            // (slotComportNumber above 0) always needs loading; otherwise IDs containing WDT,
            // starting with 80, 81, 90 or 91, or found in the two fixed lists do not. Unlike
            // CheckDCONOnly, an 87 in the ID does not count here, so 87017 returns true.
            Document.TLog("Search", "CheckNeedLoadConfiguration");
            bool NeedLoad = true;
            string findID = io.module.ID;
            if(io.slotComportNumber > 0) NeedLoad = true;
            else
            {
                // 87K 
                if (findID.IndexOf("WDT") >= 0 || findID.Substring(0, 2) == "80" ||
                    findID.Substring(0, 2) == "81" || findID.Substring(0, 2) == "90" || findID.Substring(0, 2) == "91")
                    NeedLoad = false;

                // 1088K
                if (findID == "RU-87P1" || findID == "RU-87P2" || findID == "RU-87P4" || findID == "RU-87P8" ||
                    findID == "ET-87P4" || findID == "ET-87P8" ||
                    findID == "USB-87P1" || findID == "USB-87P2" || findID == "USB-87P4" || findID == "USB-87P8")
                    NeedLoad = false;

                // 8K 84 88
                if (findID == "8KE4" || findID == "8KE8" || findID == "8430" || findID == "8830" ||
                    findID == "8431" || findID == "8831" || findID == "8441" || findID == "8841" ||
                    findID == "8410" || findID == "8810" || findID == "8411" || findID == "8811" ||
                    findID == "iP-8411" || findID == "iP-8811")
                    NeedLoad = false;
            }
            return NeedLoad;
        }
        //-------------------------------------------------------------------------
        /// <summary>
        /// Load IO's basic info.
        /// </summary>
        /// <param name="io"></param>
        /// <returns>Load IO's basic info. is OK or not.</returns>
        public static bool LoadIOBasicInfo(ref CIO io)
        {
            // Fills io with firmware, version, AI buffers and protocol data from the live module,
            // or only rechecks version and protocol support when offline. Returns false as soon as
            // a required query fails, leaving io partly updated.
            Document.TLog("Search", "LoadIOBasicInfo");
            short result = -1, codeLength = -1;
            string firmWare = string.Empty, reply = string.Empty;

            short subEEPSetProtocol = 0, subSupportedProtocol = 0;
            byte useC = 0, useS = 0, eepProtocol = 0, supProtocol = 0;

            byte total = 0, module_configure = 0, threshold_count = 0;

            CmdDebug cmdDebug;

            if (!io.isOffline)
            {
                
                // moduleType 0 skips the firmware query and the AI buffer setup. Any other type
                // must answer with firmware text longer than two characters.
                if (io.module.moduleType != 0)
                {
                    result = Protocol.GetFirmware(io, ref firmWare);
                    if (result == 0 && firmWare.Length > 2)
                    {
                        io.module.Firmware = firmWare;
                        // hVersion comes from ToFirmware, so firmware text 1.0A gives 266.
                        io.module.hVersion =  Utility.ToFirmware(firmWare);
                        Utility.ToFirmware(io.module.Firmware);
                    }
                    else
                    {
                        return false;
                    }
                }
                // Version support is checked after the firmware is known and before the AI arrays
                // are sized from aiCh.
                ParamenterSupport.CheckVersionSupport(ref io);
                if (io.module.moduleType != 0)
                {
                    // AI buffers are reallocated with one entry per AI channel, which drops
                    // earlier values. Each channel pattern is reset to its default and aiDataSize
                    // to 1.
                    io.AIFloat = new float[io.module.aiCh];
                    io.useAITypeCode = new byte[io.module.aiCh];
                    io.preAITypeCode = new byte[io.module.aiCh];
                    io.module.aiPattern = new AIChPattern[io.module.aiCh];
                    for (int Lcv = 0; Lcv < io.module.aiCh; Lcv++)
                    {
                        io.module.aiPattern[Lcv] = default(AIChPattern);
                    }
                    io.module.aiDataSize = 1;
                }
                io.CheckProtocolSupport(ref io, false);
                // useProtocol below 1 means DCON, a slot COM port is fixed to protocol 1, and
                // every other case reads its communication parameters from the module.
                if (io.useProtocol < 1)
                {

                    // For DCON, IDs containing ET, USB or RU, or starting with 84, 88 or 8K,
                    // succeed here without the configuration query. An ID shorter than two
                    // characters that contains none of those throws from Substring.
                    if (io.module.ID.Contains("ET") || io.module.ID.Contains("USB") || io.module.ID.Contains("RU") || io.module.ID.Substring(0, 2) == "84" ||
                                 io.module.ID.Substring(0, 2) == "88" || io.module.ID.Substring(0, 2) == "8K") return true;

                    cmdDebug = new CmdDebug("GetConfig");
                    // On success the configuration reply supplies io.TT from total and io.FF from
                    // threshold_count; a failure makes the method return false.
                    result = Protocol.GetModuleConfig(io, ref cmdDebug, ref total, ref module_configure, ref threshold_count);
                    if (result == 0)
                    {
                        io.TT = total;
                        io.FF = threshold_count;
                    }
                    else
                    {
                        return false;
                    }

                    // Only moduleType -1 asks about protocols. A DCON-only ID, judged by Aliases,
                    // gets supportedProtocol 0 without a query, and a failed protocol query also
                    // falls back to 0 instead of failing the method.
                    if (io.module.moduleType == -1)
                    {
                        if (Utility.CheckDCONOnly(io.module.Aliases))
                        {
                            io.dconOnly = true;
                            io.supportedProtocol = 0;
                        }
                        else
                        {
                            io.dconOnly = false;
                            subEEPSetProtocol = 0;
                            subSupportedProtocol = 0;
                            CmdDebug subCmdDebug = new CmdDebug("");
                            result = Protocol.GetModuleProtocol(io, ref subCmdDebug, ref subEEPSetProtocol, ref subSupportedProtocol);
                            if (result == 0)
                            {
                                io.eepSet_Protocol = subEEPSetProtocol;
                                io.supportedProtocol = subSupportedProtocol;
                            }
                            else
                            {
                                io.supportedProtocol = 0;
                            }
                        }
                    }
                }
                else if (io.slotComportNumber > 0)
                {
                    // Modules on a slot COM port get protocol 1 for both the EEPROM setting and
                    // the supported protocol without asking the module.
                    io.supportedProtocol = 1;
                    io.eepSet_Protocol = 1;
                }
                else
                {
                    CmdDebug subCmdDebug = new CmdDebug("");
                    // A failed parameter query fails the method. On success, the supported and
                    // EEPROM protocols come from the reply.
                    result = Protocol.GetCommunicationPara(io, ref subCmdDebug, ref useC, ref useS, ref eepProtocol, ref supProtocol);
                    if (result == 0)
                    {
                        io.supportedProtocol = supProtocol;
                        io.eepSet_Protocol = eepProtocol;
                        io.TT = 0; //some modbus cmd need timeout when the command has error response it need to let io.TT(enable delay bit) = 0. 
                    }
                    else
                    {
                        return false;
                    }

                    subCmdDebug = new CmdDebug("");
                    // The Modbus address is then written from io.netAddress cast to a byte, and
                    // the method returns true whatever this call returns.
                    result = Protocol.SetModbusAddress(io, ref subCmdDebug, (byte)io.netAddress);
                }

            }
            else
            {
                // Offline, version support is rechecked only when an hVersion is already known.
                // Protocol support is always rechecked, and true is returned.
                if (io.module.hVersion > 0)
                        ParamenterSupport.CheckVersionSupport(ref io);
                io.CheckProtocolSupport(ref io, false);
            }

            return true;
        }
        //-------------------------------------------------------------------------
        /// <summary>
        /// Remove IO from show list.
        /// </summary>
        /// <param name="io"></param>
        /// <returns>Remove IO is OK or not.</returns>
        public static bool RemovePlugIn(CIO io)
        {
            Document.TLog("Search", "RemovePlugIn");
            bool result = false;
            int Lcv = 0;
            CIO ioTest;

            // Removes the first plugin whose CIO matches on module ID, protocol, address,
            // checksum, parity, data bits, stop bits and offline state. Port and baud are not
            // compared as they are in LoadIO, so a match on another port can be removed.
            foreach (IPlugin objTest in objList)
            {
                ioTest = objTest.GetIO();
                if (ioTest.module.ID == io.module.ID &&
                    ioTest.useProtocol == io.useProtocol &&
                    ioTest.netAddress == io.netAddress &&
                    ioTest.useChecksum == io.useChecksum &&
                    ioTest.useParity == io.useParity &&
                    ioTest.useDataBit == io.useDataBit &&
                    ioTest.useStopBit == io.useStopBit &&
                    ioTest.isOffline == io.isOffline)
                {
                    result = true;
                    // RemoveAt is followed at once by break, because moving a foreach on after its
                    // List has been modified throws InvalidOperationException.
                    objList.RemoveAt(Lcv);
                    break;
                }
                Lcv++;
            }
            // An empty list clears Var.SearchRun, which also stops a running UDPSearch from
            // handling more replies.
            if (objList.Count == 0) Var.SearchRun = false;
            return result;
        }
        //-------------------------------------------------------------------------
        /// <summary>
        /// Transfer float to uint
        /// </summary>
        /// <param name="fVal"></param>
        /// <returns></returns>
        public static uint FloatToHex(float fVal)
        {
            uint[] dRetval = new uint[1];
            // Copies the four IEEE-754 bytes of the float unchanged into a uint, so 1.0f gives
            // 0x3F800000 and -2.0f gives 0xC0000000. Hex2Float reverses it.
            System.Buffer.BlockCopy(new float[] { fVal }, 0, dRetval, 0, 4);
            return dRetval[0];
        }
        //-------------------------------------------------------------------------

        public static float FToC(float FTemperature)
        {
            // Multiplies by 5/9 as a float constant, so 212 gives 100 and 32 gives 0. Float
            // rounding can leave small errors in the last digits.
            return ((float)(FTemperature - 32) * 0.55555555555555556F);
        }
        //-------------------------------------------------------------------------

        public static float CToF(float CTemperature)
        {
            // Multiplies by 1.8 and adds 32, so 100 gives 212 and -40 gives -40.
            return (float)((float)CTemperature * (float)1.8000 + (float)32);
        }
        //-------------------------------------------------------------------------
        /// <summary>
        /// Search UDP
        /// </summary>
        public static void UDPSearch()
        {
            // Broadcasts one discovery request, then polls up to 100 times for replies and
            // announces each recognised module through EventCenter.FindIO. It runs synchronously
            // and returns only after the loop ends.
            Document.TLog("Search", "UDPSearch");
            // This ClientPort for port 1 only backs the temporary CIO used to test reply names.
            // Found modules get their own TCP port below.
            ClientPort port = new ClientPort((short)1);

            int iC = 0;
            // Set before sending, so StopUDPSearch, StopSearch or RemovePlugIn can end reply
            // handling by clearing it.
            Var.SearchRun = true;

            // The socket is created on udpClient.IP with local port 54321, and the request goes
            // out as a broadcast to port 57188; both ports are fixed here.
            iC = udpNet.UdpSearch.CreateUDPSocket(udpClient.IP, 54321);
            string SendMsg = string.Format("LANNOTRA7188E,00\r");
            int size = udpNet.UdpSearch.SendUdpBroadcast(iC, SendMsg, SendMsg.Length, 57188);
            // A non-positive send size is reported as an error code and no replies are read, but
            // the socket is still closed at the end.
            if (size <= 0)
            {
                EventCenter.Raise("UDP Search ", "Failed error code  " + size.ToString());
            }
            else
            {
                byte[] returnMsg = new byte[1460];
                int Lcv;

                // Each of the 100 rounds reports its index as progress. With no reply a round
                // sleeps 20 ms, so an idle search lasts about 2 seconds, and once SearchRun is
                // false the remaining rounds only report progress.
                for (Lcv = 0; Lcv < 100; Lcv++)
                {
                    EventCenter.UDPSearchProgess(Lcv);

                    if (Var.SearchRun)
                    {
                        // Replies are read into a 1460-byte buffer, and only the text before the
                        // first carriage return is parsed.
                        size = udpNet.UdpSearch.CheckUdpSearchReply(iC, returnMsg);
                        if (size > 0)
                        {
                            string SearchMSG = Protocol.AscArr2Str(returnMsg);
                            var SplitStr = SearchMSG.Split('\r');
                            SearchMSG = SplitStr[0];

                            Document.TLog("UDPSearch", SearchMSG);

                            CIO ioTest = new CIO(port);
                            ioTest.ifDebug = Debug;
                            ioTest.isWiFi = true;
                            ioTest.useInterface = 1;
                            ioTest.slotLocate = -1;


                            // A reply is a comma-separated list of KEY=VALUE items and needs more
                            // than 10 items. Items that do not split into exactly two parts at '='
                            // are ignored.
                            string[] delimiterStr = SearchMSG.Split(',');
                            bool Found = false;
                            string name = string.Empty, alias = string.Empty, enDHCP = string.Empty,
                                  ip = string.Empty, mask = string.Empty, gateway = string.Empty, mac = string.Empty, fwVersion = string.Empty;
                            string mPort = string.Empty, mbID = string.Empty;
                            if (delimiterStr.Length > 10)
                            {
                                for (int Idx = 0; Idx < delimiterStr.Length; Idx++)
                                {
                                    string[] result = delimiterStr[Idx].Split('=');
                                    if (result.Length == 2)
                                    {
                                        switch (result[0])
                                        {
                                            // NAME records the module name and checks it by
                                            // loading its INI into ioTest; only a successful load
                                            // marks the reply as usable.
                                            case "NAME":
                                                name = result[1];
                                                if (Document.LoadModuleINI(result[1], ref ioTest))
                                                {
                                                    Found = true;
                                                }
                                                break;
                                            case "ALIAS":
                                                alias = result[1];
                                                break;
                                            case "DHCP":
                                                enDHCP = result[1];
                                                break;
                                            case "IP":
                                                ip = result[1];
                                                break;
                                            case "MASK":
                                                mask = result[1];
                                                break;
                                            case "GATEWAY":
                                                gateway = result[1];
                                                break;
                                            case "MAC":
                                                mac = result[1];
                                                break;
                                            case "VER":
                                                fwVersion = result[1];
                                                break;
                                            case "MPORT":
                                                mPort = result[1];
                                                break;
                                            case "MBID":
                                                mbID = result[1];
                                                break;
                                        }
                                        // Parsing stops after the first KEY=VALUE item unless that
                                        // item was NAME and its INI loaded, so NAME must be the
                                        // first such item. Example: NAME=X,ALIAS=Y,... with a
                                        // known X goes on, while ALIAS=Y,NAME=X,... stops at once
                                        // and the reply is dropped.
                                        if (!Found)
                                        {
                                            break;
                                        }
                                    }
                                }
                                if (Found)
                                {
                                    // A missing MPORT means Modbus TCP port 502, and a missing
                                    // MBID means unit ID 1. Non-empty values are parsed as decimal
                                    // Int16.
                                    short tcpPort = 502;
                                    if (mPort != "")
                                    {
                                        tcpPort = Convert.ToInt16(mPort);
                                    }
                                    // Each found module gets a new TCP ClientPort to its IP and
                                    // port, which is added to ClientPool, and a new CIO that loads
                                    // the same INI again.
                                    ClientPort subPort = new ClientPort(ip,tcpPort);
                                    ClientPool.AddClientPortToPool(subPort);
                                    CIO io = new CIO(subPort);
                                    io.module.ID = name;
                                    Document.LoadModuleINI(name, ref io);
                                    io.module.Aliases = alias;
                                    io.Gateway = gateway;
                                    io.Mask = mask;
                                    io.MAC = mac;
                                    // Firmware keeps only the text before the first '[', so
                                    // 1.00[B] becomes 1.00.
                                    string[] fw = fwVersion.Split('[');
                                    io.module.Firmware = fw[0];
                                    // Found modules are always set to protocol 2, the Modbus TCP
                                    // value listed in SearchINITIO, with netAddress taken from
                                    // MBID.
                                    io.useProtocol = 2;
                                    short modbusID = 1;
                                    if (mbID != "") modbusID = Convert.ToInt16(mbID);
                                    io.netAddress = modbusID;

                                    EventCenter.FindIO(io);
                                }
                            }
                        }
                        else
                        {
                            System.Threading.Thread.Sleep(20);
                        }
                    }
                }
            }

            // The socket is closed after the loop whether or not anything was sent or found.
            udpNet.UdpSearch.CloseUDPSocket(iC);
        }
        //-------------------------------------------------------------------------
        /// <summary>
        /// Stop UDP Search
        /// </summary>
        public static void StopUDPSearch()
        {
            Document.TLog("Search", "StopUDPSearch");
            // Only clears Var.SearchRun. UDPSearch notices it at its next round, so this call does
            // not wait for the search to end.
            Var.SearchRun = false;
        }
        //-------------------------------------------------------------------------
        /// <summary>
        /// Stop Search
        /// </summary>
        public static void StopSearch()
        {
            Document.TLog("Search", "StopSearch");
            // Has the same effect as StopUDPSearch; both clear the same Var.SearchRun flag.
            Var.SearchRun = false;
        }
        //-------------------------------------------------------------------------
        /// <summary>
        /// Search initial IO
        /// </summary>
        /// <param name="tempIO"></param>
        /// <param name="resultID"></param>
        /// <param name="errCode"></param>
        /// <returns></returns>
        public static bool SearchINITIO(ref CIO tempIO, ref string resultID, ref int errCode)
        {
            //if select local port
            Document.TLog("Search", "SearchINITIO");
            // Talks to a module at default settings through tempIO's port: it checks the name,
            // reads the firmware, then rewrites the configuration with two % commands built from
            // the $002 reply and from tempIO. errCode names the step that failed: -1 no name or no
            // $002 reply, -2 first configuration write failed, -3 exception, -4 wrong name, 0
            // success.
            ClientPort port;
            if (tempIO.useInterface == 0)
            {
                port = ClientPool.GetClientPort(tempIO.usePort);
            }
            else
            {
                port = ClientPool.GetClientPort(tempIO.pacName, tempIO.IP, tempIO.tcpPort);
            }

            // A separate CIO carries the defaults. tempIO's own settings are only read, except for
            // firmware, hVersion, supportedProtocol and isOffline.
            CIO io = new CIO(port);

            short result = 0;
            errCode = 0;
            bool returnResult = false;



            try
            {
                io.quit = false;
                // Defaults are address 0, no parity, 8 data bits, 1 stop bit, checksum off, DCON
                // and a timeout of 300.
                io.useDataBit = 8;       //default set 8;
                io.module.moduleType = -1;
                io.useParity = 0;
                io.useStopBit = 1;     //default set 1
                io.useChecksum = 0;     //default set checksum = 0
                io.useProtocol = 0;     //0:DCON, 1:Modbus RTU, 2:Modbus TCP, 3:Modbus ASCII
                io.slotLocate = -1;


                io.useTimeout = 300;
                io.usePort = tempIO.usePort;
                // IDs starting with 87 or containing ZT use baud index 10 and all others index 6.
                // tempIO.module.ID must have at least two characters.
                if (tempIO.module.ID.Substring(0, 2) == "87" ||
                    tempIO.module.ID.Contains("ZT"))
                {
                    io.useBaudrate = 10; // 115200;      //default 115200
                }
                else
                {
                    io.useBaudrate = 6; // 9600;
                }
                io.netAddress = 0;
                io.isOffline = false;
                CmdDebug cmdDebug = new CmdDebug("GetModuleName");
                string firmWare = string.Empty;

                result = Protocol.GetModuleName(io, ref resultID);
                if (result == 0)
                {
                    string expectedID;
                    // For 7017RMS and 87017RMS the module is expected to report its name without
                    // the last character, so 7017RMS must answer 7017RM. Every other ID must match
                    // exactly.
                    if (tempIO.module.ID == "7017RMS" ||
                        tempIO.module.ID == "87017RMS")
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
                    // Firmware and hVersion are stored in tempIO, while version support is checked
                    // on the local io.
                    Protocol.GetFirmware(io, ref firmWare);
                    tempIO.module.Firmware = firmWare;
                    tempIO.module.hVersion = Utility.ToFirmware(firmWare);

                    ParamenterSupport.CheckVersionSupport(ref io);
                    io.useProtocol = 0;
                    short eepSet_Protocol = 0;
                    short supportedProtocol = 0;
                    string DCONCmd = string.Empty;
                    cmdDebug = new CmdDebug("GetModuleConfig");

                    byte total = 0,
                        configure = 0,
                        threshold_count = 0,
                        threshold_count_use = 0;

                    // $00P asks for the protocol. A failure only marks tempIO.supportedProtocol as
                    // -1, and the method goes on.
                    cmdDebug = new CmdDebug("GetModuleProtocol");
                    cmdDebug.cmdType = 100;
                    result = io.doDCONCmd(cmdDebug, ref eepSet_Protocol, "$00P", ref DCONCmd, ref supportedProtocol);
                    if (result != 0)
                    {
                        tempIO.supportedProtocol = -1;
                    }
                    // The $002 reply is read as four two-digit hex fields after its first
                    // character, at offsets 1, 3, 5 and 7. A reply shorter than nine characters
                    // throws and ends with errCode -3.
                    result = io.doDCONCmd(cmdDebug, ref eepSet_Protocol, "$002", ref DCONCmd, ref supportedProtocol);
                    if (result == 0)
                    {
                        byte minute = Convert.ToByte(DCONCmd.Substring(1, 2), 16);
                        byte second = Convert.ToByte(DCONCmd.Substring(3, 2), 16);
                        byte m_c = Convert.ToByte(Convert.ToByte(DCONCmd.Substring(5, 2), 16));
                        byte isMode = Convert.ToByte(DCONCmd.Substring(7, 2), 16);
                        byte status;
                        // The low nibble of m_c picks the value sent back: 0x0A gives 9, 0x03
                        // gives 6, and anything else sends m_c + 1, so 0x06 becomes 7.
                        if (((byte)(m_c & (byte)0x0f)) == 0x0a)
                            status = 9;
                        else if (((byte)(m_c & (byte)0x0f)) == 0x03)
                            status = 6;
                        else status = (byte)(m_c + 1);
                        cmdDebug = new CmdDebug("MODULE_CONFIG");

                        // The first write sends %00 followed by the four fields as two-digit hex.
                        // For example, minute 1, second 2, status 7 and isMode 0 give %0001020700.
                        DCONCmd = string.Format("%00{0:X2}{1:X2}{2:X2}{3:X2}", minute, second, status, isMode);
                        short res = io.doDCONCmd(cmdDebug, ref eepSet_Protocol, DCONCmd, ref DCONCmd, ref supportedProtocol);
                        if (res == 0)
                        {
                            m_c = (byte)tempIO.CC;
                            // Only after the first write succeeds, a second %00 command sends
                            // tempIO's netAddress, TT, CC and FF. Its result is not checked, so
                            // success depends on the first write alone.
                            DCONCmd = string.Format("%00{0:X2}{1:X2}{2:X2}{3:X2}", tempIO.netAddress, tempIO.TT, m_c, tempIO.FF);
                            io.doDCONCmd(cmdDebug, ref eepSet_Protocol, DCONCmd, ref DCONCmd, ref supportedProtocol);

                            returnResult = true;
                            errCode = 0;
                        }
                        else
                        {
                            returnResult = false;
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
                    returnResult = false;
                }
                // Reached on success, on a failed first write and on a failed name query. The
                // early returns for a wrong name or a missing $002 reply leave isOffline
                // unchanged.
                tempIO.isOffline = true;
            }
            catch (Exception)
            {
                errCode = -3;
                return false;
            }

            return returnResult;
        }
        //-------------------------------------------------------------------------
        /// <summary>
        /// Re-name new ID for IO
        /// </summary>
        /// <param name="tempIO"></param>
        /// <param name="newID"></param>
        /// <param name="errCode"></param>
        /// <returns></returns>
        public static bool ReNameINIT(CIO tempIO, string newID, ref int errCode)
        {
            Document.TLog("Search", "ReNameINIT");
            errCode = 0;
            // Current settings are saved, but only netAddress is put back, and only when an
            // exception occurs. On the normal path tempIO keeps address 0, N,8,1 and checksum off
            // from below.
            short addr = tempIO.netAddress;
            int speed = tempIO.useBaudrate, parity = tempIO.useParity, data = tempIO.useDataBit, stop = tempIO.useStopBit, checkSum = tempIO.useChecksum;
            bool succ = false;

            try
            {
                /// &010D033     -->Setting io init    
                tempIO.quit = false;
                tempIO.useDataBit = 8;
                tempIO.useParity = 0;
                tempIO.useStopBit = 1;
                tempIO.useChecksum = 0;
                tempIO.netAddress = 0;
                tempIO.isOffline = false;
                CmdDebug cmdDebug = new CmdDebug("ReName");
                string DCONCmd = string.Empty, value = string.Empty;

                // The preparation commands run with a timeout of 1000 and a response delay of 0;
                // the rename itself uses a timeout of 100.
                tempIO.useTimeout = 1000;
                Protocol.SetResponseDelayTime(tempIO, ref cmdDebug, 0);

                /// &010D033 can -->D for DO Channel =0 > avoid the DO channel will be set while the easy or expert softwoere execute the`D` command
                if (tempIO.module.diCh > 0 || tempIO.module.doCh > 0)
                {
                    // Only digital modules, with DI or DO channels and no AI, AO or counter
                    // channels, get the ~{address}D00 command first. With address 0 this is
                    // ~00D00.
                    if (tempIO.module.aiCh == 0 & tempIO.module.aoCh == 0 & tempIO.module.cfCh == 0)
                    {
                        short eepSet_Protocol = 0;
                        short supportedProtocol = 0;

                        DCONCmd = String.Format("~{0:X2}D00", tempIO.netAddress);
                        tempIO.doDCONCmd(cmdDebug, ref eepSet_Protocol, DCONCmd, ref value, ref supportedProtocol);
                    }
                }

                /// set new ID
                tempIO.useTimeout = 100;

                // Returns whatever Protocol.ReName reports. errCode stays 0 unless an exception
                // sets it to -3.
                succ = Protocol.ReName(tempIO, newID);
            }
            catch (Exception)
            {
                errCode = -3;
                tempIO.netAddress = addr;
                return false;
            }

            return succ;
        }
        //-------------------------------------------------------------------------
        /// <summary>
        /// Update support IO's function code
        /// </summary>
        /// <param name="protocol"></param>
        public static void UpdateSupportIO(int protocol)
        {
            Document.TLog("Search", "UpdateSupportIO");
            // Writes a CSV report with one row per module INI file, marking V or X for whether
            // each command-list file exists and whether it loads. protocol below 1 reports DCON
            // files and any other value reports Modbus files.
            ClientPort port = new ClientPort((short)1);
            string mod_ID;
            // All paths are built under Platform.GetAppPath with backslash separators. For DCON,
            // filePathRTUAddr stays the application folder itself.
            string appPath = Platform.GetAppPath() + "\\system\\module\\";
            string filePathRTUAddr = Platform.GetAppPath() + "\\";
            string filePathDCONLoad = Platform.GetAppPath() + "\\";
            string filePathDCONOff = Platform.GetAppPath() + "\\dcon\\offCmdList\\";
            string filePathAll = Platform.GetAppPath() + "\\";
            string ID = string.Empty;

            if (protocol < 1)
            {
                filePathDCONLoad += "dcon\\codeList\\";
                ID = "dcon_";
            }
            else
            {
                filePathRTUAddr += "modbus\\table_cmdlist\\";
                filePathDCONLoad += "modbus\\codeList\\";
                ID = "modbus_";
            }

            List<string> modNameS = new List<string>();
            List<string> fileName = new List<string>();
            List<string> oldFileName = new List<string>();
            List<string> newCmdList = new List<string>();

            // Module IDs come from the file names in system\module. Only names that split at '.'
            // into exactly two parts with an ini extension are used, so a.b.ini is skipped.
            modNameS = FileUtil.FileNameList(appPath);
            fileName = FileUtil.FileNameList(filePathRTUAddr);

            string fileNameStr = string.Empty, comma = string.Empty;
            if (protocol > 0)
            {
                newCmdList.Add("Module ID, RTU_CMDList file , RTU CmdList table , RTU Addr file, RTU Addr Table");
            }
            else
            {
                newCmdList.Add("Module ID, DCON_CMDList file , DCON CmdList table, DCON Offline file, DCON Offline table");
            }
            if (modNameS.Count > 0)
            {
                foreach (string modName in modNameS)
                {
                    string[] at = modName.Split('.');
                    /// find file
                    if (at.Length == 2 && at[1].ToLower() == "ini")
                    {
                        mod_ID = at[0];
                        CIO io = new CIO(port);
                        io.module.ID = mod_ID;

                        // Each check appends V or X and a comma. Modbus rows hold command-list
                        // file, list load, address file and Modbus table lookup, and DCON rows
                        // hold command-list file, command load, offline file and offline load, in
                        // the order of the header.
                        comma = mod_ID + ",";
                        // Rows are skipped for IDs starting with 80, 90, ET, iP, 84, 88, 8K, 81,
                        // 91, WD, US, RU or PD, and Modbus reports also skip 87 and 97. Every ID
                        // must have at least two characters.
                        string TP = mod_ID.Substring(0, 2);
                        if (TP != "80"
                            && TP != "90"
                            && TP != "ET" && TP != "iP"
                            && TP != "84" && TP != "88" && TP != "8K"
                            && TP != "81" && TP != "91"
                            && TP != "WD" && TP != "US" && TP != "RU" && TP != "PD")
                        {
                            if (protocol > 0)
                            {
                                if ((mod_ID.Substring(0, 2) != "87")
                                    && (mod_ID.Substring(0, 2) != "97"))
                                {
                                    fileNameStr = mod_ID + "_RTUCmdList.ini";
                                    if (FileUtil.IsFileExist((filePathDCONLoad + fileNameStr)))
                                    {
                                        comma += "V,";
                                    }
                                    else
                                    {
                                        comma += "X,";
                                    }
                                    bool IOStatus = false;
                                    bool tempReadStatus = false;
                                    // The RTU list loader is chosen by ID prefix. 70, GPS or a
                                    // slot COM port use Load7K_RTUList; t, XV, Z, 20, 60, DDC or M
                                    // use Load_tM_75_8K_ZT_6K_2K_RTUList; everything else uses
                                    // Load_Sensor_RTUList.
                                    if (io.module.ID.Substring(0, 2) == "70" || io.module.ID.Substring(0, 3) == "GPS" || io.slotComportNumber > 0)
                                        IOStatus = ModCmdList.Load7K_RTUList(ref io, tempReadStatus);
                                    else if ((io.module.ID.Substring(0, 1) == "t")
                                        || (io.module.ID.Substring(0, 2) == "XV")
                                        || (io.module.ID.Substring(0, 1) == "Z")
                                        || (io.module.ID.Substring(0, 2) == "20")
                                        || (io.module.ID.Substring(0, 2) == "60")
                                        || (io.module.ID.Substring(0, 3) == "DDC")
                                        || (io.module.ID.Substring(0, 1) == "M"))
                                        IOStatus = ModCmdList.Load_tM_75_8K_ZT_6K_2K_RTUList(ref io, tempReadStatus);
                                    else IOStatus = ModCmdList.Load_Sensor_RTUList(ref io, tempReadStatus);

                                    if (IOStatus)
                                    {
                                        comma += "V,";
                                    }
                                    else
                                    {
                                        comma += "X,";
                                    }

                                    ///RTU module addr
                                    fileNameStr = mod_ID + "_ModCode.txt";
                                    if (FileUtil.IsFileExist((filePathRTUAddr + fileNameStr)))
                                    {
                                        comma += "V,";
                                    }
                                    else
                                    {
                                        comma += "X,";
                                    }

                                    UInt16 BaseAddr = 0, BaseAddrLength = 0;
                                    CmdDebug tempCmd = new CmdDebug("MODULE_NAME");
                                    tempCmd.cmdType = 10;
                                    // GetModbus is asked for the base address with a CmdDebug of
                                    // type 10, and only its boolean result enters the report.
                                    if (ModbusTable.GetModbus(io, ref tempCmd, ref BaseAddr, ref BaseAddrLength))
                                    {
                                        comma += "V,";
                                    }
                                    else
                                    {
                                        comma += "X,";
                                    }
                                    newCmdList.Add(comma);
                                }
                            }
                            else//dcon
                            {
                                ///dcon code list
                                fileNameStr = mod_ID + "_DCONCmdList.ini";
                                if (FileUtil.IsFileExist((filePathDCONLoad + fileNameStr)))
                                {
                                    comma += "V,";
                                }
                                else
                                {
                                    comma += "X,";
                                }
                                if (DCONDatabase.LoadDCONCmd(ref io, false))
                                {
                                    comma += "V,";
                                }
                                else
                                {
                                    comma += "X,";
                                }

                                ///offline cmd
                                fileNameStr = mod_ID + "_DCONOffCmdList.ini";
                                if (FileUtil.IsFileExist((filePathDCONOff + fileNameStr)))
                                {
                                    comma += "V,";
                                }
                                else
                                {
                                    comma += "X,";
                                }
                                if (OfflineCmdList.LoadOfflineCmd(ref io, false))
                                {
                                    comma += "V,";
                                }
                                else
                                {
                                    comma += "X,";
                                }
                                newCmdList.Add(comma);
                            }
                        }
                    }
                }
            }

            // The report goes to dcon_SupportList.csv or modbus_SupportList.csv in the application
            // folder, replacing any existing file, using Encoding.Default. The header row is
            // always written.
            System.IO.StreamWriter of = new System.IO.StreamWriter(filePathAll + ID + "SupportList.csv", false, System.Text.Encoding.Default);
            if (newCmdList.Count > 0)
            {
                foreach (string item in newCmdList)
                {
                    of.WriteLine(item);
                }
            }
            of.Flush();
            of.Close();
        }
        //-------------------------------------------------------------------------
        /// <summary>
        /// Clear searh trace.
        /// </summary>
        private static void ResetSearchTrace()
        {
            // Gives every one of the 256 entries new zeroed arrays of 11 baud slots and 4 protocol
            // slots and clears every parity and checksum flag, so VerifySearch then returns false
            // for every combination.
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
        //-------------------------------------------------------------------------

        public static float Str2Float(string fStr)
        {
            float buff = 0f;
            string ff = String.Empty;

            // An empty string returns 0. Otherwise the separator is switched to the one
            // Var.provider uses: with '.' the text 3,5 becomes 3.5, with ',' the text 3.5 becomes
            // 3,5, and either way the result is 3.5. Every comma or dot is replaced, not just the
            // first.
            if (fStr != "")
            {
                if (Var.provider.NumberDecimalSeparator == ".")
                {
                    if (fStr.IndexOf(",") >= 0) ff = fStr.Replace(',', '.');
                    else ff = fStr;
                    buff = Convert.ToSingle(ff, Var.provider);
                }
                else
                {
                    if (fStr.IndexOf(".") >= 0) ff = fStr.Replace('.', ',');
                    else ff = fStr;
                    buff = Convert.ToSingle(ff, Var.provider);
                }
            }
            return buff;
        }
        //-------------------------------------------------------------------------

        public static string ToSensorStr(double value, SensorType sensor)
        {
            string buff = string.Empty;
            // Chooses padding and decimals per sensor type and formats the value through
            // Double2Str. Types not listed return an empty string.
            switch (sensor)
            {
                // ATM, altitude and rain amount use four integer digits and one decimal, so
                // 1013.27 gives 1013.3.
                case SensorType.ATM:
                case SensorType.Altitude:
                case SensorType.RainAmount:
                    buff = Double2Str(value, 4, 1);
                    break;
                // Gas, particle, wind-direction and particle-count values use five digits and a
                // trailing dot, so 412 gives 00412.
                case SensorType.CO:
                case SensorType.CO2:
                case SensorType.NH3:
                case SensorType.H2S:
                case SensorType.HCHO:
                case SensorType.TVOC:
                case SensorType.PM25:
                case SensorType.PM1:
                case SensorType.PM10:
                case SensorType.WinDirect:
                case SensorType.ParticleCnt:
                    buff = Double2Str(value, 5, 0);
                    break;
                // Lux uses six digits and no decimal point, so 523.6 rounds to 000524.
                case SensorType.Lux:
                    buff = Double2Str(value, 6, -1);
                    break;
                // Humidity, temperature, wind speed and rain intensity use three integer digits
                // and two decimals, so 25.5 gives 025.50.
                case SensorType.Humidity:
                case SensorType.Temperature:
                case SensorType.WinSpeed:
                case SensorType.RainInsensity:
                    buff = Double2Str(value, 3, 2);
                    break;
            }
            return buff;
        }
        //-------------------------------------------------------------------------

        public static string Float2Str(float fv, int Numpoint, int decimal_point)
        {
            string t = string.Empty;
            // decimal_point picks the decimals (-1 and 0 are integer forms, 1 to 4 are fixed
            // decimals) and Numpoint 1 to 4 picks the minimum integer digits, exactly as each
            // format string reads. Any other combination returns an empty string. Example: 3.14159
            // with Numpoint 3 and decimal_point 2 gives 003.14.
            switch (decimal_point)
            {
                // -1 pads to six digits with no point. 0 pads to five digits and appends a literal
                // dot, so 42 gives 00042.
                case -1:
                    t = string.Format("{0:000000}", fv);
                    break;
                case 0:
                    t = string.Format("{0:00000}.", fv);
                    break;
                case 1:
                    if (Numpoint == 1)
                        t = string.Format("{0:0.0}", fv);
                    else if (Numpoint == 2)
                        t = string.Format("{0:00.0}", fv);
                    else if (Numpoint == 3)
                        t = string.Format("{0:000.0}", fv);
                    else if (Numpoint == 4)
                        t = string.Format("{0:0000.0}", fv);
                    break;
                case 2:
                    if (Numpoint == 1)
                        t = string.Format("{0:0.00}", fv);
                    else if (Numpoint == 2)
                        t = string.Format("{0:00.00}", fv);
                    else if (Numpoint == 3)
                        t = string.Format("{0:000.00}", fv);
                    else if (Numpoint == 4)
                        t = string.Format("{0:00000.00}", fv);
                    break;
                case 3:
                    if (Numpoint == 1)
                        t = string.Format("{0:0.000}", fv);
                    else if (Numpoint == 2)
                        t = string.Format("{0:00.000}", fv);
                    else if (Numpoint == 3)
                        t = string.Format("{0:000.000}", fv);
                    else if (Numpoint == 4)
                        t = string.Format("{0:0000.000}", fv);
                    break;
                case 4:
                    if (Numpoint == 1)
                        t = string.Format("{0:0.0000}", fv);
                    else if (Numpoint == 2)
                        t = string.Format("{0:00.0000}", fv);
                    else if (Numpoint == 3)
                        t = string.Format("{0:0000.0000}", fv);
                    else if (Numpoint == 4)
                        t = string.Format("{0:00000.0000}", fv);
                    break;
            }
            // string.Format uses the current culture, so a comma decimal separator is turned into
            // a dot and the output always uses '.'.
            if (t.IndexOf(",") >= 0) return t.Replace(',', '.');
            else return t;
        }
        //-------------------------------------------------------------------------

        public static string Double2Str(double fv, int Numpoint, int decimal_point)
        {
            string t = string.Empty;
            // Same layout as Float2Str for -1 and 0. For 1 to 3 decimals only Numpoint 1 differs,
            // and every other value uses one fixed width (0000.0, 000.00, 00.000); 4 decimals
            // always use 0.0000, and other decimal_point values give an empty string.
            switch (decimal_point)
            {
                case -1:
                    t = string.Format("{0:000000}", fv);
                    break;
                case 0:
                    t = string.Format("{0:00000}.", fv);
                    break;
                case 1:
                    if (Numpoint == 1)
                        t = string.Format("{0:0.0}", fv);
                    else t = string.Format("{0:0000.0}", fv);
                    break;
                case 2:
                    if (Numpoint == 1)
                        t = string.Format("{0:0.00}", fv);
                    else t = string.Format("{0:000.00}", fv);
                    break;
                case 3:
                    if (Numpoint == 1)
                        t = string.Format("{0:0.000}", fv);
                    else t = string.Format("{0:00.000}", fv);
                    break;
                case 4:
                    t = string.Format("{0:0.0000}", fv);
                    break;
            };
            // As in Float2Str, a comma from the culture becomes a dot.
            if (t.IndexOf(",") >= 0) return t.Replace(',', '.');
            else return t;
        }
        //-------------------------------------------------------------------------

        private static bool VerifySearch(CIO io)
        {
            // Checks whether this exact address, baud index, protocol, checksum and framing have
            // all been recorded by ConfirmSearch; any setting not yet recorded returns false.
            // Indexes must stay in range: netAddress 0 to 255, useBaudrate 0 to 10, useProtocol 0
            // to 3.
            short mIndex = io.netAddress;
            short proto = io.useProtocol;
            short index = (short)io.useBaudrate;
            short checksum = (short)io.useChecksum;
            short nm = 0;
            // Framing maps to a code: no parity with 1 stop bit is 0 (n81), no parity with 2 stop
            // bits is 3 (n82), parity 1 is 1 (o81) and parity 2 is 2 (e81). Other combinations
            // keep 0.
            if ((io.useParity == 0) && (io.useStopBit == 1)) nm = 0;
            else if ((io.useParity == 0) && (io.useStopBit == 2)) nm = 3;
            else if (io.useParity == 1) nm = 1;
            else if (io.useParity == 2) nm = 2;
            //
            if (checkSearch[mIndex].baud[index] == 0) return false;
            if (checkSearch[mIndex].protocol[proto] == 0) return false;
            if ((checksum == 0) && (!checkSearch[mIndex].checksmDisable)) return false;
            if ((checksum == 1) && (!checkSearch[mIndex].checkEnable)) return false;
            if ((nm == 0) && (!checkSearch[mIndex].n81)) return false;
            if ((nm == 1) && (!checkSearch[mIndex].o81)) return false;
            if ((nm == 2) && (!checkSearch[mIndex].e81)) return false;
            if ((nm == 3) && (!checkSearch[mIndex].n82)) return false;
            //
            return true;
        }
        //-------------------------------------------------------------------------

        private static void ConfirmSearch(CIO io)
        {
            Document.TLog("Search", "ConfirmSearch");
            // Marks each setting of io as seen for its address in checkSearch, using the same
            // framing codes as VerifySearch. Flags are only ever set, so repeated calls change
            // nothing more, and ResetSearchTrace is the only way to clear them.
            short mIndex = io.netAddress;
            short proto = io.useProtocol;
            short index = (short)io.useBaudrate;
            short checksum = (short)io.useChecksum;
            short nm = 0;
            if ((io.useParity == 0) && (io.useStopBit == 1)) nm = 0;
            else if ((io.useParity == 0) && (io.useStopBit == 2)) nm = 3;
            else if (io.useParity == 1) nm = 1;
            else if (io.useParity == 2) nm = 2;

            if (checkSearch[mIndex].baud[index] == 0) checkSearch[mIndex].baud[index] = 1;
            if (checkSearch[mIndex].protocol[proto] == 0) checkSearch[mIndex].protocol[proto] = 1;
            if ((checksum == 0) && (!checkSearch[mIndex].checksmDisable)) checkSearch[mIndex].checksmDisable = true;
            if ((checksum == 1) && (!checkSearch[mIndex].checkEnable)) checkSearch[mIndex].checkEnable = true;
            if ((nm == 0) && (!checkSearch[mIndex].n81)) checkSearch[mIndex].n81 = true;
            if ((nm == 1) && (!checkSearch[mIndex].o81)) checkSearch[mIndex].o81= true;
            if ((nm == 2) && (!checkSearch[mIndex].e81)) checkSearch[mIndex].e81 = true;
            if ((nm == 3) && (!checkSearch[mIndex].n82)) checkSearch[mIndex].n82 = true;
        }
        //-----------------------------------------------------------------------
        public static string Hex(int data, int Cnt)
        {
            string hexString = string.Empty;
            // Cnt 0 gives the shortest uppercase hex, 1 to 8 pad with zeros to that width, and any
            // other Cnt returns an empty string. Hex(255, 4) gives 00FF, and negative data prints
            // its 32-bit two's complement, so -1 gives FFFFFFFF.
            switch (Cnt)
            {
                case 0: hexString = string.Format("{0:X}", data); break;
                case 1: hexString = string.Format("{0:X1}", data); break;
                case 2: hexString = string.Format("{0:X2}", data); break;
                case 3: hexString = string.Format("{0:X3}", data); break;
                case 4: hexString = string.Format("{0:X4}", data); break;
                case 5: hexString = string.Format("{0:X5}", data); break;
                case 6: hexString = string.Format("{0:X6}", data); break;
                case 7: hexString = string.Format("{0:X7}", data); break;
                case 8: hexString = string.Format("{0:X8}", data); break;
            }
            return hexString;
        }
        //-----------------------------------------------------------------------

        public static float Hex2Float(uint hex)
        {
            float[] retval = new float[1];
            // Reinterprets the four bytes of the uint as a float, so 0x3F800000 gives 1.0. This
            // reverses FloatToHex.
            System.Buffer.BlockCopy(new uint[] { hex }, 0, retval, 0, 4);
            return retval[0];
        }
        //-----------------------------------------------------------------------

        public static bool IsDCON(string cmd)
        {
            // Returns true when the command begins with $, @, #, ~ or %. cmd must be non-empty,
            // because Substring(0, 1) throws on an empty string.
            string firstWord = cmd.Substring(0, 1);
            if (firstWord == "$" || firstWord == "@" || firstWord == "#" || firstWord == "~" || firstWord == "%")
                return true;
            return false;
        }
        //--------------------------------------------------------------------

        public static bool IsASCII(string cmd)
        {
            // Returns true only when the first character is ':', the start character of Modbus
            // ASCII frames. An empty cmd throws here as well.
            string firstWord = cmd.Substring(0, 1);
            if (firstWord == ":")
                return true;
            return false;
        }
        //--------------------------------------------------------------------
        public static int ToFirmware(string firm)
        {
            try
            {
                string[] Found = null, Token = null;
                // Empty text gives 0.
                if (firm.Length == 0) return 0;
                // Without '.' or ',', the whole text is read as hexadecimal, so A5 gives 165.
                if (firm.IndexOf(".") < 0 && firm.IndexOf(",") < 0)
                    return Convert.ToInt32(firm, 16);
                // With a dot, major and minor are each read as hex and combined as major * 256 +
                // minor, so 1.0A gives 266 and 2.10 gives 528. Parts after a second dot are
                // ignored.
                if (firm.IndexOf(".") >= 0)
                {
                    Found = firm.Split('.');
                    return Convert.ToInt32(Found[0], 16) * 256 + Convert.ToInt32(Found[1], 16);
                }
                else
                {
                    // A comma is handled the same way when no dot is present, so 1,0A also gives
                    // 266.
                    Token = firm.Split(',');
                    return Convert.ToInt32(Token[0], 16) * 256 + Convert.ToInt32(Token[1], 16);
                }
            }
            catch (Exception ex)
            {
                // Text that cannot be read as hex is logged here and gives 0, the same value as
                // empty text.
                Document.TLog("To Firmware Exception", ex.Message);
                return 0;
            }
        }
        //-----------------------------------------------------------------------
        /// <summary>
        /// From Search Information Convert to ClientPort. Due to the EventCenter.FindIO(myIO) will load fail. 
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        public static CIO convertIOFromSearchInfo(string info)
        {
            // Rebuilds a CIO from one ';'-separated search-result line. Fields 0 to 8 are
            // required, field 9 gives the supported protocol, and fields 10 and 11 give the IP and
            // PAC name of a remote port.
            Document.TLog("Search", "Utility convertSearchInfo " + info);

            string[] subStr = info.Split(';');
            // Field 0 may carry a bracketed suffix. The text before '[' is parsed as the port
            // number after skipping three characters, so COM3[Backplane] gives port 3 and sets
            // backPlaneIO, and an XVBoard suffix sets xvBoard instead.
            string[] moIDStr = subStr[0].Split('[');
            short port = Convert.ToInt16(moIDStr[0].Substring(3));
            ClientPort subPort = new ClientPort(port);
            CIO searchedIO = new CIO(subPort);

            searchedIO.isRemote = false;
            if (moIDStr.Length == 2)
            {
                if (moIDStr[1].IndexOf("Backplane") >= 0)
                {
                    searchedIO.backPlaneIO = true;
                }
                else if (moIDStr[1].IndexOf("XVBoard") >= 0)
                {
                    searchedIO.xvBoard = true;
                }

                searchedIO.usePort = Convert.ToInt16(moIDStr[0].Substring(3));
            }
            else
            {
                searchedIO.usePort = Convert.ToInt16(subStr[0].Substring(3));
            }

            // With more than 10 fields, a field 10 that contains '.' or ',' after its first
            // character is taken as an IP. useInterface becomes 1 and tcpPort is the port number
            // plus 10000, so port 3 gives 10003; otherwise useInterface is set to 0.
            if (subStr.Length > 10)
            {
                if (subStr[10].IndexOf('.') > 0 || subStr[10].IndexOf(',') > 0)
                {
                    searchedIO.IP = subStr[10];
                    searchedIO.tcpPort = (short)(searchedIO.usePort + 10000);
                    searchedIO.pacName = subStr[11];
                    searchedIO.useInterface = 1;
                }
                else
                {
                    searchedIO.useInterface = 0;
                }
            }

            // The part of field 1 before ':' is the module name. Field 8 holds firmware text,
            // which ToFirmware turns into configHVer and hVersion, cut to 16 bits.
            string[] AddressStr = subStr[1].Split(':');
            string ioName = AddressStr[0];
            searchedIO.module.configFirmware = subStr[8];
            searchedIO.module.configHVer = (UInt16)(Utility.ToFirmware(searchedIO.module.configFirmware));
            searchedIO.module.hVersion = searchedIO.module.configHVer;

            // A Slot entry such as Slot3 gives slotLocate 3. Names starting with 87 become
            // moduleType -1 at address 0 and others type 0 at address -1, while COM in field 6
            // switches to type -1, address 1 and a slot COM number taken from field 6 after its
            // first three characters.
            if (subStr[2].IndexOf("Slot") >= 0)
            {
                if (ioName.Substring(0, 2) == "87")
                {
                    searchedIO.module.moduleType = -1;
                    searchedIO.netAddress = 0;
                }
                else
                {
                    searchedIO.module.moduleType = 0;
                    searchedIO.netAddress = -1;
                }
                searchedIO.slotLocate = Convert.ToInt16(subStr[2].Substring(4));
                if (subStr[6].IndexOf("COM") >= 0)
                {
                    searchedIO.module.moduleType = -1;
                    searchedIO.netAddress = 1;
                    searchedIO.slotComportNumber = Convert.ToInt16(subStr[6].Substring(3));
                }
            }
            else
            {
                // Without Slot, field 2 holds the decimal address before any '[', so 5 and 5[...]
                // both give 5.
                searchedIO.module.moduleType = -1;
                searchedIO.slotLocate = -1;
                string[] addrResultSTR = subStr[2].Split('[');
                searchedIO.netAddress = Convert.ToInt16(addrResultSTR[0]);
            }
            // Serial settings are read only for modules other than type 0. Baud text maps to
            // indices 3 (1200) through 10 (115200), and 921600 maps to 16; any other text leaves
            // useBaudrate unchanged.
            if (searchedIO.module.moduleType != 0)
            {
                if (subStr[3] == "115200")
                    searchedIO.useBaudrate = 10;
                else if (subStr[3] == "57600")
                    searchedIO.useBaudrate = 9;
                else if (subStr[3] == "38400")
                    searchedIO.useBaudrate = 8;
                else if (subStr[3] == "19200")
                    searchedIO.useBaudrate = 7;
                else if (subStr[3] == "9600")
                    searchedIO.useBaudrate = 6;
                else if (subStr[3] == "4800")
                    searchedIO.useBaudrate = 5;
                else if (subStr[3] == "2400")
                    searchedIO.useBaudrate = 4;
                else if (subStr[3] == "1200")
                    searchedIO.useBaudrate = 3;
                else if (subStr[3] == "921600")
                    searchedIO.useBaudrate = 16;

                // Checksum is 1 only for the exact text Enable.
                if ((subStr[4] == "Enable"))
                    searchedIO.useChecksum = 1;
                else
                    searchedIO.useChecksum = 0;

                string[] ioComSel;
                ioComSel = subStr[5].Split(',');
                if (ioComSel.Length == 3)
                {
                    // Only N,8,1, N,8,2, E,8,1 and O,8,1 set parity, data bits, stop bits and
                    // parityIndex (0 to 3 in that order). Other three-part texts change nothing.
                    switch (subStr[5])
                    {
                        case "N,8,1":
                            searchedIO.useParity = 0;
                            searchedIO.useDataBit = 8;
                            searchedIO.useStopBit = 1;
                            searchedIO.parityIndex = 0;
                            break;
                        case "N,8,2":
                            searchedIO.useParity = 0;
                            searchedIO.useDataBit = 8;
                            searchedIO.useStopBit = 2;
                            searchedIO.parityIndex = 1;
                            break;
                        case "E,8,1":
                            searchedIO.useParity = 2;
                            searchedIO.useDataBit = 8;
                            searchedIO.useStopBit = 1;
                            searchedIO.parityIndex = 2;
                            break;
                        case "O,8,1":
                            searchedIO.useParity = 1;
                            searchedIO.useDataBit = 8;
                            searchedIO.useStopBit = 1;
                            searchedIO.parityIndex = 3;
                            break;
                        default:
                            break;
                    }
                }
            }
            string ioTempName = ioName;
            switch (ioTempName)
            {
                // Expansion units are DCON-only. The slot count is the character after 87P, so
                // RU-87P4 gives 4 slots.
                case "RU-87P1":
                case "RU-87P2":
                case "RU-87P4":
                case "RU-87P8":
                case "ET-87P4":
                case "ET-87P8":
                case "USB-87P1":
                case "USB-87P2":
                case "USB-87P4":
                case "USB-87P8":
                    {
                        searchedIO.dconOnly = true;
                        string[] tempOption;
                        tempOption = ioTempName.Split('-');
                        short tempSlotCount = Convert.ToInt16(tempOption[1].Substring(3, 1));

                        searchedIO.module.slotCount = tempSlotCount;
                        searchedIO.module.slotStatus = new short[tempSlotCount];
                        // Field 6 tells whether auto configuration is on and, after its first '[',
                        // lists slot states separated by commas. An entry containing O marks its
                        // slot 0 and any other entry -1, and the list runs to the end of the
                        // field, so [O,X,O,O] gives 0, -1, 0, 0.
                        int autoConfig = subStr[6].IndexOf("Auto Config. Enable");
                        if (autoConfig >= 0) searchedIO.module.autoConfig = true;
                        else searchedIO.module.autoConfig = false;
                        int tempStartLoc = subStr[6].IndexOf("[");
                        int tempEndLoc = subStr[6].IndexOf("]");

                        string[] tempSlotStatus = subStr[6].Substring(tempStartLoc + 1, subStr[6].Length - tempStartLoc - 1).Split(',');
                        for (int Lcv = 0; Lcv < tempSlotStatus.Length; Lcv++)
                        {
                            if (tempSlotStatus[Lcv].IndexOf("O") >= 0) searchedIO.module.slotStatus[Lcv] = 0;
                            else searchedIO.module.slotStatus[Lcv] = -1;
                        }
                        break;
                    }
                default:
                    // Other names of at least four characters are checked by prefix. 752 plus a
                    // digit gives that many slots; -COM plus a digit marks a sub-COM entry of type
                    // 0 with that index; -87 with 87PN in field 6 marks a remote 87K slot whose
                    // number is field 6 from its tenth character on. All three are DCON-only.
                    if (ioTempName.Length >= 4)
                    {
                        if (ioTempName.Substring(0, 3) == "752")
                        {

                            searchedIO.dconOnly = true;
                            short mSlotCount = Convert.ToInt16(ioTempName.Substring(3, 1));

                            searchedIO.module.slotStatus = new short[mSlotCount];
                            searchedIO.module.slotCount = mSlotCount;
                        }
                        else if (ioTempName.Substring(0, 4) == "-COM")
                        {
                            searchedIO.dconOnly = true;
                            searchedIO.module.moduleType = 0;
                            searchedIO.module.subCOMFlag = true;
                            searchedIO.supportStatus = true;
                            searchedIO.module.subCOMIndex = Convert.ToInt16(ioTempName.Substring(4, 1));
                        }
                        else if (ioTempName.Substring(0, 3) == "-87" && subStr[6].IndexOf("87PN") >= 0)
                        {
                            searchedIO.module.autoConfig = true;
                            searchedIO.module.ru87K = true;
                            searchedIO.isRemote = false;
                            searchedIO.slotLocate = Convert.ToInt16(subStr[6].Substring(9));

                            searchedIO.dconOnly = true;
                        }
                    }
                    break;
            }
            // A leading '-' is dropped only now, after the prefix tests above have used it, so
            // -COM1 is stored as COM1.
            if (ioName.Substring(0, 1) == "-") ioName = ioName.Substring(1);
            searchedIO.module.ID = ioName;
            searchedIO.module.Aliases = searchedIO.module.ID;
            // Text after ']' in field 7 becomes ioDescr. The same field selects the protocol: DCON
            // and API give 0, Modbus RTU 1, Modbus ASCII 3, and no match leaves the defaults.
            string[] subStr1 = subStr[7].Split(']');
            if (subStr1.Length == 2)
            {
                searchedIO.module.ioDescr = subStr1[1];
            }
            if (subStr[7].IndexOf("DCON") >= 0)
                searchedIO.useProtocol = 0;
            else if (subStr[7].IndexOf("Modbus RTU") >= 0)
            {
                searchedIO.supportedProtocol = 1;
                searchedIO.useProtocol = 1;
            }
            else if (subStr[7].IndexOf("Modbus ASCII") >= 0)
            {
                searchedIO.supportedProtocol = 3;
                searchedIO.useProtocol = 3;
            }
            else if (subStr[7].IndexOf("API") >= 0)
            {
                searchedIO.supportedProtocol = 0;
                searchedIO.useProtocol = 0;
            }
            // When field 9 is present, its decimal value replaces supportedProtocol, overriding
            // the value set from field 7.
            if (subStr.Length > 9) searchedIO.supportedProtocol = Convert.ToInt16(subStr[9]);
            return searchedIO;
        }
        //-----------------------------------------------------------------------

        public static string ToIOXML(CIO io)
        {
            string tempStr = string.Empty;
            // Builds ID_protocol_address_baud_checksum_parity, with address and baud index as
            // two-digit hex and the protocol and parity text looked up in Var tables by
            // useProtocol and parityIndex. For example, address 1 with baud index 6 appears as
            // _01_06_.
            tempStr = string.Format("{0}_{1}_{2:X2}_{3:X2}_{4}_{5}", io.module.ID, Var.protocolFormat[io.useProtocol], io.netAddress, io.useBaudrate, io.useChecksum, Var.parityFormatStr[io.parityIndex]);
            return tempStr;
        }
        //-------------------------------------------------------------------------

        public static string ToIOParameter(CIO io)
        {
            Document.TLog("Search", "ToIOParameter");
            string tempStr = string.Empty;
            // Same layout as ToIOXML, except that the parity text comes from Var.parityS instead
            // of Var.parityFormatStr.
            tempStr = string.Format("{0}_{1}_{2:X2}_{3:X2}_{4}_{5}", io.module.ID, Var.protocolFormat[io.useProtocol], io.netAddress, io.useBaudrate, io.useChecksum, Var.parityS[io.parityIndex]);
            return tempStr;
        }
        //-------------------------------------------------------------------------

        public static string ToIOCommStr(CIO io)
        {
            Document.TLog("Search", "ToIOCommStr");
            string tempStr = string.Empty;
            // Returns an empty string for module types other than 0 and -1. Type 0 gives
            // port_ID_API_slot followed by three empty fields, for example 3_X_API_02___.
            if (io.module.moduleType == 0) //GPS
            {
                tempStr = string.Format("{0}_{1}_{2}_{3:X2}_{4}_{5}_{6}", io.usePort, io.module.ID, "API", io.slotLocate, "", "", "");
            }
            else if (io.module.moduleType == -1)// DCON or BackPlane Remote Module (87K RTU)
            {
                if (io.useProtocol < 1)
                {
                    // A DCON module at address 0 with a slot number is identified by S and the
                    // slot in hex, for example S02, instead of by its address; otherwise the
                    // address is written as two hex digits. Baud is written as text from
                    // Var.BaudRateSelection.
                    if (io.netAddress == 0 && io.slotLocate >= 0)
                    {
                        tempStr = string.Format("{0}_{1}_{2}_S{3:X2}_{4}_{5}_{6}", io.usePort, io.module.ID,
                            Var.protocolFormat[io.useProtocol], io.slotLocate,
                            Var.BaudRateSelection[io.useBaudrate], io.useChecksum, Var.parityFormatStr[io.parityIndex]);
                    }
                    else
                    {
                        tempStr = string.Format("{0}_{1}_{2}_{3:X2}_{4}_{5}_{6}", io.usePort, io.module.ID,
                            Var.protocolFormat[io.useProtocol], io.netAddress,
                            Var.BaudRateSelection[io.useBaudrate], io.useChecksum, Var.parityFormatStr[io.parityIndex]);
                    }
                }
                else
                {
                    // For Modbus the checksum field is always 0, and a slot COM number replaces
                    // the port number together with the S slot form.
                    if (io.slotComportNumber > 0) // when defined COM string
                    {
                        tempStr = string.Format("{0}_{1}_{2}_S{3:X2}_{4}_{5}_{6}", io.slotComportNumber, io.module.ID,
                           Var.protocolFormat[io.useProtocol], io.slotLocate,
                           Var.BaudRateSelection[io.useBaudrate], 0, Var.parityFormatStr[io.parityIndex]);
                    }
                    else
                    {
                        tempStr = string.Format("{0}_{1}_{2}_{3:X2}_{4}_{5}_{6}", io.usePort, io.module.ID,
                            Var.protocolFormat[io.useProtocol], io.netAddress,
                            Var.BaudRateSelection[io.useBaudrate], 0, Var.parityFormatStr[io.parityIndex]);
                    }
                }
            }
            return tempStr;
        }
        //-----------------------------------------------------------------------

        public static byte[] ToBitArray(uint value, int bitCnt)
        {
            // Returns bitCnt entries, least significant bit first, each 0 or 1. Value 5 with
            // bitCnt 4 gives [1, 0, 1, 0].
            byte[] word = new byte[bitCnt];
            for (int Lcv = 0; Lcv < bitCnt; Lcv++)
            {
                word[Lcv] = (byte)((value >> Lcv) & (uint)0x01);
            }
            return word;
        }
        //-------------------------------------------------------------------------

        public static void toBinary(UInt32 value, Int16 bitCount, byte[] bitArr)
        {
            // Uses the same bit order as ToBitArray but fills the caller's array, which must hold
            // at least bitCount entries. Entries past bitCount are left as they were.
            for (int Lcv = 0; Lcv < bitCount; Lcv++)
            {
                bitArr[Lcv] = (byte)((value >> Lcv) & (UInt32)0x01);
            }
        }
        //-------------------------------------------------------------------------

        public static UInt32 BitToLong(byte[] bitArr, int bitCnt)
        {
            // Reverses toBinary: entry n adds bitArr[n] << n, so [1, 0, 1, 0] gives 5. Entries
            // above 1 add more than one bit.
            UInt32 value = 0;
            for (int Lcv = 0; Lcv < bitCnt; Lcv++)
            {
                value += (UInt32)(bitArr[Lcv] << Lcv);
            }
            return value;
        }
        //-------------------------------------------------------------------------

        public static string GetValidAddress(string str)
        {
            // Normalises address text to a decimal from 0 to 255. Empty text or any non-digit
            // gives 1, more than three significant digits or a value over 255 gives 255, and
            // otherwise leading zeros are dropped: 007 gives 7, 300 gives 255 and 12a gives 1.
            bool test = str.Length > 0;
            char w;
            string demo = str;

            for (int Lcv = 0; Lcv < demo.Length; Lcv++)
            {
                w = demo[Lcv];
                if (w < '0' || w > '9')
                {
                    test = false;
                }
            }
            if (test == false) return ((byte)(1)).ToString();
            // The length test comes first and short-circuits, so a long digit string such as
            // 99999999999 gives 255 without reaching Convert.ToInt32. The text 000 trims to an
            // empty string here but still converts to 0.
            if (str.TrimStart('0').Length > 3 || Convert.ToInt32(str) > 255) return ((byte)(255)).ToString();
            return ((byte)(Convert.ToInt32(str) & 0xff)).ToString();
        }
    }
}
