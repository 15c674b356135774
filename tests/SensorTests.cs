/*
 * Exercises the stack light, DALI and sensor module windows end to end. Each test runs its body
 * through Plugin.Run and opens the module at one simulated address with a Plugin. It then drives
 * the window's controls by name through Get, Click, Update and Pump. Results are checked in the
 * window (labels, text boxes, the status bar and Messages) and on the module itself, by reading
 * registers back through Register or by calling the protocol classes directly.
 */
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
            // A fresh CmdDebug is passed by ref for the call to use, and the return code must be
            // 0, so a failed read fails the test here instead of silently returning the initial 0.
            CmdDebug cmd = new CmdDebug("");
            ushort v = 0;
            Assert.Equal(0, ModFun.modReadInt(io, ref cmd, 4, address, ref v));
            return v;
        }

        /// <summary>
        /// Item 1 is given option 2 of its cboDI_2 box and enabled. The module must then hold code
        /// 0x0200 in register 0x123, and the item's code label must show the same value.
        /// </summary>
        [Fact]
        public void TSL_ShowsTheCodesAndWritesOne()
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin(0x14, rtu: true))
                {
                    Assert.Equal("frmTSL", p.Window.GetType().Name);
                    Label[] codes = p.Get<Label[]>("lbCode");
                    // Two polls run before the labels are read, so the codes and the DI2 state
                    // shown are the ones the monitor read from the module.
                    p.Update(2);
                    // The monitor reads the light states through ReadAI on every poll.
                    Assert.DoesNotContain("Exception", p.Get<Control>("statusBar").Text);
                    Assert.Equal("0x2101", codes[0].Text);
                    Assert.Equal("Blinking", p.Get<Label>("lbDI2").Text);
                    p.Get<CheckBox[]>("ckItem")[1].Checked = true;
                    p.Get<ComboBox[]>("cboDI_2")[1].SelectedIndex = 2;
                    p.Click(p.Get<Button[]>("btnEn")[1]);
                    // The register is read straight from the module, so the write is proved on the
                    // device and not only in the label checked next.
                    Assert.Equal(0x0200, Register(p.IO, 0x123));
                    Assert.Equal("0x0200", codes[1].Text);
                    Assert.Empty(p.Messages);
                }
            });
        }

        /// <summary>Closed while a poll runs (e.g. from a box's message loop), the window can be shut down once the poll has ended.</summary>
        [Fact]
        public void TSL_ClosedDuringAPollShutsDownWhenThePollEnds()
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin(0x14, rtu: true))
                {
                    // CanShutDown is asked of the IPlugin registered for this IO in
                    // Utility.objList, not of the window itself.
                    IPlugin plugin = Utility.objList.Find(x => x.GetIO() == p.IO);
                    // Clearing updateFinished makes the IO look as if a poll is still running when
                    // the window closes; CanShutDown must stay false until the flag is set again
                    // and the messages have been pumped.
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

        /// <summary>"Set Module Configurations" with nothing changed leaves the module on Modbus RTU (its only listed protocol).</summary>
        [Fact]
        public void TSL_SetConfigurationsKeepsModbusRTU()
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin(0x14, rtu: true))
                {
                    p.Click(p.Get<Button>("btnSetting"));
                    Assert.Empty(p.Messages);
                    // Pressing btnSetting with nothing edited must raise no message, and register
                    // 2 must still read 2, the value this test takes as Modbus RTU.
                    Assert.Equal(2, Register(p.IO, 2));
                }
            });
        }

        [Fact]
        public void TSLR6_ShowsTheCodesAndWritesOne()
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin(0x15, rtu: true))
                {
                    Assert.Equal("frmTSLR6", p.Window.GetType().Name);
                    // As for frmTSL, two polls fill the labels before they are checked; here item
                    // 1 with option 2 of cboDI_5 must write code 0x0800.
                    p.Update(2);
                    Assert.DoesNotContain("Exception", p.Get<Control>("statusBar").Text);
                    Label[] codes = p.Get<Label[]>("lbCode");
                    Assert.Equal("0x0021", codes[0].Text);
                    Assert.Equal("ON", p.Get<Label>("lbDI1").Text);
                    p.Get<CheckBox[]>("ckItem")[1].Checked = true;
                    p.Get<ComboBox[]>("cboDI_5")[1].SelectedIndex = 2;
                    p.Click(p.Get<Button[]>("btnEn")[1]);
                    Assert.Equal(0x0800, Register(p.IO, 0x123));
                    Assert.Equal("0x0800", codes[1].Text);
                    Assert.Empty(p.Messages);
                }
            });
        }

        /// <summary>The shared Wi-Fi page (wifiConfig) of the stack light windows: settings written to the
        /// tSL-P4R1 through WiFiProtocol read back on a fresh page.</summary>
        [Fact]
        public void WiFiPage_WritesTheSettingsAndReadsThemBack()
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin(0x14, rtu: true))
                {
                    // The page is built on the same IO outside the window, and LoadConfig fills
                    // its controls before they are edited.
                    wifiConfig page = new wifiConfig(p.IO, false);
                    page.LoadConfig();
                    p.Get<ComboBox>("cboMode", page).SelectedIndex = 1;
                    p.Get<TextBox>("txtSSID", page).Text = "plant-7";
                    p.Get<ComboBox>("cboSecurity", page).SelectedIndex = 2;
                    p.Get<TextBox>("txtPassword", page).Text = "secret12";
                    p.Get<TextBox>("txtIP", page).Text = "192.168.1.20";
                    p.Get<NumericUpDown>("nudChannel", page).Value = 6;
                    p.Get<TextBox>("txtPort", page).Text = "502";
                    // UpdateWiFiConfig must return 0. A second page loaded afresh then proves the
                    // values reached the module, not just the first page's controls.
                    Assert.Equal(0, page.UpdateWiFiConfig());
                    wifiConfig again = new wifiConfig(p.IO, false);
                    again.LoadConfig();
                    Assert.Equal(1, p.Get<ComboBox>("cboMode", again).SelectedIndex);
                    Assert.Equal("plant-7", p.Get<TextBox>("txtSSID", again).Text);
                    Assert.Equal("secret12", p.Get<TextBox>("txtPassword", again).Text);
                    Assert.Equal("192.168.1.20", p.Get<TextBox>("txtIP", again).Text);
                    Assert.Equal(6, p.Get<NumericUpDown>("nudChannel", again).Value);
                    Assert.Equal("502", p.Get<TextBox>("txtPort", again).Text);
                    // A cleared password is written as length 0 and read back empty.
                    p.Get<TextBox>("txtPassword", again).Text = "";
                    Assert.Equal(0, again.UpdateWiFiConfig());
                    // A third page is loaded so the empty password comes from the module rather
                    // than from the edited page.
                    wifiConfig cleared = new wifiConfig(p.IO, false);
                    cleared.LoadConfig();
                    Assert.Equal("", p.Get<TextBox>("txtPassword", cleared).Text);
                }
            });
        }

        [Fact]
        public void DALI_ReadsTheLampAndWritesItsMaxLevel()
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin(0x16))
                {
                    Assert.Equal("frmDALI", p.Window.GetType().Name);
                    // Choosing lamp option 0 loads that lamp's settings; the pump lets the load
                    // finish before the text boxes are checked.
                    p.Get<ComboBox>("cboLampOption").SelectedIndex = 0;
                    p.Pump(300);
                    Assert.Equal("254", p.Get<TextBox>("txtMaxLevel").Text);
                    Assert.Equal("100", p.Get<TextBox>("txtFailureLevel").Text);
                    Assert.Equal("3", p.Get<TextBox>("txtFadeTime").Text);
                    p.Get<TextBox>("txtMaxLevel").Text = "200";
                    p.Get<TextBox>("txtFadeRate").Text = "9";
                    p.Click(p.Get<Button>("btnUpdateLampConfig"));
                    // The max level is blanked and the option is switched away and back. Setting
                    // an unchanged SelectedIndex raises no change event in WinForms, so only the
                    // switch forces a fresh load, and the values 200 and 9 must then come from the
                    // module.
                    p.Get<TextBox>("txtMaxLevel").Text = "";
                    p.Get<ComboBox>("cboLampOption").SelectedIndex = 1;
                    p.Get<ComboBox>("cboLampOption").SelectedIndex = 0;
                    p.Pump(300);
                    Assert.Equal("200", p.Get<TextBox>("txtMaxLevel").Text);
                    Assert.Equal("9", p.Get<TextBox>("txtFadeRate").Text);
                    // A broadcast "Add to group" shows the group list (group 0 chosen, not code 95, "remove
                    // from scene 15"); a group chosen there stays for "Remove from group" (112 + 3).
                    p.Get<TabControl>("tabDALI").SelectedTab = p.Get<TabPage>("tbAI");
                    p.Get<TabControl>("tbDali").SelectedTab = p.Get<TabPage>("tab_Dali_Cmd");
                    // The option is toggled to 1 and back to 0 for the same reason: it makes the
                    // change handler for option 0 run even if 0 was already selected.
                    p.Get<ComboBox>("cboDALICmdOption").SelectedIndex = 1;
                    p.Get<ComboBox>("cboDALICmdOption").SelectedIndex = 0;
                    p.Pump(300);
                    // Index 41 is the broadcast add-to-group entry. With group 0 in cboGroup its
                    // code is 96, and the group box must be visible.
                    p.Get<ComboBox>("cboDALICmdList").SelectedIndex = 41;
                    Assert.True(p.Get<ComboBox>("cboGroup").Visible);
                    Assert.Equal("96", p.Get<TextBox>("txtDALICmd").Text);
                    // Group 3 is picked before command 42 is chosen, so the code 115 also shows
                    // that the choice carried over the command change.
                    p.Get<ComboBox>("cboGroup").SelectedIndex = 3;
                    p.Get<ComboBox>("cboDALICmdList").SelectedIndex = 42;
                    Assert.Equal("115", p.Get<TextBox>("txtDALICmd").Text);
                    Assert.Empty(p.Messages);
                }
            });
        }

        /// <summary>A particle-count offset, which has no DCON command, is refused on the DL-1038 (0x56), whose window keeps an offline command list.</summary>
        [Fact]
        public void SensorOffset_OfAParticleCountIsRefusedOverDCON()
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin(0x56))
                {
                    CmdDebug cmd = new CmdDebug("");
                    // The check relies on the DL-1038 window having loaded an offline command
                    // list.
                    Assert.True(p.IO.hasOfflineCmdList);
                    // Asking for an offset of 5 on the ParticleCnt type must return 13, not 0.
                    Assert.Equal(13, AIProtocol.SetSensorOffset(p.IO, ref cmd, 5, SensorType.ParticleCnt));
                }
            });
        }

        /// <summary>A lamp level set on all lamps (broadcast 255) reads back as the lamp's level.</summary>
        [Fact]
        public void DALI_SetsTheLampLevel()
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin(0x16))
                {
                    CmdDebug c = new CmdDebug("");
                    short level = 0;
                    // Address 255 sends to all lamps. The level of 120 set there must read back
                    // unchanged through the same broadcast address.
                    Assert.Equal(0, DALIProtocol.DALI_SetLampLevel(p.IO, ref c, 255, 120));
                    Assert.Equal(0, DALIProtocol.DALI_GetLampLevel(p.IO, ref c, 255, ref level));
                    Assert.Equal(120, level);
                    // A second level of 200 must also be accepted; it is not read back.
                    Assert.Equal(0, DALIProtocol.DALI_SetLampLevel(p.IO, ref c, 255, 200));
                }
            });
        }
    }
}
