/*
 * Reads a settings file of [section] headers and key=value lines into memory, lets callers look up
 * and change values, and writes the file back. INI is a list of SectionGroup objects, and each one
 * holds a Property list of Pair entries in the order they were read. The constructor loads the
 * file once if it exists. ReadINI and WriteINI then find sections and keys by exact,
 * case-sensitive string match. WriteINI changes only the in-memory lists, then rewrites the whole
 * file through Save when the instance was built with immediate update. gPath gives folder and file
 * paths built from the application path.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;


namespace LANNOTRA
{
    // 字典对结构：
    //          [section] -- key = value
    // 内部存储结构为：[section]
    //          list<>.val   链表

    /// <summary>
    /// 字典对：如：key = value
    /// </summary>
    public class Pair
    {
        public string key;
        public string val;
        public Pair()
        {
        }
    }

    /// <summary>
    /// 以非char的数据类型“封装字典对list”以实现以下封装
    /// </summary>
    public class Property : System.Collections.CollectionBase
    {
        /// <summary>
        /// 在ini中，添加一个字典对
        /// </summary>
        /// <param name="pI"></param>
        /// <returns></returns>
        public short Add(Pair pI)
        {
            List.Add(pI);
            // Returns the new count rather than the index of the added pair, so the first Add
            // returns 1.
            return (short)List.Count;
        }
        /// <summary>
        /// 从ini文件链表中删除一项
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public short RemoveAt(short index)
        {
            if (index > Count)
                return -1;
            List.RemoveAt((int)index);
            return (short)List.Count;
        }
        /// <summary>
        /// The index is a short cast to int, so only the first short.MaxValue + 1 entries can be
        /// reached through this indexer.
        /// </summary>
        public Pair this[short index]
        {
            get { return (Pair)List[(int)index]; }
            set { List[(int)index] = value; }
        }
    }

    /// <summary>
    /// 段集
    /// </summary>
    public class SectionGroup
    {
        string sectionID;

        //字典对链表
        public Property pairList;

        /// <summary>
        /// The pair list starts empty and is filled later by LoadINI or WriteINI.
        /// </summary>
        public SectionGroup(string id)
        {
            sectionID = id;
            pairList = new Property();
        }

        public void Clear()
        {
            sectionID = string.Empty;
            pairList.Clear();
        }

        /// <summary>
        /// 返回分区名
        /// </summary>
        /// <returns></returns>
        public string Section()
        {
            return sectionID;
        }

        /// <summary>
        /// 返回键值对的数量
        /// </summary>
        /// <returns></returns>
        public short PairCount()
        {
            return (short)pairList.Count;
        }
    }

    /// <summary>
    /// ini类
    /// </summary>
    public class INI : System.Collections.CollectionBase
    {
        /// <summary>
        /// Records whether the file existed when the object was built; LoadINI reads nothing when
        /// this is false.
        /// </summary>
        private bool m_bExist;
        string iniFile = string.Empty;
        /// <summary>
        /// When true, each WriteINI call rewrites the file at once; when false, changes stay in
        /// memory until Save is called.
        /// </summary>
        private bool updateAtOnce = true;

        /// <summary>
        /// ini文件类的构造函数
        /// </summary>
        /// <param name="strFile"></param>
        /// <param name="updateRightAway">启动时立即更新</param>
        public INI(string strFile, bool updateRightAway)
        {
            updateAtOnce = updateRightAway;
            iniFile = strFile;

            //检查文件是否存在
            FileInfo a = new FileInfo(iniFile);
            // A missing file leaves the collection empty, and a later Save creates the file.
            if (!a.Exists)
            {
                m_bExist = false;
                return;
            }
            m_bExist = true;
            // Load errors go to the console and to EventCenter.Raise and are not rethrown, so
            // sections read before the error stay in the collection.
            try
            {
                LoadINI(iniFile);
            }
            catch (Exception e)
            {
                Console.WriteLine("Exception at LoadINI ini file " + e.Message + "   " + iniFile);
                EventCenter.Raise("Exception at LoadINI ini file " + e.Message, iniFile);
                
            }
        }

        private bool LoadINI(string file)
        {
            string strLine;

            StreamReader objReader;
            string cp;

            string strKey;
            string strVal;

            bool bRC = false;

            string pending = null;

            char[] seperator = { '=' };

            //检查文件是否存在
            if (!m_bExist)
                return false;
            if (iniFile.Length == 0)
                return false;

            strVal = string.Empty;

            // Reads with the system default encoding, the same encoding Save writes with.
            objReader = new StreamReader(iniFile, Encoding.Default);

            // The loop keeps running while a line is pending even at end of stream, so a line read
            // ahead by the continuation loop below is still parsed.
            while (pending != null || objReader.EndOfStream == false)
            {
                //1，读取一行
                //2，是不是段名称，是就存储之
                //3，是不是给变量赋值，是就存储之。
                strLine = (pending ?? objReader.ReadLine()).Trim();
                pending = null;

                //去除注释和空白行
                strLine = Regex.Replace(strLine, @"^[ 	]+|[ 	]+$", string.Empty);
                // Lines of three characters or fewer are dropped, as are lines starting with '/',
                // ';' or '*'; for example "a=1" is ignored but "ab=1" is kept.
                if (strLine.Length > 3 && strLine.Substring(0, 1) != "/" && strLine.Substring(0, 1) != ";" && strLine.Substring(0, 1) != "*")
                {
                    // A header is a line that contains a [..] part and no '='. Every bracket,
                    // space and tab is removed, so "[ my sec ]" becomes the section "mysec".
                    if (Regex.IsMatch(strLine, @"\[[^\]]*\]") && strLine.IndexOf("=") < 0)
                    {

                        //段落名称
                        cp = Regex.Replace(strLine, @"\[|\]| |	", string.Empty);

                        // A repeated header adds a second SectionGroup with the same name instead
                        // of merging into the first.
                        Add(new SectionGroup(cp));

                    }
                    else if (strLine.IndexOf("=") >= 0)
                    {
                        // items[0] becomes the key and items[1] the value.
                        string[] items = strLine.Split(seperator);
                        {
                            Pair pR = new Pair();
                            strKey = Regex.Replace(items[0], @"^[ 	]+|[ 	]+$", string.Empty);
                            strVal = Regex.Replace(items[1], @"^[ 	]+|[ 	]+$", string.Empty);
                            // An empty value after '=' pulls in the following non-empty lines,
                            // concatenated with no separator, until a blank line, a header, a key
                            // line or end of file; those lines are not checked for comments.
                            if (strVal == "")
                            {
                                while (objReader.EndOfStream == false)
                                {
                                    cp = objReader.ReadLine().Trim();
                                    if (cp.Length <= 0)
                                        break;
                                    // A line with '=' or a bracketed part is not continuation
                                    // text.
                                    if (cp.IndexOf("=") >= 0 || Regex.IsMatch(cp, @"\[[^\]]*\]"))
                                    {
                                        // That line is kept in pending so the outer loop parses it
                                        // as a key or header on its next pass.
                                        pending = cp;
                                        break;
                                    }
                                    strVal += cp;
                                }
                            }


                            pR.key = strKey;
                            pR.val = strVal;
                            // Each pair goes into the most recently added section; a key=value
                            // line before any [section] header is skipped.
                            if (Count == 0)
                                continue;
                            // The last SectionGroup in the list is the section whose header was
                            // read most recently.
                            Property p = this[(short)(Count - 1)].pairList;

                            p.Add(pR);


                        }
                    }
                }
            }
            objReader.Close();
            return bRC;
        }

        /// <summary>
        /// 读取ini文件，通过指定section/key的方式返回val
        /// </summary>
        /// <param name="secStr"></param>
        /// <param name="keyStr"></param>
        /// <param name="defaultStr"></param>
        /// <param name="valStr"></param>
        /// <returns></returns>
        public bool ReadINI(string secStr, string keyStr, string defaultStr, ref string valStr)
        {
            bool keyFound = false;
            // The scan does not stop at the first match, so when a section or key appears more
            // than once, the last match is the value returned.
            for (short i = 0; i < Count; i++)
            {
                SectionGroup p = this[i];
                if (p.Section() == secStr)
                {
                    Property pr = p.pairList;
                    for (short j = 0; j < pr.Count; j++)
                    {
                        if (pr[j].key == keyStr)
                        {
                            valStr = pr[j].val;
                            keyFound = true;
                        }
                    }
                }
            }
            // The default is used only when no section and key matched; valStr is otherwise left
            // as found.
            if (!keyFound) valStr = defaultStr;

            return keyFound;
        }

        /// <summary>
        /// 写入1～个ini属性
        /// </summary>
        /// <param name="secStr"></param>
        /// <param name="keyStr"></param>
        /// <param name="valStr"></param>
        /// <returns></returns>
        public bool WriteINI(string secStr, string keyStr, string valStr)
        {
            bool keyFound = false;

            //此分区是否补存在
            bool secFound = false;

            short secIndex = -1;


            //写入新属性 = 获取列表->找到刷->不存在->直接写
            //                                           ->存在->修改
            for (short i = 0; i < Count; i++)
            {
                SectionGroup p = this[i];
                if (p.Section() == secStr)
                {
                    secFound = true;
                    // secIndex ends on the last section with this name, so a new key is appended
                    // to that one.
                    secIndex = i;

                    Property pr = p.pairList;
                    for (short j = 0; j < pr.Count; j++)
                    {
                        if (pr[j].key == keyStr)
                        {
                            //存储修改操作
                            Pair p1 = new Pair();
                            p1.key = keyStr;
                            p1.val = valStr;
                            // A matching pair is replaced by a new Pair object in every section
                            // with this name, not edited in place.
                            this[i].pairList[j] = p1;

                            keyFound = true;
                        }
                    }
                }
            }
            // An unknown section is appended at the end of the list, holding just this pair.
            if (secFound == false)
            {
                SectionGroup sg = new SectionGroup(secStr);
                Pair pS = new Pair();

                pS.key = keyStr;
                pS.val = valStr;

                sg.pairList.Add(pS);
                Add(sg);
            }
            else
            {
                if (keyFound == false)
                {
                    //写新建
                    Pair pS = new Pair();
                    pS.key = keyStr;
                    pS.val = valStr;

                    this[secIndex].pairList.Add(pS);
                }
            }

            //判断是否立即执行更新
            if (updateAtOnce) Save(iniFile);

            // Returns true only when the key already existed and was updated; adding a new key or
            // a new section returns false.
            return (keyFound & secFound);
        }

        /// <summary>
        /// 删除一个段落名称
        /// </summary>
        /// <param name="secStr"></param>
        /// <returns></returns>
        public bool RemoveSection(string secStr)
        {
            bool removeFailed = false;

            for (short i = 0; i < Count; i++)
            {
                if (this[i].Section() == secStr)
                {
                    // Later sections move down one index when a section is removed.
                    RemoveAt(i);
                    removeFailed = true;
                }
            }
            // True means at least one section with this name was removed.
            return removeFailed;
        }
        /// <summary>
        /// 在【ini实例】中，添加一个段落
        /// </summary>
        /// <param name="pI"></param>
        /// <returns></returns>
        public short Add(SectionGroup pI)
        {
            List.Add(pI);
            // Returns the new section count, not the index of the added section.
            return (short)List.Count;
        }
        /// <summary>
        /// 从ini文件链表中删除一项
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public short RemoveAt(short index)
        {
            if (index > Count)
                return -1;
            List.RemoveAt((int)index);
            return (short)List.Count;
        }
        public SectionGroup this[short index]
        {
            get { return (SectionGroup)List[(int)index]; }
            set { List[(int)index] = value; }
        }

        /// <summary>
        /// 存储ini文件
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        public bool Save(string file)
        {
            //清空原始数据
            if (string.IsNullOrEmpty(file)) file = iniFile;

            // Passing false overwrites the file. It is rebuilt entirely from memory, so comments,
            // blank lines and lines skipped on load are not written back.
            StreamWriter objWrite = new StreamWriter(file, false, Encoding.Default);
            for (short i = 0; i < Count; i++)
            {
                SectionGroup sg = this[i];
                // Each section is written as its header followed by its pairs as key=value with no
                // spaces, in list order.
                objWrite.WriteLine("[" + sg.Section() + "]");
                for (short j = 0; j < sg.pairList.Count; j++)
                {
                    Pair p = sg.pairList[j];
                    objWrite.WriteLine(p.key + "=" + p.val);
                }
            }
            objWrite.Close();
            return true;
        }
    }

    /// <summary>
    /// 提供路径的模块
    /// </summary>
    public static class gPath
    {
        public static void Init()
        {

        }


        /// <summary>
        /// Static field initializers run in text order, so rootPath must stay above the fields that
        /// are built from it.
        /// </summary>
        public static string rootPath = Platform.GetAppPath();

        /// <summary>
        /// Paths are joined with backslashes; searchMapPath and systemPath end with a separator,
        /// while searchOptionPath names a file.
        /// </summary>
        public static string searchMapPath = rootPath + "\\search\\";
        public static string searchOptionPath = rootPath + @"\system\search.xml";

        public static string systemPath = rootPath + @"\system\";
    }


}
