/*
 * Adapts a frmPTO form to the LANNOTRA.IPlugin contract: Execute creates the form, and every other
 * member forwards a call or reads a flag on it. Execute must therefore run first.
 */
namespace LANNOTRA
{
	using System;
	using System.Windows.Forms;

	public class IPTO : LANNOTRA.IPlugin
	{
		private frmPTO fio;

		public void Execute(	CIO			io,
								bool		ifOffline,
								bool		show)
		{
			try {
				this.fio = new frmPTO( io, ifOffline );

				// A hidden run gets one UIRefresh instead of a window.
				if( !show )
				{
					this.DoRefresh();
				} else {
					this.fio.Show();
				}
			} catch( Exception excpt ) {
				// Any exception from building, refreshing or showing the form is reported through
				// EventCenter under the module ID and is not rethrown.
				EventCenter.Raise( io.module.ID+"Load Form Failed", excpt.Message );
			}
		}

		public void	SaveOffline()
		{
			this.fio.SaveOffCmd();
		} 

		public void DoRefresh()
		{
			this.fio.UIRefresh( ); 
		}

		public uint Update()
		{
			return this.fio.RunMonitor();
		}

		public bool CanShutDown()
		{
			return this.fio.canShutdown;
		}

		public void Shutdown()
		{
			this.fio.Dispose( );
		}

		public void OnExceptionMessage(string exceptionSource, string msg)
		{
			this.fio.OnExceptionMessage( exceptionSource, msg );
		}

		public void OnConfigEvent(Int32 grade, string title, string message)
		{
			this.fio.OnConfigEvent( grade, title, message );
		}

		public void OnUpdateMessage(string	msg)
		{
			this.fio.OnUpdateMessage( msg );
		}

		public CIO	GetIO()
		{
			return this.fio.gIO;
		}

		public bool CanUpdate()
		{
			return this.fio.updateFinished;
		}

		public void	DoActivate()
		{
			this.fio.UI_Activated();
		}

		public bool	GetFocus()
		{
			return this.fio.gotFocus;
		}
	}
}
