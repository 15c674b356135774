/*
 * Builds plain-text inventory files that describe the module definitions, driver libraries and IO
 * libraries found under the application folder. It also reports which of several hard-coded model
 * lists fail to load offline command sets. SaveSupportListIO reads each module .ini file and
 * writes its ID and its FORMDLL, CLASS and REMOTE8K lines. It then regroups the collected DLLID
 * pairs so that each driver library appears once, with the modules that use it, and finally lists
 * the .dll names in the application and IO library folders. CheckOffLineSupport runs Check over
 * four of the Load lists, and each Load method returns a new sorted list of model IDs.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
namespace LANNOTRA
{
    public static class IOList
    {
        /// <summary>
        /// Pairs a module ID with its driver library name. One instance is made per definition
        /// file for its FORMDLL lines, and that same object is added to both lists.
        /// </summary>
        public class DLLID
        {
            /// <summary>
            /// Driver library name, taken from the text after '=' on a FORMDLL or REMOTE8KDLL line;
            /// it stays empty until such a line is read.
            /// </summary>
            public string DLL = string.Empty;
            public string ID = string.Empty;
            public DLLID(string id)
            {
                ID = id;
            }
        }
        /// <summary>
        /// Writes four text files in sequence, and each StreamWriter is closed before sw is
        /// reassigned. The system\module\ and system\ioLib\ folders must exist, because each writer
        /// is created before its folder is listed.
        /// </summary>
        public static void SaveSupportListIO()
        {
            string path = FileUtil.GetAppPath() + @"system\module\";
            string fileName = @"SupportIOList.txt";
            string idFileName=@"ALLIOList.txt";
            // dll_list holds FORMDLL and REMOTE8KDLL pairs and decides which library names are
            // written; dllSL holds only FORMDLL pairs and supplies the module IDs listed under
            // each name.
            List<DLLID> dll_list = new List<DLLID>();
            List<DLLID> dllSL = new List<DLLID>();
            // SupportIOList.txt receives each module ID followed by its tab-indented definition
            // lines; ALLIOList.txt receives a 'case "ID":' line for modules whose aiCh, aoCh or
            // cfCh count is above zero.
            StreamWriter sw = new StreamWriter(path + fileName, false, System.Text.Encoding.Default);
            StreamWriter sw2 = new StreamWriter(path + idFileName, false, System.Text.Encoding.Default);
            List<string> idList = new List<string>();
            idList = FileUtil.FileNameList(path);
            if (idList.Count>0)
            {

                foreach (string fn in idList)
                {
                    // IndexOf(...) > 0 rather than >= 0, so a name that begins with ".ini" is
                    // skipped; any name containing ".bak", such as "A.ini.bak", is excluded.
                    if (fn.ToLower().IndexOf(".ini")>0 && fn.ToLower().IndexOf(".bak")<0)
                    {
                        string fullName = path + fn;
                        if (FileUtil.IsFileExist(fullName))
                        {
                            // The module ID is the text before the first dot, so "A.ini" gives "A"
                            // and "A.v2.ini" also gives "A".
                            string[] fn2 = fn.Split('.');
                            StreamReader sr = new StreamReader(path + fn, System.Text.Encoding.Default);//创建实例对象
                            int count = 0;
                            string strID = fn2[0];
                            DLLID oDLL = new DLLID(strID);
                            while(!sr.EndOfStream)//如果未读到末尾
                            {
                                string ss = sr.ReadLine();//读取并保存
                                // Only the first line is tested for the ID. If it does not contain
                                // the ID, no ID line is written for that module, although its
                                // later lines are still scanned and written.
                                if (count == 0)
                                {
                                    // This is a substring test, so any first line containing the
                                    // ID text passes, for example a header "[A]" in A.ini.
                                    if (ss.IndexOf(strID) >= 0)
                                    {
                                        // A temporary CIO on a new ClientPort is filled by
                                        // Document.LoadModuleINI only so that its channel counts
                                        // can be read; it is dropped after this check.
                                        ClientPort cp = new ClientPort(1);
                                        CIO c = new CIO(cp);
                                        if (Document.LoadModuleINI(strID, ref c))
                                        {
                                            if (c.module.aiCh > 0 || c.module.aoCh > 0 || c.module.cfCh > 0)
                                            {
                                                sw2.WriteLine("case \""+strID + "\":");
                                            }
                                        }
                                        // This line is written whether or not LoadModuleINI
                                        // succeeds, so SupportIOList.txt can list modules that
                                        // ALLIOList.txt leaves out.
                                        sw.WriteLine(strID);
                                    }
                                }
                                else
                                {
                                    // The four tests are independent, so a line matching several
                                    // substrings is written once per match; a REMOTE8KCLASS line
                                    // also contains CLASS and is written twice.
                                    if (ss.IndexOf("FORMDLL") >= 0)
                                    {
                                        // dk[1] is the text between the first and second '=', so
                                        // "FORMDLL=x=y" gives "x". A FORMDLL line with no '='
                                        // throws IndexOutOfRangeException.
                                        string[] dk = ss.Split('=');
                                        oDLL.DLL = dk[1];
                                        // oDLL is shared, so a later FORMDLL line in the same
                                        // file replaces the DLL seen through every entry already
                                        // added for this file.
                                        dll_list.Add(oDLL);
                                        dllSL.Add(oDLL);
                                        sw.WriteLine("\t-" + ss);
                                    }
                                    if (ss.IndexOf("CLASS") >= 0)
                                    {
                                        sw.WriteLine("\t-" + ss);
                                    }
                                    if(ss.IndexOf("REMOTE8KDLL")>=0)
                                    {
                                        string[] dk = ss.Split('=');
                                        // Unlike FORMDLL, each REMOTE8KDLL line gets its own DLLID
                                        // and goes only into dll_list. Its library name is
                                        // therefore listed, but modules appear under it only when
                                        // a FORMDLL entry names the same library.
                                        DLLID rDLL = new DLLID(strID);
                                        rDLL.DLL = dk[1];
                                        dll_list.Add(rDLL);
                                        sw.WriteLine("\t-" + ss);
                                    }
                                    if (ss.IndexOf("REMOTE8KCLASS") >= 0)
                                    {
                                        sw.WriteLine("\t-" + ss);
                                    }
 
                                }
                                // count only marks the first line; it is incremented after every
                                // line, empty ones included.
                                count++;
                            }
                            sr.Close();
                        }
                    }
                
                }

            }
            // Closing pushes the buffered lists to disk before sw is reused for the next file.
            sw.Flush();
            sw.Close();
            sw2.Flush();
            sw2.Close();

            // dataList records the library names already written, so each name appears once, in
            // the order first met in dll_list.
            List<string> dataList = new List<string>();
            sw = new StreamWriter(path + @"DLL_SupportModule.txt", false, System.Text.Encoding.Default);
            foreach (DLLID l in dll_list)
            {
                string dllName = l.DLL;
                bool dllH = false; ;
                // This is a linear search over the names written so far, using an exact,
                // case-sensitive comparison, so "A.dll" and "a.dll" become separate entries.
                foreach (string n in dataList)
                {
                    if (n == dllName)
                    {
                        dllH = true;
                        break;
                    }
                }
                if (!dllH)
                {
                    dataList.Add(dllName);
                    sw.WriteLine(dllName);
                    // Under a newly written name, every FORMDLL pair with that library is listed.
                    // For example, pairs (M1, X) and (M2, X) produce "X", then "\t-M1" and
                    // "\t-M2".
                    foreach (DLLID l2 in dllSL)
                    {
                        string tn = l2.DLL;
                        if (tn == dllName)
                        {
                            sw.WriteLine("\t-" + l2.ID);
                        }
                    }
                }
            }
            sw.Close();
            // MainDLL.txt lists the application folder's .dll files by the text before the first
            // dot, so "Lib.Core.dll" is written as "Lib".
            path = FileUtil.GetAppPath();
            fileName = @"MainDLL.txt";
            sw = new StreamWriter(path + fileName, false, System.Text.Encoding.Default);
            idList = new List<string>();
            idList = FileUtil.FileNameList(path);
            if (idList.Count > 0)
            {
                foreach (string fn in idList)
                {
                    // The match can fall anywhere after the first character, so "x.dll.config" is
                    // also listed, as "x".
                    if (fn.ToLower().IndexOf(".dll") > 0)
                    {
                        string[] fn2 = fn.Split('.');
                        sw.WriteLine(fn2[0]);
                    }
                }
            }
            sw.Flush();
            sw.Close();     
            // IOLib.txt repeats the same listing for the system\ioLib\ folder.
            path = FileUtil.GetAppPath() + @"system\ioLib\";
            fileName = @"IOLib.txt";
            sw = new StreamWriter(path + fileName, false, System.Text.Encoding.Default);
            idList = new List<string>();
            idList = FileUtil.FileNameList(path);
            if (idList.Count > 0)
            {
                foreach (string fn in idList)
                {
                    if (fn.ToLower().IndexOf(".dll") > 0)
                    {
                        string[] fn2 = fn.Split('.');
                        sw.WriteLine(fn2[0]);
                    }
                }
            }
            sw.Flush();
            sw.Close(); 
        }
        /// <summary>
        /// Runs Check for types 0 to 3, which are the 7K, 87K, tM and others lists; LoadZTList,
        /// LoadGASList and LoadXV are not part of this loop.
        /// </summary>
        public static void CheckOffLineSupport()
        {
            for (int i = 0; i < 4; i++)
            {
                Check(i);
            }
        }
        /// <summary>
        /// For each ID in the list chosen by type, builds a CIO with that ID, firmware "A1.00" and
        /// slot 0, and asks OfflineCmdList.LoadOfflineCmd to fill it. IDs for which that call
        /// returns false are collected in nsl. File names come from header, so type 1 gives
        /// 87K_Supported.txt and 87K_NotSupported.txt.
        /// </summary>
        private static void Check(int type)
        {
            // One ClientPort is shared by every CIO created in the loop below.
            ClientPort cp = new ClientPort(1);
            string filePath = @"D:\devuser\work\Released\DCON_Utility_Pro\offlineSupport\";
            List<string> l = new List<string>();
            List<string> sl = new List<string>();
            List<string> nsl = new List<string>();
            string header = string.Empty;    
            // A type outside 0 to 3 leaves both l and header empty, so nothing is checked and the
            // files are named Supported.txt and NotSupported.txt.
            switch (type)
            {
                case 0:
                    l = Load7KList();
                    header = "7K_";
                    break;
                case 1:
                    l = Load87KList();
                    header = "87K_";
                    break;
                case 2:
                    l = LoadtMList();
                    header = "tM_";
                    break;
                case 3:
                    l = LoadOthers();
                    header = "others_";
                    break;
            }      
            foreach (string str in l)
            {
                CIO c = new CIO(cp);
                c.module.ID = str;
                c.module.Firmware = "A1.00";
                c.slotLocate = 0;
                // Only the bool result of LoadOfflineCmd decides which list an ID goes to.
                if (OfflineCmdList.LoadOfflineCmd(ref c, false))
                {         
                    for (int i = 0; i < c.offlineCmdList.Count; i++)
                    {
                    }
                }
                else
                {
                    nsl.Add(str);
                }
            }
            Log log = new Log(filePath, header + @"Supported.txt");
            log.OpenOverwrite("");
            log.Overwrite(sl);
            log = new Log(filePath, header + @"NotSupported.txt");
            log.OpenOverwrite("");
            log.Overwrite(nsl);
        }
        /// <summary>
        /// Model IDs for the 7K family. The list is sorted before it is returned, so the order of
        /// the Add calls does not matter; List.Sort uses the current culture's string comparison.
        /// </summary>
        public static List<string> Load7KList()
        {
            List<string> l = new List<string>();
            l.Add("7002");
            l.Add("7003");
            l.Add("7004");
            l.Add("7004PTO");
            l.Add("7005");
            l.Add("7011");
            l.Add("7011D");
            l.Add("7011P");
            l.Add("7011PD");
            l.Add("7012");
            l.Add("7012D");
            l.Add("7012F");
            l.Add("7012FD");
            l.Add("7013");
            l.Add("7013D");
            l.Add("7013P");
            l.Add("7014");
            l.Add("7014D");
            l.Add("7015");
            l.Add("7015P");
            l.Add("7016");
            l.Add("7016D");
            l.Add("7016P");
            l.Add("7016PD");
            l.Add("7017");
            l.Add("7017A5");
            l.Add("7017C");
            l.Add("7017F");
            l.Add("7017FC");
            l.Add("7017mC16");
            l.Add("7017R");
            l.Add("7017RC");
            l.Add("7017RMS");
            l.Add("7017Z");
            l.Add("7018");
            l.Add("701816");
            l.Add("701816K");
            l.Add("7018BL");
            l.Add("7018P");
            l.Add("7018R");
            l.Add("7018Z");
            l.Add("7019");
            l.Add("7019R");
            l.Add("7019Z");
            l.Add("7021");
            l.Add("7021A");
            l.Add("7021P");
            l.Add("7022");
            l.Add("7022A");
            l.Add("7024");
            l.Add("7024L");
            l.Add("7024R");
            l.Add("7024U");
            l.Add("7024UD");
            l.Add("7026");
            l.Add("7028");
            l.Add("7028D");
            l.Add("7033");
            l.Add("7033D");
            l.Add("7041");
            l.Add("7041D");
            l.Add("7042");
            l.Add("7042D");
            l.Add("7043");
            l.Add("7043D");
            l.Add("7044");
            l.Add("7044D");
            l.Add("7045");
            l.Add("7045D");
            l.Add("7046");
            l.Add("7046D");
            l.Add("7050");
            l.Add("7050A");
            l.Add("7050AD");
            l.Add("7050D");
            l.Add("7051");
            l.Add("7051D");
            l.Add("7052");
            l.Add("7052D");
            l.Add("7053");
            l.Add("7053D");
            l.Add("7054");
            l.Add("7054D");
            l.Add("7054P");
            l.Add("7054PD");
            l.Add("7055");
            l.Add("7055D");
            l.Add("7058");
            l.Add("7058D");
            l.Add("705816");
            l.Add("705816D");
            l.Add("7059");
            l.Add("7059D");
            l.Add("705916");
            l.Add("705916D");
            l.Add("7060");
            l.Add("7060D");
            l.Add("7061");
            l.Add("7061D");
            l.Add("7063");
            l.Add("7063A");
            l.Add("7063AD");
            l.Add("7063B");
            l.Add("7063BD");
            l.Add("7063D");
            l.Add("7064");
            l.Add("7064D");
            l.Add("7065");
            l.Add("7065A");
            l.Add("7065AD");
            l.Add("7065B");
            l.Add("7065BD");
            l.Add("7065D");
            l.Add("7066");
            l.Add("7066D");
            l.Add("7067");
            l.Add("7067D");
            l.Add("7068");
            l.Add("7068D");
            l.Add("7069");
            l.Add("7069D");
            l.Add("7080");
            l.Add("7080D");
            l.Add("7080B");
            l.Add("7080BD");
            l.Add("7083");
            l.Add("7083B");
            l.Add("7083BD");
            l.Add("7083D");
            l.Add("7084");
            l.Add("7088");
            l.Add("7088D");
            l.Add("GPS721");
            l.Sort();
            return l;
        }

        /// <summary>
        /// Sorting places "I-87H17W" and the entries starting with 97 by string order rather than
        /// where they were added.
        /// </summary>
        public static List<string> Load87KList()
        {
            List<string> l = new List<string>();
            l.Add("87002");
            l.Add("87004");
            l.Add("87005");
            l.Add("87013");
            l.Add("87015");
            l.Add("87015P");
            l.Add("87016");
            l.Add("87017");
            l.Add("87017A5");
            l.Add("87017D");
            l.Add("87017E5");
            l.Add("87017ML");
            l.Add("87017R");
            l.Add("87017RC");
            l.Add("87017RMS");
            l.Add("87017Z");
            l.Add("87H17");
            l.Add("I-87H17W");
            l.Add("87018");
            l.Add("87018P");
            l.Add("87018R");
            l.Add("87018Z");
            l.Add("87019");
            l.Add("87019R");
            l.Add("87019Z");
            l.Add("87022");
            l.Add("87024");
            l.Add("87024C");
            l.Add("87024D");
            l.Add("87024U");
            l.Add("87026");
            l.Add("87026P");
            l.Add("87028C");
            l.Add("87028U");
            l.Add("87028V");
            l.Add("87028V2");
            l.Add("87037");
            l.Add("87040");
            l.Add("87041");
            l.Add("87042");
            l.Add("87046");
            l.Add("87046W");
            l.Add("87051");
            l.Add("87052");
            l.Add("87053");
            l.Add("87053A5");
            l.Add("87053E5");
            l.Add("87053ML");
            l.Add("87054");
            l.Add("87055");
            l.Add("87057");
            l.Add("87058");
            l.Add("87059");
            l.Add("87061");
            l.Add("87063");
            l.Add("87064");
            l.Add("87065");
            l.Add("87066");
            l.Add("87068");
            l.Add("87069");
            l.Add("87082");
            l.Add("87084");
            l.Add("87088");
            l.Add("87089");
            l.Add("87211");
            l.Add("97015");
            l.Add("97018");
            l.Add("97018Z");
            l.Add("97019");
            l.Add("97024U");
            l.Add("97028U");
            l.Sort();
            return l;
        }
        /// <summary>
        /// Every call returns a new sorted list, so callers may change it freely.
        /// </summary>
        public static List<string> LoadtMList()
        {
            List<string> l = new List<string>();
            l.Add("tAD2");
            l.Add("tAD4P2C2");
            l.Add("tAD5");
            l.Add("tAD5C");
            l.Add("tAD8");
            l.Add("tAD8C");
            l.Add("tC8");
            l.Add("tDA1P1R1");
            l.Add("tP3POR3");
            l.Add("tP3R3");
            l.Add("tP4A4");
            l.Add("tP4C4");
            l.Add("tP8");
            l.Add("tR5");
            l.Add("tTH8");
            l.Sort();
            return l;
        }
        /// <summary>
        /// IDs with and without the hyphenated form are both kept and sorted together.
        /// </summary>
        public static List<string> LoadZTList()
        {
            List<string> l = new List<string>();
            l.Add("2060");
            l.Add("Z2015");
            l.Add("Z2017");
            l.Add("Z2017C");
            l.Add("Z2018");
            l.Add("Z2024");
            l.Add("Z2026");
            l.Add("ZT-2005-C1");
            l.Add("ZT-2005-C8");
            l.Add("ZT-2015");
            l.Add("ZT-2017");
            l.Add("ZT-2017C");
            l.Add("ZT-2018");
            l.Add("ZT-2024");
            l.Add("ZT-2026");
            l.Add("ZT-2042");
            l.Add("ZT-2043");
            l.Add("ZT-2052");
            l.Add("ZT-2053");
            l.Add("ZT-2055");
            l.Add("ZT-2060");
            l.Sort();
            return l;
        }
        /// <summary>
        /// A new list is built and sorted on each call.
        /// </summary>
        public static List<string> LoadGASList()
        {
            List<string> l = new List<string>();
            l.Add("DL1023");
            l.Add("CL211");
            l.Add("CL211E");
            l.Add("CL212");
            l.Add("CL212E");
            l.Add("CL213");
            l.Add("CL213E");
            l.Add("CL223");
            l.Add("CL223E");
            l.Add("DGW521");
            l.Add("DL10");
            l.Add("DL301");
            l.Add("DL301WF");
            l.Add("DL301BLE");
            l.Add("DL301IP65");
            l.Add("DL301WFIP65");
            l.Add("DL301BLEIP65");
            l.Add("DL302");
            l.Add("DL302IP65");
            l.Add("DL302WF");
            l.Add("DL302WFIP65");
            l.Add("DL302BLE");
            l.Add("DL302BLEIP65");
            l.Add("DL303");
            l.Add("DL303IP65");
            l.Add("DL303BLE");
            l.Add("DL303BLEIP65");
            l.Add("DL303WF");
            l.Add("DL303WFIP65");
            l.Add("CL203E");
            l.Add("LC101");
            l.Add("LC104");
            l.Add("LC131");
            l.Add("LC221");
            l.Add("PIR130");
            l.Add("PIR230");
            l.Add("PIR230");
            l.Add("PIR231");
            l.Add("SC4104");
            l.Add("SC6104");
            l.Sort();
            return l;
        }
        /// <summary>
        /// A new list is built and sorted on each call.
        /// </summary>
        public static List<string> LoadXV()
        {
            List<string> l = new List<string>();
            l.Add("XV107");
            l.Add("XV111");
            l.Add("XV116");
            l.Add("XV119");
            l.Add("XV306");
            l.Add("XV307");
            l.Add("XV308");
            l.Add("XV310");
            l.Sort();
            return l;
        }
        /// <summary>
        /// A new list is built and sorted on each call.
        /// </summary>
        public static List<string> LoadOthers()
        {
            List<string> l = new List<string>();
            l.Add("DDC6026");
            l.Add("M2004");
            l.Add("M2017");
            l.Add("PDS-721");
            l.Add("PDS-732");
            l.Add("PDS-734");
            l.Add("PDS-743");
            l.Add("PDS-762");
            l.Add("PPDS-721-MTCP");
            l.Add("PPDS-732-MTCP");
            l.Add("PPDS-734-MTCP");
            l.Add("PPDS-743-MTCP");
            l.Add("PPDS-762-MTCP");
            l.Sort();
            return l;
        }
    }
}
