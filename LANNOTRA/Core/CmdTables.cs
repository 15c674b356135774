using System;
using System.Collections.Generic;
using System.IO;

namespace LANNOTRA
{
    /// <summary>
    /// The module's DCON command table, cmd_Config\dcon\(ID).ini: one NAME=COMMAND line per
    /// command, loaded into io.dconPool. The module families (7K; tM, XV, 6K, 2K; 87K; sensors)
    /// share the file format. False when the module has no table.
    /// </summary>
    public static partial class DCONDatabase
    {
        public static bool LoadDCONCmd(ref CIO io, bool notify)
        {
            List<KeyValuePair<string, string>> table = CmdTable.Read("dcon", io.module.ID);
            foreach (KeyValuePair<string, string> entry in table)
            {
                DCONReg reg = new DCONReg();
                reg.cmdName = entry.Key;
                reg.cmd = entry.Value;
                reg.hasDefined = true;
                io.dconPool.Add(reg);
            }
            if (notify && table.Count == 0)
            {
                EventCenter.Raise("DCON", "No DCON command table for " + io.module.ID);
            }
            return table.Count > 0;
        }

        public static bool Load_7K_DCONCmd(ref CIO io, bool notify)
        {
            return LoadDCONCmd(ref io, notify);
        }

        public static bool Load_tM_75_8K_ZT_6K_2K_DCONCmd(ref CIO io, bool notify)
        {
            return LoadDCONCmd(ref io, notify);
        }

        public static bool LoadSensorDCONCmd(ref CIO io, bool notify)
        {
            return LoadDCONCmd(ref io, notify);
        }
    }

    /// <summary>
    /// The module's Modbus RTU command list, cmd_Config\modbus\(ID).ini: one TITLE=RTU COMMAND
    /// line per command (hex bytes separated by spaces), loaded into io.modTitleList and
    /// io.rtuCmdList (no replies yet in io.rtuRecList); io.hasModCmdList tells whether the
    /// module has one.
    /// </summary>
    public static class ModCmdList
    {
        public static bool Load7K_RTUList(ref CIO io, bool notify)
        {
            List<KeyValuePair<string, string>> table = CmdTable.Read("modbus", io.module.ID);
            io.modTitleList = new List<string>();
            io.rtuCmdList = new List<string>();
            io.rtuRecList = new List<string>();
            foreach (KeyValuePair<string, string> entry in table)
            {
                io.modTitleList.Add(entry.Key);
                io.rtuCmdList.Add(entry.Value);
                io.rtuRecList.Add(string.Empty);
            }
            io.hasModCmdList = table.Count > 0;
            if (notify && table.Count == 0)
            {
                EventCenter.Raise("Modbus", "No Modbus command list for " + io.module.ID);
            }
            return io.hasModCmdList;
        }

        public static bool Load_tM_75_8K_ZT_6K_2K_RTUList(ref CIO io, bool notify)
        {
            return Load7K_RTUList(ref io, notify);
        }

        public static bool Load_Sensor_RTUList(ref CIO io, bool notify)
        {
            return Load7K_RTUList(ref io, notify);
        }
    }

    internal static class CmdTable
    {
        internal static List<KeyValuePair<string, string>> Read(string kind, string id)
        {
            List<KeyValuePair<string, string>> table = new List<KeyValuePair<string, string>>();
            string file = Path.Combine(Path.Combine(Path.Combine(Platform.GetAppPath(), "cmd_Config"), kind), id + ".ini");
            if (!File.Exists(file))
            {
                return table;
            }
            foreach (string line in File.ReadAllLines(file))
            {
                int eq = line.IndexOf('=');
                if (eq > 0 && !line.TrimStart().StartsWith(";"))
                {
                    table.Add(new KeyValuePair<string, string>(line.Substring(0, eq).Trim(), line.Substring(eq + 1).Trim()));
                }
            }
            return table;
        }
    }

    /// <summary>The iSN-201 item whose value is reported in 4 bytes.</summary>
    public enum ItemAPI_99
    {
        ef = 0xEF,
    }
}
