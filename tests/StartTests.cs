extern alias pc;
using System;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace DCON.Tests
{
    /// <summary>
    /// Part 066 starts through its own Program.Main, opens its main window and returns once that
    /// window is closed. Part 082 ends its process with Environment.Exit when its window closes,
    /// and its message loop cannot be ended within a test run: its main window is started by
    /// USBTests, as its Main does, without the loop.
    /// </summary>
    public class StartTests
    {
        private static string RunMainUntilWindowOpens(Type program, string formType, bool close)
        {
            string title = null;
            Exception failure = null;
            Thread ui = new Thread(() =>
            {
                try
                {
                    program.GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public)
                        .Invoke(null, null);
                }
                catch (Exception e)
                {
                    failure = e;
                }
            });
            ui.SetApartmentState(ApartmentState.STA);
            ui.IsBackground = true;
            ui.IsBackground = true;
            ui.Start();
            Form main = null;
            for (int i = 0; i < 600 && main == null && ui.IsAlive; i++)
            {
                Thread.Sleep(100);
                foreach (Form f in Application.OpenForms)
                {
                    if (f.GetType().FullName == formType && f.Visible)
                    {
                        main = f;
                    }
                }
            }
            Assert.Null(failure);
            Assert.NotNull(main);
            if (!close)
            {
                title = main.Text;
                main.Invoke((MethodInvoker)delegate
                {
                    main.Hide();
                    main.Dispose();
                    Application.ExitThread();
                });
                // Mono posts the quit message to the first UI thread, so this loop may go on
                // reading X events that the next tests' windows wait for: end it.
                if (!ui.Join(10000)) ui.Abort();
                return title;
            }
            main.Invoke((MethodInvoker)delegate
            {
                title = main.Text;
                main.Close();
            });
            Assert.True(ui.Join(30000), "Main did not return after the main window closed");
            Assert.Null(failure);
            return title;
        }

        [Fact]
        public void Program066_StartsAndEndsWithItsMainWindow()
        {
            RunMainUntilWindowOpens(typeof(DCON_Utility.frmMain).Assembly.GetType("DCON_Utility.Program"), "DCON_Utility.frmMain", true);
        }
    }
}
