/*
 * VW meets the IPlugin contract by building a UI_VW form in Execute and passing most later calls
 * (refresh, monitor update, offline save, messages, focus and shutdown state) straight to that
 * form. Execute must run first, since fio is only assigned there. Shutdown waits on the form's
 * updateFinished flag before disposing it.
 */
using System;

namespace LANNOTRA
{
    public class VW : IPlugin
    {
        UI_VW fio;
        #region IPlugin Members
        public void Execute(CIO io, bool ifOffline, bool show)
        {
            try
            {
                // Each Execute call builds a new form and replaces any earlier one held in fio.
                fio = new UI_VW(io,ifOffline);
                // With show false no window opens and the form is only refreshed; otherwise
                // doModel picks a blocking ShowDialog over a modeless Show.
                if (!show)
                    this.DoRefresh();
                else
                    if (io.doModel)
                    fio.ShowDialog();
                else
                    fio.Show();

            }
            catch (Exception ex)
            {
                // Errors are reported as an event whose key starts with the module ID and are not
                // rethrown.
                EventCenter.Raise(io.module.ID + "Load Form Failed", ex.Message);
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
            return fio.RunMonitor();
        }

        public bool CanShutDown()
        {
            return fio.canShutdown;
        }

        public void Shutdown()
        {
            // Loops with no pause until updateFinished is true, so Shutdown returns only after the
            // form is disposed.
            while (true)
                if (fio.updateFinished)
                {
                    fio.Dispose();
                    break;
                }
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
        { return fio.gIO; }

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
        #endregion
    }
}
