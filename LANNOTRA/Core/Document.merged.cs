// Document: the members that only Document.2.cs, Document.cs, Document.cs held,
// merged here because those files repeat the rest of the class and stay out of the build.
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Media;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;

namespace LANNOTRA
{
    public static partial class Document
    {
        /// <summary>
        /// Reads the named auto-configuration file under autoConfigPath and opens one serial port
        /// for the whole run. For each slot it parses the stored command lines into an
        /// AutoConfigStruct. It then reads the module name and, when the module's ID matches the
        /// file, sends the commands in order and records each reply and status. Finally it hands
        /// the struct to EventCenter.OnAutoConfig. It returns false for an empty name or a port
        /// that fails to open. Otherwise it returns whether the file exists.
        /// </summary>
        public static bool LoadAutoConfigCmd(string file)
        {
            // Placeholder instance. It is replaced below once the port number for this platform is
            // known.
            ClientPort autoConfigPrt = new ClientPort(1);

            // stat carries the most recent protocol result, whether from the name query or from a
            // command send. total carries the command count of the slot whose ID was last read.
            short stat = 0, total = 0;
            // s is one shared buffer that every ReadINI call below overwrites, so each value has
            // to be used before the next read.
            string s = string.Empty;
            // An empty name stops here, before the port is created and before configArr is
            // reallocated.
            if (file == string.Empty)
                return false;
            // Platform 1 uses port 0 and platforms 2 to 4 use port 1. Any other value falls back
            // to port 0.
            short OS = 0;
            // The chosen number is used twice: to build the ClientPort and as usePort on every CIO
            // built for the slots.
            if (Utility.OSPlatform == 1)
                OS = 0;
            else if (Utility.OSPlatform == 2)
                OS = 1;
            else if (Utility.OSPlatform == 3)
                OS = 1;
            else if (Utility.OSPlatform == 4)
                OS = 1;

            // This is reallocated on every call, so entries from an earlier load are dropped.
            configArr = new AutoConfigStruct[Platform.GetSlotCount()];
            // The file name is appended to autoConfigPath with no separator, so the folder path
            // has to end in a backslash, as the defaults do.
            FileInfo fi = new FileInfo(autoConfigPath + file);
            // When the file is missing, no port is opened and no slot event is raised. The method
            // then returns false through fi.Exists.
            if (fi.Exists)
            {
                // Errors that are not caught further in end the whole run here. These include bad
                // hex, short command lines and empty replies. Slots after the failing one then get
                // no OnAutoConfig call.
                try
                {
                    // The port is built inside the try. If this constructor throws, Close below
                    // runs on the placeholder instance made at the top.
                    autoConfigPrt = new ClientPort(OS);
                    // Open returns 0 on success. Any other result closes the port and returns
                    // false before any slot is read.
                    if (autoConfigPrt.Open(115200, 8, 0, 1) == 0)
                    {
                        // The INI is opened on the same path that was just checked for existence.
                        INI configIni = new INI(autoConfigPath + file, false);

                        // The slot count is asked for again on each pass. Slot k reads the section
                        // named "Slot" plus k in decimal, for example Slot0 or Slot3.
                        for (short k = 0; k < Platform.GetSlotCount(); k++)
                        {//the device will hangup if we do this thing too fast.
                            System.Threading.Thread.Sleep(10);
                            // A new struct for each slot keeps its lists empty at the start. Index
                            // i in ConfigCmd, CmdType, DebugCmd, DebugRec and CmdExecuteStatus
                            // then refers to the same command.
                            AutoConfigStruct configStr = new AutoConfigStruct();
                            // -1 marks "no result yet". If nothing below sets a status, it becomes
                            // SLOTOK before the event is raised.
                            configStr.SlotStatus = -1;
                            // A missing ID key reads back the default "0", which means the file
                            // has no commands for this slot. ConfigID then keeps whatever
                            // AutoConfigStruct starts with, and no per-command lists are filled.
                            configIni.ReadINI("Slot" + k.ToString(), "ID", "0", ref s);
                            if (s != "0")
                            {
                                configStr.ConfigID = s;
                                configIni.ReadINI("Slot" + k.ToString(), "TOTAL", "0", ref s);
                                // TOTAL is hexadecimal here, the form SaveSlotAutoConfigCmd
                                // writes, so "0C" means 12 commands.
                                total = Convert.ToInt16(s, 16);

                                // Command keys are C followed by the index as two-digit uppercase
                                // hex. With TOTAL "0C", for example, the keys read are C00 through
                                // C0B.
                                for (int i = 0; i < total; i++)
                                {
                                    // A missing command key reads "0". That is shorter than five
                                    // characters, so the Substring parsing below throws.
                                    configIni.ReadINI("Slot" + k.ToString(), "C" + String.Format("{0:X2}", i), "0", ref s);
                                    // The raw line is stored first, and chkStr then reads it back
                                    // from ConfigCmd[i], so both always hold the same text.
                                    configStr.ConfigCmd.Add(s);
                                    string chkSumChar = string.Empty;
                                    string okAckChar = string.Empty;
                                    string chkStr = configStr.ConfigCmd[i];

                                    // Each stored line has this shape. The first two characters
                                    // are the hex code of the command's lead character. The last
                                    // three are the hex code of the expected reply lead plus a
                                    // one-letter type. For 2401M21R, 0x24 is '$', 0x21 is '!' and
                                    // the type is R, and the text sent is $0001M. Lines shorter
                                    // than five characters make Substring throw into the outer
                                    // catch, which stops every remaining slot.
                                    chkSumChar = Convert.ToChar(Convert.ToInt16(chkStr.Substring(chkStr.Length - 3, 2), 16)).ToString();
                                    // A bad reply lead only changes the slot status. Parsing goes
                                    // on, so every list still gets its entry for index i.
                                    if (chkSumChar != "!" && chkSumChar != ">")
                                        configStr.SlotStatus = AutoConfig.SLOTCMDFORMATERR;
                                    // The character decoded from the first two hex digits must be
                                    // one of @, #, $, ~ or %. Any other value marks the slot as
                                    // having a format error.
                                    okAckChar = Convert.ToChar(Convert.ToInt16(chkStr.Substring(0, 2), 16)).ToString();
                                    if (okAckChar != "@" && okAckChar != "#" && okAckChar != "$"
                                        && okAckChar != "~" && okAckChar != "%")
                                        configStr.SlotStatus = AutoConfig.SLOTCMDFORMATERR;
                                    // The type letter is the last character of the stored line.
                                    // The send loop checks for R and P to decide which later
                                    // commands to compare or skip.
                                    configStr.CmdType.Add(chkStr.Substring(chkStr.Length - 1, 1));
                                    // "00" goes after the lead character, and the middle of the
                                    // stored line follows unchanged.
                                    string debugCmd = Convert.ToChar(Convert.ToInt16(chkStr.Substring(0, 2), 16)).ToString() + "00" + chkStr.Substring(2, chkStr.Length - 5);
                                    configStr.DebugCmd.Add(debugCmd);
                                    // DebugRec[i] starts as "". It is replaced with the device
                                    // reply only if command i is actually sent.
                                    configStr.DebugRec.Add("");
                                    // This tests the slot status, not this line. Once one line is
                                    // malformed, every later line in the same slot is also marked
                                    // 4.
                                    if (configStr.SlotStatus == AutoConfig.SLOTCMDFORMATERR)
                                    {
                                        // The send loop below does not check CmdExecuteStatus. If
                                        // the IDs match, a command marked this way is still sent,
                                        // and its status is then overwritten by the reply result.
                                        configStr.CmdExecuteStatus.Add(AutoConfig.CMDNOTSUPPORT);//We will not send this command out until command checksum is fixed.
                                    }
                                    else
                                    {
                                        configStr.CmdExecuteStatus.Add(AutoConfig.CMDNOEXECUTE);
                                    }
                                }
                            }

                            // When IsSlot reports false for k, the slot is not queried at all and
                            // its status comes only from the file contents.
                            if (Platform.IsSlot(k))
                            {
                                try
                                {//try to get the module name.
                                    // scanID receives the ID the module reports and is compared
                                    // with the ID read from the file.
                                    string scanID = String.Empty;
                                    // Settings for the name query only. The command phase below
                                    // raises the timeout from 100 to 200 and sets protocol and
                                    // checksum to 0.
                                    CIO io = new CIO(autoConfigPrt);
                                    // useBaudrate holds an index, the same kind of value
                                    // Var.GetBaudIndex produces elsewhere, and not the rate
                                    // itself.
                                    io.useBaudrate = 10;//115200
                                    io.useDataBit = 8;
                                    io.useParity = 0;//NONE
                                    io.useStopBit = 1;
                                    // Network address 0 and a single retry apply to the name
                                    // query, and the command phase keeps them.
                                    io.netAddress = 0;
                                    io.retry = 1;
                                    io.useTimeout = 100;
                                    io.slotLocate = k;
                                    io.usePort = OS;
                                    // The slot is selected before the name query and again before
                                    // every command.
                                    Platform.SDKChangeSlot((byte)k);
                                    // GetModuleName fills io.module on success and returns 0. Any
                                    // other result leaves the slot status as it was, so the slot
                                    // ends as SLOTOK unless a format error was already recorded.
                                    stat = Protocol.GetModuleName(k, ref io);

                                    if (stat == 0)
                                    {
                                        scanID = io.module.ID;
                                        // ScanedID is recorded before the ID comparison, so the
                                        // event carries the scanned ID both for matching and for
                                        // mismatched slots.
                                        configStr.ScanedID = io.module.ID;

                                        // Commands are sent only when the scanned ID equals the
                                        // file's ID. An empty file ID gives SLOTEMPTY, and any
                                        // other mismatch gives SLOTWRONGID with nothing sent.
                                        if (configStr.ConfigID == scanID)
                                        {
                                            // A matching slot with TOTAL 0 sends nothing and
                                            // reaches the event as SLOTOK.
                                            if (total > 0)
                                            {
                                                // waitForChkSum is declared per slot, so a pending
                                                // comparison never carries over from one slot into
                                                // the next.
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
                                                    // rec, sendLen and recLen are new for each command.
                                                    // A command that is not sent, or whose send throws,
                                                    // therefore leaves rec as "".
                                                    string rec = string.Empty;
                                                    short sendLen = 0;
                                                    short recLen = 0;
                                                    // The debug object is named after slot and index,
                                                    // for example "Slot_2_Cmd_5", and is passed to
                                                    // doDCONCmd with the command.
                                                    CmdDebug tmpCmdDebug = new CmdDebug("Slot_" + k.ToString() + "_Cmd_" + i.ToString());
                                                    try
                                                    {
                                                        if (!waitForChkSum)
                                                        {
                                                            Platform.SDKChangeSlot((byte)k);
                                                            // The text sent is DebugCmd[i], built at load time,
                                                            // not the stored ConfigCmd line. The reply is
                                                            // written into rec, and the return value becomes
                                                            // stat for the switch below.
                                                            stat = io.doDCONCmd(tmpCmdDebug, ref sendLen, configStr.DebugCmd[i], ref rec, ref recLen);
                                                        }
                                                    }
                                                    catch (Exception e1)
                                                    {//some device will let communication broken.
                                                        // After the message is printed the loop goes on to
                                                        // the next command, so one failed send does not
                                                        // abort the slot.
                                                        Console.WriteLine("SendCmd Exception " + i.ToString() + "  " + configStr.DebugCmd[i] +
                                                            "  " + waitForChkSum.ToString() + "  " + e1.Message);
                                                    }

                                                    // While waiting, the compared command keeps its
                                                    // initial reply ("") and its initial status.
                                                    if (!waitForChkSum)
                                                    {
                                                        // The reply is stored before the status switch. A
                                                        // later command that is compared instead of sent
                                                        // reads it from DebugRec[i - 1].
                                                        configStr.DebugRec[i] = rec;

                                                        // Codes other than 0, 12, 15 and 17 leave both the
                                                        // command status and the slot status as they were.
                                                        // After a thrown send, rec is "" and stat still
                                                        // holds the previous command's result.
                                                        switch (stat)
                                                        {
                                                            // Each failure code marks only this command, but
                                                            // sets the whole slot to SLOTCMDFAIL. A later
                                                            // success in the same slot does not clear that slot
                                                            // status.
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
                                                            // Code 0 means a reply came back. Its first
                                                            // character then decides between success and
                                                            // failure.
                                                            case 0:
                                                                // rec is "" when the send threw or returned nothing,
                                                                // and Substring(0, 1) then throws. The slot-level
                                                                // catch only takes IOException, so this ends the
                                                                // whole run in the outer catch.
                                                                if (rec.Substring(0, 1) == "?")
                                                                {
                                                                    // A reply beginning with '?' counts as a failed
                                                                    // command even though the exchange itself returned
                                                                    // 0.
                                                                    configStr.CmdExecuteStatus[i] = AutoConfig.CMDFAILED;
                                                                    configStr.SlotStatus = AutoConfig.SLOTCMDFAIL;
                                                                }
                                                                else if (rec.Substring(0, 1) == "!" && rec.Length == 1)
                                                                {
                                                                    // A reply that is exactly "!" with nothing after it
                                                                    // also fails. "!01", for example, falls through to
                                                                    // CMDOK.
                                                                    configStr.SlotStatus = AutoConfig.SLOTCMDFAIL;
                                                                    configStr.CmdExecuteStatus[i] = AutoConfig.CMDFAILED;
                                                                }
                                                                else
                                                                    configStr.CmdExecuteStatus[i] = AutoConfig.CMDOK;
                                                                break;
                                                        }
                                                    }



                                                    // Runs after command i was sent, so it decides the
                                                    // next index. A type R command at i sets
                                                    // waitForChkSum, so command i+1 is not sent.
                                                    // Instead, its text after the first three characters
                                                    // is compared with reply i minus its first
                                                    // character. A match moves i by 4 and the loop adds
                                                    // 1. With R at 3, command 4 is compared and the next
                                                    // command sent is 9. Index 0 never starts this
                                                    // check.
                                                    if (i > 0)
                                                    {
                                                        if (configStr.CmdType[i] == "R" && !waitForChkSum)
                                                        {
                                                            waitForChkSum = true;
                                                        }
                                                        else if (waitForChkSum)
                                                        {//Checksum Enabled
                                                            // Clearing the flag here means the command after the
                                                            // compared one is sent normally, unless the match
                                                            // below skips ahead.
                                                            waitForChkSum = false;
                                                            // DebugCmd always starts with one lead character and
                                                            // "00", so Substring(3) is its stored body. An empty
                                                            // reply at i-1 makes Substring(1) throw into the
                                                            // outer catch.
                                                            string lastReplyBody = configStr.DebugRec[i - 1].Substring(1);
                                                            string cmdBody = configStr.DebugCmd[i].Substring(3);
                                                            // For example, a reply "!0203" gives the body
                                                            // "0203", and a DebugCmd "$000203" also gives
                                                            // "0203", so they match. When they differ, nothing
                                                            // is skipped and the next index is sent as usual.
                                                            if (lastReplyBody == cmdBody)
                                                            {
                                                                // The commands at i+1 through i+4 are neither sent
                                                                // nor compared and keep their initial status. If i+5
                                                                // reaches total, the slot's loop ends.
                                                                i = i + 4;//Move to next command
                                                            }
                                                        }
                                                        else if ((configStr.CmdType[i] == "P") && (!waitForChkSum) && stat == 0)
                                                        {
                                                            //The result is already known, skip the following commands.
                                                            i = i + 2;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        else if (configStr.ConfigID == string.Empty)
                                        {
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
                                    // This catch takes IOException from the name query or from the
                                    // slot change before it. The command sends catch their own
                                    // exceptions, and other exception types go on to the outer
                                    // catch.
                                    configStr.SlotStatus = AutoConfig.SLOTLOSTIO;
                                    Console.WriteLine("Exception ccxxffgg");
                                }
                            }
                            else
                            {
                                // When IsSlot is false, a slot the file expects is reported as
                                // lost and an empty one as OK.
                                if (configStr.ConfigID != string.Empty)
                                    configStr.SlotStatus = AutoConfig.SLOTLOSTIO;
                                else if (configStr.ConfigID == string.Empty)
                                    configStr.SlotStatus = AutoConfig.SLOTOK;
                            }

                            try
                            {
                                // This is a second 10 ms pause, taken before the event, in
                                // addition to the one at the start of each slot.
                                System.Threading.Thread.Sleep(10);
                                // A status still at -1 means no check set one, so the slot is
                                // reported as OK.
                                if (configStr.SlotStatus == -1)
                                    configStr.SlotStatus = AutoConfig.SLOTOK;
                                // Called once per slot whatever the outcome. An exception from a
                                // handler is printed and the loop goes on to the next slot.
                                EventCenter.OnAutoConfig(k, configStr);
                            }
                            catch (Exception Oe)
                            {
                                Console.WriteLine("OnAutoConfig Exception " + Oe.Message);

                            }

                        }
                    }
                    else
                    {
                        autoConfigPrt.Close();
                        return false;
                    }

                }
                catch (Exception e)
                {
                    // After this report the port is still closed below, and the method returns
                    // true because the file exists.
                    EventCenter.Raise("Exception to load " + autoConfigPath + file + e.Message,
                        "Can not load auto configuration commands ");
                }
                // Reached both after the loop and after a caught exception, so the port is closed
                // on both paths.
                autoConfigPrt.Close();
            }

            // Reflects only whether the file exists, not whether any command succeeded. Per-slot
            // results go out through EventCenter.OnAutoConfig.
            return fi.Exists;
        }

        /// <summary>
        /// Log all event to file.
        /// </summary>
        public static void CmdLog(string id, string eventStr)
        {
            // One file per id per hour, named month_day_hour with no year. Example: logs from
            // 14:xx on 3 March go to "<id>_Log_3_3_14.txt".
            string dateStr = System.DateTime.Now.Month.ToString() + "_" + System.DateTime.Now.Day.ToString() + "_" + System.DateTime.Now.Hour.ToString();
            // The file is created on the first write of that hour and appended to after that.
            string logFile = logPath + id + "_Log_" + dateStr + ".txt";

            string etrOut = string.Empty;
            try
            {
                // Each call opens the file, appends one line in the system's default ANSI encoding
                // and closes it again. Unlike TLog and DLog, no time is written in front of the
                // text.
                StreamWriter recEvent = new StreamWriter(logFile, true, Encoding.Default);
                if ((recEvent != null))
                {
                    recEvent.WriteLine(eventStr);
                }
                recEvent.Close();
            }
            catch (System.IO.IOException E)
            {
                // Only IOException is caught. Other failures, such as UnauthorizedAccessException,
                // go on to the caller.
                Console.WriteLine("ei0 {0}", E.Message);
                Console.WriteLine("ei file = {0}", logFile);

                Console.WriteLine("ei msg = {0}", etrOut);
            }
        }

        // Methods
        public static void CheckIOChCnt()
        {
            // Scans the module INI files and writes the names of those whose AI channel count is 1
            // into AI_1.ini in the same folder. Init runs this on every start.
            List<string> allFileNames = new List<string>();
            List<string> fileNames = new List<string>();
            fileNames = FileUtil.FileNameList(modulePath);
            if (fileNames.Count > 0)
            {
                foreach (string fileName in fileNames)
                {
                    // The test looks for ".ini" anywhere in the lowercase name, so a name such as
                    // "x.ini.bak" is read as well.
                    if (fileName.ToLower().IndexOf(".ini") >= 0)
                    {
                        StreamReader reader = new StreamReader(modulePath + fileName, Encoding.Default);
                        while (!reader.EndOfStream)
                        {
                            string line = reader.ReadLine();
                            // Any line containing the text matches, whatever comes before it. The
                            // value is the part after the first '='.
                            if ((line.Length > 0) && (line.IndexOf("AI_CHANNEL_COUNT") >= 0))
                            {
                                // A matching line with no '=' leaves parts with one element, so
                                // parts[1] throws, and nothing in this method catches it.
                                string[] parts = line.Split(new char[] { '=' });
                                // Modules whose AI channel count is exactly 1 are listed in
                                // AI_1.ini. Each file stops at its first matching line.
                                if (Convert.ToInt16(parts[1]) == 1)
                                {
                                    allFileNames.Add(fileName);
                                    break;
                                }
                            }
                        }
                        // break only leaves the line loop, so the reader is closed on both the
                        // matching and the non-matching path.
                        reader.Close();
                    }
                }
                // When no module qualifies, AI_1.ini is not written, so any earlier copy stays as
                // it was.
                if (allFileNames.Count > 0)
                {
                    // The list is rewritten from scratch on each run, one file name per line.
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


        /// <summary>
        /// Passes every key that survives the filter to AddToLang, which registers it in langKey
        /// and in every language file. It then rebuilds the module support lists and always returns
        /// true.
        /// </summary>
        public static bool SaveUILanguage(CIO io, string language, List<string> key, List<string> val, bool needSave)
        {
            string moduleID = io.module.ID;
            string aliases = io.module.Aliases;
            if (aliases == string.Empty)
            {
                aliases = moduleID;
            }
            List<LangPair> list = new List<LangPair>();
            for (int i = 0; i < key.Count; i++)
            {
                // Only keys longer than two characters are added as translatable text. Keys
                // starting with "CH:", a digit, '[', '+' or '-' are skipped, which keeps channel
                // labels and numeric values out of the language files. The same filter is used in
                // SortUingLang.
                if (((key[i].Trim().Length > 2) && (key[i].Substring(0, 3).ToUpper() != "CH:")) && ((!IsNumber(key[i].Substring(0, 1)) && (key[i].Substring(0, 1) != "[")) && ((key[i].Substring(0, 1) != "+") && (key[i].Substring(0, 1) != "-"))))
                {
                    // The key is trimmed here, so surrounding spaces never reach langKey.
                    AddToLang(key[i].Trim());
                }
            }
            // The module INI support lists are regenerated after every call, whether or not any
            // key was new.
            CountModuleLangState();
            return true;
        }



        /// <summary>
        /// Returns true when the trimmed text is already in langKey, in which case nothing is
        /// written. It returns false after adding a new entry.
        /// </summary>
        public static bool AddToLang(string ui_text)
        {
            bool exists = false;
            // The key is trimmed before comparing, so duplicates are ignored. A new key is written
            // to every language file with the text itself as its translation.
            foreach (string knownKey in langKey)
            {
                if (knownKey == ui_text.Trim())
                {
                    exists = true;
                    break;
                }
            }
            if (!exists)
            {
                // The new value is the key itself, so the text shows unchanged until someone
                // translates it.
                langKey.Add(ui_text.Trim());
                langVal.Add(ui_text.Trim());
                foreach (string language in langList)
                {
                    // Each language in langList gets the entry in its own file under languagePath.
                    // The key and value written there are ui_text as passed, not the trimmed form
                    // kept in langKey.
                    WinINI ini = new WinINI(languagePath + language + ".ini");
                    ini.WriteIni("LANGUAGE", ui_text, ui_text);
                }
            }
            return exists;
        }

        /// <summary>
        /// Returns true when text parses as a double, such as "3" or "-1.5". Null, empty text and
        /// words make Parse throw, and the method then returns false.
        /// </summary>
        public static bool IsNumber(string text)
        {
            double value = 0.0;
            try
            {
                // double.Parse uses the current culture, so what counts as a number can depend on
                // the regional settings.
                value = double.Parse(text);
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Rebuilds langList from the files in languagePath. The extension is not checked, so
        /// "English.txt" would also add "English".
        /// </summary>
        public static void LoadLangList()
        {
            // The list is cleared first, so a second call does not add the languages twice.
            langList.Clear();
            List<string> fileNames = FileUtil.FileNameList(languagePath);
            if (fileNames.Count > 0)
            {
                foreach (string fileName in fileNames)
                {
                    // Only names with exactly one dot count as languages. For example,
                    // "English.ini" becomes "English", while "a.b.ini" is ignored.
                    string[] parts = fileName.Split(new char[] { '.' });
                    if (parts.Length == 2)
                    {
                        langList.Add(parts[0]);
                    }
                }
            }

        }

        /// <summary>
        /// Sets usingLang from config.ini and loads that language's file into langKey and langVal.
        /// Without config.ini, usingLang keeps its current value, initially "English", and that
        /// file is loaded.
        /// </summary>
        public static void UpdateUsingLanguage()
        {
            string language = string.Empty;
            INI ini;
            FileInfo info = new FileInfo(configPath);
            if (info.Exists)
            {
                ini = new INI(configPath, true);
                ini.ReadINI("SYSTEM", "language", "0", ref language);
                // "0" is the default when no language is set, and it means English.
                if (language == "0")
                {
                    usingLang = "English";
                }
                else
                {
                    usingLang = language;
                }
            }
            // If the language file does not exist, LoadUsingLanguage returns false without
            // clearing anything, so the previously loaded texts stay in use.
            string fileName = languagePath + usingLang + @".ini";
            LoadUsingLanguage(fileName);
        }


        public static void SortUingLang()
        {
            foreach (string language in langList)
            {
                List<LangPair> pairs = new List<LangPair>();
                string fileName = languagePath + language + @".ini";
                // Each language file is loaded into langKey/langVal, filtered, sorted by key and
                // rewritten as UTF-8. Afterwards the lists hold the last file in langList, not the
                // active language.
                LoadUsingLanguage(fileName);
                // index walks langKey and langVal together. It is increased on every path,
                // including the skips, so langVal[index] always belongs to the current key.
                int index = 0;
                foreach (string key in langKey)
                {
                    LangPair item = new LangPair();
                    item.Key = key.Trim();
                    // Keys of two characters or fewer are dropped from the rewritten file, which
                    // also keeps Substring(0, 3) below from running on a short key.
                    if (item.Key.Trim().Length <= 2)
                    {
                        index++;
                        continue;
                    }
                    // This mirrors the filter in SaveUILanguage, so keys that method would never
                    // add are removed from the files here.
                    if (((item.Key.Substring(0, 3).ToUpper() == "CH:") || IsNumber(item.Key.Substring(0, 1))) || (((item.Key.Substring(0, 1) == "[") || (item.Key.Substring(0, 1) == "+")) || (item.Key.Substring(0, 1) == "-")))
                    {
                        index++;
                        continue;
                    }
                    // The value is trimmed as it is copied, so spaces around translations are
                    // removed when the file is rewritten.
                    item.Val = langVal[index].Trim();
                    pairs.Add(item);
                    index++;
                }
                // The file is rewritten even when no pairs remain; in that case it is left empty,
                // without a [LANGUAGE] header.
                StreamWriter writer = new StreamWriter(fileName, false, Encoding.UTF8);
                if (pairs.Count > 0)
                {
                    writer.WriteLine("[LANGUAGE]");
                    // string.CompareTo compares using the current culture, so the key order can
                    // depend on the regional settings.
                    pairs.Sort((x, y) => { return x.Key.CompareTo(y.Key); });
                }
                foreach (LangPair pair in pairs)
                {
                    writer.WriteLine(pair.Key + "=" + pair.Val);
                }
                // Encoding.UTF8 writes a byte-order mark first. LoadUsingLanguage reads with UTF-8
                // and skips the first line anyway, which here is the [LANGUAGE] header.
                writer.Flush();
                writer.Close();
            }
        }

        /// <summary>
        /// Returns false and changes nothing when the file is missing. Otherwise it replaces
        /// langKey and langVal with the file's entries, updates the Var message texts it
        /// recognises, and returns true.
        /// </summary>
        public static bool LoadUsingLanguage(string localePath)
        {
            FileInfo info = new FileInfo(localePath);
            info = new FileInfo(localePath);
            int lineIndex = 0;
            if (info.Exists)
            {
                StreamReader reader = new StreamReader(localePath, Encoding.UTF8);
                lineIndex = 0;
                // The lists are cleared only once the file is known to exist, so a missing file
                // never leaves the program with no texts.
                langKey.Clear();
                langVal.Clear();
                while (!reader.EndOfStream)
                {
                    string line = reader.ReadLine();
                    // lineIndex skips the first line, which is taken to be the section header. Lines
                    // whose '=' is at position 0 are ignored.
                    if ((lineIndex > 0) && (line.IndexOf('=') > 0))
                    {
                        // Only the text between the first and second '=' is kept as the value, so
                        // a translation that contains '=' is cut short.
                        string[] parts = line.Split(new char[] { '=' });
                        // AddSysLang ignores repeated keys, so when a key appears twice the first
                        // value in the file wins.
                        AddSysLang(parts[0].Trim(), parts[1].Trim());
                        // The Var messages are matched against the untrimmed key. A line such as
                        // "msg_loadError0 = text", with a space before '=', is still added to
                        // langKey but does not update the Var field.
                        if (parts[0] == "msg_CommunicationConfigError")
                        {
                            // A literal "\n" in the file becomes a real newline in these message
                            // texts.
                            Var.msg_CommunicationConfigError = parts[1].Trim().Replace("\\n", "\n");
                        }
                        else if (parts[0] == "msg_ModbusConfigInfo")
                        {
                            // These message keys are also kept in langKey and langVal by
                            // AddSysLang, so GetLangageData can return them too, without the
                            // newline conversion.
                            Var.msg_ModbusConfigInfo = parts[1].Trim().Replace("\\n", "\n");
                        }
                        else if (parts[0] == "msg_CommunicationConfigInfo")
                        {
                            Var.msg_CommunicationConfigInfo = parts[1].Trim().Replace("\\n", "\n");
                        }
                        else if (parts[0] == "msg_RemoteConfigInfo")
                        {
                            Var.msg_RemoteConfigInfo = parts[1].Trim().Replace("\\n", "\n");
                        }
                        else if (parts[0] == "msg_RemoteINIConfigError")
                        {
                            Var.msg_RemoteINIConfigError = parts[1].Trim().Replace("\\n", "\n");
                        }
                        else if (parts[0] == "msg_ZTConfigInfo")
                        {
                            Var.msg_ZTConfigInfo = parts[1].Trim().Replace("\\n", "\n");
                        }
                        else if (parts[0] == "msg_loadError0")
                        {
                            Var.msg_loadError0 = parts[1].Trim().Replace("\\n", "\n");
                        }
                        else if (parts[0] == "msg_loadError1")
                        {
                            Var.msg_loadError1 = parts[1].Trim().Replace("\\n", "\n");
                        }
                        else if (parts[0] == "msg_loadError2")
                        {
                            Var.msg_loadError2 = parts[1].Trim().Replace("\\n", "\n");
                        }
                        else if (parts[0] == "msg_loadError3")
                        {
                            Var.msg_loadError3 = parts[1].Trim().Replace("\\n", "\n");
                        }
                        else if (parts[0] == "msg_loadError4")
                        {
                            Var.msg_loadError4 = parts[1].Trim().Replace("\\n", "\n");
                        }
                        else if (parts[0] == "msg_loadError5")
                        {
                            Var.msg_loadError5 = parts[1].Trim().Replace("\\n", "\n");
                        }
                        else if (parts[0] == "msg_ResponseDelay0")
                        {
                            Var.msg_ResponseDelay0 = parts[1].Trim().Replace("\\n", "\n");
                        }
                        else if (parts[0] == "msg_ResponseDelay1")
                        {
                            Var.msg_ResponseDelay1 = parts[1].Trim().Replace("\\n", "\n");
                        }
                        else if (parts[0] == "msg_LoadConnectIO")
                        {
                            Var.msg_LoadConnectIO = parts[1].Trim().Replace("\\n", "\n");
                        }
                        else if (parts[0] == "msg_LoadOfflineIO")
                        {
                            Var.msg_LoadOfflineIO = parts[1].Trim().Replace("\\n", "\n");
                        }
                        else if (parts[0] == "msg_EnableLogCmd")
                        {
                            Var.msg_EnableLogCmd = parts[1].Trim().Replace("\\n", "\n");
                        }
                    }
                    // The counter advances for every line, including skipped and malformed ones,
                    // so only the very first line of the file is ignored.
                    lineIndex++;
                }
                reader.Close();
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
                bool exists = false;
                foreach (string knownKey in langKey)
                {
                    // Both sides are trimmed for the comparison only. The key is stored exactly as
                    // passed in, and LoadUsingLanguage passes it already trimmed.
                    if (knownKey.Trim() == key.Trim())
                    {
                        exists = true;
                        break;
                    }
                }
                if (!exists)
                {
                    langKey.Add(key);
                    langVal.Add(val);
                }
            }
        }


        /// <summary>
        /// Fills every non-English language file with the keys currently in langKey that the file
        /// lacks. Which keys those are depends on the language file most recently loaded.
        /// </summary>
        public static void RefreshLanguageData()
        {
            foreach (string language in langList)
            {
                // English is skipped because its keys are their own text. Other languages get any
                // missing key filled in with the key itself.
                if (language != "English")
                {
                    WinINI ini = new WinINI(languagePath + language + ".ini");
                    foreach (string key in langKey)
                    {
                        string translation = string.Empty;
                        // A blank default means a key that exists with an empty translation is
                        // treated like a missing one, and the key text is written as its value.
                        translation = ini.GetIni("LANGUAGE", key, "");
                        if (translation == "")
                        {
                            ini.WriteIni("LANGUAGE", key, key);
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Saves the choice to config.ini and reloads the language texts at once. Without
        /// config.ini nothing is saved, and the reload keeps the current usingLang.
        /// </summary>
        public static void ChangeLanguage(string languageName)
        {
            INI ini;
            FileInfo info = new FileInfo(configPath);
            if (info.Exists)
            {
                ini = new INI(configPath, true);
                ini.WriteINI("SYSTEM", "language", languageName);
            }
            UpdateUsingLanguage();
        }


        /// <summary>
        /// Looks up key in langKey and returns the trimmed value at the same index. For example,
        /// with langKey ["Start"] and langVal ["Starten "] it returns "Starten". When nothing
        /// matches it returns the trimmed key.
        /// </summary>
        public static string GetLangageData(string key)
        {
            string text = key.Trim();
            int index = 0;
            try
            {
                foreach (string knownKey in langKey)
                {
                    // This check only writes to the console for one key; it does not change the
                    // lookup.
                    if (key == "AI Alarm")
                    {
                        Console.WriteLine("AI Alarm");
                    }
                    // The comparison uses the untrimmed key, but the fallback returns the trimmed
                    // key when nothing matches.
                    if (knownKey == key)
                    {
                        text = langVal[index].Trim();
                        break;
                    }
                    index++;
                }
            }
            catch (Exception exception)
            {
                // An error here, such as langVal being shorter than langKey, is logged to the
                // LoadUI log for the current hour. The trimmed key is then returned.
                TLog("LoadUI", "Get " + key + " failed  " + exception.Message);
            }
            return text.Trim();
        }


        public static bool AddUITextToIO(string ui_name, string ui_text, CIO io)
        {
            bool exists = false;
            // The name is searched by the trimmed ui_text, and ui_name is never used. uiName and
            // uiValue are kept index-aligned for LoadUIText.
            foreach (string name in io.uiName)
            {
                if (name == ui_text.Trim())
                {
                    exists = true;
                    break;
                }
            }
            if (!exists)
            {
                io.uiName.Add(ui_text.Trim());
                io.uiValue.Add(ui_text.Trim());
            }
            // True means the text was already present and neither list changed.
            return exists;
        }


        /// <summary>
        /// Replaces every uiValue entry with the current language's text for the uiName at the same
        /// index. Names with no translation map to themselves.
        /// </summary>
        public static void LoadUIText(ref CIO io)
        {
            string gLangageData = string.Empty;
            int index = 0;
            foreach (string name in io.uiName)
            {
                // GetLangageData compares untrimmed keys, so the name is trimmed here so that it
                // can match the trimmed keys LoadUsingLanguage stores.
                gLangageData = GetLangageData(name.Trim());
                // Relies on uiValue having at least as many entries as uiName.
                io.uiValue[index] = gLangageData;
                index++;
            }
        }

        /// <summary>
        /// Rewrites every module INI under modulePath so that no LANGUAGE line still carries a
        /// saved marker. Afterwards CountModuleLangState lists every module as not supported.
        /// </summary>
        public static void ResetModuleLangState()
        {
            List<string> fileNames = FileUtil.FileNameList(modulePath);
            if (fileNames.Count > 0)
            {
                foreach (string fileName in fileNames)
                {
                    if (fileName.ToLower().IndexOf(".ini") >= 0)
                    {
                        List<string> lines = new List<string>();
                        StreamReader reader = new StreamReader(modulePath + fileName, Encoding.Default);
                        while (!reader.EndOfStream)
                        {
                            string line = reader.ReadLine();
                            // Empty lines are dropped, so the rewritten file has no blank lines.
                            if (line.Length > 0)
                            {
                                // Every line containing "LANGUAGE" is blanked to "LANGUAGE=",
                                // which clears the saved state CountModuleLangState looks for.
                                if (line.IndexOf("LANGUAGE") >= 0)
                                {
                                    // The whole line is replaced, so a line that only mentions
                                    // LANGUAGE somewhere else in its text is also turned into
                                    // "LANGUAGE=".
                                    line = "LANGUAGE=";
                                }
                                lines.Add(line);
                            }
                        }
                        reader.Close();
                        // A file that has only blank lines is left untouched instead of being
                        // emptied.
                        if (lines.Count > 0)
                        {
                            StreamWriter writer = new StreamWriter(modulePath + fileName, false, Encoding.Default);
                            foreach (string keptLine in lines)
                            {
                                writer.WriteLine(keptLine);
                            }
                            writer.Flush();
                            writer.Close();
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Sorts the module INI files under modulePath into those with a saved language marker and
        /// those without. It then writes the two name lists into the language\modules folder.
        /// </summary>
        public static void CountModuleLangState()
        {
            List<string> unsupportedFiles = new List<string>();
            List<string> supportedFiles = new List<string>();
            List<string> fileNames = FileUtil.FileNameList(modulePath);
            if (fileNames.Count > 0)
            {
                foreach (string fileName in fileNames)
                {
                    if (fileName.ToLower().IndexOf(".ini") >= 0)
                    {
                        bool saved = false;
                        StreamReader reader = new StreamReader(modulePath + fileName, Encoding.Default);
                        while (!reader.EndOfStream)
                        {
                            string line = reader.ReadLine();
                            // Any line containing LANGUAGE counts, and the value is the text after
                            // the first '='. A matching line with no '=' makes parts[1] throw, and
                            // that is not caught here.
                            if ((line.Length > 0) && (line.IndexOf("LANGUAGE") >= 0))
                            {
                                string[] parts = line.Split(new char[] { '=' });
                                // A module counts as supported when any LANGUAGE line has "SAVED"
                                // in its value. The two lists are written as text files under
                                // language\modules.
                                if (parts[1].IndexOf("SAVED") >= 0)
                                {
                                    saved = true;
                                }
                            }
                        }
                        if (!saved)
                        {
                            unsupportedFiles.Add(fileName);
                        }
                        else
                        {
                            supportedFiles.Add(fileName);
                        }
                        // A file stays in exactly one of the two lists, chosen after all its lines
                        // have been read.
                        reader.Close();
                    }
                }
                // A list that comes out empty is not written, so its earlier file stays in place.
                if (unsupportedFiles.Count > 0)
                {
                    // If the language\modules folder does not exist, the StreamWriter constructor
                    // throws DirectoryNotFoundException to the caller.
                    StreamWriter writer = new StreamWriter(languagePath + @"modules\NotSupportINI.txt", false, Encoding.Default);
                    foreach (string unsupportedFile in unsupportedFiles)
                    {
                        writer.WriteLine(unsupportedFile);
                    }
                    writer.Flush();
                    writer.Close();
                }
                if (supportedFiles.Count > 0)
                {
                    StreamWriter writer2 = new StreamWriter(languagePath + @"modules\SupportINI.txt", false, Encoding.Default);
                    foreach (string supportedFile in supportedFiles)
                    {
                        writer2.WriteLine(supportedFile);
                    }
                    writer2.Flush();
                    writer2.Close();
                }
            }
        }

        /// <summary>
        /// Startup sequence. It creates the remote config folder, lists the languages, rebuilds
        /// AI_1.ini and loads the chosen language. It then sets autoConfigPath and finally loads
        /// the system parameters if config.ini exists.
        /// </summary>
        public static void Init()
        {
            bool flag = false;
            // The remote config folder is created first. Language files must be listed before the
            // active language is loaded.
            string path = remoteConfigPath;
            FileUtil.MKDir(remoteConfigPath);
            LoadLangList();
            string str2 = string.Empty;
            // AI_1.ini is rebuilt on every start from whatever module INIs are present.
            CheckIOChCnt();
            INI ini;
            FileInfo info = new FileInfo(configPath);
            UpdateUsingLanguage();
            // GetAutoConfigPath reads the "path" key of the AUTOCONFIG section. That key differs
            // from PATH/autoconfig, which SetAutoConfigPath writes and LoadSystemPara reads.
            autoConfigPath = GetAutoConfigPath();
            // The default "\" or an empty or missing folder falls back to auto_config under the
            // app folder. LoadSystemPara may then override it again.
            if ((autoConfigPath == @"\") || (autoConfigPath == "") || !FileUtil.DirectoryExists(autoConfigPath))
            {
                autoConfigPath = Platform.GetAppPath() + @"\auto_config\";
            }
            // When config.ini exists, its values override the paths set above. Otherwise
            // SaveSearchOption is called, and as shown it only returns true.
            if (info.Exists)
            {
                ini = new INI(configPath, true);
                try
                {
                    LoadSystemPara();
                }
                catch (Exception exception)
                {
                    // A malformed value stops LoadSystemPara part way through. Settings read
                    // before the failure stay applied, and the rest keep their current values.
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


        /// <summary>
        /// Reads modbusPath plus module ID plus ".ini" through Log.ReadAll and adds one ModbusReg
        /// for each group of entries to io.modPool. The pool is not cleared first, so a second call
        /// adds the same registers again.
        /// </summary>
        public static bool LoadModReg(CIO io)
        {
            List<string> ret = new List<string>();
            FileInfo info = new FileInfo(modbusPath + io.module.ID + ".ini");
            if (info.Exists)
            {
                Log log = new Log(modbusPath, io.module.ID + ".ini");
                ret = log.ReadAll(-1, ',', -1, false);
                // The entries come in groups of four: a bracketed command name, then funCode=,
                // then one unused entry, then refAddr=. The count must be a multiple of 4 or ret[i
                // + 3] runs past the end.
                for (int i = 0; i < ret.Count; i += 4)
                {
                    ModbusReg reg = new ModbusReg();
                    // Removes the first and last characters, for example "[ReadAI]" becomes
                    // "ReadAI".
                    reg.cmdName = ret[i].Substring(1, ret[i].Length - 2);
                    string entry = ret[i + 1];
                    string[] parts = entry.Split(new char[] { '=' });
                    // funCode and refAddr must parse as UInt16 values from 0 to 65535. Anything
                    // else throws to the caller, because this method has no catch.
                    reg.funCode = Convert.ToUInt16(parts[1]);
                    entry = ret[i + 3];
                    parts = entry.Split(new char[] { '=' });
                    reg.refAddr = Convert.ToUInt16(parts[1]);
                    reg.hasRecorded = true;
                    io.modPool.Add(reg);
                }
                // hasFile is set whenever the file exists, even if it yields no registers.
                io.modPool.hasFile = true;
                return true;
            }
            return false;
        }


        public static bool SaveModReg(CIO io)
        {
            return false;
        }

        /// <summary>
        /// Sets io.LangSaved from the LANGUAGE key in the section named by the module ID. When the
        /// module file is missing, LangSaved is left as it was and the method still returns true.
        /// </summary>
        public static bool LoadToolINI(ref CIO io)
        {
            try
            {
                INI ini;
                FileInfo info = new FileInfo(modulePath + io.module.ID + ".ini");
                if (info.Exists)
                {
                    string language = string.Empty;
                    ini = new INI(modulePath + io.module.ID + ".ini", false);
                    ini.ReadINI(io.module.ID, "LANGUAGE", "0", ref language);
                    if (language == "SAVED")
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
                // The exception message and module ID are reported as an unsupported module, and
                // false is returned.
                EventCenter.Raise(exception.Message, "Not Supported Module " + io.module.ID);
                return false;
            }
            return true;
        }


        /// <summary>
        /// Loads a module's channel counts, description, form DLL, namespace, class and language
        /// state from its INI. It then allocates the per-channel arrays and patterns on o. It
        /// returns false for short IDs, missing files, a missing DESCRIPTION or any exception.
        /// </summary>
        public static bool LoadModuleINI(string id, ref CIO o)
        {
            try
            {
                // IDs shorter than three characters are rejected quietly, with no event raised.
                if (id.Length < 3)
                    return false;

                INI io;
                string s = String.Empty;
                FileInfo fi = new FileInfo(modulePath + id + ".ini");
                if (o.module.moduleType == 1)
                {//M-7K type of the module
                    // File and section names get a "7" after the first character, so ID "8017"
                    // reads 87017.ini, section [87017].
                    fi = new FileInfo(modulePath + id.Substring(0, 1) + "7" + id.Substring(1) + ".ini");
                    // The changed id is also used for the file opened below and for every section
                    // read, so both follow the rewritten name.
                    id = id.Substring(0, 1) + "7" + id.Substring(1);
                }
                else
                {
                    if (id == "8017H/HS")
                    {
                        // '/' is not allowed in a Windows file name, so this ID's file and section
                        // use '_' instead.
                        id = "8017H_HS";
                    }
                    fi = new FileInfo(modulePath + id + ".ini");
                }
                if (fi.Exists)
                {
                    // Set as soon as the file exists, before the DESCRIPTION check below.
                    o.supportStatus = true;
                    // The file opened is built again from the possibly rewritten id, matching the
                    // FileInfo just checked.
                    io = new INI(modulePath + id + ".ini", false);

                    s = String.Empty;
                    io.ReadINI(id, "DI_CHANNEL_COUNT", "0", ref s);
                    // Counts are Int16, and a missing key reads "0", meaning no channels. A
                    // negative count makes an array creation below throw, and the catch at the end
                    // reports the module as unsupported.
                    o.module.diCh = Convert.ToInt16(s);
                    io.ReadINI(id, "DO_CHANNEL_COUNT", "0", ref s);
                    o.module.doCh = Convert.ToInt16(s);
                    io.ReadINI(id, "AI_CHANNEL_COUNT", "0", ref s);
                    o.module.aiCh = Convert.ToInt16(s);
                    // AIFloat is created even when the count is 0, giving an empty array instead
                    // of null.
                    o.AIFloat = new float[o.module.aiCh];
                    io.ReadINI(id, "AO_CHANNEL_COUNT", "0", ref s);
                    o.module.aoCh = Convert.ToInt16(s);
                    // AOFloat is sized the same way from the AO count, and a count of 0 gives an
                    // empty array.
                    o.AOFloat = new float[o.module.aoCh];
                    io.ReadINI(id, "COUNT_FREQ_CHANNEL_COUNT", "0", ref s);
                    o.module.cfCh = Convert.ToInt16(s);
                    io.ReadINI(id, "PWM_CHANNEL_COUNT", "0", ref s);
                    o.module.pwmCh = Convert.ToInt16(s);
                    io.ReadINI(id, "DESCRIPTION", "0", ref s);
                    // ioDescr is assigned before the check, so an unsupported module keeps the
                    // channel counts and arrays already set above.
                    o.module.ioDescr = s;

                    // "0" is also ReadINI's default, so a missing DESCRIPTION key marks the module
                    // unsupported.
                    if (s == "0")
                    {
                        o.module.ioDescr = "NOT SUPPORTED Module";
                        return false;
                    }


                    //DO Parameters
                    if (o.module.doCh > 0)
                    {
                        // A new DO pattern starts with the output, safe and power-on values all at
                        // 0.
                        o.module.doPattern = new DOPattern();
                        o.module.doPattern.DOValue = 0;
                        o.module.doPattern.SafeValue = 0;
                        o.module.doPattern.PowerOnValue = 0;
                    }

                    //DI Parameters
                    if (o.module.diCh > 0)
                    {
                        // DI patterns are created only for moduleType -1 and 1.
                        if (o.module.moduleType == (short)Var.ModuleType.XN || o.module.moduleType == 1)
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
                        // Each AI channel gets a type code slot, a previous type code slot and its
                        // own pattern object. All are sized by the AI count just read.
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
                        // AO channels get a type code slot and a pattern object each, sized by the
                        // AO count.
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
                        // DI and counter channels share piPattern. When both counts are set, this
                        // later allocation sized by cfCh replaces the DI one.
                        o.module.piPattern = new PIChPattern[o.module.cfCh];
                        for (int i = 0; i < o.module.cfCh; i++)
                        {
                            o.module.piPattern[i] = new PIChPattern();
                        }
                    }

                    //Locating Dll Path
                    if (o.module.remote8K)
                    {
                        // remote8K must already be set on the module before this call, because it
                        // decides which DLL and class keys are read.
                        io.ReadINI(id, "REMOTE8KDLL", "0", ref s);
                    }
                    else
                    {
                        io.ReadINI(id, "FORMDLL", "0", ref s);
                    }
                    // A missing key leaves "0" as the DLL, namespace or class name, because that
                    // is ReadINI's default.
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

                    io.ReadINI(id, "LANGUAGE", "0", ref s);
                    // Only the exact value "SAVED" sets LangSaved. Anything else, including a
                    // missing key, clears it.
                    if (s == "SAVED")
                        o.LangSaved = true;
                    else
                        o.LangSaved = false;
                    return true;

                }
                else
                {
                    String errMSG = "Can not find " + id + ".ini at path" +
                        modulePath + "\n";
                    // OEM builds leave out the contact line.
                    if (OEM == false)
                    {
                        errMSG = errMSG + @"Please mail to service@vendor.example";
                    }
                    // The file is reported as missing and false is returned, with supportStatus
                    // left as it was.
                    EventCenter.Raise(errMSG, "Not Supported Module " + id);
                    return false;
                }
            }
            catch (Exception e)
            {
                // Conversion errors in the counts and negative array sizes end up here and are
                // reported as an unsupported module.
                EventCenter.Raise(e.Message, "Not Supported Module " + id);
                return false;
            }
        }


        /// <summary>
        /// Updates an existing module INI from io and lists id in its MODULE section if it is not
        /// there yet. Returns false and raises an event when the file does not exist.
        /// </summary>
        public static bool SaveModuleINI(string id, CIO io)
        {
            INI ini;
            string ret = string.Empty;
            FileInfo info = new FileInfo(modulePath + id + ".ini");
            if (info.Exists)
            {
                bool listed = false;
                ini = new INI(modulePath + id + ".ini", true);
                // The [MODULE] list is read from and written to this module's own file, modulePath
                // plus id plus ".ini".
                ini.ReadINI("MODULE", "TOTAL", "0", ref ret);
                // TOTAL is decimal here, unlike the hex counts used in the auto-config files.
                int total = Convert.ToInt32(ret);
                // Existing module entries M000, M001 and so on are scanned so the ID is appended
                // only once, with TOTAL increased by one.
                for (int i = 0; i < total; i++)
                {
                    ini.ReadINI("MODULE", "M" + string.Format("{0:000}", i), "0", ref ret);
                    if (ret == id)
                    {
                        listed = true;
                    }
                }
                if (!listed)
                {
                    // With TOTAL 3, for example, the id is written as M003 and TOTAL becomes 4.
                    ini.WriteINI("MODULE", "TOTAL", (total + 1).ToString());
                    ini.WriteINI("MODULE", "M" + string.Format("{0:000}", total), id);
                }
                // The counts are written as decimal text, the form LoadModuleINI reads back with
                // Convert.ToInt16.
                ini.WriteINI(id, "DI_CHANNEL_COUNT", io.module.diCh.ToString());
                ini.WriteINI(id, "DI_CHANNEL_COUNT", io.module.diCh.ToString());
                ini.WriteINI(id, "DO_CHANNEL_COUNT", io.module.doCh.ToString());
                ini.WriteINI(id, "AI_CHANNEL_COUNT", io.module.aiCh.ToString());
                ini.WriteINI(id, "AO_CHANNEL_COUNT", io.module.aoCh.ToString());
                ini.WriteINI(id, "COUNT_FREQ_CHANNEL_COUNT", io.module.cfCh.ToString());
                ini.WriteINI(id, "PWM_CHANNEL_COUNT", io.module.pwmCh.ToString());
                ini.WriteINI(id, "DESCRIPTION", io.module.ioDescr);
                // The DLL and class keys are chosen by remote8K, the same way LoadModuleINI reads
                // them. The LANGUAGE key is not written here, so the saved language state keeps
                // its value.
                ini.WriteINI(id, io.module.remote8K ? "REMOTE8KDLL" : "FORMDLL", io.module.moduleDLL);
                ini.WriteINI(id, "NAMESPACE", io.module.moduleNameSpace);
                ini.WriteINI(id, io.module.remote8K ? "REMOTE8KCLASS" : "CLASS", io.module.moduleClass);
                return true;
            }
            EventCenter.Raise("Can not save " + id + ".ini at path" + modulePath, "Save module ini file failed");
            return false;
        }

        /// <summary>
        /// Returns whether a file exists at the given path. The path is used as given, without
        /// adding any folder.
        /// </summary>
        public static bool FileExist(string file)
        {
            FileInfo info = new FileInfo(file);
            return info.Exists;
        }


        public static string GetAutoConfigPath()
        {
            string path = string.Empty;
            INI ini = new INI(configPath, false);
            // The default "\" means the key is missing, and Init treats that value as unset.
            ini.ReadINI("AUTOCONFIG", "path", "\\", ref path);
            return path;
        }

        public static void DisableWhatsNew()
        {
            INI ini = new INI(configPath, true);
            // LoadSystemPara reads this key into Utility.WhatsNew, which therefore becomes false
            // from then on.
            ini.WriteINI("SYSTEM", "whatsnew", "False");
        }


        /// <summary>
        /// Writes the folder to PATH/autoconfig in config.ini and applies it at once. It always
        /// returns true.
        /// </summary>
        public static bool SetAutoConfigPath(string path)
        {
            INI ini = new INI(configPath, true);
            ini.WriteINI("PATH", "autoconfig", path);
            // The new folder is used by the next load or save. It has to end with a backslash
            // because file names are appended to it directly.
            autoConfigPath = path;
            return true;
        }


        /// <summary>
        /// Saves the remote configuration folder to PATH/remote and applies it to remoteConfigPath
        /// at once. It always returns true.
        /// </summary>
        public static bool SetRemoteConfigPath(string path)
        {
            INI ini = new INI(configPath, true);
            ini.WriteINI("PATH", "remote", path);
            remoteConfigPath = path;
            return true;
        }


        /// <summary>
        /// Saves the project folder to PATH/project and applies it to projectPath at once. It
        /// always returns true.
        /// </summary>
        public static bool SetProjectPath(string path)
        {
            INI ini = new INI(configPath, true);
            ini.WriteINI("PATH", "project", path);
            projectPath = path;
            return true;
        }


        /// <summary>
        /// Reads the debug flags, the three folder paths, the alarm and DI colours, the LED size
        /// and the font settings from config.ini into Utility, Var and the path fields. Empty
        /// values fall back to built-in defaults. Malformed values throw to the caller.
        /// </summary>
        public static bool LoadSystemPara()
        {
            bool flag = false;
            bool flag2 = false;
            string value = string.Empty;
            INI ini = new INI(configPath, false);
            ini.ReadINI("SYSTEM", "debug", "False", ref value);
            // Convert.ToBoolean accepts "True" or "False" in any letter case and throws on any
            // other text.
            Utility.Debug = Convert.ToBoolean(value);
            value = string.Empty;
            ini.ReadINI("SYSTEM", "develop", "False", ref value);
            Utility.Developing = Convert.ToBoolean(value);
            value = string.Empty;
            ini.ReadINI("SYSTEM", "editor", "False", ref value);
            Utility.Editor = Convert.ToBoolean(value);
            value = string.Empty;
            ini.ReadINI("SYSTEM", "whatsnew", "True", ref value);
            Utility.WhatsNew = Convert.ToBoolean(value);
            value = string.Empty;
            ini.ReadINI("PATH", "project", "", ref value);
            // An empty project path falls back to search\project under the app folder, the same
            // value the field starts with.
            if (value == "")
            {
                projectPath = Platform.GetAppPath() + @"\search\project\";
            }
            else
            {
                projectPath = value;
            }
            value = string.Empty;
            ini.ReadINI("PATH", "remote", "", ref value);
            if (value == "")
            {
                remoteConfigPath = Platform.GetAppPath() + @"\remote_config\";
            }
            else
            {
                remoteConfigPath = value;
            }
            value = string.Empty;
            ini.ReadINI("PATH", "autoconfig", "", ref value);
            if (value == "")
            {
                autoConfigPath = Platform.GetAppPath() + @"\auto_config\";
            }
            else
            {
                autoConfigPath = value;
            }
            value = string.Empty;
            ini.ReadINI("COLOR", "red_on", "", ref value);
            if (value == "")
            {
                // With no saved colour, the alarm-on colour is 210,0,0.
                Var.alarmOnColor._R = 210;
                Var.alarmOnColor._G = 0;
                Var.alarmOnColor._B = 0;
            }
            else
            {
                // Colours are stored as "R,G,B" decimal triples, for example "210,0,0".
                string[] alarmOnRgb = value.Split(new char[] { ',' });
                // A value with fewer than three comma-separated parts makes the index throw, and a
                // part outside the Int16 range makes Convert throw.
                Var.alarmOnColor._R = Convert.ToInt16(alarmOnRgb[0]);
                Var.alarmOnColor._G = Convert.ToInt16(alarmOnRgb[1]);
                Var.alarmOnColor._B = Convert.ToInt16(alarmOnRgb[2]);
            }
            value = string.Empty;
            ini.ReadINI("COLOR", "red_off", "", ref value);
            if (value == "")
            {
                // The default off colour, 64,0,0, has a lower red value than the on colour.
                Var.alarmOffColor._R = 0x40;
                Var.alarmOffColor._G = 0;
                Var.alarmOffColor._B = 0;
            }
            else
            {
                string[] alarmOffRgb = value.Split(new char[] { ',' });
                Var.alarmOffColor._R = Convert.ToInt16(alarmOffRgb[0]);
                Var.alarmOffColor._G = Convert.ToInt16(alarmOffRgb[1]);
                Var.alarmOffColor._B = Convert.ToInt16(alarmOffRgb[2]);
            }
            value = string.Empty;
            ini.ReadINI("LED", "led_w", "", ref value);
            if (value == "")
            {
                // LED width and height default to 16 and the LED spacing setting to 0.
                Var.led_w = 0x10;
            }
            else
            {
                Var.led_w = Convert.ToInt16(value);
            }
            value = string.Empty;
            ini.ReadINI("LED", "led_h", "", ref value);
            if (value == "")
            {
                Var.led_h = 0x10;
            }
            else
            {
                Var.led_h = Convert.ToInt16(value);
            }
            value = string.Empty;
            ini.ReadINI("LED", "led_s", "", ref value);
            if (value == "")
            {
                Var.led_s = 0;
            }
            else
            {
                Var.led_s = Convert.ToInt16(value);
            }
            value = string.Empty;
            ini.ReadINI("COLOR", "green_on", "", ref value);
            if (value == "")
            {
                Var.diOnColor._R = 0;
                // With no saved colour, the DI-on colour is 0,190,0 and the DI-off colour is
                // 0,64,0.
                Var.diOnColor._G = 190;
                Var.diOnColor._B = 0;
            }
            else
            {
                string[] diOnRgb = value.Split(new char[] { ',' });
                Var.diOnColor._R = Convert.ToInt16(diOnRgb[0]);
                Var.diOnColor._G = Convert.ToInt16(diOnRgb[1]);
                Var.diOnColor._B = Convert.ToInt16(diOnRgb[2]);
            }
            value = string.Empty;
            ini.ReadINI("COLOR", "green_off", "", ref value);
            if (value == "")
            {
                Var.diOffColor._R = 0;
                Var.diOffColor._G = 0x40;
                Var.diOffColor._B = 0;
            }
            else
            {
                string[] diOffRgb = value.Split(new char[] { ',' });
                Var.diOffColor._R = Convert.ToInt16(diOffRgb[0]);
                Var.diOffColor._G = Convert.ToInt16(diOffRgb[1]);
                Var.diOffColor._B = Convert.ToInt16(diOffRgb[2]);
            }
            value = string.Empty;
            ini.ReadINI("FONT", "size", "", ref value);
            if (value == "")
            {
                Var.fontSize = 10;
            }
            else
            {
                // Only values of 10 or less and 12 or more are clamped. 11 leaves fontSize at its
                // previous value.
                short size = Convert.ToInt16(value);
                if (size <= 10)
                {
                    Var.fontSize = 10;
                }
                if (size >= 12)
                {
                    Var.fontSize = 12;
                }
            }
            value = string.Empty;
            ini.ReadINI("FONT", "type", "", ref value);
            if (value == "")
            {
                // The font type and style default to 0. The style is stored in Var.fontStype.
                Var.fontType = 0;
            }
            else
            {
                Var.fontType = Convert.ToInt16(value);
            }
            value = string.Empty;
            ini.ReadINI("FONT", "style", "", ref value);
            if (value == "")
            {
                Var.fontStype = 0;
            }
            else
            {
                Var.fontStype = Convert.ToInt16(value);
            }
            return true;
        }


        public static bool SaveSearchOption()
        {
            return true;
        }

        /// <summary>
        /// Writes every active client, its devices and their service commands to io.ini in the form
        /// LoadSearchIOInfo reads back, then saves the file. Always returns true.
        /// </summary>
        public static bool SaveSearchIOInfo()
        {
            // OSPlatform above 9 falls outside this table and throws IndexOutOfRangeException.
            string[] hardwareNames = new string[] { "PC", "WINPAC", "XPE", "CE_XPE", null, null, null, null, null, null };
            INI ini = new INI(searchIOPath, false);
            // OSPlatform indexes the name table; values 4 to 9 write null.
            ini.WriteINI("System", "Hardware", hardwareNames[(int)Utility.OSPlatform]);
            ini.WriteINI("System", "Utility", Utility.GetVersion());
            // The date uses the current culture's short format, so its text depends on the
            // regional settings.
            ini.WriteINI("System", "Date", DateTime.Now.ToShortDateString());
            int count = IOAPI.ActivedClientList.Count;
            ini.WriteINI("Driver", "InterfaceCount", count.ToString());
            short num2 = 0;
            for (int i = 0; i < count; i++)
            {
                CIO cio;
                ClientInterface client = IOAPI.ActivedClientList[i];
                int deviceCount = client.Count;
                // Interface sections are named with a two-digit index, for example Interface_00.
                ini.WriteINI("Interface_" + string.Format("{0:00}", i), "DeviceCount", deviceCount.ToString());
                // LoadSearchIOInfo treats InterfaceType 0 as a serial interface and reads the port
                // settings only for that type.
                ini.WriteINI("Interface_" + string.Format("{0:00}", i), "InterfaceType", client.interfaceType.ToString());
                ini.WriteINI("Interface_" + string.Format("{0:00}", i), "Port", client.portIndex.ToString());
                // A network client keeps no serial port, so only a serial one has port settings.
                if (client._IOPort != null)
                {
                    ini.WriteINI("Interface_" + string.Format("{0:00}", i), "Baudrate", client._IOPort.BaudRate.ToString());
                    ini.WriteINI("Interface_" + string.Format("{0:00}", i), "Databit", client._IOPort.DataBits.ToString());
                    // Parity and stop bits are written through ToString. The loader recognises
                    // only the names None, Odd, Even, One and Two.
                    ini.WriteINI("Interface_" + string.Format("{0:00}", i), "Parity", client._IOPort.Parity.ToString());
                    ini.WriteINI("Interface_" + string.Format("{0:00}", i), "Stopbit", client._IOPort.StopBits.ToString());
                }
                for (int j = 0; j < deviceCount; j++)
                {
                    // Section names use a two-digit interface index and a three-digit device
                    // index, for example "Interface_01_Device_003". LoadSearchIOInfo reads the
                    // same names.
                    string deviceSection = "Interface_" + string.Format("{0:00}", i) + "_Device_" + string.Format("{0:000}", j);
                    cio = client[j];
                    if (cio.useProtocol == 0)
                    {
                        // The prefix is kept in the saved name, and LoadSearchIOInfo copies
                        // DeviceName into module.ID unchanged, prefix included.
                        ini.WriteINI(deviceSection, "DeviceName", "I-" + cio.module.ID);
                    }
                    else
                    {
                        ini.WriteINI(deviceSection, "DeviceName", "M-" + cio.module.ID);
                    }
                    ini.WriteINI(deviceSection, "IOType", cio.module.moduleType.ToString());
                    // LoadSearchIOInfo reads exactly ServiceCount service sections, while the loop
                    // below writes cmdList.Count of them.
                    ini.WriteINI(deviceSection, "ServiceCount", cio.module.serviceCnt.ToString());
                    ini.WriteINI(deviceSection, "NetID", cio.netAddress.ToString());
                    ini.WriteINI(deviceSection, "Slot", cio.slotLocate.ToString());
                    ini.WriteINI(deviceSection, "Description", cio.module.ioDescr);
                    ini.WriteINI(deviceSection, "AICh", cio.module.aiCh.ToString());
                    ini.WriteINI(deviceSection, "AOCh", cio.module.aoCh.ToString());
                    ini.WriteINI(deviceSection, "DICh", cio.module.diCh.ToString());
                    ini.WriteINI(deviceSection, "DOCh", cio.module.doCh.ToString());
                    ini.WriteINI(deviceSection, "CFCh", cio.module.cfCh.ToString());
                    ini.WriteINI(deviceSection, "Timeout", cio.useTimeout.ToString());
                    CmdStruct cmdList = cio.module.cmdList;
                    int serviceCount = cmdList.Count;
                    for (int k = 0; k < serviceCount; k++)
                    {
                        // Service sections add a two-digit index, for example
                        // Interface_00_Device_001_Service_02.
                        string serviceSection = deviceSection + "_Service_" + string.Format("{0:00}", k);
                        ServiceCmd cmd = cio.module.cmdList[k];
                        ini.WriteINI(serviceSection, "ServiceType", cmd.serviceType.ToString());
                        ini.WriteINI(serviceSection, "ReadCmd", cmd.readCmd);
                        ini.WriteINI(serviceSection, "ReadRegType", cmd.readRegType.ToString());
                        ini.WriteINI(serviceSection, "ReadRegOffset", cmd.readRegOffset.ToString());
                        ini.WriteINI(serviceSection, "ReadDataSize", cmd.readRegDataSize.ToString());
                        ini.WriteINI(serviceSection, "ReadRegCount", cmd.readRegCount.ToString());
                        // Type codes are stored as two-digit hex and read back with base 16.
                        ini.WriteINI(serviceSection, "ReadTypeCode", string.Format("{0:X2}", cmd.readTypeCode));
                        ini.WriteINI(serviceSection, "WriteCmd", cmd.writeCmd);
                        ini.WriteINI(serviceSection, "WriteRegType", cmd.writeRegType.ToString());
                        ini.WriteINI(serviceSection, "WriteRegOffset", cmd.writeRegOffset.ToString());
                        ini.WriteINI(serviceSection, "WriteDataSize", cmd.writeRegDataSize.ToString());
                        ini.WriteINI(serviceSection, "WriteRegCount", cmd.writeRegCount.ToString());
                        ini.WriteINI(serviceSection, "WriteTypeCode", string.Format("{0:X2}", cmd.writeTypeCode));
                        ini.WriteINI(serviceSection, "UpdateInterval", cmd.updateInterval.ToString());
                    }
                }
            }
            // The file is written out only here, after every section has been set.
            ini.Save(searchIOPath);
            return true;
        }

        public static bool LoadSearchIOInfo()
        {
            string[] strArray = new string[] { "PC", "WINPAC", "XPE", "CE_XPE", null, null, null, null, null, null };
            string ret = string.Empty;
            // Loads only when no client is active. Each serial interface creates its client
            // through uart_Create, any other interface gets a client of its type here, and the
            // i-th active client is expected to match that interface.
            if (IOAPI.ActivedClientList.Count == 0)
            {
                INI ini = new INI(searchIOPath, false);
                IOAPI.ActivedClientList.Clear();
                // When clients are already active the method returns true without reading the
                // file. A count of 0 returns false.
                ini.ReadINI("Driver", "InterfaceCount", "0", ref ret);
                int interfaceCount = Convert.ToInt32(ret);
                if (interfaceCount == 0)
                {
                    return false;
                }
                short num2 = 0;
                for (int i = 0; i < interfaceCount; i++)
                {
                    short num4 = 0;
                    short port = 0;
                    short interfaceType = 0;
                    // 0x1c200 is 115200 baud, matching the Baudrate default.
                    int baudrate = 0x1c200;
                    byte dataBit = 8;
                    byte parity = 0;
                    byte stopBit = 1;
                    ini.ReadINI("Interface_" + string.Format("{0:00}", i), "InterfaceType", "0", ref ret);
                    // Type 0 is read as serial and gets its port settings from the file. Any other
                    // type keeps port 0 and the default serial values.
                    interfaceType = Convert.ToInt16(ret);
                    if (interfaceType == 0)
                    {
                        ini.ReadINI("Interface_" + string.Format("{0:00}", i), "Port", "0", ref ret);
                        port = Convert.ToInt16(ret);
                        ini.ReadINI("Interface_" + string.Format("{0:00}", i), "Baudrate", "115200", ref ret);
                        baudrate = Convert.ToInt32(ret);
                        ini.ReadINI("Interface_" + string.Format("{0:00}", i), "Databit", "8", ref ret);
                        dataBit = Convert.ToByte(ret);
                        ini.ReadINI("Interface_" + string.Format("{0:00}", i), "Parity", "0", ref ret);
                        // Parity and stop bits are stored as enum names, mapped here to 0/1/2 and
                        // 1/2; unknown names fall back to none and one.
                        if (ret == "None")
                        {
                            parity = 0;
                        }
                        else if (ret == "Odd")
                        {
                            parity = 1;
                        }
                        else if (ret == "Even")
                        {
                            parity = 2;
                        }
                        else
                        {
                            parity = 0;
                        }
                        ini.ReadINI("Interface_" + string.Format("{0:00}", i), "Stopbit", "1", ref ret);
                        if (ret == "One")
                        {
                            stopBit = 1;
                        }
                        else if (ret == "Two")
                        {
                            stopBit = 2;
                        }
                        else
                        {
                            stopBit = 1;
                        }
                        // After this call the client is looked up by index i, so uart_Create is
                        // expected to have appended it to ActivedClientList.
                        IOAPI.uart_Create(port, baudrate, dataBit, parity, stopBit);
                    }
                    else
                    {
                        ini.ReadINI("Interface_" + string.Format("{0:00}", i), "IP", "192.168.0.1", ref ret);
                        string ip = ret;
                        // A non-serial client is created with port 0 and no port object.
                        IOAPI.ActivedClientList.Add(new ClientInterface(interfaceType, port, null));
                    }
                    // The client is fetched by position i, so the list must have exactly one entry
                    // per interface, in file order.
                    ClientInterface client = IOAPI.ActivedClientList[i];
                    ini.ReadINI("Interface_" + string.Format("{0:00}", i), "DeviceCount", "0", ref ret);
                    int deviceCount = Convert.ToInt32(ret);
                    for (int j = 0; j < deviceCount; j++)
                    {
                        string deviceSection = "Interface_" + string.Format("{0:00}", i) + "_Device_" + string.Format("{0:000}", j);
                        CIO cio = new CIO();
                        // Every device on an interface takes that interface's port and serial
                        // settings.
                        cio.usePort = port;
                        // The baud rate is turned back into an index, the form useBaudrate holds
                        // elsewhere.
                        cio.useBaudrate = Var.GetBaudIndex(baudrate);
                        cio.useDataBit = dataBit;
                        cio.useParity = parity;
                        cio.useStopBit = stopBit;
                        ini.ReadINI(deviceSection, "DeviceName", "0", ref ret);
                        cio.module.ID = ret;
                        ini.ReadINI(deviceSection, "Description", "0", ref ret);
                        cio.module.ioDescr = ret;
                        ini.ReadINI(deviceSection, "IOType", "0", ref ret);
                        cio.module.moduleType = Convert.ToInt16(ret);
                        ini.ReadINI(deviceSection, "ServiceCount", "0", ref ret);
                        cio.module.serviceCnt = Convert.ToInt16(ret);
                        ini.ReadINI(deviceSection, "NetID", "0", ref ret);
                        cio.netAddress = Convert.ToInt16(ret);
                        ini.ReadINI(deviceSection, "Slot", "0", ref ret);
                        cio.slotLocate = Convert.ToInt16(ret);
                        ini.ReadINI(deviceSection, "AICh", "0", ref ret);
                        cio.module.aiCh = Convert.ToInt16(ret);
                        ini.ReadINI(deviceSection, "AOCh", "0", ref ret);
                        cio.module.aoCh = Convert.ToInt16(ret);
                        ini.ReadINI(deviceSection, "DICh", "0", ref ret);
                        cio.module.diCh = Convert.ToInt16(ret);
                        ini.ReadINI(deviceSection, "DOCh", "0", ref ret);
                        cio.module.doCh = Convert.ToInt16(ret);
                        ini.ReadINI(deviceSection, "CFCh", "0", ref ret);
                        cio.module.cfCh = Convert.ToInt16(ret);
                        ini.ReadINI(deviceSection, "Timeout", "0", ref ret);
                        cio.useTimeout = Convert.ToInt16(ret);
                        // The command list is cleared before the services are added, so it holds
                        // only what the file lists.
                        cio.module.cmdList.Clear();
                        CmdStruct cmdList = cio.module.cmdList;
                        int serviceCnt = cio.module.serviceCnt;
                        for (int k = 0; k < serviceCnt; k++)
                        {
                            string serviceSection = deviceSection + "_Service_" + string.Format("{0:00}", k);
                            ServiceCmd cmd = new ServiceCmd();
                            ini.ReadINI(serviceSection, "ServiceType", "0", ref ret);
                            cmd.serviceType = Convert.ToInt16(ret);
                            ini.ReadINI(serviceSection, "ReadCmd", "0", ref ret);
                            cmd.readCmd = ret;
                            ini.ReadINI(serviceSection, "ReadRegType", "0", ref ret);
                            cmd.readRegType = Convert.ToInt16(ret);
                            ini.ReadINI(serviceSection, "ReadRegOffset", "0", ref ret);
                            cmd.readRegOffset = Convert.ToInt16(ret);
                            ini.ReadINI(serviceSection, "ReadDataSize", "0", ref ret);
                            cmd.readRegDataSize = Convert.ToInt16(ret);
                            ini.ReadINI(serviceSection, "ReadRegCount", "0", ref ret);
                            cmd.readRegCount = Convert.ToInt16(ret);
                            ini.ReadINI(serviceSection, "ReadTypeCode", "0", ref ret);
                            // The type codes are read as base-16 text, matching the two-digit hex
                            // the save method writes.
                            cmd.readTypeCode = Convert.ToInt16(ret, 0x10);
                            ini.ReadINI(serviceSection, "WriteCmd", "0", ref ret);
                            cmd.writeCmd = ret;
                            ini.ReadINI(serviceSection, "WriteRegType", "0", ref ret);
                            cmd.writeRegType = Convert.ToInt16(ret);
                            ini.ReadINI(serviceSection, "WriteRegOffset", "0", ref ret);
                            cmd.writeRegOffset = Convert.ToInt16(ret);
                            ini.ReadINI(serviceSection, "WriteDataSize", "0", ref ret);
                            cmd.writeRegDataSize = Convert.ToInt16(ret);
                            ini.ReadINI(serviceSection, "WriteRegCount", "0", ref ret);
                            cmd.writeRegCount = Convert.ToInt16(ret);
                            ini.ReadINI(serviceSection, "WriteTypeCode", "0", ref ret);
                            cmd.writeTypeCode = Convert.ToInt16(ret, 0x10);
                            ini.ReadINI(serviceSection, "UpdateInterval", "0", ref ret);
                            // UpdateInterval is parsed as an unsigned 32-bit number, so a negative
                            // value throws.
                            cmd.updateInterval = Convert.ToUInt32(ret);
                            cmdList.Add(cmd);
                        }
                        int num13 = 0;
                        string section = deviceSection + "_Config";
                        ini.ReadINI(section, "TOTAL", "0", ref ret);
                        int configTotal = Convert.ToInt32(ret);
                        // Each device is added only after its services are read, so an exception
                        // leaves it out of the client.
                        client.Add(cio);
                    }
                }
            }
            return true;
        }


        public static void TLog(string id, string eventStr)
        {
            // One log file per id and hour, named by month, day and hour. Writes append, and IO
            // errors are only written to the console.
            string stamp = DateTime.Now.Month + "_" + DateTime.Now.Day + "_" + DateTime.Now.Hour;
            string path = logPath + id + @"_Log_" + stamp + ".txt";
            string logLine = string.Empty;
            try
            {
                StreamWriter writer = new StreamWriter(path, true, Encoding.Default);
                if (writer != null)
                {
                    HiPerfTimer timer = new HiPerfTimer();
                    stamp = timer.TimeStamp();
                    logLine = stamp + "-> " + eventStr;
                    // Each line starts with the local long time string, for example "14:05:09->
                    // started", in the culture's format. The timer stamp only goes into logLine,
                    // which the catch prints to the console.
                    writer.WriteLine(DateTime.Now.ToLongTimeString() + "-> " + eventStr);
                }
                writer.Close();
            }
            catch (IOException exception)
            {
                Console.WriteLine("ei0 {0}", exception.Message);
                Console.WriteLine("ei file = {0}", path);
                Console.WriteLine("ei msg = {0}", logLine);
            }
        }

        /// <summary>
        /// Like TLog, but when hasTimeStamp is false every call appends to one file named id plus
        /// ".txt" instead of an hourly file.
        /// </summary>
        public static void DLog(string id, string eventStr, bool hasTimeStamp)
        {
            string stamp = DateTime.Now.Month + "_" + DateTime.Now.Day + "_" + DateTime.Now.Hour;
            string path = string.Empty;
            if (hasTimeStamp)
            {
                // With the time stamp, the file changes each hour, for example
                // "<id>_Log_3_3_14.txt".
                path = logPath + id + @"_Log_" + stamp + ".txt";
            }
            else
            {
                path = logPath + id + ".txt";
            }
            string logLine = string.Empty;
            try
            {
                StreamWriter writer = new StreamWriter(path, true, Encoding.Default);
                if (writer != null)
                {
                    HiPerfTimer timer = new HiPerfTimer();
                    stamp = timer.TimeStamp();
                    logLine = stamp + "-> " + eventStr;
                    // Each line is prefixed with the local long time string. The timer stamp is
                    // kept only for the console message on failure.
                    writer.WriteLine(DateTime.Now.ToLongTimeString() + "-> " + eventStr);
                }
                writer.Close();
            }
            catch (IOException exception)
            {
                Console.WriteLine("ei0 {0}", exception.Message);
                Console.WriteLine("ei file = {0}", path);
                Console.WriteLine("ei msg = {0}", logLine);
            }
        }


        /// <summary>
        /// Fills idList from the [87K] section of module_list.ini and sets cnt. It returns true
        /// whenever the file exists, even if TOTAL is "0", and in that case cnt and idList are left
        /// unchanged.
        /// </summary>
        public static bool LoadModuleList(string[] idList, ref int cnt)
        {
            string ret = string.Empty;
            FileInfo info = new FileInfo(modulePath + "module_list.ini");
            if (info.Exists)
            {
                INI ini = new INI(modulePath + "module_list.ini", false);
                ini.ReadINI("87K", "TOTAL", "0", ref ret);
                if (ret != "0")
                {
                    // TOTAL in module_list.ini is hex, and IDs are keyed ID00, ID01 and so on in
                    // hex. idList must have room for cnt entries.
                    cnt = Convert.ToInt32(ret, 0x10);
                    // With TOTAL "1A", for example, cnt is 26 and the keys read are ID00 through
                    // ID19.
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

        /// <summary>
        /// Returns the command count for one slot and fills ID and configCmd from the file. An
        /// empty file name means autoConfig.ini. It returns 0 and leaves ID unchanged when the file
        /// or the slot's ID is missing.
        /// </summary>
        public static short GetSlotAutoConfigCmd(string file, int slot, ref string ID, string[] configCmd)
        {
            short total = 0;
            string ret = string.Empty;
            if (file == string.Empty)
            {
                file = autoConfigINI;
            }
            FileInfo info = new FileInfo(autoConfigPath + file);
            if (info.Exists)
            {
                AutoConfigStruct slotConfig = new AutoConfigStruct();
                INI ini = new INI(autoConfigPath + file, false);
                ini.ReadINI("Slot" + slot.ToString(), "ID", "0", ref ret);
                if (ret != "0")
                {
                    ID = ret;
                    ini.ReadINI("Slot" + slot.ToString(), "TOTAL", "0", ref ret);
                    // With TOTAL "0A", for example, 10 commands are read, C00 through C09.
                    total = Convert.ToInt16(ret, 0x10);
                    for (int i = 0; i < total; i++)
                    {
                        // TOTAL is parsed as hex here, as in LoadAutoConfigCmd and
                        // SaveSlotAutoConfigCmd. configCmd must hold at least TOTAL entries.
                        ini.ReadINI("Slot" + slot.ToString(), "C" + string.Format("{0:X2}", i), "0", ref ret);
                        configCmd[i] = ret;
                    }
                }
            }
            return total;
        }

        /// <summary>
        /// Builds lines for display: "SYSTEM_UNIT = value", "COMMENTS = value", then "SlotN=ID" for
        /// each slot that has an ID. A missing UNIT or Description shows as "0".
        /// </summary>
        public static List<string> LoadConfigComments(string file)
        {
            string ret = string.Empty;
            List<string> comments = new List<string>();
            FileInfo info = new FileInfo(autoConfigPath + file);
            if (info.Exists)
            {
                try
                {
                    INI ini = new INI(autoConfigPath + file, false);
                    ini.ReadINI("SYSTEM", "UNIT", "0", ref ret);
                    comments.Add("SYSTEM_UNIT = " + ret);
                    ini.ReadINI("COMMENTS", "Description", "0", ref ret);
                    comments.Add("COMMENTS = " + ret);
                    for (short i = 0; i < Platform.GetSlotCount(); i = (short)(i + 1))
                    {
                        // The loop pauses 20 ms per slot, so a run over 8 slots takes at least 160
                        // ms.
                        Thread.Sleep(20);
                        AutoConfigStruct slotConfig = new AutoConfigStruct();
                        slotConfig.SlotStatus = -1;
                        ini.ReadINI("Slot" + i.ToString(), "ID", "0", ref ret);
                        if (ret != "0")
                        {
                            comments.Add("Slot" + i.ToString() + "=" + ret);
                        }
                    }
                }
                catch (Exception exception)
                {
                    // A failure part way through still returns the lines collected before it.
                    EventCenter.Raise(string.Concat(new object[] { "Exception to load ", autoConfigPath, file, exception.Message }), "Can not load auto configuration commands ");
                }
            }
            return comments;
        }


        /// <summary>
        /// Writes the slots held in configArr to the named file under autoConfigPath, or to
        /// autoConfig.ini when the name is empty, then saves it. Any error, including a configArr
        /// that is null or has fewer than 8 entries, is reported through EventCenter.
        /// </summary>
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
                    if (configArr[i] != null)
                    {
                        // Slots with no commands are left out entirely. Their ID, TOTAL and
                        // comments are not written.
                        if (configArr[i].ConfigCmd.Count > 0)
                        {
                            // ConfigDescrName and ConfigDescr are read at the same index, so
                            // ConfigDescr needs at least as many entries.
                            for (int k = 0; k < configArr[i].ConfigDescrName.Count; k++)
                            {
                                ini.WriteINI("Slot" + i.ToString() + "_Comments", configArr[i].ConfigDescrName[k], configArr[i].ConfigDescr[k]);
                            }
                            ini.WriteINI("Slot" + i.ToString(), "ID", configArr[i].ConfigID);
                            // TOTAL and the Cnn keys are written as two-digit hex, matching how
                            // LoadAutoConfigCmd reads them.
                            ini.WriteINI("Slot" + i.ToString(), "TOTAL", string.Format("{0:X2}", configArr[i].ConfigCmd.Count));
                            for (int j = 0; j < configArr[i].ConfigCmd.Count; j++)
                            {
                                // With 10 commands, for example, TOTAL is "0A" and the keys are
                                // C00 through C09.
                                ini.WriteINI("Slot" + i.ToString(), "C" + string.Format("{0:X2}", j), configArr[i].ConfigCmd[j]);
                            }
                        }
                    }
                }
                // The INI was opened without saving, and the file is written out only here.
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
        /// Holds the path to search.ini in the system folder, built from the app folder when the
        /// class first initialises.
        /// </summary>
        private static string searchPath = Platform.GetAppPath() + @"\system\search.ini";

        /// <summary>
        /// LoadSystemPara and SetProjectPath replace this default. It ends with a backslash because
        /// file names are appended to it.
        /// </summary>
        public static string projectPath = (Platform.GetAppPath() + @"\search\project\");

        public static string searchResultPath = Platform.GetAppPath() + @"\search\";

        /// <summary>
        /// config.ini holds the SYSTEM, PATH, COLOR, LED, FONT and AUTOCONFIG sections read and
        /// written above.
        /// </summary>
        private static string configPath = Platform.GetAppPath() + @"\system\config.ini";

        /// <summary>
        /// Holds one INI per module ID, plus AI_1.ini written by CheckIOChCnt.
        /// </summary>
        public static string modulePath = Platform.GetAppPath() + @"\system\module\";

        private static string dconPath = Platform.GetAppPath() + @"\system\dcon.ini";

        /// <summary>
        /// io.ini is written by SaveSearchIOInfo and read back by LoadSearchIOInfo.
        /// </summary>
        private static string searchIOPath = Platform.GetAppPath() + @"\system\io.ini";

        /// <summary>
        /// CmdLog, TLog and DLog all write here, using file names built from the id and, for the
        /// hourly files, the current month, day and hour.
        /// </summary>
        public static string logPath = Platform.GetAppPath() + @"\log_report\";

        /// <summary>
        /// Holds one .ini per language and the modules folder where CountModuleLangState writes its
        /// lists.
        /// </summary>
        public static string languagePath = Platform.GetAppPath() + @"\language\";

        /// <summary>
        /// Init and LoadSystemPara may replace this default, and SetAutoConfigPath can change it at
        /// run time.
        /// </summary>
        public static string autoConfigPath = Platform.GetAppPath() + @"\auto_config\";

        public static string remoteConfigPath = Platform.GetAppPath() + @"\remote_config\";

        public static string imgPath = Platform.GetAppPath() + @"\system\image\";

        public static string modbusPath = Platform.GetAppPath() + @"\cmd_Config\modbus\";

        public static string wirePath = Platform.GetAppPath() + @"\wiring\";

        /// <summary>
        /// When true, the missing-module message leaves out the contact line.
        /// </summary>
        public static bool OEM = false;

        private static StreamWriter tLogW;

        private static string tLogFile = string.Empty;

        private static StreamWriter dLogW;

        private static string dLogFile = string.Empty;

        /// <summary>
        /// The file name used when an auto-config method gets an empty name.
        /// </summary>
        private static string autoConfigINI = "autoConfig.ini";

        /// <summary>
        /// langKey and langVal are index-aligned: the value for langKey[i] is always langVal[i].
        /// They hold the language file loaded most recently.
        /// </summary>
        public static List<string> langKey = new List<string>();

        public static List<string> langVal = new List<string>();

        /// <summary>
        /// Language names taken from the file names in languagePath by LoadLangList.
        /// </summary>
        public static List<string> langList = new List<string>();

        /// <summary>
        /// Name of the active language, which is also its file name under languagePath without
        /// ".ini".
        /// </summary>
        public static string usingLang = "English";

        /// <summary>
        /// Sized to the slot count each time LoadAutoConfigCmd runs with a non-empty file name.
        /// SaveSlotAutoConfigCmd reads its first 8 entries.
        /// </summary>
        public static AutoConfigStruct[] configArr;

        /// <summary>
        /// Holds one key and its translation. SortUingLang collects these to rewrite a language
        /// file in key order.
        /// </summary>
        public class LangPair : IComparable<Document.LangPair>
        {
            private string key;
            private string val;

            // Methods

            public int CompareTo(LangPair comparePart)
            {
                // A null argument sorts before this pair. Otherwise keys are compared with
                // string.CompareTo, which uses the current culture.
                if (comparePart == null)
                {
                    return 1;
                }
                return this.Key.CompareTo(comparePart.Key);
            }
            public string Key { get => key; set => key = value; }
            public string Val { get => val; set => val = value; }
        }

    }
}
