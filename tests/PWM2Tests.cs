/*
 * Checks the PWM window at 0x50: one refresh fills the digital input labels, the value box and
 * channel 0's frequency and duty, then a new frequency and duty are written, and the frequency is
 * read back from the module.
 */
using System.Windows.Forms;
using LANNOTRA;
using Xunit;

namespace DCON.Tests
{
    /// <summary>Part 061's window of class PWM (DioModuleForm) for the 7088D at 50.</summary>
    public class PWM2Tests
    {
        [Fact]
        public void PWM_ReadsAndWritesAChannel()
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin(0x50))
                {
                    Assert.Equal("DioModuleForm", p.Window.GetType().Name);
                    // Update(1) fills the window before the labels are read; Monitor is not used
                    // here.
                    p.Update(1);
                    Assert.Equal("ON", p.Get<Label>("lbDI0").Text);
                    Assert.Equal("OFF", p.Get<Label>("lbDI1").Text);
                    Assert.Equal("1001", p.Get<TextBox>("txtVal0").Text);
                    TextBox hz = p.Get<TextBox>("txtHz0"), duty = p.Get<TextBox>("txtDuty0");
                    Assert.Equal("1000", hz.Text);
                    Assert.Equal("50.0", duty.Text);
                    hz.Text = "500";
                    duty.Text = "25";
                    p.Click(p.Get<Button>("btnPWM0"));
                    CmdDebug cmd = new CmdDebug("");
                    uint f = 0;
                    // The return code is not checked; only the frequency it fills in is compared.
                    DIOProtocol.GetPWMFrequency(p.IO, ref cmd, 0, ref f);
                    Assert.Equal(500u, f);
                    // The duty of 25 comes back formatted to one decimal.
                    Assert.Equal("25.0", duty.Text);
                    // A duty over 100 % is refused by the module; the window shows the duty read back.
                    duty.Text = "150";
                    p.Click(p.Get<Button>("btnPWM0"));
                    Assert.Equal("25.0", duty.Text);
                    Assert.Empty(p.Messages);
                }
            });
        }
    }
}
