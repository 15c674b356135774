/*
 * Opens each slot module window of the 8KE8 at 0x7D, and the 7522 window at 0x74, through Plugin,
 * then checks what the window shows and what a setting writes, read back through the matching
 * protocol class. Each test ends expecting no reported messages.
 */
using System.Windows.Forms;
using LANNOTRA;
using Xunit;

namespace DCON.Tests
{
    /// <summary>The windows of modules in the slots of the remote unit 8KE8 at 0x7D, and of the 7522 at 0x74.</summary>
    public class RemoteUnitTests2
    {
        [Fact]
        public void frmRemote_8KCF_ReadsTheCounterAndWritesTheGateTime()
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin(0x7D, slot: 0))
                {
                    Assert.Equal("frmRemote_8KCF", p.Window.GetType().Name);
                    p.Update(2);
                    Label ch0 = p.Get<Label[]>("lbValue", p.Get<UserControl>("i7080"))[0];
                    // The counter value is not fixed, so only a positive count is required.
                    Assert.True(int.Parse(ch0.Text) > 0, ch0.Text);
                    p.Get<ComboBox>("cboGateTime").SelectedIndex = 1;
                    p.Click(p.Get<Button>("btnSetting"));
                    CmdDebug cmd = new CmdDebug("");
                    short tt = 0, ff = 0;
                    Assert.Equal(0, i8KProtocol.Get8KConfig(p.IO, ref cmd, -1, ref tt, ref ff));
                    // Gate time index 1 applied with btnSetting must read back as tt 0x50 and ff
                    // 4.
                    Assert.Equal(0x50, tt);
                    Assert.Equal(4, ff);
                    // The slot module's frequency timeout is written with FT and read back.
                    short timeout = 0;
                    // Written and read straight through CFProtocol, bypassing the window.
                    Assert.Equal(0, CFProtocol.SetFreqTimeout_CF(p.IO, ref cmd, 0x14));
                    Assert.Equal(0, CFProtocol.GetFreqTimeout_CF(p.IO, ref cmd, ref timeout));
                    Assert.Equal(0x14, timeout);
                    Assert.Empty(p.Messages);
                }
            });
        }

        [Fact]
        public void frmRemote_8KUIO_ShowsInputsAndWritesAnOutputAndADirection()
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin(0x7D, slot: 1))
                {
                    Assert.Equal("frmRemote_8KUIO", p.Window.GetType().Name);
                    p.Update(2);
                    ComboBox[] mode = p.Get<ComboBox[]>("uConfig");
                    // The channel 0 mode shown after polling is index 1.
                    Assert.Equal(1, mode[0].SelectedIndex);
                    Assert.Equal("ON", p.Get<Label[]>("uDI")[8].Text);
                    p.Click(p.Get<CheckBox[]>("uDO")[2]);
                    CmdDebug cmd = new CmdDebug("");
                    uint d = 0;
                    Assert.Equal(0, DIOProtocol.ReadDO(p.IO, ref cmd, ref d, new byte[32]));
                    // UIO output 2 alone gives 1 << 2 = 4.
                    Assert.Equal(4u, d);
                    // Selecting a mode writes it without a button press.
                    mode[0].SelectedIndex = 0;
                    ushort cfg = 0;
                    Assert.Equal(0, DIOProtocol.GetUIOConfig(p.IO, ref cmd, ref cfg, new byte[16]));
                    // Worked value: 0x00FE has bits 1–7 set and bit 0 clear after mode[0] changes
                    // to index 0.
                    Assert.Equal(0x00FE, cfg);
                    Assert.Empty(p.Messages);
                }
            });
        }

        [Fact]
        public void frmRemote8K_93_ReadsTheEncodersAndWritesTheXorOfChannel0()
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin(0x7D, slot: 2))
                {
                    Assert.Equal("frmRemote8K_93", p.Window.GetType().Name);
                    p.Update(2);
                    Assert.Equal(1, p.Get<ComboBox>("cboMode1").SelectedIndex);
                    Assert.Equal("1", p.Get<TextBox>("txtOv1").Text);
                    Assert.True(int.Parse(p.Get<TextBox>("txtCnt0").Text) > 0);
                    // Clicking the check box writes the XOR setting at once; Get8KConfig with 0
                    // reads mode 0 and xor 1 back.
                    p.Click(p.Get<CheckBox>("ckXor0"));
                    CmdDebug cmd = new CmdDebug("");
                    short mode = -1, xor = -1;
                    Assert.Equal(0, i8KProtocol.Get8KConfig(p.IO, ref cmd, 0, ref mode, ref xor));
                    Assert.Equal(0, mode);
                    Assert.Equal(1, xor);
                    Assert.Empty(p.Messages);
                }
            });
        }

        [Fact]
        public void frm752N_ShowsThePortsAndWritesTheBaudOfCom3()
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin(0x74))
                {
                    Assert.Equal("frm752N", p.Window.GetType().Name);
                    // The items are boxed ints, so they compare with int values; index 1 shows
                    // 9600 and index 2 shows 19200.
                    Assert.Equal(9600, p.Get<ComboBox[]>("cboBaud")[1].SelectedItem);
                    Assert.Equal(19200, p.Get<ComboBox[]>("cboBaud")[2].SelectedItem);
                    p.Get<ComboBox[]>("cboBaud")[2].SelectedItem = 38400;
                    // Array index 2 is the set of controls for port 3, the number passed to
                    // GetCOMBaud below.
                    p.Click(p.Get<Button[]>("btnSet")[2]);
                    CmdDebug cmd = new CmdDebug("");
                    int baud = 0;
                    Assert.Equal(0, I752NProtocol.GetCOMBaud(p.IO, ref cmd, 3, ref baud));
                    Assert.Equal(38400, baud);
                    Assert.Empty(p.Messages);
                }
            });
        }
    }
}
