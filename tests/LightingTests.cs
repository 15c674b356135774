using System.Windows.Forms;
using LANNOTRA;
using Xunit;

namespace DCON.Tests
{
    /// <summary>Part 058's windows in UI_LC: the LC-131 (address 27) and the PIR-231 (address 28), the iSN-301 (address 2A), the PIR-234 (address 2D, and 2F on Modbus TCP); part 048's GPS-721 (address 29, UI_GPS).</summary>
    public class LightingTests
    {
        [Fact]
        public void LC131_ShowsTheInputAndSwitchesTheRelay()
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin(0x27))
                {
                    Assert.Equal("frm_LC", p.Window.GetType().Name);
                    p.Update(1);
                    CheckBox[] outputs = p.Get<CheckBox[]>("btnDO", p.Get<DOCtrl>("doCtl"));
                    bool on = outputs[0].Checked;
                    p.Click(outputs[0]);
                    CmdDebug cmd = new CmdDebug("");
                    uint d = 0;
                    DIOProtocol.ReadDO(p.IO, ref cmd, ref d, new byte[32]);
                    Assert.Equal(on ? 0u : 1u, d & 1u);
                    // The DI alarm status (@27DI) shows no alarm: none is enabled.
                    p.Update(1);
                    DIAlarmCtrl alarm = p.Get<DIAlarmCtrl>("diAlm");
                    foreach (Label status in p.Get<Label[]>("lbDIAlmStatus", alarm)) Assert.Equal(p.Get<System.Drawing.Color>("offColor", alarm), status.BackColor);
                    // The alarm panel right of the counters lies clear of the DI state row above them, inside the page.
                    Assert.False(alarm.Bounds.IntersectsWith(p.Get<DICtrl>("di").Bounds));
                    Assert.True(alarm.Parent.ClientRectangle.Contains(alarm.Bounds));
                    Assert.Empty(p.Messages);
                }
            });
        }

        /// <summary>The LC-131 (frm_LC) and the PIR-231 (frmPIR231), closed while a poll runs.</summary>
        [Theory]
        [InlineData(0x27)]
        [InlineData(0x28)]
        public void ClosedDuringAPollShutsDownWhenThePollEnds(short address)
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin(address))
                {
                    IPlugin plugin = Utility.objList.Find(x => x.GetIO() == p.IO);
                    p.IO.updateFinished = false;
                    p.Window.Close();
                    p.Pump(500);
                    Assert.False(plugin.CanShutDown());
                    p.IO.updateFinished = true;
                    p.Pump(500);
                    Assert.True(plugin.CanShutDown());
                }
            });
        }

        /// <summary>Opened modal (as the main window opens a module again once it has shut its window down) and closed, the LC-131 window (frm_LC) stops polling: the module's first update stays undone.</summary>
        [Fact]
        public void LC131_ModalWindowStopsPollingWhenClosed()
        {
            Plugin.Run(() =>
            {
                CIO io;
                using (Plugin p = new Plugin(0x27)) io = p.IO;
                io.doModel = true;
                Timer closer = new Timer();
                closer.Interval = 1000;
                closer.Tick += (s, e) =>
                {
                    foreach (Form f in Application.OpenForms)
                        if (f.GetType().Name == "frm_LC") { closer.Stop(); f.Close(); break; }
                };
                closer.Start();
                Assert.True(Utility.LoadIO(Platform.GetAppPath() + @"\system\ioLib\" + io.module.moduleDLL + ".dll", io, false));
                for (System.DateTime end = System.DateTime.Now.AddSeconds(3); System.DateTime.Now < end; System.Threading.Thread.Sleep(20)) Application.DoEvents();
                Assert.False(io.hasFinishFirstUpdate);
                Utility.objList.Clear();
            });
        }

        [Fact]
        public void PIR231_ShowsTheTemperatureAndWritesTheOnDelay()
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin(0x28))
                {
                    Assert.Equal("frmPIR231", p.Window.GetType().Name);
                    p.Update(1);
                    Assert.Equal("024.50", p.Get<TextBox>("txtAITempC").Text);
                    Assert.Equal("5", p.Get<TextBox>("txtOnDelay").Text);
                    // Applied with the delay box empty, the settings are not written, and the monitor goes on.
                    p.Get<TextBox>("txtOnDelay").Text = "";
                    p.Click(p.Get<Button>("btnPIROutput"));
                    Assert.False(Var.waitFlag);
                    p.Messages.Clear();
                    p.Get<TextBox>("txtOnDelay").Text = "7";
                    p.Click(p.Get<Button>("btnPIROutput"));
                    CmdDebug cmd = new CmdDebug("");
                    short v = 0;
                    Assert.Equal(0, DIOProtocol.GetONDelayTime(p.IO, ref cmd, ref v));
                    Assert.Equal(7, v);
                    Assert.Empty(p.Messages);
                }
            });
        }

        [Fact]
        public void PIR234_ShowsTheReadingsAndWritesTheEnabledSensors()
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin(0x2D))
                {
                    Assert.Equal("frmPIR234", p.Window.GetType().Name);
                    p.Update(1);
                    Assert.Equal("024.50", p.Get<TextBox>("txtAITempC").Text);
                    Assert.Equal("055.20", p.Get<TextBox>("txtAIHumid").Text);
                    Assert.Equal("ON", p.Get<Label>("lbPIRStatus").Text);
                    Assert.Equal("PIR 1 Enabled", p.Get<Label[]>("lbBit")[0].Text);
                    CheckBox pir2 = p.Get<CheckBox>("ckPIR2");
                    Assert.True(pir2.Checked);
                    p.Click(pir2);
                    CmdDebug cmd = new CmdDebug("");
                    short enabled = 0;
                    Assert.Equal(0, AIProtocol.GetPIR_SensorEnabled(p.IO, ref cmd, ref enabled));
                    Assert.Equal(0x0B, enabled);
                    Assert.False(pir2.Checked);
                    // Relay 0 on at the module, relay 1 clicked (DCON writes both relays at once): both are on.
                    Assert.Equal(0, AIProtocol.SetAI_DOOutput(p.IO, ref cmd, -1, 1));
                    p.Update(1);
                    p.Click(p.Get<CheckBox>("ckPirRelay1"));
                    short alarm = 0, relays = 0, pirs = 0;
                    Assert.Equal(0, AIProtocol.GetSimpleAI_AlarmStatus_DIO(p.IO, ref cmd, ref alarm, ref relays, ref pirs));
                    Assert.Equal(3, relays);
                    AIProtocol.SetAI_DOOutput(p.IO, ref cmd, -1, 0);
                    Assert.Empty(p.Messages);
                }
            });
        }

        /// <summary>The PIR-234 on Modbus TCP (address 2F): Set writes the Wi-Fi page of its Configuration tab.</summary>
        [Fact]
        public void PIR234_OverModbusTcpWritesTheWiFiSettings()
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin("PIR234", 0x2F, 10007))
                {
                    int shown = p.Messages.Count;
                    p.Get<TextBox>("txtSSID", p.Get<wifiConfig>("wifi")).Text = "hall-2";
                    p.Click(p.Get<Button>("btnSetting"));
                    Assert.Equal(shown, p.Messages.Count);
                    wifiConfig again = new wifiConfig(p.IO, false);
                    again.LoadConfig();
                    Assert.Equal("hall-2", p.Get<TextBox>("txtSSID", again).Text);
                }
            });
        }

        /// <summary>The PIR-234 offline, where the module has no offline command list: the reads of its
        /// power-on delay, PIR output on time and inactive time find no reply and throw no exception; the
        /// power-on delay read and the PIR setting writes report a bad reply (12).</summary>
        [Fact]
        public void PIR234_OfflineWithoutAStoredListReadsNoReply()
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin(0x2D))
                {
                    p.IO.isOffline = true;
                    CmdDebug cmd = new CmdDebug("");
                    short v = 0;
                    Assert.Equal(12, DIOProtocol.GetONDelayTime(p.IO, ref cmd, ref v));
                    DIOProtocol.GetPIR_ONDelayTime(p.IO, ref cmd, ref v);
                    DIOProtocol.GetPIR_InactiveOutputTime(p.IO, ref cmd, ref v);
                    Assert.Equal(0, v);
                    Assert.Equal(12, DIOProtocol.SetPIR_ONDelayTime(p.IO, ref cmd, 5));
                    Assert.Equal(12, DIOProtocol.Set_PIR_Sensitivity(p.IO, ref cmd, 5));
                    Assert.Equal(12, DIOProtocol.SetPIR_Luminance(p.IO, ref cmd, 5));
                    Assert.Equal(12, DIOProtocol.SetPIR_InactiveOutputTime(p.IO, ref cmd, 5));
                    Assert.Empty(p.Messages);
                }
            });
        }

        /// <summary>The PIR-231 answers the read of the inactive output time with '>', not the '!' of a
        /// good reply: the read reports a bad reply (12), not success, and leaves the value as it was.</summary>
        [Fact]
        public void PIR231_AReplyNotStartingWithBangIsABadReply()
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin(0x28))
                {
                    CmdDebug cmd = new CmdDebug("");
                    short v = 3;
                    Assert.Equal(12, DIOProtocol.GetPIR_InactiveOutputTime(p.IO, ref cmd, ref v));
                    Assert.Equal(3, v);
                }
            });
        }

        /// <summary>The PIR-231's inputs are read with @28DI, whose reply is "!28", the alarm status, the
        /// relay byte and the input byte: the read succeeds and takes the input (off), not the relay (on).</summary>
        [Fact]
        public void PIR231_ReadsTheInputFromTheDIReply()
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin(0x28))
                {
                    CmdDebug cmd = new CmdDebug("");
                    Assert.Equal(0, AIProtocol.SetAI_DOOutput(p.IO, ref cmd, -1, 1));
                    uint di = 5;
                    byte[] bits = { 1 };
                    Assert.Equal(0, DIOProtocol.ReadDI(p.IO, ref cmd, ref di, bits));
                    Assert.Equal("@28DI", cmd.cmd);
                    Assert.Equal(0u, di);
                    Assert.Equal(0, bits[0]);
                    AIProtocol.SetAI_DOOutput(p.IO, ref cmd, -1, 0);
                }
            });
        }

        [Fact]
        public void iSN301_ShowsTheDistanceAndWritesThePeriod()
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin(0x2A))
                {
                    Assert.Equal("frmiSN301", p.Window.GetType().Name);
                    p.Update(1);
                    Assert.Equal("1234", p.Get<TextBox>("txtLeakage0").Text);
                    Assert.Equal("100", p.Get<TextBox>("txtPeriod").Text);
                    p.Get<TextBox>("txtPeriod").Text = "200";
                    p.Click(p.Get<Button>("btnSetMeasureMent"));
                    CmdDebug cmd = new CmdDebug("");
                    ushort period = 0;
                    Assert.Equal(0, DIOProtocol.GetMeasurePeriod(p.IO, ref cmd, ref period));
                    Assert.Equal(200, period);
                    Assert.Empty(p.Messages);
                }
            });
        }

        /// <summary>The iSN-301's alarm set with the buzzer time box empty, and the distance offset stepped with
        /// its box empty, leave Var.waitFlag clear, so the refresh timer polls again.</summary>
        [Fact]
        public void iSN301_EmptyBuzzerTimeOrOffsetLeavesPollingOn()
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin(0x2A))
                {
                    p.Get<ComboBox>("cboBuzzerMode").SelectedIndex = 0;
                    p.Get<TextBox>("txtBuzzerTime").Text = "";
                    p.Click(p.Get<Button>("btnSetAlarm"));
                    Assert.False(Var.waitFlag);
                    p.Get<TextBox>("txtDistanceOffset").Text = "";
                    p.Click(p.Get<Button>("btnDistanceUp"));
                    Assert.False(Var.waitFlag);
                    Assert.Empty(p.Messages);
                }
            });
        }

        /// <summary>The iSN-301's window opened offline: its settings come from the offline command list
        /// (the distance offset from its "40DRO+10000." entry), with no exception.</summary>
        [Fact]
        public void iSN301_OpensOfflineWithTheStoredSettings()
        {
            Plugin.Run(() =>
            {
                string errors = string.Empty;
                System.Threading.ThreadExceptionEventHandler onError = (s, e) => errors += e.Exception.Message;
                Application.ThreadException += onError;
                using (Plugin p = new Plugin(0x2A, offline: true))
                {
                    Application.ThreadException -= onError;
                    Assert.Equal("frmiSN301", p.Window.GetType().Name);
                    Assert.Equal("", errors);
                    Assert.Equal("10000.", p.Get<TextBox>("txtDistanceOffset").Text);
                    Assert.Empty(p.Messages);
                }
            });
        }

        /// <summary>Closed by a terminal config event while a poll runs, the iSN-301's window (frmiSN301) no longer hears the protocol event once the poll has ended.</summary>
        [Fact]
        public void iSN301_ClosedByATerminalEventDuringAPollDropsItsHandlersWhenThePollEnds()
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin(0x2A))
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

        [Fact]
        public void GPS721_ShowsThePositionAndWritesTheMode()
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin(0x29))
                {
                    Assert.Equal("frmGPS", p.Window.GetType().Name);
                    p.Update(1);
                    Assert.Equal("083015.000", p.Get<TextBox>("txtUTC").Text);
                    Assert.Equal("131226", p.Get<TextBox>("txtDate").Text);
                    p.Get<RadioButton>("rdoGPS").Checked = true;
                    p.Click(p.Get<Button>("btnSetMode"));
                    CmdDebug cmd = new CmdDebug("");
                    short mode = 0;
                    Assert.Equal(0, Protocol.Get_GPS_Mode(p.IO, ref cmd, ref mode));
                    Assert.Equal(1, mode);
                    Assert.Equal(new[] { "Change Transmission Mode OK: Transmission Mode has changed to GPS Mode" }, p.Messages.ConvertAll(m => m.Split('\n')[0]));
                    // The RS-232 and RS-485 mode, read back after the write, stays selected.
                    p.Get<RadioButton>("rdo485").Checked = true;
                    p.Click(p.Get<Button>("btnSetMode"));
                    Assert.Equal(0, Protocol.Get_GPS_Mode(p.IO, ref cmd, ref mode));
                    Assert.Equal(2, mode);
                    Assert.True(p.Get<RadioButton>("rdo485").Checked);
                }
            });
        }
    }
}
