namespace LANNOTRA
{
    public partial class CIO
    {
        /// <summary>
        /// The first channel of the high and of the low alarm flags in a data logger's alarm
        /// status reply; the logger windows subtract them from a channel number.
        /// </summary>
        public short lowAlmStartCh = 0;
        public short hiAlmStartCh = 0;
    }
}
