using System.Reflection;
using System.Windows.Forms;
using LANNOTRA;
using Xunit;

namespace DCON.Tests
{
    /// <summary>
    /// Part 022's data logger windows (UI_DL103x.dll): frmDL103x for the DL-1038 at 0x56 (CO2 650,
    /// humidity 61.2, 25.3 °C) and frm102x for the DL-1020 at 0x57 (humidity 55.5, 24.1 °C).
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
                    Assert.Empty(p.Messages);
                }
            });
        }
    }
}
