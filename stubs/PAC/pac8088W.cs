// Stand-in for the controller's I-8088W library (pac_i8088WNet): the 8-channel PWM output and
// 8-channel DI module in a slot of the controller. Frequency, duty and the running channels are
// kept in memory per slot, so what is written reads back; the start values are the row's
// freq=f0,f1,... and duty=d0,d1,... and the inputs its di=hex in the device stand-in's modules.ini.
using System;
using System.Collections.Generic;
using System.Globalization;
using LANNOTRA;

namespace pac_i8088WNet
{
    public static class pac8088W
    {
        private static readonly Dictionary<int, float> values = new Dictionary<int, float>();
        private static readonly Dictionary<byte, uint> running = new Dictionary<byte, uint>();

        private static float Get(string key, byte slot, int ch)
        {
            float v;
            if (values.TryGetValue(((key == "freq" ? 1 : 2) * 256 + slot) * 8 + ch, out v)) return v;
            string[] s = Platform.SlotValue(slot, key, "").Split(',');
            return ch < s.Length && float.TryParse(s[ch], NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : 0f;
        }

        private static void Set(string key, byte slot, int ch, float v) { values[((key == "freq" ? 1 : 2) * 256 + slot) * 8 + ch] = v; }

        public static string GetFirmwareVersion(byte slot) { return Platform.IsSlot(slot) ? Platform.SlotModules[slot][5] : string.Empty; }
        public static uint GetPWMFrequency(byte slot, int ch) { return (uint)Get("freq", slot, ch); }
        public static void SetPWMFrequency(byte slot, int ch, uint freq) { Set("freq", slot, ch, freq); }
        public static float GetPWMDuty(byte slot, int ch) { return Get("duty", slot, ch); }
        public static void SetPWMDuty(byte slot, int ch, float duty) { Set("duty", slot, ch, duty); }
        public static void SetPWMStart(byte slot, uint enStatus) { running[slot] = enStatus; }

        public static uint GetPWMStatus(byte slot)
        {
            uint v;
            return running.TryGetValue(slot, out v) ? v : 0u;
        }

        public static byte ReadDI(byte slot) { return Convert.ToByte(Platform.SlotValue(slot, "di", "0"), 16); }
    }
}
