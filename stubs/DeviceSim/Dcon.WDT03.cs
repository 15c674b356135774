// Stand-in for the WDT03 watchdog module's firmware: its host watchdog timer is a 4-digit hex count of 30 ms steps (test-only DeviceSim).
namespace DeviceSim
{
    public static partial class Dcon
    {
        /// <summary>~AA2 reads "!AA" + enable + TTTT, ~AA3ETTTT sets them; other requests go on to the common commands (null).</summary>
        static string Wdt03(Module m, char lead, string b, string ok)
        {
            if (m.Name != "WDT03" || lead != '~') return null;
            string t;
            if (b == "2") return ok + m.WdtEnable.ToString("X1") + (m.Regs.TryGetValue("wdt03", out t) ? t : "0064");
            if (b.Length != 6 || b[0] != '3' || !IsHex(b.Substring(1))) return null;
            m.WdtEnable = (byte)(b[1] - '0');
            m.Regs["wdt03"] = b.Substring(2).ToUpperInvariant();
            return ok;
        }
    }
}
