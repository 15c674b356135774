using System;
using System.Reflection;
using System.Windows.Forms;
using LANNOTRA;
using Xunit;

namespace DCON.Tests
{
    /// <summary>Part 061's windows (UI_PWM.dll): the 7088 at 06 (PWM16), the 608832 at 4A (PWM32), the 608532 at 4B (DIPWM32).</summary>
    public class PWMTests
    {
        /// <summary>The window's first activation starts its monitoring (Xvfb has no window manager to send it).</summary>
        static void Activate(Plugin p)
        {
            EventCenter.doActivateUIEvent += io => { };   // the main window listens to it
            typeof(Form).GetMethod("OnActivated", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(p.Window, new object[] { EventArgs.Empty });
            p.Pump(300);
        }

        [Fact]
        public void PWM16_ReadsAndWritesAChannel()
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin(6))
                {
                    Assert.Equal("PwmControlForm", p.Window.GetType().Name);
                    Activate(p);
                    TextBox hz = p.Get<TextBox>("txtHz0"), duty = p.Get<TextBox>("txtDuty0");
                    Assert.Equal("1000", hz.Text);
                    Assert.Equal("50.0", duty.Text);
                    hz.Text = "500";
                    duty.Text = "25.0";
                    p.Click(p.Get<Button>("btnPWM0"));
                    CmdDebug cmd = new CmdDebug("");
                    uint f = 0;
                    float d = 0;
                    DIOProtocol.GetPWMFrequency(p.IO, ref cmd, 0, ref f);
                    DIOProtocol.GetPWMDuty(p.IO, ref cmd, 0, ref d);
                    Assert.Equal(500u, f);
                    Assert.Equal(25f, d);
                    p.Click(p.Get<CheckBox>("ckEnPWM1"));
                    byte[] pwm = new byte[8], di = new byte[3];
                    DIOProtocol.GetPWMDIOStatus(p.IO, ref cmd, pwm, di);
                    Assert.Equal(1, pwm[1]);
                    Utility.objList[0].Update();   // the main window's poll
                    Assert.Equal("ON", p.Get<Label>("pwm1").Text);
                    Assert.Empty(p.Messages);
                }
            });
        }

        /// <summary>Closed while a poll runs (the poll and its event handler pump messages), PwmControlForm (7088),
        /// DiCounterForm (608532) and PwmConfigForm (608832) can be shut down once the poll has ended.</summary>
        [Fact]
        public void PWM_ClosedDuringAPollShutsDownWhenThePollEnds()
        {
            foreach (short address in new short[] { 6, 0x4B, 0x4A })
            {
                Plugin.Run(() =>
                {
                    using (Plugin p = new Plugin(address))
                    {
                        IPlugin plugin = Utility.objList.Find(x => x.GetIO() == p.IO);
                        p.IO.updateFinished = false;
                        p.Window.Close();
                        p.Pump(300);
                        Assert.False(plugin.CanShutDown());
                        p.IO.updateFinished = true;
                        p.Pump(500);
                        Assert.True(plugin.CanShutDown(), p.Window.GetType().Name);
                    }
                });
            }
        }

        [Fact]
        public void PWM32_WritesAChannelAndThePowerOnValue()
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin(0x4A))
                {
                    Assert.Equal("PwmConfigForm", p.Window.GetType().Name);
                    Activate(p);
                    TextBox period = p.Get<TextBox>("txtPeriod17"), duty = p.Get<TextBox>("txtDuty17");
                    Assert.Equal("001.00", period.Text);
                    Assert.Equal("50.0", duty.Text);
                    period.Text = "5.5";
                    duty.Text = "25.0";
                    p.Click(p.Get<Button>("btnPWM17"));
                    Assert.Equal("005.50", period.Text);
                    Assert.Equal("25.0", duty.Text);
                    CmdDebug cmd = new CmdDebug("");
                    float v = 0;
                    DIOProtocol.GetPWMPeriod(p.IO, ref cmd, 17, ref v);
                    Assert.Equal(5.5f, v);
                    // The same read where the culture writes a decimal comma.
                    System.Globalization.CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
                    System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
                    DIOProtocol.GetPWMPeriod(p.IO, ref cmd, 17, ref v);
                    System.Threading.Thread.CurrentThread.CurrentCulture = culture;
                    Assert.Equal(5.5f, v);
                    p.Click(p.Get<CheckBox>("ckEnPWM17"));
                    byte[] on = new byte[32], di = new byte[1];
                    DIOProtocol.GetPWMDIOStatus(p.IO, ref cmd, on, di);
                    Assert.Equal(1, on[17]);
                    p.Get<CheckBox>("ckPower30").Checked = true;
                    p.Click(p.Get<Button>("btnPowerON"));
                    uint power = 0;
                    DIOProtocol.GetPWMPowerOnValue(p.IO, ref cmd, ref power, new byte[32]);
                    Assert.Equal(1u << 30, power);
                    Assert.Empty(p.Messages);
                }
            });
        }

        /// <summary>The period write of a slot module (the 8088W in slot 6, moduleType 0, which has no period
        /// command), offline: the empty reply is a bad reply (12), not an exception.</summary>
        [Fact]
        public void SlotModuleOffline_PeriodWriteReportsABadReply()
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin(6, slot: 6, com: 0, offline: true))
                {
                    CmdDebug cmd = new CmdDebug("");
                    Assert.Equal(12, DIOProtocol.SetPWMPeriod(p.IO, ref cmd, 0, 5.5f));
                    Assert.Empty(p.Messages);
                }
            });
        }

        /// <summary>The other PWM writes and reads (and the DO read) of the same offline slot module, which
        /// sends nothing and keeps no stored list: each empty reply is a bad reply (12), not an exception.</summary>
        [Fact]
        public void SlotModuleOffline_OtherPWMWritesAndReadsReportABadReply()
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin(6, slot: 6, com: 0, offline: true))
                {
                    CmdDebug cmd = new CmdDebug("");
                    float f = 0;
                    uint u = 0;
                    short mode = 0;
                    int cnt = 0;
                    Assert.Equal(12, DIOProtocol.SetPWMContinueMode(p.IO, ref cmd, 0, 1));
                    Assert.Equal(12, DIOProtocol.SetPWMPulseCount(p.IO, ref cmd, 0, 10));
                    Assert.Equal(12, DIOProtocol.SetPWMFrequency(p.IO, ref cmd, 0, 1000));
                    Assert.Equal(12, DIOProtocol.GetPWMDuty(p.IO, ref cmd, 0, ref f));
                    Assert.Equal(12, DIOProtocol.GetPWMPeriod(p.IO, ref cmd, 0, ref f));
                    Assert.Equal(12, DIOProtocol.GetPWMFrequency(p.IO, ref cmd, 0, ref u));
                    Assert.Equal(12, DIOProtocol.GetPWMContinueMode(p.IO, ref cmd, 0, ref mode));
                    Assert.Equal(12, DIOProtocol.GetPWMPulseCount(p.IO, ref cmd, 0, ref cnt));
                    Assert.Equal(12, DIOProtocol.ReadDO(p.IO, ref cmd, ref u, new byte[32]));
                    Assert.Empty(p.Messages);
                }
            });
        }

        /// <summary>"Set DI Configurations" writes the DI inverse with ~AADxx (cmdType 1), whose bare "!AA"
        /// acknowledgement is a good reply, then the filter time; both read back.</summary>
        [Fact]
        public void DIPWM32_ShowsThePulsesAndWritesTheDIConfigurations()
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin(0x4B))
                {
                    Assert.Equal("DiCounterForm", p.Window.GetType().Name);
                    Activate(p);
                    // The stand-in's channel 2 sees a 1000 ms pulse, high for 300 ms.
                    Assert.Equal("30.0", p.Get<Label[]>("lbDIDuty")[2].Text);
                    Assert.Equal("1000", p.Get<Label[]>("lbDIPeriod")[2].Text);
                    Assert.Equal("300", p.Get<Label[]>("lbDIHLevel")[2].Text);
                    // The window's DI read of a module without DO: the 32 inputs as the module holds them.
                    CmdDebug read = new CmdDebug("");
                    uint di = 0;
                    Assert.Equal(0, DIOProtocol.ReadDI(p.IO, ref read, ref di, new byte[32]));
                    Assert.Equal(0xA5A5u, di);
                    TextBox filter = p.Get<TextBox>("txtDIFilter");
                    filter.Text = "300";
                    p.Get<ComboBox>("cboInverse").SelectedIndex = 1;
                    p.Click(p.Get<Button>("btnPeriodTimeout"));
                    CmdDebug cmd = new CmdDebug("");
                    ushort f = 0;
                    DIOProtocol.GetDIFIlterTime(p.IO, ref cmd, ref f);
                    Assert.Equal(300, f);
                    Assert.Equal("300", filter.Text);
                    short inverse = 0;
                    Assert.Equal(0, DIOProtocol.GetDIReverseFlag(p.IO, ref cmd, ref inverse));
                    Assert.Equal(1, inverse);
                    Assert.Equal(1, p.Get<ComboBox>("cboInverse").SelectedIndex);
                    // An emptied filter box writes none of the three (the inverse stays 1).
                    filter.Text = "";
                    p.Get<ComboBox>("cboInverse").SelectedIndex = 0;
                    p.Click(p.Get<Button>("btnPeriodTimeout"));
                    Assert.Equal(0, DIOProtocol.GetDIReverseFlag(p.IO, ref cmd, ref inverse));
                    Assert.Equal(1, inverse);
                    Assert.Empty(p.Messages);
                }
            });
        }

        /// <summary>A remote ru87K module keeps the write button in its tab (Load creates no ini comment control),
        /// so its write goes to the module as a local one does.</summary>
        [Fact]
        public void DIPWM32_RemoteRu87KWritesTheConfiguration()
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin(0x4B))
                {
                    p.IO.isRemote = true;
                    p.IO.module.ru87K = true;
                    p.Click(p.Get<Button>("btnSetting"));
                    Assert.Empty(p.Messages);
                    p.IO.isRemote = false;
                }
            });
        }
    }
}
