using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DCON_Utility;
using LANNOTRA;
using Xunit;

namespace DCON.Tests
{
    /// <summary>
    /// Part 066's Connection Search Options (toolbar button 1, frmMain.showCOMOption) with "TCP": a
    /// controller's remote COM7 at 127.0.0.1, which the device stand-in serves on TCP port 10007
    /// (tests/run.sh starts it with --tcp 10007).
    /// </summary>
    public class ComportOptionTests
    {
        private static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
        }

        private static void Call(frmMain main, string method)
        {
            typeof(frmMain).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(main, null);
        }

        /// <summary>"TCP" picked in the port list, as the user picks it.</summary>
        private static void PickTcp(frmComportOption d)
        {
            ComboBox ports = Field<ComboBox>(d, "cboComport");
            ports.SelectedIndex = ports.Items.Count - 1;
        }

        /// <summary>
        /// Opens the dialog as toolbar button 1 does and runs one step a tick on it; then the search that
        /// its OK started runs to its end (at most 60 s). Gives whether the dialog was still open after
        /// the steps (it is then closed with Exit) and the rows listed ("ID baud").
        /// </summary>
        private static bool Options(frmMain main, List<string> rows, params Action<frmComportOption>[] steps)
        {
            int done = 0;
            bool open = false, busy = false;
            Exception failure = null;
            System.Windows.Forms.Timer driver = new System.Windows.Forms.Timer { Interval = 300 };
            driver.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms)
                {
                    // A message box of the dialog (e.g. an exception of its OK) is a failure; it is closed.
                    if (f.GetType().Name.Contains("MessageBox")) { failure = new Exception(f.Text); f.Close(); return; }
                }
                foreach (Form f in Application.OpenForms)
                {
                    frmComportOption d = f as frmComportOption;
                    if (d == null || !d.Visible || busy) continue;
                    busy = true;
                    // Run after this tick, so that a box the step shows does not stop the ticks.
                    d.BeginInvoke(new Action(() =>
                    {
                        try
                        {
                            if (done < steps.Length) steps[done++](d);
                            else { open = true; Field<Button>(d, "btnCancel").PerformClick(); }
                        }
                        catch (Exception x) { failure = x; Field<Button>(d, "btnCancel").PerformClick(); }
                        busy = false;
                    }));
                    return;
                }
            };
            driver.Start();
            Call(main, "showCOMOption");
            driver.Stop();
            FieldInfo stopped = typeof(frmMain).GetField("searchedStopped", BindingFlags.Static | BindingFlags.NonPublic);
            for (int i = 0; i < 6000 && !(bool)stopped.GetValue(null); i++)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            rows.Clear();
            foreach (ListViewItem item in Field<ListView>(main, "lstV").Items) rows.Add(item.Text + " " + item.SubItems[2].Text);
            Assert.True(failure == null, "dialog: " + failure);
            Assert.True((bool)stopped.GetValue(null), "the search did not end; listed: " + string.Join(", ", rows));
            return open;
        }

        /// <summary>Stops a search left running and takes the remote port (COM7's number) out of the pool, so that later searches on COM7 do not go over TCP.</summary>
        private static void Release(frmMain main)
        {
            Call(main, "StopSearch");
            foreach (ClientPort p in ClientPool.clientList.ToArray())
            {
                if (p.CommInterface != 1) continue;
                if (p.opened) p.CloseTCP();
                ClientPool.clientList.Remove(p);
            }
            main.Close();
        }

        /// <summary>WP8000, COM7, 127.0.0.1, 1..4 (DCON), OK: the modules there are listed; a second search 0..0 (the
        /// dialog opened on the TCP port, whose link is closed and opened again) lists the two modules at address 0.</summary>
        [Fact]
        public void TcpSearch_ListsTheModulesOfTheRemotePort()
        {
            List<string> first = new List<string>(), second = new List<string>();
            string node = null, port = null;
            bool localKept = false;
            Plugin.Run(() =>
            {
                frmMain main = new frmMain();
                try
                {
                    main.Show();
                    // The local port the dialog opens on (the pool's, which the searches on it use) keeps its settings.
                    ClientPort local = Field<ClientPort>(main, "currentPort");
                    string settings = local.backplaneCom + ":" + local.remotePAC;
                    Options(main, first, d =>
                    {
                        PickTcp(d);
                        Field<ComboBox>(d, "cboPAC").SelectedItem = "WP8000";
                        Field<ComboBox>(d, "cboRemoteCOM").SelectedItem = "COM7";
                        Field<TextBox>(d, "txtIP").Text = "127.0.0.1";
                        Field<TextBox>(d, "txtStart").Text = "1";
                        Field<TextBox>(d, "txtEnd").Text = "4";
                        Field<CheckBox>(d, "rtu").Checked = false;
                    }, d => Field<Button>(d, "btnOK").PerformClick());
                    localKept = settings == local.backplaneCom + ":" + local.remotePAC;
                    ClientPort current = Field<ClientPort>(main, "currentPort");
                    port = current.CommInterface + ":" + current.IP + ":" + current.tcpPort;
                    TreeView tree = Field<TreeView>(main, "treeV");
                    node = tree.Nodes[tree.Nodes.Count - 1].Text;
                    Options(main, second, d =>
                    {
                        Field<TextBox>(d, "txtStart").Text = "0";
                        Field<TextBox>(d, "txtEnd").Text = "0";
                    }, d => Field<Button>(d, "btnOK").PerformClick());
                }
                finally
                {
                    Release(main);
                }
            });
            Assert.Equal("1:127.0.0.1:10007", port);
            Assert.True(localKept, "the local port's settings changed");
            Assert.Equal("IP:127.0.0.1:COM7:WP8000:*", node);
            Assert.Equal(new[] { "7017 115200", "7024 115200", "7050 115200", "7060 9600" }, first);
            Assert.Equal(new[] { "87018Z 115200", "7005 9600" }, second);
        }

        /// <summary>TCP with no PAC model picked: OK keeps the dialog open (so that one is picked) and searches nothing.</summary>
        [Fact]
        public void TcpSearch_WithoutAPacModelKeepsTheDialogOpen()
        {
            bool open = false;
            List<string> rows = new List<string>();
            Plugin.Run(() =>
            {
                frmMain main = new frmMain();
                try
                {
                    main.Show();
                    open = Options(main, rows, PickTcp, d => Field<Button>(d, "btnOK").PerformClick());
                }
                finally
                {
                    Release(main);
                }
            });
            Assert.True(open, "the dialog closed");
            Assert.Empty(rows);
        }

        /// <summary>The baud rates of the selection table below 1200 give their own codes (their places there), not 115200's 0A.</summary>
        [Theory]
        [InlineData(300, 0x01)]
        [InlineData(600, 0x02)]
        public void BaudIndex_OfTheLowRatesIsTheirPlaceInTheSelectionTable(int baudrate, byte code)
        {
            Assert.Equal(code, Var.GetBaudIndex(baudrate));
        }
    }
}
