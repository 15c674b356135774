/*
 * Plugin that opens an auto-configuration form as a modal dialog, or only runs the empty refresh
 * when not shown. The form is kept in a field so later shutdown and IO queries can read its state.
 */
using System;
using System.Windows.Forms;

using Protocol;
using ClientPort;
using CommuIO;
using Utility;


namespace LANNOTRA 
{
    #region w32  
    public class Auto_Config_W32 : IPlugin
    {
        /// <summary>
        /// A new form is created on each Execute call, and this stays null until then.
        /// </summary>
        private frmAutoConfig fio = null;

        public void Execute(CommuIO.CIO io, bool ifOffline,bool show)
        {   
            try
            {
                
                fio = new frmAutoConfig();

                // When hidden, the form is created but never shown, and the method returns before
                // reaching Dispose.
                if (show == false)
                {
                    DoRefresh();
                    return;
                }

                fio.ShowDialog();
                
                fio.Dispose();
                
            }
            catch (Exception ex)
            {
                // The title is the module ID joined directly to the fixed text, with no separator.
                EventCenter.Raise(io.module.ID + "Load Form Failed", ex.Message);
            }
        }

        public void SaveOffline()
        {

        }
        public void DoRefresh()
        {
        }
        public uint Update()
        {
            return 0;
        }
        public bool CanShutDown()
        {
            // Needs Execute to have set fio first.
            return this.fio.canShutdown;
        }
        public void Shutdown()
        {
        }
        public void OnExceptionMessage(string exceptionSource, string msg)
        {
        }
        public void OnConfigEvent(int grade, string title, string message)
        {
        }
        public void OnUpdateMessage(string msg)
        {
        }
        public CIO GetIO()
        {
            // Returns the form's IO, not the io passed to Execute.
            return fio.gIO;
        }
        public bool CanUpdate()
        {
            return false;
        }
        public void DoActivate()
        {
        }
        public bool GetFocus()
        {
            return true;
        }
    }
    #endregion

}
