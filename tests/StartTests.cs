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
    /// window is closed. Part 082 ends its process with Environment.Exit when its window closes:
    /// its main window is started by USBTests, as its Main does, without the loop, and its Main runs
    /// in a runner of its own (Trait process=own), whose test ends the loop without that close.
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

        /// <summary>
        /// Part 082 shows an exception of an event handler in the dialog and goes on: a handler of the Set button of
        /// the USB-4018H window's Moving Average that fails. Run in a runner of its own (tests/run.sh).
        /// </summary>
        [Fact, Trait("process", "own")]
        public void Program082_ShowsAnExceptionInTheDialogAndGoesOn()
        {
            Type program = typeof(pc::DCON_Utility_PC.frmMain).Assembly.GetType("DCON_Utility_PC.Program");
            Exception failure = null;
            Thread ui = new Thread(() =>
            {
                try { program.GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null); }
                catch (Exception e) { failure = e; }
            });
            ui.SetApartmentState(ApartmentState.STA);
            ui.IsBackground = true;
            ui.Start();
            Func<string, Form> wait = name =>
            {
                for (int i = 0; i < 300 && failure == null; i++, Thread.Sleep(100))
                    foreach (Form f in Application.OpenForms) if (f.GetType().Name == name && f.Visible) return f;
                return null;
            };
            Form main = wait("frmMain");
            TreeView tree = (TreeView)USBTests.Field(main, "treeV");
            // The scan in the Load lists the module. Mono sets the window's thread (InvokeRequired) only once its creation,
            // which runs that Load, has ended: before that, Invoke runs the click on this thread, without a loop for the USB window.
            for (int i = 0; i < 300 && (tree.Nodes.Count == 0 || tree.Nodes[0].Nodes.Count == 0 || !main.InvokeRequired); i++) Thread.Sleep(100);
            main.Invoke((MethodInvoker)delegate
            {
                main.GetType().GetMethod("treeV_NodeMouseClick", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(main, new object[] { tree, new TreeNodeMouseClickEventArgs(tree.Nodes[0].Nodes[0], MouseButtons.Left, 1, 0, 0) });
            });
            Form window = wait("frmUSB");
            object usbai = USBTests.Field(window, "usbai");
            TextBox avg = (TextBox)USBTests.Field(usbai, "txtAvg");
            // The Set button pressed with the keyboard, as the user does (the key goes through the window's message loop).
            Button set = (Button)USBTests.Field(usbai, "btnAvg");
            EventHandler fails = (s, e) => { throw new FormatException(); };
            window.BeginInvoke((MethodInvoker)delegate { set.Click += fails; set.Focus(); SendKeys.Send(" "); });
            Form dialog = wait("ThreadExceptionDialog");
            Assert.Null(failure);
            Assert.NotNull(dialog);
            dialog.Invoke((MethodInvoker)dialog.Close);
            // Its ShowDialog returns (and destroys the handle) when its loop next gets a message: the calls below
            // must run in 082's main loop, not in the dialog's, whose context the quit at the end would miss.
            for (int i = 0; i < 300 && dialog.IsHandleCreated; i++) Thread.Sleep(100);
            window.Invoke((MethodInvoker)delegate
            {
                set.Click -= fails;
                avg.Text = "16";
                usbai.GetType().GetMethod("btnAvg_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(usbai, new object[] { null, EventArgs.Empty });
                avg.Text = "";
                usbai.GetType().GetMethod("GetAvg", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(usbai, null);
            });
            Assert.Equal("16", avg.Text);
            Assert.True(ui.IsAlive && failure == null);
            // Its loop is ended here: a thread left running takes the runner's abort at the unload, and an abort inside
            // a handler sits in the exception dialog for good. The quit goes to the loop that runs the call, so the
            // polling (timer1_Tick, whose DoEvents would take it) is stopped first and a tick in progress (Var.canUpdate false) let end
            // (a tick that the exception ended leaves it false: at most 5 s).
            main.Invoke((MethodInvoker)delegate { ((System.Windows.Forms.Timer)USBTests.Field(main, "timer1")).Enabled = false; });
            for (int i = 0; i < 50 && !LANNOTRA.Var.canUpdate; i++) Thread.Sleep(100);
            main.Invoke((MethodInvoker)delegate
            {
                window.Close();
                main.Hide();
                main.Dispose();
                Application.ExitThread();
            });
            Assert.True(ui.Join(30000), "082's message loop did not end");
            Assert.Null(failure);
        }
    }
}
