using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using LANNOTRA;
using Xunit;

namespace DCON.Tests
{
    /// <summary>
    /// Opens a module's plug-in window as part 066's main window does on a double click: the
    /// module is found by a search on COM7 (its module INI names the DLL), then Utility.LoadIO
    /// loads system\ioLib\&lt;DLL&gt;.dll and shows the window. Message boxes that the window
    /// shows are read and closed, so a test sees them and does not hang.
    /// </summary>
    internal sealed class Plugin : IDisposable
    {
        public readonly CIO IO;
        public readonly Form Window;
        /// <summary>Caption and text of each message box shown, in order.</summary>
        public readonly List<string> Messages = new List<string>();
        private readonly System.Windows.Forms.Timer closer = new System.Windows.Forms.Timer();
        private readonly EventCenter.ExceptionHandler onException;
        private readonly EventCenter.ForIOConfigEventHandler onConfig;

        /// <summary>
        /// Finds the module at the address (over Modbus RTU when rtu is set; in a remote unit's
        /// slot when slot is 0 or more) and opens its window (call on an STA thread); offline, as the
        /// main window opens a loaded project's module that it does not find. An id given stands for
        /// the module's ID (a variant of the model that the window tells apart by its ID).
        /// </summary>
        public Plugin(short address, bool rtu = false, short slot = -1, short com = 7, bool offline = false, string id = null) : this(Find(address, rtu, slot, com, id), offline)
        {
        }

        /// <summary>Opens a Modbus TCP module at the stand-in's TCP port, as the UDP search of Ethernet modules finds one (NAME, MBID).</summary>
        public Plugin(string module, short address, short tcpPort, string id = null) : this(Tcp(module, address, tcpPort, id))
        {
        }

        private static CIO Find(short address, bool rtu, short slot, short com, string id)
        {
            List<CIO> found;
            ClientPort port;
            using (Search.SearchRun run = new Search.SearchRun(address, address, rtu, false, com))
            {
                found = run.WaitForEnd();
                port = run.Port;
            }
            CIO IO = found.Find(io => io.slotLocate == slot);
            Assert.True(IO != null, "no module at " + address + " slot " + slot);
            // The main window's double click opens the port at the module's settings first.
            if (port.opened == false)
                port.Open(Var.BaudRateSelection[IO.useBaudrate], (byte)IO.useDataBit, (byte)IO.useParity, (byte)IO.useStopBit);
            IO.useTimeout = port.sOption.useTimeout;
            IO.module.ID = id ?? IO.module.ID;
            return IO;
        }

        private static CIO Tcp(string module, short address, short tcpPort, string id)
        {
            Search.DropHandlersOfWindows();
            Utility.Init();
            CIO io = new CIO();
            io.useInterface = 1;
            io.slotLocate = -1;
            io.IP = "127.0.0.1";
            Assert.True(Document.LoadModuleINI(module, ref io), "module INI " + module);
            io.module.ID = id ?? module;
            io.tcpPort = tcpPort;
            io.useProtocol = 2;
            io.netAddress = address;
            io.module.Firmware = "A1.00";
            Assert.True(io.OpenTCP(), "no Modbus TCP at port " + tcpPort);
            return io;
        }

        private Plugin(CIO found, bool offline = false)
        {
            IO = found;
            IO.isOffline = offline;
            CIO io = IO;
            if (io.module.moduleType != 0 && io.operateMode == IOMode.RUN_ONLINE)
                Utility.LoadIOBasicInfo(ref io);
            onException = (source, msg) => Messages.Add("exception: " + source + ": " + msg);
            EventCenter.ExceptionEvent += onException;
            // As the main window's OnIOConfigEvent: a module's events go to its open windows (an
            // exception, e.g. from a window still being built, ends the call).
            onConfig = (io, grade, title, message) =>
            {
                try
                {
                    foreach (IPlugin w in Utility.objList.ToArray())
                        if (!io.quit && w.GetIO().usePort == io.usePort && w.GetIO().netAddress == io.netAddress && w.GetIO().slotLocate == io.slotLocate && w.GetIO().module.ID == io.module.ID) w.OnConfigEvent(grade, title, message);
                }
                catch (Exception) { }
            };
            EventCenter.doIOConfigEvent += onConfig;
            closer.Interval = 200;
            closer.Tick += (s, e) => CloseMessageBoxes();
            closer.Start();
            List<Form> before = new List<Form>();
            foreach (Form f in Application.OpenForms) before.Add(f);
            IO.needShow = true;
            IO.doModel = false;
            Assert.True(Utility.LoadIO(Platform.GetAppPath() + @"\system\ioLib\" + IO.module.moduleDLL + ".dll", IO, offline), "LoadIO " + IO.module.moduleDLL);
            Pump(1000);
            foreach (Form f in Application.OpenForms)
            {
                if (!before.Contains(f) && !IsMessageBox(f)) Window = f;
            }
            Assert.True(Window != null, IO.module.ID + ": no window opened; messages: " + string.Join(" | ", Messages));
            // Activated as Windows (or start.sh's window manager) does on Show; the windows start their monitor once.
            typeof(Form).GetMethod("OnActivated", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Window, new object[] { EventArgs.Empty });
            Pump(300);
        }

        private static bool IsMessageBox(Form f)
        {
            return f.GetType().Name.Contains("MessageBox");
        }

        private void CloseMessageBoxes()
        {
            List<Form> boxes = new List<Form>();
            foreach (Form f in Application.OpenForms) if (IsMessageBox(f)) boxes.Add(f);
            foreach (Form f in boxes)
            {
                string text = f.Text;
                foreach (FieldInfo fi in f.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
                {
                    if (fi.FieldType == typeof(string) && fi.Name.ToLower().Contains("text")) text += ": " + fi.GetValue(f);
                }
                Messages.Add(text);
                f.Close();
            }
        }

        /// <summary>Runs the window's timers and events for a while.</summary>
        public void Pump(int milliseconds)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        /// <summary>Runs the plug-in's update as the main window's timer does, a number of times.</summary>
        public void Update(int times)
        {
            foreach (IPlugin plugin in Utility.objList.ToArray())
            {
                for (int i = 0; i < times; i++)
                {
                    if (plugin.CanUpdate() && plugin.GetIO().stopUpdate == false) plugin.Update();
                    Pump(50);
                }
            }
        }

        /// <summary>A control of the window (or of a control in it) by its field name.</summary>
        public T Get<T>(string name, object owner = null)
        {
            owner = owner ?? Window;
            for (Type t = owner.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo fi = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (fi != null) return (T)fi.GetValue(owner);
            }
            throw new ArgumentException(owner.GetType().Name + " has no field " + name);
        }

        /// <summary>Clicks a control as the user does (a check box toggles, then its Click runs).</summary>
        public void Click(Control c)
        {
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(c, new object[] { EventArgs.Empty });
            Pump(300);
        }

        /// <summary>Runs a test body on an STA thread with a message loop of its own.</summary>
        public static void Run(Action body)
        {
            // Windows of earlier tests (e.g. a main window, which shows every exception in a box) hear no events of this one and are no open plug-ins.
            Search.DropHandlersOfWindows();
            Utility.objList.Clear();
            Exception failure = null;
            Thread ui = new Thread(() =>
            {
                try { body(); }
                catch (Exception e) { failure = e; }
            });
            ui.SetApartmentState(ApartmentState.STA);
            // A thread that does not end must not keep the test run from ending.
            ui.IsBackground = true;
            ui.Start();
            if (!ui.Join(180000))
            {
                // A window left waiting (e.g. an unanswered box) is named and ended, so that the tests after it start clean.
                try { foreach (Form f in Application.OpenForms) Console.WriteLine("open at the timeout: " + f.GetType().Name + " \"" + f.Text + "\" modal " + f.Modal + " visible " + f.Visible); }
                catch (Exception) { }
                // A read on a TCP port that nothing answers blocks for good, through the abort too: its port is closed.
                foreach (ClientPort p in ClientPool.clientList.ToArray()) if (p.CommInterface == 1 && p.opened) p.CloseTCP();
                ui.Abort();
                ui.Join(5000);
                Utility.objList.Clear();
                Assert.True(false, "the test did not end");
            }
            if (failure != null) throw new Exception(failure.Message, failure);
        }

        public void Dispose()
        {
            Window.Close();
            Pump(300);
            closer.Stop();
            EventCenter.ExceptionEvent -= onException;
            EventCenter.doIOConfigEvent -= onConfig;
            Utility.objList.Clear();
        }
    }
}
