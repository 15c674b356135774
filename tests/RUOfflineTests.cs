/*
 * Drives the remote unit window through its real modal loops: each helper starts a WinForms Timer
 * before a click that blocks in ShowDialog, and that timer's ticks, running inside the nested
 * message loop, find the new modal form in Application.OpenForms and act on it. Open shows
 * frm87Pn, presses its Open, waits for frmRU and runs the test body there. Configure does the same
 * for a slot's module window, and Answer fills in the comments and file dialogs that Save and Load
 * raise. Private controls are reached by name through reflection, so each name must match a field
 * exactly. Message boxes are recorded into a list the tests then expect empty.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using LANNOTRA;
using Xunit;

namespace DCON.Tests
{
    /// <summary>Part 066's RU offline: part 033's remote unit window (UI_RU.dll, class HotSwap) opened offline for an RU-87P4, as frm87Pn opens it.</summary>
    public class RUOfflineTests
    {
        /// <summary>
        /// Searches instance fields, public or not, on the runtime type; private fields declared
        /// only on a base class are not found, and a wrong name gives a null FieldInfo, so GetValue
        /// throws NullReferenceException.
        /// </summary>
        static object Field(object o, string name)
        {
            return o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
        }

        /// <summary>
        /// The cast throws InvalidCastException for a control that is not a Button; PerformClick
        /// runs the handler synchronously, which is why every timer that answers a modal dialog is
        /// started before the click.
        /// </summary>
        static void Click(Control c)
        {
            ((Button)c).PerformClick();
        }

        /// <summary>
        /// Depth-first, pre-order walk: each child is yielded before its own descendants, so
        /// controls nested in panels, group boxes and tab pages are reached too.
        /// </summary>
        static IEnumerable<Control> All(Control c)
        {
            foreach (Control child in c.Controls)
            {
                yield return child;
                foreach (Control d in All(child)) yield return d;
            }
        }

        /// <summary>Answers the dialogs that Save and Load show: the comments (frmDes, closed with the result given) and the file dialog.</summary>
        static Timer Answer(string file, DialogResult description = DialogResult.OK)
        {
            // A Forms timer ticks on the UI thread from whatever message loop is running,
            // including the dialog's own modal loop.
            Timer t = new Timer { Interval = 300 };
            List<Form> seen = new List<Form>();
            t.Tick += (s, e) =>
            {
                // Copied first because clicking or closing a form inside the loop changes
                // Application.OpenForms while it is enumerated.
                foreach (Form f in new List<Form>(EnumForms()))
                {
                    if (!f.Modal || !f.Visible) continue;
                    // A dialog is answered once its modal loop runs (on the tick after it is first seen).
                    if (!seen.Contains(f)) { seen.Add(f); continue; }
                    // frmDes: the path passed to SetValue(null, …) means Description is a static
                    // field, filled from the form's txtDes text; setting DialogResult then ends
                    // that dialog's modal loop, and the return ends this tick.
                    if (f.GetType().Name == "frmDes")
                    {
                        f.GetType().GetField("Description").SetValue(null, ((TextBox)Field(f, "txtDes")).Text);
                        f.DialogResult = description;
                        return;
                    }
                    foreach (Control c in All(f))
                    {
                        // Only controls whose type is exactly ComboBox get the path, so subclasses
                        // are skipped; frmRU is excluded because it is itself modal and its slot
                        // combo boxes must keep their modules.
                        if (c is ComboBox && c.GetType().Name == "ComboBox" && f.GetType().Name != "frmRU") c.Text = file;
                    }
                    foreach (Control c in All(f))
                    {
                        // Matches the caption with or without the mnemonic ampersand; the first
                        // match is clicked and the tick ends, so at most one dialog is answered
                        // per tick.
                        if (c is Button && (c.Text == "Save" || c.Text == "Open" || c.Text == "&Save" || c.Text == "&Open")) { Click(c); return; }
                    }
                }
            };
            t.Start();
            // Returned still running: one timer answers both the comments dialog and the file
            // dialog raised by the same click, and the caller stops it once that click returns.
            return t;
        }

        static IEnumerable<Form> EnumForms()
        {
            foreach (Form f in Application.OpenForms) yield return f;
        }

        /// <summary>Opens the RU-87P4 offline as part 066's frm87Pn does (Open: a modal window) and runs body in it; the window is closed after. Boxes are recorded and closed.</summary>
        static void Open(Action<Form> body, List<string> boxes)
        {
            Utility.Init();
            // Runs through every nested modal loop of the test, closing any form whose type name
            // contains MessageBox every 200 ms so no box blocks the run.
            Timer closer = new Timer { Interval = 200 };
            closer.Tick += (s, e) =>
            {
                foreach (Form f in new List<Form>(EnumForms()))
                {
                    if (!f.GetType().Name.Contains("MessageBox")) continue;
                    string text = f.Text;
                    // Private string fields whose names contain "text" are appended to the title,
                    // so the box's body ends up in the failure message of Assert.Empty.
                    foreach (FieldInfo fi in f.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
                        if (fi.FieldType == typeof(string) && fi.Name.ToLower().Contains("text")) text += ": " + fi.GetValue(f);
                    boxes.Add(text);
                    f.Close();
                }
            };
            closer.Start();
            // Shown modeless; only its Open button starts the modal frmRU.
            Form pick = new DCON_Utility.frm87Pn();
            pick.Show();
            Exception failure = null;
            Timer t = new Timer { Interval = 300 };
            t.Tick += (s, e) =>
            {
                foreach (Form f in new List<Form>(EnumForms()))
                {
                    if (f.GetType().Name != "frmRU" || !f.Visible) continue;
                    // Stopped first so the body's own modal loops do not enter this handler again
                    // while frmRU stays visible.
                    t.Stop();
                    EventCenter.doActivateUIEvent += x => { };
                    // OnActivated is protected, so it is raised by reflection; the window's
                    // Activated handlers then run without relying on real focus, after an empty
                    // handler has been attached to doActivateUIEvent.
                    typeof(Form).GetMethod("OnActivated", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(f, new object[] { EventArgs.Empty });
                    // Processes the messages queued by the activation before the body touches the
                    // controls.
                    Application.DoEvents();
                    // Caught here, because an exception thrown from a Tick handler would escape
                    // inside the modal loop instead of reaching the test; it is rethrown once the
                    // loop ends.
                    try { body(f); }
                    catch (Exception x) { failure = x; }
                    // Closing frmRU ends its modal loop, which is what lets the Click on btnOpen
                    // below return.
                    f.Close();
                    return;
                }
            };
            t.Start();
            // Blocks until frmRU is closed by the timer above; if frmRU never appears, this call
            // does not return.
            Click((Control)Field(pick, "btnOpen"));
            t.Stop();
            closer.Stop();
            pick.Close();
            // Rewrapped with the same message and the original as InnerException so its stack
            // trace survives.
            if (failure != null) throw new Exception(failure.Message, failure);
        }

        /// <summary>Presses a slot's Configure; the module window (modal) is handed to the action and closed.</summary>
        static void Configure(Form ru, int slot, Action<Form> inWindow, List<string> boxes)
        {
            Timer t = new Timer { Interval = 500 };
            t.Tick += (s, e) =>
            {
                foreach (Form f in new List<Form>(EnumForms()))
                {
                    // Only the three module window types count; any other modal form, such as a
                    // box, is left to the message box closer.
                    if (!f.Modal || !f.Visible || (f.GetType().Name != "frmAI_VC" && f.GetType().Name != "UI_AO" && f.GetType().Name != "UI_DIO")) continue;
                    t.Stop();
                    // Failures of the action are recorded rather than thrown, so they surface
                    // through the later Assert.Empty on the messages.
                    try { inWindow(f); }
                    catch (Exception x) { boxes.Add("test: " + x); }
                    f.Close();
                    return;
                }
            };
            t.Start();
            // btnConfig is an array of buttons indexed by slot; the click blocks until the module
            // window is closed.
            Click(((Button[])Field(ru, "btnConfig"))[slot]);
            t.Stop();
        }

        [Fact]
        public void RUOffline_SavesTheSlotsToAFileAndLoadsThemBack()
        {
            List<string> messages = new List<string>();
            // Collects every exception the application reports through EventCenter, so the asserts
            // can show them.
            EventCenter.ExceptionHandler onException = (source, msg) => messages.Add(source + ": " + msg);
            EventCenter.ExceptionEvent += onException;
            Plugin.Run(() =>
            {
                string file = Path.Combine(Path.GetTempPath(), "ru87p4_test.ini");
                string cancelled = Path.Combine(Path.GetTempPath(), "ru87p4_cancelled.ini");
                // Both files are deleted first so the existence checks reflect only this run;
                // File.Delete does nothing for a missing file.
                File.Delete(file);
                File.Delete(cancelled);
                string type = null;
                Open(ru =>
                {
                    ComboBox[] slots = (ComboBox[])Field(ru, "cboConfigID");
                    Assert.Equal(4, slots.Length);
                    // SelectedItem takes effect only when an equal string is among the items;
                    // otherwise the selection stays unchanged.
                    slots[0].SelectedItem = "87017";
                    slots[1].SelectedItem = "87024";
                    // The 87017's window (its module INI's FORMDLL) offline: the 50 Hz filter is set.
                    Configure(ru, 0, w =>
                    {
                        // The type code is captured here because the window is closed before the
                        // asserts run.
                        type = ((ComboBox)Field(w, "cboTypeCode")).Text;
                        ((ComboBox)Field(w, "cboInputFilter")).SelectedIndex = 1;
                        ((Button)Field(w, "btnSetting")).PerformClick();
                    }, messages);
                    Configure(ru, 1, w => ((Button)Field(w, "btnSetting")).PerformClick(), messages);
                    // This timer answers both the comments dialog (OK) and the file dialog with
                    // the path.
                    Timer t = Answer(file);
                    Click((Control)Field(ru, "btnSaveConfig"));
                    t.Stop();
                    // Saved again with the comments dialog cancelled: no file is written.
                    t = Answer(cancelled, DialogResult.Cancel);
                    Click((Control)Field(ru, "btnSaveConfig"));
                    t.Stop();
                }, messages);
                Assert.True(File.Exists(file), "no file saved; " + string.Join(" | ", messages));
                Assert.False(File.Exists(cancelled), "a file saved after Cancel");
                string saved = File.ReadAllText(file);
                // The saved file holds a [Slot1] section, an ID=87024 entry for the module picked
                // for slots[1], and no TOTAL=0 line.
                Assert.Contains("[Slot1]", saved);
                Assert.Contains("ID=87024", saved);
                Assert.DoesNotContain("TOTAL=0", saved);
                Assert.False(string.IsNullOrEmpty(type), "no type code shown");

                int filter = -1;
                Open(ru =>
                {
                    ComboBox[] slots = (ComboBox[])Field(ru, "cboConfigID");
                    // A freshly opened window has no module in slot 1, so the values checked after
                    // Load can only come from the file.
                    Assert.Equal(-1, slots[1].SelectedIndex);
                    Timer t = Answer(file);
                    Click((Control)Field(ru, "btnLoadConfig"));
                    t.Stop();
                    Assert.Equal("87024", slots[1].Text);
                    // Load updates the slot's module object in offIO as well as the combo box
                    // text.
                    Assert.Equal("87024", ((CIO[])Field(ru, "offIO"))[1].module.ID);
                    // Reading index 1 here, set before Save in the first window, shows that the
                    // module window's settings travel through the file.
                    Configure(ru, 0, w => filter = ((ComboBox)Field(w, "cboInputFilter")).SelectedIndex, messages);
                }, messages);
                Assert.Empty(messages);
                // Checked after Run returns, because the value was captured inside the module
                // window.
                Assert.Equal(1, filter);
            });
            EventCenter.ExceptionEvent -= onException;
        }

        /// <summary>An 87057 (16 DO) in a slot: its window's Safe Value with DO1 and DO8 on stores 0102h and shows it back; so does Power On Value, which the outputs then read.</summary>
        [Fact]
        public void RUOffline_87057ShowsTheSafeValueItStored()
        {
            List<string> messages = new List<string>();
            EventCenter.ExceptionHandler onException = (source, msg) => messages.Add(source + ": " + msg);
            EventCenter.ExceptionEvent += onException;
            string shown = null, powerOn = null;
            uint doValue = 0;
            short read = -1;
            Plugin.Run(() => Open(ru =>
            {
                ((ComboBox[])Field(ru, "cboConfigID"))[2].SelectedItem = "87057";
                Configure(ru, 2, w =>
                {
                    ((TabControl)Field(w, "tabDIO")).SelectedTab = (TabPage)Field(w, "tbDO");
                    object outputs = Field(w, "doCtrl");
                    // DO1 and DO8 on, as their boxes set them.
                    byte[] bits = (byte[])Field(outputs, "doBit");
                    // Worked value: doBit[1] is bit 1 (0x0002) and doBit[8] is bit 8 (0x0100), so
                    // together they give 0x0102, shown as "0102h".
                    bits[1] = 1;
                    bits[8] = 1;
                    ((Button)Field(outputs, "btnSafeValue")).PerformClick();
                    shown = ((Label)Field(outputs, "lbDOHex")).Text;
                    ((Button)Field(outputs, "btnPowerOn")).PerformClick();
                    powerOn = ((Label)Field(outputs, "lbDOHex")).Text;
                    CmdDebug cmd = new CmdDebug("");
                    // ReadDO on the window's gIO returns the outputs now held offline, which after
                    // Power On should equal 0x0102.
                    read = DIOProtocol.ReadDO((CIO)Field(w, "gIO"), ref cmd, ref doValue, new byte[16]);
                }, messages);
            }, messages));
            EventCenter.ExceptionEvent -= onException;
            Assert.Empty(messages);
            Assert.Equal("0102h", shown);
            Assert.Equal("0102h", powerOn);
            Assert.Equal(0, read);
            Assert.Equal(0x0102u, doValue);
        }
    }
}
