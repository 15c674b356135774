using System.Windows.Forms;

namespace LANNOTRA
{
    /// <summary>
    /// The Bluetooth settings page of the BLE modules' windows (its own part is missing). Minimal:
    /// an empty page.
    /// </summary>
    public class bleCtrl : UserControl
    {
        private CIO gIO;
        private bool OfflineFlag;

        public bleCtrl(CIO io, bool ifOffline)
        {
            gIO = io;
            OfflineFlag = ifOffline;
            this.Size = new System.Drawing.Size(400, 200);
        }
    }
}
