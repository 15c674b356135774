/*
 * Wraps a UI_8015 form as an IPlugin and passes each host callback straight to it. Execute must
 * run first, because it builds the form that the other members use. When show is false, the form
 * is refreshed but not displayed. Otherwise doModel chooses modal or modeless display.
 */
#region using
using System.Windows.Forms;
#endregion

namespace LANNOTRA
{
    public class RTD_8015 : IPlugin
    {
        /// <summary>
        /// Assigned only in Execute and read by every other member.
        /// </summary>
        UI_8015 fio;
        public void Execute(CIO io, bool ifOffline, bool show)
        {
            try
            {
                fio = new UI_8015(io, ifOffline);
                if (show == false)
                {
                    DoRefresh();
                }
                else
                {
                    if (io.doModel == true)
                        fio.ShowDialog();
                    else
                        fio.Show();
                }
            }
            catch (System.Exception ex)
            {
                // A failure while building or showing the form is reported through EventCenter,
                // with the module ID at the start of the title, and is not rethrown.
                EventCenter.Raise(io.module.ID + "Load Form Failed", ex.Message);
            }
        }
        /// <summary>
        /// Empty, so this plugin acts only on the CIO path.
        /// </summary>
        public void ExecuteClientP(ClientPort clientP, bool show) { }

        #region 
        public void SaveOffline()
        {
            fio.SaveOffCmd();
        }
        public void DoRefresh()
        {
            fio.UIRefresh();
        }
        public uint Update()
        {
            return fio.RunMonitor();
        }
        public bool CanShutDown()
        {
            return fio.canShutdown;//如果返回true,则卸载UI
        }

        /// <summary>
        /// 如果CanShutDown()==true,则界面卸载时调用
        /// </summary>
        public void Shutdown()
        {
            // Disposes the form created in Execute.
            fio.Dispose();
        }
        public void OnExceptionMessage(string exceptionSource, string msg)
        {
            fio.OnExceptionMessage(exceptionSource, msg);//如果Update出现异常,异常通知到UI
        }
        public void OnConfigEvent(int grade, string title, string message)
        {
            fio.OnConfigEvent(grade, title, message);//如果配置改变,则通知到UI
        }
        public void OnUpdateMessage(string msg)
        {
            fio.OnUpdateMessage(msg);
        }
        public CIO GetIO()
        {
            return fio.gIO;//当Update更改了硬件参数时,记得更新gIO
        }
        public bool CanUpdate()
        {
            return fio.updateFinished;
        }
        public void DoActivate()
        {
            fio.UI_Activated();//The UI tab has got focus by mouse-click
        }
        public bool GetFocus()
        {
            return fio.gotFocus;
        }
        #endregion
    }
}
