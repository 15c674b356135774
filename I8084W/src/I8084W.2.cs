/*
 * Wraps a form as an IPlugin: Execute builds the form from the given CIO, and every other member
 * forwards to that form or reads one of its flags. Execute must run first, since the other members
 * dereference the field it sets.
 */
using System;
using System.Windows.Forms;

namespace LANNOTRA
{
    #region I8084W
    public class I8084W : IPlugin
    {
        frmI8084W fio;
        public void Execute(CIO io, Boolean ifOffline, Boolean show)
        {
            try
            {
                // A new form is built on each call, and the later members use this instance.
                this.fio = new frmI8084W(io);
                // When show is false the form is never shown and the empty DoRefresh runs instead.
                if (!show)
                {
                    DoRefresh();
                }
                else
                {
                    this.fio.Show();
                }
            }
            catch (Exception e)
            {
                // The event title is the module ID with the text appended directly, with no
                // separator.
                EventCenter.Raise(io.module.ID + "Load Form Failed", e.Message);
            }
        }

        public void SaveOffline()
        {
        }

        public void DoRefresh()
        {
        }

        public uint Update()
        {
            // Reads the field directly, so calling this before Execute has assigned the form
            // throws.
            return fio.RunMonitor();
        }

        public Boolean CanShutDown()
        {
            return fio.canShutdown;
        }

        public void Shutdown()
        {
            // The field still holds the disposed form afterwards.
            this.fio.Dispose();
        }

        public void OnExceptionMessage(String exceptionSource, String msg)
        {
            fio.OnExceptionMessage(exceptionSource, msg);
        }

        public void OnConfigEvent(int grade, String title, String message)
        {
            fio.OnConfigEvent(grade, title, message);
        }

        public void OnUpdateMessage(String msg)
        {
            fio.OnUpdateMessage(msg);
        }

        public CIO GetIO()
        {
            return fio.gIO;
        }

        public Boolean CanUpdate()
        {
            return fio.updateFinished;
        }

        public void DoActivate()
        {
            fio.UI_Activated();
        }

        public Boolean GetFocus()
        {
            return fio.gotFocus;
        }
    }
    #endregion
}
