/*
 * Drives the analog output window for slot 1 of the second controller. It checks channel 1's
 * starting reading, writes a new value, and saves that value as the power-on value. It then shows
 * that an out-of-range value on channel 2 is refused with a message and leaves that channel's
 * reading unchanged.
 */
using System.Windows.Forms;
using Xunit;

namespace DCON.Tests
{
    /// <summary>Part 023's frmI8024W for the I-8024W in slot 1 of the second controller (modules2.ini; outputs 2.5, -1.25, 7.5, 0 V).</summary>
    [Trait("table", "modules2")]
    public class Slot023Tests
    {
        [Fact]
        public void I8024W_WritesAnOutputAndItsPowerOnValue()
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin(1, slot: 1, com: 0))
                {
                    Assert.Equal("frmI8024W", p.Window.GetType().Name);
                    Assert.Equal("-1.250", p.Get<Label[]>("lbAO")[1].Text);
                    // The typed value takes effect only when the channel's button is clicked, and
                    // the label then shows it with three decimals, so 3.5 reads 3.500.
                    p.Get<TextBox[]>("txtAO")[1].Text = "3.5";
                    p.Click(p.Get<Button[]>("btnAO")[1]);
                    Assert.Equal("3.500", p.Get<Label[]>("lbAO")[1].Text);
                    p.Click(p.Get<Button>("btnPowerOn"));
                    Assert.Equal("3.500", p.Get<Label[]>("lbPO")[1].Text);
                    Assert.Empty(p.Messages);
                    p.Get<TextBox[]>("txtAO")[2].Text = "12";
                    p.Click(p.Get<Button[]>("btnAO")[2]);
                    // 12 lies outside the -10 to +10 V range, so the write is refused and channel
                    // 2 keeps its starting 7.500.
                    Assert.Equal(new[] { "Out of range: CH:2  -10 ~ +10 V" }, p.Messages);
                    Assert.Equal("7.500", p.Get<Label[]>("lbAO")[2].Text);
                }
            });
        }
    }
}
