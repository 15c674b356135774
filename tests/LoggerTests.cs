using System.Reflection;
using System.Windows.Forms;
using LANNOTRA;
using Xunit;

namespace DCON.Tests
{
    /// <summary>
    /// Part 022's data logger and controller windows (UI_DL103x.dll) for the stand-in's modules:
    /// DL-1038 at 0x56, DL-1020 at 0x57, DL-110 at 0x58, DLW-1023 at 0x59, CL-204 at 0x5A, CL-212 at 0x5B,
    /// DLW-1120 at 0x5C, DLW-1100 at 0x5D, DL-302 at 0x5E, DL-1050 at 0x5F, DLW-1243 at 0x2C, CL-229 at 0x2E.
    /// </summary>
    public class LoggerTests
    {
        /// <summary>
        /// The windows start their monitor when first activated, which the main window (it answers
        /// the activation event) and a window manager bring about; then the main window's timer
        /// calls each plug-in's Update.
        /// </summary>
        static void Monitor(Plugin p)
        {
            EventCenter.doActivateUIEvent += io => { };
            typeof(Form).GetMethod("OnActivated", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(p.Window, new object[] { System.EventArgs.Empty });
            foreach (IPlugin plugin in Utility.objList) plugin.Update();
            p.Pump(300);
        }

        static void WriteTemperatureAlarm(Plugin p, string high)
        {
            p.Get<ComboBox>("cboModeTempC").SelectedIndex = 1;
            p.Get<TextBox>("txtHLimitTempC").Text = high;
            p.Click(p.Get<Button>("btnSetAlarm"));
        }

        static float HighLimit(Plugin p, short ch)
        {
            CmdDebug cmd = new CmdDebug("");
            float limit = 0;
            Assert.Equal(0, AIProtocol.GetSensorAlarmLimit(p.IO, ref cmd, ch, 1, ref limit, SensorType.Temperature));
            return limit;
        }

        /// <summary>The buzzer time the module holds (above 250: continuously).</summary>
        static short Buzzer(Plugin p)
        {
            CmdDebug cmd = new CmdDebug("");
            short buzzer = 0;
            Assert.Equal(0, AIProtocol.GetDL30xBuzzer(p.IO, ref cmd, ref buzzer));
            return buzzer;
        }

        [Fact]
        public void DL103x_ShowsTheReadingsAndWritesAnAlarmLimit()
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin(0x56))
                {
                    Assert.Equal("frmDL103x", p.Window.GetType().Name);
                    Monitor(p);
                    Assert.Equal("025.30", p.Get<TextBox>("txtAITempC").Text);
                    Assert.Equal("061.20", p.Get<TextBox>("txtAIHumid").Text);
                    Assert.Equal("650", p.Get<TextBox>("txtAICO2").Text);
                    WriteTemperatureAlarm(p, "30.5");
                    Assert.Equal(30.5f, HighLimit(p, 5));
                    Assert.Equal("030.50", p.Get<TextBox>("txtHLimitTempC").Text);
                    Assert.Equal(1, p.Get<ComboBox>("cboModeTempC").SelectedIndex);
                    // The buzzer time read back into the Alarm tab (5 s) is sent again, not "continuously" (251).
                    CmdDebug cmd = new CmdDebug("");
                    short buzzer = 0;
                    Assert.Equal(0, AIProtocol.GetDL30xBuzzer(p.IO, ref cmd, ref buzzer));
                    Assert.Equal(5, buzzer);
                    // An offset step with the box cleared sends nothing and lets the monitor poll again.
                    p.Get<TextBox>("txtTVOCOffset").Text = "";
                    p.Click(p.Get<Button>("btn_TVOC_up_offset"));
                    Assert.False(Var.waitFlag);
                    Assert.Empty(p.Messages);
                }
            });
        }

        [Fact]
        public void DL102x_ShowsTheReadingsAndWritesAnAlarmLimit()
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin(0x57))
                {
                    Assert.Equal("frm102x", p.Window.GetType().Name);
                    Monitor(p);
                    Assert.Equal("024.10", p.Get<TextBox>("txtAITempC").Text);
                    Assert.Equal("055.50", p.Get<TextBox>("txtAIHumid").Text);
                    WriteTemperatureAlarm(p, "28");
                    Assert.Equal(28f, HighLimit(p, 2));
                    Assert.Equal("028.00", p.Get<TextBox>("txtHLimitTempC").Text);
                    // The buzzer time read back (5 s) is sent again, not "continuously" (251).
                    CmdDebug cmd = new CmdDebug("");
                    short buzzer = 0;
                    Assert.Equal(0, AIProtocol.GetDL30xBuzzer(p.IO, ref cmd, ref buzzer));
                    Assert.Equal(5, buzzer);
                    // A channel's alarm mode read back keeps the offline list's hex channel (CH10: "CA").
                    int idx = -1;
                    Assert.Equal(0, AIProtocol.GetAI_ChAlarmMode(p.IO, ref cmd, 10, ref buzzer));
                    Assert.EndsWith("CA21F", p.IO.GetCmd("CH10_ALARM_MODE", ref idx));
                    Assert.Empty(p.Messages);
                }
            });
        }

        /// <summary>frm102x (DL-1020), frmCL212 (CL-212) and frmCL229 (CL-229) read a continuous buzzer back into the Alarm tab's cboBuzzerMode.</summary>
        [Theory]
        [InlineData(0x57)]
        [InlineData(0x5B)]
        [InlineData(0x2E)]
        public void Loggers_ShowAContinuousBuzzerAfterReopening(int address)
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin((short)address))
                {
                    p.Get<ComboBox>("cboBuzzerMode").SelectedIndex = 1;
                    p.Click(p.Get<Button>("btnSetAlarm"));
                }
                using (Plugin p = new Plugin((short)address))
                {
                    Assert.Equal("Continuously", p.Get<ComboBox>("cboBuzzerMode").Text);
                    // Back to the 5 s the other tests read.
                    p.Get<ComboBox>("cboBuzzerMode").SelectedIndex = 0;
                    p.Get<TextBox>("txtBuzzerTime").Text = "5";
                    p.Click(p.Get<Button>("btnSetAlarm"));
                    Assert.Empty(p.Messages);
                }
            });
        }

        /// <summary>The DL10 at 0x09 (Modbus RTU only) in the DL-110 window: humidity, temperature and dew point under their labels.</summary>
        [Fact]
        public void DL110_ShowsTheReadingsOfTheDL10()
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin(0x09, rtu: true))
                {
                    Assert.Equal("frmDL110", p.Window.GetType().Name);
                    Monitor(p);
                    Assert.DoesNotContain("Exception", p.Get<StatusBar>("statusBar").Text);
                    Assert.Equal("061.20", p.Get<TextBox>("txtAIHumid").Text);
                    Assert.Equal("025.30", p.Get<TextBox>("txtAITempC").Text);
                    Assert.Equal("017.30", p.Get<TextBox>("txtAIDewC").Text);
                    Assert.Empty(p.Messages);
                }
            });
        }

        /// <summary>The DL10 over Modbus RTU keeps its limits and offsets in 0.01 units: a limit with a fraction is read back whole.</summary>
        [Fact]
        public void DL110_ShowsTheFractionalAlarmLimitOfTheDL10()
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin(0x09, rtu: true))
                {
                    p.Get<ComboBox>("cboTempC").SelectedIndex = 1;
                    p.Get<TextBox>("txtHLimitTempC").Text = "30.5";
                    p.Click(p.Get<Button>("btnSetAlarm"));
                    Assert.Equal("030.50", p.Get<TextBox>("txtHLimitTempC").Text);
                    // So is the humidity offset: 1.20 stepped down by 0.1 is written and read back as 1.10.
                    p.Get<RadioButton>("rdo01th").Checked = true;
                    p.Get<TextBox>("txtHumidityOffset").Text = "001.20";
                    p.Click(p.Get<Button>("btnHumidityDown"));
                    Assert.Equal("001.10", p.Get<TextBox>("txtHumidityOffset").Text);
                    Assert.Empty(p.Messages);
                }
            });
        }

        /// <summary>Where the locale writes a decimal comma, the DLW-1120's altitude (35.5 m) is shown as the module sends it.</summary>
        [Fact]
        public void DLW112x_ShowsTheAltitudeWhereTheLocaleWritesADecimalComma()
        {
            Plugin.Run(() =>
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
                using (Plugin p = new Plugin(0x5C))
                {
                    Monitor(p);
                    Assert.Equal("0035.5", p.Get<TextBox>("txtAIAltitude").Text);
                }
            });
        }

        /// <summary>The DL-1038 has no NH3 channel: its Alarm page shows no NH3 row.</summary>
        [Fact]
        public void DL103x_ShowsNoNH3AlarmRow()
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin(0x56))
                {
                    TabPage alarm = p.Get<TabPage>("tbAlarm");
                    p.Get<TabControl>("tabAI").SelectedTab = alarm;
                    p.Pump(300);
                    foreach (Control c in alarm.Controls)
                        Assert.False(c.Visible && c.Name.Contains("NH3"), c.Name + " is shown");
                    Assert.Empty(p.Messages);
                }
            });
        }

        [Fact]
        public void DL110_ShowsTheReadingsAndWritesATemperatureOffset()
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin(0x58))
                {
                    Assert.Equal("frmDL110", p.Window.GetType().Name);
                    Monitor(p);
                    Assert.Equal("023.40", p.Get<TextBox>("txtAITempC").Text);
                    Assert.Equal("052.50", p.Get<TextBox>("txtAIHumid").Text);
                    Assert.Equal("320", p.Get<TextBox>("txtAIAmbient").Text);
                    p.Click(p.Get<Button>("btnTemperatureUp"));
                    CmdDebug cmd = new CmdDebug("");
                    double offset = 0;
                    Assert.Equal(0, AIProtocol.GetSensorOffset(p.IO, ref cmd, ref offset, SensorType.Temperature));
                    Assert.True(offset > 0);
                    Assert.Equal(offset, double.Parse(p.Get<TextBox>("txtTemperatureOffset").Text), 2);
                    Assert.Empty(p.Messages);
                }
            });
        }

        /// <summary>An iSN-201 (an ID with neither CL nor DL; the DL-110 at 0x58 stands in) in the DL-110 window: its switches are read, then its readings shown.</summary>
        [Fact]
        public void DL110_ShowsTheReadingsOfAniSN201()
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin(0x58, id: "iSN201"))
                {
                    Monitor(p);
                    Assert.DoesNotContain("Exception", p.Get<StatusBar>("statusBar").Text);
                    Assert.Equal("023.40", p.Get<TextBox>("txtAITempC").Text);
                    Assert.Empty(p.Messages);
                }
            });
        }

        /// <summary>A CL ID (a CL-201 with Wi-Fi; the DL10 at 0x09 stands in) in the DL-110 window on Modbus TCP, which has no hardware-configuration page: its readings are shown.</summary>
        [Fact]
        public void DL110_ShowsTheReadingsOfACLModelOnModbusTCP()
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin("DL10", 0x09, 10007, "CL201WF"))
                {
                    Monitor(p);
                    Assert.DoesNotContain("Exception", p.Get<StatusBar>("statusBar").Text);
                    Assert.Equal("025.30", p.Get<TextBox>("txtAITempC").Text);
                    Assert.Empty(p.Messages);
                }
            });
        }

        [Fact]
        public void DLW102x_ShowsTheReadingsAndWritesAnAlarmLimit()
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin(0x59))
                {
                    Assert.Equal("frmDLW102x", p.Window.GetType().Name);
                    Monitor(p);
                    Assert.Equal("022.80", p.Get<TextBox>("txtAITempC").Text);
                    Assert.Equal("048.50", p.Get<TextBox>("txtAIHumid").Text);
                    Assert.Equal("1013.2", p.Get<TextBox>("txtAIATM").Text);
                    Assert.Equal("1013.25", p.Get<TextBox>("txtSeaLevelPressure").Text);
                    WriteTemperatureAlarm(p, "27.5");
                    Assert.Equal(27.5f, HighLimit(p, 7));
                    // A CO2 offset step lets the monitor poll again.
                    p.Click(p.Get<Button>("btnCO2Up"));
                    Assert.False(Var.waitFlag);
                    Assert.Empty(p.Messages);
                }
            });
        }

        /// <summary>The light alarm limits are shown as whole lux (Double2Str's six digits), so a window
        /// opened later shows the limit written and its Set Alarm keeps it.</summary>
        [Fact]
        public void DLW102x_ShowsTheLightAlarmLimitItWrote()
        {
            Plugin.Run(() =>
            {
                for (int open = 0; open < 2; open++)
                {
                    using (Plugin p = new Plugin(0x59))
                    {
                        Monitor(p);
                        TextBox high = p.Get<TextBox>("txtHLimitLux");
                        if (open == 0) high.Text = "1500";
                        else Assert.Equal("001500", high.Text);
                        p.Click(p.Get<Button>("btnSetAlarm"));
                        CmdDebug cmd = new CmdDebug("");
                        float limit = 0;
                        Assert.Equal(0, AIProtocol.GetSensorAlarmLimit(p.IO, ref cmd, 19, 1, ref limit, SensorType.Lux));
                        Assert.Equal(1500f, limit);
                        Assert.Empty(p.Messages);
                    }
                }
            });
        }

        [Fact]
        public void DLW112x_ShowsTheReadingsAndWritesAnAlarmLimit()
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin(0x5C))
                {
                    Assert.Equal("frmDLW112x", p.Window.GetType().Name);
                    Monitor(p);
                    Assert.Equal("022.80", p.Get<TextBox>("txtAITempC").Text);
                    Assert.Equal("2.5", p.Get<TextBox>("txtAIRain").Text);
                    Assert.Equal("450", p.Get<TextBox>("txtAIAmbient").Text);
                    WriteTemperatureAlarm(p, "27.5");
                    Assert.Equal(27.5f, HighLimit(p, 7));
                    // An altitude offset step lets the monitor poll again.
                    p.Click(p.Get<Button>("btnAlti_UP"));
                    Assert.False(Var.waitFlag);
                    Assert.Empty(p.Messages);
                }
            });
        }

        [Fact]
        public void DLW11xx_ShowsTheReadingsAndWritesAnAlarmLimit()
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin(0x5D))
                {
                    Assert.Equal("frmDLW11xx", p.Window.GetType().Name);
                    Monitor(p);
                    Assert.Equal("024.60", p.Get<TextBox>("txtAITempC").Text);
                    Assert.Equal("7.5", p.Get<TextBox>("txtAIAccuRain").Text);
                    Assert.Equal("380", p.Get<TextBox>("txtAIAmbient").Text);
                    WriteTemperatureAlarm(p, "28.5");
                    Assert.Equal(28.5f, HighLimit(p, 6));
                    Assert.Empty(p.Messages);
                }
            });
        }

        [Fact]
        public void DL302_ShowsTheReadingsAndWritesAnAlarmLimit()
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin(0x5E))
                {
                    Assert.Equal("frmDL302", p.Window.GetType().Name);
                    Monitor(p);
                    Assert.Equal("650", p.Get<TextBox[]>("txtAI")[0].Text);
                    Assert.Equal("024.10", p.Get<TextBox>("txtAITempC").Text);
                    WriteTemperatureAlarm(p, "29.5");
                    Assert.Equal(29.5f, HighLimit(p, 3));
                    Assert.Equal(1, p.Get<ComboBox>("cboModeTempC").SelectedIndex);
                    Assert.Empty(p.Messages);
                }
            });
        }

        [Fact]
        public void DL1050_ShowsTheReadingsAndWritesAnAlarmLimit()
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin(0x5F))
                {
                    Assert.Equal("frm1050", p.Window.GetType().Name);
                    Monitor(p);
                    Assert.Equal("020.90", p.Get<TextBox[]>("txtAI")[0].Text);
                    Assert.Equal("023.50", p.Get<TextBox>("txtAITempC").Text);
                    WriteTemperatureAlarm(p, "26.5");
                    Assert.Equal(26.5f, HighLimit(p, 2));
                    Assert.Empty(p.Messages);
                }
            });
        }

        [Fact]
        public void CL204_ShowsTheReadingsAndWritesAnAlarmLimit()
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin(0x5A))
                {
                    Assert.Equal("frmCL204", p.Window.GetType().Name);
                    Monitor(p);
                    Assert.Equal("026.20", p.Get<TextBox>("txtAITempC").Text);
                    Assert.Equal("045.50", p.Get<TextBox>("txtAIHumid").Text);
                    Assert.Equal("150", p.Get<TextBox>("txtAITVOC").Text);
                    WriteTemperatureAlarm(p, "31");
                    Assert.Equal(31f, HighLimit(p, 3));
                    Assert.Empty(p.Messages);
                }
            });
        }

        /// <summary>A CL-204 and a DL-110 with a Wi-Fi ID on Modbus TCP (0x4D and 0x4C at the stand-in's TCP port 10007):
        /// the module setting button writes the Wi-Fi page.</summary>
        [Fact]
        public void CL204AndDL110_WriteTheWiFiPageOnModbusTCP()
        {
            Plugin.Run(() =>
            {
                WriteWiFi("CL204", 0x4D, "CL204-WF");
                WriteWiFi("DL110", 0x4C, "DL110-WF");
            });
        }

        static void WriteWiFi(string module, short address, string id)
        {
            using (Plugin p = new Plugin(module, address, 10007, id))
            {
                p.Get<TextBox>("txtSSID", p.Get<wifiConfig>("wifiCtrl")).Text = "plant-7";
                p.Click(p.Get<Button>("btnSetting"));
                CmdDebug cmd = new CmdDebug("");
                string ssid = "";
                Assert.Equal(0, WiFiProtocol.GetWifi_SSID(p.IO, ref cmd, ref ssid));
                Assert.Equal("plant-7", ssid.TrimEnd('\0'));
                Assert.Empty(p.Messages);
            }
        }

        [Fact]
        public void CL212_ShowsTheReadingsAndWritesAnAlarmLimit()
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin(0x5B))
                {
                    Assert.Equal("frmCL212", p.Window.GetType().Name);
                    Monitor(p);
                    Assert.Equal("021.50", p.Get<TextBox>("txtAITempC").Text);
                    Assert.Equal("050.50", p.Get<TextBox>("txtAIHumid").Text);
                    Assert.Equal("800", p.Get<TextBox>("txtAICO2").Text);
                    WriteTemperatureAlarm(p, "26.5");
                    Assert.Equal(26.5f, HighLimit(p, 3));
                    Assert.Equal(5, Buzzer(p));
                    Assert.Empty(p.Messages);
                }
            });
        }

        /// <summary>A CL-212 on Modbus TCP (the CL-204 at 0x4D stands in), whose table has no latch clear: clearing the high latches
        /// of every channel (channel -1) writes the high latch coil of each of its 7 channels (130h + channel), not coil 12Fh.</summary>
        [Fact]
        public void CL212_OverModbusClearsTheHighLatchOfEveryChannel()
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin("CL212", 0x4D, 10007))
                {
                    CmdDebug cmd = new CmdDebug("");
                    Assert.Equal(0, AIProtocol.ClearAI_AlarmLatch(p.IO, ref cmd, 1, -1));
                    byte[] coils = new byte[1];
                    Assert.Equal(0, ModFun.modReadCoils(p.IO, ref cmd, 1, 0x12F, 8, 1, coils));
                    Assert.Equal(0xFE, coils[0]);
                }
            });
        }

        [Fact]
        public void CL229_ShowsTheReadingsAndWritesAnAlarmLimit()
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin(0x2E))
                {
                    Assert.Equal("frmCL229", p.Window.GetType().Name);
                    Monitor(p);
                    Assert.Equal("30", p.Get<TextBox>("txtAIHCHO").Text);
                    Assert.Equal("720", p.Get<TextBox>("txtAICO2").Text);
                    Assert.Equal("023.60", p.Get<TextBox>("txtAITempC").Text);
                    Assert.Equal("2600", p.Get<TextBox>("txtpCnt0").Text);
                    WriteTemperatureAlarm(p, "27");
                    Assert.Equal(27f, HighLimit(p, 6));
                    Assert.Equal("027.00", p.Get<TextBox>("txtHLimitTempC").Text);
                    Assert.Equal(1, p.Get<ComboBox>("cboModeTempC").SelectedIndex);
                    Assert.Equal(5, Buzzer(p));
                    Assert.Empty(p.Messages);
                }
            });
        }

        [Fact]
        public void DLW12xx_ShowsTheReadingsAndWritesAnAlarmLimit()
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin(0x2C))
                {
                    Assert.Equal("frmDLW12xx", p.Window.GetType().Name);
                    Monitor(p);
                    Assert.Equal("022.80", p.Get<TextBox>("txtAITempC").Text);
                    Assert.Equal("700", p.Get<TextBox>("txtAICO2").Text);
                    Assert.True(p.Get<CheckBox>("ckBaseLine").Checked);
                    Assert.Equal(255, p.Get<TrackBar>("trkBackLight").Value);
                    p.Get<TextBox>("txtLLimitWindDir").Text = "-5";
                    WriteTemperatureAlarm(p, "27.5");
                    Assert.Equal(27.5f, HighLimit(p, 7));
                    Assert.Equal("00000.", p.Get<TextBox>("txtLLimitWindDir").Text);
                    Assert.Empty(p.Messages);
                }
            });
        }

        /// <summary>A DLW-1243 whose wind-direction low limit was changed elsewhere: a refresh shows the module's limit.</summary>
        [Fact]
        public void DLW12xx_ReadsBackTheWindDirectionLowLimit()
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin(0x2C))
                {
                    CmdDebug cmd = new CmdDebug("");
                    Assert.Equal(0, AIProtocol.SetSensorAlarmLimit(p.IO, ref cmd, 1, 0, 45, SensorType.WinDirect));
                    foreach (IPlugin plugin in Utility.objList) plugin.DoRefresh();
                    Assert.Equal(45f, Utility.Str2Float(p.Get<TextBox>("txtLLimitWindDir").Text));
                    Assert.Empty(p.Messages);
                }
            });
        }

        [Fact]
        public void LoggerPage_ShowsTheStatusAndWritesTheLogSettings()
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin(0x56))
                {
                    Monitor(p);
                    logCtrl log = p.Get<logCtrl>("log");
                    Assert.Equal("0", p.Get<Label>("lbStatus", log).Text);
                    Assert.Equal(1, p.Get<NumericUpDown[]>("nudPeriod", log)[1].Value);
                    p.Get<ComboBox>("cboMode", log).SelectedIndex = 1;
                    p.Get<NumericUpDown[]>("nudPeriod", log)[2].Value = 30;
                    p.Get<DateTimePicker>("dtStart", log).Value = new System.DateTime(2026, 3, 4, 5, 6, 7);
                    p.Click(p.Get<Button>("btnSet", log));
                    CmdDebug cmd = new CmdDebug("");
                    short y = 0, mo = 0, d = 0, h = 0, mi = 0, s = 0;
                    Assert.Equal(0, AIProtocol.GetDLStartLog(p.IO, ref cmd, ref y, ref mo, ref d, ref h, ref mi, ref s));
                    Assert.Equal(new short[] { 2026, 3, 4, 5, 6, 7 }, new[] { y, mo, d, h, mi, s });
                    Assert.Equal(0, AIProtocol.GetDLSamplePeriod(p.IO, ref cmd, ref h, ref mi, ref s));
                    Assert.Equal(new short[] { 0, 1, 30 }, new[] { h, mi, s });
                    Assert.Equal(1, p.Get<ComboBox>("cboMode", log).SelectedIndex);
                    Assert.Equal("1", p.Get<Label>("lbStatus", log).Text);
                    Assert.Empty(p.Messages);
                }
            });
        }

        /// <summary>
        /// The limit boxes' Celsius/Fahrenheit mirror skips text that is not a number; a hex letter
        /// passed Var.IsNumeric and Convert.ToSingle threw, which ended program 066.
        /// </summary>
        [Theory]
        [InlineData(0x56)]
        [InlineData(0x57)]
        [InlineData(0x59)]
        [InlineData(0x5A)]
        [InlineData(0x5B)]
        [InlineData(0x5C)]
        [InlineData(0x5D)]
        [InlineData(0x2C)]
        [InlineData(0x2E)]
        public void TemperatureLimitMirror_IgnoresALetter(int address)
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin((short)address))
                {
                    p.Get<TextBox>("txtHLimitTempC").Text = "28";
                    Assert.Equal("082.40", p.Get<TextBox>("txtHLimitTempF").Text);
                    p.Get<TextBox>("txtHLimitTempC").Text = "a";
                    Assert.Equal("082.40", p.Get<TextBox>("txtHLimitTempF").Text);
                }
            });
        }

        /// <summary>
        /// Text that is not a number in an offset box, or in the buzzer time (the module's 5 s read
        /// back selects it), leaves Var.waitFlag clear after the button, so the refresh timers of
        /// the windows poll again (a handler that still throws shows 066's exception dialog).
        /// </summary>
        [Theory]
        [InlineData(0x57, "txtHumidityOffset", "btnHumidityDown")]
        [InlineData(0x57, "txtHumidityOffset", "btnHumidityUp")]
        [InlineData(0x57, "txtBuzzerTime", "btnSetAlarm")]
        [InlineData(0x5A, "txtTemperatureOffset", "btnTemperatureUp")]
        [InlineData(0x5A, "txtBuzzer", "btnSetAlarm")]
        [InlineData(0x5B, "txtHumidityOffset", "btnHumidityUp")]
        [InlineData(0x5B, "txtCO2Offset", "btnCO2_Up_Offset")]
        [InlineData(0x5B, "txtBuzzerTime", "btnSetAlarm")]
        [InlineData(0x2E, "txtHumidityOffset", "btnHumidityUp")]
        [InlineData(0x2E, "txtBuzzerTime", "btnSetAlarm")]
        public void Loggers_TextThatIsNotANumberLeavesPollingOn(int address, string box, string button)
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin((short)address))
                {
                    p.Get<TextBox>(box).Text = "x";
                    try { p.Click(p.Get<Button>(button)); }
                    catch (TargetInvocationException) { }
                    bool stuck = Var.waitFlag;
                    Var.waitFlag = false;
                    Assert.False(stuck);
                }
            });
        }

        /// <summary>Closed while a poll runs (e.g. from the Application.DoEvents of its event handler), frmDL110 (DL-110), frmCL204 (CL-204), frm102x (DL-1020), frmCL229 (CL-229),
        /// frmDLW12xx (DLW-1243), frmDLW102x (DLW-1023), frmDLW112x (DLW-1120) and frmDLW11xx (DLW-1100) can be shut down once the poll has ended.</summary>
        [Theory]
        [InlineData(0x58)]
        [InlineData(0x5A)]
        [InlineData(0x57)]
        [InlineData(0x2E)]
        [InlineData(0x2C)]
        [InlineData(0x59)]
        [InlineData(0x5C)]
        [InlineData(0x5D)]
        public void Loggers_ClosedDuringAPollShutsDownWhenThePollEnds(int address)
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin((short)address))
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

        /// <summary>Closed while a poll runs, frmCL229 (CL-229), frmDLW112x (DLW-1120) and frmDLW11xx (DLW-1100) no longer hear the protocol event once the poll has ended.</summary>
        [Theory]
        [InlineData(0x2E)]
        [InlineData(0x5C)]
        [InlineData(0x5D)]
        public void Loggers_ClosedDuringAPollDropsItsHandlersWhenThePollEnds(int address)
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin((short)address))
                {
                    p.IO.updateFinished = false;
                    p.Window.Close();
                    p.Pump(300);
                    p.IO.updateFinished = true;
                    p.Pump(500);
                    System.Delegate handlers = (System.Delegate)typeof(EventCenter).GetField("ProtocolChangedEvent", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
                    Assert.DoesNotContain(handlers == null ? new System.Delegate[0] : handlers.GetInvocationList(), d => d.Target == p.Window);
                }
            });
        }
    }
}
