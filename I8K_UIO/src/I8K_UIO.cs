/*
 * Wraps a frm8050W form so that it meets the IPlugin host contract. Execute builds the form for a
 * CIO and then either shows it, modal when io.doModel is set, or only calls DoRefresh. The other
 * members pass polling, messages, focus and shutdown on to that form through the fio field, so
 * Execute must have created the form before any of them is called.
 */
using System;
using System.Windows.Forms;


namespace LANNOTRA
{
    public class I8K_UIO : IPlugin
    {
        private frm8050W fio;
        #region IPlugin 成员
        public void Execute(CIO io, bool ifOffline, bool show)
        {
            try
            {
                fio = new frm8050W(io);
                // With show false, no form is displayed and only the empty DoRefresh runs.
                if (show)
                    if (io.doModel)
                        fio.ShowDialog();                    
                    else
                        fio.Show();
                else
                    this.DoRefresh();
            }
            catch (Exception ex)
            {
                // The failure is not rethrown; it is raised through EventCenter with the module ID
                // prefixed to the event name.
                EventCenter.Raise(io.module.ID+"Load Form Failed", ex.Message);
            }
        }
        public void ExecuteClientP(ClientPort clientP, bool show)
        {
        }
        public void SaveOffline() { }
        public void DoRefresh() { }
        /// <summary>
        /// The host's polling value is whatever the form's RunMonitor returns.
        /// </summary>
        public uint Update() { return fio.RunMonitor(); }
        public bool CanShutDown() { return fio.canShutdown; }
        public void Shutdown()
        {
            // Releases the form that Execute created.
            fio.Dispose();
        }
        #endregion

        #region IPlugin1 成员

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
        #endregion

        #region IPlugin 成员


        public bool GetFocus()
        {
            return fio.gotFocus;
        }

        #endregion
    }
}
