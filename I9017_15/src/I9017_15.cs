/*
 * Wraps a frm9017 form as an IPlugin, creating the form from the host's CIO in Execute and
 * forwarding host calls to it. Execute must run first, since every member that uses fio
 * dereferences it. If building or showing the form throws, the error is reported through
 * EventCenter instead of reaching the host.
 */
using System;
using System.Runtime.CompilerServices;
using System.Security;
using System.Windows.Forms;

namespace LANNOTRA
{
    public class I9017_15 : IPlugin
    {
        /// <summary>
        /// Set only in Execute, so calling any forwarding member before Execute throws
        /// NullReferenceException.
        /// </summary>
        private frm9017 fio;

        #region IPlugin Members

        public void Execute(CIO io, bool ifOffline, bool show)
        {
            try
            {
                this.fio = new frm9017(io);
                // With show false the form is created but not displayed, and DoRefresh (empty
                // here) runs instead.
                if (!show)
                {
                    DoRefresh();
                }
                else
                {
                    this.fio.Show();
                }
            }
            catch (Exception exception)
            {
                // The title joins module ID and text directly, so ID "M1" gives "M1Load Form
                // Failed".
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

        }

        public uint Update()
        {
            // Passes back whatever status value frm9017.RunMonitor produces.
            return this.fio.RunMonitor();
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
        }

        public bool GetFocus()
        {
            return this.fio.gotFocus;
        }

        #endregion
    }
}
