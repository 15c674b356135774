/*
 * Wraps one frmRemote_8KCF form as a plugin. Execute builds the form and either shows it or only
 * refreshes it. The other members, except the empty SaveOffline and OnUpdateMessage, forward to
 * that form, so Execute must have succeeded before any of them is called.
 */
using System;
using System.Windows.Forms;
using IO;

namespace LANNOTRA
{
    public class DCON_8KCF : IPlugin
    {
        /// <summary>
        /// The form created by Execute, which every forwarding member targets.
        /// </summary>
        frmRemote_8KCF fio;
        public void Execute(CIO io,bool ifOffline, bool show)
        {
            try
            {
                fio = new frmRemote_8KCF(io, ifOffline);
                // With show false the form stays hidden and only its UI refresh runs.
                if (!show)
                    DoRefresh();
                else
                    fio.Show();
            }
            catch (Exception ex)
            {
                // A constructor failure is reported under the module ID instead of being rethrown.
                // In that case fio keeps its earlier value, which is null on a first call.
                EventCenter.Raise(io.module.ID + "Load Form Failed", ex.Message);
            }
        }

        public void SaveOffline() { }
        public void DoRefresh()
        {
            fio.UIRefresh();
        }
        public UInt32 Update()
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
        public void OnUpdateMessage(string msg) { }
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
