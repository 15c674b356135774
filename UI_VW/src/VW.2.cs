/*
 * Wraps a UI_VW form as an IPlugin. Execute builds the form from a CIO and either shows it or
 * refreshes it without showing it, and the other members pass their calls on to that form. Every
 * member other than Execute uses fio, so Execute must run first.
 */
using System;
using System.Windows.Forms;

using Utility;
using IOModule;
using ConfigCtrl;
using Protocol;

namespace LANNOTRA
{
    public class VW : IPlugin
    {
        private UI_VW fio;
        public void Execute(CIO io, bool ifOffline, bool show)
        {
            try
            {
                fio = new UI_VW(io, ifOffline);
                if (show)
                    fio.Show();
                else
                    DoRefresh();
            }
            catch (Exception eX)
            {
                // A failure while building or showing the form is reported through EventCenter
                // under the module ID instead of being thrown. If the constructor threw, fio keeps
                // its earlier value.
                EventCenter.Raise(io.module.ID + "Load Form Failed", eX.Message);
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
            // Spins without pausing until the form sets updateFinished, blocking the caller, then
            // disposes the form and leaves the loop.
            while (true) {
                if (fio.updateFinished) {
                    fio.Dispose();
                    break;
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

        public CIO GetIO()
        {
            return fio.gIO;
        }
        /// <summary>
        /// Reads the same updateFinished flag that Shutdown waits on.
        /// </summary>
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
