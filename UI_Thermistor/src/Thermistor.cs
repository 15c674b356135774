/*
 * Implements IPlugin by wrapping a single UI_Thermistor form. Execute builds the form from the
 * given CIO and either shows it or only refreshes its state. Every other member forwards to that
 * form, so Execute must run first; until then fio is null.
 */
using System;
using System.Xml.XPath;
using System.Windows.Forms;

namespace LANNOTRA
{
    public class Thermistor : IPlugin
    {
        /// <summary>
        /// Each Execute call replaces this with a new form.
        /// </summary>
        private UI_Thermistor fio = null;

        #region 建构函数
        public Thermistor()
        {
        }
        #endregion

        #region 公共函数
        //开启UI界面
        public void Execute(CIO io, bool ifOffline, bool show)
        {
            try
            {
                fio = new UI_Thermistor(io, ifOffline);
                if (show)
                {
                    // io.doModel selects a blocking modal dialog; otherwise the form is shown
                    // modelessly and Execute returns at once.
                    if (io.doModel)
                        fio.ShowDialog();
                    else
                        fio.Show();
                }
                else
                    DoRefresh();

            }
            catch (System.Exception ex)
            {
                // Load failures are raised as an event named by the module ID plus a fixed suffix,
                // with the exception text, and are not rethrown.
                EventCenter.Raise(io.module.ID + "Load Form Failed", ex.Message);
            }
        }

        public void ExecuteClientP(ClientPort clientP, bool show)
        {
        }

        //离线存储
        public void SaveOffline()
        {
            fio.SaveOffCmd();
        }

        //重新刷新状态
        public void DoRefresh()
        {
            fio.UIRefresh();
        }

        //更新数据
        public uint Update()
        {
            // The form's RunMonitor result is passed back unchanged.
            return fio.RunMonitor();
        }

        //是否可以关闭
        public bool CanShutDown()
        {
            return fio.canShutdown;
        }
        public void Shutdown()
        {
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

        public CIO GetIO()
        {
            return fio.gIO;
        }
        public bool CanUpdate()
        {
            // Reports the form's updateFinished flag, which a caller can check before calling
            // Update.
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
