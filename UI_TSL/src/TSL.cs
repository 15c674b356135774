/*
 * Wraps a frmTSL form as a plugin: Execute builds the form, and the other members forward their
 * calls to it. Execute assigns fio only when the module's diCh is 4, so every other member relies
 * on a successful Execute call having come first.
 */
using System;
using System.Windows.Forms;

namespace LANNOTRA
{

    public class TSL : IPlugin
    {
        private frmTSL fio;
        public void Execute(CIO io, bool ifOffline, bool show)
        {
            try
            {
                // For any other diCh value nothing is created, and fio keeps its earlier value.
                if (io.module.diCh == 4)
                {
                    fio = new frmTSL(io, ifOffline);
                    // When show is false the form is refreshed but not displayed.
                    if (show == false)
                        DoRefresh();
                    else
                    {
                        // doModel chooses a modal ShowDialog, which blocks until the form closes,
                        // over a non-blocking Show.
                        if (io.doModel == true)
                            fio.ShowDialog();
                        else
                            fio.Show();
                    }
                }
            }
            catch (System.Exception e)
            {
                // The module ID is put before the event title, so the failure can be traced to its
                // module.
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
            return fio.RunMonitor();
        }
        public bool CanShutDown()
        {
            return fio.canShutdown;
        }
        public void Shutdown()
        {
            // This loops without pausing until the form reports updateFinished, and only then
            // disposes it.
            while (true)
            {
                if (fio.updateFinished)
                {
                    fio.Dispose();
                    return;
                }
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
