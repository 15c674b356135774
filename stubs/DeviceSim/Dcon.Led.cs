// Stand-in for the LED display commands of the real 70xxD modules (test-only DeviceSim).
namespace DeviceSim
{
    public static partial class Dcon
    {
        /// <summary>$AA8 / $AA8V: LED mode (1 at the start); $AA9 / $AA9(data): LED data. Null otherwise.</summary>
        static string Led(Module m, char lead, string b, string ok)
        {
            if (lead != '$' || !m.Name.StartsWith("70") || !m.Name.EndsWith("D") || b.Length == 0 || (b[0] != '8' && b[0] != '9') || b.StartsWith("8C")) return null;
            string key = "led" + b[0], v;
            if (b.Length > 1) { m.Regs[key] = b.Substring(1); return ok; }
            return ok + (m.Regs.TryGetValue(key, out v) ? v : b == "8" ? "1" : "");
        }
    }
}
