// Stand-in for the firmware of the LC lighting controllers and PIR sensors (part 058): their $AALC settings, the alarm settings, the PIR sensors' offsets and relays (test-only DeviceSim).
using System;

namespace DeviceSim
{
    public static partial class Dcon
    {
        // Each setting: the set prefix, the read command and its start value.
        static readonly string[][] LcRegs = {
            new[] { "LC0", "LC1", "0" }, new[] { "LC2", "LC3", "0005" }, new[] { "LC5C0", "LC6C0", "01" },
            new[] { "LC7C0", "LC8C0", "02" }, new[] { "LC9C0", "LCAC0", "00" }, new[] { "LCBC0", "LCCC0", "01" }, new[] { "LCD", "LCE", "0A" } };

        /// <summary>$AALCn... writes a setting, the paired read answers "!AA" + value; @AADI leads with the alarm status; the alarm settings.</summary>
        static string Lighting(Module m, char lead, string b, string ok)
        {
            if (!m.Name.StartsWith("LC") && !m.Name.StartsWith("PIR")) return null;
            string v;
            // The LC-131: alarm mode, short-circuit alarm (its inputs have none), DI alarm (the inputs on whose alarm @AAAD enables).
            if (lead == '@' && b == "DI" && m.Name == "LC131") return ok + AlarmMode(m, 0) + "00" + (AlarmMode(m, 0) == "0" ? 0 : m.DiVal & Convert.ToUInt32(m.Regs.TryGetValue("AD", out v) ? v : "00", 16)).ToString("00");
            if (lead == '@' && b == "DI") return ok + AlarmMode(m, 0) + DoHex(m) + DiHex(m);     // alarm status, then two bytes
            if ((v = AiAlarm(m, lead, b, ok, true)) != null) return v;
            if (m.Name.StartsWith("PIR") && (v = Pir(m, lead, b, ok)) != null) return v;
            // DI alarm and short-circuit alarm enable masks: @AAAD / @AAAS read, and with two hex digits write.
            if (lead == '@' && (b == "AD" || b == "AS")) return ok + (m.Regs.TryGetValue(b, out v) ? v : "00");
            if (lead == '@' && b.Length == 4 && (b.StartsWith("AD") || b.StartsWith("AS")) && IsHex(b.Substring(2))) { m.Regs[b.Substring(0, 2)] = b.Substring(2); return ok; }
            if (lead != '$' || !b.StartsWith("LC")) return null;
            foreach (string[] r in LcRegs)
            {
                if (b == r[1]) return ok + (m.Regs.TryGetValue(r[1], out v) ? v : r[2]);
                if (b.StartsWith(r[0]) && b.Length > r[0].Length) { m.Regs[r[1]] = b.Substring(r[0].Length); return ok; }
            }
            return null;
        }

        /// <summary>
        /// The PIR sensors' offsets and relays (their alarm is AiAlarm's): @AATO / @AAHO read the
        /// temperature / humidity offset ("+000.00"), followed by a value they write it; ~AA4 reads
        /// the relays' power-on and safe values, ~AA5PPSS writes them.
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
            if (b == "TO" || b == "HO") return ok + (m.Regs.TryGetValue(b, out v) ? v : "+000.00");
            if ((b.StartsWith("TO") || b.StartsWith("HO")) && b.Length > 2) { m.Regs[b.Substring(0, 2)] = b.Substring(2); return ok; }
            return null;
        }
    }
}
