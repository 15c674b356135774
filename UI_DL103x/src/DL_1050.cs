using System;



namespace LANNOTRA
{
	public class DL_1050 : IPlugin
	{
		/// <summary>
		/// Only Execute sets this, and every other member dereferences it, so Execute must have
		/// succeeded first.
		/// </summary>
		frm1050 fio;

		#region UI

		// Open the form.
		public void Execute(CIO io,bool ifOffline, bool show)
		{
            try
            {
                fio = new frm1050(io,ifOffline);

                // In hidden mode the form is built and refreshed but never shown.
                if (show == false)
                {
                    this.DoRefresh();
                }
                else
                {
                    // ShowDialog blocks until the window closes, while Show returns at once.
                    if (io.doModel == true)
                        fio.ShowDialog();
                    else
                        fio.Show();
                }               
            }
            catch (Exception fe)
            {
                // Errors are reported, not rethrown. If the constructor threw, fio keeps its
                // previous value.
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
            // Call this last, because fio still refers to the disposed form afterwards.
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
