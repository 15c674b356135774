using System;
using System.Reflection;
using System.Windows.Forms;

namespace LANNOTRA
{
    /// <summary>
    /// The LED indicator panel of the AI window (models with a display). The window only creates
    /// it, places it and lists its assembly name and version in the About list.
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
