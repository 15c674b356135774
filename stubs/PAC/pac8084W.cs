// Stand-in for the controller's I-8084W library (namespace pac): the 8-channel counter/frequency
// module in a slot of the controller. Channel modes, cleared counters and the low-pass filter are
// kept in memory per slot, so what is written reads back; the start values are the row's
// mode=m0,m1,... cnt=c0,c1,... and freq=f0,f1,... in the device stand-in's modules.ini.
using System;
using System.Collections.Generic;
using System.Globalization;
using LANNOTRA;

namespace pac
{
    public static class pac8084W
    {
        private static readonly Dictionary<string, double> values = new Dictionary<string, double>();

        private static double Get(string key, short slot, int ch)
        {
            double v;
            if (values.TryGetValue(key + slot + "." + ch, out v)) return v;
            string[] s = Platform.SlotValue(slot, key, "").Split(',');
            return ch < s.Length && double.TryParse(s[ch], NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : 0;
        }

        public static string GetFirmwareVersion(short slot) { return Platform.IsSlot(slot) ? Platform.SlotModules[slot][5] : string.Empty; }
        public static int ReadChannelMode(short slot, int ch, ref int mode) { mode = (int)Get("mode", slot, ch); return 0; }
        public static int SetChannelMode(short slot, int ch, int mode) { values["mode" + slot + "." + ch] = mode; return 0; }
        public static int ReadCounter(short slot, int ch, ref uint count) { count = (uint)Get("cnt", slot, ch); return 0; }
        public static int ClearCounter(short slot, int ch) { values["cnt" + slot + "." + ch] = 0; return 0; }
        /// <summary>The frequency in whole Hz; ReadFreqAccuracy gives the fraction too.</summary>
        public static int ReadFreq(short slot, int ch, ref float freq) { freq = (float)Math.Round(Get("freq", slot, ch)); return 0; }
        public static int ReadFreqAccuracy(short slot, int ch, ref float freq) { freq = (float)Get("freq", slot, ch); return 0; }
        public static int GetLowPassFilter(short slot, ref int us) { us = (int)Get("lpf", slot, 0); return 0; }
        public static int SetLowPassFilter(short slot, int us) { values["lpf" + slot + ".0"] = us; return 0; }
    }
}
