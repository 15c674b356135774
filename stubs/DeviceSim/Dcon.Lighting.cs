// Stand-in for the firmware of the LC lighting controllers and PIR sensors (part 058): their $AALC settings, the PIR sensors' temperature alarm and offsets (test-only DeviceSim).
using System;

namespace DeviceSim
{
    public static partial class Dcon
    {
        // Each setting: the set prefix, the read command and its start value.
        static readonly string[][] LcRegs = {
            new[] { "LC0", "LC1", "0" }, new[] { "LC2", "LC3", "0005" }, new[] { "LC5C0", "LC6C0", "01" },
            new[] { "LC7C0", "LC8C0", "02" }, new[] { "LC9C0", "LCAC0", "00" }, new[] { "LCBC0", "LCCC0", "01" }, new[] { "LCD", "LCE", "0A" } };

        /// <summary>$AALCn... writes a setting, the paired read answers "!AA" + value; @AADI leads with the alarm status.</summary>
        static string Lighting(Module m, char lead, string b, string ok)
        {
            if (!m.Name.StartsWith("LC") && !m.Name.StartsWith("PIR")) return null;
            string v;
            if (lead == '@' && b == "DI") return ok + (m.Regs.TryGetValue("AM", out v) ? v : "0") + DoHex(m) + DiHex(m);     // alarm mode, then two bytes
            if (m.Name.StartsWith("PIR") && (lead == '@' || lead == '~')) return Pir(m, lead, b, ok);
            if (lead != '$' || !b.StartsWith("LC")) return null;
            foreach (string[] r in LcRegs)
            {
                if (b == r[1]) return ok + (m.Regs.TryGetValue(r[1], out v) ? v : r[2]);
                if (b.StartsWith(r[0]) && b.Length > r[0].Length) { m.Regs[r[1]] = b.Substring(r[0].Length); return ok; }
            }
            return null;
        }

        /// <summary>
        /// The PIR sensors' temperature alarm and offsets: @AATO / @AAHO read the temperature / humidity
        /// offset ("+000.00"), followed by a value they write it; @AAHI writes the high limit, @AARH reads it;
        /// @AAEAM / @AAEAL / @AADA set the alarm mode (momentary, latched, off: the first digit of @AADI);
        /// @AARAO gives the high and low alarm flags (channel 0 past the limit while the alarm is on);
        /// ~AA4 reads the relays' power-on and safe values, ~AA5PPSS writes them.
        /// </summary>
        static string Pir(Module m, char lead, string b, string ok)
        {
            string v;
            if (lead == '~' && b == "4") return ok + m.PowerOnValue.ToString("X2") + m.SafeValue.ToString("X2");
            if (lead == '~' && b.Length == 5 && b[0] == '5' && IsHex(b.Substring(1)))
            {
                m.PowerOnValue = Convert.ToUInt32(b.Substring(1, 2), 16);
                m.SafeValue = Convert.ToUInt32(b.Substring(3, 2), 16);
                return ok;
            }
            if (lead != '@') return null;
            if (b == "TO" || b == "HO" || b == "RH") return ok + (m.Regs.TryGetValue(b, out v) ? v : "+000.00");
            if ((b.StartsWith("TO") || b.StartsWith("HO") || b.StartsWith("HI")) && b.Length > 2) { m.Regs[b.StartsWith("HI") ? "RH" : b.Substring(0, 2)] = b.Substring(2); return ok; }
            if (b == "EAM" || b == "EAL" || b == "DA") { m.Regs["AM"] = b == "EAM" ? "1" : b == "EAL" ? "2" : "0"; return ok; }
            if (b == "CA" || b.StartsWith("CHC")) return ok;
            if (b == "RAO")
            {
                bool on = m.Regs.TryGetValue("AM", out v) && v != "0" && m.Regs.ContainsKey("RH") && m.Ai[0] > float.Parse(m.Regs["RH"], Inv);
                return ok + (on ? "01" : "00") + "00";
            }
            return null;
        }
    }
}
