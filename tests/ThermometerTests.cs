using System.Windows.Forms;
using LANNOTRA;
using Xunit;

namespace DCON.Tests
{
    /// <summary>Part 017's window UI_Thermometer for the 33013D at 0x33 (port 0: three sensors, one defined as index 0).</summary>
    public class ThermometerTests
    {
        [Fact]
        public void UI_Thermometer_ShowsTheSensorsAndDefinesANewOne()
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin(0x33))
                {
                    Assert.Equal("UI_Thermometer", p.Window.GetType().Name);
                    p.Update(1);
                    Assert.Equal("025.50", p.Get<Label[]>("lbAI")[0].Text);
                    TreeView undefined = p.Get<TreeView>("tViewUndefine");
                    Assert.Equal(2, undefined.Nodes[0].Nodes.Count);
                    // Choosing an undefined sensor opens frmSensor; its Set defines it at the first free index (1).
                    Timer set = new Timer { Interval = 300 };
                    set.Tick += (s, e) =>
                    {
                        foreach (Form f in Application.OpenForms)
                            if (f.GetType().Name == "frmSensor") { set.Stop(); p.Click(p.Get<Button>("btnAddNew", f)); return; }
                    };
                    set.Start();
                    p.Get<TabControl>("tabUI").SelectedTab = p.Get<TabPage>("tbAI");
                    p.Pump(300);
                    undefined.SelectedNode = undefined.Nodes[0].Nodes[0];
                    CmdDebug cmd = new CmdDebug("");
                    string serial = "";
                    Assert.Equal(0, AIProtocol.GetCH_DefinedSensorSerialNo(p.IO, ref cmd, 0, 1, ref serial));
                    Assert.Equal("28FF7C2D03160411", serial);
                    Assert.Equal(2, p.Get<TreeView>("tViewDefine").Nodes[0].Nodes.Count);
                    // The rescan after it finds one undefined sensor: the second undefined slot no longer holds one.
                    Assert.Single(undefined.Nodes[0].Nodes);
                    object port0 = p.Get<object>("p0Sensor");
                    object slot1 = ((System.Array)port0.GetType().GetField("undefinedSensor").GetValue(port0)).GetValue(1);
                    Assert.False((bool)slot1.GetType().GetField("hasSensor").GetValue(slot1));
                    Assert.Empty(p.Messages);
                }
            });
        }

        /// <summary>frmSensor, opened for an undefined sensor, adds its English captions to the language lists.</summary>
        [Fact]
        public void UI_Thermometer_SensorDialogSavesItsEnglishText()
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin(0x33))
                {
                    // A caption of the dialog alone, dropped from the lists in case a run before saved it.
                    int k = Document.langKey.IndexOf("Available Index");
                    if (k >= 0) { Document.langKey.RemoveAt(k); Document.langVal.RemoveAt(k); }
                    p.Update(1);
                    Timer close = new Timer { Interval = 300 };
                    close.Tick += (s, e) =>
                    {
                        foreach (Form f in Application.OpenForms)
                            if (f.GetType().Name == "frmSensor") { close.Stop(); f.Close(); return; }
                    };
                    close.Start();
                    p.Get<TabControl>("tabUI").SelectedTab = p.Get<TabPage>("tbAI");
                    p.Pump(300);
                    TreeView undefined = p.Get<TreeView>("tViewUndefine");
                    undefined.SelectedNode = undefined.Nodes[0].Nodes[0];
                    Assert.Contains("Available Index", Document.langKey);
                    Assert.Empty(p.Messages);
                }
            });
        }

        /// <summary>The thermometer at 0x36, all twenty indexes of port 0 defined: choosing its undefined sensor opens frmSensor with no index to offer, and nothing to add.</summary>
        [Fact]
        public void UI_Thermometer_SensorDialogOpensWhenEveryIndexIsDefined()
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin(0x36))
                {
                    p.Update(1);
                    int offered = -1;
                    bool canAdd = true;
                    Timer close = new Timer { Interval = 300 };
                    close.Tick += (s, e) =>
                    {
                        foreach (Form f in Application.OpenForms)
                            if (f.GetType().Name == "frmSensor")
                            {
                                close.Stop();
                                offered = p.Get<ComboBox>("cboSensor", f).Items.Count;
                                canAdd = p.Get<Button>("btnAddNew", f).Enabled;
                                f.Close();
                                return;
                            }
                    };
                    close.Start();
                    p.Get<TabControl>("tabUI").SelectedTab = p.Get<TabPage>("tbAI");
                    p.Pump(300);
                    TreeView undefined = p.Get<TreeView>("tViewUndefine");
                    Assert.Single(undefined.Nodes[0].Nodes);
                    undefined.SelectedNode = undefined.Nodes[0].Nodes[0];
                    Assert.Equal(0, offered);
                    Assert.False(canAdd);
                    Assert.Empty(p.Messages);
                }
            });
        }

        /// <summary>Closed while a poll runs (e.g. from the Application.DoEvents of its event handler), the window can be shut down once the poll has ended.</summary>
        [Fact]
        public void UI_Thermometer_ClosedDuringAPollShutsDownWhenThePollEnds()
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin(0x33))
                {
                    IPlugin plugin = Utility.objList.Find(x => x.GetIO() == p.IO);
                    p.IO.updateFinished = false;
                    p.Window.Close();
                    p.Pump(300);
                    Assert.False(plugin.CanShutDown());
                    p.IO.updateFinished = true;
                    p.Pump(500);
                    Assert.True(plugin.CanShutDown());
                }
            });
        }
    }
}
