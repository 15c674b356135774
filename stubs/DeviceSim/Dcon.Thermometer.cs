// Stand-in for the firmware of a real thermometer module with four sensor ports of up to 20 sensors (part 017, test-only DeviceSim).
using System;
using System.Linq;

namespace DeviceSim
{
    public static partial class Dcon
    {
        // set.Pn=serial:temperature,... are the sensors wired to port n; Dnii holds the serial defined at index ii.
        static string[][] Wired(Module m, int p)
        {
            string v;
            return m.Regs.TryGetValue("P" + p, out v) ? v.Split(',').Select(s => s.Split(':')).ToArray() : new string[0][];
        }

        static string DefinedAt(Module m, int p, int i) { string v; return m.Regs.TryGetValue("D" + p + i.ToString("X2"), out v) ? v : null; }

        // The undefined sensors as of the last rescan (@AARSp): their temporary indexes stay fixed until the next one.
        static string[] Undefined(Module m, int p)
        {
            string v;
            if (m.Regs.TryGetValue("U" + p, out v)) return v.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            return Wired(m, p).Select(w => w[0]).Where(s => !Enumerable.Range(0, 20).Any(i => DefinedAt(m, p, i) == s)).ToArray();
        }

        /// <summary>
        /// #AApii reading of defined index ii; @AANSp / @AANSNp defined (last index + 1) and undefined counts,
        /// @AASNpii / @AASNNpii serials, @AARSp rescan, @AAASpttii defines undefined tt as ii, @AARMpii removes ii.
        /// </summary>
        static string Thermometer(Module m, char lead, string b, string ok)
        {
            if (m.Name != "33013D" || b.Length < 3) return null;
            if (lead == '#' && b.Length == 3 && IsHex(b))
            {
                int port = Convert.ToInt32(b.Substring(0, 1), 16);
                string s = DefinedAt(m, port, Convert.ToInt32(b.Substring(1), 16));
                string[] w = Wired(m, port).FirstOrDefault(x => x[0] == s);
                return ">" + (w == null ? 0f : float.Parse(w[1], Inv)).ToString("+000.00;-000.00", Inv);
            }
            if (lead != '@' || !IsHex(b.Substring(b.Length - 1))) return null;
            int p = Convert.ToInt32(b.Substring(b.StartsWith("NSN") || b.StartsWith("SNN") ? 3 : 2, 1), 16);
            string[] und = Undefined(m, p);
            if (b.StartsWith("NSN")) return ok + und.Length.ToString("X2");
            if (b.StartsWith("NS")) return ok + (Enumerable.Range(0, 20).Where(i => DefinedAt(m, p, i) != null).DefaultIfEmpty(-1).Max() + 1).ToString("X2");
            if (b.StartsWith("RS")) { m.Regs.Remove("U" + p); m.Regs["U" + p] = string.Join(",", Undefined(m, p)); return ok; }
            int i2 = Convert.ToInt32(b.Substring(b.Length - 2), 16);
            if (b.StartsWith("SNN")) return ok + (i2 < und.Length ? und[i2] : "FFFFFFFFFFFFFFFF");
            if (b.StartsWith("SN")) return ok + (DefinedAt(m, p, i2) ?? "FFFFFFFFFFFFFFFF");
            if (b.StartsWith("RM")) { m.Regs.Remove("D" + p + i2.ToString("X2")); return ok; }
            if (b.StartsWith("AS") && b.Length == 7)
            {
                int t = Convert.ToInt32(b.Substring(3, 2), 16);
                if (t >= und.Length || i2 >= 20 || DefinedAt(m, p, i2) != null || Enumerable.Range(0, 20).Any(i => DefinedAt(m, p, i) == und[t])) return "?" + m.AA;
                m.Regs["D" + p + i2.ToString("X2")] = und[t];
                return ok;
            }
            return null;
        }
    }
}
