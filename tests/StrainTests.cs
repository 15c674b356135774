using System.Windows.Forms;
using LANNOTRA;
using Xunit;

namespace DCON.Tests
{
    /// <summary>Part 020's window frmStrain_Gauge for the 7016 at address 0x32.</summary>
    public class StrainTests
    {
        [Fact]
        public void StrainGauge_ShowsTheChannelsAndWritesTheDataFormat()
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin(0x32))
                {
                    Assert.Equal("frmStrain_Gauge", p.Window.GetType().Name);
                    p.Update(1);
                    p.Pump(500);
                    Label[] values = p.Get<Label[]>("lbAI", p.Get<AICtrl>("ai"));
                    Assert.Equal("+001.234", values[0].Text);
                    ComboBox format = p.Get<ComboBox>("cboDataFormat");
                    format.SelectedIndex = 2;
                    p.Click(p.Get<Button>("btnSetting"));
                    CmdDebug cmd = new CmdDebug("");
                    byte tt = 0, cc = 0, ff = 0;
                    Assert.Equal(0, Protocol.GetModuleConfig(p.IO, ref cmd, ref tt, ref cc, ref ff));
                    Assert.Equal(2, ff & 3);
                    Assert.Empty(p.Messages);
                }
            });
        }

        [Fact]
        public void StrainGauge_LinearMappingPageWritesTheMap()
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin(0x32))
                {
                    p.Update(1);
                    UserControl lin = p.Get<UserControl>("linCtrl");
                    TextBox[,] map = p.Get<TextBox[,]>("txtMap", lin);
                    Assert.Equal("-10", map[0, 0].Text);
                    map[0, 0].Text = "0";
                    map[0, 1].Text = "20";
                    map[0, 2].Text = "0";
                    map[0, 3].Text = "1000";
                    p.Get<CheckBox>("chkEnable", lin).Checked = true;
                    p.Get<TextBox>("txtHiLimit", lin).Text = "900";
                    p.Click(p.Get<Button>("btnSet", lin));
                    CmdDebug cmd = new CmdDebug("");
                    float sLow = 0, sHigh = 0, tLow = 0, tHigh = 0, limit = 0;
                    short mode = 0;
                    Assert.Equal(0, AIProtocol.GetLinearMapConfig(p.IO, ref cmd, 0, ref sLow, ref sHigh, ref tLow, ref tHigh));
                    Assert.Equal(new[] { 0f, 20f, 0f, 1000f }, new[] { sLow, sHigh, tLow, tHigh });
                    Assert.Equal(0, AIProtocol.GetLinearModeStatus(p.IO, ref cmd, ref mode));
                    Assert.Equal(1, mode);
                    Assert.Equal(0, AIProtocol.GetSimpleAI_AlarmLimit(p.IO, ref cmd, -1, 1, ref limit));
                    Assert.Equal(900f, limit);
                    Assert.Empty(p.Messages);
                }
            });
        }

        /// <summary>Targets of five integer digits (10000 up to 19998) go out in seven characters each, so the module takes the target pair.</summary>
        [Fact]
        public void StrainGauge_LinearMappingPageWritesFiveDigitTargets()
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin(0x32))
                {
                    p.Update(1);
                    UserControl lin = p.Get<UserControl>("linCtrl");
                    TextBox[,] map = p.Get<TextBox[,]>("txtMap", lin);
                    map[0, 2].Text = "-12345";
                    map[0, 3].Text = "19998";
                    p.Click(p.Get<Button>("btnSet", lin));
                    CmdDebug cmd = new CmdDebug("");
                    float sLow = 0, sHigh = 0, tLow = 0, tHigh = 0;
                    Assert.Equal(0, AIProtocol.GetLinearMapConfig(p.IO, ref cmd, 0, ref sLow, ref sHigh, ref tLow, ref tHigh));
                    Assert.Equal(new[] { -12345f, 19998f }, new[] { tLow, tHigh });
                    Assert.Empty(p.Messages);
                }
            });
        }

        /// <summary>
        /// The 7016 over Modbus RTU (0x34): the module-wide alarm limits set on the Alarm page (Momentary) read back into
        /// their boxes, and the alarm's enable coil (105h) stays on; a negative source low set on the Linear Mapping page reads back.
        /// </summary>
        [Fact]
        public void StrainGauge_OverModbusShowsTheAlarmLimitsItWrote()
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin(0x34, rtu: true))
                {
                    UserControl alarm = p.Get<UserControl>("aiAlm");
                    TextBox hi = p.Get<TextBox[]>("txtHLimit", alarm)[0], lo = p.Get<TextBox[]>("txtLLimit", alarm)[0];
                    hi.Text = "30";
                    lo.Text = "-20";
                    p.Get<ComboBox[]>("cboAlarmMode", alarm)[0].SelectedIndex = 1;
                    p.Click(p.Get<Button>("btnSetAlarm", alarm));
                    Assert.Equal("30", hi.Text);
                    Assert.Equal("-20", lo.Text);
                    CmdDebug cmd = new CmdDebug("");
                    byte[] enable = new byte[1];
                    Assert.Equal(0, ModFun.modReadCoils(p.IO, ref cmd, 1, 0x105, 1, 1, enable));
                    Assert.Equal(1, enable[0]);
                    UserControl lin = p.Get<UserControl>("linCtrl");
                    p.Get<TextBox[,]>("txtMap", lin)[0, 0].Text = "-10";
                    p.Click(p.Get<Button>("btnSet", lin));
                    Assert.Equal("-10", p.Get<TextBox[,]>("txtMap", lin)[0, 0].Text);
                    Assert.Empty(p.Messages);
                }
            });
        }

        /// <summary>Over Modbus RTU (0x34), a channel alarm whose mode write the module refuses (coil 159h) is reported as failed, though the later writes succeed.</summary>
        [Fact]
        public void StrainGauge_OverModbusReportsARefusedAlarmModeWrite()
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin(0x34, rtu: true))
                {
                    CmdDebug cmd = new CmdDebug("");
                    Assert.NotEqual(0, AIProtocol.SetMultiAI_ChAlarmSetting_HiLo(p.IO, ref cmd, 0, 0, 1, "M", 0, 1));
                }
            });
        }

        /// <summary>With no alarm mode chosen (as when the mode could not be read), Set Alarm writes the limits typed and leaves the mode.</summary>
        [Fact]
        public void StrainGauge_SetAlarmWithNoModeChosenWritesTheLimits()
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin(0x32))
                {
                    UserControl alarm = p.Get<UserControl>("aiAlm");
                    p.Get<ComboBox[]>("cboAlarmMode", alarm)[0].SelectedIndex = -1;
                    p.Get<TextBox[]>("txtHLimit", alarm)[0].Text = "30";
                    p.Click(p.Get<Button>("btnSetAlarm", alarm));
                    CmdDebug cmd = new CmdDebug("");
                    float limit = 0;
                    Assert.Equal(0, AIProtocol.GetSimpleAI_AlarmLimit(p.IO, ref cmd, -1, 1, ref limit));
                    Assert.Equal(30f, limit);
                    Assert.Empty(p.Messages);
                }
            });
        }

        /// <summary>In single-channel mode on channel 0, a click on the channel 1 radio selects channel 1 on the module, keeps it checked
        /// and sends no selection of channel 0 (the radio it unchecks) before it; the commands are read from the trace (Platform.Append).</summary>
        [Fact]
        public void StrainGauge_ChannelRadioSelectsTheChannelClicked()
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin(0x32))
                {
                    AICtrl ai = p.Get<AICtrl>("ai");
                    p.Get<ComboBox>("cboSampleRate", ai).SelectedIndex = 0;
                    p.Pump(300);
                    RadioButton[] radios = p.Get<RadioButton[]>("rdoCh", ai);
                    Assert.True(radios[0].Checked);
                    System.IO.TextWriter console = System.Console.Out;
                    System.IO.StringWriter trace = new System.IO.StringWriter();
                    System.Console.SetOut(trace);
                    try { p.Click(radios[1]); }
                    finally { System.Console.SetOut(console); }
                    CmdDebug cmd = new CmdDebug("");
                    short ch = -1;
                    Assert.Equal(0, AIProtocol.Get7016ChannelSelect(p.IO, ref cmd, ref ch));
                    // Both channels again, as the other tests read them.
                    Assert.Equal(0, AIProtocol.Set7016DualChannel(p.IO, ref cmd));
                    Assert.Equal(1, ch);
                    Assert.Contains("Cmd =$3231", trace.ToString());
                    Assert.DoesNotContain("Cmd =$3230", trace.ToString());
                    Assert.True(radios[1].Checked);
                    Assert.Empty(p.Messages);
                }
            });
        }

        /// <summary>Closed while a poll runs (e.g. from the Application.DoEvents of its event handler), the window (here the 7016D's) can be shut down once the poll has ended.</summary>
        [Fact]
        public void StrainGauge_ClosedDuringAPollShutsDownWhenThePollEnds()
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin(0x17))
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
    }
}
