/*
 * Adapts the frmEncoder form to the IPlugin contract: Execute builds the form, and every other
 * member forwards to it or reads one of its fields, so Execute must run first or those calls find
 * fio unset.
 */
using System;
using System.Text;
using System.Windows.Forms;

namespace LANNOTRA
{
    public class Encoder : IPlugin
    {
        frmEncoder fio;

        public void Execute(CIO io, bool ifOffline, bool show)
        {
            try
            {
                this.fio = new frmEncoder(io, ifOffline);
                // When show is false the form is built but not displayed, only refreshed;
                // otherwise io.doModel picks a modal ShowDialog, which blocks until the form
                // closes, or a modeless Show.
                if (!show)
                    this.DoRefresh();
                else
                    if (io.doModel)
                        this.fio.ShowDialog();
                    else
                        this.fio.Show();

            }
            catch (Exception ex)
            {
                // A failure building or showing the form is reported through EventCenter with the
                // module ID prefixed, not rethrown, so fio keeps its earlier value.
                EventCenter.Raise(io.module.ID + "Load Form Failed", ex.Message);
            }
        }
        /// <summary>
        /// The body is empty, so a client port gets no form.
        /// </summary>
        public void ExecuteClientP(ClientPort clientP, bool show)
        {

        }
        
        public void SaveOffline()
        {
            this.fio.SaveOffCmd();
        }

        public void DoRefresh()
        {
            this.fio.UIRefresh();
        }

        public uint Update()
        {
            return this.fio.RunMonitor();
        }

        public bool CanShutDown()
        {
            return fio.canShutdown;
        }
        public void Shutdown()
        {
            this.fio.Dispose();
        }

        public void OnExceptionMessage(string exceptionSource, string msg)
        {
            this.fio.OnExceptionMessage(exceptionSource, msg);
        }


        public void OnConfigEvent(int grade, string title, string message)
        {
            this.fio.OnConfigEvent(grade, title, message);
        }

        public void OnUpdateMessage(string msg)
        {
            this.fio.OnUpdateMessage(msg);
        }


        public CIO GetIO()
        {
            return fio.gIO;
        }


        public bool CanUpdate()
        {
            return this.fio.updateFinished;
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
