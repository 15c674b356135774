/*
 * Lists device model IDs by family, checks which models have offline command support, and writes a
 * list of module INI file names. CheckOffLineSupport runs Check for four families, each pairing
 * one Load list with a file name prefix. Check makes a CIO for each model on a ClientPort for port
 * 1, asks OfflineCmdList.LoadOfflineCmd whether it loads, and writes supported and unsupported
 * names to two text files. SaveSupportListIO separately creates SupportIOList.txt from the module
 * folder's INI names, but only if that file does not exist yet.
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
        /// type picks both the list and the prefix: 0 to 3 map to the four Load lists in switch
        /// order. Any other value leaves the list empty and the prefix blank, so both files are
        /// still written, with no names.
        /// </summary>
        private static void Check(int type)
        {
            // One ClientPort for port 1 serves as the parent of every probe CIO made below.
            ClientPort mSCOM = new ClientPort((short)1);

            // Fixed absolute folder that receives both result files.
            string path = "D:\\user\\work\\Released\\DCON_Utility_Pro\\offlineSupport\\";

            List<string> modelList = new List<string>();
            List<string> supportList = new List<string>();
            List<string> notSupportList = new List<string>();
            string file = string.Empty;
            switch (type)
            {
                case 0:
                    modelList = Load7KList();
                    file = "7K_";
                    break;
                case 1:
                    modelList = Load87KList();
                    file = "87K_";
                    break;
                case 2:
                    modelList = LoadtMList();
                    file = "tM_";
                    break;
                case 3:
                    modelList = LoadOthers();
                    file = "others_";
                    break;
                default:
                    break;
            }
            foreach (string s in modelList)
            {
                // Each model gets a fresh CIO with the same firmware string and slot 0, so the
                // outcome depends only on the model ID.
                CIO cio = new CIO(mSCOM);
                cio.module.ID = s;
                cio.module.Firmware = "A1.00";
                cio.slotLocate = 0;
                // The return value of LoadOfflineCmd alone decides which of the two lists the
                // model joins.
                if (OfflineCmdList.LoadOfflineCmd(ref cio, false))
                {
                    supportList.Add(s);
                    // This loop has an empty body; the model is recorded in supportList above.
                    for (int i = 0; i < cio.offlineCmdList.Count; i++)
                    {
                    }
                }
                else
                {
                    notSupportList.Add(s);
                }
            }
            // File names combine prefix and outcome, so type 1 writes "87K_Supported.txt" and
            // "87K_NotSupported.txt"; a separate Log is created for each file.
            Log log = new Log(path, file + "Supported.txt");
            log.OpenOverwrite("");
            log.Overwrite(supportList);
            log = new Log(path, file + "NotSupported.txt");
            log.OpenOverwrite("");
            log.Overwrite(notSupportList);
        }

        /// <summary>
        /// Returns without doing anything when SupportIOList.txt already exists, so the list is not
        /// rebuilt when INI files are added or removed later.
        /// </summary>
        public static void SaveSupportListIO()
        {
            string AppPath = FileUtil.GetAppPath() + "system\\module\\";
            string file = "SupportIOList.txt";
            if (!FileUtil.IsFileExist(AppPath + file))
            {
                // The writer is opened before the folder is listed, so the new text file is
                // already in the folder, but the .ini check below leaves it out.
                StreamWriter fs = new StreamWriter(AppPath + file, false, Encoding.Default);
                List<string> IoINI = new List<string>();
                IoINI = FileUtil.FileNameList(AppPath);
                if (IoINI.Count > 0)
                {
                    foreach (string s in IoINI)
                    {
                        // A name qualifies when ".ini" appears after its first character and
                        // ".bak" appears nowhere, compared in lower case. "7017.INI" qualifies,
                        // but "7017.ini.bak" does not.
                        if (s.ToLower().IndexOf(".ini") > 0)
                        {
                            if (s.ToLower().IndexOf(".bak") < 0)
                            {
                                // Only the text before the first dot is written, so "7017.ini"
                                // gives "7017" and "a.b.ini" gives "a".
                                string[] temp = s.Split('.');
                                fs.WriteLine(temp[0]);
                            }
                        }
                    }
                }
                fs.Flush();
                fs.Close();
            }
        }

        public static void CheckOffLineSupport()
        {
            // Runs types 0 to 3 in order; each call writes its own pair of result files.
            for (int i = 0; i < 4; i++)
                Check(i);
        }

        /// <summary>
        /// Builds a new list on every call and sorts it with the default string comparison, so the
        /// order of the Add calls does not affect the result.
        /// </summary>
        public static List<string> Load7KList()
        {
            List<string> modelList = new List<string>();
            modelList.Add("7002");
            modelList.Add("7003");
            modelList.Add("7004");
            modelList.Add("7004PTO");
            modelList.Add("7005");
            modelList.Add("7011");
            modelList.Add("7011D");
            modelList.Add("7011P");
            modelList.Add("7011PD");
            modelList.Add("7012");
            modelList.Add("7012D");
            modelList.Add("7012F");
            modelList.Add("7012FD");
            modelList.Add("7013");
            modelList.Add("7013D");
            modelList.Add("7013P");

            modelList.Add("7014");
            modelList.Add("7014D");
            modelList.Add("7015");
            modelList.Add("7015P");
            modelList.Add("7016");
            modelList.Add("7016D");
            modelList.Add("7016P");
            modelList.Add("7016PD");

            modelList.Add("7017");
            modelList.Add("7017A5");
            modelList.Add("7017C");
            modelList.Add("7017F");
            modelList.Add("7017FC");
            modelList.Add("7017HL");
            modelList.Add("7017mC16");
            modelList.Add("7017R");
            modelList.Add("7017RC");
            modelList.Add("7017RM");
            modelList.Add("7017RMS");
            modelList.Add("7017Z");

            modelList.Add("7018");
            modelList.Add("701816");
            modelList.Add("701816K");
            modelList.Add("7018BL");
            modelList.Add("7018P");
            modelList.Add("7018R");
            modelList.Add("7018Z");

            modelList.Add("7019");
            modelList.Add("7019R");
            modelList.Add("7019Z");
            
            modelList.Add("7021");
            modelList.Add("7021A");
            modelList.Add("7021P");
            modelList.Add("7022");
            modelList.Add("7022A");

            modelList.Add("7024");
            modelList.Add("7024L");
            modelList.Add("7024R");
            modelList.Add("7024U");
            modelList.Add("7024UD");

            modelList.Add("7026");
			
            modelList.Add("7028");
            modelList.Add("7028D");

            modelList.Add("7033");
            modelList.Add("7033D");

            modelList.Add("7041");
            modelList.Add("7041D");
            modelList.Add("7042");
            modelList.Add("7042D");
            modelList.Add("7043");
            modelList.Add("7043D");
            modelList.Add("7044");
            modelList.Add("7044D");
            modelList.Add("7045");
            modelList.Add("7045D");
            modelList.Add("7046");
            modelList.Add("7046D");

            modelList.Add("7050");
            modelList.Add("7050A");
            modelList.Add("7050AD");
            modelList.Add("7050D");
            modelList.Add("7051");
            modelList.Add("7051D");
            modelList.Add("7052");
            modelList.Add("7052D");
            modelList.Add("7053");
            modelList.Add("7053D");
            modelList.Add("7054");
            modelList.Add("7054D");
            modelList.Add("7054P");
            modelList.Add("7054PD");
            modelList.Add("7055");
            modelList.Add("7055D");
            modelList.Add("7058");
            modelList.Add("7058D");
            modelList.Add("705816");

            modelList.Add("7059");
            modelList.Add("7059D");

            modelList.Add("7060");
            modelList.Add("7060D");
            modelList.Add("7061");
            modelList.Add("7061D");

            modelList.Add("7063");
            modelList.Add("7063A");
            modelList.Add("7063AD");
            modelList.Add("7063B");
            modelList.Add("7063BD");
            modelList.Add("7063D");

            modelList.Add("7064");
            modelList.Add("7064D");

            modelList.Add("7065");
            modelList.Add("7065A");
            modelList.Add("7065AD");
            modelList.Add("7065B");
            modelList.Add("7065BD");
            modelList.Add("7065D");

            modelList.Add("7066");
            modelList.Add("7066D");

            modelList.Add("7067");
            modelList.Add("7067D");

            modelList.Add("7068");
            modelList.Add("7068D");

            modelList.Add("7069");
            modelList.Add("7069D");

            modelList.Add("7080");
            modelList.Add("7080B");
            modelList.Add("7080BD");
            modelList.Add("7080D");
            modelList.Add("7083");
            modelList.Add("7083B");
            modelList.Add("7083BD");
            modelList.Add("7083D");

            modelList.Add("7084");

            modelList.Add("7088");
            modelList.Add("7088D");

            modelList.Add("GPS721");

            modelList.Sort();
            return modelList;
        }

        /// <summary>
        /// Also builds a new list on every call and sorts it before returning; Check uses it for
        /// type 1.
        /// </summary>
        public static List<string> Load87KList()
        {
            List<string> modelList = new List<string>();
            modelList.Add("87002");
            modelList.Add("87004");
            modelList.Add("87005");

            modelList.Add("87013");
            modelList.Add("87015");
            modelList.Add("87015P");
            modelList.Add("87016");
            modelList.Add("87017");
            modelList.Add("87017A5");
            modelList.Add("87017D");
            modelList.Add("87017E5");
            modelList.Add("87017ML");
            modelList.Add("87017R");
            modelList.Add("87017RC");
            modelList.Add("87017RM");
            modelList.Add("87017RMS");
            modelList.Add("87017Z");
            modelList.Add("87H17");
            modelList.Add("I-87H17W");
            
            modelList.Add("87018");
            modelList.Add("87018P");
            modelList.Add("87018R");
            modelList.Add("87018Z");

            modelList.Add("87019");
            modelList.Add("87019R");
            modelList.Add("87019Z");

            modelList.Add("87022");
            
            modelList.Add("87024");
            modelList.Add("87024C");
            modelList.Add("87024D");
            modelList.Add("87024U");

            modelList.Add("87026");
            modelList.Add("87026P");

            modelList.Add("87028C");
            modelList.Add("87028U");
            modelList.Add("87028V");
            modelList.Add("87028V2");

            modelList.Add("87037");

            modelList.Add("87040");
            modelList.Add("87041");
            modelList.Add("87042");
            
            modelList.Add("87046");
            modelList.Add("87046W");

            modelList.Add("87051");
            modelList.Add("87052");

            modelList.Add("87053");
            modelList.Add("87053A5");
            modelList.Add("87053E5");
            modelList.Add("87053ML");

            modelList.Add("87054");
            modelList.Add("87055");
            modelList.Add("87057");
            modelList.Add("87058");
            modelList.Add("87059");
            modelList.Add("87061");
            modelList.Add("87063");
            modelList.Add("87064");
            modelList.Add("87065");
            modelList.Add("87066");
            modelList.Add("87068");
            modelList.Add("87069");
            modelList.Add("87082");
            modelList.Add("87084");
            modelList.Add("87088");
            modelList.Add("87089");
            modelList.Add("87211");

            modelList.Add("97015");
            modelList.Add("97018");
            modelList.Add("97018Z");
            modelList.Add("97019");
            modelList.Add("97024U");
            modelList.Add("97028U");
            modelList.Sort();
            return modelList;
        }

        /// <summary>
        /// Check uses this list for type 2; it is sorted before being returned.
        /// </summary>
        public static List<string> LoadtMList()
        {
            List<string> modelList = new List<string>();
            modelList.Add("tAD2");
            modelList.Add("tAD4P2C2");
            modelList.Add("tAD5");
            modelList.Add("tAD5C");
            modelList.Add("tAD8");
            modelList.Add("tAD8C");
            modelList.Add("tC8");
            modelList.Add("tDA1P1R1");
            modelList.Add("tP3POR3");
            modelList.Add("tP3R3");
            modelList.Add("tP4A4");
            modelList.Add("tP4C4");
            modelList.Add("tP8");
            modelList.Add("tR5");
            modelList.Add("tTH8");
            modelList.Sort();
            return modelList;
        }

        /// <summary>
        /// Returns a fresh, sorted list, so callers may change it without affecting later calls.
        /// </summary>
        public static List<string> LoadZTList()
        {
            List<string> modelList = new List<string>();
            modelList.Add("2060");

            modelList.Add("Z2015");
            modelList.Add("Z2017");
            modelList.Add("Z2017C");
            
            modelList.Add("Z2018");
            modelList.Add("Z2024");
            modelList.Add("Z2026");
            
            modelList.Add("ZT-2005-C1");
            modelList.Add("ZT-2005-C8");
            
            modelList.Add("ZT-2015");
            modelList.Add("ZT-2017");
            modelList.Add("ZT-2017C");
            
            modelList.Add("ZT-2018");
            modelList.Add("ZT-2024");
            modelList.Add("ZT-2026");

            modelList.Add("ZT-2042");
            modelList.Add("ZT-2043");
            modelList.Add("ZT-2052");
            modelList.Add("ZT-2053");
            modelList.Add("ZT-2055");
            modelList.Add("ZT-2060");
            modelList.Sort();
            return modelList;
        }
        
        /// <summary>
        /// Returns a fresh, sorted list; a repeated ID stays repeated, because nothing removes
        /// duplicates.
        /// </summary>
        public static List<string> LoadGASList()
        {
            List<string> modelList = new List<string>();
            //GAS
            modelList.Add("DL1023");
            
            modelList.Add("CL211");
            modelList.Add("CL211E");
            
            modelList.Add("CL212");
            modelList.Add("CL212E");
            
            modelList.Add("CL213");
            modelList.Add("CL213E");
            
            modelList.Add("CL223");
            modelList.Add("CL223E");
            
            modelList.Add("DGW521");
            modelList.Add("DL10");
            modelList.Add("DL301");
            modelList.Add("DL301WF");
            modelList.Add("DL301BLE");
            modelList.Add("DL301IP65");
            modelList.Add("DL301WFIP65");
            modelList.Add("DL301BLEIP65");
            
            modelList.Add("DL302");
            modelList.Add("DL302IP65");
            
            modelList.Add("DL302WF");
            modelList.Add("DL302WFIP65");
            
            modelList.Add("DL302BLE");
            modelList.Add("DL302BLEIP65");

            modelList.Add("DL303");
            modelList.Add("DL303IP65");

            modelList.Add("DL303BLE");
            modelList.Add("DL303BLEIP65");
            modelList.Add("DL303WF");
            modelList.Add("DL303WFIP65");
            modelList.Add("CL203E");
            modelList.Add("LC101");
            modelList.Add("LC104");
            modelList.Add("LC131");
            modelList.Add("LC221");
            modelList.Add("PIR130");
            modelList.Add("PIR230");
            modelList.Add("PIR230");
            modelList.Add("PIR231");

            modelList.Add("SC4104");
            modelList.Add("SC6104");
            modelList.Sort();
            return modelList;
        }

        /// <summary>
        /// Returns a fresh, sorted list of IDs.
        /// </summary>
        public static List<string> LoadXV()
        {
            List<string> modelList = new List<string>();
            modelList.Add("XV107");
            modelList.Add("XV111");
            modelList.Add("XV116");
            modelList.Add("XV119");
            modelList.Add("XV306");
            modelList.Add("XV307");
            modelList.Add("XV308");
            modelList.Add("XV310");
            modelList.Sort();
            return modelList;
        }

        /// <summary>
        /// Check uses this list for type 3, under the "others_" file prefix; it is sorted before
        /// being returned.
        /// </summary>
        public static List<string> LoadOthers()
        {
            List<string> modelList = new List<string>();
            modelList.Add("DDC6026");
            modelList.Add("M2004");
            modelList.Add("M2017");
            modelList.Add("PDS-721");
            modelList.Add("PDS-732");
            modelList.Add("PDS-734");
            modelList.Add("PDS-743");
            modelList.Add("PDS-762");
            modelList.Add("PPDS-721-MTCP");
            modelList.Add("PPDS-732-MTCP");
            modelList.Add("PPDS-734-MTCP");
            modelList.Add("PPDS-743-MTCP");
            modelList.Add("PPDS-762-MTCP");

            modelList.Sort();
            return modelList;
        }
    }
}
