/*
 * Hosts a PwmControlForm behind the IPlugin interface, with the same flow as the DI counter
 * plugin. Execute builds the form from a CIO and then either refreshes it while hidden or shows it
 * modally or modelessly. All later calls forward to the stored form, so Execute must have
 * succeeded first. Status comes from the form's canShutdown, updateFinished and gotFocus fields.
 */
using System;
using System.Drawing.Imaging;
using System.Windows.Forms;
namespace LANNOTRA
{
    public class PWM16 : IPlugin
    {
        /// <summary>
        /// Assigned only in Execute; each call replaces it with a new form.
        /// </summary>
        private PwmControlForm fio;
        public void Execute(CIO io, bool ifOffline, bool show)
        {
            try
            {
                fio = new PwmControlForm(io, ifOffline);
                if (!show)
                {
                    this.DoRefresh();
                }
                else
                {
                    // The host's io.doModel flag decides whether Execute blocks in ShowDialog or
                    // returns after Show.
                    if (io.doModel) { fio.ShowDialog(); } else { fio.Show(); };
                }
            }
            catch (Exception x)
            {
                // The failure is reported through EventCenter rather than rethrown, so the host's
                // loading continues.
                EventCenter.Raise(io.module.ID + "Load Form Failed", x.Message);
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

        public UInt32 Update()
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
            fio.OnConfigEvent(grade,title, message);
        }

        public void OnUpdateMessage(string msg)
        {
            fio.OnUpdateMessage(msg);
        }

        public CIO GetIO()
        {
            // This form exposes its CIO as Device, while the DI counter form uses IoHandle.
            return fio.Device;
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
