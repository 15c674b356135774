/*
 * Exposes a form-based monitor as a plugin: Execute builds a frmI8088W from the supplied CIO, and
 * the other members forward to that form or read its flags. Execute must therefore run before any
 * member that reads fio, and Shutdown disposes the form.
 */
namespace LANNOTRA
{
    using System;
    using System.Windows.Forms;

    public class I8088W : IPlugin
    {
        /// <summary>
        /// Set only by Execute; a later Execute call replaces it.
        /// </summary>
        private frmI8088W fio;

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
        }

        public void Execute(CIO io, bool ifOffline, bool show)
        {
            try
            {
                this.fio = new frmI8088W(io);
                if (show)
                {
                    // doModel chooses ShowDialog, which blocks until the form closes, over Show,
                    // which returns at once.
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
                    // DoRefresh is empty, so a hidden run only constructs the form.
                    this.DoRefresh();
                }
            }
            catch (Exception exception)
            {
                // Failures are reported, not rethrown, under a key made of the module ID followed
                // by this text.
                EventCenter.Raise(io.module.ID + "Load Form Failed", exception.Message);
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
