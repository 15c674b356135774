using System.Collections.Generic;
using System.Threading;
using LANNOTRA;
using Xunit;

namespace DCON.Tests
{
    /// <summary>
    /// The search of part 066 on COM7, where the device stand-in (stubs/start.sh) serves the
    /// modules of stubs/DeviceSim/modules.ini.
    /// </summary>
    public class SearchTests
    {
        static SearchTests()
        {
            // The handlers the main window hooks before any search.
            EventCenter.SearchingEvent += (option, io) => { };
            EventCenter.updateAddressEvent += io => { };
            EventCenter.ExceptionEvent += (source, msg) => { };
            EventCenter.doIOConfigEvent += (io, grade, title, msg) => { };
            EventCenter.doUpdateMessageEvent += (io, msg) => { };
            EventCenter.OnAddCOMNodeEvent += port => { };
        }

        private static List<CIO> Search(short start, short end)
        {
            List<CIO> found = new List<CIO>();
            ManualResetEvent done = new ManualResetEvent(false);
            EventCenter.IOFoundEventHandler onFound = io => { lock (found) found.Add(io); };
            EventCenter.SearchingDoneHandler onDone = () => done.Set();
            EventCenter.FindIOEvent += onFound;
            EventCenter.SearchDoneEvent += onDone;
            try
            {
                // As the main window's start, its COM options dialog and Start search do it.
                Utility.Init();
                ClientPool.LoadPacPortList();
                ClientPort option = new ClientPort((short)7);
                option.sOption.startAddress = start;
                option.sOption.endAddress = end;
                option.sOption.useRTU = false;
                option.sOption.activated = true;
                ClientPool.AddClientPortToPool(option);
                ClientPort port = ClientPool.GetClientPort((short)7);
                Assert.True(port.StartSearch());
                Assert.True(done.WaitOne(120000), "the search did not end");
            }
            finally
            {
                EventCenter.FindIOEvent -= onFound;
                EventCenter.SearchDoneEvent -= onDone;
            }
            return found;
        }

        [Fact]
        public void Search_FindsTheModulesInTheAddressRange()
        {
            List<CIO> found = Search(1, 4);
            List<string> names = found.ConvertAll(io => io.netAddress + ":" + io.module.ID);
            Assert.Contains("1:7017", names);
            Assert.Contains("4:7060", names);
            Assert.DoesNotContain(found, io => io.netAddress > 4);
        }
    }
}
