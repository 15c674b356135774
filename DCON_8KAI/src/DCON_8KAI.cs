using System;
using System.Windows.Forms;

namespace LANNOTRA
{
    /// <summary>
    /// IO Card類別。
    /// </summary>
    public class DCON_8KAI : IPlugin
    {
        #region 上層介面
        /// <summary>
        /// 介面與IO Card設定功能呼叫。
        /// </summary>
        /// <param name="io">IO參數資料。</param>
        private frmRemote8KAI fio;
        /// <summary>
        /// Each call builds a new form and replaces fio. Every other member uses fio without a null
        /// check, so calling any of them before Execute throws NullReferenceException.
        /// </summary>
        public void Execute(CIO io, bool ifOffline, bool show)
        {
            try
            {
                // If this constructor throws, fio keeps its earlier value, which is null on the
                // first call.
                fio = new frmRemote8KAI(io, ifOffline);
                if (!show)
                {
                    // When nothing is shown, the form is only created and refreshed.
                    DoRefresh();
                }
                else if (io.doModel)
                {
                    // ShowDialog blocks until the user closes the window.
                    fio.ShowDialog();
                }
                else
                {
                    fio.Show();
                }
            }
            catch (Exception ex)
            {
                // The failure is reported through EventCenter instead of being rethrown to the
                // host.
                EventCenter.Raise(io.module.ID + "Load Form Failed", ex.Message);
                return;
            }

        }

        public void ExecuteClientP(ClientPort clientP, bool show)
        {
        }

        public void SaveOffline()
        {
        }


        public void DoRefresh()
        {
            fio.UIRefresh();
        }

        /// <summary>
        /// 呼叫IO Card驅動程式更新資料。
        /// </summary>
        /// <returns>回傳事件代碼。</returns>
        public uint Update()
        {
            return fio.RunMonitor();
        }

        /// <summary>
        /// IO 子畫面是否可以關閉。
        /// </summary>
        /// <returns>回傳是否可以關閉的旗標。</returns>
        public bool CanShutDown()
        {
            return fio.canShutdown;
        }

        /// <summary>
        /// 關閉IO 子畫面。
        /// </summary>
        public void Shutdown()
        {
            // fio is not cleared, so later calls reach a disposed form.
            fio.Dispose();
        }

        /// <summary>
        /// 接收來自MOA的例外訊息。
        /// </summary>
        /// <param name="exceptionSource">發送例外的源頭。</param>
        /// <param name="msg">錯誤訊息。</param>
        public void OnExceptionMessage(string exceptionSource, string msg)
        {
            fio.OnExceptionMessage(exceptionSource, msg);
        }

        /// <summary>
        /// 輸入命令。
        /// </summary>
        /// <param name="grade">等級。</param>
        /// <param name="title">標題。</param>
        /// <param name="message">訊息。</param>
        public void OnConfigEvent(int grade, string title, string message)
        {
            fio.OnConfigEvent(grade, title, message);
        }

        /// <summary>
        /// 接收更新的訊息。
        /// </summary>
        /// <param name="msg">更新的訊息。</param>
        public void OnUpdateMessage(string msg)
        {
        }
        #endregion

        /// <summary>
        /// 回傳實體IO物件。
        /// </summary>
        /// <returns>回傳實體IO物件。</returns>
        public CIO GetIO()
        {
            return fio.gIO;
        }

        /// <summary>
        /// 回傳更新旗標。
        /// </summary>
        /// <returns>回傳更新旗標。</returns>
        public bool CanUpdate()
        {
            return fio.updateFinished;
        }

        /// <summary>
        /// 視窗被使用者啟動。
        /// </summary>
        public void DoActivate()
        {
            fio.UI_Activated();
        }

        /// <summary>
        /// 回傳焦點旗標。
        /// </summary>
        /// <returns>回傳焦點旗標。</returns>
        public bool GetFocus()
        {
            return fio.gotFocus;
        }
    }//End Class

}//End Namespace
