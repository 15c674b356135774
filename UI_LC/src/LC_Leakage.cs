/*
 * Implements the plugin interface for a leakage form: Execute builds the form only when the module
 * ID is LC291 or iSN101, and every other member forwards to that form. Execute must succeed first,
 * because the other members dereference the form without a null check.
 */
using System;
using System.Windows.Forms;
namespace LANNOTRA
{
    class LC_Leakage : IPlugin
    {
        /// <summary>
        /// Set only by Execute for a matching module ID; for any other ID it stays null.
        /// </summary>
        private frmLeakage fio;
        public void Execute(CIO io, bool ifOffline, bool show)
        {
            try
            {
                if (io.module.ID == "LC291" || io.module.ID == "iSN101")
                {
                    fio = new frmLeakage(io, ifOffline);
                    // With show false the form is created and refreshed but never displayed.
                    if (!show)
                    {
                        DoRefresh();
                    }
                    else
                    {
                        // doModel picks a modal, blocking dialog over a modeless window.
                        if (io.doModel) fio.ShowDialog(); else fio.Show();
                    }
                }
            }
            catch (Exception e)
            {
                // The ID is joined with no space, giving for example "LC291Load Form Failed".
                EventCenter.Raise(io.module.ID + "Load Form Failed", e.Message);
            }
        }

        public void ExecuteClientP(ClientPort clientP, bool show)
        {

        }

        public void SaveOffline()
        {
            fio.SaveOffCmd();
        }

        public void DoRefresh()
        {
            fio.UIRefresh();
        }

        public uint Update()
        {
            // Passes on the form's monitor result unchanged.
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
