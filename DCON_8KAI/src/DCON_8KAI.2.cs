/*
 * Wraps one frmRemote8KAI form as a plugin. Execute builds the form from the given CIO and offline
 * flag, then either shows it or only refreshes it. Every other member forwards to that form or
 * reads one of its flags, so Execute has to run first.
 */
using System;
using System.Windows.Forms;

namespace LANNOTRA
{
    public class DCON_8KAI : IPlugin
    {
        #region private variable area
        /// <summary>
        /// Assigned only in Execute. The other members use it without a null check.
        /// </summary>
        frmRemote8KAI fio;
        #endregion

        #region public method area

        public void Execute(CIO io, bool ifOffline, bool show)
        {
            try
            {
                fio = new frmRemote8KAI(io, ifOffline);

                // With show false the form is built and refreshed but never displayed.
                if (!show)
                {
                    DoRefresh();
                }
                else
                {
                    fio.Show();
                }
            }
            catch (Exception ex)
            {
                // Errors from building or refreshing are reported through EventCenter, with the
                // module ID in front of the title, and are not rethrown. If construction failed,
                // fio keeps its earlier value.
                EventCenter.Raise(io.module.ID + "Load Form Failed", ex.Message);
            }

        }

        /// <summary>
        /// Save parameters from online to offline
        /// </summary>
        public void SaveOffline()
        {
            return;
        }

        public void DoRefresh()
        {
            fio.UIRefresh();
        }

        /// <summary>
        /// Execut update.
        /// </summary>
        public uint Update()
        {
            return this.fio.RunMonitor();
        }

        /// <summary>
        /// Query plugin or system if can shut down.
        /// </summary>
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
        }

        public void OnUpdateMessage(string msg)
        {
            return;
        }

        public CIO GetIO()
        {
            return this.fio.gIO;
        }

        public bool CanUpdate()
        {
            // Reports the form's updateFinished flag, not whether an update could start now.
            return this.fio.updateFinished;
        }

        public void DoActivate()
        {
            fio.UI_Activated();
        }

        #endregion
        #region PROPERTY

        public bool GetFocus()
        {
            return this.fio.gotFocus;
        }

        #endregion
    }
}
