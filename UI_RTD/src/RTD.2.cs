/*
 * Adapts a UI_RTD form to the IPlugin interface so a host can create, show, refresh, poll and
 * dispose it. Execute builds the form and the other members forward to it, so Execute must run
 * first; until then fio is null.
 */
using System;
using System.Windows.Forms;
using ReflectionUtil.ConfigCtrl;
using ReflectionUtil.ConfigCtrl.modelPicker;
using ReflectionUtil.commandCtrl;
using lannoTra.userLib.common;
using lannoTra.userLib.DI;
using lannoTra.userLib.fileCtrl;
using lannoTra.userLib.monitorCtrl;
using lannoTra.userLib.commentCtrl;
using ReflectionUtil.dllPortCtrl;

namespace LANNOTRA
{
    public class RTD : IPlugin
    {
        /// <summary>
        /// Assigned only in Execute, which replaces it on each call.
        /// </summary>
        private UI_RTD fio = null;

        public Boolean CanUpdate()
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

        public CIO GetIO()
        {
            return fio.gIO;
        }

        public void OnConfigEvent(int grade, string title, string message)
        {
            fio.OnConfigEvent(grade, title, message);
        }

        public void OnUpdateMessage(string msg)
        {
            fio.OnUpdateMessage(msg);
        }

        public void OnExceptionMessage(string exceptionSource, string msg)
        {
            fio.OnExceptionMessage(exceptionSource, msg);
        }

        public void Execute(CIO io, Boolean ifOffline, Boolean show)
        {
            try
            {
                fio = new UI_RTD(io, ifOffline);

                // With show false the form is never displayed; its contents are only refreshed.
                if (!show)
                {
                    DoRefresh();
                }
                else
                {
                    // ShowDialog blocks until the form closes, while Show returns at once.
                    if (io.doModel)
                        fio.ShowDialog();
                    else
                        fio.Show();
                }
            }
            catch (Exception e)
            {
                // Errors from building or showing the form are raised as an event named by the
                // module ID followed by "Load Form Failed", and are not rethrown.
                EventCenter.Raise(io.module.ID + "Load Form Failed", e.Message);
            }
        }

        public void ExecuteClientP(ClientPort clientP, Boolean show)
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

        public UInt32 Update()
        {
            // Passes RunMonitor's value to the host unchanged.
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
    }
}
