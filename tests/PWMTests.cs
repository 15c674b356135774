using System;
using System.Reflection;
using System.Windows.Forms;
using LANNOTRA;
using Xunit;

namespace DCON.Tests
{
    /// <summary>Part 061's PWM windows (UI_PWM.dll); the 7088 at address 6 (8 PWM, 3 DI 0x05).</summary>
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
                    System.Console.WriteLine("hz=" + hz.Text + " duty=" + duty.Text + " pwm0=" + p.Get<Label>("pwm0").Text + " msgs=" + string.Join("|", p.Messages));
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
                    System.Console.WriteLine("msgs=" + string.Join("|", p.Messages));
                }
            });
        }
    }
}
