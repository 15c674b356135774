using System.Windows.Forms;

namespace LANNOTRA
{
    /// <summary>The PIR130 status page: the DI lamps of the module.</summary>
    public class pirCtrl : UserControl
    {
        private DICtrl di;

        public pirCtrl(CIO io, bool ifOffline)
        {
            di = new DICtrl(io, ifOffline);
            Controls.Add(di);
            Size = di.Size;
        }

        public void UpdateIOStatus(CIO io) { di.UpdateDI(); }
    }
}
