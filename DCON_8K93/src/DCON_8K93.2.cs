/*
 * Adapts a frmRemote8K_93 form to the IPlugin.IPlugin interface. Execute builds the form for a
 * given IO module, and most other members forward to that form or read one of its fields. Execute
 * must succeed first, because the other members use fio without checking it for null.
 */
using System;
using System.Windows.Forms;

using Utility;
using Protocol;
using IPlugin;
using IOModule.RemoteIO;


namespace LANNOTRA
{
    public class DCON_8K93 : IPlugin.IPlugin
    {
        private frmRemote8K_93 fio;
        #region IPlugin 成员

        public void Execute(IOModule.CIO io, bool ifOffline, bool show)
        {
            try
            {
                // Each call builds a new form, and fio then refers to it.
                fio = new frmRemote8K_93(io, ifOffline);                
                // When the form is not to be shown, it only gets a UI refresh.
                if (!show)
                {
                    DoRefresh();
                }
                else
                {
                    fio.Show();
                }
            }
            catch(Exception e)
            {
                // Load failures are not rethrown. They are raised through EventCenter with the
                // module ID in front of the title.
                EventCenter.Raise(io.module.ID + "Load Form Failed", e.Message);
            }
        }

        public void SaveOffline()
        {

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
            // Later calls through fio would reach a disposed form.
            this.fio.Dispose();            
        }

        public void OnExceptionMessage(string exceptionSource, string msg)
        {
            fio.OnExceptionMessage(exceptionSource,msg);
        }

        public void OnConfigEvent(int grade, string title, string message)
        {
            fio.OnConfigEvent(grade,title,message);
        }

        public void OnUpdateMessage(string msg)
        {
        }
        
        public IOModule.CIO GetIO()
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
        public bool GetFocus() { return fio.gotFocus; }
        #endregion
    }
}
