// INI: the members that only ClientPort.3.cs held,
// merged here because those files repeat the rest of the class and stay out of the build.
using System;
using System.Collections.Generic;
using System.Threading;
using System.Net;
using System.Net.Sockets;
using System.IO;

namespace LANNOTRA
{
    public partial class INI : System.Collections.CollectionBase
    {
        /// <summary>
        /// Path given to the constructor; LoadINI reads it, and Save falls back to it when called
        /// with a null or empty name, as WriteINI does.
        /// </summary>
        private string iniFile = string.Empty;

        /// <summary>
        /// Set once by the constructor from whether the file existed; LoadINI returns false without
        /// reading when it is false.
        /// </summary>
        private bool m_bExist = false;

        /// <summary>
        /// When true, every WriteINI call rewrites the whole file through Save; when false, changes
        /// stay in memory until Save is called.
        /// </summary>
        private bool updateAtOnce = true;


        /// <summary>
        /// A missing file leaves the collection empty, so later WriteINI calls start a new file. A
        /// load failure is caught, written to the console and raised through EventCenter, and any
        /// sections read before the failure stay in the collection.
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
        /// Lines are trimmed first. Lines of three characters or fewer, and lines starting with
        /// '/', ';' or '*', are skipped. Every header adds a new SectionGroup, even when the name
        /// repeats, and every key line is appended to the last section.
        /// </summary>
        private bool LoadINI(string file) //Initialize STR:
        {
            string lineTxt = string.Empty;
            string secStr = string.Empty;
            string keyStr = string.Empty;
            string valtStr = string.Empty;
            string tempStr = string.Empty;
            // Holds a line that the continuation loop read ahead and did not use, so the outer
            // loop processes it next instead of dropping it. The loop condition tests it as well,
            // so a look-ahead line read at end of file is still handled.
            string pending = null;
            bool hasLoad = false;
            char[] sp = new char[] { '=' };
            int state = -1;    // must >= 0
            int keyCount = -1; // number of section group have.
            Property curList = new Property();
            if (!m_bExist)
                return false;
            if (iniFile.Length == 0)
                return false;
            tempStr = string.Empty;
            System.IO.StreamReader reader = new System.IO.StreamReader(iniFile, System.Text.Encoding.Default);
            try {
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
                        // Removes every bracket, space and tab, so "[Main Set]" becomes the
                        // section name "MainSet".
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
                            // Splits on every '=', but only the first two parts are used, so
                            // "a=b=c" yields key "a" and value "b".
                            string[] tmpStrArr = lineTxt.Split(sp);
                            keyStr = System.Text.RegularExpressions.Regex.Replace(tmpStrArr[0], @"^[ \t]+|[ \t]+$", "");
                            valtStr = System.Text.RegularExpressions.Regex.Replace(tmpStrArr[1], @"^[ \t]+|[ \t]+$", "");
                            // Continuation lines are only trimmed and are not checked for comment
                            // characters. For example, "Text=" followed by "abc", "def" and a
                            // blank line gives "abcdef". The blank line that ends the value is
                            // consumed, and a header or key line that ends it is kept in pending.
                            if (valtStr == "") {
                                // An empty value continues onto the next lines, joined with no
                                // separator, until a blank line, a header, a key line or end of
                                // file.
                                while (!reader.EndOfStream) {
                                    tempStr = reader.ReadLine().Trim();
                                    if (tempStr.IndexOf("=") >= 0 || System.Text.RegularExpressions.Regex.IsMatch(tempStr, @"\[[^\]]*\]")) {
                                        pending = tempStr;
                                        break;
                                    }
                                    if (tempStr.Length > 0)
                                        valtStr += tempStr;
                                    else {
                                        break;
                                    }
                                }
                            }
                            Pair newPair = new Pair();
                            newPair.key = keyStr;
                            newPair.val = valtStr;
                            // The pair goes into the last section added. A key line before any
                            // section is skipped.
                            if (Count == 0)
                                continue;
                            // Keys are appended without a duplicate check, so a key repeated
                            // within a section is stored twice.
                            Property keyList = this[(short)(Count - 1)].pairList;
                            keyList.Add(newPair);
                            state = 3;
                        }
                    }
                }
            }
            } finally {
                reader.Close();
            }
            return hasLoad;
        }

        /// <summary>
        /// Scans every section and pair without stopping early, so when names repeat, the last
        /// matching pair in the last matching section wins. When nothing matches, valStr gets
        /// defaultStr and the result is false.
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
        /// Replaces the value of every pair matching keyStr in every section named secStr. If no
        /// section matches, a new section holding the pair is appended at the end. If a section
        /// matches but the key does not, the pair goes into the last matching section, because
        /// w_SecIndex is overwritten on each match.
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
            // True only when an existing key was replaced; adding a new key or a new section
            // returns false even though the write took place.
            return result && w_bSection;
        }

        /// <summary>
        /// Returns true when a section named secStr was removed. It does not look at updateAtOnce,
        /// so the file changes only on a later Save or saving WriteINI.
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
        /// Returns the new count, not the index of the added section; the index is that value minus
        /// one.
        /// </summary>
        public short Add(SectionGroup pI)
        {
            List.Add(pI);
            return (short)List.Count;
        }

        /// <summary>
        /// Returns -1 when index is greater than the count; otherwise it returns the count after
        /// removal.
        /// </summary>
        public short RemoveAt(short index)
        {
            if (index > List.Count)
                return -1;
            List.RemoveAt(index);
            return (short)List.Count;
        }

        /// <summary>
        /// Indexed by short to match the loops above, so only the first 32767 sections are
        /// reachable.
        /// </summary>
        public SectionGroup this[short index]
        {
            get { return ((SectionGroup)List[index]); }
            set { List[index] = value; }
        }

        /// <summary>
        /// Overwrites the file in the same encoding LoadINI reads, writing each section as "[name]"
        /// followed by its "key=val" lines. Comments, blank lines and skipped lines from the loaded
        /// file are not written back, and a value joined from continuation lines comes out on one
        /// line.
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

    }
}
