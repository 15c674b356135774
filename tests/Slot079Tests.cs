/*
 * Exercises the digital I/O window for slot 2 of the second controller. It reads the input byte,
 * toggles one output, and writes a whole output byte in hex. It then shows that a value above FFh
 * is refused and leaves the outputs as they were.
 */
using System.Windows.Forms;
using Xunit;

namespace DCON.Tests
{
    /// <summary>Part 079's frm8KDIO for the I-8055W in slot 2 of the second controller (modules2.ini; inputs 3C, 8 outputs).</summary>
    [Trait("table", "modules2")]
    public class Slot079Tests
    {
        [Fact]
        public void I8KDIO_ReadsInputsAndWritesOutputs()
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin(2, slot: 2, com: 0))
                {
                    Assert.Equal("frm8KDIO", p.Window.GetType().Name);
                    Assert.Equal("3Ch", p.Get<Label>("lbDIHex").Text);
                    // Checking output 2 sets bit 2, so the output byte reads 04h.
                    p.Click(p.Get<CheckBox[]>("btnDO")[2]);
                    Assert.Equal("04h", p.Get<Label>("lbDOHex").Text);
                    // A5 is 1010 0101 in binary, so writing it sets bit 7, whose box then shows
                    // checked.
                    p.Get<TextBox>("txtDO").Text = "A5";
                    p.Click(p.Get<Button>("btnWriteDO"));
                    Assert.Equal("A5h", p.Get<Label>("lbDOHex").Text);
                    Assert.True(p.Get<CheckBox[]>("btnDO")[7].Checked);
                    Assert.Empty(p.Messages);
                    // 100 hex is 256, one past FFh, so it is refused and the output byte stays
                    // A5h.
                    p.Get<TextBox>("txtDO").Text = "100";
                    p.Click(p.Get<Button>("btnWriteDO"));
                    Assert.Equal(new[] { "Out of range: 0 ~ FFh" }, p.Messages);
                    Assert.Equal("A5h", p.Get<Label>("lbDOHex").Text);
                }
            });
        }
    }
}
