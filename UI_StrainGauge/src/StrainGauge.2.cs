/*
 * Adapts the plugin interface onto one form: Execute builds the form, and every other member
 * forwards to it, so Execute must create it before any other call.
 */
using System;
using System.Windows.Forms ;
namespace LANNOTRA
{
	public class StrainGauge : IPlugin
	{
		private frmStrain_Gauge fio ;

		public void Execute(CIO io, bool ifOffline, bool show )
		{
			try
			{
				fio = new frmStrain_Gauge(io,ifOffline);
				// Without showing, the form is refreshed once so its data is current while hidden.
				if ( !show )
					DoRefresh() ;
				else
					fio.Show() ;
			}
			catch( Exception e )
			{
				// The failure is reported by module ID and not rethrown; if construction threw,
				// the field keeps its earlier value.
				EventCenter.Raise(io.module.ID+"Load Form Failed",e.Message);
			}

		}


		public void SaveOffline()
		{
			fio.SaveOffCmd();
		}

		public void DoRefresh()
		{
			fio.UIRefresh() ;
		}
		

		public uint Update()
		{
			return fio.RunMonitor();
		}


		public bool CanShutDown()
		{
			return fio.canShutdown ;
		}

		public void Shutdown()
		{
			// Disposing the form leaves the field set, so later calls reach a disposed form.
			fio.Dispose() ;
		}

		public void OnExceptionMessage( string exceptionSource ,  string msg)
		{
			fio.OnExceptionMessage(exceptionSource,msg) ;
		}
		public void OnConfigEvent( int grade,string title, string message)
		{
			fio.OnConfigEvent( grade,title,message) ;
		}

		public void OnUpdateMessage( string msg )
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
