/*
 * Hosts a DiCounterForm behind the IPlugin interface. Execute builds the form from a CIO and
 * either refreshes it without showing it or opens it, and every other member forwards to that
 * form. The form lives in fio, so Execute must run before any other member is called. The
 * shutdown, update and focus flags are read straight from the form's fields.
 */
using System;
using System.Drawing.Imaging;
using System.Windows.Forms;
namespace LANNOTRA
{
    public class DIPWM32 : IPlugin
    {
        /// <summary>
        /// Assigned only in Execute, and replaced by each later call to it.
        /// </summary>
        private DiCounterForm fio;
        public void Execute(CIO io, bool ifOffline, bool show)
        {
            try
            {
                fio = new DiCounterForm(io, ifOffline);
                if (!show)
                {
                    this.DoRefresh();
                }
                else
                {
                    // When io.doModel is set, ShowDialog blocks this call until the form closes;
                    // otherwise Show returns at once.
                    if (io.doModel) { fio.ShowDialog(); } else{ fio.Show(); };
                }
            }
            catch (Exception x)
            {
                // The module ID is prefixed to the event name so the failure points to this
                // module; fio may remain unset if the constructor threw.
                EventCenter.Raise(io.module.ID + "Load Form Failed", x.Message);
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

        public void OnUpdateMessage(string msg)
        {
            fio.OnUpdateMessage(msg);
        }

        public CIO GetIO()
        {
            // Hands the host the form's IoHandle, which may differ from the CIO given to Execute.
            return fio.IoHandle;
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
