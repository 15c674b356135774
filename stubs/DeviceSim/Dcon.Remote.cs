// Stand-in for the firmware of a remote I/O unit (a DCON controller with I/O slots; test-only DeviceSim).
using System;
using System.Linq;

namespace DeviceSim
{
    public static partial class Dcon
    {
        /// <summary>The unit names that the search expands into slots (ClientPort's list).</summary>
        static readonly string[] Units = { "8KE4", "8KE8", "8430", "8830", "8431", "8831", "8441", "8841", "8410", "8810", "8411", "8811", "iP-8411", "iP-8811" };

        static bool IsUnit(Module m) { return Units.Contains(m.Name); }

        /// <summary>~AALnv: a unit's LED n (1-3) set to v, read back by ~AALR; ~AADVddddd: the digits of its display, read back by ~AADR; null for anything else.</summary>
        static string Unit(Module m, string b, string ok)
        {
            string leds;
            if (IsUnit(m) && b.Length > 2 && b.StartsWith("DV") && m.Regs.ContainsKey("DR")) { m.Regs["DR"] = b.Substring(2); return ok; }
            if (!IsUnit(m) || b.Length != 3 || b[0] != 'L' || !m.Regs.TryGetValue("LR", out leds)) return null;
            int n = b[1] - '1';
            if (n < 0 || n >= leds.Length || (b[2] != '0' && b[2] != '1')) return null;
            m.Regs["LR"] = leds.Substring(0, n) + b[2] + leds.Substring(n + 1);
            return ok;
        }

        /// <summary>A request "S" + slot + command to a unit goes to the module in that slot (slot=n in modules.ini).</summary>
        static bool InSlot(Bus bus, ref Module m, ref string body)
        {
            if (!IsUnit(m) || body.Length < 2 || body[0] != 'S' || !char.IsDigit(body[1])) return false;
            int slot = body[1] - '0';
            int addr = m.Addr;
            Module s = bus.Modules.FirstOrDefault(x => x.Addr == addr && x.Slot == slot);
            if (s == null) return false;
            m = s;
            body = body.Substring(2);
            return true;
        }

        /// <summary>A slot module's replies carry the unit's address ("!AA" + data) where a module on the bus has none.</summary>
        static string SlotDispatch(Bus bus, Module m, char lead, string b)
        {
            string ok = "!" + m.AA;
            if (lead == '$' && b == "6" && m.AiCh + m.AoCh == 0) return ok + DoHex(m) + DiHex(m);
            if (lead == '#' && b.Length == 2 && b[0] == 'C' && IsHex(b.Substring(1)))
            {
                int ch = Convert.ToInt32(b.Substring(1), 16);
                if (m.IsCounter) { m.Tick(); return ch < m.CntCh ? ">" + m.Counter[ch].ToString("X8") : "?" + m.AA; }
                if (m.AiCh > 0) return Dispatch(bus, m, lead, b.Substring(1));  // #AASnCi: AI channel i
                return ch < m.DiCh ? ok + (m.DiCounter[ch] % 100000).ToString("00000") : "?" + m.AA;
            }
            if (lead == '~' && b == "4PS") return ok + "0";
            // #AASnUcccc: a universal DI/DO module's channel directions (bit 1 = DO), read back by $AASnU2.
            if (lead == '#' && b.Length == 5 && b[0] == 'U' && IsHex(b.Substring(1)) && m.Regs.ContainsKey("U2")) { m.Regs["U2"] = b.Substring(1); return ">"; }
            // $AASnCcB / $AASnCcAttff: a channel's type code and format (set.CcB=ttff).
            string cfg = b.Length == 7 && b[0] == 'C' && b[2] == 'A' ? "C" + b[1] + "B" : null;
            if (lead == '$' && cfg != null && IsHex(b.Substring(b.Length - 4)) && m.Regs.ContainsKey(cfg)) { m.Regs[cfg] = b.Substring(b.Length - 4); return ok; }
            // $AASnCc6: clear counter c of a slot counter module.
            if (lead == '$' && m.IsCounter && b.Length == 3 && b[0] == 'C' && b[2] == '6' && Uri.IsHexDigit(b[1]) && Convert.ToInt32(b.Substring(1, 1), 16) < m.CntCh) { m.Counter[Convert.ToInt32(b.Substring(1, 1), 16)] = 0; return ok; }
            // A slot module's configuration: $AASnB reads type and format, $AASnAttff writes them; $AASnCiS an AI channel's alarms (none).
            if (lead == '$' && b == "B") return ok + m.TT.ToString("X2") + m.FF.ToString("X2");
            if (lead == '$' && b.Length == 5 && b[0] == 'A' && IsHex(b.Substring(1)))
            {
                m.TT = Convert.ToByte(b.Substring(1, 2), 16);
                m.FF = Convert.ToByte(b.Substring(3, 2), 16);
                return ok;
            }
            if (lead == '$' && b.Length == 3 && b[0] == 'C' && b[2] == 'S') return ok + "00";
            // An AO slot module: $AASn8Ci / $AASn7CiRtt channel type, $AASnCi6 the output of channel i
            if (m.IsAO && lead == '$' && b.Length == 3 && b.StartsWith("8C")) return ok + "C" + b[2] + "R" + m.ChType[b[2] - '0'].ToString("X2");
            if (m.IsAO && lead == '$' && b.Length == 6 && b.StartsWith("7C") && b[3] == 'R') { m.ChType[b[2] - '0'] = Convert.ToByte(b.Substring(4), 16); return ok; }
            if (m.IsAO && lead == '$' && b.Length == 3 && b[0] == 'C') return Dispatch(bus, m, lead, b.Substring(2) + b[1]);
            if (m.IsAO && lead == '#' && b.Length > 2 && b[0] == 'C') return Dispatch(bus, m, lead, b.Substring(1));  // #AASnCi(data): write channel i
            return Dispatch(bus, m, lead, b);
        }

        /// <summary>Hex digits of the host watchdog time in ~AA2 / ~AA3ETT: 3 on a unit (a WDT03's 4 are in Dcon.WDT03.cs).</summary>
        static int WdtDigits(Module m) { return IsUnit(m) ? 3 : 2; }
    }
}
