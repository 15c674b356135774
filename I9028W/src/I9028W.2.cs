/*
 * Wraps a frmI9028W form as an IPlugin: Execute builds the form from the given CIO and either
 * shows it or calls DoRefresh, and each later member forwards to that form or reads one of its
 * fields. Every member other than Execute dereferences fio, so Execute must have created the form
 * first or those calls throw a NullReferenceException.
 */
using System;

namespace LANNOTRA
{
    public class I9028W:IPlugin
    {
        frmI9028W fio;

        public void Execute(CIO io, bool ifOffline, bool show)
        {
            try
            {
                fio = new frmI9028W(io);
                // When show is false the form is built but never displayed, and DoRefresh runs
                // instead.
                if (show == false)
                {
                    DoRefresh();
                }
                else
                {
                    fio.Show();
                }
            }
            catch (Exception e)
            {
                // A constructor or Show failure is reported through EventCenter using the module
                // ID and exception message rather than rethrown.
                EventCenter.Raise(io.module.ID + "Load Form Failed", e.Message);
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
             // The form's RunMonitor result is passed back unchanged as the update value.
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
            this.fio.OnExceptionMessage(exceptionSource, msg);
        }

        public void OnConfigEvent(int grade, string title, string message)
        {
            this.fio.OnConfigEvent(grade, title, message);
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
    }
}
