/*
 * Adapts the host's plugin interface to a single form. Execute builds that form from the supplied
 * CIO, then either refreshes it without displaying it or shows it modally or modelessly. Every
 * other member forwards to the same form, so Execute must run first, since the field is null until
 * then.
 */
using System;
using System.Windows.Forms;
using LANNOTRA;

namespace LANNOTRA
{
    public class UI_6026 : IPlugin
    {
        private frmUI6026 fio;
        public void Execute(CIO io, bool ifOffline, bool show)
        {
            try
            {
                fio = new frmUI6026(io, ifOffline);
                // With show false the form is never displayed; only its refresh runs.
                if (show == false)
                {
                    this.DoRefresh();
                }
                else
                {
                    // When doModel is true, ShowDialog blocks until the form closes; Show returns
                    // at once.
                    if (io.doModel == true)
                        this.fio.ShowDialog();
                    else
                        this.fio.Show();
                }
            }
            catch (Exception exception)
            {
                // Errors from building or showing the form are reported as an event, with the
                // module ID prefixed to the title, and are not rethrown.
                EventCenter.Raise(io.module.ID + "Load Form Failed", exception.Message);
            }
        }

        public void ExecuteClientP(ClientPort clientP, bool show)
        {

        }

        public void SaveOffline()
        {

        }

        public void DoRefresh()
        {
            this.fio.UIRefresh();
        }

        public uint Update()
        {
            return this.fio.RunMonitor();
        }

        public bool CanShutDown()
        {
            return this.fio.canShutdown;
        }

        public void Shutdown()
        {
            this.fio.Dispose();
        }

        public void OnExceptionMessage(string exceptionSource, string msg)
        {
            this.fio.OnExceptionMessage(exceptionSource, msg);
        }

        public void OnConfigEvent(int grade, string title, string message)
        {
            this.fio.OnConfigEvent(grade, title, message);
            return;
        }

        public void OnUpdateMessage(string msg)
        {
            this.fio.OnUpdateMessage(msg);
        }

        public CIO GetIO()
        {
            return this.fio.gIO;
        }

        public bool CanUpdate()
        {
            return this.fio.updateFinished;
        }

        public void DoActivate()
        {
            this.fio.UI_Activated();
            return;
        }

        public bool GetFocus()
        {
            return this.fio.gotFocus;
        }
    }
}
