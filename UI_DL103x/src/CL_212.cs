/*
 * Hosts a form as a plugin that the host drives through the IPlugin members. Execute builds the
 * form and then either refreshes it hidden, shows it modally, or shows it modelessly. Every other
 * member except ExecuteClientP forwards to that form or reads its flags. Execute must therefore
 * run first.
 */
namespace LANNOTRA
{
    using System;
    using System.Windows.Forms;

    public class CL_212 : IPlugin
    {
        /// <summary>
        /// Assigned only in Execute, so it stays unset if Execute never runs. If the form
        /// constructor throws, it keeps its previous value.
        /// </summary>
        private frmCL212 fio;

        public void Execute(CIO io, bool ifOffline, bool show)
        {
			
			try 
			{	
				this.fio = new frmCL212(io,ifOffline);
				// With show false, the form is built but never displayed; only a UI refresh runs.
				if(!show) this.DoRefresh();
				else 
				{
					// ShowDialog blocks until the form closes; Show returns at once.
					if(io.doModel) this.fio.ShowDialog();
					else this.fio.Show();
				}

			} 
			catch(Exception ex)
			{
				// Failures are reported, not rethrown. The event title is the module ID joined to
				// the text with no separator.
				EventCenter.Raise(io.module.ID+"Load Form Failed",ex.Message);
			}
            
        }

       
        public void ExecuteClientP(ClientPort clientP, bool show)
        {

        }


        public void SaveOffline()
        {
            this.fio.SaveOffCmd();
        }
        

        public void DoRefresh()
        {
            this.fio.UIRefresh();

        }

        public uint Update()
        {

            // The form's monitor result is passed back unchanged.
            return fio.RunMonitor();
        }

        public bool CanShutDown()
        {
            return this.fio.canShutdown;
        }


        public void Shutdown()
        {
            fio.Dispose();
        }

        /// <summary>
        /// To display the exception message on the top of the message box
        /// found from IExceptionSource.
        /// </summary>
        /// <param name="exceptionSource">source of exception message</param>
        /// <param name="msg">exception message</param>
        public void OnExceptionMessage( string exceptionSource, string msg )
        {
            this.fio.OnExceptionMessage( exceptionSource, msg );
        }


        /// <summary>
        /// Message from the config
        /// </summary>
        /// <param name="grade">messagr grade</param>
        /// <param name="title">title of the message</param>
        /// <param name="message">content</param>
        public void OnConfigEvent( int grade , string title , string message )
        {
            this.fio.OnConfigEvent( grade , title , message );  
        }

        public void OnUpdateMessage( string msg )
        {
            fio.OnUpdateMessage( msg );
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
            this.fio.UI_Activated();
       
        }

        public bool GetFocus()
        {
            return fio.gotFocus;
        }
    }
}
