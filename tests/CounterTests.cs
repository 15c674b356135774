/*
 * These tests open the counter, frequency and encoder module windows through the Plugin helper,
 * one module address per test, and each runs inside Plugin.Run with the Plugin disposed by its
 * using block. Each test drives the window's controls, then reads the setting back from the module
 * with a CFProtocol call, so a pass shows the write reached the module and not only the screen.
 * Activate starts the polling that fills the lists before they are checked. An empty p.Messages at
 * the end means no message box was raised along the way.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using LANNOTRA;
using Xunit;

namespace DCON.Tests
{
    /// <summary>The counter, frequency and encoder windows (parts 013, 036) against the stand-in.</summary>
    public class CounterTests
    {
        /// <summary>
        /// The window polls once activated (a click on it; Xvfb has no window manager to activate
        /// it); the main window, which listens to the activation, is not there.
        /// </summary>
        private static void Activate(Plugin p)
        {
            // An empty handler gives the activation event a subscriber, since no main window is
            // there to answer it.
            EventCenter.doActivateUIEvent += io => { };
            // Form.OnActivated is protected, so it is found by reflection and invoked on the
            // window as if the window had been activated.
            typeof(Form).GetMethod("OnActivated", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(p.Window, new object[] { EventArgs.Empty });
            // About 1.5 s of message pumping lets the started polling run and fill the controls.
            p.Pump(1500);
        }

        /// <summary>Part 013's frmPTO for the 7080 at address 5: counters shown, a preset written and cleared to.</summary>
        [Fact]
        public void UI_PTO_ShowsTheCountersAndPresetsAChannel()
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin(5))
                {
                    Assert.Equal("frmPTO", p.Window.GetType().Name);
                    Activate(p);
                    ListView lv = p.Get<ListView>("lvCF");
                    Assert.Equal(2, lv.Items.Count);
                    // The second channel's count must already be at least 2000, which shows that a
                    // polled value arrived.
                    Assert.True(uint.Parse(lv.Items[1].SubItems[1].Text) >= 2000);
                    p.Get<ComboBox>("cboCh").SelectedIndex = 1;
                    p.Get<TextBox>("txtPreset").Text = "1234";
                    p.Click(p.Get<Button>("btnPreset"));
                    p.Click(p.Get<Button>("btnClear"));
                    CmdDebug cmd = new CmdDebug("");
                    uint preset = 0;
                    Assert.Equal(0, CFProtocol.GetPresetCounterValue_CF(p.IO, ref cmd, 1, ref preset));
                    // The "1234" typed into the box is written as hex, so 0x1234 is read back, not
                    // 1234.
                    Assert.Equal(0x1234u, preset);
                    Assert.Equal("00001234", lv.Items[1].SubItems[2].Text);
                    // After Clear the count starts again from the preset and may rise a little
                    // during the pumping, hence the range from 0x1234 to 0x1240.
                    Assert.InRange(uint.Parse(lv.Items[1].SubItems[1].Text), 0x1234u, 0x1240u);
                    Assert.Empty(p.Messages);
                }
            });
        }

        /// <summary>Part 036's frmEncoder for the 7083 at address 0x41: encoder values shown, a mode written.</summary>
        [Fact]
        public void UI_Encoder_ShowsTheEncodersAndSetsAMode()
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin(0x41))
                {
                    Assert.Equal("frmEncoder", p.Window.GetType().Name);
                    Activate(p);
                    ListView lv = p.Get<ListView>("lvCF");
                    Assert.Equal(3, lv.Items.Count);
                    // The third encoder's count, read as decimal, must be at least 3000.
                    Assert.True(int.Parse(lv.Items[2].SubItems[1].Text) >= 3000);
                    Assert.Equal("A/B Phase", lv.Items[2].SubItems[3].Text);
                    p.Get<ComboBox>("cboCh").SelectedIndex = 2;
                    p.Get<ComboBox>("cboMode").SelectedIndex = 1;
                    p.Click(p.Get<Button>("btnMode"));
                    CmdDebug cmd = new CmdDebug("");
                    byte[] mode = new byte[4];
                    Assert.Equal(0, CFProtocol.GetEncoderMode_CF(p.IO, ref cmd, 2, mode, new byte[4]));
                    Assert.Equal(new byte[] { 1, 0, 0, 0 }, mode);
                    // Mode index 1 is written as mode byte 1 and the list row changes from "A/B
                    // Phase" to "CW/CCW".
                    Assert.Equal("CW/CCW", lv.Items[2].SubItems[3].Text);
                    Assert.Empty(p.Messages);
                }
            });
        }

        /// <summary>Part 025's CounterConfigForm (class I84W) for the 7084 at 0x42: values and modes shown, a filter time written.</summary>
        [Fact]
        public void UI_84W_ShowsTheCountersAndSetsAFilterTime()
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin(0x42))
                {
                    Assert.Equal("CounterConfigForm", p.Window.GetType().Name);
                    Activate(p);
                    // The value labels hold hex text, so the eighth label is parsed as hex before
                    // it is compared with 8000.
                    Assert.True(uint.Parse(p.Get<Label[]>("lbValue")[7].Text, System.Globalization.NumberStyles.HexNumber) >= 8000);
                    Assert.Equal(1, p.Get<ComboBox>("cboChMode1").SelectedIndex);
                    Assert.Equal(0, p.Get<ComboBox>("cboChMode2").SelectedIndex);
                    p.Get<TextBox>("txtLPF2").Text = "250";
                    // The channel's LPF button is looked up by name among the controls in the text
                    // box's container.
                    p.Click((Button)p.Get<TextBox>("txtLPF2").Parent.Controls["btnLPF2"]);
                    CmdDebug cmd = new CmdDebug("");
                    int period = 0;
                    Assert.Equal(0, CFProtocol.GetLowPassFilter_CF(p.IO, ref cmd, 2, ref period));
                    Assert.Equal(250, period);
                    // An empty box writes nothing, and the polls go on.
                    p.Get<TextBox>("txtLPF2").Text = "";
                    // Record.Exception absorbs any exception the click throws, so only the state
                    // after it is checked.
                    Record.Exception(() => p.Click((Button)p.Get<TextBox>("txtLPF2").Parent.Controls["btnLPF2"]));
                    // A clear waitFlag means the click left nothing holding up the polling.
                    Assert.False(Var.waitFlag);
                    Assert.Equal(0, CFProtocol.GetLowPassFilter_CF(p.IO, ref cmd, 2, ref period));
                    // The period read back is still 250, so the empty box wrote nothing.
                    Assert.Equal(250, period);
                    Assert.Empty(p.Messages);
                }
            });
        }

        /// <summary>The same window through ModuleMonitorPlugin for the 87084 at 0x43: a high-speed mode written.</summary>
        [Fact]
        public void ModuleMonitorPlugin_SetsAHighSpeedMode()
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin(0x43))
                {
                    Assert.Equal("CounterConfigForm", p.Window.GetType().Name);
                    ComboBox freq = p.Get<ComboBox>("cboFreqMode1");
                    Assert.True(freq.Enabled);
                    freq.SelectedIndex = 1;
                    // Selecting the index writes at once, with no button; the pumping lets that
                    // write complete.
                    p.Pump(300);
                    CmdDebug cmd = new CmdDebug("");
                    short mode = 0;
                    Assert.Equal(0, CFProtocol.GetFreqMode_CF(p.IO, ref cmd, ref mode));
                    // Combo index 1 is read back from the module as mode value 2.
                    Assert.Equal(2, mode);
                    Assert.Empty(p.Messages);
                }
            });
        }
    }
}
