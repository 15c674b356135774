// Stand-in for the firmware of real DCON modules: answers DCON ASCII requests from the simulated module table (test-only DeviceSim).
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace DeviceSim
{
    /// <summary>What a link knows about the line the request came in on (-1 = unknown).</summary>
    public class LineParams
    {
        public int BaudCode = -1;
        public int Parity = -1;
        public string Source = "";
        public string Port;              // COMn of the pty link, null on TCP

        /// <summary>
        /// A real module only understands bytes sent at its own baud rate and framing. When the
        /// link can tell what the program set (pty: the speed read back from the program's end of
        /// the pty; TCP: the "S:" parameter prefix), a module answers only if they match its
        /// configured baud code, so the search finds it once, at its real baud code. When the link
        /// cannot tell (no --watch given), the module answers at any baud; $AA2 still reports the
        /// configured code.
        /// </summary>
        public bool Matches(Module m)
        {
            if (m.Port != null) return m.Port == Port;      // a USB module: its own port, any baud
            if (BaudCode >= 0 && ((m.InitCC >= 0 ? m.InitCC : m.CC) & 0x1F) != BaudCode) return false;
            if (Parity >= 0 && m.Parity != Parity) return false;
            return true;
        }
    }

    public static partial class Dcon
    {
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        public static string Checksum(string s)
        {
            int sum = 0;
            foreach (char c in s) sum += (byte)c;
            return (sum & 0xFF).ToString("X2");
        }

        static bool IsHex(string s) { return s.Length > 0 && s.All(Uri.IsHexDigit); }

        static int ToByteCount(int ch) { int n = (ch + 7) / 8; return n < 1 ? 1 : n; }

        /// <summary>Returns the reply (without CR) or null when no module answers.</summary>
        public static string Handle(Bus bus, string frame, LineParams lp)
        {
            if (frame.Length < 3) return null;
            char lead = frame[0];
            if (frame.StartsWith("~**") || frame.StartsWith("#**")) { bus.Log(lp.Source + " broadcast " + frame + " (no reply)"); return null; }
            int addr;
            if (!int.TryParse(frame.Substring(1, 2), NumberStyles.HexNumber, Inv, out addr)) return null;
            lock (bus.Sync)
            {
                Module m = bus.Modules.FirstOrDefault(x => x.Addr == addr && x.Protocol == Proto.Dcon && x.Slot < 0 && lp.Matches(x)) ?? bus.Find(addr, Proto.Dcon);
                if (m == null) { bus.Log(lp.Source + " " + frame + " -> (no module)"); return null; }
                if (!lp.Matches(m))
                {
                    bus.Log(lp.Source + " " + frame + " -> (silent: line baud code " + lp.BaudCode + "/parity " + lp.Parity + ", module " + m.CC.ToString("X2") + "/" + m.Parity + ")");
                    return null;
                }
                bool ck = m.ChecksumOn;
                string body;
                if (ck)
                {
                    // Checksum on: the last two characters must be the byte sum of the rest; a
                    // module ignores a frame whose checksum is wrong or missing.
                    if (frame.Length < 5) return null;
                    string data = frame.Substring(0, frame.Length - 2);
                    if (Checksum(data) != frame.Substring(frame.Length - 2).ToUpperInvariant())
                    {
                        bus.Log(lp.Source + " " + frame + " -> (silent: bad/missing checksum)");
                        return null;
                    }
                    body = data.Substring(3);
                }
                else body = frame.Substring(3);

                string reply;
                try { reply = InSlot(bus, ref m, ref body) ? SlotDispatch(bus, m, lead, body) : Dispatch(bus, m, lead, body); }
                catch (Exception ex) { bus.Log("error " + ex.Message); reply = "?" + m.AA; }
                if (reply == null) { bus.Log(lp.Source + " " + frame + " -> (no reply)"); return null; }
                // The reply uses the checksum mode the request came in with (a %AANNTTCCFF that
                // switches checksum takes effect from the next request).
                if (ck) reply += Checksum(reply);
                // A reply set for the request in the module table (set.raw.<request after the
                // address>=<reply>) goes out as it is: another lead character or a wrong checksum.
                string raw;
                if (m.Regs.TryGetValue("raw." + body, out raw)) reply = raw;
                bus.Log(lp.Source + " " + frame + " -> " + reply);
                return reply;
            }
        }

        static string Dispatch(Bus bus, Module m, char lead, string b)
        {
            string ok = "!" + m.AA, bad = "?" + m.AA;
            // Families with commands of their own answer first (Dcon.<Family>.cs); null goes on.
            string own = Wdt03(m, lead, b, ok) ?? Pwm(m, lead, b, ok) ?? Cjc(m, lead, b, ok)
                ?? (m.IsCounter ? Counter(m, lead, b, ok, bad) : null) ?? (IsLogger(m) ? Logger(m, lead, b, ok) : null) ?? I752N(m, lead, b, ok) ?? Dali(m, lead, b, ok) ?? Strain(m, lead, b, ok) ?? Lighting(m, lead, b, ok) ?? Gps(m, lead, b, ok) ?? TempOffset(m, lead, b, ok) ?? Thermometer(m, lead, b, ok) ?? Leakage(m, lead, b, ok) ?? Led(m, lead, b, ok);
            if (own != null) return own;
            switch (lead)
            {
                case '$': return Dollar(m, b, ok, bad);
                case '#': return Hash(m, b, ok, bad);
                case '@': return At(m, b, ok, bad);
                case '%': return Percent(bus, m, b, ok, bad);
                case '~': return Tilde(m, b, ok, bad);
            }
            return null;
        }

        // ---------- $ commands ----------
        static string Dollar(Module m, string b, string ok, string bad)
        {
            if (b == "M") return ok + m.Name;
            if (b == "F") return ok + m.Firmware;
            if (b == "2") return ok + m.TT.ToString("X2") + m.CC.ToString("X2") + m.FF.ToString("X2");
            if (b == "P") return ok + "1" + ((int)m.Protocol).ToString();          // supports Modbus, current protocol
            if (b == "P0" || b == "P1") { m.Protocol = b == "P1" ? Proto.Rtu : Proto.Dcon; return ok; }
            if (b == "0" || b == "1") return ok;                                   // span / zero calibration
            if (b == "3" && m.IsAI) return ">+0025.0";                             // CJC temperature
            if (b == "B" && m.IsAI) return ok + "00";                              // open-wire status: none
            if (b == "5" && !m.IsAI) return ok + "0";                              // reset status
            string sw;
            if (b == "D") return ok + (m.Regs.TryGetValue("sw", out sw) ? sw : "000003");   // rotary switch 0, DIP switches (bits 0-1: DCON, software configuration; set.sw=)
            if (b.Length >= 3 && b[0] == '5' && m.IsAI && IsHex(b.Substring(1)))
            {
                m.AiEnable = Convert.ToUInt32(b.Substring(1), 16);
                return ok;
            }
            // $AACn clears DI counter n.
            if (b.Length == 2 && b[0] == 'C' && m.DiCh > 0 && IsHex(b.Substring(1)) && Convert.ToInt32(b.Substring(1), 16) < m.DiCh)
            {
                m.DiCounter[Convert.ToInt32(b.Substring(1), 16)] = 0;
                return ok;
            }
            // $AAC clears the latched inputs. Latched high/low inputs: with inputs that do not
            // change, those at 1 / at 0, and none once cleared.
            if (b == "C" && m.DiCh > 0) { m.Regs["latchclr"] = "1"; return ok; }
            if ((b == "L1" || b == "L0") && m.DiCh > 0)
            {
                uint latched = m.Regs.ContainsKey("latchclr") ? 0 : b == "L1" ? m.DiVal : ~m.DiVal;
                return "!" + DoHex(m) + (latched & Mask(m.DiCh)).ToString("X" + (ToByteCount(m.DiCh) * 2));
            }
            if (b == "6")
            {
                if (m.IsAI) return ok + m.AiEnable.ToString(m.AiCh > 8 ? "X4" : "X2");
                if (m.IsAO) return ok + FmtAO(m, 0);
                return "!" + DoHex(m) + DiHex(m) + "00";
            }
            if (m.IsAO && b.Length == 2 && (b[0] == '6' || b[0] == '8') && IsHex(b.Substring(1)))
            {
                int ch = Convert.ToInt32(b.Substring(1), 16);
                return ch < m.AoCh ? ok + FmtAO(m, ch) : bad;
            }
            if (m.IsAO && b == "8") return ok + FmtAO(m, 0);
            if (m.IsAI && b.Length == 3 && b[0] == '8' && b[1] == 'C')
            {
                int ch = Convert.ToInt32(b.Substring(2), 16);
                return ch < m.AiCh ? ok + "C" + ch.ToString("X1") + "R" + m.ChType[ch].ToString("X2") : bad;
            }
            if (m.IsAI && b.Length == 6 && b[0] == '7' && b[1] == 'C' && b[3] == 'R')
            {
                int ch = Convert.ToInt32(b.Substring(2, 1), 16);
                if (ch >= m.AiCh) return bad;
                m.ChType[ch] = Convert.ToByte(b.Substring(4, 2), 16);
                return ok;
            }
            if (m.IsAO && b.Length >= 2 && b[0] == '9')
            {
                int ch = Convert.ToInt32(b.Substring(1, 1), 16);
                if (ch >= m.AoCh) return bad;
                int t = m.ChType.Length - m.AoCh + ch;                               // a module with AI too: its AO channels' types follow the AI channels'
                if (b.Length == 2) return ok + m.ChType[t].ToString("X2") + m.AoSlew[ch].ToString("X1");
                if (b.Length == 5) { m.ChType[t] = Convert.ToByte(b.Substring(2, 2), 16); m.AoSlew[ch] = Convert.ToByte(b.Substring(4, 1), 16); return ok; }
            }
            if (m.IsAO && b.Length == 2 && (b[0] == '4' || b[0] == '7') && Uri.IsHexDigit(b[1]) && Convert.ToInt32(b.Substring(1), 16) < m.AoCh)
            {
                int ch = Convert.ToInt32(b.Substring(1), 16);                        // set / read power-on value of a channel
                if (b[0] == '4') { m.AoPower[ch] = m.Ao[ch]; return ok; }
                return ok + Formatted(m, ch, m.AoPower[ch]);
            }
            if (m.IsAO && b.Length >= 2 && b[0] == '4') return ok;                  // set power-on value of a channel
            return Generic(m, b, ok, bad);
        }

        // ---------- # commands ----------
        static string Hash(Module m, string b, string ok, string bad)
        {
            m.Tick();
            if (m.IsAI)
            {
                if (b.Length == 0)
                {
                    var sb = new StringBuilder(">");
                    for (int i = 0; i < m.AiCh; i++) sb.Append(FmtAI(m, i));
                    return sb.ToString();
                }
                if (IsHex(b) && b.Length <= 2)
                {
                    int ch = Convert.ToInt32(b, 16);
                    return ch < m.AiCh ? ">" + FmtAI(m, ch) : bad;
                }
            }
            if (m.IsAO && b.Length > 1 && Uri.IsHexDigit(b[0]))
            {
                int ch = Convert.ToInt32(b.Substring(0, 1), 16);
                if (ch >= m.AoCh) return bad;
                string data = b.Substring(1);
                float v;
                if (m.DataFormat == 2 && IsHex(data)) v = (short)Convert.ToUInt16(data, 16) / 32767f * m.FullScale(ch);
                else if (!float.TryParse(data, NumberStyles.Float, Inv, out v)) return bad;
                m.Ao[ch] = v;
                return ">";
            }
            if (m.IsCounter && b.Length == 1 && IsHex(b))
            {
                int ch = Convert.ToInt32(b, 16);
                return ch < m.CntCh ? ">" + m.Counter[ch].ToString("X8") : bad;
            }
            if (m.DoCh > 0 && b.Length == 4 && IsHex(b))
            {
                // #AABBDD: BB=00/0A low byte, 0B high byte, 1c / Ac single bit c.
                string bb = b.Substring(0, 2);
                uint dd = Convert.ToUInt32(b.Substring(2, 2), 16);
                if (bb == "00" || bb == "0A") m.DoVal = (m.DoVal & 0xFFFFFF00) | dd;
                else if (bb == "0B") m.DoVal = (m.DoVal & 0xFFFF00FF) | (dd << 8);
                else if (bb[0] == '1' || bb[0] == 'A')
                {
                    int bit = Convert.ToInt32(bb.Substring(1), 16);
                    if (bit >= m.DoCh) return bad;
                    if (dd != 0) m.DoVal |= 1u << bit; else m.DoVal &= ~(1u << bit);
                }
                else return bad;
                m.DoVal &= Mask(m.DoCh);
                return ">";
            }
            if (m.DiCh > 0 && b.Length == 1 && IsHex(b))
            {
                int ch = Convert.ToInt32(b, 16);
                return ch < m.DiCh ? ok + (m.DiCounter[ch] % 100000).ToString("00000") : bad;
            }
            return Generic(m, b, ok, bad);
        }

        // ---------- @ commands ----------
        static string At(Module m, string b, string ok, string bad)
        {
            if (m.DoCh == 0 && m.DiCh == 0) return Generic(m, b, ok, bad);
            if (b.Length == 0) return ">" + DoHex(m) + DiHex(m);
            if (b == "DI") return ok + (m.IsPwm ? m.DoVal.ToString("X" + ToByteCount(m.PwmCh) * 2) : DoHex(m)) + DiHex(m);   // a PWM module: its outputs running
            if (b.StartsWith("DO") && IsHex(b.Substring(2)))
            {
                m.DoVal = Convert.ToUInt32(b.Substring(2), 16) & Mask(m.DoCh);
                return ok;
            }
            if (IsHex(b) && b.Length <= 8)
            {
                m.DoVal = Convert.ToUInt32(b, 16) & Mask(m.DoCh);
                return ">";
            }
            if (m.Name == "87026P")
            {
                // Its AI alarms: @AAHI/@AALO<limit>C<n><mode>O<d> stores what @AARHCn/@AARLCn read (7-character limit,
                // mode 0 disabled / 1 momentary / 2 latch, "O", DO); @AADHCn/@AADLCn disables one.
                Match set = Regex.Match(b, @"^(HI|LO)([+-][0-9.]{6})C([0-9A-F])([ML])O([0-9A-F])$");
                if (set.Success) { m.Regs["R" + b[0] + "C" + set.Groups[3].Value] = set.Groups[2].Value + (set.Groups[4].Value == "M" ? "1" : "2") + "O" + set.Groups[5].Value; return ok; }
                string key = "R" + b.Substring(1), v;
                if (Regex.IsMatch(b, @"^D[HL]C[0-9A-F]$") && m.Regs.TryGetValue(key, out v)) { m.Regs[key] = v.Substring(0, 7) + "0O0"; return ok; }
            }
            return Generic(m, b, ok, bad);
        }

        // ---------- %AANNTTCCFF ----------
        static string Percent(Bus bus, Module m, string b, string ok, string bad)
        {
            // A real module only changes baud rate or checksum in its INIT* state; one in INIT* state (init=1)
            // stores them but answers at 00, at its listed baud and without checksum, until INIT* is removed.
            if (b.Length != 8 || !IsHex(b)) return bad;
            int nn = Convert.ToInt32(b.Substring(0, 2), 16);
            if (nn != m.Addr && bus.Find(nn, m.Protocol) != null) return bad;
            byte tt = Convert.ToByte(b.Substring(2, 2), 16);
            if (m.InitCC < 0) m.Addr = nn;
            // TT 00 is what the windows send for a module whose channels have type codes of their own
            // (UI_RTD: "with several type codes tt stays 0"): those are kept.
            if (tt != m.TT && tt != 0) { for (int i = 0; i < m.ChType.Length; i++) m.ChType[i] = tt; }
            m.TT = tt;
            m.CC = Convert.ToByte(b.Substring(4, 2), 16);
            m.FF = Convert.ToByte(b.Substring(6, 2), 16);
            return "!" + nn.ToString("X2");
        }

        // ---------- ~ commands ----------
        static string Tilde(Module m, string b, string ok, string bad)
        {
            if (b.StartsWith("O") && b.Length > 1) { m.Name = b.Substring(1); return ok; }
            if (b == "0") return ok + m.ModuleStatus.ToString("X2");
            if (b == "1") { m.ModuleStatus = 0; return ok; }
            int wd = WdtDigits(m);
            if (b == "2") return ok + m.WdtEnable.ToString("X1") + m.WdtTimeout.ToString("X" + wd);
            if (b.Length == 2 + wd && b[0] == '3' && IsHex(b.Substring(1)))
            {
                m.WdtEnable = Convert.ToByte(b.Substring(1, 1), 16);
                m.WdtTimeout = Convert.ToUInt16(b.Substring(2, wd), 16);
                return ok;
            }
            if (m.IsAO && b.Length == 2 && (b[0] == '4' || b[0] == '5') && Uri.IsHexDigit(b[1]) && Convert.ToInt32(b.Substring(1), 16) < m.AoCh)
            {
                int ch = Convert.ToInt32(b.Substring(1), 16);                        // read / set safe value of a channel
                if (b[0] == '5') { m.AoSafe[ch] = m.Ao[ch]; return ok; }
                return ok + Formatted(m, ch, m.AoSafe[ch]);
            }
            string w = m.DoCh > 8 ? "X4" : "X2";
            if (b == "4" && m.Name == "87026P") return ok + m.PowerOnValue.ToString(w) + m.SafeValue.ToString(w);   // its DO power-on and safe values in one reply
            if (b.Length == 5 && b[0] == '5' && m.Name == "87026P" && IsHex(b.Substring(1)))                    // and both set in one request
            {
                m.PowerOnValue = Convert.ToUInt32(b.Substring(1, 2), 16);
                m.SafeValue = Convert.ToUInt32(b.Substring(3, 2), 16);
                return ok;
            }
            if (b == "4" || b == "4S") return ok + m.SafeValue.ToString(w);
            if (b == "4P") return ok + m.PowerOnValue.ToString(w);
            if (b == "5" || b == "5S") { m.SafeValue = m.DoVal; return ok; }
            if (b == "5P") { m.PowerOnValue = m.DoVal; return ok; }
            if (b == "I") return ok;
            string d;
            if (b == "D") return ok + (m.Regs.TryGetValue("D", out d) ? d : "00");       // response delay (a remote unit: DI reverse flag)
            if (b.Length == 3 && b[0] == 'D' && IsHex(b.Substring(1))) { m.Regs["D"] = b.Substring(1); return ok; }
            return Unit(m, b, ok) ?? Generic(m, b, ok, bad);
        }

        /// <summary>
        /// Commands not modelled above: a value stored under a key answers the bare key as a read
        /// ("!AA" + value), and a key followed by text is a write (stored, "!AA"). Keys come from
        /// the defaults in Module.Init and from set.KEY=VALUE in modules.ini. Anything else gets
        /// "?AA", as a real module answers an unknown command.
        /// </summary>
        static string Generic(Module m, string b, string ok, string bad)
        {
            string v;
            if (m.Regs.TryGetValue(b, out v)) return ok + v;
            string key = m.Regs.Keys.Where(k => b.StartsWith(k)).OrderByDescending(k => k.Length).FirstOrDefault();
            if (key != null) { m.Regs[key] = b.Substring(key.Length); return ok; }
            return bad;
        }

        static uint Mask(int ch) { return ch >= 32 ? 0xFFFFFFFF : (uint)((1L << ch) - 1); }
        static string DoHex(Module m) { return m.DoCh == 0 ? "" : m.DoVal.ToString("X" + (ToByteCount(m.DoCh) * 2)); }
        static string DiHex(Module m) { return (m.DiVal & Mask(m.DiCh)).ToString("X" + (ToByteCount(m.DiCh) * 2)); }

        static string Eng(float v)
        {
            string sign = v < 0 ? "-" : "+";
            float a = Math.Abs(v);
            if (a < 100) return sign + a.ToString("00.000", Inv);
            if (a < 1000) return sign + a.ToString("000.00", Inv);
            return sign + a.ToString("0000.0", Inv);
        }

        static string Formatted(Module m, int ch, float v)
        {
            float fs = m.FullScale(ch);
            switch (m.DataFormat)
            {
                case 1:
                    float p = v / fs * 100f;
                    return (p < 0 ? "-" : "+") + Math.Abs(p).ToString("000.00", Inv);
                case 2:
                    int h = (int)Math.Round(Math.Max(-1f, Math.Min(1f, v / fs)) * 32767);
                    return ((ushort)(short)h).ToString("X4");
                default:
                    return Eng(v);
            }
        }

        public static string FmtAI(Module m, int ch) { return Formatted(m, ch, m.Ai[ch]); }
        public static string FmtAO(Module m, int ch) { return Formatted(m, ch, m.Ao[ch]); }
    }
}
