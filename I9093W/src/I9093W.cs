/*
 * Wraps a frmI9093W form in the IPlugin interface. Execute builds the form from the given CIO and
 * either shows it (modal when io.doModel is set) or calls DoRefresh. Most later members forward to
 * that form's fields or handlers, so they depend on Execute having assigned it first.
 */
using System;
using System.Windows.Forms;


namespace LANNOTRA
{
    public class I9093W : IPlugin
    {
        /// <summary>
        /// Assigned only in Execute, so it stays null until Execute succeeds.
        /// </summary>
        frmI9093W fio;

        public void Execute(CIO io, bool ifOffline, bool show)
        {
            try
            {
                fio = new frmI9093W(io);
                // When show is false, no form is displayed, and because DoRefresh is empty the
                // form is only constructed.
                if (!show)
                {
                    this.DoRefresh();
                }
                else
                {
                  
                    if (io.doModel)
                    {
                        fio.ShowDialog();
                    }
                    else
                        fio.Show();
                }
            }
            catch (Exception ex)
            {
                // Failures while creating or showing the form are reported through EventCenter,
                // with the module ID prefixed to the title, and are not rethrown.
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
        public void OnExceptionMessage(String exceptionSource, String msg)
        {
            fio.OnExceptionMessage(exceptionSource, msg);
        }
        public void OnConfigEvent(Int32 grade, String title, String message)
        {
            fio.OnConfigEvent(grade, title, message);
        }
        public void OnUpdateMessage(String msg)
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
