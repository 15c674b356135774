/*
 * Keeps the application's folder paths, the shared translation tables and the module and
 * auto-configuration settings, and reads and writes the INI and text files under those folders.
 * For translations, LoadLangList lists the language files, UpdateUsingLanguage picks the active
 * one from config.ini, and LoadUsingLanguage fills the parallel langKey/langVal lists that
 * GetLangageData and LoadUIText look up by index. LoadModuleINI turns a module's INI file into
 * channel counts, per-channel arrays and plug-in class settings on a CIO. LoadAutoConfigCmd reads
 * per-slot command lists, sends them to the modules through a ClientPort and reports each slot
 * through EventCenter.OnAutoConfig, while SaveSlotAutoConfigCmd writes configArr back. TLog, DLog
 * and CmdLog append lines to hourly files under log_report.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Text;
using System.Diagnostics;


namespace LANNOTRA
{
    /// <summary>
    /// All members are static, so these paths and lists are process-wide state shared by every
    /// caller. Most paths are built once from Platform.GetAppPath() when the type is initialized.
    /// projectPath, remoteConfigPath and autoConfigPath are later replaced by LoadSystemPara, Init
    /// and the Set*Path methods.
    /// </summary>
    public static class Document
    {
        public static string icoPath = Platform.GetAppPath() + "\\ico\\utility.ico";
        #region Search
        private static string searchPath = Platform.GetAppPath() + "\\system\\search.ini";
        /// <summary>
        /// Default project folder. LoadSystemPara and SetProjectPath replace it with the
        /// PATH/project value from config.ini when that value is set.
        /// </summary>
        public static string projectPath = Platform.GetAppPath() + "\\search\\project\\";

        public static string searchResultPath = Platform.GetAppPath() + "\\search\\";
        #endregion
        #region DConsole
        /// <summary>
        /// config.ini holds the SYSTEM, PATH, AUTOCONFIG, COLOR, LED and FONT settings. They are
        /// read by LoadSystemPara, UpdateUsingLanguage and GetAutoConfigPath, and written by
        /// ChangeLanguage, DisableWhatsNew and the Set*Path methods.
        /// </summary>
        private static string configPath = Platform.GetAppPath() + "\\system\\config.ini";

        /// <summary>
        /// Folder of the per-module INI files named after the module ID. It also holds
        /// module_list.ini, read by LoadModuleList, and AI_1.ini, written by CheckIOChCnt.
        /// </summary>
        public static string modulePath = Platform.GetAppPath() + "\\system\\module\\";

        private static string dconPath = Platform.GetAppPath() + "\\system\\dcon.ini";
        #endregion

        #region CIO
        private static string searchIOPath = Platform.GetAppPath() + "\\system\\io.ini";
        /// <summary>
        /// Target folder of CmdLog, TLog and DLog. Their file names carry month, day and hour, so a
        /// new file starts each hour.
        /// </summary>
        public static string logPath = Platform.GetAppPath() + "\\log_report\\";
        #endregion

        #region Document
        /// <summary>
        /// Each &lt;language&gt;.ini here holds a [LANGUAGE] section of key=translation lines.
        /// CountModuleLangState writes its two module lists into the modules subfolder.
        /// </summary>
        public static string languagePath = Platform.GetAppPath() + "\\language\\";
        /// <summary>
        /// When false, LoadModuleINI appends a service contact line to its missing-file message.
        /// </summary>
        public static bool OEM = false;
        /// <summary>
        /// langKey and langVal are parallel lists: the translation of langKey[i] is langVal[i].
        /// Every add or clear must touch both lists together, or the lookups in GetLangageData and
        /// SortUingLang pair keys with the wrong values.
        /// </summary>
        public static List<string> langKey = new List<string>();
        public static List<string> langVal = new List<string>();
        /// <summary>
        /// Language names without extension, filled from the file names in languagePath by
        /// LoadLangList.
        /// </summary>
        public static List<string> langList = new List<string>();
        /// <summary>
        /// Active language. UpdateUsingLanguage sets it from config.ini and keeps its current value
        /// when config.ini is absent.
        /// </summary>
        public static string usingLang = "English";
        #endregion
        #region LOG
        private static string tLogFile = String.Empty;
        private static string dLogFile = String.Empty;
        private static StreamWriter tLogW;
        private static StreamWriter dLogW;
        #endregion

        #region AUTO-CONFIG
        /// <summary>
        /// File name that GetSlotAutoConfigCmd and SaveSlotAutoConfigCmd use when they are passed
        /// an empty file name.
        /// </summary>
        private static string autoConfigINI = "autoConfig.ini";
        /// <summary>
        /// One element per slot. LoadAutoConfigCmd recreates it with Platform.GetSlotCount()
        /// elements, and SaveSlotAutoConfigCmd writes out the non-null entries that hold commands.
        /// </summary>
        public static AutoConfigStruct[] configArr;
        /// <summary>
        /// Folder of the auto-configuration INI files, replaced by Init and LoadSystemPara. Each
        /// auto-config method joins it to a file name by plain concatenation, so the value must end
        /// with a path separator.
        /// </summary>
        public static string autoConfigPath = Platform.GetAppPath() + "\\auto_config\\";
        #endregion

        #region Remote Config
        /// <summary>
        /// Init creates this folder before LoadSystemPara may point the field somewhere else.
        /// </summary>
        public static string remoteConfigPath = Platform.GetAppPath() + "\\remote_config\\";
        #endregion


        #region Image Path
        public static string imgPath = Platform.GetAppPath() + "\\system\\image\\";
        #endregion

        #region Check IO Channal Count
        /// <summary>
        /// LoadModReg reads &lt;module ID&gt;.ini from this folder.
        /// </summary>
        public static string modbusPath = Platform.GetAppPath() + "\\cmd_Config\\modbus\\";
        public static string wirePath = Platform.GetAppPath() + "\\wiring\\";

        /// <summary>
        /// Scans the .ini files in modulePath for an AI_CHANNEL_COUNT line whose value is 1, and
        /// writes the names of the matching files, one per line, into AI_1.ini in the same folder.
        /// AI_1.ini is not touched when no file matches. A matching line whose text after '=' is
        /// not a number makes Convert.ToInt16 throw, and this method does not catch the exception.
        /// </summary>
        public static void CheckIOChCnt()
        {
            TLog("Search", "CheckIOChCnt");
            List<string> ai_ch_no = new List<string>();
            List<string> fileList = new List<string>();
            fileList = FileUtil.FileNameList(modulePath);

            if (fileList.Count > 0)
            {
                foreach (string fileItem in fileList)
                {
                    // The test finds ".ini" anywhere in the lower-cased name, so a name such as
                    // x.ini.bak also passes.
                    if (fileItem.ToLower().IndexOf(".ini") >= 0)
                    {
                        StreamReader fileSR = new StreamReader(modulePath + fileItem, Encoding.Default);
                        while (!fileSR.EndOfStream)
                        {
                            String lineStr = fileSR.ReadLine();
                            // Only the text after the first '=' is parsed. "AI_CHANNEL_COUNT=1"
                            // adds the file and stops reading it. "AI_CHANNEL_COUNT=8" keeps the
                            // loop reading, in case a later line matches.
                            if (lineStr.Length > 0 && lineStr.IndexOf("AI_CHANNEL_COUNT") >= 0)
                            {
                                string[] s = lineStr.Split('=');
                                if (Convert.ToInt16(s[1]) == 1)
                                {
                                    ai_ch_no.Add(fileItem);
                                    break;
                                }
                            }
                        }
                        fileSR.Close();
                    }
                }
                if (ai_ch_no.Count > 0)
                {
                    // Opened with append set to false, so each run replaces the previous list.
                    StreamWriter logSW = new StreamWriter(modulePath + "AI_1.ini", false, Encoding.Default);
                    foreach (string logItem in ai_ch_no)
                    {
                        logSW.WriteLine(logItem);
                    }
                    logSW.Flush();
                    logSW.Close();
                }
            }

        }




        #endregion

        #region Multi Language Function

        #region  utilities
        /// <summary>
        /// Pairs a key with its translation. CompareTo orders by Key with string.CompareTo, which
        /// is culture-sensitive, ranks any instance above null, and throws when this instance's Key
        /// is null.
        /// </summary>
        public class LangPair : IComparable<LangPair>
        {
            public String Key { get; set; }
            public String Val { get; set; }
            public int CompareTo(LangPair comparePart)
            {

                // A null value means that this object is greater.
                if (comparePart == null)
                    return 1;

                else
                    return this.Key.CompareTo(comparePart.Key);
            }
        }
        #endregion

        #region Document Language Support

        /// <summary>
        /// Adds each eligible key from the list to the shared language tables and to every language
        /// file, then rebuilds the module support lists through CountModuleLangState. When
        /// Platform.OSID is not 0 it returns true before doing any of this, so the result is true
        /// on both paths.
        /// </summary>
        public static bool SaveUILanguage(CIO io, string language, List<string> key, List<string> val, bool needSave)
        {
            string ui_name = String.Empty;
            string ui_text = String.Empty;

            string id = io.module.Aliases;
            if (id == String.Empty)
                id = io.module.ID;

            if (Platform.OSID != 0)
                return true;



            #region Add to language
            List<LangPair> sortUsingLang = new List<LangPair>();
            for (int i = 0; i < key.Count; i++)
            {
                // Keys of two characters or fewer after trimming are skipped. The untrimmed key is
                // at least as long as the trimmed one, so the Substring(0, 3) below always has
                // three characters to take.
                if (!(key[i].Trim().Length <= 2))
                {
                    // Skips keys starting with "CH:" in any case, a digit, '[', '+' or '-'. For
                    // example "CH:0", "4-20mA", "[AI]" and "+10V" are left out while "Alarm" is
                    // added. The prefix tests look at the untrimmed key, so a leading space lets "
                    // CH:1" through.
                    if ((!(key[i].Substring(0, 3).ToUpper() == "CH:")) && (!IsNumber(key[i].Substring(0, 1))) && (key[i].Substring(0, 1) != "[") && (key[i].Substring(0, 1) != "+") && (key[i].Substring(0, 1) != "-"))
                    {
                        // AddToLang receives the trimmed key and ignores it when it is already
                        // present.
                        AddToLang(key[i].Trim());
                    }
                }

            }

            #endregion

            // Rebuilds SupportINI.txt and NotSupportINI.txt from the current module files each
            // time labels are saved.
            CountModuleLangState();
            return true;
        }

        /// <summary>
        /// Appends the trimmed text to langKey and langVal, with the text as its own translation,
        /// when no key equals it exactly. It then writes text=text into the LANGUAGE section of
        /// every file in langList. Returns true when the text was already present, so false means
        /// it was newly added.
        /// </summary>
        public static bool AddToLang(string ui_text)
        {
            bool hasItem = false;
            foreach (string item in langKey)
            {
                // The comparison is exact and case-sensitive against the stored keys, so "Alarm"
                // and "alarm" become separate entries.
                if (item == ui_text.Trim())
                {
                    hasItem = true;
                    break;
                }
            }
            if (!hasItem)
            {
                langKey.Add(ui_text.Trim());
                langVal.Add(ui_text.Trim());

                // The INI files get the text as it was passed, untrimmed, as both key and value,
                // while the lists hold the trimmed form. Each language file thus carries the
                // source text until it is translated.
                foreach (string item in langList)
                {
                    WinINI langINI = new WinINI(languagePath + item + ".ini");
                    langINI.WriteIni("LANGUAGE", ui_text, ui_text);
                }
            }
            return hasItem;
        }

        /// <summary>
        /// True when double.Parse accepts the whole text under the current culture, e.g. "3",
        /// "-2.5" or "1e3". Any exception, including from null, empty or whitespace-only text,
        /// yields false.
        /// </summary>
        public static bool IsNumber(String text)
        {
            try
            {
                double.Parse(text);
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Rebuilds langList from the file names in languagePath. Only names with exactly one dot
        /// contribute, and they contribute the part before the dot: "English.ini" gives "English",
        /// while "zh.TW.ini" or a name without a dot is ignored. The extension is not checked, so
        /// "Notes.txt" would add "Notes".
        /// </summary>
        public static void LoadLangList()
        {
            TLog("Search", "LoadLangList");
            //load the language name in the list
            langList.Clear();
            List<string> fileList = FileUtil.FileNameList(languagePath);
            if (fileList.Count > 0)
            {
                foreach (string item in fileList)
                {
                    string[] localeN = item.Split('.');
                    if (localeN.Length == 2)
                    {
                        langList.Add(localeN[0]);
                    }
                }
            }
        }




        /// <summary>
        /// Reads SYSTEM/language from config.ini into usingLang, treating the fallback "0" as
        /// English, then loads &lt;usingLang&gt;.ini into langKey/langVal. When config.ini is
        /// missing, usingLang keeps its current value and that language is reloaded.
        /// </summary>
        public static void UpdateUsingLanguage()
        {
            TLog("Search", "UpdateUsingLanguage");
            //update the used language to config.ini
            string localeN = String.Empty;
            INI configIni;//get the used language
            FileInfo fi = new FileInfo(configPath);
            if (fi.Exists)
            {
                configIni = new INI(configPath, true);//get the used language
                configIni.ReadINI("SYSTEM", "language", "0", ref localeN);
                if (localeN == "0")
                {//if the key is 0, use the defaut English
                    usingLang = "English";
                }
                else
                {
                    usingLang = localeN;
                }
            }
            // For example, usingLang "German" loads languagePath + "German.ini". If that file does
            // not exist, LoadUsingLanguage returns false and leaves the lists as they were.
            string localePath = languagePath + usingLang + ".ini";

            LoadUsingLanguage(localePath);
        }

        /// <summary>
        /// For each language in langList, this loads that file into the shared lists, keeps the
        /// keys that pass the same prefix filter as SaveUILanguage, sorts them and rewrites the
        /// whole file as UTF-8 under a single [LANGUAGE] header. LoadUsingLanguage replaces
        /// langKey/langVal on each pass, so after the loop the lists hold the last file processed,
        /// not necessarily usingLang.
        /// </summary>
        public static void SortUingLang()
        {
            TLog("Search", "SortUingLang");
            foreach (string item in langList)
            {
                List<LangPair> sortUsingLang = new List<LangPair>();
                string localePath = languagePath + item + ".ini";
                LoadUsingLanguage(localePath);

                // cnt follows the position in langKey, so langVal[cnt] stays the matching
                // translation even when keys are filtered out.
                int cnt = 0;
                foreach (string key in langKey)
                {
                    LangPair langTemp = new LangPair();
                    langTemp.Key = key.Trim();
                    // Keys that fail this filter (too short, or starting with "CH:", a digit, '[',
                    // '+' or '-') are not written back, so such lines disappear from the language
                    // file.
                    if (!(langTemp.Key.Trim().Length <= 2))
                    {
                        if ((!(langTemp.Key.Trim().Substring(0, 3).ToUpper() == "CH:")) && (!IsNumber(langTemp.Key.Substring(0, 1))) && (langTemp.Key.Substring(0, 1) != "[") && (langTemp.Key.Substring(0, 1) != "+") && (langTemp.Key.Substring(0, 1) != "-"))
                        {
                            langTemp.Val = langVal[cnt].Trim();
                            sortUsingLang.Add(langTemp);
                        }
                    }

                    cnt++;
                }


                //Reset LANGUAGE content
                StreamWriter languageSW = new StreamWriter(localePath, false, Encoding.UTF8);
                // The writer has already truncated the file. With no kept pairs, the file stays
                // empty, without even a header.
                if (sortUsingLang.Count > 0)
                {
                    languageSW.WriteLine("[LANGUAGE]");
                    // Sorted with string.CompareTo, the same culture-sensitive order LangPair
                    // uses. For example "apple" sorts before "Banana", which an ordinal comparison
                    // would reverse.
                    sortUsingLang.Sort((x, y) => x.Key.CompareTo(y.Key));
                }

                foreach (LangPair lp in sortUsingLang)
                {

                    // Values are written as stored. A value containing '=' is written in full, but
                    // LoadUsingLanguage later keeps only the text up to that '='.
                    languageSW.WriteLine(lp.Key + "=" + lp.Val);


                }
                languageSW.Flush();
                languageSW.Close();

            }

        }

        /// <summary>
        /// Replaces langKey/langVal with the key=value lines of the given file, read as UTF-8. It
        /// skips the first line, where SortUingLang writes the [LANGUAGE] header. Selected keys are
        /// also copied into Var message strings, with each literal backslash-n pair turned into a
        /// newline. Returns false and leaves the lists untouched when the file does not exist.
        /// </summary>
        public static bool LoadUsingLanguage(string localePath)
        {
            TLog("Search", "LoadUsingLanguage");
            //load the used language
            FileInfo localeFileINFO = new FileInfo(localePath);
            localeFileINFO = new FileInfo(localePath);

            int cnt = 0;
            if (localeFileINFO.Exists)
            {
                StreamReader languageSR = new StreamReader(localePath, Encoding.UTF8);

                //read language INI file
                cnt = 0;
                // The lists are cleared only once the file is known to exist, so a missing file
                // keeps the previous language loaded.
                langKey.Clear();
                langVal.Clear();
                while (!languageSR.EndOfStream)
                {
                    String lineStr = languageSR.ReadLine();
                    // cnt > 0 drops the physical first line whatever it holds, so a file that
                    // starts directly with a key=value pair loses that entry. IndexOf('=') > 0
                    // also rejects lines that begin with '='.
                    if ((cnt > 0) && (lineStr.IndexOf('=') > 0))
                    {//pass the first line
                        // Only the text between the first and second '=' becomes the value:
                        // "a=b=c" yields key "a" and value "b".
                        string[] s = lineStr.Split('=');
                        // AddSysLang ignores a key already present, so when the file repeats a key
                        // the first occurrence wins.
                        AddSysLang(s[0].Trim(), s[1].Trim());
                        #region R Key
                        // These tests use the untrimmed key. "msg_loadError0 =" with a space
                        // before '=' is stored in the lists but not copied into Var.
                        if (s[0] == "msg_CommunicationConfigError")
                        {
                            // A file value written as Line1\nLine2, with a backslash followed by
                            // n, becomes a two-line message here.
                            Var.msg_CommunicationConfigError = s[1].Trim().Replace("\\n", "\n");
                        }
                        //msg_ModbusConfigInfo
                        else if (s[0] == "msg_ModbusConfigInfo")
                        {
                            Var.msg_ModbusConfigInfo = s[1].Trim().Replace("\\n", "\n");
                        }
                        //msg_CommunicationConfigInfo
                        else if (s[0] == "msg_CommunicationConfigInfo")
                        {
                            Var.msg_CommunicationConfigInfo = s[1].Trim().Replace("\\n", "\n");
                        }
                        //msg_RemoteConfigInfo
                        else if (s[0] == "msg_RemoteConfigInfo")
                        {
                            Var.msg_RemoteConfigInfo = s[1].Trim().Replace("\\n", "\n");
                        }
                        //msg_RemoteINIConfigError
                        else if (s[0] == "msg_RemoteINIConfigError")
                        {
                            Var.msg_RemoteINIConfigError = s[1].Trim().Replace("\\n", "\n");
                        }
                        //msg_ZTConfigInfo
                        else if (s[0] == "msg_ZTConfigInfo")
                        {
                            Var.msg_ZTConfigInfo = s[1].Trim().Replace("\\n", "\n");
                        }
                        //msg_loadError0
                        else if (s[0] == "msg_loadError0")
                        {
                            Var.msg_loadError0 = s[1].Trim().Replace("\\n", "\n");
                        }
                        //msg_loadError1
                        else if (s[0] == "msg_loadError1")
                        {
                            Var.msg_loadError1 = s[1].Trim().Replace("\\n", "\n");
                        }
                        //msg_loadError2
                        else if (s[0] == "msg_loadError2")
                        {
                            Var.msg_loadError2 = s[1].Trim().Replace("\\n", "\n");
                        }
                        //msg_loadError3
                        else if (s[0] == "msg_loadError3")
                        {
                            Var.msg_loadError3 = s[1].Trim().Replace("\\n", "\n");
                        }
                        //msg_loadError4
                        else if (s[0] == "msg_loadError4")
                        {
                            Var.msg_loadError4 = s[1].Trim().Replace("\\n", "\n");
                        }
                        //msg_loadError5
                        else if (s[0] == "msg_loadError5")
                        {
                            Var.msg_loadError5 = s[1].Trim().Replace("\\n", "\n");
                        }
                        //msg_ResponseDelay
                        else if (s[0] == "msg_ResponseDelay0")
                        {
                            Var.msg_ResponseDelay0 = s[1].Trim().Replace("\\n", "\n");
                        }
                        else if (s[0] == "msg_ResponseDelay1")
                        {
                            Var.msg_ResponseDelay1 = s[1].Trim().Replace("\\n", "\n");
                        }
                        //msg_LoadConnectIO
                        else if (s[0] == "msg_LoadConnectIO")
                        {
                            Var.msg_LoadConnectIO = s[1].Trim().Replace("\\n", "\n");
                        }
                        else if (s[0] == "msg_LoadOfflineIO")
                        {
                            Var.msg_LoadOfflineIO = s[1].Trim().Replace("\\n", "\n");
                        }
                        else if (s[0] == "msg_EnableLogCmd")
                        {
                            Var.msg_EnableLogCmd = s[1].Trim().Replace("\\n", "\n");
                        }
                        #endregion
                    }
                    // cnt counts every line read, blank ones included, so only the first physical
                    // line is skipped.
                    cnt++;
                }
                languageSR.Close();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Appends key and val unless a key equal after trimming both sides is already present. The
        /// stored key is not trimmed by this method. The empty-list branch adds without searching
        /// and gives the same result the loop would.
        /// </summary>
        public static void AddSysLang(string key, string val)
        {
            if (langKey.Count == 0)
            {
                langKey.Add(key);
                langVal.Add(val);
                return;
            }



            bool hasItem = false;
            foreach (string str in langKey)
            {
                if (str.Trim() == key.Trim())
                {
                    hasItem = true;
                    break;
                }
            }

            if (!hasItem)
            {
                langKey.Add(key);
                langVal.Add(val);

            }
        }

        /// <summary>
        /// For every language file other than English, writes key=key for each entry of the
        /// currently loaded langKey that the file lacks or holds with an empty value. Every file
        /// then carries all loaded keys, and existing non-empty translations are left alone.
        /// Because GetIni falls back to "", a missing key and an empty value are handled the same
        /// way.
        /// </summary>
        public static void RefreshLanguageData()
        {
            TLog("Search", "RefreshLanguageData");
            foreach (string item in langList)
            {
                if (item != "English")
                {
                    WinINI langINI = new WinINI(languagePath + item + ".ini");
                    foreach (string str in langKey)
                    {

                        string val = String.Empty;
                        val = langINI.GetIni("LANGUAGE", str, "");
                        if (val == "")
                        {
                            langINI.WriteIni("LANGUAGE", str, str);

                        }

                    }
                }

            }
        }

        /// <summary>
        /// Stores the name under SYSTEM/language in config.ini, then reloads through
        /// UpdateUsingLanguage, which reads that value back. When config.ini is absent, nothing is
        /// stored and the unchanged usingLang is reloaded instead of languageName.
        /// </summary>
        public static void ChangeLanguage(string languageName)
        {
            TLog("Search", "ChangeLanguage");
            //change language ovp
            //save to ini
            INI configIni;
            FileInfo configFI = new FileInfo(configPath);
            if (configFI.Exists)
            {
                configIni = new INI(configPath, true);
                configIni.WriteINI("SYSTEM", "language", languageName);
            }
            UpdateUsingLanguage();
        }

        /// <summary>
        /// Searches langKey linearly for key and returns the langVal entry at the same index,
        /// trimmed. When no key matches exactly, the trimmed key itself is returned, so
        /// untranslated text shows as its source. The match uses key as passed: " Start" finds no
        /// "Start" entry and returns "Start".
        /// </summary>
        public static string GetLangageData(string key)
        {
            string langVal = key.Trim();
            int cnt = 0;
            try
            {
                foreach (string str in langKey)
                {
                    if (key == "AI Alarm")
                    {
                        Console.WriteLine("AI Alarm");
                    }
                    if (str == key)
                    {
                        // The class name is needed because the local langVal hides the static list
                        // of the same name.
                        langVal = Document.langVal[cnt].Trim();
                        break;
                    }
                    cnt++;
                }
            }
            catch (Exception e)
            {
                // TLog writes only for id "Search", so this "LoadUI" call produces no log line.
                // The method still returns the fallback text.
                TLog("LoadUI", "Get " + key + " failed  " + e.Message);
            }

            return langVal.Trim();
        }


        /// <summary>
        /// Same add-if-absent pattern as AddToLang, but applied to the CIO's own parallel
        /// uiName/uiValue lists. Both lists receive the trimmed text, so uiValue holds the source
        /// text until LoadUIText translates it. Returns true when the text was already present.
        /// </summary>
        public static bool AddUITextToIO(string ui_name, string ui_text, CIO io)
        {
            bool hasItem = false;
            foreach (string item in io.uiName)
            {
                if (item == ui_text.Trim())
                {
                    hasItem = true;
                    break;
                }
            }
            if (!hasItem)
            {
                io.uiName.Add(ui_text.Trim());
                io.uiValue.Add(ui_text.Trim());
            }
            return hasItem;
        }

        /// <summary>
        /// When io.needShow is set, replaces each uiValue entry with the translation of the uiName
        /// entry at the same index. uiValue must be at least as long as uiName, which AddUITextToIO
        /// keeps true by adding to both lists.
        /// </summary>
        public static void LoadUIText(ref CIO io)
        {
            if (io.needShow)
            {
                string translation = String.Empty;
                int i = 0;
                foreach (string item in io.uiName)
                {
                    translation = GetLangageData(item.Trim());
                    io.uiValue[i] = translation;
                    i++;
                }

            }

        }

        /// <summary>
        /// Rewrites every .ini in modulePath, replacing each line that contains LANGUAGE with
        /// "LANGUAGE=". This clears the SAVED marker that LoadToolINI, LoadModuleINI and
        /// CountModuleLangState look for. The match is a substring test, so any line that merely
        /// mentions LANGUAGE is replaced too. Empty lines are dropped in the rewrite, and a file
        /// with no non-empty line is not rewritten.
        /// </summary>
        public static void ResetModuleLangState()
        {
            TLog("Search", "ResetModuleLangState");
            List<string> fileList = FileUtil.FileNameList(modulePath);
            if (fileList.Count > 0)
            {
                foreach (string fileItem in fileList)
                {
                    if (fileItem.ToLower().IndexOf(".ini") >= 0)
                    {
                        List<String> newILs = new List<string>();
                        StreamReader fileSR = new StreamReader(modulePath + fileItem, Encoding.Default);
                        while (!fileSR.EndOfStream)
                        {
                            String lineStr = fileSR.ReadLine();
                            if (lineStr.Length > 0)
                            {
                                if (lineStr.IndexOf("LANGUAGE") >= 0)
                                {

                                    lineStr = "LANGUAGE=";
                                }
                                newILs.Add(lineStr);
                            }
                        }
                        // The reader is closed before a writer opens the same path for
                        // overwriting.
                        fileSR.Close();
                        if (newILs.Count > 0)
                        {
                            StreamWriter logSW = new StreamWriter(modulePath + fileItem, false, Encoding.Default);
                            foreach (string logItem in newILs)
                            {
                                logSW.WriteLine(logItem);
                            }
                            logSW.Flush();
                            logSW.Close();
                        }
                    }
                }
            }



        }

        /// <summary>
        /// Divides the .ini files of modulePath into those with a LANGUAGE line whose value
        /// contains SAVED and the rest. The two name lists go to SupportINI.txt and
        /// NotSupportINI.txt under languagePath\modules. Each file is overwritten only when its
        /// list is non-empty, so a list file from an earlier run stays when its list is now empty.
        /// </summary>
        public static void CountModuleLangState()
        {
            TLog("Search", "CountModuleLangState");
            List<string> notSupport = new List<string>();
            List<string> supportLang = new List<string>();
            List<string> fileList = FileUtil.FileNameList(modulePath);
            if (fileList.Count > 0)
            {
                foreach (string fileItem in fileList)
                {
                    if (fileItem.ToLower().IndexOf(".ini") >= 0)
                    {
                        bool langSaved = false;
                        StreamReader fileSR = new StreamReader(modulePath + fileItem, Encoding.Default);
                        while (!fileSR.EndOfStream)
                        {
                            String lineStr = fileSR.ReadLine();
                            if (lineStr.Length > 0)
                            {
                                if (lineStr.IndexOf("LANGUAGE") >= 0)
                                {
                                    // A line containing LANGUAGE but no '=' makes s[1] throw
                                    // IndexOutOfRangeException, which reaches the caller.
                                    string[] s = lineStr.Split('=');
                                    if (s[1].IndexOf("SAVED") >= 0)
                                    {
                                        langSaved = true;
                                    }
                                }

                            }
                        }
                        if (!langSaved)
                        {
                            notSupport.Add(fileItem);
                        }
                        else
                        {
                            supportLang.Add(fileItem);
                        }
                        fileSR.Close();

                    }
                }
                if (notSupport.Count > 0)
                {
                    // The modules subfolder must already exist. Otherwise StreamWriter throws
                    // DirectoryNotFoundException.
                    StreamWriter logSW = new StreamWriter(languagePath + @"modules\NotSupportINI.txt", false, Encoding.Default);
                    foreach (string logItem in notSupport)
                    {
                        logSW.WriteLine(logItem);
                    }
                    logSW.Flush();
                    logSW.Close();
                }

                if (supportLang.Count > 0)
                {
                    StreamWriter logSW = new StreamWriter(languagePath + @"modules\SupportINI.txt", false, Encoding.Default);
                    foreach (string logItem in supportLang)
                    {
                        logSW.WriteLine(logItem);
                    }
                    logSW.Flush();
                    logSW.Close();
                }

            }



        }
        #endregion
        #endregion

        #region Initial File


        /// <summary>
        /// Startup sequence: create the remote config folder, list the languages, load the active
        /// language, take the auto-config folder from AUTOCONFIG/path in config.ini, then load the
        /// system parameters. LoadSystemPara runs last and may replace autoConfigPath again from
        /// PATH/autoconfig, this time without the directory check. Its exceptions are reported
        /// through EventCenter.Raise instead of being thrown.
        /// </summary>
        public static void Init()
        {
            TLog("Search", "Doc Init");

            String localeN = String.Empty;
            FileInfo fi;
            INI configIni;
            FileUtil.MKDir(remoteConfigPath);


            LoadLangList();



            localeN = String.Empty;

            fi = new FileInfo(configPath);
            UpdateUsingLanguage();
            autoConfigPath = GetAutoConfigPath();
            // "\" is what GetAutoConfigPath returns when the key is missing. That value, an empty
            // one or a folder that does not exist all fall back to the app's auto_config folder.
            if (autoConfigPath == "\\" || autoConfigPath == "" || !FileUtil.DirectoryExists(autoConfigPath))
            {
                autoConfigPath = Platform.GetAppPath() + "\\auto_config\\";
            }
            if (fi.Exists)
            {
                configIni = new INI(configPath, true);

                try
                {
                    LoadSystemPara();
                }
                catch (Exception e)
                {
                    EventCenter.Raise(e.Message, "Exception when tring to load search options");
                }
            }
        }

        /// <summary>
        /// Reads modbusPath/&lt;ID&gt;.ini through Log.ReadAll and turns it into ModbusReg entries
        /// in io.modPool, four items per register. Item one is the name in brackets, item two holds
        /// the function code after '=', item three is not read, and item four holds the reference
        /// address after '='. Returns false when the file does not exist. An item count that is not
        /// a multiple of four makes the last pass index past the list and throw.
        /// </summary>
        public static bool LoadModReg(CIO io)
        {
            TLog("Search", "LoadModReg");
            List<string> FuncCmd = new List<string>();
            FileInfo fi = new FileInfo(modbusPath + io.module.ID + ".ini");
            if (fi.Exists)
            {
                Log iolog = new Log(modbusPath, io.module.ID + ".ini");
                FuncCmd = iolog.ReadAll(-1, ',', -1, false);
                for (int i = 0; i < FuncCmd.Count; i += 4)
                {
                    ModbusReg mr = new ModbusReg();
                    // Drops the first and last characters, so "[ReadAI]" gives "ReadAI".
                    mr.cmdName = FuncCmd[i].Substring(1, FuncCmd[i].Length - 2);
                    string[] funString = FuncCmd[i + 1].Split('=');
                    // Convert.ToUInt16 accepts 0 to 65535. Larger or negative values throw
                    // OverflowException, and non-numeric text throws FormatException.
                    mr.funCode = Convert.ToUInt16(funString[1]);
                    string[] addrString = FuncCmd[i + 3].Split('=');
                    mr.refAddr = Convert.ToUInt16(addrString[1]);
                    mr.hasRecorded = true;



                    io.modPool.Add(mr);

                }
                io.modPool.hasFile = true;
                return true;

            }
            else
                return false;
        }

        public static bool SaveModReg(CIO io)
        {
            return false;
        }
        /// <summary>
        /// Sets io.LangSaved from the LANGUAGE key in the section named by the module ID, in
        /// modulePath/&lt;ID&gt;.ini. Only the exact value "SAVED" counts. A missing file leaves
        /// LangSaved unchanged and still returns true. False comes only from an exception, after it
        /// is reported through EventCenter.
        /// </summary>
        public static bool LoadToolINI(ref CIO io)
        {
            TLog("Search", "LoadToolINI");
            string s = String.Empty;
            INI iolIni;
            FileInfo fi;
            try
            {
                fi = new FileInfo(modulePath + io.module.ID + ".ini");
                if (fi.Exists)
                {
                    iolIni = new INI(modulePath + io.module.ID + ".ini", false);
                    iolIni.ReadINI(io.module.ID, "LANGUAGE", "0", ref s);
                    if (s == "SAVED")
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
        /// Fills o.module from modulePath/&lt;id&gt;.ini: channel counts, description, plug-in DLL,
        /// namespace and class, plus per-channel arrays sized by those counts. Returns true only
        /// when the file exists and DESCRIPTION is present. An id shorter than three characters or
        /// a missing DESCRIPTION returns false without an event. A missing file or an exception is
        /// reported through EventCenter.Raise.
        /// </summary>
        public static bool LoadModuleINI(string id, ref CIO o)
        {
            try
            {
                if (id.Length < 3)
                    return false;

                INI io;
                string s = String.Empty;
                FileInfo fi = new FileInfo(modulePath + id + ".ini");
                // For moduleType 1, a '7' is inserted after the first character in both the file
                // name and the section name. For example id "X123" reads section X7123 of
                // X7123.ini.
                if (o.module.moduleType == 1)
                {//M-7K type of the module
                    fi = new FileInfo(modulePath + id.Substring(0, 1) + "7" + id.Substring(1) + ".ini");
                    id = id.Substring(0, 1) + "7" + id.Substring(1);
                }
                else
                {
                    // '/' cannot appear in a file name, so this id is mapped to an underscore form
                    // for both the file and the section.
                    if (id == "8017H/HS")
                    {
                        id = "8017H_HS";
                    }
                    fi = new FileInfo(modulePath + id + ".ini");
                }
                if (fi.Exists)
                {
                    o.supportStatus = true;
                    io = new INI(modulePath + id + ".ini", false);

                    s = String.Empty;
                    // Each key falls back to "0", and s is reused for each read. A non-numeric
                    // count makes Convert.ToInt16 throw, which the catch below reports as a not
                    // supported module.
                    io.ReadINI(id, "DI_CHANNEL_COUNT", "0", ref s);
                    o.module.diCh = Convert.ToInt16(s);
                    io.ReadINI(id, "DO_CHANNEL_COUNT", "0", ref s);
                    o.module.doCh = Convert.ToInt16(s);
                    io.ReadINI(id, "AI_CHANNEL_COUNT", "0", ref s);
                    o.module.aiCh = Convert.ToInt16(s);
                    // Array lengths follow the counts: AI_CHANNEL_COUNT=8 gives an AIFloat of 8
                    // elements. A negative count makes the allocation throw, which is caught
                    // below.
                    o.AIFloat = new float[o.module.aiCh];
                    io.ReadINI(id, "AO_CHANNEL_COUNT", "0", ref s);
                    o.module.aoCh = Convert.ToInt16(s);
                    o.AOFloat = new float[o.module.aoCh];
                    io.ReadINI(id, "COUNT_FREQ_CHANNEL_COUNT", "0", ref s);
                    o.module.cfCh = Convert.ToInt16(s);
                    io.ReadINI(id, "PWM_CHANNEL_COUNT", "0", ref s);
                    o.module.pwmCh = Convert.ToInt16(s);
                    io.ReadINI(id, "DESCRIPTION", "0", ref s);
                    o.module.ioDescr = s;

                    // At this point the channel counts are already stored and supportStatus is
                    // already true. The module is still reported back as not supported.
                    if (s == "0")
                    {
                        o.module.ioDescr = "NOT SUPPORTED Module";
                        return false;
                    }


                    //DO Parameters
                    if (o.module.doCh > 0)
                    {
                        // A module with DO channels starts with DO, safe and power-on values all
                        // 0.
                        o.module.doPattern = new DOPattern();
                        o.module.doPattern.DOValue = 0;
                        o.module.doPattern.SafeValue = 0;
                        o.module.doPattern.PowerOnValue = 0;
                    }

                    //DI Parameters
                    if (o.module.diCh > 0)
                    {
                        // Per-channel PIChPattern objects for DI are created only for moduleType
                        // -1 or 1.
                        if (o.module.moduleType == -1 || o.module.moduleType == 1)
                        {
                            o.module.piPattern = new PIChPattern[o.module.diCh];
                            for (int i = 0; i < o.module.diCh; i++)
                            {
                                o.module.piPattern[i] = new PIChPattern();
                            }
                        }
                    }

                    //AI Parameters
                    if (o.module.aiCh > 0)
                    {
                        o.useAITypeCode = new byte[o.module.aiCh];
                        o.preAITypeCode = new byte[o.module.aiCh];
                        o.module.aiPattern = new AIChPattern[o.module.aiCh];
                        for (int i = 0; i < o.module.aiCh; i++)
                        {
                            o.module.aiPattern[i] = new AIChPattern();
                        }
                        o.module.aiDataSize = 1;
                    }

                    //AO Parameters
                    if (o.module.aoCh > 0)
                    {
                        o.useAOTypeCode = new byte[o.module.aoCh];
                        o.module.aoPattern = new AOChPattern[o.module.aoCh];
                        for (int i = 0; i < o.module.aoCh; i++)
                        {
                            o.module.aoPattern[i] = new AOChPattern();
                        }
                    }
                    //CF Parameters
                    if (o.module.cfCh > 0)
                    {
                        // This also assigns piPattern, so a module with both DI and
                        // count/frequency channels ends up with the cfCh-sized array.
                        o.module.piPattern = new PIChPattern[o.module.cfCh];
                        for (int i = 0; i < o.module.cfCh; i++)
                        {
                            o.module.piPattern[i] = new PIChPattern();
                        }
                    }

                    //Locating Dll Path
                    if (o.module.remote8K)
                    {
                        // remote8K selects REMOTE8KDLL and REMOTE8KCLASS instead of FORMDLL and
                        // CLASS. NAMESPACE is read the same way in both cases.
                        io.ReadINI(id, "REMOTE8KDLL", "0", ref s);
                    }
                    else
                    {
                        io.ReadINI(id, "FORMDLL", "0", ref s);
                    }
                    o.module.moduleDLL = s;
                    //Load Namespace
                    io.ReadINI(id, "NAMESPACE", "0", ref s);
                    o.module.moduleNameSpace = s;
                    if (o.module.remote8K)
                    {
                        io.ReadINI(id, "REMOTE8KCLASS", "0", ref s);
                    }
                    else
                    {
                        io.ReadINI(id, "CLASS", "0", ref s);
                    }
                    o.module.moduleClass = s;

                    // Only the exact value "SAVED" marks the module's language as saved, as in
                    // LoadToolINI.
                    io.ReadINI(id, "LANGUAGE", "0", ref s);
                    if (s == "SAVED")
                        o.LangSaved = true;
                    else
                        o.LangSaved = false;
                    return true;

                }
                else
                {
                    // The message names the missing file and the folder. OEM builds leave out the
                    // service contact line.
                    String errMSG = "Can not find " + id + ".ini at path" +
                        modulePath + "\n";
                    if (OEM == false)
                    {
                        errMSG = errMSG + @"Please mail to service@vendor.example";
                    }
                    EventCenter.Raise(errMSG, "Not Supported Module " + id);
                    return false;
                }
            }
            catch (Exception e)
            {
                EventCenter.Raise(e.Message, "Not Supported Module " + id);
                return false;
            }
        }

        /// <summary>
        /// Writes the module's channel counts, description and plug-in keys into the section named
        /// id of modulePath/&lt;id&gt;.ini. If id is not yet listed, it is also added to the MODULE
        /// list in that same file (TOTAL plus M000, M001 and so on). The file must already exist.
        /// Otherwise an error event is raised and false is returned.
        /// </summary>
        public static bool SaveModuleINI(string id, CIO io)
        {
            TLog("Search", "SaveModuleINI");
            INI confIni;
            string s = String.Empty;
            FileInfo fi = new FileInfo(modulePath + id + ".ini");
            if (fi.Exists)
            {
                bool needUpdate = false;
                confIni = new INI(modulePath + id + ".ini", true);
                //Is it existed the same type module in the system
                confIni.ReadINI("MODULE", "TOTAL", "0", ref s);
                // TOTAL is parsed as decimal here, unlike the hexadecimal TOTAL of the auto-config
                // files. A non-numeric value throws FormatException out of this method.
                int cnt = Convert.ToInt32(s);
                for (int i = 0; i < cnt; i++)
                {
                    // Entry names use three decimal digits, so index 7 reads key M007.
                    confIni.ReadINI("MODULE", "M" + String.Format("{0:000}", i), "0", ref s);
                    if (s == id)
                    {
                        needUpdate = true;
                        break;
                    }
                }
                if (needUpdate == false)
                {
                    // The new entry goes in at index cnt: with TOTAL=2, this writes M002 and sets
                    // TOTAL=3.
                    confIni.WriteINI("MODULE", "TOTAL", (cnt + 1).ToString());
                    confIni.WriteINI("MODULE", "M" + String.Format("{0:000}", cnt), id);
                }
                //Update the module's ini file

                confIni.WriteINI(id, "DI_CHANNEL_COUNT", io.module.diCh.ToString());
                confIni.WriteINI(id, "DI_CHANNEL_COUNT", io.module.diCh.ToString());
                confIni.WriteINI(id, "DO_CHANNEL_COUNT", io.module.doCh.ToString());

                confIni.WriteINI(id, "AI_CHANNEL_COUNT", io.module.aiCh.ToString());

                confIni.WriteINI(id, "AO_CHANNEL_COUNT", io.module.aoCh.ToString());
                confIni.WriteINI(id, "COUNT_FREQ_CHANNEL_COUNT", io.module.cfCh.ToString());
                confIni.WriteINI(id, "PWM_CHANNEL_COUNT", io.module.pwmCh.ToString());
                confIni.WriteINI(id, "DESCRIPTION", io.module.ioDescr);

                confIni.WriteINI(id, "FORMDLL", io.module.moduleDLL);
                confIni.WriteINI(id, "NAMESPACE", io.module.moduleNameSpace);
                confIni.WriteINI(id, "CLASS", io.module.moduleClass);
                return true;
            }
            else
            {
                EventCenter.Raise("Can not save " + id + ".ini at path" +
                        modulePath, "Save module ini file failed");
                return false;
            }
        }

        public static bool FileExist(string file)
        {
            FileInfo fi = new FileInfo(file);
            return fi.Exists;
        }



        /// <summary>
        /// Returns AUTOCONFIG/path from config.ini, or "\" when it is absent, which Init treats as
        /// unset. This key is separate from PATH/autoconfig, which SetAutoConfigPath writes and
        /// LoadSystemPara reads.
        /// </summary>
        public static string GetAutoConfigPath()
        {
            TLog("Search", "GetAutoConfigPath");
            string s = string.Empty;
            INI confIni = new INI(configPath, false);
            confIni.ReadINI("AUTOCONFIG", "path", "\\", ref s);
            return s;
        }

        /// <summary>
        /// Writes False to SYSTEM/whatsnew. LoadSystemPara reads it into Utility.WhatsNew on the
        /// next load, and the current Utility.WhatsNew is not changed here.
        /// </summary>
        public static void DisableWhatsNew()
        {
            TLog("Search", "DisableWhatsNew");
            INI confIni = new INI(configPath, true);
            confIni.WriteINI("SYSTEM", "whatsnew", "False");
        }


        /// <summary>
        /// Stores the folder under PATH/autoconfig and applies it at once. The path is kept exactly
        /// as given, so it needs a trailing separator for the file-name concatenation in the
        /// auto-config methods. Always returns true.
        /// </summary>
        public static bool SetAutoConfigPath(string path)
        {
            TLog("Search", "SetAutoConfigPath");
            INI confIni = new INI(configPath, true);
            confIni.WriteINI("PATH", "autoconfig", path);
            autoConfigPath = path;
            return true;
        }

        /// <summary>
        /// Same pattern as SetAutoConfigPath, for PATH/remote and remoteConfigPath.
        /// </summary>
        public static bool SetRemoteConfigPath(string path)
        {
            TLog("Search", "SetRemoteConfigPath");
            INI confIni = new INI(configPath, true);
            confIni.WriteINI("PATH", "remote", path);
            remoteConfigPath = path;
            return true;
        }

        /// <summary>
        /// Same pattern for PATH/project and projectPath. Always returns true.
        /// </summary>
        public static bool SetProjectPath(string path)
        {
            TLog("Search", "SetProjectPath");
            INI confIni = new INI(configPath, true);
            confIni.WriteINI("PATH", "project", path);
            projectPath = path;
            return true;
        }

        /// <summary>
        /// Reads the debug, develop, editor and whatsnew flags, the project, remote and auto-config
        /// folders, the alarm and DI colours, the LED size and spacing, and the font settings from
        /// config.ini into Utility and Var. Each empty entry gets a built-in default. Values are
        /// parsed without guarding, so a malformed entry throws at that point and the settings
        /// after it keep their previous values. Init catches and reports that exception.
        /// </summary>
        public static bool LoadSystemPara()
        {
            string s = String.Empty;
            INI confIni = new INI(configPath, false);

            confIni.ReadINI("SYSTEM", "debug", "False", ref s);
            Utility.Debug = Convert.ToBoolean(s);

            // s is cleared before each read. Convert.ToBoolean accepts "True" or "False" in any
            // letter case and throws FormatException on anything else.
            s = String.Empty;
            confIni.ReadINI("SYSTEM", "develop", "False", ref s);
            Utility.Developing = Convert.ToBoolean(s);

            s = String.Empty;
            confIni.ReadINI("SYSTEM", "editor", "False", ref s);
            Utility.Editor = Convert.ToBoolean(s);

            s = String.Empty;
            confIni.ReadINI("SYSTEM", "whatsnew", "True", ref s);
            Utility.WhatsNew = Convert.ToBoolean(s);
            s = String.Empty;
            // An empty PATH entry restores the default folder instead of keeping the current
            // value.
            confIni.ReadINI("PATH", "project", "", ref s);
            if (s == "")
            {
                projectPath = Platform.GetAppPath() + "\\search\\project\\";
            }
            else
            {
                projectPath = s;
            }

            s = String.Empty;
            confIni.ReadINI("PATH", "remote", "", ref s);
            if (s == "")
            {
                remoteConfigPath = Platform.GetAppPath() + "\\remote_config\\";
            }
            else
            {
                remoteConfigPath = s;
            }

            s = String.Empty;
            confIni.ReadINI("PATH", "autoconfig", "", ref s);
            if (s == "")
            {
                autoConfigPath = Platform.GetAppPath() + "\\auto_config\\";
            }
            else
            {
                autoConfigPath = s;
            }
            s = String.Empty;
            confIni.ReadINI("COLOR", "red_on", "", ref s);
            if (s == "")
            {
                Var.alarmOnColor._R = 210;
                Var.alarmOnColor._G = 0;
                Var.alarmOnColor._B = 0;
            }
            else
            {
                // Colours are "R,G,B" decimal triplets such as "255,0,0". Fewer than three parts
                // throw IndexOutOfRangeException, and the values are not limited to 0-255 here.
                string[] c = s.Split(',');
                Var.alarmOnColor._R = Convert.ToInt16(c[0]);
                Var.alarmOnColor._G = Convert.ToInt16(c[1]);
                Var.alarmOnColor._B = Convert.ToInt16(c[2]);
            }
            s = String.Empty;
            confIni.ReadINI("COLOR", "red_off", "", ref s);
            if (s == "")
            {
                Var.alarmOffColor._R = 64;
                Var.alarmOffColor._G = 0;
                Var.alarmOffColor._B = 0;
            }
            else
            {
                string[] c = s.Split(',');
                Var.alarmOffColor._R = Convert.ToInt16(c[0]);
                Var.alarmOffColor._G = Convert.ToInt16(c[1]);
                Var.alarmOffColor._B = Convert.ToInt16(c[2]);
            }
            s = String.Empty;
            // LED width and height default to 16 when empty, and spacing to 0.
            confIni.ReadINI("LED", "led_w", "", ref s);
            if (s == "")
            {
                Var.led_w = 16;
            }
            else
            {
                Var.led_w = Convert.ToInt16(s);
            }

            s = String.Empty;
            confIni.ReadINI("LED", "led_h", "", ref s);
            if (s == "")
            {
                Var.led_h = 16;
            }
            else
            {
                Var.led_h = Convert.ToInt16(s);
            }

            s = String.Empty;
            confIni.ReadINI("LED", "led_s", "", ref s);
            if (s == "")
            {
                Var.led_s = 0;
            }
            else
            {
                Var.led_s = Convert.ToInt16(s);
            }
            s = String.Empty;
            confIni.ReadINI("COLOR", "green_on", "", ref s);
            if (s == "")
            {
                Var.diOnColor._R = 0;
                Var.diOnColor._G = 190;
                Var.diOnColor._B = 0;
            }
            else
            {
                string[] c = s.Split(',');
                Var.diOnColor._R = Convert.ToInt16(c[0]);
                Var.diOnColor._G = Convert.ToInt16(c[1]);
                Var.diOnColor._B = Convert.ToInt16(c[2]);
            }

            s = String.Empty;
            confIni.ReadINI("COLOR", "green_off", "", ref s);
            if (s == "")
            {
                Var.diOffColor._R = 0;
                Var.diOffColor._G = 64;
                Var.diOffColor._B = 0;
            }
            else
            {
                string[] c = s.Split(',');
                Var.diOffColor._R = Convert.ToInt16(c[0]);
                Var.diOffColor._G = Convert.ToInt16(c[1]);
                Var.diOffColor._B = Convert.ToInt16(c[2]);
            }
            s = String.Empty;
            confIni.ReadINI("FONT", "size", "", ref s);
            if (s == "")
            {
                Var.fontSize = 10;
            }
            else
            {
                // Only 10 and 12 are applied: sizes up to 10 give 10, sizes from 12 give 12, and
                // 11 leaves Var.fontSize at its previous value.
                short size = Convert.ToInt16(s);
                if (size <= 10)
                {
                    Var.fontSize = 10; ;
                }
                if (size >= 12)
                {
                    Var.fontSize = 12; ;
                }
            }

            s = String.Empty;
            confIni.ReadINI("FONT", "type", "", ref s);
            if (s == "")
            {
                Var.fontType = 0;
            }
            else
            {
                Var.fontType = Convert.ToInt16(s);
            }

            s = String.Empty;
            confIni.ReadINI("FONT", "style", "", ref s);
            if (s == "")
            {
                Var.fontStype = 0;
            }
            else
            {
                Var.fontStype = Convert.ToInt16(s);
            }
            return true;
        }
        #endregion

        #region LOG I/O
        /// <summary>
        /// Appends eventStr, without a timestamp, to
        /// logPath/&lt;id&gt;_Log_&lt;month&gt;_&lt;day&gt;_&lt;hour&gt;.txt with unpadded numbers,
        /// so hour 9 appears as "9". Any IOException, including a missing log folder, is printed to
        /// the console instead of thrown.
        /// </summary>
        public static void CmdLog(string id, string eventStr)
        {
            string timeStr;
            timeStr = System.DateTime.Now.Month.ToString() + "_" + System.DateTime.Now.Day.ToString() + "_" + System.DateTime.Now.Hour.ToString();
            string LogFile = logPath + id + "_Log_" + timeStr + ".txt";
            string Msg = String.Empty;
            try
            {
                StreamWriter logSW = new StreamWriter(LogFile, true, Encoding.Default);
                if (logSW != null)
                {
                    logSW.WriteLine(eventStr);
                }
                logSW.Close();

            }
            catch (IOException ex)
            {
                Console.WriteLine("ei0 {0}", ex.Message);
                Console.WriteLine("ei file = {0}", LogFile);
                Console.WriteLine("ei msg = {0}", Msg);
            }
        }
        /// <summary>
        /// Trace logger that acts only for id "Search". Other ids return without writing. Each call
        /// opens the hourly Search_Log file, appends one "&lt;HiPerfTimer stamp&gt;-&gt; event"
        /// line, closes the file, and also echoes the event to the console.
        /// </summary>
        public static void TLog(string id, string eventStr)
        {
            if (id == "Search")
            {
                string timeStr = System.DateTime.Now.Month.ToString() + "_" + System.DateTime.Now.Day.ToString() + "_" + System.DateTime.Now.Hour.ToString();
                string LogFile = logPath + id + "_Log_" + timeStr + ".txt";
                string Msg = String.Empty;
                try
                {

                    StreamWriter logSW = new StreamWriter(LogFile, true, Encoding.Default);
                    Console.WriteLine("sw " + eventStr);
                    if (logSW != null)
                    {
                        // The stamp comes from HiPerfTimer.TimeStamp(), while the file name uses
                        // DateTime.Now.
                        HiPerfTimer PT = new HiPerfTimer();
                        timeStr = PT.TimeStamp();
                        Msg = timeStr + "-> " + eventStr;
                        logSW.WriteLine(Msg);
                        logSW.Flush();
                    }

                    logSW.Close();
                }
                catch (IOException ex)
                {

                    Console.WriteLine("ei0 {0}", ex.Message);
                    Console.WriteLine("ei file = {0}", LogFile);
                }
            }
        }
        /// <summary>
        /// Writes only when id is "abcd". hasTimeStamp chooses the hourly file name or a single
        /// abcd.txt. The line written starts with DateTime.Now.ToLongTimeString(), and the
        /// HiPerfTimer text built into Msg appears only in the console output of the IOException
        /// handler.
        /// </summary>
        public static void DLog(string id, string eventStr, bool hasTimeStamp)
        {
            string timeStr = System.DateTime.Now.Month.ToString() + "_" + System.DateTime.Now.Day.ToString() + "_" + System.DateTime.Now.Hour.ToString();
            string LogFile = String.Empty;
            if (id == "abcd")
            {
                if (hasTimeStamp)
                {
                    LogFile = logPath + id + "_Log_" + timeStr + ".txt";
                }
                else
                {
                    LogFile = logPath + id + ".txt";
                }
                string Msg = String.Empty;
                try
                {

                    StreamWriter logSW = new StreamWriter(LogFile, true, Encoding.Default);
                    if (logSW != null)
                    {
                        HiPerfTimer PT = new HiPerfTimer();
                        timeStr = PT.TimeStamp();
                        Msg = timeStr + "-> " + eventStr;
                        logSW.WriteLine(System.DateTime.Now.ToLongTimeString() + "-> " + eventStr);

                    }

                    logSW.Close();
                }
                catch (IOException ex)
                {
                    Console.WriteLine("ei0 {0}", ex.Message);
                    Console.WriteLine("ei file = {0}", LogFile);
                    Console.WriteLine("ei msg = {0}", Msg);
                }
            }
        }
        #endregion
        /// <summary>
        /// Fills idList from section 87K of modulePath/module_list.ini. idList must have room for
        /// TOTAL entries. cnt is left unchanged when TOTAL is absent or "0", and the result reports
        /// only whether the file exists.
        /// </summary>
        public static bool LoadModuleList(string[] idList, ref int cnt)
        {
            string tmp = string.Empty;

            FileInfo fi = new FileInfo(modulePath + "module_list.ini");
            INI confIni;
            if (fi.Exists)
            {

                confIni = new INI(modulePath + "module_list.ini", false);
                confIni.ReadINI("87K", "TOTAL", "0", ref tmp);
                if (tmp != "0")
                {
                    // TOTAL is hexadecimal: "1A" gives 26 entries.
                    cnt = Convert.ToInt32(tmp, 16);
                    for (int i = 0; i < cnt; i++)
                    {
                        // {0:X2} gives two upper-case hex digits, so the 26 entries are read from
                        // keys ID00 through ID19.
                        confIni.ReadINI("87K", "ID" + String.Format("{0:X2}", i), "0", ref tmp);
                        idList[i] = tmp;

                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Reads the module ID and command list of one slot (section Slot&lt;n&gt;) from an
        /// auto-config INI into ID and configCmd, and returns the command count. 0 is returned and
        /// ID left unchanged when the file or the slot's ID is missing. configCmd must be large
        /// enough for TOTAL entries.
        /// </summary>
        public static short GetSlotAutoConfigCmd(string file, int slot, ref string ID, string[] configCmd)
        {
            //ID : the modules' ID read from autoconfigure file
            //configCmd : the commands in the autoconfigure file

            short total = 0;
            string s = string.Empty;
            if (file == string.Empty)
                file = autoConfigINI;
            FileInfo fi = new FileInfo(autoConfigPath + file);
            if (fi.Exists)
            {
                AutoConfigStruct o = new AutoConfigStruct();
                INI confIni;
                confIni = new INI(autoConfigPath + file, false);
                confIni.ReadINI("Slot" + slot.ToString(), "ID", "0", ref s);
                if (s != "0")
                {
                    ID = s;
                    confIni.ReadINI("Slot" + slot.ToString(), "TOTAL", "0", ref s);
                    // TOTAL is hexadecimal, the form SaveSlotAutoConfigCmd writes, so "0C"
                    // gives 12.
                    total = Convert.ToInt16(s, 16);
                    for (int i = 0; i < total; i++)
                    {
                        // Command keys are two hexadecimal digits (C00, C01 ... C0B for 12
                        // commands), matching what SaveSlotAutoConfigCmd writes.
                        confIni.ReadINI("Slot" + slot.ToString(), "C" + String.Format("{0:X2}", i), "0", ref s);
                        configCmd[i] = s;
                    }
                }
            }
            return total;
        }
        /// <summary>
        /// Runs the auto-configuration for every slot index up to Platform.GetSlotCount(). For each
        /// slot it reads the expected ID and commands, checks their format, asks the module in that
        /// slot for its name, sends the commands when the names match, and reports the slot through
        /// EventCenter.OnAutoConfig. Returns false for an empty file name or a port that will not
        /// open, and otherwise whether the file exists. Exceptions after opening are reported
        /// through EventCenter.Raise, and the port is closed.
        /// </summary>
        public static bool LoadAutoConfigCmd(string file)
        {
            ClientPort autoConfigPrt = new ClientPort(1);

            short stat = 0, total = 0;
            string s = string.Empty;
            if (file == string.Empty)
                return false;
            // Utility.OSPlatform 1 selects port 0, values 2 to 4 select port 1, and any other
            // value keeps 0.
            short OS = 0;
            if (Utility.OSPlatform == 1)
                OS = 0;
            else if (Utility.OSPlatform == 2)
                OS = 1;
            else if (Utility.OSPlatform == 3)
                OS = 1;
            else if (Utility.OSPlatform == 4)
                OS = 1;

            // configArr is recreated here with one null element per slot, replacing whatever
            // SaveSlotAutoConfigCmd would otherwise write.
            configArr = new AutoConfigStruct[Platform.GetSlotCount()];
            FileInfo fi = new FileInfo(autoConfigPath + file);
            if (fi.Exists)
            {
                try
                {
                    autoConfigPrt = new ClientPort(OS);
                    // Open(115200, 8, 0, 1) sets 115200 baud, 8 data bits, parity 0 (NONE, as in
                    // the settings below) and 1 stop bit. A non-zero result closes the port and
                    // returns false.
                    if (autoConfigPrt.Open(115200, 8, 0, 1) == 0)
                    {
                        INI configIni = new INI(autoConfigPath + file, false);

                        #region LoadCONFIG_CMD_FILE
                        for (short k = 0; k < Platform.GetSlotCount(); k++)
                        {//the device will hangup if we do this thing too fast.
                            System.Threading.Thread.Sleep(10);
                            AutoConfigStruct configStr = new AutoConfigStruct();
                            // -1 means no verdict yet. The result block turns it into SLOTOK if
                            // nothing else set a status.
                            configStr.SlotStatus = -1;
                            configIni.ReadINI("Slot" + k.ToString(), "ID", "0", ref s);
                            if (s != "0")
                            {
                                configStr.ConfigID = s;
                                configIni.ReadINI("Slot" + k.ToString(), "TOTAL", "0", ref s);
                                total = Convert.ToInt16(s, 16);

                                for (int i = 0; i < total; i++)
                                {
                                    configIni.ReadINI("Slot" + k.ToString(), "C" + String.Format("{0:X2}", i), "0", ref s);
                                    configStr.ConfigCmd.Add(s);
                                    string chkSumChar = string.Empty;
                                    string okAckChar = string.Empty;
                                    string chkStr = configStr.ConfigCmd[i];

                                    // Each stored command is hex-encoded text of at least five
                                    // characters. Its first two characters are a hex byte that
                                    // must decode to @, #, $, ~ or %. The two characters before
                                    // the last are a hex byte that must decode to ! or >. The last
                                    // character is kept as the command type.
                                    chkSumChar = Convert.ToChar(Convert.ToInt16(chkStr.Substring(chkStr.Length - 3, 2), 16)).ToString();
                                    if (chkSumChar != "!" && chkSumChar != ">")
                                        configStr.SlotStatus = AutoConfig.SLOTCMDFORMATERR;
                                    okAckChar = Convert.ToChar(Convert.ToInt16(chkStr.Substring(0, 2), 16)).ToString();
                                    if (okAckChar != "@" && okAckChar != "#" && okAckChar != "$"
                                        && okAckChar != "~" && okAckChar != "%")
                                        configStr.SlotStatus = AutoConfig.SLOTCMDFORMATERR;
                                    configStr.CmdType.Add(chkStr.Substring(chkStr.Length - 1, 1));
                                    // The command actually sent is the decoded first character,
                                    // then "00", then the text between the leading two and the
                                    // trailing three characters. Stored text "HHxyzCCT" becomes
                                    // decoded(HH) + "00" + "xyz".
                                    string debugCmd = Convert.ToChar(Convert.ToInt16(chkStr.Substring(0, 2), 16)).ToString() + "00" + chkStr.Substring(2, chkStr.Length - 5);
                                    configStr.DebugCmd.Add(debugCmd);
                                    configStr.DebugRec.Add("");
                                    // SlotStatus is not reset per command. Once one command is
                                    // malformed, it and every later command of that slot get
                                    // execute status 4.
                                    if (configStr.SlotStatus == AutoConfig.SLOTCMDFORMATERR)
                                    {
                                        configStr.CmdExecuteStatus.Add(4);//We will not send this command out until command checksum is fixed.
                                    }
                                    else
                                    {
                                        configStr.CmdExecuteStatus.Add(AutoConfig.CMDNOEXECUTE);
                                    }
                                }
                            }

                            // Platform.IsSlot(k) chooses between querying the module and the
                            // no-module verdicts in the else branch.
                            if (Platform.IsSlot(k))
                            {
                                try
                                {//try to get the module name.
                                    string scanID = String.Empty;
                                    // Temporary CIO on the opened port. Its fixed line settings,
                                    // address 0, one retry and 100 timeout are used for the name
                                    // query.
                                    CIO io = new CIO(autoConfigPrt);
                                    io.useBaudrate = 10;//115200
                                    io.useDataBit = 8;
                                    io.useParity = 0;//NONE
                                    io.useStopBit = 1;
                                    io.netAddress = 0;
                                    io.retry = 1;
                                    io.useTimeout = 100;
                                    io.slotLocate = k;
                                    io.usePort = OS;
                                    // The slot is selected before the name query and again before
                                    // every command send.
                                    Platform.SDKChangeSlot((byte)k);
                                    stat = Protocol.GetModuleName(k, ref io);

                                    if (stat == 0)
                                    {
                                        scanID = io.module.ID;
                                        configStr.ScanedID = io.module.ID;

                                        // Commands are sent only when the scanned name equals the
                                        // configured ID exactly.
                                        if (configStr.ConfigID == scanID)
                                        {
                                            if (total > 0)
                                            {
                                                // After a successful-looking send of a type "R"
                                                // command at index above 0, the next command is not
                                                // sent. Its text from the fourth character on is
                                                // compared with the R reply minus the reply's first
                                                // character. On a match, the index jumps ahead: with
                                                // R at index 2, command 3 is compared, and if it
                                                // matches, commands 4 to 7 are skipped and sending
                                                // resumes at 8.
                                                bool waitForChkSum = false;
                                                io.module.ID = scanID;
                                                io.slotLocate = k;
                                                io.usePort = OS;
                                                io.useProtocol = 0;//MOD_ASCII
                                                io.useTimeout = 200;
                                                io.useChecksum = 0;
                                                //Config I/O
                                                for (int i = 0; i < total; i++)
                                                {
                                                    string rec = string.Empty;
                                                    short sendLen = 0;
                                                    short recLen = 0;
                                                    CmdDebug tmpCmdDebug = new CmdDebug("Slot_" + k.ToString() + "_Cmd_" + i.ToString());
                                                    try
                                                    {
                                                        if (!waitForChkSum)
                                                        {
                                                            Platform.SDKChangeSlot((byte)k);
                                                            stat = io.doDCONCmd(tmpCmdDebug, ref sendLen, configStr.DebugCmd[i], ref rec, ref recLen);
                                                        }
                                                    }
                                                    catch (Exception e1)
                                                    {//some device will let communication broken.
                                                        Console.WriteLine("SendCmd Exception " + i.ToString() + "  " + configStr.DebugCmd[i] +
                                                            "  " + waitForChkSum.ToString() + "  " + e1.Message);
                                                    }

                                                    if (!waitForChkSum)
                                                    {
                                                        configStr.DebugRec[i] = rec;

                                                        // stat 17, 12 and 15 map to the checksum-error,
                                                        // failed and no-response statuses and mark the slot
                                                        // as failed. Any other non-zero value leaves the
                                                        // command's status as it was.
                                                        switch (stat)
                                                        {
                                                            case 17:
                                                                configStr.CmdExecuteStatus[i] = AutoConfig.CMDCHECKSUMERROR;
                                                                configStr.SlotStatus = AutoConfig.SLOTCMDFAIL;
                                                                break;
                                                            case 12:
                                                                configStr.CmdExecuteStatus[i] = AutoConfig.CMDFAILED;
                                                                configStr.SlotStatus = AutoConfig.SLOTCMDFAIL;
                                                                break;
                                                            case 15:
                                                                configStr.CmdExecuteStatus[i] = AutoConfig.CMDNORESPONSE;
                                                                configStr.SlotStatus = AutoConfig.SLOTCMDFAIL;
                                                                break;
                                                            case 0:
                                                                // rec is "" when the send threw or returned nothing,
                                                                // and that counts as a failed command.
                                                                if (rec.Length == 0 || rec.Substring(0, 1) == "?")
                                                                {
                                                                    configStr.CmdExecuteStatus[i] = AutoConfig.CMDFAILED;
                                                                    configStr.SlotStatus = AutoConfig.SLOTCMDFAIL;
                                                                }
                                                                else if (rec.Substring(0, 1) == "!" && rec.Length == 1)
                                                                {
                                                                    configStr.SlotStatus = AutoConfig.SLOTCMDFAIL;
                                                                    configStr.CmdExecuteStatus[i] = AutoConfig.CMDFAILED;
                                                                }
                                                                else
                                                                    configStr.CmdExecuteStatus[i] = AutoConfig.CMDOK;
                                                                break;
                                                        }
                                                    }


                                                    #region CHECKSUM

                                                    // The i > 0 test means an "R" or "P" command at
                                                    // index 0 never causes skipping. A "P" command at
                                                    // index 5 that returns stat 0 skips commands 6 and
                                                    // 7.
                                                    if (i > 0)
                                                    {
                                                        if (configStr.CmdType[i] == "R" && !waitForChkSum)
                                                        {
                                                            waitForChkSum = true;
                                                        }
                                                        else if (waitForChkSum)
                                                        {//Checksum Enabled
                                                            waitForChkSum = false;
                                                            string s1 = configStr.DebugRec[i - 1].Substring(1);
                                                            string s2 = configStr.DebugCmd[i].Substring(3);
                                                            if (s1 == s2)
                                                            {
                                                                i = i + 4;//Move to next command
                                                            }
                                                        }
                                                        else if ((configStr.CmdType[i] == "P") && (!waitForChkSum) && stat == 0)
                                                        {
                                                            //The result is already known, skip the following commands.
                                                            i = i + 2;
                                                        }
                                                    }
                                                    #endregion
                                                }
                                            }
                                        }
                                        else if (configStr.ConfigID == string.Empty)
                                        {
                                            // When the scanned name differs from the configured
                                            // ID, an empty configured ID gives SLOTEMPTY and any
                                            // other ID gives SLOTWRONGID.
                                            configStr.SlotStatus = AutoConfig.SLOTEMPTY;
                                        }
                                        else
                                        {
                                            configStr.SlotStatus = AutoConfig.SLOTWRONGID;
                                        }
                                    }
                                }
                                catch (IOException)
                                {
                                    Console.WriteLine("Exception ccxxffgg");
                                }
                            }
                            else
                            {
                                // With no module in the slot, a configured ID gives SLOTLOSTIO and
                                // an empty one SLOTOK.
                                if (configStr.ConfigID != string.Empty)
                                    configStr.SlotStatus = AutoConfig.SLOTLOSTIO;
                                else if (configStr.ConfigID == string.Empty)
                                    configStr.SlotStatus = AutoConfig.SLOTOK;
                            }

                            #region TestRESULT
                            try
                            {
                                System.Threading.Thread.Sleep(10);
                                // Still -1 here means no check set a verdict, which is reported as
                                // SLOTOK.
                                if (configStr.SlotStatus == -1)
                                    configStr.SlotStatus = AutoConfig.SLOTOK;
                                // Each slot is reported as soon as it is finished, in slot order.
                                // An exception from a listener is printed, and the loop continues
                                // with the next slot.
                                EventCenter.OnAutoConfig(k, configStr);
                            }
                            catch (Exception Oe)
                            {
                                Console.WriteLine("OnAutoConfig Exception " + Oe.Message);

                            }

                            #endregion
                        }
                        #endregion
                    }
                    else
                    {
                        autoConfigPrt.Close();
                        return false;
                    }

                }
                catch (Exception e)
                {
                    EventCenter.Raise("Exception to load " + autoConfigPath + file + e.Message,
                        "Can not load auto configuration commands ");
                }
                // Reached after the slot loop or after an exception was reported, so the opened
                // port is closed in both cases.
                autoConfigPrt.Close();
            }

            // True for an existing file even when slots failed. The per-slot outcomes arrive
            // through OnAutoConfig, not through this result.
            return fi.Exists;
        }

        /// <summary>
        /// Builds display lines from an auto-config file: its SYSTEM/UNIT and COMMENTS/Description
        /// values, with "0" for a missing one, followed by "Slot&lt;k&gt;=&lt;ID&gt;" for each slot
        /// that has an ID. Returns an empty list when the file is missing, and the lines gathered
        /// so far when an exception is reported.
        /// </summary>
        public static List<string> LoadConfigComments(string file)
        {
            string s = string.Empty;

            INI confIni;
            List<string> comments = new List<string>();
            FileInfo fi = new FileInfo(autoConfigPath + file);
            if (fi.Exists)
            {
                try
                {
                    confIni = new INI(autoConfigPath + file, false);
                    confIni.ReadINI("SYSTEM", "UNIT", "0", ref s);
                    comments.Add("SYSTEM_UNIT = " + s);
                    confIni.ReadINI("COMMENTS", "Description", "0", ref s);
                    comments.Add("COMMENTS = " + s);
                    for (short k = 0; k < Platform.GetSlotCount(); k++)
                    {//the device will hangup if we do this thing too fast.
                        System.Threading.Thread.Sleep(20);
                        AutoConfigStruct configStr = new AutoConfigStruct();
                        configStr.SlotStatus = -1;
                        confIni.ReadINI("Slot" + k.ToString(), "ID", "0", ref s);
                        if (s != "0")
                        {
                            comments.Add("Slot" + k.ToString() + "=" + s);

                        }

                    }
                }
                catch (Exception e)
                {
                    EventCenter.Raise("Exception to load " + autoConfigPath + file + e.Message,
                        "Can not load auto configuration commands ");
                }
            }
            return comments;
        }

        /// <summary>
        /// Writes every non-null configArr entry that has at least one command into the INI.
        /// Comment pairs go to Slot&lt;i&gt;_Comments, then ID, TOTAL and each command go under
        /// C00, C01 and so on, and the result is saved through confIni.Save(file). A null configArr
        /// throws inside the try and is reported through EventCenter.Raise.
        /// </summary>
        public static void SaveSlotAutoConfigCmd(string file)
        {
            TLog("Search", "SaveSlotAutoConfigCmd");
            if (file == string.Empty)
                file = autoConfigINI;
            try
            {
                INI confIni = new INI(autoConfigPath + file, false);
                // Covers every slot in configArr.
                for (int i = 0; i < configArr.Length; i++)
                {
                    if (configArr[i] != null)
                    {
                        if (configArr[i].ConfigCmd.Count > 0)
                        {
                            // ConfigDescrName and ConfigDescr are parallel, so ConfigDescr needs
                            // at least as many entries as ConfigDescrName.
                            for (int dcount = 0; dcount < configArr[i].ConfigDescrName.Count; dcount = dcount + 1)
                            {
                                confIni.WriteINI("Slot" + i.ToString() + "_Comments", configArr[i].ConfigDescrName[dcount], configArr[i].ConfigDescr[dcount]);
                            }
                            confIni.WriteINI("Slot" + i.ToString(), "ID", configArr[i].ConfigID);
                            // 26 commands give TOTAL=1A, the hexadecimal form that
                            // GetSlotAutoConfigCmd and LoadAutoConfigCmd parse back.
                            confIni.WriteINI("Slot" + i.ToString(), "TOTAL", String.Format("{0:X2}", configArr[i].ConfigCmd.Count));
                            for (int j = 0; j < configArr[i].ConfigCmd.Count; j++)
                            {
                                confIni.WriteINI("Slot" + i.ToString(), "C" + String.Format("{0:X2}", j), configArr[i].ConfigCmd[j]);
                            }
                        }
                    }
                }
                confIni.Save(file);
            }
            catch (Exception e)
            {
                EventCenter.Raise("Exception to save " + autoConfigPath + file + " " + e.Message,
                    "SaveSlotAutoConfigCmd failed");
            }
        }
    }
}
