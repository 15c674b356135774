/*
 * Adapts the host's plugin interface to one frm752N form. Execute builds the form from the given
 * CIO and offline flag, then either shows it or only refreshes its UI. The other non-empty members
 * hand off to that form, so they need Execute to have succeeded first.
 */
using System;

namespace LANNOTRA
{
	public class I752N : IPlugin
	{
		#region IPlugin members
		private frm752N fio;

		public void Execute(CIO io, bool ifOffline, bool show)
		{
			try
			{
				fio = new frm752N(io, ifOffline);
				if (!show)
				{
					DoRefresh();
				}
				else
				{
					fio.Show();
				}
			}
			catch (Exception e)
			{
				// A failure in building the form or in its first show or refresh is reported
				// through EventCenter, keyed by the module ID, and is not rethrown.
				EventCenter.Raise(io.module.ID + "Load Form Failed", e.Message);
			}
		}

		public void ExecuteClientP(ClientPort clientP, bool show)
		{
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
			return (fio.RunMonitor());
		}

		public bool CanShutDown()
		{
			return  fio.canShutdown;
		}

		public void Shutdown()
		{
			fio.Dispose();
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
		#endregion
	}
}
