/*
 * Wraps a frm_Logger form as a plugin: Execute creates the form and, when show is true, shows it
 * modally and disposes it once it closes. CanShutDown, GetIO and Shutdown all use that same form,
 * so Execute must run before them, while the other callbacks are empty or return fixed values.
 */
using System;
using System.Windows.Forms;
namespace LANNOTRA
{
    public class Logger:IPlugin
    {
        /// <summary>
        /// Assigned only in Execute, so each call replaces the previous form reference with a new
        /// one.
        /// </summary>
        private frm_Logger fio;

        public void Execute(CIO io, bool ifOffline, bool show)
        {
            try
            {
                fio = new frm_Logger();
                // With show false the form is created but neither shown nor disposed here, and
                // only DoRefresh runs.
                if(show == false){
                    DoRefresh();
                    return;
                }
                // Blocks until the dialog closes, and its result is not used.
                if(fio.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
                }
                fio.Dispose();
            }
            catch(Exception ex)
            {
                // The module ID is joined straight onto the text with no separator.
                EventCenter.Raise(io.module.ID+ "Load Form Failed", ex.Message);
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
            return 0;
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
        }

        public void OnConfigEvent(int grade, string title, string message)
        {
        }

        public void OnUpdateMessage(string msg)
        {
        }

        public CIO GetIO()
        {
            return fio.gIO;
        }
        public bool CanUpdate() { return false; }

        public void DoActivate()
        {
        }

        public bool GetFocus()
        {
            return true;
        }
    }
}
