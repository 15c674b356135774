using System;
using System.Windows.Forms;

namespace LANNOTRA
{
    /// <summary>
    /// The logger page of the AI and data logger windows. A window creates it, adds it to its
    /// logger page and asks it to update the logging status on each monitor pass.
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
