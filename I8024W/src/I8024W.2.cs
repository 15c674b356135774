/*
 * Adapts the frmI8024W form to the IPlugin contract: Execute builds the form from the given CIO,
 * and the other members forward to that form's fields or methods. Execute must run first, because
 * fio stays null until it does.
 */
using System;
using System.Windows.Forms;
using IOModule;
namespace LANNOTRA
{
    public class I8024W : IPlugin
    {
        frmI8024W fio;
        public void Execute(CIO io, bool ifOffline, bool show)
        {
            try
            {
                // Each call builds a new form and replaces any form already held in fio.
                fio = new frmI8024W(io);
                if (show == false)
                {
                    // With show false the form is created but not displayed; DoRefresh has an
                    // empty body here.
                    DoRefresh();
                }
                else
                {
                    fio.Show();
                }
            }
            catch(Exception ex)
            {
                // The module ID is joined directly to "Load Form Failed", and the exception text
                // is passed separately.
                EventCenter.Raise(io.module.ID+"Load Form Failed", ex.Message);
            }
        }
        public void SaveOffline()
        { }
        public void DoRefresh()
        { }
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
