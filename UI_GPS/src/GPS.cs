/*
 * Adapts a GPS form to the plugin interface. Execute builds the form from the given CIO, and every
 * other member forwards to that form, so Execute must be called before any of them.
 */
using System;
using System.Windows.Forms;
using LANNOTRA;

namespace LANNOTRA
{
	public class GPS : IPlugin
    {		
        /// <summary>
        /// The form created by each Execute call; a later call replaces it.
        /// </summary>
        frmGPS fio;
        
		#region IPlugin ²{¦sªí­±
		public void Execute(CIO io, bool ifOffline, bool show)
        {	
            try
            {
                fio = new frmGPS(io, ifOffline);
                // With show false, the form is built but not displayed and is only refreshed once.
                // Otherwise the CIO's doModel flag decides between a modal dialog and a modeless
                // window.
                if (show == false)
                {
                    this.DoRefresh();
                }
                else if (io.doModel == true)
                    fio.ShowDialog();
				else
					fio.Show();
            }
            catch (Exception _eKernel)
            {
                // If construction throws, fio keeps its previous value, and the failure is
                // reported through EventCenter keyed by the module ID.
                EventCenter.Raise(io.module.ID + "Load Form Failed", _eKernel.Message);
            }
            
        }

        public void ExecuteClientP(LANNOTRA.ClientPort clientP, bool show)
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
            return fio.RunMonitor();
        }

        public bool CanShutDown()
        {
            return fio.canShutdown;
        }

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

		public LANNOTRA.CIO GetIO()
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
		#endregion
    }
}
