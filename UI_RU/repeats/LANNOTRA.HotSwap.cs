/*
 * Adapts a frmRU form to the IPlugin interface: Execute builds the form, and the other members,
 * except the empty SaveOffline, pass calls or flags through to it. Execute must run first, since
 * those members use fio unchecked.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;
using LANNOTRA.Communication;
using LANNOTRA.I7000;

namespace LANNOTRA
{
    public class HotSwap : IPlugin
    {
        public frmRU fio;

        public void Execute(CIO io, bool ifOffline, bool show)
        {
            try
            {
                fio = new frmRU(io, ifOffline);
                // When show is false, the form stays hidden and only its UI refresh runs.
                if (!show) DoRefresh();
                else fio.Show();
            }
            catch (Exception err)
            {
                // A failing constructor or refresh is reported under the module ID rather than
                // rethrown, and fio keeps its previous value if construction threw.
                EventCenter.Raise(io.module.ID + "Load Form Failed", err.Message);
            }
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

    }


}
