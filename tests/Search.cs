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
    /// The search of part 066 on COM7, where the device stand-in (stubs/start.sh) serves the
    /// modules of stubs/DeviceSim/modules.ini; used by the search tests and the plug-in tests.
    /// </summary>
    internal static class Search
    {
        static Search()
        {
            // The handlers the main window hooks before any search.
            EventCenter.SearchingEvent += (option, io) => { };
            EventCenter.updateAddressEvent += io => { };
            EventCenter.ExceptionEvent += (source, msg) => { };
            EventCenter.doIOConfigEvent += (io, grade, title, msg) => { };
            EventCenter.doUpdateMessageEvent += (io, msg) => { };
            EventCenter.OnAddCOMNodeEvent += port => { };
            EventCenter.doActivateUIEvent += io => { };
        }

        /// <summary>
        /// A main window hooks the search events and stays hooked after it is closed; its
        /// handlers expect the search it started itself. The searches here have no window, so the
        /// handlers of windows (left by StartTests) are dropped.
        /// </summary>
        internal static void DropHandlersOfWindows()
        {
            foreach (FieldInfo f in typeof(EventCenter).GetFields(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public))
            {
                Delegate d = f.GetValue(null) as Delegate;
                if (d == null) continue;
                foreach (Delegate h in d.GetInvocationList())
                {
                    if (h.Target is Control) d = Delegate.Remove(d, h);
                }
                f.SetValue(null, d);
            }
        }

        /// <summary>A search on COM7 over an address range, DCON (or Modbus RTU) only, with and without checksum
        /// (getConfig: "Search and get I/O configuration", each module's settings read by its plug-in; both:
        /// DCON and Modbus RTU, as the COM options start).</summary>
        internal sealed class SearchRun : IDisposable
        {
            public readonly List<CIO> Found = new List<CIO>();
            public readonly ManualResetEvent Done = new ManualResetEvent(false);
            public readonly ClientPort Port;
            private readonly EventCenter.IOFoundEventHandler onFound;
            private readonly EventCenter.SearchingDoneHandler onDone;

            public SearchRun(short start, short end, bool rtu = false, bool getConfig = false, short com = 7, bool both = false)
            {
                DropHandlersOfWindows();
                onFound = io => { lock (Found) Found.Add(io); };
                onDone = () => Done.Set();
                EventCenter.FindIOEvent += onFound;
                EventCenter.SearchDoneEvent += onDone;
                // As the main window's start, its COM options dialog and Start search do it. The
                // pool keeps the first ClientPort of a port, so the options go to the pooled one.
                Utility.Init();
                Var.quitSearch = false;
                ClientPool.LoadPacPortList();
                ClientPool.AddClientPortToPool(new ClientPort(com));
                Port = ClientPool.GetClientPort(com);
                Port.sOption.startAddress = start;
                Port.sOption.endAddress = end;
                // The backplane of the controller's slots keeps its own settings (LoadSearchOption).
                if (Port.backplaneCom) { Port.sOption.activated = true; Assert.True(Port.StartSearch()); return; }
                Port.sOption.baudrate.Clear();
                Port.sOption.baudrate.Add(10);
                Port.sOption.baudrate.Add(6);
                Port.sOption.useDCON = !rtu || both;
                Port.sOption.useRTU = rtu || both;
                Port.sOption.useASCII = false;
                Port.sOption.noChecksum = true;
                Port.sOption.needChecksum = true;
                Port.sOption.activated = true;
                Port.sOption.needLoadIOConfig = getConfig;
                Assert.True(Port.StartSearch());
            }

            public List<CIO> WaitForEnd()
            {
                Assert.True(Done.WaitOne(120000), "the search did not end");
                lock (Found) return new List<CIO>(Found);
            }

            public void Dispose()
            {
                EventCenter.FindIOEvent -= onFound;
                EventCenter.SearchDoneEvent -= onDone;
            }
        }
    }
}
