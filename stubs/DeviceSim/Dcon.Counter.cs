// Stand-in for the firmware of real DCON counter/frequency and encoder modules (7080, 7083): the counter settings (test-only DeviceSim).
using System;

namespace DeviceSim
{
    public static partial class Dcon
    {
        /// <summary>
        /// Counter commands whose read and write keys differ, or that act on the counter: preset
        /// (@AAPi value / @AAGi), clear ($AA6i loads the preset), encoder mode ($AADim / $AASi,
        /// mode and status nibbles). Max counter ($AA3i), counting status ($AA5i), input mode
        /// ($AAB) and gate mode ($AAA) are generic registers with defaults. Null: not a counter command.
        /// </summary>
        static string Counter(Module m, char lead, string b, string ok, string bad)
        {
            if (!m.Regs.ContainsKey("B"))
            {
                m.Regs["B"] = "0"; m.Regs["A"] = "2";
                for (int i = 0; i < m.CntCh; i++)
                {
                    m.Regs["G" + i.ToString("X1")] = "00000000";
                    m.Regs["3" + i.ToString("X1")] = "FFFFFFFF";
                    m.Regs["5" + i.ToString("X1")] = "1";
                    m.Regs["S" + i.ToString("X1")] = "30";
                }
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
