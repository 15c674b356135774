/*
 * Wraps one frmiSN301 form in the IPlugin contract. Execute builds the form and either shows it or
 * just refreshes it, and every other member forwards to that form, so Execute must run first. Form
 * creation failures are raised through EventCenter instead of propagating.
 */
using System;


namespace LANNOTRA
{
    class iSN301 : IPlugin
    {
        private frmiSN301 fio;


        public void Execute(CIO io, bool ifOffline, bool show)
        {
            try
            {
                fio = new frmiSN301(io, ifOffline);
                if (show)
                {
                    // ShowDialog blocks until the form closes, while Show returns immediately.
                    if (io.doModel)
                        fio.ShowDialog();
                    else
                        fio.Show();
                }
                else
                {
                    DoRefresh();
                }
            }
            catch (System.Exception e)
            {
                // The message passed is the exception text, under a title built from the module
                // ID.
                EventCenter.Raise(io.module.ID + "Load Form Failed", e.Message);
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
            fio.UIRefresh();
        }
        public uint Update()
        {
            // The monitor result is passed back unchanged.
            return fio.RunMonitor();
        }
        public bool CanShutDown()
        {
            return fio.canShutdown;
        }
        public void Shutdown()
        {
            // CanShutDown's flag is not checked here before disposing.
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
