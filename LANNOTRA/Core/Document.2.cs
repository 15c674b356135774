/*
 * Keeps the application's file-backed settings in static state: folder paths under the application
 * path, the UI translation table, module descriptions and slot auto-configuration commands. Init
 * builds the language list, loads the selected language into the parallel langKey/langVal lists
 * and reads config.ini through LoadSystemPara into Utility and Var; GetLangageData then answers
 * lookups from those lists. Module .ini files in modulePath fill a CIO through LoadModuleINI,
 * LoadToolINI and LoadModReg, while CountModuleLangState and ResetModuleLangState scan or rewrite
 * their LANGUAGE lines. LoadAutoConfigCmd opens a ClientPort, checks each slot's module against an
 * auto-configuration file, sends that slot's commands and reports each slot through
 * EventCenter.OnAutoConfig, and SaveSlotAutoConfigCmd writes the static configArr back. Several
 * methods clear and reload langKey and langVal, so the order of the language calls decides which
 * file's entries are in memory.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Media;

namespace LANNOTRA
{

    /// <summary>
    /// Document of Client32
    /// Include functions :
    ///  search.ini
    ///  module\.ini
    ///  config.ini
    ///  cmd_config\\.ini
    /// </summary>
    public static class Document
    {
        /// <summary>
        /// Per-slot auto-configuration data. LoadAutoConfigCmd replaces it with a new array sized
        /// to Platform.GetSlotCount(), all entries null, and SaveSlotAutoConfigCmd reads entries
        /// from it and skips the null ones. A null array makes SaveSlotAutoConfigCmd fail inside
        /// its try block, and the failure is reported through EventCenter.
        /// </summary>
        public static AutoConfigStruct[] configArr;
        private static StreamWriter tLogW;
        private static StreamWriter dLogW;

        public static string icoPath = Platform.GetAppPath() + "\\ico\\utility.ico";

        /// <summary>
        /// Each path is built once, at type initialization, from Platform.GetAppPath(). Folder
        /// paths end in a backslash because the methods below join them to file names by plain
        /// concatenation, as in modulePath + id + ".ini".
        /// </summary>
        private static string searchPath = Platform.GetAppPath() + "\\system\\search.ini";
        /// <summary>
        /// projectPath, remoteConfigPath and autoConfigPath hold only starting values:
        /// LoadSystemPara and the Set*Path methods overwrite them, and Init may also replace
        /// autoConfigPath.
        /// </summary>
        public static string projectPath = Platform.GetAppPath() + "\\search\\project\\";
        public static string searchResultPath = Platform.GetAppPath() + "\\search\\";
        private static string configPath = Platform.GetAppPath() + "\\system\\config.ini";
        public static string modulePath = Platform.GetAppPath() + "\\system\\module\\";

        private static string dconPath = Platform.GetAppPath() + "\\system\\dcon.ini";
        private static string searchIOPath = Platform.GetAppPath() + "\\system\\io.ini";
        public static string logPath = Platform.GetAppPath() + "\\log_report\\";
        public static string languagePath = Platform.GetAppPath() + "\\language\\";

        public static string autoConfigPath = Platform.GetAppPath() + "\\auto_config\\";
        public static string remoteConfigPath = Platform.GetAppPath() + "\\remote_config\\";

        public static string imgPath = Platform.GetAppPath() + "\\system\\image\\";



        //multiple Modbus Register path
        public static string modbusPath = Platform.GetAppPath() + "\\cmd_Config\\modbus\\";

        /*
         * For OEM
         * */
        public static bool OEM = false;

        public static string wirePath = Platform.GetAppPath() + "\\wiring\\";

        /// <summary>
        /// Default auto-configuration file name. GetSlotAutoConfigCmd and SaveSlotAutoConfigCmd use
        /// it when they are given an empty file name, while LoadAutoConfigCmd returns false for an
        /// empty name.
        /// </summary>
        private static string autoConfigINI = "autoConfig.ini";

        // Language
        public static List<string> langKey = new List<string>();
        /// <summary>
        /// langKey and langVal are parallel lists: the translation of langKey[n] is langVal[n].
        /// Each method that appends adds to both together, and LoadUsingLanguage clears both.
        /// GetLangageData depends on the indexes staying aligned.
        /// </summary>
        public static List<string> langVal = new List<string>();
        /// <summary>
        /// Language names taken from the file names in languagePath by LoadLangList, such as
        /// "English" for English.ini. AddToLang, SortUingLang and RefreshLanguageData walk this
        /// list to reach each language file.
        /// </summary>
        public static List<string> langList = new List<string>();
        /// <summary>
        /// Name of the selected language file without its extension. UpdateUsingLanguage sets it
        /// from config.ini, where a stored "0" means English.
        /// </summary>
        public static string usingLang = "English";

        /// <summary>
        /// LangPair for sorting definitions
        /// </summary>
        public class LangPair : IComparable<LangPair>
        {
            private string key;
            private string val;
            public string Key
            {

                get
                {
                    return key;
                }
                set
                {
                    this.key = value;
                }
            }

            public string Val
            {

                get
                {
                    return val;
                }
                set
                {
                    this.val = value;
                }
            }

            /// <summary>
            /// Orders pairs by Key with string.CompareTo. This is the same culture-aware comparison
            /// that the delegate in SortUingLang passes to List.Sort.
            /// </summary>
            public int CompareTo(LangPair comparePart)
            {
                // A null value means that this object is greater.
                if (comparePart == null)
                    return 1;
                else
                    return this.Key.CompareTo(comparePart.Key);
            }
        }

        /// <summary>
        /// Define tLog and dLog file name
        /// </summary>
        private static string tLogFile = string.Empty;
        private static string dLogFile = string.Empty;


        /// <summary>
        /// Write the names of module files with a single AI channel to AI_1.ini.
        /// </summary>
        public static void CheckIOChCnt()
        {
            // The ".ini" test is a case-insensitive substring check, so a name such as X.INI.bak
            // also passes it. Nothing here catches exceptions, so an unreadable file or a count
            // that does not parse stops the whole scan.
            TLog("Steps", "CheckIOChCnt");
            List<string> CountOneModuleCh = new List<string>();
            List<string> moduleFile = new List<string>();
            moduleFile = FileUtil.FileNameList(modulePath);
            if (moduleFile.Count > 0)
            {
                foreach (string file in moduleFile)
                {
                    if (file.ToLower().IndexOf(".ini") < 0) continue;

                    System.IO.StreamReader p = new System.IO.StreamReader(modulePath + file, Encoding.Default);
                    while (!p.EndOfStream)
                    {
                        string st = p.ReadLine();
                        if (st.Length > 0)
                        {
                            // Any line that contains AI_CHANNEL_COUNT is split on '='. For
                            // "AI_CHANNEL_COUNT=1", parts[1] is "1" and the file is listed. For
                            // "AI_CHANNEL_COUNT=8" the file is passed over and reading goes on. A
                            // matching line without '=' has no parts[1] and throws.
                            if (st.IndexOf("AI_CHANNEL_COUNT") >= 0)
                            {
                                string[] parts = st.Split('=');
                                if (Convert.ToInt16(parts[1]) == 1)
                                {
                                    CountOneModuleCh.Add(file);
                                    // Leaving the read loop at the first count of 1 means a file
                                    // is listed at most once.
                                    break;
                                }
                            }
                        }
                    }
                    p.Close();
                }
                // AI_1.ini is rewritten only when at least one file qualifies, so with none a
                // previous AI_1.ini stays as it was. AI_1.ini lies in the scanned folder itself,
                // so later scans read it too.
                if (CountOneModuleCh.Count > 0)
                {
                    System.IO.StreamWriter w = new System.IO.StreamWriter(modulePath+"AI_1.ini", false, Encoding.Default);
                    foreach (string file in CountOneModuleCh)
                    {
                        w.WriteLine(file);
                    }
                    w.Flush();
                    w.Close();
                }
            }
        }
        /// <summary>
        /// Registers a module's UI strings as translation keys and refreshes the module support
        /// lists. Registration happens only when Platform.OSID is 0; otherwise the method returns
        /// true at once. Each key that passes the filters below goes through AddToLang, which adds
        /// new keys to memory and to every language file. CountModuleLangState then rewrites
        /// SupportINI.txt and NotSupportINI.txt. The method returns true on every path that does
        /// not throw.
        /// </summary>
        public static bool SaveUILanguage(CIO io, string language,
            List<string> key, List<string> val, bool needSave)
        {
            string defHex = string.Empty;
            string engValue = string.Empty;
            string moduleID = io.module.Aliases;
            if (moduleID == string.Empty) moduleID = io.module.ID;

            // Multiple language
            if (Platform.OSID != 0)
                return true;

            // This local list of LangPair shadows the static langList of language names, but only
            // inside this method. AddToLang still uses the static list.
            List<LangPair> langList = new List<LangPair>();
            for (int i = 0; i < key.Count; i++)
            {

                // Keys of two characters or fewer after trimming are skipped. This also keeps the
                // three-character Substring below in range: a trimmed length of 3 or more
                // guarantees that the untrimmed key has at least 3 characters.
                if (key[i].Trim().Length <= 2) continue;

                // Keys that start with "CH:" in any case, with a digit, or with "[", "+" or "-"
                // are also skipped. For example "ch:3", "4-20mA" and "[Slot]" are dropped, while
                // "Alarm Low" is kept. The tests look at the untrimmed key, so a leading space
                // lets a key pass them.
                if (key[i].Substring(0, 3).ToUpper() == "CH:"
                    || IsNumber(key[i].Substring(0, 1))
                    || (key[i].Substring(0, 1) == "[")
                    || (key[i].Substring(0, 1) == "+")
                    || (key[i].Substring(0, 1) == "-"))
                {
                    continue;
                }

                // AddToLang receives the trimmed key and leaves keys that are already in langKey
                // alone.
                AddToLang(key[i].Trim());
            }

            CountModuleLangState();
            return true;
        }
        /// <summary>
        /// Add language
        /// </summary>
        /// <returns>
        /// if the item exisited return true
        /// </returns>
        public static bool AddToLang(string ui_text)
        {
            // The search compares each stored key as it stands with the trimmed text, so a stored
            // key that carries spaces would not match.
            bool exisited = false;
            foreach (string langKeyString in langKey)
            {
                if (langKeyString == ui_text.Trim())
                {
                    exisited = true;
                    break;
                }
            }

            if (!exisited)
            {
                // A new key starts with itself as its value, which keeps langKey and langVal the
                // same length.
                langKey.Add(ui_text.Trim());
                langVal.Add(ui_text.Trim());



                // Each language file named in langList gets the entry under [LANGUAGE]. The entry
                // uses ui_text as passed in, untrimmed, as both name and value.
                foreach (string fileName in langList)
                {
                    WinINI ini = new WinINI(languagePath + fileName + ".ini");
                    ini.WriteIni("LANGUAGE", ui_text, ui_text);
                }
            }


            // Returns true when the key was already present. In that case neither memory nor the
            // files change.
            return exisited;

        }
        /// <summary>
        /// Determine the object's decimal value.
        /// </summary>
        public static bool IsNumber(string text)
        {
            // Parses with double.Parse under the current culture and turns any exception into
            // false. For example "7" gives true, while "", "A" and null give false.
            double ret = 0;
            try
            {
                ret = double.Parse(text);
            }
            catch (Exception)
            {

                return false;
            }

            return true;
        }
        /// <summary>
        /// Load *.ini with the name at the begin of root\\*.ini
        /// </summary>
        public static void LoadLangList()
        {
            // Rebuilds langList from scratch on each call, so languages whose files were removed
            // drop out.
            TLog("Steps", "LoadLangList");
            langList.Clear();
            List<string> fileList = FileUtil.FileNameList(languagePath);
            if (fileList.Count > 0)
            {
                foreach (string fileName in fileList)
                {
                    // Only names with exactly one dot are kept, and the part before the dot
                    // becomes the language name. "English.ini" gives "English", while
                    // "Old.English.ini" (three parts) and "README" (one part) are skipped. The
                    // extension itself is not checked.
                    string[] temp = fileName.Split('.');
                    if (temp.Length == 2)
                    {
                        langList.Add(temp[0]);
                    }
                }
            }
        }

        /// <summary>
        /// Update the language data in memory 
        /// </summary>
        ///  <returns>
        /// No return
        /// </returns>
        public static void UpdateUsingLanguage()
        {
            // If config.ini does not exist, usingLang keeps its current value and that language is
            // loaded again.
            TLog("Steps", "UpdateUsingLanguage");
            string langValue = string.Empty;
            if (FileExist(configPath))
            {
                INI doc = new INI(configPath, true);
                // A missing key yields the default "0", which maps to English just as a stored "0"
                // does.
                doc.ReadINI("SYSTEM", "language", "0", ref langValue);

                if (langValue == "0")
                    usingLang = "English";
                else
                    usingLang = langValue;
            }

            string filePath = languagePath + usingLang + ".ini";
            // The bool returned by LoadUsingLanguage is ignored. When the file does not exist,
            // langKey and langVal keep whatever was loaded before.
            LoadUsingLanguage(filePath);
        }
        /// <summary>
        /// Sort the language files by key
        /// </summary>
        ///  <returns>
        /// No return
        /// </returns>
        public static void SortUingLang()
        {
            // Rewrites every language file in langList with its entries sorted by key. Each file
            // is first loaded through LoadUsingLanguage, which clears and refills langKey and
            // langVal. After the loop those lists therefore hold the entries of the last file in
            // langList, not those of usingLang.
            TLog("Steps", "SortUingLang");
            foreach (string fineName in langList)
            {
                List<LangPair> lpList = new List<LangPair>();

                string filePath = languagePath + fineName + ".ini";

                LoadUsingLanguage(filePath);

                // i tracks the position in langKey, so langVal[i] is the value of the key being
                // read. It is advanced on every path, including skipped keys, to keep the two
                // lists in step.
                int i = 0;

                foreach (string key in langKey)
                {
                    LangPair lp = new LangPair();
                    lp.Key = key.Trim();

                    // The filters are the same as in SaveUILanguage. Filtered keys are not written
                    // back, so sorting also removes such entries from the file.
                    if (lp.Key.Trim().Length <= 2)
                    {
                        i++;
                        continue;
                    }

                    if (lp.Key.Substring(0, 3).ToUpper() == "CH:"
                        || IsNumber(lp.Key.Substring(0, 1))
                        || (lp.Key.Substring(0, 1) == "[")
                        || (lp.Key.Substring(0, 1) == "+")
                        || (lp.Key.Substring(0, 1) == "-"))
                    {
                        i++;
                        continue;
                    }

                    lp.Val = langVal[i].Trim();
                    lpList.Add(lp);

                    i++;
                }

                // The file is opened for overwrite in UTF-8 before anything is written, so its old
                // content is gone even if no pair survives the filters.
                System.IO.StreamWriter sw = new System.IO.StreamWriter(filePath, false, Encoding.UTF8);

                // The [LANGUAGE] header is written only when there are pairs; with none the file
                // ends up empty. Under the culture-aware comparison, keys "Zero" and "alarm" come
                // out as alarm first, then Zero.
                if (lpList.Count > 0)
                {

                    sw.WriteLine("[LANGUAGE]");


                    lpList.Sort(delegate(LangPair x, LangPair y)
                    {
                        return x.Key.CompareTo(y.Key);
                    });

                }

                foreach (LangPair lp in lpList)
                {
                    // Each pair is written as key=value. A value that held '=' was already cut at
                    // that sign when the file was read.
                    sw.WriteLine(lp.Key + "=" + lp.Val);
                }

                sw.Flush();
                sw.Close();
            }

        }


        /// <summary>
        /// Load the language to service
        /// </summary>
        ///  <returns>
        /// if open the localePath return true, else return false.
        /// </returns>
        public static bool LoadUsingLanguage(string localePath)
        {
            // Returns false without touching langKey or langVal when the file does not exist.
            // Otherwise both lists are replaced by the file's entries.
            TLog("Steps", "LoadUsingLanguage");


            System.IO.FileInfo iii = new System.IO.FileInfo(localePath);

            iii = new System.IO.FileInfo(localePath);
            int sss = 0;

            if (iii.Exists)
            {
                System.IO.StreamReader p = new System.IO.StreamReader(localePath, Encoding.UTF8);
                sss = 0;

                // Clear when read lang file every time
                langKey.Clear();
                langVal.Clear();

                while (!p.EndOfStream)
                {

                    // sss counts the lines read, so the first line of the file is never parsed as
                    // an entry, whatever it holds. A file that starts straight away with key=value
                    // loses that pair.
                    string ccc = p.ReadLine();

                    // i0 = Index "[LANGUAGE]"
                    if (sss > 0 && ccc.IndexOf('=') > 0)
                    {
                        // Only lines whose first '=' comes after position 0 are taken. Split puts
                        // the key in ls[0] and the value in ls[1], and any text after a second '='
                        // is dropped, so "title=a=b" yields the value "a".
                        string[] ls = ccc.Split('=');

                        // AddSysLang keeps the first occurrence of a key, so a key repeated later
                        // in the file keeps its earlier value.
                        AddSysLang(ls[0].Trim(), ls[1].Trim());

                        //Add System message to string
                        if (ls[0] == "msg_CommunicationConfigError")
                        {
                            // The message keys are matched against the untrimmed ls[0], so
                            // "msg_loadError0 =x" is stored in the lists but not copied to Var.
                            // The two-character sequence backslash-n in the value becomes a real
                            // newline, so "Failed\nRetry" turns into two lines.
                            Var.msg_CommunicationConfigError = ls[1].Trim().Replace("\\n", "\n");
                        }
                        else if (ls[0] == "msg_ModbusConfigInfo")
                        {
                            Var.msg_ModbusConfigInfo = ls[1].Trim().Replace("\\n", "\n");
                        }
                        else if (ls[0] == "msg_CommunicationConfigInfo")
                        {
                            Var.msg_CommunicationConfigInfo = ls[1].Trim().Replace("\\n", "\n");
                        }
                        else if (ls[0] == "msg_RemoteConfigInfo")
                        {
                            Var.msg_RemoteConfigInfo = ls[1].Trim().Replace("\\n", "\n");
                        }

                        else if (ls[0] == "msg_RemoteINIConfigError")
                        {
                            Var.msg_RemoteINIConfigError = ls[1].Trim().Replace("\\n", "\n");
                        }

                        else if (ls[0] == "msg_ZTConfigInfo")
                        {
                            Var.msg_ZTConfigInfo = ls[1].Trim().Replace("\\n", "\n");
                        }

                        else if (ls[0] == "msg_loadError0")
                        {
                            Var.msg_loadError0 = ls[1].Trim().Replace("\\n", "\n");
                        }
                        else if (ls[0] == "msg_loadError1")
                        {
                            Var.msg_loadError1 = ls[1].Trim().Replace("\\n", "\n");
                        }
                        else if (ls[0] == "msg_loadError2")
                        {
                            Var.msg_loadError2 = ls[1].Trim().Replace("\\n", "\n");
                        }
                        else if (ls[0] == "msg_loadError3")
                        {
                            Var.msg_loadError3 = ls[1].Trim().Replace("\\n", "\n");
                        }
                        else if (ls[0] == "msg_loadError4")
                        {
                            Var.msg_loadError4 = ls[1].Trim().Replace("\\n", "\n");
                        }
                        else if (ls[0] == "msg_loadError5")
                        {
                            Var.msg_loadError5 = ls[1].Trim().Replace("\\n", "\n");
                        }

                        else if (ls[0] == "msg_ResponseDelay0")
                        {
                            Var.msg_ResponseDelay0 = ls[1].Trim().Replace("\\n", "\n");
                        }
                        else if (ls[0] == "msg_ResponseDelay1")
                        {
                            Var.msg_ResponseDelay1 = ls[1].Trim().Replace("\\n", "\n");
                        }
                        else if (ls[0] == "msg_LoadConnectIO")
                        {
                            Var.msg_LoadConnectIO = ls[1].Trim().Replace("\\n", "\n");
                        }
                        else if (ls[0] == "msg_LoadOfflineIO")
                        {
                            Var.msg_LoadOfflineIO = ls[1].Trim().Replace("\\n", "\n");
                        }
                    }

                    // Incremented for every line, including blank and section lines, so only the
                    // very first line is skipped.
                    sss++;

                }
                p.Close();


                // Returns true once the file exists and has been read, even if it produced no
                // entries.
                return true;
            }
            else
                return false;
        }




        /// <summary>
        /// Add language
        /// </summary>
        public static void AddSysLang(string key, string val)
        {
            // Keys are compared after trimming both sides, but the key is stored as given. The
            // empty-list branch adds directly; the loop would find no match in that case anyway.
            if (langKey.Count == 0)
            {
                langKey.Add(key);
                langVal.Add(val);
            }
            else
            {
                bool exisited = false;
                foreach (string langKeyString in langKey)
                {
                    if (langKeyString.Trim() == key.Trim())
                    {
                        exisited = true;
                        break;
                    }
                }

                // A key that is already present keeps its first value, and the new value is
                // dropped.
                if (!exisited)
                {
                    langKey.Add(key);
                    langVal.Add(val);
                }

            }
        }




        /// <summary>
        /// Makes sure every non-English language file has an entry for each key now in langKey. A
        /// key whose value reads back empty is written with the key itself as its value, so missing
        /// translations show the original text. Existing non-empty values are left alone. English
        /// is skipped, and the result depends on which file last filled langKey.
        /// </summary>
        public static void RefreshLanguageData()
        {
            TLog("Steps", "RefreshLanguageData");
            foreach (string lang in langList)
            {
                if (lang != "English")
                {
                    WinINI iniL = new WinINI(languagePath + lang + ".ini");


                    foreach (string key in langKey)
                    {
                        string value = string.Empty;
                        value = iniL.GetIni("LANGUAGE", key, "");
                        if (value == "")
                        {
                            iniL.WriteIni("LANGUAGE", key, key);
                        }
                    }

                }

            }
        }
        /// <summary>
        /// Change language
        /// </summary>
        /// <param name="languageName">
        /// Kind of Language
        /// </param>
        public static void ChangeLanguage(string languageName)
        {
            // The new language is stored only if config.ini already exists, and
            // UpdateUsingLanguage then reads it back. With no config.ini, the current language is
            // simply reloaded and languageName has no effect.
            TLog("Steps", "ChangeLanguage");
            if (FileExist(configPath))
            {
                INI doc = new INI(configPath, true);
                doc.WriteINI("SYSTEM", "language", languageName);
            }

            UpdateUsingLanguage();


        }

        /// <summary>
        /// Get language string
        /// </summary>

        /// <returns>
        /// Return value as language
        /// </returns>
        /// <param name="key">
        /// Language key
        /// </param>
        public static string GetLangageData(string key)
        {
            // Searches langKey in order for an exact, case-sensitive match on the untrimmed key,
            // and the index of the hit picks the value from langVal. With no match the trimmed key
            // comes back, so "Start " with no entry returns "Start".
            string value = key.Trim();
            int cnt = 0;
            try
            {
                foreach (string langKeyString in langKey)
                {
                    if (key == "AI Alarm")
                    {
                        Console.WriteLine("AI Alarm");


                    }
                    if (langKeyString == key)
                    {
                        // Relies on langVal being at least as long as langKey. An index past its
                        // end throws, the catch below logs it through TLog, and the key itself is
                        // returned.
                        value = langVal[cnt].Trim();
                        break;
                    }
                    cnt++;
                }
            }
            catch (Exception capE)
            {
                TLog("LoadUI", "Get " + key + " failed  " + capE.Message);
            }


            return value.Trim();
        }

        /// <summary>
        /// Add language to module
        /// </summary>
        /// <returns>
        /// return false when CIO had no this lang
        /// if there is, return true.
        /// </returns>
        /// <param name="io">
        /// CIO class is used in module 8000
        /// </param>
        public static bool AddUITextToIO(string ui_name, string ui_text, CIO io)
        {
            // Follows the same pattern as AddToLang, but works on the CIO's own uiName/uiValue
            // lists and writes no files. A new entry gets its own text as a placeholder value
            // until LoadUIText translates it.
            bool exisited = false;
            foreach (string value in io.uiName)
            {
                if (value == ui_text.Trim())
                {
                    exisited = true;
                    break;
                }
            }

            if (!exisited)
            {
                io.uiName.Add(ui_text.Trim());
                io.uiValue.Add(ui_text.Trim());
            }

            return exisited;
        }
        /// <summary>
        /// Add language to CIO.
        /// </summary>
        /// <returns>
        /// No return.
        /// </returns>
        /// <param name="io">
        /// CIO class is used in module 8000.
        /// </param>
        public static void LoadUIText(ref CIO io)
        {
            // Nothing is done unless io.needShow is set.
            if (io.needShow)
            {
                TLog("Steps", "LoadUIText");
                string value = string.Empty;
                int i = 0;

                // Each uiValue[i] is replaced with the translation of uiName[i] from the loaded
                // language. uiValue needs at least as many entries as uiName, which AddUITextToIO
                // ensures by adding to both.
                foreach (string key in io.uiName)
                {
                    value = GetLangageData(key.Trim());

                    io.uiValue[i] = value;
                    i++;
                }
            }
        }

        /// <summary>
        /// Reset the *.ini of module folder
        /// </summary>
        /// <returns>
        /// No return.
        /// </returns>
        public static void ResetModuleLangState()
        {
            // Clears the LANGUAGE setting in each .ini file of the module folder. Afterwards
            // CountModuleLangState, LoadToolINI and LoadModuleINI treat those modules as not
            // saved.
            TLog("Steps", "ResetModuleLangState");
            List<string> moduleFile = FileUtil.FileNameList(modulePath);
            if (moduleFile.Count > 0)
            {
                foreach (string file in moduleFile)
                {
                    if (file.ToLower().IndexOf(".ini") < 0) continue;

                    List<string> output = new List<string>();

                    System.IO.StreamReader p = new System.IO.StreamReader(modulePath + file, Encoding.Default);
                    while (!p.EndOfStream)
                    {
                        string st = p.ReadLine();

                        // Blank lines are dropped, so the rewritten file has none.
                        if (st.Length > 0)
                        {
                            // Any line that contains LANGUAGE anywhere, such as "LANGUAGE=SAVED"
                            // or a "[LANGUAGE]" header, is replaced whole by "LANGUAGE=".
                            if (st.IndexOf("LANGUAGE") >= 0)
                            {
                                st = "LANGUAGE=";
                            }
                            output.Add(st);

                        }

                    }

                    p.Close();

                    // A file with no non-blank lines is left untouched.
                    if (output.Count > 0)
                    {

                        System.IO.StreamWriter w = new System.IO.StreamWriter(modulePath + file, false, Encoding.Default);
                        foreach (string st in output)
                        {
                            w.WriteLine(st);
                        }
                        w.Flush();
                        w.Close();

                    }
                }
            }
        }
        /// <summary>
        /// Count the *.ini of module folder with saved description
        /// </summary>
        /// <returns>
        /// No return.
        /// </returns>
        public static void CountModuleLangState()
        {
            // Sorts the module .ini files into two lists, depending on whether they carry a
            // LANGUAGE=SAVED line, and writes the names to SupportINI.txt and NotSupportINI.txt in
            // the language modules folder.
            TLog("Steps", "CountModuleLangState");
            List<string> unSupportFile = new List<string>();
            List<string> SupportFile = new List<string>();
            List<string> moduleFile = FileUtil.FileNameList(modulePath);
            if (moduleFile.Count > 0)
            {
                foreach (string file in moduleFile)
                {
                    if (file.ToLower().IndexOf(".ini") < 0) continue;
                    bool saved = false;
                    System.IO.StreamReader p = new System.IO.StreamReader(modulePath + file, Encoding.Default);
                    while (!p.EndOfStream)
                    {
                        string st = p.ReadLine();
                        if (st.Length > 0)
                        {
                            if (st.IndexOf("LANGUAGE") >= 0)
                            {
                                // The text after the first '=' is searched for SAVED, so
                                // "LANGUAGE=SAVED" counts and "LANGUAGE=" does not. A line that
                                // contains LANGUAGE but no '=' has no parts[1] and throws, and
                                // nothing here catches it.
                                string[] parts = st.Split('=');
                                if (parts[1].IndexOf("SAVED") >= 0) saved = true;
                            }
                        }
                    }
                    // One SAVED line anywhere in the file is enough, since saved is never reset
                    // within a file.
                    if (!saved) unSupportFile.Add(file); else SupportFile.Add(file);
                    p.Close();
                }
                // Each list file is rewritten only when its list is non-empty, so an empty list
                // leaves the previous file in place. If the modules subfolder does not exist, the
                // StreamWriter throws.
                if (unSupportFile.Count > 0)
                {
                    System.IO.StreamWriter w = new System.IO.StreamWriter(languagePath + "modules\\NotSupportINI.txt", false, Encoding.Default);
                    foreach (string file in unSupportFile)
                    {
                        w.WriteLine(file);
                    }
                    w.Flush();
                    w.Close();
                }
                if (SupportFile.Count > 0)
                {
                    System.IO.StreamWriter w = new System.IO.StreamWriter(languagePath + "modules\\SupportINI.txt", false, Encoding.Default);
                    foreach (string file in SupportFile)
                    {
                        w.WriteLine(file);
                    }
                    w.Flush();
                    w.Close();
                }
            }
        }

        /// <summary>
        /// Initialize :
        ///  1) the language list and the language in use
        ///  2) the auto configuration path
        ///  3) the system parameters from config.ini
        /// </summary>
        /// <returns>
        /// No return.
        /// </returns>
        public static void Init()
        {
            // The order matters here. The language list and the selected language are loaded
            // first, then the auto-configuration folder is resolved, and finally LoadSystemPara
            // runs, which overwrites projectPath, remoteConfigPath and autoConfigPath from the
            // [PATH] section.
            TLog("Steps", "Doc Init");
            bool first = false;
            string path = remoteConfigPath;
            // Creates the remote configuration folder held at call time. On a first call this is
            // the default under the application path, because LoadSystemPara has not yet read
            // [PATH].
            FileUtil.MKDir(remoteConfigPath);
            
            LoadLangList();

            string value = string.Empty;

            INI searchIni;
            System.IO.FileInfo iii = new System.IO.FileInfo(configPath);
            UpdateUsingLanguage();
            // GetAutoConfigPath reads [AUTOCONFIG] path with the default "\\". A result of "\\",
            // "", or a folder that does not exist falls back to the default auto_config folder.
            // When config.ini exists, LoadSystemPara then sets autoConfigPath again from [PATH]
            // autoconfig without checking that it exists.
            autoConfigPath = GetAutoConfigPath();
            if (autoConfigPath == "\\" || autoConfigPath == "" || FileUtil.DirectoryExists(autoConfigPath) == false)
                autoConfigPath = Platform.GetAppPath() + "\\auto_config\\";
            

            // LoadSystemPara runs only when config.ini exists. Otherwise the Utility flags and the
            // Var colors, LED and font settings keep their prior values.
            if (iii.Exists)
            {

                searchIni = new INI(configPath, true);
                
                try
                {
                    // A failure inside LoadSystemPara, such as a color value with fewer than three
                    // parts, is reported through EventCenter. The settings read before the failure
                    // stay in place.
                    LoadSystemPara();

                }
                catch (Exception e)
                {
                    EventCenter.Raise(e.Message, "Exception when tring to load search options");
                }

            }
            else
            {
                // First time search
                try
                {

                }
                catch (Exception e)
                {
                    EventCenter.Raise(e.Message, "Exception when tring to save search options");
                }
            }
        }     

        /// <summary>
        /// Load ModbusRegister.ini file from ".\\8000\\modbus\\" folder
        /// </summary>
        /// <returns>
        /// If the file does not exist, return false.
        /// </returns>
        public static bool LoadModReg(CIO io)
        {
            // Fills io.modPool from the module's file in modbusPath, named after io.module.ID. A
            // missing file returns false and leaves the pool untouched.
            TLog("Steps", "LoadModReg");


            List<string> ret = new List<string>();

            System.IO.FileInfo iii = new System.IO.FileInfo(modbusPath + io.module.ID + ".ini");

            if (iii.Exists)
            {
                Log modLog = new Log(modbusPath, io.module.ID + ".ini");
                ret = modLog.ReadAll(-1, ',', -1, false);

                // Entries are taken in groups of four: name, function code, an entry that is
                // passed over, and reference address. For the group "[Temp]", "code=3", "x=1",
                // "addr=100", the register gets cmdName "Temp", funCode 3 and refAddr 100. A final
                // group with fewer than four entries indexes past the list and throws.
                for (int i = 0; i < ret.Count; i = i + 4)
                {
                    ModbusReg mReg = new ModbusReg();

                    // Drops the first and last characters, the brackets around the name. A name
                    // shorter than two characters throws.
                    mReg.cmdName = ret[i].Substring(1, ret[i].Length - 2);

                    // Values after '=' must fit in an unsigned 16-bit number, 0 to 65535;
                    // otherwise Convert.ToUInt16 throws.
                    string[] fc = ret[i + 1].Split('=');
                    mReg.funCode = Convert.ToUInt16(fc[1]);

                    string[] addrS = ret[i + 3].Split('=');
                    mReg.refAddr = Convert.ToUInt16(addrS[1]);
                    mReg.hasRecorded = true;
                    io.modPool.Add(mReg);
                }

                // hasFile is set even when the file produced no groups.
                io.modPool.hasFile = true;

                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Saving Modbus register files is not supported.
        /// </summary>
        /// <returns>
        /// Always false.
        /// </returns>
        public static bool SaveModReg(CIO io)
        {
            return false;
        }

        /// <summary>
        /// Get the "LANGUAGE = SAVED" from *.ini.
        /// </summary>
        /// <returns>
        /// If reading fails, return false.
        /// </returns>
        /// <param name="io">
        /// CIO class is used in module 8000
        /// </param>
        public static bool LoadToolINI(ref CIO io)
        {
            // Sets io.LangSaved from the LANGUAGE key in the module's section, true only for the
            // exact value SAVED. When the file does not exist, LangSaved is left as it was and the
            // method still returns true. Only an exception gives false, after it has been raised
            // through EventCenter.
            TLog("Steps", "LoadToolINI");
            INI moduleIni;
            string value = string.Empty;
            try
            {

                System.IO.FileInfo iii = new System.IO.FileInfo(modulePath + io.module.ID + ".ini");
                if (iii.Exists)
                {
                    moduleIni = new INI(modulePath + io.module.ID + ".ini", false);

                    moduleIni.ReadINI(io.module.ID, "LANGUAGE", "0", ref value);
                    if (value == "SAVED")
                        io.LangSaved = true;
                    else
                        io.LangSaved = false;
                }

            }
            catch (Exception e)
            {
                EventCenter.Raise(e.Message, "Not Supported Module " + io.module.ID);
                return false;
            }

            return true;
        }


        /// <summary>
        /// Load "module.ini" to from ".\\8000\\module\\" folder
        /// Note that the user has to add module.ini manually
        /// </summary>
        /// <returns>
        /// If the method fails, return false.
        /// </returns>
        /// <param name="id">
        /// Module ID
        /// </param>
        /// <param name="o">
        /// CIO class is used in module 8000
        /// </param>
        public static bool LoadModuleINI(string id, ref CIO o)
        {
            // Fills the CIO's module description from its .ini file: channel counts, per-channel
            // pattern arrays, the DLL, namespace and class names, and the LANGUAGE flag. The
            // rewritten id is used both as the file name and as the section name.
            TLog("Steps", "LoadModuleINI");
            try
            {
                System.IO.FileInfo iii = new System.IO.FileInfo(modulePath + id + ".ini");

                // For moduleType 1, a '7' is inserted after the first character of the ID. "8017"
                // becomes "87017", so both the file 87017.ini and the section [87017] are used. An
                // empty id makes Substring throw, and the catch reports it.
                if (o.module.moduleType == 1)
                {
                    iii = new System.IO.FileInfo(modulePath + id.Substring(0, 1) + "7" + id.Substring(1) + ".ini");
                    id = id.Substring(0, 1) + "7" + id.Substring(1);
                }
                else
                {
                    // '/' cannot appear in a Windows file name, so this one ID maps to
                    // 8017H_HS.ini and section [8017H_HS]. Other IDs are used unchanged.
                    if (id == "8017H/HS") id = "8017H_HS";
                    iii = new System.IO.FileInfo(modulePath + id + ".ini");
                }

                if (iii.Exists)
                {
                    // supportStatus becomes true as soon as the file exists, before DESCRIPTION is
                    // checked. It therefore stays true even when the method later returns false.
                    o.supportStatus = true;

                    INI moduleIni;

                    moduleIni = new INI(modulePath + id + ".ini", false);

                    string value = string.Empty;

                    // Counts are read with "0" as the default and parsed as 16-bit integers.
                    // Non-numeric text throws, and a negative count makes the array allocations
                    // below throw; both end in the catch, which returns false.
                    moduleIni.ReadINI(id, "DI_CHANNEL_COUNT", "0", ref value);
                    o.module.diCh = Convert.ToInt16(value);

                    moduleIni.ReadINI(id, "DO_CHANNEL_COUNT", "0", ref value);
                    o.module.doCh = Convert.ToInt16(value);

                    moduleIni.ReadINI(id, "AI_CHANNEL_COUNT", "0", ref value);
                    o.module.aiCh = Convert.ToInt16(value);
                    // AIFloat and AOFloat are sized to the channel counts and are zero-length when
                    // the count is 0.
                    o.AIFloat = new float[o.module.aiCh];
                    moduleIni.ReadINI(id, "AO_CHANNEL_COUNT", "0", ref value);
                    o.module.aoCh = Convert.ToInt16(value);
                    o.AOFloat = new float[o.module.aoCh];
                    moduleIni.ReadINI(id, "COUNT_FREQ_CHANNEL_COUNT", "0", ref value);
                    o.module.cfCh = Convert.ToInt16(value);

                    moduleIni.ReadINI(id, "PWM_CHANNEL_COUNT", "0", ref value);
                    o.module.pwmCh = Convert.ToInt16(value);

                    moduleIni.ReadINI(id, "DESCRIPTION", "0", ref value);
                    o.module.ioDescr = value;
                    // A missing DESCRIPTION (the default "0") marks the module unsupported and
                    // returns false. At that point the counts and value arrays are set, but no
                    // pattern array or DLL name is.
                    if (value == "0")
                    {
                        o.module.ioDescr = "NOT SUPPORTED Module";
                        return false;
                    }

                    if (o.module.diCh > 0)
                    {
                        // DI pattern arrays are created only for moduleType -1 or 1.
                        if(o.module.moduleType == -1 || o.module.moduleType == 1)
                        {
                        o.module.piPattern = new PIChPattern[o.module.diCh];
                        for (int chId = 0; chId < o.module.diCh; chId++)
                        {
                            o.module.piPattern[chId] = new PIChPattern();
                        }
                    }
                    }

                    if (o.module.aiCh > 0)
                    {
                        o.useAITypeCode = new byte[o.module.aiCh];
                        o.preAITypeCode = new byte[o.module.aiCh];

                        o.module.aiPattern = new AIChPattern[o.module.aiCh];
                        for (int chId = 0; chId < o.module.aiCh; chId++)
                        {
                            o.module.aiPattern[chId] = new AIChPattern();
                        }

                        // aiDataSize is fixed at 1 for every module with AI channels.
                        o.module.aiDataSize = 1;


                    }
                    if (o.module.aoCh > 0)
                    {
                        o.useAOTypeCode = new byte[o.module.aoCh];
                        o.module.aoPattern = new AOChPattern[o.module.aoCh];
                        for (int chId = 0; chId < o.module.aoCh; chId++)
                        {
                            o.module.aoPattern[chId] = new AOChPattern();
                        }
                    }
                    if (o.module.cfCh > 0)
                    {
                        // Counter/frequency channels use the same piPattern field as DI channels,
                        // so for a module with both, this array sized by cfCh replaces the DI one.
                        // For example, diCh 4 and cfCh 2 with moduleType -1 leave piPattern with 2
                        // entries.
                        o.module.piPattern = new PIChPattern[o.module.cfCh];
                        for (int chId = 0; chId < o.module.cfCh; chId++)
                        {
                            o.module.piPattern[chId] = new PIChPattern();
                        }
                    }
                    // remote8K selects the REMOTE8KDLL and REMOTE8KCLASS keys instead of FORMDLL
                    // and CLASS. NAMESPACE is read the same way in both cases.
                    if (o.module.remote8K)
                        moduleIni.ReadINI(id, "REMOTE8KDLL", "0", ref value);
                    else
                        moduleIni.ReadINI(id, "FORMDLL", "0", ref value);
                    o.module.moduleDLL = value;

                    moduleIni.ReadINI(id, "NAMESPACE", "0", ref value);
                    o.module.moduleNameSpace = value;

                    if (o.module.remote8K)
                        moduleIni.ReadINI(id, "REMOTE8KCLASS", "0", ref value);
                    else
                        moduleIni.ReadINI(id, "CLASS", "0", ref value);
                    o.module.moduleClass = value;

                    // LangSaved is true only for the exact value SAVED, as in LoadToolINI.
                    moduleIni.ReadINI(id, "LANGUAGE", "0", ref value);
                    if (value == "SAVED") o.LangSaved = true; else o.LangSaved = false;
                    return true;
                }
                else
                {
                    string msg = "Can not find " + id + ".ini at path" + modulePath + "\n";
                    // Unless OEM is set, the message gets an extra contact line.
                    if (!OEM)
                        msg += "Please mail to service@vendor.example";


                    EventCenter.Raise(msg, "Not Supported Module " + id);
                    return false;
                }
            }
            catch (Exception EEEr)
            {
                // Every exception, including the parse and Substring failures above, is raised
                // through EventCenter and turns into false.
                EventCenter.Raise(EEEr.Message, "Not Supported Module " + id);
                return false;
            }
        }

        /// <summary>
        /// Save "moduleID.ini" to from ".\\8000\\module\\" folder
        /// Note that the user has to add module.ini manually
        /// </summary>
        /// <returns>
        /// If the method fails, return false.
        /// </returns>
        /// <param name="id">
        /// Module ID
        /// </param>
        /// <param name="io">
        /// CIO class is used in module 8000
        /// </param>
        public static bool SaveModuleINI(string id, CIO io)
        {

            // Writes the module's description back into its existing .ini file under section [id],
            // and adds id to the [MODULE] list if it is not there yet. A missing file is reported
            // through EventCenter and nothing is written.
            TLog("Steps", "SaveModuleINI");
            INI moduleIni;
            string value = string.Empty;

            System.IO.FileInfo iii = new System.IO.FileInfo(modulePath + id + ".ini");
            if (iii.Exists)
            {
                bool fexisited = false;

                moduleIni = new INI(modulePath + id + ".ini", true);

                // TOTAL is parsed as decimal here, unlike the hexadecimal TOTAL values of the slot
                // and module list files. Non-numeric text throws and is not caught in this method.
                moduleIni.ReadINI("MODULE", "TOTAL", "0", ref value);
                int cnt = Convert.ToInt32(value);

                // Keys are M followed by a three-digit, zero-padded index: M000, M001 and so on.
                for (int i = 0; i < cnt; i++)
                {
                    moduleIni.ReadINI("MODULE", "M" + String.Format("{0:000}", i), "0", ref value);
                    if (value == id)
                    {
                        fexisited = true;
                    }

                }

                // A new id is appended after the last entry. With TOTAL=2 (M000 and M001) it is
                // written as M002 and TOTAL becomes 3. An id that is already listed changes
                // neither.
                if (!fexisited)
                {
                    moduleIni.WriteINI("MODULE", "TOTAL", (cnt + 1).ToString());

                    moduleIni.WriteINI("MODULE", "M" + String.Format("{0:000}", cnt), id);
                }

                // The values written mirror the keys LoadModuleINI reads, except that FORMDLL and
                // CLASS are written whatever remote8K is, and LANGUAGE is not written.
                moduleIni.WriteINI(id, "DI_CHANNEL_COUNT", io.module.diCh.ToString());
                moduleIni.WriteINI(id, "DI_CHANNEL_COUNT", io.module.diCh.ToString());

                moduleIni.WriteINI(id, "DO_CHANNEL_COUNT", io.module.doCh.ToString());

                moduleIni.WriteINI(id, "AI_CHANNEL_COUNT", io.module.aiCh.ToString());

                moduleIni.WriteINI(id, "AO_CHANNEL_COUNT", io.module.aoCh.ToString());

                moduleIni.WriteINI(id, "COUNT_FREQ_CHANNEL_COUNT", io.module.cfCh.ToString());

                moduleIni.WriteINI(id, "PWM_CHANNEL_COUNT", io.module.pwmCh.ToString());

                moduleIni.WriteINI(id, "DESCRIPTION", io.module.ioDescr);

                moduleIni.WriteINI(id, "FORMDLL", io.module.moduleDLL);

                moduleIni.WriteINI(id, "NAMESPACE", io.module.moduleNameSpace);

                moduleIni.WriteINI(id, "CLASS", io.module.moduleClass);

                return true;
            }
            else
            {
                EventCenter.Raise("Can not save " + id + ".ini at path" + modulePath, "Save module ini file failed");
                return false;
            }
        }
        /// <summary>
        /// Checking the file exsisted or not.
        /// </summary>
        public static bool FileExist(String file)
        {
            // FileInfo.Exists is false for a directory path as well as for a missing file.
            System.IO.FileInfo iii = new System.IO.FileInfo(file);
            return iii.Exists;
        }

        /// <summary>
        /// Get path of autoConfigPath
        /// </summary>
        /// <returns>
        /// the value of path
        /// </returns>
        public static string GetAutoConfigPath() 
        {
            // Reads [AUTOCONFIG] path with the default "\\". SetAutoConfigPath and LoadSystemPara
            // use [PATH] autoconfig instead, so a path set through SetAutoConfigPath is not what
            // this method returns.
            TLog("Steps", "GetAutoConfigPath");
            string path = string.Empty;
            INI searchIni = new INI(configPath, false);
            searchIni.ReadINI("AUTOCONFIG", "path", "\\", ref path);
            return path;
        }
        /// <summary>
        /// Disable WhatsNewWnd
        /// </summary>
        public static void DisableWhatsNew()
        {
            TLog("Steps", "DisableWhatsNew");
            INI searchIni = new INI(configPath, true);
            // LoadSystemPara reads this key with the default True, so Utility.WhatsNew stays true
            // until this method writes False.
            searchIni.WriteINI("SYSTEM", "whatsnew", "False");
        }
        /// <summary>
        /// Set autoConfigPath
        /// </summary>
        ///<param name="path">
        /// save the path to configPath
        /// </param>
        public static bool SetAutoConfigPath(string path)
        {
            // The path is stored and used as given, without an existence check. Since file names
            // are appended to autoConfigPath directly, the path needs its trailing backslash.
            // Returns true on every path that does not throw.
            TLog("Steps", "SetAutoConfigPath");
            INI searchIni = new INI(configPath, true);
            searchIni.WriteINI("PATH", "autoconfig", path);
            autoConfigPath = path;
            return true;
        }

        /// <summary>
        /// Works like SetAutoConfigPath, but for the [PATH] remote key and remoteConfigPath, which
        /// LoadSystemPara reads back on the next load.
        /// </summary>
        public static bool SetRemoteConfigPath(string path)
        {
            TLog("Steps", "SetRemoteConfigPath");
            INI searchIni = new INI(configPath, true);
            searchIni.WriteINI("PATH", "remote", path);
            remoteConfigPath = path;
            return true;
        }

        /// <summary>
        /// Follows the same pattern for [PATH] project and projectPath.
        /// </summary>
        public static bool SetProjectPath(string path)
        {
            TLog("Steps", "SetProjectPath");
            INI searchIni = new INI(configPath, true);
            searchIni.WriteINI("PATH", "project", path);
            projectPath = path;
            return true;
        }




        /// <summary>
        /// Load Some parameters from config.ini file
        /// </summary>
        public static bool LoadSystemPara()
        {
            // Reads config.ini into the Utility flags, the three folder paths and the Var display
            // settings. Missing keys fall back to the defaults written below. Values that are
            // present but malformed throw, and nothing here catches them, so Init's catch reports
            // the failure and the settings applied earlier stay in effect.
            TLog("Steps", "LoadSystemPara 0");

            bool pro = false;
            bool ip = false;
            string value = string.Empty;
            INI searchIni = new INI(configPath, false);

            // Convert.ToBoolean accepts "True" or "False" in any case, with surrounding spaces;
            // "1" or "yes" throws.
            searchIni.ReadINI("SYSTEM", "debug", "False", ref value);
            Utility.Debug = Convert.ToBoolean(value);

            value = string.Empty;
            searchIni.ReadINI("SYSTEM", "develop", "False", ref value);
            Utility.Developing = Convert.ToBoolean(value);

            value = string.Empty;
            searchIni.ReadINI("SYSTEM", "editor", "False", ref value);
            Utility.Editor = Convert.ToBoolean(value);

            value = string.Empty;
            searchIni.ReadINI("SYSTEM", "whatsnew", "True", ref value);
            Utility.WhatsNew = Convert.ToBoolean(value);
            
            value = string.Empty;
            // An empty [PATH] value selects the folder under the application path. Any other value
            // replaces the path without a check.
            searchIni.ReadINI("PATH", "project", "", ref value);

            if (value == "") //Not set
            {
                projectPath = Platform.GetAppPath() + "\\search\\project\\";
            }
            else
            {
                projectPath = value;
            }

            value = string.Empty;
            searchIni.ReadINI("PATH", "remote", "", ref value);

            if (value == "") //Not set
            {
                remoteConfigPath = Platform.GetAppPath() + "\\remote_config\\";
            }
            else
            {
                remoteConfigPath = value;
            }

            value = string.Empty;
            searchIni.ReadINI("PATH", "autoconfig", "", ref value);

            if (value == "") //Not set
            {
                autoConfigPath = Platform.GetAppPath() + "\\auto_config\\";
            }
            else
            {
                autoConfigPath = value;
            }

            value = string.Empty;
            searchIni.ReadINI("COLOR", "red_on", "", ref value);
            if (value == "")//Not set
            {
                Var.alarmOnColor._R = 210;
                Var.alarmOnColor._G = 0;
                Var.alarmOnColor._B = 0;
            }
            else
            {
                // Colors are stored as "R,G,B", so "255,128,0" gives R 255, G 128 and B 0. Fewer
                // than three parts throws, and extra parts are ignored.
                string[] col = value.Split(',');
                Var.alarmOnColor._R = Convert.ToInt16(col[0]);
                Var.alarmOnColor._G = Convert.ToInt16(col[1]);
                Var.alarmOnColor._B = Convert.ToInt16(col[2]);
            }
            value = string.Empty;
            searchIni.ReadINI("COLOR", "red_off", "", ref value);

            if (value == "")//Not set
            {
                Var.alarmOffColor._R = 64;
                Var.alarmOffColor._G = 0;
                Var.alarmOffColor._B = 0;
            }
            else
            {
                string[] col = value.Split(',');
                Var.alarmOffColor._R = Convert.ToInt16(col[0]);
                Var.alarmOffColor._G = Convert.ToInt16(col[1]);
                Var.alarmOffColor._B = Convert.ToInt16(col[2]);
            }


            value = string.Empty;
            // LED values must parse as 16-bit integers. When the keys are missing, led_w and led_h
            // fall back to 16 and led_s to 0.
            searchIni.ReadINI("LED", "led_w", "", ref value);

            if (value == "")                    //Not set
            {
                Var.led_w = 16;
            }
            else
            {
                Var.led_w = Convert.ToInt16(value);
            }


            value = string.Empty;
            searchIni.ReadINI("LED", "led_h", "", ref value);

            if (value == "")                    //Not set
            {
                Var.led_h = 16;
            }
            else
            {
                Var.led_h = Convert.ToInt16(value);
            }
            value = string.Empty;
            searchIni.ReadINI("LED", "led_s", "", ref value);

            if (value == "")                    //Not set
            {
                Var.led_s = 0;
            }
            else
            {
                Var.led_s = Convert.ToInt16(value);
            }
            value = string.Empty;
            searchIni.ReadINI("COLOR", "green_on", "", ref value);

            if (value == "")                    //Not set
            {
                Var.diOnColor._R = 0;
                Var.diOnColor._G = 190;
                Var.diOnColor._B = 0;
            }
            else
            {
                string[] col = value.Split(',');
                Var.diOnColor._R = Convert.ToInt16(col[0]);
                Var.diOnColor._G = Convert.ToInt16(col[1]);
                Var.diOnColor._B = Convert.ToInt16(col[2]);
            }

            value = string.Empty;
            searchIni.ReadINI("COLOR", "green_off", "", ref value);

            if (value == "")                    //Not set
            {
                Var.diOffColor._R = 0;
                Var.diOffColor._G = 64;
                Var.diOffColor._B = 0;
            }
            else
            {
                string[] col = value.Split(',');
                Var.diOffColor._R = Convert.ToInt16(col[0]);
                Var.diOffColor._G = Convert.ToInt16(col[1]);
                Var.diOffColor._B = Convert.ToInt16(col[2]);

            }


            value = string.Empty;
            searchIni.ReadINI("FONT", "size", "", ref value);

            if (value == "")                    //Not set
            {
                Var.fontSize = 10;
            }
            else
            {
                // Only 10 and 12 are ever set: 8 gives 10 and 14 gives 12. A value of 11 matches
                // neither test and leaves Var.fontSize at its previous value.
                int fs = Convert.ToInt16(value);
                if (fs <= 10) Var.fontSize = 10;
                if (fs >= 12) Var.fontSize = 12;
            }

            value = string.Empty;
            searchIni.ReadINI("FONT", "type", "", ref value);

            if (value == "")                    //Not set
            {
                Var.fontType = 0;
            }
            else
            {
                // Font type and style are stored as numbers and default to 0 when the key is
                // missing.
                Var.fontType = Convert.ToInt16(value);
            }

            value = string.Empty;
            searchIni.ReadINI("FONT", "style", "", ref value);

            if (value == "")                    //Not set
            {
                Var.fontStype = 0;
            }
            else
            {
                Var.fontStype = Convert.ToInt16(value);
            }

            TLog("Steps", "LoadSystemPara 1");
            return true;
        }
        /// <summary>
        /// Log all event to file.
        /// </summary>
        public static void CmdLog(string id, string eventStr)
        {
            // Log files are named id_Log_month_day_hour.txt, with unpadded numbers and no year.
            // Each hour therefore gets its own file, and the same hour a year later appends to the
            // same file.
            string dateStr = System.DateTime.Now.Month.ToString() + "_" + System.DateTime.Now.Day.ToString() + "_" + System.DateTime.Now.Hour.ToString();
            string logFile = logPath + id + "_Log_" + dateStr + ".txt";

            string etrOut = string.Empty;
            try
            {
                // Opens the file in append mode with Encoding.Default and closes it after each
                // line, so every call reopens the file.
                StreamWriter recEvent = new StreamWriter(logFile, true, Encoding.Default);
                if ((recEvent != null))
                {
                    recEvent.WriteLine(eventStr);
                }
                recEvent.Close();
            }
            catch (System.IO.IOException E)
            {
                // Only IOException is caught, which includes a missing log folder. Other
                // exceptions, such as denied access, reach the caller. etrOut is always empty in
                // this method.
                Console.WriteLine("ei0 {0}", E.Message);
                Console.WriteLine("ei file = {0}", logFile);

                Console.WriteLine("ei msg = {0}", etrOut);
            }
        }
        /// <summary>
        /// Log all event to file.
        /// </summary>
        public static void TLog(string id, string eventStr)
        {
            // Nothing is written unless id is "abcd". The calls in this class pass "Steps" or
            // "LoadUI", so they return at once.
            if (id == "abcd")
            {
                string dateStr = System.DateTime.Now.Month.ToString() + "_" + System.DateTime.Now.Day.ToString() + "_" + System.DateTime.Now.Hour.ToString();
                string logFile = logPath + id + "_Log_" + dateStr + ".txt";

                string etrOut = string.Empty;
                try
                {
                    StreamWriter recEvent = new StreamWriter(logFile, true, Encoding.Default);
                    if ((recEvent != null))
                    {
                        HiPerfTimer T = new HiPerfTimer();
                        dateStr = T.TimeStamp();
                        etrOut = dateStr + "-> " + eventStr;
                        // The file receives eventStr alone. The timestamped text in etrOut
                        // appears, on the console, only if the write fails.
                        recEvent.WriteLine(eventStr);
                    }
                    recEvent.Close();
                }
                catch (System.IO.IOException E)
                {
                    Console.WriteLine("ei0 {0}", E.Message);
                    Console.WriteLine("ei file = {0}", logFile);

                    Console.WriteLine("ei msg = {0}", etrOut);
                }
            }
        }
        /// <summary>
        /// Log all event to file.
        /// </summary>
        public static void DLog(string id, string eventStr, bool hasTimeStamp)
        {
            // Like TLog, this writes only for id "abcd". hasTimeStamp chooses between the hourly
            // file name used by CmdLog and a single id.txt file, and each line is prefixed with
            // the local long time string.
            string dateStr = System.DateTime.Now.Month.ToString() + "_" + System.DateTime.Now.Day.ToString() + "_" + System.DateTime.Now.Hour.ToString();

            string logFile = string.Empty;
            if (id == "abcd")
            {
                if (hasTimeStamp)
                    logFile = logPath + id + "_Log_" + dateStr + ".txt";
                else
                    logFile = logPath + id + ".txt";

                string etrOut = string.Empty;
                try
                {
                    StreamWriter recEvent = new StreamWriter(logFile, true, Encoding.Default);
                    if ((recEvent != null))
                    {
                        HiPerfTimer T = new HiPerfTimer();
                        dateStr = T.TimeStamp();
                        etrOut = dateStr + "-> " + eventStr;
                        recEvent.WriteLine(System.DateTime.Now.ToLongTimeString() + "-> " + eventStr);
                    }
                    recEvent.Close();
                }
                catch (System.IO.IOException E)
                {
                    Console.WriteLine("ei0 {0}", E.Message);
                    Console.WriteLine("ei file = {0}", logFile);

                    Console.WriteLine("ei msg = {0}", etrOut);
                }
            }
        }

        /// <summary>
        /// Reads the module ID list from section [87K] of module_list.ini. TOTAL is hexadecimal, so
        /// "0A" means 10 IDs, read from keys ID00 to ID09. The caller owns idList and must size it
        /// for TOTAL entries. cnt is set only when TOTAL is not "0", and the method returns true
        /// whenever the file exists.
        /// </summary>
        public static bool LoadModuleList(string[] idList, ref int cnt)
        {
            string value = string.Empty;
            INI moduleIni;


            System.IO.FileInfo iii = new System.IO.FileInfo(modulePath + "module_list.ini");
            if (iii.Exists)
            {

                moduleIni = new INI(modulePath + "module_list.ini", false);

                moduleIni.ReadINI("87K", "TOTAL", "0", ref value);
                if (value != "0")
                {
                    cnt = Convert.ToInt32(value, 16);
                    for (int i = 0; i < cnt; i++)
                    {
                        // Key suffixes are two-digit uppercase hexadecimal, so entry 10 is ID0A.
                        moduleIni.ReadINI("87K", "ID" + String.Format("{0:X2}", i), "0", ref value);
                        idList[i] = value;
                    }
                }

                return true;
            }
            else
                return false;
        }


        /// <summary>
        /// Get 87K slot config commands from a ini file.
        /// </summary>
        /// <returns>
        /// Number of command; 0 : File not find
        /// </returns>
        /// <param name="file">
        /// INI file of slot control commands
        /// </param>
        /// <param name="slot">
        /// Slot number
        /// </param>
        /// <param name="ID">
        /// The slot command config ID
        /// </param>
        /// <param name="configCmd">
        /// The slot's commands
        /// </param>
        public static short GetSlotAutoConfigCmd(string file, int slot, ref string ID, string[] configCmd)
        {
            // Returns the number of commands read for the slot, or 0 when the file is missing or
            // the slot has no ID. ID is updated only when the slot has one, and configCmd must
            // hold at least TOTAL entries.
            short ret = 0;
            string value = string.Empty;
            // An empty name falls back to autoConfig.ini in autoConfigPath.
            if (file == string.Empty)
                file = autoConfigINI;

            INI configIni;

            System.IO.FileInfo iii = new System.IO.FileInfo(autoConfigPath + file);
            if (iii.Exists)
            {
                AutoConfigStruct tConfig = new AutoConfigStruct();
                configIni = new INI(autoConfigPath + file, false);

                configIni.ReadINI("Slot" + slot.ToString(), "ID", "0", ref value);
                if (value != "0")
                {
                    ID = value;
                    configIni.ReadINI("Slot" + slot.ToString(), "TOTAL", "0", ref value);
                    // TOTAL is read as hexadecimal here, as in LoadAutoConfigCmd.
                    ret = Convert.ToInt16(value, 16);
                    for (int i = 0; i < ret; i++)
                    {
                        // Command keys are two-digit hexadecimal, so a TOTAL of "0C" reads C00
                        // through C0B.
                        configIni.ReadINI("Slot" + slot.ToString(), "C" + String.Format("{0:X2}", i), "0", ref value);
                        configCmd[i] = value;
                    }
                }
                return ret;
            }
            return ret;
        }


        /// <summary>
        /// Send the 87K slot config commands of a ini file to the modules.
        /// </summary>
        /// <returns></returns>
        /// <param name="file">
        /// INI file of slot control commands
        /// </param>
        public static bool LoadAutoConfigCmd(string file)
        {
            // Checks each slot's module against the auto-configuration file, sends the slot's
            // commands and reports a status for each slot through EventCenter.OnAutoConfig.
            // Returns false for an empty name or when the port fails to open. Otherwise it returns
            // whether the file existed, even if an exception stopped the run.
            ClientPort cp = new ClientPort(1);
            short ret = 0;
            short cmdCnt = 0;
            string value = string.Empty;


            if (file == string.Empty) return false;

            INI configIni;
            short consolePort = 0;

            // OSPlatform 1 uses console port 0, values 2 to 4 use port 1, and any other value
            // keeps 0.
            if (Utility.OSPlatform == 1)
            {
                consolePort = 0;
            }
            else if (Utility.OSPlatform == 2)
            {
                consolePort = 1;
            }
            else if (Utility.OSPlatform == 3)
            {
                consolePort = 1;
            }
            else if (Utility.OSPlatform == 4)
            {
                consolePort = 1;
            }



            // configArr is replaced with a new array of null entries, one per slot, before the
            // file is checked, so a missing file still clears it.
            configArr = new AutoConfigStruct[Platform.GetSlotCount()];

            System.IO.FileInfo iii = new System.IO.FileInfo(autoConfigPath + file);

            // FileInfo caches the file state at this first check, so the return value at the end
            // reflects this moment.
            if (iii.Exists)
            {
                try
                {
                    cp = new ClientPort(consolePort);
                    // Open must return 0 for the run to go on. Any other result closes the port
                    // and returns false.
                    if (cp.Open(115200, 8, 0, 1) == 0)
                    {
                        configIni = new INI(autoConfigPath + file, false);

                        // Slots are processed in order. Because the try covers the whole loop, a
                        // non-IO exception in any slot, such as a command too short for the
                        // Substring calls, ends the run for all remaining slots and is raised
                        // through EventCenter.
                        for (short slot = 0; slot < Platform.GetSlotCount(); slot++)
                        {
                            System.Threading.Thread.Sleep(10);
                            AutoConfigStruct tConfig = new AutoConfigStruct();
                            // -1 marks a slot whose status nothing has set yet; it is turned into
                            // SLOTOK just before the slot is reported.
                            tConfig.SlotStatus = -1;
                            configIni.ReadINI("Slot" + slot.ToString(), "ID", "0", ref value);
                            if (value != "0")
                            {
                                tConfig.ConfigID = value;
                                configIni.ReadINI("Slot" + slot.ToString(), "TOTAL", "0", ref value);
                                // TOTAL is read as hexadecimal here, matching how
                                // SaveSlotAutoConfigCmd writes it with {0:X2}.
                                // GetSlotAutoConfigCmd reads the same key as hexadecimal too.
                                cmdCnt = Convert.ToInt16(value, 16);
                                // cmdCnt keeps its value across slots and is reassigned only when
                                // a slot has an ID.
                                for (int i = 0; i < cmdCnt; i++)
                                {
                                    configIni.ReadINI("Slot" + slot.ToString(), "C" + String.Format("{0:X2}", i), "0", ref value);
                                    tConfig.ConfigCmd.Add(value);

                                    string slotO = string.Empty;
                                    string moduleO = string.Empty;

                                    string cm = tConfig.ConfigCmd[i];
                                    // In each command, the first two characters are the hex code
                                    // of a lead character, the two characters before the last are
                                    // the hex code of an end character, and the last character
                                    // gives the command type. For example, "2401M21R" has lead '$'
                                    // (0x24), end '!' (0x21) and type "R".
                                    slotO = Convert.ToChar(Convert.ToInt16(cm.Substring(cm.Length - 3, 2), 16)).ToString();
                                    // The end character must be '!' or '>', and the lead character
                                    // one of @ # $ ~ %. A mismatch marks the slot
                                    // SLOTCMDFORMATERR.
                                    if (!(slotO == "!" || slotO == ">")) tConfig.SlotStatus = AutoConfig.SLOTCMDFORMATERR;

                                    moduleO = Convert.ToChar(Convert.ToInt16(cm.Substring(0, 2), 16)).ToString();
                                    if (!(moduleO == "@" || moduleO == "#" || moduleO == "$" || moduleO == "~" || moduleO == "%")) tConfig.SlotStatus = AutoConfig.SLOTCMDFORMATERR;

                                    // CmdType holds the last character, which the R and P handling
                                    // reads during sending. DebugRec gets an empty placeholder so
                                    // that its indexes match DebugCmd.
                                    tConfig.CmdType.Add(cm.Substring(cm.Length - 1, 1));

                                    // The command actually sent is the lead character, then "00",
                                    // then the text between the lead code and the end code, so
                                    // "2401M21R" becomes "$0001M".
                                    string toModule = Convert.ToChar(Convert.ToInt16(cm.Substring(0, 2), 16)).ToString() + "00" + cm.Substring(2, cm.Length - 5);
                                    tConfig.DebugCmd.Add(toModule);
                                    tConfig.DebugRec.Add("");

                                    // Once the slot is marked SLOTCMDFORMATERR the status is never
                                    // cleared within the slot, so this command and every later
                                    // command of the slot get execute status 4.
                                    if (tConfig.SlotStatus == AutoConfig.SLOTCMDFORMATERR)
                                        tConfig.CmdExecuteStatus.Add(4);
                                    else
                                        tConfig.CmdExecuteStatus.Add(AutoConfig.CMDNOEXECUTE);
                                }
                            }
                            // One slot finished.


                            //Command/Response test
                            if (Platform.IsSlot(slot))
                            {
                                // Only IOException is caught inside the slot test; other
                                // exceptions fall through to the outer catch.
                                try
                                {
                                    string moduleID = string.Empty;

                                    // A fresh CIO on the shared, already-open port queries the
                                    // module name in this slot, and SDKChangeSlot selects the slot
                                    // before each exchange.
                                    CIO newIO = new CIO(cp);

                                    newIO.useBaudrate = 10;
                                    newIO.useDataBit = 8;
                                    newIO.useParity = 0;
                                    newIO.useStopBit = 1;
                                    newIO.netAddress = 0;
                                    newIO.retry = 1;
                                    newIO.useTimeout = 100;
                                    newIO.slotLocate = slot;
                                    newIO.usePort = consolePort;
                                    Platform.SDKChangeSlot((byte)slot);
                                    ret = Protocol.GetModuleName((int)slot, ref newIO);

                                    // When GetModuleName returns non-zero, the slot's status is
                                    // not changed here. Unless a format error was found, the slot
                                    // is then reported as SLOTOK.
                                    if (ret == 0)
                                    {
                                        moduleID = newIO.module.ID;
                                        tConfig.ScanedID = newIO.module.ID;
                                        // Commands are sent only when the scanned ID equals the
                                        // configured ID and there is at least one command.
                                        if (tConfig.ConfigID == moduleID)
                                        {
                                            if (cmdCnt > 0)
                                            {
                                                // Sending command
                                                bool dbgCssMode = false;
                                                newIO.module.ID = moduleID;

                                                newIO.slotLocate = slot;
                                                newIO.usePort = consolePort;
                                                newIO.useProtocol = 0;
                                                newIO.useTimeout = 200;
                                                newIO.useChecksum = 0;
                                                // For loop sending commands
                                                for (int i = 0; i < cmdCnt; i++)
                                                {
                                                    string reply = string.Empty;
                                                    short response = 0;
                                                    short retCS = 0;

                                                    // dbgCssMode set means the previous command was of
                                                    // type R. The current command is then checked
                                                    // against that reply instead of being sent.
                                                    CmdDebug dbgCmd = new CmdDebug("Slot_" + slot.ToString() + "_Cmd_" + i.ToString());
                                                    try
                                                    {
                                                        // While dbgCssMode is set, the command is not sent
                                                        // and its reply and status stay unchanged, and ret
                                                        // keeps the previous command's code.
                                                        if (!dbgCssMode)
                                                        {
                                                            Platform.SDKChangeSlot((byte)slot);
                                                            ret = newIO.doDCONCmd(dbgCmd, ref response, tConfig.DebugCmd[i], ref reply, ref retCS);
                                                        }
                                                    }
                                                    catch (Exception CmdErrt)
                                                    {
                                                        Console.WriteLine("SendCmd Exception " + i.ToString() + "  " + tConfig.DebugCmd[i] + "  " + dbgCssMode.ToString() + "  " + CmdErrt.Message);
                                                    }


                                                    if (!dbgCssMode)
                                                    {
                                                        // The reply is recorded for every command that is
                                                        // sent, so the R comparison below can read
                                                        // DebugRec[i - 1].
                                                        tConfig.DebugRec[i] = reply;
                                                        // For ret 0 the reply text decides the result. Codes
                                                        // 12, 15 and 17 mark the command as failed, without
                                                        // response or with a checksum error, and set the
                                                        // slot to SLOTCMDFAIL. Code 16 and any code not
                                                        // listed leave both statuses as they were.
                                                        switch (ret)
                                                        {
                                                            case 0:
                                                                // An empty reply with ret 0 counts as a failed
                                                                // command.
                                                                if (reply.Length == 0 || reply.StartsWith("?"))
                                                                {
                                                                    tConfig.CmdExecuteStatus[i] = AutoConfig.CMDFAILED;
                                                                    tConfig.SlotStatus = AutoConfig.SLOTCMDFAIL;
                                                                }
                                                                else if (reply == "!")
                                                                {
                                                                    tConfig.SlotStatus = AutoConfig.SLOTCMDFAIL;
                                                                    tConfig.CmdExecuteStatus[i] = AutoConfig.CMDFAILED;
                                                                }
                                                                else
                                                                {
                                                                    tConfig.CmdExecuteStatus[i] = AutoConfig.CMDOK;
                                                                }
                                                                break;
                                                            case 12://ERROR_TO_SEND_COMMAND
                                                                tConfig.CmdExecuteStatus[i] = AutoConfig.CMDFAILED;
                                                                tConfig.SlotStatus = AutoConfig.SLOTCMDFAIL;
                                                                break;
                                                            case 15://ERROR_COM_PORT_NO_RESPONSE
                                                                tConfig.CmdExecuteStatus[i] = AutoConfig.CMDNORESPONSE;
                                                                tConfig.SlotStatus = AutoConfig.SLOTCMDFAIL;
                                                                break;
                                                            case 17://ERROR_CHECKSUM
                                                                tConfig.CmdExecuteStatus[i] = AutoConfig.CMDCHECKSUMERROR;
                                                                tConfig.SlotStatus = AutoConfig.SLOTCMDFAIL;
                                                                break;
                                                            case 16:
                                                                break;
                                                        }
                                                    }


                                                    //CSS Mode
                                                    if (i > 0)
                                                    {

                                                        // From the second command on, type R sets
                                                        // dbgCssMode, so the next command is compared rather
                                                        // than sent.
                                                        if (tConfig.CmdType[i] == "R" && !dbgCssMode)
                                                        {
                                                            dbgCssMode = true;
                                                        }
                                                        else if (dbgCssMode)
                                                        {
                                                            dbgCssMode = false;
                                                            // The reply to the R command, without its first
                                                            // character, is compared with the next command
                                                            // without its lead character and "00". For example,
                                                            // reply "!0123" and command "#000123" both give
                                                            // "0123". On a match i grows by 4, so together with
                                                            // the loop's own step the four commands after the
                                                            // compared one are skipped. An empty R reply makes
                                                            // Substring(1) throw, and the outer catch ends the
                                                            // run.
                                                            string a1 = tConfig.DebugRec[i - 1].Substring(1);
                                                            string a2 = tConfig.DebugCmd[i].Substring(3);
                                                            if (a1 == a2) i = i + 4;
                                                        }
                                                        else if (tConfig.CmdType[i] == "P" && !dbgCssMode)
                                                        {
                                                            // For type P, ret 0 skips the next two commands: i
                                                            // grows by 2 and then by the loop step. ret comes
                                                            // from the transport, so a reply starting with '?'
                                                            // still counts as 0.
                                                            if (ret == 0)//Jump to next Command
                                                            {
                                                                i = i + 2;
                                                            }
                                                        }
                                                    }


                                                }
                                            }
                                        }
                                        else
                                        {
                                            // A scanned ID that differs gives SLOTEMPTY when
                                            // ConfigID is empty, and SLOTWRONGID otherwise.
                                            if (tConfig.ConfigID == string.Empty)
                                                tConfig.SlotStatus = AutoConfig.SLOTEMPTY;
                                            else
                                                tConfig.SlotStatus = AutoConfig.SLOTWRONGID;
                                        }
                                    }

                                }
                                catch (System.IO.IOException)
                                {

                                    System.Console.WriteLine("Exception ccxxffgg");
                                }

                            }//End of 8K configage aouto
                            else
                            {
                                // Where Platform.IsSlot is false, a configured ID means the module
                                // is absent (SLOTLOSTIO), and no ID means SLOTOK.
                                if (tConfig.ConfigID != string.Empty)
                                {
                                    tConfig.SlotStatus = AutoConfig.SLOTLOSTIO;
                                }
                                else if (tConfig.ConfigID == string.Empty)
                                {
                                    tConfig.SlotStatus = AutoConfig.SLOTOK;
                                }
                            }

                            try
                            {
                                System.Threading.Thread.Sleep(10);
                                if (tConfig.SlotStatus == -1) tConfig.SlotStatus = AutoConfig.SLOTOK;
                                // Each slot is reported once, in slot order. An exception from the
                                // handler is printed and the loop goes on.
                                EventCenter.OnAutoConfig(slot, tConfig);
                            }
                            catch (Exception msgExp)
                            {
                                Console.WriteLine("OnAutoConfig Exception " + msgExp.Message);
                            }
                        }//End for
                    }
                    else
                    {
                        cp.Close();
                        return false;
                    }


                }
                catch (Exception eee)
                {
                    EventCenter.Raise("Exception to load " + autoConfigPath + file + eee.Message, "Can not load auto configuration commands ");
                }

                // The port is closed here after the loop or after an exception; the early return
                // above closes it itself.
                cp.Close();
            }

            return iii.Exists;

        }


        /// <summary>
        /// Builds display lines from an auto-configuration file: "SYSTEM_UNIT = ...", "COMMENTS =
        /// ..." and one "SlotN=ID" line per slot that has an ID, such as "Slot2=8017". Missing
        /// SYSTEM and COMMENTS keys show their default "0". A missing file gives an empty list. An
        /// exception is raised through EventCenter, and the method returns the lines gathered so
        /// far.
        /// </summary>
        public static List<string> LoadConfigComments(string file)
        {
            string value = string.Empty;
            INI configIni;

            // This local list shadows the static configArr inside this method, and the static
            // array is not touched.
            List<string> configArr = new List<string>();


            System.IO.FileInfo iii = new System.IO.FileInfo(autoConfigPath + file);

            if (iii.Exists)
            {
                try
                {

                    configIni = new INI(autoConfigPath + file, false);
                    configIni.ReadINI("SYSTEM", "UNIT", "0", ref value);
                    configArr.Add("SYSTEM_UNIT = " + value);

                    configIni.ReadINI("COMMENTS", "Description", "0", ref value);
                    configArr.Add("COMMENTS = " + value);
                    for (short slot = 0; slot < Platform.GetSlotCount(); slot++)
                    {
                        // Adds a 20 ms pause per slot, so a platform with 8 slots spends at least
                        // 160 ms here.
                        System.Threading.Thread.Sleep(20);
                        AutoConfigStruct tConfig = new AutoConfigStruct();
                        tConfig.SlotStatus = -1;
                        configIni.ReadINI("Slot" + slot.ToString(), "ID", "0", ref value);
                        if (value != "0")
                        {
                            configArr.Add("Slot" + slot.ToString() + "=" + value);
                        }
                    }
                }
                catch (Exception eee)
                {
                    EventCenter.Raise("Exception to load " + autoConfigPath + file + eee.Message, "Can not load auto configuration commands ");
                }

            }

            return configArr;

        }

        /// <summary>
        /// Save 87K slot control and PnP configuration commands.
        /// </summary>
        /// <param name="file">
        /// INI file of slot control commands
        /// </param>
        public static void SaveSlotAutoConfigCmd(string file)
        {
            // Writes the static configArr into an auto-configuration file, in the format that
            // GetSlotAutoConfigCmd and LoadAutoConfigCmd read.
            TLog("Steps", "SaveSlotAutoConfigCmd");
            int i = 0;

            if (file == string.Empty)
                file = autoConfigINI;


            try
            {


                INI configIni;
                configIni = new INI(autoConfigPath + file, false);
                // Only the first eight slots are written, whatever the platform slot count is.
                // Platforms with fewer slots write only the slots that configArr holds.
                for (i = 0; i < 8 && i < configArr.Length; i++)
                {

                    // Null slots and slots without commands are not written at all.
                    if (configArr[i] != null)
                    {
                        if (configArr[i].ConfigCmd.Count > 0)
                        {

                            // Comment names and texts are index-aligned lists, so ConfigDescr
                            // needs at least as many entries as ConfigDescrName. They go to a
                            // separate [SlotN_Comments] section.
                            for (int j = 0; j < configArr[i].ConfigDescrName.Count; j++)
                            {
                                configIni.WriteINI("Slot" + i.ToString() + "_Comments", configArr[i].ConfigDescrName[j], configArr[i].ConfigDescr[j]);
                            }


                            configIni.WriteINI("Slot" + i.ToString(), "ID", configArr[i].ConfigID);
                            // TOTAL is written as at least two uppercase hex digits: 12 commands
                            // give "0C" and 300 give "12C". Both read back correctly through
                            // Convert.ToInt16(value, 16).
                            configIni.WriteINI("Slot" + i.ToString(), "TOTAL", string.Format("{0:X2}", configArr[i].ConfigCmd.Count));


                            for (int j = 0; j < configArr[i].ConfigCmd.Count; j++)
                            {
                                configIni.WriteINI("Slot" + i.ToString(), "C" + String.Format("{0:X2}", j), configArr[i].ConfigCmd[j]);
                            }
                        }
                    }
                }

                configIni.Save(file);

            }
            catch (Exception e)
            {
                // Any failure, including a null configArr, is raised through EventCenter, and the
                // method returns normally either way.
                EventCenter.Raise("Exception to save " + autoConfigPath + file + " " + e.Message, "SaveSlotAutoConfigCmd failed");
            }


        }


    }//Class of Document            
}//Namespace LANNOTRA
