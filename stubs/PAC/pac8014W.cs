// Stand-in for the controller's I-8014W library (pac_i8014WNet): the analog input module in a
// slot of the controller. Each channel's input range (gain code) is kept in memory, so what is
// written reads back; the inputs are the row's ai=v1,v2,... in the device stand-in's modules.ini
// (Platform.SlotModules), limited to the full scale of the channel's range.
using System;
using System.Collections.Generic;
using LANNOTRA;

namespace pac_i8014WNet
{
    public static class pac8014W
    {
        /// <summary>Full scale of the gain codes 0-4: +/-10 V, 5 V, 2.5 V, 1.25 V, 20 mA.</summary>
        private static readonly float[] fullScale = { 10f, 5f, 2.5f, 1.25f, 20f };
        private static readonly Dictionary<int, short> gains = new Dictionary<int, short>();

        public static string GetFirmwareVersion(byte slot)
        {
            return Platform.IsSlot(slot) ? Platform.SlotModules[slot][5] : string.Empty;
        }

        public static void SetGain(byte slot, int ch, short gain) { gains[slot * 100 + ch] = gain; }

        public static short GetGain(byte slot, int ch)
        {
            short g;
            return gains.TryGetValue(slot * 100 + ch, out g) ? g : (short)0;
        }

        public static float ReadAI(byte slot, int ch)
        {
            string[] ai = Platform.SlotValue(slot, "ai", string.Empty).Split(',');
            float v = ch < ai.Length && ai[ch] != string.Empty ? float.Parse(ai[ch], System.Globalization.CultureInfo.InvariantCulture) : 0f;
            float fs = fullScale[GetGain(slot, ch)];
            return Math.Max(-fs, Math.Min(fs, v));
        }
    }
}
