using System;
using System.Reflection;
using System.Windows.Forms;

namespace LANNOTRA
{
    /// <summary>
    /// The LED display panel of the AI windows (module IDs with "D"). The windows only create it,
    /// place it and list its assembly name and version in About.
    /// </summary>
    public class LEDCtrl : UserControl
    {
        public string assemName = String.Empty;
        public string assemVer = String.Empty;
        private CIO gIO;
        private bool OfflineFlag;

        public LEDCtrl(CIO io, bool ifOffline)
        {
            AssemblyName an = Assembly.GetExecutingAssembly().GetName();
            assemName = an.Name;
            assemVer = an.Version.ToString();
            gIO = io;
            OfflineFlag = ifOffline;
            this.Size = new System.Drawing.Size(200, 40);
        }
    }
}
