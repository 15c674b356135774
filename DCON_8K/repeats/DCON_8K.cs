/*
 * Wraps one frmRemote_8K form behind the plugin interface, passing most calls straight to it while
 * SaveOffline and OnUpdateMessage do nothing. Execute must run first, because it creates the form
 * every other member uses.
 */
using System;
using Advantech.Protocol;
using System.Windows.Forms;
using Advantech;
using Advantech.Utility;
using Advantech.Config;
using Advantech.Common;
using Advantech.Diagnostic;


namespace LANNOTRA
{
    public  class DCON_8K:IPlugin
    {

        /// <summary>
        /// Assigned only in Execute, so calls made before it run on a null field.
        /// </summary>
        private frmRemote_8K fio;

        
        public void Execute(CIO io, bool ifOffline, bool show)
        {
            try
            {
                fio = new frmRemote_8K(io, ifOffline);
               
                 // With show false, the form is refreshed but never displayed.
                 if( show==false )
                    this.DoRefresh();
                else
                    fio.Show();
            }
            catch( Exception ex )
            {
                // A failed construction is reported with the module ID prefixed to the title, not
                // rethrown.
                EventCenter.Raise(io.module.ID + "Load Form Failed", ex.Message);
            }

        }

        public void SaveOffline()
        {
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
            // The field still holds the disposed form afterwards.
            fio.Dispose();
        }

        public void OnExceptionMessage(string exceptionSource, string msg )
        {
            fio.OnExceptionMessage(exceptionSource, msg);
        }

        public void OnConfigEvent(int grade, string title, string message)
        {
            fio.OnConfigEvent(grade, title, message);
        }

        public void OnUpdateMessage(string msg)
        {
        }

        public CIO GetIO()
        {
           
                return fio.gIO;
           
        }

        public bool CanUpdate()
        {
            return fio.updateFinished;
        }

    }
}
