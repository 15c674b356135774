/*
 * Wraps a form in the IPlugin interface. Execute builds the form from the given CIO and either
 * shows it or calls DoRefresh, and most other members forward straight to that form's methods or
 * fields. The form sits in one field, so Execute must succeed before any forwarding member is
 * used, or they dereference null.
 */
using System;
using System.Windows.Forms;

namespace LANNOTRA
{
    public class I8093W : IPlugin
    {
        private frmI8093W fio;

        public void Execute(CIO io, bool ifOffline, bool show)
        {
            try
            {
                // Each call builds a fresh form, so later forwarding calls reach the most recent
                // instance.
                fio = new frmI8093W(io);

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
                // Failures are reported, not rethrown; the title joins ID and text with no
                // separator, so ID "M1" gives "M1Load Form Failed".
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
