// Stand-in for a real I/O module: the settings and values one simulated module keeps in memory (test-only DeviceSim).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace DeviceSim
{
    public enum Proto { Dcon = 0, Rtu = 1 }

    /// <summary>
    /// One simulated module. Everything the program can write (address, type code, baud code,
    /// format/checksum byte, name, protocol, channel types, outputs, generic registers) lives here,
    /// so a later read answers with what was written.
    /// </summary>
    public class Module
    {
        public int Addr;
        public string Name;
        public byte TT, CC, FF;
        public string Firmware;
        public int AiCh, AoCh, DiCh, DoCh, CntCh, PwmCh;
        public Proto Protocol;
        public int Parity;               // 0 N81, 1 N82, 2 even, 3 odd
        public int Slot = -1;            // slot of the remote unit at the same address (slot=n), -1 on the bus
        public string Port;              // port=COMn: a USB module, answering on that port only
        public int InitCC = -1;          // init=1: wired in INIT* state, answering at its listed baud code (kept here), without checksum

        public float[] Ai;               // analog inputs (engineering units)
        public byte[] ChType;            // per-channel type code (AI: $AA7CiRrr, AO: $AA9NTTS; a module with both keeps its AO channels' after its AI channels')
        public byte[] AoSlew;
        public float[] Ao;               // analog outputs
        public float[] AoPower, AoSafe;  // power-on and safe values ($AA4N / ~AA5N take the current output)
        public uint AiEnable;            // channel-enable mask ($AA5VV / $AA6)
        public uint DoVal, DiVal;
        public uint[] Counter;
        public uint[] DiCounter;
        public byte WdtEnable;
        public ushort WdtTimeout = 0xFF;
        public uint SafeValue, PowerOnValue;
        public int ModuleStatus;
        public readonly Dictionary<string, string> Regs = new Dictionary<string, string>();   // generic DCON get/set values
        public readonly Dictionary<int, ushort> Holding = new Dictionary<int, ushort>();       // Modbus holding registers not mapped to AO
        public readonly Dictionary<int, bool> ExtraCoils = new Dictionary<int, bool>();
        public readonly HashSet<int> NoCoils = new HashSet<int>();                             // coils whose write is refused (exception 02)

        public bool ChecksumOn { get { return InitCC < 0 && (FF & 0x40) != 0; } }
        public int DataFormat { get { return FF & 0x03; } }
        public string AA { get { return Addr.ToString("X2"); } }

        public bool IsAI { get { return AiCh > 0; } }
        public bool IsAO { get { return AoCh > 0; } }
        public bool IsCounter { get { return CntCh > 0; } }
        public bool IsPwm { get { return PwmCh > 0; } }
        public bool IsDio { get { return (DiCh > 0 || DoCh > 0) && !IsAI && !IsAO && !IsCounter; } }

        /// <summary>Full scale of the module's range, used for hex and %FSR formats.</summary>
        public float FullScale(int ch)
        {
            byte t = (ChType != null && ch < ChType.Length) ? ChType[ch] : TT;
            switch (t)
            {
                case 0x00: return 0.015f;
                case 0x01: return 0.05f;
                case 0x02: return 0.1f;
                case 0x03: return 0.5f;
                case 0x04: return 1f;
                case 0x05: return 2.5f;
                case 0x06: return 20f;
                case 0x07: return 20f;
                case 0x08: return 10f;
                case 0x09: return 5f;
                case 0x0A: return 1f;
                case 0x0B: return 0.5f;
                case 0x0C: return 0.15f;
                case 0x0D: return 20f;
                case 0x30: case 0x31: return 20f;
                case 0x32: return 10f;
                case 0x33: return 10f;
                case 0x34: return 5f;
                case 0x35: return 5f;
            }
            if (t >= 0x0E && t <= 0x19) return 1372f;   // thermocouples
            if (t >= 0x20 && t <= 0x2F) return 600f;    // RTDs
            return 100f;
        }

        public static List<Module> Load(string path)
        {
            var list = new List<Module>();
            int lineNo = 0;
            foreach (string raw in File.ReadAllLines(path))
            {
                lineNo++;
                string line = raw;
                int hash = line.IndexOf('#');
                if (hash >= 0) line = line.Substring(0, hash);
                line = line.Trim();
                if (line.Length == 0) continue;
                string[] f = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (f.Length < 13) throw new FormatException(path + ":" + lineNo + ": expected 13 fields, got " + f.Length);
                var m = new Module();
                m.Addr = Convert.ToInt32(f[0], 16);
                m.Name = f[1];
                m.TT = Convert.ToByte(f[2], 16);
                m.CC = Convert.ToByte(f[3], 16);
                m.FF = Convert.ToByte(f[4], 16);
                m.Firmware = f[5];
                m.AiCh = int.Parse(f[6]); m.AoCh = int.Parse(f[7]); m.DiCh = int.Parse(f[8]);
                m.DoCh = int.Parse(f[9]); m.CntCh = int.Parse(f[10]); m.PwmCh = int.Parse(f[11]);
                m.Protocol = f[12].ToUpperInvariant() == "RTU" ? Proto.Rtu : Proto.Dcon;
                m.Init();
                for (int i = 13; i < f.Length; i++)
                {
                    int eq = f[i].IndexOf('=');
                    if (eq < 0) continue;
                    string k = f[i].Substring(0, eq), v = f[i].Substring(eq + 1);
                    if (k == "parity") m.Parity = int.Parse(v);
                    else if (k == "slot" || k == "pacslot") m.Slot = int.Parse(v);
                    else if (k == "port") m.Port = v;
                    else if (k == "init" && v == "1") m.InitCC = m.CC;
                    else if (k == "di") m.DiVal = Convert.ToUInt32(v, 16);
                    else if (k == "dicnt") m.DiCounter = Array.ConvertAll(v.Split(','), uint.Parse);
                    else if (k == "ai" || k == "ao")
                    {
                        string[] vs = v.Split(',');
                        float[] dst = k == "ai" ? m.Ai : m.Ao;
                        for (int j = 0; j < vs.Length && j < dst.Length; j++)
                            dst[j] = float.Parse(vs[j], CultureInfo.InvariantCulture);
                    }
                    else if (k.StartsWith("set.")) m.Regs[k.Substring(4)] = v;
                    else if (k.StartsWith("reg.")) m.Holding[Convert.ToInt32(k.Substring(4), 16)] = Convert.ToUInt16(v, 16);
                    else if (k == "aotype") for (int j = m.ChType.Length - m.AoCh; j < m.ChType.Length; j++) m.ChType[j] = Convert.ToByte(v, 16);
                    else if (k == "nocoil") foreach (string a in v.Split(',')) m.NoCoils.Add(Convert.ToInt32(a, 16));
                }
                list.Add(m);
            }
            return list;
        }

        void Init()
        {
            int chs = IsAI && IsAO ? AiCh + AoCh : Math.Max(AiCh, AoCh);
            Ai = new float[AiCh];
            Ao = new float[AoCh]; AoPower = new float[AoCh]; AoSafe = new float[AoCh];
            ChType = new byte[chs];
            AoSlew = new byte[AoCh];
            for (int i = 0; i < chs; i++) ChType[i] = TT;
            AiEnable = AiCh >= 32 ? 0xFFFFFFFF : (uint)((1L << AiCh) - 1);
            Counter = new uint[CntCh];
            for (int i = 0; i < CntCh; i++) Counter[i] = (uint)(1000 * (i + 1));
            DiCounter = new uint[DiCh];
            // Default values of the PWM channel settings the program reads back ($AACi<letter>).
            for (int i = 0; i < PwmCh; i++)
            {
                string c1 = i.ToString("X1"), c2 = i.ToString("X2");
                Regs["C" + c1 + "D"] = "50.0"; Regs["C" + c2 + "D"] = "50.0";
                Regs["C" + c2 + "W"] = "001.00";
                Regs["C" + c1 + "F"] = "001000";
                Regs["C" + c1 + "M"] = "1";
                Regs["C" + c1 + "P"] = "0001"; Regs["C" + c2 + "P"] = "0001";
                Regs["C" + c2 + "B"] = "0000";
                Regs["C" + c1 + "T"] = "0";
                Regs["C" + c1 + "N"] = "00"; Regs["C" + c2 + "N"] = "00";
            }
        }

        /// <summary>Counters and inputs move a little on every read so the windows show live values.</summary>
        public void Tick()
        {
            for (int i = 0; i < Counter.Length; i++) Counter[i] += 1;
        }

        public override string ToString()
        {
            return string.Format("{0:X2} {1,-6} TT={2:X2} CC={3:X2} FF={4:X2} fw={5} ai={6} ao={7} di={8} do={9} cnt={10} pwm={11} {12}",
                Addr, Name, TT, CC, FF, Firmware, AiCh, AoCh, DiCh, DoCh, CntCh, PwmCh, Protocol);
        }
    }

    /// <summary>The modules on one line. Every link (pty or TCP) shares this table under one lock.</summary>
    public class Bus
    {
        public readonly List<Module> Modules;
        public readonly object Sync = new object();
        public bool Verbose;
        public Bus(List<Module> modules) { Modules = modules; }

        public Module Find(int addr, Proto proto)
        {
            return Modules.FirstOrDefault(m => m.Addr == addr && m.Protocol == proto && m.Slot < 0);
        }

        public void Log(string s)
        {
            if (Verbose) Console.Error.WriteLine(DateTime.Now.ToString("HH:mm:ss.fff") + " " + s);
        }
    }
}
