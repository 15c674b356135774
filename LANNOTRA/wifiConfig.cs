using System.Windows.Forms;

namespace LANNOTRA
{
    /// <summary>
    /// The Wi-Fi settings page of the WF modules' windows (its own part is missing). Minimal: it
    /// holds no settings, so loading reads nothing and an update reports success.
    /// </summary>
    public class wifiConfig : UserControl
    {
        private CIO gIO;
        private bool OfflineFlag;
        public string assemName = System.Reflection.Assembly.GetExecutingAssembly().GetName().Name;
        public string assemVer = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();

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
