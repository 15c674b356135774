/*
 * Adapts a frmDALI form to the IPlugin interface. Execute creates the form, and every other member
 * forwards to that same instance, so Execute must run first or those calls reach a null field. The
 * show flag chooses between one refresh with no window and a visible form, which is modal when
 * io.doModel is set.
 */
using System;

namespace LANNOTRA
{
    class LC_305 : IPlugin
    {

        /// <summary>
        /// Set only in Execute, and each call replaces it with a new form.
        /// </summary>
        frmDALI fio;
        #region IPlugin 成员

        public void Execute(CIO io, bool ifOffline, bool show)
        {try {
            fio = new frmDALI(io,ifOffline);
            if (!show)
            {
                // Without show, the form is built and refreshed once but never displayed.
                DoRefresh();
            }
            else {
                if (io.doModel) fio.ShowDialog();
                else fio.Show();
            }
        }
        catch(Exception e) {
            // A failure while building or showing the form is raised through EventCenter under the
            // module ID plus a fixed suffix, not rethrown, so fio keeps its previous value (null
            // on the first call).
            EventCenter.Raise(io.module.ID+"Load Form Failed", e.Message);
        }
        }

        /// <summary>
        /// Empty, so this plugin does nothing with a client port.
        /// </summary>
        public void ExecuteClientP(ClientPort clientP, bool show)
        { }



        public void SaveOffline()
        {
            fio.SaveOffCmd();
        }

        /// <summary>
        /// 刷新作业介面
        /// </summary>
        public void DoRefresh()
        {
            fio.UIRefresh();
        }

        /// <summary>
        /// 执行主循环
        /// </summary>
        public uint Update()
        {
            // The form's monitor result is returned unchanged.
            return fio.RunMonitor();
        }
        /// <summary>
        /// 检查是否可以关闭
        /// </summary>
        /// <returns>回传设备是否可以关闭</returns>
        public bool CanShutDown()
        {
            return fio.canShutdown;
        }

        /// <summary>
        /// 关闭设备
        /// </summary>
        public void Shutdown()
        {
            // fio is not cleared afterwards, so later calls still reach the disposed form.
            fio.Dispose();
        }

        /// <summary>
        /// 处理例外讯息
        /// </summary>
        public void OnExceptionMessage(string exceptionSource, string msg)
        {
            fio.OnExceptionMessage(exceptionSource, msg);
        }
        /// <summary>
        /// 处理离线存档讯息
        /// </summary>
        public void OnConfigEvent(int grade, string title, string message)
        {
            fio.OnConfigEvent(grade, title, message);
        }
        /// <summary>
        /// 处理更新韧体讯息
        /// </summary>
        public void OnUpdateMessage(string msg)
        {
            fio.OnUpdateMessage(msg);
        }
        /// <summary>
        /// 回传I/O物件
        /// </summary>
        public CIO GetIO()
        {
            return fio.gIO;
        }
        public bool CanUpdate()
        {
            return fio.updateFinished;
        }
        /// <summary>
        /// 將視窗拉到最上層
        /// </summary>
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
