/*
 * Adapts a frmRemote_8K_88 form to the IPlugin contract: Execute builds the form from a CIO and
 * then either refreshes it or shows it, modally when io.doModel is set. Every other member except
 * the three empty ones forwards to that form or reads its state, so they rely on Execute having
 * assigned fio first.
 */
using System;
using System.Windows.Forms;
using System.Xml.XPath;

namespace LANNOTRA
{
    public class DCON_8K88 : IPlugin
    {
        public DCON_8K88() { }

        /// <summary>
        /// Assigned only in Execute, which replaces it with a new form on each call.
        /// </summary>
        private frmRemote_8K_88 fio;

        #region IPlugin 成员

        public void Execute(CIO io, bool ifOffline, bool show)
        {
            try
            {
                fio = new frmRemote_8K_88(io, ifOffline);
                // When show is false the form is created but never displayed; only its UIRefresh
                // runs.
                if (!show)
                {
                    DoRefresh();
                }
                else if (io.doModel)
                {
                    fio.ShowDialog();
                }
                else
                {
                    fio.Show();
                }
            }
            catch (Exception ex)
            {
                // A failed load is reported through EventCenter under the module ID instead of
                // reaching the caller.
                EventCenter.Raise(io.module.ID + "Load Form Failed", ex.Message);
            }
        }

        public void ExecuteClientP(ClientPort clientP, bool show) { }

        public void SaveOffline() { }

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
        #endregion
    }
}
