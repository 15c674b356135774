using System;
using System.Windows.Forms;
using System.Reflection;


namespace LANNOTRA
{
    /// <summary>
    /// Adapter: every IPlugin call is forwarded to the UI_Thermo form, which holds all the state.
    /// </summary>
    public class Thermo:IPlugin
    {
        /// <summary>
        /// Assigned only in Execute, yet every other member dereferences it, so Execute must run
        /// first.
        /// </summary>
        private UI_Thermo fio;       

        #region IPlugin Members
        public void Execute(CIO io, bool ifOffline, bool show)
        {
            try {
                fio = new UI_Thermo(io, ifOffline);

                // When not shown, the form is still built and refreshed, just never displayed.
                if (!show) {
                    DoRefresh();
                    return;
                }                    
                // ShowDialog blocks this call until the window closes; Show returns at once.
                if (io.doModel)
                    fio.ShowDialog();
                else
                    fio.Show();
            }
            catch(Exception ex){
                // Failures are reported with the module ID rather than rethrown; if the
                // constructor threw, fio keeps its earlier value.
                EventCenter.Raise(io.module.ID + " Load Form Failed", ex.Message);
            }
        }
        
        /// <summary>
        /// Clientport execute
        /// </summary>
        public void ExecuteClientP(ClientPort clientP, bool show)
        {
        }
      
        /// <summary>
        /// Save Config at module offline
        /// </summary>
        public void SaveOffline()
        {
            fio.SaveOffCmd();
        }
        /// <summary>
        /// Load Config Form At Plan Executing Module
        /// </summary>
        public void DoRefresh()
        {
            fio.UIRefresh();
        }

        /// <summary>
        /// Update Value At Plan Executing Module
        /// </summary>
        public uint Update()
        {
            return fio.RunMonitor();
        }

        /// <summary>
        /// Judge Whether Module Can Shut Down At Plan Executing Module
        /// </summary>
        public bool CanShutDown()
        {
            return fio.canShutdown;
        }
        /// <summary>
        /// Shut Down At Plan Executing Module
        /// </summary>
        public void Shutdown()
        {
            // The form is disposed here; Execute must run again to create a fresh one.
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

        public bool CanUpdate() { return fio.updateFinished; }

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
}
