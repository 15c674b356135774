/*
 * Checks the analog input window for slot 3 of the second controller. It reads the first two
 * channels with four decimals, then saves a gain and offset for the second gain entry. Switching
 * the entry away and back shows that the saved pair reloads. An offset of 40000 is then refused
 * with a single message, and the offset box returns to the stored value.
 */
using System.Windows.Forms;
using Xunit;

namespace DCON.Tests
{
    /// <summary>Part 024's frm9017 for the I-9017-15 in slot 3 of the second controller (modules2.ini; native pac_i8017HW stand-in).</summary>
    [Trait("table", "modules2")]
    public class Slot9017Tests
    {
        [Fact]
        public void I9017_15_ReadsInputsAndSetsTheCalibration()
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin(3, slot: 3, com: 0))
                {
                    Assert.Equal("frm9017", p.Window.GetType().Name);
                    Label[] ai = p.Get<Label[]>("lbAI");
                    Assert.Equal("1.2500", ai[0].Text);
                    Assert.Equal("-2.5000", ai[1].Text);
                    // The gain and offset typed below belong to the entry selected here, index 1.
                    p.Get<ComboBox>("cboGain").SelectedIndex = 1;
                    p.Get<TextBox>("txtGainValue").Text = "32800";
                    p.Get<TextBox>("txtOffsetValue").Text = "-12";
                    p.Click(p.Get<Button>("btnSetGainOffset"));
                    // Leaving the entry and selecting it again reloads both boxes, which shows
                    // that the values were stored and not just left in the boxes.
                    p.Get<ComboBox>("cboGain").SelectedIndex = 0;
                    p.Get<ComboBox>("cboGain").SelectedIndex = 1;
                    Assert.Equal("32800", p.Get<TextBox>("txtGainValue").Text);
                    Assert.Equal("-12", p.Get<TextBox>("txtOffsetValue").Text);
                    Assert.Empty(p.Messages);
                    p.Get<TextBox>("txtOffsetValue").Text = "40000";
                    p.Click(p.Get<Button>("btnSetGainOffset"));
                    // After the one message about 40000, the offset box shows -12 again, the last
                    // value that was stored.
                    Assert.Single(p.Messages);
                    Assert.StartsWith("Set Gain/Offset", p.Messages[0]);
                    Assert.Equal("-12", p.Get<TextBox>("txtOffsetValue").Text);
                }
            });
        }
    }
}
