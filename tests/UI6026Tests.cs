/*
 * Tests the 6026 window over Modbus RTU. On the output tab it checks an output readback, a digital
 * input channel's state and count, and that an output write reaches the module's register. On the
 * input tab it checks two analog readings. The second test checks that closing the window during a
 * poll holds back shutdown until the poll ends.
 */
using System.Drawing;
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
                    // Each tab is selected before its update, and the assertions that follow read
                    // that tab's labels.
                    p.Get<TabControl>("tabAO").SelectedIndex = 2;
                    p.Update(1);
                    Assert.Equal("5000", p.Get<Label>("lbRAO1").Text);
                    // Channel 3 is a digital input (type 0Fh) and on.
                    Assert.Equal(3, p.Get<ComboBox>("cboAOT3").SelectedIndex);
                    Assert.Equal(Color.Red, p.Get<PictureBox>("lbDI3").BackColor);
                    Assert.Equal("7", p.Get<Label>("lbCnt3").Text);
                    // The raw register read at 22h must return the 7500 just written, which shows
                    // that the click reached the module and not only the box.
                    p.Get<TextBox>("txtAO2").Text = "7500";
                    p.Click(p.Get<Button>("bAO2"));
                    CmdDebug cmd = new CmdDebug("");
                    ushort written = 0;
                    Assert.Equal(0, ModFun.modReadInt(p.IO, ref cmd, 3, 0x22, ref written));
                    Assert.Equal(7500, written);
                    // After another update, channel 2's LAO and RAO labels both show 7500.
                    p.Update(1);
                    Assert.Equal("7500", p.Get<Label>("lbLAO2").Text);
                    Assert.Equal("7500", p.Get<Label>("lbRAO2").Text);
                    p.Get<TabControl>("tabAO").SelectedIndex = 1;
                    p.Update(1);
                    // Analog inputs show a sign only when negative, two integer digits and three
                    // decimals, so 1.5 reads 01.500 and -2.25 reads -02.250.
                    Assert.Equal("01.500", p.Get<Label>("txtAI0").Text);
                    Assert.Equal("-02.250", p.Get<Label>("txtAI1").Text);
                    Assert.Empty(p.Messages);
                }
            });
        }

        /// <summary>Closed while a poll runs (e.g. from the Application.DoEvents of its event handler), the window can be shut down once the poll has ended.</summary>
        [Fact]
        public void UI6026_ClosedDuringAPollShutsDownWhenThePollEnds()
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin(0x44, rtu: true))
                {
                    IPlugin plugin = Utility.objList.Find(x => x.GetIO() == p.IO);
                    // As with the strain gauge window, the closed window holds the plug-in back
                    // while updateFinished is false, and CanShutDown turns true once the flag is
                    // set and events are pumped.
                    p.IO.updateFinished = false;
                    p.Window.Close();
                    p.Pump(300);
                    Assert.False(plugin.CanShutDown());
                    p.IO.updateFinished = true;
                    p.Pump(500);
                    Assert.True(plugin.CanShutDown());
                }
            });
        }
    }
}
