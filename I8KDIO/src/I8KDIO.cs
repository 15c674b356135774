/*
 * Adapts an frm8KDIO form to the IPlugin interface: Execute builds the form from the given CIO,
 * and nearly every other member forwards to that form, so they rely on Execute having assigned fio
 * first.
 */
using System;

namespace LANNOTRA
{
    public class I8KDIO : IPlugin
    {   
        private frm8KDIO fio;

        public void Execute(CIO io, Boolean ifOffline, Boolean show)
        {
            try
            {
                // Each call replaces any form held from an earlier call.
                fio = new frm8KDIO(io);                

                if (show)
                    fio.Show();  
                else
                    DoRefresh();

            }
            catch (System.Exception ex) { EventCenter.Raise(io.module.ID + "Load Form Failed", ex.Message); }
        }

        public void ExecuteClientP(ClientPort clientP, bool show) { }
        public void SaveOffline() { }
        public void DoRefresh() { }

        public UInt32 Update()
        {
            return fio.RunMonitor();
        }

        public bool CanShutDown()
        {
            return fio.canShutdown;
        }

        public void Shutdown()
        {            
            // Disposes the form but leaves the fio reference set.
            fio.Dispose();
        }

        public void OnExceptionMessage(string exceptionSource, string msg)
        {
            fio.OnExceptionMessage(exceptionSource, msg);
        }

        public void OnConfigEvent(System.Int32 grade, String title, string message)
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
