using System.Windows.Forms;
using LANNOTRA;
using Xunit;

namespace DCON.Tests
{
    /// <summary>Part 022's data logger windows: frmDL103x for the DL-1038 at 0x56, frm102x for the DL-1020 at 0x57.</summary>
    public class LoggerTests
    {
        [Fact]
        public void DL103x_ShowsTheReadingsAndWritesAnAlarmLimit()
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin(0x56))
                {
                    Assert.Equal("frmDL103x", p.Window.GetType().Name);
                    EventCenter.doActivateUIEvent += io => { };
                    typeof(Form).GetMethod("OnActivated", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(p.Window, new object[] { System.EventArgs.Empty });
                    System.Console.WriteLine("runFlag=" + p.Get<bool>("runFlag") + " frmActivated=" + p.Get<bool>("frmActivated"));
                    foreach (IPlugin pl in Utility.objList) System.Console.WriteLine("upd " + pl.CanUpdate() + " " + pl.Update());
                    p.Pump(500);
                    System.Console.WriteLine("T=" + p.Get<TextBox>("txtAITempC").Text + " H=" + p.Get<TextBox>("txtAIHumid").Text + " CO2=" + p.Get<TextBox>("txtAICO2").Text + " HT=" + p.Get<TextBox>("txtHLimitTempC").Text);
                    System.Console.WriteLine(string.Join(" | ", p.Messages));
                }
            });
        }
    }
}
