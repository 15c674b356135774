using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using LANNOTRA;
using Xunit;

namespace DCON.Tests
{
    /// <summary>
    /// Remote configuration of part 066 (part 055, UI_Remote.dll): its TCP entry connects to a
    /// remote controller's COM7 as TCP port 10007 of the address typed (the device stand-in,
    /// started with --tcp 10007), the models to configure there are listed, and a model picked
    /// (7005) opens its window, which reads the module at address 00 there.
    /// </summary>
    public class RemoteTests
    {
        private static T Field<T>(object form, string name)
        {
            return (T)form.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public).GetValue(form);
        }

        /// <summary>
        /// The main window's toolbar "Remote I/O Configuration" (frmMain.ShowRemoteConfig: the dialog
        /// shown while the main window's timer runs, which unloads the windows exited), its TCP entry
        /// connected to COM7 at 127.0.0.1 and "Configure in Offline Status" pressed; step gets the
        /// dialog and its model list on each tick until it returns true (at most 30 s). Returns the
        /// dialog's TCP port.
        /// </summary>
        private static ClientPort Remote(Func<Form, ComboBox, bool> step, out string errors)
        {
            ClientPort remote = null;
            string log = string.Empty;
            Plugin.Run(() =>
            {
                EventCenter.ExceptionHandler onError = (source, msg) => log += source + ": " + msg + " | ";
                EventCenter.ExceptionEvent += onError;
                List<Form> before = new List<Form>(System.Linq.Enumerable.Cast<Form>(Application.OpenForms));
                int ticks = 0;
                bool okTried = false;
                Timer driver = new Timer { Interval = 300 };
                driver.Tick += (s, e) =>
                {
                    foreach (Form f in Application.OpenForms)
                    {
                        if (f.GetType().Name == "frmRemoteTCP" && f.Visible)
                        {
                            if (!okTried)
                            {
                                // OK pressed before a remote port is picked leaves the dialog open.
                                okTried = true;
                                try { Field<Button>(f, "btnOK").PerformClick(); }
                                catch (Exception ex) { log += "frmRemoteTCP: OK without a port: " + ex.Message + " | "; }
                                return;
                            }
                            Field<ComboBox>(f, "cboRemoteCOM").SelectedItem = "COM7";
                            Field<TextBox>(f, "txtIP").Text = "127.0.0.1";
                            Field<Button>(f, "btnOK").PerformClick();
                            return;
                        }
                    }
                    foreach (Form f in Application.OpenForms)
                    {
                        if (f.GetType().Name != "frmRemoteConfig" || !f.Visible) continue;
                        ComboBox ports = Field<ComboBox>(f, "cboComport");
                        if ((string)ports.SelectedItem != "TCP")
                        {
                            // The TCP entry opens frmRemoteTCP modally; this tick must end first so that the timer drives it.
                            f.BeginInvoke(new Action(() => ports.SelectedItem = "TCP"));
                            return;
                        }
                        if (remote == null)
                        {
                            remote = Field<ClientPort>(f, "clientP");
                            Field<Button>(f, "btnConfig").PerformClick();
                            return;
                        }
                        if (step(f, Field<ComboBox>(f, "cboRemoteID")) || ++ticks > 100)
                        {
                            driver.Stop();
                            f.Close();
                        }
                        return;
                    }
                };
                using (DCON_Utility.frmMain main = new DCON_Utility.frmMain())
                {
                    driver.Start();
                    typeof(DCON_Utility.frmMain).GetMethod("ShowRemoteConfig", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(main, null);
                    driver.Stop();
                }
                // A window left open (or still loading when the dialog closed) is closed now, so that it reads nothing during later tests.
                foreach (Form w in new List<Form>(System.Linq.Enumerable.Cast<Form>(Application.OpenForms)))
                    if (!before.Contains(w)) w.Close();
                Application.DoEvents();
                // The TCP port keeps COM7's port number: out of the pool, so that later searches on COM7 do not go over TCP.
                ClientPool.clientList.Remove(remote);
                EventCenter.ExceptionEvent -= onError;
            });
            errors = log;
            return remote;
        }

        /// <summary>The visible window of a plug-in form class, or null.</summary>
        private static Form Window(string type)
        {
            foreach (Form w in Application.OpenForms)
                if (w.GetType().Name == type && w.Visible) return w;
            return null;
        }

        [Fact]
        public void RemoteConfig_ConnectsToARemotePortOverTcp()
        {
            int models = 0;
            bool picked = false, opened = false;
            string errors;
            ClientPort remote = Remote((f, ids) =>
            {
                if (!picked)
                {
                    picked = true;
                    models = ids.Items.Count;
                    // A model picked: its window reads the module at address 00 over the TCP port.
                    f.BeginInvoke(new Action(() => ids.SelectedItem = "7005"));
                    return false;
                }
                opened = Window("UI_Thermistor") != null;
                return opened;
            }, out errors);
            Assert.True(remote != null, errors);
            Assert.DoesNotContain("OK without a port", errors);
            Assert.Equal(10007, remote.tcpPort);
            Assert.Equal("127.0.0.1", remote.IP);
            Assert.True(remote.opened);
            Assert.True(models > 1, "no models listed");
            Assert.True(opened, "no window for the 7005 at address 00");
            remote.Close();
        }

        /// <summary>
        /// Opened with COM7 the activated port, the dialog selects COM7 in its port list, which leaves out the
        /// controller's backplane port COM0 (listed before COM7 in the pool), and opens no TCP dialog.
        /// </summary>
        [Fact]
        public void RemoteConfig_OpensOnTheActivatedPort()
        {
            string shown = null;
            bool tcp = false;
            Plugin.Run(() =>
            {
                ClientPort port;
                using (Search.SearchRun run = new Search.SearchRun(1, 1)) { run.WaitForEnd(); port = run.Port; }
                Timer driver = new Timer { Interval = 300 };
                driver.Tick += (s, e) =>
                {
                    foreach (Form f in Application.OpenForms)
                        if (f.GetType().Name == "frmRemoteTCP" && f.Visible) { tcp = true; f.Close(); return; }
                    foreach (Form f in Application.OpenForms)
                        if (f.GetType().Name == "frmRemoteConfig" && f.Visible)
                        {
                            shown = (string)Field<ComboBox>(f, "cboComport").SelectedItem;
                            driver.Stop();
                            f.Close();
                            return;
                        }
                };
                using (DCON_Utility.frmMain main = new DCON_Utility.frmMain())
                {
                    ClientPool.ResetClientPortActiveFlag();
                    port.sOption.activated = true;
                    driver.Start();
                    typeof(DCON_Utility.frmMain).GetMethod("ShowRemoteConfig", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(main, null);
                    driver.Stop();
                }
                Application.DoEvents();
            });
            Assert.False(tcp, "a TCP dialog opened");
            Assert.Equal("COM7", shown);
        }

        /// <summary>
        /// A COM port of the list that has no client in the pool (COM9, taken out of it) picked, then a model (7005):
        /// its offline window opens on COM9, with no exception out of the dialog.
        /// </summary>
        [Fact]
        public void RemoteConfig_PortWithoutAClientOpensTheModelWindow()
        {
            string errors = string.Empty;
            int stage = 0;
            CIO io = null;
            Plugin.Run(() =>
            {
                ClientPort com9 = ClientPool.GetClientPort((short)9);
                ClientPool.clientList.Remove(com9);
                System.Threading.ThreadExceptionEventHandler onError = (s, e) => errors += e.Exception.GetType().Name + ": " + e.Exception.Message + " | ";
                Application.ThreadException += onError;
                EventCenter.ExceptionHandler onEvent = (source, msg) => errors += source + ": " + msg + " | ";
                EventCenter.ExceptionEvent += onEvent;
                List<Form> before = new List<Form>(System.Linq.Enumerable.Cast<Form>(Application.OpenForms));
                Timer driver = new Timer { Interval = 300 };
                driver.Tick += (s, e) =>
                {
                    foreach (Form f in Application.OpenForms)
                    {
                        if (f.GetType().Name != "frmRemoteConfig" || !f.Visible) continue;
                        if (stage == 0)
                            f.BeginInvoke(new Action(() => Field<ComboBox>(f, "cboComport").SelectedItem = "COM9"));
                        else if (stage == 1)
                        {
                            // Picked in this tick, so that an exception of the pick reaches the thread's handler.
                            Field<Button>(f, "btnConfig").PerformClick();
                            Field<ComboBox>(f, "cboRemoteID").SelectedItem = "7005";
                        }
                        else if (Window("UI_Thermistor") != null && !Var.waitFlag || stage > 30 || errors != "")
                        {
                            if (Window("UI_Thermistor") != null) io = Utility.objList[0].GetIO();
                            driver.Stop();
                            f.Close();
                        }
                        stage++;
                        return;
                    }
                };
                using (DCON_Utility.frmMain main = new DCON_Utility.frmMain())
                {
                    driver.Start();
                    typeof(DCON_Utility.frmMain).GetMethod("ShowRemoteConfig", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(main, null);
                    driver.Stop();
                }
                foreach (Form w in new List<Form>(System.Linq.Enumerable.Cast<Form>(Application.OpenForms)))
                    if (!before.Contains(w)) w.Close();
                Application.DoEvents();
                Application.ThreadException -= onError;
                EventCenter.ExceptionEvent -= onEvent;
                if (com9 != null) ClientPool.AddClientPortToPool(com9);
            });
            Assert.Equal("", errors);
            Assert.True(io != null, "no window for the 7005");
            Assert.Equal(9, io.usePort);
        }

        [Fact]
        public void RemoteConfig_OfflineWindowOpensAgainAfterExit()
        {
            int picks = 0, opened = 0, sinceExit = 0;
            Form last = null;
            string errors;
            ClientPort remote = Remote((f, ids) =>
            {
                Form w = Window("UI_Thermistor");
                if (w != null && w != last)
                {
                    last = w;
                    return ++opened == 2;
                }
                // Exit once the window has loaded, clicked as the user does: into the window, which the window manager
                // makes active (beside the modal dialog only the active window closes, and the dialog takes the focus back
                // once the program hears of it). The main window's timer then unloads the window.
                if (w != null && !Var.waitFlag)
                {
                    w.Activate();
                    for (int i = 0; i < 50 && Form.ActiveForm != w; i++) System.Threading.Thread.Sleep(20);
                    typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Field<Button>(w, "btnExit"), new object[] { EventArgs.Empty });
                }
                // Picked again ("Configure in Offline Status", 7005) once the window is unloaded (or 6 s after its Exit).
                if (picks == opened && w == null && (picks == 0 || Utility.objList.Count == 0 || ++sinceExit > 20))
                {
                    picks++;
                    Field<Button>(f, "btnConfig").PerformClick();
                    f.BeginInvoke(new Action(() => ids.SelectedItem = "7005"));
                }
                return false;
            }, out errors);
            Assert.True(opened == 2, "the 7005's offline window opened " + opened + " time(s) in " + picks + " pick(s); " + errors);
            remote.Close();
        }

        /// <summary>
        /// A model picked opens its offline window with its channels, no box and no exception event; where typeCode is
        /// given, each channel has the type of the model's offline command list (not that of the
        /// module that answers at address 00, the 7005's 60).
        /// </summary>
        [Theory]
        [InlineData("7011", "UI_Thermo", 1, 0)]
        [InlineData("87016", "frmStrain_Gauge", 2, 0)]
        [InlineData("7017R", "frmAI_VC", 8, 0x08)]
        [InlineData("7033D", "UI_RTD", 3, 0)]
        [InlineData("7080B", "frmPTO", 0, 0)]
        [InlineData("7083B", "frmEncoder", 0, 0)]
        [InlineData("7044", "UI_DIO", 0, 0)]
        [InlineData("tTH8", "UI_Thermistor", 8, 0)]
        [InlineData("87089", "UI_VW", 0, 0)]
        [InlineData("87211", "frmGPS", 0, 0)]
        [InlineData("87026P", "UI_AO", 6, 0)]
        [InlineData("I-87H17W", "frmAI_VC", 8, 0)]
        [InlineData("87017Z", "frmAI_VC", 20, 0)]
        public void RemoteConfig_ListedModelOpensItsWindow(string model, string window, int aiCh, byte typeCode)
        {
            bool picked = false;
            CIO io = null;
            string errors;
            List<string> boxes = new List<string>();
            ComboBox[] types = null;
            ClientPort remote = Remote((f, ids) =>
            {
                foreach (Form b in new List<Form>(System.Linq.Enumerable.Cast<Form>(Application.OpenForms)))
                    if (b.GetType().Name.Contains("MessageBox")) { boxes.Add(b.Text); b.Close(); }
                if (!picked)
                {
                    picked = true;
                    f.BeginInvoke(new Action(() =>
                    {
                        // The model's family radio (7K, 87K or tM) lists it.
                        Field<RadioButton>(f, model.StartsWith("7") ? "rdo7K" : model.StartsWith("t") ? "rdotM" : "rdo87K").Checked = true;
                        ids.SelectedItem = model;
                    }));
                    return false;
                }
                if (Window(window) == null) return false;
                io = Utility.objList[0].GetIO();
                if (typeCode != 0) types = Field<AICtrl>(Window(window), "ai").cboChType;
                return true;
            }, out errors);
            Assert.True(io != null, "no window for the " + model + "; " + errors);
            Assert.Equal(aiCh, io.module.aiCh);
            Assert.Empty(boxes);
            Assert.Equal("", errors);
            if (typeCode != 0) Assert.All(types, c => Assert.StartsWith(string.Format("[{0:X2}]", typeCode), c.Text));
            remote.Close();
        }

        /// <summary>Records and closes the message boxes; answers the save box (InputBox) and Mono's file dialogs with the file name.</summary>
        private static void Answer(List<string> boxes, string file)
        {
            foreach (Form b in new List<Form>(System.Linq.Enumerable.Cast<Form>(Application.OpenForms)))
            {
                if (b.GetType().Name.Contains("MessageBox")) { boxes.Add(b.Text); b.Close(); }
                else if (b is InputBox) Field<Button>(b, "btnOK").PerformClick();
                else if (b.GetType().Name == "DialogForm")
                    foreach (Control c in b.Controls)
                    {
                        if (c.GetType() == typeof(ComboBox)) c.Text = file;
                        if (c is Button && (c.Text.Replace("&", "") == "Save" || c.Text.Replace("&", "") == "Open")) ((Button)c).PerformClick();
                    }
            }
        }

        /// <summary>The type, baud and format codes ($002) of the module at address 00, at 9600 baud (baud code 6; 10 is 115200), through the dialog's TCP port.</summary>
        private static string Config00(Form dialog, int baud = 6)
        {
            string config = null;
            short n = 0, t = 0;
            new CIO(Field<ClientPort>(dialog, "clientP")) { useBaudrate = baud, useTimeout = 300, slotLocate = -1 }.doDCONCmd(new CmdDebug("MODULE_CONFIG"), ref n, "$002", ref config, ref t);
            return config;
        }

        /// <summary>
        /// "Write Configurations to I/O Module" in the 87018Z's offline window writes its settings to the module wired in
        /// INIT* state at address 00 (the stand-in's 87018Z, at 115200, type 01): the window reports the configuration OK
        /// and the module then reads back the window's type 00, baud code 0A and format 00.
        /// </summary>
        [Fact]
        public void RemoteConfig_WriteConfiguresTheModuleAtAddress00()
        {
            bool picked = false, written = false;
            string config = null, errors;
            List<string> boxes = new List<string>();
            ClientPort remote = Remote((f, ids) =>
            {
                Answer(boxes, null);
                Form w = Window("UI_Thermo");
                if (!picked)
                {
                    picked = true;
                    f.BeginInvoke(new Action(() => { Field<RadioButton>(f, "rdo87K").Checked = true; ids.SelectedItem = "87018Z"; }));
                }
                else if (w != null && !Var.waitFlag && !written)
                {
                    written = true;
                    w.BeginInvoke(new Action(() => Field<Button>(w, "btnSetting").PerformClick()));
                }
                else if (boxes.Contains("Configure 87018Z OK"))
                    config = Config00(f, 10);
                return config != null;
            }, out errors);
            Assert.True(boxes.Contains("Configure 87018Z OK"), "boxes: " + string.Join(" | ", boxes) + "; " + errors);
            Assert.Equal("!00000A00", config);
            remote.Close();
        }

        /// <summary>
        /// In the 7021A's offline window, an output of 5 written and made the power-on value (Set Power-On) reads back
        /// as the power-on value 5: its offline entry ("23+05.0003EF") has no channel digit.
        /// </summary>
        [Fact]
        public void RemoteConfig_7021APowerOnValueReadsBackOffline()
        {
            bool picked = false, set = false;
            short read = -1;
            float value = 0;
            string errors;
            ClientPort remote = Remote((f, ids) =>
            {
                Form w = Window("UI_AO");
                if (!picked)
                {
                    picked = true;
                    f.BeginInvoke(new Action(() => { Field<RadioButton>(f, "rdo7K").Checked = true; ids.SelectedItem = "7021A"; }));
                }
                else if (w != null && !Var.waitFlag && !set)
                {
                    set = true;
                    AOCtrl ao = Field<AOCtrl>(w, "ao");
                    w.BeginInvoke(new Action(() =>
                    {
                        Field<TextBox[]>(ao, "txtOutput")[0].Text = "5";
                        MethodInfo click = typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic);
                        click.Invoke(Field<Button[]>(ao, "btnAO")[0], new object[] { EventArgs.Empty });
                        click.Invoke(Field<Button>(ao, "btnSetPowerOn"), new object[] { EventArgs.Empty });
                        CmdDebug cmd = new CmdDebug("");
                        int hex = 0;
                        read = AOProtocol.GetPowerOn_AO(Utility.objList[0].GetIO(), ref cmd, 0, 0, ref value, ref hex);
                    }));
                }
                return read != -1;
            }, out errors);
            Assert.True(set, "no window for the 7021A; " + errors);
            Assert.Equal(0, read);
            Assert.Equal(5f, value);
            remote.Close();
        }

        /// <summary>In the 87028C's offline window, a power-on value set in hex (three digits there) reads back.</summary>
        [Fact]
        public void RemoteConfig_87028CHexPowerOnValueReadsBackOffline()
        {
            bool picked = false;
            short read = -1;
            int hex = 0;
            string errors;
            ClientPort remote = Remote((f, ids) =>
            {
                if (!picked)
                {
                    picked = true;
                    f.BeginInvoke(new Action(() => { Field<RadioButton>(f, "rdo87K").Checked = true; ids.SelectedItem = "87028C"; }));
                }
                else if (Window("UI_AO") != null && !Var.waitFlag && read == -1)
                {
                    CIO io = Utility.objList[0].GetIO();
                    CmdDebug cmd = new CmdDebug("");
                    float value = 0;
                    AOProtocol.SetPowerOn_AO(io, ref cmd, 2, 0, 0x3FF, 0);
                    try { read = AOProtocol.GetPowerOn_AO(io, ref cmd, 2, 0, ref value, ref hex); }
                    catch (ArgumentOutOfRangeException) { read = -2; }
                }
                return read != -1;
            }, out errors);
            Assert.Equal(0, read);
            Assert.Equal(0x3FF, hex);
            remote.Close();
        }

        /// <summary>
        /// "Configure I/O by File" over TCP with the file that the 7017R window's "Save configurations to the file" wrote
        /// (type 08 picked): its comments show, Next opens the 7017R's window with type 08, and its Write, with the 7005
        /// wired at 00 (its reply to $00M names another model), is refused: no "Configure 7017R OK", the 7005 keeps its 60 06 00.
        /// </summary>
        [Fact]
        public void RemoteConfig_ConfigureByFileOverTcp()
        {
            string file = "R0_7017R.ini", type = null, config = null, errors;
            System.IO.File.Delete(Document.remoteConfigPath + file);
            int stage = 0, shown = 0;
            bool commentsShown = false;
            List<string> boxes = new List<string>();
            ClientPort remote = Remote((f, ids) =>
            {
                Answer(boxes, file);
                Form w = Window("frmAI_VC");
                if (stage == 0)
                    f.BeginInvoke(new Action(() => { Field<RadioButton>(f, "rdo7K").Checked = true; ids.SelectedItem = "7017R"; }));
                else if (stage == 1 && w != null && !Var.waitFlag)
                    w.BeginInvoke(new Action(() =>
                    {
                        ComboBox types = Field<ComboBox>(w, "cboTypeCode");
                        types.SelectedIndex = types.FindString("[08]");
                        Field<iniComment>(w, "iniCtrl").btnSaveAs.PerformClick();
                    }));
                else if (stage == 2 && System.IO.File.Exists(Document.remoteConfigPath + file) && !Var.waitFlag)
                {
                    // Exit, clicked into the window as in the test above, so that the main window unloads it.
                    w.Activate();
                    for (int i = 0; i < 50 && Form.ActiveForm != w; i++) System.Threading.Thread.Sleep(20);
                    typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Field<Button>(w, "btnExit"), new object[] { EventArgs.Empty });
                }
                else if (stage == 3 && w == null && Utility.objList.Count == 0)
                    f.BeginInvoke(new Action(() => Field<Button>(f, "btnByFile").PerformClick()));
                else if (stage == 4 && (commentsShown = Field<TextBox>(f, "txtComment").Visible))
                    f.BeginInvoke(new Action(() => Field<Button>(f, "btnOK").PerformClick()));
                else if (stage == 5 && w != null && !Var.waitFlag)
                {
                    type = Field<ComboBox>(w, "cboTypeCode").Text;
                    shown = boxes.Count;
                    w.BeginInvoke(new Action(() => Field<Button>(w, "btnSetting").PerformClick()));
                }
                else
                    return boxes.Count > shown && !Var.waitFlag && (config = Config00(f)) != null;
                stage++;
                return false;
            }, out errors);
            Assert.True(commentsShown, "stage " + stage + ", no comments shown; " + errors);
            Assert.StartsWith("[08]", type);
            Assert.False(boxes.Contains("Configure 7017R OK"), "boxes: " + string.Join(" | ", boxes) + "; " + errors);
            Assert.Equal("!00600600", config);
            remote.Close();
        }

        /// <summary>
        /// "Configure I/O by File" with the file that a 97 model's window (97024U, listed under 87K) saved: Next opens
        /// its window again, with no "Not Support" event (the file's model takes the 87K command list).
        /// </summary>
        [Fact]
        public void RemoteConfig_ConfigureByFileOpensA97Model()
        {
            string file = "R0_97024U.ini", errors;
            System.IO.File.Delete(Document.remoteConfigPath + file);
            int stage = 0;
            Form first = null;
            CIO io = null;
            List<string> boxes = new List<string>();
            ClientPort remote = Remote((f, ids) =>
            {
                Answer(boxes, file);
                Form w = Window("UI_AO");
                if (stage == 0)
                    f.BeginInvoke(new Action(() => { Field<RadioButton>(f, "rdo87K").Checked = true; ids.SelectedItem = "97024U"; }));
                else if (stage == 1 && (first = w) != null && !Var.waitFlag)
                    w.BeginInvoke(new Action(() => Field<iniComment>(w, "iniCtrl").btnSaveAs.PerformClick()));
                else if (stage == 2 && System.IO.File.Exists(Document.remoteConfigPath + file) && !Var.waitFlag)
                {
                    // Exit, clicked into the window as in the tests above.
                    w.Activate();
                    for (int i = 0; i < 50 && Form.ActiveForm != w; i++) System.Threading.Thread.Sleep(20);
                    typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Field<Button>(w, "btnExit"), new object[] { EventArgs.Empty });
                }
                else if (stage == 3 && w == null)
                    f.BeginInvoke(new Action(() => Field<Button>(f, "btnByFile").PerformClick()));
                else if (stage == 4 && Field<TextBox>(f, "txtComment").Visible)
                    f.BeginInvoke(new Action(() => Field<Button>(f, "btnOK").PerformClick()));
                else if (stage == 5 && w != null && w != first && !Var.waitFlag)
                    io = Field<CIO>(w, "gIO");
                else
                    return false;
                stage++;
                return io != null;
            }, out errors);
            Assert.True(io != null, "stage " + stage + ", no window from the file; " + errors);
            Assert.Equal("97024U", io.module.ID);
            Assert.Equal("", errors);
            remote.Close();
        }

        /// <summary>
        /// Each model that the dialog's lists (7K, 87K, tM) and the RU slots offer, and whose offline command list the
        /// code builds, has a module INI whose plug-in DLL the build puts in system\ioLib.
        /// </summary>
        [Fact]
        public void RemoteConfig_ListedModelsHaveTheirModuleINI()
        {
            List<string> missing = new List<string>();
            // A missing INI is reported to the exception handlers (the main window's box); none here.
            Search.DropHandlersOfWindows();
            EventCenter.ExceptionHandler quiet = (source, msg) => { };
            EventCenter.ExceptionEvent += quiet;
            foreach (List<string> list in new[] { IOList.Load7KList(), IOList.Load87KList(), IOList.LoadtMList(), OffLineIO.Load87KList() })
                foreach (string id in list)
                {
                    CIO io = new CIO();
                    io.module.ID = id;
                    io.useProtocol = 0;
                    io.CheckProtocolSupport(ref io, false);
                    if (io.hasOfflineCmdList && !missing.Contains(id) && !(Document.LoadModuleINI(id, ref io) && System.IO.File.Exists(FileUtil.GetAppPath() + @"\system\ioLib\" + io.module.moduleDLL + ".dll")))
                        missing.Add(id);
                }
            EventCenter.ExceptionEvent -= quiet;
            Assert.True(missing.Count == 0, missing.Count + " without a module INI and its DLL: " + string.Join(", ", missing));
        }
    }
}
