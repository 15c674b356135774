/*
 * Opens the iSN-101 window at 0x2B and, after one update, checks the first leak mode ("Latch") and
 * the index ("26"). It writes mode 1 and reads it back, then checks that an index of 300 is
 * refused because it is beyond the 0 to 255 range of a byte.
 */
using System.Windows.Forms;
using LANNOTRA;
using Xunit;

namespace DCON.Tests
{
    /// <summary>Part 058's leakage window in UI_LC: the iSN-101 (address 2B).</summary>
    public class LeakageTests
    {
        [Fact]
        public void iSN101_ShowsAndWritesTheAlarmMode()
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin(0x2B))
                {
                    Assert.Equal("frmLeakage", p.Window.GetType().Name);
                    // One pass fills the controls before they are read.
                    p.Update(1);
                    ComboBox leak = p.Get<ComboBox[]>("cboLeakMode")[0];
                    Assert.Equal("Latch", leak.Text);
                    Assert.Equal("26", p.Get<TextBox>("txtLeakIndex").Text);
                    leak.SelectedIndex = 1;
                    p.Click(p.Get<Button>("btnSetAlarm"));
                    CmdDebug cmd = new CmdDebug("");
                    short mode = 0;
                    Assert.Equal(0, AIProtocol.Get_LeakageAlarmMode(p.IO, ref cmd, 0, 0, ref mode));
                    Assert.Equal(1, mode);
                    p.Get<TextBox>("txtLeakIndex").Text = "300";
                    p.Click(p.Get<Button>("btnSetIndex"));
                    // The conversion exception's text is reported together with the failed action.
                    Assert.Equal(new[] { "exception: Value was either too large or too small for an unsigned byte.: Set leakage index failed" }, p.Messages);
                }
            });
        }
    }
}
