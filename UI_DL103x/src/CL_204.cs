using System;


namespace LANNOTRA
{
	public class CL_204 : IPlugin
	{
		/// <summary>
		/// Only Execute assigns this, so every other member needs Execute to have run first.
		/// </summary>
		frmCL204 fio;

		#region UI

		// Open the form.
		public void Execute(CIO io,bool ifOffline, bool show)
		{
			try
			{
				fio = new frmCL204(io,ifOffline);

				// Without show, the form stays hidden and only its properties are refreshed.
				if(show == false)
					this.DoRefresh();
				else
                {
                    // A modal dialog holds this call until the window closes.
                    if (io.doModel == true)
                        fio.ShowDialog();//表單視窗彈起
                    else
                        fio.Show();
                }
			}
			catch(Exception fe)
			{
				// Construction or display errors are raised as events instead of escaping to the
				// caller.
				EventCenter.Raise(io.module.ID + "Load Form Failed", fe.Message);
			}
		}

        public void ExecuteClientP(ClientPort clientP, bool show)
        { 
        }

		// Save the offline command in the form.
		public void SaveOffline()
		{
			fio.SaveOffCmd();
		}

		// Refresh all property and status of the form.
		public void DoRefresh()
		{
			fio.UIRefresh();
		}

		// Update the status of the device and form that is on control.
		public uint Update()
		{
            return fio.RunMonitor();
		}

		// Return if the form can be closed.
		public bool CanShutDown()
		{
			return fio.canShutdown;
		}

		// Dispose the form, not use any more.
		public void Shutdown()
		{
			// The form is disposed but not cleared, so no member may be called after this.
			fio.Dispose();
		}

		#endregion

		#region Write event receive

		// Get the exception from nodes and module which belong to form.
		public void OnExceptionMessage(string exceptionSource, string msg)
		{
			fio.OnExceptionMessage(exceptionSource,msg);
		}

		// Write config ok event from nodes and module which belong to form.
		public void OnConfigEvent(int grade, string title, string message)
		{
			fio.OnConfigEvent(grade,title,message);
		}

		public void OnUpdateMessage(string msg)
		{
			fio.OnUpdateMessage(msg);
		}

		#endregion

		#region Can update & get focus

		// return if devices on the form have updated.
		public bool CanUpdate()
		{
            return fio.updateFinished;
        }

		// active form
		public void DoActivate()
		{
            fio.UI_Activated();
		}

		// return if the form has get focus.
		public bool GetFocus()
		{
			return fio.gotFocus;
		}

		#endregion

        public CIO GetIO()
        {
            return fio.gIO;
        }

	}
}
