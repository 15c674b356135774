/*
 * Static helpers that find, configure and load I/O modules over serial ports, backplane slots and
 * UDP broadcast, and keep the running plugins in two shared lists: one for live modules and one
 * for offline modules. Init prepares Var, the platform ID and Document. LoadIOBasicInfo reads
 * firmware, type codes and protocol support into a CIO. LoadIO then creates that module's plugin
 * from an assembly, may fill its register image from cached offline replies, runs it and records
 * it, and RemovePlugIn takes it out again. The search code shares the SearchRun flag and the
 * per-address checkSearch table, and the remaining helpers convert between hex, floats, bit
 * arrays, firmware text and the underscore-joined strings that describe a module's settings.
 */
namespace LANNOTRA
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.IO;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Text;
    using System.Threading;
    using System.Timers;
    using System.Globalization;
    using Microsoft.Win32;       

    public static class Utility
    {        
        /// <summary>
        /// Plugins of modules loaded live. LoadIO appends here when io.isOffline is false and
        /// RemovePlugIn removes from here; emptying this list clears SearchRun.
        /// </summary>
        public static List<IPlugin> objList = new List<IPlugin>();
        /// <summary>
        /// Plugins of modules loaded offline. They are kept apart from objList, so a live entry and
        /// an offline entry with otherwise equal settings are both loaded and both kept.
        /// </summary>
        public static List<IPlugin> off_objList = new List<IPlugin>();
        private static short addressOffset = 1;
        private static short ruOffset = 4;
        private static bool jumper = true;
        private static bool oneTurn = false;
        private static CIO searchedIO = new CIO();
        static public string UseLanguage = string.Empty;

        public static string PacName = string.Empty;//EBD-1000B
        public static Int16 OSPlatform = 0; //EBD-1000B Windows = 0 , 1= EBD-1000B , 2= Arm7Linux , 3= Ubuntu , 4= uClinux
        public static List<SearchComportOption> searchOptionList = new List<SearchComportOption>();
        public static UDPInterface udpClient = new UDPInterface("", "", "");
        /// <summary>
        /// Per-address record of the serial settings already confirmed, indexed by netAddress 0 to
        /// 255. ResetSearchTrace sizes each entry, ConfirmSearch sets its flags and VerifySearch
        /// reads them.
        /// </summary>
        private static SearchTrace[] checkSearch = new SearchTrace[256];
        /// <summary>
        /// True while a search runs. UDPSearch sets it at the start and checks it on each poll;
        /// StopSearch, StopUDPSearch, CloseCom and RemovePlugIn clear it, which ends the polling
        /// early.
        /// </summary>
        public static bool SearchRun = false;
        /// <summary>
        /// Holds the outcome of the last open attempt made by OpenCom.
        /// </summary>
        public static bool PortOpen = false;
        /// <summary>
        /// The port that OpenCom stored last and that CloseCom closes; it starts at 1.
        /// </summary>
        public static Int16 ServicePort = 1;

        #region Version Information
        /// <summary>
        /// Read once when the class is first used, so assemName and assemVer describe the assembly
        /// that holds this class.
        /// </summary>
        private static Assembly assem = Assembly.GetExecutingAssembly();
        private static AssemblyName assemN = assem.GetName();
        public static string assemName = assemN.Name;        
        public static string assemVer = assemN.Version.ToString();
        #endregion

        /// <summary>
        /// When true, UDPSearch logs each reply and marks each CIO it builds with ifDebug = 1.
        /// </summary>
        public static bool Debug = true;
        public static bool WhatsNew = true;
        public static bool Editor = false;
        public static bool USB = false;
        public static bool Developing = false;
        public static bool LogProtocol = false;
        public static bool RTS_TOGGLE = false;   
        public static string Language = "English";

        /// <summary>
        /// Returns the same text as assemVer, but reads it again from the executing assembly on
        /// every call.
        /// </summary>
        public static string GetVersion()
        {
            Assembly ass = Assembly.GetExecutingAssembly();
            AssemblyName nam = ass.GetName();

            return nam.Version.ToString(); ;
        }

        public static UInt32 Ticks()
        {
            return Platform.Ticks();
        }

        /// <summary>
        /// Runs the start-up steps in a fixed order: Var first, then a language reset when
        /// English.ini is missing under Document.languagePath, then platform detection, then
        /// Document.Init. The last two steps each have their own catch. A platform failure falls
        /// back to OSPlatform 0 and Document.Init still runs; a Document failure is only written to
        /// the console.
        /// </summary>
        public static void Init()
        {
            
            CultureInfo culture = new CultureInfo("en-US");
            Var.Init();
            if (!FileUtil.IsFileExist(Document.languagePath + "English.ini"))
            {
                Document.ResetModuleLangState();
            }

             try
             {
                 // PacName is filled from Platform.HWID only for platform IDs 1, 2, 4 and 5; for 0
                 // and 3 it stays empty. Any exception in this block, including one from
                 // LoadPacPortList, resets OSPlatform to 0.
                 OSPlatform = (Int16)Platform.GetPlatForm();
                 if (OSPlatform == 1 || OSPlatform == 2 || OSPlatform == 4 || OSPlatform == 5)
                 {
                     PacName = Platform.HWID;
                 }
                 IOAPI.LoadPacPortList();
            }
            catch (Exception ex)
            {
                OSPlatform = 0;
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
        /// Tests the pointer size of the process, so a 32-bit process on a 64-bit OS reports false.
        /// </summary>
        public static bool Is64bit()
        {
            return IntPtr.Size == 8;
        }

        /// <summary>
        /// Writes a DWORD named after the executable under the browser-emulation key in
        /// HKEY_LOCAL_MACHINE, choosing the value by Windows version. Versions other than 6.1, 6.2
        /// and 5.1 leave the key unchanged. Any failure, such as the process not being allowed to
        /// write to that hive, is caught and only written to the console.
        /// </summary>
        public static void IEbrowserFix()
        {
            try
            {
                RegistryKey key;
                string keyPath = "";


                #region *  if 64bit system, use Software\WOW6432Node\...
                // The Wow6432Node path is used only when the process itself is 64-bit.
                if (Is64bit())
                {
                    keyPath = "SOFTWARE\\Wow6432Node\\Microsoft\\Internet Explorer\\MAIN\\FeatureControl\\FEATURE_BROWSER_EMULATION";
                }
                else
                {
                    keyPath = "SOFTWARE\\Microsoft\\Internet Explorer\\MAIN\\FeatureControl\\FEATURE_BROWSER_EMULATION";
                }
                #endregion

                // The key is opened read-only first and created when it is missing; a null result
                // here skips the whole update.
                key = Registry.LocalMachine.OpenSubKey(keyPath, false);
                if (key == null)
                {
                    key = Registry.LocalMachine.CreateSubKey(keyPath);
                }

                if (key != null)
                {
                    object o;
                    string curExename = "DCON_Utility_Pro.exe";
                    // The file name is fixed rather than taken from the running process, so the
                    // setting always applies to that file name, whatever the running executable is
                    // called.
                    string appName = System.IO.Path.GetFileName(curExename);

                    o = key.GetValue(appName);

                    // Reopened writable because SetValue below needs write access, which the
                    // read-only handle from above does not give.
                    key = Registry.LocalMachine.OpenSubKey(keyPath, true);
                    o = Registry.LocalMachine.CreateSubKey(keyPath);


                    #region Different WIN versions
                    // The Major.Minor pairs 6.1, 6.2 and 5.1 each get their own value; every other
                    // version falls through without writing.
                    Version os = Environment.OSVersion.Version;
                    if (os.Major == 6 && os.Minor == 1)
                    {
                        key.SetValue(appName, 0x00002328, RegistryValueKind.DWord);   //IE9
                    }
                    else if (os.Major == 6 && os.Minor == 2)
                    {
                        key.SetValue(appName, 0x00002710, RegistryValueKind.DWord);
                    }
                    else if (os.Major == 5 && os.Minor == 1)
                    {
                        key.SetValue(appName, 0x00001F40, RegistryValueKind.DWord);     //For XP SP3
                    }
                    #endregion

                    

                    key.Close();

                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(string.Empty, string.Empty, ex);
            }
        }
        #region Open Library
        /// <summary>
        /// Creates dllName.dllClass from the assembly at path, casts it to IPlugin and calls
        /// Execute with no CIO. If the type is missing, CreateInstance returns null and the Execute
        /// call throws. That case, a load failure or a bad cast all end in EventCenter.Raise and a
        /// false result. The created plugin is not added to objList.
        /// </summary>
        public static bool LoadDLL(string path, string dllName, string dllClass)
        {
            try
            {
                Assembly inter = Assembly.LoadFrom(path);
                IPlugin inf = (IPlugin)inter.CreateInstance(dllName + "." + dllClass);
                inf.Execute(null, false, true);
                return true;
            }
            catch (Exception ex)
            {
                EventCenter.Raise(ex.Message, "Load DLL " + dllName + " from " + path);
                return false;
            }
        }

        /// <summary>
        /// Loads and starts the plugin for one module unless an equal one is already in the
        /// matching list. If Var.waitReady fails, nothing is loaded, lockUI and waitFlag are
        /// cleared, and true is still returned. A duplicate also returns true without loading
        /// anything. An exception closes io.usePort, raises an event and returns false. A true
        /// result therefore means no error occurred, not that a plugin was created.
        /// </summary>
        public static bool LoadIO(string path, CIO io, bool ifOffline)
        {
            // lockUI is raised before the wait and cleared again on every path out of this method.
            Var.lockUI = true;
            Var.ui_activated = false;
            Var.waitFlag = true;

            // The loading paths leave waitFlag set; only the not-ready branch at the end clears
            // it.
            if (Var.waitReady())
            {
                try
                {
                    bool isLoaded = false;

                    //check exist
                    if (!io.isOffline)
                    {
                        // Two entries count as the same module only when port, baud, ID, protocol,
                        // address, checksum, parity, data bits, stop bits and the offline flag all
                        // match. A module at another address or baud on the same port gets its own
                        // plugin.
                        if (objList.Count > 0)
                        {
                            foreach (IPlugin obj in objList)
                            {
                                CIO tempIO = obj.GetIO();

                                if (tempIO.usePort == io.usePort && tempIO.useBaudrate == io.useBaudrate &&
                                    tempIO.module.ID == io.module.ID && tempIO.useProtocol == io.useProtocol &&
                                    tempIO.netAddress == io.netAddress && tempIO.useChecksum == io.useChecksum &&
                                    tempIO.useParity == io.useParity && tempIO.useDataBit == io.useDataBit &&
                                    tempIO.useStopBit == io.useStopBit && tempIO.isOffline == io.isOffline)
                                {
                                    isLoaded = true;
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Offline modules are compared only against off_objList, so an offline
                        // copy of a live module is loaded separately.
                        if (off_objList.Count > 0)
                        {
                            foreach (IPlugin obj in off_objList)
                            {
                                CIO tempIO = obj.GetIO();

                                if (tempIO.usePort == io.usePort && tempIO.useBaudrate == io.useBaudrate &&
                                    tempIO.module.ID == io.module.ID && tempIO.useProtocol == io.useProtocol &&
                                    tempIO.netAddress == io.netAddress && tempIO.useChecksum == io.useChecksum &&
                                    tempIO.useParity == io.useParity && tempIO.useDataBit == io.useDataBit &&
                                    tempIO.useStopBit == io.useStopBit && tempIO.isOffline == io.isOffline)
                                {
                                    isLoaded = true;
                                    break;
                                }
                            }
                        }
                    }
                    if (!isLoaded)
                    {
                        // The assembly is loaded before the plugin type is resolved from
                        // moduleNameSpace and moduleClass. If the type is not found, the plugin is
                        // null and the later Execute call throws into the catch below.
                        Assembly inter = Assembly.LoadFrom(path);
                        // The failure count and the update stop are reset only for live modules;
                        // offline modules keep theirs.
                        if (!io.isOffline)
                        {
                            io.failedCnt = 0;
                            io.stopUpdate = false;
                        }
                        io.doModel = false;
                        // Aliases is overwritten with the ID, so any alias set before this load is
                        // replaced.
                        io.module.Aliases = io.module.ID;
                        {
                            // New name and value lists for the UI, so values from an earlier load
                            // of this CIO do not carry over.
                            io.uiName = new List<string>();
                            io.uiValue = new List<string>();
                            IPlugin inf = (IPlugin)inter.CreateInstance(io.module.moduleNameSpace + "." + io.module.moduleClass);

                            io.quit = false;
                            io.plugRemoved = false;
                            // Cached commands are copied in before the plugin runs only when
                            // operateMode is 1 and the module is offline; every other case goes
                            // straight to Execute.
                            if (io.operateMode == 1)
                            {
                                if (io.isOffline)
                                {
                                    // DCON offline copy: for each title in offlineTitleList, the
                                    // command stored under the same title in tempTitleList
                                    // replaces the entry at that position in offlineCmdList.
                                    // Titles with no match keep their old command. If a title
                                    // appears more than once in tempTitleList, the last match
                                    // wins.
                                    if (io.useProtocol < 1)
                                    {
                                        int idx = 0;
                                        foreach (string titleStr in io.offlineTitleList)
                                        {
                                            int tmpI = 0;
                                            foreach (string temp in io.tempTitleList)
                                            {
                                                if (temp == titleStr)
                                                {
                                                    io.offlineCmdList[idx] = io.tempCmdList[tmpI];
                                                }
                                                tmpI++;
                                            }
                                            idx++;
                                        }
                                    }
                                    else if (io.useProtocol == 1 || io.useProtocol == 3)
                                    {
                                        // Modbus RTU (1) or ASCII (3) offline copy. Each title in
                                        // modGETTitleList finds its cached request and reply by
                                        // title and copies them into modGETCmdList and
                                        // modGETRecList. The reply is then decoded into io.rtuDO,
                                        // rtuDI, rtuAO or rtuAI according to the function code in
                                        // txBA[1].
                                        int infoLen = 0;
                                        int valueType = 0;
                                        int InfoIdx = 0;
                                        byte[] rxBA = new byte[256];
                                        byte[] txBA = new byte[256];
                                        byte[] valArr = new byte[32];

                                        int idx = 0;
                                        foreach (string titleStr in io.modGETTitleList)
                                        {
                                            int tmpI = 0;
                                            foreach (string temp in io.tempTitleList)
                                            {
                                                if (temp == titleStr)
                                                {
                                                    io.modGETCmdList[idx] = io.tempCmdList[tmpI];
                                                    io.modGETRecList[idx] = io.tempRecList[tmpI];
                                                    // Both strings become Modbus frames as bytes. A read
                                                    // request holds the address, the function code, then
                                                    // the start and count, each big-endian. A read reply
                                                    // holds the address, the function code, the byte
                                                    // count in byte 2 and the data from byte 3.
                                                    txBA = Protocol.ModbusStrToByte(io.modGETCmdList[idx]);
                                                    rxBA = Protocol.ModbusStrToByte(io.modGETRecList[idx]);
                                                    // Frames of two bytes or fewer carry no function
                                                    // data, so they are skipped.
                                                    if (txBA.Length > 2)
                                                    {
                                                        switch (txBA[1])
                                                        {
                                                            case 0x01:
                                                                // Coil read: the start and count come big-endian
                                                                // from request bytes 2 to 5, and the byte count
                                                                // comes from rxBA[2]. The data bytes are joined
                                                                // least significant first. For example, a count of 8
                                                                // at start 0x0010 with reply data 0xA5 gives value
                                                                // 0xA5, whose bits are written from rtuDO[16]
                                                                // onward.
                                                                InfoIdx = txBA[2] * 256 + txBA[3];
                                                                infoLen = txBA[4] * 256 + txBA[5];
                                                                valueType = rxBA[2];
                                                                valArr = new byte[infoLen];
                                                                UInt32 value = 0x00;
                                                                for (Int16 x = 0; x < valueType; x++)
                                                                    value += (UInt32)(rxBA[3 + x] << (x * 8));
                                                                Protocol.toBinary(value, (Int16)infoLen, valArr);
                                                                for (int y = 0; y < infoLen; y++)
                                                                    io.rtuDO[InfoIdx + y] = valArr[y];
                                                                break;
                                                            case 0x02://DI
                                                                // Discrete inputs are packed the same way as coils
                                                                // but are written to rtuDI, starting at the
                                                                // request's start address.
                                                                InfoIdx = txBA[2] * 256 + txBA[3];
                                                                infoLen = txBA[4] * 256 + txBA[5];
                                                                valueType = rxBA[2];
                                                                valArr = new byte[infoLen];
                                                                UInt32 inValue = 0x00;
                                                                for (Int16 x = 0; x < valueType; x++)
                                                                    inValue += (UInt32)(rxBA[3 + x] << (x * 8));
                                                                Protocol.toBinary(inValue, (Int16)infoLen, valArr);
                                                                for (int y = 0; y < infoLen; y++)
                                                                    io.rtuDI[InfoIdx + y] = valArr[y];
                                                                break;
                                                            case 0x03://AO
                                                                // Holding registers use two reply bytes per
                                                                // register, high byte first. With start 0x0005 and
                                                                // reply bytes 04 01 02 03 04 after the function
                                                                // code, rtuAO[5] becomes 0x0102 and rtuAO[6] becomes
                                                                // 0x0304.
                                                                InfoIdx = txBA[2] * 256 + txBA[3];
                                                                infoLen = txBA[4] * 256 + txBA[5];
                                                                valueType = rxBA[2];
                                                                // The loop advances two reply bytes per register,
                                                                // and each register is stored at InfoIdx plus its
                                                                // register offset.
                                                                for (int y = 0; y < valueType; y += 2)
                                                                    io.rtuAO[InfoIdx + y / 2] = (short)((rxBA[3 + y] << 8) + rxBA[3 + y + 1]);
                                                                break;
                                                            case 0x04://AI
                                                                // Input registers use the same big-endian pairs as
                                                                // holding registers, counted by y rather than y/2,
                                                                // and are written to rtuAI.
                                                                InfoIdx = txBA[2] * 256 + txBA[3];
                                                                infoLen = txBA[4] * 256 + txBA[5];
                                                                valueType = rxBA[2];
                                                                // Each value combines reply bytes 3+2y and 4+2y into
                                                                // one big-endian 16-bit register.
                                                                for (int y = 0; y < valueType / 2; y++)
                                                                    io.rtuAI[InfoIdx + y] = (short)((rxBA[3 + 2 * y] << 8) + rxBA[3 + 2 * y + 1]);
                                                                break;
                                                            // Write function codes carry nothing to read back,
                                                            // so they leave the register image untouched.
                                                            case 0x05://SingleWrite DO
                                                                break;
                                                            case 0x06://SingleWrite AO
                                                                break;
                                                            case 0x0F://MultipleWrite DO
                                                                break;
                                                            case 0x10: //MultipleWrite AO
                                                                break;
                                                            case 0x46://INFO_A-Card
                                                                // For this function code, request byte 2 selects a
                                                                // subcommand, and reply fields are written to fixed
                                                                // slots of rtuAO and rtuDO. Some branches also
                                                                // overwrite bytes of rxBA, which is reassigned for
                                                                // every title, so those writes do not reach the next
                                                                // title.
                                                                Byte info = txBA[2];//ADVANTECH_MODULE_TYPE_CODE
                                                                switch (info)
                                                                {
                                                                    case 0x05://ADVANTECH_GET_WDT_CONFIG
                                                                        rxBA[2] = 0x05;
                                                                        rxBA[3] = 0x00;
                                                                        io.rtuAO[485] = rxBA[4];
                                                                        rxBA[5] = 0x00;
                                                                        rxBA[6] = 0x00;
                                                                        rxBA[7] = 0x00;
                                                                        // Bit 0 of reply byte 8 goes to rtuDO[256] and bit 1
                                                                        // goes to rtuDO[257]. For example, 0x02 sets
                                                                        // rtuDO[257] to 1 and rtuDO[256] to 0.
                                                                        io.rtuDO[257] = (byte)((rxBA[8] & 0x03) >> 1 & 0x01);
                                                                        io.rtuDO[256] = (byte)((rxBA[8]) & 0x01);
                                                                        rxBA[9] = 0x00;
                                                                        rxBA[10] = 0x00;
                                                                        break;
                                                                    case 0x07://ADVANTECH_SET_RS232_BAUD_RATE
                                                                        rxBA[2] = 0x07;
                                                                        io.rtuAO[486] = rxBA[3];
                                                                        break;
                                                                    case 0x22://ADVANTECH_GET_MODULE_STATUS
                                                                        break;
                                                                    case 0x25://ADVANTECH_GET_ASYNC_CONFIG
                                                                        rxBA[2] = 0x25;
                                                                        io.rtuAO[486] = rxBA[3];
                                                                        // The AI channel count decides how rtuAO[489] is
                                                                        // filled. With up to 8 channels, only the low byte
                                                                        // of the value already stored there is kept, so
                                                                        // 0x1234 becomes 0x34. With 9 to 16 channels, except
                                                                        // for the one excluded ID, one big-endian word is
                                                                        // taken from bytes 3 and 4. With more channels, or
                                                                        // for that ID, rtuAO[490] is also filled from bytes
                                                                        // 5 and 6.
                                                                        if (io.module.aiCh <= 8)
                                                                        {
                                                                            rxBA[3] = (byte)(io.rtuAO[489] & 0xFF);
                                                                            io.rtuAO[489] = rxBA[3];
                                                                        }
                                                                        else if (io.module.aiCh > 8 && io.module.aiCh <= 16 && io.module.ID != "7017Z")
                                                                        {
                                                                            io.rtuAO[489] = (short)((rxBA[3] << 8) + rxBA[4]);
                                                                        }
                                                                        else
                                                                        {
                                                                            io.rtuAO[489] = (short)((rxBA[3] << 8) + rxBA[4]);
                                                                            io.rtuAO[490] = (short)((rxBA[5] << 8) + rxBA[6]);
                                                                        }
                                                                        break;
                                                                    case 0x28://ADVANTECH_READ_DEVICE_DIDO_VALUE
                                                                        rxBA[2] = 0x28;
                                                                        // toByte gives the number of DO state bytes for doCh
                                                                        // channels; for example, 12 channels need 2 bytes.
                                                                        // The ID checked here reads its two bytes high byte
                                                                        // first, and every other module joins the bytes
                                                                        // least significant first. The resulting bits are
                                                                        // stored from rtuDO[160].
                                                                        infoLen = Utility.toByte(io.module.doCh);
                                                                        valArr = new byte[io.module.doCh];
                                                                        UInt32 doValue = 0x00;
                                                                        if (io.module.ID == "7045")
                                                                            doValue = (((UInt32)rxBA[3] << 8) + rxBA[4]);
                                                                        else
                                                                        {
                                                                            for (Int16 x = 0; x < infoLen; x++)
                                                                                doValue += (UInt32)(rxBA[3 + x] << (x * 8));
                                                                        }
                                                                        Protocol.toBinary(doValue, io.module.doCh, valArr);
                                                                        for (int y = 0; y < io.module.doCh; y++)
                                                                            io.rtuDO[160 + y] = valArr[y];
                                                                        break;
                                                                    case 0x29://ADVANTECH_READ_DEVICE_VALUE_SPARK_DI
                                                                        // Bit 7 of reply byte 3 goes to rtuDO[258] and bit 5
                                                                        // goes to rtuDO[270] in both branches. Modules with
                                                                        // any DI or DO channel also put bit 1 in rtuDO[265]
                                                                        // and bit 0 in rtuDO[264]. For example, 0xA3 sets
                                                                        // all four slots to 1.
                                                                        if (io.module.diCh == 0 && io.module.doCh == 0)
                                                                        {
                                                                            io.rtuDO[258] = (byte)(rxBA[3] >> 7 & 0x01);
                                                                            io.rtuDO[270] = (byte)(rxBA[3] >> 5 & 0x01);
                                                                        }
                                                                        else
                                                                        {
                                                                            io.rtuDO[258] = (byte)(rxBA[3] >> 7 & 0x01);
                                                                            io.rtuDO[270] = (byte)(rxBA[3] >> 5 & 0x01);
                                                                            io.rtuDO[265] = (byte)(rxBA[3] >> 1 & 0x01);
                                                                            io.rtuDO[264] = (byte)(rxBA[3] & 0x01);
                                                                        }
                                                                        rxBA[2] = 0x29;
                                                                        break;
                                                                    case 0x2A:
                                                                        rxBA[2] = 0x2A;
                                                                        io.rtuDO[264] = (byte)(rxBA[3] & 0x01);
                                                                        break;
                                                                    case 0x2B://ADVANTECH_READ_MODULE_INFO
                                                                        // The title text decides where the value goes. A CJC
                                                                        // offset title writes rtuAO[490]. Any other title
                                                                        // must have a second underscore-separated part whose
                                                                        // text after its first two characters is a channel
                                                                        // number. For a title such as GET_CH3_X, the part
                                                                        // CH3 yields 3 and the value goes to rtuAO[355],
                                                                        // which is 352 plus the channel.
                                                                        rxBA[2] = 0x29;
                                                                        if (titleStr.IndexOf("GET_MODULE_CJC_OFFSET") >= 0)
                                                                        {
                                                                            io.rtuAO[490] = (short)((rxBA[3] << 8) + rxBA[4]);//CJC_Offset
                                                                        }
                                                                        else
                                                                        {
                                                                            string[] tempArr = titleStr.Split('_');
                                                                            int channel = Convert.ToInt16(tempArr[1].Substring(2));
                                                                            io.rtuAO[352 + channel] = (short)((rxBA[3] << 8) + rxBA[4]);
                                                                        }
                                                                        break;
                                                                    case 0x2D:
                                                                        rxBA[2] = 0x2D;
                                                                        io.rtuDO[267] = (byte)(rxBA[3] & 0x01);
                                                                        break;
                                                                    case 0x33://ADVANTECH_GET_WDT_GCL_SETTING
                                                                        rxBA[2] = 0x33;
                                                                        io.rtuAO[493] = rxBA[3];
                                                                        break;
                                                                    case 0x35:
                                                                        rxBA[2] = 0x35;
                                                                        io.rtuAO[487] = rxBA[3];
                                                                        break;
                                                                    case 0x06://ADVANTECH_SET_SAFE_VALUE
                                                                        break;
                                                                    case 0x23://ADVANTECH_CLEAR_MODULE_STATUS
                                                                        break;
                                                                    case 0x24://ADVANTECH_RESET_STATUS
                                                                        break;
                                                                    case 0x26://ADVANTECH_SET_ASYNC_CONFIG
                                                                        break;
                                                                    case 0x27://ADVANTECH_GET_ASYNC_DATA
                                                                        break;
                                                                    case 0x2C://ADVANTECH_SET_PROTOCOL
                                                                        break;
                                                                    case 0x34://ADVANTECH_SET_WDT_GCL_SETTING
                                                                        break;
                                                                }
                                                                break;
                                                        }
                                                    }
                                                }
                                                tmpI++;
                                            }
                                            idx++;
                                        }
                                    }
                                }
                            }
                            // Reached on every path that gets this far, live or offline, with the
                            // CIO prepared above. The plugin is recorded in its list only after
                            // Execute returns.
                            inf.Execute(io, ifOffline, true);

                            string cnt = string.Empty;
                            cnt = "objList count = " + objList.Count.ToString() + "  LoadIO " + io.module.ID + "cmdCnt =" + io.offlineTitleList.Count.ToString();
                            // alreadyConfig is set even when the cached-command copy above found
                            // no matching titles.
                            io.alreadyConfig = true;
                            if (!io.isOffline)
                                objList.Add(inf);
                            else
                                off_objList.Add(inf);

                        }
                    }
                    Var.lockUI = false;
                    return true;
                }
                catch (Exception ex)
                {
                    // Closes the module's port so that a failed load does not leave it open.
                    IOAPI.uart_Close(io.usePort);
                    
                    EventCenter.Raise((path +"\n  "+ ex.Message), "Load IO " + io.module.ID + " from " + path);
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
        #endregion

        /// <summary>
        /// Number of bytes needed to hold bitCnt bits, rounded up. Values 1 to 6 give 1 directly, 7
        /// and 8 give 1, 9 and 16 give 2, and 0 gives 0.
        /// </summary>
        public static Int16 toByte(Int16 bitCnt)
        {
            if (bitCnt < 7 && bitCnt > 0)
                return 1;
            else
            {
                if (bitCnt % 8 != 0)
                {
                    return (Int16)((bitCnt / 8) + 1);
                }
                else
                {
                    return (Int16)(bitCnt / 8);
                }
            }
        }

        /// <summary>
        /// True for any ID containing 87 or WDT, any ID starting with 80, 81, 90 or 91, and the IDs
        /// in the two fixed lists below. The ID must have at least two characters, because the
        /// prefix tests call Substring(0, 2).
        /// </summary>
        public static bool CheckDCONOnly(string findID)
        {
            bool isFind = false;
            if (findID.IndexOf("87") >= 0 ||
                findID.IndexOf("WDT") >= 0 ||
                findID.Substring(0, 2) == "80" ||
                findID.Substring(0, 2) == "81" ||
                findID.Substring(0, 2) == "90" ||
                findID.Substring(0, 2) == "91")
                isFind = true;

            if( findID=="RU-87P1" || findID=="RU-87P2" || findID=="RU-87P4" || findID=="RU-87P8" ||
                findID== "ET-87P4" || findID== "ET-87P8" || findID=="USB-87P1" || findID=="USB-87P2" ||
                findID=="USB-87P4" || findID=="USB-87P8")
            {
                isFind=true;
            }

            if( findID == "8KE4"    || findID == "8KE8"     || findID == "8430"     || findID == "8830" ||
                findID == "8431"    || findID == "8831"     || findID == "8441"     || findID == "8841" ||
                findID == "8410"    || findID == "8810"     || findID == "8411"     || findID == "8811" ||
                findID== "iP-8411"  || findID== "iP-8811" )
            {
                isFind = true;
            }
            return isFind;
        }

        /// <summary>
        /// Returns true unless the ID contains WDT, starts with 80, 81, 90 or 91, or is in the
        /// fixed lists below. Unlike CheckDCONOnly, an 87 in the ID does not by itself give false,
        /// so an ID starting with 87 still returns true.
        /// </summary>
        public static bool CheckNeedLoadConfiguration(string findID)
        {
            bool isFind = true;
            if (findID.IndexOf("WDT") >= 0 ||        findID.Substring(0, 2) == "80" ||
                findID.Substring(0, 2) == "81" ||    findID.Substring(0, 2) == "90" ||
                findID.Substring(0, 2) == "91")
                isFind = false;

            if (findID == "RU-87P1" || findID == "RU-87P2" || findID == "RU-87P4" || findID == "RU-87P8" ||
                findID == "ET-87P4" || findID == "ET-87P8" || findID == "USB-87P1" || findID == "USB-87P2" ||
                findID == "USB-87P4" || findID == "USB-87P8")
            {
                isFind = false;
            }

            if( findID == "8KE4" ||     findID == "8KE8" ||     findID == "8430" ||     findID == "8830" ||
                findID == "8431" ||     findID == "8831" ||     findID == "8441" ||     findID == "8841" ||
                findID == "8410" ||     findID == "8810" ||     findID == "8411" ||     findID == "8811" ||
                findID == "iP-8411" ||  findID == "iP-8811")
            {
                isFind = false;
            }

            return isFind;
        }

        #region Load signle IO ,support DCON and MODBUS Protocol
        /// <summary>
        /// Fills a CIO with what the module reports about itself and returns false as soon as a
        /// required query fails. The module INI is always loaded first, by io.module.Aliases.
        /// Offline CIOs skip every query and go straight to the version-support step and, for
        /// non-zero module types, the channel and protocol steps. A DCON module whose ID contains
        /// ET, USB or RU, or starts with 84, 88 or 8K, returns true right after the firmware read
        /// and skips every later step.
        /// </summary>
        public static bool LoadIOBasicInfo(ref CIO io)
        {
            Int16 firmwareStatus = -1, cfgStatus = -1;
            string firmwareInfo = string.Empty;
            string configInfo = string.Empty;
            string resultID = string.Empty;
            CmdDebug TempDebugCmd;
            UInt16 hVer = 0;
            Int16 ret = 0;
            byte TT = 0, CC = 0, FF = 0;
            byte rawID = 0;
            byte supportedProtocol = 0;

            io.hasModuleINI = Document.LoadModuleINI(io.module.Aliases, ref io);
            if (!io.isOffline)
            {
                #region Check Firmware Version, Set in structure
                // Module type 0 skips the firmware read. Any other type must answer with at least
                // three characters or the method fails. hVersion stores the parsed number; for
                // example, 1.2A becomes 0x012A.
                if (io.module.moduleType != 0)//8K and 87K have
                {
                    firmwareStatus = Protocol.GetFirmware(io, ref firmwareInfo);
                    if (firmwareStatus == 0 && firmwareInfo.Length > 2)
                    {
                        io.module.Firmware = firmwareInfo;
                        io.module.hVersion = Utility.ToFirmware(firmwareInfo);
                        hVer = (UInt16)Utility.ToFirmware(io.module.Firmware);
                    }
                    else
                        return false;
                }
                #endregion
                #region Check TT ,FF,CC
                if (io.useProtocol < 1)
                {
                    if (io.module.ID.IndexOf("ET") >= 0 || io.module.ID.IndexOf("USB") >= 0 || io.module.ID.IndexOf("RU") >= 0 ||
                        io.module.ID.Substring(0, 2) == "84" || io.module.ID.Substring(0, 2) == "88" || io.module.ID.Substring(0, 2) == "8K")
                        return true;
                    TempDebugCmd = new CmdDebug("GetConfig");
                    // Only TT and FF from this reply are copied into io, and a failed config read
                    // makes the whole method fail.
                    cfgStatus = Protocol.GetModuleConfig(io, ref TempDebugCmd, ref TT, ref CC, ref FF);
                    if (cfgStatus == 0)
                    {
                        io.TT = TT;
                        io.FF = FF;
                    }
                    else
                        return false;

                    // Protocol support is queried only for module type -1 and only when the ID is
                    // not DCON-only. A failed query leaves supportedProtocol at 0 instead of
                    // making the method fail.
                    if (io.module.moduleType == -1)
                    {
                        if (CheckDCONOnly(io.module.Aliases))
                        {
                            io.dconOnly = true;
                            io.supportedProtocol = 0;
                        }
                        else
                        {
                            io.dconOnly = false;
                            rawID = 0;
                            supportedProtocol = 0;
                            TempDebugCmd = new CmdDebug("");
                            ret = Protocol.GetModuleProtocol(io, ref TempDebugCmd, ref rawID, ref supportedProtocol);
                            if (ret == 0)
                                io.supportedProtocol = (short)supportedProtocol;
                            else
                                io.supportedProtocol = 0;
                        }
                    }
                }
                else
                {
                    TempDebugCmd = new CmdDebug("");
                    byte eepSet_Baudrate=0, eepSet_Parity=0;
                    rawID = 0;
                    supportedProtocol = 0;                    

                    // Modbus path: the module's stored protocol ID and supported-protocol value
                    // must be readable, or the method fails. The baud and parity values are read
                    // into locals only.
                    ret = Protocol.GetCommunicationPara(io, ref TempDebugCmd, ref eepSet_Baudrate, ref eepSet_Parity, ref rawID, ref supportedProtocol);

                    if (ret == 0)
                    {
                        io.supportedProtocol = (short)supportedProtocol;
                        io.eepSet_Protocol = (short)rawID;
                    }
                    else
                        return false;

                    //With 8iPN's RTU modules, TT is not fixed but rather a value
                    //that can be assigned by 8iPN . 
                    //Therefore, we read CMDID_MODULE_TYPECODE to the TT value.
                    UInt16 mAddr = 0;
                    UInt16 iSize = 0;
                    TempDebugCmd = new CmdDebug("GetModuleTypeCode");
                    TempDebugCmd.cmdName = "MODULE_TYPECODE";
                    TempDebugCmd.cmdType = 10;//Module Command
                    // The type code is read only when all three hold: the Modbus table lists
                    // MODULE_TYPECODE, multiTypeCode is false, and the module has any aiCh, aoCh,
                    // cfCh or pwmCh channel. A failed read keeps the earlier TT.
                    if (ModbusTable.GetModbus(io, TempDebugCmd, ref mAddr, ref iSize))
                    {
                        //For Generic Module, 7022/7060 the TT is nont fixed, need to read from 8iPN
                        if (!io.multiTypeCode && ( io.module.aiCh > 0 ||
                                                   io.module.aoCh > 0 ||
                                                   io.module.cfCh > 0 ||
                                                   io.module.pwmCh > 0) )
                        {
                            TempDebugCmd = new CmdDebug("GetModuleTypeCode");
                            ret = Protocol.GetModuleTypeCode(io, ref TempDebugCmd, ref TT);
                            if (ret == 0)
                            {
                                io.TT = TT;
                            }
                        }
                    }
                    

                }
                #endregion
            }

            // Runs for live and offline CIOs alike, after any values the module reported have been
            // stored.
            ParamenterSupport.CheckVersionSupport(ref io);

            if (io.module.moduleType != 0)//8k and 87K haved
            {
                #region Set corrent channel with 17Z single ended or differential
                // IDs containing 7017D or 7017Z set their channel count from the input mode the
                // module reports. Mode 0 gives 10 channels for 17Z or 8 otherwise, and any other
                // mode gives 20 or 16. A failed query leaves aiCh unchanged.
                if (io.module.ID.IndexOf("7017D") >= 0 || io.module.ID.IndexOf("7017Z") >= 0)
                {
                    Int16 statusSingle = -1;
                    byte singleMode = 0;
                    TempDebugCmd = new CmdDebug("GetSingleMode");
                    statusSingle = AIProtocol.Get17ZSingleEnded(io, ref TempDebugCmd, ref singleMode);
                    if (statusSingle == 0)
                    {
                        if (singleMode == 0)
                        {
                            if (io.module.ID.IndexOf("17Z") >= 0)
                                io.module.aiCh = 10;
                            else
                                io.module.aiCh = 8;
                        }
                        else
                        {
                            if (io.module.ID.IndexOf("17Z") >= 0)
                                io.module.aiCh = 20;
                            else
                                io.module.aiCh = 16;
                        }
                    }
                }
                #endregion

                io.CheckProtocolSupport(ref io, false);
            }
            return true;
        }
        #endregion

        /// <summary>
        /// Removes the first plugin whose CIO matches on ID, protocol, address, checksum, parity,
        /// data bits, stop bits and offline flag, and returns whether anything was removed. Unlike
        /// the duplicate check in LoadIO, port and baud are not compared, so equal settings on
        /// another port also match.
        /// </summary>
        public static bool RemovePlugIn(CIO io)
        {
            bool hadRemoved = false;
            int idx = 0;

            if (io.isOffline)
            {
                foreach (IPlugin obj in off_objList)
                {
                    CIO tempIO = obj.GetIO();
                    if (tempIO.module.ID == io.module.ID &&
                        tempIO.useProtocol == io.useProtocol &&
                        tempIO.netAddress == io.netAddress &&
                        tempIO.useChecksum == io.useChecksum &&
                        tempIO.useParity == io.useParity &&
                        tempIO.useDataBit == io.useDataBit &&
                        tempIO.useStopBit == io.useStopBit &&
                        tempIO.isOffline == io.isOffline)
                    {
                        hadRemoved = true;
                        // The break that follows RemoveAt keeps the enumerator from advancing over
                        // the changed list. idx tracks the position because foreach provides none.
                        off_objList.RemoveAt(idx);
                        break;
                    }
                    idx++;
                }
            }
            else
            {
                foreach (IPlugin obj in objList)
                {
                    CIO tempIO = obj.GetIO();
                    if (tempIO.module.ID == io.module.ID &&
                        tempIO.useProtocol == io.useProtocol &&
                        tempIO.netAddress == io.netAddress &&
                        tempIO.useChecksum == io.useChecksum &&
                        tempIO.useParity == io.useParity &&
                        tempIO.useDataBit == io.useDataBit &&
                        tempIO.useStopBit == io.useStopBit &&
                        tempIO.isOffline == io.isOffline)
                    {
                        hadRemoved = true;
                        objList.RemoveAt(idx);
                        break;
                    }
                    idx++;
                }

                // Emptying the live list ends any search; removing an offline plugin never changes
                // SearchRun.
                if (objList.Count == 0)
                {
                    SearchRun = false;
                }
            }
            return hadRemoved;
        }

        /// <summary>
        /// Copies the float's IEEE 754 bits into an unsigned integer without numeric conversion;
        /// for example, 1.0f gives 0x3F800000. Hex2Float reverses this.
        /// </summary>
        public static UInt32 FloatToHex(float fVal)
        {
            UInt32[] buf = new uint[1];
            Buffer.BlockCopy(new float[1] { fVal }, 0, buf, 0, 4);

            return buf[0];
        }

        #region open/close backplane com
       
        /// <summary>
        /// Chooses the backplane port from OSPlatform and writes it back through ref. Platform 1
        /// uses port 0, platforms 2, 3 and 4 use port 1, and any other platform keeps the port the
        /// caller passed in. uart_Open returning 0 counts as success; anything else raises an event
        /// and returns false.
        /// </summary>
        public static bool OpenBackPlaneCom(ref short port)
        {
            Int16 result = 0;
            if (OSPlatform == 1) //EBD-1000B
                port = 0;
            else if (OSPlatform == 2 || OSPlatform == 3 || OSPlatform == 4)//8000 and 9000
                port = 1;

            if (IOAPI.uart_Open(port) == 0)
            {
                return true;
            }
            else
            {
                EventCenter.Raise("Can not open Backplane Comport " + port.ToString(), "Exception at OpenBackPlaneCom");
                return false;
            }
        }
        #endregion

        #region Temperature Convert
        /// <summary>
        /// 0.5555556 is 5/9, so 212 °F gives 180 × 5/9 = 100 °C.
        /// </summary>
        public static float FToC(float FTemperature)
        {
            return (FTemperature - 32f) * 0.5555556f;
        }

        /// <summary>
        /// Inverse of FToC: 100 °C gives 100 × 1.8 + 32 = 212 °F.
        /// </summary>
        public static float CToF(float CTemperature)
        {
            return CTemperature * 1.8f + 32f;
        }
        #endregion

        /// <summary>
        /// Clears the search trace, switches the backplane to slot and asks the module there for
        /// its name. For an ID of four or more characters, it loads the module's basic info and
        /// returns the ID, whatever LoadIOBasicInfo returns. Any other result gives an empty
        /// string.
        /// </summary>
        public static string SearchBackPlane(Int16 slot, ref CIO io)
        {
            ResetSearchTrace();

            Int16 status = 0;

            Platform.ChangeToSlot((byte)slot);

            status = Protocol.GetModuleName((int)slot, ref io);

            if (status == 0)
            {
                string someID = io.module.ID;
                if (someID != string.Empty && someID.Length >= 4)
                {
                        LoadIOBasicInfo(ref io);
                        return someID;
                }
                return string.Empty;
            }
            return string.Empty;
        }

        /// <summary>
        /// Uses the same platform rule as OpenBackPlaneCom but starts from 0, so platforms outside
        /// 1 to 4 close port 0.
        /// </summary>
        public static void CloseBackPlaneCom()
        {
            Int16 port = 0;
            if (OSPlatform == 1) //EBD-1000
                port = 0;
            else if (OSPlatform == 2 || OSPlatform == 3 || OSPlatform == 4)//8000 and 9000
                port = 1;

            IOAPI.uart_Close(port);
        }

        /// <summary>
        /// Broadcasts a discovery message to UDP port 57188 from a socket on udpClient.IP port
        /// 54321, then polls for replies 100 times, reporting progress s from 0 to 99. A poll with
        /// no reply sleeps 20 ms, so a silent network takes about 2 seconds. Once SearchRun is
        /// cleared, polling stops but progress is still reported up to 99. Each valid reply becomes
        /// a new CIO passed to EventCenter.FindIO.
        /// </summary>
        public static void UDPSearch()
        {
            int udpfd = 0;
            SearchRun = true;

            udpfd = udpNet.UdpSearch.CreateUDPSocket(udpClient.IP, 54321);
                
            //Port:57188 = 0xDF44
            string message = string.Format("LANNOTRA7188E,00\r");
            int result = udpNet.UdpSearch.SendUdpBroadcast(udpfd, message, message.Length, 0xDF44);
            // A send result of 0 or less is reported with its code, and no replies are read.
            if (result > 0)
            {
                byte[] acceptData = new byte[1460];

                for (int s = 0; s < 100; s++)
                {
                    
                    EventCenter.UDPSearchProgess(s);
                    if (SearchRun)
                    {
                        result = udpNet.UdpSearch.CheckUdpSearchReply(udpfd, acceptData);
                        if (result > 0)
                        {
                            // Only the text before the first carriage return is parsed.
                            string strData = Protocol.AscArr2Str(acceptData);
                            string[] splitData = strData.Split('\r');
                            if (splitData.Length >= 1)
                            {
                                strData = splitData[0];
                            }
                            
                            if (Debug)
                            {
                                Document.TLog("UDPSearch", strData);
                            }
                            // Each reply starts from a new CIO on interface 1 with no slot, so
                            // fields from one reply never carry into the next.
                            CIO io = new CIO();
                            if (Debug)
                                io.ifDebug = 1;
                            else
                                io.ifDebug = 0;
                            io.useInterface = 1;
                            io.slotLocate = -1;
                            
                            string[] splitArr = strData.Split(',');
                            bool valid = false;

                            //receive data likes --->DCS=11,NAME=I-87019Z-G,ALIAS=I-87019Z-G,MBID=0,IP=203.0.113.88,
                            //                      MASK=255.255.254.0,GATEWAY=203.0.113.2,MAC=00:00:00:00:00:01,
                            //                      VER=1.1.B9[3F00],MPORT=502,NTPU=203.0.113.95,TIMEZONE=+08:00,
                            //                      COM1=115200[8N1:rs-232],COM2=115200[8N1:rs-485],DS=I-87019Z-G[1.1.B9],
                            if (splitArr.Length > 10)
                            {
                                #region Parse udp data
                                // Replies with 10 or fewer comma-separated fields are dropped.
                                // Fields are handled in order, so keys that come after NAME
                                // override the defaults NAME sets; in the sample reply above, MBID
                                // and MPORT replace address 1 and port 502.
                                for (int x = 0; x < splitArr.Length; x++)
                                {
                                    string[] splitTemp = splitArr[x].Split('=');
                                    if (splitTemp.Length == 2)
                                    {
                                        switch (splitTemp[0])
                                        {
                                            case "NAME":
                                                // NAME is accepted only when a module INI exists for
                                                // it; it then sets address 1, TCP port 502 and
                                                // protocol 2 as defaults. Fields without exactly one
                                                // '=' are skipped.
                                                if (Document.LoadModuleINI(splitTemp[1], ref io))
                                                {
                                                    io.netAddress = 1;
                                                    io.tcpPort = 502;
                                                    io.useProtocol = 2;
                                                    io.module.ID = splitTemp[1];
                                                valid = true;
                                                }
                                                break;
                                            case "ALIAS":
                                                io.module.Aliases = splitTemp[1];
                                                break;
                                            case "DHCP":
                                                break;
                                            case "IP":
                                                io.IP = splitTemp[1];
                                                break;
                                            case "MASK":
                                                io.Mask = splitTemp[1];
                                                break;
                                            case "GATEWAY":
                                                io.Gateway = splitTemp[1];
                                                break;
                                            case "MAC":
                                                io.MAC = splitTemp[1];
                                                break;
                                            case "VER":
                                                // Keeps only the text before '[', so 1.1.B9[3F00]
                                                // gives 1.1.B9.
                                                string[] vStr = splitTemp[1].Split('[');
                                                io.module.Firmware = vStr[0];
                                                break;
                                            case "MPORT":
                                                // MPORT and MBID must be decimal numbers that fit
                                                // Int16; otherwise Convert throws out of UDPSearch,
                                                // which has no catch.
                                                io.tcpPort = Convert.ToInt16(splitTemp[1]);
                                                io.useProtocol = 2;
                                                break;
                                            case "MBID":
                                                io.netAddress = Convert.ToInt16(splitTemp[1]);
                                                break;
                                        }
                                        // If NAME had no INI, parsing of this reply stops at once
                                        // and the reply is never reported.
                                        if (!valid && splitTemp[0] == "NAME")
                                        {
                                            break;
                                        }
                                    }
                                }
                                // valid can only become true in the NAME case, so a reply without
                                // NAME is never reported.
                                if (valid)
                                    EventCenter.FindIO(io);
                                #endregion
                            }
                        }
                        else
                        {
                            System.Threading.Thread.Sleep(20);
                        }
                    }
                }
            }
            else
            {
                EventCenter.Raise("UDP Search ", "Failed error code  " + result.ToString());
            }

            udpNet.UdpSearch.CloseUDPSocket(udpfd);
        }

        #region Stop UDP Search Thred (same as StopSearch)
        /// <summary>
        /// Has the same effect as StopSearch; a running UDPSearch notices it on its next poll.
        /// </summary>
        public static void StopUDPSearch()
        {
            SearchRun = false;
        }
        #endregion

        public static void StopSearch()
        {
            SearchRun = false;
        }
        /// <summary>
        /// Clears SearchRun and closes ServicePort, the port stored by the last OpenCom call.
        /// Exceptions are only written to the console.
        /// </summary>
        public static void CloseCom(int port)
        {
            try
            {
                SearchRun = false;
                IOAPI.uart_Close(ServicePort);
            }
            catch (Exception ex)
            {
                Console.WriteLine("CloseCom exception " + ex.ToString());
            }
        }
        /// <summary>
        /// ServicePort is updated before the open is tried, so even a failed open changes which
        /// port CloseCom closes. On success the method waits 100 ms before returning true.
        /// </summary>
        public static bool OpenCom(int port)
        {
            ServicePort = (short)port;
            try
            {
                if (IOAPI.uart_Open(ServicePort) == 0)
                {
                    PortOpen = true;
                    System.Threading.Thread.Sleep(100);
                    return true;
                }
                else
                {
                    PortOpen = false;
                    return false;
                }
            }
            catch (Exception ex)
            {
                EventCenter.Raise(ex.Message, "Can not open Backplane Comport " + port.ToString());
                return false;
            }
        }

        /// <summary>
        /// Checks that the module answering at default settings (address 0, DCON, no checksum, 8
        /// data bits, no parity, 1 stop bit) is the expected one, copies its firmware into tempIO,
        /// then sends two % configuration commands. errCode reports the outcome: 0 for success, -1
        /// for no name or config reply, -2 when the first configuration write fails, -3 for an
        /// exception, and -4 when a different module answered.
        /// </summary>
        public static bool SearchINITIO(CIO tempIO, ref string resultID, ref Int32 errCode)
        {
            CIO io = new CIO();
            Int16 statusID = 0;
            errCode = 0;
            bool searchOK = false;

            try
            {
                io.quit = false;
                io.useDataBit = 8;
                io.module.moduleType = -1;
                io.useParity = 0;
                io.useStopBit = 1;
                io.useChecksum = 0;
                io.useProtocol = 0;
                io.slotLocate = -1;
                io.useTimeout = 300;
                io.usePort = tempIO.usePort;
                // Baud index 10 is used for IDs starting with 87 or containing ZT, and index 6 for
                // all others; convertIOFromSearchInfo maps these indices to 115200 and 9600.
                if (tempIO.module.ID.Substring(0, 2) == "87" || tempIO.module.ID.IndexOf("ZT") >= 0)
                {
                    io.useBaudrate = 10;
                }
                else
                {
                    io.useBaudrate = 6;  
                }

                io.netAddress = 0;
                io.isOffline = false;

                CmdDebug TemDBG = new CmdDebug("GetModuleName");
                string hexString = string.Empty;
                string firmwareVersion = string.Empty;

                statusID = Protocol.GetModuleName(io, ref resultID);

                if (statusID == 0)
                {
                    string expectedID = tempIO.module.ID;
                    // The two RMS IDs lose their last character before the comparison, so the
                    // module is expected to answer with the shorter name.
                    if (tempIO.module.ID == "7017RMS" || tempIO.module.ID == "87017RMS")
                    {
                        expectedID = tempIO.module.ID.Substring(0, tempIO.module.ID.Length - 1);
                    }
                    else
                    {
                        expectedID = tempIO.module.ID;
                    }
                    // A reply from a different module stops here with -4, before any configuration
                    // is sent.
                    if (expectedID != resultID)
                    {
                        errCode = -4;
                        return false;
                    }
                    Protocol.GetFirmware(io, ref firmwareVersion);
                    tempIO.module.Firmware = firmwareVersion;
                    tempIO.module.hVersion = Utility.ToFirmware(firmwareVersion);
                    io.useProtocol = 0;//Always DCON to get Config or TT/CC/FF and Protocol status

                    Int16 configStatus = 0;
                    Int16 protocolStatus = 0;
                    string configInfo = string.Empty;
                    TemDBG = new CmdDebug("GetModuleConfig");
                    byte TT = 0;
                    byte CC = 0;
                    byte FF = 0;
                    byte address = 0;
                    byte newCC = 0;
                    TemDBG = new CmdDebug("GetModuleProtocol");
                    TemDBG.cmdType = 100;
                    // The $00P reply is used only to set tempIO.supportedProtocol to -1 on
                    // failure; a success leaves that value untouched.
                    statusID = IOAPI.doDCONCmd(io, TemDBG, ref configStatus, "$00P", ref configInfo, ref protocolStatus);
                    if (statusID != 0)
                        tempIO.supportedProtocol = -1;

                    // configInfo must hold at least nine characters, or Substring throws into the
                    // catch and errCode becomes -3.
                    Int16 replyStatus = IOAPI.doDCONCmd(io, TemDBG, ref configStatus, "$002", ref configInfo, ref protocolStatus);
                    if (replyStatus == 0)
                    {
                        // After the first character, the reply is read as fixed hex pairs:
                        // address, TT, CC and FF. For characters 01400600, this gives address
                        // 0x01, TT 0x40, CC 0x06 and FF 0x00.
                        address = Convert.ToByte(configInfo.Substring(1, 2), 16);
                        TT = Convert.ToByte(configInfo.Substring(3, 2), 16);
                        CC = Convert.ToByte(configInfo.Substring(5, 2), 16);
                        FF = Convert.ToByte(configInfo.Substring(7, 2), 16);
                        // newCC is derived from CC. A low nibble of 0x0A gives 9, a low nibble of
                        // 0x03 gives 6, and any other value gives CC + 1, so 0x06 becomes 0x07. A
                        // CC of 0xFF wraps to 0x00 in the byte cast.
                        if ((CC & 0x0F) == 0x0A)
                        {
                            newCC = 9;
                        }
                        else if ((CC & 0x0F) == 0x03)
                        {
                            newCC = 6;
                        }
                        else
                        {
                            newCC = (byte)(CC + 1);
                        }

                        TemDBG = new CmdDebug("MODULE_CONFIG");
                        // The command is % followed by address 00, then the read address, TT, new
                        // CC and FF as two hex digits each. For example, address 1, TT 0x40, CC 7
                        // and FF 0 give %0001400700.
                        string cmd = string.Format(@"%00{0:X2}{1:X2}{2:X2}{3:X2}", address, TT, newCC, FF);

                        Int16 sta = IOAPI.doDCONCmd(io, TemDBG, ref configStatus, cmd, ref configInfo, ref protocolStatus);
                        if (sta == 0)
                        {
                            // Once the first write succeeds, a second command sends tempIO's own
                            // address, TT, CC and FF. Its reply does not affect the result, and
                            // success is reported either way.
                            CC = (byte)tempIO.CC;
                            cmd = string.Format(@"%00{0:X2}{1:X2}{2:X2}{3:X2}", tempIO.netAddress, tempIO.TT, CC, tempIO.FF);
                            IOAPI.doDCONCmd(io, TemDBG, ref configStatus, cmd, ref configInfo, ref protocolStatus);

                            searchOK = true;
                            errCode = 0;
                        }
                        else
                        {
                            searchOK = false;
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
                    searchOK = false;
                }
                // Reached after a success, a failed configuration write or a failed name read, but
                // not after the early returns.
                tempIO.isOffline = true;
            }
            catch (Exception)
            {
                errCode = -3;
                return false;
            }
            return searchOK;
        }

        /// <summary>
        /// Puts tempIO into default framing (address 0, 8N1, no checksum, live) and sets the
        /// response delay to 0 with a 1000 ms timeout. Modules with DI or DO channels but no AI, AO
        /// or cf channels are also sent ~00D00 at that timeout. The rename then runs with a 100 ms
        /// timeout, and its result is returned. These settings stay changed on tempIO after return;
        /// only the exception path restores netAddress and sets errCode to -3.
        /// </summary>
        public static bool ReNameINIT(CIO tempIO, string newID, ref Int32 errCode)
        {
            Int16 statusName = 0;
            errCode = 0;
            Int16 tempNetAddr = tempIO.netAddress;
            int b = tempIO.useBaudrate;
            Int16 p = tempIO.useParity;
            Int16 d = tempIO.useDataBit;
            Int16 s = tempIO.useStopBit;
            Int16 c = tempIO.useChecksum;
            bool isOKName = false;

            try
            {
                tempIO.quit = false;
                tempIO.useDataBit = 8;
                tempIO.useParity = 0;
                tempIO.useStopBit = 1;
                tempIO.useChecksum = 0;
                tempIO.netAddress = 0;
                tempIO.isOffline = false;

                CmdDebug TempDBG = new CmdDebug("ReName");
                string hexStr = string.Empty;
                string resultStr = string.Empty;

                tempIO.useTimeout = 1000;
                Protocol.SetResponseDelayTime(tempIO, ref TempDBG, 0);
                if ((tempIO.module.diCh > 0 || tempIO.module.doCh > 0) &&
                    (tempIO.module.aiCh == 0 && tempIO.module.aoCh == 0 && tempIO.module.cfCh == 0))
                {
                    Int16 ret = 0;
                    Int16 retStatus = 0;
                    string dcmd = string.Empty;
                    string resdcmd = string.Empty;
                    dcmd = string.Format("~{0:X2}D00", tempIO.netAddress);
                    statusName = IOAPI.doDCONCmd(tempIO, TempDBG, ref ret, dcmd, ref resdcmd, ref retStatus);
                }
                tempIO.useTimeout = 100;
                isOKName = Protocol.ReName(tempIO, newID);



            }
            catch (Exception)
            {
                errCode = -3;
                tempIO.netAddress = tempNetAddr;
                return false;
            }
            return isOKName;
        }

        /// <summary>
        /// Writes a CSV report in the application folder for each module INI under system\module,
        /// covering DCON when protocol is below 1 and Modbus otherwise. Each row is the module ID
        /// followed by V or X per column, marking whether a command-list file exists and whether it
        /// loads. The file is named dcon_SupportList.csv or modbus_SupportList.csv and is
        /// overwritten on every run. With no INI files, it holds only the header.
        /// </summary>
        public static void UpdateSupportIO(int protocol)
        {
            string modulePath = Platform.GetAppPath() + "\\system\\module\\";
            string rtuPath = Platform.GetAppPath() + "\\";
            string codeListPath = Platform.GetAppPath() + "\\";
            string dconOfflinePath = Platform.GetAppPath() + "\\" + "dcon\\offCmdList\\";
            string outPath = Platform.GetAppPath() + "\\";
            string fileExt = string.Empty;

            if (protocol < 1)
            {
                codeListPath += "dcon\\codeList\\";
                fileExt = "dcon_";
            }
            else
            {
                rtuPath += "modbus\\table_cmdlist\\";
                codeListPath += "modbus\\codeList\\";
                fileExt = "modbus_";
            }

            List<string> fNameList = new List<string>();
            List<string> fNameList_2 = new List<string>();
            List<string> tmpList = new List<string>();
            List<string> outList = new List<string>();

            fNameList = FileUtil.FileNameList(modulePath);
            fNameList_2 = FileUtil.FileNameList(rtuPath);
            bool loadOK = false;
            string moduleName = string.Empty;
            string writeInfo = string.Empty;
            

            if (protocol > 0)
            {
                outList.Add("Module ID, RTU_CMDList file , RTU CmdList table , RTU Addr file, RTU Addr Table");
            }
            else
            {
                outList.Add("Module ID, DCON_CMDList file , DCON CmdList table, DCON Offline file, DCON Offline table");
            }

            if (fNameList.Count > 0)
            {
                foreach (string fName in fNameList)
                {
                    string[] nameArr = fName.Split('.');
                    // Only names with exactly one dot and an ini extension count, so a name like
                    // a.b.ini is skipped.
                    if (nameArr.Length == 2 && nameArr[1].ToLower() == "ini")
                    {
                        moduleName = nameArr[0];
                        CIO io = new CIO();
                        io.module.ID = moduleName;
                        writeInfo = moduleName + ",";


                        string preStr = moduleName.Substring(0, 2);
                        // IDs with any of these two-character prefixes get no row at all. Every ID
                        // needs at least two characters for the Substring call.
                        if (preStr != "80" && preStr != "90" && preStr != "ET" && preStr != "iP" && preStr != "84" && preStr != "88" &&
                            preStr != "8K" && preStr != "81" && preStr != "91" && preStr != "WD" && preStr != "US" && preStr != "RU" && preStr != "PD")
                        {
                            if (protocol > 0)
                            {
                                // In the Modbus report, 87 and 97 modules also get no row. The
                                // loader tried depends on the ID prefix: one loader for 70 and
                                // GPS, another for the listed prefixes, and the sensor loader for
                                // all the rest.
                                if (moduleName.Substring(0, 2) != "87" && moduleName.Substring(0, 2) != "97")
                                {
                                    string fNameTemp = moduleName + "_RTUCmdList.ini";
                                    if (FileUtil.IsFileExist(codeListPath + fNameTemp))
                                    {
                                        writeInfo += "V,";
                                    }
                                    else
                                    {
                                        writeInfo += "X,";
                                    }
                                    loadOK = false;
                                    bool chgIO = false;
                                    if (io.module.ID.Substring(0, 2) == "70" || io.module.ID.Substring(0, 3) == "GPS")
                                        loadOK = ModCmdList.Load7K_RTUList(ref io, chgIO);
                                    else if (io.module.ID.Substring(0, 1) == "t" || io.module.ID.Substring(0, 2) == "XV" || io.module.ID.Substring(0, 1) == "Z" || io.module.ID.Substring(0, 2) == "20" || io.module.ID.Substring(0, 2) == "60" || io.module.ID.Substring(0, 3) == "DDC" || io.module.ID.Substring(0, 1) == "M")
                                        loadOK = ModCmdList.Load_tM_75_8K_ZT_6K_2K_RTUList(ref io, chgIO);
                                    else
                                        loadOK = ModCmdList.Load_Sensor_RTUList(ref io, chgIO);

                                    if (loadOK)
                                    {
                                        writeInfo += "V,";
                                    }
                                    else
                                    {
                                        writeInfo += "X,";
                                    }

                                    //Check Code Table
                                    fNameTemp = moduleName + "_ModCode.txt";
                                    if (FileUtil.IsFileExist(rtuPath + fNameTemp))
                                    {
                                        writeInfo += "V,";
                                    }
                                    else
                                    {
                                        writeInfo += "X,";
                                    }

                                    UInt16 mAddr = 0;
                                    UInt16 iSize = 0;
                                    CmdDebug TempDebugCmd = new CmdDebug("MODULE_NAME");
                                    TempDebugCmd.cmdType = 10;//Module Command
                                    // The last column is V when the loaded Modbus table has a
                                    // MODULE_NAME entry.
                                    if (ModbusTable.GetModbus(io, TempDebugCmd, ref mAddr, ref iSize))
                                    {
                                        writeInfo += "V,";
                                    }
                                    else
                                    {
                                        writeInfo += "X,";
                                    }

                                    outList.Add(writeInfo);
                                }
                            }
                            else
                            {
                                //DCON Cmd List File
                                string fNameTemp = moduleName + "_DCONCmdList.ini";
                                // DCON columns, in order: command-list file present, command list
                                // loads, offline file present, offline list loads.
                                if (FileUtil.IsFileExist(codeListPath + fNameTemp))
                                {
                                    writeInfo += "V,";
                                }
                                else
                                {
                                    writeInfo += "X,";
                                }

                                if (DCONDatabase.LoadDCONCmd(ref io, false))
                                {
                                    writeInfo += "V,";
                                }
                                else
                                {
                                    writeInfo += "X,";
                                }

                                //DCON Offline File
                                fNameTemp = moduleName + "_DCONOffCmdList.ini";
                                if (FileUtil.IsFileExist(dconOfflinePath + fNameTemp))
                                {
                                    writeInfo += "V,";
                                }
                                else
                                {
                                    writeInfo += "X,";
                                }

                                if (OfflineCmdList.LoadOfflineCmd(ref io, false))
                                {
                                    writeInfo += "V,";
                                }
                                else
                                {
                                    writeInfo += "X,";
                                }
                                outList.Add(writeInfo);
                            }
                        }
                    }
                }
            }

            StreamWriter sw = new StreamWriter(outPath + fileExt + "SupportList.csv", false, Encoding.Default);
            if (outList.Count > 0)
            {
                foreach (string temp in outList)
                {
                    sw.WriteLine(temp);
                }
            }
            sw.Flush();
            sw.Close();
        }

        /// <summary>
        /// Clears all 256 entries. baud gets 11 slots to match baud indices 0 to 10, and protocol
        /// gets 4 slots for indices 0 to 3.
        /// </summary>
        private static void ResetSearchTrace()
        {
            for (int x = 0; x < 256; x++)
            {
                checkSearch[x].baud = new short[11];
                checkSearch[x].protocol = new short[4];
                checkSearch[x].n81 = false;
                checkSearch[x].e81 = false;
                checkSearch[x].o81 = false;
                checkSearch[x].n82 = false;
                checkSearch[x].checkEnable = false;
                checkSearch[x].checksmDisable = false;
            }
        }
        #region Compare Functions        
        /// <summary>
        /// Parses a float after making its decimal mark match Var.provider. With a '.' provider,
        /// 1,5 becomes 1.5; with a ',' provider, 1.5 becomes 1,5. An empty string gives 0, and
        /// other non-numbers throw from Convert.ToSingle. Every comma or dot is swapped, so grouped
        /// input such as 1,234.5 is not accepted.
        /// </summary>
        public static float Str2Float(string fStr)
        {
            float fVal = 0.00f;
            string tempStr = string.Empty;
            if (fStr != "")
            {
                if (Var.provider.NumberDecimalSeparator == ".")
                {

                    if (fStr.IndexOf(",") >= 0)
                        tempStr = fStr.Replace(',', '.');
                    else
                        tempStr = fStr;
                    fVal = Convert.ToSingle(tempStr, Var.provider);
                }
                else
                {
                    if (fStr.IndexOf(".") >= 0)
                        tempStr = fStr.Replace('.', ',');
                    else
                        tempStr = fStr;
                    fVal = Convert.ToSingle(tempStr, Var.provider);
                }
            }
            return fVal;
        }

        /// <summary>
        /// decimal_point sets the digits after the point, and Numpoint picks one of four patterns
        /// with growing integer padding. For example, 3.14159 with Numpoint 2 and decimal_point 2
        /// gives 03.14. decimal_point 0 always gives five integer digits and a trailing point, so
        /// 42 gives 00042. A Numpoint outside 1 to 4, or a decimal_point outside 0 to 4, gives an
        /// empty string.
        /// </summary>
        public static string Float2Str(float fv, int Numpoint, int decimal_point)
        {
            string return_value = string.Empty;
            switch (decimal_point)
            {
                case 0:
                    return_value = String.Format("{0:00000}.", fv);
                    break;
                case 1:
                    if (Numpoint == 1)
                        return_value = String.Format("{0:0.0}", fv);
                    else if (Numpoint == 2)
                        return_value = String.Format("{0:00.0}", fv);
                    else if (Numpoint == 3)
                        return_value = String.Format("{0:000.0}", fv);
                    else if (Numpoint == 4)
                        return_value = String.Format("{0:0000.0}", fv);
                    break;
                case 2:
                    if (Numpoint == 1)
                        return_value = String.Format("{0:0.00}", fv);
                    else if (Numpoint == 2)
                        return_value = String.Format("{0:00.00}", fv);
                    else if (Numpoint == 3)
                        return_value = String.Format("{0:000.00}", fv);
                    else if (Numpoint == 4)
                        return_value = String.Format("{0:00000.00}", fv);
                    break;
                case 3:
                    if (Numpoint == 1)
                        return_value = String.Format("{0:0.000}", fv);
                    else if (Numpoint == 2)
                        return_value = String.Format("{0:00.000}", fv);
                    else if (Numpoint == 3)
                        return_value = String.Format("{0:000.000}", fv);
                    else if (Numpoint == 4)
                        return_value = String.Format("{0:0000.000}", fv);
                    break;
                case 4:
                    if (Numpoint == 1)
                        return_value = String.Format("{0:0.0000}", fv);
                    else if (Numpoint == 2)
                        return_value = String.Format("{0:00.0000}", fv);
                    else if (Numpoint == 3)
                        return_value = String.Format("{0:0000.0000}", fv);
                    else if (Numpoint == 4)
                        return_value = String.Format("{0:00000.0000}", fv);
                    break;
            }
            // Culture commas become points, so the result always uses '.' whatever the current
            // culture.
            if (return_value.IndexOf(",") >= 0)
                return return_value.Replace(',', '.');
            else
                return return_value;
        }

        /// <summary>
        /// Coarser than Float2Str. Numpoint 1 gives one integer digit; any other Numpoint gives a
        /// fixed pattern with four, three or two integer digits for 1, 2 or 3 decimals.
        /// decimal_point 4 always uses the 0.0000 form, and any other decimal count gives an empty
        /// string.
        /// </summary>
        public static string Double2Str(Double fv, int Numpoint, int decimal_point)
        {
            string return_value = string.Empty;
            switch (decimal_point)
            {
                case 0:
                    return_value = String.Format("{0:00000}.", fv);
                    break;
                case 1:
                    if (Numpoint == 1)
                        return_value = String.Format("{0:0.0}", fv);
                    else
                        return_value = String.Format("{0:0000.0}", fv);
                    break;
                case 2:
                    if (Numpoint == 1)
                        return_value = String.Format("{0:0.00}", fv);
                    else
                        return_value = String.Format("{0:000.00}", fv);
                    break;
                case 3:
                    if (Numpoint == 1)
                        return_value = String.Format("{0:0.000}", fv);
                    else
                        return_value = String.Format("{0:00.000}", fv);
                    break;
                case 4:
                    return_value = String.Format("{0:0.0000}", fv);
                    break;
            }
            if (return_value.IndexOf(",") >= 0)
                return return_value.Replace(',', '.');
            else
                return return_value;
        }

        #region Search Function

        /// <summary>
        /// Returns true only when every setting of io has already been confirmed for its address:
        /// baud index, protocol, checksum state and framing. Framing maps to a local index: no
        /// parity with 1 stop bit is 0, no parity with 2 stop bits is 3, odd is 1 and even is 2.
        /// This order differs from parityIndex in convertIOFromSearchInfo. Address, baud index and
        /// protocol must lie within 0-255, 0-10 and 0-3.
        /// </summary>
        private static bool VerifySearch(CIO io)
        {
            Int16 addr = io.netAddress;
            Int16 protocol = io.useProtocol;
            Int16 baudrate = (Int16)io.useBaudrate;
            Int16 checkSum = io.useChecksum;
            Int16 parityIdx = 0;
            if (io.useParity == 0 && io.useStopBit == 1)
                parityIdx = 0;
            else if (io.useParity == 0 && io.useStopBit == 2)
                parityIdx = 3;
            else if (io.useParity == 1)
                parityIdx = 1;
            else if (io.useParity == 2)
                parityIdx = 2;

            if (checkSearch[addr].baud[baudrate] == 0)
                return false;
            else if (checkSearch[addr].protocol[protocol] == 0)
                return false;
            else if (checkSum == 0 && checkSearch[addr].checksmDisable == false)
                return false;
            else if (checkSum == 1 && checkSearch[addr].checkEnable == false)
                return false;
            else if (parityIdx == 0 && checkSearch[addr].n81 == false)
                return false;
            else if (parityIdx == 1 && checkSearch[addr].o81 == false)
                return false;
            else if (parityIdx == 2 && checkSearch[addr].e81 == false)
                return false;
            else if (parityIdx == 3 && checkSearch[addr].n82 == false)
                return false;

            return true;
        }

        /// <summary>
        /// Marks each of io's settings as seen for its address, using the same framing index as
        /// VerifySearch, so a later VerifySearch with the same io returns true. Only this method
        /// sets the flags, and ResetSearchTrace clears them.
        /// </summary>
        private static void ConfirmSearch(CIO io)
        {
            Int16 addr = io.netAddress;
            Int16 protocol = io.useProtocol;
            Int16 baudrate = (Int16)io.useBaudrate;
            Int16 checkSum = io.useChecksum;
            Int16 parityIdx = 0;
            if (io.useParity == 0 && io.useStopBit == 1)
                parityIdx = 0;
            else if (io.useParity == 0 && io.useStopBit == 2)
                parityIdx = 3;
            else if (io.useParity == 1)
                parityIdx = 1;
            else if (io.useParity == 2)
                parityIdx = 2;

            if (checkSearch[addr].baud[baudrate] == 0)
            {
                checkSearch[addr].baud[baudrate] = 1;
            }

            if (checkSearch[addr].protocol[protocol] == 0)
            {
                checkSearch[addr].protocol[protocol] = 1;
            }

            if (checkSum == 0 && checkSearch[addr].checksmDisable == false)
            {
                checkSearch[addr].checksmDisable = true;
            }
            if (checkSum == 1 && checkSearch[addr].checkEnable == false)
            {
                checkSearch[addr].checkEnable = true;
            }

            if (parityIdx == 0 && checkSearch[addr].n81 == false)
            {
                checkSearch[addr].n81 = true;
            }

            if (parityIdx == 1 && checkSearch[addr].o81 == false)
            {
                checkSearch[addr].o81 = true;
            }
            if (parityIdx == 2 && checkSearch[addr].e81 == false)
            {
                checkSearch[addr].e81 = true;
            }
            if (parityIdx == 3 && checkSearch[addr].n82 == false)
            {
                checkSearch[addr].n82 = true;
            }
        }
        #endregion
        #region Data Converter
        /// <summary>
        /// Upper-case hex with Cnt as the minimum number of digits, so Hex(255, 4) gives 00FF and
        /// Hex(255, 0) gives FF. A Cnt outside 0 to 8 gives an empty string. Negative data prints
        /// its 32-bit two's complement, so -1 gives FFFFFFFF.
        /// </summary>
        public static string Hex(int data, int Cnt)
        {
            string ret = string.Empty;
            switch (Cnt)
            {
                case 0:
                    ret = String.Format("{0:X}", data);
                    break;
                case 1:
                    ret = String.Format("{0:X1}", data);
                    break;
                case 2:
                    ret = String.Format("{0:X2}", data);
                    break;
                case 3:
                    ret = String.Format("{0:X3}", data);
                    break;
                case 4:
                    ret = String.Format("{0:X4}", data);
                    break;
                case 5:
                    ret = String.Format("{0:X5}", data);
                    break;
                case 6:
                    ret = String.Format("{0:X6}", data);
                    break;
                case 7:
                    ret = String.Format("{0:X7}", data);
                    break;
                case 8:
                    ret = String.Format("{0:X8}", data);
                    break;
            }
            return ret;
        }

        /// <summary>
        /// Copies the 32 bits into an IEEE 754 float, so 0x3F800000 gives 1.0f.
        /// </summary>
        public static float Hex2Float(UInt32 hex)
        {
            float[] Aval = new float[1];
            Buffer.BlockCopy(new uint[1] { hex }, 0, Aval, 0, 4);

            return Aval[0];
        }

        /// <summary>
        /// True when the first character is one of $, @, #, ~ or %; an empty string throws from
        /// Substring.
        /// </summary>
        public static bool IsDCON(string cmd)
        {
            string result = cmd.Substring(0, 1);
            if (result == "$" || result == "@" || result == "#" || result == "~" || result == "%")
                return true;
            else
                return false;
        }

        /// <summary>
        /// True only for a leading colon; an empty string throws from Substring.
        /// </summary>
        public static bool IsASCII(string cmd)
        {
            string result = cmd.Substring(0, 1);
            if (result == ":")
                return true;
            else
                return false;
        }
        #endregion
        #endregion

        #region Read Module Convert

        /// <summary>
        /// Turns firmware text into a number read as hex. Without '.' or ',' the whole text is hex,
        /// so A3 gives 163. Otherwise the first two parts are major and minor, giving major × 256 +
        /// minor: 1.2A gives 298, and 1.1.B9 gives 257 because parts after the second are ignored.
        /// Empty text gives 0, and any parse failure is logged and gives 0.
        /// </summary>
        public static Int32 ToFirmware(string firm)
        {
            try
            {
                string tempstr = string.Empty;
                if (firm.Length == 0)
                    return 0;

                if (firm.IndexOf(".") < 0 && firm.IndexOf(",") < 0)
                {
                    return Convert.ToInt32(firm, 16);
                }
                else if (firm.IndexOf(".") >= 0)
                {
                    string[] arr = firm.Split('.');
                    return Convert.ToInt32(arr[0], 16) * 256 + Convert.ToInt32(arr[1], 16);
                }
                else
                {
                    string[] arr = firm.Split(',');
                    return Convert.ToInt32(arr[0], 16) * 256 + Convert.ToInt32(arr[1], 16);
                }
            }
            catch (Exception ex)
            {
                Document.TLog("To Firmware Exception", ex.Message);
                return 0;
            }
        }
        #endregion

        /// <summary>
        /// Builds a CIO from one semicolon-separated search result, which needs at least nine
        /// fields. Field 0 is COMn, 1 the ID before any ':', 2 either Slot&lt;n&gt; or a decimal
        /// address before '[', 3 the baud text, 4 Enable for checksum, 5 the framing such as N,8,1,
        /// 6 the slot and auto-config text, 7 the protocol description and 8 the firmware. An
        /// optional field 9 replaces supportedProtocol.
        /// </summary>
        public static CIO convertIOFromSearchInfo(string info)
        {
            CIO io = new CIO();

            string[] comArr = info.Split(';');

            // usePort is the number after the first three characters of field 0, so COM3 gives 3.
            io.isRemote = false;

            //0 = COM1;
            io.usePort = Convert.ToInt16(comArr[0].Substring(3));
            string[] rtuArray = comArr[1].Split(':');
            string ID = rtuArray[0];
            io.module.configFirmware = comArr[8];
            io.module.configHVer = (UInt16)ToFirmware(io.module.configFirmware);
            io.module.hVersion = io.module.configHVer;
            // A slot entry makes an 87 module type -1 at address 0, and any other module type 0 at
            // address -1; the slot number is the text after Slot. Otherwise the module is type -1
            // with no slot, at the decimal address before '[', so 5[...] gives address 5.
            if (comArr[2].IndexOf("Slot") >= 0)
            {
                if (ID.Substring(0, 2) == "87")
                {
                    io.module.moduleType = -1;
                    io.netAddress = 0;
                }
                else
                {
                    io.module.moduleType = 0;
                    io.netAddress = -1;
                }
                io.slotLocate = Convert.ToInt16(comArr[2].Substring(4));
            }
            else
            {
                io.module.moduleType = -1;
                io.slotLocate = -1;
                string[] addrArr = comArr[2].Split('[');
                io.netAddress = Convert.ToInt16(addrArr[0]);
            }
            //2 = 9600;
            if (io.module.moduleType != 0)
            {
                // Serial settings are parsed only for type -1 modules; type 0 slot modules keep
                // the CIO defaults. The baud text maps to indices 10 (115200) down to 3 (1200),
                // and any other text leaves useBaudrate unchanged.
                if (comArr[3] == "115200")
                    io.useBaudrate = 10;
                else if (comArr[3] == "57600")
                    io.useBaudrate = 9;
                else if (comArr[3] == "38400")
                    io.useBaudrate = 8;
                else if (comArr[3] == "19200")
                    io.useBaudrate = 7;
                else if (comArr[3] == "9600")
                    io.useBaudrate = 6;
                else if (comArr[3] == "4800")
                    io.useBaudrate = 5;
                else if (comArr[3] == "2400")
                    io.useBaudrate = 4;
                else if (comArr[3] == "1200")
                    io.useBaudrate = 3;

                //3 = Enable;
                if (comArr[4] == "Enable")
                    io.useChecksum = 1;
                else
                    io.useChecksum = 0;

                //4 = N,8,1;
                string[] parityArr = comArr[5].Split(',');
                // Framing maps to parityIndex 0 for N,8,1, 1 for N,8,2, 2 for E,8,1 and 3 for
                // O,8,1; any other three-part string leaves the framing unchanged.
                if (parityArr.Length == 3)
                {
                    switch (comArr[5])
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
                    }
                }
            }
            io.module.firmware2 = 0;
            io.module.firmware3 = 0;
            #region Analyse Support Module

            switch (ID)
            {
                //RU-87P1/2/4/8、ET-87P4/8、USB-87P1/2/4/8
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
                    io.dconOnly = true;
                    string[] tempArrddd = ID.Split('-');
                    // The slot count is the fourth character after the dash, so 87P4 gives 4, and
                    // slotStatus gets that many entries.
                    Int16 slotCount = Convert.ToInt16(tempArrddd[1].Substring(3, 1));
                    io.module.slotCount = slotCount;
                    io.module.slotStatus = new Int16[slotCount];

                    #region for search slot definition
                    // Slot states come from the comma list after '[' in field 6: entries
                    // containing O become 0 and all others -1. The list runs to the end of the
                    // text, so a closing ']' stays on the last entry. The list must not have more
                    // entries than slotCount.
                    int A1 = comArr[6].IndexOf("Auto Config. Enable");
                    if (A1 >= 0)
                        io.module.autoConfig = true;
                    else
                        io.module.autoConfig = false;
                    int A2 = comArr[6].IndexOf("[");
                    int A3 = comArr[6].IndexOf("]");
                    string newString = comArr[6].Substring(A2 + 1, (comArr[6].Length - A2 - 1));
                    string[] AStr = newString.Split(',');
                    for (int x = 0; x < AStr.Length; x++)
                    {
                        if (AStr[x].IndexOf("O") >= 0)
                            io.module.slotStatus[x] = 0;
                        else
                            io.module.slotStatus[x] = -1;
                    }
                    #endregion
                    break;
                default:
                    if (ID.Length >= 4)
                    {
                        // IDs starting with 752 take their slot count from the fourth character,
                        // so 7524 gives 4. -COM IDs become type 0 sub-COM entries, with the index
                        // taken from the fifth character. -87 IDs with 87PN in field 6 take their
                        // slot from field 6 after its ninth character.
                        if (ID.Substring(0, 3) == "752")
                        {
                            io.dconOnly = true;
                            slotCount = Convert.ToInt16(ID.Substring(3, 1));
                            io.module.slotStatus = new Int16[slotCount];
                            io.module.slotCount = slotCount;
                        }
                        else if (ID.Substring(0, 4) == "-COM")
                        {
                            io.dconOnly = true;
                            io.module.moduleType = 0;
                            io.module.subCOMFlag = true;
                            io.supportStatus = true;
                            io.module.subCOMIndex = Convert.ToInt16(ID.Substring(4, 1));
                        }
                        else if (ID.Substring(0, 3) == "-87" && comArr[6].IndexOf("87PN") >= 0)
                        {
                            io.module.autoConfig = true;
                            io.module.ru87K = true;
                            io.isRemote = false;
                            io.slotLocate = Convert.ToInt16(comArr[6].Substring(9));
                            io.dconOnly = true;
                        }
                    }
                    break;
            }
            // The leading dash that the cases above test for is removed only after the switch, so
            // ID and Aliases never start with it.
            if (ID.Substring(0, 1) == "-")//For EBD-1000B
                ID = ID.Substring(1);
            io.module.ID = ID;
            io.module.Aliases = ID;

            // The description is the text after ']', and it is kept only when field 7 contains
            // exactly one ']'.
            string[] infArr = comArr[7].Split(']');
            if (infArr.Length == 2)
                io.module.ioDescr = infArr[1];

            // The protocol follows the first matching word in field 7: DCON and API give 0, Modbus
            // RTU gives 1 and Modbus ASCII gives 3. Field 9, when present, then replaces
            // supportedProtocol.
            if (comArr[7].IndexOf("DCON") >= 0)
                io.useProtocol = 0;
            else if (comArr[7].IndexOf("Modbus RTU") >= 0)
            {
                io.supportedProtocol = 1;
                io.useProtocol = 1;
            }
            else if (comArr[7].IndexOf("Modbus ASCII") >= 0)
            {
                io.supportedProtocol = 3;
                io.useProtocol = 3;
            }
            else if (comArr[7].IndexOf("API") >= 0)
            {
                io.supportedProtocol = 0;
                io.useProtocol = 0;
            }


            if (comArr.Length > 9)
            {
                io.supportedProtocol = Convert.ToInt16(comArr[9]);
            }
            #endregion
            return io;
        }
        #region parameter to XLM
        /// <summary>
        /// Joins the ID, the protocol name, the address and baud index as two hex digits, the
        /// checksum flag and the framing name with underscores; address 1 and baud index 6 give
        /// _01_06_. ToIOParameter differs only in taking the framing text from Var.parityS instead
        /// of Var.parityFormatStr.
        /// </summary>
        public static string ToIOXML(CIO io)
        {
            string ioStr = string.Empty;

            ioStr = string.Format("{0}_{1}_{2:X2}_{3:X2}_{4}_{5}",
                 io.module.ID,
                 Var.protocolFormat[io.useProtocol],
                 io.netAddress,
                 io.useBaudrate,
                 io.useChecksum,
                 Var.parityFormatStr[io.parityIndex]);

            return ioStr;
        }

        public static string ToIOParameter(CIO io)
        {
            string ioStr = string.Empty;
            ioStr = string.Format("{0}_{1}_{2:X2}_{3:X2}_{4}_{5}",
                 io.module.ID,
                 Var.protocolFormat[io.useProtocol],
                 io.netAddress,
                 io.useBaudrate,
                 io.useChecksum,
                 Var.parityS[io.parityIndex]);
            return ioStr;
        }

        /// <summary>
        /// Parses the hex text of a Modbus frame, puts io's address into the first byte, drops the
        /// last two bytes and converts the rest back to text. Empty input gives an empty string. A
        /// one-byte frame makes the array size negative, so the frame needs at least two bytes.
        /// </summary>
        public static string TrimModbusCRC(CIO io, string rawData)
        {
            byte[] rawbArr;
            byte[] tmpbArr;
            string converedRaw = string.Empty;

            rawbArr = Protocol.ModbusStrToByte(rawData.TrimEnd());

            if (rawbArr.Length > 0)
            {
                rawbArr[0] = (byte)io.netAddress;
                tmpbArr = new byte[rawbArr.Length - 2];
                for (int x = 0; x < rawbArr.Length - 2; x++)
                {
                    tmpbArr[x] = rawbArr[x];
                }
                converedRaw = Protocol.ModbusByteToStr(tmpbArr, tmpbArr.Length);
            }
            return converedRaw;
        }
        #endregion
        /// <summary>
        /// Builds the text key for a module. Type 0 gives port_ID_API_slot, with the slot in hex
        /// and three empty fields after it. Type -1 with DCON gives
        /// port_ID_protocol_address_baud_checksum_framing, using S plus the hex slot in place of
        /// the address when the address is 0 and a slot is set. Modbus always writes 0 for the
        /// checksum, and any other module type gives an empty string.
        /// </summary>
        public static string ToIOCommStr(CIO io)
        {
            string ioCommStr = string.Empty;
            if (io.module.moduleType == 0)
            {
                ioCommStr = string.Format(@"{0}_{1}_{2}_{3:X2}_{4}_{5}_{6}",
                    io.usePort, io.module.ID, "API", io.slotLocate, "", "", ""
                    );
            }
            else if (io.module.moduleType == -1)
            {
                if (io.useProtocol < 1)
                {
                    if (io.netAddress == 0 && io.slotLocate >= 0)
                    {
                        ioCommStr = string.Format(@"{0}_{1}_{2}_S{3:X2}_{4}_{5}_{6}",
                            io.usePort, io.module.ID, Var.protocolFormat[io.useProtocol], io.slotLocate,
                             Var.BaudRateSelection[io.useBaudrate], io.useChecksum, Var.parityFormatStr[io.parityIndex]);
                    }
                    else
                    {
                        ioCommStr = string.Format(@"{0}_{1}_{2}_{3:X2}_{4}_{5}_{6}",
                            io.usePort, io.module.ID, Var.protocolFormat[io.useProtocol], io.netAddress,
                             Var.BaudRateSelection[io.useBaudrate], io.useChecksum, Var.parityFormatStr[io.parityIndex]);

                    }
                }
                else
                {
                    ioCommStr = string.Format(@"{0}_{1}_{2}_{3:X2}_{4}_{5}_{6}",
                        io.usePort, io.module.ID, Var.protocolFormat[io.useProtocol], io.netAddress,
                         Var.BaudRateSelection[io.useBaudrate], 0, Var.parityFormatStr[io.parityIndex]);
                }
            }
            return ioCommStr;
        }

        /// <summary>
        /// Bit x of value goes to entry x, least significant first, so (5, 4) gives 1, 0, 1, 0. C#
        /// masks shift counts to five bits, so a bitCnt above 32 repeats the pattern.
        /// </summary>
        public static byte[] ToBitArray(UInt32 value, int bitCnt)
        {
            byte[] rtn = new byte[bitCnt];
            for (int x = 0; x < bitCnt; x++)
                rtn[x] = (byte)((value >> x) & 0x01);
            return rtn;
        }

        /// <summary>
        /// Uses the same bit order as ToBitArray but fills the caller's array, which must hold at
        /// least bitCount entries.
        /// </summary>
        public static void toBinary(UInt32 value, Int16 bitCount, byte[] bitArr)
        {
            for (Int16 x = 0; x < bitCount; x++)
            {
                bitArr[x] = (byte)((value >> x) & 0x01);
            }
        }

        /// <summary>
        /// Inverse of ToBitArray: entry x is shifted left by x and added, so 1, 0, 1, 0 gives 5.
        /// Entries above 1 spill into higher bits rather than being rejected.
        /// </summary>
        public static UInt32 BitToLong(byte[] bitArr, int bitCnt)
        {
            UInt32 rtn = 0;
            for (int x = 0; x < bitCnt; x++)
                rtn += (UInt32)bitArr[x] << x;
            return rtn;
        }

        /// <summary>
        /// Normalises typed address text. Empty text or any non-digit gives 1. More than three
        /// digits after leading zeros, or a value over 255, gives 255. Anything else gives the
        /// number without leading zeros: 007 gives 7, 000 gives 0 and 300 gives 255. The length
        /// test runs first, so long digit strings return 255 before Convert.ToInt32 could overflow.
        /// </summary>
        public static string GetValidAddress(string str)
        {
            bool isValid = str.Length > 0;
            foreach (char tempChar in str)
            {
                if (tempChar < 0x30 || tempChar > 0x39)
                    isValid = false;
            }
            if (!isValid)
                return "1";

            if (str.TrimStart('0').Length > 3 || Convert.ToInt32(str) > 255)
                return "255";

            return (Convert.ToInt32(str) & 0xFF).ToString();
        }
    }
}
