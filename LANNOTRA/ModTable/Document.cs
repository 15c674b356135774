/*
 * Stores the application's file paths and the language tables in static fields, and reads and
 * writes the INI and text files under the app folder: module definitions, language files,
 * config.ini settings, the io.ini device list, auto-config command files and hourly log files.
 * Init should run first. It creates the remote config folder, lists the language files,
 * regenerates AI_1.ini, loads the active language into langKey/langVal and settles the paths from
 * config.ini. GetLangageData and LoadUIText then translate UI text from those lists, while
 * AddToLang and RefreshLanguageData add new keys to every listed language file. LoadAutoConfigCmd
 * opens a serial port, reads each platform slot's module name, sends the slot's configured
 * commands when the IDs match, and raises one OnAutoConfig event per slot.
 */
namespace LANNOTRA
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Runtime.CompilerServices;
    using System.Text;
    using System.Threading;
    using System.Windows.Forms;

    /// <summary>
    /// Every member is static, so the path fields, langKey, langVal, langList and configArr are
    /// shared by the whole program. A method that changes one of them, such as LoadUsingLanguage or
    /// SortUingLang, changes what every later caller sees.
    /// </summary>
    public static class Document
    {
        // Methods
        public static void CheckIOChCnt()
        {
            // allFileNames collects the module files that declare exactly one AI channel. The
            // whole scan runs again on each call, and Init calls it at every start, so AI_1.ini
            // always reflects the current module folder.
            List<string> allFileNames = new List<string>();
            List<string> list2 = new List<string>();
            // The names are joined straight onto modulePath, which ends in a backslash, so the
            // list must hold bare file names rather than full paths.
            list2 = FileUtil.FileNameList(modulePath);
            if (list2.Count > 0)
            {
                foreach (string str2 in list2)
                {
                    // The ".ini" test matches anywhere in the lower-cased name, so a name such as
                    // "x.ini.bak" is scanned too. AI_1.ini itself also passes this test and is
                    // read like the other files.
                    if (str2.ToLower().IndexOf(".ini") >= 0)
                    {
                        StreamReader reader = new StreamReader(modulePath + str2, Encoding.Default);
                        while (!reader.EndOfStream)
                        {
                            string text = reader.ReadLine();
                            // Any line that contains the text AI_CHANNEL_COUNT counts, even inside
                            // a longer key. The part after the first '=' is parsed as a decimal
                            // Int16, so a missing '=' or a non-numeric value throws out of this
                            // method, because nothing here catches it.
                            if ((text.Length > 0) && (text.IndexOf("AI_CHANNEL_COUNT") >= 0))
                            {
                                string[] strArray = text.Split(new char[] { '=' });
                                // Modules whose AI channel count is exactly 1 are listed in
                                // AI_1.ini. Each file stops at its first matching line.
                                if (Convert.ToInt16(strArray[1]) == 1)
                                {
                                    allFileNames.Add(str2);
                                    break;
                                }
                            }
                        }
                        reader.Close();
                    }
                }
                // When no module has exactly one AI channel, AI_1.ini is not touched, so its
                // earlier contents stay as they were instead of being emptied.
                if (allFileNames.Count > 0)
                {
                    // The false argument truncates the file. It is written with Encoding.Default,
                    // the same encoding used to read the module files above.
                    StreamWriter writer = new StreamWriter(modulePath + "AI_1.ini", false, Encoding.Default);
                    foreach (string str in allFileNames)
                    {
                        writer.WriteLine(str);
                    }
                    writer.Flush();
                    writer.Close();
                }
            }
        }

        public static bool SaveUILanguage(CIO io, string language, List<string> key, List<string> val, bool needSave)
        {
            string moduleID = io.module.ID;
            string aliases = io.module.Aliases;
            if (aliases == string.Empty)
            {
                aliases = moduleID;
            }
            List<LangPair> list = new List<LangPair>();
            // Each key from the caller is filtered and then handed to AddToLang. The trimmed
            // length is greater than 2, so the untrimmed key has at least three characters and
            // Substring(0, 3) cannot throw. The prefix tests run on the untrimmed key, though, so
            // a key that starts with spaces passes them even when its visible text starts with a
            // digit. The method returns true in every case.
            for (int i = 0; i < key.Count; i++)
            {
                // Only keys longer than two characters are added as translatable text. Keys
                // starting with "CH:", a digit, '[', '+' or '-' are skipped, which keeps channel
                // labels and numeric values out of the language files. The same filter is used in
                // SortUingLang.
                if (((key[i].Trim().Length > 2) && (key[i].Substring(0, 3).ToUpper() != "CH:")) && ((!IsNumber(key[i].Substring(0, 1)) && (key[i].Substring(0, 1) != "[")) && ((key[i].Substring(0, 1) != "+") && (key[i].Substring(0, 1) != "-"))))
                {
                    AddToLang(key[i].Trim());
                }
            }
            // After new keys are added, the module folder is scanned again so that SupportINI.txt
            // and NotSupportINI.txt match the current LANGUAGE=SAVED markers.
            CountModuleLangState();
            return true;
        }


        public static bool AddToLang(string ui_text)
        {
            // flag becomes the return value: true means the trimmed text was already in langKey
            // and nothing was written, and false means it was added just now.
            bool flag = false;
            // The key is trimmed before comparing, so duplicates are ignored. A new key is written
            // to every language file with the text itself as its translation.
            foreach (string str in langKey)
            {
                if (str == ui_text.Trim())
                {
                    flag = true;
                    break;
                }
            }
            if (!flag)
            {
                // langKey and langVal are appended together, which keeps the index alignment that
                // GetLangageData and SortUingLang rely on.
                langKey.Add(ui_text.Trim());
                langVal.Add(ui_text.Trim());
                foreach (string str2 in langList)
                {
                    // One file is opened for each name in langList, so LoadLangList must already
                    // have run, or no language file receives the key. The file gets the untrimmed
                    // ui_text as both key and value, while the lists hold the trimmed form.
                    WinINI ini = new WinINI(languagePath + str2 + ".ini");
                    ini.WriteIni("LANGUAGE", ui_text, ui_text);
                }
            }
            return flag;
        }
        public static bool IsNumber(string text)
        {
            // Both callers in this class pass a single character. For example, "7" parses and
            // returns true, while "+" or "-" alone cannot be parsed and return false, which is why
            // the key filters test those two characters separately.
            double num = 0.0;
            try
            {
                // double.Parse uses the current culture, so what counts as a number can depend on
                // the regional settings.
                num = double.Parse(text);
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }
        public static void LoadLangList()
        {
            // langList is rebuilt from scratch on each call, so a deleted language file drops out
            // and a new one appears at the next call.
            langList.Clear();
            List<string> list = FileUtil.FileNameList(languagePath);
            if (list.Count > 0)
            {
                foreach (string str in list)
                {
                    // Only names with exactly one dot count as languages. For example,
                    // "English.ini" becomes "English", while "a.b.ini" is ignored.
                    string[] strArray = str.Split(new char[] { '.' });
                    // The extension is not checked, so any file in the language folder whose name
                    // has one dot, such as a .txt file, also becomes a language name and receives
                    // keys from AddToLang and RefreshLanguageData.
                    if (strArray.Length == 2)
                    {
                        langList.Add(strArray[0]);
                    }
                }
            }

        }
        public static void UpdateUsingLanguage()
        {
            string str2 = string.Empty;
            INI ini;
            // When config.ini is missing, usingLang keeps its current value, which is "English"
            // until something changes it, and that language is loaded.
            FileInfo info = new FileInfo(configPath);
            if (info.Exists)
            {
                ini = new INI(configPath, true);
                ini.ReadINI("SYSTEM", "language", "0", ref str2);
                // "0" is the default when no language is set, and it means English.
                if (str2 == "0")
                {
                    usingLang = "English";
                }
                else
                {
                    usingLang = str2;
                }
            }
            // For example, a language setting of "German" loads language\German.ini. If that file
            // does not exist, LoadUsingLanguage returns false and leaves langKey and langVal as
            // they were.
            string fileName = languagePath + usingLang + @".ini";
            LoadUsingLanguage(fileName);
        }

        public static void SortUingLang()
        {
            foreach (string str2 in langList)
            {
                // A new list for each language keeps the pairs of one file from mixing into the
                // next file's rewrite.
                List<LangPair> list = new List<LangPair>();
                string fileName = languagePath + str2 + @".ini";
                // Each language file is loaded into langKey/langVal, filtered, sorted by key and
                // rewritten as UTF-8. Afterwards the lists hold the last file in langList, not the
                // active language.
                LoadUsingLanguage(fileName);
                // index moves through langVal in step with the foreach over langKey. It is
                // increased on every path, including the two skips, so each value stays paired
                // with its own key.
                int index = 0;
                foreach (string str3 in langKey)
                {
                    LangPair item = new LangPair();
                    item.Key = str3.Trim();
                    // Keys of two characters or fewer are dropped from the rewritten file, not
                    // merely left unsorted, so the rewrite can remove entries from disk.
                    if (item.Key.Trim().Length <= 2)
                    {
                        index++;
                        continue;
                    }
                    if (((item.Key.Substring(0, 3).ToUpper() == "CH:") || IsNumber(item.Key.Substring(0, 1))) || (((item.Key.Substring(0, 1) == "[") || (item.Key.Substring(0, 1) == "+")) || (item.Key.Substring(0, 1) == "-")))
                    {
                        index++;
                        continue;
                    }
                    // Values are trimmed here, so padding around a translation does not survive
                    // the rewrite.
                    item.Val = langVal[index].Trim();
                    list.Add(item);
                    index++;
                }
                // The file is rewritten even when no pairs remain; in that case it is left empty,
                // without a [LANGUAGE] header.
                StreamWriter writer = new StreamWriter(fileName, false, Encoding.UTF8);
                if (list.Count > 0)
                {
                    // The header written here is the first line that LoadUsingLanguage skips on
                    // the next load, so the file keeps the same shape after a load and rewrite.
                    writer.WriteLine("[LANGUAGE]");
                    // The lambda orders pairs by Key with string.CompareTo, which is a
                    // culture-aware comparison, so the final order can depend on the current
                    // culture.
                    list.Sort((x, y) => { return x.Key.CompareTo(y.Key); });
                }
                foreach (LangPair pair2 in list)
                {
                    writer.WriteLine(pair2.Key + "=" + pair2.Val);
                }
                // Encoding.UTF8 writes a byte-order mark, and LoadUsingLanguage reads the file
                // back as UTF-8, so the two stay consistent.
                writer.Flush();
                writer.Close();
            }
        }
        public static bool LoadUsingLanguage(string localePath)
        {
            FileInfo info = new FileInfo(localePath);
            info = new FileInfo(localePath);
            int num = 0;
            if (info.Exists)
            {
                // The file is opened as UTF-8 whatever its actual encoding, which matches how
                // SortUingLang writes it.
                StreamReader reader = new StreamReader(localePath, Encoding.UTF8);
                num = 0;
                // The lists are cleared only after the file is known to exist. A missing file
                // therefore leaves the previously loaded language in place rather than an empty
                // table.
                langKey.Clear();
                langVal.Clear();
                while (!reader.EndOfStream)
                {
                    string text = reader.ReadLine();
                    // num skips the first line, which is taken to be the section header. Lines
                    // whose '=' is at position 0 are ignored.
                    if ((num > 0) && (text.IndexOf('=') > 0))
                    {
                        // Only the text between the first and second '=' is kept as the value, so
                        // a translation that contains '=' is cut short.
                        string[] strArray = text.Split(new char[] { '=' });
                        // AddSysLang skips a key that is already present, so when a file repeats a
                        // key, the first value in the file is the one kept.
                        AddSysLang(strArray[0].Trim(), strArray[1].Trim());
                        // These checks compare the untrimmed key. A line such as "msg_loadError0 =
                        // text" is stored in langKey as "msg_loadError0" but does not set the Var
                        // message, because the raw key ends with a space.
                        if (strArray[0] == "msg_CommunicationConfigError")
                        {
                            // A literal "\n" in the file becomes a real newline in these message
                            // texts.
                            Var.msg_CommunicationConfigError = strArray[1].Trim().Replace("\\n", "\n");
                        }
                        else if (strArray[0] == "msg_ModbusConfigInfo")
                        {
                            Var.msg_ModbusConfigInfo = strArray[1].Trim().Replace("\\n", "\n");
                        }
                        else if (strArray[0] == "msg_CommunicationConfigInfo")
                        {
                            Var.msg_CommunicationConfigInfo = strArray[1].Trim().Replace("\\n", "\n");
                        }
                        else if (strArray[0] == "msg_RemoteConfigInfo")
                        {
                            Var.msg_RemoteConfigInfo = strArray[1].Trim().Replace("\\n", "\n");
                        }
                        else if (strArray[0] == "msg_RemoteINIConfigError")
                        {
                            Var.msg_RemoteINIConfigError = strArray[1].Trim().Replace("\\n", "\n");
                        }
                        else if (strArray[0] == "msg_ZTConfigInfo")
                        {
                            Var.msg_ZTConfigInfo = strArray[1].Trim().Replace("\\n", "\n");
                        }
                        else if (strArray[0] == "msg_loadError0")
                        {
                            Var.msg_loadError0 = strArray[1].Trim().Replace("\\n", "\n");
                        }
                        else if (strArray[0] == "msg_loadError1")
                        {
                            Var.msg_loadError1 = strArray[1].Trim().Replace("\\n", "\n");
                        }
                        else if (strArray[0] == "msg_loadError2")
                        {
                            Var.msg_loadError2 = strArray[1].Trim().Replace("\\n", "\n");
                        }
                        else if (strArray[0] == "msg_loadError3")
                        {
                            Var.msg_loadError3 = strArray[1].Trim().Replace("\\n", "\n");
                        }
                        else if (strArray[0] == "msg_loadError4")
                        {
                            Var.msg_loadError4 = strArray[1].Trim().Replace("\\n", "\n");
                        }
                        else if (strArray[0] == "msg_loadError5")
                        {
                            Var.msg_loadError5 = strArray[1].Trim().Replace("\\n", "\n");
                        }
                        else if (strArray[0] == "msg_ResponseDelay0")
                        {
                            Var.msg_ResponseDelay0 = strArray[1].Trim().Replace("\\n", "\n");
                        }
                        else if (strArray[0] == "msg_ResponseDelay1")
                        {
                            Var.msg_ResponseDelay1 = strArray[1].Trim().Replace("\\n", "\n");
                        }
                        else if (strArray[0] == "msg_LoadConnectIO")
                        {
                            Var.msg_LoadConnectIO = strArray[1].Trim().Replace("\\n", "\n");
                        }
                        else if (strArray[0] == "msg_LoadOfflineIO")
                        {
                            Var.msg_LoadOfflineIO = strArray[1].Trim().Replace("\\n", "\n");
                        }
                    }
                    num++;
                }
                reader.Close();
                // true means only that the file existed. A file with just a header line still
                // returns true and leaves both lists empty.
                return true;
            }
            else
                return false;
        }

        public static void AddSysLang(string key, string val)
        {
            // Keys are added only once, compared after trimming, and langKey and langVal stay
            // index-aligned.
            if (langKey.Count == 0)
            {
                langKey.Add(key);
                langVal.Add(val);
            }
            else
            {
                bool flag = false;
                foreach (string str in langKey)
                {
                    // The stored key is the one passed in, not trimmed here. LoadUsingLanguage
                    // trims before calling, so its entries compare and store consistently.
                    if (str.Trim() == key.Trim())
                    {
                        flag = true;
                        break;
                    }
                }
                if (!flag)
                {
                    langKey.Add(key);
                    langVal.Add(val);
                }
            }
        }

        public static void RefreshLanguageData()
        {
            // The loop covers only the names found by the last LoadLangList call, and the keys
            // come from langKey, which holds whichever file was loaded last.
            foreach (string str in langList)
            {
                // English is skipped because its keys are their own text. Other languages get any
                // missing key filled in with the key itself.
                if (str != "English")
                {
                    WinINI ini = new WinINI(languagePath + str + ".ini");
                    foreach (string str2 in langKey)
                    {
                        string str3 = string.Empty;
                        // A key with an empty translation also reads back as "", so it is
                        // overwritten with the key text, the same as a missing key.
                        str3 = ini.GetIni("LANGUAGE", str2, "");
                        if (str3 == "")
                        {
                            ini.WriteIni("LANGUAGE", str2, str2);
                        }
                    }
                }
            }
        }

        public static void ChangeLanguage(string languageName)
        {
            INI ini;
            // Without config.ini the choice is not stored. UpdateUsingLanguage then finds no file
            // either and reloads the language already in usingLang.
            FileInfo info = new FileInfo(configPath);
            if (info.Exists)
            {
                ini = new INI(configPath, true);
                ini.WriteINI("SYSTEM", "language", languageName);
            }
            UpdateUsingLanguage();
        }

        public static string GetLangageData(string key)
        {
            // The default result is the trimmed key, so any text without a translation is shown as
            // itself.
            string str = key.Trim();
            // index is the position of the current key in langKey, used to pick the matching
            // langVal entry. If langVal is shorter, that access throws, the catch logs it through
            // TLog, and the trimmed key is still returned.
            int index = 0;
            try
            {
                foreach (string str2 in langKey)
                {
                    // This check only writes to the console for one key; it does not change the
                    // lookup.
                    if (key == "AI Alarm")
                    {
                        Console.WriteLine("AI Alarm");
                    }
                    // The comparison uses the untrimmed key, but the fallback returns the trimmed
                    // key when nothing matches.
                    if (str2 == key)
                    {
                        str = langVal[index].Trim();
                        break;
                    }
                    index++;
                }
            }
            catch (Exception exception)
            {
                TLog("LoadUI", "Get " + key + " failed  " + exception.Message);
            }
            // For example, with langKey ["Save"] and langVal ["Speichern"], GetLangageData("Save")
            // returns "Speichern", while GetLangageData("Open") returns "Open".
            return str.Trim();
        }

        public static bool AddUITextToIO(string ui_name, string ui_text, CIO io)
        {
            // The return value is true when the text was already registered on this io and nothing
            // was added.
            bool flag = false;
            // The name is searched by the trimmed ui_text, and ui_name is never used. uiName and
            // uiValue are kept index-aligned for LoadUIText.
            foreach (string str in io.uiName)
            {
                if (str == ui_text.Trim())
                {
                    flag = true;
                    break;
                }
            }
            if (!flag)
            {
                // Each value starts as the text itself until LoadUIText replaces it with the
                // loaded translation.
                io.uiName.Add(ui_text.Trim());
                io.uiValue.Add(ui_text.Trim());
            }
            return flag;
        }

        public static void LoadUIText(ref CIO io)
        {
            // For each registered name, the translation of the active language, or the name
            // itself, is written to the same index in uiValue. The language must be loaded first
            // for this to show translations.
            string gLangageData = string.Empty;
            int index = 0;
            foreach (string str2 in io.uiName)
            {
                gLangageData = GetLangageData(str2.Trim());
                // Relies on uiValue having at least as many entries as uiName.
                io.uiValue[index] = gLangageData;
                index++;
            }
        }
        public static void ResetModuleLangState()
        {
            // Every .ini file in the module folder is rewritten, read and written with
            // Encoding.Default. After this, CountModuleLangState and LoadModuleINI see no module
            // with a saved language.
            List<string> list2 = FileUtil.FileNameList(modulePath);
            if (list2.Count > 0)
            {
                foreach (string str in list2)
                {
                    if (str.ToLower().IndexOf(".ini") >= 0)
                    {
                        List<string> list3 = new List<string>();
                        StreamReader reader = new StreamReader(modulePath + str, Encoding.Default);
                        while (!reader.EndOfStream)
                        {
                            string text = reader.ReadLine();
                            // Empty lines are not added to list3, so the rewrite also removes
                            // blank lines from each module file.
                            if (text.Length > 0)
                            {
                                // Every line containing "LANGUAGE" is blanked to "LANGUAGE=",
                                // which clears the saved state CountModuleLangState looks for.
                                if (text.IndexOf("LANGUAGE") >= 0)
                                {
                                    text = "LANGUAGE=";
                                }
                                list3.Add(text);
                            }
                        }
                        reader.Close();
                        // A file with no non-empty lines is not rewritten and is left exactly as
                        // it was.
                        if (list3.Count > 0)
                        {
                            StreamWriter writer = new StreamWriter(modulePath + str, false, Encoding.Default);
                            foreach (string str3 in list3)
                            {
                                writer.WriteLine(str3);
                            }
                            writer.Flush();
                            writer.Close();
                        }
                    }
                }
            }
        }

        public static void CountModuleLangState()
        {
            // list collects the module files with no saved language and list2 those with one. The
            // two lists always split the scanned .ini files between them.
            List<string> list = new List<string>();
            List<string> list2 = new List<string>();
            List<string> list3 = FileUtil.FileNameList(modulePath);
            if (list3.Count > 0)
            {
                foreach (string str2 in list3)
                {
                    if (str2.ToLower().IndexOf(".ini") >= 0)
                    {
                        bool flag = false;
                        StreamReader reader = new StreamReader(modulePath + str2, Encoding.Default);
                        while (!reader.EndOfStream)
                        {
                            string text = reader.ReadLine();
                            if ((text.Length > 0) && (text.IndexOf("LANGUAGE") >= 0))
                            {
                                // The value after the first '=' is tested. A line that contains
                                // LANGUAGE but has no '=' makes strArray[1] throw, and nothing in
                                // this method catches it.
                                string[] strArray = text.Split(new char[] { '=' });
                                // A module counts as supported when any LANGUAGE line has "SAVED"
                                // in its value. The two lists are written as text files under
                                // language\modules.
                                if (strArray[1].IndexOf("SAVED") >= 0)
                                {
                                    flag = true;
                                }
                            }
                        }
                        if (!flag)
                        {
                            list.Add(str2);
                        }
                        else
                        {
                            list2.Add(str2);
                        }
                        reader.Close();
                    }
                }
                // A list file is rewritten only when its list is not empty. If every module ends
                // up on one side, the other file keeps its earlier contents. The language\modules
                // folder must exist, or StreamWriter throws.
                if (list.Count > 0)
                {
                    StreamWriter writer = new StreamWriter(languagePath + @"modules\NotSupportINI.txt", false, Encoding.Default);
                    foreach (string str3 in list)
                    {
                        writer.WriteLine(str3);
                    }
                    writer.Flush();
                    writer.Close();
                }
                if (list2.Count > 0)
                {
                    StreamWriter writer2 = new StreamWriter(languagePath + @"modules\SupportINI.txt", false, Encoding.Default);
                    foreach (string str4 in list2)
                    {
                        writer2.WriteLine(str4);
                    }
                    writer2.Flush();
                    writer2.Close();
                }
            }
        }
        public static void Init()
        {
            bool flag = false;
            // The remote config folder is created first. Language files must be listed before the
            // active language is loaded.
            string path = remoteConfigPath;
            // The folder is created at remoteConfigPath as it stands before LoadSystemPara runs,
            // so a different path read from config.ini later is not created here.
            FileUtil.MKDir(remoteConfigPath);
            LoadLangList();
            string str2 = string.Empty;
            // Init regenerates AI_1.ini from the module folder at each start.
            CheckIOChCnt();
            INI ini;
            FileInfo info = new FileInfo(configPath);
            // The language is loaded before LoadSystemPara, using the fixed languagePath, so the
            // paths read from config.ini do not affect which language file is chosen.
            UpdateUsingLanguage();
            // GetAutoConfigPath reads the [AUTOCONFIG] path key, whose default is "\".
            // LoadSystemPara reads the [PATH] autoconfig key, which SetAutoConfigPath writes, and
            // replaces the value again.
            autoConfigPath = GetAutoConfigPath();
            // The default "\" or an empty or missing folder falls back to auto_config under the
            // app folder. LoadSystemPara may then override it again.
            if ((autoConfigPath == @"\") || (autoConfigPath == "") || !FileUtil.DirectoryExists(autoConfigPath))
            {
                autoConfigPath = Platform.GetAppPath() + @"\auto_config\";
            }
            // When config.ini exists, flags, paths, colours, LED sizes and fonts come from it.
            // Otherwise SaveSearchOption is called, which returns true without writing anything.
            if (info.Exists)
            {
                ini = new INI(configPath, true);
                try
                {
                    LoadSystemPara();
                }
                catch (Exception exception)
                {
                    // A failure in LoadSystemPara is reported through EventCenter.Raise and not
                    // rethrown. Settings that were read before the failing key keep their new
                    // values, and later ones keep their old values.
                    EventCenter.Raise(exception.Message, "Exception when tring to load search options");
                }
            }
            else
            {
                try
                {
                    SaveSearchOption();
                }
                catch (Exception exception2)
                {
                    EventCenter.Raise(exception2.Message, "Exception when tring to save search options");
                }
            }
        }

        public static bool LoadModReg(CIO io)
        {
            List<string> ret = new List<string>();
            FileInfo info = new FileInfo(modbusPath + io.module.ID + ".ini");
            if (info.Exists)
            {
                // The module's file under cmd_Config\modbus is read by Log.ReadAll into the flat
                // list of entries that the loop below groups in fours.
                Log log = new Log(modbusPath, io.module.ID + ".ini");
                ret = log.ReadAll(-1, ',', -1, false);
                // The entries come in groups of four: a bracketed command name, then funCode=,
                // then one unused entry, then refAddr=. The count must be a multiple of 4 or ret[i
                // + 3] runs past the end.
                for (int i = 0; i < ret.Count; i += 4)
                {
                    ModbusReg reg2 = new ModbusReg();
                    // Removes the first and last characters, for example "[ReadAI]" becomes
                    // "ReadAI".
                    reg2.cmdName = ret[i].Substring(1, ret[i].Length - 2);
                    string str2 = ret[i + 1];
                    string[] strArray = str2.Split(new char[] { '=' });
                    // funCode and refAddr are parsed as decimal UInt16. A value outside 0 to
                    // 65535, or text that is not a number, throws, and nothing in this method
                    // catches it.
                    reg2.funCode = Convert.ToUInt16(strArray[1]);
                    str2 = ret[i + 3];
                    strArray = str2.Split(new char[] { '=' });
                    reg2.refAddr = Convert.ToUInt16(strArray[1]);
                    reg2.hasRecorded = true;
                    // Registers are appended to io.modPool without clearing it first, so calling
                    // this twice for one io adds the file's registers twice.
                    io.modPool.Add(reg2);
                }
                // hasFile is set and true is returned even when the file held no entries and no
                // register was added. When the file is missing, modPool is left unchanged and
                // false is returned.
                io.modPool.hasFile = true;
                return true;
            }
            return false;
        }

        public static bool SaveModReg(CIO io)
        {
            return false;
        }
        public static bool LoadToolINI(ref CIO io)
        {
            try
            {
                INI ini;
                // The file name is the raw module ID, without the renaming LoadModuleINI applies
                // to type-1 IDs and to "8017H/HS". When the file is missing, io.LangSaved is left
                // unchanged and the method still returns true.
                FileInfo info = new FileInfo(modulePath + io.module.ID + ".ini");
                if (info.Exists)
                {
                    string str = string.Empty;
                    ini = new INI(modulePath + io.module.ID + ".ini", false);
                    ini.ReadINI(io.module.ID, "LANGUAGE", "0", ref str);
                    if (str == "SAVED")
                    {
                        io.LangSaved = true;
                    }
                    else
                    {
                        io.LangSaved = false;
                    }
                }
            }
            catch (Exception exception)
            {
                // Any exception while reading is reported under the module ID and turned into a
                // false return.
                EventCenter.Raise(exception.Message, "Not Supported Module " + io.module.ID);
                return false;
            }
            return true;
        }

        public static bool LoadModuleINI(string id, ref CIO o)
        {
            try
            {
                INI ini;
                FileInfo info = new FileInfo(modulePath + id + ".ini");
                string ret = string.Empty;
                int index;
                // Type-1 modules have '7' inserted after the first character of the ID. For
                // example, "8017" becomes "87017". The INI section name changes with it.
                if (o.module.moduleType == 1)
                {
                    info = new FileInfo(modulePath + id.Substring(0, 1) + "7" + id.Substring(1) + ".ini");
                    id = id.Substring(0, 1) + "7" + id.Substring(1);
                }
                else
                {
                    // The '/' in this ID cannot be part of a file name, so it maps to the
                    // underscore form.
                    if (id == "8017H/HS")
                    {
                        id = "8017H_HS";
                    }
                    info = new FileInfo(modulePath + id + ".ini");
                }
                if (info.Exists)
                {
                    // supportStatus is set as soon as the file exists. It stays true even when the
                    // method then returns false because DESCRIPTION is missing.
                    o.supportStatus = true;
                    ini = new INI(modulePath + id + ".ini", false);
                    // ret is reused for every key, and each count is parsed as a decimal Int16. A
                    // non-numeric count throws into the catch below, which reports it and returns
                    // false with the earlier fields already set.
                    ini.ReadINI(id, "DI_CHANNEL_COUNT", "0", ref ret);
                    o.module.diCh = Convert.ToInt16(ret);
                    ini.ReadINI(id, "DO_CHANNEL_COUNT", "0", ref ret);
                    o.module.doCh = Convert.ToInt16(ret);
                    ini.ReadINI(id, "AI_CHANNEL_COUNT", "0", ref ret);
                    o.module.aiCh = Convert.ToInt16(ret);
                    ini.ReadINI(id, "AO_CHANNEL_COUNT", "0", ref ret);
                    o.module.aoCh = Convert.ToInt16(ret);
                    ini.ReadINI(id, "COUNT_FREQ_CHANNEL_COUNT", "0", ref ret);
                    o.module.cfCh = Convert.ToInt16(ret);
                    ini.ReadINI(id, "PWM_CHANNEL_COUNT", "0", ref ret);
                    o.module.pwmCh = Convert.ToInt16(ret);
                    ini.ReadINI(id, "DESCRIPTION", "0", ref ret);
                    o.module.ioDescr = ret;
                    // DESCRIPTION defaults to "0" when it is missing; that marks the module as not
                    // supported even though the file exists.
                    if (ret == "0")
                    {
                        o.module.ioDescr = "NOT SUPPORTED Module";
                        return false;
                    }
                    if (o.module.diCh > 0)
                    {
                        // PI patterns from DI channels are made only for type -1. A non-zero
                        // counter/frequency count later replaces this array.
                        if (o.module.moduleType == -1)
                        {
                            o.module.piPattern = new PIChPattern[o.module.diCh];
                            for (index = 0; index < o.module.diCh; index++)
                            {
                                o.module.piPattern[index] = new PIChPattern();
                            }
                        }
                    }
                    // Pattern arrays are created only for positive counts. A count of 0 leaves
                    // whatever array o.module already held.
                    if (o.module.aiCh > 0)
                    {
                        o.module.aiPattern = new AIChPattern[o.module.aiCh];
                        for (index = 0; index < o.module.aiCh; index++)
                        {
                            o.module.aiPattern[index] = new AIChPattern();
                        }
                    }
                    if (o.module.aoCh > 0)
                    {
                        o.module.aoPattern = new AOChPattern[o.module.aoCh];
                        for (index = 0; index < o.module.aoCh; index++)
                        {
                            o.module.aoPattern[index] = new AOChPattern();
                        }
                    }
                    if (o.module.cfCh > 0)
                    {
                        o.module.piPattern = new PIChPattern[o.module.cfCh];
                        for (index = 0; index < o.module.cfCh; index++)
                        {
                            o.module.piPattern[index] = new PIChPattern();
                        }
                    }
                    // remote8K modules read their DLL and class from REMOTE8K keys instead of
                    // FORMDLL and CLASS.
                    if (o.module.remote8K)
                    {
                        ini.ReadINI(id, "REMOTE8KDLL", "0", ref ret);
                    }
                    else
                    {
                        ini.ReadINI(id, "FORMDLL", "0", ref ret);
                    }
                    // A missing DLL, NAMESPACE or CLASS key leaves the default text "0" as the
                    // value.
                    o.module.moduleDLL = ret;
                    ini.ReadINI(id, "NAMESPACE", "0", ref ret);
                    o.module.moduleNameSpace = ret;
                    if (o.module.remote8K)
                    {
                        ini.ReadINI(id, "REMOTE8KCLASS", "0", ref ret);
                    }
                    else
                    {
                        ini.ReadINI(id, "CLASS", "0", ref ret);
                    }
                    o.module.moduleClass = ret;
                    // LANGUAGE=SAVED is the same marker that CountModuleLangState counts and
                    // ResetModuleLangState clears.
                    ini.ReadINI(id, "LANGUAGE", "0", ref ret);
                    if (ret == "SAVED")
                    {
                        o.LangSaved = true;
                    }
                    else
                    {
                        o.LangSaved = false;
                    }
                    return true;
                }
                // The message names the adjusted ID and the module folder. OEM builds leave out
                // the contact line appended below.
                string text = "Can not find " + id + ".ini at path" + modulePath + "\n";
                if (!OEM)
                {
                    text = text + "Please mail to support@vendor.example";
                }
                EventCenter.Raise(text, "Not Supported Module " + id);
                return false;
            }
            catch (Exception exception)
            {
                EventCenter.Raise(exception.Message, "Not Supported Module " + id);
                return false;
            }
        }

        public static bool SaveModuleINI(string id, CIO io)
        {
            INI ini;
            string ret = string.Empty;
            // The file must already exist. This method updates it but never creates it, and it
            // raises an event and returns false when the file is missing.
            FileInfo info = new FileInfo(modulePath + id + ".ini");
            if (info.Exists)
            {
                bool flag = false;
                ini = new INI(modulePath + id + ".ini", true);
                // [MODULE] TOTAL counts the Mnnn entries. A non-numeric TOTAL makes
                // Convert.ToInt32 throw, and nothing in this method catches it.
                ini.ReadINI("MODULE", "TOTAL", "0", ref ret);
                int num = Convert.ToInt32(ret);
                // Existing module entries M000, M001 and so on are scanned so the ID is appended
                // only once, with TOTAL increased by one.
                for (int i = 0; i < num; i++)
                {
                    // For example, with TOTAL=2, M000=8017 and M001=8024, saving 8055 writes
                    // TOTAL=3 and M002=8055, while saving 8024 leaves both keys unchanged.
                    ini.ReadINI("MODULE", "M" + string.Format("{0:000}", i), "0", ref ret);
                    if (ret == id)
                    {
                        flag = true;
                    }
                }
                if (!flag)
                {
                    ini.WriteINI("MODULE", "TOTAL", (num + 1).ToString());
                    ini.WriteINI("MODULE", "M" + string.Format("{0:000}", num), id);
                }
                // The counts, description, DLL, namespace and class are written whether or not the
                // ID was new, so an existing section is overwritten with the values on io.
                ini.WriteINI(id, "DI_CHANNEL_COUNT", io.module.diCh.ToString());
                ini.WriteINI(id, "DI_CHANNEL_COUNT", io.module.diCh.ToString());
                ini.WriteINI(id, "DO_CHANNEL_COUNT", io.module.doCh.ToString());
                ini.WriteINI(id, "AI_CHANNEL_COUNT", io.module.aiCh.ToString());
                ini.WriteINI(id, "AO_CHANNEL_COUNT", io.module.aoCh.ToString());
                ini.WriteINI(id, "COUNT_FREQ_CHANNEL_COUNT", io.module.cfCh.ToString());
                ini.WriteINI(id, "PWM_CHANNEL_COUNT", io.module.pwmCh.ToString());
                ini.WriteINI(id, "DESCRIPTION", io.module.ioDescr);
                // The DLL and class keys follow remote8K in the same way LoadModuleINI picks them,
                // so a save and a later load use matching key names.
                ini.WriteINI(id, io.module.remote8K ? "REMOTE8KDLL" : "FORMDLL", io.module.moduleDLL);
                ini.WriteINI(id, "NAMESPACE", io.module.moduleNameSpace);
                ini.WriteINI(id, io.module.remote8K ? "REMOTE8KCLASS" : "CLASS", io.module.moduleClass);
                return true;
            }
            EventCenter.Raise("Can not save " + id + ".ini at path" + modulePath, "Save module ini file failed");
            return false;
        }
        public static bool FileExist(string file)
        {
            FileInfo info = new FileInfo(file);
            return info.Exists;
        }

        public static string GetAutoConfigPath()
        {
            string str = string.Empty;
            // config.ini is read with a default of "\" when the key is absent. Init treats that
            // value, an empty value or a folder that does not exist as unset.
            INI ini = new INI(configPath, false);
            ini.ReadINI("AUTOCONFIG", "path", "\\", ref str);
            return str;
        }
        public static void DisableWhatsNew()
        {
            // The stored text "False" is read back by LoadSystemPara with Convert.ToBoolean into
            // Utility.WhatsNew.
            INI ini = new INI(configPath, true);
            ini.WriteINI("SYSTEM", "whatsnew", "False");
        }

        public static bool SetAutoConfigPath(string path)
        {
            // The setting is stored and the field updated together, so the new folder takes effect
            // at once. LoadSystemPara reads the same [PATH] autoconfig key at the next start.
            INI ini = new INI(configPath, true);
            ini.WriteINI("PATH", "autoconfig", path);
            autoConfigPath = path;
            return true;
        }

        public static bool SetRemoteConfigPath(string path)
        {
            // The same pattern as SetAutoConfigPath: LoadSystemPara reads [PATH] remote back into
            // remoteConfigPath at the next start.
            INI ini = new INI(configPath, true);
            ini.WriteINI("PATH", "remote", path);
            remoteConfigPath = path;
            return true;
        }

        public static bool SetProjectPath(string path)
        {
            // LoadSystemPara reads [PATH] project back, and falls back to search\project under the
            // app folder when it is empty.
            INI ini = new INI(configPath, true);
            ini.WriteINI("PATH", "project", path);
            projectPath = path;
            return true;
        }

        public static bool LoadSystemPara()
        {
            bool flag = false;
            bool flag2 = false;
            string str = string.Empty;
            INI ini = new INI(configPath, false);
            // The flags are parsed with Convert.ToBoolean, which accepts "True" or "False" in any
            // letter case. Any other text throws, and Init catches it, so every setting after that
            // key keeps its previous value.
            ini.ReadINI("SYSTEM", "debug", "False", ref str);
            Utility.Debug = Convert.ToBoolean(str);
            str = string.Empty;
            ini.ReadINI("SYSTEM", "develop", "False", ref str);
            Utility.Developing = Convert.ToBoolean(str);
            str = string.Empty;
            ini.ReadINI("SYSTEM", "editor", "False", ref str);
            Utility.Editor = Convert.ToBoolean(str);
            str = string.Empty;
            ini.ReadINI("SYSTEM", "whatsnew", "True", ref str);
            Utility.WhatsNew = Convert.ToBoolean(str);
            str = string.Empty;
            ini.ReadINI("PATH", "project", "", ref str);
            // An empty path setting falls back to a folder under the application path. A non-empty
            // one is used as written, so it should end in a backslash to work with the file names
            // appended to it.
            if (str == "")
            {
                projectPath = Platform.GetAppPath() + @"\search\project\";
            }
            else
            {
                projectPath = str;
            }
            str = string.Empty;
            ini.ReadINI("PATH", "remote", "", ref str);
            if (str == "")
            {
                remoteConfigPath = Platform.GetAppPath() + @"\remote_config\";
            }
            else
            {
                remoteConfigPath = str;
            }
            str = string.Empty;
            ini.ReadINI("PATH", "autoconfig", "", ref str);
            if (str == "")
            {
                autoConfigPath = Platform.GetAppPath() + @"\auto_config\";
            }
            else
            {
                autoConfigPath = str;
            }
            str = string.Empty;
            // Each colour falls back to its built-in default when its key is empty. A stored value
            // with fewer than three comma-separated parts throws at the missing index.
            ini.ReadINI("COLOR", "red_on", "", ref str);
            if (str == "")
            {
                Var.alarmOnColor._R = 210;
                Var.alarmOnColor._G = 0;
                Var.alarmOnColor._B = 0;
            }
            else
            {
                // Colours are stored as "R,G,B" decimal triples, for example "210,0,0".
                string[] strArray = str.Split(new char[] { ',' });
                Var.alarmOnColor._R = Convert.ToInt16(strArray[0]);
                Var.alarmOnColor._G = Convert.ToInt16(strArray[1]);
                Var.alarmOnColor._B = Convert.ToInt16(strArray[2]);
            }
            str = string.Empty;
            ini.ReadINI("COLOR", "red_off", "", ref str);
            if (str == "")
            {
                // 0x40 is 64, so the off colour defaults to 64,0,0, a darker red than the 210,0,0
                // used for the on state.
                Var.alarmOffColor._R = 0x40;
                Var.alarmOffColor._G = 0;
                Var.alarmOffColor._B = 0;
            }
            else
            {
                string[] strArray2 = str.Split(new char[] { ',' });
                Var.alarmOffColor._R = Convert.ToInt16(strArray2[0]);
                Var.alarmOffColor._G = Convert.ToInt16(strArray2[1]);
                Var.alarmOffColor._B = Convert.ToInt16(strArray2[2]);
            }
            str = string.Empty;
            ini.ReadINI("LED", "led_w", "", ref str);
            if (str == "")
            {
                // 0x10 is 16, the default for both led_w and led_h, while led_s defaults to 0.
                Var.led_w = 0x10;
            }
            else
            {
                Var.led_w = Convert.ToInt16(str);
            }
            str = string.Empty;
            ini.ReadINI("LED", "led_h", "", ref str);
            if (str == "")
            {
                Var.led_h = 0x10;
            }
            else
            {
                Var.led_h = Convert.ToInt16(str);
            }
            str = string.Empty;
            ini.ReadINI("LED", "led_s", "", ref str);
            if (str == "")
            {
                Var.led_s = 0;
            }
            else
            {
                Var.led_s = Convert.ToInt16(str);
            }
            str = string.Empty;
            ini.ReadINI("COLOR", "green_on", "", ref str);
            if (str == "")
            {
                Var.diOnColor._R = 0;
                Var.diOnColor._G = 190;
                Var.diOnColor._B = 0;
            }
            else
            {
                string[] strArray3 = str.Split(new char[] { ',' });
                Var.diOnColor._R = Convert.ToInt16(strArray3[0]);
                Var.diOnColor._G = Convert.ToInt16(strArray3[1]);
                Var.diOnColor._B = Convert.ToInt16(strArray3[2]);
            }
            str = string.Empty;
            ini.ReadINI("COLOR", "green_off", "", ref str);
            if (str == "")
            {
                // Like the red pair, the green off colour defaults to 0,64,0, darker than the
                // 0,190,0 used for the on state.
                Var.diOffColor._R = 0;
                Var.diOffColor._G = 0x40;
                Var.diOffColor._B = 0;
            }
            else
            {
                string[] strArray4 = str.Split(new char[] { ',' });
                Var.diOffColor._R = Convert.ToInt16(strArray4[0]);
                Var.diOffColor._G = Convert.ToInt16(strArray4[1]);
                Var.diOffColor._B = Convert.ToInt16(strArray4[2]);
            }
            str = string.Empty;
            ini.ReadINI("FONT", "size", "", ref str);
            if (str == "")
            {
                Var.fontSize = 10;
            }
            else
            {
                // Only values of 10 or less and 12 or more are clamped. 11 leaves fontSize at its
                // previous value.
                short num = Convert.ToInt16(str);
                if (num <= 10)
                {
                    Var.fontSize = 10;
                }
                // For example, size=8 gives 10 and size=14 gives 12, while a missing key gives 10.
                if (num >= 12)
                {
                    Var.fontSize = 12;
                }
            }
            str = string.Empty;
            ini.ReadINI("FONT", "type", "", ref str);
            if (str == "")
            {
                Var.fontType = 0;
            }
            else
            {
                Var.fontType = Convert.ToInt16(str);
            }
            str = string.Empty;
            ini.ReadINI("FONT", "style", "", ref str);
            if (str == "")
            {
                Var.fontStype = 0;
            }
            else
            {
                Var.fontStype = Convert.ToInt16(str);
            }
            return true;
        }

        public static bool SaveSearchOption()
        {
            return true;
        }
        public static bool SaveSearchIOInfo()
        {
            // The table has names for platform values 0 to 3. An OSPlatform value above 9 would
            // index past the array and throw.
            string[] strArray = new string[] { "PC", "WINPAC", "XPE", "CE_XPE", null, null, null, null, null, null };
            INI ini = new INI(searchIOPath, false);
            // OSPlatform indexes the name table; values 4 to 9 write null.
            ini.WriteINI("System", "Hardware", strArray[(int)Utility.OSPlatform]);
            ini.WriteINI("System", "Utility", Utility.GetVersion());
            ini.WriteINI("System", "Date", DateTime.Now.ToShortDateString());
            // One Interface_nn section is written for each active client, in list order.
            // LoadSearchIOInfo later pairs the nn-th section with the nn-th client it creates.
            int count = IOAPI.ActivedClientList.Count;
            ini.WriteINI("Driver", "InterfaceCount", count.ToString());
            short num2 = 0;
            for (int i = 0; i < count; i++)
            {
                CIO cio;
                ClientInterface client = IOAPI.ActivedClientList[i];
                int num3 = client.Count;
                ini.WriteINI("Interface_" + string.Format("{0:00}", i), "DeviceCount", num3.ToString());
                ini.WriteINI("Interface_" + string.Format("{0:00}", i), "InterfaceType", client.interfaceType.ToString());
                ini.WriteINI("Interface_" + string.Format("{0:00}", i), "Port", client.portIndex.ToString());
                // A network client keeps no serial port, so only a serial one has port settings.
                if (client._IOPort != null)
                {
                    ini.WriteINI("Interface_" + string.Format("{0:00}", i), "Baudrate", client._IOPort.BaudRate.ToString());
                    ini.WriteINI("Interface_" + string.Format("{0:00}", i), "Databit", client._IOPort.DataBits.ToString());
                    ini.WriteINI("Interface_" + string.Format("{0:00}", i), "Parity", client._IOPort.Parity.ToString());
                    ini.WriteINI("Interface_" + string.Format("{0:00}", i), "Stopbit", client._IOPort.StopBits.ToString());
                }
                for (int j = 0; j < num3; j++)
                {
                    // Section names use a two-digit interface index and a three-digit device
                    // index, for example "Interface_01_Device_003". LoadSearchIOInfo reads the
                    // same names.
                    string str = "Interface_" + string.Format("{0:00}", i) + "_Device_" + string.Format("{0:000}", j);
                    cio = client[j];
                    // For example, module 7017 with useProtocol 0 is saved as "I-7017", and with
                    // any other protocol as "M-7017". LoadSearchIOInfo puts this whole prefixed
                    // name into module.ID.
                    if (cio.useProtocol == 0)
                    {
                        ini.WriteINI(str, "DeviceName", "I-" + cio.module.ID);
                    }
                    else
                    {
                        ini.WriteINI(str, "DeviceName", "M-" + cio.module.ID);
                    }
                    ini.WriteINI(str, "IOType", cio.module.moduleType.ToString());
                    // ServiceCount comes from serviceCnt, while the loop below writes one section
                    // for each cmdList entry. LoadSearchIOInfo reads back ServiceCount sections,
                    // so the two counts need to agree for every service to load.
                    ini.WriteINI(str, "ServiceCount", cio.module.serviceCnt.ToString());
                    ini.WriteINI(str, "NetID", cio.netAddress.ToString());
                    ini.WriteINI(str, "Slot", cio.slotLocate.ToString());
                    ini.WriteINI(str, "Description", cio.module.ioDescr);
                    ini.WriteINI(str, "AICh", cio.module.aiCh.ToString());
                    ini.WriteINI(str, "AOCh", cio.module.aoCh.ToString());
                    ini.WriteINI(str, "DICh", cio.module.diCh.ToString());
                    ini.WriteINI(str, "DOCh", cio.module.doCh.ToString());
                    ini.WriteINI(str, "CFCh", cio.module.cfCh.ToString());
                    ini.WriteINI(str, "Timeout", cio.useTimeout.ToString());
                    CmdStruct cmdList = cio.module.cmdList;
                    int count2 = cmdList.Count;
                    for (int k = 0; k < count2; k++)
                    {
                        string str2 = str + "_Service_" + string.Format("{0:00}", k);
                        ServiceCmd cmd = cio.module.cmdList[k];
                        ini.WriteINI(str2, "ServiceType", cmd.serviceType.ToString());
                        ini.WriteINI(str2, "ReadCmd", cmd.readCmd);
                        ini.WriteINI(str2, "ReadRegType", cmd.readRegType.ToString());
                        ini.WriteINI(str2, "ReadRegOffset", cmd.readRegOffset.ToString());
                        ini.WriteINI(str2, "ReadDataSize", cmd.readRegDataSize.ToString());
                        ini.WriteINI(str2, "ReadRegCount", cmd.readRegCount.ToString());
                        // Type codes are stored as two-digit hex and read back with base 16.
                        ini.WriteINI(str2, "ReadTypeCode", string.Format("{0:X2}", cmd.readTypeCode));
                        ini.WriteINI(str2, "WriteCmd", cmd.writeCmd);
                        ini.WriteINI(str2, "WriteRegType", cmd.writeRegType.ToString());
                        ini.WriteINI(str2, "WriteRegOffset", cmd.writeRegOffset.ToString());
                        ini.WriteINI(str2, "WriteDataSize", cmd.writeRegDataSize.ToString());
                        ini.WriteINI(str2, "WriteRegCount", cmd.writeRegCount.ToString());
                        ini.WriteINI(str2, "WriteTypeCode", string.Format("{0:X2}", cmd.writeTypeCode));
                        ini.WriteINI(str2, "UpdateInterval", cmd.updateInterval.ToString());
                    }
                }
            }
            // Save writes the collected values to io.ini, and the method then returns true.
            ini.Save(searchIOPath);
            return true;
        }
        public static bool LoadSearchIOInfo()
        {
            string[] strArray = new string[] { "PC", "WINPAC", "XPE", "CE_XPE", null, null, null, null, null, null };
            // When clients already exist, nothing is read and the method still returns true. It
            // returns false only when InterfaceCount is 0 or missing.
            string ret = string.Empty;
            // Loads only when no client is active. Each serial interface creates its client
            // through uart_Create, any other interface gets a client of its type here, and the
            // i-th active client is expected to match that interface.
            if (IOAPI.ActivedClientList.Count == 0)
            {
                INI ini = new INI(searchIOPath, false);
                IOAPI.ActivedClientList.Clear();
                ini.ReadINI("Driver", "InterfaceCount", "0", ref ret);
                int num = Convert.ToInt32(ret);
                if (num == 0)
                {
                    return false;
                }
                short num2 = 0;
                for (int i = 0; i < num; i++)
                {
                    // These defaults are port 0, 8 data bits, no parity and one stop bit.
                    // Non-serial interfaces keep them, so their devices get these serial values.
                    short num4 = 0;
                    short num5 = 0;
                    short num6 = 0;
                    // 0x1c200 is 115200 baud, matching the Baudrate default.
                    int num7 = 0x1c200;
                    byte num8 = 8;
                    byte num9 = 0;
                    byte num10 = 1;
                    ini.ReadINI("Interface_" + string.Format("{0:00}", i), "InterfaceType", "0", ref ret);
                    num6 = Convert.ToInt16(ret);
                    // InterfaceType 0 is read as a serial port. Only that type reads Port,
                    // Baudrate, Databit, Parity and Stopbit from the file.
                    if (num6 == 0)
                    {
                        ini.ReadINI("Interface_" + string.Format("{0:00}", i), "Port", "0", ref ret);
                        num5 = Convert.ToInt16(ret);
                        ini.ReadINI("Interface_" + string.Format("{0:00}", i), "Baudrate", "115200", ref ret);
                        num7 = Convert.ToInt32(ret);
                        ini.ReadINI("Interface_" + string.Format("{0:00}", i), "Databit", "8", ref ret);
                        num8 = Convert.ToByte(ret);
                        ini.ReadINI("Interface_" + string.Format("{0:00}", i), "Parity", "0", ref ret);
                        // Parity and stop bits are stored as enum names, mapped here to 0/1/2 and
                        // 1/2; unknown names fall back to none and one.
                        if (ret == "None")
                        {
                            num9 = 0;
                        }
                        else if (ret == "Odd")
                        {
                            num9 = 1;
                        }
                        else if (ret == "Even")
                        {
                            num9 = 2;
                        }
                        else
                        {
                            num9 = 0;
                        }
                        ini.ReadINI("Interface_" + string.Format("{0:00}", i), "Stopbit", "1", ref ret);
                        if (ret == "One")
                        {
                            num10 = 1;
                        }
                        else if (ret == "Two")
                        {
                            num10 = 2;
                        }
                        else
                        {
                            num10 = 1;
                        }
                        IOAPI.uart_Create(num5, num7, num8, num9, num10);
                    }
                    else
                    {
                        ini.ReadINI("Interface_" + string.Format("{0:00}", i), "IP", "192.168.0.1", ref ret);
                        string str = ret;
                        IOAPI.ActivedClientList.Add(new ClientInterface(num6, num5, null));
                    }
                    // ActivedClientList must hold at least i+1 entries here, otherwise this index
                    // access throws.
                    ClientInterface item = IOAPI.ActivedClientList[i];
                    ini.ReadINI("Interface_" + string.Format("{0:00}", i), "DeviceCount", "0", ref ret);
                    int num11 = Convert.ToInt32(ret);
                    for (int j = 0; j < num11; j++)
                    {
                        string str3 = "Interface_" + string.Format("{0:00}", i) + "_Device_" + string.Format("{0:000}", j);
                        // Every device on an interface copies that interface's port and line
                        // settings. The baud rate is stored as an index from Var.GetBaudIndex, not
                        // as a raw rate.
                        CIO cio = new CIO();
                        cio.usePort = num5;
                        cio.useBaudrate = Var.GetBaudIndex(num7);
                        cio.useDataBit = num8;
                        cio.useParity = num9;
                        cio.useStopBit = num10;
                        ini.ReadINI(str3, "DeviceName", "0", ref ret);
                        cio.module.ID = ret;
                        ini.ReadINI(str3, "Description", "0", ref ret);
                        cio.module.ioDescr = ret;
                        ini.ReadINI(str3, "IOType", "0", ref ret);
                        cio.module.moduleType = Convert.ToInt16(ret);
                        ini.ReadINI(str3, "ServiceCount", "0", ref ret);
                        cio.module.serviceCnt = Convert.ToInt16(ret);
                        ini.ReadINI(str3, "NetID", "0", ref ret);
                        cio.netAddress = Convert.ToInt16(ret);
                        ini.ReadINI(str3, "Slot", "0", ref ret);
                        cio.slotLocate = Convert.ToInt16(ret);
                        ini.ReadINI(str3, "AICh", "0", ref ret);
                        cio.module.aiCh = Convert.ToInt16(ret);
                        ini.ReadINI(str3, "AOCh", "0", ref ret);
                        cio.module.aoCh = Convert.ToInt16(ret);
                        ini.ReadINI(str3, "DICh", "0", ref ret);
                        cio.module.diCh = Convert.ToInt16(ret);
                        ini.ReadINI(str3, "DOCh", "0", ref ret);
                        cio.module.doCh = Convert.ToInt16(ret);
                        ini.ReadINI(str3, "CFCh", "0", ref ret);
                        cio.module.cfCh = Convert.ToInt16(ret);
                        ini.ReadINI(str3, "Timeout", "0", ref ret);
                        cio.useTimeout = Convert.ToInt16(ret);
                        // The command list is cleared so the device ends up with exactly the
                        // services listed in the file.
                        cio.module.cmdList.Clear();
                        CmdStruct cmdList = cio.module.cmdList;
                        int serviceCnt = cio.module.serviceCnt;
                        for (int k = 0; k < serviceCnt; k++)
                        {
                            string str4 = str3 + "_Service_" + string.Format("{0:00}", k);
                            ServiceCmd cmd = new ServiceCmd();
                            ini.ReadINI(str4, "ServiceType", "0", ref ret);
                            cmd.serviceType = Convert.ToInt16(ret);
                            ini.ReadINI(str4, "ReadCmd", "0", ref ret);
                            cmd.readCmd = ret;
                            ini.ReadINI(str4, "ReadRegType", "0", ref ret);
                            cmd.readRegType = Convert.ToInt16(ret);
                            ini.ReadINI(str4, "ReadRegOffset", "0", ref ret);
                            cmd.readRegOffset = Convert.ToInt16(ret);
                            ini.ReadINI(str4, "ReadDataSize", "0", ref ret);
                            cmd.readRegDataSize = Convert.ToInt16(ret);
                            ini.ReadINI(str4, "ReadRegCount", "0", ref ret);
                            cmd.readRegCount = Convert.ToInt16(ret);
                            ini.ReadINI(str4, "ReadTypeCode", "0", ref ret);
                            // The type codes are parsed as base-16, matching the {0:X2} used in
                            // SaveSearchIOInfo. For example, "0D" reads back as 13.
                            cmd.readTypeCode = Convert.ToInt16(ret, 0x10);
                            ini.ReadINI(str4, "WriteCmd", "0", ref ret);
                            cmd.writeCmd = ret;
                            ini.ReadINI(str4, "WriteRegType", "0", ref ret);
                            cmd.writeRegType = Convert.ToInt16(ret);
                            ini.ReadINI(str4, "WriteRegOffset", "0", ref ret);
                            cmd.writeRegOffset = Convert.ToInt16(ret);
                            ini.ReadINI(str4, "WriteDataSize", "0", ref ret);
                            cmd.writeRegDataSize = Convert.ToInt16(ret);
                            ini.ReadINI(str4, "WriteRegCount", "0", ref ret);
                            cmd.writeRegCount = Convert.ToInt16(ret);
                            ini.ReadINI(str4, "WriteTypeCode", "0", ref ret);
                            cmd.writeTypeCode = Convert.ToInt16(ret, 0x10);
                            ini.ReadINI(str4, "UpdateInterval", "0", ref ret);
                            cmd.updateInterval = Convert.ToUInt32(ret);
                            cmdList.Add(cmd);
                        }
                        int num13 = 0;
                        string section = str3 + "_Config";
                        ini.ReadINI(section, "TOTAL", "0", ref ret);
                        int num14 = Convert.ToInt32(ret);
                        // Devices are added in file order, so Device_000 ends up at index 0 of its
                        // client, the same position it was saved from.
                        item.Add(cio);
                    }
                }
            }
            return true;
        }

        public static void TLog(string id, string eventStr)
        {
            // One log file per id and hour, named by month, day and hour. Writes append, and IO
            // errors are only written to the console.
            string str2 = DateTime.Now.Month + "_" + DateTime.Now.Day + "_" + DateTime.Now.Hour;
            string path = logPath + id + @"_Log_" + str2 + ".txt";
            string str4 = string.Empty;
            try
            {
                // Append mode creates the file if it does not exist. A missing log folder raises
                // DirectoryNotFoundException, which is an IOException, so it is caught and written
                // to the console.
                StreamWriter writer = new StreamWriter(path, true, Encoding.Default);
                if (writer != null)
                {
                    HiPerfTimer timer = new HiPerfTimer();
                    str2 = timer.TimeStamp();
                    str4 = str2 + "-> " + eventStr;
                    // Each line starts with DateTime.Now.ToLongTimeString() followed by "-> " and
                    // the event text. The exact time format depends on the current culture.
                    writer.WriteLine(DateTime.Now.ToLongTimeString() + "-> " + eventStr);
                }
                writer.Close();
            }
            catch (IOException exception)
            {
                Console.WriteLine("ei0 {0}", exception.Message);
                Console.WriteLine("ei file = {0}", path);
                Console.WriteLine("ei msg = {0}", str4);
            }
        }
        public static void DLog(string id, string eventStr, bool hasTimeStamp)
        {
            string str2 = DateTime.Now.Month + "_" + DateTime.Now.Day + "_" + DateTime.Now.Hour;
            string path = string.Empty;
            // With hasTimeStamp the file name follows TLog's id_Log_month_day_hour.txt pattern, so
            // a new file starts each hour. Without it, every entry for that id goes to one id.txt
            // file.
            if (hasTimeStamp)
            {
                path = logPath + id + @"_Log_" + str2 + ".txt";
            }
            else
            {
                path = logPath + id + ".txt";
            }
            string str4 = string.Empty;
            try
            {
                StreamWriter writer = new StreamWriter(path, true, Encoding.Default);
                if (writer != null)
                {
                    HiPerfTimer timer = new HiPerfTimer();
                    str2 = timer.TimeStamp();
                    str4 = str2 + "-> " + eventStr;
                    writer.WriteLine(DateTime.Now.ToLongTimeString() + "-> " + eventStr);
                }
                writer.Close();
            }
            catch (IOException exception)
            {
                Console.WriteLine("ei0 {0}", exception.Message);
                Console.WriteLine("ei file = {0}", path);
                Console.WriteLine("ei msg = {0}", str4);
            }
        }

        public static bool LoadModuleList(string[] idList, ref int cnt)
        {
            string ret = string.Empty;
            FileInfo info = new FileInfo(modulePath + "module_list.ini");
            if (info.Exists)
            {
                INI ini = new INI(modulePath + "module_list.ini", false);
                ini.ReadINI("87K", "TOTAL", "0", ref ret);
                // A TOTAL of "0" or a missing key leaves cnt unchanged and still returns true. For
                // example, TOTAL=0C sets cnt to 12 and reads the keys ID00 to ID0B.
                if (ret != "0")
                {
                    // TOTAL in module_list.ini is hex, and IDs are keyed ID00, ID01 and so on in
                    // hex. idList must have room for cnt entries.
                    cnt = Convert.ToInt32(ret, 0x10);
                    for (int i = 0; i < cnt; i++)
                    {
                        ini.ReadINI("87K", "ID" + string.Format("{0:X2}", i), "0", ref ret);
                        idList[i] = ret;
                    }
                }
                return true;
            }
            return false;
        }
        public static short GetSlotAutoConfigCmd(string file, int slot, ref string ID, string[] configCmd)
        {
            short num = 0;
            string ret = string.Empty;
            // An empty file name selects autoConfig.ini, the same default that
            // SaveSlotAutoConfigCmd uses.
            if (file == string.Empty)
            {
                file = autoConfigINI;
            }
            FileInfo info = new FileInfo(autoConfigPath + file);
            if (info.Exists)
            {
                AutoConfigStruct struct2 = new AutoConfigStruct();
                INI ini = new INI(autoConfigPath + file, false);
                ini.ReadINI("Slot" + slot.ToString(), "ID", "0", ref ret);
                // A slot with no ID returns 0 and leaves ID and configCmd unchanged. Otherwise the
                // return value is the number of commands copied.
                if (ret != "0")
                {
                    ID = ret;
                    ini.ReadINI("Slot" + slot.ToString(), "TOTAL", "0", ref ret);
                    num = Convert.ToInt16(ret, 0x10);
                    for (int i = 0; i < num; i++)
                    {
                        // TOTAL is parsed as hex here, as in LoadAutoConfigCmd and
                        // SaveSlotAutoConfigCmd. configCmd must hold at least TOTAL entries.
                        ini.ReadINI("Slot" + slot.ToString(), "C" + string.Format("{0:X2}", i), "0", ref ret);
                        configCmd[i] = ret;
                    }
                }
            }
            return num;
        }

        public static bool LoadAutoConfigCmd(string file)
        {
            short num;
            short num2 = 0;
            string ret = string.Empty;
            if (file == string.Empty)
            {
                return false;
            }
            short num3 = 0;
            // Platform 1 maps to port 0 and platforms 2 to 4 map to port 1; any other value keeps
            // port 0.
            if (Utility.OSPlatform == 1)
            {
                num3 = 0;
            }
            else if (Utility.OSPlatform == 2)
            {
                num3 = 1;
            }
            else if (Utility.OSPlatform == 3)
            {
                num3 = 1;
            }
            else if (Utility.OSPlatform == 4)
            {
                num3 = 1;
            }
            // The array is sized to the platform slot count. SaveSlotAutoConfigCmd always indexes
            // 0 to 7, so it needs at least 8 entries.
            configArr = new AutoConfigStruct[Platform.GetSlotCount()];
            FileInfo info = new FileInfo(autoConfigPath + file);
            // A missing file returns false without opening the port. The return value at the end
            // is info.Exists, so it does not show whether any slot succeeded.
            if (info.Exists)
            {
                try
                {
                    // The port is opened at a fixed 115200 baud, 8 data bits, no parity and 1 stop
                    // bit; if it fails to open, the method closes it and returns false without
                    // raising any auto-config events.
                    if (IOAPI.uart_Open(num3, 0x1c200, 8, 0, 1) == 0)
                    {
                        INI ini = new INI(autoConfigPath + file, false);
                        for (short i = 0; i < Platform.GetSlotCount(); i = (short)(i + 1))
                        {
                            Thread.Sleep(20);
                            AutoConfigStruct struct2 = new AutoConfigStruct();
                            struct2.SlotStatus = -1;
                            ini.ReadINI("Slot" + i.ToString(), "ID", "0", ref ret);
                            int num5;
                            string str3;
                            string str4;
                            string str5;
                            string str6;
                            string str7;
                            if (ret != "0")
                            {
                                struct2.ConfigID = ret;
                                ini.ReadINI("Slot" + i.ToString(), "TOTAL", "0", ref ret);
                                // TOTAL is parsed as hex, which matches SaveSlotAutoConfigCmd
                                // writing it with {0:X2}. For example, "0A" means 10 commands.
                                num2 = Convert.ToInt16(ret, 0x10);
                                for (num5 = 0; num5 < num2; num5++)
                                {
                                    ini.ReadINI("Slot" + i.ToString(), "C" + string.Format("{0:X2}", num5), "0", ref ret);
                                    struct2.ConfigCmd.Add(ret);
                                    str3 = string.Empty;
                                    str4 = string.Empty;
                                    // Each stored command needs at least five characters. A
                                    // shorter one makes Substring throw, and the outer catch
                                    // reports it, which ends the scan of all remaining slots
                                    // before the port is closed.
                                    str5 = struct2.ConfigCmd[num5];
                                    // The second and third characters from the end of each stored
                                    // command are a two-digit hex code for the reply lead
                                    // character. Anything other than '!' or '>' marks the slot as
                                    // a format error, but the command is still queued.
                                    str3 = Convert.ToChar(Convert.ToInt16(str5.Substring(str5.Length - 3, 2), 0x10)).ToString();
                                    if ((str3 != "!") && (str3 != ">"))
                                    {
                                        struct2.SlotStatus = AutoConfig.SLOTCMDFORMATERR;
                                    }
                                    // The first two characters are a hex code for the command's
                                    // lead character, which must be one of @ # $ ~ %. For example,
                                    // "24..." decodes to '$'.
                                    str4 = Convert.ToChar(Convert.ToInt16(str5.Substring(0, 2), 0x10)).ToString();
                                    if ((((str4 != "@") && (str4 != "#")) && ((str4 != "$") && (str4 != "~"))) && (str4 != "%"))
                                    {
                                        struct2.SlotStatus = AutoConfig.SLOTCMDFORMATERR;
                                    }
                                    // The last character of the stored string is the command type.
                                    // "R" and "P" are checked later to skip commands that follow
                                    // them.
                                    struct2.CmdType.Add(str5.Substring(str5.Length - 1, 1));
                                    // The debug command is the decoded lead character, then "00",
                                    // then the middle of the stored string, with the 2-character
                                    // prefix and the 3-character tail removed. For example,
                                    // "24M1213" gives "$00M".
                                    str6 = Convert.ToChar(Convert.ToInt16(str5.Substring(0, 2), 0x10)).ToString() + "00" + str5.Substring(2, str5.Length - 5);
                                    struct2.DebugCmd.Add(str6);
                                    struct2.DebugRec.Add("");
                                    if (struct2.SlotStatus == AutoConfig.SLOTCMDFORMATERR)
                                    {
                                        // The literal 4 is used here, not a named status; once a
                                        // format error is seen, every later command in the slot
                                        // gets it.
                                        struct2.CmdExecuteStatus.Add(4);
                                    }
                                    else
                                    {
                                        struct2.CmdExecuteStatus.Add(AutoConfig.CMDNOEXECUTE);
                                    }
                                }
                            }
                            if (Platform.IsSlot(i))
                            {
                                try
                                {
                                    CIO cio;
                                    string str8;
                                    bool flag = false;
                                    str8 = string.Empty;
                                    // A new CIO is built for each slot, so one slot's settings and
                                    // reply state do not carry into the next.
                                    cio = new CIO();
                                    // These are the probe settings used to read the module name;
                                    // the timeout is raised to 200 before commands are sent.
                                    cio.useBaudrate = 10;
                                    cio.useDataBit = 8;
                                    cio.useParity = 0;
                                    cio.useStopBit = 1;
                                    cio.netAddress = 0;
                                    cio.retry = 1;
                                    cio.useTimeout = 100;
                                    cio.slotLocate = i;
                                    cio.usePort = num3;
                                    Platform.ChangeToSlot(Convert.ToByte(i));
                                    num = Protocol.GetModuleName(i, ref cio);
                                    // Only a status of 0 from GetModuleName leads to the ID
                                    // comparison. Any other status leaves SlotStatus as it was, -1
                                    // or a format error, and a -1 is reported as SLOTOK at the
                                    // end.
                                    if (num == 0)
                                    {
                                        str8 = cio.module.ID;
                                        struct2.ScanedID = cio.module.ID;
                                        // Commands are sent only when the scanned module ID
                                        // matches the configured one. An empty configured ID marks
                                        // the slot empty, and any other mismatch marks it wrong.
                                        if (struct2.ConfigID == str8)
                                        {
                                            if (num2 > 0)
                                            {
                                                flag = false;
                                                cio.module.ID = str8;
                                                cio.slotLocate = i;
                                                cio.usePort = num3;
                                                cio.useProtocol = 0;
                                                cio.useTimeout = 200;
                                                cio.useChecksum = 0;
                                                for (num5 = 0; num5 < num2; num5++)
                                                {
                                                    string cmd = string.Empty;
                                                    short retLen = 0;
                                                    short retFun = 0;
                                                    // Each command gets its own debug name, for example
                                                    // "Slot_2_Cmd_0" for the first command of slot 2.
                                                    CmdDebug cmdName = new CmdDebug("Slot_" + i.ToString() + "_Cmd_" + num5.ToString());
                                                    try
                                                    {
                                                        // While flag is set, the command is only compared,
                                                        // never sent, and its status and record stay
                                                        // unchanged.
                                                        if (!flag)
                                                        {
                                                            Platform.ChangeToSlot(Convert.ToByte(i));
                                                            // The decoded DebugCmd form is sent, with the lead
                                                            // character, then "00", then the middle of the
                                                            // stored text, not the raw hex-prefixed string in
                                                            // ConfigCmd.
                                                            num = IOAPI.doDCONCmd(cio, cmdName, ref retLen, struct2.DebugCmd[num5], 
                                                                ref cmd, ref retFun);
                                                        }
                                                    }
                                                    catch (Exception exception)
                                                    {
                                                        // When the send throws, num keeps the status from
                                                        // the previous call, and cmd stays empty, so the
                                                        // switch below works from those values.
                                                        Console.WriteLine(
                                                            "SendCmd Exception " + num5.ToString() + "  " + 
                                                            struct2.DebugCmd[num5] + "  " + flag.ToString() + "  " + 
                                                            exception.Message);
                                                    }
                                                    if (!flag)
                                                    {
                                                        struct2.DebugRec[num5] = cmd;
                                                        switch (num)
                                                        {
                                                            case 0:
                                                                // A reply starting with '?', or a bare "!" with
                                                                // nothing after it, counts as a failed command even
                                                                // though the transport returned 0.
                                                                if (cmd.Substring(0, 1) == "?")
                                                                {
                                                                    struct2.CmdExecuteStatus[num5] = AutoConfig.CMDFAILED;
                                                                    struct2.SlotStatus = AutoConfig.SLOTCMDFAIL;
                                                                }
                                                                else if ((cmd.Substring(0, 1) == "!") && (cmd.Length == 1))
                                                                {
                                                                    struct2.SlotStatus = AutoConfig.SLOTCMDFAIL;
                                                                    struct2.CmdExecuteStatus[num5] = AutoConfig.CMDFAILED;
                                                                }
                                                                else
                                                                {
                                                                    struct2.CmdExecuteStatus[num5] = AutoConfig.CMDOK;
                                                                }
                                                                break;

                                                            // Codes 12, 15 and 0x11 (17) each fail the slot with
                                                            // a distinct command status. Codes not listed here
                                                            // leave the status unchanged, like 0x10.
                                                            case 12:
                                                                struct2.CmdExecuteStatus[num5] = AutoConfig.CMDFAILED;
                                                                struct2.SlotStatus = AutoConfig.SLOTCMDFAIL;
                                                                break;

                                                            case 15:
                                                                struct2.CmdExecuteStatus[num5] = AutoConfig.CMDNORESPONSE;
                                                                struct2.SlotStatus = AutoConfig.SLOTCMDFAIL;
                                                                break;

                                                            case 0x11:
                                                                struct2.CmdExecuteStatus[num5] = AutoConfig.CMDCHECKSUMERROR;
                                                                struct2.SlotStatus = AutoConfig.SLOTCMDFAIL;
                                                                break;

                                                            // Code 0x10 leaves the status unchanged, so the
                                                            // command keeps its CMDNOEXECUTE (or format-error)
                                                            // value.
                                                            case 0x10:
                                                                break;
                                                        }
                                                    }
                                                    // The first command (index 0) never triggers
                                                    // skipping. After an "R" command the next one is not
                                                    // sent; instead its text after the third character
                                                    // is compared with the previous reply minus its
                                                    // first character.
                                                    if (num5 > 0)
                                                    {
                                                        if ((struct2.CmdType[num5] == "R") && !flag)
                                                        {
                                                            flag = true;
                                                        }
                                                        else if (flag)
                                                        {
                                                            flag = false;
                                                            str7 = struct2.DebugRec[num5 - 1].Substring(1);
                                                            string str9 = struct2.DebugCmd[num5].Substring(3);
                                                            // For example, a previous reply "!123" becomes
                                                            // "123", and a current command "#00123" becomes
                                                            // "123" after its first three characters are
                                                            // removed, so the two match.
                                                            if (str7 == str9)
                                                            {
                                                                // When the read-back matches, the loop skips four
                                                                // more commands, so a slot's command list is
                                                                // expected to keep that fixed grouping after a
                                                                // matching R/compare pair.
                                                                num5 += 4;
                                                            }
                                                        }
                                                        else if ((struct2.CmdType[num5] == "P") && !flag)
                                                        {
                                                            if (num == 0)
                                                            {
                                                                // After a successful "P" command, the next two
                                                                // commands are skipped.
                                                                num5 += 2;
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        else if (struct2.ConfigID == string.Empty)
                                        {
                                            struct2.SlotStatus = AutoConfig.SLOTEMPTY;
                                        }
                                        else
                                        {
                                            struct2.SlotStatus = AutoConfig.SLOTWRONGID;
                                        }
                                    }
                                }
                                catch (IOException)
                                {
                                    struct2.SlotStatus = AutoConfig.SLOTLOSTIO;
                                    Console.WriteLine("Exception ccxxffgg");
                                }
                            }
                            else
                            {
                                // A slot with no module present is reported as lost only when the
                                // file expects an ID there.
                                if (struct2.ConfigID != string.Empty)
                                {
                                    struct2.SlotStatus = AutoConfig.SLOTLOSTIO;
                                }
                                else if (struct2.ConfigID == string.Empty)
                                {
                                    struct2.SlotStatus = AutoConfig.SLOTOK;
                                }
                            }
                            try
                            {
                                Thread.Sleep(20);
                                // -1 means nothing was recorded for the slot, so it is reported as
                                // OK. Every slot index raises exactly one OnAutoConfig event.
                                if (struct2.SlotStatus == -1)
                                {
                                    struct2.SlotStatus = AutoConfig.SLOTOK;
                                }
                                // The slot index and its struct are passed to OnAutoConfig. An
                                // exception thrown by a handler is written to the console, and the
                                // loop goes on to the next slot.
                                EventCenter.OnAutoConfig(i, struct2);
                            }
                            catch (Exception exception3)
                            {
                                Console.WriteLine("OnAutoConfig Exception " + exception3.Message);
                            }
                        }
                    }
                    else
                    {
                        // When the port fails to open, it is closed and false is returned, even
                        // though the file exists.
                        IOAPI.uart_Close(num3);
                        return false;
                    }
                }
                catch (Exception exception2)
                {
                    EventCenter.Raise("Exception to load " + autoConfigPath + file + exception2.Message, "Can not load auto configuration commands ");
                }
                // The port is closed after a normal run and after an exception caught above.
                IOAPI.uart_Close(num3);
            }
            return info.Exists;
        }
        public static List<string> LoadConfigComments(string file)
        {
            string ret = string.Empty;
            List<string> list = new List<string>();
            // When the file is missing, the result is an empty list.
            FileInfo info = new FileInfo(autoConfigPath + file);
            if (info.Exists)
            {
                try
                {
                    INI ini = new INI(autoConfigPath + file, false);
                    // The "0" defaults mean that missing keys still produce lines, for example
                    // "SYSTEM_UNIT = 0" or "COMMENTS = 0".
                    ini.ReadINI("SYSTEM", "UNIT", "0", ref ret);
                    list.Add("SYSTEM_UNIT = " + ret);
                    ini.ReadINI("COMMENTS", "Description", "0", ref ret);
                    list.Add("COMMENTS = " + ret);
                    for (short i = 0; i < Platform.GetSlotCount(); i = (short)(i + 1))
                    {
                        Thread.Sleep(20);
                        AutoConfigStruct struct2 = new AutoConfigStruct();
                        struct2.SlotStatus = -1;
                        ini.ReadINI("Slot" + i.ToString(), "ID", "0", ref ret);
                        // Only slots with an ID are listed, for example "Slot2=8017". A slot whose
                        // ID is "0" or missing adds no line.
                        if (ret != "0")
                        {
                            list.Add("Slot" + i.ToString() + "=" + ret);
                        }
                    }
                }
                catch (Exception exception)
                {
                    EventCenter.Raise(string.Concat(new object[] { "Exception to load ", autoConfigPath, file, exception.Message }), "Can not load auto configuration commands ");
                }
            }
            return list;
        }

        public static void SaveSlotAutoConfigCmd(string file)
        {
            int num = 0;
            if (file == string.Empty)
            {
                file = autoConfigINI;
            }
            try
            {
                INI ini = new INI(autoConfigPath + file, false);
                // Only the first 8 slots are written, and only slots that have commands. Comments
                // go to a separate "SlotN_Comments" section.
                for (int i = 0; i < 8; i++)
                {
                    // Null entries are skipped. If configArr itself was never created, the access
                    // throws a NullReferenceException, which the catch below reports.
                    if (configArr[i] != null)
                    {
                        if (configArr[i].ConfigCmd.Count > 0)
                        {
                            for (int k = 0; k < configArr[i].ConfigDescrName.Count; k++)
                            {
                                // ConfigDescr must hold at least as many entries as
                                // ConfigDescrName, because both are read at the same index k.
                                ini.WriteINI("Slot" + i.ToString() + "_Comments", configArr[i].ConfigDescrName[k], configArr[i].ConfigDescr[k]);
                            }
                            ini.WriteINI("Slot" + i.ToString(), "ID", configArr[i].ConfigID);
                            // TOTAL and the Cnn keys are written as two-digit hex, matching how
                            // LoadAutoConfigCmd reads them.
                            ini.WriteINI("Slot" + i.ToString(), "TOTAL", string.Format("{0:X2}", configArr[i].ConfigCmd.Count));
                            // For example, three commands give TOTAL=03 and the keys C00, C01 and
                            // C02. Beyond 255 commands the hex text grows past two digits.
                            for (int j = 0; j < configArr[i].ConfigCmd.Count; j++)
                            {
                                ini.WriteINI("Slot" + i.ToString(), "C" + string.Format("{0:X2}", j), configArr[i].ConfigCmd[j]);
                            }
                        }
                    }
                }
                ini.Save(autoConfigPath + file);
            }
            catch (Exception exception)
            {
                EventCenter.Raise("Exception to save " + autoConfigPath + file + " " + exception.Message, "SaveSlotAutoConfigCmd failed");
            }
        }

        // Fields
        public static string icoPath = Platform.GetAppPath() + @"\ico\utility.ico";
        /// <summary>
        /// These paths are built once from Platform.GetAppPath() when the class is first used. Most
        /// folder paths end in a backslash so that file names can be appended directly.
        /// </summary>
        private static string searchPath = Platform.GetAppPath() + @"\system\search.ini";
        public static string projectPath = (Platform.GetAppPath() + @"\search\project\");
        public static string searchResultPath = Platform.GetAppPath() + @"\search\";
        /// <summary>
        /// config.ini holds the SYSTEM, PATH, COLOR, LED, FONT and AUTOCONFIG settings that this
        /// class reads and writes.
        /// </summary>
        private static string configPath = Platform.GetAppPath() + @"\system\config.ini";
        public static string modulePath = Platform.GetAppPath() + @"\system\module\";
        private static string dconPath = Platform.GetAppPath() + @"\system\dcon.ini";
        /// <summary>
        /// io.ini is the device list written by SaveSearchIOInfo and read by LoadSearchIOInfo.
        /// </summary>
        private static string searchIOPath = Platform.GetAppPath() + @"\system\io.ini";
        /// <summary>
        /// TLog and DLog write under this folder, and it must exist for any log line to be written.
        /// </summary>
        public static string logPath = Platform.GetAppPath() + @"\log_report\";
        public static string languagePath = Platform.GetAppPath() + @"\language\";
        /// <summary>
        /// This starting value is replaced by Init and LoadSystemPara, and at run time by
        /// SetAutoConfigPath.
        /// </summary>
        public static string autoConfigPath = Platform.GetAppPath() + @"\auto_config\";
        public static string remoteConfigPath = Platform.GetAppPath() + @"\remote_config\";
        public static string imgPath = Platform.GetAppPath() + @"\system\image\";
        public static string modbusPath = Platform.GetAppPath() + @"\cmd_Config\modbus\";
        public static string wirePath = Platform.GetAppPath() + @"\wiring\";
        /// <summary>
        /// When true, LoadModuleINI leaves the contact line out of its missing-file message.
        /// </summary>
        public static bool OEM = false;
        private static StreamWriter tLogW;
        private static string tLogFile = string.Empty;
        private static StreamWriter dLogW;
        private static string dLogFile = string.Empty;
        /// <summary>
        /// This default file name is used by GetSlotAutoConfigCmd and SaveSlotAutoConfigCmd when
        /// they are given an empty name.
        /// </summary>
        private static string autoConfigINI = "autoConfig.ini";
        /// <summary>
        /// langKey holds the keys of the last language file loaded, index-aligned with langVal.
        /// SortUingLang leaves them holding the last file in langList.
        /// </summary>
        public static List<string> langKey = new List<string>();
        public static List<string> langVal = new List<string>();
        /// <summary>
        /// langList holds language names without extension, filled by LoadLangList. AddToLang,
        /// SortUingLang and RefreshLanguageData loop over it.
        /// </summary>
        public static List<string> langList = new List<string>();
        /// <summary>
        /// usingLang is the active language name. It is set from config.ini by UpdateUsingLanguage,
        /// with "0" mapped to English.
        /// </summary>
        public static string usingLang = "English";
        /// <summary>
        /// LoadAutoConfigCmd creates this array, sized to the platform slot count, and
        /// SaveSlotAutoConfigCmd reads its first eight entries.
        /// </summary>
        public static AutoConfigStruct[] configArr;

        // Nested Types
        public class LangPair : IComparable<Document.LangPair>
        {
            private string key;
            private string val;

            // Methods

            public int CompareTo(LangPair comparePart)
            {
                // Returning 1 for a null comparand places null before any pair, as the IComparable
                // convention expects.
                if (comparePart == null)
                {
                    return 1;
                }
                // Pairs are ordered by Key alone, so two pairs with equal keys compare as equal
                // whatever their values. SortUingLang sorts with its own lambda on Key, which
                // gives the same order for non-null pairs.
                return this.Key.CompareTo(comparePart.Key);
            }
            public string Key { get => key; set => key = value; }
            public string Val { get => val; set => val = value; }
        }
    }
}
