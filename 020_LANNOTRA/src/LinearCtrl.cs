using System.Windows.Forms;

namespace LANNOTRA
{
    /// <summary>
    /// The Linear Mapping page of the strain gauge window (written from its callers).
    /// </summary>
    public class LinearCtrl : UserControl
    {
        private CIO gIO;
        private bool OfflineFlag;
        private byte[] supportTypeCode;
        private byte[] useTypeCode;

        public LinearCtrl(CIO io, bool offline, byte[] supportAITypeCode)
        {
            gIO = io;
            OfflineFlag = offline;
            supportTypeCode = supportAITypeCode;
        }

        public void UpdateLinearMap(byte[] useAITypeCode)
        {
            useTypeCode = useAITypeCode;
        }
    }
}
