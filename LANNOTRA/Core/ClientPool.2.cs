/*
 * Keeps process-wide lists of the PC's serial ports and of client ports, and exports the I/O
 * modules found on each client port to an XML file. LoadPacPortList rebuilds pacPortList from the
 * operating system's port names. It cuts each name down to COM plus at most three digits and marks
 * the port that reaches backplane slots on the current platform. Client ports are added, looked
 * up, searched and removed through clientList, and duplicates are filtered when added. ExportXML
 * is the entry point for export: it replaces the shared xmlDoc and writes the declaration, then
 * CreateRootElement builds the tree from clientList and saves it.
 */
using System;
using System.IO.Ports;
using System.Xml;
using System.Collections.Generic;
using System.Threading;

namespace LANNOTRA
{
    /// <summary>
    /// Static, so every caller in the process shares the same port lists and XML document.
    /// </summary>
    public static class ClientPool
    {
        public static bool scanFlag = false;
        /// <summary>
        /// Shared between ExportXML and CreateRootElement; ExportXML replaces it with a new
        /// document on each export, so earlier exports leave nothing behind.
        /// </summary>
        private static XmlDocument xmlDoc = new XmlDocument();

        /// <summary>
        /// Rebuilt from scratch by LoadPacPortList; the lookups below scan it in order and return
        /// the first match.
        /// </summary>
        public static List<pacCOM> pacPortList = new List<pacCOM>();
        /// <summary>
        /// Holds both local serial client ports and TCP/IP client ports; AddClientPortToPool keeps
        /// out duplicates using the keys described there.
        /// </summary>
        public static List<ClientPort> clientList = new List<ClientPort>();
        private static Thread ScanThread; 

        /// <summary>
        /// Exact, case-sensitive comparison, so "COM3" matches only an entry named "COM3"; returns
        /// null when no entry has that name.
        /// </summary>
        public static pacCOM GetPacCOM(string portName)
        {
            foreach (pacCOM pcom in pacPortList)
            {
                if (pcom.portName == portName) return pcom;
            }
            return null;
        }

        /// <summary>
        /// Skips null entries and returns the first port whose number matches, or null when none
        /// does.
        /// </summary>
        public static pacCOM GetPacCOM(short portNum)
        {
            foreach (pacCOM pcom in pacPortList)
            {
                if (pcom != null)
                {
                    if (pcom.portNum == portNum) return pcom;
                }
            }
            return null;
        }

        /// <summary>
        /// 取得本地PC的Com Port 清單
        /// </summary>
        public static void LoadPacPortList()
        {
            // Names come either as plain text such as "COM3" or as a path-like name whose last
            // backslash-separated segment is the COM name.
            string[] ports = SerialPort.GetPortNames();
            List<int> tmpPortList = new List<int>();
            pacPortList.Clear();
            string tmpPort = string.Empty;
            for (int i = 0; i < ports.Length; i++)
            {
                // Only names containing "COM" somewhere are considered; any other name is skipped
                // and produces no entry.
                if (ports[i].IndexOf("COM") >= 0)
                {
                    string[] temp = ports[i].Split('\\');
                    pacCOM pcom = new pacCOM();
                    // A name with a backslash, such as "\\.\COM12", is cut to its last segment,
                    // "COM12", before the same length checks the plain-name branch uses.
                    if (temp.Length > 1)
                    {
                        tmpPort = temp[temp.Length - 1];
                        if (tmpPort.IndexOf("COM") >= 0)
                        {
                            // IndexOf already found "COM", so the name has at least three
                            // characters and Substring(0, 3) stays in range; this check also
                            // requires COM at the very start.
                            if (tmpPort.Substring(0, 3).ToUpper() == "COM")
                            {
                                // The length decides how many characters after COM are kept,
                                // stopping at the first non-digit. "COM12" stays whole, "COM1x"
                                // becomes "COM1" and "COM12a" becomes "COM12". Lengths other than
                                // 4 to 6 leave portName as it was.
                                switch (tmpPort.Length)
                                {
                                    case 4:
                                        if (Var.IsNumeric(tmpPort.Substring(3, 1)))
                                        {
                                            pcom.portName = tmpPort;
                                        }
                                        break;
                                    case 5:
                                        if (Var.IsNumeric(tmpPort.Substring(3, 1)) && Var.IsNumeric(tmpPort.Substring(4, 1)))
                                            pcom.portName = tmpPort;
                                        else
                                            pcom.portName = tmpPort.Substring(0, 4);
                                        break;
                                    case 6:
                                        if(Var.IsNumeric(tmpPort.Substring(3, 1)) && Var.IsNumeric(tmpPort.Substring(4, 1)) && Var.IsNumeric(tmpPort.Substring(5, 1)))
                                            pcom.portName = tmpPort;
                                        else if (Var.IsNumeric(tmpPort.Substring(3, 1)) && Var.IsNumeric(tmpPort.Substring(4, 1)))
                                            pcom.portName = tmpPort.Substring(0, 5);
                                        else if (Var.IsNumeric(tmpPort.Substring(3, 1)))
                                            pcom.portName = tmpPort.Substring(0, 4);
                                        break;
                                    default:
                                        break;
                                }
                            }
                        }
                    }
                    else
                    {
                        // A plain name with no backslash goes through the same length rules as the
                        // whole string.
                        tmpPort = ports[i];
                        if (tmpPort.IndexOf("COM") >= 0)
                        {
                            if (tmpPort.Substring(0, 3).ToUpper() == "COM")
                            {
                                switch (tmpPort.Length)
                                {
                                    case 4:
                                        if (Var.IsNumeric(tmpPort.Substring(3, 1)))
                                            pcom.portName = tmpPort;
                                        break;
                                    case 5:
                                        if (Var.IsNumeric(tmpPort.Substring(3, 1)) && Var.IsNumeric(tmpPort.Substring(4, 1)))
                                            pcom.portName = tmpPort;
                                        else
                                            pcom.portName = tmpPort.Substring(0, 4);
                                        break;
                                    case 6:
                                        if (Var.IsNumeric(tmpPort.Substring(3, 1)) && Var.IsNumeric(tmpPort.Substring(4, 1)) && Var.IsNumeric(tmpPort.Substring(5, 1)))
                                            pcom.portName = tmpPort;
                                        else if (Var.IsNumeric(tmpPort.Substring(3, 1)) && Var.IsNumeric(tmpPort.Substring(4, 1)))
                                            pcom.portName = tmpPort.Substring(0, 5);
                                        else if (Var.IsNumeric(tmpPort.Substring(3, 1)))
                                            pcom.portName = tmpPort.Substring(0, 4);
                                        break;
                                    default:
                                        break;
                                }
                            }
                        }
                    }
                    // Entries whose name did not reduce to a COM name are dropped here and never
                    // added to the list.
                    if (pcom.portName.IndexOf("COM") >= 0)
                    {
                        // Which port is the backplane port depends on Utility.OSPlatform. For
                        // values 1 and 5 it is COM0 with slots from 0. For 2 and 3 it is COM1 with
                        // slots from 1, and only when the platform reports slots. Any other value
                        // marks no backplane port.
                        if (Utility.OSPlatform == 1)
                        {
                            if (pcom.portName == "COM0")
                            {
                                pcom.startSlot = 0;
                                // endSlot is the platform's slot count; with 8 slots the range
                                // here is 0 to 8, while platforms 2 and 3 get 1 to 8.
                                pcom.endSlot = (short)Platform.GetSlotCount();
                                pcom.isBackplaneCOM = true;
                            }
                            else pcom.isBackplaneCOM = false;
                        }
                        else if (Utility.OSPlatform == 2)
                        {
                            if (Platform.GetSlotCount() > 0)
                            {
                                if (pcom.portName == "COM1")
                                {
                                    pcom.startSlot = 1;
                                    pcom.endSlot = (short)Platform.GetSlotCount();
                                    pcom.isBackplaneCOM = true;
                                }
                                else pcom.isBackplaneCOM = false;
                            }
                            else pcom.isBackplaneCOM = false;
                        }
                        else if (Utility.OSPlatform == 3)
                        {
                            if (Platform.GetSlotCount() > 0)
                            {
                                if (pcom.portName == "COM1")
                                {
                                    pcom.startSlot = 1;
                                    pcom.endSlot = (short)Platform.GetSlotCount();
                                    pcom.isBackplaneCOM = true;
                                }
                                else pcom.isBackplaneCOM = false;
                            }
                            else pcom.isBackplaneCOM = false;
                        }
                        else if (Utility.OSPlatform == 5)
                        {
                            if (pcom.portName == "COM0")
                            {
                                // One specific PacName value marks COM0 as an xVBoard port instead
                                // of a backplane port and leaves its slot range unset.
                                if (Utility.PacName == "WP5231")
                                {
                                    pcom.isBackplaneCOM = false;
                                    pcom.xVBoard = true;
                                }
                                else
                                {
                                    pcom.startSlot = 0;
                                    pcom.endSlot = (short)Platform.GetSlotCount();
                                    pcom.isBackplaneCOM = true;
                                }
                            }
                            else pcom.isBackplaneCOM = false;
                        }
                        else
                        {
                            pcom.isBackplaneCOM = false;
                        }
                        // The digits after "COM" become the number, so "COM12" gives 12; the
                        // length rules above allow at most three digits, which fits in a short.
                        pcom.portNum = Convert.ToInt16(pcom.portName.Substring(3));
                        pacPortList.Add(pcom);
                    }
                }
            }
            // If no port survives the filtering, a placeholder COM1 with slots 0 to 256 and
            // validCom false is added. Callers then always find an entry and can still tell that
            // it is not a real port.
            if (pacPortList.Count == 0)
            {
                pacCOM pcom = new pacCOM();
                pcom.portName = "COM1";
                pcom.isBackplaneCOM = false;
                pcom.startSlot = 0;
                pcom.endSlot = (short)256;
                pacPortList.Add(pcom);
                // Setting validCom after Add still changes the stored entry, because pacCOM is a
                // class and the list holds the same reference.
                pcom.validCom = false;
            }
        }

        /// <summary>
        /// Creates a fresh document and adds the declaration first so it comes before the root
        /// element. CreateRootElement depends on this reset, because an XmlDocument accepts only
        /// one root element.
        /// </summary>
        public static void ExportXML(string filePath)
        {
            Document.TLog("Steps", "ExportXML");

            xmlDoc = new XmlDocument();
            XmlDeclaration decl = xmlDoc.CreateXmlDeclaration("1.0", "gb2312", null);
            xmlDoc.AppendChild(decl);

            CreateRootElement(filePath);
        }
        
        private static void CreateRootElement(string filePath)
        {
            Document.TLog("Steps", "CreateRootElement");

            // The tree has a LANNOTRA root, then one element per client port and one element per
            // found module named by Utility.ToIOXML. Under each module element come Module_Type
            // and whichever DI, DO, AI, AO, PI, PO and WDT sections the module has.
            XmlElement root = xmlDoc.CreateElement("LANNOTRA");
            xmlDoc.AppendChild(root);

            foreach (ClientPort cp in clientList)
            {
                // Named from portNum, so port 3 gives <COM3>; TCP/IP ports are named the same way,
                // so two ports with the same portNum produce sibling elements with the same name.
                XmlElement comPort = xmlDoc.CreateElement("COM" + cp.portNum.ToString());

                foreach (CIO cio in cp.searchIOList)
                {
                    XmlElement IO = xmlDoc.CreateElement(Utility.ToIOXML(cio));

                    XmlElement type = xmlDoc.CreateElement("Module_Type");
                    // A T module is recorded as local serial I/O with its slot when slotLocate is
                    // 0 or more and ru87K is false; otherwise it is recorded as remote I/O with an
                    // empty value.
                    if (cio.module.moduleType == (int)ModuleType.T)
                    {
                        if (cio.slotLocate >= 0 && !cio.module.ru87K)
                            type.SetAttribute("Local_SerialIO", "Slot_" + cio.slotLocate.ToString());
                        else type.SetAttribute("Remote_IO", "");

                    }
                    else if (cio.module.moduleType == (int)ModuleType.Parallel)
                    {
                        // A parallel module gets a local slot attribute only under the matching
                        // check on remote8K; in every other case, and for every other module type,
                        // Module_Type stays without attributes.
                        if (cio.slotLocate >= 0 && !cio.module.remote8K)
                            type.SetAttribute("Local_Parallel", "Slot_" + cio.slotLocate.ToString());
                    }

                    IO.AppendChild(type);
                    if (cio.module.diCh > 0) 
                    {
                        XmlElement DI = xmlDoc.CreateElement("DI");
                        DI.SetAttribute("DI_Num", cio.module.diCh.ToString());
                         
                        // Per-channel DI entries are written only for T modules, and their
                        // HexBytes come from piPattern at the same index, so piPattern must hold
                        // at least diCh entries for these modules.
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
                        // Written as eight hex digits followed by "h", so a value of 5 becomes
                        // "00000005h".
                        safeValue.SetAttribute("PowerOnValue", cio.module.doPattern.PowerOnValue.ToString("X8") + "h");
                        safeValue.SetAttribute("SafeValue", cio.module.doPattern.SafeValue.ToString("X8") + "h");
                        DO.AppendChild(safeValue);
                        IO.AppendChild(DO);
                    }
                    if (cio.module.aiCh > 0) 
                    {
                        XmlElement AI = xmlDoc.CreateElement("AI");
                        AI.SetAttribute("AI_Num", cio.module.aiCh.ToString());
                        for (int i = 0; i < cio.module.aiCh; i++)
                        {
                            XmlElement aiValue = xmlDoc.CreateElement("AI_" + i.ToString());
                            aiValue.SetAttribute("Enabled", cio.module.aiPattern[i].ChEnable.ToString());
                            // DataFormat is used as an index into Var.formatString, so it must lie
                            // within that array's bounds.
                            aiValue.SetAttribute("DataFormat", Var.formatString[cio.module.aiPattern[i].DataFormat]);
                            // Type codes are written as two hex digits followed by "h", so 8 gives
                            // "08h".
                            aiValue.SetAttribute("TypeCode", cio.module.aiPattern[i].TypeCode.ToString("X2") + "h");

                            aiValue.SetAttribute("TypeDesc", cio.module.aiPattern[i].TypeDesc);
                            // ModbusScale is added only for engineering format over a protocol
                            // other than None, and is looked up in Var.gMEnginSize by the
                            // channel's type code.
                            if (cio.module.useDataFormat == (int)DataFormat.engineer && cio.useProtocol > (int)Protocol.None) aiValue.SetAttribute("ModbusScale", Var.gMEnginSize[cio.module.aiPattern[i].TypeCode].ToString());
                            // HexBytes is written when a protocol is in use or the format is
                            // percent. It is 4 for the channel at index ItemAPI_99.ef on modules
                            // whose ID contains either of the two listed names, and 2 otherwise.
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
                            // Percent format keeps raw values, so only the low 16 bits are written
                            // as four hex digits, and 0x1FFFF gives "FFFFh". Other formats write
                            // the float values using Var.provider as the number format.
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

                            // The scale index keeps only bits 4 and 5 of the type code and adds
                            // 48. Type code 0x32 gives 0x30 + 48 = 96, so the index is always 48,
                            // 64, 80 or 96.
                            if (cio.module.useDataFormat == (int)DataFormat.engineer && cio.useProtocol > (int)Protocol.None) aoValue.SetAttribute("ModbusScale", Var.gMEnginSize[(cio.module.aoPattern[i].TypeCode & 0x30) + 48].ToString());
                            AO.AppendChild(aoValue);
                        }
                        IO.AppendChild(AO);
                    }
                    if (cio.module.cfCh > 0) 
                    {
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
                        XmlElement PO = xmlDoc.CreateElement("PO");
                        PO.SetAttribute("PO_Num", cio.module.pwmCh.ToString());
                        // Pulse outputs record only their channel count, with no per-channel
                        // entries.
                        IO.AppendChild(PO);
                    }
                    if(cio.module.hasWDT)
                    {
                        XmlElement WDT = xmlDoc.CreateElement("WDT");

                        XmlElement wdtCfg = xmlDoc.CreateElement("WDT_Config");
                        wdtCfg.SetAttribute("Timeout", cio.module.wdtTimeout.ToString(Var.provider));
                        wdtCfg.SetAttribute("Enabled", cio.module.wdtEnable.ToString());
                        // Overwrited is written only when the module uses a protocol other than
                        // None.
                        if (cio.useProtocol > (int)Protocol.None)
                        {
                            wdtCfg.SetAttribute("Overwrited", cio.module.wdtOverwrite.ToString());
                        }

                        WDT.AppendChild(wdtCfg);
                        IO.AppendChild(WDT);
                    }

                    comPort.AppendChild(IO);
                }
                root.AppendChild(comPort);
            }
            // Writes the whole document at once, replacing any file already at filePath.
            xmlDoc.Save(filePath);
        }

        public static void ResetClientPortActiveFlag()
        {
            Document.TLog("Steps", "ResetClientPortActiveFlag");

            // Clears sOption.activated on every pooled port, local and TCP/IP alike.
            foreach (ClientPort cp in clientList)
                cp.sOption.activated = false;
        }

        public static void AddClientPortToPool(ClientPort clientp)
        {
            Document.TLog("Steps", "AddClientPortToPool");

            // A local port counts as a duplicate of a local entry with the same portNum. A port of
            // any other interface counts as a duplicate of a TCPIP entry with the same remotePAC,
            // IP and tcpPort. A duplicate is ignored and the existing entry is kept.
            if (clientp.CommInterface == (int)CommInterface.Local)
            {
                foreach (ClientPort cp in clientList)
                {
                    if (cp.CommInterface == (int)CommInterface.Local)
                    {
                        if (cp.portNum == clientp.portNum) return;
                    }
                }
                clientList.Add(clientp);
            }
            else
            {
                foreach (ClientPort cp in clientList)
                {
                    if (cp.CommInterface == (int)CommInterface.TCPIP)
                    {
                        if (cp.remotePAC == clientp.remotePAC && cp.IP == clientp.IP && cp.tcpPort == clientp.tcpPort) return;
                    }
                }
                clientList.Add(clientp);
            }
        }

        /// <summary>
        /// Search and return the specified client port.
        /// </summary>
        /// <param name="port"> Com port number.</param>
        /// <returns> The client port, or null if it does not exist.</returns>
        public static ClientPort GetClientPort(short port)
        {
            Document.TLog("Steps", "GetClientPort");

            // Matches on portNum alone across all entries, TCP/IP ones included, and returns the
            // first match.
            foreach (ClientPort cp in clientList)
            {
                if (cp.portNum == port)
                    return cp;
            }
            return null;
        }

        public static ClientPort GetClientPort(string pacName, string ipAddr, short tPort)
        {
            Document.TLog("Steps", "GetClientPort IP");

            // Uses the same three keys AddClientPortToPool uses for TCP/IP duplicates, so for
            // ports added through that method at most one entry matches.
            foreach (ClientPort cp in clientList)
            {
                if (cp.remotePAC == pacName && cp.IP == ipAddr && cp.tcpPort == tPort)
                    return cp;
            }
            return null;
        }

        public static void RemoveClientPort(ClientPort client)
        {
            Document.TLog("Steps", "RemoveClientPort");

            // i tracks the position of the match; removal waits until after the loop because
            // changing a List during foreach throws InvalidOperationException.
            int i = 0;
            bool exist = false;
            foreach (ClientPort cp in clientList)
            {
                // The key depends on the pooled entry's interface: local entries match on portNum,
                // all others on IP and tcpPort without remotePAC. Only the first match is removed.
                if (cp.CommInterface == (int)CommInterface.Local)
                {
                    if (cp.portNum == client.portNum)
                    {
                        exist = true;
                        break;
                    }
                }
                else
                {
                    if (cp.IP == client.IP && cp.tcpPort == client.tcpPort)
                    {
                        exist = true;
                        break;
                    }
                }
                i += 1;
            }
            if (exist)
                clientList.RemoveAt(i);
        }

        /// <summary>
        /// Start searching on the specified client port.
        /// </summary>
        /// <param name="port"> Com port number.</param>
        /// <returns> True if this port existed.</returns>
        public static bool SearchClientPort(short port)
        {
            Document.TLog("Steps", "SearchClientPort");

            // Starts only the first entry with this portNum; false means nothing matched and
            // nothing was started.
            foreach (ClientPort cp in clientList)
            {
                if (cp.portNum == port)
                {
                    cp.StartSearch();
                    return true;
                }
            }
            return false;
        }

        public static bool StopSearchClientPort(short port)
        {
            Document.TLog("Steps", "StopSearchClientPort");

            // Stops only the first entry with this portNum and reports false when none matches.
            foreach (ClientPort cp in clientList)
            {
                if (cp.portNum == port)
                {
                    cp.StopSearch();
                    return true;
                }
            }
            return false;
        }

        public static bool GetLastPort(ref short currPort, ref string ipAddr, ref string pacName)
        {
            Document.TLog("Steps", "GetLastPort");

            bool rtn = false;
            string section = "CURRENT";
            string portStr = string.Empty;

            // Reads the "port" key from the CURRENT section of search\searchConfig.ini under the
            // application path, with "1" as the default.
            INI ini = new INI(Platform.GetAppPath() + "\\search\\searchConfig.ini", false);
            rtn = ini.ReadINI(section, "port", "1", ref portStr);

            // A failed read falls back to port 1, and Convert.ToInt16 throws on text that is not a
            // number in short range. ipAddr and pacName keep the values passed in.
            if (rtn) currPort = Convert.ToInt16(portStr);
            else currPort = 1;
            section = "COM" + currPort.ToString();

            return rtn;
        }

    }
}
