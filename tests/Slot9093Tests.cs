/*
 * Drives the I-9093W window of the card in slot 4 through the Plugin helper and checks both what
 * it shows and what the module keeps. The first test configures channel 0, tries a channel
 * configuration and a compare-trigger setting that each have an empty box, then resets the counts.
 * It then opens the window a second time, so the values it loads show what the first window wrote.
 * The second test checks that Exit hides the window and that the registered plug-in can then be
 * shut down.
 */
using System.Windows.Forms;
using Xunit;

namespace DCON.Tests
{
    /// <summary>Part 029's frmI9093W for the I-9093 in slot 4 of the second controller (modules2.ini; pac8093WNet stand-in; counts 1200, -350, 77).</summary>
    [Trait("table", "modules2")]
    public class Slot9093Tests
    {
        [Fact]
        public void I9093W_ReadsCountsAndSetsAChannel()
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin(4, slot: 4, com: 0))
                {
                    Assert.Equal("frmI9093W", p.Window.GetType().Name);
                    // The second of the counts shown at open, read before any setting changes it.
                    Assert.Equal("-350", p.Get<TextBox>("txtCH01").Text);
                    p.Get<ComboBox>("cboMode0").SelectedIndex = 1;
                    p.Get<TextBox>("txtPreset0").Text = "500";
                    p.Get<ComboBox>("cboFilter0").SelectedIndex = 3;
                    p.Click(p.Get<Button>("Config0"));
                    // Empty preset or trigger text is reported and nothing of that channel is written.
                    p.Get<ComboBox>("cboMode1").SelectedIndex = 2;
                    p.Get<TextBox>("txtPreset1").Text = "";
                    p.Click(p.Get<Button>("Config1"));
                    p.Get<TextBox>("txtFirstPos0").Text = "";
                    p.Get<TextBox>("txtFirstPos1").Text = "40";
                    p.Click(p.Get<Button>("btnSetCompareTrigger"));
                    // One message comes from the Config1 click with its empty preset and one from
                    // the compare trigger with its empty first box; no other step adds any.
                    Assert.Equal(2, p.Messages.Count);
                    // The refused trigger setting leaves the typed text in the box rather than
                    // clearing or reloading it.
                    Assert.Equal("40", p.Get<TextBox>("txtFirstPos1").Text);
                    p.Click(p.Get<Button>("btnReset"));
                    // After the reset the same count reads 0 instead of -350.
                    Assert.Equal("0", p.Get<TextBox>("txtCH01").Text);
                }
                // A new window on the same slot loads its values from the module, so the checks
                // below see only what was actually written.
                using (Plugin p = new Plugin(4, slot: 4, com: 0))
                {
                    // Mode index 1 chosen for channel 0 before Config0 is shown as this label text
                    // when the window reopens.
                    Assert.Equal("CW/CCW", p.Get<Label>("lbMode0").Text);
                    Assert.Equal("500", p.Get<TextBox>("txtPreset0").Text);
                    Assert.Equal(3, p.Get<ComboBox>("cboFilter0").SelectedIndex);
                    // Channel 1's mode shows Stop rather than the mode of index 2, so the refused
                    // Config1 wrote no mode.
                    Assert.Equal("Stop", p.Get<Label>("lbMode1").Text);
                }
            });
        }

        /// <summary>Exit closes the window, so its Closing handler lets the main window shut the plug-in down.</summary>
        [Fact]
        public void I9093W_ExitClosesTheWindow()
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin(4, slot: 4, com: 0))
                {
                    p.Click(p.Get<Button>("btnExit"));
                    Assert.False(p.Window.Visible);
                    // objList[0] is the only plug-in this test opens; it reports it can shut down
                    // only because the Exit click closed its window.
                    Assert.True(LANNOTRA.Utility.objList[0].CanShutDown());
                }
            });
        }
    }
}
