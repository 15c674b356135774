using System;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace DCON.Tests
{
    /// <summary>
    /// Each program starts through its own Program.Main: the main window opens, and Main
    /// returns once that window is closed.
    /// </summary>
    public class StartTests
    {
        private static string RunMainUntilWindowOpens(Type program, string formType)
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
            RunMainUntilWindowOpens(typeof(DCON_Utility.frmMain).Assembly.GetType("DCON_Utility.Program"), "DCON_Utility.frmMain");
        }

        [Fact]
        public void Program082_StartsAndEndsWithItsMainWindow()
        {
            RunMainUntilWindowOpens(typeof(DCON_Utility_PC.frmMain).Assembly.GetType("DCON_Utility_PC.Program"), "DCON_Utility_PC.frmMain");
        }
    }
}
