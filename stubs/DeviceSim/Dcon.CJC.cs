// Stand-in for the cold-junction (CJC) commands of real thermocouple modules (test-only DeviceSim).
namespace DeviceSim
{
    public static partial class Dcon
    {
        /// <summary>
        /// ~AAC / ~AACn: CJC status (1 on); $AA9 / $AA9Cn: module / channel CJC offset, written as
        /// $AA9SNNNN[Cn] (sign, 4 hex digits, kept as sent). Null when not a CJC command.
        /// </summary>
        static string Cjc(Module m, char lead, string b, string ok)
        {
            if (!m.IsAI || !(m.Name.Contains("18") || m.Name.Contains("19"))) return null;
            if (lead == '~' && b == "C") return ok + (m.Regs.ContainsKey("cjc") ? m.Regs["cjc"] : "1");
            if (lead == '~' && b.Length == 2 && b[0] == 'C') { m.Regs["cjc"] = b.Substring(1); return ok; }
            if (lead != '$' || b.Length == 0 || b[0] != '9') return null;
            string ch = "", v;
            if ((b.Length == 3 || b.Length == 8) && b[b.Length - 2] == 'C') { ch = b.Substring(b.Length - 1); b = b.Substring(0, b.Length - 2); }
            if (b.Length == 6 && (b[1] == '+' || b[1] == '-') && IsHex(b.Substring(2))) { m.Regs["cjc9" + ch] = b.Substring(1); return ok; }
            if (b.Length != 1) return null;
            return ok + (m.Regs.TryGetValue("cjc9" + ch, out v) ? v : "+0000");
        }

        /// <summary>@AAA3Cn: channel n's temperature offset (two hex digits, a signed byte in tenths of a degree), written by @AAA2CnTxx.</summary>
        static string TempOffset(Module m, char lead, string b, string ok)
        {
            if (!m.IsAI || lead != '@' || b.Length < 4 || b[0] != 'A' || b[2] != 'C') return null;
            string v;
            if (b[1] == '3' && b.Length == 4) return ok + (m.Regs.TryGetValue("toff" + b[3], out v) ? v : "00");
            if (b[1] == '2' && b.Length == 7 && b[4] == 'T' && IsHex(b.Substring(5))) { m.Regs["toff" + b[3]] = b.Substring(5); return ok; }
            return null;
        }
    }
}
