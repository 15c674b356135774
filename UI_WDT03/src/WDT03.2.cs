/*
 * Adapts a frmWDT03 form to the IPlugin interface by forwarding each call to the one form instance
 * held in fio. Execute must run first, because every other method uses that field without a null
 * check.
 */
using System;
using System.Windows.Forms;
using Utility;
using LANNOTRA;
using LANNOTRA.INSTANCE.WDT03;

namespace LANNOTRA
{
    public class WDT03 : IPlugin
    {
        #region Main Functions
		private frmWDT03 fio;

		public void Execute(CIO io, bool ifOffline, bool show)
		{			
			try
			{				
				this.fio = new frmWDT03(io, ifOffline);
				// When show is false, the form is built but never displayed, and only a refresh
				// runs.
				if (!show)
				{
					this.DoRefresh();
					return;
				}
				this.fio.Show();			
				return;
			}
			catch (Exception e)
			{
				// Errors from building, refreshing or showing the form are reported through
				// EventCenter with the module ID prefixed.
				EventCenter.Raise(io.module.ID + "Load Form Failed", e.Message);
				return;
			}						
		}
		
		public void SaveOffline()
		{			
			this.fio.SaveOffCmd();						
		}
		
		public void DoRefresh()
		{			
			this.fio.UIRefresh();
			return;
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
			// Spins without sleeping or a timeout until the form reports its update finished, and
			// only then disposes it.
			while(!this.fio.updateFinished) { }
			this.fio.Dispose();			
			return;			
		}
		
		public void OnExceptionMessage(string exceptionSource, string msg)
		{			
			this.fio.OnExceptionMessage(exceptionSource, msg);			
		}
		
		public void OnConfigEvent(int grade, string title, string message)
		{			
			this.fio.OnConfigEvent(grade, title, message);
			return;
		}
		
		public void OnUpdateMessage(string msg)
		{
			this.fio.OnUpdateMessage(msg);
			return;
		}

		public CIO GetIO()
		{			
			return this.fio.gIO;						
		}
		
		public bool CanUpdate()
		{			
			return this.fio.updateFinished;			
		}
		
		public void DoActivate()
		{						
		   this.fio.UI_Activated();
		   return;
		}
		
		public bool GetFocus()
		{			
			return this.fio.gotFocus;
		}
		#endregion
	
    }
}
