/*
 * Adapts a frmRU form to the IPlugin interface. Execute builds the form, then either shows it or
 * only refreshes its UI, and most other members forward straight to that form through the fio
 * field. Execute must run before the others, since they use fio. If building, refreshing or
 * showing throws, the message is raised through EventCenter with the module ID in front of the
 * event name.
 */
using System;
using System.Windows.Forms;

namespace LANNOTRA
{
    public class HotSwap : IPlugin
    {
        /// <summary>
        /// Assigned only in Execute and null until then.
        /// </summary>
        public frmRU fio;
        public void Execute(CIO io, bool ifOffline, bool show)
        {
            try
            {
                fio = new frmRU(io, ifOffline);
                // When show is false the form stays hidden, but its UI is still refreshed once.
                if (show == false)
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
                // The module ID is joined to the text with no separator.
                EventCenter.Raise(io.module.ID + "Load Form Failed", ex.Message); 

        }
        }

        public void SaveOffline()
        {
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
