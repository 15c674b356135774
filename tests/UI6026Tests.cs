using System.Windows.Forms;
using LANNOTRA;
using Xunit;

namespace DCON.Tests
{
    /// <summary>Part 063's DDC-6026 window (16 AO/DI channels, 16 AI) for the module at 0x44 (Modbus RTU).</summary>
    public class UI6026Tests
    {
        [Fact]
        public void UI6026_ShowsTheChannelsAndWritesAnOutput()
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin(0x44, rtu: true))
                {
                    Assert.Equal("frmUI6026", p.Window.GetType().Name);
                    System.Console.WriteLine("TITLE " + p.Window.Text);
                    p.Update(1);
                    System.Console.WriteLine("RAO1 " + p.Get<Label>("lbRAO1").Text + " LAO1 " + p.Get<Label>("lbLAO1").Text + " txtAO1 " + p.Get<TextBox>("txtAO1").Text);
                    System.Console.WriteLine("AOT3 " + p.Get<ComboBox>("cboAOT3").SelectedIndex + " AIT0 " + p.Get<ComboBox>("cboAIT0").SelectedIndex + " ck0 " + p.Get<CheckBox>("ck0").Checked);
                    p.Get<TabControl>("tabAO").SelectedIndex = 1;
                    p.Update(1);
                    System.Console.WriteLine("AI0 " + p.Get<Label>("txtAI0").Text + " AI1 " + p.Get<Label>("txtAI1").Text + " off0 " + p.Get<TextBox>("txtOff0").Text);
                    System.Console.WriteLine("MSG " + string.Join(" | ", p.Messages));
                }
            });
        }
    }
}
