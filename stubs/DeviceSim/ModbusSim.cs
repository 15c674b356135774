// Stand-in for the Modbus side of real I/O modules: answers Modbus RTU / ASCII / TCP requests from the simulated module table (test-only DeviceSim).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace DeviceSim
{
    public static class ModbusSim
    {
        public static ushort Crc16(byte[] b, int off, int len)
        {
            ushort crc = 0xFFFF;
            for (int i = off; i < off + len; i++)
            {
                crc ^= b[i];
                for (int k = 0; k < 8; k++)
                    crc = (crc & 1) != 0 ? (ushort)((crc >> 1) ^ 0xA001) : (ushort)(crc >> 1);
            }
            return crc;   // sent low byte first
        }

        public static byte Lrc(byte[] b)
        {
            int s = 0;
            foreach (byte x in b) s += x;
            return (byte)(-s & 0xFF);
        }

        /// <summary>Length of a complete RTU request at the start of buf (CRC checked), or 0 if none yet.</summary>
        public static int RtuFrameLength(List<byte> buf)
        {
            var a = buf.ToArray();
            for (int len = 4; len <= a.Length && len <= 256; len++)
            {
                ushort crc = Crc16(a, 0, len - 2);
                if (a[len - 2] == (crc & 0xFF) && a[len - 1] == (crc >> 8)) return len;
            }
            return 0;
        }

        public static byte[] AddCrc(byte[] pdu)
        {
            ushort crc = Crc16(pdu, 0, pdu.Length);
            var r = new byte[pdu.Length + 2];
            Array.Copy(pdu, r, pdu.Length);
            r[pdu.Length] = (byte)(crc & 0xFF);
            r[pdu.Length + 1] = (byte)(crc >> 8);
            return r;
        }

        public static string Hex(byte[] b, int len = -1)
        {
            if (len < 0) len = b.Length;
            return string.Join(" ", b.Take(len).Select(x => x.ToString("X2")));
        }

        /// <summary>
        /// Answers one request (address + function + data, no CRC). Returns the reply in the same
        /// shape, or null when no module at that address speaks Modbus (or the line does not match).
        /// </summary>
        public static byte[] Handle(Bus bus, byte[] req, LineParams lp, string kind)
        {
            if (req.Length < 2) return null;
            lock (bus.Sync)
            {
                Module m = bus.Find(req[0], Proto.Rtu);
                if (m == null) { bus.Log(lp.Source + " " + kind + " " + Hex(req) + " -> (no module)"); return null; }
                if (!lp.Matches(m)) { bus.Log(lp.Source + " " + kind + " " + Hex(req) + " -> (silent: line baud/parity differs)"); return null; }
                byte[] rep;
                try { rep = Dispatch(m, req); }
                catch (Exception ex) { bus.Log("error " + ex.Message); rep = Exc(req, 4); }
                bus.Log(lp.Source + " " + kind + " " + Hex(req) + " -> " + Hex(rep));
                return rep;
            }
        }

        static byte[] Exc(byte[] req, byte code) { return new byte[] { req[0], (byte)(req[1] | 0x80), code }; }

        static int U16(byte[] b, int i) { return (b[i] << 8) | b[i + 1]; }

        static ushort Raw(Module m, int ch, float v)
        {
            float fs = m.FullScale(ch);
            return (ushort)(short)Math.Round(Math.Max(-1f, Math.Min(1f, v / fs)) * 32767);
        }

        static bool Coil(Module m, int a)
        {
            if (a < m.DoCh) return ((m.DoVal >> a) & 1) != 0;
            bool v; return m.ExtraCoils.TryGetValue(a, out v) && v;
        }

        static void SetCoil(Module m, int a, bool on)
        {
            if (a < m.DoCh) { if (on) m.DoVal |= 1u << a; else m.DoVal &= ~(1u << a); }
            else m.ExtraCoils[a] = on;
        }

        static bool Input(Module m, int a)
        {
            int bit = a >= 0x20 ? a - 0x20 : a;     // DI are read at 0 or at 0x20 depending on model
            return bit < m.DiCh && ((m.DiVal >> bit) & 1) != 0;
        }

        static ushort Register(Module m, int a, bool holding)
        {
            if (m.IsCounter && a < m.CntCh * 2)
            {
                uint c = m.Counter[a / 2];
                return (ushort)(a % 2 == 0 ? c & 0xFFFF : c >> 16);     // low word first
            }
            // USB modules: temperatures in engineering units (0.1 degree, type 18h 0.01), CJC
            // temperatures (0.1 degree), channel type codes, channel enable mask; the 8015 the same (0.01 degree),
            // the DL10 its humidity, temperature and dew point in 0.01 units.
            bool map = m.Port != null || m.Name == "8015" || m.Name == "DL10";
            // DDC6026: the current outputs (40h + ch) follow the outputs written at 20h + ch.
            if (m.Name == "DDC6026" && holding && a >= 0x40 && a < 0x50) a -= 0x20;
            if (map && !holding && a < m.AiCh) return (ushort)(short)Math.Round(m.Ai[a] * (m.ChType[a] == 0x18 || m.Port == null ? 100 : 10));
            if (!holding && a < m.AiCh) return Raw(m, a, m.Ai[a]);
            if (m.Port != null && !holding && a >= 0x80 && a < 0x80 + m.AiCh) return 250;
            if (Typed(m) && a >= 0x100 && a < 0x100 + m.ChType.Length) return m.ChType[a - 0x100];
            if (Typed(m) && a == 0x200) return (ushort)m.AiEnable;
            if (holding && a < m.AoCh) return Raw(m, a, m.Ao[a]);
            ushort v; return m.Holding.TryGetValue(a, out v) ? v : (ushort)0;
        }

        /// <summary>Modules whose channel type codes are at 100h + ch and the channel enable mask at 200h.</summary>
        static bool Typed(Module m) { return m.Port != null || m.Name == "8015" || m.Name == "DDC6026"; }

        static void SetRegister(Module m, int a, ushort v)
        {
            if (a < m.AoCh) m.Ao[a] = (short)v / 32767f * m.FullScale(a);
            else if (Typed(m) && a >= 0x100 && a < 0x100 + m.ChType.Length) m.ChType[a - 0x100] = (byte)v;
            else if (Typed(m) && a == 0x200) m.AiEnable = v;
            else m.Holding[a] = v;
        }

        static byte[] Bits(byte[] req, int start, int count, Func<int, bool> get)
        {
            int nb = (count + 7) / 8;
            var r = new byte[3 + nb];
            r[0] = req[0]; r[1] = req[1]; r[2] = (byte)nb;
            for (int i = 0; i < count; i++) if (get(start + i)) r[3 + i / 8] |= (byte)(1 << (i % 8));
            return r;
        }

        static byte[] Dispatch(Module m, byte[] q)
        {
            byte fc = q[1];
            m.Tick();
            switch (fc)
            {
                case 0x01:
                case 0x02:
                    {
                        int s = U16(q, 2), n = U16(q, 4);
                        if (n < 1 || n > 2000) return Exc(q, 3);
                        return fc == 1 ? Bits(q, s, n, a => Coil(m, a)) : Bits(q, s, n, a => Input(m, a));
                    }
                case 0x03:
                case 0x04:
                    {
                        int s = U16(q, 2), n = U16(q, 4);
                        if (n < 1 || n > 125) return Exc(q, 3);
                        var r = new byte[3 + 2 * n];
                        r[0] = q[0]; r[1] = fc; r[2] = (byte)(2 * n);
                        for (int i = 0; i < n; i++)
                        {
                            ushort v = Register(m, s + i, fc == 3);
                            r[3 + 2 * i] = (byte)(v >> 8); r[4 + 2 * i] = (byte)v;
                        }
                        return r;
                    }
                case 0x05:
                    if (m.NoCoils.Contains(U16(q, 2))) return Exc(q, 2);
                    SetCoil(m, U16(q, 2), U16(q, 4) == 0xFF00);
                    return q.Take(6).ToArray();
                case 0x06:
                    SetRegister(m, U16(q, 2), (ushort)U16(q, 4));
                    return q.Take(6).ToArray();
                case 0x0F:
                    {
                        int s = U16(q, 2), n = U16(q, 4);
                        for (int i = 0; i < n; i++) SetCoil(m, s + i, ((q[7 + i / 8] >> (i % 8)) & 1) != 0);
                        return q.Take(6).ToArray();
                    }
                case 0x10:
                    {
                        int s = U16(q, 2), n = U16(q, 4);
                        for (int i = 0; i < n; i++) SetRegister(m, s + i, (ushort)U16(q, 7 + 2 * i));
                        return q.Take(6).ToArray();
                    }
                case 0x46:
                    return Fc46(m, q);
            }
            return Exc(q, 1);
        }

        /// <summary>
        /// Function 0x46, the modules' own settings: 00 read name, 04 set address, 05 read
        /// communication settings, 06 set them, 07 read firmware, 27 / 28 set / read the DO
        /// power-on value, 29 / 2A the DI reverse flag, 2B read a channel's CJC offset. Other
        /// sub-functions: exception 1.
        /// </summary>
        static byte[] Fc46(Module m, byte[] q)
        {
            if (q.Length < 3) return Exc(q, 3);
            byte sub = q[2];
            switch (sub)
            {
                case 0x00:
                    {
                        // The name's digits as packed hex, e.g. "7017" -> 00 70 17 00.
                        string digits = new string(m.Name.TakeWhile(char.IsLetterOrDigit).ToArray());
                        // A name that is not hex digits (tSL-P4R1) as text, ended by a NUL (so DL10 is longer than 4 packed bytes).
                        if (m.Port == null && (!digits.All(Uri.IsHexDigit) || digits.Length > 6)) return new byte[] { q[0], 0x46, 0x00 }.Concat(Encoding.ASCII.GetBytes(m.Name + "\0")).ToArray();
                        string hex = ("00" + digits + "0000").Substring(0, 8);
                        byte[] name = new byte[4];
                        for (int i = 0; i < 4; i++)
                        {
                            string two = hex.Substring(2 * i, 2);
                            name[i] = two.All(Uri.IsHexDigit) ? Convert.ToByte(two, 16) : (byte)two[0];
                        }
                        return new byte[] { q[0], 0x46, 0x00 }.Concat(name).ToArray();
                    }
                case 0x04:
                    if (q.Length < 4) return Exc(q, 3);
                    var reply = new byte[] { q[0], 0x46, 0x04, 0x00 };
                    m.Addr = q[3];
                    return reply;
                case 0x05:
                    return new byte[] { q[0], 0x46, 0x05, 0x00, m.CC, 0x00, 0x00, (byte)m.Protocol, (byte)m.Parity, 0x00, 0x00, 0x00 };
                case 0x06:
                    if (q.Length >= 5) m.CC = q[4];
                    if (q.Length >= 8) m.Protocol = q[7] == 0 ? Proto.Dcon : Proto.Rtu;
                    if (q.Length >= 9) m.Parity = q[8];
                    return new byte[] { q[0], 0x46, 0x06, 0x00 };
                case 0x07:
                    {
                        int fw = 0;
                        try
                        {
                            string[] p = m.Firmware.Split('.');
                            fw = Convert.ToInt32(p[0], 16) * 256 + (p.Length > 1 ? Convert.ToInt32(p[1], 16) : 0);
                        }
                        catch { }
                        return new byte[] { q[0], 0x46, 0x07, (byte)(fw >> 8), (byte)fw, 0x00 };
                    }
                case 0x27:
                    // The power-on value (as ~AA5P sets it), lowest byte first.
                    m.PowerOnValue = 0;
                    for (int i = 3; i < q.Length; i++) m.PowerOnValue |= (uint)q[i] << 8 * (i - 3);
                    return new byte[] { q[0], 0x46, 0x27, 0x00 };
                case 0x28:
                    return new byte[] { q[0], 0x46, 0x28 }.Concat(Enumerable.Range(0, Math.Max(1, (m.DoCh + 7) / 8)).Select(i => (byte)(m.PowerOnValue >> 8 * i))).ToArray();
                case 0x29:
                case 0x2A:
                    {
                        // The DI reverse flag, bit 0 of the ~AAD flags: followed by a value a write, else a read.
                        string d;
                        int flags = m.Regs.TryGetValue("D", out d) ? Convert.ToInt32(d, 16) : 0;
                        if (q.Length < 4) return new byte[] { q[0], 0x46, sub, (byte)(flags & 1) };
                        m.Regs["D"] = ((flags & ~1) | (q[3] & 1)).ToString("X2");
                        return new byte[] { q[0], 0x46, sub, 0x00 };
                    }
                case 0x2B:
                    {
                        // CJC offset of channel n (80h + n), as written to holding register 220h + n.
                        if (q.Length < 4 || q[3] < 0x80) return Exc(q, 3);
                        ushort v = Register(m, 0x220 + q[3] - 0x80, true);
                        return new byte[] { q[0], 0x46, 0x2B, (byte)(v >> 8), (byte)v };
                    }
            }
            return Exc(q, 1);
        }

        /// <summary>Modbus ASCII: ":" + hex(addr..data) + hex(LRC), CRLF stripped before the call.</summary>
        public static string HandleAscii(Bus bus, string line, LineParams lp)
        {
            string h = line.TrimStart(':').Trim();
            if (h.Length < 6 || h.Length % 2 != 0) return null;
            byte[] all;
            try { all = Enumerable.Range(0, h.Length / 2).Select(i => Convert.ToByte(h.Substring(2 * i, 2), 16)).ToArray(); }
            catch { return null; }
            byte[] req = all.Take(all.Length - 1).ToArray();
            if (Lrc(req) != all[all.Length - 1]) { bus.Log(lp.Source + " ascii " + line + " -> (silent: bad LRC)"); return null; }
            byte[] rep = Handle(bus, req, lp, "ascii");
            if (rep == null) return null;
            var sb = new StringBuilder(":");
            foreach (byte x in rep) sb.Append(x.ToString("X2"));
            sb.Append(Lrc(rep).ToString("X2"));
            return sb.ToString() + "\r\n";
        }
    }
}
