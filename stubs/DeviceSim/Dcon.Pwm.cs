// Stand-in for the firmware of real DCON PWM and DI pulse modules: PWM power-on/safe values, output
// inversion, synchronous start, save, and the 32-channel DI counter, pulse period/level/duty,
// filter time and period timeout (test-only DeviceSim).
using System;

namespace DeviceSim
{
    public static partial class Dcon
    {
        /// <summary>The reply to a PWM or DI pulse command, or null when b is none of them.</summary>
        static string Pwm(Module m, char lead, string b, string ok)
        {
            if (m.IsPwm && lead == '~')
            {
                string w = "X" + ToByteCount(m.PwmCh) * 2;
                if (b == "4P") return ok + m.PowerOnValue.ToString(w);
                if (b == "4S") return ok + m.SafeValue.ToString(w);
                if (b.Length > 2 && (b.StartsWith("6P") || b.StartsWith("6S")) && IsHex(b.Substring(2)))
                {
                    uint v = Convert.ToUInt32(b.Substring(2), 16) & Mask(m.PwmCh);
                    if (b[1] == 'P') m.PowerOnValue = v; else m.SafeValue = v;
                    return ok;
                }
            }
            // ~AAD: the output inversion of a PWM module, the DI inversion (bit 0) of a 32-channel DI module.
            if ((m.IsPwm || m.DiCh > 16) && lead == '~')
            {
                if (b == "D") return ok + Reg(m, "~D", "00");
                if (b.Length == 3 && b[0] == 'D' && IsHex(b.Substring(1))) { m.Regs["~D"] = b.Substring(1); return ok; }
            }
            if (m.IsPwm && lead == '$' && (b == "W" || b == "Y0" || b == "Y1")) return ok;
            // @AADI: a 7088 answers its PWM byte and DI byte; other PWM modules (the 8088) their PWM states as one word, as the program reads them.
            if (m.IsPwm && lead == '@' && b == "DI" && !m.Name.StartsWith("7088")) return ok + m.DoVal.ToString(m.PwmCh > 16 ? "X8" : "X4");
            // $AACiD<duty>: a duty outside 0-100 % is refused, as the module does.
            float duty;
            int d = b.IndexOf('D');
            if (m.IsPwm && lead == '$' && b.StartsWith("C") && d > 1 && d < b.Length - 1
                && float.TryParse(b.Substring(d + 1), System.Globalization.NumberStyles.Float, Inv, out duty) && (duty < 0 || duty > 100))
                return "?" + m.AA;
            if (m.DiCh <= 16) return null;
            // 32-channel DI: two-digit channels; channel n sees a 1000 ms pulse, high for 100*(1 + n % 9) ms.
            string c = b.Length == 2 ? b : b.Length >= 3 ? b.Substring(1, 2) : "";
            int n = c.Length == 2 && IsHex(c) ? Convert.ToInt32(c, 16) : -1;
            if (n >= 0 && n < m.DiCh)
            {
                uint high = (uint)(100 * (1 + n % 9));
                if (lead == '#' && b.Length == 2) return ok + m.DiCounter[n].ToString("X8");
                if (lead == '#' && b.Length == 3 && "PHL".IndexOf(b[0]) >= 0)
                    return ok + (b[0] == 'P' ? 1000u : b[0] == 'H' ? high : 1000u - high).ToString("X8");
                if (lead == '$' && b.Length == 4 && b[0] == 'C' && b[3] == 'D') return ok + (high / 10f).ToString("00.0", Inv);
            }
            if (lead == '~' && (b.StartsWith("SF") || b.StartsWith("PT")))
            {
                if (b.Length == 2) return ok + Reg(m, "~" + b, "0000");
                if (b.Length == 6 && IsHex(b.Substring(2))) { m.Regs["~" + b.Substring(0, 2)] = b.Substring(2); return ok; }
            }
            return null;
        }

        static string Reg(Module m, string key, string initial)
        {
            string v;
            return m.Regs.TryGetValue(key, out v) ? v : initial;
        }
    }
}
