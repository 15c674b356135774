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

        [Fact]
        public void UI_8015_OpensForThe8015OverModbus()
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin(0x30, true))
                {
                    Assert.Equal("UI_8015", p.Window.GetType().Name);
                    Assert.StartsWith("8015 Firmware", p.Window.Text);
                    p.Update(1);
                    Label[] values = p.Get<Label[]>("lbAI");
                    Assert.Equal("+020.500", values[0].Text);
                    Assert.Equal("+031.500", values[11].Text);
                    Assert.Empty(p.Messages);
                }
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
                }
            });
        }
    }
}
