using System.Drawing;
using System.Windows.Forms;
using LANNOTRA;
using Xunit;

namespace DCON.Tests
{
    /// <summary>Part 044's window frmRemote_8K for the remote unit 8KE4 at address 0x0B.</summary>
    public class RemoteUnitTests
    {
        [Fact]
        public void frmRemote_8K_ShowsAndSwitchesTheUnitsLeds()
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin(0x0B))
                {
                    Assert.Equal("frmRemote_8K", p.Window.GetType().Name);
                    // The unit reports LED 2 on (~AALR "010").
                    Assert.Equal(Color.Green, p.Get<Button>("btnL2").BackColor);
                    Assert.Equal(Color.White, p.Get<Button>("btnL1").BackColor);
                    p.Click(p.Get<Button>("btnL1"));
                    CmdDebug cmd = new CmdDebug("");
                    short[] leds = new short[3];
                    Assert.Equal(0, i8KProtocol.Get8KLED(p.IO, ref cmd, leds));
                    Assert.Equal(new short[] { 1, 1, 0 }, leds);
                    Assert.Equal(Color.Green, p.Get<Button>("btnL1").BackColor);
                    Assert.Empty(p.Messages);
                }
            });
        }
    }
}
