extern alias pc;
using System;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace DCON.Tests
{
    /// <summary>
    /// Each program starts through its own Program.Main and opens its main window. Part 066's
    /// Main returns once that window is closed; part 082 ends its process with Environment.Exit
    /// when its window closes, so here its window is disposed without closing.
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

        [Fact]
        public void Program082_StartsAndEndsWithItsMainWindow()
        {
            RunMainUntilWindowOpens(typeof(pc::DCON_Utility_PC.frmMain).Assembly.GetType("DCON_Utility_PC.Program"), "DCON_Utility_PC.frmMain", false);
            // Its scan opened COM9; the window was only disposed, so the port is closed here as
            // the process end would close it (a second reader would split the next test's replies).
            LANNOTRA.ClientPort com9 = LANNOTRA.ClientPool.GetClientPort((short)9);
            if (com9 != null) com9.Close();
        }
    }
}
