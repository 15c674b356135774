// ClientPool: the members that only ClientPool.2.cs, ClientPool.cs held,
// merged here because those files repeat the rest of the class and stay out of the build.
using System;
using System.IO.Ports;
using System.Xml;
using System.Collections.Generic;
using System.Threading;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using LANNOTRA;

namespace LANNOTRA
{
    public static partial class ClientPool
    {
        /// <summary>
        /// Shared by ExportXML and CreateRootElement: ExportXML swaps in a new document and adds
        /// the declaration, and CreateRootElement then builds and saves into this same object, so
        /// CreateRootElement is only meaningful right after ExportXML.
        /// </summary>
        private static XmlDocument xmlDoc = new XmlDocument();

        /// <summary>
        /// The serial ports found on this machine, rebuilt from scratch by LoadPacPortList and
        /// searched by both GetPacCOM overloads. After LoadPacPortList returns normally it holds at
        /// least one entry, because a placeholder is added when nothing is found.
        /// </summary>
        public static List<pacCOM> pacPortList = new List<pacCOM>();

        /// <summary>
        /// The pool of client ports. AddClientPortToPool appends to it while skipping duplicates,
        /// the lookup, search and remove methods scan it in order with the first match winning, and
        /// CreateRootElement writes one XML element per entry in this order.
        /// </summary>
        public static List<ClientPort> clientList = new List<ClientPort>();


        private static Thread ScanThread;


        /// <summary>
        /// Return the specified pacCOM object in pacPortList.
        /// </summary>
        /// <param name="portName">port name</param>
        /// <returns></returns>
        public static pacCOM GetPacCOM(string portName)
        {
            // This is a linear scan using an exact, case-sensitive match on portName, so "com3"
            // does not find "COM3". It returns the first match or null.
            Document.TLog("Search", "GetPacCOM string");
            foreach (pacCOM p in pacPortList)
            {
                if (p.portName == portName)
                {
                    return p;
                }
            }
            return null;
        }

        /// <summary>
        /// Load port name form system.
        /// </summary>
        public static void LoadPacPortList()
        {
            Document.TLog("Search", "LoadPacPortList");
            // Entries may carry a path in front of the COM name; the loop below keeps only the
            // part after the last backslash and trims trailing characters that are not digits.
            string[] pName=SerialPort.GetPortNames();

            // The list is cleared first, so a repeated call rebuilds it rather than adding
            // duplicates. pacCOM objects that callers fetched earlier are no longer in the list.
            pacPortList.Clear();
            string pacName=string.Empty;

            for (int i = 0; i < pName.Length; i++)
            {
                pacCOM p;
                // The search for "COM" is case-sensitive and matches anywhere in the name. The
                // prefix test further down also requires the name to start with COM.
                if(pName[i].IndexOf("COM")>=0)
                {
                    // For example, a name such as "\Device\COM5" splits into segments and only the
                    // last one, "COM5", is used. A name with no backslash falls to the else branch
                    // and is used whole.
                    string[] t = pName[i].Split('\\');

                    // One pacCOM is built for each candidate name. If no switch case below assigns
                    // portName, the later "COM" check sees whatever pacCOM sets by default.
                    p=new pacCOM();

                    if (t.Length > 1)  //t[t.Length - 1]=device Name
                    {
                        pacName = t[t.Length - 1];  //COM Port
                        // The Substring call is safe here, because a match on "COM" means the name
                        // has at least three characters.
                        if (pacName.IndexOf("COM") >= 0 && pacName.Substring(0, 3).ToUpper() == "COM")
                        {
                            // The switch handles names of 4 to 6 characters and trims trailing
                            // characters after the digits, where each digit is judged by
                            // Var.IsNumeric. For example, "COM12" is kept whole, "COM3a" becomes
                            // "COM3", "COM12a" becomes "COM12", and "COM1ab" becomes "COM1". Names
                            // of any other length set nothing.
                            switch (pacName.Length)
                            {
                                case 4:
                                    if (Var.IsNumeric(pacName.Substring(3, 1)))
                                    {
                                        p.portName = pacName;
                                    }
                                    break;
                                case 5:
                                    if (Var.IsNumeric(pacName.Substring(3, 1)) && Var.IsNumeric(pacName.Substring(4, 1)))
                                    {
                                        p.portName = pacName;
                                    }
                                    else
                                    {
                                        p.portName = pacName.Substring(0, 4);
                                    }
                                    break;
                                case 6:
                                    if (Var.IsNumeric(pacName.Substring(3, 1)) && Var.IsNumeric(pacName.Substring(4, 1)) && Var.IsNumeric(pacName.Substring(5, 1)))
                                    {
                                        p.portName = pacName;
                                    }
                                    else if (Var.IsNumeric(pacName.Substring(3, 1)) && Var.IsNumeric(pacName.Substring(4, 1)))
                                    {
                                        p.portName = pacName.Substring(0, 5);
                                    }
                                    else if (Var.IsNumeric(pacName.Substring(3, 1)))
                                    {
                                        p.portName = pacName.Substring(0, 4);
                                    }
                                    break;
                            }
                        }
                    }
                    else
                    {
                        // The name has no backslash, so the whole name goes through the same
                        // length-based trimming as above.
                        pacName = pName[i];

                        if (pacName.IndexOf("COM") >= 0 && pacName.Substring(0, 3).ToUpper() == "COM")
                        {
                            switch (pacName.Length)
                            {
                                case 4:
                                    if (Var.IsNumeric(pacName.Substring(3, 1)))
                                    {
                                        p.portName = pacName;
                                    }
                                    break;
                                case 5:
                                    if (Var.IsNumeric(pacName.Substring(3, 1)) && Var.IsNumeric(pacName.Substring(4, 1)))
                                    {
                                        p.portName = pacName;
                                    }
                                    else
                                    {
                                        p.portName = pacName.Substring(0, 4);
                                    }
                                    break;
                                case 6:
                                    if (Var.IsNumeric(pacName.Substring(3, 1)) && Var.IsNumeric(pacName.Substring(4, 1)) && Var.IsNumeric(pacName.Substring(5, 1)))
                                    {
                                        p.portName = pacName;
                                    }
                                    else if (Var.IsNumeric(pacName.Substring(3, 1)) && Var.IsNumeric(pacName.Substring(4, 1)))
                                    {
                                        p.portName = pacName.Substring(0, 5);
                                    }
                                    else if (Var.IsNumeric(pacName.Substring(3, 1)))
                                    {
                                        p.portName = pacName.Substring(0, 4);
                                    }
                                    break;
                            }
                        }
                    }


                    // Only entries that ended up with a COM name get backplane settings and are
                    // added. The rest are dropped.
                    if (p.portName.IndexOf("COM") >= 0)
                    {
                        // The backplane port depends on Utility.OSPlatform and the slot count. On
                        // platforms 1 and 5, COM0 is the backplane port with startSlot 0. On
                        // platforms 2 and 3, COM1 is the backplane port with startSlot 1, but only
                        // when the slot count is positive. With 8 slots, for example, COM0 gets
                        // slots 0 to 8 on platform 1, and COM1 gets slots 1 to 8 on platforms 2
                        // and 3. Every other port and platform is marked as not backplane.
                        if (Utility.OSPlatform == 1)
                        {
                            if (p.portName == "COM0")
                            {
                                p.startSlot = 0;
                                p.endSlot = Convert.ToInt16(Platform.GetSlotCount());
                                p.isBackplaneCOM = true;
                            }
                            else
                            {
                                p.isBackplaneCOM = false;
                            }
                        }
                        else if (Utility.OSPlatform == 2)
                        {
                            if (Platform.GetSlotCount() > 0)
                            {
                                if (p.portName == "COM1")
                                {
                                    p.startSlot = 1;
                                    p.endSlot = Convert.ToInt16(Platform.GetSlotCount());
                                    p.isBackplaneCOM = true;
                                }
                                else
                                {
                                    p.isBackplaneCOM = false;
                                }
                            }
                            else
                            {
                                p.isBackplaneCOM = false;
                            }
                        }
                        else if (Utility.OSPlatform == 3)
                        {
                            if (Platform.GetSlotCount() > 0)
                            {
                                if (p.portName == "COM1")
                                {
                                    p.startSlot = 1;
                                    p.endSlot = Convert.ToInt16(Platform.GetSlotCount());
                                    p.isBackplaneCOM = true;
                                }
                                else
                                {
                                    p.isBackplaneCOM = false;
                                }
                            }
                            else
                            {
                                p.isBackplaneCOM = false;
                            }
                        }
                        else if (Utility.OSPlatform == 5)
                        {
                            if (p.portName == "COM0")
                            {
                                // On platform 5, the named device keeps COM0 off the backplane and
                                // flags it with xVBoard instead, and no slot range is set for it.
                                if (Utility.PacName == "WP5231")
                                {
                                    p.isBackplaneCOM = false;
                                    p.xVBoard = true;
                                }
                                else
                                {
                                    p.startSlot = 0;
                                    p.endSlot = Convert.ToInt16(Platform.GetSlotCount());
                                    p.isBackplaneCOM = true;
                                }
                            }
                            else
                            {
                                p.isBackplaneCOM = false;
                            }
                        }
                        else
                        {
                            p.isBackplaneCOM = false;
                        }

                        // The port number is the text after "COM", so "COM12" gives 12. If that
                        // text is not a whole number, or is larger than 32767, Convert throws
                        // here. The method then ends with the list only partly rebuilt.
                        p.portNum = Convert.ToInt16(p.portName.Substring(3));
                        pacPortList.Add(p);
                    }
                }
            }

            // When no usable port is found, a single COM1 placeholder with slots 0 to 256 is
            // added, so lookups still have an entry. validCom is set to false on it so callers can
            // tell it is not a real port. Because pacCOM is a reference type, setting validCom
            // after the Add still changes the entry in the list. portNum is left as pacCOM
            // initializes it.
            if (pacPortList.Count == 0)
            {
                pacCOM pac = new pacCOM();
                pac.portName = "COM1";
                pac.isBackplaneCOM = false;
                pac.startSlot = 0;
                pac.endSlot = 256;
                pacPortList.Add(pac);
                pac.validCom = false;   //Invalid COM port
            }
        }

        /// <summary>
        /// Reset all client port activated property.
        /// </summary>
        public static void ResetClientPortActiveFlag()
        {
            // This clears the activated flag on every pooled client, but the clients stay in the
            // pool.
            Document.TLog("Search", "ResetClientPortActiveFlag");
            foreach (ClientPort client in clientList)
            {
                client.sOption.activated = false;
            }
        }

        /// <summary>
        /// Add client port into client pool.
        /// </summary>
        /// <param name="clientp">Client port object</param>
        public static void AddClientPortToPool(ClientPort clientp)
        {
            Document.TLog("Search", "AddClientPortToPool");
            // Duplicates are detected per interface. A serial client counts as a duplicate when a
            // serial client with the same portNum is already pooled. Any other client counts as a
            // duplicate when a TCP/IP client with the same remotePAC, IP and tcpPort exists. A
            // duplicate is dropped silently and the existing entry is kept, so the caller's object
            // is not the one stored.
            if (clientp.CommInterface == CommunicationInterface.udpCS_Serial)
            {
                foreach (ClientPort c in clientList)
                {
                    if (c.CommInterface == CommunicationInterface.udpCS_Serial && c.portNum == clientp.portNum)
                    {
                        return;
                    }
                }
                clientList.Add(clientp);
            }
            else
            {
                // If a tcp client port with the same pacname, ip address and port exists, the new port is not added.
                foreach (ClientPort c in clientList)
                {
                    if (c.CommInterface == CommunicationInterface.udpCS_TCPIP && c.remotePAC == clientp.remotePAC
                        && c.IP == clientp.IP && c.tcpPort == clientp.tcpPort)
                    {
                        return;
                    }
                }
                clientList.Add(clientp);
            }
        }

        /// <summary>
        /// Get client port by port parameter..
        /// </summary>
        /// <param name="port">Port number</param>
        /// <returns></returns>
        public static ClientPort GetClientPort(Int16 port)
        {
            // This matches on portNum alone, whatever the interface, and returns the first match
            // or null.
            Document.TLog("Search", "GetClientPort " + port.ToString());
            foreach (ClientPort client in clientList)
            {
                if (client.portNum == port)
                {
                    return client;
                }
            }
            return null;
        }

        /// <summary>
        /// Get client port by tcp parameter.
        /// </summary>
        /// <param name="pacName">Device name</param>
        /// <param name="ipAddr">Ip address of the destination device</param>
        /// <param name="tPort">Port number</param>
        /// <returns></returns>
        public static ClientPort GetClientPort(string pacName,string ipAddr,Int16 tPort)
        {
            Document.TLog("Search", "GetClientPort IP");
            foreach (ClientPort client in clientList)
            {
                // All three values must match exactly, using case-sensitive string comparison for
                // the name and IP. The interface is not checked.
                if (client.remotePAC == pacName && client.IP == ipAddr && client.tcpPort == tPort)
                {
                    return client;
                }
            }
            return null;
        }

        /// <summary>
        /// Remove client port from client pool.
        /// </summary>
        /// <param name="client">Client port object</param>
        public static void RemoveClientPort(ClientPort client)
        {
            Document.TLog("Search", "RemoveClientPort");
            // The index is counted by hand, and break leaves the loop before index++, so index
            // points at the first match. The removal happens after the loop because changing the
            // list inside foreach would throw.
            int index = 0;
            bool find = false;
            foreach (ClientPort cp in clientList)
            {
                // serial port
                if (cp.CommInterface == CommunicationInterface.udpCS_Serial)
                {
                    // Pooled serial entries match on portNum only.
                    if (cp.portNum == client.portNum)
                    {
                        find = true;
                        break;
                    }
                }
                else
                {
                    // Other entries match on IP and tcpPort only. Unlike AddClientPortToPool,
                    // remotePAC is not compared here.
                    if (cp.IP == client.IP && cp.tcpPort == client.tcpPort)
                    {
                        find = true;
                        break;
                    }
                }

                index++;
            }
            // If nothing matched, the list is left unchanged. Only the first match is removed.
            if (find)
            {
                clientList.RemoveAt(index);
            }
        }

        /// <summary>
        /// Start to search module.
        /// </summary>
        /// <param name="port">Port number</param>
        /// <returns></returns>
        public static bool SearchClientPort(Int16 port)
        {
            // StartSearch runs on the first client whose portNum matches. A false return means no
            // such client exists and nothing was started.
            Document.TLog("Search", "SearchClientPort");
            foreach (ClientPort client in clientList)
            {
                if (client.portNum == port)
                {
                    client.StartSearch();
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Stop to search module.
        /// </summary>
        /// <param name="port">Port number</param>
        /// <returns></returns>
        public static bool StopSearchClientPort(Int16 port)
        {
            // This mirrors SearchClientPort: StopSearch runs on the first client with the given
            // portNum, and false means none was found.
            Document.TLog("Search", "StopSearchClientPort");
            foreach (ClientPort client in clientList)
            {
                if (client.portNum == port)
                {
                    client.StopSearch();
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Get last port number.
        /// </summary>
        /// <param name="currPort">Port to be returned</param>
        /// <param name="ipAddr">IP address</param>
        /// <param name="pacName">Remote device name</param>
        /// <returns></returns>
        public static bool GetLastPort(ref Int16 currPort,ref string ipAddr,ref string pacName)
        {
            // This reads the port value from the CURRENT section of search\searchConfig.ini under
            // the application path, with "1" as the default text. Only currPort is set here. When
            // the key is missing, currPort becomes 1 and the method returns false. Text that is
            // not a number makes Convert throw.
            Document.TLog("Search", "GetLastPort");
            bool find=false;
            string sKey="CURRENT";

            string ret=string.Empty;
            INI ini= new INI(Platform.GetAppPath() + "\\search\\searchConfig.ini",false);
            find = ini.ReadINI(sKey, "port", "1", ref ret);
            if (find)
            {
                currPort = Convert.ToInt16(ret);
            }
            else
            {
                currPort = 1;
            }

            return find;
        }

        public static bool scanFlag = false;


        public static pacCOM GetPacCOM(short portNum)
        {
            // Null entries are skipped. The first entry with the given portNum is returned, or
            // null if none matches.
            foreach (pacCOM pcom in pacPortList)
            {
                if (pcom != null)
                {
                    if (pcom.portNum == portNum) return pcom;
                }
            }
            return null;
        }


        public static void ExportXML(string filePath)
        {
            Document.TLog("Steps", "ExportXML");

            // A new document is created on each call, so repeated exports do not add onto the
            // previous export's nodes.
            xmlDoc = new XmlDocument();
            // The declaration must be appended before the root element, because XML allows it only
            // at the start. XmlDocument.Save then writes the file in the encoding named here.
            XmlDeclaration decl = xmlDoc.CreateXmlDeclaration("1.0", "gb2312", null);
            xmlDoc.AppendChild(decl);

            CreateRootElement(filePath);
        }

        
        private static void CreateRootElement(string filePath)
        {
            Document.TLog("Steps", "CreateRootElement");

            // The output is one root element, with one child per pooled client named "COM" plus
            // its portNum (portNum 3 gives COM3), and inside it one element per module found on
            // that client. Each module element is named by Utility.ToIOXML.
            XmlElement root = xmlDoc.CreateElement("LANNOTRA");
            xmlDoc.AppendChild(root);

            foreach (ClientPort cp in clientList)
            {
                XmlElement comPort = xmlDoc.CreateElement("COM" + cp.portNum.ToString());

                foreach (CIO cio in cp.searchIOList)
                {
                    XmlElement IO = xmlDoc.CreateElement(Utility.ToIOXML(cio));

                    XmlElement type = xmlDoc.CreateElement("Module_Type");
                    // For T modules, a module with a slot of zero or more that is not ru87K is
                    // recorded as Local_SerialIO "Slot_n" (slot 2 gives "Slot_2"). Otherwise it
                    // gets an empty Remote_IO attribute. A Parallel module gets Local_Parallel
                    // only under the matching remote8K test. Any other module type gets an empty
                    // Module_Type element.
                    if (cio.module.moduleType == (int)ModuleType.T)
                    {
                        if (cio.slotLocate >= 0 && !cio.module.ru87K)
                            type.SetAttribute("Local_SerialIO", "Slot_" + cio.slotLocate.ToString());
                        else type.SetAttribute("Remote_IO", "");

                    }
                    else if (cio.module.moduleType == (int)ModuleType.Parallel)
                    {
                        if (cio.slotLocate >= 0 && !cio.module.remote8K)
                            type.SetAttribute("Local_Parallel", "Slot_" + cio.slotLocate.ToString());
                    }

                    IO.AppendChild(type);
                    if (cio.module.diCh > 0) 
                    {
                        XmlElement DI = xmlDoc.CreateElement("DI");
                        DI.SetAttribute("DI_Num", cio.module.diCh.ToString());
                         
                        // Per-channel DI entries are written only for T modules, and they take
                        // HexBytes from piPattern at the DI channel index. So piPattern needs at
                        // least diCh entries for these modules.
                        if(cio.module.moduleType == (int)ModuleType.T)
                        {                        
                            for (int i = 0; i < cio.module.diCh; i++)
                            {
                                XmlElement diValue = xmlDoc.CreateElement("DI_" + i.ToString());
                                diValue.SetAttribute("HexBytes", cio.module.piPattern[i].HexBytes.ToString());
                                DI.AppendChild(diValue);
                            }
                        }

                        IO.AppendChild(DI);
                    }
                    if (cio.module.doCh > 0) 
                    {
                        XmlElement DO = xmlDoc.CreateElement("DO");
                        DO.SetAttribute("DO_Num", cio.module.doCh.ToString());

                        XmlElement safeValue = xmlDoc.CreateElement("DO_PowerON_Safe_Value");
                        // The value is formatted as eight uppercase hex digits plus "h", so 0x0F
                        // is written as "0000000Fh".
                        safeValue.SetAttribute("PowerOnValue", cio.module.doPattern.PowerOnValue.ToString("X8") + "h");
                        safeValue.SetAttribute("SafeValue", cio.module.doPattern.SafeValue.ToString("X8") + "h");
                        DO.AppendChild(safeValue);
                        IO.AppendChild(DO);
                    }
                    if (cio.module.aiCh > 0) 
                    {
                        XmlElement AI = xmlDoc.CreateElement("AI");
                        AI.SetAttribute("AI_Num", cio.module.aiCh.ToString());
                        // Each AI channel records whether it is enabled, the name of its data
                        // format (from Var.formatString), its type code as two hex digits plus "h"
                        // (8 gives "08h"), and its description.
                        for (int i = 0; i < cio.module.aiCh; i++)
                        {
                            XmlElement aiValue = xmlDoc.CreateElement("AI_" + i.ToString());
                            aiValue.SetAttribute("Enabled", cio.module.aiPattern[i].ChEnable.ToString());
                            aiValue.SetAttribute("DataFormat", Var.formatString[cio.module.aiPattern[i].DataFormat]);
                            aiValue.SetAttribute("TypeCode", cio.module.aiPattern[i].TypeCode.ToString("X2") + "h");

                            aiValue.SetAttribute("TypeDesc", cio.module.aiPattern[i].TypeDesc);
                            // ModbusScale is written only for engineering format when a protocol
                            // above None is in use. It is looked up in Var.gMEnginSize by the
                            // channel's type code.
                            if (cio.module.useDataFormat == (int)DataFormat.engineer && cio.useProtocol > (int)Protocol.None) aiValue.SetAttribute("ModbusScale", Var.gMEnginSize[cio.module.aiPattern[i].TypeCode].ToString());
                            // HexBytes is written when a protocol is in use or the format is
                            // percent. It is "4" only for the ef channel of an ID containing
                            // iSN201 or iSN-201, and "2" for every other channel.
                            if (cio.useProtocol > (int)Protocol.None || cio.module.useDataFormat == (int)DataFormat.percent)
                            {
                                if ((cio.module.ID.IndexOf("iSN201") >= 0 || cio.module.ID.IndexOf("iSN-201") >= 0) && i == (int)ItemAPI_99.ef)
                                    aiValue.SetAttribute("HexBytes", "4");
                                else aiValue.SetAttribute("HexBytes", "2");
                            }

                            AI.AppendChild(aiValue);
                        }
                        IO.AppendChild(AI);
                    }
                    if (cio.module.aoCh > 0) 
                    {
                        XmlElement AO = xmlDoc.CreateElement("AO");
                        AO.SetAttribute("AO_Num", cio.module.aoCh.ToString());
                        for (int i = 0; i < cio.module.aoCh; i++)
                        {
                            XmlElement aoValue = xmlDoc.CreateElement("AO_" + i.ToString());
                            aoValue.SetAttribute("DataFormat", Var.formatString[cio.module.aoPattern[i].DataFormat]);
                            aoValue.SetAttribute("TypeCode", cio.module.aoPattern[i].TypeCode.ToString("X2") + "h");
                            aoValue.SetAttribute("TypeDesc", cio.module.aoPattern[i].TypeDesc);
                            // In percent format the AO values are written as hex. The mask keeps
                            // the low 16 bits so that four digits are printed; for example, -1 is
                            // written as "FFFFh" rather than eight digits. In other formats the
                            // float values are written using Var.provider, so the number format
                            // follows that provider.
                            if (cio.module.useDataFormat == (int)DataFormat.percent)
                            {
                                aoValue.SetAttribute("PowerOnValue", (cio.module.aoPattern[i].hPowerOnValue & 0xFFFF).ToString("X4") + "h");
                                aoValue.SetAttribute("SafeValue", (cio.module.aoPattern[i].hSafeValue & 0xFFFF).ToString("X4") + "h");
                            }
                            else
                            {
                                aoValue.SetAttribute("PowerOnValue", cio.module.aoPattern[i].fPowerOnValue.ToString(Var.provider));
                                aoValue.SetAttribute("SafeValue", cio.module.aoPattern[i].fSafeValue.ToString(Var.provider));
                            }

                            // The scale index keeps bits 4 and 5 of the type code and adds 48. For
                            // example, type code 0x05 gives 48 and 0x32 gives 0x30 + 48 = 96. The
                            // index can therefore only be 48, 64, 80 or 96, and gMEnginSize must
                            // reach index 96.
                            if (cio.module.useDataFormat == (int)DataFormat.engineer && cio.useProtocol > (int)Protocol.None) aoValue.SetAttribute("ModbusScale", Var.gMEnginSize[(cio.module.aoPattern[i].TypeCode & 0x30) + 48].ToString());
                            AO.AppendChild(aoValue);
                        }
                        IO.AppendChild(AO);
                    }
                    if (cio.module.cfCh > 0) 
                    {
                        // PI channels are counted by cfCh but read from piPattern, the same array
                        // the DI section uses, with both starting at index 0.
                        XmlElement PI = xmlDoc.CreateElement("PI");
                        PI.SetAttribute("PI_Num", cio.module.cfCh.ToString());
                        for (int i = 0; i < cio.module.cfCh; i++)
                        {
                            XmlElement piValue = xmlDoc.CreateElement("PI_" + i.ToString());
                            piValue.SetAttribute("Enabled", cio.module.piPattern[i].ChEnable.ToString());
                            piValue.SetAttribute("HexFormat", cio.module.piPattern[i].UseHexFormat.ToString());
                            piValue.SetAttribute("HexBytes", cio.module.piPattern[i].HexBytes.ToString());
                            piValue.SetAttribute("TypeCode", cio.module.piPattern[i].TypeCode.ToString("X2") + "h");
                            piValue.SetAttribute("TypeDesc", cio.module.piPattern[i].TypeDesc);
                            PI.AppendChild(piValue);
                        }
                        IO.AppendChild(PI);
                    }
                    if (cio.module.pwmCh > 0) 
                    {
                        // Only the PWM channel count is exported. No per-channel data is written.
                        XmlElement PO = xmlDoc.CreateElement("PO");
                        PO.SetAttribute("PO_Num", cio.module.pwmCh.ToString());
                        IO.AppendChild(PO);
                    }
                    // The watchdog timeout is written using Var.provider. The Overwrited attribute
                    // is added only when a protocol above None is in use.
                    if(cio.module.hasWDT)
                    {
                        XmlElement WDT = xmlDoc.CreateElement("WDT");

                        XmlElement wdtCfg = xmlDoc.CreateElement("WDT_Config");
                        wdtCfg.SetAttribute("Timeout", cio.module.wdtTimeout.ToString(Var.provider));
                        wdtCfg.SetAttribute("Enabled", cio.module.wdtEnable.ToString());
                        if (cio.useProtocol > (int)Protocol.None)
                        {
                            wdtCfg.SetAttribute("Overwrited", cio.module.wdtOverwrite.ToString());
                        }

                        WDT.AppendChild(wdtCfg);
                        IO.AppendChild(WDT);
                    }

                    // Each module element is attached only after all of its sections are built.
                    // Modules appear in the order of searchIOList, and ports in the order of
                    // clientList.
                    comPort.AppendChild(IO);
                }
                root.AppendChild(comPort);
            }
            // Save overwrites any file already at filePath. Nothing here catches I/O errors, so
            // they propagate to the caller of ExportXML.
            xmlDoc.Save(filePath);
        }

    }
}
