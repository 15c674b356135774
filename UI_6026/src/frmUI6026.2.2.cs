/*
 * Adds three zero-initialized static fields to this partial form class, shared by every instance
 * of the form.
 */
namespace LANNOTRA
{
    public partial class frmUI6026 : System.Windows.Forms.Form
    {
        private static uint channelStatus = 0;
        private static int runStep = 0;
        private static int waitTicks = 0;
    }
}
