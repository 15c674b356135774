/*
 * Adapts the host's plugin interface to a single UI_DIO instance. Execute builds that instance
 * from the module object and offline flag, then either only refreshes it or displays it. Every
 * member after ExecuteClientP forwards straight to that instance's methods or fields, so Execute
 * has to succeed before any of them is called.
 */
using System;
using System.Windows.Forms;

namespace LANNOTRA
{
    public class DIO : IPlugin
    {
        #region IPlugin 成员
        /// <summary>
        /// Set only by Execute. If the UI_DIO constructor throws, it keeps its previous value,
        /// which is null before the first call.
        /// </summary>
        private UI_DIO fio;
        /// <summary>
        /// plugin的主入口。
        /// </summary>
        /// <param name="io">模块对象</param>
        /// <param name="ifOffline">是否为线下模式</param>
        /// <param name="show">是否需要显示界面</param>
        public void Execute(CIO io, bool ifOffline, bool show)
        {
            try
            {
                fio = new UI_DIO(io, ifOffline);
                // When show is false the instance is refreshed but never displayed; the forwarding
                // members still work on it.
                if (!show)
                {
                    DoRefresh();
                }
                else
                {
                    // io.doModel chooses the modal ShowDialog path over the modeless Show path.
                    if (io.doModel)
                        fio.ShowDialog();
                    else
                        fio.Show();
                }
            }
            catch (Exception e)
            {
                // An error from building or showing the form is not rethrown. It is raised as an
                // event named by the module ID followed by "Load Form Failed", with the exception
                // message as its payload.
                EventCenter.Raise(io.module.ID + "Load Form Failed", e.Message);
            }
        }

        #region 用作导出next.xml 如果导出next.xml的图不弹出
        public void ExecuteClientP(ClientPort clientP, bool show)
        {

        }
        #endregion
        /// <summary>
        /// 保存离线配置
        /// </summary>
        public void SaveOffline()
        {
            fio.SaveOffCmd();
        }

        /// <summary>
        /// 刷新界面。
        /// </summary>
        public void DoRefresh()
        {
            fio.UIRefresh();
        }

        /// <summary>
        /// 运行时更新通道状态接口。
        /// </summary>
        public uint Update()
        {
            // Hands the host the uint returned by RunMonitor unchanged.
            return fio.RunMonitor();
        }

        /// <summary>
        /// 退出时是否可以关闭界面。
        /// </summary>
        public bool CanShutDown()
        {
            return fio.canShutdown;
        }
        /// <summary>
        /// 退出时关闭界面的过程。
        /// </summary>
        public void Shutdown()
        {
            fio.Dispose();
        }

        /// <summary>
        /// 运行过程中异常情况的处理。
        /// </summary>
        /// <param name="exceptionSource"></param>
        /// <param name="msg"></param>
        public void OnExceptionMessage(string exceptionSource, string msg)
        {
            fio.OnExceptionMessage(exceptionSource, msg);
        }
        /// <summary>
        /// 配置过程中的事件消息
        /// </summary>
        public void OnConfigEvent(int grade, string title, string message)
        {
            fio.OnConfigEvent(grade, title, message);
        }

        /// <summary>
        /// 其它应用程序返回消息。
        /// </summary>
        public void OnUpdateMessage(string msg)
        {
            fio.OnUpdateMessage(msg);
        }

        /// <summary>
        /// 把当前IO传出去，以供其它模块使用。
        /// </summary>
        /// <returns></returns>
        public CIO GetIO()
        {
            return fio.gIO;
        }

        /// <summary>
        /// 当前是否可以更新，如不可以，则忽略其它程序的消息。
        /// </summary>
        /// <returns></returns>
        public bool CanUpdate()
        {
            // Returns updateFinished as is; per the summary, false means messages from other
            // programs are ignored.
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
    }
}
