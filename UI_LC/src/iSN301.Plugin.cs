/*
 * Hosts the frmiSN301 form behind IPlugin. Execute creates the form from the CIO and an offline
 * flag, then either refreshes it without showing it or displays it, as a modal dialog when
 * io.doModel is set. Each later member that is not empty reads from or forwards to the stored
 * form, so each needs Execute to have run and the form's construction to have succeeded.
 */
using System;
using System.IO.Ports;


namespace LANNOTRA
{
    class iSN301 : IPlugin
    {
        #region IPlugin Members
        /// <summary>
        /// Stays null until a form is first built successfully, because a constructor exception is
        /// only reported and never stored.
        /// </summary>
        private frmiSN301 fio;
        public void Execute(CIO io, bool ifOffline, bool show)
        {
            try
            {
                fio = new frmiSN301(io, ifOffline);

                // A hidden plugin gets one data refresh and no window.
                if (!show)
                {

                    this.DoRefresh();
                    return;

                }

                // ShowDialog blocks the caller until the dialog closes; Show returns immediately.
                if (io.doModel == true)
                {

                    fio.ShowDialog();
                }
                else
                {

                    fio.Show();

                }
            }
            catch (Exception e)
            {
                // The module ID and the text are joined with no separator to form the event name.
                EventCenter.Raise(io.module.ID + "Load Form Failed", e.Message);
            }
        }

        public void ExecuteClientP(ClientPort clientP, bool show)
        {



        }

        //******   離    線  ********
        public void SaveOffline()
        {

        }



        //---------  refresh UI data
        public void DoRefresh()
        {

            fio.UIRefresh();

        }



        #region plugin實現

        //************  執 行  背 景  監 控  ***************
        public uint Update()
        {
            // The form's monitor result is handed to the host unchanged.
            return fio.RunMonitor();

        }




        //******** 確 定  可 否  關 閉 ****************
        public bool CanShutDown()
        {
            return this.fio.canShutdown;
        }



        //********  關 閉  LC  ******************
        public void Shutdown()
        {
            // Disposing releases the form's window and resources.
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


        /// <summary>
        /// 获取当前的信息
        /// </summary>
        public CIO GetIO()
        {
            return fio.gIO;
        }

        public bool CanUpdate()
        {
            return fio.updateFinished; ;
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
