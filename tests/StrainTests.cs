using System.Windows.Forms;
using LANNOTRA;
using Xunit;

namespace DCON.Tests
{
    /// <summary>Part 020's window frmStrain_Gauge for the 7016 at address 0x32.</summary>
    public class StrainTests
    {
        [Fact]
        public void StrainGauge_ShowsTheChannelsAndWritesTheDataFormat()
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin(0x32, events: true))
                {
                    Assert.Equal("frmStrain_Gauge", p.Window.GetType().Name);
                    p.Update(1);
                    p.Pump(500);
                    Label[] values = p.Get<Label[]>("lbAI", p.Get<AICtrl>("ai"));
                    Assert.Equal("+001.234", values[0].Text);
                    ComboBox format = p.Get<ComboBox>("cboDataFormat");
                    format.SelectedIndex = 2;
                    p.Click(p.Get<Button>("btnSetting"));
                    CmdDebug cmd = new CmdDebug("");
                    byte tt = 0, cc = 0, ff = 0;
                    Assert.Equal(0, Protocol.GetModuleConfig(p.IO, ref cmd, ref tt, ref cc, ref ff));
                    Assert.Equal(2, ff & 3);
                    Assert.Empty(p.Messages);
                }
            });
        }
    }
}
