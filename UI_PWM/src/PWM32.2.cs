/*
 * Wraps a PwmControlForm behind the IPlugin interface: Execute builds the form, and every other
 * member forwards to it, so Execute must run first or those members find no form.
 */
using System;
using System.Windows.Forms;

using IOModule;
using ConfigCtrl;

namespace LANNOTRA
{
    public class PWM32 : IPlugin
    {
        private PwmControlForm fio;

        public void Execute(CIO io, Boolean ifOffline, Boolean show)
        {
            try
            {
                // Each call builds a new form bound to the given IO and offline flag, replacing
                // any earlier one held in fio.
                fio = new PwmControlForm(io, ifOffline);
                // Without showing, the form still gets one UI refresh.
                if (!show) DoRefresh();
                else fio.Show();
            }
            catch (Exception e)
            {
                // A construction failure is not rethrown; it is raised as an event whose name is
                // the module ID followed by the failure text.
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

        /// <summary>
        /// Returns the form's monitor result.
        /// </summary>
        public uint Update()
        {
            return fio.RunMonitor();
        }

        public Boolean CanShutDown()
        {
            return fio.canShutdown;
        }

        public void Shutdown()
        {
            fio.Dispose();
        }

        public void OnExceptionMessage(String exceptionSource, String msg)
        {
            fio.OnExceptionMessage(exceptionSource, msg);
        }

        public void OnConfigEvent(Int32 grade, String title, String message)
        {
            fio.OnConfigEvent(grade,title,message);
        }

        public void OnUpdateMessage(String msg)
        {
            fio.OnUpdateMessage(msg);
        }

        public CIO GetIO()
        {
            return fio.gIO;
        }

        public Boolean CanUpdate()
        {
            return fio.updateFinished;
        }

        public void DoActivate()
        {
            fio.UI_Activated();
        }

        public Boolean GetFocus()
        {
            return fio.gotFocus;
        }
    }
}
