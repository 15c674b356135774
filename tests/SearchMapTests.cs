using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using DCON_Utility;
using LANNOTRA;
using Xunit;
using static DCON.Tests.Search;

namespace DCON.Tests
{
    /// <summary>
    /// Save search and Open search of part 066: SaveSearchMap writes the modules found on COM7
    /// to search\project\&lt;name&gt;\&lt;name&gt;.txt with the description typed in frmDesc; opening
    /// the file shows that description, then frmCmpSearchMap asks each saved module on the port
    /// and shows beside it the settings saved for it.
    /// </summary>
    public class SearchMapTests
    {
        private static T Field<T>(object owner, string name)
        {
            for (Type t = owner.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo fi = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (fi != null) return (T)fi.GetValue(owner);
            }
            throw new ArgumentException(name);
        }

        private static void Call(object owner, string method, params object[] args)
        {
            owner.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(owner, args);
        }

        /// <summary>frmDesc takes the description (or gives the one shown); message boxes (modules without configuration, saved) are closed.</summary>
        private static Timer Driver(Action<string> box, Action<string> shown)
        {
            Timer driver = new Timer { Interval = 200 };
            driver.Tick += (s, e) =>
            {
                List<Form> open = new List<Form>();
                foreach (Form f in Application.OpenForms) open.Add(f);
                foreach (Form f in open)
                {
                    if (f.GetType().Name.Contains("MessageBox")) { box(f.Text); f.Close(); }
                    else if (f is frmDesc d && d.Visible)
                    {
                        TextBox txt = Field<TextBox>(d, "txtDes");
                        if (frmDes.loadMode) shown(txt.Text); else txt.Text += "map test";
                        Field<Button>(d, "btnOK").PerformClick();
                    }
                }
            };
            driver.Start();
            return driver;
        }

        /// <summary>getConfig false: a plain search reads no settings, so none are saved (the save warns) and opening compares only the versions;
        /// each module's section still ends (the DL10's, a Modbus one, before the VW-8KM's header), so all are listed.</summary>
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void SearchMap_IsSavedAndOpenedAgainAgainstTheModules(bool getConfig)
        {
            List<string> saved = new List<string>();
            string shownDesc = null;
            List<string> nodes = new List<string>();
            int fileLines = 0, moduleLines = 0;
            bool comparing = false;
            List<string> boxes = new List<string>();
            Plugin.Run(() =>
            {
                List<CIO> found;
                // 7017, 7024 and 7050, whose plug-ins read their settings during the search; a plain search 1..10 over DCON and Modbus RTU.
                using (SearchRun run = new SearchRun(1, (short)(getConfig ? 3 : 10), getConfig: getConfig, both: !getConfig)) found = run.WaitForEnd();
                string dir = FileUtil.GetAppPath() + @"search\project\maptest\";
                FileUtil.MKDir(dir);
                string file = dir + "maptest.txt";
                Timer driver = Driver(box => { if (comparing) boxes.Add(box); }, desc => shownDesc = desc);
                using (frmMain main = new frmMain())
                {
                    // The main window lists what the search found (its search timer does this), then saves.
                    typeof(frmMain).GetField("currentPort", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(main, ClientPool.GetClientPort((short)7));
                    foreach (CIO io in found) Call(main, "ShowSearchIO", io, Var.SEARCH_OK);
                    Call(main, "SaveSearchMap", file);
                }
                saved.AddRange(File.ReadAllLines(file));
                foreach (CIO io in found) Assert.Contains(io.searchedInfoStr, saved);
                Assert.Contains(saved, l => l.StartsWith("COM7;7050:"));

                // Open search: the description, then the comparison; Mono's file dialog gives the name with '/'.
                file = file.Replace('\\', '/');
                Assert.Equal(DialogResult.OK, new frmDesc(file, true, "").ShowDialog());
                comparing = true;
                using (frmCmpSearchMap cmp = new frmCmpSearchMap(file, ""))
                {
                    cmp.Show();
                    TreeView tree = Field<TreeView>(cmp, "treeV");
                    DateTime end = DateTime.Now.AddSeconds(90);
                    while (DateTime.Now < end && nodes.Count < saved.FindAll(l => l.StartsWith("COM")).Count)
                    {
                        Application.DoEvents();
                        System.Threading.Thread.Sleep(20);
                        nodes.Clear();
                        foreach (TreeNode root in tree.Nodes)
                            foreach (TreeNode n in root.Nodes) nodes.Add(n.Text);
                    }
                    // Selecting a module lists the saved settings beside the module's own (the 7050 of this
                    // search: modules that earlier tests found, listed first, may have no settings).
                    foreach (TreeNode root in tree.Nodes)
                        foreach (TreeNode n in root.Nodes)
                        {
                            if (!n.Text.StartsWith(" -7050:")) continue;
                            tree.SelectedNode = n;
                            Application.DoEvents();
                            fileLines = Math.Max(fileLines, Field<ListBox>(cmp, "rhFile").Items.Count);
                            moduleLines = Math.Max(moduleLines, Field<ListBox>(cmp, "rhIO").Items.Count);
                        }
                    cmp.Close();
                }
                driver.Stop();
            });
            Assert.Empty(boxes);
            Assert.Contains("[COMMENT]", saved);
            Assert.Contains("Description=map test", saved);
            Assert.Contains("Description=map test", shownDesc);
            // One node per module saved: every port's modules (earlier searches' too; a module
            // reported twice is saved twice).
            Assert.Equal(saved.FindAll(l => l.StartsWith("COM")).Count, nodes.Count);
            foreach (string id in getConfig ? new[] { "7017", "7024", "7050" } : new[] { "7017", "7024", "7050", "DL10", "VW-8KM" })
                Assert.Contains(nodes, n => n.StartsWith(" -" + id + ":") && n.EndsWith(":" + Var.msg_loadError0));
            Assert.True(!getConfig || (fileLines > 1 && moduleLines > 1), "settings listed: file " + fileLines + ", module " + moduleLines);
        }

        /// <summary>A map whose Modbus 7017 (address 112, which nothing answers) has two stored settings: the offline module's
        /// listing shows each title with its own description.</summary>
        [Fact]
        public void OfflineModbusModuleOfAMap_ListsEachSettingWithItsDescription()
        {
            List<string> listed = new List<string>();
            Plugin.Run(() =>
            {
                string dir = FileUtil.GetAppPath() + @"search\project\offrtu\";
                FileUtil.MKDir(dir + @"config\");
                string section = "[7_7017_MRTU_70_115200_0_N81]";
                File.WriteAllLines(dir + "offrtu.txt", new[] { "[COMMENT]", "Description=offline", "[END]", "",
                    "COM7;7017:[0,0,8,0,0,0];112[70h];115200;Disabled;N,8,1;Remote I/O;[Modbus RTU];A2.30;1" });
                File.WriteAllLines(dir + @"config\offrtu.dat", new[] { section, "SET_TYPE = 01060100000B", "SET_FILTER = 010602250001", "END" });
                File.WriteAllLines(dir + @"config\offrtu.cfg", new[] { section, "SET_TYPE = +/-10 V", "SET_FILTER = 50 Hz", "END" });
                // Opened from the main window, which takes the modules the map lists (EventCenter.FindIO).
                using (frmMain main = new frmMain())
                using (frmCmpSearchMap cmp = new frmCmpSearchMap((dir + "offrtu.txt").Replace('\\', '/'), ""))
                {
                    cmp.Show();
                    TreeView tree = Field<TreeView>(cmp, "treeV");
                    int nodes = 0;
                    for (DateTime end = DateTime.Now.AddSeconds(90); DateTime.Now < end && nodes < 1; System.Threading.Thread.Sleep(20))
                    {
                        Application.DoEvents();
                        nodes = 0;
                        foreach (TreeNode root in tree.Nodes) nodes += root.Nodes.Count;
                    }
                    foreach (object line in Field<ListBox>(cmp, "rhFile").Items) listed.Add(line.ToString());
                    cmp.Close();
                }
            });
            Assert.Equal(new[] { "VERSION = A2.30", "SET_TYPE = +/-10 V", "SET_FILTER = 50 Hz" }, listed);
        }

        /// <summary>A module listed from an opened map (operateMode 1) opens again after its window's Exit, as one from a search
        /// (the main window's timer marks a closed module doModel; read so, the module's replies went to no ConfigEvent handler).</summary>
        [Fact]
        public void ModuleOfAnOpenedMap_OpensAgainAfterExit()
        {
            int opened = 0;
            Plugin.Run(() =>
            {
                List<CIO> found;
                using (SearchRun run = new SearchRun(1, 1)) found = run.WaitForEnd();
                string dir = FileUtil.GetAppPath() + @"search\project\reopen\";
                FileUtil.MKDir(dir);
                string file = dir + "reopen.txt";
                Timer driver = Driver(box => { }, desc => { });
                using (frmMain main = new frmMain())
                {
                    typeof(frmMain).GetField("currentPort", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(main, ClientPool.GetClientPort((short)7));
                    foreach (CIO io in found) Call(main, "ShowSearchIO", io, Var.SEARCH_OK);
                    Call(main, "SaveSearchMap", file);
                }
                int saved = new List<string>(File.ReadAllLines(file)).FindAll(l => l.StartsWith("COM")).Count;
                using (frmCmpSearchMap cmp = new frmCmpSearchMap(file.Replace('\\', '/'), ""))
                {
                    cmp.Show();
                    TreeView tree = Field<TreeView>(cmp, "treeV");
                    int nodes = 0;
                    for (DateTime end = DateTime.Now.AddSeconds(90); DateTime.Now < end && nodes < saved; System.Threading.Thread.Sleep(20))
                    {
                        Application.DoEvents();
                        nodes = 0;
                        foreach (TreeNode root in tree.Nodes) nodes += root.Nodes.Count;
                    }
                    cmp.Close();
                }
                // The main window lists the map's modules of COM7 (as a click on its COM node does); the 7017 is selected, its window exited, three times.
                using (frmMain main = new frmMain())
                {
                    main.Show();
                    typeof(frmMain).GetField("currentPort", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(main, ClientPool.GetClientPort((short)7));
                    foreach (CIO io in ClientPool.GetClientPort((short)7).searchIOList) { io.hasShow = false; Call(main, "ShowSearchIO", io, Var.SEARCH_OK); }
                    ListView lstV = Field<ListView>(main, "lstV");
                    ListViewItem row = null;
                    foreach (ListViewItem item in lstV.Items) if (item.Text == "7017") row = item;
                    Assert.Equal(1, ClientPool.GetClientPort((short)7).searchIOList[row.Index].operateMode);
                    for (int i = 0; i < 3; i++)
                    {
                        row.Selected = false;
                        row.Selected = true;
                        for (DateTime end = DateTime.Now.AddSeconds(20); DateTime.Now < end && Utility.objList.Count == 0; System.Threading.Thread.Sleep(20)) Application.DoEvents();
                        Form window = null;
                        foreach (Form f in Application.OpenForms) if (f.Text.StartsWith("7017")) window = f;
                        if (window == null) break;
                        opened++;
                        Field<Button>(window, "btnExit").PerformClick();
                        for (DateTime end = DateTime.Now.AddSeconds(20); DateTime.Now < end && Utility.objList.Count > 0; System.Threading.Thread.Sleep(20)) Application.DoEvents();
                    }
                    main.Close();
                }
                driver.Stop();
            });
            Assert.Equal(3, opened);
        }

        /// <summary>Restore of the 7060 (9600 baud) of a map saved after "Search And Get I/O": its whole section is sent with the values read
        /// ($042 -> !04400600) and listed in the Commands Log; the other nodes keep their text, and the 7060 still answers at 9600.</summary>
        [Fact]
        public void RestoreOfAModuleOfAnOpenedMap_SendsItsSectionAsRead()
        {
            List<string> boxes = new List<string>(), log = new List<string>(), before = new List<string>(), after = new List<string>();
            List<CIO> again = null;
            Plugin.Run(() =>
            {
                using (SearchRun run = new SearchRun(3, 4, getConfig: true)) run.WaitForEnd();
                string dir = FileUtil.GetAppPath() + @"search\project\restore\";
                FileUtil.MKDir(dir);
                string file = dir + "restore.txt";
                Timer driver = Driver(box => boxes.Add(box), desc => { });
                using (frmMain main = new frmMain())
                {
                    typeof(frmMain).GetField("currentPort", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(main, ClientPool.GetClientPort((short)7));
                    foreach (CIO io in ClientPool.GetClientPort((short)7).searchIOList) Call(main, "ShowSearchIO", io, Var.SEARCH_OK);
                    Call(main, "SaveSearchMap", file);
                }
                int saved = new List<string>(File.ReadAllLines(file)).FindAll(l => l.StartsWith("COM")).Count;
                boxes.Clear();
                using (frmCmpSearchMap cmp = new frmCmpSearchMap(file.Replace('\\', '/'), ""))
                {
                    cmp.Show();
                    TreeView tree = Field<TreeView>(cmp, "treeV");
                    List<TreeNode> nodes = new List<TreeNode>();
                    for (DateTime end = DateTime.Now.AddSeconds(90); DateTime.Now < end && nodes.Count < saved; System.Threading.Thread.Sleep(20))
                    {
                        Application.DoEvents();
                        nodes.Clear();
                        foreach (TreeNode root in tree.Nodes) foreach (TreeNode n in root.Nodes) nodes.Add(n);
                    }
                    TreeNode m = nodes.Find(n => n.Parent.Text.StartsWith("COM7") && n.Text.StartsWith(" -7060:04:"));
                    nodes.Remove(m);
                    foreach (TreeNode n in nodes) before.Add(n.Text);
                    tree.SelectedNode = m;
                    Field<Button>(cmp, "btnRestore").PerformClick();
                    foreach (TreeNode n in nodes) after.Add(n.Text);
                    foreach (object line in Field<ListBox>(cmp, "lstEvent").Items) log.Add(line.ToString());
                    cmp.Close();
                }
                driver.Stop();
                using (SearchRun run = new SearchRun(4, 4)) again = run.WaitForEnd();
            });
            Assert.Empty(boxes);
            Assert.Contains(log, l => l.Contains("[ %0404400600 ]"));
            Assert.Contains(log, l => l.Contains("SET_DI_REVERSE[ ~04D00 ]"));
            Assert.Equal(before, after);
            Assert.Equal(6, again.Find(io => io.module.ID == "7060").useBaudrate);
        }
    }
}
