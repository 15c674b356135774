using System;
using System.Windows.Forms;

namespace LANNOTRA
{
    public class HotSwap:IPlugin
    {
        /// <summary>
        /// Every member below uses this field unchecked, so Execute must have run first or they
        /// throw NullReferenceException.
        /// </summary>
        public frmRU fio;

        #region >>> IPlug >>>

        /// <summary>
        /// The Execute method of IPlugin
        /// </summary>
        public void Execute(CIO io, bool ifOffline,bool show)
        {
            try
            {
                // Each call builds a new window and replaces the previous reference, even when
                // only a refresh is asked for.
                fio = new frmRU(io, ifOffline);

                if (show)
                {
                    if (io.doModel)
                    {//启动模式对话框;
                        // ShowDialog blocks here until the window closes.
                        fio.ShowDialog();
                    }
                    else
                    {//启动无模式的对话框;
                        fio.Show();
                    }
                }
                else
                {//更新用户界面
                    DoRefresh();
                }
            }
            catch(Exception e)
            {
                // Failures are raised as an event keyed by the module ID instead of being thrown
                // to the caller.
                EventCenter.Raise(io.module.ID + "Load Form Failed", e.Message);
            }
        }//End function Execute

        public void ExecuteClientP(ClientPort clientP, bool show)
        {
        }

        public  void SaveOffline()
        {
        }

        public void DoRefresh()
        {
            fio.UIRefresh();
        }//End function DoRefresh

        /// <summary>
        /// Update method of IPlugin
        /// </summary>
        public uint Update()
        {
            return this.fio.RunMonitor();
        }//End function Update 

        public bool CanShutDown()
        {
            return this.fio.canShutdown;
        }

        public void Shutdown()
        {
            // The field still holds the disposed window afterwards.
            fio.Dispose();
        }

        public void OnExceptionMessage(string exceptionSource, string msg)
        {
            fio.OnExceptionMessage(exceptionSource, msg);
        }//End function OnExceptionMessage

        public void OnConfigEvent(int grade, string title, string message)
        {
            fio.OnConfigEvent(grade, title, message);
        }

        public void OnUpdateMessage(string msg)
        {
            fio.OnUpdateMessage(msg);
        }//End function OnUpdateMessage

        public CIO GetIO()
        {
            return this.fio.gIO;
        }

        #endregion <<< IPlug <<<

        //Any UI can't be updated when this flag is false!!! 
        public   bool CanUpdate()
        {
            return this.fio.updateFinished ;
        }

        public void DoActivate()
        {
            fio.UI_Activated();
        }

        public  bool GetFocus()
        {
            return fio.gotFocus;
        }

    } //End class HotSwap

}//End name space
