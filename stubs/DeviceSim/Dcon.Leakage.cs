// Stand-in for the firmware of the leakage modules LC291 and iSN101 (part 058's frmLeakage): alarm modes, latch clear, alarm status and leakage index (test-only DeviceSim).
namespace DeviceSim
{
    public static partial class Dcon
    {
        /// <summary>@AARACn reads the mode (0 disabled, 1 momentary, 2 latch) that @AADACn / @AAEAMCn / @AAEALCn write; @AALT reads and @AALTnn writes the index.</summary>
        static string Leakage(Module m, char lead, string b, string ok)
        {
            if (lead != '@' || (m.Name != "LC291" && m.Name != "iSN101")) return null;
            string v;
            if (b.StartsWith("RAC")) return ok + (m.Regs.TryGetValue("AC" + b.Substring(3), out v) ? v : "0");
            if (b.StartsWith("DAC")) { m.Regs["AC" + b.Substring(3)] = "0"; return ok; }
            if (b.StartsWith("EAMC") || b.StartsWith("EALC")) { m.Regs["AC" + b.Substring(4)] = b[2] == 'M' ? "1" : "2"; return ok; }
            if (b == "CA" || b.StartsWith("CLC")) return ok;
            if (b == "RAO") return ok + "0000";
            if (b == "LT" || b == "LTV") return ok + (m.Regs.TryGetValue("LT", out v) ? v : "10");
            if (b.StartsWith("LT")) { m.Regs["LT"] = b.Substring(2); return ok; }
            return null;
        }
    }
}
