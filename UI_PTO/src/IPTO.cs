/*
 * Hosts the frmPTO form as an IPlugin. Execute creates the form and then either shows it or just
 * refreshes it. All other members except the empty ExecuteClientP pass straight through to that
 * form, so Execute must run first.
 */
using System;
using System.Windows.Forms;


namespace LANNOTRA
{
	public class IPTO : IPlugin
	{
		/// <summary>
		/// Set by Execute and read by every forwarding member.
		/// </summary>
		frmPTO fio;

		//执行插件界面，业务处理在此方法中
		public void Execute(CIO io, bool ifOffline, bool show)
		{
			try
			{
				fio = new frmPTO(io, ifOffline);

				if (show)
				{
					// ShowDialog blocks until the form closes; Show returns at once.
					if (io.doModel)
						fio.ShowDialog();
					else
						fio.Show();
				}
				else
				{
					DoRefresh();
				}
			}
			catch (Exception ex)
			{
				// The error is reported as an event named after the module ID and is not rethrown.
				EventCenter.Raise(io.module.ID + "Load Form Failed", ex.Message);
			}
		}

		//执行客户端直接调用
		public void ExecuteClientP(ClientPort clientP, bool show)
		{
		}

		//完成离线配置保存
		public void SaveOffline()
		{
			fio.SaveOffCmd();
		}

		//刷新界面
		public void DoRefresh()
		{
			fio.UIRefresh();
		}

		public uint Update()
		{
			return fio.RunMonitor();
		}

		//关闭插件
		public bool CanShutDown()
		{
			return fio.canShutdown;
		}

		//释放系统资源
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
