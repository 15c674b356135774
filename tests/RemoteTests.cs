using System;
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

        [Fact]
        public void RemoteConfig_ConnectsToARemotePortOverTcp()
        {
            ClientPort remote = null;
            int models = 0;
            bool opened = false;
            string errors = string.Empty;
            Plugin.Run(() =>
            {
                Utility.Init();
                ClientPool.LoadPacPortList();
                EventCenter.ExceptionHandler onError = (source, msg) => errors += source + ": " + msg + " | ";
                EventCenter.ExceptionEvent += onError;
                Timer driver = new Timer { Interval = 300 };
                driver.Tick += (s, e) =>
                {
                    foreach (Form f in Application.OpenForms)
                    {
                        if (f.GetType().Name == "frmRemoteTCP" && f.Visible)
                        {
                            Field<ComboBox>(f, "cboRemoteCOM").SelectedItem = "COM7";
                            Field<TextBox>(f, "txtIP").Text = "127.0.0.1";
                            Field<Button>(f, "btnOK").PerformClick();
                            return;
                        }
                    }
                    foreach (Form f in Application.OpenForms)
                    {
                        if (f.GetType().Name == "frmRemoteConfig" && f.Visible)
                        {
                            ComboBox ports = Field<ComboBox>(f, "cboComport");
                            if ((string)ports.SelectedItem != "TCP")
                            {
                                // The TCP entry opens frmRemoteTCP modally; this tick must end first so that the timer drives it.
                                f.BeginInvoke(new Action(() => ports.SelectedItem = "TCP"));
                                return;
                            }
                            ComboBox ids = Field<ComboBox>(f, "cboRemoteID");
                            if (remote == null)
                            {
                                remote = Field<ClientPort>(f, "clientP");
                                Field<Button>(f, "btnConfig").PerformClick();
                                models = ids.Items.Count;
                                // A model picked: its window reads the module at address 00 over the TCP port.
                                f.BeginInvoke(new Action(() => ids.SelectedItem = "7005"));
                                return;
                            }
                            foreach (Form w in Application.OpenForms)
                            {
                                if (w.GetType().Name != "UI_Thermistor") continue;
                                opened = true;
                                driver.Stop();
                                w.Close();
                                f.Close();
                                return;
                            }
                        }
                    }
                };
                driver.Start();
                Assert.True(Utility.LoadDLL_WithClientP(ClientPool.GetClientPort((short)7) ?? new ClientPort((short)7),
                    Platform.GetAppPath() + @"\system\ioLib\UI_Remote.dll", "LANNOTRA", "RemoteConfig"), errors);
                driver.Stop();
                // A window closed by the driver while it was still loading is closed now, so that it reads nothing during later tests.
                foreach (Form w in new System.Collections.Generic.List<Form>(System.Linq.Enumerable.Cast<Form>(Application.OpenForms)))
                    if (w.GetType().Name == "UI_Thermistor") w.Close();
                Application.DoEvents();
                // The TCP port keeps COM7's port number: out of the pool, so that later searches on COM7 do not go over TCP.
                ClientPool.clientList.Remove(remote);
                EventCenter.ExceptionEvent -= onError;
            });
            Assert.True(remote != null, errors);
            Assert.Equal(10007, remote.tcpPort);
            Assert.Equal("127.0.0.1", remote.IP);
            Assert.True(remote.opened);
            Assert.True(models > 1, "no models listed");
            Assert.True(opened, "no window for the 7005 at address 00");
            remote.Close();
        }
    }
}
