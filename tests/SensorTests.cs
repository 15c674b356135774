using System.Windows.Forms;
using LANNOTRA;
using Xunit;

namespace DCON.Tests
{
    /// <summary>The sensor, lighting and special module windows: part 038 (stack lights), 064 (DALI), 063 (DDC-6026).</summary>
    public class SensorTests
    {
        /// <summary>Reads a register of the module as the stack light protocol does (function 04).</summary>
        private static ushort Register(CIO io, ushort address)
        {
            CmdDebug cmd = new CmdDebug("");
            ushort v = 0;
            Assert.Equal(0, ModFun.modReadInt(io, ref cmd, 4, address, ref v));
            return v;
        }

        [Fact]
        public void TSL_ShowsTheCodesAndWritesOne()
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin(0x14, rtu: true))
                {
                    Assert.Equal("frmTSL", p.Window.GetType().Name);
                    Label[] codes = p.Get<Label[]>("lbCode");
                    p.Update(2);
                    Assert.Equal("0x2101", codes[0].Text);
                    p.Get<CheckBox[]>("ckItem")[1].Checked = true;
                    p.Get<ComboBox[]>("cboDI_2")[1].SelectedIndex = 2;
                    p.Click(p.Get<Button[]>("btnEn")[1]);
                    Assert.Equal(0x0200, Register(p.IO, 0x123));
                    Assert.Equal("0x0200", codes[1].Text);
                    Assert.Empty(p.Messages);
                }
            });
        }
    }
}
