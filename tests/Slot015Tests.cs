using System.Windows.Forms;
using Xunit;

namespace DCON.Tests
{
    /// <summary>Part 015's frmI9028W for the I-9028 in slot 5 of the controller (COM0).</summary>
    public class Slot015Tests
    {
        /// <summary>Reads the outputs back; a value written on a channel reads back; a value past +10 V is refused.</summary>
        [Fact]
        public void I9028W_ReadsAndWritesAnOutput()
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin(5, slot: 5, com: 0))
                {
                    Assert.Equal("frmI9028W", p.Window.GetType().Name);
                    p.Pump(300);
                    Label[] back = p.Get<Label[]>("lbAO");
                    Assert.Equal("7.500", back[2].Text);
                    p.Get<TextBox[]>("txtAO")[3].Text = "4.25";
                    p.Click(p.Get<Button[]>("btnAO")[3]);
                    Assert.Equal("4.250", back[3].Text);
                    Assert.Empty(p.Messages);
                    p.Get<TextBox[]>("txtAO")[1].Text = "12";
                    p.Click(p.Get<Button[]>("btnAO")[1]);
                    Assert.Contains(p.Messages, m => m.Contains("CH1: the output must be -10 to +10 V"));
                    Assert.Equal("-1.250", back[1].Text);
                }
            });
        }
    }
}
