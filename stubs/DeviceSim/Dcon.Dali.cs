// Stand-in for the LC-305 DALI master's firmware and one DALI lamp behind it (test-only DeviceSim).
using System;

namespace DeviceSim
{
    public static partial class Dcon
    {
        /// <summary>
        /// @AADCnAACC sends DALI command CC to address AA (A3: into the DTR; odd: a command, 42-47 store
        /// the DTR as max/min/failure/power-on level, fade time/rate, 64-79 as scene, 160-191 query);
        /// @AADSn reads "!AA" + answer + state (05 answered, 03 no answer) for both indexes; @AADF1 starts
        /// the bus search, @AADF reads its state (0: done), @AADP the map (the lamp at address 0).
        /// </summary>
        static string Dali(Module m, char lead, string b, string ok)
        {
            if (m.Name != "LC305" || lead != '@' || b.Length < 2 || b[0] != 'D') return null;
            string v;
            if (b == "DF1") return ok;
            if (b == "DF") return ok + "0";
            if (b == "DP") return ok + "0000000000000001";
            if (b.StartsWith("DS")) return ok + (m.Regs.TryGetValue("dali.resp", out v) ? v : "0000") + "0000";
            if (!b.StartsWith("DC") || b.Length != 7 || !IsHex(b.Substring(3))) return null;
            int addr = Convert.ToInt32(b.Substring(3, 2), 16), cmd = Convert.ToInt32(b.Substring(5, 2), 16);
            int dtr = DaliGet(m, "dtr"), resp = -1;
            if (addr == 0xA3) m.Regs["dali.dtr"] = cmd.ToString();
            else if (addr % 2 == 0) m.Regs["dali.160"] = cmd.ToString();
            else if (cmd >= 42 && cmd <= 45) m.Regs["dali." + new[] { 161, 162, 164, 163 }[cmd - 42]] = dtr.ToString();
            else if (cmd == 46 || cmd == 47)
            {
                int f = DaliGet(m, "165");
                m.Regs["dali.165"] = (cmd == 46 ? (dtr << 4) | (f & 15) : (f & 0xF0) | (dtr & 15)).ToString();
            }
            else if (cmd >= 64 && cmd < 80) m.Regs["dali." + (cmd + 112)] = dtr.ToString();
            else if (cmd >= 80 && cmd < 96) m.Regs["dali." + (cmd + 96)] = "255";
            else if (cmd >= 160) resp = DaliGet(m, cmd.ToString());
            m.Regs["dali.resp"] = resp < 0 ? "0003" : (resp & 0xFF).ToString("X2") + "05";
            return ok;
        }

        static int DaliGet(Module m, string k)
        {
            string v;
            return m.Regs.TryGetValue("dali." + k, out v) ? int.Parse(v) : 0;
        }
    }
}
