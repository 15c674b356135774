// Stand-in for the 7016 strain gauge module's own commands (channel select, linear mapping, excitation output, DI counter, AI alarm) (test-only DeviceSim).
namespace DeviceSim
{
    public static partial class Dcon
    {
        /// <summary>
        /// $AA3: channel select (0, 1 single, 2 both); $AA3N selects N, $AA332 both; @AADI: alarm
        /// status, DO and DI; ~AA4 / ~AA5PPSS: DO power-on and safe values; the excitation output
        /// (AO 0): $AA6 reads, $AA7 and a value writes, $AAS makes it the power-on value; @AARE /
        /// @AACE: the DI counter; the AI alarm (limits @AAHI / @AALO, read with @AARH / @AARL);
        /// @AAA / @AAAn: linear mapping off/on; @AA6 / @AA7 (+ two 7-character values): source /
        /// target range. Null otherwise (no ~AAHB: the window has half-bridge boxes for the 87016 only).
        /// </summary>
        static string Strain(Module m, char lead, string b, string ok)
        {
            if (!m.Name.StartsWith("7016")) return null;
            string v = AiAlarm(m, lead, b, ok, true);
            float f;
            if (v != null) return v;
            if (lead == '@' && b == "DI") return ok + AlarmMode(m, 0) + DoHex(m) + DiHex(m);
            if (lead == '@' && b == "RE") return ok + (m.DiCounter[0] % 100000).ToString("00000");
            if (lead == '@' && b == "CE") { m.DiCounter[0] = 0; return ok; }
            if (lead == '$' && b == "6") return ok + Eng(m.Ao[0]);
            if (lead == '$' && b.Length > 1 && b[0] == '7' && float.TryParse(b.Substring(1), System.Globalization.NumberStyles.Float, Inv, out f)) { m.Ao[0] = f; return ok; }
            if (lead == '$' && b == "S") { m.AoPower[0] = m.Ao[0]; return ok; }
            if (lead == '~' && b == "4") return ok + m.PowerOnValue.ToString("X2") + m.SafeValue.ToString("X2");
            if (lead == '~' && b.Length == 5 && b[0] == '5' && IsHex(b.Substring(1)))
            {
                m.PowerOnValue = System.Convert.ToUInt32(b.Substring(1, 2), 16);
                m.SafeValue = System.Convert.ToUInt32(b.Substring(3), 16);
                return ok;
            }
            string lin = b.Length > 0 && "A67".IndexOf(b[0]) >= 0 ? b.Substring(0, 1) : null;
            if (lead == '@' && lin != null)
            {
                if (b == lin)
                    return ok + (m.Regs.TryGetValue("lin" + lin, out v) ? v : lin == "A" ? "0" : "-10.000+10.000");
                if (lin == "A" ? b.Length == 2 && IsHex(b.Substring(1)) : b.Length == 15)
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
