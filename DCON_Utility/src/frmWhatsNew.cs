namespace DCON_Utility
{
    /// <summary>
    /// What's new and FAQ window: part 082's frmWhatsNew with the (kind, folder) arguments
    /// frmMain passes; the kind is not used.
    /// </summary>
    public class frmWhatsNew : DCON_Utility_PC.frmWhatsNew
    {
        public frmWhatsNew(string kind, string path) : base(path)
        {
        }
    }
}
