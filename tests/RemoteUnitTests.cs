/*
 * Exercises the windows opened for remote units and for their slot modules: each test builds a
 * Plugin for a unit address, optionally a slot and offline, inside Plugin.Run, drives the window's
 * controls by field name, advances its poll with Update, then reads the unit back through the
 * protocol classes with a fresh CmdDebug. A protocol call returning 0 counts as success.
 * p.Messages collects what the window reported, and each test ends expecting it empty.
 */
using System.Drawing;
using System.Windows.Forms;
using LANNOTRA;
using Xunit;

namespace DCON.Tests
{
    /// <summary>Part 044's window frmRemote_8K for the remote unit 8KE4 at address 0x7B.</summary>
    public class RemoteUnitTests
    {
        [Fact]
        public void frmRemote_8K_ShowsAndSwitchesTheUnitsLeds()
        {
            Plugin.Run(() =>
            {
                // Disposing the Plugin at the end of the using block closes its window whether or
                // not the asserts pass.
                using (Plugin p = new Plugin(0x7B))
                {
                    Assert.Equal("frmRemote_8K", p.Window.GetType().Name);
                    // The unit reports LED 2 on (~AALR "010").
                    Assert.Equal(Color.Green, p.Get<Button>("btnL2").BackColor);
                    Assert.Equal(Color.White, p.Get<Button>("btnL1").BackColor);
                    // Clicking L1 switches LED 1 on without touching the others.
                    p.Click(p.Get<Button>("btnL1"));
                    CmdDebug cmd = new CmdDebug("");
                    short[] leds = new short[3];
                    Assert.Equal(0, i8KProtocol.Get8KLED(p.IO, ref cmd, leds));
                    // Read back in order L1, L2, L3: L1 now on, L2 still on, L3 off.
                    Assert.Equal(new short[] { 1, 1, 0 }, leds);
                    Assert.Equal(Color.Green, p.Get<Button>("btnL1").BackColor);
                    Assert.Empty(p.Messages);
                }
            });
        }


        [Fact]
        public void frmRemote_8K_OpensForThe8KE8()
        {
            Plugin.Run(() =>
            {
                // The eight-slot unit at 0x7D, with its module INI (8KE8.ini) as the 8KE4's.
                using (Plugin p = new Plugin(0x7D))
                {
                    Assert.Equal("frmRemote_8K", p.Window.GetType().Name);
                    // The 8KE8 reports LED 2 off, unlike the 8KE4.
                    Assert.Equal(Color.White, p.Get<Button>("btnL2").BackColor);
                    // The push buttons (~7DK) and the display digits (~7DDR) read.
                    CmdDebug cmd = new CmdDebug("");
                    // Only the return code is checked; the four key states are not.
                    Assert.Equal(0, i8KProtocol.Get8KSystemKey(p.IO, ref cmd, new short[4]));
                    string[] digits = new string[5];
                    Assert.Equal(0, i8KProtocol.Get8K5LED(p.IO, ref cmd, digits));
                    // The five digit strings are joined in array order.
                    Assert.Equal("54321", string.Concat(digits));
                    Assert.Empty(p.Messages);
                }
            });
        }

        [Fact]
        public void frmRemote8KDIO_WritesAnOutputOfTheModuleInSlot0()
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin(0x7B, slot: 0))
                {
                    Assert.Equal("frmRemote8KDIO", p.Window.GetType().Name);
                    // Two poll passes, so the window shows the module's state before the output is
                    // clicked.
                    p.Update(2);
                    // The second argument makes the lookup in the DOCtrl user control rather than
                    // in the window.
                    CheckBox[] outputs = p.Get<CheckBox[]>("btnDO", p.Get<DOCtrl>("doCtrl"));
                    p.Click(outputs[2]);
                    CmdDebug cmd = new CmdDebug("");
                    uint d = 0;
                    Assert.Equal(0, DIOProtocol.ReadDO(p.IO, ref cmd, ref d, new byte[32]));
                    // Output 2 alone gives 1 << 2 = 4.
                    Assert.Equal(4u, d);
                    Assert.Empty(p.Messages);
                    // Offline (a loaded project's module not found) a slot module keeps no offline list: its safe value gives 12.
                    p.IO.isOffline = true;
                    // Both calls report 12 while isOffline is set on the same IO.
                    Assert.Equal(12, DIOProtocol.SetSafeValue(p.IO, ref cmd, 1));
                    Assert.Equal(12, DIOProtocol.GetDOSafeValue(p.IO, ref cmd, ref d, new byte[32]));
                }
            });
        }

        /// <summary>Opened offline, as the main window opens a loaded project's module: the output clicked shows, kept in the window.</summary>
        [Fact]
        public void frmRemote8KDIO_OpenedOfflineShowsTheOutputClicked()
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin(0x7B, slot: 0, offline: true))
                {
                    DOCtrl outputs = p.Get<DOCtrl>("doCtrl");
                    p.Click(p.Get<CheckBox[]>("btnDO", outputs)[2]);
                    p.Update(1);
                    // Output 2 again gives 0x04, shown as two hex digits.
                    Assert.Equal("04h", p.Get<Label>("lbDOHex", outputs).Text);
                }
            });
        }
            [Fact]
        public void frmRemote8KAI_ShowsTheSlot1InputsAndWritesItsFormat()
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin(0x7B, slot: 1))
                {
                    Assert.Equal("frmRemote8KAI", p.Window.GetType().Name);
                    p.Update(2);
                    // The input labels belong to the "ai" user control; the value is formatted
                    // with a sign and three decimals.
                    Label[] values = p.Get<Label[]>("lbAI", p.Get<UserControl>("ai"));
                    Assert.Equal("-002.500", values[1].Text);
                    ListView alarms = p.Get<ListView>("lvAlarm", p.Get<UserControl>("alarm"));
                    // Row 1, second column: the alarm state of channel 1.
                    Assert.Equal("OFF", alarms.Items[1].SubItems[1].Text);
                    p.Get<ComboBox>("cboInputFilter").SelectedIndex = 1;
                    p.Click(p.Get<Button>("btnSetting"));
                    CmdDebug cmd = new CmdDebug("");
                    short tt = 0, ff = 0;
                    // Only bit 0x80 of ff is checked, and tt must be 0x08 after filter index 1 is
                    // applied with btnSetting.
                    Assert.Equal(0, i8KProtocol.Get8KConfig(p.IO, ref cmd, -1, ref tt, ref ff));
                    Assert.Equal(0x08, tt);
                    Assert.Equal(0x80, ff & 0x80);
                    Assert.Empty(p.Messages);
                    // Exit: the main window's timer runs one more pass of the closed window, which leaves the unit's port open.
                    p.Click(p.Get<Button>("btnExit"));
                    p.Update(1);
                    // The unit's serial port is still open after Exit and one more pass.
                    Assert.True(p.IO.uartPort.IsOpen);
                }
            });
        }
            [Fact]
        public void frmRemote_8K_88_ShowsTheSlot3PwmAndWritesAChannel()
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin(0x7B, slot: 3))
                {
                    Assert.Equal("frmRemote_8K_88", p.Window.GetType().Name);
                    // A single poll fills the channel 0 status and duty before they are changed.
                    p.Update(1);
                    Assert.Equal("OFF", p.Get<Label>("pwm0").Text);
                    Assert.Equal("50", p.Get<TextBox>("txtDuty0").Text);
                    p.Get<TextBox>("txtDuty0").Text = "30";
                    p.Get<TextBox>("txtHz0").Text = "1000";
                    // button1 applies both the duty and the frequency entered for channel 0.
                    p.Click(p.Get<Button>("button1"));
                    CmdDebug cmd = new CmdDebug("");
                    float duty = 0;
                    uint hz = 0;
                    Assert.Equal(0, DIOProtocol.GetPWMDuty(p.IO, ref cmd, 0, ref duty));
                    Assert.Equal(0, DIOProtocol.GetPWMFrequency(p.IO, ref cmd, 0, ref hz));
                    // Both values are read back from the module, not from the text boxes.
                    Assert.Equal(30f, duty);
                    Assert.Equal(1000u, hz);
                    Assert.Empty(p.Messages);
                }
            });
        }
        /// <summary>Start and Stop of PWM channel 0 of the 8088 in slot 3: the status read back follows.</summary>
        [Fact]
        public void frmRemote_8K_88_StartsAndStopsAChannel()
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin(0x7B, slot: 3))
                {
                    // One button both starts and stops channel 0; its text shows the action it
                    // will take next.
                    Button start = p.Get<Button>("btnStart0");
                    p.Click(start);
                    p.Update(1);
                    Assert.Equal("ON", p.Get<Label>("pwm0").Text);
                    Assert.Equal("Stop", start.Text);
                    // Channel 1 stays off while channel 0 runs.
                    Assert.Equal("OFF", p.Get<Label>("pwm1").Text);
                    p.Click(start);
                    p.Update(1);
                    Assert.Equal("OFF", p.Get<Label>("pwm0").Text);
                    Assert.Equal("Start", start.Text);
                    // Started elsewhere (a synchronous start, a trigger): the poll shows it running, and Stop stops it.
                    CmdDebug cmd = new CmdDebug("");
                    Assert.Equal(0, DIOProtocol.SetPWMStart(p.IO, ref cmd, 1));
                    p.Update(1);
                    // The poll alone changes the button text to Stop, so the next click stops the
                    // channel.
                    Assert.Equal("Stop", start.Text);
                    p.Click(start);
                    p.Update(1);
                    Assert.Equal("OFF", p.Get<Label>("pwm0").Text);
                    Assert.Empty(p.Messages);
                }
            });
        }
            [Fact]
        public void frmRemote8K24_ShowsAndWritesAnOutputOfTheModuleInSlot2()
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin(0x7B, slot: 2))
                {
                    Assert.Equal("frmRemote8K24", p.Window.GetType().Name);
                    p.Update(1);
                    AOCtrl ao = p.Get<AOCtrl>("ao");
                    // Parsed with the invariant culture so the check does not depend on the
                    // machine's decimal separator.
                    Assert.Equal(-1.25, double.Parse(p.Get<Label[]>("lbAOReadBack", ao)[1].Text, System.Globalization.CultureInfo.InvariantCulture));
                    p.Get<TextBox[]>("txtOutput", ao)[1].Text = "3.75";
                    // btnAO[1] writes the value typed in txtOutput[1] to channel 1.
                    p.Click(p.Get<Button[]>("btnAO", ao)[1]);
                    CmdDebug cmd = new CmdDebug("");
                    float v = 0;
                    int hex = 0;
                    Assert.Equal(0, AOProtocol.Read_AO(p.IO, ref cmd, 1, 0, ref v, ref hex));
                    Assert.Equal(3.75f, v);
                    // The commands log tab's Clear empties the log.
                    p.Get<ListBox>("lstEvent").Items.Add("x");
                    p.Click(p.Get<Button>("btnClear"));
                    Assert.Empty(p.Get<ListBox>("lstEvent").Items);
                    Assert.Empty(p.Messages);
                }
            });
        }
    }
}
