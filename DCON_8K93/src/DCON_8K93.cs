using System;
using System.Windows.Forms;
namespace LANNOTRA
{
    /// <summary>
    /// Every member except Execute uses fio, so calling them before Execute throws
    /// NullReferenceException.
    /// </summary>
    public class DCON_8K93 : IPlugin
    {
        #region instanceVariables
        private frmRemote8K_93 fio;
        #endregion instanceVariables
        #region IPlugin Members

        /// <summary>
        /// Load the model form.
        /// </summary>
        public void Execute(CIO io, bool ifOffline, bool show)
        {
            try
            {
                // Each call builds a new form and replaces the reference, so later calls reach
                // only the newest window.
                fio = new frmRemote8K_93(io, ifOffline);
                if (!show)
                {
                    // A hidden window is refreshed instead of shown.
                    DoRefresh();
                }
                else
                {
                    if (io.doModel)
                    {
                        // ShowDialog blocks, so in modal mode Execute returns only once the window
                        // closes.
                        fio.ShowDialog();
                    }
                    else
                    {
                        fio.Show();
                    }
                }
            }
            catch (Exception c)
            {
                // The module ID is joined to the text with no separator.
                EventCenter.Raise(io.module.ID + "Load Form Failed", c.Message);
            }
        }

        public void ExecuteClientP(ClientPort clientP, bool show)
        {
        }

        public void SaveOffline()
        {
        }
        /// <summary>
        /// Refresh conds, such as quantity and data type etc., after structure is changed.
        /// </summary>
        public void DoRefresh()
        {
            fio.UIRefresh();
        }

        public uint Update()
        {
            return fio.RunMonitor();
        }

        /// <summary>
        /// Can be called by Comport instance
        /// </summary>
        /// <returns></returns>
        public bool CanShutDown()
        {
            return fio.canShutdown;
        }

        public void Shutdown()
        {
            // fio still refers to the disposed form afterwards.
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
        }

        public CIO GetIO()
        {
            return fio.gIO;
        }

        /// <summary>
        /// Can be called by Io thread
        /// </summary>
        /// <returns></returns>
        public bool CanUpdate()
        {
            return fio.updateFinished;
        }

        /// <summary>
        /// Activate the main ui when some urgent/error situation occurs
        /// </summary>
        public void DoActivate()
        {
            fio.UI_Activated();
        }

        /// <summary>
        /// Get the isFocus state object fio
        /// </summary>
        /// <returns>return true if fio is focused</returns>
        public bool GetFocus()
        {
            return fio.gotFocus;
        }        
        #endregion
    }
}
