using System;
using System.Windows.Forms;

namespace LANNOTRA
{
    /// <summary>
    /// The logger page of the AI window (7017mC16). The window creates it, adds it to the logger
    /// page and asks it to update the logging status on each monitor pass.
    /// </summary>
    public class logCtrl : UserControl
    {
        private CIO gIO;
        private bool OfflineFlag;

        public logCtrl(CIO io, bool ifOffline)
        {
            gIO = io;
            OfflineFlag = ifOffline;
            this.Size = new System.Drawing.Size(400, 200);
        }

        public void UpdateLogStatus()
        {
        }
    }
}
