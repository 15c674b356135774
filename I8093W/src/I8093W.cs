/*
 * Adapts a form-based module to the plugin interface. Execute builds the frmI8093W window around
 * the given CIO, then either calls the empty DoRefresh or shows the window, modally when
 * io.doModel is set. Most later members forward to that window for monitoring, shutdown checks,
 * messages, activation and focus, so Execute must run first: none of them check fio for null.
 */
using System;
using System.Windows.Forms;

using System.Net.Sockets; 


namespace LANNOTRA
{
    public class I8093W : IPlugin
    {
        /// <summary>
        /// Assigned only by Execute.
        /// </summary>
        private frmI8093W fio;//主窗口

        #region  nterface

        public void Execute(CIO io, bool ifOffline, bool show)
        {
            try
            {
                fio = new frmI8093W(io);
                if (!show)
                {
                    //就直接更新
                    DoRefresh();
                }
                else
                {
                    if (io.doModel)
                        fio.ShowDialog();
                    else
                        fio.Show();
                }
            }
            catch (Exception ex)
            {
                // If construction throws, fio is not assigned by this call; the error is raised
                // under the module ID.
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
            // Later forwarding calls would reach a disposed form.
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
        #endregion
    }

}
