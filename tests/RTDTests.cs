using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using LANNOTRA;
using Xunit;

namespace DCON.Tests
{
    /// <summary>
    /// Part 027's windows: UI_RTD for the 7015 at address 7 (six RTD channels), UI_8015 for the
    /// 8015 at address 0x30 (Modbus RTU only); part 043's UI_Thermistor for the 7005 at 0x31.
    /// </summary>
    public class RTDTests
    {
        [Fact]
        public void UI_RTD_ShowsTheChannelsAndWritesTheDataFormat()
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin(7))
                {
                    Assert.Equal("UI_RTD", p.Window.GetType().Name);
                    p.Pump(500);
                    Label[] values = p.Get<Label[]>("lbAI", p.Get<AICtrl>("ai"));
                    Assert.Equal("+025.100", values[0].Text);
                    Assert.Equal("+030.600", values[5].Text);
                    ComboBox format = p.Get<ComboBox>("cboDataFormat");
                    format.SelectedIndex = 2;
                    p.Click(p.Get<Button>("btnSetting"));
                    CmdDebug cmd = new CmdDebug("");
                    byte tt = 0, cc = 0, ff = 0;
                    Assert.Equal(0, Protocol.GetModuleConfig(p.IO, ref cmd, ref tt, ref cc, ref ff));
                    Assert.Equal(2, ff & 3);
                    Assert.Equal(2, format.SelectedIndex);
                }
            });
        }

        /// <summary>UI_RTD's temperature offset panel (shared TemperOffsetCtrl): shows the offsets read
        /// from the 7015 and writes a changed one in tenths of a degree.</summary>
        [Fact]
        public void UI_RTD_ShowsAndWritesTheTemperatureOffsets()
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin(7))
                {
                    TemperOffsetCtrl temper = p.Get<TemperOffsetCtrl>("temper");
                    p.Window.GetType().GetMethod("UIRefresh").Invoke(p.Window, null);
                    NumericUpDown[] offsets = p.Get<NumericUpDown[]>("nudOffset", temper);
                    Assert.Equal(1.5M, offsets[1].Value);
                    offsets[2].Value = -0.5M;
                    p.Click(p.Get<Button>("btnSet", temper));
                    CmdDebug cmd = new CmdDebug("");
                    float offset = 0;
                    Assert.Equal(0, AIProtocol.GetTemperatureOffset(p.IO, ref cmd, 2, ref offset));
                    Assert.Equal(-0.5f, offset);
                    Assert.Equal(1.5M, offsets[1].Value);
                    Assert.Empty(p.Messages);
                }
            });
        }

        /// <summary>UI_8015 shows the 8015's values; its offsets, stepped in hundredths, read back as
        /// written when the module is found and opened again.</summary>
        [Fact]
        public void UI_8015_OpensForThe8015OverModbus()
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin(0x30, true))
                {
                    Assert.Equal("UI_8015", p.Window.GetType().Name);
                    Assert.StartsWith("8015 Firmware", p.Window.Text);
                    Assert.Single(System.Linq.Enumerable.OfType<ConfigCtrl>(p.Get<TabControl>("tabAIRTD").TabPages[0].Controls));
                    p.Update(1);
                    Label[] values = p.Get<Label[]>("lbAI");
                    Assert.Equal("+020.500", values[0].Text);
                    Assert.Equal("+031.500", values[11].Text);
                    p.Get<TextBox[]>("txtCHTemp")[1].Text = "-0.02";
                    p.Click(p.Get<Button>("btnTemUp1"));
                    p.Get<TextBox[]>("txtCHOhm")[1].Text = "0.02";
                    p.Click(p.Get<Button>("btnOhmUp1"));
                    p.Get<TextBox[]>("txtCHOhm")[2].Text = "0.04";
                    p.Click(p.Get<Button>("btnOhmUp2"));
                    Assert.Empty(p.Messages);
                }
                using (Plugin p = new Plugin(0x30, true))
                {
                    Assert.Equal("-00.01", p.Get<TextBox[]>("txtCHTemp")[1].Text);
                    Assert.Equal("00.03", p.Get<TextBox[]>("txtCHOhm")[1].Text);
                    Assert.Equal("00.05", p.Get<TextBox[]>("txtCHOhm")[2].Text);
                }
            });
        }

        /// <summary>UI_8015's Export Commands writes the 8015's Modbus table as text and leaves its
        /// register table, which the next search reads, as it was.</summary>
        [Fact]
        public void UI_8015_ExportCommandsLeavesTheRegisterTable()
        {
            string table = Platform.GetAppPath() + "/modbus/8015_ModbusTable.";
            byte[] before = File.ReadAllBytes(table + "ini");
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin(0x30, true))
                {
                    // Mono cannot open the text once written (README): the click ends in "Access denied".
                    Record.Exception(() => p.Click(p.Get<Button>("btnShowCmd", p.Get<Control>("evLog"))));
                    Assert.Contains("30000 = READ_CH0_AI", File.ReadAllText(table + "txt"));
                    Assert.Equal(before, File.ReadAllBytes(table + "ini"));
                }
                using (Plugin p = new Plugin(0x30, true))
                    Assert.Equal("UI_8015", p.Window.GetType().Name);
            });
        }

        [Fact]
        public void UI_Thermistor_ShowsTheChannelsAndWritesTheDataFormat()
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin(0x31))
                {
                    Assert.Equal("UI_Thermistor", p.Window.GetType().Name);
                    p.Pump(500);
                    Label[] values = p.Get<Label[]>("lbAI", p.Get<AICtrl>("ai"));
                    Assert.Equal("+024.800", values[7].Text);
                    p.Get<ComboBox>("cboDataFormat").SelectedIndex = 1;
                    p.Click(p.Get<Button>("btnSetting"));
                    CmdDebug cmd = new CmdDebug("");
                    byte tt = 0, cc = 0, ff = 0;
                    Assert.Equal(0, Protocol.GetModuleConfig(p.IO, ref cmd, ref tt, ref cc, ref ff));
                    Assert.Equal(1, ff & 3);
                    Assert.Equal(0x60, tt);
                }
            });
        }

        /// <summary>Closed while a poll runs (e.g. from the Application.DoEvents of its event handler), UI_RTD (7015) and UI_8015 (8015) can be shut down once the poll has ended, and no longer hear the protocol event.</summary>
        [Theory]
        [InlineData(7, false)]
        [InlineData(0x30, true)]
        public void RTD_ClosedDuringAPollShutsDownWhenThePollEnds(int address, bool rtu)
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin((short)address, rtu))
                {
                    IPlugin plugin = Utility.objList.Find(x => x.GetIO() == p.IO);
                    p.IO.updateFinished = false;
                    p.Window.Close();
                    p.Pump(300);
                    Assert.False(plugin.CanShutDown());
                    p.IO.updateFinished = true;
                    p.Pump(500);
                    Assert.True(plugin.CanShutDown());
                    Delegate handlers = (Delegate)typeof(EventCenter).GetField("ProtocolChangedEvent", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
                    Assert.DoesNotContain(handlers == null ? new Delegate[0] : handlers.GetInvocationList(), d => d.Target == p.Window);
                }
            });
        }

        /// <summary>Closed after a monitor pass threw (here with its AI control gone), UI_RTD is shut down at once and no longer hears the protocol event.</summary>
        [Fact]
        public void UI_RTD_ClosedAfterAPassThrewShutsDown()
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin(7))
                {
                    IPlugin plugin = Utility.objList.Find(x => x.GetIO() == p.IO);
                    p.Window.GetType().GetField("ai", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(p.Window, null);
                    plugin.Update();
                    p.Window.Close();
                    p.Pump(300);
                    Assert.True(plugin.CanShutDown());
                    Delegate handlers = (Delegate)typeof(EventCenter).GetField("ProtocolChangedEvent", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
                    Assert.DoesNotContain(handlers == null ? new Delegate[0] : handlers.GetInvocationList(), d => d.Target == p.Window);
                }
            });
        }

        /// <summary>The Event Log and Summary pages' controls fill their pages, as in the other windows.</summary>
        [Fact]
        public void UI_Thermistor_EventLogAndSummaryFillTheirPages()
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin(0x31))
                {
                    // Within a few pixels (Mono's pages are a pixel wider than the designer's).
                    foreach (string page in new[] { "tbEvent", "tbSummary" })
                    {
                        TabPage tab = p.Get<TabPage>(page);
                        Assert.InRange(tab.Controls[0].Width, tab.Width - 4, tab.Width);
                        Assert.InRange(tab.Controls[0].Height, tab.Height - 4, tab.Height);
                    }
                }
            });
        }
    }
}
