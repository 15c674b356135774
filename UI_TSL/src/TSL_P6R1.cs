/*
 * Adapts a frmTSLR6 form to the IPlugin interface. Execute creates the form and then shows it or
 * refreshes it, and the other members pass calls to that one form or read its flags. Every member
 * except Execute and ExecuteClientP uses the form, so Execute must run first.
 */
using System;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

namespace LANNOTRA
{    
    internal class TSL_P6R1 : IPlugin
    {
        frmTSLR6 fio;

        public void Execute(CIO io, bool ifOffline, bool show)
        {           
            try
            {
                fio = new frmTSLR6(io, ifOffline);
                // When show is false, the form is created but not displayed, and only its UI
                // refresh runs. When io.doModel is true, ShowDialog blocks until the form closes.
                if (show)
                    if (io.doModel)
                        fio.ShowDialog();
                    else
                        fio.Show();
                else
                    DoRefresh();
            }
            catch (Exception e)
            {
                // A failure to build or show the form is reported through EventCenter under the
                // module ID and does not propagate.
                EventCenter.Raise(io.module.ID + "Load Form Failed", e.Message);
            }
        }

        public void ExecuteClientP(ClientPort clientP, bool show)
        {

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
            uint result = 0;
            result = fio.RunMonitor();
            return result;
        }
                
        public bool CanShutDown()
        {
            return fio.canShutdown;
        }

        public void Shutdown()
        {
            if (fio.updateFinished)
            {
                fio.Dispose();
                return;
            }

            // Loops until the form sets updateFinished, then disposes it.
            while (!fio.updateFinished)
            {
            }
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

        /// <summary>
        /// Returns the same flag that Shutdown waits on before disposing.
        /// </summary>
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
