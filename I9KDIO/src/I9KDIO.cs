/*
 * Wraps one frm9KDIO form built from the given CIO and exposes it through the plugin interface.
 * Execute creates the form and shows it modally or modelessly, depending on io.doModel, or calls
 * DoRefresh when show is false. The other non-empty members pass calls and status queries straight
 * to that form.
 */
#region Using Directives
using PACNET;
#endregion

namespace LANNOTRA
{
	public class I9KDIO : IPlugin
	{
		/// <summary>
		/// Assigned in Execute; the forwarding members below read it.
		/// </summary>
		frm9KDIO fio;
		public void Execute(CIO io, bool ifOffline, bool show)
		{
			try
			{
				
				fio = new frm9KDIO(io);
				
				if (show) 
				{
					if(io.doModel)
						fio.ShowDialog();	 //show model
					else
						fio.Show();		//show modeless
				}
				else
				{					
					DoRefresh();
				};
			} 
			catch (System.Exception e)  
			{  
				// The event title is the module ID with the failure text appended.
				EventCenter.Raise( io.module.ID + "Load Form Failed", e.Message); 				 
			};
		} 

		public void ExecuteClientP(ClientPort clientP, bool show)
		{}
		
		public void SaveOffline()
		{}

		public void DoRefresh()
		{}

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
			// Disposes the form created by the last Execute call.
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
