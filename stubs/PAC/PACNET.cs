// Stand-in for the controller's PACNET library (PAC_IO and UART over its native PACSDK): the
// digital I/O modules in the controller's own slots. Each slot's outputs, power-on and safe
// values (and analog outputs with their power-on values) are kept in memory, so what is written
// reads back; the inputs and the first analog outputs are the row's di=hex and ao=v0,v1,... in
// the device stand-in's modules.ini (Platform.SlotModules). No watchdog ever times out here.
using System;
using System.Collections.Generic;
using LANNOTRA;

namespace PACNET
{
    public static class UART
    {
        /// <summary>The backplane handle; the calls below do not use it.</summary>
        public static IntPtr Open(string connectionString) { return new IntPtr(1); }

        public static bool Close(IntPtr hPort) { return true; }
    }

    public static class PAC_IO
    {
        private static readonly Dictionary<string, uint> values = new Dictionary<string, uint>();

        private static uint Get(string key, int slot)
        {
            uint v;
            return values.TryGetValue(key + slot, out v) ? v : 0u;
        }

        private static bool Set(string key, int slot, uint value) { values[key + slot] = value; return true; }

        public static bool ReadDI(IntPtr hPort, int slot, int count, ref uint value)
        {
            value = Convert.ToUInt32(Platform.SlotValue(slot, "di", "0"), 16);
            return true;
        }

        public static bool ReadDO(IntPtr hPort, int slot, int count, ref uint value) { value = Get("DO", slot); return true; }
        public static bool WriteDO(IntPtr hPort, int slot, int count, uint value) { return Set("DO", slot, value); }
        public static bool ReadModulePowerOnValueDO(IntPtr hPort, int slot, int count, ref uint value) { value = Get("PO", slot); return true; }
        public static bool WriteModulePowerOnValueDO(IntPtr hPort, int slot, int count, uint value) { return Set("PO", slot, value); }
        public static bool ReadModuleSafeValueDO(IntPtr hPort, int slot, int count, ref uint value) { value = Get("SV", slot); return true; }
        public static bool WriteModuleSafeValueDO(IntPtr hPort, int slot, int count, uint value) { return Set("SV", slot, value); }

        private static readonly Dictionary<string, float> analog = new Dictionary<string, float>();

        private static float GetAO(string key, int slot, int ch)
        {
            float v;
            if (analog.TryGetValue(key + slot + "." + ch, out v)) return v;
            string[] start = Platform.SlotValue(slot, key == "AO" ? "ao" : "-", "").Split(',');
            return ch < start.Length && start[ch] != "" ? float.Parse(start[ch], System.Globalization.CultureInfo.InvariantCulture) : 0f;
        }

        public static bool ReadAO(IntPtr hPort, int slot, int ch, int total, ref float value) { value = GetAO("AO", slot, ch); return true; }
        public static bool WriteAO(IntPtr hPort, int slot, int ch, int total, float value) { analog["AO" + slot + "." + ch] = value; return true; }
        public static bool ReadModulePowerOnValueAO(IntPtr hPort, int slot, int ch, int total, ref float value) { value = GetAO("PO", slot, ch); return true; }
        public static bool WriteModulePowerOnValueAO(IntPtr hPort, int slot, int ch, int total, float value) { analog["PO" + slot + "." + ch] = value; return true; }

        /// <summary>3: the outputs are the normal DO values.</summary>
        public static short GetModuleLastOutputSource(IntPtr hPort, int slot) { return 3; }
        public static bool GetModuleWDTStatus(IntPtr hPort, int slot) { return false; }
        public static bool RefreshModuleWDT(IntPtr hPort, int slot) { return true; }
        public static bool ResetModuleWDT(IntPtr hPort, int slot) { return true; }
        public static bool SetModuleWDTConfig(IntPtr hPort, int slot, short enable, int timeout, int ifOverwrite) { return true; }
    }
}
