/*
 * Tests the FRnet window for slot 5 of the second controller. It reads the first receiver word and
 * rejects a sender value that is not hex. It then accepts a lowercase hex value and switches
 * ports, showing that each port keeps its own receiver and sender values.
 */
using System.Windows.Forms;
using Xunit;

namespace DCON.Tests
{
    /// <summary>Part 052's frmFRNet for the I-8172W FRnet module in slot 5 of the second controller (modules2.ini).</summary>
    [Trait("table", "modules2")]
    public class Slot052Tests
    {
        [Fact]
        public void I8172W_ReadsReceiversAndWritesSenders()
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin(5, slot: 5, com: 0))
                {
                    Assert.Equal("frmFRNet", p.Window.GetType().Name);
                    p.Update(1);
                    Assert.Equal("RA8: A5C3h", p.Get<Label[]>("lbRA")[0].Text);
                    TextBox[] sa = p.Get<TextBox[]>("txtSA");
                    // G is not a hex digit, so the write is refused with the 0000 to FFFF message.
                    sa[1].Text = "12G4";
                    p.Click(p.Get<Button>("btnWrite"));
                    Assert.Equal(new[] { "Invalid value: SA1: 0000 ~ FFFF (hex)" }, p.Messages);
                    sa[1].Text = "beef";
                    p.Click(p.Get<Button>("btnWrite"));
                    // On port 1 the receiver word differs and the sender box shows 0000. Back on
                    // port 0, the written value returns upper-cased as BEEF.
                    p.Get<ComboBox>("cboPort").SelectedIndex = 1;
                    Assert.Equal("RA8: 8001h", p.Get<Label[]>("lbRA")[0].Text);
                    Assert.Equal("0000", sa[1].Text);
                    p.Get<ComboBox>("cboPort").SelectedIndex = 0;
                    Assert.Equal("BEEF", sa[1].Text);
                }
            });
        }
    }
}
