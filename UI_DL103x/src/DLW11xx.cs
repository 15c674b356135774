/*
 * Bridges a frmDLW11xx form to the IPlugin interface. Execute builds the form from a CIO and
 * offline flag and displays or refreshes it. The other members read the form's flags or forward
 * messages and commands to it, so they all assume fio holds a form from a successful Execute.
 * Shutdown disposes the form but leaves fio set.
 */
namespace LANNOTRA
{
    using System;
    using System.Resources;
    using System.Windows.Forms;
    public class DLW11xx : IPlugin
    {
        /// <summary>
        /// Null until the first Execute succeeds; replaced on every later one.
        /// </summary>
        private frmDLW11xx fio;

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
                this.fio = new frmDLW11xx(io, ifOffline);
                // io.doModel selects a modal dialog that blocks this call or a modeless window;
                // with show false nothing is shown and the form is only refreshed.
                if (show)
                {
                    if (io.doModel)
                    {
                        this.fio.ShowDialog();
                    }
                    else
                    {
                        this.fio.Show();
                    }
                }
                else
                {
                    this.DoRefresh();
                }
            }
            catch (Exception exception)
            {
                // Catches errors from construction, display or refresh; the event name is the
                // module ID followed by the text, which has spaces at both ends.
                EventCenter.Raise(io.module.ID + " Load Form Failed ", exception.Message);
            }
        }

        public void ExecuteClientP(ClientPort clientP, bool show)
        {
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
            this.fio.SaveOffCmd();
        }

        public void Shutdown()
        {
            this.fio.Dispose();
        }

        public uint Update()
        {
            return this.fio.RunMonitor();
        }
    }
}
