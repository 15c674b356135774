/*
 * Adapts a frmGPS form to the IPlugin interface: Execute builds the form, then either shows it or
 * runs one UI refresh without showing it. Every other member forwards to that form, so Execute
 * must succeed before any of them is called.
 */
using System;
using System.Windows.Forms;

namespace LANNOTRA
{
	public class GPS : IPlugin
	{
		private frmGPS fio;
		public void Execute(CIO io, bool ifOffline, bool show)
		{
			try
			{
				// Each call replaces the form held in fio.
				fio = new frmGPS( io, ifOffline);
				if ( show)
					fio.Show();
				else
					DoRefresh();
			}
			catch (Exception exception)
			{
				// A failure is reported through EventCenter, keyed by the module ID, rather than
				// rethrown.
				EventCenter.Raise(io.module.ID + "Load Form Failed", exception.Message);
			}
		}

		public void SaveOffline()
		{ fio.SaveOffCmd(); }
		public void DoRefresh()
		{ fio.UIRefresh(); }
		public uint Update()
		{  return fio.RunMonitor(); }
		public bool CanShutDown()
		{ return fio.canShutdown; }
		public void Shutdown()
		{ fio.Dispose(); }
		public void OnExceptionMessage(string exceptionSource, String msg)
		{ fio.OnExceptionMessage( exceptionSource, msg); } 
		public void OnConfigEvent(int grade, string title, string message )
		{ fio.OnConfigEvent( grade, title, message); }
		
		public void OnUpdateMessage( string msg)
		{ fio.OnUpdateMessage( msg); }
		public CIO GetIO()
		{ return fio.gIO; }
		public bool CanUpdate()
		{ return fio.updateFinished; }
		public void DoActivate()
		{ fio.UI_Activated(); }
		public bool GetFocus()
		{ return fio.gotFocus; }
	}
}
