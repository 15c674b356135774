/*
 * Connects a module's CIO to the host plugin interface through a wrapped frmI8084W form. Execute
 * builds the form and then shows it modally when io.doModel is true, modelessly otherwise, or
 * leaves it hidden. The other members hand their calls and queries to that form, so Execute must
 * run before them.
 */
using System;
using System.Windows.Forms;

namespace LANNOTRA
{
    public class I8084W : IPlugin
    {
        private frmI8084W fio;
        public void Execute(CIO io, bool ifOffline, bool show)
        {
            try
            {
                fio = new frmI8084W(io);
                // When show is false the form is created but never displayed, and the DoRefresh
                // called here does nothing.
                if (show == false)
                {
                    DoRefresh();
                    return;
                }
                else
                {
                    if (io.doModel == true)
                        fio.ShowDialog();
                    else
                        fio.Show();
                }
            }
            catch (Exception ex)
            {                
                // Any failure in building or showing the form goes to EventCenter under the module
                // ID instead of reaching the host.
                EventCenter.Raise(io.module.ID + "Load Form Failed", ex.Message);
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
        }

        public uint Update()
        {
            // Passes back the form's monitor result unchanged.
            return fio.RunMonitor(); ;
        }

        public bool CanShutDown()
        {
            return fio.canShutdown;
        }

        public void Shutdown()
        {
            // The form is disposed, but fio still holds it.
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
