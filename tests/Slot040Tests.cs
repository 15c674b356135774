/*
 * Exercises the PWM window for slot 6. After a pause it reads the digital input byte and channel
 * 1's frequency, then sets a new frequency and duty and starts the channel. It also shows that an
 * empty frequency is rejected with a message. A second window on the same slot then shows that the
 * frequency and duty set by the first are kept.
 */
using System.Windows.Forms;
using LANNOTRA;
using Xunit;

namespace DCON.Tests
{
    /// <summary>Part 040's frmI8088W for the I-8088W in the controller's slot 6 (DI C5, start frequencies/duties).</summary>
    public class Slot040Tests
    {
        [Fact]
        public void I8088W_ReadsAndSetsFrequencyAndDuty()
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin(6, slot: 6, com: 0))
                {
                    Assert.Equal("frmI8088W", p.Window.GetType().Name);
                    // The pause gives the window's periodic reads time to fill the input label and
                    // boxes before they are checked.
                    p.Pump(300);
                    Assert.Equal("C5h", p.Get<Label>("lbDIHex").Text);
                    TextBox[] freq = p.Get<TextBox[]>("txtFreq"), duty = p.Get<TextBox[]>("txtDuty");
                    Assert.Equal("2000", freq[1].Text);
                    freq[1].Text = "1500";
                    duty[1].Text = "12.5";
                    p.Click(p.Get<Button>("btnSet"));
                    Assert.Empty(p.Messages);
                    p.Click(p.Get<CheckBox[]>("ckRun")[1]);
                    p.Pump(300);
                    Assert.True(p.Get<CheckBox[]>("ckRun")[1].Checked);
                    // An empty frequency fails the 1 to 500000 Hz check, and the message names the
                    // PWM channel along with the range.
                    freq[1].Text = "";
                    p.Click(p.Get<Button>("btnSet"));
                    Assert.Equal(new[] { "PWM 1: Frequency must be 1 ~ 500000 Hz" }, p.Messages);
                }
                using (Plugin p = new Plugin(6, slot: 6, com: 0))
                {
                    Assert.Equal("1500", p.Get<TextBox[]>("txtFreq")[1].Text);
                    Assert.Equal("12.5", p.Get<TextBox[]>("txtDuty")[1].Text);
                }
            });
        }
    }
}
