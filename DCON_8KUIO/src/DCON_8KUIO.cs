/*
 * Adapts one frmRemote_8KUIO form to the plugin interface: Execute builds the form for a CIO and
 * either shows it or only refreshes it, and the other members pass host calls and queries through
 * to that form. Execute must run before the forwarding members, because they all dereference the
 * form it stores. Failures in building or showing the form are reported through EventCenter, keyed
 * by the module ID.
 */
using System;

namespace LANNOTRA
{
    public class DCON_8KUIO : IPlugin
    {
        /// <summary>
        /// Stays null until Execute creates the form.
        /// </summary>
        frmRemote_8KUIO fio;

        public void Execute(CIO io, bool ifOffline, bool show)
        {
            try
            {
                fio = new frmRemote_8KUIO(io, ifOffline);
                // With show false the form is built but never displayed; otherwise doModel chooses
                // a blocking ShowDialog or a modeless Show.
                if (!show)
                {
                   DoRefresh();
                }
                else if (io.doModel)
                    fio.ShowDialog();
                else
                    fio.Show();
            }
            catch (Exception ex)
            {
                //Module Load Failed
                EventCenter.Raise(io.module.ID + "Load Form Failed", ex.Message);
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
            // Needs a form already created by Execute.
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
