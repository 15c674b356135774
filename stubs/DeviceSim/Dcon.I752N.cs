// Stand-in for the firmware of a 752x serial converter and its further COM ports (test-only DeviceSim).
namespace DeviceSim
{
    public static partial class Dcon
    {
        /// <summary>
        /// $AABc / $AADc / $AAPc / $AAOc / $AATc (c: 0 or 1) read a port's baud, data bits, parity,
        /// stop bits, end char; the same with a value after c sets it (set.Bc=... in modules.ini).
        /// Null: not such a command or not a 752x port.
        /// </summary>
        static string I752N(Module m, char lead, string b, string ok)
        {
            if (lead != '$' || b.Length < 2 || "BDPOT".IndexOf(b[0]) < 0 || (b[1] != '0' && b[1] != '1')) return null;
            string key = b.Substring(0, 2), v;
            if (!m.Regs.TryGetValue(key, out v)) return null;
            if (b.Length == 2) return ok + v;
            m.Regs[key] = b.Substring(2);
            return ok;
        }
    }
}
