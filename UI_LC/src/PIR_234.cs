/*
 * Adapts the plug-in interface to a frmPIR234 window. Execute builds the window and either shows
 * it, modal when io.doModel is set, or, when show is false, only runs one settings refresh. Every
 * other member forwards to that window or reads its public flags, so Execute must have created fio
 * before any of them is called.
 */
using System;

namespace LANNOTRA
{
    /// <summary>
    /// The plug-in of the PIR-234 (module INI PIR234.ini, CLASS=PIR_234): opens frmPIR234 as PIR_231
    /// opens frmPIR231.
    /// </summary>
    public class PIR_234 : IPlugin
    {
        private frmPIR234 fio;

        public void Execute(CIO io, bool ifOffline, bool show)
        {
            try
            {
                fio = new frmPIR234(io, ifOffline);
                // With show false the window is created but never displayed, so Load and Activated
                // do not run; only UIRefresh reads the module settings.
                if (!show) { DoRefresh(); return; }
                if (io.doModel) fio.ShowDialog(); else fio.Show();
            }
            catch (Exception excep)
            {
                // Construction errors are reported through EventCenter under the module ID and are
                // not rethrown.
                EventCenter.Raise(io.module.ID + "Load Form Failed", excep.Message);
            }
        }

        public void ExecuteClientP(ClientPort clientP, bool show) { }
        public void SaveOffline() { fio.SaveOffCmd(); }
        public void DoRefresh() { fio.UIRefresh(); }
        /// <summary>
        /// The returned value is the ticks the window's last polling pass took, as measured by
        /// RunMonitor.
        /// </summary>
        public uint Update() { return fio.RunMonitor(); }
        public bool CanShutDown() { return fio.canShutdown; }
        public void Shutdown() { fio.Dispose(); }
        public void OnExceptionMessage(string exceptionSource, string msg) { fio.OnExceptionMessage(exceptionSource, msg); }
        public void OnConfigEvent(int grade, string title, string message) { fio.OnConfigEvent(grade, title, message); }
        public void OnUpdateMessage(string msg) { fio.OnUpdateMessage(msg); }
        public CIO GetIO() { return fio.gIO; }
        public bool CanUpdate() { return fio.updateFinished; }
        public void DoActivate() { fio.UI_Activated(); }
        public bool GetFocus() { return fio.gotFocus; }
    }
}
