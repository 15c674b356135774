/*
 * Keeps two static registries shared by the whole program: the serial ports found on this
 * controller (pacPortList) and the client ports used to search for I/O modules (clientList).
 * LoadPacPortList rebuilds the port list from the system's serial port names, cuts each name down
 * to "COM" plus its digits, and marks at most one port as the backplane port with a slot range
 * chosen by Utility.OSPlatform. The GetPacCOM overloads look ports up in that list. Client ports
 * are added with duplicate checks, found by serial port number or by TCP endpoint, removed, and
 * told to start or stop searching. ExportXML writes the modules each client has found to an XML
 * file, and GetLastPort reads the last used port number from an INI file. The lists are plain List
 * objects with no locking.
 */
using System;
using System.IO.Ports;
using System.Threading;
using System.Net.Sockets;
using System.Xml;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using LANNOTRA;

namespace LANNOTRA
{
    public static class ClientPool
    {
        /// <summary>
        /// Document built by the export; it is replaced by a new instance on each export, so
        /// between calls it holds only the tree from the latest export.
        /// </summary>
        private static XmlDocument xmlDoc = new XmlDocument();
        /// <summary>
        /// Filled only by LoadPacPortList, which clears it first; after a load it is never empty,
        /// because a placeholder entry is added when no port qualifies.
        /// </summary>
        public static List<pacCOM> pacPortList = new List<pacCOM>();
        /// <summary>
        /// Holds serial and TCP client ports together; AddClientPortToPool keeps at most one serial
        /// entry per port number and one TCP entry per device name, IP and TCP port, and every
        /// lookup returns the first match in insertion order.
        /// </summary>
        public static List<ClientPort> clientList = new List<ClientPort>();

        public static bool scanFlag=false;

        private static Thread ScanThread;

        /// <summary>
        /// Return the specified pacCOM object in pacPortList.
        /// </summary>
        /// <param name="portName">port name</param>
        /// <returns></returns>
        public static pacCOM GetPacCOM(string portName)
        {
            // Linear search on the exact port name, e.g. "COM3"; a name that differs in case, such
            // as "com3", finds nothing and null is returned.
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
        /// Return the specified pacCOM object in pacPortList.
        /// </summary>
        /// <param name="portNum">port number</param>
        /// <returns></returns>
        public static pacCOM GetPacCOM(short portNum)
        {
            // Same search keyed on the parsed port number; null entries are skipped and, if two
            // entries share a number, the earlier one wins.
            foreach (pacCOM p in pacPortList)
            {
                if (p != null && p.portNum == portNum)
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
            // A returned name may carry a path before the port name, separated by backslashes;
            // both forms are handled below.
            string[] pName=SerialPort.GetPortNames();

            // Clearing first means the list is rebuilt from scratch on each call, so entries from
            // an earlier load never survive.
            pacPortList.Clear();
            string pacName=string.Empty;

            for (int i = 0; i < pName.Length; i++)
            {
                pacCOM p;
                // Names without "COM" anywhere in them are skipped and get no entry.
                if(pName[i].IndexOf("COM")>=0)
                {
                    // Splitting on the backslash leaves the port name in the last piece, e.g. a
                    // name ending in "\COM5" yields "COM5".
                    string[] t = pName[i].Split('\\');

                    p=new pacCOM();

                    if (t.Length > 1)  //t[t.Length - 1]=device Name
                    {
                        pacName = t[t.Length - 1];  //COM Port
                        // The name must start with "COM"; the IndexOf test guarantees at least
                        // three characters, so Substring(0, 3) stays in range.
                        if (pacName.IndexOf("COM") >= 0 && pacName.Substring(0, 3).ToUpper() == "COM")
                        {
                            // Keeps "COM" plus up to three leading digits and drops trailing
                            // non-digits: "COM7" and "COM12" stay as they are, "COM3x" becomes
                            // "COM3", and "COM12a" becomes "COM12". Names of other lengths, or
                            // with no digit right after "COM", match no branch, and portName keeps
                            // whatever a new pacCOM starts with.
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
                                    // Tried from three digits down to one, so "COM123" stays
                                    // whole, "COM12a" becomes "COM12" and "COM1ab" becomes "COM1";
                                    // if the fourth character is not a digit, no branch assigns.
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
                        // A name without a backslash is used whole and goes through the same
                        // normalization as the path form above.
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


                    // Only entries whose normalized name still contains "COM" are kept and
                    // numbered.
                    if (p.portName.IndexOf("COM") >= 0)
                    {
                        // Utility.OSPlatform values 1 and 5 make COM0 the backplane port with
                        // slots from 0, and values 2 and 3 make COM1 the backplane port with slots
                        // from 1, but only when Platform.GetSlotCount() is positive. Every other
                        // port, and every port under any other platform value, gets isBackplaneCOM
                        // false.
                        if (Utility.OSPlatform == 1)
                        {
                            if (p.portName == "COM0")
                            {
                                p.startSlot = 0;
                                // endSlot is the slot count itself, e.g. a count of 8 stores the
                                // range 0 to 8.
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
                                // With platform value 5, a controller whose PacName is "WP5231"
                                // gets COM0 as a non-backplane port flagged xVBoard, and no slot
                                // range is set.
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

                        // The port number is the text after "COM", e.g. "COM12" gives 12; after
                        // normalization only digits remain there.
                        p.portNum = Convert.ToInt16(p.portName.Substring(3));
                        pacPortList.Add(p);
                    }
                }
            }

            // When nothing qualifies, a placeholder COM1 with slots 0 to 256 is added and marked
            // with validCom false, so callers can tell it from a real port; portNum is not set for
            // it.
            if (pacPortList.Count == 0)
            {
                pacCOM pac = new pacCOM();
                pac.portName = "COM1";
                pac.isBackplaneCOM = false;
                pac.startSlot = 0;
                pac.endSlot = 256;
                pacPortList.Add(pac);
                // Setting validCom after Add still changes the stored entry, because pacCOM is a
                // reference type (GetPacCOM can return null for it).
                pac.validCom = false;   //Invalid COM port
            }
        }
        /// <summary>
        /// Export all client port and remote ic channels.
        /// </summary>
        /// <param name="filePath">The file save to</param>
        public static void ExportXML(string filePath)
        {
            Document.TLog("Search", "ExportXML");
            // Building the tree and writing the file both happen in CreateRootElement, so
            // ExportXML returns only after xmlDoc.Save has finished or thrown.
            xmlDoc = new XmlDocument();
            XmlDeclaration dec = xmlDoc.CreateXmlDeclaration("1.0", "gb2312", null);
            xmlDoc.AppendChild(dec);
            CreateRootElement(filePath);
        }
        /// <summary>
        /// Create root element which is the root of XML file.
        /// </summary>
        /// <param name="filePath">The file save to</param>
        private static void CreateRootElement(string filePath)
        {
            Document.TLog("Search", "CreateRootElement");
            // Builds the tree under a root named LANNOTRA: one child per client, one grandchild
            // per module in that client's searchIOList, and under each module a Module_Type
            // element followed by DI, DO, AI, AO, PI, PO and WDT sections whenever that channel
            // count is positive or the module has a watchdog.
            xmlDoc = new XmlDocument();
            XmlElement rootElem = xmlDoc.CreateElement("LANNOTRA");
            xmlDoc.AppendChild(rootElem);

            foreach (ClientPort client in clientList)
            {
                // Element names come from the port number, e.g. portNum 3 gives <COM3>; TCP
                // clients are named the same way.
                XmlElement eachClient = xmlDoc.CreateElement("COM" + client.portNum.ToString());
                // Export local ic channel
                foreach (CIO cio in client.searchIOList)
                {
                    // The module element's name comes from Utility.ToIOXML; CreateElement throws
                    // XmlException if that text is not a valid XML name.
                    XmlElement eachCIO = xmlDoc.CreateElement(Utility.ToIOXML(cio));

                    //Module_Type:
                    XmlElement eMType = xmlDoc.CreateElement("Module_Type");

                    // Module_Type is always appended. I7000 modules get "Local_SerialIO" =
                    // "Slot_n" when slotLocate is 0 or more and ru87K is false, and an empty
                    // "Remote_IO" attribute otherwise. I8000 modules get "Local_Parallel" only
                    // when the slot is valid and remote8K is false. In every other case the
                    // element has no attributes.
                    if (cio.module.moduleType == ClientDevice.IOMT_I7000)
                    {
                        if (cio.slotLocate >= 0 && !cio.module.ru87K)
                        {
                            eMType.SetAttribute("Local_SerialIO", "Slot_" + cio.slotLocate.ToString());
                        }
                        else
                        {
                            eMType.SetAttribute("Remote_IO", "");
                        }
                    }
                    else if (cio.module.moduleType == ClientDevice.IOMT_I8000)
                    {
                        if (cio.slotLocate >= 0 && !cio.module.remote8K)
                        {
                            eMType.SetAttribute("Local_Parallel", "Slot_" + cio.slotLocate.ToString());
                        }
                    }


                    eachCIO.AppendChild(eMType);

                    //DI:
                    if (cio.module.diCh > 0)
                    {
                        XmlElement eDI = xmlDoc.CreateElement("DI");
                        eDI.SetAttribute("DI_Num", cio.module.diCh.ToString());
                        // Per-channel DI entries are written only when moduleType is -1, and they
                        // read piPattern by DI index, so piPattern must then hold at least diCh
                        // entries.
                        if (cio.module.moduleType == -1)
                        {
                            for (int i = 0; i < cio.module.diCh; i++)
                            {
                                XmlElement eDIChn = xmlDoc.CreateElement("DI_" + i.ToString());
                                eDIChn.SetAttribute("HexBytes", cio.module.piPattern[i].HexBytes.ToString());
                                eDI.AppendChild(eDIChn);
                            }
                        }
                        eachCIO.AppendChild(eDI);
                    }
                    //DO:
                    if (cio.module.doCh > 0)
                    {
                        XmlElement eDO = xmlDoc.CreateElement("DO");
                        eDO.SetAttribute("DO_Num", cio.module.doCh.ToString());

                        XmlElement eDO_PowerOn_safevalue = xmlDoc.CreateElement("DO_PowerON_Safe_Value");
                        // Values are written as eight hex digits plus "h", e.g. a PowerOnValue of
                        // 255 becomes "000000FFh".
                        eDO_PowerOn_safevalue.SetAttribute("PowerOnValue", cio.module.doPattern.PowerOnValue.ToString("X8") + "h");
                        eDO_PowerOn_safevalue.SetAttribute("SafeValue", cio.module.doPattern.SafeValue.ToString("X8") + "h");
                        eDO.AppendChild(eDO_PowerOn_safevalue);

                        eachCIO.AppendChild(eDO);
                    }

                    //AI:
                    if (cio.module.aiCh > 0)
                    {
                        XmlElement eAI = xmlDoc.CreateElement("AI");
                        eAI.SetAttribute("AI_Num", cio.module.aiCh.ToString());

                        // Each AI channel reads aiPattern[i], so aiPattern needs aiCh entries;
                        // DataFormat is used as an index into Var.formatString.
                        for (int i = 0; i < cio.module.aiCh; i++)
                        {
                            XmlElement eEachAi = xmlDoc.CreateElement("AI_" + i.ToString());
                            eEachAi.SetAttribute("Enabled", cio.module.aiPattern[i].ChEnable.ToString());
                            eEachAi.SetAttribute("DataFormat", Var.formatString[cio.module.aiPattern[i].DataFormat]);
                            eEachAi.SetAttribute("TypeCode", cio.module.aiPattern[i].TypeCode.ToString("X2") + "h");
                            eEachAi.SetAttribute("TypeDesc", cio.module.aiPattern[i].TypeDesc);

                            // ModbusScale is written only for analog format with a protocol above
                            // PROTOCOL_CLASS_RTU, and it is read from Var.gMEnginSize indexed by
                            // the channel's TypeCode.
                            if (cio.module.useDataFormat == ClientDevice.FORMAT_ANALOG && cio.useProtocol > Protocol_IDClass.PROTOCOL_CLASS_RTU) //For all IO (Except Protocol SL, Winpac HLI, WinCon HLI)
                            {
                                eEachAi.SetAttribute("ModbusScale", Var.gMEnginSize[cio.module.aiPattern[i].TypeCode].ToString());
                            }





                            // HexBytes is written when the protocol is above the RTU class, or
                            // when the module uses hex format under any protocol.
                            if (cio.useProtocol > Protocol_IDClass.PROTOCOL_CLASS_RTU || (cio.module.useDataFormat == ClientDevice.FORMAT_HEX))
                            {
                                //for iSN-201, channel 5 is 4 byte; all other channels are 2 byte.
                            	if ((cio.module.ID.IndexOf("iSN201") >= 0) || (cio.module.ID.IndexOf("iSN-201") >= 0))
                            	{
	                                if (i == 5)
                                	{
                                   		eEachAi.SetAttribute("HexBytes", "4");
                            		}
	                                else
                                	{
                                		eEachAi.SetAttribute("HexBytes", "2");
                                	}
                            	}
								else
								{
                            		eEachAi.SetAttribute("HexBytes", "2");
								}
                            }
                            eAI.AppendChild(eEachAi);
                        }
                        eachCIO.AppendChild(eAI);
                    }

                    //AO: 
                    if (cio.module.aoCh > 0)
                    {
                        XmlElement eAO = xmlDoc.CreateElement("AO");
                        eAO.SetAttribute("AO_Num", cio.module.aoCh.ToString());
                        for (int i = 0; i < cio.module.aoCh; i++)
                        {
                            XmlElement eEachAo = xmlDoc.CreateElement("AO_" + i.ToString());
                            eEachAo.SetAttribute("DataFormat", Var.formatString[cio.module.aoPattern[i].DataFormat]);
                            eEachAo.SetAttribute("TypeCode", cio.module.aoPattern[i].TypeCode.ToString("X2") + "h");
                            eEachAo.SetAttribute("TypeDesc", cio.module.aoPattern[i].TypeDesc);
                            if (cio.module.useDataFormat == ClientDevice.FORMAT_HEX)
                            {
                                // Hex values are masked to their low 16 bits before formatting,
                                // e.g. -1 becomes "FFFFh" and 0x12345 becomes "2345h".
                                eEachAo.SetAttribute("PowerOnValue", (cio.module.aoPattern[i].hPowerOnValue & 0xFFFF).ToString("X4") + "h");
                                eEachAo.SetAttribute("SafeValue", (cio.module.aoPattern[i].hSafeValue & 0xFFFF).ToString("X4") + "h");
                            }
                            else
                            {
                                // Non-hex values are floats formatted through Var.provider rather
                                // than the current culture.
                                eEachAo.SetAttribute("PowerOnValue", cio.module.aoPattern[i].fPowerOnValue.ToString(Var.provider));
                                eEachAo.SetAttribute("SafeValue", cio.module.aoPattern[i].fSafeValue.ToString(Var.provider));
                            }

                            if (cio.module.useDataFormat == ClientDevice.FORMAT_ANALOG && cio.useProtocol > Protocol_IDClass.PROTOCOL_CLASS_RTU)//For all IO (Except Protocol SL, Winpac HLI, WinCon HLI)
                            {
                                // The scale index keeps only bits 4 and 5 of TypeCode and adds
                                // 0x30, so it is always 0x30, 0x40, 0x50 or 0x60: TypeCode 0x32
                                // gives 0x30 + 0x30 = 0x60, and TypeCode 0x0A gives 0x00 + 0x30 =
                                // 0x30.
                                eEachAo.SetAttribute("ModbusScale", Var.gMEnginSize[(cio.module.aoPattern[i].TypeCode & 0x30) + 0x30].ToString());
                            }

                            eAO.AppendChild(eEachAo);
                        }
                        eachCIO.AppendChild(eAO);
                    }

                    //PI:
                    if (cio.module.cfCh > 0)
                    {
                        XmlElement ePI = xmlDoc.CreateElement("PI");
                        ePI.SetAttribute("PI_Num", cio.module.cfCh.ToString());

                        // Counter channels read piPattern[i], the same array the DI section reads
                        // when moduleType is -1.
                        for (int i = 0; i < cio.module.cfCh; i++)
                        {
                            XmlElement eEachPiCh = xmlDoc.CreateElement("PI_" + i.ToString());
                            eEachPiCh.SetAttribute("Enabled", cio.module.piPattern[i].ChEnable.ToString());
                            eEachPiCh.SetAttribute("HexFormat", cio.module.piPattern[i].UseHexFormat.ToString());
                            eEachPiCh.SetAttribute("HexBytes", cio.module.piPattern[i].HexBytes.ToString());
                            eEachPiCh.SetAttribute("TypeCode", cio.module.piPattern[i].TypeCode.ToString("X2") + "h");
                            eEachPiCh.SetAttribute("TypeDesc", cio.module.piPattern[i].TypeDesc);

                            ePI.AppendChild(eEachPiCh);
                        }
                        eachCIO.AppendChild(ePI);
                    }

                    //PO:
                    if (cio.module.pwmCh > 0)
                    {
                        // Only the PO channel count is exported; no per-channel data is written.
                        XmlElement ePO = xmlDoc.CreateElement("PO");
                        ePO.SetAttribute("PO_Num", cio.module.pwmCh.ToString());
                        eachCIO.AppendChild(ePO);
                    }

                    //WDT:
                    if (cio.module.hasWDT)
                    {
                        XmlElement eWDT = xmlDoc.CreateElement("WDT");
                        XmlElement eWDT_cfg = xmlDoc.CreateElement("WDT_Config");
                        eWDT_cfg.SetAttribute("Timeout", cio.module.wdtTimeout.ToString(Var.provider));
                        eWDT_cfg.SetAttribute("Enabled", cio.module.wdtEnable.ToString());
                        // The Overwrited attribute is written only for protocols above the RTU
                        // class.
                        if (cio.useProtocol > Protocol_IDClass.PROTOCOL_CLASS_RTU)//For all IO (Except Protocol SL, Winpac HLI, WinCon HLI)
                        {
                            eWDT_cfg.SetAttribute("Overwrited", cio.module.wdtOverwrite.ToString());
                        }
                        eWDT.AppendChild(eWDT_cfg);

                        eachCIO.AppendChild(eWDT);
                    }

                    eachClient.AppendChild(eachCIO);
                }

                rootElem.AppendChild(eachClient);
            }

            // The whole document is written in one call; I/O errors propagate to the caller, and
            // xmlDoc keeps the tree afterwards.
            xmlDoc.Save(filePath);
        }
        /// <summary>
        /// Reset all client port activated property.
        /// </summary>
        public static void ResetClientPortActiveFlag()
        {
            Document.TLog("Search", "ResetClientPortActiveFlag");
            // Clears the flag on every client, serial and TCP alike.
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
            // Serial ports are unique by port number among serial entries. Every other interface
            // is checked against TCP entries by device name, IP and TCP port. A duplicate is
            // dropped without notice, and later lookups return the entry already stored.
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
                    // Only entries whose interface is udpCS_TCPIP are compared, so a non-serial
                    // port of another kind never counts as a duplicate of one.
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
            // Returns the first client with this port number, whatever its interface, or null.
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
                // Exact string comparison on device name and IP plus equal TCP port; the interface
                // is not checked.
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
            int index = 0;
            bool find = false;
            // The kind of match is decided by the stored entry, not by the argument: serial
            // entries match on portNum, and all others on IP and tcpPort only, without comparing
            // remotePAC.
            foreach (ClientPort cp in clientList)
            {
                // serial port
                if (cp.CommInterface == CommunicationInterface.udpCS_Serial)
                {
                    if (cp.portNum == client.portNum)
                    {
                        find = true;
                        break;
                    }
                }
                else
                {
                    if (cp.IP == client.IP && cp.tcpPort == client.tcpPort)
                    {
                        find = true;
                        break;
                    }
                }

                // Because break comes before the increment, index stays at the position of the
                // match when one is found.
                index++;
            }
            if (find)
            {
                // Removal waits until after the loop because changing a List during foreach throws
                // InvalidOperationException; only the first match is removed.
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
            Document.TLog("Search", "SearchClientPort");
            // The first client with the port number has its search started; true means such a
            // client existed and StartSearch was called, not that the search succeeded.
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
            Document.TLog("Search", "StopSearchClientPort");
            // Mirrors SearchClientPort: stops the first client with this port number and returns
            // false when none has it.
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
            Document.TLog("Search", "GetLastPort");
            bool find=false;
            // The port is stored under the CURRENT section with key "port".
            string sKey="CURRENT";

            string ret=string.Empty;
            // The file is searchConfig.ini in the search folder under Platform.GetAppPath().
            INI ini= new INI(Platform.GetAppPath() + "\\search\\searchConfig.ini",false);
            // "1" is passed as the default value; find reports whether the read succeeded.
            find = ini.ReadINI(sKey, "port", "1", ref ret);
            if (find)
            {
                // Convert.ToInt16 throws for text that is not a number or falls outside the Int16
                // range, e.g. "40000".
                currPort = Convert.ToInt16(ret);
            }
            else
            {
                currPort = 1;
            }

            // Only currPort is assigned; ipAddr and pacName come back exactly as the caller passed
            // them. When the read fails, currPort is 1.
            return find;
        }
    }
}
