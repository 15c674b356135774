// Stand-in for the GPS-721 firmware (part 048): position $AAG, date $AAGD/$AAGU, mode ~AAM[n], satellite system ~AAS[n] (test-only DeviceSim).
namespace DeviceSim
{
    public static partial class Dcon
    {
        static string Gps(Module m, char lead, string b, string ok)
        {
            if (!m.Name.StartsWith("GPS")) return null;
            string v;
            if (lead == '$' && b == "G") return ok + "083015.000,N,2502.1234,E,12131.5678,1,8";
            if (lead == '$' && b == "GD") return ok + "131226";
            if (lead == '$' && b == "GU") return ok;
            if (lead != '~' || b.Length < 1 || (b[0] != 'M' && b[0] != 'S')) return null;
            string key = "gps" + b[0];
            if (b.Length == 1) return ok + (m.Regs.TryGetValue(key, out v) ? v : "0");
            m.Regs[key] = b.Substring(1);
            return ok;
        }
    }
}
