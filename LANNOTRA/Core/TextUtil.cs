/*
 * Looks up a key in INI-style lines held in memory and returns its value from a named section, or
 * a default.
 */
using System;
using System.Collections.Generic;

namespace LANNOTRA
{
    public static class TextUtil
    {
        /// <summary>
        /// section must equal a whole line, brackets included, such as "[MAIN]". The scan stops at
        /// the next line containing '[', and a key matches only if the text before the first '=' is
        /// identical, so "A = 1" does not match key "A".
        /// </summary>
        public static string GetINI(List<string> dataList,string section,string key,string defaultStr)
        {
            bool zoneb = false;       
            zoneb = false;       
            foreach (string ss in dataList)
            {
                if (zoneb)
                {
                    if (ss.IndexOf("[") >= 0)
                        break;

                    string[] ab = ss.Split('=');
                    if (ab[0] == key)
                    {
                        // The value stops at a second '=', so "K=a=b" yields "a".
                        string str = ab[1];
                        return str;
                    }
                }
                else
                {
                    if (ss == section)
                    {
                        zoneb = true;
                    }
                }
            }
            return defaultStr;
        }
    }
}
