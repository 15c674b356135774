using System;
using System.Windows.Forms;
using ClientPort;
#region 委派類別的宣告뗪BEGIN
#endregion  委派類別的宣告뗪END
namespace LANNOTRA
{
    public class CL_204 : IPlugin
    {
        #region IPlugin Interface Methods

        #region 私有成員變數
        /// <summary>
        /// Set only by Execute; every other member dereferences it, so Execute must have succeeded
        /// before any of them is called.
        /// </summary>
        private frmCL204 fio;
        #endregion


        // A virtual machine call this function when a user 
        // click on the menu item of this plugin.
        public void Execute(CIO io,bool ifOffline ,bool show)
        {
            try
            {
                // Each call replaces the held form with a new one, so every later call (Update,
                // SaveOffline, Shutdown and the rest) goes to the form from the most recent
                // Execute.
                fio = new frmCL204(io,ifOffline);
                if (show == false)
                {
                    // With show false the form is built but never displayed; it only reloads its
                    // values.
                    DoRefresh();
                }
                else
                {
                    // ShowDialog blocks until the window closes, so Execute does not return before
                    // then; Show returns at once.
                    if (io.doModel==true)
                        fio.ShowDialog();
                    else
                        fio.Show();
                }
            }
            catch (Exception e)
            {
                // If the form constructor throws, fio keeps the earlier form, or stays null on a
                // first call.
                EventCenter.Raise(io.module.ID + "Load Form Failed", e.Message);
            }
        }

        // This function will be called by Client Program
        public void ExecuteClientP(ClientPort.ClientPort clientP, bool show)
        {
            // Client-port hosting has no behaviour here; the call does nothing.
            return;
        }
        public void SaveOffline()
        {
            fio.SaveOffCmd();
        }
        public void DoRefresh()
        {
            fio.UIRefresh();
        }
        #endregion IPlugin Interface Methods

        #region Server Methods
        #region Monitor 監控

        // A virtual machine call this function when the connection 
        // and polling with modules are started and succeeded. And 
        // the virtual machine will call this function every second
        // if the connection is still available.
        public uint Update()
        {
            return fio.RunMonitor();
        }
        // A virtual machine call this function just before the  
        // connection between machine and modules are closed.
        public bool CanShutDown()
        {
            return fio.canShutdown;
        }
        // A virtual machine call this function when the host
        // closed (call by Modbus_IO_Server.mgr_stop).
        public void Shutdown()
        {
            // The form is disposed here, so no member should be called afterwards unless Execute
            // runs again.
            fio.Dispose();
        }
        #endregion
        #endregion

        #region Events 事件註冊區

        #region Delegate Declaraction

        /// <summary>IOserver TCP Connect Exception Handler</summary>
        /// <param name="exceptionSource">Exception Source string</param>
        /// <param name="msg">error string</param>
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
        #endregion
        #region IPlugin Interface Methods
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
        #endregion

    }
}
