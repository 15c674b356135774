/*
 * Wraps a frmI8014W form as an IPlugin. Execute builds the form for the given CIO and either shows
 * it or calls DoRefresh, and later calls forward monitoring, shutdown, message and activation
 * requests to that form. Every member except Execute, SaveOffline and DoRefresh dereferences fio,
 * so a successful Execute must come first.
 */
using System;

using LANNOTRA.Platform;
using System.Windows.Forms;

using pac_Notify;

namespace LANNOTRA
{
    public class I8014W : IPlugin
    {
        private frmI8014W fio;

        public void Execute(CIO io, bool ifOffline, bool show)
        {
            try
            {
                fio = new frmI8014W(io);
                // With show false, the form is created but never displayed, and the DoRefresh
                // called here is empty.
                if (!show)
                {
                    DoRefresh();
                }
                else
                {
                    fio.Show();
                }
            }
            catch (Exception err)
            {
                // The event title is the module ID joined directly to the text, with no separator.
                EventCenter.Raise(io.module.ID + "Load Form Failed", err.Message);
            }
        }

        public void SaveOffline()
        {}

        public void DoRefresh()
        { }

        public uint Update()
        {
            // The form's RunMonitor result is passed back unchanged.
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
