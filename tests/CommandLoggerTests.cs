using System.Reflection;
using System.Windows.Forms;
using LANNOTRA;
using Xunit;

namespace DCON.Tests
{
    /// <summary>Parts 035/054: the command logger (UI_Logger.dll, class Logger) that part 066's toolbar opens on its current port.</summary>
    public class CommandLoggerTests
    {
        static void Click(Control c)
        {
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(c, new object[] { System.EventArgs.Empty });
        }

        [Fact]
        public void Logger_SendsTheCommandAndComparesTheReply()
        {
            Plugin.Run(() =>
            {
                ClientPort port;
                using (Search.SearchRun run = new Search.SearchRun(1, 1)) { run.WaitForEnd(); port = run.Port; }
                // The logger works on the activated port: the searched one only, as the main window marks it (other tests leave ports).
                ClientPool.ResetClientPortActiveFlag();
                port.sOption.activated = true;
                ListViewItem row = null;
                Timer start = new Timer { Interval = 500 }, stop = new Timer { Interval = 1500 };
                Form logger = null;
                // Stop is pressed until the run ends (the run loop reads it between passes).
                stop.Tick += (s, e) => { if (logger.IsDisposed) stop.Stop(); else Click((Control)Field(logger, "btnStop")); };
                start.Tick += (s, e) =>
                {
                    start.Stop();
                    foreach (Form f in Application.OpenForms) if (f.GetType().Name == "frm_Logger") logger = f;
                    // Listed from its constructor on, and its Load pumps messages until it sets activated near its end.
                    if (logger == null || !(bool)logger.GetType().GetField("activated", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null)) { start.Start(); return; }
                    ((TextBox)Field(logger, "txtCmpResponse")).Text = "!017017";
                    Click((Control)Field(logger, "btnAdd"));
                    // Load, its file dialog cancelled, keeps the command added.
                    Form main = logger;
                    Timer cancel = new Timer { Interval = 300 };
                    cancel.Tick += (s2, e2) => { foreach (Form f in Application.OpenForms) if (f != main && f.Modal && f.Visible) { cancel.Stop(); f.DialogResult = DialogResult.Cancel; return; } };
                    cancel.Start();
                    Click((Control)Field(logger, "btnLoad"));
                    cancel.Stop();
                    stop.Start();
                    Click((Control)Field(logger, "btnStart"));
                    ListView lv = (ListView)Field(logger, "LV");
                    if (lv.Items.Count > 0) row = lv.Items[0];
                    logger.Close();
                };
                start.Start();
                System.Collections.Generic.List<string> errors = new System.Collections.Generic.List<string>();
                EventCenter.ExceptionHandler onError = (source, msg) => errors.Add(source + ": " + msg);
                EventCenter.ExceptionEvent += onError;
                Assert.True(Utility.LoadDLL_WithClientP(port, Platform.GetAppPath() + @"\system\ioLib\UI_Logger.dll", "LANNOTRA", "Logger"));
                EventCenter.ExceptionEvent -= onError;
                Assert.True(row != null, "no logger row; " + string.Join("; ", errors));
                Assert.Equal("$01M", row.SubItems[1].Text);
                Assert.Equal("!017017", row.SubItems[2].Text);
                Assert.Equal("True", row.SubItems[5].Text);
                Assert.True(int.Parse(row.SubItems[6].Text) > 1);
                Assert.Equal("0", row.SubItems[8].Text);
            });
        }

        static object Field(Form f, string name)
        {
            return f.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f);
        }
    }
}
