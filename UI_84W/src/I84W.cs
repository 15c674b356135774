/*
 * Wraps one CounterConfigForm behind the IPlugin members and forwards refresh, monitoring, saving,
 * event and focus calls to it. Execute must run first, because it creates the form that every
 * other member uses.
 */
using System;
using System.Windows.Forms;

namespace LANNOTRA
{

	public class I84W : IPlugin
	{

		private CounterConfigForm fio;

		public void Execute(CIO io, bool ifOffline, bool show )
		{
			fio = new CounterConfigForm(io, ifOffline);
			try
			{
				// When show is false, the form is only refreshed and never displayed.
				if (show == true)
				{
					// doModel chooses between a blocking ShowDialog and a non-blocking Show.
					if (io.doModel == true)
						fio.ShowDialog();
					else
						fio.Show();
				}
				else
					DoRefresh();
			}
			catch(Exception exp)
			{
				// Failures are reported through EventCenter, prefixed with the module ID, and are
				// not rethrown.
				EventCenter.Raise(io.module.ID + "Load Form Failed", exp.Message );
			}

		}

		public void ExecuteClientP(ClientPort clientP, bool show )
		{
		}
	
		public void SaveOffline()
		{
			fio.SaveOffCmd ();
		}

		public void DoRefresh()
		{
			fio.UIRefresh ();
		}

		public uint Update()
		{
			return fio.RunMonitor ();
		}

		public bool CanShutDown()
		{
			return fio.canShutdown;
		}

		public void Shutdown()
		{
			// Spins without sleeping until updateFinished is true, then disposes the form.
			while (true)
			{
				if (fio.updateFinished == true)
				{
					fio.Dispose();
					break;
				}
			}
		}

		public void OnExceptionMessage(string exceptionSource, string msg)
		{
			fio.OnExceptionMessage(exceptionSource, msg);
		}

		public void OnConfigEvent(int grade, string title, string message)
		{
			fio.OnConfigEvent (grade, title, message);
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
			fio.UI_Activated ();
		}

		public bool GetFocus()
		{
			return fio.gotFocus;
		}

	}
}
