/*
 * Opens the 7016D window at 0x17 and checks that the LED panel shows mode 1. It sets mode 2 and
 * data 12.345 with Set, then reads the mode back through AIProtocol and the data with a raw $179
 * command.
 */
using System.Windows.Forms;
using LANNOTRA;
using Xunit;

namespace DCON.Tests
{
    /// <summary>The LED display panel (LEDCtrl) in part 020's window for the 7016D at address 0x17.</summary>
    public class LEDTests
    {
        [Fact]
        public void LEDPanel_ShowsTheModeAndWritesModeAndData()
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin(0x17))
                {
                    Assert.Equal("frmStrain_Gauge", p.Window.GetType().Name);
                    LEDCtrl led = p.Get<LEDCtrl>("led");
                    NumericUpDown mode = p.Get<NumericUpDown>("nudMode", led);
                    Assert.Equal(1, mode.Value);
                    mode.Value = 2;
                    p.Get<TextBox>("txtData", led).Text = "12.345";
                    p.Click(p.Get<Button>("btnSet", led));
                    CmdDebug cmd = new CmdDebug("");
                    short read = 0, format = 0, len = 0, time = 0;
                    Assert.Equal(0, AIProtocol.GetLEDMode(p.IO, ref cmd, ref read, ref format));
                    Assert.Equal(2, read);
                    // The spinner still shows 2 after the write.
                    Assert.Equal(2, mode.Value);
                    string rec = string.Empty;
                    Assert.Equal(0, p.IO.doDCONCmd(cmd, ref len, "$179", ref rec, ref time));
                    // The reply is "!" and the address "17" followed by the written data.
                    Assert.Equal("!1712.345", rec);
                    Assert.Empty(p.Messages);
                }
            });
        }
    }
}
