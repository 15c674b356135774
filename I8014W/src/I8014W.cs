/*
 * Adapts the I8014W module to the IPlugin contract by building a frmI8014W form from the supplied
 * CIO in Execute. The monitoring, shutdown, message, activation and focus calls are all passed on
 * to that form. ExecuteClientP, SaveOffline and DoRefresh do nothing. Execute must run first.
 */
using System;
using System.Windows.Forms;


namespace LANNOTRA
{
        public class I8014W : IPlugin
        {
                /// <summary>
                /// Replaced on each Execute call and null until the first one, so the forwarding
                /// members would throw NullReferenceException before then.
                /// </summary>
                private frmI8014W fio;
                public void Execute(CIO io, Boolean ifOffline, Boolean show)
                {
                        try
                        {
                                fio = new frmI8014W(io);
                                // With show false the form is built but never displayed; since
                                // DoRefresh is empty, this path just returns.
                                if (!show)
                                {
                                        this.DoRefresh();
                                        return;
                                }
                                // When doModel is true, ShowDialog blocks until the form closes;
                                // otherwise Show returns at once.
                                if (io.doModel == true) fio.ShowDialog();
                                else fio.Show();
                        }
                        catch (System.Exception e)
                        {
                                // Failures while building or showing the form are reported as an
                                // event keyed by the module ID and are not rethrown.
                                EventCenter.Raise(io.module.ID + "Load Form Failed", e.Message);
                        }
                }
                public void ExecuteClientP(ClientPort clientP, Boolean show)
                {
                }
                public void SaveOffline()
                {
                }
                public void DoRefresh()
                {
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
                        // Disposes the form but leaves fio pointing at it.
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
