/*
 * Finds the value of a key within one section of INI-style lines already read into memory.
 */
using System;
using System.Collections.Generic;

namespace LANNOTRA
{
    public static class TextUtil
    {
        public static string GetINI(List<string> dataList, string section, string key, string defaultStr)
        {
            bool first = false;
            first = false;
            // section must equal a whole line, such as "[COM1]". After that line, the first line
            // whose text before its first '=' equals key returns the text up to the next '=', so
            // "a=b=c" yields "b". A later line containing "[" ends the search, and defaultStr is
            // returned when nothing matches.
            foreach (string s in dataList)
            {
                if (first)
                {
                    if (s.IndexOf("[") >= 0)
                    {
                        break;
                    }
                    else
                    {
                        string[] temp = s.Split('=');
                        if (temp[0] == key) return temp[1];
                    }
                }
                else
                {
                    if (s == section) first = true;
                }
            }
            return defaultStr;
        }
    }
}
