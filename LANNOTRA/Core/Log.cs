using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace LANNOTRA
{
    /// <summary>
    /// A text file in a folder: read whole as a list of entries, or overwritten from a list of
    /// lines (the module tables, the supported module lists and the offline command logs).
    /// </summary>
    public class Log
    {
        private string filePath;

        public Log(string path, string file)
        {
            filePath = Path.Combine(path, file);
        }

        /// <summary>
        /// The file's lines, each split at separator into trimmed entries, in file order. At most
        /// maxLines lines are read; -1 reads all. An empty entry is kept only when keepEmpty is set.
        /// </summary>
        public List<string> ReadAll(int maxLines, char separator, int startLine = -1, bool keepEmpty = false)
        {
            List<string> entries = new List<string>();
            if (!File.Exists(filePath))
            {
                return entries;
            }
            string[] lines = File.ReadAllLines(filePath, Encoding.Default);
            int first = Math.Max(0, startLine);
            for (int i = first; i < lines.Length && (maxLines < 0 || i - first < maxLines); i++)
            {
                foreach (string entry in lines[i].Split(separator))
                {
                    if (keepEmpty || entry.Trim() != string.Empty)
                    {
                        entries.Add(entry.Trim());
                    }
                }
            }
            return entries;
        }

        /// <summary>Empties the file and writes header as its first line when it is not empty.</summary>
        public void OpenOverwrite(string header)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(filePath)));
            File.WriteAllText(filePath, header == string.Empty ? string.Empty : header + Environment.NewLine, Encoding.Default);
        }

        /// <summary>Appends the lines after what OpenOverwrite wrote.</summary>
        public void Overwrite(List<string> lines)
        {
            File.AppendAllLines(filePath, lines, Encoding.Default);
        }
    }

    /// <summary>An INI file read and written a key at a time, saved on each write.</summary>
    public class WinINI
    {
        private INI ini;

        public WinINI(string file)
        {
            ini = new INI(file, true);
        }

        public string GetIni(string section, string key, string defaultValue)
        {
            string value = string.Empty;
            ini.ReadINI(section, key, defaultValue, ref value);
            return value;
        }

        public void WriteIni(string section, string key, string value)
        {
            ini.WriteINI(section, key, value);
        }
    }
}
