using System;
using System.Windows.Forms;

namespace LANNOTRA
{
    /// <summary>
    /// Interface for PWM32 I/O card
    /// </summary>
    public class PWM32 : IPlugin
    {
        #region Implememnt IPlugin member
        /// <summary>
        ///  Execute plugin
        /// </summary>
        ///  <param name="io">I/O Module object</param>
        ///  <param name="ifOffline">Offline mode</param>
        ///  <param name="show">Show the form</param>
        public void Execute(CIO io, bool ifOffline, bool show)
        {
            try
            {
                // Each call builds a new form and replaces the one the plugin forwards to.
                fio = new PwmConfigForm(io, ifOffline);
                // With show false the form is created but never displayed; it is only refreshed.
                if (show == false)
                    DoRefresh();
                else
                {
                    // When doModel is true, ShowDialog blocks until the window closes. Otherwise
                    // Show returns at once and the form stays open beside the caller.
                    if (io.doModel == false)
                        fio.Show();
                    else
                        fio.ShowDialog();
                }
            }
            catch (Exception e)
            {
                // If the constructor threw, fio keeps whatever it referred to before. If showing
                // failed, fio already holds the new form.
                EventCenter.Raise(io.module.ID + "Load Form Failed",
                            e.Message);
            }
        }
        /// <summary>
        /// Does nothing, so fio is left unchanged.
        /// </summary>
        public void ExecuteClientP(ClientPort clientP, bool show)
        {
        }
        /// <summary>
        /// Save offline settings
        /// </summary>
        public void SaveOffline()
        {
            fio.SaveOffCmd();
        }
        /// <summary>
        /// Refresh Function
        /// </summary>
        public void DoRefresh()
        {
            fio.UIRefresh();
        }
        /// <summary>
        /// Monitor Function
        /// </summary>
        /// <returns>time</returns>
        public uint Update()
        {
            return fio.RunMonitor();
        }
        /// <summary>
        /// Can Form be closed?
        /// </summary>
        /// <returns>Boolean</returns>
        public bool CanShutDown()
        {
            return fio.canShutdown;
        }
        /// <summary>
        /// Shutdown PWM32 Form
        /// </summary>
        /// <returns>void</returns>
        public void Shutdown()
        {
            fio.Dispose();
        }
        /// <summary>
        /// Event of Exception Raised by Scanner
        /// </summary>
        public void OnExceptionMessage(string exceptionSource, string msg)
        {
            fio.OnExceptionMessage(exceptionSource, msg);
        }
        //Event from ConfigEvent
        /// <summary>
        /// Event of Exception Raised by Config
        /// </summary>
        public void OnConfigEvent(int grade, string title, string message)
        {
            fio.OnConfigEvent(grade, title, message);
        }
        /// <summary>
        /// Event of Update Raised by Master
        /// </summary>
        public void OnUpdateMessage(string msg)
        {
            fio.OnUpdateMessage(msg);
        }
        /// <summary>
        /// Return I/O Module object
        /// </summary>
        /// <returns>I/O Module object</returns>
        public CIO GetIO()
        {
            return fio.IoDevice;
        }
        /// <summary>
        /// Can Form be Updated?
        /// </summary>
        /// <returns>updateFinished</returns>
        public bool CanUpdate()
        {
            return fio.updateFinished;
        }
        /// <summary>
        /// UI Activate
        /// </summary>
        public void DoActivate()
        {
            fio.UI_Activated();
        }
        /// <summary>
        /// gotFocus
        /// </summary>
        /// <returns> GetFocus() is called whenever a UI is activated</returns>
        public bool GetFocus()
        {
            return fio.gotFocus;
        }
        #endregion

        /// <summary>
        /// Every member but ExecuteClientP dereferences this field, so calling any of them before
        /// Execute has created a form throws a NullReferenceException.
        /// </summary>
        PwmConfigForm fio = null;
    }
}
