using System.Windows.Forms;
using LANNOTRA;
using Xunit;

namespace DCON.Tests
{
    /// <summary>The windows of modules in the slots of the remote unit 8KE8 at 0x0D.</summary>
    public class RemoteUnitTests2
    {
        [Fact]
        public void frmRemote_8KCF_ReadsTheCounterAndWritesTheGateTime()
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin(0x0D, slot: 0))
                {
                    Assert.Equal("frmRemote_8KCF", p.Window.GetType().Name);
                    p.Update(2);
                    Label ch0 = p.Get<Label[]>("lbValue", p.Get<UserControl>("i7080"))[0];
                    Assert.True(int.Parse(ch0.Text) > 0, ch0.Text);
                    p.Get<ComboBox>("cboGateTime").SelectedIndex = 1;
                    p.Click(p.Get<Button>("btnSetting"));
                    CmdDebug cmd = new CmdDebug("");
                    short tt = 0, ff = 0;
                    Assert.Equal(0, i8KProtocol.Get8KConfig(p.IO, ref cmd, -1, ref tt, ref ff));
                    Assert.Equal(0x50, tt);
                    Assert.Equal(4, ff);
                    Assert.Empty(p.Messages);
                }
            });
        }
    }
}
