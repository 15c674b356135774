/*
 * Provides static helpers for backslash-separated paths and the file system: converting between
 * relative and absolute paths, checking and creating directories, listing files and
 * subdirectories, deleting files, and collecting dates from file names. Every listing method
 * checks DirectoryExists first and returns an empty list when the directory is missing.
 * GetDateList chains FileNameList, date parsing of the underscore-separated parts of each name,
 * the private SortDate, and string formatting.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

namespace LANNOTRA
{
    public static class FileUtil
    {
        /// <summary>
        /// Resolves relativePath against the directory absoluteTo. The outer loop only skips
        /// leading ".." segments, so i ends up as their count. That many trailing segments of
        /// absoluteTo are dropped, and the rest of relativePath is appended. Example: "..\b\c.txt"
        /// against "C:\x\y" gives i=1 and end=2, so the result is "C:\x\b\c.txt". If every segment
        /// is "..", the loop never breaks and the result is "".
        /// </summary>
        public static string AbolutePath(string relativePath, string absoluteTo)
        {
            string[] absoluteDirs = relativePath.Split('\\');
            string[] relativeDirs = absoluteTo.Split('\\');
            string path="";
            for (int i = 0; i < absoluteDirs.Length; i++)
            {
                if (absoluteDirs[i].CompareTo("..") != 0)
                {
                    // If there are more ".." segments than base segments, end is negative and no
                    // base segments are kept.
                    int end = relativeDirs.Length - i;
                    for (int j = 0; j < end; j++)
                    {
                        path = path+relativeDirs[j] + "\\";
                    }
                    // Continues with the same i, so any later ".." segments are copied literally
                    // rather than resolved.
                    for (; i < absoluteDirs.Length; i++)
                    {
                        path = path + absoluteDirs[i] + "\\";
                    }
                    // Removes the trailing backslash added by the last append.
                    path = path.Substring(0, path.Length - 1);
                    break;
                }
            }
            return path;
        }
        /// <summary>
        /// Walks the segments of both paths up to the first mismatch, compared exactly and
        /// case-sensitively. It then climbs out of what remains of absolutePath and descends into
        /// what remains of relativeTo. Example: from "C:\a\b" to "C:\a\c\d.txt", lastCommonRoot=1,
        /// which gives "..\c\d.txt".
        /// </summary>
        public static string RelativePath(string absolutePath, string relativeTo)
        {          
            string[] absoluteDirectories = absolutePath.Split('\\');
            string[] relativeDirectories = relativeTo.Split('\\');
            
            //Get the shortest of the two paths
            int len = absoluteDirectories.Length < relativeDirectories.Length ? absoluteDirectories.Length : relativeDirectories.Length;

            //Use to determine where in the loop we exited
            int lastCommonRoot = -1;
            int index;

            //Find common root
            for (index = 0; index < len; index++)
            {
                if (absoluteDirectories[index] == relativeDirectories[index])
                {
                    lastCommonRoot = index;
                    continue;
                }
                break;
            }
            //If we didn't find a common prefix then throw

            if (lastCommonRoot == -1)
            {
                // Reached when even the first segments differ, for example paths on different
                // drives.
                throw new ArgumentException("Paths do not have a common base");                
            }

            //Build up the relative path
            StringBuilder relativePath = new StringBuilder();

            //Add on the ..
            for (index = lastCommonRoot + 1; index < absoluteDirectories.Length; index++)
            {
                // Empty segments add no "..", so a trailing backslash on absolutePath does not
                // cause an extra level.
                if (absoluteDirectories[index].Length > 0) relativePath.Append("..\\");
            }


            //Add on the folders
            for (index = lastCommonRoot + 1; index < relativeDirectories.Length - 1; index++)
            {
                relativePath.Append(relativeDirectories[index] + "\\");
            }
            // The last segment of relativeTo is appended without a separator, so a file name ends
            // the result cleanly.
            relativePath.Append(relativeDirectories[relativeDirectories.Length - 1]);

            return relativePath.ToString();
        }
        /// <summary>
        /// 取系統的根目錄
        /// </summary>
        public static string GetRootDir()
        {
            // Takes only the first character of the working directory, which is the bare drive
            // letter (no colon) when the path starts with one.
            return Directory.GetCurrentDirectory().Substring(0, 1);
        }
        public static string GetAppPath()
        {
            // Appends a backslash so callers can concatenate a file name directly.
            return Platform.GetAppPath() + "\\";
        }
        public static bool IsFileExist(string filePathWithName)
        {
            // FileInfo.Exists is false for a directory, so this only detects files.
            FileInfo fi = new FileInfo(filePathWithName);
            return fi.Exists;
        }
        public static bool DirectoryExists(string DirectoryPath)
        {
            try
            {
                return Directory.Exists(DirectoryPath);
            }
            catch (Exception ex) { throw ex; }

        }
        /// <summary>
        /// 用於檢查DirectoryPath值是否存在，如果不存在則進行創建
        /// </summary> 
        public static void MKDir(string DirectoryPath)
        {
            if (!DirectoryExists(DirectoryPath))
            {
                // CreateDirectory also creates any missing parent directories.
                Directory.CreateDirectory(DirectoryPath); //創建該文件夾 
            }
        }
        /// <summary>
        /// 取目錄下檔名列表，並指定是否連子目錄也列出
        /// </summary>
        /// <param name="DirectoryPath">資料夾路徑</param>
        /// <param name="Recursive">是否連子目錄一並查詢</param>
        /// <returns>資料夾路徑下的檔名列表</returns>
        public static List<FileInfo> FileList(string DirectoryPath, bool Recursive)
        {
            try
            {
                // The non-recursive case is handed to the single-level overload.
                if (!Recursive) return FileList(DirectoryPath);

                List<FileInfo> FileNames = new List<FileInfo>();

                if (DirectoryExists(DirectoryPath))
                {
                    DirectoryInfo dir = new DirectoryInfo(DirectoryPath);
                    FileInfo[] Files = dir.GetFiles();
                    foreach (FileInfo file in Files)
                    {
                        FileNames.Add(file);
                    }

                    // Recursion is depth-first, so a directory's own files come before those of
                    // its subdirectories.
                    DirectoryInfo[] Directors = dir.GetDirectories();
                    foreach (DirectoryInfo d in Directors)
                    {
                        List<FileInfo> InnerFiles = FileList(d.FullName, Recursive);
                        foreach (FileInfo subFile in InnerFiles)
                        {
                            FileNames.Add(subFile);
                        }
                    }
                }
                return FileNames;
            }
            catch (Exception ex) { throw ex; }
        }

        public static List<string> GetDirectoryList(string DirectoryPath)
        {
            try
            {
                List<string> DirectoryNames = new List<string>();
                if (DirectoryExists(DirectoryPath))
                {
                    DirectoryInfo dir = new DirectoryInfo(DirectoryPath);
                    DirectoryInfo[] Files = dir.GetDirectories();
                    foreach (DirectoryInfo file in Files)
                    {
                        // Adds bare names, not full paths.
                        DirectoryNames.Add(file.Name);
                    }
                }
                return DirectoryNames;
            }
            catch (Exception ex) { throw ex; }
        }


        /// <summary>
        /// 取目錄下檔名列表
        /// </summary>
        /// <param name="DirectoryPath">資料夾路徑</param>
        /// <returns>資料夾路徑下的檔名列表</returns>
        public static List<FileInfo> FileList(string DirectoryPath)
        {
            try
            {
                List<FileInfo> FileNames = new List<FileInfo>();
                if (DirectoryExists(DirectoryPath))
                {
                    DirectoryInfo dir = new DirectoryInfo(DirectoryPath);
                    // Only the top-level files are included, never those in subdirectories.
                    FileInfo[] Files = dir.GetFiles();
                    foreach (FileInfo file in Files)
                    {
                        FileNames.Add(file);
                    }

                }
                return FileNames;
            }
            catch (Exception ex) { throw ex; }
        }

        /// <summary>
        /// 取目錄下檔名列表
        /// </summary>
        /// <param name="DirectoryPath">資料夾路徑</param>
        /// <returns>資料夾路徑下的檔名列表</returns>
        public static List<string> FileNameList(string DirectoryPath)
        {
            try
            {
                List<string> FileNames = new List<string>();

                if (DirectoryExists(DirectoryPath))
                {
                    DirectoryInfo dir = new DirectoryInfo(DirectoryPath);
                    FileInfo[] Files = dir.GetFiles();
                    foreach (FileInfo file in Files)
                    {
                        // Adds names without their directory, which is the form GetDateList
                        // splits.
                        FileNames.Add(file.Name);
                    }
                }
                return FileNames;
            }
            catch (Exception ex) { throw ex; }
        }


        /// <summary>
        /// 刪除給定的檔案名稱(完整路徑)
        /// </summary>
        /// <param name="file">完整檔名稱(包含路徑)</param>
        public static void DeleteFile(string file)
        {
            FileInfo fi = new FileInfo(file);
            // Deletes only when the file exists, so a missing file is not treated as an error.
            if (fi.Exists) fi.Delete();
        }

        /// <summary>
        /// Sorts in place, newest first, with a gnome sort. When a pair is out of order it swaps
        /// them and steps back one position to recheck. Example: [1,3,2] becomes [3,1,2], then
        /// [3,2,1]. Because the order test is &gt;=, equal dates are never swapped, and duplicates
        /// are kept.
        /// </summary>
        private static void SortDate(List<DateTime> Arr)
        {
            int i = 0;
            int j = Arr.Count;
            while (i < j)
            {
                if (i == 0 || Arr[(i - 1)] >= Arr[i]) i++;
                else
                {
                    DateTime T = Arr[i];
                    Arr[i] = Arr[(i - 1)];
                    Arr[--i] = T;
                }
            }
        }

        public static List<string> GetDateList(string DirectoryPath)
        {
            try
            {
                List<DateTime> DateList = new List<DateTime>();
                if (DirectoryExists(DirectoryPath))
                {
                    List<string> Files = FileNameList(DirectoryPath);
                    foreach (string sFile in Files)
                    {
                        // A name such as "prefix_yyyy-MM-dd.ext" splits on '_'. Each part with a
                        // '-' after its first character is treated as a date.
                        string[] Names = sFile.Split('_');
                        for (int i = 0; i < Names.Length; i++)
                        {
                            if (Names[i].IndexOf('-') > 0)
                            {
                                // The text from the first '.' onward is cut off to drop the
                                // extension. Convert.ToDateTime parses with the current culture
                                // and throws FormatException for a non-date part, which aborts the
                                // whole call.
                                if (Names[i].IndexOf('.') > 0)
                                    DateList.Add(Convert.ToDateTime(Names[i].Substring(0, Names[i].IndexOf('.'))));
                                else
                                    DateList.Add(Convert.ToDateTime(Names[i]));
                            }
                        }
                    }
                }
                // Runs even when the directory is missing, leaving the list empty.
                SortDate(DateList);
                List<string> Dates = new List<string>();
                foreach (DateTime d in DateList)
                {
                    // The output is not zero-padded, so month 5 prints as "5". Files sharing a
                    // date each add their own entry.
                    Dates.Add(String.Format("{0}-{1}-{2}", d.Year, d.Month, d.Day));
                }
                return Dates;
            }
            catch (Exception ex) { throw ex; }
        }
    }
}
