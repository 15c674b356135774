/*
 * Adapts the plug-in interface to a configuration form bound to a client port. ExecuteClientP
 * builds that form and, when asked, shows it modally. CanShutDown and GetIO read from the most
 * recent form it built, while the other members are empty or return fixed values.
 */
using System;

namespace LANNOTRA
{
    /// <summary>
    /// The plug-in that part 066 loads as AutoConfig.dll, class Auto_Config: shows frm_AutoConfig
    /// for the backplane port, as part 014's Auto_Config_W32 shows its frmAutoConfig.
    /// </summary>
    public class Auto_Config : IPlugin
    {
        private frm_AutoConfig fio;

        public void ExecuteClientP(ClientPort clientP, bool show)
        {
            try
            {
                // A new form replaces the previous one on every call, so later CanShutDown and
                // GetIO calls see only the latest.
                fio = new frm_AutoConfig(clientP);
                if (show)
                {
                    // ShowDialog blocks until the form closes, and the form is disposed only on
                    // this path.
                    fio.ShowDialog();
                    fio.Dispose();
                }
            }
            catch (Exception ex)
            {
                if (clientP.CommInterface == 0)
                    EventCenter.Raise(clientP.portNum + "Execute Form Failed", ex.Message);
                else EventCenter.Raise(clientP.IP + ":" + clientP.tcpPort + "Execute Form Failed", ex.Message);
            }
        }

        /// <summary>
        /// Both read the form created by the latest ExecuteClientP call.
        /// </summary>
        public bool CanShutDown() { return fio.canShutdown; }
        public CIO GetIO() { return fio.gIO; }
        public void Execute(CIO io, bool ifOffline, bool show) { }
        public void SaveOffline() { }
        public void DoRefresh() { }
        public uint Update() { return 0u; }
        public void Shutdown() { }
        public void OnExceptionMessage(string exceptionSource, string msg) { }
        public void OnConfigEvent(int grade, string title, string message) { }
        public void OnUpdateMessage(string msg) { }
        public bool CanUpdate() { return false; }
        public void DoActivate() { }
        public bool GetFocus() { return true; }
    }
}
