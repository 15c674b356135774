/*
 * Holds an INI file in memory as an ordered list of sections, each with an ordered list of
 * key/value pairs, and writes it back out. The constructor parses the file if it exists. ReadINI
 * and WriteINI search sections and keys by exact name, and WriteINI saves the whole file after
 * each change when the instance was built with updateRightAway true. Save rewrites the file from
 * memory alone, so comments, blank lines and continuation line breaks in the source are not kept.
 * Duplicate sections and keys are kept as read, which is why lookups scan every entry.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Text.RegularExpressions;

namespace LANNOTRA
{
    public class Pair
    {
        public string key;
        public string val;

        public Pair()
        {
        }

    }

    /// <summary>
    /// Typed wrapper over CollectionBase for one section's pairs. Indexes are short, and Add
    /// returns the new count.
    /// </summary>
    public class Property: System.Collections.CollectionBase
    {
        public short Add(Pair pI)
        {
            List.Add(pI);
            return (short)List.Count;
        }

        /// <summary>
        /// Returns -1 and changes nothing for an out-of-range index; otherwise it returns the count
        /// after removal.
        /// </summary>
        public short RemoveAt(short index)
        {
            if (index < 0 || index >= Count)
            {
                return -1;
            }
            List.RemoveAt(index);
            return (short)List.Count;
        }

        public Pair this[short index]
        {
            get
            {
                return (Pair)List[index];
            }
            set
            {
                List[index] = value;
            }
        }

    }
    
    /// <summary>
    /// A section name with its pairs; the name can only be set at construction or blanked by Clear.
    /// </summary>
    public class SectionGroup
    {
        private string sectionID;
        public Property pairList;

        public SectionGroup(string id)
        {
            sectionID = id;
            pairList = new Property();
        }

        public void Clear()
        {
            sectionID = string.Empty;;
            pairList.Clear();
        }

        public string Section()
        {
            return sectionID;
        }

        public short PairCount()
        {
            return (short)pairList.Count;
        }

    }


    public class INI : System.Collections.CollectionBase
    {

        /// <summary>
        /// Records whether the file existed at construction. LoadINI does nothing when this is
        /// false, but writes still work and Save creates the file.
        /// </summary>
        private bool m_bExist;
        private string iniFile = string.Empty;
        /// <summary>
        /// When true, every WriteINI call rewrites the file immediately.
        /// </summary>
        private bool updateAtOnce = true;

        public INI(string strFile, bool updateRightAway)
        {
            updateAtOnce = updateRightAway;
            this.iniFile = strFile;
            FileInfo fi = new FileInfo(this.iniFile);
            if (!fi.Exists)
            {
                this.m_bExist = false;
            }
            else
            {
                this.m_bExist = true;
                // A parse error is reported on the console and through EventCenter rather than
                // thrown, so the sections read before the failure stay loaded.
                try
                {
                    LoadINI(this.iniFile);
                }
                catch (Exception e)
                {
                    Console.WriteLine("Exception at LoadINI ini file " + e.Message + "   " + this.iniFile);
                    EventCenter.Raise("Exception at LoadINI ini file " + e.Message, this.iniFile);
                }
            }
        }

        private bool LoadINI(string file)
        {
            string strLine = String.Empty;
            string skey = String.Empty;
            string sval = String.Empty;
            string sval2 = String.Empty;
            // Holds a line read ahead while gathering a continued value, so the outer loop handles
            // it next instead of losing it. The loop condition checks pending so that a look-ahead
            // line read at end of file is still handled.
            string pending = null;
            bool ret = false;
            char[] sp = { '=' };
            Property prop = new Property();
            if (!this.m_bExist)
                return false;
            if (this.iniFile.Length == 0)
                return false;
            
            string s = String.Empty;
            StreamReader sr = new StreamReader(this.iniFile, System.Text.Encoding.Default);
            try
            {
            while (pending != null || !sr.EndOfStream)
            {
                strLine = (pending ?? sr.ReadLine()).Trim();
                pending = null;
                strLine = Regex.Replace(strLine, @"^[ \t]+|[ \t]+$", "");
                // Lines of three characters or fewer are skipped, so a line such as "a=1" is
                // ignored; lines starting with '/', ';' or '*' are skipped too.
                if ((strLine.Length > 3) && (strLine.Substring(0, 1) != "/") && (strLine.Substring(0, 1) != ";") && (strLine.Substring(0, 1) != "*"))
                {
                    // A bracketed line with no '=' starts a new section, which is appended even if
                    // a section with that name already exists.
                    if (Regex.IsMatch(strLine, @"\[[^\]]*\]") && strLine.IndexOf("=") < 0)
                    {
                        // Brackets, spaces and tabs are removed anywhere in the line, so "[ My Sec
                        // ]" becomes "MySec".
                        s = Regex.Replace(strLine, @"\[|\]| |\t", "");
                        SectionGroup group = new SectionGroup(s);
                        Add(group);
                    }
                    else if (strLine.IndexOf("=") >= 0)
                    {
                        // Only the text before the first '=' and the text between the first and
                        // second '=' are used, so "k=a=b" stores the value "a".
                        string[] parts = strLine.Split(sp);
                        skey = Regex.Replace(parts[0], @"^[ \t]+|[ \t]+$", "");
                        sval = Regex.Replace(parts[1], @"^[ \t]+|[ \t]+$", "");

                        // An empty value takes the following lines, concatenated, up to a blank
                        // line, a header, a key line or end of file.
                        if (sval == "")
                        {
                            while (!sr.EndOfStream)
                            {
                                sval2 = sr.ReadLine().Trim();
                                if (sval2.Length <= 0)
                                    break;
                                // A following line that holds '=' or a bracket pair is parked in
                                // pending. Lines starting with comment marks are not filtered
                                // here, so they get appended to the value.
                                if (sval2.IndexOf("=") >= 0 || Regex.IsMatch(sval2, @"\[[^\]]*\]"))
                                {
                                    pending = sval2;
                                    break;
                                }
                                // Pieces are joined with no separator, so "ab" followed by "cd"
                                // gives "abcd".
                                sval += sval2;
                            }
                        }

                        Pair pair = new Pair();
                        pair.key = skey;
                        pair.val = sval;
                        // Pairs go into the most recently opened section. A key line before any
                        // header indexes -1, which throws and ends the load through the
                        // constructor's catch.
                        Property pl = (Property)this[(short)(Count - 1)].pairList;
                        pl.Add(pair);
                    }
                }
            }
            }
            finally
            {
                sr.Close();
            }
            return ret;
        }

        /// <summary>
        /// Every section and pair is scanned without stopping, so with duplicates the last match
        /// wins. With no match, valStr receives defaultStr and the method returns false.
        /// </summary>
        public bool ReadINI(string secStr, string keyStr, string defaultStr, ref string valStr)
        {
            bool ret = false;  //found value?
            for (short i = 0; i < this.Count; i++)
            {
                SectionGroup sg = this[i];
                if (sg.Section() == secStr)
                {
                    Property pairs = sg.pairList;
                    for (short j = 0; j < pairs.Count; j++)
                    {
                        if (pairs[j].key == keyStr)
                        {
                            valStr = pairs[j].val;
                            ret = true;
                        }
                    }
                }
            }

            if (!ret)
                valStr = defaultStr;
            return ret;
        }

        /// <summary>
        /// Replaces the value of every matching key in every section with that name. If the section
        /// exists but lacks the key, the pair is appended to the last section of that name; a
        /// missing section is appended at the end. Returns true only when an existing key was
        /// replaced.
        /// </summary>
        public bool WriteINI(string secStr, string keyStr, string valStr)
        {
            bool found1 = false;  //是否找到key ?
            bool found2 = false;  //是否找到section ?
            short sectionIndex = -1;
            for (short i = 0; i < this.Count; i++)
            {
                SectionGroup sg = this[i];
                if (sg.Section() == secStr)
                {
                    found2 = true;
                    sectionIndex = i;
                    Property pairs = sg.pairList;
                    for (short j = 0; j < pairs.Count; j++)
                    {
                        if (pairs[j].key == keyStr)
                        {
                            Pair pair = new Pair();
                            pair.key = keyStr;
                            pair.val = valStr;
                            this[i].pairList[j] = pair;
                            found1 = true;
                        }
                    }
                }
            }

            if (!found2)
            {
                SectionGroup sg = new SectionGroup(secStr);
                Pair pair = new Pair();
                pair.key = keyStr;
                pair.val = valStr;
                sg.pairList.Add(pair);
                Add(sg);
            }
            else
            {
                if (!found1)
                {
                    Pair pair = new Pair();
                    pair.key = keyStr;
                    pair.val = valStr;
                    this[sectionIndex].pairList.Add(pair);
                }
            }
            // Saves to the constructor's path; when updateAtOnce is false, changes stay in memory
            // until Save is called.
            if (this.updateAtOnce)
                Save(this.iniFile);
            return found1 && found2;
        }

        public bool RemoveSection(string secStr)
        {
            bool ret = false;
            for (short i = 0; i < this.Count; i++)
            {
                SectionGroup sg = this[i];
                if (sg.Section() == secStr)
                {
                    this.RemoveAt(i);
                    // Stepping i back after a removal rechecks the slot the next section shifted
                    // into, so every section with that name is removed. Removal is not saved, even
                    // when updateAtOnce is true.
                    i--;
                    ret = true;
                }
            }
            return ret;
        }

        public short Add(SectionGroup pI)
        {
            List.Add(pI);
            return (short)List.Count;
        }

        public short RemoveAt(short index)
        {
            if (index < 0 || index >= Count)
            {
                return -1;
            }
            List.RemoveAt(index);
            return (short)List.Count;
        }


        public SectionGroup this[short index]
        {
            get
            {
                return (SectionGroup)List[index];
            }
            set
            {
                List[index] = value;
            }
        }


        /// <summary>
        /// A null or empty path falls back to the loaded file's path. The file is overwritten in
        /// the system default encoding, with one header line per section followed by its key=value
        /// lines; the method returns true once writing completes.
        /// </summary>
        public bool Save(String file)
        {
            if (string.IsNullOrEmpty(file))
                file = this.iniFile;
            StreamWriter writer = new StreamWriter(file, false, System.Text.Encoding.Default);

            for(int i=0; i<Count; i++)
            {
                SectionGroup sg = this[(short)i];
                writer.WriteLine( "[" + sg.Section() + "]");

                for (int j = 0; j < sg.pairList.Count; j++)
                {
                    Pair pair = (Pair)sg.pairList[(short)j];
                    writer.WriteLine(pair.key + "=" + pair.val);

                }

            }
            writer.Close();

            return true;
        }

    }
}
