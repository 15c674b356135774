using System;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DCON_Utility;
using LANNOTRA;
using Xunit;

namespace DCON.Tests
{
    /// <summary>
    /// The terminal of part 066 (also opened by part 082 as new frmTerminal(ClientPort)) sends a
    /// typed command on the port and shows the module's reply; an empty command sends nothing.
    /// </summary>
    public class TerminalTests
    {
        private static T Field<T>(object form, string name)
        {
            return (T)form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
        }

        private static string Send(frmTerminal terminal, string cmd, int protocol = 0)
        {
            Field<ComboBox>(terminal, "cboProtocol").SelectedIndex = protocol;
            Field<ComboBox>(terminal, "cboBaudrate").SelectedIndex = 0;
            Field<ComboBox>(terminal, "cboParity").SelectedIndex = 0;
            Field<TextBox>(terminal, "txtRec").Text = string.Empty;
            Field<TextBox>(terminal, "txtCmd").Text = cmd;
            Field<Button>(terminal, "btnSendCmd").PerformClick();
            return Field<TextBox>(terminal, "txtRec").Text;
        }

        [Fact]
        public void Terminal_SendsTheTypedCommandAndShowsTheReply()
        {
            string reply = null, empty = null, rtu = null, onOpenPort = null;
            Exception failure = null;
            Thread ui = new Thread(() =>
            {
                try
                {
                    Utility.Init();
                    ClientPort port = new ClientPort((short)7);
                    frmTerminal terminal = new frmTerminal(port);
                    terminal.Show();
                    Application.DoEvents();
                    reply = Send(terminal, "$01M");
                    empty = Send(terminal, string.Empty);
                    // Modbus RTU, typed as space-separated hex: the 7060 at 11 answers its name (70 60).
                    rtu = Send(terminal, "11 46 00", 1);
                    // A port left open (as the main window's search leaves it) is sent on too.
                    port.Open(Var.BaudRateSelection[10], 8, 0, 1);
                    onOpenPort = Send(terminal, "$01M");
                    terminal.Close();
                }
                catch (Exception e)
                {
                    failure = e;
                }
            });
            ui.SetApartmentState(ApartmentState.STA);
            ui.IsBackground = true;
            ui.Start();
            Assert.True(ui.Join(60000));
            Assert.Null(failure);
            Assert.Contains("!017017", reply);
            Assert.Equal(string.Empty, empty);
            Assert.StartsWith("11 46 00 00 70 60", rtu);
            Assert.Contains("!017017", onOpenPort);
        }
    }
}
