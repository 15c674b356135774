/*
 * Wraps a DioModuleForm behind the IPlugin interface. Execute builds the form from the given CIO
 * and either shows it or only refreshes it. The remaining members, apart from the empty
 * ExecuteClientP, forward to that form or read its flags, so Execute must run first.
 */
using System;

namespace LANNOTRA
{
    /// <summary>
    /// PWM Plug-in implement the Iplugin Interface Class.
    /// </summary>

    public class PWM : IPlugin
    {

        /// <summary>
        /// Stays null until Execute constructs a form, and each Execute call replaces it with a new
        /// one.
        /// </summary>
        private DioModuleForm fio;

        public void Execute(CIO io, bool ifOffline, bool show)
        {
            try
            {
                fio = new DioModuleForm(io, ifOffline);
                if (show)
                {
                    // ShowDialog blocks until the form closes, while Show returns at once.
                    if (io.doModel)
                        fio.ShowDialog();
                    else
                        fio.Show();
                }
                else
                    DoRefresh();
            }
            catch (Exception e)
            {
                // Failures are raised as an event under the module ID instead of being rethrown.
                EventCenter.Raise(io.module.ID + "Load Form Failed", e.Message);
            }
        }

        public void ExecuteClientP(ClientPort clientP, bool show)
        {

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
