// Stand-in for the firmware of the data loggers (DL-10xx, CL-2xx): sensor offsets, alarm limits and modes, buzzer, power-on/safe DO, DIP switches (test-only DeviceSim).
using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace DeviceSim
{
    public static partial class Dcon
    {
        static bool IsLogger(Module m) { return m.Name.StartsWith("DL") || m.Name.StartsWith("CL"); }

        /// <summary>The reply to a logger command, or null when the command is not one (the other handlers answer it).</summary>
        static string Logger(Module m, char lead, string b, string ok)
        {
            if (!m.Regs.ContainsKey("TO"))
            {
                // Sensor offsets (@AAxxO and a value), buzzer enable mask and interval, power-on/safe DO.
                foreach (string k in new[] { "HO", "TO", "OO", "WSO", "PIO" }) m.Regs[k] = "+000.00";
                foreach (string k in new[] { "PSO", "PAO", "AO" }) m.Regs[k] = "+0000.0";
                foreach (string k in new[] { "CO", "C2", "NO", "SO", "H2", "VO", "PO", "P1O", "P10O", "WDO" }) m.Regs[k] = "+00000";
                m.Regs["LO"] = "+000000";
                m.Regs["BE"] = new string('0', Width(m)); m.Regs["BA"] = "05"; m.Regs["PS"] = "0000";
                // Logging: @AADLO overwrite, @AADLC sample mode, @AADLP period hhmmss, @AADLB / @AADLE start / end time.
                m.Regs["DLO"] = "0"; m.Regs["DLC"] = "0"; m.Regs["DLP"] = "000100"; m.Regs["DLB"] = "20260101000000"; m.Regs["DLE"] = "20261231235959";
            }
            // A light channel (modules.ini set.int=N) answers #AAN in whole units: >+000320.
            string ich;
            if (lead == '#' && IsHex(b) && m.Regs.TryGetValue("int", out ich) && Convert.ToInt32(b, 16).ToString() == ich)
                return ">+" + ((int)m.Ai[Convert.ToInt32(b, 16)]).ToString("000000");
            string ch = b.Length > 3 ? b.Substring(3) : "";
            Match lim = Regex.Match(b, @"^(HI|LO)([+-][0-9.]+)C([0-9A-F]+)$");
            if (lead == '@' && lim.Success) { m.Regs[lim.Groups[1].Value + "C" + Convert.ToInt32(lim.Groups[3].Value, 16)] = lim.Groups[2].Value; return ok; }
            if (lead == '@' && (b.StartsWith("RHC") || b.StartsWith("RLC")))
            {
                string v;
                return m.Regs.TryGetValue((b[1] == 'H' ? "HI" : "LO") + "C" + Convert.ToInt32(ch, 16), out v) ? ok + v : ok + "+000.00";
            }
            if (lead == '@' && b.StartsWith("RAC")) { string v; return ok + (m.Regs.TryGetValue("AM" + Convert.ToInt32(ch, 16), out v) ? v : "0"); }
            Match en = Regex.Match(b, @"^EA([ML])C([0-9A-F]+)$");
            if (lead == '@' && en.Success) { m.Regs["AM" + Convert.ToInt32(en.Groups[2].Value, 16)] = en.Groups[1].Value == "M" ? "1" : "2"; return ok; }
            if (lead == '@' && b.StartsWith("DAC")) { m.Regs["AM" + Convert.ToInt32(ch, 16)] = "0"; return ok; }
            if (lead == '@' && (b == "CA" || b.StartsWith("CHC") || b.StartsWith("CLC"))) return ok;
            if (lead == '@' && b == "RAO")
            {
                // High and low alarm flags: a channel with its alarm on whose reading is past a limit.
                uint hi = 0, lo = 0;
                for (int i = 0; i < m.AiCh; i++)
                {
                    string mode, h, l;
                    if (!m.Regs.TryGetValue("AM" + i, out mode) || mode == "0") continue;
                    if (m.Regs.TryGetValue("HIC" + i, out h) && m.Ai[i] > float.Parse(h, Inv)) hi |= 1u << i;
                    if (m.Regs.TryGetValue("LOC" + i, out l) && m.Ai[i] < float.Parse(l, Inv)) lo |= 1u << i;
                }
                return ok + hi.ToString("X" + Width(m)) + lo.ToString("X" + Width(m));
            }
            if (lead == '@' && b == "DLS") return ok + (m.Regs["DLC"] == "0" ? "0" : "1");   // logging while the sample mode is not stop
            if (lead == '@' && b == "DI") return ok + "0" + m.DoVal.ToString("X2") + "00";
            if (lead == '$' && b == "D" && m.Regs.ContainsKey("DIP")) return ok + m.Regs["DIP"];   // DIP switches (modules.ini set.DIP: rotary RR, switch bits DDDD)
            if (lead == '~' && b == "4") return ok + m.Regs["PS"];
            if (lead == '~' && b.Length == 5 && b[0] == '5' && IsHex(b.Substring(1))) { m.Regs["PS"] = b.Substring(1); return ok; }
            if (lead == '@' && !b.StartsWith("DO")) { string r = Generic(m, b, ok, "?" + m.AA); return r[0] == '!' ? r : null; }
            return null;
        }

        /// <summary>Hex digits of a per-channel mask: 2, 4, 6 or 8 as the channel count needs.</summary>
        static int Width(Module m) { return m.AiCh <= 8 ? 2 : m.AiCh <= 16 ? 4 : m.AiCh <= 24 ? 6 : 8; }
    }
}
