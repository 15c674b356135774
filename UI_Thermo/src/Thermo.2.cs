/*
 * Wraps a UI_Thermo form as an IPlugin. Execute builds the form, and every other member passes its
 * call straight through to that form. Execute must therefore run first, because until it succeeds
 * the fio field is not set.
 */
using System;
using System.Windows.Forms;
using Utility;
using LANNOTRA.Driver;
namespace LANNOTRA
{
    public class Thermo : IPlugin
    {
        UI_Thermo fio;
        public void Execute(CIO io, bool ifOffline, bool show)
        {
            try
            {
                fio = new UI_Thermo(io, ifOffline);
                // With show false the form's UI is refreshed but never displayed.
                if (!show) this.DoRefresh();
                else fio.Show();
            }
            catch (Exception ex)
            {
                // A failure while building, refreshing or showing the form is reported through
                // EventCenter, with the module ID as prefix, and is not rethrown.
                EventCenter.Raise(io.module.ID + " Load Form Failed", ex.Message);
            }
        }

        public void SaveOffline()
        {
            this.fio.SaveOffCmd();
        }

        public void DoRefresh() { this.fio.UIRefresh(); }

        /// <summary>
        /// Returns whatever uint RunMonitor reports.
        /// </summary>
        public uint Update() { return this.fio.RunMonitor(); }

        public bool CanShutDown() { return this.fio.canShutdown; }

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
