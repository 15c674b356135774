/*
 * Wraps the remote form as an IPlugin: Execute creates it from the CIO and offline flag, then
 * shows it or refreshes it unseen, and most other members forward to it, so Execute must run
 * first.
 */
using System;
using WDTCtrl;
using Common;
using ConfigCtrl;

namespace LANNOTRA
{
	public class DCON_8K : IPlugin
	{
		private frmRemote_8K fio;
		#region plugin init
		public void Execute(CIO io, bool ifOffline, bool show)
		{
			try 
			{
				fio = new frmRemote_8K(io, ifOffline);
				if (!show)
				{
					DoRefresh();
				}
				else
				{
                    fio.Show();
				}
			}
			catch(Exception ex)
			{
				// Failures while creating or showing the form go to EventCenter under the module
				// ID rather than to the caller.
				EventCenter.Raise(io.module.ID + "Load Form Failed", ex.Message);
			}
		}
		public void SaveOffline(){}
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
		}
		public CIO GetIO() {return fio.gIO;}
		/// <summary>
		/// Lets the host poll whether the form's last update has finished.
		/// </summary>
		public bool CanUpdate() { return fio.updateFinished; }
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
