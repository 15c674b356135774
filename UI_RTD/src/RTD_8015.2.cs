/*
 * Wraps a UI_8015 form as a plugin. Execute creates the form, and nearly every other member
 * forwards to it, so those calls need Execute to have succeeded first. A failed construction is
 * reported through EventCenter.Raise.
 */
using System;
using ClientPort;
using FormUICtrl;
using eventLog;

namespace LANNOTRA
{
	public class RTD_8015:IPlugin
	{

		/// <summary>
		/// Assigned only in Execute, and replaced on each call.
		/// </summary>
		UI_8015 fio;
		public void Execute(CIO io,bool ifOffline, bool show)
		{
			try {
				fio = new UI_8015(io, ifOffline);				
				// With show false the form is built and refreshed but never displayed.
				if (!show)
				{
					DoRefresh();
					return;
				}
				// ShowDialog blocks until the form closes, while Show returns at once.
				if (io.doModel) fio.ShowDialog();
				else fio.Show() ;	
			}			
			catch (Exception e) { EventCenter.Raise(io.module.ID + "Load Form Failed", e.Message); }
		}

		public void ExecuteClientP(ClientPort.ClientPort clientP, bool show)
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

		/// <summary>
		/// Disposes the form through its Component base.
		/// </summary>
		public void Shutdown()
		{
            ((System.ComponentModel.Component)fio).Dispose();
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

		// return CIO object 
		public CIO GetIO()
		{
			// The form's gIO is cast back to CIO.
			return (CIO)fio.gIO;
		}

		public bool CanUpdate()
		{
			return fio.updateFinished;
		}
        
		public void DoActivate ()
		{
			fio.UI_Activated();
		}
		public bool GetFocus()
		{
			return fio.gotFocus;
		}
	}
}
