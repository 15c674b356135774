// Stand-in for the channel select, linear mapping and alarm limit commands of a real 7016 strain gauge module (test-only DeviceSim).
namespace DeviceSim
{
    public static partial class Dcon
    {
        /// <summary>
        /// $AA3: channel select (0, 1 single, 2 both); $AA3N selects N, $AA332 both; @AADI: alarm
        /// status (0 off), DO and DI; ~AA4 / ~AA5PPSS: DO power-on and safe values; @AAA / @AAAn:
        /// linear mapping off/on; @AA6 / @AA7 (+ two 7-character values): source / target range;
        /// @AALO / @AAHI (+ value): alarm limits, read with @AARL / @AARH. Null otherwise.
        /// </summary>
        static string Strain(Module m, char lead, string b, string ok)
        {
            if (!m.Name.StartsWith("7016")) return null;
            if (lead == '@' && b == "DI") return ok + "0" + DoHex(m) + DiHex(m);
            if (lead == '~' && b == "4") return ok + m.PowerOnValue.ToString("X2") + m.SafeValue.ToString("X2");
            if (lead == '~' && b.Length == 5 && b[0] == '5' && IsHex(b.Substring(1)))
            {
                m.PowerOnValue = System.Convert.ToUInt32(b.Substring(1, 2), 16);
                m.SafeValue = System.Convert.ToUInt32(b.Substring(3), 16);
                return ok;
            }
            string lin = b == "RL" ? "LO" : b == "RH" ? "HI" : b.StartsWith("LO") || b.StartsWith("HI") ? b.Substring(0, 2)
                : b.Length > 0 && "A67".IndexOf(b[0]) >= 0 ? b.Substring(0, 1) : null;
            if (lead == '@' && lin != null)
            {
                string v;
                if (b == lin || b == "RL" || b == "RH")
                    return ok + (m.Regs.TryGetValue("lin" + lin, out v) ? v : lin == "A" ? "0" : lin == "HI" ? "+10.000" : lin == "LO" ? "-10.000" : "-10.000+10.000");
                if (lin == "A" ? b.Length == 2 && IsHex(b.Substring(1)) : lin.Length == 2 || b.Length == 15)
                {
                    m.Regs["lin" + lin] = b.Substring(lin.Length);
                    return ok;
                }
                return "?" + m.AA;
            }
            if (lead != '$' || b.Length == 0 || b[0] != '3') return null;
            string sel;
            if (b == "3") return ok + (m.Regs.TryGetValue("sel", out sel) ? sel : "2");
            if (b == "332" || b.Length == 2) { m.Regs["sel"] = b.Length == 2 ? b.Substring(1) : "2"; return ok; }
            return null;
        }
    }
}
