// Stand-in for the controller's I-8093W library (pac8093WNet): the 3-channel encoder module in a
// slot of the controller. Each channel's mode, preset and XOR are kept in memory, so what is
// written reads back; the counts start at the row's enc=c0,c1,c2 in the device stand-in's
// modules.ini (Platform.SlotModules) and a reset loads the channel's preset.
using System;
using System.Collections.Generic;

namespace LANNOTRA.pac8093WNet
{
    public static class pac8093W
    {
        private static readonly Dictionary<string, int> values = new Dictionary<string, int>();

        private static int Get(string key, int slot, int ch)
        {
            int v;
            if (values.TryGetValue(key + slot + "." + ch, out v)) return v;
            string[] start = Platform.SlotValue(slot, key, string.Empty).Split(',');
            return ch < start.Length && start[ch] != string.Empty ? int.Parse(start[ch]) : 0;
        }

        private static void Set(string key, int slot, int ch, int v) { values[key + slot + "." + ch] = v; }

        /// <summary>0 for a slot that holds a module.</summary>
        public static int Init(short slot) { return Platform.IsSlot(slot) ? 0 : -1; }

        /// <summary>The row's firmware A1.00 as 100.</summary>
        public static short FirmwareVersion(short slot)
        {
            return Platform.IsSlot(slot) ? short.Parse(Platform.SlotModules[slot][5].Substring(1).Replace(".", "")) : (short)0;
        }

        public static void SetChannelMode(short slot, short ch, int mode) { Set("mode", slot, ch, mode); }
        public static void ReadChannelMode(short slot, int ch, ref int mode) { mode = Get("mode", slot, ch); }
        public static void SetPreset(short slot, short ch, int preset) { Set("preset", slot, ch, preset); }
        public static void GetPreset(short slot, short ch, ref int preset) { preset = Get("preset", slot, ch); }
        public static void SetXor(short slot, short ch, byte xor) { Set("xor", slot, ch, xor); }
        public static void ReadXor(short slot, short ch, ref int xor) { xor = Get("xor", slot, ch); }

        public static int ReadEncoder(short slot, short ch, ref int enc)
        {
            enc = Get("enc", slot, ch);
            return 0;
        }

        public static void ResetEncoder(short slot, short ch) { Set("enc", slot, ch, Get("preset", slot, ch)); }
    }
}
