// Stand-in for the firmware of a remote I/O unit (a DCON controller with I/O slots; test-only DeviceSim).
using System.Linq;

namespace DeviceSim
{
    public static partial class Dcon
    {
        /// <summary>The unit names that the search expands into slots (ClientPort's list).</summary>
        static readonly string[] Units = { "8KE4", "8KE8", "8430", "8830", "8431", "8831", "8441", "8841", "8410", "8810", "8411", "8811", "iP-8411", "iP-8811" };

        static bool IsUnit(Module m) { return Units.Contains(m.Name); }

        /// <summary>~AALnv: a unit's LED n (1-3) set to v, read back by ~AALR; null for anything else.</summary>
        static string Unit(Module m, string b, string ok)
        {
            string leds;
            if (!IsUnit(m) || b.Length != 3 || b[0] != 'L' || !m.Regs.TryGetValue("LR", out leds)) return null;
            int n = b[1] - '1';
            if (n < 0 || n >= leds.Length || (b[2] != '0' && b[2] != '1')) return null;
            m.Regs["LR"] = leds.Substring(0, n) + b[2] + leds.Substring(n + 1);
            return ok;
        }

        /// <summary>Hex digits of the host watchdog time in ~AA2 / ~AA3ETT: 3 on a unit, 4 on a WDT03.</summary>
        static int WdtDigits(Module m) { return m.Name == "WDT03" ? 4 : IsUnit(m) ? 3 : 2; }
    }
}
