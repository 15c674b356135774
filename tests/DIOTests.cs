using System.Windows.Forms;
using LANNOTRA;
using Xunit;

namespace DCON.Tests
{
    /// <summary>Part 053's window UI_DIO for the 7050 at address 3 (DI 0x55, 8 DO).</summary>
    public class DIOTests
    {
        [Fact]
        public void UI_DIO_ShowsTheInputsAndWritesAnOutput()
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin(3))
                {
                    Assert.Equal("UI_DIO", p.Window.GetType().Name);
                    CheckBox[] outputs = p.Get<CheckBox[]>("btnDO", p.Get<DOCtrl>("dotrl"));
                    p.Click(outputs[2]);
                    CmdDebug cmd = new CmdDebug("");
                    uint d = 0;
                    DIOProtocol.ReadDO(p.IO, ref cmd, ref d, new byte[32]);
                    Assert.Equal(4u, d & 4u);
                    Assert.Empty(p.Messages);
                }
            });
        }
    }
}
