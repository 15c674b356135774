/*
 * Collects several independent helpers in one namespace. BLEProtocol and tSLProtocol map each
 * device setting to a fixed register address, set a command type and name on p, and hand the read
 * or write to ModFun, returning its status code with zero treated as success. Pair, Property and
 * SectionGroup hold the key/value data that INI loads from a text file, looks up, edits and writes
 * back. Host.GetHostInfo fills a static IPv4 address that tcpServer needs before it will listen.
 * The server thread then accepts connections and gives each one to a HandleClientSet, whose own
 * thread reads until it times out or is told to close.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Net;
using System.Net.Sockets;
using System.IO;

namespace LANNOTRA
{
    //-------------------------------------------------------------------------
    // Protocol for BLE configu. and parameters adjustment
    //-------------------------------------------------------------------------
    public static class BLEProtocol
    {
        /// <summary>
        /// Reads three consecutive registers starting at 0x260 and, on success, prints each
        /// register as two hex bytes, high byte first: registers 0x1234, 0x5678 and 0x9ABC give
        /// "12:34:56:78:9A:BC". macStr is left untouched when the read fails.
        /// </summary>
        public static short GetBLE_Master_MAC(CIO io, ref CmdDebug p, ref string macStr)
        {
            short result = 0;
            p.cmdType = 10;
            p.cmdName = "BLE_MASTER_MAC";
            ushort nID = 0x04;
            ushort nRegAdr = 0x260;
            ushort[] arrayInt = new ushort[3];
            result = ModFun.modReadRegisters(io, ref p, nID, nRegAdr, 3, arrayInt);
            if (result == 0) {
                macStr = string.Format("{0:X2}:{1:X2}:{2:X2}:{3:X2}:{4:X2}:{5:X2}", (arrayInt[0] >> 8) & 0xff, arrayInt[0] & 0xff, (arrayInt[1] >> 8) & 0xff,
                                            arrayInt[1] & 0xff, (arrayInt[2] >> 8) & 0xff, arrayInt[2] & 0xff);
            }
            return result;
        }
        /// <summary>
        /// The local nID holds the register address 0x260, the first register GetBLE_Master_MAC
        /// reads, and the only action is writing the value 1 there.
        /// </summary>
        public static short RefreshBLE_Master(CIO io, ref CmdDebug p)
        {
            short result = 0;
            p.cmdType = 11;
            p.cmdName = "REFRESH_BLE_MASTER";
            ushort nID = 0x260;
            short data = 1;

            result = ModFun.modWriteInt(io, ref p, nID, data);
            return result;
        }
        /// <summary>
        /// Reads register 0x263 and casts it to short, so a raw 0xFFC4 becomes -60 and 0x0032 stays
        /// 50. rssi keeps its incoming value when the read fails.
        /// </summary>
        public static short GetBLE_RSSI(CIO io, ref CmdDebug p, ref short rssi)
        {
            short result = 0;
            p.cmdType = 10;
            p.cmdName = "BLE_RSSI";
            ushort nID = 0x04;
            ushort nRegAdr = 0x263;
            ushort tempInt = 0;

            result = ModFun.modReadInt(io, ref p, nID, nRegAdr, ref tempInt);
            if (result == 0) {
                rssi = (short)tempInt;
            }
            return result;
        }
        /// <summary>
        /// Uses the same three-register MAC formatting as GetBLE_Master_MAC, starting at register
        /// 0x264.
        /// </summary>
        public static short GetBLE_Device_MAC(CIO io, ref CmdDebug p, ref string macStr)
        {
            short result = 0;
            p.cmdType = 10;
            p.cmdName = "BLE_DEVICE_MAC";
            ushort nID = 0x04;
            ushort nRegAdr = 0x264;
            ushort[] arrayInt = new ushort[3];
            result = ModFun.modReadRegisters(io, ref p, nID, nRegAdr, 3, arrayInt);
            if (result == 0) {
                macStr = string.Format("{0:X2}:{1:X2}:{2:X2}:{3:X2}:{4:X2}:{5:X2}", (arrayInt[0] >> 8) & 0xff, arrayInt[0] & 0xff, (arrayInt[1] >> 8) & 0xff,
                                            arrayInt[1] & 0xff, (arrayInt[2] >> 8) & 0xff, arrayInt[2] & 0xff);
            }
            return result;
        }
        /// <summary>
        /// Packs up to six characters two per register, with the first character in the high byte,
        /// so "abc" becomes 0x6162, 0x6300 and 0x0000. All three registers at 0x267 are always
        /// written, so a shorter password is zero-padded and an empty one clears all three. More
        /// than six characters returns 4 without any write. Convert.ToByte throws OverflowException
        /// for a character above U+00FF.
        /// </summary>
        public static short SetBLE_Device_Password(CIO io, ref CmdDebug p, string pwd)
        {
            short result = 0;
            p.cmdType = 11;
            p.cmdName = "BLE_PASSWORD";
            ushort nRegAdr = 0x267;
            short len = 0;
            ushort[] arrayInt = new ushort[3];

            len = (short)pwd.Length;
            if (pwd.Length > 6)
                return 4;       //返回内容非法
            for (int i = 0; i < pwd.Length; i++) {
                if ((i % 2) == 0)
                    arrayInt[i / 2] = (ushort)(Convert.ToByte(pwd[i]) << 8);
                else
                    arrayInt[i / 2] |= (ushort)Convert.ToByte(pwd[i]);
            }
            result = ModFun.modWriteRegisters(io, ref p, nRegAdr, 3, arrayInt);
            return result;
        }
        /// <summary>
        /// Reads back the three registers at 0x267 and rebuilds the text. Buffer.BlockCopy copies
        /// in machine byte order, so on a little-endian machine the low byte of each register comes
        /// first. The loop therefore holds each even byte in hResult and appends it after the odd
        /// byte that follows, restoring high-byte-first order.
        /// </summary>
        public static short GetBLE_Password(CIO io, ref CmdDebug p, ref string pwd)
        {
            short result = 0;
            p.cmdType = 10;
            p.cmdName = "WIFI_PASSWORD";
            ushort nID = 0x03;
            ushort nRegAdr = 0x267;
            short nReadLen = 3;
            ushort[] wifiArr = new ushort[3];
            string hResult = string.Empty;
            string lResult = string.Empty;
            Byte[] bufArr = new Byte[nReadLen * 2];

            result = ModFun.modReadRegisters(io, ref p, nID, nRegAdr, nReadLen, wifiArr);
            if (result == 0) {
                Byte[] wifiBytes = new byte[6];
                Buffer.BlockCopy(wifiArr, 0, wifiBytes, 0, 6);
                pwd = string.Empty;
                // Zero bytes are skipped, which drops the padding. For registers 0x6162 and 0x6300
                // the bytes are 62 61 00 63: the first pair yields "ab", the lone 63 yields "c",
                // and the result is "abc".
                for (int i = 0; i < 6; i++) {
                    if (wifiBytes[i] != 0) {
                        if ((i % 2) == 1) {
                            lResult = Convert.ToChar(wifiBytes[i]).ToString();
                            pwd = pwd + lResult + hResult;
                            hResult = string.Empty;
                        }
                        else {
                            hResult = Convert.ToChar(wifiBytes[i]).ToString();
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Reads register 0x26A. status is assigned only when the read succeeds.
        /// </summary>
        public static short GetBLE_EnableStatus(CIO io, ref CmdDebug p, ref short status)
        {
            short result = 0;
            p.cmdType = 10;
            p.cmdName = "BLE_PWD_ENSTATUS";
            ushort nID = 0x03;
            ushort nRegAdr = 0x26a;
            ushort tempInt = 0;

            result = ModFun.modReadInt(io, ref p, nID, nRegAdr, ref tempInt);
            if (result == 0) {
                status = (short)tempInt;
            }
            return result;
        }
        /// <summary>
        /// Writes status to register 0x26A exactly as given, with no range check.
        /// </summary>
        public static short SetBLE_EnableStatus(CIO io, ref CmdDebug p, short status)
        {
            short result = 0;
            p.cmdType = 11;
            p.cmdName = "BLE_PWD_ENSTATUS";
            ushort nID = 0x26a;

            result = ModFun.modWriteInt(io, ref p, nID, status);
            return result;
        }
        /// <summary>
        /// Reads register 0x26B into num, and only when the read succeeds.
        /// </summary>
        public static short GetBLE_Device_Num(CIO io, ref CmdDebug p, ref short num)
        {
            short result = 0;
            p.cmdType = 10;
            p.cmdName = "BLE_DEVICE_NUM";
            ushort nID = 0x03;
            ushort nRegAdr = 0x26b;
            ushort tempInt = 0;

            result = ModFun.modReadInt(io, ref p, nID, nRegAdr, ref tempInt);
            if (result == 0) {
                num = (short)tempInt;
            }
            return result;
        }
        /// <summary>
        /// Values above 999 are written as 999 to register 0x26B. Only this upper limit is applied,
        /// so a negative num is written as given.
        /// </summary>
        public static short SetBLE_Device_Num(CIO io, ref CmdDebug p, short num)
        {
            short result = 0;
            p.cmdType = 11;
            p.cmdName = "BLE_DEVICE_NUM";
            ushort nRegAdr = 0x26b;

            if (num > 999)
                num = 999;
            result = ModFun.modWriteInt(io, ref p, nRegAdr, num);
            return result;
        }
        /// <summary>
        /// Reads register 0x26C into num, and only when the read succeeds.
        /// </summary>
        public static short GetBLE_Group_Num(CIO io, ref CmdDebug p, ref short num)
        {
            short result = 0;
            p.cmdType = 10;
            p.cmdName = "BLE_GROUP_NUM";
            ushort nID = 0x03;
            ushort nRegAdr = 0x26c;
            ushort tempInt = 0;

            result = ModFun.modReadInt(io, ref p, nID, nRegAdr, ref tempInt);
            if (result == 0) {
                num = (short)tempInt;
            }
            return result;
        }
        /// <summary>
        /// Values above 99 are written as 99 to register 0x26C. Values at or below 99 pass through
        /// unchanged.
        /// </summary>
        public static short SetBLE_Group_Num(CIO io, ref CmdDebug p, short num)
        {
            short result = 0;
            p.cmdType = 11;
            p.cmdName = "BLE_GROUP_NUM";
            ushort nRegAdr = 0x26c;

            if (num > 99)
                num = 99;
            result = ModFun.modWriteInt(io, ref p, nRegAdr, num);
            return result;
        }
        /// <summary>
        /// Reads register 0x26D into pw, and only when the read succeeds.
        /// </summary>
        public static short GetBLE_FR_Power(CIO io, ref CmdDebug p, ref short pw)
        {
            short result = 0;
            p.cmdType = 10;
            p.cmdName = "BLE_RF_POWER";
            ushort nID = 0x03;
            ushort nRegAdr = 0x26d;
            ushort tempInt = 0;

            result = ModFun.modReadInt(io, ref p, nID, nRegAdr, ref tempInt);
            if (result == 0) {
                pw = (short)tempInt;
            }
            return result;
        }
        /// <summary>
        /// Values above 8 are written as 8 to register 0x26D. Values at or below 8 pass through
        /// unchanged.
        /// </summary>
        public static short SetBLE_FR_Power(CIO io, ref CmdDebug p, short pw)
        {
            short result = 0;
            p.cmdType = 11;
            p.cmdName = "BLE_RF_POWER";
            ushort nRegAdr = 0x26d;

            if (pw > 8)
                pw = 8;
            result = ModFun.modWriteInt(io, ref p, nRegAdr, pw);
            return result;
        }
        /// <summary>
        /// Writes the value 1 to register 0x26E, the register just after the RF power setting. The
        /// local nID holds that address.
        /// </summary>
        public static short UpdateBLE_Config(CIO io, ref CmdDebug p)
        {
            short result = 0;
            p.cmdType = 11;
            p.cmdName = "REFRESH_BLE_MASTER";
            ushort nID = 0x26e;
            short data = 1;

            result = ModFun.modWriteInt(io, ref p, nID, data);
            return result;
        }
    }
    //end of BLE Protocol
    //----------------------------------------------------------------------------------------------
    public class Pair
    {
        /// <summary>
        /// Both fields stay null until assigned. Property, ReadINI and WriteINI compare them with
        /// ==, which is exact and case-sensitive.
        /// </summary>
        public string key;
        public string val;
        public Pair()
        {
        }
    }
    //----------------------------------------------------------------------------------------------
    public class Property : System.Collections.CollectionBase
    {
        /// <summary>
        /// Appends with no check for a duplicate key and returns the new count as a short.
        /// </summary>
        public short Add(Pair pI)
        {
            List.Add(pI);
            return (short)List.Count;
        }
        /// <summary>
        /// Returns -1 when index is above Count. Otherwise it removes the item and returns the
        /// remaining count.
        /// </summary>
        public short RemoveAt(short index)
        {
            if (index > List.Count)
                return -1;
            List.RemoveAt(index);
            return (short)List.Count;
        }
        /// <summary>
        /// Casts items from the untyped CollectionBase list, and an index outside the list throws
        /// from that list.
        /// </summary>
        public Pair this[short index]
        {
            get { return ((Pair)List[index]); }
            set { List[index] = value; }
        }
    }
    //----------------------------------------------------------------------------------------------
    public class SectionGroup
    {
        /// <summary>
        /// sectionID holds the header name after brackets, spaces and tabs are stripped. INI
        /// matches it exactly, including case.
        /// </summary>
        private string sectionID;
        public Property pairList;

        public SectionGroup(string id)
        {
            sectionID = id;
            pairList = new Property();
        }
        /// <summary>
        /// Also blanks the name, so a cleared group no longer matches its original section in
        /// lookups.
        /// </summary>
        public void Clear()
        {
            sectionID = string.Empty;
            pairList.Clear();
        }
        public string Section()
        {
            return (sectionID);
        }
        public short PairCount()
        {
            return (short)pairList.Count;
        }
    }
    //-----------------------------------------------------------------------
    //  INI FILE CLASS HANDLE
    //-----------------------------------------------------------------------
    public class INI : System.Collections.CollectionBase
    {
        /// <summary>
        /// iniFile is the path used for loading and by Save when Save gets no path. m_bExist
        /// records whether the file existed at construction. updateAtOnce makes every WriteINI save
        /// straight away.
        /// </summary>
        private string iniFile = string.Empty;
        private bool m_bExist = false;
        private bool updateAtOnce = true;

        /// <summary>
        /// A missing file leaves the collection empty without error, and the first Save creates the
        /// file. Load errors are caught, printed and passed to EventCenter.Raise. Any sections
        /// parsed before the failure stay in the collection.
        /// </summary>
        public INI(string strFile, bool updateRightAway)
        {
            updateAtOnce = updateRightAway;
            iniFile = strFile;
            bool needLoad = false;
            System.IO.FileInfo myFile = new System.IO.FileInfo(iniFile);
            if (!myFile.Exists) {
                m_bExist = false;
            } else {
                m_bExist = true;
                //handle try{} catch{}
                try {
                    LoadINI(iniFile);
                } catch (Exception e) {
                    Console.WriteLine("Exception at LoadINI ini file " + e.Message + "   " + iniFile);
                    EventCenter.Raise("Exception at LoadINI ini file " + e.Message, iniFile);
                }
            }
        }
        /// <summary>
        /// Reads the file line by line in the system default encoding. Lines of three characters or
        /// fewer are ignored, so "a=1" is skipped while "ab=1" is kept. Lines starting with '/',
        /// ';' or '*' are treated as comments.
        /// </summary>
        private bool LoadINI(string file) //Initialize STR:
        {
            string lineTxt = string.Empty;
            string secStr = string.Empty;
            string keyStr = string.Empty;
            string valtStr = string.Empty;
            string tempStr = string.Empty;
            string pending = null;
            bool hasLoad = false;
            char[] sp = new char[] { (char)'=' };
            int state = -1;    // must >= 0
            int keyCount = -1; // number of section group have.
            Property curList = new Property();
            if (!m_bExist)
                return false;
            if (iniFile.Length == 0)
                return false;
            tempStr = string.Empty;
            System.IO.StreamReader reader = new System.IO.StreamReader(iniFile, System.Text.Encoding.Default);
            // pending holds a line that was read ahead while collecting a continued value. The
            // loop must still run for it when the reader is already at the end of the stream, or a
            // final header or key line would be lost.
            while (pending != null || !reader.EndOfStream) {
                lineTxt = (pending ?? reader.ReadLine()).Trim();
                pending = null;
                //------------------------------------------------------------
                //  C# regex --->  trim space "tab"
                lineTxt = System.Text.RegularExpressions.Regex.Replace(
                                    lineTxt, @"^[ \t]+|[ \t]+$", "");
                //------------------------------------------------------------
                if ((lineTxt.Length > 3) && ((lineTxt.Substring(0, 1) != "/") && (lineTxt.Substring(0, 1) != ";")
                                                    && (lineTxt.Substring(0, 1) != "*"))
                    ) {
                    //-------------------------------------------------------
                    // Handle for Section Group
                    // Take Section letter [xxxx] remove '[' ']'
                    //-------------------------------------------------------
                    if ((System.Text.RegularExpressions.Regex.IsMatch(lineTxt, @"\[[^\]]*\]"))
                            && (lineTxt.IndexOf("=") < 0)) {
                        // Removes brackets, spaces and tabs anywhere in the line, so "[ Net Cfg ]"
                        // is stored as "NetCfg".
                        secStr = System.Text.RegularExpressions.Regex.Replace(lineTxt, @"\[|\]| |\t", "");
                        SectionGroup curSection = new SectionGroup(secStr);
                        this.Add(curSection);
                        state = 2;
                    }
                    else {
                        //-----------------------------------------------------
                        // Handle for key value
                        //-----------------------------------------------------
                        if ((lineTxt.IndexOf("=") >= 0)) {
                            // Split cuts at every '=' and only the first two parts are used, so
                            // "url=a=b" gives key "url" and value "a".
                            string[] tmpStrArr = lineTxt.Split(sp);
                            keyStr = System.Text.RegularExpressions.Regex.Replace(tmpStrArr[0], @"^[ \t]+|[ \t]+$", "");
                            valtStr = System.Text.RegularExpressions.Regex.Replace(tmpStrArr[1], @"^[ \t]+|[ \t]+$", "");
                            if (valtStr == "") {
                                // An empty value continues onto the next lines, joined with no
                                // separator, until a blank line, a header, a key line or end of
                                // file.
                                while (!reader.EndOfStream) {
                                    tempStr = reader.ReadLine().Trim();
                                    if (tempStr.IndexOf("=") >= 0 || System.Text.RegularExpressions.Regex.IsMatch(tempStr, @"\[[^\]]*\]")) {
                                        // The line that ended the continuation is kept in pending
                                        // so the outer loop parses it next as a header or key,
                                        // instead of dropping it.
                                        pending = tempStr;
                                        break;
                                    }
                                    if (tempStr.Length > 0)
                                        valtStr += tempStr;
                                    else {
                                        // A blank line ends the value and is consumed, so it does
                                        // not reach the outer loop.
                                        break;
                                    }
                                }
                            }
                            Pair newPair = new Pair();
                            newPair.key = keyStr;
                            newPair.val = valtStr;
                            // Each pair attaches to the most recently added section. A key line
                            // before any header makes Count - 1 equal -1, so the indexer throws
                            // and the constructor's catch ends the load.
                            Property keyList = this[(short)(Count - 1)].pairList;
                            keyList.Add(newPair);
                            state = 3;
                        }
                    }
                }
            }
            reader.Close();
            return hasLoad;
        }
        /// <summary>
        /// Scans every section and every pair without stopping early, so with duplicates the last
        /// match wins. When nothing matches, valStr gets defaultStr and the method returns false.
        /// </summary>
        public bool ReadINI(string secStr, string keyStr, string defaultStr, ref string valStr)
        {
            bool result = false;
            for (short i = 0; i < this.Count; i++) {
                SectionGroup sectVal = this[i];
                if (sectVal.Section() == secStr) {
                    Property pairList = sectVal.pairList;
                    for (short j = 0; j < pairList.Count; j++) {
                        if (pairList[j].key == keyStr) {
                            valStr = pairList[j].val;
                            result = true;
                        }
                    }
                }
            }
            if (!result)
                valStr = defaultStr;
            return result;
        }
        /// <summary>
        /// Replaces the value of every pair named keyStr in every section named secStr. With no
        /// such section, a new section holding the pair is appended. With the section but no key,
        /// the pair goes to the last matching section. Returns true only when the key already
        /// existed, so a newly added key returns false even though it was stored.
        /// </summary>
        public bool WriteINI(string secStr, string keyStr, string valStr)
        {
            bool result = false;
            bool w_bSection = false;
            short w_SecIndex = -1;
            for (short i = 0; i < this.Count; i++) {
                SectionGroup sectVal = this[i];
                if (sectVal.Section() == secStr) { // find the right section;
                    {
                        w_bSection = true;
                        w_SecIndex = i;
                        Property pairList = sectVal.pairList;
                        for (short j = 0; j < pairList.Count; j++) {
                            if (pairList[j].key == keyStr) {
                                // A new Pair replaces the old one instead of editing it, so a
                                // caller still holding the old Pair keeps the old value.
                                Pair newItem = new Pair();
                                newItem.key = keyStr;
                                newItem.val = valStr;
                                this[i].pairList[j] = newItem;
                                result = true;
                            }
                        }
                    }
                }
            }
            if (!w_bSection) {   // has not the section;
                SectionGroup curSection = new SectionGroup(secStr);
                Pair curPair = new Pair();
                curPair.key = keyStr;
                curPair.val = valStr;
                curSection.pairList.Add(curPair);
                this.Add(curSection);
            }
            else {
                if (!result) {    // has the section; but has not the key;
                    Pair curPair = new Pair();
                    curPair.key = keyStr;
                    curPair.val = valStr;
                    this[w_SecIndex].pairList.Add(curPair);
                }
            }
            //---------------------------------------------------------
            if (updateAtOnce)
                Save(iniFile);
            return result && w_bSection;
        }
        /// <summary>
        /// Removes sections named secStr and returns true if at least one was removed. Saving is
        /// left to the caller.
        /// </summary>
        public bool RemoveSection(string secStr)
        {
            bool result = false;
            for (short i = 0; i < this.Count; i++) {
                if (this[i].Section() == secStr) {
                    this.RemoveAt(i);
                    result = true;
                }
            }
            return result;
        }

        /// <summary>
        /// Behaves like Property.Add: appends without any duplicate check and returns the new
        /// count.
        /// </summary>
        public short Add(SectionGroup pI)
        {
            List.Add(pI);
            return (short)List.Count;
        }
        public short RemoveAt(short index)
        {
            if (index > List.Count)
                return -1;
            List.RemoveAt(index);
            return (short)List.Count;
        }
        /// <summary>
        /// Casts items from the untyped list, and an index outside the list throws from that list.
        /// </summary>
        public SectionGroup this[short index]
        {
            get { return ((SectionGroup)List[index]); }
            set { List[index] = value; }
        }
        /// <summary>
        /// Rewrites the whole file from memory, so comments, blank lines, lines skipped at load and
        /// the original layout are lost. A value that was joined from continuation lines comes back
        /// on a single line. A null or empty file argument falls back to iniFile. I/O errors
        /// propagate as exceptions, so true means the write completed.
        /// </summary>
        public bool Save(string file)
        {
            if (string.IsNullOrEmpty(file))
                file = iniFile;
            System.IO.StreamWriter sw = new System.IO.StreamWriter(file, false, System.Text.Encoding.Default);
            for (short i = 0; i < this.Count; i++) {
                SectionGroup value = this[i];
                sw.WriteLine("[" + value.Section() + "]");
                for (short j = 0; j < value.pairList.Count; j++) {
                    Pair temPair = value.pairList[j];
                    sw.WriteLine(temPair.key + "=" + temPair.val);
                }
            }
            sw.Close();
            return true;
        }
    }//------------------------------
    //----stack light
    //-------------------------------------------------------------------------
    public static class tSLProtocol
    {
        /// <summary>
        /// Reads register 0x00C9 and shows it with an "ms" suffix through io.UpdateDescr. The
        /// description is updated even when the read fails, in which case it shows filter's
        /// incoming value. The returned status is the read's status.
        /// </summary>
        public static short GetStackLightDI_Filter(CIO io, ref CmdDebug p, ref short filter)
        {
            short result = 0;
            p.cmdType = 10; p.cmdName = "DI_FILTER";
            ushort nID = 3;
            ushort nRegAdr = 0x00c9;
            string cmdStr = string.Empty;
            ushort tempInt = 0;
            result = ModFun.modReadInt(io, ref p, nID, nRegAdr, ref tempInt);
            if (result == 0) {
                filter = (short)tempInt;
            }
            string value = filter.ToString() + "ms";
            io.UpdateDescr(ref io, p.cmdName, value);
            //----------------------------------------------------------------------------
            // read first time, and enter SET mode
            //----------------------------------------------------------------------------
            if (io.hasFinishFirstUpdate) {   // enter "SET" mode
                // do nothing
            } else {
                // Until io.hasFinishFirstUpdate is set, the value just read is written back
                // through SetStackLightDI_Filter using a fresh "SET" CmdDebug. p.needUpdateSetCmd
                // is raised only around that call, and the write's result is discarded.
                p.needUpdateSetCmd = true;
                CmdDebug sp = new CmdDebug("SET");
                SetStackLightDI_Filter(io, ref sp, filter);
                // do not update Describe for only "SET" mode quit
                p.needUpdateSetCmd = false;
            }
            return result;
        }
        /// <summary>
        /// Writes filter to register 0x00C9. The local nID is not passed to the write.
        /// </summary>
        public static short SetStackLightDI_Filter(CIO io, ref CmdDebug p, short filter)
        {
            short result = 0;
            p.cmdType = 11; p.cmdName = "DI_FILTER";
            ushort nID = 6;
            ushort nRegAdr = 0x00c9;
            string cmdStr = string.Empty;
            result = ModFun.modWriteInt(io, ref p, nRegAdr, filter);
            return result;
        }
        /// <summary>
        /// Follows the same read, show and write-back pattern on register 0x0120. Here the
        /// description update and the write-back happen only when the read succeeds, and interval
        /// is untouched on failure.
        /// </summary>
        public static short GetStackLightDI_ChangeInterval(CIO io, ref CmdDebug p, ref short interval)
        {
            short result = 0;
            short tempInt = 0;
            short temp = 0;
            p.cmdType = 10; p.cmdName = "CHANGE_INTERVAL";
            ushort nID = 3;
            ushort nRegAdr = 0x0120;
            string cmdStr = string.Empty;
            ushort tempInt1 = 0;
            temp = ModFun.modReadInt(io, ref p, nID, nRegAdr, ref tempInt1);
            if (temp == 0) {
                interval = (short)tempInt1;
                string value = interval.ToString() + "ms";
                io.UpdateDescr(ref io, p.cmdName, value);
                if (io.hasFinishFirstUpdate) {   // enter "SET" mode
                    // do nothing
                } else {
                    p.needUpdateSetCmd = true;
                    CmdDebug sp = new CmdDebug("SET");
                    SetStackLightDI_ChangeInterval(io, ref sp, interval);
                    // do not update Describe for only "SET" mode quit 
                    p.needUpdateSetCmd = false;
                }
            }
            return temp;
        }
        /// <summary>
        /// Writes interval to register 0x0120, the same address that GetStackLightDI_ChangeInterval
        /// reads.
        /// </summary>
        public static short SetStackLightDI_ChangeInterval(CIO io, ref CmdDebug p, short interval)
        {
            short result = 0;
            p.cmdType = 11; p.cmdName = "CHANGE_INTERVAL";
            ushort nID = 6;
            ushort nRegAdr = 0x0120;
            string cmdStr = string.Empty;
            result = ModFun.modWriteInt(io, ref p, nRegAdr, interval);
            return result;
        }
        /// <summary>
        /// Register 0x0121 is read unsigned and widened into int, so 0xFFFF gives 65535 rather than
        /// -1. As with the filter, the description is updated even when the read fails.
        /// </summary>
        public static short GetStackLightDI_ChangeCount(CIO io, ref CmdDebug p, ref int cnt)
        {
            short result = 0;
            p.cmdType = 10; p.cmdName = "CHANGE_COUNT";
            ushort nID = 3;
            ushort nRegAdr = 0x0121;
            string cmdStr = string.Empty;
            ushort tempInt = 0;
            result = ModFun.modReadInt(io, ref p, nID, nRegAdr, ref tempInt);
            if (result == 0) {
                cnt = tempInt;
            }
            string value = cnt.ToString();
            io.UpdateDescr(ref io, p.cmdName, value);
            if (io.hasFinishFirstUpdate) {   // enter "SET" mode
                // do nothing
            } else {
                p.needUpdateSetCmd = true;
                CmdDebug sp = new CmdDebug("SET");
                SetStackLightDI_ChangeCount(io, ref sp, cnt);
                // do not update Describe for only "SET" mode quit 
                p.needUpdateSetCmd = false;
            }
            return result;
        }
        /// <summary>
        /// The cast to short keeps the low 16 bits in C#'s default unchecked context. For example,
        /// 40000 is sent as the bit pattern 0x9C40, and the unsigned read side turns it back into
        /// 40000.
        /// </summary>
        public static short SetStackLightDI_ChangeCount(CIO io, ref CmdDebug p, int cnt)
        {
            short result = 0;
            p.cmdType = 11;
            p.cmdName = "CHANGE_COUNT";
            ushort nID = 6;
            ushort nRegAdr = 0x0121;
            string cmdStr = string.Empty;
            result = ModFun.modWriteInt(io, ref p, nRegAdr, (short)cnt);
            return result;
        }
        /// <summary>
        /// Each item uses one register at 0x0122 + itemIndex, so item 3 uses 0x0125. The value is
        /// shown as four hex digits plus "h", so 0x1A appears as "001Ah". It is written back only
        /// before the first full update, and the read status is returned.
        /// </summary>
        public static short GetStackLight_CombinatorialCode(CIO io, ref CmdDebug p, short itemIndex, ref ushort code)
        {
            short result = 0;
            short tempInt = 0;
            short temp = 0;
            p.cmdType = 10;
            p.cmdName = "COMBINATORIAL";
            ushort nID = 4;
            ushort nRegAdr = (ushort)(itemIndex + 0x0122);
            string cmdStr = string.Empty;
            ushort tempInt1 = 0;
            temp = ModFun.modReadInt(io, ref p, nID, nRegAdr, ref tempInt1);
            if (temp == 0) {
                code = tempInt1;
            }
            //-------------------
            string value = code.ToString("X4") + "h";
            io.UpdateDescr(ref io, p.cmdName, value);
            if (io.hasFinishFirstUpdate) {   // enter "SET" mode
                // do nothing
            } else {
                p.needUpdateSetCmd = true;
                CmdDebug sp = new CmdDebug("SET");
                SetStackLight_CombinatorialCode(io, ref sp, itemIndex, code);
                // do not update Describe for only "SET" mode quit 
                p.needUpdateSetCmd = false;
            }
            return temp;
        }
        /// <summary>
        /// Each item spans two registers, read as one value with modReadLong. The base is 0x0006
        /// when io.module.diCh is 4 and 0x0008 otherwise, so item 2 starts at 0x000A or at 0x000C.
        /// No description update or write-back happens here.
        /// </summary>
        public static short GetStackLight_CombinatorialTime(CIO io, ref CmdDebug p, short itemIndex, ref uint time)
        {
            short result = 0;
            short tempInt = 0;
            short temp = 0;
            p.cmdType = -1;
            p.cmdName = "COMBINATORIALTIME";
            ushort nID = 4;
            ushort rRegAdr = (ushort)(itemIndex * 2 + 6);
            string cmdStr = string.Empty;
            ushort[] values = new ushort[2];
            if (io.module.diCh == 4) {
                rRegAdr = (ushort)(itemIndex * 2 + 0x0006);
            }
            else {
                rRegAdr = (ushort)(itemIndex * 2 + 0x0008);
            }
            temp = ModFun.modReadLong(io, ref p, nID, rRegAdr, ref time, false);
            return temp;
        }

        /// <summary>
        /// Writes to 0x0122 + itemIndex, the same register the read uses. The ushort-to-short cast
        /// keeps the bit pattern, so 0xFFFF is sent unchanged.
        /// </summary>
        public static short SetStackLight_CombinatorialCode(CIO io, ref CmdDebug p, short itemIndex, ushort code)
        {
            short result = 0;
            short tempInt = 0;
            short temp = 0;
            p.cmdType = 11;
            p.cmdName = "CHANGE_COUNT";
            ushort nID = 6;
            ushort nRegAdr = (ushort)(itemIndex + 0x0122);
            string cmdStr = string.Empty;
            temp = ModFun.modWriteInt(io, ref p, nRegAdr, (short)code);
            return temp;
        }
    }
    //-------------------------------------------------------------------------
    //-------------------------------------
    public static class Host
    {
        /// <summary>
        /// IP stays empty and HostIP stays null until GetHostInfo finds an address. tcpServer
        /// checks HostIP before it listens.
        /// </summary>
        public static string IP = string.Empty;
        public static string HostName = string.Empty;
        public static IPAddress HostIP = null;
        /// <summary>
        /// Resolves this machine's name through DNS and keeps addresses whose text contains '.',
        /// which keeps IPv4 and drops plain IPv6 text. Each match overwrites the previous one, so
        /// the last IPv4 address in the list wins. With no match, the fields keep their earlier
        /// values.
        /// </summary>
        public static void GetHostInfo()
        {  // get local IP addr..
            string hostName = Dns.GetHostName();
            IPHostEntry localhost = Dns.GetHostEntry(hostName);

            for (int j = 0; j < localhost.AddressList.Length; j++) {
                if (localhost.AddressList[j].ToString().IndexOf(".") < 0)
                    continue;
                else {
                    HostIP = localhost.AddressList[j];
                    IP = HostIP.ToString();
                }
            } // end of for (int j ...

        } // end of GetHostInfo()
    }//end of class Host
    //---------------------------------
    public class tcpServer
    {
        private Thread serverThread = null;
        private bool ExistThread = false;
        private int maxAcceptClient = 32;

        private TcpListener serverSocket = null;
        /// <summary>
        /// The server thread appends to and prunes this list, and Close iterates it to stop every
        /// handler.
        /// </summary>
        private List<HandleClientSet> TcpClientList = new List<HandleClientSet>();
        private ManualResetEvent tcpClientConnected = new ManualResetEvent(false);
      
        //-------------------------------------
        public tcpServer(int port, int maxClient)
        {
            // A listener and thread are created only when GetHostInfo has already set HostIP. The
            // listener is started before the thread so that the first call to Pending has a
            // running socket.
            if (Host.HostIP != null) {  // if there has set the IP in the form ;
                if (serverThread == null) {
                    //---- create serverSocket ---
                    serverSocket = new TcpListener(Host.HostIP, port);
                    serverSocket.Start();
                    // --- create a new serverThread ---
                    serverThread = new Thread(DoServerLoop);
                    serverThread.Start();
                }
            }
        }
        /// <summary>
        /// Polls Pending rather than blocking in Accept, so the same thread can prune clients
        /// between connections. When nothing is waiting, it removes the first handler that has
        /// timed out or exited, one per pass. When a connection is waiting, it accepts only while
        /// the list is not above maxAcceptClient: with 32 held it still accepts and reaches 33, and
        /// at 33 it leaves the connection queued.
        /// </summary>
        private void DoServerLoop()
        {
            try {
            while (!ExistThread) {
                //------------------爲了循環監聽 ClientSocket 是否有數據可用；
                //------------------------------------
                if (!serverSocket.Pending()) {
                    //------------------------ check each client life time
                    int index = 0;
                    bool bfound = false;
                    foreach (HandleClientSet item in TcpClientList) {
                        if (item.hasTimeout || item.hasExit) {
                            bfound = true;
                            break;
                        }
                        index++;
                    }
                    if (bfound) {
                        TcpClientList.RemoveAt(index);
                    }//------------------------ LifeTime check end
                }
                else {
                    if (!(TcpClientList.Count > maxAcceptClient)) {
                        TcpClient TClient = serverSocket.AcceptTcpClient();
                        HandleClientSet newclient = new HandleClientSet();
                        // Each handler gets the list count at accept time as its index, and a
                        // keep-alive of 180 * 1000 compared against the tick difference in
                        // doClient.
                        newclient.startClient(TClient, TcpClientList.Count, 180 * 1000);
                        TcpClientList.Add(newclient);
                    }
                }
            }//end of while(!ExistThread)
            }
            catch (InvalidOperationException) {
                // Once ExistThread is set, these exceptions come from the listener being stopped
                // and end the thread quietly. Before that point they are rethrown.
                if (!ExistThread) throw;
            }
            catch (SocketException) {
                if (!ExistThread) throw;
            }
        }
        /// <summary>
        /// Clients are only told to stop; their threads close their own sockets. Stopping the
        /// listener while the loop is inside Pending or AcceptTcpClient ends the server thread.
        /// </summary>
        public void Close()
        {
            // Each handler only raises its flags here. Its own thread closes the stream and socket
            // on its next pass.
            foreach (HandleClientSet item in TcpClientList) {
                item.Close();
            }
            // ExistThread must be set before Stop, so that the exception the loop then gets from
            // the stopped listener is swallowed rather than rethrown.
            ExistThread = true;    // stop Server thread;
            serverSocket.Stop();
            serverThread = null;  // make GC run and free thread
        }
    }
    //------------------------------------------
    //  客户端连接的数据处理
    public class HandleClientSet
    {
        /// <summary>
        /// The handler keeps the socket, and doClient closes it when its loop ends.
        /// </summary>
        private TcpClient clientSocket;
        //======================================
        //--- 其他动作 ---
        public void startClient(TcpClient inClientSocket, int clineNo, double liveTime)
        {
            // Captures the remote address as text, the keep-alive and the index, then opens the
            // stream. runThread and ticks are set before the thread starts, so the loop runs and
            // the timeout counts from the moment of connection.
            this.clientSocket = inClientSocket;
            IP = (((IPEndPoint)inClientSocket.Client.RemoteEndPoint).Address).ToString();
            keepAliveTime = liveTime;
            clientIndex = clineNo;
            //
            networkStream = inClientSocket.GetStream();
            runThread = true;
            //
            Thread ctThread = new Thread(doClient);
            ticks = ht.GetTicks();
            ctThread.Start();
        }
        /// <summary>
        /// Runs on the caller's thread rather than doClient's, and flushes after every write.
        /// </summary>
        public void Send(byte[] sendBuf, int sendLen)
        {
            networkStream.Write(sendBuf, 0, sendLen);
            networkStream.Flush();
        }
        /// <summary>
        /// Only raises flags. The server loop removes the handler once hasExit is seen, and
        /// doClient exits when it next checks runThread.
        /// </summary>
        public void Close()
        {
            this.hasExit = true;
            runThread = false;
        }
        //--- 与客户端相互通讯 ---
        private HiPerfTimer ht = new HiPerfTimer();
        /// <summary>
        /// ticks is the time of the last received data. keepAliveTime is the default limit, and
        /// startClient replaces it.
        /// </summary>
        private double ticks = 0;
        private double keepAliveTime = 120 * 1000;  // set alive time is 2 minutes
        public string IP = string.Empty;
        private NetworkStream networkStream = null;
        public int clientIndex = 0;    // 客户端在列表中的位置
        /// <summary>
        /// The server loop reads hasExit and hasTimeout to decide when to drop this handler from
        /// its list.
        /// </summary>
        public bool hasExit = false;
        private bool runThread = false;
        public bool hasTimeout = false;
        //------------------------------
        private void doClient()
        {
            // Polls DataAvailable instead of blocking in Read, so the keep-alive check can run
            // between reads. Each read refreshes ticks, takes at most readBuf.Length - 1 bytes,
            // and copies exactly the received count into tmpBuf.
            byte[] readBuf = new byte[10025];
            byte[] tmpBuf = null;// each time recived action bytes number;
            string dataStr = null;
            while (runThread) {  // the Section thread running flag;
                try {
                    if (networkStream != null) { // network strem not empty;
                        if (networkStream.CanRead) {
                            // need check client rececive first; otherwise wil send disconnection twice for the client ;
                            if (networkStream.DataAvailable) {
                                ticks = ht.GetTicks();  // this section life alive;
                                int readResult = networkStream.Read(readBuf, 0, readBuf.Length - 1);
                                tmpBuf = new byte[readResult];
                                Buffer.BlockCopy(readBuf, 0, tmpBuf, 0, readResult);
                            }
                            else {
                                // After keepAliveTime passes with no data, the handler sets
                                // hasTimeout and ends its loop. The server prunes it on a later
                                // pass.
                                if ((ht.GetTicks() - ticks) >= keepAliveTime) {
                                    hasTimeout = true;
                                    runThread = false;
                                }
                            }
                        }
                    }
                    else {
                        Console.WriteLine(" >> Client disconnect");
                    }
                }
                catch (Exception) {
                    // Any read or stream exception marks the handler as exited and closes the
                    // connection before leaving the loop.
                    hasExit = true;
                    networkStream.Close();
                    clientSocket.Close();
                    break;
                }
            }//end of while ...
            // Reached when runThread is cleared, either by Close or by the timeout.
            networkStream.Close();
            clientSocket.Close();
        }
    }//end of  class HandleClientSet
}
