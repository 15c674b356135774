/*
 * Adapts the frm_LC form to the IPlugin interface. Execute builds the form from a CIO and an
 * offline flag, and each other member that is not empty reads from or forwards to that form, so
 * Execute must have run first. Update passes on the form's monitor result, CanShutDown reports the
 * form's own flag, and Shutdown disposes the form.
 */
namespace LANNOTRA
{
    using System;
    using System.IO.Ports;
    using System.Windows.Forms;
    public class LC_IO : IPlugin
    {
        frm_LC fio;

        //*******    啟動  LC UI  ****************
        public void Execute(CIO io, bool ifOffline, bool show)
        {
            try
            {
                // The form is built before the show check, so a hidden plugin still has a form for
                // the later refresh, monitor and shutdown calls.
                fio = new frm_LC(io, ifOffline);

                // With show false the form is never displayed; its data is refreshed once through
                // DoRefresh instead.
                if (!show)
                {

                    this.DoRefresh();
                    return;

                }

                // ShowDialog blocks until the form closes, while Show returns at once and leaves
                // the form open beside the caller.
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
                // The event name is the module ID with the text appended directly, so an ID of
                // "LC1" gives "LC1Load Form Failed".
                EventCenter.Raise(io.module.ID + "Load Form Failed", e.Message);
            }

        }

        public void ExecuteClientP(ClientPort clientP, bool show)
        {



        }

        //******   離    線  ********
        public void SaveOffline()
        {

            fio.SaveOffCmd();
        }



        //---------  refresh UI data
        public void DoRefresh()
        {
            fio.UIRefresh();

        }



        //************  執 行  背 景  監 控  ***************
        public uint Update()
        {
            // The form's monitor result is returned unchanged to the host.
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
    }
}
