/*
 * Wraps a frmI9093W form so the host can drive it through IPlugin. Execute builds the form around
 * the supplied CIO, and the other members forward to that form or read its flags. Execute must run
 * first, because only it assigns the form field that the other members use. When show is false,
 * the form is created but not displayed, and the empty DoRefresh runs instead.
 */
using System;
using Shortcuts;
using System.Windows.Forms;
using PortIO.NET2;
using AudioPortIO.NET2;


namespace LANNOTRA
{
    public class I9093W : IPlugin
    {
        private frmI9093W fio;

        public void Execute(CIO io, bool ifOffline, bool show)
        {
            try
            {
                fio = new frmI9093W(io);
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
                // Construction or Show failures are reported through EventCenter, with the module
                // ID prefixed to the title, and are not rethrown, so the plugin keeps whatever
                // form it held before.
                EventCenter.Raise(io.module.ID + "Load Form Failed", ex.Message);
            }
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
            // The host reads this form flag to decide whether another Update call may run.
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
