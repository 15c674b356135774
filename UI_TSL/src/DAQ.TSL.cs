/*
 * Adapts a TSL form to the IPlugin interface. Execute creates the form only when io.module.diCh is
 * 4, then either shows it or refreshes it once without showing it. The other members forward to
 * that one form field, so they depend on Execute having created it first. Shutdown waits on the
 * form's update flag before disposing it.
 */
using System;
using System.Windows.Forms;
namespace LANNOTRA
{
    public class TSL: IPlugin
    {
        private frmTSL fio; 

        // **************** IPlugin ******************//
        public void Execute(CIO io, bool ifOffline, bool show)
        {
            try
            {
                // For any other diCh value no form is created and fio stays unset.
                if (io.module.diCh == 4)
                {
                    fio = new frmTSL(io, ifOffline);
                    if (!show)
                    {
                        DoRefresh();
                    }
                    else
                    {
                        fio.Show();   
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors while building or showing the form are raised as an event prefixed with
                // the module ID instead of propagating.
                EventCenter.Raise(io.module.ID + "Load Form Failed", ex.Message);
                return;
            }             
        }         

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
            return fio.canShutdown;
        }
        public void Shutdown()
        {
            // 这个地方得用while（true），因为下款的软件，在这个没有被释放之前一直在关闭界面。
            while (true)
            {
                // The loop polls continuously and ends only once updateFinished is true, so
                // disposal always follows a finished update.
                if (fio.updateFinished)
                {
                    fio.Dispose();
                    break;
                }
            }
        }

        public void OnExceptionMessage(string exceptionSource, string msg)
        {
            fio.OnExceptionMessage(exceptionSource, msg);
        }

        public void OnConfigEvent(int grade, string title, string message)
        {
            fio.OnConfigEvent(grade,title,message);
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
            // This reads the same flag that Shutdown waits on.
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
    }
}
