/*
 * Adapts an I/O module form to IPlugin: Execute builds the frmRemote_8KUIO window from the given
 * CIO, and every other member either forwards to that window or reads one of its flags. Execute
 * must run before any other member, since fio is assigned nowhere else.
 */
namespace LANNOTRA
{
    using IOModule;
    using System;
    using System.Windows.Forms;
    using Utility;

    public class DCON_8KUIO : IPlugin
    {
        private frmRemote_8KUIO fio;

        public bool CanShutDown()
        {
            return this.fio.canShutdown;
        }

        public bool CanUpdate()
        {
            return this.fio.updateFinished;
        }

        public void DoActivate()
        {
            this.fio.UI_Activated();
        }

        public void DoRefresh()
        {
            this.fio.UIRefresh();
        }

        public void Execute(CIO io, bool ifOffline, bool show)
        {
            try
            {
                // If the constructor throws, the form is neither shown nor refreshed, and the
                // exception message is raised through EventCenter under the module ID followed by
                // "Load Form Failed".
                this.fio = new frmRemote_8KUIO(io, ifOffline);
                if (show)
                {
                    this.fio.Show();
                }
                else
                {
                    // When the form is not shown, it still gets one UIRefresh call.
                    this.DoRefresh();
                }
            }
            catch (Exception exception)
            {
                EventCenter.Raise(io.module.ID + "Load Form Failed", exception.Message);
            }
        }

        public bool GetFocus()
        {
            return this.fio.gotFocus;
        }

        public CIO GetIO()
        {
            return this.fio.gIO;
        }

        public void OnConfigEvent(int grade, string title, string message)
        {
            this.fio.OnConfigEvent(grade, title, message);
        }

        public void OnExceptionMessage(string exceptionSource, string msg)
        {
            this.fio.OnExceptionMessage(exceptionSource, msg);
        }

        public void OnUpdateMessage(string msg)
        {
        }

        public void SaveOffline()
        {
        }

        public void Shutdown()
        {
            // fio still refers to the disposed form afterwards.
            this.fio.Dispose();
        }

        public uint Update()
        {
            return this.fio.RunMonitor();
        }
    }
}
