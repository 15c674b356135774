/*
 * Wraps a form as a plugin. Execute builds the form from the given CIO and then does one of three
 * things: it shows the form modally when io.doModel is set, shows it modelessly otherwise, or
 * calls DoRefresh when show is false. The status, update and event members pass straight through
 * to that form, reading its flags or calling its handlers. Execute must run first, because those
 * members use the field it sets.
 */
using System;
using System.Windows.Forms;
using System.Security.Cryptography;
using LANNOTRA;
using System.Data.SqlClient;
namespace LANNOTRA
{
    public class I9028W : IPlugin
    {
        /// <summary>
        /// This field is assigned only in Execute, so calling any forwarding member before then
        /// throws a NullReferenceException.
        /// </summary>
        frmI9028W fio;

        public void Execute(CIO io, bool ifOffline, bool show)
        {            
            try
            {
                fio = new frmI9028W(io);
                // When show is false, the form is built but never displayed.
                if (!show)
                    DoRefresh();
                else
                    if (io.doModel)
                        fio.ShowDialog();
                    else
                        fio.Show();
             
            }
            catch (Exception e)
            {
                // Errors from building or showing the form are reported through EventCenter, keyed
                // by the module ID, and are not rethrown.
                EventCenter.Raise(io.module.ID + "Load Form Failed", e.Message);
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
            return fio.RunMonitor();
        }
        public bool CanShutDown()
        {
            return fio.canShutdown;
        }
        public void Shutdown()
        {
            // The field still refers to the disposed form after this call.
            fio.Dispose();
        }
        public void OnExceptionMessage(string exceptionSource, string msg)
        {
            fio.OnExceptionMessage(exceptionSource,msg);
        }
        public void OnConfigEvent(int grade, String title, String message)
        {
            fio.OnConfigEvent(grade, title, message);
        }
        public void OnUpdateMessage(String msg)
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
