/*
 * Wraps a DioModuleForm so it can be used as an IPlugin. Execute builds the form for the given CIO
 * and then either shows it or refreshes it once without showing it. Every other member forwards to
 * that form, so Execute must run first.
 */
namespace LANNOTRA
{
	using System;
	using System.Windows.Forms;
	
	public class PWM: IPlugin
	{
		/// <summary>
		/// Assigned only in Execute. Until Execute succeeds it stays null, and any forwarding call
		/// would throw.
		/// </summary>
		private DioModuleForm fio;

	    public void Execute(CIO io, bool ifOffline, bool show)
		{
			try
			{
				fio = new LANNOTRA.DioModuleForm(io, ifOffline);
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
				// Load errors are reported through EventCenter, tagged with the module ID, rather
				// than rethrown to the host.
				EventCenter.Raise(io.module.ID + "Load Form Failed", e.Message);
			}

		}
		public  void	SaveOffline()
		{
			fio.SaveOffCmd();
		}
		public void				DoRefresh()
		{
			fio.UIRefresh();
		}
		public uint				Update()
		{
			return fio.RunMonitor();
		}
		public bool				CanShutDown()
		{
			return fio.canShutdown;
		}
		public void				Shutdown()
		{
			// The form is disposed, but fio still refers to it.
			fio.Dispose();
		}
		public void				OnExceptionMessage(string exceptionSource, string msg)
		{
			fio.OnExceptionMessage(exceptionSource, msg);
		}
		public void				OnConfigEvent(int grade, string title, string message)
		{
			fio.OnConfigEvent(grade, title, message);
		}
		public void				OnUpdateMessage(string msg)
		{
			fio.OnUpdateMessage(msg);
		}
		public CIO				GetIO()
		{
			return fio.gIO;
		}
		// return the update finish flag
		public bool				CanUpdate()
		{
			return fio.updateFinished;
		}
		public void				DoActivate()
		{
			fio.UI_Activated();
		}
		public bool				GetFocus()
		{
			return fio.gotFocus;
		}
	} // end of class PWM
} // end of namespace LANNOTRA
