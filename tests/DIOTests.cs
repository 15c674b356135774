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
                    CheckBox[] outputs = p.Get<CheckBox[]>("btnDO", p.Get<DOCtrl>("doCtrl"));
                    p.Click(outputs[2]);
                    CmdDebug cmd = new CmdDebug("");
                    uint d = 0;
                    DIOProtocol.ReadDO(p.IO, ref cmd, ref d, new byte[32]);
                    Assert.Equal(4u, d & 4u);
                    Assert.Empty(p.Messages);
                }
            });
        }
        /// <summary>UI_DIO for the 7060 over Modbus RTU at 0x11: the counters' edge selectors are shown; the
        /// replies of its reads and of a DO write are good replies and raise no box.</summary>
        [Fact]
        public void UI_DIO_WritesAnOutputOverModbus()
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin(0x11, true))
                {
                    Assert.Equal("UI_DIO", p.Window.GetType().Name);
                    p.Update(2);
                    // Over Modbus the DI page shows each counter's edge selector.
                    DICntCtrl cnt = p.Get<DICntCtrl>("diCnt");
                    p.Get<TabControl>("tabDIO").SelectedTab = (TabPage)cnt.Parent;
                    Assert.True(p.Get<ComboBox[]>("cbEdge", cnt)[3].Visible);
                    CheckBox[] outputs = p.Get<CheckBox[]>("btnDO", p.Get<DOCtrl>("doCtrl"));
                    p.Click(outputs[1]);
                    CmdDebug cmd = new CmdDebug("");
                    uint d = 0;
                    DIOProtocol.ReadDO(p.IO, ref cmd, ref d, new byte[32]);
                    Assert.Equal(2u, d & 2u);
                    p.Update(1);
                    Assert.True(outputs[1].Checked);
                    // Set [Power On Value] writes the outputs (46 27) and reads them back (46 28).
                    p.Click(p.Get<Button>("btnPowerOn", p.Get<DOCtrl>("doCtrl")));
                    uint po = 0;
                    Assert.Equal(0, DIOProtocol.GetDOPowerON(p.IO, ref cmd, ref po, new byte[32]));
                    Assert.Equal(d, po);
                    Assert.Empty(p.Messages);
                }
            });
        }

        /// <summary>A Modbus command with retries (as a 20xx or Z module gets) is sent once when answered:
        /// the address write (46 04) succeeds, is not sent again to the old address, and the retries stay set.</summary>
        [Fact]
        public void Modbus_CommandWithRetriesIsSentOnceWhenAnswered()
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin(0x11, true))
                {
                    CmdDebug cmd = new CmdDebug("SetModbusAddress");
                    string name = string.Empty;
                    p.IO.retry = 3;
                    Assert.Equal(0, Protocol.SetModbusAddress(p.IO, ref cmd, 0x18));
                    Assert.Equal(3, p.IO.retry);
                    p.IO.netAddress = 0x18;
                    Assert.Equal(0, Protocol.GetModuleName(p.IO, ref name));
                    Assert.Equal(0, Protocol.SetModbusAddress(p.IO, ref cmd, 0x11));
                }
            });
        }

        /// <summary>A DCON reply with checksum on whose checksum is wrong (the 7018 at 0x12 answers its
        /// open-wire status so) is reported as a checksum error (7), not as success.</summary>
        [Fact]
        public void Dcon_AReplyWithAWrongChecksumIsAChecksumError()
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin(0x12))
                {
                    CmdDebug cmd = new CmdDebug("");
                    short count = 0, wT = 0;
                    string rec = string.Empty;
                    Assert.Equal((short)Var.ErrorCode.ChecksumError, p.IO.doDCONCmd(cmd, ref count, "$12B", ref rec, ref wT));
                }
            });
        }

        /// <summary>The window's DI latch and DI counter panels (shared DILatchCtrl, DICntCtrl): the
        /// monitor pass shows the latched inputs and the counts, all inside the page; Clear zeroes a counter, Clear Latch the latches on the module.</summary>
        [Fact]
        public void UI_DIO_ShowsLatchesAndCountersAndClearsACounter()
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin(3))
                {
                    DICntCtrl cnt = p.Get<DICntCtrl>("diCnt");
                    DILatchCtrl latch = p.Get<DILatchCtrl>("diLatch");
                    p.Update(2);
                    TextBox[] counts = p.Get<TextBox[]>("txtCnt", cnt);
                    Assert.Equal("12", counts[2].Text);
                    Assert.Equal("8", counts[6].Text);
                    // Every counter lies inside the DI page, under the DI states and the latches.
                    TabPage page = (TabPage)cnt.Parent;
                    foreach (TextBox c in counts)
                        Assert.True(page.ClientRectangle.Contains(new System.Drawing.Rectangle(cnt.Left + c.Left, cnt.Top + c.Top, c.Width, c.Height)), c.Text);
                    Assert.Equal(new byte[] { 1, 0, 1, 0, 1, 0, 1 }, p.Get<byte[]>("highBits", latch));
                    Assert.Equal(new byte[] { 0, 1, 0, 1, 0, 1, 0 }, p.Get<byte[]>("lowBits", latch));
                    p.Click(p.Get<Button[]>("btnClear", cnt)[2]);
                    p.Click(p.Get<Button>("btnClear", latch));
                    p.Update(1);
                    Assert.Equal(new byte[7], p.Get<byte[]>("highBits", latch));
                    Assert.Equal("0", counts[2].Text);
                    Assert.Equal("7", counts[1].Text);
                    Assert.Empty(p.Messages);
                }
            });
        }
        /// <summary>Part 053's SOE window for the SOE-P16R4 at 0x1A (Modbus RTU): DI states, the event of
        /// DI2 with its time, the clock; a changed event edge is written and reads back.</summary>
        [Fact]
        public void SOE_ShowsTheEventsAndWritesTheEventEdges()
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin(0x1A, true))
                {
                    Assert.Equal("frmSOE", p.Window.GetType().Name);
                    p.Update(1);
                    ListView list = p.Get<ListView>("lvDI");
                    Assert.Equal("ON", list.Items[0].SubItems[1].Text);
                    Assert.Equal("OFF", list.Items[1].SubItems[1].Text);
                    Assert.Equal("Yes", list.Items[2].SubItems[2].Text);
                    Assert.Equal("2026/12/13 18:41:08.005", list.Items[2].SubItems[3].Text);
                    Assert.Equal("2026/12/13 18:48:12.000", p.Get<Label>("lblModuleTime").Text);
                    Assert.True(list.Items[0].Checked);
                    list.Items[3].Checked = true;
                    p.Click(p.Get<Button>("btnSetEdge"));
                    list.Items[3].Checked = false;
                    p.Click(p.Get<Button>("btnGetEdge"));
                    Assert.True(list.Items[3].Checked);
                    Assert.Empty(p.Messages);
                }
            });
        }
}
}
