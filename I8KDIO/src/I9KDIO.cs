/*
 * Wraps a form as a plugin: Execute builds the form from the given io and keeps it in fio, and the
 * non-empty methods forward to that form, so Execute must succeed before any of them is called.
 */
using System;
using SELLAVIA;
using ReCompiling;
using Microsoft.Win32;
using System.Windows.Forms;
namespace LANNOTRA
{
	public class I9KDIO : IPlugin
	{
		frm9KDO fio;

		public void Execute(SELLAVIA.CIO io, bool ifOffline, bool show)
		{
			try
			{
				// If the constructor throws, fio keeps its earlier value (null on a first call)
				// and the failure is raised with the module ID prefixed.
				frm9KDO f = new frm9KDO(io);
				fio = f;
				// When show is false the form stays hidden, and DoRefresh does nothing.
				if(show == false)
					DoRefresh();
				else
					f.Show();
			}
			catch(Exception e)
			{
				EventCenter.Raise(io.module.ID+"Load Form Failed",e.Message);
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
			fio.OnExceptionMessage(exceptionSource,msg);
		}

		public void OnConfigEvent(int grade,string title,string message)
		{
			fio.OnConfigEvent(grade,title,message);
		}

		public void OnUpdateMessage(string msg)
		{
			fio.OnUpdateMessage(msg);
		}

		public SELLAVIA.CIO GetIO()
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
