/*
 * Adapts a frmSOE form to the IPlugin interface. Execute builds the form from a CIO and an offline
 * flag, then either shows it or runs one refresh without showing it. Every other member forwards
 * to that form, so each one needs a prior Execute that got past the constructor; otherwise fio is
 * null. Construction failures are reported through EventCenter under the module ID.
 */
using System;
using System.Windows.Forms;

using LANNOTRA.Utility;
using LANNOTRA.Protocol;
using ConfigCtrl;


namespace LANNOTRA
{
    public class SOE : IPlugin
    {
        /// <summary>
        /// Replaced on each Execute call; earlier instances are not disposed here.
        /// </summary>
        private frmSOE fio;

        public void Execute(CIO io, bool ifOffline, bool show)
        {
            try
            {
                fio = new frmSOE(io, ifOffline);
                // A hidden run still refreshes the form once, through the same path as DoRefresh.
                if (!show) { this.DoRefresh(); return; }
                fio.Show();
            }
            catch (Exception e)
            {
                // The module ID is joined directly to the text with no separator.
                EventCenter.Raise(io.module.ID + "Load Form Failed", e.Message);
            }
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
