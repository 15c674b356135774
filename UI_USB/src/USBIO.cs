/*
 * Exposes the frmUSB window through the IPlugin contract: Execute builds the form from the host's
 * CIO and either shows it or only refreshes it, and every other method forwards to that form or
 * reads one of its public flags. Execute must run first, because each forwarder dereferences fio.
 */
using System;
using System.Windows.Forms;

using LANNOTRA;


namespace LANNOTRA
{
    public class USBIO: IPlugin
    {
        frmUSB fio;

        public void Execute(CIO io, bool ifOffline, bool show)
        {
            try
            {
                fio = new frmUSB(io, ifOffline);
                // With show false the form is created but never displayed; only its title and
                // summary refresh runs.
                if (!show)
                    DoRefresh();
                else
                    fio.Show();
            }
            catch (Exception ex)
            {
                // Construction failures are raised through EventCenter under the module ID instead
                // of rethrown, so fio keeps its earlier value.
                EventCenter.Raise(io.module.ID + "Load Form Failed", ex.Message);
            }
        }

        public void ExecuteClientP(ClientPort client, bool show)
        {
        }

        public void SaveOffline()
        { }


        public void DoRefresh()
        { fio.UIRefresh(); }

        public uint Update()
        { return fio.RunMonitor(); }

        public bool CanShutDown()
        { return fio.canShutdown; }

        public void Shutdown()
        { fio.Dispose(); }

        public void OnExceptionMessage(string exceptionSource, string msg)
        { fio.OnExceptionMessage(exceptionSource, msg); }

        public void OnConfigEvent(int grade, string title, string message)
        { fio.OnConfigEvent(grade, title, message); }

        public void OnUpdateMessage(string msg)
        { fio.OnUpdateMessage(msg); }

        public CIO GetIO()
        { return fio.gIO; }

        public bool CanUpdate()
        { return fio.updateFinished; }

        public void DoActivate()
        { fio.UI_Activated(); }

        public bool GetFocus()
        { return fio.gotFocus; }
    }
}
