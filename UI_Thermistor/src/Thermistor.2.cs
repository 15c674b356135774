/*
 * Adapts a UI_Thermistor form to the IPlugin calls: Execute creates the form and every other
 * member forwards to it, so Execute must succeed first.
 */
using System;
using System.Windows.Forms;
using CTLIB;

namespace LANNOTRA
{
    public class Thermistor : IPlugin
    {
        private UI_Thermistor fio;
        public void Execute(CIO io, bool ifOffline, bool show)
        {
            try
            {
                // Each call replaces the previous form; if construction throws, fio keeps its old
                // value and only an event is raised.
                fio = new UI_Thermistor(io, ifOffline);
                // Forms that are not shown are still refreshed once through DoRefresh.
                if (show) { fio.Show(); }
                else { this.DoRefresh(); }
            }
            catch (Exception ex)
            {
                // The event title is the module ID followed directly by the text, with no
                // separator.
                EventCenter.Raise(io.module.ID + "Load Form Failed", ex.Message);
            }
        }
        public void SaveOffline() { fio.SaveOffCmd(); }
        public void DoRefresh() { fio.UIRefresh(); }
        public UInt32 Update() { return fio.RunMonitor(); }
        public bool CanShutDown() { return fio.canShutdown; }
        public void Shutdown() { fio.Dispose(); }
        public void OnExceptionMessage(String exceptionSource, String msg) { fio.OnExceptionMessage(exceptionSource, msg); }
        public void OnConfigEvent(Int32 grade, String title, String message) { fio.OnConfigEvent(grade, title, message); }
        public void OnUpdateMessage(String msg) { fio.OnUpdateMessage(msg); }
        public CIO GetIO() { return fio.gIO; }
        public bool CanUpdate() { return fio.updateFinished; }
        public void DoActivate() { fio.UI_Activated(); }
        public bool GetFocus() { return fio.gotFocus; }
    }
}
