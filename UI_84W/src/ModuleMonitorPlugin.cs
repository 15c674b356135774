/*
 * Wraps a CounterConfigForm behind the IPlugin calls: Execute creates the form, and the other
 * methods mostly forward to it or read its flags. Execute must run first, because fio is null
 * until then.
 */
namespace LANNOTRA
{
	using System;
	
	
	public class ModuleMonitorPlugin:IPlugin
	{
		private CounterConfigForm fio = null;

		public void Execute(CIO io, bool ifOffline, bool show)
		{
			// The form is built outside the try, so constructor exceptions reach the caller, while
			// refresh or show failures are reported through EventCenter under the module ID.
			fio = new CounterConfigForm(io, ifOffline);
			
			try
			{
				if (show == false)
				{
					this.DoRefresh();
				}
				else
				{
					fio.Show();
				}
			}
			catch (Exception e)
			{
				EventCenter.Raise(io.module.ID + "Load Form Failed", e.Message);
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
			// Polls updateFinished with no wait between checks, and disposes the form only once it
			// reports true.
			while (true)
			{
				if (fio.updateFinished)
				{
					fio.Dispose();
					return;
				}
			}
		}

		public void OnExceptionMessage(string exceptionSource, string msg)
		{
			fio.OnExceptionMessage(exceptionSource,msg);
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
