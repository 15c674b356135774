/*
 * Adapts the IPlugin interface to one frmDL110 form. Execute builds the form from the given CIO
 * and offline flag, then either refreshes it without showing it or displays it. Every other member
 * passes straight through to that form, so they all need an earlier Execute to have built it. If
 * building the form throws, the error is raised through EventCenter and the field keeps its
 * previous value.
 */
using System;

namespace LANNOTRA
{
    /// <summary>
    /// DL302
    /// </summary>
    public class DL_110 : IPlugin
    {
        frmDL110 fio;

        public void Execute(CIO io, bool ifOffline, bool show)
        {
            try
            {
                fio = new frmDL110(io, ifOffline);
                // When show is false, the form is refreshed but never displayed.
                if (!show)
                {
                    DoRefresh();
                }
                else
                {
                    // ShowDialog blocks until the form closes, while Show returns at once.
                    if (io.doModel) fio.ShowDialog();
                    else fio.Show();
                }
            }
            catch (Exception e)
            {
                // The key joins the module ID and text with no space, so ID "M1" gives "M1Load
                // Form Failed".
                EventCenter.Raise(io.module.ID + "Load Form Failed", e.Message);
            }
        }
        /// <summary>
        /// This does nothing, so this plugin is driven only through Execute.
        /// </summary>
        public void ExecuteClientP(ClientPort clientP,bool show){}
         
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
            return fio.RunMonitor();
        }
        public bool CanShutDown()
        {
             return fio.canShutdown;
        }
        public void Shutdown()
        {
            // After this call, the other members still use the disposed form.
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
