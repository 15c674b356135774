/*
 * Builds a CSV table that marks each module as supported or not for Modbus registers. The module
 * list comes from file base names in the module folder, excluding names starting with "8". Each
 * module is then matched against files named "<module>.cs" in the log folder. A match records
 * "Supported" with that file's last-write date. Otherwise it records "Not Supported". The result
 * overwrites modbus_support_table.csv in the log folder.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace LANNOTRA
{
    public partial class ModTable
    {
        private static List<string> GetUtilitySupportedModuleList()
        {
            string folder = Document.modulePath;
            List<string> PCapModuleList = new List<string>();
            List<FileInfo> files = FileUtil.FileList(folder);

            foreach (FileInfo file in files)
            {
                // For "Abc.xml" this gives ["Abc","xml"] and "Abc" is kept; a name with no dot is
                // skipped, and two files sharing a base name add it twice, later giving two rows.
                string[] nameParts = file.Name.Split('.');
                /* 8K 與 87K 暫時不管, 記為不支援 */
                if (nameParts.Length > 1
                    && file.Name.Substring(0, 1) != "8")
                { PCapModuleList.Add(nameParts[0]); }
            }
            return PCapModuleList;
        }

        public static void UpdateModbusRegisterSupportModuleList()
        {
            string folder = Document.logPath;
            List<string> contentOutput = new List<string>();
            List<string> utilitySpportedModuleList = GetUtilitySupportedModuleList();
            List<FileInfo> registerSourceFiles = FileUtil.FileList(folder);
            bool supportFlag = false;

            foreach (string moduleName in utilitySpportedModuleList)
            {
                // Reset for each module so that a match on one module does not carry over to the
                // next.
                supportFlag = false; 

                foreach (FileInfo file in registerSourceFiles)
                {
                    string[] nameParts = file.Name.Split('.');
                   
                    // Only the second dot-separated part is checked, so "Abc.cs" matches module
                    // "Abc"; once supportFlag is set, remaining files are skipped, giving one row
                    // per list entry.
                    if (nameParts.Length > 1 && nameParts[1] == "cs" && !supportFlag)
                    {
                        if (nameParts[0] == moduleName)
                        { 
                            contentOutput.Add(
                                moduleName
                                + ", Supported ,"
                                + file.LastWriteTime.ToShortDateString()
                            ); 
                            supportFlag= true;
                        }
                    }
                }

                if (!supportFlag)
                {
                    contentOutput.Add(moduleName + ", Not Supported ,");
                }
            }
            
            // The header line is written before the rows, and the existing file is replaced rather
            // than appended to.
            Log output = new Log(folder, "modbus_support_table.csv");
            output.OpenOverwrite("模組名稱,支援狀態, 支援日期");
            output.Overwrite(contentOutput);
        }
    }
}
