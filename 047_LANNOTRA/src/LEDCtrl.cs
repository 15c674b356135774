using System;
using System.Reflection;
using System.Windows.Forms;

namespace LANNOTRA
{
    /// <summary>
    /// The LED display panel of the thermocouple window (IDs with "D", in the 7011 branch). The
    /// window only creates it, places it and lists its assembly name and version in About.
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
