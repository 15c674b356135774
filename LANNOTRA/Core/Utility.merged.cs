// Utility: the members that only Utility.2.cs, Utility.cs, Utility.cs held,
// merged here because those files repeat the rest of the class and stay out of the build.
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
using System.Globalization;
using System.ComponentModel;
using System.Data;
using System.Runtime.InteropServices;
using System.Timers;

namespace LANNOTRA
{
    public static partial class Utility
    {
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
            // Attaches a module's plugin. It waits on Var.waitReady and skips the load when
            // objList already holds a plugin whose io matches on ten settings. Otherwise it loads
            // the assembly at path, creates moduleNameSpace.moduleClass, seeds offline data, adds
            // the plugin to objList and runs Execute. It returns true both when the wait fails and
            // when a match is found, and false only when loading or Execute throws.
            Document.TLog("Search", "LoadIO");
            // lockUI is raised for the whole call; each of the three return paths below clears it
            // again.
            Var.lockUI = true;
            Var.ui_activated = false;
            Var.waitFlag = true;

            string buffMSG = string.Empty;
            string errMSG = "objList count = ";

            // Serial modules (useInterface 0) get their port by number and networked ones by PAC
            // name, IP and TCP port; in this method the port is only used to close it when loading
            // fails.
            ClientPort port;
            if (io.useInterface == 0)
            {
                port = ClientPool.GetClientPort(io.usePort);
            }
            else
            {
                port = ClientPool.GetClientPort(io.pacName, io.IP, io.tcpPort);
            }

            // When waitReady fails nothing is loaded and waitFlag is cleared, yet the caller still
            // gets true.
            if (Var.waitReady())
            {
                try
                {
                    bool reload = false;

                    // A duplicate is a plugin whose io agrees on port, baud rate, module ID,
                    // protocol, address, checksum, parity, data bits, stop bits and offline state.
                    // Any difference, such as another address, loads a second plugin.
                    if (objList.Count > 0)
                    {
                        foreach (IPlugin objTest in objList)
                        {
                            CIO ioTest = objTest.GetIO();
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
                    if (!reload)
                    {

                        Assembly assem = Assembly.LoadFrom(path);

                        int protocol = io.useProtocol;

                        // An online load clears the failure count and re-enables updates, so an io
                        // that failed before starts fresh.
                        if (!io.isOffline)
                        {
                            io.failedCnt = 0;
                            io.stopUpdate = false;
                        }
                        // waitFlag ends up false for a doModel io and true otherwise, overriding
                        // the true set at entry.
                        if (io.doModel)
                        {
                            Var.waitFlag = false;
                        }
                        else
                        {
                            Var.waitFlag = true;
                        }

                        // On each new load, Aliases restarts as the module ID and uiName and
                        // uiValue restart as empty lists.
                        io.module.Aliases = io.module.ID;
                        io.uiName = new List<string>();
                        io.uiValue = new List<string>();

                        // CreateInstance returns null when the type is not in the assembly. The
                        // null is then added to objList, and the Execute call below throws; that
                        // catch removes it again and the exception reaches the outer catch.
                        IPlugin subObj = (IPlugin)assem.CreateInstance(io.module.moduleNameSpace + "." + io.module.moduleClass);

                        io.quit = false;
                        io.plugRemoved = false;
                        // Only an offline io in operateMode 1 is seeded here. A DCON io
                        // (useProtocol below 1) takes its offline commands from the temp lists. A
                        // Modbus RTU or ASCII io (1 or 3) has its stored request/reply pairs
                        // replayed into its rtuDO, rtuDI, rtuAO and rtuAI images. Other protocols
                        // get no seeding.
                        if ((io.operateMode == 1) && (io.isOffline))
                        {
                            if (io.useProtocol < 1)
                            {
                                // For each offline title, the first temp entry with the same title
                                // replaces the command at that position; a title with no match
                                // keeps its existing command.
                                int posI = 0, posJ = 0;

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
                                int rtuDOStartAddr = 0, rtuDOLength = 0, rtuValue = 0, fArrayLength = 0;
                                byte[] tempRtuCmd = new byte[256], rtuBit = new byte[256], rtuCmd = new byte[32];
                                int count = 0;
                                // count walks modGETTitleList and count1 walks tempTitleList. Each
                                // matching title copies both the command and the recorded reply
                                // into the GET lists at count before they are decoded.
                                foreach (string TitleI in io.modGETTitleList)
                                {
                                    int count1 = 0;
                                    foreach (string TitleJ in io.tempTitleList)
                                    {
                                        if (TitleJ == TitleI)
                                        {

                                            io.modGETCmdList[count] = io.tempCmdList[count1];
                                            io.modGETRecList[count] = io.tempRecList[count1];

                                            //tempCmd
                                            rtuBit = Protocol.ModbusStrToByte(io.modGETCmdList[count]);  //offline Cmd
                                            // rtuBit is the stored request and tempRtuCmd the
                                            // stored reply, both as bytes. In a Modbus frame, byte
                                            // 0 is the address and byte 1 the function code, which
                                            // picks the case below. Requests of two bytes or fewer
                                            // are skipped.
                                            tempRtuCmd = Protocol.ModbusStrToByte(io.modGETRecList[count]);  //offline Rec

                                            //newCMD
                                            if (rtuBit.Length > 2)
                                            {
                                                switch (rtuBit[1])
                                                {
                                                    // Write functions 5, 6, 15 and 16 carry nothing to
                                                    // read back, so they leave the images unchanged.
                                                    case 5:
                                                    case 6:
                                                    case 15:
                                                    case 16:
                                                        break;
                                                    case 1:
                                                        {
                                                            // The request's bytes 2-3 give the start coil and
                                                            // bytes 4-5 the count, both big-endian. The reply's
                                                            // byte 2 is the byte count and its data starts at
                                                            // byte 3. Data bytes are added least significant
                                                            // first into one uint, so only four bytes fit.
                                                            // Example: start 0x0010, count 10 and reply data
                                                            // 0x05 0x02 give DO = 0x0205, which
                                                            // Protocol.toBinary expands into 10 entries stored
                                                            // from rtuDO[16] on.
                                                            rtuDOStartAddr = rtuBit[2] * 256 + rtuBit[3];
                                                            rtuDOLength = rtuBit[4] * 256 + rtuBit[5];
                                                            rtuValue = tempRtuCmd[2];
                                                            rtuCmd = new byte[rtuDOLength];



                                                            uint DO = 0;
                                                            for (Int16 calByteCount = 0; calByteCount < rtuValue; calByteCount++)
                                                                DO += (uint)tempRtuCmd[3 + calByteCount] << (calByteCount * 8);
                                                            Protocol.toBinary(DO, (short)rtuDOLength, rtuCmd);


                                                            for (fArrayLength = 0; fArrayLength < rtuDOLength; fArrayLength++)
                                                            {
                                                                io.rtuDO[rtuDOStartAddr + fArrayLength] = rtuCmd[fArrayLength];
                                                            }
                                                            break;
                                                        }
                                                    // Input status (function 2) is decoded exactly like
                                                    // the coils above but stored into rtuDI.
                                                    case 2:
                                                        {
                                                            rtuDOStartAddr = rtuBit[2] * 256 + rtuBit[3];
                                                            rtuDOLength = rtuBit[4] * 256 + rtuBit[5];
                                                            rtuValue = tempRtuCmd[2];
                                                            rtuCmd = new byte[rtuDOLength];

                                                            uint DI = 0;
                                                            for (Int16 calByteCount = 0; calByteCount < rtuValue; calByteCount++) DI += (uint)tempRtuCmd[3 + calByteCount] << (calByteCount * 8);
                                                            Protocol.toBinary(DI, (short)rtuDOLength, rtuCmd);

                                                            for (fArrayLength = 0; fArrayLength < rtuDOLength; fArrayLength++)
                                                            {
                                                                io.rtuDI[rtuDOStartAddr + fArrayLength] = rtuCmd[fArrayLength];
                                                            }
                                                            break;
                                                        }
                                                    // Holding registers (function 3) are big-endian
                                                    // pairs stored from the start address on, and the
                                                    // loop runs over the reply's byte count. For
                                                    // example, byte count 4 with data 0x01 0x02 0xFF
                                                    // 0xFE gives rtuAO[start] = 258 and rtuAO[start+1] =
                                                    // -2, because 0xFFFE is cast to short.
                                                    case 3:
                                                        {
                                                            rtuDOStartAddr = rtuBit[2] * 256 + rtuBit[3];
                                                            int dataCount = rtuBit[4] * 256 + rtuBit[5]; ;
                                                            int byteCount = tempRtuCmd[2];
                                                            for (fArrayLength = 0; fArrayLength < byteCount; fArrayLength += 2)
                                                            {
                                                                io.rtuAO[rtuDOStartAddr + fArrayLength / 2] = (short)((tempRtuCmd[fArrayLength + 3] << 8) + tempRtuCmd[fArrayLength + 3 + 1]);
                                                            }
                                                            break;
                                                        }
                                                    // Input registers (function 4) are decoded exactly
                                                    // like function 3 but fill rtuAI.
                                                    case 4:
                                                        {

                                                            rtuDOStartAddr = rtuBit[2] * 256 + rtuBit[3];
                                                            int dataCount = rtuBit[4] * 256 + rtuBit[5]; ;
                                                            int byteCount = tempRtuCmd[2];
                                                            for (fArrayLength = 0; fArrayLength < byteCount; fArrayLength += 2)
                                                            {
                                                                io.rtuAI[rtuDOStartAddr + fArrayLength / 2] = (short)((tempRtuCmd[fArrayLength + 3] << 8) + tempRtuCmd[fArrayLength + 3 + 1]);
                                                            }
                                                            break;
                                                        }
                                                    // Function 70 replies are told apart by the sub-code
                                                    // in request byte 2, and each handled sub-code
                                                    // copies reply bytes into fixed rtuAO or rtuDO
                                                    // slots. Sub-codes not listed, and those listed with
                                                    // a bare break, change nothing.
                                                    case 70:
                                                        {
                                                            byte funcCode = rtuBit[2];
                                                            switch (funcCode)
                                                            {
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
                                                                // Sub-code 0x05: reply byte 4 goes to rtuAO[0x1E5],
                                                                // and bits 1 and 0 of reply byte 8 go to
                                                                // rtuDO[0x101] and rtuDO[0x100].
                                                                case 0x05:
                                                                    tempRtuCmd[2] = 0x5;
                                                                    tempRtuCmd[3] = 0x00;
                                                                    io.rtuAO[0x1E5] = tempRtuCmd[4];
                                                                    tempRtuCmd[5] = 0x00;
                                                                    tempRtuCmd[6] = 0x00;
                                                                    tempRtuCmd[7] = 0x00;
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
                                                                    // Sub-code 0x25 stores reply byte 3 in rtuAO[0x1E6],
                                                                    // then fills rtuAO[0x1E9] by channel count. For more
                                                                    // than 8 and up to 16 channels it takes the
                                                                    // big-endian word from bytes 3-4. For more than 16
                                                                    // channels, or for the one ID excluded in the middle
                                                                    // test, it also takes bytes 5-6 into rtuAO[0x1EA].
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
                                                                    // Sub-code 0x28 turns io.module.doCh into a byte
                                                                    // count with toByte (doCh 12 gives 2) and rebuilds
                                                                    // the output word. One listed ID reads bytes 3-4
                                                                    // big-endian; all others add their bytes least
                                                                    // significant first. The word is then expanded into
                                                                    // rtuDO from 0xA0 on, one entry per output channel.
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
                                                                    // Sub-code 0x29 takes bits 7 and 5 of reply byte 3
                                                                    // into rtuDO[0x102] and rtuDO[0x10E]; a module with
                                                                    // any DI or DO channel also gets bits 1 and 0 into
                                                                    // rtuDO[0x109] and rtuDO[0x108].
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
                                                                // Sub-code 0x2b picks the target by title. A title
                                                                // containing GET_MODULE_CJC_OFFSET fills
                                                                // rtuAO[0x1EA]. Otherwise the channel comes from the
                                                                // second '_'-separated field after its first two
                                                                // characters, so a title like A_CH3_B gives chn 3
                                                                // and fills rtuAO[0x163]. A title without that field
                                                                // throws and fails the whole load.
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
                        // The plugin is listed before Execute runs, so it is already in objList
                        // during Execute. If Execute throws, it is taken out again and the
                        // exception passes on to the outer catch.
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
                    // Any failure is written to the console, closes the port and is raised through
                    // EventCenter with the path and message; the method then returns false.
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
            // Probes the module with a fresh CIO at fixed settings and checks that its name
            // matches tempIO's ID. It then rewrites the module's configuration twice with DCON %
            // commands, the second time with tempIO's address, TT, CC and FF. errCode gives the
            // outcome: 0 success, -1 no name reply or no $002 reply, -2 the first configuration
            // write failed, -3 an exception, -4 a name that does not match.
            ClientPort port;
            if (tempIO.useInterface == 0)
            {
                port = ClientPool.GetClientPort(tempIO.usePort);
            }
            else
            {
                port = ClientPool.GetClientPort(tempIO.pacName, tempIO.IP, tempIO.tcpPort);
            }

            CIO io = new CIO(port);

            short result = 0;
            errCode = 0;
            bool returnResult = false;



            try
            {
                io.quit = false;
                io.useDataBit = 8;       //default set 8;
                io.module.moduleType = -1;
                io.useParity = 0;
                io.useStopBit = 1;     //default set 1
                io.useChecksum = 0;     //default set checksum = 0
                io.useProtocol = 0;     //0:DCON, 1:Modbus RTU, 2:Modbus TCP, 3:Modbus ASCII
                io.slotLocate = -1;


                // Address 0, no parity, 8 data bits, 1 stop bit, no checksum and DCON are fixed;
                // only the baud index varies. It is 10 for IDs starting with "87" or containing
                // "ZT" and 6 for the rest. An ID shorter than two characters makes Substring
                // throw, which ends in errCode -3.
                io.useTimeout = 300;
                io.usePort = tempIO.usePort;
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
                    // For the two listed IDs the last character is dropped before comparing, so
                    // the name read must equal the ID minus its final character.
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
                    // Firmware is read only to fill tempIO's Firmware and hVersion, and its status
                    // is not checked; ToFirmware turns an empty string into 0.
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

                    cmdDebug = new CmdDebug("GetModuleProtocol");
                    cmdDebug.cmdType = 100;
                    // A failed $00P query only marks tempIO.supportedProtocol as -1, and the
                    // search goes on to the $002 query.
                    result = io.doDCONCmd(cmdDebug, ref eepSet_Protocol, "$00P", ref DCONCmd, ref supportedProtocol);
                    if (result != 0)
                    {
                        tempIO.supportedProtocol = -1;
                    }
                    result = io.doDCONCmd(cmdDebug, ref eepSet_Protocol, "$002", ref DCONCmd, ref supportedProtocol);
                    if (result == 0)
                    {
                        // The $002 reply is read as four hex pairs at offsets 1, 3, 5 and 7 into
                        // minute, second, m_c and isMode. A reply shorter than 9 characters throws
                        // and ends in errCode -3.
                        byte minute = Convert.ToByte(DCONCmd.Substring(1, 2), 16);
                        byte second = Convert.ToByte(DCONCmd.Substring(3, 2), 16);
                        byte m_c = Convert.ToByte(Convert.ToByte(DCONCmd.Substring(5, 2), 16));
                        byte isMode = Convert.ToByte(DCONCmd.Substring(7, 2), 16);
                        byte status;
                        // status follows m_c's low nibble: 0x0A gives 9 and 0x03 gives 6. Any
                        // other value gives m_c + 1 over the whole byte, so m_c 0x05 gives 6, 0x1A
                        // gives 9 and 0x15 gives 0x16.
                        if (((byte)(m_c & (byte)0x0f)) == 0x0a)
                            status = 9;
                        else if (((byte)(m_c & (byte)0x0f)) == 0x03)
                            status = 6;
                        else status = (byte)(m_c + 1);
                        cmdDebug = new CmdDebug("MODULE_CONFIG");

                        // The first write sends back the fields just read, with status in the
                        // third pair. For example, minute 0x01, second 0x40, status 6 and isMode 0
                        // give "%0001400600".
                        DCONCmd = string.Format("%00{0:X2}{1:X2}{2:X2}{3:X2}", minute, second, status, isMode);
                        short res = io.doDCONCmd(cmdDebug, ref eepSet_Protocol, DCONCmd, ref DCONCmd, ref supportedProtocol);
                        if (res == 0)
                        {
                            // tempIO's own address, TT, CC and FF are written only after the first
                            // write succeeds. The result of this second write is not checked, so
                            // success is reported either way.
                            m_c = (byte)tempIO.CC;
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
                // Reached only on paths that did not return early, so tempIO is marked offline
                // after success, after a failed first write (-2) and after no name reply (-1).
                tempIO.isOffline = true;
            }
            catch (Exception)
            {
                errCode = -3;
                return false;
            }

            return returnResult;
        }

        //-----------------------------------------------------------------------
        /// <summary>
        /// From Search Information Convert to ClientPort. Due to the EventCenter.FindIO(myIO) will load fail. 
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        public static CIO convertIOFromSearchInfo(string info)
        {
            // Builds a new CIO from one ';'-separated search line. Field 0 holds the port text,
            // whose characters after the first three are the port number, optionally followed by a
            // [tag]. Field 1 holds the name before ':', field 2 an address or SlotN, 3 the baud
            // text, 4 the checksum, 5 the parity, 6 extra status text, 7 the protocol and
            // description and 8 the firmware. Field 9 is the supported protocol, and fields 10 and
            // 11 an IP and PAC name. Fields 0 to 8 must exist, or indexing throws to the caller.
            Document.TLog("Search", "Utility convertSearchInfo " + info);

            string[] subStr = info.Split(';');
            string[] moIDStr = subStr[0].Split('[');
            // For "COM12[Backplane]", moIDStr[0] is "COM12" and the port is 12; a Backplane or
            // XVBoard tag sets the matching flag.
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

            // A field 10 with '.' or ',' after its first character is taken as an IP. The io then
            // switches to the network interface and uses TCP port usePort + 10000, so port 3 gives
            // 10003. The PAC name is read from field 11, which must then exist.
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

            string[] AddressStr = subStr[1].Split(':');
            string ioName = AddressStr[0];
            searchedIO.module.configFirmware = subStr[8];
            searchedIO.module.configHVer = (UInt16)(Utility.ToFirmware(searchedIO.module.configFirmware));
            searchedIO.module.hVersion = searchedIO.module.configHVer;

            // For slot entries, names starting with "87" get module type -1 and address 0, and
            // others get type 0 and address -1. The slot number is the text after "Slot". A field
            // 6 containing COM switches to type -1 and address 1 and takes the COM number from its
            // text after the first three characters.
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
                // Any other field 2 is a decimal address before an optional '[', so "5[x]" gives
                // 5, and the io has no slot.
                searchedIO.module.moduleType = -1;
                searchedIO.slotLocate = -1;
                string[] addrResultSTR = subStr[2].Split('[');
                searchedIO.netAddress = Convert.ToInt16(addrResultSTR[0]);
            }
            // Type 0 entries skip all serial settings and keep the CIO defaults.
            if (searchedIO.module.moduleType != 0)
            {
                // The baud text maps to the index the rest of the code uses; text not listed
                // leaves useBaudrate unchanged.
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

                // The checksum is on only for the exact text Enable.
                if ((subStr[4] == "Enable"))
                    searchedIO.useChecksum = 1;
                else
                    searchedIO.useChecksum = 0;

                string[] ioComSel;
                ioComSel = subStr[5].Split(',');
                // Only the four listed frames set parity, data bits, stop bits and parityIndex;
                // any other three-part text, such as O,8,2, keeps the defaults.
                if (ioComSel.Length == 3)
                {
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
                // For the listed multi-slot IDs, the part after '-' gives the slot count from its
                // fourth character, so "87P4" gives 4. The field 6 text after '[' is split on ',',
                // and each entry containing O marks its slot 0 while the others get -1.
                // Auto-config is on when the text contains "Auto Config. Enable".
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
                    if (ioTempName.Length >= 4)
                    {
                        // Names starting with "752" take the slot count from their fourth
                        // character and are marked DCON-only.
                        if (ioTempName.Substring(0, 3) == "752")
                        {

                            searchedIO.dconOnly = true;
                            short mSlotCount = Convert.ToInt16(ioTempName.Substring(3, 1));

                            searchedIO.module.slotStatus = new short[mSlotCount];
                            searchedIO.module.slotCount = mSlotCount;
                        }
                        else if (ioTempName.Substring(0, 4) == "-COM")
                        {
                            // Names beginning "-COM" become type 0 with a supported status, and
                            // the sub-COM index is their fifth character, so "-COM2" gives 2.
                            searchedIO.dconOnly = true;
                            searchedIO.module.moduleType = 0;
                            searchedIO.module.subCOMFlag = true;
                            searchedIO.supportStatus = true;
                            searchedIO.module.subCOMIndex = Convert.ToInt16(ioTempName.Substring(4, 1));
                        }
                        else if (ioTempName.Substring(0, 3) == "-87" && subStr[6].IndexOf("87PN") >= 0)
                        {
                            // Names beginning "-87" whose field 6 mentions 87PN get autoConfig and
                            // ru87K set, and their slot number is the field 6 text after its first
                            // nine characters.
                            searchedIO.module.autoConfig = true;
                            searchedIO.module.ru87K = true;
                            searchedIO.isRemote = false;
                            searchedIO.slotLocate = Convert.ToInt16(subStr[6].Substring(9));

                            searchedIO.dconOnly = true;
                        }
                    }
                    break;
            }
            // The leading '-' that the tests above rely on is stripped only now, so the stored ID
            // never carries it.
            if (ioName.Substring(0, 1) == "-") ioName = ioName.Substring(1);
            searchedIO.module.ID = ioName;
            searchedIO.module.Aliases = searchedIO.module.ID;
            string[] subStr1 = subStr[7].Split(']');
            if (subStr1.Length == 2)
            {
                searchedIO.module.ioDescr = subStr1[1];
            }
            // The protocol comes from field 7, tested in the order DCON, Modbus RTU, Modbus ASCII,
            // API. A field 9, when present, then overrides supportedProtocol as a decimal number.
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
            if (subStr.Length > 9) searchedIO.supportedProtocol = Convert.ToInt16(subStr[9]);
            return searchedIO;
        }


        private static CIO searchedIO;


        /// <summary>
        /// Loads the assembly at path, creates dllName.dllClass and hands the client port to
        /// ExecuteClientP. Any failure, including a type that is not found, is raised through
        /// EventCenter and returns false.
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


        /// <summary>
        /// Decides whether an io needs its configuration loaded. An io on a slot COM port always
        /// does. Otherwise, IDs containing WDT, IDs starting 80, 81, 90 or 91, and the two listed
        /// groups do not, and all others do. Apart from the slot COM shortcut, this matches the
        /// string overload below. An ID shorter than two characters makes Substring throw.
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
        /// Forces the io to address 0, no parity, 8 data bits, 1 stop bit, no checksum and online,
        /// clears the response delay, and renames the module through Protocol.ReName, returning its
        /// result. The saved settings are used only to put netAddress back when an exception
        /// occurs, which returns false with errCode -3. On a normal return, tempIO keeps the forced
        /// settings.
        /// </summary>
        public static bool ReNameINIT(CIO tempIO, string newID, ref int errCode)
        {
            short retCode = 0;
            errCode = 0;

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
                tempIO.useTimeout = 1000;
                Protocol.SetResponseDelayTime(tempIO, ref callCmd, (byte)0);
                // A module with DI or DO channels and no AI, AO or counter channels first gets
                // "~00D00", since netAddress is already 0. Its reply code is not checked.
                if (((tempIO.module.diCh > 0) || (tempIO.module.doCh > 0)) && ((tempIO.module.aiCh == 0) & (tempIO.module.aoCh == 0)
                    & (tempIO.module.cfCh == 0)))
                {
                    short status = 0;
                    string sendStr = string.Empty;
                    sendStr = string.Format("~{0:X2}D00", tempIO.netAddress);
                    retCode = tempIO.doDCONCmd(callCmd, ref status, sendStr, ref rcvStr, ref errNum);
                }
                // The 1000 ms timeout covers the delay and D commands; ReName runs with 100 ms.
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
        /// Formats a sensor value with Double2Str, choosing width and decimals by sensor type;
        /// types not listed return an empty string. Temperature 23.456 uses (3, 2) and gives
        /// "023.46", and Lux 1234.6 uses (6, -1) and gives "001235".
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
                    tempStr = Utility.Double2Str(value, 5, 0);
                    break;
                case SensorType.Lux:
                    tempStr = Utility.Double2Str(value, 6, -1);
                    break;
            }
            return tempStr;
        }

        /// <summary>
        /// Holds the plugins LoadIO has attached; LoadIO searches it for duplicates and
        /// RemovePlugIn takes entries out.
        /// </summary>
        public static List<IPlugin> objList = new List<IPlugin>();

        public static List<IPlugin> off_objList = new List<IPlugin>();

        private static short addressOffset = 1;

        private static short ruOffset = 4;

        private static bool jumper = true;

        private static bool oneTurn = false;

        static public string UseLanguage = string.Empty;


        public static string PacName = string.Empty;//EBD-1000B

        public static Int16 OSPlatform = 0; //EBD-1000B Windows = 0 , 1= EBD-1000B , 2= Arm7Linux , 3= Ubuntu , 4= uClinux

        public static List<SearchComportOption> searchOptionList = new List<SearchComportOption>();

        /// <summary>
        /// UDPSearch binds its socket to this object's IP, and UdpSearch.CreateUDPSocket falls back
        /// to any local address when that text does not parse.
        /// </summary>
        public static UDPInterface udpClient = new UDPInterface("", "", "");

        /// <summary>
        /// Holds one search record per address, 256 entries indexed by netAddress. ResetSearchTrace
        /// fills the records, and VerifySearch and ConfirmSearch read and write them; an address
        /// outside 0-255 indexes past the array.
        /// </summary>
        private static SearchTrace[] checkSearch = new SearchTrace[256];

        /// <summary>
        /// Set by UDPSearch and cleared by StopUDPSearch, StopSearch, CloseCom, and by RemovePlugIn
        /// when the last online plugin is removed; UDPSearch checks it on every poll.
        /// </summary>
        public static bool SearchRun = false;

        /// <summary>
        /// OpenCom sets this to whether the service port opened.
        /// </summary>
        public static bool PortOpen = false;

        /// <summary>
        /// The port OpenCom last tried to open; CloseCom closes this one.
        /// </summary>
        public static Int16 ServicePort = 1;


        private static Assembly assem = Assembly.GetExecutingAssembly();

        private static AssemblyName assemN = assem.GetName();

        public static string assemName = assemN.Name;        

        public static string assemVer = assemN.Version.ToString();


        public static bool Debug = true;

        public static bool WhatsNew = true;

        public static bool Editor = false;

        public static bool USB = false;

        public static bool Developing = false;

        public static bool LogProtocol = false;

        public static bool RTS_TOGGLE = false;   

        public static string Language = "English";


        /// <summary>
        /// Reads the version of the assembly holding this code each time it is called.
        /// </summary>
        public static string GetVersion()
        {
            Assembly ass = Assembly.GetExecutingAssembly();
            AssemblyName nam = ass.GetName();

            return nam.Version.ToString(); ;
        }


        /// <summary>
        /// Passes straight through to Platform.Ticks.
        /// </summary>
        public static UInt32 Ticks()
        {
            return Platform.Ticks();
        }


        /// <summary>
        /// Initialises shared state in this order: Var.Init, a reset of module language state when
        /// English.ini is missing, platform detection, then Document.Init. Failures in detection or
        /// in Document.Init are only written to the console, and a detection failure leaves
        /// OSPlatform at 0.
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
                 OSPlatform = (Int16)Platform.GetPlatForm();
                 // On platform IDs 1, 2, 4 and 5 the hardware ID becomes PacName; on others
                 // PacName stays empty.
                 if (OSPlatform == 1 || OSPlatform == 2 || OSPlatform == 4 || OSPlatform == 5)
                 {
                     PacName = Platform.HWID;
                 }
                 // LoadPacPortList runs inside the same try, so its failure also resets OSPlatform
                 // to 0.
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
        /// IntPtr is 8 bytes in a 64-bit process, so this reports the process's bitness, not the
        /// operating system's.
        /// </summary>
        public static bool Is64bit()
        {
            return IntPtr.Size == 8;
        }


        /// <summary>
        /// Writes a FEATURE_BROWSER_EMULATION value for a fixed executable name under HKLM, using
        /// the Wow6432Node path in a 64-bit process. The DWORD depends on the OS version: 6.1, 6.2
        /// and 5.1 each get their own value, and other versions get none. Every exception, such as
        /// lacking rights to write HKLM, is caught and only written to the console.
        /// </summary>
        public static void IEbrowserFix()
        {
            try
            {
                RegistryKey key;
                string keyPath = "";


                if (Is64bit())
                {
                    keyPath = "SOFTWARE\\Wow6432Node\\Microsoft\\Internet Explorer\\MAIN\\FeatureControl\\FEATURE_BROWSER_EMULATION";
                }
                else
                {
                    keyPath = "SOFTWARE\\Microsoft\\Internet Explorer\\MAIN\\FeatureControl\\FEATURE_BROWSER_EMULATION";
                }

                key = Registry.LocalMachine.OpenSubKey(keyPath, false);
                if (key == null)
                {
                    key = Registry.LocalMachine.CreateSubKey(keyPath);
                }

                if (key != null)
                {
                    object o;
                    string curExename = "DCON_Utility_Pro.exe";
                    string appName = System.IO.Path.GetFileName(curExename);

                    o = key.GetValue(appName);

                    // The key is reopened writable before SetValue, so the write goes through this
                    // handle rather than the read-only one opened above.
                    key = Registry.LocalMachine.OpenSubKey(keyPath, true);
                    o = Registry.LocalMachine.CreateSubKey(keyPath);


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

                    

                    key.Close();

                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(string.Empty, string.Empty, ex);
            }
        }

        /// <summary>
        /// Like LoadDLL_WithClientP, but it calls Execute with a null io, offline false and
        /// needShow true.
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
        /// Returns how many bytes hold bitCnt bits: 1 to 7 give 1, 8 gives 1, 9 gives 2, 12 gives
        /// 2, 16 gives 2 and 0 gives 0.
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
        /// Returns true for IDs containing "87" anywhere or WDT, for IDs starting 80, 81, 90 or 91,
        /// and for the listed IDs. The "87" test runs first, and every ID in the first listed group
        /// already contains "87". An ID shorter than two characters that fails both contains-tests
        /// throws in Substring.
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
        /// Returns false for WDT IDs, for IDs starting 80, 81, 90 or 91 and for both listed groups,
        /// and true otherwise. It shares CheckDCONOnly's lists but not its "87" test, so an ID
        /// containing "87" but none of these is DCON-only yet still needs configuration.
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


        /// <summary>
        /// Loads the module INI into io, then, when the io is online, reads its firmware for
        /// non-zero module types. A DCON io then has its configuration and protocol read, and a
        /// Modbus io its communication parameters and type code; version and protocol support
        /// checks follow. It returns false when firmware, DCON configuration or Modbus parameters
        /// cannot be read. An offline io skips every bus read.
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
                if (io.module.moduleType != 0)//8K and 87K have
                {
                    firmwareStatus = Protocol.GetFirmware(io, ref firmwareInfo);
                    // A firmware reply of two characters or fewer counts as a failure.
                    if (firmwareStatus == 0 && firmwareInfo.Length > 2)
                    {
                        io.module.Firmware = firmwareInfo;
                        io.module.hVersion = Utility.ToFirmware(firmwareInfo);
                        hVer = (UInt16)Utility.ToFirmware(io.module.Firmware);
                    }
                    else
                        return false;
                }
                if (io.useProtocol < 1)
                {
                    // A DCON io whose ID contains ET, USB or RU, or starts with 84, 88 or 8K,
                    // returns true here. That is before the configuration read and before
                    // CheckVersionSupport and CheckProtocolSupport run.
                    if (io.module.ID.IndexOf("ET") >= 0 || io.module.ID.IndexOf("USB") >= 0 || io.module.ID.IndexOf("RU") >= 0 ||
                        io.module.ID.Substring(0, 2) == "84" || io.module.ID.Substring(0, 2) == "88" || io.module.ID.Substring(0, 2) == "8K")
                        return true;
                    TempDebugCmd = new CmdDebug("GetConfig");
                    cfgStatus = Protocol.GetModuleConfig(io, ref TempDebugCmd, ref TT, ref CC, ref FF);
                    // Only TT and FF are copied into io from this read.
                    if (cfgStatus == 0)
                    {
                        io.TT = TT;
                        io.FF = FF;
                    }
                    else
                        return false;

                    if (io.module.moduleType == (short)Var.ModuleType.XN)
                    {
                        // A DCON-only module is fixed to supportedProtocol 0; other modules are
                        // asked, falling back to 0 when the query fails.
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
                    // A Modbus io loads its Modbus table once, then reads its communication
                    // parameters; a failure returns false. rawID from this read becomes
                    // eepSet_Protocol.
                    if (!io.hasModbusTable) io.LoadModbusTable();
                    TempDebugCmd = new CmdDebug("");
                    byte eepSet_Baudrate=0, eepSet_Parity=0;
                    rawID = 0;
                    supportedProtocol = 0;                    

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
                    TempDebugCmd.cmdType = CmdDebug.CT_GET;//Module Command
                    // The type code is read only when the table has MODULE_TYPECODE, the io is not
                    // multiTypeCode and it has AI, AO, counter or PWM channels. A failed read
                    // keeps the TT from before.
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
            }

            ParamenterSupport.CheckVersionSupport(ref io);

            if (io.module.moduleType != 0)//8k and 87K haved
            {
                // Modules whose ID contains either listed text are asked for single-ended mode,
                // and aiCh is sized from it. Mode 0 gives 10 channels for IDs containing 17Z and 8
                // for the other; any other mode gives 20 and 16. A failed query leaves aiCh as
                // loaded.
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

                io.CheckProtocolSupport(ref io, false);
            }
            return true;
        }


        /// <summary>
        /// Removes the first plugin whose io matches on module ID, protocol, address, checksum,
        /// parity, data bits, stop bits and offline state. Unlike LoadIO's duplicate test, port and
        /// baud rate are not compared. Both branches match the same way, and only the online one
        /// clears SearchRun once objList is empty. The break right after RemoveAt ends the foreach
        /// before the changed list is enumerated again.
        /// </summary>
        public static bool RemovePlugIn(CIO io)
        {
            bool hadRemoved = false;
            int idx = 0;

            if (io.isOffline)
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

                if (objList.Count == 0)
                {
                    SearchRun = false;
                }
            }
            return hadRemoved;
        }


        /// <summary>
        /// Copies the float's four bytes into a uint, so 1.0f gives 0x3F800000; Hex2Float does the
        /// reverse.
        /// </summary>
        public static UInt32 FloatToHex(float fVal)
        {
            UInt32[] buf = new uint[1];
            Buffer.BlockCopy(new float[1] { fVal }, 0, buf, 0, 4);

            return buf[0];
        }


       
        /// <summary>
        /// Picks the back-plane port by platform, 0 on platform 1 and 1 on platforms 2, 3 and 4,
        /// and writes it back through port; on other platforms it opens the port the caller passed.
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


        /// <summary>
        /// 0.5555556 is about 5/9, so 212 gives about 100 and 32 gives 0.
        /// </summary>
        public static float FToC(float FTemperature)
        {
            return (FTemperature - 32f) * 0.5555556f;
        }


        /// <summary>
        /// 100 gives 212 and 0 gives 32.
        /// </summary>
        public static float CToF(float CTemperature)
        {
            return CTemperature * 1.8f + 32f;
        }


        /// <summary>
        /// Resets the search trace, switches the back plane to slot and reads the module name into
        /// io. A name of at least four characters loads the basic info and is returned; anything
        /// else returns an empty string. LoadIOBasicInfo's own result does not change the return
        /// value.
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
        /// Closes the port OpenBackPlaneCom picks for the same platform; on other platforms port 0
        /// is closed.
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
        /// Broadcasts the search text from local port 54321 and polls 100 times for replies,
        /// raising a progress event each time and sleeping 20 ms when none is waiting. Each reply's
        /// first line is parsed and, when its NAME has a module INI, passed to EventCenter.FindIO
        /// as a network Modbus io. Clearing SearchRun stops reply handling, but the loop still runs
        /// out its progress events. The socket is closed at the end either way.
        /// </summary>
        public static void UDPSearch()
        {
            int udpfd = 0;
            SearchRun = true;

            udpfd = udpNet.UdpSearch.CreateUDPSocket(udpClient.IP, 54321);
                
            //Port:57188 = 0xDF44
            string message = string.Format("LANNOTRA7188E,00\r");
            // A failed CreateUDPSocket returns -1, which SendUdpBroadcast rejects with -1, so a
            // socket failure also ends in the raised error. Otherwise result is the number of
            // bytes sent.
            int result = udpNet.UdpSearch.SendUdpBroadcast(udpfd, message, message.Length, 0xDF44);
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
                            // Only the text up to the first carriage return is parsed.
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
                            CIO io = new CIO();
                            if (Debug)
                                io.ifDebug = true;
                            else
                                io.ifDebug = false;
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
                                // Only replies with more than 10 comma fields are parsed, each
                                // field as KEY=VALUE; fields without exactly one '=' and unknown
                                // keys are skipped. Keys are applied in reply order, so an MBID or
                                // MPORT after NAME replaces its default address 1 or port 502.
                                for (int x = 0; x < splitArr.Length; x++)
                                {
                                    string[] splitTemp = splitArr[x].Split('=');
                                    if (splitTemp.Length == 2)
                                    {
                                        switch (splitTemp[0])
                                        {
                                            case "NAME":
                                                // NAME is valid only when its module INI loads. It
                                                // then sets address 1, TCP port 502 and protocol 2
                                                // and takes the name as module ID.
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
                                                // Only the part before '[' is kept as firmware, so
                                                // X[Y] gives X.
                                                string[] vStr = splitTemp[1].Split('[');
                                                io.module.Firmware = vStr[0];
                                                break;
                                            case "MPORT":
                                                io.tcpPort = Convert.ToInt16(splitTemp[1]);
                                                io.useProtocol = 2;
                                                break;
                                            case "MBID":
                                                io.netAddress = Convert.ToInt16(splitTemp[1]);
                                                break;
                                        }
                                        // A NAME without a module INI stops parsing the rest of
                                        // that reply, and the reply is never reported.
                                        if (!valid && splitTemp[0] == "NAME")
                                        {
                                            break;
                                        }
                                    }
                                }
                                if (valid)
                                    EventCenter.FindIO(io);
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


        /// <summary>
        /// Only clears SearchRun; UDPSearch sees it on its next poll.
        /// </summary>
        public static void StopUDPSearch()
        {
            SearchRun = false;
        }


        /// <summary>
        /// Same effect as StopUDPSearch: only SearchRun is cleared.
        /// </summary>
        public static void StopSearch()
        {
            SearchRun = false;
        }

        /// <summary>
        /// Clears SearchRun and closes ServicePort, the port OpenCom last set; an exception is only
        /// written to the console.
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
        /// ServicePort is updated before the open, so it holds the new port even when opening
        /// fails. A successful open waits 100 ms before returning true.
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
        /// Works like the ref overload above, but with a new CIO not tied to a client port and with
        /// IOAPI.doDCONCmd, and it names the $002 fields address, TT, CC and FF. The first % write
        /// sends back address, TT and FF with CC adjusted; then tempIO's address, TT, CC and FF are
        /// written. errCode has the same meanings, -1 to -4.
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
                // The baud index is chosen as above: 10 for IDs starting "87" or containing "ZT",
                // 6 otherwise.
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
                    string expectedID;
                    if (tempIO.module.ID == "7017RMS" || tempIO.module.ID == "87017RMS")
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
                    resultID = tempIO.module.ID;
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
                    statusID = IOAPI.doDCONCmd(io, TemDBG, ref configStatus, "$00P", ref configInfo, ref protocolStatus);
                    if (statusID != 0)
                        tempIO.supportedProtocol = -1;

                    Int16 replyStatus = IOAPI.doDCONCmd(io, TemDBG, ref configStatus, "$002", ref configInfo, ref protocolStatus);
                    if (replyStatus == 0)
                    {
                        address = Convert.ToByte(configInfo.Substring(1, 2), 16);
                        TT = Convert.ToByte(configInfo.Substring(3, 2), 16);
                        CC = Convert.ToByte(configInfo.Substring(5, 2), 16);
                        FF = Convert.ToByte(configInfo.Substring(7, 2), 16);
                        // newCC follows CC's low nibble: 0x0A gives 9 and 0x03 gives 6, and any
                        // other value gives CC + 1, so CC 0x05 gives 6. With address 0x01, TT 0x40
                        // and FF 0x00, the first write is "%0001400600".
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
                        string cmd = string.Format(@"%00{0:X2}{1:X2}{2:X2}{3:X2}", address, TT, newCC, FF);

                        Int16 sta = IOAPI.doDCONCmd(io, TemDBG, ref configStatus, cmd, ref configInfo, ref protocolStatus);
                        if (sta == 0)
                        {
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
        /// Writes a CSV that marks with V or X which command-list files and tables exist or load,
        /// for each module INI in system\module. A protocol below 1 checks the DCON files and
        /// tables, and any other value the Modbus ones. The file goes to the application folder as
        /// dcon_SupportList.csv or modbus_SupportList.csv and is overwritten each time.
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
                    // Only names with exactly one dot and an ini extension count, so a.b.ini is
                    // skipped.
                    if (nameArr.Length == 2 && nameArr[1].ToLower() == "ini")
                    {
                        moduleName = nameArr[0];
                        CIO io = new CIO();
                        io.module.ID = moduleName;
                        writeInfo = moduleName + ",";


                        string preStr = moduleName.Substring(0, 2);
                        // IDs whose first two characters are in this list get no row in either
                        // mode; in Modbus mode, IDs starting 87 or 97 are skipped too.
                        if (preStr != "80" && preStr != "90" && preStr != "ET" && preStr != "iP" && preStr != "84" && preStr != "88" &&
                            preStr != "8K" && preStr != "81" && preStr != "91" && preStr != "WD" && preStr != "US" && preStr != "RU" && preStr != "PD")
                        {
                            if (protocol > 0)
                            {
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
                                    // The RTU list loader is chosen by ID prefix: 70 or GPS first,
                                    // then the t, XV, Z, 20, 60, DDC and M group, and the sensor
                                    // lists for the rest.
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
                                    TempDebugCmd.cmdType = CmdDebug.CT_GET;//Module Command
                                    // The last Modbus column is V when the loaded table resolves
                                    // MODULE_NAME as a getter.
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
                                // DCON rows have four columns: the command-list file exists, the
                                // command list loads, the offline file exists, and the offline
                                // list loads.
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

            // The header row is always written, so a folder with no INI files still gives a
            // one-line file.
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
        /// Gives each of the 256 addresses fresh arrays, with 11 baud slots (indexes 0 to 10) and 4
        /// protocol slots, and clears the six flags. VerifySearch then fails for every io until
        /// ConfirmSearch records it. A baud index above 10, such as 16, has no slot.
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

        /// <summary>
        /// Parses text with Var.provider after swapping in its decimal mark. With '.' as the
        /// separator, "1,5" becomes "1.5" and gives 1.5; with ',', "1.5" becomes "1,5". An empty
        /// string gives 0, and text that still does not parse throws to the caller.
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
        /// decimal_point sets the digits after the point and Numpoint the minimum digits before it,
        /// so 3.14159 with (2, 2) gives "03.14". decimal_point -1 rounds to six integer digits, and
        /// 0 to five digits followed by a dot, so 42 gives "00042.". A pair not listed gives an
        /// empty string. Formatting uses the current culture, so a comma decimal mark is turned
        /// back into '.'.
        /// </summary>
        public static string Float2Str(float fv, int Numpoint, int decimal_point)
        {
            string return_value = string.Empty;
            switch (decimal_point)
            {
                case -1:
                    return_value = String.Format("{0:000000}", fv);
                    break;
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
            if (return_value.IndexOf(",") >= 0)
                return return_value.Replace(',', '.');
            else
                return return_value;
        }


        /// <summary>
        /// The double version has coarser choices: Numpoint only separates 1 from every other
        /// value, and decimal_point 4 ignores it. 23.456 with (3, 2) gives "023.46", and a
        /// decimal_point not listed gives an empty string.
        /// </summary>
        public static string Double2Str(Double fv, int Numpoint, int decimal_point)
        {
            string return_value = string.Empty;
            switch (decimal_point)
            {
                case -1:
                    return_value = String.Format("{0:000000}", fv);
                    break;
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



        /// <summary>
        /// Returns true only when ConfirmSearch has already recorded, for this address, each
        /// setting of this io: baud index, protocol, checksum state and frame. The record is kept
        /// per setting, not per combination. So baud 6 seen with protocol 0 and baud 7 seen with
        /// protocol 1 also pass baud 7 with protocol 0.
        /// </summary>
        private static bool VerifySearch(CIO io)
        {
            Int16 addr = io.netAddress;
            Int16 protocol = io.useProtocol;
            Int16 baudrate = (Int16)io.useBaudrate;
            Int16 checkSum = io.useChecksum;
            Int16 parityIdx = 0;
            // Frames map to the flag indexes: no parity with 1 stop bit is 0 (n81), no parity with
            // 2 stop bits is 3 (n82), parity 1 is 1 (o81) and parity 2 is 2 (e81). Any other
            // combination falls back to 0.
            if (io.useParity == 0 && io.useStopBit == 1)
                parityIdx = 0;
            else if (io.useParity == 0 && io.useStopBit == 2)
                parityIdx = 3;
            else if (io.useParity == 1)
                parityIdx = 1;
            else if (io.useParity == 2)
                parityIdx = 2;

            // netAddress must be 0-255, useProtocol 0-3 and useBaudrate 0-10, or these lookups
            // index past the arrays.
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
        /// Records each setting of this io for its address, using the same frame mapping as
        /// VerifySearch. In the code here, flags only go from unset to set, and ResetSearchTrace is
        /// where they are cleared.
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

        /// <summary>
        /// Cnt 0 gives as many hex digits as needed, 1 to 8 a minimum width padded with zeros, and
        /// any other Cnt an empty string. The width does not cut digits: Hex(255, 4) gives "00FF"
        /// and Hex(0x1234, 2) gives "1234". A negative value prints in two's complement, so -1
        /// gives "FFFFFFFF".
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


        public static float Hex2Float(UInt32 hex)
        {
            float[] Aval = new float[1];
            Buffer.BlockCopy(new uint[1] { hex }, 0, Aval, 0, 4);

            return Aval[0];
        }


        /// <summary>
        /// Tests only the first character against the five DCON prefixes; an empty string makes
        /// Substring throw.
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
        /// A leading ':' is the start character of a Modbus ASCII frame.
        /// </summary>
        public static bool IsASCII(string cmd)
        {
            string result = cmd.Substring(0, 1);
            if (result == ":")
                return true;
            else
                return false;
        }



        /// <summary>
        /// Turns a firmware string into a number from hex parts. With no separator the whole text
        /// is one hex number. Otherwise the first two '.' or ',' parts become major*256+minor, so
        /// "1.2" gives 258, "A,1B" gives 2587 and "1.1.B9" gives 257. Empty text or any parse error
        /// gives 0, and the error is logged.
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

        /// <summary>
        /// Builds ID_protocol_address_baud_checksum_parity, with the address and baud index as two
        /// hex digits, so address 1 and baud index 10 give 01 and 0A. useProtocol and parityIndex
        /// index Var tables, so a negative value throws.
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


        /// <summary>
        /// Same layout as ToIOXML, but the parity text comes from Var.parityS instead of
        /// Var.parityFormatStr.
        /// </summary>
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
        /// Parses the hex frame, writes io.netAddress into byte 0 and drops the last two bytes,
        /// where a Modbus RTU frame carries its CRC, before turning it back into text. If the parse
        /// gives no bytes, the result is an empty string.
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

        /// <summary>
        /// Builds the key text for an io. Type 0 gives port_ID_API_slot followed by three empty
        /// fields. An XN DCON io gives port_ID_protocol_address, or S plus the slot when the
        /// address is 0 and a slot is set, then the baud text, checksum and parity. A Modbus io on
        /// a slot COM port uses that COM number and the slot; other Modbus io use the port and
        /// address. Both Modbus forms fix the checksum to 0, and any other module type gives an
        /// empty string.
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
            else if (io.module.moduleType == (short)Var.ModuleType.XN)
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
                else if (io.slotComportNumber > 0) // when defined COM string
                {
                    ioCommStr = string.Format(@"{0}_{1}_{2}_S{3:X2}_{4}_{5}_{6}",
                        io.slotComportNumber, io.module.ID, Var.protocolFormat[io.useProtocol], io.slotLocate,
                         Var.BaudRateSelection[io.useBaudrate], 0, Var.parityFormatStr[io.parityIndex]);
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
        /// Returns bitCnt entries of 0 or 1, least significant bit first, so value 6 with bitCnt 4
        /// gives {0, 1, 1, 0}. C# masks a uint shift count to five bits, so a bitCnt above 32
        /// repeats bit 0 at index 32.
        /// </summary>
        public static byte[] ToBitArray(UInt32 value, int bitCnt)
        {
            byte[] rtn = new byte[bitCnt];
            for (int x = 0; x < bitCnt; x++)
                rtn[x] = (byte)((value >> x) & 0x01);
            return rtn;
        }


        /// <summary>
        /// Same expansion, but into a caller's array, which must hold at least bitCount entries.
        /// </summary>
        public static void toBinary(UInt32 value, Int16 bitCount, byte[] bitArr)
        {
            for (Int16 x = 0; x < bitCount; x++)
            {
                bitArr[x] = (byte)((value >> x) & 0x01);
            }
        }


        /// <summary>
        /// Does the reverse of ToBitArray, so {1, 0, 1} gives 5. Entries are added as shifted
        /// values, not tested, so an entry of 2 at index 0 adds 2.
        /// </summary>
        public static UInt32 BitToLong(byte[] bitArr, int bitCnt)
        {
            UInt32 rtn = 0;
            for (int x = 0; x < bitCnt; x++)
                rtn += (UInt32)bitArr[x] << x;
            return rtn;
        }


        /// <summary>
        /// Normalises an address text to 0-255. Empty text or any non-digit gives "1", and more
        /// than three significant digits or a value above 255 gives "255". Otherwise leading zeros
        /// are dropped, so "007" gives "7", "300" gives "255" and "12a" gives "1". Checking the
        /// trimmed length first keeps Convert.ToInt32 from overflowing on long digit strings.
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
