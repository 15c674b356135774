/*
 * Adapts the host's plugin calls to a UI_AO form: Execute creates the form, and every other member
 * forwards its call or query to that form. Execute must therefore run before any other member.
 */
using System;
using System.Windows.Forms;

  
namespace LANNOTRA
{
    public class AO : IPlugin
    {
        UI_AO fio;
        public void Execute(CIO io, bool ifOffline, bool show)
        {
            try
            {
                fio = new UI_AO(io, ifOffline);

                // When show is false, the form is still built but never displayed; it is refreshed
                // once so its data is current.
                if (!show) { DoRefresh(); return; }

                // doModel selects a modal ShowDialog, which blocks until the form closes, instead
                // of a modeless Show.
                if (io.doModel)
                    fio.ShowDialog();
                else
                    fio.Show();

            }
            catch (System.Exception ex)
            {
                // A construction or display failure is reported through EventCenter, tagged with
                // the module ID, rather than thrown to the host.
                EventCenter.Raise(io.module.ID + " Load Form Failed", ex.Message);
            }
        }

        public void ExecuteClientP(ClientPort clientP, bool show)
        {
        }

        public void SaveOffline()
        {
            fio.SaveOffCmd();
        }

        public void DoRefresh()
        {
            fio.UIRefresh();
        }

        public uint Update()
        {
            return fio.RunMonitor();
        }

        public bool CanShutDown()
        {
            return fio.canShutdown;
        }

        public void Shutdown()
        {
            // Disposing the form ends the plugin's use of it.
            fio.Dispose();
        }

        public void OnExceptionMessage(string exceptionSource, string msg)
        {
            fio.OnExceptionMessage(exceptionSource, msg);
        }

        public void OnConfigEvent(int grade, string title, string message)
        {
            fio.OnConfigEvent(grade, title, message);
        }

        public void OnUpdateMessage(string msg)
        {
            fio.OnUpdateMessage(msg);
        }

        public CIO GetIO()
        {
            return fio.gIO;
        }

        public bool CanUpdate()
        {
            return fio.updateFinished;
        }

        public void DoActivate()
        {
            fio.UI_Activated();
        }

        public bool GetFocus()
        {
            return fio.gotFocus;
        }
    }
}
