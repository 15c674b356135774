/*
 * Opens a remote configuration form for a ClientPort under the IPlugin contract, while most other
 * plugin members are empty or return fixed values. ExecuteClientP creates the form that Shutdown,
 * OnUpdateMessage and GetIO later use, so it must run before them.
 */
namespace LANNOTRA
{
    using System;
    using System.Windows.Forms;

    public class RemoteConfig : IPlugin
    {
        /// <summary>
        /// Form built by the latest ExecuteClientP call; each call replaces it.
        /// </summary>
        private frmRemoteConfig fio;

        public void Execute(CIO io, bool ifOffline, bool show)
        {
        }

        public void ExecuteClientP(ClientPort clientP, bool show)
        {
            try
            {
                this.fio = new frmRemoteConfig(clientP);
                // With show false no dialog appears; the empty DoRefresh runs and the form stays
                // undisposed.
                if (!show)
                {
                    this.DoRefresh();
                }
                else
                {
                    // ShowDialog blocks until the user closes the form, which is then disposed.
                    this.fio.ShowDialog();
                    this.fio.Dispose();
                }
            }
            catch (Exception exception)
            {
                // Zero keys the message by port number, e.g. portNum 3 gives "3Execute Form
                // Failed"; other values use IP and TCP port.
                if (clientP.CommInterface == 0)
                {
                    EventCenter.Raise(clientP.portNum.ToString() + "Execute Form Failed", exception.Message);
                }
                else
                {
                    EventCenter.Raise(clientP.IP + ":" + clientP.tcpPort.ToString() + "Execute Form Failed", exception.Message);
                }
            }
        }

        public void SaveOffline()
        {
        }

        public void DoRefresh()
        {
        }

        public uint Update()
        {
            return 100;
        }

        public bool CanShutDown()
        {
            return false;
        }

        public void Shutdown()
        {
            this.fio.Dispose();
        }

        public void OnExceptionMessage(string exceptionSource, string msg)
        {
        }

        public void OnConfigEvent(int grade, string title, string message)
        {
        }

        public void OnUpdateMessage(string msg)
        {
            this.fio.OnUpdateMessage(msg);
        }

        public CIO GetIO()
        {
            // The CIO comes from the form, not from this plugin.
            return this.fio.io;
        }

        public bool CanUpdate()
        {
            return false;
        }

        public void DoActivate()
        {
        }

        public bool GetFocus()
        {
            return true;
        }
    }
}
