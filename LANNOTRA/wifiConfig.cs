using System.Windows.Forms;

namespace LANNOTRA
{
    /// <summary>
    /// The Wi-Fi settings page of the WF modules' windows (its own part is missing). Minimal: it
    /// holds no settings, so loading reads nothing and an update reports success.
    /// </summary>
    public class wifiConfig : UserControl
    {
        public string assemName = "wifiConfig";
        public string assemVer = string.Empty;
        private CIO gIO;
        private bool OfflineFlag;

        public wifiConfig(CIO io, bool ifOffline)
        {
            gIO = io;
            OfflineFlag = ifOffline;
            this.Size = new System.Drawing.Size(400, 200);
        }

        public void LoadConfig()
        {
        }

        public short UpdateWiFiConfig()
        {
            return 0;
        }
    }
}
