using System.Windows.Forms;
using LANNOTRA;
using Xunit;

namespace DCON.Tests
{
    /// <summary>Part 068's window UI_VW for the vibrating-wire module VW-8KM at address 0x0A.</summary>
    public class VWTests
    {
        [Fact]
        public void UI_VW_ReadsAChannelAndWritesTheFrequencyRange()
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin(0x0A))
                {
                    Assert.Equal("UI_VW", p.Window.GetType().Name);
                    Button read = p.Get<Button>("btnReadVW0");
                    // Online the read buttons wait for a board address.
                    Assert.False(read.Enabled);
                    p.Get<ComboBox>("cboVWAddress").SelectedIndex = 0;
                    Assert.True(read.Enabled && p.Get<Button>("btnReadVW7").Enabled);
                    p.Click(read);
                    p.Update(4);
                    Assert.Equal(1234.56, double.Parse(p.Get<TextBox>("txtFreq0").Text, System.Globalization.CultureInfo.InvariantCulture), 2);
                    Assert.Equal(120.5, double.Parse(p.Get<TextBox>("txtRegister0").Text, System.Globalization.CultureInfo.InvariantCulture), 2);
                    Assert.Empty(p.Messages);

                    p.Get<ComboBox>("cboVWFreq").SelectedIndex = 3;
                    p.Get<ComboBox>("cboVWTrigger").SelectedIndex = 7;
                    p.Click(p.Get<Button>("btnSetting"));
                    CmdDebug cmd = new CmdDebug("");
                    short freq = 0, trigger = 0;
                    VWProtocol.GetVW_FreqIndex(p.IO, ref cmd, ref freq);
                    VWProtocol.GetVW_TriggerTime(p.IO, ref cmd, ref trigger);
                    Assert.Equal(3, freq);
                    Assert.Equal(7, trigger);
                    // With the timeout box emptied the settings are still written (the period is kept).
                    p.Get<TextBox>("txtTimeout").Text = "";
                    p.Get<ComboBox>("cboVWFreq").SelectedIndex = 1;
                    p.Click(p.Get<Button>("btnSetting"));
                    VWProtocol.GetVW_FreqIndex(p.IO, ref cmd, ref freq);
                    Assert.Equal(1, freq);
                    Assert.Empty(p.Messages);
                }
            });
        }

        /// <summary>Closed while a poll runs (the poll and its event handler pump messages), the window can be shut down once the poll has ended.</summary>
        [Fact]
        public void UI_VW_ClosedDuringAPollShutsDownWhenThePollEnds()
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin(0x0A))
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
