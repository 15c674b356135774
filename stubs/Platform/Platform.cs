// Stand-in for the controller platform library (slot backplane, OS and hardware identity) that
// the program calls when it runs on an I/O controller. Here it runs on a PC, or on a controller
// whose slots are the device stand-in's modules.ini rows with pacslot=n (file named by
// DEVICESIM_MODULES, which stubs/start.sh sets): none there, a PC. The application folder is that of the program.
using System;
using System.Collections.Generic;
using System.IO;

namespace LANNOTRA
{
    public static class Platform
    {
        /// <summary>The OS of a controller; a PC is neither.</summary>
        public enum OSType
        {
            CE300 = 2,
            Ubuntu = 11,
        }

        /// <summary>Slot number to the modules.ini row (fields split at blanks) of the module in it.</summary>
        public static readonly Dictionary<int, string[]> SlotModules = LoadSlots();

        /// <summary>A PC; a controller with slots (WinCE, backplane COM0, slots from 0) when modules.ini has pacslot rows.</summary>
        public static int OSID = SlotModules.Count > 0 ? PlatformID.WCE500 : PlatformID.Win32NT;
        public static string HWID = string.Empty;

        public static string GetVersion()
        {
            return typeof(Platform).Assembly.GetName().Version.ToString();
        }

        public static string GetAppPath()
        {
            return AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\');
        }

        public static int GetPlatForm()
        {
            return OSID;
        }

        private static Dictionary<int, string[]> LoadSlots()
        {
            Dictionary<int, string[]> slots = new Dictionary<int, string[]>();
            string ini = Environment.GetEnvironmentVariable("DEVICESIM_MODULES");
            if (string.IsNullOrEmpty(ini) || !File.Exists(ini)) return slots;
            foreach (string line in File.ReadAllLines(ini))
            {
                string[] f = line.Split('#')[0].Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string x in f)
                    if (x.StartsWith("pacslot=")) slots[int.Parse(x.Substring(8))] = f;
            }
            return slots;
        }

        /// <summary>The slot module's start value key=... of its modules.ini row, or def.</summary>
        public static string SlotValue(int slot, string key, string def)
        {
            string[] f;
            if (SlotModules.TryGetValue(slot, out f))
                foreach (string x in f)
                    if (x.StartsWith(key + "=")) return x.Substring(key.Length + 1);
            return def;
        }

        /// <summary>The slots 0 to the highest that holds a module.</summary>
        public static int GetSlotCount()
        {
            int n = 0;
            foreach (int k in SlotModules.Keys) n = Math.Max(n, k + 1);
            return n;
        }

        public static bool IsSlot(int slot)
        {
            return SlotModules.ContainsKey(slot);
        }

        public static void SDKChangeSlot(byte slot)
        {
        }

        public static void ChangeToSlot(byte slot)
        {
        }

        /// <summary>The name of the module in the slot (its modules.ini row); other slots are empty.</summary>
        public static string SearchSlotID(byte slot, ref bool slotEmpty)
        {
            slotEmpty = !IsSlot(slot);
            return slotEmpty ? string.Empty : SlotModules[slot][1];
        }

        private static readonly Dictionary<int, short> lpfs = new Dictionary<int, short>();

        /// <summary>The DI low-pass filter of a slot module, kept in memory (0 at the start).</summary>
        public static int Has_DI_LPF(int slot) { return IsSlot(slot) ? 1 : 0; }

        public static int Read_DI_LPF_Switch(int slot, ref short lpf) { lpf = 1; return 0; }

        public static int Read_DI_LPF(int slot, ref short lpf)
        {
            lpfs.TryGetValue(slot, out lpf);
            return 0;
        }

        public static int Set_DI_LPF(int slot, ushort lpf) { lpfs[slot] = (short)lpf; return 0; }

        public static short GetSlotComPort(int slot)
        {
            return 0;
        }

        public static uint TicksCount()
        {
            return (uint)Environment.TickCount;
        }

        public static uint Ticks()
        {
            return TicksCount();
        }

        public static int GetLastError()
        {
            return System.Runtime.InteropServices.Marshal.GetLastWin32Error();
        }

        /// <summary>The controller's trace log: written to the console here.</summary>
        public static void Append(string text)
        {
            Console.WriteLine(text);
        }
    }
}
