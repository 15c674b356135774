// Stand-in for the firmware of real DCON counter/frequency and encoder modules (7080, 7083): the counter settings (test-only DeviceSim).
using System;

namespace DeviceSim
{
    public static partial class Dcon
    {
        /// <summary>
        /// Counter commands whose read and write keys differ, or that act on the counter: preset
        /// (@AAPi value / @AAGi), clear ($AA6i loads the preset), encoder mode ($AADim / $AASi,
        /// mode and status nibbles), channel type ($AA7CiRtt / $AA8Ci), and on 8-channel modules
        /// the counting mask ($AA5mm / $AA6). Max counter ($AA3i), counting status ($AA5i), input
        /// mode ($AAB), gate mode ($AAA), XOR ($AAX), filter ($AA4, $AA0i), high-speed mode
        /// (@AAFH), frequency timeout (@AAFT), stop on overflow (@AASC), battery backup (@AABB)
        /// and inputs (@AADI) are generic registers with defaults. Null: not a counter command.
        /// </summary>
        static readonly System.Collections.Generic.HashSet<Module> CounterInit = new System.Collections.Generic.HashSet<Module>();

        /// <summary>A default value, unless modules.ini set one (set.KEY=VALUE).</summary>
        static void Def(Module m, string key, string v)
        {
            if (!m.Regs.ContainsKey(key)) m.Regs[key] = v;
        }

        static string Counter(Module m, char lead, string b, string ok, string bad)
        {
            if (CounterInit.Add(m))
            {
                Def(m, "B", "0"); Def(m, "A", "2"); Def(m, "X", "00"); Def(m, "4", "00");
                Def(m, "FH", "00"); Def(m, "FT", "0A"); Def(m, "SC", "FF"); Def(m, "BB", "00");
                if (m.DiCh == 0 && m.DoCh == 0) Def(m, "DI", "0000");
                if (m.CntCh == 8) Def(m, "5", "FF");
                for (int i = 0; i < m.CntCh; i++)
                {
                    string n = i.ToString("X1");
                    Def(m, "G" + n, "00000000");
                    Def(m, "3" + n, "FFFFFFFF");
                    Def(m, "5" + n, "1");
                    Def(m, "S" + n, "30");
                    Def(m, "0" + n, "00001");
                    Def(m, "T" + n, m.TT.ToString("X2"));
                }
            }
            if (lead == '$' && m.CntCh == 8 && b == "6") return ok + m.Regs["5"];
            if (lead == '$' && m.CntCh == 8 && b.Length == 3 && b[0] == '5' && IsHex(b)) { m.Regs["5"] = b.Substring(1); return ok; }
            if (lead == '$' && b.Length == 3 && b.StartsWith("8C") && m.Regs.ContainsKey("T" + b[2]))
                return ok + "C" + b[2] + "R" + m.Regs["T" + b[2]];
            if (lead == '$' && b.Length == 6 && b.StartsWith("7C") && b[3] == 'R' && m.Regs.ContainsKey("T" + b[2]))
            {
                m.Regs["T" + b[2]] = b.Substring(4).ToUpperInvariant();
                return ok;
            }
            int ch = b.Length >= 2 && Uri.IsHexDigit(b[1]) ? Convert.ToInt32(b.Substring(1, 1), 16) : -1;
            if (ch < 0 || ch >= m.CntCh) return null;
            string c = ch.ToString("X1");
            if (lead == '@' && b[0] == 'G' && b.Length == 2) return ok + m.Regs["G" + c];
            if (lead == '@' && b[0] == 'P' && b.Length == 10 && IsHex(b.Substring(2)))
            {
                m.Regs["G" + c] = b.Substring(2).ToUpperInvariant();
                return ok;
            }
            if (lead == '$' && b[0] == '6' && b.Length == 2)
            {
                m.Counter[ch] = Convert.ToUInt32(m.Regs["G" + c], 16);
                return ok;
            }
            if (lead == '$' && b[0] == 'S' && b.Length == 2) return ok + m.Regs["S" + c];
            if (lead == '$' && b[0] == 'D' && b.Length == 3 && Uri.IsHexDigit(b[2]))
            {
                m.Regs["S" + c] = b.Substring(2, 1).ToUpperInvariant() + "0";
                return ok;
            }
            return null;
        }
    }
}
