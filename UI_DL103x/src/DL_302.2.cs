using System;
using System.Windows.Forms;
using DefineLib;
using UICtrl;

namespace LANNOTRA
{
    ///<summary>
    ///Mandatory class name and base
    ///All changes won't broke the communication
    ///</summary>
    public class DL_302 : DefineLib.IPlugin
    {
        /// <summary>
        /// Stays null until Execute succeeds in creating the window, so every forwarding member
        /// needs Execute to have run first.
        /// </summary>
        private frmDL302 fio;
        
        public void Execute(CIO io, bool ifOffline, bool show)
        {
            try
            {
                // A new window is built on every call, so a repeated Execute replaces the
                // reference, and every other member then acts on the newest window only.
                this.fio = new frmDL302(io, ifOffline);
                if (show){
                    // ShowDialog blocks until the window closes, so Execute does not return while
                    // a modal window is open; Show returns at once.
                    if (io.doModel) fio.ShowDialog();
                    else fio.Show();
                }
                else
                {
                    // With show false the window is created but never displayed, and only its UI
                    // state is refreshed.
                    DoRefresh();
                }
            }
            catch (Exception ex)
            {
                // A failure in constructing or showing the window is reported through EventCenter,
                // keyed by the module ID, instead of being thrown to the host.
                EventCenter.Raise( io.module.ID +"Load Form Failed", ex.Message);
            }
        }

        public void ExecuteClientP(ClientPort.ClientPort clientP, bool show)
        { }

        ///<summary>
        ///Mandatory implementation of method which written in IPlugin interface
        ///All changes won't broke the communication
        ///</summary>
        public void SaveOffline()
        {
            fio.SaveOffCmd();
        }

        public void DoRefresh()
        {
            this.fio.UIRefresh();
        }

        ///<summary>
        ///Mandatory implementation of method which written in IPlugin interface
        ///Responsible for communication, and you can define how to send and receive data
        ///All changes won't broke the communication
        ///</summary>
        public UInt32 Update()
        {
            return fio.RunMonitor();
        }

        ///<summary>
		///Goal   : To unload this UI
		///Check this UI would be close or not
		///</summary>
		public bool CanShutDown()
		{
			return this.fio.canShutdown;
		}

        ///<summary>
		///Goal   : To unload this UI
		///Close this UI
		///</summary>
		public void Shutdown()
		{
			// Disposing releases the window, but the field still holds the reference afterwards.
			this.fio.Dispose();
		}

        public void OnExceptionMessage(string exceptionSource, string msg)
        {
            fio.OnExceptionMessage(exceptionSource, msg);
        }

        ///<summary>
		///Goal   : To handling the config event msg
		///</summary>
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
            return this.fio.gIO;
        }

        public bool CanUpdate()
        {
            return this.fio.updateFinished;
        }

        public void DoActivate()
        {
            fio.UI_Activated();
        }

        public bool GetFocus()
        {
            return this.fio.gotFocus;
        }
    }
}
