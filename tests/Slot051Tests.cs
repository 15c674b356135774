using System.Windows.Forms;
using Xunit;

namespace DCON.Tests
{
    /// <summary>Part 051's frmI8093W for the I-8093W in slot 4 of the controller (COM0).</summary>
    public class Slot051Tests
    {
        /// <summary>Reads the counts; a channel's mode, preset and XOR set read back and a reset loads the preset; an empty preset is refused.</summary>
        [Fact]
        public void I8093W_ReadsCountsAndConfiguresAChannel()
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin(4, slot: 4, com: 0))
                {
                    Assert.Equal("frmI8093W", p.Window.GetType().Name);
                    p.Pump(300);
                    TextBox[] count = p.Get<TextBox[]>("txtCH");
                    Assert.Equal("1000", count[0].Text);
                    Assert.Equal("-25", count[1].Text);
                    p.Get<ComboBox[]>("cboMode")[1].SelectedIndex = 3;
                    p.Get<TextBox[]>("txtPreset")[1].Text = "500";
                    p.Get<CheckBox[]>("ckXOR")[1].Checked = true;
                    p.Click(p.Get<Button[]>("btnConfig")[1]);
                    Assert.Equal("A/B Phase", p.Get<Label[]>("lbMode")[1].Text);
                    Assert.Equal("500", p.Get<TextBox[]>("txtPreset")[1].Text);
                    Assert.True(p.Get<CheckBox[]>("ckXOR")[1].Checked);
                    p.Click(p.Get<Button>("btnReset"));
                    Assert.Equal("500", count[1].Text);
                    Assert.Empty(p.Messages);
                    p.Get<TextBox[]>("txtPreset")[2].Text = "";
                    p.Click(p.Get<Button[]>("btnConfig")[2]);
                    Assert.Contains(p.Messages, m => m.Contains("CH2: the preset must be a whole number"));
                }
            });
        }
    }
}
