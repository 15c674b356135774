/*
 * Implements the plugin interface by building one frmPIR231 form in Execute and forwarding later
 * calls (refresh, monitoring, shutdown, messages, activation and focus queries) to it. Execute
 * must succeed first, since every member except ExecuteClientP dereferences fio.
 */
using System;
using System.Windows.Forms;

namespace LANNOTRA
{
    public class PIR_231 : IPlugin
    {
        /// <summary>
        /// Replaced on each Execute call; until a construction succeeds it is null, so the
        /// forwarding members would throw.
        /// </summary>
        private frmPIR231 fio;
        public void Execute(CIO io, bool ifOffline, bool show)
        {
            try
            {
                fio = new frmPIR231(io, ifOffline);
                // With show false the form is built and refreshed but never displayed.
                if (!show)
                {
                    DoRefresh();
                    return;
                }
                // ShowDialog blocks until the form closes; Show returns immediately.
                if (io.doModel)
                {
                    this.fio.ShowDialog();
                }
                else
                {
                    this.fio.Show();
                }
            }
            catch (Exception excep)
            {
                // Errors are raised as an event keyed by module ID plus this text, not rethrown.
                EventCenter.Raise(io.module.ID + "Load Form Failed", excep.Message);
            }
        }

        /// <summary>
        /// Does nothing with the client port.
        /// </summary>
        public void ExecuteClientP(ClientPort clientP, bool show)
        {

        }
        public void SaveOffline()
        {
            fio.SaveOffCmd();
        }
        //刷新界面
        public void DoRefresh()
        {
            fio.UIRefresh();
        }
        //在线数值显示刷新
        public uint Update()
        {
            return fio.RunMonitor();
        }
        //跳转程序关闭
        public bool CanShutDown()
        {
            return fio.canShutdown;
        }
        //关闭跳转程序
        public void Shutdown()
        {
            // fio keeps pointing at the disposed form afterwards.
            fio.Dispose();
        }
        //异常回调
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
        //获取IO
        public CIO GetIO()
        {
            return fio.gIO;
        }
        public bool CanUpdate()
        {
            return fio.updateFinished;
        }
        //跳转程序激活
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
