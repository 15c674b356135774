// Stand-in for the controller's I-8093W library (pac8093WNet): the 3-channel encoder module in a
// slot of the controller. Each slot's channel settings, trigger and latch settings are kept in
// memory, so what is written reads back; the encoder counts start at the row's enc=c0,c1,c2 in the
// device stand-in's modules.ini (Platform.SlotModules), the firmware version is the row's firmware digits; a reset loads the channel's preset.
using System;
using System.Collections.Generic;

namespace LANNOTRA.pac8093WNet
{
    public static class pac8093W
    {
        private static readonly Dictionary<string, long> values = new Dictionary<string, long>();

        private static long Get(string key, int slot, int ch)
        {
            long v;
            if (values.TryGetValue(key + slot + ":" + ch, out v)) return v;
            string[] enc = Platform.SlotValue(slot, "enc", "").Split(',');
            return key == "EN" && ch < enc.Length && enc[ch] != "" ? long.Parse(enc[ch]) : 0;
        }

        private static int Set(string key, int slot, int ch, long value) { values[key + slot + ":" + ch] = value; return 0; }

        /// <summary>0: the module is in the slot.</summary>
        public static int Init(int slot) { return Platform.IsSlot(slot) ? 0 : -1; }
        public static short FirmwareVersion(int slot) { return short.Parse(new string(Array.FindAll(Platform.SlotModules[slot][5].ToCharArray(), char.IsDigit))); }

        public static int SetChannelMode(int slot, int ch, int mode) { return Set("MO", slot, ch, mode); }
        public static int ReadChannelMode(int slot, int ch, ref int mode) { mode = (int)Get("MO", slot, ch); return 0; }
        public static int SetPreset(int slot, int ch, int preset) { return Set("PR", slot, ch, preset); }
        public static int GetPreset(int slot, int ch, ref int preset) { preset = (int)Get("PR", slot, ch); return 0; }
        public static int SetXor(int slot, int ch, byte xor) { return Set("XO", slot, ch, xor); }
        public static int ReadXor(int slot, int ch, ref int xor) { xor = (int)Get("XO", slot, ch); return 0; }
        public static int SetLowPassFilter(int slot, int ch, int filter) { return Set("LP", slot, ch, filter); }
        public static int GetLowPassFilter(int slot, int ch, ref int filter) { filter = (int)Get("LP", slot, ch); return 0; }

        /// <summary>
        /// The count stays at the row's enc value, or at the preset after a reset, because nothing
        /// here simulates encoder input, unlike the real module, whose count follows the encoder.
        /// </summary>
        public static int ReadEncoder(int slot, int ch, ref int enc) { enc = (int)Get("EN", slot, ch); return 0; }
        public static int ResetEncoder(int slot, int ch) { return Set("EN", slot, ch, Get("PR", slot, ch)); }
        /// <summary>
        /// The index flag and both latched positions only read 0 or what ClearLatchedIndex stored,
        /// and the external-trigger latch always reads 0, because no index pulse or trigger is ever
        /// simulated.
        /// </summary>
        public static int ReadIndex(int slot, int ch, ref int idx) { idx = (int)Get("ZI", slot, ch); return 0; }
        public static int ReadIndexLatchedPosition(int slot, int ch, ref int pos) { pos = (int)Get("ZL", slot, ch); return 0; }
        public static int ClearLatchedIndex(int slot, int ch) { Set("ZI", slot, ch, 0); return Set("ZL", slot, ch, 0); }
        public static int ReadExTrigLatchedPosition(int slot, int ch, ref int pos) { pos = (int)Get("XL", slot, ch); return 0; }

        public static int ConfigTriggerOut(int slot, int ch, byte config) { return Set("TO", slot, ch, config); }
        public static int GetTriggerOutConfig(int slot, int ch, ref byte config) { config = (byte)Get("TO", slot, ch); return 0; }
        public static int SetFirstTrigPosition(int slot, int ch, uint pos) { Set("NP", slot, ch, pos); return Set("FP", slot, ch, pos); }
        public static int GetFirstTrigPosition(int slot, int ch, ref uint pos) { pos = (uint)Get("FP", slot, ch); return 0; }
        public static int SetTrigDistance(int slot, int ch, uint distance) { return Set("TD", slot, ch, distance); }
        public static int GetTrigDistance(int slot, int ch, ref uint distance) { distance = (uint)Get("TD", slot, ch); return 0; }
        /// <summary>The next trigger position goes back to the first one.</summary>
        public static int ClearNextPosition(int slot, int ch) { return Set("NP", slot, ch, Get("FP", slot, ch)); }
        public static int ReadNextPosition(int slot, int ch, ref uint pos) { pos = (uint)Get("NP", slot, ch); return 0; }

        public static int SetExTrigMode(int slot, int ch, byte mode) { return Set("XM", slot, ch, mode); }
        public static int GetExTrigMode(int slot, int ch, ref byte mode) { mode = (byte)Get("XM", slot, ch); return 0; }
        public static int SetExSignal(int slot, byte edge) { return Set("XS", slot, 0, edge); }
        public static int GetExSignal(int slot, ref byte edge) { edge = (byte)Get("XS", slot, 0); return 0; }
    }
}
