/*
 * Adapts a frmTSLR6 form to the IPlugin interface: Execute builds the form, and every other member
 * forwards to that one instance, reading its flags or calling its methods. Execute must therefore
 * run before any other member.
 */
using System;
using System.Windows.Forms;
using LANNOTRA;
using iniComment;

namespace LANNOTRA
{
    class TSL_P6R1 : IPlugin
    {
        /// <summary>
        /// Created by Execute and replaced on each call to it; every other member works on this
        /// instance.
        /// </summary>
        private frmTSLR6 fio;

        public void Execute(CIO io, bool ifOffline, bool show)
        {
            try
            {
                fio = new frmTSLR6(io, ifOffline);
                // A hidden plugin gets one UIRefresh instead of being displayed.
                if (show == false)
                {
                    DoRefresh();
                }
                else fio.Show();
            }
            catch (Exception e)
            {
                // Failures in construction, refresh or display are reported as an event titled
                // with the module ID, not rethrown.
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
            // Returns the form's monitor result unchanged.
            return fio.RunMonitor();
        }

        public bool CanShutDown()
        {
            return fio.canShutdown;
        }
        public void Shutdown()
        {
            // Spins without sleeping until the form reports updateFinished, then disposes it.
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

        /// <summary>
        ///  Other functions
        /// </summary>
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
