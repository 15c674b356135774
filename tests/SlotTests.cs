using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using LANNOTRA;
using Xunit;

namespace DCON.Tests
{
    /// <summary>Windows of modules in the controller's own slots, found by the search of the backplane COM0
    /// (the platform stand-in's slots: modules.ini rows with pacslot=n).</summary>
    public class SlotTests
    {
        /// <summary>Part 076's frm8050W for the I-8050W in slot 1 (inputs A5C3).</summary>
        [Fact]
        public void I8K_UIO_ReadsInputsAndWritesAnOutput()
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin(1, slot: 1, com: 0))
                {
                    Assert.Equal("frm8050W", p.Window.GetType().Name);
                    p.Update(1);
                    Assert.Equal("ON", p.Get<Label>("lbDI0").Text);
                    Assert.NotEqual("ON", p.Get<Label>("lbDI2").Text);
                    p.Get<ComboBox>("cboMode2").SelectedIndex = 1;
                    CheckBox output = p.Get<CheckBox>("ckDO2");
                    Assert.True(output.Visible);
                    p.Click(output);
                    output.Checked = false;
                    p.Update(1);
                    Assert.True(output.Checked);
                    Assert.Empty(p.Messages);
                }
            });
        }

        /// <summary>Part 080's frm9KDIO for the I-9055 in slot 2 (inputs 5A, 8 outputs; the power-on
        /// setting goes through the native PACSDK stand-in).</summary>
        [Fact]
        public void I9KDIO_ReadsInputsAndWritesAnOutput()
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin(2, slot: 2, com: 0))
                {
                    Assert.Equal("frm9KDIO", p.Window.GetType().Name);
                    p.Pump(300);
                    Assert.Equal("5Ah", p.Get<Label>("lbDIHex").Text);
                    p.Click(p.Get<CheckBox[]>("btnDO")[2]);
                    p.Pump(300);
                    Assert.Equal("04h", p.Get<Label>("lbDOHex").Text);
                    p.Get<ComboBox>("cboPowerOn").SelectedIndex = 1;
                    p.Click(p.Get<Button>("btnPowerOnType"));
                    Assert.Equal("00000004h", p.Get<Label>("lbPowerHex").Text);
                    Assert.Equal(1, p.Get<ComboBox>("cboPowerOn").SelectedIndex);
                    Assert.Empty(p.Messages);
                }
            });
        }

        /// <summary>Part 011's backplane configuration (066's menu "backplaneconfig") lists the slot modules.</summary>
        [Fact]
        public void AutoConfig_ListsTheSlotModules()
        {
            Plugin.Run(() =>
            {
                Search.DropHandlersOfWindows();
                Utility.Init();
                ClientPool.LoadPacPortList();
                ClientPool.AddClientPortToPool(new ClientPort((short)0));
                List<string> names = new List<string>();
                Timer t = new Timer { Interval = 2000 };
                t.Tick += (s, e) =>
                {
                    t.Stop();
                    foreach (Form f in new List<Form>(Application.OpenForms.Cast<Form>()))
                    {
                        Label[] scan = f.GetType().GetField("lbScanIO", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(f) as Label[];
                        if (scan != null) { foreach (Label l in scan) names.Add(l == null ? null : l.Text); }
                        f.Close();
                    }
                };
                t.Start();
                Assert.True(Utility.LoadDLL_WithClientP(ClientPool.GetClientPort(0), Platform.GetAppPath() + @"\system\ioLib\AutoConfig.dll", "LANNOTRA", "Auto_Config"));
                Assert.Equal(new[] { "", "8050W", "9055", "", "", "", "", "", "", "", "9017-15", "9093", null }, names);
            });
        }
    }
}
