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
                    AOCtrl ao = p.Get<AOCtrl>("ao");
                    TextBox[] output = p.Get<TextBox[]>("txtOutput", ao);
                    Button[] write = p.Get<Button[]>("btnAO", ao);
                    Assert.Equal("-1.250", p.Get<Label[]>("lbAOVal", ao)[1].Text);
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
    }
}
