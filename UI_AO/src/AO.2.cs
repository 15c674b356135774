/*
 * Adapts a UI_AO form to the plugin interface: Execute builds the form from the given CIO and
 * offline flag, then either shows it or only refreshes its data, and every other member forwards
 * to that form. Execute must run first, because all other members dereference fio, which starts
 * null.
 */
using System;
using System.Windows.Forms;

namespace LANNOTRA
{
    public class AO : IPlugin
    {
        private UI_AO fio = null;

        public void Execute(CIO io, bool ifOffline, bool show)
        {
            try
            {
                //Create Form
                fio = new UI_AO(io, ifOffline);

                //Show Form or Refresh Data
                if (!show) this.DoRefresh();
                else fio.Show();
            }
            catch (System.Exception where)
            {
                // Failures while building, showing or refreshing are reported through EventCenter,
                // titled with the module ID, instead of being rethrown.
                EventCenter.Raise(io.module.ID + " Load Form Failed", where.Message);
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
            // RunMonitor's result is passed through unchanged.
            return fio.RunMonitor();
        }

        public bool CanShutDown()
        {
            return fio.canShutdown;
        }

        public void Shutdown()
        {
            // fio keeps referring to the disposed form afterwards.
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


    }//end of AO class
}
