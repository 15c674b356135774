using System.Windows.Forms;
using Xunit;

namespace DCON.Tests
{
    /// <summary>Part 039's frmI8014W for the I-8014W in slot 3 of the controller (COM0).</summary>
    public class Slot039Tests
    {
        /// <summary>Reads the inputs; a range set on a channel limits its value and reads back; a channel without a range is refused.</summary>
        [Fact]
        public void I8014W_ReadsInputsAndSetsARange()
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin(3, slot: 3, com: 0))
                {
                    Assert.Equal("frmI8014W", p.Window.GetType().Name);
                    p.Pump(300);
                    Label[] ai = p.Get<Label[]>("lbAI");
                    ComboBox[] range = p.Get<ComboBox[]>("cboRange");
                    Assert.Equal("3.7500", ai[2].Text);
                    range[2].SelectedIndex = 2;
                    p.Click(p.Get<Button>("btnSetRange"));
                    Assert.Equal("2.5000", ai[2].Text);
                    Assert.Equal(2, range[2].SelectedIndex);
                    Assert.Empty(p.Messages);
                    range[1].SelectedIndex = -1;
                    p.Click(p.Get<Button>("btnSetRange"));
                    Assert.Contains(p.Messages, m => m.Contains("Select the input range of CH1"));
                }
            });
        }
    }
}
