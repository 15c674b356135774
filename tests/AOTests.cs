using System.Collections.Generic;
using System.Windows.Forms;
using LANNOTRA;
using Xunit;

namespace DCON.Tests
{
    /// <summary>Part 065's window UI_AO for the 7024 at address 2 (outputs 2.5, -1.25, 7.5, 0 V).</summary>
    public class AOTests
    {
        [Fact]
        public void UI_AO_ShowsTheOutputsAndWritesOne()
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin(2))
                {
                    Assert.Equal("UI_AO", p.Window.GetType().Name);
                    Assert.StartsWith("[33]", p.Get<ComboBox>("cboTypeCode").Text);
                    AOCtrl ao = p.Get<AOCtrl>("ao");
                    TextBox[] output = p.Get<TextBox[]>("txtOutput", ao);
                    Button[] write = p.Get<Button[]>("btnAO", ao);
                    Assert.Equal(-1.25, double.Parse(p.Get<Label[]>("lbAOVal", ao)[1].Text, System.Globalization.CultureInfo.InvariantCulture));
                    output[1].Text = "3.75";
                    p.Click(write[1]);
                    CmdDebug cmd = new CmdDebug("");
                    float v = 0;
                    int hex = 0;
                    Assert.Equal(0, AOProtocol.Read_AO(p.IO, ref cmd, 1, 0, ref v, ref hex));
                    Assert.Equal(3.75f, v);
                    Assert.Empty(p.Messages);
                    // Text that is not a number is not sent; the window reports it to the main window.
                    List<string> errors = new List<string>();
                    EventCenter.ExceptionHandler onError = (source, msg) => errors.Add(msg);
                    EventCenter.ExceptionEvent += onError;
                    output[0].Text = "abc";
                    p.Click(write[0]);
                    EventCenter.ExceptionEvent -= onError;
                    Assert.Equal(new[] { "Write Analog output error" }, errors);
                    Assert.Equal(0, AOProtocol.Read_AO(p.IO, ref cmd, 0, 0, ref v, ref hex));
                    Assert.Equal(2.5f, v);
                }
            });
        }

        /// <summary>Closed while a poll runs (the poll and its event handler pump messages), the window can be shut down once the poll has ended.</summary>
        [Fact]
        public void UI_AO_ClosedDuringAPollShutsDownWhenThePollEnds()
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin(2))
                {
                    IPlugin plugin = Utility.objList.Find(x => x.GetIO() == p.IO);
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

        /// <summary>An LC221 (the 7024 at address 2 read as one; firmware A110) opened under DCON, where its window shows no
        /// dimming, toggle or voltage settings: the form loads to its end (its title set), with no exception there.</summary>
        [Fact]
        public void UI_AO_LC221UnderDconLoadsWithoutTheModbusSettings()
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin(2, id: "LC221"))
                {
                    Assert.DoesNotContain(p.Messages, m => m.EndsWith("Exception at FormLoad"));
                    Assert.Equal("LC221 Firmware[A110]", p.Window.Text);
                }
            });
        }

        /// <summary>A Z2024 (the 7024 at address 2 read as one) whose dip switches select hardware configuration (the stand-in's
        /// switches 000003) lists under DCON the two formats that its format switch chooses between, engineering and hex.</summary>
        [Fact]
        public void UI_AO_Z2024InHardwareConfigListsTheFormatsOfItsSwitch()
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin(2, id: "Z2024"))
                {
                    ComboBox format = p.Get<ComboBox>("cboDataFormat");
                    object[] listed = new object[format.Items.Count];
                    format.Items.CopyTo(listed, 0);
                    Assert.Equal(new object[] { Var.formatString[0], Var.formatString[2] }, listed);
                    Assert.DoesNotContain(p.Messages, m => m.StartsWith("exception"));
                }
            });
        }

        /// <summary>Closed by a communication error event while a poll runs (the pass and the event pump messages), the window no longer hears the protocol event once the poll has ended.</summary>
        [Fact]
        public void UI_AO_ClosedByACommunicationErrorDuringAPollDropsItsHandlersWhenThePollEnds()
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin(2))
                {
                    p.IO.updateFinished = false;
                    EventCenter.OnIOConfigEvent(p.IO, (int)ErrorLevel.terminal, "Communication", "cancelled");
                    p.Pump(500);
                    p.IO.updateFinished = true;
                    p.Pump(500);
                    System.Delegate handlers = (System.Delegate)typeof(EventCenter).GetField("ProtocolChangedEvent", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).GetValue(null);
                    Assert.DoesNotContain(handlers == null ? new System.Delegate[0] : handlers.GetInvocationList(), d => d.Target == p.Window);
                }
            });
        }

        /// <summary>Switched to Modbus RTU in their configuration, the 7024 at address 2 (firmware A110) and the same read as a
        /// Z2024 (its switches in hardware configuration) list the formats that their window lists when opened under Modbus,
        /// which LoadConfig and the monitor select from: hex and engineering, engineering and hex.</summary>
        [Fact]
        public void UI_AO_ProtocolChangeToModbusListsTheFormatsOfTheOpenedWindow()
        {
            Plugin.Run(() =>
            {
                foreach (string id in new[] { "7024", "Z2024" })
                {
                    using (Plugin p = new Plugin(2, id: id))
                    {
                        p.Get<ComboBox>("cboProtocol", p.Get<ConfigCtrl>("ioConfig")).SelectedIndex = 1;
                        ComboBox format = p.Get<ComboBox>("cboDataFormat");
                        object[] listed = new object[format.Items.Count];
                        format.Items.CopyTo(listed, 0);
                        Assert.Equal(id == "7024" ? new object[] { Var.formatString[2], Var.formatString[0] } : new object[] { Var.formatString[0], Var.formatString[2] }, listed);
                    }
                }
            });
        }

        [Fact]
        public void WDT03_ShowsTheWatchdogAndWritesIt()
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin(0x26))
                {
                    Assert.Equal("frmWDT03", p.Window.GetType().Name);
                    WDTCtrl wdt = p.Get<WDTCtrl>("wdt");
                    TextBox time = p.Get<TextBox>("txtWDTTime", wdt);
                    Assert.Equal("100", time.Text);
                    // A timeout of 200 x 30 ms is sent as ~AA3E00C8 and read back with ~AA2.
                    time.Text = "200";
                    p.Click(p.Get<Button>("btnSetTimer", wdt));
                    short t = 0, en = 0;
                    CmdDebug cmd = new CmdDebug("");
                    Assert.Equal(0, DIOProtocol.GetWDTTimer(p.IO, ref cmd, ref t, ref en));
                    Assert.Equal(200, t);
                    // A count with decimals is not sent: the box shows the module's 200 again and the polls go on.
                    time.Text = "2.5";
                    p.Click(p.Get<Button>("btnSetTimer", wdt));
                    Assert.Equal("200", time.Text);
                    Assert.False(Var.waitFlag);
                    // An output written with #AA00DD reads back with $AA6.
                    p.Click(p.Get<CheckBox[]>("btnDO", p.Get<DOCtrl>("doCtrl"))[1]);
                    uint d = 0;
                    DIOProtocol.ReadDO(p.IO, ref cmd, ref d, new byte[8]);
                    Assert.Equal(2u, d);
                    Assert.Empty(p.Messages);
                }
            });
        }

        [Fact]
        public void WDT03_SavesTheOfflineCommandFile()
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin(0x26))
                {
                    string file = Document.searchResultPath + Utility.ToIOParameter(p.IO) + ".ini";
                    System.IO.File.Delete(file);
                    Utility.objList[0].SaveOffline();
                    string text = System.IO.File.ReadAllText(file);
                    Assert.Contains("[COMMENTS]", text);
                    Assert.Contains("TOTAL=" + p.IO.offlineCmdList.Count.ToString("X"), text);
                    Assert.Empty(p.Messages);
                }
            });
        }
    }
}
