/*
 * Opens the main window on an STA thread, picks Deutsch and then English in frmLanguage and
 * refreshes the main window's texts each time. It compares the second column header of the main
 * list view with "Adresse" and then "Address".
 */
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
    /// Language of part 066: another language file chosen in frmLanguage gives the main
    /// window's texts from that file, and choosing English again brings them back.
    /// </summary>
    public class LanguageTests
    {
        /// <summary>
        /// Selects the language in the non-public list, clicks OK, closes the chooser and calls the
        /// private RefreshUIText. It returns the second column header of the first ListView, or
        /// null if there is none; a null would make the Trim in the test throw, so the test fails
        /// either way.
        /// </summary>
        private static string ChooseAndRefresh(frmMain main, string language)
        {
            frmLanguage f = new frmLanguage();
            f.Show();
            ListBox list = (ListBox)typeof(frmLanguage).GetField("lstLang", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f);
            list.SelectedItem = language;
            ((Button)typeof(frmLanguage).GetField("btnOK", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f)).PerformClick();
            f.Dispose();
            typeof(frmMain).GetMethod("RefreshUIText", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(main, null);
            foreach (Control c in main.Controls)
            {
                if (c is ListView)
                {
                    return ((ListView)c).Columns[1].Text;
                }
            }
            return null;
        }

        [Fact]
        public void Language_ChangesTheMainWindowTexts()
        {
            string german = null, english = null;
            Exception failure = null;
            Thread ui = new Thread(() =>
            {
                try
                {
                    frmMain main = new frmMain();
                    main.Show();
                    Application.DoEvents();
                    german = ChooseAndRefresh(main, "Deutsch");
                    english = ChooseAndRefresh(main, "English");
                    main.Hide();
                    main.Dispose();
                }
                catch (Exception e)
                {
                    failure = e;
                }
            });
            // WinForms needs an STA thread; exceptions on it are kept in failure and checked after
            // the join.
            ui.SetApartmentState(ApartmentState.STA);
            ui.IsBackground = true;
            ui.Start();
            Assert.True(ui.Join(60000));
            Assert.Null(failure);
            // Trim allows padding around the header text.
            Assert.Equal("Adresse", german.Trim());
            Assert.Equal("Address", english.Trim());
        }
    }
}
