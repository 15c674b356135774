extern alias pc;
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using LANNOTRA;
using Xunit;

namespace DCON.Tests
{
    /// <summary>
    /// Part 083's window for the USB-4018H on COM9 (channel 0 at 1.5), opened as part 082 opens
    /// it: the scan in 082's Load lists the module, a click on its node loads UI_USB.dll.
    /// </summary>
    public class USBTests
    {
        internal static object Field(object owner, string name)
        {
            return owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        [Fact]
        public void USB_WindowOpensFrom082AndShowsTheTemperature()
        {
            Plugin.Run(() =>
            {
                // A port left open by an earlier 082 window would read half of each reply.
                ClientPort com9 = ClientPool.GetClientPort((short)9);
                if (com9 != null) com9.Close();
                // A box that the activated window shows (modal) is closed and counted.
                int boxes = 0;
                Timer closer = new Timer { Interval = 200 };
                closer.Tick += (s, e) => { foreach (Form f in new System.Collections.Generic.List<Form>(Application.OpenForms.Cast<Form>())) if (f.GetType().Name.Contains("MessageBox")) { boxes++; f.Close(); } };
                closer.Start();
                pc::DCON_Utility_PC.frmMain main = new pc::DCON_Utility_PC.frmMain();
                main.Show();
                TreeView tree = (TreeView)Field(main, "treeV");
                TreeNode node = null;
                foreach (TreeNode port in tree.Nodes)
                    if (port.Text.StartsWith("COM9") && port.Nodes.Count > 0) node = port.Nodes[0];
                Assert.StartsWith("USB-4018H:01:", node.Text);
                main.GetType().GetMethod("treeV_NodeMouseClick", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(main, new object[] { tree, new TreeNodeMouseClickEventArgs(node, MouseButtons.Left, 1, 0, 0) });
                Form window = null;
                Label ch0 = null;
                for (DateTime end = DateTime.Now.AddSeconds(30); DateTime.Now < end && (ch0 == null || ch0.Text != "+1.5"); )
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(20);
                    foreach (Form f in Application.OpenForms)
                        if (f.GetType().Name == "frmUSB") window = f;
                    if (window != null) ch0 = (Label)Field(Field(window, "usbai"), "lbVa00");
                }
                Assert.NotNull(window);
                Assert.Equal("+1.5", ch0.Text);
                // The + of channel 0's CJC offset writes 1.36 (in tenths, 14) and reads it back (46 2B 80).
                object usbai = Field(window, "usbai");
                TextBox cjc0 = ((TextBox[])Field(usbai, "txtCHCJC"))[0];
                cjc0.Text = "1.26";
                typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(((Button[])Field(usbai, "upCJC"))[0], new object[] { EventArgs.Empty });
                for (DateTime end = DateTime.Now.AddSeconds(1); DateTime.Now < end; System.Threading.Thread.Sleep(20)) Application.DoEvents();
                Assert.Equal("1.4", cjc0.Text);
                Assert.Equal(0, boxes);
                // A plug-in's update of the module's parameters rewrites its row by the columns left: Format, not Status.
                ListViewItem row = ((ListView)Field(main, "lstV")).Items[0];
                main.GetType().GetMethod("OnUpdateIOParameter", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(main, new object[] { ClientPool.GetClientPort(9).searchIOList[0] });
                Assert.Equal("N,8,1|USB Modubs I/O", row.SubItems[3].Text + "|" + row.SubItems[4].Text);
                // Set All with channel 0's type box cleared is reported (a box) and lowers the wait flag again.
                ((ComboBox)Field(usbai, "cboType00")).Text = "";
                typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Field(usbai, "btnSetAll"), new object[] { EventArgs.Empty });
                Assert.False(Var.waitFlag);
                window.Close();
                closer.Stop();
                main.Hide();
                main.Dispose();
                Utility.objList.Clear();
                ClientPool.GetClientPort(9).Close();
                // 082's click stops any search; 066's Start search clears this again.
                Var.quitSearch = false;
            });
        }
    }
}
