using System;
using System.Resources;

namespace LANNOTRA
{
    #region Encapsulate the specific DCON Plugin class
    /// <summary>
    /// Plug-in wrapping one frmRemote_8K window.
    /// </summary>
    public class DCON_8K : IPlugin
    {
        #region Declare the interface object
        frmRemote_8K fio;
        #endregion

        #region Implement the interface methodology
        public void Execute(CIO io, bool ifOffline, bool show)
        {
            try
            {
                // Each call replaces the stored form, and every other member forwards to the
                // current one, so calling those members before Execute has run throws a
                // NullReferenceException.
                fio = new frmRemote_8K(io, ifOffline);
                // When show is false the form is built and refreshed but never displayed.
                if (!show)
                {
                    DoRefresh();
                    return;
                }
                // ShowDialog blocks until the window closes, while Show returns at once.
                if (io.doModel) fio.ShowDialog();
                else fio.Show();
            }
            catch (Exception err)
            {
                // The event name is the module ID followed directly by the text, with no
                // separator. The exception is not rethrown, so the caller gets no failure.
                EventCenter.Raise(io.module.ID + "Load Form Failed", err.Message);
            }
        }

        public void ExecuteClientP(ClientPort clientP, bool show)
        {
        }

        public void SaveOffline()
        {
        }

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

        /// <summary>
        /// Event interface for CNetIO to handle exceptions.
        /// </summary>
        /// <param name="exceptionSource">From which Object/class the exception occurred.</param>
        /// <param name="msg">Exception message (eg., from Exception.Message ()).</param>
        public void OnExceptionMessage(string exceptionSource, string msg) 
        {
            fio.OnExceptionMessage(exceptionSource, msg);
        }

        /// <summary>
        /// Event interface for CommConfig or EventCenter to log the event message.
        /// </summary>
        /// <param name="grade">Event grade, Records: Normal ,Messages: Alarm , Warnings: S.Alarm , Error: Fatal</param>
        /// <param name="title">Error title</param>
        /// <param name="message">Error messages.</param>
        public void OnConfigEvent(int grade, string title, string message)
        {
            fio.OnConfigEvent(grade, title, message);
        }

        /// <summary>
        /// Event interface for CDaqIO to log the update message.
        /// </summary>
        /// <param name="msg">Update message</param>
        public void OnUpdateMessage(string msg)
        {
        }

        /// <summary>
        /// Get IO to communicate with the specific plug-in.
        /// </summary>
        /// <returns>IO</returns>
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
        #endregion
    }
    #endregion
}
