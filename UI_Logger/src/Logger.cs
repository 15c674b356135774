/*
 * Wraps a frm_Logger form as an IPlugin. ExecuteClientP builds the form for a client port and then
 * either shows it modally or calls DoRefresh. The other members read or dispose that same form, so
 * ExecuteClientP must run before CanShutDown, Shutdown or GetIO. Failures are reported through
 * EventCenter, labelled by port.
 */
using System;
using System.Windows.Forms;

namespace LANNOTRA
{
    public class Logger: IPlugin
    {
        /// <summary>
        /// Set only by ExecuteClientP, and null until it runs.
        /// </summary>
        private frm_Logger fio;

        public void Execute(CIO io, bool ifOffline, bool show)
        {
        }

        public void ExecuteClientP(ClientPort clientP, bool show)
        {
            try
            {
                fio = new frm_Logger(clientP);
                if (!show)
                {
                    this.DoRefresh();
                }
                else
                {
                    if (fio.ShowDialog() == DialogResult.OK)
                    {
                    }
                    // The form is disposed once the modal dialog returns, whatever result it gave.
                    fio.Dispose();
                }
            }
            catch (Exception ex)
            {
                // When CommInterface is 0 the event is labelled with portNum. Otherwise it is
                // labelled IP:tcpPort, with the text appended directly and no separator.
                if ( clientP.CommInterface == 0 )
                    EventCenter.Raise(clientP.portNum.ToString() + "Execute Form Failed", ex.Message);
                else
                    EventCenter.Raise(clientP.IP + ":" + clientP.tcpPort.ToString() + "Execute Form Failed", ex.Message);
            }
        }

        public void SaveOffline()
        {
        }

        public void DoRefresh()
        {
        }

        public UInt32 Update()
        {
            return 0;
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
        }

        public void OnConfigEvent(int grade, string title, string message)
        {
        }

        public void OnUpdateMessage(string msg)
        {
        }

        public CIO GetIO()
        {
            return fio.gIO;
        }

        public bool CanUpdate()
        {
            // The plugin always declines updates, and Update reports 0.
            return false;
        }

        public void DoActivate()
        {
        }

        public bool GetFocus()
        {
            return true;
        }
    }
}
