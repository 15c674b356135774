/*
 * Wraps the frmFRNet form as a plugin. Execute builds the form around the given CIO, and the
 * remaining members forward calls to that form or read its flags, except SaveOffline and
 * DoRefresh, which are empty. fio is assigned only in Execute, so calling the other members first
 * dereferences null.
 */
using System;
using System.Windows.Forms;
using LANNOTRA.Utility;

namespace LANNOTRA
{
    public class I8172W : IPlugin
    {
        /// <summary>
        /// The plugin's only state, replaced by a new form on each Execute call.
        /// </summary>
        frmFRNet fio;

        #region IPlugin 成员

        public void Execute(CIO io, bool ifOffline, bool show)
        {
            try
            {
                fio = new frmFRNet(io);
                // When show is false the form is built but never displayed.
                if (!show)
                {
                    DoRefresh();
                }
                else
                {
                    fio.Show();
                }
            }
            catch (Exception ex)
            {
                // Failures in building or showing the form are raised as an event keyed by the
                // module ID, not rethrown.
                EventCenter.Raise(io.module.ID + "Load Form Failed", ex.Message);
            }
        }

        public void SaveOffline()
        {
            
        }

        public void DoRefresh()
        {
            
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
            // fio still refers to the disposed form afterward.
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

        #endregion
    }
}
