/*
 * Implements IPlugin by creating a frmRemote8K24 form from a CIO and forwarding each plugin call
 * to that form. Data, status flags and events pass straight through without any logic of their own
 * here. Execute must run first, because every forwarding member reads the form it stores.
 * SaveOffline, ExecuteClientP and OnUpdateMessage do nothing.
 */
using System;
using System.IO.Ports;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace LANNOTRA
{
    public class DCON_24 : IPlugin
    {
        #region Variables
        /// <summary>
        /// Form created by Execute and shared by all the forwarding members; it stays null until
        /// Execute succeeds.
        /// </summary>
        private frmRemote8K24 fio;
        #endregion

        #region Methods
        /// <summary>
        /// Execute():Executes the plugin; 初始化相应的对象、执行初始动作; 显示相应的窗体界面; 
        /// </summary>
        public void Execute(CIO io, bool ifOffline, bool show)
        {
            try
            {
                // If construction throws, the catch raises an EventCenter event titled with the
                // module ID, and fio is left unassigned.
                fio = new frmRemote8K24(io, ifOffline);
                // Hidden mode still refreshes the form's UI once instead of displaying it.
                if (!show)
                    DoRefresh();
                else fio.Show();
            }
            catch (Exception e) { EventCenter.Raise(io.module.ID + "Load Form Failed", e.Message); }

        }

        /// <summary>
        /// SaveOffline():存储脱机数据
        /// </summary>
        public void SaveOffline() { }

        public void ExecuteClientP(ClientPort clientP, bool show) { }

        /// <summary>
        /// DoRefresh():刷新, 直接调用frmRemote8K24内部的相关方法;
        /// </summary>
        public void DoRefresh()
        {
            fio.UIRefresh();
        }

        /// <summary>
        ///Update():主要是调用frmRemote8K24中的RunMonitor()方法; 
        /// </summary>
        public uint Update()
        {
            // Returns RunMonitor's value unchanged, so the host sees whatever count or status the
            // form reports.
            return fio.RunMonitor();
        }

        /// <summary>
        /// CanShutDown():判断frmRemote8K24能否关闭; 直接引用 frmRemote8K24中的相关变量;
        /// </summary>
        public bool CanShutDown()
        {
            // The host reads the form's own flag, so shutdown permission depends entirely on the
            // form's state.
            return fio.canShutdown;
        }

        /// <summary>
        /// Shutdown():对象回收;
        /// </summary>
        public void Shutdown()
        {
            // Disposes the form.
            fio.Dispose();
        } // 对象回收

        /// <summary>
        /// OnExceptionMessage():收集异常信息; 直接调用frmRemote8K24内部的相关方法;
        /// </summary>
        public void OnExceptionMessage(string exceptionSource, string msg)
        {
            fio.OnExceptionMessage(exceptionSource, msg);
        }

        /// <summary>
        /// OnConfigEvent():收集配置信息; 直接调用frmRemote8K24内部的相关方法;
        /// </summary>
        public void OnConfigEvent(int grade, string title, string message)
        {
            fio.OnConfigEvent(grade, title, message);
        }

        /// <summary>
        /// OnUpdateMessage():收集消息信息;
        /// </summary>
        public void OnUpdateMessage(string msg) { }

        /// <summary>
        /// GetIO():得到IO口; 直接调用frmRemote8K24内部的相关变量;
        /// </summary>
        public CIO GetIO()
        {
            return fio.gIO;
        }

        /// <summary>
        /// CanUpdate():标志变量; 直接调用frmRemote8K24内部的相关变量;
        /// </summary>
        public bool CanUpdate()
        {
            // The form's updateFinished flag decides whether the host may call Update again.
            return fio.updateFinished;
        }

        /// <summary>
        /// DoActivate():与UI激活有关的操作;
        /// </summary>
        public void DoActivate()
        {
            fio.UI_Activated();
        }

        /// <summary>
        /// GetFocus():直接调用frmRemote8K24内部的相关变量;
        /// </summary>
        public bool GetFocus()
        {
            return fio.gotFocus;
        }
        #endregion
    }
}
