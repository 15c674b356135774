/*
 * Adapts a remote I/O form to the IPlugin host interface. Execute builds the form from the CIO and
 * the offline flag, and the other members forward to that form. Execute must run first, because
 * those members use the field it sets.
 */
using System;
using System.Windows.Forms;
using Utility;
using IOModule;

namespace LANNOTRA
{
    public class DCON_8K88 : IOModule.IPlugin
    {
        /// <summary>
        /// Set only by Execute. If the constructor throws, it is not assigned.
        /// </summary>
        frmRemote_8K_88 fio;

        public void Execute(CIO io, bool ifOffline, bool show) //Load Resource
        {
            try
            {
                fio = new frmRemote_8K_88(io,ifOffline);

                // When show is false, the form is built but not displayed, and its UI is refreshed
                // once instead.
                if (!show)
                {
                    this.DoRefresh();
                }
                else
                {
                    fio.Show();
                }
            }
            catch (Exception ex)
            {
                // The event key is the module ID with "Load Form Failed" appended directly, with
                // no separator.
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
            // Returns the form's monitor result unchanged.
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
