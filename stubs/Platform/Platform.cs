// Stand-in for the controller platform library (slot backplane, OS and hardware identity) that
// the program calls when it runs on an I/O controller. Here it runs on a PC: no slots, no
// backplane, the application folder is the folder of the running program.
using System;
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

        /// <summary>A PC, not a controller.</summary>
        public static int OSID = PlatformID.Win32NT;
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

        public static int GetSlotCount()
        {
            return 0;
        }

        public static bool IsSlot(int slot)
        {
            return false;
        }

        public static void SDKChangeSlot(byte slot)
        {
        }

        public static void ChangeToSlot(byte slot)
        {
        }

        /// <summary>No backplane: every slot is empty.</summary>
        public static string SearchSlotID(byte slot, ref bool slotEmpty)
        {
            slotEmpty = true;
            return string.Empty;
        }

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
