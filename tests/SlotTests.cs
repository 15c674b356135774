/*
 * Opens the windows of the modules found in the controller's own slots and drives them as a user
 * would, checking what the module then reads back. Each test runs inside Plugin.Run; most open a
 * window through a Plugin for one slot on COM0. The AutoConfig tests instead load the backplane
 * configuration library directly. That call does not return until its window is gone, so a
 * WinForms timer runs on the same message loop meanwhile: it fills in the dialogs the library
 * opens, presses its buttons and reads its private fields through reflection before closing it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using LANNOTRA;
using Xunit;

namespace DCON.Tests
{
    /// <summary>Windows of modules in the controller's own slots, found by the search of the backplane COM0
    /// (the platform stand-in's slots: modules.ini rows with pacslot=n).</summary>
    public class SlotTests
    {
        /// <summary>Part 076's frm8050W for the I-8050W in slot 1 (inputs A5C3).</summary>
        [Fact]
        public void I8K_UIO_ReadsInputsAndWritesAnOutput()
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin(1, slot: 1, com: 0))
                {
                    Assert.Equal("frm8050W", p.Window.GetType().Name);
                    // Update(1) runs one poll of the module, so the labels show its inputs before
                    // they are checked.
                    p.Update(1);
                    Assert.Equal("ON", p.Get<Label>("lbDI0").Text);
                    Assert.NotEqual("ON", p.Get<Label>("lbDI2").Text);
                    // Index 1 of this combo turns the channel into an output, which is what makes
                    // its check box visible.
                    p.Get<ComboBox>("cboMode2").SelectedIndex = 1;
                    CheckBox output = p.Get<CheckBox>("ckDO2");
                    Assert.True(output.Visible);
                    p.Click(output);
                    // Clearing the box only on screen writes nothing, so the next poll must set it
                    // again from the module's output state.
                    output.Checked = false;
                    p.Update(1);
                    Assert.True(output.Checked);
                    // A second panel, for a card in slot 3, leaves this one on its own card.
                    CIO other = (CIO)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(p.IO, null);
                    other.slotLocate = 3;
                    // The second window is created for slot 3 and disposed after one poll; the
                    // check below shows the first window still reads its own card.
                    using (Form second = (Form)Activator.CreateInstance(p.Window.GetType(), other)) p.Update(1);
                    Assert.Equal("ON", p.Get<Label>("lbDI0").Text);
                    Assert.Empty(p.Messages);
                }
            });
        }

        /// <summary>Part 080's frm9KDIO for the I-9055 in slot 2 (inputs 5A, 8 outputs; the power-on
        /// setting goes through the native PACSDK stand-in).</summary>
        [Fact]
        public void I9KDIO_ReadsInputsAndWritesAnOutput()
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin(2, slot: 2, com: 0))
                {
                    Assert.Equal("frm9KDIO", p.Window.GetType().Name);
                    // Pump lets the window's own polling run for a while, as the test has no
                    // direct call to read.
                    p.Pump(300);
                    Assert.Equal("5Ah", p.Get<Label>("lbDIHex").Text);
                    p.Click(p.Get<CheckBox[]>("btnDO")[2]);
                    p.Pump(300);
                    // Output bit 2 set alone gives 1 << 2 = 4, shown as two hex digits, 04h.
                    Assert.Equal("04h", p.Get<Label>("lbDOHex").Text);
                    p.Get<ComboBox>("cboPowerOn").SelectedIndex = 1;
                    p.Click(p.Get<Button>("btnPowerOnType"));
                    // The power-on value is the current outputs in eight hex digits: the same 4
                    // becomes 00000004h.
                    Assert.Equal("00000004h", p.Get<Label>("lbPowerHex").Text);
                    Assert.Equal(1, p.Get<ComboBox>("cboPowerOn").SelectedIndex);
                    Assert.Empty(p.Messages);
                }
            });
        }

        /// <summary>frm9KDIO of the I-9055 (inputs and outputs) shows the stored power-on mode and values at open, so
        /// its Set keeps the mode.</summary>
        [Fact]
        public void I9KDIO_WithInputsLoadsThePowerOnSetting()
        {
            Plugin.Run(() =>
            {
                string outputs;
                using (Plugin p = new Plugin(2, slot: 2, com: 0))
                {
                    p.Pump(300);
                    // Converts the decimal output label into the eight-digit hex form with a
                    // trailing h, so it can be compared with the labels of the reopened window,
                    // for example 4 becomes 00000004h.
                    outputs = uint.Parse(p.Get<Label>("lbDODeci").Text).ToString("X8") + "h";
                    // Stores the current outputs as the safe value before the power-on mode is
                    // set, so both can be checked after reopening.
                    p.Click(p.Get<Button>("btnSafeValue"));
                    p.Get<ComboBox>("cboPowerOn").SelectedIndex = 1;
                    p.Click(p.Get<Button>("btnPowerOnType"));
                }
                // The reopened window must load the stored mode and values at open; otherwise a
                // Set with the default combo would overwrite the mode.
                using (Plugin p = new Plugin(2, slot: 2, com: 0))
                {
                    Assert.Equal(1, p.Get<ComboBox>("cboPowerOn").SelectedIndex);
                    Assert.Equal(outputs, p.Get<Label>("lbPowerHex").Text);
                    Assert.Equal(outputs, p.Get<Label>("lbSafeHex").Text);
                    // Set pressed again without touching the combo keeps mode 1, because the combo
                    // was loaded from the module.
                    p.Click(p.Get<Button>("btnPowerOnType"));
                    Assert.Equal(1, p.Get<ComboBox>("cboPowerOn").SelectedIndex);
                    Assert.Empty(p.Messages);
                }
            });
        }

        /// <summary>frm9KDIO's WDT setting with a timeout that is not a whole number (2.5) reports it; a whole number is set.</summary>
        [Fact]
        public void I9KDIO_WDTTimeoutNotAWholeNumberIsReported()
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin(2, slot: 2, com: 0))
                {
                    p.Get<TextBox>("txtWDTTimeout").Text = "2.5";
                    p.Click(p.Get<Button>("btnConfigWDT"));
                    Assert.Single(p.Messages);
                    p.Get<TextBox>("txtWDTTimeout").Text = "8";
                    p.Click(p.Get<Button>("btnConfigWDT"));
                    // Still a single message: the whole timeout 8 added no report to the one from
                    // 2.5.
                    Assert.Single(p.Messages);
                }
            });
        }

        /// <summary>frm9KDIO's DI filter Set with an empty box reports it and sets nothing; a number is set and read back.</summary>
        [Fact]
        public void I9KDIO_FilterSetWithAnEmptyBoxIsReported()
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin(2, slot: 2, com: 0))
                {
                    p.Get<TextBox>("txtLpf").Text = "";
                    p.Click(p.Get<Button>("btnLpf"));
                    // The empty box gives exactly one report.
                    Assert.Single(p.Messages);
                    p.Get<TextBox>("txtLpf").Text = "3";
                    p.Click(p.Get<Button>("btnLpf"));
                    Assert.Equal("3", p.Get<TextBox>("txtLpf").Text);
                    // The number 3 is set without a further message, and the box shows it after
                    // the Set.
                    Assert.Single(p.Messages);
                }
            });
        }

        /// <summary>Part 011's backplane configuration (066's menu "backplaneconfig") lists the slot modules.</summary>
        [Fact]
        public void AutoConfig_ListsTheSlotModules()
        {
            Plugin.Run(() =>
            {
                // Prepares the shared plug-in state and a client port for COM0 in the pool, which
                // the configuration library is loaded with below.
                Search.DropHandlersOfWindows();
                Utility.Init();
                ClientPool.LoadPacPortList();
                ClientPool.AddClientPortToPool(new ClientPort((short)0));
                List<string> names = new List<string>();
                // The tick runs on the message loop while LoadDLL_WithClientP is still showing its
                // window, which is how the test gets at that window at all.
                Timer t = new Timer { Interval = 2000 };
                t.Tick += (s, e) =>
                {
                    // Stopped first so the tick runs once even though closing forms pumps
                    // messages.
                    t.Stop();
                    // A copy of OpenForms is walked because closing a form removes it from that
                    // collection during the loop.
                    foreach (Form f in new List<Form>(Application.OpenForms.Cast<Form>()))
                    {
                        // The field is private, and the null-conditional skips every open form
                        // that has no such field.
                        Label[] scan = f.GetType().GetField("lbScanIO", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(f) as Label[];
                        // A null label is kept as null, so the expected list ends with null for
                        // the array's empty last element.
                        if (scan != null) { foreach (Label l in scan) names.Add(l == null ? null : l.Text); }
                        f.Close();
                    }
                };
                t.Start();
                // Returns true once the library's window has been shown and closed by the tick
                // above.
                Assert.True(Utility.LoadDLL_WithClientP(ClientPool.GetClientPort(0), Platform.GetAppPath() + @"\system\ioLib\AutoConfig.dll", "LANNOTRA", "Auto_Config"));
                Assert.Equal(new[] { "", "8050W", "9055", "8014W", "8093W", "9028", "8088W", "8084W", null }, names);
            });
        }

        /// <summary>Part 011's "Load configured INI file" with an INI of two slots and its .cfg, as 066's Save search map
        /// writes them (auto_config): the slots it names get their saved state, the other modules are flagged.</summary>
        [Fact]
        public void AutoConfig_LoadsAConfigurationINI()
        {
            Plugin.Run(() =>
            {
                Search.DropHandlersOfWindows();
                Utility.Init();
                ClientPool.LoadPacPortList();
                ClientPool.AddClientPortToPool(new ClientPort((short)0));
                // Writes the saved map and its .cfg into the auto_config folder, where the file
                // dialog opened by the load looks for them.
                Directory.CreateDirectory(Path.Combine(Platform.GetAppPath(), "auto_config"));
                // Slot 4 holds an I-8093W, not the 87017 that the file saved there.
                File.WriteAllLines(Path.Combine(Platform.GetAppPath(), "auto_config", "slots.ini"), new[] { "[COMMENTS]", "Description=two slots", "[END]",
                    "[Slot1]", "ID=8050W", "Firmware=A1.00", "TOTAL=0", "[Slot3]", "ID=8014W", "Firmware=A1.00", "TOTAL=0",
                    "[Slot4]", "ID=87017", "Firmware=A1.00", "TOTAL=0" });
                Directory.CreateDirectory(Path.Combine(Platform.GetAppPath(), "auto_config", "config"));
                // A blank line between the sections, as an edited file has.
                File.WriteAllLines(Path.Combine(Platform.GetAppPath(), "auto_config", "config", "slots.cfg"), new[] {
                    "[Slot1]", "ID=8050W", "Firmware=A1.00", "", "[Slot3]", "ID=8014W", "Firmware=A1.00" });
                string described = null;
                List<string> status = null;
                bool restore4 = true;
                Exception error = null;
                bool clicked = false, loaded = false;
                // The timer keeps ticking every 500 ms, so each stage, the file dialog, the
                // description box and the window before and after loading, is handled on a later
                // tick.
                Timer t = new Timer { Interval = 500 };
                t.Tick += (s, e) =>
                {
                    foreach (Form f in new List<Form>(Application.OpenForms.Cast<Form>()))
                    {
                        // The file dialog is recognised by its title and answered by typing the
                        // name into its editable combo and clicking Open.
                        if (f.Text == "Open")
                        {
                            f.Controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = "slots.ini";
                            f.Controls.OfType<Button>().First(b => b.Text == "Open").PerformClick();
                        }
                        else if (f.GetType().Name == "frmDes")
                        {
                            // The description the library shows from the file's comment section,
                            // read before OK lets the load go on.
                            described = Field<TextBox>(f, "txtDes").Text;
                            Field<Button>(f, "btnOK").PerformClick();
                        }
                        else if (f.GetType().Name == "frm_AutoConfig" && !clicked)
                        {
                            clicked = true;
                            // BeginInvoke runs the click after this tick returns, so the file
                            // dialog it opens modally is filled in by later ticks instead of
                            // blocking this one.
                            f.BeginInvoke(new Action(() =>
                            {
                                // An exception from the load is kept and asserted after the window
                                // closes, instead of ending up in the message loop.
                                try { Field<Button>(f, "btnLoadConfig").PerformClick(); }
                                catch (Exception x) { error = x; }
                                // Set only after the click has returned, so the next tick reads
                                // the slot state after the whole load.
                                loaded = true;
                            }));
                        }
                        else if (f.GetType().Name == "frm_AutoConfig" && loaded)
                        {
                            t.Stop();
                            // Only the first eight status labels are read, one per slot from 0 to
                            // 7.
                            status = Field<Label[]>(f, "lbSlotStatus").Take(8).Select(l => l.Text).ToList();
                            // Restore of slot 4 is read because that slot's saved module name does
                            // not match the card found there.
                            restore4 = Field<Button[]>(f, "btnRestore")[4].Enabled;
                            f.Close();
                        }
                    }
                };
                t.Start();
                Assert.True(Utility.LoadDLL_WithClientP(ClientPool.GetClientPort(0), Platform.GetAppPath() + @"\system\ioLib\AutoConfig.dll", "LANNOTRA", "Auto_Config"));
                Assert.Null(error);
                Assert.Contains("Description=two slots", described);
                // Slots 1 and 3 named in the file need no configuration; the 9055 in slot 2,
                // absent from the file, is flagged as found in an empty slot.
                Assert.Equal(new[] { "-", "Parallel I/O. No need to configure", "9055Module scanned in empty slot", "Parallel I/O. No need to configure" }, status.Take(4));
                // The card found comes first, then the name the file saved for that slot in
                // brackets.
                Assert.Equal("8093WIncorrect module name[87017]", status[4]);
                // Restore stays disabled for the slot whose saved module does not match.
                Assert.False(restore4);
            });
        }

        /// <summary>Part 011's "Load configured INI file" with command lines written as "C00 = ..." (spaces around '=', as the
        /// format's comment shows): the slot's command is loaded.</summary>
        [Fact]
        public void AutoConfig_LoadsCommandLinesWithSpacesAroundTheEqualSign()
        {
            Plugin.Run(() =>
            {
                Search.DropHandlersOfWindows();
                Utility.Init();
                ClientPool.LoadPacPortList();
                ClientPool.AddClientPortToPool(new ClientPort((short)0));
                Directory.CreateDirectory(Path.Combine(Platform.GetAppPath(), "auto_config"));
                // One command line whose '=' has a space on each side; TOTAL=1 says the slot has
                // one command.
                File.WriteAllLines(Path.Combine(Platform.GetAppPath(), "auto_config", "spaced.ini"), new[] { "[COMMENTS]", "Description=spaced", "[END]",
                    "[Slot1]", "ID=8050W", "Firmware=A1.00", "TOTAL=1", "C00 = 2501500A0021F" });
                List<string> cmds = null;
                Exception error = null;
                bool clicked = false, loaded = false;
                Timer t = new Timer { Interval = 500 };
                t.Tick += (s, e) =>
                {
                    foreach (Form f in new List<Form>(Application.OpenForms.Cast<Form>()))
                    {
                        if (f.Text == "Open")
                        {
                            f.Controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = "spaced.ini";
                            f.Controls.OfType<Button>().First(b => b.Text == "Open").PerformClick();
                        }
                        else if (f.GetType().Name == "frmDes")
                            Field<Button>(f, "btnOK").PerformClick();
                        else if (f.GetType().Name == "frm_AutoConfig" && !clicked)
                        {
                            clicked = true;
                            f.BeginInvoke(new Action(() =>
                            {
                                try { Field<Button>(f, "btnLoadConfig").PerformClick(); }
                                catch (Exception x) { error = x; }
                                loaded = true;
                            }));
                        }
                        else if (f.GetType().Name == "frm_AutoConfig" && loaded)
                        {
                            t.Stop();
                            // Slot 1's CIO holds the commands loaded from the file in
                            // offlineCmdList.
                            cmds = Field<CIO[]>(f, "gSlotIO")[1].offlineCmdList;
                            f.Close();
                        }
                    }
                };
                t.Start();
                Assert.True(Utility.LoadDLL_WithClientP(ClientPool.GetClientPort(0), Platform.GetAppPath() + @"\system\ioLib\AutoConfig.dll", "LANNOTRA", "Auto_Config"));
                Assert.Null(error);
                // The command is loaded without the spaces that surrounded the equal sign.
                Assert.Equal(new[] { "2501500A0021F" }, cmds);
            });
        }

        /// <summary>
        /// Reads a public or non-public instance field by name from a form; a missing name makes
        /// GetValue run on null, and a field of another type makes the cast throw.
        /// </summary>
        private static T Field<T>(Form f, string name)
        {
            return (T)f.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(f);
        }
    }
}
