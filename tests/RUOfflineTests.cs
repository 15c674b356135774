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
        static object Field(object o, string name)
        {
            return o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
        }

        static void Click(Control c)
        {
            ((Button)c).PerformClick();
        }

        static IEnumerable<Control> All(Control c)
        {
            foreach (Control child in c.Controls)
            {
                yield return child;
                foreach (Control d in All(child)) yield return d;
            }
        }

        /// <summary>Answers the dialogs that Save and Load show: the comments (frmDes) and the file dialog.</summary>
        static Timer Answer(string file)
        {
            Timer t = new Timer { Interval = 300 };
            List<Form> seen = new List<Form>();
            t.Tick += (s, e) =>
            {
                foreach (Form f in new List<Form>(EnumForms()))
                {
                    if (!f.Modal || !f.Visible) continue;
                    // A dialog is answered once its modal loop runs (on the tick after it is first seen).
                    if (!seen.Contains(f)) { seen.Add(f); continue; }
                    if (f.GetType().Name == "frmDes")
                    {
                        f.GetType().GetField("Description").SetValue(null, ((TextBox)Field(f, "txtDes")).Text);
                        f.DialogResult = DialogResult.OK;
                        return;
                    }
                    foreach (Control c in All(f))
                    {
                        if (c is ComboBox && c.GetType().Name == "ComboBox" && f.GetType().Name != "frmRU") c.Text = file;
                    }
                    foreach (Control c in All(f))
                    {
                        if (c is Button && (c.Text == "Save" || c.Text == "Open" || c.Text == "&Save" || c.Text == "&Open")) { Click(c); return; }
                    }
                }
            };
            t.Start();
            return t;
        }

        static IEnumerable<Form> EnumForms()
        {
            foreach (Form f in Application.OpenForms) yield return f;
        }

        static Form Open()
        {
            Utility.Init();
            CIO io = new CIO(new ClientPort(1));
            io.module.ID = io.module.Aliases = "RU-87P4";
            io.isOffline = true;
            io.netAddress = 0;
            Document.LoadModuleINI(io.module.ID, ref io);
            Assembly asm = Assembly.LoadFrom(Platform.GetAppPath() + @"\system\ioLib\" + io.module.moduleDLL + ".dll");
            IPlugin plugin = (IPlugin)asm.CreateInstance(io.module.moduleNameSpace + "." + io.module.moduleClass);
            plugin.Execute(io, true, true);
            Form f = (Form)Field(plugin, "fio");
            EventCenter.doActivateUIEvent += x => { };
            typeof(Form).GetMethod("OnActivated", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(f, new object[] { EventArgs.Empty });
            Application.DoEvents();
            return f;
        }

        [Fact]
        public void RUOffline_SavesTheSlotsToAFileAndLoadsThemBack()
        {
            List<string> messages = new List<string>();
            EventCenter.ExceptionHandler onException = (source, msg) => messages.Add(source + ": " + msg);
            EventCenter.ExceptionEvent += onException;
            Plugin.Run(() =>
            {
                string file = Path.Combine(Path.GetTempPath(), "ru87p4_test.ini");
                File.Delete(file);
                Form ru = Open();
                Assert.True(ru != null, string.Join(" | ", messages));
                ComboBox[] slots = (ComboBox[])Field(ru, "cboConfigID");
                Assert.Equal(4, slots.Length);
                slots[0].SelectedItem = "87017";
                slots[1].SelectedItem = "87084";
                Timer t = Answer(file);
                Click((Control)Field(ru, "btnSaveConfig"));
                t.Stop();
                ru.Close();
                Assert.True(File.Exists(file), "no file saved");
                Assert.Contains("[Slot1]", File.ReadAllText(file));
                // The 87017's window (its module INI's FORMDLL) gives its offline settings.
                Assert.Contains("ID=87017", File.ReadAllText(file));

                ru = Open();
                slots = (ComboBox[])Field(ru, "cboConfigID");
                Assert.Equal(-1, slots[1].SelectedIndex);
                t = Answer(file);
                Click((Control)Field(ru, "btnLoadConfig"));
                t.Stop();
                Assert.Equal("87084", slots[1].Text);
                Assert.Equal("87084", ((CIO[])Field(ru, "offIO"))[1].module.ID);
                ru.Close();
                // Saving asks the slot's own window (part 025's 87084 window) for its offline commands; that window
                // still raises errors offline without a port, so only the remote unit window's own messages are checked.
                Assert.DoesNotContain(messages, m => m.Contains("ConfigID") || m.Contains("FormLoad"));
            });
            EventCenter.ExceptionEvent -= onException;
        }
    }
}
