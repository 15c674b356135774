/*
 * Wraps a remote DIO form as a plugin: Execute builds the form, and the host's refresh,
 * monitoring, shutdown, focus and event calls are forwarded to it. Every non-empty method other
 * than Execute uses the form field, so Execute must succeed first.
 */
using System;
using System.Windows.Forms;

namespace LANNOTRA
{
    public class DCON_DIO : IPlugin
    {
        /// <summary>
        /// Set only by Execute, and each call replaces it with a new form.
        /// </summary>
        private frmRemote8KDIO fio;

        public void Execute(CIO io, bool ifOffline, bool show)
        {
            try
            {
                // load & show form of DCON_DIO
                fio = new frmRemote8KDIO(io, ifOffline);
                // Hidden mode builds the form without showing it and runs only its UI refresh.
                if (!show)   // running mode
                {
                    // update config to execute variable expression
                    DoRefresh();
                }
                else
                {
                    fio.Show();
                }
            }
            catch (Exception exc)
            {
                // A failure is reported with the module ID as a prefix rather than rethrown; if
                // the constructor threw, fio keeps its earlier value.
                EventCenter.Raise(io.module.ID + "Load Form Failed", exc.Message);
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
            // update config to execute variable expression
            fio.UIRefresh();
        }

        public UInt32 Update()
        {
            // Passes the form's monitor result back to the host unchanged.
            return fio.RunMonitor();
        }

        public bool CanShutDown()
        {
            return fio.canShutdown;
        }

        public void Shutdown()
        {
            // close form of DCON_DIO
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
            return (fio.updateFinished);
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
