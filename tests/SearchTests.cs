using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using LANNOTRA;
using Xunit;
using static DCON.Tests.Search;

// The searches use COM7 and the EventCenter that the programs' main windows (StartTests) hook too.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DCON.Tests
{
    /// <summary>
    /// The search of part 066 on COM7, where the device stand-in (stubs/start.sh) serves the
    /// modules of stubs/DeviceSim/modules.ini.
    /// </summary>
    public class SearchTests
    {
        /// <summary>The DCON rows of modules.ini by address: name, TT, CC, FF, ...</summary>
        private static Dictionary<int, string[]> SimulatedDconModules()
        {
            string ini = Path.Combine(Path.GetDirectoryName(typeof(SearchTests).Assembly.Location),
                "..", "stubs", "DeviceSim", "modules.ini");
            Dictionary<int, string[]> rows = new Dictionary<int, string[]>();
            foreach (string raw in File.ReadAllLines(ini))
            {
                string line = raw.Split('#')[0].Trim();
                string[] f = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (f.Length >= 13 && f[12] == "DCON")
                {
                    rows[Convert.ToInt32(f[0], 16)] = f;
                }
            }
            return rows;
        }

        [Fact]
        public void Search_FindsTheModulesInTheAddressRange()
        {
            List<CIO> found = new List<CIO>();
            using (SearchRun run = new SearchRun(1, 4)) found.AddRange(run.WaitForEnd());
            List<string> names = found.ConvertAll(io => io.netAddress + ":" + io.module.ID);
            Assert.Contains("1:7017", names);
            Assert.Contains("4:7060", names);
            Assert.DoesNotContain(found, io => io.netAddress > 4);

            // Address 0x12 answers only with checksum, and in data format 1.
            using (SearchRun run = new SearchRun(0x12, 0x12)) found.AddRange(run.WaitForEnd());

            Dictionary<int, string[]> sim = SimulatedDconModules();
            List<int> expected = new List<int>();
            foreach (int aa in sim.Keys)
            {
                if ((aa >= 1 && aa <= 4) || aa == 0x12) expected.Add(aa);
            }
            expected.Sort();
            // A module may be reported more than once (it answers on more than one format).
            List<int> addresses = new List<int>(new HashSet<int>(found.ConvertAll(io => (int)io.netAddress)));
            addresses.Sort();
            Assert.Equal(expected, addresses);
            Assert.Contains(found, io => io.useChecksum == 1);
            foreach (CIO io in found)
            {
                string[] row = sim[io.netAddress];
                int ff = Convert.ToInt32(row[4], 16);
                string where = "module at " + io.netAddress;
                Assert.True(row[1] == io.module.ID, where + ": ID " + io.module.ID);
                Assert.True(Convert.ToInt32(row[3], 16) == io.useBaudrate, where + ": baud code " + io.useBaudrate);
                Assert.True(((ff >> 6) & 1) == io.useChecksum, where + ": checksum " + io.useChecksum);
                Assert.True((ff & 0x03) == (io.FF & 0x03), where + ": data format " + io.FF);
                Assert.Equal(0, io.useProtocol);
            }
        }

        /// <summary>The Modbus probes of 0x23-0x25 start with '#', '$' and '%'; the DCON module after them is found.</summary>
        [Fact]
        public void Search_FindsADconModuleAfterModbusProbesThatStartLikeDcon()
        {
            using (SearchRun run = new SearchRun(0x23, 0x26, both: true))
                Assert.Contains(run.WaitForEnd(), io => io.netAddress == 0x26 && io.module.ID == "WDT03");
        }

        /// <summary>A unit of newer firmware that gives no real ID for its slot ID 0x80: the slot module is named by its slot ID.</summary>
        [Fact]
        public void Search_NamesASlotModuleWithoutARealID()
        {
            using (SearchRun run = new SearchRun(0x7C, 0x7C))
                Assert.Contains(run.WaitForEnd(), io => io.slotLocate == 0 && io.module.ID == "8080");
        }

        [Fact]
        public void StopSearch_EndsARunningSearch()
        {
            using (SearchRun run = new SearchRun(1, 255))
            {
                // Stop once the search is under way (it has found the module at 1).
                for (int i = 0; i < 100 && run.Found.Count == 0; i++) Thread.Sleep(50);
                Assert.NotEmpty(run.Found);
                run.Port.StopSearch();
                Assert.True(run.Done.WaitOne(5000), "the search did not end after StopSearch");
                Assert.DoesNotContain(run.WaitForEnd(), io => io.netAddress > 8);
            }
        }

        [Fact]
        public void MainWindowSearch_ListsEachModuleOnceInTheTree()
        {
            List<string> nodes = new List<string>();
            int rows = 0;
            Plugin.Run(() =>
            {
                // The remote unit at 0x7B and its four slots, searched as Start Search of the COM options does it.
                using (SearchRun options = new SearchRun(0x7B, 0x7B)) options.WaitForEnd();
                using (DCON_Utility.frmMain main = new DCON_Utility.frmMain())
                {
                    main.Show();
                    Application.DoEvents();
                    BindingFlags all = BindingFlags.Instance | BindingFlags.NonPublic;
                    typeof(DCON_Utility.frmMain).GetField("currentPort", all).SetValue(main, ClientPool.GetClientPort((short)7));
                    TreeView tree = (TreeView)typeof(DCON_Utility.frmMain).GetField("treeV", all).GetValue(main);
                    // A second search (the toolbar's Start Search) after the unit's node was clicked (its window opened) lists the modules again.
                    foreach (string[] steps in new[] { new[] { "LoadClientCOMNode", "ClearLstV", "ResetSearchNode", "StartSearch" }, new[] { "ResetSearchNode", "StartSearch" } })
                    {
                        foreach (TreeNode root in tree.Nodes)
                            if (root.Text.StartsWith("COM7") && root.Nodes.Count > 0) tree.SelectedNode = root.Nodes[0];
                        foreach (string step in steps)
                            typeof(DCON_Utility.frmMain).GetMethod(step, all).Invoke(main, null);
                        for (int i = 0; i < 3000 && !(bool)typeof(DCON_Utility.frmMain).GetField("searchedStopped", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null); i++)
                        {
                            Application.DoEvents();
                            Thread.Sleep(10);
                        }
                    }
                    foreach (TreeNode root in tree.Nodes)
                        if (root.Text.StartsWith("COM7")) foreach (TreeNode n in root.Nodes) nodes.Add(n.Text);
                    rows = ((ListView)typeof(DCON_Utility.frmMain).GetField("lstV", all).GetValue(main)).Items.Count;
                    main.Close();
                }
            });
            Assert.Equal(5, rows);
            Assert.Equal(rows, nodes.Count);
            Assert.Single(nodes, n => n.StartsWith("8KE4"));
        }

        /// <summary>Opening a module window (or the Data Logger) leaves Var.quitSearch set; the next Start Search still runs over its whole range.</summary>
        [Fact]
        public void MainWindowSearch_AfterAModuleWindowListsTheWholeRange()
        {
            int rows = 0;
            Plugin.Run(() =>
            {
                // The COM options' search, whose end the main window's OnSearchDone marks.
                using (SearchRun options = new SearchRun(0x41, 0x42)) { options.WaitForEnd(); options.Port.searchFlag = false; }
                using (DCON_Utility.frmMain main = new DCON_Utility.frmMain())
                {
                    main.Show();
                    Application.DoEvents();
                    BindingFlags all = BindingFlags.Instance | BindingFlags.NonPublic;
                    typeof(DCON_Utility.frmMain).GetField("currentPort", all).SetValue(main, ClientPool.GetClientPort((short)7));
                    Var.quitSearch = true;
                    foreach (string step in new[] { "ResetSearchNode", "StartSearch" })
                        typeof(DCON_Utility.frmMain).GetMethod(step, all).Invoke(main, null);
                    for (int i = 0; i < 3000 && !(bool)typeof(DCON_Utility.frmMain).GetField("searchedStopped", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null); i++)
                    {
                        Application.DoEvents();
                        Thread.Sleep(10);
                    }
                    rows = ((ListView)typeof(DCON_Utility.frmMain).GetField("lstV", all).GetValue(main)).Items.Count;
                    main.Close();
                }
            });
            Assert.Equal(2, rows);
        }
    }
}
