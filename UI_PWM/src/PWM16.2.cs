/*
 * Wraps a DioPwmForm as an IPlugin. Execute creates the form from the CIO and the offline flag,
 * then either shows it or refreshes it without showing it. Every later member forwards to that
 * form. All of the other calls depend on Execute having stored the form first.
 */
using System;
using System.Windows.Forms;

namespace LANNOTRA
{
    public class PWM16 : IPlugin
    {
        private DioPwmForm fio;

        public void Execute(CIO io, bool ifOffline, bool show)
        {
            try
            {
                // A failure here leaves fio unassigned, and control goes to the catch below.
                this.fio = new DioPwmForm(io, ifOffline);
                if (show)
                {
                    this.fio.Show();
                }
                else
                {
                    this.DoRefresh();
                }
            }
            catch (Exception exception)
            {
                // The failure is reported under the module ID with "Load Form Failed" appended,
                // carrying only the exception message.
                EventCenter.Raise(io.module.ID + "Load Form Failed", exception.Message);
            }
        }

        public void SaveOffline()
        {
            this.fio.SaveOffCmd();
        }

        public void DoRefresh()
        {
            this.fio.UIRefresh();
        }

        public uint Update()
        {
            return this.fio.RunMonitor();
        }

        public bool CanShutDown()
        {
            return this.fio.canShutdown;
        }

        public void Shutdown()
        {
            this.fio.Dispose();
        }

        public void OnExceptionMessage(string exceptionSource, string msg)
        {
            this.fio.OnExceptionMessage(exceptionSource, msg);
        }

        public void OnConfigEvent(int grade, string title, string message)
        {
            this.fio.OnConfigEvent(grade, title, message);
        }

        public void OnUpdateMessage(string msg)
        {
            this.fio.OnUpdateMessage(msg);
        }

        public CIO GetIO()
        {
            // The IO is read from the form's DeviceIO member, not from a field of this class.
            return this.fio.DeviceIO;
        }

        public bool CanUpdate()
        {
            return this.fio.updateFinished;
        }

        public void DoActivate()
        {
            this.fio.UI_Activated();
        }

        public bool GetFocus()
        {
            return this.fio.gotFocus;
        }
    }
}
