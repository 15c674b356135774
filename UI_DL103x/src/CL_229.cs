/*
 * Implements IPlugin by building one frmCL229 in Execute and passing every later call, whether
 * refresh, monitoring, shutdown checks or messages, to that window's own members.
 */
namespace LANNOTRA
{
    using System;

    /// <summary>
    /// The plug-in class of the CL-229 controller (module INI CL229.ini: CLASS=CL_229): opens frmCL229
    /// as CL_212 opens frmCL212. Execute must run first; the other members use its window.
    /// </summary>
    public class CL_229 : IPlugin
    {
        private frmCL229 fio;

        public void Execute(CIO io, bool ifOffline, bool show)
        {
            try
            {
                this.fio = new frmCL229(io, ifOffline);
                // When show is false the window is built but never displayed; only its UI is
                // refreshed. Otherwise io.doModel picks modal or modeless display.
                if (!show) this.DoRefresh();
                else if (io.doModel) this.fio.ShowDialog();
                else this.fio.Show();
            }
            catch (Exception ex)
            {
                // Errors from building or showing the window are reported through EventCenter,
                // keyed by the module ID, instead of being rethrown.
                EventCenter.Raise(io.module.ID + "Load Form Failed", ex.Message);
            }
        }

        public void ExecuteClientP(ClientPort clientP, bool show)
        {
        }

        public void SaveOffline() { this.fio.SaveOffCmd(); }

        public void DoRefresh() { this.fio.UIRefresh(); }

        public uint Update() { return this.fio.RunMonitor(); }

        public bool CanShutDown() { return this.fio.canShutdown; }

        /// <summary>
        /// Disposes the shared window; the other members keep referring to that same instance
        /// afterwards.
        /// </summary>
        public void Shutdown() { this.fio.Dispose(); }

        public void OnExceptionMessage(string exceptionSource, string msg) { this.fio.OnExceptionMessage(exceptionSource, msg); }

        public void OnConfigEvent(int grade, string title, string message) { this.fio.OnConfigEvent(grade, title, message); }

        public void OnUpdateMessage(string msg) { this.fio.OnUpdateMessage(msg); }

        public CIO GetIO() { return this.fio.gIO; }

        public bool CanUpdate() { return this.fio.updateFinished; }

        public void DoActivate() { this.fio.UI_Activated(); }

        public bool GetFocus() { return this.fio.gotFocus; }
    }
}
