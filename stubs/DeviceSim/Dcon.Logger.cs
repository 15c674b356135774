// Stand-in for the firmware of the data loggers (DL-10xx, CL-2xx): sensor offsets, alarm limits and modes, buzzer, power-on/safe DO (test-only DeviceSim).
using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace DeviceSim
{
    public static partial class Dcon
    {
        /// <summary>The data loggers and controllers, and the iSN-301, whose window uses their buzzer, alarm and power-on/safe commands.</summary>
        static bool IsLogger(Module m) { return m.Name.StartsWith("DL") || m.Name.StartsWith("CL") || m.Name == "iSN301"; }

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
                // Sea-level pressure @AASP (hPa), display backlight @AABL (hex), CO2 auto baseline @AAABC (on).
                m.Regs["SP"] = "1013.25"; m.Regs["BL"] = "FF"; m.Regs["ABC"] = "1";
            }
            // A light channel (modules.ini set.int=N) answers #AAN in whole units: >+000320.
            string ich;
            if (lead == '#' && IsHex(b) && m.Regs.TryGetValue("int", out ich) && Convert.ToInt32(b, 16).ToString() == ich)
                return ">+" + ((int)m.Ai[Convert.ToInt32(b, 16)]).ToString("000000");
            string alarm = AiAlarm(m, lead, b, ok, false);
            if (alarm != null) return alarm;
            if (lead == '@' && b == "SPS") return ok;                                          // sea-level pressure saved
            if (lead == '@' && b == "DLS") return ok + (m.Regs["DLC"] == "0" ? "0" : "1");   // logging while the sample mode is not stop
            if (lead == '@' && b == "DI") return ok + "0" + m.DoVal.ToString("X2") + "00";
            if (lead == '~' && b == "4") return ok + m.Regs["PS"];
            if (lead == '~' && b.Length == 5 && b[0] == '5' && IsHex(b.Substring(1))) { m.Regs["PS"] = b.Substring(1); return ok; }
            if (lead == '@' && !b.StartsWith("DO")) { string r = Generic(m, b, ok, "?" + m.AA); return r[0] == '!' ? r : null; }
            return null;
        }

        /// <summary>
        /// The AI alarm commands of the loggers, the PIR sensors, the iSN-301 and the 7016: limits
        /// @AAHI/@AALO and a value with "C" and a channel (wide: also without, for the first
        /// channel), read by @AARHCn/@AARLCn (@AARH/@AARL); modes @AAEAM/@AAEAL/@AADA with "C" and a
        /// channel (or without), read by @AARACn; latch clears; the high/low alarm flags @AARAO. Null otherwise.
        /// </summary>
        static string AiAlarm(Module m, char lead, string b, string ok, bool wide)
        {
            if (lead != '@') return null;
            string ch = wide ? "(?:C([0-9A-F]+))?$" : "C([0-9A-F]+)$", v;
            Match lim = Regex.Match(b, @"^(HI|LO)([+-][0-9.]+)" + ch);
            if (lim.Success) { m.Regs[lim.Groups[1].Value + "C" + AlarmCh(lim.Groups[3].Value)] = lim.Groups[2].Value; return ok; }
            Match rd = Regex.Match(b, @"^R([HL])" + ch);
            if (rd.Success) return ok + (m.Regs.TryGetValue((rd.Groups[1].Value == "H" ? "HI" : "LO") + "C" + AlarmCh(rd.Groups[2].Value), out v) ? v : "+000.00");
            Match mode = Regex.Match(b, @"^RAC([0-9A-F]+)$");
            if (mode.Success) return ok + AlarmMode(m, AlarmCh(mode.Groups[1].Value));
            Match en = Regex.Match(b, @"^EA([ML])" + ch);
            if (en.Success) { m.Regs["AM" + AlarmCh(en.Groups[2].Value)] = en.Groups[1].Value == "M" ? "1" : "2"; return ok; }
            Match dis = Regex.Match(b, @"^DA" + ch);
            if (dis.Success) { m.Regs["AM" + AlarmCh(dis.Groups[1].Value)] = "0"; return ok; }
            if (b == "CA" || b.StartsWith("CHC") || b.StartsWith("CLC")) return ok;
            if (b == "RAO")
            {
                // High and low alarm flags: a channel with its alarm on whose reading is past a limit.
                uint hi = 0, lo = 0;
                for (int i = 0; i < m.AiCh; i++)
                {
                    string h, l;
                    if (AlarmMode(m, i) == "0") continue;
                    if (m.Regs.TryGetValue("HIC" + i, out h) && m.Ai[i] > float.Parse(h, Inv)) hi |= 1u << i;
                    if (m.Regs.TryGetValue("LOC" + i, out l) && m.Ai[i] < float.Parse(l, Inv)) lo |= 1u << i;
                }
                return ok + hi.ToString("X" + Width(m)) + lo.ToString("X" + Width(m));
            }
            return null;
        }

        static int AlarmCh(string hex) { return hex.Length == 0 ? 0 : Convert.ToInt32(hex, 16); }

        /// <summary>The alarm mode of a channel: 0 disabled, 1 momentary, 2 latch.</summary>
        static string AlarmMode(Module m, int ch) { string v; return m.Regs.TryGetValue("AM" + ch, out v) ? v : "0"; }

        /// <summary>Hex digits of a per-channel mask: 2, 4, 6 or 8 as the channel count needs.</summary>
        static int Width(Module m) { return m.AiCh <= 8 ? 2 : m.AiCh <= 16 ? 4 : m.AiCh <= 24 ? 6 : 8; }
    }
}
