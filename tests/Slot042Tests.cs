/*
 * Checks the counter and frequency window for slot 7. After a pause, channel 0 shows a frequency
 * with its accumulated value and channel 1 shows a count. Channel 7 is then switched to another
 * mode, and an empty low pass filter value is refused. A fresh window confirms channel 7's new
 * mode and its zeroed value.
 */
using System.Windows.Forms;
using LANNOTRA;
using Xunit;

namespace DCON.Tests
{
    /// <summary>Part 042's frmI8084W for the I-8084W in the controller's slot 7 (channel 0 frequency, channel 1 counter).</summary>
    public class Slot042Tests
    {
        [Fact]
        public void I8084W_ReadsChannelsAndSetsAMode()
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin(7, slot: 7, com: 0))
                {
                    Assert.Equal("frmI8084W", p.Window.GetType().Name);
                    p.Pump(300);
                    TextBox[] val = p.Get<TextBox[]>("txtVal"), acc = p.Get<TextBox[]>("txtAcc");
                    Assert.Equal("1000", val[0].Text);
                    Assert.Equal("1000.250", acc[0].Text);
                    Assert.Equal("1234", val[1].Text);
                    // Index 3 of channel 7's mode list is the mode that the second window later
                    // shows as Up Counter.
                    p.Get<ComboBox[]>("cboMode")[7].SelectedIndex = 3;
                    p.Click(p.Get<Button>("btnSetMode"));
                    // The filter box holds 100 before it is cleared, and an empty entry fails the
                    // 1 to 32767 us check.
                    Assert.Equal("100", p.Get<TextBox>("txtLPF").Text);
                    p.Get<TextBox>("txtLPF").Text = "";
                    p.Click(p.Get<Button>("btnLPF"));
                    Assert.Equal(new[] { "Low Pass Filter: Low pass filter must be 1 ~ 32767 us" }, p.Messages);
                }
                using (Plugin p = new Plugin(7, slot: 7, com: 0))
                {
                    Assert.Equal("Up Counter", p.Get<Label[]>("lbMode")[7].Text);
                    Assert.Equal("0", p.Get<TextBox[]>("txtVal")[7].Text);
                }
            });
        }
    }
}
