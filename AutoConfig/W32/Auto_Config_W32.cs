/*
 * Runs a plugin whose work is done by a dialog built for one client port. ExecuteClientP stores
 * that form in fio and, when show is set, shows it modally and then disposes it; otherwise it only
 * calls an empty refresh. CanShutDown and GetIO read from fio, so ExecuteClientP must run first.
 */
using System;

namespace LANNOTRA
{
	public class Auto_Config_W32 : IPlugin
	{
		private frmAutoConfig fio;
		public void Execute(CIO io, bool ifOffline, bool show)
		{
		}

        public void ExecuteClientP(ClientPort clientP, bool show)
        {
			try
			{
				this.fio = new frmAutoConfig(clientP);
				if (show)
				{
					if (this.fio.ShowDialog() == System.Windows.Forms.DialogResult.OK)
					{
					}
					this.fio.Dispose();
					return;
				}
				DoRefresh();
			}
			catch (System.Exception ex)
			{
                // The failure message is labelled with portNum when CommInterface is 0, and with
                // IP:tcpPort for any other value.
                if (clientP.CommInterface == 0)
				EventCenter.Raise(clientP.portNum + "Execute Form Failed", ex.Message);
                else EventCenter.Raise(clientP.IP + ":" + clientP.tcpPort + "Execute Form Failed", ex.Message);
			}
		}
		public void SaveOffline()
		{
		}
		public void DoRefresh()
		{
		}
		public uint Update()
		{
			return 0u;
		}
		public bool CanShutDown()
		{
			return this.fio.canShutdown;
		}
		public void Shutdown()
		{
		}
		public void OnExceptionMessage(string exceptionSource, string msg)
		{
		}
		public void OnConfigEvent(int grade, string title, string message)
		{
		}
		public void OnUpdateMessage(string msg)
		{
		}
		public CIO GetIO()
		{
			return this.fio.gIO;
		}

     
		public bool CanUpdate()
		{
			return false;
		}
		public void DoActivate()
		{
		}
		public bool GetFocus()
		{
			return true;
		}
	}
}
