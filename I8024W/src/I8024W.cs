/*
 * Wraps a frmI8024W form as a plugin: Execute builds the form from the given CIO, and the other
 * members forward polling, shutdown, messages and focus queries to it. The field is only assigned
 * in Execute, so every forwarding member relies on Execute having run first.
 */
using System;
using System.Windows.Forms;

namespace LANNOTRA
{
    public class I8024W : IPlugin
    {
        /// <summary>
        /// Replaced with a new form on each Execute call.
        /// </summary>
        frmI8024W fio;

        public void Execute(CIO io, bool ifOffline, bool show)
        {
            try
            {
                fio = new frmI8024W(io);

                // With show false, the form is created but not displayed, and the empty DoRefresh
                // runs instead.
                if (show == false)
                {
                    DoRefresh();
                }
                else
                {
                    // ShowDialog blocks until the form closes, while Show returns at once.
                    if (io.doModel == true)
                        fio.ShowDialog();
                    else
                        fio.Show();
                }
            }
            catch (Exception ex)
            {
                // Any failure, including one in the form's constructor, is reported with the
                // module ID prefixed to the title and is not rethrown.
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
