/*
 * Wraps a frmAI_VC form as a plugin: Execute creates the form, and every other method passes the
 * host's call straight to that form or reads one of its fields. The form is held in a single field
 * that only Execute assigns, so Execute must run before any other method is called.
 */
using System;
using System.Windows.Forms;


namespace LANNOTRA
{
    public class AI_VC : IPlugin
    {
        /// <summary>
        /// Every method except Execute and ExecuteClientP dereferences this field, so it is null
        /// until Execute succeeds.
        /// </summary>
        public frmAI_VC fio;

        //* call from lookupform, choose and load function module
        //*
        public void Execute(CIO io, bool ifOffline, bool show)
        {
            // C# try-catch
            try
            {
                fio = new frmAI_VC(io, ifOffline);

                // With show false the form is built but never displayed; its UI is only refreshed.
                if (show == false)
                {
                    DoRefresh();
                }
                else
                {
                    // ShowDialog blocks until the form closes, while Show returns at once.
                    if (io.doModel == true)
                        fio.ShowDialog();
                    else
                        fio.Show();
                }
            }
            catch (Exception er)
            {
                // If the constructor throws, fio keeps its earlier value, which is null on a first
                // call.
                EventCenter.Raise(er.Message, io.module.ID + "Load Form Failed");
                return;
            }
        }

        public void ExecuteClientP(ClientPort clientP, bool show)
        {
            return;
        }

        public void SaveOffline()
        {

            fio.SaveOffCmd();

        }

        //* reload database and refresh the GUI
        //*
        public void DoRefresh()
        {

            fio.UIRefresh();
        }

        //* call by cMain for scanning module
        //*
        public uint Update()
        {
            // The value from RunMonitor is returned unchanged.
            return (fio.RunMonitor());
        }

        public bool CanShutDown()
        {
            return (fio.canShutdown);
        }

        public void Shutdown()
        {
            while (true)
            {
                // This loop spins without sleeping until updateFinished turns true, then disposes
                // the form once and exits. If the flag never turns true, Shutdown never returns.
                if (fio.updateFinished == false)
                {
                }
                else
                {
                    fio.Dispose();
                    break;
                }
            }

        }

        //* call by cMain, to show exception message in gui
        //*
        public void OnExceptionMessage(string exceptionSource, string msg)
        {
            fio.OnExceptionMessage(exceptionSource, msg);
        }

        //* call by cMain,to show config update event in gui
        public void OnConfigEvent(int grade, string title, string message)
        {
            fio.OnConfigEvent(grade, title, message);
        }



        public void OnUpdateMessage(string msg)
        {
            fio.OnUpdateMessage(msg);
        }

        //* call by cMain for update flag
        //* 
        public CIO GetIO()
        {
            return (fio.gIO);

        }

        public bool CanUpdate()
        {
            return (fio.updateFinished);
        }

        public void DoActivate()
        {
            fio.UI_Activated();
        }

        public bool GetFocus()
        {
            return (fio.gotFocus);

        }

    }




}
