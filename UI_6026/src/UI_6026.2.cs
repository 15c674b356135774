/*
 * Adapts one frmUI6026 form to the IPlugin interface by forwarding each plugin call to the form
 * held in fio. Execute must run first, because it creates that form; every other member except
 * SaveOffline reads fio. Execute either refreshes the form without showing it or shows it, and
 * reports construction failures through EventCenter.
 */
namespace LANNOTRA
{
    using System;

    public class UI_6026 : IPlugin
    {
        private frmUI6026 fio;

        public bool CanShutDown()
        {
            return this.fio.canShutdown;
        }

        public bool CanUpdate()
        {
            return this.fio.updateFinished;
        }

        public void DoActivate()
        {
            this.fio.UI_Activated();
        }

        public void DoRefresh()
        {
            this.fio.UIRefresh();
        }

        public void Execute(CIO io, bool ifOffline, bool show)
        {
            try
            {
                // Each call replaces any form created by an earlier call.
                this.fio = new frmUI6026(io, ifOffline);
                if (!show)
                {
                    this.DoRefresh();
                }
                else
                {
                    this.fio.Show();
                }
            }
            catch (Exception exception)
            {
                // The event name is the module ID with "Load Form Failed" appended directly, and
                // the exception message is passed as the detail.
                EventCenter.Raise(io.module.ID + "Load Form Failed", exception.Message);
            }
        }

        public bool GetFocus()
        {
            return this.fio.gotFocus;
        }

        public CIO GetIO()
        {
            return this.fio.gIO;
        }

        public void OnConfigEvent(int grade, string title, string message)
        {
            this.fio.OnConfigEvent(grade, title, message);
        }

        public void OnExceptionMessage(string exceptionSource, string msg)
        {
            this.fio.OnExceptionMessage(exceptionSource, msg);
        }

        public void OnUpdateMessage(string msg)
        {
            this.fio.OnUpdateMessage(msg);
        }

        public void SaveOffline()
        {
        }

        public void Shutdown()
        {
            // The disposed form stays in fio until Execute runs again.
            this.fio.Dispose();
        }

        public uint Update()
        {
            return this.fio.RunMonitor();
        }
    }
}
