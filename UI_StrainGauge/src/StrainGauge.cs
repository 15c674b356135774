/*
 * Wraps one frmStrain_Gauge form behind the IPlugin interface: Execute creates the form, and the
 * other members except ExecuteClientP forward to it. Execute must run before any forwarding
 * member, because they all read fio.
 */
using System;
using System.Windows.Forms;

namespace LANNOTRA
{
    public class StrainGauge:IPlugin
    {
        private frmStrain_Gauge fio = null;
		#region IPlugin 成员
        public void Execute(CIO io, bool ifOffline, bool show)
        {
    		
			try
			{
                
				// A new form is built on every call, with the offline flag passed in.
				fio = new frmStrain_Gauge(io,ifOffline);
				if(show)
				{	
					// doModel picks ShowDialog, which blocks until the form closes, or Show, which
					// returns at once.
					if(io.doModel)
						fio.ShowDialog();
					else
						fio.Show();
				}
				else DoRefresh();

			}
			catch(Exception e)
			{
				// Failures are reported through EventCenter under the module ID, not rethrown.
				EventCenter.Raise(io.module.ID+"Load Form Failed",e.Message);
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

		public UInt32 Update()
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
			fio.OnExceptionMessage(exceptionSource,msg);
		}

		public void OnConfigEvent( int grade, string title, string message)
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
