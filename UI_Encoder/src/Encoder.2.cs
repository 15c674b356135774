/*
 * Wraps a frmEncoder form as a host plugin: Execute builds the form from the given CIO, then
 * either shows it or only refreshes its values. Every other member forwards to that form, so
 * Execute must succeed before any of them is called.
 */
using System;
using System.Text;
using Protocol;
using Utility;

namespace LANNOTRA
{ 
	public class Encoder:IPlugin
    { 
    	/// <summary>
    	/// Assigned only in Execute and replaced on each call.
    	/// </summary>
    	private frmEncoder fio ;
		
		#region IPlugin 成员

		public void Execute(CIO io , bool ifOffline , bool show)
		{
			try
			{
				fio = new frmEncoder(io , ifOffline);
				// With show false the form is created but never displayed; only its values are
				// refreshed.
				if (show == false)
				{
					DoRefresh();
				}
				else
				{   fio.Show();
				}
			}
			catch(Exception wrong)
			{
				// A failure is reported as an event named after the module ID and is not rethrown;
				// fio then keeps its previous value, which is null on a first call.
				EventCenter.Raise(io.module.ID + "Load Form Failed" , wrong.Message);
			}


		}
		#endregion

		#region ICIO 成员

		public void SaveOffline()
		{
			fio.SaveOffCmd();		
		
		}

		//显示界面的值
		public void DoRefresh()
		{
			fio.UIRefresh();
		}

		//监控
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

		public void OnConfigEvent(int grade , string title , string message)
		{
			this.fio.OnConfigEvent(grade , title , message);
		}

		public void OnUpdateMessage(string msg)
		{
			fio.OnUpdateMessage(msg);
		}
		#endregion
		#region IMain 成员

		public CIO GetIO()
		{
			return fio.gIO;
		}

		#endregion

		public bool CanUpdate()
		{
			return this.fio.updateFinished;
		}

        public void DoActivate()
        {
            fio.UI_Activated();
        }

        public bool GetFocus()
        {
            return this.fio.gotFocus;
        }
    }
}
