/*
 * Adapts the logger window to the plugin interface. Execute picks a client from ClientPool using
 * the CIO settings (serial port when useInterface is 0, otherwise name, IP and TCP port), while
 * ExecuteClientP takes a client directly; both build a frm_Logger on it and show it modally. Any
 * exception in either path is raised through EventCenter instead of being thrown. Shutdown and
 * GetIO use the form kept from the last Execute call, so one of those must run first.
 */
using System;
using System.Windows.Forms;
using LANNOTRA;

namespace LANNOTRA
{
    public class Logger_W32 : IPlugin
    {
        ClientPort client;
        frm_Logger fio;

        #region IPlugin 成员

        public void Execute(CIO io, bool ifOffline, bool show)
        {
            try
            {
                if (io.useInterface == 0)//PORT
                    client = ClientPool.GetClientPort(io.usePort);
                else client = ClientPool.GetClientPort(io.pacName, io.IP, io.tcpPort);
                this.fio = new frm_Logger(this.client);
                // Without show, the form is built but never displayed, and the call ends after
                // DoRefresh, which does nothing here.
                if (!show)//SetConfig: Normal!
                {
                    this.DoRefresh();
                    return;
                }
                if (this.fio.ShowDialog() == DialogResult.OK)
                {
                }
                this.fio.Dispose();
            }
            catch (Exception ee)
            {
                EventCenter.Raise(io.module.ID + "Load Form Failed", ee.Message);
            }

        }
        public void ExecuteClientP(ClientPort clientP,bool show)
        {
            try
            {
                this.fio = new frm_Logger(clientP);
                if (!show)//SetConfig: Normal!
                {
                    this.DoRefresh();
                    return;
                }
                if (this.fio.ShowDialog() == DialogResult.OK)
                {
                }
                this.fio.Dispose();
            }
            catch (Exception ee)
            {
                // A CommInterface of 0 marks a port-based client, so the port number names the
                // event source; otherwise it is IP:port.
                if (clientP.CommInterface == 0)
                    EventCenter.Raise(clientP.portNum.ToString() + "Execute Form Failed", ee.Message);
                else
                    EventCenter.Raise(clientP.IP + ":" + clientP.tcpPort.ToString() + "Execute Form Failed", ee.Message);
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
            return 0;
        }

        public bool CanShutDown()
        {
            return false;
        }

        public void Shutdown()
        {
            this.fio.Dispose();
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
            // Returns the form's gIO, not the io passed to Execute.
            return this.fio.gIO;
        }

        public bool CanUpdate()
        {
            return false;
        }

        public void DoActivate()
        {
            
        }

        public bool GetFocus()
        {
            return true;
        }

        #endregion
    }
}
