// Stand-in for the RS-485 line and for a remote controller's serial-over-TCP port: byte framing and transport for the test-only DeviceSim.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

namespace DeviceSim
{
    /// <summary>
    /// Collects bytes, cuts them into requests and answers them. A request is a DCON line
    /// ('$' '#' '@' '%' '~' ... CR), a Modbus ASCII line (':' ... CRLF) or a Modbus RTU frame
    /// (found by its CRC). Bytes that form nothing for 300 ms are dropped, as a module drops noise.
    /// </summary>
    public abstract class Link
    {
        protected readonly Bus bus;
        protected readonly List<byte> buf = new List<byte>();
        DateTime lastRx = DateTime.Now;
        public string Name;

        protected Link(Bus bus, string name) { this.bus = bus; Name = name; }

        protected abstract void Send(byte[] data);
        protected abstract LineParams CurrentLine();

        /// <summary>Hook for transport-specific headers (TCP). Returns true when it consumed bytes, false to go on, null to wait for more.</summary>
        protected virtual bool? Prefix() { return false; }

        public void Feed(byte[] data, int n)
        {
            lock (buf)
            {
                for (int i = 0; i < n; i++) buf.Add(data[i]);
                lastRx = DateTime.Now;
                Parse();
            }
        }

        public void DropStale()
        {
            lock (buf)
            {
                if (buf.Count > 0 && (DateTime.Now - lastRx).TotalMilliseconds > 300)
                {
                    bus.Log(Name + " dropped " + buf.Count + " stray byte(s): " + ModbusSim.Hex(buf.ToArray(), Math.Min(buf.Count, 32)));
                    buf.Clear();
                }
            }
        }

        static bool IsDconLead(byte b) { return b == '$' || b == '#' || b == '@' || b == '%' || b == '~'; }

        void Parse()
        {
            while (buf.Count > 0)
            {
                bool? pre = Prefix();
                if (pre == null) return;
                if (pre == true) continue;
                byte b0 = buf[0];
                if (b0 == '\r' || b0 == '\n') { buf.RemoveAt(0); continue; }
                if (IsDconLead(b0) || b0 == ':')
                {
                    // A Modbus RTU frame to address 0x23-0x25 or 0x3A starts with '#', '$', '%' or
                    // ':' too, but holds bytes that no text request has: it is a frame (once its
                    // CRC is in), so it does not swallow the next request.
                    int end = buf.IndexOf(b0 == ':' ? (byte)'\n' : (byte)'\r');
                    int bin = buf.FindIndex(x => (x < 0x20 && x != '\r' && x != '\n') || x > 0x7E);
                    if (bin >= 0 && (end < 0 || bin < end))
                    {
                        int rtu = ModbusSim.RtuFrameLength(buf);
                        if (rtu > 0) { Rtu(rtu); continue; }
                        if (end < 0) return;
                    }
                }
                if (IsDconLead(b0))
                {
                    int cr = buf.IndexOf((byte)'\r');
                    if (cr < 0) { if (buf.Count > 300) buf.Clear(); return; }
                    string frame = Encoding.ASCII.GetString(buf.GetRange(0, cr).ToArray());
                    buf.RemoveRange(0, cr + 1);
                    string reply = Dcon.Handle(bus, frame, CurrentLine());
                    if (reply != null) Send(Encoding.ASCII.GetBytes(reply + "\r"));
                    continue;
                }
                if (b0 == ':')
                {
                    int lf = buf.IndexOf((byte)'\n');
                    if (lf < 0) { if (buf.Count > 600) buf.Clear(); return; }
                    string line = Encoding.ASCII.GetString(buf.GetRange(0, lf).ToArray()).TrimEnd('\r');
                    buf.RemoveRange(0, lf + 1);
                    string reply = ModbusSim.HandleAscii(bus, line, CurrentLine());
                    if (reply != null) Send(Encoding.ASCII.GetBytes(reply));
                    continue;
                }
                int len = ModbusSim.RtuFrameLength(buf);
                if (len == 0)
                {
                    // Bytes that are no RTU frame in front of a complete DCON request: skip them.
                    int lead = buf.FindIndex(1, x => IsDconLead(x));
                    if (lead > 0 && buf.IndexOf((byte)'\r', lead) > 0) { buf.RemoveRange(0, lead); continue; }
                    if (buf.Count > 256) buf.RemoveAt(0);
                    return;
                }
                Rtu(len);
            }
        }

        /// <summary>Answers the Modbus RTU frame of len bytes (with its CRC) at the start of the buffer.</summary>
        void Rtu(int len)
        {
            byte[] req = buf.GetRange(0, len - 2).ToArray();
            buf.RemoveRange(0, len);
            byte[] rep = ModbusSim.Handle(bus, req, CurrentLine(), "rtu");
            if (rep != null) Send(ModbusSim.AddCrc(rep));
        }
    }

    /// <summary>
    /// The device end of a socat pty pair. Reads and writes it as a plain file. With a watch path
    /// (the program's end of the pair) it reads back the baud rate and framing the program set
    /// there, since a pty carries no baud rate of its own.
    /// </summary>
    public class PtyLink : Link
    {
        readonly string path;
        readonly int watchFd = -1;
        FileStream fs;

        [DllImport("libc", SetLastError = true)] static extern int open(string path, int flags);
        [DllImport("libc")] static extern int tcgetattr(int fd, byte[] termios);
        [DllImport("libc")] static extern int tcsetattr(int fd, int when, byte[] termios);
        [DllImport("libc")] static extern uint cfgetospeed(byte[] termios);
        [DllImport("libc")] static extern int cfsetospeed(byte[] termios, uint speed);
        [DllImport("libc")] static extern int cfsetispeed(byte[] termios, uint speed);

        const int O_RDONLY = 0, O_NOCTTY = 0x100, O_NONBLOCK = 0x800;
        const uint B50 = 1;
        const uint CSTOPB = 0x40, PARENB = 0x100, PARODD = 0x200;

        static readonly Dictionary<uint, int> SpeedToCode = new Dictionary<uint, int>
        {
            { 7, 1 }, { 8, 2 }, { 9, 3 }, { 11, 4 }, { 12, 5 }, { 13, 6 }, { 14, 7 }, { 15, 8 },
            { 0x1001, 9 }, { 0x1002, 10 }, { 0x1003, 12 }, { 0x1004, 15 }, { 0x1007, 16 },
        };

        public PtyLink(Bus bus, string path, string watch) : base(bus, "pty:" + path)
        {
            this.path = path;
            if (watch != null)
            {
                watchFd = open(watch, O_RDONLY | O_NOCTTY | O_NONBLOCK);
                if (watchFd < 0) Console.Error.WriteLine("DeviceSim: cannot watch " + watch + " (errno " + Marshal.GetLastWin32Error() + "), answering at any baud");
                else
                {
                    // Mark the line "not set yet" (50 baud): until a program sets a real rate,
                    // modules answer at any baud, so a plain test script needs no termios calls.
                    var t = new byte[256];
                    if (tcgetattr(watchFd, t) == 0) { cfsetospeed(t, B50); cfsetispeed(t, B50); tcsetattr(watchFd, 0, t); }
                }
            }
        }

        protected override LineParams CurrentLine()
        {
            // start.sh names the device end of COMn's pair "devn".
            var lp = new LineParams { Source = "pty", Port = "COM" + new string(Path.GetFileName(path).Where(char.IsDigit).ToArray()) };
            if (watchFd < 0) return lp;
            var t = new byte[256];
            if (tcgetattr(watchFd, t) != 0) return lp;
            int code;
            uint speed = cfgetospeed(t);
            if (speed == B50 || !SpeedToCode.TryGetValue(speed, out code)) return lp;   // not set / unknown rate: answer
            uint cflag = BitConverter.ToUInt32(t, 8);
            lp.BaudCode = code;
            lp.Parity = (cflag & PARENB) != 0 ? ((cflag & PARODD) != 0 ? 3 : 2) : ((cflag & CSTOPB) != 0 ? 1 : 0);
            lp.Source = "pty@" + code.ToString("X2") + "/" + lp.Parity;
            return lp;
        }

        protected override void Send(byte[] data)
        {
            fs.Write(data, 0, data.Length);
            fs.Flush();
        }

        public void Run()
        {
            fs = new FileStream(path, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite, 1);
            var rx = new byte[512];
            while (true)
            {
                int n = fs.Read(rx, 0, rx.Length);
                if (n <= 0) { Thread.Sleep(20); continue; }
                Feed(rx, n);
            }
        }
    }

    /// <summary>
    /// One client of the TCP stand-in for a remote controller's serial port N (TCP port 10000+N).
    /// Each request comes after an "S:" parameter prefix: "S:" + port (2 hex) + protocol (1) +
    /// baud code (1 hex) + parity index (1), which tells the line settings exactly. "B:..\r" and
    /// "C:..\r" controller commands get a CR-terminated acknowledgement; Modbus TCP (MBAP) frames
    /// are answered too.
    /// </summary>
    public class TcpLink : Link
    {
        readonly NetworkStream ns;
        readonly LineParams line = new LineParams { Source = "tcp" };

        public TcpLink(Bus bus, TcpClient c, int port) : base(bus, "tcp:" + port)
        {
            ns = c.GetStream();
            line.Source = "tcp" + port;
        }

        protected override LineParams CurrentLine() { return line; }

        protected override void Send(byte[] data) { ns.Write(data, 0, data.Length); }

        protected override bool? Prefix()
        {
            if (buf.Count == 0) return false;
            byte b0 = buf[0];
            if ((b0 == 'S' || b0 == 'B' || b0 == 'C') && (buf.Count < 2 || buf[1] == ':'))
            {
                if (buf.Count < 2) return null;
                if (b0 == 'S')
                {
                    if (buf.Count < 7) return null;
                    string p = Encoding.ASCII.GetString(buf.GetRange(0, 7).ToArray());
                    buf.RemoveRange(0, 7);
                    try
                    {
                        line.BaudCode = Convert.ToInt32(p.Substring(5, 1), 16);
                        line.Parity = p[6] - '0';
                        line.Source = "tcp[" + p + "]";
                    }
                    catch { }
                    return true;
                }
                int cr = buf.IndexOf((byte)'\r');
                if (cr < 0) return null;
                string cmd = Encoding.ASCII.GetString(buf.GetRange(0, cr).ToArray());
                buf.RemoveRange(0, cr + 1);
                bus.Log(Name + " controller command " + cmd + " -> !");
                Send(Encoding.ASCII.GetBytes("!\r"));
                return true;
            }
            // Modbus TCP: transaction id, protocol id 0, length, unit id, PDU. Only on a connection
            // that never sent an "S:" prefix (tunnelled RTU frames can also have zeros there).
            if (line.BaudCode < 0 && buf.Count >= 2 && b0 != '$' && b0 != '#' && b0 != '@' && b0 != '%' && b0 != '~' && b0 != ':' && b0 != '\r')
            {
                if (buf.Count < 8) return null;
                if (buf[2] == 0 && buf[3] == 0)
                {
                    int len = (buf[4] << 8) | buf[5];
                    if (len < 2 || len > 260) { buf.Clear(); return null; }
                    if (buf.Count < 6 + len) return null;
                    byte[] head = buf.GetRange(0, 6).ToArray();
                    byte[] req = buf.GetRange(6, len).ToArray();
                    buf.RemoveRange(0, 6 + len);
                    var mbap = new LineParams { Source = Name + " mbap" };
                    byte[] rep = ModbusSim.Handle(bus, req, mbap, "mbap");
                    if (rep != null)
                    {
                        var outb = new byte[6 + rep.Length];
                        Array.Copy(head, outb, 4);
                        outb[4] = (byte)(rep.Length >> 8); outb[5] = (byte)rep.Length;
                        Array.Copy(rep, 0, outb, 6, rep.Length);
                        Send(outb);
                    }
                    return true;
                }
            }
            return false;
        }

        public void Run()
        {
            var rx = new byte[512];
            try
            {
                while (true)
                {
                    int n = ns.Read(rx, 0, rx.Length);
                    if (n <= 0) break;
                    Feed(rx, n);
                }
            }
            catch (IOException) { }
            bus.Log(Name + " client closed");
        }
    }
}
