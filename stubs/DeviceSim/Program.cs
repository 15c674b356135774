// Stand-in for real serial I/O modules (DCON / Modbus): the test-only DeviceSim entry point. It does not reference or ship with the product.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace DeviceSim
{
    public static class Program
    {
        static void Usage()
        {
            Console.Error.WriteLine(
@"DeviceSim - simulated DCON / Modbus I/O modules (test stand-in)
usage: mono DeviceSim.exe [--ini modules.ini] [--pty PATH [--watch PROGRAM_SIDE_PATH]]... [--tcp PORT]... [--verbose] [--list]
  --pty PATH    device end of a socat pty pair (read/written as a plain file)
  --watch PATH  the program's end of that pair: its baud rate/framing decide which modules answer
  --tcp PORT    listen on 127.0.0.1:PORT (10000+N = remote controller serial port N)
  --verbose     log every request and reply to stderr");
        }

        public static int Main(string[] args)
        {
            string ini = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "modules.ini");
            if (!File.Exists(ini)) ini = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "stubs", "DeviceSim", "modules.ini");
            var ptys = new List<KeyValuePair<string, string>>();
            var tcps = new List<int>();
            bool verbose = false, list = false;
            for (int i = 0; i < args.Length; i++)
            {
                string a = args[i];
                string next = i + 1 < args.Length ? args[i + 1] : null;
                switch (a)
                {
                    case "--ini": ini = next; i++; break;
                    case "--pty": ptys.Add(new KeyValuePair<string, string>(next, null)); i++; break;
                    case "--watch":
                        if (ptys.Count == 0) { Usage(); return 2; }
                        ptys[ptys.Count - 1] = new KeyValuePair<string, string>(ptys[ptys.Count - 1].Key, next); i++; break;
                    case "--tcp": tcps.Add(int.Parse(next)); i++; break;
                    case "--verbose": case "-v": verbose = true; break;
                    case "--list": list = true; break;
                    default: Usage(); return 2;
                }
            }
            List<Module> modules;
            try { modules = Module.Load(ini); }
            catch (Exception ex) { Console.Error.WriteLine("DeviceSim: " + ex.Message); return 1; }
            var bus = new Bus(modules) { Verbose = verbose };
            Console.Error.WriteLine("DeviceSim: " + modules.Count + " module(s) from " + ini);
            foreach (var m in modules) Console.Error.WriteLine("  " + m);
            if (list) return 0;
            if (ptys.Count == 0 && tcps.Count == 0) { Usage(); return 2; }

            var links = new List<Link>();
            var threads = new List<Thread>();
            foreach (var p in ptys)
            {
                var link = new PtyLink(bus, p.Key, p.Value);
                links.Add(link);
                threads.Add(new Thread(link.Run) { IsBackground = true, Name = link.Name });
                Console.Error.WriteLine("DeviceSim: serving " + p.Key + (p.Value != null ? " (line settings read from " + p.Value + ")" : " (any baud)"));
            }
            foreach (int port in tcps)
            {
                var listener = new TcpListener(IPAddress.Loopback, port);
                listener.Start();
                Console.Error.WriteLine("DeviceSim: listening on 127.0.0.1:" + port);
                threads.Add(new Thread(() =>
                {
                    while (true)
                    {
                        TcpClient c = listener.AcceptTcpClient();
                        c.NoDelay = true;
                        var link = new TcpLink(bus, c, port);
                        lock (links) links.Add(link);
                        bus.Log("tcp:" + port + " client connected");
                        new Thread(() => { link.Run(); lock (links) links.Remove(link); c.Close(); }) { IsBackground = true }.Start();
                    }
                }) { IsBackground = true });
            }
            foreach (var t in threads) t.Start();
            Console.Error.WriteLine("DeviceSim: ready");
            while (true)
            {
                Thread.Sleep(100);
                lock (links) foreach (var l in links) l.DropStale();
            }
        }
    }
}
