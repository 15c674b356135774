/*
 * Opens the What's New window on its own STA thread and reads the first entry of its non-public
 * English notes list. It checks that entry against the first line of system/WhatsNew_en.TXT under
 * the application path.
 */
using System;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using LANNOTRA;
using Xunit;

namespace DCON.Tests
{
    /// <summary>About / What's new of part 066: the window lists the release notes of system\WhatsNew_en.TXT.</summary>
    public class AboutTests
    {
        [Fact]
        public void About_ShowsTheReleaseNotes()
        {
            string first = null;
            Exception failure = null;
            // WinForms windows need an STA thread. An exception there would not fail the test, so
            // it is kept in failure and checked after the join.
            Thread ui = new Thread(() =>
            {
                try
                {
                    DCON_Utility.frmWhatsNew f = new DCON_Utility.frmWhatsNew("NEW", "");
                    f.Show();
                    Application.DoEvents();
                    // lstItem_en is declared on frmWhatsNew's base class, so the field is looked
                    // up on BaseType.
                    ListBox notes = (ListBox)f.GetType().BaseType.GetField("lstItem_en", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f);
                    first = (string)notes.Items[0];
                    f.Hide();
                    f.Dispose();
                }
                catch (Exception e)
                {
                    failure = e;
                }
            });
            ui.SetApartmentState(ApartmentState.STA);
            // As a background thread, a hung window cannot keep the test process alive after the
            // 60 s join times out.
            ui.IsBackground = true;
            ui.Start();
            Assert.True(ui.Join(60000));
            Assert.Null(failure);
            Assert.Equal(System.IO.File.ReadAllLines(Platform.GetAppPath() + "/system/WhatsNew_en.TXT")[0], first);
        }
    }
}
