/*
 * Wraps a frmDL302 form as a plugin, forwarding every call except ExecuteClientP to it. Execute
 * disposes any earlier form, builds a new one from io and the offline flag, then either refreshes
 * it without showing it or displays it. Most other members dereference fio, so Execute must run
 * first.
 */
using System;

namespace LANNOTRA
{
    public class DL_302:IPlugin
	{
        /// <summary>
        /// Form shared by all members; null until Execute creates it.
        /// </summary>
        frmDL302 fio;
		public void Execute(CIO io, bool ifOffline, bool show)
		{
            

			try
			{
                // Keeps one form at a time by disposing the previous one first.
                if (fio != null) fio.Dispose();
                fio = new frmDL302(io,ifOffline);
                if (!show)
                {
                    //此時此func被UIRefresh()call -> 
                    //直接update設定值
                     DoRefresh();
                }
                else
                {
                    // io.doModel picks a blocking modal dialog over a modeless window.
                    if (io.doModel) fio.ShowDialog(); else fio.Show();            
                }    
				
			}
			catch (Exception e)
			{
				// Failures are raised as an event keyed by module ID, not rethrown.
				EventCenter.Raise(io.module.ID + "Load Form Failed", e.Message);
			}
		}

		public void ExecuteClientP(ClientPort clientP, bool show)
		{	
		}

		public void SaveOffline() //Call By Upload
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

        public Boolean CanShutDown()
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
            fio.OnUpdateMessage(msg);
        }

        public CIO GetIO()
        {
            return fio.gIO;
        }
        public Boolean CanUpdate()
        {
            return fio.updateFinished;
        }

        public void DoActivate()
        {
            fio.UI_Activated();
        }
        public Boolean GetFocus()
        {
            return fio.gotFocus;
        }
    }
}
